namespace TalteRia
{
    using System;   
    using System.Text;           
    using System.Text.RegularExpressions;
    
    public static partial class G02
    {
        #region Numeric G02 : Analysis of Variance, Regression, and Multivariate Methods
        #region G02CBF : Regsum mean and standard deviation, covariance or correlation matrix

        /// g02cb : Calculates the product-moment correlation coefficient, 
        /// and its standard error, for a pair of variables.
        /// <summary>
        /// Calculates the product-moment correlation r and its standard error, 
        /// for a pair of variables x and y
        /// </summary>
        /// <param name="n">
        /// n, the number of observations.
        /// Constraint: n > 2.
        /// </param>
        /// <param name="x">
        /// Must contain the n observations for the first variable.
        /// </param>
        /// <param name="y">
        /// Must contain the n observations for the second variable.
        /// Constraint: at least one value of x and one of y must be not identical.
        /// </param>
        /// <param name="result">
        /// result->[0] r, the product-moment correlation coefficient. r = 0 if any of
        /// the n values of x or any of the n values of y are identical.
        /// result->[1] serr, the standard error of r. The standard error is returned as zero if
        /// any of the n values of either x or y are identical; if this is the case,
        /// ifail = 2 is also returned.
        /// </param>
        /// <param name="ifail">
        /// ifail = 0.
        /// </param>
        public static void g02cb(
            /*Int32*/int n,
            /*double[]*/double[] x,
            /*double[]*/double[] y,
            /*double[]*/double[] result,
            out Int32 ifail)
        {
            ifail = 0;
            try
            {
                byte[] error_message = new byte[200];
                Int32 errbuf_len = 200;
                errbuf_len = error_message.Length;

                // ifail is passed by reference, so the native routine sees 1 on entry and writes
                // its outcome back into the same variable. Any nonzero value left here is reported
                // as a failure below.
                ifail = 1;
                // IntPtr.Size is 4 only in a 32-bit process, so this picks the native entry point
                // matching the process bitness. The two entry points take the same values in a
                // different order: the 32-bit one takes the buffer length before ifail, the 64-bit
                // one takes ifail before the buffer length. Keep that order when editing either
                // call.
                if (IntPtr.Size == 4)
                    G02CBFT32(ref n, x, y, result, error_message, errbuf_len, ref ifail);
                else
                    G02CBFT64(ref n, x, y, result, error_message, ref ifail, errbuf_len);

                if (ifail != 0)
                {
                    string printMsg = "";
                    String srname = "g02cb";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String outputConverted = enc.GetString(error_message);
                    // Splits the ASCII text of the message buffer into tokens of letters, digits,
                    // dots, plus signs and hyphens. The branches below read the token at index 1
                    // as a numeric message code and take parameter values from index 3 onward. A
                    // message then matches only when the code, the token count and ifail all
                    // agree.
                    MatchCollection mc = Regex.Matches(outputConverted, @"[a-zA-Z0-9---.\+]+");
                    int wordCount = mc.Count;
                    // -399 is handled before token parsing, so the licence text appears whatever
                    // the buffer holds.
                    if (ifail == -399)
                    {
                        printMsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under ZENTARA|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (wordCount > 2)
                    {
                        string f = mc[1].Value;
                        int.Parse(f);
                        // Three tokens means this message carries no parameter values.
                        if (f == "99998" && wordCount == 3 && ifail == 2)
                        {
                            printMsg = string.Format("On entry, all n values of at least one of x and y are identical.");
                        }
                        else if (f == "99999" && wordCount == 4 && ifail == 1)
                        {
                            // Four tokens means one value, here the n the native routine received,
                            // found at index 3.
                            printMsg = string.Format("On entry, n = {0}.\n Constraint: n > 2.", mc[3].Value);
                        }
                    }
                    // Failures are reported as a warning and never thrown, so callers must test
                    // ifail themselves.
                    PrintManager.Warning("\n  Message \n" + printMsg + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ne)
            {
                // SelteRia carries its own ifail, for example -4000 from the dimension
                // checks in the matrix routines of this class.
                ifail = ne.ErrorNumber;
                String srname = "g02cb";
                PrintManager.Warning("\n  Message : " + ne.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Any other exception, including one raised while parsing the message, is reported
                // as -9000.
                ifail = -9000;
                String srname = "g02cb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }
        }                   
        #endregion
        #region G02CCF : Pearson product-moment correlation coefficients, all variables, casewise treatment of missing values

        /// g02cc : Calculates the product-moment correlation coefficient, and its standard error, 
        /// for a pair of variables, from observations with missing values omitted.
        /// <summary>
        /// Calculates the product-moment correlation r and its standard
        /// error, for a pair of variables x and y
        /// </summary>
        /// <param name="x">Must contain the n observations for the first variable.
        /// </param>
        /// <param name="y">Must contain the n observations for the second variable.
        /// </param>
        /// <param name="n">n, the number of observations. 
        /// Constraint: n > 2.
        /// </param>
        /// <param name="xmiss">If observation i for both variables is to be omitted the user must supply a 
        /// value for the ith element of x and y equal to the value of xmiss and ymiss respectively. 
        /// If no values are to be treated as missing then xmiss and ymiss should be 0
        /// </param>
        /// <param name="ymiss">See xmiss</param>
        /// <param name="result">result->[0] r, the product-moment correlation coefficient.
        /// result->[1] serr, the standard errors of r.
        /// </param>
        /// <param name="ifail">ifail = 0.</param>
        public static void g02cc(
            /*Int32*/int n,
            /*double[]*/double[] x,
            /*double[]*/double[] y,
            /*double*/double xmiss,
            /*double*/double ymiss,
            /*double[]*/double[] result,
            out Int32 ifail)
        {
            ifail = 0;
            try
            {
                byte[] error_message = new byte[200];
                Int32 errbuf_len = 200;
                errbuf_len = error_message.Length;

                ifail = 1;
                // Same bitness dispatch as in g02cb. xmiss and ymiss go by reference in both entry
                // points.
                if (IntPtr.Size == 4)
                    G02CCFT32(ref n, x, y, ref xmiss, ref ymiss, result, error_message, errbuf_len, ref ifail);
                else
                    G02CCFT64(ref n, x, y, ref xmiss, ref ymiss, result, error_message, ref ifail, errbuf_len);

                if (ifail != 0)
                {
                    string printMsg = "";
                    String srname = "g02cc";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String outputConverted = enc.GetString(error_message);
                    MatchCollection mc = Regex.Matches(outputConverted, @"[a-zA-Z0-9---.\+]+");
                    int wordCount = mc.Count;
                    if (ifail == -399)
                    {
                        printMsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under ZENTARA|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (wordCount > 2)
                    {
                        string f = mc[1].Value;
                        int.Parse(f);
                        // ifail 2 means too few cases remained after missing observations were
                        // dropped; ifail 3 means the remaining values of x or y were all
                        // identical. Both share a three-token shape and differ by code and ifail.
                        if (f == "99997" && wordCount == 3 && ifail == 2)
                        {
                            printMsg = string.Format("After observations with missing values were omitted,\ntwo or fewer cases remained.");
                        }
                        else if (f == "99998" && wordCount == 3 && ifail == 3)
                        {
                            printMsg = string.Format("After observations with missing values were omitted,\nall remaining values of at least one of x and y were identical.");
                        }
                        else if (f == "99999" && wordCount == 4 && ifail == 1)
                        {
                            printMsg = string.Format("On entry, n = {0}.\n Constraint: n > 2.", mc[3].Value);
                        }
                    }
                    PrintManager.Warning("\n  Message \n" + printMsg + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ne)
            {
                // See g02cb for the meaning of the ifail values set in these handlers.
                ifail = ne.ErrorNumber;
                String srname = "g02cc";
                PrintManager.Warning("\n  Message : " + ne.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String srname = "g02cc";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }
        }                   
        #endregion
        #region G02CDF : Pearson product-moment correlation coefficients, all variables, listwise treatment of missing values

        /// g02cd : Calculates the product-moment correlation coefficient, and its standard error,
        /// for a pair of variables, excluding observations with missing values.
        /// <summary>
        /// Calculates the product-moment correlation r and its standard error, for a pair of variables x and y
        /// </summary>
        /// <param name="n">n, the number of observations.
        /// Constraint: n >= 2.
        /// </param>
        /// <param name="x">Must contain the n observations for the first variable.
        /// </param>
        /// <param name="y">Must contain the n observations for the second variable.
        /// </param>
        /// <param name="xmiss">If observation i for either variable is
        /// to be omitted the user must supply a value for the ith element of x and y
        /// equal to the value of xmiss and ymiss respectively. If no values are to
        /// be treated as missing then xmiss and ymiss should be 0
        /// </param>
        /// <param name="ymiss">See xmiss.</param>
        /// <param name="result">result->[0] r, the product-moment correlation coefficient.
        /// result->[1] serr, the standard errors of r.
        /// </param>
        /// <param name="ifail">ifail = 0.</param>
        public static void g02cd(
            /*Int32*/int n,
            /*double[]*/double[] x,
            /*double[]*/double[] y,
            /*double*/double xmiss,
            /*double*/double ymiss,
            /*double[]*/double[] result,
            out Int32 ifail)
        {
            ifail = 0;
            try
            {
                byte[] error_message = new byte[200];
                Int32 errbuf_len = 200;
                errbuf_len = error_message.Length;

                ifail = 1;
                if (IntPtr.Size == 4)
                    G02CDFT32(ref n, x, y, ref xmiss, ref ymiss, result, error_message, errbuf_len, ref ifail);
                else
                    G02CDFT64(ref n, x, y, ref xmiss, ref ymiss, result, error_message, ref ifail, errbuf_len);

                if (ifail != 0)
                {
                    string printMsg = "";
                    String srname = "g02cd";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String outputConverted = enc.GetString(error_message);
                    MatchCollection mc = Regex.Matches(outputConverted, @"[a-zA-Z0-9---.\+]+");
                    int wordCount = mc.Count;
                    if (ifail == -399)
                    {
                        printMsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under ZENTARA|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (wordCount > 2)
                    {
                        string f = mc[1].Value;
                        int.Parse(f);
                        // Here the limit is fewer than two cases, matching this routine's n >= 2
                        // constraint rather than the n > 2 used by g02cc.
                        if (f == "99997" && wordCount == 3 && ifail == 2)
                        {
                            printMsg = string.Format("After observations with missing values were omitted,\nfewer than two cases remained.");
                        }
                        else if (f == "99998" && wordCount == 3 && ifail == 3)
                        {
                            printMsg = string.Format("After observations with missing values were omitted,\nall remaining values of at least one of x and y were identical.");
                        }
                        else if (f == "99999" && wordCount == 4 && ifail == 1)
                        {
                            // The value in mc[3] is the n the native routine received.
                            printMsg = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", mc[3].Value);
                        }
                    }
                    PrintManager.Warning("\n  Message \n" + printMsg + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ne)
            {
                ifail = ne.ErrorNumber;
                String srname = "g02cd";
                PrintManager.Warning("\n  Message : " + ne.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String srname = "g02cd";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }
        }                    
        #endregion
        #region G02CEF : Update sample means, standard deviations, sums of squares and cross-products of deviations from means, 
        // correlation coefficients, recursively

        /// g02ce : Updates a means, standard deviations, sums of squares and cross-products of deviations from means, 
        /// and correlation coefficient matrices given in sorted order.m variables from those of the first n columns 
        /// of the partly non-sorted sample followed by the remainder of the original sample.
        /// <summary>
        /// Updates a means, standard deviations, sums of squares and cross-products of 
        /// deviations from means, and correlation coefficient matrices given in sorted order.
        /// m variables from those of the first n columns of the partly non-sorted sample 
        /// followed by the remainder of the original sample.
        /// </summary>
        /// <param name="n">n must be the number of the de-selected variables.
        /// Constraint: n >= 2.
        /// </param>
        /// <param name="xbar">xbar[n], the mean of the n de-selected variables.
        /// </param>
        /// <param name="std">std[n], the standard deviations of the n de-selected variables.
        /// Constraint: std[(i)-1] >= 0.0, for i = 1,2,...,n.
        /// </param>
        /// <param name="ssp">ssp[pdssp*n] contains the upper triangular part of the 
        /// symmetric matrix containing sums of squares and cross-products of deviations
        /// from means of the n de-selected variables, in z the upper triangle.
        /// ssp[(i-1)*pssp+j-1] contains the (i,j)th element, for i = 1,2,...,n and j = i,...,n.
        /// </param>
        /// <param name="r">r[pldr*n] contains the upper triangular part of the matrix of correlation coefficients,
        /// of the n de-selected variables.
        /// r[(i-1)*pldr+j-1] contains the (i,j)th element, 
        /// r[(i-1)*pldr+j-2] = 1.0, for i = 1,2,...,n and j = i+1,...,n.
        /// </param>
        /// <param name="m">m, the number of data values with which to update the 
        /// basic statistics. Constraint: 1 <= m < n.
        /// </param>
        /// <param name="korder">korder[(i)-1] gives the index in the first n columns 
        /// of the matrix G of the ith variable to be updated, for i = 1,2,...,m. 
        /// korder[(i)-1] = (j sorted in ascending order), for i = 1,2,...,m.
        /// Constraint: korder[(i)-1] > korder[(i-1)-1], for i = 2,3,...,m and 
        /// 1 <= korder[(i)-1] <= n, for i = 1,2,...,m.
        /// </param>
        /// <param name="xbar2">xbar2[n], the updated means.
        /// </param>
        /// <param name="std2">std2[n], the updated standard deviations.
        /// </param>
        /// <param name="ssp2">ssp2[pdssp2*m], the updated sums of squares and 
        /// cross-products of deviations from means. If ssp2 is not required then
        /// ssp2 may be 0.
        /// ssp2[(i-1)*pssp2+j-1] contains the (i,j)th element, for i = 1,2,...,m and j = i,...,m.
        /// </param>
        /// <param name="r2">r2[pldr2*m], the updated correlation coefficients. If r2 is not 
        /// required then r2 may be 0.
        /// r2[(i-1)*pldr2+j-1] contains the (i,j)th element, for i = 1,2,...,m and j = i,...,m.
        /// </param>
        /// <param name="ifail">ifail = 0, if xbar, std, ssp and r are unchanged.
        /// </param>
        public static void g02ce(
            Int32 n, double[] xbar, double[] std, double[,] ssp,
            double[,] r, Int32 m, Int32[] korder, double[] xbar2, double[] std2,
            double[,] ssp2, double[,] r2, out Int32 ifail)
        {
            ifail = 0;
            try
            {
                byte[] error_message = new byte[200];
                Int32 errbuf_len = 200;
                errbuf_len = error_message.Length;
                Int32 sorder = 1;

                // The leading dimensions are set to exactly n for ssp and r and to exactly m for
                // ssp2 and r2. The native side is told it has no padding rows.
                Int32 ldssp = (n);
                Int32 ldr = (n);
                Int32 ldssp2 = (m);
                Int32 ldr2 = (m);
                // The size checks are skipped only when ssp is empty and n is 1. Any other
                // combination must supply at least n by n, or a -4000 SelteRia is thrown
                // before the native call.
                if (ssp.Length != 0 || n != 1)
                {
                    if (ssp.GetLength(0) < ldssp)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ssp.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldssp < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // IMPLICIT22 is laid out transposed so that its row-major memory is the
                // column-major order the native routine indexes with leading dimension ldssp. For
                // example, with n = 3, ssp[0,1] is stored at IMPLICIT22[1,0], which is memory
                // offset 1*3 + 0 = 3. That is where column-major indexing puts row 0, column 1.
                double[,] IMPLICIT22 = new double[n, ldssp];
                // When ssp has no elements the buffer stays all zeros.
                if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldssp; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            IMPLICIT22[c_dim2, c_dim1] = ssp[c_dim1, c_dim2];
                        }
                    }
                }
                if (r.Length != 0 || n != 1)
                {
                    if (r.GetLength(0) < ldr)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (r.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Same transposed layout for r, with leading dimension ldr.
                double[,] IMPLICIT30 = new double[n, ldr];
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldr; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            IMPLICIT30[c_dim2, c_dim1] = r[c_dim1, c_dim2];
                        }
                    }
                }
                if (m < 0)
                {
                    throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldssp2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (m < 0)
                {
                    throw new SelteRia("Invalid dimension for array r2 : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldr2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array r2 : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // Output buffers are m by m. The native routine fills them, and they are
                // transposed back into ssp2 and r2 after the call.
                double[,] IMPLICIT38 = new double[m, ldssp2];
                double[,] IMPLICIT39 = new double[m, ldr2];
                if (xbar2.Length < m)
                {
                    throw new SelteRia("Invalid dimension for array xbar2 : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (std2.Length < m)
                {
                    throw new SelteRia("Invalid dimension for array std2 : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }

                ifail = 1;
                if (IntPtr.Size == 4)
                    G02CEFT32(ref sorder, ref n, xbar, std, IMPLICIT22, ref ldssp, IMPLICIT30, ref ldr, ref m, korder, xbar2, std2,
                        IMPLICIT38, ref ldssp2, IMPLICIT39, ref ldr2, error_message, errbuf_len, ref ifail);
                else
                    G02CEFT64(ref sorder, ref n, xbar, std, IMPLICIT22, ref ldssp, IMPLICIT30, ref ldr, ref m, korder, xbar2, std2,
                        IMPLICIT38, ref ldssp2, IMPLICIT39, ref ldr2, error_message, ref ifail, errbuf_len);

                if (ifail != 0)
                {
                    string printMsg = "";
                    String srname = "g02ce";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String outputConverted = enc.GetString(error_message);
                    MatchCollection mc = Regex.Matches(outputConverted, @"[a-zA-Z0-9---.\+]+");
                    int wordCount = mc.Count;
                    if (ifail == -399)
                    {
                        printMsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under ZENTARA|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (wordCount > 2)
                    {
                        string f = mc[1].Value;
                        int.Parse(f);
                        // Codes 99992 to 99999 each pair with a fixed ifail and token count. Six
                        // tokens carry three values, at indices 3 to 5.
                        if (f == "99992" && wordCount == 6 && ifail == 4)
                        {
                            printMsg = string.Format("On entry, I_vardef = {0}, korder[(I_vardef)-1] = {1} and\n n = {2}.\n Constraint: korder[(I_vardef)-1] >= 1 and korder[(I_vardef)-1] <= n.", mc[3].Value, mc[4].Value, mc[5].Value);
                        }
                        else if (f == "99993" && wordCount == 5 && ifail == 3)
                        {
                            printMsg = string.Format("On entry, first dimension of array r2 = {0} and m = {1}.\n Constraint: first dimension of array r2 >= m.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99994" && wordCount == 5 && ifail == 3)
                        {
                            printMsg = string.Format("On entry, first dimension of array ssp2 = {0} and m = {1}.\n Constraint: first dimension of array ssp2 >= m.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99995" && wordCount == 5 && ifail == 3)
                        {
                            printMsg = string.Format("On entry, first dimension of array r = {0} and n = {1}.\n Constraint: first dimension of array r >= n.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99996" && wordCount == 5 && ifail == 3)
                        {
                            printMsg = string.Format("On entry, first dimension of array ssp = {0} and n = {1}.\n Constraint: first dimension of array ssp >= n.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99997" && wordCount == 5 && ifail == 2)
                        {
                            printMsg = string.Format("On entry, n = {0} and m = {1}.\n Constratint: n >= m.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99998" && wordCount == 4 && ifail == 1)
                        {
                            printMsg = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", mc[3].Value);
                        }
                        else if (f == "99999" && wordCount == 4 && ifail == 1)
                        {
                            printMsg = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", mc[3].Value);
                        }
                    }
                    PrintManager.Warning("\n  Message \n" + printMsg + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
                // ssp2 is checked only after the native call has run. The copy-back below runs
                // even when ifail is nonzero.
                if (ssp2.Length != 0 || m != 1)
                {
                    if (ssp2.GetLength(0) < ldssp2)
                    {
                        throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ssp2.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldssp2 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp2 : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (ssp2.GetLength(0) > 0 && ssp2.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldssp2; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < m; c_dim2++)
                        {
                            // This reverses the transposition, so ssp2[i,j] receives the element
                            // at row i, column j of the column-major result.
                            ssp2[c_dim1, c_dim2] = IMPLICIT38[c_dim2, c_dim1];
                        }
                    }
                }
                if (r2.Length != 0 || m != 1)
                {
                    if (r2.GetLength(0) < ldr2)
                    {
                        throw new SelteRia("Invalid dimension for array r2 : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (r2.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array r2 : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldr2 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r2 : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r2 : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (r2.GetLength(0) > 0 && r2.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldr2; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < m; c_dim2++)
                        {
                            // Same reverse transposition for the correlation results.
                            r2[c_dim1, c_dim2] = IMPLICIT39[c_dim2, c_dim1];
                        }
                    }
                }
            }
            catch (SelteRia ne)
            {
                ifail = ne.ErrorNumber;
                String srname = "g02ce";
                PrintManager.Warning("\n  Message : " + ne.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String srname = "g02ce";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }
        }
        #endregion
        #region G02CFF : Sums of squares and cross-products of deviations from means, correlation coefficient matrix, Givens transformations 
        // (fixed correlation order), recursive update after deleting observations

        /// g02cf : Updates the means, standard deviations, sums of squares and cross-products 
        /// of deviations from the means, and correlation coefficients matrices, by deleting 
        /// an observation.
        /// <summary>
        /// Updates a vector of means xbar of n variables, a matrix ssp of sums of squares 
        /// and cross-products of deviations from means, a matrix r of product-moment 
        /// correlation coefficients, and a vector std of standard deviations, by 
        /// including the next observation. The values in ssp and r are only those in    
        /// the upper triangle.
        /// </summary>
        /// <param name="n">n, the number of variables in the original matrix. Constraint: n >= 2.
        /// </param>
        /// <param name="korder">korder must specify the column numbers of the n x 
        /// variables for which updated means, standard deviations, etc. are required, 
        /// that is, the number of x variables in the updated matrices.
        /// Constraint: 0 <= korder[(i)-1] < korder[(i-1)-1], for the i = 2,3,...,I_vardef and
        /// 0 <= korder[(i)-1] < n for i = 1,2,...,I_vardef.
        /// </param>
        /// <param name="xbar">xbar[n], must be the vector of means for each of the n x variables 
        /// from the original matrix and on exit contain the updated means.
        /// </param>
        /// <param name="std">std[n], must be the vector of standard deviations.
        /// Constraint: std[(i)-1] >= 0.0, for i = 1,2,...,n.
        /// </param>
        /// <param name="ssp">ssp[pdssp][n], the upper triangle of the matrix itself.
        /// ssp[(i)-1][(j)-1] contains the (i,j)th element, for i = 1,2,...,n and j = i,i+1,...,n.
        /// </param>
        /// <param name="r">r[pdr][n], the upper triangle of the matrix itself.
        /// r[(i)-1][(j)-1] contains the (i,j)th element, for i = 1,2,...,n and j = i+1,i+2,...,n.
        /// </param>
        /// <param name="ifail">ifail = 0, if xbar, ssp, r and std are unchanged.
        /// </param>
        public static void g02cf(
            Int32 n,
            Int32[] korder,
            double[] xbar,
            double[] std,
            double[,] ssp,
            double[,] r,
            out Int32 ifail)
        {
            ifail = 0;
            try
            {
                byte[] error_message = new byte[200];
                Int32 errbuf_len = 200;
                errbuf_len = error_message.Length;
                // Hard-coded, and passed to the native routine first, as in g02ce.
                Int32 sorder = 1;

                Int32 ldssp = (n);
                Int32 ldr = (n);
                // The same guard as in g02ce applies: only an empty ssp with n equal to 1 skips
                // the size checks.
                if (ssp.Length != 0 || n != 1)
                {
                    if (ssp.GetLength(0) < ldssp)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ssp.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldssp < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Column-major copy of ssp, with leading dimension n; see g02ce for a worked
                // offset.
                double[,] IMPLICIT22 = new double[n, ldssp];
                if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldssp; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            IMPLICIT22[c_dim2, c_dim1] = ssp[c_dim1, c_dim2];
                        }
                    }
                }
                if (r.Length != 0 || n != 1)
                {
                    if (r.GetLength(0) < ldr)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (r.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                double[,] IMPLICIT30 = new double[n, ldr];
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldr; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            IMPLICIT30[c_dim2, c_dim1] = r[c_dim1, c_dim2];
                        }
                    }
                }
                if (n < 0)
                {
                    // Uses code -8000, separate from the -4000 dimension errors.
                    throw new SelteRia("The expression n evaluates to a negative value", -8000);
                }
                // kwork is native workspace of n integers. It is allocated fresh on each call and
                // never read afterwards.
                Int32[] kwork = new Int32[n];
                if (xbar.Length < n)
                {
                    throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (std.Length < n)
                {
                    throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }

                ifail = 1;
                if (IntPtr.Size == 4)
                    G02CFFT32(ref sorder, ref n, korder, xbar, std, IMPLICIT22, ref ldssp, IMPLICIT30, ref ldr, kwork, error_message, errbuf_len, ref ifail);
                else
                    G02CFFT64(ref sorder, ref n, korder, xbar, std, IMPLICIT22, ref ldssp, IMPLICIT30, ref ldr, kwork, error_message, ref ifail, errbuf_len);

                if (ifail != 0)
                {
                    string printMsg = "";
                    String srname = "g02cf";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    String outputConverted = enc.GetString(error_message);
                    MatchCollection mc = Regex.Matches(outputConverted, @"[a-zA-Z0-9---.\+]+");
                    int wordCount = mc.Count;
                    if (ifail == -399)
                    {
                        printMsg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under ZENTARA|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (wordCount > 2)
                    {
                        string f = mc[1].Value;
                        int.Parse(f);
                        // Code 99995 with ifail 4 is the only message here with no values. The
                        // other codes carry one or three values, from index 3 onward.
                        if (f == "99995" && wordCount == 3 && ifail == 4)
                        {
                            printMsg = string.Format("On entry, there is no one-to-one correspondence between old\nand new variables.");
                        }
                        else if (f == "99996" && wordCount == 6 && ifail == 3)
                        {
                            printMsg = string.Format("On entry, I_vardef = {0}, korder[(I_vardef)-1] = {1} and\n n = {2}.\n Constraint: korder[(I_vardef)-1] >= 1 and korder[(I_vardef)-1] <= n.", mc[3].Value, mc[4].Value, mc[5].Value);
                        }
                        else if (f == "99997" && wordCount == 5 && ifail == 2)
                        {
                            printMsg = string.Format("On entry, first dimension of array r = {0} and n = {1}.\n Constraint: first dimension of array r >= n.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99998" && wordCount == 5 && ifail == 2)
                        {
                            printMsg = string.Format("On entry, first dimension of array ssp = {0} and n = {1}.\n Constraint: first dimension of array ssp >= n.", mc[3].Value, mc[4].Value);
                        }
                        else if (f == "99999" && wordCount == 4 && ifail == 1)
                        {
                            printMsg = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", mc[3].Value);
                        }
                    }
                    PrintManager.Warning("\n  Message \n" + printMsg + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
                }
                // ssp and r are both input and output. They are overwritten from the native
                // buffers after the call, even when ifail is nonzero.
                if (ssp.Length != 0 || n != 1)
                {
                    if (ssp.GetLength(0) < ldssp)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ssp.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldssp < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldssp; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            // This reverses the transposition, so ssp[i,j] gets the updated
                            // element at row i, column j.
                            ssp[c_dim1, c_dim2] = IMPLICIT22[c_dim2, c_dim1];
                        }
                    }
                }
                if (r.Length != 0 || n != 1)
                {
                    if (r.GetLength(0) < ldr)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (r.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                {//TWODARRAY
                    for (int c_dim1 = 0; c_dim1 < ldr; c_dim1++)
                    {
                        for (int c_dim2 = 0; c_dim2 < n; c_dim2++)
                        {
                            // Updated correlations are written back in place over the caller's r.
                            r[c_dim1, c_dim2] = IMPLICIT30[c_dim2, c_dim1];
                        }
                    }
                }
            }
            catch (SelteRia ne)
            {
                ifail = ne.ErrorNumber;
                String srname = "g02cf";
                PrintManager.Warning("\n  Message : " + ne.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String srname = "g02cf";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. ");
            }
        }                    
        #endregion                                                                                                 
        #endregion
    }
}
