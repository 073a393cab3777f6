using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01eb</b> returns the deviate associated with the given lower tail
        /// probability <i>p</i> of the Student's <i>t</i> distribution with
        /// <i>df</i> degrees of freedom. 
        /// 
        /// <para><b>Note. The routine has a variant name: G01EBF.</b></para>
        /// </summary>
        /// <param name="tail">
        ///  Indicates which tail the given probability represents.
        ///  <para>
        ///  <c>tail = 'L'</c>
        ///  <c>p</c> represents the lower tail.
        ///  </para> 
        ///  <para>
        ///  <c>tail = 'U'</c>
        ///  <c>p</c> represents the upper tail.
        ///  </para>
        ///  <para>
        ///  <c>tail = 'C'</c>
        ///  <c>p</c> represents two tail probabilities.
        ///  </para>
        ///  <para>
        ///  Constraint: tail = <c>'L'</c>, <c>'U'</c>, or <c>'C'</c>.
        /// </para>
        /// </param>
        /// <param name="t">
        /// <i>t</i>, must contain the lower, upper or two tailed probability 
        /// (depending on the value of tail).
        /// </param>
        /// <param name="df">
        /// The number of degrees of freedom for the Students t distribution.
        /// <para> 
        /// Constraint: <i>df</i> &ge; <i>1.0</i>.
        /// </para>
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
        /// ifail = 2.
        /// </para>
        /// <para>
        /// On entry, df = <c>value</c>.
        /// Constraint: df &ge; 1.0.
        /// </para>
        /// <para>
        /// ifail = -399.
        /// </para>
        /// <para>
        /// Licence key not found.
        /// </para>
        /// <para>
        /// ifail = -999.
        /// </para>
        /// <para>
        /// Dynamic memory allocation failed.
        /// </para>
        /// </remarks>
        public static double g01eb(String tail, double t, double df, out Int32 ifail)
        {
            // result defaults to 0.0, and that is what is returned when an exception occurs.
            double result = 0.0;
            ifail = 0;
            byte[] cdata;
            int dummy;

            byte[] temp_tail;
            int ln_tail;
            try
            {
                // This buffer receives the native error text; the length 200 is passed with it.
                cdata = new byte[200];
                dummy = 200;


                // An empty tail becomes a space so the native routine rejects it. Otherwise the
                // first character is upper-cased, so "u" gives 'U'. A null tail ends in -9000.
                if (tail.Length == 0)
                    tail = " ";
                else
                    tail = tail.Substring(0, 1).ToUpper();

                // tail is passed as one byte with a separate length of 1.
                temp_tail = new byte[1];
                temp_tail = MelraFen.GetByteArrayFromString(tail, 1, temp_tail);


                ln_tail = 1;

                // ifail is set to 1 on entry because the native routine reads it by reference.
                ifail = 1;
                // The 32-bit call puts the string length right after tail; the 64-bit call puts it
                // after ifail.
                if (System.IntPtr.Size == 4)
                {
                    result = G01EBFT32(temp_tail, ln_tail, ref t, ref df
                      , cdata, dummy, ref ifail);
                }
                else
                {
                    result = G01EBFT64(temp_tail, ref t, ref df
                      , cdata, ref ifail, ln_tail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01eb";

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

                        if (tempString == "99999" && totalParams == 4 && ifail == 2)
                        {
                            msg = String.Format("On entry, df = {0}.\n Constraint: df >= 1.0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99998" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, tail is not valid: tail = '{0}'."
                              , allmatches[3].Value);
                        }
                        else if (totalParams == 3 && ifail == -999)
                        {
                            msg = String.Format("Dynamic memory allocation failed."
);
                        }

                    }

                    // result is returned even after this warning, so callers must check ifail.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (Exception ex)
            {
                // Any exception leaves result at 0.0 and sets ifail to -9000.
                ifail = -9000;
                String methodName = "g01eb";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }
            return result;
        }

    }
}
