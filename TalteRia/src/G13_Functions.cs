/*
 * Wraps four native routines (g13dl, g13dx, g13fa, g13fb) behind static methods that report
 * failure through an ifail out parameter and a PrintManager warning instead of throwing to the
 * caller. Each method checks and reshapes its arrays, picks the 32-bit or 64-bit native entry
 * point from the pointer size, and makes the call. Two-dimensional arrays are copied into buffers
 * with their dimensions swapped before the call, and output matrices are copied back afterwards.
 * One-dimensional arrays are passed as they are. On a nonzero status, the text in a 200-byte error
 * buffer is split into tokens and matched against known codes to build a readable message, and
 * g13fa calls its routine twice, first to learn a workspace length.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;




namespace TalteRia 
{
/// <summary>
/// This is a wrapper class which enables access to routines of Chapter G13.</summary>

public static partial class G13
{
	#region Methods

        /// <summary>
        /// Derives the delta and w widths from the largest of the first k entries of id and copies
        /// z and delta into swapped-dimension buffers. It then calls the native routine and copies
        /// the w result back. nd stays 0 unless the native call sets it, and any failure leaves
        /// ifail nonzero with a warning printed.
        /// </summary>
        public static void g13dl(int k, int n, double[,] z, string[] tr, int[] id, double[,] delta, double[,] w,
            out int nd, out int ifail)
        {
            // Both out values are assigned before the try block, so they hold defined values even
            // when a catch block runs.
            nd = 0;
            ifail = 0;
            //Parameter Initialisation
            byte[] errbuf = new byte[200];
            // Passed to the native call as the length of errbuf; keep it equal to the array size
            // above.
            int errbuf_len = 200;

            try
            {
                // kmax is taken from z's row count. It also fixes the row count required of delta
                // and w and the size of every transposed buffer below.
                int kmax = z.GetLength(0);
                int sorder = 1;
                int maxId = 0;
                // Only id[0] to id[k-1] are scanned. If id has fewer than k entries, the
                // IndexOutOfRangeException reaches the general catch and ifail becomes -9000.
                for (int i = 0; i <= k - 1; i++)
                {
                    int idValue = id[i];
                    if (idValue > maxId)
                    {
                        maxId = idValue;
                    }
                }
                int tr_element_len = 1;
                byte[] tr_buffer = new byte[k];
                // tr is converted into a k-byte buffer with an element length of 1, and the same
                // length is passed to the native call as tr_element_len.
                byte[] tr_byteArray = MelraFen.GetByteArrayFromStringArray(tr, k, 1, tr_buffer);
                // Worked example: id = {0, 2, 1} gives maxId 2, so delta must have 2 columns and w
                // gets n - 2 columns. With all ids 0, ldelta is raised to 1 and nw equals n.
                int ldelta = Math.Max(1, maxId);
                int nw = n - maxId;

                // tr must hold at least k strings. Otherwise a SelteRia with error number -5000 is
                // thrown and handled by the SelteRia catch.
                if (tr.GetLength(0) < k)
                {
                    throw new SelteRia("Array tr is too short", -5000);
                }
                // The z size checks are skipped only when z is empty and n is 1. In every other
                // case z must be at least kmax by n.
                if (z.Length != 0 || n != 1)
                {
                    if (z.GetLength(0) < kmax)
                    {
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (z.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (kmax < 0)
                    {
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Swapping the dimensions makes each column of z contiguous in memory. Example
                // with kmax 2 and n 3: z[1,2] goes to zTransposed[2,1] at flat offset 2*2+1 = 5,
                // which is 1 + 2*kmax, the column-major position of row 1, column 2.
                double[,] zTransposed = new double[n, kmax];
                if (z.GetLength(0) > 0 && z.GetLength(1) > 0)
                {
                    for (int i = 0; i < kmax; i++)
                    {
                        for (int j = 0; j < n; j++)
                        {
                            zTransposed[j, i] = z[i, j];
                        }
                    }
                }

                // Same guard and swap as for z, with ldelta columns instead of n. A delta that is
                // empty while ldelta is 1 passes without checks.
                if (delta.Length != 0 || ldelta != 1)
                {
                    if (delta.GetLength(0) < kmax)
                    {
                        throw new SelteRia("Invalid dimension for array delta : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (delta.GetLength(1) < ldelta)
                    {
                        throw new SelteRia("Invalid dimension for array delta : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (kmax < 0)
                    {
                        throw new SelteRia("Invalid dimension for array delta : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (ldelta < 0)
                    {
                        throw new SelteRia("Invalid dimension for array delta : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                double[,] deltaTransposed = new double[ldelta, kmax];
                if (delta.GetLength(0) > 0 && delta.GetLength(1) > 0)
                {
                    for (int i = 0; i < kmax; i++)
                    {
                        for (int j = 0; j < ldelta; j++)
                        {
                            deltaTransposed[j, i] = delta[i, j];
                        }
                    }
                }

                // nw is negative exactly when some scanned id exceeds n. This throws before any
                // native call is made.
                if (nw < 0)
                {
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (k < 0)
                {
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // Receives w from the native call in the swapped layout. It is copied into the
                // caller's w only after the call.
                double[,] wTransposed = new double[nw, kmax];

                // Memory allocation of local variables 
                if (k * n < 0)
                {
                    // k*n is formed in int arithmetic, and a product that is negative here
                    // (including one that wrapped) is rejected with error number -8000 before the
                    // work array is allocated.
                    throw new SelteRia("The expression k*n evaluates to a negative value", -8000);
                }
                double[] work = new double[k * n];

                // Native Method call
                ifail = 1; // assume error 
                // A 4-byte IntPtr means a 32-bit process. Both entry points receive the same
                // values, but the 64-bit one takes tr_element_len and errbuf_len at the end of the
                // list rather than right after their buffers.
                if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                {
                    G13DLFT32(ref sorder, ref k, ref n, zTransposed, ref kmax, tr_byteArray, tr_element_len, id,
                        deltaTransposed, wTransposed, out nd, work, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G13DLFT64(ref sorder, ref k, ref n, zTransposed, ref kmax, tr_byteArray, id,
                        deltaTransposed, wTransposed, out nd, work, errbuf, ref ifail, tr_element_len, errbuf_len);
                }

                // A nonzero native status only produces a warning. Execution continues, and w is
                // still validated and copied back below.
                if (ifail != 0)
                {
                    // Check if license message or Parameter conditional error 
                    string lerrorMessage = "";
                    string lFunName = "g13dl";
                    ASCIIEncoding lasciExept = new ASCIIEncoding();
                    // The whole 200-byte buffer is decoded. Bytes left zero match no token, so
                    // only written text yields tokens.
                    string lexceptionString = lasciExept.GetString(errbuf);
                    // Tokens are runs of letters, digits, hyphens, dots and plus signs, and
                    // anything else separates them. Token 1 is treated as the error code, and
                    // tokens 3 and 4 as the values placed in the message.
                    MatchCollection lerrorToken = Regex.Matches(lexceptionString, "[a-zA-Z0-9---.\\+]+");
                    int lnumTokens = lerrorToken.Count;
                    // -399 is handled before any token parsing and gets the fixed licence text,
                    // whatever the buffer holds.
                    if (ifail == -399)
                    {
                        lerrorMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Toolkit for .NET in the program files menu.\n The Numerix Toolkit for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (lnumTokens > 2)
                    {
                        string lerrorCode = lerrorToken[1].Value;
                        // The parsed value is discarded. The call throws only when token 1 is not
                        // an int, and the general catch then turns ifail into -9000.
                        int.Parse(lerrorCode);

                        // A message is chosen only when code, token count and ifail all match. For
                        // example, token 1 = 99998 with four tokens and ifail 1 reports token 3 as
                        // the value of n. With no match the message stays empty, but the warning
                        // still shows ifail.
                        if (lerrorCode == "99994" && lnumTokens == 4 && ifail == 3)
                        {
                            lerrorMessage = string.Format("On entry, element {0} of the array tr is an invalid\ncharacter.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99995" && lnumTokens == 4 && ifail == 2)
                        {
                            lerrorMessage = string.Format("On entry, element {0} of id is greater than or equal to\n n.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99996" && lnumTokens == 4 && ifail == 2)
                        {
                            lerrorMessage = string.Format("On entry, element {0} of id is less than zero.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99997" && lnumTokens == 5 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, kmax = {0} and k = {1}.\n Constraint: kmax >= k.", lerrorToken[3].Value, lerrorToken[4].Value);
                        }
                        else if (lerrorCode == "99998" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99999" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, k = {0}.\n Constraint: k >= 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99993" && lnumTokens == 3 && ifail == 4)
                        {
                            lerrorMessage = string.Format("On entry, one (or more) of the transformations requested is invalid.");
                        }
                    }
                    // The warning is printed whether or not a specific message was found.
                    PrintManager.Warning(string.Concat(new object[]{
                                "\n  Message \n",
                                lerrorMessage,
                                "\n    Call to    ",
                                lFunName,
                                " returned with ifail = ",
                                ifail,
                                "\n"}));
                }

                // w is validated only after the native call. A w that is too small throws here, so
                // ifail is replaced by the dimension error and w is left untouched.
                if (w.Length != 0 || nw != 1)
                {
                    if (w.GetLength(0) < kmax)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (w.GetLength(1) < nw)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (kmax < 0)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (nw < 0)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Undo the swap: wTransposed[j, i] goes back to w[i, j] for kmax rows and nw
                // columns. An empty w receives nothing.
                if (w.GetLength(0) > 0 && w.GetLength(1) > 0)
                {
                    for (int i = 0; i < kmax; i++)
                    {
                        for (int j = 0; j < nw; j++)
                        {
                            w[i, j] = wTransposed[j, i];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                // Errors raised by the wrapper itself arrive here. Their number replaces any
                // native status in ifail, and nothing is rethrown.
                ifail = e.ErrorNumber;
                string lfunctionName = "g13dl";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n   Call to   ",
                            lfunctionName,
                            " returned with ifail ",
                            ifail,
                            "\n"}));
            }
            catch (Exception e)
            {
                // Any other exception, such as an index error from short input arrays, maps to
                // ifail -9000 and is only reported as a warning.
                ifail = -9000;
                string lfunctionName = "g13dl";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n    Call to   ",
                            lfunctionName,
                            " returned with ifail -9000, execution failed. "}));
            }
        }

        /// <summary>
        /// Allocates two scratch arrays sized from k and ip and passes par, rr, ri and rmod
        /// straight to the native routine without copying. Any values the native call writes into
        /// them therefore reach the caller's arrays directly. The native status is reported through
        /// ifail and a warning.
        /// </summary>
        public static void g13dx(int k, int ip, double[] par, double[] rr, double[] ri,
            double[] rmod, out int ifail)
        {
            ifail = 0;
            //Parameter Initialisation
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;

            //Local Variable Initialisation

            double[] work;
            int[] iwork;

            try
            {
                // Memory allocation of local variables 
                if (k * k * ip * ip < 0)
                {
                    // Rejects a k*k*ip*ip product that is negative in int arithmetic, with error
                    // number -8000.
                    throw new SelteRia("The expression k*k*ip*ip evaluates to a negative value", -8000);
                }
                else
                {
                    // Example: k = 2 and ip = 3 give 36 doubles here and 6 ints for iwork below.
                    work = new double[(int)(((long)(k * k * ip * ip)))];
                }
                if (k * ip < 0)
                {
                    throw new SelteRia("The expression k*ip evaluates to a negative value", -8000);
                }
                else
                {
                    iwork = new int[(int)(((long)(k * ip)))];
                }

                // Native Method call

                {
                    ifail = 1; // assume error 

                    {
                        // As in the other wrappers, the 64-bit entry point takes errbuf_len last,
                        // after ifail.
                        if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                        {
                            G13DXFT32(ref k, ref ip, par, rr, ri, rmod, work,
                                iwork, errbuf, errbuf_len, ref ifail);
                        }
                        else
                        {
                            G13DXFT64(ref k, ref ip, par, rr, ri, rmod, work, iwork, 
                                errbuf, ref ifail, errbuf_len);
                        }
                    }
                }
                // The native status is reported but not thrown, so the caller has to test ifail.
                if (ifail != 0)
                {
                    // Check if license message or Parameter conditional error 
                    string lerrorMessage;
                    string lFunName = "g13dx";
                    ASCIIEncoding lasciExept = new ASCIIEncoding();
                    string lexceptionString = lasciExept.GetString(errbuf);
                    MatchCollection lerrorToken;
                    int lnumTokens;
                    lerrorToken = Regex.Matches(lexceptionString, "[a-zA-Z0-9---.\\+]+");
                    lnumTokens = lerrorToken.Count;
                    lerrorMessage = "";
                    if (ifail == -399)
                    {
                        lerrorMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Toolkit for .NET in the program files menu.\n The Numerix Toolkit for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (lnumTokens > 2)
                    {
                        {
                            string lerrorCode = lerrorToken[1].Value;
                            // Convert.ToInt32 throws when token 1 is not an int, which the general
                            // catch reports as ifail -9000.
                            int lerrorNumber = Convert.ToInt32(lerrorCode);


                            // Only three codes are recognised. 99997 with three tokens and ifail 2
                            // carries no value, while 99998 and 99999 insert token 3 as the
                            // offending ip or k.
                            if (lerrorCode == "99997" && lnumTokens == 3 && ifail == 2)
                            {
                                lerrorMessage = string.Format("An excessive number of iterations have been required to\ncalculate the eigenvalues.");
                            }
                            else if (lerrorCode == "99998" && lnumTokens == 4 && ifail == 1)
                            {
                                lerrorMessage = string.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", lerrorToken[3].Value);
                            }
                            else if (lerrorCode == "99999" && lnumTokens == 4 && ifail == 1)
                            {
                                lerrorMessage = string.Format("On entry, k = {0}.\n Constraint: k >= 1.", lerrorToken[3].Value);
                            }
                        }
                    }
                    PrintManager.Warning(string.Concat(new object[]{
                                "\n  Message \n",
                                lerrorMessage,
                                "\n    Call to    ",
                                lFunName,
                                " returned with ifail = ",
                                ifail,
                                "\n"}));
                }

            }
            catch (SelteRia e)
            {
                // Wrapper-side errors, including the -8000 size checks, set ifail from the
                // exception's number.
                ifail = e.ErrorNumber;
                string lfunctionName = "g13dx";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n   Call to   ",
                            lfunctionName,
                            " returned with ifail ",
                            ifail,
                            "\n"}));
            }
            catch (Exception e)
            {
                ifail = -9000;
                string lfunctionName = "g13dx";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n    Call to   ",
                            lfunctionName,
                            " returned with ifail -9000, execution failed. "}));
            }
        }

        /// <summary>
        /// Reduces dist to one upper-case character and passes x in swapped layout. It runs the
        /// native routine twice, first with a one-element workspace and then with the length that
        /// call returns, and copies the npar by npar covariance result back into covr. theta, se,
        /// sc, et, ht and hp are passed without copying.
        /// </summary>
        public static void g13fa(string dist, double[] yt, double[,] x, int num, int ip, int iq, int nreg, int mn,
            int isym, int npar, double[] theta, double[] se, double[] sc, double[,] covr, ref double hp,
            double[] et, double[] ht, out double lgf, bool[] copts, int maxit, double tol, out int ifail)
        {
            // lgf and ifail are assigned before the try block, so both are defined when a catch
            // block runs.
            lgf = 0d;
            ifail = 0;
            //Parameter Initialisation
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;

            try
            {
                //extracting the first character for dist
                if (dist.Length == 0)
                {
                    // An empty dist becomes a single space, so the one-byte buffer is still
                    // filled.
                    dist = " ";
                }
                else
                {
                    // Example: "xyz" becomes "X". A null dist throws at dist.Length and is
                    // reported as ifail -9000.
                    dist = dist.Substring(0, 1).ToUpper();
                }
                int sorder = 1;
                byte[] dist_buffer = new byte[1];
                byte[] dist_byteArray = MelraFen.GetByteArrayFromString(dist, 1, dist_buffer);
                // x must have at least num rows, and covr is sized npar by npar because ldcovr
                // equals npar.
                int ldx = num;
                int ldcovr = npar;
                // The bool options are converted to an int array for the native call.
                int[] copts_boolean_int_array = MelraFen.getIntArrayFromBoolArray(copts);
                int dist_len = 1;

                // The x checks are skipped only when x is empty and nreg is 1. Otherwise x must be
                // at least num by nreg.
                if (x.Length != 0 || nreg != 1)
                {
                    if (x.GetLength(0) < ldx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (x.GetLength(1) < nreg)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (nreg < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Each of the nreg columns of x ends up as a contiguous run of num values.
                double[,] xTransposed = new double[nreg, ldx];
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (int i = 0; i < ldx; i++)
                    {
                        for (int j = 0; j < nreg; j++)
                        {
                            xTransposed[j, i] = x[i, j];
                        }
                    }
                }

                // Both checks test npar, since ldcovr equals npar. They run before covr itself is
                // inspected, which happens only after the native calls.
                if (npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldcovr < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                double[,] covrTransposed = new double[npar, ldcovr];

                // First pass uses a one-element work array and iemode 1.
                int lwork = 1;
                double[] work = new double[lwork];
                int iemode = 1;

                ifail = 1; // assume error 
                if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                {
                    G13FAFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        ref iemode, dist_byteArray, dist_len, yt, xTransposed, ref ldx, ref num, ref ip, ref iq,
                        ref nreg, ref mn, ref isym, ref npar, theta, se, sc, covrTransposed, ref ldcovr, ref hp,
                        et, ht, out lgf, copts_boolean_int_array, ref maxit, ref tol, work, ref lwork,
                        errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G13FAFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        ref iemode, dist_byteArray, yt, xTransposed, ref ldx, ref num, ref ip, ref iq,
                        ref nreg, ref mn, ref isym, ref npar, theta, se, sc, covrTransposed, ref ldcovr, ref hp,
                        et, ht, out lgf, copts_boolean_int_array, ref maxit, ref tol, work, ref lwork,
                        errbuf, ref ifail, dist_len, errbuf_len);
                }

                // The first pass leaves the workspace length in work[0] as a double, truncated
                // here to int. ifail is reset to 1 below, so only the second pass's status reaches
                // the error handling.
                lwork = (int)work[0];
                work = new double[lwork];
                // The second pass repeats the call with identical arguments, except for the
                // resized work array and iemode 0.
                iemode = 0;

                ifail = 1; // assume error 
                if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                {
                    G13FAFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        ref iemode, dist_byteArray, dist_len, yt, xTransposed, ref ldx, ref num, ref ip, ref iq,
                        ref nreg, ref mn, ref isym, ref npar, theta, se, sc, covrTransposed, ref ldcovr, ref hp,
                        et, ht, out lgf, copts_boolean_int_array, ref maxit, ref tol, work, ref lwork,
                        errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G13FAFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        ref iemode, dist_byteArray, yt, xTransposed, ref ldx, ref num, ref ip, ref iq,
                        ref nreg, ref mn, ref isym, ref npar, theta, se, sc, covrTransposed, ref ldcovr, ref hp,
                        et, ht, out lgf, copts_boolean_int_array, ref maxit, ref tol, work, ref lwork,
                        errbuf, ref ifail, dist_len, errbuf_len);
                }

                // Native errors produce a warning only. covr is still validated and copied back
                // after it.
                if (ifail != 0)
                {
                    // Check if license message or Parameter conditional error 
                    string lerrorMessage = "";
                    string lFunName = "g13fa";
                    ASCIIEncoding lasciExept = new ASCIIEncoding();
                    string lexceptionString = lasciExept.GetString(errbuf);
                    MatchCollection lerrorToken = Regex.Matches(lexceptionString, "[a-zA-Z0-9---.\\+]+");
                    int lnumTokens = lerrorToken.Count;
                    if (ifail == -399)
                    {
                        lerrorMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Toolkit for .NET in the program files menu.\n The Numerix Toolkit for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (lnumTokens > 2)
                    {
                        string lerrorCode = lerrorToken[1].Value;
                        // The parsed value is discarded. A token 1 that is not an int throws here
                        // and ends as ifail -9000.
                        int.Parse(lerrorCode);

                        // Codes are matched together with token count and ifail. For example,
                        // 88888 with four tokens and ifail 1 inserts token 3 as num. The final
                        // -999 case checks only the token count and ifail, whatever token 1 holds.
                        if (lerrorCode == "99990" && lnumTokens == 3 && ifail == 4)
                        {
                            lerrorMessage = string.Format("The information matrix is not positive definite.");
                        }
                        else if (lerrorCode == "99991" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99982" && lnumTokens == 3 && ifail == 7)
                        {
                            lerrorMessage = string.Format("No feasible model parameters could be found.");
                        }
                        else if (lerrorCode == "99992" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, maxit = {0}.\n Constraint: maxit >= 0.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99983" && lnumTokens == 3 && ifail == 6)
                        {
                            lerrorMessage = string.Format("The log-likelihood cannot be optimized any further.");
                        }
                        else if (lerrorCode == "99993" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, first dimension of array x = {0}.\n Constraint: first dimension of array x >= num.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99984" && lnumTokens == 3 && ifail == 5)
                        {
                            lerrorMessage = string.Format("The maximum number of iterations has been reached.");
                        }
                        else if (lerrorCode == "99994" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, dist not valid: dist = '{0}'.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99985" && lnumTokens == 3 && ifail == 3)
                        {
                            lerrorMessage = string.Format("On entry, the matrix x is not full rank.");
                        }
                        else if (lerrorCode == "99995" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99986" && lnumTokens == 4 && ifail == 2)
                        {
                            lerrorMessage = string.Format("On entry, lwork has an invalid value lwork = {0}.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99987" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, first dimension of array covr = {0}.\n Constraint: first dimension of array covr >= npar.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99996" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99988" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, npar = {0}.\n Constraint: npar < 20.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99997" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, mn = {0}.\n Constraint: mn = 0 , 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99989" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, npar has an invalid value: npar = {0}.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99998" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, isym = {0}.\n Constraint: isym = 0 , 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99999" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, nreg = {0}.\n Constraint: nreg >= 0.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "88888" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, num = {0}.\n Constraint: num >= nreg + mn.", lerrorToken[3].Value);
                        }
                        else if (lnumTokens == 3 && ifail == -999)
                        {
                            lerrorMessage = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message \n",
                            lerrorMessage,
                            "\n    Call to    ",
                            lFunName,
                            " returned with ifail = ",
                            ifail,
                            "\n"}));
                }

                // covr is checked only after the native calls. A covr that is too small throws
                // here, replacing ifail with the dimension error and leaving covr unchanged.
                if (covr.Length != 0 || npar != 1)
                {
                    if (covr.GetLength(0) < ldcovr)
                    {
                        throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (covr.GetLength(1) < npar)
                    {
                        throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldcovr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (npar < 0)
                    {
                        throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (covr.GetLength(0) > 0 && covr.GetLength(1) > 0)
                {
                    for (int i = 0; i < ldcovr; i++)
                    {
                        for (int j = 0; j < npar; j++)
                        {
                            // Undo the swap: covrTransposed[j, i] goes back to covr[i, j] for all
                            // npar by npar entries.
                            covr[i, j] = covrTransposed[j, i];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                // Wrapper-side dimension errors replace any native status in ifail.
                ifail = e.ErrorNumber;
                string lfunctionName = "g13fa";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n   Call to   ",
                            lfunctionName,
                            " returned with ifail ",
                            ifail,
                            "\n"}));
            }
            catch (Exception e)
            {
                // Any other exception, such as a null dist or an index error, maps to -9000 and is
                // only reported.
                ifail = -9000;
                string lfunctionName = "g13fa";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n    Call to   ",
                            lfunctionName,
                            " returned with ifail -9000, execution failed. "}));
            }
        }

        /// <summary>
        /// Passes every argument straight to the native routine, with no reshaping or scratch
        /// arrays, since theta, fht, ht and et are all one-dimensional. gamma is a by-value
        /// parameter, so any change the native call makes to it is not seen by the caller.
        /// </summary>
        public static void g13fb(int num, int nt, int ip, int iq, double[] theta, double gamma, double[] fht,
            double[] ht, double[] et, out int ifail)
        {
            ifail = 0;
            //Parameter Initialisation
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;

            try
            {
                // Native Method call
                ifail = 1; // assume error 
                // The 64-bit entry point receives errbuf_len after ifail. The 32-bit one receives
                // it after errbuf.
                if (Marshal.SizeOf(typeof(IntPtr)) == 4)
                {
                    G13FBFT32(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et,
                        errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G13FBFT64(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et,
                        errbuf, ref ifail, errbuf_len);
                }

                // Status handling follows the other wrappers: a warning and a nonzero ifail, no
                // exception.
                if (ifail != 0)
                {
                    // Check if license message or Parameter conditional error 
                    string lerrorMessage = "";
                    string lFunName = "g13fb";
                    ASCIIEncoding lasciExept = new ASCIIEncoding();
                    string lexceptionString = lasciExept.GetString(errbuf);
                    MatchCollection lerrorToken = Regex.Matches(lexceptionString, "[a-zA-Z0-9---.\\+]+");
                    int lnumTokens = lerrorToken.Count;
                    if (ifail == -399)
                    {
                        lerrorMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Toolkit for .NET in the program files menu.\n The Numerix Toolkit for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (lnumTokens > 2)
                    {
                        string lerrorCode = lerrorToken[1].Value;
                        int.Parse(lerrorCode);

                        // Each recognised code expects four tokens and ifail 1 and inserts token 3
                        // into its message. For example, 99997 reports token 3 as the rejected nt.
                        if (lerrorCode == "99995" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, Math.Max((( ip)-1),(( iq)-1)) = {0}.\n Constraint: Math.Max((( ip)-1),(( iq)-1)) <= 20.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99996" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99997" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, nt = {0}.\n Constraint: nt > 0.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99998" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", lerrorToken[3].Value);
                        }
                        else if (lerrorCode == "99999" && lnumTokens == 4 && ifail == 1)
                        {
                            lerrorMessage = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", lerrorToken[3].Value);
                        }
                    }
                    PrintManager.Warning(string.Concat(new object[]{
                                "\n  Message \n",
                                lerrorMessage,
                                "\n    Call to    ",
                                lFunName,
                                " returned with ifail = ",
                                ifail,
                                "\n"}));
                }
            }
            catch (SelteRia e)
            {
                // Wrapper-side errors set ifail from the exception's number and are printed as a
                // warning.
                ifail = e.ErrorNumber;
                string lfunctionName = "g13fb";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n   Call to   ",
                            lfunctionName,
                            " returned with ifail ",
                            ifail,
                            "\n"}));
            }
            catch (Exception e)
            {
                // Any other exception maps to ifail -9000 and is reported without being rethrown.
                ifail = -9000;
                string lfunctionName = "g13fb";
                PrintManager.Warning(string.Concat(new object[]{
                            "\n  Message : ",
                            e.Message,
                            "\n    Call to   ",
                            lfunctionName,
                            " returned with ifail -9000, execution failed. "}));
            }
        }
	#endregion
}
}
