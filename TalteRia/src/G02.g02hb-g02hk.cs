using System;
using System.Text;
using System.Text.RegularExpressions;
using TalteRia;

namespace TalteRia
{
  /// <summary>
  /// TalteRia.G02 - Correlation and Regression Analysis.
  /// </summary>
  public static partial class G02 {

    /// <summary>
    /// double ucvh_g02hb_helper_delegate_method(G02HB_UCV ucv, ref double t, IntPtr iuser_ptr, IntPtr ruser_ptr)<para></para>
    /// 
    /// Evaluation function UCV as required by <c>g02hb</c>. 
    /// </summary>
    private static double ucvh_g02hb_helper_delegate_method(
      G02HB_UCV ucv,
      ref double t,
      IntPtr iuser_ptr,
      IntPtr ruser_ptr) {
      // The native routine passes t by reference. Only its value is forwarded, and the two pointer
      // arguments are ignored.
      return ucv(t);
    }

    /// <summary>
    /// g02hb - Robust regression, iterative calculation of weights<para></para>
    /// 
    /// Calculates weights iteratively, using the weight function supplied in <c>ucv</c>.
    /// </summary>
    /// <param name="ucv">
    /// This delegate must return the value of the weight function u(t); the value must not be negative.
    /// <para>
    /// <b>Specification</b>:<c>double u_delegate(double t)</c></para>
    /// </param>
    /// <param name="n">
    /// n, the number of observations.
    /// <para>
    /// <b>Constraint</b>:<c>n &gt;= 2</c>.</para>
    /// </param>
    /// <param name="m">
    /// m, the number of columns of <c>x</c>.
    /// <para>
    /// <b>Constraint</b>:<c>m &gt;= 1</c> and <c>n &gt;= m</c>.</para>
    /// </param>
    /// <param name="x">
    /// The matrix X.
    /// <para>
    /// <b>Dimension</b>:<c>x[n, m]</c></para>
    /// </param>
    /// <param name="a">
    /// The array a; none of its diagonal elements may be 0.
    /// </param>
    /// <param name="z">
    /// The array z.
    /// </param>
    /// <param name="bl">
    /// The parameter bl.
    /// <para>
    /// <b>Constraint</b>:<c>bl &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="bd">
    /// The parameter bd.
    /// <para>
    /// <b>Constraint</b>:<c>bd &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="tol">
    /// The tolerance of the iterations.
    /// <para>
    /// <b>Constraint</b>:<c>tol &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="maxit">
    /// Maximum number of iterations.
    /// <para>
    /// <b>Constraint</b>:<c>maxit &gt; 0</c></para>
    /// </param>
    /// <param name="nitmon">
    /// If nonzero, details of the iterations are printed.
    /// </param>
    /// <param name="nit">
    /// The number of iterations performed.
    /// </param>
    /// <param name="ifail">
    /// On exit, ifail = 0 unless the routine detects an error or a warning has been flagged.
    /// </param>
    public static void g02hb(
      G02HB_UCV ucv,
      int n,
      int m,
      double[,] x, // (n, m)
      double[] a,
      double[] z,
      double bl,
      double bd,
      double tol,
      int maxit,
      int nitmon,
      out int nit,
      out int ifail) {
      nit = 0;
      ifail = 0;

      try {
        // Variable declarations
        byte[] msg_buf;
        int msg_buf_len;
        msg_buf_len = 200;
        // One-element arrays stand in for the integer and real user workspaces the native
        // signature requires. The helpers ignore them.
        int[] iuser_ptr;
        double[] ruser_ptr;
        int indw;
        int n1_l1_n;
        int nnmax;
        double[,] xx;
        int i, j;
        G02HB_UCVH ucvh;
        double[] theta;
        string ErrorString = "";
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

        // Linear initializations
        msg_buf = new byte[200];
        msg_buf_len = 200;
        iuser_ptr = new int[1];
        ruser_ptr = new double[1];
        // Passed by reference as the native routine's output channel argument; the value 6 is kept
        // as given.
        indw = 6;
        // Passed by reference as the first native argument; the value 1 is kept as given.
        n1_l1_n = 1;
        nnmax = n;
        // The checks are skipped only when x is empty and m is 1. In every other case x must be at
        // least n by m, and a failure throws with -4000 before any native call.
        if( ( x.Length != 0 || m != 1 ) ) {
          if( x.GetLength( 0 ) < (nnmax) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( x.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          // These sign checks run after the size comparisons. A negative n or m with a large
          // enough x still fails here with -4000 instead of reaching the allocation below.
          if( nnmax < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        xx = new double[m, nnmax];
        // An x with a zero-length dimension is left unread, and xx stays all zeros of size m by n.
        if( x.GetLength( 0 ) > 0 && x.GetLength( 1 ) > 0 ) {
          for( j = 0; j < nnmax; j++ )
            for( i = 0; i < m; i++ ) {
              // Transposes into column-major order: xx holds X as m rows by n columns, so element
              // (row r, column c) of X sits at xx[c, r]. With n = 3 and m = 2, x[2, 1] lands at
              // xx[1, 2]. The native routine is handed nnmax = n as the leading dimension of this
              // layout, so both must agree.
              xx[i, j] = x[j, i];
            }
        }

        // Allocate memory for user callable functions
        ucvh = ucvh_g02hb_helper_delegate_method;

        // Allocate memory for dummy routine arguments
        if( m * ( m + 1 ) / 2 < 0 ) {
          throw new SelteRia( "The expression m*(m + 1) / 2 evaluates to a negative value", -8000 );
        }
        theta = new double[m * ( m + 1 ) / 2];

        // Pre-call tasks
        ifail = 1;

        // Native call
        if( IntPtr.Size == 4 ) {
          G02HBFT32(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ucv, ucvh, ref n,
                    ref m, xx, ref nnmax, a, z, ref bl, ref bd, ref tol, ref maxit, ref nitmon, ref indw, out nit, theta,
                    iuser_ptr, ruser_ptr, msg_buf, msg_buf_len, ref ifail);
        }
        else {
          G02HBFT64(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ucv, ucvh, ref n,
                    ref m, xx, ref nnmax, a, z, ref bl, ref bd, ref tol, ref maxit, ref nitmon, ref indw, out nit, theta,
                    iuser_ptr, ruser_ptr, msg_buf, ref ifail, msg_buf_len);
        }


        // Post-call error reporting
        if( ifail != 0 ) {
          ErrorString = "";
          string functionName = "g02hb";
          asciiEncoding = new ASCIIEncoding();
          string msgString = asciiEncoding.GetString(msg_buf);
          // Splits the native message into tokens of letters, digits, '-', '.' and '+'. The second
          // token is the message number and tokens from index 3 on are the values substituted into
          // the text. The token count therefore tells the message variants apart.
          MatchCollection mc = Regex.Matches(msgString, "[a-zA-Z0-9---.\\+]+");
          Int32 mcCount = mc.Count;
          // -399 is the licence failure code. It is tested before any parsing because in that case
          // the buffer holds no numbered message.
          if (ifail == -399) {
            ErrorString = String.Format(
              "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else {
            // Fewer than three tokens leaves no message number and value to read, so only the bare
            // ifail is reported.
            if( mcCount > 2 ) {
              string errID;
              errID = mc[1].Value;
              // Throws FormatException if the second token is not an integer. The general handler
              // then reports ifail = -9000 in place of the native code, and the warning for the
              // native failure is not printed.
              Int32 iErrID = Int32.Parse( errID );
              // A message is chosen only when the number, the token count and ifail all match. On
              // any other combination ErrorString stays empty and the warning shows only the ifail
              // value.
              if( ( errID.CompareTo( "99990" ) == 0 && mcCount == 5 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "Value returned by ucv function < 0:\nu({0}) = {1}.", // 99990
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99991" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, bd = {0}.\n Constraint: bd > 0.0.", // 99991
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99992" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, bl = {0}.\n Constraint: bl > 0.0.", // 99992
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99993" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, maxit = {0}.\n Constraint: maxit > 0.", // 99993
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99994" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, tol = {0}.\n Constraint: tol > 0.0.", // 99994
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99995" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, diagonal element {0} of a is 0.", // 99995
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99996" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and first dimension of array x = {1}.\n Constraint: first dimension of array x >= n.", // 99996
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99997" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and m = {1}.\n Constraint: n >= m.", // 99997
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99989" ) == 0 && mcCount == 4 && ifail == 4 ) ) {
                ErrorString = String.Format(
                    "Iterations to calculate weights failed to converge\nin maxit iterations: maxit = {0}.", // 99989
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99998" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0}.\n Constraint: n >= 2.", // 99998
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99999" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, m = {0}.\n Constraint: m >= 1.", // 99999 
                    mc[3].Value );
              }
            }
          }
          PrintManager.Warning(
            "\n" +
            "  Message " + "\n" +
            ErrorString + "\n" +
            "    Call to    " + functionName + " returned with ifail = " + ifail + "\n" );
        }
      }
      catch( SelteRia e ) {
        // Dimension and size errors raised in this wrapper report their own code, -4000 or -8000,
        // through ifail.
        ifail = e.ErrorNumber;
        string functionName = "g02hb";
        PrintManager.Warning(
          "\n" +
          "  Message : " + e.Message + "\n" +
          "   Call to   " + functionName + " returned with ifail " + ifail + "\n" );
      }
      catch( Exception e ) {
        // Any other exception, for example from parsing the message or from an undersized output
        // array, is reported as ifail = -9000.
        ifail = -9000;
        string functionName = "g02hb";
        PrintManager.Warning( "" + "\n" + "  Message : " + e.Message + "\n" + "    Call to   " + functionName + " returned with ifail -9000, execution failed. " );
      }
    }

    /// <summary>
    /// double u_delegate(double t)
    /// 
    /// UCV - a trivial weight function that always returns 0.
    ///
    /// </summary>
    /// <param name="t">
    /// this parameter is not used
    /// </param>
    /// <returns>
    /// returns the double value 0
    /// </returns>
    public static double g02hdz(
      double t) {
      // Always returns 0 and ignores t, which gives a constant zero weight function.
      return 0;
    } // g02hdz

    /// <summary>
    /// double chih_g02hd_helper_delegate_method(G02HD_CHI chi, ref double t, IntPtr iuser_ptr, IntPtr ruser_ptr)<para></para>
    /// 
    /// Evaluation function CHI as required by <c>g02hd</c>. 
    /// </summary>
    private static double chih_g02hd_helper_delegate_method(
      G02HD_CHI chi,
      ref double t,
      IntPtr iuser_ptr,
      IntPtr ruser_ptr) {
      return chi(t);
    }

    /// <summary>
    /// double psih_g02hd_helper_delegate_method(G02HD_PSI psi, ref double t, IntPtr iuser_ptr, IntPtr ruser_ptr)<para></para>
    /// 
    /// Evaluation function PSI as required by <c>g02hd</c>. 
    /// </summary>
    private static double psih_g02hd_helper_delegate_method(
      G02HD_PSI psi,
      ref double t,
      IntPtr iuser_ptr,
      IntPtr ruser_ptr) {
      return psi(t);
    }

    /// <summary>
    /// g02hd - Robust regression, M-estimates<para></para>
    /// 
    /// Calculates M-estimates of the regression parameters, with optional weighting.
    /// </summary>
    /// <param name="chi">
    /// The chi function; its value must not be negative.
    /// </param>
    /// <param name="psi">
    /// The psi function.
    /// </param>
    /// <param name="psip0">
    /// The value of psi'(0).
    /// </param>
    /// <param name="beta">
    /// A tuning parameter.
    /// <para>
    /// <b>Constraint</b>:<c>beta &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="indw">
    /// Indicates if weights are to be used.
    /// </param>
    /// <param name="isigma">
    /// Whether sigma is estimated from the data or the value input in <c>sigma</c> is used.
    /// </param>
    /// <param name="n">
    /// n, the number of observations.
    /// <para>
    /// <b>Constraint</b>:<c>n &gt;= 2</c> and <c>n &gt; m</c>.</para>
    /// </param>
    /// <param name="m">
    /// m, the number of explanatory variables.
    /// <para>
    /// <b>Constraint</b>:<c>m &gt;= 1</c>.</para>
    /// </param>
    /// <param name="x">
    /// The matrix X; the (i,j)th element is stored in <c>x[i - 1, j - 1]</c>, for <c>i = 1..n</c> and <c>j = 1..m</c>.
    /// <para>
    /// <b>Dimension</b>:<c>x[n, m]</c></para>
    /// </param>
    /// <param name="y">
    /// Y, the observations on the dependent variable.
    /// <para>
    /// <b>Dimension</b>:<c>y[n]</c></para>
    /// </param>
    /// <param name="wgt">
    /// If indw = 1, the weights.
    /// <para>
    /// <b>Dimension</b>:<c>wgt[n]</c></para>
    /// </param>
    /// <param name="theta">
    /// An estimate of the regression parameters.
    /// <para>
    /// <b>Dimension</b>:<c>theta[m]</c></para>
    /// </param>
    /// <param name="k">
    /// The value k returned by the routine.
    /// <para>
    /// <b>Constraint</b>:<c>n - k &gt; 0</c>.</para>
    /// </param>
    /// <param name="sigma">
    /// The scale parameter sigma.
    /// <para>
    /// <b>Constraint</b>:<c>sigma &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="rs">
    /// The residuals.
    /// </param>
    /// <param name="tol">
    /// The relative precision for the final estimates.
    /// <para>
    /// <b>Constraint</b>:<c>tol &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="eps">
    /// The precision required for the estimate of <c>sigma</c>.
    /// </param>
    /// <param name="maxit">
    /// Maximum number of iterations.
    /// <para>
    /// <b>Constraint</b>:<c>maxit &gt; 0</c></para>
    /// </param>
    /// <param name="nitmon">
    /// If nitmon is nonzero, details of the iterations are printed.
    /// </param>
    /// <param name="nit">
    /// The number of iterations performed.
    /// </param>
    /// <param name="ifail">
    /// On exit, ifail = 0 unless the routine detects an error or a warning has been flagged.
    /// </param>
    public static void g02hd(
      G02HD_CHI chi,
      G02HD_PSI psi,
      double psip0,
      double beta,
      int indw,
      int isigma,
      int n,
      int m,
      double[,] x, // (n, m)
      double[] y,
      double[] wgt,
      double[] theta,
      out int k,
      ref double sigma,
      double[] rs,
      double tol,
      double eps,
      int maxit,
      int nitmon,
      out int nit,
      out int ifail) {
      k = 0;
      nit = 0;
      ifail = 0;

      try {
        // Variable declarations
        byte[] msg_buf;
        int msg_buf_len;
        msg_buf_len = 200;
        int[] iuser_ptr;
        double[] ruser_ptr;
        int indc;
        int n1_l1_n;
        int nnmax;
        double[,] xx;
        int i, j;
        G02HD_CHIH chih;
        G02HD_PSIH psih;
        double[] q;
        string ErrorString = "";
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

        // Linear initializations
        msg_buf = new byte[200];
        msg_buf_len = 200;
        iuser_ptr = new int[1];
        ruser_ptr = new double[1];
        indc = 6;
        n1_l1_n = 1;
        nnmax = n;
        if( ( x.Length != 0 || m != 1 ) ) {
          if( x.GetLength( 0 ) < (nnmax) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( x.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( nnmax < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        xx = new double[m, nnmax];
        if( x.GetLength( 0 ) > 0 && x.GetLength( 1 ) > 0 ) {
          for( j = 0; j < nnmax; j++ )
            for( i = 0; i < m; i++ ) {
              xx[i, j] = x[j, i];
            }
        }

        // Allocate memory for user callable functions
        chih = chih_g02hd_helper_delegate_method;
        psih = psih_g02hd_helper_delegate_method;

        // Allocate memory for dummy routine arguments
        if( ( m + 4 ) * n < 0 ) {
          throw new SelteRia( "The expression (m + 4)*n evaluates to a negative value", -8000 );
        }
        q = new double[( m + 4 ) * n];

        // Pre-call tasks
        ifail = 1;

        // Native call
        if( IntPtr.Size == 4 ) {
          G02HDFT32(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, chi, chih, psi, psih,
                    ref psip0, ref beta, ref indw, ref isigma, ref n, ref m, xx, ref nnmax, y, wgt, theta, out k,
                    ref sigma, rs, ref tol, ref eps, ref maxit, ref nitmon, ref indc, out nit, q, iuser_ptr, ruser_ptr,
                    msg_buf, msg_buf_len, ref ifail);
        }
        else {
          G02HDFT64(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, chi, chih, psi, psih,
                    ref psip0, ref beta, ref indw, ref isigma, ref n, ref m, xx, ref nnmax, y, wgt, theta, out k,
                    ref sigma, rs, ref tol, ref eps, ref maxit, ref nitmon, ref indc, out nit, q, iuser_ptr, ruser_ptr,
                    msg_buf, ref ifail, msg_buf_len);
        }


        // Post-call error reporting
        if( ifail != 0 ) {
          ErrorString = "";
          string functionName = "g02hd";
          asciiEncoding = new ASCIIEncoding();
          string msgString = asciiEncoding.GetString(msg_buf);
          MatchCollection mc = Regex.Matches(msgString, "[a-zA-Z0-9---.\\+]+");
          Int32 mcCount = mc.Count;
          if (ifail == -399) {
            ErrorString = String.Format(
              "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else {
            if( mcCount > 2 ) {
              string errID;
              errID = mc[1].Value;
              Int32 iErrID = Int32.Parse( errID );
              if( ( errID.CompareTo( "99990" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, beta = {0}.\n Constraint: beta > 0.0.", // 99990
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99982" ) == 0 && mcCount == 5 && ifail == 9 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and k = {1}.\n Constraint: n - k > 0.", // 99982
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99991" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, sigma = {0}.\n Constraint: sigma > 0.0.", // 99991
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99983" ) == 0 && mcCount == 4 && ifail == 7 ) ) {
                ErrorString = String.Format(
                    "Weighted least squares equations not of full rank:\nrank = {0}.", // 99983
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99992" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and first dimension of array x = {1}.\n Constraint: first dimension of array x >= n.", // 99992
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99984" ) == 0 && mcCount == 4 && ifail == 8 ) ) {
                ErrorString = String.Format(
                    "Iterations to calculate estimates of theta failed to\nconverge in maxit iterations: maxit = {0}.", // 99984
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99993" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and m = {1}.\n Constraint: n > m.", // 99993
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99985" ) == 0 && mcCount == 3 && ifail == 6 ) ) {
                ErrorString = String.Format(
                    "Iterations to solve the weighted least squares equations failed to converge." ); // 99985
              }
              else if( ( errID.CompareTo( "99994" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, m = {0}.\n Constraint: m >= 1.", // 99994
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99986" ) == 0 && mcCount == 3 && ifail == 5 ) ) {
                ErrorString = String.Format(
                    "Estimated value of sigma is zero." ); // 99986
              }
              else if( ( errID.CompareTo( "99995" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0}.\n Constraint: n >= 2.", // 99995
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99987" ) == 0 && mcCount == 5 && ifail == 4 ) ) {
                ErrorString = String.Format(
                    "Value given by chi function < 0:\n chi({0}) = {1}.", // 99987
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99988" ) == 0 && mcCount == 4 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "On entry, maxit = {0}.\n Constraint: maxit > 0.", // 99988
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99989" ) == 0 && mcCount == 4 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "On entry, tol = {0}.\n Constraint: tol > 0.0.", // 99989 
                    mc[3].Value );
              }
            }
          }
          PrintManager.Warning(
            "\n" +
            "  Message " + "\n" +
            ErrorString + "\n" +
            "    Call to    " + functionName + " returned with ifail = " + ifail + "\n" );
        }

        // Copy x back
        if( ( x.Length != 0 || m != 1 ) ) {
          if( x.GetLength( 0 ) < (nnmax) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( x.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( nnmax < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        if( x.GetLength( 0 ) > 0 && x.GetLength( 1 ) > 0 ) {
          for( i = 0; i < nnmax; i++ )
            for( j = 0; j < m; j++ ) {
              // Copies the transposed buffer back into x row by row, undoing the earlier
              // transpose. Any change the native routine made to the matrix becomes visible to the
              // caller in x's original (n, m) layout.
              x[i, j] = xx[j, i];
            }
        }

      }
      catch( SelteRia e ) {
        ifail = e.ErrorNumber;
        string functionName = "g02hd";
        PrintManager.Warning(
          "\n" +
          "  Message : " + e.Message + "\n" +
          "   Call to   " + functionName + " returned with ifail " + ifail + "\n" );
      }
      catch( Exception e ) {
        ifail = -9000;
        string functionName = "g02hd";
        PrintManager.Warning( "" + "\n" + "  Message : " + e.Message + "\n" + "    Call to   " + functionName + " returned with ifail -9000, execution failed. " );
      }
    }

    /// <summary>
    /// double psih_g02hf_helper_delegate_method(G02HF_PSI psi, ref double t, IntPtr iuser_ptr, IntPtr ruser_ptr)<para></para>
    /// 
    /// Evaluation function PSI as required by <c>g02hf</c>. 
    /// </summary>
    private static double psih_g02hf_helper_delegate_method(
      G02HF_PSI psi,
      ref double t,
      IntPtr iuser_ptr,
      IntPtr ruser_ptr) {
      return psi(t);
    }

    /// <summary>
    /// double psph_g02hf_helper_delegate_method(G02HF_PSP psp, ref double t, IntPtr iuser_ptr, IntPtr ruser_ptr)<para></para>
    /// 
    /// Evaluation function PSP as required by <c>g02hf</c>. 
    /// </summary>
    private static double psph_g02hf_helper_delegate_method(
      G02HF_PSP psp,
      ref double t,
      IntPtr iuser_ptr,
      IntPtr ruser_ptr) {
      return psp(t);
    }

    /// <summary>
    /// g02hf - Robust regression, variance-covariance matrix<para></para>
    /// 
    /// Calculates the variance-covariance matrix <c>c</c> of the regression parameters.
    /// </summary>
    /// <param name="psi">
    /// The psi function.
    /// </param>
    /// <param name="psp">
    /// The psp function.
    /// </param>
    /// <param name="indw">
    /// Indicates if weights are to be used.
    /// </param>
    /// <param name="indc">
    /// Indicates if corrections are to be used.
    /// </param>
    /// <param name="sigma">
    /// The scale parameter.
    /// <para>
    /// <b>Constraint</b>:<c>sigma &gt;= 0.0</c>.</para>
    /// </param>
    /// <param name="n">
    /// n, the number of observations.
    /// <para>
    /// <b>Constraint</b>:<c>n &gt;= 2</c> and <c>n &gt; m</c>.</para>
    /// </param>
    /// <param name="m">
    /// m, the number of explanatory variables.
    /// <para>
    /// <b>Constraint</b>:<c>m &gt;= 1</c>.</para>
    /// </param>
    /// <param name="x">
    /// The matrix X; the (i,j)th element is stored in <c>x[i - 1, j - 1]</c>, for <c>i = 1..n</c> and <c>j = 1..m</c>.
    /// <para>
    /// <b>Dimension</b>:<c>x[n, m]</c></para>
    /// </param>
    /// <param name="rs">
    /// The residuals.
    /// <para>
    /// <b>Dimension</b>:<c>rs[n]</c></para>
    /// </param>
    /// <param name="wgt">
    /// If indw = 1, the weights.
    /// <para>
    /// <b>Dimension</b>:<c>wgt[n]</c></para>
    /// </param>
    /// <param name="c">
    /// On exit, the variance-covariance matrix.
    /// <para>
    /// <b>Dimension</b>:<c>c[m, m]</c></para>
    /// </param>
    /// <param name="diag_d">
    /// On exit, the first n values of the work array.
    /// <para>
    /// <b>Dimension</b>:<c>diag_d[n]</c></para>
    /// </param>
    /// <param name="diag_p">
    /// On exit, the next n values of the work array.
    /// <para>
    /// <b>Dimension</b>:<c>diag_p[n]</c></para>
    /// </param>
    /// <param name="ifail">
    /// On exit, ifail = 0 unless the routine detects an error or a warning has been flagged.
    /// </param>
    public static void g02hf(
      G02HF_PSI psi,
      G02HF_PSP psp,
      int indw,
      int indc,
      double sigma,
      int n,
      int m,
      double[,] x, // (n, m)
      double[] rs,
      double[] wgt,
      double[,] c, // (m, m)
      double[] diag_d,
      double[] diag_p,
      out int ifail) {
      ifail = 0;

      try {
        // Variable declarations
        byte[] msg_buf;
        int msg_buf_len;
        msg_buf_len = 200;
        double[] d;
        int[] iuser_ptr;
        double[] ruser_ptr;
        int n1_l1_n;
        int nnmax;
        double[,] xx;
        int l1_0;
        double[,] cc;
        int i, j;
        G02HF_PSIH psih;
        G02HF_PSPH psph;
        string ErrorString = "";
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

        // Linear initializations
        msg_buf = new byte[200];
        msg_buf_len = 200;
        // The native routine needs a work array of length m*(n + m + 1) + 2*n. For n = 10 and m =
        // 3 that is 3*14 + 20 = 62. The first 2*n entries are copied out below as diag_d and
        // diag_p, so it must hold at least 2*n values.
        d = new double[m * ( n + m + 1 ) + 2 * n];
        iuser_ptr = new int[1];
        ruser_ptr = new double[1];
        n1_l1_n = 1;
        nnmax = n;
        if( ( x.Length != 0 || m != 1 ) ) {
          if( x.GetLength( 0 ) < (nnmax) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( x.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( nnmax < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        xx = new double[m, nnmax];
        if( x.GetLength( 0 ) > 0 && x.GetLength( 1 ) > 0 ) {
          for( j = 0; j < nnmax; j++ )
            for( i = 0; i < m; i++ ) {
              xx[i, j] = x[j, i];
            }
        }
        // c is treated as m by m. The leading dimension passed to the native routine is m, and cc
        // is laid out column-major to match.
        l1_0 = m;
        if( m < 0 ) {
          throw new SelteRia( "Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
        }
        if( l1_0 < 0 ) {
          throw new SelteRia( "Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
        }
        cc = new double[m, l1_0];

        // Allocate memory for user callable functions
        psih = psih_g02hf_helper_delegate_method;
        psph = psph_g02hf_helper_delegate_method;

        // Pre-call tasks
        ifail = 1;

        // Native call
        if( IntPtr.Size == 4 ) {
          G02HFFT32(ref n1_l1_n, psi, psih, psp, psph, ref indw, ref indc, ref sigma, ref n, ref m, xx, ref nnmax, rs,
                    wgt, cc, ref l1_0, d, iuser_ptr, ruser_ptr, msg_buf, msg_buf_len, ref ifail);
        }
        else {
          G02HFFT64(ref n1_l1_n, psi, psih, psp, psph, ref indw, ref indc, ref sigma, ref n, ref m, xx, ref nnmax, rs,
                    wgt, cc, ref l1_0, d, iuser_ptr, ruser_ptr, msg_buf, ref ifail, msg_buf_len);
        }


        // Post-call error reporting
        if( ifail != 0 ) {
          ErrorString = "";
          string functionName = "g02hf";
          asciiEncoding = new ASCIIEncoding();
          string msgString = asciiEncoding.GetString(msg_buf);
          MatchCollection mc = Regex.Matches(msgString, "[a-zA-Z0-9---.\\+]+");
          Int32 mcCount = mc.Count;
          if (ifail == -399) {
            ErrorString = String.Format(
              "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else {
            if( mcCount > 2 ) {
              string errID;
              errID = mc[1].Value;
              Int32 iErrID = Int32.Parse( errID );
              if( ( errID.CompareTo( "99991" ) == 0 && mcCount == 3 && ifail == 4 ) ) {
                ErrorString = String.Format(
                    "Correction factor = 0 (Huber type regression)." ); // 99991
              }
              else if( ( errID.CompareTo( "99992" ) == 0 && mcCount == 3 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "S1 matrix is singular or almost singular." ); // 99992
              }
              else if( ( errID.CompareTo( "99993" ) == 0 && mcCount == 3 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "X^TX matrix not positive definite." ); // 99993
              }
              else if( ( errID.CompareTo( "99994" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "On entry, sigma = {0}.\n Constraint: sigma >= 0.0.", // 99994
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99995" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, m = {0} and first dimension of array c = {1}.\n Constraint: first dimension of array c >= m.", // 99995
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99996" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and first dimension of array x = {1}.\n Constraint: first dimension of array x >= n.", // 99996
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99997" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and m = {1}.\n Constraint: n > m.", // 99997
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99998" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, m = {0}.\n Constraint: m >= 1.", // 99998
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99999" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0}.\n Constraint: n >= 2.", // 99999 
                    mc[3].Value );
              }
            }
          }
          PrintManager.Warning(
            "\n" +
            "  Message " + "\n" +
            ErrorString + "\n" +
            "    Call to    " + functionName + " returned with ifail = " + ifail + "\n" );
        }

        // Copy the results back
        if( ( c.Length != 0 || m != 1 ) ) {
          if( c.GetLength( 0 ) < (l1_0) ) {
            throw new SelteRia( "Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( c.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( l1_0 < 0 ) {
            throw new SelteRia( "Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        if( c.GetLength( 0 ) > 0 && c.GetLength( 1 ) > 0 ) {
          for( i = 0; i < (l1_0); i++ )
            for( j = 0; j < m; j++ ) {
              // Transposes the column-major result cc back into c, so c[i, j] receives element (i,
              // j) of the m by m matrix. Only the leading m by m block of c is written, even if c
              // is larger.
              c[i, j] = cc[j, i];
            }
        }
        for( i = 0; i <= n - 1; i++ ) {
          // The first n entries of the work array are returned in diag_d. This needs diag_d to
          // hold at least n elements; a shorter array raises IndexOutOfRangeException, which the
          // general handler turns into ifail = -9000.
          diag_d[i] = d[i];
        }
        for( i = 0; i <= n - 1; i++ ) {
          // Entries n through 2n - 1 of the work array are returned in diag_p, under the same
          // length rule as diag_d.
          diag_p[i] = d[i + n];
        }

      }
      catch( SelteRia e ) {
        ifail = e.ErrorNumber;
        string functionName = "g02hf";
        PrintManager.Warning(
          "\n" +
          "  Message : " + e.Message + "\n" +
          "   Call to   " + functionName + " returned with ifail " + ifail + "\n" );
      }
      catch( Exception e ) {
        ifail = -9000;
        string functionName = "g02hf";
        PrintManager.Warning( "" + "\n" + "  Message : " + e.Message + "\n" + "    Call to   " + functionName + " returned with ifail -9000, execution failed. " );
      }
    }

    /// <summary>
    /// g02hk - Robust estimation of the covariance matrix of a
    /// 
    /// multivariate sample<para></para>
    /// </summary>
    /// <param name="n">
    /// n, the number of observations.
    /// <para>
    /// <b>Constraint</b>:<c>n &gt;= 2</c> and <c>n &gt;= m</c>.</para>
    /// </param>
    /// <param name="m">
    /// m, the number of variables for each observation.
    /// <para>
    /// <b>Constraint</b>:<c>m &gt;= 1</c>.</para>
    /// </param>
    /// <param name="x">
    /// The data; <c>x[i - 1, j - 1]</c> is the jth element of the ith observation, for <c>i = 1..n</c> and <c>j = 1..m</c>.
    /// <para>
    /// <b>Dimension</b>:<c>x[n, m]</c></para>
    /// </param>
    /// <param name="eps">
    /// The parameter eps.
    /// <para>
    /// <b>Constraint</b>:<c>0 &lt;= eps &lt; 1.0</c>.</para>
    /// </param>
    /// <param name="cov">
    /// The estimated covariances.
    /// </param>
    /// <param name="theta">
    /// Contains the weighted mean of the data.
    /// <para>
    /// <b>Dimension</b>:<c>theta[m]</c></para>
    /// </param>
    /// <param name="maxit">
    /// The maximum number of iterations.
    /// <para>
    /// <b>Constraint</b>:<c>maxit &gt; 0</c>.</para>
    /// </param>
    /// <param name="nitmon">
    /// If nonzero, details of the iterations are printed. If zero, no iteration details are printed.
    /// </param>
    /// <param name="tol">
    /// The tolerance of the iterations.
    /// <para>
    /// <b>Constraint</b>:<c>tol &gt; 0.0</c>.</para>
    /// </param>
    /// <param name="nit">
    /// The number of iterations performed.
    /// </param>
    /// <param name="ifail">
    /// On exit, ifail = 0 unless the routine detects an error or a warning has been flagged.
    /// </param>
    public static void g02hk(
      int n,
      int m,
      double[,] x, // (n, m)
      double eps,
      double[] cov,
      double[] theta,
      int maxit,
      int nitmon,
      double tol,
      out int nit,
      out int ifail) {
      nit = 0;
      ifail = 0;

      try {
        // Variable declarations
        byte[] msg_buf;
        int msg_buf_len;
        msg_buf_len = 200;
        int indc;
        int n1_l1_n;
        int nnmax;
        double[,] xx;
        int i, j;
        double[] d;
        string ErrorString = "";
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();

        // Linear initializations
        msg_buf = new byte[200];
        msg_buf_len = 200;
        indc = 6;
        n1_l1_n = 1;
        nnmax = n;
        if( ( x.Length != 0 || m != 1 ) ) {
          if( x.GetLength( 0 ) < (nnmax) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( x.GetLength( 1 ) < (m) ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
          }
          if( nnmax < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension );
          }
          if( m < 0 ) {
            throw new SelteRia( "Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
          }
        }
        xx = new double[m, nnmax];
        if( x.GetLength( 0 ) > 0 && x.GetLength( 1 ) > 0 ) {
          for( j = 0; j < nnmax; j++ )
            for( i = 0; i < m; i++ ) {
              xx[i, j] = x[j, i];
            }
        }

        // Allocate memory for dummy routine arguments
        if( n + m * ( m + 5 ) / 2 < 0 ) {
          throw new SelteRia( "The expression n + m*(m + 5) / 2 evaluates to a negative value", -8000 );
        }
        d = new double[n + m * ( m + 5 ) / 2];

        // Pre-call tasks
        ifail = 1;

        // Native call
        if( IntPtr.Size == 4 ) {
          G02HKFT32(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref m, xx,
                    ref nnmax, ref eps, cov, theta, ref maxit, ref nitmon, ref indc, ref tol, out nit, d,
                    msg_buf, msg_buf_len, ref ifail);
        }
        else {
          G02HKFT64(ref n1_l1_n, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref m, xx,
                    ref nnmax, ref eps, cov, theta, ref maxit, ref nitmon, ref indc, ref tol, out nit, d,
                    msg_buf, ref ifail, msg_buf_len);
        }


        // Post-call error reporting
        if( ifail != 0 ) {
          ErrorString = "";
          string functionName = "g02hk";
          asciiEncoding = new ASCIIEncoding();
          string msgString = asciiEncoding.GetString(msg_buf);
          MatchCollection mc = Regex.Matches(msgString, "[a-zA-Z0-9---.\\+]+");
          Int32 mcCount = mc.Count;
          if (ifail == -399) {
            ErrorString = String.Format(
              "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else {
            if( mcCount > 2 ) {
              string errID;
              errID = mc[1].Value;
              Int32 iErrID = Int32.Parse( errID );
              if( ( errID.CompareTo( "99990" ) == 0 && mcCount == 4 && ifail == 2 ) ) {
                ErrorString = String.Format(
                    "Column {0} of x has constant value.", // 99990
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99991" ) == 0 && mcCount == 3 && ifail == 4 ) ) {
                ErrorString = String.Format(
                    "Iterations have become unstable." ); // 99991
              }
              else if( ( errID.CompareTo( "99992" ) == 0 && mcCount == 3 && ifail == 3 ) ) {
                ErrorString = String.Format(
                    "Iterations have failed to converge." ); // 99992
              }
              else if( ( errID.CompareTo( "99993" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, maxit = {0}.\n Constraint: maxit > 0.", // 99993
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99994" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, tol = {0}.\n Constraint: tol > 0.0.", // 99994
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99995" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, eps < 0.0 or eps >= 1.0: eps = {0}.", // 99995
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99996" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", // 99996
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99997" ) == 0 && mcCount == 5 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0} and m = {1}.\n Constraint: n >= m.", // 99997
                    mc[3].Value,
                    mc[4].Value );
              }
              else if( ( errID.CompareTo( "99998" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, n = {0}.\n Constraint: n >= 2.", // 99998
                    mc[3].Value );
              }
              else if( ( errID.CompareTo( "99999" ) == 0 && mcCount == 4 && ifail == 1 ) ) {
                ErrorString = String.Format(
                    "On entry, m = {0}.\n Constraint: m >= 1.", // 99999 
                    mc[3].Value );
              }
            }
          }
          PrintManager.Warning(
            "\n" +
            "  Message " + "\n" +
            ErrorString + "\n" +
            "    Call to    " + functionName + " returned with ifail = " + ifail + "\n" );
        }

      }
      catch( SelteRia e ) {
        ifail = e.ErrorNumber;
        string functionName = "g02hk";
        PrintManager.Warning(
          "\n" +
          "  Message : " + e.Message + "\n" +
          "   Call to   " + functionName + " returned with ifail " + ifail + "\n" );
      }
      catch( Exception e ) {
        ifail = -9000;
        string functionName = "g02hk";
        PrintManager.Warning( "" + "\n" + "  Message : " + e.Message + "\n" + "    Call to   " + functionName + " returned with ifail -9000, execution failed. " );
      }
    }
  } // public partial class G02
} // namespace TalteRia
