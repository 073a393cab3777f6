using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia
{
	public static partial class E04
	{
	public class e04vhOptions
	{
		/// <summary>
		/// 600 elements each for the character, integer and real workspaces. The setup error texts
		/// state 600 as the minimum for each.
		/// </summary>
		internal int lencw = 600;
		internal byte[] cw;
		/// <summary>
		/// Each character element is 8 bytes, so cw is 600 × 8 = 4800 bytes.
		/// </summary>
		internal int cw_element_len = 8;
		internal int leniw = 600;
		internal int[] iw;
		internal int lenrw = 600;
		internal double[] rw;
		byte[] errbuf = new byte[200];
		int errbuf_len = 200;
		/// <summary>
		/// Static and shared by all instances. Each constructor resets it to the default logger,
		/// and setting Warning affects every instance.
		/// </summary>
		static PrintManager.MessageLogger warning;
		private PrintManager.MessageLogger mlogger;
		
		/// <summary>
		/// Initializes the options in the numerical library. 
		/// </summary>
		public e04vhOptions()
		{
			warning = PrintManager.Warning;
			mlogger  = PrintManager.Message;
			// The workspaces must exist before the setup call, which initialises them. All later
			// Set calls read and update the same arrays.
			cw = new byte[lencw*cw_element_len];
			iw = new int[leniw];
			rw = new double[lenrw];
			cw_element_len = 8;
			int ifail = 1;
			string rname = "E04VGF";
			_ = rname.Length;
			string srname = "E04VHF";
			_ = srname.Length;
			// The setup routine also receives the Message logger as a callback, so a logger
			// assigned later is not seen by this call.
			if(IntPtr.Size == 4)
				E04VGFT32(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,cw,cw_element_len,ref lencw,iw,ref leniw, rw, ref lenrw, errbuf, errbuf_len, ref ifail );
			else
				E04VGFT64(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,cw,ref lencw,iw,ref leniw, rw, ref lenrw ,errbuf, ref ifail , cw_element_len, errbuf_len ); 
			String message = "";
			string rnamediag = "E04VGF";
			// This loop runs once. Every branch leaves by break.
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0
*       On entry, lencw = . Constraint:
*       lencw >= 600.                     1
*       On entry, leniw = . Constraint:
*       leniw >= 600.                     1
*       On entry, lenrw = . Constraint:
*       lenrw >= 600.                     1  */
			{
				// A licence failure (-399) is reported without reading the error buffer.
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
					// Splits the ASCII error text into tokens. The third token is the error code,
					// and the fifth is the value that was given.
					MatchCollection mc = Regex.Matches( errstring, "[a-zA-Z0-9---.\\+]+" );
					message = "";
					int nmatch = mc.Count;
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						// The result is discarded. The call is kept so that a non-numeric code
						// throws before any warning is logged.
						_ = Int32.Parse( errcode );
						// Codes 1001, 1002 and 1003 each need exactly five tokens and ifail 1. Any
						// other mix leaves the message empty.
						if( errcode == "1001" && nmatch == 5 && ifail == 1 )
							message = String.Format( "On entry, lencw = . Constraint: lencw >= 600.",mc[4].Value );
						else
						if( errcode == "1002" && nmatch == 5 && ifail == 1 )
							message = String.Format( "On entry, leniw = . Constraint: leniw >= 600.",mc[4].Value );
						else
						if( errcode == "1003" && nmatch == 5 && ifail == 1 )
							message = String.Format( "On entry, lenrw = . Constraint: lenrw >= 600.",mc[4].Value );
					}
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				break;
			}
			return;

		}
		/// <summary>
		/// E04VLF/E04VLFP may be used to supply optional parameters to
		/// any of the optimization functions from E04DGF, E04FCF, E04GBF,
		/// E04GDF, E04JCF, E04KDF, E04UCF, E04UPF,
		/// E04UQF, E04USF, E04VHF, E04WCF, E04WDF and E04YKF.
		/// It must be called after E04VGF/E04VGFP.
		/// </summary>
		/// <param name="dnstring">
		/// dnstring contains an optional parameter value string.
		/// Constraint: dnstring must not be NULL.
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( string dnstring )
		{
			// These calls require the constructor's setup to have succeeded. ifail 1 from the
			// native routine means initialisation was not done.
			int ifail = 1;
			// A null dnstring throws here, before any native call.
			int dnstring_len = dnstring.Length;
			if(IntPtr.Size == 4)
				E04VLFT32( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),dnstring_len, cw, cw_element_len, iw, rw ,errbuf,errbuf_len, ref ifail );
			else
				E04VLFT64( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]), cw ,iw, rw, errbuf, ref ifail ,dnstring_len,  cw_element_len, errbuf_len ); 
			String message;
			string rnamediag = "E04VLF";
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0
*       Initialization method has not been
*       called before this function     1
*       The supplied option is invalid. Check
*       that the keywords are neither
*       ambiguous nor misspelt. The option
*       string is                       2  */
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
					int nmatch = mc.Count;
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						_ = Int32.Parse( errcode );
						// The token count picks the text. Four tokens with ifail 1 means setup was
						// not called, and five tokens with ifail 2 means an invalid option.
						if( nmatch == 4 && ifail == 1 )
							message = String.Format( "Initialization method has not been called." );
						else
						if( nmatch == 5 && ifail == 2 )
							message = String.Format( "The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  .",mc[4].Value );
					}
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				break;
			}
		}
		/// <summary>
		/// Integer version.
		/// E04VMF/E04VMFP may be used to supply optional parameters to
		/// any of the optimization functions from E04DGF, E04FCF, E04GBF,
		/// E04GDF, E04JCF, E04KDF, E04UCF, E04UPF,
		/// E04UQF, E04USF, E04VHF, E04WCF, E04WDF and E04YKF.
		/// It must be called after E04VGF/E04VGFP.
		/// </summary>
		/// <param name="dnstring">
		/// dnstring contains an optional parameter value string.
		/// Constraint: dnstring must not be NULL.
		/// </param>
		/// <param name="ivalue">
		/// ipvalue contains the value to alter the optional parameter identified
		/// by dnstring.
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( string dnstring, int ivalue )
		{
			// ivalue is a copy of the argument, so any write through ref by the native routine
			// does not reach the caller.
			int ifail = 1;
			int dnstring_len = dnstring.Length;
			if(IntPtr.Size == 4)
				E04VMFT32( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),dnstring_len, ref ivalue, cw, cw_element_len, iw, rw ,errbuf,errbuf_len, ref ifail );
			else
				E04VMFT64( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]), ref ivalue , cw ,iw, rw, errbuf, ref ifail ,dnstring_len,  cw_element_len, errbuf_len ); 
			String message;
			string rnamediag = "E04VMF";
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0
*       Initialization method has not been
*       called before this function     1
*       The supplied option is invalid. Check
*       that the keywords are neither
*       ambiguous nor misspelt. The option
*       string is   and ivalue =           2  */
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
					int nmatch = mc.Count;
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						_ = Int32.Parse( errcode );
						// Four tokens with ifail 1 means setup was not called. Six tokens with
						// ifail 2 means the option or value was rejected, and tokens 4 and 5 hold
						// them.
						if( nmatch == 4 && ifail == 1 )
							message = String.Format( "Initialization method has not been called." );
						else
						if( nmatch == 6 && ifail == 2 )
							message = String.Format( "The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  and ivalue = .",mc[4].Value,mc[5].Value );
					}
					Warning("\n  Message \n"+message+"\n   routine  "+rnamediag+" returned with ifail = "+ifail+"\n");
					break;
				}
				break;
			}
		}
		/// <summary>
		/// Real version.
		/// E04VNF/E04VNFP may be used to supply optional parameters to
		/// any of the optimization functions from E04DGF, E04FCF, E04GBF,
		/// E04GDF, E04JCF, E04KDF, E04UCF, E04UPF,
		/// E04UQF, E04USF, E04VHF, E04WCF, E04WDF and E04YKF.
		/// It must be called after E04VGF/E04VGFP.
		/// </summary>
		/// <param name="dnstring">
		/// dnstring contains an optional parameter value string.
		/// Constraint: dnstring must not be NULL.
		/// </param>
		/// <param name="rvalue">
		/// rvalue contains the value to alter the optional parameter identified by
		/// dnstring.
		/// </param>
		/// <returns>"void"</returns>
		public  void Set( string dnstring, double rvalue )
		{
			// rvalue is a copy of the argument, so writes through ref stay inside this method.
			int ifail = 1;
			int dnstring_len = dnstring.Length;
			if(IntPtr.Size == 4)
				E04VNFT32( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),dnstring_len, ref rvalue, cw, cw_element_len, iw, rw ,errbuf,errbuf_len, ref ifail );
			else
				E04VNFT64( Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]), ref rvalue , cw ,iw, rw, errbuf, ref ifail ,dnstring_len,  cw_element_len, errbuf_len ); 
			String message;
			string rnamediag = "E04VNF";
			while(true)
			/*	ifail
*       Licence Key not found          -399
*       No error                          0
*       Initialization method has not been
*       called before this function     1
*       The supplied option is invalid. Check
*       that the keywords are neither
*       ambiguous nor misspelt. The option
*       string is   and rvalue =           2  */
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
					int nmatch = mc.Count;
					if( nmatch > 3 )
					{
						string errcode = mc[2].Value;
						_ = Int32.Parse( errcode );
						// This follows the same token rules as the integer version. Six tokens
						// with ifail 2 carry the option and its value.
						if( nmatch == 4 && ifail == 1 )
							message = String.Format( "Initialization method has not been called." );
						else
						if( nmatch == 6 && ifail == 2 )
							message = String.Format( "The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  andrvalue = {1}.",mc[4].Value,mc[5].Value );
					}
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
			// Applies only the lines between a Begin line and the next line starting with End,
			// skipping '*' lines.
			System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex( @"^\s*Begin" );
			System.Text.RegularExpressions.Regex end = new System.Text.RegularExpressions.Regex( @"^\s*End" );
			string rec = sr.ReadLine();
			// Lines before Begin are skipped. A Begin on the very first line skips nothing.
			if(rec != null && !begin.IsMatch(rec))
			{
				rec = sr.ReadLine();
				while(rec != null && !begin.IsMatch(rec))
					rec = sr.ReadLine();
			}
			// The Begin line itself is not applied. Reading starts with the next line.
			rec = sr.ReadLine();
			while( rec != null &&  !end.IsMatch(rec) )
			{
				// Each line goes to the single-string Set and is parsed by the native routine.
				// Lines with a value are not sent to the typed overloads.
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
		/// Setup binding. The 64-bit form passes the character element length and the buffer length
		/// last, as long values.
		/// </summary>
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04VGFT")]
		static extern void E04VGFT32
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,byte[] cw,int cw_element_len,ref int lencw,int[] iw,ref int leniw, double[] rw, ref int lenrw,byte[] errbuf, int errbuf_len, ref int ifail
		);
		[DllImport("DTW6402DA.dll",EntryPoint = "E04VGFT")]
		static extern void E04VGFT64
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH64 print_rech,byte[] cw,ref int lencw,int[] iw,ref int leniw, double[] rw, ref int lenrw,byte[] errbuf, ref int ifail
		,long cw_element_len,long errbuf_len
		);
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04VLFT")]
		static extern void E04VLFT32
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,byte[] dnstring
		,int dnstring_len,byte[] cw,int cw_element_len, int[] iw, double[] rw ,byte[] errbuf,int errbuf_len, ref int ifail
		);
		/// <summary>
		/// On 64-bit, the string and buffer lengths follow all the arrays as long values. On
		/// 32-bit, each length sits next to its array as an int.
		/// </summary>
		[DllImport("DTW6402DA.dll",EntryPoint = "E04VLFT")]
		static extern void E04VLFT64
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH64 print_rech,byte[] dnstring
		,byte[] cw,int[] iw, double[] rw, byte[] errbuf, ref int ifail
		,long dnstring_len,long cw_element_len,long errbuf_len
		);
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04VMFT")]
		static extern void E04VMFT32
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,byte[] dnstring
		,int dnstring_len,ref int ivalue,byte[] cw,int cw_element_len, int[] iw, double[] rw ,byte[] errbuf,int errbuf_len, ref int ifail
		);
		[DllImport("DTW6402DA.dll",EntryPoint = "E04VMFT")]
		static extern void E04VMFT64
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH64 print_rech,byte[] dnstring
		, ref int ivalue,byte[] cw,int[] iw, double[] rw, byte[] errbuf, ref int ifail
		,long dnstring_len,long cw_element_len,long errbuf_len
		);
		[DllImport("DTW3A02DA.dll",EntryPoint = "E04VNFT")]
		static extern void E04VNFT32
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,byte[] dnstring
		,int dnstring_len,ref double rvalue,byte[] cw,int cw_element_len, int[] iw, double[] rw ,byte[] errbuf,int errbuf_len, ref int ifail
		);
		[DllImport("DTW6402DA.dll",EntryPoint = "E04VNFT")]
		static extern void E04VNFT64
		(
		PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH64 print_rech,byte[] dnstring
		, ref double rvalue,byte[] cw,int[] iw, double[] rw, byte[] errbuf, ref int ifail
		,long dnstring_len,long cw_element_len,long errbuf_len
		);
		}
	}
}
