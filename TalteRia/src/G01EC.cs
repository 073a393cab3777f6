using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01ec</b> returns the lower, upper or two tail probability 
        /// associated with <i>x</i> for a Chi-square distribution with <i>df</i>
        /// degrees of freedom.
        /// 
        /// <para><b>Note. The routine has a variant name: G01ECF.</b></para>
        /// </summary>
        /// <param name="tail">
        /// Indicates which tail the given probability represents.
        /// <para>
        /// <c>tail = 'L'</c>
        /// <c>p</c> represents the lower tail.
        /// </para>
        /// <para>
        /// <c>tail = 'U'</c>
        /// <c>p</c> represents the upper tail.
        /// </para>
        /// <para>
        /// <c>tail = 'C'</c>
        /// <c>p</c> represents two tail probabilities.
        /// </para>
        /// <para>
        /// Constraint: tail = <c>'L'</c>, <c>U'</c>, or <c>C'</c>.
        /// </para>
        /// </param>
        /// <param name="x">
        /// <i>x</i>, the value of the random variable of the chi-square distribution.
        /// <para>
        /// Constraint: <i>x</i> &ge; 0.0.
        /// </para>
        /// </param>
        /// <param name="df">
        ///  The number of degress of freedom for the chi-square distribution.
        ///  <para>
        ///  Constraint: <i>df</i> &gt; 0.0.
        ///  </para>
        /// </param>
        /// <param name="ifail">
        ///  Errors or warnings detected by the routine.
        ///  <para>
        ///  ifail = 0 unless the method detects an error or a warning has
        ///  been flagged (see Error Indicators and Warnings).
        ///  </para>
        /// </param>
        /// <returns>
        /// The result.
        /// </returns>
        /// <remarks>
        /// <para>
        /// Constraints.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, tail is not valid: tail = [reps].
        /// </para>
        /// <para>
        /// ifail = 4.
        /// </para>
        /// <para>
        /// The series used to calculate the gamma probabilities has
        /// failed to converge.
        /// The result returned should represent an approximation to the solution.
        /// </para>
        /// <para>
        /// ifail = 2.
        /// </para>
        /// <para>
        /// On entry, x = <c>value</c>.
        /// Constraint: x ≥ 0.0.
        /// </para>
        /// <para>
        /// ifail = 3.
        /// </para>
        /// <para>
        /// On entry, df = <c>value</c>.
        /// Constraint: df &gt; 0.0.
        /// </para>
        /// <para>
        /// ifail = -399.
        /// </para>
        /// <para>
        /// Licence key not found.
        /// </para>
        /// </remarks>
        public static double g01ec(String tail, double x, double df, out Int32 ifail)
        {
            // result is returned as 0.0 when an exception skips the native call.
            double result = 0.0;
            ifail = 0;
            byte[] cdata;
            int dummy;
            byte[] temp_tail;
            int ln_tail;

            try
            {
                // This buffer receives the native error text, and the 200 passed with it must
                // match its length.
                cdata = new byte[200];
                dummy = 200;


                // An empty tail becomes a space that the native routine rejects. Otherwise only
                // the first character, upper-cased, counts, so "c" gives 'C'. A null tail is
                // reported as -9000.
                if (tail.Length == 0)
                    tail = " ";
                else
                    tail = tail.Substring(0, 1).ToUpper();

                // tail is passed as one byte with a separate length of 1.
                temp_tail = new byte[1];
                temp_tail = MelraFen.GetByteArrayFromString(tail, 1, temp_tail);

                ln_tail = 1;

                // ifail must be 1 on entry because it is passed by reference and read by the
                // native routine.
                ifail = 1;
                // The hidden string length comes after tail on 32-bit and after ifail on 64-bit.
                if (System.IntPtr.Size == 4)
                {
                    result = G01ECFT32(temp_tail, ln_tail, ref x, ref df
                      , cdata, dummy, ref ifail);
                }
                else
                {
                    result = G01ECFT64(temp_tail, ref x, ref df
                      , cdata, ref ifail, ln_tail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01ec";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // Index 1 is the message code and index 3 onward are values.
                    allmatches = System.Text.RegularExpressions.Regex.Matches(ew, "[a-zA-Z0-9---.\\+]+");
                    totalParams = allmatches.Count;


                    if (ifail == -399)
                    {
                        msg = String.Format("Licence Key not found :\n " +
                          "The installation creates a 'Request or install license key' menu item \n " +
                          "under NAG|TalteRia for .NET in the program files menu.\n " +
                          "The TalteRia for .NET requires you to get the licence before you start using it.\n " +
                          "Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (totalParams > 2)
                    {
                        String tempString = allmatches[1].Value;
                        int err = int.Parse(tempString);

                        // With ifail 4, result holds an approximation. It is still returned, with
                        // this warning.
                        if (tempString == "99996" && totalParams == 3 && ifail == 4)
                        {
                            msg = String.Format("The series used to calculate the gamma probabilities has failed to converge.\nThe result returned should represent an approximation to the solution."
);
                        }
                        else if (tempString == "99997" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, tail is not valid: tail = '{0}'."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99998" && totalParams == 4 && ifail == 3)
                        {
                            msg = String.Format("On entry, df = {0}.\n Constraint: df > 0.0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99999" && totalParams == 4 && ifail == 2)
                        {
                            msg = String.Format("On entry, x = {0}.\n Constraint: x >= 0.0."
                              , allmatches[3].Value);
                        }

                    }

                    // Every nonzero ifail is reported here, and result is returned regardless.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (Exception ex)
            {
                // Any exception sets ifail to -9000, and result stays 0.0.
                ifail = -9000;
                String methodName = "g01ec";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }
            return result;
        }

    }
}
