using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using TalteRia;

namespace TalteRia
{
    public static partial class G13
    {

        /// <summary>
        /// 32-bit import of G13AJFT. The hidden length of the fail buffer (l_fail) comes straight
        /// after fail and before ifail. The native routine reads its arguments by position, so this
        /// order must stay as it is. Keep the parameter list in step with G13AJFT64, which differs
        /// only in where l_fail sits.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AJFT")]
        internal extern static void G13AJFT32
        (
          ref int mode,
          int[] mr,
          double[] par,
          ref int npar,
          ref double cpast,
          ref int kfc,
          double[] x,
          ref int n,
          out double rms,
          double[] st,
          ref int nst,
          out int nstx,
          ref int nfv,
          double[] fv,
          double[] fsd,
          ref int nforc,
          int[] isf,
          double[] w,
          ref int nw,
          byte[] fail,
          int l_fail,
          ref int ifail
          );


        /// <summary>
        /// 64-bit import of the same entry point. Here l_fail comes after ifail, as the last
        /// argument. Moving it in front of ifail would make the native code read the buffer length
        /// as the error flag. Which import runs is chosen from IntPtr.Size at each call site.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AJFT")]
        internal extern static void G13AJFT64
        (
          ref int mode,
          int[] mr,
          double[] par,
          ref int npar,
          ref double cpast,
          ref int kfc,
          double[] x,
          ref int n,
          out double rms,
          double[] st,
          ref int nst,
          out int nstx,
          ref int nfv,
          double[] fv,
          double[] fsd,
          ref int nforc,
          int[] isf,
          double[] w,
          ref int nw,
          byte[] fail,
          ref int ifail,
          int l_fail
          );




