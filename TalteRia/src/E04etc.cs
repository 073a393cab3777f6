using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia
{
  public static partial class E04
  {
    /// <summary><para>
    /// e04us solves an optimization problem whose objective is built from a set of subfunctions, subject to bounds on the variables, general linear constraints and nonlinear constraints.
    /// </para><para>
    /// The objective subfunctions and their Jacobian are evaluated through the subroutine <paramref name="objfun"/>, and the nonlinear constraints and their Jacobian through <paramref name="confun"/>.
    /// The problem is solved by a sequential quadratic programming method.
    /// </para></summary>
    /// <param name="m">
    /// On entry: the number of subfunctions in the objective function, that is the number of elements of 
    /// <paramref name="f"/>
    ///  and the number of rows of 
    /// <paramref name="fjac"/>
    ///  .
    /// </param>
    /// <param name="n">
    /// On entry: n, the number of independent variables, x j , in the objective function and the constraints. 
    /// </param>
    /// <param name="nclin">
    /// On entry: the number of general linear constraints. 
    /// </param>
    /// <param name="ncnln">
    /// On entry: the number of nonlinear constraints. 
    /// </param>
    /// <param name="a">
    /// On entry: the linear constraint matrix. 
    /// </param>
    /// <param name="bl">
    /// On entry: the lower bounds for all the constraints, where the first of 
    /// <paramref name="n"/>
    ///  components contain the bounds on the variables, the next 
    /// <paramref name="nclin"/>
    ///  the linear constraints and the last 
    /// <paramref name="ncnln"/>
    ///  those of the nonlinear constraints (if any). 
    /// </param>
    /// <param name="bu">
    /// On entry: the upper bounds for all the constraints, where the first of 
    /// <paramref name="n"/>
    ///  components contain the bounds on the variables, the next 
    /// <paramref name="nclin"/>
    ///  the linear constraints and the last 
    /// <paramref name="ncnln"/>
    ///  those of the nonlinear constraints (if any). 
    /// </param>
    /// <param name="y">
    /// On entry: the data vector y of the objective function. 
    /// </param>
    /// <param name="confun">
    /// must be supplied to e04us to calculate the vector of nonlinear constraint functions and their Jacobian. 
    /// </param>
    /// <param name="objfun">
    /// must be supplied to e04us to calculate the objective subfunctions and their Jacobian for a given value of x. 
    /// </param>
    /// <param name="iter">
    /// On exit: the number of major iterations performed. 
    /// </param>
    /// <param name="istate">
    /// On entry and exit: the status of the bounds and constraints in the working set. 
    /// </param>
    /// <param name="c">
    /// On exit: the values of the linear and nonlinear constraint functions. The first 
    /// <paramref name="nclin"/>
    ///  elements of 
    /// <paramref name="c"/>
    ///  contain the values of the linear constraints and the final 
    /// <paramref name="ncnln"/>
    ///  elements contain the values of the nonlinear constraints.
    /// </param>
    /// <param name="cjac">
    /// On entry and exit: the Jacobian matrix of the nonlinear constraint functions, with 
    /// <paramref name="ncnln"/>
    ///  rows and 
    /// <paramref name="n"/>
    ///  columns.
    /// </param>
    /// <param name="f">
    /// On exit: the values of the objective subfunctions at the final iterate. 
    /// </param>
    /// <param name="fjac">
    /// On entry and exit: the Jacobian matrix of the objective subfunctions, with 
    /// <paramref name="m"/>
    ///  rows and 
    /// <paramref name="n"/>
    ///  columns.
    /// </param>
    /// <param name="clamda">
    /// On entry and exit: the Lagrange multipliers for the bounds on the variables and the linear and nonlinear constraints. 
    /// </param>
    /// <param name="objf">
    /// : the value of the objective function at the final iterate. 
    /// </param>
    /// <param name="r">
    /// : the upper triangular Cholesky factor R of the quasi-Newton approximation to the Hessian. 
    /// </param>
    /// <param name="x">
    /// On entry: an initial estimate of the solution. On exit: the final estimate of the solution. 
    /// </param>
    /// <param name="options">
    /// A structure providing optional arguments. 
    /// </param>
    /// <param name="ifail">
    /// : 0 unless the function detects an error.
    /// </param>
    public static void e04us(
      int m,
      int n,
      int nclin,
      int ncnln,
      double[,] a,
      double[] bl,
      double[] bu,
      double[] y,
      E04US_CONFUN confun,
      E04US_OBJFUN objfun,
      out int iter,
      int[] istate,
      double[] c,
      double[,] cjac,
      double[] f,
      double[,] fjac,
      double[] clamda,
      out double objf,
      double[,] r,
      double[] x,
      e04usOptions options,
      out int ifail)
    {
      // The out values are set first so they are defined even when an exception leaves the method
      // early.
      iter = 0;
      objf = 0;
      ifail = 0;
      try
      {
      
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;
			
      int[] e = new int[1];
      double[] g = new double[1];
			
      int sorder = 1;
			
      string routine_name = "E04USF";
			
      byte[] buf_0 = new byte[6];
      byte[] routine_name_buf = MelraFen.GetByteArrayFromString(routine_name,6,buf_0);
			
      // Leading dimensions are at least 1 even when there are no constraints, since the native
      // routine rejects a leading dimension below 1.
      int lda = Math.Max(1,nclin);
            
      int ldcj = Math.Max(1,ncnln);            
			
      // fjac and r take m and n directly, so m or n below 1 is passed to the solver, which reports
      // it as an input error.
      int ldfj = m;
      
      int ldr = n;

      int routine_name_len = 6;

      // convert 2d matrices from c# row major order to fortran 
      // column major order
      int x_max, x_min;

      // convert 2d matrix of size lda x (n) to (n) x lda 

      int a__1 = 0;
      // With no linear constraints the second extent drops to 1, so an empty array a can be passed
      // without failing the dimension checks.
      if((nclin)>0) {
          a__1 = (n);
        }
      else {
          a__1 = 1;
        }
      // Checks are skipped only when the required second extent is 1 and the array is empty, which
      // lets callers pass an empty array for an unused matrix.
      if(a__1!=1 || a.Length!=0) {
        if(a.GetLength(0)<lda) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(a.GetLength(1)<a__1) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(lda<0) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(a__1<0) {
          throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }
      // The copy is allocated transposed (columns first), so its row-major storage matches the
      // column-major layout the native routine expects.
      double[,] aFortran = new double[a__1,lda];
      // An empty a leaves aFortran zero-filled rather than indexing past its bounds.
      if((a.GetLength(0))>0 && (a.GetLength(1))>0) {
      for(x_max=0;x_max<(lda);x_max++){
      for(x_min=0;x_min<a__1;x_min++){
      aFortran[x_min,x_max] = a[x_max,x_min];
              
      }
      }
      }
            
      // convert 2d matrix of size ldcj x (n) to (n) x ldcj 

      int cjac__2 = 0;
      if((ncnln)>0) {
          cjac__2 = (n);
        }
      else {
          cjac__2 = 1;
        }
      if(cjac__2!=1 || cjac.Length!=0) {
        if(cjac.GetLength(0)<ldcj) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(cjac.GetLength(1)<cjac__2) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldcj<0) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(cjac__2<0) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }
      double[,] cjacFortran = new double[cjac__2,ldcj];
      if((cjac.GetLength(0))>0 && (cjac.GetLength(1))>0) {
      for(x_max=0;x_max<(ldcj);x_max++){
      for(x_min=0;x_min<cjac__2;x_min++){
      cjacFortran[x_min,x_max] = cjac[x_max,x_min];
              
      }
      }
      }
            
      // convert 2d matrix of size ldfj x (n) to (n) x ldfj 

      int fjac__2 = (n);
      if(fjac__2!=1 || fjac.Length!=0) {
        if(fjac.GetLength(0)<ldfj) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(fjac.GetLength(1)<fjac__2) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldfj<0) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(fjac__2<0) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }
      double[,] fjacFortran = new double[fjac__2,ldfj];
      if((fjac.GetLength(0))>0 && (fjac.GetLength(1))>0) {
      for(x_max=0;x_max<(ldfj);x_max++){
      for(x_min=0;x_min<fjac__2;x_min++){
      fjacFortran[x_min,x_max] = fjac[x_max,x_min];
              
      }
      }
      }
            
      // convert 2d matrix of size (ldr) x (n) to (n) x ldr 
      int r__2 = (n);
      if(r__2!=1 || r.Length!=0) {
        if(r.GetLength(0)<ldr) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(r.GetLength(1)<r__2) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldr<0) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(r__2<0) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }
      double[,] rFortran = new double[r__2,ldr];
      if((r.GetLength(0))>0 && (r.GetLength(1))>0) {
      for(x_max=0;x_max<(ldr);x_max++){
      for(x_min=0;x_min<r__2;x_min++){
      rFortran[x_min,x_max] = r[x_max,x_min];
              
      }
      }
      }
            
      E04US_CONFNH confnhhelper = new E04US_CONFNH(confnh_e04us_helper_delegate_method);
      E04US_OBJFNH objfnhhelper = new E04US_OBJFNH(objfnh_e04us_helper_delegate_method);
   
      int liwork = 0;
      {
        // Integer workspace of 3n + nclin + 2*ncnln; e.g. n=4, nclin=2, ncnln=1 gives 16.
        liwork = 3*n +  nclin + 2*(ncnln);
      }
            			
      int[] iwork = new int[liwork];
	
      int lwork = 0;
      // The real workspace size depends on which constraint kinds are present; the solver reports
      // a shortfall as error 9 in the messages below.
      if(ncnln == 0 && nclin  == 0)
      {
        // Unconstrained apart from bounds: e.g. n=2, m=3 gives 20*2 + 3*5 = 55.
        lwork = 20*n +  m*(n + 3);
      }
      else if(ncnln == 0 && nclin  > 0)
      {
        lwork = 2*NagMaths.Power(n, 2) + 20*n + 11*nclin +  m*(n + 3);
      }
      else if(ncnln >  0 &&  nclin >= 0)
      {
        // With nonlinear constraints: e.g. n=2, nclin=1, ncnln=1, m=3 gives 8 + 2 + 4 + 40 + 11 +
        // 21 + 15 = 101.
        lwork = 2*NagMaths.Power(n, 2) + n*nclin + 2*n*ncnln + 20*n + 11*nclin + 21*ncnln +  m*(n + 3);
      }
            
      double[] work = new double[lwork];
			
      // ifail = 1 on entry asks the native routine to return on error instead of stopping, so the
      // code below can turn the error into a warning.
      ifail = 1;
      // A 4-byte pointer means a 32-bit process, which needs the 32-bit entry point; the two entry
      // points also order the hidden string-length arguments differently.
      if (IntPtr.Size == 4)
        E04USFT32(ref sorder, options.Message, TalteRia.PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref m, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldfj, ref ldr, aFortran, bl, bu, y, confun, confnhhelper, objfun, objfnhhelper, out iter, istate, c, cjacFortran, f, fjacFortran, clamda, out objf, rFortran, x, iwork, ref liwork, work, ref lwork, e, g, options.lwsav, options.iwsav, options.rwsav, routine_name_buf, routine_name_len, errbuf, errbuf_len, ref ifail);
      else
        E04USFT64(ref sorder, options.Message, TalteRia.PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref m, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldfj, ref ldr, aFortran, bl, bu, y, confun, confnhhelper, objfun, objfnhhelper, out iter, istate, c, cjacFortran, f, fjacFortran, clamda, out objf, rFortran, x, iwork, ref liwork, work, ref lwork, e, g, options.lwsav, options.iwsav, options.rwsav, routine_name_buf, errbuf, ref ifail, routine_name_len, errbuf_len);
                
    
      

      if (ifail != 0)
      {
        //Rewrite the error message so that it contains error code
        //Do conversion from Byte Array to String, MatchCollection Counts and Regex Class
        //are below
        string routine_name_1 = "e04us";

        string errormessage = "";
        ASCIIEncoding asciiEncoding = new ASCIIEncoding();
        string returnValue = asciiEncoding.GetString(errbuf);
        // Splits the native error text into tokens; the second token is taken as the message
        // sub-code and the token count tells which message layout applies.
        MatchCollection mc = Regex.Matches(returnValue, @"[a-zA-Z0-9---.\+]+");
        int count = mc.Count; 
        if(ifail == -399)
        {
          errormessage = String.Format ("Licence Key not found :\n The installation creates a 'Request or install license key' menu item " + 
            "\n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it." +
            "\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
        }
        else if(count > 2)
        {
          // Int32.Parse throws if the second token is not numeric; the general catch below then
          // reports ifail -9000.
          string s = mc[1].Value;
          int i = Int32.Parse(s);
          // Each message is chosen by sub-code, token count and ifail together, so a text whose
          // layout differs falls through with an empty message.
          if(s == "1" && count == 3 && ifail == 1)
          {
            errormessage = String.Format ("Optimal solution found, but requested accuracy not achieved.");
          }
          else if(s == "1" && count == 3 && ifail == 2)
          {
            errormessage = String.Format ("No feasible point for the linear constraints.");
          }
          else if(s == "1" && count == 3 && ifail == 3)
          {
            errormessage = String.Format ("No feasible point for the nonlinear constraints.");
          }
          else if(s == "1" && count == 3 && ifail == 4)
          {
            errormessage = String.Format ("Too many major iterations.");
          }
          else if(s == "1" && count == 3 && ifail == 6)
          {
            errormessage = String.Format ("Current point cannot be improved upon.");
          }
          else if(s == "1" && count == 3 && ifail == 7)
          {
            errormessage = String.Format ("Large errors found in the derivatives.");
          }
          else if(s == "1" && count == 4 && ifail == 9)
          {
            errormessage = String.Format ("On entry, m = {0}.\n Constraint: m >= 1.",mc[3].Value);
          }
          else if(s == "10" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "11" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2} and\n bu[({3})-1] = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "120" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the equal bounds on variable {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "121" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the equal bounds on linear constraint {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "122" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the equal bounds on nonlinear constraint {0}\nare infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "130" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the bounds on variable {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "131" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the bounds on linear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "132" && count == 8 && ifail == 9)
          {
            errormessage = String.Format ("On entry, the bounds on nonlinear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value,mc[7].Value);
          }
          else if(s == "14" && count == 5 && ifail == 9)
          {
            errormessage = String.Format ("On entry with a Warm Start,\n istate[({0})-1] = {1}.",mc[3].Value,mc[4].Value);
          }
          else if(s == "2" && count == 4 && ifail == 9)
          {
            errormessage = String.Format ("On entry, n = {0}.\n Constraint: n >= 1.",mc[3].Value);
          }
          else if(s == "3" && count == 4 && ifail == 9)
          {
            errormessage = String.Format ("On entry, nclin = {0}.\n Constraint: nclin >= 0.",mc[3].Value);
          }
          else if(s == "4" && count == 4 && ifail == 9)
          {
            errormessage = String.Format ("On entry, ncnln = {0}.\n Constraint: ncnln >= 0.",mc[3].Value);
          }
          else if(s == "5" && count == 5 && ifail == 9)
          {
            errormessage = String.Format ("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= Math.Max(1, nclin).",mc[3].Value,mc[4].Value);
          }
          else if(s == "6" && count == 5 && ifail == 9)
          {
            errormessage = String.Format ("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= Math.Max(1, ncnln).",mc[3].Value,mc[4].Value);
          }
          else if(s == "7" && count == 5 && ifail == 9)
          {
            errormessage = String.Format ("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.",mc[3].Value,mc[4].Value);
          }
          else if(s == "8" && count == 5 && ifail == 9)
          {
            errormessage = String.Format ("On entry, first dimension of array r = {0} and\n n = {1}.\n Constraint: first dimension of array r >= n.",mc[3].Value,mc[4].Value);
          }
          else if(s == "9" && count == 7 && ifail == 9)
          {
            errormessage = String.Format ("Not enough workspace to solve problem.\nWorkspace provided is iwork[{0}] and\n work[{1}].\nTo solve problem we need iwork[{2}] and\n work[{3}].",mc[3].Value,mc[4].Value,mc[5].Value,mc[6].Value);
          }
        }
        // Solver errors are reported as a warning rather than thrown, and the output arrays are
        // still copied back below.
        options.Warning ("\n  Message \n"+errormessage+"\n    Call to    "+routine_name_1+" returned with ifail = "+ifail+"\n");
      }
            
      // convert 2d matrix of size (n) x ldcj back to ldcj x (n) 
      if(cjac.Length != 0 || cjac__2 !=  1)
      {
        if(cjac.GetLength(0)<ldcj) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(cjac.GetLength(1)<cjac__2) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldcj<0) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(cjac__2<0) {
          throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }

      // Only cjac, fjac and r are converted back; a is input only and its copy is discarded.
      if((cjac.GetLength(0))>0 && (cjac.GetLength(1))>0) {
      for(x_max=0;x_max<(ldcj);x_max++){
      for(x_min=0;x_min<cjac__2;x_min++){    
      cjac[x_max,x_min] = cjacFortran[x_min,x_max];
      }
      }
      }

      // convert 2d matrix of size (n) x ldfj back to ldfj x (n) 
      if(fjac.Length != 0 || fjac__2 !=  1)
      {
        if(fjac.GetLength(0)<ldfj) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(fjac.GetLength(1)<fjac__2) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldfj<0) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(fjac__2<0) {
          throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }

      if((fjac.GetLength(0))>0 && (fjac.GetLength(1))>0) {
      for(x_max=0;x_max<(ldfj);x_max++){
      for(x_min=0;x_min<fjac__2;x_min++){    
      fjac[x_max,x_min] = fjacFortran[x_min,x_max];
      }
      }
      }

      // convert 2d matrix of size  (n) x (ldr) to (ldr) x (n) 
      if(r.Length != 0 || r__2 !=  1)
      {
        if(r.GetLength(0)<ldr) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }
            

        if(r.GetLength(1)<r__2) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        }


        if(ldr<0) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        }

        if(r__2<0) {
          throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

      }

      if((r.GetLength(0))>0 && (r.GetLength(1))>0) {
      for(x_max=0;x_max<(ldr);x_max++){
      for(x_min=0;x_min<r__2;x_min++){    
      r[x_max,x_min] = rFortran[x_min,x_max];
      }
      }
      }

			
      }
     
      catch (SelteRia e0)
      {
        // Dimension errors detected here give ifail -4000 and skip the solver call and all
        // copy-back.
        ifail = e0.ErrorNumber;
        string routine_name = "e04us";

        options.Warning("\n  Message : " + e0.Message + "\n   Call to   " + routine_name + " returned with ifail " + ifail + "\n");
      }
     catch (System.Exception e1)
     {
        // Any other exception, including ones raised from the user callbacks or the parse above,
        // is reported with ifail -9000 instead of propagating.
        ifail = -9000;
        string routine_name = "e04us";

        options.Warning("\n  Message : " + e1.Message +
                        "\n    Call to   " + routine_name + " returned with ifail -9000, execution failed. ");
     }
	   
    }



  

    /// <summary>
    /// Bridges a native constraint callback to the managed confun: copies the native arrays into
    /// managed ones, converts the Jacobian to row-major, calls confun, then converts and writes the
    /// results back.
    /// </summary>
    private static void confnh_e04us_helper_delegate_method(E04US_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcj, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{
      int[] needc = new int[ncnln];
      double[] x = new double[n];
      double[] c = new double[ncnln];
		  
      double[,] cjac = new double[ldcj,n];
		  
      // The native side holds cjac column-major with leading dimension ldcj, so element (i,j) sits
      // at j*ldcj+i; e.g. ldcj=3, n=2 puts cjac[2,1] at index 5. The buffer is copied in first so
      // entries confun leaves untouched go back unchanged.
      double[] cjac_transpose = new double[ldcj*n];
      Marshal.Copy(needc_ptr, needc, 0, ncnln);
      Marshal.Copy(x_ptr, x, 0, n);
      Marshal.Copy(c_ptr, c, 0, ncnln);
      Marshal.Copy(cjac_transpose_ptr, cjac_transpose, 0, ldcj*n);
		
      for(int i=0; i<ldcj; i++)
      {
          for(int j=0; j<n; j++)
          {
              cjac[i,j] = cjac_transpose[j*ldcj+i];
          }
      }
		
		
  
      confun(ref mode, ncnln, n, needc, x, c, cjac, nstate);
		
    // Copy the callback's row-major cjac back into column-major order before writing it to native
    // memory; without this the solver would read a transposed Jacobian.
    for(int i=0; i<ldcj; i++)
      {
          for(int j=0; j<n; j++)
          {
            cjac_transpose[j*ldcj+i] = cjac[i,j];
          }
      }
		  
      // Only c and the Jacobian are written back; changes confun makes to x or needc never reach
      // the solver.
      Marshal.Copy(c, 0, c_ptr, ncnln);
      Marshal.Copy(cjac_transpose, 0, cjac_transpose_ptr, ldcj*n);
		  
		}

		/// <summary>
		/// Bridges a native objective callback to the managed objfun in the same way as the
		/// constraint bridge, for the subfunction values f and their Jacobian fjac.
		/// </summary>
		private static void objfnh_e04us_helper_delegate_method(E04US_OBJFUN objfun, ref int mode, ref int m, ref int n, ref int ldfj, ref int needfi, IntPtr x_ptr, IntPtr f_ptr, IntPtr fjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{
		  
      double[] x = new double[n];
      double[] f = new double[m];
		  
      double[,] fjac = new double[ldfj,n];
		  
      double[] fjac_transpose = new double[ldfj*n];
		  
      Marshal.Copy(x_ptr, x, 0, n);
      Marshal.Copy(f_ptr, f, 0, m);
      // Same column-major layout as the constraint Jacobian, with leading dimension ldfj; e.g.
      // ldfj=4, n=3 puts fjac[1,2] at index 2*4+1 = 9.
      Marshal.Copy(fjac_transpose_ptr, fjac_transpose, 0, ldfj*n);
		
      for(int i=0; i<ldfj; i++)
      {
          for(int j=0; j<n; j++)
          {
              fjac[i,j] = fjac_transpose[j*ldfj+i];
          }
      }
  
      objfun(ref mode, m, n, needfi, x, f, fjac, nstate);
		
      for(int i=0; i<ldfj; i++)
      {
          for(int j=0; j<n; j++)
          {
            fjac_transpose[j*ldfj+i] = fjac[i,j];
          }
      }
		  
      // f and fjac must be written back to the native buffers or the solver keeps the values it
      // passed in.
      Marshal.Copy(f, 0, f_ptr, m);
      Marshal.Copy(fjac_transpose, 0, fjac_transpose_ptr, ldfj*n);
		  
		}
  }
}
