/*
 * Declares the native entry points that the static class G02 reaches through P/Invoke. Each
 * EntryPoint appears twice: a form ending in 32 bound to DTW3A02DA.dll and a form ending in 64
 * bound to DTW6402DA.dll. The two forms pass the same data. They differ in where text lengths go
 * and, for some callbacks, in a 32 or 64 delegate type. The 32 form puts an Int32 length right
 * after each Byte[] text buffer. The 64 form moves every such length to the end of the list as an
 * Int64, after ifail, in the order the buffers appear. All imports are private, so only members of
 * G02 can call them. Apart from the G02ZKBN pair, every import ends with an errbuf buffer and a
 * ref ifail.
 */
namespace TalteRia
{
	using System;
	using System.Runtime.InteropServices;

	public static partial class G02
	{
		/// <summary>
		/// Double and Int32 arrays are blittable, so the marshaller pins each array and passes a
		/// pointer to its first element instead of copying it. The native code therefore gets no
		/// array lengths or shape, only the ref sizes n, ldg and ldx alongside. C# stores a
		/// rectangular array row by row: in a Double[4,4] g, element [1,2] sits 1*4+2 = 6 doubles
		/// past the start. errbuf_len must equal the byte count of errbuf, since nothing else marks
		/// where that buffer ends.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02AAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02AAFT32(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, 
			ref Double errtol, ref Int32 maxits, ref Int32 maxit, [Out] Double[,] x, 
			ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmgrd, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Same arguments as G02AAFT32, except that errbuf_len moves after ifail and widens to
		/// Int64. Keeping the 32 order here would put ifail's address where the native side reads
		/// the length. The x64 runtime has a single calling convention and ignores StdCall, so that
		/// attribute only has force on the 32 form.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02AAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02AAFT64(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, 
			ref Double errtol, ref Int32 maxits, ref Int32 maxit, [Out] Double[,] x, 
			ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmgrd, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Carries two text buffers, opt and errbuf, each followed at once by its own Int32 length.
		/// Both are plain Byte[], which CharSet.Ansi does not convert. The caller encodes opt into
		/// bytes and passes that byte count as opt_len. w is marked [Out][In], so its contents on
		/// entry are visible to the native side, as are its contents on return.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02ABFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02ABFT32(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, [MarshalAs(UnmanagedType.LPArray)] Byte[] opt, Int32 opt_len, ref Double alpha, 
			[Out][In] Double[] w, ref Double errtol, ref Int32 maxits, ref Int32 maxit, [Out] Double[,] x, 
			ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmgrd,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// The lengths trail in buffer order: opt_len first, then errbuf_len, both Int64 and both
		/// after ifail. For a 10-byte opt and a 200-byte errbuf the tail reads ifail, 10, 200.
		/// Swapping the two values would report opt as 200 bytes long.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02ABFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02ABFT64(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, [MarshalAs(UnmanagedType.LPArray)] Byte[] opt, ref Double alpha, 
			[Out][In] Double[] w, ref Double errtol, ref Int32 maxits, ref Int32 maxit, [Out] Double[,] x, 
			ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmgrd,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 opt_len, Int64 errbuf_len);
		
