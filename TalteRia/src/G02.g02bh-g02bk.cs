/*
 * Wraps three native statistics routines that compute means, standard deviations, sums of squares
 * and cross-products and correlations for the variables chosen by kvar. Each wrapper follows the
 * same order of steps. It checks dimensions, copies x into a transposed work array and checks xbar
 * and std. It then calls a 32-bit or 64-bit native entry point and reads that routine's error
 * buffer into a warning. Last, it checks the caller's output matrices and copies the transposed
 * work results into them. Failures never propagate: each wrapper catches them, prints them through
 * PrintManager and reports them in ifail.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
	/// <summary>
	/// G02 -  Correlation and Regression Analysis    
	/// G02BHF computes means, standard deviations, sums of squares and cross-products,
	/// and a correlations matrix from an input raw data matrix containing observations
	/// on variables.
	/// G02BJF is similar to G02BHF but is for use with missing values.
	/// G02BKF is similar to G02BHF but performs computations on Z scores rather than
	/// raw data.  This implies that all values are standardized with respect to the mean
	/// and standard deviation producing a correlation matrix.
	/// </summary>
	public static partial class G02
	{
		/// <summary>
		/// Unlike g02bj, this wrapper takes mistyp and passes it to the native routine, and it
		/// returns the number of cases used in ncases. The caller supplies ssp and r as nvars by
		/// nvars outputs; the method fills them only after the native call succeeds or returns a
		/// status.
		/// </summary>
		public static void g02bh(System.Int32 n, System.Int32 m, System.Double[,] x,
		System.Int32[] miss, System.Double[] xmiss, System.Int32 mistyp, System.Int32 nvars,
		System.Int32[] kvar, System.Double[] xbar, System.Double[] std,
		System.Double[,] ssp, System.Double[,] r, out System.Int32 ncases,
		out System.Int32 ifail)
		{
			// Both out parameters are set first, so every exit path assigns them, including the
			// two catch blocks. A failure before the native call therefore returns ncases = 0.
			ncases = 0;
			ifail = 0;
			try
			{
				// The native routine writes message text into this 200-byte buffer, and its length
				// travels as a separate argument. After a nonzero ifail, the buffer is the only
				// source of the values shown in the warning.
				System.Byte[] errbuf = new System.Byte[200];
				System.Int32 errbuf_len = errbuf.Length;
				// The leading dimensions come from n and nvars, not from the arrays' actual
				// shapes. A larger caller array is accepted, but only the first n rows or nvars
				// rows are used.
				System.Int32 sorder = 1;
				System.Int32 ldx = n;
				System.Int32 ldssp = nvars;
				System.Int32 ldr = nvars;
				// The checks are skipped only when x is empty and m is 1. For example, x = new
				// double[0,0] with m = 1 passes straight through. In that case the copy below is
				// also skipped, and xx stays an all-zero 1 by n array.
				if (x.Length != 0 || m != 1)
				{
					if (x.GetLength(0) < ldx)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (x.GetLength(1) < m)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldx < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (m < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// xx holds x transposed, so element (i, j) of x lands at xx[j, i]. In row-major
				// memory, consecutive elements of xx then walk down one column of x. For n = 3 and
				// m = 2, x[2,1] is stored at xx[1,2].
				System.Double[,] xx = new System.Double[m,ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (System.Int32 ii = 0; ii < ldx; ii++)
					{
						for (System.Int32 jj = 0; jj < m; jj++)
						{
							xx[jj,ii] = x[ii,jj];
							}
						}
					}
				// Only the signs of the nvars-based dimensions are checked here. The size checks
				// on the caller's ssp and r run after the native call, once the results are being
				// copied out.
				if (ldssp < 0)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldssp < 0)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldr < 0)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldr < 0)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				// The native routine writes into these private nvars by nvars buffers. The
				// caller's ssp and r are untouched until the copy-back at the end of the try
				// block.
				System.Double[,] sspw = new System.Double[nvars,ldssp];
				System.Double[,] rw = new System.Double[nvars,ldr];
				// xbar and std go to the native call directly rather than through work copies, so
				// the call writes into them in place. They are checked before the call because
				// each needs at least nvars entries.
				if (xbar.Length < nvars)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (std.Length < nvars)
				{
					throw new TalteRia.SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				// ifail enters the native call as 1 and comes back holding its status. The code
				// below treats 0 as success, and any other value as a reason to build a warning.
				ifail = 1;
			{
				// An IntPtr of 4 bytes means a 32-bit process. The two entry points take the same
				// arguments, but errbuf_len comes before ifail in the 32-bit call and after it in
				// the 64-bit call. Keep that order if either call is edited.
				if (IntPtr.Size == 4){
					G02BHFT32(ref sorder, ref n, ref m, xx, ref ldx, miss, xmiss, ref mistyp, ref nvars, kvar, xbar, std, sspw, ref ldssp, rw, ref ldr, out ncases, errbuf, errbuf_len, ref ifail);
				}
				else {
					G02BHFT64(ref sorder, ref n, ref m, xx, ref ldx, miss, xmiss, ref mistyp, ref nvars, kvar, xbar, std, sspw, ref ldssp, rw, ref ldr, out ncases, errbuf, ref ifail, errbuf_len);
				}
			}
			// A nonzero status only produces a printed warning. Execution then falls through to
			// the output copies, so ssp and r are still filled from the work arrays.
			if(ifail != 0)
			{
			string errormatch1 = "";
			string calling_function = "g02bh";
			ASCIIEncoding encoding = new ASCIIEncoding();
			// Unused trailing bytes of the buffer decode as NUL characters. The regex below cannot
			// match these, so they add no tokens.
			string errstring = encoding.GetString(errbuf);
			// Regex to pull out individual elements.
			MatchCollection mc = Regex.Matches(errstring, "[a-zA-Z0-9---.\\+]+");
			// Each match is a run of letters, digits, '-', '.' or '+'; the class "---" is a range
			// from '-' to itself. Spaces and other punctuation split the text into tokens.
			int nmatches = mc.Count;
			// The -399 status always gets the fixed licence text, whatever the buffer contains.
			if (ifail == -399) {
				errormatch1 = string.Format("Licence Key not found :\n " +
				"The installation creates a 'Request or install license key' menu item \n" +
				" under NAG|TalteRia for .NET in the program files menu.\n" +
				" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
				" Select the 'Request or install license key' menu item and follow the instructions" +
				" to request a licence key.\n");
			}
			else {
				// The second token, mc[1], is taken as the message code, and tokens from mc[3]
				// onward are the values placed into the text. When the code, the token count or
				// ifail does not match a case, errormatch1 stays empty and the warning shows only
				// the status.
				if (nmatches > 2) {
					string errorno = mc[1].Value;
					// The parsed value is discarded, but int.Parse still throws a FormatException
					// when mc[1] is not an integer. The general catch turns that into ifail =
					// -9000, and the outputs are then not copied back.
					int.Parse(errorno);
					switch (errorno) {
							// Each case requires both an exact token count and an exact ifail. For
							// example, with 4 tokens, code "99999" and ifail 1, the message
							// reports n as mc[3].
							case "99991":	if (nmatches == 3 && ifail == 7) {
								errormatch1 = string.Format("After observations with missing values were omitted,\n" +
								"only one case remained." );
							}
							break;
							case "99992":	if (nmatches == 3 && ifail == 6) {
								errormatch1 = string.Format("After observations with missing values were omitted,\n" +
								"no cases remained." );
							}
							break;
							// This case needs six tokens, because mc[3], mc[4] and mc[5] fill the
							// three placeholders.
							case "99993":	if (nmatches == 6 && ifail == 4) {
								errormatch1 = string.Format("On entry, I_vardef = {0}, kvar[(I_vardef)-1] = {1} and\n m = {2}.\n" +
								" Constraint: kvar[(I_vardef)-1] >= 1 and kvar[(I_vardef)-1] <= m." , mc[3].Value, mc[4].Value, mc[5].Value);
							}
							break;
							case "99994":	if (nmatches == 4 && ifail == 5) {
								errormatch1 = string.Format("On entry, mistyp = {0}.\n" +
								" Constraint: mistyp = 0 , 1." , mc[3].Value);
							}
							break;
							case "99995":	if (nmatches == 5 && ifail == 3) {
								errormatch1 = string.Format("On entry, first dimension of array r = {0} and nvars = {1}.\n" +
								" Constraint: first dimension of array r >= nvars." , mc[3].Value, mc[4].Value);
							}
							break;
							case "99996":	if (nmatches == 5 && ifail == 3) {
								errormatch1 = string.Format("On entry, first dimension of array ssp = {0} and nvars = {1}.\n" +
								" Constraint: first dimension of array ssp >= nvars." , mc[3].Value, mc[4].Value);
							}
							break;
							case "99997":	if (nmatches == 5 && ifail == 3) {
								errormatch1 = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" +
								" Constraint: first dimension of array x >= n." , mc[3].Value, mc[4].Value);
							}
							break;
							case "99998":	if (nmatches == 5 && ifail == 2) {
								errormatch1 = string.Format("On entry, nvars = {0} and m = {1}.\n" +
								" Constraint: nvars >= 2 and nvars <= m." , mc[3].Value, mc[4].Value);
							}
							break;
							case "99999":	if (nmatches == 4 && ifail == 1) {
								errormatch1 = string.Format("On entry, n = {0}.\n" +
								" Constraint: n >= 2." , mc[3].Value);
							}
							break;
						} // switch
					} // if nmatches >2
				}
				// The warning is printed even when no case matched, in which case errormatch1 is
				// empty.
				PrintManager.Warning("\n  Message \n" +errormatch1+ "\n    Call to    "+calling_function+" returned with ifail = "+ifail+ "\n");
			} // if ifail
				// These checks run after the native call. If ssp is too small, the resulting
				// SelteRia leaves xbar, std and ncases already written, while ssp and r stay
				// unchanged. As with x, the checks are skipped only for an empty ssp with nvars =
				// 1.
				if (ssp.Length != 0 || nvars != 1)
				{
					if (ssp.GetLength(0) < ldssp)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ssp.GetLength(1) < nvars)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldssp < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// This copy reverses the transposition applied to x: the caller's ssp[i,j] takes
				// sspw[j,i]. Rows beyond ldssp and columns beyond nvars in a larger ssp are left
				// as they were.
				if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
				{
					for (System.Int32 ii = 0; ii < ldssp; ii++)
					{
						for (System.Int32 jj = 0; jj < nvars; jj++)
						{
							ssp[ii,jj] = sspw[jj,ii];
							}
						}
					}
				// r is checked and copied only after ssp has been filled. A failure here therefore
				// leaves ssp holding its new results.
				if (r.Length != 0 || nvars != 1)
				{
					if (r.GetLength(0) < ldr)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (r.GetLength(1) < nvars)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldr < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0)
					{
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
				{
					for (System.Int32 ii = 0; ii < ldr; ii++)
					{
						for (System.Int32 jj = 0; jj < nvars; jj++)
						{
							r[ii,jj] = rw[jj,ii];
							}
						}
					}
				}
				catch (TalteRia.SelteRia e) {
				 	     // A dimension failure is reported through the exception's ErrorNumber and
				 	     // a warning. No exception reaches the caller.
				 	     ifail = e.ErrorNumber;
				 	     string calling_function = "g02bh";
				 	     PrintManager.Warning("\n  Message : "+ e.Message + "\n   Call to   " + calling_function + " returned with ifail " + ifail + "\n");
				 	    }
				catch (Exception e)  {
					 	                // Any other exception, such as a failing native call or a
					 	                // parse error, is reported as -9000 with its message.
					 	                ifail = -9000;
					 	                string calling_function = "g02bh";
					 	                PrintManager.Warning("\n  Message : "+ e.Message + "\n    Call to   " + calling_function+ " returned with ifail -9000, execution failed. ");
					 	                }
				}


		/// <summary>
		/// Unlike g02bh, this wrapper takes no mistyp argument and returns an extra nvars by nvars
		/// output, cnt, copied back in the same transposed way. Otherwise it follows the same
		/// order: check dimensions, transpose x, call the native routine, decode the buffer, then
		/// check and copy the outputs.
		/// </summary>
		public static void g02bj(System.Int32 n, System.Int32 m, System.Double[,] x, System.Int32[] miss, System.Double[] xmiss, System.Int32 nvars, System.Int32[] kvar, System.Double[] xbar, System.Double[] std, System.Double[,] ssp, System.Double[,] r, out System.Int32 ncases, System.Double[,] cnt, out System.Int32 ifail) {
			ncases = 0;
			ifail = 0;
			try {
				System.Byte[] errbuf = new System.Byte[200];
				System.Int32 errbuf_len = errbuf.Length;
				System.Int32 sorder = 1;
				System.Int32 ldx = n;
				System.Int32 ldssp = nvars;
				System.Int32 ldr = nvars;
				// cnt shares the nvars leading dimension with ssp and r, so all three work buffers
				// are square nvars by nvars.
				System.Int32 ldcnt = nvars;
				if (x.Length != 0 || m != 1) {
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				System.Double[,] xx = new System.Double[m,ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldx; ii++) {
						for (System.Int32 jj = 0; jj < m; jj++) {
							xx[jj,ii] = x[ii,jj];
							}
						}
					}
				if (ldssp < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldssp < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldr < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldr < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldcnt < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldcnt < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				System.Double[,] sspw = new System.Double[nvars,ldssp];
				System.Double[,] rw = new System.Double[nvars,ldr];
				// cntw receives the native routine's cnt results. The caller's cnt is written only
				// in the final copy-back.
				System.Double[,] cntw = new System.Double[nvars,ldcnt];
				if (xbar.Length < nvars) {
					throw new TalteRia.SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (std.Length < nvars) {
					throw new TalteRia.SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				// As in g02bh, ifail enters the call as 1 and returns the status.
				ifail = 1;
				{
					// As in g02bh, the 32-bit call passes errbuf_len before ifail and the 64-bit
					// call passes it after.
					if (IntPtr.Size == 4) {
						G02BJFT32(ref sorder, ref n, ref m, xx, ref ldx, miss, xmiss, ref nvars, kvar, xbar, std, sspw, ref ldssp, rw, ref ldr, out ncases, cntw, ref ldcnt, errbuf, errbuf_len, ref ifail);
					}
					else {
						G02BJFT64(ref sorder, ref n, ref m, xx, ref ldx, miss, xmiss, ref nvars, kvar, xbar, std, sspw, ref ldssp, rw, ref ldr, out ncases, cntw, ref ldcnt, errbuf, ref ifail, errbuf_len);
					}
				}
				// Message codes are local to each wrapper. For example, "99994" here refers to
				// cnt, while in g02bh it refers to mistyp.
				if (ifail != 0) {
					string errormatch1 = "";
					string calling_function = "g02bj";
					ASCIIEncoding encoding = new ASCIIEncoding();
					string errstring = encoding.GetString(errbuf);
	// Regex to pull out individual elements.
					MatchCollection mc = Regex.Matches(errstring, "[a-zA-Z0-9---.\\+]+");
					int nmatches = mc.Count;
					if (ifail == -399) {
						errormatch1 = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n" +
						" under NAG|TalteRia for .NET in the program files menu.\n" +
						" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
						" Select the 'Request or install license key' menu item and follow the instructions" +
						" to request a licence key.\n");
					}
					else {
						if (nmatches > 2) {
							string errorno = mc[1].Value;
							int.Parse(errorno);
							switch (errorno) {
									// Here code "99992" pairs with ifail 5 and covers fewer than
									// two remaining cases. g02bh splits that situation across two
									// codes with ifail 6 and 7.
									case "99992":	if (nmatches == 3 && ifail == 5) {
										errormatch1 = string.Format("After observations with missing values were omitted,\n" +
										"fewer than two cases remained." );
									}
									break;
									case "99993":	if (nmatches == 6 && ifail == 4) {
										errormatch1 = string.Format("On entry, I_vardef = {0}, kvar[(I_vardef)-1] = {1} and\n m = {2}.\n" +
										" Constraint: kvar[(I_vardef)-1] >= 1 and kvar[(I_vardef)-1] <= m." , mc[3].Value, mc[4].Value, mc[5].Value);
									}
									break;
									case "99994":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array cnt = {0} and nvars = {1}.\n" +
										" Constraint: first dimension of array cnt >= nvars" , mc[3].Value, mc[4].Value);
									}
									break;
									case "99995":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array r = {0} and nvars = {1}.\n" +
										" Constraint: first dimension of array r >= nvars." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99996":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array ssp = {0} and nvars = {1}.\n" +
										" Constraint: first dimension of array ssp >= nvars." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99997":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" +
										" Constraint: first dimension of array x >= n." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99998":	if (nmatches == 5 && ifail == 2) {
										errormatch1 = string.Format("On entry, nvars = {0} and m = {1}.\n" +
										" Constraint: nvars >= 2 and nvars <= m." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99999":	if (nmatches == 4 && ifail == 1) {
										errormatch1 = string.Format("On entry, n = {0}.\n" +
										" Constraint: n >= 2." , mc[3].Value);
									}
									break;
								} // switch
							} // if nmatches >2
						}
						// As in g02bh, a nonzero status does not stop the output copies that
						// follow.
						PrintManager.Warning("\n  Message \n" +errormatch1+ "\n    Call to    "+calling_function+" returned with ifail = "+ifail+ "\n");
					} // if ifail
				// The outputs are checked and copied in a fixed order: ssp, then r, then cnt. A
				// SelteRia on a later array leaves the earlier ones already filled.
				if (ssp.Length != 0 || nvars != 1) {
					if (ssp.GetLength(0) < ldssp) {
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ssp.GetLength(1) < nvars) {
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldssp < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldssp; ii++) {
						for (System.Int32 jj = 0; jj < nvars; jj++) {
							ssp[ii,jj] = sspw[jj,ii];
							}
						}
					}
				if (r.Length != 0 || nvars != 1) {
					if (r.GetLength(0) < ldr) {
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (r.GetLength(1) < nvars) {
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldr < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				if (r.GetLength(0) > 0 && r.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldr; ii++) {
						for (System.Int32 jj = 0; jj < nvars; jj++) {
							r[ii,jj] = rw[jj,ii];
							}
						}
					}
				// cnt gets the same post-call checks as ssp and r. Its checks are skipped only
				// when cnt is empty and nvars is 1.
				if (cnt.Length != 0 || nvars != 1) {
					if (cnt.GetLength(0) < ldcnt) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (cnt.GetLength(1) < nvars) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldcnt < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// The caller's cnt[i,j] takes cntw[j,i], reversing the layout of the work array.
				if (cnt.GetLength(0) > 0 && cnt.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldcnt; ii++) {
						for (System.Int32 jj = 0; jj < nvars; jj++) {
							cnt[ii,jj] = cntw[jj,ii];
							}
						}
					}
				}
				catch (TalteRia.SelteRia e) {
				 	     // The SelteRia error number becomes ifail, so a dimension failure after
				 	     // the native call replaces the native status.
				 	     ifail = e.ErrorNumber;
				 	     string calling_function = "g02bj";
				 	     PrintManager.Warning("\n  Message : "+ e.Message + "\n   Call to   " + calling_function + " returned with ifail " + ifail + "\n");
				 	    }
				catch (Exception e)  {
					 	                // Exceptions other than SelteRia are reported with
					 	                // ifail = -9000 and are never rethrown.
					 	                ifail = -9000;
					 	                string calling_function = "g02bj";
					 	                PrintManager.Warning("\n  Message : "+ e.Message + "\n    Call to   " + calling_function+ " returned with ifail -9000, execution failed. ");
					 	                }
				}

	// g02bk
		public static void g02bk(System.Int32 n, System.Int32 m, System.Double[,] x, System.Int32 nvars, System.Int32[] kvar, System.Double[] xbar, System.Double[] std, System.Double[,] sspz, System.Double[,] rz, out System.Int32 ifail) {
			// Unlike the other two wrappers, this one takes no missing-value arguments and has no
			// ncases output, so only ifail needs an initial value. Its outputs are sspz and rz,
			// both nvars by nvars, and they are filled through transposed work arrays as in g02bh.
			ifail = 0;
			try {
				System.Byte[] errbuf = new System.Byte[200];
				System.Int32 errbuf_len = errbuf.Length;
				System.Int32 sorder = 1;
				System.Int32 ldx = n;
				System.Int32 ldsspz = nvars;
				System.Int32 ldrz = nvars;
				// The checks on x are skipped only when x is empty and m is 1. In that case xx
				// stays all zero.
				if (x.Length != 0 || m != 1) {
					if (x.GetLength(0) < ldx) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (x.GetLength(1) < m) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldx < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (m < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// xx holds x transposed: x[i,j] is stored at xx[j,i].
				System.Double[,] xx = new System.Double[m,ldx];
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldx; ii++) {
						for (System.Int32 jj = 0; jj < m; jj++) {
							xx[jj,ii] = x[ii,jj];
							}
						}
					}
				// Only the signs of ldsspz and ldrz are checked before the call. The size checks
				// on sspz and rz run after it.
				if (ldsspz < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldsspz < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldrz < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (ldrz < 0) {
					throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
					}
				System.Double[,] sspzw = new System.Double[nvars,ldsspz];
				System.Double[,] rzw = new System.Double[nvars,ldrz];
				// xbar and std are passed directly to the native call, so each must hold at least
				// nvars entries before it runs.
				if (xbar.Length < nvars) {
					throw new TalteRia.SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				if (std.Length < nvars) {
					throw new TalteRia.SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
					}
				ifail = 1;
				{
					// The 32-bit call passes errbuf_len before ifail and the 64-bit call passes it
					// after; the other arguments are identical.
					if (IntPtr.Size == 4) {
						G02BKFT32(ref sorder, ref n, ref m, xx, ref ldx, ref nvars, kvar, xbar, std, sspzw, ref ldsspz, rzw, ref ldrz, errbuf, errbuf_len, ref ifail);
					}
					else {
						G02BKFT64(ref sorder, ref n, ref m, xx, ref ldx, ref nvars, kvar, xbar, std, sspzw, ref ldsspz, rzw, ref ldrz, errbuf, ref ifail, errbuf_len);
					}
				}
				// A nonzero status builds and prints a warning, and the copies of sspz and rz
				// still run afterwards.
				if (ifail != 0) {
					string errormatch1 = "";
					string calling_function = "g02bk";
					ASCIIEncoding encoding = new ASCIIEncoding();
					string errstring = encoding.GetString(errbuf);
	// Regex to pull out individual elements.
					MatchCollection mc = Regex.Matches(errstring, "[a-zA-Z0-9---.\\+]+");
					int nmatches = mc.Count;
					if (ifail == -399) {
						errormatch1 = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n" +
						" under NAG|TalteRia for .NET in the program files menu.\n" +
						" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
						" Select the 'Request or install license key' menu item and follow the instructions" +
						" to request a licence key.\n");
					}
					else {
						if (nmatches > 2) {
							string errorno = mc[1].Value;
							int.Parse(errorno);
							switch (errorno) {
									// In this wrapper, code "99994" is the kvar range message,
									// with three values taken from mc[3] to mc[5].
									case "99994":	if (nmatches == 6 && ifail == 4) {
										errormatch1 = string.Format("On entry, I_vardef = {0}, kvar[(I_vardef)-1] = {1} and\n m = {2}.\n" +
										" Constraint: kvar[(I_vardef)-1] >= 1 and kvar[(I_vardef)-1] <= m." , mc[3].Value, mc[4].Value, mc[5].Value);
									}
									break;
									case "99995":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array rz = {0} and nvars = {1}.\n" +
										" Constraint: first dimension of array rz >= nvars." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99996":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array sspz = {0} and\n nvars = {1}.\n" +
										" Constraint: first dimension of array sspz >= nvars." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99997":	if (nmatches == 5 && ifail == 3) {
										errormatch1 = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" +
										" Constraint: first dimension of array x >= n." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99998":	if (nmatches == 5 && ifail == 2) {
										errormatch1 = string.Format("On entry, nvars = {0} and m = {1}.\n" +
										" Constraint: nvars >= 2 and nvars <= m." , mc[3].Value, mc[4].Value);
									}
									break;
									case "99999":	if (nmatches == 4 && ifail == 1) {
										errormatch1 = string.Format("On entry, n = {0}.\n" +
										" Constraint: n >= 2." , mc[3].Value);
									}
									break;
								} // switch
							} // if nmatches >2
						}
						// errormatch1 stays empty when the code, token count or ifail matches no
						// case.
						PrintManager.Warning("\n  Message \n" +errormatch1+ "\n    Call to    "+calling_function+" returned with ifail = "+ifail+ "\n");
					} // if ifail
				// sspz is checked against nvars only after the native call. A failure here leaves
				// xbar and std written and sspz and rz unchanged.
				if (sspz.Length != 0 || nvars != 1) {
					if (sspz.GetLength(0) < ldsspz) {
						throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (sspz.GetLength(1) < nvars) {
						throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldsspz < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// The caller's sspz[i,j] takes sspzw[j,i]. Any extra rows or columns in a larger
				// sspz are not touched.
				if (sspz.GetLength(0) > 0 && sspz.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldsspz; ii++) {
						for (System.Int32 jj = 0; jj < nvars; jj++) {
							sspz[ii,jj] = sspzw[jj,ii];
							}
						}
					}
				if (rz.Length != 0 || nvars != 1) {
					if (rz.GetLength(0) < ldrz) {
						throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (rz.GetLength(1) < nvars) {
						throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is less than the required value " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (ldrz < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					if (nvars < 0) {
						throw new TalteRia.SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  " , TalteRia.SelteRiaType.InvalidDimension);
						}
					}
				// rz is copied last, so a dimension failure on rz leaves sspz already filled.
				if (rz.GetLength(0) > 0 && rz.GetLength(1) > 0) {
					for (System.Int32 ii = 0; ii < ldrz; ii++) {
						for (System.Int32 jj = 0; jj < nvars; jj++) {
							rz[ii,jj] = rzw[jj,ii];
							}
						}
					}
				}
				catch (TalteRia.SelteRia e) {
				 	     // A SelteRia becomes ifail through its ErrorNumber and is printed, not
				 	     // rethrown.
				 	     ifail = e.ErrorNumber;
				 	     string calling_function = "g02bk";
				 	     PrintManager.Warning("\n  Message : "+ e.Message + "\n   Call to   " + calling_function + " returned with ifail " + ifail + "\n");
				 	    }
				catch (Exception e)  {
					 	                // Any other exception yields ifail = -9000 and a printed
					 	                // message, and the outputs not yet copied keep their
					 	                // previous contents.
					 	                ifail = -9000;
					 	                string calling_function = "g02bk";
					 	                PrintManager.Warning("\n  Message : "+ e.Message + "\n    Call to   " + calling_function+ " returned with ifail -9000, execution failed. ");
					 	                }
				}

		}
	}
