using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        ///  <b>g01dh</b> calculates the rank scores from a set of observations,
        ///  <i>x=x(1),x(2),...,x(n)</i>. The user can select which of three rank scores will be
        ///  calculated and how ties (repeated values of <i>x(i)</i>) will be treated. 
        ///  <para>
        ///  The
        ///  three available scores are ranks (rank), scaled ranks (normal scores) or fractional
        ///  ranks (cumulative distribution function of empirical distribution). The three
        ///  tie options are average of the tied ranks (tied ranks), these are tied adjacent
        ///  scores, and the scores are computed from a set of distinct <i>x(i)</i> and a set of
        ///  adjusted frequencies.
        ///  </para>
        ///  <para><b>Note. The routine has a variant name: G01DHF.</b></para>
        /// </summary>
        /// <param name="scores">
        /// Indicates the type of rank scores to be calculated.
        /// <para>
        /// If <c>R</c>, the ranks of <i>x(i)</i> are calculated;
        /// if <c>N</c>, the normal scores are calculated;
        /// if <c>F</c>, the fractional ranks are calculated.
        /// </para>
        /// <para>
        /// Suggested value: 
        /// <c>scores = 'R'</c>, 
        /// <c>scores = 'N'</c> 
        /// or
        /// <c>scores = 'F'</c>.
        /// </para>
        /// </param>
        /// <param name="ties">
        /// Selects the method of handling repeated ordered values of 
        /// <i>x(i)</i> (ties).
        /// <para>
        /// If <c>A</c>, <i>x</i> (i) is given the average rank or average
        /// normal scores of the tied values; if 
        /// <c>C</c>, <i>x</i> (i) is assigned the next adjacent cumulative probabilities as its normal scores or fractional ranks or the next
        /// adjacent rank as its ranks; if <c>D</c>
        /// tied <i>x</i> (i) s are given scores calculated from a set of distinct <i>x</i> (i) s and a set of adjusted frequencies.
        /// </para>
        /// <para>
        /// Suggested value: 
        /// <c>ties = 'A'</c>, 
        /// <c>ties = 'C'</c> 
        /// or
        /// <c>ties = 'D'</c>.
        /// </para>
        /// </param>
        /// <param name="n">
        /// <i>n</i>, the number of values in the <i>x</i> (i) vector.
        /// <para>
        /// Constraint: <i>n</i> &ge; 1.
        /// </para>
        /// </param>
        /// <param name="x">
        /// The vector of values to be ranked.
        /// </param>
        /// <param name="r">
        /// The required rank score.
        /// </param>
        /// <param name="ifail">
        ///  Errors or warnings detected by the routine.
        ///  <para>
        ///  ifail = 0 unless the method detects an error or a warning has
        ///  been flagged (see Error Indicators and Warnings).
        ///  </para>
        /// </param>
        /// <remarks>
        /// <para>
        /// Only the first character of <b>scores</b> and <b>ties</b> is used,
        /// converted to upper case.
        /// </para>
        /// <para>
        /// Constraints.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <b>scores</b> is an invalid character: <b>scores</b> = '<value>'.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <b>ties</b> is an invalid character: <b>ties</b> = '<value>'.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <i>n</i> = <c><value></c>.
        /// Constraint: <i>n</i> ≥ 1.
        /// </para>
        /// <para>
        /// ifail = -999.
        /// </para>
        /// <para>
        /// Dynamic memory allocation failed.
        /// </para>
        /// </remarks>
        public static void g01dh(String scores, String ties, Int32 n
          , double[] x, double[] r, out Int32 ifail)
        {
            // ifail is defined up front for the exception paths.
            ifail = 0;
            byte[] cdata;
            int dummy;
            byte[] temp_scores;
            int ln_scores;
            byte[] temp_ties;
            int ln_ties;
            int[] iw;


            try
            {
                // The native routine writes its error text into this buffer; the length passed
                // with it is 200.
                cdata = new byte[200];
                dummy = 200;

                // An empty string becomes a single space so that the native routine gets a
                // one-byte argument and reports it as invalid. Only the first character,
                // upper-cased, is kept, so "rank" becomes 'R'. A null string throws here and ends
                // up as -9000.
                if (scores.Length == 0)
                    scores = " ";
                else
                    scores = scores.Substring(0, 1).ToUpper();

                if (ties.Length == 0)
                    ties = " ";
                else
                    ties = ties.Substring(0, 1).ToUpper();

                // Each option is sent as a one-byte array, with its length passed separately as 1.
                temp_scores = new byte[1];
                temp_scores = MelraFen.GetByteArrayFromString(scores, 1, temp_scores);
                temp_ties = new byte[1];
                temp_ties = MelraFen.GetByteArrayFromString(ties, 1, temp_ties);

                ln_scores = 1;
                ln_ties = 1;


                // A negative n is rejected here because new Int32[n] would throw; SelteRia
                // passes -8000 through as ifail.
                if (n < 0)
                {
                    throw new SelteRia("The expression n evaluates to a negative value", -8000);
                }
                // The integer workspace has n elements. n = 0 gives an empty array, and the native
                // routine is left to reject it.
                iw = new Int32[n];

                // ifail enters as 1 by reference.
                ifail = 1;
                // On 32-bit each string length follows its buffer; on 64-bit all hidden lengths
                // come after ifail, so the two calls differ in argument order.
                if (System.IntPtr.Size == 4)
                {
                    G01DHFT32(temp_scores, ln_scores, temp_ties, ln_ties, ref n, x, r, iw
                      , cdata, dummy, ref ifail);
                }
                else
                {
                    G01DHFT64(temp_scores, temp_ties, ref n, x, r, iw
                      , cdata, ref ifail, ln_scores, ln_ties, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01dh";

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

                        if (tempString == "99997" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, scores is an invalid character: scores = '{0}'."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99998" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, ties is an invalid character: ties = '{0}'."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99999" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n >= 1."
                              , allmatches[3].Value);
                        }
                        else if (totalParams == 3 && ifail == -999) 
                        {
                            msg = String.Format("Dynamic memory allocation failed."
);
                        }

                    }

                    // A warning is issued for every nonzero ifail, even if msg is still empty.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia nagex)
            {
                // SelteRia, including the -8000 above, sets ifail from its own number.
                ifail = nagex.ErrorNumber;
                String methodName = "g01dh";
                PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + methodName +
                            " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                String methodName = "g01dh";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
