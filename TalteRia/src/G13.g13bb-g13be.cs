using System;
using System.Text.RegularExpressions;

namespace TalteRia
{
public static partial class G13
{


/// <summary>
///G13BBF forecasts future values of a univariate time series, using a previously estimated ARIMA model.
/// </summary>
/// <param name="y">On entry: contains the last d + D (s) observations of the original time series, ordered in time from earliest to latest, together with any regression variables. </param>
/// <param name="ny">On entry: the number of required forecasts. Constraint: ny > 0.</param>
/// <param name="mr">Input: Must be the same as the input argument mr of g13bac.</param>
/// <param name="nmr">Input: Must be the same as the input argument nmr of g13bac.</param>
/// <param name="par">Input: Must be the same as the input argument par of g13bac.</param>
/// <param name="cy">Input: Must be the same as the input argument cy of g13bac.</param>
/// <param name="b">On exit: the forecasts.</param>
/// <param name="ifail">
/// 0 unless an error has been detected on entry.</param>
public static void g13bb(
double[] y,
int ny,
int[] mr,
int nmr,
double[] par,
double cy,
double[] b,
out int ifail
) {
ifail = 0;
byte[] rout;int nrout;
double[] wa = null;

 try {

rout = new byte[200];
nrout=200;

// The native routine is given the lengths of par and b as they are, so b must be large enough for
// ny forecasts; otherwise the routine reports code 99991.
int l_npar=par.GetLength(0);
int l_nb=b.GetLength(0);
// The first call, with control 1 and a one-element wa, only stores the required work length in
// wa[0].
int ldwa=1;
wa=new double[ldwa];

int control=1;


        ifail=1;

 
            // The 32-bit and 64-bit entry points take nrout and ifail in opposite order, so each
            // branch must keep its own argument order.
            if (IntPtr.Size == 4)
                G13BBFT32
                (ref control,y,ref ny,mr,ref nmr,par,ref l_npar,ref cy,
                  wa,ref ldwa,b,ref l_nb,rout, nrout,
                ref ifail);
            else
                G13BBFT64
                (ref control,y,ref ny,mr,ref nmr,par,ref l_npar,ref cy,
                  wa, ref ldwa, b,ref l_nb,rout,ref ifail,nrout);


// Reallocate array wa to the correct size
 ldwa=(int)wa[0];
 // The length comes from wa[0] truncated to int. A non-positive or unusable value makes this
 // throw, which ends as ifail -9000.
 wa=new double[ldwa];


// With control 0 and wa at full size, this call computes the forecasts into b.
control=0;

        ifail=1;

 
            if (IntPtr.Size == 4)
                G13BBFT32
                (ref control,y,ref ny,mr,ref nmr,par,ref l_npar,ref cy,
                  wa,ref ldwa,b,ref l_nb,rout, nrout,
                ref ifail);
            else
                G13BBFT64
                (ref control,y,ref ny,mr,ref nmr,par,ref l_npar,ref cy,
                  wa, ref ldwa, b,ref l_nb,rout,ref ifail,nrout);

// Only the second call's ifail is checked. A failure in the sizing call shows up only through the
// wa length it leaves.
if (ifail !=0 ) {

//     ERROR HANDLING
    string errorString="";
    string functionName="g13bb";
    int numberOfParsedElements;
    string errormessage;
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        errormessage = enc.GetString(rout);
    // Tokens are runs of letters, digits, '-', '.' and '+'. Token 1 is the message code and tokens
    // 3 onward fill the placeholders.
    MatchCollection collection=Regex.Matches(errormessage,"[a-zA-Z0-9---.\\+]+");
 numberOfParsedElements=collection.Count;
     if (ifail==-399) {
        errorString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     }

     else
        if (numberOfParsedElements >2) {
           string s_nw=collection[1].Value;
           // A non-numeric token 1 makes Parse throw, and the generic catch reports ifail -9000.
           int nw=Int32.Parse(s_nw);
           // The code, the token count and ifail must all agree for a message to be chosen.
           // Otherwise the warning has an empty text.
           if (s_nw=="99990" && numberOfParsedElements==3 && ifail==4) {
                    errorString=String.Format("The matrix used to solve for starting values for MA is singular.");
           } else
           if (s_nw=="99991" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("The array b is too small.\nMinimum required size: {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99992" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("The work array wa is too small.\nMinimum required size: {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99993" && numberOfParsedElements==3 && ifail==3) {
                    errorString=String.Format("The supplied time series is too short.");
           } else
           if (s_nw=="99994" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, npar is inconsistent with mr: npar = {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99995" && numberOfParsedElements==6 && ifail==1) {
                    errorString=String.Format("On entry, mr[(7)-1] = {0}, mr[(8)-1] = {1} and\n mr[(9)-1] = {2}.\n Constraint: if nmr = 10 and mr[(10)-1] != 0, mr[(7)-1] + mr[(8)-1] + mr[(9)-1] != 0.",
                        collection[3].Value,collection[4].Value,collection[5].Value);
           } else
           if (s_nw=="99996" && numberOfParsedElements==6 && ifail==1) {
                    errorString=String.Format("On entry, mr[(7)-1] = {0}, mr[(8)-1] = {1} and\n mr[(9)-1] = {2}.\n Constraint: if nmr = 10 and mr[(10)-1] = 0, mr[(7)-1] + mr[(8)-1] + mr[(9)-1] = 0.",
                        collection[3].Value,collection[4].Value,collection[5].Value);
           } else
           if (s_nw=="99997" && numberOfParsedElements==3 && ifail==1) {
                    errorString=String.Format("On entry, nmr = 10 and mr[(10)-1] = 1.");
           } else
           if (s_nw=="99989" && numberOfParsedElements==3 && ifail==2) {
                    errorString=String.Format("A supplied model has invalid parameters.");
           } else
           if (s_nw=="99998" && numberOfParsedElements==5 && ifail==1) {
                    errorString=String.Format("On entry, I = {0}, mr[(I)-1] = {1}.\n Constraint: mr[(I)-1] >= 0.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99999" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, nmr = {0}.\n Constraint: nmr = 3 , 10.",
                        collection[3].Value);
           } else
           if (s_nw=="99988" && numberOfParsedElements==3 && ifail==-999) {
                    errorString=String.Format("Dynamic memory allocation failed.");
           }
        }
        PrintManager.Warning("\n  Message \n" + errorString +
            "\n    Call to    " + functionName
            +" returned with ifail = " +ifail +"\n");
 }

 }
                catch (SelteRia nage) {
                  // The error number carried by the SelteRia is returned unchanged as ifail.
                  ifail= nage.ErrorNumber;
                  string functionName="g13bb";
                  PrintManager.Warning("\n  Message : " + nage.Message+ "\n   Call to   " + functionName +
                  " returned with ifail " + ifail +"\n");
                  }
                catch (Exception e) {
                 // This is added for those unexpected exceptions which the user has not been warned about.
                   ifail=-9000;
                   string functionName="g13bb";

                  PrintManager.Warning("\n  Message : " +e.Message+ "\n    Call to   " + functionName + " returned with ifail "
                  +  "-9000, execution failed. ");
                  }


 } // g13bbm




/// <summary>
///G13BCF calculates the least squares cross-correlations between two time series and associated diagnostic statistics, allowing for pre-whitening by an ARMA model of order (p,q). It is intended for use after the estimation of an ARMA model by
/// using the appropriate univariate modelling routine.
/// </summary>
/// <param name="x">On entry: the first time series V1: [residual]t, for t = 1,2,…,NXY.</param>
/// <param name="y">On entry: the second time series V2: [yt - ( b0 + b1x1t + ⋯ + bk xkt)], for t = 1,2,…,NXY. or for regression models containing regression variables</param>
/// <param name="nxy">On entry: the number of observations in both the x and y time series.Constraint: nxy > 1.</param>
/// <param name="nl">On entry: the highest value of the lag l l for which the cross-correlations are to be calculated. Constraint: nl < nxy.</param>
/// <param name="s">On exit: the least squares estimate of s, the error variance estimated from the time series x and y.</param>
/// <param name="r0">On exit: the estimate, r0 , of the regression intercept term and is zero for models which do not contain any regression variables</param>
/// <param name="r">On exit: the first nl elements contain the cross-correlation are stored in r [l-1], for l = 1,2,…,nl. So, for example, r [0] = r1.</param>
/// <param name="stat">On exit: the system modelling statistic, (Box and Jenkins, 1976), given by the quantity n times the sum of the squares of all the r l ’s calculated with -n + 1<= l<= n. stat follows approximately a χ2  distribution with (2 × nl + 1) degrees of freedom.</param>
/// <param name="ifail">0 unless an error has been detected.</param>
public static void g13bc(
double[] x,
double[] y,
int nxy,
int nl,
out double s,
out double r0,
double[] r,
out double stat,
out int ifail
) {
// The out values are zeroed first, so they are defined even if an exception skips the native call.
s=0.0;
r0=0.0;
stat=0.0;
ifail = 0;
byte[] rout;int nrout;

 try {

rout = new byte[200];
nrout=200;

        ifail=1;

 
            // g13bc needs no work array, so it makes a single native call with no sizing pass.
            if (IntPtr.Size == 4)
                G13BCFT32
                (x,y,ref nxy,ref nl,out s,out r0,r,out stat,
                rout, nrout,
                ref ifail);
            else
                G13BCFT64
                (x,y,ref nxy,ref nl,out s,out r0,r,out stat,
                rout,ref ifail,nrout);



if (ifail !=0 ) {

//     ERROR HANDLING
    string errorString="";
    string functionName="g13bc";
    int numberOfParsedElements;
    string errormessage;
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        errormessage = enc.GetString(rout);
    MatchCollection collection=Regex.Matches(errormessage,"[a-zA-Z0-9---.\\+]+");
 numberOfParsedElements=collection.Count;
     if (ifail==-399) {
        errorString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     }

     else
        if (numberOfParsedElements >2) {
           string s_nw=collection[1].Value;
           int nw=Int32.Parse(s_nw);
           // Codes 11 and 21 give the same zero-variance text. Each is accepted only when ifail
           // carries the same number.
           if (s_nw=="11" && numberOfParsedElements==3 && ifail==11) {
                    errorString=String.Format("One or both of the x and y series have zero variance.");
           } else
           if (s_nw=="21" && numberOfParsedElements==3 && ifail==21) {
                    errorString=String.Format("One or both of the x and y series have zero variance.");
           } else
           if (s_nw=="32" && numberOfParsedElements==5 && ifail==32) {
                    errorString=String.Format("On entry, nl >= nxy:\n nl = {0} and nxy = {1}.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="41" && numberOfParsedElements==4 && ifail==41) {
                    errorString=String.Format("On entry, nl = {0}.\n Constraint: nl >= 1.",
                        collection[3].Value);
           } else
           if (s_nw=="31" && numberOfParsedElements==4 && ifail==31) {
                    errorString=String.Format("On entry, nxy = {0}.\n Constraint: nxy > 1.",
                        collection[3].Value);
           }
        }
        PrintManager.Warning("\n  Message \n" + errorString +
            "\n    Call to    " + functionName
            +" returned with ifail = " +ifail +"\n");
 }

 }
                catch (SelteRia nage) {
                  ifail= nage.ErrorNumber;
                  string functionName="g13bc";
                  PrintManager.Warning("\n  Message : " + nage.Message+ "\n   Call to   " + functionName +
                  " returned with ifail " + ifail +"\n");
                  }
                catch (Exception e) {
                 // This is added for those unexpected exceptions which the user has not been warned about.
                   ifail=-9000;
                   string functionName="g13bc";

                  PrintManager.Warning("\n  Message : " +e.Message+ "\n    Call to   " + functionName + " returned with ifail "
                  +  "-9000, execution failed. ");
                  }

} // g13bcm





/// <summary>
///G13BDF calculates preliminary estimates of the parameters of a transfer function model from the cross-correlations between two time series. It is formally a part of the Box-Jenkins family of routines.
/// </summary>
/// <param name="r0">On entry: the cross-correlation at lag zero, as obtained from g13bcf.Constraint: r0 lies between -1.0 and 1.0 inclusive.</param>
/// <param name="r">On entry: the cross-correlations coefficients as given by g13bcf.Constraint: each r[i] lies between -1.0 and 1.0 inclusive.</param>
/// <param name="nl">On entry: the number of cross-correlations in r.Constraint: nl >= Math.Max(( nna[(1)-1] + nna[(2)-1] + nna[(3)-1]),1).</param>
/// <param name="nna">On entry: the orders of the transfer function model to be estimated.Constraint: nna[(i)-1] >= 0.</param>
/// <param name="s">On entry: an estimate of the error variance estimated from the time series x and y.Constraint: s > 0.0.</param>
/// <param name="nwds">On entry: the length of the array wds. Constraint: nwds = nna[(2)-1] + nna[(3)-1] + 1</param>
/// <param name="wds">The array of preliminary estimates passed to the routine.</param>
/// <param name="isf">The array of indicators passed to the routine.</param>
/// <param name="ifail">0 unless an error has been detected.</param>
public static void g13bd(
double r0,
double[] r,
int nl,
int[] nna,
double s,
int nwds,
double[] wds,
int[] isf,
out int ifail
) {
ifail = 0;
byte[] rout;int nrout;
double[] wa = null;

 try {

rout = new byte[200];
nrout=200;

// As in g13bb, the first call with control 1 only stores the required work length in wa[0].
int ldwa=1;
wa=new double[ldwa];

int control=1;


        ifail=1;

 
            if (IntPtr.Size == 4)
                G13BDFT32
                (ref control,ref r0,r,ref nl,nna,ref s,ref nwds,
                  wa,ref ldwa,wds,isf,rout, nrout,
                ref ifail);
            else
                G13BDFT64
                (ref control,ref r0,r,ref nl,nna,ref s,ref nwds,
                  wa, ref ldwa, wds,isf, rout, ref ifail, nrout);


// Reallocate array wa to the correct size
 ldwa=(int)wa[0];
 // wa is reallocated to the length reported by the sizing call before the real computation.
 wa=new double[ldwa];


// This call, with control 0, writes the preliminary estimates into wds and the indicators into
// isf.
control=0;

        ifail=1;

 
            if (IntPtr.Size == 4)
                G13BDFT32
                (ref control,ref r0,r,ref nl,nna,ref s,ref nwds,
                  wa,ref ldwa,wds,isf,rout, nrout,
                ref ifail);
            else
                G13BDFT64
                (ref control,ref r0,r,ref nl,nna,ref s,ref nwds,
                  wa, ref ldwa, wds,isf, rout, ref ifail, nrout);

if (ifail !=0 ) {

//     ERROR HANDLING
    string errorString="";
    string functionName="g13bd";
    int numberOfParsedElements;
    string errormessage;
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        errormessage = enc.GetString(rout);
    MatchCollection collection=Regex.Matches(errormessage,"[a-zA-Z0-9---.\\+]+");
 numberOfParsedElements=collection.Count;
     if (ifail==-399) {
        errorString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     }

     else
        if (numberOfParsedElements >2) {
           string s_nw=collection[1].Value;
           int nw=Int32.Parse(s_nw);
           // nwds must equal nna[1] + nna[2] + 1. For nna = {1, 2, 1}, nwds is 4.
           if (s_nw=="99994" && numberOfParsedElements==6 && ifail==1) {
                    errorString=String.Format("On entry, nwds = {0}, nna[(2)-1] = {1} and\n nna[(3)-1] = {2}.\n Constraint: nwds = nna[(2)-1] + nna[(3)-1] + 1.",
                        collection[3].Value,collection[4].Value,collection[5].Value);
           } else
           if (s_nw=="99995" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, s = {0}.\n Constraint: s > 0.0.",
                        collection[3].Value);
           } else
           if (s_nw=="99996" && numberOfParsedElements==5 && ifail==1) {
                    errorString=String.Format("On entry, r[(I_vardef)-1] lies outside (( - 1.0)1.0):\nI_vardef = {0} and r[(I_vardef)-1] = {1}.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99997" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, r0 lies outside (( - 1.0)1.0): r0 = {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99998" && numberOfParsedElements==7 && ifail==1) {
                    // nl must be at least the larger of nna[0] + nna[1] + nna[2] and 1. For nna =
                    // {1, 2, 1}, nl must be at least 4.
                    errorString=String.Format("On entry, nl = {0}, nna[(1)-1] = {1},\n nna[(2)-1] = {2} and nna[(3)-1] = {3}.\n Constraint: nl >= Math.Max(( nna[(1)-1] + nna[(2)-1] + nna[(3)-1]),1).",
                        collection[3].Value,collection[4].Value,collection[5].Value,collection[6].Value);
           } else
           if (s_nw=="99999" && numberOfParsedElements==5 && ifail==1) {
                    errorString=String.Format("On entry, I = {0} and nna[(I)-1] = {1}.\n Constraint: nna[(I)-1] >= 0.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99993" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("The work array wa is too small.\nMinimum required size: {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99992" && numberOfParsedElements==3 && ifail==-999) {
                    errorString=String.Format("Dynamic memory allocation failed.");
           }
        }
        PrintManager.Warning("\n  Message \n" + errorString +
            "\n    Call to    " + functionName
            +" returned with ifail = " +ifail +"\n");
 }

 }
                catch (SelteRia nage) {
                  ifail= nage.ErrorNumber;
                  string functionName="g13bd";
                  PrintManager.Warning("\n  Message : " + nage.Message+ "\n   Call to   " + functionName +
                  " returned with ifail " + ifail +"\n");
                  }
                catch (Exception e) {
                 // This is added for those unexpected exceptions which the user has not been warned about.
                   ifail=-9000;
                   string functionName="g13bd";

                  PrintManager.Warning("\n  Message : " +e.Message+ "\n    Call to   " + functionName + " returned with ifail "
                  +  "-9000, execution failed. ");
                  }


 } // g13bdm




/// <summary>
///G13BEF estimates the parameters of a multi-input transfer function model of a time series, optionally producing the quantities needed for forecasting.
/// </summary>
/// <param name="mr">On entry: the orders vector of the ARIMA model for the output noise component.</param>
/// <param name="nser">On input: the number of time series. Constraint: nser >= 1.</param>
/// <param name="mt">Input: the transfer function model structure, with 4 rows and at least nser columns. Constraint: mt[(4)-1 , (I)-1] = 1 , 2 , 3.</param>
/// <param name="para">On input: the initial parameter estimates. On exit: the estimated parameters.</param>
/// <param name="npara">On input: the number of parameters in the model.</param>
/// <param name="kfc">On input: indicates whether the constant is to be estimated. Constraint: kfc = 0,1.</param>
/// <param name="nxxy">On input: the number of observations in each series.</param>
/// <param name="xxy">On input: the time series, with at least nxxy rows and nser columns. On exit: the array as returned by the routine.</param>
/// <param name="kef">On input: the error definition. Constraint: kef = 1,2,3.</param>
/// <param name="nit">On input: the maximum number of iterations. Constraint: nit >= 0.</param>
/// <param name="kzsp">On input: indicates whether the values in zsp are to be used.</param>
/// <param name="zsp">On input: the control parameters of the optimization. Constraints: zsp[(1)-1] > 0.0; zsp[(2)-1] > 1.0; zsp[(3)-1] >= 1.0; 0.0 <= zsp[(4)-1] < 1.0.</param>
/// <param name="itc">On output: the number of iterations carried out.</param>
/// <param name="sd">On exit: the standard deviations of the parameter estimates.</param>
/// <param name="cm">On exit: the correlation matrix of the parameter estimates, at least npara by npara.</param>
/// <param name="s">On exit: the residual sum of squares.</param>
/// <param name="d">On exit: the objective function value.</param>
/// <param name="ndf">On exit: the degrees of freedom.</param>
/// <param name="kzef">On input: controls the contents of xxy on exit.</param>
/// <param name="res">On exit: the residuals.</param>
/// <param name="sttf">On exit: the state set for forecasting.</param>
/// <param name="nsttf">On exit: the number of values in sttf.</param>
/// <param name="kpriv">On input: controls the printing of the progress of the optimization.</param>
/// <param name="ifail">0 unless an error has been detected.</param>
public static void g13be(
int[] mr,
int nser,
int[,] mt,
double[] para,
int npara,
int kfc,
int nxxy,
double[,] xxy,
int kef,
int nit,
int kzsp,
double[] zsp,
out int itc,
double[] sd,
double[,] cm,
out double s,
out double d,
out int ndf,
int kzef,
double[] res,
double[] sttf,
out int nsttf,
int kpriv,
out int ifail
) {
itc=0;
s=0.0;
d=0.0;
ndf=0;
nsttf=0;
ifail = 0;
byte[] rout;int nrout;
double[] wa = null;
int[] iwa = null;

 try {

rout = new byte[200];
nrout=200;

// nout and iprt are fixed and passed on every call. Monitoring output goes through the
// PrintManager delegates given with them.
int nout=6;
int iprt=1;

// Work out the dimensions of the arrays
int l_sttf=sttf.GetLength(0);
int l_xxy=nxxy;
int l_cm=npara;

// Copy mt into a transposed array
if (mt.Length!=0 || nser!=1) {
   // A SelteRia thrown here is caught below, where ifail is set to -4000, and the native
   // routine is never called.
   if (mt.GetLength(1) < nser)
      throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (nser < 0)
      throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
// The native routine takes mt as nser rows of 4, so each mt[i,j] moves to zmt_[j,i]; for example
// mt[3,0] becomes zmt_[0,3].
int[,] zmt_=new int[nser,4];
// If mt has a zero dimension, zmt_ is passed as all zeros; this is reached only when mt is empty
// and nser is 1, because any other empty mt fails the checks above.
if (mt.GetLength(0) > 0 && mt.GetLength(1) > 0) {
   for (int zi=0; zi<4; zi++)
      for (int zj=0; zj<nser; zj++)
         zmt_[zj,zi]=mt[zi,zj];
}

// Copy xxy into a transposed array
if (xxy.Length!=0 || nser!=1) {
   if (xxy.GetLength(0) < l_xxy)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (xxy.GetLength(1) < nser)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (l_xxy < 0)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
   if (nser < 0)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
// zxxy_ holds the series one per row: xxy[t,k] moves to zxxy_[k,t]. For nxxy = 100 and nser = 2,
// zxxy_ is 2 by 100.
double[,] zxxy_=new double[nser,l_xxy];
if (xxy.GetLength(0) > 0 && xxy.GetLength(1) > 0) {
   for (int zi=0; zi<l_xxy; zi++)
      for (int zj=0; zj<nser; zj++)
         zxxy_[zj,zi]=xxy[zi,zj];
}

// A negative npara would make the allocation below throw. The check turns that into a -4000
// SelteRia with a message naming cm.
if (npara < 0)
   throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
if (l_cm < 0)
   throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
// zcm_ is npara by npara and starts zeroed. The native routine fills it, and it is copied back
// into cm transposed after the last call.
double[,] zcm_=new double[npara,l_cm];

int ldwa=1;
wa=new double[ldwa];
int liwa=1;
iwa=new int[liwa];

// The first pass runs with a one-element wa. The native routine only stores the size it needs in
// wa[0]; nothing is estimated on this pass.
int control=1;


        ifail=1;

 
            // The 32-bit entry point takes nrout before ifail, while the 64-bit one takes ifail
            // before nrout. Changes to one argument list must keep that order.
            if (IntPtr.Size == 4)
                G13BEFT32
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout, nrout,
                ref ifail);
            else
                G13BEFT64
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout,ref ifail,nrout);


// Reallocate array wa to the correct size
 ldwa=(int)wa[0];
 wa=new double[ldwa];


// control stays 1 for a second sizing pass. This time wa has its full size and iwa is still one
// element, so the routine reports the length iwa needs in iwa[0].
control=1;

        ifail=1;

 
            if (IntPtr.Size == 4)
                G13BEFT32
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout, nrout,
                ref ifail);
            else
                G13BEFT64
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout,ref ifail,nrout);


// Reallocate array iwa to the correct size
 liwa=iwa[0];
 iwa=new int[liwa];


// Only this third call, with control 0 and both work arrays sized, does the actual estimation.
// para, sd, res, sttf and the out values are taken from it.
control=0;

        // Each call starts with ifail set to 1, not to the value left by the previous pass, so
        // only the final call's status reaches the check below.
        ifail=1;

 
            if (IntPtr.Size == 4)
                G13BEFT32
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout, nrout,
                ref ifail);
            else
                G13BEFT64
                (ref iprt,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,ref control,
                  mr,ref nser,zmt_,para,ref npara,ref kfc,ref nxxy,zxxy_,ref l_xxy,ref kef,ref nit,
                  ref kzsp,zsp,out itc,sd,zcm_,ref l_cm,out s,out d,out ndf,ref kzef,res,sttf,ref l_sttf,
                  out nsttf,wa,ref ldwa,iwa,ref liwa,ref kpriv,ref nout,rout,ref ifail,nrout);

// Only the final call's ifail is examined. Failures in the sizing passes are not reported
// separately, though they may leave a bad size in wa[0] or iwa[0].
if (ifail !=0 ) {

//     ERROR HANDLING
    string errorString="";
    string functionName="g13be";
    int numberOfParsedElements;
    string errormessage;
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
        // rout holds the native message as ASCII in a fixed 200-byte buffer. The text is split
        // into tokens before matching.
        errormessage = enc.GetString(rout);
    // Tokens are runs of letters, digits, '-', '.' and '+'. Token 1 is taken as the message code
    // and tokens 3 onward as the values shown in the text.
    MatchCollection collection=Regex.Matches(errormessage,"[a-zA-Z0-9---.\\+]+");
 numberOfParsedElements=collection.Count;
     // -399 is checked before any parsing, so the licence text is shown whatever rout contains.
     if (ifail==-399) {
        errorString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     }

     else
        if (numberOfParsedElements >2) {
           string s_nw=collection[1].Value;
           // Int32.Parse throws if token 1 is not numeric. That exception lands in the generic
           // catch, and ifail becomes -9000 in place of the routine's own code.
           int nw=Int32.Parse(s_nw);
           // A message is chosen only when the code, the token count and ifail all match. If none
           // match, the warning is still printed, with an empty text and the raw ifail.
           if (s_nw=="99980" && numberOfParsedElements==3 && ifail==9) {
                    errorString=String.Format("Failure in inversion of second derivative matrix.");
           } else
           if (s_nw=="99990" && numberOfParsedElements==4 && ifail==4) {
                    errorString=String.Format("On entry, zsp[(1)-1] = {0}.\n Constraint: zsp[(1)-1] > 0.0.",
                        collection[3].Value);
           } else
           if (s_nw=="99981" && numberOfParsedElements==3 && ifail==8) {
                    errorString=String.Format("Internal failure in the method rtnrefs1.");
           } else
           if (s_nw=="99991" && numberOfParsedElements==5 && ifail==2) {
                    errorString=String.Format("On entry, inconsistent npara, kfc, mr and mt.\n npara = {0} and kfc = {1}.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99982" && numberOfParsedElements==4 && ifail==6) {
                    errorString=String.Format("The work array wa is too small.\nMinimum required size: {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99992" && numberOfParsedElements==5 && ifail==2) {
                    errorString=String.Format("On entry, I_vardef = {0} and mt[(4)-1 , (I_vardef)-1] = {1}.\n Constraint: mt[(4)-1 , (I)-1] = 1 , 2 , 3.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99983" && numberOfParsedElements==3 && ifail==3) {
                    errorString=String.Format("On entry, or during execution, one or more sets of delta\nparameters do not satisfy the stationarity or invertibility\nconditions.");
           } else
           if (s_nw=="99993" && numberOfParsedElements==3 && ifail==1) {
                    errorString=String.Format("On entry, nser = 1 and there are no parameters in the model.");
           } else
           if (s_nw=="99984" && numberOfParsedElements==4 && ifail==7) {
                    errorString=String.Format("The work array mwa is too small.\nMinimum required size: {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99976" && numberOfParsedElements==4 && ifail==13) {
                    errorString=String.Format("dimension of array sttf is too small and iteration failed to converge after nit iterations:\n nit = {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99994" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, nser = {0}.\n Constraint: nser >= 1.",
                        collection[3].Value);
           } else
           if (s_nw=="99985" && numberOfParsedElements==3 && ifail==5) {
                    errorString=String.Format("On entry, iwa is too small by a considerable margin.");
           } else
           if (s_nw=="99977" && numberOfParsedElements==4 && ifail==12) {
                    errorString=String.Format("Failure to converge after nit iterations: nit = {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99995" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, nit = {0}.\n Constraint: nit >= 0.",
                        collection[3].Value);
           } else
           if (s_nw=="99986" && numberOfParsedElements==4 && ifail==2) {
                    errorString=String.Format("On entry, ndf = {0}.\n Constraint: ndf > 0.",
                        collection[3].Value);
           } else
           if (s_nw=="99978" && numberOfParsedElements==3 && ifail==11) {
                    errorString=String.Format("dimension of array sttf too small.");
           } else
           if (s_nw=="99996" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, kef < 1 or kef > 3: kef = {0}.",
                        collection[3].Value);
           } else
           if (s_nw=="99987" && numberOfParsedElements==4 && ifail==4) {
                    errorString=String.Format("On entry, zsp[(4)-1] = {0}.\n Constraint: 0.0 <= zsp[(4)-1] < 1.0.",
                        collection[3].Value);
           } else
           if (s_nw=="99979" && numberOfParsedElements==3 && ifail==10) {
                    errorString=String.Format("On entry, or during execution, one or more sets of ARIMA \nparameters do not satisfy the stationarity or invertibility\nconditions.");
           } else
           if (s_nw=="99997" && numberOfParsedElements==5 && ifail==1) {
                    errorString=String.Format("On entry, first dimension of array cm = {0} and npara = {1}.\n Constraint: first dimension of array cm >= npara.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99988" && numberOfParsedElements==4 && ifail==4) {
                    errorString=String.Format("On entry, zsp[(3)-1] = {0}.\n Constraint: zsp[(3)-1] >= 1.0.",
                        collection[3].Value);
           } else
           if (s_nw=="89998" && numberOfParsedElements==5 && ifail==1) {
                    errorString=String.Format("On entry, first dimension of array xxy = {0} and nxxy = {1}.\n Constraint: first dimension of array xxy >= nxxy.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99998" && numberOfParsedElements==3 && ifail==2) {
                    errorString=String.Format("The orders vector mr is invalid.");
           } else
           if (s_nw=="44440" && numberOfParsedElements==5 && ifail==5) {
                    errorString=String.Format("imwa or iwa is too small, and must be >= 1:\n imwa = {0} and iwa = {1}.",
                        collection[3].Value,collection[4].Value);
           } else
           if (s_nw=="99989" && numberOfParsedElements==4 && ifail==4) {
                    errorString=String.Format("On entry, zsp[(2)-1] = {0}.\n Constraint: zsp[(2)-1] > 1.0.",
                        collection[3].Value);
           } else
           if (s_nw=="99999" && numberOfParsedElements==4 && ifail==1) {
                    errorString=String.Format("On entry, kfc < 0 or kfc > 1: kfc = {0}.",
                        collection[3].Value);
           }
        }
        PrintManager.Warning("\n  Message \n" + errorString +
            "\n    Call to    " + functionName
            +" returned with ifail = " +ifail +"\n");
 }


// Copy the transposed xxy back
if (xxy.Length!=0 || nser!=1) {
   if (xxy.GetLength(0) < l_xxy)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (xxy.GetLength(1) < nser)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (l_xxy < 0)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
   if (nser < 0)
      throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
// This is the reverse of the entry transposition: zxxy_[k,t] goes back to xxy[t,k].
if (xxy.GetLength(0) > 0 && xxy.GetLength(1) > 0) {
   for (int zi=0; zi<l_xxy; zi++)
      for (int zj=0; zj<nser; zj++)
         xxy[zi,zj]=zxxy_[zj,zi];
}

// Copy the transposed cm back
if (cm.Length!=0 || npara!=1) {
   if (cm.GetLength(0) < l_cm)
      throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (cm.GetLength(1) < npara)
      throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
   if (l_cm < 0)
      throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
   if (npara < 0)
      throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
// zcm_[j,i] goes back to cm[i,j], so cm ends up npara by npara in row-major order.
if (cm.GetLength(0) > 0 && cm.GetLength(1) > 0) {
   for (int zi=0; zi<l_cm; zi++)
      for (int zj=0; zj<npara; zj++)
         cm[zi,zj]=zcm_[zj,zi];
}

}
                catch (SelteRia nage) {
                  ifail= nage.ErrorNumber;
                  string functionName="g13be";
                  PrintManager.Warning("\n  Message : " + nage.Message+ "\n   Call to   " + functionName +
                  " returned with ifail " + ifail +"\n");
                  }
                catch (Exception e) {
                 // This is added for those unexpected exceptions which the user has not been warned about.
                   ifail=-9000;
                   string functionName="g13be";

                  PrintManager.Warning("\n  Message : " +e.Message+ "\n    Call to   " + functionName + " returned with ifail "
                  +  "-9000, execution failed. ");
                  }


 } // g13bem




}// class

} // NS
