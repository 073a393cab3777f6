/*
 * Sets up the wavelet communication state that the transform routines read later. c09aa turns the
 * wavelet name, transform type and mode strings into integer codes, allocates a 100-element icomm
 * array for the caller, and calls the native set-up entry point chosen by process bitness. The
 * native routine fills nwlmax, nf and nwc and writes any error text into a 200-byte buffer. That
 * buffer is split into tokens and matched to a readable message by ifail and token count. Invalid
 * strings and other exceptions are reported through PrintManager.Warning with a negative ifail
 * instead of being rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class C09
    {
        /// <summary>
        /// 32-bit import: the error buffer length travels as an int directly after errbuf, before
        /// ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C09AAFT")]
        private static extern void C09AAFT32(ref int wavid, ref int itrans, ref int lmode, ref int n, out int nwlmax, out int nf, out int nwc, [Out] int[] icomm, ref int licomm, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// 64-bit import of the same entry point: ifail comes before the buffer length, which is
        /// passed last as an Int64.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C09AAFT")]
        private static extern void C09AAFT64(ref int wavid, ref int itrans, ref int lmode, ref int n, out int nwlmax, out int nf, out int nwc, [Out] int[] icomm, ref int licomm, byte[] errbuf, ref int ifail, Int64 errbuf_len);

        /// <summary>
        /// Wavelet filter and decomposition set up.
        /// </summary>
        /// <param name="wavnam">Specifies the wavelet family to be used.</param>
        /// <param name="wtrans">Specifies whether the Discrete or Continuous Wavelet Transform is desired.</param>
        /// <param name="mode">Specifies the form of discrete wavelet transform desired</param>
        /// <param name="n">The number of data values in the univariate series.</param>
        /// <param name="nwlmax">The maximum number of levels. It is determined by wtrans.</param>
        /// <param name="nf">The length of the filter selected by wavnam.</param>
        /// <param name="nwc">The number of approximation coefficients required by the C09CCF routine.</param>
        /// <param name="icomm">The communication array of length 100 used to hold the set up parameters.</param>
        /// <param name="ifail">Error code</param>
        private static void c09aa(string wavnam, string wtrans, string mode, int n, out int nwlmax, out int nf, out int nwc, ref int[] icomm, out int ifail)
        {
            // Outputs are zeroed first so they hold defined values when a validation exception
            // skips the native call.
            nwlmax = 0;
            nf = 0;
            nwc = 0;
            ifail = 0;
            try
            {
                //Allocate byte arrays for strings.

                byte[] errbuf = new byte[200];
                // Passed to the native routine as the number of bytes of errbuf it may fill with
                // message text.
                int errbuf_len = 200;

                //Check string arguments and convert to numbers if appropriate.
                int iwavnam = 0;
                // Matching is on the uppercased name, so "db4" and "DB4" both give code 104. A
                // name outside this list throws SelteRia -6000, which the handler below turns into
                // ifail = -6000 and a warning.
                if (wavnam.ToUpper() == "MORLET") iwavnam = 11;
                else if (wavnam.ToUpper() == "DGAUSS") iwavnam = 12;
                else if (wavnam.ToUpper() == "MEXHAT") iwavnam = 13;
                else if (wavnam.ToUpper() == "HAAR") iwavnam = 101;
                else if (wavnam.ToUpper() == "DB2") iwavnam = 102;
                else if (wavnam.ToUpper() == "DB3") iwavnam = 103;
                else if (wavnam.ToUpper() == "DB4") iwavnam = 104;
                else if (wavnam.ToUpper() == "DB5") iwavnam = 105;
                else if (wavnam.ToUpper() == "DB6") iwavnam = 106;
                else if (wavnam.ToUpper() == "DB7") iwavnam = 107;
                else if (wavnam.ToUpper() == "DB8") iwavnam = 108;
                else if (wavnam.ToUpper() == "DB9") iwavnam = 109;
                else if (wavnam.ToUpper() == "DB10") iwavnam = 110;
                else if (wavnam.ToUpper() == "BIOR1.1") iwavnam = 311;
                else if (wavnam.ToUpper() == "BIOR1.3") iwavnam = 313;
                else if (wavnam.ToUpper() == "BIOR1.5") iwavnam = 315;
                else if (wavnam.ToUpper() == "BIOR2.2") iwavnam = 322;
                else if (wavnam.ToUpper() == "BIOR2.4") iwavnam = 324;
                else if (wavnam.ToUpper() == "BIOR2.6") iwavnam = 326;
                else if (wavnam.ToUpper() == "BIOR2.8") iwavnam = 328;
                else if (wavnam.ToUpper() == "BIOR3.1") iwavnam = 331;
                else if (wavnam.ToUpper() == "BIOR3.3") iwavnam = 333;
                else if (wavnam.ToUpper() == "BIOR3.5") iwavnam = 335;
                else if (wavnam.ToUpper() == "BIOR3.7") iwavnam = 337;
                else throw new SelteRia("Invalid Parameters : Parameter wavnam  ", -6000);
                int iwtrans = 0;
                // Only the single letters S, M, T and U are accepted, in either case, and they map
                // to 1 to 4 in that order.
                if (wtrans.ToUpper() == "S") iwtrans = 1;
                else if (wtrans.ToUpper() == "M") iwtrans = 2;
                else if (wtrans.ToUpper() == "T") iwtrans = 3;
                else if (wtrans.ToUpper() == "U") iwtrans = 4;
                else throw new SelteRia("Invalid Parameters : Parameter wtrans  ", -6000);
                // Mode letters are not numbered alphabetically: P is 1, H is 2, W is 3 and Z is 4.
                int imode = 0;
                if (mode.ToUpper() == "H") imode = 2;
                else if (mode.ToUpper() == "W") imode = 3;
                else if (mode.ToUpper() == "P") imode = 1;
                else if (mode.ToUpper() == "Z") imode = 4;
                else throw new SelteRia("Invalid Parameters : Parameter mode  ", -6000);
                // Reduces the string to its first character in upper case so it fits the one-byte
                // buffer below, and uses a blank when it is empty.
                if (wtrans.Length == 0)
                    wtrans = " ";
                else
                    wtrans = wtrans.Substring(0, 1).ToUpper();
                if (mode.Length == 0)
                    mode = " ";
                else
                    mode = mode.Substring(0, 1).ToUpper();

                //Create byte arrays for strings.
                byte[] bwavnam = new byte[wavnam.Length];
                MelraFen.GetByteArrayFromString(wavnam, wavnam.Length, bwavnam);
                byte[] bwtrans = new byte[1];
                MelraFen.GetByteArrayFromString(wtrans, 1, bwtrans);
                byte[] bmode = new byte[1];
                MelraFen.GetByteArrayFromString(mode, 1, bmode);

                // Calculate length of the communications workspace array.
                int licomm = 0;
                // The communication array has a fixed length of 100. The transform routines later
                // read that length back from icomm.Length.
                licomm = 100;

                //Calculate the length of wavnam.
                int charLength = wavnam.Length;

                // Decide the length of icomm and allocate the array appropriately.
                icomm = new int[licomm];
                // ifail is passed by reference, so 1 is its value on entry and the native routine
                // overwrites it with its status.
                ifail = 1;

                // Invoke unmanaged routine.
                if (IntPtr.Size == 4)
                {
                    // icomm is the array created above and handed back through the ref parameter,
                    // so the caller keeps whatever the native routine stores in it.
                    C09AAFT32(ref iwavnam, ref iwtrans, ref imode, ref n, out nwlmax, out nf, out nwc, icomm, ref licomm, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    C09AAFT64(ref iwavnam, ref iwtrans, ref imode, ref n, out nwlmax, out nf, out nwc, icomm, ref licomm, errbuf, ref ifail, errbuf_len);
                }

                // Handle error messages
                if (ifail != 0)
                {
                    //create dummy messageList for error message
                    string messages = "";

                    //extract routine name 
                    string routineName = "c09aa";

                    // retrieve message from unmanaged routine
                    System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                    // Decodes all 200 bytes, including any unused tail, before tokenising.
                    string unicodeString = ascii.GetString(errbuf);

                    // strip message and fill messageList array with non blank strings.
                    MatchCollection messageMatches = Regex.Matches(unicodeString, @"[a-zA-Z0-9---.\+]+");
                    // Each run of letters, digits, dots, plus signs or hyphens is one token. The
                    // token count and the second token select the message below.
                    int numberOfErrorMessagesToDisplay = messageMatches.Count;

                    // -399 is handled before any token parsing and gets a fixed licence-key
                    // message.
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

                        // The parsed value is discarded. A non-numeric second token throws a
                        // FormatException, which the general handler reports as ifail -9000.
                        Int32.Parse(potentialErrorNumber);

                        // Each case needs the second token, the token count and ifail to agree.
                        // For example, four tokens with second token "4" and ifail 4 give the n >=
                        // 2 message, with the fourth token as n. If no case matches, the warning
                        // is still sent with an empty message.
                        if (potentialErrorNumber == "1" && numberOfErrorMessagesToDisplay == 4 && ifail == 1)
                        {
                            messages = string.Format("On entry, wavid not recognised: wavid = {0}.", messageMatches[3].Value);
                        }
                        else if (potentialErrorNumber == "2" && numberOfErrorMessagesToDisplay == 4 && ifail == 2)
                        {
                            messages = string.Format("On entry, itrans = {0}.\n Constraint: itrans = 1 , 2 , 3 , 4.", messageMatches[3].Value);
                        }
                        else if (potentialErrorNumber == "3" && numberOfErrorMessagesToDisplay == 3 && ifail == 3)
                        {
                            messages = string.Format("On entry, itrans = 3 , 4 and lmode != 1.\n Constraint: lmode = 1 when itrans = 3 , 4.");
                        }
                        else if (potentialErrorNumber == "3" && numberOfErrorMessagesToDisplay == 4 && ifail == 3)
                        {
                            messages = string.Format("On entry, mode =  was invalid.", messageMatches[3].Value);
                        }
                        else if (potentialErrorNumber == "4" && numberOfErrorMessagesToDisplay == 4 && ifail == 4)
                        {
                            messages = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", messageMatches[3].Value);
                        }
                    }

                    // Sent for every nonzero ifail. The method still returns normally, so callers
                    // must check ifail.
                    PrintManager.Warning("\n  Message \n" + messages + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia z)
            {
                // Validation failures keep their own error number, for example -6000 for an
                // unrecognised wavnam, wtrans or mode.
                ifail = z.ErrorNumber;
                string errorRoutine = "C09Communications";
                PrintManager.Warning("\n  Message : " + z.Message + "\n   Call to   " + errorRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception zz)
            {
                // Any other exception, including a failure to load the native library, is reported
                // as ifail -9000.
                ifail = -9000;
                string routinename = "c09aa";
                PrintManager.Warning("\n  Message : " + zz.Message + "\n    Call to   " + routinename + " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
