/*
 * Wraps native optimisation routines for .NET callers. e04yb copies the caller's sizes and arrays
 * into buffers laid out for the native side and hands the caller's lsqfun and lsqhes callbacks
 * over through helper delegates, which turn raw pointers into managed arrays and back. It calls
 * the 32- or 64-bit entry point according to pointer size, turns a nonzero ifail into a warning
 * text, and transposes the column-major Jacobian back into fjac. The options classes allocate save
 * arrays and initialise them through E04WBFT in their constructors. Their Set methods then feed
 * option strings, or a Begin/End block read line by line, into those same arrays.
 */
using System;
using System.Text;



/// <summary>
/// This library implements TalteRia routines for the .NET Framework
/// </summary>
namespace TalteRia
{
    using System;
    using System.Text;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// This class supports the NAG routines dealing with optimization.
    /// </summary>
    public static partial class E04
    {
        #region Helper Objects
        #region e04ya_helper_delegate_method
        /// <summary>
        /// Callback handed to the native code for an E04YA_LSQFUN. The native side calls it with
        /// pointers to its own buffers. The helper copies them into managed arrays, runs the
        /// caller's lsqfun on a row/column view of the Jacobian, and writes fvec and the Jacobian
        /// back through the same pointers. The iw, w, iuser and ruser pointers and their lengths
        /// are accepted but not read.
        /// </summary>
        private static void lsqfnh_e04ya_helper_delegate_method(E04YA_LSQFUN lsqfun, ref int iflag, ref int m, ref int n,
            System.IntPtr xc_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac,
            System.IntPtr iw_ptr, ref int liw, System.IntPtr w_ptr, ref int lw, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {

            // Sizes come from the native call, so xc holds n values, fvec holds m values, and the
            // Jacobian holds ldfjac rows by n columns. The flat copy holds ldfjac * n values.
            double[] xc = new double[n];
            double[] fvec = new double[m];
            double[,] fjac = new double[ldfjac, n];
            double[] fjac_transpose = new double[ldfjac * n];

            // fvec and the Jacobian are copied in as well as xc, so lsqfun sees their current
            // native contents and not zeros.
            Marshal.Copy(xc_ptr, xc, 0, n);
            Marshal.Copy(fvec_ptr, fvec, 0, m);
            Marshal.Copy(fjac_transpose_ptr, fjac_transpose, 0, ldfjac * n);

            // The native buffer is column-major. Element (row r, column c) sits at c * ldfjac + r.
            // For example, with ldfjac = 4, row 2 and column 1 map to index 1 * 4 + 2 = 6.
            for (int nag_ccl_row_counter = 0; nag_ccl_row_counter < ldfjac; nag_ccl_row_counter++)
            {
                for (int nag_ccl_col_counter = 0; nag_ccl_col_counter < n; nag_ccl_col_counter++)
                {
                    fjac[nag_ccl_row_counter, nag_ccl_col_counter] = fjac_transpose[nag_ccl_col_counter * ldfjac + nag_ccl_row_counter];
                }
            }

            // iflag is passed by reference, so a value set by lsqfun reaches the native caller
            // through the ref parameter of this helper.
            lsqfun(ref iflag, m, n, xc, fvec, fjac);

            // Reverses the mapping used on entry, so the caller's fjac[r, c] lands at c * ldfjac +
            // r in the flat buffer.
            for (int nag_ccl_row_counter = 0; nag_ccl_row_counter < ldfjac; nag_ccl_row_counter++)
            {
                for (int nag_ccl_col_counter = 0; nag_ccl_col_counter < n; nag_ccl_col_counter++)
                {
                    fjac_transpose[nag_ccl_col_counter * ldfjac + nag_ccl_row_counter] = fjac[nag_ccl_row_counter, nag_ccl_col_counter];

                }
            }

            // Only fvec and the Jacobian are written back. A change lsqfun makes to xc stays in
            // the managed copy and is not seen by the native side.
            Marshal.Copy(fvec, 0, fvec_ptr, m);
            Marshal.Copy(fjac_transpose, 0, fjac_transpose_ptr, ldfjac * n);

        }


        #endregion
        #region e04yb
        /// <summary>
        /// Calls the native E04YBF routine through the helper delegates and returns the Jacobian in fjac.
        /// </summary>
        public static void e04yb(Int32 m, Int32 n, E04YB_LSQFUN lsqfun, E04YB_LSQHES lsqhes, double[] x, double[] fvec, double[,] fjac, double[] b,
            out Int32 ifail)
        {


            // The out parameter gets a value at entry. It is set to 1 just before the native call,
            // and each catch block overwrites it.
            ifail = 0;

            try
            {
                // The native routine writes its diagnostic text into this 200-byte buffer. It is
                // parsed below when ifail is nonzero.
                byte[] errbuf = new byte[200];
                int errbuf_len = 200;
                // liw and w are one-element arrays passed through to the native call, separate
                // from the iw and w_dim1 work arrays.
                int[] liw = new int[1];
                double[] w = new double[1];

                int sorder = 1;
                // lb is the caller's length of b, so it is b itself that is checked against the (n
                // + 1) * n / 2 constraint reported below. For n = 3 that needs at least 6
                // elements.
                Int32 lb = b.GetLength(0);
                // The leading dimension is fixed at m, so the native Jacobian has exactly m rows
                // and the ldfjac >= m check always holds for this call.
                Int32 ldfjac = m;
                // These checks run before the allocation below, so a negative size raises a
                // SelteRia and does not reach the array constructor.
                if ( n < 0) throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if ( ldfjac < 0) throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // A row-major n by ldfjac array has the same memory order as a column-major ldfjac
                // by n matrix. The native code can therefore fill it directly, and element (row r,
                // column c) is read back as d_fjac_transpose[c, r].
                double[,] d_fjac_transpose = new double[n, ldfjac];
                // Helper delegates that the native routine calls. They receive the caller's lsqfun
                // and lsqhes, which are passed alongside them in the call below.
                E04YB_LSQFNH lsqfnh = lsqfnh_e04yb_helper_delegate_method;
                E04YB_LSQHSH lsqhsh = lsqhsh_e04yb_helper_delegate_method;
                int iw_dim1 = 0;

                // The integer workspace is a single element, and its length (1) is passed by
                // reference as iw_dim1.
                iw_dim1 = 1;

                int[] iw = new int[iw_dim1];
                int lw_dim1 = 0;

                // Workspace length follows the constraint in the error texts. For n = 3 and m = 5
                // it is 15 + 5 + 15 + 3 = 38. For n = 1 and m = 5 the other branch gives 6 + 10 =
                // 16. For n = 0 neither branch runs, lw stays 0, and w_dim1 is empty.
                if (n > 1)
                {
                    lw_dim1 = 5 * n + m + m * n + (n) * (n - 1) / 2;
                }
                else if (n == 1)
                {
                    lw_dim1 = 6 + 2 * m;
                }


                int lw = lw_dim1;

                double[] w_dim1 = new double[lw];

                // ifail is passed by reference. The native routine reads the value given here and
                // writes the outcome into it.
                ifail = 1;

                // IntPtr.Size is 4 in a 32-bit process, which selects the import that takes
                // errbuf_len before ifail. The 64-bit import takes it after ifail.
                if (IntPtr.Size == 4)
                {

                    E04YBFT32(ref sorder, ref m, ref n, lsqfun, lsqfnh, lsqhes, lsqhsh, x, fvec, d_fjac_transpose,
                        ref ldfjac, b, ref lb, iw, ref iw_dim1, w_dim1, ref lw, liw, w, errbuf, errbuf_len, ref ifail);
                }
                else
                {

                    E04YBFT64(ref sorder, ref m, ref n, lsqfun, lsqfnh, lsqhes, lsqhsh, x, fvec, d_fjac_transpose,
                        ref ldfjac, b, ref lb, iw, ref iw_dim1, w_dim1, ref lw, liw, w, errbuf, ref ifail, errbuf_len);
                }


                // Any nonzero ifail produces one warning. The text depends on the tokens found in
                // errbuf and on ifail.
                if (ifail != 0)
                {
                    string str = "";
                    string nag_ccl_func_name = "e04yb";
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    string error_buffer = ascii.GetString(errbuf);
                    // Splits the native error text into tokens matching the pattern. Their
                    // positions are then used as fields: token 1 as the error code, tokens 3 and 4
                    // as the values to quote.
                    MatchCollection mCol = Regex.Matches(error_buffer,
                        "[a-zA-Z0-9---.\\+]+");
                    int match_count = mCol.Count;
                    // -399 is handled before any token parsing and gets the fixed licence text.
                    if (ifail == -399)
                    {
                        str = string.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
");
                    }
                    else if (match_count > 2)
                    {
                        // Int32.Parse throws FormatException if token 1 is not a number. That
                        // exception is caught by the general handler below, which sets ifail to
                        // -9000.
                        string err_code = mCol[1].Value;
                        int err_code_int = Int32.Parse(err_code);
                        // Each branch needs the code, the token count and ifail to agree. For
                        // example, code "1" with 5 tokens and ifail 1 gives the m and n message
                        // with tokens 3 and 4. Code "1" with 3 tokens and ifail 2 gives the lsqhes
                        // message instead.
                        if (err_code == "1" && match_count == 5 && ifail ==1)
                        {
                            str = string.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.",
                                mCol[3].Value, mCol[4].Value);
                        }
                        else  if (err_code == "2" && match_count == 4 && ifail ==1)
                        {
                            str = string.Format("On entry, n = {0}.\n Constraint: n >= 1.",
                                mCol[3].Value);
                        }
                        else  if (err_code == "3" && match_count == 5 && ifail ==1)
                        {
                            str = string.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.",
                                mCol[3].Value, mCol[4].Value);
                        }
                        else  if (err_code == "4" && match_count == 5 && ifail ==1)
                        {
                            str = string.Format("On entry, first dimension of array b = {0} and\n( n + 1)* n / 2 = {1}.\n Constraint: first dimension of array b >= ( n + 1)* n / 2.",
                                mCol[3].Value, mCol[4].Value);
                        }
                        else  if (err_code == "5" && match_count == 5 && ifail ==1)
                        {
                            str = string.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 6 + 2* m; that is, {1}.",
                                mCol[3].Value, mCol[4].Value);
                        }
                        else  if (err_code == "6" && match_count == 5 && ifail ==1)
                        {
                            str = string.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 5* n + m + m* n + ( n - 1)* n / 2;\nthat is, {1}.",
                                mCol[3].Value, mCol[4].Value);
                        }
                        else  if (err_code == "7" && match_count == 4 && ifail ==1)
                        {
                            str = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.",
                                mCol[3].Value);
                        }
                        else  if (err_code == "1" && match_count == 3 && ifail ==2)
                        {
                            str = string.Format("It is very likely that you have made an error in setting up b in lsqhes.");
                        }

                    }
                    // The warning is issued even when no branch matched, in which case str is
                    // empty and only the routine name and ifail appear. Execution then carries on
                    // to the fjac checks and copy.
                    PrintManager.Warning("\n  Message \n" + str +"\n    Call to    " + nag_ccl_func_name +
                        " returned with ifail = " + ifail + "\n");
                }

                // These checks come after the native call. They are skipped only when fjac is
                // empty and n is 1. A throw here goes to the SelteRia handler and leaves fjac
                // unchanged.
                if (fjac.Length != 0 || n != 1)
                {
                    // The caller's fjac must have at least m rows (ldfjac) and at least n columns,
                    // because the copy below indexes that whole block.
                    if (fjac.GetLength(0) < ldfjac)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (fjac.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldfjac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // The copy runs only when both dimensions of fjac are nonzero. It transposes the
                // native buffer into the caller's row/column layout.
                if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                {

                    for (int nag_ccl_row_counter = 0; nag_ccl_row_counter < ldfjac; nag_ccl_row_counter++)
                    {
                        for (int nag_ccl_col_counter = 0; nag_ccl_col_counter < n; nag_ccl_col_counter++)
                        {
                            fjac[nag_ccl_row_counter, nag_ccl_col_counter] = d_fjac_transpose[nag_ccl_col_counter, nag_ccl_row_counter];
                        }
                    }
                }
            }
            catch (SelteRia selteria)
            {
                // Dimension errors raised above end up here. The exception's ErrorNumber becomes
                // ifail, and its message goes to the warning.
                ifail = selteria.ErrorNumber;
                string nag_ccl_func_name = "e04yb";
                PrintManager.Warning("\n  Message : " + selteria.Message + "\n   Call to   " + nag_ccl_func_name +
                    " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                // Any other exception, including failures inside the native call or the callbacks,
                // is reported with ifail -9000 and not rethrown.
                ifail = -9000;
                string nag_ccl_func_name = "e04yb";
                PrintManager.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nag_ccl_func_name +
                    " returned with ifail -9000, execution failed. ");
            }
        }

        #endregion
        
        #region e04yb_helper_delegate_method
        /// <summary>
        /// Same marshalling as the e04ya helper, but for E04YB_LSQFUN. It is the lsqfnh delegate
        /// e04yb passes to the native call, and the native side supplies lsqfun as its first
        /// argument.
        /// </summary>
        private static void lsqfnh_e04yb_helper_delegate_method(E04YB_LSQFUN lsqfun, ref int iflag, ref int m, ref int n,
            System.IntPtr xc_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac,
            System.IntPtr iw_ptr, ref int liw, System.IntPtr w_ptr, ref int lw, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {

            double[] xc = new double[n];
            double[] fvec = new double[m];
            double[,] fjac = new double[ldfjac, n];
            // Flat column-major copy of the native Jacobian of ldfjac * n values. In e04yb, ldfjac
            // is m.
            double[] fjac_transpose = new double[ldfjac * n];

            Marshal.Copy(xc_ptr, xc, 0, n);
            Marshal.Copy(fvec_ptr, fvec, 0, m);
            Marshal.Copy(fjac_transpose_ptr, fjac_transpose, 0, ldfjac * n);

            // Unpacks index c * ldfjac + r into fjac[r, c] so lsqfun can work in row/column form.
            for (int nag_ccl_row_counter = 0; nag_ccl_row_counter < ldfjac; nag_ccl_row_counter++)
            {
                for (int nag_ccl_col_counter = 0; nag_ccl_col_counter < n; nag_ccl_col_counter++)
                {
                    fjac[nag_ccl_row_counter, nag_ccl_col_counter] = fjac_transpose[nag_ccl_col_counter * ldfjac + nag_ccl_row_counter];
                }
            }

            // lsqfun receives m, n, xc, fvec and fjac. It writes results into fvec and fjac, and
            // may change iflag.
            lsqfun(ref iflag, m, n, xc, fvec, fjac);

            // Packs the caller's fjac back into column-major order before it is copied out.
            for (int nag_ccl_row_counter = 0; nag_ccl_row_counter < ldfjac; nag_ccl_row_counter++)
            {
                for (int nag_ccl_col_counter = 0; nag_ccl_col_counter < n; nag_ccl_col_counter++)
                {
                    fjac_transpose[nag_ccl_col_counter * ldfjac + nag_ccl_row_counter] = fjac[nag_ccl_row_counter, nag_ccl_col_counter];

                }
            }

            // xc is not copied back. Only fvec and the Jacobian return to the native buffers.
            Marshal.Copy(fvec, 0, fvec_ptr, m);
            Marshal.Copy(fjac_transpose, 0, fjac_transpose_ptr, ldfjac * n);

        }


        #endregion

        #region e04yb_hessian_helper_delegate_method

        /// <summary>
        /// Callback for the caller's lsqhes. It copies fvec, xc and the lb-element array b from
        /// native memory, calls lsqhes, and writes only b back. The other pointers and lengths are
        /// accepted but not read.
        /// </summary>
        private static void lsqhsh_e04yb_helper_delegate_method(E04YB_LSQHES lsqhes, ref int iflag, ref int m, ref int n,
            System.IntPtr fvec_ptr, System.IntPtr xc_ptr, System.IntPtr b_ptr, ref int lb,
            System.IntPtr iw_ptr, ref int liw, System.IntPtr w_ptr, ref int lw, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {

            double[] fvec = new double[m];
            double[] xc = new double[n];
            // lb comes from the native call. In e04yb it is the length of the caller's b passed as
            // lb.
            double[] b = new double[lb];

            Marshal.Copy(fvec_ptr, fvec, 0, m);
            Marshal.Copy(xc_ptr, xc, 0, n);
            Marshal.Copy(b_ptr, b, 0, lb);

            // lsqhes fills b in place. Its iflag change returns to the native caller through the
            // ref parameter.
            lsqhes(ref iflag, m, n, fvec, xc, b);

            // Only b is copied back, so changes lsqhes makes to fvec or xc stay managed-only.
            Marshal.Copy(b, 0, b_ptr, lb);

        }
        #endregion
        #endregion
        #region e04dgOptions
        /// <summary>
        /// This class is used in the optional set up call for E04DGF.
        /// </summary>
        public class e04dgOptions
        {
            /// <summary>
            /// Save arrays filled by the constructor's E04WBFT call and then read by each Set call.
            /// They are internal, so other code in the assembly can pass them on.
            /// </summary>
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            /// <summary>
            /// Lengths used to allocate the save arrays: cwsav gets lcwsav * 80 = 80 bytes, and the
            /// others get 120, 610 and 475 elements. They are passed by reference to the
            /// initialisation call.
            /// </summary>
            internal int lcwsav = 1;
            internal int cwsav_element_len = 80;
            internal int llwsav = 120;
            internal int liwsav = 610;
            internal int lrwsav = 475;
            /// <summary>
            /// Per-instance buffer for native diagnostic text. The constructor passes it to E04WBFT
            /// and parses it afterwards.
            /// </summary>
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;
            /// <summary>
            /// The instance's message callback, exposed through Message and passed to the native
            /// option call in Set.
            /// </summary>
            PrintManager.MessageLogger mlogger;
            /// <summary>
            /// Static, so one warning callback is shared by every e04dgOptions instance. Each
            /// constructor resets it to PrintManager.Warning, overriding a value set earlier
            /// through any instance.
            /// </summary>
            static PrintManager.MessageLogger warning;
            #region E04WBFT_NativeDeclarations

            /// <summary>
            /// 32-bit form: each byte array is followed by its length as an int, and ifail comes
            /// last.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT32
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername, int ername_len,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, int cwsav_element_len,
 ref int lcwsav, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, int errbuf_len,
                ref int ifail);

            /// <summary>
            /// 64-bit form: byte-array lengths are not interleaved. They follow ifail as four
            /// trailing long arguments.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT64
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, ref int lcwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, ref int ifail,
                long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);


            #endregion
            #region E04DKFT_NativeDeclarations

            /// <summary>
            /// Option-string entry point. It takes a message callback and its helper, the option
            /// text and the routine name as bytes, and the three save arrays as input. The 32-bit
            /// form puts int lengths after the string and the name.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04DKFT")]
            static extern void E04DKFT32
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, int str_len,
            ref int dlist,  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            int routine_name_len,[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform);

            /// <summary>
            /// 64-bit option entry point. The string and routine-name lengths are moved to the end
            /// as long arguments.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E04DKFT")]
            static extern void E04DKFT64
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, 
            ref int dlist, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform, long str_len, long routine_name_len);


            #endregion

            /// <summary>
            /// Sets all the default options and initialises the system.
            /// </summary>
            public e04dgOptions()
            {
                // Resets the shared static warning callback for all instances, and sets this
                // instance's message callback to PrintManager.Message.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // Allocates the save arrays before the native call, which writes into them. cwsav
                // is one 80-byte element.
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                this.cwsav_element_len = 80;
                int ifail = 1;
                string routine_name = "E04WBF";

                string ername = "E04DGF";
                int ername_len = ername.Length;

                string nag_ccl_routine_name = "E04DGF";
                int nag_ccl_routine_name_len = nag_ccl_routine_name.Length;

                // Chooses the import by process bitness. Both calls pass the six-byte routine name
                // and the same save arrays and lengths.
                if (IntPtr.Size == 4)
                {
                    // The name is turned into a byte array of exactly its own length, and that
                    // length is passed separately. No terminator byte is added by the sizing here.
                    E04WBFT32(
                    MelraFen.GetByteArrayFromString(nag_ccl_routine_name, nag_ccl_routine_name.Length, new byte[nag_ccl_routine_name.Length]),
                    nag_ccl_routine_name_len, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav,
                    ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {

                    E04WBFT64(
                    MelraFen.GetByteArrayFromString(nag_ccl_routine_name, nag_ccl_routine_name.Length, new byte[nag_ccl_routine_name.Length]),
                    cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav,
                    ref lrwsav, errbuf, ref ifail, ername_len, nag_ccl_routine_name_len, cwsav_element_len, errbuf_len);
                }
                string str = "";

                // A licence failure logs the licence text and returns early, leaving the save
                // arrays as the native call left them.
                if (ifail == -399)
                {
                    str = string.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence file.
");
                    Warning("\n  Message \n" + str + "\n   routine  " + routine_name + " returned with ifail = " + ifail + "\n");
                    return;
                }


                // For other nonzero ifail values the error text is tokenised. Here token 2 is
                // taken as the code, and more than 3 tokens are needed.
                if (ifail != 0)
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    string error_buffer = ascii.GetString(errbuf);
                    MatchCollection mCol = Regex.Matches(error_buffer,
                        "[a-zA-Z0-9---.\\+]+");
                    str = "";
                    int match_count = mCol.Count;
                    if (match_count > 3)
                    {
                        string err_code = mCol[2].Value;
                        int err_code_int = Int32.Parse(err_code);

                        // Code "99999" with 5 tokens and ifail 1 quotes token 4 as the rejected
                        // name.
                        if (err_code == "99999" && match_count == 5 && ifail == 1)
                        {

                            str = string.Format("On entry, ername = '{0}' was not a valid method name.",
                           mCol[4].Value);

                        }
                        else if (err_code == "99998" && match_count == 8 && ifail == 2)
                        {

                            string str_temp = "One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .";
                            str = string.Format(str_temp, new object[] { mCol[4].Value, mCol[5].Value, mCol[6].Value, mCol[7].Value });

                        }
                    }
                    // One warning per nonzero ifail. It holds the chosen text, or an empty text if
                    // no code branch matched.
                    Warning("\n  Message \n" + str + "\n   routine  " + routine_name + " returned with ifail = " + ifail + "\n");


                }

            }

            /// <summary>
            /// Allows optional parameters to be set by passing a string.
            /// </summary>
            /// <param name="str">String to set options or read from a file.</param>
            public void Set(string str)
            {
                // inform starts at 0 and ifail at 1. ifail is the last by-reference argument and
                // is read afterwards to choose the warning.
                int inform = 0;
                string routine_name = "E04DGF";
                int routine_name_len = routine_name.Length;
                int ifail = 1;
                // str.Length is used both for the byte buffer and for the length argument, so each
                // option line is passed without padding.
                int str_len = str.Length;

       #pragma warning disable 0168
                if (IntPtr.Size == 4)
                {
                    // Message is read at call time, so assigning a different Message before
                    // calling Set changes which callback receives native messages.
                    E04DKFT32(this.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                    MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), str_len,
                    ref inform, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, new byte[routine_name.Length]),
                    routine_name_len, lwsav, iwsav, rwsav, ref ifail);
                }
                else
                {

                    E04DKFT64(this.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                    MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]),
                    ref inform, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, new byte[routine_name.Length]),
                    lwsav, iwsav, rwsav, ref ifail, str_len, routine_name_len);
                }
                string error_string = "";

                string nag_ccl_func_name = "E04DKF";
                // A licence failure logs the licence text under the name E04DKF and returns.
                if (ifail == -399)
                {
                    error_string = string.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence file.
");
                    Warning("\n  Message \n" + error_string + "\n   routine  " + nag_ccl_func_name + " returned with ifail = " + ifail + "\n");
                    return;
                }


                // For any other nonzero ifail, the warning carries an empty message text with the
                // routine name and ifail.
                if (ifail != 0)
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    string error_buffer = ascii.GetString(errbuf);
                    MatchCollection mCol = Regex.Matches(error_buffer,
                        "[a-zA-Z0-9---.\\+]+");
                    error_string = "";

                       
