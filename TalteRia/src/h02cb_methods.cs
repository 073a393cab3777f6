using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TalteRia
{
  /// <summary>
  /// H delegates and option sets
  /// </summary>
  public static partial class H
  {
    /// <summary>
    /// Delegate - H02CB_QPHESS, H02CB QP Hessian product
    /// </summary>
    /// <param name="n">Input. The number of variables.</param>
    /// <param name="jthcol">Input. Column indicator passed by the solver.</param>
    /// <param name="h">Input. The Hessian matrix.</param>
    /// <param name="x">Input. The vector x.</param>
    /// <param name="hx">Output. The product Hx in the first n positions.</param>
    /// <param name="options">Input. Option set holding the solver's integer settings.</param>
    public delegate void H02CB_QPHESS(int n, int jthcol, double[,] h, double[] x, double[] hx, H.h02cbOptions options);

	/// <summary>
    /// Native callback wrapper for H02CB_QPHESS
    /// </summary>
    private delegate void H02CB_QPHESH( H.H02CB_QPHESS qphess,
		ref int n,
		ref int jthcol,
		IntPtr h_transpose_ptr,
		ref int ldh,
		IntPtr x_ptr,
		IntPtr hx_ptr,
		IntPtr iuser_ptr,
		IntPtr ruser_ptr,
		IntPtr iwsav_ptr);


    /// <summary>
    /// Delegate - H02CB_MONIT, H02CB monitoring user method
    /// </summary>
    /// <param name="intfnd">Input. The number of integer feasible solutions.</param>
    /// <param name="nodes">Input. The number of nodes that have been investigated.</param>
    /// <param name="depth">
    /// Input. The number of levels of the tree that have been investigated.
    /// </param>
    /// <param name="obj">Input. The objective function of the current problem.</param>
    /// <param name="x">Input. The current solution.</param>
    /// <param name="bstval">
    /// Input/Output. The value of the best integer solution found so far.
    /// </param>
    /// <param name="bstsol">Input. The best integer solution found so far.</param>
    /// <param name="bl">Input. The lower bound of the current problem.</param>
    /// <param name="bu">Input. The upper bound of the current problem.</param>
    /// <param name="n">Input. The number of variables.</param>
    /// <param name="halt">
    /// Input/Output. Set to true to stop the search.
    /// </param>
    /// <param name="count">
    /// Input/Output. A count of the number of calls to monit.
    /// </param>
    public delegate void H02CB_MONIT(int intfnd, int nodes, int depth, double obj, double[] x, ref double bstval, double[] bstsol, double[] bl, double[] bu, int n, ref bool halt, ref int count);

	/// <summary>
    /// Native callback wrapper for H02CB_MONIT
    /// </summary>
    private delegate void H02CB_MONITH( H.H02CB_MONIT monit,
		ref int intfnd,
		ref int nodes,
		ref int depth,
		ref double obj,
		IntPtr x_ptr,
		ref double bstval,
		IntPtr bstsol_ptr,
		IntPtr bl_ptr,
		IntPtr bu_ptr,
		ref int n,
		ref int halt_boolean_int,
		ref int count,
		IntPtr iuser_ptr,
		IntPtr ruser_ptr);
	
/// <summary>
/// The option set for H02CB. Its save arrays hold the option state filled by H02WBFT and changed by
/// Set. Unlike h02bbOptions, its character save area is a single one-byte entry.
/// </summary>
public class h02cbOptions
    {
      internal byte[] cwsav;
      internal int[] lwsav;
      internal int[] iwsav;
      internal double[] rwsav;

      internal int lcwsav = 1;
      /// <summary>
      /// The element width is 1, not 80. cwsav and the length passed to the initialiser must stay
      /// consistent with it.
      /// </summary>
      internal int cwsav_element_len = 1;
      internal int llwsav = 120;
      internal int liwsav = 610;
      internal int lrwsav = 475;
      /// <summary>
      /// The static warning delegate is shared by all h02cbOptions instances and reset by each
      /// constructor. That includes the instances built inside the qphess helper on every callback.
      /// </summary>
      static PrintManager.MessageLogger warning;
      PrintManager.MessageLogger mlogger;

      [DllImport("DTW3A02DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT32(byte[] rname, int rname_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, int errbuf_len, ref int ifail);
      [DllImport("DTW6402DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT64(byte[] rname, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long cwsav_element_len, long errbuf_len);

      [DllImport("DTW3A02DA.dll", EntryPoint = "E04NHFT")]
      private static extern
      void E04NHFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len, ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);
      [DllImport("DTW6402DA.dll", EntryPoint = "E04NHFT")]
      private static extern
      void E04NHFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

      /// <summary>
      /// This buffer is only passed to H02WBFT. Set reads it after E04NHFT.
      /// </summary>
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;

      /// <summary>
      /// Loads the default options for routine name "H02CBF" into newly allocated save arrays.
      /// </summary>
      public h02cbOptions()
      {
        warning = PrintManager.Warning;
        mlogger = PrintManager.Message;

        // lcwsav times 1 byte, matching cwsav_element_len.
        cwsav = new byte[lcwsav];
        lwsav = new int[llwsav];
        iwsav = new int[liwsav];
        rwsav = new double[lrwsav];

        cwsav_element_len = 1;
        int ifail = 1;
        string initString = "H02CBF";

        byte[] initString_byte = new byte[initString.Length];
        initString_byte = MelraFen.GetByteArrayFromString(initString, initString.Length, initString_byte);
        int initString_len = initString.Length;

        // The 64-bit import takes the name, element and buffer lengths as trailing long arguments.
        if( IntPtr.Size == 4 )
        {
            H02WBFT32(initString_byte, initString_len, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
        }
        else
        {
                H02WBFT64(initString_byte, cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, initString_len, cwsav_element_len, errbuf_len);
        }

       string errstr;
       string errorMethodName = "H02WBF";

        // Only -399 gets message text. Other failures produce a warning with an empty message.
        if (ifail == -399) {
		        errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");

                      Warning("\n  Message \n" + errstr + "\n   routine  " + errorMethodName
                  + " returned with ifail = " + ifail + "\n");
	        } else if (ifail != 0) {

	          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
	          string s = enc.GetString(errbuf);
	          System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s,@"[a-zA-Z0-9---.\+]+");

		          errstr = "";
                     Warning("\n  Message \n" + errstr + "\n   routine  " + errorMethodName
                  + " returned with ifail = " + ifail + "\n");
	        }
      }

      /// <summary>
      /// H02CB options setter
      /// </summary>
      public void Set(string str)
      {
        int dlist = 0;
        string initString = "H02CBF";

        int initString_len = initString.Length; 
        int inform = 1;
        int str_len = str.Length;

        // String lengths are passed explicitly because the byte arrays have no terminator. On
        // 64-bit they go at the end as long.
        if (IntPtr.Size == 4)
        {
          E04NHFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), str_len, ref dlist, MelraFen.GetByteArrayFromString(initString, initString.Length, new byte[initString.Length]), initString_len, lwsav, iwsav, rwsav, ref inform);
        }
        else
        {
          E04NHFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref dlist, MelraFen.GetByteArrayFromString(initString, initString.Length, new byte[initString.Length]), lwsav, iwsav, rwsav, ref inform, str_len, initString_len);
        }

      string errstr;
      string errorMethodName = "E04NHF";

        if (inform == -399) {
		        errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");

                      Warning("\n  Message \n" + errstr + "\n   routine  " + errorMethodName
                  + " returned with ifail = " + inform + "\n");
	        } else if (inform != 0) {

	          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
	          string s = enc.GetString(errbuf);
	          System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s,@"[a-zA-Z0-9---.\+]+");

		          errstr = "";
                     Warning("\n  Message \n" + errstr + "\n   routine  " + errorMethodName
                  + " returned with ifail = " + inform + "\n");
	        }
      }


      /// <summary>
      /// Reads H02CB options given between a Begin line and an End line
      /// </summary>
      public void Set(DataReader sr)
      {

      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*End");

      string line = sr.ReadLine();
      if (line != null && !BeginRegex.IsMatch(line))
      {
        /* Skip lines up to the Begin line */
        line = sr.ReadLine();
        while (line != null && !BeginRegex.IsMatch(line))
        {
          line = sr.ReadLine();
        }
      }

      // If Begin was never found, this read happens at end of input and the loop does not run.
      line = sr.ReadLine();
      while ((line != null) &&  !EndRegex.IsMatch(line))
      {
        if (!System.Text.RegularExpressions.Regex.IsMatch(line, @"^\s*\*")) Set(line);
        line = sr.ReadLine();
      }

      }

      /// <summary>
      /// Gets/sets the Message PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Message
      {
        set { mlogger = value; }
        get { return mlogger; }
      }

      /// <summary>
      /// Gets/sets the Warning PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Warning
      {
        // This writes the static field, which every h02cbOptions instance shares.
        set { warning = value; }
        get { return warning; }
      }
    }
  }
}
