using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
  /// <summary>
  /// H chapter helper methods
  /// </summary>
  public static partial class  H
  {
/// <summary>
/// Runs on the native thread for each Hessian product. It copies native memory into managed arrays,
/// calls the user's qphess, and copies only hx back.
/// </summary>
private static void  qphesh_h02cb_helper_delegate_method(H.H02CB_QPHESS qphess, ref int n, ref int jthcol, IntPtr h_transpose_ptr, ref int ldh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, IntPtr iwsav_ptr)
    {
      /* For the x_ptr of type double* 1D seqPin */
      double[] x_local = new double[n];
      /* For the hx_ptr of type double* 1D seqPin */
      double[] hx_local = new double[n];


      // The native matrix is column-major with leading dimension ldh. Element (i,j) is read from
      // offset j*ldh+i, so with ldh=3, (1,2) comes from offset 7.
      double[,] h_transpose_local = new double[ldh, n];
      /* For the h_transpose_ptr of type double* 2D */
      double[] array81twoTOone = new double[ldh*n];

      
      /* For the h_transpose_ptr of type double* 2D */
      Marshal.Copy(h_transpose_ptr, array81twoTOone, 0, ldh*n);
      // The whole ldh-by-n block is copied on every callback, so the cost grows with n squared per
      // product.
      for (int i=0; i< ldh;i++){
        for (int j=0; j< n;j++){
          h_transpose_local[i,j] = array81twoTOone[j*ldh+i];
        }
      }
      

      /* For the x_ptr of type double* 1D seqPin */
      Marshal.Copy(x_ptr, x_local, 0, n);
      /* For the hx_ptr of type double* 1D seqPin */
      Marshal.Copy(hx_ptr, hx_local, 0, n);
      /* For the iwsav_ptr of type int* 1D seqPin */

      H.h02cbOptions iwsav_obj = new H.h02cbOptions();
      // A new option set is built on every callback. Its constructor runs the native initialiser
      // and resets the shared static warning delegate. Exactly 610 ints are copied, which matches
      // liwsav.
      Marshal.Copy(iwsav_ptr, iwsav_obj.iwsav, 0, 610);
 


      /*  The call to the 2 specific delegate */

      qphess(n, jthcol, h_transpose_local, x_local, hx_local, iwsav_obj);



      /*  The post treat */

      /* For the hx_ptr of type double* 1D seqPin */
      Marshal.Copy(hx_local, 0, hx_ptr, n);

      

     }

/// <summary>
/// Copies the four n-length arrays in for the user's monitor. Only bstval, halt and count are
/// written back, so changes to the arrays do not reach the solver.
/// </summary>
private static void  monith_h02cb_helper_delegate_method(H.H02CB_MONIT monit, ref int intfnd, ref int nodes, ref int depth, ref double obj, IntPtr x_ptr, ref double bstval, IntPtr bstsol_ptr, IntPtr bl_ptr, IntPtr bu_ptr, ref int n, ref int halt_boolean_int, ref int count, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      /* For the x_ptr of type double* 1D pin */
      double[] x_local = new double[n];
      /* For the bstsol_ptr of type double* 1D pin */
      double[] bstsol_local = new double[n];
      /* For the bl_ptr of type double* 1D pin */
      double[] bl_local = new double[n];
      /* For the bu_ptr of type double* 1D pin */
      double[] bu_local = new double[n];



      /*  The pre treat for x_ptr, bstsol_ptr, bl_ptr, bu_ptr */
      Marshal.Copy(x_ptr, x_local, 0, n);
      Marshal.Copy(bstsol_ptr, bstsol_local, 0, n);
      Marshal.Copy(bl_ptr, bl_local, 0, n);
      Marshal.Copy(bu_ptr, bu_local, 0, n);
      // The native side uses an int for halt, where zero means false. A true result is written
      // back as 1.
      bool halt = ( halt_boolean_int == 0 ? false : true);

      /*  The call to the 3 specific delegate */

      monit(intfnd, nodes, depth, obj, x_local, ref bstval, bstsol_local, bl_local, bu_local, n, ref halt, ref count);

      halt_boolean_int = halt ? 1 : 0;
      }

    /// <summary>
    /// Default H02CB_MONIT; does nothing.
    /// </summary>
    public static void h02cbu(int intfnd, int nodes, int depth, double obj, double[] x, ref double bstval, double[] bstsol, double[] bl, double[] bu, int n, ref bool halt, ref int count)
    {
    }

    /// <summary>
    /// Default H02CB_QPHESS, forwarding the Hessian product to the native E04NFU routine.
    /// </summary>
    public static void h02cbv(int n, int jthcol, double[,] h, double[] x, double[] hx, H.h02cbOptions options)
    {
      try
      {
        int[] iuser = new int[1];
        double[] ruser = new double[1];

        int ldh = 0;
        // iwsav[43] decides the leading dimension used here: n when it is above 3, otherwise 1, in
        // which case only the first row of h is read.
        if (options.iwsav[43] > 3) {
          ldh = n;
        }
        else {
          ldh = 1;
        }
        // The second dimension is at least 1, so an n of 0 still needs one column.
        int h_size2 = Math.Max(n, 1);

        if (h.Length != 0 || h_size2 != 1)
        {
          if (h.GetLength(0) < ldh) {
            throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
          }
          if (h.GetLength(1) < h_size2) {
            throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
          }
          if (ldh < 0) {
            throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension) ;
          }
          if (h_size2 < 0) {
            throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension) ;
          }
        }

        // A transposed copy gives column-major layout, as in the solver wrappers.
        double[,] h_local = new double[h_size2, ldh];
        for (int i = 0; i < ldh; i++) {
          for (int j = 0; j < h_size2; j++) {
            h_local[j,i] = h[i,j];
          }
        }

        if (IntPtr.Size == 4)
        {
          E04.E04NFUT32(ref n, ref jthcol, h_local, ref ldh, x, hx, iuser, ruser, options.iwsav);
        }
        else
        {
          E04.E04NFUT64(ref n, ref jthcol, h_local, ref ldh, x, hx, iuser, ruser, options.iwsav);
        }
      }
      catch (SelteRia nagex)
      {
        string errorMethodName = "e04nfu";
        PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + errorMethodName + " returned with an error");
      }
      catch (Exception ex)
      {
        string errorMethodName = "e04nfu";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + errorMethodName + " returned with an error");
      }
    }

  }
} // More namespace
