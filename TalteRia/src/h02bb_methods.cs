/*
 * Holds the per-problem option state for h02bb and the native calls that create and change it. The
 * constructor allocates the four save arrays at fixed sizes and has the native initialiser fill
 * them for the routine name "H02BBF". Set(string) passes one option line to the native option
 * parser, which updates those same arrays. Set(DataReader) feeds every line between a Begin line
 * and an End line through Set(string). h02bb then reads lwsav, iwsav, rwsav and the Message
 * delegate from the object.
 */
using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
  public static partial class H
  {
    /// <summary>
    /// Option set for H02BB
    /// </summary>
    public class h02bbOptions
    {
      /// <summary>
      /// Save arrays that carry option values into every h02bb call and are updated in place by
      /// Set.
      /// </summary>
      internal byte[] cwsav;
      internal int[] lwsav;
      internal int[] iwsav;
      internal double[] rwsav;

      /// <summary>
      /// Sizes used for allocation and passed by reference to the initialiser; cwsav gets lcwsav *
      /// 80 bytes.
      /// </summary>
      internal int lcwsav = 1;
      internal int cwsav_element_len = 80;
      internal int llwsav = 120;
      internal int liwsav = 610;
      internal int lrwsav = 475;
      /// <summary>
      /// Static, so one Warning delegate is shared by every h02bbOptions instance: setting it on
      /// one object changes it for all, and each new instance resets it to PrintManager.Warning.
      /// </summary>
      static PrintManager.MessageLogger warning;
      /// <summary>
      /// Per-instance message sink, handed to the native calls as the print callback.
      /// </summary>
      PrintManager.MessageLogger mlogger;

      /// <summary>
      /// 32-bit initialiser; the 64-bit form below moves all string lengths to the end as longs.
      /// </summary>
      [DllImport("DTW3A02DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT32(byte[] rname, int rname_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, int errbuf_len, ref int ifail);
      [DllImport("DTW6402DA.dll", EntryPoint = "H02WBFT")]
      private static extern
      void H02WBFT64(byte[] rname, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long cwsav_element_len, long errbuf_len);

      /// <summary>
      /// 32-bit option parser; the 64-bit form below moves the string lengths to the end as longs.
      /// </summary>
      [DllImport("DTW3A02DA.dll", EntryPoint = "E04NMFT")]
      private static extern
      void E04NMFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len, ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);
      [DllImport("DTW6402DA.dll", EntryPoint = "E04NMFT")]
      private static extern
      void E04NMFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

      /// <summary>
      /// Error buffer passed to the initialiser in the constructor; its length field must stay 200.
      /// </summary>
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;

      /// <summary>
      /// Build this object before calling h02bb or Set, because both rely on the arrays the
      /// initialiser fills here.
      /// </summary>
      public h02bbOptions()
      {
        warning = PrintManager.Warning;
        mlogger = PrintManager.Message;

        // One 80-byte character slot per lcwsav entry, which matches cwsav_element_len.
        cwsav = new byte[lcwsav * 80];
        lwsav = new int[llwsav];
        iwsav = new int[liwsav];
        rwsav = new double[lrwsav];

        cwsav_element_len = 80;
        int ifail = 1;
        string initString = "H02BBF";

        byte[] initString_byte = new byte[initString.Length];
        // The routine name is sent as raw bytes plus its length, six for "H02BBF".
        initString_byte = MelraFen.GetByteArrayFromString(initString, initString.Length, initString_byte);
        int initString_len = initString.Length;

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

        // Initialiser failures are reported but not thrown, so construction always completes; the
        // object may then hold arrays that were never filled.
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
      /// H02BB options setter
      /// </summary>
      public void Set(string str)
      {
        // Option line and routine name go to the native parser together with the save arrays,
        // which it changes in place.
        int dlist = 0;
        string initString = "H02BBF";

        int initString_len = initString.Length; 
        int inform = 1;
        int str_len = str.Length;

        // The same pointer-size test as in the solver wrapper picks the 32-bit or 64-bit parser.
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

        // A nonzero inform is only sent to Warning; the arrays keep whatever the parser left, and
        // the caller gets no return value.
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
      /// Reads H02BB options given between a Begin line and an End line
      /// </summary>
      public void Set(DataReader sr)
      {

      // Both patterns match a prefix after optional whitespace, so a line such as "Ending" also
      // counts as End.
      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*End");

      string line = sr.ReadLine();
      // If the first line is already Begin, no skipping happens; otherwise lines are dropped until
      // one matches Begin or reading returns null.
      if (line != null && !BeginRegex.IsMatch(line))
      {
        /* Skip lines up to the Begin line */
        line = sr.ReadLine();
        while (line != null && !BeginRegex.IsMatch(line))
        {
          line = sr.ReadLine();
        }
      }

      // The Begin line itself is never passed on; parsing starts with the line after it.
      line = sr.ReadLine();
      while ((line != null) &&  !EndRegex.IsMatch(line))
      {
        // Lines whose first non-blank character is '*' are treated as comments and skipped; every
        // other line, blank ones included, goes to Set(string) one at a time in file order.
        if (!System.Text.RegularExpressions.Regex.IsMatch(line, @"^\s*\*")) Set(line);
        line = sr.ReadLine();
      }

      }

      /// <summary>
      /// Gets/sets the Message PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Message
      {
        // The new delegate is used as the print callback on the next Set or solver call.
        set { mlogger = value; }
        get { return mlogger; }
      }

      /// <summary>
      /// Gets/sets the Warning PrintManager delegate
      /// </summary>
      public PrintManager.MessageLogger Warning
      {
        // Writes the static field, so the change applies to every instance.
        set { warning = value; }
        get { return warning; }
      }
    }
  }
}
