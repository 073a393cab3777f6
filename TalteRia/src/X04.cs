using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
    ///<summary>
    ///A Namespace is used to organise the chapters of the TalteRia.
    ///
    ///TalteRia.X04 contains the routines from Chapter X04 of the TalteRia.
    ///
    ///The routines in this namespace that have TalteRia equivalents call
    ///the following TalteRia routines :-
    /// 
    /// x04ca
    /// x04cb
    /// x04cc
    /// x04ce
    /// x04da
    /// x04db
    ///</summary>
    public static class X04
    {
        /// <summary>
        /// Each native routine is imported twice under the same entry point, once from the 32-bit
        /// DLL and once from the 64-bit DLL. In the 32-bit form every character buffer is followed
        /// at once by its length as an int. Scalars go by ref so the native side receives their
        /// addresses.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04CAFT")]
        private static extern void X04CAFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] double[,] a, ref int lda, byte[] title, int title_len, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        /// <summary>
        /// In the 64-bit form the character buffers come without lengths. All the lengths follow
        /// ifail as long, in the same order as the buffers, ending with errbuf's. The calls must
        /// supply them in exactly that order.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "X04CAFT")]
        private static extern void X04CAFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] double[,] a, ref int lda, byte[] title, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long title_len, long errbuf_len);

        [DllImport("DTW3A02DA.dll", EntryPoint = "X04CBFT")]
        private static extern void X04CBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] double[,] a, ref int lda, byte[] form, int form_len, byte[] title, int title_len, byte[] labrow, int labrow_len, [In] byte[] rlabs_byteArray, int rlabs_element_len, byte[] labcol, int labcol_len, [In] byte[] clabs_byteArray, int clabs_element_len, ref int ncols, ref int indent, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04CBFT")]
        private static extern void X04CBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] double[,] a, ref int lda, byte[] form, byte[] title, byte[] labrow, [In] byte[] rlabs_byteArray, byte[] labcol, [In] byte[] clabs_byteArray, ref int ncols, ref int indent, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long form_len, long title_len, long labrow_len, long rlabs_element_len, long labcol_len, long clabs_element_len, long errbuf_len);

        /// <summary>
        /// This shares the X04CBFT entry point with the declaration above and differs only in
        /// taking double[]. Overload resolution on the argument type picks one. Either way the
        /// native side receives the address of the first element.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04CBFT")]
        private static extern void X04CBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] double[] a, ref int lda, byte[] form, int form_len, byte[] title, int title_len, byte[] labrow, int labrow_len, [In] byte[] rlabs_byteArray, int rlabs_element_len, byte[] labcol, int labcol_len, [In] byte[] clabs_byteArray, int clabs_element_len, ref int ncols, ref int indent, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04CBFT")]
        private static extern void X04CBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] double[] a, ref int lda, byte[] form, byte[] title, byte[] labrow, [In] byte[] rlabs_byteArray, byte[] labcol, [In] byte[] clabs_byteArray, ref int ncols, ref int indent, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long form_len, long title_len, long labrow_len, long rlabs_element_len, long labcol_len, long clabs_element_len, long errbuf_len);

        /// <summary>
        /// X04CCFT takes no m, no lda and no nout. The array holds a packed triangle, so n alone
        /// fixes its extent.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04CCFT")]
        private static extern void X04CCFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] uplo, int uplo_len, byte[] diag, int diag_len, ref int n, [In] double[] a, byte[] title, int title_len, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04CCFT")]
        private static extern void X04CCFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] uplo, byte[] diag, ref int n, [In] double[] a, byte[] title, byte[] errbuf, ref int ifail, long uplo_len, long diag_len, long title_len, long errbuf_len);

        /// <summary>
        /// X04CEFT takes no matrix or diag option and no nout. Only title and errbuf carry hidden
        /// lengths.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04CEFT")]
        private static extern void X04CEFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int m, ref int n, ref int kl, ref int ku, [In] double[,] a, ref int lda, byte[] title, int title_len, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04CEFT")]
        private static extern void X04CEFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int m, ref int n, ref int kl, ref int ku, [In] double[,] a, ref int lda, byte[] title, byte[] errbuf, ref int ifail, long title_len, long errbuf_len);

        /// <summary>
        /// Complex counterpart of X04CAFT, with the same argument order in both builds.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04DAFT")]
        private static extern void X04DAFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] Complex[,] a, ref int lda, byte[] title, int title_len, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04DAFT")]
        private static extern void X04DAFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] Complex[,] a, ref int lda, byte[] title, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long title_len, long errbuf_len);

        /// <summary>
        /// usefrm is an extra one-character buffer between lda and form. In the 64-bit form its
        /// length follows diag's in the trailing list.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04DBFT")]
        private static extern void X04DBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] Complex[,] a, ref int lda, byte[] usefrm, int usefrm_len, byte[] form, int form_len, byte[] title, int title_len, byte[] labrow, int labrow_len, [In] byte[] rlabs_byteArray, int rlabs_element_len, byte[] labcol, int labcol_len, [In] byte[] clabs_byteArray, int clabs_element_len, ref int ncols, ref int indent, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04DBFT")]
        private static extern void X04DBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] Complex[,] a, ref int lda, byte[] usefrm, byte[] form, byte[] title, byte[] labrow, [In] byte[] rlabs_byteArray, byte[] labcol, [In] byte[] clabs_byteArray, ref int ncols, ref int indent, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long usefrm_len, long form_len, long title_len, long labrow_len, long rlabs_element_len, long labcol_len, long clabs_element_len, long errbuf_len);

        /// <summary>
        /// One-dimensional Complex overload of X04DBFT on the same entry point, picked by argument
        /// type.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "X04DBFT")]
        private static extern void X04DBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] matrix, int matrix_len, byte[] diag, int diag_len, ref int m, ref int n, [In] Complex[] a, ref int lda, byte[] usefrm, int usefrm_len, byte[] form, int form_len, byte[] title, int title_len, byte[] labrow, int labrow_len, [In] byte[] rlabs_byteArray, int rlabs_element_len, byte[] labcol, int labcol_len, [In] byte[] clabs_byteArray, int clabs_element_len, ref int ncols, ref int indent, ref int nout, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImport("DTW6402DA.dll", EntryPoint = "X04DBFT")]
        private static extern void X04DBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] matrix, byte[] diag, ref int m, ref int n, [In] Complex[] a, ref int lda, byte[] usefrm, byte[] form, byte[] title, byte[] labrow, [In] byte[] rlabs_byteArray, byte[] labcol, [In] byte[] clabs_byteArray, ref int ncols, ref int indent, ref int nout, byte[] errbuf, ref int ifail, long matrix_len, long diag_len, long usefrm_len, long form_len, long title_len, long labrow_len, long rlabs_element_len, long labcol_len, long clabs_element_len, long errbuf_len);

        /// <summary>
        /// X04CAF_ prints a rectangular, trapezoidal, triangular, symmetric or Hermitian matrix.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="ifail">
        /// Before using X04CAF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04ca(string matrix, string diag,
                                 int m, int n,
                                 double[,] a,
                                 string title,
                                 out int ifail)
        {
            // Every failure ends in ifail plus a warning through PrintManager.Warning and nothing
            // is rethrown, so callers must test ifail. The out parameter is set first so that
            // every exit path leaves a defined value.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, title_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int nout;
            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                // Only the first character is sent, upper-cased: "rect" becomes "R" and "l"
                // becomes "L". An empty string becomes one blank so the one-byte buffer always
                // holds a character. A null string throws here and ends in the general catch with
                // ifail -9000.
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                // The one-byte buffer matches matrix_element_len = 1, which is sent as its hidden
                // length.
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                // The title buffer is sized to the string, so an empty title gives a zero-length
                // array and a length of 0. title_element_len must stay equal to this size.
                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                // lda never drops below 1, even for m = 0. It serves both as the leading dimension
                // passed to the native routine and as the number of rows copied, so m = 0 still
                // copies one row.
                lda = Math.Max(1, m);
                int matrix_element_len = 1;
                int diag_element_len = 1;
                int title_element_len = title.Length;
                nout = 6;

                // The size checks are skipped only when a is empty and n <= 1, so new double[0,0]
                // with m = n = 0 is accepted. Otherwise a must be at least lda by max(1,n); for
                // example, m = 3, n = 2 needs a.GetLength(0) >= 3 and a.GetLength(1) >= 2. Larger
                // arrays are accepted and their extra rows and columns are never copied. A failure
                // throws SelteRia -4000, caught below, so the native routine is not called.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // a_ is built with its two dimensions swapped, column index first, so that each
                // column of A sits contiguously in .NET row-major memory. That gives the
                // column-by-column order with stride lda that is passed to the native call.
                // Example: m = 2, n = 3 gives lda = 2 and a_ as [3,2]. A(1,2) lands in a_[2,1], at
                // flat offset 2*2+1 = 5, which equals j*lda + i.
                double[,] a_ = new double[Math.Max(1, n), lda];

                // This guard keeps an empty a from being indexed. a_ then stays all zeros, at
                // least 1 by 1, so the native routine always receives a non-empty array.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    // The loops copy exactly lda rows by max(1,n) columns, and the checks above
                    // ensure a has at least that many.
                    for (int i_ = 0; i_ < lda; i_++)
                    {
                        for (int j = 0; j < Math.Max(1, n); j++)
                        {
                            a_[j, i_] = a[i_, j];
                        }
                    }
                }

                // The native routine receives ifail by reference and leaves its result there. A 0
                // afterwards means success and skips the message block.
                ifail = 1;
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this picks the
                // DLL whose build matches the process. The two imports differ in where the hidden
                // string lengths go. The 32-bit form puts each length right after its buffer as an
                // int; the 64-bit form appends all of them as long after ifail. Arguments must
                // follow the declaration order exactly, since swapping two byte[] or two length
                // arguments still compiles.
                if (IntPtr.Size == 4)
                {
                    // PrintManager.Message and the stored 32-bit delegate object route the native
                    // output back through PrintManager.
                    X04CAFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a_, ref lda, title_byteArray, title_element_len, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths run matrix, diag, title, errbuf; the int values widen
                    // to long implicitly.
                    X04CAFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a_, ref lda, title_byteArray, ref nout, errbuf, ref ifail, matrix_element_len, diag_element_len, title_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    // message stays empty unless one of the branches below matches.
                    string message = "";
                    string nagRoutineName = "x04ca";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    // The whole 200-byte buffer is decoded. Unused zero bytes are outside the
                    // regex class, so they produce no tokens.
                    string test = encoding.GetString(errbuf);
                    // The character class takes runs of letters, digits, '-', '.' and '+'. Blanks,
                    // quotes, '=', commas and the zero bytes after the text all act as separators.
                    // The branches below pick tokens purely by position, using index 1 as the code
                    // and 3 onwards as the echoed values. Any change to this pattern shifts every
                    // index.
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    // -399 is answered with the fixed text below, and errbuf is not parsed for it.
                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        // count > 2 guarantees that matchs[1] exists. Each branch also requires an
                        // exact count before reading matchs[3] or matchs[4], so a message with a
                        // different token count falls through rather than failing on an index.
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            // Int32.Parse throws FormatException when token 1 is not an integer.
                            // That lands in the general catch, so the call reports -9000 even
                            // though the native routine has already run. The branches compare the
                            // code as text, not as this parsed value, so "099999" parses but
                            // matches no branch.
                            int errorCode_int = Int32.Parse(errorCode);
                            // A branch fires only when the code string, the token count and ifail
                            // all agree; the code alone is not enough. When nothing matches,
                            // message stays empty but the warning below is still printed with the
                            // returned ifail.
                            if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = '{0}'.",
                                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = '{0}', but diag is not valid:\n diag = '{1}'.",
                                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }

                    // This is printed for every non-zero ifail returned by the native call, even
                    // when no branch filled in message.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                // The only SelteRia here comes from the dimension checks, so ifail becomes
                // their -4000 and the native routine was never called.
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04ca";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Everything else ends here with -9000: a null argument, a failed Int32.Parse, or
                // a missing DLL or entry point at call time.
                ifail = -9000;
                string nagRoutineName = "x04ca";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// X04CBF_ prints a rectangular, trapezoidal, triangular, symmetric or
        /// Hermitian matrix, using a specified format for writing the elements.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        ///<param name="form">
        /// The format to be used for printing the elements of the matrix. The format must specify the entire field
        /// width, including the decimal point and sign. You are recommended to leave at least one blank space between columns.
        /// <para>
        /// For a real matrix form must be a valid edit descriptor for a
        /// real datum. For example:
        /// Form = "(f11.4)"
        /// </para>
        /// <para>
        /// For complex matrix form must be a valid edit for two datums, separated by a comma. For example:
        /// form="(f11.4, ',', f11.5)"
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="labrow">
        /// Indicates whether no, default, or user-defined labels are to be used for the rows of A.
        /// <para>
        /// If labrow = ' ', no labels are used for the rows of A. 
        /// </para>
        /// <para>
        /// If labrow = 'N' ,default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labrow = 'C',  user-defined labels are required to be supplied in the array rlabs.
        /// </para>
        /// <para>
        /// Constraint: labrow = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="rlabs">
        /// If labrow = 'C', rlabs must contain user-defined labels for the rows of A.
        /// <para>
        /// If labrow is not equal to 'C', rlabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="labcol">
        /// Indicates whether no, default, or user-defined labels are to be used for the columns of A.
        /// <para>
        /// If labcol = ' ', no labels are used for the columns of A. 
        /// </para>
        /// <para>
        /// If labcol = 'N', default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labcol = 'C', user-defined labels are required to be supplied in the array clabs.
        /// </para>
        /// <para>
        /// Constraint: labcol = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="clabs">
        /// If labcol = 'C', clabs must contain user-defined labels for the columns of A.
        /// <para>
        /// If labcol is not equal to 'C', clabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="ncols">
        /// The number of columns per line to be used for printing the matrix.
        /// <para>
        /// Constraint: ncols = indent + k * p, where k is the maximum number of matrix elements that can be printed across one line, and
        /// p is the number of columns per matrix element.
        /// </para>
        /// </param>
        /// <param name="indent">
        /// The number of spaces by which the first column of the matrix is to be indented from the left-hand margin 
        /// of the output page.
        /// </param>
        /// <param name="ifail">
        /// Before using X04CBF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04cb(string matrix, string diag,
                                 int m, int n,
                                 double[,] a,
                                 string form,
                                 string title,
                                 string labrow, string[] rlabs,
                                 string labcol, string[] clabs,
                                 int ncols, int indent,
                                 out int ifail)
        {
            // Same flow as x04ca, plus a format string and optional row and column labels, each
            // passed as its own buffer with its own hidden length.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int rlabs_element_len, clabs_element_len;  // length of character variables
            int rlabs_len, clabs_len;                                      // length of character array variables
            int nout;


            double[,] a_;
            int i_, j;

            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // labrow is normalised before the labrow == "C" test further down, so "c" or any
                // word starting with c selects custom labels. Moving that test above this step
                // would miss lower case.
                if (labrow.Length == 0)
                {
                    labrow = " ";
                }
                else
                {
                    labrow = labrow.Substring(0, 1).ToUpper();
                }

                if (labcol.Length == 0)
                {
                    labcol = " ";
                }
                else
                {
                    labcol = labcol.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                // form is passed whole, neither trimmed nor upper-cased, so its case and spacing
                // reach the native routine as given. An empty form gives a zero-length buffer and
                // a length of 0.
                form_byteArray = new byte[form.Length];
                // Conversion from string to a byte array.
                form_byteArray = MelraFen.GetByteArrayFromString(form, form.Length, form_byteArray);

                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                labrow_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labrow_byteArray = MelraFen.GetByteArrayFromString(labrow, 1, labrow_byteArray);

                labcol_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labcol_byteArray = MelraFen.GetByteArrayFromString(labcol, 1, labcol_byteArray);

                lda = Math.Max(1, m);

                int matrix_element_len = 1;
                int diag_element_len = 1;
                int form_element_len = form.Length;
                int title_element_len = title.Length;
                int labrow_element_len = 1;
                // The width of one label slot is the length of the longest string in rlabs. It is
                // sent as the hidden per-element length, so it must equal the width used to build
                // rlabs_byteArray.
                rlabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs);
                int labcol_element_len = 1;
                clabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(clabs);
                rlabs_len = 0;
                // With custom labels the buffer gets m slots; otherwise it gets one slot. Example:
                // labrow "C", m = 3, labels "a", "bb", "ccc" give width 3 and 9 bytes; any other
                // labrow gives 1 * 3 = 3 bytes.
                if (labrow == "C")
                {
                    rlabs_len = m;
                }
                else
                {
                    rlabs_len = 1;
                }
                // The buffer size is slots times width. The same width goes to
                // GetByteArrayFromStringArray and to rlabs_element_len, and all three must agree.
                rlabs_byteArray = new byte[rlabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs)];

                // Conversion from string array to a vector of bytes.
                rlabs_byteArray = MelraFen.GetByteArrayFromStringArray(rlabs, rlabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs), rlabs_byteArray);

                // Column labels follow the same scheme with n slots. For example, labcol "C", n =
                // 4 and a longest label of 6 give 24 bytes.
                clabs_len = 0;
                if (labcol == "C")
                {
                    clabs_len = n;
                }
                else
                {
                    clabs_len = 1;
                }
                clabs_byteArray = new byte[clabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(clabs)];
                // Conversion from string array to a vector of bytes.
                clabs_byteArray = MelraFen.GetByteArrayFromStringArray(clabs, clabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(clabs), clabs_byteArray);

                nout = 6;

                // These are the same size rules as in x04ca: a must be at least max(1,m) by
                // max(1,n) unless it is empty and n <= 1. A failure gives ifail -4000 before the
                // native call.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // As in x04ca, a_ is transposed so each column of A is contiguous; A(i,j) sits at
                // flat offset j*lda + i.
                a_ = new double[Math.Max(1, n), lda];

                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (i_ = 0; i_ < lda; i_++)
                    {
                        for (j = 0; j < Math.Max(1, n); j++)
                        {
                            a_[j, i_] = a[i_, j];
                        }
                    }
                }

                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                // The 32-bit or 64-bit import is picked by pointer size, as in x04ca.
                if (IntPtr.Size == 4)
                {
                    X04CBFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a_, ref lda, form_byteArray, form_element_len, title_byteArray, title_element_len, labrow_byteArray, labrow_element_len, rlabs_byteArray, rlabs_element_len, labcol_byteArray, labcol_element_len, clabs_byteArray, clabs_element_len, ref ncols, ref indent, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths run matrix, diag, form, title, labrow, rlabs element,
                    // labcol, clabs element, errbuf, matching the order of the buffers.
                    X04CBFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a_, ref lda, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray, ref ncols, ref indent, ref nout, errbuf, ref ifail, matrix_element_len, diag_element_len, form_element_len, title_element_len, labrow_element_len, rlabs_element_len, labcol_element_len, clabs_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04cb";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    // Tokens are runs of letters, digits, '-', '.' and '+'. Index 1 is read as the
                    // code and 3 onwards as the values.
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        // count > 2 makes matchs[1] safe, and each branch checks the exact count
                        // before reading index 3 or 4.
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);
                            // The code, ifail and token count triples here differ from those in
                            // x04ca and x04db. Each triple must match what this native routine
                            // writes, and since no two triples coincide, the order of the else-if
                            // chain does not matter.
                            if ((errorCode == "99994") && (count == 4) && (ifail == 5))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , but diag is not valid:\n diag = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                // The two echoed values come from tokens 3 and 4, which the count
                                // == 5 test guarantees.
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99995") && (count == 4) && (ifail == 4))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }

                            else if ((errorCode == "99996") && (count == 5) && (ifail == 6))
                            {
                                message = String.Format("On entry, either labrow or labcol is not valid:\n labrow = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , labcol = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99993") && (count == 5) && (ifail == 7))
                            {
                                // ncols and indent are read back from tokens 3 and 4 of errbuf,
                                // not taken from the arguments.
                                message = String.Format("On entry, ncols - indent is not wide enough to hold at least one matrix\ncolumn: ncols = {0}, indent = {1}.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }

                    // This is printed after any non-zero native result, with an empty message if
                    // no branch matched.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }

            catch (SelteRia e)
            {
                // The dimension checks are the only source of SelteRia here; ifail takes their
                // -4000 and the native routine was not called.
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04cb";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }

            catch (Exception e)
            {
                // A null argument, a failed parse of the code token or a missing DLL ends here as
                // -9000.
                ifail = -9000;
                string nagRoutineName = "x04cb";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }



        /// <summary>
        /// X04CBF_ prints a rectangular, trapezoidal, triangular, symmetric or
        /// Hermitian matrix, using a specified format for writing the elements.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        ///<param name="form">
        /// The format to be used for printing the elements of the matrix. The format must specify the entire field
        /// width, including the decimal point and sign. You are recommended to leave at least one blank space between columns.
        /// <para>
        /// For a real matrix form must be a valid edit descriptor for a
        /// real datum. For example:
        /// Form = "(f11.4)"
        /// </para>
        /// <para>
        /// For complex matrix form must be a valid edit for two datums, separated by a comma. For example:
        /// form="(f11.4, ',', f11.5)"
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="labrow">
        /// Indicates whether no, default, or user-defined labels are to be used for the rows of A.
        /// <para>
        /// If labrow = ' ', no labels are used for the rows of A. 
        /// </para>
        /// <para>
        /// If labrow = 'N' ,default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labrow = 'C',  user-defined labels are required to be supplied in the array rlabs.
        /// </para>
        /// <para>
        /// Constraint: labrow = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="rlabs">
        /// If labrow = 'C', rlabs must contain user-defined labels for the rows of A.
        /// <para>
        /// If labrow is not equal to 'C', rlabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="labcol">
        /// Indicates whether no, default, or user-defined labels are to be used for the columns of A.
        /// <para>
        /// If labcol = ' ', no labels are used for the columns of A. 
        /// </para>
        /// <para>
        /// If labcol = 'N', default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labcol = 'C', user-defined labels are required to be supplied in the array clabs.
        /// </para>
        /// <para>
        /// Constraint: labcol = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="clabs">
        /// If labcol = 'C', clabs must contain user-defined labels for the columns of A.
        /// <para>
        /// If labcol is not equal to 'C', clabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="ncols">
        /// The number of columns per line to be used for printing the matrix.
        /// <para>
        /// Constraint: ncols = indent + k * p, where k is the maximum number of matrix elements that can be printed across one line, and
        /// p is the number of columns per matrix element.
        /// </para>
        /// </param>
        /// <param name="indent">
        /// The number of spaces by which the first column of the matrix is to be indented from the left-hand margin 
        /// of the output page.
        /// </param>
        /// <param name="ifail">
        /// Before using X04CBF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04cb(string matrix, string diag,
                                 int m, int n,
                                 double[] a,
                                 string form,
                                 string title,
                                 string labrow, string[] rlabs,
                                 string labcol, string[] clabs,
                                 int ncols, int indent,
                                 out int ifail)
        {
            // Same as the two-dimensional overload except that a is handed to the native call as
            // it stands. To match what that overload builds, A(i,j) belongs at a[j*lda + i] with
            // lda = max(1,m); for example, m = 3 puts A(0,1) at a[3].
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int rlabs_element_len, clabs_element_len;  // length of character variables
            int rlabs_len, clabs_len;                                      // length of character array variables
            int nout;

            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // labrow is upper-cased here so the "C" test below also accepts lower case.
                if (labrow.Length == 0)
                {
                    labrow = " ";
                }
                else
                {
                    labrow = labrow.Substring(0, 1).ToUpper();
                }

                if (labcol.Length == 0)
                {
                    labcol = " ";
                }
                else
                {
                    labcol = labcol.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                form_byteArray = new byte[form.Length];
                // Conversion from string to a byte array.
                form_byteArray = MelraFen.GetByteArrayFromString(form, form.Length, form_byteArray);

                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                labrow_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labrow_byteArray = MelraFen.GetByteArrayFromString(labrow, 1, labrow_byteArray);

                labcol_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labcol_byteArray = MelraFen.GetByteArrayFromString(labcol, 1, labcol_byteArray);

                // Here lda only describes the layout of the caller's array, since nothing is
                // copied.
                lda = Math.Max(1, m);

                int matrix_element_len = 1;
                int diag_element_len = 1;
                int form_element_len = form.Length;
                int title_element_len = title.Length;
                int labrow_element_len = 1;
                rlabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs);
                int labcol_element_len = 1;
                clabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(clabs);
                rlabs_len = 0;
                // With custom row labels the buffer holds m slots of the longest label's width,
                // otherwise one slot: m = 2 with labels "x1", "x22" gives 2 * 3 = 6 bytes.
                if (labrow == "C")
                {
                    rlabs_len = m;
                }
                else
                {
                    rlabs_len = 1;
                }
                rlabs_byteArray = new byte[rlabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs)];

                // Conversion from string array to a vector of bytes.
                rlabs_byteArray = MelraFen.GetByteArrayFromStringArray(rlabs, rlabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs), rlabs_byteArray);

                clabs_len = 0;
                // Column labels take n slots when labcol is "C"; the width is again the longest
                // entry in clabs.
                if (labcol == "C")
                {
                    clabs_len = n;
                }
                else
                {
                    clabs_len = 1;
                }
                clabs_byteArray = new byte[clabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(clabs)];
                // Conversion from string array to a vector of bytes.
                clabs_byteArray = MelraFen.GetByteArrayFromStringArray(clabs, clabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(clabs), clabs_byteArray);

                nout = 6;

                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    // a goes straight to the double[] import, which shares the X04CBFT entry
                    // point.
                    X04CBFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a, ref lda, form_byteArray, form_element_len, title_byteArray, title_element_len, labrow_byteArray, labrow_element_len, rlabs_byteArray, rlabs_element_len, labcol_byteArray, labcol_element_len, clabs_byteArray, clabs_element_len, ref ncols, ref indent, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The explicit long casts do what implicit widening already does for
                    // errbuf_len. The order of the trailing lengths must follow the buffer order
                    // in the declaration.
                    X04CBFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a, ref lda, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray, ref ncols, ref indent, ref nout, errbuf, ref ifail, (long)matrix_element_len, (long)diag_element_len, (long)form_element_len, (long)title_element_len, (long)labrow_element_len, (long)rlabs_element_len, (long)labcol_element_len, (long)clabs_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04cb";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);
                            // These are the same code, ifail and count triples as in the
                            // two-dimensional overload, since both call the same entry point.
                            if ((errorCode == "99994") && (count == 4) && (ifail == 5))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , but diag is not valid:\n diag = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99995") && (count == 4) && (ifail == 4))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }

                            else if ((errorCode == "99996") && (count == 5) && (ifail == 6))
                            {
                                message = String.Format("On entry, either labrow or labcol is not valid:\n labrow = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , labcol = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99993") && (count == 5) && (ifail == 7))
                            {
                                message = String.Format("On entry, ncols - indent is not wide enough to hold at least one matrix\ncolumn: ncols = {0}, indent = {1}.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }

                    // This is printed for every non-zero native result, even when no branch filled
                    // in message.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }

            catch (SelteRia e)
            {
                // No dimension check runs in this overload, so a SelteRia only comes from
                // whatever throws it elsewhere; ifail takes its ErrorNumber.
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04cb";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }

            catch (Exception e)
            {
                // A null string or label array, a failed parse of the code token, or a missing DLL
                // ends here as -9000.
                ifail = -9000;
                string nagRoutineName = "x04cb";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// X04CCF_ prints the upper or lower triangle of a packed symmetric or
        /// Hermitian matrix; the matrix is printed in its full form.
        /// </summary>
        /// <param name="uplo">
        /// Must be set to 'U' or 'L' to indicate whether the array A holds the upper or the lower triangular part
        /// of the matrix A.
        /// <para>
        /// Constraint: uplo = 'U' or 'L'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Must specify whether or not the diagonal of A is to be printed.
        /// <para>
        /// If the diagonal elements of A are printed, they are obtained directly from the atrix supplied, and are not assumed to
        /// be unity if diag = 'U'. If diag = 'U', only the off-diagonal elements of A are printed. If diag = lower-case 'u' or 'n',
        /// although they are defined in the function document as U and N respectively, they are interpreted appropriately without
        /// regard to case.
        /// </para>
        /// <para>
        /// Constraint: diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="n">
        /// n must specify the order of the matrix A which is printed and stored in the array a. n must be at least zero. 
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 1-dimensional arrays the element Aij is stored such that A[i-1] holds the element Aij.
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="ifail">
        /// Before using X04CCF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04cc(string uplo, string diag,
                                 int n,
                                 double[] a,
                                 string title,
                                 out int ifail)
        {
            // A packed triangle needs no lda and no copy, so a goes to the native call unchanged.
            // It must already hold n(n+1)/2 values in packed order; n = 4 gives 10.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] uplo_byteArray, diag_byteArray, title_byteArray;      //Converted char variables


            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;


            try
            {
                // Only the first character of uplo is sent, upper-cased, so "lower" becomes "L".
                // An empty string becomes a blank and a null one ends in the general catch with
                // -9000.
                if (uplo.Length == 0)
                {
                    uplo = " ";
                }
                else
                {
                    uplo = uplo.Substring(0, 1).ToUpper();
                }

                // diag is normalised the same way, so "n" and "N" reach the native routine alike.
                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                uplo_byteArray = new byte[1];
                // Conversion from string to a byte array.
                uplo_byteArray = MelraFen.GetByteArrayFromString(uplo, 1, uplo_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                // An empty title gives a zero-length buffer and a hidden length of 0.
                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);


                int uplo_element_len = 1;
                int diag_element_len = 1;
                int title_element_len = title.Length;


                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                // The 32-bit or 64-bit build is picked by pointer size.
                if (IntPtr.Size == 4)
                {
                    X04CCFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, uplo_byteArray, uplo_element_len, diag_byteArray, diag_element_len, ref n, a, title_byteArray, title_element_len, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths run uplo, diag, title, errbuf.
                    X04CCFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, uplo_byteArray, diag_byteArray, ref n, a, title_byteArray, errbuf, ref ifail, uplo_element_len, diag_element_len, title_element_len, errbuf_len);
                }

                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04cc";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    // Tokens are runs of letters, digits, '-', '.' and '+'. Index 1 is read as the
                    // code and index 3 as the echoed value.
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);
                            // In this routine, ifail 1 and 2 point at uplo and diag respectively.
                            // Both need exactly four tokens.
                            if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, uplo is not valid: uplo = '{0}'.",
                                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99998") && (count == 4) && (ifail == 2))
                            {
                                message = String.Format("On entry, diag is not valid: diag = '{0}'.",
                                                        matchs[3].Value);
                            }
                        }
                    }

                    // This is printed for every non-zero native result.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04cc";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // A null uplo, diag or title, a failed parse of the code token, or a missing DLL
                // ends here as -9000.
                ifail = -9000;
                string nagRoutineName = "x04cc";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// X04CEF_ prints a banded matrix. 
        /// </summary>
        /// <param name="m">
        /// The number of rows of the matrix A. 
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A. 
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="kl">
        /// kl must specify k1, the number of subdiagonals within the band of the matrix A. 
        /// <para>
        /// Constraint: kl &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="ku">
        /// ku must specify k2, the number of superdiagonals within the band of the matrix A. 
        /// <para>
        /// Constraint: ku &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="ifail">
        /// Before using X04CEF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04ce(int m, int n,
                                 int kl, int ku,
                                 double[,] a,
                                 string title,
                                 out int ifail)
        {
            // Banded storage has one row of a per diagonal in the band, so the leading dimension
            // comes from kl and ku rather than from m. There is no matrix or diag option here.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] title_byteArray;      //Converted char variables
            int lda;                                                       //LDA


            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                // Variable declaration          
                sorder = 1;
                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                // lda is the number of diagonals stored: kl = 1, ku = 2 give 4. Negative kl or ku
                // can push lda below 1. A negative lda passes the first check, since GetLength(0)
                // is never negative, and is stopped by the lda < 0 check with -4000.
                lda = kl + ku + 1;
                int title_element_len = title.Length;


                // The number of columns needed is max(1, min(m+ku, n)). For example, m = 5, n = 4,
                // ku = 2 give 4, and m = 2, n = 6, ku = 1 give 3. So that last band with kl = 1
                // needs a at least [3,3]. The checks are skipped only when a is empty and that
                // column count is 1.
                if (a.Length != 0 || Math.Max(1, Math.Min(m + ku, n)) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (a.GetLength(1) < Math.Max(1, Math.Min(m + ku, n)))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (Math.Max(1, Math.Min(m + ku, n)) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // a_ is transposed as in x04ca, so each stored column of the band is contiguous
                // with stride lda. With lda = 4, element (i,j) of the band array lands at flat
                // offset 4*j + i.
                double[,] a_ = new double[Math.Max(1, Math.Min(m + ku, n)), lda];

                // An empty a leaves a_ all zeros instead of being indexed.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int i_ = 0; i_ < lda; i_++)
                    {
                        for (int j = 0; j < Math.Max(1, Math.Min(m + ku, n)); j++)
                        {
                            a_[j, i_] = a[i_, j];
                        }
                    }
                }

                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    // No nout is passed, and title is the only character argument.
                    X04CEFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref m, ref n, ref kl, ref ku, a_, ref lda, title_byteArray, title_element_len, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths are title and errbuf only.
                    X04CEFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref m, ref n, ref kl, ref ku, a_, ref lda, title_byteArray, errbuf, ref ifail, title_element_len, errbuf_len);
                }

                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04ce";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);
                            // Each branch needs the code, the token count and ifail to agree.
                            if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, kl = {0}.\n Constraint: kl >= 0.",
                                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99998") && (count == 4) && (ifail == 2))
                            {
                                message = String.Format("On entry, ku = {0}.\n Constraint: ku >= 0.",
                                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 6) && (ifail == 3))
                            {
                                // The three values are the first dimension of a, kl and ku, read
                                // back from tokens 3 to 5; the count == 6 test guarantees they
                                // exist.
                                message = String.Format("On entry, first dimension of array a < kl + ku + 1: first dimension of array a = {0},\n kl = {1}, ku = {2}.",
                                                        matchs[3].Value, matchs[4].Value, matchs[5].Value);
                            }
                        }
                    }

                    // This is printed for every non-zero native result, with an empty message if
                    // no branch matched.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                // A SelteRia here comes from the band size checks, and ifail takes its -4000.
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04ce";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // A null title or array, a negative array size from lda, a failed parse or a
                // missing DLL ends here as -9000.
                ifail = -9000;
                string nagRoutineName = "x04ce";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// X04DAF_ prints a rectangular, trapezoidal, triangular, symmetric or 
        /// Hermitian matrix.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="ifail">
        /// Before using X04DAF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04da(string matrix, string diag,
                                 int m, int n,
                                 Complex[,] a,
                                 string title,
                                 out int ifail)
        {
            // This is the complex counterpart of x04ca, with the same option handling, size rules
            // and error parsing; only the element type of a differs.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, title_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int nout;
            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                // Only the first character is sent, upper-cased, and an empty option becomes one
                // blank.
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                // lda is at least 1 and doubles as the row count of the copy below.
                lda = Math.Max(1, m);
                int matrix_element_len = 1;
                int diag_element_len = 1;
                int title_element_len = title.Length;
                nout = 6;

                // a must be at least max(1,m) by max(1,n) unless it is empty and n <= 1; a failure
                // gives -4000 before the native call.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // The transposed Complex copy keeps each column of A contiguous, so A(i,j) lands
                // at flat element j*lda + i.
                Complex[,] a_ = new Complex[Math.Max(1, n), lda];

                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int i_ = 0; i_ < lda; i_++)
                    {
                        for (int j = 0; j < Math.Max(1, n); j++)
                        {
                            // This copies whole Complex values, real and imaginary parts together.
                            a_[j, i_] = a[i_, j];
                        }
                    }
                }

                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;

                if (IntPtr.Size == 4)
                {
                    X04DAFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a_, ref lda, title_byteArray, title_element_len, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths run matrix, diag, title, errbuf.
                    X04DAFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a_, ref lda, title_byteArray, ref nout, errbuf, ref ifail, matrix_element_len, diag_element_len, title_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04da";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    // Tokens are picked by position, with index 1 as the code and 3 onwards as
                    // values.
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);
                            // These triples match the ones in x04ca, and each branch needs the
                            // code, count and ifail to agree.
                            if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = '{0}'.",
                                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = '{0}', but diag is not valid:\n diag = '{1}'.",
                                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }

                    // This is printed for every non-zero native result.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04da";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // A null argument, a failed parse or a missing DLL ends here as -9000.
                ifail = -9000;
                string nagRoutineName = "x04da";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// X04DBF_ prints a rectangular, trapezoidal, triangular, symmetric or 
        /// Hermitian matrix, using a specified format for writing the elements.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        ///<param name="form">
        /// The format to be used for printing the elements of the matrix. The format must specify the entire field
        /// width, including the decimal point and sign. You are recommended to leave at least one blank space between columns.
        /// <para>
        /// For a real matrix form must be a valid edit descriptor for a
        /// real datum. For example:
        /// Form = "(f11.4)"
        /// </para>
        /// <para>
        /// For complex matrix form must be a valid edit for two datums, separated by a comma. For example:
        /// form="(f11.4, ',', f11.5)"
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="labrow">
        /// Indicates whether no, default, or user-defined labels are to be used for the rows of A.
        /// <para>
        /// If labrow = ' ', no labels are used for the rows of A. 
        /// </para>
        /// <para>
        /// If labrow = 'N' ,default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labrow = 'C',  user-defined labels are required to be supplied in the array rlabs.
        /// </para>
        /// <para>
        /// Constraint: labrow = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="rlabs">
        /// If labrow = 'C', rlabs must contain user-defined labels for the rows of A.
        /// <para>
        /// If labrow is not equal to 'C', rlabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="labcol">
        /// Indicates whether no, default, or user-defined labels are to be used for the columns of A.
        /// <para>
        /// If labcol = ' ', no labels are used for the columns of A. 
        /// </para>
        /// <para>
        /// If labcol = 'N', default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labcol = 'C', user-defined labels are required to be supplied in the array clabs.
        /// </para>
        /// <para>
        /// Constraint: labcol = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="clabs">
        /// If labcol = 'C', clabs must contain user-defined labels for the columns of A.
        /// <para>
        /// If labcol is not equal to 'C', clabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="ncols">
        /// The number of columns per line to be used for printing the matrix.
        /// <para>
        /// Constraint: ncols = indent + k * p, where k is the maximum number of matrix elements that can be printed across one line, and
        /// p is the number of columns per matrix element.
        /// </para>
        /// </param>
        /// <param name="indent">
        /// The number of spaces by which the first column of the matrix is to be indented from the left-hand margin 
        /// of the output page.
        /// </param>
        /// <param name="ifail">
        /// Before using X04DBF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04db(string matrix, string diag,
                                 int m, int n,
                                 Complex[,] a,
                                 string usefrm, string form,
                                 string title,
                                 string labrow, string[] rlabs,
                                 string labcol, string[] clabs,
                                 int ncols, int indent,
                                 out int ifail)
        {
            // This is the complex counterpart of x04cb with one more one-character option, usefrm,
            // sent just before form.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, usefrm_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int rlabs_element_len, clabs_element_len;  //length of character variables
            int rlabs_len, clabs_len;                                      // length of character array variables
            int nout;
            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;


            try
            {
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // usefrm is cut to its first character and upper-cased like the other options; an
                // empty string becomes a blank.
                if (usefrm.Length == 0)
                {
                    usefrm = " ";
                }
                else
                {
                    usefrm = usefrm.Substring(0, 1).ToUpper();
                }

                // Normalising labrow here lets the "C" test below accept lower case.
                if (labrow.Length == 0)
                {
                    labrow = " ";
                }
                else
                {
                    labrow = labrow.Substring(0, 1).ToUpper();
                }

                if (labcol.Length == 0)
                {
                    labcol = " ";
                }
                else
                {
                    labcol = labcol.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                // The one-byte buffer matches usefrm_element_len = 1.
                usefrm_byteArray = new byte[1];
                // Conversion from string to a byte array.
                usefrm_byteArray = MelraFen.GetByteArrayFromString(usefrm, 1, usefrm_byteArray);

                form_byteArray = new byte[form.Length];
                // Conversion from string to a byte array.
                form_byteArray = MelraFen.GetByteArrayFromString(form, form.Length, form_byteArray);

                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                labrow_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labrow_byteArray = MelraFen.GetByteArrayFromString(labrow, 1, labrow_byteArray);

                labcol_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labcol_byteArray = MelraFen.GetByteArrayFromString(labcol, 1, labcol_byteArray);


                lda = Math.Max(1, m);

                int matrix_element_len = 1;
                int diag_element_len = 1;
                int usefrm_element_len = 1;
                int form_element_len = form.Length;
                int title_element_len = title.Length;
                int labrow_element_len = 1;
                rlabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs);
                int labcol_element_len = 1;
                clabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(clabs);
                rlabs_len = 0;
                // With custom labels the buffer gets m slots of the longest label's width,
                // otherwise one slot.
                if (labrow == "C")
                {
                    rlabs_len = m;
                }
                else
                {
                    rlabs_len = 1;
                }
                rlabs_byteArray = new byte[rlabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs)];

                // Conversion from string array to a vector of bytes.
                rlabs_byteArray = MelraFen.GetByteArrayFromStringArray(rlabs, rlabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs), rlabs_byteArray);

                clabs_len = 0;
                // The column labels take n slots under labcol "C", sized the same way.
                if (labcol == "C")
                {
                    clabs_len = n;
                }
                else
                {
                    clabs_len = 1;
                }
                clabs_byteArray = new byte[clabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(clabs)];
                // Conversion from string array to a vector of bytes.
                clabs_byteArray = MelraFen.GetByteArrayFromStringArray(clabs, clabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(clabs), clabs_byteArray);


                nout = 6;

                // a must be at least max(1,m) by max(1,n) unless it is empty and n <= 1; a failure
                // gives -4000 before the native call.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // The transposed Complex copy keeps each column of A contiguous, with A(i,j) at
                // flat element j*lda + i.
                Complex[,] a_ = new Complex[Math.Max(1, n), lda];

                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int i_ = 0; i_ < lda; i_++)
                    {
                        for (int j = 0; j < Math.Max(1, n); j++)
                        {
                            a_[j, i_] = a[i_, j];
                        }
                    }
                }


                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    X04DBFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a_, ref lda, usefrm_byteArray, usefrm_element_len, form_byteArray, form_element_len, title_byteArray, title_element_len, labrow_byteArray, labrow_element_len, rlabs_byteArray, rlabs_element_len, labcol_byteArray, labcol_element_len, clabs_byteArray, clabs_element_len, ref ncols, ref indent, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The trailing lengths run matrix, diag, usefrm, form, title, labrow, rlabs
                    // element, labcol, clabs element, errbuf.
                    X04DBFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a_, ref lda, usefrm_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray, ref ncols, ref indent, ref nout, errbuf, ref ifail, (long)matrix_element_len, (long)diag_element_len, (long)usefrm_element_len, (long)form_element_len, (long)title_element_len, (long)labrow_element_len, (long)rlabs_element_len, (long)labcol_element_len, (long)clabs_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04db";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);

                            // The triples here are not the same as in x04cb: 99993 pairs with
                            // ifail 6 here but with 7 there, and ifail 8 is new. Edit each
                            // method's list against its own native routine.
                            if ((errorCode == "99993") && (count == 4) && (ifail == 6))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , but diag is not valid:\n diag = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99995") && (count == 4) && (ifail == 4))
                            {
                                message = String.Format("On entry, invalid usefrm: usefrm = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99994") && (count == 4) && (ifail == 5))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }

                            else if ((errorCode == "99996") && (count == 5) && (ifail == 7))
                            {
                                message = String.Format("On entry, either labrow or labcol is not valid:\n labrow = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , labcol = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99992") && (count == 5) && (ifail == 8))
                            {
                                message = String.Format("On entry, ncols - indent is not wide enough to hold at least one matrix\ncolumn: ncols = {0}, indent = {1}.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }
                    // This is printed for every non-zero native result, even with an empty
                    // message.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                // The dimension checks are the source of SelteRia here, and ifail takes their
                // -4000.
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04db";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // A null argument or label array, a failed parse or a missing DLL ends here as
                // -9000.
                ifail = -9000;
                string nagRoutineName = "x04db";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }


        /// <summary>
        /// X04DBF_ prints a rectangular, trapezoidal, triangular, symmetric or 
        /// Hermitian matrix, using a specified format for writing the elements.
        /// </summary>
        /// <param name="matrix">
        /// Indicates whether matrix is a rectangular (full), trapezoidal, lower or upper triangular, symmetric or 
        /// Hermitian matrix.
        /// <para>
        /// Constraint: matrix = 'R', 'L', 'U', 'B', 'Q' or 'Z'.
        /// </para>
        /// </param>
        /// <param name="diag">
        /// Used only if matrix = 'L','U' or 'Z' and specifies whether or not A has a unit diagonal. 
        /// If matrix = 'B', 'Q' or 'Z', diag is not referenced.
        /// <para>
        /// If matrix = 'L' or 'U' and diag = 'U', then the diagonal elements of A are assumed all
        /// to be unity and are not referenced; if matrix = 'L' or 'U' and diag = 'N', then all
        /// diagonal elements must be stored in the array a. If matrix = 'D', diag must be lower
        /// case 'u' or 'n', but will be interpreted without regard to case.
        /// </para>
        /// <para>
        /// Constraints: matrix = 'L' or 'U' and diag = 'U' or 'N','or matrix = 'Z' and 
        /// diag = 'U' or 'N'.
        /// </para>
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: m &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A; the order of the matrix A if matrix = 'B', 'Q'
        /// or 'Z'.
        /// <para>
        /// Constraint: n &gt;= 0.
        /// </para>
        /// </param>
        /// <param name="a">
        /// The array A supplied to the function, holding the matrix to be printed. 
        /// <para>
        /// Indexing is from 0, so for 2-dimensional arrays the element Aij is stored such that A[j,i] holds the element Aij
        /// </para>
        /// </param>
        ///<param name="form">
        /// The format to be used for printing the elements of the matrix. The format must specify the entire field
        /// width, including the decimal point and sign. You are recommended to leave at least one blank space between columns.
        /// <para>
        /// For a real matrix form must be a valid edit descriptor for a
        /// real datum. For example:
        /// Form = "(f11.4)"
        /// </para>
        /// <para>
        /// For complex matrix form must be a valid edit for two datums, separated by a comma. For example:
        /// form="(f11.4, ',', f11.5)"
        /// </para>
        /// </param>
        /// <param name="title">
        /// An optional title for the matrix. If title is blank, no title is printed.
        /// </param>
        /// <param name="labrow">
        /// Indicates whether no, default, or user-defined labels are to be used for the rows of A.
        /// <para>
        /// If labrow = ' ', no labels are used for the rows of A. 
        /// </para>
        /// <para>
        /// If labrow = 'N' ,default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labrow = 'C',  user-defined labels are required to be supplied in the array rlabs.
        /// </para>
        /// <para>
        /// Constraint: labrow = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="rlabs">
        /// If labrow = 'C', rlabs must contain user-defined labels for the rows of A.
        /// <para>
        /// If labrow is not equal to 'C', rlabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="labcol">
        /// Indicates whether no, default, or user-defined labels are to be used for the columns of A.
        /// <para>
        /// If labcol = ' ', no labels are used for the columns of A. 
        /// </para>
        /// <para>
        /// If labcol = 'N', default labels are used, of the form 1,2,3, ... etc. 
        /// </para>
        /// <para>
        /// If labcol = 'C', user-defined labels are required to be supplied in the array clabs.
        /// </para>
        /// <para>
        /// Constraint: labcol = ' ', 'N' or 'C'.
        /// </para>
        /// </param>
        /// <param name="clabs">
        /// If labcol = 'C', clabs must contain user-defined labels for the columns of A.
        /// <para>
        /// If labcol is not equal to 'C', clabs is not referenced by the function and may be blank.
        /// </para>
        /// </param>
        /// <param name="ncols">
        /// The number of columns per line to be used for printing the matrix.
        /// <para>
        /// Constraint: ncols = indent + k * p, where k is the maximum number of matrix elements that can be printed across one line, and
        /// p is the number of columns per matrix element.
        /// </para>
        /// </param>
        /// <param name="indent">
        /// The number of spaces by which the first column of the matrix is to be indented from the left-hand margin 
        /// of the output page.
        /// </param>
        /// <param name="ifail">
        /// Before using X04DBF_ you must call the NAG routine P01ABF_ to set either NAG.EXIT_SOFT 
        /// or NAG.EXIT_HARD to control the ifail exits. 
        /// On exit, ifail = 0 unless NAG.EXIT_SOFT is set and ifail &lt;&gt; 0. 
        /// NAG.EXIT_SOFT is not set on entry. 
        /// For details about error exits from this routine see additional information below.  
        /// </param>    
        public static void x04db(string matrix, string diag,
                                 int m, int n,
                                 Complex[] a,
                                 string usefrm, string form,
                                 string title,
                                 string labrow, string[] rlabs,
                                 string labcol, string[] clabs,
                                 int ncols, int indent,
                                 out int ifail)
        {
            // Same as the two-dimensional x04db except that a is passed unchanged. To match that
            // overload, A(i,j) belongs at a[j*lda + i] with lda = max(1,m).
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder;
            byte[] matrix_byteArray, diag_byteArray, usefrm_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray;      //Converted char variables
            int lda;                                                       //LDA
            int rlabs_element_len, clabs_element_len;  //length of character variables
            int rlabs_len, clabs_len;                                      // length of character array variables
            int nout;


            // errbuf is a work array that holds the message generated by the function.
            errbuf = new byte[200];
            errbuf_len = 200;

            try
            {
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                // usefrm is normalised like the other options before its one-byte buffer is built.
                if (usefrm.Length == 0)
                {
                    usefrm = " ";
                }
                else
                {
                    usefrm = usefrm.Substring(0, 1).ToUpper();
                }

                if (labrow.Length == 0)
                {
                    labrow = " ";
                }
                else
                {
                    labrow = labrow.Substring(0, 1).ToUpper();
                }

                if (labcol.Length == 0)
                {
                    labcol = " ";
                }
                else
                {
                    labcol = labcol.Substring(0, 1).ToUpper();
                }

                // Variable declaration          
                sorder = 1;
                matrix_byteArray = new byte[1];
                // Conversion from string to a byte array.
                matrix_byteArray = MelraFen.GetByteArrayFromString(matrix, 1, matrix_byteArray);

                diag_byteArray = new byte[1];
                // Conversion from string to a byte array.
                diag_byteArray = MelraFen.GetByteArrayFromString(diag, 1, diag_byteArray);

                usefrm_byteArray = new byte[1];
                // Conversion from string to a byte array.
                usefrm_byteArray = MelraFen.GetByteArrayFromString(usefrm, 1, usefrm_byteArray);

                form_byteArray = new byte[form.Length];
                // Conversion from string to a byte array.
                form_byteArray = MelraFen.GetByteArrayFromString(form, form.Length, form_byteArray);

                title_byteArray = new byte[title.Length];
                // Conversion from string to a byte array.
                title_byteArray = MelraFen.GetByteArrayFromString(title, title.Length, title_byteArray);

                labrow_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labrow_byteArray = MelraFen.GetByteArrayFromString(labrow, 1, labrow_byteArray);

                labcol_byteArray = new byte[1];
                // Conversion from string to a byte array.
                labcol_byteArray = MelraFen.GetByteArrayFromString(labcol, 1, labcol_byteArray);


                // lda here only describes the caller's layout, since nothing is copied.
                lda = Math.Max(1, m);

                int matrix_element_len = 1;
                int diag_element_len = 1;
                int usefrm_element_len = 1;
                int form_element_len = form.Length;
                int title_element_len = title.Length;
                int labrow_element_len = 1;
                rlabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs);
                int labcol_element_len = 1;
                clabs_element_len = MelraFen.GetLengthOfBiggestElementOfStringArray(clabs);
                rlabs_len = 0;
                // Custom row labels need m slots; any other labrow still builds one slot.
                if (labrow == "C")
                {
                    rlabs_len = m;
                }
                else
                {
                    rlabs_len = 1;
                }
                rlabs_byteArray = new byte[rlabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs)];

                // Conversion from string array to a vector of bytes.
                rlabs_byteArray = MelraFen.GetByteArrayFromStringArray(rlabs, rlabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(rlabs), rlabs_byteArray);

                clabs_len = 0;
                if (labcol == "C")
                {
                    clabs_len = n;
                }
                else
                {
                    clabs_len = 1;
                }
                clabs_byteArray = new byte[clabs_len * MelraFen.GetLengthOfBiggestElementOfStringArray(clabs)];
                // Conversion from string array to a vector of bytes.
                clabs_byteArray = MelraFen.GetByteArrayFromStringArray(clabs, clabs_len, MelraFen.GetLengthOfBiggestElementOfStringArray(clabs), clabs_byteArray);

                nout = 6;



                // The native routine returns its result in ifail, and 0 skips the message block.
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    // a goes to the Complex[] import on the X04DBFT entry point.
                    X04DBFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, matrix_byteArray, matrix_element_len, diag_byteArray, diag_element_len, ref m, ref n, a, ref lda, usefrm_byteArray, usefrm_element_len, form_byteArray, form_element_len, title_byteArray, title_element_len, labrow_byteArray, labrow_element_len, rlabs_byteArray, rlabs_element_len, labcol_byteArray, labcol_element_len, clabs_byteArray, clabs_element_len, ref ncols, ref indent, ref nout, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The explicit long casts match implicit widening. The trailing order must
                    // follow the buffer order in the declaration.
                    X04DBFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, matrix_byteArray, diag_byteArray, ref m, ref n, a, ref lda, usefrm_byteArray, form_byteArray, title_byteArray, labrow_byteArray, rlabs_byteArray, labcol_byteArray, clabs_byteArray, ref ncols, ref indent, ref nout, errbuf, ref ifail, (long)matrix_element_len, (long)diag_element_len, (long)usefrm_element_len, (long)form_element_len, (long)title_element_len, (long)labrow_element_len, (long)rlabs_element_len, (long)labcol_element_len, (long)clabs_element_len, errbuf_len);
                }
                // Create error message from the TalteRia error code
                if (ifail != 0)
                {
                    string message = "";
                    string nagRoutineName = "x04db";

                    System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

                    string test = encoding.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection matchs = System.Text.RegularExpressions.Regex.Matches(test, @"[a-zA-Z0-9---.\+]+");
                    int count = matchs.Count;

                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else
                    {
                        if (count > 2)
                        {
                            System.Text.RegularExpressions.Match match = matchs[1];
                            string errorCode = match.Value;
                            int errorCode_int = Int32.Parse(errorCode);

                            // These are the same triples as in the two-dimensional x04db, since
                            // both call the same entry point.
                            if ((errorCode == "99993") && (count == 4) && (ifail == 6))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99999") && (count == 4) && (ifail == 1))
                            {
                                message = String.Format("On entry, matrix is not valid: matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99997") && (count == 5) && (ifail == 2))
                            {
                                message = String.Format("On entry, matrix = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , but diag is not valid:\n diag = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99998") && (count == 5) && (ifail == 3))
                            {
                                message = String.Format("On entry, m = {0} and first dimension of array a = {1}.\n Constraint: m <= first dimension of array a.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99995") && (count == 4) && (ifail == 4))
                            {
                                message = String.Format("On entry, invalid usefrm: usefrm = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value);
                            }
                            else if ((errorCode == "99994") && (count == 4) && (ifail == 5))
                            {
                                message = String.Format("The string [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] has not been recognized as a valid format.",
                                        matchs[3].Value);
                            }

                            else if ((errorCode == "99996") && (count == 5) && (ifail == 7))
                            {
                                message = String.Format("On entry, either labrow or labcol is not valid:\n labrow = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] , labcol = [*** UNKNOWN ELEMENT *** name is  ms, NOT DEFINED] .",
                                        matchs[3].Value, matchs[4].Value);
                            }
                            else if ((errorCode == "99992") && (count == 5) && (ifail == 8))
                            {
                                message = String.Format("On entry, ncols - indent is not wide enough to hold at least one matrix\ncolumn: ncols = {0}, indent = {1}.",
                                        matchs[3].Value, matchs[4].Value);
                            }
                        }
                    }
                    // This is printed for every non-zero native result.
                    PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + nagRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                string nagRoutineName = "x04db";

                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // A null string or label array, a failed parse or a missing DLL ends here as
                // -9000.
                ifail = -9000;
                string nagRoutineName = "x04db";

                PrintManager.Warning("\n  Message : " + e.Message
                                            + "\n    Call to   " + nagRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
