namespace TalteRia
{
    public static partial class G05
    {
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "G05PZFT")]
        static extern void G05PZFT32(
            ref int sorder,
            ref int mode,
            ref int nrow,
            ref int ncol,
            [System.Runtime.InteropServices.In]  int[] totr,
            [System.Runtime.InteropServices.In]  int[] totc,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  double[] r,
            ref int lr,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  int[] state,
            [System.Runtime.InteropServices.Out] int[,] x,
            ref int ldx,
            ref int lstate,
            byte[] errbuf,
            int errbuf_len,
            ref int ifail
            );
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PZFT")]
        static extern void G05PZFT64(
            ref int sorder,
            ref int mode,
            ref int nrow,
            ref int ncol,
            [System.Runtime.InteropServices.In]  int[] totr,
            [System.Runtime.InteropServices.In]  int[] totc,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  double[] r,
            ref int lr,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  int[] state,
            [System.Runtime.InteropServices.Out] int[,] x,
            ref int ldx,
            ref int lstate,
            byte[] errbuf,
            ref int ifail,
            long errbuf_len
            );

        /// <summary>G05PZ generates an r* c integer table with fixed margins using a sequential algorithm.
        /// {Supporting documentation}
        ///</summary>
        /// <param name="mode">
        /// Indicates whether g05pz is being called to initialize the arrays r and state or to generate an r* c integer table with fixed margins.
        /// <br />
        ///  = 0<br />
        /// Only initialization is performed.<br />
        ///  = 1<br />
        /// Generation only, assuming prior initialization.<br />
        ///  = 2<br />
        /// Initialization and generation.<br />
        /// Constraint: mode = 0 , 1 , 2.
        ///</param>
        /// <param name="nrow">
        /// Must be set to the number of rows, r, of the time.<br />
        /// Constraint:<br />
        /// On entry, nrow = {0}.<br />
        /// Constraint: nrow >= 2.
        ///</param>
        /// <param name="ncol">
        /// Must be set to the number of columns, c, of the table.<br />
        /// Constraint:<br />
        /// On entry, ncol = {0}.<br />
        /// Constraint: ncol >= 2.
        ///</param>
        /// <param name="totr">
        /// Totr should be set to the array of row totals, with totr[i–1] containing the ith row total.<br />
        /// Constraint:<br />
        /// On entry, at least one element of totr is negative or totr sums to zero.<br />
        /// On entry, at least one element of totr is negative or totr sums to zero.<br />
        /// On entry, totc has at least one negative element.<br />
        /// On entry, the arrays totr and totc do not sum to the same total:<br />
        /// totr array total is {0}, totc array total is
        /// <br />
        /// {1}.<br />
        /// nrow or ncol is not the same as when r was set up in a previous call.<br />
        ///  Previous value of nrow = {0} and<br />
        ///  nrow = {1}.<br />
        ///  Previous value of ncol = {2} and<br />
        ///  ncol = {3}.<br />
        /// On entry, dimension of array r is not large enough, dimension of array r = {0}:<br />
        /// minimum length required = {1}.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// On entry, first dimension of array x = {0} and nrow = {1}.<br />
        /// Constraint: first dimension of array x >= nrow.<br />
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
        /// <param name="totc">
        /// Totc should be set to the array of column totals, with totc[i–1] containing the ith column total.
        ///</param>
        /// <param name="r">
        /// Must contain the values returned in a previous call to g05pz or g05ky, where the user has not changed the values of r.<br />
        /// Constraint:<br />
        /// On entry, state vector has been corrupted or not initialized.
        ///</param>
        /// <param name="g05state">Structure containing the state of the Random Number Generator</param>
        /// <param name="x">
        /// is set to a realization of an r* c , random integer table with element[i, j] given by x[j - 1, i - 1].
        ///</param>
        /// <param name="ifail">
        /// <br />
        /// Message<br />
        /// On entry, mode = {0}.<br />
        /// Constraint: mode = 0 , 1 , 2.<br />
        /// On entry, nrow = {0}.<br />
        /// Constraint: nrow >= 2.<br />
        /// On entry, ncol = {0}.<br />
        /// Constraint: ncol >= 2.<br />
        /// On entry, at least one element of totr is negative or totr sums to zero.<br />
        /// On entry, at least one element of totr is negative or totr sums to zero.<br />
        /// On entry, totc has at least one negative element.<br />
        /// On entry, the arrays totr and totc do not sum to the same total:<br />
        /// totr array total is {0}, totc array total is
        /// <br />
        /// {1}.<br />
        /// nrow or ncol is not the same as when r was set up in a previous call.<br />
        ///  Previous value of nrow = {0} and<br />
        ///  nrow = {1}.<br />
        ///  Previous value of ncol = {2} and<br />
        ///  ncol = {3}.<br />
        /// On entry, dimension of array r is not large enough, dimension of array r = {0}:<br />
        /// minimum length required = {1}.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// On entry, first dimension of array x = {0} and nrow = {1}.<br />
        /// Constraint: first dimension of array x >= nrow.<br />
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
        public static void g05pz(int mode, int nrow, int ncol, int[] totr, int[] totc, double[] r, G05.G05State g05state, int[,] x, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int[] state;
            int sorder, liwsav;
            int[,] output;
            int ldx, lr;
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
                // The declared length of r is the caller's actual array length. If it is too short
                // for this nrow and ncol, the native routine reports code 7 instead of overrunning
                // the array.
                lr = r.GetLength(0);
                liwsav = g05state.state.Length;
                // The leading dimension of x is always nrow, so the table is nrow by ncol in
                // column-major order.
                ldx = nrow;
                // These checks only guard the allocation of the scratch array. Counts below 2 are
                // left for the native routine to report as codes 2 and 3.
                if (ncol < 0)
                    throw new SelteRia("Invalid dimension for array x" +
                    " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldx < 0)
                    throw new SelteRia("Invalid dimension for array x" +
                    " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // The scratch array is ncol by nrow and row-major. Table cell (i, j) ends up at
                // output[j, i]. For example, with nrow 3 and ncol 2, row 2 of column 1 is
                // output[1, 2].
                output = new int[ncol, ldx];
		    ifail = 1;
		    if (System.IntPtr.Size == 4) {
			G05PZFT32(ref sorder, ref mode, ref nrow, ref ncol, totr, totc, r, ref lr, state, output, ref ldx, ref liwsav, errbuf, errbuf_len, ref ifail);
			} else {
				G05PZFT64(ref sorder, ref mode, ref nrow, ref ncol, totr, totc, r, ref lr, state, output, ref ldx, ref liwsav, errbuf, ref ifail, errbuf_len);
			}
                
                if (ifail != -1 && ifail != 0)
                {
                    string message = "";
                    string function_name = "g05pz";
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
                                    string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2.", errbufNums[3].Value);
                                break;
                            case "2":
                                if (errbufNumsLength == 4 && ifail == 2) message =
                                    string.Format("On entry, nrow = {0}.\n Constraint: nrow >= 2.", errbufNums[3].Value);
                                break;
                            case "3":
                                if (errbufNumsLength == 4 && ifail == 3) message =
                                    string.Format("On entry, ncol = {0}.\n Constraint: ncol >= 2.", errbufNums[3].Value);
                                break;
                            case "4":
                                if (errbufNumsLength == 3 && ifail == 4) message =
                                    string.Format("On entry, at least one element of totr is negative or totr sums to zero.");
                                break;
                            case "24":
                                if (errbufNumsLength == 3 && ifail == 24) message =
                                    string.Format("On entry, at least one element of totr is negative or totr sums to zero.");
                                break;
                            case "5":
                                if (errbufNumsLength == 3 && ifail == 5) message =
                                    string.Format("On entry, totc has at least one negative element.");
                                break;
                            case "25":
                                if (errbufNumsLength == 5 && ifail == 25) message =
                                    string.Format("On entry, the arrays totr and totc do not sum to the same total:\n totr array total is {0}, totc array total is\n{1}.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "6":
                                if (errbufNumsLength == 7 && ifail == 6) message =
                                    string.Format("nrow or ncol is not the same as when r was set up in a previous call.\n Previous value of nrow = {0} and\n nrow = {1}.\n Previous value of ncol = {2} and\n ncol = {3}.", errbufNums[3].Value, errbufNums[4].Value, errbufNums[5].Value, errbufNums[6].Value);
                                break;
                            case "7":
                                if (errbufNumsLength == 5 && ifail == 7) message =
                                    string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "8":
                                if (errbufNumsLength == 3 && ifail == 8) message =
                                    string.Format("On entry, state vector has been corrupted or not initialized.");
                                break;
                            case "10":
                                if (errbufNumsLength == 5 && ifail == 10) message =
                                    string.Format("On entry, first dimension of array x = {0} and nrow = {1}.\n Constraint: first dimension of array x >= nrow.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "13":
                                if (errbufNumsLength == 3 && ifail == 13) message =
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
                // The shape of x is checked only after the call. An undersized x throws -4000 and
                // discards the generated table, but r and state have still been advanced.
                if ((x.Length != 0) || (ncol != 1))
                {
                    if (x.GetLength(0) < ldx)
                        throw new SelteRia("Invalid dimension for array x" +
                        " : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (x.GetLength(1) < ncol)
                        throw new SelteRia("Invalid dimension for array x" +
                        " : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    if (ldx < 0)
                        throw new SelteRia("Invalid dimension for array x" +
                        " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    if (ncol < 0)
                        throw new SelteRia("Invalid dimension for array x" +
                        " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The table is copied back as x[i, j] = cell (i, j), even after a native error
                // code.
                if ((x.GetLength(0) > 0) && (x.GetLength(1) > 0))
                {
                    for (i1 = 0; i1 < ldx; i1++)
                        for (i2 = 0; i2 < ncol; i2++)
                            x[i1, i2] = output[i2, i1];
                }
            }
            catch (SelteRia e1)
            {
                ifail = e1.ErrorNumber;
                string function_name = "g05pz";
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
                string function_name = "g05pz";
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
