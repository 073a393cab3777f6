/*
 * Declares the public H02CE callback delegates, their private native-facing forms, and the option
 * object that h02ce reads. The constructor allocates the save arrays at the sizes below and has
 * the native initialiser fill them for "H02CEF". Set(string) changes them one option line at a
 * time through the native parser. Set(DataReader) feeds every line between Begin and End to
 * Set(string). The solver wrapper then passes lwsav, iwsav, rwsav and Message into each call.
 */
using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
  public static partial class H
  {
    /// <summary>
    /// Delegate - H02CE_QPHX, H02CE Hessian product
    /// </summary>
    public delegate void H02CE_QPHX(int nstate, int ncolh, double[] x, double[] hx);

    /// <summary>
    /// Native callback wrapper for H02CE_QPHX
    /// </summary>
    private delegate void H02CE_QPHXH(H.H02CE_QPHX qphx, ref int nstate, ref int ncolh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);

    /// <summary>
    /// Delegate - H02CE_MONIT, H02CE monitoring user method
    /// </summary>
    public delegate void H02CE_MONIT(int intfnd, int nodes, int depth, double obj, double[] x, ref double bstval, double[] bstsol, double[] bl, double[] bu, int n, ref bool halt, ref int count);

    /// <summary>
    /// Native callback wrapper for H02CE_MONIT
    /// </summary>
    private delegate void H02CE_MONITH(H.H02CE_MONIT monit, ref int intfnd, ref int nodes, ref int depth, ref double obj, IntPtr x_ptr, ref double bstval, IntPtr bstsol_ptr, IntPtr bl_ptr, IntPtr bu_ptr, ref int n, ref int halt_boolean_int, ref int count, IntPtr iuser_ptr, IntPtr ruser_ptr);

    /// <summary>
    /// Option set for H02CE
    /// </summary>
    public class h02ceOptions
    {
      /// <summary>
      /// Save arrays shared with the solver: options written here by Set are read by the next h02ce
      /// call.
      /// </summary>
      internal byte[] cwsav;
      internal int[] lwsav;
      internal int[] iwsav;
      internal double[] rwsav;

      /// <summary>
      /// These lengths are smaller than the H02BB ones, sized for this routine; the initialiser
      /// receives them by reference.
      /// </summary>
      internal int lcwsav = 1;
      internal int cwsav_element_len = 80;
      internal int llwsav = 20;
      internal int liwsav = 380;
      internal int lrwsav = 285;
      /// <summary>
      /// Static, so every h02ceOptions instance shares one Warning delegate, and each constructor
      /// resets it to PrintManager.Warning.
      /// </summary>
      static PrintManager.MessageLogger warning;
      PrintManager.MessageLogger mlogger;

      [DllImport("DTW3A02DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT32(byte[] rname, int rname_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, int errbuf_len, ref int ifail);
      [DllImport("DTW6402DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT64(byte[] rname, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long cwsav_element_len, long errbuf_len);

      [DllImport("DTW3A02DA.dll", EntryPoint = "E04NMFT")]
      private static extern
      void E04NMFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len, ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);
      [DllImport("DTW6402DA.dll", EntryPoint = "E04NMFT")]
      private static extern
      void E04NMFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

      byte[] errbuf = new byte[200];
      int errbuf_len = 200;

      /// <summary>
      /// Must run before Set or h02ce, since both depend on the arrays filled here.
      /// </summary>
      public h02ceOptions()
      {
        warning = PrintManager.Warning;
        mlogger = PrintManager.Message;

        // 80 bytes per character slot, matching cwsav_element_len.
        cwsav = new byte[lcwsav * 80];
        lwsav = new int[llwsav];
        iwsav = new int[liwsav];
        rwsav = new double[lrwsav];

        cwsav_element_len = 80;
        int ifail = 1;
        string initString = "H02CEF";

        byte[] initString_byte = new byte[initString.Length];
        initString_byte = MelraFen.GetByteArrayFromString(initString, initString.Length, initString_byte);
        int initString_len = initString.Length;

        if( IntPtr.Size == 4 )
        {
            // 32-bit form with each length right after its buffer; the 64-bit call below puts the
            // lengths last.
            H02WBFT32(initString_byte, initString_len, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
        }
        else
        {
                H02WBFT64(initString_byte, cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, initString_len, cwsav_element_len, errbuf_len);
        }

       string errstr;
       string errorMethodName = "H02WBF";

        // Initialiser errors are only reported, so the constructor never throws on a native
        // failure.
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
      /// H02CE options setter
      /// </summary>
      public void Set(string str)
      {
        // Each call passes one option line and the routine name to the native parser, which
        // changes the save arrays in place.
        int dlist = 0;
        string initString = "H02CEF";

        int initString_len = initString.Length; 
        int inform = 1;
        int str_len = str.Length;

        // Pointer size picks the 32-bit or 64-bit parser.
        if (IntPtr.Size == 4)
        {
          E04NMFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), str_len, ref dlist, MelraFen.GetByteArrayFromString(initString, initString.Length, new byte[initString.Length]), initString_len, lwsav, iwsav, rwsav, ref inform);
        }
        else
        {
          E04NMFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref dlist, MelraFen.GetByteArrayFromString(initString, initString.Length, new byte[initString.Length]), lwsav, iwsav, rwsav, ref inform, str_len, initString_len);
        }

      string errstr;
      string errorMethodName = "E04NMF";

        // A nonzero inform is only reported through Warning; the caller receives no status.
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
      /// Reads H02CE options given between a Begin line and an End line
      /// </summary>
      public void Set(DataReader sr)
      {

      // Prefix match after optional whitespace, so "Ending" also ends the block.
      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*End");

      // The lines before Begin are dropped; if the first line is Begin, skipping is not needed.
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

      // Parsing starts after the Begin line and stops at the first End-like line or when reading
      // returns null.
      line = sr.ReadLine();
      while ((line != null) &&  !EndRegex.IsMatch(line))
      {
        // Lines starting with '*' after optional whitespace are skipped as comments; every other
        // line, blank ones included, goes to Set(string).
        if (!System.Text.RegularExpressions.Regex.IsMatch(line, @"^\s*\*")) Set(line);
        line = sr.ReadLine();
      }

      }

      /// <summary>
      /// Gets/sets the Message PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Message
      {
        // Used as the print callback from the next native call onward.
        set { mlogger = value; }
        get { return mlogger; }
      }

      /// <summary>
      /// Gets/sets the Warning PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Warning
      {
        // Writes the static field, so all instances see the new delegate.
        set { warning = value; }
        get { return warning; }
      }
    }
  }
}
