/*
 * Reads a quadratic problem with dense constraints and a dense matrix h from a data file and
 * solves it once with e04nf. The data go into arrays of fixed capacity (10 variables, 10
 * constraints) and are read only when the problem fits. The solver gets the default options and
 * the qphess delegate. It then prints each variable's and constraint's istate, value and
 * multiplier, followed by the objective and the iteration count.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TalteRia;
using E04 = TalteRia.E04;

namespace DalraVan
{
    public class E04NFE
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
            try
            {
                // qphess wraps the library's e04nfu and is handed to the solver together with h.
                E04.E04NF_QPHESS qphess = new E04.E04NF_QPHESS(E04.e04nfu);
                DataReader read = new DataReader(datafile);
                double objf = 0.0;
                int iter = 0;
                int n = 0;
                int nclin = 0;
                // Arrays are sized from the fixed capacities nmax and mmax, not from n and nclin,
                // so only the leading entries of each are filled: for example, n + nclin of bl,
                // bu, clamda and istate.
                int nmax = 10;
                int mmax = 10;
                int mdim = 1;
                int ldh = 1;

                Console.WriteLine("e04nf Example Program Results");
            #region Read in the problem size.
                read.Reset();
                read.Reset();
                n = int.Parse(read.Next());
                nclin = int.Parse(read.Next());
                // mdim keeps at least one row in a when nclin is 0, and ldh ties the row count of
                // h to n.
                mdim = Math.Max(nclin, 1);
                ldh = n;
            #endregion
            #region Allocate Memory.
                var a = new double[mdim, nmax];
                var ax = new double[nmax];
                var bl = new double[nmax + mmax];
                var bu = new double[nmax + mmax];
                var clamda = new double[nmax + mmax];
                var cvec = new double[nmax];
                var h = new double[ldh, nmax];
                var x = new double[nmax];
                var istate = new int[nmax + mmax];
                int ifail = 0;
            #endregion
                // If n or nclin exceeds 10, nothing more is read or printed; an n of 11 ends the
                // run right after the title line.
                if (n <= nmax && nclin <= mmax)
                {
                #region Read in the problem data
                    // The file order after the header is cvec, A (nclin by n), bl, bu, x and then
                    // h (n by n), each block opened by Reset.
                    read.Reset();
                    for (int i = 1; i <= n; i++)
                    {
                        cvec[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    }

                    read.Reset();
                    for (int i = 1; i <= nclin; i++)
                        for (int j = 1; j <= n; j++)
                            a[i - 1, j - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);

                    read.Reset();
                    for (int i = 1; i <= n + nclin; i++)
                        bl[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);

                    read.Reset();
                    for (int i = 1; i <= n + nclin; i++)
                        bu[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);

                    read.Reset();
                    for (int i = 1; i <= n; i++)
                    {
                        x[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    }

                    read.Reset();
                    for (int i = 1; i <= n; i++)
                        for (int j = 1; j <= n; j++)
                        {
                            h[i - 1, j - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                        }

                #endregion

                #region Call constrained optimization routine

                    E04.e04nfOptions opts = new E04.e04nfOptions();
                    // No option is set, so the call runs with a freshly constructed option object.
                    E04.e04nf(n, nclin, a, bl, bu, cvec, h, qphess, istate,
                              x, out iter, out objf, ax, clamda, opts, out ifail);
                #endregion

                #region Output the results of the computation
                    Console.WriteLine();
                    // Code 6 gets its own message before the general nonnegative branch; a
                    // negative code skips the tables.
                    if (ifail == 6)
                    {
                        Console.WriteLine("  An input parameter is invalid");
                    }
                    else if (ifail >= 0)
                    {
                        Console.WriteLine("  e04nf returned with ifail = {0,4}", ifail);
                        Console.WriteLine();
                        Console.WriteLine("  Varbl    Istate      Value                  Lagr Mult");
                        Console.WriteLine();

                        for (int i = 1; i <= n; i++)
                        {
                            Console.WriteLine("  V  {0,3}  {1,3}        {2,14:g6}    {3,12:g4}", i, istate[i - 1], x[i - 1], clamda[i - 1]);
                        }

                        if (nclin > 0)
                        {

                            Console.WriteLine();
                            Console.WriteLine();
                            Console.WriteLine("  L Con    Istate      Value                  Lagr Mult");
                            Console.WriteLine();

                            for (int i = n + 1; i <= n + nclin; i++)
                            {

                                int io;
                                io = i - n;

                                // io maps i = n+1..n+nclin to 1..nclin, so constraint values come
                                // from ax while istate and clamda use the combined index.
                                Console.WriteLine("  L  {0,3}  {1,3}        {2,14:g6}    {3,12:g4}", io, istate[i - 1], ax[io - 1], clamda[i - 1]);
                            }
                        }

                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine("  Final objective value = {0,15:g7}", objf);
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine("  Exit from problem after  {0,6}  iterations.", iter);

                    }
                    else
                    {
                        Console.WriteLine("   ** e04nf returned with ifail = {0,5}", ifail);
                    }

                #endregion
                }

            } catch ( Exception message ) {
              // Parse errors, index errors and library exceptions all end here with their message
              // printed.
              Console.WriteLine(message.Message);
              Console.WriteLine("Exception Raised");

            }

        }
        private static string datafile = "ExampleData/e04nfe.d";
    }
}
