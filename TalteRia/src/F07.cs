/*
 * Wraps native dense, band and triangular linear-equation routines for callers that keep matrices
 * as .NET arrays indexed [row, column]. The public methods reduce each character option to one
 * upper-case letter, check array sizes, copy each matrix into a buffer with swapped dimensions so
 * that its memory is column-major, and call the 32-bit or 64-bit entry point according to the
 * process's pointer size. Afterwards a nonzero info is printed as a warning and changed matrices
 * are copied back. Exceptions inside each wrapper's try are caught and turned into info codes.
 * f07as reads a and ipiv in the shapes f07ar leaves them, and f07he reads ab in the shape f07hd
 * leaves it.
 */
using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
	/// <summary>
	/// Static and without fields: each wrapper works only on its arguments and on buffers it
	/// allocates per call, so separate calls share no managed state.
	/// </summary>
	public static class F07
	{
        
	//F07ABF (DGESVX) - NAG Fortran Library Routine Document
	//Solves a real system of linear equations with multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07ABFT")]
		
	    private static extern void F07ABFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact, int fact_len,
        byte[] trans, int trans_len,
        ref int n,
        ref int nrhs,
        [In, Out] double[,] a,
        ref int lda,
        [In, Out] double[,] af,
        ref int ldaf,
        [In, Out] int[] ipiv,
        byte[] equed, int equed_len,
        [In, Out] double[] r,
        [In, Out] double[] c,
        [In, Out] double[,] b,
        ref int ldb,
        [Out] double[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info
    );

		/// <summary>
		/// Twin of F07ABFT32 for 64-bit processes, bound to the other library under the same entry
		/// name. The 32-bit form takes each character option's length as an int right after its
		/// byte array, while this form takes all three lengths as trailing longs in the order fact,
		/// trans, equed. A change to either parameter list has to be mirrored in the matching call
		/// inside f07ab, since the two branches there pass the same buffers in these two layouts.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07ABFT")]
		
	    private static extern void F07ABFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact,
        byte[] trans,
        ref int n,
        ref int nrhs,
        [In, Out] double[,] a,
        ref int lda,
        [In, Out] double[,] af,
        ref int ldaf,
        [In, Out] int[] ipiv,
        byte[] equed,
        [In, Out] double[] r,
        [In, Out] double[] c,
        [In, Out] double[,] b,
        ref int ldb,
        [Out] double[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info,
        long fact_len,
        long trans_len,
        long equed_len
    );

//	F07AP (ZGESVX) - NAG Fortran Library Routine Document
//Solves a complex system of linear equations with multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07APFT")]
		
	    private static extern void F07APFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact, int fact_len,
        byte[] trans, int trans_len,
        ref int n,
        ref int nrhs,
        [In, Out] Complex[,] a,
        ref int lda,
        [In, Out] Complex[,] af,
        ref int ldaf,
        [In, Out] int[] ipiv,
        byte[] equed, int equed_len,
        [In, Out] double[] r,
        [In, Out] double[] c,
        [In, Out] Complex[,] b,
        ref int ldb,
        [Out] Complex[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] Complex[] work,
        [Out] double[] rwork,
        out int info
    );

		/// <summary>
		/// Complex counterpart of the real general declarations: a, af, b, x and work hold Complex
		/// values while r, c, ferr, berr and rwork stay double. As with F07ABFT64, the three
		/// character lengths move from after each byte array in the 32-bit form to trailing longs
		/// here, so f07ap has to keep its two call sites in step with both lists.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07APFT")]
		
	    private static extern void F07APFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact,
        byte[] trans,
        ref int n,
        ref int nrhs,
        [In, Out] Complex[,] a,
        ref int lda,
        [In, Out] Complex[,] af,
        ref int ldaf,
        [In, Out] int[] ipiv,
        byte[] equed,
        [In, Out] double[] r,
        [In, Out] double[] c,
        [In, Out] Complex[,] b,
        ref int ldb,
        [Out] Complex[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] Complex[] work,
        [Out] double[] rwork,
        out int info,
        long fact_len,
        long trans_len,
        long equed_len
    );

//	F07AR (ZGETRF) - NAG Fortran Library Routine Document
//LU factorization of complex matrix.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07ARFT")]
		
	    private static extern void F07ARFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        ref int m,
        ref int n,
        [In, Out] Complex[,] a,
        ref int lda,
        [Out] int[] ipiv,
        out int info
    );

		/// <summary>
		/// Takes no character option, so this list matches F07ARFT32 exactly and only the library
		/// differs; f07ar makes the same call with the same arguments in both branches.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07ARFT")]
		
	    private static extern void F07ARFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        ref int m,
        ref int n,
        [In, Out] Complex[,] a,
        ref int lda,
        [Out] int[] ipiv,
        out int info
    );

//	F07AS (ZGETRS) - NAG Fortran Library Routine Document
//Solution of simultaneous linear equations, AX = B, complex matrix, matrix already factorized by F07ARF .

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07ASFT")]
		
	    private static extern void F07ASFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] trans, int trans_len,
        ref int n,
        ref int nrhs,
        [In] Complex[,] a,
        ref int lda,
        [In] int[] ipiv,
        [In, Out] Complex[,] b,
        ref int ldb,
        out int info
    );

		/// <summary>
		/// Only trans carries a length: right after its byte array in the 32-bit form, trailing as
		/// a long here. a and ipiv are declared [In], matching f07as, which copies a in but never
		/// back.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07ASFT")]
		
	    private static extern void F07ASFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] trans,
        ref int n,
        ref int nrhs,
        [In] Complex[,] a,
        ref int lda,
        [In] int[] ipiv,
        [In, Out] Complex[,] b,
        ref int ldb,
        out int info,
        long trans_len
    );

//	F07FB (DPOSVX) - NAG Fortran Library Routine Document
//Solves a real symmetric positive definite system of linear equations with multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07FBFT")]
		
	    private static extern void F07FBFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact, int fact_len,
        byte[] uplo, int uplo_len,
        ref int n,
        ref int nrhs,
        [In, Out] double[,] a,
        ref int lda,
        [In, Out] double[,] af,
        ref int ldaf,
        byte[] equed, int equed_len,
        [In, Out] double[] s,
        [In, Out] double[,] b,
        ref int ldb,
        [Out] double[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info
    );

		/// <summary>
		/// The real positive-definite form has no pivot array and a single scaling array s in place
		/// of r and c; its options come in the order fact, uplo, equed, and the trailing 64-bit
		/// lengths follow that same order.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07FBFT")]
		
	    private static extern void F07FBFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact,
        byte[] uplo,
        ref int n,
        ref int nrhs,
        [In, Out] double[,] a,
        ref int lda,
        [In, Out] double[,] af,
        ref int ldaf,
        byte[] equed,
        [In, Out] double[] s,
        [In, Out] double[,] b,
        ref int ldb,
        [Out] double[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info,
        long fact_len,
        long uplo_len,
        long equed_len
    );

//	F07FP (ZPOSVX) - NAG Fortran Library Routine Document
//Solves a complex Hermitian positive definite system of linear equations with multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07FPFT")]
		
	    private static extern void F07FPFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact, int fact_len,
        byte[] uplo, int uplo_len,
        ref int n,
        ref int nrhs,
        [In, Out] Complex[,] a,
        ref int lda,
        [In, Out] Complex[,] af,
        ref int ldaf,
        byte[] equed, int equed_len,
        [In, Out] double[] s,
        [In, Out] Complex[,] b,
        ref int ldb,
        [Out] Complex[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] Complex[] work,
        [Out] double[] rwork,
        out int info
    );

		/// <summary>
		/// Complex version of the positive-definite declarations: work is Complex, rwork is double,
		/// and s, ferr and berr stay double. Length handling mirrors F07FBFT64.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07FPFT")]
		
	    private static extern void F07FPFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] fact,
        byte[] uplo,
        ref int n,
        ref int nrhs,
        [In, Out] Complex[,] a,
        ref int lda,
        [In, Out] Complex[,] af,
        ref int ldaf,
        byte[] equed,
        [In, Out] double[] s,
        [In, Out] Complex[,] b,
        ref int ldb,
        [Out] Complex[,] x,
        ref int ldx,
        out double rcond,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] Complex[] work,
        [Out] double[] rwork,
        out int info,
        long fact_len,
        long uplo_len,
        long equed_len
    );

//	F07HD (DPBTRF) - NAG Fortran Library Routine Document
//Cholesky factorization of real symmetric positive definite band matrix.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07HDFT")]
		
	    private static extern void F07HDFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo, int uplo_len,
        ref int n,
        ref int kd,
        [In, Out] double[,] ab,
        ref int ldab,
        out int info
    );

		/// <summary>
		/// Band form with a single option: ab is passed with ldab as its leading dimension, and
		/// f07hd passes kd + 1 for it. Only uplo's length moves to the end in this 64-bit form.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07HDFT")]
		
	    private static extern void F07HDFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo,
        ref int n,
        ref int kd,
        [In, Out] double[,] ab,
        ref int ldab,
        out int info,
        long uplo_len
    );

