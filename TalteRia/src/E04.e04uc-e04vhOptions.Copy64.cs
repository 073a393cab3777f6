using System; 
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
/*
TalteRia for .NET - Additional Code. 

This code is intended for use with the workflow model based optimization methods provided 
with the TalteRia (E04UC, E04UF, E04UG, E04US and E04VH). It allows the user to configure 
any of these methods using specified options files where optimization options are specified 
in a simple format.*/

namespace TalteRia
{
    public static partial class E04
    {
		#region E04UC Options - sets optimization options using specified option string or text file

		/// <summary>
		/// Class to handle options setting for E04UC using specified options files. 
		/// Intended for use with flexible workflow model based methods provided with the TalteRia.
		/// Before using this method the user should consult E04 Chapter documentation for the particular methods
		/// in order to understand clearly what all the options are and how to define them using keywords as 
		/// described in E04 Chapter documentation. 
		/// </summary>
		public partial class e04ucOptions
		{
			#region Message and Warning logger

			public PrintManager.MessageLogger Message
			{
				get { return mlogger; }
				set { mlogger = value; }
			}
			public PrintManager.MessageLogger Warning
			{
				get { return warning; }
				set { warning = value; }
			}
			#endregion

		#region Set methods
		/// <summary>
		/// Method to set E04UC option using specified option string.
		/// </summary>
		/// <param name="str">String containing E04UC option.</param>
            public void Set(String str)
            {
				Int32 error_flag;
				Int32 inf;
				String name = "E04UCF";
				Int64 name_len = name.Length;

				    error_flag = 0;
					inf = 1;


					E04UEFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, 
							MelraFen.GetByteArrayFromString(str, str.Length, new byte[ str.Length ] ),
							ref error_flag, 
							MelraFen.GetByteArrayFromString(name, name.Length, new byte[ name.Length ] ),
							lwsav,
							iwsav,
							rwsav,
							ref inf,
							(Int64) (str.Length),
							name_len);
							
				string MSG = ""; 
			    string RNAME = "E04UEF";
				if(inf == -399)
				{
							  MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
													PrintManager.MessageLogger m = Warning;
														m("\n  Message \n" + MSG + 
														"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");

				}
				else if(inf != 0)
				{

				   ASCIIEncoding enc = new ASCIIEncoding();
				   String str1 = enc.GetString(errbuf);
				   MatchCollection Acol = Regex.Matches(str1, @"[a-zA-Z0-9---.\+]+");

				      // Find the index of matched tokens which will
					  // be the macthed error code .
				MSG = ""; 
				 int matchCount = Acol.Count;
				 if ( matchCount > 3)
				 { 
				      string  codestr = Acol[2].Value;
							int val = Int32.Parse(codestr);

				           //	"On entry, Option string is invalid . Supplied value is {0} .
							if (matchCount == 5 && inf == 5)
							  MSG = String.Format("The supplied option string is invalid. Supplied value was:{0}.", Acol[4].Value);
				 }
						PrintManager.MessageLogger m = Warning;
							m("\n  Message \n" + MSG + 
							"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");
				}
            }
		/// <summary>
		/// Method to set E04UC options using specified option text file.
		/// Lines up to a line starting with "Begin" are skipped; each following line is passed as an option
		/// until a line starting with an asterisk (*) or "End", or the end of the file, is reached.
		/// </summary>
		/// <param name="sr">DataReader class object with an open text file containing E04UC options.</param>
            public void Set(DataReader sr)
            {
				Regex IsBegin = new Regex(@"^\s*Begin");
				Regex IsEnd = new Regex(@"^\s*(\*|End)");
				string line = sr.ReadLine();

            if(!IsBegin.IsMatch(line)) 
			{
				line = sr.ReadLine();
				while(!IsBegin.IsMatch(line))
		            line = sr.ReadLine();
			}
            line = sr.ReadLine();
            while((line != null) && (!IsEnd.IsMatch(line))) 
            {
              Set(line);
              line = sr.ReadLine();
            }
        }
		#endregion
		}
		#endregion

		#region E04UF Options - sets optimization options using specified option string or text file

		/// <summary>
		/// Class to handle options setting for E04UF using specified options files. 
		/// Intended for use with flexible workflow model based methods provided with the TalteRia.
		/// Before using this method the user should consult E04 Chapter documentation for the particular methods
		///	in order to understand clearly what all the options are and how to define them using keywords as described
		///	in E04 Chapter documentation. 
		/// </summary>
		public class e04ufOptions
		{
			#region Internal class variables
			internal byte[] cwsav ;
			internal Int32 lcwsav = 5;
			internal Int64 cwsav_element_len = 80;
			internal Int32 llwsav = 120;
			internal Int32 liwsav = 610;
			internal Int32 lrwsav = 475;
	        internal int[] lwsav;
	        internal int[] iwsav;
	        internal double[] rwsav;
			#endregion
			#region Message and Warning logger

