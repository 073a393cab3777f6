/*
 * Solves the same curve fit but also supplies second-derivative information. lsfun3 returns
 * residuals and the Jacobian, and lshes3 returns the Σ fvec·∇²f term. Both read y and t values
 * only from the static ruser array, using the row stride in iuser. StartExample loads ruser and
 * iuser before calling E04.e04hy, then prints the sum of squares and point unless ifail is
 * negative, 1 or 9.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04HYE {
        static int m = 15;
        static int nt = 3;
        /// <summary>
        /// The first m entries are the y values, followed by one group of nt t values per row
        /// starting at index m; for m = 15 and nt = 3, the last row's group sits at indices 57–59.
        /// </summary>
        static double[] ruser             = new   double[m + m * nt];
        /// <summary>
        /// Holds nt, the stride both callbacks add to their offset for each row.
        /// </summary>
        static int[]   iuser              = new      int[1];
        static string datafile            =
        "ExampleData/e04hye.d";

        static void Main (string[] args) {
            if (args.Length == 1) {
                datafile = args[0];
            }
            StartExample();
        }

        public static void StartExample() {
            E04.E04HY_LSFUN2 lsfun2 =
                new E04.E04HY_LSFUN2(lsfun3);
            // Note: we could have passed lsfun3 as the parameter, with the
            // same results.

            E04.E04HY_LSHES2 lshes2 =
                new E04.E04HY_LSHES2(lshes3);
            // Note: we could have passed lshes3 as the parameter, with the
            // same results.

            try{
                DataReader dr = new DataReader(datafile);
                double calphs;
                int ifail;
                int j, l, ni;
                int n = 3;
                int lw = 8*n + 2*n*n + 2*m*n + 3*m;
                double[,] ct     = new double[m, nt];
                double[] cy      = new double [m];
                double[] cx      = new double [n];

                Console.WriteLine("e04hy Example Program Results");
                dr.Reset();
                // Must be set before e04hy calls back into lsfun3 or lshes3, since both step
                // through ruser by this value.
                iuser[0] = nt;
                // ni marks where row j's t group starts: m at first, then plus nt per row.
                ni = m;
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

                E04.e04hy(m, n, lsfun2, lshes2, cx, out calphs, out ifail);

                // See if we got an error or warning
                if (ifail < 0) {
                    Console.WriteLine("");
                    Console.WriteLine(" ** e04hy returned with ifail = {0, 3}",
                        ifail);
                } else {
                    if (ifail != 0) {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,3}{2}","Error exit type",
                                          ifail," - see method document");
                    }
                    // Results are printed for ifail 0 and for any positive value except 1 and 9.
                    if ((ifail != 1) && (ifail != 9)) {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,12:f4}",
                        "On exit, the sum of squares is", calphs);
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
        /// For each row, sets the residual to x0 + t1/d − y and the Jacobian row to (1, −t1·t2/d²,
        /// −t1·t3/d²), with d = x1·t2 + x2·t3; n is not read.
        /// </summary>
        public static void lsfun3(int m, int n, double[] xc, double[] fvec,
            double[,] fjac) {
            double xdiv, xexp;
            int j, ioff;

            ioff = m;
            for (j = 1; j <= m; j++) {
                xdiv = xc[1]*ruser[ioff+2-1]+xc[2]*ruser[ioff+3-1];
                fvec[j-1] =  xc[0] + ruser[ioff+1-1]/xdiv - ruser[j-1];
                fjac[j-1, 0] = 1.0;
                xexp = -1.0/(xdiv*xdiv);
                fjac[j-1, 1] = ruser[ioff+1-1]*ruser[ioff+2-1]*xexp;
                fjac[j-1, 2] = ruser[ioff+1-1]*ruser[ioff+3-1]*xexp;
                ioff = ioff + iuser[0];
            }
        }

        /// <summary>
        /// Writes a packed lower triangle by rows. b[0], b[1] and b[3] involve x0 and stay zero,
        /// since the residuals are linear in x0. b[2], b[4] and b[5] accumulate fvec·2·t1·ta·tb/d³
        /// for (t2,t2), (t2,t3) and (t3,t3). Example: t = (2, 3, 4) at x = (0.5, 1, 1.5) gives d =
        /// 9 and xdiv1 = 4/729, adding fvec·64/729 to xd2.
        /// </summary>
        public static void lshes3(int m, int n, double[] fvec, double[] xc, double[] b) {
            b[ 0] = 0.0;
            b[ 1] = 0.0;
            double xdiv1;
            double xd = 0.0;
            double xd1 = 0.0;
            double xd2 = 0.0;

            int j;

            // ioff starts at the first t group and advances by iuser[0] per row, reading the same
            // layout as lsfun3.
            int ioff = m;
            for (j = 1; j <= m; j++) {
                xdiv1 = 2.0*ruser[ioff+1-1]/Math.Pow(xc[1]*ruser[ioff+2-1]+xc[2]*ruser[ioff+3-1],3.0);
                xd  = xd + fvec[j-1]*xdiv1*ruser[ioff+2-1]*ruser[ioff+2-1];
                xd1 = xd1 + fvec[j-1]*xdiv1*ruser[ioff+2-1]*ruser[ioff+3-1];
                xd2 = xd2 + fvec[j-1]*xdiv1*ruser[ioff+3-1]*ruser[ioff+3-1];
                ioff = ioff + iuser[0];
            }
            b[ 2] = xd;
            b[ 3] = 0.0;
            b[ 4] = xd1;
            b[ 5] = xd2;
        }
    }
}
