using System; 
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using TalteRia;

namespace TalteRia
{
public static class D01
{

/// <summary>
/// Every native routine has a 32-bit and a 64-bit entry point in separate DLLs. In the 32-bit form
/// the error-buffer length is an int placed before ifail. In the 64-bit form it is a long placed
/// after ifail. Keep each pair's argument order exactly as declared.
/// </summary>
[DllImport("DTW3A02DA.dll", EntryPoint = "D01AHFT")]
private static extern double D01AHFT32(ref double a, ref double b, ref double epsr, out int npts, out double relerr, D01AH_F f, D01AH_FH fh, ref int nlimit, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
/// <summary>
/// In the 64-bit import the buffer length comes last and is a long, so the int passed by the
/// wrappers is widened at the call.
/// </summary>
[DllImport("DTW6402DA.dll", EntryPoint = "D01AHFT")]
private static extern double D01AHFT64(ref double a, ref double b, ref double epsr, out int npts, out double relerr, D01AH_F f, D01AH_FH fh, ref int nlimit, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01AJFT")]
private static extern void D01AJFT32(D01AJ_F f, D01AJ_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01AJFT")]
private static extern void D01AJFT64(D01AJ_F f, D01AJ_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01AKFT")]
private static extern void D01AKFT32(D01AK_F f, D01AK_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01AKFT")]
private static extern void D01AKFT64(D01AK_F f, D01AK_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01ALFT")]
private static extern void D01ALFT32(D01AL_F f, D01AL_FH fh, ref double a, ref double b, ref int npts, [In] double[] points, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01ALFT")]
private static extern void D01ALFT64(D01AL_F f, D01AL_FH fh, ref double a, ref double b, ref int npts, [In] double[] points, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01AMFT")]
private static extern void D01AMFT32(D01AM_F f, D01AM_FH fh, ref double bound, ref int inf, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01AMFT")]
private static extern void D01AMFT64(D01AM_F f, D01AM_FH fh, ref double bound, ref int inf, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01ANFT")]
private static extern void D01ANFT32(D01AN_G g, D01AN_GH gh, ref double a, ref double b, ref double omega, ref int key, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01ANFT")]
private static extern void D01ANFT64(D01AN_G g, D01AN_GH gh, ref double a, ref double b, ref double omega, ref int key, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01APFT")]
private static extern void D01APFT32(D01AP_G g, D01AP_GH gh, ref double a, ref double b, ref double alfa, ref double beta, ref int key, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01APFT")]
private static extern void D01APFT64(D01AP_G g, D01AP_GH gh, ref double a, ref double b, ref double alfa, ref double beta, ref int key, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01AQFT")]
private static extern void D01AQFT32(D01AQ_G g, D01AQ_GH gh, ref double a, ref double b, ref double c, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01AQFT")]
private static extern void D01AQFT64(D01AQ_G g, D01AQ_GH gh, ref double a, ref double b, ref double c, ref double epsabs, ref double epsrel, out double result, out double abserr, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01ARFT")]
private static extern void D01ARFT32(ref double a, ref double b, D01AR_FUN fun, D01AR_FUNH funh, ref double relacc, ref double absacc, ref int maxrul, ref int iparm, out double acc, out double ans, out int n, [In, Out] double[] alpha, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01ARFT")]
private static extern void D01ARFT64(ref double a, ref double b, D01AR_FUN fun, D01AR_FUNH funh, ref double relacc, ref double absacc, ref int maxrul, ref int iparm, out double acc, out double ans, out int n, [In, Out] double[] alpha, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01ASFT")]
private static extern void D01ASFT32(D01AS_G g, D01AS_GH gh, ref double a, ref double omega, ref int key, ref double epsabs, out double result, out double abserr, ref int limlst, out int lst, [Out] double[] erlst, [Out] double[] rslst, [Out] int[] ierlst, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01ASFT")]
private static extern void D01ASFT64(D01AS_G g, D01AS_GH gh, ref double a, ref double omega, ref int key, ref double epsabs, out double result, out double abserr, ref int limlst, out int lst, [Out] double[] erlst, [Out] double[] rslst, [Out] int[] ierlst, [Out] double[] w, ref int lw, [Out] int[] iw, ref int liw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01BCFT")]
private static extern void D01BCFT32(ref int itype, ref double a, ref double b, ref double c, ref double d, ref int n, [Out] double[] weight, [Out] double[] abscis, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01BCFT")]
private static extern void D01BCFT64(ref int itype, ref double a, ref double b, ref double c, ref double d, ref int n, [Out] double[] weight, [Out] double[] abscis, byte[] errbuf, ref int ifail, long errbuf_len);
/// <summary>
/// D01BDFT takes no error buffer and no ifail, so d01bd cannot report a native failure code; only
/// managed exceptions reach its ifail.
/// </summary>
[DllImport("DTW3A02DA.dll", EntryPoint = "D01BDFT")]
private static extern void D01BDFT32(D01BD_F f, D01BD_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [In, Out] int[] iuser, [In, Out] double[] ruser);
[DllImport("DTW6402DA.dll", EntryPoint = "D01BDFT")]
private static extern void D01BDFT64(D01BD_F f, D01BD_FH fh, ref double a, ref double b, ref double epsabs, ref double epsrel, out double result, out double abserr, [In, Out] int[] iuser, [In, Out] double[] ruser);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01DAFT")]
private static extern void D01DAFT32(ref double ya, ref double yb, D01DA_PHI1 phi1, D01DA_PHI1H phi1h, D01DA_PHI2 phi2, D01DA_PHI2H phi2h, D01DA_F f, D01DA_FH fh, ref double absacc, out double ans, out int npts, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01DAFT")]
private static extern void D01DAFT64(ref double ya, ref double yb, D01DA_PHI1 phi1, D01DA_PHI1H phi1h, D01DA_PHI2 phi2, D01DA_PHI2H phi2h, D01DA_F f, D01DA_FH fh, ref double absacc, out double ans, out int npts, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01FCFT")]
private static extern void D01FCFT32(ref int ndim, [In] double[] a, [In] double[] b, ref int minpts, ref int maxpts, D01FC_FUNCTN functn, D01FC_FNCTNH fnctnh, ref double eps, out double acc, ref int lenwrk, [Out] double[] wrkstr, out double finval, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01FCFT")]
private static extern void D01FCFT64(ref int ndim, [In] double[] a, [In] double[] b, ref int minpts, ref int maxpts, D01FC_FUNCTN functn, D01FC_FNCTNH fnctnh, ref double eps, out double acc, ref int lenwrk, [Out] double[] wrkstr, out double finval, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01GDFT")]
private static extern void D01GDFT32(ref int sorder, ref int ndim, D01GD_VECFUN vecfun, D01GD_VECFNH vecfnh, D01GD_VECREG vecreg, D01GD_VCREGH vcregh, ref int npts, [In, Out] double[] vk, ref int nrand, ref int itrans, out double res, out double err, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01GDFT")]
private static extern void D01GDFT64(ref int sorder, ref int ndim, D01GD_VECFUN vecfun, D01GD_VECFNH vecfnh, D01GD_VECREG vecreg, D01GD_VCREGH vcregh, ref int npts, [In, Out] double[] vk, ref int nrand, ref int itrans, out double res, out double err, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01GYFT")]
private static extern void D01GYFT32(ref int ndim, ref int npts, [Out] double[] vk, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01GYFT")]
private static extern void D01GYFT64(ref int ndim, ref int npts, [Out] double[] vk, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01GZFT")]
private static extern void D01GZFT32(ref int ndim, ref int np1, ref int np2, [Out] double[] vk, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01GZFT")]
private static extern void D01GZFT64(ref int ndim, ref int np1, ref int np2, [Out] double[] vk, byte[] errbuf, ref int ifail, long errbuf_len);
[DllImport("DTW3A02DA.dll", EntryPoint = "D01JAFT")]
private static extern void D01JAFT32(D01JA_F f, D01JA_FH fh, ref int ndim, ref double radius, ref double epsa, ref double epsr, ref int method, ref int icoord, out double result, out double esterr, out int nevals, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01JAFT")]
private static extern void D01JAFT64(D01JA_F f, D01JA_FH fh, ref int ndim, ref double radius, ref double epsa, ref double epsr, ref int method, ref int icoord, out double result, out double esterr, out int nevals, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);
/// <summary>
/// vert is marshalled as a 2-D array in managed row-major order. The wrapper passes an array it has
/// already transposed, so the native side sees the vertex layout it expects.
/// </summary>
[DllImport("DTW3A02DA.dll", EntryPoint = "D01PAFT")]
private static extern void D01PAFT32(ref int sorder, ref int ndim, [In, Out] double[,] vert, ref int ldvert, ref int sdvert, D01PA_FUNCTN functn, D01PA_FNCTNH fnctnh, ref int minord, ref int maxord, [In, Out] double[] finvls, out double esterr, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);
[DllImport("DTW6402DA.dll", EntryPoint = "D01PAFT")]
private static extern void D01PAFT64(ref int sorder, ref int ndim, [In, Out] double[,] vert, ref int ldvert, ref int sdvert, D01PA_FUNCTN functn, D01PA_FNCTNH fnctnh, ref int minord, ref int maxord, [In, Out] double[] finvls, out double esterr, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

/// <summary>
///D01AH is a general purpose integrator for evaluating the integral of a given function over a finite interval.
///</summary>
///<param name="a">
///The lower limit of integration
///</param>
///<param name="b">
///The upper limit of integration. It is required that b > a .
///</param>
///<param name="epsr">
///Relative accuracy required.
///</param>
///<param name="npts">
///The number of abscissae at which the integrand has been evaluated.
///</param>
///<param name="relerr">
///An estimate of the relative accuracy actually achieved.
///</param>
public static double d01ah(
double a,     
double b,     
double epsr,     
out int npts,
out double relerr,     
D01AH_F f,  
int nlimit,
out int ifail)
{

// Outputs are assigned before the try so that every out parameter has a value even when an
// exception is caught.
double result = 0.0;
npts = 0;
relerr = 0.0;
ifail = 0;

byte[] errbuf;           
// The native routine writes its diagnostic text into a 200-byte buffer. The same length is passed
// on the call, so the two must stay equal.
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
int[] iuser;       
double[] ruser;    
// fh adapts the native callback signature (x by reference plus the iuser/ruser pointers) to the
// caller's one-argument delegate f. Both delegates are handed to the native routine.
D01AH_FH fh = new D01AH_FH(fh_d01ah_helper_delegate_method);
// iuser and ruser are one-element placeholders. The helper callbacks never read them, but the
// native signature requires the arrays.
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      // ifail is passed by reference and is 1 on entry to the native call. Whatever it holds on
      // return decides whether a warning is built.
      ifail = 1;
      
      // IntPtr.Size is 4 only in a 32-bit process. This test picks the DLL whose bitness matches
      // the process.
      if (IntPtr.Size == 4)
      {
      result = D01AHFT32(ref a, ref b, ref epsr, out npts, out relerr, f, fh, ref nlimit, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      result = D01AHFT64(ref a, ref b, ref epsr, out npts, out relerr, f, fh, ref nlimit, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
// A non-zero ifail does not throw. The wrapper prints a warning and still returns result and the
// other outputs to the caller.
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01ah";
      ASCIIEncoding encoding = new ASCIIEncoding();
      // The whole 200-byte buffer is decoded, trailing zero bytes included. The regex below
      // ignores those bytes because NUL is outside its character class.
      string extracted_message = encoding.GetString(errbuf);
      // The class matches runs of letters, digits, '-', '.' and '+'. The text is split into
      // tokens: token 1 is the numeric message code and tokens 3 onward are the values quoted in
      // the message.
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      // The token count tells apart messages that share a code but quote a different number of
      // values. Each branch below checks both the code and the count.
      int errparcount = wrx.Count; 
      // -399 is tested before the buffer is parsed, so its message does not depend on the buffer
      // contents.
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         // Int32.Parse throws FormatException if token 1 is not numeric. The general catch below
         // turns that into ifail = -9000.
         int errcodenum = Int32.Parse(errcode);
         // A branch is chosen only when the code, the token count and ifail all agree. If none
         // match, mess stays empty and the warning still prints the ifail value.
         if (errcode == "99997" && errparcount == 3 && ifail == 1)
         {
              mess = String.Format("Integral has failed to converge to requested accuracy.");
         }
         else
         if (errcode == "99998" && errparcount == 3 && ifail == 2)
         {
              mess = String.Format("Too many unsuccessful levels of subdivision.");
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 3)
         {
              mess = String.Format("On entry, epsr = {0}.\n Constraint: epsr > 0.0.", wrx[3].Value);
         }
         else
         if (errparcount == 3 && ifail == -999)
         {
              mess = String.Format("Dynamic memory allocation failed.");
         }

       }


       // The warning is printed whether or not a specific message was recognised.
       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01ah";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   // -9000 marks any other managed failure, for example a failed parse or an out-of-range index.
   // result keeps whatever value it had when the exception was thrown.
   ifail = -9000;

   string method_name = "d01ah";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  return result;

} //d01ah


/// <summary>
/// This is the native callback for d01ah. It forwards x to the user's delegate and ignores the
/// iuser/ruser pointers.
/// </summary>
private static double fh_d01ah_helper_delegate_method(D01AH_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);

   return result;

}
/// <summary>
///D01AJ is a general purpose integrator which calculates an estimate of the integral of a function over a finite interval using an adaptive subdivision strategy.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The lower limit of integration.
///</param>
///<param name="b">
///The upper limit of integration. It is not necessary that a < b .
///</param>
///<param name="epsabs">
///The absolute accuracy requested
///</param>
///<param name="epsrel">
///The relative accuracy requested
///</param>
///<param name="w">
///Workspace; its length lw determines the maximum number of sub-intervals. lw must be greater than or equal to 4.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01aj(
D01AJ_F f,
double a,     
double b,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AJ_FH fh = new D01AJ_FH(fh_d01aj_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// lw is the full workspace length, and the integer workspace gets a quarter of it. For example, w
// of length 800 gives iw of length 200.
int lw = w.GetLength(0);
// This guard can only fire if the integer division yields a negative count. A null w throws
// NullReferenceException here instead, which becomes -9000.
if (w.GetLength(0)/4 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 4 evaluates to a negative value", -8000);
}
// With w shorter than 4 elements, iw has length 0. The read of iw[0] after the call then throws,
// and the general catch reports it as -9000.
int[] iw = new int[w.GetLength(0)/4]; 
int liw = iw.Length;


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // w and iw are filled by the native routine as workspace. lw and liw tell it their lengths.
      D01AJFT32(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01AJFT64(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01aj";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99994" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("Round-off error is detected in the extrapolation table.");
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99997" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, lw = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 1.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, lw = {0}.\n Constraint: lw >= 4.", wrx[3].Value);
         }
         else
         if (errcode == "99993" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("The integral is probably divergent or slowly convergent.");
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // iw[0] is read after the native call, even when ifail is non-zero, and is reported as the
   // number of sub-intervals used.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01aj";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01aj";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01aj


/// <summary>
/// This is the native callback for d01aj. It evaluates the user's integrand at x and ignores the
/// user-data pointers.
/// </summary>
private static double fh_d01aj_helper_delegate_method(D01AJ_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);


   return result;

}
/// <summary>
///D01AK is a general purpose integrator which calculates an estimate of the integral of a function over a finite or infinite interval using an adaptive subdivision strategy.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The lower limit of integration.
///</param>
///<param name="b">
///The upper limit of integration. It is not necessary that a < b .
///</param>
///<param name="epsabs">
///The absolute accuracy requested
///</param>
///<param name="epsrel">
///The relative accuracy requested.
///</param>
///<param name="w">
///Workspace; its length must be at least 4.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01ak(
D01AK_F f,
double a,     
double b,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AK_FH fh = new D01AK_FH(fh_d01ak_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// The same quarter split as d01aj is used: iw length is w.Length / 4, so w of length 400 gives iw
// of 100.
if (w.GetLength(0)/4 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 4 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/4]; 
int liw = iw.Length;
// lw is taken after iw is sized. The order does not matter because both come from w.GetLength(0).
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      D01AKFT32(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01AKFT64(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01ak";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99995" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99997" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, dimension of array w = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 1.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= 4.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // The sub-interval count comes from iw[0]. It is read on success and on a native warning alike.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01ak";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01ak";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01ak


/// <summary>
/// This is the native callback for d01ak. It passes x straight to f.
/// </summary>
private static double fh_d01ak_helper_delegate_method(D01AK_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);


   return result;

}
/// <summary>
///D01AL is a general purpose integrator based on the QUADPACK routine QAGPE.
///It is an adaptive integrator which can deal with a range of singular behaviour in the integrand, caused by discontinuities in any order derivatives at known interior points of the interval, or singularities of algebraic or logarithmic type at known interior points.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The lower limit of the integration.
///</param>
///<param name="b">
///The upper limit of integration. It is not necessary that a < b .
///</param>
///<param name="npts">
///The number of user-specified break-points in the interval ( a , b). npts >= 0.
///</param>
///<param name="points">
///The user-specified break-points, in any order. They must lie inside the integration range.
///</param>
///<param name="epsabs">
///The absolute accuracy requested.
///</param>
///<param name="epsrel">
///The relative accuracy requested.
///</param>
///<param name="w">
///Workspace; its length determines the maximum number of sub-intervals.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01al(
D01AL_F f,
double a,     
double b,     
int npts, 
double[] points,    
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AL_FH fh = new D01AL_FH(fh_d01al_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// d01al gives the integer workspace half of w's length, not a quarter. For example, w of 800 gives
// iw of 400.
if (w.GetLength(0)/2 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 2 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/2]; 
int liw = iw.Length;
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // points is marshalled as input only. npts tells the native routine how many break-points to
      // read from it.
      D01ALFT32(f, fh, ref a, ref b, ref npts, points, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01ALFT64(f, fh, ref a, ref b, ref npts, points, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01al";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99990" && errparcount == 5 && ifail == 6)
         {
              mess = String.Format("On entry, LIMIT = {0} and npts = {1}.\n Constraint: LIMIT > npts.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99991" && errparcount == 5 && ifail == 6)
         {
              mess = String.Format("On entry, break-points are specified outside ( a, b):\n a = {0} and b = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99992" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("The integral is probably divergent or slowly convergent.");
         }
         else
         if (errcode == "99993" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("Round-off error is detected in the extrapolation table.");
         }
         else
         if (errcode == "99994" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 7 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0} dimension of array w = {1}\n dimension of array iw = {2} npts = {3}.", wrx[3].Value, wrx[4].Value, wrx[5].Value, wrx[6].Value);
         }
         else
         if (errcode == "99997" && errparcount == 5 && ifail == 7)
         {
              mess = String.Format("On entry, dimension of array iw is too small.\n dimension of array iw = {0}.\nMinimum possible dimension: {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99998" && errparcount == 5 && ifail == 7)
         {
              mess = String.Format("On entry, dimension of array w is too small.\n dimension of array w = {0}.\nMinimum possible dimension: {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, npts = {0}.\n Constraint: npts >= 0.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // The count of sub-intervals is read from iw[0] after the call. An empty iw throws here and
   // yields -9000.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01al";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01al";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01al


/// <summary>
/// This is the native callback for d01al, forwarding x to f.
/// </summary>
private static double fh_d01al_helper_delegate_method(D01AL_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);


   return result;

}
/// <summary>
///D01AM is a general purpose integrator based on the QUADPACK routine QAGI.
///It is an adaptive integrator which can deal with improper integrals.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="bound">
///The finite end point of the integration range is needed for semi-infinite integration, and is not needed for doubly-infinite integration.
///</param>
///<param name="inf">
///Specifies what sort of integration is required.
///</param>
///<param name="epsabs">
///The absolute accuracy requested.
///</param>
///<param name="epsrel">
///The relative accuracy requested.
///</param>
///<param name="w">
///Workspace; its length must be at least 4.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01am(
D01AM_F f,
double bound,    
int inf,  
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AM_FH fh = new D01AM_FH(fh_d01am_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// d01am uses the quarter split: iw length is w.Length / 4.
if (w.GetLength(0)/4 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 4 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/4]; 
int liw = iw.Length;
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // inf selects the kind of infinite range. bound is forwarded even when the native routine
      // does not use it.
      D01AMFT32(f, fh, ref bound, ref inf, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01AMFT64(f, fh, ref bound, ref inf, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01am";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99991" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("The integral is probably divergent or slowly convergent.");
         }
         else
         if (errcode == "99992" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("Round-off error is detected in the extrapolation table.");
         }
         else
         if (errcode == "99993" && errparcount == 7 && ifail == 3)
         {
              // Code 99993 quotes four values and 99994 quotes two, so the token count is what
              // selects between the one-interval and two-interval messages.
              mess = String.Format("Extremely bad integrand behaviour occurs around one of the sub-intervals\n({0},{1}) or\n({2},{3}).", wrx[3].Value, wrx[4].Value, wrx[5].Value, wrx[6].Value);
         }
         else
         if (errcode == "99994" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, dimension of array w = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, inf = {0}.\n Constraint: inf = ( - 1) , 1 , 2.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 1.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= 4.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // iw[0] holds the sub-interval count after the call.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01am";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01am";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01am


/// <summary>
/// This is the native callback for d01am, forwarding x to f.
/// </summary>
private static double fh_d01am_helper_delegate_method(D01AM_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);


   return result;

}
/// <summary>
///D01AN is an adaptive integrator, especially suited to oscillating, non singular integrands, which can be used to evaluate integrals of the form   ∫( a , b) g( x) dx where g( x) = f( x) cos( omega * x) or g( x) = f( x) sin( omega * x) and f( x) is a smooth function.
///</summary>
///<param name="g">
///g must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The lower limit of integration.
///</param>
///<param name="b">
///The upper limit of integration. It is not necessary that a < b .
///</param>
///<param name="omega">
///The parameter omega in the weight function.
///</param>
///<param name="key">
///Indicates which weight function is to be used:
///</param>
///<param name="epsabs">
///The absolute accuracy requested.
///</param>
///<param name="epsrel">
///The relative accuracy requested.
///</param>
///<param name="w">
///Workspace; its length must be at least 4.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01an(
D01AN_G g,
double a,     
double b,     
double omega,     
int key,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AN_GH gh = new D01AN_GH(gh_d01an_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// d01an gives iw half of w's length. For example, w of 400 gives iw of 200.
if (w.GetLength(0)/2 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 2 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/2]; 
int liw = iw.Length;
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // key selects the weight function and omega is its parameter. Both are passed by reference
      // but are not copied back to the caller.
      D01ANFT32(g, gh, ref a, ref b, ref omega, ref key, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01ANFT64(g, gh, ref a, ref b, ref omega, ref key, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01an";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99992" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, key = {0}.\n Constraint: key >= 1 and key <= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99993" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("The integral is probably divergent or slowly convergent.");
         }
         else
         if (errcode == "99994" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("Round-off error is detected in the extrapolation table.");
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99997" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, dimension of array w = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 7)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 7)
         {
              mess = String.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= 4.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // The sub-interval count is read from iw[0] after the call.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01an";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01an";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01an


/// <summary>
/// This is the native callback for d01an, forwarding x to g.
/// </summary>
private static double gh_d01an_helper_delegate_method(D01AN_G g, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = g(x);


   return result;

}
/// <summary>
///D01AP is based on the QUADPACK routine QAWS and is suitable for the integration of integrands containing algebraic or logarithmic singularities at the end points; these are assumed to be:
///g( x) = w( x) * h( x)
///where w( x) is one of ( x - a)^alfa, ( b - x)^beta, ( x - a)^alfa * log( x - a), ( b - x)^beta * log( b - x), with alfa and beta
///greater than - 1, log( x - a) represents the natural logarithm of ( x - a) etc. and h( x) is a smoothly varying function.
///</summary>
///<param name="g">
///g must evaluate the integrand at a single point.
///</param>
///<param name="a">
///a and b define the integration interval.
///</param>
///<param name="b">
///a and b define the integration interval.
///</param>
///<param name="alfa">
///The parameter alfa in the weight function.
///</param>
///<param name="beta">
///The parameter beta in the weight function.
///</param>
///<param name="key">
///Which form of the weight function is to be used.
///</param>
///<param name="epsabs">
///Absolute accuracy requested
///</param>
///<param name="epsrel">
///Relative accuracy requested
///</param>
///<param name="w">
///Workspace; its length must be at least 8.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01ap(
D01AP_G g,
double a,     
double b,     
double alfa,     
double beta,     
int key,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AP_GH gh = new D01AP_GH(gh_d01ap_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// d01ap uses the quarter split: iw length is w.Length / 4.
if (w.GetLength(0)/4 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 4 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/4]; 
int liw = iw.Length;
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      D01APFT32(g, gh, ref a, ref b, ref alfa, ref beta, ref key, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01APFT64(g, gh, ref a, ref b, ref alfa, ref beta, ref key, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01ap";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99990" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99991" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99992" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, dimension of array w = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99993" && errparcount == 4 && ifail == 5)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99994" && errparcount == 4 && ifail == 5)
         {
              mess = String.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= 8.", wrx[3].Value);
         }
         else
         if (errcode == "99995" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, key = {0}.\n Constraint: key <= 4.", wrx[3].Value);
         }
         else
         if (errcode == "99996" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, key = {0}.\n Constraint: key >= 1.", wrx[3].Value);
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, beta = {0}.\n Constraint: beta > ( - 1.0).", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, alfa = {0}.\n Constraint: alfa > ( - 1.0).", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 5 && ifail == 4)
         {
              mess = String.Format("On entry, b = {0} and a = {1}.\n Constraint: b > a.", wrx[3].Value, wrx[4].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // The sub-interval count is read from iw[0] after the call.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01ap";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01ap";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01ap


/// <summary>
/// This is the native callback for d01ap, forwarding x to g.
/// </summary>
private static double gh_d01ap_helper_delegate_method(D01AP_G g, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = g(x);


   return result;

}
/// <summary>
///D01AQ is based on the QUADPACK routine QAWC and is suitable for the computation of Cauchy principal value integrals of the form:
///g( x) = w( x) * f( x)
///over the interval ( a , b), where
///w( x) = 1 / ( x - c), a < c < b.
///</summary>
///<param name="g">
///g must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The limits of integration.
///</param>
///<param name="b">
///The limits of integration.
///</param>
///<param name="c">
///The parameter c in the weight function. c must not coincide exactly with a or b.
///</param>
///<param name="epsabs">
///Absolute accuracy requested
///</param>
///<param name="epsrel">
///Relative accuracy requested
///</param>
///<param name="w">
///Workspace; its length must be at least 4.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01aq(
D01AQ_G g,
double a,     
double b,     
double c,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
double[] w, 
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

int[] iuser;       
double[] ruser;    
D01AQ_GH gh = new D01AQ_GH(gh_d01aq_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];

// d01aq uses the quarter split: iw length is w.Length / 4.
if (w.GetLength(0)/4 < 0){
     throw new SelteRia("The expression w.GetLength(0) / 4 evaluates to a negative value", -8000);
}
int[] iw = new int[w.GetLength(0)/4]; 
int liw = iw.Length;
int lw = w.GetLength(0);


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      D01AQFT32(g, gh, ref a, ref b, ref c, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01AQFT64(g, gh, ref a, ref b, ref c, ref epsabs, ref epsrel, out result, out abserr, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01aq";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99994" && errparcount == 6 && ifail == 4)
         {
              mess = String.Format("On entry, a = {0}, b = {1} and\n c = {2}.\n Constraint: c != a and c != b.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0} and epsrel = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99997" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, dimension of array w = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 5)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 1.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 5)
         {
              mess = String.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= 4.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // The sub-interval count is read from iw[0] after the call.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01aq";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01aq";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01aq


/// <summary>
/// This is the native callback for d01aq, forwarding x to g.
/// </summary>
private static double gh_d01aq_helper_delegate_method(D01AQ_G g, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = g(x);


   return result;

}
/// <summary>
///Indefinite integrator: it calculates an approximation to the integral of a function from a fixed point a to a variable point b.
///</summary>
///<param name="fun">
///fun evaluates the function f( x) at a given point x.
///</param>
///<param name="a">
///The lower end-point of the indefinite integration range.
///</param>
///<param name="b">
///The upper end-point of the integration range.
///</param>
///<param name="relacc">
///The relative accuracy requested.
///</param>
///<param name="absacc">
///The absolute accuracy requested.
///</param>
///<param name="maxrul">
///The maximum number of successive rules to be used.
///</param>
///<param name="iparm">
///Whether or not an expansion of Legendre coefficients is to be determined; must be 0, 1 or 2.
///</param>
///<param name="acc">
///An estimate of the relative accuracy actually achieved.
///</param>
///<param name="ans">
///An approximation to the integral of fun over the integration range.
///</param>
///<param name="alpha">
///This array must not be changed following the first call with iparm = 1.
///</param>
public static void d01ar(
double a,  
double b,  
D01AR_FUN fun, 
double relacc,
double absacc,
int maxrul,
int iparm,
out double acc,
out double ans,
out int n,
double[] alpha, 
out int ifail)
{

acc = 0.0;
ans = 0.0;
n = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
// fun_fun_fh adapts the native callback to the one-argument delegate fun.
D01AR_FUNH fun_fun_fh = new D01AR_FUNH(funh_d01ar_helper_delegate_method);
int[] iuser;       
double[] ruser;    
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // alpha is marshalled in and out. The expansion built on a call with iparm = 1 is read back
      // on later calls with iparm = 2, so the caller must pass the same array unchanged.
      D01ARFT32(ref a, ref b, fun, fun_fun_fh, ref relacc, ref absacc, ref maxrul, ref iparm, out acc, out ans, out n, alpha, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01ARFT64(ref a, ref b, fun, fun_fun_fh, ref relacc, ref absacc, ref maxrul, ref iparm, out acc, out ans, out n, alpha, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01ar";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99995" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("The method was called with iparm = 2, but the interval for indefinite\nintegration is not contained within the interval specified in the\nprevious call with iparm = 1.");
         }
         else
         if (errcode == "99996" && errparcount == 3 && ifail == 3)
         {
              mess = String.Format("The method was called with iparm = 2, but a previous call with\n iparm = 1 has been omitted, or made with zero integration interval.");
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("All maxrul rules have been used but the integral has not\nconverged to the accuracy requested.\n maxrul = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 3 && ifail == 1)
         {
              mess = String.Format("Failure in convergence during the run with iparm = 1\nin which the Legendre expansion was created.");
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, iparm = {0}.\n Constraint: iparm = 0 , 1 , 2.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01ar";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01ar";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01ar


/// <summary>
/// This is the native callback for d01ar, forwarding x to fun.
/// </summary>
private static double funh_d01ar_helper_delegate_method(D01AR_FUN fun, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = fun(x);


   return result;

}
/// <summary>
///D01AS is based on the QUADPACK routine QAWF which integrates oscillatory functions of the form
///g( x) = f( x) * cos( omega * x) or g( x) = f( x) * sin( omega * x) over a semi-infinite interval.
///</summary>
///<param name="g">
///g must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The lower limit of the range of integration.
///</param>
///<param name="omega">
///The parameter omega of the weight function.
///</param>
///<param name="key">
///Whether the cosine or sine weight function is to be used:
///</param>
///<param name="epsabs">
///The absolute accuracy requested.
///</param>
///<param name="result">
///The approximation to the value of the integral.
///</param>
///<param name="abserr">
///An estimate of the modulus of the absolute error.
///</param>
///<param name="limlst">
///An upper bound on the number of sub-intervals in the partition of ( a ,infinity).
///</param>
///<param name="lst">
///The number of subintervals needed for the integration.
///</param>
///<param name="erlst">
///The error estimates for the integrals over the sub-intervals.
///</param>
///<param name="rslst">
///The integral contributions over the sub-intervals.
///</param>
///<param name="subintvls">
///The number of sub-intervals into which the interval of integration has been divided.
///</param>
public static void d01as(
D01AS_G g,
double a,     
double omega,     
int key,     
double epsabs,     
out double result,     
out double abserr,     
int limlst, 
out int lst,
double[] erlst,  
double[] rslst,  
int[] ierlst,  
out int subintvls,
out int ifail)
{

result = 0.0;
abserr = 0.0;
lst = 0;
subintvls = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

// d01as allocates its own workspace: 800 doubles for w and 800 / 2 = 400 ints for iw. The caller
// cannot enlarge it.
int lw = 800;
if (lw/2 < 0){
     throw new SelteRia("The expression lw / 2 evaluates to a negative value", -8000);
}
int[] iw = new int[lw/2]; 
int liw = iw.Length;

int[] iuser;       
double[] ruser;    
D01AS_GH gh = new D01AS_GH(gh_d01as_helper_delegate_method);
double[] w = new double[lw];
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // erlst, rslst and ierlst are output-only, and their sizes must cover limlst entries. lst
      // reports how many were used.
      D01ASFT32(g, gh, ref a, ref omega, ref key, ref epsabs, out result, out abserr, ref limlst, out lst, erlst, rslst, ierlst, w, ref lw, iw, ref liw, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01ASFT64(g, gh, ref a, ref omega, ref key, ref epsabs, out result, out abserr, ref limlst, out lst, erlst, rslst, ierlst, w, ref lw, iw, ref liw, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01as";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99990" && errparcount == 6 && ifail == 7)
         {
              mess = String.Format("Bad integration behaviour occurs within interval K_vardef:\nK_vardef = {0}:\n({1},{2}).\nInspect ierlst for more details.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99991" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("The integral is probably divergent or slowly convergent.");
         }
         else
         if (errcode == "99992" && errparcount == 3 && ifail == 4)
         {
              mess = String.Format("Round-off error is detected in the extrapolation table.");
         }
         else
         if (errcode == "99993" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("Round-off error prevents the requested tolerance from being achieved:\n epsabs = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99994" && errparcount == 6 && ifail == 1)
         {
              mess = String.Format("The maximum number of subdivisions (LIMIT) has been reached:\nLIMIT = {0}, lw = {1} and\n dimension of array iw = {2}.", wrx[3].Value, wrx[4].Value, wrx[5].Value);
         }
         else
         if (errcode == "99995" && errparcount == 4 && ifail == 10)
         {
              mess = String.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99996" && errparcount == 4 && ifail == 10)
         {
              mess = String.Format("On entry, lw = {0}.\n Constraint: lw >= 4.", wrx[3].Value);
         }
         else
         if (errcode == "99987" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("Extremely bad integrand behaviour occurs around the sub-interval\n({0}, {1}).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99988" && errparcount == 3 && ifail == 9)
         {
              mess = String.Format("Extrapolation does not converge to the requested accuracy.\nInspect ierlst for more details.");
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, limlst = {0}.\n Constraint: limlst >= 3.", wrx[3].Value);
         }
         else
         if (errcode == "99989" && errparcount == 4 && ifail == 8)
         {
              mess = String.Format("The maximum number of intervals ( limlst) has been reached:\n limlst = {0}.\nInspect ierlst for more details.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, key = {0}.\n Constraint: key <= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 6)
         {
              mess = String.Format("On entry, key = {0}.\n Constraint: key >= 1.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   // iw[0] is read after the call. With the fixed lw of 800 it always exists.
   subintvls = iw[0];

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01as";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01as";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01as


/// <summary>
/// This is the native callback for d01as, forwarding x to g.
/// </summary>
private static double gh_d01as_helper_delegate_method(D01AS_G g, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = g(x);


   return result;

}
/// <summary>
///d01bc computes the weights and abscissae of a Gaussian quadrature rule.
///</summary>
///<param name="itype">
///The type of quadrature rule.
///</param>
///<param name="a">
///The lower limit, a.
///</param>
///<param name="b">
///The upper limit, b.
///</param>
///<param name="c">
///1st parameter to be passed to the weight function.
///</param>
///<param name="d">
///2nd parameter to be passed to the weight function.
///</param>
///<param name="n">
///The number of points to be used in the rule.
///</param>
///<param name="weight">
///Will contain the computed weights.
///</param>
///<param name="abscis">
///Will contain the computed abscissae.
///</param>
public static void d01bc(
int itype, 
double a,  
double b,  
double c,  
double d,  
int n, 
double[] weight, 
double[] abscis, 
out int ifail)
{

ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // weight and abscis are output-only, and the native routine writes n values into each. No
      // managed length check is made.
      D01BCFT32(ref itype, ref a, ref b, ref c, ref d, ref n, weight, abscis, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01BCFT64(ref itype, ref a, ref b, ref c, ref d, ref n, weight, abscis, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01bc";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99994" && errparcount == 3 && ifail == 5)
         {
              mess = String.Format("One or more of the weights are too small to be distinguished from zero on\nthis machine.\n The underflowing weights are returned as zero, which may be a usable\napproximation.\n Possible solutions are to use a smaller value of n; or,\nif using normal weights, to change to adjusted weights.");
         }
         else
         if (errcode == "99995" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("One or more of the weights are larger than rmax, the largest floating\npoint number on this computer (see the method x02alf):\nrmax = {0}.\n Possible solutions are to use a smaller value of n; or,\nif using adjusted weights to change to normal weights.", wrx[3].Value);
         }
         else
         if (errcode == "99996" && errparcount == 3 && ifail == 1)
         {
              mess = String.Format("The algorithm for computing eigenvalues of a tridiagonal matrix\nhas failed to converge.");
         }
         else
         if (errcode == "99997" && errparcount == 8 && ifail == 3)
         {
              mess = String.Format("On entry, a, b, c, or d is not in the allowed range:\n a = {0}, b = {1}\n c = {2}, d = {3} and\n itype = {4}.", wrx[3].Value, wrx[4].Value, wrx[5].Value, wrx[6].Value, wrx[7].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, itype = {0}.\n Constraint: Math.Abs( itype) < 6.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, n = {0}.\n Constraint: n > 0.", wrx[3].Value);
         }
         else
         if (errcode == "99993" && errparcount == 3 && ifail == 6)
         {
              mess = String.Format("Exponential Gauss or Gauss–Hermite adjusted weights with n odd and\n c != 0.0. Theoretically, in these cases: [*** UNKNOWN ELEMENT *** name is  list, NOT DEFINED] In either case, the contribution of the central abscissa to the summation\nis indeterminate.In practice, the central weight may not have overflowed or underflowed,\nif there is sufficient rounding error in the value of the central abscissa.The weights and abscissa returned may be usable; you must be particularly\ncareful not to  the central abscissa to its true value without\nsimultaneously  the central weight to zero or infinity as\nappropriate, or the summation will suffer. It would be preferable to use\nnormal weights, if possible.Note:\u00A0remember that, when switching from normal weights to adjusted weights\nor vice versa, redefinition of f(x) is involved.");
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01bc";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01bc";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01bc
/// <summary>
///D01BD is a basic integrator, which calculates an approximation to the integral of a function ∫( a , b) f( x) dx.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="a">
///The limits of integration a and b.
///</param>
///<param name="b">
///The limits of integration a and b.
///</param>
///<param name="epsabs">
///Absolute accuracy requested
///</param>
///<param name="epsrel">
///Relative accuracy requested.
///</param>
public static void d01bd(
D01BD_F f,
double a,     
double b,     
double epsabs,     
double epsrel,     
out double result,     
out double abserr,     
out int ifail)
{

result = 0.0;
abserr = 0.0;
ifail = 0;


int[] iuser;       
double[] ruser;    
// fh adapts the native callback to the one-argument delegate f.
D01BD_FH fh = new D01BD_FH(fh_d01bd_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


      
      
      // ifail is never passed to the native routine here. It stays 0 unless a managed exception is
      // caught.
      if (IntPtr.Size == 4)
      {
      D01BDFT32(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, iuser, ruser);
      }
      else
      {
      D01BDFT64(f, fh, ref a, ref b, ref epsabs, ref epsrel, out result, out abserr, iuser, ruser);
      
      }
           
} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01bd";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail = " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01bd";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + ", execution failed. " );

}  //catch
  

} //d01bd


private static double fh_d01bd_helper_delegate_method(D01BD_F f, ref double x,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x);


   return result;

}
/// <summary>
///D01DA is a general purpose integrator which evaluates the two-dimensional integral
 /// int_{y(a)}^{y(b)} int_{phi_1(y)}^{phi_2(y)} f(x,y) dx dy
 /// to a prescribed accuracy.
///</summary>
///<param name="ya">
///The limits of integration for the outer integral:
///</param>
///<param name="phi1">
///phi1 must evaluate phi1( y) at a given point y.
///</param>
///<param name="phi2">
///phi2 must evaluate phi2( y) at a given point y.
///</param>
///<param name="absacc">
///The requested absolute accuracy.
///</param>
///<param name="ans">
///The estimated value of the integral.
///</param>
///<param name="npts">
///The number of outer integrand evaluations needed.
///</param>
public static void d01da(
double ya,     
double yb,     
D01DA_PHI1 phi1, 
D01DA_PHI2 phi2, 
D01DA_F f, 
double absacc,     
out double ans,     
out int npts,  
out int ifail)
{

ans = 0.0;
npts = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
int[] iuser;       
double[] ruser;    
// Three adapters are created, one for each callback the native routine makes: the lower limit
// phi1, the upper limit phi2, and the integrand f.
D01DA_PHI1H phi1_phi1_fh = new D01DA_PHI1H(phi1h_d01da_helper_delegate_method);
D01DA_PHI2H phi2_phi2_fh = new D01DA_PHI2H(phi2h_d01da_helper_delegate_method);
D01DA_FH f_f_fh = new D01DA_FH(fh_d01da_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      D01DAFT32(ref ya, ref yb, phi1, phi1_phi1_fh, phi2, phi2_phi2_fh, f, f_f_fh, ref absacc, out ans, out npts, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01DAFT64(ref ya, ref yb, phi1, phi1_phi1_fh, phi2, phi2_phi2_fh, f, f_f_fh, ref absacc, out ans, out npts, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01da";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         // For the inner-integral messages, ifail > 0 with ifail % 10 != 0 means the outer
         // integral did not converge, and ifail % 10 == 0 means it did. Only token 4 is shown in
         // these messages, as {1}.
         if (errcode == "99997" && errparcount == 5 && ifail > 0 && ifail%10 != 0)
         {
              mess = String.Format("The outer integral has not converged, and n of the inner integrals\nhave not converged with 255 points: n = {1}.\n ans may still contain an approximate estimate of the integral,\nbut its reliability will decrease as n increases.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99998" && errparcount == 5 && ifail > 0 && ifail%10 == 0)
         {
              mess = String.Format("The outer integral has converged, but n of the inner integrals\nhave not converged with 255 points: n = {1}.\n ans may still contain an approximate estimate of the integral,\nbut its reliability will decrease as n increases.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99999" && errparcount == 3 && ifail == 1)
         {
              mess = String.Format("The outer integral has not converged with 255 points.\nHowever, all the inner integrals have converged, and ans may still contain\nan approximate estimate of the integral.");
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01da";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01da";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01da


/// <summary>
/// This is the native callback returning the lower inner limit phi1(y).
/// </summary>
private static double phi1h_d01da_helper_delegate_method(D01DA_PHI1 phi1, ref double y,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = phi1(y);


   return result;


}


/// <summary>
/// This is the native callback returning the upper inner limit phi2(y).
/// </summary>
private static double phi2h_d01da_helper_delegate_method(D01DA_PHI2 phi2, ref double y,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = phi2(y);


   return result;


}


/// <summary>
/// This is the native callback for the two-variable integrand. It forwards x and y to f.
/// </summary>
private static double fh_d01da_helper_delegate_method(D01DA_F f, ref double x, ref double y,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double result = f(x,y);


   return result;

}
/// <summary>
///D01FC is a general purpose integrator which calculates an approximation to the integral of a function f( x1 , x2 , ., x_ndim) over an ndim-dimensional region.
///</summary>
///<param name="ndim">
///The number of dimensions ndim of the integral.
///</param>
///<param name="a">
///The lower limits of integration.
///</param>
///<param name="b">
///The upper limits of integration.
///</param>
///<param name="minpts">
///The minimum number of integrand evaluations to be allowed.
///</param>
///<param name="maxpts">
///The maximum allowable number of integrand evaluations to be performed by the routine.
///</param>
///<param name="functn">
///functn must return the value of the integrand at a given point.
///</param>
///<param name="eps">
///The requested accuracy.
///</param>
///<param name="acc">
///The estimated relative accuracy of finval.
///</param>
///<param name="finval">
///The approximation to the integral.
///</param>
public static void d01fc(
int ndim, 
double[] a,
double[] b,
ref int minpts,  
int maxpts,  
D01FC_FUNCTN functn, 
double eps,     
out double acc,     
out double finval, 
out int ifail)
{

acc = 0.0;
finval = 0.0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
int[] iuser;       
double[] ruser;    
D01FC_FNCTNH functn_functn_fh = new D01FC_FNCTNH(fnctnh_d01fc_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       

try
{

// The workspace length is derived from the number of dimensions n = a.Length and maxpts: (n + 2) *
// (1 + maxpts / (2^n + 2n² + 2n + 1)), using integer division. For example, n = 2 and maxpts =
// 1000 give 4 * (1 + 1000 / 17) = 4 * 59 = 236.
int lenwrk = (a.GetLength(0) + 2)*(1 + maxpts/(NagMaths.Power(2,a.GetLength(0)) + 2*NagMaths.Power(a.GetLength(0),2) + 2*a.GetLength(0) + 1));
double[] wrkstr = new double[lenwrk];

errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // minpts is passed by reference, and the value the native routine leaves in it is returned
      // through the caller's ref argument.
      D01FCFT32(ref ndim, a, b, ref minpts, ref maxpts, functn, functn_functn_fh, ref eps, out acc, ref lenwrk, wrkstr, out finval, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01FCFT64(ref ndim, a, b, ref minpts, ref maxpts, functn, functn_functn_fh, ref eps, out acc, ref lenwrk, wrkstr, out finval, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01fc";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         // Code "00000" appears with two token counts, and the count alone tells the ndim message
         // from the maxpts message.
         if (errcode == "00000" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, value {0} given to ndim not valid.\nCorrect range is 2 <= ndim <= 15.", wrx[3].Value);
         }
         else
         if (errcode == "00000" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, maxpts = {0} while\n minpts = {1}.\nThese parameter s must satisfy maxpts >= minpts.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99992" && errparcount == 3 && ifail == 3)
         {
              mess = String.Format("lenwrk was too small to complete computation.\n finval and acc contain estimates of integral and\nrelative error, but acc is greater than eps.");
         }
         else
         if (errcode == "99993" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("maxpts too small to obtain requested accuracy eps:\n maxpts = {0} and eps = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99994" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, maxpts is too small.\n maxpts = {0}.\nMinimum possible dimension: {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, lenwrk is too small.\n lenwrk = {0}.\nMinimum possible dimension: {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, eps = {0}.\n Constraint: eps > 0.0.", wrx[3].Value);
         }
         else
         if (errcode == "99997" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, minpts = {0} and\n maxpts = {1}.\n Constraint: minpts <= maxpts.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim <= 15.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim >= 2.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01fc";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01fc";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01fc


/// <summary>
/// This is the native callback for d01fc. It copies ndim doubles from the native point into a new
/// managed array before calling functn, so the callee never touches native memory.
/// </summary>
private static double fnctnh_d01fc_helper_delegate_method(D01FC_FUNCTN functn,
                         ref int ndim, 
                         IntPtr z_ptr,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double[] z = new double[ndim];
   Marshal.Copy(z_ptr, z, 0, ndim);
   double result = functn(ndim,z);


   return result;

}
/// <summary>
 /// D01GD is a general purpose integrator for estimating the integral of a function <i>f(x<sub>1</sub>,x<sub>2</sub>,...,x<sub>ndim</sub>)</i> over an <i>ndim</i>-dimensional region.
 /// It uses the Korobov method with periodizing variable transformations.
/// </summary>
/// <param name='vecfun'>
/// D01GD requires you to provide a vector of values of <i>f(x)</i>
/// </param>
/// <param name='vecreg'>
/// vecreg must return the limits of integration for a given dimension.
/// </param>
/// <param name='npts'>
/// The number of points to be used in the Korobov rule.
/// </param>
/// <param name='vk'>
/// The coefficients of the Korobov rule.
/// </param>
/// <param name='nrand'>
/// The number of random offsets, nrand, to be sampled. This must be an integer not smaller than 1.
/// </param>
/// <param name='itrans'>
/// Determines which periodizing transformations are applied.
/// </param>
/// <param name='res'>
/// The estimate of the integral <i>I</i> of <i>f(x)</i> over the region.
/// </param>
/// <param name='err'>
/// An estimate of the error in res.
/// </param>
public static void d01gd(
int ndim, 
D01GD_VECFUN vecfun, 
D01GD_VECREG vecreg, 
int npts,
double[] vk,
int nrand,
int itrans,
out double res,     
out double err, 
out int ifail)
{

res = 0.0;
err = 0.0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
int[] iuser;       
double[] ruser;    
// sorder = 1 is passed unchanged on every call. It is the same value d01pa passes.
int sorder = 1;
// Two adapters are created: one for the vector integrand and one for the region limits.
D01GD_VECFNH vecfun_vecfun_fh = new D01GD_VECFNH(vecfnh_d01gd_helper_delegate_method);
D01GD_VCREGH vecreg_vecreg_fh = new D01GD_VCREGH(vcregh_d01gd_helper_delegate_method);
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // vk is marshalled in and out, and holds the Korobov coefficients the caller supplies, for
      // example from d01gy or d01gz.
      D01GDFT32(ref sorder, ref ndim, vecfun, vecfun_vecfun_fh, vecreg, vecreg_vecreg_fh, ref npts, vk, ref nrand, ref itrans, out res, out err, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01GDFT64(ref sorder, ref ndim, vecfun, vecfun_vecfun_fh, vecreg, vecreg_vecreg_fh, ref npts, vk, ref nrand, ref itrans, out res, out err, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01gd";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99997" && errparcount == 4 && ifail == 3)
         {
              mess = String.Format("On entry, nrand must be at least 1: nrand = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, npts must be at least 1: npts = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: 1 <= ndim <= 20.", wrx[3].Value);
         }
         else
         if (errparcount == 3 && ifail == -999)
         {
              mess = String.Format("Dynamic memory allocation failed.");
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01gd";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01gd";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01gd


/// <summary>
/// This is the native callback that evaluates the integrand at m points at once.
/// </summary>
private static void vecfnh_d01gd_helper_delegate_method(D01GD_VECFUN vecfun, ref int ndim, 
                         IntPtr x_transpose_ptr,
                         IntPtr fv_ptr, 
                         ref int m,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double[,] x = new double[m, ndim];
   double[] fv = new double[m];
   double[] x_transpose = new double[m*ndim];
   // The native point block arrives column by column: coordinate j of point i sits at j*m + i. For
   // example, with m = 3 and ndim = 2, x[1,1] comes from element 4.
   Marshal.Copy(x_transpose_ptr, x_transpose, 0, m*ndim);
   for (int i=0; i<m;i++)
   {
      for (int j=0; j<ndim;j++)
      {
         x[i,j] = x_transpose[j*m + i];
      }

   }

   
   // fv is read from native memory first, then copied back after vecfun fills it. Only the values
   // vecfun writes reach the native routine.
   Marshal.Copy(fv_ptr, fv, 0, m);
   vecfun(ndim,x,fv,m);
   Marshal.Copy(fv, 0, fv_ptr, m);

}


/// <summary>
/// This is the native callback that returns, for dimension j, the lower limits c and upper limits d
/// at each of the m points.
/// </summary>
private static void vcregh_d01gd_helper_delegate_method(D01GD_VECREG vecreg, ref int ndim, 
                         IntPtr x_transpose_ptr,
                         ref int j,
                         IntPtr c_ptr,
                         IntPtr d_ptr,
                         ref int m,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double[,] x = new double[m, ndim];
   double[] c = new double[m];
   double[] d = new double[m];
   double[] x_transpose = new double[m*ndim];
   // Points are unpacked with the same column-major layout as in the integrand callback. d1 is
   // used as the loop index so that it does not shadow the array d.
   Marshal.Copy(x_transpose_ptr, x_transpose, 0, m*ndim);
   for (int i=0; i<m;i++)
   {
      for (int d1=0; d1<ndim;d1++)
      {
         x[i,d1] = x_transpose[d1*m + i];
      }

   }

   
   // c and d are round-tripped through managed copies. The limits written by vecreg are copied
   // back to native memory after the call.
   Marshal.Copy(c_ptr, c, 0, m);
   Marshal.Copy(d_ptr, d, 0, m);
   vecreg(ndim,x,j,c,d,m);
   Marshal.Copy(c, 0, c_ptr, m);
   Marshal.Copy(d, 0, d_ptr, m);

}
/// <summary>
 /// d01gy computes the coefficients vk of a Korobov rule with npts points.
 /// </summary>
 /// <param name="ndim">
 /// The number of dimensions, ndim, of the integral.
 /// </param>
 /// <param name="npts">
 /// The number of points to be used; it must be a prime number.
 /// </param>
 /// <param name="vk">
 /// On exit, the computed coefficients.
  /// </param>
 public static void d01gy(int ndim, int npts,
double[] vk,
out int ifail)
{

ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // vk is output-only. The caller must size it for ndim coefficients, and no managed length
      // check is made.
      D01GYFT32(ref ndim, ref npts, vk, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01GYFT64(ref ndim, ref npts, vk, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01gy";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99996" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("The machine precision value as defined by the routine x02aj is insufficient to perform the computation\nexactly. Try reducing npts: npts = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 3)
         {
              mess = String.Format("On entry, npts = {0}.\n Constraint: npts must be a prime number.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, npts = {0}.\n Constraint: npts >= 5.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim >= 1.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01gy";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01gy";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01gy
/// <summary>
 /// d01gz computes the coefficients vk of a Korobov rule whose number of points is the product of two primes np1 and np2.
 /// </summary>
 /// <param name="ndim">
 /// The number of dimensions, ndim, of the integral.
 /// </param>
 /// <param name="np1">
 /// The larger prime factor of the number of points.
 /// </param>
 /// <param name="np2">
 /// The smaller prime factor of the number of points.
   /// </param>
 /// <param name="vk">
 /// On exit, the computed coefficients.
  /// </param>
 public static void d01gz(int ndim, int np1, int np2,
double[] vk,
out int ifail)
{

ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;

try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      // vk is output-only, as in d01gy.
      D01GZFT32(ref ndim, ref np1, ref np2, vk, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01GZFT64(ref ndim, ref np1, ref np2, vk, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01gz";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "99992" && errparcount == 5 && ifail == 6)
         {
              mess = String.Format("The machine precision value as defined by the routine x02aj is insufficient to perform the computation\nexactly. Try reducing np1 or np2:\n np1 = {0} and np2 = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99993" && errparcount == 4 && ifail == 5)
         {
              mess = String.Format("On entry, np2 = {0}.\n Constraint: np2 must be a prime number.", wrx[3].Value);
         }
         else
         if (errcode == "99994" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, np1 = {0}.\n Constraint: np1 must be a prime number.", wrx[3].Value);
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 3)
         {
              mess = String.Format("On entry, np1* np2 exceeds largest machine integer.\n np1 = {0} and np2 = {1}.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 5 && ifail == 2)
         {
              mess = String.Format("On entry, np1 = {0} and np2 = {1}.\n Constraint: np1 > np2.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99997" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, np2 = {0}.\n Constraint: np2 >= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 2)
         {
              mess = String.Format("On entry, np1 = {0}.\n Constraint: np1 >= 5.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim >= 1.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01gz";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01gz";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01gz
/// <summary>
///d01ja calculates an approximation to the integral of a function
 /// int_{-1}^1 int_{-1}^1. . . int_{-1}^1 f( x1 , x2 , :::, xndim ) dx1 dx2 . . . dxndim
 /// over the unit ndim-dimensional hypercube,
 /// or an approximation to the integral of a function
 /// int_C f( x1 , x2 , :::, xndim ) dx1 dx2 . . . dxndim
 /// over the ndim-dimensional hypersphere C,
 /// using a variety of different methods.
///</summary>
///<param name="f">
///f must evaluate the integrand at a single point.
///</param>
///<param name="ndim">
///The number of dimensions, ndim , of the integral.
///</param>
///<param name="radius">
///The radius of the hypersphere; radius >= 0.0.
///</param>
///<param name="epsa">
///A bound on the absolute accuracy required.
///</param>
///<param name="epsr">
///A bound on the relative accuracy required.
///</param>
///<param name="method">
///The method to be used.
///</param>
///<param name="icoord">
///Whether Cartesian or a polar-coordinate transformation is to be used
///</param>
///<param name="result">
///The approximation to the integral I .
///</param>
///<param name="esterr">
///An estimate of the modulus of the absolute error.
///</param>
///<param name="nevals">
///The number of integrand evaluations performed by d01ja.
///</param>
public static void d01ja(
D01JA_F f,
int ndim,
double radius,
double epsa, 
double epsr, 
int method,
int icoord,
out double result,    
out double esterr,    
out int nevals, 
out int ifail)
{

result = 0.0;
esterr = 0.0;
nevals = 0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
D01JA_FH f_f_fh = new D01JA_FH(fh_d01ja_helper_delegate_method);
int[] iuser;       
double[] ruser;    
iuser = new int[1];
ruser = new double[1];       


try
{


errbuf = new byte[errbuf_len];


      ifail = 1;
      
      if (IntPtr.Size == 4)
      {
      D01JAFT32(f, f_f_fh, ref ndim, ref radius, ref epsa, ref epsr, ref method, ref icoord, out result, out esterr, out nevals, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
      }
      else
      {
      D01JAFT64(f, f_f_fh, ref ndim, ref radius, ref epsa, ref epsr, ref method, ref icoord, out result, out esterr, out nevals, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
      
      }
           
if (ifail != 0) 
{
      string  mess = "";
      
      string method_name = "d01ja";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         // Several codes share ifail = 4. The code in token 1 is what selects the message.
         if (errcode == "99990" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, radius = {0}.\n Constraint: radius >= 0.0.", wrx[3].Value);
         }
         else
         if (errcode == "99991" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, method = 4, but icoord != 2: icoord = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99992" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, method = 3, but icoord != 2: icoord = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99993" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, method != 3 , 4, but icoord = 2:\n method = {0}.", wrx[3].Value);
         }
         else
         if (errcode == "99988" && errparcount == 3 && ifail == 1)
         {
              mess = String.Format("The required accuracy could not be achieved.");
         }
         else
         if (errcode == "99988" && errparcount == 3 && ifail == 2)
         {
              mess = String.Format("The required accuracy could not be achieved.");
         }
         else
         if (errcode == "99989" && errparcount == 3 && ifail == 3)
         {
              mess = String.Format("The required accuracy could not be achieved.\n If method = 0 , 1 , 2, then setting method = 3 , 4 may help.");
         }
         else
         if (errcode == "99998" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim >= 2.", wrx[3].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 4)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim <= 4.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01ja";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01ja";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01ja


/// <summary>
/// This is the native callback for d01ja. It copies ndim coordinates into a new managed array
/// before calling f.
/// </summary>
private static double fh_d01ja_helper_delegate_method(D01JA_F f, ref int ndim, 
                         IntPtr x_ptr,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double[] x = new double[ndim];
   Marshal.Copy(x_ptr, x, 0, ndim);
   double result = f(ndim,x);


   return result;

}
/// <summary>
///d01pa calculates an approximation to the integral of a function f(x)
 /// int_S f(x1,x2,...,x[ndim]) dx1 dx2 . . . dx[ndim],
 /// over the ndim-dimensional simplex S.
///</summary>
///<param name="ndim">
///The number of dimensions of the integral.
///</param>
///<param name="vert">
///The vertices of the simplex. This array must not be changed between calls.
///</param>
///<param name="functn">
///functn must return the value of the integrand f at a given point.
///</param>
///<param name="minord">
///The highest order of rule already applied; must be at least 0.
///</param>
///<param name="maxord">
///The highest order of rule to be used; must be greater than minord.
///</param>
///<param name="finvls">
///Values of the integrand evaluated by the rules, which are required by later calls.
///</param>
///<param name="esterr">
///An estimate of the absolute error.
///</param>
public static void d01pa(
int ndim,
double[,] vert,
D01PA_FUNCTN functn,
ref int minord,
int maxord, 
double[] finvls,
out double esterr,    
out int ifail)
{

esterr = 0.0;
ifail = 0;


byte[] errbuf;           
int errbuf_len = 200;
int i_errbuf_len = errbuf_len;
int[] iuser;       
double[] ruser;    
int sorder = 1;
D01PA_FNCTNH functn_functn_fh = new D01PA_FNCTNH(fnctnh_d01pa_helper_delegate_method);
double[,] wrap_vert;
int j, i;
iuser = new int[1];
ruser = new double[1];       

try
{

   // ldvert is the column count of the caller's array and sdvert is the number of vertices, ndim +
   // 1. The checks below compare the array against these two values.
   int ldvert = vert.GetLength(1);
   int sdvert = ndim + 1;

   // The checks are skipped only for an empty array with one column. Any failed check throws with
   // -4000, before the native call.
   if (vert.Length != 0  ||  ldvert != 1)
   {
      if  (vert.GetLength(0) < sdvert)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
      // ldvert was taken from vert.GetLength(1), so this comparison never fails.
      if  (vert.GetLength(1) < ldvert)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
      if  (sdvert < 0)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
      if  (ldvert < 0)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
   }
    
   // The vertices are copied into a transposed buffer. Row-major wrap_vert[ldvert, sdvert] then
   // reads, column-major, as sdvert rows per column.
   wrap_vert = new double[ldvert, sdvert];
    
   // When either dimension of vert is zero, no copy is made and wrap_vert stays all zeros.
   if (vert.GetLength(0) > 0  && vert.GetLength(1) > 0)
   {
      // Transpose the 2-d array 
      for (i=0; i<sdvert; i++)
      {
          for (j=0; j<ldvert; j++)
          {
              wrap_vert[j,i] = vert[i,j];
          }
      }
   }
   
   errbuf = new byte[errbuf_len];

   ifail = 1;
      
   if (IntPtr.Size == 4)
   {
   // sdvert is passed in the native ldvert position and ldvert in the sdvert position. This
   // matches the transposed buffer, whose leading dimension is the vertex count. minord is ref, so
   // the order reached is returned to the caller.
   D01PAFT32(ref sorder, ref ndim, wrap_vert, ref sdvert, ref ldvert, functn, functn_functn_fh, ref minord, ref maxord, finvls, out esterr, iuser, ruser, errbuf, i_errbuf_len, ref ifail);
   }
   else
   {
   D01PAFT64(ref sorder, ref ndim, wrap_vert, ref sdvert, ref ldvert, functn, functn_functn_fh, ref minord, ref maxord, finvls, out esterr, iuser, ruser, errbuf, ref ifail, i_errbuf_len);
   
   }
     
   if (ifail != 0) 
   {
      string  mess = "";
      
      string method_name = "d01pa";
      ASCIIEncoding encoding = new ASCIIEncoding();
      string extracted_message = encoding.GetString(errbuf);
      MatchCollection wrx = Regex.Matches(extracted_message,"[a-zA-Z0-9---.\\+]+");
      int errparcount = wrx.Count; 
      if (ifail == -399)
        {
        mess = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
      else
       if(errparcount > 2){
         string errcode = wrx[1].Value;
         
         int errcodenum = Int32.Parse(errcode);
         if (errcode == "-999" && errparcount == 3 && ifail == -999)
         {
              mess = String.Format("Dynamic memory allocation failed.");
         }
         else
         if (errcode == "99994" && errparcount == 3 && ifail == 2)
         {
              mess = String.Format("The volume of the simplex integration region is too\nlarge or too small to be represented on the machine.");
         }
         else
         if (errcode == "99995" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, maxord = {0} and\n minord = {1}.\n Constraint: maxord > minord.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99996" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, minord = {0}.\n Constraint: minord >= 0.", wrx[3].Value);
         }
         else
         if (errcode == "99997" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, second dimension of array vert = {0} and ndim = {1}.\n Constraint: second dimension of array vert >= 2*( ndim + 1).", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99998" && errparcount == 5 && ifail == 1)
         {
              mess = String.Format("On entry, first dimension of array vert = {0} and ndim = {1}.\n Constraint: first dimension of array vert >= ndim + 1.", wrx[3].Value, wrx[4].Value);
         }
         else
         if (errcode == "99999" && errparcount == 4 && ifail == 1)
         {
              mess = String.Format("On entry, ndim = {0}.\n Constraint: ndim >= 2.", wrx[3].Value);
         }

       }


       PrintManager.Warning("\n  Message \n"  + mess + "\n    Call to    "  + method_name  + " returned with ifail = " + ifail + "\n");
   } // if (ifail != 0)
   
   // The same dimension checks run again before copying back. They cannot fail at this point
   // because vert and the sizes are unchanged.
   if (vert.Length != 0  ||  ldvert != 1)
   {
      if  (vert.GetLength(0) < sdvert)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
      if  (vert.GetLength(1) < ldvert)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
      if  (sdvert < 0)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
      if  (ldvert < 0)
         throw new SelteRia("Invalid dimension for array vert : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
   }
   // The native routine may update the vertex array, so the transposed buffer is copied back into
   // the caller's vert. This keeps vert consistent between successive calls.
   if (vert.GetLength(0) > 0  && vert.GetLength(1) > 0)
   {
      // Transpose the 2-d array 
      for (i=0; i<sdvert; i++)
      {
          for (j=0; j<ldvert; j++)
          {
              vert[i,j] = wrap_vert[j,i];
          }
      }
   }
   

} // (SelteRia e)
catch (SelteRia exc)
    {ifail = exc.ErrorNumber;
     string method_name = "d01pa";
     PrintManager.Warning("\n  Message : " + exc.Message + "\n   Call to   "  + method_name + " returned with ifail " + ifail + "\n");
    }
catch (Exception e)
{
   ifail = -9000;

   string method_name = "d01pa";
   PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   "  + method_name  + " returned with ifail -9000, execution failed. " );

}  //catch
  

} //d01pa


/// <summary>
/// This is the native callback for d01pa. It copies ndim coordinates into a managed array before
/// calling functn.
/// </summary>
private static double fnctnh_d01pa_helper_delegate_method(D01PA_FUNCTN functn, ref int ndim, 
                         IntPtr x_ptr,
                         IntPtr iuser_ptr,
                         IntPtr ruser_ptr)
{
   
   double[] x = new double[ndim];
   Marshal.Copy(x_ptr, x, 0, ndim);
   double result = functn(ndim,x);


   return result;

}

/// <summary>
/// Each public delegate is what the caller implements. The private "H" delegate next to it is the
/// shape the native routine calls back with, including the user-data pointers.
/// </summary>
public delegate double D01AH_F(double x);
private delegate double D01AH_FH(D01AH_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AJ_F(double x);
private delegate double D01AJ_FH(D01AJ_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AK_F(double x);
private delegate double D01AK_FH(D01AK_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AL_F(double x);
private delegate double D01AL_FH(D01AL_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AM_F(double x);
private delegate double D01AM_FH(D01AM_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AN_G(double x);
private delegate double D01AN_GH(D01AN_G g, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AP_G(double x);
private delegate double D01AP_GH(D01AP_G g, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AQ_G(double x);
private delegate double D01AQ_GH(D01AQ_G g, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AR_FUN(double x);
private delegate double D01AR_FUNH(D01AR_FUN fun, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01AS_G(double x);
private delegate double D01AS_GH(D01AS_G g, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01BD_F(double x);
private delegate double D01BD_FH(D01BD_F f, ref double x, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01DA_F(double x, double y);
private delegate double D01DA_FH(D01DA_F f, ref double x, ref double y, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01DA_PHI1(double y);
private delegate double D01DA_PHI1H(D01DA_PHI1 phi1, ref double y, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01DA_PHI2(double y);
private delegate double D01DA_PHI2H(D01DA_PHI2 phi2, ref double y, IntPtr iuser_ptr, IntPtr ruser_ptr);
private delegate double D01FC_FNCTNH(D01FC_FUNCTN functn, ref int ndim, IntPtr z_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01FC_FUNCTN(int ndim, double[] z);
private delegate void D01GD_VCREGH(D01GD_VECREG vecreg, ref int ndim, IntPtr x_transpose_ptr, ref int j, IntPtr c_ptr, IntPtr d_ptr, ref int m, IntPtr iuser_ptr, IntPtr ruser_ptr);
private delegate void D01GD_VECFNH(D01GD_VECFUN vecfun, ref int ndim, IntPtr x_transpose_ptr, IntPtr fv_ptr, ref int m, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
/// x is m by ndim, one row per point, and vecfun must write m values into fv.
/// </summary>
public delegate void D01GD_VECFUN(int ndim, double[,] x, double[] fv, int m);
/// <summary>
/// vecreg must fill c and d with the m lower and upper limits of dimension j.
/// </summary>
public delegate void D01GD_VECREG(int ndim, double[,] x, int j, double[] c, double[] d, int m);
public delegate double D01JA_F(int ndim, double[] x);
private delegate double D01JA_FH(D01JA_F f, ref int ndim, IntPtr x_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
private delegate double D01PA_FNCTNH(D01PA_FUNCTN functn, ref int ndim, IntPtr x_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
public delegate double D01PA_FUNCTN(int ndim, double[] x);

}
}