			private PrintManager.MessageLogger mlogger;
			/// <summary>
			/// Static, so setting Warning on any e04ufOptions instance changes it for every
			/// instance, and each constructor resets it to PrintManager.Warning.
			/// </summary>
			private static PrintManager.MessageLogger warning;
			public PrintManager.MessageLogger Message
			{
				get { return mlogger; }
				set { mlogger = value; }
			}
			public PrintManager.MessageLogger Warning
			{
				get { return warning; }
				set { warning = value; }
			}
			#endregion
		#region Mangaged DLL importer code

        [DllImport("dtw6402DA.dll", EntryPoint = "E04WBFT")]
        static extern void E04WBFT(byte[] ername, byte[] cwsav, ref Int32 lcwsav, int[] lwsav, ref Int32 llwsav,
										int[] iwsav, ref Int32 liwsav, double[] rwsav, ref Int32 lrwsav, byte[] errbuf,
										ref Int32 ifail, Int64 rname_len, Int64 ername_len, Int64 cwsav_element_len, Int64 errbuf_len);
        [DllImport("dtw6402DA.dll", EntryPoint = "E04UEFT")]
        static extern void E04UEFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
                       byte[] str,
                       ref Int32 dlist,
                       byte[] routine_name,
                       int[] lwsav,
                       int[] iwsav,
                       double[] rwsav,
                       ref Int32 inform, Int64 str_len, Int64 routine_name_len);

        private byte[] errbuf =  new byte[200];
        private Int64 errbuf_len = 200;
        #endregion Done
		
