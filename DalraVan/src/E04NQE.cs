/*
 * Reads a sparse quadratic problem from a data file and solves it once with e04nq. Entries come as
 * value, row and column triplets in column order and are packed into acol, inda and the start
 * pointers loca. The bounds, the hs states chosen by the start letter and the start point x
 * follow. The qphx delegate supplies the matrix product. Afterwards the exit code is printed, and
 * the objective and x are printed only on a zero code.
 */
using System;
using System.Linq;
using TalteRia;

namespace DalraVan
{ 
    public class E04NQE
    {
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
            E04.E04NQ_QPHX hessianProduct = new E04.E04NQ_QPHX(qphx);
            try
            {
                DataReader read = new DataReader(datafile);
                double objadd, objf, sinf;
                int iobj, ifail, i, icol = 0, jcol, lenc, m, n, ncolh, ninf, nname, nnz;
                int ns = 0;
                string start = "", prob = "";

                Console.WriteLine("e04nq Example Program Results");
            #region Read in the problem size
                read.Reset();
                read.Reset();
                n = int.Parse(read.Next());
                m = int.Parse(read.Next());
            #endregion
            #region Allocate Memory
                // acol and inda hold n*m entries, so an nnz above n*m raises an index exception,
                // which the catch block reports.
                var acol = new double[n * m];
                var bl = new double[n + m];
                var bu = new double[n + m];
                var c = new double[1];
                var pi = new double[m];
                var rc = new double[n + m];
                var x = new double[n + m];
                var helast = new int[n + m];
                var hs = new int[n + m];
                var inda = new int[n * m];
                var loca = new int[n + 1];
                var names = new string[n + m];
            #endregion
            #region Read in the problemhead
                read.Reset();
                nnz = int.Parse(read.Next());
                iobj = int.Parse(read.Next());
                ncolh = int.Parse(read.Next());
                start = read.Next();
                nname = int.Parse(read.Next());
            #endregion
            #region  Read in the names of the variables
                read.Reset();
                for (i = 1; i <= nname; i++)
                {
                    names[i - 1] = read.Next();
                }
            #endregion

            #region  Read in the matrix A
                // loca[j] holds the 1-based position of column j+1's first entry. Each jump in the
                // column index sets the new column's start, and any skipped columns get the same
                // start, which leaves them empty.
                jcol = 1;
                loca[jcol - 1] = 1;

                for (i = 1; i <= nnz; i++)
                {
                    read.Reset();
                    acol[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    inda[i - 1] = int.Parse(read.Next());
                    icol = int.Parse(read.Next());
                    if (icol < jcol)
                    {

                        Console.WriteLine("  {0}{1,5}{2}{3,5}{4}{5}", "Element in column"
                                       , icol, " found after element in column", jcol
                                       , ". Problem", " abandoned.");
                        return;
                    }
                    else if (icol == jcol + 1)
                    {
                        loca[icol - 1] = i;
                        jcol = icol;
                    }
                    else if (icol > jcol + 1)
                    {
                        for (int j = jcol + 1; j <= icol - 1; j++)
                        {
                            loca[j - 1] = i;
                        }
                        loca[icol - 1] = i;
                        jcol = icol;
                    }
                }
                // The trailing loop copies backward without checking earlier values. With n 5, nnz
                // 6 and the last entry in column 3, loca[5] = 7, and then loca[4] and loca[3] also
                // become 7.
                loca[n + 1 - 1] = nnz + 1;
                if (n > icol)
                {
                    for (i = n; i >= icol + 1; i--)
                    {
                        loca[i - 1] = loca[i + 1 - 1];
                    }
                }
            #endregion
            #region  Read in lower bounds for problem
                read.Reset();
                for (i = 1; i <= n + m; i++)
                {
                    bl[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in upper bounds for problem
                read.Reset();
                for (i = 1; i <= n + m; i++)
                {
                    bu[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in istate to restart the optimization
                // Start letter "C" reads n values into hs, "W" reads n + m, and any other letter
                // leaves hs at zeros.
                if (start == "C")
                {
                    read.Reset();
                    for (i = 1; i <= n; i++)
                    {
                        hs[i - 1] = int.Parse(read.Next());
                    }
                }
                else if (start == "W")
                {
                    read.Reset();
                    for (i = 1; i <= n + m; i++)
                    {
                        hs[i - 1] = int.Parse(read.Next());
                    }
                }
            #endregion
            #region  Read in x to restart the optimization
                read.Reset();
                for (i = 1; i <= n; i++)
                {
                    x[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region Call optimization routine
                var opts = new E04.e04nqOptions();
                opts.Set("Print file = 6");
                // These inputs are set before the call: lenc 0 with the one-element c, objadd 0,
                // an empty problem name, and every helast entry 0.
                lenc = 0;
                objadd = 0.0;
                prob = "";
                for (i = 1; i <= n + m; i++)
                {
                    helast[i - 1] = 0;
                }
                // The call always receives "C", whatever letter the file held; that letter only
                // decided how much of hs was read.
                start = "C";
                E04.e04nq(start, hessianProduct, m, n, nnz, nname, lenc, ncolh, iobj, objadd, prob,
                      acol, inda, loca, bl, bu, c, names, helast, hs, x, pi, rc,
                      ref ns, out ninf, out sinf, out objf, opts, out ifail);
            #endregion
            #region Output the results of the computation
                Console.WriteLine("");
                // A nonnegative code is printed, but only 0 adds the objective and x. The
                // objective uses "e3", so 1847.785 prints as 1.848e+003, and each x uses two
                // decimals in 9 columns.
                if (ifail >= 0)
                {
                    Console.WriteLine("  On exit from e04nq, ifail = {0,5}", ifail);
                    if (ifail == 0)
                    {
                        Console.WriteLine("  Final objective value = {0,11:e3}\n", objf);
                        Console.Write("  Optimal x = ");
                        for (i = 1; i <= n; ++i)
                        {
                            Console.Write("  {0, 9:f2}", x[i - 1]);
                        }
                        Console.WriteLine(" ");
                    }
                }
                else
                {
                    Console.WriteLine(" ** e04nq returned with ifail = {0, 3}", ifail);
                }
            #endregion
            }
            catch (Exception message)
            {
                Console.WriteLine(message.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        public static void qphx(int ncolh, double[] x, double[] hx, int nstate)
        {
            var a = 2.0;
            // Ignores ncolh and nstate and reads only x[0..6]. x0, x1 and x4 are doubled; each
            // pair (x2, x3) and (x5, x6) gets twice its sum in both entries. For x = 1, 1, 1, 2,
            // 1, 3, 4 this gives hx = 2, 2, 6, 6, 2, 14, 14.
            hx[0] = a * x[0];
            hx[1] = a * x[1];
            hx[2] = a * (x[2] + x[3]);
            hx[3] = hx[2];
            hx[4] = a * x[4];
            hx[5] = a * (x[5] + x[6]);
            hx[6] = hx[5];
        }

        private static string datafile = "ExampleData/e04nqe.d";

    }
}
