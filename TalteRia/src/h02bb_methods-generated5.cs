/*
 * Wraps the native mixed-integer linear branch-and-bound routine for managed callers. h02bb checks
 * the constraint matrix a against m and n, copies it transposed into a_local, picks the 32-bit or
 * 64-bit native entry by pointer size, and passes the caller's arrays together with the option
 * object's save arrays (lwsav, iwsav, rwsav) and its message delegate. A nonzero ifail from the
 * native call is turned into text by splitting the returned error buffer into tokens. Dimension
 * exceptions and any other exception are caught and reported through options.Warning with an ifail
 * value. An h02bbOptions instance must be built, and optionally filled with Set, before the call.
 */
using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
  public static partial class H 
  {
    /// <summary>
    /// 32-bit entry: each string buffer's length is passed as an int right after the buffer, and
    /// errbuf_len comes before ifail.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "H02BBFT")]
    private static extern
    void H02BBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int itmax, ref int msglvl, ref int n, ref int m, [In] double[,] a, ref int lda, [In] double[] bl, [In] double[] bu, [In] int[] intvar, [In] double[] cvec, ref int maxnod, ref int intfst, ref int maxdpt, ref double toliv, ref double tolfes, ref double bigbnd, [In, Out] double[] x, out double objmip, [Out] int[] iwork, ref int liwork, [Out] double[] rwork, ref int lrwork, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] errbuf, int errbuf_len, ref int ifail);
    /// <summary>
    /// 64-bit entry for the same routine: the error buffer length moves to the end as a long, after
    /// ifail, so the two call sites below differ in argument order.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "H02BBFT")]
    private static extern
    void H02BBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int itmax, ref int msglvl, ref int n, ref int m, [In] double[,] a, ref int lda, [In] double[] bl, [In] double[] bu, [In] int[] intvar, [In] double[] cvec, ref int maxnod, ref int intfst, ref int maxdpt, ref double toliv, ref double tolfes, ref double bigbnd, [In, Out] double[] x, out double objmip, [Out] int[] iwork, ref int liwork, [Out] double[] rwork, ref int lrwork, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] errbuf, ref int ifail, long errbuf_len);

    /// <summary>
    /// H02BB solves integer and mixed integer linear programming problems by a branch and bound method.
    /// Errors are reported through <c>options.Warning</c> and <paramref name="ifail"/>.
    /// </summary>
    public static void h02bb(ref int itmax, int msglvl, int n, int m, double[,] a, double[] bl, double[] bu, int[] intvar, double[] cvec, int maxnod, int intfst, int maxdpt, ref double toliv, ref double tolfes, ref double bigbnd, double[] x, out double objmip, int[] iwork, double[] rwork, h02bbOptions options, out int ifail)
    {
      // Outputs get values first so that every exit, including both catch blocks, leaves them
      // defined; the native call overwrites objmip and ifail on success.
      objmip = default(double);
      ifail = 0;

      // 1D array allocation with specified size
      byte[] errbuf_byte = new byte[200];

      /* Parameters - dimension computed inside the method */
      int errbuf_len;

      int printType2;

      try
      {
       // Length handed over with errbuf_byte; it has to agree with the 200-byte array above.
       errbuf_len = 200;

        printType2 = 1;

        // The real lengths of the caller's workspaces are passed as liwork and lrwork, so the
        // native routine checks capacity against what was actually supplied.
        int iwork_len  = iwork.GetLength(0);
        int rwork_len = rwork.GetLength(0);
        // Leading dimension is at least 1 even with no constraints; for example m = 0 gives lda =
        // 1 and m = 4 gives lda = 4.
        int lda = Math.Max(1, m);

        // Second dimension of a is n when there are constraints and 1 when m is 0; a negative m
        // leaves it at 0, and the native routine then reports the bad m.
        int a_size2 = 0;
        if( m > 0 ) {
          a_size2 = n;
        }
        else if( m == 0 ) {
          a_size2 = 1;
        }
      

      // The checks are skipped only when a is empty and a_size2 is 1, that is when m is 0 and no
      // matrix was given. With m = 2 and n = 3, a must be at least 2 by 3.
      if (a.Length != 0 || a_size2 != 1)
      {
        // Each check throws SelteRia with -4000. The catch below turns that into ifail and a
        // warning, so the native call is never reached with a short array.
        if (a.GetLength(0) < lda) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
        }
        if (a.GetLength(1) < a_size2) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
        }
        
        if (lda < 0) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension) ;
        }
        
        if (a_size2 < 0) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension) ;
        }

        }

        // Transposed copy: a_local[j,i] = a[i,j]. Because C# stores rows contiguously, each row of
        // a_local holds one column of a, lda values long, so the buffer is in column-major order
        // with leading dimension lda. For example, a[1,2] lands at a_local[2,1].
        double[,] a_local= new double[a_size2, lda];

        // An empty a leaves a_local as zeros, which is the 1 by 1 placeholder used when m is 0.
        if (a.GetLength(0) > 0 && a.GetLength(1) > 0) {
          for (int i30 = 0; i30 < lda; i30++) {
            for (int i31 = 0; i31 < a_size2; i31++) {
              a_local[i31,i30] = a[i30,i31];
            }
          }
        }

        // constructing a_local
        

      ifail  = 1;
      // Pointer size selects the library: 4 bytes means a 32-bit process.
      if (IntPtr.Size == 4 )
      {
        H02BBFT32(ref printType2, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref itmax, ref msglvl, ref n, ref m, a_local, ref lda, bl, bu, intvar, cvec, ref maxnod, ref intfst, ref maxdpt, ref toliv, ref tolfes, ref bigbnd, x, out objmip, iwork, ref iwork_len, rwork, ref rwork_len, options.lwsav, options.iwsav, options.rwsav, errbuf_byte, errbuf_len, ref ifail);
      }
      else
      {
        H02BBFT64(ref printType2, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref itmax, ref msglvl, ref n, ref m, a_local, ref lda, bl, bu, intvar, cvec, ref maxnod, ref intfst, ref maxdpt, ref toliv, ref tolfes, ref bigbnd, x, out objmip, iwork, ref iwork_len, rwork, ref rwork_len, options.lwsav, options.iwsav, options.rwsav, errbuf_byte, ref ifail, errbuf_len);
      }

        // Only a nonzero ifail is decoded; on success the outputs are left as the native routine
        // wrote them and no message is sent.
        if (ifail != 0)
        {
          string errstr = "";
          string errorMethodName = "h02bb";
          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
          // The whole 200-byte buffer is decoded, including any trailing zero bytes, before it is
          // split into tokens.
          string s = enc.GetString(errbuf_byte);
          // The pattern splits the text into tokens. matches[1] is read as the error code, and
          // matches[3] onward hold the values that the messages below insert.
          System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s,@"[a-zA-Z0-9---.\+]+");
          int nmatch = matches.Count;
          int errornumber;

          // The licence code is tested before token parsing, so it gets its fixed message whatever
          // the buffer holds.
          if (ifail == -399) {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

          }

          else if (nmatch > 2)
          {
            // A second token that is not numeric makes int.Parse throw, and the general catch
            // below then turns it into ifail -9000.
            string nagnumber = matches[1].Value;

          /* Parse nagnumber */
          errornumber = int.Parse(nagnumber);

            
            // Each branch needs the code, the token count and ifail to all agree. When no branch
            // matches, errstr stays empty but the warning below is still sent with the ifail
            // value.
            if (nagnumber=="99990" && nmatch==3 && ifail == 1) {
errstr = string.Format("The problem does not have a feasible integer solution.");


            }
            else if (nagnumber=="99982" && nmatch==3 && ifail == 11) {
errstr = string.Format("Not enough workspace to solve problem.");


            }
            else if (nagnumber=="99991" && nmatch==4 && ifail == 8) {
// Example: four tokens with the depth code and ifail 8 put the fourth token into the message as
// the maxdpt value.
errstr = string.Format("maxdpt is too small to solve the problem:\n maxdpt = {0}.",matches[3].Value);


            }
            else if (nagnumber=="99983" && nmatch==3 && ifail == 10) {
errstr = string.Format("No feasible solution was found for the number of nodes\ninvestigated in the B&B tree.");


            }
            else if (nagnumber=="99992" && nmatch==4 && ifail == 6) {
errstr = string.Format("On entry, NERROR bounds are infinite or inconsistent.\nNERROR = {0}.\nFor further advisory details set msglvl > 2.",matches[3].Value);


            }
            else if (nagnumber=="99984" && nmatch==3 && ifail == 9) {
errstr = string.Format("The IP solution returned is the best solution for\nthe number of nodes investigated in the B&B tree.");


            }
            else if (nagnumber=="99993" && nmatch==5 && ifail == 6) {
// Workspace messages take two values: matches[3] is the supplied length and matches[4] the
// required one.
errstr = string.Format("On entry, the dimension of iwork is too small:\n dimension of array iwork = {0}.\n iwork must be of dimension (at least){1}.",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99985" && nmatch==3 && ifail == 8) {
errstr = string.Format("Maximum depth value is too small. Increase maxdpt and rerun H02BB.");


            }
            else if (nagnumber=="99994" && nmatch==5 && ifail == 6) {
errstr = string.Format("On entry, the dimension of rwork is too small:\n dimension of array rwork = {0}.\n rwork must be of dimension (at least){1}.",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99986" && nmatch==3 && ifail == 7) {
errstr = string.Format("Search of a branch was terminated due to iteration limit.");


            }
            else if (nagnumber=="99995" && nmatch==4 && ifail == 6) {
errstr = string.Format("On entry, maxdpt = {0}.\n Constraint: maxdpt >= 2.",matches[3].Value);


            }
            else if (nagnumber=="99987" && nmatch==3 && ifail == 4) {
errstr = string.Format("Iteration limit reached without finding a solution.");


            }
            else if (nagnumber=="99996" && nmatch==6 && ifail == 6) {
errstr = string.Format("On entry, element {0} of intvar != 0 , 1:\n intvar[({1})-1] = {2}.",matches[3].Value,matches[4].Value,matches[5].Value);


            }
            else if (nagnumber=="99988" && nmatch==3 && ifail == 3) {
errstr = string.Format("The LP does not have a feasible solution.");


            }
            else if (nagnumber=="99997" && nmatch==5 && ifail == 6) {
errstr = string.Format("On entry, first dimension of array a = {0} and m = {1}.\n Constraint: first dimension of array a >= Math.Max(1, m).",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99989" && nmatch==3 && ifail == 2) {
errstr = string.Format("The LP solution is unbounded.");


            }
            else if (nagnumber=="99998" && nmatch==4 && ifail == 6) {
errstr = string.Format("On entry, m = {0}.\n Constraint: m >= 0.",matches[3].Value);


            }
            else if (nagnumber=="99999" && nmatch==4 && ifail == 6) {
errstr = string.Format("On entry, n = {0}.\n Constraint: n > 0.",matches[3].Value);


            }

          }

          // The warning goes through the option object's delegate; ifail keeps the native value
          // for the caller.
          options.Warning("\n  Message \n" + errstr + "\n    Call to    " + errorMethodName + " returned with ifail = " + ifail + "\n");

          // Returns straight after reporting; x and objmip keep whatever the native call left in
          // them.
          return;
        }

      }

      catch (SelteRia nagex)
      {
        // Dimension failures raised above surface as the exception's ErrorNumber in ifail.
        ifail = nagex.ErrorNumber;
        string errorMethodName = "h02bb";
        options.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + errorMethodName + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception, including a failed parse or a marshalling error, is reported as
        // ifail -9000.
        ifail = -9000;
        string errorMethodName = "h02bb";
        options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + errorMethodName + " returned with ifail -9000, execution failed. ");
      }

    }
  }
} // More TalteRia namespace