//	F07HE (DPBTRS) - NAG Fortran Library Routine Document
//Solution of real symmetric positive definite band system of linear equations, multiple right-hand sides, matrix already factorized by F07HD  (DPBTRF).

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07HEFT")]
		
	    private static extern void F07HEFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo, int uplo_len,
        ref int n,
        ref int kd,
        ref int nrhs,
        [In] double[,] ab,
        ref int ldab,
        [In, Out] double[,] b,
        ref int ldb,
        out int info
    );

		/// <summary>
		/// Same band layout as F07HDFT64 plus nrhs and b; ab is [In] here, so f07he sends it
		/// without taking it back.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07HEFT")]
		
	    private static extern void F07HEFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo,
        ref int n,
        ref int kd,
        ref int nrhs,
        [In] double[,] ab,
        ref int ldab,
        [In, Out] double[,] b,
        ref int ldb,
        out int info,
        long uplo_len
    );

//	F07TE (DTRTRS) - NAG Fortran Library Routine Document
//Solution of triangular system of linear equations, multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07TEFT")]
		
	    private static extern void F07TEFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo, int uplo_len,
        byte[] trans, int trans_len,
        byte[] diag, int diag_len,
        ref int n,
        ref int nrhs,
        [In] double[,] a,
        ref int lda,
        [In, Out] double[,] b,
        ref int ldb,
        out int info
    );

		/// <summary>
		/// Three one-letter options, uplo, trans and diag, whose lengths follow each byte array in
		/// the 32-bit form and trail as longs, in the same order, in this form.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07TEFT")]
		
	    private static extern void F07TEFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo,
        byte[] trans,
        byte[] diag,
        ref int n,
        ref int nrhs,
        [In] double[,] a,
        ref int lda,
        [In, Out] double[,] b,
        ref int ldb,
        out int info,
        long uplo_len,
        long trans_len,
        long diag_len
    );

//	F07TH (DTRRFS) - NAG Fortran Library Routine Document
//Error bounds for solution of triangular system of linear equations, multiple right-hand sides.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07THFT")]
		
	    private static extern void F07THFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo, int uplo_len,
        byte[] trans, int trans_len,
        byte[] diag, int diag_len,
        ref int n,
        ref int nrhs,
        [In] double[,] a,
        ref int lda,
        [In] double[,] b,
        ref int ldb,
        [In] double[,] x,
        ref int ldx,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info
    );

		/// <summary>
		/// Extends the F07TEFT64 list with x, ferr, berr and two work arrays; a, b and x are all
		/// [In], and f07th copies none of them back.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07THFT")]
		
	    private static extern void F07THFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo,
        byte[] trans,
        byte[] diag,
        ref int n,
        ref int nrhs,
        [In] double[,] a,
        ref int lda,
        [In] double[,] b,
        ref int ldb,
        [In] double[,] x,
        ref int ldx,
        [Out] double[] ferr,
        [Out] double[] berr,
        [Out] double[] work,
        [Out] int[] iwork,
        out int info,
        long uplo_len,
        long trans_len,
        long diag_len
    );

