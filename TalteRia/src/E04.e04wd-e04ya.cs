/*
 * Wraps three native optimization routines behind managed signatures: e04wd runs the constrained
 * solver, e04xa evaluates an objective with derivative estimates, and e04ya checks a residual
 * Jacobian. Each wrapper validates dimensions and moves every 2-D array through a transposed local
 * array, whose row-major storage matches the column-major layout the native side reads. It then
 * picks the 32- or 64-bit entry point from IntPtr.Size and passes private helper delegates that
 * turn callback pointers into managed arrays. On a nonzero ifail, the native 200-byte message
 * record is tokenized into warning text before output matrices are transposed back. Exceptions
 * become ifail values instead of propagating.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;
using System.Security;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// <para>e04wd solves quadratic programming and smooth constrained optimization problems using sequential
        /// quadratic programming. It is intended for linear and nonlinear constraints.</para>
        /// </summary>
        /// <param name="n">n, the number of variables.</param>
        /// <param name="nclin">Number of general linear constraints.</param>
        /// <param name="ncnln">Number of nonlinear constraints.</param>
        /// <param name="a">Matrix of the coefficients of the general linear constraints.</param>
        /// @if DOTNET
        /// <para>The first dimension of the array <paramref name="a"></paramref> must be at least <c>max(1</c> , <paramref name="nclin"></paramref>).</para>
        /// <para>The second dimension of the array <paramref name="a"></paramref> must be at least <paramref name="n"></paramref> if <paramref name="nclin"></paramref> <c> ></c> 0, and at least 1 otherwise.</para>
        /// @endif
        /// <param name="bl">Lower bounds for the variables, the linear constraints and the nonlinear constraints.</param>
        /// <param name="bu">Upper bounds for the variables, the linear constraints and the nonlinear constraints.</param>
        /// <param name="confun">confun must calculate the nonlinear constraint functions and their Jacobian for a specified
        /// vector of x-values.</param>
        /// <param name="objfun">objfun must calculate the nonlinear part of the objective function and its gradient for a
        /// specified x-value.</param>
        /// <param name="majits">On exit: the number of major iterations performed.</param>
        /// <param name="istate">The states of the constraints (i.e., bounds and general linear
        /// constraints).</param>
        /// <param name="ccon">The values of the nonlinear constraints.</param>
        /// <param name="cjac">Jacobian matrix of the nonlinear constraint functions.</param>
        /// @if DOTNET
        /// <para>The first dimension of the array <paramref name="cjac"></paramref> must be at least <c>max(1</c> , <paramref name="ncnln"></paramref>).</para>
        /// <para>The second dimension of the array <paramref name="cjac"></paramref> must be at least <paramref name="n"></paramref> if <paramref name="ncnln"></paramref> <c> ></c> 0, and at least 1 otherwise.</para>
        /// @endif
        /// <param name="clamda">Contains a multiplier estimate for each constraint.</param>
        /// <param name="objf">The value of the objective function at the final iterate.</param>
        /// <param name="grad">The objective gradient.</param>
        /// <param name="h">An estimate of the Hessian.</param>
        /// @if DOTNET
        /// <para>Both dimensions of the array <paramref name="h"></paramref> must be at least <paramref name="n"></paramref>.</para>
        /// @endif
        /// <param name="x">Contains the initial guess at the solution; on exit the final iterate.</param>
        /// <param name="options">Optional parameters.</param>
        /// @if DOTNET
        /// <para><paramref name="options"></paramref> is a TalteRia.E04.e04wdOptions object that holds the workspace, the message logger and the warning logger.</para>
        /// @endif
        /// <param name="ifail"><para>An error status.</para>
        /// <para><b>ifail</b> = <b>0</b></para>
        /// <para> Normal exit.</para>
        /// <para><b>ifail</b> = <b>1</b></para>
        /// <para> The initialization method has not been called, or the dimension of array iw or rw is less than 600.</para>
        /// <para><b>ifail</b> = <b>2</b></para>
        /// <para> An invalid value of n, nclin or ncnln, an invalid first dimension of a, cjac or h, inconsistent
        /// or equal infinite bounds, or basis file dimensions that do not match this problem.</para>
        /// <para><b>ifail</b> = <b>3</b></para>
        /// <para> The requested accuracy could not be achieved.</para>
        /// <para><b>ifail</b> = <b>4</b></para>
        /// <para> The problem appears to be infeasible.</para>
        /// <para><b>ifail</b> = <b>5</b></para>
        /// <para> The problem appears to be unbounded.</para>
        /// <para><b>ifail</b> = <b>6</b></para>
        /// <para> An iteration limit was reached, or the Superbasics Limit is too small.</para>
        /// <para><b>ifail</b> = <b>7</b></para>
        /// <para> Numerical difficulties have been encountered.</para>
        /// <para><b>ifail</b> = <b>8</b></para>
        /// <para> A user-supplied function computes incorrect derivatives.</para>
        /// <para><b>ifail</b> = <b>9</b></para>
        /// <para> A user-supplied function is undefined.</para>
        /// <para><b>ifail</b> = <b>10</b></para>
        /// <para> A user-supplied function requested termination.</para>
        /// <para><b>ifail</b> = <b>11</b></para>
        /// <para> Memory allocation of the workspace failed.</para>
        /// <para><b>ifail</b> = <b>12</b></para>
        /// <para> Internal memory allocation was insufficient.</para>
        /// <para><b>ifail</b> = <b>13</b></para>
        /// <para> An error has occurred in the basis package.</para>
        /// <para><b>ifail</b> = <b>14</b></para>
        /// <para> An unexpected error has occurred.</para>
        /// <para><b>ifail</b> = -<b>399</b></para>
        /// <para> The licence key was not found.</para>
        /// <para><b>ifail</b> = -<b>4000</b></para>
        /// <para> An array has an invalid dimension.</para>
        /// <para><b>ifail</b> = -<b>9000</b></para>
        /// <para> Execution failed.</para>
        /// </param>
        /// @if DOTNET
        public
        /// @endif
        static void e04wd
        #region e04wd_pinvoke
        (int n, int nclin, int ncnln, double[,] a, double[] bl, double[] bu, E04WD_CONFUN confun, E04WD_OBJFUN objfun, out int majits, int[] istate, double[] ccon, double[,] cjac, double[] clamda, out double objf, double[] grad, double[,] h, double[] x, e04wdOptions options, out int ifail)
        #endregion
        {
            // Out parameters must be assigned before any return, including the catch paths, so
            // they start at defaults; the native call then overwrites majits and objf.
            majits = default(int);
            objf = default(double);
            ifail = default(int);
            // rec receives the native message record, and its 200-byte length is passed separately
            // as lrec, so the two must change together. iuser and ruser are one-element
            // placeholders handed to the native routine; the callback helpers receive them only as
            // pointers and do not forward them to the caller's delegates.
            byte[] rec = new byte[200];
            int lrec = 200;
            int[] iuser = new int[1];
            double[] ruser = new double[1];
            int ldcj;
            int i;
            int[] iw_local;
            int leniw;
            int lenrw;
            int ldh;
            int lda;
            int ncola;
            int ncolcj;
            double[,] aa;
            int xindex0;
            int bi;
            double[] bl_local;
            double[] bu_local;
            int[] istate_local;
            double[] ccon_local;
            double[,] cjac_local;
            double[] clamda_local;
            double[] grad_local;
            double[,] h_local;
            int xi;
            double[] x_local;
            E04WD_CONFNH confnh_e04wd_delegate;
            E04WD_OBJFNH e04wd_objfnh_delegate;
            string func;
            System.Text.ASCIIEncoding asciiEncoding;
            string error;
            string record;
            System.Text.RegularExpressions.MatchCollection message;
            int numMatches;
            string rcode;
            string funcExc, nagFuncExc;
            PrintManager.MessageLogger warningDel;
            PrintManager.MessageLogger warningDelC;
            int a_dimension0;
            int a_dimension1;
            try
            {
                i = 1;
                // iw_local refers to options.iw itself, so the native routine works directly in
                // the options workspace. leniw and lenrw come from the real array lengths, and the
                // record decoding below reports when either is too small.
                iw_local = options.iw;
                leniw = options.iw.Length;
                lenrw = options.rw.Length;
                // lda and ldcj are passed on every call, so they are kept at least 1 even with no
                // constraints. Example: nclin = 0 gives lda = 1.
                lda = System.Math.Max(1, nclin);
                ldcj = System.Math.Max(1, ncnln);
                // ldh is n itself and is not raised to 1, so n = 0 gives a zero-size h_local.
                ldh = n;
                ncola = 0;
                // ncola is the column count the native side reads for a: n when there are linear
                // constraints, otherwise a single dummy column, so a problem without them still
                // gets a 1 × 1 buffer.
                if (nclin > 0)
                {
                    ncola = n;
                }
                else
                {
                    ncola = 1;
                }
                ncolcj = 0;
                // ncolcj follows the same rule for cjac, driven by ncnln instead of nclin.
                if (ncnln > 0)
                {
                    ncolcj = n;
                }
                else
                {
                    ncolcj = 1;
                }
                // The checks are skipped only when a is empty and a dummy column is all that is
                // needed. Example: nclin = 0 gives lda = ncola = 1, so a zero-length a passes;
                // nclin = 2 with n = 3 requires a to be at least 2 × 3. The negative-size tests
                // run only after both size comparisons pass.
                if (a.Length != 0 || ncola != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < ncola)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (ncola < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // aa is allocated [columns, rows], the transpose of a, so its row-major memory
                // equals a in column-major order with leading dimension lda. Example: nclin = 2, n
                // = 3: a[1,2] lands in aa[2,1] at flat offset 2·2+1 = 5, which is row 1 + column 2
                // × lda.
                aa = new double[ncola, lda];
                // Only the leading lda × ncola block is copied, and extra rows or columns of a are
                // ignored. An empty a leaves aa all zero. a has no copy-back after the call.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (xindex0 = 0; xindex0 < lda; ++xindex0)
                    {
                        for (bi = 0; bi < ncola; ++bi)
                        {
                            aa[bi, xindex0] = a[xindex0, bi];
                        }
                    }
                }
                // cjac gets the same guard and transposed copy as a. It is also written back after
                // the call, so the same checks and a reversed copy appear again further down.
                if (cjac.Length != 0 || ncolcj != 1)
                {
                    if (cjac.GetLength(0) < ldcj)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (cjac.GetLength(1) < ncolcj)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldcj < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (ncolcj < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // cjac_local is [ncolcj, ldcj] for the same column-major reason as aa, so the
                // native side sees ldcj rows and ncolcj columns.
                cjac_local = new double[ncolcj, ldcj];
                if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0)
                {
                    for (a_dimension0 = 0; a_dimension0 < ldcj; ++a_dimension0)
                    {
                        for (a_dimension1 = 0; a_dimension1 < ncolcj; ++a_dimension1)
                        {
                            cjac_local[a_dimension1, a_dimension0] = cjac[a_dimension0, a_dimension1];
                        }
                    }
                }
                // h is square, so n takes the place of both the row and column counts in the
                // guard. With n = 1, an empty h skips the checks and h_local becomes 1 × 1. A
                // negative n passes the size comparisons but fails the ldh < 0 test, since ldh
                // equals n.
                if (h.Length != 0 || n != 1)
                {
                    if (h.GetLength(0) < ldh)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (h.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldh < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // The incoming contents of h are transposed into h_local and passed to the native
                // routine. After the call, h_local is transposed back into h.
                h_local = new double[n, ldh];
                if (h.GetLength(0) > 0 && h.GetLength(1) > 0)
                {
                    for (xi = 0; xi < ldh; ++xi)
                    {
                        for (bi = 0; bi < n; ++bi)
                        {
                            h_local[bi, xi] = h[xi, bi];
                        }
                    }
                }
                // These locals hold the caller's own array references, and the assignment copies
                // no elements. Whatever the native routine writes into bl, bu, istate, ccon,
                // clamda, grad or x must reach the caller through the call's marshaling, because
                // no copy-back follows for these arrays.
                bl_local = bl;
                bu_local = bu;
                istate_local = istate;
                ccon_local = ccon;
                clamda_local = clamda;
                grad_local = grad;
                x_local = x;
                // Each helper takes the caller's delegate as its first argument, and the native
                // routine receives both, so every callback passes through a helper that turns raw
                // pointers into managed arrays before calling confun or objfun.
                confnh_e04wd_delegate = new E04WD_CONFNH(confnh_e04wd_helper_delegate_method);
                e04wd_objfnh_delegate = new E04WD_OBJFNH(objfnh_e04wd_helper_delegate_method);
                // ifail is passed by reference and holds 1 on entry to the native routine. Its
                // value afterwards selects the message decoding below and is returned to the
                // caller unless an exception replaces it.
                ifail = 1;
                // IntPtr.Size is 4 in a 32-bit process. The two entry points take the same
                // arguments, but lrec comes before ifail for 32-bit and after it for 64-bit, so
                // any edit must follow each declaration's order.
                if (IntPtr.Size == 4)
                {
                    E04WDFT32(ref i, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldh, aa, bl_local, bu_local, confun, confnh_e04wd_delegate, objfun, e04wd_objfnh_delegate, out majits, istate_local, ccon_local, cjac_local, clamda_local, out objf, grad_local, h_local, x_local, iw_local, ref leniw, options.rw, ref lenrw, iuser, ruser, rec, lrec, ref ifail);
                }
                else
                {
                    E04WDFT64(ref i, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldh, aa, bl_local, bu_local, confun, confnh_e04wd_delegate, objfun, e04wd_objfnh_delegate, out majits, istate_local, ccon_local, cjac_local, clamda_local, out objf, grad_local, h_local, x_local, iw_local, ref leniw, options.rw, ref lenrw, iuser, ruser, rec, ref ifail, lrec);
                }
                // A nonzero ifail, positive or negative, only produces a warning. The copy-back of
                // cjac and h below still runs afterwards.
                if (ifail != 0)
                {
                    error = "";
                    func = "e04wd";
                    asciiEncoding = new System.Text.ASCIIEncoding();
                    // The buffer is decoded as ASCII. Its unused bytes stay zero and, like spaces,
                    // fall outside the token pattern, so they produce no matches.
                    record = asciiEncoding.GetString(rec);
                    // The class matches letters, digits, '-', '.' and '+' (the range from '-' to
                    // '-' is just the hyphen), so each token is a word or a signed number. The
                    // decoding relies on token 1 being the numeric code and tokens 3 onward being
                    // the values put into the message, so numMatches fixes how many values are
                    // present.
                    message = System.Text.RegularExpressions.Regex.Matches(record, "[a-zA-Z0-9---.\\+]+");
                    numMatches = message.Count;
                    // The licence case is checked first and needs no tokens. Any other ifail needs
                    // more than two tokens, or error stays empty.
                    if (ifail == -399)
                    {
                        error = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
                            );
                    }
                    else if (message.Count > 2)
                    {
                        // int.Parse throws a FormatException if token 1 is not an integer. That
                        // exception is caught by the generic handler below, so the call then ends
                        // with ifail = -9000 instead of the native code.
                        rcode = message[1].Value;
                        int icode = int.Parse(rcode);
                        // Branches are tried in order and the first match wins, so a specific code
                        // must come before the fallback for the same ifail. Example: ifail = 1
                        // with code 10011 and four tokens reports iw, while any other four-token
                        // ifail 1 record falls through to the rw message.
                        if (rcode == "1000" && numMatches == 3 && ifail == 1 )
                        {
                            error = string.Format("Initialization method the method rtnrefs1 has not been called."
                            );
                        }
                        else if (rcode == "10011" && numMatches == 4 && ifail == 1 )
                        {
                            // Four tokens mean one value: message[3] is the supplied array length.
                            error = string.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 600.", message[3].Value
                            );
                        }
                        else if ( ifail == 1 && numMatches == 4 )
                        {
                            error = string.Format("On entry, dimension of array rw = {0}.\n Constraint: dimension of array rw >= 600.", message[3].Value
                            );
                        }
                        else if (rcode == "10031" && numMatches == 5 && ifail == 2 )
                        {
                            // Five tokens mean two values: message[3] is the supplied argument and
                            // message[4] is the bound it violated.
                            error = string.Format("On entry, n = {0}.\n Constraint: n >= {1}.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "10032" && numMatches == 5 && ifail == 2 )
                        {
                            error = string.Format("On entry, nclin = {0}.\n Constraint: nclin >= {1}.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "10033" && numMatches == 5 && ifail == 2 )
                        {
                            error = string.Format("On entry, ncnln = {0}.\n Constraint: ncnln >= {1}.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "10041" && numMatches == 5 && ifail == 2 )
                        {
                            // The three first-dimension codes report the leading dimension as the
                            // native routine received it, which is lda, ldcj or ldh computed above
                            // rather than the caller's array size.
                            error = string.Format("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= nclin.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "10042" && numMatches == 5 && ifail == 2 )
                        {
                            error = string.Format("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= ncnln.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "10043" && numMatches == 5 && ifail == 2 )
                        {
                            error = string.Format("On entry, first dimension of array h = {0} and\n n = {1}.\n Constraint: first dimension of array h >= n.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "1005" && numMatches == 6 && ifail == 2 )
                        {
                            // Six tokens carry the item name in message[3] and two numbers in
                            // message[4] and message[5].
                            error = string.Format("On entry, bounds bl and bu for {0} are equal and infinite.\n bl = bu = {1} and bigbnd = {2}.", message[3].Value, message[4].Value, message[5].Value
                            );
                        }
                        else if (rcode == "1006" && numMatches == 6 && ifail == 2 )
                        {
                            error = string.Format("On entry, bounds for {0} are inconsistent.\n bl = {1} and bu = {2}.", message[3].Value, message[4].Value, message[5].Value
                            );
                        }
                        else if (rcode == "1007" && numMatches == 7 && ifail == 2 )
                        {
                            // Codes 1007 and 1008 carry one more token than 1005 and 1006; the
                            // first two values are printed with no space between {0} and {1}, so
                            // together they form one item label.
                            error = string.Format("On entry, bounds bl and bu for {0}{1} are\nequal and infinite.\n bl = bu = {2} and\nbigbnd = {3}.", message[3].Value, message[4].Value, message[5].Value, message[6].Value
                            );
                        }
                        else if (rcode == "1008" && numMatches == 7 && ifail == 2 )
                        {
                            error = string.Format("On entry, bounds for {0}{1} are\ninconsistent.\n bl = {2} and bu = {3}.", message[3].Value, message[4].Value, message[5].Value, message[6].Value
                            );
                        }
                        else if (rcode == "1009" && numMatches == 3 && ifail == 2)
                        {
                            error = string.Format("Basis file dimensions do not match this problem."
                            );
                        }
                        else if ( ifail == 3 && numMatches == 3)
                        {
                            error = string.Format("The requested accuracy could not be achieved."
                            );
                        }
                        else if (rcode == "11" && numMatches == 3 && ifail == 4 )
                        {
                            error = string.Format("The linear constraints appear to be infeasible."
                            );
                        }
                        else if (rcode == "12" && numMatches == 3 && ifail == 4 )
                        {
                            error = string.Format("The problem appears to be infeasible.\nThe linear equality constraints could not be satisfied."
                            );
                        }
                        else if (rcode == "13" && numMatches == 3 && ifail == 4 )
                        {
                            error = string.Format("The problem appears to be infeasible.\nNonlinear infeasibilites have been minimized."
                            );
                        }
                        else if ( ifail == 4 && numMatches == 3)
                        {
                            error = string.Format("The problem appears to be infeasible.\nInfeasibilites have been minimized."
                            );
                        }
                        else if (rcode == "21" && numMatches == 3 && ifail == 5 )
                        {
                            error = string.Format("The problem appears to be unbounded.\nThe objective function is unbounded."
                            );
                        }
                        else if ( ifail == 5 && numMatches == 3)
                        {
                            error = string.Format("The problem appears to be unbounded.\nThe constraint violation limit has been reached."
                            );
                        }
                        else if (rcode == "31" && numMatches == 3 && ifail == 6 )
                        {
                            error = string.Format("Iteration limit reached."
                            );
                        }
                        else if (rcode == "32" && numMatches == 3 && ifail == 6)
                        {
                            error = string.Format("Major iteration limit reached."
                            );
                        }
                        else if ( ifail == 6 && numMatches == 3)
                        {
                            error = string.Format("The value of the optional parameter Superbasics Limit is too small."
                            );
                        }
                        else if ( ifail == 7 && numMatches == 3)
                        {
                            error = string.Format("Numerical difficulties have been encountered and no further progress can\nbe made."
                            );
                        }
                        else if (rcode == "51" && numMatches == 3 && ifail == 8 )
                        {
                            error = string.Format("User-supplied function computes incorrect objective derivatives."
                            );
                        }
                        else if ( ifail == 8 && numMatches == 3)
                        {
                            error = string.Format("User-supplied function computes incorrect constraint derivatives."
                            );
                        }
                        else if (rcode == "61" && numMatches == 3 && ifail == 9 )
                        {
                            error = string.Format("User-supplied function is undefined at the first feasible point."
                            );
                        }
                        else if (rcode == "62" && numMatches == 3 && ifail == 9 )
                        {
                            error = string.Format("User-supplied function is undefined at the initial point."
                            );
                        }
                        else if ( ifail == 9 && numMatches == 3)
                        {
                            error = string.Format("Unable to proceed into undefined region of user-supplied function."
                            );
                        }
                        else if (rcode == "72" && numMatches == 3 && ifail == 10 )
                        {
                            error = string.Format("User-supplied constraint function requested termination."
                            );
                        }
                        else if ( ifail == 10 && numMatches == 3)
                        {
                            error = string.Format("User-supplied objective function requested termination."
                            );
                        }
                        else if ( ifail == 11 && numMatches == 5)
                        {
                            // ifail 11 is the one late case needing five tokens, carrying the two
                            // workspace sizes the allocation attempted.
                            error = string.Format("Internal error: memory allocation failed when attempting to allocate\nworkspace sizes {0} and {1}.", message[3].Value, message[4].Value
                            );
                        }
                        else if ( ifail == 12 && numMatches == 3)
                        {
                            error = string.Format("Internal memory allocation was insufficient. Please contact NAG ."
                            );
                        }
                        else if ( ifail == 13 && numMatches == 3)
                        {
                            error = string.Format("An error has occurred in the basis package, perhaps indicating incorrect\nsetup of arrays.\nSet the optional parameter Print File and examine the output carefully for\nfurther information."
                            );
                        }
                        else if (ifail ==  14 && numMatches == 3 )
                        {
                            error = string.Format("An unexpected error has occurred.\nSet the optional parameter Print File and examine the output carefully for\nfurther information."
                            );
                        }
                    }
                    // When no branch matched, error is empty and the warning still reports the
                    // function name and ifail. This method logs through options.Warning, not the
                    // static PrintManager logger that the other two methods use.
                    warningDel = options.Warning;
                    warningDel("\n  Message \n" + error + "\n    Call to    "
                     + func + " returned with ifail = " + ifail + "\n");
                }
                // These checks repeat the pre-call ones on unchanged inputs, so they pass here
                // whenever they passed before the call.
                if (cjac.Length != 0 || ncolcj != 1)
                {
                    if (cjac.GetLength(0) < ldcj)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (cjac.GetLength(1) < ncolcj)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldcj < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (ncolcj < 0)
                    {
                        throw new SelteRia("Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0)
                {
                    for (a_dimension0 = 0; a_dimension0 < ldcj; ++a_dimension0)
                    {
                        for (a_dimension1 = 0; a_dimension1 < ncolcj; ++a_dimension1)
                        {
                            // This reverses the earlier copy: native element (row r, column c)
                            // sits at cjac_local[c, r] and returns to cjac[r, c].
                            cjac[a_dimension0, a_dimension1] = cjac_local[a_dimension1, a_dimension0];
                        }
                    }
                }
                // h goes back through the same check-and-transpose step. Only cjac and h are
                // copied back among the 2-D arrays.
                if (h.Length != 0 || n != 1)
                {
                    if (h.GetLength(0) < ldh)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (h.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldh < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                if (h.GetLength(0) > 0 && h.GetLength(1) > 0)
                {
                    for (xi = 0; xi < ldh; ++xi)
                    {
                        for (bi = 0; bi < n; ++bi)
                        {
                            h[xi, bi] = h_local[bi, xi];
                        }
                    }
                }
                // Past this point the native ifail stands. An exception thrown earlier, including
                // one during the copy-back, instead lands in a catch block that overwrites ifail.
                return;
            }
            catch (SelteRia n_flag)
            {
                // SelteRia carries its own code, for example -4000 for a dimension error, and
                // that code becomes ifail. The outputs are not copied back on this path.
                ifail = n_flag.ErrorNumber;
                nagFuncExc = "e04wd";
                warningDelC = options.Warning;
                warningDelC("\n  Message : " + n_flag.Message
                    + "\n   Call to   " + nagFuncExc + " returned "
                                   + "with ifail " + ifail +  "\n");
                return;
            }
            catch (System.Exception exc)
            {
                // Any other exception, such as the FormatException from int.Parse or a
                // NullReferenceException from a null array argument, maps to -9000. Like the
                // SelteRia path, it skips the copy-back.
                ifail = -9000;
                funcExc = "e04wd";
                warningDel = options.Warning;
                warningDel("\n  Message : " + exc.Message
                                + "\n    Call to   " + funcExc + " returned with ifail "
                                + "-9000, execution failed. "
                                );
                return;
            }
        }
        /// <summary>
        /// Runs whenever the native routine calls back for constraints. It copies needc, x, the
        /// current ccon and the flat Jacobian into managed arrays, calls confun, and then writes
        /// only ccon and the Jacobian back. Changes confun makes to needc or x are discarded, and
        /// iuser_ptr and ruser_ptr are not read.
        /// </summary>
        private static void confnh_e04wd_helper_delegate_method(E04WD_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcj, IntPtr needc_ptr, IntPtr x_ptr, IntPtr ccon_ptr, IntPtr cjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            // needc has exactly ncnln elements, so with ncnln = 0 both the array and its copy are
            // empty.
            int[] needc = new int[ncnln];
            double[] x = new double[n];
            // ccon is sized max(1, ncnln) so the copy moves at least one element even with no
            // nonlinear constraints. The write-back uses the same count.
            double[] ccon = new double[System.Math.Max(1, ncnln)];
            // confun sees the Jacobian in natural [row, column] shape with ldcj rows, which can
            // exceed ncnln. The flat buffer holds the native column-major block of ldcj × n
            // values.
            double[,] cjac = new double[ldcj, n];
            double[] cjac_uglytranspose = new double[ldcj * n];
            Marshal.Copy(needc_ptr, needc, 0, ncnln);
            Marshal.Copy(x_ptr, x, 0, n);
            Marshal.Copy(ccon_ptr, ccon, 0, System.Math.Max(1, ncnln));
            Marshal.Copy(cjac_transpose_ptr, cjac_uglytranspose, 0, ldcj*n);
            // This unpacks column-major data: element (ld, dd) sits at offset dd·ldcj + ld.
            // Example: ldcj = 2, n = 3 puts element (1, 2) at offset 5.
            for (int ld = 0; ld < ldcj; ++ld)
            {
                for (int dd = 0; dd < n; ++dd)
                {
                    cjac[ld, dd] = cjac_uglytranspose[(dd * ldcj) + ld];
                }
            }
            // mode is forwarded by ref from this helper's own ref parameter, so a value confun
            // sets reaches the native routine. nstate is passed by value.
            confun(ref mode, ncnln, n, needc, x, ccon, cjac,  nstate);
            // This repacks with the same offset formula, so the whole ldcj × n block returns,
            // including any rows beyond ncnln.
            for (int d = 0; d < ldcj; ++d)
            {
                for (int dd = 0; dd < n; ++dd)
                {
                    cjac_uglytranspose[(dd* ldcj) +d] = cjac[d, dd];
                }
            }
            Marshal.Copy(ccon, 0, ccon_ptr, System.Math.Max(1, ncnln));
            Marshal.Copy(cjac_uglytranspose, 0, cjac_transpose_ptr, ldcj * n);
        }
        /// <summary>
        /// Follows the same pattern for the objective: x and grad are copied in, objfun runs, and
        /// only grad is copied back. objf needs no copy because it is a ref parameter bound to the
        /// native value, and changes to x are discarded.
        /// </summary>
        private static void objfnh_e04wd_helper_delegate_method(E04WD_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr grad_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            double[] x = new double[n];
            double[] grad = new double[n];
            Marshal.Copy(x_ptr, x, 0, n);
            Marshal.Copy(grad_ptr, grad, 0, n);
            objfun(ref mode, n, x, ref objf, grad,  nstate);
            Marshal.Copy(grad, 0, grad_ptr, n);
        }
        /// <summary>
        /// <para>
        /// e04xa evaluates the objective function at a point and, depending on mode, estimates of its first
        /// and second derivatives.
        /// </para>
        /// </summary>
        /// <param name="msglvl">Message level.</param>
        /// <param name="n">The number of independent variables, n.</param>
        /// <param name="epsrf">The relative accuracy of the objective function values.</param>
        /// <param name="x">The point at which the derivatives are estimated.</param>
        /// <param name="mode">Set mode to 0, 1 or 2 according to whether the calculations required need only first derivatives,
        /// first derivatives and the diagonal of the Hessian, or first and second derivatives.</param>
        /// @if DOTNET
        /// <para>Constraint: 0 &lt;= mode &lt;= 2.</para>
        /// @endif
        /// <param name="objfun">Given a point x this method must evaluate the objective function F = F(x).</param>
        /// <param name="hforw">Step lengths.</param>
        ///<param name="objf">Contains the function value F(x) at x.</param>
        /// <param name="objgrd">Estimates of the gradient.</param>
        /// <param name="hcntrl">Step lengths.</param>
        /// <param name="h">Estimates of second derivatives.</param>
        /// @if DOTNET
        /// <para>The first dimension of the array <paramref name="h"></paramref> must be at least n; the second at least 1 if mode = 0 and at least n otherwise.</para>
        /// @endif
        /// <param name="iwarn">A warning indicator.</param>
        /// <param name="info">Per-variable status; a nonzero value marks a problem with that variable.</param>
        /// <param name="ifail"> An error status.<para> ifail = <b>0</b></para>
        /// <para>  Normal exit.</para>
        /// <para>ifail = <b>1</b></para>
        /// <para>    On entry, mode is not 0, 1 or 2, n &lt; 1,
        ///               or first dimension of array h &lt; n.
        /// </para>
        /// <para> ifail = <b>2</b></para>
        /// <para> One or more variables have a nonzero info value.</para>
        /// </param>
        /// @if DOTNET
        public
        /// @endif 
        static void e04xa(int msglvl, int n, double epsrf, double[] x, ref int mode, E04XA_OBJFUN objfun, double[] hforw, out double objf, double[] objgrd, double[] hcntrl,  double[,] h, out int iwarn, int[] info, out int ifail)
        {
            // Defaults first, so every return path, including both catch blocks, leaves the out
            // parameters assigned.
            objf = default(double);
            iwarn = default(int);
            ifail = default(int);
            byte[] rec = new byte[200];
            int lrec = 200;
            int[] iuser = new int[1];
            double[] ruser = new double[1];
            int i;
            int lh;
            int hdim1;
            double[,] h_temp;
            int ih;
            int jh;
            E04XA_OBJFNH objfun_delegate;
            int fd_work;
            double[] work; 
            string function;
            byte[] function_b;
            int function_l;
            try
            {
                i = 1;
                // The routine name becomes a 6-byte array. The assignment function_l = 6 inside
                // the call both sets the length passed to the native routine later and supplies it
                // to the converter.
                function = "E04XAF";
                function_b = new byte[6];
                function_b = MelraFen.GetByteArrayFromString(function,function_l=6,function_b);
                lh=n;
                // h_temp is laid out [hdim1, lh], the transpose of the caller's h, so its
                // row-major storage is column-major with leading dimension n. Mode 0 needs one
                // column, modes 1 and 2 need n, and any other mode leaves hdim1 at 0.
                hdim1 = 0;
                if (mode == 0)
                {
                    hdim1 = 1;
                }
                else if (mode == 1 || mode == 2)
                {
                    hdim1 = n;
                }
                // hdim1 is 0, 1 or n here, so it is negative only when n is; lh equals n and is
                // tested next for the same reason.
                if (hdim1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (lh < 0)
                {
                    throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // h_temp starts at zero. The caller's h is never copied in, only filled from
                // h_temp after the call.
                h_temp = new double[hdim1, lh];
                objfun_delegate = new E04XA_OBJFNH(objfnh_e04xa_helper_delegate_method);
                fd_work = 0;
                // fd_work sizes the scratch array: n values for mode 0, n·(n+1) for modes 1 and 2,
                // and 0 for any other mode. Example: n = 3 gives 3 or 12.
                if (mode == 0)
                {
                    fd_work = n;
                }
                else if (mode == 1 || mode == 2)
                {
                    fd_work = n*(n+1);
                }
                // A negative size, for example negative n with mode 0, throws with -8000 given
                // directly as the code instead of through SelteRiaType.
                if (fd_work < 0)
                {
                    throw new SelteRia("The expression workdim evaluates to a negative value", -8000);
                }
                work = new double[fd_work];
                ifail = 1;
                // This uses the same pointer-size dispatch as e04wd; on the 64-bit entry,
                // function_l and lrec both move after ifail. Messages here go to the static
                // PrintManager logger rather than to an options object.
                if (IntPtr.Size == 4)
                {
                    E04XAFT32(ref i, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref msglvl, ref n, ref epsrf, x, ref mode, objfun, objfun_delegate, ref lh, hforw, out objf, objgrd, hcntrl, h_temp, out iwarn, work, iuser, ruser, info, function_b, function_l, rec, lrec, ref ifail);
                }
                else
                {
                    E04XAFT64(ref i, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref msglvl, ref n, ref epsrf, x, ref mode, objfun, objfun_delegate, ref lh, hforw, out objf, objgrd, hcntrl, h_temp, out iwarn, work, iuser, ruser, info, function_b, rec, ref ifail, function_l, lrec);
                }
                if (ifail != 0)
                {
                    string error = "";
                    string func = "e04xa";
                    System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                    string record = asciiEncoding.GetString(rec);
                    System.Text.RegularExpressions.MatchCollection message = System.Text.RegularExpressions.Regex.Matches(record, "[a-zA-Z0-9---.\\+]+");
                    int numMatches;
                    numMatches = message.Count;
                    if (ifail == -399)
                    {
                        error = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
                            );
                    }
                    else if (message.Count > 2)
                    {
                        // The parsed value is not kept, but a non-numeric token still throws and
                        // ends the call with ifail = -9000.
                        string rcode = message[1].Value;
                        int.Parse(rcode);
                        // Only four codes are decoded and there is no fallback, so any other
                        // record leaves error empty.
                        if (rcode == "99993" && numMatches == 5 && ifail == 1 )
                        {
                            error = string.Format("On entry, first dimension of array h = {0} and\n n = {1}.\n Constraint: first dimension of array h >= n.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "99994" && numMatches == 4 && ifail == 1)
                        {
                            error = string.Format("On entry, mode = {0}.\n Constraint: 0 <= mode <= 2.", message[3].Value
                            );
                        }
                        else if (rcode == "99999" && numMatches == 4 && ifail == 1)
                        {
                            error = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", message[3].Value
                            );
                        }
                        else if (rcode == "99998" && numMatches == 3 && ifail == 2)
                        {
                            error = string.Format("One or more variables have a nonzero info value."
                            );
                        }
                    }
                    PrintManager.MessageLogger warniDel = PrintManager.Warning;
                    warniDel("\n  Message \n" + error + "\n    Call to    "
                     + func + " returned with ifail = " + ifail + "\n");
                }
                // The shape of h is checked only now, after the native call has finished, so an
                // undersized h becomes a dimension error that replaces the native ifail. Example:
                // n = 4 with mode = 0 requires h to be at least 4 × 1; an empty h skips the checks
                // only when hdim1 is 1.
                if (h.Length != 0 || hdim1 != 1)
                {
                    if (h.GetLength(0) < lh)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (h.GetLength(1) < hdim1)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lh < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (hdim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array h : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Only the lh × hdim1 block is copied out of h_temp, so with mode 0 only column 0
                // of h is filled and the rest of h keeps its old contents.
                if (h.GetLength(0) > 0 && h.GetLength(1) > 0)            
                {                
                    for (ih = 0; ih < lh; ++ih)
                    {
                        for (jh = 0; jh < hdim1; ++jh)
                        {
                            h[ih, jh] = h_temp[jh, ih];
                        }
                    }
                }
                return;
            }
            catch (SelteRia n_flag)
            {
                // The dimension errors and the workspace-size error all arrive here, with the
                // exception's ErrorNumber becoming ifail. The h copy-back is skipped on this path.
                ifail = n_flag.ErrorNumber;
                string  funcExc = "e04xa";
                PrintManager.MessageLogger warningDelC = PrintManager.Warning;
                warningDelC("\n  Message : " + n_flag.Message
                    + "\n   Call to   " + funcExc + " returned "
                                   + "with ifail " + ifail +  "\n");
                return;
            }
            catch (System.Exception exc)
            {
                // -9000 covers other failures, for example a null h or a non-numeric code token in
                // the message record.
                ifail = -9000;
                string funcExc = "e04xa";
                PrintManager.MessageLogger warningDel = PrintManager.Warning;
                warningDel("\n  Message : " + exc.Message
                                + "\n    Call to   " + funcExc + " returned with ifail "
                                + "-9000, execution failed. "
                                );
                return;
            }
        }
        /// <summary>
        /// Uses the same marshaling as the e04wd objective helper, for the E04XA delegate type:
        /// objgrd round-trips through a managed copy, mode and objf pass by ref, and x is only
        /// copied in.
        /// </summary>
        private static void objfnh_e04xa_helper_delegate_method(E04XA_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
        {
            double[] x = new double[n];
            double[] objgrd = new double[n];
            Marshal.Copy(x_ptr, x, 0, n);
            Marshal.Copy(objgrd_ptr, objgrd, 0, n);
            objfun(ref mode, n, x, ref objf, objgrd, nstate);
            Marshal.Copy(objgrd, 0, objgrd_ptr, n);
        }

        /// <summary>
        /// <para>e04ya checks that a method for evaluating a vector of m nonlinear functions in n variables (n ≤ m)
        /// and their first derivatives produces derivative values which are consistent with the function values.</para>
        /// </summary>
        /// <param name="m">The number of residuals m.</param>
        /// <param name="n">The number of variables n.</param>
        /// <param name="lsqfun">The method to calculate the vector of residual functions and their first derivatives at a point x.</param>
        /// <param name="x">The point at which the check is made.</param>
        /// <param name="fvec">The values of the residuals at x.</param>
        /// <param name="fjac">Array to hold the first derivatives of the residuals at x.</param>
        /// @if DOTNET
        /// <para>The first dimension of the array <paramref name="fjac"></paramref> must be at least m; the second at least n.</para>
        /// @endif
        /// <param name="ifail">ifail An error status.
        /// <para>ifail = <b>0</b></para>
        /// <para>Normal exit.</para>
        /// <para>ifail = <b>1</b></para>
        /// <para>On entry, n &lt; 1, m &lt; n, the first dimension of fjac &lt; m, or the workspace is too small.</para>
        /// <para>ifail = <b>2</b></para>
        /// <para>It is very likely that an error has been made in forming the derivatives in lsqfun.</para>
        /// </param>
        /// @if DOTNET
        public
        /// @endif 
        static void e04ya(int m, int n, E04YA_LSQFUN lsqfun, double[] x, double[] fvec, double[,] fjac, out int ifail)
        {
            ifail = default(int);
            byte[] rec = new byte[200];
            int lrec = 200;
            int[] iuser = new int[1];
            double[] ruser = new double[1];
            int i;
            int fjac_local_dim0;
            int fjac_local_dim1;
            double[,] lsqfun_residiuals;
            E04YA_LSQFNH lsqfun_delegate;
            int liw;
            int[] iw;
            int lw;
            double[] w;
            try
            {
                i = 1;
                // fjac_local_dim0 = m is also passed as the leading dimension, so the native side
                // always sees a Jacobian exactly m rows tall, whatever the caller's array size.
                fjac_local_dim0 = m;
                fjac_local_dim1 = n;
                // Negative n or m is rejected here, before any allocation.
                if (fjac_local_dim1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (fjac_local_dim0 < 0)
                {
                    throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // lsqfun_residiuals is the transposed Jacobian buffer [n, m], whose row-major
                // storage is column-major m × n. It starts zeroed, and the caller's fjac is not
                // copied in.
                lsqfun_residiuals = new double[fjac_local_dim1, fjac_local_dim0];
                // lsqfun and this helper delegate are passed together to the native routine, as
                // with the callbacks of the other two methods.
                lsqfun_delegate = new E04YA_LSQFNH(lsqfnh_e04ya_helper_delegate_method);
                liw = 1;
                iw = new int[liw];
                // The workspace is one integer and 3n + m + mn doubles. Example: m = 5, n = 2
                // gives 6 + 5 + 10 = 21. The decoder below has messages for either length being
                // too small.
                lw = 3*n + m + m*n;
                w = new double[lw];
                ifail = 1;
                // The dispatch follows the same pointer-size rule as above, with only lrec moving
                // after ifail on the 64-bit entry. x and fvec are passed as the caller's arrays
                // with no copy-back here.
                if (IntPtr.Size == 4)
                {
                    E04YAFT32(ref i, ref m, ref n, lsqfun, lsqfun_delegate, x, fvec, lsqfun_residiuals, ref fjac_local_dim0, iw, ref liw, w, ref lw, iuser, ruser, rec, lrec, ref ifail);
                }
                else
                {
                    E04YAFT64(ref i, ref m, ref n, lsqfun, lsqfun_delegate, x, fvec, lsqfun_residiuals, ref fjac_local_dim0, iw, ref liw, w, ref lw, iuser, ruser, rec,  ref ifail, lrec);
                }
                if (ifail != 0)
                {
                    string error = "";
                    string func = "e04ya";
                    System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                    string record = asciiEncoding.GetString(rec);
                    System.Text.RegularExpressions.MatchCollection message = System.Text.RegularExpressions.Regex.Matches(record, "[a-zA-Z0-9---.\\+]+");
                    int numMatches;
                    numMatches = message.Count;
                    if (ifail == -399)
                    {
                        error = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"
                            );
                    }
                    else if (message.Count >2)
                    {
                        // As in e04xa, the parsed value is discarded; the parse only fails,
                        // throwing, when token 1 is not numeric.
                        string rcode = message[1].Value;
                        int.Parse(rcode);
                        // Codes 99905 and 99995 cover the two workspace lengths computed above,
                        // and 99993 with ifail 2 is the derivative-consistency failure. There is
                        // no fallback, so an unlisted code leaves error empty.
                        if (rcode == "99905" && numMatches == 4 && ifail == 1 )
                        {
                            error = string.Format("On entry, liw = {0}.\n Constraint: liw >= 1.", message[3].Value
                            );
                        }
                        else if (rcode == "99995" && numMatches == 5 && ifail == 1 )
                        {
                            error = string.Format("On entry, lw = {0}.\n Constraint: lw >= 3* n + m + m* n; that is, {1}.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "99997" && numMatches == 5 && ifail == 1 )
                        {
                            error = string.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "99998" && numMatches == 4 && ifail == 1)
                        {
                            error = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", message[3].Value
                            );
                        }
                        else if (rcode == "99999" && numMatches == 5 && ifail == 1)
                        {
                            error = string.Format("On entry, m = {0} and\n n = {1}.\n Constraint: m >= n.", message[3].Value, message[4].Value
                            );
                        }
                        else if (rcode == "99993" && numMatches == 3 && ifail == 2)
                        {
                            error = string.Format("It is very likely that the user has made an error in\nforming the derivatives in lsqfun."
                            );
                        }
                    }
                    PrintManager.MessageLogger warniDel = PrintManager.Warning;
                    warniDel("\n  Message \n" + error + "\n    Call to    "
                     + func + " returned with ifail = " + ifail + "\n");
                }
                // fjac is checked only after the call. The checks are skipped for an empty fjac
                // only when n is 1; for example, m = 3 with n = 2 requires fjac to be at least 3 ×
                // 2.
                if (fjac.Length != 0 || fjac_local_dim1 != 1)
                {
                    if (fjac.GetLength(0) < fjac_local_dim0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (fjac.GetLength(1) < fjac_local_dim1)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (fjac_local_dim0 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (fjac_local_dim1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // Copies the m × n block back with indices swapped: fjac[r, c] comes from
                // lsqfun_residiuals[c, r]. Extra rows or columns of fjac keep their old values.
                if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0 )  
                {               
                    for (int fjac_local_1 = 0; fjac_local_1 < fjac_local_dim0; ++fjac_local_1)
                    {
                        for (int fjac_local_0 = 0; fjac_local_0 < fjac_local_dim1; ++fjac_local_0)
                        {
                            fjac[fjac_local_1, fjac_local_0] = lsqfun_residiuals[fjac_local_0, fjac_local_1];
                        }
                    }
                }
                return;
            }
            catch (SelteRia n_flag)
            {
                // Dimension errors from before or after the native call both land here. In either
                // case fjac is left unfilled, because its copy only runs after its checks pass.
                ifail = n_flag.ErrorNumber;
                string funcExc = "e04ya";
                PrintManager.MessageLogger warningDelC = PrintManager.Warning;
                warningDelC("\n  Message : " + n_flag.Message
                    + "\n   Call to   " + funcExc + " returned "
                                   + "with ifail " + ifail + "\n");
                return;
            }
            catch (System.Exception exc)
            {
                // -9000 covers anything else, including a null fjac or a non-numeric code token.
                ifail = -9000;
                string funcExc = "e04ya";
                PrintManager.MessageLogger warningDel = PrintManager.Warning;
                warningDel("\n  Message : " + exc.Message
                                + "\n    Call to   " + funcExc + " returned with ifail "
                                + "-9000, execution failed. "
                                );
                return;
            }
        }
    }
}
