using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        
        /// <summary>
        /// g02fc carries out the Durbin-Watson test for serial correlation amongst the residuals from the fitting of a general linear regression model.
        /// </summary>
        /// <param name="n">
        /// The number of observations used in the linear regression model.
        /// </param>
        /// <param name="ip">
        /// The number of independent variables in the linear regression model.
        /// </param>
        /// <param name="res">
        /// n observations on the dependent variables.
        /// <br />
        /// Dimension: <br />
        /// n
        /// </param>
        /// <param name="d">
        /// The Durbin-Watson test statistic.
        /// </param>
        /// <param name="pdl">
        /// The probability attached by the test of d lying inside 4-dl,dl,du,4-du,2, provided n and n-ip  are greater than 4. Otherwise pdl is returned as -1.0.
        /// </param>
        /// <param name="pdu">
        /// The probability attached by the test of d lying inside 4-du,du,2, provided du is defined. Otherwise pdu is returned as -1.0.
        /// </param>
        public static void g02fc(int n, int ip, double[] res, out double d, out double pdl, out double pdu, out int ifail) {
            // The out values are set to zero first so they are defined when an exception skips the
            // native call. On a normal return the native routine sets pdl and pdu to -1.0 when
            // they are undefined.
            d = 0.0;
            pdl = 0.0;
            pdu = 0.0;
            ifail = 0;

            try {
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                // The workspace has length n, so a negative n is rejected before allocation.
                if (n < 0) {
                    throw new SelteRia("The expression n evaluates to a negative value", -8000);
                }
                double[] wk = new double[n] ;
                ifail = 1;
                if (IntPtr.Size == 4) {
                    G02FCFT32(ref n, ref ip, res, out d, out pdl, out pdu, wk, b1, nag_comm_array_len, ref ifail);
                } else {
                    G02FCFT64(ref n, ref ip, res, out d, out pdl, out pdu, wk, b1, ref ifail, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02fc";
                    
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
                        // Identical residuals (ifail 3) and a residual mean far from zero (ifail
                        // 2) are data conditions, unlike the ifail 1 argument errors below.
                        if (errtype == @"99996" && (errcount == 3 && ifail == 3)) {

                            mess = String.Format(@"On entry, all residuals are identical.");

                        }
                        else if (errtype == @"99997" && (errcount == 4 && ifail == 2)) {

                            mess = String.Format(@"On entry, the mean of res is not approximately 0.0,
 = {0}.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99998" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, ip = {0}.
 Constraint: ip >= 1.", parsed_errors[3].Value);

                        }
                        else if (errtype == @"99999" && (errcount == 5 && ifail == 1)) {

                            mess = String.Format(@"On entry, n = {0} and ip = {1}.
 Constraint: n > ip.", parsed_errors[3].Value, parsed_errors[4].Value);

                        }
                        
                    }
                    
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
            } catch (SelteRia ex) {
                ifail = ex.ErrorNumber;
                string function = "g02fc";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                ifail = -9000;
                string function = "g02fc";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
    }
}
