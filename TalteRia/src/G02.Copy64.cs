/*
 * Declares the managed entry points into a native library, one private static extern method per
 * exported symbol named in its EntryPoint. Binding is positional, so each parameter list must
 * match the native symbol's order and types exactly, and nothing at run time checks this. Scalars
 * go by ref or out, which means callers must hold them in variables, even constants. Matrices go
 * as C# rectangular arrays and text goes as byte arrays. Each byte array is matched, in the same
 * order, by a 64-bit length at the end of the list, and several routines also receive delegate
 * pairs as native function pointers.
 */
using System.Runtime.InteropServices;
namespace TalteRia{
     public static partial class G02 {

      /// <summary>
      /// Only the address of g's first element crosses the boundary. For a double[4,3], element
      /// [i,j] sits at flat offset i*3+j in one pinned block of 12 doubles, and ldg, n and sorder
      /// are all the native side has to interpret it. g is [In, Out], so the caller's matrix may
      /// come back changed. iter, feval and nrmgrd are out and need no starting value. maxits and
      /// maxit are two separate limits.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02AAFT")] private static extern void G02AAFT (ref int sorder, [In, Out] double[,] g, ref int ldg, ref int n, ref double errtol, ref int maxits, ref int maxit, [Out] double[,] x, ref int ldx, out int iter,  out int feval, out double nrmgrd, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Has two byte arrays, opt and errbuf, so it has two trailing lengths. opt_len pairs with
      /// opt and errbuf_len with errbuf, and they must stay in that order. For example, a 1-byte
      /// opt and a 200-byte errbuf are passed with 1 and then 200. w is [In, Out], so the values in
      /// it may be updated.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02ABFT")] private static extern void G02ABFT (ref int sorder, [In, Out] double[,] g, ref int ldg, ref int n, byte[] opt, ref double alpha, [In, Out] double[] w, ref double errtol, ref int maxits, ref int maxit, [Out] double[,] x, ref int ldx, out  int iter,  out int feval, out double nrmgrd , byte[] errbuf, ref  int ifail, long opt_len, long errbuf_len);


      /// <summary>
      /// Has the same shape as G02AAFT, with an extra k, a single maxit, and nrmpgd as the out
      /// value.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02AEFT")] private static extern void G02AEFT (ref int sorder, [In, Out] double[,] g, ref int ldg, ref int n, ref int k, ref double errtol, ref int maxit, [Out] double[,] x, ref int ldx, out int iter,  out int feval, out double nrmpgd, byte[] errbuf,  ref int ifail, long errbuf_len);


