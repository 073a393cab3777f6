using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace TalteRia
{
    /// <summary>
    /// Static wrappers that reshape .NET arrays for a native numerical library and turn its status
    /// codes into warnings and an ifail value.
    /// </summary>
    public static class G03
    {
        /// <summary>
        /// G03AA calculates principal component analysis, with the option of
        /// Normalizing Transformation.
        /// </summary>
        /// <param name="matrix">Character string that specifies whether the SSCP, 
        /// correlation or variance-covariance matrix used in the principal 
        /// component analysis is to be calculated.
        /// matrix='S'
        /// The SSCP matrix is to be used.
        /// matrix='C'
        /// The correlation matrix is to be used.
        /// matrix='V'
        /// The variance-covariance matrix is to be used.
        /// Constraint, matrix='S', 'C' or 'V'.</param>
        /// <param name="std">Character string indicating whether standardization is to be
        /// carried out.
        /// std='N'
        /// No standardization should take place.
        /// std='S'
        /// Variables are standardized to have mean zero. Constraint, std='N' or 'S'.</param>
        /// <param name="weight">Character string indicating whether weights are to be used.
        /// weight='U'
        /// Use unit weights.
        /// weight='W'
        /// Weights are to be supplied in wt.
        /// Constraint, weight='U' or 'W'.</param>
        /// <param name="x">the array of independent variables .</param>
        /// <param name="isx">isx[j-1]
        /// Indicates whether variable j is to be included in the principal component 
        /// analysis.
        /// Constraint, isx[j-1] >= 0, for j = 1, 2, ..., m.</param>
        /// <param name="n">the effective number of observations.
        /// Constraint, n >= 2.</param>
        /// <param name="m">the number of independent variables.
        /// Constraint, m >= 1.</param>
        /// <param name="s">The standard deviations of the m variables are stored in 
        /// s[j-1] for j = 1, 2, ..., m.
        /// Constraint, s[j-1] > 0.0, for j = 1, 2, ..., m.</param>
        /// <param name="wt">If weight='W', the weights to be used in the principal component 
        /// analysis. If weight='U', wt is not referenced.
        /// Constraint, wt[i-1] >= 0.0, for i = 1, 2, ..., n.</param>
        /// <param name="nvar">the number of variables included in the principal component 
        /// analysis, i.e., nvar equals the number of values in isx greater than zero. 
        /// Constraint, 1 <= nvar <= m.</param>
        /// <param name="e">first nvar rows
        /// Normalized coefficients of the principal components. The ith 
        /// principal component, zi, i = 1, 2, ..., nvar, is defined as:
        /// 
        /// zi = Sum from 
        /// j = 1 to nvar   (eij xj)
        /// where xj is the jth independent variable, so that:
        /// 
        /// pij = ei/sqroot(li)   (j = 1, 2, ... , nvar, for i = 1, 2, ..., nvar) , 
        /// pij is the correlation between xj and zi.
        /// Eigenvalues, li, of the correlation or SSCP or variance-covariance matrices. 
        /// The principal components, zi 
        /// (i = 1, 2, ..., nvar), are ordered in the same way as the eigenvalues. 
        /// Note that the last row of e contains the eigenvalues.
        /// last row
        /// Eigenvalues, li, of the correlation or SSCP or variance-covariance matrices
        /// The first nvar elements of the last row of e contain the eigenvalues. 
        /// The principal components, zi (i = 1, 2, ..., nvar),
        /// are ordered in the same way as the eigenvalues.</param>
        /// <param name="p">The correlations, pij, between the jth independent variable
        /// xj : j = 1, 2, ..., nvar;
        /// and the ith principal component
        /// zi : i = 1, 2, ..., nvar.
        /// Constraint, first dimension of array p >= nvar.</param>
        /// <param name="v">The eigenvectors of the variance-covariance matrix are stored in the first 
        /// nvar columns.
        /// Constraint, first dimension of array v >= n.</param>
        /// <param name="ifail">ifail = 0 unless the function detects an error (see [Error conditions]).
        /// ifail = 1
        /// On entry, matrix is not valid: matrix = value.
        /// Constraint, matrix = 'S', 'C' or 'V'.
		/// On entry, std is not valid: std = value.
        /// Constraint, std = 'N' or 'S'.
        /// On entry, weight is not valid: weight = value.
        /// Constraint, weight = 'U' or 'W'.
        /// On entry, n = value.
        /// Constraint, n >= 2.
        /// On entry, m = value.
        /// Constraint, m >= 1.
        /// On entry, nvar = value.
        /// Constraint, nvar >= 1.
        /// On entry, nvar = value and m = value.
        /// Constraint, nvar <= m.
        /// On entry, n = value and nvar = value.
        /// Constraint, n > nvar.
        /// On entry, first dimension of array e = value and nvar = value.
        /// Constraint, first dimension of array e >= nvar.
        /// On entry, first dimension of array p = value and nvar = value.
        /// Constraint, first dimension of array p >= nvar.
        /// On entry, first dimension of array v = value and n = value.
        /// Constraint, first dimension of array v >= n.
        /// On entry, first dimension of array x = value and n = value.
        /// Constraint, first dimension of array x >= n.
        /// ifail = 2
        /// On entry, wt[(value)-1] < 0.0.
        /// ifail = 3
        /// On entry, value values in isx > 0 there should be nvar = value 
        /// Number of selected variables >= effective number of observations.
        /// ifail = 4
        /// On entry, s[(value)-1] <= 0.0.
        /// ifail = 5
        /// SVD failed to converge.
        /// ifail = 6
        /// All eigenvalues are zero.
        /// ifail = -399
        /// Your licence key may have expired or may not have been installed correctly. 
        /// ifail = -999
        /// Dynamic memory allocation failed.  
        /// </param>
        #region G03AAFT
        /// <summary>
        /// native declaration of G03AAFT
        /// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint = "G03AAFT", CallingConvention = CallingConvention.Winapi)]
        private static extern
            void G03AAFT32(ref int sorder, byte[] matrix, int matrix_len, byte[] std, int std_len, byte[] weight, int weight_len, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] isx, [In, Out] double[] s, [In] double[] wt, ref int nvar, [Out] double[,] e, ref int lde, [Out] double[,] p, ref int ldp, [Out] double[,] v, ref int ldv, [In] double[] wk, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// native declaration of G03AAFT makes the call to native functions
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "G03AAFT", CallingConvention = CallingConvention.Winapi)]
        private static extern
            void G03AAFT64(ref int sorder, byte[] matrix, byte[] std, byte[] weight, ref int n, ref int m, [In] double[,] x, ref int ldx, [In] int[] isx, [In, Out] double[] s, [In] double[] wt, ref int nvar, [Out] double[,] e, ref int lde, [Out] double[,] p, ref int ldp, [Out] double[,] v, ref int ldv, [In] double[] wk, byte[] errbuf, ref int ifail, long matrix_len, long std_len, long weight_len, long errbuf_len);

        /// <summary>
        /// Principal component analysis through the native routine. It normalizes the three option
        /// letters and checks the size of x. It then copies x into the native layout, calls the
        /// routine for the process bitness, and reports any nonzero ifail as a warning. Finally it
        /// copies e, p and v back in row-major order. Errors never propagate as exceptions: every
        /// failure ends up in ifail and a warning.
        /// </summary>
        public static void g03aa(String matrix, String std, String weight, int n, int m, double[,] x, int[] isx, double[] s, double[] wt, int nvar, double[,] e, double[,] p, double[,] v, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            // Buffer the native routine fills with its error text. Its length is passed along, so
            // the two values must stay equal.
            errbuf = new byte[200];
            errbuf_len = 200;

            int sorder, matrix_len, n1, ldx;
            double[] wk;
            byte[] matrix_b, std_b, weight_b;
            int std_len, weight_len, lde, ldp, ldv;
            double[,] e1, p1, v1, x1;
            string errorinfo, errorfunc;
            System.Text.ASCIIEncoding errapi;
            String errapimessage;
            MatchCollection listcheck;
            int listcount;
            String firstvalue;
            int itemp;
            int i, j, itest, jtest;

            try
            {
                // An empty option string becomes a single blank, so the native routine always
                // receives exactly one byte. A blank matches none of the allowed letters and comes
                // back as ifail = 1. Only the first character of a longer string is used,
                // upper-cased, so "corr" is passed as 'C'. A null string throws and leads to ifail
                // = -9000.
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }

                if (std.Length == 0)
                {
                    std = " ";
                }
                else
                {
                    std = std.Substring(0, 1).ToUpper();
                }

                if (weight.Length == 0)
                {
                    weight = " ";
                }
                else
                {
                    weight = weight.Substring(0, 1).ToUpper();
                }


                // The leading dimensions come from the sizes, not from the caller's arrays. e and
                // p use nvar and v uses n, so each output's first dimension must be at least that
                // value when copied back.
                lde = nvar;
                ldp = nvar;
                ldv = n;

                matrix_len = 1;
                sorder = 1;
                matrix_b = new byte[matrix_len];
                // Each option is passed as a one-byte array whose length is given separately, not
                // as a terminated string.
                matrix_b = MelraFen.GetByteArrayFromString(matrix, matrix_len, matrix_b);
                std_len = 1;
                std_b = new byte[std_len];
                std_b = MelraFen.GetByteArrayFromString(std, std_len, std_b);
                weight_len = 1;
                weight_b = new byte[weight_len];
                weight_b = MelraFen.GetByteArrayFromString(weight, weight_len, weight_b);
                // The row count of x and its leading dimension both equal n.
                n1 = n;
                ldx = n1;
                // A one-element work array is passed to the native routine.
                wk = new double[1];

                // The size checks on x are skipped only when x is empty and m is 1. Any other call
                // needs at least n rows and m columns.
                if (x.Length != 0 || m != 1)
                {
                    if (x.GetLength(0) < n1)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (n1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                    }

                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                    }

                }

                // The native routine reads x in the transposed layout, so x1 is sized [m, n1] and
                // filled with x1[j, i] = x[i, j]. For n = 3 and m = 2, x[2, 1] lands in x1[1, 2].
                // Only the first n rows and m columns of x are copied, even when x is larger.
                x1 = new double[m, n1];
                // If x has a zero dimension, no copy is made and x1 stays all zeros.
                if ((x.GetLength(0) > 0) && (x.GetLength(1) > 0))
                {
                    for (i = 0; i < n1; i++)
                    {
                        for (j = 0; j < m; j++)
                        {
                            x1[j, i] = x[i, j];
                        }
                    }
                }

                if (lde < 0)
                {
                    throw new SelteRia("Invalid dimension for array e : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                if (nvar < 0)
                {
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                if (ldp < 0)
                {
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                if (nvar < 0)
                {
                    throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                if (ldv < 0)
                {
                    throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                // Allocate memory for array arguments
                e1 = new double[6, lde];
                p1 = new double[nvar, ldp];
                v1 = new double[nvar, ldv];

                // This value of ifail is the one handed to the native routine on entry, and the
                // routine overwrites it with its status.
                ifail = 1;
                // A 4-byte IntPtr means a 32-bit process. The two native entry points take the
                // same data but differ in where the string lengths go. The 32-bit one takes each
                // length as an int right after its buffer. The 64-bit one takes them as longs at
                // the end of the list, so the argument order of each call must match its own
                // declaration.
                if (IntPtr.Size == 4)
                {
                    G03AAFT32(ref sorder, matrix_b, matrix_len, std_b, std_len, weight_b, weight_len, ref n, ref m, x1, ref ldx, isx, s, wt, ref nvar, e1, ref lde, p1, ref ldp, v1, ref ldv, wk, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    G03AAFT64(ref sorder, matrix_b, std_b, weight_b, ref n, ref m, x1, ref ldx, isx, s, wt, ref nvar, e1, ref lde, p1, ref ldp, v1, ref ldv, wk, errbuf, ref ifail,matrix_len, std_len, weight_len, errbuf_len);
                }

                if (ifail != 0)
                {
                    errorinfo = "";
                    errorfunc = "g03aa";
                    errapi = new System.Text.ASCIIEncoding();
                    // The buffer is decoded as ASCII, and its unused zero bytes end up in the
                    // string as NUL characters.
                    errapimessage = errapi.GetString(errbuf);
                    // The native message is split into runs of letters, digits, '-', '.' and '+'.
                    // Token 1 picks the message, tokens 3 and 4 are the values put into it, and
                    // the token count must match the message's shape exactly. Trailing zero bytes
                    // of errbuf are not matched, so they never count as tokens.
                    listcheck = Regex.Matches(errapimessage, @"[a-zA-Z0-9---.\+]+");
                    listcount = listcheck.Count;
                    // The -399 code has its own text and is tested before the token parsing, so it
                    // is reported even when the buffer holds no tokens.
                    if (ifail == -399)
                    {
                        errorinfo = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n" );
                    }
                    else if (listcount > 2)
                    {
                        firstvalue = listcheck[1].Value;
                        // A second token that is not an integer makes Int32.Parse throw, and the
                        // general catch then sets ifail to -9000 in place of the native code.
                        itemp = Int32.Parse(firstvalue);
                        if ((firstvalue == "99990") && (listcount == 4) && (ifail == 2))
                        {
                            errorinfo = String.Format("On entry, wt[({0})-1] < 0.0." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99991") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, std is not valid: std = '{0}'." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99982") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, nvar = {0} and m = {1}.\n Constraint: nvar <= m." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99992") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, weight is not valid: weight = '{0}'." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99983") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, nvar = {0}.\n Constraint: nvar >= 1." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99984") && (listcount == 3) && (ifail == 6))
                        {
                            errorinfo = String.Format("All eigenvalues are zero." );
                        }
                        else if ((firstvalue == "99993") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, matrix is not valid: matrix = '{0}'." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99994") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, first dimension of array e = {0} and nvar = {1}.\n Constraint: first dimension of array e >= nvar." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99985") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, n = {0} and nvar = {1}.\n Constraint: n > nvar." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99986") && (listcount == 3) && (ifail == 5))
                        {
                            errorinfo = String.Format("SVD failed to converge." );
                        }
                        else if ((firstvalue == "99995") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, first dimension of array p = {0} and nvar = {1}.\n Constraint: first dimension of array p >= nvar." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99987") && (listcount == 4) && (ifail == 4))
                        {
                            errorinfo = String.Format("On entry, s[({0})-1] <= 0.0." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99996") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, first dimension of array v = {0} and n = {1}.\n Constraint: first dimension of array v >= n." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99988") && (listcount == 3) && (ifail == 3))
                        {
                            errorinfo = String.Format("Number of selected variables >= effective number of observations." );
                        }
                        else if ((firstvalue == "99997") && (listcount == 5) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99989") && (listcount == 5) && (ifail == 3))
                        {
                            errorinfo = String.Format("On entry, {0} values in isx > 0\nthere should be nvar = {1}." , listcheck[3].Value, listcheck[4].Value);
                        }
                        else if ((firstvalue == "99998") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, n = {0}.\n Constraint: n >= 2." , listcheck[3].Value);
                        }
                        else if ((firstvalue == "99999") && (listcount == 4) && (ifail == 1))
                        {
                            errorinfo = String.Format("On entry, m = {0}.\n Constraint: m >= 1." , listcheck[3].Value);
                        }
                        else  if ((listcount == 3) && (ifail == -999))
                        {
                            errorinfo = String.Format("Dynamic memory allocation failed." );
                        }
                    }

                    // The warning is printed for every nonzero ifail. When no branch matched,
                    // errorinfo stays empty and only the function name and ifail appear.
                    PrintManager.Warning("\n  Message \n" + errorinfo + "\n    Call to    " + errorfunc + " returned with ifail = " + ifail + "\n");
                }

                // The output arrays are checked only after the native call has run. A too-small e,
                // p or v therefore throws here and replaces the native ifail with -4000, and the
                // results already computed are not copied back.
                if (e.GetLength(0) < lde)
                {
                    throw new SelteRia("Invalid dimension for array e : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
                }

                if (lde < 0)
                {
                    throw new SelteRia("Invalid dimension for array e : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                }

                if ((e.GetLength(0) > 0) && (e.GetLength(1) > 0))
                {
                    for (itest = 0; itest < lde; itest++)
                    {
                        for (jtest = 0; jtest < 6; jtest++)
                        {
                            // Row itest of e gets column itest of e1, undoing the transposed
                            // layout. Only the first lde rows of e are written.
                            e[itest, jtest] = e1[jtest, itest];
                        }
                    }
                }

                // As with x, the checks are skipped only for an empty p together with nvar = 1.
                if ((p.Length != 0) || (nvar != 1))
                {
                    if (p.GetLength(0) < ldp)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (p.GetLength(1) < nvar)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (ldp < 0)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                    }

                    if (nvar < 0)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                    }
                }

                if ((p.GetLength(0) > 0) && (p.GetLength(1) > 0))
                {
                    for (itest = 0; itest < ldp; itest++)
                    {
                        for (jtest = 0; jtest < nvar; jtest++)
                        {
                            // p receives an nvar-by-nvar block, transposed back from p1.
                            p[itest, jtest] = p1[jtest, itest];
                        }
                    }
                }

                // v is checked the same way. It needs at least n rows and nvar columns.
                if ((v.Length != 0) || (nvar != 1))
                {
                    if (v.GetLength(0) < ldv)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (v.GetLength(1) < nvar)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
                    }

                    if (ldv < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
                    }

                    if (nvar < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
                    }
                }

                if ((v.GetLength(0) > 0) && (v.GetLength(1) > 0))
                {
                    for (itest = 0; itest < ldv; itest++)
                    {
                        for (jtest = 0; jtest < nvar; jtest++)
                        {
                            // v receives the first nvar columns for each of the n observations,
                            // transposed back from v1.
                            v[itest, jtest] = v1[jtest, itest];
                        }
                    }
                }
            }
            catch (SelteRia ex)
            {
                // A SelteRia carries its own number into ifail. The size checks here all use
                // -4000.
                ifail = ex.ErrorNumber;
                errorfunc = "g03aa";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n   Call to   " + errorfunc + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception, such as a null array or a parse failure, is reported as
                // ifail = -9000.
                ifail = -9000;
                errorfunc = "g03aa";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + errorfunc + " returned with ifail -9000, execution failed. ");
            }
        }
        #endregion
    }
}
