/*
 * Wraps native routines for least-squares solving, QR factorization, symmetric, Hermitian and
 * nonsymmetric eigenproblems, generalized eigenproblems and singular value decomposition. Each
 * public method takes C# row-major arrays and reports every failure through info instead of
 * throwing. Each method cuts its option strings to one upper-case letter, sizes and checks the
 * arrays, and copies each matrix into a transposed temporary so the native routine sees
 * column-major storage. It then validates the scalar options and calls the 32-bit or 64-bit import
 * chosen by IntPtr.Size, in most methods twice: once with lwork = -1 to read a workspace size from
 * work[0], then with a work array of that size. A nonzero info is only printed through
 * PrintManager.Warning, after which the temporaries are copied back, and any SelteRia or other
 * exception is caught and turned into info; the class keeps no state between calls.
 */
using System;

namespace TalteRia
{
    /// <summary>
    /// Contains methods from TalteRia chapter: F08, Eigenvalues and Eigenvectors
    /// </summary>
    public static class F08
    {
        /// <summary>
        /// Every routine is imported twice under the same entry-point name: a ...32 form from
        /// DTW3A02DA.dll and a ...64 form from DTW6402DA.dll. In the 32-bit form each byte[] option
        /// is followed at once by its int length; in the 64-bit form those lengths move to trailing
        /// long arguments after info, in the same order as the options. Every call in this class
        /// passes 1 for each length, because each option is cut to one character first.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08AAFT")]
        private static extern void F08AAFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, int trans_len, ref int m, ref int n, ref int nrhs, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] b, ref int ldb, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// Same arguments as F08AAFT32 except that the trans length becomes a trailing long. a and
        /// b are [In, Out] because the routine both reads the matrices and writes results into
        /// them, while work is [Out] only.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08AAFT")]
        private static extern void F08AAFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, ref int m, ref int n, ref int nrhs, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] b, ref int ldb, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info, long trans_len);
        /// <summary>
        /// a and tau are marked [In] only, so the reflectors are read but not marshalled back, and
        /// c is the one matrix written. The side length follows side and the trans length follows
        /// trans.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08AGFT")]
        private static extern void F08AGFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] side, int side_len, byte[] trans, int trans_len, ref int m, ref int n, ref int k, [System.Runtime.InteropServices.In] double[,] a, ref int lda, [System.Runtime.InteropServices.In] double[] tau, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] c, ref int ldc, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// 64-bit form of F08AGFT; side_len and trans_len come last, after info, in the order of
        /// the two options.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08AGFT")]
        private static extern void F08AGFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] side, byte[] trans, ref int m, ref int n, ref int k, [System.Runtime.InteropServices.In] double[,] a, ref int lda, [System.Runtime.InteropServices.In] double[] tau, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] c, ref int ldc, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info, long side_len, long trans_len);
        /// <summary>
        /// Complex form of F08AAFT: a, b and work are Complex arrays, and the workspace size read
        /// after a query comes from the real part of work[0].
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08ANFT")]
        private static extern void F08ANFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, int trans_len, ref int m, ref int n, ref int nrhs, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] b, ref int ldb, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, out int info);
        /// <summary>
        /// 64-bit form of F08ANFT with the trans length moved to a trailing long.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08ANFT")]
        private static extern void F08ANFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, ref int m, ref int n, ref int nrhs, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] b, ref int ldb, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, out int info, long trans_len);
        /// <summary>
        /// Has no lwork argument: the work array is sized by the wrapper (3*n in f08be) and there
        /// is no size query. jpvt is [In, Out], so whatever the caller puts in it is passed to the
        /// routine as well as read back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08BEFT")]
        private static extern void F08BEFT32(ref int call_vendor_boolean_int, ref int sorder, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] jpvt, [System.Runtime.InteropServices.Out] double[] tau, [System.Runtime.InteropServices.Out] double[] work, out int info);
        /// <summary>
        /// 64-bit form of F08BEFT; it takes no character options, so the argument list is the same
        /// as the 32-bit one.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08BEFT")]
        private static extern void F08BEFT64(ref int call_vendor_boolean_int, ref int sorder, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] jpvt, [System.Runtime.InteropServices.Out] double[] tau, [System.Runtime.InteropServices.Out] double[] work, out int info);
        /// <summary>
        /// Same as F08BEFT but with an lwork argument, which lets f08bf query the workspace size
        /// first.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08BFFT")]
        private static extern void F08BFFT32(ref int call_vendor_boolean_int, ref int sorder, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] jpvt, [System.Runtime.InteropServices.Out] double[] tau, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// 64-bit form of F08BFFT; no option strings, so no trailing length arguments.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08BFFT")]
        private static extern void F08BFFT64(ref int call_vendor_boolean_int, ref int sorder, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] jpvt, [System.Runtime.InteropServices.Out] double[] tau, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// w is [Out] only and receives the eigenvalues directly; the jobz and uplo lengths follow
        /// each option in this 32-bit form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08FAFT")]
        private static extern void F08FAFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, int jobz_len, byte[] uplo, int uplo_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// 64-bit form of F08FAFT; jobz_len and uplo_len are trailing longs.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08FAFT")]
        private static extern void F08FAFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, byte[] uplo, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info, long jobz_len, long uplo_len);
        /// <summary>
        /// m is an out argument, set by the routine to the number of eigenvalues found; vl, vu, il,
        /// iu and abstol go by reference, and iwork and jfail are int arrays the routine fills.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08FBFT")]
        private static extern void F08FBFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, int jobz_len, byte[] range, int range_len, byte[] uplo, int uplo_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, ref double vl, ref double vu, ref int il, ref int iu, ref double abstol, out int m, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] double[,] z, ref int ldz, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] jfail, out int info);
        /// <summary>
        /// 64-bit form of F08FBFT with the three option lengths at the end in jobz, range, uplo
        /// order.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08FBFT")]
        private static extern void F08FBFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, byte[] range, byte[] uplo, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, ref double vl, ref double vu, ref int il, ref int iu, ref double abstol, out int m, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] double[,] z, ref int ldz, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] jfail, out int info, long jobz_len, long range_len, long uplo_len);
        /// <summary>
        /// Takes no sorder and no matrix: only the job option, the two sizes, the input array d and
        /// the output array sep.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08FLFT")]
        private static extern void F08FLFT32(ref int call_vendor_boolean_int, byte[] job, int job_len, ref int m, ref int n, [System.Runtime.InteropServices.In] double[] d, [System.Runtime.InteropServices.Out] double[] sep, out int info);
        /// <summary>
        /// 64-bit form of F08FLFT; job_len is the final argument.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08FLFT")]
        private static extern void F08FLFT64(ref int call_vendor_boolean_int, byte[] job, ref int m, ref int n, [System.Runtime.InteropServices.In] double[] d, [System.Runtime.InteropServices.Out] double[] sep, out int info, long job_len);
        /// <summary>
        /// Hermitian form of F08FBFT: a, z and work are Complex, w stays double, and a real rwork
        /// array is added before iwork and jfail.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08FPFT")]
        private static extern void F08FPFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, int jobz_len, byte[] range, int range_len, byte[] uplo, int uplo_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, ref double vl, ref double vu, ref int il, ref int iu, ref double abstol, out int m, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] Complex[,] z, ref int ldz, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] jfail, out int info);
        /// <summary>
        /// 64-bit form of F08FPFT with the three option lengths trailing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08FPFT")]
        private static extern void F08FPFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] jobz, byte[] range, byte[] uplo, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, ref double vl, ref double vu, ref int il, ref int iu, ref double abstol, out int m, [System.Runtime.InteropServices.Out] double[] w, [System.Runtime.InteropServices.Out] Complex[,] z, ref int ldz, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] jfail, out int info, long jobz_len, long range_len, long uplo_len);
        /// <summary>
        /// s, u and vt are [Out] only; a is [In, Out] because its contents are replaced by the
        /// routine.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08KBFT")]
        private static extern void F08KBFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] jobu, int jobu_len, byte[] jobvt, int jobvt_len, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] s, [System.Runtime.InteropServices.Out] double[,] u, ref int ldu, [System.Runtime.InteropServices.Out] double[,] vt, ref int ldvt, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info);
        /// <summary>
        /// 64-bit form of F08KBFT; jobu_len and jobvt_len are trailing longs.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08KBFT")]
        private static extern void F08KBFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] jobu, byte[] jobvt, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] s, [System.Runtime.InteropServices.Out] double[,] u, ref int ldu, [System.Runtime.InteropServices.Out] double[,] vt, ref int ldvt, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, out int info, long jobu_len, long jobvt_len);
        /// <summary>
        /// Complex form of F08KBFT: s stays double, u, vt and work are Complex, and a real rwork
        /// array follows lwork.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08KPFT")]
        private static extern void F08KPFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] jobu, int jobu_len, byte[] jobvt, int jobvt_len, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] s, [System.Runtime.InteropServices.Out] Complex[,] u, ref int ldu, [System.Runtime.InteropServices.Out] Complex[,] vt, ref int ldvt, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, out int info);
        /// <summary>
        /// 64-bit form of F08KPFT.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08KPFT")]
        private static extern void F08KPFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] jobu, byte[] jobvt, ref int m, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] s, [System.Runtime.InteropServices.Out] Complex[,] u, ref int ldu, [System.Runtime.InteropServices.Out] Complex[,] vt, ref int ldvt, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, out int info, long jobu_len, long jobvt_len);
        /// <summary>
        /// ilo, ihi and abnrm are scalar out arguments; wr and wi are separate real arrays; four
        /// option strings each carry their own length in this 32-bit form.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08NBFT")]
        private static extern void F08NBFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, int balanc_len, byte[] jobvl, int jobvl_len, byte[] jobvr, int jobvr_len, byte[] sense, int sense_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] wr, [System.Runtime.InteropServices.Out] double[] wi, [System.Runtime.InteropServices.Out] double[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] double[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] scale, out double abnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, out int info);
        /// <summary>
        /// 64-bit form of F08NBFT with the four option lengths at the end.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08NBFT")]
        private static extern void F08NBFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, byte[] jobvl, byte[] jobvr, byte[] sense, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.Out] double[] wr, [System.Runtime.InteropServices.Out] double[] wi, [System.Runtime.InteropServices.Out] double[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] double[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] scale, out double abnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, out int info, long balanc_len, long jobvl_len, long jobvr_len, long sense_len);
        /// <summary>
        /// Complex form of F08NBFT: a single Complex array w replaces wr and wi, and a real rwork
        /// replaces iwork.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08NPFT")]
        private static extern void F08NPFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, int balanc_len, byte[] jobvl, int jobvl_len, byte[] jobvr, int jobvr_len, byte[] sense, int sense_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.Out] Complex[] w, [System.Runtime.InteropServices.Out] Complex[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] Complex[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] scale, out double abnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, out int info);
        /// <summary>
        /// 64-bit form of F08NPFT.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08NPFT")]
        private static extern void F08NPFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, byte[] jobvl, byte[] jobvr, byte[] sense, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.Out] Complex[] w, [System.Runtime.InteropServices.Out] Complex[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] Complex[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] scale, out double abnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, out int info, long balanc_len, long jobvl_len, long jobvr_len, long sense_len);
        /// <summary>
        /// Takes a second matrix b, separate lscale and rscale arrays, two norms abnrm and bbnrm,
        /// and both an iwork and a bwork int array.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08WBFT")]
        private static extern void F08WBFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, int balanc_len, byte[] jobvl, int jobvl_len, byte[] jobvr, int jobvr_len, byte[] sense, int sense_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] b, ref int ldb, [System.Runtime.InteropServices.Out] double[] alphar, [System.Runtime.InteropServices.Out] double[] alphai, [System.Runtime.InteropServices.Out] double[] beta, [System.Runtime.InteropServices.Out] double[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] double[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] lscale, [System.Runtime.InteropServices.Out] double[] rscale, out double abnrm, out double bbnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] bwork, out int info);
        /// <summary>
        /// 64-bit form of F08WBFT with the four option lengths trailing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08WBFT")]
        private static extern void F08WBFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, byte[] jobvl, byte[] jobvr, byte[] sense, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] b, ref int ldb, [System.Runtime.InteropServices.Out] double[] alphar, [System.Runtime.InteropServices.Out] double[] alphai, [System.Runtime.InteropServices.Out] double[] beta, [System.Runtime.InteropServices.Out] double[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] double[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] lscale, [System.Runtime.InteropServices.Out] double[] rscale, out double abnrm, out double bbnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] double[] work, ref int lwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] bwork, out int info, long balanc_len, long jobvl_len, long jobvr_len, long sense_len);
        /// <summary>
        /// Complex form of F08WBFT: alpha and beta are Complex arrays, work is Complex, and a real
        /// rwork precedes iwork and bwork.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "F08WPFT")]
        private static extern void F08WPFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, int balanc_len, byte[] jobvl, int jobvl_len, byte[] jobvr, int jobvr_len, byte[] sense, int sense_len, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] b, ref int ldb, [System.Runtime.InteropServices.Out] Complex[] alpha, [System.Runtime.InteropServices.Out] Complex[] beta, [System.Runtime.InteropServices.Out] Complex[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] Complex[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] lscale, [System.Runtime.InteropServices.Out] double[] rscale, out double abnrm, out double bbnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] bwork, out int info);
        /// <summary>
        /// 64-bit form of F08WPFT.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "F08WPFT")]
        private static extern void F08WPFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] balanc, byte[] jobvl, byte[] jobvr, byte[] sense, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] a, ref int lda, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] Complex[,] b, ref int ldb, [System.Runtime.InteropServices.Out] Complex[] alpha, [System.Runtime.InteropServices.Out] Complex[] beta, [System.Runtime.InteropServices.Out] Complex[,] vl, ref int ldvl, [System.Runtime.InteropServices.Out] Complex[,] vr, ref int ldvr, out int ilo, out int ihi, [System.Runtime.InteropServices.Out] double[] lscale, [System.Runtime.InteropServices.Out] double[] rscale, out double abnrm, out double bbnrm, [System.Runtime.InteropServices.Out] double[] rconde, [System.Runtime.InteropServices.Out] double[] rcondv, [System.Runtime.InteropServices.Out] Complex[] work, ref int lwork, [System.Runtime.InteropServices.Out] double[] rwork, [System.Runtime.InteropServices.Out] int[] iwork, [System.Runtime.InteropServices.Out] int[] bwork, out int info, long balanc_len, long jobvl_len, long jobvr_len, long sense_len);

        /// <summary>
        ///  f08aa solves a real overdetermined or underdetermined linear system using a QR or LQ factorization of A.
        /// </summary>
        /// <param name="trans">
        ///  Specifies whether A or its transpose is to be used.
        /// </param>
        /// <param name="m">
        ///  The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        ///  The number of columns of the matrix A.
        /// </param>
        /// <param name="nrhs">
        ///  The number of right-hand sides. That is, the number of columns of the matrices B and X.
        /// </param>
        /// <param name="a">
        ///  On entry: the m by n matrix A.
        ///  On exit: a is overwritten by details of its QR or LQ factorization.
        /// </param>
        /// <param name="b">
        ///  On entry: b must contain the right-hand side of the linear equation. b must be set to the  m by nrhs matrix B.
        ///  On exit: b is overwritten as follows: B is overwritten by x, the solution matrix.
        /// </param>
        /// <param name="info">
        ///  info is an output of f08aa.
        /// </param>
        public static void f08aa(string trans, int m, int n, int nrhs, double[,] a, double[,] b, out int info)
        {
            // Assigned first so the out parameter holds a value on every path, including an
            // exception thrown before the native call; every later outcome overwrites it.
            info = 0;
            // Fixed at true; its int form from MelraFen.getIntValFromBool is the first argument of
            // both native calls.
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] traw;
            byte[] trans_tmp;
            int lda;
            int ldb;
            int lwork;
            double[,] a_tmp;
            int s, j;
            double[,] b_tmp;
            int j_nr;
            double[] work;
            string strhlp_msg, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_4_msg, strhlp_msg_chk_mess, strhlp_1_msg;
            int j_nc, s_nr, s_nc;

            // Everything from option parsing to the copy-back sits in one try, so a bad option, a
            // size mismatch or a runtime error never escapes; the catch blocks turn each into info
            // plus a printed warning.
            try
            {
                // Only the first character of trans is kept, upper-cased, so "n", "No" and
                // "transpose" become "N", "N" and "T". An empty string becomes a blank that the
                // trans check below rejects with -6000; a null string throws on .Length and ends
                // in the general catch with info = -9000.
                if (trans.Length == 0)
                    trans = " ";
                else
                    trans = trans.Substring(0, 1).ToUpper();
                // sorder is 1 here and is passed by reference to both native calls.
                sorder = 1;
                traw = new byte[1];
                // traw is a one-byte buffer; the array returned here, not the trans string, is
                // what the native calls receive, with a length of 1.
                trans_tmp = MelraFen.GetByteArrayFromString(trans, 1, traw);
                // Leading dimensions are clamped to at least 1, so m = 0 or a negative m still
                // gives lda = 1 and the temporaries can be allocated before m and n are validated.
                lda = Math.Max(1, m);
                // ldb must cover both the m rows of B and the n rows of the solution that replaces
                // it: m = 3, n = 5 gives ldb = 5, so the caller's b needs 5 rows even though only
                // 3 hold right-hand sides.
                ldb = Math.Max(Math.Max(1, m), n);
                // The int form of call_vendor_boolean is computed once and reused by the query
                // call and the real call.
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);

                // The size checks run only when a is non-empty or more than one column is
                // required; an empty a with n ≤ 1 skips them and is not copied. Otherwise a needs
                // at least lda rows and max(1, n) columns, and a shortfall throws SelteRia with
                // SelteRiaType.InvalidDimension.
                if ((a.Length != 0) || (Math.Max(1, n) != 1))
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // a_tmp is indexed [column, row], so in C#'s row-major storage each column of A
                // fills lda consecutive doubles and element (i, j) sits at offset j*lda + i, the
                // column-major layout passed with lda. For m = 3, n = 2, a[2,1] goes to
                // a_tmp[1,2], offset 5.
                a_tmp = new double[Math.Max(1, n), lda];
                // The guard skips the copy for an empty a, which the check above allows when n ≤
                // 1; otherwise the loop bounds rely on that check having confirmed a is at least
                // lda by max(1, n).
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (j_nr = 0; j_nr < Math.Max(1, n); j_nr++)
                            a_tmp[j_nr, j] = a[j, j_nr];

                // b is checked the same way as a, against ldb rows and max(1, nrhs) columns; an
                // empty b with nrhs ≤ 1 skips the check.
                if ((b.Length != 0) || (Math.Max(1, nrhs) != 1))
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, nrhs))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, nrhs) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // b_tmp uses the same [column, row] layout with leading dimension ldb; for ldb = 5
                // and nrhs = 2 it is a 2 by 5 array.
                b_tmp = new double[Math.Max(1, nrhs), ldb];
                // Rows of b beyond m are copied in as well, so the whole ldb-row block the routine
                // works in starts from the caller's values.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (s = 0; s < ldb; s++)
                        for (s_nc = 0; s_nc < Math.Max(1, nrhs); s_nc++)
                            b_tmp[s_nc, s] = b[s, s_nc];

                // lwork = -1 with a two-element array makes the first native call a size query:
                // the code reads the size it needs back from work[0] before allocating the real
                // workspace.
                lwork = -1;
                work = new double[2];

                // The scalar options are checked only now, after the temporaries exist; each
                // failure throws SelteRia with -6000, which the first catch returns as info. trans
                // must be exactly "N" or "T" after the normalisation above.
                if (!((trans == "N") || (trans == "T")))
                {
                    strhlp_msg = " : parameter  trans has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                }
                // A negative m got through the allocations above because of the Math.Max clamping
                // and is rejected here, before any native call.
                if (!(m >= 0))
                {
                    strhlp__msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_2_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(nrhs >= 0))
                {
                    strhlp_3_msg = " : parameter  nrhs has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }

                // IntPtr.Size is 4 in a 32-bit process, which selects the DTW3A02DA.dll import;
                // any other size uses DTW6402DA.dll. The two calls differ only in where the trans
                // length of 1 goes.
                if (IntPtr.Size == 4)
                    F08AAFT32(ref call_vendor_boolean_int, ref sorder, trans_tmp, 1, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info);
                else
                    F08AAFT64(ref call_vendor_boolean_int, ref sorder, trans_tmp, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info, 1);
                // The size comes back in work[0] as a double and is truncated by the cast: a
                // returned 132.0 gives lwork = 132 and a 132-element array. The info from the
                // query call is not examined; the second call overwrites it.
                lwork = (int)work[0];
                work = new double[lwork];
                // This second call does the actual work on a_tmp and b_tmp with the sized
                // workspace.
                if (IntPtr.Size == 4)
                    F08AAFT32(ref call_vendor_boolean_int, ref sorder, trans_tmp, 1, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info);
                else
                    F08AAFT64(ref call_vendor_boolean_int, ref sorder, trans_tmp, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info, 1);

                // A nonzero info does not throw: it only picks a message and prints a warning,
                // then execution continues to copy the temporaries back, so the caller gets info
                // together with whatever the routine left in a and b.
                if (info != 0)
                {

                    strhlp_msg_chk_mess = "";

                    strhlp_1_msg = "f08aa";
                    // -399 selects the licence-key text; any other negative info is printed with
                    // an empty message.
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is the index of the zero diagonal element of the triangular
                    // factor and is inserted into the message; info = 2 reports the second
                    // diagonal element.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("Diagonal element {0} of the triangular factor of A is\nzero, so that A does not have full rank; the least squares solution could\nnot be computed.",
                            info);
                    // The warning always names the method and repeats the raw info value, so a
                    // negative code without its own text still appears.
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_1_msg + " returned with info = " + info + "\n");
                }

                // The entry checks are repeated before copying back, so the loops below can assume
                // a is at least lda by max(1, n); an empty a with n ≤ 1 again skips both the check
                // and the copy.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Reverses the transposition: a[row, col] takes a_tmp[col, row], so the caller
                // gets the factorization details in row-major form.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j_nc = 0; j_nc < lda; j_nc++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a[j_nc, j] = a_tmp[j, j_nc];
                // Same repeated check for b, protecting the b copy loop below.
                if (b.Length != 0 || Math.Max(1, nrhs) != 1)
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, nrhs))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, nrhs) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // All ldb rows are copied back, so when n is larger than m the rows past m are
                // returned too, not only the first m.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (s_nr = 0; s_nr < ldb; s_nr++)
                        for (j_nc = 0; j_nc < Math.Max(1, nrhs); j_nc++)
                            b[s_nr, j_nc] = b_tmp[j_nc, s_nr];
            }
            catch (SelteRia e)
            {
                // A SelteRia thrown anywhere above supplies info through its ErrorNumber, so an
                // invalid option returns -6000 to the caller.
                info = e.ErrorNumber;
                strhlp_4_msg = "f08aa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_4_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception, such as a NullReferenceException from a null option or an
                // index error, is reported as info = -9000 together with its message.
                info = -9000;
                strhlp_msg_chk_mess = "f08aa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_msg_chk_mess + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08ag multiplies a real matrix C by the real orthogonal matrix Q or QT from a QR factorization determined by f08bf.
        /// </summary>
        /// <param name="side">
        ///  Specifies whether Q or QT is applied to C on the left or on the right.
        /// </param>
        /// <param name="trans">
        /// Specifies whether the operation is with Q or with the transpose of Q.
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix C.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix C.
        /// </param>
        /// <param name="k">
        /// The number of elementary reflectors whose product defines the matrix Q.
        /// If side='L', m ≥ k ≥ 0; if side='R', n ≥ k ≥ 0.
        /// </param>
        /// <param name="a">
        /// The ith column must contain the vector which defines the elementary reflector Hi, for i=1,2,…,k, as returned by f08bf.
        /// </param>
        /// <param name="tau">
        ///  tau[i-1] must contain the scalar factor of the elementary reflector Hi, as returned by f08bf.
        /// </param>
        /// <param name="c">
        /// On entry: c must contain the matrix C.
        /// On exit: c is overwritten by Q·C or QT·C or C·Q or C·QT.
        /// </param>
        /// <param name="info">
        /// info is an output of f08ag.
        /// </param>
        public static void f08ag(string side, string trans, int m, int n, int k, double[,] a, double[] tau, double[,] c, out int info)
        {
            // Follows the f08aa pattern; here only c is written back, tau goes to the native call
            // as given, and the row count of a depends on side.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] sraw;
            byte[] side_tmp;
            byte[] traw;
            byte[] trans_tmp;
            int lda;
            int ldc, lwork, j;
            double[,] a_tmp;
            int _nr, j_nr;
            double[,] c_tmp;
            int _nc;
            double[] work;
            string strhlp_1_msg, strhlp__msg, strhlp__1_msg, strhlp__2_msg, strhlp__3_msg, strhlp_msg_chk_mess, strhlp__4_msg;

            try
            {

                // side is cut to its first letter and upper-cased, so "left" becomes "L" and
                // "right" becomes "R"; an empty string becomes a blank that the side check
                // rejects.
                if (side.Length == 0)
                    side = " ";
                else
                    side = side.Substring(0, 1).ToUpper();
                if (trans.Length == 0)
                    trans = " ";
                else
                    trans = trans.Substring(0, 1).ToUpper();
                // sorder is 1 for both native calls, as in the other wrappers.
                sorder = 1;
                sraw = new byte[1];
                // The one-byte arrays for side and trans are what the native routine receives,
                // each with a length of 1.
                side_tmp = MelraFen.GetByteArrayFromString(side, 1, sraw);
                traw = new byte[1];
                trans_tmp = MelraFen.GetByteArrayFromString(trans, 1, traw);
                // lda starts at 0 and is set only for a recognised side: max(1, m) for 'L', max(1,
                // n) for 'R'. For any other side it stays 0, so the row check on a cannot fail,
                // a_tmp gets zero rows, and the side test rejects the call unless a column
                // shortfall is reported first.
                lda = 0;
                if (side == "L")
                    lda = Math.Max(1, m);
                else if (side == "R")
                    lda = Math.Max(1, n);
                // C always has m rows, so ldc depends only on m; for m = 4, n = 3, c must be at
                // least 4 by 3.
                ldc = Math.Max(1, m);
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // a holds the k reflector vectors as columns, so it is checked for lda rows and
                // max(1, k) columns; for side = 'L', m = 6, k = 2 that means at least 6 by 2.
                if (a.Length != 0 || Math.Max(1, k) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, k))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, k) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // a_tmp uses the [column, row] layout with leading dimension lda. a is never
                // copied back, which matches the [In] marking of the import.
                a_tmp = new double[Math.Max(1, k), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (j_nr = 0; j_nr < Math.Max(1, k); j_nr++)
                            a_tmp[j_nr, j] = a[j, j_nr];
                // c gets the usual check against ldc rows and max(1, n) columns; an empty c with n
                // ≤ 1 skips it.
                if (c.Length != 0 || Math.Max(1, n) != 1)
                    if (c.GetLength(0) < ldc)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (c.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldc < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // c_tmp uses the same column-by-column layout with leading dimension ldc and is
                // the only matrix copied back after the call.
                c_tmp = new double[Math.Max(1, n), ldc];
                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                    for (j = 0; j < ldc; j++)
                        for (j_nr = 0; j_nr < Math.Max(1, n); j_nr++)
                            c_tmp[j_nr, j] = c[j, j_nr];
                // Size query setup: the first call receives lwork = -1 and a two-element array.
                lwork = -1;
                work = new double[2];
                if (!((side == "L") || (side == "R")))
                {
                    strhlp_1_msg = " : parameter  side has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_1_msg, -6000);
                }
                // trans accepts 'N' or 'T' here; the options are tested in order side, trans, m,
                // n, k, and the first failure is the one reported.
                if (!((trans == "N") || (trans == "T")))
                {
                    strhlp__msg = " : parameter  trans has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                // A negative m or n is caught here with -6000, before the k checks that compare
                // against them.
                if (!(m >= 0))
                {
                    strhlp__1_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp__2_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__2_msg, -6000);
                }
                // The limit on k depends on side: at most m reflectors from the left, at most n
                // from the right, and never negative. With side = 'L' and m = 5, k = 6 is rejected
                // with -6000. The side check above guarantees one of the two branches runs.
                if (side == "L")
                {
                    if (!(m >= k && k >= 0))
                    {
                        strhlp__3_msg = " : parameter  k has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp__3_msg, -6000);
                    }
                }
                else if (side == "R")
                {
                    if (!(n >= k && k >= 0))
                    {
                        strhlp__4_msg = " : parameter  k has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp__4_msg, -6000);
                    }
                }
                // tau is handed to the native routine as given, with no copy and no length check
                // in this wrapper.
                if (IntPtr.Size == 4)
                    F08AGFT32(ref call_vendor_boolean_int, ref sorder, side_tmp, 1, trans_tmp, 1, ref m, ref n, ref k, a_tmp, ref lda, tau, c_tmp, ref ldc, work, ref lwork, out info);
                else
                    F08AGFT64(ref call_vendor_boolean_int, ref sorder, side_tmp, trans_tmp, ref m, ref n, ref k, a_tmp, ref lda, tau, c_tmp, ref ldc, work, ref lwork, out info, 1, 1);
                // The workspace size is read from the query call as in f08aa and truncated to int;
                // the second call then overwrites c_tmp with the product.
                lwork = (int)work[0];
                work = new double[lwork];
                // The real call; a_tmp and tau are only read, c_tmp is written.
                if (IntPtr.Size == 4)
                    F08AGFT32(ref call_vendor_boolean_int, ref sorder, side_tmp, 1, trans_tmp, 1, ref m, ref n, ref k, a_tmp, ref lda, tau, c_tmp, ref ldc, work, ref lwork, out info);
                else
                    F08AGFT64(ref call_vendor_boolean_int, ref sorder, side_tmp, trans_tmp, ref m, ref n, ref k, a_tmp, ref lda, tau, c_tmp, ref ldc, work, ref lwork, out info, 1, 1);

                // Only the licence-key case gets its own text; any other nonzero info is printed
                // with an empty message, and the method still copies c back.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";
                    strhlp__4_msg = "f08ag";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp__4_msg + " returned with info = " + info + "\n");
                }
                // The check on c is repeated so the copy loop can index c up to ldc by max(1, n).
                if (c.Length != 0 || Math.Max(1, n) != 1)
                    if (c.GetLength(0) < ldc)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (c.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldc < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                // Undoes the [column, row] layout so the caller's c holds the product in row-major
                // form.
                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                    for (_nr = 0; _nr < ldc; _nr++)
                        for (_nc = 0; _nc < Math.Max(1, n); _nc++)
                            c[_nr, _nc] = c_tmp[_nc, _nr];
            }
            catch (SelteRia e)
            {
                // info comes from the exception's ErrorNumber, so an out-of-range k returns -6000.
                info = e.ErrorNumber;
                strhlp_msg_chk_mess = "f08ag";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "   Call to   " + strhlp_msg_chk_mess + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception returns -9000.
                info = -9000;
                strhlp__msg = "f08ag";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp__msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        ///  f08an solves a complex overdetermined or underdetermined linear system using a QR or LQ factorization of A.
        /// </summary>
        /// <param name="trans">
        /// Specifies whether A or its conjugate transpose is to be used.
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A.
        /// </param>
        /// <param name="nrhs">
        /// The number of right-hand sides. That is, the number of columns of the matrices B and X.
        /// </param>
        /// <param name="a">
        /// On entry: the m by n matrix A.
        /// On exit: a is overwritten by details of its QR or LQ factorization.
        /// </param>
        /// <param name="b">
        /// On entry: b must contain the right-hand side of the linear equation. b must be set to the  m by nrhs matrix B.
        /// On exit: b is overwritten as follows: B is overwritten by x, the solution matrix.
        /// </param>
        /// <param name="info">
        /// info is an output of f08an.
        /// </param>
        public static void f08an(string trans, int m, int n, int nrhs, Complex[,] a, Complex[,] b, out int info)
        {
            // Complex counterpart of f08aa: the same sizes, checks and copies, with Complex
            // arrays, a Complex workspace, and trans limited to 'N' or 'C'.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] traw;
            byte[] trans_tmp;
            int lda;
            int ldb;
            int lwork;
            Complex[,] a_tmp;
            int s, j;
            Complex[,] b_tmp;
            int j_nr;
            Complex[] work;
            string strhlp_msg, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_4_msg, strhlp_msg_chk_mess, strhlp_1_msg;
            int j_nc, s_nr, s_nc;

            try
            {

                // trans is cut to its first letter, upper-cased; "conjugate" becomes "C", and an
                // empty string becomes a blank that fails the trans check.
                if (trans.Length == 0)
                    trans = " ";
                else
                    trans = trans.Substring(0, 1).ToUpper();
                sorder = 1;
                traw = new byte[1];
                trans_tmp = MelraFen.GetByteArrayFromString(trans, 1, traw);
                // A has m rows, clamped to at least 1 so the temporary can be allocated before m
                // is validated.
                lda = Math.Max(1, m);
                // ldb leaves room for n solution rows as well as m right-hand-side rows: m = 2, n
                // = 4 gives ldb = 4.
                ldb = Math.Max(Math.Max(1, m), n);
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);

                // The same size rules as f08aa, applied to the Complex array a.
                if ((a.Length != 0) || (Math.Max(1, n) != 1))
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex elements are placed [column, row] in a_tmp, the same index layout as the
                // real case, with leading dimension lda.
                a_tmp = new Complex[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (j_nr = 0; j_nr < Math.Max(1, n); j_nr++)
                            a_tmp[j_nr, j] = a[j, j_nr];

                // b is checked against ldb rows and max(1, nrhs) columns, exactly as in f08aa.
                if ((b.Length != 0) || (Math.Max(1, nrhs) != 1))
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, nrhs))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, nrhs) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // b_tmp is [column, row] with leading dimension ldb; every row of b up to ldb is
                // copied in.
                b_tmp = new Complex[Math.Max(1, nrhs), ldb];
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (s = 0; s < ldb; s++)
                        for (s_nc = 0; s_nc < Math.Max(1, nrhs); s_nc++)
                            b_tmp[s_nc, s] = b[s, s_nc];

                // The query array holds two Complex values; the size comes back in the real part
                // of work[0].
                lwork = -1;
                work = new Complex[2];

                // Unlike f08aa, 'T' is rejected here; only 'N' or 'C' pass after the first
                // character is upper-cased.
                if (!((trans == "N") || (trans == "C")))
                {
                    strhlp_msg = " : parameter  trans has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                }
                if (!(m >= 0))
                {
                    strhlp__msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_2_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(nrhs >= 0))
                {
                    strhlp_3_msg = " : parameter  nrhs has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }

                // Query call: lwork is -1, so only the workspace size is read from it.
                if (IntPtr.Size == 4)
                    F08ANFT32(ref call_vendor_boolean_int, ref sorder, trans_tmp, 1, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info);
                else
                    F08ANFT64(ref call_vendor_boolean_int, ref sorder, trans_tmp, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info, 1);
                // The required size is the real part of work[0], truncated to int; the imaginary
                // part is ignored.
                lwork = (int)work[0].re;
                work = new Complex[lwork];
                if (IntPtr.Size == 4)
                    F08ANFT32(ref call_vendor_boolean_int, ref sorder, trans_tmp, 1, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info);
                else
                    F08ANFT64(ref call_vendor_boolean_int, ref sorder, trans_tmp, ref m, ref n, ref nrhs, a_tmp, ref lda, b_tmp, ref ldb, work, ref lwork, out info, 1);

                // As in f08aa, a nonzero info only produces a warning, and the copy-back still
                // runs.
                if (info != 0)
                {

                    strhlp_msg_chk_mess = "";

                    strhlp_1_msg = "f08an";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info names the zero diagonal element of the triangular factor, as
                    // in f08aa.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("Diagonal element {0} of the triangular factor of A is\nzero, so that A does not have full rank; the least squares solution could\nnot be computed.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_1_msg + " returned with info = " + info + "\n");
                }

                // Repeated check so the copy loop stays within a's bounds.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Copies the factorization back into a, undoing the transposition.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j_nc = 0; j_nc < lda; j_nc++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a[j_nc, j] = a_tmp[j, j_nc];
                if (b.Length != 0 || Math.Max(1, nrhs) != 1)
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, nrhs))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, nrhs) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // All ldb rows of b are returned, including rows beyond m when n > m.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (s_nr = 0; s_nr < ldb; s_nr++)
                        for (j_nc = 0; j_nc < Math.Max(1, nrhs); j_nc++)
                            b[s_nr, j_nc] = b_tmp[j_nc, s_nr];
            }
            catch (SelteRia e)
            {
                // ErrorNumber of the SelteRia becomes info, for example -6000 for an invalid
                // option.
                info = e.ErrorNumber;
                strhlp_4_msg = "f08an";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_4_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception is reported as -9000.
                info = -9000;
                strhlp_msg_chk_mess = "f08an";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_msg_chk_mess + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08be computes a QR factorization with column pivoting of a real rectangular matrix.
        /// </summary>
        /// <param name="m">
        /// The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A.
        /// </param>
        /// <param name="a">
        ///  On entry: The m by n matrix A
        ///  On exit: a is overwritten by the factorization.
        /// </param>
        /// <param name="jpvt">
        /// On exit: the ith column of A is moved to the jpvt[i-1]
        /// column of AP, for i=1,2,…,n.
        /// </param>
        /// <param name="tau">
        /// tau holds further details of the orthogonal matrix Q.
        /// </param>
        /// <param name="info">
        /// info is an output of f08be.
        /// </param>
        public static void f08be(int m, int n, double[,] a, int[] jpvt, double[] tau, out int info)
        {
            // Unlike f08bf, this wrapper makes a single native call with a fixed workspace of 3*n
            // doubles and no lwork. jpvt and tau go to the routine as supplied, with no copies and
            // no size checks; only a is transposed in and out.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder, lda, j;
            double[,] a_tmp;
            int work_dim;
            double[] work;
            string strhlp_msg_chk_mess, strhlp_1_msg, strhlp_2_msg, strhlp_3_msg, strhlp_msg, strhlp__1_msg;
            int j_nr, s_nr, s_nc;

            try
            {
                // sorder is 1, as in every wrapper that passes it.
                sorder = 1;
                lda = Math.Max(1, m);
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // a must be at least max(1, m) by max(1, n) unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Column-major copy of A with leading dimension lda; for m = 2, n = 3, a_tmp is 3
                // by 2.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (j_nr = 0; j_nr < Math.Max(1, n); j_nr++)
                            a_tmp[j_nr, j] = a[j, j_nr];
                // The workspace is sized here rather than queried: n = 4 gives 12 doubles and n =
                // 0 an empty array. This test runs before the n check, so a negative n is reported
                // here as -8000 rather than as -6000.
                work_dim = 3 * n;
                if (work_dim < 0)
                    throw new SelteRia("The expression 3*n evaluates to a negative value", -8000);
                work = new double[work_dim];

                // m has not been tested before this point; a negative m only affected lda, which
                // was clamped to 1.
                if (!(m >= 0))
                {
                    strhlp_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp__1_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                }

                // One call does the factorization: a_tmp is overwritten, and jpvt and tau are
                // filled in place.
                if (IntPtr.Size == 4)
                    F08BEFT32(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, out info);
                else
                    F08BEFT64(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, out info);

                // Any nonzero info, positive or negative, is printed with an empty message unless
                // it is -399, the licence-key case.
                if (info != 0)
                {
                    strhlp_2_msg = "";
                    strhlp_3_msg = "f08be";
                    if (info == -399)
                        strhlp_2_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    PrintManager.Warning("\n  Message \n" + strhlp_2_msg + "\n    Call to    " + strhlp_3_msg + " returned with info = " + info + "\n");
                }
                // Repeated check before copying back into a.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                // Returns the factorization from a_tmp to a in row-major order.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (s_nr = 0; s_nr < lda; s_nr++)
                        for (s_nc = 0; s_nc < Math.Max(1, n); s_nc++)
                            a[s_nr, s_nc] = a_tmp[s_nc, s_nr];
            }
            catch (SelteRia e)
            {
                // SelteRia errors, including the -8000 from a negative n, become info.
                info = e.ErrorNumber;
                strhlp_1_msg = "f08be";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "   Call to   " + strhlp_1_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_msg_chk_mess = "f08be";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_msg_chk_mess + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08bf computes the QR factorization with column pivoting of a real rectangular matrix.
        /// </summary>
        /// <param name="m">
        /// The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: The m by n matrix A
        /// On exit: a is overwritten by the factorization.
        /// </param>
        /// <param name="jpvt">
        /// On exit: the ith column of A is moved to the jpvt[i-1]
        /// column of AP, for i=1,2,…,n.
        /// </param>
        /// <param name="tau">
        /// tau holds further details of the orthogonal matrix Q.
        /// </param>
        /// <param name="info">
        /// info is an output of f08bf.
        /// </param>
        public static void f08bf(int m, int n, double[,] a, int[] jpvt, double[] tau, out int info)
        {
            // Same inputs and outputs as f08be, but the workspace is found with a size query
            // followed by a second call, as in f08aa.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder, lda, j, lwork;
            double[,] a_tmp;
            int i;
            double[] work;
            string strhlp_msg_chk_mess, strhlp_1_msg, strhlp_2_msg, strhlp_3_msg, strhlp_msg, strhlp__1_msg;
            int s_nr, s_nc;

            try
            {
                sorder = 1;
                lda = Math.Max(1, m);
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // a must be at least max(1, m) by max(1, n) unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // a_tmp holds A column by column; i runs over columns and j over rows.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];
                // Two-element query array; the size is read from work[0] after the first call.
                lwork = -1;
                work = new double[2];

                if (!(m >= 0))
                {
                    strhlp_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp__1_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                }

                // The first call only supplies the workspace size; m and n were validated just
                // above, so a negative value never reaches it.
                if (IntPtr.Size == 4)
                    F08BFFT32(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, ref lwork, out info);
                else
                    F08BFFT64(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, ref lwork, out info);
                // lwork is taken from work[0]: a returned 96.0 gives the second call 96 doubles.
                lwork = (int)work[0];
                work = new double[lwork];
                // The real factorization call; jpvt and tau are filled in place, as in f08be.
                if (IntPtr.Size == 4)
                    F08BFFT32(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, ref lwork, out info);
                else
                    F08BFFT64(ref call_vendor_boolean_int, ref sorder, ref m, ref n, a_tmp, ref lda, jpvt, tau, work, ref lwork, out info);

                // Nonzero info only produces a warning; a is still copied back.
                if (info != 0)
                {
                    strhlp_2_msg = "";
                    strhlp_3_msg = "f08bf";
                    if (info == -399)
                        strhlp_2_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    PrintManager.Warning("\n  Message \n" + strhlp_2_msg + "\n    Call to    " + strhlp_3_msg + " returned with info = " + info + "\n");
                }
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Copies the factored matrix back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (s_nr = 0; s_nr < lda; s_nr++)
                        for (s_nc = 0; s_nc < Math.Max(1, n); s_nc++)
                            a[s_nr, s_nc] = a_tmp[s_nc, s_nr];
            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_1_msg = "f08bf";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "   Call to   " + strhlp_1_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_msg_chk_mess = "f08bf";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_msg_chk_mess + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        ///  f08fa computes all the eigenvalues and, optionally, all the eigenvectors of a real symmetric matrix A.
        /// </summary>
        /// <param name="jobz">
        /// Indicates whether eigenvectors are computed.
        /// jobz ='N'
        /// Only eigenvalues are computed.
        /// jobz ='V'
        /// Eigenvalues and eigenvectors are computed.
        /// Constraint: jobz ='N' or 'V'.
        /// </param>
        /// <param name="uplo">
        /// Indicates whether the upper or lower triangular part of a  is stored.
        /// uplo ='U'
        /// The upper triangle of  A is stored.
        /// uplo ='L'
        /// The lower triangle of  A is stored.
        /// Constraint:  uplo ='U' or 'L'.
        /// </param>
        /// <param name="n">
        /// The order of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: the symmetric matrix A.
        /// If uplo = 'U', the upper triangular part of A must be stored and the elements of the array below the diagonal need not be set.
        /// If uplo = 'L', the lower triangular part of A must be stored and the elements of the array above the diagonal need not be set.
        /// </param>
        /// <param name="w">
        /// w contains the eigenvalues of the matrix A, with the eigenvalues stored in ascending order.
        /// </param>
        /// <param name="info">
        /// info is an output of f08fa.
        /// </param>
        public static void f08fa(string jobz, string uplo, int n, double[,] a, double[] w, out int info)
        {
            // Symmetric eigenvalue wrapper: a is square of order n, w goes straight to the native
            // routine, and a is copied back afterwards, so whatever the routine leaves in a_tmp
            // reaches the caller.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] jraw;
            byte[] jobz_tmp;
            byte[] uraw;
            byte[] uplo_tmp;
            int lda, lwork;
            double[,] a_tmp;
            int s_nr, s_nc;
            double[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_4_msg, strhlp_5_msg, strhlp__1_msg;

            try
            {
                // jobz and uplo are each cut to one upper-case letter, so "vectors" becomes "V"
                // and "lower" becomes "L"; empty strings become blanks that fail the checks.
                if (jobz.Length == 0)
                    jobz = " ";
                else
                    jobz = jobz.Substring(0, 1).ToUpper();
                if (uplo.Length == 0)
                    uplo = " ";
                else
                    uplo = uplo.Substring(0, 1).ToUpper();
                // sorder is 1 for both native calls.
                sorder = 1;
                jraw = new byte[1];
                jobz_tmp = MelraFen.GetByteArrayFromString(jobz, 1, jraw);
                uraw = new byte[1];
                uplo_tmp = MelraFen.GetByteArrayFromString(uplo, 1, uraw);
                // A is n by n, so lda = max(1, n) serves for both dimensions; n = 0 still gives a
                // 1 by 1 temporary.
                lda = Math.Max(1, n);
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // a_tmp is [column, row]; s_nc_tmp1 runs over rows and s_nc over columns.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (int s_nc_tmp1 = 0; s_nc_tmp1 < lda; s_nc_tmp1++)
                        for (s_nc = 0; s_nc < Math.Max(1, n); s_nc++)
                            a_tmp[s_nc, s_nc_tmp1] = a[s_nc_tmp1, s_nc];
                // Query setup for the workspace size.
                lwork = -1;
                work = new double[2];

                // jobz must be 'N' or 'V'; failures throw -6000 and are tested before uplo and n.
                if (!((jobz == "N") || (jobz == "V")))
                {
                    strhlp_msg_chk_mess = " : parameter  jobz has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                // uplo must be 'U' or 'L'; the choice is passed to the routine, but the whole
                // array is copied in both directions regardless.
                if (!((uplo == "U") || (uplo == "L")))
                {
                    strhlp__msg = " : parameter  uplo has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_2_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                // Size query first; w is already passed here and again in the real call below.
                if (IntPtr.Size == 4)
                    F08FAFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, w, work, ref lwork, out info);
                else
                    F08FAFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, uplo_tmp, ref n, a_tmp, ref lda, w, work, ref lwork, out info, 1, 1);
                // The workspace size is truncated from work[0]; the second call does the
                // eigenvalue computation.
                lwork = (int)work[0];
                work = new double[lwork];
                if (IntPtr.Size == 4)
                    F08FAFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, w, work, ref lwork, out info);
                else
                    F08FAFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, uplo_tmp, ref n, a_tmp, ref lda, w, work, ref lwork, out info, 1, 1);

                // Nonzero info only triggers a warning; the copy-back below still runs.
                if (info != 0)
                {

                    strhlp_msg_chk_mess = "";

                    strhlp_4_msg = "f08fa";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is the count of off-diagonal elements that did not converge
                    // and is inserted into the message.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("The algorithm failed to converge; {0} off-diagonal\nelements of an intermediate tridia" +
                            "gonal form did not converge to zero.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_4_msg + " returned with info = " + info + "\n");
                }

                // This block form of the repeated check behaves like the else-if chain used on
                // entry: the first failing condition throws.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // The copy-back runs even after a positive info, so a holds whatever the routine
                // wrote before it stopped.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (s_nr = 0; s_nr < lda; s_nr++)
                        for (s_nc = 0; s_nc < Math.Max(1, n); s_nc++)
                            a[s_nr, s_nc] = a_tmp[s_nc, s_nr];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp__1_msg = "f08fa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp__1_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_5_msg = "f08fa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_5_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08fb computes selected eigenvalues and, optionally, eigenvectors of a real symmetric matrix
        /// A.
        /// </summary>
        /// <param name="jobz">
        /// Indicates whether eigenvectors are computed.
        /// </param>
        /// <param name="range">
        /// If range ='A', all eigenvalues will be found.
        /// Constraint: range ='A', 'V' or 'I'.
        /// </param>
        /// <param name="uplo">
        /// Indicates whether the upper or lower triangular part of a is stored.
        /// Constraint: uplo ='U' or 'L'.
        /// </param>
        /// <param name="n">
        /// The order of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: the symmetric matrix A.
        /// If uplo = 'U', the upper triangular part of A must be stored and the elements of the array below the diagonal need not be set.
        /// If uplo = 'L', the lower triangular part of A must be stored and the elements of the array above the diagonal need not be set.
        /// </param>
        /// <param name="vl">
        /// If range ='A' or 'I', vl is not referenced.
        /// If range ='V', the lower bound of the interval to be searched for eigenvalues.
        /// Constraint: vl &lt; vu.
        /// </param>
        /// <param name="vu">
        /// If range ='A' or 'I', vu is not referenced.
        /// If range ='V', the upper bound of the interval to be searched for eigenvalues.
        /// Constraint: vl &lt; vu.
        /// </param>
        /// <param name="il">
        /// If range ='A' or 'V', il is not referenced.
        /// If range ='I', the index (in ascending order) of the smallest eigenvalue to be found.
        /// Constraint: 1≤ il ≤ iu ≤ n if n>0; il = 1 and iu = 0 if n = 0.
        /// </param>
        /// <param name="iu">
        /// If range ='A' or 'V', iu is not referenced.
        /// If range ='I', the index (in ascending order) of the largest eigenvalue to be found.
        /// Constraint: 1≤ il ≤ iu ≤ n if n>0; il = 1 and iu = 0 if n = 0.
        /// </param>
        /// <param name="abstol">
        /// The absolute error tolerance for the eigenvalues.
        /// </param>
        /// <param name="m">
        /// The number of eigenvalues found.
        /// If range ='A', m=n.
        /// If range ='I', m=iu-il+ 1.
        /// </param>
        /// <param name="w">
        /// The eigenvalues in ascending order.
        /// </param>
        /// <param name="z">
        /// If jobz='V', z is set to the matrix Z, with the ith column of Z holding the eigenvector associated with w[i - 1], for i = 1,2,… ,m.
        /// If jobz = 'N', z is not referenced.
        /// </param>
        /// <param name="jfail">
        /// If jobz ='V', jfail contains the indices of the eigenvectors that failed to converge.
        /// If jobz ='N', jfail is not referenced.
        /// </param>
        /// <param name="info">
        /// info is an output of f08fb.
        /// </param>
        public static void f08fb(string jobz, string range, string uplo, int n, double[,] a, double vl, double vu, int il, int iu, double abstol, out int m, double[] w, double[,] z, int[] jfail, out int info)
        {
            // Selected-eigenvalue wrapper. Besides a, it builds a z temporary shaped by jobz and
            // an int workspace of max(1, 5n); w and jfail go straight to the native routine. m is
            // set to 0 on entry and is then assigned by the native call.
            m = 0; info = 0; bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] jraw;
            byte[] jobz_tmp;
            byte[] rraw;
            byte[] range_tmp;
            byte[] uraw;
            byte[] uplo_tmp;
            int lda, ldz, s_nc, lwork;
            double[,] a_tmp;
            int i, j;
            double[,] z_tmp;
            int[] iwork;
            double[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_msg, strhlp__1_msg, strhlp_4_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg, strhlp_8_msg, strhlp_9_msg, strhlp_10_msg;
            try
            {

                // Each of the three options keeps only its first character, upper-cased; an empty
                // string becomes a blank that its check rejects.
                if (jobz.Length == 0)
                    jobz = " ";
                else
                    jobz = jobz.Substring(0, 1).ToUpper();
                if (range.Length == 0)
                    range = " ";
                else
                    range = range.Substring(0, 1).ToUpper();
                if (uplo.Length == 0)
                    uplo = " ";
                else
                    uplo = uplo.Substring(0, 1).ToUpper();
                // sorder is 1 and the three one-byte arrays are what the routine receives.
                sorder = 1;
                jraw = new byte[1];
                jobz_tmp = MelraFen.GetByteArrayFromString(jobz, 1, jraw);
                rraw = new byte[1];
                range_tmp = MelraFen.GetByteArrayFromString(range, 1, rraw);
                uraw = new byte[1];
                uplo_tmp = MelraFen.GetByteArrayFromString(uplo, 1, uraw);
                // A is n by n with leading dimension max(1, n).
                lda = Math.Max(1, n);
                // When eigenvectors are requested, z needs max(1, n) rows; otherwise a single row
                // is used. An invalid jobz also falls into the 1-row branch before the jobz check
                // rejects it.
                ldz = 0;
                if (jobz == "V")
                    ldz = Math.Max(1, n);
                else
                    ldz = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // s_nc is the column count of z: max(1, n) for jobz = 'V', otherwise 1. For n = 4
                // and jobz = 'V', z_tmp is 4 by 4; for jobz = 'N' it is 1 by 1.
                s_nc = 0;
                if (jobz == "V")
                    s_nc = Math.Max(1, n);
                else
                    s_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Column-major copy of A; i runs over rows, j over columns.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (i = 0; i < lda; i++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a_tmp[j, i] = a[i, j];

                // z is output only: z_tmp is allocated [column, row] and is never filled from the
                // caller's z, and the caller's z is not checked until after the call.
                if (s_nc < 0)
                    throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldz < 0)
                    throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                z_tmp = new double[s_nc, ldz];

                // iwork holds max(1, 5n) ints: n = 3 gives 15, n = 0 gives 1.
                if (Math.Max(1, 5 * n) < 0)
                    throw new SelteRia("The expression Math.Max(1,(5*n)) evaluates to a negative value", -8000);
                iwork = new int[Math.Max(1, 5 * n)];

                // Query setup: the first call only reports the workspace size.
                lwork = -1;
                work = new double[2];

                // jobz must be 'N' or 'V'; the checks run in order jobz, range, uplo, n, then the
                // range-specific bounds.
                if (!((jobz == "N") || (jobz == "V")))
                {
                    strhlp_msg_chk_mess = " : parameter  jobz has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                // range must be 'A', 'V' or 'I'. The tests on vl, vu, il and iu below apply only
                // to the range that uses them, so with range = 'A' those values are passed through
                // unchecked.
                if (!((range == "A") || (range == "V") || (range == "I")))
                {
                    strhlp__msg = " : parameter  range has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((uplo == "U") || (uplo == "L")))
                {
                    strhlp_2_msg = " : parameter  uplo has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_3_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                // For range = 'V' the interval needs vl < vu, so equal bounds such as vl = vu =
                // 2.0 are rejected. This test throws first, so out-of-order bounds are reported
                // under vl.
                if (range == "V")
                    if (!(vl < vu))
                    {
                        strhlp_msg = " : parameter  vl has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                    }
                // The vu test repeats the same condition under the vu message.
                if (range == "V")
                    if (!(vl < vu))
                    {
                        strhlp__1_msg = " : parameter  vu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                    }
                // Index bounds for range = 'I' depend on n: with n = 0 only il = 1, iu = 0 is
                // accepted; with n > 0 they must satisfy 1 ≤ il ≤ iu ≤ n, so n = 5, il = 2, iu = 4
                // passes and il = 3, iu = 2 fails.
                if (range == "I" && n == 0)
                {
                    if (!(il == 1 && iu == 0))
                    {
                        strhlp_4_msg = " : parameter  il has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_4_msg, -6000);
                    }
                }
                else if (range == "I" && n > 0)
                {
                    if (!(1 <= il && il <= iu && iu <= n))
                    {
                        strhlp_msg = " : parameter  il has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                    }
                }
                if (range == "I" && n == 0)
                {
                    if (!(il == 1 && iu == 0))
                    {
                        strhlp_5_msg = " : parameter  iu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_5_msg, -6000);
                    }
                }
                else if (range == "I" && n > 0)
                {
                    if (!(1 <= il && il <= iu && iu <= n))
                    {
                        strhlp_10_msg = " : parameter  iu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_10_msg, -6000);
                    }
                }
                // m still holds the 0 set on entry, so with n already known to be non-negative
                // this condition is met; the native call assigns m afterwards.
                if (!(0 <= m && m <= n))
                {
                    strhlp_6_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_6_msg, -6000);
                }
                // m is an out argument of both native calls, so the query and the real call each
                // assign it; the caller gets the value left by the second call.
                if (IntPtr.Size == 4)
                    F08FBFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, range_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, iwork, jfail, out info);
                else
                    F08FBFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, range_tmp, uplo_tmp, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, iwork, jfail, out info, 1, 1, 1);
                // The workspace size is read and truncated from work[0]; the second call finds the
                // eigenvalues and, for jobz = 'V', fills z_tmp.
                lwork = (int)work[0];
                work = new double[lwork];
                if (IntPtr.Size == 4)
                    F08FBFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, range_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, iwork, jfail, out info);
                else
                    F08FBFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, range_tmp, uplo_tmp, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, iwork, jfail, out info, 1, 1, 1);

                // Nonzero info only triggers a warning; a and z are still copied back.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";

                    strhlp_7_msg = "f08fb";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is the count of eigenvectors that failed to converge and is
                    // inserted into the message.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("The algorithm failed to converge; {0} eigenvectors did\nnot converge.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_7_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before it is copied back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies the routine's final contents of a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (i = 0; i < lda; i++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a[i, j] = a_tmp[j, i];
                // The caller's z is checked only now, against ldz rows and s_nc columns. With jobz
                // = 'N' both are 1, so an empty z passes and is left untouched; with jobz = 'V'
                // and n = 4 it must be at least 4 by 4.
                if (z.Length != 0 || s_nc != 1)
                    if (z.GetLength(0) < ldz)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (z.GetLength(1) < s_nc)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldz < 0)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (s_nc < 0)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Transposes z_tmp back so column j of z holds column j of the result; all s_nc
                // columns are copied even when m is smaller than n.
                if (z.GetLength(0) > 0 && z.GetLength(1) > 0)
                    for (i = 0; i < ldz; i++)
                        for (j = 0; j < s_nc; j++)
                            z[i, j] = z_tmp[j, i];


            }
            catch (SelteRia e)
            {
                // SelteRia errors, such as a -6000 from the range bounds, become info.
                info = e.ErrorNumber;
                strhlp_8_msg = "f08fb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_8_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_9_msg = "f08fb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_9_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08fl computes the reciprocal condition numbers (sep) for the eigenvectors of a real symmetric or complex Hermitian matrix, or for the left or right singular vectors of a general matrix.
        /// </summary>
        /// <param name="job">
        /// job = 'E'
        /// The reciprocal condition numbers of the eigenvectors are computed.
        /// job ='L'
        /// The reciprocal condition numbers of the left singular vectors are computed.
        /// job ='R'
        /// The reciprocal condition numbers of the right singular vectors are computed.
        /// Constraint: job ='E', 'L' or 'R'.
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix.
        /// Constraint: m ≥ 0.
        /// </param>
        /// <param name="n">
        /// If job = 'L' or 'R', the number of columns of the matrix.
        /// Constraint: if job ='L' or 'R', n ≥ 0.
        /// </param>
        /// <param name="d">
        /// The eigenvalues if job = 'E', or the singular values if job = 'L' or 'R'.
        /// </param>
        /// <param name="sep">
        /// The reciprocal condition numbers of the vectors.
        /// </param>
        /// <param name="info">
        /// info is an output of f08fl.
        /// </param>
        public static void f08fl(string job, int m, int n, double[] d, double[] sep, out int info)
        {
            // Unlike the other wrappers, f08fl passes no matrix and no sorder and makes a single
            // native call without a workspace; d and sep go to the routine as given, with no
            // copies and no length checks here.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            byte[] jraw;
            byte[] job_tmp;
            string strhlp_msg_chk_mess, strhlp_msg, strhlp_1_msg, strhlp__msg;

            try
            {

                // job is cut to its first letter and upper-cased, so "eigen" becomes "E"; an empty
                // string becomes a blank that the job check rejects.
                if (job.Length == 0)
                    job = " ";
                else
                    job = job.Substring(0, 1).ToUpper();
                // The one-byte array from MelraFen.GetByteArrayFromString is what the native call
                // receives for job.
                jraw = new byte[1];
                job_tmp = MelraFen.GetByteArrayFromString(job, 1, jraw);
                // Same fixed true flag as in the other wrappers, passed first.
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);

                // job must be 'E', 'L' or 'R', otherwise -6000.
                if (!((job == "E") || (job == "L") || (job == "R")))
                {
                    strhlp_msg = " : parameter  job has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                }
                // m must be non-negative for every job.
                if (!(m >= 0))
                {
                    strhlp_1_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_1_msg, -6000);
                }
                // n is validated only for the singular-vector jobs 'L' and 'R'; with job = 'E' any
                // n, even a negative one, reaches the native call unchanged.
                if (job == "L" || job == "R")
                    if (!(n >= 0))
                    {
                        strhlp__msg = " : parameter  n has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                    }

                // The 32-bit import takes the job length right after job; the 64-bit one takes it
                // as the last argument.
                if (IntPtr.Size == 4)
                    F08FLFT32(ref call_vendor_boolean_int, job_tmp, 1, ref m, ref n, d, sep, out info);
                else
                    F08FLFT64(ref call_vendor_boolean_int, job_tmp, ref m, ref n, d, sep, out info, 1);

                // Only the licence-key case gets text; other nonzero values are printed with an
                // empty message. There is nothing to copy back, since sep is written in place.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";
                    strhlp__msg = "f08fl";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp__msg + " returned with info = " + info + "\n");
                }

            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_1_msg = "f08fl";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_1_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_msg_chk_mess = "f08fl";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_msg_chk_mess + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08fp computes selected eigenvalues and, optionally, eigenvectors of a complex Hermitian
        /// matrix A.
        /// </summary>
        /// <param name="jobz">
        /// Indicates whether eigenvectors are computed.
        /// Constraint: jobz ='N' or 'V'.
        /// </param>
        /// <param name="range">
        /// If range ='A', all eigenvalues will be found.
        /// Constraint: range ='A', 'V' or 'I'.
        /// </param>
        /// <param name="uplo">
        /// Indicates whether the upper or lower triangular part of a is stored.
        /// Constraint:  uplo ='U' or 'L'.
        /// </param>
        /// <param name="n">
        /// The order of the matrix A.
        /// </param>
        /// <param name="a">
        /// If uplo = 'U', the upper triangular part of A must be stored and the elements of the array below the diagonal need not be set.
        /// If uplo = 'L', the lower triangular part of A must be stored and the elements of the array above the diagonal need not be set.
        /// </param>
        /// <param name="vl">
        /// If range ='A' or 'I', vl is not referenced.
        /// If range ='V', the lower bound of the interval to be searched for eigenvalues.
        /// Constraint: vl &lt; vu.
        /// </param>
        /// <param name="vu">
        /// If range ='A' or 'I', vu is not referenced.
        /// If range ='V', the upper bound of the interval to be searched for eigenvalues.
        /// Constraint: vl &lt; vu.
        /// </param>
        /// <param name="il">
        /// If range ='A' or 'V', il is not referenced.
        /// If range ='I', the index (in ascending order) of the smallest eigenvalue to be found.
        /// Constraint: 1≤ il ≤ iu ≤ n if n>0; il = 1 and iu = 0 if n = 0.
        /// </param>
        /// <param name="iu">
        /// If range ='A' or 'V', iu is not referenced.
        /// If range ='I', the index (in ascending order) of the largest eigenvalue to be found.
        /// Constraint: 1≤ il ≤ iu ≤ n if n>0; il = 1 and iu = 0 if n = 0.
        /// </param>
        /// <param name="abstol">
        /// The absolute error tolerance for the eigenvalues.
        /// </param>
        /// <param name="m">
        /// The number of eigenvalues found.
        ///  If range ='A', m=n.
        ///  If range ='I', m=iu-il+1.
        /// </param>
        /// <param name="w">
        /// The eigenvalues in ascending order.
        /// </param>
        /// <param name="z">
        /// If jobz='V', z is set to the matrix Z, with the ith column of Z holding the eigenvector associated with w[i - 1], for i = 1,2,… ,m.
        /// If jobz ='N', z is not referenced.
        /// </param>
        /// <param name="jfail">
        /// If jobz = 'V', jfail contains the indices of the eigenvectors that failed to converge.
        /// If jobz ='N' then jfail is not referenced.
        /// </param>
        /// <param name="info">
        /// info is an output of f08fp.
        /// </param>
        public static void f08fp(string jobz, string range, string uplo, int n, Complex[,] a, double vl, double vu,
            int il, int iu, double abstol, out int m, double[] w, Complex[,] z, int[] jfail, out int info)
        {
            // Hermitian counterpart of f08fb: the same option handling, range checks and z shape
            // rules, with Complex a and z, a Complex workspace, and an extra real rwork of max(1,
            // 7n). w stays real.
            m = 0; info = 0; bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] jraw;
            byte[] jobz_tmp;
            byte[] rraw;
            byte[] range_tmp;
            byte[] uraw;
            byte[] uplo_tmp;
            int lda, ldz, s_nc, lwork;
            Complex[,] a_tmp;
            int i, j;
            Complex[,] z_tmp;
            double[] rwork;
            int[] iwork;
            Complex[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_4_msg, strhlp_msg, strhlp__1_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg, strhlp_8_msg, strhlp_9_msg, strhlp_10_msg;

            try
            {

                // The three options are each cut to one upper-case letter as in f08fb.
                if (jobz.Length == 0)
                    jobz = " ";
                else
                    jobz = jobz.Substring(0, 1).ToUpper();
                if (range.Length == 0)
                    range = " ";
                else
                    range = range.Substring(0, 1).ToUpper();
                if (uplo.Length == 0)
                    uplo = " ";
                else
                    uplo = uplo.Substring(0, 1).ToUpper();
                sorder = 1;
                jraw = new byte[1];
                jobz_tmp = MelraFen.GetByteArrayFromString(jobz, 1, jraw);
                rraw = new byte[1];
                range_tmp = MelraFen.GetByteArrayFromString(range, 1, rraw);
                uraw = new byte[1];
                uplo_tmp = MelraFen.GetByteArrayFromString(uplo, 1, uraw);
                // A is n by n with leading dimension max(1, n).
                lda = Math.Max(1, n);
                // z needs max(1, n) rows for jobz = 'V', otherwise 1.
                ldz = 0;
                if (jobz == "V")
                    ldz = Math.Max(1, n);
                else
                    ldz = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // The column count of z follows the same rule, so z is max(1, n) square for 'V'
                // and 1 by 1 otherwise.
                s_nc = 0;
                if (jobz == "V")
                    s_nc = Math.Max(1, n);
                else
                    s_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex copy of A in [column, row] layout.
                a_tmp = new Complex[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (i = 0; i < lda; i++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a_tmp[j, i] = a[i, j];

                // z is output only: z_tmp is not filled from the caller's z, and z is checked only
                // after the call.
                if (s_nc < 0)
                    throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldz < 0)
                    throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                z_tmp = new Complex[s_nc, ldz];

                // rwork is max(1, 7n) doubles and iwork max(1, 5n) ints: n = 4 gives 28 and 20, n
                // = 0 gives 1 and 1.
                if (Math.Max(1, 7 * n) < 0)
                    throw new SelteRia("The expression Math.Max(1,(7*n)) evaluates to a negative value", -8000);
                rwork = new double[Math.Max(1, 7 * n)];
                if (Math.Max(1, 5 * n) < 0)
                    throw new SelteRia("The expression Math.Max(1,(5*n)) evaluates to a negative value", -8000);
                iwork = new int[Math.Max(1, 5 * n)];

                // Query setup with two Complex elements.
                lwork = -1;
                work = new Complex[2];

                // The option and bound checks follow the same order and rules as in f08fb, each
                // throwing -6000.
                if (!((jobz == "N") || (jobz == "V")))
                {
                    strhlp_msg_chk_mess = " : parameter  jobz has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((range == "A") || (range == "V") || (range == "I")))
                {
                    strhlp__msg = " : parameter  range has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((uplo == "U") || (uplo == "L")))
                {
                    strhlp_2_msg = " : parameter  uplo has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_3_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                // For range = 'V', vl < vu is required and the vl test throws first, so
                // out-of-order bounds are reported under vl.
                if (range == "V")
                    if (!(vl < vu))
                    {
                        strhlp_msg = " : parameter  vl has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                    }
                if (range == "V")
                    if (!(vl < vu))
                    {
                        strhlp__1_msg = " : parameter  vu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                    }
                // For range = 'I': n = 0 requires il = 1 and iu = 0; n > 0 requires 1 ≤ il ≤ iu ≤
                // n.
                if (range == "I" && n == 0)
                {
                    if (!(il == 1 && iu == 0))
                    {
                        strhlp_4_msg = " : parameter  il has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_4_msg, -6000);
                    }
                }
                else if (range == "I" && n > 0)
                {
                    if (!(1 <= il && il <= iu && iu <= n))
                    {
                        strhlp_msg = " : parameter  il has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_msg, -6000);
                    }
                }
                if (range == "I" && n == 0)
                {
                    if (!(il == 1 && iu == 0))
                    {
                        strhlp_5_msg = " : parameter  iu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_5_msg, -6000);
                    }
                }
                else if (range == "I" && n > 0)
                {
                    if (!(1 <= il && il <= iu && iu <= n))
                    {
                        strhlp_10_msg = " : parameter  iu has invalid value";
                        throw new SelteRia("Invalid Parameters  " + strhlp_10_msg, -6000);
                    }
                }
                // m still holds its entry value of 0 here; the native call assigns it.
                if (!(0 <= m && m <= n))
                {
                    strhlp_6_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_6_msg, -6000);
                }
                // rwork, iwork and jfail are passed to both calls as they are.
                if (IntPtr.Size == 4)
                    F08FPFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, range_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, rwork, iwork, jfail, out info);
                else
                    F08FPFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, range_tmp, uplo_tmp, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, rwork, iwork, jfail, out info, 1, 1, 1);
                // The workspace size is the real part of work[0], truncated to int.
                lwork = (int)work[0].re;
                work = new Complex[lwork];
                if (IntPtr.Size == 4)
                    F08FPFT32(ref call_vendor_boolean_int, ref sorder, jobz_tmp, 1, range_tmp, 1, uplo_tmp, 1, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, rwork, iwork, jfail, out info);
                else
                    F08FPFT64(ref call_vendor_boolean_int, ref sorder, jobz_tmp, range_tmp, uplo_tmp, ref n, a_tmp, ref lda, ref vl, ref vu, ref il, ref iu, ref abstol, out m, w, z_tmp, ref ldz, work, ref lwork, rwork, iwork, jfail, out info, 1, 1, 1);

                // Nonzero info only triggers a warning; the copy-back still runs.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";

                    strhlp_7_msg = "f08fp";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is the count of eigenvectors that did not converge.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("The algorithm failed to converge; {0} eigenvectors did\nnot converge.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_7_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before the copy-back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (i = 0; i < lda; i++)
                        for (j = 0; j < Math.Max(1, n); j++)
                            a[i, j] = a_tmp[j, i];
                // z is checked against ldz by s_nc only now; with jobz = 'N' an empty z passes and
                // is left alone.
                if (z.Length != 0 || s_nc != 1)
                    if (z.GetLength(0) < ldz)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (z.GetLength(1) < s_nc)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldz < 0)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (s_nc < 0)
                        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Transposes the Complex results back into z, all s_nc columns.
                if (z.GetLength(0) > 0 && z.GetLength(1) > 0)
                    for (i = 0; i < ldz; i++)
                        for (j = 0; j < s_nc; j++)
                            z[i, j] = z_tmp[j, i];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_8_msg = "f08fp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_8_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_9_msg = "f08fp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_9_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08kb computes the singular value decomposition (SVD) of a real rectangular matrix
        /// </summary>
        /// <param name="jobu">
        /// jobu = 'A'
        /// The entire matrix U is returned in the array u.
        /// jobu = 'S'
        /// The first  min(m,n) columns of U are returned in the array u.
        /// jobu = 'O'
        /// The first  min(m,n) columns of U are overwritten on the array a.
        /// jobu = 'N'
        /// No columns of U are computed.
        /// Constraint: jobu = 'A', 'S', 'O' or 'N'.
        /// </param>
        /// <param name="jobvt">
        /// jobvt = 'A'
        /// The entire matrix VT is returned in the array vt.
        /// jobvt = 'S'
        /// The first  min(m,n) rows of VT are returned in the array vt.
        /// jobvt = 'O'
        /// The first  min(m,n) rows of VT are overwritten on the array a.
        /// jobvt = 'N'
        /// No rows of VT are computed.
        /// Constraint:  jobvt = 'A', 'S', 'O' or 'N'.
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: the m by n matrix A.
        /// On exit: a is overwritten.
        /// If jobu ='O', A is overwritten with the first min(m,n) columns of U (the left singular vectors, stored columnwise);
        /// if  jobvt ='O', A is overwritten with the first min(m,n) rows of VT (the right singular vectors, stored rowwise);
        /// if  jobu ≠ 'O'  and  jobvt ≠ 'O' , the contents of A are destroyed.
        /// </param>
        /// <param name="s">
        /// The singular values, sorted so that  s(i)≥s(i+1).
        /// </param>
        /// <param name="u">
        /// If jobu = 'A', u contains the m by m orthogonal matrix U;
        /// if  jobu = 'S', u contains the first  min(m,n) columns of U;
        /// if  jobu = 'N' or 'O', u is not referenced.
        /// </param>
        /// <param name="vt">
        /// If jobvt = 'A', vt contains the n by n orthogonal matrix VT;
        /// if  jobvt = 'S', vt contains the first  min(m,n) rows of VT;
        /// if  jobvt = 'N' or 'O', vt is not referenced.
        /// </param>
        /// <param name="info">
        /// info is an output of f08kb.
        /// </param>
        public static void f08kb(string jobu, string jobvt, int m, int n, double[,] a, double[] s, double[,] u, double[,] vt, out int info)
        {
            // SVD wrapper whose output shapes depend on jobu and jobvt. ldu, u_nc, ldvt and vt_nc
            // are chosen from them, u_tmp and vt_tmp are allocated in [column, row] form, and
            // after the call a, u and vt are all copied back, each only after its own size check
            // passes.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] jraw;
            byte[] jobu_tmp;
            byte[] j_0raw;
            byte[] jobvt_tmp;
            int lda, ldu, u_nc, ldvt, vt_nc, lwork;
            double[,] a_tmp;
            int j, i;
            double[,] u_tmp, vt_tmp;
            double[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp__1_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;

            try
            {

                // jobu and jobvt each keep one upper-case letter; an empty string becomes a blank
                // that its check rejects.
                if (jobu.Length == 0)
                    jobu = " ";
                else
                    jobu = jobu.Substring(0, 1).ToUpper();
                if (jobvt.Length == 0)
                    jobvt = " ";
                else
                    jobvt = jobvt.Substring(0, 1).ToUpper();
                // sorder is 1 for both native calls.
                sorder = 1;
                jraw = new byte[1];
                jobu_tmp = MelraFen.GetByteArrayFromString(jobu, 1, jraw);
                j_0raw = new byte[1];
                jobvt_tmp = MelraFen.GetByteArrayFromString(jobvt, 1, j_0raw);
                // A is m by n, so a needs max(1, m) rows and max(1, n) columns.
                lda = Math.Max(1, m);
                // u needs max(1, m) rows when jobu is 'A' or 'S'; for any other letter the row
                // count is 1.
                ldu = 0;
                if (jobu == "A")
                    ldu = Math.Max(1, m);
                else if (jobu == "S")
                    ldu = Math.Max(1, m);
                else
                    ldu = 1;
                // ldvt, the row count of vt, is max(1, n) for 'A' and max(1, min(m, n)) for 'S': m
                // = 5, n = 3 gives 3 in both cases, while m = 2, n = 3 gives 3 and 2.
                ldvt = 0;
                if (jobvt == "A")
                    ldvt = Math.Max(1, n);
                else if (jobvt == "S")
                    ldvt = Math.Max(1, Math.Min(m, n));
                else
                    ldvt = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // u_nc is the column count of u: max(1, m) for 'A', max(1, min(m, n)) for 'S',
                // else 1. With m = 5, n = 3 and jobu = 'S', u must be at least 5 by 3.
                u_nc = 0;
                if (jobu == "A")
                    u_nc = Math.Max(1, m);
                else if (jobu == "S")
                    u_nc = Math.Max(1, Math.Min(m, n));
                else
                    u_nc = 1;
                // vt_nc is max(1, n) for both 'A' and 'S', so vt needs n columns whenever it is
                // requested; m = 5, n = 3, jobvt = 'S' gives a 3 by 3 vt.
                vt_nc = 0;
                if (jobvt == "A")
                    vt_nc = Math.Max(1, n);
                else if (jobvt == "S")
                    vt_nc = Math.Max(1, n);
                else
                    vt_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Column-major copy of A; j runs over rows, i over columns.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // Each count here comes from Math.Max(1, …) or is 1, so the temporaries can be
                // allocated; u_tmp and vt_tmp start as zeros and are not filled from the caller's
                // u and vt.
                if (u_nc < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldu < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vt_nc < 0)
                    throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvt < 0)
                    throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // u_tmp and vt_tmp are [column, row], so the routine sees them column-major with
                // leading dimensions ldu and ldvt.
                u_tmp = new double[u_nc, ldu];
                vt_tmp = new double[vt_nc, ldvt];

                // Query setup for the workspace size.
                lwork = -1;
                work = new double[2];

                // jobu and jobvt each accept 'A', 'S', 'O' or 'N'. The sizes above were computed
                // before these checks, so an invalid letter has already fallen into the 1-row,
                // 1-column branch.
                if (!((jobu == "A") || (jobu == "S") || (jobu == "O") || (jobu == "N")))
                {
                    strhlp_msg_chk_mess = " : parameter  jobu has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvt == "A") || (jobvt == "S") || (jobvt == "O") || (jobvt == "N")))
                {
                    strhlp__msg = " : parameter  jobvt has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                // A negative m or n is rejected with -6000 before any native call.
                if (!(m >= 0))
                {
                    strhlp_2_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_3_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }

                // s is passed to both calls as it is; u_tmp and vt_tmp are written by the routine.
                if (IntPtr.Size == 4)
                    F08KBFT32(ref call_vendor_boolean_int, ref sorder, jobu_tmp, 1, jobvt_tmp, 1, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, out info);
                else
                    F08KBFT64(ref call_vendor_boolean_int, ref sorder, jobu_tmp, jobvt_tmp, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, out info, 1, 1);
                // The workspace size is truncated from work[0]; the second call computes the
                // decomposition.
                lwork = (int)work[0];
                work = new double[lwork];
                if (IntPtr.Size == 4)
                    F08KBFT32(ref call_vendor_boolean_int, ref sorder, jobu_tmp, 1, jobvt_tmp, 1, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, out info);
                else
                    F08KBFT64(ref call_vendor_boolean_int, ref sorder, jobu_tmp, jobvt_tmp, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, out info, 1, 1);

                // Nonzero info only triggers a warning; all three matrices are still copied back.
                if (info != 0)
                {
                    strhlp__1_msg = "";

                    strhlp_5_msg = "f08kb";
                    if (info == -399)
                        strhlp__1_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // The positive-info text has no placeholder, so the count of unconverged
                    // superdiagonals appears only in the "info =" part of the warning.
                    if (info > 0)
                        strhlp__1_msg = string.Format("If F08KB did not converge, info specifies how many superdiagonals of an\nintermediate bidia" +
                            "gonal form did not converge to zero.",
                            new object[] { });
                    PrintManager.Warning("\n  Message \n" + strhlp__1_msg + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before the copy-back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // a is always copied back, because with jobu or jobvt = 'O' this is how the caller
                // receives those vectors.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // The caller's u is checked against ldu by u_nc; with jobu = 'N' or 'O' both are
                // 1, so an empty u is accepted and left alone.
                if (u.Length != 0 || u_nc != 1)
                    if (u.GetLength(0) < ldu)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (u.GetLength(1) < u_nc)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldu < 0)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (u_nc < 0)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Transposes u_tmp back into u, all ldu rows and u_nc columns.
                if (u.GetLength(0) > 0 && u.GetLength(1) > 0)
                    for (j = 0; j < ldu; j++)
                        for (i = 0; i < u_nc; i++)
                            u[j, i] = u_tmp[i, j];
                // vt is checked against ldvt by vt_nc, with the same allowance for an empty vt
                // when jobvt is 'N' or 'O'.
                if (vt.Length != 0 || vt_nc != 1)
                    if (vt.GetLength(0) < ldvt)
                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (vt.GetLength(1) < vt_nc)
                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldvt < 0)
                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (vt_nc < 0)
                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Transposes vt_tmp back into vt.
                if (vt.GetLength(0) > 0 && vt.GetLength(1) > 0)
                    for (j = 0; j < ldvt; j++)
                        for (i = 0; i < vt_nc; i++)
                            vt[j, i] = vt_tmp[i, j];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08kb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08kb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08kp computes the singular value decomposition (SVD) of a complex rectangular matrix
        /// </summary>
        /// <param name="jobu">
        /// jobu = 'A'
        /// The entire matrix  U is returned by f08kp.
        /// jobu = 'S'
        /// The first  min(m,n) columns of U are returned in the array u.
        /// jobu = 'O'
        /// The first  min(m,n) columns of U are overwritten on the array a.
        /// jobu = 'N'
        /// No columns of U are computed.
        /// Constraint: jobu = 'A', 'S', 'O' or 'N'.
        /// </param>
        /// <param name="jobvt">
        /// jobvt = 'A'
        /// The entire matrix VH is returned by f08kp.
        /// jobvt = 'S'
        /// The first  min(m,n) rows of VH are returned by f08kp in the array vt.
        /// jobvt = 'O'
        /// The first  min(m,n) rows of VH are overwritten on the array a.
        /// jobvt = 'N'
        /// No rows of VH are computed.
        /// Constraint: jobvt = 'A', 'S', 'O' or 'N'.
        /// </param>
        /// <param name="m">
        /// The number of rows of the matrix A.
        /// </param>
        /// <param name="n">
        /// The number of columns of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: the m by n matrix A.
        /// On exit: a is overwritten.
        /// If jobu ='O', A is overwritten with the first min(m,n) columns of U holding the left singular vectors stored columnwise;
        /// if jobvt ='O', A is overwritten with the first min(m,n) rows of VH holding the right singular vectors stored rowwise;
        /// if jobu ≠ 'O' and jobvt ≠ 'O', the contents of A are destroyed.
        /// </param>
        /// <param name="s">
        /// The singular values in decreasing order.
        /// </param>
        /// <param name="u">
        /// If jobu = 'A', u contains the m by m unitary matrix U.
        /// If jobu = 'S', u contains the first  min(m,n) columns of U.
        /// If jobu = 'N' or 'O', u is not referenced.
        /// </param>
        /// <param name="vt">
        /// If jobvt = 'A', vt contains the n by n unitary matrix VH.
        /// If jobvt = 'S', vt contains the first  min(m,n) rows of VH.
        /// If jobvt = 'N' or 'O', vt is not referenced.
        /// </param>
        /// <param name="info">
        /// info is an output of f08kp.
        /// </param>
        public static void f08kp(string jobu, string jobvt, int m, int n, Complex[,] a, double[] s, Complex[,] u, Complex[,] vt, out int info)
        {
            // Complex SVD wrapper with the same shape rules as f08kb. It differs in using Complex
            // arrays, a Complex workspace sized from the real part of work[0], and a real rwork of
            // max(1, 5·min(m, n)) doubles; s stays real.
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] jraw;
            byte[] jobu_tmp;
            byte[] j_0raw;
            byte[] jobvt_tmp;
            int lda, ldu, u_nc, ldvt, vt_nc, lwork, j, i;
            Complex[,] a_tmp;
            double[] rwork;
            Complex[,] u_tmp, vt_tmp;
            Complex[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;

            try
            {

                // jobu and jobvt keep one upper-case letter each.
                if (jobu.Length == 0)
                    jobu = " ";
                else
                    jobu = jobu.Substring(0, 1).ToUpper();
                if (jobvt.Length == 0)
                    jobvt = " ";
                else
                    jobvt = jobvt.Substring(0, 1).ToUpper();
                sorder = 1;
                jraw = new byte[1];
                jobu_tmp = MelraFen.GetByteArrayFromString(jobu, 1, jraw);
                j_0raw = new byte[1];
                jobvt_tmp = MelraFen.GetByteArrayFromString(jobvt, 1, j_0raw);
                // A is m by n with leading dimension max(1, m).
                lda = Math.Max(1, m);
                ldu = 0;
                if (jobu == "A")
                    ldu = Math.Max(1, m);
                else if (jobu == "S")
                    ldu = Math.Max(1, m);
                else
                    ldu = 1;
                // ldvt is max(1, n) for 'A' and max(1, min(m, n)) for 'S', otherwise 1; m = 2, n =
                // 3 and 'S' give 2.
                ldvt = 0;
                if (jobvt == "A")
                    ldvt = Math.Max(1, n);
                else if (jobvt == "S")
                    ldvt = Math.Max(1, Math.Min(m, n));
                else
                    ldvt = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // u_nc is max(1, m) for 'A', max(1, min(m, n)) for 'S', otherwise 1; vt_nc below
                // is max(1, n) for both 'A' and 'S'.
                u_nc = 0;
                if (jobu == "A")
                    u_nc = Math.Max(1, m);
                else if (jobu == "S")
                    u_nc = Math.Max(1, Math.Min(m, n));
                else
                    u_nc = 1;
                vt_nc = 0;
                if (jobvt == "A")
                    vt_nc = Math.Max(1, n);
                else if (jobvt == "S")
                    vt_nc = Math.Max(1, n);
                else
                    vt_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex copy of A in [column, row] layout.
                a_tmp = new Complex[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // u_tmp and vt_tmp are output only and are not filled from the caller's arrays.
                if (u_nc < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldu < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vt_nc < 0)
                    throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvt < 0)
                    throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                u_tmp = new Complex[u_nc, ldu];
                vt_tmp = new Complex[vt_nc, ldvt];

                // rwork holds max(1, 5·min(m, n)) doubles: m = 4, n = 6 gives 20, m = 0 gives 1.
                if (Math.Max(1, 5 * Math.Min(m, n)) < 0)
                    throw new SelteRia("The expression Math.Max(1,(5*Math.Min(m,n))) evaluates to a negative value", -8000);
                rwork = new double[Math.Max(1, 5 * Math.Min(m, n))];

                // Query setup with two Complex elements.
                lwork = -1;
                work = new Complex[2];

                // jobu and jobvt each accept 'A', 'S', 'O' or 'N'; an invalid letter has already
                // been sized as 1 by 1 above.
                if (!((jobu == "A") || (jobu == "S") || (jobu == "O") || (jobu == "N")))
                {
                    strhlp_msg_chk_mess = " : parameter  jobu has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvt == "A") || (jobvt == "S") || (jobvt == "O") || (jobvt == "N")))
                {
                    strhlp__msg = " : parameter  jobvt has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!(m >= 0))
                {
                    strhlp_2_msg = " : parameter  m has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_3_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }

                // rwork and s go to both calls as they are.
                if (IntPtr.Size == 4)
                    F08KPFT32(ref call_vendor_boolean_int, ref sorder, jobu_tmp, 1, jobvt_tmp, 1, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, rwork, out info);
                else
                    F08KPFT64(ref call_vendor_boolean_int, ref sorder, jobu_tmp, jobvt_tmp, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, rwork, out info, 1, 1);
                // The workspace size is the real part of work[0], truncated to int.
                lwork = (int)work[0].re;
                work = new Complex[lwork];
                if (IntPtr.Size == 4)
                    F08KPFT32(ref call_vendor_boolean_int, ref sorder, jobu_tmp, 1, jobvt_tmp, 1, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, rwork, out info);
                else
                    F08KPFT64(ref call_vendor_boolean_int, ref sorder, jobu_tmp, jobvt_tmp, ref m, ref n, a_tmp, ref lda, s, u_tmp, ref ldu, vt_tmp, ref ldvt, work, ref lwork, rwork, out info, 1, 1);

                // Nonzero info only triggers a warning; the copy-back still runs.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";

                    strhlp_5_msg = "f08kp";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // As in f08kb, the positive-info text has no placeholder, so the count appears
                    // only in the "info =" part.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("If F08KP did not converge, info specifies how many superdiagonals of an\nintermediate bidia" +
                            "gonal form did not converge to zero.",
                            new object[] { });
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before it is copied back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // a is copied back so that results the routine writes into it reach the caller.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // u is checked against ldu by u_nc; an empty u is accepted when both are 1.
                if (u.Length != 0 || u_nc != 1)
                {
                    if (u.GetLength(0) < ldu)
                    {

                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (u.GetLength(1) < u_nc)
                    {

                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldu < 0)
                    {

                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (u_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes u_tmp back into u.
                if (u.GetLength(0) > 0 && u.GetLength(1) > 0)
                    for (j = 0; j < ldu; j++)
                        for (i = 0; i < u_nc; i++)
                            u[j, i] = u_tmp[i, j];
                // vt is checked against ldvt by vt_nc; an empty vt is accepted when both are 1.
                if (vt.Length != 0 || vt_nc != 1)
                {
                    if (vt.GetLength(0) < ldvt)
                    {

                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vt.GetLength(1) < vt_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvt < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vt_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vt_tmp back into vt.
                if (vt.GetLength(0) > 0 && vt.GetLength(1) > 0)
                    for (j = 0; j < ldvt; j++)
                        for (i = 0; i < vt_nc; i++)
                            vt[j, i] = vt_tmp[i, j];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08kp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08kp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        ///  f08nb computes the eigenvalues and, optionally, the left and/or right eigenvectors of a real nonsymmetric matrix A, with optional balancing and reciprocal condition numbers.
        /// </summary>
        /// <param name="balanc">
        /// balanc = 'P'
        /// a is permuted.
        /// balanc = 'S'
        /// a is scaled.
        /// balanc = 'B'
        /// both permuted and scaled.
        /// Constraint: balanc='N','P','S' or 'B'.
        /// </param>
        /// <param name="jobvl">
        /// jobvl = 'V'
        /// the left eigenvectors of A are computed.
        /// Constraint: jobvl='N' or 'V'.
        /// </param>
        /// <param name="jobvr">
        /// jobvr = 'V'
        /// the right eigenvectors of A are computed.
        /// Constraint: jobvr='N' or 'V'.
        /// </param>
        /// <param name="sense">
        /// sense = 'E'
        /// Computed for eigenvalues only.
        /// sense = 'V'
        /// Computed for eigenvectors only.
        /// sense = 'B'
        /// Computed for eigenvalues and eigenvectors.
        /// Constraint: sense='N','E','V' or 'B'.
        /// </param>
        /// <param name="n">
        /// The order of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: a must contain the matrix A.
        /// On exit: a is overwritten.
        /// </param>
        /// <param name="wr">
        /// WR and WI contain the real and imaginary parts, respectively, of the computed eigenvalues. Complex conjugate pairs of eigenvalues appear consecutively with the eigenvalue having the positive WI first.
        /// </param>
        /// <param name="wi">
        /// WR and WI contain the real and imaginary parts, respectively, of the computed eigenvalues. Complex conjugate pairs of eigenvalues appear consecutively with the eigenvalue having the positive WI first.
        /// </param>
        /// <param name="vl">
        /// If jobvl = 'V', the left eigenvectors.
        /// </param>
        /// <param name="vr">
        /// If jobvr = 'V', the right eigenvectors.
        /// </param>
        /// <param name="ilo">
        /// ilo and ihi are the values determined when A was balanced. The balanced A(i,j) = 0 if i > j and j = 1,...,ilo-1 or i = ihi+1,...,n.
        /// </param>
        /// <param name="ihi">
        /// ilo and ihi are the values determined when A was balanced. The balanced A(i,j) = 0 if i > j and j = 1,...,ilo-1 or i = ihi+1,...,n.
        /// </param>
        /// <param name="scale">
        /// If balanc = 'S', 'P', or 'B', scale will be set to describe the balancing.
        /// </param>
        /// <param name="abnrm">
        /// The one norm of the balanced matrix (the maximum of the sum of absolute values of elements of any column).
        /// </param>
        /// <param name="rconde">
        /// For each eigenvalue, rconde holds the reciprocal condition number for the eigenvalue.
        /// </param>
        /// <param name="rcondv">
        /// For each eigenvector, rcondv holds the reciprocal condition number for the eigenvector.
        /// </param>
        /// <param name="info">
        /// info is an output of f08nb.
        /// </param>
        public static void f08nb(string balanc, string jobvl, string jobvr, string sense, int n, double[,] a, double[] wr, double[] wi, double[,] vl, double[,] vr, out int ilo, out int ihi, double[] scale, out double abnrm, double[] rconde, double[] rcondv, out int info)
        {
            // Nonsymmetric eigenvalue wrapper: a is n by n, vl and vr are output temporaries sized
            // by jobvl and jobvr, iwork holds max(1, 2n − 1) ints, and wr, wi, scale, rconde and
            // rcondv go straight through. ilo, ihi and abnrm start at 0 so they are set even if an
            // exception prevents the native call.
            ilo = 0;
            ihi = 0;
            abnrm = 0;
            info = 0;
            // Same fixed true flag, converted to int below and passed first.
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] braw;
            byte[] balanc_tmp;
            byte[] jraw;
            byte[] jobvl_tmp;
            byte[] j_0raw;
            byte[] jobvr_tmp;
            byte[] seraw;
            byte[] sense_tmp;
            int lda, ldvl, ldvr, vl_nc, vr_nc, lwork;
            double[,] a_tmp;
            int j, i;
            double[,] vl_tmp, vr_tmp;
            int[] iwork;
            double[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_4_msg, strhlp__1_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;
            try
            {

                // The four options each keep one upper-case letter; an empty string becomes a
                // blank that its check rejects.
                if (balanc.Length == 0)
                    balanc = " ";
                else
                    balanc = balanc.Substring(0, 1).ToUpper();
                if (jobvl.Length == 0)
                    jobvl = " ";
                else
                    jobvl = jobvl.Substring(0, 1).ToUpper();
                if (jobvr.Length == 0)
                    jobvr = " ";
                else
                    jobvr = jobvr.Substring(0, 1).ToUpper();
                if (sense.Length == 0)
                    sense = " ";
                else
                    sense = sense.Substring(0, 1).ToUpper();
                // sorder is 1 and the four one-byte arrays are what the routine receives.
                sorder = 1;
                braw = new byte[1];
                balanc_tmp = MelraFen.GetByteArrayFromString(balanc, 1, braw);
                jraw = new byte[1];
                jobvl_tmp = MelraFen.GetByteArrayFromString(jobvl, 1, jraw);
                j_0raw = new byte[1];
                jobvr_tmp = MelraFen.GetByteArrayFromString(jobvr, 1, j_0raw);
                seraw = new byte[1];
                sense_tmp = MelraFen.GetByteArrayFromString(sense, 1, seraw);
                // A is n by n with leading dimension max(1, n).
                lda = Math.Max(1, n);
                // vl needs max(1, n) rows when jobvl = 'V' and a single row otherwise; vr below
                // follows the same rule with jobvr.
                ldvl = 0;
                if (jobvl == "V")
                    ldvl = Math.Max(1, n);
                else
                    ldvl = 1;
                ldvr = 0;
                if (jobvr == "V")
                    ldvr = Math.Max(1, n);
                else
                    ldvr = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // Column counts follow the same rule, so with n = 3, jobvl = 'V' and jobvr = 'N',
                // vl must be at least 3 by 3 while vr may be empty.
                vl_nc = 0;
                if (jobvl == "V")
                    vl_nc = Math.Max(1, n);
                else
                    vl_nc = 1;
                vr_nc = 0;
                if (jobvr == "V")
                    vr_nc = Math.Max(1, n);
                else
                    vr_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Column-major copy of A.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // vl_tmp and vr_tmp are output only and are not filled from the caller's vl and
                // vr.
                if (vl_nc < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvl < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vr_nc < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvr < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Both temporaries use the [column, row] layout with leading dimensions ldvl and
                // ldvr.
                vl_tmp = new double[vl_nc, ldvl];
                vr_tmp = new double[vr_nc, ldvr];

                // iwork holds max(1, 2n − 1) ints: n = 4 gives 7, n = 0 gives max(1, −1) = 1.
                if (Math.Max(1, 2 * n - 1) < 0)
                    throw new SelteRia("The expression Math.Max(1,(2*n - 1)) evaluates to a negative value", -8000);
                iwork = new int[Math.Max(1, 2 * n - 1)];

                // Query setup for the workspace size.
                lwork = -1;
                work = new double[2];

                // balanc must be 'N', 'P', 'S' or 'B', jobvl and jobvr 'N' or 'V', and sense 'N',
                // 'E', 'V' or 'B'; they are tested in that order, so the first bad option is the
                // one reported.
                if (!((balanc == "N") || (balanc == "P") || (balanc == "S") || (balanc == "B")))
                {
                    strhlp_msg_chk_mess = " : parameter  balanc has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvl == "N") || (jobvl == "V")))
                {
                    strhlp__msg = " : parameter  jobvl has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((jobvr == "N") || (jobvr == "V")))
                {
                    strhlp_2_msg = " : parameter  jobvr has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!((sense == "N") || (sense == "E") || (sense == "V") || (sense == "B")))
                {
                    strhlp_3_msg = " : parameter  sense has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                // n is checked last among the options.
                if (!(n >= 0))
                {
                    strhlp_4_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_4_msg, -6000);
                }
                // ilo, ihi and abnrm are out arguments of the native routine and are assigned by
                // both calls.
                if (IntPtr.Size == 4)
                    F08NBFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, wr, wi, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, iwork, out info);
                else
                    F08NBFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, wr, wi, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, iwork, out info, 1, 1, 1, 1);
                // The workspace size is truncated from work[0]; the second call computes the
                // eigenvalues and any requested vectors.
                lwork = (int)work[0];
                work = new double[lwork];
                if (IntPtr.Size == 4)
                    F08NBFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, wr, wi, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, iwork, out info);
                else
                    F08NBFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, wr, wi, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, iwork, out info, 1, 1, 1, 1);

                // Nonzero info only triggers a warning; a, vl and vr are still copied back.
                if (info != 0)
                {
                    strhlp__1_msg = "";

                    strhlp_5_msg = "f08nb";
                    if (info == -399)
                        strhlp__1_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is inserted as the start of the converged tail of wr and wi:
                    // with n = 6 and info = 4 the message refers to elements 1 to ilo − 1 and 4 to
                    // 6.
                    if (info > 0)
                        strhlp__1_msg = string.Format("The QR algorithm failed to comput" +
                            "e all\nthe eigenvalues, and no eigenvectors or condition nu" +
                            "mbers have been\ncomputed; elements 1 to ilo - 1 and {0} to n of" +
                            "\n wr and wi contain eigenvalues which have converged.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp__1_msg + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before the copy-back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // vl is checked against ldvl by vl_nc; with jobvl = 'N' both are 1, so an empty vl
                // is accepted and left alone.
                if (vl.Length != 0 || vl_nc != 1)
                {
                    if (vl.GetLength(0) < ldvl)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vl.GetLength(1) < vl_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvl < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vl_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vl_tmp back into vl.
                if (vl.GetLength(0) > 0 && vl.GetLength(1) > 0)
                    for (j = 0; j < ldvl; j++)
                        for (i = 0; i < vl_nc; i++)
                            vl[j, i] = vl_tmp[i, j];
                // vr is checked against ldvr by vr_nc under the same rule.
                if (vr.Length != 0 || vr_nc != 1)
                {
                    if (vr.GetLength(0) < ldvr)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vr.GetLength(1) < vr_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvr < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vr_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vr_tmp back into vr.
                if (vr.GetLength(0) > 0 && vr.GetLength(1) > 0)
                    for (j = 0; j < ldvr; j++)
                        for (i = 0; i < vr_nc; i++)
                            vr[j, i] = vr_tmp[i, j];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08nb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08nb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08np computes the eigenvalues and, optionally, the left and/or right eigenvectors of a complex nonsymmetric matrix A, with optional balancing and reciprocal condition numbers.
        /// </summary>
        /// <param name="balanc">
        /// balanc = 'P'
        /// a is permuted.
        /// balanc = 'S'
        /// a is scaled.
        /// balanc = 'B'
        /// both permuted and scaled.
        /// Constraint: balanc='N','P','S' or 'B'.
        /// </param>
        /// <param name="jobvl">
        /// jobvl = 'V'
        /// the left eigenvectors of A are computed.
        /// Constraint: jobvl='N' or 'V'.
        /// </param>
        /// <param name="jobvr">
        /// jobvr = 'V'
        /// the right eigenvectors of A are computed.
        /// Constraint: jobvr='N' or 'V'.
        /// </param>
        /// <param name="sense">
        /// sense = 'E'
        /// Computed for eigenvalues only.
        /// sense = 'V'
        /// Computed for eigenvectors only.
        /// sense = 'B'
        /// Computed for eigenvalues and eigenvectors.
        /// Constraint: sense='N','E','V' or 'B'.
        /// </param>
        /// <param name="n">
        /// The order of the matrix A.
        /// </param>
        /// <param name="a">
        /// On entry: a must contain the matrix A.
        /// On exit: a is overwritten.
        /// </param>
        /// <param name="w">
        /// w holds the computed eigenvalues.
        /// </param>
        /// <param name="vl">
        /// If jobvl = 'V', the left eigenvectors.
        /// </param>
        /// <param name="vr">
        /// If jobvr = 'V', the right eigenvectors.
        /// </param>
        /// <param name="ilo">
        /// ilo and ihi are the values determined when A was balanced. The balanced A[i,j] = 0 if i > j and j = 1,...,ilo -1 or i = ihi+1,... ,n .
        /// </param>
        /// <param name="ihi">
        /// ilo and ihi are the values determined when A was balanced. The balanced A[i,j] = 0 if i > j and j = 1,...,ilo -1 or i = ihi+1,... ,n .
        /// </param>
        /// <param name="scale">
        /// If balanc = 'S', 'P', or 'B', scale will be set to describe the balancing.
        /// </param>
        /// <param name="abnrm">
        /// The one norm of the balanced matrix (the maximum of the sum of absolute values of elements of any column).
        /// </param>
        /// <param name="rconde">
        /// For each eigenvalue, rconde holds the reciprocal condition number for the eigenvalue.
        /// </param>
        /// <param name="rcondv">
        /// For each eigenvector, rcondv holds the reciprocal condition number for the eigenvector.
        /// </param>
        /// <param name="info">
        /// info is an output of f08np.
        /// </param>
        public static void f08np(string balanc, string jobvl, string jobvr, string sense, int n, Complex[,] a, Complex[] w, Complex[,] vl, Complex[,] vr, out int ilo, out int ihi, double[] scale, out double abnrm, double[] rconde, double[] rcondv, out int info)
        {
            // Complex counterpart of f08nb. Eigenvalues come back in one Complex array w instead
            // of wr and wi, the workspace is Complex with its size read from work[0].re, and a
            // real rwork of max(1, 2n) doubles replaces iwork; sizing, option checks and copy-back
            // match f08nb.
            ilo = 0;
            ihi = 0;
            abnrm = 0;
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] braw;
            byte[] balanc_tmp;
            byte[] jraw;
            byte[] jobvl_tmp;
            byte[] j_0raw;
            byte[] jobvr_tmp;
            byte[] seraw;
            byte[] sense_tmp;
            int lda, ldvl, ldvr, vl_nc, vr_nc, lwork;
            Complex[,] a_tmp;
            double[] rwork;
            int j, i;
            Complex[,] vl_tmp, vr_tmp;
            Complex[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp_4_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;

            try
            {

                // The four options keep one upper-case letter each.
                if (balanc.Length == 0)
                    balanc = " ";
                else
                    balanc = balanc.Substring(0, 1).ToUpper();
                if (jobvl.Length == 0)
                    jobvl = " ";
                else
                    jobvl = jobvl.Substring(0, 1).ToUpper();
                if (jobvr.Length == 0)
                    jobvr = " ";
                else
                    jobvr = jobvr.Substring(0, 1).ToUpper();
                if (sense.Length == 0)
                    sense = " ";
                else
                    sense = sense.Substring(0, 1).ToUpper();
                sorder = 1;
                braw = new byte[1];
                balanc_tmp = MelraFen.GetByteArrayFromString(balanc, 1, braw);
                jraw = new byte[1];
                jobvl_tmp = MelraFen.GetByteArrayFromString(jobvl, 1, jraw);
                j_0raw = new byte[1];
                jobvr_tmp = MelraFen.GetByteArrayFromString(jobvr, 1, j_0raw);
                seraw = new byte[1];
                sense_tmp = MelraFen.GetByteArrayFromString(sense, 1, seraw);
                // A is n by n with leading dimension max(1, n).
                lda = Math.Max(1, n);
                // vl and vr are max(1, n) square when their job is 'V', otherwise 1 by 1.
                ldvl = 0;
                if (jobvl == "V")
                    ldvl = Math.Max(1, n);
                else
                    ldvl = 1;
                ldvr = 0;
                if (jobvr == "V")
                    ldvr = Math.Max(1, n);
                else
                    ldvr = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // Column counts follow the same jobvl and jobvr rule.
                vl_nc = 0;
                if (jobvl == "V")
                    vl_nc = Math.Max(1, n);
                else
                    vl_nc = 1;
                vr_nc = 0;
                if (jobvr == "V")
                    vr_nc = Math.Max(1, n);
                else
                    vr_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex copy of A in [column, row] layout.
                a_tmp = new Complex[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // vl_tmp and vr_tmp are output only.
                if (vl_nc < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvl < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vr_nc < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvr < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                vl_tmp = new Complex[vl_nc, ldvl];
                vr_tmp = new Complex[vr_nc, ldvr];

                // rwork holds max(1, 2n) doubles: n = 5 gives 10, n = 0 gives 1.
                if (Math.Max(1, 2 * n) < 0)
                    throw new SelteRia("The expression Math.Max(1,(2*n)) evaluates to a negative value", -8000);
                rwork = new double[Math.Max(1, 2 * n)];

                // Query setup with two Complex elements.
                lwork = -1;
                work = new Complex[2];

                // balanc, jobvl, jobvr, sense and n are checked in that order, each failure giving
                // -6000.
                if (!((balanc == "N") || (balanc == "P") || (balanc == "S") || (balanc == "B")))
                {
                    strhlp_msg_chk_mess = " : parameter  balanc has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvl == "N") || (jobvl == "V")))
                {
                    strhlp__msg = " : parameter  jobvl has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((jobvr == "N") || (jobvr == "V")))
                {
                    strhlp_2_msg = " : parameter  jobvr has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!((sense == "N") || (sense == "E") || (sense == "V") || (sense == "B")))
                {
                    strhlp_3_msg = " : parameter  sense has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp_4_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_4_msg, -6000);
                }
                // w, scale, rconde, rcondv and rwork go to both calls as they are.
                if (IntPtr.Size == 4)
                    F08NPFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, w, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, rwork, out info);
                else
                    F08NPFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, w, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, rwork, out info, 1, 1, 1, 1);
                // The workspace size is the real part of work[0], truncated to int.
                lwork = (int)work[0].re;
                work = new Complex[lwork];
                if (IntPtr.Size == 4)
                    F08NPFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, w, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, rwork, out info);
                else
                    F08NPFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, w, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, scale, out abnrm, rconde, rcondv, work, ref lwork, rwork, out info, 1, 1, 1, 1);

                // Nonzero info only triggers a warning; copy-back still runs.
                if (info != 0)
                {
                    strhlp_msg_chk_mess = "";

                    strhlp_5_msg = "f08np";
                    if (info == -399)
                        strhlp_msg_chk_mess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // A positive info is inserted as the start of the converged tail of w, as in
                    // f08nb.
                    if (info > 0)
                        strhlp_msg_chk_mess = string.Format("The QR algorithm failed to comput" +
                            "e all\nthe eigenvalues, and no eigenvectors or condition nu" +
                            "mbers have been\ncomputed; elements 1 to ilo - 1 and {0} to n of" +
                            "\n w contain eigenvalues which have converged.",
                            info);
                    PrintManager.Warning("\n  Message \n" + strhlp_msg_chk_mess + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before it is copied back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // vl is checked against ldvl by vl_nc; an empty vl is accepted when both are 1.
                if (vl.Length != 0 || vl_nc != 1)
                {
                    if (vl.GetLength(0) < ldvl)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vl.GetLength(1) < vl_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvl < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vl_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vl_tmp back into vl.
                if (vl.GetLength(0) > 0 && vl.GetLength(1) > 0)
                    for (j = 0; j < ldvl; j++)
                        for (i = 0; i < vl_nc; i++)
                            vl[j, i] = vl_tmp[i, j];
                // vr is checked under the same rule.
                if (vr.Length != 0 || vr_nc != 1)
                {
                    if (vr.GetLength(0) < ldvr)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vr.GetLength(1) < vr_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvr < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vr_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vr_tmp back into vr.
                if (vr.GetLength(0) > 0 && vr.GetLength(1) > 0)
                    for (j = 0; j < ldvr; j++)
                        for (i = 0; i < vr_nc; i++)
                            vr[j, i] = vr_tmp[i, j];


            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08np";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08np";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// f08wb computes for a pair of n by n real nonsymmetric matrices the generalized eigenvalues, the generalized real Schur form( S , T ), and optionally the left and/or right generalized eigenvectors.
        /// </summary>
        /// <param name="balanc">
        /// balanc = 'P'
        /// A and B are both permuted.
        /// balanc = 'S'
        /// A and B are both scaled.
        /// balanc = 'B'
        /// A and B are both permuted and scaled.
        /// Constraint: balanc='N','P','S' or 'B'.
        /// </param>
        /// <param name="jobvl">
        /// jobvl = 'V'
        /// the left generalized eigenvectors are computed.
        /// Constraint: jobvl='N' or 'V'.
        /// </param>
        /// <param name="jobvr">
        /// jobvr = 'V'
        /// the right generalized eigenvectors are computed.
        /// Constraint: jobvr='N' or 'V'.
        /// </param>
        /// <param name="sense">
        /// sense = 'E'
        /// Computed for eigenvalues only.
        /// sense = 'V'
        /// Computed for eigenvectors only.
        /// sense = 'B'
        /// Computed for eigenvalues and eigenvectors.
        /// Constraint: sense='N','E','V' or 'B'.
        /// </param>
        /// <param name="n">
        /// The order of the matrices A and B.
        /// </param>
        /// <param name="a">
        /// On entry: a must contain the matrix A.
        /// On exit: a is overwritten.
        /// </param>
        /// <param name="b">
        /// On entry: b must contain the matrix B.
        /// On exit: b is overwritten.
        /// </param>
        /// <param name="alphar">
        /// (alphar + i·alphai)/beta are the generalized eigenvalues.
        /// </param>
        /// <param name="alphai">
        /// (alphar + i·alphai)/beta are the generalized eigenvalues.
        /// </param>
        /// <param name="beta">
        /// (alphar + i·alphai)/beta are the generalized eigenvalues.
        /// </param>
        /// <param name="vl">
        /// If jobvl = 'V', the left generalized eigenvectors.
        /// </param>
        /// <param name="vr">
        /// If jobvr = 'V', the right generalized eigenvectors.
        /// </param>
        /// <param name="ilo">
        /// The values ilo and ihi are the values determined when A and B were balanced.
        /// </param>
        /// <param name="ihi">
        /// The values ilo and ihi are the values determined when A and B were balanced.
        /// </param>
        /// <param name="lscale">
        /// Details of the permutations and scaling factors applied to the left side of A and B.
        /// </param>
        /// <param name="rscale">
        /// Details of the permutations and scaling factors applied to the right side of A and B.
        /// </param>
        /// <param name="abnrm">
        /// The one norm of the balanced matrix A.
        /// </param>
        /// <param name="bbnrm">
        /// The one norm of the balanced matrix B.
        /// </param>
        /// <param name="rconde">
        /// If sense='E' or 'B', rconde contains the reciprocal condition numbers for the eigenvalues.
        /// </param>
        /// <param name="rcondv">
        /// If sense='V' or 'B', rcondv contains the reciprocal condition numbers for the eigenvectors.
        /// </param>
        /// <param name="info">
        /// info is an output of f08wb.
        /// </param>
        public static void f08wb(string balanc, string jobvl, string jobvr, string sense, int n, double[,] a, double[,] b, double[] alphar, double[] alphai, double[] beta, double[,] vl, double[,] vr, out int ilo, out int ihi, double[] lscale, double[] rscale, out double abnrm, out double bbnrm, double[] rconde, double[] rcondv, out int info)
        {
            // Generalized eigenproblem wrapper for a real pair (A, B): both are n by n and are
            // transposed in and out, vl and vr are output temporaries sized by jobvl and jobvr,
            // and iwork (n + 6) and bwork (max(1, n)) are allocated here. alphar, alphai, beta,
            // lscale, rscale, rconde and rcondv go straight through; ilo, ihi, abnrm and bbnrm
            // start at 0.
            ilo = 0;
            ihi = 0;
            abnrm = 0;
            bbnrm = 0;
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] braw;
            byte[] balanc_tmp;
            byte[] jraw;
            byte[] jobvl_tmp;
            byte[] j_0raw;
            byte[] jobvr_tmp;
            byte[] seraw;
            byte[] sense_tmp;
            int lda, ldb, ldvl, ldvr, vl_nc, vr_nc;
            double[,] a_tmp;
            double[,] b_tmp;
            double[,] vl_tmp, vr_tmp;
            int j, i;
            int iworkdim;
            int[] iwork;
            int[] bwork;
            double[] work;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp__1_msg, strhlp_4_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;
            int lwork;
            try
            {

                // The four options keep one upper-case letter each; empty strings become blanks
                // that the checks reject.
                if (balanc.Length == 0)
                    balanc = " ";
                else
                    balanc = balanc.Substring(0, 1).ToUpper();
                if (jobvl.Length == 0)
                    jobvl = " ";
                else
                    jobvl = jobvl.Substring(0, 1).ToUpper();
                if (jobvr.Length == 0)
                    jobvr = " ";
                else
                    jobvr = jobvr.Substring(0, 1).ToUpper();
                if (sense.Length == 0)
                    sense = " ";
                else
                    sense = sense.Substring(0, 1).ToUpper();
                sorder = 1;
                braw = new byte[1];
                balanc_tmp = MelraFen.GetByteArrayFromString(balanc, 1, braw);
                jraw = new byte[1];
                jobvl_tmp = MelraFen.GetByteArrayFromString(jobvl, 1, jraw);
                j_0raw = new byte[1];
                jobvr_tmp = MelraFen.GetByteArrayFromString(jobvr, 1, j_0raw);
                seraw = new byte[1];
                sense_tmp = MelraFen.GetByteArrayFromString(sense, 1, seraw);
                // A and B share the order n, so lda and ldb are both max(1, n).
                lda = Math.Max(1, n);
                ldb = Math.Max(1, n);
                // vl and vr are max(1, n) square when their job is 'V', otherwise 1 by 1.
                ldvl = 0;
                if (jobvl == "V")
                    ldvl = Math.Max(1, n);
                else
                    ldvl = 1;
                ldvr = 0;
                if (jobvr == "V")
                    ldvr = Math.Max(1, n);
                else
                    ldvr = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                // Column counts follow the same jobvl and jobvr rule.
                vl_nc = 0;
                if (jobvl == "V")
                    vl_nc = Math.Max(1, n);
                else
                    vl_nc = 1;
                vr_nc = 0;
                if (jobvr == "V")
                    vr_nc = Math.Max(1, n);
                else
                    vr_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Column-major copy of A.
                a_tmp = new double[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // b gets the same check as a, against ldb by max(1, n).
                if (b.Length != 0 || Math.Max(1, n) != 1)
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // b_tmp uses the same column-by-column layout as a_tmp, and B is copied back after
                // the call as well.
                b_tmp = new double[Math.Max(1, n), ldb];
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (j = 0; j < ldb; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            b_tmp[i, j] = b[j, i];

                // vl_tmp and vr_tmp are output only and are not filled from the caller's arrays.
                if (vl_nc < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvl < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vr_nc < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvr < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                vl_tmp = new double[vl_nc, ldvl];
                vr_tmp = new double[vr_nc, ldvr];

                // iwork has n + 6 elements with no lower clamp: n = 4 gives 10. An n below −6
                // makes this negative and throws -8000 before the n check, while n from −6 to −1
                // gives a short array and the n check then throws -6000.
                iworkdim = n + 6;
                if (iworkdim < 0)
                    throw new SelteRia("The expression iworkdim evaluates to a negative value", -8000);
                iwork = new int[iworkdim];

                // bwork is an int array of max(1, n) elements; n = 0 gives 1.
                if (Math.Max(1, n) < 0)
                    throw new SelteRia("The expression Math.Max(1,n) evaluates to a negative value", -8000);
                bwork = new int[Math.Max(1, n)];

                // Query setup for the workspace size.
                lwork = -1;
                work = new double[2];

                // balanc, jobvl, jobvr, sense and n are checked in that order, each failure giving
                // -6000.
                if (!((balanc == "N") || (balanc == "P") || (balanc == "S") || (balanc == "B")))
                {
                    strhlp_msg_chk_mess = " : parameter  balanc has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvl == "N") || (jobvl == "V")))
                {
                    strhlp__msg = " : parameter  jobvl has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((jobvr == "N") || (jobvr == "V")))
                {
                    strhlp_2_msg = " : parameter  jobvr has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!((sense == "N") || (sense == "E") || (sense == "V") || (sense == "B")))
                {
                    strhlp_3_msg = " : parameter  sense has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp__1_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                }
                // ilo, ihi, abnrm and bbnrm are out arguments of both native calls.
                if (IntPtr.Size == 4)
                    F08WBFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, b_tmp, ref ldb, alphar, alphai, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, iwork, bwork, out info);
                else
                    F08WBFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, b_tmp, ref ldb, alphar, alphai, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, iwork, bwork, out info, 1, 1, 1, 1);
                // The workspace size is truncated from work[0]; the second call computes the
                // generalized eigenvalues and any requested vectors.
                lwork = (int)work[0];
                work = new double[lwork];
                if (IntPtr.Size == 4)
                    F08WBFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, b_tmp, ref ldb, alphar, alphai, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, iwork, bwork, out info);
                else
                    F08WBFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, b_tmp, ref ldb, alphar, alphai, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, iwork, bwork, out info, 1, 1, 1, 1);

                // Nonzero info only triggers a warning; a, b, vl and vr are still copied back.
                if (info != 0)
                {
                    strhlp_4_msg = "";

                    strhlp_5_msg = "f08wb";
                    if (info == -399)
                        strhlp_4_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // Positive info is split by range: 1 to n gives the QZ failure text with info
                    // inserted, n + 1 the unexpected-error text, n + 2 the eigenvector-stage text.
                    // For n = 4, info values 3, 5 and 6 select the three messages in turn; a
                    // larger value leaves the message empty.
                    if (info > 0 && info <= n)
                        strhlp_4_msg = string.Format("The QZ iteration failed. No eigenvectors have been calculated but alphar[j],\n alphai[j] and beta[j] should be correct from element\n{0}.",
                            info);
                    else if (info == n + 1)
                        strhlp_4_msg = string.Format("The QZ iteration failed with an unexpected error, please contact NAG .", new object[] { });
                    else if (info == n + 2)
                        strhlp_4_msg = string.Format("A failure occurred in the method f08ykf while computing generalized eigenvectors.", new object[] { });
                    PrintManager.Warning("\n  Message \n" + strhlp_4_msg + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before the copy-back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // Repeated check on b before its copy-back.
                if (b.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (b.GetLength(0) < ldb)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (b.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies b_tmp back into b.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (j = 0; j < ldb; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            b[j, i] = b_tmp[i, j];
                // vl is checked against ldvl by vl_nc; with jobvl = 'N' an empty vl is accepted
                // and left alone.
                if (vl.Length != 0 || vl_nc != 1)
                {
                    if (vl.GetLength(0) < ldvl)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vl.GetLength(1) < vl_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvl < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vl_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vl_tmp back into vl.
                if (vl.GetLength(0) > 0 && vl.GetLength(1) > 0)
                    for (j = 0; j < ldvl; j++)
                        for (i = 0; i < vl_nc; i++)
                            vl[j, i] = vl_tmp[i, j];
                // vr is checked under the same rule.
                if (vr.Length != 0 || vr_nc != 1)
                {
                    if (vr.GetLength(0) < ldvr)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vr.GetLength(1) < vr_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvr < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vr_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vr_tmp back into vr.
                if (vr.GetLength(0) > 0 && vr.GetLength(1) > 0)
                    for (j = 0; j < ldvr; j++)
                        for (i = 0; i < vr_nc; i++)
                            vr[j, i] = vr_tmp[i, j];


            }
            catch (SelteRia e)
            {
                // SelteRia errors, including the -8000 from the workspace size, become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08wb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08wb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

        /// <summary>
        /// For a pair of n by n complex nonsymmetric matrices, f08wp computes the generalized eigenvalues and optionally the left and/or right generalized eigenvectors.
        /// </summary>
        /// <param name="balanc">
        /// balanc = 'P'
        /// A and B are both permuted.
        /// balanc = 'S'
        /// A and B are both scaled.
        /// balanc = 'B'
        /// A and B are both permuted and scaled.
        /// Constraint: balanc='N','P','S' or 'B'.
        /// </param>
        /// <param name="jobvl">
        /// jobvl = 'V'
        /// the left generalized eigenvectors are computed.
        /// Constraint: jobvl='N' or 'V'.
        /// </param>
        /// <param name="jobvr">
        /// jobvr = 'V'
        /// the right generalized eigenvectors are computed.
        /// Constraint: jobvr='N' or 'V'.
        /// </param>
        /// <param name="sense">
        /// sense = 'E'
        /// Computed for eigenvalues only.
        /// sense = 'V'
        /// Computed for eigenvectors only.
        /// sense = 'B'
        /// Computed for eigenvalues and eigenvectors.
        /// Constraint: sense='N','E','V' or 'B'.
        /// </param>
        /// <param name="n">
        /// The order of the matrices A and B.
        /// </param>
        /// <param name="a">
        /// On entry: a must contain the matrix A.
        /// On exit: a is overwritten.
        /// </param>
        /// <param name="b">
        /// On entry: b must contain the matrix B.
        /// On exit: b is overwritten.
        /// </param>
        /// <param name="alpha">
        /// alpha/beta are the generalized eigenvalues.
        /// </param>
        /// <param name="beta">
        /// alpha/beta are the generalized eigenvalues.
        /// </param>
        /// <param name="vl">
        /// If jobvl = 'V', the left generalized eigenvectors.
        /// </param>
        /// <param name="vr">
        /// If jobvr = 'V', the right generalized eigenvectors.
        /// </param>
        /// <param name="ilo">
        /// The values ilo and ihi determined when A and B were balanced.
        /// </param>
        /// <param name="ihi">
        /// The values ilo and ihi determined when A and B were balanced.
        /// </param>
        /// <param name="lscale">
        /// Details of the permutations and scaling factors applied to the left side of A and B.
        /// </param>
        /// <param name="rscale">
        /// Details of the permutations and scaling factors applied to the right side of A and B.
        /// </param>
        /// <param name="abnrm">
        /// The one norm of the balanced matrix A.
        /// </param>
        /// <param name="bbnrm">
        /// The one norm of the balanced matrix B.
        /// </param>
        /// <param name="rconde">
        /// If sense='E' or 'B', rconde contains the reciprocal condition numbers for the eigenvalues.
        /// </param>
        /// <param name="rcondv">
        /// If sense='V' or 'B', rcondv contains the reciprocal condition numbers for the eigenvectors.
        /// </param>
        /// <param name="info">
        /// info is an output of f08wp.
        /// </param>
        public static void f08wp(string balanc, string jobvl, string jobvr, string sense, int n, Complex[,] a, Complex[,] b, Complex[] alpha, Complex[] beta, Complex[,] vl, Complex[,] vr, out int ilo, out int ihi, double[] lscale, double[] rscale, out double abnrm, out double bbnrm, double[] rconde, double[] rcondv, out int info)
        {
            // Complex counterpart of f08wb. alpha and beta are Complex arrays in place of alphar,
            // alphai and beta, and the workspace is Complex with its size read from work[0].re. A
            // real rwork of 6n doubles is added, iwork is max(1, n + 2) ints and bwork max(1, n).
            ilo = 0;
            ihi = 0;
            abnrm = 0;
            bbnrm = 0;
            info = 0;
            bool call_vendor_boolean = true;
            int call_vendor_boolean_int;
            int sorder;
            byte[] braw;
            byte[] balanc_tmp;
            byte[] jraw;
            byte[] jobvl_tmp;
            byte[] j_0raw;
            byte[] jobvr_tmp;
            byte[] seraw;
            byte[] sense_tmp;
            int lda, ldb, ldvl, ldvr, vl_nc, vr_nc;
            Complex[,] a_tmp;
            Complex[,] b_tmp;
            Complex[,] vl_tmp, vr_tmp;
            int j, i;
            int[] iwork;
            int[] bwork;
            Complex[] work;
            double[] rwork;
            string strhlp_msg_chk_mess, strhlp__msg, strhlp_2_msg, strhlp_3_msg, strhlp__1_msg, strhlp_4_msg, strhlp_5_msg, strhlp_6_msg, strhlp_7_msg;
            int lwork;
            try
            {

                // The four options keep one upper-case letter each.
                if (balanc.Length == 0)
                    balanc = " ";
                else
                    balanc = balanc.Substring(0, 1).ToUpper();
                if (jobvl.Length == 0)
                    jobvl = " ";
                else
                    jobvl = jobvl.Substring(0, 1).ToUpper();
                if (jobvr.Length == 0)
                    jobvr = " ";
                else
                    jobvr = jobvr.Substring(0, 1).ToUpper();
                if (sense.Length == 0)
                    sense = " ";
                else
                    sense = sense.Substring(0, 1).ToUpper();
                sorder = 1;
                braw = new byte[1];
                balanc_tmp = MelraFen.GetByteArrayFromString(balanc, 1, braw);
                jraw = new byte[1];
                jobvl_tmp = MelraFen.GetByteArrayFromString(jobvl, 1, jraw);
                j_0raw = new byte[1];
                jobvr_tmp = MelraFen.GetByteArrayFromString(jobvr, 1, j_0raw);
                seraw = new byte[1];
                sense_tmp = MelraFen.GetByteArrayFromString(sense, 1, seraw);
                // A and B are both n by n with leading dimension max(1, n).
                lda = Math.Max(1, n);
                ldb = Math.Max(1, n);
                // vl and vr are max(1, n) square when their job is 'V', otherwise 1 by 1.
                ldvl = 0;
                if (jobvl == "V")
                    ldvl = Math.Max(1, n);
                else
                    ldvl = 1;
                ldvr = 0;
                if (jobvr == "V")
                    ldvr = Math.Max(1, n);
                else
                    ldvr = 1;
                call_vendor_boolean_int = MelraFen.getIntValFromBool(call_vendor_boolean);
                vl_nc = 0;
                if (jobvl == "V")
                    vl_nc = Math.Max(1, n);
                else
                    vl_nc = 1;
                vr_nc = 0;
                if (jobvr == "V")
                    vr_nc = Math.Max(1, n);
                else
                    vr_nc = 1;
                // a must be at least lda by max(1, n), unless it is empty and n ≤ 1.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                    if (a.GetLength(0) < lda)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (a.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (lda < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex copy of A in [column, row] layout.
                a_tmp = new Complex[Math.Max(1, n), lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a_tmp[i, j] = a[j, i];

                // b gets the same check as a.
                if (b.Length != 0 || Math.Max(1, n) != 1)
                    if (b.GetLength(0) < ldb)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (b.GetLength(1) < Math.Max(1, n))
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    else if (ldb < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    else if (Math.Max(1, n) < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // Complex copy of B in the same layout.
                b_tmp = new Complex[Math.Max(1, n), ldb];
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (j = 0; j < ldb; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            b_tmp[i, j] = b[j, i];

                // vl_tmp and vr_tmp are output only.
                if (vl_nc < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvl < 0)
                    throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                if (vr_nc < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldvr < 0)
                    throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                vl_tmp = new Complex[vl_nc, ldvl];
                vr_tmp = new Complex[vr_nc, ldvr];

                // rwork has 6n doubles with no lower clamp, so n = 0 gives an empty array and n =
                // 3 gives 18; a negative n throws -8000 here, before the n check.
                if (6 * n < 0)
                    throw new SelteRia("The expression 6*n evaluates to a negative value", -8000);
                rwork = new double[6 * n];

                // iwork holds max(1, n + 2) ints, so n = 3 gives 5 and n = 0 gives 2.
                if (Math.Max(1, n + 2) < 0)
                    throw new SelteRia("The expression Math.Max(1,(n + 2)) evaluates to a negative value", -8000);
                iwork = new int[Math.Max(1, n + 2)];

                // bwork holds max(1, n) ints.
                if (Math.Max(1, n) < 0)
                    throw new SelteRia("The expression Math.Max(1,n) evaluates to a negative value", -8000);
                bwork = new int[Math.Max(1, n)];

                // Query setup with two Complex elements.
                lwork = -1;
                work = new Complex[2];

                // balanc, jobvl, jobvr, sense and n are checked in that order, each failure giving
                // -6000.
                if (!((balanc == "N") || (balanc == "P") || (balanc == "S") || (balanc == "B")))
                {
                    strhlp_msg_chk_mess = " : parameter  balanc has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_msg_chk_mess, -6000);
                }
                if (!((jobvl == "N") || (jobvl == "V")))
                {
                    strhlp__msg = " : parameter  jobvl has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__msg, -6000);
                }
                if (!((jobvr == "N") || (jobvr == "V")))
                {
                    strhlp_2_msg = " : parameter  jobvr has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_2_msg, -6000);
                }
                if (!((sense == "N") || (sense == "E") || (sense == "V") || (sense == "B")))
                {
                    strhlp_3_msg = " : parameter  sense has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp_3_msg, -6000);
                }
                if (!(n >= 0))
                {
                    strhlp__1_msg = " : parameter  n has invalid value";
                    throw new SelteRia("Invalid Parameters  " + strhlp__1_msg, -6000);
                }
                // alpha, beta, lscale, rscale, rconde, rcondv and the three workspaces go to both
                // calls as they are.
                if (IntPtr.Size == 4)
                    F08WPFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, b_tmp, ref ldb, alpha, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, rwork, iwork, bwork, out info);
                else
                    F08WPFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, b_tmp, ref ldb, alpha, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, rwork, iwork, bwork, out info, 1, 1, 1, 1);
                // The workspace size is the real part of work[0], truncated to int.
                lwork = (int)work[0].re;
                work = new Complex[lwork];
                if (IntPtr.Size == 4)
                    F08WPFT32(ref call_vendor_boolean_int, ref sorder, balanc_tmp, 1, jobvl_tmp, 1, jobvr_tmp, 1, sense_tmp, 1, ref n, a_tmp, ref lda, b_tmp, ref ldb, alpha, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, rwork, iwork, bwork, out info);
                else
                    F08WPFT64(ref call_vendor_boolean_int, ref sorder, balanc_tmp, jobvl_tmp, jobvr_tmp, sense_tmp, ref n, a_tmp, ref lda, b_tmp, ref ldb, alpha, beta, vl_tmp, ref ldvl, vr_tmp, ref ldvr, out ilo, out ihi, lscale, rscale, out abnrm, out bbnrm, rconde, rcondv, work, ref lwork, rwork, iwork, bwork, out info, 1, 1, 1, 1);

                // Nonzero info only triggers a warning; all four matrices are still copied back.
                if (info != 0)
                {
                    strhlp_4_msg = "";

                    strhlp_5_msg = "f08wp";
                    if (info == -399)
                        strhlp_4_msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

                    // Same info ranges as f08wb: 1 to n, n + 1 and n + 2 select the three texts;
                    // with n = 2, info = 4 selects the eigenvector-stage text.
                    if (info > 0 && info <= n)
                        strhlp_4_msg = string.Format("The QZ iteration failed. No eigenvectors have been calculated but alpha and\n beta should be correct from element {0}.",
                            info);
                    else if (info == n + 1)
                        strhlp_4_msg = string.Format("The QZ iteration failed with an unexpected error, please contact NAG .", new object[] { });
                    else if (info == n + 2)
                        strhlp_4_msg = string.Format("A failure occurred in the method f08ykf while computing generalized eigenvectors.", new object[] { });
                    PrintManager.Warning("\n  Message \n" + strhlp_4_msg + "\n    Call to    " + strhlp_5_msg + " returned with info = " + info + "\n");
                }

                // Repeated check on a before it is copied back.
                if (a.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (a.GetLength(0) < lda)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies a_tmp back into a.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                    for (j = 0; j < lda; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            a[j, i] = a_tmp[i, j];
                // Repeated check on b.
                if (b.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (b.GetLength(0) < ldb)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (b.GetLength(1) < Math.Max(1, n))
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {

                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies b_tmp back into b.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                    for (j = 0; j < ldb; j++)
                        for (i = 0; i < Math.Max(1, n); i++)
                            b[j, i] = b_tmp[i, j];
                // vl is checked against ldvl by vl_nc; an empty vl is accepted when both are 1.
                if (vl.Length != 0 || vl_nc != 1)
                {
                    if (vl.GetLength(0) < ldvl)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vl.GetLength(1) < vl_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvl < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vl_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vl : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vl_tmp back into vl.
                if (vl.GetLength(0) > 0 && vl.GetLength(1) > 0)
                    for (j = 0; j < ldvl; j++)
                        for (i = 0; i < vl_nc; i++)
                            vl[j, i] = vl_tmp[i, j];
                // vr is checked under the same rule.
                if (vr.Length != 0 || vr_nc != 1)
                {
                    if (vr.GetLength(0) < ldvr)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (vr.GetLength(1) < vr_nc)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldvr < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (vr_nc < 0)
                    {

                        throw new SelteRia("Invalid dimension for array vr : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Transposes vr_tmp back into vr.
                if (vr.GetLength(0) > 0 && vr.GetLength(1) > 0)
                    for (j = 0; j < ldvr; j++)
                        for (i = 0; i < vr_nc; i++)
                            vr[j, i] = vr_tmp[i, j];

            }
            catch (SelteRia e)
            {
                // SelteRia errors become info.
                info = e.ErrorNumber;
                strhlp_6_msg = "f08wp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + strhlp_6_msg + " returned with info " + info + "\n");
            }
            catch (System.Exception e)
            {
                // Any other exception becomes -9000.
                info = -9000;
                strhlp_7_msg = "f08wp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n" +
                     "    Call to   " + strhlp_7_msg + " returned with info -9000, execution failed. ");
            }
        }

    }
}
