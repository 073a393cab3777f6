using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        
        /// <summary>
        /// g02dk computes estimates subject to constraints for the general linear regression model, and estimates of those parameters, with or without a constant term, that condition, using SVD. An estimate of the variance-covariance matrix of the parameter estimates is also produced.
        /// </summary>
        /// <param name="ip">
        /// <para>
        /// The number of independent variates in the linear model.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> ip &gt;= 1. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="iconst">
        /// <para>
        /// The number of constraints to be estimated.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> 0 &lt; iconst &lt; ip. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="p">
        /// <img src="g02dk_p.gif" border="0" alt="p" />
        /// where c<sub>ji</sub> is the jth constraints on the ith independent variable.
        /// </param>
        /// <param name="c">
        /// <para>
        /// <b>Constraint:</b> c must define constraints which lead to a model of full rank. That is, if a 1 by p row vector x is defined such that
        /// </para>
        /// <para>
        /// <img src="g02dk_cx.gif" border="0" alt="cx" />
        /// </para>
        /// <para>
        /// then if r is a 1 by q row vector
        /// </para>
        /// <para>
        /// <img src="g02dk_rxp.gif" border="0" alt="rxp" />
        /// </para>
        /// <para>
        /// implies r=0. This constraint can be checked using g02bjf.
        /// </para>
        /// </param>
        /// <param name="b">
        /// The constrained parameter estimates of the independent variates parameters of the linear model.<br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="rss">
        /// The constrained residual sum of squares.
        /// </param>
        /// <param name="idf">
        /// The degrees of freedom for the residual sum of squares.
        /// </param>
        /// <param name="se">
        /// The standard error of the constrained parameter estimates.<br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="cov">
        /// <para>
        /// The (variance-) covariance matrix of the parameter estimates, stored packed by columns. That is, the variance of b[j-1] is stored in
        /// </para>
        /// <para>
        /// <img src="g02dk_covbj.gif" border="0" alt="covbj" />
        /// </para>
        /// <para>
        /// and the covariance between b[i-1] and b[j-1] is stored in
        /// </para>
        /// <para>
        /// <img src="g02dk_covbij.gif" border="0" alt="covbij" />
        /// </para>
        /// <para>
        /// The array can also be regarded as storing the upper triangular part of a symmetric matrix ip by ip.<br />
        /// Dimension: <br />
        /// ip*(ip+1)/2
        /// </para>
        /// </param>
        public static void g02dk(int ip, int iconst, double[] p, double[,] c, double[] b, double rss, int idf, double[] se, double[] cov, out int ifail) {
            // ifail starts at 0 and is overwritten on every failure path below.
            ifail = 0;
            try {
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                int one = 1;
                // c is expected to have ip rows, so the row count used for c and its transposed
                // copy is ip.
                int n = ip;
                // c must be at least ip by iconst. An empty c is let through only when iconst is
                // 1.
                if ((c.Length <= 0) && (iconst == 1)) {
                } else if (c .GetLength(0) < n) {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if (c .GetLength(1) < iconst) {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if ((n) < 0) {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                } else if ((iconst) < 0) {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // c is copied transposed into column-major storage for the native side. For
                // example, with ip = 3 and iconst = 1, c1 is 1 by 3 and c[2,0] lands in c1[0,2].
                double[,] c1 = new double[iconst, n];
                if ((c.GetLength(0) > 0 && c.GetLength(1) > 0)) {
                    for (int i2 = 0; i2 < n; i2++) {
                        for (int j2 = 0; j2 < iconst; j2++) {
                            c1[j2, i2] = c[i2, j2];
                        }
                    }
                }
                // The workspace size is 2*ip*ip + ip*iconst + 2*iconst*iconst + 4*iconst. For
                // example, ip = 4 and iconst = 1 gives 32 + 4 + 2 + 4 = 42 doubles. The sign check
                // catches negative inputs and int overflow before new fails with a less specific
                // error.
                if (((((2*ip)*ip+ip*iconst)+(2*iconst)*iconst)+4*iconst) < 0) {
                    throw new SelteRia("The expression 2*ip*ip + ip*iconst + 2*iconst*iconst + 4*iconst evaluates to a negative value", -8000);
                }
                double[] wk = new double[((((2*ip)*ip+ip*iconst)+(2*iconst)*iconst)+4*iconst)] ;
                ifail = 1;
                // The 32-bit and 64-bit entry points differ only in where the buffer length goes
                // relative to ifail.
                if (IntPtr.Size == 4) {
                    G02DKFT32(ref one, ref ip, ref iconst, p, c1, ref n, b, ref rss, ref idf, se, cov, wk, b1, nag_comm_array_len, ref ifail);
                } else {
                    // rss and idf are value parameters here, so anything the native routine writes
                    // to them is not returned to the caller.
                    G02DKFT64(ref one, ref ip, ref iconst, p, c1, ref n, b, ref rss, ref idf, se, cov, wk, b1, ref ifail, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02dk";
                    
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String error_string = enc.GetString(b1);
                    MatchCollection parsed_errors = Regex.Matches(error_string, @"[a-zA-Z0-9---.\+]+");
                    int errcount = parsed_errors.Count;

                    // A missing licence is reported without parsing, because the buffer then holds
                    // no message record.
                    if (ifail == (-399)) {
                        
                        mess = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
");

                    } else if (errcount > 2) {

                        String errtype = parsed_errors[1].Value;

                        // The message code in token 1 must be numeric; otherwise the general catch
                        // reports -9000.
                        int val = int.Parse(errtype);
                        // Code 99994 with ifail 2 means c fails the full-rank condition. It is the
                        // only non-argument error this wrapper decodes.
                        if (errtype == @"99994" && (errcount == 3 && ifail == 2)) {

                            mess = String.Format(@"c does not give a model of full rank.");

                        }
                        else if (errtype == @"99995" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, iconst = {0}.
 Constraint: iconst > 0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99996" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, first dimension of array c = {0} and ip = {1}.
 Constraint: first dimension of array c >= ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99997" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, rss = {0}.
 Constraint: rss > 0.0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99998" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, iconst = {0} and ip = {1}.
 Constraint: iconst < ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99999" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0}.
 Constraint: ip >= 1.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99993" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, idf = {0}.
 Constraint: idf > 0.", parsed_errors[3].Value);

                        }
                        
                    }
                    
                    // The warning is always printed when ifail is nonzero, even if no branch
                    // supplied a message.
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
            } catch (SelteRia ex) {
                ifail = ex.ErrorNumber;
                string function = "g02dk";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                ifail = -9000;
                string function = "g02dk";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
    }
}
