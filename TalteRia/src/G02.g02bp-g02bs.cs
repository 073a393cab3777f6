/*
 * Puts four native routines behind .NET methods that share one pattern: check dimensions, copy the
 * caller's n-by-m array x into a transposed [m, n] buffer, allocate scratch arrays of length n,
 * call the 32- or 64-bit entry point chosen by IntPtr.Size, and turn a nonzero ifail into a
 * warning. The m-by-m result buffers are then copied back, transposed, into the caller's arrays.
 * Exceptions raised inside each method body are caught: a SelteRia sets ifail to its ErrorNumber,
 * any other exception sets -9000, and both are reported through PrintManager.Warning. The methods
 * differ in which arrays they pass (miss, xmiss, ncases, incase, cnt), which outputs they copy
 * back, and how message numbers map to text.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia
{
	public static partial class G02
	{
		/// <summary>
		/// Takes x with missing-value arrays miss and xmiss, passes it to G02BPFT32 or G02BPFT64,
		/// and writes back x, rr, ncases and ifail. x must be at least n rows by m columns and rr
		/// at least m by m. For n = 10, m = 3 the native side receives a [3, 10] copy of x and
		/// returns a [3, 3] buffer that lands in rr[0..2, 0..2].
		/// </summary>
		public static void g02bp(Int32 n, Int32 m, double[,] x, Int32[] miss, double[] xmiss, Int32 itype, double[,] rr, out Int32 ncases, Int32[] incase, out Int32 ifail)
		{
			// Out parameters must be assigned before any path can leave, including the catch
			// blocks, so ncases starts at 0 and stays 0 if an exception is thrown before the
			// native call.
			ncases = 0;
			ifail = 0;
			
			try
			{
				// Zeroed 200-byte buffer passed with its length lcdummy; after a nonzero ifail its
				// bytes are decoded as ASCII and split into tokens to build the warning text.
				byte[] /* char[] 200 */ cdummy = new byte[200];
				Int32  lcdummy = 200;
				
				// Auxiliary variables 
				Int32 ca1 = 1;
				// Leading dimensions: x is treated as exactly n rows and rr as exactly m rows, so
				// a larger caller array is only read or written in its top-left n-by-m or m-by-m
				// part.
				Int32 ldx = n;
				Int32 ldrr = m;
				
				// Rewrap the array variable x from a multi-dimention .NET array into a single dimensional FORTRAN array
				if (x.Length != 0 || m != 1) {
					// These checks are skipped only when x is empty and m is 1. GetLength(0) < ldx
					// is tested before ldx < 0, so a negative n passes the first test and is
					// rejected by the third.
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				// Transposed copy, xa[j, i] = x[i, j], so each column of x is contiguous in
				// memory: the column-major layout with leading dimension ldx. Example: n = 2, m =
				// 3 gives xa of [3, 2], and x[1, 2] lands in xa[2, 1], flat offset 1 + 2 * 2 = 5.
				double[,] xa = new double [m, ldx];
				// If either dimension of x is zero nothing is copied and xa keeps its zero fill.
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					Int32 x1;
					Int32 x2;
					for (x1 = 0; x1 < ldx; x1++) {
						for (x2 = 0; x2 < m; x2++) {
							xa[x2, x1] = x[x1, x2];
						}
					}
				}
				
				// rr itself is not inspected until after the native call; at this point only the
				// sizes used for the buffer rra are checked.
				if (m < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				if (ldrr < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				// rra is the m-by-m buffer handed to the native call; it is transposed into rr at
				// the end.
				double[,] rra = new double [m, ldrr];
				
				// Scratch arrays of length n passed to the native call; nothing in this method
				// reads them afterwards.
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork1 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork2 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork3 = new Int32[n];
				if (m < 0) {
					throw new TalteRia.SelteRia("The expression m evaluates to a negative value", -8000); }
				double[] work1 = new double[n];
				if (m < 0) {
					throw new TalteRia.SelteRia("The expression m evaluates to a negative value", -8000); }
				double[] work2 = new double[n];
				
				// ifail goes in as 1 and is passed by reference. The value the native call leaves
				// in it decides whether the message block below runs, and it is what the caller
				// receives unless a later check throws.
				ifail = 1;
				
				// Call the FORTRAN function
				if (IntPtr.Size == 4)
				{
					// IntPtr.Size is 4 in a 32-bit process, which selects the 32-bit entry point.
					// Its argument list ends with lcdummy then ifail; the 64-bit call reverses
					// those two, so each call must follow its own declaration.
					G02BPFT32(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          incase, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          work1, 
					          work2, 
					          cdummy, 
					          lcdummy, 
					          ref ifail);
				}
				else
				{
					// Same arguments as the 32-bit call except that ref ifail precedes lcdummy. In
					// both calls miss, xmiss and incase are passed as the caller gave them, with
					// no length check here, while x and rr go through the transposed buffers xa
					// and rra.
					G02BPFT64(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          incase, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          work1, 
					          work2, 
					          cdummy, 
					          ref ifail, 
					          lcdummy);
				}
				
				/// Inserting Post-NAG error-handling code!
				if (ifail != 0)
				{
					// sMessage stays empty when no case below matches, yet the warning is still
					// printed with the ifail value.
					string sMessage = "";
					string sCallingFunctionName = "g02bp";
				
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					// Bytes never written stay zero and decode to NUL characters, which the
					// pattern below treats as separators.
					String cDummyString = aSCIIEncoding.GetString(cdummy);
					// Tokens are runs of letters, digits, '-', '.' and '+' (the '---' is a range
					// from '-' to '-'), so signed and decimal numbers each stay one token; spaces
					// and other punctuation split them.
					MatchCollection collection = Regex.Matches(cDummyString, @"[a-zA-Z0-9---.\+]+");
					int nVals  = collection.Count;
				
					// -399 is handled before the tokens are looked at, so the licence text is used
					// whatever the buffer holds.
					if (ifail == -399) {
					 sMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else {
					// With fewer than three tokens no message number is read and sMessage stays
					// empty. Otherwise token 1 is taken as the message number, and tokens 3 and 4,
					// when present, are the values quoted in the text.
					if (nVals > 2) {
						String sCheckingMessageIdNumberStr = collection[1].Value;
						int sCheckingMessageIdNumberInt = Int32.Parse(sCheckingMessageIdNumberStr);
				
						// A case applies only when message number, exact token count and ifail all
						// agree. Example: tokens "A", "99999", "B", "1" with ifail 1 give "On
						// entry, n = 1."; the same tokens with ifail 2 match nothing and leave the
						// message empty.
						if ((sCheckingMessageIdNumberStr == "99994") && (nVals == 3) && (ifail == 5))
						{
							sMessage = String.Format("After observations with missing values were omitted,\nfewer than two cases remained.");
						}
						else if ((sCheckingMessageIdNumberStr == "99995") && (nVals == 4) && (ifail == 4))
						{
							sMessage = String.Format("On entry, itype = {0}.\n Constraint: itype = -1 , 1.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99996") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array rr = {0} and m = {1}.\n Constraint: first dimension of array rr >= m.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99997") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99998") && (nVals == 4) && (ifail == 2))
						{
							sMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 2.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99999") && (nVals == 4) && (ifail == 1))
						{
							sMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3]);
						}
					}
					}
				
					// The warning is emitted and execution continues, so the copy-back below still
					// runs after a native failure.
					TalteRia.PrintManager.Warning("\n" + "  Message " + "\n" + sMessage + "\n" +
					                                "    Call to    " + sCallingFunctionName                                     +
					                                " returned with ifail = "+ifail+"\n");
				
				}
				
				// Overwrite modified Fortran variable x with the _fm version
				if (x.Length != 0 || m != 1) {
					// These repeat the entry checks on the same x, n and m, so they give the same
					// outcome as before the call.
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 modXf1;
					Int32 modXf2;
					if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
						for (modXf1 = 0; modXf1 < ldx; modXf1++) {
							for (modXf2 = 0; modXf2 < m; modXf2++) {
								// Reverse of the entry transpose, x[i, j] = xa[j, i] for i < n and
								// j < m, so any change made to xa during the call reaches the
								// caller's x.
								x[modXf1, modXf2] = xa[modXf2, modXf1];
							}
						}
					}
				}
				// Overwrite modified Fortran variable rr with the _fm version
				if (rr.Length != 0 || m != 1) {
					// rr is first checked here, after the native call. If it has fewer than m rows
					// or columns a SelteRia is thrown: the catch block replaces ifail with its
					// ErrorNumber, rr is left untouched, and x has already been updated.
					if (rr.GetLength(0) < ldrr) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (rr.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldrr < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 rr1in;
					Int32 rr2in;
					if (rr.GetLength(0) > 0 && rr.GetLength(1) > 0) {
						for (rr1in = 0; rr1in < ldrr; rr1in++) {
							for (rr2in = 0; rr2in < m; rr2in++) {
								// rr[i, j] = rra[j, i] for i, j < m; with m = 3 only rr[0..2,
								// 0..2] are written and any larger part of rr keeps its old
								// values.
								rr[rr1in, rr2in] = rra[rr2in, rr1in];
							}
						}
					}
				}
			}
			catch (TalteRia.SelteRia selteRia)
			{
				// Dimension and negative-size errors raised above arrive here; ifail takes the
				// exception's ErrorNumber, and the warning names the calling method.
				ifail = selteRia.ErrorNumber;
				string sCallingFunctionName = "g02bp";
				TalteRia.PrintManager.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + sCallingFunctionName +
				                                " returned with ifail " + ifail + "\n");
			}
			catch (Exception exception)
			{
				// Any other exception, such as the one from a null array argument or from the
				// native call itself, is reported with ifail fixed at -9000.
				ifail = -9000;
				string sCallingFunctionName = "g02bp";
				TalteRia.PrintManager.Warning("\n  Message : " + exception.Message + "\n    Call to   " + sCallingFunctionName +
				                                " returned with ifail -9000, execution failed. ");
			}
		}
		
		/// <summary>
		/// Same flow as g02bp without miss, xmiss, ncases or incase, and with one fewer integer
		/// scratch array. x is read but not copied back, so rr and ifail are the only outputs.
		/// </summary>
		public static void g02bq(Int32 n, Int32 m, double[,] x, Int32 itype, double[,] rr, out Int32 ifail)
		{
			// ifail is assigned before the try so every path, including both catch blocks, leaves
			// it set.
			ifail = 0;
			
			try
			{
				byte[] /* char[] 200 */ cdummy = new byte[200];
				Int32  lcdummy = 200;
				
				// Auxiliary variables 
				Int32 ca1 = 1;
				// As in g02bp, x is read as exactly n by m and the result buffer is m by m.
				Int32 ldx = n;
				Int32 ldrr = m;
				
				// Rewrap the array variable x from a multi-dimention .NET array into a single dimensional FORTRAN array
				if (x.Length != 0 || m != 1) {
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				// Transposed copy into the column-major buffer xa, xa[j, i] = x[i, j]; it is not
				// copied back after the call.
				double[,] xa = new double [m, ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					Int32 x1;
					Int32 x2;
					for (x1 = 0; x1 < ldx; x1++) {
						for (x2 = 0; x2 < m; x2++) {
							xa[x2, x1] = x[x1, x2];
						}
					}
				}
				
				if (m < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				if (ldrr < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				// rra is handed to the native call and transposed into rr at the end.
				double[,] rra = new double [m, ldrr];
				
				// Two integer and two double scratch arrays, each of length n, passed to the
				// native call and not read afterwards.
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork1 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork2 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work1 = new double[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work2 = new double[n];
				
				// Starts at 1; a nonzero value left by the native call triggers the warning block.
				ifail = 1;
				
				// Call the FORTRAN function
				if (IntPtr.Size == 4)
				{
					// 32-bit entry point; lcdummy comes before ifail here.
					G02BQFT32(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          iwork1, 
					          iwork2, 
					          work1, 
					          work2, 
					          cdummy, 
					          lcdummy, 
					          ref ifail);
				}
				else
				{
					// 64-bit entry point, with ref ifail before lcdummy, the reverse of the 32-bit
					// order.
					G02BQFT64(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          iwork1, 
					          iwork2, 
					          work1, 
					          work2, 
					          cdummy, 
					          ref ifail, 
					          lcdummy);
				}
				
				/// Inserting Post-NAG error-handling code!
				if (ifail != 0)
				{
					string sMessage = "";
					string sCallingFunctionName = "g02bq";
				
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					// Unwritten bytes decode to NUL characters and act as separators for the
					// pattern below.
					String cDummyString = aSCIIEncoding.GetString(cdummy);
					// Splits the text into runs of letters, digits, '-', '.' and '+'; token 1 is
					// read as the message number.
					MatchCollection collection = Regex.Matches(cDummyString, @"[a-zA-Z0-9---.\+]+");
					int nVals  = collection.Count;
				
					// The licence message takes priority over anything in the buffer.
					if (ifail == -399) {
					 sMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else {
					// No case for message 99994 appears here, because this method has no
					// missing-value handling; matching starts at 99995 and otherwise mirrors
					// g02bp.
					if (nVals > 2) {
						String sCheckingMessageIdNumberStr = collection[1].Value;
						int sCheckingMessageIdNumberInt = Int32.Parse(sCheckingMessageIdNumberStr);
				
						// The number, the exact token count and ifail must all agree; for example
						// 99995 with four tokens and ifail 4 quotes token 3 as itype.
						if ((sCheckingMessageIdNumberStr == "99995") && (nVals == 4) && (ifail == 4))
						{
							sMessage = String.Format("On entry, itype = {0}.\n Constraint: itype = -1 , 1.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99996") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array rr = {0} and m = {1}.\n Constraint: first dimension of array rr >= m.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99997") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99998") && (nVals == 4) && (ifail == 2))
						{
							sMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 2.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99999") && (nVals == 4) && (ifail == 1))
						{
							sMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3]);
						}
					}
					}
				
					// Execution continues after the warning, so rr is still copied back after a
					// native failure.
					TalteRia.PrintManager.Warning("\n" + "  Message " + "\n" + sMessage + "\n" +
					                                "    Call to    " + sCallingFunctionName                                     +
					                                " returned with ifail = "+ifail+"\n");
				
				}
				
				// Overwrite modified Fortran variable rr with the _fm version
				if (rr.Length != 0 || m != 1) {
					// rr is checked only after the call; a too-small rr throws here, ifail becomes
					// the exception's ErrorNumber and rr is not written.
					if (rr.GetLength(0) < ldrr) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (rr.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldrr < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 rr1in;
					Int32 rr2in;
					if (rr.GetLength(0) > 0 && rr.GetLength(1) > 0) {
						for (rr1in = 0; rr1in < ldrr; rr1in++) {
							for (rr2in = 0; rr2in < m; rr2in++) {
								// Reverse transpose for i, j < m; any rows or columns of rr beyond
								// m keep their old values.
								rr[rr1in, rr2in] = rra[rr2in, rr1in];
							}
						}
					}
				}
			}
			catch (TalteRia.SelteRia selteRia)
			{
				// Carries the error number of dimension or negative-size failures back to the
				// caller through ifail.
				ifail = selteRia.ErrorNumber;
				string sCallingFunctionName = "g02bq";
				TalteRia.PrintManager.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + sCallingFunctionName +
				                                " returned with ifail " + ifail + "\n");
			}
			catch (Exception exception)
			{
				// Any other exception, for example from a null argument or the native call, yields
				// ifail -9000.
				ifail = -9000;
				string sCallingFunctionName = "g02bq";
				TalteRia.PrintManager.Warning("\n  Message : " + exception.Message + "\n    Call to   " + sCallingFunctionName +
				                                " returned with ifail -9000, execution failed. ");
			}
		}
		
		/// <summary>
		/// Same parameters, buffers and copy-back of rr as g02bp, calling G02BRFT32 or G02BRFT64,
		/// with the same message-number mapping; unlike g02bp it does not copy x back.
		/// </summary>
		public static void g02br(Int32 n, Int32 m, double[,] x, Int32[] miss, double[] xmiss, Int32 itype, double[,] rr, out Int32 ncases, Int32[] incase, out Int32 ifail)
		{
			// ncases starts at 0 and keeps that value if an exception occurs before the native
			// call sets it.
			ncases = 0;
			ifail = 0;
			
			try
			{
				byte[] /* char[] 200 */ cdummy = new byte[200];
				Int32  lcdummy = 200;
				
				// Auxiliary variables 
				Int32 ca1 = 1;
				// x is read as exactly n by m, and rr is written only in its top-left m-by-m part.
				Int32 ldx = n;
				Int32 ldrr = m;
				
				// Rewrap the array variable x from a multi-dimention .NET array into a single dimensional FORTRAN array
				if (x.Length != 0 || m != 1) {
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				// xa[j, i] = x[i, j] gives the column-major layout with leading dimension ldx; if
				// x has a zero dimension xa stays all zeros.
				double[,] xa = new double [m, ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					Int32 x1;
					Int32 x2;
					for (x1 = 0; x1 < ldx; x1++) {
						for (x2 = 0; x2 < m; x2++) {
							xa[x2, x1] = x[x1, x2];
						}
					}
				}
				
				if (m < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				if (ldrr < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				// m-by-m buffer that receives the native result before being transposed into rr.
				double[,] rra = new double [m, ldrr];
				
				// Three integer and two double scratch arrays of length n, not read after the
				// call.
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork1 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork2 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork3 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work1 = new double[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work2 = new double[n];
				
				// Passed by reference; a nonzero value left by the native call leads to the
				// warning below.
				ifail = 1;
				
				// Call the FORTRAN function
				if (IntPtr.Size == 4)
				{
					// 32-bit entry point; the argument order ends with lcdummy then ifail.
					G02BRFT32(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          incase, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          work1, 
					          work2, 
					          cdummy, 
					          lcdummy, 
					          ref ifail);
				}
				else
				{
					// 64-bit entry point with ifail before lcdummy; miss, xmiss and incase are
					// passed as given.
					G02BRFT64(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          incase, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          work1, 
					          work2, 
					          cdummy, 
					          ref ifail, 
					          lcdummy);
				}
				
				/// Inserting Post-NAG error-handling code!
				if (ifail != 0)
				{
					string sMessage = "";
					string sCallingFunctionName = "g02br";
				
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					// Decoded text keeps NUL characters where the buffer was not written; they
					// separate tokens.
					String cDummyString = aSCIIEncoding.GetString(cdummy);
					// Runs of letters, digits, '-', '.' and '+' become tokens, so signed or
					// decimal values stay whole.
					MatchCollection collection = Regex.Matches(cDummyString, @"[a-zA-Z0-9---.\+]+");
					int nVals  = collection.Count;
				
					// Licence failure is reported first, regardless of the buffer contents.
					if (ifail == -399) {
					 sMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else {
					// Same mapping as g02bp: token 1 is the message number, and tokens 3 and 4 are
					// the values quoted.
					if (nVals > 2) {
						String sCheckingMessageIdNumberStr = collection[1].Value;
						int sCheckingMessageIdNumberInt = Int32.Parse(sCheckingMessageIdNumberStr);
				
						// 99994 needs exactly three tokens and ifail 5, so the message quotes no
						// values.
						if ((sCheckingMessageIdNumberStr == "99994") && (nVals == 3) && (ifail == 5))
						{
							sMessage = String.Format("After observations with missing values were omitted,\nfewer than two cases remained.");
						}
						else if ((sCheckingMessageIdNumberStr == "99995") && (nVals == 4) && (ifail == 4))
						{
							sMessage = String.Format("On entry, itype = {0}.\n Constraint: itype = -1 , 1.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99996") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array rr = {0} and m = {1}.\n Constraint: first dimension of array rr >= m.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99997") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99998") && (nVals == 4) && (ifail == 2))
						{
							sMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 2.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99999") && (nVals == 4) && (ifail == 1))
						{
							sMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3]);
						}
					}
					}
				
					// Printed even when sMessage is empty; the method then goes on to copy rr
					// back.
					TalteRia.PrintManager.Warning("\n" + "  Message " + "\n" + sMessage + "\n" +
					                                "    Call to    " + sCallingFunctionName                                     +
					                                " returned with ifail = "+ifail+"\n");
				
				}
				
				// Overwrite modified Fortran variable rr with the _fm version
				if (rr.Length != 0 || m != 1) {
					// rr's size is first checked here, after the native work; a failure throws,
					// sets ifail from the exception and leaves rr untouched.
					if (rr.GetLength(0) < ldrr) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (rr.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldrr < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 rr1in;
					Int32 rr2in;
					if (rr.GetLength(0) > 0 && rr.GetLength(1) > 0) {
						for (rr1in = 0; rr1in < ldrr; rr1in++) {
							for (rr2in = 0; rr2in < m; rr2in++) {
								// rr[i, j] = rra[j, i] for i, j < m.
								rr[rr1in, rr2in] = rra[rr2in, rr1in];
							}
						}
					}
				}
			}
			catch (TalteRia.SelteRia selteRia)
			{
				// ifail becomes the SelteRia ErrorNumber, overriding any value left by the native
				// call.
				ifail = selteRia.ErrorNumber;
				string sCallingFunctionName = "g02br";
				TalteRia.PrintManager.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + sCallingFunctionName +
				                                " returned with ifail " + ifail + "\n");
			}
			catch (Exception exception)
			{
				// Exceptions of any other type map to ifail -9000.
				ifail = -9000;
				string sCallingFunctionName = "g02br";
				TalteRia.PrintManager.Warning("\n  Message : " + exception.Message + "\n    Call to   " + sCallingFunctionName +
				                                " returned with ifail -9000, execution failed. ");
			}
		}
		
		/// <summary>
		/// Adds a second m-by-m output, cnt, handled like rr: a transposed buffer cnta goes to the
		/// native call with its leading dimension ldcnt and is copied back after rr. It uses four
		/// integer scratch arrays and its own message-number mapping.
		/// </summary>
		public static void g02bs(Int32 n, Int32 m, double[,] x, Int32[] miss, double[] xmiss, Int32 itype, double[,] rr, out Int32 ncases, double[,] cnt, out Int32 ifail)
		{
			// ncases is assigned up front so every exit path leaves it set, 0 if the native call
			// is never reached.
			ncases = 0;
			ifail = 0;
			
			try
			{
				byte[] /* char[] 200 */ cdummy = new byte[200];
				Int32  lcdummy = 200;
				
				// Auxiliary variables 
				Int32 ca1 = 1;
				Int32 ldx = n;
				Int32 ldrr = m;
				// ldcnt equals m, like ldrr, so cnt must be at least m by m, just as rr must.
				Int32 ldcnt = m;
				
				// Rewrap the array variable x from a multi-dimention .NET array into a single dimensional FORTRAN array
				if (x.Length != 0 || m != 1) {
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				// Column-major copy of x, xa[j, i] = x[i, j]; x is not written back in this
				// method.
				double[,] xa = new double [m, ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					Int32 x1;
					Int32 x2;
					for (x1 = 0; x1 < ldx; x1++) {
						for (x2 = 0; x2 < m; x2++) {
							xa[x2, x1] = x[x1, x2];
						}
					}
				}
				
				if (m < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				if (ldrr < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				// The cnt checks test the same value m as the rr checks, so they pass or fail
				// together.
				if (m < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				if (ldcnt < 0) 
				{
					throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension);
				}
				double[,] rra = new double [m, ldrr];
				// cnta receives the second result and is transposed into cnt at the end.
				double[,] cnta = new double [m, ldcnt];
				
				// Four integer and two double scratch arrays of length n, none read after the
				// call.
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork1 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork2 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork3 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				Int32[] iwork4 = new Int32[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work1 = new double[n];
				if (n < 0) {
					throw new TalteRia.SelteRia("The expression n evaluates to a negative value", -8000); }
				double[] work2 = new double[n];
				
				// ifail enters as 1; a nonzero value after the call produces the warning.
				ifail = 1;
				
				// Call the FORTRAN function
				if (IntPtr.Size == 4)
				{
					// 32-bit entry point; cnta and ref ldcnt follow ncases, and lcdummy precedes
					// ifail.
					G02BSFT32(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          cnta, 
					          ref ldcnt, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          iwork4, 
					          work1, 
					          work2, 
					          cdummy, 
					          lcdummy, 
					          ref ifail);
				}
				else
				{
					// 64-bit entry point, with ref ifail before lcdummy.
					G02BSFT64(ref ca1, 
					          ref n, 
					          ref m, 
					          xa, 
					          ref ldx, 
					          miss, 
					          xmiss, 
					          ref itype, 
					          rra, 
					          ref ldrr, 
					          out ncases, 
					          cnta, 
					          ref ldcnt, 
					          iwork1, 
					          iwork2, 
					          iwork3, 
					          iwork4, 
					          work1, 
					          work2, 
					          cdummy, 
					          ref ifail, 
					          lcdummy);
				}
				
				/// Inserting Post-NAG error-handling code!
				if (ifail != 0)
				{
					string sMessage = "";
					string sCallingFunctionName = "g02bs";
				
					ASCIIEncoding aSCIIEncoding = new ASCIIEncoding();
					// NUL bytes left in the buffer decode to characters that separate tokens.
					String cDummyString = aSCIIEncoding.GetString(cdummy);
					// Tokens are runs of letters, digits, '-', '.' and '+'; token 1 is read as the
					// message number.
					MatchCollection collection = Regex.Matches(cDummyString, @"[a-zA-Z0-9---.\+]+");
					int nVals  = collection.Count;
				
					// Licence failure is reported before any token matching.
					if (ifail == -399) {
					 sMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else {
					// The numbers differ from g02bp: 99994 is the itype message, 99995 the cnt
					// dimension, and 99993 the fewer-than-two-cases message, checked last. Cases
					// copied from another method would attach the wrong text.
					if (nVals > 2) {
						String sCheckingMessageIdNumberStr = collection[1].Value;
						int sCheckingMessageIdNumberInt = Int32.Parse(sCheckingMessageIdNumberStr);
				
						if ((sCheckingMessageIdNumberStr == "99994") && (nVals == 4) && (ifail == 4))
						{
							sMessage = String.Format("On entry, itype = {0}.\n Constraint: itype = -1 , 1.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99995") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array cnt = {0} and m = {1}.\n Constraint: first dimension of array cnt >= m.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99996") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array rr = {0} and m = {1}.\n Constraint: first dimension of array rr >= m.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99997") && (nVals == 5) && (ifail == 3))
						{
							sMessage = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3], collection[4]);
						}
						else if ((sCheckingMessageIdNumberStr == "99998") && (nVals == 4) && (ifail == 2))
						{
							sMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 2.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99999") && (nVals == 4) && (ifail == 1))
						{
							sMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3]);
						}
						else if ((sCheckingMessageIdNumberStr == "99993") && (nVals == 3) && (ifail == 5))
						{
							sMessage = String.Format("After observations with missing values were omitted,\nfewer than two cases remained.");
						}
					}
					}
				
					// Execution continues after the warning, so rr and cnt are still copied back.
					TalteRia.PrintManager.Warning("\n" + "  Message " + "\n" + sMessage + "\n" +
					                                "    Call to    " + sCallingFunctionName                                     +
					                                " returned with ifail = "+ifail+"\n");
				
				}
				
				// Overwrite modified Fortran variable rr with the _fm version
				if (rr.Length != 0 || m != 1) {
					// If rr is too small this throws after the native call, ifail takes the
					// exception's ErrorNumber, and neither rr nor cnt is written.
					if (rr.GetLength(0) < ldrr) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (rr.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldrr < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rr : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 rr1in;
					Int32 rr2in;
					if (rr.GetLength(0) > 0 && rr.GetLength(1) > 0) {
						for (rr1in = 0; rr1in < ldrr; rr1in++) {
							for (rr2in = 0; rr2in < m; rr2in++) {
								// rr[i, j] = rra[j, i] for i, j < m; any larger part of rr is left
								// as it was.
								rr[rr1in, rr2in] = rra[rr2in, rr1in];
							}
						}
					}
				}
				// Overwrite modified Fortran variable cnt with the _fm version
				if (cnt.Length != 0 || m != 1) {
					// cnt is checked and copied last; if its check throws, rr has already been
					// updated but cnt has not.
					if (cnt.GetLength(0) < ldcnt) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (cnt.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is less than the required value ", TalteRia.SelteRiaType.InvalidDimension); }
					if (ldcnt < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", TalteRia.SelteRiaType.InvalidDimension); }
				}
				
				{
					Int32 cnt1in;
					Int32 cnt2in;
					if (cnt.GetLength(0) > 0 && cnt.GetLength(1) > 0) {
						for (cnt1in = 0; cnt1in < ldcnt; cnt1in++) {
							for (cnt2in = 0; cnt2in < m; cnt2in++) {
								// cnt[i, j] = cnta[j, i] for i, j < m, the reverse of the
								// column-major layout.
								cnt[cnt1in, cnt2in] = cnta[cnt2in, cnt1in];
							}
						}
					}
				}
			}
			catch (TalteRia.SelteRia selteRia)
			{
				// ifail takes the exception's ErrorNumber, replacing any value from the native
				// call.
				ifail = selteRia.ErrorNumber;
				string sCallingFunctionName = "g02bs";
				TalteRia.PrintManager.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + sCallingFunctionName +
				                                " returned with ifail " + ifail + "\n");
			}
			catch (Exception exception)
			{
				// Any other exception, such as one from a null array or the native call, gives
				// ifail -9000.
				ifail = -9000;
				string sCallingFunctionName = "g02bs";
				TalteRia.PrintManager.Warning("\n  Message : " + exception.Message + "\n    Call to   " + sCallingFunctionName +
				                                " returned with ifail -9000, execution failed. ");
			}
		}
	}
}
