/*
 * Wraps three native regression routines behind managed methods that share one call pattern. Each
 * method checks the caller's two-dimensional arrays against the sizes it derives from the counts,
 * and copies them into transposed buffers. It then picks the 32-bit or 64-bit import by pointer
 * size, calls the native entry point and turns a nonzero status plus the text in a 200-byte error
 * buffer into a warning through PrintManager.Warning. Validation failures and any other exceptions
 * are caught and reported only through ifail and a warning, so callers must test ifail after every
 * call. g02ha also copies x and the covariance output back into the caller's arrays after the
 * call.
 */
namespace TalteRia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Security.Permissions;
    using System.Text;
    using System.Text.RegularExpressions;

    public static partial class G02
    {
        /// <summary>
        /// 64-bit import: the error buffer length is passed as a long after ifail, whereas the
        /// 32-bit import below takes it as an int before ifail, so the two calls in g02gn differ
        /// only in argument order and type.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint="G02GNFT")]
        private static extern void G02GNFT64(ref int sorder, ref int ip, ref int irank, [In] double[] b, [In] double[] cov, [In] double[,] v, ref int ldv, [In] double[] f, out int est_boolean_int, out double stat, out double sestat, out double z, ref double tol, [Out] double[] wk, byte[] errbuf, ref int ifail, long errbuf_len);
        /// <summary>
        /// 32-bit import of the same entry point, used only when IntPtr.Size is 4.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint="G02GNFT")]
        private static extern void G02GNFT32(ref int sorder, ref int ip, ref int irank, [In] double[] b, [In] double[] cov, [In] double[,] v, ref int ldv, [In] double[] f, out int est_boolean_int, out double stat, out double sestat, out double z, ref double tol, [Out] double[] wk, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// Passes b, cov, f and a transposed copy of v to the native routine and returns est, stat,
        /// sestat and z from it. A nonzero ifail means either a native status, decoded into a
        /// warning, or a managed error code from the catch blocks.
        /// </summary>
        public static void g02gn(int ip, int irank, double[] b, double[] cov, double[,] v, double[] f, out bool est, out double stat, out double sestat, out double z, double tol, out int ifail)
        {
            // Every out parameter gets a value before the try block because both catch blocks
            // return normally, and C# requires out parameters to be assigned on every return path.
            est = true;
            stat = 0.0;
            sestat = 0.0;
            z = 0.0;
            ifail = 0;
            // errbuf is the buffer the native routine may write its error text into; its length
            // goes to the call as a separate argument.
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;
            try
            {
                // sorder is fixed at 1 for each native call in this file.
                int sorder = 1;
                // ldv is the required number of rows of v, so v must have at least ip rows.
                int ldv = ip;
                int est_boolean_int = 0;
                // The size checks are skipped only when v has no elements and ip + 7 equals 1;
                // otherwise v must be at least ip by ip + 7, e.g. ip = 3 needs at least 3 rows and
                // 10 columns.
                if (!((v.Length == 0) && ((ip + 7) == 1)))
                {
                    if (v.GetLength(0) < ldv)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (v.GetLength(1) < (ip + 7))
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    // The negative-size checks come after the comparisons because a negative ldv
                    // passes the first test (no array length is below a negative number) and is
                    // only caught here.
                    if (ldv < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if ((ip + 7) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // C# stores rectangular arrays row by row, so copying v[r, c] into
                // array_transposed[c, r] makes the buffer's memory hold v column by column; e.g.
                // v[1, 2] lands in array_transposed[2, 1]. Only the first ip rows and ip + 7
                // columns of v are copied.
                double[,] array_transposed = new double[(ip + 7), ldv];
                // If v has no rows or no columns the copy is skipped and the buffer stays all
                // zeros.
                if ((v.GetLength(0) > 0) && (v.GetLength(1) > 0))
                {
                    for (int counter2 = 0; counter2 < ldv; counter2++)
                    {
                        for (int counter = 0; counter < (ip + 7); counter++)
                        {
                            array_transposed[counter, counter2] = v[counter2, counter];
                        }
                    }
                }
                // Rejects a negative ip before sizing wk, since allocating an array with a
                // negative length would otherwise surface as a generic exception mapped to ifail
                // -9000.
                if (ip < 0)
                {
                    throw new SelteRia(System.String.Concat(new object[] { "The expression ip evaluates to a negative value" }), -8000);
                }
                // wk is workspace of ip elements handed to the routine and not read afterwards.
                double[] wk = new double[ip];
                // ifail goes to the native call by reference, so its value after the call is the
                // status tested below.
                ifail = 1;
                // A pointer size of 4 means a 32-bit process; both branches pass the same data and
                // differ only in where the error buffer length appears.
                if (IntPtr.Size == 4)
                {
                    G02GNFT32(ref sorder, ref ip, ref irank, b, cov, array_transposed, ref ldv, f, out est_boolean_int, out stat, out sestat, out z, ref tol, wk, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G02GNFT64(ref sorder, ref ip, ref irank, b, cov, array_transposed, ref ldv, f, out est_boolean_int, out stat, out sestat, out z, ref tol, wk, errbuf, ref ifail, errbuf_len);
                }
                // A nonzero status is only reported as a warning; the method still sets est below
                // and returns normally.
                if (ifail != 0)
                {
                    string ermsg = "";
                    string function = "g02gn";
                    ASCIIEncoding ae = new ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, so unused zero bytes become characters
                    // that the token pattern below does not match and therefore act as separators.
                    string decString = ae.GetString(errbuf);
                    // The character class matches letters, digits, '-', '.' and '+', so each match
                    // is a run of those characters and spaces or other symbols split the text into
                    // tokens.
                    MatchCollection match = Regex.Matches(decString, @"[a-zA-Z0-9---.\+]+");
                    int counter = match.Count;
                    // Status -399 gets a fixed licence message regardless of the buffer contents.
                    if (ifail == -399)
                    {
                        ermsg = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        // The second token is the message key; each branch also requires an exact
                        // token count and ifail value, which guarantees match[3] and match[4]
                        // exist when read. For example key "99997" with 5 tokens and ifail 1 puts
                        // match[3] as irank and match[4] as ip.
                        if (counter > 2)
                        {
                            string nagkey = match[1].Value;
                            // Int32.Parse throws a FormatException when the second token is not an
                            // integer; that exception is caught below and turns ifail into -9000.
                            int key = Int32.Parse(nagkey);
                            if ((nagkey == "99994") && (counter == 5) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, first dimension of array v = {0} and ip = {1}.\n Constraint: first dimension of array v >= ip.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99995") && (counter == 3) && (ifail == 3))
                            {
                                ermsg = System.String.Format("Standard error of statistic is 0.0.");
                            }
                            else if ((nagkey == "99996") && (counter == 3) && (ifail == 2))
                            {
                                ermsg = System.String.Format("On entry, irank = ip, i.e., model of full rank.");
                            }
                            else if ((nagkey == "99997") && (counter == 5) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, irank = {0} and ip = {1}.\n Constraint: irank <= ip.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99998") && (counter == 4) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, irank = {0}.\n Constraint: irank >= 1.", match[3].Value);
                            }
                            else if ((nagkey == "99999") && (counter == 4) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", match[3].Value);
                            }
                        }
                    }
                    // When no branch matched, ermsg stays empty and the warning carries only the
                    // function name and ifail.
                    PrintManager.Warning(String.Concat(new object[] { "\n  Message \n", ermsg, "\n    Call to    ", function, " returned with ifail = ", ifail, "\n" }));
                }
                // The native routine returns est as an integer; zero maps to false and any other
                // value to true, whether or not the status was nonzero.
                if (est_boolean_int == 0)
                {
                    est = false;
                }
                else
                {
                    est = true;
                }
            }
            catch (SelteRia err)
            {
                // Validation errors thrown above land here and replace ifail with the exception's
                // ErrorNumber, so the native status is not set for these cases.
                ifail = err.ErrorNumber;
                string function = "g02gn";
                PrintManager.Warning(String.Concat(new object[] { "\n  Message : ", err.Message, "\n   Call to   ", function, " returned with ifail ", ifail, "\n" }));
            }
            catch (System.Exception err)
            {
                // Any other exception, such as a null array, a failed parse or a failed native
                // load, is reported as ifail -9000.
                ifail = -9000;
                string function = "g02gn";
                PrintManager.Warning(String.Concat(new string[] { "\n  Message : ", err.Message, "\n    Call to   ", function, " returned with ifail -9000, execution failed. " }));
            }
        }
        /// <summary>
        /// 64-bit import: the five option-string lengths and the error buffer length are passed as
        /// longs at the end, in the same order as the buffers.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint="G02GPFT")]
        private static extern void G02GPFT64(ref int sorder, byte[] errfn, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, ref int lt, [In] double[] t, ref int loff, [In] double[] off, ref int lwt, [In] double[] wt, ref double s, ref double a, [In] double[] b, [In] double[] cov, ref int vfobs_boolean_int, [Out] double[] eta, [Out] double[] seeta, [Out] double[] pred, [Out] double[] sepred, byte[] errbuf, ref int ifail, long errfn_len, long link_len, long mean_len, long offset_len, long weight_len, long errbuf_len);
        /// <summary>
        /// 32-bit import: each string buffer is followed directly by its length as an int, and the
        /// error buffer length precedes ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint="G02GPFT")]
        private static extern void G02GPFT32(ref int sorder, byte[] errfn, int errfn_len, byte[] link, int link_len, byte[] mean, int mean_len, byte[] offset, int offset_len, byte[] weight, int weight_len, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, ref int lt, [In] double[] t, ref int loff, [In] double[] off, ref int lwt, [In] double[] wt, ref double s, ref double a, [In] double[] b, [In] double[] cov, ref int vfobs_boolean_int, [Out] double[] eta, [Out] double[] seeta, [Out] double[] pred, [Out] double[] sepred, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// Sends the option characters, a transposed copy of x, and the caller's isx, t, off, wt, b
        /// and cov arrays to the native routine; eta, seeta, pred and sepred are filled in place.
        /// The status comes back through ifail as in g02gn.
        /// </summary>
        public static void g02gp(string errfn, string link, string mean, string offset, string weight, int n, double[,] x, int m, int[] isx, int ip, double[] t, double[] off, double[] wt, double s, double a, double[] b, double[] cov, bool vfobs, double[] eta, double[] seeta, double[] pred, double[] sepred, out int ifail)
        {
            ifail = 0;
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;
            try
            {
                // Each option string is reduced to its first character in upper case, and an empty
                // string becomes a single space. For example "yes" becomes "Y", and a null string
                // throws and ends as ifail -9000.
                if (errfn.Length == 0)
                {
                    errfn = " ";
                }
                else
                {
                    errfn = errfn.Substring(0, 1).ToUpper();
                }
                if (link.Length == 0)
                {
                    link = " ";
                }
                else
                {
                    link = link.Substring(0, 1).ToUpper();
                }
                if (mean.Length == 0)
                {
                    mean = " ";
                }
                else
                {
                    mean = mean.Substring(0, 1).ToUpper();
                }
                if (offset.Length == 0)
                {
                    offset = " ";
                }
                else
                {
                    offset = offset.Substring(0, 1).ToUpper();
                }
                if (weight.Length == 0)
                {
                    weight = " ";
                }
                else
                {
                    weight = weight.Substring(0, 1).ToUpper();
                }
                // sorder is fixed at 1 as in the other wrappers.
                int sorder = 1;
                byte[] errfn_local = new byte[1];
                // Each one-character option is converted with length 1, and the returned array,
                // not the preallocated one, is what gets passed.
                errfn_local = MelraFen.GetByteArrayFromString(errfn, 1, errfn_local);
                byte[] link_local = new byte[1];
                link_local = MelraFen.GetByteArrayFromString(link, 1, link_local);
                byte[] mean_local = new byte[1];
                mean_local = MelraFen.GetByteArrayFromString(mean, 1, mean_local);
                byte[] offset_local = new byte[1];
                offset_local = MelraFen.GetByteArrayFromString(offset, 1, offset_local);
                byte[] weight_local = new byte[1];
                weight_local = MelraFen.GetByteArrayFromString(weight, 1, weight_local);
                int lt = 0;
                // lt, loff and lwt are passed as the lengths that go with t, off and wt. Each
                // equals n only when its option selects that array (errfn "B", offset "Y", weight
                // "W") and is 0 otherwise, e.g. n = 50 with offset "Y" gives loff = 50.
                if (errfn == "B")
                {
                    lt = n;
                }
                else
                {
                    lt = 0;
                }
                int loff = 0;
                if (offset == "Y")
                {
                    loff = n;
                }
                else
                {
                    loff = 0;
                }
                int lwt = 0;
                if (weight == "W")
                {
                    lwt = n;
                }
                else
                {
                    lwt = 0;
                }
                // x must have at least n rows.
                int ldx = n;
                // vfobs is passed as an integer produced by the shared helper.
                int vfobs_boolean_int = MelraFen.getIntValFromBool(vfobs);
                // All five option buffers hold exactly one character, so each length is 1.
                int errfn_len = 1;
                int link_len = 1;
                int mean_len = 1;
                int offset_len = 1;
                int weight_len = 1;
                // The checks are skipped only when x is empty and m is 1; otherwise x must be at
                // least n by m, and a negative ldx or m is caught by the later tests for the same
                // reason as in g02gn.
                if (!((x.Length == 0) && (m == 1)))
                {
                    if (x.GetLength(0) < ldx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Column-by-column copy of the first n rows and m columns of x, as in g02gn; an x
                // with no rows or columns leaves the buffer all zeros.
                double[,] array_transposed = new double[m, ldx];
                if ((x.GetLength(0) > 0) && (x.GetLength(1) > 0))
                {
                    for (int counter2 = 0; counter2 < ldx; counter2++)
                    {
                        for (int counter = 0; counter < m; counter++)
                        {
                            array_transposed[counter, counter2] = x[counter2, counter];
                        }
                    }
                }
                // ifail is passed by reference and read back as the native status.
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    G02GPFT32(ref sorder, errfn_local, errfn_len, link_local, link_len, mean_local, mean_len, offset_local, offset_len, weight_local, weight_len, ref n, array_transposed, ref ldx, ref m, isx, ref ip, ref lt, t, ref loff, off, ref lwt, wt, ref s, ref a, b, cov, ref vfobs_boolean_int, eta, seeta, pred, sepred, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G02GPFT64(ref sorder, errfn_local, link_local, mean_local, offset_local, weight_local, ref n, array_transposed, ref ldx, ref m, isx, ref ip, ref lt, t, ref loff, off, ref lwt, wt, ref s, ref a, b, cov, ref vfobs_boolean_int, eta, seeta, pred, sepred, errbuf, ref ifail, errfn_len, link_len, mean_len, offset_len, weight_len, errbuf_len);
                }
                // Here each message key is the status number written as text, so the key and ifail
                // must agree. For example ifail 8 with key "8" and 5 tokens reports match[3] as
                // the first dimension of x and match[4] as n.
                if (ifail != 0)
                {
                    string ermsg = "";
                    string function = "g02gp";
                    ASCIIEncoding ae = new ASCIIEncoding();
                    string decString = ae.GetString(errbuf);
                    MatchCollection match = Regex.Matches(decString, @"[a-zA-Z0-9---.\+]+");
                    int counter = match.Count;
                    // Status -399 gets the fixed licence message.
                    if (ifail == -399)
                    {
                        ermsg = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        // The second token is the key; the branches read match[3] and match[4]
                        // only when the exact token count guarantees they exist.
                        if (counter > 2)
                        {
                            string nagkey = match[1].Value;
                            // A non-integer second token makes Int32.Parse throw, which the
                            // general catch turns into ifail -9000.
                            int key = Int32.Parse(nagkey);
                            if ((nagkey == "1") && (counter == 4) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, errfn is invalid: errfn = '{0}'.", match[3].Value);
                            }
                            else if ((nagkey == "2") && (counter == 4) && (ifail == 2))
                            {
                                ermsg = System.String.Format("On entry, link is invalid: link = '{0}'.", match[3].Value);
                            }
                            else if ((nagkey == "3") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, mean is invalid: mean = '{0}'.", match[3].Value);
                            }
                            else if ((nagkey == "4") && (counter == 4) && (ifail == 4))
                            {
                                ermsg = System.String.Format("On entry, offset is invalid: offset = '{0}'.", match[3].Value);
                            }
                            else if ((nagkey == "5") && (counter == 4) && (ifail == 5))
                            {
                                ermsg = System.String.Format("On entry, weight is invalid: weight = '{0}'.", match[3].Value);
                            }
                            else if ((nagkey == "6") && (counter == 4) && (ifail == 6))
                            {
                                ermsg = System.String.Format("On entry, n = {0}.\n Constraint: n >= 1.", match[3].Value);
                            }
                            else if ((nagkey == "8") && (counter == 5) && (ifail == 8))
                            {
                                ermsg = System.String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "9") && (counter == 4) && (ifail == 9))
                            {
                                ermsg = System.String.Format("On entry, m = {0}.\n Constraint: m >= 1.", match[3].Value);
                            }
                            else if ((nagkey == "10") && (counter == 5) && (ifail == 10))
                            {
                                ermsg = System.String.Format("On entry, isx not consistent with ip: {0} values > 0,\n expected {1}.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "11") && (counter == 4) && (ifail == 11))
                            {
                                ermsg = System.String.Format("On entry, ip = {0}.\n Constraint: ip > 0.", match[3].Value);
                            }
                            else if ((nagkey == "12") && (counter == 5) && (ifail == 12))
                            {
                                ermsg = System.String.Format("On entry, i = {0} and\n t[(i)-1] = {1}.\n Constraint: t[(i)-1] >= 0.0, for all i.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "14") && (counter == 5) && (ifail == 14))
                            {
                                ermsg = System.String.Format("On entry, i = {0} and\n wt[(i)-1] = {1}.\n Constraint: wt[(i)-1] >= 0.0, for all i.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "15") && (counter == 4) && (ifail == 15))
                            {
                                ermsg = System.String.Format("On entry, s = {0}.\n Constraint: s > 0.0.", match[3].Value);
                            }
                            else if ((nagkey == "16") && (counter == 3) && (ifail == 16))
                            {
                                ermsg = System.String.Format("On entry, a = 0.0.");
                            }
                            else if ((nagkey == "18") && (counter == 5) && (ifail == 18))
                            {
                                ermsg = System.String.Format("On entry, cov[(i)-1] < 0.0 for at least one diagonal element:\n i = {0}, cov[(i)-1] = {1}.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "22") && (counter == 3) && (ifail == 22))
                            {
                                ermsg = System.String.Format("At least one predicted value could not be calculated as required.\n sepred is set to - 99.0 for affected predicted values.");
                            }
                            else if ((nagkey == "102") && (counter == 5) && (ifail == 102))
                            {
                                ermsg = System.String.Format("On entry, errfn and link combination is invalid: errfn = '{0}',\n link = '{1}'.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "-999") && (counter == 3) && (ifail == -999))
                            {
                                ermsg = System.String.Format("Dynamic memory allocation failed.");
                            }
                        }
                    }
                    // An unmatched key leaves ermsg empty, but the warning with ifail is still
                    // printed and the outputs keep whatever the routine wrote.
                    PrintManager.Warning(String.Concat(new object[] { "\n  Message \n", ermsg, "\n    Call to    ", function, " returned with ifail = ", ifail, "\n" }));
                }
            }
            catch (SelteRia err)
            {
                // Managed validation errors replace ifail with their ErrorNumber.
                ifail = err.ErrorNumber;
                string function = "g02gp";
                PrintManager.Warning(String.Concat(new object[] { "\n  Message : ", err.Message, "\n   Call to   ", function, " returned with ifail ", ifail, "\n" }));
            }
            catch (System.Exception err)
            {
                // Any other exception, including a null option string or array, yields ifail
                // -9000.
                ifail = -9000;
                string function = "g02gp";
                PrintManager.Warning(String.Concat(new string[] { "\n  Message : ", err.Message, "\n    Call to   ", function, " returned with ifail -9000, execution failed. " }));
            }
        }
        /// <summary>
        /// 64-bit import: takes the message logger and the 64-bit print delegate type, and puts the
        /// error buffer length as a long after ifail.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint="G02HAFT")]
        private static extern void G02HAFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int indw, ref int ipsi, ref int isigma, ref int indc, ref int n, ref int m, [In, Out] double[,] x, ref int ldx, [In, Out] double[] y, ref double cpsi, ref double h1, ref double h2, ref double h3, ref double cucv, ref double dchi, [In, Out] double[] theta, ref double sigma, [Out] double[,] c, ref int ldc, [Out] double[] rs, [Out] double[] wgt, ref double tol, ref int maxit, ref int nitmon, ref int nout, [Out] double[] work, byte[] errbuf, ref int ifail, long errbuf_len);
        /// <summary>
        /// 32-bit import: same arguments with the 32-bit print delegate type and an int buffer
        /// length before ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint="G02HAFT")]
        private static extern void G02HAFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int indw, ref int ipsi, ref int isigma, ref int indc, ref int n, ref int m, [In, Out] double[,] x, ref int ldx, [In, Out] double[] y, ref double cpsi, ref double h1, ref double h2, ref double h3, ref double cucv, ref double dchi, [In, Out] double[] theta, ref double sigma, [Out] double[,] c, ref int ldc, [Out] double[] rs, [Out] double[] wgt, ref double tol, ref int maxit, ref int nitmon, ref int nout, [Out] double[] work, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// Runs the native routine on a transposed copy of x and on y, theta and sigma, then copies
        /// x and the covariance matrix back in the caller's layout and copies four workspace values
        /// into stat. Status handling matches the other wrappers.
        /// </summary>
        public static void g02ha(int indw, int ipsi, int isigma, int indc, int n, int m, double[,] x, double[] y, double cpsi, double h1, double h2, double h3, double cucv, double dchi, double[] theta, ref double sigma, double[,] c, double[] rs, double[] wgt, double tol, int maxit, int nitmon, double[] stat, out int ifail)
        {
            ifail = 0;
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;
            try
            {
                // The workspace holds 4n + m(n + m) doubles; e.g. n = 10, m = 3 gives 40 + 39 =
                // 79. Its first four entries become stat after the call.
                double[] work = new double[((4 * n) + (m * (n + m)))];
                // nout is fixed at 6 and passed by reference.
                int nout = 6;
                int sorder = 1;
                // x must have at least n rows.
                int ldx = n;
                // The checks are skipped only when x is empty and m is 1; otherwise x must be at
                // least n by m.
                if (!((x.Length == 0) && (m == 1)))
                {
                    if (x.GetLength(0) < ldx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Column-by-column copy of x; because the imports mark x In, Out, whatever the
                // routine leaves in this buffer is copied back into x further down.
                double[,] array_transposed = new double[m, ldx];
                if ((x.GetLength(0) > 0) && (x.GetLength(1) > 0))
                {
                    for (int counter2 = 0; counter2 < ldx; counter2++)
                    {
                        for (int counter = 0; counter < m; counter++)
                        {
                            array_transposed[counter, counter2] = x[counter2, counter];
                        }
                    }
                }
                // The covariance output is m by m, so ldc equals m.
                int ldc = m;
                // A negative m is rejected before the m by m buffer is allocated, where it would
                // otherwise throw a generic exception.
                if (m < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldc < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // array_transposed2 is marshalled Out only, so the routine fills it, and it is
                // transposed into c after the call.
                double[,] array_transposed2 = new double[m, ldc];
                // ifail is passed by reference and read back as the native status.
                ifail = 1;
                // Both imports receive PrintManager.Message as the logger, plus the print delegate
                // object matching the process bitness.
                if (IntPtr.Size == 4)
                {
                    G02HAFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref indw, ref ipsi, ref isigma, ref indc, ref n, ref m, array_transposed, ref ldx, y, ref cpsi, ref h1, ref h2, ref h3, ref cucv, ref dchi, theta, ref sigma, array_transposed2, ref ldc, rs, wgt, ref tol, ref maxit, ref nitmon, ref nout, work, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G02HAFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref indw, ref ipsi, ref isigma, ref indc, ref n, ref m, array_transposed, ref ldx, y, ref cpsi, ref h1, ref h2, ref h3, ref cucv, ref dchi, theta, ref sigma, array_transposed2, ref ldc, rs, wgt, ref tol, ref maxit, ref nitmon, ref nout, work, errbuf, ref ifail, errbuf_len);
                }
                // Unlike g02gp, several keys share one status value, so key, token count and ifail
                // together select the message. For example ifail 3 can come with keys 99989 to
                // 99994, and key "99997" with 5 tokens and ifail 1 reports match[3] as n and
                // match[4] as m.
                if (ifail != 0)
                {
                    string ermsg = "";
                    string function = "g02ha";
                    ASCIIEncoding ae = new ASCIIEncoding();
                    string decString = ae.GetString(errbuf);
                    MatchCollection match = Regex.Matches(decString, @"[a-zA-Z0-9---.\+]+");
                    int counter = match.Count;
                    // Status -399 gets the fixed licence message.
                    if (ifail == -399)
                    {
                        ermsg = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        // The branches read match[3] and match[4] only when the exact token count
                        // guarantees they exist.
                        if (counter > 2)
                        {
                            string nagkey = match[1].Value;
                            // A non-integer second token makes Int32.Parse throw, ending in ifail
                            // -9000.
                            int key = Int32.Parse(nagkey);
                            if ((nagkey == "99980") && (counter == 4) && (ifail == 8))
                            {
                                ermsg = System.String.Format("Weighted least squares equations not of full rank:\nrank = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99990") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, cucv = {0}.\n Constraint: cucv >= Math.Sqrt( m).", match[3].Value);
                            }
                            else if ((nagkey == "99981") && (counter == 4) && (ifail == 7))
                            {
                                ermsg = System.String.Format("Iterations to calculate estimates of theta failed to converge\nin maxit iterations: maxit = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99991") && (counter == 3) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, h1, h2, h3 incorrectly set.");
                            }
                            else if ((nagkey == "99982") && (counter == 3) && (ifail == 7))
                            {
                                ermsg = System.String.Format("Iterations to solve weighted least squares estimates failed to converge.");
                            }
                            else if ((nagkey == "99992") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, cpsi value not permitted: cpsi = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99983") && (counter == 3) && (ifail == 12))
                            {
                                ermsg = System.String.Format("Estimated value of sigma is zero.");
                            }
                            else if ((nagkey == "99993") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, dchi = {0}.\n Constraint: dchi > 0.0.", match[3].Value);
                            }
                            else if ((nagkey == "99984") && (counter == 4) && (ifail == 6))
                            {
                                ermsg = System.String.Format("Iterations to calculate estimates of BETA failed to converge\nin maxit iterations: maxit = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99994") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, sigma = {0}.\n Constraint: sigma > 0.0.", match[3].Value);
                            }
                            else if ((nagkey == "99985") && (counter == 4) && (ifail == 5))
                            {
                                ermsg = System.String.Format("Iterations to calculate weights failed to converge\nin maxit iterations: maxit = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99976") && (counter == 5) && (ifail == 12))
                            {
                                ermsg = System.String.Format("Error degrees of freedom <= 0:\n n = {0}, Rank of x = {1}.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99977") && (counter == 3) && (ifail == 11))
                            {
                                ermsg = System.String.Format("Variance of an element of theta <= 0.0, correlations set to 0.");
                            }
                            else if ((nagkey == "99995") && (counter == 5) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, first dimension of array c = {0} and m = {1}.\n Constraint: first dimension of array c >= m.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99986") && (counter == 4) && (ifail == 4))
                            {
                                ermsg = System.String.Format("On entry, maxit = {0}.\n Constraint: maxit > 0.", match[3].Value);
                            }
                            else if ((nagkey == "99978") && (counter == 3) && (ifail == 10))
                            {
                                ermsg = System.String.Format("Factor for covariance matrix = 0, uncorrected inverse(( x^T* x)) given.");
                            }
                            else if ((nagkey == "99996") && (counter == 5) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, n = {0} and first dimension of array x = {1}.\n Constraint: first dimension of array x >= n.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99987") && (counter == 4) && (ifail == 4))
                            {
                                ermsg = System.String.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", match[3].Value);
                            }
                            else if ((nagkey == "99979") && (counter == 3) && (ifail == 9))
                            {
                                ermsg = System.String.Format("Failure to invert matrix while calculating covariance.");
                            }
                            else if ((nagkey == "99988") && (counter == 4) && (ifail == 2))
                            {
                                ermsg = System.String.Format("On entry, ipsi does not have a valid value: ipsi = {0}.", match[3].Value);
                            }
                            else if ((nagkey == "99997") && (counter == 5) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, n = {0} and m = {1}.\n Constraint: n > m.", match[3].Value, match[4].Value);
                            }
                            else if ((nagkey == "99998") && (counter == 4) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, m = {0}.\n Constraint: m >= 1.", match[3].Value);
                            }
                            else if ((nagkey == "99989") && (counter == 4) && (ifail == 3))
                            {
                                ermsg = System.String.Format("On entry, cucv = {0}.\n Constraint: cucv >= m.", match[3].Value);
                            }
                            else if ((nagkey == "99999") && (counter == 4) && (ifail == 1))
                            {
                                ermsg = System.String.Format("On entry, n = {0}.\n Constraint: n >= 2.", match[3].Value);
                            }
                        }
                    }
                    // A nonzero status only produces a warning; the copy-back steps below still
                    // run.
                    PrintManager.Warning(String.Concat(new object[] { "\n  Message \n", ermsg, "\n    Call to    ", function, " returned with ifail = ", ifail, "\n" }));
                }
                // This condition is the negation of the one before the call, so the same dimension
                // rules are enforced again before x is overwritten.
                if ((x.Length != 0) || (m != 1))
                {
                    if (x.GetLength(0) < ldx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Writes the buffer back into the first n rows and m columns of the caller's x,
                // undoing the transpose.
                if ((x.GetLength(0) > 0) && (x.GetLength(1) > 0))
                {
                    for (int counter2 = 0; counter2 < ldx; counter2++)
                    {
                        for (int counter = 0; counter < m; counter++)
                        {
                            x[counter2, counter] = array_transposed[counter, counter2];
                        }
                    }
                }
                // c must be at least m by m; the checks are skipped only when c is empty and m is
                // 1.
                if ((c.Length != 0) || (m != 1))
                {
                    if (c.GetLength(0) < ldc)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (c.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldc < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes the m by m covariance buffer into the top-left m by m block of c.
                if ((c.GetLength(0) > 0) && (c.GetLength(1) > 0))
                {
                    for (int counter2 = 0; counter2 < ldc; counter2++)
                    {
                        for (int counter = 0; counter < m; counter++)
                        {
                            c[counter2, counter] = array_transposed2[counter, counter2];
                        }
                    }
                }
                // stat must hold at least four elements; a shorter array throws
                // IndexOutOfRangeException, which ends as ifail -9000 after x and c have already
                // been written.
                for (int i = 0; i <= 3; i++)
                {
                    stat[i] = work[i];
                }
            }
            catch (SelteRia err)
            {
                // Managed validation errors, including those raised after the call, replace ifail
                // with their ErrorNumber.
                ifail = err.ErrorNumber;
                string function = "g02ha";
                PrintManager.Warning(String.Concat(new object[] { "\n  Message : ", err.Message, "\n   Call to   ", function, " returned with ifail ", ifail, "\n" }));
            }
            catch (System.Exception err)
            {
                // Any other exception yields ifail -9000.
                ifail = -9000;
                string function = "g02ha";
                PrintManager.Warning(String.Concat(new string[] { "\n  Message : ", err.Message, "\n    Call to   ", function, " returned with ifail -9000, execution failed. " }));
            }
        }
    }
}
