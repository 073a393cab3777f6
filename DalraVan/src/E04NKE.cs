/*
 * Solves a sparse quadratic problem read from a data file. Each matrix entry comes as a value, a
 * row index and a column index. The entries are packed column by column into a, ha and the start
 * pointers ka, followed by the bounds, an optional istate and the start point. e04nk is then
 * called twice: first with one-element workspaces and messages discarded, only to obtain and print
 * the workspace sizes; then with fixed sizes, printing restored and listing options. The qphx
 * delegate supplies the matrix product for both calls. Results are printed by name from crnames.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TalteRia;

namespace DalraVan
{
    public class E04NKE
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
            // The delegate is created before the try block and passed to both solver calls.
            E04.E04NK_QPHX hessianProduct = new E04.E04NK_QPHX(qphx);
            try
            {
                DataReader read = new DataReader(datafile);
                double objf, sinf;
                int ifail,
                    icol = 0,
                    iobj, jcol, miniz, minz, ncolh, ninf, nname, nnz;
                // The sentinel marks ka entries that no element has reached yet, so the fill after
                // the read loop touches only those.
                const int maxintf = -11111;
                int n,
                    nclin,
                    ns = 0;

                string start = "";
                var names = new string[5];
                Console.WriteLine("e04nk Example Program Results");
            #region Read in the problem size.
                read.Reset();
                read.Reset();
                n = int.Parse(read.Next());
                nclin = int.Parse(read.Next());
                // The second header group holds nnz, iobj, ncolh, the start letter and nname, in
                // that order.
                read.Reset();
                nnz = int.Parse(read.Next());
                iobj = int.Parse(read.Next());
                ncolh = int.Parse(read.Next());
                start = read.Next();
                nname = int.Parse(read.Next());
            #endregion
            #region Allocate Memory.
                var a = new double[nnz];
                var bl = new double[n + nclin];
                var bu = new double[n + nclin];
                var clamda = new double[n + nclin];
                var xs = new double[n + nclin];
                var ha = new int[nnz];
                var istate = new int[n + nclin];
                var ka = new int[n + 1];
                for (int j = 0; j <= n; j++) ka[j] = maxintf;
                // crnames holds n + nclin names; an nname larger than that raises an index
                // exception, which the catch block reports.
                var crnames = new string[n + nclin];
            #endregion
            #region  Read in the name of the problem
                read.Reset();
                for (int i = 1; i <= 5; i++)
                {
                    names[i - 1] = read.Next();
                }
            #endregion
            #region  Read in the names of the variables and constraints
                read.Reset();
                for (int i = 1; i <= nname; i++)
                {
                    crnames[i - 1] = read.Next();
                }
            #endregion
            #region  Read in the matrix A
                // ka[j] holds the 1-based position of column j+1's first entry. For example, with
                // n 4 and four entries in columns 1, 1, 3 and 3: the third entry jumps from column
                // 1 to 3, so ka[1] and ka[2] both become 3 and column 2 stays empty.
                jcol = 1;
                ka[jcol - 1] = 1;

                for (int i = 1; i <= nnz; ++i)
                {
                    read.Reset();
                    a[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    ha[i - 1] = int.Parse(read.Next());
                    icol = int.Parse(read.Next());

                    // Column indices must not decrease; a smaller one prints a message and returns
                    // without calling the solver.
                    if (icol < jcol)
                    {
                        Console.WriteLine("\n  {0}{1,5}{2}{3,5}{4}{5}", "Element in column"
                                       , icol, " found after element in column", jcol
                                       , ". Problem", " abandoned.");
                        return;
                    }
                    else if (icol == jcol + 1)
                    {
                        ka[icol - 1] = i;
                        jcol = icol;
                    }
                    else if (icol > jcol + 1)
                    {
                        for (int j = jcol + 1; j <= icol - 1; j++)
                        {
                            ka[j - 1] = i;
                        }
                        ka[icol - 1] = i;
                        jcol = icol;
                    }

                }
                // The closing pointer nnz + 1 ends the last column. The backward loop gives each
                // still-unset trailing column the start of the next, which makes it empty; in the
                // example above, ka[3] takes ka[4] = 5, giving 1, 3, 3, 5, 5.
                ka[n + 1 - 1] = nnz + 1;
                if (n > icol)
                {
                    for (int j = n; j >= icol + 1; j--)
                    {
                        if (ka[j - 1] == maxintf)
                        {
                            ka[j - 1] = ka[j + 1 - 1];
                        }
                    }
                }
            #endregion
            #region  Read in lower bounds for problem
                read.Reset();
                for (int i = 1; i <= n + nclin; i++)
                {
                    bl[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in upper bounds for problem
                read.Reset();
                for (int i = 1; i <= n + nclin; i++)
                {
                    bu[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in istate to restart the optimization
                // Start letter "C" reads n istate values, "W" reads n + nclin, and any other
                // letter leaves istate at its allocated zeros.
                if (start == "C")
                {
                    read.Reset();
                    for (int i = 1; i <= n; i++)
                    {
                        istate[i - 1] = int.Parse(read.Next());
                    }
                }
                else if (start == "W")
                {
                    read.Reset();
                    for (int i = 1; i <= n + nclin; i++)
                    {
                        istate[i - 1] = int.Parse(read.Next());
                    }
                }
            #endregion
            #region  Read in x to restart the optimization
                read.Reset();
                for (int i = 1; i <= n; i++)
                {
                    xs[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion

            #region Call constrained optimization routine

                // The first call discards warnings and messages and passes one-element z and iz;
                // it is used only for the minz and miniz printed next, and its ifail is not
                // examined.
                TalteRia.PrintManager.Warning = discardmessage;
                TalteRia.PrintManager.Message = discardmessage;
                var opts = new E04.e04nkOptions();
                // start is set to "C" for both calls, whatever letter the file held; that letter
                // only decided how much of istate was read.
                start = "C";
                int lenz = 1;
                int leniz = 1;
                var z = new double[lenz];
                var iz = new int[leniz];

                // xs, istate and ns are shared by both calls, so whatever the first call leaves in
                // them becomes the second call's input.
                E04.e04nk(n, nclin, nnz, iobj, ncolh, hessianProduct, a, ha, ka, bl, bu, start, names, nname
                          , crnames, ref ns, xs, istate, out miniz, out minz, out ninf, out sinf, out objf
                          , clamda, iz, z, opts, out ifail);

                Console.WriteLine("Computed values of the size of z and iz are {0}, {1} respectively.", minz, miniz);

                // The second call uses fixed sizes of 358 and 428, not the computed minz and
                // miniz. A new option object keeps "List" and "Print level = 10" to this call
                // only.
                lenz = 358;
                leniz = 428;
                z = new double[lenz];
                iz = new int[leniz];

                TalteRia.PrintManager.Warning = printmessage;
                TalteRia.PrintManager.Message = printmessage;
                opts = new E04.e04nkOptions();
                opts.Set("List");
                opts.Set("Print level = 10");
                E04.e04nk(n, nclin, nnz, iobj, ncolh, hessianProduct, a, ha, ka, bl, bu, start, names, nname
                          , crnames, ref ns, xs, istate
                          , out miniz, out minz, out ninf, out sinf, out objf
                          , clamda, iz, z
                          , opts, out ifail);
            #endregion

            #region Output the results of the computation
                Console.WriteLine("");
                // Code 7 gets its own message before the general nonnegative branch.
                if (ifail == 7)
                {
                    Console.WriteLine("   ** An input parameter is invalid");
                }
                else if (ifail >= 0)
                {
                    Console.WriteLine(" ** e04nk returned with ifail = {0, 3}", ifail);
                    Console.WriteLine("");
                    Console.WriteLine("  Variable    Istate          Value                  Lagr Mult");
                    Console.WriteLine("");
                    for (int i = 1; i <= n; i++)
                    {
                        Console.WriteLine("    {0}  {1,3}        {2,14:g6}    {3,12:g4}", crnames[i - 1], istate[i - 1], xs[i - 1], clamda[i - 1]);
                    }

                    if (nclin > 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("");
                        Console.WriteLine("  Constrnt    Istate          Value                  Lagr Mult");
                        Console.WriteLine("");

                        for (int i = n + 1; i <= n + nclin; i++)
                        {
                            int j = i - n;
                            // Constraint rows read xs, istate and clamda from position n onward
                            // and take their labels from crnames at the same index.
                            Console.WriteLine("    {0}  {1,3}        {2,14:g6}    {3,12:g4}", crnames[i - 1], istate[i - 1], xs[i - 1], clamda[i - 1]);
                        }
                    }
                    Console.WriteLine("");
                    Console.WriteLine("");
                    Console.WriteLine("  Final objective value = {0,15:g7}", objf);
                }
                else
                {
                    Console.WriteLine(" ** e04nk returned with ifail = {0, 3}", ifail);
                }
            #endregion

            } catch ( Exception message ) {
              Console.WriteLine(message.Message);
              Console.WriteLine("Exception Raised");

            }

        }

        /// <summary>
        /// Computes the product of the Hessian matrix H with the vector x.
        /// </summary>
        public static void qphx(int nstate, int ncolh, double[] x, double[] hx)
        {
            // Compute product of the hessian with x
            double a = 2.0;

            // Reads only the first seven entries of x and ignores nstate and ncolh. It scales x0,
            // x1 and x4 by 2, and puts twice the pair sums of (x2, x3) and (x5, x6) into both
            // entries of each pair. For x = 1, 1, 1, 2, 1, 3, 4 this gives hx = 2, 2, 6, 6, 2, 14,
            // 14.
            hx[0] = a * x[0];
            hx[1] = a * x[1];
            hx[2] = a * (x[2] + x[3]);
            hx[3] = hx[2];
            hx[4] = a * x[4];
            hx[5] = a * (x[5] + x[6]);
            hx[6] = hx[5];
        }

        /// <summary>
        /// Dropping the message silences library output during the sizing call.
        /// </summary>
        private static void discardmessage(string message)
        {

        }
        private static void printmessage(string message)
        {
            Console.WriteLine(message);
        }
        private static string datafile = "ExampleData/e04nke.d";
    }
}