      /// <summary>
      /// x is only read. xbar, std, ssp and r are output-only, and the marshaler does not create
      /// them, so the caller must allocate each one large enough beforehand. ssp and r each carry
      /// their own leading dimension, so the two may differ.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BAFT")] private static extern void G02BAFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// miss and xmiss are [In, Out], so the native side may rewrite the caller's missing-value
      /// arrays. ncases is returned through out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BBFT")] private static extern void G02BBFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In,Out] int[] miss, [In,Out] double[] xmiss, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, out int ncases, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Unlike G02BBFT, miss and xmiss are declared [In] here. It adds a cnt matrix, which comes
      /// with its own ldcnt.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BCFT")] private static extern void G02BCFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] miss, [In] double[] xmiss, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, out int ncases, [Out] double[,] cnt , ref int ldcnt, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes the same arguments as G02BAFT, with sspz and rz and their leading dimensions in
      /// place of ssp and r.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BDFT")] private static extern void G02BDFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// This is the sspz/rz form of G02BBFT, with miss and xmiss again [In, Out] and ncases
      /// returned through out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BEFT")] private static extern void G02BEFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In, Out] int[] miss, [In, Out] double[] xmiss, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, out int ncases, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// This is the sspz/rz form of G02BCFT, and it also carries cnt and ldcnt.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BFFT")] private static extern void G02BFFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] miss, [In] double[] xmiss, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, out int ncases, [Out] double[,] cnt ,ref int ldcnt, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// An array's Length never crosses the boundary, only its address. Any count the native side
      /// needs for kvar therefore has to come from the integer arguments passed by ref.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BGFT")] private static extern void G02BGFT (ref int sorder, ref int n, ref int m,   [In] double[,] x, ref int ldx, ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Adds mistyp by ref to the arguments of G02BGFT, and pairs them with the [In, Out] miss and
      /// xmiss arrays.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BHFT")] private static extern void G02BHFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In,Out] int[] miss, [In,Out] double[] xmiss, ref int mistyp,  ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, out int ncases, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Keeps miss and xmiss input-only, and like the other cnt variants returns ncases along with
      /// the cnt matrix.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BJFT")] private static extern void G02BJFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] miss, [In] double[] xmiss, ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] ssp, ref int ldssp, [Out] double[,] r, ref int ldr, out int ncases, [Out] double[,] cnt, ref int ldcnt, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// This is the sspz/rz counterpart of G02BGFT, with no missing-value arrays.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BKFT")] private static extern void G02BKFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// This is the sspz/rz counterpart of G02BHFT. Here too mistyp comes before nvars and kvar.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BLFT")] private static extern void G02BLFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In,Out] int[] miss, [In,Out] double[] xmiss, ref int mistyp, ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, out int ncases, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// This is the sspz/rz counterpart of G02BJFT, with cnt and ldcnt after ncases.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BMFT")] private static extern void G02BMFT (ref int sorder, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] miss, [In] double[] xmiss, ref int nvars, [In] int[] kvar, [Out] double[] xbar, [Out] double[] std, [Out] double[,] sspz, ref int ldsspz, [Out] double[,] rz, ref int ldrz, out int ncases, [Out] double[,] cnt, ref int ldcnt, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// x is [In, Out] here. kworka, kworkb, work1 and work2 are output-only buffers that the
      /// caller must allocate at whatever size the native routine expects, because no length
      /// argument travels with them.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BNFT")] private static extern void G02BNFT (ref int sorder, ref int n, ref int m , [In,Out] double[,] x, ref int ldx, ref int itype, [Out] double[,] rr, ref int ldrr, [Out] int[] kworka, [Out] int[] kworkb, [Out] double[] work1, [Out] double[] work2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Compared with G02BNFT, it adds miss and xmiss as [In, Out], an out ncases, an incase
      /// output array and a third integer buffer, kworkc.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BPFT")] private static extern void G02BPFT (ref int sorder, ref int n, ref int m , [In, Out] double[,] x, ref int ldx, [In, Out] int[] miss, [In, Out] double[] xmiss, ref int itype, [Out] double[,] rr, ref int ldrr, out int ncases, [Out] int[] incase, [Out] int[] kworka, [Out] int[] kworkb, [Out] int[] kworkc, [Out] double[] work1, [Out] double[] work2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Has the same parameter list as G02BNFT except that x is [In], so these two declarations
      /// differ in whether x's contents are declared to come back.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BQFT")] private static extern void G02BQFT (ref int sorder, ref int n, ref int m , [In] double[,] x, ref int ldx, ref int itype, [Out] double[,] rr, ref int ldrr, [Out] int[] kworka, [Out] int[] kworkb, [Out] double[] work1, [Out] double[] work2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Has the same list as G02BPFT except that x is declared [In].
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BRFT")] private static extern void G02BRFT (ref int sorder, ref int n, ref int m , [In] double[,] x, ref int ldx, [In,Out] int[] miss, [In,Out] double[] xmiss, ref int itype, [Out] double[,] rr, ref int ldrr, out int ncases, [Out] int[] incase, [Out] int[] kworka, [Out] int[] kworkb, [Out] int[] kworkc, [Out] double[] work1, [Out] double[] work2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// miss and xmiss are input-only here. It adds cnt with ldcnt and a fourth integer buffer,
      /// kworkd, so seven caller-allocated output arrays follow rr.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BSFT")] private static extern void G02BSFT (ref int sorder, ref int n, ref int m , [In] double[,] x, ref int ldx, [In] int[] miss, [In] double[] xmiss, ref int itype, [Out] double[,] rr, ref int ldrr, out int ncases, [Out] double[,] cnt,  ref int ldcnt, [Out] int[] kworka, [Out] int[] kworkb, [Out] int[] kworkc, [Out] int[] kworkd, [Out] double[] work1, [Out] double[] work2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes no sorder, and x is one-dimensional with an incx stride. sw is ref, and xbar and c
      /// are [In, Out], so values the caller holds go in and updated values come back in the same
      /// variables. Those variables can then be passed to the next call.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BTFT")] private static extern void G02BTFT (byte[] mean, ref int m, ref double wt, [In] double[] x, ref int incx, ref double sw, [In, Out] double[] xbar, [In,Out] double[] c, byte[] errbuf, ref int ifail, long mean_len, long errbuf_len);