		/// <summary>
		/// k is passed by ref alongside the other sizes. iter, feval and nrmpgd are out, so the
		/// native routine supplies them and callers cannot pass starting values through them. Int32
		/// and Double keep fixed widths of 4 and 8 bytes in both 32 and 64 bit processes. That is
		/// why the same scalar types serve both forms of every import here.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02AEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02AEFT32(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, ref Int32 k, 
			ref Double errtol, ref Int32 maxit, [Out] Double[,] x, ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmpgd, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Each extern binds on its first call, not when G02 loads. If DTW6402DA.dll cannot be
		/// found, that first call throws DllNotFoundException. If the library lacks G02AEFT, it
		/// throws EntryPointNotFoundException instead, and no out value is assigned.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02AEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02AEFT64(
			ref Int32 sorder, [Out][In] Double[,] g, ref Int32 ldg, ref Int32 n, ref Int32 k, 
			ref Double errtol, ref Int32 maxit, [Out] Double[,] x, ref Int32 ldx, out Int32 iter, out Int32 feval, out Double nrmpgd, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// x is marked [In] and xbar, std, ssp and r [Out]. For pinned blittable arrays these
		/// attributes do not stop the native code from writing into x. The caller must size each
		/// output array before the call: the marshaller only hands over a pointer and allocates
		/// nothing on the native side's behalf.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BAFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, ref Int32 ldssp, 
			[Out] Double[,] r, ref Int32 ldr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Mirrors G02BAFT32 for DTW6402DA.dll, with errbuf_len moved to the last slot as an Int64
		/// after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BAFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, ref Int32 ldssp, 
			[Out] Double[,] r, ref Int32 ldr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Here miss and xmiss are [In][Out]. ncases is an out Int32 that the native side writes.
		/// ssp and r each come with a ref size argument, ldssp and ldr, because a pointer to a
		/// Double[,] carries no row length of its own.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BBFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Same argument list as G02BBFT32 apart from the trailing Int64 errbuf_len, which follows
		/// ifail instead of preceding it.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BBFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Like G02BBFT32 plus a cnt array with ldcnt. Here miss and xmiss are marked [In] only,
		/// whereas G02BBFT32 marks them [In][Out]. Because the arrays are pinned, the marking does
		/// not change what memory the native code can reach.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BCFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BCFT. The Int64 errbuf_len is the last argument; everything before ifail
		/// matches the 32 form position for position.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BCFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same shape as G02BAFT32 with the matrix outputs named sspz and rz and their size
		/// arguments ldsspz and ldrz. Each size is passed by ref, so the native side receives the
		/// address of the caller's Int32, not a copy of the value.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BDFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, ref Int32 ldsspz, 
			[Out] Double[,] rz, ref Int32 ldrz, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BDFT; only the place and width of errbuf_len differ from G02BDFT32.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BDFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, ref Int32 ldsspz, 
			[Out] Double[,] rz, ref Int32 ldrz, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Mirrors G02BBFT32 with sspz and rz in place of ssp and r. miss and xmiss are [In][Out]
		/// and ncases is out.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BEFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BEFT, ending in ifail and then an Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BEFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Mirrors G02BCFT32 with sspz and rz outputs, [In]-only miss and xmiss, an out ncases, and
		/// a cnt array sized through ldcnt.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BFFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BFFT; the trailing Int64 errbuf_len replaces the Int32 that G02BFFT32
		/// carries before ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BFFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Adds nvars and an [In] Int32[] kvar to the G02BAFT32 argument list, placed just after
		/// ldx. kvar's length is not passed. The native side learns how many entries to read only
		/// from the scalars beside it.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BGFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			ref Int32 nvars, [In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BGFT, identical to G02BGFT32 up to ifail, then an Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BGFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			ref Int32 nvars, [In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] ssp, ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Combines the missing-value arrays miss and xmiss ([In][Out]) with the nvars and kvar
		/// selection. It adds a ref mistyp between xmiss and nvars. Outputs are xbar, std, ssp, r
		/// and the out ncases.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BHFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BHFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, ref Int32 mistyp, ref Int32 nvars, 
			[In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, 
			ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BHFT with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BHFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BHFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, ref Int32 mistyp, ref Int32 nvars, 
			[In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, 
			ref Int32 ldssp, [Out] Double[,] r, ref Int32 ldr, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Combines [In]-only miss and xmiss with nvars and kvar, and returns a cnt array sized
		/// through ldcnt along with ssp, r and the out ncases.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BJFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BJFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 nvars, [In] Int32[] kvar, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, ref Int32 ldssp, 
			[Out] Double[,] r, ref Int32 ldr, out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BJFT; the argument order through ifail is unchanged.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BJFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BJFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 nvars, [In] Int32[] kvar, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] ssp, ref Int32 ldssp, 
			[Out] Double[,] r, ref Int32 ldr, out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same shape as G02BGFT32 with sspz and rz outputs and their ref sizes ldsspz and ldrz.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BKFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			ref Int32 nvars, [In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BKFT, with errbuf_len moved to the end as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BKFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			ref Int32 nvars, [In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, 
			[Out] Double[,] sspz, ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Mirrors G02BHFT32, including the ref mistyp, with sspz and rz in place of ssp and r.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BLFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BLFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, ref Int32 mistyp, ref Int32 nvars, 
			[In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, 
			ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BLFT; only errbuf_len's position and width change.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BLFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BLFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, ref Int32 mistyp, ref Int32 nvars, 
			[In] Int32[] kvar, [Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, 
			ref Int32 ldsspz, [Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Mirrors G02BJFT32 with sspz and rz outputs, a cnt array and its ldcnt, and [In]-only
		/// miss and xmiss.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BMFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BMFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 nvars, [In] Int32[] kvar, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, ref Int32 ldsspz, 
			[Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BMFT, ending ifail then Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BMFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BMFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 nvars, [In] Int32[] kvar, 
			[Out] Double[] xbar, [Out] Double[] std, [Out] Double[,] sspz, ref Int32 ldsspz, 
			[Out] Double[,] rz, ref Int32 ldrz, out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// x is [In] [Out] here, so the native side may rewrite the caller's data in place. kworka,
		/// kworkb, work1 and work2 are caller-owned arrays handed over without lengths, so each
		/// must already be large enough when the call starts. itype is a ref Int32 read from the
		/// caller's variable.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BNFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BNFT32(ref Int32 sorder, ref Int32 n, ref Int32 m, 
			[In] [Out] Double[,] x, ref Int32 ldx, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			[Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BNFT; same work arrays and the same [In] [Out] x, with errbuf_len trailing
		/// as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BNFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BNFT64(ref Int32 sorder, ref Int32 n, ref Int32 m, 
			[In] [Out] Double[,] x, ref Int32 ldx, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			[Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Adds missing-value arrays miss and xmiss, an out ncases and an [Out] Int32[] incase to
		/// the G02BNFT32 pattern, plus a third integer work array kworkc. x is again [In] [Out].
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BPFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BPFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] [Out] Double[,] x, ref Int32 ldx, 
			[In] [Out] Int32[] miss, [In] [Out] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Int32[] incase, [Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Int32[] kworkc, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BPFT; apart from spacing in the attributes, the list matches G02BPFT32 up
		/// to ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BPFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BPFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] [Out] Double[,] x, ref Int32 ldx, 
			[In][Out] Int32[] miss, [In][Out] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Int32[] incase, [Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Int32[] kworkc, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same arguments as G02BNFT32 except that x is marked [In] only. The work arrays kworka,
		/// kworkb, work1 and work2 are still supplied by the caller.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BQFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BQFT32(ref Int32 sorder, ref Int32 n, ref Int32 m, 
			[In] Double[,] x, ref Int32 ldx, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			[Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BQFT, with errbuf_len as the final Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BQFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BQFT64(ref Int32 sorder, ref Int32 n, ref Int32 m, 
			[In] Double[,] x, ref Int32 ldx, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			[Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same arguments as G02BPFT32 except that x is [In] only. miss and xmiss stay [In] [Out],
		/// and incase and ncases are still returned.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BRFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BRFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] [Out] Int32[] miss, [In] [Out] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Int32[] incase, [Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Int32[] kworkc, [Out] Double[] work1, 
			[Out] Double[] work2, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BRFT; the Int64 errbuf_len follows ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BRFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BRFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] [Out] Int32[] miss, [In] [Out] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Int32[] incase, [Out] Int32[] kworka, [Out] Int32[] kworkb, [Out] Int32[] kworkc, [Out] Double[] work1, 
			[Out] Double[] work2, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// The widest of the work-array imports: four Int32 work arrays kworka to kworkd plus work1
		/// and work2, along with a cnt array and ldcnt. miss and xmiss are [In] only.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BSFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BSFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [Out] Int32[] kworka, [Out] Int32[] kworkb, 
			[Out] Int32[] kworkc, [Out] Int32[] kworkd, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);

		/// <summary>
		/// 64 form of G02BSFT, matching G02BSFT32 through ifail and ending with an Int64
		/// errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BSFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BSFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] miss, [In] Double[] xmiss, ref Int32 itype, [Out] Double[,] rr, ref Int32 ldrr, 
			out Int32 ncases, [Out] Double[,] cnt, ref Int32 ldcnt, [Out] Int32[] kworka, [Out] Int32[] kworkb, 
			[Out] Int32[] kworkc, [Out] Int32[] kworkd, [Out] Double[] work1, [Out] Double[] work2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Starts with a text buffer, mean, followed by its Int32 length, before any numeric
		/// argument. wt and sw are ref Doubles, and xbar and c are [In][Out]. Their contents on
		/// entry reach the native code, so whatever the caller leaves in them is what the routine
		/// sees. incx is passed by ref next to x.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BTFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BTFT32(
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, ref Int32 m, ref Double wt, 
			[In] Double[] x, ref Int32 incx, ref Double sw, [In][Out] Double[] xbar, [In][Out] Double[] c, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Both lengths trail as Int64 values after ifail: mean_len first, then errbuf_len. With a
		/// 1-byte mean and a 200-byte errbuf, the tail is ifail, 1, 200.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BTFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BTFT64(
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, ref Int32 m, ref Double wt, 
			[In] Double[] x, ref Int32 incx, ref Double sw, [In][Out] Double[] xbar, [In][Out] Double[] c, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 mean_len, Int64 errbuf_len);
		
		/// <summary>
		/// Three text buffers: mean, weight and errbuf. Each is followed directly by its Int32
		/// length. sw is out, so its value on entry is not passed in. wt is an [In] array that sits
		/// beside x.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BUFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BUFT32(
			ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] wt, 
			out Double sw, [Out] Double[] wmean, [Out] Double[] c, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// The three lengths appear last, in buffer order: mean_len, weight_len, errbuf_len, all
		/// Int64 and all after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BUFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BUFT64(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] wt, 
			out Double sw, [Out] Double[] wmean, [Out] Double[] c, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 mean_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// Smallest signature here: a ref m, one [In] [Out] Double[] r, then the error pair. r's
		/// length is not sent, so m is the only size the native side receives.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BWFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BWFT32(ref Int32 m, [In] [Out] Double[] r, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BWFT, with the same r and m and an Int64 errbuf_len after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BWFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BWFT64(ref Int32 m, [In] [Out] Double[] r, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// weight and its Int32 length come right after sorder. v has a companion ref ldv, but r is
		/// passed with no size argument beside it, unlike the other matrix outputs in this import.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BXFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BXFT32(
			ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] wt, 
			[Out] Double[] xbar, 
			[Out] Double[] std, [Out] Double[,] v, ref Int32 ldv, [Out] Double[,] r, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BXFT. weight_len and errbuf_len move to the end as Int64 values in that
		/// order.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BXFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BXFT64(
			ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] wt, 
			[Out] Double[] xbar, 
			[Out] Double[] std, [Out] Double[,] v, ref Int32 ldv, [Out] Double[,] r, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// isz is an [In] Int32[] read by the native side. r arrives [In] with ldr, and p and the
		/// work array wk are [Out]. ny and nx are separate ref counts passed before isz.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02BYFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BYFT32(ref Int32 sorder, ref Int32 m, ref Int32 ny, ref Int32 nx, 
			[In] Int32[] isz, [In] Double[,] r, ref Int32 ldr, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02BYFT with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02BYFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02BYFT64(ref Int32 sorder, ref Int32 m, ref Int32 ny, ref Int32 nx, 
			[In] Int32[] isz, [In] Double[,] r, ref Int32 ldr, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// n is the only size passed, so x and y reach the native side as bare pointers whose
		/// usable length it takes from n alone. result is an [Out] Double[] that the caller
		/// allocates.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CAFT32(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			[Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CAFT; same three arrays, with errbuf_len after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CAFT64(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			[Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same shape as G02CAFT32, bound to the G02CBFT export in DTW3A02DA.dll.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CBFT32(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			[Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CBFT with the usual trailing Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CBFT64(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			[Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Unlike the G02B imports, xmiss and ymiss are single ref Doubles here rather than arrays.
		/// The native side gets the addresses of the caller's two variables.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CCFT32(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			ref Double xmiss, ref Double ymiss, [Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CCFT; xmiss and ymiss remain ref Doubles.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CCFT64(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			ref Double xmiss, ref Double ymiss, [Out] Double[] result, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same shape as G02CCFT32, bound to the G02CDFT export.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CDFT32(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			ref Double xmiss, ref Double ymiss, [Out] Double[] result, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CDFT, ending ifail then Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CDFT64(ref Int32 n, [In] Double[] x, [In] Double[] y, 
			ref Double xmiss, ref Double ymiss, [Out] Double[] result, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Reads xbar, std, ssp and r as [In] arrays. It writes a second set, xbar2, std2, ssp2 and
		/// r2, each 2-D output with its own ref size. korder is an [In] Int32[] whose length the
		/// native side takes from m.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CEFT32(ref Int32 sorder, ref Int32 n, [In] Double[] xbar, [In] Double[] std, [In] Double[,] ssp, ref Int32 ldssp, 
			[In] Double[,] r, ref Int32 ldr, ref Int32 m, [In] Int32[] korder, [Out] Double[] xbar2, [Out] Double[] std2, 
			[Out] Double[,] ssp2, ref Int32 ldssp2, [Out] Double[,] r2, ref Int32 ldr2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CEFT; every argument before ifail matches G02CEFT32.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CEFT64(ref Int32 sorder, ref Int32 n, [In] Double[] xbar, [In] Double[] std, [In] Double[,] ssp, 
			ref Int32 ldssp, [In] Double[,] r, ref Int32 ldr, ref Int32 m, [In] Int32[] korder, [Out] Double[] xbar2, [Out] Double[] std2, 
			[Out] Double[,] ssp2, ref Int32 ldssp2, [Out] Double[,] r2, ref Int32 ldr2, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// xbar, std, ssp and r are all [In] [Out], so the native side works on the caller's arrays
		/// directly. kwork is an [Out] Int32[] the caller allocates.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CFFT32(ref Int32 sorder, ref Int32 n, [In] Int32[] korder, 
			[In] [Out] Double[] xbar, [In] [Out] Double[] std, [In] [Out] Double[,] ssp, ref Int32 ldssp, [In] [Out] Double[,] r, ref Int32 ldr, 
			[Out] Int32[] kwork, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CFFT, with the Int64 errbuf_len last.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CFFT64(ref Int32 sorder, ref Int32 n, [In] Int32[] korder, 
			[In] [Out] Double[] xbar, [In] [Out] Double[] std, [In] [Out] Double[,] ssp, ref Int32 ldssp, [In] [Out] Double[,] r, ref Int32 ldr, 
			[Out] Int32[] kwork, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// wkz is a one-dimensional Double[] yet comes with a ref ldwkz. The native side receives
		/// only a pointer, so ldwkz and the other sizes are all it can use to lay out wkz. iemode
		/// and k1 are ref Int32s passed before k.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CGFT32(ref Int32 sorder, ref Int32 iemode, ref Int32 n, ref Int32 k1, ref Int32 k, 
			[In] Double[] xbar, [In] Double[,] ssp, ref Int32 ldssp, [In] Double[,] r, ref Int32 ldr,
			[Out] Double[] result, [Out] Double[,] coef, ref Int32 ldcoef, [Out] Double[] con, [Out] Double[,] rinv, ref Int32 ldrinv,
			[Out] Double[,] c, ref Int32 ldc, [Out] Double[] wkz, ref Int32 ldwkz,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CGFT; the five matrix outputs and their sizes are in the same order as in
		/// G02CGFT32.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CGFT64(ref Int32 sorder, ref Int32 iemode, ref Int32 n, ref Int32 k1, ref Int32 k, 
			[In] Double[] xbar, [In] Double[,] ssp, ref Int32 ldssp, [In] Double[,] r, ref Int32 ldr,
			[Out] Double[] result, [Out] Double[,] coef, ref Int32 ldcoef, [Out] Double[] con, [Out] Double[,] rinv, ref Int32 ldrinv,
			[Out] Double[,] c, ref Int32 ldc, [Out] Double[] wkz, ref Int32 ldwkz,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Like G02CGFT32 but without xbar. The inputs are sspz and rz, and the outputs include
		/// rznv and cz, each followed by its ref size.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02CHFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CHFT32(ref Int32 sorder, ref Int32 iemode, ref Int32 n, ref Int32 k1, ref Int32 k, 
			[In] Double[,] sspz, ref Int32 ldsspz, [In] Double[,] rz, ref Int32 ldrz,
			[Out] Double[] result, [Out] Double[,] coef, ref Int32 ldcoef, 
			[Out] Double[,] rznv, ref Int32 ldrznv, [Out] Double[,] cz, ref Int32 ldcz, [Out] Double[] wkz, ref Int32 ldwkz, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02CHFT, with errbuf_len as a trailing Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02CHFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02CHFT64(ref Int32 sorder, ref Int32 iemode, ref Int32 n, ref Int32 k1, ref Int32 k, 
			[In] Double[,] sspz, ref Int32 ldsspz, [In] Double[,] rz, ref Int32 ldrz,
			[Out] Double[] result, [Out] Double[,] coef, ref Int32 ldcoef, 
			[Out] Double[,] rznv, ref Int32 ldrznv, [Out] Double[,] cz, ref Int32 ldcz, [Out] Double[] wkz, ref Int32 ldwkz, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// mean and weight buffers follow sorder, each with an Int32 length. svd_boolean_int comes
		/// back as an out Int32 rather than a bool. A bool parameter would marshal by default as a
		/// 4-byte Win32 BOOL, so the Int32 makes the width explicit. tol is a ref Double read from
		/// the caller's variable.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DAFT32(
			ref Int32 sorder, [MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			out Double rss, out Int32 idf, [Out] Double[] b, [Out] Double[] se, [Out] Double[] cov, [Out] Double[] res, [Out] Double[] h, 
			[Out] Double[,] q, ref Int32 ldq, out Int32 svd_boolean_int, out Int32 irank, [Out] Double[] p, ref Double tol, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Three Int64 lengths trail after ifail, in buffer order: mean_len, weight_len,
		/// errbuf_len. With 1-byte mean and weight buffers and a 200-byte errbuf, the tail is
		/// ifail, 1, 1, 200.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DAFT64(
			ref Int32 sorder, [MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight,
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			out Double rss, out Int32 idf, [Out] Double[] b, [Out] Double[] se, [Out] Double[] cov, [Out] Double[] res, [Out] Double[] h, 
			[Out] Double[,] q, ref Int32 ldq, out Int32 svd_boolean_int, out Int32 irank, [Out] Double[] p, ref Double tol, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 mean_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// Three text buffers, update, mean and weight, each followed by its Int32 length. q is
		/// [In] [Out], and rss is a ref Double, so the caller's value goes in and the native result
		/// replaces it. x is [In] and ix is its ref companion.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DCFT32(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] update, Int32 update_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 

			ref Int32 m, [In] Int32[] isx, [In] [Out] Double[,] q, ref Int32 ldq, ref Int32 ip, 
			[In] Double[] x, ref Int32 ix, ref Double y, ref Double wt, ref Double rss, 
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Four Int64 lengths trail after ifail: update_len, mean_len, weight_len, errbuf_len.
		/// Misordering any two would pair a buffer with another buffer's size.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DCFT64(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] update, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight,
			ref Int32 m, [In] Int32[] isx, [In] [Out] Double[,] q, ref Int32 ldq, ref Int32 ip, 
			[In] Double[] x, ref Int32 ix, ref Double y, ref Double wt, ref Double rss, 
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 update_len, Int64 mean_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// rss is a ref Double read from the caller. idf, svd_boolean_int and irank are out Int32s
		/// set by the native side. q is [In] with ldq.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DDFT32(ref Int32 sorder, ref Int32 n, ref Int32 ip,  
			[In] Double[,] q, ref Int32 ldq, ref Double rss, out Int32 idf, [Out] Double[] b, [Out] Double[] se, [Out] Double[] cov, 
			out Int32 svd_boolean_int, out Int32 irank, [Out] Double[] p, ref Double tol, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DDFT, matching G02DDFT32 through ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DDFT64(ref Int32 sorder, ref Int32 n, ref Int32 ip, 
			[In] Double[,] q, ref Int32 ldq, ref Double rss, out Int32 idf, [Out] Double[] b, [Out] Double[] se, [Out] Double[] cov, 
			out Int32 svd_boolean_int, out Int32 irank, [Out] Double[] p, ref Double tol, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// weight comes with its Int32 length. q and p are [In] [Out], and rss is out here, unlike
		/// the ref rss of G02DCFT and G02DDFT. tol is a ref Double.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DEFT32(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, ref Int32 ip, [In] [Out] Double[,] q, ref Int32 ldq, [In] [Out] Double[] p, 
			[In] Double[] wt, [In] Double[] x, out Double rss, ref Double tol, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DEFT. weight_len and errbuf_len are Int64 values after ifail, in that
		/// order.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DEFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DEFT64(ref Int32 sorder,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, ref Int32 ip, [In] [Out] Double[,] q, ref Int32 ldq, [In] [Out] Double[] p, 
			[In] Double[] wt, [In] Double[] x, out Double rss, ref Double tol, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// q is [In] [Out] and rss is ref, so both can be changed in place. indx is a ref Int32
		/// next to them, and wk is an [Out] work array.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DFFT32(ref Int32 sorder, ref Int32 ip,  
			[In] [Out] Double[,] q, ref Int32 ldq, ref Int32 indx, ref Double rss, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DFFT with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DFFT64(ref Int32 sorder, ref Int32 ip,  
			[In] [Out] Double[,] q, ref Int32 ldq, ref Int32 indx, ref Double rss, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// svd_boolean_int is a ref Int32 here, so the caller's value is sent in, unlike the out
		/// form in G02DAFT and G02DDFT. cov and q are [In] [Out]. wk is marked [In], so its
		/// contents on entry reach the native side.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DGFT32(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, ref Int32 n, [In] Double[] wt, 
			ref Double rss, ref Int32 ip, ref Int32 irank, [In] [Out] Double[] cov, 
			[In] [Out] Double[,] q, ref Int32 ldq, ref Int32 svd_boolean_int, [In] Double[] p, [In] Double[] y, [Out] Double[] b, 
			[Out] Double[] se, [Out] Double[] res, [In] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DGFT; weight_len and errbuf_len trail as Int64 values in that order.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DGFT64(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, [In] Double[] wt, 
			ref Double rss, ref Int32 ip, ref Int32 irank, [In] [Out] Double[] cov, 
			[In] [Out] Double[,] q, ref Int32 ldq, ref Int32 svd_boolean_int, [In] Double[] p, [In] Double[] y, [Out] Double[] b, 
			[Out] Double[] se, [Out] Double[] res, [In] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// b is [In] [Out], and rss and idf are ref, so values from the caller are read and may be
		/// replaced. iconst is a ref Int32 next to ip. c comes with ldc.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DKFT32(ref Int32 sorder, ref Int32 ip, ref Int32 iconst, [In] Double[] p, [In] Double[,] c, ref Int32 ldc, 
			[In] [Out] Double[] b, ref Double rss, ref Int32 idf, 
			[Out] Double[] se, [Out] Double[] cov, [Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DKFT with errbuf_len trailing after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DKFT64(ref Int32 sorder, ref Int32 ip, ref Int32 iconst, [In] Double[] p, [In] Double[,] c, ref Int32 ldc, 
			[In] [Out] Double[] b, ref Double rss, ref Int32 idf, 
			[Out] Double[] se, [Out] Double[] cov, [Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// No sorder leads this list; it opens with ip and irank. est_boolean_int, stat, sestat and
		/// t are all out scalars set by the native side. tol is a ref Double passed before the work
		/// array wk.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02DNFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DNFT32(ref Int32 ip, ref Int32 irank, [In] Double[] b, [In] Double[] cov, 
			[In] Double[] p, [In] Double[] f, out Int32 est_boolean_int, out Double stat, out Double sestat, out Double t, ref Double tol,
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02DNFT, with the same four out scalars and an Int64 errbuf_len last.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02DNFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02DNFT64(ref Int32 ip, ref Int32 irank, [In] Double[] b, [In] Double[] cov, 
			[In] Double[] p, [In] Double[] f, out Int32 est_boolean_int, out Double stat, out Double sestat, out Double t, ref Double tol,
			[Out] Double[] wk, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// print_rec and print_rech are delegates marshalled as function pointers. monfun and
		/// monfunh carry no MarshalAs but are delegates too, and a delegate parameter defaults to a
		/// function pointer. The marshaller keeps each delegate alive only until the call returns.
		/// A caller that lets the native side hold a pointer longer must keep its own reference.
		/// iuser and ruser are [In][Out].
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02EFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02EFFT32(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, ref Int32 m, ref Int32 n, 
			[In] Double[] wmean, [In] Double[] c, ref Double sw, [In][Out] Int32[] isx, 
			ref Double fin, ref Double fout, ref Double tau, [Out] Double[] b, [Out] Double[] se, 
			out Double rsq, out Double rms, out Int32 df, ref Int32 monlev, G02.G02EF_MONFUN monfun, G02.G02EF_MONFUNH32 monfunh, [In][Out] Int32[] iuser, [In][Out] Double[] ruser,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Same as G02EFFT32 except that print_rech uses PRINT_RECH64 and monfunh uses
		/// G02EF_MONFUNH64. errbuf_len also trails as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02EFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02EFFT64(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, ref Int32 m, ref Int32 n, 
			[In] Double[] wmean, [In] Double[] c, ref Double sw, [In][Out] Int32[] isx, 
			ref Double fin, ref Double fout, ref Double tau, [Out] Double[] b, [Out] Double[] se, 
			out Double rsq, out Double rms, out Int32 df, ref Int32 monlev, G02.G02EF_MONFUN monfun, G02.G02EF_MONFUNH64 monfunh, [In][Out] Int32[] iuser, [In][Out] Double[] ruser,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// res and h are [In] arrays, and rms is a ref Double read from the caller. sres is an
		/// [Out] matrix sized through ldsres. nres is a ref Int32 passed before res.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02FAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02FAFT32(
			ref Int32 sorder, ref Int32 n, ref Int32 ip, ref Int32 nres, [In] Double[] res, [In] Double[] h, 
			ref Double rms, [Out] Double[,] sres, ref Int32 ldsres, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02FAFT, with errbuf_len after ifail as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02FAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02FAFT64(
			ref Int32 sorder, ref Int32 n, ref Int32 ip, ref Int32 nres, [In] Double[] res, [In] Double[] h, 
			ref Double rms, [Out] Double[,] sres, ref Int32 ldsres, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// d, pdl and pdu are out Doubles written by the native side. work is an [Out] array the
		/// caller allocates, and its size is not passed separately.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02FCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02FCFT32(
			ref Int32 n, ref Int32 ip, [In] Double[] res, out Double d, out Double pdl, out Double pdu, [Out] Double[] work, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02FCFT, with the same out scalars and work array and an Int64 errbuf_len
		/// last.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02FCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02FCFT64(ref Int32 n, ref Int32 ip, 
			[In] Double[] res, out Double d, out Double pdl, out Double pdu, 
			[Out] Double[] work, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, 
			ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Four text buffers, link, mean, offset and weight, come after the two print callbacks,
		/// each followed by its Int32 length. s and a are ref Doubles read from the caller, and v
		/// is [In] [Out]. iprint and nout are ref Int32s near the end of the list, beside maxit and
		/// eps.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02GAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GAFT32(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, Int32 link_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, Int32 offset_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double s, ref Double a, out Double rss, out Int32 idf, [Out] Double[] b, out Int32 irank, [Out] Double[] se, [Out] Double[] cov,  
			[In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Five Int64 lengths trail after ifail, in buffer order: link, mean, offset, weight,
		/// errbuf. With four 1-byte buffers and a 200-byte errbuf, the tail is ifail, 1, 1, 1, 1,
		/// 200.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02GAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GAFT64(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double s, ref Double a, out Double rss, out Int32 idf, [Out] Double[] b, out Int32 irank, [Out] Double[] se, [Out] Double[] cov,  
			[In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 link_len, Int64 mean_len, Int64 offset_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// Like G02GAFT32, but an [In] Double[] t sits between y and wt and the scalar result is an
		/// out dev. It has no s or a argument.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02GBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GBFT32(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, Int32 link_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, Int32 offset_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, 
			[In] Double[] t, [In] Double[] wt, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, 
			[Out] Double[] se, [Out] Double[] cov,  [In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02GBFT, ending in ifail and five Int64 lengths in the same order as
		/// G02GAFT64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02GBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GBFT64(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, 
			[In] Double[] t, [In] Double[] wt, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, 
			[Out] Double[] se, [Out] Double[] cov,  [In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, 
			Int64 link_len, Int64 mean_len, Int64 offset_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// Like G02GAFT32 but without s: only a is a ref Double before the out dev. Four text
		/// buffers with Int32 lengths follow the callbacks.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02GCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GCFT32(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, Int32 link_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, Int32 offset_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double a, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, [Out] Double[] se, [Out] Double[] cov,  
			[In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02GCFT; link, mean, offset, weight and errbuf lengths trail as Int64 values.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02GCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GCFT64(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double a, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, [Out] Double[] se, [Out] Double[] cov,  
			[In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, 
			Int64 link_len, Int64 mean_len, Int64 offset_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// Carries both s and a as ref Doubles, and returns dev, idf and irank as out values. Its
		/// layout otherwise matches G02GBFT32 without t.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02GDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GDFT32(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, Int32 link_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, Int32 mean_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, Int32 offset_len, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, Int32 weight_len, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double s, ref Double a, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, 
			[Out] Double[] se, [Out] Double[] cov, [In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02GDFT with the usual five trailing Int64 lengths.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02GDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GDFT64(
			ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] link, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] mean, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] offset, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] weight, 
			ref Int32 n, [In] Double[,] x, ref Int32 ldx, ref Int32 m, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Double s, ref Double a, out Double dev, out Int32 idf, [Out] Double[] b, out Int32 irank, 
			[Out] Double[] se, [Out] Double[] cov, [In] [Out] Double[,] v, ref Int32 ldv, ref Double tol, 
			ref Int32 maxit, ref Int32 iprint, ref Int32 nout, ref Double eps, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, 
			Int64 link_len, Int64 mean_len, Int64 offset_len, Int64 weight_len, Int64 errbuf_len);
		
		/// <summary>
		/// v and c are [In] with their ref sizes, and b is [In] [Out]. s is a ref Double, so its
		/// value on entry reaches the native side. se, cov and wk are outputs the caller allocates.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02GKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GKFT32(ref Int32 sorder, ref Int32 ip, ref Int32 iconst, [In] Double[,] v, ref Int32 ldv, 
			[In] Double[,] c, ref Int32 ldc, [In] [Out] Double[] b, 
			ref Double s, [Out] Double[] se, [Out] Double[] cov, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02GKFT, with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02GKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02GKFT64(ref Int32 sorder, ref Int32 ip, ref Int32 iconst, [In] Double[,] v, ref Int32 ldv, 
			[In] Double[,] c, ref Int32 ldc, [In] [Out] Double[] b, 
			ref Double s, [Out] Double[] se, [Out] Double[] cov, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Besides the print callbacks, passes ucv and ucvh as function pointers. Unlike
		/// print_rech, ucvh uses the same G02HB_UCVH type in both forms. a is [In][Out], so the
		/// caller's starting contents are read. nit is an out Int32, and iuser and ruser travel
		/// [In][Out].
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02HBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HBFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HB_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HB_UCVH ucvh, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Double[] a, [Out] Double[] z, ref Double bl, ref Double bd, ref Double tol, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HBFT; only print_rech's delegate type and the place of errbuf_len differ
		/// from G02HBFT32.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02HBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HBFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HB_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HB_UCVH ucvh, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In][Out] Double[] a, [Out] Double[] z, ref Double bl, ref Double bd, ref Double tol, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Four user callbacks, chi, chih, psi and psih, follow the print pair. x, y, wgt and theta
		/// are [In][Out], so the native side may rewrite the caller's data. sigma is ref, and k and
		/// nit are out.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02HDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HDFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_CHI chi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_CHIH chih, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_PSI psi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_PSIH psih, 
			ref Double psip0, ref Double beta, ref Int32 indw, ref Int32 isigma, ref Int32 n, ref Int32 m, [In][Out] Double[,] x, ref Int32 ldx, 
			[In][Out] Double[] y, [In][Out] Double[] wgt, 
			[In][Out] Double[] theta, out Int32 k, ref Double sigma, [Out] Double[] rs, 
			ref Double tol, ref Double eps, ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HDFT; the four user callback types match G02HDFT32, and errbuf_len trails
		/// as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02HDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HDFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_CHI chi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_CHIH chih, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_PSI psi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HD_PSIH psih, 
			ref Double psip0, ref Double beta, ref Int32 indw, ref Int32 isigma, ref Int32 n, ref Int32 m, [In][Out] Double[,] x, ref Int32 ldx, 
			[In][Out] Double[] y, [In][Out] Double[] wgt, 
			[In][Out] Double[] theta, out Int32 k, ref Double sigma, [Out] Double[] rs, 
			ref Double tol, ref Double eps, ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Has no print callbacks; its four function-pointer arguments are psi, psih, psp and psph.
		/// c is an [Out] matrix sized through ldc, and sigma is a ref Double.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02HFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HFFT32(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSI psi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSIH psih, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSP psp, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSPH psph, 
			ref Int32 indw, ref Int32 indc, ref Double sigma, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] rs, [In] Double[] wgt, 
			[Out] Double[,] c, ref Int32 ldc, [Out] Double[] wk, [In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HFFT, with identical callback types and an Int64 errbuf_len last.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02HFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HFFT64(ref Int32 sorder, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSI psi, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSIH psih, 
			[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSP psp, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HF_PSPH psph, 
			ref Int32 indw, ref Int32 indc, ref Double sigma, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Double[] rs, [In] Double[] wgt, 
			[Out] Double[,] c, ref Int32 ldc, [Out] Double[] wk, [In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Takes the print callbacks but no user callbacks and no iuser or ruser arrays. cov and
		/// theta are [Out] arrays, and nit is an out Int32.
		/// </summary>
		[DllImport ("DTW3A02DA.dll", EntryPoint="G02HKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HKFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, ref Double eps, 
			[Out] Double[] cov, [Out] Double[] theta, ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HKFT, ending ifail then Int64 errbuf_len.
		/// </summary>
		[DllImport ("DTW6402DA.dll", EntryPoint="G02HKFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HKFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, 
			ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, ref Double eps, 
			[Out] Double[] cov, [Out] Double[] theta, ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Takes print callbacks and a ucv and ucvh pair. a and theta are [In][Out], while cov and
		/// wt are [Out]. bl and bd are ref Doubles read from the caller. indm is a ref Int32 passed
		/// before n.
		/// </summary>
		[DllImport ("DTW3A02DA.dll", EntryPoint="G02HLFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HLFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech,[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HL_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HL_UCVH ucvh, 
			ref Int32 indm, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [Out] Double[] cov, 
			[In][Out] Double[] a, [Out] Double[] wt, [In][Out] Double[] theta, ref Double bl, ref Double bd, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HLFT; only print_rech's type and errbuf_len's slot differ.
		/// </summary>
		[DllImport ("DTW6402DA.dll", EntryPoint="G02HLFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HLFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech,[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HL_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HL_UCVH ucvh, 
			ref Int32 indm, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [Out] Double[] cov, 
			[In][Out] Double[] a, [Out] Double[] wt, [In][Out] Double[] theta, ref Double bl, ref Double bd, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same layout as G02HLFT32, but its ucv and ucvh use the G02HM delegate types and it binds
		/// to G02HMFT.
		/// </summary>
		[DllImport ("DTW3A02DA.dll", EntryPoint="G02HMFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HMFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech,[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HM_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HM_UCVH ucvh, 
			ref Int32 indm, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [Out] Double[] cov, 
			[In][Out] Double[] a, [Out] Double[] wt, [In][Out] Double[] theta, ref Double bl, ref Double bd, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02HMFT with PRINT_RECH64 and a trailing Int64 errbuf_len.
		/// </summary>
		[DllImport ("DTW6402DA.dll", EntryPoint="G02HMFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02HMFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech,[MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HM_UCV ucv, [MarshalAs(UnmanagedType.FunctionPtr)] G02.G02HM_UCVH ucvh, 
			ref Int32 indm, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [Out] Double[] cov, 
			[In][Out] Double[] a, [Out] Double[] wt, [In][Out] Double[] theta, ref Double bl, ref Double bd, 
			ref Int32 maxit, ref Int32 nitmon, ref Int32 nadv, ref Double tol, out Int32 nit, [Out] Double[] wk, 
			[In][Out] Int32[] iuser, [In][Out] Double[] ruser, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// The print callbacks come before sorder here, not after it as in the G02G and G02H
		/// imports; swapping them would pass a delegate where an Int32 address is read. dat is [In]
		/// with lddat. gamma is [In] [Out]. nff, nrf, df, reml and warn are out.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02JAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02JAFT32(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, ref Int32 sorder, ref Int32 n, 
			ref Int32 ncol, ref Int32 lddat, [In] Double[,] dat, [In] Int32[] levels, 
			ref Int32 yvid, ref Int32 cwid, ref Int32 nfv, [In] Int32[] fvid, ref Int32 fint, ref Int32 nrv, [In] Int32[] rvid, 
			ref Int32 nvpr, [In] Int32[] vpr, ref Int32 rint, ref Int32 svid, [In]  [Out] Double[] gamma, out Int32 nff, out Int32 nrf, 
			out Int32 df, out Double reml, ref Int32 lb, [Out] Double[] b, [Out] Double[] se, ref Int32 maxit, ref Double tol, out Int32 warn, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02JAFT, with the same callback-first order and errbuf_len after ifail as an
		/// Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02JAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02JAFT64(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, ref Int32 sorder, ref Int32 n, 
			ref Int32 ncol, ref Int32 lddat, [In] Double[,] dat, [In] Int32[] levels, 
			ref Int32 yvid, ref Int32 cwid, ref Int32 nfv, [In] Int32[] fvid, ref Int32 fint, ref Int32 nrv, [In] Int32[] rvid, 
			ref Int32 nvpr, [In] Int32[] vpr, ref Int32 rint, ref Int32 svid, [In]  [Out] Double[] gamma, out Int32 nff, out Int32 nrf, 
			out Int32 df, out Double reml, ref Int32 lb, [Out] Double[] b, [Out] Double[] se, ref Int32 maxit, ref Double tol, out Int32 warn, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Same layout as G02JAFT32 except that the out Double is named ml instead of reml.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02JBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02JBFT32(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, ref Int32 sorder, ref Int32 n, 
			ref Int32 ncol, ref Int32 lddat, [In] Double[,] dat, [In] Int32[] levels, 
			ref Int32 yvid, ref Int32 cwid, ref Int32 nfv, [In] Int32[] fvid, ref Int32 fint, ref Int32 nrv, [In] Int32[] rvid, 
			ref Int32 nvpr, [In] Int32[] vpr, ref Int32 rint, ref Int32 svid, [In] [Out] Double[] gamma, out Int32 nff, out Int32 nrf, 
			out Int32 df, out Double ml, ref Int32 lb, [Out] Double[] b, [Out] Double[] se, 
			ref Int32 maxit, ref Double tol, out Int32 warn, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02JBFT; the list matches G02JBFT32 through ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02JBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02JBFT64(
			[MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, ref Int32 sorder, ref Int32 n, 
			ref Int32 ncol, ref Int32 lddat, [In] Double[,] dat, [In] Int32[] levels, 
			ref Int32 yvid, ref Int32 cwid, ref Int32 nfv, [In] Int32[] fvid, ref Int32 fint, ref Int32 nrv, [In] Int32[] rvid, 
			ref Int32 nvpr, [In] Int32[] vpr, ref Int32 rint, ref Int32 svid, [In] [Out] Double[] gamma, out Int32 nff, out Int32 nrf, 
			out Int32 df, out Double ml, ref Int32 lb, [Out] Double[] b, [Out] Double[] se, 
			ref Int32 maxit, ref Double tol, out Int32 warn, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// tau and h are ref Doubles, and opt, niter, orig and optloo are ref Int32s. nep, rss and
		/// df are out. b, vif, res and perr are [Out] arrays the caller sizes.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02KAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02KAFT32(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] isx, ref Int32 ip, ref Double tau, [In] Double[] y, ref Double h, ref Int32 opt, ref Int32 niter, ref Double tol, 
			out Double nep, ref Int32 orig, [Out] Double[] b, [Out] Double[] vif, [Out] Double[] res, out Double rss, out Int32 df, 
			ref Int32 optloo, [Out] Double[] perr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02KAFT, with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02KAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02KAFT64(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] isx, ref Int32 ip, ref Double tau, [In] Double[] y, ref Double h, ref Int32 opt, ref Int32 niter, ref Double tol, 
			out Double nep, ref Int32 orig, [Out] Double[] b, [Out] Double[] vif, [Out] Double[] res, out Double rss, out Int32 df, 
			ref Int32 optloo, [Out] Double[] perr, [MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// pec_byteArray is a Byte[] marked only [In], with no MarshalAs. A byte array parameter
		/// still passes as a pointer to its first element. The single pec_element_len follows it at
		/// once as an Int32, and lpec is a ref Int32 just before it. wantb and wantvf are ref
		/// Int32s beside the b and vf outputs.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02KBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02KBFT32(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Int32[] isx, 
			ref Int32 ip, [In] Double[] y, ref Int32 lh, [In] Double[] h, [Out] Double[] nep, ref Int32 wantb, 
			[Out] Double[,] b, ref Int32 ldb, ref Int32 wantvf, [Out] Double[,] vf, ref Int32 ldvf, ref Int32 lpec, [In] Byte[] pec_byteArray, Int32 pec_element_len, 
			[Out] Double[,] pe, ref Int32 ldpe, ref Int32 tdb, ref Int32 tdvf, ref Int32 tdpe, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// Two Int64 lengths trail after ifail: pec_element_len first, then errbuf_len. If
		/// pec_element_len is 1 and errbuf is 200 bytes, the tail is ifail, 1, 200.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02KBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02KBFT64(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, ref Int32 ldx, [In] Int32[] isx, 
			ref Int32 ip, [In] Double[] y, ref Int32 lh, [In] Double[] h, [Out] Double[] nep, ref Int32 wantb, 
			[Out] Double[,] b, ref Int32 ldb, ref Int32 wantvf, [Out] Double[,] vf, ref Int32 ldvf, ref Int32 lpec, 
			[In] Byte[] pec_byteArray, 
			[Out] Double[,] pe, ref Int32 ldpe, ref Int32 tdb, ref Int32 tdvf, ref Int32 tdpe, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 pec_element_len, Int64 errbuf_len);
		
		/// <summary>
		/// Takes the print callbacks and the widest output set here: eight [Out] matrices, each
		/// with its ref size, plus xbar, ybar and xcv. xstd and ystd are [In][Out], so their
		/// contents on entry reach the native code. iscale and maxfac are ref Int32s.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02LAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LAFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, ref Int32 n, ref Int32 mx, 
			[In] Double[,] x, ref Int32 ldx, [In] Int32[] isx, ref Int32 ip, ref Int32 my, [In] Double[,] y, ref Int32 ldy, 
			[Out] Double[] xbar, [Out] Double[] ybar, ref Int32 iscale, [In][Out] Double[] xstd, [In][Out] Double[] ystd, ref Int32 maxfac, 
			[Out] Double[,] xres, ref Int32 ldxres, [Out] Double[,] yres, ref Int32 ldyres, [Out] Double[,] w, ref Int32 ldw, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[,] t, ref Int32 ldt, [Out] Double[,] c, ref Int32 ldc, [Out] Double[,] u, ref Int32 ldu, 
			[Out] Double[] xcv, [Out] Double[,] ycv, ref Int32 ldycv, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02LAFT; every matrix and size keeps its position, and errbuf_len trails as
		/// an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02LAFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LAFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, ref Int32 n, ref Int32 mx, 
			[In] Double[,] x, ref Int32 ldx, [In] Int32[] isx, ref Int32 ip, ref Int32 my, [In] Double[,] y, ref Int32 ldy, 
			[Out] Double[] xbar, [Out] Double[] ybar, ref Int32 iscale, [In][Out] Double[] xstd, [In][Out] Double[] ystd, ref Int32 maxfac, 
			[Out] Double[,] xres, ref Int32 ldxres, [Out] Double[,] yres, ref Int32 ldyres, [Out] Double[,] w, ref Int32 ldw, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[,] t, ref Int32 ldt, [Out] Double[,] c, ref Int32 ldc, [Out] Double[,] u, ref Int32 ldu, 
			[Out] Double[] xcv, [Out] Double[,] ycv, ref Int32 ldycv, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Like G02LAFT32 with two more scalars, a ref maxit after maxfac and a ref Double tau
		/// before xres.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02LBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LBFT32(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH32 print_rech, ref Int32 n, ref Int32 mx, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] isx, ref Int32 ip, ref Int32 my, [In] Double[,] y, ref Int32 ldy,
			[Out] Double[] xbar, [Out] Double[] ybar, ref Int32 iscale, [In][Out] Double[] xstd, [In][Out] Double[] ystd, ref Int32 maxfac, ref Int32 maxit, 
			ref Double tau, [Out] Double[,] xres, ref Int32 ldxres, [Out] Double[,] yres, ref Int32 ldyres, [Out] Double[,] w, ref Int32 ldw, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[,] t, ref Int32 ldt, [Out] Double[,] c, ref Int32 ldc, [Out] Double[,] u, ref Int32 ldu, 
			[Out] Double[] xcv, [Out] Double[,] ycv, ref Int32 ldycv, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02LBFT with an Int64 errbuf_len last.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02LBFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LBFT64(ref Int32 sorder, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.MessageLogger print_rec, [MarshalAs(UnmanagedType.FunctionPtr)] PrintManager.PRINT_RECH64 print_rech, ref Int32 n, ref Int32 mx, [In] Double[,] x, ref Int32 ldx, 
			[In] Int32[] isx, ref Int32 ip, ref Int32 my, [In] Double[,] y, ref Int32 ldy,
			[Out] Double[] xbar, [Out] Double[] ybar, ref Int32 iscale, [In][Out] Double[] xstd, [In][Out] Double[] ystd, ref Int32 maxfac, ref Int32 maxit, 
			ref Double tau, [Out] Double[,] xres, ref Int32 ldxres, [Out] Double[,] yres, ref Int32 ldyres, [Out] Double[,] w, ref Int32 ldw, [Out] Double[,] p, ref Int32 ldp, 
			[Out] Double[,] t, ref Int32 ldt, [Out] Double[,] c, ref Int32 ldc, [Out] Double[,] u, ref Int32 ldu, 
			[Out] Double[] xcv, [Out] Double[,] ycv, ref Int32 ldycv, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// Has no callbacks. p, c, w, xbar, ybar, xstd, ystd and ycv are [In] inputs, and b, ob and
		/// vip are [Out] matrices with ref sizes. rcond is a ref Double. orig, iscale and vipopt
		/// are ref Int32s.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02LCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LCFT32(ref Int32 sorder, ref Int32 ip, ref Int32 my, ref Int32 maxfac, ref Int32 nfact, 
			[In] Double[,] p, ref Int32 ldp, [In] Double[,] c, ref Int32 ldc, [In] Double[,] w, ref Int32 ldw, ref Double rcond, 
			[Out] Double[,] b, ref Int32 ldb, ref Int32 orig, [In] Double[] xbar, [In] Double[] ybar, 
			ref Int32 iscale, [In] Double[] xstd, [In] Double[] ystd, [Out] Double[,] ob, ref Int32 ldob, 
			ref Int32 vipopt, [In] Double[,] ycv, ref Int32 ldycv, [Out] Double[,] vip, ref Int32 ldvip, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02LCFT, matching G02LCFT32 through ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02LCFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LCFT64(ref Int32 sorder, ref Int32 ip, ref Int32 my, ref Int32 maxfac, ref Int32 nfact, 
			[In] Double[,] p, ref Int32 ldp, [In] Double[,] c, ref Int32 ldc, [In] Double[,] w, ref Int32 ldw, ref Double rcond, 
			[Out] Double[,] b, ref Int32 ldb, ref Int32 orig, [In] Double[] xbar, [In] Double[] ybar, 
			ref Int32 iscale, [In] Double[] xstd, [In] Double[] ystd, [Out] Double[,] ob, ref Int32 ldob, 
			ref Int32 vipopt, [In] Double[,] ycv, ref Int32 ldycv, [Out] Double[,] vip, ref Int32 ldvip, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// b and z arrive as [In] matrices, and yhat is an [Out] matrix sized through ldyhat. isz
		/// is an [In] Int32[] with mz as its companion count.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02LDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LDFT32(ref Int32 sorder, ref Int32 ip, ref Int32 my, ref Int32 orig, 
			[In] Double[] xbar, [In] Double[] ybar, ref Int32 iscale, [In] Double[] xstd, [In] Double[] ystd, [In] Double[,] b, ref Int32 ldb, 
			ref Int32 n, ref Int32 mz, [In] Int32[] isz, [In] Double[,] z, ref Int32 ldz, [Out] Double[,] yhat, ref Int32 ldyhat, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02LDFT, with errbuf_len trailing as an Int64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02LDFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02LDFT64(ref Int32 sorder, ref Int32 ip, ref Int32 my, ref Int32 orig, 
			[In] Double[] xbar, [In] Double[] ybar, ref Int32 iscale, [In] Double[] xstd, [In] Double[] ystd, [In] Double[,] b, ref Int32 ldb, 
			ref Int32 n, ref Int32 mz, [In] Int32[] isz, [In] Double[,] z, ref Int32 ldz, [Out] Double[,] yhat, ref Int32 ldyhat, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// The print callbacks carry no MarshalAs and sit near the end, after ldx and sdx. As
		/// delegates they still marshal as function pointers by default. ldx and sdx come after the
		/// arrays they describe, unlike the ld arguments elsewhere. df is out, and info is an [Out]
		/// Int32[].
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02QFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02QFFT32(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, 
			[In] Double[] y, ref Int32 ntau, [In] Double[] tau, out Double df, [Out] Double[,] b, [Out] Double[,] bl, [Out] Double[,] bu, 
			[Out] Int32[] info, ref Int32 ldx, ref Int32 sdx, 
			PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);
		
		/// <summary>
		/// 64 form of G02QFFT with PRINT_RECH64 and a trailing Int64 errbuf_len.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02QFFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02QFFT64(ref Int32 sorder, ref Int32 n, ref Int32 m, [In] Double[,] x, 
			[In] Double[] y, ref Int32 ntau, [In] Double[] tau, out Double df, [Out] Double[,] b, [Out] Double[,] bl, [Out] Double[,] bu, 
			[Out] Int32[] info, ref Int32 ldx, ref Int32 sdx, 
			PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// ch is a three-dimensional Double[,,], laid out in C# row-major order. In a
		/// Double[2,4,5], element [1,2,3] is (1*4+2)*5+3 = 33 doubles from the start. b and state
		/// are [In] [Out]. iopts, opts and state come with counts liopts, lopts and lstate passed
		/// later. Callbacks sit after those counts.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02QGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02QGFT32(ref Int32 sorder, ref Int32 ic1, ref Int32 lwt, ref Int32 n, ref Int32 m, 
			[In] Double[,] dat, ref Int32 lddat, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Int32 ntau, [In] Double[] tau, out Double df, 
			[In] [Out] Double[,] b, [Out] Double[,] bl, [Out] Double[,] bu, [Out] Double[,,] ch, [Out] Double[,] res, 
			[In] Int32[] iopts, [In] Double[] opts, [In] [Out] Int32[] state, [Out] Int32[] info, 
			ref Int32 sddat, ref Int32 rip, ref Int32 tdch, ref Int32 sdres, 
			ref Int32 liopts, ref Int32 lopts, ref Int32 lstate, 
			PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, Int32 errbuf_len, ref Int32 ifail);

		/// <summary>
		/// Has neither errbuf nor ifail, so no status text or code comes back through its
		/// parameters. routine_name is followed by its Int32 length. iopts and state go as plain
		/// pointers, and every size after them is a ref Int32.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint="G02ZKBN", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02ZKBN32(
			ref Int32 init,
			[MarshalAs(UnmanagedType.LPArray)] Byte[] routine_name, Int32 routine_name_len,
			ref Int32 ip, ref Int32 ntau,
			[MarshalAs(UnmanagedType.LPArray)]Int32[] iopts,
			[MarshalAs(UnmanagedType.LPArray)]Int32[] state,
			ref Int32 sdres, ref Int32 rip, 
			ref Int32 tdch, ref Int32 liopts, 
			ref Int32 lopts, ref Int32 lstate);
		
		/// <summary>
		/// 64 form of G02QGFT. It keeps the 32 form's order, including the callbacks after lstate,
		/// and adds an Int64 errbuf_len after ifail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02QGFT", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02QGFT64(ref Int32 sorder, ref Int32 ic1, ref Int32 lwt, ref Int32 n, ref Int32 m, 
			[In] Double[,] dat, ref Int32 lddat, [In] Int32[] isx, ref Int32 ip, [In] Double[] y, [In] Double[] wt, 
			ref Int32 ntau, [In] Double[] tau, out Double df, 
			[In] [Out] Double[,] b, [Out] Double[,] bl, [Out] Double[,] bu, [Out] Double[,,] ch, [Out] Double[,] res, 
			[In] Int32[] iopts, [In] Double[] opts, [In] [Out] Int32[] state, [Out] Int32[] info, 
			ref Int32 sddat, ref Int32 rip, ref Int32 tdch, ref Int32 sdres, 
			ref Int32 liopts, ref Int32 lopts, ref Int32 lstate, 
			PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] errbuf, ref Int32 ifail, Int64 errbuf_len);
		
		/// <summary>
		/// 64 form of G02ZKBN. routine_name_len moves from after routine_name to the very end as an
		/// Int64, since this import has no ifail to trail.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint="G02ZKBN", CharSet = CharSet.Ansi, CallingConvention=CallingConvention.StdCall)]
		private static extern void G02ZKBN64(
			ref Int32 init, 
			[MarshalAs(UnmanagedType.LPArray)] Byte[] routine_name,
			ref Int32 ip, ref Int32 ntau,
			[MarshalAs(UnmanagedType.LPArray)]Int32[] iopts,
			[MarshalAs(UnmanagedType.LPArray)]Int32[] state,
			ref Int32 sdres, ref Int32 rip, 
			ref Int32 tdch, ref Int32 liopts, 
			ref Int32 lopts, ref Int32 lstate, Int64 routine_name_len);
	}
}
