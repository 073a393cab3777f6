/*
 * Reads a dense constrained problem from a data file, calls e04nc once and prints the results. The
 * reads fill the matrices, bounds and starting x in the file's order, and the call uses listing
 * and print options. Afterwards a table shows each variable's istate, value and multiplier. When
 * there are constraint rows, f06pa works out their values from conda and x so they can be printed
 * beside their istate and multipliers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TalteRia;
using F06 = TalteRia.F06;
using E04 = TalteRia.E04;

namespace DalraVan
{
    public class E04NCE
    {
        /// <summary>
        /// With exactly one argument, that argument replaces the data file path; any other argument
        /// count keeps the default in datafile.
        /// </summary>
        static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                // if supplied, override the data file name with the first command
                // line argument
                datafile = args[0];
            }
            StartExample();
        }
        public static void StartExample()
        {
            try
            {
                // The reads below must follow the file's layout in order: lda, n and m, then A, b,
                // conda, bl, bu and x, each block opened by a Reset call.
                DataReader read = new DataReader(datafile);
                double objf = 0.0;
                Console.WriteLine("e04nc Example Program Results");
            #region Read in the problem size.
                read.Reset();
                read.Reset();
                var lda = int.Parse(read.Next());
                var n = int.Parse(read.Next());
                var m = int.Parse(read.Next());
            #endregion
            #region Allocate Memory.
                // a always gets at least one row, so an lda of 0 still gives a valid
                // two-dimensional array, while b keeps exactly lda entries.
                var a = new double[Math.Max(1, lda), n];
                var b = new double[lda];
                // bl, bu, clamda and istate hold n + m entries: the first n belong to the
                // variables and the next m to the constraint rows, as the output loops index them.
                var bl = new double[n + m];
                var bu = new double[n + m];
                var clamda = new double[n + m];
                var conda = new double[m, n];
                var cvec = new double[n];
                var r = new double[m];
                var x = new double[n];
                var istate = new int[n + m];
                var iter = new int[n];
            #endregion
            #region  Read in matrix A for linear constraints
                read.Reset();
                // Loop indices start at 1 and are shifted down when storing, so A fills row by
                // row; with lda 2 and n 3, the six numbers land in a[0,0..2] and then a[1,0..2].
                for (int i = 1; i <= lda; ++i)
                {
                    for (int j = 1; j <= n; ++j)
                    {
                        a[i - 1, j - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            #endregion
            #region  Read in rhs vector b for linear constraints
                read.Reset();
                for (int i = 1; i <= lda; ++i)
                {
                    b[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }

            #endregion
            #region  Read in conda for problem constraints
                read.Reset();
                for (int i = 1; i <= m; ++i)
                {
                    for (int j = 1; j <= n; ++j)
                    {
                        conda[i - 1, j - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            #endregion
            #region  Read in lower bounds for problem
                read.Reset();
                for (int i = 1; i <= n + m; ++i)
                {
                    bl[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in upper bounds for problem
                read.Reset();
                for (int i = 1; i <= n + m; ++i)
                {
                    bu[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in the initial estimate of x,Ax
                read.Reset();
                for (int i = 1; i <= n; ++i)
                {
                    x[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region Call constrained optimization routine
                // make a new option handle
                E04.e04ncOptions opt = new E04.e04ncOptions();
                // set some options for the run
                opt.Set("Defaults");
                opt.Set("List");
                opt.Set("Print level = 10");
                int itn;
                int ifail;
                // x goes in holding the estimate read from the file, and the output section prints
                // x, istate, clamda and objf as they stand after this call.
                E04.e04nc(lda, n, m, conda, bl, bu, cvec, istate, iter, x, a, b, out itn, out objf, clamda, opt, out ifail);
            #endregion
            #region Output the results of the computation
                Console.WriteLine();
                // Code 6 is tested before the general nonnegative branch so it gets its own
                // message instead of the result table; a negative code prints only the code.
                if (ifail == 6)
                {
                    Console.WriteLine("   ** An input parameter is invalid");
                }
                else if (ifail >= 0)
                {
                    Console.WriteLine(" ** e04nc returned with ifail = {0, 3}", ifail);
                    Console.WriteLine();
                    Console.WriteLine("  Varbl    Istate      Value                  Lagr Mult");
                    Console.WriteLine();

                    for (int i = 1; i <= n; ++i)
                    {
                        // The value gets 6 significant digits in 14 columns and the multiplier 4
                        // in 12; for example, 0.123456789 prints as 0.123457.
                        Console.WriteLine("  V  {0,3}  {1,3}        {2,14:g6}    {3,12:g4}", i, istate[i - 1], x[i - 1], clamda[i - 1]);
                    }

                    // Compute r
                    if (m > 0)
                    {
                        // Scales conda·x by 1.0 and the old r by 0.0 to give the constraint
                        // values. ifail is reused here, after the solver's code has already been
                        // printed.
                        F06.f06pa("N", m, n, 1.0, conda, x, 1, 0.0, r, 1, out ifail);

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine("  L Con    Istate      Value                  Lagr Mult");
                        Console.WriteLine();

                        for (int i = n + 1; i <= n + m; ++i)
                        {
                            // Constraint entries sit at positions n+1..n+m in istate and clamda,
                            // while r counts from 1; with n 2, the first constraint is i 3 and j
                            // 1.
                            int j = i - n;
                            Console.WriteLine("  L  {0,3}  {1,3}        {2,14:g6}    {3,12:g4}", j, istate[i - 1], r[j - 1], clamda[i - 1]);
                        }
                    }
                    Console.WriteLine();
                    Console.WriteLine();
                    Console.WriteLine("  Final objective value = {0,15:g7}", objf);
                }
                else
                {
                    Console.WriteLine(" ** e04nc returned with ifail = {0, 3}", ifail);
                }
            #endregion

            }
            catch (Exception message)
            {
                // Any exception from reading, parsing or the library calls ends the run here, with
                // its message printed.
                Console.WriteLine(message.Message);
                Console.WriteLine("Exception Raised");
            }

        }
        private static string datafile = "ExampleData/e04nce.d";
    }
}