#pragma warning restore 0168
                    Warning("\n  Message \n" + error_string + "\n   routine  " + nag_ccl_func_name + " returned with ifail = " + ifail + "\n");
                }
            }
            /// <summary>
            /// Reads a set of options from a file
            /// </summary>
            /// <param name="sr">File stream to read the optional set up comands.</param>
            public void Set(DataReader sr)
            {
                // Accepts an options block that starts with a line beginning with "Begin" and ends
                // with "End"; "*" lines are skipped. Leading whitespace is allowed on both lines.
                Regex begin = new Regex(@"^\s*Begin");
                Regex end = new Regex(@"^\s*End");
                string str_to_set;

                // The first line is checked on its own. If it already matches Begin, the search
                // loop is skipped.
                str_to_set = sr.ReadLine();

                if (!begin.IsMatch(str_to_set))
                {
                    // Reads forward until a line matches Begin. If input ends first, ReadLine's
                    // null reaches Regex.IsMatch, which throws ArgumentNullException.
                    str_to_set = sr.ReadLine();
                    while (!begin.IsMatch(str_to_set))
                    {
                        str_to_set = sr.ReadLine();
                    }
                }

                // Option lines start on the line after Begin, so nothing on the Begin line itself
                // is applied.
                str_to_set = sr.ReadLine();
                // Stops at the first End line or at end of input. A missing End line therefore
                // ends quietly.
                while (str_to_set != null && !end.IsMatch(str_to_set))
                {
                    // Each non-comment line becomes a separate Set(string) call, so a block of
                    // five option lines makes five native calls in file order.
                    if (!Regex.IsMatch(str_to_set, @"^\s*\*")) Set(str_to_set);
                    str_to_set = sr.ReadLine();
                }
            }
            /// <summary>
            /// Allows specification of a message function. This function is called by a selection of the NAG routines
            /// to pass back diagnostic information about the execution of the routine.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                get
                {
                    // Returns the per-instance callback that Set passes to the native option
                    // routine.
                    return mlogger;
                }

                set
                {
                    mlogger = value;
                }

            }

            /// <summary>
            /// Allows specification of a warning function. This function is called by the NAG routine when an 
            /// error condition is found.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get
                {
                    // Reads the static callback, so every instance returns the same value.
                    return warning;
                }

                set
                {
                    // Assigning here changes the warning callback for all instances of this class
                    // until the next constructor resets it.
                    warning = value;
                }
            }
        }
        #endregion
        #region e04mfOptions
        /// <summary>
        /// This class is used in the optional set up call for E04MFF.
        /// </summary>
        public class e04mfOptions
        {
            /// <summary>
            /// Same save-array layout as e04dgOptions: allocated and initialised in the
            /// constructor, then read by Set.
            /// </summary>
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            internal int lcwsav = 1;
            internal int cwsav_element_len = 80;
            internal int llwsav = 120;
            internal int liwsav = 610;
            internal int lrwsav = 475;
            byte[] errbuf = new byte[200];
            int errbuf_len = 200;
            PrintManager.MessageLogger mlogger;
            /// <summary>
            /// Static and shared by all e04mfOptions instances. It is separate from the
            /// e04dgOptions field, but reset in the same way by each constructor here.
            /// </summary>
            static PrintManager.MessageLogger warning;
            #region E04WBFT_NativeDeclarations

            /// <summary>
            /// Same 32-bit initialisation import as in e04dgOptions, with lengths following each
            /// byte array.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT32
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername, int ername_len,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, int cwsav_element_len,
 ref int lcwsav, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, int errbuf_len,
                ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT64
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, ref int lcwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, ref int ifail,
                long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);


            #endregion
            #region E04MHFT_NativeDeclarations

            /// <summary>
            /// Option-string entry point used by this class's Set. Its signature matches the
            /// E04DKFT import: the 32-bit form has int lengths inline, and the 64-bit form has long
            /// lengths at the end.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04MHFT")]
            static extern void E04MHFT32
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, int str_len,
            ref int dlist,  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            int routine_name_len,[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04MHFT")]
            static extern void E04MHFT64
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, 
            ref int dlist, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform, long str_len, long routine_name_len);


            #endregion

            /// <summary>
            /// Sets all the default options and initialises the system.
            /// </summary>
            public e04mfOptions()
            {
                // Resets the shared warning callback and this instance's message callback before
                // the native initialisation.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                this.cwsav_element_len = 80;
                int ifail = 1;
                string routine_name = "E04WBF";

                string ername = "E04MFF";
                int ername_len = ername.Length;

                // The name E04MFF selects which routine's defaults the initialisation call writes
                // into the save arrays.
                string nag_ccl_routine_name = "E04MFF";
                int nag_ccl_routine_name_len = nag_ccl_routine_name.Length;

                if (IntPtr.Size == 4)
                {
                    E04WBFT32(
                    MelraFen.GetByteArrayFromString(nag_ccl_routine_name, nag_ccl_routine_name.Length, new byte[nag_ccl_routine_name.Length]),
                    nag_ccl_routine_name_len, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav,
                    ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {

                    E04WBFT64(
                    MelraFen.GetByteArrayFromString(nag_ccl_routine_name, nag_ccl_routine_name.Length, new byte[nag_ccl_routine_name.Length]),
                    cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav,
                    ref lrwsav, errbuf, ref ifail, ername_len, nag_ccl_routine_name_len, cwsav_element_len, errbuf_len);
                }
                string str = "";

                // A licence failure ends the constructor after one warning.
                if (ifail == -399)
                {
                    str = string.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence file.
");
                    Warning("\n  Message \n" + str + "\n   routine  " + routine_name + " returned with ifail = " + ifail + "\n");
                    return;
                }


                if (ifail != 0)
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    string error_buffer = ascii.GetString(errbuf);
                    MatchCollection mCol = Regex.Matches(error_buffer,
                        "[a-zA-Z0-9---.\\+]+");
                    str = "";
                    int match_count = mCol.Count;
                    // Token 2 is read as the error code only when more than 3 tokens were found.
                    if (match_count > 3)
                    {
                        string err_code = mCol[2].Value;
                        int err_code_int = Int32.Parse(err_code);

                        if (err_code == "99999" && match_count == 5 && ifail == 1)
                        {

                            str = string.Format("On entry, ername = '{0}' was not a valid method name.",
                           mCol[4].Value);

                        }
                        else if (err_code == "99998" && match_count == 8 && ifail == 2)
                        {

                            // Tokens 4 to 7 are handed to string.Format as the supplied lengths.
                            string str_temp = "One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .";
                            str = string.Format(str_temp, new object[] { mCol[4].Value, mCol[5].Value, mCol[6].Value, mCol[7].Value });

                        }
                    }
                    Warning("\n  Message \n" + str + "\n   routine  " + routine_name + " returned with ifail = " + ifail + "\n");


                }

            }

            /// <summary>
            /// Allows optional parameters to be set by passing a string.
            /// </summary>
            /// <param name="str">String to set options or read from a file.</param>
            public void Set(string str)
            {
                // Same call sequence as e04dgOptions.Set(string), but the routine name is E04MFF
                // and the native entry point is E04MHFT.
                int inform = 0;
                string routine_name = "E04MFF";
                int routine_name_len = routine_name.Length;
                int ifail = 1;
                int str_len = str.Length;

       #pragma warning disable 0168
                if (IntPtr.Size == 4)
                {
                    E04MHFT32(this.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                    MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), str_len,
                    ref inform, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, new byte[routine_name.Length]),
                    routine_name_len, lwsav, iwsav, rwsav, ref ifail);
                }
                else
                {

                    E04MHFT64(this.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                    MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]),
                    ref inform, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, new byte[routine_name.Length]),
                    lwsav, iwsav, rwsav, ref ifail, str_len, routine_name_len);
                }
                string error_string = "";

                string nag_ccl_func_name = "E04MHF";
                // Licence failures are reported under E04MHF and end the call.
                if (ifail == -399)
                {
                    error_string = string.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence file.
");
                    Warning("\n  Message \n" + error_string + "\n   routine  " + nag_ccl_func_name + " returned with ifail = " + ifail + "\n");
                    return;
                }


                // Any other nonzero ifail logs a warning with an empty message text.
                if (ifail != 0)
                {
                    ASCIIEncoding ascii = new ASCIIEncoding();
                    string error_buffer = ascii.GetString(errbuf);
                    MatchCollection mCol = Regex.Matches(error_buffer,
                        "[a-zA-Z0-9---.\\+]+");
                    error_string = "";

                       
#pragma warning restore 0168
                    Warning("\n  Message \n" + error_string + "\n   routine  " + nag_ccl_func_name + " returned with ifail = " + ifail + "\n");
                }
            }
            /// <summary>
            /// Reads a set of options from a file
            /// </summary>
            /// <param name="sr">File stream to read the optional set up comands.</param>
            public void Set(DataReader sr)
            {
                Regex begin = new Regex(@"^\s*Begin");
                Regex end = new Regex(@"^\s*End");
                string str_to_set;

                // Same Begin/End block reading as e04dgOptions. Each option line between the
                // markers goes to this class's Set(string).
                str_to_set = sr.ReadLine();

                if (!begin.IsMatch(str_to_set))
                {
                    str_to_set = sr.ReadLine();
                    while (!begin.IsMatch(str_to_set))
                    {
                        str_to_set = sr.ReadLine();
                    }
                }

                str_to_set = sr.ReadLine();
                // Reading stops at an End line or at end of input, whichever comes first.
                while (str_to_set != null && !end.IsMatch(str_to_set))
                {
                    // Lines whose first non-space character is * are skipped. Every other line is
                    // applied on its own.
                    if (!Regex.IsMatch(str_to_set, @"^\s*\*")) Set(str_to_set);
                    str_to_set = sr.ReadLine();
                }
            }
            /// <summary>
            /// Allows specification of a message function. This function is called by a selection of the NAG routines
            /// to pass back diagnostic information about the execution of the routine.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                get
                {
                    return mlogger;
                }

                set
                {
                    // Replaces only this instance's message callback.
                    mlogger = value;
                }

            }

            /// <summary>
            /// Allows specification of a warning function. This function is called by the NAG routine when an 
            /// error condition is found.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get
                {
                    return warning;
                }

                set
                {
                    // Replaces the warning callback shared by every e04mfOptions instance.
                    warning = value;
                }
            }
        }
        #endregion
        #region e04ncOptions
        /// <summary>
        /// This class is used in the optional set up call for E04NCF.
        /// </summary>
        public partial class e04ncOptions
        {
            /// <summary>
            /// Save arrays for this class, declared with the same names and types as in the other
            /// options classes but with no initial lengths given here.
            /// </summary>
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            PrintManager.MessageLogger mlogger;
            /// <summary>
            /// Static, so one warning callback is shared across all e04ncOptions instances.
            /// </summary>
            static PrintManager.MessageLogger warning;
            #region E04WBFT_NativeDeclarations

            /// <summary>
            /// Initialisation import with the same signature as in the other options classes: int
            /// lengths inline for 32-bit.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT32
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername, int ername_len,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, int cwsav_element_len,
 ref int lcwsav, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, int errbuf_len,
                ref int ifail);

            /// <summary>
            /// 64-bit initialisation import with the four lengths as trailing long arguments.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
            static extern void E04WBFT64
            ([MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] ername,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] cwsav, ref int lcwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] lwsav, ref int llwsav,
 [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), Out] int[] iwsav, ref int liwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), Out] double[] rwsav, ref int lrwsav,
                [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In, Out] byte[] errbuf, ref int ifail,
                long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);


            #endregion
            #region E04NEFT_NativeDeclarations

            /// <summary>
            /// Option-string entry point declared for this class, with the same signature as
            /// E04DKFT and E04MHFT.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NEFT")]
            static extern void E04NEFT32
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, int str_len,
            ref int dlist,  [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            int routine_name_len,[MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform);

            /// <summary>
            /// 64-bit form of the option-string import, with the string and routine-name lengths as
            /// the last two long arguments.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E04NEFT")]
            static extern void E04NEFT64
            (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), Out] byte[] str, 
            ref int dlist, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.U1), In] byte[] routine_name,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] lwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.I4), In] int[] iwsav,
            [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.R8), In] double[] rwsav,
        ref int inform, long str_len, long routine_name_len);

            #endregion
        }
        #endregion
    }
}
