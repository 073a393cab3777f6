using System;
using System.Text;
using TalteRia;

namespace TalteRia
{
    public static partial class G02
    {
        /// <summary>
        /// g02gk computes the estimable function of a generalized linear model with fixed effects given in 'b'.
        /// </summary>
        /// <param name="ip">
        /// IP, the number of terms in the linear model [including the mean (intercept) term].
        /// </param>
        /// <param name="iconst">
        /// ICONST, the number of constraints applied to compute the estimates.
        /// </param>
        /// <param name="v">
        /// The upper triangular part of V must contain the 'R matrix from the QR factorization of
        /// the independent variables as returned by NAG_name. Thus, V is assumed to be of
        /// dimension (at least) (IP, IP+7).
        /// </param>
        /// <param name="c">
        /// C contains the estimated constraint applied to find IP regression coefficients.
        /// </param>
        /// <param name="b">
        /// B contains the estimate given by the model computed by using the estimable function of X alone.
        /// </param>
        /// <param name="s">
        /// S, the mean squared deviation of the fitted model.
        /// </param>
        /// <param name="se">
        /// SE contains the standard error of the estimates.
        /// </param>
        /// <param name="cov">
        /// The variance (V [LJ] = COV(J(J-1)/2+J)) of the estimate in LJ, and the covariance (Cov(L[I],L[J]) = COV(J(J-1)/2+I)) of the estimates (L[I], L[J]) contained in LI and LJ.
        /// </param>
        /// <param name="ifail">
        /// IFAIL = 0 unless the routine detects an error.
        /// </param>
        public static void g02gk(int ip, int iconst,
                  double[,] v, double[,] c, double[] b,
                  double s, double[] se, double[] cov, out int ifail)
        {
            ifail = 0;	

            try
            {
                // variables and arrays for g02gk
                byte[] nag_enum_arg_buffer = new byte[200];
                int nag_enum_arg_buffer_len = 200;

                int nag_wp = 1; // Working precision 64 bit (double)   

                // Unlike the fitting routines, v here needs only ip rows, because just the
                // upper-triangular R part is used. For ip = 4 that means v of at least [4, 11].
                int nv_ldv = ip;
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
                // The transposed copy of v goes in only; this routine never writes v back to the
                // caller.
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

                int k_c_dim1 = ip;
                // c is ip by iconst with leading dimension ip, for example ip = 5 and iconst = 2
                // needs c of at least [5, 2].
                int k_ldc = ip;

                // The check is skipped only when c is empty and iconst is 1.
                if ((c.Length != 0) || (iconst != 1))
                {
                    /* c.GetLength (0) returns the first dimension of c array
                    c.GetLength(1) returns the second dimenson of c array. */
                    if (c.GetLength(0) < k_c_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (c.GetLength(1) < iconst)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    else if (k_c_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    else if (iconst < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }


                // c is transposed to [iconst, ip] so its memory order is the column-major order
                // the native routine expects.
                double[,] tempC_nagArray = new double[iconst, k_c_dim1];
                // Copy from C 2D memory of .NET to Fortran 2D memory of .NET    
                // This sorts out the issue of .NET memory between C# and fortran 
                // and also Column Major and Row Major orders
                //------------------------------------------------------------------------

                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                {
                    for (int i = 0; i < k_c_dim1; i++)
                    {
                        for (int j = 0; j < iconst; j++)
                        {
                            tempC_nagArray[j, i] = c[i, j];
                        }
                    }
                }
                //------------------------------------------------------------------------

                if ((2 * ip * ip + ip * iconst + 2 * iconst * iconst + 4 * iconst) < 0)
                {
                    throw new SelteRia("The expression 2*ip*ip + ip*iconst + 2*iconst*iconst + 4*iconst evaluates to a negative value", -8000);
                }
                // For ip = 5 and iconst = 2 the workspace is 50 + 10 + 8 + 8 = 76 doubles. A
                // negative result can only come from int overflow.
                double[] nag_work = new double[((2 * ip * ip + ip * iconst + 2 * iconst * iconst + 4 * iconst))];

                ifail = 1;

                // The 64-bit entry point moves the buffer length after ifail, so the two calls
                // differ in argument order.
                if (System.IntPtr.Size == 4)
                {
                    G02GKFT32(ref nag_wp,
                              ref ip, ref iconst,
                              tempV_nagArray, ref nv_ldv,
                              tempC_nagArray, ref k_ldc,
                              b, ref s, se, cov, nag_work,
                              nag_enum_arg_buffer, nag_enum_arg_buffer_len, ref ifail);
                }
                else
                {
                    G02GKFT64(ref nag_wp,
                              ref ip, ref iconst,
                              tempV_nagArray, ref nv_ldv,
                              tempC_nagArray, ref k_ldc,
                              b, ref s, se, cov, nag_work,
                              nag_enum_arg_buffer, ref ifail, nag_enum_arg_buffer_len);
                }

                // Check for enum errors
                if (ifail != 0)
                {
                    string ifail_message;
                    string functionName = "g02gk";

                    /* Set up ASCII encoding class object and convert byte[] to an ASCII string */
                    System.Text.ASCIIEncoding ascEncodingObj = new System.Text.ASCIIEncoding();
                    string strMessage = ascEncodingObj.GetString(nag_enum_arg_buffer);

                    /* Use the regular expression class to extract the message information about the enum errors */
                    System.Text.RegularExpressions.MatchCollection matchStr =
                        System.Text.RegularExpressions.Regex.Matches(strMessage, @"[a-zA-Z0-9---.\+]+");

                    int countMatchStr = matchStr.Count;

                    ifail_message = "";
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

                        // A non-numeric code token makes int.Parse throw, which leads to ifail =
                        // -9000.
                        int.Parse(maxErrorStr);

                        /* Match the string number extracted by the regular expression with the list */
                        if (maxErrorStr == "99994" && countMatchStr == 3 && ifail == 2)
                        {
                              ifail_message = "c does not give a model of full rank.";
                        }
                        else if (maxErrorStr == "99995" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, iconst = " + matchStr[3].Value + ".\n" + " Constraint: iconst > 0.";
                        }
                        else if (maxErrorStr == "99996" && countMatchStr == 5 && ifail == 1)
                        {
                              ifail_message = "On entry, first dimension of array c = " + matchStr[3].Value + " and ip = " + matchStr[4].Value + ".\n" +
                              " Constraint: first dimension of array c >= ip.";
                        }
                        else if (maxErrorStr == "99997" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, s = " + matchStr[3].Value + ".\n" + " Constraint: s > 0.0.";
                        }
                        else if (maxErrorStr == "99998" && countMatchStr == 5 && ifail == 1)
                        {
                              ifail_message = "On entry, iconst = " + matchStr[3].Value + " and ip = " + matchStr[4].Value + ".\n" + " Constraint: iconst < ip.";
                        }
                        else if (maxErrorStr == "99999" && countMatchStr == 4 && ifail == 1)
                        {
                              ifail_message = "On entry, ip = " + matchStr[3].Value + ".\n" + " Constraint: ip >= 1.";
                        }
                        else if (maxErrorStr == "99993" && countMatchStr == 5 && ifail == 1)
                        {
                              ifail_message = "On entry, first dimension of array v = " + matchStr[3].Value + " and ip = " + matchStr[4].Value + ".\n" +
                              " Constraint: first dimension of array v >= ip.";
                        }
                    }

                    PrintManager.Warning("\n  Message \n" +
                    ifail_message + "\n" +
                    "    Call to    " + functionName +
                    " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ex)
            {
                // Wrapper-side size errors are returned as the exception's negative code.
                ifail = ex.ErrorNumber;
                string functionName = "g02gk";
                PrintManager.Warning("\n  Message : " + ex.Message +
                "\n   Call to   " + functionName +
                " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception sets ifail to -9000.
                ifail = -9000;
                string functionName = "g02gk";
                PrintManager.Warning("\n  Message : " + ex.Message +
                "\n    Call to   " + functionName +
                " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
