using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        
        /// <summary>
        /// g02dn computes a test statistic from the solution of an upper triangular linear system, with its standard error and related <i>t</i>-statistic, its degrees of freedom and the probability associated with its two-tail distribution. If irank is less than ip, and the constraints support estimability then the estimate of b_2-T_12' T_11^(-1) b_1 is also computed and its standard error.
        /// </summary>
        /// <param name="ip">
        /// <para>
        /// The number of parameters (including the mean, if there is one) in the general linear regression model.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> ip &gt;= 1. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="irank">
        /// <para>
        /// As returned from any preceding call to g02dgf or g02dkf.
        /// </para>
        /// <para>
        /// <b>Constraint:</b> 0 &lt; irank &lt;= ip. <br />
        /// Condition: needs to satisfy some constraints. We encourage you to pass valid values to the function, validation is explicitly not done in c# interface functions. 
        /// </para>
        /// </param>
        /// <param name="b">
        /// If irank = ip then b must contain the solution <code>b<sub>T</sub></code>, to the linear system.
        /// <br />
        /// If irank &lt; ip then b contains <code>b<sub>2T</sub></code>, the last ip-irank elements of b (corresponding to the constrained variables). <br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="cov"><ul>
        /// <li>
        /// If irank = ip, cov contains the <strong>R</strong>-matrix (given by g02dkf or g02dgf), the Choleski decomposition of the cross-product matrix, stored packed by columns;
        /// </li>
        /// </ul>
        /// <ul>
        /// <li>
        /// <OL>
        /// <LI>
        /// If irank &lt; ip, and g02dkf has been called, then cov contains the <strong>R</strong>-matrix (given by g02dkf), stored packed by columns;
        /// </LI>
        /// <LI>
        /// otherwise cov contains the variance-covariance matrix of the parameter estimates given by g02dgf.
        /// </LI>
        /// </OL>
        /// 
        /// </li>
        /// </ul><br />
        /// Dimension: <br />
        /// ip*(ip+1)/2
        /// </param>
        /// <param name="p">
        /// If irank &lt; ip, p must contain the submatrix <code>T<sub>12</sub></code>, else p is not referenced.<br />
        /// Dimension: <br />
        /// ip*(ip+1)/2
        /// </param>
        /// <param name="f">
        /// If irank = ip, f must contain a p-vector, f; otherwise, f must contain the n-p constraints, defined by the matrix C, of g02dkf.
        /// </param>
        /// <param name="est">
        /// est = true if f is estimable, and est = false if not.
        /// </param>
        /// <param name="stat">
        /// <ul>
        /// <li>
        /// If irank = ip, stat = f's{G}b.
        /// </li>
        /// </ul>
        /// <ul>
        /// <li>
        /// If irank &lt; ip and est is returned as true, stat = stat_1 &amp; stat_2, respectively the statistics for testing that the constraints are estimable, and for testing hypotheses involving <code>b<sub>T</sub></code>.
        /// </li>
        /// </ul>
        /// <ul>
        /// <li>
        /// If irank &lt; ip and est is returned as false, stat = stat_2 only, for testing hypotheses about parameters not constrained to zero.
        /// </li>
        /// </ul>
        /// <br />
        /// If a standard error of 0.0 is encountered, stat is returned as -1.0 and ifail = 3.
        /// </param>
        /// <param name="sestat">
        /// The standard error of stat.
        /// </param>
        /// <param name="t">
        /// <code>abs(Statistic/Standard Error)</code>; a <i>t</i>-statistic with df degrees of freedom; t = -1.0, if a statistic with standard error 0.0 is encountered.
        /// </param>
        /// <param name="tol">
        /// The tolerance allowable for determining non-estimability of f when irank &lt; ip. It can be set by the user to force the estimability condition. A guideline is to set it to a small value, e.g., -1.0e-5, but the user should determine the value according to the problem. A value of EST = 1.0 indicates an estimable f for the given choice of tol. Thus, if for a given tol we set EST = 0.0 we can conclude that it is not an estimable f.
        /// </param>
        public static void g02dn(int ip, int irank, double[] b, double[] cov, double[] p, double[] f, out bool est, out double stat, out double sestat, out double t, double tol, out int ifail) {
            // The out values get defaults first so they are assigned on every path, including the
            // exception paths that never reach the native call.
            est = true;
            stat = 0.0;
            sestat = 0.0;
            t = 0.0;
            ifail = 0;

            try {
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                int nag_enum_arg_est = 0;
                // The workspace has length ip. A negative ip is caught here rather than surfacing
                // as an overflow from new.
                if (ip < 0) {
                    throw new SelteRia("The expression ip evaluates to a negative value", -8000);
                }
                double[] wk = new double[ip] ;
                ifail = 1;
                if (IntPtr.Size == 4) {
                    // est comes back as an integer because the native side has no boolean type. It
                    // is turned back into a bool after the error handling.
                    G02DNFT32(ref ip, ref irank, b, cov, p, f, out nag_enum_arg_est, out stat, out sestat, out t, ref tol, wk, b1, nag_comm_array_len, ref ifail);
                } else {
                    G02DNFT64(ref ip, ref irank, b, cov, p, f, out nag_enum_arg_est, out stat, out sestat, out t, ref tol, wk, b1, ref ifail, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02dn";
                    
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String error_string = enc.GetString(b1);
                    MatchCollection parsed_errors = Regex.Matches(error_string, @"[a-zA-Z0-9---.\+]+");
                    int errcount = parsed_errors.Count;

                    if (ifail == (-399)) {
                        
                        mess = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
");

                    } else if (errcount > 2) {

                        String errtype = parsed_errors[1].Value;

                        int val = int.Parse(errtype);
                        // Code 99995 with ifail 3 is a zero standard error. In that case the
                        // native routine returns stat and t as -1.0 rather than dividing.
                        if (errtype == @"99995" && (errcount == 3 && ifail == 3)) {

                            mess = String.Format(@"Standard error of statistic is 0.0.");

                        }
                        else if (errtype == @"99996" && (errcount == 3 && ifail == 2)) {

                            // Code 99996 with ifail 2 means irank equals ip, so no estimability
                            // check is done.
                            mess = String.Format(@"On entry, irank = ip, i.e., model of full rank.");

                        }
                        else if (errtype == @"99997" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, irank = {0} and ip = {1}.
 Constraint: irank <= ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99998" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, irank = {0}.
 Constraint: irank >= 1.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99999" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0}.
 Constraint: ip >= 1.", parsed_errors[3].Value);

                        }
                        
                    }
                    
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
                // Any nonzero integer reads as estimable. This line is reached only when no
                // exception was thrown, so on the exception paths est keeps its default of true.
                est = ((nag_enum_arg_est==0) ? false: true);
            } catch (SelteRia ex) {
                ifail = ex.ErrorNumber;
                string function = "g02dn";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                ifail = -9000;
                string function = "g02dn";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
    }
}
