using System;
using System.Text;

namespace TalteRia
{
  /// <summary>
  /// G01 evaluates cumulative distribution functions.
  /// </summary>
  public static partial class G01
  {
    /// <summary>
    /// G01NA calculates Fisher's κ-statistics for the first
    /// l moments (k1,...,kl), and corresponding sample moments
    /// (m1,...,ml), of a multivariate sample of n observed values
    /// of the column vector xT = (x1,x2,...,xs) where
    /// the matrix of values is A. If these moments exist they should
    /// provide good estimates of the 	he corresponding population moments
    /// (k1,...,kl) in the sense that they are consistent
    /// (in probability).
    /// </summary>
    /// <param name='mom'> 
    /// Specifies whether or not the moments about the mean
    /// are to be calculated where
    /// mom = 'M', 'm', 'Y' or 'y' means that
    /// the moments about the mean are to be calculated,
    /// i.e., about
    /// the means for each
    /// variable;
    /// mom = 'N', 'n', 'Z' or 'z' means that
    /// the moments about the mean are not calculated,
    /// i.e., the mean is taken
    /// as zero for all variables.
    /// Constraint: mom = 'M', 'm', 'Y', 'y',
    /// 'N', 'n', 'Z' or 'z'.
    /// </param>
    /// <param name='mean'> 
    /// Indicates if some or all of population means are given in emu and sigma as follows:
    /// mean = 'N' or 'n'
    /// None of the means of the variables are known.
    /// 
    /// mean = 'P' or 'p'
    /// Some of the means of the variables are known.
    /// 
    /// mean = 'A' or 'a'
    /// All of the means of the variables are known.
    /// Constraint: mean = 'P', 'p', 'A', 'a', 'N' or 'n'.
    /// </param>
    /// <param name='n'> 
    /// The number of observations (cases).
    /// </param>
    /// <param name='a'> 
    /// a[i-1+n*(j-1)] contains the xji values, for i = 1,2,...,m.j = 1,2,...,j.
    /// </param>
    /// <param name='emu'> 
    /// If some or all population means are known the vector emu should contain
    /// the estimate of the population means as follows:
    /// 
    /// 
    /// emu[j-1] = μj, for j = 1,2,...,s, for each mean known. 
    /// 
    /// If the ith mean is not known then on entry emu[i-1]
    /// should contain a zero, and be subsequently estimated by
    /// the sample mean.
    /// 
    /// If no means are known, emu is not used.
    /// </param>
    /// <param name='sigma'> 
    /// If mean = 'P' or mean = 'A', then
    /// if μ_j known, sigma[j-1+l*(j-1)] =  σ_jj.
    /// 
    /// If mean = 'A', then 
    /// if μj and μk known, sigma[j-1+l*(k-1)] contains the covariance of variable j with variable k,
    /// For i ≠ k.
    /// 
    /// If mean = 'N', sigma is not used.
    /// </param>
    /// <param name='l'> 
    /// l is the total number of moments to be calculated.
    /// Constraint: l ≤ 12.
    /// </param>
    /// <param name='rkum'> 
    /// rkum[i-1] = Fisher's ki statistic, for i = 1,2,...,l .
    /// </param>
    /// <param name='rmom'> 
    /// If mom = 'M', 'm', 'Y' or 'y', then rmom[i-1]
    /// is the sample moment about the mean, mi, for i = 1,2,...,l.
    /// 
    /// If mom = 'N', 'n', 'Z' or 'z', then rmom contains the sample
    /// moments about zero for i = 1,2,...,l.
    /// </param>
    /// <param name='ifail'> 
    /// ifail = 0 unless the function detects an error (see Section 5).
    /// </param>
    /// \include G01NA_ex.cs
    /// \include G01NA_ex.xml_out
    public static void g01na(string mom
                           ,string mean
                           ,int    n
                           ,double [,] a
                           ,double [] emu
                           ,double [,] sigma
                           ,int    l
                           ,double [] rkum
                           ,double [] rmom
                           ,out int ifail)
    {
      // ifail is cleared first so that every exit path, including the catch blocks below, leaves
      // it holding a defined value.
      ifail = 0;
      // The native routine writes its error text into this fixed 200-byte buffer, and the same
      // length is passed as errbuf_len. The buffer and the length must stay equal.
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;
      try
      {
        // Only the first character is passed, upper-cased, so "mean" and "m" both become "M". An
        // empty string becomes a single space, which the native check reports as an invalid mom
        // rather than the wrapper failing on Substring.
        if (mom.Length == 0 ) mom = " "; else mom = mom.Substring(0,1).ToUpper();
        if (mean.Length == 0) mean = " "; else mean = mean.Substring(0,1).ToUpper();
        
        // Passed by reference to both native entry points on every call.
        int sorder = 1;
        byte[] mom_b = new byte[1];
        // Each option is handed over as a one-byte character buffer with an explicit length of 1,
        // matching mom_len and mean_len below.
        byte[] mom_a = MelraFen.GetByteArrayFromString( mom, 1, mom_b );
        byte[] mean_b = new byte[1];
        byte[] mean_a = MelraFen.GetByteArrayFromString( mean, 1, mean_b );
        int mom_len = 1;
        int mean_len = 1;
        
    // The size checks are skipped only when a is empty and n is 1, so an empty array is accepted
    // for that single case. Any other shape must be at least n by n.
    if ( a.Length != 0 || n != 1 )
    {
    if ( a.GetLength(0) < n ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( a.GetLength(1) < n ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( n < 0   ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( n < 0 ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // The native routine reads matrices column by column, while a C# rectangular array is stored
    // row by row. Copying a[i,j] into _a[j,i] lays the data out so that the native side sees
    // element (i,j) where it expects it. For example, a[0,1] is stored as _a[1,0].
    double [,]  _a = new double [n,n];
    // If a has a zero-length dimension, the copy is skipped and _a stays all zeros.
    if ( a.GetLength(0) > 0 && a.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < n ; i++ ){
    for ( int j = 0 ; j < n ; j++ ){
_a[j,i] = a[i,j];
}
}
  }
    
    // The leading dimension is always n, because _a is built as exactly n by n whatever size the
    // caller supplied.
    int lda = n;
    
    int ldsig = n;
    
    // This follows the same empty-array rule as a: sigma may be empty only when n is 1.
    if ( sigma.Length != 0 || n != 1 )
    {
    if ( sigma.GetLength(0) < n ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( sigma.GetLength(1) < n ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( n < 0   ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( n < 0 ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // sigma is transposed into column-major order for the same reason as a.
    double [,]  _sigma = new double [n,n];
    if ( sigma.GetLength(0) > 0 && sigma.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < n ; i++ ){
    for ( int j = 0 ; j < n ; j++ ){
_sigma[j,i] = sigma[i,j];
}
}
  }
    
    // This checks the workspace size before allocating. If 3*n*(n+1)/2 + n overflows int and wraps
    // negative, the call is stopped with -8000 instead of failing in the allocation. For example,
    // n = 4 gives 3*4*5/2 + 4 = 34 doubles.
    if (3*n * (n + 1)/2 + n < 0 ) throw new SelteRia ("The expression 3*n*(n + 1) / 2 + n evaluates to a negative value",-8000);
    double[] wk = new double[3*n * (n + 1)/2 + n];
    
    
        // ifail is set to 1 on entry to the native routine, which overwrites it with 0 on success
        // or with an error number.
        ifail = 1;
    // A 4-byte pointer means a 32-bit process, which uses the 32-bit entry point. The two entry
    // points take the same data but place the string lengths differently.
    if ( System.IntPtr.Size == 4 )
    {
    // On the 32-bit entry point, each character length follows its own buffer, and errbuf_len
    // follows errbuf.
    G01NAFT32(ref sorder, mom_a, mom_len, mean_a, mean_len, ref n, _a, ref lda, emu, _sigma, ref ldsig, ref l, rkum, rmom, wk, errbuf, errbuf_len, ref ifail);
}
    else
    {
    // On the 64-bit entry point, all the character lengths come last, after ifail, in the order
    // mom, mean, errbuf.
    G01NAFT64(ref sorder, mom_a, mean_a, ref n, _a, ref lda, emu, _sigma, ref ldsig, ref l, rkum, rmom, wk, errbuf, ref ifail, mom_len, mean_len, errbuf_len);
}

// A nonzero ifail is turned into a readable warning. The caller still receives the native ifail
// unchanged.
if ( ifail != 0 ) {
      string str = "";
      string name = "g01na";
      System.Text.Encoding enc = new System.Text.ASCIIEncoding();
      string errorMessage;
      // The error buffer is decoded as ASCII. Unused trailing bytes become characters that the
      // token pattern below does not match.
      errorMessage = enc.GetString(errbuf);
      // This splits the message into tokens made of letters, digits, '-', '.' and '+'. The second
      // token is the message code, and the fourth and fifth tokens hold the values that get
      // substituted into the readable text.
      System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
      System.Text.RegularExpressions.MatchCollection mc = r.Matches(errorMessage);
      int m_count = mc.Count;
      // ifail of -399 is decided before any parsing, so the licence message is shown whatever the
      // buffer holds.
      if(ifail == -399)
      {
        str = string.Format(
 @"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under ZENTARA|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
"
        , new object[0]);
      }
      else if(m_count > 2) {
          // The message needs at least three tokens before mc[1] is read. Int32.Parse throws if
          // that token is not numeric, and the outer handler then reports ifail -9000.
          string c = mc[1].Value;
          int j = Int32.Parse(c);
            // Each branch must match the code, the exact token count and the ifail value together.
            // When nothing matches, str stays empty and only the ifail line is printed.
            if ( c == "99992" && m_count == 3 && ifail == 2 ) {
                str = string.Format(
@"On entry, sigma is not positive definite."
, new object[0]);} else
            if ( c == "99993" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array sigma = {0} and n = {1}.
 Constraint: first dimension of array sigma >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( c == "99994" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array a = {0} and n = {1}.
 Constraint: first dimension of array a >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( c == "99995" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, l = {0}.
 Constraint: l <= 12."
, (object)mc[3].Value);} else
            if ( c == "99996" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, mean is not valid: mean = '{0}'."
, (object)mc[3].Value);} else
            if ( c == "99997" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, mom is not valid: mom = '{0}'."
, (object)mc[3].Value);} else
            if ( c == "99998" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, l = {0}.
 Constraint: l >= 1."
, (object)mc[3].Value);} else
            if ( c == "99999" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, n = {0}.
 Constraint: n > 1."
, (object)mc[3].Value);}
      }
      // The warning is printed even when str is empty, so every nonzero ifail is reported.
      PrintManager.Warning("\n  Message " + "\n" + (str) + "\n    Call to    " + name + " returned with ifail = " + ifail + "\n");
    }
    }
    catch (SelteRia myException)
      {  ifail = myException.ErrorNumber;
// Wrapper checks throw SelteRia carrying -4000 for a bad array dimension or -8000 for a
// bad workspace size, and that number is returned as ifail.
string name = "g01na";
         PrintManager.Warning("\n  Message : " + myException.Message+"\n   Call to   " + name + " returned with ifail " + ifail + "\n");
      }
    catch(System.Exception myException)
      { ifail = -9000;
        // Any other exception, including a failure inside the native call or while parsing the
        // message, is returned as -9000.
        string name = "g01na";
         PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
       }
  }
    
    /// <summary>
    /// G01NB calculates Fisher's κ-statistics	Fisher's κ-statistics for
    /// sample cumulants and moments for a scalar quantity y that
    /// is a linear combination y = c1{x1}+...+cnxn}+{ and xT = (x1,x2,...,xn),
    /// and uT = (u1,u2,...,um) are sets of scalar quantities.
    /// </summary>
    /// <param name='dncase'> 
    /// Specifies the multivariate variable to be analyzed as follows:
    /// dncase = 'Q' or 'q'
    /// dncase = 'L' or 'l'
    /// dncase = 'D' or 'd'
    /// 
    /// 
    /// Constraint: dncase = 'Q' or 'q', 'D' or 'd' or 'L' or 'l'.
    /// </param>
    /// <param name='mean'> 
    /// Specifies whether or not the cumulants are to be
    /// calculated about the mean as follows:
    /// 
    /// mean = 'M' or 'm'
    /// 
    /// mean = 'N' or 'n'
    /// Constraint: mean = 'M', 'm', 'N' or 'n'.
    /// </param>
    /// <param name='n'> 
    /// Constraint: n > 1.
    /// </param>
    /// <param name='a'> 
    /// This must contain values determining the matrix A as follows:
    /// 
    /// For dncase = 'D' or 'd', a[i-1+n*(i-1)] contains ai, for i = 1,2,...,n;
    /// a[i-1 + n*(j-1)] is not referenced, for i ≠ j, i, j = 1,2,...,n.
    /// 
    /// For dncase = 'L' or 'l', a[i-1] contains ai, for i = 1,2,...,n.
    /// 
    /// For dncase = 'Q' or 'q', a[i-1 + n*(j-1)] contains the
    /// (i,j)th element of A for i = 1,2,...,n and j = 1,2,...,n,
    /// a[j-1 + n*(i-1)] must contain the
    /// same value as a[i+n*(j-1)] for i = 1,2,...,n.
    /// </param>
    /// <param name='b'> 
    /// This must contain values determining the matrix
    /// B as follows:
    /// 
    /// For dncase = 'Q' or 'q', b[i-1+n* (j-1)] contains the (i,j)th
    /// element of B, for i = 1,2,...,n and j = 1,2,...,n,
    /// b[j-1+n* (i-1)] must contain the
    /// same value as b[i+n*(j-1)] for i = 1,2,...,n.
    /// 
    /// Otherwise, b[i-1] contains bi, for i = 1,2,...,n.
    /// </param>
    /// <param name='c'> 
    /// This must contain values determining the matrix C
    /// as follows:
    /// 
    /// For dncase = 'Q' or 'q', c[i-1+n*(j-1)] contains the
    /// (i,j)th element of C for i = 1,2,...,m and j = 1,2,...,m,
    /// c[j-1+n*(i-1)] must contain the
    /// same value as c[i+n*(j-1)] for j = 1,2,...,m.
    /// 
    /// Otherwise, c[i-1] contains ci for i = 1,2,...,n 
    /// </param>
    /// <param name='ela'> 
    /// If dncase = 'L' or 'l' ela must contain values for the
    /// vector la as follows:
    /// 
    /// 
    /// ela[j-1] = lj, where for j = 1,2,...,n, for each λ known,
    /// 
    /// If the jth λ is not known ela[j-1] should
    /// contain a zero, and be subsequently estimated by the 	the sample cumulant.
    /// .
    /// 
    /// If no λs are known, ela is not referenced.
    /// </param>
    /// <param name='emu'> 
    /// If some or all the population means are known,
    /// emu must contain values for the vector μ as follows:
    /// 
    /// 
    /// emu[j-1] = μj, for j = 1,2,...,n, for each mean known.
    /// 
    /// If the jth mean is not known the emu[j-1]
    /// should contain a zero and be subsequently estimated by
    /// the sample mean.
    /// 
    /// If no means are known, emu is not referenced.
    /// </param>
    /// <param name='sigma'> 
    /// If some or all the population means are known,
    /// sigma[j-1+n*(j-1)] must contain the known variances σ_jj
    /// for j = 1,2,...,n.
    /// If any population means are known and ρ is known,
    /// sigma[j-1+n*(k-1)] must also contain values for the
    /// covariance of variable j with variable k, if μ_j and μ_k
    /// are known, for i ≠ k.
    /// 
    /// IF mean = 'N', sigma is not referenced.
    /// </param>
    /// <param name='l1'> 
    /// The lower limit of the required l2 moments.
    /// Constraint: l1 ≤ l2.
    /// </param>
    /// <param name='l2'> 
    /// The upper limit of the required l2 moments.
    /// Constraint: d ≤ 12, if dncase = 'q' or 'Q', or l2 ≤ 100 otherwise.
    /// </param>
    /// <param name='lmax'> 
    /// The number of moments actually calculated.
    /// </param>
    /// <param name='rmom'> 
    /// Small values (such as 0.0001) could result in
    /// very large values for the sample moments being found. 
    /// </param>
    /// <param name='abserr'> 
    /// If dncase = ’Q’ or ’q’, the outer level of numerical integration has been
    /// terminated prematurely with error indicator ifail=8. 
    /// </param>
    /// <param name='eps'> 
    /// The relative accuracy required
    /// by the numerical integration for the calculation of
    /// the moments rmom must be greater than or equal to 
    /// the machine precision. Choosing a very small value for
    /// eps may force the integration program to report
    /// that the integration was not carried out to the
    /// accuracy required. 
    /// </param>
    /// <param name='ifail'> 
    /// ifail = 0 unless the function detects an error (see Section 5).
    /// </param>
    /// \include G01NB_ex.cs
    /// \include G01NB_ex.xml_out
    public static void g01nb(string dncase
                           ,string mean
                           ,int    n
                           ,double [,] a
                           ,double [,] b
                           ,double [,] c
                           ,double [] ela
                           ,double [] emu
                           ,double [,] sigma
                           ,int    l1
                           ,int    l2
                           ,out int lmax
                           ,double [] rmom
                           ,out double abserr
                           ,double eps
                           ,out int ifail)
    {
      // The out parameters are given values up front so they are defined even if an exception
      // skips the native call.
      lmax = 0;
      abserr = 0.0;
      ifail = 0;
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;
      try
      {
        // As in g01na, only the upper-cased first character is passed, and an empty string becomes
        // a space.
        if (dncase.Length == 0 ) dncase = " "; else dncase = dncase.Substring(0,1).ToUpper();
        if (mean.Length == 0) mean = " "; else mean = mean.Substring(0,1).ToUpper();
        
        int sorder = 1;
        byte[] dncase_b = new byte[1];
        byte[] dncase_a = MelraFen.GetByteArrayFromString( dncase, 1, dncase_b );
        byte[] mean_b = new byte[1];
        byte[] mean_a = MelraFen.GetByteArrayFromString( mean, 1, mean_b );
        int dncase_len = 1;
        int mean_len = 1;
        
    // The empty-array exception applies only when n is 1, the same rule as in g01na.
    if ( a.Length != 0 || n != 1 )
    {
    if ( a.GetLength(0) < n ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( a.GetLength(1) < n ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( n < 0   ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( n < 0 ) throw new SelteRia ("Invalid dimension for array a : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // This transposes into column-major order for the native routine.
    double [,]  _a = new double [n,n];
    if ( a.GetLength(0) > 0 && a.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < n ; i++ ){
    for ( int j = 0 ; j < n ; j++ ){
_a[j,i] = a[i,j];
}
}
  }
    
    int lda = n;
    
    // b follows the same rules as a: it must be at least n by n unless it is empty and n is 1.
    if ( b.Length != 0 || n != 1 )
    {
    if ( b.GetLength(0) < n ) throw new SelteRia ("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( b.GetLength(1) < n ) throw new SelteRia ("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( n < 0   ) throw new SelteRia ("Invalid dimension for array b : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( n < 0 ) throw new SelteRia ("Invalid dimension for array b : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // This transposes b into column-major order.
    double [,]  _b = new double [n,n];
    if ( b.GetLength(0) > 0 && b.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < n ; i++ ){
    for ( int j = 0 ; j < n ; j++ ){
_b[j,i] = b[i,j];
}
}
  }
    
    int ldb = n;
    
    // c must be n by n only in the 'Q' case; otherwise a 1 by 1 array is enough. The comparison is
    // against "Q" alone, which is safe because dncase was upper-cased above, so 'q' also matches.
    if ( c.Length != 0 || ((dncase == "Q") ? n : 1 ) != 1 )
    {
    if ( c.GetLength(0) < ((dncase == "Q") ? n : 1) ) throw new SelteRia ("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( c.GetLength(1) < ((dncase == "Q") ? n : 1) ) throw new SelteRia ("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( ((dncase == "Q") ? n : 1) < 0   ) throw new SelteRia ("Invalid dimension for array c : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( ((dncase == "Q") ? n : 1) < 0 ) throw new SelteRia ("Invalid dimension for array c : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // The 'Q'-dependent size is used for the allocation, the copy loops and ldc alike, so all
    // three agree.
    double [,]  _c = new double [((dncase == "Q") ? n : 1),((dncase == "Q") ? n : 1)];
    // If the caller supplies an empty c, _c keeps its zero fill.
    if ( c.GetLength(0) > 0 && c.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < ((dncase == "Q") ? n : 1) ; i++ ){
    for ( int j = 0 ; j < ((dncase == "Q") ? n : 1) ; j++ ){
_c[j,i] = c[i,j];
}
}
  }
    
    // The leading dimension matches the row count of _c.
    int ldc = ((dncase == "Q") ? n : 1);
    
    int ldsig = n;
    
    // sigma follows the same rules as a.
    if ( sigma.Length != 0 || n != 1 )
    {
    if ( sigma.GetLength(0) < n ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
    if ( sigma.GetLength(1) < n ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);

    if ( n < 0   ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
    if ( n < 0 ) throw new SelteRia ("Invalid dimension for array sigma : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
    } 

    // This transposes sigma into column-major order.
    double [,]  _sigma = new double [n,n];
    if ( sigma.GetLength(0) > 0 && sigma.GetLength(1) > 0 ) {
    for ( int i = 0 ; i < n ; i++ ){
    for ( int j = 0 ; j < n ; j++ ){
_sigma[j,i] = sigma[i,j];
}
}
  }
    
    // The workspace size depends on both n and l2, and a wrap to a negative value is stopped here.
    // For example, n = 3 and l2 = 4 give 3*9 + 12*3 = 63 doubles.
    if (3*n * n + (8 + l2) * n < 0 ) throw new SelteRia ("The expression 3*n*n + (8 + l2)*n evaluates to a negative value",-8000);
    double[] wk = new double[3*n * n + (8 + l2) * n];
    
    
        // ifail is set to 1 on entry to the native routine, the same as in g01na.
        ifail = 1;
    if ( System.IntPtr.Size == 4 )
    {
    // On the 32-bit entry point, the lengths follow their buffers. lmax and abserr are written
    // directly by the native routine.
    G01NBFT32(ref sorder, dncase_a, dncase_len, mean_a, mean_len, ref n, _a, ref lda, _b, ref ldb, _c, ref ldc, ela, emu, _sigma, ref ldsig, ref l1, ref l2, out lmax, rmom, out abserr, ref eps, wk, errbuf, errbuf_len, ref ifail);
}
    else
    {
    // On the 64-bit entry point, the lengths are last, in the order dncase, mean, errbuf.
    G01NBFT64(ref sorder, dncase_a, mean_a, ref n, _a, ref lda, _b, ref ldb, _c, ref ldc, ela, emu, _sigma, ref ldsig, ref l1, ref l2, out lmax, rmom, out abserr, ref eps, wk, errbuf, ref ifail, dncase_len, mean_len, errbuf_len);
}

if ( ifail != 0 ) {
      string str = "";
      string name = "g01nb";
      System.Text.Encoding enc = new System.Text.ASCIIEncoding();
      string errorMessage;
      errorMessage = enc.GetString(errbuf);
      // The same tokenising is used as in g01na: code at index 1, values at indices 3 and 4.
      System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
      System.Text.RegularExpressions.MatchCollection mc = r.Matches(errorMessage);
      int m_count = mc.Count;
      if(ifail == -399)
      {
        str = string.Format(
 @"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under ZENTARA|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
"
        , new object[0]);
      }
      else if(m_count > 2) {
          // Int32.Parse throws on a non-numeric token, and the general handler then reports ifail
          // -9000.
          string code = mc[1].Value;
          int j = Int32.Parse(code);
            // The branch order does not matter, because each combination of code, token count and
            // ifail is distinct.
            if ( code == "99990" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, dncase is not valid: dncase = '{0}'."
, (object)mc[3].Value);} else
            if ( code == "99982" && m_count == 5 && ifail == 6 ) {
                str = string.Format(
@"Only {0} moments exist, less than
 l2 = {1}."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99991" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, l2 = {0}.
 Constraint: l2 <= 12."
, (object)mc[3].Value);} else
            if ( code == "99983" && m_count == 5 && ifail == 3 ) {
                str = string.Format(
@"Only {0} moments exist, less than
 l1 = {1}."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99992" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, l1 = {0} and l2 = {1}.
 Constraint: l2 >= l1."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99984" && m_count == 3 && ifail == 7 ) {
                str = string.Format(
@"Full accuracy not achieved in integration."
, new object[0]);} else
            if ( code == "99993" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, l1 = {0}.
 Constraint: l1 >= 1."
, (object)mc[3].Value);} else
            if ( code == "99985" && m_count == 3 && ifail == 4 ) {
                str = string.Format(
@"The matrix L^TBL is not positive semidefinite or is null."
, new object[0]);} else
            if ( code == "99994" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array sigma = {0} and n = {1}.
 Constraint: first dimension of array sigma >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99986" && m_count == 3 && ifail == 2 ) {
                str = string.Format(
@"On entry, sigma is not positive definite."
, new object[0]);} else
            if ( code == "99995" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array c = {0} and n = {1}.
 Constraint: first dimension of array c >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99987" && m_count == 3 && ifail == 2 ) {
                str = string.Format(
@"On entry, b is not positive semidefinite or is null."
, new object[0]);} else
            if ( code == "99996" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array b = {0} and n = {1}.
 Constraint: first dimension of array b >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99988" && m_count == 3 && ifail == 5 ) {
                str = string.Format(
@"Failure in computing eigenvalues."
, new object[0]);} else
            if ( code == "99997" && m_count == 5 && ifail == 1 ) {
                str = string.Format(
@"On entry, first dimension of array a = {0} and n = {1}.
 Constraint: first dimension of array a >= n."
, (object)mc[3].Value, (object)mc[4].Value);} else
            if ( code == "99998" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, eps = {0}.
 Constraint: if eps != 0.0, eps >= machine precision value as defined by the routine x02aj ."
, (object)mc[3].Value);} else
            if ( code == "99989" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, mean is not valid: mean = '{0}'."
, (object)mc[3].Value);} else
            if ( code == "99999" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, n = {0}.
 Constraint: n > 1."
, (object)mc[3].Value);}
      }
      // The warning is always printed for a nonzero ifail, even when no message matched.
      PrintManager.Warning("\n  Message " + "\n" + (str) + "\n    Call to    " + name + " returned with ifail = " + ifail + "\n");
    }
    }
    catch (SelteRia myException)
      {  ifail = myException.ErrorNumber;
string name = "g01nb";
         PrintManager.Warning("\n  Message : " + myException.Message+"\n   Call to   " + name + " returned with ifail " + ifail + "\n");
      }
    catch(System.Exception myException)
      { ifail = -9000;
        string name = "g01nb";
         PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
       }
  }
    
    /// <summary>
    /// G01PT returns the deviates associated with the lower tail probability
    /// p of the standard Normal distribution.
    /// </summary>
    /// <param name='x'> 
    /// ln
    /// portion of the standard Normal distribution.
    /// Constraint: 0.0 < p < 1.0.
    /// </param>
    /// \include G01PT_ex.cs
    /// \include G01PT_ex.xml_out
    public static double g01pt(double x)
    { double result = 0.0;
      // These scalar functions have no ifail. On any exception they print a warning and return
      // 0.0.
      try
      {
        // A 4-byte pointer selects the 32-bit entry point.
        if ( System.IntPtr.Size == 4 )
            {
                result = G01PTFT32(ref x);
    }
            else
            {
                result = G01PTFT64(ref x);
    }
}
      catch(System.Exception myException)
      { string name = "g01pt";
        PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + ", execution failed. ");
      }
      // The return value is 0.0 if the native call threw.
      return result;
    }
    
    /// <summary>
    /// G01QT returns the deviates associated with the upper tail probability
    /// q of the standard Normal distribution.
    /// </summary>
    /// <param name='x'> 
    /// ln
    /// of the standard Normal distribution.
    /// Constraint: 0.0 < q < 1.0.
    /// </param>
    /// \include G01QT_ex.cs
    /// \include G01QT_ex.xml_out
    public static double g01qt(double x)
    { double result = 0.0;
      // On failure the result is 0.0, with a warning only; there is no error code.
      try
      {
        if ( System.IntPtr.Size == 4 )
            {
                result = G01QTFT32(ref x);
    }
            else
            {
                result = G01QTFT64(ref x);
    }
}
      catch(System.Exception myException)
      { string name = "g01qt";
        PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + ", execution failed. ");
      }
      return result;
    }
    
    /// <summary>
    /// G01RT takes as input a q-probability and returns the solution (if any), xq,
    /// i.e., the value of the argument Xof the Normal distribution function that
    /// gives the probability of a lower tail, q.
    /// </summary>
    /// <param name='x'> 
    /// q-probability, that is the probability of a lower tail
    /// .
    /// </param>
    /// \include G01RT_ex.cs
    /// \include G01RT_ex.xml_out
    public static double g01rt(double x)
    { double result = 0.0;
      // On failure the result is 0.0, with a warning only; there is no error code.
      try
      {
        if ( System.IntPtr.Size == 4 )
            {
                result = G01RTFT32(ref x);
    }
            else
            {
                result = G01RTFT64(ref x);
    }
}
      catch(System.Exception myException)
      { string name = "g01rt";
        PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + ", execution failed. ");
      }
      return result;
    }
    
    /// <summary>
    /// G01ZU computes bounds for the required result of Pearson curve probabilities
    /// with non-standardized variate.
    /// </summary>
    /// <param name='rkappa'> 
    /// The probability that Q is greater than the required result.
    /// Constraint: 0.01 ≤ rkappa ≤ 10.0.
    /// </param>
    /// <param name='beta2'> 
    /// The probability that Q is less than the required result.
    /// Constraint: 0.0 ≤ beta2 ≤ 1.0.
    /// </param>
    /// <param name='mode'> 
    /// The mode for which bounds are required.
    /// </param>
    /// <param name='xl'> 
    /// bounds.
    /// </param>
    /// <param name='xu'> 
    /// bounds.
    /// </param>
    /// <param name='rcomm'> 
    /// Communication array, required by other routines in the
    /// chapter for subsequent calculations.
    /// </param>
    /// <param name='ifail'> 
    /// ifail = 0 unless the function detects an error (see Section 5).
    /// </param>
    /// \include G01ZU_ex.cs
    /// \include G01ZU_ex.xml_out
    public static void g01zu(double rkappa
                           ,double beta2
                           ,int    mode
                           ,out double xl
                           ,out double xu
                           ,double [] rcomm
                           ,out int ifail)
    {
      // xl and xu are set so they hold 0.0 if the native call never runs.
      xl = 0.0;
      xu = 0.0;
      ifail = 0;
      byte[] errbuf = new byte[200];
      int errbuf_len = 200;
      try
      {
        // g01zu takes no option strings, so errbuf_len is the only length passed. On the 64-bit
        // entry point it comes after ifail.
        ifail = 1;
    if ( System.IntPtr.Size == 4 )
    {
    G01ZUFT32(ref rkappa, ref beta2, ref mode, out xl, out xu, rcomm, errbuf, errbuf_len, ref ifail);
}
    else
    {
    G01ZUFT64(ref rkappa, ref beta2, ref mode, out xl, out xu, rcomm, errbuf, ref ifail, errbuf_len);
}

if ( ifail != 0 ) {
      string str = "";
      string name = "g01zu";
      System.Text.Encoding enc = new System.Text.ASCIIEncoding();
      string errorMessage;
      errorMessage = enc.GetString(errbuf);
      // The same token layout is used as in the other routines.
      System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
      System.Text.RegularExpressions.MatchCollection mc = r.Matches(errorMessage);
      int m_count = mc.Count;
      if(ifail == -399)
      {
        str = string.Format(
 @"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under ZENTARA|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
"
        , new object[0]);
      }
      else if(m_count > 2) {
          // A non-numeric code token makes Int32.Parse throw, which is reported as -9000.
          string c = mc[1].Value;
          int j = Int32.Parse(c);
            if ( c == "99995" && m_count == 3 && ifail == 2 ) {
                str = string.Format(
@"Initialization abandoned due to an internal error."
, new object[0]);} else
            if ( c == "99996" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, beta2 = {0}.
 Constraint: beta2 <= 1.0."
, (object)mc[3].Value);} else
            if ( c == "99997" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, beta2 = {0}.
 Constraint: beta2 >= 0.0."
, (object)mc[3].Value);} else
            if ( c == "99998" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, rkappa = {0}.
 Constraint: rkappa <= 10.0."
, (object)mc[3].Value);} else
            if ( c == "99999" && m_count == 4 && ifail == 1 ) {
                str = string.Format(
@"On entry, rkappa = {0}.
 Constraint: rkappa >= 0.01."
, (object)mc[3].Value);}
      }
      // The warning is printed whenever ifail is nonzero, with str empty if no known message
      // matched.
      PrintManager.Warning("\n  Message " + "\n" + (str) + "\n    Call to    " + name + " returned with ifail = " + ifail + "\n");
    }
    }
    catch (SelteRia myException)
      {  ifail = myException.ErrorNumber;
string name = "g01zu";
         PrintManager.Warning("\n  Message : " + myException.Message+"\n   Call to   " + name + " returned with ifail " + ifail + "\n");
      }
    catch(System.Exception myException)
      { ifail = -9000;
        string name = "g01zu";
         PrintManager.Warning("\n  Message : " + myException.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
       }
  }
    
}
}
