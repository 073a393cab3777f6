using System;
using System.Text;
using TalteRia;

namespace TalteRia
{
    public static partial class G02
    {
        /// <summary>
        /// g02gc fits a generalized linear model.
        /// </summary>
        /// <param name="link">
        /// LINK must specify the link function to be used.
        /// 
        /// If LINK = 'I' there is no link function, i.e., the update to the linear predictor
        /// is the fitted values.
        /// If LINK = 'L' there is a log link function.
        /// If LINK = 'E' the exponent link is used, with the power given in A.
        /// </param>
        /// <param name="mean">
        /// MEAN must specify whether the linear predictor includes a mean term.
        /// 
        /// MEAN = 'M', if the linear predictor includes a mean term.
        /// MEAN = 'Z', if the linear predictor does not include a mean term.
        /// 
        /// A mean term is always included in the calculation of `DEV'.
        /// </param>
        /// <param name="offset">
        /// OFFSET must specify whether an offset is to be used.
        /// If OFFSET = 'Y', then a vector of offset values must have been set.
        /// If OFFSET = 'N', then there is no offset.
        /// </param>
        /// <param name="weight">
        /// WEIGHT must specify whether weights are to be used.
        /// 
        /// WEIGHT = 'U', if no weights are used, in which case WT is not referenced.
        /// WEIGHT = 'W', if weights are used, in which case WT must be already set to the weights.
        /// </param>
        /// <param name="n">
        /// N, the number of observations.
        /// Constraint: N >= 2.
        /// </param>
        /// <param name="x">
        /// x[nx,m](nx >= n) must contain the matrix of m independent variables.
        /// The ith column must contain the ith independent variable for the model, X_i, for i = 1,2,…,m.
        /// 
        /// If the mean value is not fitted then X0 (see Section [Description]) must be included in `X'
        /// and in this case the first independent variable must be constant.
        /// That is, X0_i = 1 for i = 1,2,…,n.
        /// 
        /// Only the elements corresponding to those variables included by the `ISX' array in the fitted model,
        /// and the first X0_i if `MEAN' = 'Z', are referenced.
        /// </param>
        /// <param name="m">
        /// M, the total number of independent variables.
        ///
        /// Constraint: M >= 1.
        /// </param>
        /// <param name="isx">
        ///  isx[m] must be set to indicate which variables are in the regression model.
        ///
        /// If ISX_j > 0, X_j is in the model. Also the variables are entered in the model in
        /// the order X_1, X_2, …, X_(m) for those where ISX_j > 0.
        ///
        /// ISX_j < 0 For those variables where ISX_j < 0 the order is the same but, if a
        /// variable cannot add predictive power to that of variables already in the model
        /// (collinearity), the variable is left out of the model.
        ///
        /// Note: the array must be such that `ISX' > 0 for exactly `IP'-1 values of j,
        /// or `ISX' < 0 for at least `IP'-1 values of j.
        ///
        /// If the mean term is not fitted, the variables in the regression must include X0,
        /// which must be added as the first variable in the model (it is not counted among the m variables).
        /// `ISX'' must be set such that `ISX'_1 > 0 and X_1 is the column of ones.
        /// </param>
        /// <param name="ip">
        /// IP is p, the number of regression variables included in the model. The total
        /// number of variables in the model, including a mean term (X0) if present.
        ///
        /// p = 1 + sum (from j = 1 to M) ISX_j, if ISX_j > 0;
        ///
        /// p >= 1 + sum (from j = 1 to M) ISX_j, if ISX_j < 0.
        /// </param>
        /// <param name="y">
        /// y[n] must contain the observations on the dependent variate.
        /// </param>
        /// <param name="wt">
        /// wt[n] must contain values to be used to weight the cases; these values must be >= 0.
        /// For example WT_i is proportional to the reciprocal of the variance of the ith
        /// observation. Observations with WT_i = 0 do not contribute to the weighted sum of squares.
        ///
        /// If no weighting is required, wt[0] can be supplied as any array, e.g., y.
        /// </param>
        /// <param name="a">
        /// A, the power used with the exponent link (`LINK' = 'E').
        /// Constraint: if `LINK' = 'E', A != 0.0.
        /// </param>
        /// <param name="dev">
        /// DEV contains the value of the deviance for the fitted model.
        /// </param>
        /// <param name="idf">
        /// IDF contains the degrees of freedom associated with the deviance for the model which has been fitted.
        /// </param>
        /// <param name="b">
        /// b[ip] contains the vector of p estimates given by the model fitted, β_1,β_2,…,β_p, i.e.,
        /// with the first element containing the constant term, if fitted.
        /// </param>
        /// <param name="irank">
        /// Unless `LINK' = 'I', `IRANK' contains the rank of the variables used in the model that was fitted,
        /// otherwise it contains 0.
        /// Note: if  0 < `IRANK' < `IP', indicating that the model includes one or more linearly dependent variables,
        /// then the last `IP' – `IRANK'  elements of B, SE and the rows and columns and the
        /// first `IRANK' elements of `COV'  returned by g02gc are set to zero.
        /// </param>
        /// <param name="se">
        /// se[ip] contains the standard errors of the parameter estimates given in b.
        /// </param>
        /// <param name="cov">
        /// cov[ip*(ip+1)/2] the parameter estimates.
        /// Thus the variance of the estimate contained in b_j is stored in cov[(j(j-1)/2) + j-1]
        /// and the covariance of the estimates contained in b_i and b_j is contained in
        /// cov[(i(i - 1)/2) + j-1] (and also in cov[((j(j - 1)/2) + i-1]).
        /// Note: if  0 < `IRANK' < `IP', indicating that the model includes one or more
        /// linearly dependent variables, then the last `IP' – `IRANK' elements of `B', `SE'
        /// and the rows and columns and the first `IRANK' elements of COV returned by g02gc are set to zero.
        /// </param>
        /// <param name="v">
        /// The upper triangular part of the v[n, ip+7] contains the 'R matrix of the QR
        /// factorization of the independent variables. Column j contains the transformed
        /// variate associated with β_j, except that in the case of a linearly dependent variable
        /// the column contains the transformed variate associated with the linear dependencies,
        /// v[:, ip+2] contains the transformed offset, v[:, ip+3] contains the current
        /// linear predictor, v[:, ip+4] contains the derivative of the linear predictor with
        /// respect to the mean, v[:, ip+5] contains the adjusted dependent variable,
        /// v[:, ip+6] contains the diagonal elements of the hat matrix and v[:, ip+7]
        /// contains the values to be used to weight the observations in the irls loop.
        /// </param>
        /// <param name="tol">
        /// tol must be set to the tolerance of relative precision to be used to assess
        /// convergence of the iterative procedure for estimating β.  The iterative procedure
        /// is deemed to have converged if 
        /// (|Sk-Sk-1|/|Sk|+eps <= tol,
        /// where Sk is the residual sum of squares for the kth iteration.
        /// If tol <= 10 X machine precision ('X02AJC/X02AKC), then tol is reset to 10 X machine precision.
        ///
        /// Constraint: TOL >= 0.0.
        /// </param>
        /// <param name="maxit">
        /// MAXIT must specify the maximum number of iterations to be carried out in the iterative procedure.
        ///
        /// Constraint: MAXIT >= 0.
        /// </param>
        /// <param name="iprint">
        /// `IPRINT' must specify after how many iterations `NAG_name' is to display the value of the
        /// deviance associated with the current iteration.
        ///
        /// If `IPRINT' >= 0 the deviance is displayed after `IPRINT' iterations, and also
        /// after any step-halving iteration.
        ///
        /// If `IPRINT' < 0, no output is provided during the IRLS.
        /// </param>
        /// <param name="eps">
        /// The machine precision.
        /// </param>
        /// <param name="ifail">
        /// IFAIL = 0 unless the routine detects an error.
        /// </param>
        public static void g02gc(string link, string mean, string offset, string weight,
                  int n, double[,] x, int m, int[] isx,
                  int ip, double[] y, double[] wt, double a,
                  out double dev, out int idf, double[] b,
                  out int irank, double[] se, double[] cov, double[,] v,
                  double tol, int maxit, int iprint, double eps, out int ifail)
        {
            // The out values are set before the try block so every exit path, including a caught
            // exception, leaves dev, idf and irank at zero rather than undefined.
            dev = 0.0;
            idf = 0;
            irank = 0;
            // ifail stays 0 only if the native call reports success; argument checks and the catch
            // blocks below overwrite it with a negative code such as -4000 or -9000.
            ifail = 0;	

            try
            {
                // variables and arrays for g02gc
                byte[] nag_enum_arg_buffer = new byte[200];
                int nag_enum_arg_buffer_len = 200;

                // Each option string is cut to its first character and upper-cased, so "log" and
                // "L" both select the same link. An empty string becomes a single space so the
                // native routine receives one character and rejects it as an invalid option
                // instead of reading past the end.
                if (link.Length == 0)
                    link = " ";
                else
                    link = link.Substring(0, 1).ToUpper();
                if (mean.Length == 0)
                    mean = " ";
                else
                    mean = mean.Substring(0, 1).ToUpper();

                if (offset.Length == 0)
                    offset = " ";
                else
                    offset = offset.Substring(0, 1).ToUpper();

                if (weight.Length == 0)
                    weight = " ";
                else
                    weight = weight.Substring(0, 1).ToUpper();

                // This value and nag_wp are passed by reference to the native routine unchanged on
                // every call; they are not derived from any argument.
                int npr_type_enum = 6;
                int nag_wp = 1; // Working precision 64 bit (double)   

                byte[] nag_byte_link;
                byte[] nag_byte_mean;
                byte[] nag_byte_offset;
                byte[] nag_byte_weight;

                byte[] nag_link_vals = new byte[1];
                // Each option is passed as exactly one byte, matching the lengths of 1 declared
                // below for the native string-length arguments.
                nag_byte_link = MelraFen.GetByteArrayFromString(link, 1, nag_link_vals);
                byte[] nag_mean_vals = new byte[1];
                nag_byte_mean = MelraFen.GetByteArrayFromString(mean, 1, nag_mean_vals);
                byte[] nag_offset_vals = new byte[1];
                nag_byte_offset = MelraFen.GetByteArrayFromString(offset, 1, nag_offset_vals);
                byte[] nag_weight_vals = new byte[1];
                nag_byte_weight = MelraFen.GetByteArrayFromString(weight, 1, nag_weight_vals);

                // The leading dimension handed to the native code is n itself, so the transposed
                // copy of x holds exactly n rows even when the caller's array has more.
                int m_x0_dim1 = n;

                // lengths of the option strings
                int nag_link_len = 1;
                int nag_mean_len = 1;
                int nag_offset_len = 1;
                int nag_weight_len = 1;

                // The check is skipped only when x is empty and m is 1. Otherwise x must have at
                // least n rows and m columns, for example n = 10 and m = 3 needs x of at least
                // [10,3].
                if ((x.Length != 0) || (m != 1))
                {
                /* x.GetLength (0) returns the first dimension of x array
                    x.GetLength(1) returns the second dimenson of x array. */
                    if (x.GetLength(0) < m_x0_dim1)
                    {
                        // The first-dimension test runs before the negativity tests, so a negative
                        // n with a nonempty x is already caught here as too small only if x has
                        // fewer rows. Otherwise the later branch reports it.
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (m_x0_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    else if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copy from C 2D memory of .NET to Fortran 2D memory of .NET    
                // This sorts out the issue of .NET memory between C# and fortran 
                // and also Column Major and Row Major orders
                //------------------------------------------------------------------------

                double[,] tempX_nagArray = new double[m, m_x0_dim1];
                // x is transposed into a [m, n] array so that its row-major layout in memory
                // matches the column-major layout the native routine expects. Element (i, j) ends
                // up at offset j*n + i.
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (int i = 0; i < m_x0_dim1; i++)
                    {
                        for (int j = 0; j < m; j++)
                        {
                            tempX_nagArray[j, i] = x[i, j];
                        }
                    }
                }
                //------------------------------------------------------------------------

                int nv_ldv = n;
                // v needs ip + 7 columns: ip for the factorization and seven extra columns for the
                // offset, linear predictor, derivative, weights, hat diagonal and adjusted
                // variable. For example ip = 4 needs v of at least [n, 11].
                int nv_dim1 = ip + 7;
                if ((v.Length != 0) || (ip + 7 != 1))
                {
                    /* v.GetLength (0) returns the first dimension of v array
                    v.GetLength(1) returns the second dimenson of v array. */
                    if (v.GetLength(0) < nv_ldv)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (v.GetLength(1) < nv_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (nv_ldv < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    else if (nv_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copy from C 2D memory of .NET to Fortran 2D memory of .NET    
                // This sorts out the issue of .NET memory between C# and fortran 
                // and also Column Major and Row Major orders
                //------------------------------------------------------------------------

                double[,] tempV_nagArray = new double[nv_dim1, nv_ldv];
                // v is copied in as well as out because the native routine is given its existing
                // contents, for instance a transformed offset stored in it before the call.
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                {
                    for (int i = 0; i < nv_ldv; i++)
                    {
                        for (int j = 0; j < nv_dim1; j++)
                        {
                            tempV_nagArray[j, i] = v[i, j];
                        }
                    }
                }
                //------------------------------------------------------------------------

                if ((ip * ip + 3 * ip + 22) / 2 < 0)
                {
                    throw new SelteRia("The expression (ip*ip + 3*ip + 22) / 2 evaluates to a negative value", -8000);
                }
                // The workspace size grows with the square of ip. For ip = 4 it is (16 + 12 + 22)
                // / 2 = 25 doubles. The negativity test above only triggers if the int arithmetic
                // overflows.
                double[] nag_work = new double[((ip * ip + 3 * ip + 22) / 2)];

                // ifail is set to 1 on input, which is the value the native routine is given
                // before it reports its own outcome.
                ifail = 1;

                // The pointer size selects the 32-bit or 64-bit native entry point. The two differ
                // in argument order: the 32-bit form puts each string length right after its
                // string, while the 64-bit form puts all lengths at the end.
                if (System.IntPtr.Size == 4)
                {
                    G02GCFT32(ref nag_wp,
                              PrintManager.Message,
                              PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                              nag_byte_link, nag_link_len,
                              nag_byte_mean, nag_mean_len,
                              nag_byte_offset, nag_offset_len,
                              nag_byte_weight, nag_weight_len,
                              ref n, tempX_nagArray, ref m_x0_dim1,
                              ref m, isx, ref ip, y, wt, ref a, out dev, out idf, b,
                              out irank, se, cov, tempV_nagArray, ref nv_ldv,
                              ref tol, ref maxit, ref iprint, ref npr_type_enum, ref eps, nag_work,
                              nag_enum_arg_buffer, nag_enum_arg_buffer_len, ref ifail);
                }
                else
                {
                    G02GCFT64(ref nag_wp,
                              PrintManager.Message,
                              PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                              nag_byte_link, nag_byte_mean,
                              nag_byte_offset, nag_byte_weight,
                              ref n, tempX_nagArray, ref m_x0_dim1,
                              ref m, isx, ref ip, y, wt, ref a, out dev, out idf, b,
                              out irank, se, cov, tempV_nagArray, ref nv_ldv,
                              ref tol, ref maxit, ref iprint, ref npr_type_enum, ref eps, nag_work,
                              nag_enum_arg_buffer, ref ifail,
                              nag_link_len, nag_mean_len,
                              nag_offset_len, nag_weight_len, nag_enum_arg_buffer_len);
                }

                // Check for enum errors
                if (ifail != 0)
                {
                    string ifail_message;
                    string functionName = "g02gc";

                    /* Set up ASCII encoding class object and convert byte[] to an ASCII string */
                    System.Text.ASCIIEncoding ascEncodingObj = new System.Text.ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, including trailing zero bytes, which
                    // the regular expression below does not match.
                    string strMessage = ascEncodingObj.GetString(nag_enum_arg_buffer);

                    /* Use the regular expression class to extract the message information about the enum errors */
                    System.Text.RegularExpressions.MatchCollection matchStr =
                        System.Text.RegularExpressions.Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+");

                    int countMatchStr = matchStr.Count;

                    ifail_message = "";
                    // -399 is handled before the buffer is parsed because that case needs no
                    // tokens from it.
                    if (ifail == -399)
                    {
                        ifail_message = "Licence Key not found :\n" +
                        " The installation creates a 'Request or install license key' menu item \n" +
                        " under NAG|TalteRia for .NET in the program files menu.\n" +
                        " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                        " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
                    }
                    else if (countMatchStr > 2)
                    {
                        /* Second element is the error code in the Matches array */
                        string maxErrorStr = matchStr[1].Value;

                        // int.Parse throws if token 1 is not numeric, which sends control to the
                        // general catch and reports ifail as -9000 instead of the native code.
                        int.Parse(maxErrorStr);

                        /* Match the string number extracted by the regular expression with the list */
                        if (maxErrorStr == "99980" && countMatchStr == 4 && ifail == 7)
                        {
                              ifail_message = "IWLS failed to converge in maxit iterations: maxit = " + matchStr[3].Value + ".";
                        }
                        else if (maxErrorStr == "99981" && countMatchStr == 3 && ifail == 6)
                        {
                              ifail_message = "SVD solution failed to converge.";
                        }
                        else if (maxErrorStr == "99990" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, link is not valid: link = '" + matchStr[3].Value + "'.";
                        }
                        else if (maxErrorStr == "99982" && countMatchStr == 3 && ifail == 5)
                        {
                              ifail_message = "Fitted value is at the boundary.";
                        }
                        else if (maxErrorStr == "99991" && countMatchStr == 3 && ifail == 1)
                        {
                              ifail_message = "On entry, a = 0.0 and link = E.";
                        }
                        else if (maxErrorStr == "99983" && countMatchStr == 3 && ifail == 8)
                        {
                              ifail_message = "Rank of model has changed during iteration.";
                        }
                        else if (maxErrorStr == "99992" && countMatchStr == 4 && ifail == 3)
                        {
                              ifail_message = "On entry, ip incompatible with number of nonzero values of isx:\n ip = " + matchStr[3].Value + ".";
                        }
                        else if (maxErrorStr == "99993" && countMatchStr == 3 && ifail == 3)
                        {
                              ifail_message = "Number of requested x-variables greater than n.";
                        }
                        else if (maxErrorStr == "99984" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, eps = " + matchStr[3].Value + ".\n" + " Constraint: eps >= 0.0.";
                        }
                        else if (maxErrorStr == "99985" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, tol = " + matchStr[3].Value + ".\n" + " Constraint: tol >= 0.0.";
                        }
                        else if (maxErrorStr == "99994" && countMatchStr == 4 && ifail == 2)
                        {
                              ifail_message = "On entry, wt[(" + matchStr[3].Value + ")-1] < 0.0.";
                        }
                        else if (maxErrorStr == "99995" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, weight is not valid: weight = '" + matchStr[3].Value + "'.";
                        }
                        else if (maxErrorStr == "99986" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, maxit = " + matchStr[3].Value + ".\n" + " Constraint: maxit >= 0.";
                        }
                        else if (maxErrorStr == "99977" && countMatchStr == 4 && ifail == 3)
                        {
                              ifail_message = "On entry, isx[(" + matchStr[3].Value + ")-1] < 0.";
                        }
                        else if (maxErrorStr == "99996" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, mean is not valid: mean = '" + matchStr[3].Value + "'.";
                        }
                        else if (maxErrorStr == "99978" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, ip = " + matchStr[3].Value + ".\n" + " Constraint: ip >= 1.";
                        }
                        else if (maxErrorStr == "99987" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, offset is not valid: offset = '" + matchStr[3].Value + "'.";
                        }
                        else if (maxErrorStr == "99979" && countMatchStr == 3 && ifail == 9)
                        {
                              ifail_message = "Degrees of freedom for error are 0.";
                        }
                        else if (maxErrorStr == "99988" && countMatchStr == 5 && ifail == 1)
                        {
                              ifail_message = "On entry, first dimension of array v = " + matchStr[3].Value + " and n = " + matchStr[4].Value + ".\n" +
                              " Constraint: first dimension of array v >= n.";
                        }
                        else if (maxErrorStr == "99997" && countMatchStr == 5 && ifail == 1)
                        {
                              ifail_message = "On entry, first dimension of array x = " + matchStr[3].Value + " and n = " + matchStr[4].Value + ".\n" +
                              " Constraint: first dimension of array x >= n.";
                        }
                        else if (maxErrorStr == "99989" && countMatchStr == 4 && ifail == 4)
                        {
                              ifail_message = "On entry, y[(" + matchStr[3].Value + ")-1] < 0.0.";
                        }
                        else if (maxErrorStr == "99998" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, m = " + matchStr[3].Value + ".\n" + " Constraint: m >= 1.";
                        }
                        else if (maxErrorStr == "99999" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, n = " + matchStr[3].Value + ".\n" + " Constraint: n >= 2.";
                        }
                    }

                    // The warning is printed but not thrown, so execution continues and v is still
                    // copied back even after a native failure.
                    PrintManager.Warning("\n  Message \n" +
                    ifail_message + "\n" +
                    "    Call to    " + functionName +
                    " returned with ifail = " + ifail + "\n");
                }

                // Copy back from Fortran 2D memory of .NET to C 2D memory of .NET
                // This sorts out the issue of .NET memory between C# and fortran 
                // and also Column Major and Row Major orders
                //------------------------------------------------------------------------

                if ((v.Length != 0) || (ip + 7 != 1))
                {
                    /* v.GetLength (0) returns the first dimension of v array
                    v.GetLength(1) returns the second dimenson of v array. */
                    if (v.GetLength(0) < nv_ldv)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (v.GetLength(1) < nv_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (nv_ldv < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    else if (nv_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }

                // v is transposed back from the column-major temporary so the caller sees element
                // (i, j) as row i, column j. Only the first n rows and ip + 7 columns are written.
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                {
                    for (int i = 0; i < nv_ldv; i++)
                    {
                        for (int j = 0; j < nv_dim1; j++)
                        {
                            v[i, j] = tempV_nagArray[j, i];
                        }
                    }
                }
                //------------------------------------------------------------------------
            }
            catch (SelteRia ex)
            {
                // Dimension and size errors raised in this wrapper come back as their own negative
                // codes, for example -4000 or -8000, through ifail rather than as exceptions to
                // the caller.
                ifail = ex.ErrorNumber;
                string functionName = "g02gc";
                PrintManager.Warning("\n  Message : " + ex.Message +
                "\n   Call to   " + functionName +
                " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception, including a failed int.Parse or a problem loading the
                // native library, is turned into ifail = -9000 and a warning.
                ifail = -9000;
                string functionName = "g02gc";
                PrintManager.Warning("\n  Message : " + ex.Message +
                "\n    Call to   " + functionName +
                " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
