using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        
        /// <summary>
        /// g02fa calculates standardized residuals and test statistics to detect outliers following the fitting of a general linear regression model.
        /// </summary>
        /// <param name="n">
        /// The number of observations in the linear regression model.
        /// </param>
        /// <param name="ip">
        /// The number of independent variables in the linear regression model.
        /// </param>
        /// <param name="nres">
        /// The number of residuals to be examined as possible outliers.
        /// </param>
        /// <param name="res">
        /// This array must contain the residuals of the nres observations to be examined.
        /// </param>
        /// <param name="h">
        /// This array must contain, for each observation to be examined, the leverage for that observation, i.e., the diagonal elements of the matrix <strong>Q</strong> <code>Q<sup>T</sup></code> (see Method).
        /// </param>
        /// <param name="rms">
        /// This parameter must contain the residual mean square from the calculations carried out in the main fitting function.
        /// </param>
        /// <param name="sres">
        /// This array contains the results of the function.
        /// <br />
        /// Dimension: <br />
        /// nres, 4
        /// </param>
        public static void g02fa(int n, int ip, int nres, double[] res, double[] h, double rms, double[,] sres, out int ifail) {
            // ifail starts at 0 and is overwritten on every failure path below.
            ifail = 0;
            try {
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                int one = 1;
                // sres has nres rows, one per residual examined, and 4 result columns.
                int n3 = nres;
                if (n3 < 0) {
                    throw new SelteRia("Invalid dimension for array sres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The results buffer is allocated column-major, 4 by nres, for the native side.
                // The caller's sres is checked only after the call, so a too-small sres is
                // reported only after the native routine has run.
                double[,] sres1 = new double[4, n3];
                ifail = 1;
                if (IntPtr.Size == 4) {
                    G02FAFT32(ref one, ref n, ref ip, ref nres, res, h, ref rms, sres1, ref n3, b1, nag_comm_array_len, ref ifail);
                } else {
                    G02FAFT64(ref one, ref n, ref ip, ref nres, res, h, ref rms, sres1, ref n3, b1, ref ifail, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02fa";
                    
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
                        if (errtype == @"99992" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, nres = {0} and n = {1}.
 Constraint: nres <= n.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99993" && (errcount == 6 && ifail == 3)) {

                            // Code 99993 with ifail 3 carries three values: the index, the
                            // residual and rms. So it needs six tokens where the other errors need
                            // four or five.
                            mess = String.Format(@"On entry, a value in res is too large for given rms.
 res[({0})-1] = {1} and
 rms = {2}.", parsed_errors[3].Value, parsed_errors[4].Value, parsed_errors[5].Value);

                        }
                        else if (errtype == @"99994" && (errcount == 5 && ifail == 2)) {

                            mess = String.Format(@"On entry, h[({0})-1] = {1}.
 Constraint: 0.0 < h[i] < 1.0, for all i.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99995" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, first dimension of array sres = {0} and nres = {1}.
 Constraint: first dimension of array sres >= nres.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99996" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, rms = {0}.
 Constraint: rms > 0.0.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99997" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0} and n = {1}.
 Constraint: n - 1 > ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        else if (errtype == @"99998" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0}.
 Constraint: ip >= 1.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99999" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, nres = {0}.
 Constraint: nres >= 1.", parsed_errors[3].Value);

                        }
                        
                    }
                    
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
                // sres needs at least nres rows. Its column count is not checked, so fewer than 4
                // columns would fail in the copy loop and be reported as -9000.
                if (sres.GetLength(0) < n3) {
                    throw new SelteRia("Invalid dimension for array sres : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                } else if (n3 < 0) {
                    throw new SelteRia("Invalid dimension for array sres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The copy back transposes sres1 into sres, so for example sres1[3,0] becomes
                // sres[0,3]. It runs even when ifail is nonzero.
                if ((sres.GetLength(0) > 0 && sres.GetLength(1) > 0)) {
                    for (int i2 = 0; i2 < n3; i2++) {
                        for (int j2 = 0; j2 < 4; j2++) {
                            sres[i2, j2] = sres1[j2, i2];
                        }
                    }
                }
            } catch (SelteRia ex) {
                ifail = ex.ErrorNumber;
                string function = "g02fa";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                ifail = -9000;
                string function = "g02fa";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
    }
}
