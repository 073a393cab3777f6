using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace TalteRia
{
  /// <summary>
  /// Contains all the NAG routines from chapter E04.
  /// </summary>
  public static partial class E04
  {
    /// <summary>
    /// Every array argument is marshalled as a flat block in column-major order, so the 2-D fjac is
    /// passed in transposed. The callbacks are passed as delegates, so they must stay reachable for
    /// as long as the native call runs.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "E04YBFT", ExactSpelling=true, BestFitMapping=false, ThrowOnUnmappableChar = true)]
    private static extern void E04YBFT(ref int sorder, ref int m, ref int n, E04.E04YB_LSQFUN lsqfun, E04.E04YB_LSQFNH lsqfnh, E04.E04YB_LSQHES lsqhes, E04.E04YB_LSQHSH lsqhsh, [In] double[] x, [Out] double[] fvec, [Out] double[,] fjac, ref int ldfjac, [Out] double[] b, ref int lb, [In, Out] int[] iw, ref int liw, [In, Out] double[] w, ref int lw, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

    /// <summary>
    /// e04yb determines the least squares solution to a system of nonlinear equations in <c>n</c> variables,
    /// <c> x<sub>1</sub>, x<sub>2</sub>, &hellip;, x<sub>n</sub> </c>, where the user either provides a
    /// subroutine for calculating <c> f<sub>i</sub> (x) </c> and
    /// the <c> m &times; n </c> Jacobian matrix of first derivatives or chooses not to supply the first
    /// derivatives.
    /// </summary>
    /// 
    /// <param name="m">
    /// The number of residuals, or equations, in the system to be solved.
    /// <br></br>
    /// <b>Constraint:</b>
    /// <c>m</c> &gt;= <c>n</c>.
    /// </param>
    /// <param name="n">
    /// The number of variables.
    /// <br></br>
    /// <b>Constraint:</b>
    /// <c>n</c> &gt;= 1.
    /// </param>
    /// <param name="lsqfun">
    /// <c>lsqfun</c> must calculate the vector <c> f(x) </c> of <c>m</c> residuals <c> f<sub>i</sub>( x ) </c>
    /// for a given point <c>x</c> and, if <c>iflag = 2</c>, its Jacobian matrix of first derivatives <c> J(x) </c>.
    /// <br></br>
    /// <c> lsqfun </c> may be a delegate pointing to a static method, an instance method, or the name of the
    /// routine used as lsqfun method, which can be static or instance.
    /// <br></br>
    /// <b>Specification:</b>
    /// <code>
    /// void lsqfun(ref int iflag, int m, int n, double[] xc, double[] fvec, double[,] fjac);
    /// </code>
    /// <dl>
    /// <dt><b>iflag</b></dt>
    /// <dd>Indicates the reason for the call to <c>lsqfun</c>. 
    /// 
    /// <b>if (iflag == 1)</b>
    /// <br></br>
    /// only <c>F</c> need be set.
    /// <br></br>
    /// <b>if (iflag == 2)</b>
    /// <br></br>
    /// both <c>F</c> and <c>J</c> need to be set.
    /// <br></br>
    /// Set <c>iflag &lt; 0</c> to terminate execution.
    /// </dd>
    /// <dt><b>m</b></dt>
    /// <dd>The number of residuals <c>m</c>.</dd>
    /// <dt><b>n</b></dt>
    /// <dd>The number of variables <c>n</c>.</dd>
    /// <dt><b>xc</b></dt>
    /// <dd>The point <c>x</c> at which the values of <c>f<sub>i</sub> ( x )</c> and / or
    /// <c>J<sub>ij</sub> ( x ) </c> are required.</dd>
    /// </dl>
    /// </param>
    /// <param name="lsqhes">
    /// If you choose to provide second derivatives (<c>Hx = 2</c> or <c>Hx = 3</c>), <c>lsqhes</c> must
    /// return the elements of each row of the second derivative matrix of <c> f<sub>i</sub> ( x ) </c> for the
    /// point <c>x</c>.
    /// <br></br>
    /// If you do not supply second derivatives and <c> Hx </c> <c> = 1 </c>, you should use the routine
    /// e04ya as <c> lsqhes </c>.
    /// <br></br>
    /// <c> lsqhes </c> may be a delegate pointing to a static method, an instance method, or the name of the
    /// routine used as lsqhes method, which can be static or instance.
    /// <br></br>
    /// <b>Specification:</b>
    /// <code>
    /// void lsqhes(ref int iflag, int m, int n, double[] fvec, double[] xc, double[] b);
    /// </code>
    /// <dl>
    /// <dt><b>iflag</b></dt>
    /// <dd>Indicates the component of <c> f<sub>i</sub> ( x ) </c>
    /// whose second derivatives are required. <c>b[0]</c> to <c>b[n &times; ( n + 1 )/2 - 1]</c>
    /// should contain the upper triangular part of that component's symmetric second derivative
    /// matrix. (See b, below.) The upper triangle must be stored by rows and Set <c>iflag &lt; 0</c> to
    /// terminate execution.</dd>
    /// <dt><b>m</b></dt>
    /// <dd>The total number of residuals.</dd>
    /// <dt><b>n</b></dt>
    /// <dd>The number of variables <c>n</c>.</dd>
    /// <dt><b>fvec</b></dt>
    /// <dd><c> fvec[i - 1] </c>, <c>i = 1,2,&hellip;,m</c>, contains <c> f<sub>i</sub></c>, the <c>i</c>th component of the
    /// vector function <c> f</c>, evaluated at the current point <c>x</c>.</dd>
    /// <dt><b>xc</b></dt>
    /// <dd>The point <c>x</c> at which the second derivatives are required.</dd>
    /// <dt><b>b</b></dt>
    /// <dd>If <c> Hx = 2 </c>, <c>b</c> should be set so that <c> b[(j - 1) + (k - 2) &times; k/2]</c> contains
    ///	    the <c>j</c>, <c>k</c>th second order partial derivative, where <c> j = 1,2,&hellip;, k </c> and <c> k =
    /// 1,2,&hellip;, n </c>, i.e. <c>b[0]</c> should contain the second order partial derivative with
    /// respect to <c> x<sub>1</sub> </c> twice and <c>b[( n &times; ( n + 1 )/2) - 1]</c> should contain the
    /// second order partial derivative with respect to <c> x<sub>n</sub> </c> twice.
    /// </dd>
    /// </dl>
    /// </param>
    /// 
    /// <param name="x">
    /// <c>x[i - 1]</c> must be set to an initial estimate of the solution <c>x<sub>i</sub></c> for
    /// <c>i = 1, 2, &hellip;, n</c>.
    /// </param>
    /// 
    /// <param name="fvec">
    /// On exit, <c>fvec[i - 1]</c> contains the residual <c> f<sub>i</sub> ( x ) </c> for <c> i = 1,2,&hellip;,m </c>,
    /// at the final point <c>x</c>.
    /// </param>
    /// 
    /// <param name="fjac">
    /// On exit, <c>fjac[i - 1,j - 1]</c> contains the value of
    /// <c> J<sub>ij</sub> ( x ) = &part;( f<sub>i</sub> ( x ) )/( &part;x<sub>j</sub> )</c>
    /// at the final point <c>x</c>, for <c> i = 1,2,&hellip;,m </c> and <c> j = 1,2,&hellip;,n </c>,
    /// with <c> J<sub>ij</sub>( x )</c> given as zero for all relevant <c> i </c> and <c> j </c>
    /// when <c> Hx = 1 </c>.
    /// </param>
    /// 
    /// <param name="b">
    /// On entry, <c>b[0]</c> to <c>b[n &times; ( n + 1 )/2 - 1]</c> must be set to zero.
    /// <br></br>
    /// On exit, <c>b[(j - 1) + (k - 2) &times; k/2]</c> contains the approximation to
    /// <c> G<sub>jk</sub> ( x<sup>*</sup> ) = &sum; ( f<sub>i</sub> ( x<sup>*</sup> ) &times;
    /// &part;<sup>2</sup>f<sub>i</sub>( x<sup>*</sup> )/( &part;x<sub>j</sub> &part;x<sub>k</sub> ) )mEQ</c>,
    /// where <c> j = 1,2,&hellip;,k </c> and <c> k = 1,2,&hellip;,n </c>, at the point
    /// <c> x<sup>*</sup></c> returned by e04yb, i.e., <c>y[0]</c> contains the approximation to
    /// <c> G<sub>jk</sub> ( x<sup>*</sup>)</c> for <c> j = 1,2,&hellip;,k </c> and <c> k = 1,2,&hellip;, n </c>,
    /// where <c>y</c> is an extrapolation table of length <c> n( n + 1 )/2 </c> or <c>0</c> if <c> n = 1 </c>.
    /// </param>
    /// 
    /// <param name="ifail">
    /// <b>Wrapper Specific:</b> (<c>int</c>)
    /// <br></br>
    /// <c>= 0</c> unless the method detects an error.
    /// </param>
    public static void e04yb(int m, int n, E04.E04YB_LSQFUN lsqfun, E04.E04YB_LSQHES lsqhes, double[] x, double[] fvec, double[,] fjac, double[] b, out int ifail)
    {
      // ifail is set first so it is already defined if an exception is thrown before the native
      // call. Both catch blocks overwrite it.
      ifail = 0;
      // The native routine writes its error text into this fixed 200-byte buffer. errbuf_len must
      // equal its length.
      byte[] errbuf = new byte[200];
      long errbuf_len = 200;
      // These one-element user arrays only fill the native signature. The managed callbacks never
      // pass them on to lsqfun or lsqhes.
      int[] iuser = new int[1];
      double[] ruser = new double[1];

      try {
        int sorder = 1;
        // The length of b is passed as lb, so the native side sees whatever size the caller
        // allocated, which should be at least n*(n+1)/2. For example, n = 3 needs 6 entries.
        int lb = b.GetLength(0);

        // The leading dimension of the Jacobian is fixed at m, so the native side always sees a
        // tight m-row layout, whatever shape the caller's fjac has.
        int ldfjac = m;
        if (n < 0)
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ",
            SelteRia.SelteRiaType.InvalidDimension_StandardType);
        if (ldfjac < 0)
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ",
            SelteRia.SelteRiaType.InvalidDimension_StandardType);
        // Allocated as [n, m] so that its row-major memory matches the column-major m-by-n layout
        // the native side expects. Element (i, j) of the Jacobian sits at fjac_t[j, i].
        double[,] fjac_t = new double[n, ldfjac];
        // The helper delegates are created here and live until the method returns. That covers the
        // whole native call, during which the runtime must not collect them.
        E04.E04YB_LSQFNH lsqfnh = new E04.E04YB_LSQFNH(lsqfnh_e04yb_helper_delegate_method);
        E04.E04YB_LSQHSH lsqhsh = new E04.E04YB_LSQHSH(lsqhsh_e04yb_helper_delegate_method);
        int liw = 0;
        // One integer of workspace is enough here. The native check only requires liw >= 1.
        liw = 1;
        int[] iw = new int[liw];

        int lw = 0;
        // The workspace size depends on n. For n > 1 with m = 5 and n = 3: 15 + 5 + 15 + 3 = 38.
        // For n = 1 with m = 5: 6 + 10 = 16. For n <= 0, lw stays 0 and the native argument check
        // reports the error.
        if (n > 1)
        {
          lw = 5 * n + m + m * n + n * (n - 1) / 2;
        }
        else if (n == 1)
        {
          lw = 6 + 2 * m;
        }
        double[] w = new double[lw];

        // Set to 1 on entry so the native routine reports errors through ifail rather than
        // stopping the process.
        ifail=1;
        E04YBFT(ref sorder, ref m, ref n, lsqfun, lsqfnh, lsqhes, lsqhsh, x, fvec, fjac_t, ref ldfjac, b, ref lb, iw, ref liw, w, ref lw, iuser, ruser, errbuf, ref ifail, errbuf_len);
        if (ifail != 0) {
          string message = "";
          string routine_name = "e04yb";
          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
          // The buffer holds fixed-format text. The patterns below pick tokens from it by
          // position, so the word split must match the native layout.
          string s = enc.GetString(errbuf);
          // Splits the error text into runs of letters, digits, '.', '+' and '-'. Token 1 is the
          // error code and tokens 3 and up are the reported values, which is why the match count
          // is checked for each case.
          MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
          int num_matches = matches.Count;
          // -399 is reported as a missing licence key, whatever the buffer contains.
          if (ifail == -399) {
            message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n", new object[]{});
          } else if (num_matches > 2) {
            string typ_str = matches[1].Value;
            // Throws if token 1 is not an integer. The catch-all handler then turns that into
            // ifail = -9000 and drops the native ifail.
            int typ = int.Parse(typ_str);
            // Each branch needs the code, the exact token count and ifail to all match. Any other
            // combination leaves the message empty, but the warning is still printed.
            if ( typ_str == "1" && num_matches == 5 && ifail == 1 ) {
              message = string.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.", matches[3].Value, matches[4].Value);
            } else if ( typ_str == "2" && num_matches == 4 && ifail == 1 ) {
              message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
            } else if ( typ_str == "3" && num_matches == 5 && ifail == 1 ) {
              message = string.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.", matches[3].Value, matches[4].Value);
            } else if ( typ_str == "4" && num_matches == 5 && ifail == 1 ) {
              message = string.Format("On entry, first dimension of array b = {0} and\n( n + 1)* n / 2 = {1}.\n Constraint: first dimension of array b >= ( n + 1)* n / 2.", matches[3].Value, matches[4].Value);
            } else if ( typ_str == "5" && num_matches == 5 && ifail == 1 ) {
              message = string.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 6 + 2* m; that is, {1}.", matches[3].Value, matches[4].Value);
            } else if ( typ_str == "6" && num_matches == 5 && ifail == 1 ) {
              message = string.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 5* n + m + m* n + ( n - 1)* n / 2;\nthat is, {1}.", matches[3].Value, matches[4].Value);
            } else if ( typ_str == "7" && num_matches == 4 && ifail == 1 ) {
              message = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", matches[3].Value);
            } else if ( typ_str == "1" && num_matches == 3 && ifail == 2 ) {
              message = string.Format("It is very likely that you have made an error in setting up b in lsqhes.", new object[]{});
            }
          }
          // A nonzero ifail is only reported, never thrown. Execution continues, so fvec, b and
          // fjac are still copied back to the caller.
          PrintManager.Warning(string.Concat("\n  Message \n", message, "\n    Call to    ", routine_name, " returned with ifail = ", ifail, "\n"));
        }
        // Checks the caller's fjac against m by n. The only case skipped is an empty array with n
        // = 1.
        if (fjac.Length != 0 || n != 1) {
          // A caller fjac smaller than m by n is rejected here, after the native call has already
          // run and updated x, fvec and b.
          if (fjac.GetLength(0) < ldfjac) {
            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ",
              SelteRia.SelteRiaType.InvalidDimension_StandardType);
          }
          if (fjac.GetLength(1) < n) {
            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ",
              SelteRia.SelteRiaType.InvalidDimension_StandardType);
          }
          if (ldfjac < 0) {
            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ",
              SelteRia.SelteRiaType.InvalidDimension_StandardType);
          }
          if (n < 0) {
            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ",
              SelteRia.SelteRiaType.InvalidDimension_StandardType);
          }
        }
        // Copies the transposed native result back into the caller's row-major layout. Only the
        // leading m-by-n block is written, and any extra rows or columns keep their old values.
        if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0) {
          for (int ia_idx = 0; ia_idx < ldfjac; ia_idx++) {
            for (int ja_idx = 0; ja_idx < n; ja_idx++) {
              fjac[ia_idx,ja_idx] = fjac_t[ja_idx,ia_idx];
            }
          }
        }
      }
      catch (SelteRia e) {
        // A SelteRia carries its own error number, which replaces whatever the native call
        // returned.
        ifail = e.ErrorNumber;
        string routine_name = "e04yb";
        PrintManager.Warning(string.Concat("\n  Message : ", e.Message, "\n   Call to   ", routine_name, " returned with ifail ", ifail, "\n"));
      }
      catch (Exception e) {
        // Any other exception, such as a failed parse of the error text, is reported as -9000.
        ifail = -9000;
        string routine_name = "e04yb";
        PrintManager.Warning(string.Concat("\n  Message : ", e.Message, "\n    Call to   ", routine_name ," returned with ifail -9000, execution failed. "));
      }
    }

    /// <summary>
    /// The native side calls this in place of lsqfun. It copies the raw buffers into managed
    /// arrays, calls the caller's function, and writes the results back.
    /// </summary>
    private static void lsqfnh_e04yb_helper_delegate_method(
        E04.E04YB_LSQFUN lsqfun,
        ref int iflag,
        ref int m,
        ref int n,
        IntPtr xc_ptr,
        IntPtr fvec_ptr,
        IntPtr fjac_transpose_ptr,
        ref int ldfjac,
        IntPtr iw_ptr,
        ref int liw,
        IntPtr w_ptr,
        ref int lw,
        IntPtr iuser_ptr,
        IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] fvec = new double[m];
      // The Jacobian reaches this method column-major with leading dimension ldfjac. This array
      // gives lsqfun the usual [row, column] indexing.
      double[,] fjac = new double[ldfjac, n];
      double[] fjac_transpose = new double[ldfjac * n];

      // xc is copied in but never copied back, so any changes lsqfun makes to xc do not reach the
      // solver.
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(fvec_ptr, fvec, 0, m);
      Marshal.Copy(fjac_transpose_ptr, fjac_transpose, 0, ldfjac * n);

      for (int j_idx = 0; j_idx < ldfjac; j_idx++)
      {
        for (int i_idx = 0; i_idx < n; i_idx++)
        {
          // Column-major index. With ldfjac = 4, element [2, 1] comes from position 1*4 + 2 = 6.
          fjac[j_idx, i_idx] = fjac_transpose[i_idx * ldfjac + j_idx];
        }
      }

      // iflag is passed by reference. A negative value set by lsqfun goes back to the native side
      // and stops the solve.
      lsqfun(ref iflag, m, n, xc, fvec, fjac);

      for (int j_idx = 0; j_idx < ldfjac; j_idx++)
      {
        for (int i_idx = 0; i_idx < n; i_idx++)
        {
          // The inverse of the earlier mapping, so entries that lsqfun leaves untouched go back
          // unchanged.
          fjac_transpose[i_idx * ldfjac + j_idx] = fjac[j_idx, i_idx];
        }
      }
      // Only fvec and the Jacobian are written back to native memory.
      Marshal.Copy(fvec, 0, fvec_ptr, m);
      Marshal.Copy(fjac_transpose, 0, fjac_transpose_ptr, ldfjac * n);
    }

    /// <summary>
    /// The native side calls this in place of lsqhes. Only b is copied back, all lb entries, so
    /// lsqhes must leave any slots it doesn't use as they were.
    /// </summary>
    private static void lsqhsh_e04yb_helper_delegate_method(
        E04.E04YB_LSQHES lsqhes,
        ref int iflag,
        ref int m,
        ref int n,
        IntPtr fvec_ptr,
        IntPtr xc_ptr,
        IntPtr b_ptr,
        ref int lb,
        IntPtr iw_ptr,
        ref int liw,
        IntPtr w_ptr,
        ref int lw,
        IntPtr iuser_ptr,
        IntPtr ruser_ptr)
    {
      double[] fvec = new double[m];
      double[] xc = new double[n];
      double[] b = new double[lb];

      Marshal.Copy(fvec_ptr, fvec, 0, m);
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(b_ptr, b, 0, lb);
      // lsqhes fills the packed upper triangle by rows. A negative iflag ends the solve.
      lsqhes(ref iflag, m, n, fvec, xc, b);
      Marshal.Copy(b, 0, b_ptr, lb);
    }

  }
}