      /// <summary>
      /// Has two option strings, mean and weight, so the trailing lengths are mean_len, weight_len
      /// and errbuf_len in that order. sw is out here rather than ref as in G02BTFT.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BUFT")] private static extern void G02BUFT (ref int sorder, byte[] mean, byte[] weight, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] double[] wt, out double sw, [Out] double[] wmean, [Out] double[] c, byte[] errbuf, ref int ifail, long mean_len, long weight_len, long errbuf_len);


      /// <summary>
      /// This is the smallest signature in the class. r is the only array and is [In, Out], so any
      /// result replaces the caller's data.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BWFT")] private static extern void G02BWFT (ref int m, [In,Out] double[] r, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// The declaration spans three source lines. v has its own ldv, but r has no separate
      /// leading-dimension argument. weight_len pairs with the weight byte array and comes before
      /// errbuf_len.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BXFT")] private static extern void G02BXFT(ref int sorder, byte[] weight, ref int n, ref int m, 
    [In] double[,] x,ref int ldx, [In] double[] wt, [Out] double[] xbar, [Out] double[] std, [Out] double[,] v, ref int ldv,  [Out] double[,] r,
      byte[] errbuf, ref int ifail, long weight_len, long errbuf_len);


      /// <summary>
      /// isz and the input matrix r are read. p and wk are output buffers that the caller must
      /// allocate.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02BYFT")] private static extern void G02BYFT (ref int sorder, ref int m, ref int ny, ref int nx, [In] int[] isz,
       [In] double[,] r, ref int ldr, [Out] double[,] p,  ref int ldp, [Out] double[] wk,  byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes no sorder. x and y are plain vectors, and result is an output array that the caller
      /// sizes.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CAFT")] private static extern void G02CAFT (ref int n, [In] double[] x, [In] double[] y, [Out] double[] result, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Its parameter list is identical to G02CAFT's, so only the EntryPoint string decides which
      /// native routine runs.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CBFT")] private static extern void G02CBFT (ref int n, [In] double[] x, [In] double[] y, [Out] double[] result, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Here xmiss and ymiss are single doubles passed by ref, not arrays as in the G02B
      /// declarations.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CCFT")] private static extern void G02CCFT (ref int n, [In] double[] x, [In] double[] y, ref double xmiss, ref double ymiss,  [Out] double[] result, byte[] errbuf, ref int ifail,  long errbuf_len);
      /// <summary>
      /// Its signature is identical to G02CCFT's, and again only the EntryPoint differs.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CDFT")] private static extern void G02CDFT (ref int n, [In] double[] x, [In] double[] y, ref double xmiss, ref double ymiss, [Out] double[] result, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Reads one set of statistics (xbar, std, ssp, r) with its leading dimensions. It writes a
      /// second set (xbar2, std2, ssp2, r2) into separate caller-allocated arrays, guided by m and
      /// korder.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CEFT")] private static extern void G02CEFT(ref int sorder, ref int n,  [In] double[] xbar, [In] double[] std, [In] double[,] ssp, ref int ldssp, [In] double[,] r, ref int ldr,  ref int m, [In] int[] korder,  [Out] double[] xbar2, [Out] double[] std2, [Out] double[,] ssp2, ref int ldssp2, [Out] double[,] r2, ref int ldr2, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// The statistics arrays are all [In, Out], so they may be rewritten in place rather than
      /// copied to new outputs as in G02CEFT. kwork is output-only.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CFFT")] private static extern void G02CFFT(ref int sorder, ref int n, [In] int[] korder , [In,Out] double[] xbar, [In,Out] double[] std, [In,Out] double[,] ssp, ref int ldssp, [In,Out] double[,] r, ref int ldr, [Out] int[] kwork, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// wkz is declared as a one-dimensional double[] yet still comes with ldwkz. The native side
      /// reads that buffer only through the address and the integer it is given.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CGFT")] private static extern void G02CGFT (ref int sorder, ref int iemode, ref int n, ref int k1, ref int k, [In] double[] xbar, [In] double[,] ssp, ref int ldssp, [In] double[,] r, ref int ldr, [Out] double[] result, [Out] double[,] coef, ref int ldcoef, [Out] double[] con, [Out] double[,] rinv, ref int ldrinv, [Out] double[,] c, ref int ldc, [Out] double[] wkz, ref int ldwkz, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes sspz and rz, and has no xbar or con, compared with G02CGFT. rznv and cz each carry
      /// their own leading dimension.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02CHFT")] private static extern void G02CHFT (ref int sorder, ref int iemode, ref int n, ref int k1, ref int k, [In] double[,] sspz, ref int ldsspz, [In] double[,] rz, ref int ldrz, [Out] double[] result, [Out] double[,] coef, ref int ldcoef, [Out] double[,] rznv, ref int ldrznv, [Out] double[,] cz, ref int ldcz, [Out] double[] wkz, ref int ldwkz, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// svd, irank, rss and idf come back through out, while tol is ref and is sent in. The
      /// mean_len, weight_len and errbuf_len lengths follow the order of the three byte arrays.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DAFT")] private static extern void G02DAFT(ref int sorder, byte[] mean, byte[] weight, ref int n, [In] double[,] x,  ref int ldx, ref int m, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] wt , out double rss, out int idf, [Out] double[] b, [Out] double[] se, [Out] double[] cov, [Out] double[] res, [Out] double[] h, [Out] double[,] q,  ref int ldq, out int svd, out int irank, [Out] double[] p, ref double tol, [Out] double[] wk,  byte[] errbuf, ref int ifail, long mean_len, long weight_len, long errbuf_len);


