/*
 * Wraps four native wavelet transform routines: a single-level forward (c09ca) and inverse
 * (c09cb), and a multi-level forward (c09cc) and inverse (c09cd). Each takes a C09Communications
 * object built beforehand and passes its icomm array and length to the native entry point chosen
 * by process bitness. Warnings go through that object's Warning delegate. The forward routines
 * declare icomm as in/out and the inverse routines declare it as input only, and c09cd's error
 * text refers to a preceding c09cc call. Native errors become messages built from tokens in a
 * 200-byte buffer, and failures are returned through ifail.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class C09
    {
        /// <summary>
        /// 32-bit imports, in every pair below, pass the buffer length as an int right after errbuf
        /// and put ifail last.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C09CAFT")]
        private static extern void C09CAFT32(ref int n, [In] double[] x, ref int lenc, [Out] double[] ca, [Out] double[] cd, [In, Out] int[] icomm, ref int licomm, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// 64-bit counterparts swap the tail: ifail comes before the buffer length, which is an
        /// Int64.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C09CAFT")]
        private static extern void C09CAFT64(ref int n, [In] double[] x, ref int lenc, [Out] double[] ca, [Out] double[] cd, [In, Out] int[] icomm, ref int licomm, byte[] errbuf, ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// The single-level inverse reads ca and cd and writes y. Unlike the forward imports, it
        /// declares icomm as input only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C09CBFT")]
        private static extern void C09CBFT32(ref int lenc, [In] double[] ca, [In] double[] cd, ref int n, [Out] double[] y, [In] int[] icomm, ref int licomm, byte[] errbuf, int errbuf_len, ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint = "C09CBFT")]
        private static extern void C09CBFT64(ref int lenc, [In] double[] ca, [In] double[] cd, ref int n, [Out] double[] y, [In] int[] icomm, ref int licomm, byte[] errbuf, ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Multi-level forward: nwl is passed by reference, and dwtlev is an output array filled by
        /// the native routine.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C09CCFT")]
        private static extern void C09CCFT32(ref int n, [In] double[] x, ref int lenc, [Out] double[] c, ref int nwl, [Out] int[] dwtlev, [In, Out] int[] icomm, ref int licomm, byte[] errbuf, int errbuf_len, ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint = "C09CCFT")]
        private static extern void C09CCFT64(ref int n, [In] double[] x, ref int lenc, [Out] double[] c, ref int nwl, [Out] int[] dwtlev, [In, Out] int[] icomm, ref int licomm, byte[] errbuf, ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Multi-level inverse: nwlinv selects how many levels are inverted, and icomm is declared
        /// input only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C09CDFT")]
        private static extern void C09CDFT32(ref int nwlinv, ref int lenc, [In] double[] c, ref int n, [Out] double[] y, [In] int[] icomm, ref int licomm, byte[] errbuf, int errbuf_len, ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint = "C09CDFT")]
        private static extern void C09CDFT64(ref int nwlinv, ref int lenc, [In] double[] c, ref int n, [Out] double[] y, [In] int[] icomm, ref int licomm, byte[] errbuf, ref int ifail, Int64 errbuf_len);

        /// <summary>
        /// Computes the univariate discrete wavelet transform of a one-dimensional series.
        /// </summary>
        /// <param name="n">n, the number of data points in the series. The series encompasses data points 1, 2, 3, . . . , n.</param>
        /// <param name="x">The array representing the series. x[i-1] must contain the i-th data value, for i = 1, 2, . . . , n.</param>
        /// <param name="ca">The approximation coefficients.</param>
        /// <param name="cd">The detail coefficients.</param>
        /// <param name="communications">The pointers used for holding initialization constraints (resolutionLevelCount, filterLength etc).</param>
        /// <param name="ifail">Error code</param>
        public static void c09ca(int n, double[] x, double[] ca, double[] cd, C09Communications communications, out int ifail)
        {
            //Initialise result parameters.
            ifail = 0;
            // Validation, the native call and message building all sit inside the try, so failures
            // end as an ifail value plus a warning.
            try
            {
                //Allocate byte arrays for strings.

                byte[] errbuf = new byte[200];
                int errbuf_len = 200;

                // Initialise communication arguments.
                int[] icomm = communications.icomm;

                // lenc is ca's length and tells the native routine how large ca and cd are. For
                // example, a ca of length 8 gives lenc 8, so cd must also have 8 elements.
                int lenc = ca.GetLength(0);

                //  ca and cd must have the same length.
                int dim2 = ca.GetLength(0);
                // If cd differs in length from ca, SelteRia -1000 is thrown before any native call
                // and caught below, so c09ca returns ifail -1000.
                if (ca.GetLength(0) != dim2 || cd.GetLength(0) != dim2)
                    throw new SelteRia("The array lengths are not the same for arrays  CA CD ", -1000);
                // licomm comes from the stored array, which is 100 when it was created by the
                // set-up routine.
                int licomm = communications.icomm.Length;
                // Entry value of the by-reference status, which the native routine replaces.
                ifail = 1;

                // A 4-byte pointer means a 32-bit process, which calls the 32-bit library;
                // otherwise the 64-bit library is used.
                if (IntPtr.Size == 4)
                {
                    // icomm refers to the array held by communications, not a new array, so later
                    // calls with the same object see the same array.
                    C09CAFT32(ref n, x, ref lenc, ca, cd, icomm, ref licomm, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    C09CAFT64(ref n, x, ref lenc, ca, cd, icomm, ref licomm, errbuf, ref ifail, errbuf_len);
                }

                // Handle error messages
                if (ifail != 0)
                {
                    //create dummy messageList for error message
                    string messages = "";

                    //extract routine name 
                    string routineName = "c09ca";

                    // retrieve message from unmanaged routine
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    // Decodes the whole 200-byte buffer as ASCII, including any unused tail.
                    string unicodeString = ascii.GetString(errbuf);

                    // strip message and fill messageList array with non blank strings.
                    MatchCollection messageMatches = Regex.Matches(unicodeString, @"[a-zA-Z0-9---.\+]+");
                    // The token count, together with the second token and ifail, decides which
                    // message template fits.
                    int numberOfErrorMessagesToDisplay = messageMatches.Count;

                    // A licence failure gets fixed text without the buffer being examined.
                    if (ifail == -399)
                    {
                        messages = string.Format("Licence Key not found :\n" +
                            " The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (numberOfErrorMessagesToDisplay > 2)
                    {
                        // The second token is compared as a string against codes such as "1", "3",
                        // "106" and "206".
                        string potentialErrorNumber = messageMatches[1].Value;

                        // The result is unused. A non-numeric token throws, and the general
                        // handler then reports ifail -9000 in place of the native status.
                        Int32.Parse(potentialErrorNumber);

                        // With five tokens, second token "1" and ifail 1, tokens four and five
                        // fill in the n that was given and the n that was expected.
                        if (potentialErrorNumber == "1" && numberOfErrorMessagesToDisplay == 5 && ifail == 1)
                        {
                            messages = string.Format("On entry, n is inconsistent with the value passed to the\n" +
                                " initialization method : n = {0},\n" +
                                " n should be {1}.",

                                messageMatches[3].Value
                                , messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "3" && numberOfErrorMessagesToDisplay == 5 && ifail == 3)
                        {
                            // With five tokens, second token "3" and ifail 3, the fourth token is
                            // ca's actual length and the fifth is the required minimum.
                            messages = string.Format("On entry, array dimension dimension of array ca not large enough:\n" +
                                " dimension of array ca = {0} but must be at least {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "206" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            // "206" and "106" both occur with ifail 6 and three tokens, so the
                            // second token alone separates the two icomm messages.
                            messages = string.Format("Either the initialization method was called with itrans in routine c09aa = 2\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (potentialErrorNumber == "106" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            messages = string.Format("Either the initialization method has not been called first\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (numberOfErrorMessagesToDisplay == 3 && ifail == -999)
                        {
                            // Memory failure is recognised from ifail -999 and three tokens,
                            // whatever the second token is.
                            messages = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // Sent for every nonzero ifail, with an empty message when no case matched.
                    // Warning is a static delegate, so replacing it on one C09Communications
                    // object changes it for all of them.
                    communications.Warning("\n  Message \n" + messages + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia z)
            {
                // SelteRia carries its own code, which is -1000 for the length mismatch above.
                ifail = z.ErrorNumber;
                string errorRoutine = "c09ca";
                communications.Warning("\n  Message : " + z.Message + "\n   Call to   " + errorRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception zz)
            {
                // Other exceptions, such as a null data array or a missing native library, become
                // ifail -9000.
                ifail = -9000;
                string routinename = "c09ca";
                communications.Warning("\n  Message : " + zz.Message + "\n    Call to   " + routinename + " returned with ifail -9000, execution failed. ");
            }
        }


        /// <summary>
        /// Reconstructs a one-dimensional series from its discrete wavelet transform (DWT)
        /// </summary>
        /// <param name="ca">The single-level approximation coefficients.</param>
        /// <param name="cd">The single-level detail coefficients.</param>
        /// <param name="n">The length of the returned reconstructed signal, which should be at least as large as the length of the original data sequence.</param>
        /// <param name="y">The reconstructed univariate series.</param>
        /// <param name="communications">The pointers used for holding initialization constraints (resolutionLevelCount, filterLength etc).</param> 
        /// <param name="ifail">Error Code</param>
        public static void c09cb(double[] ca, double[] cd, int n, double[] y, C09Communications communications, out int ifail)
        {
            //Initialise result parameters.

            ifail = 0;
            try
            {
                //Allocate byte arrays for strings.

                byte[] errbuf = new byte[200];
                int errbuf_len = 200;

                // Initialise communication arguments.

                int lenc = ca.GetLength(0);
                // Uses the same stored icomm array that the set-up and forward routines used.
                int[] icomm = communications.icomm;

                //  ca and cd must have the same length.
                int dim2 = ca.GetLength(0);
                // Same ca/cd length rule as c09ca: a mismatch returns ifail -1000 without calling
                // native code.
                if (ca.GetLength(0) != dim2 || cd.GetLength(0) != dim2)
                    throw new SelteRia("The array lengths are not the same for arrays  CA CD ", -1000);
                // Read from icomm directly rather than through communications; it is the same
                // array, so the value is the same.
                int licomm = icomm.Length;
                // By-reference entry value of the status, replaced by the native routine.
                ifail = 1;

                // The library is chosen by pointer size, as in the forward routines.
                if (IntPtr.Size == 4)
                {
                    // n is the requested length of the reconstruction in y. The caller allocates
                    // y.
                    C09CBFT32(ref lenc, ca, cd, ref n, y, icomm, ref licomm, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    C09CBFT64(ref lenc, ca, cd, ref n, y, icomm, ref licomm, errbuf, ref ifail, errbuf_len);
                }

                // Handle error messages
                if (ifail != 0)
                {
                    //create dummy messageList for error message
                    string messages = "";

                    //extract routine name 
                    string routineName = "c09cb";

                    // retrieve message from unmanaged routine
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    // Decodes the whole buffer before tokenising, as in c09ca.
                    string unicodeString = ascii.GetString(errbuf);

                    // strip message and fill messageList array with non blank strings.
                    MatchCollection messageMatches = Regex.Matches(unicodeString, @"[a-zA-Z0-9---.\+]+");
                    int numberOfErrorMessagesToDisplay = messageMatches.Count;

                    if (ifail == -399)
                    {
                        messages = string.Format("Licence Key not found :\n" +
                            " The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (numberOfErrorMessagesToDisplay > 2)
                    {
                        string potentialErrorNumber = messageMatches[1].Value;

                        // The parsed value is unused. A non-numeric token ends in ifail -9000
                        // through the general handler.
                        Int32.Parse(potentialErrorNumber);

                        // Here the codes differ from c09ca: "1" with ifail 1 means ca is too
                        // short, and "4" with ifail 4 means n disagrees with the set-up.
                        if (potentialErrorNumber == "1" && numberOfErrorMessagesToDisplay == 5 && ifail == 1)
                        {
                            messages = string.Format("On entry, array dimension dimension of array ca not large enough:\n" +
                                " dimension of array ca = {0} but must be at least {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "4" && numberOfErrorMessagesToDisplay == 5 && ifail == 4)
                        {
                            messages = string.Format("On entry, n is inconsistent with the value passed to the\n" +
                                " initialization method : n = {0},\n" +
                                " n should be {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "206" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            // Three tokens with ifail 6: "206" reports the wrong transform type
                            // from set-up, and "106" reports missing set-up or a damaged icomm.
                            messages = string.Format("Either the initialization method was called with itrans in routine c09aa = 2\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (potentialErrorNumber == "106" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            messages = string.Format("Either the initialization method has not been called first\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (numberOfErrorMessagesToDisplay == 3 && ifail == -999)
                        {
                            // Recognised from ifail -999 and three tokens alone.
                            messages = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // Sent for every nonzero ifail, through the shared static Warning delegate.
                    communications.Warning("\n  Message \n" + messages + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia z)
            {
                // Keeps the SelteRia code, for example -1000 for mismatched ca and cd lengths.
                ifail = z.ErrorNumber;
                string errorRoutine = "c09cb";
                communications.Warning("\n  Message : " + z.Message + "\n   Call to   " + errorRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception zz)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string routinename = "c09cb";
                communications.Warning("\n  Message : " + zz.Message + "\n    Call to   " + routinename + " returned with ifail -9000, execution failed. ");
            }
        }


        /// <summary>
        /// Computes the discrete wavelet transform (DWT) of a one-dimensional series.
        /// </summary>
        /// <param name="n">n, the number of data points in the series. The series encompasses data points 1, 2, 3, . . . , n.</param>
        /// <param name="x">The array representing the series. x[i-1] must contain the i-th data value, for i = 1, 2, . . . , n.</param>
        /// <param name="c">The discrete wavelet transformation of the data values.</param>
        /// <param name="dwtlev">The level of decomposition from level 1 to level nwl (in the frequency domain)</param>
        /// <param name="communications">The pointers used for holding initialization constraints (resolutionLevelCount, filterLength etc).</param>
        /// <param name="ifail">Error code</param>
        public static void c09cc(int n, double[] x, double[] c, int[] dwtlev, C09Communications communications, out int ifail)
        {
            //Initialise result parameters.

            ifail = 0;
            try
            {
                //Allocate byte arrays for strings.

                byte[] errbuf = new byte[200];
                int errbuf_len = 200;

                // Initialise communication arguments.
                int nwl = communications.resLevelCount;
                // nwl is always the maximum level count from set-up (ResolutionLevelCount), so
                // this method always asks for the full number of levels and callers cannot request
                // fewer.
                int[] icomm = communications.icomm;

                // lenc is the capacity of c, which native error 3 checks against the size the
                // decomposition needs.
                int lenc = c.GetLength(0);
                int licomm = communications.icomm.Length;
                // By-reference entry value of the status, replaced by the native routine.
                ifail = 1;

                if (IntPtr.Size == 4)
                {
                    // c and dwtlev are filled in place. icomm is passed as in/out, and it is the
                    // array c09cd later receives from the same communications object.
                    C09CCFT32(ref n, x, ref lenc, c, ref nwl, dwtlev, icomm, ref licomm, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    C09CCFT64(ref n, x, ref lenc, c, ref nwl, dwtlev, icomm, ref licomm, errbuf, ref ifail, errbuf_len);
                }

                // Handle error messages
                if (ifail != 0)
                {
                    //create dummy messageList for error message
                    string messages = "";

                    //extract routine name 
                    string routineName = "c09cc";

                    // retrieve message from unmanaged routine
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    // Decodes the whole 200-byte buffer as ASCII.
                    string unicodeString = ascii.GetString(errbuf);

                    // strip message and fill messageList array with non blank strings.
                    MatchCollection messageMatches = Regex.Matches(unicodeString, @"[a-zA-Z0-9---.\+]+");
                    int numberOfErrorMessagesToDisplay = messageMatches.Count;

                    if (ifail == -399)
                    {
                        messages = string.Format("Licence Key not found :\n" +
                            " The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (numberOfErrorMessagesToDisplay > 2)
                    {
                        string potentialErrorNumber = messageMatches[1].Value;

                        // The parsed value is unused. A non-numeric second token makes the method
                        // report -9000 through the general handler.
                        Int32.Parse(potentialErrorNumber);

                        // With five tokens, second token "1" and ifail 1, tokens four and five
                        // give the n that was passed and the n expected from set-up.
                        if (potentialErrorNumber == "1" && numberOfErrorMessagesToDisplay == 5 && ifail == 1)
                        {
                            messages = string.Format("On entry, n is inconsistent with the value passed to the\n" +
                                " initialization method : n = {0},\n" +
                                " n should be {1}.",

                                messageMatches[3].Value
                                , messageMatches[4].Value);
                        }
                        else if (numberOfErrorMessagesToDisplay == 5 && ifail == 3)
                        {
                            // Unlike the other cases, ifail 3 with five tokens matches whatever
                            // the second token is.
                            messages = string.Format("On entry, dimension of array c is set too small: dimension of array c = {0}.\n" +
                                " Constraint: dimension of array c >= {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "205" && numberOfErrorMessagesToDisplay == 4 && ifail == 5)
                        {
                            // "205" and "105" both come with ifail 5 but differ in token count:
                            // four tokens for nwl below 1, and five for nwl above the set-up
                            // maximum.
                            messages = string.Format("On entry, nwl = {0}.\n" +
                                " Constraint: nwl >= 1.", messageMatches[3].Value);
                        }
                        else if (potentialErrorNumber == "105" && numberOfErrorMessagesToDisplay == 5 && ifail == 5)
                        {
                            messages = string.Format("On entry, nwl is larger than the maximum number of levels returned\n" +
                                " by the initialization method : nwl = {0},\n" +
                                " maximum = {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "207" && numberOfErrorMessagesToDisplay == 3 && ifail == 7)
                        {
                            // Here the wrong set-up transform type is reported as itrans 1, where
                            // c09ca and c09cb report itrans 2.
                            messages = string.Format("Either the initialization method was called with itrans in routine c09aa = 1\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (potentialErrorNumber == "107" && numberOfErrorMessagesToDisplay == 3 && ifail == 7)
                        {
                            messages = string.Format("Either the initialization method has not been called first\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (numberOfErrorMessagesToDisplay == 3 && ifail == -999)
                        {
                            // Recognised from ifail -999 and three tokens alone.
                            messages = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // Sent for every nonzero ifail, even when no template matched and the message
                    // is empty.
                    communications.Warning("\n  Message \n" + messages + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia z)
            {
                // Keeps the number carried by the SelteRia exception.
                ifail = z.ErrorNumber;
                string errorRoutine = "c09cc";
                communications.Warning("\n  Message : " + z.Message + "\n   Call to   " + errorRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception zz)
            {
                // Any other exception, for example a null c or x, becomes -9000.
                ifail = -9000;
                string routinename = "c09cc";
                communications.Warning("\n  Message : " + zz.Message + "\n    Call to   " + routinename + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Computes the inverse discrete wavelet transform (IDWT) of a one-dimensional series.
        /// </summary>
        /// <param name="nwlinv">The number of resolution levels to use in the calculation of the inverse. The number of levels in the coefficient array c.</param>
        /// <param name="c">The discrete wavelet transformation of the data values.</param>
        /// <param name="n">n, the number of data points in the series. The series encompasses data points 1, 2, 3, . . . , n.</param>
        /// <param name="y">The array of values of the inverted wavelet transform.</param>
        /// <param name="communications">The pointers used for holding initialization constraints (resolutionLevelCount, filterLength etc).</param>
        /// <param name="ifail">Error Code</param>
        public static void c09cd(int nwlinv, double[] c, int n, double[] y, C09Communications communications, out int ifail)
        {
            //Initialise result parameters.

            ifail = 0;
            try
            {
                //Allocate byte arrays for strings.

                byte[] errbuf = new byte[200];
                int errbuf_len = 200;
                // c is passed with its full length as lenc. Native error 2 reports when that
                // length is smaller than the chosen levels need.
                int lenc = c.GetLength(0);
                // Length of the stored communication array, which is 100 after set-up.
                int licomm = communications.icomm.Length;
                // By-reference entry value of the status, replaced by the native routine.
                ifail = 1;

                if (IntPtr.Size == 4)
                {
                    // icomm is taken straight from communications. For this routine it is declared
                    // input only.
                    C09CDFT32(ref nwlinv, ref lenc, c, ref n, y, communications.icomm, ref licomm, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    C09CDFT64(ref nwlinv, ref lenc, c, ref n, y, communications.icomm, ref licomm, errbuf, ref ifail, errbuf_len);
                }

                // Handle error messages
                if (ifail != 0)
                {
                    //create dummy messageList for error message
                    string messages = "";

                    //extract routine name 
                    string routineName = "c09cd";

                    // retrieve message from unmanaged routine
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    // Decodes the whole buffer as ASCII before tokenising.
                    string unicodeString = ascii.GetString(errbuf);

                    // strip message and fill messageList array with non blank strings.
                    MatchCollection messageMatches = Regex.Matches(unicodeString, @"[a-zA-Z0-9---.\+]+");
                    int numberOfErrorMessagesToDisplay = messageMatches.Count;

                    if (ifail == -399)
                    {
                        messages = string.Format("Licence Key not found :\n" +
                            " The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (numberOfErrorMessagesToDisplay > 2)
                    {
                        string potentialErrorNumber = messageMatches[1].Value;

                        // The parsed value is unused. A non-numeric token makes the general
                        // handler report ifail -9000.
                        Int32.Parse(potentialErrorNumber);

                        // "101" with four tokens and "1" with five tokens both carry ifail 1. The
                        // first means nwlinv is below 1; the second means nwlinv exceeds the
                        // levels from the preceding c09cc call.
                        if (potentialErrorNumber == "101" && numberOfErrorMessagesToDisplay == 4 && ifail == 1)
                        {
                            messages = string.Format("On entry, nwlinv = {0}.\n" +
                                " Constraint: nwlinv >= 1.", messageMatches[3].Value);
                        }
                        else if (potentialErrorNumber == "1" && numberOfErrorMessagesToDisplay == 5 && ifail == 1)
                        {
                            messages = string.Format("On entry, nwlinv is larger than the number of levels computed\n" +
                                " by the preceding call to the method c09ccf: nwlinv = {0},\n" +
                                " expected = {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "2" && numberOfErrorMessagesToDisplay == 5 && ifail == 2)
                        {
                            // With five tokens, second token "2" and ifail 2, the fourth token is
                            // c's length and the fifth is the required minimum.
                            messages = string.Format("On entry, dimension of array c is set too small: dimension of array c = {0}.\n" +
                                " Constraint: dimension of array c >= {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "4" && numberOfErrorMessagesToDisplay == 5 && ifail == 4)
                        {
                            messages = string.Format("On entry, n is inconsistent with the value passed to the initialization\n" +
                                " method : n = {0}, n should be {1}.", messageMatches[3].Value, messageMatches[4].Value);
                        }
                        else if (potentialErrorNumber == "206" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            // As in c09cc, the wrong set-up transform type is reported here as
                            // itrans 1.
                            messages = string.Format("Either the initialization method was called with itrans in routine c09aa = 1\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (potentialErrorNumber == "106" && numberOfErrorMessagesToDisplay == 3 && ifail == 6)
                        {
                            messages = string.Format("Either the initialization method has not been called first\n" +
                                " or array icomm has been corrupted.");
                        }
                        else if (numberOfErrorMessagesToDisplay == 3 && ifail == -999)
                        {
                            // Recognised from ifail -999 and three tokens alone.
                            messages = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // Sent for every nonzero ifail through the shared static Warning delegate.
                    communications.Warning("\n  Message \n" + messages + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia z)
            {
                // Keeps the number carried by the SelteRia exception.
                ifail = z.ErrorNumber;
                string errorRoutine = "c09cd";
                communications.Warning("\n  Message : " + z.Message + "\n   Call to   " + errorRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception zz)
            {
                // Any other exception is reported as ifail -9000.
                ifail = -9000;
                string routinename = "c09cd";
                communications.Warning("\n  Message : " + zz.Message + "\n    Call to   " + routinename + " returned with ifail -9000, execution failed. ");
            }

        }
    }
}
