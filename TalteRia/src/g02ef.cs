using System;
using System.Text;

using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G02
    {



        /// <summary>
        /// The function type you must pass to g02ef
        /// </summary>
        /// <param name="flag">
        /// Parameter to identify the message type.
        /// </param>
        /// <param name="@var">
        /// Parameter associated with the &quot;flag&quot;.
        /// </param>
        /// <param name="val">
        /// Parameter associated with the &quot;flag&quot;.
        /// </param>
        public delegate void G02EF_MONFUN(String flag, int @var, double val);



        /// <summary>
        /// g02ef selects a subset from a list of independent variables for use in a stepwise linear regression.
        /// </summary>
        /// <param name="m">
        /// The maximum number of independent variables allowed in the model.
        /// </param>
        /// <param name="n">
        /// The number of independent variables.
        /// </param>
        /// <param name="wmean">
        /// The mean of the dependent variable.
        /// </param>
        /// <param name="c">
        /// <img src="g02ef_c.gif" border="0" alt="c" />
        /// for j = 1,2,...,n+1.
        /// </param>
        /// <param name="sw">
        /// <img src="g02ef_sw.gif" border="0" alt="sw" />
        /// (see below), if x[i,j+1] is available for selection; otherwise zero.
        /// </param>
        /// <param name="isx">
        /// Must be set:
        /// <br />
        /// to 1 if the variable can be selected for inclusion in the model,
        /// <br />
        /// to 2 if this variable must be forced into the model,
        /// <br />
        /// to 3 if this variable is fixed and
        /// <br />
        /// to 0 if this variable is not available for selection, otherwise fin and fout are used to determine the selection sequence.
        /// </param>
        /// <param name="fin">
        /// A value to determine if a variable may be included in a model - see isx above. If n&gt;0 the default can be used. If fin = f1 and fout=f2 then f2cannot be greater than f1. If on exit it is found that f2&gt;f1 then the function will reset both to the average of their values.
        /// </param>
        /// <param name="fout">
        /// A value to determine at what point variables may be removed from a model - see tau below. If n&gt;0 the default can be used.
        /// </param>
        /// <param name="tau">
        /// A value to determine whether variables can be switched during stepping through model sizes. If tau is input as 0.0 or a positive real value, it represents a relative change in the value of the variance ratio which indicates that no switching takes place in a size-cycle. If tau is input as a negative real value, no switching takes place. If tau is input as zero a default is selected.
        /// </param>
        /// <param name="b">
        /// Least-squares estimates of regression parameters.
        /// <br />
        /// Dimension: <br />
        /// ip, where ip = number of parameters in the model = 1 + number of independent variables in model.
        /// </param>
        /// <param name="se">
        /// The standard errors of the regression parameter estimates.
        /// <br />
        /// Dimension: <br />
        /// ip
        /// </param>
        /// <param name="rsq">
        /// The square of the multiple correlation coefficient.
        /// </param>
        /// <param name="rms">
        /// The residual mean square.
        /// </param>
        /// <param name="df">
        /// The degrees of freedom for the residual mean square.
        /// </param>
        /// <param name="monlev">
        /// Indicates the amount of information helper routine printout produced. The printout goes to a file logged via   pmf pmf   with file id 7. The available settings are as follows:
        /// <br />
        /// 0 no monitoring printout;
        /// <br />
        /// 1 a single line of output is printed at each step of the selection process giving details of the action taken and the variables involved;
        /// <br />
        /// &gt;1 in addition to those actions for monlev=1, details are given of all of the residual sums of squares produced when a variable is being considered for selection or deletion.
        /// </param>
        /// <param name="monfun">
        /// Null reference, The helper function is intended solely to display the values of progress variables.
        /// <br />
        /// Its use is optional. If before the call to the main function both callbacks are made inactive (ie.. the C# pointers are set to null references), then no callback will take place. OTHERWISE the user MUST define this function.
        /// <br />
        /// The following is a list of the recognised flag strings and the values of the corresponding ivalue and rvalue parameters. Any unrecognised strings should be ignored. All available information is displayed in all cases.
        /// </param>
        public static void g02ef(int m, int n, double[] wmean, double[] c, double sw, int[] isx, double fin, double fout, double tau, double[] b, double[] se, out double rsq, out double rms, out int df, int monlev, G02EF_MONFUN monfun, out int ifail) {
            // The out values are set to zero first so they are defined even when an exception
            // skips the native call.
            rsq = 0.0;
            rms = 0.0;
            df = 0;
            ifail = 0;

            try {
                byte[] b1 = new byte[200]; var nag_comm_array_len = 200;
                // These one-element arrays are passed as workspace. The native routine is given no
                // length for them.
                int[] wk_int_type = new int[1];
                double[] wk_real_type = new double[1];
                ifail = 1;
                if (IntPtr.Size == 4) {
                    // The helper delegate is created just before the call and stays referenced
                    // until the call returns. This keeps the garbage collector from reclaiming it
                    // while native code may still invoke it.
                    G02EF_MONFUNH32 monfunh_g02ef_helper_delegate_instance = new G02EF_MONFUNH32(monfunh_g02ef_helper_delegate_method32);
                    // The print logger and its delegate are passed so native monitoring output can
                    // reach PrintManager. monfun itself is passed alongside the helper, which
                    // forwards each callback to it.
                    G02EFFT32(PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref m, ref n, wmean, c, ref sw, isx, ref fin, ref fout, ref tau, b, se, out rsq, out rms, out df, ref monlev, monfun, monfunh_g02ef_helper_delegate_instance, wk_int_type, wk_real_type, b1, nag_comm_array_len, ref ifail);
                } else {
                    G02EF_MONFUNH64 monfunh_g02ef_helper_delegate_instance = new G02EF_MONFUNH64(monfunh_g02ef_helper_delegate_method64);
                    // The 64-bit entry point takes the buffer length after ifail, whereas the
                    // 32-bit one takes it before.
                    G02EFFT64(PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref m, ref n, wmean, c, ref sw, isx, ref fin, ref fout, ref tau, b, se, out rsq, out rms, out df, ref monlev, monfun, monfunh_g02ef_helper_delegate_instance, wk_int_type, wk_real_type, b1, ref ifail, nag_comm_array_len);
                }
                if (ifail != 0) {
                    string mess = "";
                    string function = "g02ef";
                    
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
                        // Only a bad monlev (code 110) and a failed allocation (ifail -999) are
                        // decoded. All other failures print just the ifail value.
                        if (errtype == @"110" && (errcount == 4 && ifail == 1)) {

                            mess = String.Format(@"On entry, monlev = {0}.
 Constraint: monlev = 0 , 1.", parsed_errors[3].Value);

                        }
                        else if (errcount == 3 && ifail == -999) {

                            mess = String.Format(@"Dynamic memory allocation failed.");

                        }
                        
                    }
                    
                    PrintManager.Warning("\n  Message \n" + mess + "\n    Call to    " + function + " returned with ifail = " + ifail + "\n");
                }
            } catch (SelteRia ex) {
                ifail = ex.ErrorNumber;
                string function = "g02ef";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + function + " returned with ifail " + ifail + "\n");
            } catch (Exception ex) {
                ifail = -9000;
                string function = "g02ef";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + function + " returned with ifail -9000, execution failed. ");
            }
        }
        
        //monfunh_g02ef_helper is a helper function whose address is an argument to the native function.
        //It mediates between the native interface and C#, and converts the flag bytes to a string before calling the user's G02EF_MONFUN.
        private static void monfunh_g02ef_helper_delegate_method32(G02EF_MONFUN monfun, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] flag, int flag_len, ref int @var, ref double val, IntPtr iuser_ptr, IntPtr ruser_ptr) {
            // The native side passes flag as raw bytes. The 32-bit helper receives their length
            // before var, and the 64-bit helper after ruser_ptr, matching each platform's calling
            // convention.
            String flag_h1;
            flag_h1 = MelraFen.getStringFromByteArray(flag);
            // The user callback gets var and val by value, so changes it makes are not seen by the
            // native routine.
            monfun(flag_h1, @var, val);
        }
        private static void monfunh_g02ef_helper_delegate_method64(G02EF_MONFUN monfun, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] flag, ref int @var, ref double val, IntPtr iuser_ptr, IntPtr ruser_ptr, int flag_len) {
            String flag_h1;
            flag_h1 = MelraFen.getStringFromByteArray(flag);
            monfun(flag_h1, @var, val);
        }
    }
}
