/*
 * Wraps four native statistical routines behind managed methods that validate and reshape the
 * inputs, call the routine's 32-bit or 64-bit entry point, and turn failures into logged warnings.
 * Each wrapper follows the same path: set its out values, check the array dimensions, transpose
 * the row-major x into a column-per-variable copy where one is needed, call the native routine
 * with a 200-byte error buffer, and then, when ifail is nonzero, split that buffer into tokens and
 * rebuild a readable message. Warnings go through PrintManager.Warning, and ifail reports the
 * result in every case. The two ucv helpers adapt the native callback shape to the caller's
 * delegate, and the wrapper hands them over together with that delegate.
 */
using System;
using TalteRia;
namespace TalteRia
{
	public static partial class G02
	{
		/// <summary>
		/// Passes the caller's ucv delegate to the native routine through
		/// ucvh_g02hl_helper_delegate_method, which calls it with t and reads back u, ud, w and wd.
		/// cov, a, wt and theta go to the native routine as the caller's own arrays, so any results
		/// land in them. nit and ifail are the only out values.
		/// </summary>
		public static void g02hl(G02HL_UCV ucv, int indm, int n, int m, double[,] x, double[] cov, double[] a, double[] wt, double[] theta, double bl, double bd, int maxit, int nitmon, double tol, out int nit, out int ifail)
		{
			//BEGIN MANUAL CODE
			nit = 0;
			// Both out values get a value before the try block, so they are defined even when
			// validation throws before the native call runs.
			ifail = 0;
			try{
			// The native routine writes its error text into this fixed 200-byte buffer, and the
			// failure branch below reads it back. _usrinterrbuflen gives the native routine the
			// same size.
			byte[] usrinterrbuf = new byte[200];
			int _usrinterrbuflen = 200;
			int[] usrinterrsizes = new int[1];
			double[] usedouble1darr = new double[1];
			// iprint, job, usrinterrsizes and usedouble1darr are fixed values and scratch arrays
			// that go unchanged to the native call. The caller cannot set them.
			int iprint = 6;
			int job = 1;
			// Validate dimension arguments with respect to the corresponding dimensioned parameters

			// No precondition of the form arr.PtrToArray(i, j)
			int nx_dyn_0 = n;


			// No precondition of the form arr.PtrToArray(i, j)
			if ( x.Length != 0 || m != 1 )
			{
				// The checks run unless x is empty and m is 1. Otherwise x must hold at least n
				// rows and m columns, or a SelteRia exception goes to the catch below, which
				// copies its ErrorNumber into ifail.
				if ( x.GetLength( 0 ) < nx_dyn_0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				if ( x.GetLength(1) < m )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				// Negative sizes are rejected here, after the size comparisons. Because of this,
				// the 2*m check further down can only trip when 2*m overflows.
				if ( nx_dyn_0 < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
				}

				if ( m < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
				}

			}

			//  Permute array x in preparation for call to library routine
			double[,] usrx = new double[m, nx_dyn_0];

			//  No precondition of the form arr.PtrToArray(i, j)
			if ( x.GetLength(0) > 0 && x.GetLength(1) > 0 )
			{
				// Copies only the leading n by m block of x, so any extra rows or columns the
				// caller supplies are ignored. The copy is skipped when x has a zero-length
				// dimension, which leaves usrx all zeros.
				for (int kaggr_0 = 0; kaggr_0 < nx_dyn_0; kaggr_0++)
				{
					for (int kaggr_1 = 0; kaggr_1 < m; kaggr_1++)
					{
						// Transposes x: element (row i, column j) lands at usrx[j, i]. With n = 3
						// and m = 2, x[2,1] becomes usrx[1,2], so each variable's n observations
						// are stored together.
						usrx[kaggr_1, kaggr_0] = x[kaggr_0, kaggr_1];
					}
				}
			}

			
			// The helper delegate goes to the native routine next to ucv and has the callback
			// shape the routine calls: t by reference plus two pointer-sized user arguments, which
			// the helper ignores.
			G02HL_UCVH G02HL_UCV_helper = new G02HL_UCVH(ucvh_g02hl_helper_delegate_method);
			// A negative m has already thrown above, so this only fires when 2*m wraps past
			// int.MaxValue for a very large m. It then throws with error number -8000.
			if ( 2 * m < 0 )
			{
				throw new SelteRia( "The expression 2*m evaluates to a negative value", -8000 );
			}

			// This is a double workspace of length 2*m, and it is handed to the native routine as
			// iw.
			double[] iw = new double[2 * m];
			// ifail goes into the native call by reference with the value 1, and the routine's
			// result overwrites it.
			ifail = 1;

			//  Call library function
			if ( System.IntPtr.Size == 4 )
			{
			// A pointer size of 4 selects the 32-bit entry point. There the buffer length comes
			// before ifail, while the 64-bit call below passes ifail first. Keep that order if
			// either signature changes.
			G02HLFT32( ref job, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ucv, G02HL_UCV_helper, ref indm, ref n, ref m, usrx, ref nx_dyn_0, cov, a, wt, theta, ref bl, ref bd, ref maxit, ref nitmon, ref iprint, ref tol, out nit, iw, usrinterrsizes, usedouble1darr, usrinterrbuf, _usrinterrbuflen, ref ifail );
			}
			else
			{
			G02HLFT64( ref job, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ucv, G02HL_UCV_helper, ref indm, ref n, ref m, usrx, ref nx_dyn_0, cov, a, wt, theta, ref bl, ref bd, ref maxit, ref nitmon, ref iprint, ref tol, out nit, iw, usrinterrsizes, usedouble1darr, usrinterrbuf, ref ifail, _usrinterrbuflen );
			}
			// Any nonzero ifail leads to a logged warning. The branches below only decide whether
			// a specific message text goes into it.
			if ( ifail != 0 )
			{
				string suppressedmsg = "";
				//    Extract the C error message
				string cnagerrmsg = "g02hl";
				// The whole 200-byte buffer is decoded, trailing bytes included. Characters
				// outside the token pattern, such as zero bytes and spaces, only separate tokens.
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decodedoutput = encoding.GetString( usrinterrbuf );
				// Splits the text into runs of letters, digits, hyphens, periods and plus signs.
				// Token 1 is then read as the error code and tokens 3 and 4 as the values put into
				// the messages, while tokens 0 and 2 are not used.
				System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(decodedoutput, "[a-zA-Z0-9---.\\+]+");
				int nmatches = collection.Count;
				// ifail -399 gets a fixed licence-key message without any look at the buffer.
				// Every other code needs at least three tokens before a message is built.
				if ( ( ifail == -399 ) )
				{
					suppressedmsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Quantix|Quantix Numerics in the program files menu.\n The Quantix Numerics requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				}

				else if ( nmatches > 2 )
				{
					// Int32.Parse throws FormatException if token 1 is not an integer. That
					// exception reaches the general catch and turns ifail into -9000.
					string cnagerrcode = collection[1].Value;
					Int32 cnagerrorcode = Int32.Parse(cnagerrcode);
					// A message is chosen only when three things agree: the code token, the exact
					// token count and the ifail value. For example, code "99991" with four tokens
					// and ifail 2 reports token 3 as the rejected bd. If no branch matches, the
					// warning still goes out with an empty message line.
					if ( ( cnagerrcode == "99980" && nmatches == 3 && ifail == 6 ) )
					{
						suppressedmsg = string.Format("The sum D3 is zero.");
					}

					else if ( cnagerrcode == "99990" && nmatches == 5 && ifail == 4 )
					{
						// With five tokens, token 3 is the index and token 4 the negative u value
						// that ucv returned.
						suppressedmsg = string.Format("u value returned by ucv < 0.0:\nu({0}) = {1}.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99981" && nmatches == 5 && ifail == 4 )
					{
						suppressedmsg = string.Format("w value returned by ucv < 0.0:\nw({0}) = {1}.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99991" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, bd = {0}.\n Constraint: bd > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99992" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, bl = {0}.\n Constraint: bl > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99993" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, maxit = {0}.\n Constraint: maxit > 0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99994" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99977" && nmatches == 3 && ifail == 6 )
					{
						suppressedmsg = string.Format("The sum D2 is zero.");
					}

					else if ( cnagerrcode == "99995" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, diagonal element {0} of a is 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99978" && nmatches == 3 && ifail == 6 )
					{
						suppressedmsg = string.Format("The sum D1 is zero.");
					}

					else if ( cnagerrcode == "99996" && nmatches == 5 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99979" && nmatches == 4 && ifail == 3 )
					{
						suppressedmsg = string.Format("Column {0} of x has constant value.", collection[3].Value);
					}

					else if ( cnagerrcode == "99997" && nmatches == 5 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, n = {0} and m = {1}.\n Constraint: n >= m.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99989" && nmatches == 3 && ifail == 5 )
					{
						suppressedmsg = string.Format("Iterations to calculate weights failed to converge.");
					}

					else if ( cnagerrcode == "99998" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3].Value);
					}

					else if ( cnagerrcode == "99999" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", collection[3].Value);
					}

				}

				// The warning reports the routine name and the final ifail, after any message
				// rebuilt from the buffer.
				PrintManager.MessageLogger errmsgstr = PrintManager.Warning;
				errmsgstr( "\n  Message \n" + suppressedmsg + "\n    Call to    " + cnagerrmsg + " returned with ifail = " + ifail + "\n" );
			}
			}
			catch ( SelteRia nex )
			{
				// Dimension and overflow failures report their own error number through ifail, and
				// nothing is passed on to the caller as an exception.
				ifail = nex.ErrorNumber;
				string cfname = "g02hl";
				PrintManager.MessageLogger errmsg = PrintManager.Warning;
				errmsg( "\n  Message : " + nex.Message + "\n   Call to   " + cfname + " returned with ifail " + ifail + "\n" );
			}
			catch ( System.Exception ex )
			{
				// Any other exception ends up as ifail -9000. Examples are a null array, a failed
				// Int32.Parse or an error raised during the native call. Only ex.Message reaches
				// the log.
				ifail = -9000;
				string cfname = "g02hl";
				PrintManager.MessageLogger warn = PrintManager.Warning;
				warn( "\n  Message : " + ex.Message + "\n    Call to   " + cfname + " returned with ifail -9000, execution failed. " );
			}
			//END MANUAL CODE
		}

		/// <summary>
		/// Called by the native routine for each t. It forwards t by value to the caller's ucv and
		/// returns its four outputs through the out parameters. The two pointer arguments are
		/// accepted and then ignored.
		/// </summary>
		private static void ucvh_g02hl_helper_delegate_method(G02HL_UCV ucv, ref double t, out double u, out double ud, out double w, out double wd, nint iuser_ptr, nint ruser_ptr)
		{
			//  Forward function call to the user supplied function
			ucv( t, out u, out ud, out w, out wd);
		}

		/// <summary>
		/// Same flow as g02hl, except that ucv returns only u and w, so it uses the two-output
		/// helper below. Among the error texts, zero-sum codes 99980 and 99978 are reported as the
		/// sum of w's and the sum of u's, and there is no 99977 case.
		/// </summary>
		public static void g02hm(G02HM_UCV ucv, int indm, int n, int m, double[,] x, double[] cov, double[] a, double[] wt, double[] theta, double bl, double bd, int maxit, int nitmon, double tol, out int nit, out int ifail)
		{
			//BEGIN MANUAL CODE
			nit = 0;
			ifail = 0;
			try{
			byte[] usrinterrbuf = new byte[200];
			int _usrinterrbuflen = 200;
			int[] usrinterrsizes = new int[1];
			double[] usedouble1darr = new double[1];
			int iprint = 6;
			int job = 1;
			// Validate dimension arguments with respect to the corresponding dimensioned parameters

			// No precondition of the form arr.PtrToArray(i, j)
			int nx_dyn_0 = n;


			// No precondition of the form arr.PtrToArray(i, j)
			if ( x.Length != 0 || m != 1 )
			{
				// Same dimension rule as in g02hl: x must cover n rows and m columns unless it is
				// empty with m equal to 1.
				if ( x.GetLength( 0 ) < nx_dyn_0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				if ( x.GetLength(1) < m )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				if ( nx_dyn_0 < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
				}

				if ( m < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
				}

			}

			//  Permute array x in preparation for call to library routine
			double[,] usrx = new double[m, nx_dyn_0];

			//  No precondition of the form arr.PtrToArray(i, j)
			if ( x.GetLength(0) > 0 && x.GetLength(1) > 0 )
			{
				for (int kaggr_0 = 0; kaggr_0 < nx_dyn_0; kaggr_0++)
				{
					for (int kaggr_1 = 0; kaggr_1 < m; kaggr_1++)
					{
						usrx[kaggr_1, kaggr_0] = x[kaggr_0, kaggr_1];
					}
				}
			}

			
			// Adapts the native callback to a ucv that returns u and w only.
			G02HM_UCVH G02HM_UCV_helper = new G02HM_UCVH(ucvh_g02hm_helper_delegate_method);
			if ( 2 * m < 0 )
			{
				throw new SelteRia( "The expression 2*m evaluates to a negative value", -8000 );
			}

			double[] iw = new double[2 * m];
			ifail = 1;

			//  Call library function
			if ( System.IntPtr.Size == 4 )
			{
			G02HMFT32( ref job, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ucv, G02HM_UCV_helper, ref indm, ref n, ref m, usrx, ref nx_dyn_0, cov, a, wt, theta, ref bl, ref bd, ref maxit, ref nitmon, ref iprint, ref tol, out nit, iw, usrinterrsizes, usedouble1darr, usrinterrbuf, _usrinterrbuflen, ref ifail );
			}
			else
			{
			// In the 64-bit entry point ifail comes before the buffer length, which is the reverse
			// of the 32-bit call above.
			G02HMFT64( ref job, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ucv, G02HM_UCV_helper, ref indm, ref n, ref m, usrx, ref nx_dyn_0, cov, a, wt, theta, ref bl, ref bd, ref maxit, ref nitmon, ref iprint, ref tol, out nit, iw, usrinterrsizes, usedouble1darr, usrinterrbuf, ref ifail, _usrinterrbuflen );
			}
			if ( ifail != 0 )
			{
				string suppressedmsg = "";
				//    Extract the C error message
				string cnagerrmsg = "g02hm";
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decodedoutput = encoding.GetString( usrinterrbuf );
				// Tokens are split the same way as in g02hl: token 1 is the code, and tokens 3 and
				// 4 fill the messages.
				System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(decodedoutput, "[a-zA-Z0-9---.\\+]+");
				int nmatches = collection.Count;
				if ( ( ifail == -399 ) )
				{
					suppressedmsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Quantix|Quantix Numerics in the program files menu.\n The Quantix Numerics requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				}

				else if ( nmatches > 2 )
				{
					string cnagerrcode = collection[1].Value;
					Int32 cnagerrorcode = Int32.Parse(cnagerrcode);
					// As in g02hl, the code, the token count and ifail must all match. For
					// example, "99980" with three tokens and ifail 6 reports a zero sum of w's.
					if ( ( cnagerrcode == "99980" && nmatches == 3 && ifail == 6 ) )
					{
						suppressedmsg = string.Format("Sum of w's (D1) is zero.");
					}

					else if ( cnagerrcode == "99990" && nmatches == 5 && ifail == 4 )
					{
						suppressedmsg = string.Format("u value returned by ucv < 0.0:\nu({0}) = {1}.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99981" && nmatches == 5 && ifail == 4 )
					{
						suppressedmsg = string.Format("w value returned by ucv < 0.0:\nw({0}) = {1}.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99991" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, bd = {0}.\n Constraint: bd > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99992" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, bl = {0}.\n Constraint: bl > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99993" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, maxit = {0}.\n Constraint: maxit > 0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99994" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99995" && nmatches == 4 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, diagonal element {0} of a is 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "99978" && nmatches == 3 && ifail == 6 )
					{
						// For this routine, 99978 means the u sum, whereas g02hl uses the same
						// code for its D1 sum.
						suppressedmsg = string.Format("Sum of u's (D2) is zero.");
					}

					else if ( cnagerrcode == "99996" && nmatches == 5 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99979" && nmatches == 4 && ifail == 3 )
					{
						suppressedmsg = string.Format("Column {0} of x has constant value.", collection[3].Value);
					}

					else if ( cnagerrcode == "99997" && nmatches == 5 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, n = {0} and m = {1}.\n Constraint: n >= m.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "99989" && nmatches == 3 && ifail == 5 )
					{
						suppressedmsg = string.Format("Iterations to calculate weights failed to converge.");
					}

					else if ( cnagerrcode == "99998" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", collection[3].Value);
					}

					else if ( cnagerrcode == "99999" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", collection[3].Value);
					}

				}

				PrintManager.MessageLogger errmsgstr = PrintManager.Warning;
				errmsgstr( "\n  Message \n" + suppressedmsg + "\n    Call to    " + cnagerrmsg + " returned with ifail = " + ifail + "\n" );
			}
			}
			catch ( SelteRia nex )
			{
				// Validation failures thrown before the native call arrive here with their own
				// error numbers.
				ifail = nex.ErrorNumber;
				string cfname = "g02hm";
				PrintManager.MessageLogger errmsg = PrintManager.Warning;
				errmsg( "\n  Message : " + nex.Message + "\n   Call to   " + cfname + " returned with ifail " + ifail + "\n" );
			}
			catch ( System.Exception ex )
			{
				// Null arrays and non-numeric code tokens also end up here, as ifail -9000.
				ifail = -9000;
				string cfname = "g02hm";
				PrintManager.MessageLogger warn = PrintManager.Warning;
				warn( "\n  Message : " + ex.Message + "\n    Call to   " + cfname + " returned with ifail -9000, execution failed. " );
			}
			//END MANUAL CODE
		}

		/// <summary>
		/// Calls ucv(t) and returns u and w. The pointer arguments are accepted only so the
		/// signature matches what the native routine calls.
		/// </summary>
		private static void ucvh_g02hm_helper_delegate_method(G02HM_UCV ucv, ref double t, out double u, out double w, nint iuser_ptr, nint ruser_ptr)
		{
			//  Forward function call to the user supplied function
			ucv( t, out u, out w);
		}

		/// <summary>
		/// Passes dat, levels and the index arrays to the native routine without copying or
		/// transposing them. dat's second dimension is sent as its stride. b's length goes in as
		/// nm, while gamma, b and se receive the results in place. nff, nrf, df, reml and warn come
		/// back as out values.
		/// </summary>
		public static void g02ja(int n, int ncol, double[,] dat, int[] levels, int yvid, int cwid, int nfv, int[] fvid, int fint, int nrv, int[] rvid, int nvpr, int[] vpr, int rint, int svid, double[] gamma, out int nff, out int nrf, out int df, out double reml, double[] b, double[] se, int maxit, double tol, out int warn, out int ifail)
		{

			//BEGIN MANUAL CODE
			nff = nrf = df = warn = 0;
			reml = 0.0;
			ifail = 0;
			try{
			byte[] usrinterrbuf = new byte[200];
			int _usrinterrbuflen = 200;
			// Reading b's length throws NullReferenceException when b is null, so a null b ends
			// with ifail -9000 and no native call.
			int nm = b.GetLength( 0 );
			
			// No precondition of the form arr.PtrToArray(i, j)
			int _nx = 2;

			// Preconditions of the form arr.PtrToArray(i, j)
			int nx_dyn_0 = dat.GetLength( 1 );

			//  Call library function
			ifail = 1;
			// ifail is 1 as it enters the native call. The _nx value of 2 is passed in first and
			// cannot be changed by the caller.
			if ( System.IntPtr.Size == 4 )
			{
			G02JAFT32( PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref _nx, ref n, ref ncol, ref nx_dyn_0, dat, levels, ref yvid, ref cwid, ref nfv, fvid, ref fint, ref nrv, rvid, ref nvpr, vpr, ref rint, ref svid, gamma, out nff, out nrf, out df, out reml, ref nm, b, se, ref maxit, ref tol, out warn, usrinterrbuf, _usrinterrbuflen, ref ifail );
			}
			else
			{
			// Argument order differs from the 32-bit call only in where the buffer length and
			// ifail go.
			G02JAFT64( PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref _nx, ref n, ref ncol, ref nx_dyn_0, dat, levels, ref yvid, ref cwid, ref nfv, fvid, ref fint, ref nrv, rvid, ref nvpr, vpr, ref rint, ref svid, gamma, out nff, out nrf, out df, out reml, ref nm, b, se, ref maxit, ref tol, out warn, usrinterrbuf, ref ifail, _usrinterrbuflen );
			}
			// A failure is logged only from the buffer text. The out values keep whatever the
			// native routine wrote.
			if ( ifail != 0 )
			{
				string suppressedmsg = "";
				//    Extract the C error message
				string cnagerrmsg = "g02ja";
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decodedoutput = encoding.GetString( usrinterrbuf );
				System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(decodedoutput, "[a-zA-Z0-9---.\\+]+");
				int nmatches = collection.Count;
				if ( ( ifail == -399 ) )
				{
					suppressedmsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Quantix|Quantix Numerics in the program files menu.\n The Quantix Numerics requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				}

				else if ( nmatches > 2 )
				{
					// Code tokens here are small numbers, and "-999" is kept whole because the
					// token pattern includes the hyphen.
					string cnagerrcode = collection[1].Value;
					Int32 cnagerrorcode = Int32.Parse(cnagerrcode);
					// Code "21" or "22" with four tokens and ifail 4 reports token 3 as the
					// tolerance or the iteration limit that was not met.
					if ( ( cnagerrcode == "21" && nmatches == 4 && ifail == 4 ) )
					{
						suppressedmsg = string.Format("Routine failed to converge to specified tolerance:\n tol = {0}.", collection[3].Value);
					}

					else if ( cnagerrcode == "22" && nmatches == 4 && ifail == 4 )
					{
						suppressedmsg = string.Format("Routine failed to converge in maxit iterations:\n maxit = {0}.", collection[3].Value);
					}

					else if ( cnagerrcode == "-999" && nmatches == 3 && ifail == -999 )
					{
						// Reached only when the code token is "-999", ifail is -999 and there are
						// exactly three tokens.
						suppressedmsg = string.Format("Dynamic memory allocation failed.");
					}

				}
				// The routine name and ifail are logged even when no message text matched.
				PrintManager.MessageLogger errmsgstr = PrintManager.Warning;
				errmsgstr( "\n  Message \n" + suppressedmsg + "\n    Call to    " + cnagerrmsg + " returned with ifail = " + ifail + "\n" );
			}
			}
			catch ( SelteRia nex )
			{
				// This routine throws no validation exceptions of its own, so this catch is
				// reached only if other code called inside the try throws a SelteRia.
				ifail = nex.ErrorNumber;
				string cfname = "g02ja";
				PrintManager.MessageLogger errmsg = PrintManager.Warning;
				errmsg( "\n  Message : " + nex.Message + "\n   Call to   " + cfname + " returned with ifail " + ifail + "\n" );
			}
			catch ( System.Exception ex )
			{
				// This log delegate is named warnlog because warn is already taken by the out
				// parameter.
				ifail = -9000;
				string cfname = "g02ja";
				PrintManager.MessageLogger warnlog = PrintManager.Warning;
				warnlog( "\n  Message : " + ex.Message + "\n    Call to   " + cfname + " returned with ifail -9000, execution failed. " );
			}
			//END MANUAL CODE
		}

		/// <summary>
		/// Has the same inputs and flow as g02ja. It calls a different native routine and returns
		/// ml in place of reml.
		/// </summary>
		public static void g02jb(int n, int ncol, double[,] dat, int[] levels, int yvid, int cwid, int nfv, int[] fvid, int fint, int nrv, int[] rvid, int nvpr, int[] vpr, int rint, int svid, double[] gamma, out int nff, out int nrf, out int df, out double ml, double[] b, double[] se, int maxit, double tol, out int warn, out int ifail)
		{
			//BEGIN MANUAL CODE
			nff = nrf = df = warn = 0;
			ml = 0.0;
			ifail = 0;
			try{
			byte[] usrinterrbuf = new byte[200];
			int _usrinterrbuflen = 200;
			// nm comes from b's length and is passed so the native routine knows how much room b
			// has. A null b leads to ifail -9000.
			int nm = b.GetLength( 0 );
			
			// No precondition of the form arr.PtrToArray(i, j)
			int _nx = 2;

			// Preconditions of the form arr.PtrToArray(i, j)
			int nx_dyn_0 = dat.GetLength( 1 );

			//  Call library function
			ifail = 1;
			// _nx is again 2 and dat goes to the native routine untransposed, with its second
			// dimension passed as the stride.
			if ( System.IntPtr.Size == 4 )
			{
			G02JBFT32( PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref _nx, ref n, ref ncol, ref nx_dyn_0, dat, levels, ref yvid, ref cwid, ref nfv, fvid, ref fint, ref nrv, rvid, ref nvpr, vpr, ref rint, ref svid, gamma, out nff, out nrf, out df, out ml, ref nm, b, se, ref maxit, ref tol, out warn, usrinterrbuf, _usrinterrbuflen, ref ifail );
			}
			else
			{
			G02JBFT64( PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref _nx, ref n, ref ncol, ref nx_dyn_0, dat, levels, ref yvid, ref cwid, ref nfv, fvid, ref fint, ref nrv, rvid, ref nvpr, vpr, ref rint, ref svid, gamma, out nff, out nrf, out df, out ml, ref nm, b, se, ref maxit, ref tol, out warn, usrinterrbuf, ref ifail, _usrinterrbuflen );
			}
			if ( ifail != 0 )
			{
				string suppressedmsg = "";
				//    Extract the C error message
				string cnagerrmsg = "g02jb";
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decodedoutput = encoding.GetString( usrinterrbuf );
				System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(decodedoutput, "[a-zA-Z0-9---.\\+]+");
				int nmatches = collection.Count;
				if ( ( ifail == -399 ) )
				{
					suppressedmsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Quantix|Quantix Numerics in the program files menu.\n The Quantix Numerics requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				}

				else if ( nmatches > 2 )
				{
					// The recognised codes are the same as in g02ja: "21" and "22" with four
					// tokens, and "-999" with three.
					string cnagerrcode = collection[1].Value;
					Int32 cnagerrorcode = Int32.Parse(cnagerrcode);
					if ( ( cnagerrcode == "21" && nmatches == 4 && ifail == 4 ) )
					{
						suppressedmsg = string.Format("Routine failed to converge to specified tolerance:\n tol = {0}.", collection[3].Value);
					}

					else if ( cnagerrcode == "22" && nmatches == 4 && ifail == 4 )
					{
						suppressedmsg = string.Format("Routine failed to converge in maxit iterations:\n maxit = {0}.", collection[3].Value);
					}

					else if ( cnagerrcode == "-999" && nmatches == 3 && ifail == -999 )
					{
						suppressedmsg = string.Format("Dynamic memory allocation failed.");
					}

				}

				// ifail is logged whether or not a specific message was found.
				PrintManager.MessageLogger errmsgstr = PrintManager.Warning;
				errmsgstr( "\n  Message \n" + suppressedmsg + "\n    Call to    " + cnagerrmsg + " returned with ifail = " + ifail + "\n" );
			}
			}
			catch ( SelteRia nex )
			{
				// As in g02ja, any SelteRia here comes from other code called inside the try.
				ifail = nex.ErrorNumber;
				string cfname = "g02jb";
				PrintManager.MessageLogger errmsg = PrintManager.Warning;
				errmsg( "\n  Message : " + nex.Message + "\n   Call to   " + cfname + " returned with ifail " + ifail + "\n" );
			}
			catch ( System.Exception ex )
			{
				// General exceptions, such as a null array, end up as ifail -9000.
				ifail = -9000;
				string cfname = "g02jb";
				PrintManager.MessageLogger warnlog = PrintManager.Warning;
				warnlog( "\n  Message : " + ex.Message + "\n    Call to   " + cfname + " returned with ifail -9000, execution failed. " );
			}
			//END MANUAL CODE
		}

		/// <summary>
		/// x is validated and transposed like the x in g02hl, while y, isx and the result arrays b,
		/// vif, res and perr are passed as given. h and niter are by reference, so the native
		/// routine can update them in place. nep, rss and df come back as out values.
		/// </summary>
		public static void g02ka(int n, int m, double[,] x, int[] isx, int ip, double tau, double[] y, ref double h, int opt, ref int niter, double tol, out double nep, int orig, double[] b, double[] vif, double[] res, out double rss, out int df, int optloo, double[] perr, out int ifail)
		{
			//BEGIN MANUAL CODE
			nep = rss = 0.0;
			df = 0;
			ifail = 0;
			// nep, rss, df and ifail are set before anything can throw, so the caller always sees
			// defined values.
			try{
			byte[] usrinterrbuf = new byte[200];
			int _usrinterrbuflen = 200;
			// Preconditions of the form arr.PtrToArray(i, j)
			int _nx = 1;

			// Preconditions of the form arr.PtrToArray(i, j)
			int nx_dyn_0 = n;

			// No precondition of the form arr.PtrToArray(i, j)
			if ( x.Length != 0 || m != 1 )
			{
				// The checks run unless x is empty and m is 1. x needs at least n rows and m
				// columns, and negative n or m throws.
				if ( x.GetLength( 0 ) < nx_dyn_0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				if ( x.GetLength(1) < m )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
				}

				if ( nx_dyn_0 < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
				}

				if ( m < 0 )
				{
					throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
				}

			}

			//  Permute array x in preparation for call to library routine
			double[,] usrx = new double[m, nx_dyn_0];

			//  No precondition of the form arr.PtrToArray(i, j)
			if ( x.GetLength(0) > 0 && x.GetLength(1) > 0 )
			{
				// Builds usrx[m, n] from the leading n by m block of x. This routine gets no
				// workspace array or callback, so the native call follows straight after.
				for (int kaggr_0 = 0; kaggr_0 < nx_dyn_0; kaggr_0++)
				{
					for (int kaggr_1 = 0; kaggr_1 < m; kaggr_1++)
					{
						usrx[kaggr_1, kaggr_0] = x[kaggr_0, kaggr_1];
					}
				}
			}

			//  Call library function
			ifail = 1;
			// _nx here is 1, not the 2 used by g02ja and g02jb. ifail enters the call with the
			// value 1.
			if ( System.IntPtr.Size == 4 )
			{
			G02KAFT32( ref _nx, ref n, ref m, usrx, ref nx_dyn_0, isx, ref ip, ref tau, y, ref h, ref opt, ref niter, ref tol, out nep, ref orig, b, vif, res, out rss, out df, ref optloo, perr, usrinterrbuf, _usrinterrbuflen, ref ifail );
			}
			else
			{
			// The 64-bit entry point again takes ifail before the buffer length.
			G02KAFT64( ref _nx, ref n, ref m, usrx, ref nx_dyn_0, isx, ref ip, ref tau, y, ref h, ref opt, ref niter, ref tol, out nep, ref orig, b, vif, res, out rss, out df, ref optloo, perr, usrinterrbuf, ref ifail, _usrinterrbuflen );
			}
			// Any nonzero ifail is logged, including the -1 case below.
			if ( ifail != 0 )
			{
				string suppressedmsg = "";
				//    Extract the C error message
				string cnagerrmsg = "g02ka";
				System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
				string decodedoutput = encoding.GetString( usrinterrbuf );
				System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(decodedoutput, "[a-zA-Z0-9---.\\+]+");
				int nmatches = collection.Count;
				if ( ( ifail == -399 ) )
				{
					suppressedmsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Quantix|Quantix Numerics in the program files menu.\n The Quantix Numerics requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				}

				else if ( nmatches > 2 )
				{
					string cnagerrcode = collection[1].Value;
					Int32 cnagerrorcode = Int32.Parse(cnagerrcode);
					// Each branch ties a code token to a token count and an ifail value. For
					// example, "103" with five tokens and ifail 2 reports token 3 as ip and token
					// 4 as m.
					if ( ( cnagerrcode == "99" && nmatches == 4 && ifail == 1 ) )
					{
						suppressedmsg = string.Format("On entry, n = {0}.\n Constraint: n > 1.", collection[3].Value);
					}

					else if ( cnagerrcode == "101" && nmatches == 5 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, m = {0} and n = {1}.\n Constraint: m <= n.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "102" && nmatches == 5 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, first dimension of array x = {0}; n = {1}.\n Constraint: first dimension of array x >= n.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "103" && nmatches == 5 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, ip = {0}; m = {1}.\n Constraint: 1 <= ip <= m.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "104" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, tau = {0}.\n Constraint: tau >= 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "105" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, opt = {0}.\n Constraint: opt = 1 , 2 , 3 , 4.", collection[3].Value);
					}

					else if ( cnagerrcode == "106" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, h = {0}.\n Constraint: h > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "107" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, optloo = {0}.\n Constraint: optloo = 1 , 2.", collection[3].Value);
					}

					else if ( cnagerrcode == "108" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", collection[3].Value);
					}

					else if ( cnagerrcode == "109" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, niter = {0}.\n Constraint: niter >= 1.", collection[3].Value);
					}

					else if ( cnagerrcode == "110" && nmatches == 4 && ifail == 1 )
					{
						suppressedmsg = string.Format("On entry, orig = {0}.\n Constraint: orig = 1 , 2.", collection[3].Value);
					}

					else if ( cnagerrcode == "111" && nmatches == 5 && ifail == 2 )
					{
						suppressedmsg = string.Format("On entry, isx[({0})-1] = {1}.\n Constraint: isx[(j)-1] = 0 , 1.", collection[3].Value, collection[4].Value);
					}

					else if ( cnagerrcode == "112" && nmatches == 4 && ifail == 2 )
					{
						// Four tokens means only ip is reported, without the sum of isx.
						suppressedmsg = string.Format("On entry, ip = {0}.\n Constraint: sum( isx) = ip.", collection[3].Value);
					}

					else if ( cnagerrcode == "113" && nmatches == 3 && ifail == -1 )
					{
						// This is the only branch here with a negative ifail other than -999. It
						// still goes out as a warning.
						suppressedmsg = string.Format("Maximum number of iterations used.");
					}

					else if ( cnagerrcode == "114" && nmatches == 3 && ifail == 3 )
					{
						suppressedmsg = string.Format("SVD failed to converge.");
					}

					else if ( nmatches == 3 && ifail == -999 )
					{
						// Unlike the other branches, this one does not check the code token. Three
						// tokens and ifail -999 are enough.
						suppressedmsg = string.Format("Dynamic memory allocation failed.");
					}

				}

				// The warning is sent with the routine name and ifail even if no case matched.
				PrintManager.MessageLogger errmsgstr = PrintManager.Warning;
				errmsgstr( "\n  Message \n" + suppressedmsg + "\n    Call to    " + cnagerrmsg + " returned with ifail = " + ifail + "\n" );
			}
			}
			catch ( SelteRia nex )
			{
				// Dimension failures from the checks above arrive here, and their error number
				// becomes ifail.
				ifail = nex.ErrorNumber;
				string cfname = "g02ka";
				PrintManager.MessageLogger errmsg = PrintManager.Warning;
				errmsg( "\n  Message : " + nex.Message + "\n   Call to   " + cfname + " returned with ifail " + ifail + "\n" );
			}
			catch ( System.Exception ex )
			{
				// A null array, a failed code parse or any other exception sets ifail to -9000 and
				// logs ex.Message.
				ifail = -9000;
				string cfname = "g02ka";
				PrintManager.MessageLogger warn = PrintManager.Warning;
				warn( "\n  Message : " + ex.Message + "\n    Call to   " + cfname + " returned with ifail -9000, execution failed. " );
			}
			//END MANUAL CODE
		}
	}
}
