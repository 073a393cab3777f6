/*
 * Wraps three native routines, g02cg, g02ch and g02da, as managed static methods that all follow
 * one sequence: check the caller's arrays, copy each 2-D input into a freshly allocated transposed
 * buffer with a matching leading dimension, allocate output and workspace buffers, and call the
 * 32-bit or 64-bit native entry chosen by pointer size. A nonzero ifail from the native call turns
 * the 200-byte text buffer it filled into tokens, which select a readable message printed through
 * PrintManager.Warning. The outputs are then transposed back into the caller's arrays. g02cg and
 * g02ch share one shape and differ only in that g02cg also passes xbar and con. g02da adds
 * single-character mode strings and returns several scalars through out parameters. Any exception
 * is caught and becomes ifail: a SelteRia gives its own ErrorNumber and any other exception gives
 * -9000, and nothing is rethrown to the caller.
 */
namespace TalteRia
{
    using System;
    using System.Text.RegularExpressions;
    using System.Text;
    using System.Runtime.InteropServices;
   
    
    public static partial class G02
    {
        /// <summary>
        /// [NP3695/21] g02cg - Computes generalized ridge regression
        /// </summary>
        /// <param name="n">
        /// the number of observations.
        /// </param>
        /// <param name="k1">
        /// the number of parameters for model, including the constant if present.
        /// </param>
        /// <param name="k">
        /// the number of ridge values, k.
        /// </param>
        /// <param name="xbar">
        /// the column means of matrix X, with the means for any variables excluded from the model set to zero, if present.
        /// </param>
        /// <param name="ssp">
        /// matrix X^T.X for the variables in the model.
        /// </param>
        /// <param name="r">
        /// the matrix of multipliers for generalized ridge parameters used in the analysis. In multiple ridge regression, R will normally be the incidence matrix with K_vardef rows of 0's , with a 1 in position , for the K_vardef ridge parameters, .
        /// </param>
        /// <param name="result">
        /// if parameter estimates are required, result must contain 1, otherwise it must contain 0.
        /// </param>
        /// <param name="coef">
        /// a matrix containing values from last interval.
        /// </param>
        /// <param name="con">
        /// an array containing values from last interval.
        /// </param>
        /// <param name="rinv">
        /// matrix D^-1.
        /// </param>
        /// <param name="c">
        /// matrix E, where XE = Q1, for orthonormal Q1.
        /// </param>
        /// <param name="ifail">
        /// [out] integer.
        /// </param>
        public static void g02cg(int n, int k1, int k, double[] xbar, double[,] ssp, double[,] r, double[] result, double[,] coef, double[] con, double[,] rinv, double[,] c, out int ifail)
        {
            // ifail is an out parameter, so it gets a value before the try block; every later path
            // replaces it, either with the native result or with a value set in a catch block.
            ifail = 0;
            // Validation, the native call and the copy-back all sit in one try block. A dimension
            // error on an output array is found only after the native routine has run, and it then
            // replaces the ifail that the routine returned.
            try
            {
                /* Scalar arguments */
                int _MODE;
                // _MODE and _OPTION come from no caller input; they are passed by reference with
                // the fixed values 1 and 0 on every call.
                int _OPTION;
                /* (argument names in FT code) */
                int _LDSSP;
                int _LDR;
                int _LDCOEF;
                int _LDRINV;
                int _LDC;
                int _LDWK;

                /* Array arguments */
                double[,] _SSP;
                double[,] _R;
                double[,] _COEF;
                double[,] _RINV;
                double[,] _C;


                /* Workspace arrays */
                double[] _WK;


                /* Output Text Array  and Optional parameter handling */
                byte[] _OutputText;
                int _OutPutTextLength;


                // The native routine writes its diagnostic text into this buffer, and the 200
                // passed with it matches the allocation. Bytes it leaves untouched stay zero
                // because the array is new.
                _OutputText = new byte[200];
                _OutPutTextLength = 200;


                /* Initialize input for Function call */

                _MODE = 1;
                _OPTION = 0;
                // The leading dimensions come from the requested sizes, not from the caller's
                // array shapes. For k1 = 4 and k = 3, the ssp and r buffers get leading dimension
                // 4, and coef, rinv and c get 3.
                _LDSSP = k1;
                _LDR = k1;
                _LDCOEF = k;
                _LDRINV = k;
                _LDC = k;

                /* Copy multidimensional literal array parameter to ssp and tranpose  */
                if (ssp.Length != 0 || k1 != 1)
                {
                    // These checks are skipped only when ssp is empty and k1 is 1. In every other
                    // case ssp needs at least k1 rows and k1 columns. An empty ssp with k1 = 1
                    // therefore passes and leaves _SSP as a 1x1 buffer of zero.
                    if (ssp.GetLength(0) < _LDSSP)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ssp.GetLength(1) < k1)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : " +
                            "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    // A negative k1 gets past both size comparisons above, since no array length
                    // is below a negative number, so it is this check (or the next) that rejects
                    // it.
                    if (_LDSSP < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ssp : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // The buffer is k1 by k1, and the loop stores caller element (row j, column i) at
                // _SSP[i, j], giving the transpose. For example ssp[0, 2] lands in _SSP[2, 0].
                // Only the leading k1 by k1 block of ssp is read, so extra rows or columns are
                // ignored.
                _SSP = new double[k1, _LDSSP];
                // When the caller's array has a zero-length dimension the copy is skipped and the
                // buffer stays all zeros; this is reached only through the empty-ssp, k1 = 1
                // exemption above.
                if (ssp.GetLength(0) > 0 && ssp.GetLength(1) > 0)
                    for (int j = 0; j < _LDSSP; ++j)
                    {
                        for (int i = 0; i < k1; ++i)
                        {
                            _SSP[i, j] = ssp[j, i];
                        }
                    }


                /* Copy multidimensional literal array parameter to r and tranpose  */
                if (r.Length != 0 || k1 != 1)
                {
                    // r goes through the same exemption, size checks and transposed k1 by k1 copy
                    // as ssp, and it too needs at least k1 rows and k1 columns.
                    if (r.GetLength(0) < _LDR)
                    {
                        throw new SelteRia("Invalid dimension for array r : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (r.GetLength(1) < k1)
                    {
                        throw new SelteRia("Invalid dimension for array r : " +
                            "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDR < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array r : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // _R[i, j] = r[j, i] for i, j below k1. With k1 = 2, r[1, 0] goes to _R[0, 1].
                _R = new double[k1, _LDR];
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                    for (int j = 0; j < _LDR; ++j)
                    {
                        for (int i = 0; i < k1; ++i)
                        {
                            _R[i, j] = r[j, i];
                        }
                    }


                // _LDCOEF equals k, so a negative k already fails here with the coef message, and
                // the k tests below see the same value. No caller output shape is compared yet;
                // that happens only after the native call.
                if (_LDCOEF < 0)
                {
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (k < 0)
                {
                    throw new SelteRia("Invalid dimension for array rinv : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (_LDRINV < 0)
                {
                    throw new SelteRia("Invalid dimension for array rinv : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (k < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (_LDC < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // _COEF holds 3 rows of length k in storage order, which becomes k rows by 3
                // columns after the transposed copy back. _RINV and _C are k by k. For k = 3 each
                // buffer holds 9 doubles.
                _COEF = new double[3, _LDCOEF];
                _RINV = new double[k, _LDRINV];
                _C = new double[k, _LDC];
                _LDWK = k;
                if (k < 0)
                {
                    throw new SelteRia("The expression k evaluates to a negative value", -8000);
                }
                // The workspace length is _LDWK * k, which is k squared: 9 doubles for k = 3, and
                // an empty array for k = 0.
                _WK = new double[_LDWK * k];

                // ifail goes into the native call by reference with the value 1, and whatever
                // value the routine leaves there decides whether the message step below runs.
                ifail = 1;
                /* Function call */
                if (System.IntPtr.Size == 4)
                {

                    // IntPtr.Size is 4 only in a 32-bit process, which selects this entry; 64-bit
                    // processes take the other branch. In this call the text length comes before
                    // ref ifail, but the 64-bit call puts it after. Any change to the arguments
                    // must be made to both calls, each in its own order.
                    G02CGFT32(ref _MODE, ref _OPTION, ref n, ref k1, ref k, xbar, _SSP, ref _LDSSP, _R, ref _LDR, result, _COEF, ref _LDCOEF, con, _RINV, ref _LDRINV, _C, ref _LDC,
                                _WK, ref _LDWK, _OutputText, _OutPutTextLength, ref ifail);
                }
                else
                {

                    // The argument order here differs from the 32-bit call, since
                    // _OutPutTextLength follows ref ifail. All other arguments keep the same
                    // order.
                    G02CGFT64(ref _MODE, ref _OPTION, ref n, ref k1, ref k, xbar, _SSP, ref _LDSSP, _R, ref _LDR, result, _COEF, ref _LDCOEF, con, _RINV, ref _LDRINV, _C, ref _LDC,
                                _WK, ref _LDWK, _OutputText, ref ifail, _OutPutTextLength);
                }

                /* Gather the output info to display the errors and warnings */
                if (ifail != 0)
                {
                    // The message starts empty and stays empty when no known code matches. The
                    // warning is still printed in that case, showing only the function name and
                    // the ifail value.
                    string _messageString;

                    int _number_of_tokens;
                    string _tempString;
                    string _funcName;

                    _messageString = "";
                    _funcName = "g02cg";


                    ASCIIEncoding _encoding = new ASCIIEncoding();
                    // The full 200 bytes are decoded as ASCII. Any zero bytes the routine did not
                    // overwrite become NUL characters, which the pattern below does not match, so
                    // they add no tokens.
                    _tempString = _encoding.GetString(_OutputText);
                    // Each token is a run of letters, digits, '-', '.' or '+'. Token 1 (the second
                    // token) is compared with the code strings below, and tokens 3 and 4 carry the
                    // values placed into the chosen message.
                    MatchCollection _tokens = Regex.Matches(_tempString, @"[a-zA-Z0-9---.\+]+");
                    _number_of_tokens = _tokens.Count;
                    /* For non-NagErrors */
                    if (ifail == -399)
                    {
                        // ifail -399 is tested first, and it selects the fixed licence-key text
                        // without looking at any tokens.
                        _messageString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (_number_of_tokens > 2)
                    {
                        // Else display the NAG Error Info.

                        string _tokenOne = _tokens[1].Value;
                        // If token 1 is not an integer, int.Parse throws. The general catch block
                        // then sets ifail to -9000, and the copy-back into coef, rinv and c never
                        // happens.
                        int _tokenOneInt = int.Parse(_tokenOne);

                        // A message is chosen only when three things all match: the code in token
                        // 1, the exact token count and the ifail value. The tests are not chained
                        // with else, but the codes are all different, so at most one of them sets
                        // the message.
                        if ((_tokenOne == "99990") && (_number_of_tokens == 3) && (ifail == 5))
                        {
                            _messageString = string.Format("The K_vardef by K_vardef partition of r which requires inversion is\nnot positive definite.");
                        }
                        if ((_tokenOne == "99991") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            // With five tokens, tokens 3 and 4 fill the two placeholders in order.
                            // Here token 3 is shown as the workspace dimension and token 4 as k.
                            _messageString = string.Format("On entry, ldwkz = {0} and k = {1}.\n Constraint: ldwkz >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99992") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array c = {0} and k = {1}.\n Constraint: first dimension of array c >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99993") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array rinv = {0} and k = {1}.\n Constraint: first dimension of array rinv >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99994") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array coef = {0} and k = {1}.\n Constraint: first dimension of array coef >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99995") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array r = {0} and k1 = {1}.\n Constraint: first dimension of array r >= k1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99996") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array ssp = {0} and k1 = {1}.\n Constraint: first dimension of array ssp >= k1", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99988") && (_number_of_tokens == 3) && (ifail == 7))
                        {
                            _messageString = string.Format("Unexpected error in the method f04abf.");
                        }
                        if ((_tokenOne == "99997") && (_number_of_tokens == 5) && (ifail == 3))
                        {
                            // This message states the constraint as n > k1, while the matching
                            // message in g02ch states it as n >= k1.
                            _messageString = string.Format("On entry, n = {0} and k1 = {1}.\n Constraint: n > k1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99989") && (_number_of_tokens == 3) && (ifail == 6))
                        {
                            _messageString = string.Format("The refinement following inversion has failed.");
                        }
                        if ((_tokenOne == "99998") && (_number_of_tokens == 5) && (ifail == 2))
                        {
                            _messageString = string.Format("On entry, k1 = {0} and k = {1}.\n Constraint: k1 = k + 1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99999") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            // This is the only case in g02cg that expects four tokens, and it
                            // reads token 3 alone.
                            _messageString = string.Format("On entry, k1 = {0}.\n Constraint: k1 >= 2.", _tokens[3].Value);
                        }
                    }

                    /* Display the Error Message  */
                    PrintManager.Warning("\n  Message \n" + _messageString +
                                            "\n    Call to    " + _funcName +
                                            " returned with ifail = " + ifail + "\n");

                }
                /* Fill in place holders */
                if (coef.GetLength(0) < _LDCOEF)
                {
                    // The copy-back runs whether or not ifail is nonzero, so the caller has to
                    // check ifail before trusting coef, rinv or c. coef needs at least k rows, and
                    // unlike rinv and c it has no exemption for an empty array.
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (_LDCOEF < 0)
                {
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // coef[i, j] = _COEF[j, i] for i below k and j below 3, which fills the caller's
                // leading k by 3 block. For k = 2 that is six values, and coef[1, 2] comes from
                // _COEF[2, 1].
                if (coef.GetLength(0) > 0 && coef.GetLength(1) > 0)
                    for (int i = 0; i < _LDCOEF; i++)
                    {

                        for (int j = 0; j < 3; j++)
                        {
                            coef[i, j] = _COEF[j, i];
                        }
                    }
                // The rule matches the one on the input side: rinv is exempt from the checks only
                // when it is empty and k is 1. Otherwise it needs at least k rows and k columns.
                if (rinv.Length != 0 || k != 1)
                {
                    if (rinv.GetLength(0) < _LDRINV)
                    {
                        throw new SelteRia("Invalid dimension for array rinv : " +
                                "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (rinv.GetLength(1) < k)
                    {
                        throw new SelteRia("Invalid dimension for array rinv : " +
                                "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDRINV < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rinv : " +
                                "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rinv : " +
                                "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This transposes the k by k buffer back, so rinv[i, j] = _RINV[j, i]. If this
                // step throws, coef has already been written.
                if (rinv.GetLength(0) > 0 && rinv.GetLength(1) > 0)
                    for (int i = 0; i < _LDRINV; i++)
                    {

                        for (int j = 0; j < k; j++)
                        {
                            rinv[i, j] = _RINV[j, i];
                        }
                    }
                // c gets the same exemption and checks as rinv. A failure here happens after coef
                // and rinv have already been filled.
                if (c.Length != 0 || k != 1)
                {
                    if (c.GetLength(0) < _LDC)
                    {
                        throw new SelteRia("Invalid dimension for array c : " +
                                "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (c.GetLength(1) < k)
                    {
                        throw new SelteRia("Invalid dimension for array c : " +
                                "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDC < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : " +
                                "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : " +
                                "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This copies the k by k _C back with its transpose, c[i, j] = _C[j, i], and
                // leaves any extra rows or columns in c untouched.
                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                    for (int i = 0; i < _LDC; i++)
                    {

                        for (int j = 0; j < k; j++)
                        {
                            c[i, j] = _C[j, i];
                        }
                    }
            }
            catch (SelteRia _selteRia)
            {
                // A SelteRia carries its own error number, such as the -8000 given for a negative
                // k or the number tied to InvalidDimension. ifail takes that number, a warning is
                // printed and the exception is not rethrown.
                ifail = _selteRia.ErrorNumber;
                string _funcName = "g02cg";
                PrintManager.Warning("\n  Message : " + _selteRia.Message +
                                        "\n   Call to   " + _funcName +
                                        " returned with ifail " + ifail + "\n");
            }
            catch (Exception _exception)
            {
                // Any other exception, for example a FormatException from int.Parse while reading
                // the message tokens, is reported as ifail -9000.
                ifail = -9000;
                string _funcName = "g02cg";
                PrintManager.Warning("\n  Message : " + _exception.Message +
                                        "\n    Call to   " + _funcName +
                                        " returned with ifail -9000, execution failed. ");
            }
        }
        /// <summary>
        /// [NP3695/21] g02ch - Computes generalized ridge regression
        /// </summary>
        /// <param name="n">
        /// the number of observations.
        /// </param>
        /// <param name="k1">
        /// the number of parameters for model, including the constant if present.
        /// </param>
        /// <param name="k">
        /// the number of ridge values, .
        /// </param>
        /// <param name="sspz">
        /// matrix Zty.
        /// </param>
        /// <param name="rz">
        /// the matrix of multipliers for the ridge parameters .
        /// </param>
        /// <param name="result">
        /// if parameter estimates are required, result must contain 1, otherwise it must contain 0.
        /// </param>
        /// <param name="coef">
        /// a matrix containing values from last interval.
        /// </param>
        /// <param name="rznv">
        /// contains the modified incidence matrix .
        /// </param>
        /// <param name="cz">
        /// matrix E, where XE = Q1, for orthonormal Q1.
        /// </param>
        /// <param name="ifail">
        /// [out] integer.
        /// </param>
        public static void g02ch(int n, int k1, int k, double[,] sspz, double[,] rz, double[] result, double[,] coef, double[,] rznv, double[,] cz, out int ifail)
        {
            // As in g02cg, ifail is given a value before the try block so that the out parameter
            // is set on every path.
            ifail = 0;
            // The flow matches g02cg, with sspz and rz in place of ssp and r. There is no xbar or
            // con, and the outputs are coef, rznv and cz.
            try
            {
                /* Scalar arguments */
                int _MODE;
                int _OPTION;
                /* (argument names in FT code) */
                int _LDSSPZ;
                int _LDRZ;
                int _LDCOEF;
                int _LDRZNV;
                int _LDCZ;
                int _LDWK;

                /* Array arguments */
                double[,] _SSPZ;
                double[,] _RZ;
                double[,] _COEF;
                double[,] _RZNV;
                double[,] _CZ;


                /* Workspace arrays */
                double[] _WK;


                /* Output Text Array  and Optional parameter handling */
                byte[] _OutputText;
                int _OutPutTextLength;


                // This is the same 200-byte diagnostic buffer as in g02cg. Bytes the native
                // routine leaves alone stay zero.
                _OutputText = new byte[200];
                _OutPutTextLength = 200;


                /* Initialize input for Function call */

                _MODE = 1;
                _OPTION = 0;
                // For k1 = 5 and k = 4, the sspz and rz buffers get leading dimension 5, and coef,
                // rznv and cz get 4.
                _LDSSPZ = k1;
                _LDRZ = k1;
                _LDCOEF = k;
                _LDRZNV = k;
                _LDCZ = k;

                /* Copy multidimensional literal array parameter to sspz and tranpose  */
                if (sspz.Length != 0 || k1 != 1)
                {
                    // These checks are skipped only when sspz is empty and k1 is 1. Otherwise sspz
                    // needs at least k1 rows and k1 columns, and a negative k1 gets past the size
                    // tests and is rejected by the negative tests.
                    if (sspz.GetLength(0) < _LDSSPZ)
                    {
                        throw new SelteRia("Invalid dimension for array sspz : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (sspz.GetLength(1) < k1)
                    {
                        throw new SelteRia("Invalid dimension for array sspz : " +
                            "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDSSPZ < 0)
                    {
                        throw new SelteRia("Invalid dimension for array sspz : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array sspz : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This stores the transpose of the leading k1 by k1 block, _SSPZ[i, j] = sspz[j,
                // i]. For example sspz[3, 1] lands in _SSPZ[1, 3].
                _SSPZ = new double[k1, _LDSSPZ];
                // The copy is skipped when sspz has a zero-length dimension, which leaves a
                // zero-filled buffer.
                if (sspz.GetLength(0) > 0 && sspz.GetLength(1) > 0)
                    for (int j = 0; j < _LDSSPZ; ++j)
                    {
                        for (int i = 0; i < k1; ++i)
                        {
                            _SSPZ[i, j] = sspz[j, i];
                        }
                    }


                /* Copy multidimensional literal array parameter to rz and tranpose  */
                if (rz.Length != 0 || k1 != 1)
                {
                    // rz follows the same rules as sspz: it is exempt only when empty with k1 = 1,
                    // and otherwise needs at least k1 rows and k1 columns.
                    if (rz.GetLength(0) < _LDRZ)
                    {
                        throw new SelteRia("Invalid dimension for array rz : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (rz.GetLength(1) < k1)
                    {
                        throw new SelteRia("Invalid dimension for array rz : " +
                            "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDRZ < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rz : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rz : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // _RZ[i, j] = rz[j, i] over the k1 by k1 block, which reverses row and column as
                // the native routine receives it.
                _RZ = new double[k1, _LDRZ];
                if (rz.GetLength(0) > 0 && rz.GetLength(1) > 0)
                    for (int j = 0; j < _LDRZ; ++j)
                    {
                        for (int i = 0; i < k1; ++i)
                        {
                            _RZ[i, j] = rz[j, i];
                        }
                    }


                // _LDCOEF is k, so a negative k fails first here with the coef message. The output
                // shapes the caller supplied are checked only during the copy-back.
                if (_LDCOEF < 0)
                {
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (k < 0)
                {
                    throw new SelteRia("Invalid dimension for array rznv : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (_LDRZNV < 0)
                {
                    throw new SelteRia("Invalid dimension for array rznv : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (k < 0)
                {
                    throw new SelteRia("Invalid dimension for array cz : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (_LDCZ < 0)
                {
                    throw new SelteRia("Invalid dimension for array cz : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // _COEF is 3 by k, and _RZNV and _CZ are k by k. For k = 4 these hold 12, 16 and
                // 16 doubles.
                _COEF = new double[3, _LDCOEF];
                _RZNV = new double[k, _LDRZNV];
                _CZ = new double[k, _LDCZ];
                _LDWK = k;
                if (k < 0)
                {
                    throw new SelteRia("The expression k evaluates to a negative value", -8000);
                }
                // The workspace holds k squared doubles, for example 16 when k = 4.
                _WK = new double[_LDWK * k];

                // ifail enters the native call as 1 by reference, and the value left after the
                // call decides whether a message is built.
                ifail = 1;
                /* Function call */
                if (System.IntPtr.Size == 4)
                {

                    // This is the 32-bit entry. The text length comes before ref ifail, and the
                    // 64-bit call below reverses that, so the two argument lists must be edited
                    // separately.
                    G02CHFT32(ref _MODE, ref _OPTION, ref n, ref k1, ref k, _SSPZ, ref _LDSSPZ, _RZ, ref _LDRZ, result, _COEF, ref _LDCOEF, _RZNV, ref _LDRZNV, _CZ, ref _LDCZ,
                                _WK, ref _LDWK, _OutputText, _OutPutTextLength, ref ifail);
                }
                else
                {

                    // This is the 64-bit entry, with _OutPutTextLength placed after ref ifail.
                    G02CHFT64(ref _MODE, ref _OPTION, ref n, ref k1, ref k, _SSPZ, ref _LDSSPZ, _RZ, ref _LDRZ, result, _COEF, ref _LDCOEF, _RZNV, ref _LDRZNV, _CZ, ref _LDCZ,
                                _WK, ref _LDWK, _OutputText, ref ifail, _OutPutTextLength);
                }

                /* Gather the output info to display the errors and warnings */
                if (ifail != 0)
                {
                    string _messageString;

                    int _number_of_tokens;
                    string _tempString;
                    string _funcName;

                    // If no known code matches, the message stays empty, but the warning with
                    // ifail is still printed.
                    _messageString = "";
                    _funcName = "g02ch";


                    ASCIIEncoding _encoding = new ASCIIEncoding();
                    _tempString = _encoding.GetString(_OutputText);
                    // Token 1 is compared with the code strings, and tokens 3 and 4 fill the
                    // message placeholders. Zero bytes in the buffer produce no tokens.
                    MatchCollection _tokens = Regex.Matches(_tempString, @"[a-zA-Z0-9---.\+]+");
                    _number_of_tokens = _tokens.Count;
                    /* For non-NagErrors */
                    if (ifail == -399)
                    {
                        // ifail -399 selects the fixed licence-key text before any token is looked
                        // at.
                        _messageString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (_number_of_tokens > 2)
                    {
                        // Else display the NAG Error Info.

                        string _tokenOne = _tokens[1].Value;
                        // A token 1 that is not an integer makes int.Parse throw, so the general
                        // catch sets ifail to -9000 and no outputs are copied back.
                        int _tokenOneInt = int.Parse(_tokenOne);

                        // Each message needs three matches: the code, the exact token count and
                        // the ifail value. Because the codes differ, at most one message is
                        // chosen.
                        if ((_tokenOne == "99990") && (_number_of_tokens == 3) && (ifail == 5))
                        {
                            _messageString = string.Format("The K_vardef by K_vardef partition of rz which requires inversion is\nnot positive definite.");
                        }
                        if ((_tokenOne == "99991") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, ldwkz = {0} and k = {1}.\n Constraint: ldwkz >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99992") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array cz = {0} and k = {1}.\n Constraint: first dimension of array cz >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99993") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array rznv = {0} and k = {1}.\n Constraint: first dimension of array rznv >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99994") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array coef = {0} and k = {1}.\n Constraint: first dimension of array coef >= k.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99995") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array rz = {0} and k1 = {1}.\n Constraint: first dimension of array rz >= k1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99996") && (_number_of_tokens == 5) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, first dimension of array sspz = {0} and k1 = {1}.\n Constraint: first dimension of array sspz >= k1", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99988") && (_number_of_tokens == 3) && (ifail == 7))
                        {
                            _messageString = string.Format("Unexpected error in the method f04abf.");
                        }
                        if ((_tokenOne == "99997") && (_number_of_tokens == 5) && (ifail == 3))
                        {
                            // This message states the constraint as n >= k1, where the
                            // corresponding g02cg message states n > k1.
                            _messageString = string.Format("On entry, n = {0} and k1 = {1}.\n Constraint: n >= k1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99989") && (_number_of_tokens == 3) && (ifail == 6))
                        {
                            _messageString = string.Format("The refinement following inversion has failed.");
                        }
                        if ((_tokenOne == "99998") && (_number_of_tokens == 5) && (ifail == 2))
                        {
                            _messageString = string.Format("On entry, k1 = {0} and k = {1}.\n Constraint: k1 = k + 1.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99999") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, k1 = {0}.\n Constraint: k1 >= 2.", _tokens[3].Value);
                        }
                    }

                    /* Display the Error Message  */
                    PrintManager.Warning("\n  Message \n" + _messageString +
                                            "\n    Call to    " + _funcName +
                                            " returned with ifail = " + ifail + "\n");

                }
                /* Fill in place holders */
                if (coef.GetLength(0) < _LDCOEF)
                {
                    // The copy-back runs even when ifail is nonzero. coef must have at least k
                    // rows, with no exemption for an empty array.
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (_LDCOEF < 0)
                {
                    throw new SelteRia("Invalid dimension for array coef : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // This fills coef[i, j] from _COEF[j, i] for i below k and j below 3, giving a k
                // by 3 result. For k = 4 that is 12 values.
                if (coef.GetLength(0) > 0 && coef.GetLength(1) > 0)
                    for (int i = 0; i < _LDCOEF; i++)
                    {

                        for (int j = 0; j < 3; j++)
                        {
                            coef[i, j] = _COEF[j, i];
                        }
                    }
                // rznv is exempt only when it is empty and k is 1, and otherwise needs at least k
                // rows and k columns. A failure here comes after coef has been filled.
                if (rznv.Length != 0 || k != 1)
                {
                    if (rznv.GetLength(0) < _LDRZNV)
                    {
                        throw new SelteRia("Invalid dimension for array rznv : " +
                                "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (rznv.GetLength(1) < k)
                    {
                        throw new SelteRia("Invalid dimension for array rznv : " +
                                "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDRZNV < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rznv : " +
                                "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k < 0)
                    {
                        throw new SelteRia("Invalid dimension for array rznv : " +
                                "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This transposes the k by k _RZNV back, so rznv[i, j] = _RZNV[j, i].
                if (rznv.GetLength(0) > 0 && rznv.GetLength(1) > 0)
                    for (int i = 0; i < _LDRZNV; i++)
                    {

                        for (int j = 0; j < k; j++)
                        {
                            rznv[i, j] = _RZNV[j, i];
                        }
                    }
                // cz gets the same exemption and checks. A failure here comes after coef and rznv
                // have been written.
                if (cz.Length != 0 || k != 1)
                {
                    if (cz.GetLength(0) < _LDCZ)
                    {
                        throw new SelteRia("Invalid dimension for array cz : " +
                                "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (cz.GetLength(1) < k)
                    {
                        throw new SelteRia("Invalid dimension for array cz : " +
                                "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDCZ < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cz : " +
                                "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (k < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cz : " +
                                "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This copies the k by k _CZ back with its transpose, leaving any rows or columns
                // past k unchanged.
                if (cz.GetLength(0) > 0 && cz.GetLength(1) > 0)
                    for (int i = 0; i < _LDCZ; i++)
                    {

                        for (int j = 0; j < k; j++)
                        {
                            cz[i, j] = _CZ[j, i];
                        }
                    }
            }
            catch (SelteRia _selteRia)
            {
                // The number carried by the SelteRia becomes ifail. The exception is reported as a
                // warning and not rethrown.
                ifail = _selteRia.ErrorNumber;
                string _funcName = "g02ch";
                PrintManager.Warning("\n  Message : " + _selteRia.Message +
                                        "\n   Call to   " + _funcName +
                                        " returned with ifail " + ifail + "\n");
            }
            catch (Exception _exception)
            {
                // Any other exception is reported as ifail -9000.
                ifail = -9000;
                string _funcName = "g02ch";
                PrintManager.Warning("\n  Message : " + _exception.Message +
                                        "\n    Call to   " + _funcName +
                                        " returned with ifail -9000, execution failed. ");
            }
        }
        /// <summary>
        /// [NP3695/21] g02da - Computes least squares estimates with optional observational weights and/or subset selection
        /// </summary>
        /// <param name="mean">
        /// indicates whether means are to be included in the model.
        /// </param>
        /// <param name="weight">
        /// if weight = 'W', weighted least squares method has been selected and the array wt must be supplied.
        /// </param>
        /// <param name="n">
        /// the number of observations.
        /// </param>
        /// <param name="x">
        /// the data matrix X. Column j of X contains the n observations on the jth \independent variable.
        /// </param>
        /// <param name="m">
        /// the second dimension of the array x as declared in the (sub)program from which g02da is called. Note that if x is declared precisely as x(n, m) then ldx = n.
        /// </param>
        /// <param name="isx">
        /// the value j indicates that the jth \independent variable (jth column of X) should be included in the regression model. If isx(j) = 0 then the jth \independent variable is not included.
        /// </param>
        /// <param name="ip">
        /// the number of \independent variables in the model, excluding the mean (if included).
        /// </param>
        /// <param name="y">
        /// the data values of the dependent variable,.
        /// </param>
        /// <param name="wt">
        /// if weight = 'W', wt must contain the n individual weights, .
        /// </param>
        /// <param name="rss">
        /// [out] double.
        /// </param>
        /// <param name="idf">
        /// [out] integer.
        /// </param>
        /// <param name="b">
        /// b(i) contains the LS estimate, , of the parameter \beta_, the coefficient of the \ith variable in the regression model, for i = 1, 2, ..., p.
        /// </param>
        /// <param name="se">
        /// the j K_vardef standard error of the J <dash-expression> parameter estimate, , for J = 1, 2, ..., p.
        /// </param>
        /// <param name="cov">
        /// the upper triangular part of the variance-covariance matrix of the (selected) parameter estimates given in B, stored by rows.
        /// </param>
        /// <param name="res">
        /// the residuals. If weight = 'W', the residuals are defined as , otherwise .
        /// </param>
        /// <param name="h">
        /// the K_vardef leverages (i.e., diagonal values from the 'hat' matrix).
        /// </param>
        /// <param name="q">
        /// details of the QR factorization of X.
        /// </param>
        /// <param name="svd">
        /// [out] logical.
        /// </param>
        /// <param name="irank">
        /// [out] integer.
        /// </param>
        /// <param name="p">
        /// contains details of the SVD of X.
        /// </param>
        /// <param name="tol">
        /// K_vardef value of the tolerance to be used in the SVD.
        /// </param>
        /// <param name="wk">
        /// double  array with dimension at least .
        /// </param>
        /// <param name="ifail">
        /// [out] integer.
        /// </param>
        public static void g02da(string mean, string weight, int n, double[,] x, int m, int[] isx, int ip, double[] y, double[] wt, out double rss, out int idf, double[] b, double[] se, double[] cov, double[] res, double[] h, double[,] q, out bool svd, out int irank, double[] p, double tol, double[] wk, out int ifail)
        {
            // Every out parameter gets a value before the try block, as the language requires. If
            // an exception occurs before the native call, the caller receives rss 0, idf 0, irank
            // 0 and svd true.
            rss = 0.0;
            idf = 0;
            svd = true;
            irank = 0;
            ifail = 0;
            // The flow matches the other two methods, with two differences. mean and weight are
            // reduced to single characters first, and only x and q are transposed, while the 1-D
            // arrays go to the native call directly.
            try
            {
                /* Scalar arguments */
                int _MODE;
                int _SVD;
                /* (argument names in FT code) */
                byte[] _MEAN;
                byte[] _WEIGHT;
                int _LDX;
                int _LDQ;

                /* Array arguments */
                double[,] _X;
                double[,] _Q;


                /* Output Text Array  and Optional parameter handling */
                byte[] _OutputText;
                int _OutPutTextLength;


                // This is the 200-byte diagnostic buffer. Whatever the native routine does not
                // write stays zero.
                _OutputText = new byte[200];
                _OutPutTextLength = 200;


                /* Initialize input for Function call */

                if (mean.Length == 0)
                {
                    // An empty mean is replaced by a single space. This avoids calling Substring
                    // on an empty string and still passes exactly one character.
                    mean = " ";
                }
                else
                {
                    // Only the first character is kept, in upper case, so "mean" becomes "M" and
                    // "z" becomes "Z".
                    mean = mean.Substring(0, 1).ToUpper();
                }
                // weight is normalised the same way, so an empty string becomes a space and
                // "weighted" becomes "W".
                if (weight.Length == 0)
                {
                    weight = " ";
                }
                else
                {
                    weight = weight.Substring(0, 1).ToUpper();
                }

                _MODE = 1;
                {
                    var _buf1 = new byte[1];
                    // Each character argument is built with length 1 into its own one-byte buffer
                    // and passed with _MEAN_len or _WEIGHT_len, which are both set to 1 below.
                    _MEAN = MelraFen.GetByteArrayFromString(mean, 1, _buf1);
                }
                {
                    var _buf2 = new byte[1];
                    _WEIGHT = MelraFen.GetByteArrayFromString(weight, 1, _buf2);
                }

                // Both x and q use n as their leading dimension, so the native routine sees n rows
                // per column of each.
                _LDX = n;
                _LDQ = n;
                // _SVD is set to 0 before the call and written by the native routine as an out
                // argument. It is mapped to the bool svd after the message step.
                _SVD = 0;
                int _MEAN_len = 1;
                int _WEIGHT_len = 1;

                /* Copy multidimensional literal array parameter to x and tranpose  */
                if (x.Length != 0 || m != 1)
                {
                    // These checks are skipped only when x is empty and m is 1. Otherwise x needs
                    // at least n rows (observations) and m columns.
                    if (x.GetLength(0) < _LDX)
                    {
                        throw new SelteRia("Invalid dimension for array x : " +
                            "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (x.GetLength(1) < m)
                    {
                        throw new SelteRia("Invalid dimension for array x : " +
                            "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDX < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (m < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // _X is m by n, and x[j, i] for observation j and column i is stored at _X[i, j].
                // With n = 5 and m = 3, x[4, 2] goes to _X[2, 4], and rows past n or columns past
                // m are ignored.
                _X = new double[m, _LDX];
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                    for (int j = 0; j < _LDX; ++j)
                    {
                        for (int i = 0; i < m; ++i)
                        {
                            _X[i, j] = x[j, i];
                        }
                    }

                // q has ip + 1 columns, so only ip below -1 is rejected here. With ip = -1 the
                // buffer has zero rows.
                if (ip + 1 < 0)
                    throw new SelteRia("Invalid dimension for array q : " +
                            "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (_LDQ < 0)
                    throw new SelteRia("Invalid dimension for array q : " +
                            "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                // _Q is (ip + 1) by n, for example 3 by 5 when ip = 2 and n = 5. It is transposed
                // back into the caller's n by (ip + 1) q after the call.
                _Q = new double[ip + 1, _LDQ];

                // ifail enters the native call as 1 by reference. The 1-D arrays y, wt, b, se,
                // cov, res, h, p and wk are passed as they are, with no size check or copy in this
                // method.
                ifail = 1;
                /* Function call */
                if (System.IntPtr.Size == 4)
                {

                    // In the 32-bit call each character argument is followed at once by its
                    // length, and the text length comes before ref ifail.
                    G02DAFT32(ref _MODE, _MEAN, _MEAN_len, _WEIGHT, _WEIGHT_len, ref n, _X, ref _LDX, ref m, isx, ref ip, y, wt, out rss, out idf, b, se, cov, res, h, _Q,
                                ref _LDQ, out _SVD, out irank, p, ref tol, wk, _OutputText, _OutPutTextLength, ref ifail);
                }
                else
                {

                    // In the 64-bit call the lengths of mean, weight and the text buffer all come
                    // last, after ref ifail. Keep the two argument lists in step when you change
                    // them.
                    G02DAFT64(ref _MODE, _MEAN, _WEIGHT, ref n, _X, ref _LDX, ref m, isx, ref ip, y, wt, out rss, out idf, b, se, cov, res, h, _Q,
                                ref _LDQ, out _SVD, out irank, p, ref tol, wk, _OutputText, ref ifail, _MEAN_len, _WEIGHT_len, _OutPutTextLength);
                }

                /* Gather the output info to display the errors and warnings */
                if (ifail != 0)
                {
                    string _messageString;

                    int _number_of_tokens;
                    string _tempString;
                    string _funcName;

                    // The message stays empty if no code matches, and the warning then shows only
                    // the function name and ifail.
                    _messageString = "";
                    _funcName = "g02da";


                    ASCIIEncoding _encoding = new ASCIIEncoding();
                    _tempString = _encoding.GetString(_OutputText);
                    // Tokens are runs of letters, digits, '-', '.' and '+'. Token 1 picks the
                    // message, and tokens 3 and 4 supply its values.
                    MatchCollection _tokens = Regex.Matches(_tempString, @"[a-zA-Z0-9---.\+]+");
                    _number_of_tokens = _tokens.Count;
                    /* For non-NagErrors */
                    if (ifail == -399)
                    {
                        // ifail -399 selects the fixed licence-key text without reading any
                        // tokens.
                        _messageString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (_number_of_tokens > 2)
                    {
                        // Else display the NAG Error Info.

                        string _tokenOne = _tokens[1].Value;
                        // A token 1 that is not an integer makes int.Parse throw. The general
                        // catch then sets ifail to -9000 and leaves svd and q without their
                        // copy-back.
                        int _tokenOneInt = int.Parse(_tokenOne);

                        // A message is chosen only when the code, the exact token count and ifail
                        // all match. Several codes share ifail 1 and are told apart by token 1
                        // alone.
                        if ((_tokenOne == "99990") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, tol = {0}.\n Constraint: tol >= 0.0.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99991") && (_number_of_tokens == 3) && (ifail == 5))
                        {
                            _messageString = string.Format("Degrees of freedom for error equal 0.");
                        }
                        if ((_tokenOne == "99992") && (_number_of_tokens == 5) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, ip = {0} and n = {1}.\n Constraint: ip <= n.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99993") && (_number_of_tokens == 3) && (ifail == 6))
                        {
                            _messageString = string.Format("SVD solution failed to converge.");
                        }
                        if ((_tokenOne == "99994") && (_number_of_tokens == 4) && (ifail == 3))
                        {
                            _messageString = string.Format("On entry, element {0} of wt < 0.0.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99986") && (_number_of_tokens == 4) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, element {0} of isx < 0.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99995") && (_number_of_tokens == 4) && (ifail == 2))
                        {
                            // Here token 3 is the weight character the native routine reported,
                            // shown inside quotes.
                            _messageString = string.Format("On entry, weight does not have a valid value: weight = '{0}'.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99987") && (_number_of_tokens == 4) && (ifail == 4))
                        {
                            _messageString = string.Format("On entry, value of ip incompatible with number of nonzero values of isx:\n ip = {0}.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99996") && (_number_of_tokens == 4) && (ifail == 2))
                        {
                            _messageString = string.Format("On entry, mean does not have a valid value: mean = '{0}'.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99988") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99997") && (_number_of_tokens == 5) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99998") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", _tokens[3].Value);
                        }
                        if ((_tokenOne == "99989") && (_number_of_tokens == 5) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, first dimension of array q = {0} and n = {1}.\n Constraint: first dimension of array q >= n.", _tokens[3].Value, _tokens[4].Value);
                        }
                        if ((_tokenOne == "99999") && (_number_of_tokens == 4) && (ifail == 1))
                        {
                            _messageString = string.Format("On entry, n = {0}.\n Constraint: n >= 2.", _tokens[3].Value);
                        }
                    }

                    /* Display the Error Message  */
                    PrintManager.Warning("\n  Message \n" + _messageString +
                                            "\n    Call to    " + _funcName +
                                            " returned with ifail = " + ifail + "\n");

                }
                /* Fill in place holders */
                svd = (_SVD == 0 ? false : true);

                // The line above sets svd to true for any nonzero _SVD. q is then exempt from the
                // checks only when it is empty and ip is 0; otherwise it needs at least n rows and
                // ip + 1 columns.
                if (q.Length != 0 || ip + 1 != 1)
                {
                    if (q.GetLength(0) < _LDQ)
                    {
                        throw new SelteRia("Invalid dimension for array q : " +
                                "Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (q.GetLength(1) < ip + 1)
                    {
                        throw new SelteRia("Invalid dimension for array q : " +
                                "Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (_LDQ < 0)
                    {
                        throw new SelteRia("Invalid dimension for array q : " +
                                "Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (ip + 1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array q : " +
                                "Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // q[i, j] = _Q[j, i] for i below n and j below ip + 1. With n = 5 and ip = 2 that
                // fills the leading 5 by 3 block, and q[4, 1] comes from _Q[1, 4].
                if (q.GetLength(0) > 0 && q.GetLength(1) > 0)
                    for (int i = 0; i < _LDQ; i++)
                    {

                        for (int j = 0; j < ip + 1; j++)
                        {
                            q[i, j] = _Q[j, i];
                        }
                    }
            }
            catch (SelteRia _selteRia)
            {
                // A SelteRia, such as a dimension error on x or q, sets ifail to its ErrorNumber.
                // Out values already assigned, like rss or irank from the native call, are kept.
                ifail = _selteRia.ErrorNumber;
                string _funcName = "g02da";
                PrintManager.Warning("\n  Message : " + _selteRia.Message +
                                        "\n   Call to   " + _funcName +
                                        " returned with ifail " + ifail + "\n");
            }
            catch (Exception _exception)
            {
                // Any other exception gives ifail -9000, and the out parameters keep whatever
                // values they had when it was thrown.
                ifail = -9000;
                string _funcName = "g02da";
                PrintManager.Warning("\n  Message : " + _exception.Message +
                                        "\n    Call to   " + _funcName +
                                        " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
