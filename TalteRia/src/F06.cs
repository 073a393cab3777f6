using System;
using System.Runtime.InteropServices;


namespace TalteRia
{
    /// <summary>
    /// F06 chapter: basic linear algebra operations.
    /// </summary>
    public static class F06
    {
        #region DllInports
        #region 32-bit DllImports
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06BNFT")]
        private static extern double F06BNFT32(ref double a, ref double b);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06DBFT")]
        private static extern void F06DBFT32(ref int n, ref int con, [Out] int[] x, ref int incx);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06EAFT")]
        private static extern double F06EAFT32(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx, [In] double[] y, ref int incy);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06EFFT")]
        private static extern void F06EFFT32(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx, [Out] double[] y, ref int incy);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06EJFT")]
        private static extern double F06EJFT32(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06FDFT")]
        private static extern void F06FDFT32(ref int n, ref double alpha, [In] double[] x, ref int incx, [Out] double[] y, ref int incy);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06JJFT")]
        private static extern double F06JJFT32(ref int call_vendor_boolean_int, ref int n, [In] Complex[] x, ref int incx);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06PAFT")]
        private static extern void F06PAFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, int trans_len, ref int m, ref int n, ref double alpha, [In] double[,] a, ref int lda, [In] double[] x, ref int incx, ref double beta, [In][Out] double[] y, ref int incy, byte[] routine_name, int routine_name_len);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06PJFT")]
        private static extern void F06PJFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] uplo, int uplo_len, byte[] trans, int trans_len, byte[] diag, int diag_len, ref int n, [In] double[,] a, ref int lda, [In][Out] double[] x, ref int incx, byte[] routine_name, int routine_name_len);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06QFFT")]
        private static extern void F06QFFT32(ref int sorder, byte[] matrix, int matrix_len, ref int m, ref int n, [In] double[,] a, ref int lda, [Out] double[,] b, ref int ldb);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06QHFT")]
        private static extern void F06QHFT32(ref int sorder, byte[] matrix, int matrix_len, ref int m, ref int n, ref double con, ref double diag, [Out] double[,] a, ref int lda);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06YAFT")]
        private static extern void F06YAFT32(ref int call_vendor, ref int sorder, byte[] transa, int transa_len, byte[] transb, int transb_len, ref int m, ref int n, ref int k, ref double alpha, double[,] a, ref int lda, double[,] b, ref int ldb, ref double beta, double[,] c, ref int ldc, byte[] srname, int srname_len);
        [DllImport("DTW3A02DA.dll", EntryPoint = "F06YJFT")]
        private static extern void F06YJFT32(ref int call_vendor_boolean_int, ref int sorder, byte[] side, int side_len, byte[] uplo, int uplo_len, byte[] transa, int transa_len, byte[] diag, int diag_len, ref int m, ref int n, ref double alpha, [In()] double[,] a, ref int lda, [In()] [Out()] double[,] b, ref int ldb, byte[] routine_name, int routine_name_len);
        #endregion
        #region 64-bit DllImports
        [DllImport("DTW6402DA.dll", EntryPoint = "F06BNFT")]
        private static extern double F06BNFT64(ref double a, ref double b);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06DBFT")]
        private static extern void F06DBFT64(ref int n, ref int con, [Out] int[] x, ref int incx);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06EAFT")]
        private static extern double F06EAFT64(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx, [In] double[] y, ref int incy);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06EFFT")]
        private static extern void F06EFFT64(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx, [Out] double[] y, ref int incy);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06EJFT")]
        private static extern double F06EJFT64(ref int call_vendor_boolean_int, ref int n, [In] double[] x, ref int incx);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06FDFT")]
        private static extern void F06FDFT64(ref int n, ref double alpha, [In] double[] x, ref int incx, [Out] double[] y, ref int incy);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06JJFT")]
        private static extern double F06JJFT64(ref int call_vendor_boolean_int, ref int n, [In] Complex[] x, ref int incx);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06PAFT")]
        private static extern void F06PAFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] trans, ref int m, ref int n, ref double alpha, [In] double[,] a, ref int lda, [In] double[] x, ref int incx, ref double beta, [In][Out] double[] y, ref int incy, byte[] routine_name, long trans_len, long routine_name_len);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06PJFT")]
        private static extern void F06PJFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] uplo, byte[] trans, byte[] diag, ref int n, [In] double[,] a, ref int lda, [In][Out] double[] x, ref int incx, byte[] routine_name, long uplo_len, long trans_len, long diag_len, long routine_name_len);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06QFFT")]
        private static extern void F06QFFT64(ref int sorder, byte[] matrix, ref int m, ref int n, [In] double[,] a, ref int lda, [Out] double[,] b, ref int ldb, long matrix_len);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06QHFT")]
        private static extern void F06QHFT64(ref int sorder, byte[] matrix, ref int m, ref int n, ref double con, ref double diag, [Out] double[,] a, ref int lda, long matrix_len);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06YAFT")]
        private static extern void F06YAFT64(ref int call_vendor, ref int sorder, byte[] transa, byte[] transb, ref int m, ref int n, ref int k, ref double alpha, double[,] a, ref int lda, double[,] b, ref int ldb, ref double beta, double[,] c, ref int ldc, byte[] srname, long transa_len, long transb_len, long srname_len);
        [DllImport("DTW6402DA.dll", EntryPoint = "F06YJFT")]
        private static extern void F06YJFT64(ref int call_vendor_boolean_int, ref int sorder, byte[] side, byte[] uplo, byte[] transa, byte[] diag, ref int m, ref int n, ref double alpha, [In()] double[,] a, ref int lda, [In()] [Out()] double[,] b, ref int ldb, byte[] routine_name, long side_len, long uplo_len, long transa_len, long diag_len, long routine_name_len);
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// <para>Calls the native f06bn routine with the values a and b and returns its result.</para>
        /// <para>The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.</para>
        /// </summary>
        /// <param name="a">double, input. Real number a.</param>
        /// <param name="b">double, input. Real number b.</param>
        /// <returns>the result of the native routine, or 0 if the call failed.</returns>
        public static double f06bn(double a, double b)
        {
            // Stays 0.0 when the native call throws, so callers cannot tell a failure from a
            // genuine zero result.
            double f06bn = 0.0;
            try
            {

                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. Each native module
                // loads only into a process of matching bitness, so this test picks the matching
                // import.
                if (IntPtr.Size == 4)
                {
                    f06bn = F06BNFT32(ref a, ref b);
                }
                else
                {
                    f06bn = F06BNFT64(ref a, ref b);
                }
            }
            catch (Exception e)
            {
                // Any managed or interop exception, such as a missing module or entry point, is
                // reported as a warning rather than rethrown.
                String methodName = "f06bn";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }

            return f06bn;
        }

        /// <summary>
        /// <para>Sets the elements of the n-element vector x using the constant con.</para>
        /// </summary>
        /// <param name="n"> int, input.The number of elements in the vector x.</param>
        /// <param name="con">int, input.The constant con.</param>
        /// <param name="x">int [], output.The n element vector x</param>
        /// <param name="incx"> int, input. The increment for the elements of x.
        /// incx  &gt;= 0.
        /// </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06db(int n, int con, int[] x, int incx, out int ifail)
        {
            // Zero means success. It is only overwritten in the catch blocks.
            ifail = 0;
            try
            {
                String errstr = "";
                // The native routines also accept negative strides, but this wrapper rejects them.
                // With incx of zero, every element goes to x[0].
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                // This is the last index touched for stride incx, plus one. For n = 4 and incx = 2
                // the elements are x[0], x[2], x[4] and x[6], so x needs at least 7 entries. For n
                // = 0 the bound falls to 1 - incx, which any array meets once incx is 1 or more.
                if (x.Length < 1 + (incx * (n - 1)))
                {

                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";

                }

                // All argument errors are collected first, so one message lists every bad
                // parameter. The -6000 code marks argument errors, as distinct from -4000 for
                // array dimensions and -9000 for other failures.
                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                if (IntPtr.Size == 4)
                {
                    // x is marshalled [Out], so the native routine writes into the caller's array
                    // and nothing is copied back by hand.
                    F06DBFT32(ref n, ref con, x, ref incx);
                }
                else
                {
                    F06DBFT64(ref n, ref con, x, ref incx);
                }

            }
            catch (SelteRia e)
            {
                // Argument errors raised above land here, and the SelteRia code becomes ifail.
                ifail = e.ErrorNumber;
                String methodName = "f06db";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Any other exception, including a null array or a failed native load, becomes the
                // generic code -9000.
                ifail = -9000;
                String methodName = "f06db";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        ///  Returns the result of the native f06ea routine on the n-element vectors x and y.
        ///</para>
        /// </summary>
        /// <param name="n">int, input.The number of elements in the vectors x and y.</param>
        /// <param name="x">double [], input.The n-element vector x.</param>
        /// <param name="incx">int, input. The increment for the elements of x. incx &gt;= 0 .</param>
        /// <param name="y">double [], input. The n-element vector y.</param>
        /// <param name="incy">int, input. The increment for the elements of y.
        /// incy &gt;= 0 .
        /// </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static double f06ea(int n, double[] x, int incx, double[] y, int incy, out int ifail)
        {
            double f06ea = 0.0;
            ifail = 0;
            // This flag is always true here. It is turned into the native integer form before each
            // call.
            Boolean  call_vendor_boolean_int = true;
            try
            {
                String errstr = "";
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                if (incy < 0)
                {
                    errstr += "parameter incy has invalid value . incy should be positive";
                }
                // Only x is checked against n and incx. The y array is handed to the native
                // routine as given.
                if (x.Length < 1 + (incx * (n - 1)))
                {

                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";

                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                // The native interface takes this flag as an integer passed by reference, not as a
                // managed bool.
                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                if (IntPtr.Size == 4)
                {
                    // Every scalar is passed by ref because the native entry points take all
                    // arguments by address.
                    f06ea = F06EAFT32(ref call_vendor_boolean_int1, ref  n, x, ref incx, y, ref incy);
                }
                else
                {
                    f06ea = F06EAFT64(ref call_vendor_boolean_int1, ref n, x, ref incx, y, ref incy);
                }

            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06ea";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06ea";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
            // Returns 0.0 whenever ifail is nonzero, because the native call is then skipped or
            // does not complete.
            return f06ea;
        }

        /// <summary>
        /// <para>
        ///  Performs the operation y := x on the n-element vector x.
        ///</para>
        /// </summary>
        /// <param name="n">int, input.The number of elements in the vector x.</param>
        /// <param name="x">double [], input.The n element vector x.</param>
        /// <param name="incx">int, input. The increment for the elements of x. incx &gt;= 0 .</param>
        /// <param name="y">double[], output. The n element vector y.</param>
        /// <param name="incy">int, input. The increment for the elements of y. incy &gt;= 0. </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06ef(int n, double[] x, int incx, double[] y, int incy, out int ifail)
        {
            ifail = 0;

            Boolean  call_vendor_boolean_int = true;
            try
            {
                String errstr = "";
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                if (incy < 0)
                {
                    errstr += "parameter incy has invalid value . incy should be positive";
                }
                // The length rule 1 + incx*(n-1) is applied to x only.
                if (x.Length < 1 + (incx * (n - 1)))
                {
                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                if (IntPtr.Size == 4)
                {
                    // y is marshalled [Out] only, so its prior contents are not sent to the native
                    // side.
                    F06EFFT32(ref call_vendor_boolean_int1, ref  n, x, ref incx, y, ref incy);
                }
                else
                {                 
                    F06EFFT64(ref call_vendor_boolean_int1, ref n, x, ref incx, y, ref incy);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06ef";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06ef";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// f06ej Calculates the non-negative quantity sum abs(x_i), for i=1,2,,n
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        /// <param name="n"> int, input.The number of elements in the vector x.</param>
        /// <param name="x">double [], input.The n element vector x.</param>
        /// <param name="incx">int. input. The increment for the elements of x.incx  &gt;= 0 .</param>        
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static double f06ej(int n, double[] x, int incx, out int ifail)
        {
            // Stays 0.0 on any failure, which is indistinguishable from the sum of an all-zero
            // vector.
            double f06ej = 0.0;
            ifail = 0;

            Boolean  call_vendor_boolean_int = true;
            try
            {
                String errstr = "";
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                // For n = 3 and incx = 1, x must hold at least 3 elements.
                if (x.Length < 1 + (incx * (n - 1)))
                {
                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                if (IntPtr.Size == 4)
                {
                    f06ej = F06EJFT32(ref call_vendor_boolean_int1, ref n, x, ref  incx);
                }
                else
                {                 
                    f06ej = F06EJFT64(ref call_vendor_boolean_int1, ref n, x, ref incx);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06ej";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06ej";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }

            return f06ej;
        }

        /// <summary>
        /// <para>
        /// f06fd performs the operation y := alpha*x + y where alpha is a scalar, x and y are n-element vectors.
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        /// <param name="n"> int, input. The number of elements in the vectors x and y.</param>
        /// <param name="alpha"> double, input. The scalar alpha.</param>
        /// <param name="x">double [] input. The n-element vector x.</param>
        /// <param name="incx"> int, input. The increment for the elements of x. incx &gt;= 0.</param>
        /// <param name="y">double[], input and output The n-element vector y</param>
        /// <param name="incy">int, input.The increment for the elements of y. 
        /// incy  &gt;= 0 . 
        /// </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06fd(int n, double alpha, double[] x, int incx, double[] y, int incy, out int ifail)
        {
            ifail = 0;
            try
            {
                String errstr = "";
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                if (incy < 0)
                {
                    errstr += "parameter incy has invalid value . incy should be positive";
                }
                // y is an [Out] parameter in the import, but the operation described above also
                // reads y.
                if (x.Length < 1 + (incx * (n - 1)))
                {
                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                if (IntPtr.Size == 4)
                {
                    F06FDFT32(ref n, ref alpha, x, ref incx, y, ref incy);
                }
                else
                {
                    F06FDFT64(ref n, ref alpha, x, ref incx, y, ref incy);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06fd";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06fd";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// f06jj calculates a non-negative quantity from abs(x_i) for i=1,2,,n
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        /// <param name="n"> int, input.The number of elements in the vector x.</param>
        /// <param name="x">Complex [] , input.The n element vector x</param>
        /// <param name="incx">int, input. The increment for the elements of x. 
        /// incx  &gt;= 0.
        /// </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static double f06jj(int n, Complex[] x, int incx, out int ifail)
        {
            // The Complex elements are passed to native code as a contiguous array, so the layout
            // of Complex has to match what the routine expects.
            double f06jj = 0.0;
            ifail = 0;

            Boolean  call_vendor_boolean_int = true;
            try
            {
                String errstr = "";
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                // This length counts Complex elements, not doubles. For n = 2 and incx = 3, x
                // needs 4 elements.
                if (x.Length < 1 + (incx * (n - 1)))
                {
                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                if (IntPtr.Size == 4)
                {
                    f06jj = F06JJFT32(ref call_vendor_boolean_int1, ref n, x, ref  incx);
                }
                else
                {                 
                    f06jj = F06JJFT64(ref call_vendor_boolean_int1, ref n, x, ref incx);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06jj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06jj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }

            return f06jj;
        }

        /// <summary>
        /// <para>
        /// F06pa performs one of the matrix-vector operations
        ///<blockquote>
        /// <pre>           y := alpha*A*x + beta*y,   or   y := alpha*A'*x + beta*y</pre>
        ///</blockquote>
        /// where alpha and beta are scalars, x and y are vectors and A is an m by n matrix.
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        /// <param name="trans">string, input. The operation that is to be performed: 'N', 'T' or 'C' (case-insensitive).</param>
        /// <param name="m">int, input. The number of rows of the matrix A.</param>
        /// <param name="n">int, input. The number of columns of the matrix A.</param>
        /// <param name="alpha">double, input. The scalar alpha.</param>
        /// <param name="a">double [,], input. The m by n matrix A.</param>
        /// <param name="x">double[], input. The vector x.</param>
        /// <param name="incx">int, input. The increment for the elements of x. incx &gt;= 0.</param>
        /// <param name="beta">double, input. The scalar beta.</param>
        /// <param name="y">double[], input and output. The vector y. </param>
        /// <param name="incy">int, input. The increment for the elements of y. incy  &gt;= 0 . </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06pa(string trans, int m, int n, double alpha, double[,] a, double[] x, int incx, double beta, double[] y, int incy, out int ifail)
        {
            ifail = 0;

            Boolean  call_vendor_boolean_int = true;
            try
            {
                // An empty string becomes a single blank. The blank is not N, T or C, so it is
                // then reported as an invalid trans.
                if (trans.Length == 0)
                {
                    trans = " ";
                }
                else
                {
                    // Only the first character is used, upper-cased, so "transpose" and "t" both
                    // become "T".
                    trans = trans.Substring(0, 1).ToUpper();
                }
                // The order flag is fixed at 1 in every matrix routine here. It goes with the
                // column-by-column copy a_transpose made below.
                Int32 sorder = 1;
                // The routine name is sent to the native side as a byte string together with its
                // length.
                String routine_name = "F06PAF";
                byte[] trans1 = new byte[1];
                // Character arguments travel as one-byte buffers plus a separate length. The
                // native side gets no terminating zero.
                byte[] trans2 = MelraFen.GetByteArrayFromString(trans, 1, trans1);
                byte[] routine_name1 = new Byte[routine_name.Length];
                byte[] routine_name2 = MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, routine_name1);
                // lda is the leading dimension of A in column order. It must be at least 1 even
                // when m is 0, so m = 0 gives lda = 1.
                int lda = Math.Max(1, m);
                String errstr = "";

                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }
                if (incy < 0)
                {
                    errstr += "parameter incy has invalid value . incy should be positive";
                }
                // x is checked with n elements whatever trans is. Neither y's length nor m are
                // checked here.
                if (x.Length < 1 + (incx * (n - 1)))
                {
                    errstr += "parameter x has invalid dimension . x should be atleast  1+incx*(n-1) ";
                }
                if (trans != "N" && trans != "T" && trans != "C")
                {
                    errstr += "trans has invalid values ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                // The 32-bit import takes each string length as an int right after its string. The
                // 64-bit import takes all lengths as longs at the end of the list. Keep that order
                // when editing either import.
                Int32 trans_len = 1;
                Int32 routine_name_len = routine_name.Length;
                // The dimension checks are skipped only when a is empty and n is 1. In every other
                // case, including an empty a with other n, a must be at least lda by n.
                if (a.Length != 0 || n != 1)
                {
                    // a must have at least lda rows and n columns, or the copy loop below would
                    // read past its bounds.
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This buffer is the column-ordered copy that native code reads. Its shape is [n,
                // lda], so each row of the buffer holds one column of A. For lda = 2, element
                // A(1,2) sits at flat offset 2*2+1 = 5, the column-major position.
                double[,] a_transpose = new double[n, lda];
                // When a has a zero dimension the buffer stays all zeros. With m = 0 this still
                // means a 1-row buffer, because lda is at least 1.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    // The loop covers lda rows, not m. When m = 0, lda is 1, so a must still have
                    // a row 0. The check above guarantees this unless a is empty and n is 1.
                    for (int m1 = 0; m1 < lda; m1++)
                    {
                        for (int n1 = 0; n1 < n; n1++)
                        {
                            a_transpose[n1, m1] = a[m1, n1];
                        }
                    }
                }

                if (IntPtr.Size == 4)
                {
                    // a_transpose is passed, not a, because a .NET [,] array is stored row by row
                    // while the routine reads columns.
                    F06PAFT32(ref call_vendor_boolean_int1, ref  sorder, trans2, trans_len, ref m, ref n, ref alpha, a_transpose, ref lda, x, ref incx, ref beta, y, ref incy, routine_name2, routine_name_len);
                }
                else
                {
                   
                    // Same call as the 32-bit branch, with the string lengths moved to the end as
                    // longs.
                    F06PAFT64(ref call_vendor_boolean_int1, ref sorder, trans2, ref m, ref n, ref alpha, a_transpose, ref lda, x, ref incx, ref beta, y, ref incy, routine_name2, trans_len, routine_name_len);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06pa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06pa";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// f06pj performs one of the matrix-vector operations
        ///<blockquote>
        /// <pre>            x := A x or x := A' x</pre>
        ///</blockquote>
        /// where x is an n element vector and A is an n by n unit, or non-unit, upper or lower triangular matrix.
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        /// <param name="uplo">string, input. Specifies whether the matrix A is upper ('U') or lower ('L') triangular.</param>
        /// <param name="trans">string, input. The operation that is to be performed: 'N', 'T' or 'C'.</param>
        /// <param name="diag">string, input. Specifies whether A is unit triangular ('U') or not ('N').</param>
        /// <param name="n">int, input.The number of elements in the vector x and the order of the matrix A.</param>
        /// <param name="a">double[,], input.The n by n matrix A.</param>
        /// <param name="x">double [], input and output The n element vector x.</param>
        /// <param name="incx">int, input. The increment for the elements of x. 
        /// incx  &gt;= 0 .
        /// </param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06pj(string uplo, string trans, string diag, int n, double[,] a, double[] x, int incx, out int ifail)
        {

            ifail = 0;
            Boolean  call_vendor_boolean_int = true;
            try
            {
                if (uplo.Length == 0)
                {
                    uplo = " ";


                }
                else
                {
                    uplo = uplo.Substring(0, 1).ToUpper();

                }
                if (trans.Length == 0)
                {
                    trans = " ";

                }
                else
                {
                    trans = trans.Substring(0, 1).ToUpper();
                }
                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }

                Int32 sorder = 1;
                String routine_name = "F06PJF";

                byte[] uplo1 = new byte[1];
                byte[] uplo2 = MelraFen.GetByteArrayFromString(uplo, 1, uplo1);

                byte[] trans1 = new byte[1];
                byte[] trans2 = MelraFen.GetByteArrayFromString(trans, 1, trans1);

                byte[] diag1 = new byte[1];
                byte[] diag2 = MelraFen.GetByteArrayFromString(diag, 1, diag1);

                byte[] routine_name1 = new Byte[routine_name.Length];
                byte[] routine_name2 = MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, routine_name1);
                // A is square, so the leading dimension follows n, and n = 0 gives lda = 1.
                int lda = Math.Max(1, n);
                String errstr = "";
                // uplo, trans and diag are not checked against their allowed letters here.
                // Whatever first character was given, or a blank, is sent to the native routine.
                if (incx < 0)
                {
                    errstr += "parameter incx has invalid value . incx should be positive";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                Int32 uplo_len = 1;
                Int32 trans_len = 1;
                Int32 diag_len = 1;
                Int32 routine_name_len = routine_name.Length;
                // a must be at least lda by n unless it is empty and n is 1.
                if (a.Length != 0 || n != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This is a column-ordered copy of A with shape [n, lda]. The native routine reads
                // it with leading dimension lda.
                double[,] a_transpose = new double[n, lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {

                    for (int m = 0; m < lda; m++)
                    {
                        for (int n1 = 0; n1 < n; n1++)
                        {
                            a_transpose[n1, m] = a[m, n1];
                        }
                    }
                }

                if (IntPtr.Size == 4)
                {
                    // x is [In][Out], so the result overwrites the caller's x in place.
                    // a_transpose is input only.
                    F06PJFT32(ref call_vendor_boolean_int1, ref  sorder, uplo2, uplo_len, trans2, trans_len, diag2, diag_len, ref n, a_transpose, ref lda, x, ref incx, routine_name2, routine_name_len);
                }
                else
                {
                    // Same call as above, with all four string lengths passed as longs after the
                    // routine name.
                    F06PJFT64(ref call_vendor_boolean_int1, ref sorder, uplo2, trans2, diag2, ref n, a_transpose, ref lda, x, ref incx, routine_name2, uplo_len, trans_len, diag_len, routine_name_len);
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06pj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06pj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// f06qf performs a matrix copy
        /// B := A
        ///</para>
        /// <para>
        /// The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.
        ///</para>
        /// </summary>
        ///  <param name="matrix">string, input. The part of the matrix A to be copied: 'G' complete, 'U' upper triangular part, 'L' lower triangular part.</param>
        /// <param name="m">int, input.The number of rows of the matrix A and the matrix B.</param>
        /// <param name="n"> int, input.The number of columns of the matrix A and of the matrix B.</param>
        ///  <param name="a">double[,], input. The m by n matrix A.</param>
        /// <param name="b">double[,], output. The m by n matrix B.</param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        ///  </param>
        public static void f06qf(string matrix, int m, int n, double[,] a, double[,] b, out int ifail)
        {
            ifail = 0;
            try
            {
                // An empty matrix selector becomes a blank. Unlike f06qh, this method does not
                // check the letter.
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }
                Int32 sorder = 1;
                byte[] matrix1 = new byte[1];
                byte[] matrix2 = MelraFen.GetByteArrayFromString(matrix, 1, matrix1);
                // A and B both use max(1, m) as their leading dimension, so they share one layout.
                int lda = Math.Max(1, m);
                int ldb = Math.Max(1, m);
                String errstr = "";

                // errstr is never appended to in this method, so this throw is never reached.
                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);

                Int32 matrix_len = 1;
                // a must cover lda rows and n columns unless it is empty and n is 1.
                if (a.Length != 0 || n != 1)
                {
                    if (a.GetLength(0) < lda)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (lda < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // A goes into column order before the call. B is filled in column order by the
                // call and converted back afterwards.
                double[,] a_transpose = new double[n, lda];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < lda; m1++)
                    {
                        for (int n1 = 0; n1 < n; n1++)
                        {
                            a_transpose[n1, m1] = a[m1, n1];
                        }
                    }
                }
                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldb < 0)
                {
                    throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The native output buffer starts as all zeros. With 'U' or 'L', the parts outside
                // the copied triangle come back as those zeros.
                double[,] b_transpose = new double[n, ldb];
                if (IntPtr.Size == 4)
                {
                    F06QFFT32(ref sorder, matrix2, matrix_len, ref m, ref n, a_transpose, ref lda, b_transpose, ref ldb);
                }
                else
                {

                    F06QFFT64(ref sorder, matrix2, ref m, ref n, a_transpose, ref lda, b_transpose, ref ldb, matrix_len);
                }
                // b's size is checked only after the native call, so a b that is too small is
                // reported only after the work is done. Its contents are left unchanged.
                if (b.Length != 0 || n != 1)
                {
                    if (b.GetLength(0) < ldb)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (b.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This turns the column-ordered result back into row-by-column indexing. Every
                // element of b over ldb rows and n columns is overwritten, including any part the
                // selector did not copy.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < ldb; m1++)
                    {
                        for (int n1 = 0; n1 < n; n1++)
                        {
                            b[m1, n1] = b_transpose[n1, m1];
                        }
                    }
                }

            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06qf";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06qf";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// F06qh initialises an m by n matrix A using the constant con for the off-diagonal
        /// elements and the value diag for the diagonal elements.
        ///</para>
        /// <para>The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.</para>
        /// </summary>
        /// <param name="matrix">string, input. The part of the matrix A to be initialised:
        /// 'G' all of A, 'U' upper triangle of A, 'L' lower triangle of A.</param>
        /// <param name="m">int, input. The number of rows of the matrix A.</param>
        /// <param name="n">int, input. The number of columns of the matrix A.</param>
        /// <param name="con">double. input. The constant con.</param>
        /// <param name="diag">double. input. The diagonal elements of A will be set to diag.</param>
        /// <param name="a">double [,], output. The m by n matrix A.</param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06qh(string matrix, int m, int n, double con, double diag, double[,] a, out int ifail)
        {
            ifail = 0;
            try
            {
                // The first letter, upper-cased, is used, and then it must be G, U or L.
                if (matrix.Length == 0)
                {
                    matrix = " ";
                }
                else
                {
                    matrix = matrix.Substring(0, 1).ToUpper();
                }
                Int32 sorder = 1;
                byte[] matrix1 = new byte[1];
                byte[] matrix2 = MelraFen.GetByteArrayFromString(matrix, 1, matrix1);

                // Here ldb is the leading dimension of a, at least 1.
                int ldb = Math.Max(1, m);
                String errstr = "";

                if (matrix != "G" && matrix != "U" && matrix != "L")
                {
                    errstr += "matrix has invalid values ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);
                Int32 matrix_len = 1;
                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                if (ldb < 0)
                {
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                // The native routine writes the whole initialised matrix into this [n, ldb]
                // buffer, one row of the buffer per column of A.
                double[,] a_transpose = new double[n, ldb];
                if (IntPtr.Size == 4)
                {
                    F06QHFT32(ref sorder, matrix2, matrix_len, ref m, ref n, ref con, ref diag, a_transpose, ref ldb);
                }
                else
                {
                    F06QHFT64(ref sorder, matrix2, ref m, ref n, ref con, ref diag, a_transpose, ref ldb, matrix_len);
                }
                // The dimensions of a are checked only after the native call. A failure here
                // leaves a unchanged and reports -4000.
                if (a.Length != 0 || n != 1)
                {
                    if (a.GetLength(0) < ldb)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < n)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This copies the result back from column order. For m = 2 and n = 2 with 'G', the
                // diagonal a[0,0] and a[1,1] becomes diag and the other two elements become con.
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < ldb; m1++)
                    {
                        for (int n1 = 0; n1 < n; n1++)
                        {
                            a[m1, n1] = a_transpose[n1, m1];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06qh";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                String methodName = "f06qh";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        /// <summary>
        /// <para>
        /// F06ya performs one of the matrix-matrix operations
        ///<blockquote>
        /// <pre>           C := alpha*op( A )*op( B ) + beta*C,
        /// alpha and beta are scalars, and A, B and C are matrices,
        /// with op( A ) an  m by k  matrix, op( B )  a  k by n  matrix
        /// and  C an m by n matrix.
        /// </pre>
        ///</blockquote>
        ///</para>
        /// <para>The toolbox contains two Dlls DTW6402DA.dll (64 bit) and DTW3A02DA.dll (32 bit) which contain the compiled code for all the routines. The TalteRia methods are calls to methods from the above dlls.</para>
        /// </summary>
        /// <param name="transa">string, input. The form of op( A ): 'N', 'T' or 'C'.</param>
        /// <param name="transb">string, input. The form of op( B ): 'N', 'T' or 'C'.</param>
        /// <param name="m">int, input. The number of rows of the matrix op( A ) and of the matrix C. m must be at least zero.</param>
        /// <param name="n">int, input. The number of columns of the matrix op( B ) and of the matrix C. n must be at least zero.</param>
        /// <param name="k">int, input. The number of columns of the matrix op( A ) and the number of rows of the matrix op( B ). k must be at least zero.</param>
        /// <param name="alpha">double, input. The scalar alpha.</param>
        /// <param name="a">double[,], input. The matrix A.</param>
        /// <param name="b">double[,], input. The matrix B.</param>
        /// <param name="beta">double, input. The scalar beta.</param>
        /// <param name="c">double[,], input and output. The matrix C.</param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid (6000) or the call failed (999999); a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06ya(string transa, string transb, int m, int n, int k, double alpha, double[,] a, double[,] b, double beta, double[,] c, out int ifail)
        {
            // The strings are encoded before the try block, so a null transa, transb or a null
            // array throws to the caller instead of setting ifail.
            String srname = "F06YAF";
            byte[] transa1 = new byte[1];
            byte[] transa2 = MelraFen.GetByteArrayFromString(transa, 1, transa1);
            byte[] transb1 = new byte[1];
            byte[] transb2 = MelraFen.GetByteArrayFromString(transb, 1, transb1);
            byte[] srname1 = new byte[srname.Length];
            byte[] srname2 = MelraFen.GetByteArrayFromString(srname, srname.Length, srname1);
            // The leading dimensions come from the second array dimension, the row length in .NET
            // row-by-row storage, because the arrays are passed without being transposed.
            int lda = a.GetLength(1);
            int ldb = b.GetLength(1);
            int ldc = c.GetLength(1);
            ifail = 0;
            Int32 transa_len = 1;
            Int32 transb_len = 1;
            Int32 srname_len = srname.Length;
            try
            {
                String errstr = "";
                // The whole string is upper-cased and compared, so only the single letters N, T or
                // C pass. The bytes sent to native code were taken from the original string before
                // upper-casing.
                transa = transa.ToUpper();
                transb = transb.ToUpper();
                if ((transa != "N") && (transa != "T") && (transa != "C"))
                {
                    if (errstr != "") errstr += ",";
                    errstr += "transa has invalid values ";
                }
                if ((transb != "N") && (transb != "T") && (transb != "C"))
                {
                    if (errstr != "") errstr += ",";
                    errstr += "transb has invalid values ";
                }
                if (m < 0)
                {
                    if (errstr != "") errstr += ",";
                    errstr += " m should be  >=0";
                }
                if (n < 0)
                {
                    if (errstr != "") errstr += ",";
                    errstr += " n should be  >=0 ";
                }
                if (k < 0)
                {
                    if (errstr != "") errstr += ",";
                    errstr += " k should be  >=0 ";
                }

                // With transa N, a is m by k, so each row holds k values. Otherwise a is k by m
                // and each row holds m values.
                if (transa == "N")
                {
                    if ((lda < k) || (lda < 1))
                    {
                        if (errstr != "") errstr += ",";
                        errstr += " if transa = N then lda should be >= MAX(1,k)";
                    }
                }
                else
                {
                    if ((lda < m) || (lda < 1))
                    {
                        if (errstr != "") errstr += ",";
                        errstr += " if transa = T or C, lda should be >= MAX(1,m)";
                    }
                }
                // With transb N, b is k by n, so each row holds n values. Otherwise b is n by k
                // and each row holds k values.
                if (transb == "N")
                {
                    if ((ldb < n) || (ldb < 1))
                    {
                        if (errstr != "") errstr += ",";
                        errstr += "if transb = N then ldb should be >= MAX(1,n)";
                    }
                }
                else
                {
                    if ((ldb < k) || (ldb < 1))
                    {
                        if (errstr != "") errstr += ",";
                        errstr += " if transb = T or C then ldb should be  >= MAX(1,k)";
                    }
                }
                // C is m by n, so each row of c must hold at least n values.
                if ((ldc < n) || (ldc < 1))
                {
                    if (errstr != "") errstr += ",";
                    errstr += " ldc should be  >= MAX(1,n)";
                }
                // Argument errors in this method use the code 6000, not -6000 as elsewhere in this
                // class.
                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, 6000);

                // The second value fills the order argument: 1, column-major, as the swapped
                // operands below need.
                Int32 call_vendor_boolean_int1 = 1;
                Int32 call_vendor_boolean_int2 = 1;
                if (IntPtr.Size == 4)
                {
                    // The operands are swapped: B first with n and m exchanged, then A. Read
                    // column by column, a row-ordered array is its own transpose, and C' = op(B)'
                    // op(A)'. So computing with B and A in this order leaves C in row order with
                    // no copying. For m = 2, n = 3 and k = 4, the native call sees a 3 by 2 result
                    // with inner size 4.
                    F06YAFT32(ref call_vendor_boolean_int1, ref call_vendor_boolean_int2, transb2, transb_len, transa2, transa_len, ref n, ref m, ref k, ref alpha, (b), ref ldb, (a), ref lda, ref beta, (c), ref ldc, srname2, srname_len);
                }
                else
                {
                    // This has the same swapped operand order as the 32-bit branch, with the
                    // string lengths moved to the end as longs.
                    F06YAFT64(ref call_vendor_boolean_int1, ref call_vendor_boolean_int2, transb2, transa2, ref n, ref m, ref k, ref alpha, (b), ref ldb, (a), ref lda, ref beta, (c), ref ldc, srname2, transa_len, transb_len, srname_len);
                }
                return;
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06ya";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   routine  " + methodName + " returned with ifail " + ifail + "\n");
                return;
            }
            catch (Exception e)
            {
                // Any other exception, such as a failed native load, sets the code the warning names.
                ifail = 999999;
                String methodName = "f06ya";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   routine  " + methodName + " returned with  ifail 999999");
            }
        }

        /// <summary>
        /// <para>
        ///  Performs one of the matrix-matrix operations
        ///<blockquote>
        /// <pre>           B := alpha*op( A )*B,   or   B := alpha*B*op( A ),  where  alpha  is a scalar,
        /// B  is an m by n matrix and A is a unit, or non-unit, upper or lower triangular matrix and
        /// op( A ) is one of
        /// op( A ) = A   or   op( A ) = A'.
        /// </pre>
        ///</blockquote>
        ///</para>
        /// </summary>
        ///  <param name="side">string, input. Specifies whether op(A) multiplies B from the left ('L') or right ('R').</param>
        /// <param name="uplo">string, input. Specifies whether the matrix A is upper ('U') or lower ('L') triangular.</param>
        ///  <param name="transa">string, input. The form of op( A ) to be used in the matrix multiplication.</param>
        ///  <param name="diag">string, input. Specifies whether A is unit triangular ('U') or not ('N').</param>
        /// <param name="m">int, input. The number of rows of B. m must be at least zero.</param>
        /// <param name="n">int, input. The number of columns of B. n must be at least zero.</param>
        /// <param name="alpha">double, input. The scalar alpha.</param>
        /// <param name="a">double[,], input. The triangular matrix A.</param>
        /// <param name="b">double[,], input and output. The m by n matrix B.</param>
        /// <param name="ifail">int, output. The error code, values of which are:
        /// <dl>
        ///  <dt>ifail=0</dt>
        /// <dd> No error.</dd>
        ///  <dt>Otherwise</dt>
        /// <dd> The parameters were invalid or the call failed; a warning message is printed.</dd>
        /// </dl>
        /// </param>
        public static void f06yj(string side, string uplo, string transa, string diag, int m, int n, double alpha, double[,] a, double[,] b, out int ifail)
        {
            ifail = 0;
            Boolean call_vendor_boolean_int = true;
            try
            {
                if (side.Length == 0)
                {
                    side = " ";
                }
                else
                {
                    // Only the first character of each option string is used, upper-cased. Empty
                    // strings become a blank, which then fails the checks below.
                    side = side.Substring(0, 1).ToUpper();
                }

                if (uplo.Length == 0)
                {
                    uplo = " ";
                }
                else
                {
                    uplo = uplo.Substring(0, 1).ToUpper();
                }

                if (transa.Length == 0)
                {
                    transa = " ";
                }
                else
                {
                    transa = transa.Substring(0, 1).ToUpper();
                }

                if (diag.Length == 0)
                {
                    diag = " ";
                }
                else
                {
                    diag = diag.Substring(0, 1).ToUpper();
                }
                Int32 sorder = 1;
                // This is a separate name buffer for the native routine. Its length is sent
                // alongside.
                String routine_name = "F06YJF";
                byte[] side1 = new byte[1];
                byte[] side2 = MelraFen.GetByteArrayFromString(side, 1, side1);
                byte[] uplo1 = new byte[1];
                byte[] uplo2 = MelraFen.GetByteArrayFromString(uplo, 1, uplo1);
                byte[] transa1 = new byte[1];
                byte[] transa2 = MelraFen.GetByteArrayFromString(transa, 1, transa1);
                byte[] diag1 = new byte[1];
                byte[] diag2 = MelraFen.GetByteArrayFromString(diag, 1, diag1);
                byte[] routine_name1 = new Byte[routine_name.Length];
                byte[] routine_name2 = MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, routine_name1);
                // A is square. Its order is m when it multiplies from the left and n from the
                // right, and never less than 1. If side is neither L nor R, it stays 0 and side
                // fails validation below.
                int nrowa = 0;
                if (side == "L")
                {
                    nrowa = Math.Max(1, m);
                }
                else if (side == "R")
                {
                    nrowa = Math.Max(1, n);
                }
                // B keeps m rows in column order, so its leading dimension is max(1, m).
                int ldb = Math.Max(1, m);

                String errstr = "";
                if ((transa != "N") && (transa != "T") && (transa != "C"))
                {
                    errstr += "transa has invalid values ";
                }
                if ((side != "L") && (side != "R"))
                {
                    errstr += "side has invalid values ";
                }
                if ((side != "L") && (side != "R"))
                {
                    errstr += "side has invalid values ";
                }
                if ((uplo != "U") && (uplo != "L"))
                {
                    errstr += "uplo has invalid values ";
                }
                if ((diag != "N") && (diag != "U"))
                {
                    errstr += "diag has invalid values ";
                }

                if (!errstr.Equals(""))
                    throw new SelteRia("Invalid Parameters  " + errstr, -6000);
                Int32 call_vendor_boolean_int1 = MelraFen.getIntValFromBool(call_vendor_boolean_int);
                Int32 side_len = 1;
                Int32 uplo_len = 1;
                Int32 transa_len = 1;
                Int32 diag_len = 1;
                Int32 routine_name_len = routine_name.Length;
                // This recomputes the same order as nrowa and is used as the column count of A.
                int nrowa1 = 0;
                if (side == "L")
                {
                    nrowa1 = Math.Max(1, m);
                }
                else if (side == "R")
                {
                    nrowa1 = Math.Max(1, n);
                }
                // A must be at least nrowa by nrowa unless it is empty and its order is 1.
                if (a.Length != 0 || nrowa1 != 1)
                {
                    if (a.GetLength(0) < nrowa)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (a.GetLength(1) < nrowa1)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (nrowa < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (nrowa1 < 0)
                    {
                        throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This is A in column order with leading dimension nrowa. For side L and m = 3, it
                // is a [3, 3] buffer whose row j holds column j of A.
                double[,] a_transpose = new double[nrowa1, nrowa];
                if (a.GetLength(0) > 0 && a.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < nrowa; m1++)
                    {
                        for (int n1 = 0; n1 < nrowa1; n1++)
                        {
                            a_transpose[n1, m1] = a[m1, n1];
                        }
                    }
                }

                // b must cover ldb rows and max(1, n) columns before it is copied. The same check
                // is repeated after the call.
                if (b.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (b.GetLength(0) < ldb)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (b.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // b is copied into column order because the routine reads and overwrites B.
                // b_transpose is marshalled [In][Out], so the result comes back in this buffer.
                double[,] b_transpose = new double[Math.Max(1, n), ldb];
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < ldb; m1++)
                    {
                        for (int n1 = 0; n1 < Math.Max(1, n); n1++)
                        {
                            b_transpose[n1, m1] = b[m1, n1];
                        }
                    }
                }



                if (IntPtr.Size == 4)
                {


                    // nrowa and ldb go by reference as the leading dimensions of the two
                    // column-ordered buffers.
                    F06YJFT32(ref call_vendor_boolean_int1, ref  sorder, side2, side_len, uplo2, uplo_len, transa2, transa_len, diag2, diag_len, ref m, ref n, ref alpha, a_transpose, ref nrowa, b_transpose, ref ldb, routine_name2, routine_name_len);
                }
                else
                {
                    // This is the same call with the five string lengths passed as longs after the
                    // routine name.
                    F06YJFT64(ref call_vendor_boolean_int1, ref sorder, side2, uplo2, transa2, diag2, ref m, ref n, ref alpha, a_transpose, ref nrowa, b_transpose, ref ldb, routine_name2, side_len, uplo_len, transa_len, diag_len, routine_name_len);
                }

                if (b.Length != 0 || Math.Max(1, n) != 1)
                {
                    if (b.GetLength(0) < ldb)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (b.GetLength(1) < Math.Max(1, n))
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }
                    if (ldb < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (Math.Max(1, n) < 0)
                    {
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                }
                // This writes the column-ordered result back into the caller's b over max(1, m)
                // rows and max(1, n) columns.
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                {
                    for (int m1 = 0; m1 < ldb; m1++)
                    {
                        for (int n1 = 0; n1 < Math.Max(1, n); n1++)
                        {
                            b[m1, n1] = b_transpose[n1, m1];
                        }
                    }
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                String methodName = "f06yj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + methodName + " returned with ifail = " + ifail + "\n");
            }
            catch (Exception e)
            {
                // Any exception not raised as a SelteRia, including native load failures,
                // becomes -9000. b is then left as it was before the copy-back.
                ifail = -9000;
                String methodName = "f06yj";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + methodName + ", execution failed. ");
            }
        }

        #endregion
    }
}