//	F07TJ (DTRTRI) - NAG Fortran Library Routine Document
//Inverse of real upper or lower triangular matrix.

	[DllImport("DTW3A02DA.dll", EntryPoint = "F07TJFT")]
		
	    private static extern void F07TJFT32
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo, int uplo_len,
        byte[] diag, int diag_len,
        ref int n,
        [In, Out] double[,] a,
        ref int lda,
        out int info
    );

		/// <summary>
		/// No trans option and no right-hand sides: only the uplo and diag lengths trail, and a is
		/// [In, Out], matching f07tj's copy of a both in and back out.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "F07TJFT")]
		
	    private static extern void F07TJFT64
    (
        ref int call_vendor_boolean_int,
        ref int sorder,
        byte[] uplo,
        byte[] diag,
        ref int n,
        [In, Out] double[,] a,
        ref int lda,
        out int info,
        long uplo_len,
        long diag_len
    );

		/// <summary>
		/// Wraps the real general system routine. fact, trans and equed are cut to one letter each,
		/// a, af and b go to the native call as column-major copies, and a, af, b and x come back
		/// by copying the buffers into the caller's arrays. ipiv, r, c, ferr and berr are handed
		/// over as they are, with no size check or copy, so the caller must size them. rcond comes
		/// from the native call and rgf from the first work element.
		/// </summary>
		public static void f07ab(string fact,
		                         string trans,
		                         int n,
		                         int nrhs,
		                         double[,] a,
		                         double[,] af,
		                         int[] ipiv,
		                         ref string equed,
		                         double[] r,
		                         double[] c,
		                         double[,] b,
		                         double[,] x,
		                         out double rcond,
		                         double[] ferr,
		                         double[] berr,
		                         out double rgf,
		                         out int info)
		{
			// Initialize  return values.
			rcond = 0.0;
			// Every out parameter is given a value before the try, because the catch blocks assign
			// only info and C# requires each out parameter to be set on every return path,
			// including an exception thrown before the native call.
			rgf = 0.0;
			// Stays 0 only when the native call returns 0 and nothing throws afterwards; otherwise
			// it ends as the native code or as a catch block's code.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			double[] work;
			// Passed by reference as the second argument of both native calls and not read
			// afterwards.
			int call_mark = 1;
			int[] iwork;
			// One-byte scratch buffers, one per option, handed to GetByteArrayFromString together
			// with the length 1 used for every option.
			byte[] fact_b = new byte[1];
			byte[] trans_b = new byte[1];
			byte[] equed_b = new byte[1];
			// Math.Max keeps the leading dimension at least 1, so n = 0 still yields a 1 by 1
			// buffer and a positive leading dimension; n = 3 gives 3.
			int m_a = Math.Max(1, n);
			// af, b and x are packed with exactly max(1, n) rows too, so each leading dimension
			// equals the inner length of its buffer; extra rows in the caller's arrays are never
			// sent.
			int ldaf_internal = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int ldx_internal = Math.Max(1, n);
			// The int form of sorder goes into the first slot of both native calls.
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			// Each option travels as a single character, so these lengths must stay equal to the
			// one-letter strings converted below.
			int fact_len_internal = 1;
			int trans_len_internal = 1;
			int equed_len_internal = 1;

			// All work past the out-parameter setup happens in this try, so bad sizes, bad options
			// and interop failures end as an info code plus a printed warning, never as an
			// exception reaching the caller.
			try
			{

				#region Initialize Varoables

				// Example n = 3 gives 12 doubles. Math.Max keeps one element for n of 0 or less,
				// so the work[0] read at the end never indexes an empty array.
				work = new double[Math.Max(1, (4 * n))];
				// Only the first character counts and it is upper-cased, so "n", "No" and "NONE"
				// all become "N"; an empty string becomes a single space, which the fact check
				// later rejects with -6000. A null string throws on Length and ends as -9000.
				if (fact.Length == 0){fact = " ";}else{fact = fact.Substring(0, 1).ToUpper();}
				if (trans.Length == 0){trans = " ";}else{trans = trans.Substring(0, 1).ToUpper();}
				// equed is a ref string: its normalized letter is sent in, and after the call the
				// caller's variable is replaced from the byte buffer.
				if (equed.Length == 0){equed = " ";}else{equed = equed.Substring(0, 1).ToUpper();}
				// The byte arrays made here are passed unchanged to whichever entry point runs, so
				// both branches see identical option bytes.
				byte[] fact_byte = MelraFen.GetByteArrayFromString(fact, fact_len_internal, fact_b);
				byte[] trans_byte = MelraFen.GetByteArrayFromString(trans, trans_len_internal, trans_b);
				byte[] equed_byte = MelraFen.GetByteArrayFromString(equed, equed_len_internal, equed_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// These checks run unless a is empty and n is at most 1. Rows must number at
					// least m_a and columns at least max(1, n); larger arrays pass and only their
					// leading block is used. Example: n = 3 with a declared [2, 3] throws
					// InvalidDimension here.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Dimensions are swapped to [columns, rows]. Because the last index of a .NET
				// rectangular array varies fastest, element (i, j) lands at flat offset j*m_a + i,
				// which is column-major order with leading dimension m_a. Example n = 2: a[1,0]
				// goes to offset 1 and a[0,1] to offset 2.
				double[,] a_intptr = new double[(Math.Max(1, n)), m_a];

				// Copying is skipped when either caller dimension is zero, leaving the zero-filled
				// buffer; the size checks let such an empty array through only for n of 1 or less.
				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy over rows 0 to m_a - 1 and columns 0 to max(1, n) -
							// 1 only.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array af : af[m_a][ldaf]
				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// af has to be at least max(1, n) square whatever fact is, because these
					// checks do not look at fact.
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				double[,] af_intptr = new double[(Math.Max(1, n)), ldaf_internal];

				// af is copied in as well as out, so whatever the caller's af holds reaches the
				// native code in column-major order.
				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							af_intptr[j,i] = af[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// b needs max(1, n) rows and max(1, nrhs) columns; the checks are skipped only
					// for an empty b with nrhs of 1 or less, since this guard tests nrhs, not n.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Each right-hand side becomes one contiguous run of ldb_internal values. Example
				// n = 3, nrhs = 2: six doubles, with b[2,1] at flat offset 1*3 + 2 = 5.
				double[,] b_intptr = new double[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				//Allocate array x : x[m_a][ldx]
				if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				// x is neither size-checked nor copied before the call; it is treated as output
				// only, and its real size check comes after the native call.
				if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

				// Zero-filled buffer with the same swapped layout as b, read back into x after the
				// call.
				double[,] x_intptr = new double[(Math.Max(1, nrhs)), ldx_internal];
				// A negative n is caught here with -8000, so the n check in the parameter block
				// below never sees it; without this check the allocation of iwork with a negative
				// length would throw and end as -9000.
				if (n < 0) throw new SelteRia("The expression n evaluates to a negative value", -8000);

				// One int per row; n = 0 gives an empty array.
				iwork = new int[n];

				#endregion

				#region Check For Valid Parameters

				// Accepted letters are F, N and E. These option checks run only after every buffer
				// has been built, so an undersized array is reported before a bad option. All
				// option errors use -6000.
				if (!fact.Equals("F", StringComparison.Ordinal) && !fact.Equals("N", StringComparison.Ordinal) && !fact.Equals("E", StringComparison.Ordinal)) {
					string s = " : parameter  fact has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// trans must be N, T or C after normalization; "transpose" is accepted as T.
				if (!trans.Equals("N", StringComparison.Ordinal) && !trans.Equals("T", StringComparison.Ordinal) && !trans.Equals("C", StringComparison.Ordinal)) {
					string s = " : parameter  trans has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// A negative nrhs reaches this point because every size above used Math.Max(1,
				// nrhs); example nrhs = -2 builds one-column buffers and then throws -6000 here.
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// equed is checked only when fact is F, where it must be N, R, C or B; with fact N
				// or E any letter, including the blank from an empty string, is sent as it is.
				if (fact.Equals("F", StringComparison.Ordinal) && !equed.Equals("N", StringComparison.Ordinal) && !equed.Equals("R", StringComparison.Ordinal) && !equed.Equals("C", StringComparison.Ordinal) && !equed.Equals("B", StringComparison.Ordinal)) {
					string s = " : parameter  equed has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so this selects the
				// library that matches the process; both branches pass the same buffers.
				if (IntPtr.Size == 4)
				{
                    // m_a, ldaf_internal, ldb_internal and ldx_internal are passed as leading
                    // dimensions and each equals the inner length of its buffer, which keeps the
                    // column-major reading consistent with the copy loops.
                    F07ABFT32(
                        ref sorder_b,
                        ref call_mark,
                        fact_byte, fact_len_internal,
                        trans_byte, trans_len_internal,
                        ref n,
                        ref nrhs,
                        a_intptr,
                        ref m_a,
                        af_intptr,
                        ref ldaf_internal,
                        ipiv,
                        equed_byte, equed_len_internal,
                        r,
                        c,
                        b_intptr,
                        ref ldb_internal,
                        x_intptr,
                        ref ldx_internal,
                        out rcond,
                        ferr,
                        berr,
                        work,
                        iwork,
                        out info);
				}
				else
				{
                    // Same arguments as the 32-bit branch; the three int lengths are widened to
                    // long for the trailing slots.
                    F07ABFT64(
                        ref sorder_b,
                        ref call_mark,
                        fact_byte,
                        trans_byte,
                        ref n,
                        ref nrhs,
                        a_intptr,
                        ref m_a,
                        af_intptr,
                        ref ldaf_internal,
                        ipiv,
                        equed_byte,
                        r,
                        c,
                        b_intptr,
                        ref ldb_internal,
                        x_intptr,
                        ref ldx_internal,
                        out rcond,
                        ferr,
                        berr,
                        work,
                        iwork,
                        out info,
                        fact_len_internal,
                        trans_len_internal,
                        equed_len_internal);
				}

				// A nonzero info is reported but not thrown: after the warning the method still
				// copies every output back, so callers must test info themselves.
				if (info != 0)
				{
					// Stays empty for codes without their own text, such as negative values other
					// than -399; the warning then carries only the info number.
					string reason_for_erminus = "";
					string s_par = "f07ab";
					// -399 gets a fixed licence text. This test stands apart from the chain below,
					// and -399 fails info > 0, so its text is not replaced.
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// Positive info is split by comparing with n: with n = 4, info 1 to 4 selects
					// the zero-diagonal text and info 5 the rcond text; any larger value keeps an
					// empty reason.
					if (info > 0 && info <= n)
					{
						reason_for_erminus = String.Format("Element {0} of the diagonal is exactly zero." + "\n The factorization has been completed, but the factor U" + "\n is exactly singular, so the solution and error bounds could not be computed." + "\n rcond = 0.0 is returned.", info);
					}
					else if (info == (n + 1))
					{
						reason_for_erminus = String.Format("{0}{1}", "U is nonsingular, but rcond is less than" + "\n machine precision value as defined by the routine x02aj , meaning that the matrix is singular to working precision." + "\n Nevertheless, the solution and error bounds are computed because there" + "\n are a number of situations where the computed solution can be more accurate" + "\n than the value of rcond would suggest.", "");
					}

					// The printed warning is the only report of a nonzero native info inside this
					// method.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Copy-back starts here, with the same size rules as before the call; a throw from
				// this point on leaves any earlier write-back in place.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Inverse of the copy-in: buffer element [j, i] returns to a[i, j], so
							// only the leading max(1, n) square of a is overwritten, and it is
							// overwritten even when info is nonzero.
							a[i,j] = a_intptr[j,i];
						}
					}
				}

				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// af is written back the same way whatever fact was, so the caller's af reflects
				// the buffer as the native call left it.
				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							af[i,j] = af_intptr[j,i];
						}
					}
				}

				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b is copied back too, so any change the native call made to the
							// right-hand-side buffer reaches the caller; only the leading max(1,
							// n) by max(1, nrhs) block is touched.
							b[i,j] = b_intptr[j,i];
						}
					}
				}

				// x is size-checked only now, after the native call has run and a, af and b have
				// been written back; an undersized x throws InvalidDimension here and is left
				// untouched.
				if (x.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (x.GetLength(0) < ldx_internal) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (x.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// An empty x with nrhs of 1 or less passes the checks above and is simply not
				// filled.
				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i=0; i<ldx_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Solutions come back transposed; example n = 3, nrhs = 2: x[2,1] is
							// read from buffer element [1,2], flat offset 5.
							x[i,j] = x_intptr[j,i];
						}
					}
				}
				// The caller's equed is replaced by the letter left in equed_byte, even when info
				// is nonzero.
				equed = MelraFen.getStringFromByteArray(equed_byte);


				// The first element of work as the native call left it; if anything throws before
				// this line, rgf keeps its initial 0.0.
				rgf = work[0];
			}
			catch(SelteRia ne)
			{
				// The code carried by the SelteRia replaces info. This also holds when it is
				// thrown during copy-back, after the native call has already set info.
				info = ne.ErrorNumber;
				string par_name = "f07ab";
				// The method then returns normally; arrays written back before the throw keep
				// their new values.
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Any other exception, such as a null argument, a library that cannot be loaded or
				// an interop failure, ends here with -9000 and is not rethrown.
				info = -9000;
				string par_name = "f07ab";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Complex counterpart of f07ab with the same flow: one-letter options, column-major copies
		/// of a, af and b, the native call, then copy-back of a, af, b and x. The real scaling
		/// vectors r and c and the bounds ferr and berr stay double and are handed over directly,
		/// as is ipiv. rgf comes from the first element of the double rwork array rather than from
		/// work.
		/// </summary>
		public static void f07ap(string fact,
		                         string trans,
		                         int n,
		                         int nrhs,
		                         Complex[,] a,
		                         Complex[,] af,
		                         int[] ipiv,
		                         ref string equed,
		                         double[] r,
		                         double[] c,
		                         Complex[,] b,
		                         Complex[,] x,
		                         out double rcond,
		                         double[] ferr,
		                         double[] berr,
		                         out double rgf,
		                         out int info)
		{
			// Initialize  return values.
			rcond = 0.0;
			// Assigned up front for the same reason as rcond: only info is set in the catch
			// blocks.
			rgf = 0.0;
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			double[] rwork;
			int call_mark = 1;
			byte[] fact_b = new byte[1];
			byte[] trans_b = new byte[1];
			byte[] equed_b = new byte[1];
			// As in f07ab, every leading dimension is max(1, n), so n = 0 still gives 1 by 1
			// buffers.
			int m_a = Math.Max(1, n);
			int ldaf_internal = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int ldx_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int fact_len_internal = 1;
			int trans_len_internal = 1;
			int equed_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// Example n = 3 gives 6 doubles. Math.Max keeps at least one element so rwork[0]
				// can be read at the end even for n = 0.
				rwork = new double[Math.Max(1, (2 * n))];
				// Same normalization as f07ab: first letter, upper-cased, or a single space for an
				// empty string.
				if (fact.Length == 0){fact = " ";}else{fact = fact.Substring(0, 1).ToUpper();}
				if (trans.Length == 0){trans = " ";}else{trans = trans.Substring(0, 1).ToUpper();}
				if (equed.Length == 0){equed = " ";}else{equed = equed.Substring(0, 1).ToUpper();}
				// The byte arrays are shared by both call branches.
				byte[] fact_byte = MelraFen.GetByteArrayFromString(fact, fact_len_internal, fact_b);
				byte[] trans_byte = MelraFen.GetByteArrayFromString(trans, trans_len_internal, trans_b);
				byte[] equed_byte = MelraFen.GetByteArrayFromString(equed, equed_len_internal, equed_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Checks are skipped only for an empty a with n of 1 or less; otherwise a
					// needs at least max(1, n) rows and columns.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Swapped dimensions give column-major order: with n = 3, a[2,1] lands at flat
				// offset 1*3 + 2 = 5.
				Complex[,] a_intptr = new Complex[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array af : af[m_a][ldaf]
				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// af must be max(1, n) square regardless of fact.
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				Complex[,] af_intptr = new Complex[(Math.Max(1, n)), ldaf_internal];

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// af's existing contents are transposed in, the same as a.
							af_intptr[j,i] = af[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 2, nrhs = 3: buffer [3, 2], six Complex values, with b[1,2] at
				// offset 2*2 + 1 = 5.
				Complex[,] b_intptr = new Complex[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				//Allocate array x : x[m_a][ldx]
				if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

				// x starts as a zero-filled buffer and is copied into the caller's array only
				// after the call.
				Complex[,] x_intptr = new Complex[(Math.Max(1, nrhs)), ldx_internal];
				// A negative n stops here with -8000, before the n check in the parameter block;
				// example n = -1 gives 2*n = -2.
				if (2*n < 0) throw new SelteRia("The expression 2*n evaluates to a negative value", -8000);

				// Complex work of 2n entries; unlike rwork it has no one-element minimum, so n = 0
				// gives an empty array.
				Complex[] work = new Complex[2*n];

				#endregion

				#region Check For Valid Parameters

				// Option letters are checked only after all buffers exist, so size errors are
				// reported first.
				if (!fact.Equals("F", StringComparison.Ordinal) && !fact.Equals("N", StringComparison.Ordinal) && !fact.Equals("E", StringComparison.Ordinal)) {
					string s = " : parameter  fact has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// Accepts N, T or C, the same set as f07ab.
				if (!trans.Equals("N", StringComparison.Ordinal) && !trans.Equals("T", StringComparison.Ordinal) && !trans.Equals("C", StringComparison.Ordinal)) {
					string s = " : parameter  trans has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// A negative nrhs gets here because buffers were sized with Math.Max(1, nrhs), and
				// is reported with -6000.
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// With fact F, equed must be N, R, C or B; other fact values send equed unchecked.
				if (fact.Equals("F", StringComparison.Ordinal) && !equed.Equals("N", StringComparison.Ordinal) && !equed.Equals("R", StringComparison.Ordinal) && !equed.Equals("C", StringComparison.Ordinal) && !equed.Equals("B", StringComparison.Ordinal)) {
					string s = " : parameter  equed has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Picks the entry point from the pointer size, as in f07ab.
				if (IntPtr.Size == 4)
				{
                    // Leading dimensions match the inner lengths of the swapped buffers.
                    F07APFT32(
                        ref sorder_b,
                        ref call_mark,
                        fact_byte, fact_len_internal,
                        trans_byte, trans_len_internal,
                        ref n,
                        ref nrhs,
                        a_intptr,
                        ref m_a,
                        af_intptr,
                        ref ldaf_internal,
                        ipiv,
                        equed_byte, equed_len_internal,
                        r,
                        c,
                        b_intptr,
                        ref ldb_internal,
                        x_intptr,
                        ref ldx_internal,
                        out rcond,
                        ferr,
                        berr,
                        work,
                        rwork,
                        out info);
				}
				else
				{
                    // The 64-bit entry point receives the three option lengths as trailing longs.
                    F07APFT64(
                        ref sorder_b,
                        ref call_mark,
                        fact_byte,
                        trans_byte,
                        ref n,
                        ref nrhs,
                        a_intptr,
                        ref m_a,
                        af_intptr,
                        ref ldaf_internal,
                        ipiv,
                        equed_byte,
                        r,
                        c,
                        b_intptr,
                        ref ldb_internal,
                        x_intptr,
                        ref ldx_internal,
                        out rcond,
                        ferr,
                        berr,
                        work,
                        rwork,
                        out info,
                        fact_len_internal,
                        trans_len_internal,
                        equed_len_internal);
				}

				// Nonzero info only produces a warning; copy-back still follows.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07ap";
					// -399 is matched on its own; it fails info > 0, so the text set here
					// survives.
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// With n = 2, info 1 or 2 selects the zero-diagonal text, info 3 the rcond
					// text, and any other positive value an empty reason.
					if (info > 0 && info <= n)
					{
						reason_for_erminus = String.Format("Element {0} of the diagonal is exactly zero." + "\n The factorization has been completed, but the factor U" + "\n is exactly singular, so the solution and error bounds could not be computed." + "\n rcond = 0.0 is returned.", info);
					}
					else if (info == (n + 1))
					{
						reason_for_erminus = String.Format("{0}{1}", "U is nonsingular, but rcond is less than" + "\n machine precision value as defined by the routine x02aj , meaning that the matrix is singular to working precision." + "\n Nevertheless, the solution and error bounds are computed because there" + "\n are a number of situations where the computed solution can be more accurate" + "\n than the value of rcond would suggest.", "");
					}

					// The warning text ends with the raw info value.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Copy-back re-applies the same size rules used before the call.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Only the leading max(1, n) square of a is overwritten.
							a[i,j] = a_intptr[j,i];
						}
					}
				}

				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// af receives the buffer's contents after the call regardless of fact.
							af[i,j] = af_intptr[j,i];
						}
					}
				}

				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b is written back as well, not only x.
							b[i,j] = b_intptr[j,i];
						}
					}
				}

				// x is checked only after the call, so an undersized x throws after a, af and b
				// have already been written back.
				if (x.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (x.GetLength(0) < ldx_internal) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (x.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i=0; i<ldx_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Reverses the swapped layout for each solution column.
							x[i,j] = x_intptr[j,i];
						}
					}
				}
				// equed is refreshed from its byte buffer even when info is nonzero.
				equed = MelraFen.getStringFromByteArray(equed_byte);


				// Reads the first rwork element, which the Math.Max allocation guarantees exists.
				rgf = rwork[0];
			}
			catch(SelteRia ne)
			{
				// The SelteRia code overwrites any info the native call had already returned.
				info = ne.ErrorNumber;
				string par_name = "f07ap";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions become -9000 and are not rethrown.
				info = -9000;
				string par_name = "f07ap";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Factorizes a complex m by n matrix held in a, returning the result in a and pivot
		/// indices in the caller's ipiv. a is copied to a column-major buffer, passed with leading
		/// dimension max(1, m), and copied back even when info is positive. ipiv is neither
		/// size-checked nor copied; the native call receives the caller's array itself.
		/// </summary>
		public static void f07ar(int m,
		                         int n,
		                         Complex[,] a,
		                         int[] ipiv,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			// a is m by n here, so the leading dimension follows m, not n; example m = 4, n = 2
			// gives 4.
			int m_a = Math.Max(1, m);
			int sorder_b = MelraFen.getIntValFromBool (sorder);


			// No options to normalize, so the try begins directly with the array handling.
			try
			{

				#region Initialize Varoables

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Rows are checked against max(1, m) and columns against max(1, n); example m
					// = 3, n = 5 needs a declared at least [3, 5].
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example m = 3, n = 5: buffer [5, 3], with a[2,4] at flat offset 4*3 + 2 = 14.
				Complex[,] a_intptr = new Complex[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy over the leading max(1, m) by max(1, n) block.
							a_intptr[j,i] = a[i,j];
						}
					}
				}
				#endregion

				#region Check For Valid Parameters

				// No array here is sized by a raw m or n, so a negative m or n passes the
				// allocations and is reported here with -6000.
				if (m < 0) {
					string s = " : parameter  m has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				if (IntPtr.Size == 4)
				{
					// The same argument list serves both branches because neither declaration has
					// a character length.
					F07ARFT32(ref sorder_b, ref call_mark, ref m, ref n, a_intptr , ref m_a, ipiv, out info );
				}
				else
				{
					F07ARFT64(ref sorder_b, ref call_mark, ref m, ref n, a_intptr , ref m_a, ipiv, out info );
				}

				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07ar";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// Any positive info selects the zero-diagonal text, with no upper bound; the
					// factor is still copied back into a below.
					if (info > 0)
					{
						reason_for_erminus = String.Format("Element {0} of the diagonal is exactly zero." + "\n The factorization has been completed, but the factor U" + "\n is exactly singular, and division by zero will occur if it is used to solve" + "\n a system of equations.", info);
					}

					// Only a warning is printed; the method goes on to copy a back.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Same size rules as before the call.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// The factored buffer returns to a in [row, column] order, ready to be
							// passed with ipiv to f07as.
							a[i,j] = a_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info, including one already set by the native call.
				info = ne.ErrorNumber;
				string par_name = "f07ar";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Any other exception ends as -9000.
				info = -9000;
				string par_name = "f07ar";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Solves with a matrix already in the shape f07ar returns, together with its ipiv. a is
		/// copied in but not back, b is copied in and out, and ipiv is handed over as it is. trans
		/// is cut to one letter and must be N, T or C.
		/// </summary>
		public static void f07as(string trans,
		                         int n,
		                         int nrhs,
		                         Complex[,] a,
		                         int[] ipiv,
		                         Complex[,] b,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			byte[] trans_b = new byte[1];
			// a is square here, so its leading dimension is max(1, n).
			int m_a = Math.Max(1, n);
			// b has one row per unknown, so its leading dimension also follows n.
			int ldb_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int trans_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// Same one-letter normalization as the other wrappers; an empty trans becomes a
				// space and is rejected below with -6000.
				if (trans.Length == 0){trans = " ";}else{trans = trans.Substring(0, 1).ToUpper();}
				byte[] trans_byte = MelraFen.GetByteArrayFromString(trans, trans_len_internal, trans_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// The buffer goes to a parameter declared [In] and is never copied back, so the
				// caller's a keeps its contents for further solves.
				Complex[,] a_intptr = new Complex[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy of the leading max(1, n) square.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// b needs max(1, n) rows and max(1, nrhs) columns.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 3, nrhs = 1: three Complex values in one contiguous column.
				Complex[,] b_intptr = new Complex[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				#endregion

				#region Check For Valid Parameters

				// Option and count checks come after all buffers are built, so size errors take
				// precedence.
				if (!trans.Equals("N", StringComparison.Ordinal) && !trans.Equals("T", StringComparison.Ordinal) && !trans.Equals("C", StringComparison.Ordinal)) {
					string s = " : parameter  trans has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// With no n-sized allocation in this method, a negative n reaches this check and
				// gives -6000.
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// A negative nrhs is reported here with -6000.
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				if (IntPtr.Size == 4)
				{
					// ipiv is passed as the caller's array without any check of its length or
					// contents.
					F07ASFT32(
					          ref sorder_b,
					          ref call_mark,
					          trans_byte, trans_len_internal,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          ipiv,
					          b_intptr,
					          ref ldb_internal,
					          out info);
				}
				else
				{
					// Same call with trans's length moved to the end as a long.
					F07ASFT64(
					          ref sorder_b,
					          ref call_mark,
					          trans_byte,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          ipiv,
					          b_intptr,
					          ref ldb_internal,
					          out info,
					          trans_len_internal);
				}

				// A nonzero info produces only a warning; b is still copied back below.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07as";
					// Only -399 has its own text here; any other nonzero value prints with an
					// empty reason.
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}

					// The warning carries the raw info value.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Size rules for b are applied again before copy-back.
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b receives the buffer contents after the call, whatever info was.
							b[i,j] = b_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07as";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000 without rethrow.
				info = -9000;
				string par_name = "f07as";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Wraps the real positive-definite system routine. fact, uplo and equed are cut to one
		/// letter; a, af and b travel as column-major copies and come back together with x. The
		/// single scaling array s, ferr and berr are passed directly. Unlike f07ab there is no
		/// pivot array and no rgf output, and equed is limited to N or Y when fact is F.
		/// </summary>
		public static void f07fb(string fact,
		                         string uplo,
		                         int n,
		                         int nrhs,
		                         double[,] a,
		                         double[,] af,
		                         ref string equed,
		                         double[] s,
		                         double[,] b,
		                         double[,] x,
		                         out double rcond,
		                         double[] ferr,
		                         double[] berr,
		                         out int info)
		{
			// Initialize  return values.
			rcond = 0.0;
			// Set before the try because the catch blocks assign only info.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			double[] work;
			int call_mark = 1;
			// Allocated later with n entries.
			int[] iwork;
			byte[] fact_b = new byte[1];
			byte[] uplo_b = new byte[1];
			byte[] equed_b = new byte[1];
			// All four leading dimensions are max(1, n), so n = 0 still yields 1 by 1 buffers.
			int m_a = Math.Max(1, n);
			int ldaf_internal = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int ldx_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int fact_len_internal = 1;
			int uplo_len_internal = 1;
			int equed_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// First letter only, upper-cased; an empty fact becomes a space and fails the
				// check below.
				if (fact.Length == 0){fact = " ";}else{fact = fact.Substring(0, 1).ToUpper();}
				// "Upper" and "lower" become U and L after this step.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				// The caller's equed is replaced here by its normalized letter and again after the
				// call.
				if (equed.Length == 0){equed = " ";}else{equed = equed.Substring(0, 1).ToUpper();}
				byte[] fact_byte = MelraFen.GetByteArrayFromString(fact, fact_len_internal, fact_b);
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);
				// The three byte arrays are shared by both call branches.
				byte[] equed_byte = MelraFen.GetByteArrayFromString(equed, equed_len_internal, equed_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 2: buffer [2, 2], with a[0,1] at flat offset 2 and a[1,0] at offset
				// 1.
				double[,] a_intptr = new double[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Only the leading max(1, n) square of a is read.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array af : af[m_a][ldaf]
				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// af must be max(1, n) square regardless of fact.
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				double[,] af_intptr = new double[(Math.Max(1, n)), ldaf_internal];

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Whatever af holds is sent in column-major order.
							af_intptr[j,i] = af[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// Skipped only for an empty b with nrhs of 1 or less.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 4, nrhs = 2: eight doubles, with b[3,1] at offset 1*4 + 3 = 7.
				double[,] b_intptr = new double[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				//Allocate array x : x[m_a][ldx]
				if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

				// x is output only here: zero-filled before the call and size-checked only
				// afterwards.
				double[,] x_intptr = new double[(Math.Max(1, nrhs)), ldx_internal];
				// A negative n stops here with -8000; example n = -2 gives 3*n = -6. For n = 0
				// both work and iwork are empty.
				if (3*n < 0) throw new SelteRia("The expression 3*n evaluates to a negative value", -8000);

				// Three doubles per unknown; example n = 5 gives 15.
				work = new double[3*n];
				if (n < 0) throw new SelteRia("The expression n evaluates to a negative value", -8000);

				// One int per unknown.
				iwork = new int[n];

				#endregion

				#region Check For Valid Parameters

				// F, N or E, checked only after every buffer has been built.
				if (!fact.Equals("F", StringComparison.Ordinal) && !fact.Equals("N", StringComparison.Ordinal) && !fact.Equals("E", StringComparison.Ordinal)) {
					string message = " : parameter  fact has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// Only U or L passes.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string message = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				if (n < 0) {
					string message = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// A negative nrhs reaches this point because buffers used Math.Max(1, nrhs); it
				// gives -6000.
				if (nrhs < 0) {
					string message = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// With fact F the only accepted letters are N and Y; other fact values send equed
				// unchecked.
				if (fact.Equals("F", StringComparison.Ordinal) && !equed.Equals("N", StringComparison.Ordinal) && !equed.Equals("Y", StringComparison.Ordinal)) {
					string message = " : parameter  equed has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}

				#endregion Check For Valid Parameters
				// Chooses the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// Leading dimensions equal the inner lengths of their buffers.
					F07FBFT32(
					          ref sorder_b,
					          ref call_mark,
					          fact_byte, fact_len_internal,
					          uplo_byte, uplo_len_internal,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          af_intptr,
					          ref ldaf_internal,
					          equed_byte, equed_len_internal,
					          s,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          out rcond,
					          ferr,
					          berr,
					          work,
					          iwork,
					          out info);
				}
				else
				{
					// Same arguments, with the three lengths as trailing longs in the order fact,
					// uplo, equed.
					F07FBFT64(
					          ref sorder_b,
					          ref call_mark,
					          fact_byte,
					          uplo_byte,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          af_intptr,
					          ref ldaf_internal,
					          equed_byte,
					          s,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          out rcond,
					          ferr,
					          berr,
					          work,
					          iwork,
					          out info,
					          fact_len_internal,
					          uplo_len_internal,
					          equed_len_internal);
				}

				// A nonzero info only triggers a warning; copy-back still follows.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07fb";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// With n = 3, info 1 to 3 selects the leading-minor text and info 4 the rcond
					// text; other values keep an empty reason or the licence text.
					if (info > 0 && info <= n)
					{
						reason_for_erminus = String.Format("The leading minor of order {0} of A is not positive" + "\n definite, so the factorization could not be completed, and the solution has" + "\n not been computed. rcond = 0.0 is returned.", info);
					}
					else if (info == (n + 1))
					{
						// Reached only for info exactly n + 1.
						reason_for_erminus = String.Format("{0}{1}", "U (or L) is nonsingular, but rcond is less than" + "\n machine precision value as defined by the routine x02aj , meaning that the matrix is singular to working precision." + "\n Nevertheless, the solution and error bounds are computed because there" + "\n are a number of situations where the computed solution can be more accurate" + "\n than the value of rcond would suggest.", "");
					}

					// The warning ends with the raw info value.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Same size rules as before the call.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// a is written back even when the native call reported a leading-minor
							// failure.
							a[i,j] = a_intptr[j,i];
						}
					}
				}

				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// af returns whatever the buffer holds after the call.
							af[i,j] = af_intptr[j,i];
						}
					}
				}

				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b is written back as well as x.
							b[i,j] = b_intptr[j,i];
						}
					}
				}

				// x's size is checked only now, after a, af and b have already been written back.
				if (x.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (x.GetLength(0) < ldx_internal) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (x.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i=0; i<ldx_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Each solution column is transposed back into x.
							x[i,j] = x_intptr[j,i];
						}
					}
				}
				// equed is refreshed from its byte buffer whatever info was.
				equed = MelraFen.getStringFromByteArray(equed_byte);


			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info, including a value the native call had set.
				info = ne.ErrorNumber;
				string par_name = "f07fb";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000 and are not rethrown.
				info = -9000;
				string par_name = "f07fb";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Complex counterpart of f07fb with the same flow and the same N or Y rule for equed under
		/// fact F. s, ferr and berr stay double; work is Complex with 2n entries and rwork double
		/// with n entries, and neither is returned to the caller.
		/// </summary>
		public static void f07fp(string fact,
		                         string uplo,
		                         int n,
		                         int nrhs,
		                         Complex[,] a,
		                         Complex[,] af,
		                         ref string equed,
		                         double[] s,
		                         Complex[,] b,
		                         Complex[,] x,
		                         out double rcond,
		                         double[] ferr,
		                         double[] berr,
		                         out int info)
		{
			// Initialize  return values.
			rcond = 0.0;
			// Set up front because only info is assigned in the catch blocks.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			double[] rwork;
			int call_mark = 1;
			byte[] fact_b = new byte[1];
			byte[] uplo_b = new byte[1];
			byte[] equed_b = new byte[1];
			// All leading dimensions are max(1, n).
			int m_a = Math.Max(1, n);
			int ldaf_internal = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int ldx_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int fact_len_internal = 1;
			int uplo_len_internal = 1;
			int equed_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// Same one-letter normalization as the other wrappers.
				if (fact.Length == 0){fact = " ";}else{fact = fact.Substring(0, 1).ToUpper();}
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				// The caller's equed string is replaced here and again after the call.
				if (equed.Length == 0){equed = " ";}else{equed = equed.Substring(0, 1).ToUpper();}
				byte[] fact_byte = MelraFen.GetByteArrayFromString(fact, fact_len_internal, fact_b);
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);
				byte[] equed_byte = MelraFen.GetByteArrayFromString(equed, equed_len_internal, equed_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Swapped dimensions: with n = 3, a[1,2] lands at flat offset 2*3 + 1 = 7.
				Complex[,] a_intptr = new Complex[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array af : af[m_a][ldaf]
				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// af must be max(1, n) square whatever fact is.
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				Complex[,] af_intptr = new Complex[(Math.Max(1, n)), ldaf_internal];

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// af's contents are sent in column-major order.
							af_intptr[j,i] = af[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// b needs max(1, n) rows and max(1, nrhs) columns.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				Complex[,] b_intptr = new Complex[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Transposing copy of the leading block of b.
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				//Allocate array x : x[m_a][ldx]
				if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

				// x is zero-filled here and size-checked only after the call.
				Complex[,] x_intptr = new Complex[(Math.Max(1, nrhs)), ldx_internal];
				// A negative n stops here with -8000, before the n check in the parameter block.
				if (2*n < 0) throw new SelteRia("The expression 2*n evaluates to a negative value", -8000);

				// Example n = 4 gives 8 Complex values; n = 0 gives an empty array.
				Complex[] work = new Complex[2*n];
				if (n < 0) throw new SelteRia("The expression n evaluates to a negative value", -8000);

				// One double per unknown, with no minimum, so n = 0 gives an empty array.
				rwork = new double[n];

				#endregion

				#region Check For Valid Parameters

				// F, N or E; checked only after all buffers are built.
				if (!fact.Equals("F", StringComparison.Ordinal) && !fact.Equals("N", StringComparison.Ordinal) && !fact.Equals("E", StringComparison.Ordinal)) {
					string message = " : parameter  fact has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// Only U or L passes.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string message = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				if (n < 0) {
					string message = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// A negative nrhs is reported here with -6000.
				if (nrhs < 0) {
					string message = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}
				// With fact F, equed must be N or Y.
				if (fact.Equals("F", StringComparison.Ordinal) && !equed.Equals("N", StringComparison.Ordinal) && !equed.Equals("Y", StringComparison.Ordinal)) {
					string message = " : parameter  equed has invalid value";
					throw new SelteRia("Invalid Parameters  " + message, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// Leading dimensions match the inner lengths of the buffers.
					F07FPFT32(
					          ref sorder_b,
					          ref call_mark,
					          fact_byte, fact_len_internal,
					          uplo_byte, uplo_len_internal,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          af_intptr,
					          ref ldaf_internal,
					          equed_byte, equed_len_internal,
					          s,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          out rcond,
					          ferr,
					          berr,
					          work,
					          rwork,
					          out info);
				}
				else
				{
					// The three option lengths trail as longs.
					F07FPFT64(
					          ref sorder_b,
					          ref call_mark,
					          fact_byte,
					          uplo_byte,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          af_intptr,
					          ref ldaf_internal,
					          equed_byte,
					          s,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          out rcond,
					          ferr,
					          berr,
					          work,
					          rwork,
					          out info,
					          fact_len_internal,
					          uplo_len_internal,
					          equed_len_internal);
				}

				// A nonzero info produces only a warning; the outputs are still copied back.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07fp";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// With n = 2, info 1 or 2 selects the leading-minor text and info 3 the rcond
					// text.
					if (info > 0 && info <= n)
					{
						reason_for_erminus = String.Format("The leading minor of order {0} of A is not positive" + "\n definite, so the factorization could not be completed, and the solution has" + "\n not been computed. rcond = 0.0 is returned.", info);
					}
					else if (info == (n + 1))
					{
						// Reached only for info exactly n + 1.
						reason_for_erminus = String.Format("{0}{1}", "U (or L) is nonsingular, but rcond is less than" + "\n machine precision value as defined by the routine x02aj , meaning that the matrix is singular to working precision." + "\n Nevertheless, the solution and error bounds are computed because there" + "\n are a number of situations where the computed solution can be more accurate" + "\n than the value of rcond would suggest.", "");
					}

					// The warning carries the raw info value.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Copy-back repeats the size rules used before the call.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// a is written back whatever info was.
							a[i,j] = a_intptr[j,i];
						}
					}
				}

				if (af.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (af.GetLength(0) < ldaf_internal) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (af.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldaf_internal < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array af : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (af.GetLength(0) > 0 && af.GetLength(1) > 0)
				{
					for (int i=0; i<ldaf_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// af receives the buffer's contents after the call.
							af[i,j] = af_intptr[j,i];
						}
					}
				}

				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b is written back as well as x.
							b[i,j] = b_intptr[j,i];
						}
					}
				}

				// An undersized x is caught only here, after a, af and b have been written back.
				if (x.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (x.GetLength(0) < ldx_internal) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (x.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i=0; i<ldx_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Transposes the solutions back into x.
							x[i,j] = x_intptr[j,i];
						}
					}
				}
				// equed is refreshed from its byte buffer.
				equed = MelraFen.getStringFromByteArray(equed_byte);


			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07fp";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions become -9000 without rethrow.
				info = -9000;
				string par_name = "f07fp";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Factorizes a real band matrix stored in ab, with kd + 1 rows and max(1, n) columns, and
		/// writes the result back into ab. uplo is cut to one letter and must be U or L; a positive
		/// info gives a warning, but ab is still copied back.
		/// </summary>
		public static void f07hd(string uplo,
		                         int n,
		                         int kd,
		                         double[,] ab,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			byte[] uplo_b = new byte[1];
			// No Math.Max here: kd = 2 gives 3 rows, kd = -1 gives 0 and kd = -2 gives -1, which
			// the size checks below react to.
			int ldab_internal = kd + 1;
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			// uplo travels as a single character.
			int uplo_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// First letter only, upper-cased; an empty uplo becomes a space and fails the
				// check below.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array ab : ab[ldab][Math.Max(1, n)]
				if (ab.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Example n = 5, kd = 2: ab must be declared at least [3, 5].
					if (ab.GetLength(0) < ldab_internal) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ab.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					// Unlike the negative checks on square arrays, this one can fire: kd = -2
					// makes ldab_internal -1, so a non-empty ab, or n > 1, throws InvalidDimension
					// here before the kd check in the parameter block.
					if (ldab_internal < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 4, kd = 1: buffer [4, 2], with ab[1,3] at flat offset 3*2 + 1 = 7.
				// kd = -1 gives rows of length zero.
				double[,] ab_intptr = new double[(Math.Max(1, n)), ldab_internal];

				if (ab.GetLength(0) > 0 && ab.GetLength(1) > 0)
				{
					for (int i=0; i<ldab_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy of kd + 1 rows by max(1, n) columns; any extra rows
							// of ab are ignored.
							ab_intptr[j,i] = ab[i,j];
						}
					}
				}
				#endregion

				#region Check For Valid Parameters

				// Option and count checks come after the buffer is built.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string s = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// No allocation here depends on a raw n, so a negative n is reported with -6000.
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// kd = -1 passes the size checks with a zero-row buffer and is reported here with
				// -6000.
				if (kd < 0) {
					string s = " : parameter  kd has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// ldab_internal, kd + 1, is passed as the leading dimension of the band
					// buffer.
					F07HDFT32(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte, uplo_len_internal,
					          ref n,
					          ref kd,
					          ab_intptr,
					          ref ldab_internal,
					          out info);
				}
				else
				{
					// Same call with uplo's length as a trailing long.
					F07HDFT64(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte,
					          ref n,
					          ref kd,
					          ab_intptr,
					          ref ldab_internal,
					          out info,
					          uplo_len_internal);
				}

				// A nonzero info only prints a warning.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07hd";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// Any positive info selects the leading-minor text, with no upper bound.
					if (info > 0)
					{
						reason_for_erminus = String.Format("The leading minor of order {0} is not positive definite and" + "\n the factorization could not be completed. Hence A itself is not positive" + "\n definite. This may indicate an error in forming the matrix A. There is no" + "\n method specifically designed to factorize a symmetric band matrix which is" + "\n not positive definite; the matrix must be treated either as a nonsymmetric" + "\n band matrix, by calling the method rtnrefs1 or as a full symmetric matrix, by" + "\n calling the method rtnrefs2.",
						                                   info);
					}

					// The method continues to copy ab back after the warning.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Size rules are applied again before copy-back.
				if (ab.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (ab.GetLength(0) < ldab_internal) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ab.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldab_internal < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (ab.GetLength(0) > 0 && ab.GetLength(1) > 0)
				{
					for (int i=0; i<ldab_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// ab is overwritten with the buffer's contents even when info is
							// positive.
							ab[i,j] = ab_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07hd";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000.
				info = -9000;
				string par_name = "f07hd";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Solves with a band matrix in the shape f07hd leaves it: ab is copied in but not back,
		/// and b is copied in and out. Rows of ab must number kd + 1 and columns max(1, n); b needs
		/// max(1, n) rows and max(1, nrhs) columns.
		/// </summary>
		public static void f07he(string uplo,
		                         int n,
		                         int kd,
		                         int nrhs,
		                         double[,] ab,
		                         double[,] b,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			byte[] uplo_b = new byte[1];
			// Same kd + 1 rule as f07hd, so an ab sized for that call fits here.
			int ldab_internal = kd + 1;
			// b has one row per unknown, so its leading dimension is max(1, n).
			int ldb_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int uplo_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// First letter only; an empty uplo becomes a space and is rejected with -6000.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array ab : ab[ldab][Math.Max(1, n)]
				if (ab.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty ab with n of 1 or less; kd = -2 makes the
					// negative-row check fire, as in f07hd.
					if (ab.GetLength(0) < ldab_internal) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ab.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldab_internal < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array ab : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// ab goes to a parameter declared [In] and this buffer is not copied back, so the
				// caller's ab stays as it was.
				double[,] ab_intptr = new double[(Math.Max(1, n)), ldab_internal];

				if (ab.GetLength(0) > 0 && ab.GetLength(1) > 0)
				{
					for (int i=0; i<ldab_internal; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Copies kd + 1 rows by max(1, n) columns.
							ab_intptr[j,i] = ab[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// Skipped only for an empty b with nrhs of 1 or less.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 3, nrhs = 2: six doubles, with b[2,1] at offset 5.
				double[,] b_intptr = new double[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Transposing copy of the leading block of b.
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				#endregion

				#region Check For Valid Parameters

				// Options and counts are checked only after both buffers exist.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string s = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// kd = -1 passes the size checks and is reported here with -6000.
				if (kd < 0) {
					string s = " : parameter  kd has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// A negative nrhs is reported here with -6000.
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// ldab_internal and ldb_internal are the inner lengths of the two buffers.
					F07HEFT32(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte, uplo_len_internal,
					          ref n,
					          ref kd,
					          ref nrhs,
					          ab_intptr,
					          ref ldab_internal,
					          b_intptr,
					          ref ldb_internal,
					          out info);
				}
				else
				{
					// Same call with uplo's length as a trailing long.
					F07HEFT64(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte,
					          ref n,
					          ref kd,
					          ref nrhs,
					          ab_intptr,
					          ref ldab_internal,
					          b_intptr,
					          ref ldb_internal,
					          out info,
					          uplo_len_internal);
				}

				// A nonzero info only prints a warning; b is still copied back.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07he";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}

					// Only -399 has its own text here; other values print with an empty reason.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Size rules for b are applied again before copy-back.
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b receives the buffer contents after the call, whatever info was.
							b[i,j] = b_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07he";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000.
				info = -9000;
				string par_name = "f07he";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Solves a triangular system: a is copied in only, and b is copied in and out. uplo, trans
		/// and diag are each cut to one letter; a positive info gives a warning, and b is still
		/// copied back.
		/// </summary>
		public static void f07te(string uplo,
		                         string trans,
		                         string diag,
		                         int n,
		                         int nrhs,
		                         double[,] a,
		                         double[,] b,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			byte[] uplo_b = new byte[1];
			byte[] trans_b = new byte[1];
			byte[] diag_b = new byte[1];
			// a is square, so its leading dimension is max(1, n).
			int m_a = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int uplo_len_internal = 1;
			int trans_len_internal = 1;
			int diag_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// Each option keeps only its first letter, upper-cased; an empty string becomes a
				// space and fails its check.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				if (trans.Length == 0){trans = " ";}else{trans = trans.Substring(0, 1).ToUpper();}
				if (diag.Length == 0){diag = " ";}else{diag = diag.Substring(0, 1).ToUpper();}
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);
				byte[] trans_byte = MelraFen.GetByteArrayFromString(trans, trans_len_internal, trans_b);
				// The three byte arrays are shared by both call branches.
				byte[] diag_byte = MelraFen.GetByteArrayFromString(diag, diag_len_internal, diag_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 3: a[0,2] lands at flat offset 2*3 + 0 = 6.
				double[,] a_intptr = new double[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Only the leading max(1, n) square is copied; a is never copied back.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// b needs max(1, n) rows and max(1, nrhs) columns.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// One contiguous run of max(1, n) values per right-hand side.
				double[,] b_intptr = new double[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Transposing copy of the leading block of b.
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				#endregion

				#region Check For Valid Parameters

				// U or L only, checked after both buffers are built.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string s = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// N, T or C.
				if (!trans.Equals("N", StringComparison.Ordinal) && !trans.Equals("T", StringComparison.Ordinal) && !trans.Equals("C", StringComparison.Ordinal)) {
					string s = " : parameter  trans has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// N or U only.
				if (!diag.Equals("N", StringComparison.Ordinal) && !diag.Equals("U", StringComparison.Ordinal)) {
					string s = " : parameter  diag has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// No allocation here uses a raw n, so a negative n gives -6000.
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// m_a and ldb_internal are the inner lengths of the two buffers.
					F07TEFT32(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte, uplo_len_internal,
					          trans_byte, trans_len_internal,
					          diag_byte, diag_len_internal,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          b_intptr,
					          ref ldb_internal,
					          out info);
				}
				else
				{
					// The three lengths trail as longs in the order uplo, trans, diag.
					F07TEFT64(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte,
					          trans_byte,
					          diag_byte,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          b_intptr,
					          ref ldb_internal,
					          out info,
					          uplo_len_internal,
					          trans_len_internal,
					          diag_len_internal);
				}

				// A nonzero info only prints a warning.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07te";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// Any positive info selects the zero-diagonal text.
					if (info > 0)
					{
						reason_for_erminus = String.Format("Element {0} of the diagonal is exactly zero." + "\n A is singular and the solution has not been computed.", info);
					}

					// The warning carries the raw info value; copy-back follows.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Size rules for b are applied again before copy-back.
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// b is written back even when info is positive.
							b[i,j] = b_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07te";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000.
				info = -9000;
				string par_name = "f07te";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Computes error bounds for a triangular system from a, b and a supplied solution x, all
		/// copied in as column-major buffers and none copied back. ferr and berr are passed to the
		/// native call directly and hold its results, so they are the only outputs apart from info.
		/// </summary>
		public static void f07th(string uplo,
		                         string trans,
		                         string diag,
		                         int n,
		                         int nrhs,
		                         double[,] a,
		                         double[,] b,
		                         double[,] x,
		                         double[] ferr,
		                         double[] berr,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			double[] work;
			int call_mark = 1;
			// Allocated later with n entries.
			int[] iwork;
			byte[] uplo_b = new byte[1];
			byte[] trans_b = new byte[1];
			byte[] diag_b = new byte[1];
			// a, b and x all have max(1, n) rows, so one value serves as every leading dimension.
			int m_a = Math.Max(1, n);
			int ldb_internal = Math.Max(1, n);
			int ldx_internal = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int uplo_len_internal = 1;
			int trans_len_internal = 1;
			int diag_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// Same one-letter normalization for uplo, trans and diag.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				if (trans.Length == 0){trans = " ";}else{trans = trans.Substring(0, 1).ToUpper();}
				if (diag.Length == 0){diag = " ";}else{diag = diag.Substring(0, 1).ToUpper();}
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);
				byte[] trans_byte = MelraFen.GetByteArrayFromString(trans, trans_len_internal, trans_b);
				byte[] diag_byte = MelraFen.GetByteArrayFromString(diag, diag_len_internal, diag_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// a uses the swapped layout; it goes to an [In] parameter and is never copied
				// back.
				double[,] a_intptr = new double[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy of the leading max(1, n) square.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				//Allocate array b : b[ldb][Math.Max(1, nrhs)]
				if (b.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// b needs max(1, n) rows and max(1, nrhs) columns.
					if (b.GetLength(0) < ldb_internal) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (b.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldb_internal < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// b is only read here, so its buffer is never returned.
				double[,] b_intptr = new double[(Math.Max(1, nrhs)), ldb_internal];

				if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
				{
					for (int i=0; i<ldb_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							b_intptr[j,i] = b[i,j];
						}
					}
				}

				//Allocate array x : x[m_a][ldx]
				if (x.Length != 0 || (Math.Max(1, nrhs)) != 1)
				{
					// x is an input here, so it is size-checked and copied in before the call,
					// unlike f07ab where x is checked only afterwards.
					if (x.GetLength(0) < ldx_internal) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (x.GetLength(1) < Math.Max(1,nrhs)) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (ldx_internal < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, nrhs) < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 2, nrhs = 2: four doubles, with x[1,1] at offset 1*2 + 1 = 3.
				double[,] x_intptr = new double[(Math.Max(1, nrhs)), ldx_internal];

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i=0; i<ldx_internal; i++)
					{
						for (int j=0; j<Math.Max(1,nrhs); j++)
						{
							// Transposing copy of the caller's solution.
							x_intptr[j,i] = x[i,j];
						}
					}
				}
				// A negative n stops here with -8000; n = 0 gives empty work and iwork.
				if (3*n < 0) throw new SelteRia("The expression 3*n evaluates to a negative value", -8000);

				// Three doubles per unknown; example n = 4 gives 12.
				work = new double[3*n];
				if (n < 0) throw new SelteRia("The expression n evaluates to a negative value", -8000);

				// One int per unknown.
				iwork = new int[n];

				#endregion

				#region Check For Valid Parameters

				// Option checks come after all buffers are built.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string s = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (!trans.Equals("N", StringComparison.Ordinal) && !trans.Equals("T", StringComparison.Ordinal) && !trans.Equals("C", StringComparison.Ordinal)) {
					string s = " : parameter  trans has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// N or U only.
				if (!diag.Equals("N", StringComparison.Ordinal) && !diag.Equals("U", StringComparison.Ordinal)) {
					string s = " : parameter  diag has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// A negative nrhs is reported here with -6000.
				if (nrhs < 0) {
					string s = " : parameter  nrhs has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// ferr and berr are passed without an intermediate buffer or size check.
					F07THFT32(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte, uplo_len_internal,
					          trans_byte, trans_len_internal,
					          diag_byte, diag_len_internal,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          ferr,
					          berr,
					          work,
					          iwork,
					          out info);
				}
				else
				{
					// The three lengths trail as longs.
					F07THFT64(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte,
					          trans_byte,
					          diag_byte,
					          ref n,
					          ref nrhs,
					          a_intptr,
					          ref m_a,
					          b_intptr,
					          ref ldb_internal,
					          x_intptr,
					          ref ldx_internal,
					          ferr,
					          berr,
					          work,
					          iwork,
					          out info,
					          uplo_len_internal,
					          trans_len_internal,
					          diag_len_internal);
				}

				// A nonzero info only prints a warning.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07th";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}

					// Nothing is copied back after this: a, b and x are inputs, and ferr and berr
					// were handed to the native call directly.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07th";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000.
				info = -9000;
				string par_name = "f07th";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

		/// <summary>
		/// Inverts a triangular matrix in place: a is copied into a column-major buffer, passed to
		/// the native call and copied back into the caller's a. uplo and diag are cut to one letter
		/// and checked; a positive info gives a warning, and a is still overwritten from the
		/// buffer.
		/// </summary>
		public static void f07tj(string uplo,
		                         string diag,
		                         int n,
		                         double[,] a,
		                         out int info)
		{
			// Initialize  return values.
			info = 0;

			// Initialize sorder to column major matrix order
			bool sorder = true;

			// Local Variables
			int call_mark = 1;
			byte[] uplo_b = new byte[1];
			byte[] diag_b = new byte[1];
			// a is square, so its leading dimension is max(1, n).
			int m_a = Math.Max(1, n);
			int sorder_b = MelraFen.getIntValFromBool (sorder);

			int uplo_len_internal = 1;
			int diag_len_internal = 1;

			try
			{

				#region Initialize Varoables

				// First letter only, upper-cased; an empty uplo becomes a space and fails its
				// check.
				if (uplo.Length == 0){uplo = " ";}else{uplo = uplo.Substring(0, 1).ToUpper();}
				// diag is normalized the same way and must end as N or U.
				if (diag.Length == 0){diag = " ";}else{diag = diag.Substring(0, 1).ToUpper();}
				byte[] uplo_byte = MelraFen.GetByteArrayFromString(uplo, uplo_len_internal, uplo_b);
				byte[] diag_byte = MelraFen.GetByteArrayFromString(diag, diag_len_internal, diag_b);

				#endregion

				#region Allocate Memory For Arrays

				//Allocate array a : a[m_a][lda]
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					// Skipped only for an empty a with n of 1 or less.
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				// Example n = 3: a[2,0] lands at flat offset 0*3 + 2 = 2.
				double[,] a_intptr = new double[(Math.Max(1, n)), m_a];

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// Transposing copy of the leading max(1, n) square.
							a_intptr[j,i] = a[i,j];
						}
					}
				}

				#endregion

				#region Check For Valid Parameters

				// U or L, checked after the buffer is built.
				if (!uplo.Equals("U", StringComparison.Ordinal) && !uplo.Equals("L", StringComparison.Ordinal)) {
					string s = " : parameter  uplo has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// N or U.
				if (!diag.Equals("N", StringComparison.Ordinal) && !diag.Equals("U", StringComparison.Ordinal)) {
					string s = " : parameter  diag has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}
				// No allocation here uses a raw n, so a negative n gives -6000.
				if (n < 0) {
					string s = " : parameter  n has invalid value";
					throw new SelteRia("Invalid Parameters  " + s, -6000);
				}

				#endregion Check For Valid Parameters
				// Selects the entry point from the pointer size.
				if (IntPtr.Size == 4)
				{
					// m_a is the inner length of the buffer and serves as the leading dimension.
					F07TJFT32(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte, uplo_len_internal,
					          diag_byte, diag_len_internal,
					          ref n,
					          a_intptr,
					          ref m_a,
					          out info);
				}
				else
				{
					// Same call with the uplo and diag lengths as trailing longs.
					F07TJFT64(
					          ref sorder_b,
					          ref call_mark,
					          uplo_byte,
					          diag_byte,
					          ref n,
					          a_intptr,
					          ref m_a,
					          out info,
					          uplo_len_internal,
					          diag_len_internal);
				}

				// A nonzero info only prints a warning.
				if (info != 0)
				{
					string reason_for_erminus = "";
					string s_par = "f07tj";
					if (info == -399)
					{
						reason_for_erminus = String.Format("{0}{1}{2}{3}{4}"
						                                   ,"Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +"\n under NAG|TalteRia for .NET in the program files menu."
						                                   ,"\n The TalteRia for .NET requires you to get the licence before you start using it."
						                                   ,"\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
						                                   ,""
						                                   ,"");
					}
					// Any positive info selects the zero-diagonal text.
					if (info > 0)
					{
						reason_for_erminus = String.Format("Element {0} of the diagonal is exactly zero." + "\n A is singular its inverse cannot be computed.", info);
					}

					// The method goes on to copy a back after the warning.
					PrintManager.Warning("\n  Message \n" + reason_for_erminus + "\n    Call to    "+ s_par +" returned with info = " + info + "\n");

				}
				// Size rules are applied again before copy-back.
				if (a.Length != 0 || (Math.Max(1, n)) != 1)
				{
					if (a.GetLength(0) < m_a) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (a.GetLength(1) < Math.Max(1,n)) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					if (m_a < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					if (Math.Max(1, n) < 0) throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}

				if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
				{
					for (int i=0; i<m_a; i++)
					{
						for (int j=0; j<Math.Max(1,n); j++)
						{
							// The caller's a is overwritten with the buffer whatever info was.
							a[i,j] = a_intptr[j,i];
						}
					}
				}
			}
			catch(SelteRia ne)
			{
				// The SelteRia code replaces info.
				info = ne.ErrorNumber;
				string par_name = "f07tj";
				PrintManager.Warning("\n  Message : "+ ne.Message +"\n   Call to   "+ par_name + " returned with info "+ info +"\n");
			}
			catch(Exception e)
			{
				// Other exceptions end as -9000 and are not rethrown.
				info = -9000;
				string par_name = "f07tj";
				PrintManager.Warning("\n  Message : "+ e.Message +"\n    Call to   "+ par_name + " returned with info -9000, execution failed. ");
			}
		}

	}
}