      /// <summary>
      /// y and wt are single doubles passed by ref, and x is a vector with its own ix. q is [In,
      /// Out] and rss is ref, so the caller's running values go in and may be updated for the next
      /// call.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DCFT")] private static extern void G02DCFT (ref int sorder, byte[] update, byte[] mean, byte[] weight, ref int m, [In] int[] isx, [In, Out] double[,] q, ref int ldq, ref int ip, [In] double[] x, ref int ix, ref double y, ref double wt, ref double rss, [Out] double[] wk, byte[] errbuf, ref int ifail, long update_len, long mean_len, long weight_len, long errbuf_len);


      /// <summary>
      /// q is only read here, and rss is passed by ref as input alongside n and ip.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DDFT")] private static extern void G02DDFT (ref int sorder, ref int n, ref int ip, [In] double[,] q, ref int ldq,  ref double rss, out int idf, [Out] double[] b, [Out] double[] se, [Out] double[] cov, out int svd, out int irank, [Out] double[] p, ref double tol, [Out] double[] wk, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// q and p are both [In, Out]. rss is out, so any value the caller stored in it beforehand is
      /// not passed in.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DEFT")] private static extern void G02DEFT (ref int sorder, byte[] weight, ref int n, ref int ip, [In, Out] double[,] q,  ref int ldq, [In, Out] double[] p, [In] double[] wt, [In] double[] x, out double rss, ref double tol,  byte[] errbuf, ref int ifail, long weight_len, long errbuf_len);


      /// <summary>
      /// indx and rss are both ref, and q is [In, Out], so q and rss may be updated in place
      /// together.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DFFT")] private static extern void G02DFFT (ref int sorder, ref int ip,  [In, Out] double[,] q, ref int ldq, ref int indx, ref double rss, [Out] double[] wk, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// svd is ref here, where G02DAFT and G02DDFT return it through out. wk is [In], so its
      /// contents are supplied by the caller.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DGFT")] private static extern void G02DGFT (ref int sorder, byte[] weight, ref int n, [In] double[] wt,  ref double rss, ref int ip, ref int irank, [In, Out] double[] cov,  [In, Out] double[,] q,  ref int ldq, ref int svd, [In] double[] p, [In] double[] y, [Out] double[] b, [Out] double[] se, [Out] double[] res, [In] double[] wk, byte[] errbuf, ref int ifail, long weight_len, long errbuf_len);


