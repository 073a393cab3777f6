using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Text;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Linq;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// <para><b>E04AB</b> locates a minimum of a continuous function of one variable using function values only.</para>
        /// <tb_remark/>
        /// <para><b>VARIANT 1</b></para>
        ///     
        /// <remarks>
        /// <para><b>More Information on the algorithm?</b>, <a  href="e04ab"> Help Page</a></para></remarks>
        /// </summary>
        /// <param name="funct"> FUNCT must evaluate the function f(xc) for a given value xc. </param>
        /// <param name="e1"> If e2 = 0.0, E04AB ends as soon as an interval of length not greater than e1 is found containing the minimum. (e1 > 0.0.) </param>
        /// <param name="e2"> If e2 > 0.0, the routine ends when this interval has length no greater than e1 + e2|x|, where x is the point within this interval at which f is least. (e2 >= 0.0.)  </param>
        /// <param name="a"> An interval containing the minimum must be supplied by the user and is defined by [a,b]. (a < b.) </param>
        /// <param name="b"> An interval containing the minimum must be supplied by the user and is defined by [a,b]. (a < b.) </param>
        /// <param name="maxcal"> maxcal specifies the maximum number of calls to the user-supplied function (funct) allowed to E04AB. (maxcal >= 3.)  </param>
        /// <param name="x"> The estimated position of the minimum. </param>
        /// <param name="f"> The least value found for the function. </param>
        /// <param name="ifail"> ifail = 0 unless the routine detects an error (see Section [Error Indicators and Warnings]).  </param>
        public static void e04ab(E04AB_FUNCT funct, ref double e1, ref double e2, ref double a, ref double b, ref int maxcal, out double x, out double f, out int ifail)
        {
            x = 0;
            f = 0;

            ifail = 0;

            try
            {
                // The NAG Delegate
                E04AB_FUNCTH functh_e04ab_helper_delegate = new E04AB_FUNCTH(functh_e04ab_helper_delegate_method);

                // Local variables 
                Byte[] fail = new Byte[200];
                int failLength = 200;

                int[] badCallNumber = new int[1];
                double[] dummyParam = new double[1];

                // ifail goes in by reference, so the native routine sees 1 on entry. Whatever it
                // leaves there decides whether a message is built below.
                ifail = 1;
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. This picks the
                // native entry point that matches the running process.
                if (System.IntPtr.Size == 4)
                {
                    // The 32-bit entry point takes failLength before ifail and the 64-bit one
                    // takes it after. Keep each argument list in the order of its own import.
                    E04ABFT32(funct, functh_e04ab_helper_delegate, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, badCallNumber, dummyParam, fail, failLength, ref ifail);
                }
                else
                {
                    E04ABFT64(funct, functh_e04ab_helper_delegate, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, badCallNumber, dummyParam, fail, ref ifail, failLength);
                }
                if (ifail != 0)
                {
                    String complete_Error_Message = "", functionName = "e04ab";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    // The native routine writes its diagnostic as ASCII text into the 200-byte
                    // fail buffer. Unused bytes decode as NUL characters, which the token pattern
                    // below skips.
                    string error_message = encoding.GetString(fail);

                    // The pattern keeps runs of letters, digits, '-', '.' and '+' as tokens.
                    // items[1] holds the message code and items[3] onward hold the reported
                    // values, so matchLength is the token count the message shape expects.
                    MatchCollection items = Regex.Matches(error_message.ToString(), @"[a-zA-Z0-9---.\+]+");
                    int matchLength = items.Count;

                    /*****************************************************************************
                     * BUILD the error message.
                     * 
                     *  Parameters should look like this:
                     *  1 = 99999
                     *  2 = 0
                     *  3 = variable 1
                     *  4 = variable 2 
                     ******************************************************************************/
                    if (ifail == -399)
                    {
                        // ifail -399 is checked before any token parsing, so this message does not
                        // depend on what the fail buffer holds.
                        complete_Error_Message = String.Format("Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchLength > 2)
                    {
                        String error = items[1].Value;
                        // items[1] must be an integer. If it is not, int.Parse throws
                        // FormatException, the general catch below reports it, and ifail becomes
                        // -9000.
                        int errorCode = int.Parse(error);


                        // A branch is chosen only when the code, the token count and ifail all
                        // agree. If none matches, the warning is still printed, with an empty
                        // message text and the returned ifail.
                        if (error == "1" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 3.", items[3].Value);
                        }
                        else if (error == "2" && matchLength == 6 && ifail == 2)
                        {
                            complete_Error_Message = String.Format("On entry, a = {0}, e2 = {1} and\n b = {2}.\n Constraint: a + e2 < b.", items[3].Value, items[4].Value, items[5].Value);
                        }
                        else if (error == "3" && matchLength == 4 && ifail == 3)
                        {
                            complete_Error_Message = String.Format("The maximum number of function calls, {0}, have been\nperformed. This may have happened simply because maxcal was set\ntoo small for the particular problem, or may be due to a mistake in the\nuser-supplied function funct. If no mistake can be found in funct,\nrestart E04AB (preferably with the values of a and b\ngiven on exit from the previous call to E04AB).", items[3].Value);
                        }
                    }

                    // Output the Error Message.
                    PrintManager.Warning("\n" + "  Message " + "\n" + complete_Error_Message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagE)
            {
                // SelteRia is caught before Exception, so its own ErrorNumber reaches the
                // caller. Every other exception maps to -9000.
                ifail = nagE.ErrorNumber;
                String functionName = "e04ab";
                PrintManager.Warning("\n" + "  Message : " + nagE.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Any exception that is not a SelteRia is turned into ifail = -9000 and a
                // warning. Nothing is rethrown to the caller.
                ifail = -9000;
                String functionName = "e04ab";
                PrintManager.Warning("\n" + "  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Helper Delegated used by e04ab_helper_delegate
        /// </summary>
        /// <param name="funct">-</param>
        /// <param name="xc">-</param>
        /// <param name="fc">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void functh_e04ab_helper_delegate_method(E04AB_FUNCT funct, ref double xc, out double fc, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // The native side calls this adapter with its own pointer arguments. Only xc reaches
            // the user's funct, and fc is returned through the out parameter.
            funct(xc, out fc);
        }

        /// <summary>
        ///<para><b>E04BB</b> locates a minimum of a continuous function of one variable by seeking an interval of uncertainty containing the minimum using function and first derivative values. </para>
        ///<tb_remark/>
        ///<para><b>VARIANT 1</b></para>
        ///
        ///<remarks>
        /// <para><b>More Information on the algorithm?</b>, <a  href="e04bb"> Help Page</a></para>
        ///</remarks>
        /// </summary>
        /// <param name="funct"> FUNCT must evaluate the function f(xc) and its derivatives g(xc) for a given value xc. </param>
        /// <param name="e1"> If e2 = 0.0, E04BB ends as soon as an interval of length not greater than e1 has been found containing the minimum. (e1 > 0.0.) </param>
        /// <param name="e2"> If e2 > 0.0, the routine ends when this interval has length no greater than e1 + e2|x|, where x is the point within this interval at which f is least. (e2 >=0.0.)   </param>
        /// <param name="a"> An interval containing the minimum must be supplied by the user and is defined by [a,b]. (a < b.) </param>
        /// <param name="b"> An interval containing the minimum must be supplied by the user and is defined by [a,b]. (a < b.) </param>
        /// <param name="maxcal"> maxcal specifies the maximum number of calls to the user-supplied function (funct) allowed to E04BB. (maxcal >= 2.)  </param>
        /// <param name="x"> The estimated position of the minimum. </param>
        /// <param name="f"> The least value found for the function. </param>
        /// <param name="g"> The value of the first derivative at the final point x. </param>
        /// <param name="ifail"> ifail = 0 unless the routine detects an error (see Section [Error Indicators and Warnings]). </param>
        public static void e04bb(E04BB_FUNCT funct, ref double e1, ref double e2, ref double a, ref double b, ref int maxcal, out double x, out double f, out double g, out int ifail)
        {
            x = 0;
            f = 0;
            g = 0;

            ifail = 0;

            try
            {
                // The NAG Delegate
                E04BB_FUNCTH functh_e04bb_helper_delegate = new E04BB_FUNCTH(functh_e04bb_helper_delegate_method);

                // Local variables 
                Byte[] fail = new Byte[200];
                int failLength = 200;

                int[] badCallNumber = new int[1];
                double[] dummyParam = new double[1];

                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    // Same argument layout as e04ab, plus g. failLength comes before ifail on
                    // 32-bit and after it on 64-bit.
                    E04BBFT32(funct, functh_e04bb_helper_delegate, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, out g, badCallNumber, dummyParam, fail, failLength, ref ifail);
                }
                else
                {
                    E04BBFT64(funct, functh_e04bb_helper_delegate, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, out g, badCallNumber, dummyParam, fail, ref ifail, failLength);
                }
                if (ifail != 0)
                {
                    String complete_Error_Message = "", functionName = "e04bb";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    string error_message = encoding.GetString(fail);

                    MatchCollection items = Regex.Matches(error_message.ToString(), @"[a-zA-Z0-9---.\+]+");
                    int matchLength = items.Count;

                    /*****************************************************************************
                     * BUILD the error message.
                     * 
                     *  Parameters should look like this:
                     *  1 = 99999
                     *  2 = 0
                     *  3 = variable 1
                     *  4 = variable 2 
                     ******************************************************************************/
                    if (ifail == -399)
                    {
                        complete_Error_Message = String.Format("Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchLength > 2)
                    {
                        String error = items[1].Value;
                        int errorCode = int.Parse(error);


                        // For e04bb, error "1" means two different things: with 5 tokens and ifail
                        // 1 it is the interval check, and with 4 tokens and ifail 2 it is the call
                        // limit. The token count and ifail must both be compared.
                        if (error == "1" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, a + e2 = {0} and\n b = {1}.\n Constraint: a + e2 < b.", items[3].Value, items[4].Value);
                        }
                        else if (error == "2" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 2.", items[3].Value);
                        }
                        else if (error == "1" && matchLength == 4 && ifail == 2)
                        {
                            complete_Error_Message = String.Format("The maximum number of function calls, {0}, have been\nperformed. This may have happened simply because maxcal was set\ntoo small for the particular problem, or may be due to a mistake in the\nuser-supplied function funct. If no mistake can be found in funct,\nrestart E04BB (preferably with the values of a and b\ngiven on exit from the previous call to E04BB).", items[3].Value);
                        }
                    }

                    // Output the Error Message.
                    PrintManager.Warning("\n" + "  Message " + "\n" + complete_Error_Message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagE)
            {
                ifail = nagE.ErrorNumber;
                String functionName = "e04bb";
                PrintManager.Warning("\n" + "  Message : " + nagE.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String functionName = "e04bb";
                PrintManager.Warning("\n" + "  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Helper Delegated used by e04bb_helper_delegate
        /// </summary>
        /// <param name="funct">-</param>
        /// <param name="xc">-</param>
        /// <param name="fc">-</param>
        /// <param name="gc">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void functh_e04bb_helper_delegate_method(E04BB_FUNCT funct, ref double xc, out double fc, out double gc, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // Adapts the native callback to the user's delegate. fc and gc flow back through out
            // parameters.
            funct(xc, out fc, out gc);
        }

        /// <summary>
        /// used within <see ref="e04cb">e04cb</see> as monit. 
        /// </summary>
        /// <param name="fmin">The smallest height in the simplex found so far to date by E04CB. </param>
        /// <param name="fmax">The highest height in the simplex found so far to date by E04CB.  </param>
        /// <param name="sim">An array, dimensioned [n + 1][n] containing the vertices in the current simplex being operated on by E04CB. sim[i - 1][j - 1] has been set to the j-th variable value for the i-th vertex in the simplex where j = 1, 2, ..., n and i = 1,2, ..., n + 1. A vertex of the simplex is defined as a set of n variable values and the length of the simplex is the distance between the furthest spaced simplex vertices.</param>
        /// <param name="n">The current number of variables in the problem.  </param>
        /// <param name="ncall">The number of evaluations of funct made by E04CB to date.  </param>
        /// <param name="serror">A measure of the spread of the heights in the simplex given by sqrt((1/n + 1)* sum(i = 1 to n + 1)(fi - f(xtilde))^2), where fi is the function value at the i-th vertex in the simplex and f(xtilde) is the function value at the centroid xtilde.  </param>
        /// <param name="vratio">The ratio of the volume of the current simplex being used in the current application of the Nelder and Mead algorithm to the volume of the initial simplex set up by E04CB from n, xinit and e1. A small value of vratio may indicate that the corresponding value of x(in x) returned by E04CB is a near stationary point. That is, a point at which the curvature of the function is small in directions towards all the other simplex vertices.</param>
        public static void e04cbk (double fmin, double fmax, double [,] sim, int n, int ncall, double serror, double vratio)
        {
        }

        /// <summary>
        /// <para>e04cb attempts to find an unconstrained minimum of a function of <c>n</c> variables.</para>
        /// <tb_remark/>
        /// <para><b>VARIANT 1</b></para>
        /// 
        /// <remarks>
        /// <para><b>More Information on the algorithm?</b>, <a  href="e04cb"> Help Page</a></para>
        /// </remarks>
        /// </summary>
        /// <param name="n"> The number of variables in the function to be minimized. (n >= 1)  </param>
        /// <param name="x"> x must contain an initial estimate of the position of the minimum. </param>
        /// <param name="f"> The lowest function value found. </param>
        /// <param name="tolf">The termination criterion with respect to the function values (see Section [Accuracy]).  </param>
        /// <param name="tolx">The termination criterion with respect to the x values (see Section [Accuracy]). </param>
        /// <param name="funct"> FUNCT must evaluate the function f(x) for a given vector x. </param>
        /// <param name="monit"><para> The user may supply details of a routine to monit (monitor the minimization progress) in MONIT.</para>
        /// <para>
        /// if MONIT is not required, the routine e04cbk may be supplied as the actual argument. The description
        /// of the specification for MONIT is given with e04cbk.</para>
        /// </param>
        /// <param name="maxcal">The limit on the number of evaluations of FUNCT to be allowed.</param>
        /// <param name="ifail">ifail = 0 unless the routine detects an error(Section[Error Indicators and Warnings])</param>
        public static void e04cb(int n, double[] x, out double f, double tolf, double tolx, E04CB_FUNCT funct, E04CB_MONIT monit, int maxcal, out int ifail)
        {
            f = 0;

            ifail = 0;

            try
            {
                // Local variables 
                Byte[] fail = new Byte[200];
                int failLength = 200;

                int[] badCallNumber = new int[1];
                double[] dummyParam = new double[1];

                // Dummy parameters.
                int monit_is_passed = 1;

                // The NAG Delegate
                E04CB_FUNCTH functh_e04cb_helper_delegate = new E04CB_FUNCTH(functh_e04cb_helper_delegate_method);
                // Both adapter delegates are locals that live for the whole native call, because
                // the call does not return until minimisation ends.
                E04CB_MONITH monith_e04cb_helper_delegate = new E04CB_MONITH(monith_e04cb_helper_delegate_method);

                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    // monit_is_passed is always 1 here, so the native routine always receives the
                    // monit delegate and its adapter.
                    E04CBFT32(ref monit_is_passed, ref n, x, out f, ref tolf, ref tolx, funct, functh_e04cb_helper_delegate, monit, monith_e04cb_helper_delegate, ref maxcal, badCallNumber, dummyParam, fail, failLength, ref ifail);
                }
                else
                {
                    E04CBFT64(ref monit_is_passed, ref n, x, out f, ref tolf, ref tolx, funct, functh_e04cb_helper_delegate, monit, monith_e04cb_helper_delegate, ref maxcal, badCallNumber, dummyParam, fail, ref ifail, failLength);
                }
                if (ifail != 0)
                {
                    String complete_Error_Message = "", functionName = "e04cb";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    string error_message = encoding.GetString(fail);

                    MatchCollection items = Regex.Matches(error_message.ToString(), @"[a-zA-Z0-9---.\+]+");
                    int matchLength = items.Count;

                    /*****************************************************************************
                     * BUILD the error message.
                     * 
                     *  Parameters should look like this:
                     *  1 = 99999
                     *  2 = 0
                     *  3 = variable 1
                     *  4 = variable 2 
                     ******************************************************************************/
                    if (ifail == -399)
                    {
                        complete_Error_Message = String.Format("Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchLength > 2)
                    {
                        String error = items[1].Value;
                        int errorCode = int.Parse(error);


                        // e04cb reports input errors with codes 1001 to 1005 under ifail 1, and
                        // reports the call limit as 1006 under ifail 2.
                        if (error == "1001" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", items[3].Value);
                        }
                        else if (error == "1002" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, tolx = 0.0 and\n tolf = {0}.\n Constraint: if tolx = 0.0 then tolf is greater than or equal to\nthe machine precision value as defined by the routine x02aj .", items[3].Value);
                        }
                        else if (error == "1003" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, tolf = 0.0 and tolx = {0}.\n Constraint: if tolf = 0.0 then tolx is greater than or equal to\nthe machine precision value as defined by the routine x02aj .", items[3].Value);
                        }
                        else if (error == "1004" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, tolf = {0} and\n tolx = {1}.\n Constraint: if tolf != 0.0 and tolx != 0.0 then both should be\ngreater than or equal to the machine precision value as defined by the routine x02aj .", items[3].Value, items[4].Value);
                        }
                        else if (error == "1005" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.", items[3].Value);
                        }
                        else if (error == "1006" && matchLength == 3 && ifail == 2)
                        {
                            complete_Error_Message = String.Format("maxcal function evaluations have been completed without\nany other termination test passing.\nCheck the coding of funct before\nincreasing the value of maxcal.");
                        }
                        else if (matchLength == 3 && ifail == -999)
                        {
                            complete_Error_Message = String.Format("Dynamic memory allocation failed.");
                        }
                    }

                    // Output the Error Message.
                    PrintManager.Warning("\n" + "  Message " + "\n" + complete_Error_Message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagE)
            {
                ifail = nagE.ErrorNumber;
                String functionName = "e04cb";
                PrintManager.Warning("\n" + "  Message : " + nagE.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String functionName = "e04cb";
                PrintManager.Warning("\n" + "  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Helper Delegated used by e04cb_helper_delegate
        /// </summary>
        /// <param name="funct">-</param>
        /// <param name="n">-</param>
        /// <param name="xc_ptr">-</param>
        /// <param name="fc">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void functh_e04cb_helper_delegate_method(E04CB_FUNCT funct, ref int n, IntPtr xc_ptr, out double fc, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // Local Array Variables 
            double[] xc = new double[n];

            // The native point is copied into a fresh managed array of n doubles on each call.
            // Changes funct makes to xc are not written back.
            System.Runtime.InteropServices.Marshal.Copy(xc_ptr, xc, 0, n);
            funct(n, xc, out fc);
        }

        /// <summary>
        /// Helper Delegated used by e04cb monitoring
        /// </summary>
        /// <param name="monit">-</param>
        /// <param name="fmin">-</param>
        /// <param name="fmax">-</param>
        /// <param name="sim_transpose_ptr">-</param>
        /// <param name="n">-</param>
        /// <param name="ncall">-</param>
        /// <param name="serror">-</param>
        /// <param name="vratio">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void monith_e04cb_helper_delegate_method(E04CB_MONIT monit, ref double fmin, ref double fmax, IntPtr sim_transpose_ptr, ref int n, ref int ncall, ref double serror, ref double vratio, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // The simplex arrives from native memory as (n + 1) * n doubles and is rebuilt as an
            // [n + 1, n] array for monit.
            double[,] sim = new double[n + 1, n];

            double[] sim_transpose_array = new double[(n + 1) * n];
            // The copy length must match the native simplex size. For n = 2 that is 3 * 2 = 6
            // doubles.
            System.Runtime.InteropServices.Marshal.Copy(sim_transpose_ptr, sim_transpose_array, 0, (n + 1) * n);
        
            for (int i = 0; i < n + 1; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    // Element (i, j) is read from flat position j * (n + 1) + i (column-major, all
                    // n + 1 vertices). For n = 2, sim[1, 0] comes from index 1 and sim[0, 1] from index 3.
                    sim[i, j] = sim_transpose_array[j * (n + 1) + i];
                }
            }

            // fmin, fmax, ncall, serror and vratio are passed by value. Nothing monit does is
            // returned to the native routine.
            monit(fmin, fmax, sim, n, ncall, serror, vratio);
        }

        /// <summary>
        /// <para><b> E04DG</b> is designed to minimize an unconstrained function F(x1, x2, x3,..., xn) 
        /// of n variables x1, x2,..., xn.You must supply an initial approximation in the form of a 
        /// vector <c>x</c>. Then the procedure performs the minimization by an iterative algorithm. 
        /// The method used is a pre-conditioned, limited memory quasi-Newton conjugate gradient 
        /// method with storage limited to a given number, m, say, of vector pairs. 
        /// Normally the method converges in fewer iterations for larger m.
        /// However the storage requirements increase with larger m; therefore some 
        /// experimentation may be needed to find the most effective value of m for any particular example.
        /// </para> 
        /// <tb_remark />
        /// <para><b>VARIANT 1</b></para>
        /// <remarks>
        /// <para><b>More Information on the algorithm?</b>, <a  href="e04dg"> Help Page</a></para>
        /// </remarks>
        /// </summary>
        /// <param name="n">The number of variables, n</param>
        /// <param name="objfun">
        /// <para> Must return the value of the objective function and its gradient at 
        /// a specified point.</para>
        /// </param>
        /// <param name="iter">The number of iterations performed.</param>
        /// <param name="objf">The value of the objective function, F(x) at the point (approximately minimum) which concludes the iterations.</param>
        /// <param name="objgrd">gradient of the objective function,</param>
        /// <param name="x">approximate solution.</param>
        /// <param name="options">A dataType, e04dgOptions, which holds the optional arguments 
        /// and the message output used by e04dg.</param>
        /// <param name="ifail">ifail = 0 unless the routine detects an error (see Section [Error Indicators and Warnings]).</param>
        public static void e04dg(int n, E04DG_OBJFUN objfun, out int iter, out double objf, double[] objgrd, double[] x, e04dgOptions options, out int ifail)
        {
            // Initialize unassigned out parameters.
            iter = 0;
            objf = 0;

            ifail = 0;

            try
            {
                // Local variables 
                Byte[] fail = new Byte[200];
                int failLength = 200;

                int[] badCallNumber = new int[1];
                double[] dummyParam = new double[1];

                // dummy parameters for pointer passing
                string commsString = "E04DGF";
                byte[] commsStringPassed = new byte[6];
                // The routine name is passed as a fixed 6-byte field with comms_length 6. The
                // string and the length must change together.
                Byte[] comms = MelraFen.GetByteArrayFromString(commsString, 6, commsStringPassed);
                int comms_length = 6;

                // The NAG Delagate
                E04DG_OBJFNH objfnh_e04dg_helper_delegate = new E04DG_OBJFNH(objfnh_e04dg_helper_delegate_method);


                // This stops negative n before allocation. With n = -1 the value n + 1 is 0, which
                // passes and allocates an empty iwork.
                if (n + 1 < 0)
                {
                    throw new SelteRia("The expression n + 1 evaluates to a negative value", -8000);
                }

                // Allocate memory to dynamic arrays. 
                int[] iwork = new int[(n + 1)];
                // 13 * n is negative for negative n, and also when it overflows int, which happens
                // for n above about 165 million. Both cases are rejected before allocation.
                if (13 * n < 0)
                {
                    throw new SelteRia("The expression 13*n evaluates to a negative value", -8000);
                }
                // For n = 10, work holds 130 doubles and iwork holds 11 ints.
                double[] work = new double[(13 * n)];
                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    // The 32-bit entry point takes the fail buffer length straight after the
                    // buffer, while the 64-bit one takes comms_length and failLength after ifail.
                    // Each argument list must keep the order of its own import, or lengths and
                    // pointers are read from the wrong slots.
                    E04DGFT32(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, objfun, objfnh_e04dg_helper_delegate, out iter, out objf, objgrd, x, iwork, work, badCallNumber, dummyParam, options.lwsav, options.iwsav, options.rwsav, comms, comms_length, fail, failLength, ref ifail);
                }
                else
                {
                    // options.lwsav, iwsav and rwsav carry the option state into the native call.
                    // The same e04dgOptions object must have been set up for e04dg.
                    E04DGFT64(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, objfun, objfnh_e04dg_helper_delegate, out iter, out objf, objgrd, x, iwork, work, badCallNumber, dummyParam, options.lwsav, options.iwsav, options.rwsav, comms, fail, ref ifail, comms_length, failLength);
                }
                if (ifail != 0)
                {
                    String complete_Error_Message = "", functionName = "e04dg";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    string error_message = encoding.GetString(fail);

                    MatchCollection items = Regex.Matches(error_message.ToString(), @"[a-zA-Z0-9---.\+]+");
                    int matchLength = items.Count;

                    /*****************************************************************************
                     * BUILD the error message.
                     * 
                     *  Parameters should look like this:
                     *  1 = 99999
                     *  2 = 0
                     *  3 = variable 1
                     *  4 = variable 2 
                     ******************************************************************************/
                    if (ifail == -399)
                    {
                        complete_Error_Message = String.Format("Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchLength > 2)
                    {
                        String error = items[1].Value;
                        int errorCode = int.Parse(error);


                        // e04dg uses code "1" for every failure and tells them apart only by ifail
                        // (3, 4, 6, 7, 8, 9).
                        if (error == "1" && matchLength == 3 && ifail == 3)
                        {
                            complete_Error_Message = String.Format("Too many iterations.");
                        }
                        else if (error == "1" && matchLength == 3 && ifail == 4)
                        {
                            complete_Error_Message = String.Format("Computed upper bound on step length is too small.");
                        }
                        else if (error == "1" && matchLength == 3 && ifail == 6)
                        {
                            complete_Error_Message = String.Format("Current point cannot be improved upon.");
                        }
                        else if (error == "1" && matchLength == 3 && ifail == 7)
                        {
                            complete_Error_Message = String.Format("Large errors found in the derivatives.");
                        }
                        else if (error == "1" && matchLength == 3 && ifail == 8)
                        {
                            complete_Error_Message = String.Format("Gradient at the starting point is too small.");
                        }
                        else if (error == "1" && matchLength == 4 && ifail == 9)
                        {
                            complete_Error_Message = String.Format("On entry, n = {0}.\n Constraint: n > 0.", items[3].Value);
                        }
                        else if (matchLength == 3 && ifail < 0)
                        {
                            complete_Error_Message = String.Format("User requested termination.");
                        }
                    }

                    // Output the Error Message.
                    options.Warning("\n" + "  Message " + "\n" + complete_Error_Message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagE)
            {
                ifail = nagE.ErrorNumber;
                String functionName = "e04dg";
                options.Warning("\n" + "  Message : " + nagE.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String functionName = "e04dg";
                options.Warning("\n" + "  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// delegated used by e04dg_helper_delegate
        /// </summary>
        /// <param name="objfun">-</param>
        /// <param name="mode">-</param>
        /// <param name="n">-</param>
        /// <param name="x_ptr">-</param>
        /// <param name="objf">-</param>
        /// <param name="objgrd_ptr">-</param>
        /// <param name="nstate">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void objfnh_e04dg_helper_delegate_method(E04DG_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, out double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            double[] x = new double[n];
            double[] objgrd = new double[n];

            // The gradient buffer is copied in before objfun runs, so objfun sees the native
            // contents and may update only part of it.
            System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(objgrd_ptr, objgrd, 0, n);
            // mode goes in by reference, so a value objfun sets, such as a negative value to stop,
            // returns to the native routine.
            objfun(ref mode, n, x, out  objf, objgrd, nstate);
            // The gradient is copied back to native memory after objfun returns. Without this, the
            // routine would not see the computed gradient.
            System.Runtime.InteropServices.Marshal.Copy(objgrd, 0, objgrd_ptr, n);
        }

        /// <summary>
        /// used within <see ref="e04fc">e04fc</see> as monit. 
        /// </summary>
        /// <param name="m">The number of residuals, fi(x), and the number of elements in f.</param>
        /// <param name="n">The number of variables.</param>
        /// <param name="xc">The point x at which the SVD of the Jacobian has been calculated.</param>
        /// <param name="fvec">The residuals fi(x) at the point x.</param>
        /// <param name="fjac">fjac[a - 1, b - 1] contains the jacobian JT(x) at the point x (see Section [Description]).</param>
        /// <param name="s">The singular values s(i), for i = 1, 2, ..., n, which are the diagonal elements of the array S as returned by E04YCF.</param>
        /// <param name="igrade">Indicates the predicted grade of the Jacobian matrix(according to the value of the argument hx in E04YCF) at the current point x. igrade specifies the number of terms used in forming the search direction on the final iteration, and is calculated as follows:igrade = number of S(i) > hx * S(1), for I = 0, 1, 2, ..., n..</param>
        /// <param name="niter">The number of iterations performed.</param>
        /// <param name="nf">The number of times the routine LSFUN has been called.</param>
        public static void e04fdz(int m, int n, double[] xc, double[] fvec, double[,] fjac, double[] s, int igrade, int niter, int nf)
        {
        }

        /// <summary>
        /// <para> e04fc is designed to calculate an estimate, x, 
        /// of the position of a minimum of a nonlinear least squares function</para>
        /// </summary>
        /// <param name="m">-</param>
        /// <param name="n">-</param>
        /// <param name="lsqfun">-</param>
        /// <param name="lsqmon">-</param>
        /// <param name="iprint">-</param>
        /// <param name="maxcal">-</param>
        /// <param name="eta">-</param>
        /// <param name="xtol">-</param>
        /// <param name="stepmx">-</param>
        /// <param name="x">-</param>
        /// <param name="fsumsq">-</param>
        /// <param name="fvec">-</param>
        /// <param name="fjac">-</param>
        /// <param name="s">-</param>
        /// <param name="v">-</param>
        /// <param name="niter">-</param>
        /// <param name="nf">-</param>
        /// <param name="ifail">-</param>
        public static void e04fc(int m, int n, E04FC_LSQFUN lsqfun, E04FC_LSQMON lsqmon, int iprint, int maxcal, double eta, double xtol, double stepmx, double[] x, out double fsumsq, double[] fvec, double[,] fjac, double[] s, double[,] v, out int niter, out int nf, out int ifail)
        {
            // Initialize unassigned out parameters.
            fsumsq = 0;
            niter = 0;
            nf = 0;

            ifail = 0;
            try
            {
                // Local variables 
                Byte[] fail = new Byte[200];
                int failLength = 200;

                int[] badCallNumber = new int[1];
                double[] dummyParam = new double[1];

                // Workspaces
                int FJAC_dim1 = 0;
                int FJAC_dim2 = 0;
                int V_dim1 = 0;
                int V_dim2 = 0;

                // Dummy parameters.
                int lsqmon_is_dummy_function = 1;

                FJAC_dim1 = m;
                FJAC_dim2 = n;
                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (FJAC_dim1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                V_dim1 = n;
                V_dim2 = n;
                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (V_dim2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // fjac is passed as [n, m], the transpose of the caller's [m, n]. The native
                // routine fills it in column order, and it is transposed back into fjac after the
                // call.
                double[,] FJAC_passed = new double[n, FJAC_dim1];
                // v is allocated as n by n and transposed back after the call in the same way as
                // fjac.
                double[,] V_passed = new double[n, V_dim2];


                // The NAG Delegate
                E04FC_LSQFNH lsqfnh_e04fc_helper_delegate = new E04FC_LSQFNH(lsqfnh_e04fc_helper_delegate_method);
                E04FC_LSQMNH lsqmnh_e04fc_helper_delegate = new E04FC_LSQMNH(lsqmnh_e04fc_helper_delegate_method);


                // Allocate memory to dynamic arrays. 
                int IW_dim = 1;
                IW_dim = 1;
                int[] iw = new int[IW_dim];
                int W_dim = 0;
                // The workspace size follows the lw rule in the messages below. For n = 2 and m =
                // 3 it is 12 + 6 + 6 + 1 = 25. For n = 1 and m = 3 it is 7 + 9 = 16. For n < 1 it
                // stays 0 and the native routine reports n >= 1.
                if (n > 1)
                {
                    W_dim = 6 * n + m * n + 2 * m + n * (n - 1) / 2;
                }
                else if (n == 1)
                {
                    W_dim = 7 + 3 * (m);
                }
                double[] w = new double[W_dim];
                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    // FJAC_dim1 and V_dim1 are passed as the leading dimensions m and n of the
                    // transposed buffers. The sizes must stay in step with the allocations above.
                    E04FCFT32(ref lsqmon_is_dummy_function, ref m, ref n, lsqfun, lsqfnh_e04fc_helper_delegate, lsqmon, lsqmnh_e04fc_helper_delegate, ref iprint, ref maxcal, ref eta, ref xtol, ref stepmx, x, out  fsumsq, fvec, FJAC_passed, ref FJAC_dim1, s, V_passed, ref V_dim1, out  niter, out  nf, iw, ref IW_dim, w, ref W_dim, badCallNumber, dummyParam, fail, failLength, ref ifail);
                }
                else
                {
                    E04FCFT64(ref lsqmon_is_dummy_function, ref m, ref n, lsqfun, lsqfnh_e04fc_helper_delegate, lsqmon, lsqmnh_e04fc_helper_delegate, ref iprint, ref maxcal, ref eta, ref xtol, ref stepmx, x, out  fsumsq, fvec, FJAC_passed, ref FJAC_dim1, s, V_passed, ref V_dim1, out  niter, out  nf, iw, ref IW_dim, w, ref W_dim, badCallNumber, dummyParam, fail, ref ifail, failLength);
                }
                if (ifail != 0)
                {
                    String complete_Error_Message = "", functionName = "e04fc";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                    string error_message = encoding.GetString(fail);

                    MatchCollection items = Regex.Matches(error_message.ToString(), @"[a-zA-Z0-9---.\+]+");
                    int matchLength = items.Count;

                    /*****************************************************************************
                     * BUILD the error message.
                     * 
                     *  Parameters should look like this:
                     *  1 = 99999
                     *  2 = 0
                     *  3 = variable 1
                     *  4 = variable 2 
                     ******************************************************************************/
                    if (ifail == -399)
                    {
                        complete_Error_Message = String.Format("Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchLength > 2)
                    {
                        String error = items[1].Value;
                        int errorCode = int.Parse(error);


                        // e04fc counts its codes down from 99999. "99985" appears twice: with 4
                        // tokens and ifail 1 it is the liw check, and with 3 tokens and negative
                        // ifail it is the user stop.
                        if (error == "99999" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", items[3].Value);
                        }
                        else if (error == "99998" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99997" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.", items[3].Value);
                        }
                        else if (error == "99996" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, eta = {0}.\n Constraint: 0.0 <= eta < 1.0.", items[3].Value);
                        }
                        else if (error == "99995" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", items[3].Value);
                        }
                        else if (error == "99994" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, stepmx = {0} and\n xtol = {1}.\n Constraint: stepmx >= xtol.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99993" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99992" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, first dimension of array v = {0} and\n n = {1}.\n Constraint: first dimension of array v >= n.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99990" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 6* n + m* n + 2* m + n*( n - 1) / 2;\nthat is, {1}.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99989" && matchLength == 5 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 7 + 3* m; that is, {1}.", items[3].Value, items[4].Value);
                        }
                        else if (error == "99985" && matchLength == 4 && ifail == 1)
                        {
                            complete_Error_Message = String.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", items[3].Value);
                        }
                        else if (error == "99988" && matchLength == 4 && ifail == 2)
                        {
                            complete_Error_Message = String.Format("There have been maxcal = {0} calls to lsqfun.", items[3].Value);
                        }
                        else if (error == "99987" && matchLength == 3 && ifail == 3)
                        {
                            complete_Error_Message = String.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
                        }
                        else if (error == "99986" && matchLength == 3 && ifail == 4)
                        {
                            complete_Error_Message = String.Format("Failure in computing SVD of estimated Jacobian matrix.");
                        }
                        else if (error == "99985" && matchLength == 3 && ifail < 0)
                        {
                            complete_Error_Message = String.Format("Negative value of iflag set in lsqfun by user.");
                        }
                        else if (matchLength == 3 && ifail == -999)
                        {
                            complete_Error_Message = String.Format("Dynamic memory allocation failed.");
                        }
                    }

                    // Output the Error Message.
                    PrintManager.Warning("\n" + "  Message " + "\n" + complete_Error_Message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                }

                // These checks run after the native call and after any warning. A caller fjac too
                // small for [m, n] ends in a SelteRia -4000 instead of a copy-back.
                if (fjac.Length != 0 || n != 1)
                {
                    if (fjac.GetLength(0) < FJAC_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (fjac.GetLength(1) < FJAC_dim2)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (FJAC_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies the transposed native result into the caller's [m, n] fjac: fjac[i, j] =
                // FJAC_passed[j, i]. For m = 3 and n = 2, fjac[2, 1] comes from FJAC_passed[1, 2].
                if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                {
                    for (int Inagraycount=0; Inagraycount < FJAC_dim1; Inagraycount++)            
                    {            
                        for (int Inagraycount_1=0; Inagraycount_1 < n; Inagraycount_1++)            
                        {             
                            fjac[Inagraycount,Inagraycount_1] = FJAC_passed[Inagraycount_1,Inagraycount];            
                        }
                    }
                }
                // The same post-call size checks for v, which must be at least n by n.
                if (v.Length != 0 || n != 1)
                {
                    if (v.GetLength(0) < V_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (v.GetLength(1) < V_dim2)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (V_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes the native n by n result back into v, so v[i, j] = V_passed[j, i].
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                {
                    for (int Inagraycount_2=0; Inagraycount_2 < V_dim1; Inagraycount_2++)            
                    {            
                        for (int Inagraycount_3=0; Inagraycount_3 < V_dim2; Inagraycount_3++)            
                        {             
                            v[Inagraycount_2,Inagraycount_3] = V_passed[Inagraycount_3,Inagraycount_2];             
                        }
                    }
                }

            }
            catch (SelteRia nagE)
            {
                ifail = nagE.ErrorNumber;
                String functionName = "e04fc";
                PrintManager.Warning("\n" + "  Message : " + nagE.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String functionName = "e04fc";
                PrintManager.Warning("\n" + "  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Helper Delegated used by e04fc_helper_delegate
        /// </summary>
        /// <param name="lsqfun">-</param>
        /// <param name="iflag">-</param>
        /// <param name="m">-</param>
        /// <param name="n">-</param>
        /// <param name="xc_ptr">-</param>
        /// <param name="fvec_ptr">-</param>
        /// <param name="dum_ptr">-</param>
        /// <param name="ldum">-</param>
        /// <param name="iw_ptr">-</param>
        /// <param name="liw">-</param>
        /// <param name="w_ptr">-</param>
        /// <param name="lw">-</param>
        /// <param name="iuser_ptr">-</param>
        /// <param name="ruser_ptr">-</param>
        private static void lsqfnh_e04fc_helper_delegate_method(E04FC_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr dum_ptr, ref int ldum, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // Local Array Variables 
            double[] xc = new double[n];
            double[] fvec = new double[m];

            // The residual buffer is copied in first so lsqfun starts from the native contents.
            // The workspace pointers are not passed on to lsqfun.
            System.Runtime.InteropServices.Marshal.Copy(xc_ptr, xc, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(fvec_ptr, fvec, 0, m);
            // iflag is passed by reference, so a negative value set in lsqfun reaches the native
            // routine, which stops and reports it as a negative ifail.
            lsqfun(ref iflag, m, n, xc, fvec);
            // The residuals are written back to native memory after lsqfun returns. The routine
            // reads fvec only from there.
            System.Runtime.InteropServices.Marshal.Copy(fvec, 0, fvec_ptr, m);
        }
    }
}
