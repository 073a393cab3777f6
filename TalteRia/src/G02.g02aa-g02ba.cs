using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
  /// <summary>
  /// NAG Class G02
  /// Correlation and Regression Analysis
  /// </summary>
  public static partial class G02
  {
    #region Legacy wrapper

    /// <summary>
    /// g02aa finds the solution of a non-linear least squares problem using a 
    /// Gauss-Newton algorithm, given function and gradient values.
    /// 
    /// [NP3645/21A rev. 2]
    /// </summary>
    ///   
    /// <param name="g">
    /// [in] The n by ncolg part of the array g must contain the gradients of
    /// the residuals evaluated at the current point x(k), for 
    /// i = 1,2,...,n;j = 1,2,...,nvar.
    /// </param>
    /// 
    /// <param name="n">
    /// [in] the numbers of residuals.
    /// </param>
    /// 
    /// <param name="errtol">
    /// [in] An absolute error tolerance for the computed solution.
    /// </param>
    /// 
    /// <param name="maxits">
    /// [in] A bound on the total number of iterations.
    /// </param>
    /// 
    /// <param name="maxit">
    /// [in] A bound on the number of iterations per guess of parameter. 
    /// </param>
    /// 
    /// <param name="x">
    /// [in, out] The m by ncolx part of the array x must contain an 
    /// approximation to the solution, x1, x2,...,xm . 
    /// On exit:if ifail = 0,3,4,5 or 112, this will contain the latest 
    /// approximation to the solution.
    /// </param>
    /// 
    /// <param name="iter">
    /// [out] The total number of Newton iterations performed.
    /// </param>
    /// 
    /// <param name="feval">
    /// [out] The number of parameter guesses used in calculating the final
    /// value of x. 
    /// </param>
    /// 
    /// <param name="nrmgrd">
    /// [out] If ifail = 0,3,4,5 or 112, nrmgrd will always contain the 
    /// value of eT J(x)e where Tdenotes transpose, k the iteration number, 
    /// x(k) the kth guess at the solution, x(k) + d(k) the (k+1)st guess
    /// at the solution and J(x(k)) is the matrix (transpose of the Jacobian) 
    /// stored in the array g evaluated at x(k).
    /// </param>
    /// 
    /// <param name="ifail">
    /// [out] ifail = 0 unless the function detects an error 
    /// </param>
    public static void g02aa
    (
      double[,] g,
      int n,
      double errtol,
      int maxits,
      int maxit,
      double[,] x,
      out int iter,
      out int feval,
      out double nrmgrd,
      out int ifail
    )
    {
      //default out variables to 0
      iter = 0;
      feval = 0;
      nrmgrd = 0;
      // All out parameters are set before the try block, so every exit path, including an
      // exception before the native call, returns defined values.
      ifail = 0;

      try
      {
        byte[] errbuf = new byte[200];
        // The 64-bit entry point takes this length as a long, and the 32-bit one takes
        // errbuf_len2, the int copy. Both must equal errbuf.Length, which is 200.
        var errbuf_len = 200L;
        var errbuf_len2 = (int)errbuf_len;
        // m is always 2 here and is passed by ref into the native call. The comparisons in this
        // method use n and the width of the arrays, not m.
        int m = 2;

        // g and x are passed as they stand, with no transpose. The "leading dimension" sent to the
        // library is the second .NET dimension, because a row-major [a,b] array has the same
        // memory layout as a column-major b-by-a array.
        int ldg = g.GetLength(1);
        int ldx = x.GetLength(1);
        #region Check for error conditions
        // The message names array x, but the value checked is n. The library still gets a chance
        // to reject n == 0 through its own code 1001.
        if (n < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (ldx < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        #endregion

        // ifail is set to 1 before the native call and is passed by ref, so the library receives
        // this value on entry. The library then overwrites it with its own status code.
        ifail = 1;

        // IntPtr.Size tells the process bitness: 4 bytes means a 32-bit process, which uses the
        // 32-bit entry point. The two entry points take the buffer lengths in different places:
        // the 32-bit one takes an int right after errbuf, and the 64-bit one takes a long after
        // ifail.
        if (IntPtr.Size == 4)
        {
          G02AAFT32(ref m, g, ref ldg, ref n, ref errtol, ref maxits, ref maxit, x, ref ldx, out iter, out feval, out nrmgrd, errbuf, errbuf_len2, ref ifail);
        }
        else
        {
          G02AAFT64(ref m, g, ref ldg, ref n, ref errtol, ref maxits, ref maxit, x, ref ldx, out iter, out feval, out nrmgrd, errbuf, ref ifail, errbuf_len);
        }
        // A nonzero ifail is only reported as a warning and never thrown. Output arrays are still
        // copied back afterwards, so results from partial convergence, such as ifail 3, reach the
        // caller.
        if (ifail != 0)
        {
          string errMsg = "";
          string calledMethodName = "g02aa";
          var encoding = new ASCIIEncoding();
          string errorMessage = encoding.GetString(errbuf);
          // The library writes its message into errbuf as ASCII text. This splits that text into
          // tokens of letters, digits, '-', '.' and '+'. Token 1 is read as the message code, and
          // tokens 3 and 4 are the values that get substituted into the readable text.
          MatchCollection m2 = Regex.Matches(errorMessage, "[a-zA-Z0-9---.\\+]+");
          // This is the number of tokens in the message. Each branch below needs an exact count to
          // go with its code and ifail. When the code, count and ifail don't match any branch,
          // errMsg stays empty and only the ifail line is printed.
          int secondOccurence = m2.Count;
          // The licence failure is checked before any token is read, so the licence text is shown
          // whatever errbuf holds.
          if (ifail == -399)
          {
            errMsg = String.Format
              (
                "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
              );
          }
          else if (secondOccurence > 2)
          {
            string syntaxCheck = m2[1].Value;
            // int.Parse throws when token 1 is not numeric. The general catch below turns that
            // FormatException into ifail = -9000.
            int result = int.Parse(syntaxCheck);
            if (syntaxCheck == "1004" && secondOccurence == 3 && ifail == -999)
            {
              errMsg = String.Format
                (
                  "Dynamic memory allocation failed."
                );
            }
            else if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, n = {0}.\n Constraint: n > 0.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1002" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array g = {0} and n = {1}.\n Constraint: first dimension of array g >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1003" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 2)
            {
              errMsg = String.Format
                (
                  "Newton iteration fails to converge in {0} iterations.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1005" && secondOccurence == 3 && ifail == 3)
            {
              errMsg = String.Format
                (
                  "Machine precision is limiting convergence.\nThe array returned in x may still be of interest."
                );
            }
            else if (syntaxCheck == "1006" && secondOccurence == 3 && ifail == 4)
            {
              errMsg = String.Format
                (
                  "An intermediate eigenproblem could not be solved. This should not occur.\nPlease contact NAG with details of your call."
                );
            }
          }
          PrintManager.Warning(
                              "\n  Message " + "\n" +
                                errMsg + "\n" +
                              "    Call to    " +
                                calledMethodName +
                              " returned with ifail = " + ifail + "\n"
                              );
        }
      }
      catch (SelteRia err)
      {   // Catch the SelteRia, store the Error Number in ifail and print the error message to the warning window
        // The -4000 size errors thrown above end up here, and their code becomes ifail. Output
        // arrays that were not copied before the throw keep their old contents.
        ifail = err.ErrorNumber;
        string calledMethodName = "g02aa";
        PrintManager.Warning(
                            "\n  Message : " + err.Message + "\n" +
                              "   Call to   " + calledMethodName +
                            " returned with ifail " + ifail + "\n"
                            );
      }
      catch (Exception err)
      {   // Catch any system error and print the message to the warning window
        // Any other exception, such as a failed int.Parse of the message code, an index error on
        // an array smaller than n, or a missing native library, is reported as ifail = -9000.
        ifail = -9000;
        string calledMethodName = "g02aa";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n    Call to   " + calledMethodName +
                            " returned with ifail -9000, execution failed. "
                            );
      }
    }//end g02aa

    /// <summary>
    /// g02ab computes an approximation to the solution using a Newton iteration,
    /// weighted as selected by opt.
    /// </summary>
    ///   
    /// <param name="g">
    /// [in, out] The ncolg by n part of the array g contain the gradients of the 
    /// residuals evaluated at the current point x(k), for i = 1,2,...,n;j = 1,2,...,nvar.
    /// On Exit: if opt  = A, all values in the array g will have been set to zero. 
    /// </param>
    /// 
    /// <param name="n">
    /// [in] the number of observations
    /// </param>
    /// 
    /// <param name="opt">
    /// [in] Indicates the method used for solving the problem. 
    /// </param>
    /// 
    /// <param name="alpha">
    /// [in] The value of alpha .If opt = A or W, alpha is ignored.
    /// </param>
    /// 
    /// <param name="w">
    /// [in, out] If opt = W, w must contain the n values w1,w2,...,wn . 
    /// W, contains the additional values N -1
    /// w(k) = alpha * w(k-1) + y(k) for k = 2,3,...,n.
    /// </param>
    /// 
    /// <param name="errtol">
    /// [in] An absolute error tolerance for the computed solution.
    /// </param>
    /// 
    /// <param name="maxits">
    /// [in] A bound on the total number of iterations.
    /// </param>
    /// 
    /// <param name="maxit">
    /// [in] A bound on the number of iterations per guess of parameter
    /// </param>
    /// 
    /// <param name="x">
    /// [out] On Exit: if ifail = 0,3,4 or 112, this will contain the latest approximation to the solution.
    /// </param>
    /// 
    /// <param name="iter">
    /// [out] The number of iterations performed. 
    /// </param>
    /// 
    /// <param name="feval">
    /// [out] The number of parameter guesses used in calculating the final value of x.
    /// </param>
    /// 
    /// <param name="nrmgrd">
    /// [out] If ifail = 0,3,4 or 112, nrmgrd will always contain the value of eT J(x)e 
    /// where Trepresents transpose, k the iteration number, x(k) the kth guess at the 
    /// solution, x(k) + d(k) the (k+1)st guess at the solution and J(x(k)) is the matrix 
    /// stored in the array g evaluated at x(k).
    /// </param>
    /// 
    /// <param name="ifail">
    /// [out] Returns value of ifail: zero or non-zero. Typical reasons for non-zero return values are:
    /// ifail = 1 or 2, error parameters have an invalid or inappropriate values, relevant error code is returned as the ifail value
    /// ifail = 3, 4 or 112, convergence for the Newton algorithm has not been obtained, relevant error code is returned as the ifail value
    /// ifail = -9000, execution failed
    /// ifail = -399, license error. 
    /// </param>
    public static void g02ab
    (
      double[,] g,
      int n,
      string opt,//first character
      double alpha,
      double[] w,
      double errtol,
      int maxits,
      int maxit,
      double[,] x,
      out int iter,
      out int feval,
      out double nrmgrd,
      out int ifail
    )
    {
      //default out variables to 0
      iter = 0;
      feval = 0;
      nrmgrd = 0;
      ifail = 0;

      try
      {
        byte[] errbuf = new byte[200];
        var errbuf_len = 200L;
        var errbuf_len2 = (int)errbuf_len;

        #region Convert to byte
        // The library reads exactly one character for opt. An empty string is sent as a blank,
        // which the library is then expected to reject with code 1007. Any longer string is cut to
        // its first character, in upper case, so "weighted" becomes "W".
        if (opt.Length == 0)
        {
          opt = " ";
        }
        else
        {
          opt = opt.Substring(0, 1).ToUpper();
        }

        var opt_len = 1L;
        var d = new byte[1];
        // This packs opt into a 1-byte buffer, and opt_len is passed as the hidden length of the
        // character argument. The 32-bit entry point takes that length right after opt2. The
        // 64-bit one takes it near the end, before errbuf_len.
        byte[] opt2 = MelraFen.GetByteArrayFromString(opt, (int)opt_len, d);
        #endregion


        #region Set up the P/Invoke dimensions for g
        // g is treated as square, n by n. ldg, the number of rows and x's leading dimension m are
        // all tied to n.
        int ldg = n;
        int m = n;
        int p = 1;
        #region Check for error conditions
        // Size checks are skipped only for an empty g together with n == 1. That lets a caller
        // pass an empty array for that degenerate shape. Every other case needs g to be at least n
        // by n.
        if (g.Length != 0 || n != 1)
        {
          if (g.GetLength(0) < ldg)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (g.GetLength(1) < n)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldg < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (n < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        // g2 is the transpose of the caller's g, so the library, which reads column-major, sees g
        // in its own row order. For example, g[0,1] goes to g2[1,0], which is the column-major
        // element (row 0, column 1).
        double[,] g2 = new double[n, ldg];
        // With an empty g the copy is skipped, and g2 stays all zeros.
        if (g.GetLength(0) > 0 && g.GetLength(1) > 0)
        {
          for (int j = 0; j < ldg; j++)
          {
            for (int i = 0; i < n; i++)
            {
              g2[i, j] = g[j, i];
            }
          }
        }
        #endregion
        #region Check for error conditions
        if (n < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (m < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        #endregion
        // x2 is a fresh zeroed n-by-n buffer, so anything already in the caller's x is never read.
        // x is used only for output.
        double[,] x2 = new double[n, m];
        ifail = 1;

        if (IntPtr.Size == 4)
        {
          G02ABFT32(ref p, g2, ref ldg, ref n, opt2, (int)opt_len, ref alpha, w, ref errtol, ref maxits, ref maxit, x2, ref m, out iter, out feval, out nrmgrd, errbuf, errbuf_len2, ref ifail);
        }
        else
        {
          // The argument order differs from the 32-bit call. Here opt_len and errbuf_len come
          // after ifail, as the 64-bit entry point expects.
          G02ABFT64(ref p, g2, ref ldg, ref n, opt2, ref alpha, w, ref errtol, ref maxits, ref maxit, x2, ref m, out iter, out feval, out nrmgrd, errbuf, ref ifail, opt_len, errbuf_len);
        }
        if (ifail != 0)
        {
          string errMsg = "";
          string calledMethodName = "g02ab";
          var encoding = new ASCIIEncoding();
          string errorMessage = encoding.GetString(errbuf);
          MatchCollection m2 = Regex.Matches(errorMessage, "[a-zA-Z0-9---.\\+]+");
          int secondOccurence = m2.Count;
          if (ifail == -399)
          {
            errMsg = String.Format
              (
                "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
              );
          }
          else if (secondOccurence > 2)
          {
            string syntaxCheck = m2[1].Value;
            int result = int.Parse(syntaxCheck);
            if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, n = {0}.\n Constraint: n > 0.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1002" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array g = {0} and n = {1}.\n Constraint: first dimension of array g >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1003" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1007" && secondOccurence == 3 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, opt != A , W , B."
                );
            }
            else if (syntaxCheck == "1008" && secondOccurence == 4 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, alpha = {0}.\n Constraint: 0.0 < alpha < 1.0.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1009" && secondOccurence == 3 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, all elements of w were not positive."
                );
            }
            else if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 2)
            {
              errMsg = String.Format
                (
                  "Newton iteration fails to converge in {0} iterations.\nIncrease maxit or check the call to the method .", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1005" && secondOccurence == 3 && ifail == 3)
            {
              errMsg = String.Format
                (
                  "The machine precision value as defined by the routine x02aj is limiting convergence.\nIn this instance the returned value of x may be useful."
                );
            }
            else if (syntaxCheck == "1006" && secondOccurence == 3 && ifail == 4)
            {
              errMsg = String.Format
                (
                  "An intermediate eigenproblem could not be solved. This should not occur.\nPlease contact NAG with details of your call."
                );
            }
            else if (syntaxCheck == "1004" && secondOccurence == 3 && ifail == -999)
            {
              errMsg = String.Format
                (
                  "Dynamic memory allocation failed."
                );
            }
          }
          PrintManager.Warning(
                              "\n  Message " + "\n" +
                                errMsg + "\n" +
                              "    Call to    " +
                                calledMethodName +
                              " returned with ifail = " + ifail + "\n"
                              );
        }
        #region Set up the P/Invoke dimensions for n
        // These checks repeat the ones made before the call. They run after the warning has been
        // printed, so a bad size can only be caught here if g changed during the call.
        if (g.Length != 0 || n != 1)
        {
          if (g.GetLength(0) < ldg)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (g.GetLength(1) < n)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldg < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (n < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        // This copies the library's result back into g, undoing the transpose. The library may
        // overwrite g; the opt = A case, for example, sets it to zero.
        if (g.GetLength(0) > 0 && g.GetLength(1) > 0)
        {
          for (int j = 0; j < ldg; j++)
          {
            for (int i = 0; i < n; i++)
            {
              g[j, i] = g2[i, j];
            }
          }
        }
        #region Set up the P/Invoke dimensions for n
        // x must be at least n by n. A wrong size is found only after the native call has already
        // run, and the exception then leaves x untouched.
        if (x.Length != 0 || n != 1)
        {
          if (x.GetLength(0) < m)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (x.GetLength(1) < n)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (m < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (n < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        // This transposes x2 back into the caller's row-major x, whether or not ifail is nonzero,
        // so a partial approximation is still returned.
        if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
        {
          for (int j = 0; j < m; j++)
          {
            for (int i = 0; i < n; i++)
            {
              x[j, i] = x2[i, j];
            }
          }
        }
      }
      catch (SelteRia err)
      {   // Catch the SelteRia, store the Error Number in ifail and print the error message to the warning window
        ifail = err.ErrorNumber;
        string calledMethodName = "g02ab";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n   Call to   " + calledMethodName +
                            " returned with ifail " + ifail + "\n"
                            );
      }
      catch (Exception err)
      {   // Catch any system error and print the message to the warning window
        ifail = -9000;
        string calledMethodName = "g02ab";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n    Call to   " + calledMethodName +
                            " returned with ifail -9000, execution failed. "
                            );
      }
    }//end g02ab



    /// <summary>
    /// g02ae computes an approximation to the solution using a spectral gradient method.
    /// </summary>
    ///   
    /// <param name="g">
    /// [in] The n by ncolg part of the array g must contain the gradients of the 
    /// function evaluated at the current point x(k), for i = 1,2,...,n;j = 1,2,...,nvar.
    /// </param>   
    /// 
    /// <param name="n">
    /// [in] the order of the matrix C. 
    /// </param>
    /// 
    /// <param name="k">
    /// [in] The number of relevant points of interest, which lie at the head of the 
    /// array returned in x.
    /// </param>
    /// 
    /// <param name="errtol">
    /// [in] An absolute error tolerance for the computed solution. 
    /// </param>
    /// 
    /// <param name="maxit">
    /// [in] A bound on the total number of iterations. 
    /// </param>
    /// 
    ///  <param name="x">
    /// [out] Will contain the values in x for which nrmpgd was calculated (for later 
    /// use in a call to g02ae if not called with ifail = 0).
    /// </param>     
    ///     
    /// <param name="iter">
    /// [out] The number of iterations performed.
    /// </param>
    /// 
    /// <param name="feval">
    /// [out] The number of likelihood functions or parameter guesses evaluated.
    /// </param>
    /// 
    /// <param name="nrmpgd">
    /// [out] eT P*(x)e where T denotes transpose, k the iteration number, x(k) 
    /// the kth guess at the solution, x(k) + d(k) the (k+1)st guess at the 
    /// solution, J(x(k)) is the matrix stored in the array g evaluated at x(k) 
    /// and P* is the pseudo-inverse of P x(k).
    /// </param>
    /// 
    /// <param name="ifail">
    /// [out] ifail = 0, unless the function detects an error.
    /// </param>
    public static void g02ae
    (
      double[,] g,
      int n,
      int k,
      double errtol,
      int maxit,
      double[,] x,
      out int iter,
      out int feval,
      out double nrmpgd,
      out int ifail
    )
    {
      //default out variables to 0
      iter = 0;
      feval = 0;
      nrmpgd = 0;
      ifail = 0;

      try
      {
        byte[] errbuf = new byte[200];
        var errbuf_len = 200L;
        var errbuf_len2 = (int)errbuf_len;

        #region Set up the P/Invoke dimensions for g
        // As in g02ab, g is treated as n by n, and x's leading dimension m equals n.
        int ldg = n;
        int m = n;
        int t = 1;
        #region Check for error conditions
        if (g.Length != 0 || n != 1)
        {
          if (g.GetLength(0) < ldg)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (g.GetLength(1) < n)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldg < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (n < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        double[,] g2 = new double[n, ldg];
        if (g.GetLength(0) > 0 && g.GetLength(1) > 0)
        {
          for (int j = 0; j < ldg; j++)
          {
            for (int i = 0; i < n; i++)
            {
              g2[i, j] = g[j, i];
            }
          }
        }
        #endregion
        #region Check for error conditions
        if (k < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (m < 0)
        {
          throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        #endregion
        // x2 is k by m, so k is the outer dimension in this layout. The check above rejects a
        // negative k before this allocation. The library itself enforces 0 < k <= n (code 1002).
        double[,] x2 = new double[k, m];
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          G02AEFT32(ref t, g2, ref ldg, ref n, ref k, ref errtol, ref maxit, x2, ref m, out iter, out feval, out nrmpgd, errbuf, errbuf_len2, ref ifail);
        }
        else
        {
          G02AEFT64(ref t, g2, ref ldg, ref n, ref k, ref errtol, ref maxit, x2, ref m, out iter, out feval, out nrmpgd, errbuf, ref ifail, errbuf_len);
        }
        if (ifail != 0)
        {
          string errMsg = "";
          string calledMethodName = "g02ae";
          var encoding = new ASCIIEncoding();
          string errorMessage = encoding.GetString(errbuf);
          MatchCollection m2 = Regex.Matches(errorMessage, "[a-zA-Z0-9---.\\+]+");
          int secondOccurence = m2.Count;
          if (ifail == -399)
          {
            errMsg = String.Format
              (
                "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
              );
          }
          else if (secondOccurence > 2)
          {
            string syntaxCheck = m2[1].Value;
            int result = int.Parse(syntaxCheck);
            if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, n = {0}.\n Constraint: n > 0.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1002" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, k = {0} and n = {1}.\n Constraint: 0 < k <= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1003" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array g = {0} and n = {1}.\n Constraint: first dimension of array g >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1004" && secondOccurence == 5 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "1001" && secondOccurence == 4 && ifail == 2)
            {
              errMsg = String.Format
                (
                  "Spectral gradient method fails to converge in {0}\niterations.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "1004" && secondOccurence == 3 && ifail == -999)
            {
              errMsg = String.Format
                (
                  "Dynamic memory allocation failed."
                );
            }
          }
          PrintManager.Warning(
                              "\n  Message " + "\n" +
                                errMsg + "\n" +
                              "    Call to    " +
                                calledMethodName +
                              " returned with ifail = " + ifail + "\n"
                              );
        }
        #region Set up the P/Invoke dimensions for n
        if (g.Length != 0 || n != 1)
        {
          if (g.GetLength(0) < ldg)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (g.GetLength(1) < n)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldg < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (n < 0)
          {
            throw new SelteRia("Invalid dimension for array g : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        if (g.GetLength(0) > 0 && g.GetLength(1) > 0)
        {
          for (int j = 0; j < ldg; j++)
          {
            for (int i = 0; i < n; i++)
            {
              g[j, i] = g2[i, j];
            }
          }
        }
        #region Set up the P/Invoke dimensions for k
        // The skip condition here tests k != 1, not n != 1. An empty x is accepted only when k ==
        // 1.
        if (x.Length != 0 || k != 1)
        {
          // The caller's x must be at least n rows by k columns. That is the transpose of x2's
          // k-by-n shape. For example, with n = 3 and k = 2, x must be at least [3,2].
          if (x.GetLength(0) < m)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (x.GetLength(1) < k)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (m < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (k < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        // This copies back the first k columns only, each column taken from one row of x2. Any
        // columns of x past k are left as they were.
        if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
        {
          for (int j = 0; j < m; j++)
          {
            for (int i = 0; i < k; i++)
            {
              x[j, i] = x2[i, j];
            }
          }
        }
      }
      catch (SelteRia err)
      {   // Catch the SelteRia, store the Error Number in ifail and print the error message to the warning window
        ifail = err.ErrorNumber;
        string calledMethodName = "g02ae";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n   Call to   " + calledMethodName +
                            " returned with ifail " + ifail + "\n"
                            );
      }
      catch (Exception err)
      {   // Catch any system error and print the message to the warning window
        ifail = -9000;
        string calledMethodName = "g02ae";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n    Call to   " + calledMethodName +
                            " returned with ifail -9000, execution failed. "
                            );
      }
    }//end g02ae


    /// <summary>
    /// g02ba computes the means, standard deviations, sums of squares and
    /// cross-products and Pearson product-moment correlation coefficients
    /// for a set of observations.
    /// </summary>
    ///   
    /// <param name="n">
    /// [in] The numbers of observations 
    /// </param>
    /// 
    /// <param name="m">
    /// [in] The numbers of variables 
    /// </param>
    /// 
    /// <param name="x">
    /// [in] The n by m part of the array x must contain the m independent 
    /// variables for each of the n observations, x(i, j), i = 1,2,...,n ; j = 1,2,...,m.
    /// </param>
    /// 
    /// <param name="xbar">
    /// [out] The mean of each variable. 
    /// </param>
    /// 
    /// <param name="std">
    /// [out]  The standard deviations of each variable. 
    /// </param>
    /// 
    /// <param name="ssp">
    /// [out] The m by m part of the ssp contains the matrix of sums of squares 
    /// and cross-products, ssp, about the means of each variable.
    /// </param>  
    /// 
    /// <param name="r">
    /// [out] The m by m part of the array r contains the Pearson product-moment 
    /// correlation coefficients, r, between each variable with any constant variables
    /// suppressed.
    /// </param>   
    /// 
    /// <param name="ifail">
    /// [out] ifail = 0, unless the function detects an error.
    /// </param>  
    public static void g02ba
    (
      int n,
      int m,
      double[,] x,
      double[] xbar,
      double[] std,
      double[,] ssp,
      double[,] r,
      out int ifail
    )
    {
      //default out variables to 0
      ifail = 0;

      try
      {
        byte[] errbuf = new byte[200];
        var errbuf_len = 200L;
        var errbuf_len2 = (int)errbuf_len;
        // q is always 1 and is passed by ref as the first native argument. Its meaning isn't shown
        // here.
        int q = 1;

        #region Set up the P/Invoke dimensions for x
        int ldx = n;
        int ldssp = m;
        int ldr = m;
        #region Check for error conditions
        // x must be at least n rows by m columns. The check is skipped only for an empty x with m
        // == 1.
        if (x.Length != 0 || m != 1)
        {
          if (x.GetLength(0) < ldx)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (x.GetLength(1) < m)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldx < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (m < 0)
          {
            throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion

        // x2 is the transpose of x, m by n, so the library sees n observations of m variables in
        // column-major order. ldx = n is its leading dimension.
        double[,] x2 = new double[m, ldx];
        if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
        {
          for (int j = 0; j < ldx; j++)
          {
            for (int i = 0; i < m; i++)
            {
              x2[i, j] = x[j, i];
            }
          }
        }
        #endregion
        #region Check for error conditions
        // Each of these conditions reduces to m < 0, because ldssp and ldr equal m. Each therefore
        // fails the same way, with code -4000.
        if (m < 0)
        {
          throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (ldssp < 0)
        {
          throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (m < 0)
        {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        else if (ldr < 0)
        {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
        }
        #endregion

        // ssp2 and r2 are fresh zeroed m-by-m buffers. Existing values in ssp and r are never
        // read.
        double[,] ssp2 = new double[m, ldssp];
        double[,] r2 = new double[m, ldr];
        if (xbar.Length < m)
        {
          throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
        }
        else if (std.Length < m)
        {
          throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
        }
        ifail = 1;
        if (IntPtr.Size == 4)
        {
          // xbar and std are passed directly, after their lengths were checked. The library writes one value
          // for each variable into them.
          G02BAFT32(ref q, ref n, ref m, x2, ref ldx, xbar, std, ssp2, ref ldssp, r2, ref ldr, errbuf, errbuf_len2, ref ifail);
        }
        else
        {
          G02BAFT64(ref q, ref n, ref m, x2, ref ldx, xbar, std, ssp2, ref ldssp, r2, ref ldr, errbuf, ref ifail, errbuf_len);
        }
        if (ifail != 0)
        {
          string errMsg = "";
          string calledMethodName = "g02ba";
          var encoding = new ASCIIEncoding();
          string errorMessage = encoding.GetString(errbuf);
          MatchCollection m2 = Regex.Matches(errorMessage, "[a-zA-Z0-9---.\\+]+");
          int secondOccurence = m2.Count;
          if (ifail == -399)
          {
            errMsg = String.Format
              (
                "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
              );
          }
          else if (secondOccurence > 2)
          {
            string syntaxCheck = m2[1].Value;
            int result = int.Parse(syntaxCheck);
            // For this method the error codes are 99995 to 99999, not 1001 and up. Each is tied to
            // a specific ifail from 1 to 3, so a message from another method's table would not
            // match here.
            if (syntaxCheck == "99995" && secondOccurence == 5 && ifail == 3)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array r = {0} and m = {1}.\n Constraint: first dimension of array r >= m.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "99996" && secondOccurence == 5 && ifail == 3)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array ssp = {0} and m = {1}.\n Constraint: first dimension of array ssp >= m.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "99997" && secondOccurence == 5 && ifail == 3)
            {
              errMsg = String.Format
                (
                  "On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", (m2[3].Value), (m2[4].Value)
                );
            }
            else if (syntaxCheck == "99998" && secondOccurence == 4 && ifail == 2)
            {
              errMsg = String.Format
                (
                  "On entry, m = {0}.\n Constraint: m >= 2.", (m2[3].Value)
                );
            }
            else if (syntaxCheck == "99999" && secondOccurence == 4 && ifail == 1)
            {
              errMsg = String.Format
                (
                  "On entry, n = {0}.\n Constraint: n >= 2.", (m2[3].Value)
                );
            }
          }
          PrintManager.Warning(
                              "\n  Message " + "\n" +
                                errMsg + "\n" +
                              "    Call to    " +
                                calledMethodName +
                              " returned with ifail = " + ifail + "\n"
                              );
        }
        #region Set up the P/Invoke dimensions for ssp
        // ssp must be at least m by m. An empty ssp is allowed only when m == 1. Because this
        // check runs after the native call, a bad ssp raises code -4000 only after the results
        // have been computed, and ssp is then left unwritten.
        if (ssp.Length != 0 || m != 1)
        {
          if (ssp.GetLength(0) < ldssp)
          {
            throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ssp.GetLength(1) < m)
          {
            throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldssp < 0)
          {
            throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (m < 0)
          {
            throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
        {
          // ssp is symmetric, but the back-transpose keeps the copy correct even if the library
          // filled only one triangle.
          for (int j = 0; j < ldssp; j++)
          {
            for (int i = 0; i < m; i++)
            {
              ssp[j, i] = ssp2[i, j];
            }
          }
        }
        #region Set up the P/Invoke dimensions for r
        // r is checked after ssp has been written. A wrong r size therefore still leaves ssp
        // filled but r unwritten, with ifail = -4000.
        if (r.Length != 0 || m != 1)
        {
          if (r.GetLength(0) < ldr)
          {
            throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (r.GetLength(1) < m)
          {
            throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
          }
          else if (ldr < 0)
          {
            throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          else if (m < 0)
          {
            throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
        }
        #endregion
        if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
        {
          for (int j = 0; j < ldr; j++)
          {
            for (int i = 0; i < m; i++)
            {
              r[j, i] = r2[i, j];
            }
          }
        }
      }
      catch (SelteRia err)
      {   // Catch the SelteRia, store the Error Number in ifail and print the error message to the warning window
        ifail = err.ErrorNumber;
        string calledMethodName = "g02ba";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n   Call to   " + calledMethodName +
                            " returned with ifail " + ifail + "\n"
                            );
      }
      catch (Exception err)
      {   // Catch any system error and print the message to the warning window
        ifail = -9000;
        string calledMethodName = "g02ba";
        PrintManager.Warning(
                            "\n  Message : " + err.Message +
                            "\n    Call to   " + calledMethodName +
                            " returned with ifail -9000, execution failed. "
                            );
      }
    }//end g02ba

    #endregion Legacy Wrapper
  }//end class G02
}//end namespace TalteRia
