using System;
using TalteRia;

namespace TalteRia
{
#region G02 : Correlation and Regression Analysis

    /// <summary>
    /// The wrapper/namespace class contains static methods of the TalteRia.
    /// </summary>
    public static partial class G02
    {

        /// <summary>
        /// G02GAF fits a generalized linear model with Normal errors.
        /// </summary>
        /// <param name="link">Indicates the link function.
        ///          <list type="bullet">
        ///<item><description><c>link = "I"</c>
        /// The identity link,
        ///            <paramref name="link" /> is normalized.
        ///            </description></item>
        ///<item><description><c>link = "E"</c>
        /// The reciprocal link,
        ///            <paramref name="link" /> is reciprocal.
        ///            </description></item>
        ///<item><description><c>link = "L"</c>
        /// The logarithmic link,
        ///            <paramref name="link" /> is log.
        ///            </description></item>
        ///          </list></param>
        /// <param name="mean">Indicates whether a mean term is to be included.
        ///          <list type="bullet">
        ///<item><description><c>mean = "I"</c>
        /// A mean term will be included,
        ///            <paramref name="mean" /> is include.
        ///            </description></item>
        ///<item><description><c>mean = "Z"</c>
        /// The model will pass through the origin,
        ///            <paramref name="mean" /> is zero.
        ///            </description></item>
        ///          </list></param>
        /// <param name="offset">Indicates whether an offset term is to be included.
        ///          <list type="bullet">
        ///<item><description><c>offset = "Z"</c>
        /// No offset term,
        ///            <paramref name="offset" /> is zero.
        ///            </description></item>
        ///<item><description><c>offset = "O"</c>
        /// An offset term is to be included,
        ///            <paramref name="offset" /> is one.
        ///            </description></item>
        ///          </list></param>
        /// <param name="weight">If <paramref name="weight" /> is not equal to <c>'U'</c>, the weights are contained in the array
        ///          <c>wt</c>.
        ///          </param>
        /// <param name="n">The number of observations.
        ///          </param>
        /// <param name="x">Contains the values of the variables in the regression.</param>
        /// <param name="m">The total number of x-variables over which the search is to be
        ///          made.  For example, if you are fitting a polynomial in 
        ///          <paramref name="x" /> then <paramref name="m" /> is the required degree of the polynomial.
        ///          </param>
        /// <param name="isx">Controls the choice of variables in the regression model.  If
        ///          <paramref name="isx" />[<c>j - 1</c>] = 1, the effect of <paramref name="x" />[<c>j - 1</c>] will be included
        ///          in the model,
        ///                for <c>j = 1 , 2 , ... , m</c>.
        ///                </param>
        /// <param name="ip">The number of x-variables in the final model as specified by <paramref name="isx" />.
        ///          Constraint: <c>1 &lt;= <paramref name="ip" /> &lt;= min(<paramref name="n" />,<paramref name="m" /> + 1)</c>.
        ///          </param>
        /// <param name="y">The response variable, where <paramref name="y" /> [<c>i - 1</c>] is the value of y for
        ///          observation <c>i</c>, for <c>i = 1 , 2 , ... , n</c>.
        ///          <paramref name="y" /> [<c>i - 1</c>]  is used in the non-canonical links.  That is, if
        ///          <paramref name="link" /> = <c>'L'</c> or <paramref name="link" /> = <c>'E'</c>, <paramref name="y" /> [<c>i - 1</c>]   must be positive for all
        ///          observations in the model.
        ///          </param>
        /// <param name="wt">If <paramref name="weight" /> = <c>'U'</c>, <paramref name="wt" /> is not referenced and the weights are taken
        ///          as unity.  Otherwise, <paramref name="wt" /> must contain the weights to be used in the weighted
        ///          regression.  If an observation has weight zero, it effectively takes no
        ///          part in the regression.  For most problems, <paramref name="wt" />[<c>i - 1</c>]  should be
        ///          set to 1.0;  other weights are appropriate if the i-th response is the mean
        ///          of ni observations, in which case <paramref name="wt" />[<c>i - 1</c>] should be set to ni.
        ///          </param>
        /// <param name="s">To can be set in
        ///                 order to specify the way in which it will be derived.
        ///                 Constraint: <paramref name="s" /> &gt;= 0.0.
        ///                 .
        ///          </param>
        /// <param name="a">If <paramref name="link" /> = <c>'I'</c>, <paramref name="a" /> is not referenced and
        ///          may be <c>0.0</c>.
        ///          Constraint: if <paramref name="link" /> = <c>'E'</c> or <c>'L'</c>, <paramref name="a" /> must be
        ///          greater than zero.
        ///          </param>
        /// <param name="rss">The residual sum of squares.
        ///          </param>
        /// <param name="idf">The degrees of freedom of the residual sum of squares.
        ///          </param>
        /// <param name="b">The parameter estimates,
        ///            <c>b[0]</c> corresponding to the constant term, if <paramref name="mean" /> = <c>'I'</c>, in which case <c>parm[(<paramref name="mean" /> = 'M') - 1]</c> contains the j-th constant term, <c>j = 1,2,...,m</c>;
        ///            <c>b[(<paramref name="mean" /> = 'M')]</c> contains the estimate corresponding to the x-variable for which <c>isx[0] = 1</c>.
        ///          </param>
        /// <param name="irank">The rank of the independent variables. If <paramref name="irank" /> = <paramref name="ip" />, there is no loss of information in estimating
        ///          the full model.
        ///          </param>
        /// <param name="se">Contains the standard errors of the estimates Wherever possible
        ///          the standard errors are adjusted depending on the
        ///          estimate of dispersion
        ///          which will either have the value 1.0, or a value
        ///          calculated by this routine.
        ///          </param>
        /// <param name="cov">Contains the strictly upper triangular part of the variance-covariance matrix of the estimates, stored by rows.  
        ///          Adjusted variances will be calculated as appropriate.
        ///          </param>
        /// <param name="v">The variance-covariance matrix of the <paramref name="x" />-variables.
        ///          </param>
        /// <param name="tol">Indicates the tolerance value to be used to determine the linear dependency of
        ///          the columns of <paramref name="x" /> and to perform the IWLS.
        ///          If <paramref name="eps" /> is less than <c>0.0</c> the default value is used.
        ///          Recommended value: <c>0.000001</c>.
        ///          Constraint: <paramref name="tol" /> &gt; 0.0.
        ///          </param>
        /// <param name="maxit">On entry, <paramref name="maxit" /> controls the number of iterations to be performed
        ///            in the IWLS when <paramref name="link" /> <c>!= 'I'</c>.
        ///            Constraint:<paramref name="maxit" />&gt;0.
        ///            </param>
        /// <param name="iprint">The frequency with which the results of each iteration of the IWLS
        ///          are to be printed.  If printing of any intermediate output or tracing is required,
        ///          then <paramref name="iprint" /> indicates the frequency with which such
        ///          intermediate output/tracing is to be printed.  Intermediate output consists of
        ///          the <c>x</c>-variable(s) fitted so far and <see cref="TalteRia.G02.g02gb(string,string,string,string,int,double[,],int,int[],int,double[],double[],double[],out double,out int,double[],out int,double[],double[],double[,],double,int,int,double,out int)"/> and
        ///          <see cref="TalteRia.G02.g02ga(string,string,string,string,int,double[,],int,int[],int,double[],double[],ref double,double,out double,out int,double[],out int,double[],double[],double[,],double,int,int,double,out int)"/>
        ///          will produce their usual results.  The solutions after each iteration of each
        ///          additional <c>x</c>-variable are given.  Tracing consists of printing of the working
        ///          estimates.
        ///          </param>
        /// <param name="eps">To be used to determine the linear dependency of columns of <paramref name="x" />
        ///         and to perform the iterative weighted least-square's procedure.
        ///         If <paramref name="eps" /> is less than <c>0</c>.<c>0</c>, the default value is used.
        ///         Recommended value<c>0</c>.<c>000001</c>
        ///          </param>
        /// <param name="ifail"><para>
        ///        On exit, <paramref name="ifail" /> <c>= 0</c> unless the routine detects an error
        ///        (see <a href="#errorindicators">Error indicators and warnings</a>).
        ///       </para>
        ///        </param>
        public static void g02ga(string link, string mean, string offset, string weight, int n, double[,] x, int m, int[] isx, int ip, double[] y, double[] wt, ref double s, double a, out double rss, out int idf, double[] b, out int irank, double[] se, double[] cov, double[,] v, double tol, int maxit, int iprint, double eps, out int ifail)
        {
            // The out values are set before the try block, so they hold 0 if a dimension check
            // throws before the native call.
            rss = 0;
            idf = 0;
            irank = 0;
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int sorder_m_is_to_Fortran;
            int ifail_m_nout;
            byte[] link_m_from;
            byte[] mean_m_from;
            byte[] offset_m_from;
            byte[] weight_m_from;
            int link_len;
            int mean_len;
            int offset_len;
            int weight_len;
            int n_m_the_number_of;
            int ldv;
            double[,] x_m_;
            double[,] v_m_;
            int lwk;
            double[] wk_m_;
            string exception_name;     // For use with Nag Exceptions 
            string nag_name;
            System.Text.ASCIIEncoding encoding;
            string errbuf_m_as_tring;
            System.Text.RegularExpressions.MatchCollection matchList;
            int errbuf_m_size; 
            
            string errbuf_m_value;
            int range_m_value;
            int i_e_2; // Loop variables
            int i_e_1;

            // Every failure inside this block ends in a warning and a value in ifail. No exception
            // leaves the method, so callers must test ifail after each call.
            try
            {
                // Initialize
                errbuf = new byte[200];
                // The buffer is passed to the native routine together with this length. The error
                // text parsed after the call is read back from it.
                errbuf_len = 200;
                
                // Set up character arguments for the routine
                if (link.Length == 0)
                {
                    link = " ";
                }
                else
                {
                    link = link.Substring(0, 1).ToUpper();
                }
                if (mean.Length == 0)
                {
                    mean = " ";
                }
                else
                {
                    mean = mean.Substring(0, 1).ToUpper();
                }
                if (offset.Length == 0)
                {
                    offset = " ";
                }
                else
                {
                    offset = offset.Substring(0, 1).ToUpper();
                }
                if (weight.Length == 0)
                {
                    weight = " ";
                }
                else
                {
                    weight = weight.Substring(0, 1).ToUpper();
                }
                
                // Pre routine setup
                sorder_m_is_to_Fortran = 6;
                ifail_m_nout = 1;
                // Each option travels as a one-byte array. Its length, 1, is passed separately
                // further down.
                link_m_from = new byte[1];
                link_m_from = MelraFen.GetByteArrayFromString(link, 1, link_m_from);
                mean_m_from = new byte[1];
                mean_m_from = MelraFen.GetByteArrayFromString(mean, 1, mean_m_from);
                offset_m_from = new byte[1];
                offset_m_from = MelraFen.GetByteArrayFromString(offset, 1, offset_m_from);
                weight_m_from = new byte[1];
                weight_m_from = MelraFen.GetByteArrayFromString(weight, 1, weight_m_from);
                link_len = 1;
                mean_len = 1;
                offset_len = 1;
                weight_len = 1;
                // n is passed as the leading dimension of the transposed x. This matches x_m_,
                // which holds n values for each of the m variables.
                n_m_the_number_of = n;
                // v is handed over with n as its leading dimension, so it must have at least n
                // rows here.
                ldv = n;
                
                //initialize multi and rank one arrays as needed ...
                if (x.Length != 0 || m != 1)
                {
                    if (x.GetLength(0) < n_m_the_number_of)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (x.GetLength(1) < m)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (n_m_the_number_of < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (m < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                // The native routine reads each variable's n values contiguously, which is column
                // order. C# stores x[n, m] by rows, so it is copied transposed into x_m_[m, n].
                // For example, with n = 3 and m = 2, x[2, 1] lands in x_m_[1, 2]. Rows of x beyond
                // n and columns beyond m are not passed.
                x_m_ = new double[m, n_m_the_number_of];
                // An empty x skips the copy and leaves x_m_ all zero.
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < n_m_the_number_of; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < m; i_e_2++)
                        {
                            x_m_[i_e_2, i_e_1] = x[i_e_1, i_e_2];
                        
                        }

                // v needs ip + 7 columns. For example, ip = 3 needs an n by 10 array. The checks
                // are skipped only when v is empty and ip + 7 equals 1, that is, when ip is -6.
                if (v.Length != 0 || ip+7 != 1)
                {
                    if (v.GetLength(0) < ldv)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (v.GetLength(1) < ip+7)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (ldv < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (ip+7 < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                // v is transposed into v_m_ for the same reason as x. Its contents are sent in as
                // well as read back after the call.
                v_m_ = new double[ip+7, ldv];
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < ldv; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < ip+7; i_e_2++)
                        {
                            v_m_[i_e_2, i_e_1] = v[i_e_1, i_e_2];
                        
                        }

                // Workspace length. For ip = 3 it is (9 + 9 + 22) / 2 = 20, and for ip = 1 it is
                // 13. A very large ip overflows int and can go negative, which is reported as
                // error -8000 instead of failing at the allocation.
                range_m_value = (ip * ip + 3 * ip + 22) / 2;
                if (range_m_value < 0)
                {
                    throw new SelteRia("The expression (ip*ip + 3*ip + 22) / 2 evaluates to a negative value", -8000);
                    
                }
        
                lwk = range_m_value;
                wk_m_=new double[lwk];
                
                // Routine call
                ifail = 1;
                // The 32-bit and 64-bit entry points take the arguments in different orders. In
                // the 32-bit call, each string length follows its string and errbuf_len follows
                // errbuf. In the 64-bit call, all lengths come last. Any new character argument
                // must be placed to match each form.
                if (IntPtr.Size == 4)
                    G02GAFT32(ref ifail_m_nout, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, link_m_from, link_len, mean_m_from, mean_len, offset_m_from, offset_len, weight_m_from, weight_len, ref n, x_m_, ref n_m_the_number_of, ref m, isx, ref ip, y, wt, ref s, ref a, out rss, out idf, b, out irank, se, cov, v_m_, ref ldv, ref tol, ref maxit, ref iprint, ref sorder_m_is_to_Fortran, ref eps, wk_m_, errbuf, errbuf_len, ref ifail);
                else
                    G02GAFT64(ref ifail_m_nout, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, link_m_from, mean_m_from, offset_m_from, weight_m_from, ref n, x_m_, ref n_m_the_number_of, ref m, isx, ref ip, y, wt, ref s, ref a, out rss, out idf, b, out irank, se, cov, v_m_, ref ldv, ref tol, ref maxit, ref iprint, ref sorder_m_is_to_Fortran, ref eps, wk_m_, errbuf, ref ifail,  link_len,  mean_len,  offset_len,  weight_len, errbuf_len);
                // A nonzero ifail produces only a warning. Execution continues, and v is still
                // copied back below.
                if (ifail != 0)
                {
                    exception_name = "";
                    nag_name = "g02ga";
                    encoding = new System.Text.ASCIIEncoding();
                    // The error buffer is split into tokens of letters, digits, '-', '.' and '+'.
                    // Token 1 is the message code, and tokens 3 and 4, where present, are the
                    // values inserted into the message. The exact token count is part of each
                    // match below.
                    errbuf_m_as_tring = encoding.GetString(errbuf);
                    matchList = System.Text.RegularExpressions.Regex.Matches(errbuf_m_as_tring, @"[a-zA-Z0-9---.\+]+");
                    errbuf_m_size = matchList.Count;
                    // -399 is tested first because that case may leave no usable text in the
                    // buffer.
                    if (ifail == -399)
                    {
                        exception_name = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (errbuf_m_size > 2)
                    {
                        
                        errbuf_m_value = (matchList[1 ].Value);
                        
                        // The result is discarded. A non-numeric code token throws here and falls
                        // to the general catch, which reports ifail = -9000 instead of the
                        // routine's own value.
                        int.Parse(errbuf_m_value);
                        // Each message is chosen only when the code, the token count and ifail all
                        // agree. The same code can pair with a different ifail in g02gb, so these
                        // pairings must not be copied between the two methods. A combination with
                        // no match leaves the message text empty, and the warning still reports
                        // ifail.
                        if (errbuf_m_value == "99980" && errbuf_m_size == 4 && ifail == 6)
                        {
                            exception_name = String.Format("IWLS failed to converge in maxit iterations: maxit = {0}.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99981" && errbuf_m_size == 3 && ifail == 5)
                        {
                            exception_name = String.Format("SVD solution failed to converge.");
                        }
                        else
                        if (errbuf_m_value == "99990" && errbuf_m_size == 3 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, a = 0.0 and link = E.");
                        }
                        else
                        if (errbuf_m_value == "99982" && errbuf_m_size == 3 && ifail == 4)
                        {
                            exception_name = String.Format("Fitted value is at a boundary.");
                        }
                        else
                        if (errbuf_m_value == "99991" && errbuf_m_size == 4 && ifail == 3)
                        {
                            exception_name = String.Format("On entry, ip incompatible with number of nonzero values of isx:\n ip = {0}.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99983" && errbuf_m_size == 3 && ifail == 7)
                        {
                            exception_name = String.Format("Rank of model has changed during iteration.");
                        }
                        else
                        if (errbuf_m_value == "99992" && errbuf_m_size == 3 && ifail == 3)
                        {
                            exception_name = String.Format("Number of requested x-variables greater than n.");
                        }
                        else
                        if (errbuf_m_value == "99993" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, s = {0}.\n Constraint: S >= 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99984" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, eps = {0}.\n Constraint: eps >= 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99985" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, tol = {0}.\n Constraint: tol >= 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99994" && errbuf_m_size == 4 && ifail == 2)
                        {
                            exception_name = String.Format("On entry, wt[({0})-1] < 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99995" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, weight is not valid: weight = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99986" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99977" && errbuf_m_size == 4 && ifail == 3)
                        {
                            exception_name = String.Format("On entry, isx[({0})-1] < 0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99996" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, mean is not valid: mean = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99978" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99987" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, offset is not valid: offset = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99979" && errbuf_m_size == 3 && ifail == 8)
                        {
                            exception_name = String.Format("Degrees of freedom for error are 0.");
                        }
                        else
                        if (errbuf_m_value == "99988" && errbuf_m_size == 5 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, first dimension of array v = {0} and n = {1}.\n Constraint: first dimension of array v >= n.", matchList[3].Value, matchList[4].Value);
                        }
                        else
                        if (errbuf_m_value == "99997" && errbuf_m_size == 5 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", matchList[3].Value, matchList[4].Value);
                        }
                        else
                        if (errbuf_m_value == "99989" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, link is not valid: link = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99998" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, m = {0}.\n Constraint: m >= 1.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99999" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", matchList[3].Value);
                        } 
                    }
                     // The warning is printed for every nonzero ifail, whether or not a message
                     // was found.
                     PrintManager.Warning("\n  Message \n" + exception_name + "\n" + "    Call to    " + nag_name + " returned with ifail = " + ifail + "\n");
                }


                // The dimension checks repeat those made before the call, so the copy back indexes
                // within v.
                if (v.Length != 0 || ip+7 != 1)
                {
                    if (v.GetLength(0) < ldv)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (v.GetLength(1) < ip+7)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (ldv < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (ip+7 < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                // Results are transposed back from v_m_ into the caller's v, over the same n rows
                // and ip + 7 columns. Elements of v outside that block are left unchanged.
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < ldv; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < ip+7; i_e_2++)
                        {
                            v[i_e_1, i_e_2] = v_m_[i_e_2, i_e_1];
                        
                        }

            }
            catch (SelteRia exception)
            {

                // Wrapper-side errors keep their own numbers. Bad array dimensions give -4000 and
                // a negative workspace size gives -8000.
                ifail = exception.ErrorNumber;
                exception_name = "g02ga";
                PrintManager.Warning("\n  Message : " + exception.Message + "\n   Call to   " + exception_name + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Any other exception, including the parse failure above or a failure in the
                // native call itself, is reported as -9000.
                ifail = -9000;
                exception_name = "g02ga";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + exception_name + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// G02GBF fits a generalized linear model with Binomial, Poisson or Gamma errors.
        /// </summary>
        /// <param name="link">Indicates the link function.
        ///          <list type="bullet">
        ///<item><description><c>link = "I"</c>
        /// The identity link,
        ///            <paramref name="link" />=<c>'I'</c>;
        ///            </description></item>
        ///<item><description><c>link = "S"</c>
        /// The square-root transformation,
        ///            <paramref name="link" />=<c>'S'</c>;
        ///            </description></item>
        ///<item><description><c>link = "L"</c>
        /// The logarithmic link,
        ///            <paramref name="link" />=<c>'L'</c>;
        ///            </description></item>
        ///<item><description><c>link = "R"</c>
        /// The reciprocal link,
        ///            <paramref name="link" />=<c>'R'</c>;
        ///            </description></item>
        ///<item><description><c>link = "G"</c>
        /// The logit link,
        ///            <paramref name="link" />=<c>'G'</c>;
        ///            </description></item>
        ///<item><description><c>link = "H"</c>
        /// The probit link,
        ///            <paramref name="link" />=<c>'H'</c>, or
        ///            </description></item>
        ///<item><description><c>link = "C"</c>
        /// The complementary log-log link,
        ///            <paramref name="link" />=<c>'C'</c>.
        ///            </description></item>
        ///          </list></param>
        /// <param name="mean">Indicates whether a mean term is to be included.
        ///          <list type="bullet">
        ///<item><description><c>mean = "I"</c>
        /// A mean term will be included,
        ///            <paramref name="mean" />=<c>'I'</c>;
        ///            </description></item>
        ///<item><description><c>mean = "Z"</c>
        /// The model will pass through the origin,
        ///            <paramref name="mean" />=<c>'Z'</c>.
        ///            </description></item>
        ///          </list></param>
        /// <param name="offset">Indicates whether an offset term is to be included.
        ///          <list type="bullet">
        ///<item><description><c>offset = "Z"</c>
        /// No offset term,
        ///            <paramref name="offset" />=<c>'Z'</c>;
        ///            </description></item>
        ///<item><description><c>offset = "O"</c>
        /// An offset term is to be included,
        ///            <paramref name="offset" />=<c>'O'</c>.
        ///            </description></item>
        ///          </list></param>
        /// <param name="weight">If <paramref name="weight" /> is not equal to <c>'U'</c>, the weights are contained in the array
        ///          <c>wt</c>.
        ///          </param>
        /// <param name="n">The number of observations.
        ///          </param>
        /// <param name="x">Contains the values of the variables in the regression.</param>
        /// <param name="m">The total number of x-variables over which the search is to be
        ///          made.  If, for example, you are fitting a polynomial in 
        ///          <paramref name="x" /> then <paramref name="m" /> is the required degree of the polynomial.
        ///          </param>
        /// <param name="isx">Controls the choice of variables in the regression model.  If
        ///          <paramref name="isx" />[<c>j - 1</c>] = 1, the effect of <paramref name="x" />[<c>j - 1</c>] will be
        ///          included in the model, for <c>j = 1 , 2 , ... , m</c>.
        ///          </param>
        /// <param name="ip">The number of <c>x</c>-variables in the final model as specified
        ///          by <paramref name="isx" />.
        ///          Constraint: <c>1 &lt;= <paramref name="ip" /> &lt;= min(<paramref name="n" />,<paramref name="m" /> + 1)</c>.
        ///          </param>
        /// <param name="y">The response variable, where <paramref name="y" />[<c>i - 1</c>] is the value of
        ///          <c>y</c> for observation <c>i</c>, for <c>i = 1 , 2 , ... , n</c>.
        ///          </param>
        /// <param name="t">The values for the suspected scale parameter, where <paramref name="t" />[<c>i - 1</c>]
        ///          is the value of <paramref name="t" /> for observation <c>i</c>, for <c>i = 1 , 2 , ... , n</c>.
        ///          </param>
        /// <param name="wt">If <paramref name="weight" /> = <c>'U'</c>, <paramref name="wt" /> is not referenced and the weights are taken
        ///          as unity.  Otherwise, <paramref name="wt" /> must contain the weights to be used in the weighted
        ///          regression.  If an observation has weight zero, it effectively takes no part
        ///          in the regression.  For most problems <paramref name="wt" />[<c>i</c>] should be set to 1.0;
        ///          other weights are appropriate if the <c>i</c>-th response is the mean
        ///          of ni observations, when <paramref name="wt" />[<c>i</c>] should be set to ni or
        ///          if the response is the mean of ni observations with weights wi, i=1,2,...,n,
        ///          when <paramref name="wt" />[<c>i</c>] should be set to niwi.
        ///          </param>
        /// <param name="dev">The Deviance.
        ///          </param>
        /// <param name="idf">The degrees of freedom of the Deviance.
        ///          </param>
        /// <param name="b">The parameter estimates,
        ///            <c>b[0]</c> corresponding to the constant term, if <paramref name="mean" /> = <c>'I'</c>, and
        ///            <c>b[<paramref name="mean" /> = 'M']</c> contains the j-th constant term, for  <c>j = 1,2,...,m</c>;
        ///            <c>b[<paramref name="mean" /> = 'M']</c> contains the estimate corresponding to the x-variable for which <c>isx[0] = 1</c>.
        ///          </param>
        /// <param name="irank">The rank of the independent variables.
        ///          If <paramref name="irank" /> = <paramref name="ip" />, there is no loss of information in estimating
        ///          the full model.
        ///          </param>
        /// <param name="se">Contains the standard errors of the estimates.
        ///          Wherever possible
        ///          the standard errors are adjusted depending on the
        ///          estimate of dispersion which will either have the value 1.0, or a value
        ///          calculated by this routine.
        ///          </param>
        /// <param name="cov">Contains the strictly upper part of the variance-covariance
        ///          matrix of the estimates, stored by rows.
        ///          Wherever possible
        ///          the standard errors are adjusted depending on the
        ///          estimate of dispersion which will either have the value 1.0, or a value
        ///          calculated by this routine
        ///          </param>
        /// <param name="v">The variance-covariance matrix of the <c>x</c>-variables.
        ///          </param>
        /// <param name="tol">Tolerance value to be used to determine the linear dependency of the
        ///          columns of <paramref name="x" /> and to perform the IWLS.
        ///          The default value is used if  <paramref name="eps" /> &lt;0.0.
        ///          Recommended value: <c>0.000001</c>.
        ///          Constraint: <paramref name="tol" />&gt;:0.0.
        ///          </param>
        /// <param name="maxit">Controls the number iterations to be performed.
        ///          Constraint:<paramref name="maxit" />&gt;0.
        ///          </param>
        /// <param name="iprint">The frequency with which the results of each iteration of the
        ///          IWLS are to be printed.  If no printing is required, set <paramref name="iprint" />&lt;1.
        ///          Intermediate output consists of the <c>x</c>-variables fitted so far and <see cref="TalteRia.G02.g02gb(string,string,string,string,int,double[,],int,int[],int,double[],double[],double[],out double,out int,double[],out int,double[],double[],double[,],double,int,int,double,out int)"/> and
        ///          <see cref="TalteRia.G02.g02ga(string,string,string,string,int,double[,],int,int[],int,double[],double[],ref double,double,out double,out int,double[],out int,double[],double[],double[,],double,int,int,double,out int)"/> will produce their usual results.
        ///          The solutions after each iteration of each additional
        ///          <c>x</c>-variable are given.
        ///          </param>
        /// <param name="eps">Tolerance value to be used to determine the linear dependency of the
        ///          columns of <paramref name="x" /> and to perform the IWLS.
        ///          The default value is used if  <paramref name="eps" /> &lt;0.0.
        ///          Recommended value: <c>0.000001</c>.
        ///          
        ///          </param>
        /// <param name="ifail"><para>
        ///        On exit, <paramref name="ifail" /> <c>= 0</c> unless the routine detects an error
        ///        (see <a href="#errorindicators">Error indicators and warnings</a>).
        ///       </para>
        ///        </param>
        public static void g02gb(string link, string mean, string offset, string weight, int n, double[,] x, int m, int[] isx, int ip, double[] y, double[] t, double[] wt, out double dev, out int idf, double[] b, out int irank, double[] se, double[] cov, double[,] v, double tol, int maxit, int iprint, double eps, out int ifail)
        {
            // The out values are set before the try block, so they hold 0 if a dimension check
            // throws before the native call.
            dev = 0;
            idf = 0;
            irank = 0;
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            int ifailv;
            int sorder_m_is_to_Fortran;
            byte[] link_m_from;
            byte[] mean_m_from;
            byte[] offset_m_from;
            byte[] weight_m_from;
            int link_len;
            int mean_len;
            int offset_len;
            int weight_len;
            int n_m_the_number_of;
            int ldv;
            double[,] x_m_;
            double[,] v_m_;
            int lwk;
            double[] wk_m_;
            string exception_name;     // For use with Nag Exceptions 
            string nag_name;
            System.Text.ASCIIEncoding encoding;
            string errbuf_m_as_tring;
            System.Text.RegularExpressions.MatchCollection matchList;
            int errbuf_m_size; 
            
            string errbuf_m_value;
            int range_m_value;
            int i_e_2; // Loop variables
            int i_e_1;

            // As in g02ga, every failure inside this block ends in a warning and a value in ifail.
            // No exception leaves the method.
            try
            {
                // Initialize
                errbuf = new byte[200];
                errbuf_len = 200;
                
                // Set up character arguments for the routine
                if (link.Length == 0)
                {
                    link = " ";
                }
                else
                {
                    link = link.Substring(0, 1).ToUpper();
                }
                if (mean.Length == 0)
                {
                    mean = " ";
                }
                else
                {
                    mean = mean.Substring(0, 1).ToUpper();
                }
                if (offset.Length == 0)
                {
                    offset = " ";
                }
                else
                {
                    offset = offset.Substring(0, 1).ToUpper();
                }
                if (weight.Length == 0)
                {
                    weight = " ";
                }
                else
                {
                    weight = weight.Substring(0, 1).ToUpper();
                }
                
                // Pre routine setup
                sorder_m_is_to_Fortran = 6;
                ifailv = 1;
                link_m_from = new byte[1];
                link_m_from = MelraFen.GetByteArrayFromString(link, 1, link_m_from);
                mean_m_from = new byte[1];
                mean_m_from = MelraFen.GetByteArrayFromString(mean, 1, mean_m_from);
                offset_m_from = new byte[1];
                offset_m_from = MelraFen.GetByteArrayFromString(offset, 1, offset_m_from);
                weight_m_from = new byte[1];
                weight_m_from = MelraFen.GetByteArrayFromString(weight, 1, weight_m_from);
                link_len = 1;
                mean_len = 1;
                offset_len = 1;
                weight_len = 1;
                // n serves as the leading dimension of the transposed x and of v, so both must
                // have at least n rows.
                n_m_the_number_of = n;
                ldv = n;
                
                //initialize multi and rank one arrays as needed ...
                if (x.Length != 0 || m != 1)
                {
                    if (x.GetLength(0) < n_m_the_number_of)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (x.GetLength(1) < m)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (n_m_the_number_of < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (m < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                // x is transposed into x_m_[m, n] so that each variable's n values are contiguous
                // for the native routine. For example, with n = 3 and m = 2, x[2, 1] goes to
                // x_m_[1, 2].
                x_m_ = new double[m, n_m_the_number_of];
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < n_m_the_number_of; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < m; i_e_2++)
                        {
                            x_m_[i_e_2, i_e_1] = x[i_e_1, i_e_2];
                        
                        }

                // v needs ip + 7 columns, so ip = 2 needs an n by 9 array. It is copied in before
                // the call and copied back afterwards.
                if (v.Length != 0 || ip+7 != 1)
                {
                    if (v.GetLength(0) < ldv)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (v.GetLength(1) < ip+7)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (ldv < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (ip+7 < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                v_m_ = new double[ip+7, ldv];
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < ldv; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < ip+7; i_e_2++)
                        {
                            v_m_[i_e_2, i_e_1] = v[i_e_1, i_e_2];
                        
                        }

                // Workspace length. For ip = 2 it is (4 + 6 + 22) / 2 = 16. A negative result can
                // only come from int overflow with a huge ip, and it is reported as error -8000.
                range_m_value = (ip * ip + 3 * ip + 22) / 2;
                if (range_m_value < 0)
                {
                    throw new SelteRia("The expression (ip*ip + 3*ip + 22) / 2 evaluates to a negative value", -8000);
                    
                }
        
                lwk = range_m_value;
                wk_m_=new double[lwk];
                
                // Routine call
                ifail = 1;
                // The 64-bit entry point takes all the string lengths and errbuf_len at the end of
                // its argument list. The 32-bit entry point takes each length directly after its
                // string. Both argument lists must change together.
                if (IntPtr.Size == 4)
                    G02GBFT32(ref ifailv, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, link_m_from, link_len, mean_m_from, mean_len, offset_m_from, offset_len, weight_m_from, weight_len, ref n, x_m_, ref n_m_the_number_of, ref m, isx, ref ip, y, t, wt, out dev, out idf, b, out irank, se, cov, v_m_, ref ldv, ref tol, ref maxit, ref iprint, ref sorder_m_is_to_Fortran, ref eps, wk_m_, errbuf, errbuf_len, ref ifail);
                else
                    G02GBFT64(ref ifailv, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, link_m_from, mean_m_from, offset_m_from, weight_m_from, ref n, x_m_, ref n_m_the_number_of, ref m, isx, ref ip, y, t, wt, out dev, out idf, b, out irank, se, cov, v_m_, ref ldv, ref tol, ref maxit, ref iprint, ref sorder_m_is_to_Fortran, ref eps, wk_m_, errbuf, ref ifail,  link_len,  mean_len,  offset_len,  weight_len, errbuf_len);
                if (ifail != 0)
                {
                    exception_name = "";
                    nag_name = "g02gb";
                    encoding = new System.Text.ASCIIEncoding();
                    errbuf_m_as_tring = encoding.GetString(errbuf);
                    // Token 1 of the error text is the message code, and tokens 3 and 4 carry the
                    // values shown in the message.
                    matchList = System.Text.RegularExpressions.Regex.Matches(errbuf_m_as_tring, @"[a-zA-Z0-9---.\+]+");
                    errbuf_m_size = matchList.Count;
                    if (ifail == -399)
                    {
                        exception_name = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (errbuf_m_size > 2)
                    {
                        
                        errbuf_m_value = (matchList[1 ].Value);
                        
                        // A non-numeric code token throws here and ends as ifail = -9000 through
                        // the general catch.
                        int.Parse(errbuf_m_value);
                        // The code-to-ifail pairings here differ from g02ga. For example, the
                        // non-convergence code pairs with ifail 8 here and with 6 there. Each
                        // branch needs the code, the token count and ifail to agree, and if none
                        // matches the message text stays empty.
                        if (errbuf_m_value == "99980" && errbuf_m_size == 4 && ifail == 8)
                        {
                            exception_name = String.Format("IWLS failed to converge in maxit iterations: maxit = {0}.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99981" && errbuf_m_size == 3 && ifail == 7)
                        {
                            exception_name = String.Format("SVD solution failed to converge.");
                        }
                        else
                        if (errbuf_m_value == "99990" && errbuf_m_size == 4 && ifail == 5)
                        {
                            exception_name = String.Format("On entry, y[({0})-1] is outside permitted range.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99982" && errbuf_m_size == 3 && ifail == 6)
                        {
                            exception_name = String.Format("Fitted value at boundary.");
                        }
                        else
                        if (errbuf_m_value == "99991" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, link is not valid: link = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99983" && errbuf_m_size == 3 && ifail == 9)
                        {
                            exception_name = String.Format("Rank of model has changed during iteration.");
                        }
                        else
                        if (errbuf_m_value == "99992" && errbuf_m_size == 4 && ifail == 3)
                        {
                            exception_name = String.Format("On entry, ip incompatible with number of nonzero values of isx:\n ip = {0}.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99993" && errbuf_m_size == 3 && ifail == 3)
                        {
                            exception_name = String.Format("Number of requested x-variables greater than n.");
                        }
                        else
                        if (errbuf_m_value == "99984" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, eps = {0}.\n Constraint: eps >= 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99985" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, tol = {0}.\n Constraint: tol >= 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99994" && errbuf_m_size == 4 && ifail == 2)
                        {
                            exception_name = String.Format("On entry, wt[({0})-1] < 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99995" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, weight is not valid: weight = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99986" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, maxit = {0}.\n Constraint: maxit >= 0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99977" && errbuf_m_size == 4 && ifail == 3)
                        {
                            exception_name = String.Format("On entry, isx[({0})-1] < 0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99996" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, mean is not valid: mean = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99978" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99987" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, offset is not valid: offset = '{0}'.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99979" && errbuf_m_size == 3 && ifail == 10)
                        {
                            exception_name = String.Format("Degrees of freedom for error are 0.");
                        }
                        else
                        if (errbuf_m_value == "99997" && errbuf_m_size == 5 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", matchList[3].Value, matchList[4].Value);
                        }
                        else
                        if (errbuf_m_value == "99988" && errbuf_m_size == 4 && ifail == 4)
                        {
                            exception_name = String.Format("On entry, t[({0})-1] < 0.0.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99989" && errbuf_m_size == 5 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, first dimension of array v = {0} and n = {1}.\n Constraint: first dimension of array v >= n.", matchList[3].Value, matchList[4].Value);
                        }
                        else
                        if (errbuf_m_value == "99998" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, m = {0}.\n Constraint: m >= 1.", matchList[3].Value);
                        }
                        else
                        if (errbuf_m_value == "99999" && errbuf_m_size == 4 && ifail == 1)
                        {
                            exception_name = String.Format("On entry, n = {0}.\n Constraint: n >= 2.", matchList[3].Value);
                        } 
                    }
                     // This warning is printed for every nonzero ifail, and v is still copied back
                     // afterwards.
                     PrintManager.Warning("\n  Message \n" + exception_name + "\n" + "    Call to    " + nag_name + " returned with ifail = " + ifail + "\n");
                }


                if (v.Length != 0 || ip+7 != 1)
                {
                    if (v.GetLength(0) < ldv)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (v.GetLength(1) < ip+7)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (ldv < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (ip+7 < 0)
                        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                }
                // The copy back covers the n by (ip + 7) block of the caller's v, reversing the
                // earlier transpose.
                if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
                    for (i_e_1 = 0; i_e_1 < ldv; i_e_1++)
                        for (i_e_2 = 0; i_e_2 < ip+7; i_e_2++)
                        {
                            v[i_e_1, i_e_2] = v_m_[i_e_2, i_e_1];
                        
                        }

            }
            catch (SelteRia exception)
            {

                // Errors raised by the wrapper keep their own numbers, -4000 for dimensions and
                // -8000 for workspace size.
                ifail = exception.ErrorNumber;
                exception_name = "g02gb";
                PrintManager.Warning("\n  Message : " + exception.Message + "\n   Call to   " + exception_name + " returned with ifail " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Every other exception becomes -9000, and no exception propagates to the caller.
                ifail = -9000;
                exception_name = "g02gb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + exception_name + " returned with ifail -9000, execution failed. ");
            }
        }

    }

#endregion
    
}