        /// <summary>
        ///  g13ajf fits a seasonal autoregressive moving average (ARMA) model to a given time series, which may contain
        ///  missing values, using the method of maximum log-likelihood.
        ///
        /// </summary>
        /// <returns>		
        /// No return value.
        /// 
        /// </returns>
        /// <param name="mr">		
        /// Orders of the autoregressive moving average model which is fitted. mr[0], mr[1] and mr[2] are the non-seasonal
        /// autoregressive order, non-seasonal moving average order and non-seasonal difference respectively, and
        /// mr[3], mr[4] and mr[5] are the seasonal autoregressive order, seasonal moving average order and seasonal
        /// difference respectively. Setting mr[6] = 0 indicates that a model with constant term is required,
        /// whereas mr[6] = 1 indicates that no constant term is required.
        /// 
        /// </param>
        /// <param name="par">		
        /// If mode  =  0, values for the initial parameter estimates must have been assigned to <paramref name="par"/>
        /// prior to entry and these will be used as starting values by the optimization algorithm. This
        /// array is ordered as the constant term (if present), the non-seasonal AR and MA coefficients,
        /// the seasonal AR and MA coefficients.
        /// If mode  =  1, values assigned to par will be ignored. Initial estimates will be obtained internally
        /// if estimation of an ARMA model is required.
        /// 
        /// </param>
        /// <param name="c">		
        /// If mode  =  1 and kfc = 0, c must be set to the number of complete steps required before estimation
        /// can commence; that is, <paramref name="x"/>[<paramref name="c"/>] and <paramref name="x"/>[<paramref name="nx"/>] are the first and last complete observed
        /// values in the series respectively. c must not be set to a value less than mr[2]  +  mr[5]  +  1.
        /// If kfc  =  1, c will be ignored.
        /// If mode  =  0, then c must be less than the value of n, and ar if both kfc = 0 and the final observation
        /// in the series is non-missing, c will be set to n; otherwise the final values of c will be undefined.
        /// 
        /// </param>
        /// <param name="kfc">		
        /// Indicates, when mode  =  1, how estimation of the vector <paramref name="par"/> should begin.
        /// If kfc  =  0, estimation begins with the initial conditions for the unobserved random shocks.
        /// These values are determined from <paramref name="x"/>[0], <paramref name="x"/>[<paramref name="c"/>]. 
        /// If kfc  =  1, <paramref name="x"/>[<paramref name="c"/>]  =  <paramref name="x"/>[<paramref name="c"/> - 1]  =     =  <paramref name="x"/>[<paramref name="c"/> - mrmax]  =  0.0 where
        /// mrmax  =  max(<paramref name="mr"/>[0],  1) + max(<paramref name="mr"/>[3],  1)  *  <paramref name="mr"/>[4].
        /// 
        /// </param>
        /// <param name="x">		
        /// x[0] should contain the first observation in the series. Observations must be stored in order,
        /// with missing values indicated by "a. number." or NaN (Not a Number). 
        /// 
        /// </param>
        /// <param name="nx">		
        /// The actual number of observations in the series (including missing values). 
        /// 
        /// </param>
        /// <param name="rms">		
        /// The root of the mean square of the residuals based on the fitted model. 
        /// 
        /// </param>
        /// <param name="st">		
        /// State array used by the partial autocorrelation calculation algorithm. The same state array must be
        /// passed to both g13ajf and g13rdf, if a prediction is required. 
        /// 
        /// </param>
        /// <param name="nst">		
        /// Dimension of state array <paramref name="st"/> required by g13ajf and g13rdf. If no error other than syntax error (eg
        /// -799) is detected in the call of g13ajf then nst will be set equal to the minimum length of <paramref name="st"/> that should
        /// be supplied. Alternatively if only parameters required, nst will be set to the dimension needed by g13ae.
        /// 
        /// </param>
        /// <param name="nfv">		
        /// Number of forecasts required; must be zero if forecasting is not required.
        /// 
        /// </param>
        /// <param name="fva">		
        /// If nfv is not equal to zero the nfv forecasts, evaluated from time t = mdmax, are stored in the first
        /// nfv locations of f; otherwise fva need not have been set. Where mdmax = <paramref name="mr"/>[With the fitted
        /// model, these forecasts are given by solving the recurrence relationship, for t = mrmax +1, mrmax + 2, ....,
        /// mrmax + nfv:
        /// 
        /// </param>
        /// <param name="fsd">		
        /// fsd is an nfv by 1 array that contains the standard deviations of the forecasts if nfv is not equal to
        /// zero. fsd need not have been set, otherwise. 
        /// 
        /// </param>
        /// <return>
        /// IMPORTANT NOTE :
        /// ------------------
        /// Do not change the variable for "ifail" as it's direction Must Be [out] and keep
        /// its value the way we are getting inside this function to help debugging the parameter values in cases
        /// where we are failing to get good response from the underlying native code, for which we need to have
        /// the actual value inside the ifail variable for analysis
        /// 
        /// </return>
        /// <param name="isf">		
        /// Indicates whether any forecasts are required. isf[t] = 1 for values t = c + 1 and mdmax + 1, ....,
        /// mdmax + nfv must be set to 1, otherwise elements of isf are left unchanged.
        /// 
        /// </param>
        public static void g13aj(int[] mr, double[] par, double c, int kfc, double[] x, int nx,
          out double rms, double[] st, out int nst, int nfv, double[] fva, double[] fsd, int[] isf, out int ifail)
        {
            {
                // Every out parameter is set before the try. The catch blocks return early, and C#
                // requires each out value to be assigned on every path. Callers therefore see 0 in
                // rms and nst when a failure happens before the native call.
                rms = 0;
                nst = 0;
                ifail = 0;
                // The native routine writes its failure text into this buffer. The text is split
                // into tokens later to build a readable message.
                byte[] fail;      // Temporary storage for the char parameter 
                int l_fail;
                int nw;
                double[] w;
                // mode selects the pass. 1 is a size query that fills w[0], and 0 is the real fit.
                // It is set again right before each call, so this first value is never what the
                // native code sees.
                int mode = 1;

                try
                {

                    // The buffer is 200 bytes, and l_fail must equal its length. Otherwise the
                    // native side could write past the managed array or cut the text short.
                    fail = new byte[200];
                    l_fail = 200;



                    // npar is taken from the length of par, not from the orders in mr. A par array
                    // whose length does not equal p + q + P + Q is reported by the native code as
                    // fault 99999 with ifail 1.
                    int npar = par.GetLength(0); // default value passing present
                    // The real length of st goes to the native routine, which reports fault 99994
                    // if it is too small. The minimum length comes back through nst.
                    int nst_Lvl = st.GetLength(0); ;
                    int nfv_Lvl = fva.GetLength(0);
                    // nforc is the length of fva, and it is also passed as the forecast array
                    // length (nfv_Lvl). nfv itself is passed separately as the number of forecasts
                    // asked for.
                    int nforc = fva.GetLength(0);
                    if (fva.GetLength(0) != nforc || fsd.GetLength(0) < nforc)
                    {
                        throw new SelteRia("The array lengths are not the same for arrays  FVA FSD ", -1000);
                    }

                    // The pointer size is read once and picks the 32-bit or 64-bit import for both
                    // calls below.
                    int int_ptr_size = IntPtr.Size;
                    // Workspace query. A one-element w with nw = 1 is passed on the mode 1 pass.
                    // The native routine returns the needed workspace length in w[0], and the
                    // second pass uses that length.
                    nw = 1;
                    w = new double[nw];
                    mode = 1;
                    // ifail is set to 1 on entry before every native call in this file, and the
                    // native routine overwrites it on exit. A nonzero value after a call means
                    // failure.
                    ifail = 1;

                    if (int_ptr_size == 4)
                    {
                        // Size-query pass (mode 1). It may also write nst, but only the value from
                        // the second pass is kept.
                        G13AJFT32(ref mode, mr, par, ref npar, ref c, ref kfc, x, ref nx, out rms, st, ref nst_Lvl, out nst, ref nfv, fva, fsd, ref nfv_Lvl, isf, w, ref nw, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13AJFT64(ref mode, mr, par, ref npar, ref c, ref kfc, x, ref nx, out rms, st, ref nst_Lvl, out nst, ref nfv, fva, fsd, ref nfv_Lvl, isf, w, ref nw, fail, ref ifail, l_fail);
                    }

                    // The native routine stores the length as a double, so the cast truncates it.
                    // For example, 350.0 gives nw = 350. A zero or negative value makes the next
                    // array allocation fail or produce an empty workspace. A negative length
                    // throws, and the generic catch turns that into ifail -9000.
                    nw = (int)w[0];
                    w = new double[nw];
                    // Second pass (mode 0). It runs with the workspace sized from the first pass,
                    // and rms, nst, fva and fsd are taken from it.
                    mode = 0;
                    ifail = 1;

                    if (int_ptr_size == 4)
                    {
                        G13AJFT32(ref mode, mr, par, ref npar, ref c, ref kfc, x, ref nx, out rms, st, ref nst_Lvl, out nst, ref nfv, fva, fsd, ref nfv_Lvl, isf, w, ref nw, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13AJFT64(ref mode, mr, par, ref npar, ref c, ref kfc, x, ref nx, out rms, st, ref nst_Lvl, out nst, ref nfv, fva, fsd, ref nfv_Lvl, isf, w, ref nw, fail, ref ifail, l_fail);
                    }

                    // Only the result of the second pass is checked. A failure in the size query
                    // that does not stop the code still leaves its ifail to be overwritten here.
                    if (ifail != 0)
                    {
                        string messageText;
                        string functionName;
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        // The whole 200-byte buffer is decoded, including unused trailing bytes.
                        // Those bytes fall outside the token pattern below, so they never become
                        // tokens.
                        string fails = ascii.GetString(fail);
                        messageText = "";


                        functionName = "g13aj";

                        // The character class matches letters, digits, '-', '.' and '+'. Each run
                        // of these is one token. fcol[1] is treated as the fault number and
                        // fcol[3] onward as the values inserted into the message. For example,
                        // "G13AJF 99995 ... 420" gives faultNumber "99995" and the minimum size
                        // "420".
                        MatchCollection fcol = Regex.Matches(fails, @"[a-zA-Z0-9---.\+]+");
                        // The token count is part of every match below, so a message is used only
                        // when the native text has exactly the expected shape.
                        int nums = fcol.Count;
                        // The licence code is checked before any token parsing. Its message does
                        // not depend on the native text.
                        if (ifail == SelteRia.LicenceNotFound)
                        {
                            messageText = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                        }
                        else if (nums > 2)
                        {
                            string faultNumber = fcol[1].Value;
                            int faultNumberInt;
                            // The fault token must be a plain integer. Anything else makes
                            // Int32.Parse throw FormatException, and the generic catch then
                            // reports ifail -9000 instead of the native code.
                            faultNumberInt = Int32.Parse(faultNumber);

                            // A message is chosen only when fault number, token count and ifail
                            // all agree. If any of them differs, messageText stays empty. The
                            // warning is still printed with the native ifail, which is left
                            // unchanged for the caller.
                            if (faultNumber == "99991" && nums == 5 && ifail == 7)
                                messageText = String.Format("On entry, dimension of array fva = {0} and nfv = {1}.\n Constraint: dimension of array fva >= Math.Max(1, nfv).", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99992" && nums == 3 && ifail == 6)
                                messageText = String.Format("Satisfactory parameter not obtained for all parameter types.");
                            else if (faultNumber == "99993" && nums == 3 && ifail == 5)
                                messageText = String.Format("Internal failure in the method rtnrefs1.");
                            else if (faultNumber == "99994" && nums == 4 && ifail == 4)
                                messageText = String.Format("The state set array st is too small.\nMinimum required size: {0}.", fcol[3].Value);
                            else if (faultNumber == "99995" && nums == 4 && ifail == 3)
                                messageText = String.Format("The work array w is too small.\nMinimum required size: {0}.", fcol[3].Value);
                            else if (faultNumber == "99996" && nums == 3 && ifail == 2)
                                messageText = String.Format("The model is over-parameterised.");
                            else if (faultNumber == "99997" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, kfc = {0}.\n Constraint: kfc = 0 , 1.", fcol[3].Value);
                            else if (faultNumber == "99998" && nums == 3 && ifail == 1)
                                messageText = String.Format("The orders vector mr is invalid.");
                            else if (faultNumber == "99999" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, npar = {0}.\n Constraint: npar = p + q + P + Q.", fcol[3].Value);

                        }
                        ///  ifail returned a nonzero (non success) value

                        PrintManager.Warning("\n  Message \n" + messageText + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                    }




                }
                catch (SelteRia e)
                {
                    // SelteRia carries its own code, for example -1000 for mismatched forecast
                    // arrays. That code replaces whatever the native call left in ifail.
                    ifail = e.ErrorNumber;
                    string functionName = "g13aj";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");

                    // The method returns after the warning and does not rethrow. Callers must
                    // check ifail to detect failure.
                    return;

                }
                catch (Exception e)
                {
                    // unexpected failure
                    ifail = -9000;
                    // Any other exception, such as a bad workspace length, a null array or a parse
                    // failure, is reported as -9000. The native ifail is not kept in that case.
                    string functionName = "g13aj";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
                    return;
                }
            }
        }


        /// <summary>
        /// 32-bit import of G13AMFT. l_fail sits between fail and ifail.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AMFT")]
        internal extern static void G13AMFT32
        (
          ref int mode,
          ref int itype,
          ref int p,
          double[] param,
          ref int n,
          double[] y,
          ref int k,
          double[] init,
          ref int nf,
          double[] fv,
          double[] fse,
          double[] yhat,
          double[] res,
          out double dv,
          out double ad,
          double[] r,
          ref int lr,
          ref int ldr,
          ref int lpdr,
          byte[] fail,
          int l_fail,
          ref int ifail
          );


        /// <summary>
        /// 64-bit import of G13AMFT. l_fail comes after ifail. The order must match the native
        /// argument order on this platform.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AMFT")]
        internal extern static void G13AMFT64
        (
          ref int mode,
          ref int itype,
          ref int p,
          double[] param,
          ref int n,
          double[] y,
          ref int k,
          double[] init,
          ref int nf,
          double[] fv,
          double[] fse,
          double[] yhat,
          double[] res,
          out double dv,
          out double ad,
          double[] r,
          ref int lr,
          ref int ldr,
          ref int lpdr,
          byte[] fail,
          ref int ifail,
          int l_fail
          );




        /// <summary>
        ///  g13am fits an additive or multiplicative Holt-Winters seasonal model to a given time series.
        ///
        /// </summary>
        /// <returns>		
        /// No return value.
        /// 
        /// </returns>
        /// <param name="mode">		
        /// Determines whether initial values are to be calculated or not.
        /// 
        /// </param>
        /// <param name="itype">		
        /// Indicates whether an additive model will be fitted or a multiplicative one.
        /// 
        /// </param>
        /// <param name="p">		
        /// The seasonal cycle length of the data. (For example, p = 4 for quarterly data and 12 for monthly data.)
        /// 
        /// </param>
        /// <param name="param">		
        /// Contains values for the smoothing parameters.
        /// 
        /// </param>
        /// <param name="n">		
        /// The number of observations in the series to be fitted.
        /// 
        /// </param>
        /// <param name="y">		
        /// The ordered input time series to be fitted.
        /// 
        /// </param>
        /// <param name="k">		
        /// The latest point in the data set which has been used to initialize the model if mode is set to 2.
        /// 
        /// </param>
        /// <param name="init">		
        /// Holds initial values of all the states which have been calculated.
        /// 
        /// </param>
        /// <param name="nf">		
        /// The number of values to be predicted.
        /// 
        /// </param>
        /// <param name="yhat">		
        /// Contains the one-step-ahead forecasts for each point in the series.
        /// 
        /// </param>
        /// <param name="dv">		
        /// Holds the (performance measure) of the given model.
        /// 
        /// </param>
        /// <param name="ad">		
        /// Holds the (performance measure) of the given model.
        /// 
        /// </param>
        /// <param name="r">		
        /// Quantities required for restarting the calculation
        /// 
        /// </param>
        /// <param name="ifail">		
        /// Indicates failure. is set to 0 on successful call and nonzero for failures.
        /// </param>
        public static void g13am(int mode, int itype, int p,
          double[] param, int n, double[] y, int k, double[] init, int nf, double[] fv, double[] fse, double[] yhat,
          double[] res, out double dv, out double ad, double[] r,
          out int ifail)
        {
            {
                // dv and ad are set before the try so that the early returns in the catch blocks
                // compile. They stay 0 if the native call never runs.
                dv = 0;
                ad = 0;
                ifail = 0;
                byte[] fail;      // Temporary storage for the char parameter 
                int l_fail;
                int lr;
                int ldr;
                int lpdr;

                try
                {

                    fail = new byte[200];
                    l_fail = 200;




                    // lr, ldr and lpdr describe the layout of the restart array r and depend only
                    // on itype and p. itype 4 or 5 gives lr 4, itype 3 gives lr 3, and all others
                    // give lr 1.
                    lr = 0;
                    if (itype == 4 || itype == 5)
                        lr = 4;
                    else if (itype == 3)
                        lr = 3;
                    else
                        lr = 1;
                    // ldr grows with the seasonal cycle length only for itype 4 or 5. For example,
                    // itype 4 with p = 12 gives ldr = 14, itype 2 or 3 gives 2, and itype 1 gives
                    // 1.
                    ldr = 0;
                    if (itype == 4 || itype == 5)
                        ldr = 2 + p;
                    else if (itype == 2 || itype == 3)
                        ldr = 2;
                    else
                        ldr = 1;


                    // lpdr is 13 plus p for itype 4 or 5, so p = 12 gives 25. Every other itype
                    // gives 13. An itype outside 1 to 5 still gets the fallback sizes here, and
                    // the native code reports it as fault 2.
                    lpdr = 0;
                    if (itype == 4 || itype == 5)
                        lpdr = 13 + p;
                    else
                        lpdr = 13;


                    // Unlike g13aj, g13am makes a single native call with no workspace query. The
                    // sizes it needs are the ones worked out above.
                    ifail = 1;
                    int int_ptr_size = IntPtr.Size;

                    if (int_ptr_size == 4)
                    {
                        G13AMFT32(ref mode, ref itype, ref p, param, ref n, y, ref k, init, ref nf, fv, fse, yhat, res, out dv, out ad, r, ref lr, ref ldr, ref lpdr, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13AMFT64(ref mode, ref itype, ref p, param, ref n, y, ref k, init, ref nf, fv, fse, yhat, res, out dv, out ad, r, ref lr, ref ldr, ref lpdr, fail, ref ifail, l_fail);
                    }

                    if (ifail != 0)
                    {
                        string messageText;
                        string functionName;
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        string fails = ascii.GetString(fail);
                        messageText = "";


                        functionName = "g13am";

                        MatchCollection fcol = Regex.Matches(fails, @"[a-zA-Z0-9---.\+]+");
                        int nums = fcol.Count;
                        if (ifail == SelteRia.LicenceNotFound)
                        {
                            messageText = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                        }
                        else if (nums > 2)
                        {
                            // fcol[1] is the fault number. For g13am the numbers equal the ifail
                            // values, for example "42" with ifail 42, and the -999 case works
                            // because the token pattern keeps '-'.
                            string faultNumber = fcol[1].Value;
                            int faultNumberInt;
                            faultNumberInt = Int32.Parse(faultNumber);

                            if (faultNumber == "1" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2.", fcol[3].Value);
                            else if (faultNumber == "2" && nums == 4 && ifail == 2)
                                messageText = String.Format("On entry, itype = {0}.\n Constraint: itype = 1 , 2 , 3 , 4 , 5.", fcol[3].Value);
                            else if (faultNumber == "3" && nums == 4 && ifail == 3)
                                messageText = String.Format("On entry, p = {0}.\n Constraint: if itype = 4 , 5, p > 1.", fcol[3].Value);
                            else if (faultNumber == "4" && nums == 6 && ifail == 4)
                                messageText = String.Format("On entry, param[({0})-1] = {1}.\n Constraint: 0.0 <= param[({2})-1] <= 1.0.", fcol[3].Value, fcol[4].Value, fcol[5].Value);
                            else if (faultNumber == "42" && nums == 6 && ifail == 42)
                                messageText = String.Format("On entry, param[({0})-1] = {1}.\n Constraint: if itype = 2, 0.0 < param[({2})-1] <= 1.0.", fcol[3].Value, fcol[4].Value, fcol[5].Value);
                            else if (faultNumber == "43" && nums == 6 && ifail == 43)
                                messageText = String.Format("On entry, param[({0})-1] = {1}.\n Constraint: param[({2})-1] >= 0.0.", fcol[3].Value, fcol[4].Value, fcol[5].Value);
                            else if (faultNumber == "5" && nums == 4 && ifail == 5)
                                messageText = String.Format("On entry, n = {0}.\n Constraint: n >= 0.", fcol[3].Value);
                            else if (faultNumber == "6" && nums == 3 && ifail == 6)
                                messageText = String.Format("A multiplicative Holt–Winters model cannot be used with the supplied data.");
                            else if (faultNumber == "7" && nums == 5 && ifail == 7)
                                messageText = String.Format("On entry, k = {0} and n = {1}.\n Constraint: if mode = 2 and itype = 4 , 5, 1 <= k <= n.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "72" && nums == 5 && ifail == 72)
                                messageText = String.Format("On entry, k = {0}, 2* p = {1}.\n Constraint: if mode = 2 and itype = 4 , 5, 2* p <= k.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "9" && nums == 4 && ifail == 9)
                                messageText = String.Format("On entry, nf = {0}.\n Constraint: nf >= 0.", fcol[3].Value);
                            else if (faultNumber == "16" && nums == 3 && ifail == 16)
                                messageText = String.Format("On entry, the array r has not been initialized correctly.");
                            else if (faultNumber == "-999" && nums == 3 && ifail == -999)
                                messageText = String.Format("Dynamic memory allocation failed.");

                        }
                        ///  ifail returned a nonzero (non success) value

                        PrintManager.Warning("\n  Message \n" + messageText + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                    }




                }
                catch (SelteRia e)
                {
                    // A SelteRia code replaces the native ifail before the early return.
                    ifail = e.ErrorNumber;
                    string functionName = "g13am";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");

                    return;

                }
                catch (Exception e)
                {
                    // unexpected failure
                    ifail = -9000;
                    // Any other exception becomes ifail -9000, and the warning includes only the
                    // exception message.
                    string functionName = "g13am";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
                    return;
                }
            }
        }


        /// <summary>
        /// 32-bit import of G13ASFT. Two callbacks, rsdlm and rsconv, are passed in, and l_fail
        /// comes before ifail.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13ASFT")]
        internal extern static void G13ASFT32
        (
          ref int ispace,
          Delegate_messagedlm rsdlm,
          Delegate_messagedlm rsconv,
          ref int fixedSDLM,
          ref int n,
          double[] v,
          int[] mr,
          ref int m,
          double[] par,
          ref int npar,
          ref int ishow,
          ref int inormf,
          double[] r,
          double[] rcm,
          ref int lrcm,
          out double chi,
          out int idf,
          out double siglev,
          int[] iw,
          ref int liw,
          double[] work,
          ref int lw,
          byte[] fail,
          int l_fail,
          ref int ifail
          );



        /// <summary>
        /// 64-bit import of G13ASFT. l_fail is the last argument. The callbacks must be the 64-bit
        /// delegate object for this platform.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13ASFT")]
        internal extern static void G13ASFT64
        (
          ref int ispace,
          Delegate_messagedlm rsdlm,
          Delegate_messagedlm rsconv,
          ref int fixedSDLM,
          ref int n,
          double[] v,
          int[] mr,
          ref int m,
          double[] par,
          ref int npar,
          ref int ishow,
          ref int inormf,
          double[] r,
          double[] rcm,
          ref int lrcm,
          out double chi,
          out int idf,
          out double siglev,
          int[] iw,
          ref int liw,
          double[] work,
          ref int lw,
          byte[] fail,
          ref int ifail,
          int l_fail
          );




        /// <summary>
        ///  g13as checks the consistency of a seasonal ARMA time series model as produced by the model fitting program
        ///  g13ajf. It also gives an initial point for the parameter space of the model for (non-linear) optimization
        ///  algorithms such as g13af.
        ///
        /// </summary>
        /// <returns>		
        /// No return value.
        /// 
        /// </returns>
        /// <param name="n">		
        /// The number of observations in the original series. 
        /// 
        /// </param>
        /// <param name="v">		
        /// <paramref name="mr"/>[0]  *  <paramref name="mr"/>[3]  +  <paramref name="mr"/>[4]  *  <paramref name="mr"/>[5]  +  <paramref name="mr"/>[1]  +  (<paramref name="mr"/>[0]+<paramref name="mr"/>[2]+1)  *  <paramref name="mr"/>[6] values of v must
        /// have been set to contain the vector v of autocovariances of the ARMA process produced by g13ajf.
        /// 
        /// </param>
        /// <param name="mr">		
        /// Orders of the ARIMA model from which v is obtained. mr[0], mr[1] and mr[2] are the non-seasonal
        /// autoregressive, non-seasonal moving average and non-seasonal difference respectively, and mr[3],
        /// mr[4] and mr[5] are the seasonal autoregressive, seasonal moving average and seasonal difference
        /// respectively. Setting mr[6] to zero indicates that a model with constant term is required, whereas mr[6]
        /// equal to one indicates that a model is required without a constant term.
        /// 
        /// </param>
        /// <param name="m">		
        /// the first dimension of the array rcm as declared in the (sub)program from which g13as is called
        /// 
        /// </param>
        /// <param name="par">		
        /// Holds values of parameter estimates from a model whose adequacy is being assessed.
        /// 
        /// </param>
        /// <returns>
        /// IMPORTANT NOTE :
        /// ------------------
        /// Do not change the variable for "ifail" as it's direction Must Be [out] and keep
        /// its value the way we are getting inside this function to help debugging the parameter values in cases
        /// where we are failing to get good response from the underlying native code, for which we need to have
        /// the actual value inside the ifail variable for analysis
        /// 
        /// </returns>
        /// <param name="ishow">		
        /// Indicates whether details of the initial parameter estimation should be printed.
        /// 
        /// </param>
        /// <param name="r">		
        /// Residuals from the fitted model. The 1st n  -  <paramref name="mr"/>[2]  -  <paramref name="mr"/>[0] * <paramref name="mr"/>[5]  -  <paramref name="mr"/>[1]  -  <paramref name="mr"/>[3] values of
        /// must be as produced by g13ajf.
        /// 
        /// </param>
        /// <param name="rcm">		
        /// Contains the upper triangle of the Choleski factor R of the moment matrix X¢X so that R¢R  =  X¢X; X
        /// is the matrix whose j-th row contains the partial derivatives of m with respect to the m parameters;
        /// j = 0,1, ...,m-1. If <paramref name="m"/> > 1 the I,J element of rcm will be found in rcm(I  -  1,J  -  1), I = 1,2,
        /// .......,J; J = 1,2,....m. 
        /// 
        /// </param>
        /// <param name="chi">		
        /// The joint test statistic for the hypothesis that all parameters are zero.
        /// 
        /// </param>
        /// <param name="idf">		
        /// the degrees of freedom of the asymptotic test statistic chi.
        /// 
        /// </param>
        /// <param name="siglev">		
        /// the significance level of chi.
        /// 
        /// </param>
        public static void g13as(int n, double[] v, int[] mr, int m,
          double[] par, int ishow,
          double[] r, double[,] rcm,
          out double chi, out int idf, out double siglev,
          out int ifail)
        {
            {
                chi = 0;
                idf = 0;
                siglev = 0;
                ifail = 0;
                // The native routine writes failure text here. It is parsed into tokens only when
                // ifail comes back nonzero.
                byte[] fail;      // Temporary storage for the char parameter 
                int l_fail;
                double[,] rcm_1;
                int fixedSDLM;
                int lwork;
                int inormf;
                int npar;
                int nWork;
                int[] iw;
                int naux;
                double[] work;


                try
                {

                    fail = new byte[200];
                    l_fail = 200;


                    // npar is the length of par. The native code requires it to be nonzero and
                    // equal to p + q + P + Q (fault 99993), and m must exceed it (fault 99992).
                    npar = par.GetLength(0);


                    inormf = 6;

                    // fixedSDLM is passed in the native ispace position, and lwork is passed in
                    // the native fixedSDLM position. lwork is the value changed between passes: 1
                    // for the two size queries and 0 for the computing pass.
                    fixedSDLM = 1;

                    // rcm is treated as square with side m, so the leading dimension passed to the
                    // native code equals m.
                    int lrcm = m;
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rcm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (lrcm < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rcm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }


                    // The native routine fills this m by m scratch matrix, not the caller's rcm.
                    // Its contents are copied into rcm, transposed, after the native calls.
                    rcm_1 = new double[m, lrcm];
                    // The first pass runs with one-element iw and work arrays. On return, iw[0]
                    // holds the needed integer workspace length.
                    nWork = 1;/// indicates iw
                    iw = new int[nWork];
                    naux = 1;
                    work = new double[naux];
                    lwork = 1;/// a call to determine the minimumn required

                    ifail = 1;

                    int int_ptr_size = IntPtr.Size;

                    if (int_ptr_size == 4)
                    {
                        // First pass: size query for iw. PrintManager.Message and the print
                        // delegate handle output from the native side, for example when ishow asks
                        // for details.
                        G13ASFT32(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13ASFT64(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, ref ifail, l_fail);
                    }

                    // The required integer workspace length comes back in iw[0] and is used
                    // directly as the new length. A negative value throws, and the generic catch
                    // turns that into -9000.
                    nWork = iw[0];
                    iw = new int[nWork];


                    // The second pass is still a size query (lwork 1). This time the needed double
                    // workspace length comes back in work[0], now that iw is large enough.
                    lwork = 1;

                    ifail = 1;

                    /// routine called in order to determine nWork  nAux


                    if (int_ptr_size == 4)
                    {
                        G13ASFT32(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13ASFT64(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, ref ifail, l_fail);
                    }




                    // The double length is truncated to int, so 512.0 gives naux = 512. lwork then
                    // becomes 0 so that the third pass computes chi, idf, siglev and rcm.
                    naux = (int)work[0];
                    work = new double[naux];
                    lwork = 0;

                    ifail = 1;

                    if (int_ptr_size == 4)
                    {
                        // Third pass: the real computation with both workspaces at full size. Only
                        // this pass's ifail is examined below.
                        G13ASFT32(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13ASFT64(ref fixedSDLM, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref lwork, ref n, v, mr, ref m, par, ref npar, ref ishow, ref inormf, r, rcm_1, ref lrcm, out chi, out idf, out siglev, iw, ref nWork, work, ref naux, fail, ref ifail, l_fail);
                    }


                    if (ifail != 0)
                    {
                        string messageText;
                        string functionName;
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        string fails = ascii.GetString(fail);
                        messageText = "";


                        functionName = "g13as";

                        MatchCollection fcol = Regex.Matches(fails, @"[a-zA-Z0-9---.\+]+");
                        int nums = fcol.Count;
                        if (ifail == SelteRia.LicenceNotFound)
                        {
                            messageText = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                        }
                        else if (nums > 2)
                        {
                            string faultNumber = fcol[1].Value;
                            int faultNumberInt;
                            faultNumberInt = Int32.Parse(faultNumber);

                            // For g13as, several fault numbers share ifail 1. The fault number
                            // token is what tells them apart, and the token count then picks how
                            // many values fill the message.
                            if (faultNumber == "99990" && nums == 5 && ifail == 1)
                                messageText = String.Format("On entry, first dimension of array rcm = {0} and m = {1}.\n Constraint: first dimension of array rcm >= m.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99991" && nums == 5 && ifail == 1)
                                messageText = String.Format("On entry, m = {0} and n = {1}.\n Constraint: m < n.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99974" && nums == 3 && ifail == 6)
                                messageText = String.Format("The matrix rcm could not be computed because\none of its diagonal elements was found to be non-positive.");
                            else if (faultNumber == "99992" && nums == 5 && ifail == 1)
                                messageText = String.Format("On entry, m = {0} and npar = {1}.\n Constraint: m > npar.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99993" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, npar = {0}.\n Constraint: npar != 0 and npar = p + q + P + Q.", fcol[3].Value);
                            else if (faultNumber == "99994" && nums == 5 && ifail == 1)
                                messageText = String.Format("On entry, mr[(4)-1] = {0} and mr[(6)-1] = {1}.\n Constraint: if mr[(7)-1] = 0, mr[(4)-1] = 0 and mr[(6)-1] = 0.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99995" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mr[(7)-1] = {0}.\n Constraint: mr[(7)-1] >= 0.", fcol[3].Value);
                            else if (faultNumber == "99987" && nums == 3 && ifail == 4)
                                messageText = String.Format("Excessive iterations needed to find zeros of\ndeterminental polynomials.");
                            else if (faultNumber == "99996" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mr[(6)-1] = {0}.\n Constraint: mr[(6)-1] >= 0.", fcol[3].Value);
                            else if (faultNumber == "99997" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mr[(4)-1] = {0}.\n Constraint: mr[(4)-1] >= 0.", fcol[3].Value);
                            else if (faultNumber == "99998" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mr[(3)-1] = {0}.\n Constraint: mr[(3)-1] >= 0.", fcol[3].Value);
                            else if (faultNumber == "99999" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, mr[(1)-1] = {0}.\n Constraint: mr[(1)-1] >= 0.", fcol[3].Value);
                            else if (faultNumber == "99983" && nums == 3 && ifail == 2)
                                messageText = String.Format("On entry, the seasonal moving average operator is non-invertible.");
                            else if (faultNumber == "99975" && nums == 3 && ifail == 5)
                                messageText = String.Format("On entry, one or more of the AR operators has a factor in common with one\nor more of the MA operators.");
                            else if (faultNumber == "99984" && nums == 3 && ifail == 2)
                                messageText = String.Format("On entry, the seasonal autoregressive operator is nonstationary.");
                            else if (faultNumber == "99976" && nums == 3 && ifail == 3)
                                messageText = String.Format("On entry, the elements of v are nearly identical giving near-zero variance.");
                            else if (faultNumber == "99985" && nums == 3 && ifail == 2)
                                messageText = String.Format("On entry, the non-seasonal moving average operator is non-invertible.");
                            else if (faultNumber == "99986" && nums == 3 && ifail == 2)
                                messageText = String.Format("On entry, the non-seasonal autoregressive operator is nonstationary.");
                            else if (faultNumber == "99988" && nums == 4 && ifail == 1)
                                messageText = String.Format("The work array work is too small.\nMinimum required size: {0}.", fcol[3].Value);
                            else if (faultNumber == "99989" && nums == 4 && ifail == 1)
                                messageText = String.Format("The work array iw is too small.\nMinimum required size: {0}.", fcol[3].Value);

                        }
                        ///  ifail returned a nonzero (non success) value

                        PrintManager.Warning("\n  Message \n" + messageText + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                    }

                    // The size checks on the caller's rcm are skipped when rcm is empty and m is
                    // 1. In that case nothing is copied back.
                    if (rcm.Length != 0 || m != 1)
                    {
                        // rcm must be at least m by m. A smaller array raises SelteRia -4000
                        // after the native results have already been produced. chi, idf and siglev
                        // keep their values, but ifail is replaced with -4000.
                        if (rcm.GetLength(0) < lrcm)
                            throw new SelteRia("Invalid dimension for array rcm : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        if (rcm.GetLength(1) < m)
                            throw new SelteRia("Invalid dimension for array rcm : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        if (lrcm < 0)
                            throw new SelteRia("Invalid dimension for array rcm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        if (m < 0)
                            throw new SelteRia("Invalid dimension for array rcm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }


                    // The copy runs only when both dimensions of rcm are positive. It covers the
                    // leading m by m block, and any extra rows or columns of a larger rcm are left
                    // untouched.
                    if (rcm.GetLength(0) > 0 && rcm.GetLength(1) > 0)
                    {
                        for (int i = 0; i < lrcm; i++)
                        {
                            for (int j = 0; j < m; j++)
                            {
                                // The copy is transposed, so rcm[i, j] takes rcm_1[j, i]. For
                                // example, rcm_1[0, 1] lands in rcm[1, 0]. This makes the native
                                // column-major matrix read as row, column in .NET.
                                rcm[i, j] = rcm_1[j, i];
                            }
                        }
                    }
                }
                catch (SelteRia e)
                {
                    // SelteRia codes, such as -4000 for rcm dimensions, replace the native
                    // ifail.
                    ifail = e.ErrorNumber;
                    string functionName = "g13as";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");

                    return;

                }
                catch (Exception e)
                {
                    // unexpected failure
                    ifail = -9000;
                    string functionName = "g13as";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
                    return;
                }
            }
        }


        /// <summary>
        /// 32-bit import of G13AUFT. rs is passed as bytes, followed straight away by its hidden
        /// length l_rs, and l_fail comes before ifail.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AUFT")]
        internal extern static void G13AUFT32
        (
          ref int n,
          double[] z,
          ref int m,
          ref int ngrps,
          byte[] rs,
          int l_rs,
          double[] y,
          double[] mean,
          byte[] fail,
          int l_fail,
          ref int ifail
          );


        /// <summary>
        /// 64-bit import of G13AUFT. Both hidden lengths, l_rs and then l_fail, come after ifail in
        /// that order. Swapping them would hand the native code the wrong buffer sizes.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13AUFT")]
        internal extern static void G13AUFT64
        (
          ref int n,
          double[] z,
          ref int m,
          ref int ngrps,
          byte[] rs,
          double[] y,
          double[] mean,
          byte[] fail,
          ref int ifail,
          int l_rs,
          int l_fail
          );




        /// <summary>
        ///  g13au finds grouped means or sums for a given one-dimensional array. It is designed for use with g13aa but
        ///  may also be used in conjunction with other routines.
        ///
        /// </summary>
        /// <returns>		
        /// No return value.
        /// 
        /// </returns>
        /// <param name="n">		
        /// The number of observations to be transformed.
        /// 
        /// </param>
        /// <param name="z">		
        /// The n-vector (z[0],z[1],...z[n-1]).
        /// 
        /// </param>
        /// <param name="m">		
        /// The value of n/ngrps.
        /// 
        /// </param>
        /// <param name="ngrps">		
        /// The number of grouped means or sums to be computed.
        /// 
        /// </param>
        /// <param name="rs">		
        /// Indicates exactly what calculations are to be performed on the input data.
        /// 
        /// </param>
        /// <returns>
        /// IMPORTANT NOTE :
        /// ------------------
        /// Do not change the variable for "ifail" as it's direction Must Be [out] and keep
        /// its value the way we are getting inside this function to help debugging the parameter values in cases
        /// where we are failing to get good response from the underlying native code, for which we need to have
        /// the actual value inside the ifail variable for analysis
        /// 
        /// </returns>
        /// <param name="y">		
        /// An ngrps-vector of results. If rs  =  'M', y[j] contains the difference between z[j*m+m-1] and z[j*m]
        /// for j  =  0,1,...ngrps-1. For all other values of rs, y[j] contains the sum of z[j*m+i] for
        /// i  =  0,1,...,m-1.
        /// 
        /// </param>
        /// <param name="mean">		
        /// An ngrps-vector of results. If rs = 'A', y[j] contains the arithmetic mean of z[j*m+i] for
        /// i = 0,1,...,m-1. If rs = 'G', y[j] contains the geometric mean of z[j*m+1] for i = 0,1,...,m-1.
        /// For all other values of rs, mean may be a vector of length less than ngrps, e.g. unitlength.
        /// 
        /// </param>
        public static void g13au(int n, double[] z, int m,
          int ngrps, string rs, double[] y, double[] mean, out int ifail)
        {
            {
                ifail = 0;
                byte[] fail;      // Temporary storage for the char parameter 
                int l_fail;
                byte[] rs_1;
                int l_rs;


                try
                {

                    fail = new byte[200];
                    l_fail = 200;


                    // An empty rs becomes a single space, so one byte is always sent. The native
                    // code reports a space as an invalid rs (fault 99996, ifail 2). A null rs
                    // throws here and is reported as -9000.
                    if (rs.Length == 0)
                    {
                        rs = " ";
                    }
                    else
                    {
                        // Only the first character is kept, in upper case, so "mean" is sent as
                        // "M". The native routine receives exactly one character.
                        rs = rs.Substring(0, 1).ToUpper();
                    }

                    rs_1 = new byte[1];


                    // rs is copied into the one-byte buffer, and l_rs is then set to 1 to match
                    // it.
                    rs_1 = MelraFen.GetByteArrayFromString(rs, 1, rs_1);
                    l_rs = 1;
                    // Single native call; g13au has no workspace query. y and mean must already be
                    // sized by the caller.
                    ifail = 1;

                    int int_ptr_size = IntPtr.Size;

                    if (int_ptr_size == 4)
                    {
                        G13AUFT32(ref n, z, ref m, ref ngrps, rs_1, l_rs, y, mean, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13AUFT64(ref n, z, ref m, ref ngrps, rs_1, y, mean, fail, ref ifail, l_rs, l_fail);
                    }




                    if (ifail != 0)
                    {
                        string messageText;
                        string functionName;
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        string fails = ascii.GetString(fail);
                        messageText = "";


                        functionName = "g13au";

                        MatchCollection fcol = Regex.Matches(fails, @"[a-zA-Z0-9---.\+]+");
                        int nums = fcol.Count;
                        if (ifail == SelteRia.LicenceNotFound)
                        {
                            messageText = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                        }
                        else if (nums > 2)
                        {
                            string faultNumber = fcol[1].Value;
                            int faultNumberInt;
                            faultNumberInt = Int32.Parse(faultNumber);

                            // The rs value echoed back in the message is the third-value token. A
                            // space is not a token, so for a blank rs the token count differs and
                            // no message text is chosen.
                            if (faultNumber == "99996" && nums == 4 && ifail == 2)
                                messageText = String.Format("On entry, rs is not valid: rs = '{0}'.", fcol[3].Value);
                            else if (faultNumber == "99997" && nums == 6 && ifail == 1)
                                messageText = String.Format("On entry, n = {0}, m = {1}\nand ngrps = {2}.\n Constraint: ngrps = n / m.", fcol[3].Value, fcol[4].Value, fcol[5].Value);
                            else if (faultNumber == "99998" && nums == 5 && ifail == 1)
                                messageText = String.Format("On entry, n = {0} and m = {1}.\n Constraint: n >= m.", fcol[3].Value, fcol[4].Value);
                            else if (faultNumber == "99999" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, m = {0}.\n Constraint: m >= 2.", fcol[3].Value);

                        }
                        ///  ifail returned a nonzero (non success) value

                        PrintManager.Warning("\n  Message \n" + messageText + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                    }




                }
                catch (SelteRia e)
                {
                    // A SelteRia code replaces the native ifail before the early return.
                    ifail = e.ErrorNumber;
                    string functionName = "g13au";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");

                    return;

                }
                catch (Exception e)
                {
                    // unexpected failure
                    ifail = -9000;
                    // Other exceptions, including a null rs or a non-numeric fault token, become
                    // -9000.
                    string functionName = "g13au";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
                    return;
                }
            }
        }


        /// <summary>
        /// 32-bit import of G13BAFT. l_fail comes before ifail.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13BAFT")]
        internal extern static void G13BAFT32
        (
          ref int mode,
          double[] y,
          ref int ny,
          int[] mr,
          ref int nmr,
          double[] par,
          ref int npar,
          ref double cy,
          double[] w,
          ref int nw,
          double[] b,
          ref int nb,
          byte[] fail,
          int l_fail,
          ref int ifail
          );


        /// <summary>
        /// 64-bit import of G13BAFT. l_fail comes after ifail, to match the native argument order
        /// on this platform.
        /// </summary>
        [DllImport(JalraTro.DLLname, CallingConvention = CallingConvention.StdCall, EntryPoint = "G13BAFT")]
        internal extern static void G13BAFT64
        (
          ref int mode,
          double[] y,
          ref int ny,
          int[] mr,
          ref int nmr,
          double[] par,
          ref int npar,
          ref double cy,
          double[] w,
          ref int nw,
          double[] b,
          ref int nb,
          byte[] fail,
          ref int ifail,
          int l_fail
          );




        /// <summary>
        ///  g13ba calculates the values of the unobservable white noise that will generate the input time series through the
        ///  given non-seasonal and seasonal ARIMA time series model.
        ///
        /// </summary>
        /// <returns>		
        /// No return value.
        /// 
        /// </returns>
        /// <param name="y">		
        /// The input time series, y[0] is the earliest element and y[ny-1] is the latest.
        /// 
        /// </param>
        /// <param name="ny">		
        /// The length of the input time series.
        /// 
        /// </param>
        /// <param name="mr">		
        /// The orders vector defining the model to be fitted.
        /// 
        /// </param>
        /// <param name="nmr">		
        /// The length of the orders vector.
        /// 
        /// </param>
        /// <param name="par">		
        /// Values for the parameter estimates which define the process.
        /// 
        /// </param>
        /// <param name="cy">		
        /// controls the actions of g13ba.
        /// 
        /// </param>
        /// <returns>
        /// IMPORTANT NOTE :
        /// ------------------
        /// Do not change the variable for "ifail" as it's direction Must Be [out] and keep
        /// its value the way we are getting inside this function to help debugging the parameter values in cases
        /// where we are failing to get good response from the underlying native code, for which we need to have
        /// the actual value inside the ifail variable for analysis
        /// 
        /// </returns>
        /// <param name="b">		
        /// If mode = 0, b must be of length at least 5; the values of b are not set.
        /// If mode = 1, b must be of length at least n; the following values will be assigned to b[0][1] ....., b[n-1].
        /// If y[i] is any missing value indicator, then b[i] is set to our approximation of its true value,
        /// else b[i] contains the one step ahead forecast of y[i] computed only using y[0], y[1], ..., y[i-1].
        /// If mode = 1 and 0 <= < n, b[0][1] ....., b[i-1] are required to contain un-transformed values and are
        /// unchanged on exit.
        /// If mode = 1 and  >= n, b[0][1] ....., b[n-1] must contain transformed values in accordance to the
        /// choice of and the values of b[i] is returned as the true difference of y[i]; y[0], y[1],..,y[<-1]
        /// - b[0], b[1], . . . , b[ - 1]
        /// b[i] = y[i] - .
        /// y[i- 1], y[i-2], . . . .,y[i - ]) - b[i - 1], b[i - 2], . . . . ,b[i- ] + is any missing value indicator
        /// Otherwise, b[i] is the true difference of y[i]: y[i] - y[i - ] - y[i - 1] - y[i- - 1] + y[i - - 1] - y[i -
        /// - 1]
        /// b[i] = y[i] - - - + -
        /// .
        /// + y[i-],...,y[i -  -  1], b[i - 1],...,b[i -  -  ] + p p p
        /// where p is the seasonal cycle length. are the non-zero elements of b that are multiplied by the
        /// associated non-zero parameter in the ARIMA model, whereas is a 1 by p matrix with
        /// elements , , , .....,
        /// 
        /// </param>
        public static void g13ba(double[] y, int ny, int[] mr, int nmr,
          double[] par, double cy, double[] b,
          out int ifail)
        {
            {
                ifail = 0;
                byte[] fail;      // Temporary storage for the char parameter 
                int l_fail;
                int npar;
                int nb_L;
                double[] w;
                int nw;
                int mode;

                try
                {

                    fail = new byte[200];
                    l_fail = 200;


                    // npar comes from the length of par. If it does not fit mr, the native code
                    // reports fault 99997 with ifail 3.
                    npar = par.GetLength(0);
                    // The real length of b is passed, so the native code can report fault 99994
                    // with the minimum size it needs.
                    nb_L = b.GetLength(0);
                    // Workspace query. The mode 1 pass with a one-element w returns the needed
                    // length in w[0].
                    nw = 1;/// dummy indicates nw
                    w = new double[nw];

                    mode = 1;

                    ifail = 1;

                    int int_ptr_size = IntPtr.Size;

                    if (int_ptr_size == 4)
                    {
                        // Size-query pass. It uses the same y, mr, par and cy as the real pass, so
                        // the returned length fits that pass.
                        G13BAFT32(ref mode, y, ref ny, mr, ref nmr, par, ref npar, ref cy, w, ref nw, b, ref nb_L, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13BAFT64(ref mode, y, ref ny, mr, ref nmr, par, ref npar, ref cy, w, ref nw, b, ref nb_L, fail, ref ifail, l_fail);
                    }


                    // The length is returned as a double and truncated. For example, 1024.0 gives
                    // nw = 1024. A negative value throws, and the generic catch turns that into
                    // -9000.
                    nw = (int)w[0];
                    w = new double[nw];

                    // mode 0 runs the real filtering with the full-size workspace and fills b.
                    mode = 0;

                    ifail = 1;

                    if (int_ptr_size == 4)
                    {
                        G13BAFT32(ref mode, y, ref ny, mr, ref nmr, par, ref npar, ref cy, w, ref nw, b, ref nb_L, fail, l_fail, ref ifail);
                    }
                    else
                    {
                        G13BAFT64(ref mode, y, ref ny, mr, ref nmr, par, ref npar, ref cy, w, ref nw, b, ref nb_L, fail, ref ifail, l_fail);
                    }




                    // Only the real pass's ifail is checked. A size-query failure that leaves a
                    // usable w[0] is overwritten by the second call.
                    if (ifail != 0)
                    {
                        string messageText;
                        string functionName;
                        ASCIIEncoding ascii = new ASCIIEncoding();
                        string fails = ascii.GetString(fail);
                        messageText = "";


                        functionName = "g13ba";

                        MatchCollection fcol = Regex.Matches(fails, @"[a-zA-Z0-9---.\+]+");
                        int nums = fcol.Count;
                        if (ifail == SelteRia.LicenceNotFound)
                        {
                            messageText = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                        }
                        else if (nums > 2)
                        {
                            string faultNumber = fcol[1].Value;
                            int faultNumberInt;
                            faultNumberInt = Int32.Parse(faultNumber);

                            // The native fault numbers here do not equal ifail, so both must
                            // match. The -999 memory case is recognised through fault 99990.
                            if (faultNumber == "99991" && nums == 3 && ifail == 9)
                                messageText = String.Format("The initial values of the filtered series are\nindeterminate for the given models.");
                            else if (faultNumber == "99992" && nums == 3 && ifail == 8)
                                messageText = String.Format("The orders vector for the ARIMA model is invalid.");
                            else if (faultNumber == "99993" && nums == 3 && ifail == 7)
                                messageText = String.Format("The orders vector for the filtering model is invalid.");
                            else if (faultNumber == "99994" && nums == 4 && ifail == 6)
                                messageText = String.Format("The array b is too small.\nMinimum required size: {0}.", fcol[3].Value);
                            else if (faultNumber == "99995" && nums == 4 && ifail == 5)
                                messageText = String.Format("The work array wa is too small.\nMinimum required size: {0}.", fcol[3].Value);
                            else if (faultNumber == "99996" && nums == 4 && ifail == 4)
                                messageText = String.Format("On entry, ny is too small to carry out requested filtering:\n ny = {0}.", fcol[3].Value);
                            else if (faultNumber == "99997" && nums == 4 && ifail == 3)
                                messageText = String.Format("On entry, npar is inconsistent with mr: npar = {0}.", fcol[3].Value);
                            else if (faultNumber == "99998" && nums == 3 && ifail == 2)
                                messageText = String.Format("On entry, the orders vector mr is invalid.");
                            else if (faultNumber == "99999" && nums == 4 && ifail == 1)
                                messageText = String.Format("On entry, nmr = {0}.\n Constraint: nmr = 7 , 14.", fcol[3].Value);
                            else if (faultNumber == "99990" && nums == 3 && ifail == -999)
                                messageText = String.Format("Dynamic memory allocation failed.");

                        }
                        ///  ifail returned a nonzero (non success) value

                        PrintManager.Warning("\n  Message \n" + messageText + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");
                    }




                }
                catch (SelteRia e)
                {
                    // A SelteRia code replaces the native ifail before the early return.
                    ifail = e.ErrorNumber;
                    string functionName = "g13ba";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");

                    return;

                }
                catch (Exception e)
                {
                    // unexpected failure
                    ifail = -9000;
                    // Any other exception becomes -9000, and the native ifail is not kept.
                    string functionName = "g13ba";
                    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
                    return;
                }
            }
        }




    }
}
