using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        
        /// <summary>
        /// g02dg fits a general (multiple) linear regression model by least squares.
        /// </summary>
        /// <param name="weight">
        /// <para>
        /// This argument specifies whether or not the model should be fitted with weighted observations.
        /// </para>
        /// <para>
        /// a value not matched
        /// </para>
        /// <para>
        /// <b>Constraint:</b> Condition: weight needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="n">
        /// <para>
        /// n, the number of observations.
        /// </para>
        /// </param>
        /// <param name="wt">
        /// <para>
        /// If weight = 'W', wt must contain weights to be used in the fitting of the model.
        /// </para>
        /// <para>
        /// Otherwise wt is not referenced and a dummy array can be supplied.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> if weight = 'W', wt[i] &gt;= 0.0 for i = 0 to n-1. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="rss">
        /// <para>
        /// If on entry irank &lt; ip, then rss must contain the residual sum of squares.
        /// </para>
        /// <para>
        /// If irank = ip then rss  is not referenced and a dummy array can be supplied.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> if irank &lt; ip, rss &gt; 0.0. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="ip">
        /// <para>
        /// The number of parameters (including the mean) in the linear model.
        /// </para>
        /// <para>
        /// <b>Constraints:</b> ip &gt;= 1; n &gt;= ip. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="irank">
        /// <para>
        /// If svd = true, the rank of the independent variate matrix supplied in q, i.e., the number of singularities found amongst the columns of q (irank = ip-number of singularities found).
        /// </para>
        /// <para>
        /// If svd = false, irank = ip.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> if svd = false, irank = ip; if svd = true, irank &lt; = ip. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="cov">
        /// <para>
        /// The estimated variance-covariance matrix for the independent variate parameter estimates. If svd = false,
        /// </para>
        /// <para>
        /// <img src="g02dg_cov.gif" border="0" alt="cov" />
        /// </para>
        /// <para>
        /// where j and k (=0 to ip-1) are the independent variate parameters.
        /// </para>
        /// <para>
        /// If svd = true, the singularities have been removed. In this case, cov is constructed such that the rows and columns corresponding to singularities are set to zero, for the  covariance matrix of reduced rank.
        /// </para>
        /// <para>
        /// If weight = 'L' or 'D', cov has been multiplied by s2. 
        /// </para>
        /// <para>
        /// If weight = 'W' or 'U', the ij-th element of cov is the covariance between b[i]  and b[j]. (weight = 'W' can be thought of as analogous to weighting the columns of p, with the result that b is the solution to
        /// </para>
        /// <para>
        /// <img src="g02dg_bweight.gif" border="0" alt="bweight" />
        /// </para>
        /// <para>
        /// and r is the vector of weighted residuals.) <br />
        /// Dimension: <br />
        /// (ip*(ip+1)/2)
        /// </para>
        /// </param>
        /// <param name="q">
        /// <para>
        /// The ip columns of the matrix <strong>Q</strong> contain the orthogonal columns of <strong>P</strong> as determined by g02ddf.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> if weight = 'W', q[i, j] &gt;= 0.0 for i = 0 to irank-1 and j = 0 to n-1. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="svd">
        /// <para>
        /// For any singularity detected in the columns of <strong>P</strong>, the corresponding elements of b, se and cov are estimated as zero. Fur-thermore, irank is set equal to the total number of non-singularities detected in the columns of <strong>P</strong>
        /// </para>
        /// <para>
        /// Otherwise, the function uses the Cholesky factorization of the cross-product matrix <strong><code>P<sup>T</sup>D<sup>2</sup>P</code></strong>, where <strong>D</strong> is the diagonal matrix with elements given by wt, and returns with ifail = 1, regardless of the actual rank of P.
        /// </para>
        /// </param>
        /// <param name="p">
        /// <para>
        /// If svd = true, the array p is not overwritten by the function.
        /// </para>
        /// <para>
        /// If svd = false, the n by ip independent variate matrix <strong>P</strong>, overwritten by IP orthogonal columns (<strong>Q</strong>) and the remaining N-IP columns used as workspace.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> if weight = 'W', p[i, j] &gt;= 0.0 for i = 0 to n-1 and j = 0 to ip-1. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// <para>
        /// <b>Dimension:</b> as in the function call (first dimension).
        /// </para>
        /// </param>
        /// <param name="y">
        /// <para>
        /// n observations on the dependent variate.
        /// </para>
        /// </param>
        /// <param name="b">
        /// One of either the ip least squares estimates of the independent variate parameters of the linear regression model if svd = false, or the irank least squares estimates of the independent variate parameters if svd = true.<br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="se">
        /// If svd = false the standard error of the parameter estimates
        /// <br />
        /// If svd = true the standard errors of the non-singular parameter estimates.<br />
        /// If weight = 'L' or 'D', se has been multiplied by the estimate of the standard error of the data, otherwise (i.e., weight = 'U' or 'W') the relative standard error obtained by dividing the standard errors by the estimate of the standard error of the data is returned.<br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="res">
        /// n residual values, unless svd = true and irank &lt; ip, in which case res is not accessed and a dummy array can be supplied in the function call. If weight = 'L' or 'D', res and wk contain the unweighted and weighted residual values respectively. If weight = 'U' the reverse holds.<br />
        /// Dimension: <br />
        /// n
        /// </param>
        /// <param name="wk">
        /// If weight = 'L' or 'D', wk contains the weighted residuals.
        /// </param>
        public static void g02dg(string weight, int n, double[] wt, ref double rss, int ip, int irank, double[] cov, double[,] q, bool svd, double[] p, double[] y, double[] b, double[] se, double[] res, double[] wk, out int ifail) {
            // ifail starts at 0 so a call that returns normally and raises no exception reports
            // success. Every failure path below overwrites it, either with the native code or with
            // a wrapper code in the catch blocks.
            ifail = 0;
            try {
                // b1 is a 200-byte buffer that the native routine fills with an error record on
                // failure. The same length is passed alongside it so the native side knows how
                // much room it may write into.
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                // Only the first character of weight is passed on, upper-cased, so "w", "W" and
                // "weights" all arrive as 'W'. An empty string becomes a single blank rather than
                // failing on Substring, and the native side then reports weight as not valid.
                if (weight.Length == 0) {
                    weight =" ";
                } else {
                    weight = weight.Substring(0, 1).ToUpper();
                }

                int one = 1;
                byte[] nag_enum_arg_weight = new byte[1];
                // The one-character string is encoded into a one-byte buffer because the native
                // interface takes the option as fixed-length characters, not as a .NET string.
                byte[] w = MelraFen.GetByteArrayFromString(weight, 1, nag_enum_arg_weight);

                int n1 = n;
                // The native side takes the boolean as an integer, so svd is converted before the
                // call.
                int nag_enum_arg_svd = MelraFen.getIntValFromBool(svd);
                int pdp = 1;
                // q must hold at least n rows and ip+1 columns. An empty q is accepted only when
                // ip+1 equals 1, i.e. ip is 0. The negative-size checks come after the length
                // checks, so for example n = -1 fails the row test first only if q has fewer than
                // -1 rows, which it never does.
                if ((q.Length <= 0) && ((ip+1) == 1)) {
                    pdp = 1;
                } else if (q .GetLength(0) < n1) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if (q .GetLength(1) < ip+1) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if ((n1) < 0) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                } else if ((ip+1) < 0) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The native side expects column-major storage, so q is copied transposed into q1,
                // which has ip+1 rows and n columns. For example q[2,1] lands in q1[1,2]. Only the
                // leading n by ip+1 block is copied; extra rows or columns in q are ignored.
                double[,] q1 = new double[ip+1, n1];
                if ((q.GetLength(0) > 0 && q.GetLength(1) > 0)) {
                    for (int i2 = 0; i2 < n1; i2++) {
                        for (int j2 = 0; j2 < (ip+1); j2++) {
                            q1[j2, i2] = q[i2, j2];
                        }
                    }
                }
                // ifail is set to 1 on entry to the native call, so the routine is asked to return
                // an error code rather than stop the process.
                ifail = 1;
                // IntPtr.Size tells a 32-bit process from a 64-bit one. The two native entry
                // points take the same data but order the hidden length arguments differently: pdp
                // and the buffer length before ifail on 32-bit, after it on 64-bit. Keep each
                // argument list matched to its entry point.
                if (IntPtr.Size == 4) {
                    G02DGFT32(ref one, w, pdp, ref n, wt, ref rss, ref ip, ref irank, cov, q1, ref n1, ref nag_enum_arg_svd, p, y, b, se, res, wk, b1, nag_comm_array_len, ref ifail);
                } else {
                    G02DGFT64(ref one, w, ref n, wt, ref rss, ref ip, ref irank, cov, q1, ref n1, ref nag_enum_arg_svd, p, y, b, se, res, wk, b1, ref ifail, pdp, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02dg";
                    
                    ASCIIEncoding enc = new ASCIIEncoding();
                    // The error buffer is read as ASCII and split into tokens. Token 1 is a
                    // numeric message code, and tokens 3 onward are the values substituted into
                    // the message. Each branch therefore checks both the code and the exact token
                    // count, together with ifail, before indexing into the tokens.
                    String error_string = enc.GetString(b1);
                    MatchCollection parsed_errors = Regex.Matches(error_string, @"[a-zA-Z0-9---.\+]+");
                    int errcount = parsed_errors.Count;

                    // -399 is handled before any parsing because the licence failure carries no
                    // message record to decode.
                    if (ifail == (-399)) {
                        
                        mess = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
");

                    } else if (errcount > 2) {

                        String errtype = parsed_errors[1].Value;

                        // int.Parse throws if token 1 is not numeric. That exception falls to the
                        // general catch below, which reports -9000 instead of the native ifail.
                        int val = int.Parse(errtype);
                        if (errtype == @"99991" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, irank = {0}.
 Constraint: irank > 0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99992" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, irank = {0} and ip = {1}.
 Constraint: if svd==false, irank = ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99993" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, irank = {0} and ip = {1}.
 Constraint: if svd==true, irank <= ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99994" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, weight is not valid: weight = '{0}'.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99995" && (errcount == 4 && ifail == 2)) {

                            mess = String.Format(@"On entry, wt[({0})-1] < 0.0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99996" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, first dimension of array q = {0} and n = {1}.
 Constraint: first dimension of array q >= n.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99997" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, rss = {0}.
 Constraint: rss > 0.0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99998" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, n = {0} and ip = {1}.
 Constraint: n >= ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99999" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0}.
 Constraint: ip >= 1.", parsed_errors[3].Value);

                        }
                        
                    }
                    
                    // The warning is printed even when no branch matched, in which case mess stays
                    // empty and only the function name and ifail are shown.
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
                // The same dimension checks are repeated before the copy back, so the reverse
                // transpose uses the bounds already validated for q1.
                if ((q.Length <= 0) && ((ip+1) == 1)) {
                } else if (q .GetLength(0) < n1) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if (q .GetLength(1) < ip+1) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if ((n1) < 0) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                } else if ((ip+1) < 0) {
                    throw new SelteRia("Invalid dimension for array q : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The orthogonal columns written by the native routine into q1 are transposed back
                // into the caller's q. This copy-back runs even when ifail is nonzero, so q may
                // hold partial results after a failure.
                if ((q.GetLength(0) > 0 && q.GetLength(1) > 0)) {
                    for (int i2 = 0; i2 < n1; i2++) {
                        for (int j2 = 0; j2 < (ip+1); j2++) {
                            q[i2, j2] = q1[j2, i2];
                        }
                    }
                }
            } catch (SelteRia ex) {
                // A SelteRia carries its own code: -4000 for a bad array dimension and -8000
                // for a negative workspace size. That code becomes ifail.
                ifail = ex.ErrorNumber;
                string function = "g02dg";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                // Any other exception, including a failed parse of the error buffer, is reported
                // as -9000.
                ifail = -9000;
                string function = "g02dg";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
    }
}
