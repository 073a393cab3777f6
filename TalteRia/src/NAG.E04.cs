/*
 * Connects managed callers to native optimization routines. One helper passes a native Hessian
 * callback on to a managed E04LY_HESS2 delegate, and two public methods, e04mf and e04nc, wrap
 * native solver entry points. Each wrapper first checks the array dimensions and copies each
 * two-dimensional input into a transposed buffer, so the constraint or row index runs fastest in
 * memory. It then sizes integer and real workspace from n, nclin and option words, and calls the
 * 32-bit or 64-bit entry point according to IntPtr.Size. A nonzero ifail is turned into text by
 * splitting the returned error buffer into tokens and choosing a message template, which goes to
 * options.Warning; thrown exceptions are reported through the same Warning call.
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
/// Copies n values from xc_ptr, lh values from heslc_ptr and n values from hesdc_ptr into new
/// managed arrays, calls hess2 with n and those arrays, and then writes only heslc and hesdc back
/// to native memory. Any change the delegate makes to xc is therefore dropped. The copy-in must
/// come before the call so the delegate sees the current native contents, and the copy-out must
/// come after it so the delegate's results reach the native caller.
/// </summary>
static void hess2h_e04ly_helper_delegate_method(E04LY_HESS2  hess2, ref Int32 n, IntPtr xc_ptr, IntPtr heslc_ptr, ref Int32 lh, IntPtr hesdc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr)
{
  // Each array length follows a count supplied by the native side, and the same counts bound every
  // Marshal.Copy below. For example, n = 3 and lh = 6 give buffers of 3, 6 and 3 doubles.
  double[] xc_tmp = new double[n];
  double[] heslc_tmp = new double[lh];
  double[] hesdc_tmp = new double[n];

  Marshal.Copy(xc_ptr, xc_tmp,0,n);
  Marshal.Copy(heslc_ptr, heslc_tmp, 0, lh);
  Marshal.Copy(hesdc_ptr, hesdc_tmp, 0, n);
  
  // The delegate works on the managed copies, not the native pointers, so whatever it stores in
  // heslc_tmp and hesdc_tmp is exactly what the two copies below send back.
  hess2(n, xc_tmp, heslc_tmp, hesdc_tmp);
  
  Marshal.Copy(heslc_tmp, 0, heslc_ptr, lh);
  Marshal.Copy(hesdc_tmp, 0, hesdc_ptr, n);
}

/// <summary>
///
/// e04mf minimizes an objective function subject to bounds on
/// the variables and (optionally) to general linear constraints.
/// </summary>
public static void e04mf(

  //Input Parameters:
  /// <para> Input: must be positive, the number of variables. </para>
  Int32 n,
  /// <para> Input: must be nonnegative, the number of general linear constraints (if any). </para>
  Int32 nclin,

  /// <summary>
  /// <para> a[i-1, j-1] contains the jth element of the ith constraint. </para>
  /// <para> If NCLIN = 0,  a is not referenced. </para>
  /// <para> Dimension constraints: </para>
  /// <para> if (nclin>=1),  a_dim1>=Math.Max(1, nclin); </para>
  /// <para> if (nclin>=1),  a_dim2>=n; </para>
  /// <para> if (nclin=0),   a_dim1>=1; </para>
  /// <para> if (nclin=0),   a_dim2>=1. </para>
  /// </summary>
  double[,] a,

  double[] bl,
  double[] bu,
  double[] cvec,
  int[] istate,

  //InputOutput Parameters
  double[] x,

  //Output Parameters
  out Int32 iter,
  out Double obj,
  double[] ax,
  double[] clamda,

  e04mfOptions options,
  out Int32 ifail
)
{
  //Initialize the output variables
  iter = 0;
  // The out values are assigned before the try block because C# requires every return path to
  // assign them, including the catch paths. A caller therefore sees iter = 0 and obj = 0 when an
  // exception stops the call before the native routine runs.
  obj = 0;
  ifail = 0;

  // Initialise output error string
  byte[] error = new byte[200];
  // L_error is kept equal to the size of the error buffer, so the native side is told how many
  // bytes it may write into that buffer.
  int L_error = 200;
  
  // Internal declarations

  Int32 msglvl = 1;

  // The dimension checks below throw SelteRia, and they sit inside this try block so that each
  // throw reaches the matching catch at the end, which sets ifail and reports a warning instead of
  // letting the exception escape.
  try
  {
    String srname = "E04MFF";
  
    byte[] L_srname = new byte[6];
    // The routine name is converted into a 6-byte array, and that array is passed to the native
    // call together with b_dim2, which is also 6.
    byte[] s_srname = MelraFen.GetByteArrayFromString(srname,6, L_srname);

    // Range constraint variables   
     Int32 lena = Math.Max(1, nclin);
     Int32 b_dim2 = 6;
    
     Int32 b_length = 0;
     // The second dimension required of a is n when there are constraints and 1 when nclin is 0. A
     // negative nclin leaves b_length at 0, so the transposed buffer below gets zero rows and no
     // element of a is copied.
     if (nclin > 0) {
       b_length = n;
     }
     else if (nclin == 0) {
     b_length = 1;
     }
    
    // Check the variable "b_length" for existence
    if( a.Length != 0 || b_length != 1 )
    {
      // These checks are skipped only when a is empty and nclin is 0. Otherwise a must be at least
      // lena by b_length. With nclin = 2 and n = 3, a 2×3 array passes, while a 1×3 array throws
      // InvalidDimension.
      if (a.GetLength(0) < lena)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
      if (a.GetLength(1) < b_length)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
    }
    
    if (lena < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );   
    if (b_length < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
      "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );


    // The buffer is stored transposed: element a[i, j] goes to lwa[j, i]. Because C# rectangular
    // arrays are row-major, the constraint index then runs fastest in memory, and lena is passed
    // as its leading dimension. With nclin = 2 and n = 3, lwa is 3×2 and a[1, 2] lands in lwa[2,
    // 1].
    double[,] lwa = new double[b_length, lena];
    // An empty a is allowed only on the nclin = 0 path. In that case lwa stays a single zero
    // element and this copy is skipped.
    if( a.GetLength(0) > 0 && a.GetLength(1) > 0 ) {
      for( Int32 c_i=0; c_i<lena; c_i++ ) {
        for( Int32 c_j=0; c_j<b_length; c_j++ ) {
          lwa[c_j, c_i] = a[c_i, c_j];
        }
      }
    }

    
    Int32 l = 0;
    l = 2 * n + 3;
    // Integer workspace holds 2n + 3 entries, so n = 3 gives 9. l is passed by reference as its
    // length.
    Int32[] iw = new Int32[l];
    
    Int32 lw = 0;

    //Set the workspace size
     if (options.iwsav[43] != 1){
       // When iwsav[43] is not 1, real workspace uses a 7n term. nclin = 0 gives 7n + 1, so n = 3
       // gives 22. nclin ≥ n uses 2 * Power(n, 2) + 7n + 5*nclin. Any other nclin, a negative one
       // included, uses 2 * Power(nclin + 1, 2) + 7n + 5*nclin.
       if (nclin == 0){
       lw = 7 * n + 1;}
       else if (nclin >=n){
       lw = 2 * NagMaths.Power(n, 2) + 7 * n + 5 * nclin;}
       else{
       lw = 2 * NagMaths.Power(nclin+1, 2) + 7 * n + 5 * nclin;}
     }else if (nclin == 0){
       // When iwsav[43] is 1, the same three forms apply with 6n in place of 7n, so n = 3 and
       // nclin = 0 give 6*3 + 1 = 19.
       lw = 6 * n + 1;}
       else if (nclin >=n){
       lw = 2 * NagMaths.Power(n, 2) + 6 * n + 5 * nclin;}
       else{
       lw = 2 * NagMaths.Power(nclin+1, 2) + 6 * n + 5 * nclin;}

    //Allocate the memory for the new workspace
    double[] w = new double[lw];

    //Invoke the dimension independent method
    ifail = 1;
    // ifail is set to 1 just before this and passed by reference as the input value; the native
    // routine writes the outcome back into it. A pointer size of 4 bytes means a 32-bit process,
    // and both the entry point and the print delegate object are chosen to match. The two entry
    // points take their trailing arguments in different orders: the 32-bit one takes b_dim2,
    // error, L_error, ifail, and the 64-bit one takes error, ifail, b_dim2, L_error. Each call
    // must keep its own order.
    if( IntPtr.Size == 4 ) {
    E04MFFT32(ref msglvl, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
    ref n, ref nclin, lwa, ref lena, bl, bu,
    cvec, istate, x, out iter, out obj, ax,
    clamda, iw, ref l, w, ref lw, options.lwsav, options.iwsav, options.rwsav,
    s_srname, b_dim2, error, L_error, ref ifail);
    }
    else {
    // The 64-bit call passes the same data as the 32-bit one; only its entry point, its print
    // delegate object and the order of its last four arguments differ.
    E04MFFT64(ref msglvl, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
    ref n, ref nclin, lwa, ref lena, bl, bu,
    cvec, istate, x, out iter, out obj, ax,
    clamda, iw, ref l, w, ref lw, options.lwsav, options.iwsav, options.rwsav,
    s_srname, error, ref ifail, b_dim2, L_error);
    }

    //Handle the error messages
    if(ifail != 0)
    {
      //Initialize the output string to ""
      String outputString = "";

      //Treat the output message
      String srnamestring = "e04mf";
      ASCIIEncoding textConverter = new ASCIIEncoding();
      // All 200 bytes of the buffer are decoded. Unused trailing zero bytes become NUL characters,
      // which the pattern below does not match, so they add no tokens.
      String outputMsg = textConverter.GetString(error);
      // The pattern matches runs of letters, digits, '-', '.' and '+'. Every other character
      // separates tokens, and the message templates below are filled from these tokens by
      // position.
      MatchCollection matchedStrings = Regex.Matches(outputMsg, @"[a-zA-Z0-9---.\+]+");
      Int32 count = matchedStrings.Count;

      //Handle errors that occured
      if (ifail == -399)
      {
        // ifail -399 is checked first, whatever the token count, and gets a fixed set of
        // licence-key instructions instead of text taken from the buffer.
        outputString = String.Format(
          "Licence Key not found :\n " +
          "The installation creates a 'Request or install license key' menu item \n " +
          "under Examplesoft|Examplesoft Numerics for .NET in the program files menu.\n " +
          "The Examplesoft Numerics for .NET requires you to get the licence before you start using it.\n " +
          "Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
        );
      }
      else if (count > 2)
      {
        // Token 1 selects the case. If it is not an integer, Int32.Parse throws FormatException,
        // the general catch below handles it, and ifail becomes -9000.
        String currerr_type = matchedStrings[1].Value;
        Int32 err_type = Int32.Parse(currerr_type);
        // Each branch requires a particular token 1, an exact token count and an ifail value, and
        // fills its placeholders from token 3 onward. For example, four tokens with token 1 equal
        // to "1" and ifail 2 produce "<token 3> solution is unbounded." If no branch matches,
        // outputString stays empty and the warning still reports ifail.
        if (currerr_type == "1" && count == 4 && ifail == 1)
        {
          outputString = String.Format(
            "Weak {0} solution.",
             matchedStrings[3].Value
          );
        }
        else if (currerr_type == "1" && count == 4 && ifail == 2)
        {
          outputString = String.Format(
            "{0} solution is unbounded.",
             matchedStrings[3].Value
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 3)
        {
          outputString = String.Format(
            "No feasible point for the linear constraints."
          );
        }
        else if (currerr_type == "2" && count == 3 && ifail == 3)
        {
          outputString = String.Format(
            "Cannot satisfy the working-set constraints to the accuracy requested."
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 4)
        {
          outputString = String.Format(
            "Too many iterations."
          );
        }
        else if (currerr_type == "1" && count == 4 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, n = {0}.\n" +
            " Constraint: n > 0.",
            matchedStrings[3].Value
          );
        }
        else if (currerr_type == "10" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry with a Warm Start,\n " +
            "istate[({0})-1] = {1}.",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "11" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry with a Cold Start,\n " +
            "istate[({0})-1] = {1}.",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "120" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on variable {0} are\n" +
            "infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "121" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on linear constraint {0} are\n" +
            "infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "122" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on nonlinear constraint {0}\n" +
            "are infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "130" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on variable {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "131" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on linear constraint {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "132" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on nonlinear constraint {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "2" && count == 4 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, nclin = {0}.\n" +
            " Constraint: nclin >= 0.",
            matchedStrings[3].Value
          );
        }
        else if (currerr_type == "4" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, first dimension of array a = {0} and\n" +
            " nclin = {1}.\n" +
            " Constraint: first dimension of array a >= Math.Max(1, nclin).",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "7" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on {0} are infinite, because\n" +
            " bl[({1})-1] = beta and bu[({2})-1] = beta,\n" +
            "but Math.Abs( beta) >= bigbnd: beta = {3} and\n" +
            "bigbnd = {4}.",
             matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "8" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on {0} are inconsistent:\n" +
            " bl[({1})-1] = {2} and\n" +
            " bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "9" && count == 7 && ifail == 6)
        {
          // This branch requires seven tokens but uses only tokens 3 to 6, which are the provided
          // and required sizes of the integer and real workspace.
          outputString = String.Format(
            "Not enough workspace to solve problem.\n" +
            "Workspace provided is iwork[{0}] and\n work[{1}].\n" +
            "To solve problem we need iwork[{2}] and\n work[{3}].",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 7)
        {
          outputString = String.Format(
            "Problem type not recognized. Problem abandoned."
          );
        }
      }

      //Output the error message
      options.Warning(
        "\n  Message " + "\n" +
        outputString +
        "\n    Call to    " + srnamestring + " returned with ifail = " + ifail +
        "\n"
      );
    }
  }

  //Handle the error messages
  catch(SelteRia e)
  {
    // A SelteRia carries its own ErrorNumber, which becomes ifail. The dimension checks that throw
    // it run before the native call, so in that case the solver never runs and iter and obj stay
    // 0.
    ifail = e.ErrorNumber;
    String srnamestring = "e04mf";
    options.Warning(
      "\n  Message : " + e.Message +
      "\n   Call to   " + srnamestring + " returned with ifail " + ifail +
      "\n"
    );
  }
  catch(Exception e)
  {
    // Any other exception maps to ifail -9000, including a FormatException from parsing an error
    // subtype above.
    ifail = -9000;
    String srnamestring = "e04mf";
    options.Warning(
      "\n  Message : " + e.Message +
      "\n    Call to   " + srnamestring + " returned with ifail -9000, execution failed. "
    );
  }
}

/// <summary>
///
/// e04nc solves linearly constrained least squares or convex quadratic
/// programming problems (of type QP1 or QP2), subject to bounds on the
/// variables and (optionally) to general linear constraints.
/// </summary>
public static void e04nc(

  //Input Parameters:
  /// <para> Input: must be positive, the number of rows of a. </para>
  Int32 m,
  /// <para> Input: must be positive, the number of variables. </para>
  Int32 n,
  /// <para> Input: must be nonnegative, the number of general linear constraints (if any). </para>
  Int32 nclin,

  /// <summary>
  /// <para> c[i-1, j-1] contains the jth element of the ith constraint. </para>
  /// <para> If NCLIN = 0,  c is not referenced. </para>
  /// <para> Dimension constraints: </para>
  /// <para> if (nclin>=1),  c_dim1>=Math.Max(1, nclin); </para>
  /// <para> if (nclin>=1),  c_dim2>=n; </para>
  /// <para> if (nclin=0),   c_dim1>=1; </para>
  /// <para> if (nclin=0),   c_dim2>=1. </para>
  /// </summary>
  double[,] c,

  double[] bl,
  double[] bu,
  double[] cvec,
  int[] istate,
  int[] kx,

  //InputOutput Parameters
  double[] x,
  double[,] a,
  double[] b,

  //Output Parameters
  out Int32 iter,
  out Double obj,
  double[] clamda,

  e04ncOptions options,
  out Int32 ifail
)
{
  //Initialize the output variables
  iter = 0;
  obj = 0;
  ifail = 0;

  // Initialise output error string
  byte[] error = new byte[200];
  int L_error = 200;
  
  // Internal declarations

  Int32 msglvl = 1;

  try
  {
    String srname = "E04NCF";
  
    byte[] L_srname = new byte[6];
    byte[] s_srname = MelraFen.GetByteArrayFromString(srname,6, L_srname);

    // leading dimensions for c and a
    Int32 c_length = Math.Max(1, nclin);
    // c_dim1 is the leading dimension used for a, at least 1 even when m is 0; m = 5 gives 5.
    // c_length has the same value as lena and is passed as the leading dimension of the transposed
    // c.
    Int32 c_dim1 = Math.Max(1, m);
    Int32 b_dim2 = 6;

    // range constraint variables
    Int32 lena = Math.Max(1, nclin);
    
    // Unlike e04mf, any nclin that is not positive gives 1 here, so a negative nclin still leaves
    // one column to copy from c.
    Int32 b_length = 0;
    if (nclin > 0) {
    b_length = n;
    }
    else {
      b_length = 1;
    }
    
    // Range constraint variables
    Int32 lenu = 0;
    // When iwsav[402] is 1 or 2, a only needs one column; any other value requires n columns. For
    // example, n = 4 with iwsav[402] = 3 gives lenu = 4.
    if (options.iwsav[402] == 1 || options.iwsav[402] == 2)
      lenu = 1;
    else
      lenu = n;
    
    //Check the variable "c_length" for existence
    if( c.Length != 0 || b_length != 1 )
    {
      // As with a in e04mf, these checks are skipped only for an empty c when b_length is 1.
      // Otherwise c must be at least lena by b_length.
      if (c.GetLength(0) < lena)
        throw new SelteRia("Invalid dimension for array c : " + 
        "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
      if (c.GetLength(1) < b_length)
        throw new SelteRia("Invalid dimension for array c : " + 
        "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
    }
    
    if (lena < 0)
      throw new SelteRia("Invalid dimension for array c : " + 
        "Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );   
    if (b_length < 0)
      throw new SelteRia("Invalid dimension for array c : " + 
      "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );


    // c is copied transposed, c[i, j] into ref_c[j, i], so the constraint index runs fastest in
    // memory, with c_length as the leading dimension.
    double[,] ref_c = new double[b_length, lena];
    if( c.GetLength(0) > 0 && c.GetLength(1) > 0 ) {
      for( Int32 c_i=0; c_i<lena; c_i++ ) {
        for( Int32 c_j=0; c_j<b_length; c_j++ ) {
          ref_c[c_j, c_i] = c[c_i, c_j];
        }
      }
    }

    //Check the variable "lenu" for existence
    if( a.Length != 0 || lenu != 1 )
    {
      // These checks are skipped only for an empty a when lenu is 1. Otherwise a must be at least
      // c_dim1 by lenu. For m = 5 and lenu = 4, a 5×4 array is the smallest that passes.
      if (a.GetLength(0) < c_dim1)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
      if (a.GetLength(1) < lenu)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
    }
    
    if (c_dim1 < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );   
    if (lenu < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
      "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );


    // ref_a holds a transposed and is passed to the native routine for reading and writing. Its
    // contents are copied back into a after the call.
    double[,] ref_a = new double[lenu, c_dim1];
    if( a.GetLength(0) > 0 && a.GetLength(1) > 0 ) {
      for( Int32 c_i=0; c_i<c_dim1; c_i++ ) {
        for( Int32 c_j=0; c_j<lenu; c_j++ ) {
          ref_a[c_j, c_i] = a[c_i, c_j];
        }
      }
    }

    //workspace initialization
    Int32 l = 0;
    l = n;
    // Integer workspace here is just n entries, with l passed as its length.
    Int32[] iw = new Int32[l];
    
    Int32 lw = 0;
    // Real workspace size depends on iwsav[402]. A value of 1 gives a 6n term, so nclin = 0 and n
    // = 4 give 24. A value of 2 gives a 7n term, so the same inputs give 28. When nclin is
    // positive, these branches add 6*nclin and a squared term in n or nclin + 1, following the
    // same split as in e04mf.
    if(options.iwsav[402] == 1)
    {
      if (nclin == 0)
        lw = 6 * n;
      else if (nclin >= n)
        lw = 2 * NagMaths.Power(n, 2) + 6 * n + 6 * nclin;
      else
        lw = 2 * NagMaths.Power(nclin+1, 2) + 6 * n + 6 * nclin;
    }
    else if (options.iwsav[402] == 2)
    {
      if (nclin == 0)
        lw = 7 * n;
      else if (nclin >= n)
        lw = 2 * NagMaths.Power(n, 2) + 7 * n + 6 * nclin;
      else
        lw = 2 * NagMaths.Power(nclin+1, 2) + 7 * n + 6 * nclin;
    }
    else if (options.iwsav[402] < 1 || options.iwsav[402] > 10 || options.iwsav[402] == 3 || options.iwsav[402] == 5 || options.iwsav[402] == 7 || options.iwsav[402] == 9)
    {
      // Values below 1, above 10, or equal to 3, 5, 7 or 9 use a 9n term, so nclin = 0 and n = 4
      // give 36. A negative nclin matches neither test here, which leaves lw at 0 and w empty.
      if (nclin > 0)
        lw = 2 * NagMaths.Power(n, 2) + 9 * n + 6 * nclin;
      else if (nclin == 0)
        lw = 9 * n;
    }
    else
    {
      // The remaining values, 4, 6, 8 and 10, use a 10n term, so nclin = 0 and n = 4 give 40. As
      // above, a negative nclin leaves lw at 0.
      if (nclin > 0)
        lw = 2 * NagMaths.Power(n, 2) + 10 * n + 6 * nclin;
      else if (nclin == 0)
        lw = 10 * n;
    }

    double[] w = new double[lw];

    //Invoke the dimension independent method
    ifail = 1;
    // The dispatch works as in e04mf. In addition, m, both leading dimensions, kx, ref_a and b are
    // passed, and the native routine may update x, ref_a and b in place.
    if( IntPtr.Size == 4 ) {
    E04NCFT32(ref msglvl, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
    ref m, ref n, ref nclin, ref c_length, ref c_dim1, ref_c, bl, bu,
    cvec, istate, kx, x, ref_a, b, out iter, out obj, clamda,
    iw, ref l, w, ref lw, options.lwsav, options.iwsav, options.rwsav,
    s_srname, b_dim2, error, L_error, ref ifail);
    }
    else {
    E04NCFT64(ref msglvl, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
    ref m, ref n, ref nclin, ref c_length, ref c_dim1, ref_c, bl, bu,
    cvec, istate, kx, x, ref_a, b, out iter, out obj, clamda,
    iw, ref l, w, ref lw, options.lwsav, options.iwsav, options.rwsav,
    s_srname, error, ref ifail, b_dim2, L_error);
    }
    //Handle the error messages
    if(ifail != 0)
    {
      //Initialize the output string to ""
      String outputString = "";
      //Treat the output message
      String srnamestring = "e04nc";
      ASCIIEncoding textConverter = new ASCIIEncoding();
      String outputMsg = textConverter.GetString(error);
      // The error buffer is split into tokens exactly as in e04mf, so token positions carry the
      // same meaning for the templates below.
      MatchCollection matchedStrings = Regex.Matches(outputMsg, @"[a-zA-Z0-9---.\+]+");
      Int32 count = matchedStrings.Count;

      //Handle errors that occured
      if (ifail == -399)
      {
        outputString = String.Format(
          "Licence Key not found :\n " +
          "The installation creates a 'Request or install license key' menu item \n " +
          "under Examplesoft|Examplesoft Numerics for .NET in the program files menu.\n " +
          "The Examplesoft Numerics for .NET requires you to get the licence before you start using it.\n " +
          "Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
        );
      }
      else if (count > 2)
      {
        // Selection follows the e04mf scheme, but the wording differs for ifail 3 and 7. This
        // routine also adds ifail 5 and the subtypes for m, the leading dimension of a, and kx.
        String currerr_type = matchedStrings[1].Value;
        Int32 err_type = Int32.Parse(currerr_type);
        if (currerr_type == "1" && count == 4 && ifail == 1)
        {
          outputString = String.Format(
            "Weak {0} solution.",
             matchedStrings[3].Value
          );
        }
        else if (currerr_type == "1" && count == 4 && ifail == 2)
        {
          outputString = String.Format(
            "{0} solution is unbounded.",
             matchedStrings[3].Value
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 3)
        {
          outputString = String.Format(
            "Cannot satisfy the linear constraints."
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 4)
        {
          outputString = String.Format(
            "Too many iterations."
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 5)
        {
          outputString = String.Format(
            "Too many iterations without changing x."
          );
        }
        else if (currerr_type == "1" && count == 4 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, n = {0}.\n" +
            " Constraint: n > 0.",
            matchedStrings[3].Value
          );
        }
        else if (currerr_type == "10" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry with a Warm Start,\n " +
            "istate[({0})-1] = {1}.",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "120" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on variable {0} are\n" +
            "infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "121" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on linear constraint {0} are\n" +
            "infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "122" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on nonlinear constraint {0}\n" +
            "are infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\n" +
            "beta = {3} and bigbnd = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "130" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on variable {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "131" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on linear constraint {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "132" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on nonlinear constraint {0} are\n" +
            "inconsistent: bl[({1})-1] = {2}\n" +
            "and bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "2" && count == 4 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, nclin = {0}.\n" +
            " Constraint: nclin >= 0.",
            matchedStrings[3].Value
          );
        }
        else if (currerr_type == "3" && count == 4 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, m = {0}.\n" +
            " Constraint: m > 0.",
            matchedStrings[3].Value
          );
        }
        else if (currerr_type == "4" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, first dimension of array c = {0} and\n" +
            " nclin = {1}.\n" +
            " Constraint: first dimension of array c >= Math.Max(1, nclin).",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "5" && count == 5 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, first dimension of array a = {0} and\n" +
            " m = {1}.\n" +
            " Constraint: first dimension of array a >= Math.Max(1, m).",
            matchedStrings[3].Value, matchedStrings[4].Value
          );
        }
        else if (currerr_type == "6" && count == 3 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, kx has not been supplied as a valid permutation."
          );
        }
        else if (currerr_type == "7" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the equal bounds on {0} are infinite, because\n" +
            " bl[({1})-1] = beta and bu[({2})-1] = beta,\n" +
            "but Math.Abs( beta) >= bigbnd: beta = {3} and\n" +
            "bigbnd = {4}.",
             matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "8" && count == 8 && ifail == 6)
        {
          outputString = String.Format(
            "On entry, the bounds on {0} are inconsistent:\n" +
            " bl[({1})-1] = {2} and\n" +
            " bu[({3})-1] = {4}.",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value, matchedStrings[7].Value
          );
        }
        else if (currerr_type == "9" && count == 7 && ifail == 6)
        {
          outputString = String.Format(
            "Not enough workspace to solve problem.\n" +
            "Workspace provided is iwork[{0}] and\n work[{1}].\n" +
            "To solve problem we need iwork[{2}] and\n work[{3}].",
            matchedStrings[3].Value, matchedStrings[4].Value, matchedStrings[5].Value, matchedStrings[6].Value
          );
        }
        else if (currerr_type == "1" && count == 3 && ifail == 7)
        {
          // Here ifail 7 with subtype 1 reports a Hessian in a that is not positive semidefinite,
          // not an unrecognized problem type as in e04mf.
          outputString = String.Format(
            "The problem to be solved is of type QP1 or QP2 , but the Hessian matrix\n" +
            "supplied in a is not positive semidefinite."
          );
        }
      }

      //Output the error message
      options.Warning(
        "\n  Message " + "\n" +
        outputString +
        "\n    Call to    " + srnamestring + " returned with ifail = " + ifail +
        "\n"
      );
    }
    // copy the transposed result back into a
    if( a.Length != 0 || lenu != 1 ) {
      // The copy back into a runs after any warning, whether or not ifail is zero, and it repeats
      // the same dimension checks that were made before the call.
      if (a.GetLength(0) < c_dim1)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension );
      if (a.GetLength(1) < lenu)
        throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension );
    }
    
    if (c_dim1 < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
        "Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );   
    if (lenu < 0)
      throw new SelteRia("Invalid dimension for array a : " + 
      "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension );
    // This reverses the earlier transpose, so ref_a[j, i] returns to a[i, j]. When a is empty,
    // nothing is written back.
    if( a.GetLength(0) > 0 && a.GetLength(1) > 0 ) {
      for( Int32 c_i=0; c_i<c_dim1; c_i++ ) {
        for( Int32 c_j=0; c_j<lenu; c_j++ ) {
          a[c_i,c_j] = ref_a[c_j, c_i];
        }
      }
    }
  }

  //Handle the error messages
  catch(SelteRia e)
  {
    // On this path ifail takes the exception's ErrorNumber, and the message names e04nc.
    ifail = e.ErrorNumber;
    String srnamestring = "e04nc";
    options.Warning(
      "\n  Message : " + e.Message +
      "\n   Call to   " + srnamestring + " returned with ifail " + ifail +
      "\n"
    );
  }
  catch(Exception e)
  {
    // Other exceptions, including a failed Int32.Parse of the error subtype, end with ifail -9000.
    ifail = -9000;
    String srnamestring = "e04nc";
    options.Warning(
      "\n  Message : " + e.Message +
      "\n    Call to   " + srnamestring + " returned with ifail -9000, execution failed. "
    );
  }
}
}
}
