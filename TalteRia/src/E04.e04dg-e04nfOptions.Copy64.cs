/*
 * Holds option state for a set of native routines, one class per routine name. Each options class
 * allocates save arrays of bytes, ints and doubles, and its constructor has the native initialiser
 * E04WBFT fill them for its routine name. Set(string) passes one option line and the int and
 * double save arrays to a routine-specific native call. Set(DataReader) feeds that method the
 * lines of a Begin…End block. Failures are not thrown: a nonzero status becomes text sent to the
 * Warning logger. Warning is a static field shared by all instances of a class, while Message
 * belongs to each instance and is handed to the native option call as its print callback. The
 * e04nfOptions part declares only the arrays, loggers and native entry points.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace TalteRia
{
  /// <summary>
  /// Contains all the NAG routines from chapter E04.
  /// </summary>
  public static partial class E04
  {
    ///<summary>E04DG option setting class.</summary>
    public class e04dgOptions {

      ///<summary>Save array.</summary>
      internal byte[] cwsav;
      ///<summary>Save array.</summary>
     internal int lcwsav = 1;
     ///<summary>Save array.</summary>
     internal long cwsav_element_len = 80;
     ///<summary>Save array.</summary>
      internal int[] lwsav;
      ///<summary>Save array.</summary>
     internal int llwsav = 120;
     ///<summary>Save array.</summary>
      internal int[] iwsav;
     ///<summary>Save array.</summary>
     internal int liwsav = 610;
     ///<summary>Save array.</summary>
      internal double[] rwsav;
     ///<summary>Save array.</summary>
     internal int lrwsav = 475;
     
      // local error storage
      byte[] errbuf = new byte[200];
     ///<summary>Local error architecture variable.</summary>
      long errbuf_len = 200;

      // aera for Message Logger delegate object

      private static PrintManager.MessageLogger warning;
      /// <summary>
      /// Per-instance logger passed to E04DKFT as the print callback in Set(string), so each
      /// instance can route its own option output.
      /// </summary>
      private PrintManager.MessageLogger mlogger;

      /// <summary>
      /// The trailing long arguments carry the byte lengths of the two name buffers, of one cwsav
      /// element and of errbuf, because the native side receives the buffers without their lengths.
      /// </summary>
      [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
      private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, [In, Out] int[] lwsav, ref int llwsav, [In, Out] int[] iwsav, ref int liwsav, [In, Out] double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

      ///<summary>Initialisation of E04DG options.</summary>
      public e04dgOptions() {

      // Assigning the static field here means constructing any e04dgOptions resets Warning for
      // every existing instance back to PrintManager.Warning.
      warning = PrintManager.Warning;
      mlogger = PrintManager.Message;
 
      // The byte buffer holds lcwsav elements of 80 bytes each, so 1 × 80 = 80 bytes, matching
      // cwsav_element_len.
      cwsav = new byte[lcwsav * 80];
      // The three arrays are sized from the length fields (120, 610 and 475), and those same
      // lengths are passed by ref so the initialiser can check them against what it needs.
      lwsav = new int[llwsav];
      iwsav = new int[liwsav];
      rwsav = new double[lrwsav];
      // Reassigned to the value its initialiser already gave, so the element length sent to the
      // native call is 80 whatever happened before.
      cwsav_element_len = 80;

      // The status starts at 1 and is read back through ref after the call. The code handles three
      // cases: 0 passes silently, -399 gives the licence message, and any other value gives a
      // warning.
      int errIndex = 1;
      string routine_name_1 = "E04WBF";
      string method_name_1 = "E04DGF";
      int routine_name_1_Length = routine_name_1.Length;
      int method_name_1_Length = method_name_1.Length;
      string method_name_2 = "E04DGF";
      long method_name_2_Length = method_name_2.Length;
      string method_name = method_name_2;
      // Both length arguments are 6, the length of "E04DGF". The save arrays are filled in place
      // here, and Set later passes lwsav, iwsav and rwsav back to the native code in that filled
      // state.
      E04WBFT(MelraFen.GetByteArrayFromString(method_name,"E04DGF".Length, new byte[method_name.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref errIndex, method_name_1_Length, method_name_2_Length, cwsav_element_len, errbuf_len);
      string message = "";
      string routine_name = "E04WBF";
      // On the licence status the constructor returns early, leaving the arrays as the native call
      // left them.
      if (errIndex == -399) {
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        PrintManager.MessageLogger indexerr = Warning;
        indexerr("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if (errIndex != 0) {
        // All 200 bytes of errbuf are decoded. Zero bytes are not in the token class below, so
        // they only separate tokens.
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        string s = enc.GetString(errbuf);
        // Tokens are runs of letters, digits, '-', '.' or '+'. The range "---" in the class is
        // just '-'. Token 2 carries the message code and later tokens carry its values.
        MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        message = "";
        int num_matches = matches.Count;
        // At least four tokens are needed before token 2 is read. The branches below also demand
        // exact counts, 5 or 8, because they read up to token 4 or token 7.
        if (num_matches > 3) {
          string num_1_str = (string) matches[2].Value;
          int num_1 = int.Parse(num_1_str);
            // Code "99999" with five tokens and status 1 is the unknown-name case. For example,
            // tokens t0 t1 99999 t3 NAME give a message quoting NAME.
            if ( num_1_str == "99999" && num_matches == 5 && errIndex == 1 ) {
          message = string.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);
            } else if ( num_1_str == "99998" && num_matches == 8 && errIndex == 2 ) {
          // Code "99998" with eight tokens and status 2 is the too-small save array case, with
          // tokens 4 to 7 given as the four supplied lengths.
          message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", (object[]) new object[] {matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value});
            }
        }
        // Reached for every nonzero status other than -399. When no pattern matched, message is
        // empty and only the routine name and status are reported.
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

    /// <summary>
    /// Declared inside e04dgOptions. The option line and the name "E04DGF" go in as byte buffers,
    /// and inform is the status passed by ref.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "E04DKFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
    private static extern void E04DKFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, [In,Out] int[] lwsav,  [In,Out] int[] iwsav,  [In,Out] double[] rwsav, ref int inform, long str_len, long routine_name_len);

     ///<summary>e04dgOptions Set member.</summary>
     ///<param name="str">Command with option settings to be used.</param>
      public void Set(string str) {

      // optional parameters
      int list = 0; // must be 0

      // As in the constructor, the status starts nonzero, and only the value written back by the
      // native call decides what is reported.
      int errIndex = 1;
      string routine_name = "E04DKF";
      // The routine name "E04DGF" selects which routine's settings are changed in the save arrays,
      // and Message is the callback for any printed output. The str argument must not be null,
      // because its Length is read.
      E04DKFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(str,str.Length, new byte[str.Length]), ref list, MelraFen.GetByteArrayFromString("E04DGF", "E04DGF".Length, new byte[("E04DGF").Length]), lwsav, iwsav, rwsav, ref errIndex, (long) str.Length, (long) "E04DGF".Length);
      // The licence status gives the same message as the constructor and returns without further
      // checks.
      if (errIndex == -399) {
        // License Key not found
        string message = "";
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if ( errIndex != 0) {
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        // This decodes the instance's errbuf field, which is shared with the constructor.
        string s = enc.GetString(errbuf);
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        // The message stays empty, so a failed option line is reported only by routine name and
        // status.
        string message = "";
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

     ///<summary>e04dgOptions Set member.</summary>
     ///<param name="sr">Command to be used to set an options from data stream.</param>
      public void Set(DataReader sr) {
      // The pattern has no end anchor, so any line whose first non-blank text starts with "Begin"
      // matches, such as "Begin options".
      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      // Matching is case-sensitive and prefix-only: " * note" and "End" both end the block, and
      // "end" does not.
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");

      // The first line is tested on its own. If it is already the Begin line, the scan below is
      // skipped.
      string st = sr.ReadLine();

      // Skip ahead to "Begin ...".
      if (! BeginRegex.IsMatch(st)) {
        // Otherwise reading continues line by line until a Begin line is found. Lines before it
        // are discarded unparsed.
        st = sr.ReadLine();
        while (! BeginRegex.IsMatch(st)) {
          st = sr.ReadLine();
        }
      }

      // Read the settings up until a line consisting of "End" or "*" optionally
      // preceded by whitespace.
      st = sr.ReadLine();
      while (st != null && !EndRegex.IsMatch(st)) {
        // Each line becomes a separate native call, so one bad line gives its own warning and the
        // lines after it are still applied.
        Set(st);
        st = sr.ReadLine();
      }
    }

     ///<summary>Property to report options Message output.</summary>
      public PrintManager.MessageLogger Message {
      // Returns this instance's logger, initially PrintManager.Message from the constructor.
      get {
        return mlogger;
      }
      // A null value here is passed on unchecked to the native call as the print callback.
      set {
             mlogger = value;
      }
    }

     ///<summary>Property to report options Warning message output and Error message output.</summary>
      public PrintManager.MessageLogger Warning {
      // Reads the class-wide static field, not per-instance state.
      get {
        return warning;
      }
      // Assigning through any instance changes the warning target for all e04dgOptions instances
      // until the next constructor resets it.
      set {
             warning = value;
      }
    }
  } // end class e04dgOptions
 
    ///<summary>E04MF option setting class.</summary>
    public class e04mfOptions {

      ///<summary>Save array.</summary>
      internal byte[] cwsav;
      ///<summary>Save array.</summary>
     internal int lcwsav = 1;
     ///<summary>Save array.</summary>
     internal long cwsav_element_len = 80;
     ///<summary>Save array.</summary>
      internal int[] lwsav;
      ///<summary>Save array.</summary>
     internal int llwsav = 120;
     ///<summary>Save array.</summary>
      internal int[] iwsav;
     ///<summary>Save array.</summary>
     internal int liwsav = 610;
     ///<summary>Save array.</summary>
      internal double[] rwsav;
     ///<summary>Save array.</summary>
     internal int lrwsav = 475;
     
      // local error storage
      byte[] errbuf = new byte[200];
     ///<summary>Local error architecture variable.</summary>
      long errbuf_len = 200;

      // aera for Message Logger delegate object

      private static PrintManager.MessageLogger warning;
      /// <summary>
      /// Same role as in e04dgOptions, but handed to E04MHFT.
      /// </summary>
      private PrintManager.MessageLogger mlogger;

      /// <summary>
      /// Each class declares its own private E04WBFT import with the same entry point and
      /// signature.
      /// </summary>
      [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
      private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, [In, Out] int[] lwsav, ref int llwsav, [In, Out] int[] iwsav, ref int liwsav, [In, Out] double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

      ///<summary>Initialisation of E04MF options.</summary>
      public e04mfOptions() {

      // Resets the static Warning shared by all e04mfOptions instances whenever one is
      // constructed.
      warning = PrintManager.Warning;
      mlogger = PrintManager.Message;
 
      // The sizes are the same as in e04dgOptions: 80 bytes, and 120, 610 and 475 elements.
      cwsav = new byte[lcwsav * 80];
      lwsav = new int[llwsav];
      iwsav = new int[liwsav];
      rwsav = new double[lrwsav];
      cwsav_element_len = 80;

      // The flow is the same as the e04dgOptions constructor, with "E04MFF" as the name, so both
      // length arguments are 6.
      int errIndex = 1;
      string routine_name_1 = "E04WBF";
      string method_name_1 = "E04MFF";
      int routine_name_1_Length = routine_name_1.Length;
      int method_name_1_Length = method_name_1.Length;
      string method_name_2 = "E04MFF";
      long method_name_2_Length = method_name_2.Length;
      string method_name = method_name_2;
      // Fills this instance's save arrays for "E04MFF". Set uses them afterwards.
      E04WBFT(MelraFen.GetByteArrayFromString(method_name,"E04MFF".Length, new byte[method_name.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref errIndex, method_name_1_Length, method_name_2_Length, cwsav_element_len, errbuf_len);
      string message = "";
      string routine_name = "E04WBF";
      // -399 reports the licence message and returns early.
      if (errIndex == -399) {
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        PrintManager.MessageLogger indexerr = Warning;
        indexerr("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if (errIndex != 0) {
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        string s = enc.GetString(errbuf);
        // Tokenised the same way: token 2 holds the code, and the exact token count picks the
        // branch.
        MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        message = "";
        int num_matches = matches.Count;
        // Needs more than three tokens before token 2 is read.
        if (num_matches > 3) {
          string num_1_str = (string) matches[2].Value;
          int num_1 = int.Parse(num_1_str);
            // "99999" needs 5 tokens and status 1, and "99998" needs 8 tokens and status 2. Any
            // other combination leaves the message empty.
            if ( num_1_str == "99999" && num_matches == 5 && errIndex == 1 ) {
          message = string.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);
            } else if ( num_1_str == "99998" && num_matches == 8 && errIndex == 2 ) {
          message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", (object[]) new object[] {matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value});
            }
        }
        // Sent through the static Warning shared across e04mfOptions instances.
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

    /// <summary>
    /// The option call for this class takes the routine name "E04MFF" and the same save arrays as
    /// the initialiser.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "E04MHFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
    private static extern void E04MHFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, [In,Out] int[] lwsav,  [In,Out] int[] iwsav,  [In,Out] double[] rwsav, ref int inform, long str_len, long routine_name_len);

     ///<summary>e04mfOptions Set member.</summary>
     ///<param name="str">Command with option settings to be used.</param>
      public void Set(string str) {

      // optional parameters
      int list = 0; // must be 0

      int errIndex = 1;
      // The name shown in warnings is E04MHF, while the name passed to the native call is
      // "E04MFF".
      string routine_name = "E04MHF";
      // Modifies lwsav, iwsav and rwsav in place. Settings build up over successive Set calls on
      // the same instance.
      E04MHFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(str,str.Length, new byte[str.Length]), ref list, MelraFen.GetByteArrayFromString("E04MFF", "E04MFF".Length, new byte[("E04MFF").Length]), lwsav, iwsav, rwsav, ref errIndex, (long) str.Length, (long) "E04MFF".Length);
      // The licence status gives a warning and returns.
      if (errIndex == -399) {
        // License Key not found
        string message = "";
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if ( errIndex != 0) {
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        // Reads this instance's errbuf, the buffer used by the constructor.
        string s = enc.GetString(errbuf);
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        string message = "";
        // The message text is empty, so only the routine name and status are reported.
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

     ///<summary>e04mfOptions Set member.</summary>
     ///<param name="sr">Command to be used to set an options from data stream.</param>
      public void Set(DataReader sr) {
      // Block boundaries are the same as in e04dgOptions: a line starting with Begin opens it, and
      // End or * closes it.
      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");

      string st = sr.ReadLine();

      // Skip ahead to "Begin ...".
      if (! BeginRegex.IsMatch(st)) {
        // Lines before the Begin line are skipped without being parsed.
        st = sr.ReadLine();
        while (! BeginRegex.IsMatch(st)) {
          st = sr.ReadLine();
        }
      }

      // Read the settings up until a line consisting of "End" or "*" optionally
      // preceded by whitespace.
      st = sr.ReadLine();
      // Ends at the end of the stream or at the first closing line.
      while (st != null && !EndRegex.IsMatch(st)) {
        // Delegates each line to Set(string), so each one goes through E04MHFT separately.
        Set(st);
        st = sr.ReadLine();
      }
    }

     ///<summary>Property to report options Message output.</summary>
      public PrintManager.MessageLogger Message {
      // Per-instance logger used as the print callback.
      get {
        return mlogger;
      }
      set {
             mlogger = value;
      }
    }

     ///<summary>Property to report options Warning message output and Error message output.</summary>
      public PrintManager.MessageLogger Warning {
      // Returns the static field common to all e04mfOptions instances.
      get {
        return warning;
      }
      // Affects every e04mfOptions instance, not just this one.
      set {
             warning = value;
      }
    }
  } // end class e04mfOptions
 
    ///<summary>E04NC option setting class.</summary>
    public class e04ncOptions {

      ///<summary>Save array.</summary>
      internal byte[] cwsav;
      ///<summary>Save array.</summary>
     internal int lcwsav = 1;
     ///<summary>Save array.</summary>
     internal long cwsav_element_len = 80;
     ///<summary>Save array.</summary>
      internal int[] lwsav;
      ///<summary>Save array.</summary>
     internal int llwsav = 120;
     ///<summary>Save array.</summary>
      internal int[] iwsav;
     ///<summary>Save array.</summary>
     internal int liwsav = 610;
     ///<summary>Save array.</summary>
      internal double[] rwsav;
     ///<summary>Save array.</summary>
     internal int lrwsav = 475;
     
      // local error storage
      byte[] errbuf = new byte[200];
     ///<summary>Local error architecture variable.</summary>
      long errbuf_len = 200;

      // aera for Message Logger delegate object

      private static PrintManager.MessageLogger warning;
      /// <summary>
      /// Print callback for E04NEFT in this class.
      /// </summary>
      private PrintManager.MessageLogger mlogger;

      /// <summary>
      /// A private import local to e04ncOptions. Its signature matches the other classes.
      /// </summary>
      [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
      private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, [In, Out] int[] lwsav, ref int llwsav, [In, Out] int[] iwsav, ref int liwsav, [In, Out] double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

      ///<summary>Initialisation of E04NC options.</summary>
      public e04ncOptions() {

      // Each construction resets the static Warning for all e04ncOptions instances.
      warning = PrintManager.Warning;
      mlogger = PrintManager.Message;
 
      // The buffer is 1 × 80 bytes, and the int and double arrays have 120, 610 and 475 elements.
      cwsav = new byte[lcwsav * 80];
      lwsav = new int[llwsav];
      iwsav = new int[liwsav];
      rwsav = new double[lrwsav];
      cwsav_element_len = 80;

      // Initialisation as in the other classes, with "E04NCF" as the routine name.
      int errIndex = 1;
      string routine_name_1 = "E04WBF";
      string method_name_1 = "E04NCF";
      int routine_name_1_Length = routine_name_1.Length;
      int method_name_1_Length = method_name_1.Length;
      string method_name_2 = "E04NCF";
      long method_name_2_Length = method_name_2.Length;
      string method_name = method_name_2;
      // Prepares the save arrays for "E04NCF". The later Set calls depend on this state.
      E04WBFT(MelraFen.GetByteArrayFromString(method_name,"E04NCF".Length, new byte[method_name.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref errIndex, method_name_1_Length, method_name_2_Length, cwsav_element_len, errbuf_len);
      string message = "";
      string routine_name = "E04WBF";
      // The licence status gives the licence text and an early return.
      if (errIndex == -399) {
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        PrintManager.MessageLogger indexerr = Warning;
        indexerr("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if (errIndex != 0) {
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        string s = enc.GetString(errbuf);
        // Tokenised as before, with token 2 holding the code.
        MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        message = "";
        int num_matches = matches.Count;
        // Guards the read of token 2 and the code comparisons that follow.
        if (num_matches > 3) {
          string num_1_str = (string) matches[2].Value;
          int num_1 = int.Parse(num_1_str);
            if ( num_1_str == "99999" && num_matches == 5 && errIndex == 1 ) {
          message = string.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);
            } else if ( num_1_str == "99998" && num_matches == 8 && errIndex == 2 ) {
          message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", (object[]) new object[] {matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value});
            }
        }
        // Any nonzero status other than -399 reaches here, and the message may be empty.
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

    /// <summary>
    /// Passes option lines for "E04NCF" into the shared save arrays.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "E04NEFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
    private static extern void E04NEFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, [In,Out] int[] lwsav,  [In,Out] int[] iwsav,  [In,Out] double[] rwsav, ref int inform, long str_len, long routine_name_len);

     ///<summary>e04ncOptions Set member.</summary>
     ///<param name="str">Command with option settings to be used.</param>
      public void Set(string str) {

      // optional parameters
      int list = 0; // must be 0

      int errIndex = 1;
      // Warnings name E04NEF, although the native call receives "E04NCF".
      string routine_name = "E04NEF";
      // Each call applies one option line to this instance's lwsav, iwsav and rwsav in place.
      E04NEFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(str,str.Length, new byte[str.Length]), ref list, MelraFen.GetByteArrayFromString("E04NCF", "E04NCF".Length, new byte[("E04NCF").Length]), lwsav, iwsav, rwsav, ref errIndex, (long) str.Length, (long) "E04NCF".Length);
      // The licence status returns after the warning.
      if (errIndex == -399) {
        // License Key not found
        string message = "";
        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n", new object[]{});
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
        return;
      } else if ( errIndex != 0) {
        System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        string s = enc.GetString(errbuf);
        System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
        // Nothing is taken from the tokens, so the warning holds only the name and status.
        string message = "";
        Warning("\n  Message \n" + message + "\n   routine  " + routine_name + " returned with ifail = " + errIndex + "\n");
      }
    }

     ///<summary>e04ncOptions Set member.</summary>
     ///<param name="sr">Command to be used to set an options from data stream.</param>
      public void Set(DataReader sr) {
      // Begin is matched at the start of a line after optional whitespace.
      System.Text.RegularExpressions.Regex BeginRegex = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
      System.Text.RegularExpressions.Regex EndRegex = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");

      // The first line gets a separate check before any skipping.
      string st = sr.ReadLine();

      // Skip ahead to "Begin ...".
      if (! BeginRegex.IsMatch(st)) {
        // Reads on until a Begin line appears.
        st = sr.ReadLine();
        while (! BeginRegex.IsMatch(st)) {
          st = sr.ReadLine();
        }
      }

      // Read the settings up until a line consisting of "End" or "*" optionally
      // preceded by whitespace.
      st = sr.ReadLine();
      // A null line or a line starting with End or * ends the block.
      while (st != null && !EndRegex.IsMatch(st)) {
        Set(st);
        st = sr.ReadLine();
      }
    }

     ///<summary>Property to report options Message output.</summary>
      public PrintManager.MessageLogger Message {
      get {
        // Returns this instance's print callback.
        return mlogger;
      }
      set {
             // Replaces the callback used by later Set calls on this instance.
             mlogger = value;
      }
    }

     ///<summary>Property to report options Warning message output and Error message output.</summary>
      public PrintManager.MessageLogger Warning {
      get {
        // Reads the static warning target shared by the class.
        return warning;
      }
      set {
             // Changes the warning target for every e04ncOptions instance.
             warning = value;
      }
    }
  } // end class e04ncOptions
 
    ///<summary>E04NF option setting class.</summary>
    public partial class e04nfOptions {

      ///<summary>Save array.</summary>
      internal byte[] cwsav;
     ///<summary>Save array.</summary>
      internal int[] lwsav;
     ///<summary>Save array.</summary>
      internal int[] iwsav;
     ///<summary>Save array.</summary>
      internal double[] rwsav;

      // aera for Message Logger delegate object

      private static PrintManager.MessageLogger warning;
      /// <summary>
      /// Declared like the other classes' print loggers, but no line here assigns it or reads it.
      /// </summary>
      private PrintManager.MessageLogger mlogger;

      /// <summary>
      /// The same initialiser entry point as in the other options classes, declared privately for
      /// this class.
      /// </summary>
      [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
      private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, [In, Out] int[] lwsav, ref int llwsav, [In, Out] int[] iwsav, ref int liwsav, [In, Out] double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

    /// <summary>
    /// The option entry point has the same signature as E04DKFT, E04MHFT and E04NEFT.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "E04NHFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
    private static extern void E04NHFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, [In,Out] int[] lwsav,  [In,Out] int[] iwsav,  [In,Out] double[] rwsav, ref int inform, long str_len, long routine_name_len);

  } // end class e04nfOptions
  } // end class TalteRia
} // end namespace TalteRia
