using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01db</b> returns the probabilities associated with a distribution
        /// of <i>n</i> points.
        /// <para><b>Note. The routine has a variant name: G01DBF.</b></para>
        /// </summary>
        /// <param name="n">
        /// <i>n</i>, the number of points in the given distribution.
        /// <para>
        /// Constraint: <i>n</i> ≥ 1.
        /// </para>
        /// </param>
        /// <param name="pp">
        /// <i>pp(i)</i> contains the area from <c>-∞</c> to the <i>i</i>th 
        /// point, for <i>i =</i> <c>1,2,...</c>, <i>n</i>.
        /// <para>
        /// Constraint: <i>pp(i)</i> ≤ <i>pp(i + 1)</i>,
        ///  i = <c>1,2,...,</c><i>n</i> - <c>1</c>.
        /// </para>
        /// </param>
        /// <param name="ifail">
        /// Errors or warnings detected by the routine.
        /// ifail = 0 unless the method detects an error or a warning has
        /// been flagged (see Error Indicators and Warnings).
        /// </param>
        /// <remarks>
        /// <para>
        /// Constraints.
        /// </para>
        /// <para>
        /// If this routine is called with <i>n</i> &lt;<c>1</c>, or with
        /// <i>pp(i</i>) &gt; <i>pp(i + 1)</i> for any 
        /// <i>i =</i> <c>1,2,...,n-1</c>,
        /// an error condition is raised.
        /// </para>
        /// <para>
        /// ifail = 1
        /// </para>
        /// <para>
        /// On entry, <i>n</i> is not valid: <i>n</i> = <c><value></c>.
        /// Correct range is <i>n</i> ≥ 1.
        /// </para>
        /// </remarks>
        public static void g01db(Int32 n, double[] pp, out Int32 ifail)
        {
            // ifail starts at 0, so a failure before the call still leaves it defined.
            ifail = 0;
            byte[] cdata;
            int dummy;

            try
            {
                // The native routine writes its error text into this 200-byte buffer; its length
                // goes in as the separate value 200.
                cdata = new byte[200];
                dummy = 200;



                // The value 1 is put in ifail before the call because the native routine reads it
                // on entry.
                ifail = 1;
                // The 32-bit and 64-bit entry points put the buffer length and ifail in different
                // argument positions.
                if (System.IntPtr.Size == 4)
                {
                    G01DBFT32(ref n, pp, cdata, dummy, ref ifail);
                }
                else
                {
                    G01DBFT64(ref n, pp, cdata, ref ifail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01db";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // Index 1 of the matches is the message code and index 3 onward are parameter
                    // values.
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

                        // Only the n < 1 error has a message here. Any other nonzero ifail is
                        // still reported, but with an empty message.
                        if (tempString == "99999" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n >= 1."
                              , allmatches[3].Value);
                        }

                    }

                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia nagex)
            {
                // A SelteRia's own error number becomes ifail.
                ifail = nagex.ErrorNumber;
                String methodName = "g01db";
                PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + methodName +
                            " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other failure is reported as -9000.
                ifail = -9000;
                String methodName = "g01db";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
