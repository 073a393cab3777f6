/*
 * Wraps the native sparse integer-constrained QP routine and supplies the two callback helpers it
 * uses. h02ce converts the start flag, the names and crname string arrays and the routine name
 * into fixed-width byte buffers. It passes the caller's sparse matrix (a, ha, ka) and the caller's
 * workspaces iz and z unchanged, and calls the 32-bit or 64-bit entry. During the solve, the
 * native code calls qphxh_h02ce_helper_delegate_method and monith_h02ce_helper_delegate_method.
 * These copy native memory into managed arrays, call the user's qphx or monit, and copy results
 * back. A nonzero ifail is decoded from the error buffer and reported through options.Warning.
 */
using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
  public static partial class H
  {
    /// <summary>
    /// 32-bit entry: each string buffer's element width follows the buffer as an int.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "H02CEFT")]
    private static extern
    void H02CEFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int n, ref int m, ref int nnz, ref int iobj, ref int ncolh, H.H02CE_QPHX qphx, H.H02CE_QPHXH qphxh, [In] double[] a, [In] int[] ha, [In] int[] ka, [In] double[] bl, [In] double[] bu, byte[] start, int start_len, [In] byte[] names_byteArray, int names_element_len, ref int nname, [In] byte[] crname_byteArray, int crname_element_len, ref int ns, [In, Out] double[] xs, [In] int[] intvar, ref int lintvr, ref int mdepth, [In, Out] int[] istate, out int miniz, out int minz, out double obj, [Out] double[] clamda, ref int strtgy, [Out] int[] iz, ref int leniz, [Out] double[] z, ref int lenz, H.H02CE_MONIT monit, H.H02CE_MONITH monith, [In, Out] int[] iuser, [In, Out] double[] ruser, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] routine_name, int routine_name_len, byte[] errbuf, int errbuf_len, ref int ifail);
    /// <summary>
    /// 64-bit entry: all five string lengths are gathered at the end as longs, after ifail.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "H02CEFT")]
    private static extern
    void H02CEFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int n, ref int m, ref int nnz, ref int iobj, ref int ncolh, H.H02CE_QPHX qphx, H.H02CE_QPHXH qphxh, [In] double[] a, [In] int[] ha, [In] int[] ka, [In] double[] bl, [In] double[] bu, byte[] start, [In] byte[] names_byteArray, ref int nname, [In] byte[] crname_byteArray, ref int ns, [In, Out] double[] xs, [In] int[] intvar, ref int lintvr, ref int mdepth, [In, Out] int[] istate, out int miniz, out int minz, out double obj, [Out] double[] clamda, ref int strtgy, [Out] int[] iz, ref int leniz, [Out] double[] z, ref int lenz, H.H02CE_MONIT monit, H.H02CE_MONITH monith, [In, Out] int[] iuser, [In, Out] double[] ruser, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] routine_name, byte[] errbuf, ref int ifail, long start_len, long names_element_len, long crname_element_len, long routine_name_len, long errbuf_len);

    /// <summary>
    /// H02CE solves sparse quadratic programming problems with integer constraints on some of the variables
    /// by a branch and bound method.
    /// </summary>
    public static void h02ce(int n, int m, int nnz, int iobj, int ncolh, H.H02CE_QPHX qphx, double[] a, int[] ha, int[] ka, double[] bl, double[] bu, string start, string[] names, int nname, string[] crname, ref int ns, double[] xs, int[] intvar, int lintvr, int mdepth, int[] istate, out int miniz, out int minz, out double obj, double[] clamda, int strtgy, int[] iz, double[] z, H.H02CE_MONIT monit, h02ceOptions options, out int ifail)
    {
      // All outputs are set before the try block, so every catch path returns defined values.
      miniz = 0;
      minz = 0;
      obj = default(double);
      ifail = 0;

      // 1D array allocation with specified size
      byte[] errbuf_byte = new byte[200];

      int errbuf_len;

      try
      {
        errbuf_len = 200;

        // Workspace lengths come from the caller's arrays; the native routine reports miniz and
        // minz, and a too-short iz or z comes back as ifail 14 or 15.
        int leniz = iz.GetLength(0);
        int lenz = z.GetLength(0);
        // One-element user arrays passed as iuser and ruser; the helper methods do not read them.
        int[] monit_iuser = new int[1];
        double[] monit_ruser = new double[1];

        // Only the first character of start is sent, upper-cased. An empty string becomes a single
        // space, which the native routine then rejects under the start code.
        if (start.Length == 0) {
          start = " ";
        }
        else {
          start = start.Substring(0, 1).ToUpper();
        }

        string srname = "H02CEF";
        // One-byte buffer for start and a six-byte buffer for "H02CEF", matching start_len and
        // srname_len.
        byte[] start_byte = MelraFen.GetByteArrayFromString(start, 1, new byte[1]);
        byte[] srname_byte = MelraFen.GetByteArrayFromString(srname, 6, new byte[6]);
        int start_len = 1;
        int names_element_len = 8;
        int crname_element_len = 8;
        int srname_len = 6;
        // names is always packed as five 8-byte slots (40 bytes), whatever nname holds.
        byte[] names_byte = MelraFen.GetByteArrayFromStringArray(names, 5, 8, new byte[40]);
        // crname is packed as nname 8-byte slots; nname = n + m requires crname to supply that
        // many entries.
        byte[] crname_byte = MelraFen.GetByteArrayFromStringArray(crname, nname, 8, new byte[nname * 8]);

        // Helpers passed beside qphx and monit; the native side calls the helper, which forwards
        // to the user's delegate.
        H.H02CE_QPHXH local_safe_qphxh = qphxh_h02ce_helper_delegate_method;
        H.H02CE_MONITH local_safe_monith = monith_h02ce_helper_delegate_method;

        // ifail is 1 going into the native call, which replaces it with its own result.
        ifail = 1;
        // 4-byte pointers select the 32-bit library.
        if (IntPtr.Size == 4)
        {
          H02CEFT32(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref m, ref nnz, ref iobj, ref ncolh, qphx, local_safe_qphxh, a, ha, ka, bl, bu, start_byte, start_len, names_byte, names_element_len, ref nname, crname_byte, crname_element_len, ref ns, xs, intvar, ref lintvr, ref mdepth, istate, out miniz, out minz, out obj, clamda, ref strtgy, iz, ref leniz, z, ref lenz, monit, local_safe_monith, monit_iuser, monit_ruser, options.lwsav, options.iwsav, options.rwsav, srname_byte, srname_len, errbuf_byte, errbuf_len, ref ifail);
        }
        else
        {
          H02CEFT64(options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref m, ref nnz, ref iobj, ref ncolh, qphx, local_safe_qphxh, a, ha, ka, bl, bu, start_byte, names_byte, ref nname, crname_byte, ref ns, xs, intvar, ref lintvr, ref mdepth, istate, out miniz, out minz, out obj, clamda, ref strtgy, iz, ref leniz, z, ref lenz, monit, local_safe_monith, monit_iuser, monit_ruser, options.lwsav, options.iwsav, options.rwsav, srname_byte, errbuf_byte, ref ifail, start_len, names_element_len, crname_element_len, srname_len, errbuf_len);
        }

        // Only a nonzero ifail is decoded; on success there is no message.
        if (ifail != 0)
        {
          string errstr = "";
          string errorMethodName = "h02ce";
          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
          // The whole 200-byte buffer is turned into text and split into tokens: matches[1] is the
          // code and matches[3] onward are the inserted values.
          string s = enc.GetString(errbuf_byte);
          System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s,@"[a-zA-Z0-9---.\+]+");
          int nmatch = matches.Count;

          // The licence case is checked first and needs no tokens.
          if (ifail == -399) {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (nmatch > 2)
          {
            // The parse result is discarded; a non-numeric token still throws, and the general
            // catch turns that into ifail -9000.
            string nagnumber = matches[1].Value;

            /* Parse nagnumber */
            int.Parse(nagnumber);

            // A message is chosen only when code, token count and ifail all agree; for example
            // code 99970 with five tokens and ifail 14 reports leniz from matches[3] and miniz
            // from matches[4].
            if (nagnumber=="99970" && nmatch==5 && ifail == 14) {
              errstr = string.Format("Not enough integer workspace, increase leniz to at least miniz.\n leniz = {0} and miniz = {1}.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99971" && nmatch==3 && ifail == 13) {
              errstr = string.Format("Singular basis after 15 attempts to factorize.");
            }
            else if (nagnumber=="99980" && nmatch==3 && ifail == 11) {
              errstr = string.Format("Not enough integer workspace, increase leniz.");
            }
            else if (nagnumber=="99972" && nmatch==3 && ifail == 10) {
              errstr = string.Format("Numerical error trying to satisfy constraints.");
            }
            else if (nagnumber=="99990" && nmatch==7 && ifail == 1) {
              // Seven tokens carry four values: the two ka entries, the column index and m.
              errstr = string.Format("On entry, ka[(I_vardef + 1)-1] = {0}, ka[(I_vardef)-1] = {1}\nI_vardef = {2} and m = {3}.\n Constraint: ( ka[(I + 1)-1] - ka[(i)-1]) *unknown-operator : leqleq** 0 , m.",matches[3].Value,matches[4].Value,matches[5].Value,matches[6].Value);
            }
            else if (nagnumber=="99981" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, strtgy = {0}.\n Constraint: strtgy >= 0 and strtgy <= 3.",matches[3].Value);
            }
            else if (nagnumber=="99973" && nmatch==3 && ifail == 9) {
              errstr = string.Format("Invalid input parameter for internal call to the method e04nkf.");
            }
            else if (nagnumber=="99991" && nmatch==5 && ifail == 1) {
              errstr = string.Format("On entry, I_vardef = {0} and ka[(I_vardef)-1] = {1}.\n Constraint: ka[(I_vardef)-1] >= 1.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99982" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, mdepth = {0}.\n Constraint: mdepth >= 1.",matches[3].Value);
            }
            else if (nagnumber=="99965" && nmatch==4 && ifail == 3) {
              errstr = string.Format("Need to increase depth, mdepth = {0}.",matches[3].Value);
            }
            else if (nagnumber=="99974" && nmatch==3 && ifail == 8) {
              errstr = string.Format("Hessian appears to be indefinite.");
            }
            else if (nagnumber=="99992" && nmatch==6 && ifail == 1) {
              errstr = string.Format("On entry, n = {0}, ka[( n + 1)-1] = {1} and\n nnz = {2}.\n Constraint: ka[( n + 1)-1] = nnz + 1.",matches[3].Value,matches[4].Value,matches[5].Value);
            }
            else if (nagnumber=="99983" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, lintvr = {0}.\n Constraint: lintvr >= 1.",matches[3].Value);
            }
            else if (nagnumber=="99966" && nmatch==3 && ifail == -1) {
              // ifail -1 follows a monit callback that set halt to true.
              errstr = string.Format("Halted at your request.");
            }
            else if (nagnumber=="99975" && nmatch==3 && ifail == 7) {
              errstr = string.Format("Reduced Hessian exceeds assigned dimension.");
            }
            else if (nagnumber=="99993" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, ka[(1)-1] = {0}.\n Constraint: ka[(1)-1] = 1.",matches[3].Value);
            }
            else if (nagnumber=="99984" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, lenz = {0}.\n Constraint: lenz >= 1.",matches[3].Value);
            }
            else if (nagnumber=="99967" && nmatch==3 && ifail == 2) {
              errstr = string.Format("No integer solutions found.");
            }
            else if (nagnumber=="99976" && nmatch==3 && ifail == 6) {
              errstr = string.Format("Too many iterations. Try increasing Iteration Limit.");
            }
            else if (nagnumber=="99994" && nmatch==6 && ifail == 1) {
              errstr = string.Format("On entry, I_vardef = {0}, ha[(I_vardef)-1] = {1} and\n m = {2}.\n Constraint: ha[(I_vardef)-1] > 0 and ha[(I_vardef)-1] <= m.",matches[3].Value,matches[4].Value,matches[5].Value);
            }
            else if (nagnumber=="99985" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, leniz = {0}.\n Constraint: leniz >= 1.",matches[3].Value);
            }
            else if (nagnumber=="99968" && nmatch==3 && ifail == 16) {
              errstr = string.Format("Unexpected error in NAG method – contact NAG .");
            }
            else if (nagnumber=="99977" && nmatch==3 && ifail == 5) {
              errstr = string.Format("The problem is infeasible.");
            }
            else if (nagnumber=="99995" && nmatch==5 && ifail == 1) {
              errstr = string.Format("On entry, ncolh = {0} and n = {1}.\n Constraint: ncolh >= 0 and ncolh <= n.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99986" && nmatch==5 && ifail == 1) {
              errstr = string.Format("On entry, I_vardef = {0}, istate[(I_vardef)-1] = {1}.\n Constraint: istate[(I_vardef)-1] >= 0 and istate <= 3\nwith start = W.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99969" && nmatch==5 && ifail == 15) {
              errstr = string.Format("Not enough real workspace, increase lenz to at least minz.\n lenz = {0} and minz = {1}.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99978" && nmatch==3 && ifail == 4) {
              errstr = string.Format("The problem is unbounded (or badly scaled).");
            }
            else if (nagnumber=="99996" && nmatch==5 && ifail == 1) {
              errstr = string.Format("On entry, iobj = {0} and m = {1}.\n Constraint: iobj >= 0 and iobj <= m.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99987" && nmatch==5 && ifail == 1) {
              errstr = string.Format("On entry, I_vardef = {0}, istate[(I_vardef)-1] = {1}.\n Constraint: istate[(I_vardef)-1] >= 0 and istate <= 5\nwith start = C.",matches[3].Value,matches[4].Value);
            }
            else if (nagnumber=="99979" && nmatch==3 && ifail == 12) {
              errstr = string.Format("Not enough real workspace, increase lenz.");
            }
            else if (nagnumber=="99997" && nmatch==6 && ifail == 1) {
              errstr = string.Format("On entry, nnz = {0}, n = {1} and\n m = {2}.\n Constraint: nnz > 0 and nnz <= n* m",matches[3].Value,matches[4].Value,matches[5].Value);
            }
            else if (nagnumber=="99988" && nmatch==6 && ifail == 1) {
              errstr = string.Format("On entry, nname = {0}, n = {1} and\n m = {2}.\n Constraint: nname = 1 or nname = n + m.",matches[3].Value,matches[4].Value,matches[5].Value);
            }
            else if (nagnumber=="99998" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, m = {0}.\n Constraint: m > 0.",matches[3].Value);
            }
            else if (nagnumber=="99989" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, start = '{0}'.\n Constraint: start = C , W.",matches[3].Value);
            }
            else if (nagnumber=="99999" && nmatch==4 && ifail == 1) {
              errstr = string.Format("On entry, n = {0}.\n Constraint: n > 0.",matches[3].Value);
            }
            else if (nmatch==3 && ifail == -999) {
              errstr = string.Format("Dynamic memory allocation failed.");
            }
          }

          // Sent even when no branch matched, in which case the message text is empty; the method
          // then ends because nothing follows in the try block.
          options.Warning("\n  Message \n" + errstr + "\n    Call to    " + errorMethodName + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia nagex)
      {
        // Exceptions of this type report their own ErrorNumber as ifail.
        ifail = nagex.ErrorNumber;
        string errorMethodName = "h02ce";
        options.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + errorMethodName + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception, including a parse failure, is reported as ifail -9000.
        ifail = -9000;
        string errorMethodName = "h02ce";
        options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + errorMethodName + " returned with ifail -9000, execution failed. ");
      }
    }

    /// <summary>
    /// Called by the native solver for each Hessian product: it copies ncolh values of x and hx out
    /// of native memory, calls the user's qphx, then writes only hx back. Changes to x are not
    /// returned.
    /// </summary>
    private static void qphxh_h02ce_helper_delegate_method(H.H02CE_QPHX qphx, ref int nstate, ref int ncolh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      // Both arrays are sized by ncolh, so qphx sees only the Hessian columns, not all n
      // variables.
      double[] x_local = new double[ncolh];
      double[] hx_local = new double[ncolh];

      Marshal.Copy(x_ptr, x_local, 0, ncolh);
      // hx is copied in as well, so qphx starts from the values the native code placed there.
      Marshal.Copy(hx_ptr, hx_local, 0, ncolh);

      qphx(nstate, ncolh, x_local, hx_local);

      // Only the first ncolh entries of hx are written back to native memory.
      Marshal.Copy(hx_local, 0, hx_ptr, ncolh);
    }

    /// <summary>
    /// Native monitoring callback: it copies n values each of x, bstsol, bl and bu into fresh
    /// arrays. bstval and count are passed by reference, so the user's changes to them reach the
    /// solver directly.
    /// </summary>
    private static void monith_h02ce_helper_delegate_method(H.H02CE_MONIT monit, ref int intfnd, ref int nodes, ref int depth, ref double obj, IntPtr x_ptr, ref double bstval, IntPtr bstsol_ptr, IntPtr bl_ptr, IntPtr bu_ptr, ref int n, ref int halt_boolean_int, ref int count, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] x_local = new double[n];
      double[] bstsol_local = new double[n];
      double[] bl_local = new double[n];
      double[] bu_local = new double[n];

      Marshal.Copy(x_ptr, x_local, 0, n);
      Marshal.Copy(bstsol_ptr, bstsol_local, 0, n);
      Marshal.Copy(bl_ptr, bl_local, 0, n);
      Marshal.Copy(bu_ptr, bu_local, 0, n);
      // The native flag is an int: any nonzero value means true.
      bool halt = ( halt_boolean_int == 0 ? false : true);

      monit(intfnd, nodes, depth, obj, x_local, ref bstval, bstsol_local, bl_local, bu_local, n, ref halt, ref count);

      // halt goes back as 1 or 0; a true value makes the solver stop and return ifail -1. Changes
      // to the four copied arrays are not written back.
      halt_boolean_int = halt ? 1 : 0;
    }
  }
}
