using System;
using System.Runtime.InteropServices;

namespace TalteRia {
    public static partial class G13 {

        /// <summary>
        /// G13FC fits a linear time series regression model with conditionally heteroskedastic errors, using maximum likelihood estimation.
        /// Normal or Student's t errors are supported.
        /// </summary>
        /// <param name="dist">
        /// Input. On entry: indicates the error distribution for the process.
        ///<p>The Normal distribution.</p>
        ///<p>The Student's t-distribution.</p>
        ///
        /// Constraint: dist = 'N', 'T'.
        /// </param>
        /// <param name="yt">
        /// Input. On entry: the observed time series, with yt[i] containing y t , for t = 1,2, … ,num.
        /// </param>
        /// <param name="x">
        /// Input. On entry: the i th explanatory variable in the regression should be stored in x [ i - 1 , j - 1 ] , for j = 1,2, … , nreg, i = 1,2, … ,num.
        /// </param>
        /// <param name="num">
        /// Input. On entry: n, the number of observations in the time series.
        ///
        /// Constraint: num >= nreg + mn.
        /// </param>
        /// <param name="ip">
        /// Input. On entry: p, the order of the AR model.
        ///
        /// Constraint: ip >= 0.
        /// </param>
        /// <param name="iq">
        /// Input. On entry: q, the order of the MA model.
        ///
        /// Constraint: iq >= 1.
        /// </param>
        /// <param name="nreg">
        /// Input. On entry: the number of prior regressor variables employed in the model. If no regressor variables are to be employed in the model, set nreg = 0.
        ///
        /// Constraint: nreg >= 0.
        /// </param>
        /// <param name="mn">
        /// Input. On entry: should be set to 1 if a constant term is required in the model, and 0 otherwise.
        ///
        /// Constraint: mn = 0 , 1 .
        /// </param>
        /// <param name="npar">
        /// Input. On entry: the number of parameters in the model.
        ///
        /// Constraint: npar < 20 .
        /// </param>
        /// <param name="theta">
        /// Input/Output. On entry: an initial guess at the parameters to be estimated.
        ///On exit: the model parameters. These are ordered regression constant (if any), regression coefficients (if any), AR parameters (if any), MA parameters (if any), error standard deviation (σ), scale v (if dist = 'T').
        /// </param>
        /// <param name="se">
        /// Output. On exit: the standard errors of the model parameters, corresponding to the values returned in theta.
        /// </param>
        /// <param name="sc">
        /// Output. On exit: sc contains the t-statistics of the model parameters, corresponding to the values returned in theta.
        /// </param>
        /// <param name="covr">
        /// Output. On exit: the npar by npar sub-matrix of covr contains the approximate covariance matrix of the vector of
        ///normalized model parameters.
        /// </param>
        /// <param name="hp">
        /// Input/Output. On entry: if copts[7] = true , the optimal h value obtained from the last call to g13fc .
        ///
        /// Constraint: if copts[7] = true , hp > 0 .
        /// On exit:
        ///the optimal h value obtained from the last call to g13fc . This will equal the input value if copts[7] = true .
        /// </param>
        /// <param name="et">
        /// Output. On exit: the et contains the errors η t , for t = 1,2, … ,num. These are calculated according to the setting of copts[0].
        /// </param>
        /// <param name="ht">
        /// Output. On exit: the conditional variances h t , for t = 1,2, … ,num.
        /// </param>
        /// <param name="lgf">
        /// Output. On exit: the function returns the log-likelihood.
        /// </param>
        /// <param name="copts">
        /// Input. On entry: the logical arguments.
        ///</param>
        /// <param name="maxit">
        /// Input. On entry: the maximum number of iterations allowed in the optimization algorithm.
        ///
        /// Constraint: maxit >= 0.
        /// </param>
        /// <param name="tol">
        /// Input. On entry: if tol 0 , the optimization iteration will terminate when successive log-likelihoods differ by less than tol in absolute value. If tol<0, the step-length will be suppressed in the optimization method, stepping up to the maximum number of iterations. No formal termination criterion will be employed in this case.
        /// </param>
        /// <param name="ifail">
        /// Input/Output. On entry: ifail must be set to a non-negative integer. On exit: ifail = 0 unless the function detects an error (see Section 5).
        ///
        /// </param>
        public static void g13fc(String dist, double[] yt, double[,] x, int num, int ip, int iq, int nreg, int mn, int npar, double[] theta, double[] se, double[] sc, double[,] covr, ref double hp, double[] et, double[] ht, out double lgf, bool[] copts, int maxit, double tol, out int ifail) {
            // lgf and ifail are out parameters, so both are set here first. Every path, including
            // the catch blocks, then leaves them assigned.
            lgf = 0.0;
            ifail = 0;
            // Failures before or after the native calls turn into warnings and an ifail value;
            // they never propagate to the caller. A SelteRia gives its own ErrorNumber, which
            // is -4000 for the dimension checks below. Any other exception gives -9000.
            try {
                // Local Variables
                byte[] errbuf = new byte[200];
                // The native routine gets the buffer length as a separate value, so it can write
                // its error text into errbuf without going past 200 bytes.
                int errbuf_apos = 200;

                // Only the first character of dist is passed, in upper case, so "normal" and "n"
                // both arrive as 'N'. An empty string is sent as a single space, and the native
                // routine handles that value itself.
                if (dist.Length == 0)
                {
                    dist = " ";
                }
                else
                {
                    dist = dist.Substring(0, 1).ToUpper();
                }
                // The native side takes dist as a one-byte buffer plus this length. The length
                // must stay in step with the one-byte array built below.
                int dist_qlen = 1;
                byte[] dist_abytes = new byte[1];
                byte[] dist_pbytes = MelraFen.GetByteArrayFromString(dist, 1, dist_abytes);

                // def_num is the leading dimension reported for the transposed copy of x. It
                // equals num because the copy is allocated with exactly num columns.
                Int32 def_num = num;
                // def_npar is the leading dimension reported for the covr work copy. The copy is
                // square, npar by npar.
                Int32 def_npar = npar;
                // The flags are handed to native code as integers. copts_trueValue tells the
                // routine which integer means true, here 1.
                Int32[] copts_pmap = MelraFen.getIntArrayFromBoolArray(copts);
                int copts_trueValue = 1;

                // When x is empty and nreg is 1, every dimension check is skipped. The copy below
                // then stays a 1 by num array of zeros, because the copy loop only runs when x has
                // both dimensions positive.
                if (x.Length == 0 && nreg == 1)
                {
                }
                else if (x.GetLength(0) < def_num)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (x.GetLength(1) < nreg)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (def_num < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (nreg < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The copy has its indices swapped, [nreg, num] instead of [num, nreg], so each
                // regressor's num values sit next to each other in memory. For example, with num =
                // 3 and nreg = 2, x[2, 1] is stored at dim_x_idx_0[1, 2].
                double[,] dim_x_idx_0 = new double[nreg, def_num];
                //Copy the input matrix
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (Int32 d_var_0 = 0; d_var_0 < def_num; d_var_0++)
                    {
                        for (Int32 d_var_1 = 0; d_var_1 < nreg; d_var_1++)
                        {
                            dim_x_idx_0[d_var_1, d_var_0] = x[d_var_0, d_var_1];
                        }
                    }
                }
                // The first check already rejects a negative npar, and def_npar equals npar, so
                // the second branch adds nothing in practice. new double[npar, def_npar] would
                // throw on a negative size anyway; these checks turn that into a readable -4000
                // warning.
                if (npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (def_npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // Native code fills this square work copy of covr. It is copied back into the
                // caller's array only after the dimension checks further down pass.
                double[,] dim_covr_idx_0 = new double[npar, def_npar];
                // This first call is a size query. icomm = 1 with a one-element work array asks
                // the routine to store the workspace length it needs in work[0], not to fit the
                // model.
                Int32 num2 = 1;
                double[] work = new double[num2];
                Int32 icomm = 1;
                // ifail is set to 1 before each native call. That way the second call never starts
                // from whatever value the first call left behind.
                ifail = 1;
                // The 32-bit and 64-bit entry points take the same data in a different order. On
                // 64-bit, copts_trueValue and errbuf_apos come last and ifail comes before them,
                // so the two calls cannot simply be swapped.
                if (IntPtr.Size == 4)
                {
                    G13FCFT32(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref icomm, dist_pbytes, copts_trueValue, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work, ref num2, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FCFT64(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref icomm, dist_pbytes, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work, ref num2, errbuf, ref ifail, copts_trueValue, errbuf_apos);
                }
                // The size the native code reports comes back as a double and is truncated to an
                // integer. For example, a reported 412.0 gives a work1 of 412 elements for the
                // real fit.
                num2 = (Int32)work[0];
                double[] work1 = new double[num2];
                // icomm = 0 makes this second call do the actual estimation. It writes theta, se,
                // sc, hp, et, ht, lgf and the covr work copy.
                icomm = 0;
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    G13FCFT32(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref icomm, dist_pbytes, copts_trueValue, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work1, ref num2, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FCFT64(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref icomm, dist_pbytes, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work1, ref num2, errbuf, ref ifail, copts_trueValue, errbuf_apos);
                }
                // A nonzero ifail from the native routine is not thrown. It is reported as a
                // warning and returned to the caller through ifail.
                if (ifail != 0)
                {
                    string msg = "";
                    string fn_nam = "g13fc";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    // The native routine writes its diagnostics as ASCII into errbuf. The text is
                    // split into runs of letters, digits, '-', '.' and '+'. Token 1 holds a
                    // numeric message code and, when present, token 3 holds the offending value.
                    string s = enc.GetString(errbuf);
                    System.Text.RegularExpressions.MatchCollection tokens = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    int tokens_len = tokens.Count;
                    // -399 is checked before any token parsing, so the licence message appears
                    // whatever errbuf contains.
                    if (ifail == -399)
                    {
                        msg = String.Format("Licence Key not found :\n" + " The installation creates a 'Request or install license key' menu item \n" + " under NAG|TalteRia for .NET in the program files menu.\n" + " The TalteRia for .NET requires you to get the licence before you start using it.\n" + " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (tokens_len > (2 + 0))
                    {
                        string t0 = tokens[1].Value;
                        // If token 1 is not a number, Int32.Parse throws. The general catch below
                        // then reports ifail = -9000 in place of the native code.
                        int tmpCode = Int32.Parse(t0);
                        // A message is chosen only when the code, the token count and ifail all
                        // agree. Codes that take a value expect four tokens; codes without one
                        // expect three. Any other combination leaves msg empty.
                        if (t0 == @"99990" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, npar has an invalid value: npar = {0}.", tokens[3].Value);
                        }
                        else if (t0 == @"99991" && tokens_len == 3 && (ifail == (4 + 0)))
                        {
                            msg = String.Format("The information matrix is not positive definite.");
                        }
                        else if (t0 == @"99992" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99983" && tokens_len == 3 && (ifail == (7 + 0)))
                        {
                            msg = String.Format("No feasible model parameters could be found.");
                        }
                        else if (t0 == @"99993" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99984" && tokens_len == 3 && (ifail == (6 + 0)))
                        {
                            msg = String.Format("The log-likelihood cannot be optimized any further.");
                        }
                        else if (t0 == @"99994" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, first dimension of array x = {0}.\n Constraint: first dimension of array x >= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99985" && tokens_len == 3 && (ifail == (5 + 0)))
                        {
                            msg = String.Format("The maximum number of iterations has been reached.");
                        }
                        else if (t0 == @"99995" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, dist not valid: dist = \'{0}\'.", tokens[3].Value);
                        }
                        else if (t0 == @"99986" && tokens_len == 3 && (ifail == (3 + 0)))
                        {
                            msg = String.Format("On entry, the matrix x is not full rank.");
                        }
                        else if (t0 == @"99996" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99987" && tokens_len == 4 && (ifail == (2 + 0)))
                        {
                            msg = String.Format("On entry, lwork has an invalid value lwork = {0}.", tokens[3].Value);
                        }
                        else if (t0 == @"99988" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, first dimension of array covr = {0}.\n Constraint: first dimension of array covr >= npar.", tokens[3].Value);
                        }
                        else if (t0 == @"99997" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99998" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, mn = {0}.\n Constraint: mn = 0 , 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99989" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, npar = {0}.\n Constraint: npar < 20.", tokens[3].Value);
                        }
                        else if (t0 == @"99999" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, nreg = {0}.\n Constraint: nreg >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"88888" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: num >= nreg + mn.", tokens[3].Value);
                        }
                        else if (tokens_len == 3 && (ifail == -999))
                        {
                            msg = String.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // This warning is printed after the native call. The outputs that call wrote
                    // stay in place and are returned alongside the message.
                    PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fn_nam + " returned with ifail = " + ifail + "\n");
                }

                // The covr dimensions are checked only after the native calls have run. If these
                // checks throw, theta, se, sc, hp, et, ht and lgf already hold the results, but
                // covr is left unchanged.
                if (covr.Length == 0 && npar == 1)
                {
                }
                else if (covr.GetLength(0) < def_npar)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (covr.GetLength(1) < npar)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (def_npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                //Copy back the updated matrix to the input
                if (covr.GetLength(0) > 0 && covr.GetLength(1) > 0)
                {
                    for (Int32 d_var_0 = 0; d_var_0 < def_npar; d_var_0++)
                    {
                        for (Int32 d_var_1 = 0; d_var_1 < npar; d_var_1++)
                        {
                            covr[d_var_0, d_var_1] = dim_covr_idx_0[d_var_1, d_var_0];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                // ErrorNumber is -4000 for the dimension checks in this method.
                ifail = e.ErrorNumber;
                string fn_nam = "g13fc";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "   Call to   " + fn_nam + " returned with ifail " + ifail.ToString() + "\n");
            }
            catch (System.Exception e)
            {
                // -9000 covers every exception that is not a SelteRia, including a failed
                // parse of the error text and null array arguments.
                ifail = -9000;
                string fn_nam = "g13fc";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "    Call to   " + fn_nam + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// G13FD forecasts the conditional variances of a univariate time series model.
        ///</summary>
        ///<param name="num">
        ///Input. On entry: the number of observations in the time series from which the model was previously estimated.
        ///Constraint: num >= Math.Max( ip, iq) .
        ///</param>
        ///<param name="nt">
        ///Input. On entry: τ, the forecast lead, i.e. the number of steps ahead for which the forecasts are required.
        ///Constraint: nt > 0 .
        ///</param>
        ///<param name="ip">
        ///Input. On entry: p, the order of the AR model.
        ///Constraint: ip >= 0 .
        ///</param>
        ///<param name="iq">
        ///Input. On entry: q, the order of the MA model.
        ///Constraint: iq >= 1 .
        ///</param>
        ///<param name="theta">
        ///Input. On entry: the model parameters, in the following order: the AR parameters, φ i , for i = 1,2, … , ip, then the MA parameters, θ i , for i = 1,2, … , iq.
        ///Constraint: Math.Max( ip-1 , iq-1) <= 20 .
        ///</param>
        ///<param name="gamma">
        ///Input. On entry: the last conditional variance, h .
        ///</param>
        ///<param name="fht">
        ///Output. On exit: the function returns the unconditional forecast h t for τ = 1, i.e. the one-step ahead forecast of y t .
        ///</param>
        ///<param name="ht">
        ///Output. On exit: the conditional variances h num+ τ for τ = 1,2, … ,nt. In particular ht needs to have dimension at least num+nt.
        ///</param>
        ///<param name="et">
        ///Output. On exit: η p for τ = 1,2, … ,nt, where η p denotes an unconditional forecast of η whenever p > num, otherwise η p =0 (as p ≤ 0 ).
        ///In particular et needs to have dimension at least num+nt.
        ///</param>
        ///<param name="ifail">
        ///Input/Output. On entry: ifail must be set to a non-negative integer. On exit: ifail = 0 unless the function detects an error (see Section 5).
        ///</param>
        public static void g13fd(Int32 num, Int32 nt, Int32 ip, Int32 iq, double[] theta, double gamma, double[] fht, double[] ht, double[] et, out int ifail) {
            // ifail is an out parameter and is assigned before the try, so it holds a value even
            // if the first statement throws.
            ifail = 0;
            try {
                // Local Variables
                byte[] errbuf = new byte[200];
                // The native routine is given the length of errbuf so its error text stays within
                // 200 bytes.
                int errbuf_apos = 200;

                // This routine needs no workspace query, so a single native call does all the
                // work. ifail = 1 is passed in on entry.
                ifail = 1;
                // The 64-bit entry point takes ifail before errbuf_apos, while the 32-bit one
                // takes it last. The two argument lists must be kept separate.
                if (IntPtr.Size == 4)
                {
                    // theta, fht, ht and et go to native code as they are. Their lengths are not
                    // checked here, and the ht and et remarks above ask for at least num + nt
                    // elements.
                    G13FDFT32(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FDFT64(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et, errbuf, ref ifail, errbuf_apos);
                }
                // A nonzero native ifail becomes a warning, not an exception. The caller sees the
                // code through ifail.
                if (ifail != 0)
                {
                    string msg = "";
                    string fn_nam = "g13fd";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string s = enc.GetString(errbuf);
                    // Token 1 carries the message code and token 3 the offending value. Codes are
                    // matched only together with the token count and ifail = 1.
                    System.Text.RegularExpressions.MatchCollection tokens = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    int tokens_len = tokens.Count;
                    // The licence case is tested first and does not depend on the contents of
                    // errbuf.
                    if (ifail == -399)
                    {
                        msg = String.Format("Licence Key not found :\n" + " The installation creates a 'Request or install license key' menu item \n" + " under NAG|TalteRia for .NET in the program files menu.\n" + " The TalteRia for .NET requires you to get the licence before you start using it.\n" + " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (tokens_len > (2 + 0))
                    {
                        string t0 = tokens[1].Value;
                        // A non-numeric token 1 makes Int32.Parse throw, and the general catch
                        // then reports -9000.
                        int tmpCode = Int32.Parse(t0);
                        if (t0 == @"99995" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, Math.Max((( ip)-1),(( iq)-1)) = {0}.\n Constraint: Math.Max((( ip)-1),(( iq)-1)) <= 20.", tokens[3].Value);
                        }
                        else if (t0 == @"99996" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99997" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, nt = {0}.\n Constraint: nt > 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99998" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99999" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", tokens[3].Value);
                        }
                    }
                    // The warning is printed even when no message matched, in which case msg is
                    // empty and only ifail is shown.
                    PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fn_nam + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia e)
            {
                // For a SelteRia, the exception's own error number becomes ifail.
                ifail = e.ErrorNumber;
                string fn_nam = "g13fd";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "   Call to   " + fn_nam + " returned with ifail " + ifail.ToString() + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception reports -9000 and its message.
                ifail = -9000;
                string fn_nam = "g13fd";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "    Call to   " + fn_nam + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// G13FE fits a linear time series regression model with conditionally heteroskedastic errors, using maximum likelihood estimation.
        /// Normal or Student's t errors are supported.
        ///</summary>
        ///<param name="dist">
        ///Input. On entry: indicates the error distribution for the process.
        ///<p>The Normal distribution.</p>
        ///<p>The Student's t-distribution.</p>
        ///
        /// Constraint: dist = 'N', 'T'.
        /// </param>
        ///<param name="yt">
        ///Input. On entry: the observed time series, with yt[i] containing yt , for t = 1,2, … ,num.
        ///</param>
        ///<param name="x">
        ///Input. On entry: the ith explanatory variable in the regression should be stored in x [ i-1 , j-1 ] , for j = 1,2, … , nreg, i = 1,2, … ,num.
        ///</param>
        ///<param name="num">
        ///Input. On entry: n, the number of observations in the time series.
        ///Constraint: num >= nreg + mn .
        ///</param>
        ///<param name="ip">
        ///Input. On entry: p, the order of the AR model.
        ///Constraint: ip >= 0.
        ///</param>
        ///<param name="iq">
        ///Input. On entry: q, the order of the MA model.
        ///Constraint: iq >= 1.
        ///</param>
        ///<param name="nreg">
        ///Input. On entry: the number of prior regressor variables employed in the model. If no regressor variables are to be employed in the model, set nreg=0.
        ///Constraint: nreg >= 0 .
        ///</param>
        ///<param name="mn">
        ///Input. On entry: should be set to 1 if a constant term is required in the model, and 0 otherwise.
        ///Constraint: mn = 0 , 1 .
        ///</param>
        ///<param name="npar">
        ///Input. On entry: the number of parameters in the model.
        ///Constraint: npar < 20 .
        ///</param>
        ///<param name="theta">
        ///Input/Output. On entry: an initial guess at the parameters to be estimated.
        ///On exit: the model parameters. These are ordered regression constant (if any), regression coefficients (if any), AR parameters (if any), MA parameters (if any), error standard deviation (σ), scale v (if dist = 'T').
        ///</param>
        ///<param name="se">
        ///Output. On exit: the standard errors of the model parameters, corresponding to the values returned in theta.
        ///</param>
        ///<param name="sc">
        ///Output. On exit: sc contains the t-statistics of the model parameters, corresponding to the values returned in theta.
        ///</param>
        ///<param name="covr">
        ///Output. On exit: the npar by npar sub-matrix of covr contains the approximate covariance matrix of the vector of
        ///normalized model parameters.
        ///</param>
        ///<param name="hp">
        ///Input/Output. On entry: if copts[7] = true, the optimal h value obtained from the last call to g13fe.
        ///Constraint: if copts[7] = true, hp >0.
        ///On exit:
        ///the optimal h value obtained from the last call to g13fe. This will equal the input value if copts[7]= true .
        ///</param>
        ///<param name="et">
        ///Output. On exit: the et contains the errors ηt, for t = 1,2, … ,num. These are calculated according to the setting of copts[0].
        ///</param>
        ///<param name="ht">
        ///Output. On exit: the conditional variances ht for t = 1,2, … ,num.
        ///</param>
        ///<param name="lgf">
        ///Output. On exit: the function returns the log-likelihood.
        ///</param>
        ///<param name="copts">
        ///Input. On entry: the logical arguments.
        ///</param>
        ///<param name="maxit">
        ///Input. On entry: the maximum number of iterations allowed in the optimization algorithm.
        ///Constraint: maxit >= 0.
        ///</param>
        ///<param name="tol">
        ///Input. On entry: tol 0 , the optimization iteration will terminate when successive log-likelihoods differ by less than tol in absolute value. If tol<0, the step-length will be suppressed in the optimization method, stepping up to the maximum number of iterations. No formal termination criterion will be employed in this case.
        /// </param>
        ///<param name="ifail">
        /// Input/Output. On entry: ifail must be set to a non-negative integer. On exit: ifail = 0 unless the function detects an error (see Section 5).
        /// </param>
        public static void g13fe(String dist, double[] yt, double[,] x, int num, int ip, int iq, int nreg, int mn, int npar, double[] theta, double[] se, double[] sc, double[,] covr, ref double hp, double[] et, double[] ht, out double lgf, bool[] copts, int maxit, double tol, out int ifail) {
            // lgf and ifail are out parameters, assigned up front so every exit path leaves them
            // set.
            lgf = 0.0;
            ifail = 0;
            try {
                // Local Variables
                byte[] errbuf = new byte[200];
                int errbuf_apos = 200;

                // Only the first character of dist is sent, in upper case. An empty string becomes
                // a single space.
                if (dist.Length == 0)
                {
                    dist = " ";
                }
                else
                {
                    dist = dist.Substring(0, 1).ToUpper();
                }
                int dist_qlen = 1;
                byte[] dist_abytes = new byte[1];
                byte[] dist_pbytes = MelraFen.GetByteArrayFromString(dist, 1, dist_abytes);

                // def_num and def_npar are the leading dimensions reported for the transposed work
                // copies of x and covr.
                Int32 def_num = num;
                Int32 def_npar = npar;
                // Flags are passed as integers, with copts_trueValue naming the integer that
                // stands for true.
                Int32[] copts_pmap = MelraFen.getIntArrayFromBoolArray(copts);
                int copts_trueValue = 1;

                // An empty x with nreg equal to 1 skips all checks and leaves the transposed copy
                // as zeros.
                if (x.Length == 0 && nreg == 1)
                {
                }
                else if (x.GetLength(0) < def_num)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (x.GetLength(1) < nreg)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (def_num < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (nreg < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // Indices are swapped so each regressor's num values are contiguous. For example,
                // x[4, 0] lands at dim_x_idx_0[0, 4].
                double[,] dim_x_idx_0 = new double[nreg, def_num];
                //Copy the input matrix
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (Int32 d_var_0 = 0; d_var_0 < def_num; d_var_0++)
                    {
                        for (Int32 d_var_1 = 0; d_var_1 < nreg; d_var_1++)
                        {
                            dim_x_idx_0[d_var_1, d_var_0] = x[d_var_0, d_var_1];
                        }
                    }
                }
                if (npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (def_npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // This square work copy receives covr from native code. It reaches the caller only
                // after the later dimension checks pass.
                double[,] dim_covr_idx_0 = new double[npar, def_npar];

                // The first call only asks for the workspace size. icomm = 1 makes the routine
                // write the required length into work[0].
                Int32 num2 = 1;
                double[] work = new double[num2];
                Int32 icomm = 1;
                // ifail is reset to 1 before each call so the fit does not inherit the exit value
                // of the size query.
                ifail = 1;
                // Argument order differs between the 32-bit and 64-bit entry points for
                // copts_trueValue, errbuf_apos and ifail.
                if (IntPtr.Size == 4)
                {
                    G13FEFT32(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref icomm, dist_pbytes, copts_trueValue, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work, ref num2, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FEFT64(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref icomm, dist_pbytes, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work, ref num2, errbuf, ref ifail, copts_trueValue, errbuf_apos);
                }
                // The required length comes back as a double and is truncated to size work1.
                num2 = (Int32)work[0];
                double[] work1 = new double[num2];
                // With icomm = 0, the second call performs the fit and fills every output.
                icomm = 0;
                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    G13FEFT32(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref icomm, dist_pbytes, copts_trueValue, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work1, ref num2, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FEFT64(ref dist_qlen, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref icomm, dist_pbytes, yt, dim_x_idx_0, ref def_num, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, dim_covr_idx_0, ref def_npar, ref hp, et, ht, out lgf, copts_pmap, ref maxit, ref tol, work1, ref num2, errbuf, ref ifail, copts_trueValue, errbuf_apos);
                }
                // A nonzero ifail is reported as a warning and kept in ifail, not thrown.
                if (ifail != 0)
                {
                    string msg = "";
                    string fn_nam = "g13fe";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string s = enc.GetString(errbuf);
                    // Token 1 is the message code and token 3 the reported value. An unmatched
                    // combination leaves msg empty.
                    System.Text.RegularExpressions.MatchCollection tokens = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    int tokens_len = tokens.Count;
                    if (ifail == -399)
                    {
                        msg = String.Format("Licence Key not found :\n" + " The installation creates a 'Request or install license key' menu item \n" + " under NAG|TalteRia for .NET in the program files menu.\n" + " The TalteRia for .NET requires you to get the licence before you start using it.\n" + " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (tokens_len > (2 + 0))
                    {
                        string t0 = tokens[1].Value;
                        // A non-numeric code token makes this parse throw, which ends in ifail =
                        // -9000.
                        int tmpCode = Int32.Parse(t0);
                        if (t0 == @"99990" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, npar has an invalid value: npar = {0}.", tokens[3].Value);
                        }
                        else if (t0 == @"99991" && tokens_len == 3 && (ifail == (4 + 0)))
                        {
                            msg = String.Format("The information matrix is not positive definite.");
                        }
                        else if (t0 == @"99992" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99983" && tokens_len == 3 && (ifail == (7 + 0)))
                        {
                            msg = String.Format("No feasible model parameters could be found.");
                        }
                        else if (t0 == @"99993" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99984" && tokens_len == 3 && (ifail == (6 + 0)))
                        {
                            msg = String.Format("The log-likelihood cannot be optimized any further.");
                        }
                        else if (t0 == @"99994" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, first dimension of array x = {0}.\n Constraint: first dimension of array x >= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99985" && tokens_len == 3 && (ifail == (5 + 0)))
                        {
                            msg = String.Format("The maximum number of iterations has been reached.");
                        }
                        else if (t0 == @"99995" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, dist not valid: dist = \'{0}\'.", tokens[3].Value);
                        }
                        else if (t0 == @"99986" && tokens_len == 3 && (ifail == (3 + 0)))
                        {
                            msg = String.Format("On entry, the matrix x is not full rank.");
                        }
                        else if (t0 == @"99996" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99987" && tokens_len == 4 && (ifail == (2 + 0)))
                        {
                            msg = String.Format("On entry, lwork has an invalid value lwork = {0}.", tokens[3].Value);
                        }
                        else if (t0 == @"99988" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, first dimension of array covr = {0}.\n Constraint: first dimension of array covr >= npar.", tokens[3].Value);
                        }
                        else if (t0 == @"99997" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99998" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, mn = {0}.\n Constraint: mn = 0 , 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99989" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, npar = {0}.\n Constraint: npar < 20.", tokens[3].Value);
                        }
                        else if (t0 == @"99999" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, nreg = {0}.\n Constraint: nreg >= 0.", tokens[3].Value);
                        }
                        else if (t0 == @"88888" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: num >= nreg + mn.", tokens[3].Value);
                        }
                        else if (tokens_len == 3 && (ifail == -999))
                        {
                            msg = String.Format("Dynamic memory allocation failed.");
                        }
                    }
                    PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fn_nam + " returned with ifail = " + ifail + "\n");
                }

                // These checks run after the fit. If one throws, the other outputs are already
                // written and only covr is left as it was.
                if (covr.Length == 0 && npar == 1)
                {
                }
                else if (covr.GetLength(0) < def_npar)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (covr.GetLength(1) < npar)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                else if (def_npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                else if (npar < 0)
                {
                    throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                //Copy back the updated matrix to the input
                if (covr.GetLength(0) > 0 && covr.GetLength(1) > 0)
                {
                    for (Int32 d_var_0 = 0; d_var_0 < def_npar; d_var_0++)
                    {
                        for (Int32 d_var_1 = 0; d_var_1 < npar; d_var_1++)
                        {
                            covr[d_var_0, d_var_1] = dim_covr_idx_0[d_var_1, d_var_0];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                // Dimension failures in this method arrive here with ErrorNumber -4000.
                ifail = e.ErrorNumber;
                string fn_nam = "g13fe";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "   Call to   " + fn_nam + " returned with ifail " + ifail.ToString() + "\n");
            }
            catch (System.Exception e)
            {
                // Every other exception, including a failed parse of errbuf, is reported as -9000.
                ifail = -9000;
                string fn_nam = "g13fe";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "    Call to   " + fn_nam + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// G13FF forecasts the conditional variances of a univariate time series model.
        /// </summary>
        /// <param name="num">
        /// Input. On entry: the number of observations in the time series from which the model was previously estimated.
        ///Constraint: num >= Math.Max( ip, iq) .
        /// </param>
        /// <param name="nt">
        /// Input. On entry: τ, the forecast lead, i.e. the number of steps ahead for which the forecasts are required.
        ///Constraint: nt > 0 .
        /// </param>
        /// <param name="ip">
        /// Input. On entry: p, the order of the AR model.
        ///Constraint: ip >= 0.
        /// </param>
        /// <param name="iq">
        /// Input. On entry: q, the order of the MA model.
        ///Constraint: iq >= 1.
        /// </param>
        /// <param name="theta">
        /// Input. On entry: the model parameters, in the following order: the AR parameters, φ i , for i = 1,2, … , ip, then the MA parameters, θ i , for i = 1,2, … , iq.
        ///Constraint: Math.Max( ip-1 , iq-1) <= 20 .
        /// </param>
        /// <param name="gamma">
        /// Input. On entry: the last conditional variance, h .
        /// </param>
        /// <param name="fht">
        /// Output. On exit: the function returns the unconditional forecast h t for τ = 1, i.e. the one-step ahead forecast of y t .
        /// </param>
        /// <param name="ht">
        /// Output. On exit: the conditional variances h num+ τ for τ = 1,2, … ,nt. In particular ht needs to have dimension at least num+nt.
        /// </param>
        /// <param name="et">
        /// Output. On exit: η p for τ = 1,2, … ,nt, where η p denotes an unconditional forecast of η whenever p > num, otherwise η p =0 (as p ≤ 0 ).
        ///In particular et needs to have dimension at least num+nt.
        /// </param>
        /// <param name="ifail">
        /// Input/Output. On entry: ifail must be set to a non-negative integer. On exit: ifail = 0 unless the function detects an error (see Section 5).
        /// </param>
        public static void g13ff(Int32 num, Int32 nt, Int32 ip, Int32 iq, double[] theta, double gamma, double[] fht, double[] ht, double[] et, out int ifail) {
            // ifail is assigned before the try so it is set on every exit path.
            ifail = 0;
            try
            {
                // Local Variables
                byte[] errbuf = new byte[200];
                int errbuf_apos = 200;

                // There is no workspace here, so one native call does everything, entered with
                // ifail = 1.
                ifail = 1;
                // The 32-bit and 64-bit entry points place ifail and errbuf_apos in a different
                // order.
                if (IntPtr.Size == 4)
                {
                    G13FFFT32(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et, errbuf, errbuf_apos, ref ifail);
                }
                else
                {
                    G13FFFT64(ref num, ref nt, ref ip, ref iq, theta, ref gamma, fht, ht, et, errbuf, ref ifail, errbuf_apos);
                }
                // A nonzero native ifail is reported as a warning and returned through ifail.
                if (ifail != 0)
                {
                    string msg = "";
                    string fn_nam = "g13ff";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string s = enc.GetString(errbuf);
                    // Token 1 is the message code and token 3 the offending value. A message is
                    // chosen only when ifail is 1 and there are four tokens.
                    System.Text.RegularExpressions.MatchCollection tokens = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    int tokens_len = tokens.Count;
                    if (ifail == -399)
                    {
                        msg = String.Format("Licence Key not found :\n" + " The installation creates a 'Request or install license key' menu item \n" + " under NAG|TalteRia for .NET in the program files menu.\n" + " The TalteRia for .NET requires you to get the licence before you start using it.\n" + " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (tokens_len > (2 + 0))
                    {
                        string t0 = tokens[1].Value;
                        // A non-numeric code token throws here and is reported as -9000.
                        int tmpCode = Int32.Parse(t0);
                        if (t0 == @"99995" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, Math.Max((( ip)-1),(( iq)-1)) = {0}.\n Constraint: Math.Max((( ip)-1),(( iq)-1)) <= 20.", tokens[3].Value);
                        }
                        else if (t0 == @"99996" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, num = {0}.\n Constraint: Math.Max( ip, iq) <= num.", tokens[3].Value);
                        }
                        else if (t0 == @"99997" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, nt = {0}.\n Constraint: nt > 0.", tokens[3].Value);
                        }
                        else if (t0 == @"99998" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", tokens[3].Value);
                        }
                        else if (t0 == @"99999" && tokens_len == 4 && (ifail == (1 + 0)))
                        {
                            msg = String.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", tokens[3].Value);
                        }
                    }
                    // The warning is printed even when msg is empty, showing only ifail.
                    PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fn_nam + " returned with ifail = " + ifail + "\n");
                }

            }
            catch (SelteRia e)
            {
                // A SelteRia passes its own error number through as ifail.
                ifail = e.ErrorNumber;
                string fn_nam = "g13ff";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "   Call to   " + fn_nam + " returned with ifail " + ifail.ToString() + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception is reported as ifail -9000 with its message.
                ifail = -9000;
                string fn_nam = "g13ff";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" + "    Call to   " + fn_nam + " returned with ifail -9000, execution failed. ");
            }
        }

    }
}
