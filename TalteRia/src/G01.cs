/*
 * Declares private P/Invoke bindings to a set of native statistical routines. Each routine is
 * bound twice under the same EntryPoint name: a ...32 method imported from DTW3A02DA.dll and a
 * ...64 method imported from DTW6402DA.dll. Within each pair the two bindings differ only in where
 * string lengths go. The ...32 form puts an int length right after each byte[] text argument. The
 * ...64 form moves every length to the end as a long, after ifail, in the order the texts appear.
 * Scalars cross by reference and arrays as bare pointers, and because the methods are private only
 * members of G01 can call them.
 */
using System.Runtime.InteropServices;

namespace TalteRia
{
    public static partial class G01
    {
#region Declaration of unmanaged functions
#region G01AAFT
        /// <summary>
        /// Every scalar here, even a pure input such as n or iwt, is declared ref, so the native
        /// code receives its address and the caller must hold each one in a variable. wt is
        /// [In][Out], so the caller's weights go in and can come back changed, while x is [In]
        /// only. The seven statistics come back through out parameters and need no initial value.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01AAFT")]
        private static extern void G01AAFT32 ( ref int n, [In] double[] x, ref int iwt, [In] [Out] double[] wt, out double xmean, out double s2, out double s3, out double s4, out double xmin, out double xmax, out double wtsum, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same routine and the same argument order as G01AAFT32, except that errbuf_len moves
        /// behind ifail and widens to long. For a 200-byte buffer the tail of the call changes from
        /// (..., errbuf, 200, ref ifail) to (..., errbuf, ref ifail, 200L). P/Invoke matches
        /// arguments by position, not by name, so this order must stay exact.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01AAFT")]
        private static extern void G01AAFT64 ( ref int n, [In] double[] x, ref int iwt, [In] [Out] double[] wt, out double xmean, out double s2, out double s3, out double s4, out double xmin, out double xmax, out double wtsum, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01ADFT
        /// <summary>
        /// The arrays cross as bare pointers and carry no length. The only integer input is k, so x
        /// and ifreq must already be allocated to whatever length the native routine reads for that
        /// k. n is out, so the caller does not set it before the call.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ADFT")]
        private static extern void G01ADFT32 ( ref int k, [In] double[] x, [In] int[] ifreq, out double xmean, out double s2, out double s3, out double s4, out int n, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01ADFT32, with errbuf_len relocated after ifail as a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ADFT")]
        private static extern void G01ADFT64 ( ref int k, [In] double[] x, [In] int[] ifreq, out double xmean, out double s2, out double s3, out double s4, out int n, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01AEFT
        /// <summary>
        /// cb is [In][Out], so the caller's contents are sent in and may be replaced. ifreq is
        /// [Out] only, so it needs allocating but not filling. n, k and iclass are all passed by
        /// reference, so literal values must first be stored in locals.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01AEFT")]
        private static extern void G01AEFT32 ( ref int n, ref int k, [In] double[] x, ref int iclass, [In] [Out] double[] cb, [Out] int[] ifreq, out double xmin, out double xmax, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01AEFT32, with the error-buffer length passed last as a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01AEFT")]
        private static extern void G01AEFT64 ( ref int n, ref int k, [In] double[] x, ref int iclass, [In] [Out] double[] cb, [Out] int[] ifreq, out double xmin, out double xmax, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01AFFT
        /// <summary>
        /// nobs and pred are rectangular C# arrays, which occupy one contiguous block in row-major
        /// order. For example, an int[3,4] holds 12 ints, with element [i,j] at offset i*4+j. Only
        /// the block's start address crosses the boundary, so any shape the native code uses must
        /// come from the integer arguments passed alongside it (sorder, ldnob, ldpred, m, n). nobs
        /// is [In][Out], while pred and p are output only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01AFFT")]
        private static extern void G01AFFT32 ( ref int sorder, ref int ldnob, ref int ldpred, ref int m, ref int n, [In] [Out] int[,] nobs, ref int num, [Out] double[,] pred, out double chis, [Out] double[] p, out int npos, out int ndf, out int m1, out int n1, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// chis, npos, ndf, m1 and n1 are out, so they can be declared inline at the call site. num
        /// is ref, so C# requires it to be assigned before the call.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01AFFT")]
        private static extern void G01AFFT64 ( ref int sorder, ref int ldnob, ref int ldpred, ref int m, ref int n, [In] [Out] int[,] nobs, ref int num, [Out] double[,] pred, out double chis, [Out] double[] p, out int npos, out int ndf, out int m1, out int n1, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01ALFT
        /// <summary>
        /// iwrk and res are both [Out], so the caller allocates them but does not need to fill
        /// them.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ALFT")]
        private static extern void G01ALFT32 ( ref int n, [In] double[] x, [Out] int[] iwrk, [Out] double[] res, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01ALFT32, with errbuf_len after ifail as a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ALFT")]
        private static extern void G01ALFT64 ( ref int n, [In] double[] x, [Out] int[] iwrk, [Out] double[] res, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01AMFT
        /// <summary>
        /// rv is [In][Out], so its contents go in and can come back altered. If the original values
        /// are needed afterwards, pass a copy. q is [In] and qv is output only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01AMFT")]
        private static extern void G01AMFT32 ( ref int n, [In] [Out] double[] rv, ref int nq, [In] double[] q, [Out] double[] qv, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01AMFT")]
        private static extern void G01AMFT64 ( ref int n, [In] [Out] double[] rv, ref int nq, [In] double[] q, [Out] double[] qv, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01BJFT
        /// <summary>
        /// Three probabilities come back through out doubles rather than a return value. Because p
        /// is a ref double, a literal probability cannot be passed directly and needs a local
        /// variable.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01BJFT")]
        private static extern void G01BJFT32 ( ref int n, ref double p, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01BJFT")]
        private static extern void G01BJFT64 ( ref int n, ref double p, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01BKFT
        /// <summary>
        /// Takes rlamda and k by reference and returns the same three out values, plek, pgtk and
        /// peqk, as the G01BJFT and G01BLFT bindings.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01BKFT")]
        private static extern void G01BKFT32 ( ref double rlamda, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01BKFT")]
        private static extern void G01BKFT64 ( ref double rlamda, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01BLFT
        /// <summary>
        /// Four integer inputs, n, l, m and k, all passed by reference, followed by the same three
        /// out results as G01BJFT.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01BLFT")]
        private static extern void G01BLFT32 ( ref int n, ref int l, ref int m, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01BLFT")]
        private static extern void G01BLFT64 ( ref int n, ref int l, ref int m, ref int k, out double plek, out double pgtk, out double peqk, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01DAFT
        /// <summary>
        /// work is [Out] scratch space, with iw passed beside it as an integer. etol goes in by
        /// reference, while errest comes back out. pp is output only, so it needs allocating, not
        /// filling.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01DAFT")]
        private static extern void G01DAFT32 ( ref int iemode, ref int n, [Out] double[] pp, ref double etol, out double errest, [Out] double[] work, ref int iw, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01DAFT")]
        private static extern void G01DAFT64 ( ref int iemode, ref int n, [Out] double[] pp, ref double etol, out double errest, [Out] double[] work, ref int iw, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01DBFT
        /// <summary>
        /// The smallest array signature here: n by reference and pp filled as output.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01DBFT")]
        private static extern void G01DBFT32 ( ref int n, [Out] double[] pp, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01DBFT")]
        private static extern void G01DBFT64 ( ref int n, [Out] double[] pp, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01DCFT
        /// <summary>
        /// exp1, exp2 and sumssq are all passed by reference even though they are inputs, and vec
        /// is output only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01DCFT")]
        private static extern void G01DCFT32 ( ref int n, ref double exp1, ref double exp2, ref double sumssq, [Out] double[] vec, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01DCFT")]
        private static extern void G01DCFT64 ( ref int n, ref double exp1, ref double exp2, ref double sumssq, [Out] double[] vec, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01DDFT
        /// <summary>
        /// The flag named calwts crosses as a plain int by reference, so the caller converts its
        /// bool to an integer before the call. a is [In][Out], so its contents go in and may return
        /// changed. w and pw are out.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01DDFT")]
        private static extern void G01DDFT32 ( [In] double[] x, ref int n, ref int calwts_boolean_int, [In] [Out] double[] a, out double w, out double pw, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01DDFT32, with errbuf_len moved after ifail as a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01DDFT")]
        private static extern void G01DDFT64 ( [In] double[] x, ref int n, ref int calwts_boolean_int, [In] [Out] double[] a, out double w, out double pw, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01DHFT
        /// <summary>
        /// Takes two text arguments, scores and ties, before n, each immediately followed by its
        /// own int length. With errbuf, that gives three buffer/length pairs in this signature.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01DHFT")]
        private static extern void G01DHFT32 ( byte[] scores, int scores_len, byte[] ties, int ties_len, ref int n, [In] double[] x, [Out] double[] r, [Out] int[] iwrk, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Here all three lengths move to the end as longs, in the order the buffers appear:
        /// scores_len, ties_len, errbuf_len. With one-byte scores and ties and a 200-byte errbuf,
        /// the call ends (..., ref ifail, 1L, 1L, 200L).
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01DHFT")]
        private static extern void G01DHFT64 ( byte[] scores, byte[] ties, ref int n, [In] double[] x, [Out] double[] r, [Out] int[] iwrk, byte[] errbuf, ref int ifail, long scores_len, long ties_len, long errbuf_len );
#endregion
#region G01EAFT
        /// <summary>
        /// The result comes back as the function's return value, with status reported through
        /// ifail. tail is a byte[], so the caller encodes the text into bytes and passes the byte
        /// count as tail_len.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EAFT")]
        private static extern double G01EAFT32 ( byte[] tail, int tail_len, ref double x, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// In the ...64 form both lengths trail, tail_len before errbuf_len. A 1-byte tail with a
        /// 200-byte errbuf ends the call as (..., ref ifail, 1L, 200L).
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EAFT")]
        private static extern double G01EAFT64 ( byte[] tail, ref double x, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01EBFT
        /// <summary>
        /// Same tail-plus-return pattern as G01EAFT, with t and df passed by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EBFT")]
        private static extern double G01EBFT32 ( byte[] tail, int tail_len, ref double t, ref double df, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EBFT")]
        private static extern double G01EBFT64 ( byte[] tail, ref double t, ref double df, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01ECFT
        /// <summary>
        /// Same pattern, with x and df by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ECFT")]
        private static extern double G01ECFT32 ( byte[] tail, int tail_len, ref double x, ref double df, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ECFT")]
        private static extern double G01ECFT64 ( byte[] tail, ref double x, ref double df, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01EDFT
        /// <summary>
        /// Same pattern, with f and two values, df1 and df2, by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EDFT")]
        private static extern double G01EDFT32 ( byte[] tail, int tail_len, ref double f, ref double df1, ref double df2, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EDFT")]
        private static extern double G01EDFT64 ( byte[] tail, ref double f, ref double df1, ref double df2, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01EEFT
        /// <summary>
        /// Unlike its neighbours, this routine returns nothing as a function value. p, q and pdf
        /// all come back through out parameters, with x, a and b sent by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EEFT")]
        private static extern void G01EEFT32 ( ref double x, ref double a, ref double b, out double p, out double q, out double pdf, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EEFT")]
        private static extern void G01EEFT64 ( ref double x, ref double a, ref double b, out double p, out double q, out double pdf, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01EFFT
        /// <summary>
        /// Same tail-plus-return pattern, with g, a and b passed by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EFFT")]
        private static extern double G01EFFT32 ( byte[] tail, int tail_len, ref double g, ref double a, ref double b, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EFFT")]
        private static extern double G01EFFT64 ( byte[] tail, ref double g, ref double a, ref double b, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01EMFT
        /// <summary>
        /// Returns a double and takes q, v and the integer ir by reference. It has no text
        /// argument, so the only length is errbuf_len.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EMFT")]
        private static extern double G01EMFT32 ( ref double q, ref double v, ref int ir, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EMFT")]
        private static extern double G01EMFT64 ( ref double q, ref double v, ref int ir, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01EPFT
        /// <summary>
        /// pdl and pdu come back as out values, and work is [Out] scratch space. n, ip and d go in
        /// by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EPFT")]
        private static extern void G01EPFT32 ( ref int n, ref int ip, ref double d, out double pdl, out double pdu, [Out] double[] work, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EPFT")]
        private static extern void G01EPFT64 ( ref int n, ref int ip, ref double d, out double pdl, out double pdu, [Out] double[] work, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01ERFT
        /// <summary>
        /// Two doubles in by reference and a double returned, with status through ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ERFT")]
        private static extern double G01ERFT32 ( ref double t, ref double vk, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ERFT")]
        private static extern double G01ERFT64 ( ref double t, ref double vk, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01ETFT
        /// <summary>
        /// One of six bindings here with no errbuf and no ifail. It takes one double by reference
        /// and returns a double, so nothing in the signature reports failure.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ETFT")]
        private static extern double G01ETFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ETFT")]
        private static extern double G01ETFT64 ( ref double x );
#endregion
#region G01EUFT
        /// <summary>
        /// rcomm is an [In] double[] with the same name and element type as the [Out] rcomm array
        /// that G01ZUFT fills.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EUFT")]
        private static extern double G01EUFT32 ( ref double x, [In] double[] rcomm, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EUFT")]
        private static extern double G01EUFT64 ( ref double x, [In] double[] rcomm, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01EYFT
        /// <summary>
        /// n and d go in by reference, and a double is returned.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EYFT")]
        private static extern double G01EYFT32 ( ref int n, ref double d, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EYFT")]
        private static extern double G01EYFT64 ( ref int n, ref double d, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01EZFT
        /// <summary>
        /// Two integers, n1 and n2, plus d, all by reference, and a double is returned.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01EZFT")]
        private static extern double G01EZFT32 ( ref int n1, ref int n2, ref double d, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01EZFT")]
        private static extern double G01EZFT64 ( ref int n1, ref int n2, ref double d, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FAFT
        /// <summary>
        /// Same tail-plus-return pattern as G01EAFT, but the input is p.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FAFT")]
        private static extern double G01FAFT32 ( byte[] tail, int tail_len, ref double p, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FAFT")]
        private static extern double G01FAFT64 ( byte[] tail, ref double p, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01FBFT
        /// <summary>
        /// Same as G01FAFT, with df added by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FBFT")]
        private static extern double G01FBFT32 ( byte[] tail, int tail_len, ref double p, ref double df, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FBFT")]
        private static extern double G01FBFT64 ( byte[] tail, ref double p, ref double df, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01FCFT
        /// <summary>
        /// No text argument: p and df go in by reference, and errbuf_len is the only length.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FCFT")]
        private static extern double G01FCFT32 ( ref double p, ref double df, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FCFT")]
        private static extern double G01FCFT64 ( ref double p, ref double df, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FDFT
        /// <summary>
        /// Same as G01FCFT, with two values, df1 and df2.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FDFT")]
        private static extern double G01FDFT32 ( ref double p, ref double df1, ref double df2, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FDFT")]
        private static extern double G01FDFT64 ( ref double p, ref double df1, ref double df2, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FEFT
        /// <summary>
        /// Takes tol by reference alongside p, a and b. Like every scalar here, it needs a variable
        /// rather than a literal.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FEFT")]
        private static extern double G01FEFT32 ( ref double p, ref double a, ref double b, ref double tol, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FEFT")]
        private static extern double G01FEFT64 ( ref double p, ref double a, ref double b, ref double tol, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FFFT
        /// <summary>
        /// Same argument list and order as G01FEFT.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FFFT")]
        private static extern double G01FFFT32 ( ref double p, ref double a, ref double b, ref double tol, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FFFT")]
        private static extern double G01FFFT64 ( ref double p, ref double a, ref double b, ref double tol, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FMFT
        /// <summary>
        /// Same argument list and order as G01EMFT, with p in place of q.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FMFT")]
        private static extern double G01FMFT32 ( ref double p, ref double v, ref int ir, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FMFT")]
        private static extern double G01FMFT64 ( ref double p, ref double v, ref int ir, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01FTFT
        /// <summary>
        /// Unlike G01ETFT, which also takes one double, this binding carries errbuf and ifail, so
        /// it can report status.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01FTFT")]
        private static extern double G01FTFT32 ( ref double x, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01FTFT")]
        private static extern double G01FTFT64 ( ref double x, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01GBFT
        /// <summary>
        /// tol and maxit are passed by reference together with t, df and delta, and the result is
        /// the return value.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01GBFT")]
        private static extern double G01GBFT32 ( ref double t, ref double df, ref double delta, ref double tol, ref int maxit, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01GBFT")]
        private static extern double G01GBFT64 ( ref double t, ref double df, ref double delta, ref double tol, ref int maxit, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01GCFT
        /// <summary>
        /// Same tol/maxit pattern, with x, df and rlamda.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01GCFT")]
        private static extern double G01GCFT32 ( ref double x, ref double df, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01GCFT")]
        private static extern double G01GCFT64 ( ref double x, ref double df, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01GDFT
        /// <summary>
        /// Same tol/maxit pattern, with f, df1, df2 and rlamda.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01GDFT")]
        private static extern double G01GDFT32 ( ref double f, ref double df1, ref double df2, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01GDFT")]
        private static extern double G01GDFT64 ( ref double f, ref double df1, ref double df2, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01GEFT
        /// <summary>
        /// Same tol/maxit pattern, with x, a, b and rlamda.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01GEFT")]
        private static extern double G01GEFT32 ( ref double x, ref double a, ref double b, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01GEFT")]
        private static extern double G01GEFT64 ( ref double x, ref double a, ref double b, ref double rlamda, ref double tol, ref int maxit, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01HAFT
        /// <summary>
        /// Three doubles go in by reference, and the result is returned with status through ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01HAFT")]
        private static extern double G01HAFT32 ( ref double x, ref double y, ref double rho, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01HAFT")]
        private static extern double G01HAFT64 ( ref double x, ref double y, ref double rho, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01HBFT
        /// <summary>
        /// Mixes every argument kind in the file. A text tail comes after sorder and iemode, with
        /// tail_len immediately after it. sig is a rectangular double[,] passed only as a row-major
        /// block, with ldsig beside it. wk is [Out] scratch space with lwk passed next to it.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01HBFT")]
        private static extern double G01HBFT32 ( ref int sorder, ref int iemode, byte[] tail, int tail_len, ref int n, [In] double[] a, [In] double[] b, [In] double[] xmu, [In] double[,] sig, ref int ldsig, ref double tol, [Out] double[] wk, ref int lwk, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// In the ...64 form, tail_len and errbuf_len both trail after ifail, in that order.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01HBFT")]
        private static extern double G01HBFT64 ( ref int sorder, ref int iemode, byte[] tail, ref int n, [In] double[] a, [In] double[] b, [In] double[] xmu, [In] double[,] sig, ref int ldsig, ref double tol, [Out] double[] wk, ref int lwk, byte[] errbuf, ref int ifail, long tail_len, long errbuf_len );
#endregion
#region G01JCFT
        /// <summary>
        /// a, mult and rlamda are [In] arrays, and wrk is [Out] scratch space. p and pdf come back
        /// as out values, while tol and maxit go in by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01JCFT")]
        private static extern void G01JCFT32 ( [In] double[] a, [In] int[] mult, [In] double[] rlamda, ref int n, ref double c, out double p, out double pdf, ref double tol, ref int maxit, [Out] double[] wrk, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01JCFT")]
        private static extern void G01JCFT64 ( [In] double[] a, [In] int[] mult, [In] double[] rlamda, ref int n, ref double c, out double p, out double pdf, ref double tol, ref int maxit, [Out] double[] wrk, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01JDFT
        /// <summary>
        /// method is a text argument passed first, with method_len right after it. rlam is [In],
        /// work is [Out], and prob comes back out.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01JDFT")]
        private static extern void G01JDFT32 ( byte[] method, int method_len, ref int n, [In] double[] rlam, ref double d, ref double c, out double prob, [Out] double[] work, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Here method_len and errbuf_len both trail after ifail as longs, in that order.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01JDFT")]
        private static extern void G01JDFT64 ( byte[] method, ref int n, [In] double[] rlam, ref double d, ref double c, out double prob, [Out] double[] work, byte[] errbuf, ref int ifail, long method_len, long errbuf_len );
#endregion
#region G01MBFT
        /// <summary>
        /// Another single-double binding with no error reporting, matching G01ETFT in shape.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01MBFT")]
        private static extern double G01MBFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01MBFT")]
        private static extern double G01MBFT64 ( ref double x );
#endregion
#region G01MTFT
        /// <summary>
        /// Same shape as G01MBFT: one double by reference, a double returned, and no ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01MTFT")]
        private static extern double G01MTFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01MTFT")]
        private static extern double G01MTFT64 ( ref double x );
#endregion
#region G01MUFT
        /// <summary>
        /// Same shape as G01EUFT: x by reference, an [In] rcomm array, and status through ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01MUFT")]
        private static extern double G01MUFT32 ( ref double x, [In] double[] rcomm, byte[] errbuf, int errbuf_len, ref int ifail );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01MUFT")]
        private static extern double G01MUFT64 ( ref double x, [In] double[] rcomm, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#region G01NAFT
        /// <summary>
        /// Takes two text arguments, mom and mean, each followed by its int length. a and sigma are
        /// rectangular arrays sent as row-major blocks with lda and ldsig beside them. rkum, rmom
        /// and wk are all output only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01NAFT")]
        private static extern void G01NAFT32 ( ref int sorder, byte[] mom, int mom_len, byte[] mean, int mean_len, ref int n, [In] double[,] a, ref int lda, [In] double[] emu, [In] double[,] sigma, ref int ldsig, ref int l, [Out] double[] rkum, [Out] double[] rmom, [Out] double[] wk, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Three lengths trail here after ifail as longs, in buffer order: mom_len, mean_len,
        /// errbuf_len.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01NAFT")]
        private static extern void G01NAFT64 ( ref int sorder, byte[] mom, byte[] mean, ref int n, [In] double[,] a, ref int lda, [In] double[] emu, [In] double[,] sigma, ref int ldsig, ref int l, [Out] double[] rkum, [Out] double[] rmom, [Out] double[] wk, byte[] errbuf, ref int ifail, long mom_len, long mean_len, long errbuf_len );
#endregion
#region G01NBFT
        /// <summary>
        /// The longest signature in the file: two texts, dncase and mean, and four rectangular
        /// arrays, a, b, c and sigma, each followed by its own integer. lmax and abserr come back
        /// out, while eps goes in by reference. rmom and wk are output only.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01NBFT")]
        private static extern void G01NBFT32 ( ref int sorder, byte[] dncase, int dncase_len, byte[] mean, int mean_len, ref int n, [In] double[,] a, ref int lda, [In] double[,] b, ref int ldb, [In] double[,] c, ref int ldc, [In] double[] ela, [In] double[] emu, [In] double[,] sigma, ref int ldsig, ref int l1, ref int l2, out int lmax, [Out] double[] rmom, out double abserr, ref double eps, [Out] double[] wk, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01NBFT32, with dncase_len, mean_len and errbuf_len trailing after ifail as
        /// longs, in that order.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01NBFT")]
        private static extern void G01NBFT64 ( ref int sorder, byte[] dncase, byte[] mean, ref int n, [In] double[,] a, ref int lda, [In] double[,] b, ref int ldb, [In] double[,] c, ref int ldc, [In] double[] ela, [In] double[] emu, [In] double[,] sigma, ref int ldsig, ref int l1, ref int l2, out int lmax, [Out] double[] rmom, out double abserr, ref double eps, [Out] double[] wk, byte[] errbuf, ref int ifail, long dncase_len, long mean_len, long errbuf_len );
#endregion
#region G01PTFT
        /// <summary>
        /// Another single-double binding with no errbuf or ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01PTFT")]
        private static extern double G01PTFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01PTFT")]
        private static extern double G01PTFT64 ( ref double x );
#endregion
#region G01QTFT
        /// <summary>
        /// Same shape as G01PTFT: one double by reference and a double returned.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01QTFT")]
        private static extern double G01QTFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01QTFT")]
        private static extern double G01QTFT64 ( ref double x );
#endregion
#region G01RTFT
        /// <summary>
        /// The last of the six bindings without error reporting.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01RTFT")]
        private static extern double G01RTFT32 ( ref double x );
        [DllImport("DTW6402DA.dll", EntryPoint = "G01RTFT")]
        private static extern double G01RTFT64 ( ref double x );
#endregion
#region G01ZUFT
        /// <summary>
        /// rkappa, beta2 and mode go in by reference, and xl and xu come back as out values. rcomm
        /// is [Out], so the caller allocates it and the routine fills it.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "G01ZUFT")]
        private static extern void G01ZUFT32 ( ref double rkappa, ref double beta2, ref int mode, out double xl, out double xu, [Out] double[] rcomm, byte[] errbuf, int errbuf_len, ref int ifail );
        /// <summary>
        /// Same as G01ZUFT32, with errbuf_len after ifail as a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G01ZUFT")]
        private static extern void G01ZUFT64 ( ref double rkappa, ref double beta2, ref int mode, out double xl, out double xu, [Out] double[] rcomm, byte[] errbuf, ref int ifail, long errbuf_len );
#endregion
#endregion
    }
}