		#region Constructor
		/// <summary>
		/// Constructor method to initialises options for E04UF.
		/// </summary>
		public e04ufOptions()
		{
			// Assigning the static warning here means creating a new options object undoes any
			// Warning logger a caller set earlier on another instance.
			warning = PrintManager.Warning;
			mlogger = PrintManager.Message;

    // allocate NLP workspace arrays 
    cwsav    = new byte[ lcwsav*80 ];
    lwsav    = new int[ llwsav ];
    iwsav    = new int[ liwsav ];
    rwsav    = new double[ lrwsav ];
    cwsav_element_len = 80;
    //initialise arrays
		Int32 error_flag = 1;
		String routine_name = "E04WBF";
		Int64 routine_name_len = routine_name.Length;
		String ifail_rname = "E04UFF";
		Int64 ifail_rname_len = ifail_rname.Length;
		String ername = "E04UFF";
		Int64 ername_len = ername.Length;


        // Passed by ref, so the native routine may overwrite lcwsav, llwsav, liwsav and lrwsav;
        // the arrays were already sized from the values they held before this call.
        E04WBFT( MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, 
                                        iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref error_flag, ifail_rname_len, ername_len, cwsav_element_len, errbuf_len );

// -399 is handled before the general error path and returns early, because errbuf holds no parsed
// message in this case.
if (error_flag == (-399))
{
  string MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
							  PrintManager.MessageLogger m = PrintManager.Warning;
								m("\n  Message \n" + MSG + 
								"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
				return; 
}

if(error_flag != 0)
{
   ASCIIEncoding enc = new ASCIIEncoding();
   String str = enc.GetString(errbuf);
   // The character class contains the range "0-9" followed by a range from '-' to '-', so tokens
   // are runs of letters, digits, '-', '.' and '+'; spaces, commas and '=' split them.
   MatchCollection Acol = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");

// Find the index of matched tokens which will
// be the macthed error code .
string MSG = ""; 
 int matchCount = Acol.Count;
 // The message code is taken to be the third token; fewer than four tokens leaves MSG empty and
 // only the routine name and ifail are reported.
 if ( matchCount > 3)
 { 
      string  codestr = Acol[2].Value;
      // Convert.ToInt32 throws FormatException if the third token is not a plain integer, so a
      // differently shaped errbuf text escapes the constructor as an exception.
      int val = Convert.ToInt32(Acol[2].Value);
      // A message is only built when code, token count and ifail all match; any other combination
      // reports with an empty MSG.
      if (codestr == "99999" && matchCount == 5 && error_flag == 1)
              //	"On entry, ername is not valid . Supplied value is {0} . Correct value is {1}" ;
        MSG = String.Format("On entry, ername = '{0}' was not a valid method name.",
                                      Acol[4].Value  );
        
        else if(codestr == "99998" && matchCount == 8 && error_flag == 2){
              //"On entry, cwsav/ADD was not large enough to save all the workspace arrays. The supplied values are: lcwsav =, llwsav =,liwsav -- and lrwsav = ,
              string str3 = "One or more of the save array lengths is too small. " +
                  "Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}." ;
          	  // The four lengths are tokens 4 to 7, in the order lcwsav, llwsav, liwsav, lrwsav,
          	  // matching the format string above.
          	  MSG = String.Format(str3, Acol[4].Value, Acol[5].Value,
                                      Acol[6].Value,Acol[7].Value);
          }
 }
		PrintManager.MessageLogger m = PrintManager.Warning;
			m("\n  Message \n" + MSG + 
			"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
}

		}
		#endregion

		#region Set methods
		/// <summary>
		/// Method to set E04UF option using specified option string.
		/// </summary>
		/// <param name="str">String containing E04UF option.</param>
            public void Set(String str)
            {
				Int32 error_flag;
				Int32 inf;
				String name = "E04UFF";
				Int64 name_len = name.Length;

				    error_flag = 0;
				    inf = 1;

					// error_flag is passed as the native dlist argument, and inf as inform starts
					// at 1; only inf is tested afterwards.
					E04UEFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, 
							MelraFen.GetByteArrayFromString(str, str.Length, new byte[ str.Length ] ),
							ref error_flag, 
							MelraFen.GetByteArrayFromString(name, name.Length, new byte[ name.Length ] ),
							lwsav,
							iwsav,
							rwsav,
							ref inf,
							(Int64) (str.Length),
							name_len);
							
				string MSG = ""; 
			    string RNAME = "E04UEF";
				if(inf == -399)
				{
							  MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
													PrintManager.MessageLogger m = Warning;
														m("\n  Message \n" + MSG + 
														"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");

				}
				else if(inf != 0)
				{

				   ASCIIEncoding enc = new ASCIIEncoding();
				   // errbuf is not passed to E04UEFT, so this decodes whatever the constructor's
				   // call left in it, or zero bytes if that call succeeded.
				   String str1 = enc.GetString(errbuf);
				   MatchCollection Acol = Regex.Matches(str1, @"[a-zA-Z0-9---.\+]+");

				      // Find the index of matched tokens which will
					  // be the macthed error code .
				MSG = ""; 
				 int matchCount = Acol.Count;
				 if ( matchCount > 3)
				 { 
				      string  codestr = Acol[2].Value;
							// Int32.Parse throws on a non-numeric third token, so a badly shaped
							// errbuf surfaces here as a FormatException.
							int val = Int32.Parse(codestr);

				           //	"On entry, Option string is invalid . Supplied value is {0} .
							if (matchCount == 5 && inf == 5)
							  MSG = String.Format("The supplied option string is invalid. Supplied value was:{0}.", Acol[4].Value);
				 }
						PrintManager.MessageLogger m = Warning;
							m("\n  Message \n" + MSG + 
							"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");
				}
            }
		/// <summary>
		/// Method to set E04UF options using specified option text file.
		/// Lines up to a line starting with "Begin" are skipped; each following line is passed as an option
		/// until a line starting with an asterisk (*) or "End", or the end of the file, is reached.
		/// </summary>
		/// <param name="sr">DataReader class object with an open text file containing E04UF options.</param>
            public void Set(DataReader sr)
            {
				Regex IsBegin = new Regex(@"^\s*Begin");
				Regex IsEnd = new Regex(@"^\s*(\*|End)");
				// ReadLine returns null at end of file; IsMatch(null) throws
				// ArgumentNullException, so a file with no Begin line ends in an exception rather
				// than a quiet stop.
				string line = sr.ReadLine();

				    // The first line is tested alone so that a file starting with Begin does not
				    // skip it and look for a second Begin.
				    if(!IsBegin.IsMatch(line)) 
					{
						  // If missing, read up to the Begin statement
						line = sr.ReadLine();
						while(!IsBegin.IsMatch(line))
							  line = sr.ReadLine();

					}
				    // The Begin line itself is never passed to Set; reading starts on the line
				    // after it.
				    line = sr.ReadLine();
				      // Stops on a line whose first non-blank character is '*' or that starts with
				      // "End", or at end of file; an empty line is still passed to Set.
				      while((line != null) && (!IsEnd.IsMatch(line))) 
				      {
				        Set(line);
				        line = sr.ReadLine();
				      }
        }
		#endregion
		}
		#endregion

		#region E04UG Options - sets optimization options using specified option string or text file

