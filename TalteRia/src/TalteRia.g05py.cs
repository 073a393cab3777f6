namespace TalteRia
{
    public static partial class G05
    {
        /// <summary>
        /// Binding for the 32-bit library. The 64-bit binding moves the error buffer length after
        /// ifail as a long.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "G05PYFT")]
        static extern void G05PYFT32(
            ref int sorder,
            ref int n,
            [System.Runtime.InteropServices.In]  double[] d,
            ref double eps,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  int[] state,
            [System.Runtime.InteropServices.Out] double[,] c,
            ref int ldc,
            ref int lstate,
            byte[] errbuf,
            int errbuf_len,
            ref int ifail
            );
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PYFT")]
        static extern void G05PYFT64(
            ref int sorder,
            ref int n,
            [System.Runtime.InteropServices.In] double[] d,
            ref double eps,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] state,
            [System.Runtime.InteropServices.Out] double[,] c,
            ref int ldc,
            ref int lstate,
            byte[] errbuf,
            ref int ifail,
            long errbuf_len
            );

        /// <summary>G05PY generates a random correlation matrix with a given eigenvalue structure 
        /// or, equivalently, generates a random set of nonnegative numbers with a given total and with a given upper bound 
        /// (see Marsaglia and Olkin (1984)).
        /// {Supporting documentation}
        ///</summary>
        /// <param name="n">
        /// The order of the matrix.
        /// <br />
        /// Constraint:<br />
        /// On entry, n = {0}.<br />
        /// Constraint: n >= 1.
        ///</param>
        /// <param name="d">
        /// The specified eigenvalue structure or, equivalently, the set of upper bounds.
        /// <br />
        /// Constraint:<br />
        /// On entry, an eigenvalue is negative.<br />
        /// On entry, the eigenvalues do not sum to n.
        ///</param>
        /// <param name="eps">
        /// The accuracy parameter.
        /// <br />
        /// Constraint:<br />
        /// On entry, eps = {0}.<br />
        /// Constraint: eps >= n* machine precision value as defined by the routine x02aj .
        ///</param>
        /// <param name="g05state">Structure containing the state of the Random Number Generator</param>
        /// <param name="c">
        /// The first dimension must satisfy the constraint ldc >= n.<br />
        /// The C[j - 1, i - 1] contains the correlation between variables i and j, for i = 1, 2, ..., n; j = 1,2,...,n.
        ///  In addition, if eps > 0.0 on entry, and an error with ifail > 3 occurs, C(i,j) contains values for i,j = 1,2,...n.
        ///  <br />
        /// If eps = 0.0 on entry, the upper triangular part of the array C will contain its transpose on exit.
        ///</param>
        /// <param name="ifail">
        /// <br />
        /// Message<br />
        /// On entry, n = {0}.<br />
        /// Constraint: n >= 1.<br />
        /// On entry, an eigenvalue is negative.<br />
        /// On entry, the eigenvalues do not sum to n.<br />
        /// On entry, eps = {0}.<br />
        /// Constraint: eps >= n* machine precision value as defined by the routine x02aj .<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// The diagonals of the returned matrix are not unity, try increasing<br />
        /// the value of eps, or rerun the code using a different seed.<br />
        /// On entry, first dimension of array c = {0} and n = {1}.<br />
        /// Constraint: first dimension of array c >= n.<br />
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
        public static void g05py(int n, double[] d, double eps, G05.G05State g05state, double[,] c, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int[] state;
            int sorder, liwsav;
            double[,] output;
            int ldc;
            int i1, i2;

            try
            {
                errbuf = new byte[200];
                errbuf_len = 200;
                sorder = 1;
                state = g05state.state;
                // nstate is never used after this. Reading it makes an empty state array throw
                // before the native call.
                int nstate = state[0];
                liwsav = g05state.state.Length;
                // The leading dimension of c is always n, so the result is an n by n matrix in
                // column-major order.
                ldc = n;
                // These checks only guard the allocation of the scratch array. Values of n below 1
                // that pass here are rejected by the native routine with code 1.
                if (n < 0)
                    throw new SelteRia("Invalid dimension for array c" +
                    " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldc < 0)
                    throw new SelteRia("Invalid dimension for array c" +
                    " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // The scratch array is n by n and row-major, so it matches the native column-major
                // layout once transposed. It is allocated fresh, so nothing from c is passed in.
                output = new double[n, ldc];
		    ifail = 1;
		    if (System.IntPtr.Size == 4) {
			G05PYFT32(ref sorder, ref n, d, ref eps, state, output, ref ldc, ref liwsav, errbuf, errbuf_len, ref ifail);
			} else {
				G05PYFT64(ref sorder, ref n, d, ref eps, state, output, ref ldc, ref liwsav, errbuf, ref ifail, errbuf_len);
			}
                
                if (ifail != -1 && ifail != 0)
                {
                    string message = "";
                    string function_name = "g05py";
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
                                    string.Format("On entry, n = {0}.\n Constraint: n >= 1.", errbufNums[3].Value);
                                break;
                            case "2":
                                if (errbufNumsLength == 3 && ifail == 2) message =
                                    string.Format("On entry, an eigenvalue is negative.");
                                break;
                            case "22":
                                if (errbufNumsLength == 3 && ifail == 22) message =
                                    string.Format("On entry, the eigenvalues do not sum to n.");
                                break;
                            case "3":
                                if (errbufNumsLength == 4 && ifail == 3) message =
                                    string.Format("On entry, eps = {0}.\n Constraint: eps >= n* machine precision value as defined by the routine x02aj .", errbufNums[3].Value);
                                break;
                            case "4":
                                if (errbufNumsLength == 3 && ifail == 4) message =
                                    string.Format("On entry, state vector has been corrupted or not initialized.");
                                break;
                            case "5":
                                if (errbufNumsLength == 3 && ifail == 5) message =
                                    string.Format("The diagonals of the returned matrix are not unity, try increasing\nthe value of eps, or rerun the code using a different seed.");
                                break;
                            case "6":
                                if (errbufNumsLength == 5 && ifail == 6) message =
                                    string.Format("On entry, first dimension of array c = {0} and n = {1}.\n Constraint: first dimension of array c >= n.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "7":
                                if (errbufNumsLength == 3 && ifail == 7) message =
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
                // The size of c is checked only after the call. A c that is too small throws
                // -4000, and the native result is then discarded.
                if ((c.Length != 0) || (n != 1))
                {
                    if (c.GetLength(0) < ldc)
                        throw new SelteRia("Invalid dimension for array c" +
                        " : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (c.GetLength(1) < n)
                        throw new SelteRia("Invalid dimension for array c" +
                        " : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (ldc < 0)
                        throw new SelteRia("Invalid dimension for array c" +
                        " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    if (n < 0)
                        throw new SelteRia("Invalid dimension for array c" +
                        " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The copy back runs even when ifail is non-zero. In that case c receives whatever
                // the native routine left in the scratch array.
                if ((c.GetLength(0) > 0) && (c.GetLength(1) > 0))
                {
                    for (i1 = 0; i1 < ldc; i1++)
                        for (i2 = 0; i2 < n; i2++)
                            c[i1, i2] = output[i2, i1];
                }
            }
            catch (SelteRia e1)
            {
                ifail = e1.ErrorNumber;
                string function_name = "g05py";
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
                string function_name = "g05py";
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
