/*
 * Fits the model y ≈ x0 + t1/(x1·t2 + x2·t3) to m = 15 data rows. It hands the
 * residual-and-Jacobian callback lsfun3 to E04.e04gz, then prints the final sum of squares and
 * point. StartExample reads each row's y and three t values, packs them into the static ruser
 * array and stores nt in iuser, and only then calls the solver. lsfun3 reads its data only from
 * that shared state, so it depends on StartExample having filled it first.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04GZE {
        static int m = 15;
        static int nt = 3;
        /// <summary>
        /// Holds the m y values in entries 0..m-1, then one group of nt t values per row starting
        /// at index m. With m = 15 and nt = 3 that is 15 + 45 = 60 entries, and row 2's t values
        /// sit at indices 18, 19 and 20.
        /// </summary>
        static double[] ruser             = new   double[m + m * nt];
        /// <summary>
        /// Its single entry is the stride that lsfun3 adds to its offset after each row.
        /// </summary>
        static int[]   iuser              = new      int[1];
        static string datafile            =
        "ExampleData/e04gze.d";

        static void Main (string[] args) {
            // Exactly one command-line argument replaces the default data path; any other count
            // keeps the default.
            if (args.Length == 1) {
                datafile = args[0];
            }
            StartExample();
        }

        public static void StartExample() {
            E04.E04GZ_LSFUN2 lsfun2 =
                new E04.E04GZ_LSFUN2(lsfun3);
            // Note: we could have passed lsfun3 as the parameter, with the
            // same results.

            try{
                DataReader dr = new DataReader(datafile);
                double calphs;
                double[,] ct = new double[m, nt];
                int ifail, j, l, ni;
                int n = 3;
                double[] cx      = new double  [n];
                double[] cy      = new double  [m];

                Console.WriteLine("e04gz Example Program Results");
                dr.Reset();
                // Set before the solve so that lsfun3 steps through ruser by nt.
                iuser[0] = nt;
                ni = m;
                // ni is where the current row's t group starts in ruser: it begins at m and moves
                // by nt per row, so row j (1-based) writes from index m + (j-1)·nt onward.
                for (j = 1; j <= m; j++) {
                    dr.Reset();
                    cy[j-1] = double.Parse(dr.Next(), System.Globalization.
                                           CultureInfo.InvariantCulture);
                    for (l = 1; l <= nt; l ++) {
                        ct[j-1, l-1] = double.Parse(dr.Next(), System.Globalization.
                                                    CultureInfo.InvariantCulture);
                    }
                    ruser[j-1] = cy[j-1];
                    for (l = 1; l <= nt; l ++) {
                        ruser[ni+l-1] = ct[j-1, l-1];
                    }
                    ni = ni + nt;
                }

                // Set up a starting point

                cx[0] = 0.5;
                cx[1] = 1.0;
                cx[2] = 1.5;

                // Solve the problem

                E04.e04gz(m, n, lsfun2, cx, out calphs, out ifail);

                // See if we got an error or warning
                if (ifail < 0) {
                    Console.WriteLine();
                    Console.WriteLine(" ** e04gz returned with ifail = {0, 3}",
                        ifail);
                } else {

                    if (ifail != 0) {
                        Console.WriteLine();
                        Console.WriteLine("  {0}{1,3}{2}","Error exit type",
                                          ifail," - see method document");
                    }
                    if ((ifail != 1) && (ifail != 9)) {

                        Console.WriteLine();
                        Console.WriteLine("  {0}{1,12:f4}",
                        "On exit, the sum of squares is",calphs);
                        Console.Write("  {0}","at the point");
                        for (j = 1; j <= n; j++) {
                            Console.Write("  {0, 12:f4}", cx[j-1]);
                        }
                        Console.WriteLine(" ");
                    }
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// For each of the m rows, sets fvec to x0 + t1/d − y and the Jacobian row to (1,
        /// −t1·t2/d², −t1·t3/d²), with d = x1·t2 + x2·t3. n is not read, so fjac needs at least
        /// three columns. Example: t = (2, 3, 4) at x = (0.5, 1, 1.5) gives d = 9, fvec = 0.5 + 2/9
        /// − y and fjac row (1, −6/81, −8/81).
        /// </summary>
        public static void lsfun3(int m, int n, double[] xc, double[] fvec,
            double[,] fjac) {
            double xdiv, xexp;
            int j, ioff;
            // ioff starts at the first t group, just past the m y values, and advances by iuser[0]
            // per row.
            ioff = m;
            for (j = 1; j <= m; j++) {
                xdiv = xc[1]*ruser[ioff+2-1]+xc[2]*ruser[ioff+3-1];
                fvec[j-1] =  xc[0] + ruser[ioff+1-1]/xdiv - ruser[j-1];
                fjac[j-1, 0] = 1.0;
                // xexp = −1/d² is shared by the partial derivatives with respect to x1 and x2.
                xexp = -1.0/(xdiv*xdiv);
                fjac[j-1, 1] = ruser[ioff+1-1]*ruser[ioff+2-1]*xexp;
                fjac[j-1, 2] = ruser[ioff+1-1]*ruser[ioff+3-1]*xexp;
                ioff = ioff + iuser[0];
            }
        }
    }
}
