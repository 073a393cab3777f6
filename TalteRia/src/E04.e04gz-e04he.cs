using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TalteRia
{
/// <summary>
/// The <see cref="E04"/> class contains methods for solving linear,
/// quadratic and nonlinear optimization problems.
/// </summary>
public static partial class E04
{

/// <summary>
///<b>e04gz</b> is an easy-to-use routine for finding an unconstrained minimum
///of a sum of squares of <paramref name="m"/> nonlinear functions in
///<paramref name="n"/> variables, using first derivatives. It runs until either a point is found,
///that satisfies the sufficient conditions for a minimum or no lower point can be
///found. There are no parameters to set, apart from <paramref name="m"/> and
///<paramref name="n"/>. The vector <paramref name="x"/> must initially contain a
///guess at a solution.
///</summary>
///<param name="m">
///The number of residuals. (f<em>i</em> in the
///description above).<br />
///
///<em>Constraint:</em> m &gt;= n.
///</param>
///<param name="n">
///The number of independent variables. (x<em>j</em>
///above).<br />
///
///<em>Constraint:</em> n &gt;= 1.
///</param>
///<param name="lsfun2">
///lsfun2 must calculate the vector of residuals
///f<em>i</em> = f<em>i</em>(<b>x</b>) and its first
///derivatives evaluated at the point <b>x</b>.
///</param>
///<param name="x">
///On entry. <paramref name="x"/> must contain an estimate
///of the minimum.<br />
///On
///exit. The point at which an optimum has been found, or the best
///estimate when <paramref name="ifail"/> &gt; 0.
///</param>
///<param name="fsumsq">
///On exit: the function value at the final point.
///</param>
///<param name="ifail">
///<b>Error Indicators and Warnings:</b>
///<br />
///ifail = 1:
///<br />
///An input argument is invalid (n &lt; 1, m &lt; n or the workspace is too small).
///<br />
///ifail = 2:
///<br />
///There have been 50*n calls to lsfun2.
///<br />
///ifail = 3:
///<br />
///The conditions for a minimum have not all been satisfied,
///but a lower point could not be found.
///<br />
///ifail = 4:
///<br />
///Failure in computing SVD of Jacobian matrix.
///<br />
///ifail = 5, 6, 7, 8:
///<br />
///A local minimum has probably, possibly, unlikely or very unlikely been found,
///but it cannot be guaranteed.
///<br />
///ifail = 9:
///<br />
///It is very likely that an error has been made in forming the derivatives in lsfun2.
///<br />
///ifail = -999:
///<br />
///Dynamic memory allocation failed.
///</param>
public static void e04gz
(
      int m,
      int n,
      E04GZ_LSFUN2 lsfun2,
      double [] x,
      out double fsumsq,
      out int    ifail
)
{

fsumsq = 0.0;
ifail = 0;

try
{
//.. Local Scalars ..//
      byte [] fail = new byte [200];
      int fail_len = 200;

//.. Arrays ..//
      int [] iuser = new int [1];
      double [] ruser = new double [1];

      int e04gzLdfjac = 1;
      E04GZ_LSFN2H  lsfn2h = new E04GZ_LSFN2H( lsfn2h_e04gz_helper_delegate_method );
      int lw = 0;
      // Workspace size follows the constraint reported for diagnostics 99996 and 99997; for n = 2,
      // m = 3 it is 16 + 8 + 12 + 9 = 45, and for n = 1, m = 3 it is 11 + 15 = 26. When n < 1, lw
      // stays 0 and the native call reports the n constraint.
      if ( n > 1 ) lw = 8*n + 2*n*n + 2*m*n + 3*m;
      else if ( n == 1 ) lw = 11 + 5*m;
      double [] w = new double [lw];

      // ifail is set to 1 before the native call and passed by reference, so the native routine
      // reads it on entry and overwrites it with its status on return.
      ifail = 1;
      // The pointer size picks the 32-bit or 64-bit native entry point. The two entry points take
      // the fail-buffer length in different argument positions, so the argument order must not be
      // changed.
      if ( IntPtr.Size == 4)
      {
       E04GZFT32( ref e04gzLdfjac, ref m, ref n, lsfun2,
                  lsfn2h, x, out fsumsq, w, ref lw,
                  iuser, ruser,
                  fail, fail_len,
                  ref ifail);
      }
      else
      {
       E04GZFT64( ref e04gzLdfjac, ref m, ref n, lsfun2,
                  lsfn2h, x, out fsumsq, w, ref lw,
                  iuser, ruser,
                  fail,
                  ref ifail, fail_len);
      }
if( ifail != 0)
{
string message = "";
string header = "e04gz";
// Process the fail information
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(fail) ;
// The fail buffer is ASCII text, and this splits it into runs of letters, digits, '-', '.' and
// '+'. The second token is the diagnostic code and tokens from the fourth on are the values
// inserted into the message.
MatchCollection matches = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int numberOfMatches = matches.Count;
// -399 is handled before any token parsing, so the licence message is shown however the fail
// buffer reads.
if ( ifail == -399 )
{
message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else if (numberOfMatches > 2)
{
string diagType = matches[1].Value;
// int.Parse throws if the second token is not an integer. That exception is caught by the general
// handler below, which then sets ifail to -9000.
int kdiag = int.Parse(diagType);
// A message is chosen only when the code, the token count and ifail all match. If none match,
// message stays empty, but the warning is still printed with ifail.
if((diagType == "99996") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 11 + 5* m; that is, {1}.", matches[3].Value, matches[4].Value);
else if((diagType == "99997") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 8* n + 2*NagMaths.Power(n,2) + 2* m* n + 3* m;\nthat is, {1}.", matches[3].Value, matches[4].Value);
else if((diagType == "99998") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.", matches[3].Value, matches[4].Value);
else if((diagType == "99999") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
else if((diagType == "99995") &&  (matches.Count == 3) && (ifail == 2))
   message = string.Format("There have been 50* n calls to lsfun2.");
else if((diagType == "99994") &&  (matches.Count == 3) && (ifail == 3))
   message = string.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
else if((diagType == "99993") &&  (matches.Count == 3) && (ifail == 4))
   message = string.Format("Failure in computing SVD of Jacobian matrix.");
else if((diagType == "99992") &&  (matches.Count == 3) && (ifail == 5))
   message = string.Format("It is probable that a local minimum has been found,\nbut it cannot be guaranteed.");
else if((diagType == "99991") &&  (matches.Count == 3) && (ifail == 6))
   message = string.Format("It is possible that a local minimum has been found,\nbut it cannot be guaranteed.");
else if((diagType == "99990") &&  (matches.Count == 3) && (ifail == 7))
   message = string.Format("It is unlikely that a local minimum has been found.");
else if((diagType == "99989") &&  (matches.Count == 3) && (ifail == 8))
   message = string.Format("It is very unlikely that a local minimum has been found.");
else if((diagType == "99988") &&  (matches.Count == 3) && (ifail == 9))
   message = string.Format("It is very likely that you have made an error in\nforming the derivatives in lsfun2.");
else if((matches.Count == 3) && (ifail == -999))
   message = string.Format("Dynamic memory allocation failed.");
}

    // The warning is printed for every nonzero ifail, including ifail 5 to 8, where x still holds
    // the best point found.
    PrintManager.Warning( "\n" + "  Message " + '\n' + message + '\n' + "    Call to    " + header + " returned with ifail = " + ifail + '\n'
);
}

}
catch (SelteRia nagex) {
   // The native status is replaced by the error number from the exception, which is -4000 for the
   // dimension checks in this file.
   ifail = nagex.ErrorNumber;
   string header = "e04gz";

   PrintManager.Warning( "\n" + "  Message : " + nagex.Message + '\n' + "   Call to   " + header + " returned with ifail " + ifail + '\n'
 );
}
catch (Exception ex)
{
   // Any other exception, including a failed parse of the diagnostic text, is reported to the
   // caller as ifail = -9000.
   ifail = -9000;
   string header = "e04gz";

   PrintManager.Warning( "\n" + "  Message : " + ex.Message + '\n' + "    Call to   " + header + " returned with ifail -9000, execution failed. "
);
}

}

      /// <summary>
      /// Bridges the native residual-and-Jacobian callback to the managed lsfun2: it copies the
      /// point, residuals and Jacobian into managed arrays, calls lsfun2, then copies residuals and
      /// Jacobian back.
      /// </summary>
      private static void lsfn2h_e04gz_helper_delegate_method( E04GZ_LSFUN2 lsfun2, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac,
                     IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
        int i, j;
                double [] xc_mngd = new double [n];
                double [] fvec_mngd = new double [m];
                double [,] fjac_mngd = new double [ldfjac, n];
// The flat buffer holds ldfjac*n doubles, one column after another, matching what the native side
// passes in.
double [] dum0_ = new double [ldfjac*n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(fvec_ptr, fvec_mngd, 0, m);
                Marshal.Copy(fjac_transpose_ptr, dum0_, 0, ldfjac*n);
for ( i = 0; i < ldfjac; ++i)
 for ( j = 0; j < n; ++j)
  fjac_mngd[i,j] = dum0_[j*ldfjac+i];
           lsfun2(m, n, xc_mngd, fvec_mngd, fjac_mngd    
                );
// The callback may change any Jacobian entry, so the whole managed matrix is written back into the
// column-major buffer before it is copied out.
for ( i = 0; i < ldfjac; ++i)
 for ( j = 0; j < n; ++j)
 dum0_[j*ldfjac+i] = fjac_mngd[i,j];
                // Only fvec and the Jacobian are copied back; changes the callback makes to
                // xc_mngd never reach the native point.
                Marshal.Copy(fvec_mngd, 0, fvec_ptr, m);
                Marshal.Copy(dum0_, 0, fjac_transpose_ptr, ldfjac*n);
      }

/// <summary>
///<b>e04hc</b> is an easy-to-use modified-Newton algorithm for minimizing
///a function of several variables, using the function values and
///first derivatives computed by the user.
///</summary>
///<param name="n">
///n, the number of variables.
///<br />
///
///<em>Constraint:</em> n &gt;= 1.
///</param>
///<param name="funct">
///funct must return the value of F and its first derivatives at a point <b>x</b>.
///If you are
///unable to compute the function at a particular point <b>x</b> it
///is important that you set the argument iflag to some negative
///number so that <b>e04hc</b> can take appropriate action.
///</param>
///<param name="x">
///Initial estimate of the position of the minimum.
///</param>
///<param name="f">
///The value of F at the final point given in <b>x</b>.
///</param>
///<param name="g">
///g[.] contains the gradient of F at the final
///point given in <b>x</b>.
///</param>
///<param name="ifail">
///<b>Error Indicators and Warnings:</b>
///<br />
///ifail = 1:
///<br />
///An input argument is invalid (n &lt; 1 or the workspace is too small).
///<br />
///ifail = 2:
///<br />
///Large errors found in the derivatives computed by
///<b>funct</b>.
///</param>
public static void e04hc
(
      int n,
      E04HC_FUNCT funct,
      double [] x,
      out double f,
      double [] g,
      out int    ifail
)
{

f = 0.0;
ifail = 0;

try
{
//.. Local Scalars ..//
      byte [] fail = new byte [200];
      int fail_len = 200;

//.. Arrays ..//
      int [] iuser = new int [1];
      double [] ruser = new double [1];

      E04HC_FUNCTH  functh = new E04HC_FUNCTH( functh_e04hc_helper_delegate_method );
      int liw;
      liw = 1;

      int [] iw = new int [liw];
      int lw;
      // Workspace for e04hc is 3*n doubles, the smallest size the lw diagnostic accepts. With n <
      // 1 this is zero or negative, and new double[lw] throws for a negative size, which the
      // general handler turns into ifail -9000.
      lw = 3*n;

      double [] w = new double [lw];

      ifail = 1;
      if ( IntPtr.Size == 4)
      {
       E04HCFT32( ref n, funct,
                  functh, x, out f, g,
                  iw, ref liw, w, ref lw, iuser, ruser,
                  fail, fail_len,
                  ref ifail);
      }
      else
      {
       E04HCFT64( ref n, funct,
                  functh, x, out f, g,
                  iw, ref liw, w, ref lw, iuser, ruser,
                  fail,
                  ref ifail, fail_len);
      }
if( ifail != 0)
{
string message = "";
string header = "e04hc";
// Process the fail information
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(fail) ;
MatchCollection matches = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int numberOfMatches = matches.Count;
if ( ifail == -399 )
{
message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else if (numberOfMatches > 2)
{
string diagType = matches[1].Value;
int kdiag = int.Parse(diagType);
// In e04hc, diagnostic code "1" means two different things: with ifail 1 it refers to n, and with
// ifail 2 it refers to derivative errors. The ifail test is what tells them apart.
if((diagType == "1") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
else if((diagType == "2") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", matches[3].Value);
else if((diagType == "3") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, lw = {0} and\n n = {1}.\n Constraint: lw >= 3* n.", matches[3].Value, matches[4].Value);
else if((diagType == "1") &&  (matches.Count == 3) && (ifail == 2))
   message = string.Format("Large errors were found in the derivatives of F computed by funct.");
}

    PrintManager.Warning( "\n" + "  Message " + '\n' + message + '\n' + "    Call to    " + header + " returned with ifail = " + ifail + '\n'
);
}

}
catch (SelteRia nagex) {
   ifail = nagex.ErrorNumber;
   string header = "e04hc";

   PrintManager.Warning( "\n" + "  Message : " + nagex.Message + '\n' + "   Call to   " + header + " returned with ifail " + ifail + '\n'
 );
}
catch (Exception ex)
{
   ifail = -9000;
   string header = "e04hc";

   PrintManager.Warning( "\n" + "  Message : " + ex.Message + '\n' + "    Call to   " + header + " returned with ifail -9000, execution failed. "
);
}

}

      /// <summary>
      /// Bridges funct for e04hc. fc is passed by reference straight through. The gradient is
      /// copied in and out, while iw, w, iuser and ruser are not passed to the managed callback.
      /// </summary>
      private static void functh_e04hc_helper_delegate_method( E04HC_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr,
                           ref double fc, IntPtr gc_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr,
                           ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
                double [] xc_mngd = new double [n];
                double [] gc_mngd = new double [n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(gc_ptr, gc_mngd, 0, n);
           // The callback can set iflag negative, and that value goes straight back to the native
           // routine through the ref parameter.
           funct(ref iflag, n, xc_mngd,   
                ref fc, gc_mngd                 
                );
                Marshal.Copy(gc_mngd, 0, gc_ptr, n);
      }

/// <summary>
///<b>e04hd</b> is an easy-to-use modified-Newton algorithm, using
///function values, first derivatives and the Hessian to find an unconstrained minimum
///of a function of several variables.
///</summary>
///<param name="n">
///The number of variables.
///<br />
///
///<em>Constraint:</em> n &gt;= 1.
///</param>
///<param name="funct">
///funct must calculate the function value and its first derivatives at a point <b>x</b>.
///Setting iflag to a negative value in <b>funct</b> terminates the routine.
///</param>
///<param name="h">
///h must calculate the Hessian matrix at a point <b>x</b>, storing its
///strict lower triangle and its diagonal elements.
///</param>
///<param name="x">
///An estimate of the position of the minimum.
///</param>
///<param name="g">
///The gradient vector of <pre>funct</pre>
///at the final point returned in <paramref name="x"/>
///</param>
///<param name="hesl">
///The strict lower triangle of the Hessian matrix at the final
///point returned in <paramref name="x"/>.
///</param>
///<param name="hesd">
///The diagonal elements of the Hessian matrix at the final point
///returned in <paramref name="x"/>.
///</param>
///<param name="ifail">
///<b>Error Indicators and Warnings:</b>
///<br />
///ifail &lt; 0:
///<br />
///iflag was set to a negative value in <paramref name="funct"/>.
///<br />
///ifail = 1:
///<br />
///An input argument is invalid (n &lt; 1, <paramref name="hesl"/> too short or the workspace too small).
///<br />
///ifail = 2:
///<br />
///Large errors were found in the derivatives of <paramref name="funct"/>.
///</param>
public static void e04hd
(
      int n,
      E04HD_FUNCT funct,
      E04HD_H h,
      double [] x,
      double [] g,
      double [] hesl,
      double [] hesd,
      out int    ifail
)
{

ifail = 0;

try
{
//.. Local Scalars ..//
      int lh;
      byte [] fail = new byte [200];
      int fail_len = 200;

//.. Arrays ..//
      int [] iuser = new int [1];
      double [] ruser = new double [1];

      // lh is taken from the caller's hesl length. The native routine checks it against max(1,
      // n*(n-1)/2); for n = 4 that needs at least 6 elements.
      lh = hesl.GetLength(0) ;
      E04HD_FUNCTH  functh = new E04HD_FUNCTH( functh_e04hd_helper_delegate_method );
      E04HD_HH  hh = new E04HD_HH( hh_e04hd_helper_delegate_method );
      int liw;
      liw = 1;

      int [] iw = new int [liw];
      int lw;
      // e04hd needs 5*n doubles of workspace, matching the "lw >= 5*n" diagnostic.
      lw = 5*n;

      double [] w = new double [lw];

      ifail = 1;
      if ( IntPtr.Size == 4)
      {
       E04HDFT32( ref n, funct, functh, h, hh, x, g, hesl,
                  ref lh, hesd, iw, ref liw, w, ref lw, iuser,
                  ruser, fail, fail_len, ref ifail);
      }
      else
      {
       E04HDFT64( ref n, funct, functh, h, hh, x, g, hesl,
                  ref lh, hesd, iw, ref liw, w, ref lw, iuser,
                  ruser, fail, ref ifail, fail_len);
      }
if( ifail != 0)
{
string message = "";
string header = "e04hd";
// Process the fail information
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(fail) ;
MatchCollection matches = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int numberOfMatches = matches.Count;
if ( ifail == -399 )
{
message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else if (numberOfMatches > 2)
{
string diagType = matches[1].Value;
int kdiag = int.Parse(diagType);
// Any negative ifail that comes with code 99999 is reported as the user's funct having set iflag
// negative.
if((diagType == "99999") &&  (matches.Count == 3) && (ifail < 0))
   message = string.Format("You set iflag in funct to a negative value.");
else if((diagType == "1") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
else if((diagType == "2") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, first dimension of array fhesl = {0} and\n n = {1}.\n Constraint: first dimension of array fhesl >= Math.Max(1,( n*( n - 1)2)).", matches[3].Value, matches[4].Value);
else if((diagType == "3") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, lw = {0} and\n n = {1}.\n Constraint: lw >= 5* n.", matches[3].Value, matches[4].Value);
else if((diagType == "4") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", matches[3].Value);
else if((diagType == "1") &&  (matches.Count == 3) && (ifail == 2))
   message = string.Format("Large errors were found in the derivatives of F computed by funct.");
}

    PrintManager.Warning( "\n" + "  Message " + '\n' + message + '\n' + "    Call to    " + header + " returned with ifail = " + ifail + '\n'
);
}

}
catch (SelteRia nagex) {
   ifail = nagex.ErrorNumber;
   string header = "e04hd";

   PrintManager.Warning( "\n" + "  Message : " + nagex.Message + '\n' + "   Call to   " + header + " returned with ifail " + ifail + '\n'
 );
}
catch (Exception ex)
{
   ifail = -9000;
   string header = "e04hd";

   PrintManager.Warning( "\n" + "  Message : " + ex.Message + '\n' + "    Call to   " + header + " returned with ifail -9000, execution failed. "
);
}

}

      private static void functh_e04hd_helper_delegate_method( E04HD_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr,
                           ref double fc, IntPtr gc_ptr, int iw, ref int liw, IntPtr w_ptr,
                           ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
                double [] xc_mngd = new double [n];
                double [] gc_mngd = new double [n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(gc_ptr, gc_mngd, 0, n);
           funct(ref iflag, n, xc_mngd,   
                ref fc, gc_mngd                 
                );
                Marshal.Copy(gc_mngd, 0, gc_ptr, n);
      }
      /// <summary>
      /// Bridges the Hessian callback. It copies lh strict-lower-triangle entries and n diagonal
      /// entries in both directions, so the callback sees the current native contents and can
      /// overwrite them.
      /// </summary>
      private static void hh_e04hd_helper_delegate_method( E04HD_H h, ref int iflag, ref int n, IntPtr xc_ptr, IntPtr fhesl_ptr,
                             ref int lh, IntPtr fhesd_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr,
                           ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
                double [] xc_mngd = new double [n];
                double [] fhesl_mngd = new double [lh];
                double [] fhesd_mngd = new double [n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(fhesl_ptr, fhesl_mngd, 0, lh);
                Marshal.Copy(fhesd_ptr, fhesd_mngd, 0, n);
           h(ref iflag, n, xc_mngd,   
                fhesl_mngd, fhesd_mngd          
                );
                Marshal.Copy(fhesl_mngd, 0, fhesl_ptr, lh);
                Marshal.Copy(fhesd_mngd, 0, fhesd_ptr, n);
      }

/// <summary>
///<b>e04he</b> is an easy-to-use modified Gauss-Newton algorithm for finding
///an unconstrained minimum of a sum of squares of <em>m</em> nonlinear functions
///in <em>n</em> variables (m &gt;= n).
///First derivatives of the functions are required. It is intended for
///problems in which the sum of squares has significant second
///derivatives <em>at the minimum</em>. The function being minimized is called
///the residual <em>sum of squares</em>.
///</summary>
///<param name="n">
///n , the number of variables.
///<br />
///
///<em>Constraint:</em> n &gt;= 1.
///</param>
///<param name="fjac">
///The array <b>fjac</b> contains the first derivatives of the functions at the
///final point. That is, fjac[i,j] contains the derivative of the i-th function
///with respect to the j-th variable.
///</param>
///<param name="s">
///The singular values of the (possibly approximate)
///Jacobian <b>J</b>.
///</param>
///<param name="v">
///<b>v</b> contains the right singular vectors of the (possibly
///approximate) Jacobian <b>J</b>.
///</param>
///<param name="ifail">
///<b>Error Indicators and Warnings:</b>
///<br />
///ifail = 1:
///<br />
///An input argument is invalid.
///<br />
///ifail = 2:
///<br />
///There have been maxcal calls to lsqfun.
///<br />
///ifail = 3:
///<br />
///The conditions for a minimum have not all been
///satisfied, but a lower point could not be found.
///<br />
///ifail = 4:
///<br />
///Failure in computing SVD of Jacobian matrix.
///<br />
///ifail = -999:
///<br />
///Dynamic memory allocation failed.
///</param>
public static void e04he
(
      int m,
      int n,
      E04HE_LSQFUN lsqfun,
      E04HE_LSQHES lsqhes,
      E04HE_LSQMON lsqmon,
      int        iprint,
      int        maxcal,
      double      eta,
      double       xtol,
      double     stepmx,
      double [] x,
      out double fsumsq,
      double [] fvec,
      double [,] fjac,
      double [] s,
      double [,] v,
      out int    niter,
      out int    nf,
      out int    ifail
)
{

fsumsq = 0.0;
niter = 0;
nf = 0;
ifail = 0;

try
{
//.. Local Scalars ..//
      byte [] fail = new byte [200];
      int fail_len = 200;

      int e04heLdfjac;
      int e04heLdfjac_1;
      int e04heLde04heV_1;

//.. Arrays ..//
      int [] iuser = new int [1];
      double [] ruser = new double [1];

      e04heLdfjac = 1;
      // Internally fjac_ is held transposed as [n, m] and v_ as [n, n]. Their row-major memory
      // then matches the column-major m-by-n and n-by-n arrays the native routine expects.
      e04heLdfjac_1 = m;
      e04heLde04heV_1 = n;
      // All of these checks run before any native call, so a negative size ends the call with
      // ifail -4000 and leaves x untouched.
      if ( n < 0 )
      throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
      if ( e04heLdfjac_1 < 0 )
      throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
      if ( n < 0 )
      throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
      if ( e04heLde04heV_1 < 0 )
      throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);

double[,] fjac_ = new double[ n, e04heLdfjac_1  ];
double[,] v_ = new double[ n, e04heLde04heV_1  ];
      E04HE_LSQFNH  lsqfnh = new E04HE_LSQFNH( lsqfnh_e04he_helper_delegate_method );
      E04HE_LSQHSH  lsqhsh = new E04HE_LSQHSH( lsqhsh_e04he_helper_delegate_method );
      E04HE_LSQMNH  lsqmnh = new E04HE_LSQMNH( lsqmnh_e04he_helper_delegate_method );
      int liw;
      liw = 1;

      int [] iw = new int [liw];
      int lw;
      lw = 0;
      // For n = 2, m = 3 the workspace is 14 + 12 + 3 + 4 = 33; for n = 1, m = 3 it is 9 + 9 = 18.
      if ( n > 1 ) lw = 7*n + 2*m*n + m + n*n;
      else if ( n == 1 ) lw = 9 + 3*m;
      double [] w = new double [lw];

      ifail = 1;
      if ( IntPtr.Size == 4)
      {
       E04HEFT32( ref e04heLdfjac, ref m, ref n, lsqfun,
                lsqfnh, lsqhes, lsqhsh, lsqmon, lsqmnh, ref iprint,
                ref maxcal, ref eta, ref xtol, ref stepmx, x,
                out fsumsq, fvec, fjac_, ref e04heLdfjac_1, s, v_, ref e04heLde04heV_1,
                out niter, out nf,
                iw, ref liw, w, ref lw,
                iuser, ruser,
                fail, fail_len,
                ref ifail);
      }
      else
      {
       E04HEFT64( ref e04heLdfjac, ref m, ref n, lsqfun,
                lsqfnh, lsqhes, lsqhsh, lsqmon, lsqmnh, ref iprint,
                ref maxcal, ref eta, ref xtol, ref stepmx, x,
                out fsumsq, fvec, fjac_, ref e04heLdfjac_1, s, v_, ref e04heLde04heV_1,
                out niter, out nf,
                iw, ref liw, w, ref lw,
                iuser, ruser,
                fail,
                ref ifail, fail_len);
      }
if( ifail != 0)
{
string message = "";
string header = "e04he";
// Process the fail information
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(fail) ;
MatchCollection matches = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int numberOfMatches = matches.Count;
if ( ifail == -399 )
{
message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else if (numberOfMatches > 2)
{
string diagType = matches[1].Value;
int kdiag = int.Parse(diagType);
if((diagType == "99900") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", matches[3].Value);
else if((diagType == "99989") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 9 + 3* m; that is, {1}.", matches[3].Value, matches[4].Value);
else if((diagType == "99990") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 7* n + m* n + 2* m + NagMaths.Power(n,2); that is,\n{1}.", matches[3].Value, matches[4].Value);
else if((diagType == "99992") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, first dimension of array v = {0} and\n n = {1}.\n Constraint: first dimension of array v >= n.", matches[3].Value, matches[4].Value);
else if((diagType == "99993") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.", matches[3].Value, matches[4].Value);
else if((diagType == "99994") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, stepmx = {0} and\n xtol = {1}.\n Constraint: stepmx >= xtol.", matches[3].Value, matches[4].Value);
else if((diagType == "99995") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", matches[3].Value);
else if((diagType == "99996") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, eta = {0}.\n Constraint: 0.0 <= eta < 1.0.", matches[3].Value);
else if((diagType == "99997") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.", matches[3].Value);
else if((diagType == "99998") &&  (matches.Count == 5) && (ifail == 1))
   message = string.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.", matches[3].Value, matches[4].Value);
else if((diagType == "99999") &&  (matches.Count == 4) && (ifail == 1))
   message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
else if((diagType == "99988") &&  (matches.Count == 4) && (ifail == 2))
   message = string.Format("There have been maxcal = {0} calls to lsqfun.", matches[3].Value);
else if((diagType == "99986") &&  (matches.Count == 3) && (ifail == 3))
   message = string.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
else if((diagType == "99985") &&  (matches.Count == 3) && (ifail == 4))
   message = string.Format("Failure in computing SVD of Jacobian matrix.");
else if((matches.Count == 3) && (ifail == -999))
   message = string.Format("Dynamic memory allocation failed.");
}

    PrintManager.Warning( "\n" + "  Message " + '\n' + message + '\n' + "    Call to    " + header + " returned with ifail = " + ifail + '\n'
);
}

// The size checks are skipped only when fjac is empty and n is 1. They run after the native call,
// so a fjac that is too small raises -4000 even though x, fsumsq, s and fvec have already been
// filled.
if (fjac.Length != 0 || n != 1)
{
  //Validity checking of the dimensions of the array fjac.
  if ( fjac.GetLength(0) < e04heLdfjac_1 )
  throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
  if ( fjac.GetLength(1) < n )
  throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
    if ( e04heLdfjac_1 < 0 )
    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
    if ( n < 0 )
    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
if ( fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
{
 int minorIndex0, minorIndex1;
 // The transposed buffer is copied back into the caller's fjac, so fjac[i,j] = fjac_[j,i]: the
 // derivative of residual i with respect to variable j.
 for (minorIndex0 = 0; minorIndex0 < e04heLdfjac_1; minorIndex0++)
  for (minorIndex1 = 0; minorIndex1 < n; minorIndex1++)
   fjac[ minorIndex0, minorIndex1 ] = fjac_[ minorIndex1, minorIndex0 ];
        }

if (v.Length != 0 || n != 1)
{
  //Validity checking of the dimensions of the array v.
  if ( v.GetLength(0) < e04heLde04heV_1 )
  throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
  if ( v.GetLength(1) < n )
  throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
    if ( e04heLde04heV_1 < 0 )
    throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
    if ( n < 0 )
    throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
if ( v.GetLength(0) > 0 && v.GetLength(1) > 0)
{
 int minorIndex2, minorIndex3;
 // v is filled by the same transpose, so the caller gets v in row/column order.
 for (minorIndex2 = 0; minorIndex2 < e04heLde04heV_1; minorIndex2++)
  for (minorIndex3 = 0; minorIndex3 < n; minorIndex3++)
   v[ minorIndex2, minorIndex3 ] = v_[ minorIndex3, minorIndex2 ];
        }

}
catch (SelteRia nagex) {
   ifail = nagex.ErrorNumber;
   string header = "e04he";

   PrintManager.Warning( "\n" + "  Message : " + nagex.Message + '\n' + "   Call to   " + header + " returned with ifail " + ifail + '\n'
 );
}
catch (Exception ex)
{
   ifail = -9000;
   string header = "e04he";

   PrintManager.Warning( "\n" + "  Message : " + ex.Message + '\n' + "    Call to   " + header + " returned with ifail -9000, execution failed. "
);
}

}

      /// <summary>
      /// Bridges lsqfun and works like the e04gz bridge, but it also passes iflag by reference, so
      /// the callback can stop the solver.
      /// </summary>
      private static void lsqfnh_e04he_helper_delegate_method( E04HE_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr,
                             IntPtr fjac_transpose_ptr, ref int ldfjac,
                           IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
        int i, j;
                double [] xc_mngd = new double [n];
                double [] fvec_mngd = new double [m];
                double [,] fjac_mngd = new double [ldfjac, n];
double [] dum0_ = new double [ldfjac*n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(fvec_ptr, fvec_mngd, 0, m);
                Marshal.Copy(fjac_transpose_ptr, dum0_, 0, ldfjac*n);
for ( i = 0; i < ldfjac; ++i)
 for ( j = 0; j < n; ++j)
  fjac_mngd[i,j] = dum0_[j*ldfjac+i];
           lsqfun(ref iflag, m, n, xc_mngd,   
                fvec_mngd, fjac_mngd            
                );
for ( i = 0; i < ldfjac; ++i)
 for ( j = 0; j < n; ++j)
 dum0_[j*ldfjac+i] = fjac_mngd[i,j];
                Marshal.Copy(fvec_mngd, 0, fvec_ptr, m);
                Marshal.Copy(dum0_, 0, fjac_transpose_ptr, ldfjac*n);
      }
      /// <summary>
      /// Bridges lsqhes. Only b is copied back; changes to fvec and xc in the managed callback are
      /// discarded.
      /// </summary>
      private static void lsqhsh_e04he_helper_delegate_method( E04HE_LSQHES lsqhes, ref int iflag, ref int m, ref int n, IntPtr fvec_ptr,
                             IntPtr xc_ptr, IntPtr b_ptr, ref int lb, IntPtr iw_ptr, ref int liw, IntPtr w_ptr,
                           ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
                double [] fvec_mngd = new double [m];
                double [] xc_mngd = new double [n];
                double [] b_mngd = new double [lb];
                Marshal.Copy(fvec_ptr, fvec_mngd, 0, m);
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(b_ptr, b_mngd, 0, lb);
           lsqhes(ref iflag, m, n, fvec_mngd,   
                xc_mngd, b_mngd                 
                );
                Marshal.Copy(b_mngd, 0, b_ptr, lb);
      }
      /// <summary>
      /// Bridges the monitor. Nothing is copied back to native memory, so any changes lsqmon makes
      /// to its arrays have no effect on the solver.
      /// </summary>
      private static void lsqmnh_e04he_helper_delegate_method( E04HE_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr,
                             IntPtr fjac_transpose_ptr, ref int ldfjac,
                           IntPtr s_ptr, ref int igrade, ref int niter,
                           ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr,
                           ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr )
      {
        int i, j;
                double [] xc_mngd = new double [n];
                double [] fvec_mngd = new double [m];
                double [,] fjac_mngd = new double [ldfjac, n];
                double [] s_mngd = new double [n];
double [] dum0_ = new double [ldfjac*n];
                Marshal.Copy(xc_ptr, xc_mngd, 0, n);
                Marshal.Copy(fvec_ptr, fvec_mngd, 0, m);
                Marshal.Copy(fjac_transpose_ptr, dum0_, 0, ldfjac*n);
for ( i = 0; i < ldfjac; ++i)
 for ( j = 0; j < n; ++j)
  fjac_mngd[i,j] = dum0_[j*ldfjac+i];
                Marshal.Copy(s_ptr, s_mngd, 0, n);
           lsqmon(m, n, xc_mngd,   
                fvec_mngd, fjac_mngd, s_mngd    ,   
                igrade, niter, nf               
                );
      }
}
}
