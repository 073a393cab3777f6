using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
  /// [NP3586/21] provides namespace for g13 chapter
  public static partial class G13
  {
    [System.Runtime.InteropServices.DllImportAttribute("DTW3A02DA.dll", EntryPoint="G13FGFT")]
     private extern static void 
    G13FGFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int iemode, byte[] dist, int dist_len, [In] double[] yt, [In] double[,] x, ref int ldx, ref int num, ref int ip, ref int iq, ref int nreg, ref int mn, ref int npar, [In,Out] double[] theta, [Out] double[] se, [Out] double[] sc, [Out] double[,] covr, ref int ldcovr, ref double hp, [Out] double[] et, [Out] double[] ht, out double lgf, ref int copts_boolean_int, ref int maxit, ref double tol, [Out] double[] work, ref int lwork, byte[] errbuf, int errbuf_len, ref int ifail);
    [System.Runtime.InteropServices.DllImportAttribute("DTW6402DA.dll", EntryPoint="G13FGFT")]
     private extern static void 
    G13FGFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int iemode, byte[] dist, [In] double[] yt, [In] double[,] x, ref int ldx, ref int num, ref int ip, ref int iq, ref int nreg, ref int mn, ref int npar, [In,Out] double[] theta, [Out] double[] se, [Out] double[] sc, [Out] double[,] covr, ref int ldcovr, ref double hp, [Out] double[] et, [Out] double[] ht, out double lgf, ref int copts_boolean_int, ref int maxit, ref double tol, [Out] double[] work, ref int lwork, byte[] errbuf, ref int ifail, long dist_len, long errbuf_len);
    /// <summary>
    /// g13fg computes maximum likelihood estimates of the parameters of a general time series model, with optionally regression variables included
    /// </summary>
    /// <param name="dist">
    ///  
    ///           The distribution of the noise term in the time series model 
    /// </param>
    /// <param name="yt">
    ///  
    ///           The series 
    /// </param>
    /// <param name="x">
    ///  
    ///  2 dimensional array of dimension (num,nreg)
    ///  x[ i - 1,  k - 1]     contains the  kth  regression variable at time point  i , for  i = 1,2 , ... num and  k = 1,2 , ... nreg
    /// </param>
    /// <param name="num">
    ///  
    ///           num, the number of observations in the time series 
    /// </param>
    /// <param name="ip">
    ///  
    ///           The order of the autoregressive part of the model (i.e., the  p  in  ARIMA ( p ,  d ,  q ) ) 
    /// </param>
    /// <param name="iq">
    ///  
    ///           The order of the moving average part of the model plus  1  (i.e., the  q in  ARIMA ( p ,  d ,  q )) 
    /// </param>
    /// <param name="nreg">
    ///  
    ///           The number of regression variables that are supplied. Set  nreg  $ = 0 $ when no such variables are to be included. Note that the  0 th order regression constant is always included, when mn $ = 1 $ as explained in mn below 
    ///  Constraint:    nreg $ ≥ 0 $ . 
    /// </param>
    /// <param name="mn">
    ///  
    ///           Controls whether the constant term should be included or not 
    ///  The constant term is included  
    ///  The constant term is not included 
    /// </param>
    /// <param name="npar">
    ///  
    ///           The total number of parameters in the model 
    /// </param>
    /// <param name="theta">
    ///  
    ///  array of dimension  ( npar )
    ///  On exit:   A first estimate of the parameters 
    /// </param>
    /// <param name="se">
    ///  
    ///  array of dimension  ( npar )
    ///  On exit:   The estimated standard error of the parameters 
    /// </param>
    /// <param name="sc">
    ///  
    ///  array of dimension  ( npar )
    ///  On exit:   Some measure of uncertainty that can be associated with the parameter estimates. Roughly speaking it is the s . d . of the estimates if they follow a t distribution with residual degrees of freedom 
    /// </param>
    /// <param name="covr">
    ///  
    ///  2 dimensional array of dimension (npar,npar)
    ///  covr[ i - 1,  j - 1]     contains the (  i ,  j)th element of the estimated variance-covariance matrix, for  i = 1,2 , ... npar and  j = 1,2 , ... npar
    /// </param>
    /// <param name="hp">
    ///  
    ///  On exit:   The estimate of $h=\mathrm{ln}(\mathrm{var}(a))$ 
    /// </param>
    /// <param name="et">
    ///  
    ///  array of dimension  ( num  +   ip  -  iq  +  1 ) 
    ///  
    ///  On exit:    et [ j  - 1] is the forecast of   $ {x}_{j-1} $   made at time  j , for  j  = 1, $2$ , … ,  num   +   ip  $-$   iq  +  1 
    /// </param>
    /// <param name="ht">
    ///  
    ///  array of dimension  ( num  +   ip  -  iq  +  1 ) 
    ///  
    ///  On exit:    ht [ j  - 1] is the conditional variance of the noise 
    /// </param>
    /// <param name="lgf">
    ///  
    ///  On exit:   The log-likelihood function of the fitted model 
    /// </param>
    /// <param name="copts">
    ///  
    ///           Set  copts  = true to suppress the printing of diagnostic information at each iteration 
    /// </param>
    /// <param name="maxit">
    ///  
    ///           Limits the number of iterations of the minimization procedure. If a value of zero is given a value one thousand is used by default 
    /// </param>
    /// <param name="tol">
    ///  
    ///           If a strictly positive value is supplied the iterations are terminated when the relative change in the log-likelihood value is less than the specified amount. If a value of zero is chosen then the iterations are terminated only if no help can be gained from steepest descent, and in this instance it is indicative that no further maximization is possible 
    /// </param>
    /// <param name="ifail">
    ///  
    ///           NE_BOOLEAN_ILLEGAL 
    ///  On entry,   $ {\mathbf{copts}}=#↑% $ . 
    ///  Constraint: if there are no regression variables ( nreg $ = 0 $ ), then copts is unused and thus can only be supplied as default value. 
    ///  
    ///  
    ///  The log-likelihood is not increasing 
    ///  Supplied value of 'copts' not relevant for nreg = 0  . Default value of ' copts ' has been used. 
    ///  No useful information was found while calculating the initial estimates, inconsistent with the supplied model 
    ///     Your model cannot be fitted, possibly as a result of constraints. Try fewer ARMA parameters or loosen the constraints. Put in some constant terms 
    ///  NE_AR_POLY 
    ///  Autoregressive polynomial is not stationary 
    ///  
    ///           On optional entry   $ {\mathbf{copts}}=#↑% $ , and lgf $ = 1.0 E$$30$ . 
    ///  Constraint: this should be only the case when start values are supplied with too low accuracy, hence it is impossible to compute even crude estimates. Set tol lower or provide better start values (as output from another call). 
    /// </param>
    public static void
    g13fg(string dist, double[] yt, double[,] x, int num, int ip, int iq, int nreg, int mn, int npar, double[] theta, double[] se, double[] sc, double[,] covr, ref double hp, double[] et, double[] ht, out double lgf, bool copts, int maxit, double tol, out int ifail)
    {
      // lgf and ifail are assigned first so that both out parameters have values even when an
      // exception escapes before the native call.
      lgf = 0.0;
      ifail = 0;
      try
      {
        byte[] errbuf = new byte[200];
        int errbuf_len = 200;
        // The native side reads a single character for dist. An empty string becomes one blank so
        // that the byte array is never empty; any longer string is cut to its first character and
        // uppercased.
        if (dist.Length == 0)
        {
          dist = " ";
        }
        else
        {
          dist = dist.Substring(0, 1).ToUpper();
        }
        int sortorder_local = 1;
        byte[] dist_local = new byte[1];
        dist_local = MelraFen.GetByteArrayFromString(dist, 1, dist_local);
        int num_local = num;
        // The covariance leading dimension is fixed to npar, so covr_local is square npar by npar.
        // For npar = 4 it holds 16 values.
        int ldcovr_local = npar;
        int copts_local = MelraFen.getIntValFromBool(copts);
        int lwork_local = 1;
        // The size checks are skipped only when x is empty and nreg is exactly 1. Otherwise x must
        // cover at least num rows and nreg columns before the transpose loop reads from it.
        if ((x.Length != 0 || nreg != 1))
        {
          if (x.GetLength(0) < num)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          if (x.GetLength(1) < nreg)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          if (num < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          if (nreg < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        // The native routine takes x transposed, as nreg rows by num columns, so x[i, k] is copied
        // to x_local[k, i]. For example, with num = 3 and nreg = 2, x[2, 1] lands in x_local[1,
        // 2].
        double[,] x_local = new double[nreg, num];
        // When x has a zero dimension nothing is copied and x_local stays all zeros with shape
        // (nreg, num).
        if ((x.GetLength(0) > 0 && x.GetLength(1) > 0))
        {
          for (int i_local = 0; i_local < num; i_local++)
          {
            for (int j_local = 0; j_local < nreg; j_local++)
            {
              x_local[j_local, i_local] = x[i_local, j_local];
            }
          }
        }
        if (npar < 0)
        {
          throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        if (ldcovr_local < 0)
        {
          throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        // covr_local is filled natively in the transposed layout and copied back into covr only
        // after the solve.
        double[,] covr_local = new double[npar, ldcovr_local];
        int work_len = 1;
        double[] work_local = new double[work_len];
        int sorder_local = 1;
        //query for lwork
        ifail = 1;
        // IntPtr.Size picks the 32-bit or 64-bit library. The two entry points differ in argument
        // order: the 32-bit one takes each string length right after its buffer, while the 64-bit
        // one takes all lengths as trailing long values.
        if (System.IntPtr.Size == 4)
        {
          G13FGFT32(ref sortorder_local, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref sorder_local, dist_local, 1, yt, x_local, ref num_local, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, covr_local, ref ldcovr_local, ref hp, et, ht, out lgf, ref copts_local, ref maxit, ref tol, work_local, ref work_len, errbuf, errbuf_len, ref ifail);
        }
        else
        {
          G13FGFT64(ref sortorder_local, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref sorder_local, dist_local, yt, x_local, ref num_local, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, covr_local, ref ldcovr_local, ref hp, et, ht, out lgf, ref copts_local, ref maxit, ref tol, work_local, ref work_len, errbuf, ref ifail, 1, (long)errbuf_len);
        }
        // The first native call is a workspace-size query: with a one-element work array and
        // sorder set to 1, the library writes the required length into work_local[0]. The buffer
        // is then reallocated to that size before the real solve.
        lwork_local = (int)work_local[0];
        work_len = lwork_local;
        work_local = new double[lwork_local];
        //solver call
        sorder_local = 0;
        ifail = 1;
        if (System.IntPtr.Size == 4)
        {
          G13FGFT32(ref sortorder_local, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref sorder_local, dist_local, 1, yt, x_local, ref num_local, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, covr_local, ref ldcovr_local, ref hp, et, ht, out lgf, ref copts_local, ref maxit, ref tol, work_local, ref work_len, errbuf, errbuf_len, ref ifail);
        }
        else
        {
          G13FGFT64(ref sortorder_local, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref sorder_local, dist_local, yt, x_local, ref num_local, ref num, ref ip, ref iq, ref nreg, ref mn, ref npar, theta, se, sc, covr_local, ref ldcovr_local, ref hp, et, ht, out lgf, ref copts_local, ref maxit, ref tol, work_local, ref work_len, errbuf, ref ifail, 1, (long)errbuf_len);
        }
        //Check scalar output error flags
        if ((ifail != 0))
        {
          string Warning_string = "";
          string Function_name = "g13fg";
          System.Text.ASCIIEncoding encoding_object = new System.Text.ASCIIEncoding();
          // The native error buffer is decoded as ASCII and split into alphanumeric tokens. Token
          // 1 is the numeric message code and, when there are four tokens, token 3 is the
          // offending value inserted into the warning text.
          string temp_string = encoding_object.GetString(errbuf);
          MatchCollection mc = Regex.Matches(temp_string, "[a-zA-Z0-9---.\\+]+");
          int no_of_matches = mc.Count;
          // -399 is checked before the buffer tokens, so a licence failure always gets the fixed
          // licence text whatever the buffer holds.
          if ((ifail == -399))
          {
            Warning_string = String.Format("Licence Key not found :\n {0}", "The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if ((no_of_matches > 2))
          {
            string errorString = mc[1].Value;
            // Int32.Parse throws on a non-numeric token. The general catch below then reports
            // ifail -9000 instead of the library's code.
            int errorNumber = Int32.Parse(errorString);
            // A message is chosen only when the code, the token count and ifail all match. Any
            // other combination leaves Warning_string empty, but the warning line with ifail is
            // still printed.
            if (((errorString == "99990") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, npar has an invalid value: npar = ", mc[3].Value + ".");
            }
            else if (((errorString == "99991") & (no_of_matches == 3) && ifail == 4))
            {
              Warning_string = String.Format("{0}", "The information matrix is not positive definite.");
            }
            else if (((errorString == "99992") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, num = ", mc[3].Value + ".\n Constraint: Math.Max( ip, iq) <= num.");
            }
            else if (((errorString == "99983") & (no_of_matches == 3) && ifail == 7))
            {
              Warning_string = String.Format("{0}", "No feasible model parameters could be found.");
            }
            else if (((errorString == "99993") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, maxit = ", mc[3].Value + ".\n Constraint: maxit > 0.");
            }
            else if (((errorString == "99984") & (no_of_matches == 3) && ifail == 6))
            {
              Warning_string = String.Format("{0}", "The log-likelihood cannot be optimized any further.");
            }
            else if (((errorString == "99994") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, first dimension of array x = ", mc[3].Value + ".\n Constraint: first dimension of array x >= num.");
            }
            else if (((errorString == "99985") & (no_of_matches == 3) && ifail == 5))
            {
              Warning_string = String.Format("{0}", "The maximum number of iterations has been reached.");
            }
            else if (((errorString == "99995") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, dist not valid: dist = '", mc[3].Value + "'.");
            }
            else if (((errorString == "99986") & (no_of_matches == 3) && ifail == 3))
            {
              Warning_string = String.Format("{0}", "On entry, the matrix x is not full rank.");
            }
            else if (((errorString == "99996") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, iq = ", mc[3].Value + ".\n Constraint: iq >= 1.");
            }
            else if (((errorString == "99987") & (no_of_matches == 4) && ifail == 2))
            {
              Warning_string = String.Format("{0}{1}", "On entry, lwork has an invalid value lwork = ", mc[3].Value + ".");
            }
            else if (((errorString == "99988") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, first dimension of array covr = ", mc[3].Value + ".\n Constraint: first dimension of array covr >= npar.");
            }
            else if (((errorString == "99997") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, ip = ", mc[3].Value + ".\n Constraint: ip >= 0.");
            }
            else if (((errorString == "99998") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, mn = ", mc[3].Value + ".\n Constraint: mn = 0 , 1.");
            }
            else if (((errorString == "99989") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, npar = ", mc[3].Value + ".\n Constraint: npar < 20.");
            }
            else if (((errorString == "99999") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, nreg = ", mc[3].Value + ".\n Constraint: nreg >= 0.");
            }
            else if (((errorString == "88888") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, num = ", mc[3].Value + ".\n Constraint: num >= nreg + mn.");
            }
            else if (((no_of_matches == 3) && ifail == -999))
            {
              Warning_string = String.Format("{0}", "Dynamic memory allocation failed.");
            }
          }
          // Failures are reported through PrintManager.Warning and not thrown, so callers must
          // inspect ifail. Output arrays may hold partial results when it is nonzero.
          PrintManager.Warning("\n  Message \n" + Warning_string +
                               "\n    Call to    " + Function_name + " returned with ifail = " + ifail + "\n");
        }
        //outputarray or arglocal2d case
        if ((covr.Length != 0 || npar != 1))
        {
          if (covr.GetLength(0) < ldcovr_local)
          {
            throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          if (covr.GetLength(1) < npar)
          {
            throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          if (ldcovr_local < 0)
          {
            throw new SelteRia("Invalid dimension for array covr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          if (npar < 0)
          {
            throw new SelteRia("Invalid dimension for array covr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        // The copy transposes back from covr_local, so covr[i, j] = covr_local[j, i] for i and j
        // below npar.
        if ((covr.GetLength(0) > 0 && covr.GetLength(1) > 0))
        {
          for (int i_local = 0; i_local < ldcovr_local; i_local++)
          {
            for (int j_local = 0; j_local < npar; j_local++)
            {
              covr[i_local, j_local] = covr_local[j_local, i_local];
            }
          }
        }
      }
      catch (SelteRia selteria)
      {
        // Wrapper-side validation errors carry -4000, which becomes ifail; other managed
        // exceptions map to -9000.
        ifail = selteria.ErrorNumber;
        string Function_name = "g13fg";
        PrintManager.Warning("\n  Message : " + selteria.Message +
                             "\n   Call to   " + Function_name + " returned with ifail " + ifail + "\n");
      }
      catch (Exception exception)
      {
        ifail = -9000;
        string Function_name = "g13fg";
        PrintManager.Warning("\n  Message : " + exception.Message +
                             "\n    Call to   " + Function_name + " returned with ifail -9000, execution failed. ");
      }
    }
    [System.Runtime.InteropServices.DllImportAttribute("DTW3A02DA.dll", EntryPoint="G13FHFT")]
     private extern static void 
    G13FHFT32(ref int num, ref int nt, ref int ip, ref int iq, [In] double[] theta, [Out] double[] fht, [In] double[] ht, [In] double[] et, byte[] errbuf, int errbuf_len, ref int ifail);
    [System.Runtime.InteropServices.DllImportAttribute("DTW6402DA.dll", EntryPoint="G13FHFT")]
     private extern static void 
    G13FHFT64(ref int num, ref int nt, ref int ip, ref int iq, [In] double[] theta, [Out] double[] fht, [In] double[] ht, [In] double[] et, byte[] errbuf, ref int ifail, long errbuf_len);
    /// <summary>
    ///  computes forecast functions for the general non-seasonal time series model
    /// </summary>
    /// <param name="num">
    ///  
    ///           num, the number of observations in the time series supplied to  g13fg  
    /// </param>
    /// <param name="nt">
    ///  
    ///           The number of time points in the future at which the forecast is to be computed 
    /// </param>
    /// <param name="ip">
    ///  
    ///           The order of the autoregressive part of the model (i.e., the  p  in  ARIMA ( p ,  d ,  q ) ) 
    /// </param>
    /// <param name="iq">
    ///  
    ///           The order of the moving average part of the model plus  1  (i.e., the  q in  ARIMA ( p ,  d ,  q )) 
    /// </param>
    /// <param name="theta">
    ///  
    ///  array of dimension ( num  +   ip  -  iq  +  1 ) 
    ///  
    ///  Estimated parameters 
    /// </param>
    /// <param name="fht">
    ///  
    ///  array of dimension  ( nt ) 
    ///  
    ///  On exit:   The  nt  forecasts of  x    nt @1 
    /// </param>
    /// <param name="ht">
    ///  
    ///  source: g13fg
    ///  array of dimension ( num  +   ip  -  iq  +  1 ) 
    ///  
    ///  Conditional variance of noise 
    /// </param>
    /// <param name="et">
    ///  
    ///  source: g13fg
    ///  array of dimension ( num  +   ip  -  iq ) 
    ///  
    ///  Forecast errors 
    /// </param>
    /// <param name="ifail">
    ///  
    ///  
    ///  
    ///  
    ///           During Execution: NE_AR_POLY 
    ///  Autoregressive polynomial is not stationary 
    /// </param>
    public static void
    g13fh(int num, int nt, int ip, int iq, double[] theta, double[] fht, double[] ht, double[] et, out int ifail)
    {
      // ifail starts at 0 so that the out parameter is set on every path; it is overwritten with 1
      // just before the native call.
      ifail = 0;
      try
      {
        byte[] errbuf = new byte[200];
        int errbuf_len = 200;
        // Unlike g13fg, this wrapper makes no size checks: theta, fht, ht and et go straight to
        // the native routine, which relies on the lengths given in the parameter docs.
        ifail = 1;
        if (System.IntPtr.Size == 4)
        {
          G13FHFT32(ref num, ref nt, ref ip, ref iq, theta, fht, ht, et, errbuf, errbuf_len, ref ifail);
        }
        else
        {
          G13FHFT64(ref num, ref nt, ref ip, ref iq, theta, fht, ht, et, errbuf, ref ifail, (long)errbuf_len);
        }
        if ((ifail != 0))
        {
          string Warning_string = "";
          string Function_name = "g13fh";
          System.Text.ASCIIEncoding encoding_object = new System.Text.ASCIIEncoding();
          string temp_string = encoding_object.GetString(errbuf);
          MatchCollection mc = Regex.Matches(temp_string, "[a-zA-Z0-9---.\\+]+");
          int no_of_matches = mc.Count;
          if ((ifail == -399))
          {
            Warning_string = String.Format("Licence Key not found :\n {0}", "The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if ((no_of_matches > 2))
          {
            // Token 1 of the error buffer is the message code. The codes here carry different
            // meanings from the same codes in g13fg, so the two tables must not be shared.
            string errorString = mc[1].Value;
            int errorNumber = Int32.Parse(errorString);
            if (((errorString == "99995") & (no_of_matches == 4) && ifail == 1))
            {
              // The stated limit is on the larger of ip - 1 and iq - 1. For example, ip = 22 and
              // iq = 5 gives 21, which exceeds 20.
              Warning_string = String.Format("{0}{1}", "On entry, Math.Max((( ip)-1),(( iq)-1)) = ", mc[3].Value + ".\n Constraint: Math.Max((( ip)-1),(( iq)-1)) <= 20.");
            }
            else if (((errorString == "99996") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, num = ", mc[3].Value + ".\n Constraint: Math.Max( ip, iq) <= num.");
            }
            else if (((errorString == "99997") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, nt = ", mc[3].Value + ".\n Constraint: nt > 0.");
            }
            else if (((errorString == "99998") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, iq = ", mc[3].Value + ".\n Constraint: iq >= 1.");
            }
            else if (((errorString == "99999") & (no_of_matches == 4) && ifail == 1))
            {
              Warning_string = String.Format("{0}{1}", "On entry, ip = ", mc[3].Value + ".\n Constraint: ip >= 0.");
            }
          }
          PrintManager.Warning("\n  Message \n" + Warning_string +
                               "\n    Call to    " + Function_name + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia selteria)
      {
        ifail = selteria.ErrorNumber;
        string Function_name = "g13fh";
        PrintManager.Warning("\n  Message : " + selteria.Message +
                             "\n   Call to   " + Function_name + " returned with ifail " + ifail + "\n");
      }
      catch (Exception exception)
      {
        ifail = -9000;
        string Function_name = "g13fh";
        PrintManager.Warning("\n  Message : " + exception.Message +
                             "\n    Call to   " + Function_name + " returned with ifail -9000, execution failed. ");
      }
    }
  }
}
