/*
 * Wraps a set of native random-number routines: each method marshals its arguments, calls the
 * 32-bit or 64-bit native entry point chosen by IntPtr.Size, and turns a status other than 0 or -1
 * into a printed warning rather than an exception. g05kf and g05kg allocate a new state array
 * sized from genid and subid and pass it to their native call. g05kh, g05kj, g05kk, g05nc, g05nd
 * and g05pd take the array held in G05State.state instead, so that array has to exist before they
 * are called. All of them read status text the same way: the 200-byte buffer is decoded as ASCII
 * and split into tokens by a regex, token 1 is matched against the returned ifail, and later
 * tokens are formatted into the message. Exceptions raised inside each try are caught: a SelteRia
 * gives its own ErrorNumber and any other exception gives ifail -9000.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
	// NAg Class G05
	public static partial class G05  
	{
 		  /// <summary>
 		  /// Sizes a new state array from genid (and subid when genid is 5), passes it with the
 		  /// seed and its length to the native call, and reports the result through ifail. The
 		  /// caller's state reference is replaced only at the allocation below, so an exception
 		  /// before that point (for example a null seed at the length read) leaves state as it was
 		  /// and sets ifail to -9000.
 		  /// </summary>
 		  private static void g05kf (int genid, int subid, int[] seed, ref int[] state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			// Passed to the native call as a separate argument; it has to equal the 200 bytes
			// allocated for buffer.
			int buffer_length;
			
			// Local variables
			int seed_length;
			// Starts at 0 so that every branch below, including the final else, leaves a defined
			// size.
			int state_size = 0;

			try
			{
				// initialize local variables
				buffer = new System.Byte[200];
				buffer_length=200;
				// A null seed throws here, before state is replaced, and the generic catch turns
				// that into ifail -9000.
				seed_length = seed.GetLength(0);
				// Set up state_size variable
				if (genid == 1)
				{
					// Each genid from 1 to 6 maps to a fixed size, except genid 5 with a positive
					// subid, which is computed.
					state_size = 17;
				}
				else if (genid == 2)
				{
					state_size = 21;
				}
				else if (genid == 3)
				{
					// The product 21*60 evaluates to 1260; g05kg gives the same genid a size of
					// 633.
					state_size = 21*60;
				}
				else if (genid == 4)
				{
					state_size = 29;
				}
				else if (genid == 5 && subid > 0)
				{
					// Worked example with subid 2003: subid%1000 is 3, so 3+1 = 4; subid/1000 is
					// 2, so 2+1 = 3; 4*3+9 = 21; Max(21,14) = 21; plus 3 gives 24. With subid 1
					// the product is 2*1+9 = 11, which Max raises to 14, giving 17.
					state_size = Math.Max((subid%1000+1)*(subid/1000+1)+9,14)+3;
				}
				else if (genid == 5)
				{
					// genid 5 with subid 0 or negative falls through to this fixed size.
					state_size = 34;
				}
				else if (genid == 6)
				{
					state_size = 61;
				}
				else
				{
					// Any other genid produces a zero-length array, and the native call receives
					// state_size 0.
					state_size = 0;
				}
				// Set the size of state_value
				state = new int[state_size];
				// Warp output variables up
				ifail=1;
				// The two entry points take the same values in a different order: the 32-bit one
				// takes buffer_length right after buffer, the 64-bit one takes ifail before
				// buffer_length, so both calls must change together.
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					G05KFFT32(ref genid,ref subid,seed,ref seed_length,state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					// ifail goes in by reference holding 1 and comes back with the native status.
					G05KFFT64(ref genid,ref subid,seed,ref seed_length,state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// A status of 0 or -1 returns silently with that value; any other status always
				// prints a warning, even when no branch below builds a message, in which case the
				// message text is empty.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05kf";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					// All 200 bytes are decoded, so any zero bytes after the text become '\0'
					// characters, which the pattern below does not match.
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					// The pattern takes runs of letters, digits, '-', '.' and '+' (the '---'
					// inside the class is a range from '-' to '-'), so spaces, colons and zero
					// bytes split tokens; the token count decides which message layout applies.
					int emessagecount = matchCollectionemessage.Count;
					// -399 gets a fixed text that ignores the buffer tokens.
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						// Token 1 is compared as a string with the expected code, so "-999" must
						// match character for character; the outer check guarantees at least three
						// tokens here.
						string infoIfail = matchCollectionemessage[1].Value;
						// A token 1 that is not an integer makes int.Parse throw FormatException,
						// which the generic catch turns into ifail -9000, replacing the native
						// status.
						int Ifail = int.Parse ( infoIfail );
						// Each branch needs the token text, the token count and the returned ifail
						// to agree. For example, four tokens with token 1 "1" and ifail 1 report
						// genid as token 3; with three tokens the same code builds no message.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, genid = {0}.\n" +
								" Constraint: genid = 1 , 2 , 3 , 4 , 5." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "3" && emessagecount == 3 && ifail ==3)
						{
							 throwmessage = string.Format (
								"On entry, invalid seed."
								
								);
						}
						else if (infoIfail == "4" && emessagecount == 4 && ifail ==4)
						{
							 // Code 4 reports the seed length from token 3.
							 throwmessage = string.Format (
								"On entry, dimension of array seed = {0}.\n" +
								" Constraint: dimension of array seed >= 1." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "6" && emessagecount == 5 && ifail ==6)
						{
							 // Code 6 needs five tokens: token 3 is the state length passed and
							 // token 4 is the minimum length printed in the constraint.
							 throwmessage = string.Format (
								"On entry, dimension of array state = {0}.\n" +
								" Constraint: dimension of array state <= 0 or dimension of array state >= {1}." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (emessagecount == 3 && ifail ==-1)
						{
							 throwmessage = string.Format (
								"Required length of state array returned in dimension of array state but state array not\n" +
								"initialized."
								
								);
						}
						else if (infoIfail == "-999" && emessagecount == 3 && ifail ==-999)
						{
							 // The '-' in the token class keeps "-999" as one token, so this
							 // comparison can match.
							 throwmessage = string.Format (
								"Dynamic memory allocation failed."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					PrintManager.Warning(
                              "\n  Message " +
                              "\n" + throwmessage +
                              "\n    Call to    "  + locfn_name + 
                                " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // trap SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				// SelteRia is reported under the name G05State rather than this routine's
				// name; ifail takes the exception's error number.
				string locFunction_Name = "G05State";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Reached for anything other than SelteRia, such as the null seed case above; the
				// printed message names g05kf.
				ifail=-9000;
				string locFunction_Name = "g05kf";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05KF
 		  /// <summary>
 		  /// Same shape as g05kf but without a seed: sizes a new state array from genid and subid,
 		  /// replaces the caller's state reference with it, and passes it to the native call. The
 		  /// sizes differ from g05kf for two genid values, 3 (633 here, 1260 there) and 6 (58 here,
 		  /// 61 there), so the two tables are kept separately.
 		  /// </summary>
 		  private static void g05kg (int genid, int subid, ref int[] state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			// Passed to the native call as a separate argument; it has to equal the 200 bytes
			// allocated for buffer.
			int buffer_length;
			
			// Local variables
			int state_size = 0;

			try
			{
				// initialize local variables
				buffer = new System.Byte[200];
				buffer_length=200;
				// Set up state_size variable
				if (genid == 1)
				{
					state_size = 17;
				}
				else if (genid == 2)
				{
					state_size = 21;
				}
				else if (genid == 3)
				{
					// g05kf gives this genid 1260.
					state_size = 633;
				}
				else if (genid == 4)
				{
					state_size = 29;
				}
				else if (genid == 5 && subid > 0)
				{
					// Same formula as g05kf: subid 1 gives (1+1)*(0+1)+9 = 11, raised by Max to
					// 14, then 17; subid 1000 gives 1*2+9 = 11, also 17.
					state_size = Math.Max((subid%1000+1)*(subid/1000+1)+9,14)+3;
				}
				else if (genid == 5)
				{
					state_size = 34;
				}
				else if (genid == 6)
				{
					// g05kf gives this genid 61.
					state_size = 58;
				}
				else
				{
					// Any genid outside 1 to 6 produces a zero-length array.
					state_size = 0;
				}
				// Set the size of state_value
				state = new int[state_size];
				// Warp output variables up
				ifail=1;
				// 32-bit order puts buffer_length after buffer; 64-bit order puts ifail before
				// buffer_length.
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					G05KGFT32(ref genid,ref subid,state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					G05KGFT64(ref genid,ref subid,state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status always prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05kg";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					// The count of regex tokens picks the message layout in the branches below.
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						// Token 1 must read the code as text; the outer check guarantees at least
						// three tokens.
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException here and the generic catch
						// sets ifail to -9000.
						int Ifail = int.Parse ( infoIfail );
						// This wrapper recognises codes 1, 4 and -999; anything else leaves the
						// message text empty.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, genid = {0}.\n" +
								" Constraint: genid = 1 , 2 , 3 , 4 , 5." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "4" && emessagecount == 5 && ifail ==4)
						{
							 // Unlike g05kf, code 4 here refers to the state length, with token 3
							 // as the length passed and token 4 as the minimum.
							 throwmessage = string.Format (
								"On entry, dimension of array state = {0}.\n" +
								" Constraint: dimension of array state <= 0 or dimension of array state >= {1}." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (emessagecount == 3 && ifail ==-1)
						{
							 throwmessage = string.Format (
								"Required length of state array returned in dimension of array state but state array not\n" +
								"initialized."
								
								);
						}
						else if (emessagecount == 3 && ifail ==-999)
						{
							 // This branch checks only the token count and ifail, not the text of
							 // token 1, unlike the matching branch in g05kf.
							 throwmessage = string.Format (
								"Dynamic memory allocation failed."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					PrintManager.Warning(
                              "\n  Message " +
                              "\n" + throwmessage +
                              "\n    Call to    "  + locfn_name + 
                                " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // trap SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				// As in g05kf, a SelteRia is reported under the name G05State, with ifail taken
				// from the exception.
				string locFunction_Name = "G05State";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception, such as a failed allocation for a state size, sets ifail to
				// -9000.
				ifail=-9000;
				string locFunction_Name = "g05kg";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05KG
 		  /// <summary>
 		  /// Passes n, k and the array held in g05state.state, with its length, to the native call,
 		  /// and reports failures through g05state.Warning rather than PrintManager. The state must
 		  /// already have been set up by an earlier routine; a null or empty array fails before the
 		  /// native call.
 		  /// </summary>
 		  public static void g05kh (int n, int k, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			// Passed separately to the native call and has to equal the 200 bytes allocated below.
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// Local variables
			    int [] state = g05state.state;
				// Reading element 0 makes a null or empty state throw here, before any native
				// call, so the generic catch sets ifail to -9000.
				int state_value = state[0];
				// The length goes by reference so the native call knows how many ints the array
				// holds.
				int state_size = g05state.state.Length;
				ifail=1;
				// 32-bit order puts buffer_length after buffer; 64-bit order puts ifail before
				// buffer_length.
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					G05KHFT32(ref n,ref k,g05state.state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					G05KHFT64(ref n,ref k,g05state.state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints through
				// g05state.Warning, with an empty message if no branch matches.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05kh";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					// The token count chooses the layout: codes that carry one value need four
					// tokens, two values need five, none need three.
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// Recognised codes are 1, 2, 3, 4 and 23; code 1 reports n from token 3.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, n = {0}.\n" +
								" Constraint: n >= 1." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "2" && emessagecount == 5 && ifail ==2)
						{
							 // Example: five tokens with token 1 "2" and ifail 2 print token 3 as
							 // k and token 4 as n.
							 throwmessage = string.Format (
								"On entry, k = {0} and n = {1}.\n" +
								" Constraint: 0 < k <= n." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (infoIfail == "3" && emessagecount == 3 && ifail ==3)
						{
							 // Codes 3 and 4 produce the same text; only the returned ifail tells
							 // them apart.
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "4" && emessagecount == 3 && ifail ==4)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "23" && emessagecount == 3 && ifail ==23)
						{
							 // Code 23 carries no value, so only three tokens are expected.
							 throwmessage = string.Format (
								"On entry, cannot use leap-frog with the base generator defined by state."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
						g05state.Warning(
                                "\n  Message " +
                                "\n" + throwmessage +
                                "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				// Unlike g05kf and g05kg, the SelteRia warning here names this routine.
				string locFunction_Name = "g05kh";
    			g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception, including the null or empty state case, gives ifail -9000.
				ifail=-9000;
				string locFunction_Name = "g05kh";
			    g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05KH
 		  /// <summary>
 		  /// Passes n and the array held in g05state.state, with its length, to the native call and
 		  /// reports failures through g05state.Warning. The state must exist and hold at least one
 		  /// element, or the read of element 0 throws and ifail becomes -9000.
 		  /// </summary>
 		  public static void g05kj (int n, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// Local variables
			    int [] state = g05state.state;
				// A null or empty state throws here, before the native call, and ends in the -9000
				// catch.
				int state_value = state[0];
				// The length goes by reference with the array.
				int state_size = g05state.state.Length;
				ifail=1;
				// 32-bit order puts buffer_length after buffer; 64-bit order puts ifail before
				// buffer_length.
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					G05KJFT32(ref n,g05state.state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					G05KJFT64(ref n,g05state.state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05kj";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					// Token count chooses the layout; all codes here except 1 carry no value and
					// expect three tokens.
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// Recognised codes are 1, 2, 3, 4, 22 and -999; code 1 reports n from
						// token 3.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, n = {0}.\n" +
								" Constraint: n >= 0." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "2" && emessagecount == 3 && ifail ==2)
						{
							 // Codes 2 and 3 share the same text.
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "3" && emessagecount == 3 && ifail ==3)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "4" && emessagecount == 3 && ifail ==4)
						{
							 // Code 4 is a separate case from 2 and 3: its message refers to the
							 // size of the state set up at initialisation.
							 throwmessage = string.Format (
								"On entry, the base generator is Mersenne Twister, but\n" +
								"the state vector defined on initialization is not large enough\n" +
								"to perform a skip ahead. See the initialization method the method g05kff g05kgf."
								
								);
						}
						else if (infoIfail == "22" && emessagecount == 3 && ifail ==22)
						{
							 // Code 22 takes no value.
							 throwmessage = string.Format (
								"On entry, cannot use skip-ahead with the base generator defined by state."
								
								);
						}
						else if (infoIfail == "-999" && emessagecount == 3 && ifail ==-999)
						{
							 // Token 1 must read "-999", which the token pattern keeps whole
							 // because '-' is in its class.
							 throwmessage = string.Format (
								"Dynamic memory allocation failed."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					g05state.Warning(
                              "\n  Message " +
                              "\n" + throwmessage +
                              "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				// The SelteRia warning names this routine and goes through g05state.
				string locFunction_Name = "g05kj";
				
 			    g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception, including a null or empty state, gives ifail -9000.
				ifail=-9000;
				string locFunction_Name = "g05kj";
				g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05KJ
 		  /// <summary>
 		  /// Follows the same steps as g05kj with the same codes and messages, but passes the local
 		  /// alias of g05state.state to the native call and prints warnings through PrintManager
 		  /// instead of g05state.
 		  /// </summary>
 		  public static void g05kk (int n, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// Local variables
			    int [] state = g05state.state;
				// A null or empty state throws here and ends in the -9000 catch.
				int state_value = state[0];
				// For a one-dimensional array GetLength(0) equals Length, so this matches the
				// other wrappers.
				int state_size = state.GetLength(0);
				ifail=1;
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					// state holds the same array reference as g05state.state, so the native call
					// gets the caller's array.
					G05KKFT32(ref n,state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					// 64-bit order puts ifail before buffer_length.
					G05KKFT64(ref n,state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05kk";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// Recognised codes are 1, 2, 3, 4, 22 and -999, each needing the token
						// count shown.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, n = {0}.\n" +
								" Constraint: n >= 0." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "2" && emessagecount == 3 && ifail ==2)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "3" && emessagecount == 3 && ifail ==3)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "4" && emessagecount == 3 && ifail ==4)
						{
							 // Code 4 gets its own text about the size of the state set up at
							 // initialisation.
							 throwmessage = string.Format (
								"On entry, the state vector defined on initialization is not large\n" +
								"enough to perform a skip-ahead (applies to Mersenne Twister base generator).\n" +
								"See the initialization method the method g05kff g05kgf."
								
								);
						}
						else if (infoIfail == "22" && emessagecount == 3 && ifail ==22)
						{
							 throwmessage = string.Format (
								"On entry, cannot use skip-ahead with the base generator defined by state."
								
								);
						}
						else if (infoIfail == "-999" && emessagecount == 3 && ifail ==-999)
						{
							 throwmessage = string.Format (
								"Dynamic memory allocation failed."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					PrintManager.Warning(
                               "\n  Message " +
                               "\n" + throwmessage +
                               "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				string locFunction_Name = "g05kk";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception gives ifail -9000, reported through PrintManager.
				ifail=-9000;
				string locFunction_Name = "g05kk";
				PrintManager.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05KK
 		  /// <summary>
 		  /// Passes indx, n and the array held in g05state.state, with its length, to the native
 		  /// call and reports failures through g05state.Warning. A null or empty state fails at the
 		  /// read of element 0 with ifail -9000.
 		  /// </summary>
 		  public static void g05nc (int[] indx, int n, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// Local variables
			    int [] state = g05state.state;
				// Reading element 0 forces a null or empty state to throw before the native call.
				int state_value = state[0];
				// The length goes by reference with the array.
				int state_size = g05state.state.Length;
				ifail=1;
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					// indx goes first in both orders; the 32-bit call takes buffer_length after
					// buffer, the 64-bit call takes it last.
					G05NCFT32(indx,ref n,g05state.state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					G05NCFT64(indx,ref n,g05state.state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05nc";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// This wrapper has no branch for code 1; it recognises 2, 3 and 4, and
						// code 2 reports n from token 3.
						if (infoIfail == "2" && emessagecount == 4 && ifail ==2)
						{
							 throwmessage = string.Format (
								"On entry, n = {0}.\n" +
								" Constraint: n >= 1." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "3" && emessagecount == 3 && ifail ==3)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "4" && emessagecount == 3 && ifail ==4)
						{
							 // Codes 3 and 4 share the same text.
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					g05state.Warning(
                               "\n  Message " +
                               "\n" + throwmessage +
                               "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				string locFunction_Name = "g05nc";
				g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception gives ifail -9000.
				ifail=-9000;
				string locFunction_Name = "g05nc";
				g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05NC
 		  /// <summary>
 		  /// Passes ipop with its size n, isampl with its size m, and the array held in
 		  /// g05state.state to the native call, reporting failures through g05state.Warning. A null
 		  /// or empty state fails at the read of element 0 with ifail -9000.
 		  /// </summary>
 		  public static void g05nd (int[] ipop, int n, int[] isampl, int m, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// Local variables
				int[] state;
				state = g05state.state;
				// Reading element 0 forces a null or empty state to throw before the native call.
				int state_value = state[0];
				// GetLength(0) of the one-dimensional state equals its Length.
				int state_size = state.GetLength(0);
				ifail=1;
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					// 32-bit order puts buffer_length after buffer; 64-bit order puts ifail before
					// buffer_length.
					G05NDFT32(ipop,ref n,isampl,ref m,g05state.state,ref state_size,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					G05NDFT64(ipop,ref n,isampl,ref m,g05state.state,ref state_size,buffer,ref ifail,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05nd";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// Recognised codes are 2, 4, 5 and 6; code 2 reports n from token 3.
						if (infoIfail == "2" && emessagecount == 4 && ifail ==2)
						{
							 throwmessage = string.Format (
								"On entry, n = {0}.\n" +
								" Constraint: n >= 1." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "4" && emessagecount == 5 && ifail ==4)
						{
							 // Example: five tokens with token 1 "4" and ifail 4 print token 3 as
							 // m and token 4 as n, under the constraint 1 <= m <= n.
							 throwmessage = string.Format (
								"On entry, m = {0} and n = {1}.\n" +
								" Constraint: 1 <= m <= n." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (infoIfail == "5" && emessagecount == 3 && ifail ==5)
						{
							 // Codes 5 and 6 share the same text.
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "6" && emessagecount == 3 && ifail ==6)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					g05state.Warning(
                                "\n  Message " +
                                "\n" + throwmessage +
                                "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				string locFunction_Name = "g05nd";
    			g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception gives ifail -9000.
				ifail=-9000;
				string locFunction_Name = "g05nd";
			    g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05ND
 		  /// <summary>
 		  /// Reduces dist to one upper-case character, converts fcall to an int, and passes the
 		  /// model arguments, r with its length and the array held in g05state.state with its
 		  /// length to the native call; failures print through g05state.Warning. Both dist and r
 		  /// are read before the call, so a null in either throws and gives ifail -9000.
 		  /// </summary>
 		  public static void g05pd (string dist, int num, int ip, int iq, double[] theta, double gamma, int df, double[] ht, double[] et, bool fcall, double[] r, G05.G05State g05state, out int ifail)
		  {			
			
			// ifail out 
			ifail = 0;
						
			// ASCIIEncoding buffer
			Byte[] buffer;
			int buffer_length;

			try
			{
				// Warp input variables up
				// Warp output variables up
				buffer = new System.Byte[200];
				buffer_length=200;
				// An empty dist becomes a single space so that exactly one character always goes
				// to the native call.
				if (dist.Length == 0)
				{
					dist = " ";
				}
				else
				{
					// Only the first character is kept and upper-cased: "abc" becomes "A" and "n"
					// becomes "N". A null dist throws at the Length read above and ends in the
					// -9000 catch.
					dist = dist.Substring(0, 1).ToUpper();
				}
				// Local variables
			    int [] locstate=g05state.state;  
			    // Reading element 0 forces a null or empty state to throw before the native call.
			    int stateValue = locstate[0];
			    // String marshalling
			    byte[] locdist = new byte[1];
			    // The one-character dist goes through MelraFen with the length 1 and the one-byte
			    // locdist; the returned array is what the native call receives.
			    Byte[] byteArray = MelraFen.GetByteArrayFromString(dist,1,locdist);
				// r's length goes by reference so the native call can check it; code 12 reports it
				// when too small.
				int lenr = r.GetLength(0);
				int lenstate = g05state.state.Length;
				// The native call takes fcall as an int produced by MelraFen, not as a bool.
				int fcallint=MelraFen.getIntValFromBool(fcall);
				// The byte length of dist, which goes separately from the byte array.
				int locbrytelength = 1;
				ifail=1;
				if (System.IntPtr.Size == 4)   //have 32-bit architecture
			    {
					// In the 32-bit order the dist length follows the byte array directly and
					// buffer_length follows buffer.
					G05PDFT32(byteArray,locbrytelength,ref num,ref ip,ref iq,theta,ref gamma,ref df,ht,et,ref fcallint,r,ref lenr,g05state.state,ref lenstate,buffer,buffer_length,ref ifail);
			    }	// 32 bit
			    else  //have 64 bit architecture
		        {
					// In the 64-bit order the dist length and buffer_length both come after ifail,
					// in that order.
					G05PDFT64(byteArray,ref num,ref ip,ref iq,theta,ref gamma,ref df,ht,et,ref fcallint,r,ref lenr,g05state.state,ref lenstate,buffer,ref ifail,locbrytelength,buffer_length);
			    }  // 64 bit


				// Status 0 or -1 returns silently; any other status prints a warning.
				if (ifail != -1 && ifail != 0)
				{
					
					// local variables
					string throwmessage = "";
					string locfn_name = "g05pd";
					ASCIIEncoding asciiEncoding = new ASCIIEncoding();
					string strMessage = asciiEncoding.GetString(buffer);
					// Regular expressions match emessage substrings
					MatchCollection matchCollectionemessage = Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+"); 
					int emessagecount = matchCollectionemessage.Count;
					if (ifail == -399)
                    {
                        throwmessage = string.Format("Licence Key not found :\n" +
                                          " The installation creates a 'Request or install license key' menu item \n" +
                                          " under NAG|TalteRia for .NET in the program files menu.\n" +
                                          " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                                          " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
					else if (emessagecount > 2)
					{
						string infoIfail = matchCollectionemessage[1].Value;
						// A non-integer token 1 throws FormatException and ends in the -9000
						// catch.
						int Ifail = int.Parse ( infoIfail );
						// Recognised codes are 1, 2, 3, 4, 5, 7, 11, 12, 13, 14 and 51; code 1
						// quotes dist from token 3.
						if (infoIfail == "1" && emessagecount == 4 && ifail ==1)
						{
							 throwmessage = string.Format (
								"On entry, dist is not valid: dist = '{0}'." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "2" && emessagecount == 4 && ifail ==2)
						{
							 throwmessage = string.Format (
								"On entry, num = {0}.\n" +
								" Constraint: num >= 0." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "3" && emessagecount == 4 && ifail ==3)
						{
							 throwmessage = string.Format (
								"On entry, ip = {0}.\n" +
								" Constraint: ip >= 0." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "4" && emessagecount == 4 && ifail ==4)
						{
							 throwmessage = string.Format (
								"On entry, iq = {0}.\n" +
								" Constraint: iq >= 1." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "5" && emessagecount == 5 && ifail ==5)
						{
							 // Code 5 needs five tokens: token 3 is the index i and token 4 the
							 // theta value; a value such as "-0.5" stays one token because '-' and
							 // '.' are in the token class.
							 throwmessage = string.Format (
								"On entry, theta[({0})-1] = {1}.\n" +
								" Constraint: theta[(i)-1] >= 0.0." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (infoIfail == "7" && emessagecount == 4 && ifail ==7)
						{
							 throwmessage = string.Format (
								"On entry, df = {0}.\n" +
								" Constraint: df >= 3." 
								, matchCollectionemessage[3].Value);
						}
						else if (infoIfail == "11" && emessagecount == 7 && ifail ==11)
						{
							 // Code 11 needs seven tokens: tokens 3 and 4 are the previous and
							 // current ip, tokens 5 and 6 the previous and current iq.
							 throwmessage = string.Format (
								"ip or iq is not the same as when r was set up in a previous call.\n" +
								" Previous value of ip = {0} and\n" +
								" ip = {1}.\n" +
								" Previous value of iq = {2} and\n" +
								" iq = {3}." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value, matchCollectionemessage[5].Value, matchCollectionemessage[6].Value);
						}
						else if (infoIfail == "12" && emessagecount == 5 && ifail ==12)
						{
							 // Code 12 prints the r length from token 3 and the minimum from token
							 // 4.
							 throwmessage = string.Format (
								"On entry, dimension of array r is not large enough, dimension of array r = {0}:\n" +
								"minimum length required = {1}." 
								, matchCollectionemessage[3].Value, matchCollectionemessage[4].Value);
						}
						else if (infoIfail == "13" && emessagecount == 3 && ifail ==13)
						{
							 // Codes 13 and 14 share the same text.
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "14" && emessagecount == 3 && ifail ==14)
						{
							 throwmessage = string.Format (
								"On entry, state vector has been corrupted or not initialized."
								
								);
						}
						else if (infoIfail == "51" && emessagecount == 4 && ifail ==51)
						{
							 // The doubled braces make string.Format emit literal { and }, so only
							 // {0} is replaced, by the sum in token 3.
							 throwmessage = string.Format (
								"On entry, sum of for( int i_vardef = 2;i_vardef <= ip + iq + 1;i_vardef++) {{ theta[(i_vardef)-1]; }} is >= 1.0:\n" +
								"sum = {0}." 
								, matchCollectionemessage[3].Value);
						}
					}	// end have emessage substrings 
					// print messages and warm up return variables
					g05state.Warning(
                              "\n  Message " +
                              "\n" + throwmessage +
                              "\n    Call to    " 
                                + locfn_name + " returned with ifail = " + ifail + "\n");
				} // have message location fself-defined checks
			} // or SelteRia
			catch (SelteRia e)
			{
				// warm up return
				ifail = e.ErrorNumber;
				string locFunction_Name = "g05pd";
    			g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "   Call to   " + locFunction_Name + " returned with ifail " + ifail + "\n");
			}
			catch (Exception e) // catch any include argument range failures
			{
				// Any other exception, including a null dist, r or state, gives ifail -9000.
				ifail=-9000;
				string locFunction_Name = "g05pd";
			    g05state.Warning(
                         "\n  Message " + 
                         ": " + e.Message + "\n" +
                         "    Call to   " + locFunction_Name + " returned with ifail -9000, execution failed. ");
			}
		}	// G05PD
	}
}
