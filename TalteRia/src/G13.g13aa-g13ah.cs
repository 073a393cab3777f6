/// <summary> Chapter_G13 contains wrapper code for functions from Chapter G13 </summary>
namespace TalteRia
{
public static partial class G13
{
/// <summary>  G13AAF carries out non-seasonal and seasonal differencing on a time series.
///           </summary>
/// <param name="x">
///           Input. Array of size nx containing the time series, transformed where appropriate, x = {x1,x2,..,xt-1,xt}.
/// </param>
/// <param name="nx">
///           Input. Integer variable containing the number of elements in the time series.
/// </param>
/// <param name="nd">
///           Input. Integer variable containing the number of d non-seasonal difference operators. Set nd = 0 if d = 0.
/// </param>
/// <param name="nds">
///           Input. Integer variable containing the number of D seasonal difference operators. Set nds = 0 if D = 0.
/// </param>
/// <param name="ns">
///           Input. Integer variable containing the differencing period s. Set to zero if D  =  0.
/// </param>
/// <param name="xd">
///           Output. Array containing the differenced time series.
/// </param>
/// <param name="nxd">
///           Output. Integer variable containing the number of elements in xd.
/// </param>
public static void g13aa(double[]  x, int nx, int nd, int nds, int ns, 
                          double[]  xd, 
                         out int nxd, out int ifail) {

// The out values are set to zero first, so they are defined even when the native call fails or
// throws.
nxd = 0;
ifail = 0;
try
{
// The native routine writes its error text into this 200-byte buffer, and the length passed with
// it must match the buffer size.
byte[] cw = new byte[200];
int StrLen = 200;
// ifail is set to 1 before each native call and passed by reference, so the value read afterwards
// comes from this call alone.
ifail = 1;
// The 32-bit and 64-bit entry points take the same arguments, but they differ in where the string
// length goes. The 32-bit form passes StrLen right after the message buffer, and the 64-bit form
// passes it after ifail. Each call must keep the order of its own entry point.
if(System.IntPtr.Size == 4)
{
  G13AAFT32(x, ref nx, ref nd, ref nds, ref ns, 
            xd, out nxd, cw, StrLen, ref ifail);
}
else
{
  G13AAFT64(x, ref nx, ref nd, ref nds, ref ns, 
            xd, out nxd, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13aa"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  // The message is split into runs of letters, digits, hyphens, dots and plus signs. Token 1 holds
  // the numeric message code, and tokens 3 onward hold the offending values. The branches below
  // also check the token count so that every index they read exists.
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  // A missing licence is checked before the message tokens, so it takes precedence whatever the
  // buffer holds.
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    // Each message is matched on the code, the token count and ifail together. If any of these
    // does not match, element stays empty and only the ifail line is printed.
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99995") && (nMatches == 7) && (ifail == 2))
    {
      // This reports that the series is too short for the requested differencing. For example, nx
      // = 10, nd = 1, nds = 1 and ns = 4 gives 10 > 1 + 1*4 = 5, which is accepted.
      element  = System.String.Format("On entry, nx = {0}, nd = {1},\n nds = {2} and ns = {3}.\n Constraint: nx > nd + ( nds* ns).", collection[3].Value,  collection[4].Value,  collection[5].Value,  collection[6].Value);
    }
    else
    if((nErrVal == "99996") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, nds = {0}.\n Constraint: if ns = 0, nds <= 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99997") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, ns = {0}.\n Constraint: ns >= 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, nds = {0}.\n Constraint: nds >= 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, nd = {0}.\n Constraint: nd >= 0.", collection[3].Value);
    }
  }

  // Errors are only reported as warnings and never thrown to the caller, so the caller must test
  // ifail.
  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  // A SelteRia keeps its own error number as ifail. Any other exception is reported as ifail =
  // -9000.
  ifail = exc.ErrorNumber;
  string functionName = "g13aa";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13aa";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>  G13ABF calculates the mean, variance, autocorrelations and a portmanteau statistic of a time series.
///           </summary>
/// <param name="x">
///           Input. The time series of observations x1,x2,&hellip;,xT.
/// </param>
/// <param name="nx">
///           Input. The number of observations, T , in the time series.
/// </param>
/// <param name="nk">
///           Input. The maximum lag for which to calculate the autocorrelations, k.
/// </param>
/// <param name="xm">
///           Output. The sample mean.
/// </param>
/// <param name="xv">
///           Output. The sample variance.
/// </param>
/// <param name="r">
///           Output. Array of size k containing the autocorrelations for lags 1,2,... , k.
/// </param>
/// <param name="stat">
///           Output. A portmanteau test statistic combining all the calculated correlations.
/// </param>
public static void g13ab(double[]  x, int nx, int nk, 
                         out double xm, out double xv, 
                         double[]  r, 
                         out double stat, out int ifail) {

// The outputs start at zero, so a failed call leaves them at 0.0 rather than unassigned.
xm = 0.0;
xv = 0.0;
stat = 0.0;
ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13ABFT32(x, ref nx, ref nk, 
            out xm, out xv, r, out stat, cw, StrLen, ref ifail);
}
else
{
  G13ABFT64(x, ref nx, ref nk, 
            out xm, out xv, r, out stat, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13ab"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99997") && (nMatches == 5) && (ifail == 32))
    {
      // At least one more observation than the maximum lag is needed. With nk = 10, nx must be at
      // least 11.
      element  = System.String.Format("On entry, nx = {0} and nk = {1}.\n Constraint: nx > nk.", collection[3].Value,  collection[4].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 4) && (ifail == 21))
    {
      element  = System.String.Format("On entry, nx = {0}.\n Constraint: nx > 1.", collection[3].Value);
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 31))
    {
      element  = System.String.Format("On entry, nk = {0}.\n Constraint: nk > 0.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13ab";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13ab";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>  G13ACF calculates autoregressive coefficients from a set of autocorrelation coefficients.
///            </summary>
/// <param name="r">
///           Input. A vector containing the autocorrelation coefficients for lags 1,2,&hellip;,nk.
/// </param>
/// <param name="nk">
///           Input. The maximum lag, nk, supplied in r.
/// </param>
/// <param name="nl">
///           Input. The maximum autoregressive order, nl.
/// </param>
public static void g13ac(double[]  r, int nk, int nl, 
                          double[]  p, 
                          double[]  v, 
                          double[]  ar, 
                         out int nvl, out int ifail) {

nvl = 0;
ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13ACFT32(r, ref nk, ref nl, 
            p, v, ar, out nvl, cw, StrLen, ref ifail);
}
else
{
  G13ACFT64(r, ref nk, ref nl, 
            p, v, ar, out nvl, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13ac"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    // A sequence that is not positive definite has no valid autoregressive solution, so the
    // routine stops with ifail = 3.
    if((nErrVal == "99995") && (nMatches == 3) && (ifail == 3))
    {
      element  = System.String.Format("The autocorrelation coefficients do not form a\npositive definite sequence.");
    }
    else
    if((nErrVal == "99996") && (nMatches == 3) && (ifail == 2))
    {
      // A lag-1 autocorrelation of magnitude 1 or more, for example 1.0, is rejected before any
      // coefficients are derived.
      element  = System.String.Format("On entry, the autocorrelation coefficient of lag 1\nhas absolute value greater than or equal to 1.");
    }
    else
    if((nErrVal == "99997") && (nMatches == 5) && (ifail == 1))
    {
      // The order cannot exceed the number of lags supplied. With nk = 5, nl may range from 1 to
      // 5.
      element  = System.String.Format("On entry, nk = {0} and nl = {1}.\n Constraint: nk >= nl.", collection[3].Value,  collection[4].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, nl = {0}.\n Constraint: nl > 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, nk = {0}.\n Constraint: nk > 0.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13ac";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13ac";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>  G13ADF calculates a residual variance from a set of autocorrelation coefficients.
///           </summary>
/// <param name="mr">
///           Input. The orders of the model.
/// </param>
/// <param name="r">
///           Input. An array of size nk containing the autocorrelation coefficients up to lag nk.
/// </param>
/// <param name="nk">
///           Input The maximum lag value, nk.
/// </param>
/// <param name="xv">
///           Input. The variance; it must be greater than 0.0.
/// </param>
/// <param name="par">
///           Input/Output. An array of size npar containing the model parameters.
/// </param>
/// <param name="rv">
///           Output The residual variance.
/// </param>
/// <param name="isf">
///           Output. Failure indicators.
/// </param>
public static void g13ad(int[]  mr, double[]  r, int nk, double xv, 
                          double[]  par, 
                         out double rv, 
                          int[]  isf, out int ifail) {

rv = 0.0;
ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
// npr is taken from the length of par, so par must have exactly p + q + P + Q elements. For
// example, p = 1, q = 1, P = 0 and Q = 1 needs 3 elements.
int npr = par.GetLength(0);
int ws = 1;
var wa = new double[ws];
int lk = 1;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13ADFT32(ref lk, mr, r, ref nk, ref xv, ref npr, wa, ref ws, par, 
            out rv, isf, cw, StrLen, ref ifail);
}
else
{
  G13ADFT64(ref lk, mr, r, ref nk, ref xv, ref npr, wa, ref ws, par, 
            out rv, isf, cw, ref ifail, StrLen);
}
// The first call, with lk = 1, only asks the native routine how much workspace it needs, and the
// answer comes back in wa[0]. The workspace is then resized to that length, and the second call,
// with lk = 0, does the real computation. The two calls must stay in this order; if wa is not
// resized, the routine reports that the work array is too small.
ws = (int)wa[0];
wa = new double[ws];
lk = 0;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13ADFT32(ref lk, mr, r, ref nk, ref xv, ref npr, wa, ref ws, par, 
            out rv, isf, cw, StrLen, ref ifail);
}
else
{
  G13ADFT64(ref lk, mr, r, ref nk, ref xv, ref npr, wa, ref ws, par, 
            out rv, isf, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13ad"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99994") && (nMatches == 4) && (ifail == 6))
    {
      element  = System.String.Format("The work array wa is too small.\nMinimum required size: {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99995") && (nMatches == 4) && (ifail == 5))
    {
      element  = System.String.Format("On entry, npar = {0}.\n Constraint: npar = p + q + P + Q.", collection[3].Value);
    }
    else
    if((nErrVal == "99996") && (nMatches == 4) && (ifail == 4))
    {
      element  = System.String.Format("xv <= 0.0: xv = {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99997") && (nMatches == 5) && (ifail == 3))
    {
      // This reports an autocorrelation that lies outside the open interval from -1 to 1. Token 3
      // is the index and token 4 is the value.
      element  = System.String.Format("r[(I_vardef)-1] lies outside (( - 1.0)1.0):\nI_vardef = {0} and r[(I_vardef)-1] = {1}.", collection[3].Value,  collection[4].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 4) && (ifail == 2))
    {
      // The lags must cover both parts of the model. With p + q = 2, s = 12 and P + Q = 1, nk must
      // be at least 12.
      element  = System.String.Format("On entry, nk = {0}.\n Constraint: nk >= Math.Max((p + q),(s*(P + Q))).", collection[3].Value);
    }
    else
    if((nErrVal == "99999") && (nMatches == 3) && (ifail == 1))
    {
      element  = System.String.Format("The orders vector mr is invalid.");
    }
    else
    if((nErrVal == "99993") && (nMatches == 4) && (ifail == 7))
    {
      element  = System.String.Format("Failure indicator isf[(I_vardef)-1] = ( - 1) for I_vardef = {0}.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13ad";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13ad";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>  G13AFF estimates the parameters in a multiplicative seasonal autoregressive-integrated-moving average (ARIMA) model for a given time series. In addition G13AFF can produce a selection of statistics from the estimation process.
///           </summary>
/// <param name="mr">
///           Input. Array of size 7 containing the chosen orders of the model. The seventh element of mr specifies the seasonal period, s.
/// </param>
/// <param name="par">
///           Input/Output. Array of size npar containing the model parameters.
/// </param>
/// <param name="c">
///           Input/Output. The value c of the model; its use depends on kfc.
/// </param>
/// <param name="kfc">
///           Input. Must be 0 or 1; determines the use of c.
/// </param>
/// <param name="x">
///           Input. The input time series x1,x2,&hellip;,xt.
/// </param>
/// <param name="nx">
///           Input. The length of the input time series, t.
/// </param>
/// <param name="s">
///           Output. The residual variance or one-step-ahead prediction error, depending upon the value of kfc. 
/// </param>
/// <param name="ndf">
///           Output. The number of non-missing residuals used to calculate s.
/// </param>
/// <param name="sd">
///           Output. Array of size npar containing standard errors of the model's parameter estimates.
/// </param>
/// <param name="nppc">
///           Input. The dimension of the covariance matrix cm.
/// </param>
/// <param name="cm">
///           Output. The covariance matrix of the parameter estimates.
/// </param>
/// <param name="st">
///           Output. The state set array.
/// </param>
/// <param name="nst">
///           Output. The size of the state set.
/// </param>
/// <param name="kpiv">
///           Input. Controls the search procedure.
/// </param>
/// <param name="nit">
///           Input. The maximum number of iterations to be used for the estimation stage; if nit &lt; 0 an error is generated.
/// </param>
/// <param name="itc">
///           Output. The number of iterations actually used in the estimation procedure. 
/// </param>
/// <param name="isf">
///           Output. Indicates the correctness of each parameter estimate. 
/// </param>
/// <param name="res">
///           Workspace used by the function.
/// </param>
/// <param name="nres">
///           Output. The required size of the work array res.
/// </param>
/// <param name="ifail">
///           Output. ifail = 0 unless the function detects an error.
/// </param>
public static void g13af(int[]  mr, 
                          double[]  par, 
                         ref double c, int kfc,
                          double[]  x, int nx, 
                         out double s, out int ndf, 
                         double[] sd, int nppc, double[,] cm,
                         double[] st, out int nst, int kpiv, int nit, 
                         out int itc, 
                          int[]  isf, 
                         double[] res, out int nres, out int ifail) {

s = 0.0;
ndf = 0;
nst = 0;
itc = 0;
nres = 0;
ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
// npar is taken from the length of par rather than from mr, so par must already be sized to match
// the orders.
int npar = par.GetLength(0);
int nw = 6;
int iflag = 1;
int p = mr[0];
int ns = mr[6];
int d = mr[2];
int dcap = mr[5];
int ncap = mr[3];
// The length of res is passed as its declared size. If it is too small, the routine reports the
// minimum size through code 99995.
int nmsg = res.GetLength(0);
int nppcl = nppc;
// The covariance buffer cmL is allocated with its dimensions in the opposite order to cm, nppc by
// nppcl, because the native routine fills it column by column. The transposing copy further down
// turns it back into the row-by-column layout of cm. The first dimension becomes npar + kfc, so
// with three parameters and kfc = 1 it is 4.
if((nppc = npar + kfc)<0 ) throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
if(nppcl<0 ) throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
double [,] cmL   = new double[nppc, nppcl];
ifail = 1;
if(System.IntPtr.Size == 4)
{
  // PrintManager.Message and the print delegate give the native routine a way to send its progress
  // output back through the managed printer, with one delegate object for each bitness.
  G13AFFT32(ref iflag, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, mr, par, ref npar, ref c, ref kfc, x, ref nx, 
            out s, out ndf, sd, ref nppc, cmL, ref nppcl, st, out nst, ref kpiv, ref nit, 
            out itc, isf, res, ref nmsg, out nres, ref nw, cw, StrLen, ref ifail);
}
else
{
  G13AFFT64(ref iflag, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, mr, par, ref npar, ref c, ref kfc, x, ref nx, 
            out s, out ndf, sd, ref nppc, cmL, ref nppcl, st, out nst, ref kpiv, ref nit, 
            out itc, isf, res, ref nmsg, out nres, ref nw, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13af"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99990") && (nMatches == 3) && (ifail == 7))
    {
      element  = System.String.Format("Failure in search procedure.");
    }
    else
    if((nErrVal == "99991") && (nMatches == 3) && (ifail == 11))
    {
      element  = System.String.Format("Internal failure in the method rtnrefs1.");
    }
    else
    if((nErrVal == "99992") && (nMatches == 4) && (ifail == 4))
    {
      element  = System.String.Format("The state set array st is too small.\nMinimum required size: {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99993") && (nMatches == 4) && (ifail == 3))
    {
      element  = System.String.Format("nit < 0: nit = {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99994") && (nMatches == 3) && (ifail == 2))
    {
      element  = System.String.Format("The model is over-parameterised.");
    }
    else
    if((nErrVal == "99995") && (nMatches == 4) && (ifail == 5))
    {
      element  = System.String.Format("The work array res is too small.\nMinimum required size: {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99987") && (nMatches == 3) && (ifail == 10))
    {
      element  = System.String.Format("Satisfactory parameter not obtained for all parameter types.");
    }
    else
    if((nErrVal == "99996") && (nMatches == 5) && (ifail == 6))
    {
      // This message compares the declared first dimension with nppc.
      element  = System.String.Format("On entry, first dimension of array cm = {0} and nppc = {1}.\n Constraint: first dimension of array cm >= nppc.", collection[3].Value,  collection[4].Value);
    }
    else
    if((nErrVal == "99988") && (nMatches == 3) && (ifail == 9))
    {
      element  = System.String.Format("Failure whilst calculating backforecasts.");
    }
    else
    if((nErrVal == "99997") && (nMatches == 4) && (ifail == 1))
    {
      // kfc must be exactly 0 or 1, because it also adds to the covariance dimension.
      element  = System.String.Format("On entry, kfc = {0}.\n Constraint: kfc = 0 , 1.", collection[3].Value);
    }
    else
    if((nErrVal == "99989") && (nMatches == 3) && (ifail == 8))
    {
      element  = System.String.Format("The inversion of the Hessian matrix in the calculation of the covariance\nmatrix of the parameter estimates has failed.");
    }
    else
    if((nErrVal == "99998") && (nMatches == 3) && (ifail == 1))
    {
      element  = System.String.Format("The orders vector mr is invalid.");
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, npar = {0}.\n Constraint: npar = p + q + P + Q.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
// These dimension checks run after the native call, so a too-small cm still lets the estimate
// complete first. A check that throws goes to the SelteRia handler, which sets ifail to -4000,
// and cm is left unchanged.
if(cm.Length!=0 || nppc != 1)
{
if( cm.GetLength(0)<nppcl) 
	throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
if( cm.GetLength(1)<nppc) 
	throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
 if(nppcl<0 ) throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
 if(nppc<0 ) throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
// This copy transposes the native buffer: element [j,i] of cmL becomes cm[i,j]. With nppcl = 4 and
// nppc = 4, cmL[2,0] lands in cm[0,2]. The loop is skipped when either dimension of cm is zero, so
// an empty cm receives nothing.
if(cm.GetLength(0)>0 && cm.GetLength(1)>0)
 for(int i=0; i<nppcl; i++)
  for(int j=0; j<nppc; j++)
    cm[i,j] = cmL[j,i];

}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13af";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13af";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>   G13AGF computes one step ahead forecasts for new observations of a time series.
///            </summary>
/// <param name="st">
///           Input. The state set array.
/// </param>
/// <param name="nst">
///           Input. The dimension of the state set array st.
/// </param>
/// <param name="mr">
///           Input. Array of size 7 containing the orders of the model.
/// </param>
/// <param name="par">
///           Input/Output. Array of size npar containing the model parameters.
/// </param>
/// <param name="c">
///           Input. The value c of the model.
/// </param>
/// <param name="anx">
///           Input. The new observations of the time series.
/// </param>
/// <param name="nuv">
///           Input. The number of new observations.
/// </param>
/// <param name="anexr">
///           Output. The one step ahead forecasts for the elements of anx.
/// </param>
public static void g13ag(double[]  st, int nst, 
                          int[]  mr, 
                          double[]  par, 
                         double c, 
                          double[]  anx, int nuv, 
                         double[]  anexr, 
                         out int ifail) {

ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
int npar = par.GetLength(0);
int ws = 1;
var wa = new double[ws];
int lk = 1;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13AGFT32(ref lk, st, ref nst, mr, par, ref npar, ref c, anx, ref nuv, anexr, wa, 
            ref ws, cw, StrLen, ref ifail);
}
else
{
  G13AGFT64(ref lk, st, ref nst, mr, par, ref npar, ref c, anx, ref nuv, anexr, wa, 
            ref ws, cw, ref ifail, StrLen);
}
// This is the same two-pass workspace pattern: the size-query call puts the required length in
// wa[0], and the work call below runs with the resized array.
ws = (int)wa[0];
wa = new double[ws];
lk = 0;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13AGFT32(ref lk, st, ref nst, mr, par, ref npar, ref c, anx, ref nuv, anexr, wa, 
            ref ws, cw, StrLen, ref ifail);
}
else
{
  G13AGFT64(ref lk, st, ref nst, mr, par, ref npar, ref c, anx, ref nuv, anexr, wa, 
            ref ws, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13ag"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99995") && (nMatches == 4) && (ifail == 4))
    {
      element  = System.String.Format("The work array wa is too small.\nMinimum required size: {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99996") && (nMatches == 4) && (ifail == 3))
    {
      // At least one new observation is required. nuv = 0 is rejected.
      element  = System.String.Format("On entry, nuv = {0}.\n Constraint: nuv > 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99997") && (nMatches == 4) && (ifail == 2))
    {
      // The state set size follows from the orders. For p = 1, d = 1, q = 1, P = 0, D = 1, Q = 1
      // and s = 4, it is 0 + 4 + 1 + 1 + max(4, 1) = 10.
      element  = System.String.Format("On entry, nst = {0}.\n Constraint: nst = P*s + D*s + d + q + Math.Max((Q*s),p).", collection[3].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 3) && (ifail == 1))
    {
      element  = System.String.Format("The orders vector mr is invalid.");
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, npar = {0}.\n Constraint: npar = p + q + P + Q.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13ag";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13ag";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
/// <summary>   G13AHF computes forecasts of a time series from a state set.
///            </summary>
/// <param name="st">
///           Input. The state set array.
/// </param>
/// <param name="nst">
///           Input. The dimension of the state set array st.
/// </param>
/// <param name="mr">
///           Input. Array of size 7 containing the orders of the model.
/// </param>
/// <param name="par">
///           Input. Array of size npar containing the model parameters.
/// </param>
/// <param name="c">
///           Input. The value c of the model.
/// </param>
/// <param name="rms">
///           Input. The residual mean square; it must be at least 0.0.
/// </param>
/// <param name="nfv">
///           Input. The number of forecasts required.
/// </param>
/// <param name="fva">
///           Output. Array of size nfv containing the forecasts.
/// </param>
/// <param name="fsd">
///           Output. Array of size nfv containing the standard deviations of the forecasts.
/// </param>
/// <param name="ifail">
///           Output. ifail = 0 unless the function detects an error.
/// </param>
public static void g13ah(double[]  st, int nst, 
                          int[]  mr, 
                          double[]  par, 
                         double c, double rms, int nfv, 
                         double[]  fva, 
                          double[]  fsd, 
                         out int ifail) {

ifail = 0;
try
{
byte[] cw = new byte[200];
int StrLen = 200;
int npar = par.GetLength(0);
int ws = 1;
var wa = new double[ws];
int lk = 1;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13AHFT32(ref lk, st, ref nst, mr, par, ref npar, ref c, ref rms, ref nfv, fva, 
            fsd, wa, ref ws, cw, StrLen, ref ifail);
}
else
{
  G13AHFT64(ref lk, st, ref nst, mr, par, ref npar, ref c, ref rms, ref nfv, fva, 
            fsd, wa, ref ws, cw, ref ifail, StrLen);
}
// This is the same two-pass workspace pattern as in the other forecasting routines: query the size
// with lk = 1, then compute with lk = 0.
ws = (int)wa[0];
wa = new double[ws];
lk = 0;
ifail = 1;
if(System.IntPtr.Size == 4)
{
  G13AHFT32(ref lk, st, ref nst, mr, par, ref npar, ref c, ref rms, ref nfv, fva, 
            fsd, wa, ref ws, cw, StrLen, ref ifail);
}
else
{
  G13AHFT64(ref lk, st, ref nst, mr, par, ref npar, ref c, ref rms, ref nfv, fva, 
            fsd, wa, ref ws, cw, ref ifail, StrLen);
}

if( ifail != 0)
{
  string element = ""; string functionName = "g13ah"; 
  System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();  
  string chRes = asciiEncoding.GetString(cw);  
  System.Text.RegularExpressions.MatchCollection collection = System.Text.RegularExpressions.Regex.Matches(chRes, "[a-zA-Z0-9---.\\+]+");   
  int nMatches = collection.Count; 
  if(ifail == -399)
  {
    element = System.String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
  }
  else
  if(nMatches > 2)
  {
    string nErrVal = collection[1].Value; int nE = System.Int32.Parse(nErrVal);  
    if((nErrVal == "99994") && (nMatches == 4) && (ifail == 5))
    {
      // A residual mean square of zero is allowed. Only negative values are rejected.
      element  = System.String.Format("On entry, rms = {0}.\n Constraint: rms >= 0.0.", collection[3].Value);
    }
    else
    if((nErrVal == "99995") && (nMatches == 4) && (ifail == 4))
    {
      element  = System.String.Format("The work array wa is too small.\nMinimum required size: {0}.", collection[3].Value);
    }
    else
    if((nErrVal == "99996") && (nMatches == 4) && (ifail == 3))
    {
      // At least one forecast must be requested. nfv = 0 is rejected with ifail = 3.
      element  = System.String.Format("On entry, nfv = {0}.\n Constraint: nfv > 0.", collection[3].Value);
    }
    else
    if((nErrVal == "99997") && (nMatches == 4) && (ifail == 2))
    {
      // The state set must have the same size as the one g13af produced, using the formula given
      // in the message.
      element  = System.String.Format("On entry, nst = {0}.\n Constraint: nst = P*s + D*s + d + q + Math.Max((Q*s),p).", collection[3].Value);
    }
    else
    if((nErrVal == "99998") && (nMatches == 3) && (ifail == 1))
    {
      element  = System.String.Format("The orders vector mr is invalid.");
    }
    else
    if((nErrVal == "99999") && (nMatches == 4) && (ifail == 1))
    {
      element  = System.String.Format("On entry, npar = {0}.\n Constraint: npar = p + q + P + Q.", collection[3].Value);
    }
  }

  TalteRia.PrintManager.Warning($"\n  Message \n{element}\n    Call to    {functionName} returned with ifail = {ifail}\n");
}
}
catch(SelteRia exc)
{
  ifail = exc.ErrorNumber;
  string functionName = "g13ah";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n   Call to   {functionName} returned with ifail {ifail}\n");
}
catch(System.Exception exc)
{
  ifail = -9000;
  string functionName = "g13ah";
  TalteRia.PrintManager.Warning($"\n  Message : {exc.Message}\n    Call to   {functionName} returned with ifail -9000, execution failed. ");
 }

}
}
}
