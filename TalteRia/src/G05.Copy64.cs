/*
 * Binds a family of native routines from DTW6402DA.dll through private DllImport declarations, and
 * wraps one of them, g05kf, in a managed method. That method sizes an int state array from the
 * generator id, calls the native code, and turns the returned status and error text into a
 * warning. Every native call follows the same convention: scalars go by reference, arrays carry
 * In/Out marshalling attributes, a byte buffer receives error text and ifail receives the status,
 * and each byte-array argument's length is passed as a trailing long. The state array is the
 * shared object: g05kf creates and fills it, and most other entry points take it In/Out together
 * with its length lstate.
 */
using System;
using System.Text;
namespace TalteRia
{
	/// <summary>
	/// Static holder for the native declarations; all members are private, so the native routines
	/// are reachable only from code inside this class, such as g05kf.
	/// </summary>
	public static class G05
    {
        #region G05KF
        /// <summary>
        /// The native signature has seed as input and state as output, with both lengths passed
        /// separately by reference. errbuf_len is a long passed by value after ifail, matching the
        /// hidden-length convention used by every declaration here.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05KFFT")]
        private static extern void G05KFFT(ref int genid,ref int subid,[System.Runtime.InteropServices.In] int[] seed,ref int lseed,[System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);
        /// <summary>
        /// Replaces the caller's state with a freshly sized array and fills it through the native
        /// call; on failure it reports through PrintManager.Warning instead of throwing. ifail ends
        /// as the native status, as a SelteRia ErrorNumber, or as -9000 for any other exception.
        /// </summary>
        private static void g05kf(int genid, int subid, int[] seed, ref int[] state, out int ifail)
        {
            // The out parameter has to be assigned before any path can leave, including the catch
            // blocks, which overwrite it.
            ifail = 0;
            try
            {
                // Fixed 200-byte buffer that the native side writes its message text into; the
                // same length is passed as the trailing long so the routine knows how much it may
                // write.
                byte[] errbuf = new byte[200]; int errbuf_len = 200;
                errbuf_len = errbuf_len;
                // A null seed throws here, and the general catch reports it as ifail -9000. An
                // empty seed gives lseed 0, which the native side can reject; see the
                // dimension-of-seed message below.
                int lseed = seed.GetLength(0);
                // lstate is chosen only from genid and subid, never from the size of the array the
                // caller passed in, because state is reallocated below.
                int lstate = 0;
                // Fixed state lengths for genid 1 to 4 and 6; genid 5 depends on subid.
                if (genid == 1)
                {
                    lstate = 17;
                }
                else if (genid == 2)
                {
                    lstate = 21;
                }
                else if (genid == 3)
                {
                    lstate = 1260;
                }
                else if (genid == 4)
                {
                    lstate = 29;
                }
                else if (genid == 5 && subid > 0)
                {
                    // For genid 5 with a positive subid, the length grows with both parts of subid
                    // split at 1000. Example: subid 1 gives (1+1)*(0+1)+9 = 11, raised to the
                    // floor 14, plus 3 = 17. Example: subid 2500 gives (500+1)*(2+1)+9 = 1512,
                    // plus 3 = 1515. Integer division and modulo keep the result an int.
                    lstate = System.Math.Max(((subid % 1000 + 1) * (subid / 1000 + 1) + 9), 14) + 3;
                }
                else if (genid == 5)
                {
                    // genid 5 with subid zero or negative takes this fixed length.
                    lstate = 34;

                }
                else if (genid == 6)
                {
                    lstate = 61;
                }
                else
                {
                    // Any other genid yields an empty state array; the native routine then sees
                    // lstate 0, and the genid constraint message below covers rejected ids.
                    lstate = 0;
                }
                // The caller's array reference is replaced, not reused, so a caller holding the
                // old array will not see the new contents.
                state = new int[lstate];
                // The native routine receives 1 in ifail on entry; whatever it writes back
                // replaces this value before the checks below.
                ifail = 1;
                // Argument order and by-reference passing must match the native signature exactly;
                // errbuf_len is widened from int to long by the call.
                G05KFFT(ref genid, ref subid, seed, ref lseed, state, ref lstate, errbuf, ref ifail, errbuf_len);
                // Both 0 and -1 leave without a warning; every other status goes through the
                // message building below.
                if (ifail != -1 && ifail != 0)
                {
                    // msg stays empty when none of the recognised patterns match, so the warning
                    // is then printed with only the header and the ifail value.
                    string msg = "";
                    string srname = "g05kf";
                    ASCIIEncoding ec = new ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, including unused trailing bytes; the
                    // regex below only picks out matching runs, so that padding does not form
                    // tokens.
                    String str = ec.GetString(errbuf);
                    // Splits the native text into tokens made of letters, digits and a few
                    // punctuation characters; the branches below address those tokens by index.
                    System.Text.RegularExpressions.MatchCollection collection =
                        System.Text.RegularExpressions.Regex.Matches(str, "[a-zA-Z0-9---.\\+]+");

                    // Token count is used as a shape check, so each message branch only fires when
                    // the native text has exactly the number of tokens it indexes into.
                    int nwords = collection.Count;
                    // The licence status is handled before any token parsing, so its text does not
                    // depend on errbuf contents.
                    if (ifail == -399)
                    {
                        msg = string.Format("Licence Key not found :\n" +
                            " The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
                            );
                    }
                    else if (nwords > 2)
                    {

                        // The second token is treated as the error number and compared as a string
                        // with each case below; a match also requires ifail to agree.
                        string info = collection[1].Value;


                        string num = info;
                        // The parsed value is not used afterwards, but the parse still runs. A
                        // non-numeric second token therefore throws a FormatException, which the
                        // general catch turns into ifail -9000.
                        int num1 = int.Parse(num);
                        // Example: native text of four tokens whose second is "1", with ifail 1,
                        // produces the genid message with the fourth token inserted as the
                        // offending value.
                        if (num == "1" && nwords == 4 && ifail == 1)
                        {
                            // collection[3] is the fourth token, which is safe to index because
                            // this branch requires nwords == 4.
                            msg = string.Format("On entry, genid = {0}.\n" +
                            " Constraint: genid = 1 , 2 , 3 , 4 , 5.", collection[3].Value);
                        }
                        else if (num == "3" && nwords == 3 && ifail == 3)
                        {
                            msg = string.Format("On entry, invalid seed.");
                        }
                        else if (num == "4" && nwords == 4 && ifail == 4)
                        {
                            // Same shape as the genid case: four tokens, with the fourth reporting
                            // the seed length that was passed as lseed.
                            msg = string.Format("On entry, dimension of array seed = {0}.\n" +
                            " Constraint: dimension of array seed >= 1.", collection[3].Value);
                        }
                        else if (num == "6" && nwords == 5 && ifail == 6)
                        {
                            // Five tokens are needed because both the passed length (fourth token)
                            // and the required minimum (fifth token) are placed in the text.
                            msg = string.Format("On entry, dimension of array state = {0}.\n" +
                            " Constraint: dimension of array state <= 0 or dimension of array state >= {1}.", collection[3].Value, collection[4].Value);
                        }
                        else if (nwords == 3 && ifail == -1)
                        {
                            // Status -1 is filtered out by the outer check, so this text is only
                            // built when that check lets such a status through.
                            msg = string.Format("Required length of state array returned in dimension of array state but state array not\n" +
                            "initialized.");
                        }
                        else if (num == "-999" && nwords == 3 && ifail == -999)
                        {
                            // Chosen only when the token, nwords == 3 and ifail all agree on -999.
                            msg = string.Format("Dynamic memory allocation failed.");
                        }

                    }
                // One warning is printed for every status other than 0 and -1, whether or not a
                // specific message was found.
                PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ex)
            {
                // Exceptions of this type carry their own error number, which is passed back to
                // the caller unchanged as ifail.
                ifail = ex.ErrorNumber;
                // This handler reports the routine under a different name from the main path, so
                // warnings from here and from the status path are labelled differently.
                string srname = "G05State";

                PrintManager.Warning("\n  Message : " + ex.Message + "\n" + "   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (System.Exception ex)
            {

                // Any other exception, such as a missing DLL, a marshalling failure, a null seed
                // or a failed int.Parse, is reported with the fixed code -9000.
                ifail = -9000;
                string srname = "g05kf";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n" + "    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }


        }

        #endregion
        #region G05KG
        /// <summary>
        /// Takes genid and subid but no seed, and writes state as output only; the caller has to
        /// supply an array of at least lstate elements, because marshalling copies back only into
        /// the array that was passed.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05KGFT")]
        private static extern void G05KGFT(ref int genid,ref int subid,[System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05KH
        /// <summary>
        /// The state array is marked In and Out, so its contents go to the native code and are
        /// copied back after the call; routines declared this way read and advance a state set up
        /// earlier.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05KHFT")]
        private static extern void G05KHFT(ref int n,ref int k,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05KJ
        /// <summary>
        /// Same state In/Out pattern with a single count argument n.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05KJFT")]
        private static extern void G05KJFT(ref int n,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05KK
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05KKFT")]
        private static extern void G05KKFT(ref int n,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05NC
        /// <summary>
        /// indx is both read and rewritten in place, with n as its length, alongside the In/Out
        /// state.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05NCFT")]
        private static extern void G05NCFT([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] indx,ref int n,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05ND
        /// <summary>
        /// ipop is input only, isampl is output only, and n and m give their respective lengths;
        /// isampl must be allocated by the caller at length m.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05NDFT")]
        private static extern void G05NDFT([System.Runtime.InteropServices.In] int[] ipop,ref int n,[System.Runtime.InteropServices.Out] int[] isampl,ref int m,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05PD
        /// <summary>
        /// dist is a byte array whose length goes in the trailing dist_len, placed before
        /// errbuf_len in the same order as the byte arguments. fcall_boolean_int is an int passed
        /// by reference. r is In/Out with length lr, so values kept in r between calls survive the
        /// round trip.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PDFT")]
        private static extern void G05PDFT(byte[] dist,ref int num,ref int ip,ref int iq,[System.Runtime.InteropServices.In] double[] theta,ref double gamma,ref int df,[System.Runtime.InteropServices.Out] double[] ht,[System.Runtime.InteropServices.Out] double[] et,ref int fcall_boolean_int,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long dist_len, long errbuf_len);

        #endregion
        #region G05PE
        /// <summary>
        /// Same parameter layout as G05PDFT, including gamma and the two trailing byte-array
        /// lengths.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PEFT")]
        private static extern void G05PEFT(byte[] dist,ref int num,ref int ip,ref int iq,[System.Runtime.InteropServices.In] double[] theta,ref double gamma,ref int df,[System.Runtime.InteropServices.Out] double[] ht,[System.Runtime.InteropServices.Out] double[] et,ref int fcall_boolean_int,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long dist_len, long errbuf_len);

        #endregion
        #region G05PF
        /// <summary>
        /// Same parameter layout as G05PDFT, including gamma and the two trailing byte-array
        /// lengths.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PFFT")]
        private static extern void G05PFFT(byte[] dist,ref int num,ref int ip,ref int iq,[System.Runtime.InteropServices.In] double[] theta,ref double gamma,ref int df,[System.Runtime.InteropServices.Out] double[] ht,[System.Runtime.InteropServices.Out] double[] et,ref int fcall_boolean_int,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long dist_len, long errbuf_len);

        #endregion
        #region G05PG
        /// <summary>
        /// Differs from the G05PD to G05PF declarations only in having no gamma argument; every
        /// later argument moves up one place, so calls must not reuse their argument lists.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PGFT")]
        private static extern void G05PGFT(byte[] dist,ref int num,ref int ip,ref int iq,[System.Runtime.InteropServices.In] double[] theta,ref int df,[System.Runtime.InteropServices.Out] double[] ht,[System.Runtime.InteropServices.Out] double[] et,ref int fcall_boolean_int,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long dist_len, long errbuf_len);

        #endregion
        #region G05PH
        /// <summary>
        /// var is an out double placed between state and x, and lstate comes after x; the native
        /// order has to be kept exactly, since positions rather than names bind the arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PHFT")]
        private static extern void G05PHFT(ref int mode,ref int n,ref double xmean,ref int ip,[System.Runtime.InteropServices.In] double[] phi,ref int iq,[System.Runtime.InteropServices.In] double[] theta,ref double avar,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,out double var,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05PJ
        /// <summary>
        /// var and x are rectangular arrays passed with leading dimensions ldvar and ldx. A .NET
        /// rectangular array is laid out as one contiguous block, so those leading dimensions tell
        /// the native side how to step through it.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PJFT")]
        private static extern void G05PJFT(ref int sorder,ref int mode,ref int n,ref int k,[System.Runtime.InteropServices.In] double[] xmean,ref int ip,[System.Runtime.InteropServices.In] double[] phi,ref int iq,[System.Runtime.InteropServices.In] double[] theta,[System.Runtime.InteropServices.In] double[,] var,ref int ldvar,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05PM
        /// <summary>
        /// param, init and e are input arrays whose lengths lparam, linit and en are passed
        /// separately, while x is output only; r and state are both In/Out.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PMFT")]
        private static extern void G05PMFT(ref int mode,ref int n,ref int itype,ref int p,[System.Runtime.InteropServices.In] double[] param,[System.Runtime.InteropServices.In] double[] init,ref double var,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.In] double[] e,ref int en,[System.Runtime.InteropServices.Out] double[] x,ref int lparam,ref int linit,ref int lr,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05PX
        /// <summary>
        /// side and init are byte arrays, so three trailing lengths follow ifail in the order
        /// side_len, init_len, errbuf_len. The matrix a is read and rewritten through lda.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PXFT")]
        private static extern void G05PXFT(ref int sorder,byte[] side,byte[] init,ref int m,ref int n,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[,] a,ref int lda,ref int lstate,byte[] errbuf,ref int ifail, long side_len, long init_len, long errbuf_len);

        #endregion
        #region G05PY
        /// <summary>
        /// d is input, c is a rectangular output addressed through ldc, and eps is passed by
        /// reference as a double.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PYFT")]
        private static extern void G05PYFT(ref int sorder,ref int n,[System.Runtime.InteropServices.In] double[] d,ref double eps,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] c,ref int ldc,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05PZ
        /// <summary>
        /// totr and totc are input int arrays, and the result x is a rectangular int array
        /// addressed through ldx.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PZFT")]
        private static extern void G05PZFT(ref int sorder,ref int mode,ref int nrow,ref int ncol,[System.Runtime.InteropServices.In] int[] totr,[System.Runtime.InteropServices.In] int[] totc,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[,] x,ref int ldx,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05RC
        /// <summary>
        /// c is an input matrix with ldc, x is an output matrix with both ldx and tdx, and uplo is
        /// a byte array whose length is passed as uplo_len before errbuf_len.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05RCFT")]
        private static extern void G05RCFT(ref int mode,ref int n,ref int df,ref int m,[System.Runtime.InteropServices.In] double[,] c,ref int ldc,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int tdx,ref int lstate,ref int sorder,byte[] uplo,byte[] errbuf,ref int ifail, long uplo_len, long errbuf_len);

        #endregion
        #region G05RD
        /// <summary>
        /// Same layout as G05RCFT without the df argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05RDFT")]
        private static extern void G05RDFT(ref int mode,ref int n,ref int m,[System.Runtime.InteropServices.In] double[,] c,ref int ldc,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int tdx,ref int lstate,ref int sorder,byte[] uplo,byte[] errbuf,ref int ifail, long uplo_len, long errbuf_len);

        #endregion
        #region G05RY
        /// <summary>
        /// Same layout as G05RCFT with an extra xmu input array placed before c.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05RYFT")]
        private static extern void G05RYFT(ref int mode,ref int n,ref int df,ref int m,[System.Runtime.InteropServices.In] double[] xmu,[System.Runtime.InteropServices.In] double[,] c,ref int ldc,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int tdx,ref int lstate,ref int sorder,byte[] uplo,byte[] errbuf,ref int ifail, long uplo_len, long errbuf_len);

        #endregion
        #region G05RZ
        /// <summary>
        /// Same layout as G05RYFT without the df argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05RZFT")]
        private static extern void G05RZFT(ref int mode,ref int n,ref int m,[System.Runtime.InteropServices.In] double[] xmu,[System.Runtime.InteropServices.In] double[,] c,ref int ldc,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int tdx,ref int lstate,ref int sorder,byte[] uplo,byte[] errbuf,ref int ifail, long uplo_len, long errbuf_len);

        #endregion
        #region G05SA
        /// <summary>
        /// The simplest sampling form: a count n, In/Out state and an output double array x of
        /// length n allocated by the caller.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SAFT")]
        private static extern void G05SAFT(ref int n,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SB
        /// <summary>
        /// Same pattern as G05SAFT with two double scalars a and b passed by reference before
        /// state.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SBFT")]
        private static extern void G05SBFT(ref int n,ref double a,ref double b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SC
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SCFT")]
        private static extern void G05SCFT(ref int n,ref double xmed,ref double semiqr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SD
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SDFT")]
        private static extern void G05SDFT(ref int n,ref int df,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SE
        /// <summary>
        /// a is an input vector and x is a rectangular output with ldx and tdx; sorder comes after
        /// lstate in this signature.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SEFT")]
        private static extern void G05SEFT(ref int n,ref int m,[System.Runtime.InteropServices.In] double[] a,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[,] x,ref int ldx,ref int tdx,ref int lstate,ref int sorder,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SF
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SFFT")]
        private static extern void G05SFFT(ref int n,ref double a,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SG
        /// <summary>
        /// a and wgt are input arrays with nmix passed separately; x is the output of length n.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SGFT")]
        private static extern void G05SGFT(ref int n,ref int nmix,[System.Runtime.InteropServices.In] double[] a,[System.Runtime.InteropServices.In] double[] wgt,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SH
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SHFT")]
        private static extern void G05SHFT(ref int n,ref int df1,ref int df2,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SJ
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SJFT")]
        private static extern void G05SJFT(ref int n,ref double a,ref double b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SK
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SKFT")]
        private static extern void G05SKFT(ref int n,ref double xmu,ref double var,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SL
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SLFT")]
        private static extern void G05SLFT(ref int n,ref double a,ref double b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SM
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SMFT")]
        private static extern void G05SMFT(ref int n,ref double xmu,ref double var,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SN
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SNFT")]
        private static extern void G05SNFT(ref int n,ref int df,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SP
        /// <summary>
        /// Three double scalars xmin, xmed and xmax precede state, all passed by reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SPFT")]
        private static extern void G05SPFT(ref int n,ref double xmin,ref double xmed,ref double xmax,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SQ
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SQFT")]
        private static extern void G05SQFT(ref int n,ref double a,ref double b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SR
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SRFT")]
        private static extern void G05SRFT(ref int n,ref double vk,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05SS
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05SSFT")]
        private static extern void G05SSFT(ref int n,ref double a,ref double b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] double[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TA
        /// <summary>
        /// Integer-output form: r with length lr and state are In/Out, and x is an int array filled
        /// by the native routine.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TAFT")]
        private static extern void G05TAFT(ref int mode,ref int n,ref int m,ref double p,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TB
        /// <summary>
        /// The output is an int array whose name marks each element as a logical value carried as
        /// an integer.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TBFT")]
        private static extern void G05TBFT(ref int n,ref double p,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x_boolean_int_array,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TC
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TCFT")]
        private static extern void G05TCFT(ref int mode,ref int n,ref double p,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TD
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TDFT")]
        private static extern void G05TDFT(ref int mode,ref int n,[System.Runtime.InteropServices.In] double[] p,ref int np,ref int ip1,ref int itype,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TE
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TEFT")]
        private static extern void G05TEFT(ref int mode,ref int n,ref int ns,ref int np,ref int m,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TF
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TFFT")]
        private static extern void G05TFFT(ref int mode,ref int n,ref double a,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TG
        /// <summary>
        /// x is a rectangular int output with ldx and tdx, followed by sorder and then lstate.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TGFT")]
        private static extern void G05TGFT(ref int mode,ref int n,ref int m,ref int k,[System.Runtime.InteropServices.In] double[] p,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[,] x,ref int ldx,ref int tdx,ref int sorder,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TH
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05THFT")]
        private static extern void G05THFT(ref int mode,ref int n,ref int m,ref double p,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TJ
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TJFT")]
        private static extern void G05TJFT(ref int mode,ref int n,ref double lambda,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] double[] r,ref int lr,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TK
        /// <summary>
        /// vlamda is an input double array and x an int output, with m as the only size argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TKFT")]
        private static extern void G05TKFT(ref int m,[System.Runtime.InteropServices.In] double[] vlamda,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05TL
        /// <summary>
        /// Both bounds a and b are ints passed by reference, unlike the double-bounded sampling
        /// declarations above.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05TLFT")]
        private static extern void G05TLFT(ref int n,ref int a,ref int b,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,[System.Runtime.InteropServices.Out] int[] x,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05YL
        /// <summary>
        /// Takes no state array; iref is output only, with its length liref and iskip passed by
        /// reference.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05YLFT")]
        private static extern void G05YLFT(ref int genid,ref int idim,[System.Runtime.InteropServices.Out] int[] iref,ref int liref,ref int iskip,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05YM
        /// <summary>
        /// Takes no state array either; iref is read and rewritten, and quas is a rectangular
        /// output addressed through ldquas and tdquas.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05YMFT")]
        private static extern void G05YMFT(ref int n,ref int rcord,[System.Runtime.InteropServices.Out] double[,] quas,ref int ldquas,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] iref,ref int idim,ref int tdquas,ref int liref,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
        #region G05YN
        /// <summary>
        /// Combines both styles: iref is output with liref, while state is In/Out with lstate, so
        /// it uses a state array that the caller has already filled.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05YNFT")]
        private static extern void G05YNFT(ref int genid,ref int stype,ref int idim,[System.Runtime.InteropServices.Out] int[] iref,ref int liref,ref int iskip,ref int nsdigi,[System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out] int[] state,ref int lstate,byte[] errbuf,ref int ifail, long errbuf_len);

        #endregion
    }
}
