using System;
using TalteRia;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G01
    {
        /// <summary>
        /// <b>g01da</b> estimates a set of scores, to within a given tolerance.
        /// <para>
        /// <b>Note. The routine has a variant name: G01DAF.</b>
        /// </para>
        /// </summary>
        /// <param name="n">
        /// <i>n</i>, the number of scores required.
        /// <para>
        /// Constraint: <i>n</i> &gt; 0.
        /// </para>
        /// </param>
        /// <param name="pp">
        /// The calculated scores.
        /// </param>
        /// <param name="etol">
        /// The maximum error of the scores calculated.
        /// <para>
        /// Constraint: <i>etol</i> > 0.0.
        /// </para>
        /// </param>
        /// <param name="errest">
        /// The estimated maximum error of the scores.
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
        /// Constraints.
        /// </para>
        /// <para>
        /// ifail = 1.
        /// </para>
        /// <para>
        /// On entry, <i>n</i> ≤ <c>0</c>.
        /// Constraint: <i>n</i> &gt; 0.
        /// </para>
        /// <para>
        /// ifail = 2.
        /// </para>
        /// <para>
        /// On entry, <i>etol</i> ≤ <c>0.0</c>.
        /// Constraint: <i>etol</i> > <c>0.0</c>.
        /// </para>
        /// <para>
        /// ifail = 3.
        /// </para>
        /// <para>
        /// The method was unable to estimate the scores with estimated
        /// error less than <i>etol</i>.
        /// You should try increasing <i>etol</i>.
        /// </para>
        /// </remarks>
        public static void g01da(Int32 n, double[] pp, double etol, out double errest
          , out Int32 ifail)
        {
            // Defaults are set first so errest is still defined if an exception skips the native
            // calls.
            errest = 0.0;
            ifail = 0;

            byte[] cdata;
            int dummy;
            double[] iw;
            int len_iw;
            int ln_pp;


            try
            {
                // The 200-byte buffer and its length 200 are passed together to the native routine
                // for its error text.
                cdata = new byte[200];
                dummy = 200;



                // Dummy call to the routine to get the required size of the 'iw' array.
                len_iw = 1;
                // A one-element workspace serves only for the sizing call; with ln_pp = 1 the
                // routine is expected to write the required size into iw[0].
                iw = new double[len_iw];
                ln_pp = 1;

                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    G01DAFT32(ref ln_pp, ref n, pp, ref etol, out errest, iw, ref len_iw, cdata, dummy, ref ifail);
                }
                else
                {
                    G01DAFT64(ref ln_pp, ref n, pp, ref etol, out errest, iw, ref len_iw, cdata, ref ifail, dummy);
                }

                // Element 0 of the sizing call holds the workspace length as a double, and the
                // cast truncates it. The real call below then gets a workspace of exactly that
                // size.
                len_iw = (int)iw[0];
                // Initialize iw.
                iw = new double[len_iw];

                // ln_pp = 0 switches the second call from sizing to computing. pp and errest are
                // overwritten by this call.
                ln_pp = 0;
                // ifail is reset to 1 because the sizing call may have changed it, and its result
                // is ignored.
                ifail = 1;
                if (System.IntPtr.Size == 4)
                {
                    G01DAFT32(ref ln_pp, ref n, pp, ref etol, out errest, iw, ref len_iw, cdata, dummy, ref ifail);
                }
                else
                {
                    G01DAFT64(ref ln_pp, ref n, pp, ref etol, out errest, iw, ref len_iw, cdata, ref ifail, dummy);
                }

                if (ifail != 0)
                {
                    String msg = "";
                    String methodName = "g01da";

                    // Translate the unicode error message.
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String ew = enc.GetString(cdata);
                    MatchCollection allmatches;
                    int totalParams;
                    // Index 1 of the matches is the message code and index 3 onward are values, so
                    // each branch checks the count before it indexes.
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

                        if (tempString == "99996" && totalParams == 3 && ifail == 3)
                        {
                            msg = String.Format("The method was unable to estimate the scores with estimated\nerror less than etol."
);
                        }
                        else if (tempString == "99997" && totalParams == 4 && ifail == 2)
                        {
                            msg = String.Format("On entry, etol = {0}.\n Constraint: etol > 0.0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99998" && totalParams == 4 && ifail == 1)
                        {
                            msg = String.Format("On entry, n = {0}.\n Constraint: n > 0."
                              , allmatches[3].Value);
                        }
                        else if (tempString == "99999" && totalParams == 4 && ifail == 4)
                        {
                            // Code 99999 with ifail 4 reports a workspace that is too small; it
                            // can appear if the size from the sizing call was not large enough.
                            msg = String.Format("On entry, iw is too small. Minimum size required: {0}."
                              , allmatches[3].Value);
                        }

                    }

                    PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + methodName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia nagex)
            {
                // SelteRia carries its own error number, which is passed back as ifail instead
                // of -9000.
                ifail = nagex.ErrorNumber;
                String methodName = "g01da";
                PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + methodName +
                            " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception, including a failed int.Parse or a null array, is reported
                // as -9000.
                ifail = -9000;
                String methodName = "g01da";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + methodName +
                            " returned with ifail -9000, execution failed. ");
            }

            return;
        }

    }
}
