using System;
using System.Runtime.InteropServices;
namespace TalteRia
{
	public static partial class G02
	{
		/// <summary>G02DC calls the TalteRia routine G02DCF to update the QR
		/// factorization and the residual sum of squares of a general linear
		/// regression model for one observation.</summary>
		/// <param name="update">
		///          Indicates how the model is to be updated by the observation.
		/// </param>
		/// <param name="mean">
		///          Indicates whether a mean term, &#x3bc;, is to be included.
		///          mean = "M" - A mean term is to be included,
		///          otherwise no mean term is to be included.
		///          Constraint: mean = "M" or "Z".
		/// </param>
		/// <param name="weight">
		///          Indicates whether weights are to be used.
		///          weight = "W" - Weights are to be used.
		///          otherwise no weights are used and the effective weights,
		///          w<sub>k</sub>, are
		///          1.0. Constraint: weight = "W" or " ".
		/// </param>
		/// <param name="m">
		///          The number of independent variables in the data.
		/// </param>
		/// <param name="isx">
		///          isx contains the array of indicators of which variables are in the
		///          current model.
		///          isx[j-1] &gt; 0
		///          The variable contained in column j of Q is in the model.
		///          isx[j-1] = 0
		///          The variable contained in column j of Q is not in the model.
		///          Constraints:
		///          <ul>
		///          <li>if mean = "Z", exactly ip of the isx elements must be greater than
		///          0;</li>
		///          <li>if mean = "M", exactly ip - 1 of the isx elements must be greater
		///          than 0.</li>
		///          </ul>
		/// </param>
		/// <param name="q">
		///          Contains the upper triangular matrix R from the QR factorization
		///          of the independent variables (dummy variables replacing
		///          categoricals).
		/// </param>
		/// <param name="ip">
		///          The number of variables (including dummy variables) in the model,
		///          including the mean, if included.
		///          Constraint: ip &gt;= 1.
		/// </param>
		/// <param name="x">
		///          The independent variables for the observation.
		/// </param>
		/// <param name="ix">
		///          The increment between the elements of x.
		///          Constraint: ix &gt;= 1.
		/// </param>
		/// <param name="y">
		///          The dependent variable for this observation.
		/// </param>
		/// <param name="wt">
		///          If weight = 'W', the value of the weight variable for this
		///          observation;
		///          otherwise wt need not be set.
		///          Constraint: wt &gt;= 0.0.
		/// </param>
		/// <param name="rss">
		///          The residual sum of squares value.
		///          Constraint: rss &gt;= 0.0.
		/// </param>
		/// <param name="ifail">
		///          ifail = 0 unless the function detects an error (see [Error
		///          Indicators and Warnings]).
		/// </param>
		public static void g02dc(string update, string mean, string weight, Int32 m, Int32[] isx, double[,] q, Int32 ip, double[] x, Int32 ix, double y, double wt, ref double rss, out Int32 ifail)
		{
			// Outputs are set before the try block so every out parameter holds a value even when
			// an exception is caught and only a warning is printed.
			ifail = 0;
			try {
				// Parameters converted to C# form
				byte [] errbuf = new byte[200];
				Int32 errbuf_len = 200;
				// Only the first character of each option string is passed on, upper-cased, so
				// "mean" becomes "M" and "w" becomes "W"; an empty string becomes a single blank.
				// A null string throws here and ends in the general catch with ifail = -9000.
				if (update.Length == 0) {
					update = " ";
				}
				else {
					update = update.Substring(0, 1).ToUpper();
				}
				if (mean.Length == 0) {
					mean = " ";
				}
				else {
					mean = mean.Substring(0, 1).ToUpper();
				}
				if (weight.Length == 0) {
					weight = " ";
				}
				else {
					weight = weight.Substring(0, 1).ToUpper();
				}
				// NagLink parameters
				Int32 sorder = 1;
				// Memory freeing dummy variables for update.
				Int32 update_len = 1;
				// Each option goes to the native routine as a one-byte buffer, and its length of 1
				// is passed separately as update_len, mean_len or weight_len.
				byte[] update_stg = new byte[1];
				byte[] update_anew = TalteRia.MelraFen.GetByteArrayFromString(update, 1, update_stg);
				// Memory freeing dummy variables for mean.
				Int32 mean_len = 1;
				byte[] mean_stg = new byte[1];
				byte[] mean_anew = TalteRia.MelraFen.GetByteArrayFromString(mean, 1, mean_stg);
				// Memory freeing dummy variables for weight.
				Int32 weight_len = 1;
				byte[] weight_stg = new byte[1];
				byte[] weight_anew = TalteRia.MelraFen.GetByteArrayFromString(weight, 1, weight_stg);
				// The leading dimension passed to the native routine is ip, so q must have at
				// least ip rows and ip+1 columns. For example, ip = 3 needs q to be at least 3 by
				// 4.
				Int32 ldq = ip;
				// The size checks are skipped only when q is empty and ip is 0. In every other
				// case a q that is too small throws SelteRia with -4000 before any native
				// call, so the native routine never reads past the copied buffer.
				if (q.Length != 0 || ip+1 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+1) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+1 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx holds the transpose of q, so the row-major C# layout of qx matches the
				// column-major layout the native routine expects. Element q[r,c] lands at qx[c,r];
				// with ldq = 3, q[2,1] goes to qx[1,2].
				double [,] qx = new double[ip+1,ldq];
				// q uses [size2, size1]. User passes [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+1;ndim0++)
						{
							qx[ndim0,ndim1] = q[ndim1,ndim0];
						}
					}
				}
				// Allocate memory for dummy arrays
				if (3*ip < 0) {
					throw new SelteRia("The expression 3*ip evaluates to a negative value", -8000);
				}
				// The workspace holds 3*ip doubles; ip = 4 gives 12.
				double [] wk = new double[3*ip];
				// This is the ifail value handed to the native routine on entry. Any nonzero value
				// it returns leads to the message decoding below.
				ifail = 1;
				// Layer for calling PInvoke function. 64 bit calls pass the string lengths last.
				if (IntPtr.Size == 4) {
					G02DCFT32(ref sorder, update_anew, update_len, mean_anew, mean_len, weight_anew, weight_len, ref m, isx, qx, ref ldq, ref ip, x, ref ix, ref y, ref wt, ref rss, wk, errbuf, errbuf_len, ref ifail);
				}
				else {
					G02DCFT64(ref sorder, update_anew, mean_anew, weight_anew, ref m, isx, qx, ref ldq, ref ip, x, ref ix, ref y, ref wt, ref rss, wk, errbuf, ref ifail, update_len, mean_len, weight_len, errbuf_len);
				}
				// Check ifail and report error
				if (ifail != 0) {
					// Create a text error message
					String exmessage = "", exfunction = "g02dc";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					String errmessage = enc.GetString(errbuf);
					// The error buffer is split into tokens of letters, digits, dots, plus and
					// minus signs. Token 1 is the numeric message code, and tokens 3 and 4 carry
					// the values shown in the message. Each branch also checks the token count, so
					// a value is read only when the buffer has that many tokens.
					System.Text.RegularExpressions.MatchCollection mcollection = System.Text.RegularExpressions.Regex.Matches(errmessage, "[a-zA-Z0-9---.\\+]+");
					Int32 mclength = mcollection.Count;
					// -399 is handled before the buffer is parsed, so this message does not depend
					// on the buffer contents.
					if (ifail == -399)
					{
						exmessage = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n " +
						"under NAG|TalteRia for .NET in the program files menu.\n " +
						"The TalteRia for .NET requires you to get the licence " +
						"before you start using it.\n " +
						"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (mclength > 2)
					{
						string sname = mcollection[1].Value;
						// If token 1 is not an integer, int.Parse throws. That exception reaches
						// the general catch, and ifail becomes -9000.
						Int32 irb = int.Parse(sname);
						if (sname == "99990" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, {0} elements of isx > 0\ninstead of ip = {1}.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99991" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, mean does not have a valid value: mean = '{0}'.",
								mcollection[3].Value);
						}
						else if (sname == "99992" && mclength == 4 && ifail == 2)
						{
							exmessage = string.Format("On entry, wt = {0}.\n " +
								"Constraint: WT >= 0.0.", mcollection[3].Value);
						}
						else if (sname == "99993" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, rss = {0}.\n " +
								"Constraint: rss >= 0.0.", mcollection[3].Value);
						}
						else if (sname == "99994" && mclength == 3 && ifail == 4)
						{
							exmessage = string.Format("rss could not be updated.");
						}
						else if (sname == "99995" && mclength == 3 && ifail == 3)
						{
							exmessage = string.Format("The R matrix could not be updated.");
						}
						else if (sname == "99996" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, update does not have a valid value: update = '{0}'.",
								mcollection[3].Value);
						}
						else if (sname == "99997" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, weight does not have a valid value: weight = '{0}'.",
								mcollection[3].Value);
						}
						else if (sname == "99988" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, {0} elements of isx > 0\ninstead of ip - 1 (for mean) = {1}.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99998" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, first dimension of array q = {0} and ip = {1}.\n " +
								"Constraint: first dimension of array q >= ip.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99989" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, ix = {0}.\n " +
								"Constraint: ix >= 1.",
								mcollection[3].Value);
						}
						else if (sname == "99999" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, ip = {0}.\n " +
								"Constraint: ip >= 1.",
								mcollection[3].Value);
						}
					}
					// Info about failing call, 'warning' about failure.
					PrintManager.Warning("\n  Message \n" + exmessage + "\n    Call to    " + exfunction + " returned with ifail = " + ifail + "\n");
				}
				// The same size rules are applied again before the copy back, so the indices below
				// stay within q's bounds.
				if (q.Length != 0 || ip+1 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+1) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+1 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx uses [size2, size1]. Pass back to user as [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+1;ndim0++)
						{
							q[ndim1,ndim0] = qx[ndim0,ndim1];
						}
					}
				}
			}
			catch (SelteRia ex) {
				// SelteRia carries its own code, which is -4000 for a bad dimension and -8000
				// for a negative workspace size. Any other exception maps to -9000.
				ifail = ex.ErrorNumber;
				String exfunction = "g02dc";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + exfunction + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex) {
				ifail = -9000;
				String exfunction = "g02dc";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + exfunction + " returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>G02DD calls the TalteRia routine G02DDF to calculate estimates,
		/// standard errors and variance-covariance matrix for the parameters of a
		/// general linear model.</summary>
		/// <param name="n">
		///          The number of observations.
		///          Constraint: n &gt;= 1.
		/// </param>
		/// <param name="ip">
		///          The number of independent variables.
		///          Constraint: ip &gt;= 1.
		/// </param>
		/// <param name="q">
		///          If rss &gt; 0.0, q must contain details of the QR decomposition of the
		///          independent variable matrix, X; otherwise, q need not be set.
		/// </param>
		/// <param name="rss">
		///          The residual sum of squares.
		///          The value of rss may have been output from routine G02DAF.
		/// </param>
		/// <param name="idf">
		///          Degrees of freedom associated with the residual sum of squares.
		/// </param>
		/// <param name="b">
		///          The estimates of the parameters of the regression model.
		/// </param>
		/// <param name="se">
		///          The standard errors of the parameters of the linear model.
		/// </param>
		/// <param name="cov">
		///          The upper triangular part of the variance-covariance matrix of the
		///          parameters of the linear model given in packed form by columns, i.e.,
		///          the covariance between the parameter estimate given in b[i-1] and the
		///          parameter estimate given in b[j-1], j &gt;= i, is stored in cov[i+{j -
		///          1}*{j-2}/2-1].
		///          Constraint: cov must be distinct from q.
		/// </param>
		/// <param name="svd">
		///          true if SVD has been used.
		///          false otherwise.
		/// </param>
		/// <param name="irank">
		///          The rank of the independent variable matrix X. If svd is false,
		///          p is not referenced and irank is equal to the number of independent
		///          variables that are in the QR factorization, as indicated by
		///          q&lt;={n,ip - 1}. In the usual case, when the mean is included in the
		///          model, irank includes a value for
		///          the mean, &#x3bc;, and serves as a check on the rank. In this case, irank will
		///          be a minimum of n, ip.
		///          If svd is true, then p contains information about the SVD, and the
		///          equivalent NAG routine G02DGF should be used to compute estimates,
		///          standard errors and the variance-covariance matrix for the
		///          model parameters.
		/// </param>
		/// <param name="p">
		///          p contains information about the singular value decomposition if
		///          svd is true.
		///          If svd is false, p is not referenced.
		/// </param>
		/// <param name="tol">
		///          The value of tol used to determine the rank of the independent
		///          variables in QR factorization.
		///          Constraint: tol &gt;= 0.0.
		/// </param>
		/// <param name="ifail">
		///          ifail = 0 unless the function detects an error (see [Error
		///          Indicators and Warnings]).
		/// </param>
		public static void g02dd(Int32 n, Int32 ip, double[,] q, ref double rss, out Int32 idf, double[] b, double[] se, double[] cov, out bool svd, out Int32 irank, double[] p, double tol, out Int32 ifail)
		{
			// svd starts as true and is replaced by the native result only if the call completes.
			// If an exception is caught first, svd stays true.
			idf = 0;
			svd = true;
			irank = 0;
			ifail = 0;
			try {
				// Parameters converted to C# form
				byte [] errbuf = new byte[200];
				Int32 errbuf_len = 200;
				// NagLink parameters
				Int32 sorder = 1;
				Int32 ldq = 0;
				// The required number of rows of q depends on rss: n rows when rss <= 0.0,
				// otherwise ip rows. For example, n = 10, ip = 3 and rss = 0.0 require q to be at
				// least 10 by 4.
				if (rss <= 0.0) {
					ldq = n;
				}
				else {
					ldq = ip;
				}
				// Result outputs converted to C# form
				Int32 svd_boolean_int = 0;
				if (q.Length != 0 || ip+1 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+1) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+1 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx is the transpose of q, with ip+1 rows and ldq columns, so it matches the
				// column-major layout of the native routine.
				double [,] qx = new double[ip+1,ldq];
				// q uses [size2, size1]. User passes [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+1;ndim0++)
						{
							qx[ndim0,ndim1] = q[ndim1,ndim0];
						}
					}
				}
				// Allocate memory for dummy arrays
				if (ip*ip+(ip-1)*5 < 0) {
					throw new SelteRia("The expression ip*ip + (ip - 1)*5 evaluates to a negative value", -8000);
				}
				double [] wk = new double[ip*ip+(ip-1)*5];
				ifail = 1;
				// Layer for calling PInvoke function. 64 bit calls pass the string lengths last.
				if (IntPtr.Size == 4) {
					// b, se, cov and p are passed directly, without size checks, so their lengths
					// are not enforced here.
					G02DDFT32(ref sorder, ref n, ref ip, qx, ref ldq, ref rss, out idf, b, se, cov, out svd_boolean_int, out irank, p, ref tol, wk, errbuf, errbuf_len, ref ifail);
				}
				else {
					// The 64-bit entry point takes the error buffer length after ifail; the 32-bit
					// one takes it right after the buffer.
					G02DDFT64(ref sorder, ref n, ref ip, qx, ref ldq, ref rss, out idf, b, se, cov, out svd_boolean_int, out irank, p, ref tol, wk, errbuf, ref ifail, errbuf_len);
				}
				// Check ifail and report error
				if (ifail != 0) {
					// Create a text error message
					String exmessage = "", exfunction = "g02dd";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					String errmessage = enc.GetString(errbuf);
					// This uses the same tokenizing as g02dc: token 1 is the message code, and
					// tokens 3 and 4 are the values inserted into the message.
					System.Text.RegularExpressions.MatchCollection mcollection = System.Text.RegularExpressions.Regex.Matches(errmessage, "[a-zA-Z0-9---.\\+]+");
					Int32 mclength = mcollection.Count;
					if (ifail == -399)
					{
						exmessage = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n " +
						"under NAG|TalteRia for .NET in the program files menu.\n " +
						"The TalteRia for .NET requires you to get the licence " +
						"before you start using it.\n " +
						"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (mclength > 2)
					{
						string sname = mcollection[1].Value;
						// A non-integer token 1 makes int.Parse throw, which gives ifail = -9000.
						Int32 irb = int.Parse(sname);
						if (sname == "99994" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, first dimension of array q = {0} and ip = {1}.\n " +
								"Constraint: if rss <= 0.0, first dimension of array q >= n.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99995" && mclength == 3 && ifail == 2)
						{
							exmessage = string.Format("Degrees of freedom for error are less than or equal to 0.");
						}
						else if (sname == "99996" && mclength == 3 && ifail == 3)
						{
							exmessage = string.Format("SVD solution failed to converge.");
						}
						else if (sname == "99997" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, first dimension of array q = {0} and ip = {1}.\n " +
								"Constraint: first dimension of array q >= ip.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99998" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, ip = {0}.\n " +
								"Constraint: ip >= 1.",
								mcollection[3].Value);
						}
						else if (sname == "99999" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, n = {0}.\n " +
								"Constraint: n >= 1.",
								mcollection[3].Value);
						}
						else if (sname == "99993" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, tol = {0}.\n " +
								"Constraint: tol >= 0.0.",
								mcollection[3].Value);
						}
					}
					// Info about failing call, 'warning' about failure.
					PrintManager.Warning("\n  Message \n" + exmessage + "\n    Call to    " + exfunction + " returned with ifail = " + ifail + "\n");
				}
				// The native routine returns svd as an integer: zero means false and any other
				// value means true. This conversion also runs after a nonzero ifail.
				svd = (svd_boolean_int==0 ? false : true);
			}
			catch (SelteRia ex) {
				// The error number carried by SelteRia is reported as ifail.
				ifail = ex.ErrorNumber;
				String exfunction = "g02dd";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + exfunction + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex) {
				ifail = -9000;
				String exfunction = "g02dd";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + exfunction + " returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>G02DE uses QR factorization by Givens rotations to, where possible, add
		/// an independent variable to a general linear regression model, taking into
		/// account a possible intercept and observation weights.</summary>
		/// <param name="weight">
		///          Indicates if weights are used.
		///          weight = "W"
		///          Weights are used.
		///          otherwise no weight are used.
		///          Constraint: weight = "W" or " ".
		/// </param>
		/// <param name="n">
		///          The number of observations.
		///          Constraint: n &gt;= 1.
		/// </param>
		/// <param name="ip">
		///          The number of independent variables in the current regression model,
		///          not including the new variable.
		///          Constraints:
		///          <ul>
		///          <li>ip &gt;= 0;</li>
		///          <li>ip &lt; n.</li>
		///          </ul>
		/// </param>
		/// <param name="q">
		///          Details of the QR factorization of the independent variables in the model,
		///          so far as it has been carried out, as output from routine G02DAF.
		/// </param>
		/// <param name="p">
		///          Further details of the orthogonal matrix Q.
		/// </param>
		/// <param name="wt">
		///          If weight = "W",the weights to be used in the regression;
		///          otherwise wt is not referenced and the weights w<sub>i</sub>, for
		///          i = 1,2,&hellip;,n,
		///          are taken as 1.
		///          Constraint: wt &gt;= 0.0.
		/// </param>
		/// <param name="x">
		///          The n values of the new variable.
		/// </param>
		/// <param name="rss">
		///          The residual sum of squares for the regression model.
		/// </param>
		/// <param name="tol">
		///          The value of tol used in
		///          determining the rank of the independent variables.
		///          Constraint: tol &gt; 0.0.
		/// </param>
		/// <param name="ifail">
		///          ifail = 0 unless the function detects an error (see [Error
		///          Indicators and Warnings]).
		/// </param>
		public static void g02de(string weight, Int32 n, Int32 ip, double[,] q, double[] p, double[] wt, double[] x, out double rss, double tol, out Int32 ifail)
		{
			// rss and ifail are set before the try block so they hold values on every exit path.
			rss = 0.0;
			ifail = 0;
			try {
				// Parameters converted to C# form
				byte [] errbuf = new byte[200];
				Int32 errbuf_len = 200;
				// Only the first character of weight is kept, upper-cased, so "w" becomes "W"; an
				// empty string becomes a single blank.
				if (weight.Length == 0) {
					weight = " ";
				}
				else {
					weight = weight.Substring(0, 1).ToUpper();
				}
				// NagLink parameters
				Int32 sorder = 1;
				// Memory freeing dummy variables for weight.
				Int32 weight_len = 1;
				byte[] weight_stg = new byte[1];
				byte[] weight_anew = TalteRia.MelraFen.GetByteArrayFromString(weight, 1, weight_stg);
				// Here q is n rows by ip+2 columns, which leaves room for the new variable. For
				// example, n = 20 and ip = 2 need q to be at least 20 by 4.
				Int32 ldq = n;
				// The size checks are skipped only when q is empty and ip+2 equals 1, which means
				// ip = -1.
				if (q.Length != 0 || ip+2 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+2) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+2 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx is the transpose of q, with ip+2 rows and n columns, in the column-major
				// layout the native routine reads.
				double [,] qx = new double[ip+2,ldq];
				// q uses [size2, size1]. User passes [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+2;ndim0++)
						{
							qx[ndim0,ndim1] = q[ndim1,ndim0];
						}
					}
				}
				// No workspace is allocated for this routine. p, wt and x are passed directly
				// without length checks.
				ifail = 1;
				// Layer for calling PInvoke function. 64 bit calls pass the string lengths last.
				if (IntPtr.Size == 4) {
					// The 32-bit entry point takes the weight length right after the weight
					// buffer; the 64-bit one takes it after ifail.
					G02DEFT32(ref sorder, weight_anew, weight_len, ref n, ref ip, qx, ref ldq, p, wt, x, out rss, ref tol, errbuf, errbuf_len, ref ifail);
				}
				else {
					G02DEFT64(ref sorder, weight_anew, ref n, ref ip, qx, ref ldq, p, wt, x, out rss, ref tol, errbuf, ref ifail, weight_len, errbuf_len);
				}
				// Check ifail and report error
				if (ifail != 0) {
					// Create a text error message
					String exmessage = "", exfunction = "g02de";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					String errmessage = enc.GetString(errbuf);
					// Token 1 is the message code, and tokens 3 and 4 are the values inserted into
					// the message.
					System.Text.RegularExpressions.MatchCollection mcollection = System.Text.RegularExpressions.Regex.Matches(errmessage, "[a-zA-Z0-9---.\\+]+");
					Int32 mclength = mcollection.Count;
					if (ifail == -399)
					{
						exmessage = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n " +
						"under NAG|TalteRia for .NET in the program files menu.\n " +
						"The TalteRia for .NET requires you to get the licence " +
						"before you start using it.\n " +
						"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (mclength > 2)
					{
						string sname = mcollection[1].Value;
						// A non-integer token 1 makes int.Parse throw, which gives ifail = -9000.
						Int32 irb = int.Parse(sname);
						if (sname == "99992" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, tol = {0}.\n " +
								"Constraint: tol > 0.0.",
								mcollection[3].Value);
						}
						else if (sname == "99993" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, ip = {0} and n = {1}.\n " +
								"Constraint: ip < n.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99994" && mclength == 4 && ifail == 2)
						{
							exmessage = string.Format("On entry, wt[({0})-1] < 0.0.",
								mcollection[3].Value);
						}
						else if (sname == "99995" && mclength == 3 && ifail == 3)
						{
							exmessage = string.Format("x variable is a linear combination of existing model terms.");
						}
						else if (sname == "99996" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, first dimension of array q = {0} and n = {1}.\n " +
								"Constraint: first dimension of array q >= n.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99997" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, weight is not valid: weight = '{0}'.",
								mcollection[3].Value);
						}
						else if (sname == "99998" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, ip = {0}.\n " +
								"Constraint: ip >= 0.",
								mcollection[3].Value);
						}
						else if (sname == "99999" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, n = {0}.\n " +
								"Constraint: n >= 1.",
								mcollection[3].Value);
						}
					}
					// Info about failing call, 'warning' about failure.
					PrintManager.Warning("\n  Message \n" + exmessage + "\n    Call to    " + exfunction + " returned with ifail = " + ifail + "\n");
				}
				if (q.Length != 0 || ip+2 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+2) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+2 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx uses [size2, size1]. Pass back to user as [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+2;ndim0++)
						{
							q[ndim1,ndim0] = qx[ndim0,ndim1];
						}
					}
				}
			}
			catch (SelteRia ex) {
				// The error number carried by SelteRia is reported as ifail.
				ifail = ex.ErrorNumber;
				String exfunction = "g02de";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + exfunction + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex) {
				ifail = -9000;
				String exfunction = "g02de";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + exfunction + " returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>G02DF uses QR factorization by Givens rotations to, where possible,
		/// delete an independent variable from a general linear regression model,
		/// taking into account a possible intercept and observation weights.</summary>
		/// <param name="ip">
		///          The number of independent variables the current regression model,
		///          not including the intercept.
		///          Constraint: ip &gt;= 1.
		/// </param>
		/// <param name="q">
		///          Details of the current regression model in the form of a QR factorization as
		///          given by routine G02DAF.
		/// </param>
		/// <param name="indx">
		///          The column of Q relating to the variable to be deleted from the model.
		///          Constraint: 1 &lt;= indx &lt;= ip.
		/// </param>
		/// <param name="rss">
		///          The residual sum of squares for the regression model.
		///          Constraint: rss &gt;= 0.0.
		/// </param>
		/// <param name="ifail">
		///          ifail = 0 unless the function detects an error (see [Error
		///          Indicators and Warnings]).
		/// </param>
		public static void g02df(Int32 ip, double[,] q, Int32 indx, ref double rss, out Int32 ifail)
		{
			// ifail is set before the try block so it holds a value on every path.
			ifail = 0;
			try {
				// Parameters converted to C# form
				byte [] errbuf = new byte[200];
				Int32 errbuf_len = 200;
				// NagLink parameters
				Int32 sorder = 1;
				// The leading dimension is ip, so q must be at least ip by ip+1. For example, ip =
				// 5 needs q to be at least 5 by 6.
				Int32 ldq = ip;
				if (q.Length != 0 || ip+1 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+1) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+1 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx is the transpose of q, with ip+1 rows and ip columns, so the native routine
				// reads q column by column.
				double [,] qx = new double[ip+1,ldq];
				// q uses [size2, size1]. User passes [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+1;ndim0++)
						{
							qx[ndim0,ndim1] = q[ndim1,ndim0];
						}
					}
				}
				// Allocate memory for dummy arrays
				if (2*ip < 0) {
					throw new SelteRia("The expression 2*ip evaluates to a negative value", -8000);
				}
				double [] wk = new double[2*ip];
				ifail = 1;
				// Layer for calling PInvoke function. 64 bit calls pass the string lengths last.
				if (IntPtr.Size == 4) {
					// indx is passed through unchecked, and the native routine reports an
					// out-of-range value through ifail.
					G02DFFT32(ref sorder, ref ip, qx, ref ldq, ref indx, ref rss, wk, errbuf, errbuf_len, ref ifail);
				}
				else {
					G02DFFT64(ref sorder, ref ip, qx, ref ldq, ref indx, ref rss, wk, errbuf, ref ifail, errbuf_len);
				}
				// Check ifail and report error
				if (ifail != 0) {
					// Create a text error message
					String exmessage = "", exfunction = "g02df";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					String errmessage = enc.GetString(errbuf);
					// Token 1 is the message code, and tokens 3 and 4 carry the values. For code
					// 99996 the two values are the row and column of the element of q that is
					// zero.
					System.Text.RegularExpressions.MatchCollection mcollection = System.Text.RegularExpressions.Regex.Matches(errmessage, "[a-zA-Z0-9---.\\+]+");
					Int32 mclength = mcollection.Count;
					if (ifail == -399)
					{
						exmessage = string.Format("Licence Key not found :\n " +
						"The installation creates a 'Request or install license key' menu item \n " +
						"under NAG|TalteRia for .NET in the program files menu.\n " +
						"The TalteRia for .NET requires you to get the licence " +
						"before you start using it.\n " +
						"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (mclength > 2)
					{
						string sname = mcollection[1].Value;
						// A non-integer token 1 makes int.Parse throw, which gives ifail = -9000.
						Int32 irb = int.Parse(sname);
						if (sname == "99995" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, rss = {0}.\n " +
								"Constraint: rss >= 0.0.",
								mcollection[3].Value);
						}
						else if (sname == "99996" && mclength == 5 && ifail == 2)
						{
							exmessage = string.Format("On entry, q[({0})-1 , ({1})-1] = 0.0.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99997" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, indx = {0}.\n " +
								"Constraint: indx >= 1 and indx <= ip.",
								mcollection[3].Value);
						}
						else if (sname == "99998" && mclength == 5 && ifail == 1)
						{
							exmessage = string.Format("On entry, first dimension of array q = {0} and ip = {1}.\n " +
								"Constraint: first dimension of array q >= ip.",
								mcollection[3].Value, mcollection[4].Value);
						}
						else if (sname == "99999" && mclength == 4 && ifail == 1)
						{
							exmessage = string.Format("On entry, ip = {0}.\n " +
								"Constraint: ip >= 1.",
								mcollection[3].Value);
						}
					}
					// Info about failing call, 'warning' about failure.
					PrintManager.Warning("\n  Message \n" + exmessage + "\n    Call to    " + exfunction + " returned with ifail = " + ifail + "\n");
				}
				if (q.Length != 0 || ip+1 != 1) {
					if (q.GetLength(0) >= ldq) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (q.GetLength(1) >= ip+1) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldq >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (ip+1 >= 0) {
					}
					else {
						throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// qx uses [size2, size1]. Pass back to user as [size1,size2]
				if (q.GetLength(0) > 0 && q.GetLength(1) > 0) {
					for(Int32 ndim1 = 0;ndim1 < ldq;ndim1++)
					{
						for(Int32 ndim0 = 0;ndim0 < ip+1;ndim0++)
						{
							q[ndim1,ndim0] = qx[ndim0,ndim1];
						}
					}
				}
			}
			catch (SelteRia ex) {
				ifail = ex.ErrorNumber;
				String exfunction = "g02df";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + exfunction + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex) {
				// Any exception other than SelteRia, including null arguments, a parse error
				// or a failed native call, is reported as -9000.
				ifail = -9000;
				String exfunction = "g02df";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + exfunction + " returned with ifail -9000, execution failed. ");
			}
		}
	}
}
