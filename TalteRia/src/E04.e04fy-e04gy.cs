/*
 * Exposes three native sum-of-squares minimizers to managed callers: e04fy, which uses residuals
 * only, and e04gd and e04gy, which also use a Jacobian. Each public method sizes a double
 * workspace from m and n and wraps a private helper in a delegate that the native code calls back
 * with raw pointers. It then calls the 32-bit or 64-bit entry point according to IntPtr.Size, and
 * on a nonzero ifail decodes the native 200-byte message buffer into readable text. The helpers
 * copy native buffers into managed arrays, turning the column-major Jacobian into a [row,col]
 * array before calling the user delegate. Failures come back through ifail and
 * PrintManager.Warning instead of being thrown to the caller.
 */
using System;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// Monitor adapter with the same shape as the e04gd one: it copies xc, fvec, the Jacobian
        /// and s out of native memory into fresh managed arrays and calls lsqmon. Nothing is copied
        /// back, so any edits the monitor makes to these arrays stay on the managed side.
        /// </summary>
        private static void lsqmnh_e04fc_helper_delegate_method(E04FC_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr s_ptr, ref int igrade, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)  
        {
          double[] xc = new double[n];  
          double[] fvec = new double[m]; 
          double[,] fjac = new double[ldfjac,n]; 
          double[] s = new double[n]; 
          
          // Flat staging buffer for the column-major Jacobian, where element (i,j) sits at
          // j*ldfjac + i; for example, with ldfjac = 3 and n = 2, element (2,1) is at index 1*3 +
          // 2 = 5.
          double[] temp_fjac = new double[ldfjac*n]; 
          
          System.Runtime.InteropServices.Marshal.Copy(xc_ptr,xc,0,n);
          System.Runtime.InteropServices.Marshal.Copy(fvec_ptr,fvec,0,m);  
          System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr,temp_fjac,0,ldfjac*n);
          
          // Unpacks the column-major buffer into the row-major [ldfjac,n] array that the managed
          // delegate expects; the loop covers all ldfjac rows, not just m.
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              fjac[i,j] = temp_fjac[j*ldfjac + i]; 
          
          System.Runtime.InteropServices.Marshal.Copy(s_ptr,s,0,n);
          
          // igrade, niter and nf are passed by value, so the monitor only observes them.
          lsqmon(m,n,xc,fvec,fjac,s,igrade,niter,nf); 
        }

    /// <summary>
    ///E04FY attempts to find an unconstrained minimum of a sum of squares of <c>m</c> nonlinear functions in <c>n</c> variables <c>
    ///       m</c>   n.
    ///    
    /// </summary>
    ///
    /// <param name="m">
    /// The number of residuals,   m .
    ///    
    /// </param>
    /// <param name="n">
    /// The number of variables,   n .
    ///    
    /// </param>
    /// <param name="lsfun1">
    /// must calculate the vector of values of the residuals at a given point.
    /// </param>
    /// <param name="x">
    ///  must contain an initial estimate of the minimum.
    ///    
    /// </param>
    /// <param name="fsumsq">
    /// Contains the value of the final residual sum of squares ,   i.e. , the sum of squares of the <c>m</c>
    ///    functions.
    ///    
    /// </param>
    /// <param name="ifail">
    /// 
    ///ifail = 0    unless the routine detects an error or a warning has been flagged.
    ///    
    /// </param>

        public static void e04fy(int m, int n, E04FY_LSFUN1 lsfun1, double[] x, out double fsumsq, out int ifail)
        {  
          /* Initialize return values */ 
          fsumsq = (double)(0.0e0);
          // ifail starts at 0 so that a caller reading it after an early exception still gets a
          // defined value; the catch blocks below overwrite it.
          ifail = 0;
          
          // Every failure inside this block, whether native, dimension or parsing, is caught below
          // and turned into ifail plus a warning, so e04fy never throws to its caller.
          try 
          {
            /* Allocate local workspaces */ 
            byte[] errbuf;
            int errbuf_len;
            // The native code writes its error text into this buffer, and errbuf_len tells it the
            // capacity; the decoding below reads the whole 200 bytes.
            errbuf = new byte[200];
            errbuf_len = 200;
            
            int[] iuser;
            // One-element user arrays are handed to the native routine but never shown to the
            // caller, so lsfun1 gets no user data through them.
            iuser = new int[1];
            double[] ruser;
            ruser = new double[1];
            
            /* LSFN1H */ 
            E04FY_LSFN1H lsfn1h;
            // The native routine calls lsfn1h, which receives lsfun1 as its first argument and
            // forwards to the managed residual function.
            lsfn1h = new E04FY_LSFN1H(lsfn1h_e04fy_helper_delegate_method);
            
            /* Allocate workspace length  */ 
            int lw;
            if (n > 1)
            {
              // Workspace size for n > 1; for example, with m = 5 and n = 3 it is 21 + 9 + 30 + 15
              // + 3 = 78 doubles.
              lw = 7*n + n*n + 2*m*n + 3*m + n*(n-1)/2;
            }
            else if (n == 1)
            {
              // For n = 1 the size is 9 + 5*m, so m = 5 gives 34. For n <= 0, lw is 0 and the
              // native code reports the n >= 1 constraint through message 99999.
              lw = 9 + 5*m;
            }
            else
              lw = 0;
            
            /* Allocate memory for arrays */ 
            double[] w;
            // w is scratch space passed by reference to the native code along with lw; its
            // contents are not returned to the caller.
            w = new double[lw];
            
            /* Calling Native function */ 
            ifail = 1;
            
            // IntPtr.Size of 4 means a 32-bit process. The two entry points take the same
            // arguments but in a different order: errbuf_len comes before ifail for 32-bit and
            // after it for 64-bit.
            if (IntPtr.Size == 4)
                E04FYFT32(ref m,ref n,lsfun1,lsfn1h,x,out fsumsq,w,ref lw,iuser,ruser,errbuf,errbuf_len,ref ifail);
            else
            E04FYFT64(ref m,ref n,lsfun1,lsfn1h,x,out fsumsq,w,ref lw,iuser,ruser,errbuf,ref ifail,errbuf_len);
            
        // Only a nonzero ifail triggers message decoding; warnings such as "probable local
        // minimum" also arrive here with x and fsumsq already set.
        if(ifail!=0)
            { 
              string s="";                        
              string  ss="e04fy";
              System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
              // The whole buffer is decoded, including any trailing zero bytes, which the regex
              // below skips because they are not in its character class.
              String str = enc.GetString(errbuf);
              
              // Splits the text into tokens made of letters, digits, '.', '+' and '-' (the range
              // '-' to '-' is just the hyphen). Token 1 is treated as the message number, and
              // tokens 3 and 4 as the parameter values quoted in the message.
              System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+" );
              // The token count selects among messages with the same number, so a message that
              // reports two values needs exactly 5 tokens.
              int num_matches = matches.Count;
              
              // The licence case is checked first and does not depend on what the buffer holds.
              if (ifail == -399)
                s = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
              else
              if (num_matches>2)
              {
                // The second token is taken as the message number and compared as a string below.
                String msg_num = matches[1].Value;
                // The parsed value is discarded. The only effect of this line is to throw
                // FormatException when the token is not an integer, and the general catch below
                // turns that into ifail = -9000.
                int.Parse(msg_num);
          
                // Each branch must match the message number, the token count and the ifail value
                // together. If no branch matches, s stays empty and the warning prints only the
                // routine name and ifail.
                if (msg_num == "99996" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 9 + 5* m; that is, {1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99997" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 7* n + NagMaths.Power(n,2) + 2* m* n + 3* m + n*( n - 1) / 2;\nthat is, {1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99998" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99999" && num_matches==4 && ifail == 1)
                  s = String.Format("On entry, n = {0}.\n Constraint: n >= 1.",matches[3].Value);
                else if (msg_num == "99995" && num_matches==3 && ifail == 2)
                  s = String.Format("There have been 400* n calls to lsfun1.");
                else if (msg_num == "99994" && num_matches==3 && ifail == 3)
                  s = String.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
                else if (msg_num == "99993" && num_matches==3 && ifail == 4)
                  s = String.Format("Failure in computing SVD of estimated Jacobian matrix.");
                else if (msg_num == "99992" && num_matches==3 && ifail == 5)
                  s = String.Format("It is probable that a local minimum has been found,\nbut it cannot be guaranteed.");
                else if (msg_num == "99991" && num_matches==3 && ifail == 6)
                  s = String.Format("It is possible that a local minimum has been found,\nbut it cannot be guaranteed.");
                else if (msg_num == "99990" && num_matches==3 && ifail == 7)
                  s = String.Format("It is unlikely that a local minimum has been found.");
                else if (msg_num == "99989" && num_matches==3 && ifail == 8)
                  s = String.Format("It is very unlikely that a local minimum has been found.");
      else if( num_matches == 3 && ifail == -999)
        s = String.Format("Dynamic memory allocation failed.");
              }
              // The message is printed, not thrown; x and fsumsq keep whatever the native routine
              // left in them.
              PrintManager.Warning("\n  Message \n" + s + "\n    Call to    " + ss + " returned with ifail = " + ifail + "\n");
            }        
          }
          // Catch exceptions for E04FY Error
          catch (SelteRia _nagex)
          {
            // A SelteRia error number replaces the native ifail in the same way as in e04gd.
            ifail = _nagex.ErrorNumber;
            string fun_name = "e04fy";
            PrintManager.Warning("\n  Message : "+ _nagex.Message + "\n   Call to   " + fun_name + " returned with ifail " + ifail + "\n");
          }
          // Prevent unmanaged exception from TalteRia to exit the callee.
          catch (Exception _ex) {
                // Any other exception, including FormatException from the parse above, is reported
                // as ifail = -9000.
                ifail = -9000;
            string fun_name = "e04fy";
            PrintManager.Warning("\n  Message : "+ _ex.Message + "\n    Call to   " + fun_name + " returned with ifail -9000, execution failed. ");
          }
        }
              
        /// <summary>
        /// Residual callback adapter: it copies n coordinates and m residual slots from native
        /// memory, lets lsfun1 fill fvec, and writes fvec back. xc is not written back, so changes
        /// lsfun1 makes to the point are ignored.
        /// </summary>
        private static void lsfn1h_e04fy_helper_delegate_method(E04FY_LSFUN1 lsfun1, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)  
        {
          double[] xc = new double[n];  
          double[] fvec = new double[m];
          
          System.Runtime.InteropServices.Marshal.Copy(xc_ptr,xc,0,n);
          // Copying fvec in first gives lsfun1 the current native contents, so slots it leaves
          // untouched keep their old values.
          System.Runtime.InteropServices.Marshal.Copy(fvec_ptr,fvec,0,m);  
          
          lsfun1(m,n,xc,fvec); 
          // Writes all m residuals back to the native buffer, which is how the minimizer sees the
          // function values.
          System.Runtime.InteropServices.Marshal.Copy(fvec,0,fvec_ptr,m);
        }

        /// <summary>
        /// Full-control variant: the caller supplies the residual and Jacobian function, a monitor,
        /// and the tuning values iprint, maxcal, eta, xtol and stepmx. Results come back in x,
        /// fvec, fjac (m by n), s and v (n by n), and niter and nf report progress.
        /// </summary>
        public static void e04gd(int m, int n, E04GD_LSQFUN lsqfun, E04GD_LSQMON lsqmon, int iprint, int maxcal, double eta, double xtol, double stepmx, double[] x, out double fsumsq, double[] fvec, double[,] fjac, double[] s, double[,] v, out int niter, out int nf, out int ifail)
        {  
          /* Initialize return values */ 
          fsumsq = (double)(0.0e0);
          // Counters are zeroed before the try so they are defined even if the native call never
          // runs.
          niter = 0;
          nf = 0;
          ifail = 0;
          
          try 
          {
            /* Allocate local workspaces */ 
            byte[] errbuf;
            int errbuf_len;
            // Error text buffer, decoded below in the same way as for e04fy.
            errbuf = new byte[200];
            errbuf_len = 200;
            
            int[] iuser;
            iuser = new int[1];
            double[] ruser;
            ruser = new double[1];
            
            // sorder is passed as 1 to both entry points.
            int sorder = 1;
            // The leading dimension of the Jacobian equals m, and that of v equals n, so the
            // native side sees tightly packed m-by-n and n-by-n column-major arrays.
            int ldfjac = m;
            int ldv = n;
            
            // These checks run before the native call, so a negative n or m throws SelteRia, which
            // the catch below converts into ifail and a warning without calling the native code.
            if (n < 0)
              throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (ldfjac < 0)
              throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            if (n < 0)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (ldv < 0)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            
            // A C# [n,ldfjac] array has the same memory layout as a column-major m-by-n matrix, so
            // fjac_transpose[j,i] holds Jacobian element (i,j); v_transpose works the same way for
            // v.
            double[,] fjac_transpose = new double[n,ldfjac];
            double[,] v_transpose = new double[n,ldv];
            
            /* LSQFNH and LSQMNH */ 
            E04GD_LSQFNH lsqfnh;
            // Two callbacks are created: lsqfnh forwards to lsqfun for residuals and the Jacobian,
            // and lsqmnh forwards to lsqmon for monitoring.
            lsqfnh = new E04GD_LSQFNH(lsqfnh_e04gd_helper_delegate_method);
            E04GD_LSQMNH lsqmnh;
            lsqmnh = new E04GD_LSQMNH(lsqmnh_e04gd_helper_delegate_method);
            
            // A one-element integer workspace; liw = 1 meets the "liw >= 1" constraint decoded
            // under message 99900.
            int liw = 1;
            int[] iw;
            iw = new int[liw];
            
            /* Allocate workspace length  */ 
            int lw;
            if (n > 1)
            {
              // For n > 1, with m = 5 and n = 3 this gives 21 + 15 + 10 + 9 = 55 doubles. For n =
              // 1 the size is 9 + 3*m, and for n <= 0 it is 0.
              lw = 7*n + m*n + 2*m + n*n;
            }
            else if (n == 1)
            {
              lw = 9 + 3*m;
            }
            else
              lw = 0;
            
            /* Allocate memory for arrays */ 
            double[] w;
            w = new double[lw];
            
            /* Calling Native function */ 
            ifail = 1;
            
            // x, fvec and s are passed directly and filled in place; fjac and v are filled in
            // their transposed buffers and copied out afterwards.
            if (IntPtr.Size == 4)
                E04GDFT32(ref sorder,ref m,ref n,lsqfun,lsqfnh,lsqmon,lsqmnh,ref iprint,ref maxcal,ref eta,ref xtol,ref stepmx,x,out fsumsq,fvec,fjac_transpose,ref ldfjac,s,v_transpose,ref ldv,out niter,out nf,iw,ref liw,w,ref lw,iuser,ruser,errbuf,errbuf_len,ref ifail);
            else
            E04GDFT64(ref sorder,ref m,ref n,lsqfun,lsqfnh,lsqmon,lsqmnh,ref iprint,ref maxcal,ref eta,ref xtol,ref stepmx,x,out fsumsq,fvec,fjac_transpose,ref ldfjac,s,v_transpose,ref ldv,out niter,out nf,iw,ref liw,w,ref lw,iuser,ruser,errbuf,ref ifail,errbuf_len);
            
            // e04gd uses its own message numbers, so 99989 and 99990 mean different things here
            // than in e04fy.
            if(ifail!=0)
            { 
              string msg="";                        
              string  ss="e04gd";
              System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
              String str = enc.GetString(errbuf);
              
              System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+" );
              int num_matches = matches.Count;
              
              if (ifail == -399)
                msg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
              else
              if (num_matches>2)
              {
                // Token 1 is the message number; the int.Parse below throws when the token is not
                // numeric, which the general catch turns into ifail = -9000.
                String msg_num = matches[1].Value;
                int.Parse(msg_num);
          
                // Branches again require the number, the token count and ifail to match together;
                // an unmatched combination leaves msg empty.
                if (msg_num == "99900" && num_matches==4 && ifail == 1)
                  msg = String.Format("On entry, liw = {0}.\n Constraint: liw >= 1.",matches[3].Value);
                else if (msg_num == "99989" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 9 + 3* m; that is, {1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99990" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 7* n + m* n + 2* m + NagMaths.Power(n,2); that is,\n{1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99992" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, first dimension of array v = {0} and\n n = {1}.\n Constraint: first dimension of array v >= n.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99993" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99994" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, stepmx = {0} and\n xtol = {1}.\n Constraint: stepmx >= xtol.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99995" && num_matches==4 && ifail == 1)
                  msg = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.",matches[3].Value);
                else if (msg_num == "99996" && num_matches==4 && ifail == 1)
                  msg = String.Format("On entry, eta = {0}.\n Constraint: 0.0 <= eta < 1.0.",matches[3].Value);
                else if (msg_num == "99997" && num_matches==4 && ifail == 1)
                  msg = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.",matches[3].Value);
                else if (msg_num == "99998" && num_matches==5 && ifail == 1)
                  msg = String.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99999" && num_matches==4 && ifail == 1)
                  msg = String.Format("On entry, n = {0}.\n Constraint: n >= 1.",matches[3].Value);
                else if (msg_num == "99988" && num_matches==4 && ifail == 2)
                  msg = String.Format("There have been maxcal = {0} evaluations\nof the residuals.",matches[3].Value);
                else if (msg_num == "99986" && num_matches==3 && ifail == 3)
                  msg = String.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
                else if (msg_num == "99985" && num_matches==3 && ifail == 4)
                  msg = String.Format("Failure in computing SVD of Jacobian matrix.");
                else if( num_matches == 3 && ifail == -999)
                  msg = String.Format("Dynamic memory allocation failed.");
              }
              // Copying the results back still happens after this warning, so fjac and v are
              // filled even when ifail is nonzero.
              PrintManager.Warning("\n  Message \n" + msg + "\n    Call to    " + ss + " returned with ifail = " + ifail + "\n");
            }
            
            /* Copy the transposed results back */ 
            if (fjac.Length != 0 || n != 1)
            {
              // fjac must have at least m rows and n columns; a larger array is allowed and only
              // its leading m-by-n block is written.
              if (fjac.GetLength(0) < ldfjac)
                throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
              if (fjac.GetLength(1) < n)
                throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
              if (ldfjac < 0)
                throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
              if (n < 0)
                throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            }
            // The copy is skipped when either dimension of fjac is 0, which only gets past the
            // checks above when n is 1.
            if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
            {
              // Undoes the transposed layout: row i, column j of fjac comes from
              // fjac_transpose[j,i].
              for (int i = 0; i < ldfjac; i++) 
                for (int j = 0; j < n; j++) 
                  fjac[i,j] = fjac_transpose[j,i];
            }
            
            // Same validation as for fjac, with v needing at least n rows and n columns.
            if (v.Length != 0 || n != 1)
            {
              if (v.GetLength(0) < ldv)
                throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
              if (v.GetLength(1) < n)
                throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
              if (ldv < 0)
                throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
              if (n < 0)
                throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            }
            // v is filled from v_transpose in the same way as fjac, covering the leading n-by-n
            // block.
            if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
            {
              for (int i = 0; i < ldv; i++) 
                for (int j = 0; j < n; j++) 
                  v[i,j] = v_transpose[j,i];
            }
          }
          // Catch exceptions for E04GD Error
          catch (SelteRia _nagex)
          {
            // SelteRia carries its own error number, which replaces the native ifail.
            ifail = _nagex.ErrorNumber;
            // The routine name is reported in the same way as in the native-message path above.
            string fun_name = "e04gd";
            PrintManager.Warning("\n  Message : "+ _nagex.Message + "\n   Call to   " + fun_name + " returned with ifail " + ifail + "\n");
          }
          // Prevent unmanaged exception from TalteRia to exit the callee.
          catch (Exception _ex) {
                // Any non-SelteRia exception, such as one raised inside a user callback or by the
                // parse, ends up here as ifail = -9000.
                ifail = -9000;
            string fun_name = "e04gd";
            PrintManager.Warning("\n  Message : "+ _ex.Message + "\n    Call to   " + fun_name + " returned with ifail -9000, execution failed. ");
          }
        }

        /// <summary>
        /// Adapter for lsqfun: it copies the point, the residuals and the column-major Jacobian
        /// into managed arrays, calls lsqfun, and copies fvec and the Jacobian back. iflag is
        /// forwarded by reference, so a value lsqfun assigns reaches the native caller.
        /// </summary>
        private static void lsqfnh_e04gd_helper_delegate_method(E04GD_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)  
        {
          double[] xc = new double[n];  
          double[] fvec = new double[m]; 
          double[,] fjac = new double[ldfjac,n]; 
          double[] temp_fjac = new double[ldfjac*n]; 
          
          System.Runtime.InteropServices.Marshal.Copy(xc_ptr,xc,0,n);
          System.Runtime.InteropServices.Marshal.Copy(fvec_ptr,fvec,0,m);  
          // ldfjac comes from the native side, so the buffer holds ldfjac*n doubles; with ldfjac =
          // m as set in e04gd, this is m*n.
          System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr,temp_fjac,0,ldfjac*n);
          
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              fjac[i,j] = temp_fjac[j*ldfjac + i]; 
          
          // lsqfun fills fvec, fjac or both; the arrays start out holding the native contents, so
          // entries it leaves alone keep those values.
          lsqfun(ref iflag, m, n, xc, fvec, fjac); 
          
          
          // Packs fjac back into column-major order using the same j*ldfjac + i index used for
          // unpacking.
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              temp_fjac[j*ldfjac + i] = fjac[i,j]; 
          
          System.Runtime.InteropServices.Marshal.Copy(fvec,0,fvec_ptr,m);
          // The whole ldfjac*n block is written back, overwriting the native Jacobian buffer.
          System.Runtime.InteropServices.Marshal.Copy(temp_fjac,0,fjac_transpose_ptr,ldfjac*n);
        }

        /// <summary>
        /// Monitor adapter for e04gd: lsqmon sees copies of xc, fvec, the row-major Jacobian and s,
        /// and nothing is written back to native memory.
        /// </summary>
        private static void lsqmnh_e04gd_helper_delegate_method(E04GD_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr s_ptr, ref int igrade, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr)  
        {
          double[] xc = new double[n];  
          double[] fvec = new double[m]; 
          // Managed Jacobian with ldfjac rows, filled from the column-major staging buffer below.
          double[,] fjac = new double[ldfjac,n]; 
          double[] s = new double[n]; 
          
          double[] temp_fjac = new double[ldfjac*n]; 
          
          System.Runtime.InteropServices.Marshal.Copy(xc_ptr,xc,0,n);
          System.Runtime.InteropServices.Marshal.Copy(fvec_ptr,fvec,0,m);  
          System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr,temp_fjac,0,ldfjac*n);
          
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              fjac[i,j] = temp_fjac[j*ldfjac + i]; 
          
          // s is copied after the Jacobian; the order does not matter because the buffers are
          // independent.
          System.Runtime.InteropServices.Marshal.Copy(s_ptr,s,0,n);
          
          // igrade, niter and nf are passed by value, so lsqmon cannot change them on the native
          // side.
          lsqmon(m,n,xc,fvec,fjac,s,igrade,niter,nf); 
        }

    /// <summary>
    ///E04GY attempts to find an unconstrained minimum of a sum of squares of   m   nonlinear functions in   n  
    ///       variables     m   n  .
    ///    
    /// </summary>
    ///
    /// <param name="m">
    /// The number of residuals,   m  .
    ///    
    /// </param>
    /// <param name="n">
    /// The number of variables,   n  .
    ///    
    /// </param>
    /// <param name="lsfun2">
    /// must calculate the vector of values   f  (x)  and the Jacobian matrix of first derivatives of   f  i  (x)
    ///    at a given point  x  .
    ///    
    /// </param>
    /// <param name="x">
    ///  must contain an initial estimate of the minimum.    On exit: the lowest point found .
    ///    
    /// </param>
    /// <param name="fsumsq">
    /// Contains the value of the   residual sum of squares  at the final point given in   x  .
    ///    
    /// </param>
    /// <param name="ifail">
    /// 
    ///     ifail = 0    unless the routine detects an error or a warning has been flagged.
    ///    
    /// </param>

        public static void e04gy(int m, int n, E04GY_LSFUN2 lsfun2, double[] x, out double fsumsq, out int ifail)
        {  
          // fsumsq and ifail are initialised before the try so that both out parameters are
          // assigned on every path.
          fsumsq = (double)(0.0e0);
          ifail = 0;
          
          try 
          {
            byte[] errbuf;
            int errbuf_len;
            // 200-byte buffer for the native error text, decoded below in the same way as for
            // e04fy.
            errbuf = new byte[200];
            errbuf_len = 200;
            
            int[] iuser;
            // The one-element user arrays are not exposed to lsfun2.
            iuser = new int[1];
            double[] ruser;
            ruser = new double[1];
            
            // sorder is passed as 1, as in e04gd.
            int sorder = 1;
            
            E04GY_LSFN2H lsfn2h;
            // The native routine calls lsfn2h, which forwards to lsfun2 for residuals and the
            // Jacobian.
            lsfn2h = new E04GY_LSFN2H(lsfn2h_e04gy_helper_delegate_method);
            
            int lw;
            if (n > 1)
            {
              // For n > 1, with m = 5 and n = 3 this gives 24 + 18 + 30 + 15 = 87 doubles. For n =
              // 1 the size is 11 + 5*m, so m = 5 gives 36. For n <= 0 it is 0.
              lw = 8*n + 2*n*n + 2*m*n + 3*m;
            }
            else if (n == 1)
            {
              lw = 11 + 5*m;
            }
            else
              lw = 0;
            
            double[] w;
            // Workspace is scratch only and is not copied to any output.
            w = new double[lw];
            
            ifail = 1;
            
            // Argument order differs between the entry points: errbuf_len comes before ifail for
            // 32-bit and after it for 64-bit.
            if (IntPtr.Size == 4)
                E04GYFT32(ref sorder,ref m,ref n,lsfun2,lsfn2h,x,out fsumsq,w,ref lw,iuser,ruser,errbuf,errbuf_len,ref ifail);
            else        
            E04GYFT64(ref sorder,ref m,ref n,lsfun2,lsfn2h,x,out fsumsq,w,ref lw,iuser,ruser,errbuf,ref ifail,errbuf_len);
            
        // A nonzero ifail here can be a warning, such as a probable minimum, or an error; x and
        // fsumsq are left as the native code set them in either case.
        if(ifail!=0)
            { 
              string s="";                        
              string  ss="e04gy";
              System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
              // ASCII decoding of the full buffer; zero bytes fall outside the regex character
              // class and split or end tokens.
              String str = enc.GetString(errbuf);
              
              System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+" );
              // The token count distinguishes messages that carry zero, one or two values: 3, 4
              // and 5 tokens respectively.
              int num_matches = matches.Count;
              
              if (ifail == -399)
                s = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
              else
              if (num_matches>2)
              {
                // Token 1 is the message number, compared below as a string against values
                // specific to e04gy.
                String msg_num = matches[1].Value;
                int.Parse(msg_num);
          
                // The message text quotes the n = 1 workspace rule, 11 + 5*m, which matches the
                // size computed above.
                if (msg_num == "99996" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, n = 1 and lw = {0}.\n Constraint: if n = 1 then lw >= 11 + 5* m; that is, {1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99997" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, n > 1 and lw = {0}.\n Constraint: if n > 1 then lw >= 8* n + 2*NagMaths.Power(n,2) + 2* m* n + 3* m;\nthat is, {1}.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99998" && num_matches==5 && ifail == 1)
                  s = String.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.",matches[3].Value,matches[4].Value);
                else if (msg_num == "99999" && num_matches==4 && ifail == 1)
                  s = String.Format("On entry, n = {0}.\n Constraint: n >= 1.",matches[3].Value);
                else if (msg_num == "99995" && num_matches==3 && ifail == 2)
                  s = String.Format("There have been 50* n calls to lsfun2.");
                else if (msg_num == "99994" && num_matches==3 && ifail == 3)
                  s = String.Format("The conditions for a minimum have not all been satisfied,\nbut a lower point could not be found.");
                else if (msg_num == "99993" && num_matches==3 && ifail == 4)
                  s = String.Format("Failure in computing SVD of Jacobian matrix.");
                else if (msg_num == "99992" && num_matches==3 && ifail == 5)
                  s = String.Format("It is probable that a local minimum has been found,\nbut it cannot be guaranteed.");
                else if (msg_num == "99991" && num_matches==3 && ifail == 6)
                  s = String.Format("It is possible that a local minimum has been found,\nbut it cannot be guaranteed.");
                else if (msg_num == "99990" && num_matches==3 && ifail == 7)
                  s = String.Format("It is unlikely that a local minimum has been found.");
                else if (msg_num == "99989" && num_matches==3 && ifail == 8)
                  s = String.Format("It is very unlikely that a local minimum has been found.");
                else if (msg_num == "99988" && num_matches==3 && ifail == 9)
                  s = String.Format("It is very likely that you have made an error in\nforming the derivatives in lsfun2.");
      else if( num_matches == 3 && ifail == -999)
        s = String.Format("Dynamic memory allocation failed.");
              }
          
              // Printed as a warning with whatever text matched, or an empty message if no branch
              // did.
              PrintManager.Warning("\n  Message \n" + s + "\n    Call to    " + ss + " returned with ifail = " + ifail + "\n");
            }        
          }
          // Catch exceptions for E04GY Error
          catch (SelteRia _nagex)
          {
            // The SelteRia error number becomes the caller's ifail.
            ifail = _nagex.ErrorNumber;
            string fun_name = "e04gy";
            PrintManager.Warning("\n  Message : "+ _nagex.Message + "\n   Call to   " + fun_name + " returned with ifail " + ifail + "\n");
          }
          // Prevent unmanaged exception from TalteRia to exit the callee.
          catch (Exception _ex) {
                // Any other exception is reported as ifail = -9000 after the warning.
                ifail = -9000;
            string fun_name = "e04gy";
            PrintManager.Warning("\n  Message : "+ _ex.Message + "\n    Call to   " + fun_name + " returned with ifail -9000, execution failed. ");
          }
        }

        /// <summary>
        /// Callback adapter for lsfun2: it copies the point, the residuals and the column-major
        /// Jacobian into managed arrays, calls lsfun2, and writes fvec and the repacked Jacobian
        /// back. Unlike lsqfnh, it has no iflag.
        /// </summary>
        private static void lsfn2h_e04gy_helper_delegate_method(E04GY_LSFUN2 lsfun2, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iuser_ptr, IntPtr ruser_ptr)  
        {
          double[] xc = new double[n];  
          double[] fvec = new double[m]; 
          // Sized by the ldfjac that the native code supplies, so every buffer below holds
          // ldfjac*n doubles.
          double[,] fjac = new double[ldfjac,n]; 
          double[] temp_fjac = new double[ldfjac*n]; 
          
          System.Runtime.InteropServices.Marshal.Copy(xc_ptr,xc,0,n);
          System.Runtime.InteropServices.Marshal.Copy(fvec_ptr,fvec,0,m);  
          System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr,temp_fjac,0,ldfjac*n);
          
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              fjac[i,j] = temp_fjac[j*ldfjac + i]; 
          
          // lsfun2 writes into fvec and fjac in place; xc is not copied back.
          lsfun2(m,n,xc,fvec,fjac); 
          
          // Repacks into column-major order so that element (i,j) returns to index j*ldfjac + i.
          for (int i = 0; i < ldfjac; i++) 
            for (int j = 0; j < n; j++) 
              temp_fjac[j*ldfjac + i] = fjac[i,j]; 
          
          // Both outputs are copied back after the call; without these copies the native minimizer
          // would see only the values it passed in.
          System.Runtime.InteropServices.Marshal.Copy(fvec,0,fvec_ptr,m);
          System.Runtime.InteropServices.Marshal.Copy(temp_fjac,0,fjac_transpose_ptr,ldfjac*n);
        }
    }

}
