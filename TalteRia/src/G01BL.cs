using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01bl</b> returns the lower, upper and equal tail probabilities
        /// for the hypergeometric distribution.
        /// <para><b>Note. The routine has a variant name: G01BLF.</b></para>
        /// </summary>
        /// <param name="n">
        /// <i>n</i>, the total number in the population.
        /// <para>
        /// Constraint: <i>n</i> ≥ 0.
        /// </para>
        /// </param>
        /// <param name="l">
        /// <i>l</i>, the total number of objects in the category of interest.
        /// <para>
        /// Constraint: <i>l</i> ≤ <i>n</i>.
        /// </para>
        /// </param>
        /// <param name="m">
        /// <i>m</i>, the sample size.
        /// <para>
        /// Constraint: <i>m</i> ≥ 0 and <i>m</i> ≤ <i>n</i>.
        /// </para>
        /// </param>
        /// <param name="k">
        /// <i>k</i>, the number of objects of interest in the sample.
        /// <para>
        /// Constraint: <i>l</i> + <i>m</i> - <i>n</i> ≤ <i>k</i> ≤ <i>m</i> and <i>k</i> ≤ <i>l</i>.
        /// </para>
        /// </param>
        /// <param name="plek">
        /// The lower tail probability.
        /// </param>
        /// <param name="pgtk">
        /// The upper tail probability.
        /// </param>
        /// <param name="peqk">
        /// The equal tail probability.
        /// </param>
        /// <param name="ifail">
        /// Errors or warnings detected by the routine.
        /// ifail = 0 unless the method detects an error or a warning has
        /// been flagged (see Error Indicators and Warnings).
        /// </param>
        /// <remarks>
        /// <para>
        /// For the calculation of the lower tail probability
        /// (see Error Indicators and Warnings).
        /// </para>
        /// <para>
        /// The routine has an error indicator which will provide a warning
        /// message if the variance of the distribution is very large.
        /// (The real precision of the routine must be not less than <c>2^11</c>.
        /// In practice, if double precision is used then the variance must not
        /// exceed <c>1.0e6</c>.)
        /// </para>
        /// <para>
        /// Constraints.
        /// </para>
        /// </remarks>
        public static void g01bl(Int32 n, Int32 l, Int32 m, Int32 k, out double plek, out double pgtk, out double peqk, out Int32 ifail)
        {
            // The outputs are given defaults first because any exception caught below leaves them
            // unset by the native call; callers then see zeros alongside ifail = -9000.
            plek = 0.0;
            pgtk = 0.0;
            peqk = 0.0;
            ifail = 0;

            byte[] cdata;
            int dummy;


            // Everything that touches the native routine sits inside the try, so a marshalling or
            // loader failure turns into a warning and ifail = -9000 rather than an exception
            // reaching the caller.
            try
            {
                // The native routine writes its error text into this 200-byte buffer, and the same
                // length is passed alongside it, so the two values must change together.
                cdata = new byte[200];
                dummy = 200;


                // ifail is set to 1 before the call and passed by reference; the native routine
                // reads it on entry, so it must be set here and not left at the 0 assigned above.
                ifail = 1;
                // A 4-byte pointer means a 32-bit process. The two entry points take the buffer
                // length and ifail in a different order, so each branch has to keep its own
                // argument order.
                if (System.IntPtr.Size == 4)
                {
                    G01BLFT32(ref n, ref l, ref m, ref k, out plek, out pgtk
                      , out peqk, cdata, dummy, ref ifail);
                }
                else
                {
                    G01BLFT64(ref n, ref l, ref m, ref k, out plek, out pgtk
                      , out peqk, cdata, ref ifail, dummy);
                }

                // The error buffer is decoded only on a nonzero ifail; on success it is never
                // read.
                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01bl";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // The pattern splits the buffer into runs of letters, digits, '-', '.' and
                    // '+'. Index 1 holds the numeric message code and values start at index 3, so
                    // each branch below checks the exact match count before it indexes.
                    allmatches = System.Text.RegularExpressions.Regex.Matches(ew, "[a-zA-Z0-9---.\\+]+");
                    totalParams = allmatches.Count;


                    // -399 is tested before the token count because the licence message does not
                    // depend on anything in the buffer.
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
                        // int.Parse throws on a token that is not an integer; that exception is
                        // caught below and reported as -9000.
                        int err = int.Parse(tempString);

                        // A branch is taken only when the message code, the token count and ifail
                        // all agree. If none matches, msg stays empty and the warning carries only
                        // the ifail value.
                        if (tempString == "99997" && totalParams == 4 && ifail == 3)
                        {
                            msg = String.Format("On entry, m = {0}.\n Constraint: m >= 0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "89998" && totalParams == 5 && ifail == 2)
                        {
                            msg = String.Format("On entry, l = {0} and n = {1}.\n Constraint: l <= n."
                              , allmatches[3].Value, allmatches[4].Value);
                        }
                        else if (tempString == "89997" && totalParams == 5 && ifail == 3)
                        {
                            msg = String.Format("On entry, m = {0} and n = {1}.\n Constraint: m <= n."
                              , allmatches[3].Value, allmatches[4].Value);
                        }
                        else if (tempString == "89996" && totalParams == 5 && ifail == 4)
                        {
                            msg = String.Format("On entry, k = {0} and l = {1}.\n Constraint: k <= l."
                              , allmatches[3].Value, allmatches[4].Value);
                        }
                        else if (tempString == "79996" && totalParams == 5 && ifail == 4)
                        {
                            msg = String.Format("On entry, k = {0} and m = {1}.\n Constraint: k <= m."
                              , allmatches[3].Value, allmatches[4].Value);
                        }
                        else if (tempString == "69996" && totalParams == 7 && ifail == 4)
                        {
                            msg = String.Format("On entry, k = {0}, l = {1},\n m = {2} and l + m - n = {3}.\n Constraint: k >= l + m - n."
                              , allmatches[3].Value, allmatches[4].Value, allmatches[5].Value, allmatches[6].Value);
                        }
                        else if (tempString == "99999" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n >= 0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99998" && totalParams == 4 && ifail == 2)
                        {
                            msg = String.Format("On entry, l = {0}.\n Constraint: l >= 0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99996" && totalParams == 4 && ifail == 4)
                        {
                            msg = String.Format("On entry, k = {0}.\n Constraint: k >= 0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99995" && totalParams == 3 && ifail == 5)
                        {
                            msg = String.Format("On entry, n is too large to be represented exactly as a double precision\nnumber."
);
                        }
                        else if (tempString == "99994" && totalParams == 3 && ifail == 6)
                        {
                            msg = String.Format("On entry, the variance = ((lm)(n - l)(n - m))(NagMaths.Power(n,2)(n - 1)) exceeds NagMaths.Power(10,6)."
);
                        }

                    }

                    // Every nonzero ifail produces a warning, whether or not a message was
                    // matched, and the method then returns normally with that ifail.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (Exception ex)
            {
                // -9000 marks a failure inside this wrapper, kept apart from the codes the native
                // routine returns.
                ifail = -9000;
                String methodName = "g01bl";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
