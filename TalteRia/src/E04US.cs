using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia
{
	public static partial class E04
	{
	public class e04usOptions
	{
		/// <summary>
		/// One 80-byte character element. The integer and real save arrays are sized 120, 610 and
		/// 475 for this solver.
		/// </summary>
		internal int lcwsav = 1;
		internal byte[] cwsav;
		internal int cwsav_element_len = 80;
		internal int llwsav = 120;
		internal int[] lwsav;
		internal int liwsav = 610;
		internal int[] iwsav;
		internal int lrwsav = 475;
		internal double[] rwsav;
		byte[] errbuf = new byte[200];
		int errbuf_len = 200;
		/// <summary>
		/// This field is static, so every instance shares it. Each constructor resets it to the
		/// default, and setting Warning on one instance changes it for all.
		/// </summary>
		static PrintManager.MessageLogger warning;
		private PrintManager.MessageLogger mlogger;
		
		/// <summary>
		/// Initializes the options in the numerical library. 
		/// </summary>
		public e04usOptions()
		{
			warning = PrintManager.Warning;
			mlogger  = PrintManager.Message;
			// 1 × 80 = 80 bytes. It is allocated before the setup call, which fills it.
			cwsav = new byte[lcwsav*cwsav_element_len];
			lwsav = new int[llwsav];
			iwsav = new int[liwsav];
			rwsav = new double[lrwsav];
			cwsav_element_len = 80;
			int ifail = 1;
			string ername = "E04WBF";
			int ername_len = ername.Length;
			string rname = "E04USF";
			int rname_len = rname.Length;
			string srname = "E04USF";
			int srname_len = srname.Length;
			// The 32-bit binding puts each length next to its array. The 64-bit binding passes the
			// string and buffer lengths at the end as long values.
			if(IntPtr.Size == 4)
				E04WBFT32(MelraFen.GetByteArrayFromString(srname,srname.Length,new byte[srname.Length]),srname_len, cwsav,cwsav_element_len,ref lcwsav,lwsav,ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail );
			else
				E04WBFT64(MelraFen.GetByteArrayFromString(srname,srname.Length,new byte[srname.Length]), cwsav,ref lcwsav,lwsav,ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav ,errbuf, ref ifail , rname_len, srname_len, cwsav_element_len, errbuf_len ); 
			String message = "";
			string rnamediag = "E04WBF";
			// This loop runs once. The breaks only exit the block of error checks.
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
				// Licence failure (-399) is reported alone, and the error buffer is ignored.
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
					// Tokenises the ASCII error text. Token 2 is the error code, and later tokens
					// are the values shown in the message.
					MatchCollection mc = Regex.Matches( errstring, "[a-zA-Z0-9---.\\+]+" );
					message = "";
					int nmatch = mc.Count;
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						// Throws if token 2 is not an integer, so no warning is logged in that
						// case.
						int errc = Int32.Parse( errcode );
						// Text is filled in only when code, token count and ifail all match.
						// Otherwise the warning has an empty message but still shows ifail.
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
		/// E04URF/E04URFP may be used to supply optional parameters to
		/// E04USF.
		/// It must be called after E04WBF but
		/// before E04USF.
		/// </summary>
		/// <param name="str">
		/// str contains an optional parameter value string.
		/// Constraint: str must not be NULL.
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( string str )
		{
			// Applies one option line to the save arrays filled by the constructor. Instances do
			// not share these arrays.
			int inform = 0;
			string routine_name = "E04USF";
			int routine_name_len = routine_name.Length;
			int ifail = 1;
			// A null str throws here, before the native call.
			int str_len = str.Length;
			if(IntPtr.Size == 4)
				E04URFT32( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(str,str.Length,new byte[str.Length]),str_len, ref inform, lwsav, iwsav, rwsav ,MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]),routine_name_len, ref ifail );
			else
				E04URFT64( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(str,str.Length,new byte[str.Length]), ref inform, lwsav, iwsav, rwsav, MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]), ref ifail ,str_len,  routine_name_len ); 
			String message;
			string rnamediag = "E04URF";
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
			// Only lines between a Begin line and the next line starting with End are applied,
			// except '*' lines.
			System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex( @"^\s*Begin" );
			System.Text.RegularExpressions.Regex end = new System.Text.RegularExpressions.Regex( @"^\s*End" );
			string rec = sr.ReadLine();
			// Skips lines until a Begin line. If the first line already starts with Begin, no line
			// is skipped.
			if(rec != null && !begin.IsMatch(rec))
			{
				rec = sr.ReadLine();
				while(rec != null && !begin.IsMatch(rec))
					rec = sr.ReadLine();
			}
			// Moves past the Begin line so it is not treated as an option.
			rec = sr.ReadLine();
			// Each line is passed to Set(string) as read, except '*' lines, which are skipped.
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
		/// <summary>
		/// The 32-bit and 64-bit libraries share an entry point name but not an argument layout.
		/// The 64-bit form moves the string and buffer lengths to the end as long values.
		/// </summary>
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04WBFT")]
		static extern void E04WBFT32
		(
		byte[] ername,int ername_len, byte[] cwsav,int cwsav_element_len,ref int lcwsav,int[] lwsav,ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,byte[] errbuf, int errbuf_len, ref int ifail
		);
		[DllImport("DTW6402DA.dll",EntryPoint = "E04WBFT")]
		static extern void E04WBFT64
		(
		byte[] ername, byte[] cwsav,ref int lcwsav,int[] lwsav,ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,byte[] errbuf, ref int ifail
		,long rname_len,long ername_len,long cwsav_element_len,long errbuf_len
		);
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04URFT")]
		static extern void E04URFT32
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,byte[] str
		,int str_len,ref int dlist,int[] lwsav, int[] iwsav, double[] rwsav ,byte[] routine_name,int routine_name_len, ref int inform
		);
		[DllImport("DTW6402DA.dll",EntryPoint = "E04URFT")]
		static extern void E04URFT64
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH64 print_rech,byte[] str
		, ref int dlist,int[] lwsav, int[] iwsav, double[] rwsav, byte[] routine_name, ref int inform
		,long str_len,long routine_name_len
		);
		}
	}
}
