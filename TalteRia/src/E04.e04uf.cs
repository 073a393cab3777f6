/*
 * Runs one call of a native constrained-optimisation routine from managed code. e04uf first checks
 * the sizes of the two-dimensional arrays a, cjac and r against sizes derived from n, nclin and
 * ncnln. It then copies them into transposed buffers so the native side sees column-major storage,
 * and calls the 32-bit or 64-bit entry point based on pointer size. Afterwards it copies cjac and
 * r back. A nonzero ifail is turned into text by tokenising the native error buffer and passing
 * the tokens to E04ufErrorMessage. The same options arrays (cwsav, lwsav, iwsav, rwsav) go into
 * every call, so calls made with one options object share them.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// irevcm, iter, objf and ifail are ref/out and are updated by the native call. The array
        /// arguments are passed in place, except a, cjac and r, which go through transposed copies.
        /// </summary>
        public static void e04uf(ref int irevcm, int n, int nclin, int ncnln, double[,] a, double[] bl, double[] bu, ref int iter, int[] istate, double[] c, double[,] cjac, double[] clamda, ref double objf, double[] objgrd, double[,] r, double[] x, int[] needc, int[] iwork, double[] work, E04.e04ufOptions options, out int ifail)
        {
            const string routine = "e04uf";
            // Reset so that a run which never reaches the native call still reports 0. Each catch
            // block below overwrites it.
            ifail = 0;
            try
            {
                // The native routine writes its error text into this buffer. The text is later
                // decoded as ASCII and split into tokens for E04ufErrorMessage.
                byte[] errorBuffer = new byte[200];
                int errorBufferLength = 200;
                int sorder = 1;
                // The routine name is passed as a fixed 6-byte array, with its length given
                // separately by routineNameLength.
                byte[] routineName = MelraFen.GetByteArrayFromString("E04UFF", 6, new byte[6]);
                // The workspace sizes come from the real array lengths, so the native side sees
                // all the iwork and work supplied. Error code "9" below reports when this is too
                // small.
                int liwork = iwork.GetLength(0);
                int lwork = work.GetLength(0);
                // Leading dimension for a is at least 1. For example, nclin = 0 gives lda = 1,
                // which matches the constraint quoted in error code "5".
                int lda = Math.Max(1, nclin);
                int ldcj = Math.Max(1, ncnln);
                int ldr = n;
                int cwsavElementLength = 80;
                int routineNameLength = 6;
                // With no linear constraints the column count drops to 1, so an empty a passes
                // CheckE04ufDimensions through its Length == 0 and secondDimension == 1 exemption.
                int aColumns = nclin > 0 ? n : 1;
                int cjacColumns = ncnln > 0 ? n : 1;

                // The native routine expects column-major storage.
                CheckE04ufDimensions(a, "a", lda, aColumns);
                // The shape is swapped to [columns, lda], so element (row, col) lands at flat
                // offset col*lda + row. For example, with lda = 2, a[1,2] goes to aNative[2,1],
                // which is offset 5.
                double[,] aNative = new double[aColumns, lda];
                // An empty a skips the copy, so the native routine gets a zero-filled 1x1 buffer.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    // Only the first lda rows and aColumns columns are copied. Any extra rows or
                    // columns in a larger a are ignored.
                    for (int row = 0; row < lda; row++)
                    {
                        for (int col = 0; col < aColumns; col++)
                        {
                            aNative[col, row] = a[row, col];
                        }
                    }
                }

                CheckE04ufDimensions(cjac, "cjac", ldcj, cjacColumns);
                // Same transposed layout as aNative, with leading dimension ldcj = Math.Max(1,
                // ncnln).
                double[,] cjacNative = new double[cjacColumns, ldcj];
                if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0)
                {
                    for (int row = 0; row < ldcj; row++)
                    {
                        for (int col = 0; col < cjacColumns; col++)
                        {
                            cjacNative[col, row] = cjac[row, col];
                        }
                    }
                }

                // r must be at least n by n. The empty-array exemption applies here only when n is
                // 1.
                CheckE04ufDimensions(r, "r", ldr, n);
                double[,] rNative = new double[n, ldr];
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                {
                    for (int row = 0; row < ldr; row++)
                    {
                        for (int col = 0; col < n; col++)
                        {
                            rNative[col, row] = r[row, col];
                        }
                    }
                }

                // ifail is passed to the native call by ref as an input and is overwritten with
                // its result.
                ifail = 1;
                // A pointer size of 4 means a 32-bit process. The two entry points take the same
                // data, but the 32-bit one expects each string length right after its buffer,
                // while the 64-bit one expects all lengths after ifail.
                if (IntPtr.Size == 4)
                {
                    E04UFFT32(ref sorder, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref irevcm, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldr, aNative, bl, bu, ref iter, istate, c, cjacNative, clamda, ref objf, objgrd, rNative, x, needc, iwork, ref liwork, work, ref lwork, options.cwsav, cwsavElementLength, options.lwsav, options.iwsav, options.rwsav, routineName, routineNameLength, errorBuffer, errorBufferLength, ref ifail);
                }
                else
                {
                    E04UFFT64(ref sorder, options.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref irevcm, ref n, ref nclin, ref ncnln, ref lda, ref ldcj, ref ldr, aNative, bl, bu, ref iter, istate, c, cjacNative, clamda, ref objf, objgrd, rNative, x, needc, iwork, ref liwork, work, ref lwork, options.cwsav, options.lwsav, options.iwsav, options.rwsav, routineName, errorBuffer, ref ifail, cwsavElementLength, routineNameLength, errorBufferLength);
                }

                if (ifail != 0)
                {
                    string message = "";
                    // The character class keeps letters, digits, '-', '.' and '+'. Any other byte,
                    // including the buffer's trailing zeros, separates tokens.
                    MatchCollection fields = Regex.Matches(new ASCIIEncoding().GetString(errorBuffer), "[a-zA-Z0-9---.\\+]+");
                    // This code gets a fixed licence-key message instead of parsed tokens.
                    if (ifail == -399)
                    {
                        message = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Toolkit for .NET in the program files menu.\n The Numerix Toolkit for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
                    }
                    else if (fields.Count > 2)
                    {
                        message = E04ufErrorMessage(fields, ifail);
                    }

                    // The warning is raised only when irevcm comes back as 0. A failure with
                    // nonzero irevcm is reported only through ifail.
                    if (irevcm == 0)
                    {
                        options.Warning("\n  Message \n" + message + "\n    Call to    " + routine + " returned with ifail = " + ifail + "\n");
                    }
                }

                // The copy-back runs whether or not ifail is nonzero. a is not copied back, so any
                // changes the native call made to aNative are not seen by the caller.
                CheckE04ufDimensions(cjac, "cjac", ldcj, cjacColumns);
                if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0)
                {
                    for (int row = 0; row < ldcj; row++)
                    {
                        for (int col = 0; col < cjacColumns; col++)
                        {
                            cjac[row, col] = cjacNative[col, row];
                        }
                    }
                }

                CheckE04ufDimensions(r, "r", ldr, n);
                if (r.GetLength(0) > 0 && r.GetLength(1) > 0)
                {
                    for (int row = 0; row < ldr; row++)
                    {
                        for (int col = 0; col < n; col++)
                        {
                            r[row, col] = rNative[col, row];
                        }
                    }
                }
            }
            catch (SelteRia ex)
            {
                // SelteRia covers the dimension checks, so the dimension failures above report
                // ifail -4000.
                ifail = ex.ErrorNumber;
                options.Warning("\n  Message : " + ex.Message + "\n   Call to   " + routine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Covers every other exception, including a FormatException from int.Parse in
                // E04ufErrorMessage when the second token is not an integer.
                ifail = -9000;
                options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + routine + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// Validates a managed array against the sizes the native routine needs and throws
        /// SelteRia with error number -4000 when it is too small. An empty array whose required
        /// second dimension is 1 is accepted, so an unused a or cjac may be passed with no elements
        /// when nclin or ncnln is 0.
        /// </summary>
        private static void CheckE04ufDimensions(double[,] array, string name, int firstDimension, int secondDimension)
        {
            if (array.Length == 0 && secondDimension == 1)
            {
                return;
            }
            // The size checks run before the sign checks. A negative required size always passes
            // these checks, because GetLength is never below 0, and is then rejected below.
            if (array.GetLength(0) < firstDimension)
            {
                throw new SelteRia("Invalid dimension for array " + name + " : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            }
            if (array.GetLength(1) < secondDimension)
            {
                throw new SelteRia("Invalid dimension for array " + name + " : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            }
            if (firstDimension < 0)
            {
                throw new SelteRia("Invalid dimension for array " + name + " : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            }
            if (secondDimension < 0)
            {
                throw new SelteRia("Invalid dimension for array " + name + " : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            }
        }

        /// <summary>
        /// Maps the native error tokens to text. fields[1] holds the error code, fields[3] onward
        /// hold the values to insert, and fields[0] and fields[2] are not read. Each case requires
        /// count = 3 + number of values. For example, code "9" needs count 7 and inserts fields[3]
        /// through fields[6].
        /// </summary>
        private static string E04ufErrorMessage(MatchCollection fields, int ifail)
        {
            int count = fields.Count;
            string code = fields[1].Value;
            // The parsed value is discarded. The call only throws if the code token is not an
            // integer, and that exception reaches e04uf's general catch as -9000.
            int.Parse(code);

            // Returns the first `number` tokens after fields[2], as string.Format arguments.
            Func<int, object[]> arguments = number =>
            {
                object[] values = new object[number];
                for (int index = 0; index < number; index++)
                {
                    values[index] = fields[3 + index].Value;
                }
                return values;
            };

            // Code "1" with no extra tokens picks a fixed message by ifail. Values not listed,
            // such as 5 or 8, give an empty string.
            if (code == "1" && count == 3)
            {
                switch (ifail)
                {
                    case 1:
                        return "Optimal solution found, but requested accuracy not achieved.";
                    case 2:
                        return "No feasible point for the linear constraints.";
                    case 3:
                        return "No feasible point for the nonlinear constraints.";
                    case 4:
                        return "Too many major iterations.";
                    case 6:
                        return "Current point cannot be improved upon.";
                    case 7:
                        return "Large errors found in the derivatives.";
                }
                return "";
            }

            // Every other code is translated only when ifail is 9. Otherwise the message is empty.
            if (ifail != 9)
            {
                return "";
            }

            switch (code)
            {
                case "10":
                    // If the token count does not match the expected number of values, the case
                    // breaks out and the method returns an empty string.
                    if (count == 8)
                        return string.Format("On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.", arguments(5));
                    break;
                case "11":
                    if (count == 8)
                        return string.Format("On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2} and\n bu[({3})-1] = {4}.", arguments(5));
                    break;
                case "120":
                    if (count == 8)
                        return string.Format("On entry, the equal bounds on variable {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", arguments(5));
                    break;
                case "121":
                    if (count == 8)
                        return string.Format("On entry, the equal bounds on linear constraint {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", arguments(5));
                    break;
                case "122":
                    if (count == 8)
                        return string.Format("On entry, the equal bounds on nonlinear constraint {0}\nare infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", arguments(5));
                    break;
                case "130":
                    if (count == 8)
                        return string.Format("On entry, the bounds on variable {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", arguments(5));
                    break;
                case "131":
                    if (count == 8)
                        return string.Format("On entry, the bounds on linear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", arguments(5));
                    break;
                case "132":
                    if (count == 8)
                        return string.Format("On entry, the bounds on nonlinear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", arguments(5));
                    break;
                case "14":
                    if (count == 5)
                        return string.Format("On entry with a Warm Start,\n istate[({0})-1] = {1}.", arguments(2));
                    break;
                case "15":
                    if (count == 4)
                        return string.Format("On entry, irevcm = {0}.\n Constraint: 6 >= irevcm >= 0.", arguments(1));
                    break;
                case "2":
                    if (count == 4)
                        return string.Format("On entry, n = {0}.\n Constraint: n >= 1.", arguments(1));
                    break;
                case "3":
                    if (count == 4)
                        return string.Format("On entry, nclin = {0}.\n Constraint: nclin >= 0.", arguments(1));
                    break;
                case "4":
                    if (count == 4)
                        return string.Format("On entry, ncnln = {0}.\n Constraint: ncnln >= 0.", arguments(1));
                    break;
                case "5":
                    if (count == 5)
                        return string.Format("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= Math.Max(1, nclin).", arguments(2));
                    break;
                case "6":
                    if (count == 5)
                        return string.Format("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= Math.Max(1, ncnln).", arguments(2));
                    break;
                case "8":
                    if (count == 5)
                        return string.Format("On entry, first dimension of array r = {0} and\n n = {1}.\n Constraint: first dimension of array r >= n.", arguments(2));
                    break;
                case "9":
                    if (count == 7)
                        return string.Format("Not enough workspace to solve problem.\nWorkspace provided is iwork[({0})-1] and\n work[({1})-1].\nTo solve problem we need iwork[({2})-1] and\n work[({3})-1].", arguments(4));
                    break;
            }
            return "";
        }

        public static void e04ugm(ref int mode, int ncnln, int njnln, int nnzjac, double[] x, double[] f, double[] fjac, int nstate)
        {
            f = new double[1];
        }

        public static void e04ugn(ref int mode, int nonln, double[] x, ref double objf, double[] objgrd, int nstate)
        {
            // Sets the caller's objf to 0 through the ref parameter and leaves the arrays and mode
            // unchanged.
            objf = 0d;
        }
    }
}
