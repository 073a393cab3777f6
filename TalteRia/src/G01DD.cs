using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01dd</b> performs the Shapiro-Wilk test for Normality.
        /// <para><b>Note. The routine has a variant name: G01DDF.</b></para>
        /// </summary>
        /// <param name="x">
        /// The array <i>x</i> must be ordered such that <i>x(i)</i> is the <i>i</i>th smallest value. (Equal values are allowed.)
        /// If <b>x</b> is not in order then the test statistic <b>w</b> will be a fixed large value and <b>pw</b> will be <c>zero</c>.
        /// </param>
        /// <param name="n">
        /// <i>n</i>, the number of observations in the sample.
        /// <para>
        /// Suggested value: <c>n</c> ≥ 5.
        /// </para>
        /// <para>
        /// Constraint: 3 ≤ <i>n</i> ≤ 5000.
        /// </para>
        /// </param>
        /// <param name="calwts">
        /// <c>TRUE</c> then the weights are calculated. <c>TRUE</c> if the weights have already been calculated (in this case
        /// the routine must be called on a previous occasion with the same <i>n</i>).
        /// </param>
        /// <param name="a">
        /// If <i>calwts</i> = <c>TRUE</c> the last 
        /// <para>
        /// ( <i>n</i> <i>div</i> 2) 
        /// </para>
        /// <para>
        /// ( <i>n</i> <i>mod</i> 2) 
        /// </para>
        /// <para>
        /// elements of the array <b>a</b> must specify the weights that will be computed
        /// </para>
        /// <para>
        /// Constraint: <b>a[(<c>i</c>)-1] &ge; 0.0</b> for <i>i</i> = <c>0,0,...,</c>
        /// <para>
        ///  ( <i>n</i> <i>div</i> 2) + 
        /// </para>
        /// <para>
        /// ( <i>n</i> <i>mod</i> 2) - 1.
        /// </para>
        /// </para>
        /// </param>
        /// <param name="w">
        /// With <b>pw</b> provides the W statistic of Shapiro and Wilk (1965) for testing departures from Normality skewness
        /// and kurtosis.
        /// </param>
        /// <param name="pw">
        /// Given <b>w</b> provides an approximate significance level for use in testing for Normality. A small value of
        /// <i>pw</i> ( <i>&lt;</i> 0.05) indicates significant departure from Normality. If
        /// <i>n &lt;</i> 12 then an exact significance is computed
        /// </param>
        /// <param name="ifail">
        /// Errors or warnings detected by the routine.
        /// ifail = 0 unless the method detects an error or a warning has
        /// been flagged (see Error Indicators and Warnings).
        /// </param>
        /// <remarks>
        /// <para>
        /// If the available memory is not enough to contain the weight, a fixed values is provided for <b>w</b> and zero
        /// for <b>pw</b>.
        /// </para>
        /// <para>
        /// Constraints.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <c>x(i) &lt; x(i-1</c>), for some <c>i</c> = <c>1,2,...,n</c>, that is the array <i>x</i> is not ordered.
        /// </para>
        /// <para>
        /// ifail = 11.
        /// </para>
        /// <para>
        /// On entry, all elements of <i>x</i> are equal. (<i>w</i> and <i>pw</i> are both returned as <c>0.0</c>.)
        /// </para>
        /// <para>
        /// ifail = 21.
        /// </para>
        /// <para>
        /// On entry, <i>n</i> = <c><value></c>.
        /// Constraint: <i>n</i> ≤ <c><value></c>.
        /// </para>
        /// <para>
        /// ifail = 2.
        /// </para>
        /// <para>
        /// On entry, <i>n</i> = <c><value></c>.
        /// Constraint: <i>n</i> ≥ 3.
        /// </para>
        /// </remarks>
        /// <exception cref="SelteRia"/>
        public static void g01dd(double[] x, Int32 n, bool calwts, double[] a
          , out double w, out double pw, out Int32 ifail)
        {
            // w and pw get defaults so they are defined when an exception skips the native call.
            w = 0.0;
            pw = 0.0;
            ifail = 0;
            byte[] cdata;
            int dummy;


            try
            {
                // The 200-byte buffer and its length 200 travel together to the native routine for
                // its error text.
                cdata = new byte[200];
                dummy = 200;

                // The native routine takes calwts as an integer, so the bool is converted before
                // the call.
                int iCalwts = MelraFen.getIntValFromBool(calwts);



                // ifail is set to 1 on entry because the native routine reads it by reference.
                ifail = 1;
                // A 4-byte IntPtr means 32-bit. Each entry point has its own position for the
                // buffer length and ifail.
                if (System.IntPtr.Size == 4)
                {
                    // a is passed in and read or written in place, depending on calwts, so its
                    // contents carry over between calls made with the same n.
                    G01DDFT32(x, ref n, ref iCalwts, a, out w, out pw, cdata, dummy
                      , ref ifail);
                }
                else
                {
                    G01DDFT64(x, ref n, ref iCalwts, a, out w, out pw, cdata
                      , ref ifail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01dd";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // Index 1 of the tokens is the message code and index 3 onward are values.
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

                        // The unordered-x message needs nine tokens: three index/value pairs
                        // starting at index 3.
                        if (tempString == "1" && totalParams == 9 && ifail == 1)
                        {
                            msg = String.Format("On entry, elements of x not in order.\n x[({0})-1] = {1},\n x[({2})-1] = {3},\n x[({4})-1] = {5}."
                              , allmatches[3].Value, allmatches[4].Value, allmatches[5].Value, allmatches[6].Value, allmatches[7].Value, allmatches[8].Value);
                        }
                        else if (tempString == "11" && totalParams == 3 && ifail == 11)
                        {
                            msg = String.Format("On entry, all elements of x are equal."
);
                        }
                        else if (tempString == "21" && totalParams == 5 && ifail == 21)
                        {
                            // Both n and the upper limit are read from the buffer; the limit is
                            // not fixed in this wrapper.
                            msg = String.Format("On entry, n = {0}.\n Constraint: n <= {1}."
                              , allmatches[3].Value, allmatches[4].Value);
                        }
                        else if (tempString == "2" && totalParams == 4 && ifail == 2)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n >= 3."
                              , allmatches[3].Value);
                        }

                    }

                    // Every nonzero ifail produces a warning, even when no message was matched.
                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagex)
            {
                // SelteRia carries the ifail value to report.
                ifail = nagex.ErrorNumber;
                String methodName = "g01dd";
                PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + methodName +
                            " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                String methodName = "g01dd";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
