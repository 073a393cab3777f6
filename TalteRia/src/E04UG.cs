/*
 * Runs a native sparse nonlinear solver (the E04UGF entry point) on managed arrays and reports any
 * failure as a warning. It normalises the start flag to one uppercase character and packs the
 * fixed-width text arguments. It then wraps the caller's confun and objfun in two helper methods
 * that move data between native buffers and managed arrays on each callback. The 32-bit or 64-bit
 * entry point is chosen from the pointer size. A nonzero ifail is turned into text by splitting
 * the native error buffer into tokens and matching the second token, the token count and ifail
 * against a fixed table.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using TalteRia;

namespace TalteRia
{
	public static partial class E04
	{
	public static void e04ug(E04UG_CONFUN confun, E04UG_OBJFUN objfun, Int32 n, Int32 m, Int32 ncnln, Int32 nonln, Int32 njnln, Int32 iobj, Int32 nnz, double[] a, Int32[] ha, Int32[] ka, double[] bl, double[] bu, string start, Int32 nname, string[] names, ref Int32 ns, double[] xs, Int32[] istate, double[] clamda, out Int32 miniz, out Int32 minz, out Int32 ninf, out double sinf, out double obj, Int32[] iz, double[] z, e04ugOptions options, out Int32 ifail)
	{
		// All out parameters are zeroed before the try block, so they are assigned even when an
		// exception skips the native call; the catch blocks then overwrite only ifail.
		miniz = 0;
		minz = 0;
		ninf = 0;
		sinf = 0.0;
		obj = 0.0;
		ifail = 0;
		try {
		// The native routine writes its error text into this 200-byte buffer; it is decoded as
		// ASCII only when ifail comes back nonzero.
		byte[] errbuf = new byte[200];
		Int32 errbuf_len = 200;
		// leniz and lenz are taken from the actual array lengths rather than supplied by the
		// caller; the error table shows the native side wants leniz >= max(500, m + n) and a z
		// length of at least 500.
		Int32 leniz = iz.GetLength(0);
		// These one-element arrays reach the native call only as pass-through arguments; the
		// helper methods receive them as pointers but never hand them to confun or objfun.
		Int32[] iuser = new Int32[1];
		double[] ruser = new double[1];

		// An empty start becomes a single space; otherwise only its first character is kept and
		// uppercased, so "warm" is sent as "W". The error table shows the solver accepts only C or
		// W.
		if (start.Length == 0) {
			start = " ";
		}
		else {
			start = start.Substring(0, 1).ToUpper();
		}
		string routine_name = "E04UGF"; 
		Byte[] start_byteArray = new Byte[1];
		Byte[] start_byteArray1 = MelraFen.GetByteArrayFromString(start, 1, start_byteArray);
		Byte[] routine_name_byteArray = new Byte[6];
		Byte[] routine_name_byteArray1 = MelraFen.GetByteArrayFromString(routine_name, 6, routine_name_byteArray);
		Int32 lenz = z.GetLength(0);
		Int32 start_len = 1;
		Int32 names_element_len = 8;
		Int32 routine_name_len = 6;
		// Each name occupies exactly 8 bytes in one flat buffer, so nname = 3 gives 24 bytes; the
		// error table requires nname to be 1 or n + m.
		Byte[] names_byteArray1 = new Byte[nname * 8];
		Byte[] names_byteArray2 =  MelraFen.GetByteArrayFromStringArray(names, nname, names_element_len, names_byteArray1);

		// The native code calls these helpers rather than confun and objfun directly, passing the
		// user delegate back in so the helper can copy the arrays around the call.
		E04UG_CONFNH confnh = new E04UG_CONFNH(confnh_e04ug_helper_delegate_method);
		E04UG_OBJFNH objfnh = new E04UG_OBJFNH(objfnh_e04ug_helper_delegate_method);

		// ifail goes in as 1 by reference and is replaced by the native result; a nonzero value
		// afterwards selects the message path below.
		ifail = 1;
		// A 4-byte IntPtr means a 32-bit process. Both entry points get the same values, but the
		// 32-bit one takes each string length right after its buffer, and the 64-bit one takes all
		// four lengths at the end.
		if (IntPtr.Size == 4) {
			E04UGFT32(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, confun, confnh, objfun, objfnh, ref n, ref m, ref ncnln, ref nonln, ref njnln, ref iobj, ref nnz, a, ha, ka, bl, bu, start_byteArray1, start_len, ref nname, names_byteArray2, names_element_len, ref ns, xs, istate, clamda, out miniz, out minz, out ninf, out sinf, out obj, iz, ref leniz, z, ref lenz, iuser, ruser, options.lwsav, options.iwsav, options.rwsav, routine_name_byteArray1, routine_name_len, errbuf, errbuf_len, ref ifail);
		} else {
			E04UGFT64(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, confun, confnh, objfun, objfnh, ref n, ref m, ref ncnln, ref nonln, ref njnln, ref iobj, ref nnz, a, ha, ka, bl, bu, start_byteArray1, ref nname, names_byteArray2, ref ns, xs, istate, clamda, out miniz, out minz, out ninf, out sinf, out obj, iz, ref leniz, z, ref lenz, iuser, ruser, options.lwsav, options.iwsav, options.rwsav, routine_name_byteArray1, errbuf, ref ifail, start_len, names_element_len, routine_name_len, errbuf_len);
		}
		// The error text is decoded as ASCII and cut into tokens. Token 1 is the message position,
		// the token count picks the variant, and tokens 3 onward fill the placeholders.
		if (ifail != 0) {
			string msssg = "";
			string funname = "e04ug";
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			string errbufText = enc.GetString(errbuf);
			// Tokens are runs of letters, digits and a few punctuation characters, so spaces, line
			// breaks and the zero bytes padding the 200-byte buffer only separate tokens.
			MatchCollection matches = Regex.Matches(errbufText, @"[a-zA-Z0-9---.\+]+");
			int matchnum = matches.Count;

			// The -399 case is checked first and does not depend on the buffer, so it gets its
			// message even when the text has too few tokens.
			if (ifail == -399) {
				msssg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item " +
				 "\n under Numerix|Numerix Solvers for .NET in the program files menu.\n The Numerix Solvers for .NET requires you to get the licence before " +
				 "you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
			}
			else if (matchnum > 2) {
				// At least three tokens are needed, and tokens 0 and 2 are never read. For
				// example, with ifail = 7 and tokens [t0, "12", t2, "300", "50", "600"], matchnum
				// is 6 and the leniz message shows 300, 50 and 600.
				string pos = matches[1].Value;
				// If token 1 is not an integer, Int32.Parse throws and the general catch below
				// reports ifail -9000 instead of a message.
				Int32 ret = Int32.Parse(pos);
				// pos is compared as a string, so "1" and "10" never match each other. Each branch
				// tests exact values, so their order does not change which one fires.
				if (pos == "1" && matchnum == 3  && ifail == 1 ) {
					msssg = String.Format("Infeasible problem, nonlinear infeasibilities minimized.");
				}
				else if (pos == "2" && matchnum == 3  && ifail == 1 ) {
					msssg = String.Format("No feasible point for the nonlinear constraints.");
				}
				else if (pos == "3" && matchnum == 3  && ifail == 1 ) {
					msssg = String.Format("No feasible point for the linear constraints.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 2 ) {
					msssg = String.Format("The problem is unbounded (or badly scaled).");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 3 ) {
					msssg = String.Format("Violation Limit exceeded. The problem may be unbounded.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 4 ) {
					msssg = String.Format("Major Iteration Limit exceeded.");
				}
				else if (pos == "2" && matchnum == 3  && ifail == 4 ) {
					msssg = String.Format("Minor Iteration Limit exceeded.");
				}
				else if (pos == "3" && matchnum == 3  && ifail == 4 ) {
					msssg = String.Format("Iteration Limit exceeded.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 5 ) {
					msssg = String.Format("Feasible solution, but requested accuracy could not be achieved.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 6 ) {
					msssg = String.Format("The value of the optional parameter Superbasics Limit is too small.");
				}
				else if (pos == "1" && matchnum == 4  && ifail == 7 ) {
					// For ifail 7 the token count is three plus the number of placeholders. "18"
					// needs 7 tokens for its four values, and "26" and "27" need 8 for five.
					msssg = String.Format("On entry, start = '{0}'.\n Constraint: start = C , W.", matches[3].Value);
				}
				else if (pos == "10" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, iobj = {0}, ncnln = {1}\nand m = {2}.\n Constraint: ncnln < iobj <= m."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "11" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, nname = {0}, n = {1}\nand m = {2}.\n Constraint: nname = 1 or nname = n + m."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "12" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, leniz = {0}, n = {1}\nand m = {2}.\n Constraint: leniz >= Math.Max(500,( m + n))."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "13" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, dimension of array z = {0}.\n Constraint: dimension of array z >= 500.", matches[3].Value);
				}
				else if (pos == "14" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, m = {0} and\n ha[({1})-1] = {2}.\n Constraint: 1 <= ha[j] <= m for all j."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "15" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, ka[(1)-1] = {0}.\n Constraint: ka[(1)-1] = 1.", matches[3].Value);
				}
				else if (pos == "16" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, n + 1 = {0}, ka[( n + 1)-1] = {1}\nand nnz + 1 = {2}.\n Constraint: ka[( n + 1)-1] = nnz + 1."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "17" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, ka[({0})-1] = {1}.\n Constraint: ka[j] >= 1 for all j.", matches[3].Value, matches[4].Value);
				}
				else if (pos == "18" && matchnum == 7  && ifail == 7 ) {
					msssg = String.Format("On entry, m = {0}, ka[(j + 1)-1] = {1} and\n ka[(j)-1] = {2}, for j = {3}."
		+ "\n Constraint: 0 <= ka[j + 1] - ka[j] <= m for all j.", matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value);
				}
				else if (pos == "19" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, duplicate element found in row {0},\ncolumn {1}.", matches[3].Value, matches[4].Value);
				}
				else if (pos == "2" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", matches[3].Value);
				}
				else if (pos == "20" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, start = C and\n istate[({0})-1] = {1}.\n Constraint: if start = C then istate[i] >= 0 for all i."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "21" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, start = C and\n istate[({0})-1] = {1}.\n Constraint: if start = C then istate[i] <= 5 for all i."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "22" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, start = W and\n istate[({0})-1] = {1}.\n Constraint: if start = W then istate[i] >= 0 for all i."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "23" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, start = W and\n istate[({0})-1] = {1}.\n Constraint: if start = W then istate[i] <= 3 for all i."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "24" && matchnum == 7  && ifail == 7 ) {
					msssg = String.Format("On entry, n = {0},\n iobj = {1},\n bl[( n + Math.Abs( iobj) )-1] = {2} and\nbigbnd = {3}."
		+ "\n Constraint: bl[( n + Math.Abs( iobj) )-1] <= ( - bigbnd).", matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value);
				}
				else if (pos == "25" && matchnum == 7  && ifail == 7 ) {
					msssg = String.Format("On entry, n = {0},\n iobj = {1},\n bu[( n + Math.Abs( iobj) )-1] = {2} and\nbigbnd = {3}."
		+ "\n Constraint: bu[( n + Math.Abs( iobj) )-1] >= bigbnd.", matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value);
				}
				else if (pos == "26" && matchnum == 8  && ifail == 7 ) {
					msssg = String.Format("On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,"
		+ "\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.", matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);

				}
				else if (pos == "27" && matchnum == 8  && ifail == 7 ) {
					msssg = String.Format("On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2} and\n bu[({3})-1] = {4}."
	, matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);

				}
				else if (pos == "3" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, m = {0}.\n Constraint: m >= 1.", matches[3].Value);
				}
				else if (pos == "4" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, nnz = {0}, n = {1}\nand m = {2}.\n Constraint: 1 <= nnz <= n* m."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "5" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, ncnln = {0} and\n m = {1}.\n Constraint: 0 <= ncnln <= m."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "6" && matchnum == 5  && ifail == 7 ) {
					msssg = String.Format("On entry, nonln = {0} and\n n = {1}.\n Constraint: 0 <= nonln <= n."
	, matches[3].Value, matches[4].Value);

				}
				else if (pos == "7" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, ncnln = 0 and njnln = {0}.\n Constraint: if ncnln = 0 then nonln = 0.", matches[3].Value);
				}
				else if (pos == "8" && matchnum == 6  && ifail == 7 ) {
					msssg = String.Format("On entry, njnln = {0}, n = {1}\nand ncnln = {2}.\n Constraint: if ncnln > 0 then 1 <= njnln <= n."
	, matches[3].Value, matches[4].Value, matches[5].Value);

				}
				else if (pos == "9" && matchnum == 4  && ifail == 7 ) {
					msssg = String.Format("On entry, iobj = {0}.\n Constraint: iobj >= ( - 1).", matches[3].Value);
				}
				else if (pos == "1" && matchnum == 3  && ifail == 8 ) {
					msssg = String.Format("Method objfun appears to be giving incorrect gradients.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 9 ) {
					msssg = String.Format("Method confun appears to be giving incorrect gradients.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 10 ) {
					msssg = String.Format("Current point cannot be improved upon.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 11 ) {
					msssg = String.Format("Numerical error in trying to satisfy the linear constraints.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 12 ) {
					msssg = String.Format("Not enough integer workspace for the basis factors.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 13 ) {
					msssg = String.Format("Not enough real workspace for the basis factors.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 14 ) {
					msssg = String.Format("The basis is singular after 15 factorization attempts.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 15 ) {
					msssg = String.Format("Not enough integer workspace to start solving the problem.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == 16 ) {
					msssg = String.Format("Not enough real workspace to start solving the problem.");
				}
				else if (pos == "1" && matchnum == 3  && ifail == -1 ) {
					msssg = String.Format("Constraint and objective values could not be calculated.");
				}
				else if ( matchnum == 3 && ifail == -999) {
					msssg = String.Format("Dynamic memory allocation failed.");
				}
			}
			// The warning is raised for every nonzero ifail, including non-fatal codes such as 5.
			// When no branch matches, the message is empty but ifail is still reported.
			options.Warning("\n  Message \n" + msssg + "\n    Call to    " + funname + " returned with ifail = " + ifail + "\n");
		}
		}
	catch (SelteRia ex) {
		// A SelteRia supplies its own error number, which replaces whatever the native call
		// set.
		ifail = ex.ErrorNumber;
		string funname = "e04ug";
		options.Warning("\n  Message : " + ex.Message + "\n   Call to   " + funname + " returned with ifail " + ifail + "\n");
	}
	catch (Exception e) {
		// Any other exception raised inside the try block, such as a failed Int32.Parse, is
		// reported with the fixed code -9000.
		ifail = -9000;
		string funname = "e04ug";
		options.Warning("\n  Message : " + e.Message + "\n    Call to   " + funname + " returned with ifail -9000, execution failed. ");
	}
		}

	/// <summary>
	/// Bridges a native constraint callback to confun. x (njnln values), f (ncnln) and fjac
	/// (nnzjac) are copied from native memory into new arrays, and confun is called. Only f and
	/// fjac are copied back, so changes confun makes to x never reach the solver. The user data
	/// pointers are not used.
	/// </summary>
	private static void confnh_e04ug_helper_delegate_method(E04UG_CONFUN confun, ref int mode, ref int ncnln, ref int njnln, ref int nnzjac, IntPtr x_ptr, IntPtr f_ptr, IntPtr fjac_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr) {

		// Declare Local Variables:
		double[] x = new double[njnln];
		// fjac and f are filled from native memory before the call, so any entries confun leaves
		// unchanged go back with their incoming values.
		double[] fjac = new double[nnzjac];
	    double[] f = new double[ncnln];

		Marshal.Copy(x_ptr, x, 0, njnln);
		Marshal.Copy(f_ptr, f, 0, ncnln);
		Marshal.Copy(fjac_ptr, fjac, 0, nnzjac);
		// mode passes straight through by reference, so a value confun assigns is seen by the
		// native caller; nstate is only passed in.
		confun(ref mode, ncnln, njnln, nnzjac, x, f, fjac, nstate);
	    Marshal.Copy(f, 0, f_ptr, ncnln);
		Marshal.Copy(fjac, 0, fjac_ptr, nnzjac);
	}

	/// <summary>
	/// Bridges a native objective callback to objfun. x and objgrd both have nonln entries and are
	/// copied in. objf is passed by reference so objfun writes it directly, and only objgrd is
	/// copied back afterwards.
	/// </summary>
	private static void objfnh_e04ug_helper_delegate_method(E04UG_OBJFUN objfun, ref int mode, ref int nonln, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr) {

		// Declare Local Variables:
		double[] x = new double[nonln];
		double[] objgrd = new double[nonln];

		Marshal.Copy(x_ptr, x, 0, nonln);
		Marshal.Copy(objgrd_ptr, objgrd, 0, nonln);
		// objgrd keeps its incoming native values in any entries objfun does not assign, because
		// the copy back overwrites all nonln entries.
		objfun(ref mode, nonln, x, ref objf, objgrd, nstate);
		Marshal.Copy(objgrd, 0, objgrd_ptr, nonln);
		}
	}
}
