/*
 * Declares native entry points of the static partial class E04. Each routine is bound twice under
 * the same EntryPoint: once to DTW3A02DA.dll through a method ending in 32, and once to
 * DTW6402DA.dll through a method ending in 64. The two bindings of a routine differ mainly in
 * where the byte-buffer lengths go. The 32 form passes each length as an int right after its
 * buffer. The 64 form passes every such length as a long at the very end, after ifail, in the
 * order the buffers appear. Apart from those lengths, every scalar goes by ref or out, so the
 * native side receives addresses, and delegate arguments are marshaled as function pointers.
 */
using System.Runtime.InteropServices;
using static TalteRia.PrintManager;
namespace TalteRia{
	public static partial class E04 {
		/// <summary>
		/// Being private, this extern can be called only from inside E04. Because ExactSpelling is
		/// false and CharSet is Ansi, the runtime also tries the name with an A suffix if E04ABFT
		/// itself is not found; no string parameters appear, so CharSet matters only for that
		/// lookup. The funct/functh delegates and the ref scalars e1, e2, a, b and maxcal go in, x
		/// and f come back as out values, and errbuf is followed directly by its int length, ahead
		/// of ifail.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04ABFT")]
		private static extern void E04ABFT32( E04AB_FUNCT funct , E04AB_FUNCTH functh , ref double e1 , ref double e2 , ref double a , ref double b , ref int maxcal , out double x , out double f , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Same entry point in DTW6402DA.dll, but errbuf_len moves behind ifail and widens to long.
		/// A call written for the 32 form must therefore reorder that argument, not just cast it:
		/// the native side reads arguments by position, so a length left before ifail would land
		/// where the ifail address is expected.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04ABFT")]
		private static extern void E04ABFT64( E04AB_FUNCT funct , E04AB_FUNCTH functh , ref double e1 , ref double e2 , ref double a , ref double b , ref int maxcal , out double x , out double f , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Has the E04ABFT32 layout plus one extra out double g between f and iuser. iuser and
		/// ruser are [In, Out], so anything the native side writes into those arrays is visible to
		/// the caller afterwards.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04BBFT")]
		private static extern void E04BBFT32( E04BB_FUNCT funct , E04BB_FUNCTH functh , ref double e1 , ref double e2 , ref double a , ref double b , ref int maxcal , out double x , out double f , out double g , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04BBFT: everything before errbuf keeps the 32 order, so g stays between f
		/// and iuser, and only errbuf_len moves to the end as a long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04BBFT")]
		private static extern void E04BBFT64( E04BB_FUNCT funct , E04BB_FUNCTH functh , ref double e1 , ref double e2 , ref double a , ref double b , ref int maxcal , out double x , out double f , out double g , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Two delegate pairs are passed, funct/functh and monit/monith, so four delegate objects
		/// become function pointers. The marshaler keeps a delegate argument alive until the call
		/// returns; if the native side kept a pointer beyond that, the caller would have to hold
		/// its own reference. x is read and written in place, while tolf, tolx and maxcal go by
		/// ref.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04CBFT")]
		private static extern void E04CBFT32( ref int sorder , ref int n , [In, Out] double[] x , out double f , ref double tolf , ref double tolx , E04CB_FUNCT funct , E04CB_FUNCTH functh , E04CB_MONIT monit , E04CB_MONITH monith , ref int maxcal , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// The 64 form keeps the delegate and tolerance order unchanged. Moving errbuf_len leaves
		/// one argument fewer before ifail and one more after it.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04CBFT")]
		private static extern void E04CBFT64( ref int sorder , ref int n , [In, Out]  double[] x , out double f , ref double tolf , ref double tolx , E04CB_FUNCT funct , E04CB_FUNCTH functh , E04CB_MONIT monit , E04CB_MONITH monith , ref int maxcal , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Starts with a MessageLogger and a PRINT_RECH32 delegate ahead of n. The 64 form takes
		/// PRINT_RECH64 in that slot, so one delegate instance cannot serve both bindings. Two byte
		/// buffers are passed, routine_name and errbuf, each followed by its int length.
		/// lwsav_boolean_int_array, iwsav and rwsav are [In, Out], so whatever the routine leaves
		/// in them returns in the caller's arrays.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04DGFT")]
		private static extern void E04DGFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , E04DG_OBJFUN objfun , E04DG_OBJFNH objfnh , out int iter , out double objf , [Out] double[] objgrd , [In, Out] double[] x , [Out] int[] iwork , [Out] double[] work , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Here two longs trail ifail, routine_name_len and then errbuf_len, matching the order in
		/// which routine_name and errbuf appear; swapping them would hand each buffer the other's
		/// length. objgrd, iwork and work keep their [Out] marking from the 32 form.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04DGFT")]
		private static extern void E04DGFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , E04DG_OBJFUN objfun , E04DG_OBJFNH objfnh , out int iter , out double objf , [Out]  double[] objgrd , [In, Out]  double[] x , [Out]  int[] iwork , [Out]  double[] work , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// Three leading ref ints sorder, m and n come before two delegate pairs, lsqfun/lsqfnh and
		/// lsqmon/lsqmnh. fjac and v are double[,] passed beside ldfjac and ldv; a C# rectangular
		/// array reaches the native side as one contiguous block in row-major order, with the ld
		/// values as separate arguments.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04FCFT")]
		private static extern void E04FCFT32( ref int sorder , ref int m , ref int n , E04FC_LSQFUN lsqfun , E04FC_LSQFNH lsqfnh , E04FC_LSQMON lsqmon , E04FC_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out] double[] x , out double fsumsq , [Out] double[] fvec , [Out] double[,] fjac , ref int ldfjac , [Out] double[] s , [Out] double[,] v , ref int ldv , out int niter , out int nf , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Identical up to errbuf, after which ifail comes before a long errbuf_len. liw and lw
		/// stay as ref ints in both forms, because only the byte-buffer lengths are relocated.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04FCFT")]
		private static extern void E04FCFT64( ref int sorder , ref int m , ref int n , E04FC_LSQFUN lsqfun , E04FC_LSQFNH lsqfnh , E04FC_LSQMON lsqmon , E04FC_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out]  double[] x , out double fsumsq , [Out]  double[] fvec , [Out]  double[,] fjac , ref int ldfjac , [Out]  double[] s , [Out]  double[,] v , ref int ldv , out int niter , out int nf , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// A short form with no sorder: m, n, one lsfun1/lsfn1h pair, x read and written in place,
		/// fsumsq returned out, and an [Out] array w whose size lw goes by ref.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04FYFT")]
		private static extern void E04FYFT32( ref int m , ref int n , E04FY_LSFUN1 lsfun1 , E04FY_LSFN1H lsfn1h , [In, Out] double[] x , out double fsumsq , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Keeps m, n and the lsfun1 pair first; only errbuf_len relocates, becoming a long after
		/// ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04FYFT")]
		private static extern void E04FYFT64( ref int m , ref int n , E04FY_LSFUN1 lsfun1 , E04FY_LSFN1H lsfn1h , [In, Out]  double[] x , out double fsumsq , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Matches E04FCFT32 position for position and differs only in the delegate types
		/// E04GD_LSQFUN, E04GD_LSQFNH, E04GD_LSQMON and E04GD_LSQMNH. C# does not convert between
		/// distinct delegate types, so a delegate built for one routine cannot be passed to the
		/// other even when the signatures agree.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04GDFT")]
		private static extern void E04GDFT32( ref int sorder , ref int m , ref int n , E04GD_LSQFUN lsqfun , E04GD_LSQFNH lsqfnh , E04GD_LSQMON lsqmon , E04GD_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out] double[] x , out double fsumsq , [Out] double[] fvec , [Out] double[,] fjac , ref int ldfjac , [Out] double[] s , [Out] double[,] v , ref int ldv , out int niter , out int nf , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// As in E04FCFT64, the long errbuf_len comes last, and s, v, niter and nf keep their order
		/// as outputs.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04GDFT")]
		private static extern void E04GDFT64( ref int sorder , ref int m , ref int n , E04GD_LSQFUN lsqfun , E04GD_LSQFNH lsqfnh , E04GD_LSQMON lsqmon , E04GD_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out]  double[] x , out double fsumsq , [Out]  double[] fvec , [Out]  double[,] fjac , ref int ldfjac , [Out]  double[] s , [Out]  double[,] v , ref int ldv , out int niter , out int nf , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Compared with E04FYFT32, adds sorder ahead of m and n and uses an lsfun2/lsfn2h pair; x,
		/// fsumsq, w and lw keep their order.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04GYFT")]
		private static extern void E04GYFT32( ref int sorder , ref int m , ref int n , E04GY_LSFUN2 lsfun2 , E04GY_LSFN2H lsfn2h , [In, Out] double[] x , out double fsumsq , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 counterpart: sorder, m and n stay in front, and errbuf_len follows ifail as a long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04GYFT")]
		private static extern void E04GYFT64( ref int sorder , ref int m , ref int n , E04GY_LSFUN2 lsfun2 , E04GY_LSFN2H lsfn2h , [In, Out]  double[] x , out double fsumsq , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Same argument positions as E04GYFT32, but with E04GZ delegate types and a different
		/// entry point. Choosing the wrong binding would call another native routine with arguments
		/// that still line up.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04GZFT")]
		private static extern void E04GZFT32( ref int sorder , ref int m , ref int n , E04GZ_LSFUN2 lsfun2 , E04GZ_LSFN2H lsfn2h , [In, Out] double[] x , out double fsumsq , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// E04GZFT in DTW6402DA.dll, with a long errbuf_len as the final argument.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04GZFT")]
		private static extern void E04GZFT64( ref int sorder , ref int m , ref int n , E04GZ_LSFUN2 lsfun2 , E04GZ_LSFN2H lsfn2h , [In, Out]  double[] x , out double fsumsq , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// x is [In] only, g is [Out], and f comes back as an out double; iw and w are sized by liw
		/// and lw passed by ref. Arrays of blittable element types such as double are pinned rather
		/// than copied for the call, so [In] does not prevent native writes from reaching x.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04HCFT")]
		private static extern void E04HCFT32( ref int n , E04HC_FUNCT funct , E04HC_FUNCTH functh , [In]double[] x , out double f , [Out] double[] g , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; x keeps [In] and g keeps [Out], so both bindings mark those arrays alike.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04HCFT")]
		private static extern void E04HCFT64( ref int n , E04HC_FUNCT funct , E04HC_FUNCTH functh , [In] double[] x , out double f , [Out]  double[] g , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Besides funct/functh, takes a second delegate pair h/hh. Outputs are g, hesl and hesd,
		/// with lh by ref between hesl and hesd; unlike E04HCFT32 there is no f output.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04HDFT")]
		private static extern void E04HDFT32( ref int n , E04HD_FUNCT funct , E04HD_FUNCTH functh , E04HD_H h , E04HD_HH hh , [In]double[] x , [Out] double[] g , [Out] double[] hesl , ref int lh , [Out] double[] hesd , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04HDFT: lh stays between hesl and hesd, and errbuf_len moves to the end as a
		/// long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04HDFT")]
		private static extern void E04HDFT64( ref int n , E04HD_FUNCT funct , E04HD_FUNCTH functh , E04HD_H h , E04HD_HH hh , [In] double[] x , [Out]  double[] g , [Out]  double[] hesl , ref int lh , [Out]  double[] hesd , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Extends the E04FCFT32 layout with a third delegate pair, lsqhes/lsqhsh, between the
		/// lsqfun and lsqmon pairs. That shifts every later argument by two: iprint is the eighth
		/// argument in E04FCFT32 but the tenth here.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04HEFT")]
		private static extern void E04HEFT32( ref int sorder , ref int m , ref int n , E04HE_LSQFUN lsqfun , E04HE_LSQFNH lsqfnh , E04HE_LSQHES lsqhes , E04HE_LSQHSH lsqhsh , E04HE_LSQMON lsqmon , E04HE_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out] double[] x , out double fsumsq , [Out] double[] fvec , [Out] double[,] fjac , ref int ldfjac , [Out] double[] s , [Out] double[,] v , ref int ldv , out int niter , out int nf , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form with the same three delegate pairs; ifail now precedes the long errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04HEFT")]
		private static extern void E04HEFT64( ref int sorder , ref int m , ref int n , E04HE_LSQFUN lsqfun , E04HE_LSQFNH lsqfnh , E04HE_LSQHES lsqhes , E04HE_LSQHSH lsqhsh , E04HE_LSQMON lsqmon , E04HE_LSQMNH lsqmnh , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , [In, Out]  double[] x , out double fsumsq , [Out]  double[] fvec , [Out]  double[,] fjac , ref int ldfjac , [Out]  double[] s , [Out]  double[,] v , ref int ldv , out int niter , out int nf , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Like E04GYFT32, with a second delegate pair lshes2/lshs2h after lsfun2/lsfn2h. x,
		/// fsumsq, w, lw, iuser and ruser follow in the same order.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04HYFT")]
		private static extern void E04HYFT32( ref int sorder , ref int m , ref int n , E04HY_LSFUN2 lsfun2 , E04HY_LSFN2H lsfn2h , E04HY_LSHES2 lshes2 , E04HY_LSHS2H lshs2h , [In, Out] double[] x , out double fsumsq , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form: the four delegate slots keep their order, and only errbuf_len is moved.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04HYFT")]
		private static extern void E04HYFT64( ref int sorder , ref int m , ref int n , E04HY_LSFUN2 lsfun2 , E04HY_LSFN2H lsfn2h , E04HY_LSHES2 lshes2 , E04HY_LSHS2H lshs2h , [In, Out]  double[] x , out double fsumsq , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// The objfun/objfunh pair comes first, before n and npt. bl and bu are [In] beside the
		/// in-out x, and rhobeg and rhoend go by ref. Then come the monfun/monfunh pair and maxcal,
		/// followed by f and nf as out values.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04JCFT")]
		private static extern void E04JCFT32( E04JC_OBJFUN objfun , E04JC_OBJFUNH objfunh , ref int n , ref int npt , [In, Out] double[] x , [In] double[] bl , [In] double[] bu , ref double rhobeg , ref double rhoend , E04JC_MONFUN monfun , E04JC_MONFUNH monfunh , ref int maxcal , out double f , out int nf , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// As in the 32 form the leading argument is a delegate rather than a scalar; errbuf_len is
		/// a long after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04JCFT")]
		private static extern void E04JCFT64( E04JC_OBJFUN objfun , E04JC_OBJFUNH objfunh , ref int n , ref int npt , [In, Out]  double[] x , [In]  double[] bl , [In]  double[] bu , ref double rhobeg , ref double rhoend , E04JC_MONFUN monfun , E04JC_MONFUNH monfunh , ref int maxcal , out double f , out int nf , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// E04JCPT takes no delegate, no error buffer and no ifail, and reports through an out int
		/// inform instead. f and rho are ref, so the native side can both read and overwrite the
		/// caller's values.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04JCPT")]
		private static extern void E04JCPT32( ref int n , ref int nf , [In] double[] x , ref double f , ref double rho , [In, Out] int[] iuser , [In, Out] double[] ruser , out int inform );

		/// <summary>
		/// With no byte buffer there is no length to relocate, so this 64 form matches E04JCPT32
		/// argument for argument and differs only in the DLL it binds to.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04JCPT")]
		private static extern void E04JCPT64( ref int n , ref int nf , [In]  double[] x , ref double f , ref double rho , [In, Out]  int[] iuser , [In, Out]  double[] ruser , out int inform );

		/// <summary>
		/// ibound follows n. bl and bu are [In, Out], so anything the native side writes to them is
		/// visible afterwards. nftotl is an out int, and iw and w are [Out] arrays sized by liw and
		/// lw.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04JYFT")]
		private static extern void E04JYFT32( ref int n , ref int ibound , E04JY_FUNCT1 funct1 , E04JY_FNCT1H fnct1h , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , out double f , out int nftotl , [Out] int[] iw , ref int liw , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04JYFT, with errbuf_len as a trailing long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04JYFT")]
		private static extern void E04JYFT64( ref int n , ref int ibound , E04JY_FUNCT1 funct1 , E04JY_FNCT1H fnct1h , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , out double f , out int nftotl , [Out]  int[] iw , ref int liw , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// The logger pair and n come first, then the funct pair and a monit pair whose second
		/// delegate is E04KD_MONITH32. iprint, maxcal, eta, xtol, delta, stepmx and ibound all go
		/// by ref. The bounds and x follow, then the outputs hesl, hesd, istate, f and g.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04KDFT")]
		private static extern void E04KDFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , E04KD_FUNCT funct , E04KD_FUNCTH functh , E04KD_MONIT monit , E04KD_MONITH32 monith , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double delta , ref double stepmx , ref int ibound , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , [Out] double[] hesl , ref int lh , [Out] double[] hesd , [Out] int[] istate , out double f , [Out] double[] g , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Two delegate types change from the 32 form: PRINT_RECH64 and E04KD_MONITH64. The
		/// argument count before errbuf is the same.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04KDFT")]
		private static extern void E04KDFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , E04KD_FUNCT funct , E04KD_FUNCTH functh , E04KD_MONIT monit , E04KD_MONITH64 monith , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double delta , ref double stepmx , ref int ibound , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , [Out]  double[] hesl , ref int lh , [Out]  double[] hesd , [Out]  int[] istate , out double f , [Out]  double[] g , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Follows the E04JYFT32 layout with a funct2/fnct2h pair, and puts an [Out] double array g
		/// after f where E04JYFT32 has nftotl.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04KYFT")]
		private static extern void E04KYFT32( ref int n , ref int ibound , E04KY_FUNCT2 funct2 , E04KY_FNCT2H fnct2h , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , out double f , [Out] double[] g , [Out] int[] iw , ref int liw , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; g stays right after f, and errbuf_len follows ifail as a long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04KYFT")]
		private static extern void E04KYFT64( ref int n , ref int ibound , E04KY_FUNCT2 funct2 , E04KY_FNCT2H fnct2h , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , out double f , [Out]  double[] g , [Out]  int[] iw , ref int liw , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Same argument positions as E04KYFT32, with E04KZ delegate types and the E04KZFT entry
		/// point.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04KZFT")]
		private static extern void E04KZFT32( ref int n , ref int ibound , E04KZ_FUNCT2 funct2 , E04KZ_FNCT2H fnct2h , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , out double f , [Out] double[] g , [Out] int[] iw , ref int liw , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// E04KZFT in DTW6402DA.dll, with errbuf_len at the end as a long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04KZFT")]
		private static extern void E04KZFT64( ref int n , ref int ibound , E04KZ_FUNCT2 funct2 , E04KZ_FNCT2H fnct2h , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , out double f , [Out]  double[] g , [Out]  int[] iw , ref int liw , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Combines the E04KDFT32 layout with an h/hh pair inserted after the funct pair and before
		/// monit, and drops delta, so ibound follows stepmx directly. Counting from print_rec,
		/// monit is the eighth argument here but the sixth in E04KDFT32.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04LBFT")]
		private static extern void E04LBFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , E04LB_FUNCT funct , E04LB_FUNCTH functh , E04LB_H h , E04LB_HH hh , E04LB_MONIT monit , E04LB_MONITH32 monith , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , ref int ibound , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , [Out] double[] hesl , ref int lh , [Out] double[] hesd , [Out] int[] istate , out double f , [Out] double[] g , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form, using PRINT_RECH64 and E04LB_MONITH64 in place of their 32 types.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04LBFT")]
		private static extern void E04LBFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , E04LB_FUNCT funct , E04LB_FUNCTH functh , E04LB_H h , E04LB_HH hh , E04LB_MONIT monit , E04LB_MONITH64 monith , ref int iprint , ref int maxcal , ref double eta , ref double xtol , ref double stepmx , ref int ibound , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , [Out]  double[] hesl , ref int lh , [Out]  double[] hesd , [Out]  int[] istate , out double f , [Out]  double[] g , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// E04KYFT32 layout with a hess2/hess2h pair added after funct2/fnct2h, which moves bl from
		/// the fifth position to the seventh.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04LYFT")]
		private static extern void E04LYFT32( ref int n , ref int ibound , E04LY_FUNCT2 funct2 , E04LY_FNCT2H fnct2h , E04LY_HESS2 hess2 , E04LY_HESS2H hess2h , [In, Out] double[] bl , [In, Out] double[] bu , [In, Out] double[] x , out double f , [Out] double[] g , [Out] int[] iw , ref int liw , [Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04LYFT, with a long errbuf_len last.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04LYFT")]
		private static extern void E04LYFT64( ref int n , ref int ibound , E04LY_FUNCT2 funct2 , E04LY_FNCT2H fnct2h , E04LY_HESS2 hess2 , E04LY_HESS2H hess2h , [In, Out]  double[] bl , [In, Out]  double[] bu , [In, Out]  double[] x , out double f , [Out]  double[] g , [Out]  int[] iw , ref int liw , [Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Apart from the logger pair, no delegate is passed, and there is no iuser or ruser. a is
		/// an [In] double[,] with lda, while istate and x are [In, Out]. iter and obj come back as
		/// out values; ax, clamda, iwork and work are [Out], with liwork and lwork by ref.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04MFFT")]
		private static extern void E04MFFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , ref int nclin , [In] double[,] a , ref int lda , [In] double[] bl , [In] double[] bu , [In] double[] cvec , [In, Out] int[] istate , [In, Out] double[] x , out int iter , out double obj , [Out] double[] ax , [Out] double[] clamda , [Out] int[] iwork , ref int liwork , [Out] double[] work , ref int lwork , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; routine_name_len and then errbuf_len trail ifail as longs.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04MFFT")]
		private static extern void E04MFFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , ref int nclin , [In]  double[,] a , ref int lda , [In]  double[] bl , [In]  double[] bu , [In]  double[] cvec , [In, Out]  int[] istate , [In, Out]  double[] x , out int iter , out double obj , [Out]  double[] ax , [Out]  double[] clamda , [Out]  int[] iwork , ref int liwork , [Out]  double[] work , ref int lwork , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// Passes two matrices: c as [In] and a as [In, Out], with ldc and lda given together
		/// before c rather than beside each array. kx and b are [In, Out] too, so after the call
		/// they hold whatever the native side left there.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04NCFT")]
		private static extern void E04NCFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int m , ref int n , ref int nclin , ref int ldc , ref int lda , [In] double[,] c , [In] double[] bl , [In] double[] bu , [In] double[] cvec , [In, Out] int[] istate , [In, Out] int[] kx , [In, Out] double[] x , [In, Out] double[,] a , [In, Out] double[] b , out int iter , out double obj , [Out] double[] clamda , [Out] int[] iwork , ref int liwork , [Out] double[] work , ref int lwork , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; ldc and lda still precede c, and the trailing longs are routine_name_len then
		/// errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04NCFT")]
		private static extern void E04NCFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int m , ref int n , ref int nclin , ref int ldc , ref int lda , [In]  double[,] c , [In]  double[] bl , [In]  double[] bu , [In]  double[] cvec , [In, Out]  int[] istate , [In, Out]  int[] kx , [In, Out]  double[] x , [In, Out]  double[,] a , [In, Out]  double[] b , out int iter , out double obj , [Out]  double[] clamda , [Out]  int[] iwork , ref int liwork , [Out]  double[] work , ref int lwork , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// Extends the E04MFFT32 layout with h and ldh plus a qphess/qphesh pair after cvec. It
		/// also adds iuser and ruser before the lwsav arrays, which E04MFFT32 does not have.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04NFFT")]
		private static extern void E04NFFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , ref int nclin , [In] double[,] a , ref int lda , [In] double[] bl , [In] double[] bu , [In] double[] cvec , [In] double[,] h , ref int ldh , E04NF_QPHESS qphess , E04NF_QPHESH qphesh , [In, Out] int[] istate , [In, Out] double[] x , out int iter , out double obj , [Out] double[] ax , [Out] double[] clamda , [Out] int[] iwork , ref int liwork , [Out] double[] work , ref int lwork , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04NFFT, with the same two trailing longs as E04MFFT64.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04NFFT")]
		private static extern void E04NFFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , ref int nclin , [In]  double[,] a , ref int lda , [In]  double[] bl , [In]  double[] bu , [In]  double[] cvec , [In]  double[,] h , ref int ldh , E04NF_QPHESS qphess , E04NF_QPHESH qphesh , [In, Out]  int[] istate , [In, Out]  double[] x , out int iter , out double obj , [Out]  double[] ax , [Out]  double[] clamda , [Out]  int[] iwork , ref int liwork , [Out]  double[] work , ref int lwork , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// Unlike the other bindings this one is internal, so any code in the assembly can call it,
		/// not only E04. It takes n, jthcol, an [In] h with ldh of the same types as E04NFFT's h
		/// and ldh, an [In] x and an [Out] hx, plus iuser, ruser and iwsav, with no error buffer or
		/// ifail.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04NFUT")]
		internal static extern void E04NFUT32( ref int n , ref int jthcol , [In] double[,] h , ref int ldh , [In] double[] x , [Out] double[] hx , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] iwsav );

		/// <summary>
		/// No byte buffers, so the parameter list is identical to E04NFUT32 and only the DLL
		/// differs.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04NFUT")]
		internal static extern void E04NFUT64( ref int n , ref int jthcol , [In]  double[,] h , ref int ldh , [In]  double[] x , [Out]  double[] hx , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] iwsav );

		/// <summary>
		/// a, ha and ka are [In] arrays following nnz. Five byte buffers each carry an int length
		/// placed right after them: start; names and crname, which are flat arrays with per-element
		/// lengths; routine_name; and errbuf. nname sits between names and crname.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04NKFT")]
		private static extern void E04NKFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , ref int m , ref int nnz , ref int iobj , ref int ncolh , E04NK_QPHX qphx , E04NK_QPHXH qphxh , [In] double[] a , [In] int[] ha , [In] int[] ka , [In] double[] bl , [In] double[] bu , byte [] start , int start_len , [In] byte[] names_byteArray, int names_element_len , ref int nname , [In] byte[] crname_byteArray, int crname_element_len , ref int ns , [In, Out] double[] xs , [In, Out] int[] istate , out int miniz , out int minz , out int ninf , out double sinf , out double obj , [Out] double[] clamda , [Out] int[] iz , ref int leniz , [Out] double[] z , ref int lenz , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// The five lengths move behind ifail as longs in buffer order: start_len,
		/// names_element_len, crname_element_len, routine_name_len, errbuf_len. So names_byteArray
		/// is followed directly by nname here, whereas in the 32 form names_element_len sits
		/// between them.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04NKFT")]
		private static extern void E04NKFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , ref int m , ref int nnz , ref int iobj , ref int ncolh , E04NK_QPHX qphx , E04NK_QPHXH qphxh , [In]  double[] a , [In]  int[] ha , [In]  int[] ka , [In]  double[] bl , [In]  double[] bu , byte [] start , [In] byte[] names_byteArray, ref int nname , [In] byte[] crname_byteArray, ref int ns , [In, Out]  double[] xs , [In, Out]  int[] istate , out int miniz , out int minz , out int ninf , out double sinf , out double obj , [Out]  double[] clamda , [Out]  int[] iz , ref int leniz , [Out]  double[] z , ref int lenz , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long start_len, long names_element_len, long crname_element_len, long routine_name_len, long errbuf_len);

		/// <summary>
		/// start is a byte buffer in third position, before the qphx pair whose second delegate is
		/// E04NQ_QPHXH32. cuser, iuser and ruser carry lencu, leniu and lenru by ref, and cw, iw
		/// and rw carry lencw, leniw and lenrw. cuser and cw are byte arrays that also take a
		/// per-element length.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04NQFT")]
		private static extern void E04NQFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , byte[] start , int start_len , E04NQ_QPHX qphx , E04NQ_QPHXH32 qphxh , ref int m , ref int n , ref int ne , ref int nname , ref int lenc , ref int ncolh , ref int iobj , ref double objadd , byte[] prob , int prob_len , [In] double[] acol , [In] int[] inda , [In] int[] loca , [In] double[] bl , [In] double[] bu , [In] double[] c , [In] byte[] names_byteArray, int names_element_len , [In] int[] helast , [In, Out] int[] hs , [In, Out] double[] x , [Out] double[] pi , [Out] double[] rc , ref int ns , out int ninf , out double sinf , out double obj , [In, Out] byte[] cuser, int cuser_element_len , ref int lencu , [In, Out] int[] iuser , ref int leniu , [In, Out] double[] ruser , ref int lenru , [In, Out] byte[] cw, int cw_element_len , ref int lencw , [In, Out] int[] iw , ref int leniw , [In, Out] double[] rw , ref int lenrw , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Uses E04NQ_QPHXH64, and six longs trail ifail in buffer order: start_len, prob_len,
		/// names_element_len, cuser_element_len, cw_element_len, errbuf_len. lencu, leniu, lenru,
		/// lencw, leniw and lenrw stay in place as ref ints, since they are ordinary arguments.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04NQFT")]
		private static extern void E04NQFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , byte[] start , E04NQ_QPHX qphx , E04NQ_QPHXH64 qphxh , ref int m , ref int n , ref int ne , ref int nname , ref int lenc , ref int ncolh , ref int iobj , ref double objadd , byte[] prob , [In]  double[] acol , [In]  int[] inda , [In]  int[] loca , [In]  double[] bl , [In]  double[] bu , [In]  double[] c , [In] byte[] names_byteArray, [In]  int[] helast , [In, Out]  int[] hs , [In, Out]  double[] x , [Out]  double[] pi , [Out]  double[] rc , ref int ns , out int ninf , out double sinf , out double obj , [In, Out] byte[] cuser, ref int lencu , [In, Out]  int[] iuser , ref int leniu , [In, Out]  double[] ruser , ref int lenru , [In, Out] byte[] cw, ref int lencw , [In, Out]  int[] iw , ref int leniw , [In, Out]  double[] rw , ref int lenrw , byte [] errbuf , ref int ifail  , long start_len, long prob_len, long names_element_len, long cuser_element_len, long cw_element_len, long errbuf_len);

		/// <summary>
		/// No delegate and no iuser or ruser. itype, m and n come first, then a and b marked [In,
		/// Out], so their contents afterwards need not match what was passed. bl, bu and tol are
		/// inputs; x, rnorm, nfree, w and indx are outputs.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04PCFT")]
		private static extern void E04PCFT32( ref int itype , ref int m , ref int n , [In, Out] double[,] a , ref int lda , [In, Out] double[] b , [In] double[] bl , [In] double[] bu , ref double tol , [Out] double[] x , out double rnorm , out int nfree , [Out] double[] w , [Out] int[] indx , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; routine_name_len and errbuf_len follow ifail as longs.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04PCFT")]
		private static extern void E04PCFT64( ref int itype , ref int m , ref int n , [In, Out]  double[,] a , ref int lda , [In, Out]  double[] b , [In]  double[] bl , [In]  double[] bu , ref double tol , [Out]  double[] x , out double rnorm , out int nfree , [Out]  double[] w , [Out]  int[] indx , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);


		/// <summary>
		/// Apart from the logger pair, no delegate is passed. irevcm, iter and objf are ref rather
		/// than out, and c, cjac, clamda, objgrd, r and x are [In, Out], so values set before the
		/// call reach the native side and its writes come back. needc is [Out]. cwsav is a byte
		/// array with an int element length, making three byte-buffer lengths.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04UFFT")]
		private static extern void E04UFFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int irevcm , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldr , [In] double[,] a , [In] double[] bl , [In] double[] bu , ref int iter , [In, Out] int[] istate , [In, Out] double[] c , [In, Out] double[,] cjac , [In, Out] double[] clamda , ref double objf , [In, Out] double[] objgrd , [In, Out] double[,] r , [In, Out] double[] x , [Out] int[] needc , [In, Out] int[] iwork , ref int liwork , [In, Out] double[] work , ref int lwork , [In, Out] byte[] cwsav , int cwsav_element_len , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; three longs trail ifail in order: cwsav_element_len, routine_name_len,
		/// errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04UFFT")]
		private static extern void E04UFFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int irevcm , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldr , [In]  double[,] a , [In]  double[] bl , [In]  double[] bu , ref int iter , [In, Out]  int[] istate , [In, Out]  double[] c , [In, Out]  double[,] cjac , [In, Out]  double[] clamda , ref double objf , [In, Out]  double[] objgrd , [In, Out]  double[,] r , [In, Out]  double[] x , [Out]  int[] needc , [In, Out]  int[] iwork , ref int liwork , [In, Out]  double[] work , ref int lwork , [In, Out]  byte[] cwsav , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long cwsav_element_len, long routine_name_len, long errbuf_len);

		/// <summary>
		/// The logger pair is followed by two delegate pairs, confun/confnh and objfun/objfnh,
		/// before any scalar. a and clamda are [In, Out], whereas E04NKFT32 takes a as [In]. nname
		/// comes before names_byteArray, the reverse of E04NKFT32.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04UGFT")]
		private static extern void E04UGFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , E04UG_CONFUN confun , E04UG_CONFNH confnh , E04UG_OBJFUN objfun , E04UG_OBJFNH objfnh , ref int n , ref int m , ref int ncnln , ref int nonln , ref int njnln , ref int iobj , ref int nnz , [In, Out] double[] a , [In] int[] ha , [In] int[] ka , [In] double[] bl , [In] double[] bu , byte [] start , int start_len , ref int nname , [In] byte[] names_byteArray, int names_element_len , ref int ns , [In, Out] double[] xs , [In, Out] int[] istate , [In, Out] double[] clamda , out int miniz , out int minz , out int ninf , out double sinf , out double obj , [Out] int[] iz , ref int leniz , [Out] double[] z , ref int lenz , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; four longs trail ifail: start_len, names_element_len, routine_name_len,
		/// errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04UGFT")]
		private static extern void E04UGFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , E04UG_CONFUN confun , E04UG_CONFNH confnh , E04UG_OBJFUN objfun , E04UG_OBJFNH objfnh , ref int n , ref int m , ref int ncnln , ref int nonln , ref int njnln , ref int iobj , ref int nnz , [In, Out]  double[] a , [In]  int[] ha , [In]  int[] ka , [In]  double[] bl , [In]  double[] bu , byte [] start , ref int nname , [In] byte[] names_byteArray, ref int ns , [In, Out]  double[] xs , [In, Out]  int[] istate , [In, Out]  double[] clamda , out int miniz , out int minz , out int ninf , out double sinf , out double obj , [Out]  int[] iz , ref int leniz , [Out]  double[] z , ref int lenz , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long start_len, long names_element_len, long routine_name_len, long errbuf_len);

		/// <summary>
		/// Four dimension values, lda, ldcj, ldfj and ldr, lead the matrices. a, bl, bu and y are
		/// inputs placed before the confun and objfun pairs. c and f are [Out]; cjac, fjac, clamda,
		/// r and x are [In, Out]; iter and objf come back as out values.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04USFT")]
		private static extern void E04USFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int m , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldfj , ref int ldr , [In] double[,] a , [In] double[] bl , [In] double[] bu , [In] double[] y , E04US_CONFUN confun , E04US_CONFNH confnh , E04US_OBJFUN objfun , E04US_OBJFNH objfnh , out int iter , [In, Out] int[] istate , [Out] double[] c , [In, Out] double[,] cjac , [Out] double[] f , [In, Out] double[,] fjac , [In, Out] double[] clamda , out double objf , [In, Out] double[,] r , [In, Out] double[] x , [Out] int[] iwork , ref int liwork , [Out] double[] work , ref int lwork , [In, Out] int[] iuser , [In, Out] double[] ruser , [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav , [In, Out] double[] rwsav , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form; routine_name_len and errbuf_len are the trailing longs, and the four ld values
		/// stay as ref ints near the front.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04USFT")]
		private static extern void E04USFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int m , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldfj , ref int ldr , [In]  double[,] a , [In]  double[] bl , [In]  double[] bu , [In]  double[] y , E04US_CONFUN confun , E04US_CONFNH confnh , E04US_OBJFUN objfun , E04US_OBJFNH objfnh , out int iter , [In, Out]  int[] istate , [Out]  double[] c , [In, Out]  double[,] cjac , [Out]  double[] f , [In, Out]  double[,] fjac , [In, Out]  double[] clamda , out double objf , [In, Out]  double[,] r , [In, Out]  double[] x , [Out]  int[] iwork , ref int liwork , [Out]  double[] work , ref int lwork , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [In, Out]  int[] lwsav_boolean_int_array, [In, Out]  int[] iwsav , [In, Out]  double[] rwsav , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// start is a ref int here, not a byte buffer as in E04NKFT32, E04NQFT32 and E04UGFT32. Two
		/// groups are passed: iafun, javar and a with lena and nea, then igfun and jgvar with leng
		/// and neg. x, xstate, f, fstate and fmul are [In, Out] and xmul is [Out]. prob, xnames,
		/// fnames, cw, cuser and errbuf are byte buffers, each followed by its int length.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04VHFT")]
		private static extern void E04VHFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int start , ref int nf , ref int n , ref int nxname , ref int nfname , ref double objadd , ref int objrow , byte[] prob , int prob_len , E04VH_USRFUN usrfun , E04VH_USRFNH32 usrfnh , [In] int[] iafun , [In] int[] javar , ref int lena , ref int nea , [In] double[] a , [In] int[] igfun , [In] int[] jgvar , ref int leng , ref int neg , [In] double[] xlow , [In] double[] xupp , [In] byte[] xnames_byteArray, int xnames_element_len , [In] double[] flow , [In] double[] fupp , [In] byte[] fnames_byteArray, int fnames_element_len , [In, Out] double[] x , [In, Out] int[] xstate , [Out] double[] xmul , [In, Out] double[] f , [In, Out] int[] fstate , [In, Out] double[] fmul , ref int ns , out int ninf , out double sinf , [In, Out] byte[] cw, int cw_element_len , ref int lencw , [In, Out] int[] iw , ref int leniw , [In, Out] double[] rw , ref int lenrw , [In, Out] byte[] cuser, int cuser_element_len , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Uses E04VH_USRFNH64, and six longs trail ifail in buffer order: prob_len,
		/// xnames_element_len, fnames_element_len, cw_element_len, cuser_element_len, errbuf_len.
		/// Here cw precedes cuser, the opposite of E04NQFT, so copying that routine's tail order
		/// would swap two lengths.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04VHFT")]
		private static extern void E04VHFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int start , ref int nf , ref int n , ref int nxname , ref int nfname , ref double objadd , ref int objrow , byte[] prob , E04VH_USRFUN usrfun , E04VH_USRFNH64 usrfnh , [In]  int[] iafun , [In]  int[] javar , ref int lena , ref int nea , [In]  double[] a , [In]  int[] igfun , [In]  int[] jgvar , ref int leng , ref int neg , [In]  double[] xlow , [In]  double[] xupp , [In] byte[] xnames_byteArray, [In]  double[] flow , [In]  double[] fupp , [In] byte[] fnames_byteArray, [In, Out]  double[] x , [In, Out]  int[] xstate , [Out]  double[] xmul , [In, Out]  double[] f , [In, Out]  int[] fstate , [In, Out]  double[] fmul , ref int ns , out int ninf , out double sinf , [In, Out] byte[] cw, ref int lencw , [In, Out]  int[] iw , ref int leniw , [In, Out]  double[] rw , ref int lenrw , [In, Out] byte[] cuser, [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long prob_len, long xnames_element_len, long fnames_element_len, long cw_element_len, long cuser_element_len, long errbuf_len);

		/// <summary>
		/// Fills iafun, javar, a, igfun and jgvar as [Out] arrays and returns nea and neg as out
		/// ints; these are the same names E04VHFT32 takes as inputs, with nea and neg by ref. x,
		/// xlow and xupp are [In] here.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04VJFT")]
		private static extern void E04VJFT32( MessageLogger print_rec , PRINT_RECH32 print_rech , ref int nf , ref int n , E04VJ_USRFUN usrfun , E04VJ_USRFNH32 usrfnh , [Out] int[] iafun , [Out] int[] javar , ref int lena , out int nea , [Out] double[] a , [Out] int[] igfun , [Out] int[] jgvar , ref int leng , out int neg , [In] double[] x , [In] double[] xlow , [In] double[] xupp , [In, Out] byte[] cw, int cw_element_len , ref int lencw , [In, Out] int[] iw , ref int leniw , [In, Out] double[] rw , ref int lenrw , [In, Out] byte[] cuser, int cuser_element_len , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Uses E04VJ_USRFNH64, and three longs trail ifail: cw_element_len, cuser_element_len,
		/// errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04VJFT")]
		private static extern void E04VJFT64( MessageLogger print_rec , PRINT_RECH64 print_rech , ref int nf , ref int n , E04VJ_USRFUN usrfun , E04VJ_USRFNH64 usrfnh , [Out]  int[] iafun , [Out]  int[] javar , ref int lena , out int nea , [Out]  double[] a , [Out]  int[] igfun , [Out]  int[] jgvar , ref int leng , out int neg , [In]  double[] x , [In]  double[] xlow , [In]  double[] xupp , [In, Out] byte[] cw, ref int lencw , [In, Out]  int[] iw , ref int leniw , [In, Out]  double[] rw , ref int lenrw , [In, Out] byte[] cuser, [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long cw_element_len, long cuser_element_len, long errbuf_len);

		/// <summary>
		/// The dimension values lda, ldcj and ldh come before a, bl, bu and the confun and objfun
		/// pairs. majits and objf come back as out values and grad is [Out]. ccon, cjac, clamda, h,
		/// x, iw and rw are [In, Out], with leniw and lenrw by ref. There is no routine_name
		/// buffer, so errbuf is the only buffer with a length.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04WDFT")]
		private static extern void E04WDFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldh , [In] double[,] a , [In] double[] bl , [In] double[] bu , E04WD_CONFUN confun , E04WD_CONFNH confnh , E04WD_OBJFUN objfun , E04WD_OBJFNH objfnh , out int majits , [In, Out] int[] istate , [In, Out] double[] ccon , [In, Out] double[,] cjac , [In, Out] double[] clamda , out double objf , [Out] double[] grad , [In, Out] double[,] h , [In, Out] double[] x , [In, Out] int[] iw , ref int leniw , [In, Out] double[] rw , ref int lenrw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04WDFT; errbuf_len is the single long after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04WDFT")]
		private static extern void E04WDFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int n , ref int nclin , ref int ncnln , ref int lda , ref int ldcj , ref int ldh , [In]  double[,] a , [In]  double[] bl , [In]  double[] bu , E04WD_CONFUN confun , E04WD_CONFNH confnh , E04WD_OBJFUN objfun , E04WD_OBJFNH objfnh , out int majits , [In, Out]  int[] istate , [In, Out]  double[] ccon , [In, Out]  double[,] cjac , [In, Out]  double[] clamda , out double objf , [Out]  double[] grad , [In, Out]  double[,] h , [In, Out]  double[] x , [In, Out]  int[] iw , ref int leniw , [In, Out]  double[] rw , ref int lenrw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// Takes sorder, the logger pair, msglvl, n, epsrf, an [In] x and mode, then the
		/// objfun/objfnh pair. hforw is [In, Out]. objf, objgrd, hcntrl, h, iwarn, work and info
		/// are outputs, h being a double[,] whose ldh comes before hforw.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04XAFT")]
		private static extern void E04XAFT32( ref int sorder , MessageLogger print_rec , PRINT_RECH32 print_rech , ref int msglvl , ref int n , ref double epsrf , [In] double[] x , ref int mode , E04XA_OBJFUN objfun , E04XA_OBJFNH objfnh , ref int ldh , [In, Out] double[] hforw , out double objf , [Out] double[] objgrd , [Out] double[] hcntrl , [Out] double[,] h , out int iwarn , [Out] double[] work , [In, Out] int[] iuser , [In, Out] double[] ruser , [Out] int[] info , byte [] routine_name , int routine_name_len , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Uses PRINT_RECH64; routine_name_len and then errbuf_len trail ifail as longs.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04XAFT")]
		private static extern void E04XAFT64( ref int sorder , MessageLogger print_rec , PRINT_RECH64 print_rech , ref int msglvl , ref int n , ref double epsrf , [In]  double[] x , ref int mode , E04XA_OBJFUN objfun , E04XA_OBJFNH objfnh , ref int ldh , [In, Out]  double[] hforw , out double objf , [Out]  double[] objgrd , [Out]  double[] hcntrl , [Out]  double[,] h , out int iwarn , [Out]  double[] work , [In, Out]  int[] iuser , [In, Out]  double[] ruser , [Out]  int[] info , byte [] routine_name , byte [] errbuf , ref int ifail  , long routine_name_len, long errbuf_len);

		/// <summary>
		/// Takes one lsqfun/lsqfnh pair and an [In] x. fvec and the double[,] fjac, with ldfjac,
		/// are [Out]; iw and w are [In, Out] and sized by liw and lw.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04YAFT")]
		private static extern void E04YAFT32( ref int sorder , ref int m , ref int n , E04YA_LSQFUN lsqfun , E04YA_LSQFNH lsqfnh , [In] double[] x , [Out] double[] fvec , [Out] double[,] fjac , ref int ldfjac , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// 64 form of E04YAFT, with errbuf_len as a trailing long.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04YAFT")]
		private static extern void E04YAFT64( ref int sorder , ref int m , ref int n , E04YA_LSQFUN lsqfun , E04YA_LSQFNH lsqfnh , [In]  double[] x , [Out]  double[] fvec , [Out]  double[,] fjac , ref int ldfjac , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

		/// <summary>
		/// E04YAFT32 plus an lsqhes/lsqhsh pair after lsqfun/lsqfnh, and an [Out] b with lb after
		/// fjac and ldfjac. x therefore moves from the sixth argument to the eighth, and iw from
		/// the tenth to the fourteenth.
		/// </summary>
		[DllImport("DTW3A02DA.dll", CharSet = CharSet.Ansi, ExactSpelling=false, EntryPoint = "E04YBFT")]
		private static extern void E04YBFT32( ref int sorder , ref int m , ref int n , E04YB_LSQFUN lsqfun , E04YB_LSQFNH lsqfnh , E04YB_LSQHES lsqhes , E04YB_LSQHSH lsqhsh , [In] double[] x , [Out] double[] fvec , [Out] double[,] fjac , ref int ldfjac , [Out] double[] b , ref int lb , [In, Out] int[] iw , ref int liw , [In, Out] double[] w , ref int lw , [In, Out] int[] iuser , [In, Out] double[] ruser , byte [] errbuf , int errbuf_len , ref int ifail );

		/// <summary>
		/// Like every 64 form here that has an error buffer, this keeps the 32 order up to errbuf
		/// and appends errbuf_len as a long after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", CharSet = CharSet.Ansi, ExactSpelling = false, EntryPoint = "E04YBFT")]
		private static extern void E04YBFT64( ref int sorder , ref int m , ref int n , E04YB_LSQFUN lsqfun , E04YB_LSQFNH lsqfnh , E04YB_LSQHES lsqhes , E04YB_LSQHSH lsqhsh , [In]  double[] x , [Out]  double[] fvec , [Out]  double[,] fjac , ref int ldfjac , [Out]  double[] b , ref int lb , [In, Out]  int[] iw , ref int liw , [In, Out]  double[] w , ref int lw , [In, Out]  int[] iuser , [In, Out]  double[] ruser , byte [] errbuf , ref int ifail  , long errbuf_len);

	}
}