		/// <summary>
		/// Class to handle options setting for E04UG using specified options files. 
		/// Intended for use with flexible workflow model based methods provided with the TalteRia.
		/// Before using this method the user should consult E04 Chapter documentation for the particular methods
		///	in order to understand clearly what all the options are and how to define them using keywords as described
		///	in E04 Chapter documentation. 
		/// </summary>
		public class e04ugOptions
		{
			#region Internal class variables
			internal byte[] cwsav ;
			internal Int32 lcwsav = 1;
			internal Int64 cwsav_element_len = 80;
			internal Int32 llwsav = 20;
			internal Int32 liwsav = 550;
			internal Int32 lrwsav = 550;
	        internal int[] lwsav;
	        internal int[] iwsav;
	        internal double[] rwsav;
			#endregion
			#region Message and Warning logger

			private PrintManager.MessageLogger mlogger;
			/// <summary>
			/// Static, shared by all e04ugOptions instances and reset by every constructor.
			/// </summary>
			private static PrintManager.MessageLogger warning;
			public PrintManager.MessageLogger Message
			{
				get { return mlogger; }
				set { mlogger = value; }
			}
			public PrintManager.MessageLogger Warning
			{
				get { return warning; }
				set { warning = value; }
			}
			#endregion
		#region Mangaged DLL importer code

        [DllImport("dtw6402DA.dll", EntryPoint = "E04WBFT")]
        static extern void E04WBFT(byte[] ername, byte[] cwsav, ref Int32 lcwsav, int[] lwsav, ref Int32 llwsav,
										int[] iwsav, ref Int32 liwsav, double[] rwsav, ref Int32 lrwsav, byte[] errbuf,
										ref Int32 ifail, Int64 rname_len, Int64 ername_len, Int64 cwsav_element_len, Int64 errbuf_len);
        [DllImport("dtw6402DA.dll", EntryPoint = "E04UJFT")]
        static extern void E04UJFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
                       byte[] str,
                       ref Int32 dlist,
                       int[] lwsav,
                       int[] iwsav,
                       double[] rwsav,
					   byte[] routine_name,
                       ref Int32 inform,  Int64 str_len, Int64 routine_name_len);
        private byte[] errbuf =  new byte[200];
        private Int64 errbuf_len = 200;
        #endregion Done
		