      /// <summary>
      /// b is [In, Out], and idf and rss are ref, so values from an earlier fit are sent in. se,
      /// cov and wk are output-only.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DKFT")] private static extern void G02DKFT (ref int sorder, ref int ip, ref int iconst, [In] double[] p, [In] double[,] c, ref int ldc, [In, Out] double[] b, ref double rss, ref int idf, [Out] double[] se, [Out] double[] cov, [Out] double[] wk,   byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes no sorder. est, stat, sestat and t are all out scalars, while tol is ref and is sent
      /// in.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02DNFT")] private static extern void G02DNFT (ref int ip, ref int irank, [In] double[] b, [In] double[] cov, [In] double[] p, [In] double[] f, out int est, out double stat, out double sestat, out double t, ref double tol, [Out] double[] wk,  byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// print_rec and print_rech, plus monfun and monfunh, become native function pointers. Each
      /// is guaranteed valid only while this call runs unless the caller keeps its own reference.
      /// iuser and ruser are [In, Out] and pass through with isx.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02EFFT")] private static extern void G02EFFT (PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, ref int m , ref int n, [In] double[] wmean, [In] double[] c, ref double sw, [In,Out] int[] isx, ref double fin, ref double fout, ref double tau, [Out] double[] b, [Out] double[] se, out double rsq, out double rms, out int df, ref int monlev,  G02.G02EF_MONFUN monfun, G02.G02EF_MONFUNH monfunh, [In,Out] int[] iuser, [In,Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// res and h are read, rms is sent by ref, and sres is an output matrix with its own ldsres.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02FAFT")] private static extern void G02FAFT (ref int sorder, ref int n, ref int ip, ref int nres, [In] double[] res, [In] double[] h, ref double rms, [Out] double[,] sres, ref int ldsres, byte[] errbuf, ref int ifail, long errbuf_len);

      /// <summary>
      /// d, pdl and pdu are out scalars. work is an output buffer that the caller must allocate.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02FCFT")] private static extern void G02FCFT (ref int n, ref int ip, [In] double[] res, out double d, out double pdl, out double pdu, [Out] double[] work, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Has four option byte arrays (link, mean, offset, weight) before errbuf, so five lengths
      /// follow in the same order. s and a are ref, and rss, idf and irank come back through out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GAFT")] private static extern void G02GAFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] wt, ref double s, ref double a, out double rss, out int idf, [Out] double[] b, out int irank, [Out] double[] se, [Out] double[] cov, [In, Out] double[,] v, ref int ldv, ref double tol, ref int maxit, ref int iprint, ref int nout, ref double eps, [Out] double[] wk,  byte[] errbuf, ref int ifail, long link_len, long mean_len, long offset_len, long weight_len, long errbuf_len);


      /// <summary>
      /// Adds a t vector and drops s and a compared with G02GAFT, and returns dev instead of rss.
      /// The five trailing lengths keep the same order.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GBFT")] private static extern void G02GBFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] t, [In] double[] wt, out double dev, out int idf, [Out] double[] b, out int irank, [Out] double[] se, [Out] double[] cov, [In, Out] double[,] v, ref int ldv, ref double tol, ref int maxit, ref int iprint, ref int nout, ref double eps, [Out] double[] wk,  byte[] errbuf, ref int ifail, long link_len,  long mean_len, long offset_len, long weight_len, long errbuf_len);


