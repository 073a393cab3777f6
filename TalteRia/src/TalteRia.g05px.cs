namespace TalteRia
{
    public static partial class G05
    {
        /// <summary>
        /// Binding for the 32-bit library. Each string argument's length follows it as an int. The
        /// 64-bit binding collects all three lengths as longs after ifail.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "G05PXFT")]
        static extern void G05PXFT32(
            ref int sorder,
            byte[] side,
            int side_len,
            byte[] init,
            int init_len,
            ref int m,
            ref int n,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  int[] state,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  double[,] a,
            ref int lda,
            ref int lstate,
            byte[] errbuf,
            int errbuf_len,
            ref int ifail
            );
        /// <summary>
        /// 64-bit binding. The order of the trailing lengths (side, init, errbuf) must match the
        /// order in which the strings appear earlier in the argument list.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PXFT")]
        static extern void G05PXFT64(
            ref int sorder,
            byte[] side,
            byte[] init,
            ref int m,
            ref int n,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] state,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a,
            ref int lda,
            ref int lstate,
            byte[] errbuf,
            ref int ifail,
            long side_len,
            long init_len,
            long errbuf_len
            );

        /// <summary>G05PX generates a matrix with nearly orthogonal rows or columns (SVD Monte Carlo method).
        /// {Supporting documentation}
        ///</summary>
        /// <param name="side">
        /// Specifies which side of the main diagonal the rows of the matrix may lie.
        /// <br />
        /// Constraint:<br />
        /// On entry, side is not valid: side = '{0}'.
        ///</param>
        /// <param name="init">
        /// Specifies whether the matrix is to be initialized or if a new case is to be generated using previously computed information.
        /// <br />
        /// Constraint:<br />
        /// On entry, init is not valid: init = '{0}'.
        ///</param>
        /// <param name="m">
        /// The first dimension of the array a.
        /// <br />
        /// If side = 'L', the number of rows of the matrix,<br />
        /// or<br />
        /// if side = 'R', the number of columns of the matrix.<br />
        /// Constraint:<br />
        /// On entry, side = {0}, m = {1}.<br />
        /// Constraint: if side = L, m > 1;<br />
        /// otherwise m >= 1.<br />
        /// Constraint:<br />
        /// On entry, side = {0}, m = {1}.<br />
        /// Constraint: if side = L, m > 1;<br />
        /// otherwise m >= 1.
        ///</param>
        /// <param name="n">
        /// The second dimension of the array a.
        /// <br />
        /// If side = 'L', the number of columns of the matrix,<br />
        /// or<br />
        /// if side = 'R', the number of rows of the matrix.<br />
        /// Constraint:<br />
        /// On entry, side = {0}, n = {1}.<br />
        /// Constraint: if side = R, n > 1;<br />
        /// otherwise n >= 1.<br />
        /// Constraint:<br />
        /// On entry, side = {0}, n = {1}.<br />
        /// Constraint: if side = R, n > 1;<br />
        /// otherwise n >= 1.
        ///</param>
        /// <param name="g05state">Structure containing the state of the Random Number Generator</param>
        /// <param name="a">
        /// .<br />
        /// a[i, j] contains element[i, j] of the matrix, for i = 0, 1, ..., m - 1 and j = 0, 1, ..., n - 1.
        ///</param>
        /// <param name="ifail">
        /// <br />
        /// Message<br />
        /// On entry, side is not valid: side = '{0}'.<br />
        /// On entry, init is not valid: init = '{0}'.<br />
        /// On entry, side = {0}, m = {1}.<br />
        /// Constraint: if side = L, m > 1;<br />
        /// otherwise m >= 1.<br />
        /// On entry, side = {0}, m = {1}.<br />
        /// Constraint: if side = L, m > 1;<br />
        /// otherwise m >= 1.<br />
        /// On entry, side = {0}, n = {1}.<br />
        /// Constraint: if side = R, n > 1;<br />
        /// otherwise n >= 1.<br />
        /// On entry, side = {0}, n = {1}.<br />
        /// Constraint: if side = R, n > 1;<br />
        /// otherwise n >= 1.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// On entry, first dimension of array a = {0} and m = {1}.<br />
        /// Constraint: first dimension of array a >= m.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// Dynamic memory allocation failed.<br />
        /// <hr></hr>
        /// <br />
        /// <hr></hr>
        /// <br />
        /// Message<br />
        /// <br />
        /// Message : {0}<br />
        /// <br />
        /// Call to    {2}    returned with ifail {1}
        ///</param>
        public static void g05px(string side, string init, int m, int n, G05.G05State g05state, double[,] a, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int[] state;
            byte[] side_array;
            byte[] init_array;
            int lda, liwsav;
            int sorder;
            double[,] a_copy;
            int i1, i2;

            try
            {
                errbuf = new byte[200];
                errbuf_len = 200;
                // Only the first character is passed on, in upper case. An empty string becomes a
                // single space, so the native routine gets a 1-byte argument and reports code 1 or
                // 2 instead of the wrapper failing.
                if (side.Length == 0) side = " "; else side = side.Substring(0, 1).ToUpper();
                if (init.Length == 0) init = " "; else init = init.Substring(0, 1).ToUpper();
                // sorder 1 is passed to every native routine in these wrappers.
                sorder = 1;
                state = g05state.state;
                // nstate is never used after this. Reading it makes an empty state array throw
                // here, before the native call.
                int nstate = state[0];
                side_array = new byte[1];
                side_array = TalteRia.MelraFen.GetByteArrayFromString(side, 1, side_array);
                init_array = new byte[1];
                init_array = TalteRia.MelraFen.GetByteArrayFromString(init, 1, init_array);
                // The native routine receives the full length of the state array as its declared
                // size.
                liwsav = g05state.state.Length;
                // The leading dimension is always m, so the caller's array must be at least m by
                // n. Extra rows and columns are neither passed in nor written back.
                lda = m;
                int side_len = 1;
                int init_len = 1;
                // The shape checks are skipped only when a is empty and n == 1. In every other
                // case a short or negative dimension throws SelteRia -4000 before the native
                // call.
                if ((a.Length != 0) || (n != 1))
                {
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (a.GetLength(1) < n)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    if (n < 0)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The scratch array is laid out n by m so that its row-major memory matches the
                // native routine's column-major m by n matrix. Element (i, j) of the matrix lands
                // at a_copy[j, i].
                a_copy = new double[n, lda];
                // The caller's values are copied in because the native routine reads a as well as
                // writing it (see init). If a has a zero dimension, the copy is skipped and the
                // scratch array stays zero.
                if ((a.GetLength(0) > 0) && (a.GetLength(1) > 0))
                {
                    for (i1 = 0; i1 < lda; i1++)
                        for (i2 = 0; i2 < n; i2++)
                            a_copy[i2, i1] = a[i1, i2];
                }
		    ifail = 1;
		    if (System.IntPtr.Size == 4) {
			G05PXFT32(ref sorder, side_array, side_len, init_array, init_len, ref m, ref n, state, a_copy, ref lda, ref liwsav, errbuf, errbuf_len, ref ifail);
			} else {
				G05PXFT64(ref sorder, side_array, init_array, ref m, ref n, state, a_copy, ref lda, ref liwsav, errbuf, ref ifail, side_len, init_len, errbuf_len);
			}
                
                if (ifail != -1 && ifail != 0)
                {
                    string message = "";
                    string function_name = "g05px";
                    System.Text.ASCIIEncoding errbufEncoding = new System.Text.ASCIIEncoding();
                    string errbufString = errbufEncoding.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection errbufNums = System.Text.RegularExpressions.Regex.Matches(errbufString, "[a-zA-Z0-9---.\\+]+");
                    int errbufNumsLength = errbufNums.Count;
                    if (ifail == -399)
                        message = string.Format("Licence Key not found :\n " +
                        "The installation creates a 'Request or install license key' menu item \n " +
                        "under NAG|TalteRia for .NET in the program files menu.\n " +
                        "The TalteRia for .NET requires you to get the licence before you start using it.\n " +
                        "Select the 'Request or install license key' menu item and follow the instructions to " +
                        "request a licence key.\n");
                    else if (errbufNumsLength > 2)
                    {
                        string switchnum = errbufNums[1].Value;
                        int.Parse(switchnum);
                        switch (switchnum)
                        {
                            case "1":
                                if (errbufNumsLength == 4 && ifail == 1) message =
                                    string.Format("On entry, side is not valid: side = '{0}'.", errbufNums[3].Value);
                                break;
                            case "2":
                                if (errbufNumsLength == 4 && ifail == 2) message =
                                    string.Format("On entry, init is not valid: init = '{0}'.", errbufNums[3].Value);
                                break;
                            case "3":
                                if (errbufNumsLength == 5 && ifail == 3) message =
                                    string.Format("On entry, side = {0}, m = {1}.\n Constraint: if side = L, m > 1;\notherwise m >= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "31":
                                if (errbufNumsLength == 5 && ifail == 31) message =
                                    string.Format("On entry, side = {0}, m = {1}.\n Constraint: if side = L, m > 1;\notherwise m >= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "4":
                                if (errbufNumsLength == 5 && ifail == 4) message =
                                    string.Format("On entry, side = {0}, n = {1}.\n Constraint: if side = R, n > 1;\notherwise n >= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "41":
                                if (errbufNumsLength == 5 && ifail == 41) message =
                                    string.Format("On entry, side = {0}, n = {1}.\n Constraint: if side = R, n > 1;\notherwise n >= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "5":
                                if (errbufNumsLength == 3 && ifail == 5) message =
                                    string.Format("On entry, state vector has been corrupted or not initialized.");
                                break;
                            case "7":
                                if (errbufNumsLength == 5 && ifail == 7) message =
                                    string.Format("On entry, first dimension of array a = {0} and m = {1}.\n Constraint: first dimension of array a >= m.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "8":
                                if (errbufNumsLength == 3 && ifail == 8) message =
                                    string.Format("On entry, state vector has been corrupted or not initialized.");
                                break;
                            case "-999":
                                if (errbufNumsLength == 3 && ifail == -999) message =
                                    string.Format("Dynamic memory allocation failed.");
                                break;
                        }
                    }

                    g05state.Warning("\n" +
                    "  Message \n" +
                    message +
                    "\n" +
                    "    Call to    " + function_name + " returned with ifail = " + ifail +
                    "\n"
                    );
                }
                // The same shape checks run again after the call, so that the copy back below
                // stays inside the caller's array.
                if ((a.Length != 0) || (n != 1))
                {
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (a.GetLength(1) < n)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    if (n < 0)
                        throw new SelteRia("Invalid dimension for array a" +
                        " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The transposition is undone so that a[i, j] again holds matrix element (i, j).
                // This runs even after a native error code, so a is overwritten in that case too.
                if ((a.GetLength(0) > 0) && (a.GetLength(1) > 0))
                {
                    for (i1 = 0; i1 < lda; i1++)
                        for (i2 = 0; i2 < n; i2++)
                            a[i1, i2] = a_copy[i2, i1];
                }
            }
            catch (SelteRia e1)
            {
                ifail = e1.ErrorNumber;
                string function_name = "g05px";
                g05state.Warning("\n" +
                    "  Message : " + e1.Message +
                    "\n" +
                    "   Call to   " + function_name +
                    " returned with ifail " +
                    ifail +
                    "\n"
                   );
            }
            catch (System.Exception e)
            {
                ifail = -9000;
                string function_name = "g05px";
                g05state.Warning("\n" +
                "  Message : " + e.Message +
                "\n" +
                "    Call to   " + function_name +
                " returned with ifail -9000, execution failed. "
               );
            }
        }
    }
}
