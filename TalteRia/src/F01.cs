/*
 * Wraps native matrix routines, each with a 32-bit and a 64-bit entry point, behind static methods
 * that take .NET arrays and report status through an out integer. A public method reduces each
 * option string to one upper-case byte, checks array sizes, and usually copies a two-dimensional
 * array transposed into a scratch array before calling the entry point chosen by IntPtr.Size.
 * Afterwards a nonzero status becomes a PrintManager warning, with text parsed from the native
 * error buffer where one exists, and results are transposed back into the caller's array. f01ef
 * and f01ff instead pass the caller's matrix as is, together with a user delegate and a private
 * helper that turns raw vector pointers into managed arrays. Exceptions raised inside each
 * method's try block are caught and turned into status codes.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
  /// <summary>
  /// Has no fields, so methods share no state between calls. Each call allocates its own error
  /// buffer, option bytes and scratch arrays.
  /// </summary>
  public static class F01
  {
    /// <summary>
    /// In the 32-bit declarations, each byte-array option is followed at once by its Int32 length,
    /// and errbuf_len comes right after errbuf. The 64-bit declaration below moves these lengths to
    /// the end as Int64 values, so the two lists have to change together.
    /// </summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01EDFT")]
    private static extern void F01EDFT32(ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In,Out]Double[,] a, ref Int32 lda, byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
    /// <summary>
    /// Same export as the line above, reached from a 64-bit process. f01ed chooses between the two
    /// by IntPtr.Size, so they have to agree on every argument apart from where the lengths go.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01EDFT")]
    private static extern void F01EDFT64(ref Int32 sorder, byte[] uplo, ref Int32 n, [In,Out]Double[,] a, ref Int32 lda, byte[] errbuf, ref Int32 ifail, Int64 uplo_len, Int64 errbuf_len);
    /// <summary>
    /// Shape of the caller's callback for f01ef. The helper hands it iflag by reference, the count
    /// n, an input vector x and an output vector fx, both already sized to n. Only fx is written
    /// back to native memory afterwards.
    /// </summary>
    public delegate void F01EF_F(ref Int32 iflag, Int32 n, Double[] x, Double[] fx);
    /// <summary>
    /// Receives the caller's delegate f together with fh, the marshalling helper, plus one-element
    /// iuser and ruser arrays. iflag is an out value that the native side fills.
    /// </summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01EFFT")]
    private static extern void F01EFFT32(ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In,Out]Double[,] a, ref Int32 lda, F01EF_F f, F01EF_FH fh, [In,Out] Int32[] iuser, [In,Out] Double[] ruser, out Int32 iflag, byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
    /// <summary>
    /// The uplo and errbuf lengths come last, as Int64, in that order.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01EFFT")]
    private static extern void F01EFFT64(ref Int32 sorder, byte[] uplo, ref Int32 n, [In,Out]Double[,] a, ref Int32 lda, F01EF_F f, F01EF_FH fh, [In,Out] Int32[] iuser, [In,Out] Double[] ruser, out Int32 iflag, byte[] errbuf, ref Int32 ifail, Int64 uplo_len, Int64 errbuf_len);
    /// <summary>
    /// Trampoline signature the native code calls back through. It gets the user delegate again
    /// with raw pointers for x, fx and the user arrays, and fh_f01ef_helper_delegate_method turns
    /// these into the managed F01EF_F call.
    /// </summary>
    private delegate void F01EF_FH(F01EF_F f, ref Int32 iflag, ref Int32 n, IntPtr x_ptr, IntPtr fx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);

    /// <summary>F01FC to compute the matrix exponential, exp(A) of a complex matrix A</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01FCFT")]
    private static extern void F01FCFT32(ref Int32 sorder, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
    /// <summary>
    /// Takes no option string, so errbuf's length is the only Int64 value at the end of the list.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01FCFT")]
    private static extern void F01FCFT64(ref Int32 sorder, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
    /// <summary>
    /// Laid out like F01EDFT but with a Complex matrix. f01fd passes a transposed copy of the
    /// caller's array here, not the array itself.
    /// </summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01FDFT")]
    private static extern void F01FDFT32(ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
    /// <summary>
    /// 64-bit counterpart, with uplo_len and errbuf_len moved to the end as Int64.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01FDFT")]
    private static extern void F01FDFT64(ref Int32 sorder, byte[] uplo, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, byte[] errbuf, ref Int32 ifail, Int64 uplo_len, Int64 errbuf_len);
    /// <summary>
    /// Callback for f01ff, the same shape as F01EF_F. x and fx stay Double arrays even though the
    /// matrix passed with it is Complex.
    /// </summary>
    public delegate void F01FF_F(ref Int32 iflag, Int32 n, Double[] x, Double[] fx);
    /// <summary>
    /// Like F01EFFT32 but with a Complex matrix. The wrapper still supplies the helper delegate and
    /// the one-element user arrays.
    /// </summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01FFFT")]
    private static extern void F01FFFT32(ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, F01FF_F f, F01FF_FH fh, [In,Out] Int32[] iuser, [In,Out] Double[] ruser, out Int32 iflag, byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
    /// <summary>
    /// 64-bit form, with the two string lengths at the end of the list.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01FFFT")]
    private static extern void F01FFFT64(ref Int32 sorder, byte[] uplo, ref Int32 n, [In,Out]Complex[,] a, ref Int32 lda, F01FF_F f, F01FF_FH fh, [In,Out] Int32[] iuser, [In,Out] Double[] ruser, out Int32 iflag, byte[] errbuf, ref Int32 ifail, Int64 uplo_len, Int64 errbuf_len);
    /// <summary>
    /// Trampoline type for f01ff. fh_f01ff_helper_delegate_method matches it and forwards to the
    /// caller's F01FF_F.
    /// </summary>
    private delegate void F01FF_FH(F01FF_F f, ref Int32 iflag, ref Int32 n, IntPtr x_ptr, IntPtr fx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);

    /// <summary>F01VA to convert a real triangular full storage format matrix to packed triangular stored format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VAFT")]
    private static extern void F01VAFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[,] a, ref Int32 lda, [Out] Double[] ap, out Int32 info);
    /// <summary>
    /// The first argument is the integer MelraFen.getIntValFromBool gives for true. There is no
    /// error buffer, so info is the only status that comes back.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VAFT")]
    private static extern void F01VAFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, ref Int32 n, [In]Double[,] a, ref Int32 lda, [Out] Double[] ap, out Int32 info, Int64 uplo_len);
    /// <summary>F01VB to convert a complex triangular full storage format matrix to packed triangular stored format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VBFT")]
    private static extern void F01VBFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[,] a, ref Int32 lda, [Out] Complex[] ap, out Int32 info);
    /// <summary>
    /// Complex counterpart of F01VAFT64. ap is an [Out] one-dimensional Complex array that the
    /// wrapper passes as given.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VBFT")]
    private static extern void F01VBFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, ref Int32 n, [In]Complex[,] a, ref Int32 lda, [Out] Complex[] ap, out Int32 info, Int64 uplo_len);
    /// <summary>F01VC to convert a real (or symmetric positive definite, or unit triangular) packed triangular stored format matrix to full storage format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VCFT")]
    private static extern void F01VCFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[] ap, [Out] Double[,] a, ref Int32 lda, out Int32 info);
    /// <summary>
    /// Reverse direction: ap is read ([In]) and the full matrix is written ([Out]) into the scratch
    /// array f01vc provides.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VCFT")]
    private static extern void F01VCFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, ref Int32 n, [In]Double[] ap, [Out] Double[,] a, ref Int32 lda, out Int32 info, Int64 uplo_len);
    /// <summary>F01VD to convert a complex (or Hermitian positive definite, or unit triangular) packed triangular stored format matrix to full storage format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VDFT")]
    private static extern void F01VDFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[] ap, [Out] Complex[,] a, ref Int32 lda, out Int32 info);
    /// <summary>
    /// Complex form of F01VCFT64. f01vd later transposes the Complex scratch array into the
    /// caller's a.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VDFT")]
    private static extern void F01VDFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] uplo, ref Int32 n, [In]Complex[] ap, [Out] Complex[,] a, ref Int32 lda, out Int32 info, Int64 uplo_len);
    /// <summary>F01VE to convert a real (or symmetric positive definite, or unit triangular) full storage format matrix to (square full) rectangular full packed format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VEFT")]
    private static extern void F01VEFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[,] a, ref Int32 lda, [Out] Double[] arf, out Int32 info);
    /// <summary>
    /// transr comes before uplo. The 64-bit entry lists their lengths at the end in the same order,
    /// transr_len then uplo_len.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VEFT")]
    private static extern void F01VEFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Double[,] a, ref Int32 lda, [Out] Double[] arf, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VF to convert a complex (or Hermitian positive definite, or unit triangular) full storage format matrix to (square full) rectangular full packed format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VFFT")]
    private static extern void F01VFFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[,] a, ref Int32 lda, [Out] Complex[] arf, out Int32 info);
    /// <summary>
    /// Complex form of F01VEFT64, taking a transposed Complex scratch matrix and writing arf.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VFFT")]
    private static extern void F01VFFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Complex[,] a, ref Int32 lda, [Out] Complex[] arf, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VG to convert a real (or symmetric positive definite, or unit triangular) rectangular full packed format matrix to full storage format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VGFT")]
    private static extern void F01VGFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[] arf, [Out] Double[,] a, ref Int32 lda, out Int32 info);
    /// <summary>
    /// arf is read and the full matrix is written into the scratch array, which f01vg then
    /// transposes into a.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VGFT")]
    private static extern void F01VGFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Double[] arf, [Out] Double[,] a, ref Int32 lda, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VH to convert a complex (or Hermitian positive definite, or unit triangular) rectangular full packed format matrix to full storage format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VHFT")]
    private static extern void F01VHFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[] arf, [Out] Complex[,] a, ref Int32 lda, out Int32 info);
    /// <summary>
    /// Complex form of F01VGFT64, used by f01vh with the same scratch-then-transpose step.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VHFT")]
    private static extern void F01VHFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Complex[] arf, [Out] Complex[,] a, ref Int32 lda, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VJ to convert a real (or symmetric positive definite, or unit triangular) packed triangular stored format matrix to rectangular full packed format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VJFT")]
    private static extern void F01VJFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[] ap, [Out] Double[] arf, out Int32 info);
    /// <summary>
    /// Both arrays are one-dimensional, so no leading-dimension argument appears. ap is read and
    /// arf written.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VJFT")]
    private static extern void F01VJFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Double[] ap, [Out] Double[] arf, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VK to convert a complex (or Hermitian positive definite, or unit triangular) packed triangular stored format matrix to rectangular full packed format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VKFT")]
    private static extern void F01VKFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[] ap, [Out] Complex[] arf, out Int32 info);
    /// <summary>
    /// Complex form of F01VJFT64.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VKFT")]
    private static extern void F01VKFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Complex[] ap, [Out] Complex[] arf, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VL to convert a real (or symmetric positive definite, or unit triangular) rectangular full packed format matrix to packed triangular stored format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VLFT")]
    private static extern void F01VLFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Double[] arf, [Out] Double[] ap, out Int32 info);
    /// <summary>
    /// Reads arf and writes ap. Like the other one-dimensional conversions it takes no lda.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VLFT")]
    private static extern void F01VLFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Double[] arf, [Out] Double[] ap, out Int32 info, Int64 transr_len, Int64 uplo_len);
    /// <summary>F01VM to convert a complex (or Hermitian positive definite, or unit triangular) rectangular full packed format matrix to packed triangular stored format</summary>
    [DllImport("DTW3A02DA.dll",EntryPoint="F01VMFT")]
    private static extern void F01VMFT32(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, Int32 transr_len, byte[] uplo, Int32 uplo_len, ref Int32 n, [In]Complex[] arf, [Out] Complex[] ap, out Int32 info);
    /// <summary>
    /// Complex form of F01VLFT64, reading arf and writing ap.
    /// </summary>
    [DllImport("DTW6402DA.dll",EntryPoint="F01VMFT")]
    private static extern void F01VMFT64(ref Int32 call_vendor_boolean_int, ref Int32 sorder, byte[] transr, byte[] uplo, ref Int32 n, [In]Complex[] arf, [Out] Complex[] ap, out Int32 info, Int64 transr_len, Int64 uplo_len);

    #region helper_delegates
    /// <summary>
    /// Runs on each native callback. It copies n doubles from x_ptr and n from fx_ptr into new
    /// managed arrays, calls the user delegate, then writes back fx only. With n = 3, three doubles
    /// are read from each pointer and three are written to fx_ptr. Changes the delegate makes to x
    /// never reach native memory.
    /// </summary>
    private static void fh_f01ef_helper_delegate_method(F01EF_F f, ref Int32 iflag,
                                                         ref Int32 n,
                                                         IntPtr x_ptr,
                                                         IntPtr fx_ptr,
                                                         IntPtr iuser_ptr,
                                                         IntPtr ruser_ptr)
    {

      // Fresh arrays are made on every callback, so the delegate can keep no reference that stays
      // tied to native memory.
      Double[] x = new Double[n];
      Double[] fx = new Double[n];
      // Marshal.Copy reads exactly n elements starting at the pointer. A count of 0 copies nothing
      // and gives the delegate empty arrays.
      Marshal.Copy(x_ptr, x, 0, n);
      // fx is seeded from native memory too, so any entries the delegate leaves alone go back to
      // native code unchanged.
      Marshal.Copy(fx_ptr, fx, 0, n);
      // iflag is passed on by reference, so a value the delegate sets is the one the native
      // routine sees. f01ef has a -6 message reporting that f set it nonzero.
      f(ref iflag, n, x, fx);
      // This copy-back of fx is the only way the delegate's results reach the native routine.
      Marshal.Copy(fx, 0, fx_ptr, n);
    }
    /// <summary>
    /// Same copy-in, call, copy-fx-out sequence as the f01ef helper, used for f01ff. A separate
    /// method is needed because F01EF_F and F01FF_F are distinct delegate types, even though their
    /// signatures match.
    /// </summary>
    private static void fh_f01ff_helper_delegate_method(F01FF_F f, ref Int32 iflag,
                                                         ref Int32 n,
                                                         IntPtr x_ptr,
                                                         IntPtr fx_ptr,
                                                         IntPtr iuser_ptr,
                                                         IntPtr ruser_ptr)
    {

      // Sized from the n the native side passes by reference on each callback.
      Double[] x = new Double[n];
      Double[] fx = new Double[n];
      Marshal.Copy(x_ptr, x, 0, n);
      Marshal.Copy(fx_ptr, fx, 0, n);
      // The caller's F01FF_F sees plain Double arrays even though f01ff's matrix is Complex.
      f(ref iflag, n, x, fx);
      // Only fx returns to native memory, as in the f01ef helper.
      Marshal.Copy(fx, 0, fx_ptr, n);
    }
    #endregion helper_delegates

    /// <param name="uplo">Specifies whether the upper or lower triangle is used.</param>
    /// <param name="n">n, the order of the matrix.</param>
    /// <param name="a">Array size [n,n] n*n matrix .</param>
    /// <param name="ifail">0 on normal exit, otherwise an error indicator.</param>
    public static void f01ed(string uplo, Int32 n, Double[,] a, out Int32 ifail)
    {
      // Assigned before the try so the out parameter has a value on every path, including an
      // exception thrown by the very first statement.
      ifail = 0;
      try
      {
        // The native routine writes its failure text here. The 200 passed as errbuf_len has to
        // stay equal to the array's real length.
        byte[] errbuf = new byte[200];
        Int32 errbuf_len = 200;
        // Only the first character is sent, upper-cased, so "lower" becomes "L". An empty string
        // becomes a single space. A null uplo throws at .Length and ends in the generic catch with
        // ifail -9000.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          // ToUpper uses the current culture. For the ASCII letters expected here, the result is
          // the usual capital.
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code sent along with the transposed copy built below. f01ef and f01ff send 2 and
        // pass the caller's untransposed array instead.
        Int32 order = 1;
        byte[] byte_uplo_ = new byte[1];
        // MelraFen.GetByteArrayFromString produces the byte array handed to the native entry.
        // uplo_len tells the native side the option is one byte long.
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Never below 1. For n = 0, lda is 1 and the scratch array below is 0 by 1.
        Int32 lda = Math.Max(1, n);
        Int32 uplo_len = 1;
        // All four checks are skipped only when a is empty and n is 1. The copy loops then skip as
        // well, because of their own zero-dimension guard. Check order decides the text reported:
        // n = -1 gives lda 1, so an empty a fails the first test before n < 0 is looked at.
        if (a.Length != 0 || n != 1)
        {
          // a needs at least lda rows, because the copy loop below reads rows 0 to lda - 1.
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          // Reached only when a is large enough in both dimensions, for example a 2 by 2 a with n
          // = -1.
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Scratch copy laid out transposed. Element (i, j) of a goes to c_a[j, i], which in C#'s
        // row-major storage sits at offset j*lda + i, the column-major place for leading dimension
        // lda. With n = 2, a[0,1] lands in c_a[1,0] at offset 2, right after column 0.
        Double[,] c_a = new Double[n,lda];
        // If a has a zero-length dimension the scratch array stays all zeros. Together with the
        // skipped checks for n = 1, an empty a reaches the native call as a 1 by 1 zero matrix.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Rows beyond lda and columns beyond n in a larger a are not copied and never
              // change.
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // ifail is passed by reference, so the native routine receives 1 as its incoming value.
        // The method's status becomes whatever the routine writes back.
        ifail = 1;
        // IntPtr.Size is 4 only in a 32-bit process. Any other size selects the 64-bit
        // declaration.
        if (IntPtr.Size == 4)
        {
          F01EDFT32(ref order, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, errbuf, errbuf_len, ref ifail);
        }
        else
        {  
          // c_a goes with [In,Out] marshalling, so the native routine's changes to it come back
          // for the transposed copy-back below.
          F01EDFT64(ref order, auxbyte_uplo_, ref n, c_a, ref lda, errbuf, ref ifail, uplo_len, errbuf_len);
        }
        // A nonzero ifail does not end the method: after the warning, the scratch result is still
        // copied into a.
        if (ifail != 0)
        {
          string errstr = "";
          string nag_func = "f01ed";
          System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
          // Decoded as ASCII. Trailing zero bytes in the unused part of the buffer are outside the
          // token class below, so they add no matches.
          string resultString = asciiEncoding.GetString(errbuf);
          // Tokens are runs of letters, digits, '-', '.' and '+'; the "---" in the class is a
          // range from '-' to '-'. The second token is read as a message code, and messages that
          // carry values take them from the fourth and fifth tokens.
          MatchCollection matches = Regex.Matches(resultString, @"[a-zA-Z0-9---.\+]+");
          Int32 nrmatches = matches.Count;
          // -399 is tested before any parsing and gets a fixed licence-key text whatever the
          // buffer holds.
          if (ifail == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nrmatches > 2) {
            // The count > 2 guard ensures a second token exists. Int32.Parse throws if that token
            // is not an integer, and the generic catch then replaces ifail with -9000.
            string errtext_nagmk21_ = matches[1].Value;
            Int32 errgid_nagmk21_ = Int32.Parse(errtext_nagmk21_);
            // A branch needs the code text, the exact token count and the matching ifail all
            // together. If none fits, errstr stays empty and the warning still reports ifail. For
            // example, code 1014 with five tokens and ifail -4 prints tokens 3 and 4 as the first
            // dimension of a and n.
            if ( errtext_nagmk21_ == "1011" && nrmatches == 4 && ifail == -1 )
            {
              errstr = string.Format("On entry, uplo = '{0}'.\n Constraint: uplo = L , U.", matches[3].Value);
            }
            else
            if ( errtext_nagmk21_ == "1012" && nrmatches == 4 && ifail == -2 )
            {
              errstr = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
            }
            else
            if ( errtext_nagmk21_ == "1210" && nrmatches == 3 && ifail == -3 )
            {
              // Three tokens means code and status only, so this message takes no values from the
              // buffer.
              errstr = string.Format("An internal error occurred when computing the spectral factorization.\n Please contact NAG .");
            }
            else
            if ( errtext_nagmk21_ == "1014" && nrmatches == 5 && ifail == -4 )
            {
              errstr = string.Format("On entry, first dimension of array a = {0} and n = {1}.\n Constraint: first dimension of array a >= n.", matches[3].Value, matches[4].Value);
            }
            else
            if (  errtext_nagmk21_ == "1000" && nrmatches == 3 && ifail > 0 )
            {
              // ifail > 0 accepts any positive status, not one fixed value, provided the code is
              // 1000 and there are three tokens.
              errstr = string.Format("The computation of the spectral factorization failed to converge.");
            }
            else
            if ( errtext_nagmk21_ == "9999" && nrmatches == 3 && ifail == -999 )
            {
              // Codes 9999, 9998 and 9997 with ifail -999 all lead to this same text.
              errstr = string.Format("Dynamic memory allocation failed.");
            }
            else
            if ( errtext_nagmk21_ == "9998" && nrmatches == 3 && ifail == -999 )
            {
              errstr = string.Format("Dynamic memory allocation failed.");
            }
            else
            if (  errtext_nagmk21_ == "9997" && nrmatches == 3 && ifail == -999 )
            {
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Failures are reported through PrintManager.Warning, not an exception, so the caller
          // sees them only through ifail and whatever that logger does.
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          // The same text is logged whether or not errstr was filled, so an unknown status still
          // shows its number.
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with ifail = " + ifail + "\n");
        }
        // n and lda went to the native call by reference, so the checks run again before these
        // values bound the copy-back loops. A throw here replaces the native ifail with the
        // SelteRia error number.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Same zero-dimension guard as before the call, so an empty a is never written to.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Undoes the earlier transposition: c_a[j, i] goes back to a[i, j], leaving the
              // result in a in normal row and column order.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // The dimension error's own number replaces any ifail already set, including one the
        // native call returned.
        ifail = ex.ErrorNumber;
        string nag_func = "f01ed";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception ends as -9000 with its message logged. This includes a null
        // argument, a failed Int32.Parse, or a native library that cannot be loaded.
        ifail = -9000;
        string nag_func = "f01ed";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with ifail -9000, execution failed. ");
      }
    }


    /// <param name="uplo">Specifies whether the upper or lower triangle is used.</param>
    /// <param name="n">Order of the matrix A.</param>
    /// <param name="a">Array size [n,n] n*n matrix A.</param>
    /// <param name="f">User routine computing values of the function.</param>
    /// <param name="ifail">0 on normal exit, otherwise an error indicator.</param>
    public static void f01ef(string uplo, Int32 n, Double[,] a, F01EF_F f, out Int32 iflag, out Int32 ifail)
    {
      // Both outs are assigned before the try, so they have values even if the first statement
      // throws.
      iflag = 0;
      ifail = 0;
      try
      {
        // Same 200-byte buffer and length pairing as in f01ed.
        byte[] errbuf = new byte[200];
        Int32 errbuf_len = 200;
        // One-element arrays passed with the delegates. The helper gets their addresses back, but
        // the F01EF_F signature has no slot to forward them.
        int[] iuser = new int[1];
        Double[] ruser = new double[1];
        // Normalised as in f01ed: first character upper-cased, or a space when empty.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code 2 goes with passing a itself. No transposed copy is made, and lda below is
        // the column count, so each row of a is a contiguous run of lda elements in C# storage.
        Int32 sorder = 2;
        byte[] byte_uplo_ = new byte[1];
        // One-byte option buffer, paired with uplo_len = 1.
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Taken from a's second dimension, not from n: a 3 by 3 array gives 3 and a 0 by 0 array
        // gives 0. The wrapper checks no dimensions before the call.
        Int32 lda = a.GetLength(1);
        Int32 uplo_len = 1;
        // A new helper delegate is built for each call. The native routine calls it, and it calls
        // f with managed copies of the vectors.
        F01EF_FH fh = new F01EF_FH(fh_f01ef_helper_delegate_method);
        // Sent by reference as the routine's incoming value, as in f01ed.
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // a is marshalled [In,Out], so results the native routine writes come back in a without
          // any copy-back step.
          F01EFFT32(ref sorder, auxbyte_uplo_, uplo_len, ref n, a, ref lda, f, fh, iuser, ruser, out iflag, errbuf, errbuf_len, ref ifail);
        }
        else
        {   
          // Same call from a 64-bit process, with the two string lengths as trailing Int64 values.
          F01EFFT64(ref sorder, auxbyte_uplo_, ref n, a, ref lda, f, fh, iuser, ruser, out iflag, errbuf, ref ifail, uplo_len, errbuf_len);
        }
        // Only a nonzero status builds a message. iflag is returned through its out parameter
        // either way.
        if (ifail != 0)
        {
          string errstr = "";
          string nag_func = "f01ef";
          System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
          // ASCII decoding of the native message. Zero padding produces no tokens.
          string resultString = asciiEncoding.GetString(errbuf);
          // Same token pattern as f01ed. Here the second token is parsed but the branches below do
          // not compare it.
          MatchCollection matches = Regex.Matches(resultString, @"[a-zA-Z0-9---.\+]+");
          Int32 nrmatches = matches.Count;
          // Licence status first, as in every method here.
          if (ifail == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nrmatches > 2) {
            // Int32.Parse still runs on this token, so a non-numeric second token sends control to
            // the generic catch.
            string errtext_nagmk21_ = matches[1].Value;
            Int32 errgid_nagmk21_ = Int32.Parse(errtext_nagmk21_);
            // These branches pick by token count and ifail only, and the first that fits wins. A
            // positive ifail with three tokens therefore gets this text whatever its value.
            if ( nrmatches == 3 && ifail > 0 )
            {
              errstr = string.Format("The computation of the spectral factorization failed to converge.");
            }
            else
            if ( nrmatches == 4 && ifail == -2 )
            {
              // The fourth token is shown as the offending n.
              errstr = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -6 )
            {
              // Reports that the delegate left iflag nonzero. The caller also receives iflag
              // through the out parameter.
              errstr = string.Format("iflag was set to a nonzero value in f.");
            }
            else
            if ( nrmatches == 5 && ifail == -4 )
            {
              // Five tokens: the fourth is a's first dimension and the fifth is n.
              errstr = string.Format("On entry, first dimension of array a = {0} and n = {1}.\n Constraint: first dimension of array a >= n.", matches[3].Value, matches[4].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -3 )
            {
              // Fixed text with no values from the buffer.
              errstr = string.Format("An internal error occurred when computing the spectral factorization.\n Please contact NAG .");
            }
            else
            if ( nrmatches == 4 && ifail == -1 )
            {
              // Four tokens, the fourth echoing the rejected uplo character.
              errstr = string.Format("On entry, uplo = '{0}'.\n Constraint: uplo = L , U.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -999 )
            {
              // Only the three-token -999 case is recognised, where f01ed checks three code values
              // for the same text.
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Logged even when no branch matched, with errstr left empty.
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // A SelteRia from the helper path or elsewhere sets ifail to its own number.
        ifail = ex.ErrorNumber;
        string nag_func = "f01ef";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Covers exceptions such as a null uplo or a failed parse. iflag keeps whatever value it
        // had.
        ifail = -9000;
        string nag_func = "f01ef";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with ifail -9000, execution failed. ");
      }
    }


    /// <summary>f01fc Computes the matrix exponential Exp(A), of a complex n by n matrix A.</summary>
    /// <param name="n">Order of matrix A, n &gt;= 0.</param>
    /// <param name="a">Array size [n,n] n by n matrix A.</param>
    /// <param name="ifail">0 on normal exit, otherwise an error indicator.</param>
    public static void f01fc(Int32 n, Complex[,] a, out Int32 ifail)
    {
      // Set first so the out parameter has a value on every path.
      ifail = 0;
      try
      {
        // Error text buffer, passed with its length as in the other routines.
        byte[] errbuf = new byte[200];
        Int32 errbuf_len = 200;
        // Order code 1, which goes with the transposed scratch copy made below.
        Int32 sorder = 1;
        // lda equals n with no lower bound of 1. So n = 0 gives a 0 by 0 scratch array, and a
        // negative n makes lda negative. For n = -2 and a 3 by 3 a: 3 < -2 is false twice, then
        // lda < 0 throws as a negative first dimension, before the n < 0 test.
        Int32 lda = n;
        // Skipped only for an empty a with n = 1, as in f01ed.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          // Only reachable with n negative and lda not, which lda = n rules out here, so the lda
          // test reports first.
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Complex scratch matrix in column-major layout: a[i, j] goes to c_a[j, i].
        Complex[,] c_a = new Complex[n,lda];
        // A zero-dimension a leaves the scratch array at its defaults.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Copies only the leading n by n block of a.
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // Incoming ifail value for the native routine, passed by reference.
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // No option string here, so the argument list is shorter than for the routines that take
          // uplo.
          F01FCFT32(ref sorder, ref n, c_a, ref lda, errbuf, errbuf_len, ref ifail);
        }
        else
        {  
          // 64-bit form with errbuf_len as the only trailing Int64.
          F01FCFT64(ref sorder, ref n, c_a, ref lda, errbuf, ref ifail, errbuf_len);
        }
        // A nonzero status is logged, and the result is still copied back below.
        if (ifail != 0)
        {
          string errstr = "";
          string nag_func = "f01fc";
          System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
          // Turns the 200 native bytes into text for token matching.
          string resultString = asciiEncoding.GetString(errbuf);
          // Same token pattern as the other routines.
          MatchCollection matches = Regex.Matches(resultString, @"[a-zA-Z0-9---.\+]+");
          Int32 nrmatches = matches.Count;
          // Licence message takes priority over any buffer contents.
          if (ifail == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nrmatches > 2) {
            // Parsed but not compared below. A parse failure still sends control to the generic
            // catch.
            string errtext_nagmk21_ = matches[1].Value;
            Int32 errgid_nagmk21_ = Int32.Parse(errtext_nagmk21_);
            // Statuses 1 to 4 each need exactly three tokens. Any other positive value leaves
            // errstr empty.
            if ( nrmatches == 3 && ifail == 1 )
            {
              // Fixed text, with no values taken from the buffer.
              errstr = string.Format("The linear equations to be solved for the Pade approximant are singular;\nit is likely that this method has been called incorrectly.");
            }
            else
            if ( nrmatches == 3 && ifail == 2 )
            {
              // Separate from status 1 by ifail value alone.
              errstr = string.Format("The linear equations to be solved are nearly singular and the\nPade approximant probably has no correct figures;\nit is likely that this method has been called incorrectly.");
            }
            else
            if ( nrmatches == 3 && ifail == 3 )
            {
              // Status 3 message, also three tokens.
              errstr = string.Format("The arithmetic precision is higher than that used for the\nPad\u00e9 approximant computed matrix exponential.");
            }
            else
            if ( nrmatches == 3 && ifail == 4 )
            {
              // Status 4 message, also without values.
              errstr = string.Format("An unexpected internal error has occurred. Please contact NAG .");
            }
            else
            if ( nrmatches == 5 && ifail == -3 )
            {
              // The dimension message here is keyed on -3 and takes the dimension and n from the
              // fourth and fifth tokens.
              errstr = string.Format("On entry, first dimension of array a = {0} and n = {1}.\n Constraint: first dimension of array a >= n.", matches[3].Value, matches[4].Value);
            }
            else
            if ( nrmatches == 4 && ifail == -1 )
            {
              // In this routine n is the argument reported as -1.
              errstr = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -999 )
            {
              // Allocation failure, recognised only with three tokens.
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Logged through the same warning delegate as every other routine.
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with ifail = " + ifail + "\n");
        }
        // Re-checked because n and lda went to the native call by reference and now bound the
        // copy-back loops.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Copy-back runs even after a nonzero ifail.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Reverses the transposition, so a gets the result in row and column order.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension failures replace ifail with the exception's number.
        ifail = ex.ErrorNumber;
        string nag_func = "f01fc";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception sets -9000.
        ifail = -9000;
        string nag_func = "f01fc";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with ifail -9000, execution failed. ");
      }
    }


    /// <param name="uplo">Specifies whether the upper or lower triangle is used.</param>
    /// <param name="n">n, the order of the matrix.</param>
    /// <param name="a">Array size [n,n] n*n matrix .</param>
    /// <param name="ifail">0 on normal exit, otherwise an error indicator.</param>
    public static void f01fd(string uplo, Int32 n, Complex[,] a, out Int32 ifail)
    {
      // Assigned before the try, as in the other routines.
      ifail = 0;
      try
      {
        byte[] errbuf = new byte[200];
        Int32 errbuf_len = 200;
        // Normalised to one upper-case character, or a space if empty.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code 1 with the transposed copy below.
        Int32 order = 1;
        byte[] byte_uplo_ = new byte[1];
        // One-byte option buffer, with uplo_len set to 1.
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // lda = n as in f01fc, not Math.Max(1, n), so a negative n is reported through the lda < 0
        // check.
        Int32 lda = n;
        Int32 uplo_len = 1;
        // Skipped only for an empty a with n = 1.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Scratch array of n by lda Complex values, filled transposed from a.
        Complex[,] c_a = new Complex[n,lda];
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Element (i, j) of a goes to column-major position j*lda + i.
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // Incoming value passed to the native routine by reference.
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // 32-bit entry, with each length right after its buffer.
          F01FDFT32(ref order, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, errbuf, errbuf_len, ref ifail);
        }
        else
        {  
          // 64-bit entry, with uplo_len and errbuf_len at the end.
          F01FDFT64(ref order, auxbyte_uplo_, ref n, c_a, ref lda, errbuf, ref ifail, uplo_len, errbuf_len);
        }
        // Failure is logged and processing carries on to the copy-back.
        if (ifail != 0)
        {
          string errstr = "";
          string nag_func = "f01fd";
          System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
          string resultString = asciiEncoding.GetString(errbuf);
          MatchCollection matches = Regex.Matches(resultString, @"[a-zA-Z0-9---.\+]+");
          Int32 nrmatches = matches.Count;
          if (ifail == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nrmatches > 2) {
            string errtext_nagmk21_ = matches[1].Value;
            Int32 errgid_nagmk21_ = Int32.Parse(errtext_nagmk21_);
            // This -1 branch needs three tokens and prints a fixed text, while f01ed's -1 message
            // needs four tokens and echoes the bad value.
            if ( nrmatches == 3 && ifail == -1 )
            {
              // The rejected character is not shown, because no fourth token is expected.
              errstr = string.Format("On entry, uplo was invalid.");
            }
            else
            if ( nrmatches == 3 && ifail > 0 )
            {
              // Any positive ifail with three tokens reaches this text.
              errstr = string.Format("The computation of the spectral factorization failed to converge.");
            }
            else
            if ( nrmatches == 5 && ifail == -4 )
            {
              // Five tokens: first dimension of a and n.
              errstr = string.Format("On entry, first dimension of array a = {0} and n = {1}.\n Constraint: first dimension of array a >= n.", matches[3].Value, matches[4].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -3 )
            {
              // Fixed internal-error text.
              errstr = string.Format("An internal error occurred when computing the spectral factorization.\n Please contact NAG .");
            }
            else
            if ( nrmatches == 4 && ifail == -2 )
            {
              // Four tokens, echoing n from the fourth.
              errstr = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -999 )
            {
              // Only the three-token -999 form is matched.
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Logged even when errstr stayed empty.
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with ifail = " + ifail + "\n");
        }
        // Dimension checks repeated before the copy-back loops use n and lda.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Zero-dimension guard as before the call.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Transposes the native result back into a.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes ifail.
        ifail = ex.ErrorNumber;
        string nag_func = "f01fd";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        ifail = -9000;
        string nag_func = "f01fd";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with ifail -9000, execution failed. ");
      }
    }


    /// <param name="uplo">Specifies whether the upper or lower triangle is used.</param>
    /// <param name="n">Order of the matrix A.</param>
    /// <param name="a">Array size [n,n] n*n matrix A.</param>
    /// <param name="f">User routine computing values of the function.</param>
    /// <param name="ifail">0 on normal exit, otherwise an error indicator.</param>
    public static void f01ff(string uplo, Int32 n, Complex[,] a, F01FF_F f, out Int32 iflag, out Int32 ifail)
    {
      // Both out parameters get defaults before anything can throw.
      iflag = 0;
      // Overwritten later by the native call or by a catch.
      ifail = 0;
      try
      {
        byte[] errbuf = new byte[200];
        Int32 errbuf_len = 200;
        // One-element user arrays, as in f01ef. The helper cannot pass them on to the delegate.
        int[] iuser = new int[1];
        Double[] ruser = new double[1];
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code 2 with the caller's untransposed array, matching f01ef.
        Int32 sorder = 2;
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Column count of a, not n. With sorder 2 and no copy, the Complex array is handed to
        // native code as it is.
        Int32 lda = a.GetLength(1);
        Int32 uplo_len = 1;
        // Helper created per call and passed with f so the native side can call back.
        F01FF_FH fh = new F01FF_FH(fh_f01ff_helper_delegate_method);
        // Incoming ifail for the native routine.
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // a is [In,Out], so native changes come back in the caller's array directly.
          F01FFFT32(ref sorder, auxbyte_uplo_, uplo_len, ref n, a, ref lda, f, fh, iuser, ruser, out iflag, errbuf, errbuf_len, ref ifail);
        }
        else
        {   
          // 64-bit call with the two lengths at the end.
          F01FFFT64(ref sorder, auxbyte_uplo_, ref n, a, ref lda, f, fh, iuser, ruser, out iflag, errbuf, ref ifail, uplo_len, errbuf_len);
        }
        // Only nonzero statuses are parsed and logged.
        if (ifail != 0)
        {
          string errstr = "";
          string nag_func = "f01ff";
          System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
          string resultString = asciiEncoding.GetString(errbuf);
          MatchCollection matches = Regex.Matches(resultString, @"[a-zA-Z0-9---.\+]+");
          Int32 nrmatches = matches.Count;
          if (ifail == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nrmatches > 2) {
            string errtext_nagmk21_ = matches[1].Value;
            Int32 errgid_nagmk21_ = Int32.Parse(errtext_nagmk21_);
            // Same order as f01ef: any positive ifail with three tokens gets the convergence text
            // first.
            if ( nrmatches == 3 && ifail > 0 )
            {
              // No values taken from the buffer.
              errstr = string.Format("The computation of the spectral factorization failed to converge.");
            }
            else
            if ( nrmatches == 4 && ifail == -2 )
            {
              // The fourth token gives the rejected n.
              errstr = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -6 )
            {
              // Reports that the delegate set iflag nonzero. iflag is also returned to the caller.
              errstr = string.Format("iflag was set to a nonzero value in f.");
            }
            else
            if ( nrmatches == 5 && ifail == -4 )
            {
              // First dimension and n from the fourth and fifth tokens.
              errstr = string.Format("On entry, first dimension of array a = {0} and n = {1}.\n Constraint: first dimension of array a >= n.", matches[3].Value, matches[4].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -3 )
            {
              errstr = string.Format("An internal error occurred when computing the spectral factorization.\n Please contact NAG .");
            }
            else
            if ( nrmatches == 4 && ifail == -1 )
            {
              // Echoes the rejected uplo from the fourth token.
              errstr = string.Format("On entry, uplo = '{0}'.\n Constraint: uplo = L , U.", matches[3].Value);
            }
            else
            if ( nrmatches == 3 && ifail == -999 )
            {
              // Three-token allocation failure only.
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Logged whether or not a message was matched.
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // SelteRia errors set ifail to their own number.
        ifail = ex.ErrorNumber;
        string nag_func = "f01ff";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception gives -9000.
        ifail = -9000;
        string nag_func = "f01ff";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with ifail -9000, execution failed. ");
      }
    }


    /// <summary>f01va converts a real triangular full storage format matrix to packed triangular stored format.</summary>
    public static void f01va(string uplo, Int32 n, Double[,] a, Double[] ap, out Int32 info)
    {
      // Assigned before the try so info has a value on every path.
      info = 0;
      // Converted by MelraFen.getIntValFromBool and sent as the first native argument. Every
      // V-group method here sets it to true.
      bool bool_struct_0 = true;
      try
      {
        // Option reduced to one upper-case character, or a space when empty. A null uplo leads to
        // info -9000.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code 1, sent with the transposed copy.
        Int32 sorder = 1;
        byte[] byte_uplo_ = new byte[1];
        // One-byte buffer for uplo.
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // At least 1: for n = 0 the scratch array is 0 by 1.
        Int32 lda = Math.Max(1, n);
        // Integer form of the flag, passed by reference.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 uplo_len = 1;
        // Checks a before the call, because a is the input here. They are skipped only for an
        // empty a with n = 1.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Transposed scratch copy. a is only read ([In]), so nothing is copied back into it.
        Double[,] c_a = new Double[n,lda];
        // A zero-dimension a leaves the scratch array all zeros.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Element (i, j) goes to column-major offset j*lda + i.
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // ap goes straight to native code as an [Out] array. Its length is not checked here.
        if (IntPtr.Size == 4)
        {
          // 32-bit entry with uplo_len after uplo and info as an out value.
          F01VAFT32(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, ap, out info);
        }
        else
        {  
          // 64-bit entry with uplo_len at the end.
          F01VAFT64(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, ref n, c_a, ref lda, ap, out info, uplo_len);
        }
        // These routines return no error buffer, so -399 is the only status with its own text. Any
        // other nonzero info is logged with an empty message and its number.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01va";
          // Licence status is the one case given text.
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          // Message says "info" where the routines above say "ifail".
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // A dimension error sets info to its number.
        info = ex.ErrorNumber;
        string nag_func = "f01va";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception sets info to -9000.
        info = -9000;
        string nag_func = "f01va";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vb converts a complex triangular full storage format matrix to packed triangular stored format.</summary>
    public static void f01vb(string uplo, Int32 n, Complex[,] a, Complex[] ap, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      // Flag set to true and converted before the native call, as in f01va.
      bool bool_struct_0 = true;
      try
      {
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Lower bound of 1, so n = 0 still gives a valid leading dimension.
        Int32 lda = Math.Max(1, n);
        // Integer form of the true flag.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 uplo_len = 1;
        // a is the input, so it is checked before the call.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Complex scratch matrix holding a transposed, since a is read only.
        Complex[,] c_a = new Complex[n,lda];
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // ap is passed as given and receives the packed result.
        if (IntPtr.Size == 4)
        {
          // 32-bit entry with uplo_len after uplo.
          F01VBFT32(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, ap, out info);
        }
        else
        {  
          F01VBFT64(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, ref n, c_a, ref lda, ap, out info, uplo_len);
        }
        // Only -399 gets a message. Other statuses are logged by number.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vb";
          // Licence text check.
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vb";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vb";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vc converts a real (or symmetric positive definite, or unit triangular) packed triangular stored format matrix to full storage format.</summary>
    public static void f01vc(string uplo, Int32 n, Double[] ap, Double[,] a, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      // Same true flag as the rest of the V group.
      bool bool_struct_0 = true;
      try
      {
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Lower bound of 1, as in f01va.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 uplo_len = 1;
        // Only n is checked before the call, because a is output only here and is checked after
        // the native routine fills the scratch array.
        if (n < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        // The message text speaks of the second dimension, but the test is on lda.
        if (lda < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        // The native routine writes this n by lda array column by column. For n = 0 it is 0 by 1
        // and nothing is copied back.
        Double[,] c_a = new Double[n,lda];
        // ap is read as given, and c_a receives the full matrix.
        if (IntPtr.Size == 4)
        {
          // 32-bit entry; info comes back as an out value.
          F01VCFT32(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, uplo_len, ref n, ap, c_a, ref lda, out info);
        }
        else
        {  
          F01VCFT64(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, ref n, ap, c_a, ref lda, out info, uplo_len);
        }
        // Status is logged but does not stop the copy-back below.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vc";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
        // a's shape is first checked here, after the native call. A too-small a throws after the
        // work is done, and its SelteRia number replaces info.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Runs even when info was nonzero, so a is overwritten with whatever the scratch array
        // holds. Entries the native side did not write are zero.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Turns the column-major scratch result back into row and column order.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vc";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vc";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vd converts a complex (or Hermitian positive definite, or unit triangular) packed triangular stored format matrix to full storage format.</summary>
    public static void f01vd(string uplo, Int32 n, Complex[] ap, Complex[,] a, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Leading dimension at least 1.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 uplo_len = 1;
        // Only n is checked before the call, because a is output only.
        if (n < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        if (lda < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        // Complex scratch array that the native call fills.
        Complex[,] c_a = new Complex[n,lda];
        // ap is read from the caller's array as given.
        if (IntPtr.Size == 4)
        {
          F01VDFT32(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, uplo_len, ref n, ap, c_a, ref lda, out info);
        }
        else
        {  
          F01VDFT64(ref int_bool_struct_0, ref sorder, auxbyte_uplo_, ref n, ap, c_a, ref lda, out info, uplo_len);
        }
        // Logged, then processing carries on to the copy-back.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vd";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
        // a is checked only after the native call has run.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Copy-back happens whatever info the native routine returned.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Reverse transposition into the caller's Complex array.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vd";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vd";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01ve converts a real (or symmetric positive definite, or unit triangular) full storage format matrix to rectangular full packed format.</summary>
    public static void f01ve(string transr, string uplo, Int32 n, Double[,] a, Double[] arf, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        // transr is normalised like uplo: first character upper-cased, or a space when empty. A
        // null transr throws here and ends with info -9000.
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        // uplo is normalised after transr, so a null transr fails first.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        // Order code 1, sent with the transposed copy.
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        // Separate one-byte buffers for each option, each paired with a length of 1.
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // At least 1, so n = 0 gives a 0 by 1 scratch array.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        // Both lengths are 1 because each option is sent as a single byte.
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // a is the input here, so it is checked before the call.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Transposed copy. a is [In] only and is not written back.
        Double[,] c_a = new Double[n,lda];
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // The 32-bit entry takes each length right after its byte array. The 64-bit entry takes
        // transr_len then uplo_len at the end.
        if (IntPtr.Size == 4)
        {
          // arf receives the result directly, with no length check here.
          F01VEFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, arf, out info);
        }
        else
        {  
          // Same arguments, with both lengths moved to the end.
          F01VEFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, c_a, ref lda, arf, out info, transr_len, uplo_len);
        }
        // Only -399 has its own text.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01ve";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01ve";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01ve";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vf converts a complex (or Hermitian positive definite, or unit triangular) full storage format matrix to rectangular full packed format.</summary>
    public static void f01vf(string transr, string uplo, Int32 n, Complex[,] a, Complex[] arf, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        // transr reduced to one upper-case character, or a space.
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Leading dimension at least 1.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // Input a is checked before the call.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Complex scratch copy, transposed.
        Complex[,] c_a = new Complex[n,lda];
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              c_a[j, i] = a[ i , j   ];
            }
          }
        }
        // arf is passed as given and receives the result.
        if (IntPtr.Size == 4)
        {
          F01VFFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, c_a, ref lda, arf, out info);
        }
        else
        {  
          // 64-bit entry with transr_len and uplo_len at the end.
          F01VFFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, c_a, ref lda, arf, out info, transr_len, uplo_len);
        }
        // Nonzero info is only logged.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vf";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vf";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vf";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vg converts a real (or symmetric positive definite, or unit triangular) rectangular full packed format matrix to full storage format.</summary>
    public static void f01vg(string transr, string uplo, Int32 n, Double[] arf, Double[,] a, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        // transr normalised before uplo.
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Leading dimension at least 1.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // Only n is checked before the call, because a is output here.
        if (n < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        if (lda < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        // Scratch matrix the native routine fills from arf.
        Double[,] c_a = new Double[n,lda];
        // arf is read as given, and c_a receives the full matrix.
        if (IntPtr.Size == 4)
        {
          F01VGFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, arf, c_a, ref lda, out info);
        }
        else
        {  
          F01VGFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, arf, c_a, ref lda, out info, transr_len, uplo_len);
        }
        // Logged, and the copy-back still follows.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vg";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
        // a's shape is checked only after the native call, so a failure here replaces info.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Copies back whatever the scratch array holds, even when info is nonzero.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              // Column-major scratch result back into row and column order.
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vg";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vg";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vh converts a complex (or Hermitian positive definite, or unit triangular) rectangular full packed format matrix to full storage format.</summary>
    public static void f01vh(string transr, string uplo, Int32 n, Complex[] arf, Complex[,] a, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Leading dimension at least 1.
        Int32 lda = Math.Max(1, n);
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // Only n is checked before the call. a is validated after it.
        if (n < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        if (lda < 0)
        {
          throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
        }
        // Complex scratch matrix filled by the native routine.
        Complex[,] c_a = new Complex[n,lda];
        // arf is passed as given.
        if (IntPtr.Size == 4)
        {
          F01VHFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, arf, c_a, ref lda, out info);
        }
        else
        {  
          F01VHFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, arf, c_a, ref lda, out info, transr_len, uplo_len);
        }
        // Logged, and processing carries on.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vh";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
        // a is checked only now, after the native routine has run.
        if (a.Length != 0 || n != 1)
        {
          if (a.GetLength(0) < lda)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (a.GetLength(1) < n)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension));
          }
          if (lda < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension));
          }
          if (n < 0)
          {
              throw (new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension));
          }
        }
        // Copy-back runs regardless of info.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
        {
          for (int i = 0; i < lda; i++)
          {
            for (int j = 0; j < n; j++)
            {
              a[ i , j   ] = c_a[j, i];
            }
          }
        }
      }
      catch (SelteRia ex)
      {
        // Dimension error number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vh";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vh";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vj converts a real (or symmetric positive definite, or unit triangular) packed triangular stored format matrix to rectangular full packed format.</summary>
    public static void f01vj(string transr, string uplo, Int32 n, Double[] ap, Double[] arf, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        // transr reduced to one upper-case character, or a space.
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        // uplo handled the same way after transr.
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // No two-dimensional array is involved, so there is no lda, no dimension check and no
        // transposition.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        // Each option is one byte long.
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // n is passed by reference without a sign check here, so a negative n reaches the native
        // routine and its info comes back to the caller.
        if (IntPtr.Size == 4)
        {
          // ap is read and arf written, both as the caller's own arrays.
          F01VJFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, ap, arf, out info);
        }
        else
        {  
          // 64-bit entry with the two lengths at the end.
          F01VJFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, ap, arf, out info, transr_len, uplo_len);
        }
        // Only -399 has its own text.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vj";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // SelteRia number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vj";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vj";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vk converts a complex (or Hermitian positive definite, or unit triangular) packed triangular stored format matrix to rectangular full packed format.</summary>
    public static void f01vk(string transr, string uplo, Int32 n, Complex[] ap, Complex[] arf, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // True flag converted for the first native argument.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // ap and arf are passed as given, with no size check.
        if (IntPtr.Size == 4)
        {
          F01VKFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, ap, arf, out info);
        }
        else
        {  
          F01VKFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, ap, arf, out info, transr_len, uplo_len);
        }
        // Nonzero info is logged with the licence text for -399 only.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vk";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // SelteRia number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vk";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vk";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vl converts a real (or symmetric positive definite, or unit triangular) rectangular full packed format matrix to packed triangular stored format.</summary>
    public static void f01vl(string transr, string uplo, Int32 n, Double[] arf, Double[] ap, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // Flag for the first native argument.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // arf is read and ap written directly, with no lengths checked here.
        if (IntPtr.Size == 4)
        {
          F01VLFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, arf, ap, out info);
        }
        else
        {  
          F01VLFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, arf, ap, out info, transr_len, uplo_len);
        }
        // Status logged with no buffer text.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vl";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // SelteRia number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vl";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vl";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }

    /// <summary>f01vm converts a complex (or Hermitian positive definite, or unit triangular) rectangular full packed format matrix to packed triangular stored format.</summary>
    public static void f01vm(string transr, string uplo, Int32 n, Complex[] arf, Complex[] ap, out Int32 info)
    {
      // Assigned before the try.
      info = 0;
      bool bool_struct_0 = true;
      try
      {
        if ( transr.Length == 0 )
        {
          transr = " ";
        }
        else
        {
          transr = transr.Substring( 0 , 1 ).ToUpper();
        }
        if ( uplo.Length == 0 )
        {
          uplo = " ";
        }
        else
        {
          uplo = uplo.Substring( 0 , 1 ).ToUpper();
        }
        Int32 sorder = 1;
        byte[] byte_transr_ = new byte[1];
        byte[] auxbyte_transr_ = MelraFen.GetByteArrayFromString(transr, 1, byte_transr_);
        byte[] byte_uplo_ = new byte[1];
        byte[] auxbyte_uplo_ = MelraFen.GetByteArrayFromString(uplo, 1, byte_uplo_);
        // True flag converted as in the rest of the V group.
        Int32 int_bool_struct_0 = MelraFen.getIntValFromBool(bool_struct_0);
        Int32 transr_len = 1;
        Int32 uplo_len = 1;
        // Complex arf is read and ap written, both passed as given.
        if (IntPtr.Size == 4)
        {
          F01VMFT32(ref int_bool_struct_0, ref sorder, auxbyte_transr_, transr_len, auxbyte_uplo_, uplo_len, ref n, arf, ap, out info);
        }
        else
        {  
          F01VMFT64(ref int_bool_struct_0, ref sorder, auxbyte_transr_, auxbyte_uplo_, ref n, arf, ap, out info, transr_len, uplo_len);
        }
        // Only -399 gets text. Other values are logged by number.
        if (info != 0)
        {
          string errstr = "";
          string nag_func = "f01vm";
          if (info == -399)
          {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          PrintManager.MessageLogger Warning = PrintManager.Warning;
          Warning("\n  Message \n" + errstr + "\n    Call to    " + nag_func + " returned with info = " + info + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // SelteRia number becomes info.
        info = ex.ErrorNumber;
        string nag_func = "f01vm";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n   Call to   " + nag_func + " returned with info " + info + "\n");
      }
      catch (Exception ex)
      {
        // Other exceptions become -9000.
        info = -9000;
        string nag_func = "f01vm";
        PrintManager.MessageLogger Warning = PrintManager.Warning;
        Warning("\n  Message : " + ex.Message + "\n    Call to   " + nag_func + " returned with info -9000, execution failed. ");
      }
    }
  }
}
