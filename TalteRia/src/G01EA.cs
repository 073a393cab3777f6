using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01ea</b> returns the deviate associated with the given lower tail probability, 
        /// <i>p</i>, of the standard Normal distribution.
        /// <para><b>Note. The routine has a variant name: G01EAF.</b></para>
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
        ///  <c>p</c> represents a two tailed probability.
        ///  </para>
        ///  <para>
        ///  Constraint: <c>tail = 'L'</c>, <c>U</c>, or <c>C</c>.
        ///  </para>
        ///  <para>
        ///  Only the first character is used, converted to upper case.
        ///  </para>
        /// </param>
        /// <param name="x">
        /// <i>x</i>, must contain the lower, upper or two tailed probability 
        /// (depending on the value of tail).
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
        /// On entry, tail is an invalid character: tail = [reps].
        /// </para>
        /// </remarks>
        public static double g01ea(String tail, double x, out Int32 ifail)
        {
            // result stays 0.0 if an exception is raised before or during the native call.
            double result = 0.0;

            ifail = 0;
            byte[] cdata;
            int dummy;
            byte[] temp_tail;
            int ln_tail;


            try
            {
                // This buffer receives the native error text; its length 200 is passed next to it.
                cdata = new byte[200];
                dummy = 200;

                // An empty tail becomes a space, which the native routine reports as invalid.
                // Otherwise only the first character, upper-cased, is used, so "lower" gives 'L'.
                // A null tail throws and is reported as -9000.
                if (tail.Length == 0)
                    tail = " ";
                else
                    tail = tail.Substring(0, 1).ToUpper();

                // tail goes to the native routine as one byte, with its length 1 passed
                // separately.
                temp_tail = new byte[1];
                temp_tail = MelraFen.GetByteArrayFromString(tail, 1, temp_tail);

                ln_tail = 1;


                // ifail is read on entry, so it is set to 1 before the call.
                ifail = 1;
                // The hidden string length sits right after the buffer on 32-bit but after ifail
                // on 64-bit.
                if (System.IntPtr.Size == 4)
                {
                    result = G01EAFT32(temp_tail, ln_tail, ref x, cdata, dummy, ref ifail);
                }
                else
                {
                    result = G01EAFT64(temp_tail, ref x, cdata, ref ifail, ln_tail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01ea";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // Index 1 is the message code and index 3 is the invalid character.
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

                        if (tempString == "99999" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, tail is an invalid character: tail = '{0}'."
                              , allmatches[3].Value);
                        }

                    }

                    // The result is still returned after a warning; the caller must check ifail
                    // before using it.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (Exception ex)
            {
                // Any exception makes ifail -9000 and leaves result at 0.0.
                ifail = -9000;
                String methodName = "g01ea";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return result;
        }

    }
}
