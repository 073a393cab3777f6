/*
 * Sets up and updates option state for four native optimisation routines, with one class per
 * routine. Each constructor sizes its save arrays from its length fields and calls the native
 * initialiser with them. Each Set method then hands one option line, or a keyword with an int or
 * double value, to a native setter along with those same arrays, so the constructor must run
 * before any Set call. Set(DataReader) finds a block that starts at a Begin line and forwards each
 * later line to Set(string) until an End or '*' line. Any failing status is reported through the
 * Warning delegate, either with a fixed license notice or with text picked by splitting the
 * 200-byte error buffer into tokens.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace TalteRia 
{
	public static partial class E04 
	{
	  public partial class e04nfOptions
       	 {              
        /// <summary>
        /// Number of character elements in cwsav. It is passed by ref to the initialiser, and the
        /// allocation multiplies it by cwsav_element_len, so 1 × 80 gives an 80-byte buffer.
        /// </summary>
        internal int lcwsav = 1;
        /// <summary>
        /// Width in bytes of one cwsav element. It sizes the cwsav allocation and is also passed by
        /// value as a length argument to the initialiser, so both uses must agree.
        /// </summary>
        internal long cwsav_element_len = 80;
        /// <summary>
        /// Length of the lwsav int array, 120 elements. It is passed by ref to the initialiser, and
        /// the decoder below reports code 99998 with this value as the second of four lengths.
        /// </summary>
        internal int llwsav = 120;
        /// <summary>
        /// Length of iwsav, 610 ints, passed by ref to the initialiser next to the other lengths.
        /// </summary>
        internal int liwsav = 610;
        /// <summary>
        /// Length of rwsav, 475 doubles, the last of the four lengths the 99998 message quotes.
        /// </summary>
        internal int lrwsav = 475;

               /// <summary>
               /// Error text buffer that the native calls write into. One buffer serves every call
               /// on this instance, so each decode reads whatever the most recent call left there.
               /// </summary>
               byte[] errbuf = new byte[200];
        /// <summary>
        /// Passed by value as the errbuf length and must equal errbuf.Length (200); a larger value
        /// would let native code write past the array.
        /// </summary>
        Int64 errbuf_len = 200;

      
      /// <summary>
      /// Allocates the save arrays, initialises them natively for the routine name given below, and
      /// reports any failing status. It does not throw on a failing status, so a failed object is
      /// still returned and later Set calls work on uninitialised arrays.
      /// </summary>
      public e04nfOptions() 
        {
          //首先在这个类里面把成员变量初始化为printwarning、printmessage
            warning = PrintManager.Warning;
            // Both delegates are set before anything is reported, because the failure branches
            // below invoke Warning. mlogger is what the Message property hands to the native Set
            // calls as the print callback.
            mlogger = PrintManager.Message;   
               //Init method call
              cwsav = new byte[lcwsav*(int)cwsav_element_len];
              // The arrays are sized from the length fields before the call, because the native
              // side fills them in place and must see arrays at least as long as the lengths
              // passed by ref.
              lwsav = new int[llwsav];
              iwsav = new int[liwsav];
              rwsav = new double[lrwsav];
              // Reassigns the value the field initializer already gave it, so the length passed
              // below matches the width used for the cwsav allocation.
              cwsav_element_len = 80;
              
              // In-out status. It goes in as 1 and its value after the call selects the license,
              // success or failure path below.
              int ifail = 1;
              
              String e04methname = "E04WBF";
              int methname_len = e04methname.Length;

              // Routine name sent as ername. MelraFen converts it to a byte array of exactly its
              // character count, and that count is passed twice below as the two name-length
              // arguments.
              String e04nfname = "E04NFF";
              Int64 e04nfname_len = e04nfname.Length;
              
              // The four lengths go by ref and the arrays are filled in place. These arrays are
              // what every later Set call on this instance passes back to native code.
              E04WBFT(MelraFen.GetByteArrayFromString(e04nfname, e04nfname.Length, new byte[e04nfname.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav,  rwsav, ref lrwsav, errbuf, ref ifail, e04nfname_len, e04nfname_len, cwsav_element_len, errbuf_len);

              string errmsg= "";
              // Label used in every warning from this constructor, naming the initialiser rather
              // than the routine the options are for.
              string methname = "E04WBF";
              
              // License status is checked first and returns at once, so errbuf is not decoded in
              // that case.
              if(ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
				   return;
              }
              else if(ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              // Decodes all 200 bytes as ASCII. Unused trailing zero bytes become '\0' and any
              // byte above 127 becomes '?', and neither character can be part of a token below.
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              // The class covers letters, digits, the single character '-' (the "---" range runs
              // from '-' to '-'), '.' and '+'. Spaces, '=', commas, quotes and zeros all separate
              // tokens, so matches holds the runs between them in buffer order.
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              // Fewer than four tokens leaves errmsg empty, so the warning then carries only the
              // routine label and status.
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              // Int32.Parse throws FormatException if the third token is not all digits, and
              // OverflowException if it does not fit in an int, before any message is chosen.
              int int_ifail = Int32.Parse(str_ifail);
              // The switch compares the token's text rather than the parsed int, so a token such
              // as "099999" matches no case and leaves errmsg empty.
              switch (str_ifail)
              {
              case "99999":
              // Code 99999 yields a message only when there are exactly five tokens and the status
              // is 1. The fifth token is quoted as the name, and any other count leaves errmsg
              // empty.
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);}
              break;
              case "99998":
              // Code 99998 needs exactly eight tokens and status 2. Tokens five to eight fill the
              // four length slots in the order lcwsav, llwsav, liwsav, lrwsav.
              if (num_matches == 8 && ifail == 2)
              {errmsg = String.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.", matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);}
              break;  
             default:break;
              }
             }
                 // Reached for every failing status other than the license one, whether or not a
                 // message was matched, so an empty errmsg still produces a warning.
                 Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
                }
       }

       /// <summary>
       /// Passes one option line to the native setter together with the save arrays from the
       /// constructor. Calling it after a failed construction hands uninitialised arrays to the
       /// setter.
       /// </summary>
       public void Set(string str) 
       {
           //Options file calls
              int options_file_inform = (int)NAGSolverErrors.ERROR_FREE;
              // Same routine name as the constructor uses, sent as bytes with its length, so the
              // setter works on the arrays that were initialised for it.
              String options_file_routine_name = "E04NFF";
              Int64 options_file_routine_name_len = options_file_routine_name.Length;
              // Starts at 1 and is passed by ref in the second-to-last ref slot. Its value after
              // the call decides the branch below, while options_file_inform goes in the earlier
              // ref slot and is not examined afterwards.
              int clist = 1;
              
              Int64 str_len = str.Length;        
              // Message is read at call time, so a logger assigned through the property before
              // this call is the one the setter prints through. The option string is passed as
              // bytes with its character count rather than with a terminator.
              E04NHFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref options_file_inform, MelraFen.GetByteArrayFromString(options_file_routine_name, options_file_routine_name.Length, new byte[options_file_routine_name.Length]), lwsav, iwsav, rwsav, ref clist, str_len, options_file_routine_name_len);

              
              string errmsg= "";
              string methname = "E04NHF";


			  // License status again returns before the buffer is looked at.
			  if(clist == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + clist + "\n");
				   return;
              }
              else if(clist != (int)NAGSolverErrors.ERROR_FREE)
              {
              // The buffer is decoded and tokenised here, but errmsg is reset to empty and nothing
              // from the tokens is put into it.
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
                    
                    
               // Because errmsg is empty on this path, the warning holds only the "Message"
               // header, the routine label and the status value.
               Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + clist + "\n");
              } 
       }

         /// <summary>
         /// Reads lines one at a time and discards them until the first line that matches start.
         /// That Begin line is skipped too, and each following line goes to Set(string) until a
         /// line matches stop or the reader returns null.
         /// </summary>
         public void Set(DataReader sr) 
         {
           // Both patterns are case-sensitive and anchored only at the start, after optional
           // whitespace. "Beginning" therefore also opens a block, and "Endpoint" or a line
           // starting with '*' closes it, so a '*' comment line inside the block ends processing.
           System.Text.RegularExpressions.Regex 
           start = new System.Text.RegularExpressions.Regex(@"^\s*Begin"),
           stop  = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");
            
           string line;
           line = sr.ReadLine();
            
           // Lines before the Begin line, including blank ones, are never passed to Set.
           while (line!=null && !start.IsMatch(line)) 
           {
           line = sr.ReadLine();
           }
            
           // Steps past the Begin line so that the line itself is never sent as an option.
           line = sr.ReadLine();
         
           // Example: for the lines "Begin", "Print Level = 1", "End", exactly one Set call is
           // made, with "Print Level = 1".
           while (line!=null && !stop.IsMatch(line)) 
           {
             this.Set(line);
             line = sr.ReadLine();
           }
         }
          /// <summary>
          /// Getter and setter work on the instance field mlogger, which each native Set call
          /// receives as its print callback. Keeping the delegate in a field keeps it reachable
          /// while native code holds it during the call.
          /// </summary>
          public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }
            /// allow user to customize warning.
         public PrintManager.MessageLogger Warning
            {
                // Returns the delegate the failure branches invoke, set to PrintManager.Warning by
                // the constructor.
                get { return warning; }
                set { warning = value; }
            }
        }

	  /// <summary>
	  /// Same scheme as the class above, bound to routine name E04NKF, with smaller logical,
	  /// integer and real save arrays and the E04NMFT setter.
	  /// </summary>
	  public class e04nkOptions
       	 {              
        //options string variables
        internal byte[] cwsav;
        /// <summary>
        /// One 80-byte character element, as for the other routine, so cwsav is 1 × 80 = 80 bytes.
        /// </summary>
        internal int lcwsav = 1;
        internal int[] lwsav; //integer datatype
        internal int[] iwsav; //integer datatype
        internal double[] rwsav; //real datatype 
        internal long cwsav_element_len = 80;
        /// <summary>
        /// Save array sizes for this routine: 20 logical, 380 integer and 285 real elements. They
        /// are passed by ref to the initialiser, which reports 99998 if it rejects them.
        /// </summary>
        internal int llwsav = 20;
        internal int liwsav = 380;
        internal int lrwsav = 285;
        /// <summary>
        /// Instance logger given to the native setter; unlike warning it is not static, so each
        /// instance keeps its own.
        /// </summary>
        PrintManager.MessageLogger mlogger;
 
        /// <summary>
        /// Binds the initialiser. The trailing Int64 values carry the byte lengths of the string
        /// and buffer arguments, so they must match the arrays actually passed.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
        private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, Int64 rname_len, Int64 ername_len, Int64 cwsav_element_len, Int64 errbuf_len);
      
//Options file calls
        [DllImport("DTW6402DA.dll", EntryPoint = "E04NMFT")]
        private static extern void E04NMFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, Int64 str_len, Int64 routine_name_len);


               /// <summary>
               /// Per-instance error buffer of 200 bytes. It is only ever read after a failing
               /// status, never cleared between calls.
               /// </summary>
               byte[] errbuf = new byte[200];
        Int64 errbuf_len = 200;

      
      /// <summary>
      /// Mirrors the constructor above, with E04NKF as the name. It also resets the static warning,
      /// which every instance of this class shares.
      /// </summary>
      public e04nkOptions() 
        {
          //首先在这个类里面把成员变量初始化为printwarning、printmessage
            warning = PrintManager.Warning;
            mlogger = PrintManager.Message;   
               //Init method call
              cwsav = new byte[lcwsav*(int)cwsav_element_len];
              lwsav = new int[llwsav];
              iwsav = new int[liwsav];
              rwsav = new double[lrwsav];
              cwsav_element_len = 80;
              
              int ifail = 1;
              
              String e04methname = "E04WBF";
              int methname_len = e04methname.Length;

              // The routine name selects which routine's defaults the initialiser writes into the
              // save arrays.
              String e04nfname = "E04NKF";
              Int64 e04nfname_len = e04nfname.Length;
              
              // Same argument order as the other initialiser call. The arrays passed here are the
              // ones Set(string) later gives to E04NMFT.
              E04WBFT(MelraFen.GetByteArrayFromString(e04nfname, e04nfname.Length, new byte[e04nfname.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav,  rwsav, ref lrwsav, errbuf, ref ifail, e04nfname_len, e04nfname_len, cwsav_element_len, errbuf_len);

              string errmsg= "";
              string methname = "E04WBF";
              
              if(ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
				   return;
              }
              else if(ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              switch (str_ifail)
              {
              case "99999":
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);}
              break;
              case "99998":
              if (num_matches == 8 && ifail == 2)
              {errmsg = String.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.", matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);}
              break;  
             default:break;
              }
             }
                 Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
                }
       }

       /// <summary>
       /// Sends one option line to E04NMFT with this instance's save arrays. On a failing status
       /// the warning text body is always empty, as in the other class.
       /// </summary>
       public void Set(string str) 
       {
           //Options file calls
              int options_file_inform = (int)NAGSolverErrors.ERROR_FREE;
              // The setter is told the routine name E04NKF, matching the name used at
              // construction.
              String options_file_routine_name = "E04NKF";
              Int64 options_file_routine_name_len = options_file_routine_name.Length;
              int clist = 1;
              
              Int64 str_len = str.Length;        
              // clist goes by ref in the inform position of the E04NMFT binding and
              // options_file_inform in the dlist position; clist is the only value checked
              // afterwards.
              E04NMFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref options_file_inform, MelraFen.GetByteArrayFromString(options_file_routine_name, options_file_routine_name.Length, new byte[options_file_routine_name.Length]), lwsav, iwsav, rwsav, ref clist, str_len, options_file_routine_name_len);

              
              string errmsg= "";
              string methname = "E04NMF";


			  // License status short-circuits with the fixed notice and returns.
			  if(clist == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + clist + "\n");
				   return;
              }
              else if(clist != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
                    
                    
               // Warns with an empty errmsg and the status value only.
               Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + clist + "\n");
              } 
       }

         /// <summary>
         /// Same Begin/End block scan as above, forwarding each line to this class's Set(string).
         /// </summary>
         public void Set(DataReader sr) 
         {
           System.Text.RegularExpressions.Regex 
           start = new System.Text.RegularExpressions.Regex(@"^\s*Begin"),
           stop  = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");
            
           string line;
           line = sr.ReadLine();
            
           while (line!=null && !start.IsMatch(line)) 
           {
           line = sr.ReadLine();
           }
            
           line = sr.ReadLine();
         
           while (line!=null && !stop.IsMatch(line)) 
           {
             this.Set(line);
             line = sr.ReadLine();
           }
         }
          /// <summary>
          /// Logger passed as the native print callback on each Set call.
          /// </summary>
          public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }
            /// allow user to customize warning.
         static PrintManager.MessageLogger warning;
         
      
         /// <summary>
         /// The backing field is static, so assigning Warning on one instance changes it for every
         /// instance of this class. Constructing another instance resets it to
         /// PrintManager.Warning, replacing any custom delegate.
         /// </summary>
         public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }


	  /// <summary>
	  /// Options holder that uses a different native family. There is no routine-name argument:
	  /// E04NPFT initialises the cw, iw and rw workspaces, and three setters take a keyword string
	  /// alone, with an int, or with a double.
	  /// </summary>
	  public class e04nqOptions
       	 {              
        //options string variables
        internal byte[] cw;
        /// <summary>
        /// 600 elements of 8 bytes each, so cw is allocated as 600 × 8 = 4800 bytes. This meets the
        /// lencw &gt;= 600 constraint the decoder below reports under 1001.
        /// </summary>
        internal int lencw = 600;
        internal long cw_element_len = 8;
        internal int[] iw; //integer datatype
        /// <summary>
        /// 600 ints, which meets the leniw &gt;= 600 constraint reported under 1002.
        /// </summary>
        internal int leniw = 600;
        internal double[] rw; //real datatype
        /// <summary>
        /// 600 doubles, which meets the lenrw &gt;= 600 constraint reported under 1003.
        /// </summary>
        internal int lenrw = 600;

        PrintManager.MessageLogger mlogger;
 
        /// <summary>
        /// Unlike the other initialiser, this one takes the print callbacks and a single hidden
        /// length for cw elements.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E04NPFT")]
        private static extern void E04NPFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] cw, ref int lencw, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, ref int ifail, Int64 cw_element_len, Int64 errbuf_len);
      
//Options file calls
        [DllImport("DTW6402DA.dll", EntryPoint = "E04NSFT")]
        private static extern void E04NSFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 cw_element_len, Int64 errbuf_len);

//Options file calls
        [DllImport("DTW6402DA.dll", EntryPoint = "E04NTFT")]
        private static extern void E04NTFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, ref int ivalue, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 cw_element_len, Int64 errbuf_len);

//Options file calls
        [DllImport("DTW6402DA.dll", EntryPoint = "E04NUFT")]
        private static extern void E04NUFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, ref double rvalue, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 cw_element_len, Int64 errbuf_len);


               /// <summary>
               /// Error buffer shared by the initialiser and all three setters of this instance.
               /// </summary>
               byte[] errbuf = new byte[200];
        Int64 errbuf_len = 200;

      
      /// <summary>
      /// Assigns mlogger before the native call because Message is passed straight to E04NPFT; with
      /// the assignments reversed, a null delegate would be sent.
      /// </summary>
      public e04nqOptions() 
        {
          //首先在这个类里面把成员变量初始化为printwarning、printmessage
            warning = PrintManager.Warning;
            mlogger = PrintManager.Message;   
               //Init method call
              cw = new byte[lencw*(int)cw_element_len];
              // The workspaces are allocated before the call, which fills them in place and reads
              // their lengths by ref.
              iw = new int[leniw];
              rw = new double[lenrw];
              // Keeps the value the initializer gave, so the hidden length passed to every call
              // matches the 8-byte width used to size cw.
              cw_element_len = 8;
              
              int ifail = 1;
              
              String e04methname = "E04NPF";
              int methname_len = e04methname.Length;

              String e04nqname = "E04NQF";
              Int64 e04nqname_len = e04nqname.Length;
              
              // There is no routine-name string here, so only cw_element_len and errbuf_len follow
              // as by-value lengths.
              E04NPFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, cw, ref lencw, iw, ref leniw, rw, ref lenrw, errbuf, ref ifail, cw_element_len, errbuf_len);

              string errmsg= "";
              string methname = "E04NPF";
              
              // License status is reported with the fixed notice, and the constructor returns.
              if(ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
				   return;
              }
              else if(ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              // Same tokenising as in the other constructors: runs of letters, digits, '-', '.'
              // and '+'.
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              // At least four tokens are needed before the third token is parsed and matched.
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              switch (str_ifail)
              {
              // Each of codes 1001 to 1003 needs exactly five tokens and status 1, and quotes the
              // fifth token as the rejected length. Any other combination leaves errmsg empty.
              case "1001":
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, lencw = {0}. Constraint: lencw >= 600.", matches[4].Value);}
              break;
              case "1002":
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, leniw = {0}. Constraint: leniw >= 600.", matches[4].Value);}
              break;
              case "1003":
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, lenrw = {0}. Constraint: lenrw >= 600.", matches[4].Value);}
              break;
             default:break;
              }
             }
                 // Every non-license failure warns, with errmsg possibly empty.
                 Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
                }
       }

       /// <summary>
       /// Sends one keyword string to E04NSFT with the workspaces from the constructor.
       /// </summary>
       public void Set(string dnstring) 
       {
           //Options file calls
              int verify_ifail = 1;
              
              // The string's character count goes as the hidden length because the byte array has
              // no terminator.
              Int64 dnstring_len = dnstring.Length;        
              // cw, iw and rw are passed without their lengths; the setter relies on the lengths
              // recorded during initialisation.
              E04NSFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), cw, iw, rw, errbuf, ref verify_ifail, dnstring_len, cw_element_len, errbuf_len);

              
              string errmsg= "";
              string methname = "E04NSF";


			  // License status returns before decoding.
			  if(verify_ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
				   return;
              }
              else if(verify_ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              // Tokens from the error buffer select one of two messages below.
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              // With fewer than four tokens no message is chosen and the warning is bare.
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              // Four tokens with status 1 gives the uninitialised message; five tokens with status
              // 2 quotes the fifth token as the option text. Other pairs leave errmsg empty, even
              // though the third token was still parsed.
              if (num_matches == 4 && verify_ifail == 1)
              {errmsg = String.Format("Initialization method has not been called.");}
              else if (num_matches == 5 && verify_ifail == 2)
              {errmsg = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is {0}.", matches[4].Value);}
             }
                    
                    
           // Called for any non-license failure.
           Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
              } 
       }

       /// <summary>
       /// Same flow as Set(string), with an int value passed by ref to E04NTFT.
       /// </summary>
       public void Set(string dnstring, int ivalue) 
       {
           //Options file calls
              int verify_ifail = 1;
              
              Int64 dnstring_len = dnstring.Length;        
              // ivalue is a by-value parameter, so passing it by ref lets native code read it, and
              // nothing it writes back reaches the caller.
              E04NTFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref ivalue, cw, iw, rw, errbuf, ref verify_ifail, dnstring_len, cw_element_len, errbuf_len);

              
              string errmsg= "";
              string methname = "E04NTF";


			  // License status returns with the notice.
			  if(verify_ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
				   return;
              }
              else if(verify_ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              // Here the invalid-option case needs six tokens, where tokens five and six are
              // quoted as the option text and the value; five tokens leave errmsg empty.
              if (num_matches == 4 && verify_ifail == 1)
              {errmsg = String.Format("Initialization method has not been called.");}
              else if (num_matches == 6 && verify_ifail == 2)
              {errmsg = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is {0} and ivalue = {1}.", matches[4].Value, matches[5].Value);}
             }
                    
                    
           // Warns on every non-license failure.
           Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
              } 
       }

       /// <summary>
       /// Double variant, using E04NUFT; rvalue likewise goes by ref on a local copy.
       /// </summary>
       public void Set(string dnstring, double rvalue) 
       {
           //Options file calls
              int verify_ifail = 1;
              
              Int64 dnstring_len = dnstring.Length;        
              // Same workspaces and error buffer as the other setters, so they all update one
              // shared option state.
              E04NUFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref rvalue, cw, iw, rw, errbuf, ref verify_ifail, dnstring_len, cw_element_len, errbuf_len);

              
              string errmsg= "";
              string methname = "E04NUF";


			  if(verify_ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
				   return;
              }
              else if(verify_ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              // Four tokens with status 1, or six tokens with status 2, select a message, as in
              // the int variant.
              if (num_matches == 4 && verify_ifail == 1)
              {errmsg = String.Format("Initialization method has not been called.");}
              else if (num_matches == 6 && verify_ifail == 2)
              {errmsg = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is {0} andrvalue = {1}.", matches[4].Value, matches[5].Value);}
             }
                    
                    
           // Reached for every non-license failure, matched or not.
           Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + verify_ifail + "\n");
              } 
       }

         /// <summary>
         /// Only Set(string) is reached from here, so numeric options in the block are parsed by
         /// the native setter from the line text.
         /// </summary>
         public void Set(DataReader sr) 
         {
           System.Text.RegularExpressions.Regex 
           start = new System.Text.RegularExpressions.Regex(@"^\s*Begin"),
           stop  = new System.Text.RegularExpressions.Regex(@"^\s*(\*|End)");
            
           string line;
           line = sr.ReadLine();
            
           while (line!=null && !start.IsMatch(line)) 
           {
           line = sr.ReadLine();
           }
            
           // Skips the Begin line itself.
           line = sr.ReadLine();
         
           while (line!=null && !stop.IsMatch(line)) 
           {
             this.Set(line);
             line = sr.ReadLine();
           }
         }
          /// <summary>
          /// Passed to the initialiser and every setter as the print callback.
          /// </summary>
          public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }
            /// allow user to customize warning.
         static PrintManager.MessageLogger warning;
         
      
         /// <summary>
         /// Static field: the constructor and this setter change it for all instances of this
         /// class.
         /// </summary>
         public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }
		
		 public partial class e04ucOptions
       	 {              
        //options string variables
        internal byte[] cwsav;
        /// <summary>
        /// One 80-byte element, giving an 80-byte cwsav, as for the first class.
        /// </summary>
        internal int lcwsav = 1;
        internal int[] lwsav; //integer datatype
        internal int[] iwsav; //integer datatype
        internal double[] rwsav; //real datatype 
        internal long cwsav_element_len = 80;
        /// <summary>
        /// Same save-array sizes as the first class: 120, 610 and 475.
        /// </summary>
        internal int llwsav = 120;
        internal int liwsav = 610;
        internal int lrwsav = 475;
        /// <summary>
        /// Per-instance logger; the static warning below is shared across instances.
        /// </summary>
        PrintManager.MessageLogger mlogger;
         static PrintManager.MessageLogger warning;
        /// <summary>
        /// Binding for the initialiser; arguments follow the same order and hidden lengths as in
        /// the other classes.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
        private static extern void E04WBFT(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, Int64 rname_len, Int64 ername_len, Int64 cwsav_element_len, Int64 errbuf_len);
      
//Options file calls
        [DllImport("DTW6402DA.dll", EntryPoint = "E04UEFT")]
        private static extern void E04UEFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, Int64 str_len, Int64 routine_name_len);


               /// <summary>
               /// Error buffer read only after a failing initialiser status.
               /// </summary>
               byte[] errbuf = new byte[200];
        Int64 errbuf_len = 200;

      
      /// <summary>
      /// Initialises the save arrays for E04UCF and reports failures; this object's setter methods
      /// are not part of this class body.
      /// </summary>
      public e04ucOptions() 
        {
          //首先在这个类里面把成员变量初始化为printwarning、printmessage
            warning = PrintManager.Warning;
            mlogger = PrintManager.Message;   
               //Init method call
              cwsav = new byte[lcwsav*(int)cwsav_element_len];
              // The arrays are allocated from the length fields before the native fill.
              lwsav = new int[llwsav];
              iwsav = new int[liwsav];
              rwsav = new double[lrwsav];
              // Matches the element width already used for cwsav.
              cwsav_element_len = 80;
              
              int ifail = 1;
              
              String e04methname = "E04WBF";
              int methname_len = e04methname.Length;

              // The routine name is passed as ername, and its length twice as the name lengths.
              String e04edname = "E04UCF";
              Int64 e04edname_len = e04edname.Length;
              
              // On success the arrays hold the defaults for this routine name.
              E04WBFT(MelraFen.GetByteArrayFromString(e04edname, e04edname.Length, new byte[e04edname.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav,  rwsav, ref lrwsav, errbuf, ref ifail, e04edname_len, e04edname_len, cwsav_element_len, errbuf_len);

              string errmsg= "";
              string methname = "E04WBF";
              
              // License status gets the fixed notice and a return.
              if(ifail == (int)NAGSolverErrors.LICENSE_ERROR)
              {
				   errmsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
				   Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
				   return;
              }
              else if(ifail != (int)NAGSolverErrors.ERROR_FREE)
              {
              ASCIIEncoding encoding = new ASCIIEncoding();
              string error = encoding.GetString(errbuf);
              
              // Tokenises the error text for the code lookup below.
              var matches = System.Text.RegularExpressions.Regex.Matches(error, "[a-zA-Z0-9---.\\+]+");
              
              errmsg = "";
              int num_matches = matches.Count;
              if (num_matches > 3)
              {
              string str_ifail = matches[2].Value;
              int int_ifail = Int32.Parse(str_ifail);
              // Matches the 99999 and 99998 texts with the same token-count and status conditions
              // as the first constructor.
              switch (str_ifail)
              {
              case "99999":
              if (num_matches == 5 && ifail == 1)
              {errmsg = String.Format("On entry, ername = '{0}' was not a valid method name.", matches[4].Value);}
              break;
              case "99998":
              if (num_matches == 8 && ifail == 2)
              {errmsg = String.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.", matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);}
              break;  
             default:break;
              }
             }
                 // Warns for any non-license failure, including when no case matched.
                 Warning("\n  Message \n" + errmsg + "\n   routine  " + methname + " returned with ifail = " + ifail + "\n");
                }
       }
 
	   }
       }
	   }