		#region Constructor
		/// <summary>
		/// Constructor method to initialises options for E04UG.
		/// </summary>
		public e04ugOptions()
		{
			warning = PrintManager.Warning;
			mlogger = PrintManager.Message;

    // allocate NLP workspace arrays 
    cwsav    = new byte[ lcwsav*80 ];
    lwsav    = new int[ llwsav ];
    iwsav    = new int[ liwsav ];
    rwsav    = new double[ lrwsav ];
    cwsav_element_len = 80;
    //initialise arrays
		Int32 error_flag = 1;
		String routine_name = "E04WBF";
		Int64 routine_name_len = routine_name.Length;
		String ifail_rname = "E04UGF";
		Int64 ifail_rname_len = ifail_rname.Length;
		String ername = "E04UGF";
		Int64 ername_len = ername.Length;



        E04WBFT( MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, 
                                        iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref error_flag, ifail_rname_len, ername_len, cwsav_element_len, errbuf_len );

if (error_flag == (-399))
{
  string MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
							  PrintManager.MessageLogger m = PrintManager.Warning;
								m("\n  Message \n" + MSG + 
								"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
				return; 
}

if(error_flag != 0)
{
   ASCIIEncoding enc = new ASCIIEncoding();
   String str = enc.GetString(errbuf);
   MatchCollection Acol = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");

   // Find the index of matched tokens which will
   // be the macthed error code .
   string MSG = ""; 
   int matchCount = Acol.Count;
 
   if ( matchCount > 3)
   { 
      string  codestr = Acol[2].Value;
      int val = Convert.ToInt32(Acol[2].Value);
      if (codestr == "99999" && matchCount == 5 && error_flag == 1)
              //	"On entry, ername is not valid . Supplied value is {0} . Correct value is {1} . " ;
        MSG = String.Format("On entry, ername = '{0}' was not a valid method name.", Acol[4].Value);
        
      else if(codestr == "99998" && matchCount == 8 && error_flag == 2){
              //"On entry, cwsav/ADD was not large enough to save all the workspace arrays. The supplied values are: lcwsav =, llwsav =,liwsav -- and lrwsav = ,
              string str3 = "One or more of the save array lengths is too small. " +
                  "Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.";
          	  MSG = String.Format(str3, Acol[4].Value, Acol[5].Value,
                                      Acol[6].Value,Acol[7].Value);
          }
  }
    PrintManager.MessageLogger m = PrintManager.Warning;
	m("\n  Message \n" + MSG + 
	"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
}


		}
		#endregion

		#region Set methods
		/// <summary>
		/// Method to set E04UG option using specified option string.
		/// </summary>
		/// <param name="str">String containing E04UG option.</param>
            public void Set(String str)
            {
				Int32 error_flag;
				Int32 inf;
				String name = "E04UGF";
				Int64 name_len = name.Length;

				    error_flag = 0;
				    inf = 1;

			        // E04UJFT takes the routine name after the three arrays, unlike E04UEFT which
			        // takes it before them; the argument order must follow each import.
			        E04UJFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, 
							MelraFen.GetByteArrayFromString(str, str.Length, new byte[ str.Length ] ),
							ref error_flag, 
							lwsav,
							iwsav,
							rwsav,
							MelraFen.GetByteArrayFromString(name, name.Length, new byte[ name.Length ] ),
							ref inf,
							(Int64) (str.Length),name_len);
							
				string MSG = ""; 
			    string RNAME = "E04UJF";
				if(inf == (-399))
				{
							  MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );

													PrintManager.MessageLogger m = Warning;
														m("\n  Message \n" + MSG + 
														"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");

				}
				else if(inf != 0)
				{

				   ASCIIEncoding enc = new ASCIIEncoding();
				   String str1 = enc.GetString(errbuf);
				   // The match result is discarded and MSG stays empty, so on any nonzero inf
				   // other than -399 only the routine name and inf are reported.
				   Regex.Matches(str1, @"[a-zA-Z0-9---.\+]+");

				MSG = ""; 
						PrintManager.MessageLogger m = Warning;
							m("\n  Message \n" + MSG + 
							"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");
				}
            }
		/// <summary>
		/// Method to set E04UG options using specified option text file.
		/// Lines up to a line starting with "Begin" are skipped; each following line is passed as an option
		/// until a line starting with an asterisk (*) or "End", or the end of the file, is reached.
		/// </summary>
		/// <param name="sr">DataReader class object with an open text file containing E04UG options.</param>
            public void Set(DataReader sr)
            {
				Regex IsBegin = new Regex(@"^\s*Begin");
				Regex IsEnd = new Regex(@"^\s*(\*|End)");
				// With no Begin line before end of file, ReadLine returns null and IsMatch(null)
				// throws ArgumentNullException.
				string line = sr.ReadLine();

				    if(!IsBegin.IsMatch(line)) 
					{
						  // If missing, read up to the Begin statement
						line = sr.ReadLine();
						while(!IsBegin.IsMatch(line))
							  line = sr.ReadLine();

					}
				    line = sr.ReadLine();
				      while((line != null) && (!IsEnd.IsMatch(line))) 
				      {
				        Set(line);
				        line = sr.ReadLine();
				      }
        }
		#endregion
		}
		#endregion

		#region E04US Options - sets optimization options using specified option string or text file

		/// <summary>
		/// Class to handle options setting for E04US using specified options files. 
		/// Intended for use with flexible workflow model based methods provided with the TalteRia.
		/// Before using this method the user should consult E04 Chapter documentation for the particular methods
		///	in order to understand clearly what all the options are and how to define them using keywords as described
		///	in E04 Chapter documentation. 
		/// </summary>
		public class e04usOptions
		{
			#region Internal class variables
			internal byte[] cwsav ;
			internal Int32 lcwsav = 1;
			internal Int64 cwsav_element_len = 80;
			internal Int32 llwsav = 120;
			internal Int32 liwsav = 610;
			internal Int32 lrwsav = 475;
	        internal int[] lwsav;
	        internal int[] iwsav;
	        internal double[] rwsav;
			#endregion
			#region Message and Warning logger

			private PrintManager.MessageLogger mlogger;
			/// <summary>
			/// Static, shared by all e04usOptions instances and reset by every constructor.
			/// </summary>
			private static PrintManager.MessageLogger warning;
			public PrintManager.MessageLogger Message
			{
				get { return mlogger; }
				set { mlogger = value; }
			}
			public PrintManager.MessageLogger Warning
			{
				get { return warning; }
				set { warning = value; }
			}
			#endregion

		#region Mangaged DLL importer code

        [DllImport("dtw6402DA.dll", EntryPoint = "E04WBFT")]
        static extern void E04WBFT(byte[] ername, byte[] cwsav, ref Int32 lcwsav, int[] lwsav, ref Int32 llwsav,
										int[] iwsav, ref Int32 liwsav, double[] rwsav, ref Int32 lrwsav, byte[] errbuf,
										ref Int32 ifail, Int64 rname_len, Int64 ername_len, Int64 cwsav_element_len, Int64 errbuf_len);
        [DllImport("dtw6402DA.dll", EntryPoint = "E04URFT")]
        static extern void E04URFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
                       byte[] str,
                       ref Int32 dlist,
                       int[] lwsav,
                       int[] iwsav,
                       double[] rwsav,
                        byte[] routine_name,
                       ref Int32 inform, Int64 str_len, Int64 routine_name_len);

        private byte[] errbuf =  new byte[200];
        private Int64 errbuf_len = 200;
        #endregion Done
		
		#region Constructor
		/// <summary>
		/// Constructor method to initialises options for E04US.
		/// </summary>
		public e04usOptions()
		{
			warning = PrintManager.Warning;
			mlogger = PrintManager.Message;

    // allocate NLP workspace arrays 
    cwsav    = new byte[ lcwsav*80 ];
    lwsav    = new int[ llwsav ];
    iwsav    = new int[ liwsav ];
    rwsav    = new double[ lrwsav ];
    cwsav_element_len = 80;
    //initialise arrays
		Int32 error_flag = 1;
		String routine_name = "E04WBF";
		String ifail_rname = "E04USF";
		String ername = "E04USF";

		Int64 routine_name_len = routine_name.Length;
		 Int64 ifail_rname_len = ifail_rname.Length;
		 Int64 ername_len = ername.Length;
        // ername and ifail_rname hold the same text, so passing ifail_rname_len as the rname_len
        // argument gives the same length, 6.
        E04WBFT( MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, 
                                        iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref error_flag, ifail_rname_len, ername_len, cwsav_element_len, errbuf_len );

if (error_flag == (-399))
{
  string MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
							  PrintManager.MessageLogger m = PrintManager.Warning;
								m("\n  Message \n" + MSG + 
								"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
				return; 
}

if(error_flag != 0)
{
   ASCIIEncoding enc = new ASCIIEncoding();
   String str = enc.GetString(errbuf);
   MatchCollection Acol = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");

   // Find the index of matched tokens which will
   // be the macthed error code .
   string MSG = ""; 
   int matchCount = Acol.Count;
 
   if ( matchCount > 3)
   { 
      string  codestr = Acol[2].Value;
      int val = Convert.ToInt32(Acol[2].Value);
      if (codestr == "99999" && matchCount == 5 && error_flag == 1)
              //	"On entry, ername is not valid . Supplied value is {0} . Correct value is {1} . " ;
        MSG = String.Format("On entry, ername = '{0}' was not a valid method name.", Acol[4].Value);
        
      else if(codestr == "99998" && matchCount == 8 && error_flag == 2){
              //"On entry, cwsav/ADD was not large enough to save all the workspace arrays. The supplied values are: lcwsav =, llwsav =,liwsav -- and lrwsav = ,
              string str3 = "One or more of the save array lengths is too small. " +
                  "Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.";
          	  MSG = String.Format(str3, Acol[4].Value, Acol[5].Value,
                                      Acol[6].Value,Acol[7].Value);
          }
  }
    PrintManager.MessageLogger m = PrintManager.Warning;
	m("\n  Message \n" + MSG + 
	"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
}
		}
		#endregion

		#region Set methods
		/// <summary>
		/// Method to set E04US option using specified option string.
		/// </summary>
		/// <param name="str">String containing E04US option.</param>
            public void Set(String str)
            {
				Int32 error_flag;
				Int32 inf;
				String name = "E04USF";
				Int64 name_len = name.Length;

				    error_flag = 0;
				    inf = 1;


			        // E04URFT takes the routine name after the arrays, the same order as E04UJFT.
			        E04URFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, 
							MelraFen.GetByteArrayFromString(str, str.Length, new byte[ str.Length ] ),
							ref error_flag, 
							lwsav,
							iwsav,
							rwsav,
							MelraFen.GetByteArrayFromString(name, name.Length, new byte[ name.Length ] ),
							ref inf,
							(Int64) (str.Length), name_len);
							
				string MSG = ""; 
			    string RNAME = "E04URF";
				if(inf == (-399))
				{
							  MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );

													PrintManager.MessageLogger m = Warning;
														m("\n  Message \n" + MSG + 
														"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");

				}
				else if(inf != 0)
				{

				   ASCIIEncoding enc = new ASCIIEncoding();
				   String str1 = enc.GetString(errbuf);
				   // MSG stays empty for any nonzero inf other than -399; only the routine name
				   // and inf are reported.
				   Regex.Matches(str1, @"[a-zA-Z0-9---.\+]+");

				MSG = ""; 
						PrintManager.MessageLogger m = Warning;
							m("\n  Message \n" + MSG + 
							"\n   routine  " + RNAME + " returned with ifail = " + inf + "\n");
				}
            }
		/// <summary>
		/// Method to set E04US options using specified option text file.
		/// Lines up to a line starting with "Begin" are skipped; each following line is passed as an option
		/// until a line starting with an asterisk (*) or "End", or the end of the file, is reached.
		/// </summary>
		/// <param name="sr">DataReader class object with an open text file containing E04US options.</param>
            public void Set(DataReader sr)
            {
				Regex IsBegin = new Regex(@"^\s*Begin");
				Regex IsEnd = new Regex(@"^\s*(\*|End)");
				// As in the other readers, a file with no Begin line throws once ReadLine returns
				// null.
				string line = sr.ReadLine();

				    if(!IsBegin.IsMatch(line)) 
					{
						  // If missing, read up to the Begin statement
						line = sr.ReadLine();
						while(!IsBegin.IsMatch(line))
							  line = sr.ReadLine();

					}
				    line = sr.ReadLine();
				      while((line != null) && (!IsEnd.IsMatch(line))) 
				      {
				        Set(line);
				        line = sr.ReadLine();
				      }
        }
		#endregion
		}
		#endregion

		#region E04VH Options - sets optimization options using specified option string

		/// <summary>
		/// Class to handle options setting for E04VH using specified options files. 
		/// Intended for use with flexible workflow model based methods provided with the TalteRia.
		/// Before using this method the user should consult E04 Chapter documentation for the particular methods
		///	in order to understand clearly what all the options are and how to define them using keywords as described
		///	in E04 Chapter documentation. 
		/// </summary>
		public partial class e04vhOptions
		{
			#region Internal class variables
			/// <summary>
			/// Each of the lencw character slots is cw_element_len = 8 bytes wide, so cw is 600*8 =
			/// 4800 bytes.
			/// </summary>
			internal byte[] cw ;
			internal Int32 lencw = 600;
			internal Int64 cw_element_len = 8;
			internal Int32 leniw = 600;
			internal Int32 lenrw = 600;
	        internal int[] iw;
	        internal double[] rw;
			#endregion

			#region Message and Warning logger

			private PrintManager.MessageLogger mlogger;
			/// <summary>
			/// Static, shared by all e04vhOptions instances and reset by every constructor.
			/// </summary>
			private static PrintManager.MessageLogger warning;
			#endregion

		#region Mangaged DLL importer code

        [DllImport("dtw6402DA.dll", EntryPoint = "E04VGFT")]
        static extern void E04VGFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
										byte[] cw, 
										ref Int32 lencw,
                                        int[] iw, 
										ref Int32 leniw,
                                        double[] rw, 
										ref Int32 lenrw,
										byte[] errbuf,
										ref Int32 ifail, 
										Int64 cw_element_len, 
										Int64 errbuf_len);

        [DllImport("dtw6402DA.dll", EntryPoint = "E04VLFT")]
        static extern void E04VLFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
                                    byte[] dnstring, 
									byte[] cw,
                                    int[] iw, 
									double[] rw,
									byte[] errbuf,
									ref Int32 ifail, 
									Int64 dnstring_len, 
									Int64 cw_element_len, 
									Int64 errbuf_len);


        [DllImport("dtw6402DA.dll", EntryPoint = "E04VMFT")]
        static extern void E04VMFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
										byte[] dnstring, 
										ref Int32 ivalue,
										byte[] cw,
										int[] iw, 
										double[] rw,
										byte[] errbuf,
										ref Int32 ifail, 
										Int64 dnstring_len, 
										Int64 cw_element_len, 
										Int64 errbuf_len);


        [DllImport("dtw6402DA.dll", EntryPoint = "E04VNFT")]
        static extern void E04VNFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,
										byte[] dnstring,
										ref Double rvalue, 
                                        byte[] cw,
                                        int[] iw, 
										double[] rw,
										byte[] errbuf,
										ref Int32 ifail, 
										Int64 dnstring_len, 
										Int64 cw_element_len, 
										Int64 errbuf_len);

        private byte[] errbuf =  new byte[200];
        private Int64 errbuf_len = 200;
        #endregion Done
		
		#region Constructor
		/// <summary>
		/// Constructor method to initialises options for E04VH. 
		/// </summary>
		public e04vhOptions()
		{
			warning = PrintManager.Warning;
			mlogger = PrintManager.Message;


    //initialise arrays
  cw = new byte[ lencw*8 ];
  iw    = new int[ leniw ];
  rw    = new double[ lenrw ];
  cw_element_len = 8;
		Int32 error_flag = 1;
		String routine_name = "E04VGF";
		Int64 routine_name_len = routine_name.Length;
		String ifail_rname = "E04VHF";
		Int64 ifail_rname_len = ifail_rname.Length;
        // Message and Warning are used here but not declared in this part of the class, so they
        // come from the other part of this partial class.
        E04VGFT
                (
                    Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT,      
                    cw, 
					ref lencw,
                    iw, 
					ref leniw,
                    rw, 
					ref lenrw,
                    errbuf,
                    ref error_flag,
					cw_element_len,
					errbuf_len
                );

if (error_flag == (-399))
{
  string MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
							  PrintManager.MessageLogger m = Warning;
								m("\n  Message \n" + MSG + 
								"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
				return; 
}

if(error_flag != 0)
{
   ASCIIEncoding enc = new ASCIIEncoding();
   String str = enc.GetString(errbuf);
   MatchCollection Acol = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");

   // Find the index of matched tokens which will
   // be the macthed error code .
   string MSG = ""; 
   int matchCount = Acol.Count;
 
   if ( matchCount > 3)
   { 
      string  codestr = Acol[2].Value;
      int val = Convert.ToInt32(Acol[2].Value);
      // Codes 1001 to 1003 report the lencw, leniw and lenrw constraints; the limit of 600 in each
      // message matches the default lengths set above.
      if (codestr == "1001" && matchCount == 5 && error_flag == 1)
              //	"On entry, lencw = . Constraint: lencw >= 600." ;
		  MSG = String.Format("On entry, lencw = {0}. Constraint: lencw >= 600." , Acol[4].Value);
      else if (codestr == "1002" && matchCount == 5 && error_flag == 1)
              //	"On entry, leniw = . Constraint: leniw >= 600.";
		  MSG = String.Format("On entry, leniw = {0}. Constraint: leniw >= 600." , Acol[4].Value);
      else if (codestr == "1003" && matchCount == 5 && error_flag == 1)
              //	"On entry, lenrw = . Constraint: lenrw >= 600.";
		  MSG = String.Format("On entry, lenrw = {0}. Constraint: lenrw >= 600." , Acol[4].Value);
  }
    PrintManager.MessageLogger m = Warning;
	m("\n  Message \n" + MSG + 
	"\n   routine  " + routine_name + " returned with ifail = " + error_flag + "\n");
}
		}
		#endregion

		#region Set method
		/// <summary>
		/// Method to set E04VH option using specified option string.
		/// </summary>
		/// <param name="dnstring">String containing E04VH option.</param>
            public void Set(String dnstring)
            {
				Int32 error_flag;
				Int64 dnstring_len = dnstring.Length;

				// Starts at 1 so the native call sees a nonzero ifail on entry; the returned value
				// is what the checks below test.
				error_flag = 1;

				// cw, iw and rw must be the arrays set up by the constructor; with error_flag 1
				// and only four tokens, the message reports that initialization has not been
				// called.
				E04VLFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, 
							MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[ dnstring.Length ] ),
							cw,iw,rw,
							errbuf,
							ref error_flag,
							dnstring_len,
							cw_element_len,
							errbuf_len);

				string RNAME = "E04VLF";
				// The -399 case returns before errbuf is decoded.
				if(error_flag == (-399))
				{
				   string MSG = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
				   PrintManager.MessageLogger m = Warning;
				   m("\n  Message \n" + MSG + 
				   "\n   routine  " + RNAME + " returned with ifail = " + error_flag + "\n");
				   return;
				}

				if(error_flag != 0)
				{

				   ASCIIEncoding enc = new ASCIIEncoding();
				   String str = enc.GetString(errbuf);
				   MatchCollection Acol = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");

				   string MSG = ""; 
				    int matchCount = Acol.Count;
				 
				    if ( matchCount > 3)
				     { 
				           string  codestr = Acol[2].Value;
				           // Convert.ToInt32 throws on a non-numeric third token even though the
				           // result is unused, so a differently shaped errbuf throws here.
				           int val = Convert.ToInt32(Acol[2].Value);
				           // matchCount == 4 can never be true inside the matchCount > 3 block
				           // only if more tokens follow, so this branch needs exactly four tokens
				           // and ifail 1.
				           if (matchCount == 4 && error_flag == 1)
				                 MSG = String.Format("Initialization method has not been called.");
				           else if (matchCount == 5 && error_flag == 2)
				                 MSG = String.Format("The supplied option is invalid." + 
				                 "Check that the keywords are neither ambiguous nor misspelt." +
				                 "The option string is {0}.",
				                                           Acol[4].Value);
				  }
				PrintManager.MessageLogger m = Warning;
				m("\n  Message \n" + MSG + 
				"\n   routine  " + RNAME + " returned with ifail = " + error_flag + "\n");
				}
            }

		#endregion
		}
		#endregion
    }
}
