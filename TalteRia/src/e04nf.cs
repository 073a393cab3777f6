using System;
using System.Runtime.InteropServices;
namespace TalteRia
{
	/// <summary>
	/// E04 provides access to NAG routines in the area of minimizing or maximizing a function.
	/// </summary>
	public static partial class E04
	{
		/// <summary>
		/// e04nf minimizes a linear or quadratic objective function subject to simple bounds on the variables 
		/// and general linear constraints.
		/// </summary>
		/// <param name="n">
		/// The number of variables (dimension of the problem).
		/// Constraint:
		/// n &gt; 0. 
		///
		/// </param>
		/// <param name="nclin">
		/// m_l, the number of general linear constraints (if any) specified by the array a.
		/// Constraint:
		/// nclin &gt;= 0.
		///
		/// </param>
		/// <param name="a">
		/// If nclin &gt; 0, a must contain the user-supplied constraint matrix 
		/// A. The ^ith row of a is the ^ith row of the matrix A, for i = 1, 2, ...,m_l, that is, the ^ith row contains the coefficients of the ^ith linear  
		/// constraint.
		/// If nclin = 0,  a is not referenced and may be
		/// supplied as an empty array.
		/// </param>
		/// <param name="bl">
		/// bl must contain the lower bounds and bu the upper bounds for all the constraints in the following order. The first n elements of bl and bu must contain the bounds on the variables and the next nclin elements the bounds for the general linear constraints (if any).
		/// To specify a non-existent lower bound, set bl_j &lt;= - bigbnd, and to specify a non-existent upper bound, set bu_j &gt;= bigbnd. 
		/// </param>
		/// <param name="bu">
		/// The upper bounds, in the same order as bl.
		/// Constraints:  if bl[j - 1] = bu[j - 1] = beta, |beta|&lt; bigbnd;
		/// bl[j - 1] &lt;= bu[j - 1].
		///
		/// </param>
		/// <param name="cvec">
		/// The coefficients c of the linear term c^T x of the objective function.
		/// </param>
		/// <param name="h">
		/// h may be used to store the Hessian matrix H of the quadratic objective; it is passed on to qphess.
		///
		/// </param>
		/// <param name="qphess">
		/// Computes the product of the Hessian H with a vector x (see e04nfu).
		/// </param>
		/// <param name="istate">
		/// istate need not be set for a Cold Start (default).
		/// For a Warm Start the first n elements of istate corresponding to bounds on the variables x and the next 
		/// nclin elements of istate corresponding to general constraints must contain a valid working set on entry.
		/// </param>
		/// <param name="x">
		/// x must contain an initial estimate of the solution.
		/// </param>
		/// <param name="iter">
		/// [out] iter contains the total number of iterations made.
		/// </param>
		/// <param name="obj">
		/// [out] On exit, the objective function value at the final iterate.
		/// </param>
		/// <param name="ax">
		/// [out] On exit, Ax contains the final value of the linear constraints.
		/// </param>
		/// <param name="clamda">
		/// [out] clamda contains the Lagrange multipliers, with clamda(j) corresponding to the bound on x_j if 1 &lt;= j &lt;= n, to the j ^th linear constraint if j&gt;n otherwise. 
		/// </param>
		/// <param name="options">
		/// Optional arguments which customize the NAG implementation.
		/// </param>
		/// <param name="ifail">
		/// [out] On exit, 0 unless an error or warning was detected.
		/// </param>
		public static  void e04nf(int n,  int nclin,  double[,] a,  double[] bl,  double[] bu,  double[] cvec,  double[,] h, E04NF_QPHESS qphess, 
			int[] istate,  double[] x, out int iter, out double obj,  double[] ax,  double[] clamda,  e04nfOptions options, out int ifail)
		{
			
			// The out values are set before the try, so the catch paths still return defined
			// values.
			iter = 0;
			
			obj = 0;
			
			ifail = 0;
			try
			{
				byte[] _cwsav = new byte[200];
				int lencwsav = 200;
				double[] ruser = new double[1];
				int nwsav = 1;
				
				string cfnnam = "E04NFF";
				byte[] _cfnnam = new byte[6];
				byte[] cfnnam_temp = MelraFen.GetByteArrayFromString(cfnnam, 6, _cfnnam);
				//
				int sslda = Math.Max(1, nclin);
				int sslda_sav = 6;
				int n_a_secondDims = 0;
				if ( nclin > 0)
					n_a_secondDims = n;
				else if ( nclin == 0)
					n_a_secondDims = 1;
				// When nclin is 0 the caller may pass an empty a. These dimension checks run only
				// when that is not the case, so an empty array with nclin = 0 is accepted.
				if ( (a.Length == 0 && n_a_secondDims == 1) == false )
				{
					if ( (a.GetLength(0)) < sslda )
					{
						throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ",  SelteRiaType.InvalidDimension);
					}
					if ( (a.GetLength(1)) < n_a_secondDims)
					{
						throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ",  SelteRiaType.InvalidDimension);
					}
					if ( sslda < 0 )
					{
						throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ",  SelteRiaType.InvalidDimension);
					}
					if ( n_a_secondDims < 0)
					{
						throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ",  SelteRiaType.InvalidDimension);
					}
					
				}
				// The native routine reads a in column-major order with leading dimension sslda.
				// a_temp is a transpose of a, so its row-major storage matches that layout. For
				// nclin = 2 and n = 3, a is 2x3, a_temp is 3x2, and the native code sees a
				// column-major 2x3 matrix with leading dimension 2.
				double[,] a_temp = new double[n_a_secondDims, sslda];
				// Values are copied only when a has elements. With nclin = 0 and an empty a,
				// a_temp stays a 1x1 array of zeros, which the native code does not read.
				if ( (a.GetLength(0) > 0 && a.GetLength(1) > 0)  )
				{
					// Only the first sslda rows and the first n_a_secondDims columns are copied,
					// so a larger a is cut down to the required shape.
					for (int i = 0; i <= sslda - 1; i++)
					{
						for (int j = 0; j <= n_a_secondDims - 1; j++)
						{
							a_temp[j, i] = a[i, j];
						}
					}
				}
				// The native code calls this helper for Hessian products. It rebuilds managed
				// arrays and then calls the caller's qphess.
				E04NF_QPHESH qphesh = new E04NF_QPHESH(qphesh_e04nf_helper_delegate_method);
				int liz = 0;
				// The integer workspace length depends only on n. For n = 3, liz = 9.
				liz = 2 * n + 3;
				int[] izcopy = new int[liz];
				int lz = 0;
				// The real workspace length depends on one option value held in iwsav[364], on n
				// and on nclin. Each branch uses its own formula. For n = 3 and nclin = 2, the
				// first branch gives 2*9 + 24 + 10 = 52.
				if ( options.iwsav[364] < 1 || options.iwsav[364] > 6 || options.iwsav[364] == 4 || options.iwsav[364] == 6 )
				{
					if ( nclin > 0)
					{
						lz = 2 * NagMaths.Power(n, 2) + 8 * n + 5 * nclin;
					}
					else if ( nclin == 0)
					{
						lz = NagMaths.Power(n, 2) + 8 * n;
					}
				}
				else if ( options.iwsav[364] == 3 || options.iwsav[364] == 5 )
				{
					if ( nclin > 0)
					{
						lz = 2 * NagMaths.Power(n, 2) + 7 * n + 5 * nclin;
					}
					else if ( nclin == 0)
					{
						lz = NagMaths.Power(n, 2) + 7 * n;
					}
				}
				else if ( options.iwsav[364] == 2 )
				{
					// In this branch and the final one, when nclin < n the quadratic term uses
					// nclin + 1 instead of n. For n = 5 and nclin = 2, lz = 2*9 + 40 + 10 = 68.
					if ( nclin == 0)
					{
						lz = 8 * n + 1;
					}
					else if ( nclin >= n)
					{
						lz = 2 * NagMaths.Power(n, 2) + 8 * n + 5 * nclin;
					}
					else
					{
						lz = 2 * NagMaths.Power(nclin + 1, 2) + 8 * n + 5 * nclin;
					}
				}
				else
				{
					if ( nclin == 0)
					{
						lz = 7 * n + 1;
					}
					else if ( nclin >= n)
					{
						lz = 2 * NagMaths.Power(n, 2) + 7 * n + 5 * nclin;
					}
					else
					{
						lz = 2 * NagMaths.Power(nclin + 1, 2) + 7 * n + 5 * nclin;
					}
				}
				double[] zcopy = new double[lz];
				// hDims carries the real shape of h to the native code. The helper passes these
				// values back as ldh and the column count, and uses them to rebuild h for qphess.
				int[] hDims = new int[2];
				hDims[0] = h.GetLength(0);
				hDims[1] = h.GetLength(1);
				int h_secondDim = 0;
				// h_secondDim is passed by reference next to h. When h has at least n columns it
				// equals the row count of h. Otherwise it is the larger of the row count and n.
				// For a 2x2 h with n = 3 it is 3.
				if ( hDims[1] >= n)
				{
					h_secondDim = hDims[0];
				}
				else
				{
					h_secondDim = Math.Max(hDims[0], n);
				}
				// ifail is sent in as 1 and holds the native result code after the call. Any
				// non-zero result leads to the message decoding below.
				ifail = 1;
				// A 4-byte pointer selects the 32-bit entry point. The two entry points take the
				// hidden length arguments in different positions, so the argument lists are not
				// interchangeable.
				if ( IntPtr.Size == 4)
				{
					E04NFFT32(ref nwsav, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref nclin, a_temp, ref sslda, bl, bu, cvec, h, ref h_secondDim, qphess, 
						qphesh, istate, x, out iter, out obj, ax, clamda, izcopy, ref liz, zcopy, ref lz, hDims, ruser, options.lwsav, options.iwsav, options.rwsav, 
						cfnnam_temp, sslda_sav, _cwsav, lencwsav, ref ifail);
					
					
				}
				else
					E04NFFT64(ref nwsav, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref nclin, a_temp, ref sslda, bl, bu, cvec, h, ref h_secondDim, qphess, 
						qphesh, istate, x, out iter, out obj, ax, clamda, izcopy, ref liz, zcopy, ref lz, hDims, ruser, options.lwsav, options.iwsav, options.rwsav, 
						cfnnam_temp, _cwsav, ref ifail, sslda_sav, lencwsav);
				if ( ifail != 0)
				{
					// Check if there is a message which should be reported to the screen
					// Read the message back from cwsav
					string messageToDisplay = "";
					string funcName = "e04nf";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					string cwsavString = enc.GetString(_cwsav);
					// The native message buffer is split into tokens. The second token is the
					// message number, and the tokens from the fourth on are the values to insert.
					// The number of tokens, the message number and ifail together select one
					// template.
					System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(cwsavString, 
					"[a-zA-Z0-9---.\\+]+");
					int matchesCount = matches.Count;
					// -399 is checked before any token parsing, and the message for it does not
					// depend on the buffer.
					if ( ifail ==  - 399)
					{
						messageToDisplay = string.Format( "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
							); 
					}
					else if( matchesCount > 2)
					{
						// Int32.Parse throws on a token that is not a number. That exception is
						// caught below and reported with ifail = -9000.
						string matchZero = matches[1].Value; // first actual message is always the second match in these message 
						// attempt to convert back into number
						int number = Int32.Parse(matchZero);
						if ( matchZero == "1" &&  matchesCount == 3 && ifail == 1 )
						{
							messageToDisplay = string.Format( "Iterations terminated at a dead point." ); 
						}
						else if ( matchZero == "2" &&  matchesCount == 3 && ifail == 1 )
						{
							messageToDisplay = string.Format( "Optimal solution is not unique." ); 
						}
						else if ( matchZero == "1" &&  matchesCount == 4 && ifail == 2 )
						{
							messageToDisplay = string.Format( "{0} solution is unbounded.", matches[3].Value
								); 
						}
						else if ( matchZero == "1" &&  matchesCount == 3 && ifail == 3 )
						{
							messageToDisplay = string.Format( "No feasible point for the linear constraints." 
								); 
						}
						else if ( matchZero == "2" &&  matchesCount == 3 && ifail == 3 )
						{
							messageToDisplay = string.Format( "Cannot satisfy the working set constraints to the accuracy requested." 
								); 
						}
						else if ( matchZero == "1" &&  matchesCount == 3 && ifail == 4)
						{
							messageToDisplay = string.Format( "Too many iterations." ); 
						}
						else if ( matchZero == "1" &&  matchesCount == 3 && ifail == 5 )
						{
							messageToDisplay = string.Format( "Reduced Hessian exceeds assigned dimension." 
								); 
						}
						else if ( matchZero == "1" &&  matchesCount == 4 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, n = {0}.\n Constraint: n > 0.", matches[3].Value
								); 
						}
						else if ( matchZero == "10" &&  matchesCount == 5 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry with a Warm Start,\n istate[({0})-1] = {1}.", matches[3].Value, matches[4].Value
								); 
						}
						else if ( matchZero == "11" &&  matchesCount == 5 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry with a Cold Start,\n istate[({0})-1] = {1}.", matches[3].Value, matches[4].Value
								); 
						}
						else if ( matchZero == "120" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the equal bounds on variable {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "121" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the equal bounds on linear constraint {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "122" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the equal bounds on nonlinear constraint {0}\nare infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "130" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the bounds on variable {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "131" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the bounds on linear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "132" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the bounds on nonlinear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "2" &&  matchesCount == 4 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, nclin = {0}.\n Constraint: nclin >= 0.", matches[3].Value
								); 
						}
						else if ( matchZero == "4" &&  matchesCount == 5 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= Math.Max(1, nclin).", matches[3].Value, matches[4].Value
								); 
						}
						else if ( matchZero == "5" &&  matchesCount == 4 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, first dimension of array h = {0}.\n Constraint: first dimension of array h >= 1.", matches[3].Value
								); 
						}
						else if ( matchZero == "6" &&  matchesCount == 6 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, first dimension of array h = {0}, n = {1}\nand m = {2} (where m is the value of the optional\nparameter Hessian Rows).\n Constraint: first dimension of array h >= Math.Max( n,m).", matches[3].Value, matches[4].Value, matches[5].Value
								); 
						}
						else if ( matchZero == "7" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "8" &&  matchesCount == 8 && ifail == 6 )
						{
							messageToDisplay = string.Format( "On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2} and\n bu[({3})-1] = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value, matches[7].Value); 
						}
						else if ( matchZero == "9" &&  matchesCount == 7 && ifail == 6 )
						{
							messageToDisplay = string.Format( "Not enough workspace to solve problem.\nWorkspace provided is iwork[{0}] and\n work[{1}].\nTo solve problem we need iwork[{2}] and\n work[{3}].", matches[3].Value, matches[4].Value, matches[5].Value, 
								matches[6].Value); 
						}
						else if ( matchZero == "1" &&  matchesCount == 3 && ifail == 7 )
						{
							messageToDisplay = string.Format( "Problem type not recognized. Problem abandoned." 
								); 
						}
					}
					// A warning is raised for every non-zero ifail. If no template matched, the
					// message text is empty but ifail is still reported.
					options.Warning("\n  Message \n" + messageToDisplay + "\n    Call to    " + funcName + " returned with ifail = " + ifail + "\n"); 
				} // ifail !=0
			}
			catch (SelteRia ex)
			{
				// Dimension checks in this wrapper throw with -4000, and that number becomes
				// ifail.
				ifail = ex.ErrorNumber;
				string funcName = "e04nf";
				options.Warning("\n  Message : " + ex.Message + "\n   Call to   " + funcName + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				// Any other exception, whether from marshalling or from the native call, is
				// reported as -9000.
				ifail = -9000;
				string funcName = "e04nf";
				options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + funcName + " returned with ifail -9000, execution failed. ");
			}
			
		}
		
		/// <summary>
		/// This runs in a native callback. Every array is copied out of native memory, and only hx
		/// is written back.
		/// </summary>
		private static  void qphesh_e04nf_helper_delegate_method(E04NF_QPHESS qphess,  ref int n,  ref int jthcol,  IntPtr h_ptr,  ref int ldh,  IntPtr x_ptr,  IntPtr hx_ptr,  IntPtr iuser_ptr,  IntPtr ruser_ptr,  IntPtr iwsav_ptr)
		{
			int[] iuser = new int[2];
			double[] x = new double[n];
			double[] hx = new double[n];
			Marshal.Copy(x_ptr, x, 0, n);
			// hx is copied in as well as x, so qphess sees the current contents of hx before it
			// overwrites them.
			Marshal.Copy(hx_ptr, hx, 0, n);
			e04nfOptions options = new e04nfOptions();
			// The options object passed to qphess is rebuilt from the 610 saved integer values
			// only. Other option state from the original call is not carried over.
			Marshal.Copy(iwsav_ptr, options.iwsav, 0, 610);
			Marshal.Copy(iuser_ptr, iuser, 0, 2);
			// iuser holds the shape of h in two integers. ldh is overwritten with the first, and
			// the native side receives that value through the reference.
			ldh = iuser[0];
			int ldh_secondDim = iuser[1];
			// h arrives as one flat buffer. Element (i, j) is taken from index j +
			// i*ldh_secondDim. For 3 columns, h[1,2] comes from index 5.
			double[] h_nonContigTemp = new double[ldh * ldh_secondDim];
			Marshal.Copy(h_ptr, h_nonContigTemp, 0, ldh * ldh_secondDim);
			double[,] h = new double[ldh, ldh_secondDim];
			for (int i = 0; i <= ldh - 1; i++)
			{
				for (int j = 0; j <= ldh_secondDim - 1; j++)
				{
					h[i, j] = h_nonContigTemp[j + i * ldh_secondDim];
				}
			}
			qphess(n, jthcol, h, x, hx, options);
			// Only the first n entries of hx are returned to the native code. Changes qphess makes
			// to h or x are not written back.
			Marshal.Copy(hx, 0, hx_ptr, n);
			
		}
		/// <summary>
		/// e04nfu forms the product of the matrix h with x and may be passed as qphess to e04nf. 
		/// </summary>
		/// <param name="n">The number of variables (dimension of the problem).
		/// Constraint:
		/// n &gt; 0. 
		///
		/// </param>
		/// <param name="jthcol">
		/// This specifies the number of the column of h that needs updating.
		/// </param>
		/// <param name="h">
		/// Must contain the matrix to be multiplied.
		/// </param>
		/// <param name="x">
		/// Must contain the n-vector x.
		/// </param>
		/// <param name="hx">
		/// On exit, the product of h and x.
		/// </param>
		/// <param name="options">
		/// Optional arguments which customize the NAG implementation.
		/// </param>
		public static  void e04nfu(int n,  int jthcol,  double[,] h,  double[] x,  double[] hx, e04nfOptions options)
		{
			try
			{
				int[] iuser = new int[1];
				double[] ruser = new double[1];
				int ldh = h.GetLength(0);
				int ldh_secondDim = h.GetLength(1);
				// The native product routine expects column-major storage with leading dimension
				// ldh, the row count of h. h_transpose provides that layout.
				double[,] h_transpose = new double[ldh_secondDim, ldh];
				for (int i = 0; i <= ldh - 1; i++)
				{
					for (int j = 0; j <= ldh_secondDim - 1; j++)
					{
						h_transpose[j, i] = h[i, j];
					}
				}
				// The result code of this product routine is not reported. Only exceptions reach
				// the warning, and they go to PrintManager instead of options.
				if ( IntPtr.Size == 4)
				{
					E04NFUT32(ref n, ref jthcol, h_transpose, ref ldh, x, hx, iuser, ruser, options.iwsav);
				}
				else
					E04NFUT64(ref n, ref jthcol, h_transpose, ref ldh, x, hx, iuser, ruser, options.iwsav);
			}
			catch (SelteRia ex)
			{
				// No ifail is returned here, so a caller cannot tell from the return that the call
				// failed.
				string funcName = "e04nfu";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + funcName + " returned with an error \n");
			}
			catch (Exception ex)
			{
				string funcName = "e04nfu";
				PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + funcName + " returned with an error, execution failed. ");
			}
			
		}

		/// <summary>
		/// e04nku is a dummy qphx for e04nk.
		/// </summary>
		public static void e04nku(int nstate, int ncolh, double[] x, double[] hx)
		{
			hx = new double[1];
		}

		/// <summary>
		/// e04nk uses forward communication via a supplied function qphx to calculate the product Hx.
		/// e04nk is a function to solve large-scale linear programming (LP) or quadratic programming 
		/// </summary>
		/// <param name="n">
		/// n, the number of variables (excluding slack variables).  Constraint: n >= 1.
		/// </param>
		/// <param name="m">
		/// m_, the number of general constraints (excluding simple bounds on the variables). 
		/// Constraint: m >= 1.
		/// </param>
		/// <param name="nnz">
		/// nnz, the number of nonzero entries in the constraint matrix.   Constraint: 1 <= nnz <= n* m
		/// </param>
		/// <param name="iobj">
		/// Must be set to specify the row of a defining the free row (i.e., the objective row) of the LP problem. 
		/// If iobj = 0, then there is no objective term (i.e., c^T x).
		/// Constraint: 0 <= iobj <= m.
		/// </param>
		/// <param name="ncolh">
		/// ncolh, the number of free columns of the Hessian, or equivalently the dimension of the 
		/// subspace in which the Hessian acts.  This must be set to 0 for LP problems.  
		/// Constraint: 0 <= ncolh <= n.
		/// </param>
		/// <param name="qphx">
		/// Some wrapper function is required to evaluate Hx.
		/// </param>
		/// <param name="a">
		/// Must contain the nonzero entries of a packed by columns.  Those belonging to the 
		/// same column may be in any order.
		/// </param>
		/// <param name="ha">
		/// Must specify the row indices for the corresponding elements of a.
		/// Constraint: 1 <= ha[j] <= m for all j.
		/// </param>
		/// <param name="ka">
		/// Must specify the starting position of each column within a.  The entries ka_1, ka_2, ..., ka_n- 1 must specify the starting positions of the 
		/// 2nd to nth columns, respectively; ka[n] must be the position of the first unused element in a (so that ka[n] - 1 is the number of entries in a).
		/// Constraint: ka[j + 1] - ka[j] <= m for all j.
		/// </param>
		/// <param name="bl">
		/// must contain the lower bounds for all the constraints, in the following order.  The 
		/// first n elements of bl and bu must contain the bounds on the variables, the remaining 
		/// m elements the bounds for the general constraints.
		/// To specify a non-existent lower bound (i.e., beta-_l), set bl[i] <= - bigbnd, and to specify a non-existent upper bound (i.e., beta-_u), set bu[i] >= bigbnd
		/// </param>
		/// <param name="bu">
		///  Constraints: bl[( n + iobj)-1] <= ( - bigbnd),
		/// bu[( n + iobj)-1] >= bigbnd. 
		/// </param>
		/// <param name="start">
		/// Must contain the initialization performed for e04nk ('C' or 'W'). 
		/// </param>
		/// <param name="names"> 
		/// The names of the problem and its parts.
		/// </param>
		/// <param name="nname">
		/// nname, the number of column names provided. 
		/// Constraint: nname = 1 or nname = n + m.
		/// 
		/// </param>
		/// <param name="crname">
		/// If nname = 1 then crname is not referenced.
		/// If nname = n + m, then crname must contain the name of the j ^th variable.
		/// </param>
		/// <param name="ns">
		/// Must specify how the initial value of the variables are defined.
		/// Constraint: 0 <= ns <= n + m.
		/// </param>
		/// <param name="xs">
		/// may be used to provide the initial value for the variables.
		/// </param>
		/// <param name="istate">
		/// Specifies an initial status for every variable.
		/// </param>
		/// <param name="miniz">
		/// [out] The minimum length required for iz.
		/// </param>
		/// <param name="minz">
		/// [out] The minimum length required for z.
		/// </param>
		/// <param name="ninf">
		/// [out] On exit, the number of infeasible linear constraints (or 0, if the LP problem was feasible).
		/// </param>
		/// <param name="sinf">
		/// [out] On exit, the sum of the infeasibilities of the linear constraints. 
		/// </param>
		/// <param name="obj">
		/// [out] On exit, the final value of the objective function.
		/// </param>
		/// <param name="clamda">
		/// [out] clamda contains the value of Lagrange multipliers.
		/// </param>
		/// <param name="iz">
		/// is supplied to be used as integer workspace.
		/// </param>
		/// <param name="z">
		/// is supplied to be used as real workspace.
		/// </param>
		/// <param name="options">
		/// Optional arguments which customize the NAG implementation.
		/// </param>
		/// <param name="ifail">
		/// [out] On exit, 0 unless an error or warning was detected.
		/// </param>
		public static void e04nk(int n, int m, int nnz, int iobj, int ncolh, E04NK_QPHX qphx, double[] a, int[] ha, int[] ka, double[] bl,
		double[] bu, string start, string[] names, int nname, string[] crname, ref int ns, double[] xs, int[] istate, out int miniz, out int minz,
		out int ninf, out double sinf, out double obj, double[] clamda, int[] iz, double[] z, e04nkOptions options, out int ifail)
		{

			miniz = 0;

			minz = 0;

			ninf = 0;

			sinf = 0;

			obj = 0;

			ifail = 0;
			try
			{
				byte[] _cwsav = new byte[200];
				int lencwsav = 200;

				int[] liuser = new int[1];

				double[] ruser = new double[1];

				// The workspace lengths are taken from the arrays the caller supplies, so iz and z
				// must already be large enough. The native routine returns the required sizes in
				// miniz and minz.
				int liz = iz.GetLength(0);
				int lz = z.GetLength(0);
				// The native code expects a single character. An empty start becomes a blank, and
				// anything longer keeps only its first character in upper case, so "warm" is
				// passed as 'W'.
				if (start.Length == 0)
				{
					start = " "; //replace zero length char data with space
				}
				else
				{
					start = start.Substring(0, 1).ToUpper();
					// only takes first character which is all required
				}
				string cfnnam = "E04NKF";
				byte[] _cfnnam = new byte[6];
				byte[] cfnnam_temp = MelraFen.GetByteArrayFromString(cfnnam, 6, _cfnnam);

				byte[] _cstart = new byte[1];
				byte[] start_temp = MelraFen.GetByteArrayFromString(start, 1, _cstart);

				//
				int inter_ipsvlen = 1;
				int inter_icrvlen = 8;
				int inter_icrnmslen1 = 8;
				int inter_lencw = 6;
				byte[] _ccrnms = new byte[40];
				// Exactly five names of 8 bytes each are packed into 40 bytes, whatever the length
				// of names.
				byte[] ccrnms_temp = MelraFen.GetByteArrayFromStringArray(names, 5, 8, _ccrnms);

				// crname is packed as nname fixed 8-byte entries. For nname = n + m = 7, the
				// buffer is 56 bytes.
				byte[] _ccrname = new byte[nname * 8];
				byte[] ccrname_temp = MelraFen.GetByteArrayFromStringArray(crname, nname, 8, _ccrname);
				E04NK_QPHXH qphxh = new E04NK_QPHXH(qphxh_e04nk_helper_delegate_method);
				// ifail is sent in as 1 and holds the native result code after the call.
				ifail = 1;
				// The 64-bit entry point takes all the hidden lengths at the end of the list,
				// while the 32-bit one takes them next to each string.
				if (IntPtr.Size == 4)
				{
					E04NKFT32(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref m, ref nnz, ref iobj, ref ncolh, qphx, qphxh, a, ha, ka, bl,
					bu, start_temp, inter_ipsvlen, ccrnms_temp, inter_icrnmslen1, ref nname, ccrname_temp, inter_icrvlen, ref ns, xs, istate, out miniz, out minz,
					out ninf, out sinf, out obj, clamda, iz, ref liz, z, ref lz, liuser, ruser, options.lwsav, options.iwsav, options.rwsav, cfnnam_temp,
					inter_lencw, _cwsav, lencwsav, ref ifail);
				}
				else
					E04NKFT64(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref m, ref nnz, ref iobj, ref ncolh, qphx, qphxh, a, ha, ka, bl,
					bu, start_temp, ccrnms_temp, ref nname, ccrname_temp, ref ns, xs, istate, out miniz, out minz,
					out ninf, out sinf, out obj, clamda, iz, ref liz, z, ref lz, liuser, ruser, options.lwsav, options.iwsav, options.rwsav, cfnnam_temp,
					_cwsav, ref ifail, inter_ipsvlen, inter_icrnmslen1, inter_icrvlen, inter_lencw, lencwsav);
				if (ifail != 0)
				{
					// Check if there is a message which should be reported to the screen
					// Read the message back from cwsav
					string messageToDisplay = "";
					string funcName = "e04nk";
					System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
					string cwsavString = enc.GetString(_cwsav);
					System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(cwsavString,
					"[a-zA-Z0-9---.\\+]+");
					int matchesCount = matches.Count;
					// -399 is handled before any token parsing.
					if (ifail == -399)
					{
						messageToDisplay = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
							);
					}
					else if (matchesCount > 2)
					{
						// Message numbers here overlap between ifail values. For example, 99978
						// means one thing with ifail 32 and another with ifail 7, so ifail and the
						// token count must both match.
						string matchZero = matches[1].Value; // first actual message is always the second match in these message
						// attempt to convert back into number
						int number = Int32.Parse(matchZero);
						if (matchZero == "99978" && matchesCount == 3 && ifail == 32)
						{
							messageToDisplay = string.Format("System error. Wrong number of basic variables. Please contact NAG .");
						}
						else if (matchZero == "99991" && matchesCount == 4 && ifail == 1)
						{
							messageToDisplay = string.Format("Weak {0} solution found.", matches[3].Value
							);
						}
						else if (matchZero == "99990" && matchesCount == 4 && ifail == 2)
						{
							messageToDisplay = string.Format("{0} problem is unbounded (or badly scaled).", matches[3].Value
							);
						}
						else if (matchZero == "99989" && matchesCount == 4 && ifail == 3)
						{
							messageToDisplay = string.Format("{0} problem is infeasible.", matches[3].Value
							);
						}
						else if (matchZero == "99988" && matchesCount == 3 && ifail == 4)
						{
							messageToDisplay = string.Format("Too many iterations.");
						}
						else if (matchZero == "99986" && matchesCount == 3 && ifail == 5)
						{
							messageToDisplay = string.Format("Reduced Hessian matrix Z^T*H*Z exceeds its assigned dimension.");
						}
						else if (matchZero == "99987" && matchesCount == 3 && ifail == 6)
						{
							messageToDisplay = string.Format("Hessian matrix H appears to be indefinite.");
						}
						else if (matchZero == "99978" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, start = '{0}' and\n istate[({1})-1] = {2}.\n Constraint: if start = '{3}' then istate[i] <= 3 for all i.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99979" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, start = '{0}' and\n istate[({1})-1] = {2}.\n Constraint: if start = '{3}' then istate[i] <= 5 for all i.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99980" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, start = '{0}' and\n istate[({1})-1] = {2}.\n Constraint: if start = '{3}' then istate[i] >= 0 for all i.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99981" && matchesCount == 8 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value, matches[7].Value);
						}
						else if (matchZero == "99982" && matchesCount == 8 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value, matches[7].Value);
						}
						else if (matchZero == "99983" && matchesCount == 5 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, duplicate element found in row {0},\ncolumn {1}.", matches[3].Value, matches[4].Value
							);
						}
						else if (matchZero == "99984" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, lenz = {0}.\n Constraint: lenz >= 1.", matches[3].Value
							);
						}
						else if (matchZero == "99985" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, leniz = {0}.\n Constraint: leniz >= 1.", matches[3].Value
							);
						}
						else if (matchZero == "99986" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, m = {0}, ka[(j + 1)-1] = {1} and\n ka[(j)-1] = {2}, for j = {3}.\n Constraint: 0 <= ka[j + 1] - ka[j] <= m for all j.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99987" && matchesCount == 5 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, ka[({0})-1] = {1}.\n Constraint: ka[j] >= 1 for all j.", matches[3].Value, matches[4].Value
							);
						}
						else if (matchZero == "99988" && matchesCount == 6 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, n + 1 = {0}, ka[( n + 1)-1] = {1}\nand nnz + 1 = {2}.\n Constraint: ka[( n + 1)-1] = nnz + 1.", matches[3].Value, matches[4].Value, matches[5].Value

							);
						}
						else if (matchZero == "99989" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, ka[(1)-1] = {0}.\n Constraint: ka[(1)-1] = 1.", matches[3].Value
							);
						}
						else if (matchZero == "99990" && matchesCount == 6 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, m = {0} and\n ha[({1})-1] = {2}.\n Constraint: 1 <= ha[j] <= m for all j.", matches[3].Value, matches[4].Value, matches[5].Value
							);
						}
						else if (matchZero == "99991" && matchesCount == 6 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, nname = {0}, n = {1}\nand m = {2}.\n Constraint: nname = 1 or nname = n + m.", matches[3].Value, matches[4].Value, matches[5].Value
							);
						}
						else if (matchZero == "99992" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, n = {0}, iobj = {1},\n bu[( n + iobj)-1] = {2} and bigbnd = {3}.\n Constraint: bu[( n + iobj)-1] >= bigbnd.", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99993" && matchesCount == 7 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, n = {0}, iobj = {1},\n bl[( n + iobj)-1] = {2} and bigbnd = {3}.\n Constraint: bl[( n + iobj)-1] <= ( - bigbnd).", matches[3].Value, matches[4].Value, matches[5].Value,
								matches[6].Value);
						}
						else if (matchZero == "99994" && matchesCount == 5 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, iobj = {0} and\n m = {1}.\n Constraint: 0 <= iobj <= m.", matches[3].Value, matches[4].Value
							);
						}
						else if (matchZero == "99995" && matchesCount == 5 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, ncolh = {0} and\n n = {1}.\n Constraint: 0 <= ncolh <= n.", matches[3].Value, matches[4].Value
							);
						}
						else if (matchZero == "99996" && matchesCount == 6 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, nnz = {0}, n = {1}\nand m = {2}.\n Constraint: 1 <= nnz <= n* m.", matches[3].Value, matches[4].Value, matches[5].Value
							);
						}
						else if (matchZero == "99997" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", matches[3].Value
							);
						}
						else if (matchZero == "99998" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value
							);
						}
						else if (matchZero == "99999" && matchesCount == 4 && ifail == 7)
						{
							messageToDisplay = string.Format("On entry, start = '{0}'.\n Constraint: start = C , W.", matches[3].Value
							);
						}
						else if (matchZero == "99985" && matchesCount == 3 && ifail == 8)
						{
							messageToDisplay = string.Format("Cannot satisfy the general constraints.");
						}
						else if (matchZero == "99984" && matchesCount == 3 && ifail == 9)
						{
							messageToDisplay = string.Format("Not enough integer workspace for the basis factors.");
						}
						else if (matchZero == "99983" && matchesCount == 3 && ifail == 10)
						{
							messageToDisplay = string.Format("Not enough real workspace for the basis factors.");
						}
						else if (matchZero == "99982" && matchesCount == 3 && ifail == 11)
						{
							messageToDisplay = string.Format("The basis is singular after 15 factorization attempts.");
						}
						else if (matchZero == "99981" && matchesCount == 3 && ifail == 12)
						{
							messageToDisplay = string.Format("Not enough integer workspace to start solving the problem.");
						}
						else if (matchZero == "99980" && matchesCount == 3 && ifail == 13)
						{
							messageToDisplay = string.Format("Not enough real workspace to start solving the problem.");
						}
						else if (matchZero == "99979" && matchesCount == 3 && ifail == 21)
						{
							messageToDisplay = string.Format("Error in basis package. Please contact NAG .");
						}
					}
					// A warning is raised for every non-zero ifail, including warnings such as a
					// weak solution where results are still returned.
					options.Warning("\n  Message \n" + messageToDisplay + "\n    Call to    " + funcName + " returned with ifail = " + ifail + "\n"); 
				} // ifail !=0
			}
			catch (SelteRia ex)
			{
				// Exceptions thrown before or during the native call set ifail from the exception.
				// Any other exception gives -9000.
				ifail = ex.ErrorNumber;
				string funcName = "e04nk";
				options.Warning("\n  Message : " + ex.Message + "\n   Call to   " + funcName + " returned with ifail " + ifail + "\n");
			}
			catch (Exception ex)
			{
				ifail = -9000;
				string funcName = "e04nk";
				options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + funcName + " returned with ifail -9000, execution failed. ");
			}

		}
	}
}
