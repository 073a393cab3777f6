/*
 * Declares native routines for platform invoke. Each routine is bound twice under the same
 * EntryPoint: once to DTW3A02DA.dll with a 32 suffix on the C# name, once to DTW6402DA.dll with a
 * 64 suffix. Every scalar goes by reference, arrays carry In/Out direction attributes, and every
 * call ends with a byte[] errbuf and an ifail int. The two forms of a routine order their
 * arguments differently, so they are not interchangeable. G05KFFT and G05KGFT are the only
 * declarations that mark state as Out alone; the other routines that take state mark it In and
 * Out, so one state array is read and rewritten across successive calls.
 */
using System;

namespace TalteRia
{ 
  public static partial class G05 {

  /// <summary>
  /// Binds G05KFFT from DTW3A02DA.dll. seed is marked In only and state Out only; lseed and lstate
  /// travel by reference beside those arrays. In this 32 form errbuf_len is an Int32 passed by
  /// value straight after errbuf, and ifail comes last. That is the pattern every 32 declaration
  /// here follows for text buffers.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05KFFT")]
  static extern void G05KFFT32(ref int genid, ref int subid, [System.Runtime.InteropServices.In]  int[] seed, ref int lseed, [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// Same entry point, bound to DTW6402DA.dll. ifail now directly follows errbuf, and the buffer
  /// length moves to the very end as an Int64. Because the slots differ, a call written against the
  /// 32 form cannot simply be pointed at this one; the arguments must be reordered and the length
  /// widened.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05KFFT")]
  static extern void G05KFFT64(ref int genid, ref int subid, [System.Runtime.InteropServices.In]  int[] seed, ref int lseed, [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05KGFT takes genid and subid by reference and writes state, with no seed array in its list.
  /// Like G05KFFT, it marks state Out without In. Because every scalar parameter is ref, a caller
  /// must pass assignable variables; the C# compiler rejects literals or constants in those slots.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05KGFT")]
  static extern void G05KGFT32(ref int genid, ref int subid, [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05KGFT: identical arguments up to errbuf, then ifail by reference, then errbuf_len
  /// as a by-value Int64.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05KGFT")]
  static extern void G05KGFT64(ref int genid, ref int subid, [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05KHFT passes n and k by reference and marks state In and Out, so the native side reads the
  /// array's current contents and may change them. A later call sees that result only if it is
  /// handed the same array object.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05KHFT")]
  static extern void G05KHFT32(ref int n, ref int k, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// The 64 form keeps the pattern shared by all 64 declarations here: ifail immediately after
  /// errbuf, and the Int64 length trailing.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05KHFT")]
  static extern void G05KHFT64(ref int n, ref int k, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05KJFT takes a single scalar n plus the state pair. Apart from errbuf, no other array crosses
  /// the boundary.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05KJFT")]
  static extern void G05KJFT32(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 counterpart of G05KJFT. Like every extern here it has no access modifier, so it is private
  /// and only code inside G05 can call it.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05KJFT")]
  static extern void G05KJFT64(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05KKFT has exactly the shape of G05KJFT: n, state In and Out, lstate, errbuf, its length,
  /// ifail. Only the entry point name tells them apart, so the compiler cannot catch a call aimed
  /// at the wrong one.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05KKFT")]
  static extern void G05KKFT32(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 counterpart of G05KKFT, with ifail before the Int64 buffer length.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05KKFT")]
  static extern void G05KKFT64(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05NCFT marks indx as both In and Out, so indx's contents on entry are read and may be
  /// replaced. n is passed beside it, but nothing in the declaration ties indx.Length to n. Sizing
  /// is left to the caller.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05NCFT")]
  static extern void G05NCFT32([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] indx, ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05NCFT. The argument order is unchanged up to errbuf, then ifail, then the Int64
  /// length.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05NCFT")]
  static extern void G05NCFT64([System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] indx, ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05NDFT reads ipop, which is In only and passed with n, and writes isampl, which is Out only
  /// and passed with m. Both array references go by value, so the native side can fill isampl but
  /// cannot replace it. The caller must allocate it first.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05NDFT")]
  static extern void G05NDFT32([System.Runtime.InteropServices.In]  int[] ipop, ref int n, [System.Runtime.InteropServices.Out]  int[] isampl, ref int m, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05NDFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05NDFT")]
  static extern void G05NDFT64([System.Runtime.InteropServices.In]  int[] ipop, ref int n, [System.Runtime.InteropServices.Out]  int[] isampl, ref int m, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05PDFT is the first of four declarations, G05PDFT through G05PGFT, that open with a byte[]
  /// dist. In this 32 form dist_len follows dist immediately as a plain int. theta goes In, ht and
  /// et come Out, and r is In and Out with lr. fcall_boolean_int is declared int by reference, so
  /// its value crosses as a four-byte integer rather than through bool marshaling.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PDFT")]
  static extern void G05PDFT32(byte[] dist, int dist_len, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// In the 64 form both text lengths sit at the end as Int64 values, dist_len first and errbuf_len
  /// second, which is the same order as their byte arrays. The only other change is that ifail now
  /// follows errbuf.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PDFT")]
  static extern void G05PDFT64(byte[] dist, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 dist_len, Int64 errbuf_len); 
  /// <summary>
  /// G05PEFT repeats the G05PDFT argument list exactly, including gamma as a double by reference
  /// between theta and df.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PEFT")]
  static extern void G05PEFT32(byte[] dist, int dist_len, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05PEFT, with the same two trailing Int64 lengths in dist-then-errbuf order.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PEFT")]
  static extern void G05PEFT64(byte[] dist, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 dist_len, Int64 errbuf_len); 
  /// <summary>
  /// G05PFFT again matches G05PDFT argument for argument; only the entry point selects the native
  /// routine.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PFFT")]
  static extern void G05PFFT32(byte[] dist, int dist_len, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05PFFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PFFT")]
  static extern void G05PFFT64(byte[] dist, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double gamma, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 dist_len, Int64 errbuf_len); 
  /// <summary>
  /// G05PGFT is the one dist routine without gamma, so df directly follows theta. A call written
  /// for G05PDFT therefore has one argument too many here, and the compiler rejects it rather than
  /// shifting the arguments.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PGFT")]
  static extern void G05PGFT32(byte[] dist, int dist_len, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05PGFT, again ending with dist_len then errbuf_len as Int64.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PGFT")]
  static extern void G05PGFT64(byte[] dist, ref int num, ref int ip, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref int df, [System.Runtime.InteropServices.Out]  double[] ht, [System.Runtime.InteropServices.Out]  double[] et, ref int fcall_boolean_int, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 dist_len, Int64 errbuf_len); 
  /// <summary>
  /// G05PHFT returns var through a C# out double, so the caller need not initialise it and the
  /// compiler treats it as assigned after the call. phi and theta are In only, r is In and Out, and
  /// x is Out only. Here lstate comes after x rather than right after state.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PHFT")]
  static extern void G05PHFT32(ref int mode, ref int n, ref double xmean, ref int ip, [System.Runtime.InteropServices.In]  double[] phi, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double avar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, out double var, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05PHFT. var stays an out parameter and lstate stays after x; only the errbuf tail
  /// is reordered.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PHFT")]
  static extern void G05PHFT64(ref int mode, ref int n, ref double xmean, ref int ip, [System.Runtime.InteropServices.In]  double[] phi, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, ref double avar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, out double var, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05PJFT takes xmean as a one-dimensional array and var as a double[,] with ldvar. A C#
  /// rectangular array is one contiguous block in row-major order, and the native side receives it
  /// in that layout. sorder is the first argument here, whereas in the G05R routines and G05SEFT it
  /// follows lstate.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05PJFT")]
  static extern void G05PJFT32(ref int sorder, ref int mode, ref int n, ref int k, [System.Runtime.InteropServices.In]  double[] xmean, ref int ip, [System.Runtime.InteropServices.In]  double[] phi, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, [System.Runtime.InteropServices.In]  double[,] var, ref int ldvar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05PJFT. x is a double[,] marked Out with ldx, and unlike the G05R routines this
  /// pair passes no tdx.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05PJFT")]
  static extern void G05PJFT64(ref int sorder, ref int mode, ref int n, ref int k, [System.Runtime.InteropServices.In]  double[] xmean, ref int ip, [System.Runtime.InteropServices.In]  double[] phi, ref int iq, [System.Runtime.InteropServices.In]  double[] theta, [System.Runtime.InteropServices.In]  double[,] var, ref int ldvar, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05RCFT reads c as a double[,] with ldc and writes x with ldx and tdx; sorder follows lstate.
  /// uplo is a second byte[] text argument, and in this 32 form each Int32 length sits right after
  /// its own array: uplo_len after uplo, errbuf_len after errbuf.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05RCFT")]
  static extern void G05RCFT32(ref int mode, ref int n, ref int df, ref int m, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, Int32 uplo_len, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// In the 64 form uplo and errbuf are adjacent, then ifail, then uplo_len and errbuf_len as Int64
  /// in that order. The trailing lengths follow the order of the byte[] arguments they describe.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05RCFT")]
  static extern void G05RCFT64(ref int mode, ref int n, ref int df, ref int m, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, byte[] errbuf, ref int ifail, Int64 uplo_len, Int64 errbuf_len); 
  /// <summary>
  /// G05RDFT is G05RCFT with df removed, so m follows n directly; everything from c onward is the
  /// same.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05RDFT")]
  static extern void G05RDFT32(ref int mode, ref int n, ref int m, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, Int32 uplo_len, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05RDFT, with the two Int64 lengths trailing after ifail.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05RDFT")]
  static extern void G05RDFT64(ref int mode, ref int n, ref int m, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, byte[] errbuf, ref int ifail, Int64 uplo_len, Int64 errbuf_len); 
  /// <summary>
  /// G05RYFT adds xmu as an In-only double[] ahead of c. Otherwise it matches G05RCFT, df included,
  /// argument for argument.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05RYFT")]
  static extern void G05RYFT32(ref int mode, ref int n, ref int df, ref int m, [System.Runtime.InteropServices.In]  double[] xmu, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, Int32 uplo_len, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05RYFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05RYFT")]
  static extern void G05RYFT64(ref int mode, ref int n, ref int df, ref int m, [System.Runtime.InteropServices.In]  double[] xmu, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, byte[] errbuf, ref int ifail, Int64 uplo_len, Int64 errbuf_len); 
  /// <summary>
  /// G05RZFT relates to G05RYFT as G05RDFT does to G05RCFT: xmu is kept and df is dropped.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05RZFT")]
  static extern void G05RZFT32(ref int mode, ref int n, ref int m, [System.Runtime.InteropServices.In]  double[] xmu, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, Int32 uplo_len, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05RZFT; uplo_len and errbuf_len again close the list as Int64.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05RZFT")]
  static extern void G05RZFT64(ref int mode, ref int n, ref int m, [System.Runtime.InteropServices.In]  double[] xmu, [System.Runtime.InteropServices.In]  double[,] c, ref int ldc, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] uplo, byte[] errbuf, ref int ifail, Int64 uplo_len, Int64 errbuf_len); 
  /// <summary>
  /// G05SAFT is the smallest of the G05S group: n, state In and Out, x Out, then lstate. Every G05S
  /// declaration places state before x and x before lstate, with the routine's own scalars between
  /// n and state.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SAFT")]
  static extern void G05SAFT32(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SAFT. x is passed by reference value, so it must already be allocated; the
  /// declaration does not compare its length with n.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SAFT")]
  static extern void G05SAFT64(ref int n, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SBFT adds two doubles, a and b, by reference between n and state. Otherwise it has the
  /// G05SAFT shape.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SBFT")]
  static extern void G05SBFT32(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SBFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SBFT")]
  static extern void G05SBFT64(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SCFT has the G05SBFT shape, with xmed and semiqr as its two double parameters.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SCFT")]
  static extern void G05SCFT32(ref int n, ref double xmed, ref double semiqr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SCFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SCFT")]
  static extern void G05SCFT64(ref int n, ref double xmed, ref double semiqr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SDFT takes df as an int by reference, not a double; that is its only parameter beyond n.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SDFT")]
  static extern void G05SDFT32(ref int n, ref int df, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SDFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SDFT")]
  static extern void G05SDFT64(ref int n, ref int df, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SEFT is the only G05S declaration with a two-dimensional result: x is a double[,] with ldx
  /// and tdx, a is an In-only array with m, and sorder follows lstate.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SEFT")]
  static extern void G05SEFT32(ref int n, ref int m, [System.Runtime.InteropServices.In]  double[] a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SEFT. Its row-major x layout and sorder position are unchanged, and only the
  /// errbuf tail moves.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SEFT")]
  static extern void G05SEFT64(ref int n, ref int m, [System.Runtime.InteropServices.In]  double[] a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[,] x, ref int ldx, ref int tdx, ref int lstate, ref int sorder, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SFFT takes a single double a between n and state.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SFFT")]
  static extern void G05SFFT32(ref int n, ref double a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SFFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SFFT")]
  static extern void G05SFFT64(ref int n, ref double a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SGFT reads two In-only arrays, a and wgt, with nmix passed separately. The declaration does
  /// not check either array's length against nmix.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SGFT")]
  static extern void G05SGFT32(ref int n, ref int nmix, [System.Runtime.InteropServices.In]  double[] a, [System.Runtime.InteropServices.In]  double[] wgt, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SGFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SGFT")]
  static extern void G05SGFT64(ref int n, ref int nmix, [System.Runtime.InteropServices.In]  double[] a, [System.Runtime.InteropServices.In]  double[] wgt, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SHFT takes two int parameters, df1 and df2, both by reference.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SHFT")]
  static extern void G05SHFT32(ref int n, ref int df1, ref int df2, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SHFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SHFT")]
  static extern void G05SHFT64(ref int n, ref int df1, ref int df2, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SJFT has the same a, b double shape as G05SBFT, so only the entry point distinguishes them.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SJFT")]
  static extern void G05SJFT32(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SJFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SJFT")]
  static extern void G05SJFT64(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SKFT takes xmu and var as doubles by reference. Unlike G05PHFT, var here is an input ref,
  /// not an out.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SKFT")]
  static extern void G05SKFT32(ref int n, ref double xmu, ref double var, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SKFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SKFT")]
  static extern void G05SKFT64(ref int n, ref double xmu, ref double var, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SLFT repeats the a, b double shape once more.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SLFT")]
  static extern void G05SLFT32(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SLFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SLFT")]
  static extern void G05SLFT64(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SMFT has exactly the G05SKFT list, xmu then var.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SMFT")]
  static extern void G05SMFT32(ref int n, ref double xmu, ref double var, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SMFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SMFT")]
  static extern void G05SMFT64(ref int n, ref double xmu, ref double var, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SNFT matches G05SDFT: a single int df by reference.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SNFT")]
  static extern void G05SNFT32(ref int n, ref int df, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SNFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SNFT")]
  static extern void G05SNFT64(ref int n, ref int df, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SPFT is the only G05S declaration with three double scalars, xmin, xmed and xmax, passed in
  /// that order before state.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SPFT")]
  static extern void G05SPFT32(ref int n, ref double xmin, ref double xmed, ref double xmax, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SPFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SPFT")]
  static extern void G05SPFT64(ref int n, ref double xmin, ref double xmed, ref double xmax, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SQFT again takes a and b as doubles by reference.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SQFT")]
  static extern void G05SQFT32(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SQFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SQFT")]
  static extern void G05SQFT64(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SRFT takes a single double vk.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SRFT")]
  static extern void G05SRFT32(ref int n, ref double vk, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SRFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SRFT")]
  static extern void G05SRFT64(ref int n, ref double vk, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05SSFT closes the G05S group with the a, b double shape.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05SSFT")]
  static extern void G05SSFT32(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05SSFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05SSFT")]
  static extern void G05SSFT64(ref int n, ref double a, ref double b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  double[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TAFT opens the G05T group, whose results are integer arrays: x is int[] here, not double[].
  /// mode comes first, p is a double by reference, and r with lr is In and Out, so r's contents
  /// after one call are what the next call reads if the same array is passed.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TAFT")]
  static extern void G05TAFT32(ref int mode, ref int n, ref int m, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TAFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TAFT")]
  static extern void G05TAFT64(ref int mode, ref int n, ref int m, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TBFT has no mode and no r. Its output is an int[] named x_boolean_int_array, so each
  /// element crosses as a four-byte int and the caller reads the values as integers.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TBFT")]
  static extern void G05TBFT32(ref int n, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x_boolean_int_array, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TBFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TBFT")]
  static extern void G05TBFT64(ref int n, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x_boolean_int_array, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TCFT is G05TAFT without m: mode, n and p, then r, lr, state and an int[] x.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TCFT")]
  static extern void G05TCFT32(ref int mode, ref int n, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TCFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TCFT")]
  static extern void G05TCFT64(ref int mode, ref int n, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TDFT reads p as an In-only double array sized by np, and also takes ip1 and itype as ints
  /// by reference. The declaration does not tie p.Length to np.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TDFT")]
  static extern void G05TDFT32(ref int mode, ref int n, [System.Runtime.InteropServices.In]  double[] p, ref int np, ref int ip1, ref int itype, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TDFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TDFT")]
  static extern void G05TDFT64(ref int mode, ref int n, [System.Runtime.InteropServices.In]  double[] p, ref int np, ref int ip1, ref int itype, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TEFT passes four ints, n, ns, np and m, and has no double scalar; r is its only double
  /// data.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TEFT")]
  static extern void G05TEFT32(ref int mode, ref int n, ref int ns, ref int np, ref int m, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TEFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TEFT")]
  static extern void G05TEFT64(ref int mode, ref int n, ref int ns, ref int np, ref int m, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TFFT takes one double a by reference between n and r.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TFFT")]
  static extern void G05TFFT32(ref int mode, ref int n, ref double a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TFFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TFFT")]
  static extern void G05TFFT64(ref int mode, ref int n, ref double a, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TGFT writes x as an int[,] with ldx and tdx, and reads p as an In-only array with m and k.
  /// sorder comes right after tdx and before lstate, the reverse of its position in G05SEFT and the
  /// G05R routines.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TGFT")]
  static extern void G05TGFT32(ref int mode, ref int n, ref int m, ref int k, [System.Runtime.InteropServices.In]  double[] p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[,] x, ref int ldx, ref int tdx, ref int sorder, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TGFT; sorder keeps its place before lstate.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TGFT")]
  static extern void G05TGFT64(ref int mode, ref int n, ref int m, ref int k, [System.Runtime.InteropServices.In]  double[] p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[,] x, ref int ldx, ref int tdx, ref int sorder, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05THFT has exactly the G05TAFT list: mode, n, m, a double p, then r, lr, state, x and lstate.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05THFT")]
  static extern void G05THFT32(ref int mode, ref int n, ref int m, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05THFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05THFT")]
  static extern void G05THFT64(ref int mode, ref int n, ref int m, ref double p, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TJFT takes a single double lambda by reference after mode and n.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TJFT")]
  static extern void G05TJFT32(ref int mode, ref int n, ref double lambda, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TJFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TJFT")]
  static extern void G05TJFT64(ref int mode, ref int n, ref double lambda, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  double[] r, ref int lr, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TKFT has no mode, n or r: it takes m and an In-only double array vlamda, then the state
  /// pair and an int[] x.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TKFT")]
  static extern void G05TKFT32(ref int m, [System.Runtime.InteropServices.In]  double[] vlamda, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TKFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TKFT")]
  static extern void G05TKFT64(ref int m, [System.Runtime.InteropServices.In]  double[] vlamda, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05TLFT passes a and b as ints, not as doubles like the a, b routines of the G05S group.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05TLFT")]
  static extern void G05TLFT32(ref int n, ref int a, ref int b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05TLFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05TLFT")]
  static extern void G05TLFT64(ref int n, ref int a, ref int b, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, [System.Runtime.InteropServices.Out]  int[] x, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05YLFT takes no state. genid and idim go in, iref is Out only with liref, and iskip goes by
  /// reference.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05YLFT")]
  static extern void G05YLFT32(ref int genid, ref int idim, [System.Runtime.InteropServices.Out]  int[] iref, ref int liref, ref int iskip, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05YLFT.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05YLFT")]
  static extern void G05YLFT64(ref int genid, ref int idim, [System.Runtime.InteropServices.Out]  int[] iref, ref int liref, ref int iskip, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05YMFT writes quas as a double[,] with ldquas and tdquas, which are split apart by iref and
  /// idim in the argument list. iref is In and Out, so an iref array produced by G05YLFT or
  /// G05YNFT, where it is Out only, can be passed here and may be rewritten.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05YMFT")]
  static extern void G05YMFT32(ref int n, ref int rcord, [System.Runtime.InteropServices.Out]  double[,] quas, ref int ldquas, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] iref, ref int idim, ref int tdquas, ref int liref, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05YMFT. quas keeps the row-major layout of a C# rectangular array.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05YMFT")]
  static extern void G05YMFT64(ref int n, ref int rcord, [System.Runtime.InteropServices.Out]  double[,] quas, ref int ldquas, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] iref, ref int idim, ref int tdquas, ref int liref, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
  /// <summary>
  /// G05YNFT is the only declaration that takes both iref, Out only, and state, In and Out.
  /// Alongside them it takes genid, stype, idim, iskip and nsdigi as ints by reference.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint="G05YNFT")]
  static extern void G05YNFT32(ref int genid, ref int stype, ref int idim, [System.Runtime.InteropServices.Out]  int[] iref, ref int liref, ref int iskip, ref int nsdigi, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, Int32 errbuf_len, ref int ifail); 
  /// <summary>
  /// 64 form of G05YNFT, ending like every 64 declaration with ifail then the Int64 errbuf_len.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint="G05YNFT")]
  static extern void G05YNFT64(ref int genid, ref int stype, ref int idim, [System.Runtime.InteropServices.Out]  int[] iref, ref int liref, ref int iskip, ref int nsdigi, [System.Runtime.InteropServices.In] [System.Runtime.InteropServices.Out]  int[] state, ref int lstate, byte[] errbuf, ref int ifail, Int64 errbuf_len); 
}
}
