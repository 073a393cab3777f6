using System;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia
{
	public static partial class E04
	{
	public partial class e04ugOptions
	{
		/// <summary>
		/// Save-array lengths for this option holder. The 64-bit entry point takes these by
		/// reference, so the native setup routine can read and write them.
		/// </summary>
		internal int lcwsav = 1;
		internal int cwsav_element_len = 80;
		internal int llwsav = 20;
		internal int liwsav = 550;
		internal int lrwsav = 550;
		/// <summary>
		/// Fixed 200-byte buffer the native routine fills with error text. The handlers below
		/// decode it as ASCII and split it into tokens.
		/// </summary>
		byte[] errbuf = new byte[200];
		int errbuf_len = 200;
		
		/// <summary>
		/// Initializes the options in the numerical library. 
		/// </summary>
		public e04ugOptions()
		{
			warning = PrintManager.Warning;
			mlogger  = PrintManager.Message;
			// One 80-character element, so an 80-byte buffer. It must be allocated before the
			// native setup call, which writes into it.
			cwsav = new byte[lcwsav*cwsav_element_len];
			lwsav = new int[llwsav];
			iwsav = new int[liwsav];
			rwsav = new double[lrwsav];
			cwsav_element_len = 80;
			int ifail = 1;
			string ername = "E04WBF";
			int ername_len = ername.Length;
			string rname = "E04UGF";
			int rname_len = rname.Length;
			string srname = "E04UGF";
			int srname_len = srname.Length;
			// The two bindings differ in argument order. On 32-bit, each length follows its array.
			// On 64-bit, the string and buffer lengths go last as long values.
			if(IntPtr.Size == 4)
				E04WBFT32(MelraFen.GetByteArrayFromString(srname,srname.Length,new byte[srname.Length]),srname_len, cwsav,cwsav_element_len,ref lcwsav,lwsav,ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail );
			else
				E04WBFT64(MelraFen.GetByteArrayFromString(srname,srname.Length,new byte[srname.Length]), cwsav,ref lcwsav,lwsav,ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav ,errbuf, ref ifail , rname_len, srname_len, cwsav_element_len, errbuf_len ); 
			String message = "";
			string rnamediag = "E04WBF";
			// This loop runs once. Every branch ends in break, so it only gives the error checks a
			// block to leave early.
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0
*       On entry, ername = '{0}' was not a
*                 valid method name.              1
*       One or more of the save array lengths
*       is too small. Supplied values are:
*       lcwsav = {0}, llwsav = ,
*       liwsav = {2} and lrwsav = {3}
*       respectively.                     2  */
			{
				// -399 is the licence failure. It is reported on its own and the error buffer is
				// not read.
				if( ifail == -399 )
				{
					message = String.Format( "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Zylo|Zylo Library for .NET in the program files menu.\n The Zylo Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				else
				if( ifail != 0 )
				{
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					string errstring = enc.GetString( errbuf );
					// Splits the buffer into runs of letters, digits, '.', '+' and the range in
					// the class. The third run holds the numeric error code.
					MatchCollection mc = Regex.Matches( errstring, "[a-zA-Z0-9---.\\+]+" );
					message = "";
					int nmatch = mc.Count;
					// With three or fewer tokens there is no code to look at, so the warning goes
					// out with an empty message.
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						// Throws if the third token is not an integer, before any warning is
						// written.
						int errc = Int32.Parse( errcode );
						// A text is chosen only when the code, the token count and ifail all
						// agree. Any other mix leaves the message empty, and the warning still
						// carries ifail.
						if( errcode == "99999" && nmatch == 5 && ifail == 1 )
							message = String.Format( "On entry, ername = '{0}' was not a valid method name.",mc[4].Value );
						else
						if( errcode == "99998" && nmatch == 8 && ifail == 2 )
							message = String.Format( "One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .",mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value );
					}
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				break;
			}
			return;

		}
		/// <summary>
		/// E04UGF/E04UGFP may be used to supply optional parameters to
		/// E04UCF and E04UDF.
		/// It must be called after E04WBF but
		/// before E04UCF or E04UDF.
		/// </summary>
		/// <param name="str">
		/// str contains an optional parameter value string.
		/// Constraint: str must not be NULL.
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( string str )
		{
			// Passes the option string and the save arrays filled by the constructor. The
			// constructor must have completed its setup call first.
			int inform = 0;
			string routine_name = "E04UGF";
			int routine_name_len = routine_name.Length;
			int ifail = 1;
			// A null str throws here, before any native call.
			int str_len = str.Length;
			if(IntPtr.Size == 4)
				E04UJFT32( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(str,str.Length,new byte[str.Length]),str_len, ref inform, lwsav, iwsav, rwsav ,MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]),routine_name_len, ref ifail );
			else
				E04UJFT64( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(str,str.Length,new byte[str.Length]), ref inform, lwsav, iwsav, rwsav, MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]), ref ifail ,str_len,  routine_name_len ); 
			String message;
			string rnamediag = "E04UJF";
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0 */
			{
				if( ifail == -399 )
				{
					message = String.Format( "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Zylo|Zylo Library for .NET in the program files menu.\n The Zylo Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n" );
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				else
				if( ifail != 0 )
				{
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					string errstring = enc.GetString( errbuf );
		MatchCollection mc = Regex.Matches( errstring, "[a-zA-Z0-9---.\\+]+" );
					message = "";
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				break;
			}
		}
		/// <summary>
		/// read and execute options from a file
		/// </summary>
		/// <param name="sr">
		/// An instance of the class DataReader for each record read, returns a string.
		/// 
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( DataReader sr )
		{
			// Option lines are read only from inside a block. A block starts at a line beginning
			// with Begin and ends at an End line, skipping '*' lines; leading blanks allowed.
			System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex( @"^\s*Begin" );
			System.Text.RegularExpressions.Regex end = new System.Text.RegularExpressions.Regex( @"^\s*End" );
			string rec = sr.ReadLine();
			// Lines before the first Begin line are skipped. If the first line is itself Begin,
			// nothing is skipped.
			if(rec != null && !begin.IsMatch(rec))
			{
				rec = sr.ReadLine();
				while(rec != null && !begin.IsMatch(rec))
					rec = sr.ReadLine();
			}
			// The Begin line itself is never passed on. Reading starts with the line after it.
			rec = sr.ReadLine();
			// Each line is sent to Set(string) unchanged. An empty block sets nothing, and a
			// reader with no End line is read to its end.
			while( rec != null &&  !end.IsMatch(rec) )
			{
				if( !System.Text.RegularExpressions.Regex.IsMatch( rec, @"^\s*\*" ) ) Set( rec );
				rec = sr.ReadLine();
			}
		}
		/// <summary>
		/// Record printing procedures.
		/// </summary>
		public  PrintManager.MessageLogger Message
		{
			get{ return mlogger;}
			set{ mlogger = value;}
		}
		/// <summary>
		/// Warnings printing procedures.
		/// </summary>
		public  PrintManager.MessageLogger Warning
		{
			get{ return warning;}
			set{ warning = value;}
		}
		}
	}
}
