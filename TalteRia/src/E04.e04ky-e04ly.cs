/*
 * Wraps native minimization routines for managed callers. Each public method measures or allocates
 * workspace, wraps the caller's delegates in helper callbacks and picks the 32-bit or 64-bit
 * native entry point by IntPtr.Size. It then turns a nonzero ifail into a printed warning. The
 * native side calls the helpers with raw pointers, and each helper copies them into new managed
 * arrays, invokes the user delegate and copies back the arrays the delegate fills. Error text
 * comes back in a 200-byte ASCII buffer whose tokens select a message, and exceptions map to a
 * SelteRia error number or to -9000.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
  public static partial class E04
  {
    /// <summary>
    /// Bridges a native monitoring callback to an E04KD_MONIT delegate in 64-bit processes. n sizes
    /// the three copied arrays, any nonzero posdef integer becomes true, and the scalars go by
    /// value. Nothing is copied back, so changes the delegate makes to its arguments never reach
    /// the native caller.
    /// </summary>
    private static void monith_e04kd_helper_delegate_method64(E04KD_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr istate_ptr, ref double gpjnrm, ref double cond, ref int posdef_boolean_int, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      int[] istate = new int[n];
      // Marshal.Copy reads exactly n elements from each pointer, so each native buffer must hold
      // at least n values.
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      Marshal.Copy(istate_ptr, istate, 0, n);
      bool posdef = posdef_boolean_int != 0;
      monit(n, xc, fc, gc, istate, gpjnrm, cond, posdef, niter, nf);
    }

    /// <summary>
    /// Minimizes a function of several variables, optionally subject to simple bounds,
    /// using first derivatives supplied by funct2.
    /// </summary>
    public static void e04ky(int n, int ibound, E04KY_FUNCT2 funct2, double[] bl, double[] bu, double[] x, out double f, double[] g, int[] iw, double[] w, out int ifail)
    {
      // The out parameters are assigned before the try so that every catch path leaves f and ifail
      // set; f stays 0 if the native call is never reached.
      f = 0d;
      ifail = 0;
      try
      {
        // The native routine writes its error text here. 200 is both the array size and the length
        // passed, so the two values must change together.
        byte[] errorBuffer = new byte[200];
        int errorBufferLength = 200;
        // Single-element arrays passed as the native integer and real user arrays; the helper
        // callbacks receive their pointers but never read them.
        int[] iuser = new int[1];
        double[] ruser = new double[1];
        // The workspace lengths are taken from the caller's arrays, so arrays that are too short
        // surface as the iw and w dimension messages below, with the actual and required sizes.
        int liw = iw.GetLength(0);
        int lw = w.GetLength(0);
        // The native routine calls this adapter for each evaluation, and the adapter forwards the
        // call to funct2.
        E04KY_FNCT2H fnct2h = new E04KY_FNCT2H(fnct2h_e04ky_helper_delegate_method);
        // ifail is passed by reference, so this is the value the native routine receives on entry;
        // its result then overwrites it.
        ifail = 1;
        // A 4-byte pointer means a 32-bit process. The 64-bit entry point takes errorBufferLength
        // after ifail, so the argument order differs between the two branches.
        if (IntPtr.Size == 4)
        {
          E04KYFT32(ref n, ref ibound, funct2, fnct2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, errorBufferLength, ref ifail);
        }
        else
        {
          E04KYFT64(ref n, ref ibound, funct2, fnct2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, ref ifail, errorBufferLength);
        }
        if (ifail != 0)
        {
          string message = "";
          string routineName = "e04ky";
          // Unwritten bytes decode to NUL characters, which the token pattern does not match, so
          // they act only as separators.
          string bufferText = new ASCIIEncoding().GetString(errorBuffer);
          // The class matches letters, digits, '.', '+' and '-', since '---' is a range from '-'
          // to '-'. Each maximal run of these characters is one token.
          MatchCollection tokens = Regex.Matches(bufferText, "[a-zA-Z0-9---.\\+]+");
          int tokenCount = tokens.Count;
          // -399 is tested before the tokens, so the licence text is shown whatever the buffer
          // holds.
          if (ifail == -399)
          {
            message = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
          }
          else if (tokenCount > 2)
          {
            // tokenCount > 2 guarantees that tokens[1] exists and holds the code. tokens[3] and
            // tokens[4] are read only in branches that require exactly 4 or 5 tokens, so those
            // indexes stay in range.
            string code = tokens[1].Value;
            // Throws FormatException if the second token is not an integer, which sends control to
            // the general catch and its ifail of -9000.
            int.Parse(code);
            // A message is chosen only when the code, the token count and ifail all match. For
            // example, code 99998 with four tokens and ifail 1 formats tokens[3] into the ibound
            // text. If nothing matches, message stays empty.
            if (code == "89998" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j.";
            else if (code == "89999" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 3 and bl[(1)-1] > bu[(1)-1].";
            else if (code == "99996" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99997" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, dimension of array w = {0}.\n Constraint: dimension of array w >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99998" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, ibound = {0}.\n Constraint: 0 <= ibound <= 3.", tokens[3].Value);
            else if (code == "99999" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", tokens[3].Value);
            else if (code == "99994" && tokenCount == 3 && ifail == 2)
              message = "There have been 100* n function evaluations.";
            else if (code == "99992" && tokenCount == 3 && ifail == 3)
              message = "The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.";
            else if (code == "99993" && tokenCount == 3 && ifail == 4)
              message = "An overflow occurred during computation.";
            else if (code == "99988" && tokenCount == 3 && ifail == 5)
              message = "It is probable that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99989" && tokenCount == 3 && ifail == 6)
              message = "It is possible that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99990" && tokenCount == 3 && ifail == 7)
              message = "It is unlikely that a local minimum has been found.";
            else if (code == "99991" && tokenCount == 3 && ifail == 8)
              message = "It is very unlikely that a local minimum has been found.";
            else if (code == "99987" && tokenCount == 3 && ifail == 9)
              message = "The modulus of a variable has become very large. There may be a mistake in\n funct2, your problem has no finite solution,\nor the problem needs rescaling.";
            else if (code == "99995" && tokenCount == 3 && ifail == 10)
              message = "It is very likely that you have made an error forming the gradient.";
          }
          // Printed for every nonzero ifail, even when no case matched and message is empty; ifail
          // itself is returned unchanged.
          PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // A SelteRia exception supplies its own error number as the ifail returned to the caller.
        ifail = ex.ErrorNumber;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + "e04ky" + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception, including a FormatException from parsing the code, yields ifail
        // -9000.
        ifail = -9000;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + "e04ky" + " returned with ifail -9000, execution failed. ");
      }
    }

    /// <summary>
    /// The native routine calls this once per evaluation. It copies n values of the point and of
    /// the current gradient buffer into managed arrays, and funct2 sets fc and fills gc. gc is then
    /// written back to gc_ptr so the native side sees the gradient, but any change funct2 makes to
    /// xc is not copied back.
    /// </summary>
    private static void fnct2h_e04ky_helper_delegate_method(E04KY_FUNCT2 funct2, ref int n, IntPtr xc_ptr, out double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      funct2(n, xc, out fc, gc);
      Marshal.Copy(gc, 0, gc_ptr, n);
    }

    /// <summary>
    /// Minimizes a function of several variables, optionally subject to simple bounds,
    /// using first derivatives supplied by funct2 (workspace allocated internally).
    /// </summary>
    public static void e04kz(int n, int ibound, E04KZ_FUNCT2 funct2, double[] bl, double[] bu, double[] x, out double f, double[] g, out int ifail)
    {
      // Same setup as e04ky, except that the workspace is allocated here instead of being supplied
      // by the caller.
      f = 0d;
      ifail = 0;
      try
      {
        byte[] errorBuffer = new byte[200];
        int errorBufferLength = 200;
        int[] iuser = new int[1];
        double[] ruser = new double[1];
        E04KZ_FNCT2H fnct2h = new E04KZ_FNCT2H(fnct2h_e04kz_helper_delegate_method);
        // n + 2 integers; for n = 3 this gives 5.
        int liw = n + 2;
        int[] iw = new int[liw];
        // n(n+7) with a floor of 10. For example, n = 1 gives 8, which is raised to 10, and n = 3
        // gives 30.
        int lw = Math.Max(n * (n + 7), 10);
        double[] w = new double[lw];
        ifail = 1;
        // Same pointer-size dispatch as e04ky, with the argument order again differing after
        // errorBuffer.
        if (IntPtr.Size == 4)
        {
          E04KZFT32(ref n, ref ibound, funct2, fnct2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, errorBufferLength, ref ifail);
        }
        else
        {
          E04KZFT64(ref n, ref ibound, funct2, fnct2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, ref ifail, errorBufferLength);
        }
        if (ifail != 0)
        {
          string message = "";
          string routineName = "e04kz";
          string bufferText = new ASCIIEncoding().GetString(errorBuffer);
          MatchCollection tokens = Regex.Matches(bufferText, "[a-zA-Z0-9---.\\+]+");
          int tokenCount = tokens.Count;
          if (ifail == -399)
          {
            message = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
          }
          else if (tokenCount > 2)
          {
            string code = tokens[1].Value;
            int.Parse(code);
            // Same matching as in e04ky, but the dimension messages name liw and lw, there is no
            // branch for ifail 4, and the evaluation limit reads 50* n.
            if (code == "89998" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j.";
            else if (code == "89999" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 3 and bl[(1)-1] > bu[(1)-1].";
            else if (code == "99996" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, liw = {0}.\n Constraint: liw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99997" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, lw = {0}.\n Constraint: lw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99998" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, ibound = {0}.\n Constraint: 0 <= ibound <= 3.", tokens[3].Value);
            else if (code == "99999" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", tokens[3].Value);
            else if (code == "99994" && tokenCount == 3 && ifail == 2)
              message = "There have been 50* n function evaluations.";
            else if (code == "99992" && tokenCount == 3 && ifail == 3)
              message = "The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.";
            else if (code == "99988" && tokenCount == 3 && ifail == 5)
              message = "It is probable that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99989" && tokenCount == 3 && ifail == 6)
              message = "It is possible that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99990" && tokenCount == 3 && ifail == 7)
              message = "It is unlikely that a local minimum has been found.";
            else if (code == "99991" && tokenCount == 3 && ifail == 8)
              message = "It is very unlikely that a local minimum has been found.";
            else if (code == "99987" && tokenCount == 3 && ifail == 9)
              message = "The modulus of a variable has become very large. There may be a mistake in\n funct2, your problem has no finite solution,\nor the problem needs rescaling.";
            else if (code == "99995" && tokenCount == 3 && ifail == 10)
              message = "It is very likely that you have made an error forming the gradient.";
          }
          PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Same mapping as in e04ky: the exception's error number becomes ifail.
        ifail = ex.ErrorNumber;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + "e04kz" + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        ifail = -9000;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + "e04kz" + " returned with ifail -9000, execution failed. ");
      }
    }

    /// <summary>
    /// Same copying as the e04ky adapter: the gradient goes in and out, and the point goes in only.
    /// </summary>
    private static void fnct2h_e04kz_helper_delegate_method(E04KZ_FUNCT2 funct2, ref int n, IntPtr xc_ptr, out double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      funct2(n, xc, out fc, gc);
      Marshal.Copy(gc, 0, gc_ptr, n);
    }

    /// <summary>
    /// Minimizes a function of several variables, optionally subject to simple bounds,
    /// using a modified Newton algorithm with first and second derivatives.
    /// </summary>
    public static void e04lb(int n, E04LB_FUNCT funct, E04LB_H h, E04LB_MONIT monit, int iprint, int maxcal, double eta, double xtol, double stepmx, int ibound, double[] bl, double[] bu, double[] x, double[] hesl, double[] hesd, int[] istate, out double f, double[] g, out int ifail)
    {
      // Both outputs are fixed first so that every exit path, including the catches, leaves them
      // assigned.
      f = 0d;
      ifail = 0;
      try
      {
        byte[] errorBuffer = new byte[200];
        int errorBufferLength = 200;
        int[] iuser = new int[1];
        double[] ruser = new double[1];
        // lh is hesl's length. It is passed to the native routine, and through it to hh, which
        // copies exactly lh elements of fhesl each way.
        int lh = hesl.GetLength(0);
        E04LB_FUNCTH functh = new E04LB_FUNCTH(functh_e04lb_helper_delegate_method);
        E04LB_HH hh = new E04LB_HH(hh_e04lb_helper_delegate_method);
        // Both monitor adapters are built, but each branch passes only the one whose print
        // callback type (PRINT_RECH32 or PRINT_RECH64) matches the process.
        E04LB_MONITH32 monith32 = new E04LB_MONITH32(monith_e04lb_helper_delegate_method32);
        E04LB_MONITH64 monith64 = new E04LB_MONITH64(monith_e04lb_helper_delegate_method64);
        // Fixed integer workspace of 2, the value the liw message below states as the minimum.
        int liw = 2;
        int[] iw = new int[liw];
        // 7n + n(n-1)/2 with a floor of 8. For example, n = 1 gives 7, which is raised to 8, and n
        // = 4 gives 28 + 6 = 34.
        int lw = Math.Max(7 * n + n * (n - 1) / 2, 8);
        double[] w = new double[lw];
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // Unlike the other wrappers, this call also passes PrintManager.Message and a print
          // delegate for the current pointer size, together with monit, iprint, maxcal, eta, xtol
          // and stepmx.
          E04LBFT32(PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, funct, functh, h, hh, monit, monith32, ref iprint, ref maxcal, ref eta, ref xtol, ref stepmx, ref ibound, bl, bu, x, hesl, ref lh, hesd, istate, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, errorBufferLength, ref ifail);
        }
        else
        {
          // The 64-bit call differs from the 32-bit one in its print delegate, its monitor adapter
          // and the position of errorBufferLength.
          E04LBFT64(PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, funct, functh, h, hh, monit, monith64, ref iprint, ref maxcal, ref eta, ref xtol, ref stepmx, ref ibound, bl, bu, x, hesl, ref lh, hesd, istate, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, ref ifail, errorBufferLength);
        }
        if (ifail != 0)
        {
          string message = "";
          string routineName = "e04lb";
          string bufferText = new ASCIIEncoding().GetString(errorBuffer);
          MatchCollection tokens = Regex.Matches(bufferText, "[a-zA-Z0-9---.\\+]+");
          int tokenCount = tokens.Count;
          if (ifail == -399)
          {
            message = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
          }
          else if (tokenCount > 2)
          {
            string code = tokens[1].Value;
            int.Parse(code);
            // These codes differ from e04ky's table. For example, 99988 is a bound check here but
            // the ifail 5 text there, so each routine keeps its own table.
            if (code == "99988" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j.";
            else if (code == "99989" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 3 and bl[(1)-1] > bu[(1)-1].";
            else if (code == "99990" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, ibound = {0}.\n Constraint: 0 <= ibound <= 4.", tokens[3].Value);
            else if (code == "99992" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.", tokens[3].Value);
            else if (code == "99993" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, stepmx = {0} and\n xtol = {1}.\n Constraint: stepmx >= xtol.", tokens[3].Value, tokens[4].Value);
            else if (code == "99994" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, eta = {0}.\n Constraint: 0.0 <= eta < 1.0.", tokens[3].Value);
            else if (code == "99995" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", tokens[3].Value);
            else if (code == "99996" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", tokens[3].Value);
            else if (code == "99997" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, first dimension of array fhesl = {0}.\n Constraint: first dimension of array fhesl >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99998" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, liw = {0}.\n Constraint: liw >= 2.", tokens[3].Value);
            else if (code == "99999" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, lw = {0}.\n Constraint: lw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99987" && tokenCount == 3 && ifail == 2)
              message = "There have been maxcal function evaluations.";
            else if (code == "99986" && tokenCount == 3 && ifail == 3)
              message = "The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.";
            else if (code == "99985" && tokenCount == 3 && ifail == 5)
              message = "No further progress can be made.";
          }
          PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Same exception mapping as the other wrappers, reported under the name e04lb.
        ifail = ex.ErrorNumber;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + "e04lb" + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        ifail = -9000;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + "e04lb" + " returned with ifail -9000, execution failed. ");
      }
    }

    /// <summary>
    /// iflag and fc are passed by reference, so values set by funct reach the native routine. Only
    /// gc is copied back, and the iw and w pointers are not passed to funct.
    /// </summary>
    private static void functh_e04lb_helper_delegate_method(E04LB_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      funct(ref iflag, n, xc, ref fc, gc);
      Marshal.Copy(gc, 0, gc_ptr, n);
    }

    /// <summary>
    /// fhesl is sized by lh and fhesd by n. Both are copied in before h runs and copied out
    /// afterwards, so h may update entries in place or overwrite them fully.
    /// </summary>
    private static void hh_e04lb_helper_delegate_method(E04LB_H h, ref int iflag, ref int n, IntPtr xc_ptr, IntPtr fhesl_ptr, ref int lh, IntPtr fhesd_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] fhesl = new double[lh];
      double[] fhesd = new double[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(fhesl_ptr, fhesl, 0, lh);
      Marshal.Copy(fhesd_ptr, fhesd, 0, n);
      h(ref iflag, n, xc, fhesl, fhesd);
      Marshal.Copy(fhesl, 0, fhesl_ptr, lh);
      Marshal.Copy(fhesd, 0, fhesd_ptr, n);
    }

    /// <summary>
    /// 32-bit counterpart of the adapter below. It differs only in its print callback type, and it
    /// forwards n, copies of xc, gc and istate, the scalars and posdef to monit.
    /// </summary>
    private static void monith_e04lb_helper_delegate_method32(E04LB_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr istate_ptr, ref double gpjnrm, ref double cond, ref int posdef_boolean_int, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      int[] istate = new int[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      Marshal.Copy(istate_ptr, istate, 0, n);
      bool posdef = posdef_boolean_int != 0;
      monit(n, xc, fc, gc, istate, gpjnrm, cond, posdef, niter, nf);
    }

    /// <summary>
    /// 64-bit monitor adapter used by e04lb. As with the others, nothing is copied back after monit
    /// returns.
    /// </summary>
    private static void monith_e04lb_helper_delegate_method64(E04LB_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr istate_ptr, ref double gpjnrm, ref double cond, ref int posdef_boolean_int, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      int[] istate = new int[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      Marshal.Copy(istate_ptr, istate, 0, n);
      bool posdef = posdef_boolean_int != 0;
      monit(n, xc, fc, gc, istate, gpjnrm, cond, posdef, niter, nf);
    }

    /// <summary>
    /// Minimizes a function of several variables, optionally subject to simple bounds,
    /// using first derivatives from funct2 and second derivatives from hess2.
    /// </summary>
    public static void e04ly(int n, int ibound, E04LY_FUNCT2 funct2, E04LY_HESS2 hess2, double[] bl, double[] bu, double[] x, out double f, double[] g, out int ifail)
    {
      // Same setup as e04kz, except that a second-derivative delegate and its adapter are also
      // passed.
      f = 0d;
      ifail = 0;
      try
      {
        byte[] errorBuffer = new byte[200];
        int errorBufferLength = 200;
        int[] iuser = new int[1];
        double[] ruser = new double[1];
        E04LY_FNCT2H fnct2h = new E04LY_FNCT2H(fnct2h_e04ly_helper_delegate_method);
        // hess2 and this adapter are passed to the native routine next to funct2 and fnct2h.
        E04LY_HESS2H hess2h = new E04LY_HESS2H(hess2h_e04ly_helper_delegate_method);
        // Same sizing as e04kz, so for n = 3, liw = 5 and lw = max(30, 10) = 30.
        int liw = n + 2;
        int[] iw = new int[liw];
        int lw = Math.Max(n * (n + 7), 10);
        double[] w = new double[lw];
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          E04LYFT32(ref n, ref ibound, funct2, fnct2h, hess2, hess2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, errorBufferLength, ref ifail);
        }
        else
        {
          E04LYFT64(ref n, ref ibound, funct2, fnct2h, hess2, hess2h, bl, bu, x, out f, g, iw, ref liw, w, ref lw, iuser, ruser, errorBuffer, ref ifail, errorBufferLength);
        }
        if (ifail != 0)
        {
          string message = "";
          string routineName = "e04ly";
          string bufferText = new ASCIIEncoding().GetString(errorBuffer);
          MatchCollection tokens = Regex.Matches(bufferText, "[a-zA-Z0-9---.\\+]+");
          int tokenCount = tokens.Count;
          if (ifail == -399)
          {
            message = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
          }
          else if (tokenCount > 2)
          {
            string code = tokens[1].Value;
            int.Parse(code);
            // Codes 99994 and 99995 each appear twice here, and ifail alone separates them. With
            // ifail 1 they give the bound-check messages, while with ifail 11 and 10 they give the
            // second-derivative and gradient messages.
            if (code == "99994" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j.";
            else if (code == "99995" && tokenCount == 3 && ifail == 1)
              message = "On entry, ibound = 3 and bl[(1)-1] > bu[(1)-1].";
            else if (code == "99996" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, liw = {0}.\n Constraint: liw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99997" && tokenCount == 5 && ifail == 1)
              message = string.Format("On entry, lw = {0}.\n Constraint: lw >= {1}.", tokens[3].Value, tokens[4].Value);
            else if (code == "99998" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, ibound = {0}.\n Constraint: 0 <= ibound <= 3.", tokens[3].Value);
            else if (code == "99999" && tokenCount == 4 && ifail == 1)
              message = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", tokens[3].Value);
            else if (code == "99993" && tokenCount == 3 && ifail == 2)
              message = "There have been 50* n function evaluations.";
            else if (code == "99992" && tokenCount == 3 && ifail == 3)
              message = "The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.";
            else if (code == "99902" && tokenCount == 3 && ifail == 5)
              message = "It is probable that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99991" && tokenCount == 3 && ifail == 6)
              message = "It is possible that a local minimum has been found,\nbut it cannot be guaranteed.";
            else if (code == "99990" && tokenCount == 3 && ifail == 7)
              message = "It is unlikely that a local minimum has been found.";
            else if (code == "99989" && tokenCount == 3 && ifail == 8)
              message = "It is very unlikely that a local minimum has been found.";
            else if (code == "90000" && tokenCount == 3 && ifail == 9)
              message = "The modulus of a variable has become very large. There may be a mistake in\nyour supplied routines, your problem has no finite solution,\nor the problem needs rescaling.";
            else if (code == "99995" && tokenCount == 3 && ifail == 10)
              message = "It is very likely that you have made an error forming the gradient.";
            else if (code == "99994" && tokenCount == 3 && ifail == 11)
              message = "It is very likely that you have made an error forming the 2nd derivatives.";
          }
          PrintManager.Warning("\n  Message \n" + message + "\n    Call to    " + routineName + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia ex)
      {
        // Same exception mapping as the other wrappers, reported under the name e04ly.
        ifail = ex.ErrorNumber;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + "e04ly" + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        ifail = -9000;
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + "e04ly" + " returned with ifail -9000, execution failed. ");
      }
    }

    /// <summary>
    /// fc is passed by reference here, unlike the out parameter in the e04ky and e04kz adapters, so
    /// funct2 receives the caller's current value and may leave it unchanged.
    /// </summary>
    private static void fnct2h_e04ly_helper_delegate_method(E04LY_FUNCT2 funct2, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)
    {
      double[] xc = new double[n];
      double[] gc = new double[n];
      Marshal.Copy(xc_ptr, xc, 0, n);
      Marshal.Copy(gc_ptr, gc, 0, n);
      funct2(n, xc, ref fc, gc);
      Marshal.Copy(gc, 0, gc_ptr, n);
    }
  }
}
