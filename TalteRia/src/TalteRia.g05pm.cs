namespace TalteRia
{
    public static partial class G05
    {
        /// <summary>
        /// Binding for the 32-bit native library. Here the error buffer length follows the buffer
        /// as an int, just before ifail; the 64-bit binding takes it as a long after ifail, so the
        /// two signatures must not be swapped.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "G05PMFT")]
        static extern void G05PMFT32(
            ref int mode,
            ref int n,
            ref int itype,
            ref int p,
            [System.Runtime.InteropServices.In]  double[] param,
            [System.Runtime.InteropServices.In]  double[] init,
            ref double var,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  double[] r,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out]  int[] state,
            [System.Runtime.InteropServices.In]  double[] e,
            ref int en,
            [System.Runtime.InteropServices.Out]  double[] x,
            ref int lparam,
            ref int linit,
            ref int lr,
            ref int lstate,
            byte[] errbuf,
            int errbuf_len,
            ref int ifail
            );
        /// <summary>
        /// Binding for the 64-bit native library. The hidden string length moves to the end as a
        /// long, after ifail. The wrapper picks this binding only when IntPtr.Size is not 4.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "G05PMFT")]
        static extern void G05PMFT64(
            ref int mode,
            ref int n,
            ref int itype,
            ref int p,
            [System.Runtime.InteropServices.In] double[] param,
            [System.Runtime.InteropServices.In] double[] init,
            ref double var,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] r,
            [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] state,
            [System.Runtime.InteropServices.In] double[] e,
            ref int en,
            [System.Runtime.InteropServices.Out] double[] x,
            ref int lparam,
            ref int linit,
            ref int lr,
            ref int lstate,
            byte[] errbuf,
            ref int ifail,
            long errbuf_len
            );

        /// <summary>G05PM generates a single realization of a sample of size n from the Holt–Winters,
        /// including smoothing coefficients, method. 
        /// This may be Additive, Additive Damped, Multiplicative or Multiplicative Damped. 
        /// This process may be generated using the first-order, second-order, or third-order equation.
        /// {Supporting documentation}
        ///</summary>
        /// <param name="mode">
        /// Indicates if g05pm is being called to initialize the state vector or to generate a realization of the Holt–Winters process.<br />
        ///  = 0<br />
        /// Only initialization is performed, using the seed provided in the arrayinit.<br />
        ///  = 1<br />
        /// Generation only, assuming prior initialization.<br />
        ///  = 2<br />
        /// Initialization and generation.<br />
        /// Constraint: mode = 0 , 1 , 2.
        ///</param>
        /// <param name="n">
        /// The number of data points.<br />
        /// Constraint: n >= 0.
        ///</param>
        /// <param name="itype">
        /// The process to be generated:<br />
        ///  = 1<br />
        ///  First-order, additive.<br />
        ///  = 2<br />
        ///  First-order, additive with individual damping.<br />
        ///  = 3<br />
        ///  Second-order, multiplicative.<br />
        ///  = 4<br />
        ///  Third-order, additive.<br />
        ///  = 5<br />
        ///  Third-order, multiplicative.
        ///  <br />
        /// Constraint: itype = 1 , 2 , 3 , 4 , 5.
        ///</param>
        /// <param name="p">
        /// When itype = 4 ( p > 1 ), or 5 ( p > 1 ), the periodicity of data.
        /// Otherwise p is not referenced.
        ///  <br />
        /// Constraint: if itype = 4 , 5, p >= 2.
        ///</param>
        /// <param name="param">
        /// The vector of Holt–Winters parameters, arranged depending upon the value of itype:<br />
        /// If itype = 1 ( First-order, additive ):<br />
        ///  param[0]<br />
        ///  Value for α ( level ).<br />
        ///  param[1]<br />
        ///  Value for γ ( trend ).<br />
        /// If itype = 2 ( First-order, additive with individual damping ):<br />
        ///  param[0]<br />
        ///  Value for α ( level ).<br />
        ///  param[1]<br />
        ///  Value for γ ( trend ).<br />
        ///  param[2]<br />
        ///  Individual damping factor β .<br />
        /// If itype = 3 ( Second-order, multiplicative ):<br />
        ///  param[0]<br />
        ///  Value for α .<br />
        ///  param[1]<br />
        ///  Value for γ .<br />
        /// If itype = 4 (p>1 ) ( Third-order, additive ):<br />
        ///  param[0]<br />
        ///  Value for α .<br />
        ///  param[1]<br />
        ///  Value for γ .<br />
        /// If itype = 5 ( Third-order, multiplicative ):<br />
        ///  param[0]<br />
        ///  Value for α .<br />
        ///  param[1]<br />
        ///  Value for γ .<br />
        ///<br />
        /// Constraint:<br />
        /// On entry, param[{0}] = {1}.<br />
        ///  Constraint: 0 <= param[i] <= 1.<br />
        /// Constraint:<br />
        /// On entry, param[{0}] = {1}.<br />
        ///  Constraint: if itype = 2, 0 < param[i] <= 1.<br />
        /// Constraint:<br />
        /// On entry, param[{0}] = {1}.<br />
        ///  Constraint: param[i] >= 0.
        ///</param>
        /// <param name="init">
        /// If mode = 0 or 2, the array is used to initialize the random seeds.
        /// <br />
        /// If mode = 2, init is also used for initial values in the recursion depending upon the value of itype:<br />
        /// If itype = 1 ( First-order, additive ), i.e.,<br />
        ///  init[0]<br />
        ///  L0 , the initial value for the level.<br />
        ///  init[1]<br />
        ///  b0 , the initial value for the trend.<br />
        /// If itype = 2 ( First-order, additive with individual damping ), i.e.,<br />
        ///  init[0]<br />
        ///  L0 , the initial value for the level.<br />
        ///  init[1]<br />
        ///  b0 , the initial value for the trend.<br />
        /// If itype = 3 ( Second-order, multiplicative ), i.e.,<br />
        ///  init[0]<br />
        ///  L0 , the initial value for the level.<br />
        ///  init[1]<br />
        ///  b0 , the initial value for the trend.<br />
        /// If itype = 4 (p>1 ) ( Third-order, additive ), i.e.,<br />
        ///  init[0]<br />
        ///  L0 , the initial value for the level.<br />
        ///  init[1]<br />
        ///  b0 , the initial value for the trend.<br />
        ///  init[2] , …init[p+1]<br />
        ///  The initial seasonality values.<br />
        /// If itype = 5 ( Third-order, multiplicative ), i.e.,<br />
        ///  init[0]<br />
        ///  L0 , the initial value for the level.<br />
        ///  init[1]<br />
        ///  b0 , the initial value for the trend.<br />
        ///  init[2] , …init[p+1]<br />
        ///  The initial seasonality values.
        ///</param>
        /// <param name="var">
        /// The variance for the normal distribution.<br />
        /// Constraint: var >= 0.0.
        ///  <br />
        /// Suggested value: 0.0.
        ///</param>
        /// <param name="r">
        /// Must contain the values returned in a previous call to g05pm or g05ky or g05kf, where the user has not changed the values of r.<br />
        /// Constraint:<br />
        /// On entry, some of the elements of the array r have been corrupted or<br />
        /// have not been initialized.
        ///</param>
        /// <param name="g05state">Structure containing the state of the Random Number Generator</param>
        /// <param name="e">
        /// The seed used for the random number generator; which will be used to initialize the state if mode = 0 or mode = 12.
        ///  See also the description of r.
        /// <br />
        /// If en = 0 and var = 0.0, a default value for g05state is used, or if var > 0.0, then the system clock will be used to initialise g05state.
        ///  In either case, x and the elements of the array state will be the same as those from the previous call.
        ///  <br />
        /// Suggested value: either 0.0 or 1.0.
        ///</param>
        /// <param name="en">
        /// Specifies how g05state has been initialized.<br />
        /// ≤ 0<br />
        /// Initialized using the value in e).<br />
        /// > 0<br />
        /// Specifies the number of integer elements in the array e, containing the seed and other information, from a previous call to the_seed_routine G05GBF, or G05GCF.
        ///</param>
        /// <param name="x">
        /// Contains the random sample drawn from a Holt–Winters process with element i given by x[i - 1].
        ///</param>
        /// <param name="ifail">
        /// <br />
        /// Message<br />
        /// On entry, mode = {0}.<br />
        /// Constraint: mode = 0 , 1 , 2.<br />
        /// On entry, n = {0}.<br />
        /// Constraint: n >= 0.<br />
        /// On entry, itype = {0}.<br />
        /// Constraint: itype = 1 , 2 , 3 , 4 , 5.<br />
        /// On entry, p = {0}.<br />
        /// Constraint: if itype = 4 , 5, p >= 2.<br />
        /// On entry, param[{0}] = {1}.<br />
        /// Constraint: 0 <= param[i] <= 1.<br />
        /// On entry, some of the elements of the array r have been corrupted or<br />
        /// have not been initialized.<br />
        /// On entry, state vector has been corrupted or not initialized.<br />
        /// Model unsuitable for multiplicative Holt–Winter, try a different set of<br />
        /// parameters.<br />
        /// On entry, param[{0}] = {1}.<br />
        /// Constraint: if itype = 2, 0 < param[i] <= 1.<br />
        /// On entry, param[{0}] = {1}.<br />
        /// Constraint: param[i] >= 0.<br />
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
        public static void g05pm(int mode, int n, int itype, int p, double[] param, double[] init, double var, double[] r, G05.G05State g05state, double[] e, int en, double[] x, out int ifail)
        {
            // ifail is an out parameter, so it has to be set on every path, including those that
            // leave through the catch blocks.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int[] state;
            // lparam, linit and lr get initial values before the try block, and lstate does not,
            // because only the first three feed the calls below as separately computed lengths.
            int lparam = 0, linit = 0, lr = 0, lstate;
            int nstate;

            try
            {
                // The native routine writes its diagnostic text into this fixed 200-byte buffer.
                // The text is later parsed into tokens to fill in the message templates.
                errbuf = new byte[200];
                errbuf_len = 200;
                // state is the same array the G05State object holds, not a copy. The native call
                // advances the generator inside the caller's G05State object.
                state = g05state.state;
                lparam = 0;
                // The declared length of param follows itype. Types 4 and 5 give 4, type 3 gives
                // 3, and every other value, including invalid ones, gives 1. The native side does
                // the range check on itype itself.
                if (itype == 4 || itype == 5)
                    lparam = 4;
                else
                {
                    if ( itype == 3 )
                        lparam = 3;
                    else
                        lparam = 1;
                }

                // The declared length of init follows itype and p. For example, itype 4 with p =
                // 12 gives 2 + 12 = 14 (level, trend, and 12 seasonal values). Types 2 and 3 give
                // 2, and anything else gives 1.
                linit = 0;
                if (itype == 4 || itype == 5)
                    linit = 2 + p;
                else
                {
                    if( itype == 2 || itype == 3)
                        linit = 2;
                    else
                        linit = 1;
                }

                // The declared length of r is 13, plus p for the seasonal types. For example,
                // itype 5 with p = 4 gives 17.
                lr = 0;
                if ( itype == 4 || itype == 5)
                    lr = 13 + p;
                else
                    lr = 13;
            
                // nstate is read only when en > 0 or var > 0.0 and is used nowhere after that. The
                // read still throws IndexOutOfRangeException on an empty state array, which the
                // general catch turns into ifail -9000.
                if (en > 0) nstate = state[0];
                else if (var > 0.0) nstate = state[0];

                // The native routine receives the full length of the caller's state array as its
                // declared size.
                lstate = state.GetLength(0);
                // ifail goes in as 1 before the call. Its value on entry is passed to the native
                // routine by reference.
                ifail = 1;
		    // A 4-byte IntPtr means a 32-bit process, so the 32-bit library is loaded. Each
		    // library has its own argument order.
		    if (System.IntPtr.Size == 4) {
			G05PMFT32(ref mode, ref n, ref itype, ref p, param, init, ref var, r, state, e, ref en, x, ref lparam, ref linit, ref lr, ref lstate, errbuf, errbuf_len, ref ifail);
			} else {
				G05PMFT64(ref mode, ref n, ref itype, ref p, param, init, ref var, r, state, e, ref en, x, ref lparam, ref linit, ref lr, ref lstate, errbuf, ref ifail, errbuf_len);
			}
                
                // Both 0 and -1 count as success here. Every other code produces a warning, but
                // the method does not throw.
                if (ifail != -1 && ifail != 0)
                {
                    string message = "";
                    string function_name = "g05pm";
                    System.Text.ASCIIEncoding errbufEncoding = new System.Text.ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, including any trailing zero bytes.
                    // Only the regex tokens matter after this point.
                    string errbufString = errbufEncoding.GetString(errbuf);
                    // The tokens are runs of letters, digits, '-', '.' and '+'. Token 1 holds the
                    // error number as text, and tokens 3 onward hold the values put into the
                    // message. The guards in the switch below test the token count that each code
                    // needs.
                    System.Text.RegularExpressions.MatchCollection errbufNums = System.Text.RegularExpressions.Regex.Matches(errbufString, "[a-zA-Z0-9---.\\+]+");
                    int errbufNumsLength = errbufNums.Count;
                    // -399 is handled before any parsing, so the license message does not depend
                    // on what is in the buffer.
                    if (ifail == -399)
                        message = string.Format("Licence Key not found :\n " +
                        "The installation creates a 'Request or install license key' menu item \n " +
                        "under NAG|TalteRia for .NET in the program files menu.\n " +
                        "The TalteRia for .NET requires you to get the licence before you start using it.\n " +
                        "Select the 'Request or install license key' menu item and follow the instructions to " +
                        "request a licence key.\n");
                    else if (errbufNumsLength > 2)
                    {
                        // The error number comes from the buffer text, not from ifail. Each case
                        // then also requires ifail to equal that same number, so a mismatch leaves
                        // the message empty.
                        string switchnum = errbufNums[1].Value;
                        // If token 1 is not an integer, int.Parse throws FormatException. The
                        // general catch then reports ifail -9000 instead of the native code.
                        int.Parse(switchnum);
                        switch (switchnum)
                        {
                            case "1":
                                if (errbufNumsLength == 4 && ifail == 1) message =
                                    string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2.", errbufNums[3].Value);
                                break;
                            case "2":
                                if (errbufNumsLength == 4 && ifail == 2) message =
                                    string.Format("On entry, n = {0}.\n Constraint: n >= 0.", errbufNums[3].Value);
                                break;
                            case "3":
                                if (errbufNumsLength == 4 && ifail == 3) message =
                                    string.Format("On entry, itype = {0}.\n Constraint: itype = 1 , 2 , 3 , 4 , 5.", errbufNums[3].Value);
                                break;
                            case "4":
                                if (errbufNumsLength == 4 && ifail == 4) message =
                                    string.Format("On entry, p = {0}.\n Constraint: if itype = 4 , 5, p >= 2.", errbufNums[3].Value);
                                break;
                            case "5":
                                if (errbufNumsLength == 5 && ifail == 5) message =
                                    string.Format("On entry, param[{0}] = {1}.\n Constraint: 0 <= param[i] <= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            // Codes 6, 7, 10 and 11 have no case here, so they print the warning
                            // header with an empty message.
                            case "8":
                                if (errbufNumsLength == 3 && ifail == 8) message =
                                    string.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
                                break;
                            case "9":
                                if (errbufNumsLength == 3 && ifail == 9) message =
                                    string.Format("On entry, state vector has been corrupted or not initialized.");
                                break;
                            case "12":
                                if (errbufNumsLength == 3 && ifail == 12) message =
                                    string.Format("Model unsuitable for multiplicative Holt–Winter, try a different set of\nparameters.");
                                break;
                            case "52":
                                if (errbufNumsLength == 5 && ifail == 52) message =
                                    string.Format("On entry, param[{0}] = {1}.\n Constraint: if itype = 2, 0 < param[i] <= 1.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "53":
                                if (errbufNumsLength == 5 && ifail == 53) message =
                                    string.Format("On entry, param[{0}] = {1}.\n Constraint: param[i] >= 0.", errbufNums[3].Value, errbufNums[4].Value);
                                break;
                            case "-999":
                                if (errbufNumsLength == 3 && ifail == -999) message =
                                    string.Format("Dynamic memory allocation failed.");
                                break;
                        }
                    }

                    // Warnings from this method go through PrintManager. The other three wrappers
                    // report through the warning method on their G05State object.
                    PrintManager.Warning("\n" +
                    "  Message \n" +
                    message +
                    "\n" +
                    "    Call to    " + function_name + " returned with ifail = " + ifail +
                    "\n"
                    );
                }
            }
            catch (SelteRia e1)
            {
                // A SelteRia carries its own error number, which becomes ifail in place of any
                // native code.
                ifail = e1.ErrorNumber;
                string function_name = "g05pm";
                PrintManager.Warning("\n" +
                    "  Message : " + e1.Message +
                    "\n" +
                    "   Call to   " + function_name +
                    " returned with ifail " +
                    ifail +
                    "\n"
                   );
            }
            catch (System.Exception e2)
            {
                // Any other exception, including a failed DLL load or a bad entry point, is
                // reported as ifail -9000.
                ifail = -9000;
                string function_name = "g05pm";
                PrintManager.Warning("\n" +
                "  Message : " + e2.Message +
                "\n" +
                "    Call to   " + function_name +
                " returned with ifail -9000, execution failed. "
               );
            }
        }
    }
}