     /// <summary>
     /// Keeps a but not s, and returns dev. Otherwise it matches the layout of G02GAFT.
     /// </summary>
     [DllImport("DTW6402DA.dll",EntryPoint="G02GCFT")] private static extern void G02GCFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] wt, ref double a, out double dev, out int idf, [Out] double[] b, out int irank, [Out] double[] se, [Out] double[] cov, [In, Out] double[,] v, ref int ldv, ref double tol, ref int maxit, ref int iprint, ref int nout, ref double eps, [Out] double[] wk,  byte[] errbuf, ref int ifail, long link_len, long mean_len, long offset_len, long weight_len, long errbuf_len);
   
    
      /// <summary>
      /// Has the same parameter order as G02GAFT, including both s and a. The only change is dev in
      /// place of rss.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GDFT")] private static extern void G02GDFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] wt, ref double s, ref double a, out double dev, out int idf, [Out] double[] b, out int irank, [Out] double[] se, [Out] double[] cov, [In, Out] double[,] v, ref int ldv, ref double tol, ref int maxit, ref int iprint, ref int nout, ref double eps, [Out] double[] wk,  byte[] errbuf, ref int ifail, long link_len, long mean_len, long offset_len, long weight_len, long errbuf_len);


      /// <summary>
      /// v is read with ldv and c with ldc, while b is [In, Out] and s is ref. se, cov and wk are
      /// output-only.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GKFT")] private static extern void G02GKFT (ref int sorder, ref int ip, ref int iconst, [In] double[,] v, ref int ldv, [In] double[,] c, ref int ldc, [In, Out] double[] b, ref double s, [Out] double[] se, [Out] double[] cov, [Out] double[] wk,  byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// v and ldv sit between cov and f here. The out values are est, stat, sestat and z.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GNFT")] private static extern void G02GNFT (ref int sorder, ref int ip, ref int irank, [In] double[] b, [In] double[] cov, [In] double[,] v, ref int ldv, [In] double[] f, out int est, out double stat, out double sestat, out double z, ref double tol, [Out] double[] wk,  byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Has six byte arrays (errfn, link, mean, offset, weight, errbuf), so six lengths close the
      /// list in that order. lt, loff and lwt sit immediately before t, off and wt respectively.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02GPFT")] private static extern void G02GPFT (ref int sorder, byte[] errfn, byte[] link, byte[] mean, byte[] offset, byte[] weight, ref int n, [In] double[,] x, ref int ldx, ref int m, [In] int[] isx, ref int ip, ref int lt, [In] double[] t, ref int loff, [In] double[] off, ref int lwt, [In] double[] wt, ref double s, ref double a, [In] double[] b, [In] double[] cov, ref int vfobs, [Out] double[] eta, [Out] double[] seeta, [Out] double[] pred, [Out] double[] sepred, byte[] errbuf, ref int ifail, long errfn_len, long link_len, long mean_len, long offset_len, long weight_len, long errbuf_len);


      /// <summary>
      /// x and y are both [In, Out], as are theta and sigma (sigma through ref). The caller's data
      /// arrays may therefore come back changed.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HAFT")] private static extern void G02HAFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, ref int indw, ref int ipsi, ref int isigma, ref int indc, ref int n, ref int m, [In, Out] double[,] x, ref int ldx, [In, Out] double[] y, ref double cpsi, ref double h1, ref double h2, ref double h3, ref double cucv, ref double dchi, [In,Out] double[] theta, ref double sigma, [Out] double[,] c, ref int ldc, [Out] double[] rs, [Out] double[] wgt, ref double tol, ref int maxit, ref int nitmon, ref int nout, [Out] double[] work, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// ucv and ucvh are a G02 delegate pair marshaled as function pointers, alongside the print
      /// pair. a is [In, Out], and nit is out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HBFT")] private static extern void G02HBFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, G02.G02HB_UCV ucv, G02.G02HB_UCVH ucvh, ref int n, ref int m, [In] double[,] x, ref int ldx, [In, Out] double[] a, [Out] double[] z, ref double bl, ref double bd, ref double tol, ref int maxit, ref int nitmon, ref int nadv, out int nit, [Out] double[] wk, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Passes three delegate pairs, print, chi and psi, in that order. wgt, theta, x and y are
      /// [In, Out], and k and nit are out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HDFT")] private static extern void G02HDFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, G02.G02HD_CHI chi, G02.G02HD_CHIH chih, G02.G02HD_PSI psi, G02.G02HD_PSIH psih, ref double psip0, ref double beta, ref int indw, ref int isigma, ref int n, ref int m, [In, Out] double[,] x, ref int ldx, [In, Out] double[] y, [In, Out] double[] wgt, [In, Out] double[] theta, out int k, ref double sigma, [Out] double[] rs, ref double tol, ref double eps, ref int maxit, ref int nitmon, ref int nadv, out int nit, [Out] double[] wk, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes no print delegates, but passes the psi and psp pairs. x, rs and wgt are read-only,
      /// and c is output.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HFFT")] private static extern void G02HFFT (ref int sorder, G02.G02HF_PSI psi, G02.G02HF_PSIH psih, G02.G02HF_PSP psp, G02.G02HF_PSPH psph, ref int indw, ref int indc, ref double sigma, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] double[] rs, [In] double[] wgt, [Out] double[,] c, ref int ldc, [Out] double[] wk, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Passes only the print pair as callbacks and no iuser or ruser. cov and theta are
      /// output-only, and nit is out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HKFT")] private static extern void G02HKFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,  ref int n, ref int m, [In] double[,] x, ref int ldx, ref double eps, [Out] double[] cov, [Out] double[] theta, ref int maxit, ref int nitmon, ref int nadv, ref double tol, out int nit, [Out] double[] wk,  byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// a and theta are [In, Out], while cov and wt are output-only. ucv and ucvh use the G02HL
      /// delegate types.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HLFT")] private static extern void G02HLFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, G02.G02HL_UCV ucv, G02.G02HL_UCVH ucvh, ref int indm, ref int n, ref int m, [In] double[,] x, ref int ldx, [Out] double[] cov, [In, Out] double[] a, [Out] double[] wt, [In, Out] double[] theta, ref double bl, ref double bd, ref int maxit, ref int nitmon, ref int nadv, ref double tol, out int nit, [Out] double[] wk, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Its parameter list matches G02HLFT's position for position, but its ucv and ucvh use the
      /// G02HM delegate types.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02HMFT")] private static extern void G02HMFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, G02.G02HM_UCV ucv, G02.G02HM_UCVH ucvh, ref int indm, ref int n, ref int m, [In] double[,] x, ref int ldx, [Out] double[] cov, [In, Out] double[] a, [Out] double[] wt, [In, Out] double[] theta, ref double bl, ref double bd, ref int maxit, ref int nitmon, ref int nadv, ref double tol, out int nit, [Out] double[] wk, [In, Out] int[] iuser, [In, Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

      /// <summary>
      /// Unlike most entries, the print pair comes before sorder. gamma is [In, Out] and lb is ref.
      /// nff, nrf, df, reml and warn come back through out.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02JAFT")] private static extern void G02JAFT (PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH print_rech,  ref int sorder, ref int n, ref int ncol,  ref int lddat,   [In] double[,] dat, [In]  int[] levels, ref int yvid, ref int cwid, ref int nfv, [In] int[] fvid, ref int fint,  ref int nrv,  [In] int[] rvid, ref int nvpr,  [In] int[] vpr, ref int rint, ref int svid, [In, Out] double[] gamma, out int nff,  out int nrf,  out int df,  out double reml, ref int lb,  [Out] double[] b,  [Out] double[] se,  ref int maxit,  ref double tol,  out int warn, byte[] errbuf,  ref int ifail, long errbuf_len);
      /// <summary>
      /// Matches G02JAFT position for position, except that the returned scalar is ml.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02JBFT")] private static extern void G02JBFT (PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH print_rech,  ref int sorder, ref int n, ref int ncol,  ref int lddat,   [In] double[,] dat, [In]  int[] levels, ref int yvid, ref int cwid, ref int nfv, [In] int[] fvid, ref int fint,  ref int nrv,  [In] int[] rvid, ref int nvpr,  [In] int[] vpr, ref int rint, ref int svid, [In, Out] double[] gamma, out int nff,  out int nrf,  out int df,  out double ml, ref int lb,  [Out] double[] b,  [Out] double[] se,  ref int maxit,  ref double tol,  out int warn, byte[] errbuf,  ref int ifail, long errbuf_len);


      /// <summary>
      /// opt, orig and optloo are integers sent by ref. nep, rss and df are out, and b, vif, res
      /// and perr are output arrays.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02KAFT")] private static extern void G02KAFT (ref int sorder, ref int n, ref int m, [In] double[,] x,  ref int ldx, [In] int[] isx,  ref int ip,  ref double tau, [In] double[] y, ref double h, ref int opt, ref int niter,  ref double tol,  out double nep,  ref int orig, [Out] double[] b, [Out] double[] vif,  [Out] double[] res,  out double rss, out int df,  ref int optloo, [Out] double[] perr, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// pec_byteArray is a single byte buffer paired with pec_element_len, which precedes
      /// errbuf_len. tdb, tdvf and tdpe come after the matrix arguments, not beside them.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02KBFT")] private static extern void G02KBFT (ref int sorder, ref int n, ref int m, [In] double[,] x,   ref int ldx, [In] int[] isx,  ref int ip, [In] double[] y, ref int lh, [In] double[] h, [Out] double[] nep, ref int wantb, [Out]  double[,] b,  ref int ldb, ref int wantvf, [Out] double[,] vf, ref int ldvf, ref int lpec, [In] byte[] pec_byteArray,  [Out] double[,] pe, ref int ldpe,  ref int tdb,  ref int tdvf, ref int tdpe, byte[] errbuf, ref int ifail, long pec_element_len, long errbuf_len);


      /// <summary>
      /// xstd and ystd are [In, Out]. xbar, ybar and every result matrix from xres to ycv are
      /// output-only, and each matrix has its own ld argument.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02LAFT")] private static extern void G02LAFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,  ref int n,  ref int mx,  [In] double[,] x, ref int ldx,  [In] int[] isx,  ref int ip,  ref int my,  [In] double[,] y, ref int ldy, [Out] double[] xbar, [Out] double[] ybar,  ref int iscale,  [In, Out] double[] xstd,  [In, Out] double[] ystd,  ref int maxfac, [Out] double[,] xres,  ref int ldxres, [Out] double[,] yres,  ref int ldyres, [Out] double[,] w, ref int ldw,  [Out] double[,] p,  ref int ldp, [Out] double[,] t, ref int ldt,  [Out] double[,] c, ref int ldc,  [Out] double[,] u, ref int ldu,  [Out] double[] xcv, [Out] double[,] ycv, ref int ldycv, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Matches G02LAFT's layout with maxit and tau inserted after maxfac.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02LBFT")] private static extern void G02LBFT (ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech,  ref int n,  ref int mx,  [In] double[,] x,  ref int ldx,  [In] int[] isx,  ref int ip,  ref int my,  [In] double[,] y, ref int ldy, [Out] double[] xbar, [Out] double[] ybar,  ref int iscale,  [In, Out] double[] xstd,  [In, Out] double[] ystd,  ref int maxfac,  ref int maxit,  ref double tau, [Out] double[,] xres, ref int ldxres,  [Out] double[,] yres,   ref int ldyres, [Out] double[,] w, ref int ldw,  [Out] double[,] p,  ref int ldp, [Out] double[,] t, ref int ldt,  [Out] double[,] c, ref int ldc,  [Out] double[,] u, ref int ldu,  [Out] double[] xcv, [Out] double[,] ycv, ref int ldycv, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// p, c, w, xbar, ybar, xstd, ystd and ycv are only read. b, ob and vip are output matrices,
      /// and rcond is ref.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02LCFT")] private static extern void G02LCFT (ref int sorder, ref int ip,  ref int my, ref int maxfac, ref int nfact,  [In] double[,] p, ref int ldp, [In] double[,] c, ref int ldc, [In] double[,] w, ref int ldw, ref double rcond,  [Out] double[,] b, ref int ldb, ref int orig,  [In] double[] xbar, [In] double[] ybar, ref int iscale,  [In] double[] xstd,  [In] double[] ystd,  [Out] double[,] ob, ref int ldob, ref int vipopt, [In] double[,] ycv, ref int ldycv,  [Out] double[,] vip, ref int ldvip, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// b is read with ldb, z with ldz, and the yhat output with ldyhat. orig and iscale are sent
      /// by ref.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02LDFT")] private static extern void G02LDFT (ref int sorder, ref int ip, ref int my, ref int orig, [In] double[] xbar, [In] double[] ybar, ref int iscale, [In] double[] xstd, [In] double[] ystd, [In] double[,] b, ref int ldb, ref int n, ref int mz, [In] int[] isz, [In] double[,] z, ref int ldz,  [Out] double[,] yhat, ref int ldyhat, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// ldx and sdx are placed after info, and the print pair after them, near the end of the
      /// list. A call must keep that order, not the usual leading-dimension-next-to-matrix order.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02QFFT")] private static extern void G02QFFT (ref int sorder, ref int n, ref int m, [In] double[,] x, [In] double[] y, ref int ntau, [In] double[] tau, out double df, [Out] double[,] b, [Out] double[,] bl, [Out] double[,] bu, [Out] int[] info, ref int ldx, ref int sdx, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// ch is a double[,,], so its three dimensions lie in one contiguous block in row-major
      /// order. state is [In, Out], and its size and those of iopts and opts sit beside the other
      /// integers after info.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02QGFT")] private static extern void G02QGFT (ref int sorder, ref int ic1, ref int lwt, ref int n , ref int m, [In] double[,] dat, ref int lddat, [In] int[] isx, ref int ip, [In] double[] y, [In] double[] wt, ref int ntau, [In] double[] tau, out double df, [In,Out] double[,] b, [Out] double[,] bl, [Out] double[,] bu, [Out] double[,,] ch, [Out] double[,] res, [In] int[] iopts, [In] double[] opts, [In, Out] int[] state, [Out] int[] info,  ref int sddat, ref int rip, ref int tdch, ref int sdres, ref int liopts, ref int lopts, ref int lstate, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] errbuf, ref int ifail, long errbuf_len);


      /// <summary>
      /// Takes neither errbuf nor ifail, and the only byte array is routine_name with
      /// routine_name_len. Its int arrays have no direction attributes, but int[] is blittable, so
      /// the native code works on the pinned managed arrays directly.
      /// </summary>
      [DllImport("DTW6402DA.dll",EntryPoint="G02ZKBN")] private static extern void G02ZKBN(ref int init, byte[] routine_name, ref int ip, ref int ntau, int[] iopts, int[] state, ref int sdres, ref int rip, ref int tdch, ref int liopts, ref int lopts, ref int lstate, long routine_name_len);

     }
}
