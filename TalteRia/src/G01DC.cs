using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        ///  <b>g01dc</b> calculates the solution (<i>x</i>) to the simultaneous
        ///  equations.
        ///  <para>
        ///  <c>Σ(x<sub>i</sub>) = E1;  Σ(1/x<sub>i</sub>) = E2;  Σ(x<sub>i</sub><sup>2</sup>) = E3</c>
        ///  </para>
        ///  <para>
        ///  where <i>n</i>, <i>E1</i>, <i>E2</i>, and <i>E3</i> are given (subject to certain consistency
        ///  conditions required for a solution to exist). Formally, these equations represent
        ///  the <i>A</i>, <i>G</i> and mean square (or <i>RMS</i>) values of the x vector, the average
        ///  of the <i>x<sub>i</sub></i>, the average of the <i>x<sub>i</sub></i><sup>2</sup>, 
        ///  <c>i</c> = <c>1,2,...,</c><i>n</i> respectively.
        /// </para>
        /// <para><b>Note. The routine has a variant name: G01DCF.</b></para>
        /// </summary>
        /// <param name="n">
        /// <i>n</i>, the length of the x vector.
        /// </param>
        /// <param name="exp1">
        /// <i>E1</i> in the simultaneous equations.
        /// </param>
        /// <param name="exp2">
        /// <i>E2</i> in the simultaneous equations.
        /// </param>
        /// <param name="sumssq">
        /// <i>E3</i> in the simultaneous equations.
        /// </param>
        /// <param name="vec">
        /// The solution to the simultaneous equations.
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
        /// The method employed is iterative (<i>see</i> Wilf (1962)).
        /// </para>
        /// <para>
        /// Constraints.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <i>n</i> = <c><value></c>.
        /// Constraint: <i>n</i> ≥ 1.
        /// </para>
        /// </remarks>
        public static void g01dc(Int32 n, double exp1, double exp2, double sumssq
          , double[] vec, out Int32 ifail)
        {
            // ifail is initialised because it is an out parameter and the catch paths need it
            // defined.
            ifail = 0;
            byte[] cdata;
            int dummy;


            try
            {
                // This buffer receives the native error text; the value 200 passed with it must
                // match its length.
                cdata = new byte[200];
                dummy = 200;



                // ifail enters the native call as 1 by reference, so it must be set before either
                // branch.
                ifail = 1;
                // The two entry points differ in where the buffer length and ifail go, so each
                // branch keeps its own order.
                if (System.IntPtr.Size == 4)
                {
                    // vec is filled in place by the native routine, so the caller must allocate it
                    // with at least n elements.
                    G01DCFT32(ref n, ref exp1, ref exp2, ref sumssq, vec, cdata, dummy
                      , ref ifail);
                }
                else
                {
                    G01DCFT64(ref n, ref exp1, ref exp2, ref sumssq, vec, cdata
                      , ref ifail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01dc";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // The tokens split on anything outside letters, digits, '-', '.' and '+'.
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

                        // Only the n error is translated. Other nonzero codes produce a warning
                        // with an empty message.
                        if (tempString == "99999" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n > 0."
                              , allmatches[3].Value);
                        }

                    }

                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia nagex)
            {
                // A SelteRia supplies its own number for ifail.
                ifail = nagex.ErrorNumber;
                String methodName = "g01dc";
                PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + methodName +
                            " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                String methodName = "g01dc";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
