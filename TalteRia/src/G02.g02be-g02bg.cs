using System;
using System.Text;
using System.Text.RegularExpressions;


namespace TalteRia
{
	public static partial class G02
	{

		/// <summary>
		/// g02be computes means, standard deviations and the
		///     correlation matrix from data with missing values, using a West updating algorithm.
		/// </summary>
		/// <param name="n">
		/// n,
		///          Input.
		///          <i>On entry:</i> the number of observations, or cases, <i>n</i>.
		///          <i>Constraint</i>: <i>n</i> at least 2 when the correlation coefficients are to be computed.
		/// </param>
		/// <param name="m">
		/// m,
		///          Input.
		///          <i>On entry:</i> <i>m</i>, the number of independent variables.
		///          <i>Constraint</i>: <i>m</i> at least 1; if <i>m</i> = 1 only
		///          the mean is computed.
		/// </param>
		/// <param name="x">
		/// x[ldx,m],
		///          Input.
		///          <i>On entry:</i> <tt>x[(i-1) + (j-1)*ldx]</tt> must contain
		///          the <i>i</i>th value of the variable <i>x</i><sub><i>j</i></sub>,
		///          for <i>j</i> = 1,2,...,<i>m</i>, and for
		///          <i>i</i> = 1,2,...,<i>n</i>.
		///          <i>Constraint</i>: in each position a value should be entered,
		///          even if it is an observation that is missing for all variables,
		///          full provision should still be made for its corresponding missing
		///          value code.
		/// </param>
		/// <param name="miss">
		/// miss[m],
		///          Input.
		///          <i>On entry:</i> <tt>miss[(j-1)]</tt> must be set equal to
		///          1, 2 or 3 to indicate the corresponding missing value codes given
		///          in <tt>xmiss[(j-1) + (k-1)*m]</tt> for <i>k</i> = 1 or 2, see
		///          below. Any non-missing values must be <i>n</i>&lt;un&gt;;otset&lt;/un&gt;0.
		/// </param>
		/// <param name="xmiss">
		/// xmiss[2*m],
		///          Input.
		///          <i>On entry:</i> <tt>xmiss[(j-1) + (k-1)*m]</tt> must be set
		///          to the <i>k</i>th missing value code for the variable
		///          <i>x</i><sub><i>j</i></sub>, for <i>j</i> = 1,2,...,<i>m</i>.
		///          The first missing value code is used when <tt>miss[(j-1)]</tt>
		///          = 1 or 3, and the second when <tt>miss[(j-1)]</tt> is 2 or 3, see
		///          above. Any value of <tt>x[(i-1) + (j-1)*ldx]</tt> that
		///          matches the missing value code for its <i>j</i>th element is treated as
		///          missing and excluded from the calculations.
		///          <i>Constraint</i>: any <tt>x[(i-1) + (j-1)*ldx]</tt> which does
		///          not correspond to <i>n</i>&lt;un&gt;;otset&lt;/un&gt;0 non-missing
		///          value in miss[<i>m</i>] must differ from the associated missing
		///          values parameters <tt>xmiss[(j-1) + (k-1)*m]</tt>, where
		///          <i>k</i> = 1 or 2, for <i>j</i> = 1,2,...,<i>m</i> and
		///          <i>i</i> = 1,2,...,<i>n</i>.
		/// </param>
		/// <param name="xbar">
		/// xbar[m],
		///          Output.
		///          <i>On exit:</i> <tt>xbar[(j-1)]</tt> contains the mean of
		///          variable <i>j</i>, for <i>j</i> = 1,2,...,<i>m</i>, based
		///          on any completely observed cases.
		/// </param>
		/// <param name="std">
		/// std[m],
		///          Output.
		///          <i>On exit:</i> <tt>std[(j-1)]</tt> contains the computed
		///          standard deviation of variable <i>j</i>, for
		///          <i>j</i> = 1,2,...,<i>m</i>.
		/// </param>
		/// <param name="sspz">
		/// sspz[ldsspz,m],
		///          Output.
		///          <i>On exit:</i> <tt>sspz[(j1-1) + (j2-1)*ldsspz]</tt> contains the
		///          sums of squares  and cross-products of deviations about the
		///          mean, i.e.,  SS<sub>{<i>x</i><sub><i>j1</i></sub>,<i>x</i><sub><i>j2</i></sub>}</sub>, based on any completely observed
		///          cases, <i>j</i>1 = 1,2,...,<i>m</i> and<i>j</i>2 = 1,2,...,<i>j</i>1.
		/// </param>
		/// <param name="rz">
		/// rz[ldrz,m],
		///          Output.
		///          <i>On exit:</i> <tt>rz[(j1-1) + (j2-1)*ldrz]</tt> contains the
		///          correlation  coefficient <i>r</i><sub>{<i>x</i><sub><i>j1</i></sub>,<i>x</i><sub><i>j2</i></sub>}</sub>,
		///          between the variables <i>x</i><sub><i>j1</i></sub> and
		///          <i>x</i><sub><i>j2</i></sub>, for <i>j</i>1 = 1,2,...,<i>m</i> and<i>j</i>2 = 1,2,...,<i>j</i>1,
		///          with <tt>rz[(j1-1) + (j1-1)*ldrz]</tt> set to the standard
		///          deviation, i.e., <tt>std[(j1-1)]</tt>, if
		///          <i>x</i><sub><i>j1</i></sub> is a <i>constant</i>.  (For
		///          <i>m</i>&lt;l&gt;<</i>2</i>, <tt>rz[0,0]</tt>&lt;/br&gt;, =0.0.)
		/// </param>
		/// <param name="ncases">
		/// ncases,
		///          Output.
		///          <i>On exit:</i> the number of cases without any missing
		///          values.  This is the <i>effective sample size</i> for all the
		///          variables.
		/// </param>
		/// <param name="ifail">
		/// ifail,
		///          Input/Output.
		///          <i>On entry:</i> ifail must be set to
		///          0, -1  or 1. If you are unfamiliar
		///          with this parameter you should refer to Section 3.3 in
		/// the Essential
		///          Introduction for details.
		///          For environments where it might be inappropriate to
		///          halt program execution when an error is detected, the value
		///          -1 or 1 is recommended. If the
		///          output of error messages is undesirable, then the
		///          value 1 is recommended. Otherwise, if you are
		///          not familiar with this parameter, the recommended value is
		///          0. When the value -1 or
		///          1 is used it is essential to test the
		///          value of ifail
		/// on exit.
		///          <i>On exit:</i> ifail = 0
		///          unless you are using and
		///          its associated language interface, in which case
		///          ifail = 1 after a successful call to
		///          g02be. Unless the routine detects an error or a
		///          warning has been flagged (see Section 3.4 in the Essential
		///    Introduction).
		/// </param>
		///-
		public static void g02be(int n, int m, double[,] x, int[] miss, double[] xmiss, 
							 double[] xbar, double[] std, double[,] sspz, double[,] rz, out int ncases, 
							  out int ifail)
		{

			// Initialise ncases, will be filled later on...
			ncases = 0;
			// ifail is always written on every path. It is 0 until the call, then the native
			// result, -4000 from a size check, or -9000 for any other exception, such as a null
			// array.
			ifail = 0;

			try
			{
				byte[] errbuf = new byte[200];
				int errbuf_len = 200;
				errbuf_len = errbuf.Length;
				// sorder = 1 selects column-major order. This matches the transposed workspaces.
				int sorder = 1, ldsspz, ldrz, ldx;
				// Work out dimensions if not supplied
				ldx = n;
				ldsspz = m;
				ldrz = m;
				// These size checks are skipped only when x is empty and m is 1. In every other
				// case x must have at least n rows and m columns, or the call stops with -4000
				// before the native routine runs.
				if (x.Length != 0 || (m != 1))
				{
					if (x.GetLength(0) < ldx)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (x.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldx < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// The native routine expects column-major storage with leading dimension ldx, so x
				// is transposed into an [m, ldx] block. For n = 5 and m = 3, x[i, j] lands at flat
				// offset j*5 + i, which is element (i+1, j+1) in the routine's column-major view.
				double[,] x_workspace = new double[m, ldx];

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i = 0; i < ldx; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							x_workspace[j_, i] = x[i, j_];
						}
					}
				}
				// These sign checks on m and the leading dimensions cannot pass for m < 0 here,
				// because allocating x_workspace above with a negative size has already thrown.
				// That error is caught as a general exception with -9000.
				if (m < 0)
				{
					throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldsspz < 0)
				{
					throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (m < 0)
				{
					throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldrz < 0)
				{
					throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				// New arrays start at zero, so any entries the native routine does not write reach
				// the caller as 0.0.
				double[,] sspz_workspace = new double[m, ldsspz];
				double[,] rz_workspace = new double[m, ldrz];
				if (xbar.Length < m)
				{
					throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}
				if (std.Length < m)
				{
					throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}

				// The native routine receives ifail = 1 on entry and overwrites it with its own
				// status. Zero means success.
				ifail = 1;
				// A 4-byte IntPtr means a 32-bit process. The two entry points differ in the
				// argument list: the 32-bit one takes the buffer length as int before ifail, and
				// the 64-bit one takes it as long after ifail. Swapping them would misplace
				// arguments on the stack.
				if (IntPtr.Size == 4) // howto: determine 32/64 bit in .NET
				{
					G02BEFT32( ref sorder,  ref n,  ref m,  x_workspace, ref ldx,  miss,  xmiss,  xbar,  std,  sspz_workspace, ref ldsspz,  rz_workspace, ref ldrz, out ncases,  errbuf,  errbuf_len, ref ifail 
						  );
				}
				else
				{
					G02BEFT64( ref sorder,  ref n,  ref m,  x_workspace, ref ldx,  miss,  xmiss,  xbar,  std,  sspz_workspace, ref ldsspz,  rz_workspace, ref ldrz, out ncases,  errbuf, ref ifail,  (long)errbuf_len 
						  );
				}



				if (ifail != 0)
				{
							string rmessage="";
						string routine_name = "g02be";
						ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
						// The 200-byte error buffer is decoded as ASCII, and unused bytes stay in
						// the string. The regex keeps only runs of letters, digits, dots, plus
						// signs and the range inside the class, so trailing bytes outside those
						// characters do not form tokens.
						string errMess = encoding.GetString(errbuf);
						
						// The token layout is assumed to be fixed: token 1 holds a numeric code,
						// and tokens 3 onward hold the values quoted in the message. Each branch
						// below requires an exact token count as well as a matching ifail, so a
						// message that does not fit all three falls through with an empty
						// rmessage.
						MatchCollection matchList = System.Text.RegularExpressions.Regex.Matches(errMess, @"[a-zA-Z0-9---.\+]+");
						int matchCount = matchList.Count;
						// -399 is tested before the buffer contents, so the licence message is
						// shown whatever the buffer holds.
						if (ifail == -399)
						{
							rmessage = string.Format("Licence Key not found :\n" +
										" The installation creates a 'Request or install license key' menu item \n" +
										" under NAG|TalteRia for .NET in the program files menu.\n" +
										" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
										" Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
						}
						else if (matchCount > 2)
						{
							string routine = matchList[1].Value;
							// int.Parse throws if token 1 is not numeric. That exception is caught
							// below and turns ifail into -9000.
							int routineErrNum = int.Parse(routine);
							if (routine == "99994" && matchCount == 3 && ifail == 4)
							{
								rmessage = string.Format("After observations with missing values were omitted,\n" 
									+ "no cases remained.");
							}
							else if (routine == "99995" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array rz = {0} and m = {1}.\n" 
									+ " Constraint: first dimension of array rz >= m.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99996" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array sspz = {0} and m = {1}.\n" 
									+ " Constraint: first dimension of array sspz >= m.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99997" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" 
									+ " Constraint: first dimension of array x >= n.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99998" && matchCount == 4 && ifail == 2)
							{
								rmessage = string.Format("On entry, m = {0}.\n" 
									+ " Constraint: m >= 2.", matchList[3].Value);
							}
							else if (routine == "99999" && matchCount == 4 && ifail == 1)
							{
								rmessage = string.Format("On entry, n = {0}.\n" 
									+ " Constraint: n >= 2.", matchList[3].Value);
							}
							else if (routine == "99993" && matchCount == 3 && ifail == 5)
							{
								rmessage = string.Format("After observations with missing values were omitted,\n" 
									+ "only one case remained.");
							}
						}
						// The warning is only reported. Execution continues, and the output arrays
						// below are still filled from the workspaces even when ifail is nonzero.
						PrintManager.Warning.Invoke("\n  Message \n" + rmessage +"\n    Call to    " + routine_name + " returned with ifail = " + ifail 
							+ "\n");;

				}
				// The output shape is checked after the native call. If sspz is smaller than m by
				// m, the computed values are not copied, and ifail becomes -4000, replacing the
				// native status.
				if (sspz.Length != 0 || (m != 1))
				{
					if (sspz.GetLength(0) < ldsspz)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (sspz.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldsspz < 0)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				// This copies the transposed result back into row-major order. sspz must have at
				// least m rows and m columns here, or the check above has already thrown.
				if (sspz.GetLength(0) > 0 && sspz.GetLength(1) > 0)
				{
					for (int i = 0; i < ldsspz; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							sspz[i, j_] = sspz_workspace[j_, i];
						}
					}
				}
				// rz follows the same rule as sspz: it needs m rows and m columns unless it is
				// empty and m is 1.
				if (rz.Length != 0 || (m != 1))
				{
					if (rz.GetLength(0) < ldrz)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (rz.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldrz < 0)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				// Copy-back for rz. The native routine fills only the j2 <= j1 triangle, so any
				// other entries come from the zero-initialised workspace.
				if (rz.GetLength(0) > 0 && rz.GetLength(1) > 0)
				{
					for (int i = 0; i < ldrz; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							rz[i, j_] = rz_workspace[j_, i];
						}
					}
				}
			}
			catch (SelteRia exception)
			{
				// Size errors raised in this method carry -4000, and that value becomes the
				// returned ifail.
				ifail = exception.ErrorNumber;
				string routine_name = "g02be";
				PrintManager.Warning.Invoke("\n  Message : " +  exception.Message + "\n   Call to   " + routine_name + " returned with ifail " + ifail 
					+ "\n");
			}
			catch (System.Exception exception2)
			{
				// Any other failure, such as a null argument, an array too short for the native
				// routine to read, or a parse error in the message handling, is reported with
				// -9000.
				ifail = -9000;
				string routine_name = "g02be";
				PrintManager.Warning.Invoke("\n  Message : " +  exception2.Message + "\n    Call to   " + routine_name + " returned with ifail -9000, execution failed. ");
			}
		}


		/// <summary>
		/// g02bf computes means, standard deviations and the
		///     correlation matrix from data with missing values, using a provisional means
		///     algorithm.
		/// </summary>
		/// <param name="n">
		/// n,
		///          Input.
		///          <i>On entry:</i> the number of observations, or cases, <i>n</i>.
		///          <i>Constraint</i>: <i>n</i>&lt;l&gt;&gt;</i>cnt[(j-1)]</i>
		///          at least 2.
		/// </param>
		/// <param name="m">
		/// m,
		///          Input.
		///          <i>On entry:</i> <i>m</i>, the number of variables.
		///          <i>Constraint</i>: m at least 1; if m=1 only the mean is computed.
		/// </param>
		/// <param name="x">
		/// x[ldx,m],
		///          Input.
		///          <i>On entry:</i> <tt>x[(i-1) + (j-1)*ldx]</tt> must contain the
		///          <i>i</i>th value of the variable x<i><sub>j</sub></i>, for
		///          <i>j</i> = 1,2,...,m, and for <i>i</i> = 1,2,...,n.
		///          <i>Constraint</i>: in each position a valid value or missing
		///          value code should be entered.
		/// </param>
		/// <param name="miss">
		/// miss[m],
		///          Input.
		///          <i>On entry:</i> miss[<i>j</i>-1] identifies the missing
		///          value code for the variable x<i><sub>j</sub></i>, for
		///          <i>j</i> = 1,2,...,m.
		///          miss[<i>j</i>-1] = 1, 2 or 3; indicates the associated missing
		///          value code are to be interpreted as:
		///          1 missing value = xmiss[<i>j</i>-1], i.e.,
		///          xmiss[<i>j</i>-1 + (1-1)*m];
		///          2 missing value = xmiss[m + <i>j</i>-1], i.e.,
		///          xmiss[<i>j</i>-1 + (2-1)*m];
		///          3 missing values = xmiss[<i>j</i> - 1] and
		///          xmiss[m + <i>j</i> - 1], i.e., xmiss[<i>j</i>-1 + (1-1)*m] and
		///          xmiss[<i>j</i>-1 + (2-1)*m]. Any non-missing values must be 0.
		///          <i>Constraint</i>: 0&lt;l&gt;&lt;=</i>miss[(j-1)]
		///          at least 2.
		/// </param>
		/// <param name="xmiss">
		/// xmiss[2*m],
		///          Input.
		///          <i>On entry:</i> xmiss[<i>j</i>-1 + (<i>p</i>-1)*m] should
		///          contain the <i>p</i>th missing value for the jth
		///          variable, for <i>j</i> = 1,2,...,m and <i>p</i> = 1,2.
		///          <i>Constraint</i>: each value of
		///          x[(<i>i</i>-1) + (<i>j</i>-1)*ldx] which does not correspond to a valid
		///          value in miss[<i>m</i>] must differ from the associated missing
		///          values parameters xmiss[<i>j</i>-1 + (<i>p</i>-1)*m],
		///          where <i>p</i> = 1, 2 for <i>j</i> = 1,2,...,m and
		///          <i>i</i> = 1,2,...,n.
		/// </param>
		/// <param name="xbar">
		/// xbar[m],
		///          Output.
		///          <i>On exit:</i> xbar[<i>j</i>-1] contains the mean of variable
		///          <i>j</i>, for <i>j</i> = 1,2,...,m, based on any completely observed
		///          cases.
		/// </param>
		/// <param name="std">
		/// std[m],
		///          Output.
		///          <i>On exit:</i> std[<i>j</i>-1] contains the standard deviation of
		///          variable <i>j</i>, for <i>j</i> = 1,2,...,m.
		/// </param>
		/// <param name="sspz">
		/// sspz[ldsspz,m],
		///          Output.
		///          <i>On exit:</i> <tt>sspz[(j1-1) + (j2-1)*ldsspz]</tt> contains the
		///          sums of squares sspz[<i>j</i>1-1 + (<i>j</i>2-1)*ldsspz]
		///          and cross-products of deviations about the mean,
		///          SS(<i>x</i><i><sub>j</sub></i><sub>1</sub>,
		///          <i>x</i><i><sub>j</sub></i><sub>2</sub>),
		///          based on any completely observed cases, <i>j</i>1 = 1,2,...,m and
		///          <i>j</i>2 = 1,2,...,<i>j</i>1.
		/// </param>
		/// <param name="rz">
		/// rz[ldz,m],
		///          Output.
		///          <i>On exit:</i> <tt>rz[(j1-1) + (j2-1)*ldrz]</tt>, contains
		///          the correlation coefficient, r[(<i>j</i>1-1) + (<i>j</i>2-1)*ldrz],
		///          between the variables x<i><sub>j</sub></i><sub>1</sub>
		///          and
		///          x<i><sub>j</sub></i><sub>2</sub>,  for <i>j</i>1 =
		///          1,2,...,m and <i>j</i>2 = 1,2,...,<i>j</i>1, with
		///          r[(<i>j</i>1-1) + (<i>j</i>1-1)*ldrz] set to the standard
		///          deviation, std[<i>j</i>1-1], if
		///          x<i><sub>j</sub></i><sub>1</sub> is a constant. For
		///          m&lt;l&gt;&lt;</i>=</i>1, r[<i>j</i>1-1 + (<i>j</i>2-1)*ldrz]=0.0.
		/// </param>
		/// <param name="ncases">
		/// ncases,
		///          Output.
		///          <i>On exit:</i> the number of cases without any missing
		///          values.  This is the effective sample size for all the variables.
		/// </param>
		/// <param name="cnt">
		/// cnt[ldcnt,m],
		///          Output.
		///          <i>On exit:</i> <tt>cnt[(i-1) + (j-1)*ldcnt</tt> contains the count,
		///          <i>n</i>&lt;sub&gt;j&lt;/sub&gt;, of the number of observations remaining
		///          after any observations containing a missing value for <i>x</i>&lt;sub&gt;j&lt;/sub&gt; have been removed.
		/// </param>
		/// <param name="ifail">
		/// ifail,
		///          Input/Output.
		///          <i>On entry:</i> ifail must be set to
		///          0, -1  or 1. If you are unfamiliar
		///          with this parameter you should refer to Section 3.3 in
		/// the Essential
		///          Introduction for details.
		///          For environments where it might be inappropriate to
		///          halt program execution when an error is detected, the value
		///          -1 or 1 is recommended. If the
		///          output of error messages is undesirable, then the
		///          value 1 is recommended. Otherwise, if you are
		///          not familiar with this parameter, the recommended value is
		///          0. When the value -1 or
		///          1 is used it is essential to test the
		///          value of ifail
		/// on exit.
		///          <i>On exit:</i> ifail = 0
		///          unless you are using and
		///          its associated language interface, in which case
		///          ifail = 1 after a successful call to
		///          g02bf. Unless the routine detects an error or a
		///          warning has been flagged (see Section 3.4 in the Essential
		///    Introduction).
		/// </param>
		///-
		public static void g02bf(int n, int m, double[,] x, int[] miss, double[] xmiss, 
							 double[] xbar, double[] std, double[,] sspz, double[,] rz, out int ncases, 
							 double[,] cnt, out int ifail)
		{

			// Initialise ncases, will be filled later on...
			ncases = 0;
			ifail = 0;

			try
			{
				byte[] errbuf = new byte[200];
				int errbuf_len = 200;
				errbuf_len = errbuf.Length;
				int sorder = 1, ldcnt, ldsspz, ldrz, ldx;
				// Work out dimensions if not supplied
				ldx = n;
				ldsspz = m;
				ldrz = m;
				// cnt is laid out m by m, like sspz and rz. Its leading dimension is also m.
				ldcnt = m;
				// The x shape checks run unless x is empty and m is 1. Otherwise x needs at least
				// n rows and m columns.
				if (x.Length != 0 || (m != 1))
				{
					if (x.GetLength(0) < ldx)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (x.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldx < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// x is transposed into column-major layout with leading dimension ldx = n, as in
				// g02be. For n = 4 and m = 2, x[3, 1] is stored at flat offset 1*4 + 3 = 7.
				double[,] x_workspace = new double[m, ldx];

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i = 0; i < ldx; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							x_workspace[j_, i] = x[i, j_];
						}
					}
				}
				// A negative m has already thrown when x_workspace was allocated, so these checks
				// only matter for the derived leading dimensions.
				if (m < 0)
				{
					throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldsspz < 0)
				{
					throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (m < 0)
				{
					throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldrz < 0)
				{
					throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (m < 0)
				{
					throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldcnt < 0)
				{
					throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				double[,] sspz_workspace = new double[m, ldsspz];
				double[,] rz_workspace = new double[m, ldrz];
				// cnt is passed as a double workspace and transposed back the same way as the
				// other outputs.
				double[,] cnt_workspace = new double[m, ldcnt];
				if (xbar.Length < m)
				{
					throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}
				if (std.Length < m)
				{
					throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}

				// Same convention as g02be: ifail = 1 on entry, and the native status replaces it.
				ifail = 1;
				// The argument order differs by bitness. In 64-bit, the buffer length is a long
				// placed after ifail.
				if (IntPtr.Size == 4) // howto: determine 32/64 bit in .NET
				{
					G02BFFT32( ref sorder,  ref n,  ref m,  x_workspace, ref ldx,  miss,  xmiss,  xbar,  std,  sspz_workspace, ref ldsspz,  rz_workspace, ref ldrz, out ncases,  cnt_workspace, ref ldcnt,  errbuf,  errbuf_len, ref ifail 
						  );
				}
				else
				{
					G02BFFT64( ref sorder,  ref n,  ref m,  x_workspace, ref ldx,  miss,  xmiss,  xbar,  std,  sspz_workspace, ref ldsspz,  rz_workspace, ref ldrz, out ncases,  cnt_workspace, ref ldcnt,  errbuf, ref ifail,  (long)errbuf_len 
						  );
				}



				if (ifail != 0)
				{
							string rmessage="";
						string routine_name = "g02bf";
						ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
						string errMess = encoding.GetString(errbuf);
						
						// The native error text is split into tokens. Each branch needs the exact
						// token count, ifail and code to produce a message. Otherwise the warning
						// carries an empty message body.
						MatchCollection matchList = System.Text.RegularExpressions.Regex.Matches(errMess, @"[a-zA-Z0-9---.\+]+");
						int matchCount = matchList.Count;
						if (ifail == -399)
						{
							rmessage = string.Format("Licence Key not found :\n" +
										" The installation creates a 'Request or install license key' menu item \n" +
										" under NAG|TalteRia for .NET in the program files menu.\n" +
										" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
										" Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
						}
						else if (matchCount > 2)
						{
							string routine = matchList[1].Value;
							// A non-numeric token 1 makes int.Parse throw, which becomes ifail
							// -9000.
							int routineErrNum = int.Parse(routine);
							// Here the code in token 1 is paired with different ifail values than
							// in g02be. For example, the cnt dimension error is tested with ifail
							// 3, and the too-few-cases case with ifail 4.
							if (routine == "99994" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array cnt = {0} and m = {1}.\n" 
									+ " Constraint: first dimension of array cnt >= m.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99995" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array rz = {0} and m = {1}.\n" 
									+ " Constraint: first dimension of array rz >= m.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99996" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array sspz = {0} and m = {1}.\n" 
									+ " Constraint: first dimension of array sspz >= m.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99997" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" 
									+ " Constraint: first dimension of array x >= n.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99998" && matchCount == 4 && ifail == 2)
							{
								rmessage = string.Format("On entry, m = {0}.\n" 
									+ " Constraint: m >= 2.", matchList[3].Value);
							}
							else if (routine == "99999" && matchCount == 4 && ifail == 1)
							{
								rmessage = string.Format("On entry, n = {0}.\n" 
									+ " Constraint: n >= 2.", matchList[3].Value);
							}
							else if (routine == "99993" && matchCount == 3 && ifail == 4)
							{
								rmessage = string.Format("After observations with missing values were omitted,\n" 
									+ "fewer than two cases remained.");
							}
						}
						// Only a warning is raised. The copy-back below still runs on a nonzero
						// ifail.
						PrintManager.Warning.Invoke("\n  Message \n" + rmessage +"\n    Call to    " + routine_name + " returned with ifail = " + ifail 
							+ "\n");;

				}
				// Output sizes are verified only after the native routine has run. A short sspz,
				// rz or cnt discards the results and sets ifail to -4000.
				if (sspz.Length != 0 || (m != 1))
				{
					if (sspz.GetLength(0) < ldsspz)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (sspz.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldsspz < 0)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				if (sspz.GetLength(0) > 0 && sspz.GetLength(1) > 0)
				{
					for (int i = 0; i < ldsspz; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							sspz[i, j_] = sspz_workspace[j_, i];
						}
					}
				}
				if (rz.Length != 0 || (m != 1))
				{
					if (rz.GetLength(0) < ldrz)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (rz.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldrz < 0)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				if (rz.GetLength(0) > 0 && rz.GetLength(1) > 0)
				{
					for (int i = 0; i < ldrz; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							rz[i, j_] = rz_workspace[j_, i];
						}
					}
				}
				// cnt needs m rows and m columns unless it is empty and m is 1.
				if (cnt.Length != 0 || (m != 1))
				{
					if (cnt.GetLength(0) < ldcnt)
					{
						throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (cnt.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldcnt < 0)
					{
						throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				// This transposes the counts back into the caller's row-major array.
				if (cnt.GetLength(0) > 0 && cnt.GetLength(1) > 0)
				{
					for (int i = 0; i < ldcnt; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							cnt[i, j_] = cnt_workspace[j_, i];
						}
					}
				}
			}
			catch (SelteRia exception)
			{
				// The SelteRia error number, -4000 for the size checks here, becomes ifail.
				ifail = exception.ErrorNumber;
				string routine_name = "g02bf";
				PrintManager.Warning.Invoke("\n  Message : " +  exception.Message + "\n   Call to   " + routine_name + " returned with ifail " + ifail 
					+ "\n");
			}
			catch (System.Exception exception2)
			{
				// Anything else, including null arrays, is reported as -9000.
				ifail = -9000;
				string routine_name = "g02bf";
				PrintManager.Warning.Invoke("\n  Message : " +  exception2.Message + "\n    Call to   " + routine_name + " returned with ifail -9000, execution failed. ");
			}
		}


		/// <summary>
		/// g02bg computes means, standard deviations and sums of
		///     squares and cross-products of deviations from means from a subset of a data
		///     matrix, omitting any cases with missing values, using a West updating
		///     algorithm.
		/// </summary>
		/// <param name="n">
		/// n,
		///          Input.
		///          <i>On entry:</i> the number of observations, or cases, <i>n</i>.
		///          <i>Constraint</i>: <i>n</i> at least 2 when the correlation coefficients are to be computed.
		/// </param>
		/// <param name="m">
		/// m,
		///          Input.
		///          <i>On entry:</i> <i>m</i>, the number of variables in x being considered.
		///          <i>Constraint</i>: <i>m</i>&lt;l&gt;&gt;</i>nvars</i>, at least 2.
		/// </param>
		/// <param name="x">
		/// x[ldx,m],
		///          Input.
		///          <i>On entry:</i> the data value associated with observation (or case)
		///          <i>i</i> for the variable in column <i>k</i> of x,
		///          x<sub>ik</sub>, for <i>i</i> = 1,2,...,n and <i>k</i> = 1,2,...,m,
		///          where <i>k</i> belongs to list kvar.
		///          <i>Constraint</i>: no checks are made on the contents of array x.
		/// </param>
		/// <param name="nvars">
		/// nvars,
		///          Input.
		///          <i>On entry:</i> <i>nvars</i>, the number of variables
		///          to be selected from x. Only the columns of x corresponding to the
		///          variables as indicated by the indices stored in kvar are included
		///          in the matrices moved through update.
		///          <i>Constraint:</i> 2&lt;l&gt;&lt;</i>nvars&lt;l&gt;&lt;</i>m.
		/// </param>
		/// <param name="kvar">
		/// kvar[nvars],
		///          Input.
		///          <i>On entry:</i> kvar[<i>i</i>-1], for <i>i</i> = 1, 2,...,
		///          <i>nvars</i>, must contain unique numbers representing the selected
		///          columns in x to be used.
		///          <i>Constraint</i>: 1&lt;l&gt;&lt;=</i>kvar[i-1]&lt;l&gt;&lt;=</i>m
		///          at least, for all <i>i</i> = 1, 2,...,<i>nvars</i>.
		/// </param>
		/// <param name="xbar">
		/// xbar[nvars],
		///          Output.
		///          <i>On exit:</i> the mean of variable indexed by kvar, for example,
		///          xbar[<i>k</i>-1] contains the mean of the variable held in the
		///          column <i>k</i> of x.
		/// </param>
		/// <param name="std">
		/// std[nvars],
		///          Output.
		///          <i>On exit:</i> <tt>std[k-1]</tt> contains the standard deviation of the
		///          variable held in column <i>k</i> of x.
		/// </param>
		/// <param name="ssp">
		/// ssp[ldssp,nvars],
		///          Output.
		///          <i>On exit:</i> <tt>ssp[k1 + k2*ldssp]</tt> contains the
		///          sums of squares and cross-products of deviations from means for
		///          the variables held in columns <i>k</i>1 and <i>k</i>2
		///          of x, i.e., SS(<i>x</i><sub>ik1</sub>,
		///          <i>x</i><sub>ik2</sub>).
		/// </param>
		/// <param name="r">
		/// r[ldr,nvars],
		///          Output.
		///          <i>On exit:</i> <tt>r[k1 + k2*ldr]</tt> contains the
		///          correlation coefficient, r[<i>k</i>1, <i>k</i>2],
		///          between the variables held in columns <i>k</i>1 and
		///          <i>k</i>2 of x, for <i>k</i>1 = 1,2,...,nvars and
		///          <i>k</i>2 = 1,2,...,<i>k</i>1, with r[<i>k</i>1,<i>k</i>1]
		///          set to the standard deviation, std[<i>k1</i>-1] if the
		///          variable held in column <i>k</i>1 is a constant.
		/// </param>
		/// <param name="ifail">
		/// ifail,
		///          Input/Output.
		///          <i>On entry:</i> ifail must be set to
		///          0, -1  or 1. If you are unfamiliar
		///          with this parameter you should refer to Section 3.3 in
		/// the Essential
		///          Introduction for details.
		///          For environments where it might be inappropriate to
		///          halt program execution when an error is detected, the value
		///          -1 or 1 is recommended. If the
		///          output of error messages is undesirable, then the
		///          value 1 is recommended. Otherwise, if you are
		///          not familiar with this parameter, the recommended value is
		///          0. When the value -1 or
		///          1 is used it is essential to test the
		///          value of ifail
		/// on exit.
		///          <i>On exit:</i> ifail = 0
		///          unless you are using and
		///          its associated language interface, in which case
		///          ifail = 1 after a successful call to
		///          g02bg. Unless the routine detects an error or a
		///          warning has been flagged (see Section 3.4 in the Essential
		///    Introduction).
		/// </param>
		///-
		public static void g02bg(int n, int m, double[,] x, int nvars, int[] kvar, 
							 double[] xbar, double[] std, double[,] ssp, double[,] r, out int ifail)
		{

			// g02bg has no ncases output. ifail alone is set before the try so it is defined on
			// every path.
			ifail = 0;

			try
			{
				byte[] errbuf = new byte[200];
				int errbuf_len = 200;
				errbuf_len = errbuf.Length;
				int sorder = 1, ldssp, ldr, ldx;
				// Work out dimensions if not supplied
				ldx = n;
				// ssp and r are sized nvars by nvars, not m by m, because only the selected
				// variables appear in them.
				ldssp = nvars;
				ldr = nvars;
				// x must hold at least n rows and m columns unless it is empty and m is 1.
				if (x.Length != 0 || (m != 1))
				{
					if (x.GetLength(0) < ldx)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (x.GetLength(1) < m)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldx < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (m < 0)
					{
						throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}
				// The whole m-column x is transposed, not just the kvar columns, because the
				// native routine selects columns itself by kvar.
				double[,] x_workspace = new double[m, ldx];

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
				{
					for (int i = 0; i < ldx; i++)
					{
						for (int j_ = 0; j_ < m; j_++)
						{
							x_workspace[j_, i] = x[i, j_];
						}
					}
				}
				// A negative nvars is rejected here, before the workspaces are allocated. An nvars
				// larger than m is left to the native routine, which reports it through the
				// nvars-and-m message below.
				if (nvars < 0)
				{
					throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldssp < 0)
				{
					throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (nvars < 0)
				{
					throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				if (ldr < 0)
				{
					throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
				}
				// Workspaces are nvars by nvars in column-major layout. For nvars = 3, element
				// (k1, k2) sits at flat offset (k2-1)*3 + (k1-1).
				double[,] ssp_workspace = new double[nvars, ldssp];
				double[,] r_workspace = new double[nvars, ldr];
				if (xbar.Length < nvars)
				{
					throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}
				if (std.Length < nvars)
				{
					throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
				}

				// ifail = 1 on entry, as in the other wrappers.
				ifail = 1;
				// The 32-bit and 64-bit entry points differ in where the buffer length goes and in
				// its width.
				if (IntPtr.Size == 4) // howto: determine 32/64 bit in .NET
				{
					// kvar is passed straight through without a local range or uniqueness check.
					// Out-of-range entries are reported by the native routine through the kvar
					// message below.
					G02BGFT32( ref sorder,  ref n,  ref m,  x_workspace, ref ldx, ref nvars,  kvar,  xbar,  std,  ssp_workspace, ref ldssp,  r_workspace, ref ldr,  errbuf,  errbuf_len, ref ifail 
						  );
				}
				else
				{
					G02BGFT64( ref sorder,  ref n,  ref m,  x_workspace, ref ldx, ref nvars,  kvar,  xbar,  std,  ssp_workspace, ref ldssp,  r_workspace, ref ldr,  errbuf, ref ifail,  (long)errbuf_len 
						  );
				}



				if (ifail != 0)
				{
							string rmessage="";
						string routine_name = "g02bg";
						ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
						string errMess = encoding.GetString(errbuf);
						
						MatchCollection matchList = System.Text.RegularExpressions.Regex.Matches(errMess, @"[a-zA-Z0-9---.\+]+");
						int matchCount = matchList.Count;
						if (ifail == -399)
						{
							rmessage = string.Format("Licence Key not found :\n" +
										" The installation creates a 'Request or install license key' menu item \n" +
										" under NAG|TalteRia for .NET in the program files menu.\n" +
										" The TalteRia for .NET requires you to get the licence before you start using it.\n" +
										" Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
						}
						else if (matchCount > 2)
						{
							string routine = matchList[1].Value;
							// A non-numeric token 1 throws here and ends as ifail -9000.
							int routineErrNum = int.Parse(routine);
							// This kvar branch expects six tokens: the entry index, the kvar value
							// and m, at positions 3 to 5.
							if (routine == "99994" && matchCount == 6 && ifail == 4)
							{
								rmessage = string.Format("On entry, I_vardef = {0}, kvar[(I_vardef)-1] = {1} and\n" 
									+ " m = {2}.\n" 
									+ " Constraint: kvar[(I_vardef)-1] >= 1 and kvar[(I_vardef)-1] <= m.", 
									matchList[3].Value, matchList[4].Value, matchList[5].Value);
							}
							else if (routine == "99995" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array r = {0} and nvars = {1}.\n" 
									+ " Constraint: first dimension of array r >= nvars.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99996" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array ssp = {0} and nvars = {1}.\n" 
									+ " Constraint: first dimension of array ssp >= nvars.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99997" && matchCount == 5 && ifail == 3)
							{
								rmessage = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" 
									+ " Constraint: first dimension of array x >= n.", 
									matchList[3].Value, matchList[4].Value);
							}
							else if (routine == "99998" && matchCount == 5 && ifail == 2)
							{
								// nvars must lie between 2 and m inclusive. Both values are taken
								// from the message tokens.
								rmessage = string.Format("On entry, nvars = {0} and m = {1}.\n" 
									+ " Constraint: nvars >= 2 and nvars <= m.", matchList[3].Value, 
									matchList[4].Value);
							}
							else if (routine == "99999" && matchCount == 4 && ifail == 1)
							{
								rmessage = string.Format("On entry, n = {0}.\n" 
									+ " Constraint: n >= 2.", matchList[3].Value);
							}
						}
						// The status is reported, but the outputs are still copied below.
						PrintManager.Warning.Invoke("\n  Message \n" + rmessage +"\n    Call to    " + routine_name + " returned with ifail = " + ifail 
							+ "\n");;

				}
				// This check uses nvars, not m. ssp needs at least nvars rows and columns unless
				// it is empty and nvars is 1. A failure here replaces the native ifail with -4000.
				if (ssp.Length != 0 || (nvars != 1))
				{
					if (ssp.GetLength(0) < ldssp)
					{
						throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ssp.GetLength(1) < nvars)
					{
						throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldssp < 0)
					{
						throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (nvars < 0)
					{
						throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				// This transposes ssp back to row-major order across nvars columns.
				if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
				{
					for (int i = 0; i < ldssp; i++)
					{
						for (int j_ = 0; j_ < nvars; j_++)
						{
							ssp[i, j_] = ssp_workspace[j_, i];
						}
					}
				}
				// r is checked with the same nvars rule as ssp.
				if (r.Length != 0 || (nvars != 1))
				{
					if (r.GetLength(0) < ldr)
					{
						throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (r.GetLength(1) < nvars)
					{
						throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
					}
					if (ldr < 0)
					{
						throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
					}
					if (nvars < 0)
					{
						throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
					}
				}

				// Entries outside the triangle that the native routine writes keep the workspace's
				// initial zeros.
				if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
				{
					for (int i = 0; i < ldr; i++)
					{
						for (int j_ = 0; j_ < nvars; j_++)
						{
							r[i, j_] = r_workspace[j_, i];
						}
					}
				}
			}
			catch (SelteRia exception)
			{
				// Size errors raised in this method set ifail to -4000.
				ifail = exception.ErrorNumber;
				string routine_name = "g02bg";
				PrintManager.Warning.Invoke("\n  Message : " +  exception.Message + "\n   Call to   " + routine_name + " returned with ifail " + ifail 
					+ "\n");
			}
			catch (System.Exception exception2)
			{
				// Null arrays and other runtime errors set ifail to -9000.
				ifail = -9000;
				string routine_name = "g02bg";
				PrintManager.Warning.Invoke("\n  Message : " +  exception2.Message + "\n    Call to   " + routine_name + " returned with ifail -9000, execution failed. ");
			}
		}
	}}
