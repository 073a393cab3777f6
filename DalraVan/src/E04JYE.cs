/*
 * Minimizes the same four-variable function under bounds with E04.e04jy, which receives funct1 for
 * function values only. It prints the function value and point when ifail is one of the codes
 * accepted below.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04JYE {
        static void Main (string[] args) {
            StartExample();
        }

        public static void StartExample() {
            E04.E04JY_FUNCT1 funct1Delegate =
                new E04.E04JY_FUNCT1(funct1);
            // Note: we could have passed funct1 as the parameter, with the
            // same results.

            try{
                double cflag, cf;
                int ifail, iout, j, nclist;
                const int n   = 4;
                double[] chs      = new double  [n];
                double[] cl       = new double  [n];
                int[] clist       = new   int   [n];
                double[] cu       = new double  [n];
                double[] cx       = new double  [n];

                Console.WriteLine("e04jy Example Program Results");
                // Setup Lower/Upper bounds
                cu[0] =  3.0;
                cu[1] =  0.0;
                // x2 is given bounds of ±1e6, so it is effectively much freer than the other
                // variables.
                cu[2] =  1.0e6;
                cu[3] =  3.0;
                // No entries of clist are passed in; e04jy returns its own count through nclist.
                nclist = 0;

                cl[0] =  1.0;
                cx[0] =  3.0;  // also used as starting point
                cl[1] = -2.0;
                cx[1] = -1.0;  // also used as starting point
                cl[2] = -1.0e6;
                cx[2] =  0.0;  // also used as starting point
                cl[3] =  1.0;
                cx[3] =  1.0;  // also used as starting point

                E04.e04jy(n, nclist, funct1Delegate, cl, cu, cx, out cflag, out iout,
                      clist, out nclist, chs, out cf, out ifail);

                // Check for failed routine - no point in reporting bogus results
                if ((ifail == 0) || (ifail == 3) || (ifail >= 5)) {
                    Console.WriteLine("");
                    Console.WriteLine("  {0}{1,8:f4}","Function value on exit is ",cflag);
                    Console.Write("  {0}","at the point");
                    for (j = 1; j <= n; j++) {
                        Console.Write("  {0, 9:f4}", cx[j-1]);
                    }
                    Console.WriteLine(" ");
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// Returns the value only, with no gradient. At the start (3, −1, 0, 1), f = 49 + 5 + 1 +
        /// 160 = 215.
        /// </summary>
        public static void funct1(int n, double[] xc, out double fc) {
            double x1, x2, x3, x4;
            x1 = xc[0];
            x2 = xc[1];
            x3 = xc[2];
            x4 = xc[3];

            fc = (x1+10.0*x2)*(x1+10.0*x2) + 5.0*(x3-x4)*(x3-x4)
                + Math.Pow(x2-2.0*x3,4.0)
                + 10.0*Math.Pow(x1-x4,4.0);
        }
    }
}
