using System.Text;
using System.Text.RegularExpressions;
using System;
namespace TalteRia
{
	public static partial class G01
	{
		/// <summary>
		/// <b>g01gd</b> returns the lower or upper tail probability for the noncentral F-distribution with given degrees of freedom and noncentrality parameter.
		/// </summary>
		/// <param name="f">
		/// the argument <i>x</i> for which the tail probability is to be computed.
		/// </param>
		/// <param name="df1">
		/// the degrees of freedom of the numerator of the F statistic.
		/// </param>
		/// <param name="df2">
		/// the degrees of freedom of the denominator of the F statistic.
		/// </param>
		/// <param name="rlamda">
		/// the noncentrality parameter of the F statistic.
		/// </param>
		/// <param name="tol">
		/// the relative accuracy required by you in the results. If S is the computed probability, then it is computed to a relative accuracy tol unless S is very close to one, where 1-S repeats the error analysis.
		/// </param>
		/// <param name="maxit">
		/// the maximum number of iterations to be used when calculating S.  Set <c>maxit</c> = 300 unless experience shows otherwise.
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01gd( double f, double df1, double df2, double rlamda, double tol, int maxit, out int ifail)
		{
			double g01gd = default(double);
			ifail = 0;
			try
			{
				// The native routine writes its error text into this 200-byte buffer, and lfail
				// passes that capacity along with it.
				byte[] fail = new byte[200];
				int lfail = 200;
				// ifail is set to 1 before the call; the value passed in is what the native
				// routine reads, and it is replaced by its result.
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01gd = G01GDFT32(ref f, ref df1, ref df2, ref rlamda, ref tol, ref maxit, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					g01gd = G01GDFT64(ref f, ref df1, ref df2, ref rlamda, ref tol, ref maxit, fail, ref ifail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01gd";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					// The message buffer is split into tokens of letters, digits, '-', '.' and
					// '+'. Token 1 holds the numeric code that selects the message, and token 3
					// onward hold the values put into it. A code is only trusted when the token
					// count and ifail both match, so a pattern with the wrong count falls through
					// with an empty message.
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					// -399 is handled apart from the token checks because it can arrive with too
					// few tokens to pass failcount > 2.
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							// int.Parse throws if token 1 is not numeric; the general catch below
							// then sets ifail to -9000 and the native ifail is lost.
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "99996" && failcount == 4 && ifail == 2)
							{
								failmessage = String.Format("The solution has failed to converge in {0} iterations.\nConsider increasing maxit or tol.", failcollection[3].Value);
							}
							else if (nonzeroind == "99994" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 1.", failcollection[3].Value);
							}
							else if (nonzeroind == "99993" && failcount == 3 && ifail == 3)
							{
								failmessage = String.Format("The required probability cannot be computed accurately.\nThis may happen if the result would be very close to zero or one.\nAlternatively the values of df1 and f may be too large.\nIn the latter case you could try using a normal approximation, see\n the method documentation .");
							}
							else if (nonzeroind == "99992" && failcount == 3 && ifail == 4)
							{
								failmessage = String.Format("The required accuracy was not achieved when calculating the initial value\nof the central F or NagMaths.Power( chi ,2) probability.\nYou should try a larger value of tol.\nIf the NagMaths.Power( chi ,2) approximation is being used then G01GD returns zero\notherwise the value returned should be an approximation to\nthe correct value.");
							}
							else if (nonzeroind == "99995" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, df1 = {0}.\n Constraint: 0.0 < df1 <= NagMaths.Power(10,6).", failcollection[3].Value);
							}
							else if (nonzeroind == "99991" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, rlamda = {0}.\n Constraint: 0.0 <= rlamda <= ( - 2.0)*log(U), where U is the safe range\nparameter as defined by the method x02amf.", failcollection[3].Value);
							}
							else if (nonzeroind == "99998" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, f = {0}.\n Constraint: f > 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, df1 = {0}.\n Constraint: df1 > 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "89999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, df2 = {0}.\n Constraint: df2 > 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99997" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, rlamda = {0}.\n Constraint: 0.0 <= rlamda <= ( - 2.0)*log(U), where U is the safe range\nparameter as defined by the method x02amf.", failcollection[3].Value);
							}
							else if (failcount == 3 && ifail == -999)
							{
								failmessage = String.Format("Dynamic memory allocation failed.");
							}
						}
					}
					// The warning is always logged when ifail is nonzero, even when no pattern
					// matched and failmessage is empty.
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (Exception ex)
			{
				// Any managed exception, such as a failed native load or a parse error, is
				// reported as -9000, and the default return value of 0 is returned.
				ifail = -9000;
				string methodname = "g01gd";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
			// When the call fails, this is whatever the native routine returned; when an exception
			// was caught, it is 0.
			return g01gd;
		}
		/// <summary>
		/// <b>g01ge</b> returns the lower or upper tail probability for the noncentral beta distribution.
		/// </summary>
		/// <param name="x">
		/// the argument <i>x</i> for which the tail probability is to be computed.
		/// </param>
		/// <param name="a">
		/// the first shape parameter of the beta distribution ().
		/// </param>
		/// <param name="b">
		/// the second shape parameter of the beta distribution ().
		/// </param>
		/// <param name="rlamda">
		/// the noncentrality parameter of the beta distribution.
		/// </param>
		/// <param name="tol">
		/// the relative accuracy required by you in the results. If P is the required probability, then it is computed to a relative accuracy tol unless P is very close to one, where 1-P repeats the error analysis.
		/// </param>
		/// <param name="maxit">
		/// the maximum number of iterations to be used when calculating P.  Set <c>maxit</c> = 300 unless experience shows otherwise.
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01ge(double x, double a, double b, double rlamda, double tol, int maxit, out int ifail)
		{
			double g01ge = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01ge = G01GEFT32(ref x, ref a, ref b, ref rlamda, ref tol, ref maxit, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					g01ge = G01GEFT64(ref x, ref a, ref b, ref rlamda, ref tol, ref maxit, fail, ref ifail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01ge";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "99999" && failcount == 4 && ifail == 2)
							{
								failmessage = String.Format("The solution has failed to converge in {0} iterations.\nConsider increasing maxit or tol.", failcollection[3].Value);
							}
							else if (nonzeroind == "99992" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 1.", failcollection[3].Value);
							}
							else if (nonzeroind == "99994" && failcount == 3 && ifail == 4)
							{
								failmessage = String.Format("The required accuracy was not achieved when calculating the initial value\nof the beta distribution. You should try a larger value of tol.\nThe returned value will be an approximation to the correct value.");
							}
							else if (nonzeroind == "99995" && failcount == 3 && ifail == 3)
							{
								failmessage = String.Format("The probability is too close to 0.0 or 1.0 for the algorithm to be able to\ncalculate the required probability.\nG01GE will return 0.0 or 1.0 as appropriate.\nThis should be a reasonable approximation.");
							}
							else if (nonzeroind == "99993" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, a = {0}.\n Constraint: 0.0 < a <= NagMaths.Power(10,6).", failcollection[3].Value);
							}
							else if (nonzeroind == "99996" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, x = {0}.\n Constraint: 0.0 <= x <= 1.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99997" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, rlamda = {0}.\n Constraint: 0.0 <= rlamda <= ( - 2.0)log(U), where U is the safe range parameter\nas defined by the method x02amf.", failcollection[3].Value);
							}
							else if (nonzeroind == "99998" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, a = {0}.\n Constraint: 0.0 < a <= NagMaths.Power(10,6).", failcollection[3].Value);
							}
							else if (nonzeroind == "89993" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, b = {0}.\n Constraint: 0.0 < b <= NagMaths.Power(10,6).", failcollection[3].Value);
							}
							else if (nonzeroind == "89998" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, b = {0}.\n Constraint: 0.0 < b <= NagMaths.Power(10,6).", failcollection[3].Value);
							}
							else if (failcount == 3 && ifail == -999)
							{
								failmessage = String.Format("Dynamic memory allocation failed.");
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01ge";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
			return g01ge;
		}
		/// <summary>
		/// <b>g01ha</b> computes the lower tail probability for a standard bivariate Normal distribution.
		/// </summary>
		/// <param name="x">
		/// a point along  -axis; <c>x</c> defines one limit for the required probability e.g., 
		/// NagMaths.Power(P,P)  for NagMaths.Power(P,T). 
		/// </param>
		/// <param name="y">
		/// a point along  -axis; <c>y</c> defines one limit for the required probability e.g., 
		/// NagMaths.Power(P,P)  for NagMaths.Power(P,T). 
		/// </param>
		/// <param name="rho">
		/// the correlation coefficient .
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01ha(double x, double y, double rho, out int ifail)
		{
			double g01ha = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01ha = G01HAFT32(ref x, ref y, ref rho, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					g01ha = G01HAFT64(ref x, ref y, ref rho, fail, ref ifail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01ha";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "89999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, rho = {0}.\n Constraint: rho <= 1.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, rho = {0}.\n Constraint: rho >= ( - 1.0).", failcollection[3].Value);
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01ha";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
			return g01ha;
		}
		/// <summary>
		/// <b>g01hb</b> computes the lower tail probability for a multivariate Normal distribution.
		/// </summary>
		/// <param name="tail">
		/// the term <c>l</c> is used to compute lower tail probabilities whereas the term <c>u</c> is used to compute upper tail probabilities.
		/// </param>
		/// <param name="n">
		/// the dimension of the probability required.
		/// </param>
		/// <param name="a">
		/// the lower limit for the computation of the required probability. <c>a</c>  should be set to negative infinity, see nag_machine_precision (x02ajc),  if <c> == 1</c> is to be used as <i>tail</i>, but if <c> == 0</c> is to be used as <i>tail</i>, then the  elements of <c>a</c> need not be set.
		/// </param>
		/// <param name="b">
		/// the upper limit for the computation of the required probability.  The elements of <c>b</c> must be set to positive infinity, see nag_machine_precision (x02ajc), if  <c> == 0</c> is to be used as <i>tail</i>, but if  <c> == 1</c> is to be used as <i>tail</i>, then the elements of <c>b</c> need not be set.
		/// </param>
		/// <param name="xmu">
		/// the mean  of the multivariate Normal distribution. If  <c>xmu</c> is set to <c></c>, then a null pointer must be supplied for <c>sig</c>.
		/// </param>
		/// <param name="sig">
		/// the variance-covariance matrix .
		/// </param>
		/// <param name="tol">
		/// a guide to the accuracy of the result, more specifically, is an absolute tolerance for the result. Choose <c>tol</c> in the range 0.0002 to 0.1.
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01hb(string tail, int n, double[] a, double[] b, double[] xmu, double[,] sig, double tol, out int ifail)
		{
			double g01hb = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				// Only the first character of tail is sent, upper-cased; an empty string becomes a
				// single space so a one-byte buffer can still be passed.
				if (tail.Length == 0)
				{
					tail = " ";
				}
				else
				{
					tail = tail.Substring(0, 1).ToUpper();
				}
				int lt = 1;
				byte[] tmp_tail = new byte[1];
				byte[] tail_temp = MelraFen.GetByteArrayFromString(tail, 1, tmp_tail);
				int ldsig = n;
				int ltail = 1;
				// These checks raise SelteRia with -4000 before any native call, so a short
				// sig is reported through ifail instead of being read out of range.
				if (sig.Length != 0 || n != 1)
				{
					if (sig.GetLength(0) < (ldsig))
					{
						throw new SelteRia("Invalid dimension for array sig : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (sig.GetLength(1) < n)
					{
						throw new SelteRia("Invalid dimension for array sig : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if ((ldsig) < 0)
					{
						throw new SelteRia("Invalid dimension for array sig : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (n < 0)
					{
						throw new SelteRia("Invalid dimension for array sig : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// The native routine reads sig in column-major order, so the copy below transposes
				// it: sig[i, j] lands in _sig[j, i]. With n = 2, sig[0, 1] becomes _sig[1, 0], and
				// leaving out this step would hand the routine the transpose of the covariance
				// matrix.
				double[,] _sig = new double[n, ldsig];
				// An empty sig skips the copy and leaves _sig all zeros; the dimension checks
				// above are bypassed only when sig is empty and n is 1.
				if (sig.GetLength(0) > 0 && sig.GetLength(1) > 0)
				{
					for (int i = 0; i < (ldsig); i++)
					{
						for (int j = 0; j < n; j++)
						{
							_sig[j, i] = sig[i, j];
						}
					}
				}
				int lkrs = 1;
				double[] krs = new double[lkrs];
				int jinf = 1;
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					G01HBFT32(ref lt, ref jinf, tail_temp, ltail, ref n, a, b, xmu, _sig, ref ldsig, ref tol, krs, ref lkrs, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					// On 64-bit the hidden string length ltail comes after ifail and before lfail,
					// unlike the 32-bit order.
					G01HBFT64(ref lt, ref jinf, tail_temp, ref n, a, b, xmu, _sig, ref ldsig, ref tol, krs, ref lkrs, fail, ref ifail, ltail, lfail);
				}
				// The first call, with jinf = 1, only reports the workspace length it needs in
				// krs[0]; krs is then reallocated to that size and the call is repeated with jinf
				// = 0 to do the real work. Skipping the first pass would leave krs at one element.
				lkrs = (int)krs[0];
				krs = new double[lkrs];
				jinf = 0;
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01hb = G01HBFT32(ref lt, ref jinf, tail_temp, ltail, ref n, a, b, xmu, _sig, ref ldsig, ref tol, krs, ref lkrs, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					g01hb = G01HBFT64(ref lt, ref jinf, tail_temp, ref n, a, b, xmu, _sig, ref ldsig, ref tol, krs, ref lkrs, fail, ref ifail, ltail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01hb";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "99990" && failcount == 4 && ifail == 5)
							{
								failmessage = String.Format("Accuracy requested by tol is too strict: tol = {0}.", failcollection[3].Value);
							}
							else if (nonzeroind == "99991" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, lwk = {0}.\n Constraint: lwk >= 4* n.", failcollection[3].Value);
							}
							else if (nonzeroind == "99992" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, n = {0}.\n Constraint: 1 <= n <= 10.", failcollection[3].Value);
							}
							else if (nonzeroind == "99999" && failcount == 5 && ifail == 1)
							{
								failmessage = String.Format("On entry, maxpts = {0} and n = {1}.\n Constraint: if n >= 3, maxpts >= 4* n.", failcollection[3].Value, failcollection[4].Value);
							}
							else if (nonzeroind == "99993" && failcount == 5 && ifail == 2)
							{
								failmessage = String.Format("On entry, the {0}{1} value in b is\nless than or equal to the corresponding value in a.", failcollection[3].Value, failcollection[4].Value);
							}
							else if (nonzeroind == "99994" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, tail is not valid: tail = '{0}'.", failcollection[3].Value);
							}
							else if (nonzeroind == "99995" && failcount == 4 && ifail == 4)
							{
								failmessage = String.Format("Full accuracy not achieved, relative accuracy = {0}.", failcollection[3].Value);
							}
							else if (nonzeroind == "99996" && failcount == 3 && ifail == 3)
							{
								failmessage = String.Format("On entry, sig is not positive definite.");
							}
							else if (nonzeroind == "99997" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99998" && failcount == 5 && ifail == 1)
							{
								failmessage = String.Format("On entry, first dimension of array sig = {0} and n = {1}.\n Constraint: first dimension of array sig >= n.", failcollection[3].Value, failcollection[4].Value);
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (SelteRia ex)
			{
				// Argument and dimension errors raised in managed code keep their own code, -4000
				// or -8000, in ifail.
				ifail = ex.ErrorNumber;
				string methodname = "g01hb";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n   Call to   " + methodname
					+ " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01hb";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
			return g01hb;
		}
		/// <summary>
		/// <b>g01jc</b> computes upper and lower tail probabilities of the generalized chi-square distribution together with its probability density function.
		/// </summary>
		/// <param name="a">
		/// the coefficients , for .
		/// </param>
		/// <param name="mult">
		/// the values , .
		/// </param>
		/// <param name="rlamda">
		/// the noncentrality parameters , for .
		/// </param>
		/// <param name="n">
		/// the length of arrays <c>a</c>, <c>mult</c> and <c>rlamda</c>. Constraint: <c>n</c> >= 1.
		/// </param>
		/// <param name="c">
		/// the point at which the tails of the distribution are to be evaluated.
		/// </param>
		/// <param name="p">
		/// the computed tail probability.
		/// </param>
		/// <param name="pdf">
		/// the value of the probability density function of the distribution at <c>c</c>;  <c>pdf</c> = 0.0  if there is any doubt as to its accuracy.
		/// </param>
		/// <param name="tol">
		/// the relative accuracy required with which the tail probabilities are to be returned and also the absolute accuracy of the returned value of <c>pdf</c>.
		/// </param>
		/// <param name="maxit">
		/// the maximum number of iterations to be used in practice (see <c>tol</c>).
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		public static void g01jc(double[] a, int[] mult, double[] rlamda, int n, double c, out double p, out double pdf, double tol, int maxit, out int ifail)
		{
			p = default(double);
			
			pdf = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				// The workspace holds n + 2 * maxit doubles. With n = 3 and maxit = 300 that is
				// 603 doubles. A negative total is rejected here with -8000 instead of letting the
				// allocation throw.
				if (n + 2 * maxit < 0)
				{
					throw new SelteRia(string.Format("The expression n + 2*maxit evaluates to a negative value"), -8000);
				}
				double[] rcomm = new double[n + 2 * maxit];
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					G01JCFT32(a, mult, rlamda, ref n, ref c, out p, out pdf, ref tol, ref maxit, rcomm, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					G01JCFT64(a, mult, rlamda, ref n, ref c, out p, out pdf, ref tol, ref maxit, rcomm, fail, ref ifail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01jc";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "99991" && failcount == 3 && ifail == 3)
							{
								failmessage = String.Format("The central Chi square has failed to converge.");
							}
							else if (nonzeroind == "99992" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 1.", failcollection[3].Value);
							}
							else if (nonzeroind == "99993" && failcount == 3 && ifail == 5)
							{
								failmessage = String.Format("Calculated probability at boundary.");
							}
							else if (nonzeroind == "99994" && failcount == 4 && ifail == 4)
							{
								failmessage = String.Format("The required accuracy could not be met in {0} iterations.", failcollection[3].Value);
							}
							else if (nonzeroind == "99995" && failcount == 5 && ifail == 2)
							{
								failmessage = String.Format("On entry, rlamda has an < 0.0:\n rlamda[({0})-1] = {1}.", failcollection[3].Value, failcollection[4].Value);
							}
							else if (nonzeroind == "99996" && failcount == 5 && ifail == 2)
							{
								failmessage = String.Format("On entry, mult has an < 1:\n mult[({0})-1] = {1}.", failcollection[3].Value, failcollection[4].Value);
							}
							else if (nonzeroind == "99997" && failcount == 5 && ifail == 2)
							{
								failmessage = String.Format("On entry, a has an <= 0.0:\n a[({0})-1] = {1}.", failcollection[3].Value, failcollection[4].Value);
							}
							else if (nonzeroind == "99998" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, c = {0}.\n Constraint: c >= 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", failcollection[3].Value);
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (SelteRia ex)
			{
				ifail = ex.ErrorNumber;
				string methodname = "g01jc";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n   Call to   " + methodname
					+ " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01jc";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>
		/// <b>g01jd</b> computes upper and lower tail probabilities of the linear combination of independent central non-negative χ² random variables.
		/// </summary>
		/// <param name="method">
		/// if  <c> == 'S'</c>  the Saddlepoint Approximation attributable to  is used.
		/// 
		/// If  <c> &lt;&gt; 'S'</c> the Modified Edgeworth Expansion described in  is used.
		/// </param>
		/// <param name="n">
		/// the number of distinct values of  in the sum.  Constraint: <c>n</c> >= 1.
		/// </param>
		/// <param name="rlam">
		/// the distinct values of , for .
		/// </param>
		/// <param name="d">
		/// the parameter .  <c>d</c> = 0.0 is allowed only when the Saddlepoint method is used..  Constraints:
		/// if <c> == 'S'</c>, <c>d</c> >= 0.0;
		/// otherwise <c>d</c> &gt; 0.0.
		/// </param>
		/// <param name="c">
		/// the point at which the tails of the distribution are to be evaluated.
		/// </param>
		/// <param name="prob">
		/// the computed tail probability.
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see _sect_return_value_and_ifail.
		/// </param>
		public static void g01jd(string method, int n, double[] rlam, double d, double c, out double prob, out int ifail)
		{
			prob = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				// As with tail in g01hb, only the first character of method is sent, upper-cased,
				// and an empty string becomes a space.
				if (method.Length == 0)
				{
					method = " ";
				}
				else
				{
					method = method.Substring(0, 1).ToUpper();
				}
				byte[] tmp_method = new byte[1];
				byte[] method_temp = MelraFen.GetByteArrayFromString(method, 1, tmp_method);
				int lmethod = 1;
				if (n + 1 < 0)
				{
					throw new SelteRia(string.Format("The expression n + 1 evaluates to a negative value"), -8000);
				}
				// e is native workspace of n + 1 doubles; a negative length is rejected first with
				// -8000.
				double[] e = new double[n + 1];
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					G01JDFT32(method_temp, lmethod, ref n, rlam, ref d, ref c, out prob, e, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					// On 64-bit the method length lmethod comes after ifail, just before lfail.
					G01JDFT64(method_temp, ref n, rlam, ref d, ref c, out prob, e, fail, ref ifail, lmethod, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01jd";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							if (nonzeroind == "99996" && failcount == 3 && ifail == 2)
							{
								failmessage = String.Format("On entry, all values of rlam = d.");
							}
							else if (nonzeroind == "99997" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, method is an invalid character: method = '{0}'.", failcollection[3].Value);
							}
							else if (nonzeroind == "99998" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, d = {0}.\n Constraint: d >= 0.0.", failcollection[3].Value);
							}
							else if (nonzeroind == "99999" && failcount == 4 && ifail == 1)
							{
								failmessage = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", failcollection[3].Value);
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (SelteRia ex)
			{
				ifail = ex.ErrorNumber;
				string methodname = "g01jd";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n   Call to   " + methodname
					+ " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01jd";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>
		/// <b>g01mb</b> returns the value of the logarithm of the gamma function (for positive arguments only).
		/// </summary>
		/// <param name="x">
		/// the argument <i>x</i> at which the logarithm of the gamma function is to be evaluated.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01mb(double x)
		{
			double g01mb = default(double);
			// No ifail is exposed here: a failure is only logged, and the caller gets 0.
			try
			{
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01mb = G01MBFT32(ref x);
				}
				else
				{  //64 bit hardware
					g01mb = G01MBFT64(ref x);
				}
			}
			catch (Exception ex)
			{
				string methodname = "g01mb";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ ", execution failed. ");
			}
			return g01mb;
			
		}
		/// <summary>
		/// <b>g01mt</b> returns the value of the Student's  t-distribution function related to a given input argument.
		/// </summary>
		/// <param name="x">
		/// the argument  for which the Student's distribution function is to be evaluated.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01mt( double x)
		{
			double g01mt = default(double);
			// As in g01mb, an exception only logs a warning, and 0 is returned.
			try
			{
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01mt = G01MTFT32(ref x);
				}
				else
				{  //64 bit hardware
					g01mt = G01MTFT64(ref x);
				}
			}
			catch (Exception ex)
			{
				string methodname = "g01mt";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ ", execution failed. ");
			}
			return g01mt;
			
		}
		/// <summary>
		/// <b>g01mu</b> returns the upper tail probability for Student's t-distribution with given degrees of freedom, using a call to nag_stat_prob_students_t (g01mtc).
		/// </summary>
		/// <param name="x">
		/// the argument  for which the Student's distribution function is to be evaluated.
		/// </param>
		/// <param name="rcomm">
		/// the communication array filled by the initialization method.
		/// </param>
		/// <param name="ifail">
		/// 0 unless you have set <c>ifail</c> to 1 on entry, see  _sect_return_value_and_ifail.
		/// </param>
		/// <returns>
		/// the result of the function.
		/// </returns>
		public static double g01mu( double x, double[] rcomm, out int ifail)
		{
			// rcomm must already be filled by the initialization routine; otherwise the native
			// code reports code 1 with ifail 1.
			double g01mu = default(double);
			ifail = 0;
			try
			{
				byte[] fail = new byte[200];
				int lfail = 200;
				ifail = 1;
				if (IntPtr.Size == 4)
				{
					// For dll compatibility in 32 and 64 bit
					g01mu = G01MUFT32(ref x, rcomm, fail, lfail, ref ifail);
				}
				else
				{  //64 bit hardware
					g01mu = G01MUFT64(ref x, rcomm, fail, ref ifail, lfail);
				}
				if (ifail != 0)
				{
					string failmessage = "";
					string methodname = "g01mu";
					ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
					string Fail = encoding.GetString(fail);
					MatchCollection failcollection = Regex.Matches(Fail, @"[a-zA-Z0-9---.\+]+");
					int failcount = failcollection.Count;
					if (ifail == -399)
					{
						failmessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else
					{
						if (failcount > 2)
						{
							string nonzeroind = failcollection[1].Value;
							int np = int.Parse(nonzeroind);
							// This routine uses code "1" rather than the five-digit codes the
							// others use.
							if (nonzeroind == "1" && failcount == 3 && ifail == 1)
							{
								failmessage = String.Format("Either the initialization method has not been called prior\nto the first call of this method or\na communication array has become corrupted.");
							}
						}
					}
					PrintManager.Warning("\n"
						+ "  Message " + "\n"
						+ failmessage
						+ "\n" + "    Call to    "
						+ methodname + " returned with ifail = " + ifail + "\n");
				}
			}
			catch (SelteRia ex)
			{
				ifail = ex.ErrorNumber;
				string methodname = "g01mu";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n   Call to   " + methodname
					+ " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string methodname = "g01mu";
				PrintManager.Warning("\n  Message : " + ex.Message
					+ "\n    Call to   " + methodname
					+ " returned with ifail -9000, execution failed. ");
			}
			return g01mu;
		}
	}
}
