/*
 * Wraps the native integer-constrained quadratic programming routine. h02cb checks and transposes
 * the constraint matrix a and the Hessian h into column-major copies, sizes the integer and real
 * workspaces itself from n, nclin, mdepth and an option value held in options.iwsav, and calls the
 * 32-bit or 64-bit entry. The native routine receives the caller's qphess and monit delegates
 * together with two private helpers, qphesh_h02cb_helper_delegate_method and
 * monith_h02cb_helper_delegate_method. These turn raw pointers into managed arrays before the user
 * callbacks run. Failures are turned into a message and sent through options.Warning, with ifail
 * set.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TalteRia
{
  public static partial class H 
  {
    /// <summary>
    /// 32-bit entry: each user callback is paired with a helper delegate, and the routine name and
    /// error buffer lengths follow their buffers as ints.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "H02CBFT")]
    private static extern
    void H02CBFT32(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, ref int n, ref int nclin, [In] double[,] a, ref int lda, [In] double[] bl, [In] double[] bu, [In] double[] cvec, [In] double[,] h, ref int ldh, H.H02CB_QPHESS qphess, H.H02CB_QPHESH qphesh, [In] int[] intvar, ref int lintvr, ref int mdepth, [In, Out] int[] istate, [In, Out] double[] xs, out double obj, [Out] double[] ax, [Out] double[] clamda, ref int strtgy, [Out] int[] iwrk, ref int liwrk, [Out] double[] wrk, ref int lwrk, H.H02CB_MONIT monit, H.H02CB_MONITH monith, [In, Out] int[] iuser, [In, Out] double[] ruser, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] routine_name, int routine_name_len, byte[] errbuf, int errbuf_len, ref int ifail);
    /// <summary>
    /// 64-bit entry: the same arguments, but the two buffer lengths move after ifail as longs.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint = "H02CBFT")]
    private static extern
    void H02CBFT64(ref int sorder, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, ref int n, ref int nclin, [In] double[,] a, ref int lda, [In] double[] bl, [In] double[] bu, [In] double[] cvec, [In] double[,] h, ref int ldh, H.H02CB_QPHESS qphess, H.H02CB_QPHESH qphesh, [In] int[] intvar, ref int lintvr, ref int mdepth, [In, Out] int[] istate, [In, Out] double[] xs, out double obj, [Out] double[] ax, [Out] double[] clamda, ref int strtgy, [Out] int[] iwrk, ref int liwrk, [Out] double[] wrk, ref int lwrk, H.H02CB_MONIT monit, H.H02CB_MONITH monith, [In, Out] int[] iuser, [In, Out] double[] ruser, [In, Out] int[] lwsav_boolean_int_array, [In, Out] int[] iwsav, [In, Out] double[] rwsav, byte[] routine_name, byte[] errbuf, ref int ifail, long routine_name_len, long errbuf_len);

    /// <summary>
    /// H02CB solves quadratic programming problems with integer constraints on some of the variables
    /// by a branch and bound method.
    /// </summary>
    public static void h02cb(int n, int nclin, double[,] a, double[] bl, double[] bu, double[] cvec, double[,] h, H.H02CB_QPHESS qphess, int[] intvar, int mdepth, int[] istate, double[] xs, out double obj, double[] ax, double[] clamda, int strtgy, H.H02CB_MONIT monit, h02cbOptions options, out int ifail)
    {
      // Outputs are defined before anything can throw, so the catch paths still return valid
      // values.
      obj = default(double);
      ifail = 0;
      // 1D array allocation with specified size
      byte[] errbuf_byte = new byte[200];

      /* Parameters - dimension computed inside the method */
      int errbuf_len;

      // One-element user arrays passed as iuser and ruser; the helpers receive them as pointers
      // and ignore them.
      int[] monit_iuser = new int[1];
      double[] monit_ruser = new double[1];
      int printType2;
      string srname;
      byte[] srname_byte;
      try
      {
       errbuf_len = 200;

      monit_iuser = new int[1];
      monit_ruser = new double[1];
        printType2 = 1;

        // Six-byte routine name passed with srname.Length as its length.
        srname = "H02CBF";
        srname_byte = new byte[6];
        srname_byte = MelraFen.GetByteArrayFromString(srname, 6, srname_byte);

        // The full length of intvar is passed as lintvr, so the native routine reads the whole
        // array.
        int intvar_len = intvar.GetLength(0);    
        // Leading dimensions are clamped to 1; for example nclin = 0 gives lda = 1 and n = 4 gives
        // ldh = 4.
        int lda = Math.Max(1, nclin);
        int ldh = Math.Max(1, n);

        int a_size2 = 0;
        if( nclin > 0 ) {
          a_size2 = n;
        }
        else if( nclin == 0 ) {
          a_size2 = 1;
        }
      

      // With nclin = 2 and n = 4, a must be at least 2 by 4. The checks are skipped only for an
      // empty a when nclin is 0.
      if (a.Length != 0 || a_size2 != 1)
      {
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

        // Transposed so that each row of a_local holds one column of a, giving a column-major
        // buffer with leading dimension lda.
        double[,] a_local= new double[a_size2, lda];

        if (a.GetLength(0) > 0 && a.GetLength(1) > 0) {
          for (int i30 = 0; i30 < lda; i30++) {
            for (int i31 = 0; i31 < a_size2; i31++) {
              a_local[i31,i30] = a[i30,i31];
            }
          }
        }

        // constructing a_local
        

        int h_size1 = ldh, h_size2 = n;


      // Requires h to be at least ldh by n; for n = 3 that is 3 by 3. The checks are skipped only
      // when h is empty and n is 1, which leaves h_local as a single zero.
      if (h.Length != 0 || h_size2 != 1)
      {
        if (h.GetLength(0) < h_size1) { throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
        }
        if (h.GetLength(1) < h_size2) { throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension) ;
        }
	
        if (h_size1 < 0) {
          throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension) ;
        }
	
        if (h_size2 < 0) {
          throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension) ;
        }
      }
      // Same column-major transposition as a_local, with leading dimension ldh.
      double[,] h_local= new double[h_size2, h_size1];

      if (h.GetLength(0) > 0 && h.GetLength(1) > 0 ) {
        for (int i32 = 0; i32 < h_size1; i32++) {
          for (int i33 = 0; i33 < h_size2; i33++) {
            h_local[i33,i32] = h[i32,i33];
          }
        }
      }

      // constructing h_local

      H.H02CB_QPHESH local_safe_qphesh = qphesh_h02cb_helper_delegate_method;			  

		      // The helpers are stored in locals and passed beside the user delegates; the native
		      // code calls the helper, and the helper calls the user's method.
		      H02CB_MONITH local_safe_monith = monith_h02cb_helper_delegate_method;

      			// calculate the length of iwrk

      			int liwrk = 2* n + 3 + 2* mdepth ;

      			// create the iwrk array
      			int[] iwrk = new int[liwrk];

      			// calculate the length of wrk

      			int lwrk = 0;
     			// The integer workspace is always 2n + 3 + 2·mdepth, so n = 4 and mdepth = 3 give
     			// 17. The real workspace formula depends on the option value at iwsav[364]. If
     			// that value matches no branch, or nclin is negative, lwrk stays 0 and wrk is
     			// empty.
     			if ( (options.iwsav[364] < 1) || (options.iwsav[364] == 4) || (options.iwsav[364] == 6))
            		{
			if ( nclin > 0 )
			{
			// Example: n = 4, nclin = 2, mdepth = 3 gives 2·16 + 36 + 10 + 12 = 90.
			lwrk = 2*(int)Math.Pow(n,2) + 9* n + 5* nclin + 4* mdepth ;
			}
			else if ( nclin == 0 )
			{
			// With no linear constraints the n-squared term appears once; for n = 4 and mdepth = 3
			// this gives 16 + 36 + 12 = 64.
			lwrk = (int)Math.Pow(n,2) + 9* n + 4* mdepth ;
			}
            		}
			else if ( (options.iwsav[364] ==3) || (options.iwsav[364] == 5) )
            		{
			if ( nclin > 0 )
			{
			// Same shape as above with 8n instead of 9n; n = 4, nclin = 2, mdepth = 3 gives 86.
			lwrk = 2*(int)Math.Pow(n,2) + 8* n + 5* nclin + 4* mdepth ;
			}
			else if ( nclin == 0 )
			{
			lwrk = (int)Math.Pow(n,2) + 8* n + 4* mdepth ;
			}
			}
			else if (options.iwsav[364] == 2)
			{
			if ( nclin == 0 )
			{ 
			  // No n-squared term here: n = 4, mdepth = 3 gives 36 + 1 + 12 = 49.
			  lwrk = (9* n + 1 + 4* mdepth );
			}
			else if ( nclin >= n )
			{
			lwrk = 2 * (int)Math.Pow(n,2) + 9 * n + 5 * nclin + 4 * mdepth ;
			}
			else 
			{
			// When nclin is below n, the square uses nclin + 1; n = 4, nclin = 2, mdepth = 3 gives
			// 18 + 36 + 10 + 12 = 76.
			lwrk = (2 * (int)Math.Pow((nclin+1),2) + 9 * n + 5 * nclin + 4 * mdepth );
			}
			}
			else if (options.iwsav[364] == 1)
			{
			if ( nclin == 0)
			{
			lwrk = 8 * n + 1 + 4 * mdepth ;
			}
			else if ( nclin >= n )
			{
			lwrk= 2 * (int)Math.Pow(n,2) + 8 * n + 5 * nclin + 4 * mdepth ;
			}

			else
			{
			// Same rule with 8n; n = 4, nclin = 2, mdepth = 3 gives 72.
			lwrk = (2 * (int)Math.Pow((nclin+1),2) + 8 * n + 5 * nclin + 4 * mdepth );
			}
			}  			

      			// create the wrk array
      			double[] wrk = new double[lwrk];

      // ifail is 1 on entry to the native call; the value it returns replaces this one.
      ifail  = 1;
      // 4-byte pointers select the 32-bit library and its argument order.
      if (IntPtr.Size == 4 )
      {
        H02CBFT32(ref printType2, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref nclin, a_local, ref lda, bl, bu, cvec, h_local, ref ldh, qphess, local_safe_qphesh, intvar, ref intvar_len, ref mdepth, istate, xs, out obj, ax, clamda, ref strtgy, iwrk, ref liwrk, wrk, ref lwrk, monit, local_safe_monith, monit_iuser, monit_ruser, options.lwsav, options.iwsav, options.rwsav, srname_byte, srname.Length, errbuf_byte, errbuf_len, ref ifail);
      }
      else
      {
        H02CBFT64(ref printType2, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref nclin, a_local, ref lda, bl, bu, cvec, h_local, ref ldh, qphess, local_safe_qphesh, intvar, ref intvar_len, ref mdepth, istate, xs, out obj, ax, clamda, ref strtgy, iwrk, ref liwrk, wrk, ref lwrk, monit, local_safe_monith, monit_iuser, monit_ruser, options.lwsav, options.iwsav, options.rwsav, srname_byte, errbuf_byte, ref ifail, srname.Length, errbuf_len);
      }


        // Only a nonzero ifail is decoded into text; on success the outputs stay as written.
        if (ifail != 0)
        {
          string errstr = "";
          string errorMethodName = "h02cb";
          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
          string s = enc.GetString(errbuf_byte);
          // Tokens of the 200-byte error buffer: matches[1] is the code and matches[3] onward are
          // the values inserted into the message.
          System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(s,@"[a-zA-Z0-9---.\+]+");
          int nmatch = matches.Count;
          int errornumber;

          // The licence case is tested before any token parsing.
          if (ifail == -399) {
            errstr = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");

          }

          else if (nmatch > 2)
          {
            // A second token that is not numeric makes int.Parse throw, and the general catch then
            // sets ifail to -9000.
            string nagnumber = matches[1].Value;

          /* Parse nagnumber */
          errornumber = int.Parse(nagnumber);

            
            // A branch is chosen only when the code, the token count and ifail all match;
            // otherwise the warning carries an empty message.
            if (nagnumber=="99981" && nmatch==4 && ifail == 3) {
errstr = string.Format("Need to increase depth, mdepth = {0}.",matches[3].Value);


            }
            else if (nagnumber=="99990" && nmatch==3 && ifail == 4) {
errstr = string.Format("Basic problem (without integer constraints) unbounded.");


            }
            else if (nagnumber=="99982" && nmatch==3 && ifail == -1) {
// ifail -1 comes back when the monit callback sets halt to true.
errstr = string.Format("Halted at your request.");


            }
            else if (nagnumber=="99991" && nmatch==3 && ifail == 9) {
errstr = string.Format("Error in designated problem type.");


            }
            else if (nagnumber=="99983" && nmatch==3 && ifail == 1) {
errstr = string.Format("No integer solutions found.");


            }
            else if (nagnumber=="99992" && nmatch==5 && ifail == 11) {
// matches[3] is the workspace length sent and matches[4] the minimum required.
errstr = string.Format("lwrk is too small. lwrk must be at least LWMIN:\n lwrk = {0}, LWMIN = {1}.",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99984" && nmatch==3 && ifail == 12) {
errstr = string.Format("Unexpected error in NAG method – contact NAG .");


            }
            else if (nagnumber=="99993" && nmatch==5 && ifail == 10) {
errstr = string.Format("liwrk is too small. liwrk must be at least LIWMIN:\n liwrk = {0}, LIWMIN = {1}.",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99994" && nmatch==4 && ifail == 1) {
errstr = string.Format("On entry, strtgy = {0}.\n Constraint: strtgy >= 0 and strtgy <= 3.",matches[3].Value);


            }
            else if (nagnumber=="99986" && nmatch==3 && ifail == 1) {
errstr = string.Format("Invalid input parameter for basic problem.");


            }
            else if (nagnumber=="99995" && nmatch==4 && ifail == 1) {
errstr = string.Format("On entry, mdepth = {0}.\n Constraint: mdepth >= 1.",matches[3].Value);


            }
            else if (nagnumber=="99987" && nmatch==3 && ifail == 7) {
errstr = string.Format("Basic problem has a reduced Hessian exceeding assigned dimensions.");


            }
            else if (nagnumber=="99996" && nmatch==4 && ifail == 1) {
errstr = string.Format("On entry, dimension of array intvar = {0}.\n Constraint: dimension of array intvar >= 1.",matches[3].Value);


            }
            else if (nagnumber=="99988" && nmatch==3 && ifail == 6) {
errstr = string.Format("Basic problem requires too many iterations.");


            }
            else if (nagnumber=="99997" && nmatch==5 && ifail == 1) {
errstr = string.Format("On entry, first dimension of array a = {0} and nclin = {1}.\n Constraint: first dimension of array a >= Math.Max(1, nclin).",matches[3].Value,matches[4].Value);


            }
            else if (nagnumber=="99989" && nmatch==3 && ifail == 5) {
errstr = string.Format("Basic problem is infeasible.");


            }
            else if (nagnumber=="99998" && nmatch==4 && ifail == 1) {
errstr = string.Format("On entry, nclin = {0}.\n Constraint: nclin >= 0.",matches[3].Value);


            }
            else if (nagnumber=="99999" && nmatch==4 && ifail == 1) {
errstr = string.Format("On entry, n = {0}.\n Constraint: n > 0.",matches[3].Value);


            }
            else if (nmatch==3 && ifail == -999) {
// This branch tests no code, only a token count of three and ifail -999.
errstr = string.Format("Dynamic memory allocation failed.");


            }

          }

          // The warning includes the native ifail value, which is also what the caller receives.
          options.Warning("\n  Message \n" + errstr + "\n    Call to    " + errorMethodName + " returned with ifail = " + ifail + "\n");

          // Returns after reporting; xs, istate, ax and clamda keep whatever the native call
          // wrote.
          return;
        }

      }

      catch (SelteRia nagex)
      {
        // Dimension failures from the checks above put the exception's ErrorNumber in ifail.
        ifail = nagex.ErrorNumber;
        string errorMethodName = "h02cb";
        options.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + errorMethodName + " returned with ifail " + ifail + "\n");
      }
      catch (Exception ex)
      {
        // Any other exception is reported with ifail -9000.
        ifail = -9000;
        string errorMethodName = "h02cb";
        options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + errorMethodName + " returned with ifail -9000, execution failed. ");
      }

    }
  }
} // More TalteRia namespace
