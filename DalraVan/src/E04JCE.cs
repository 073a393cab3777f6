/*
 * Minimizes the four-variable function in objfun within simple bounds. It passes objfun, the bound
 * arrays and the monitor E04.e04jcp to E04.e04jc, then prints the best value found and the final
 * x. A nonzero ifail is still reported with cf and cx, phrased as the lowest point found rather
 * than a successful exit.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04JCE {
        public static int Main (String[] args) {
            StartExample();
            return 0;
        }

        public static void StartExample() {
            E04.E04JC_OBJFUN objfunDelegate =
                new E04.E04JC_OBJFUN(objfun);
            // Note: we could have passed objfun as the parameter, with the
            // same results.

            E04.E04JC_MONFUN monfunDelegate =
                new E04.E04JC_MONFUN(E04.e04jcp);
            // Note: we could have passed E04.e04jcp as the parameter, with the
            // same results.

            try{
                double cf;
                double crhobg, crhoend;
                int ifail, nf;
                const int n = 4;
                int      maxcal = 500;
                // 2n + 1 = 9 for n = 4.
                int      nsim = 2*n + 1;
                double[] cx     = new double [n];
                double[] cbl    = new double [n];
                double[] cbu    = new double [n];
                Console.WriteLine(" {0}","E04JC Example Program Results");

                maxcal = 500;
                crhoend = 1.0e-1;
                crhobg = 1.0e-6;

                // x2 is bounded symmetrically about zero by ±(X02.x02al())^0.25.
                double crtx02al = Math.Pow(X02.x02al(),0.25);

                // Lower and upper bounds
                cbl[0] =   1.0;
                cbl[1] =  -2.0;
                cbl[2] = -crtx02al;
                cbl[3] =   1.0;
                cbu[0] =   3.0;
                cbu[1] =   0.0;
                cbu[2] = crtx02al;
                cbu[3] =   3.0;

                // Starting point
                cx[0] =   3.0;
                cx[1] =  -1.0;
                cx[2] =   0.0;
                cx[3] =   1.0;

                E04.e04jc(objfunDelegate, n, nsim, cx, cbl, cbu, crhoend, crhobg, monfunDelegate, maxcal,
                      out cf, out nf, out ifail);

                if (ifail == 0) {
                    Console.WriteLine("Successful exit from e04jc.\nFunction value at lowest point found = {0}", cf);
                }
                else {
                    Console.WriteLine("On exit from  e04jc, function value at lowest point found = {0}", cf);
                }
                Console.WriteLine("The corresponding X is:");
                for (int i = 0; i < cx.Length; i++)
                    Console.WriteLine(cx[i]);
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// Computes f = (x0+10x1)² + 5(x2−x3)² + (x1−2x2)⁴ + 10(x0−x3)⁴, with inform always 0.
        /// </summary>
        public static void objfun(int n, double[] x, out double f, out int inform) {
            inform = 0;
            f=Math.Pow(x[0]+10.0*x[1],2.0)+5.0*Math.Pow(x[2]-x[3],2.0)
                    + Math.Pow(x[1]-2.0*x[2],4.0)
                    + 10.0*Math.Pow(x[0]-x[3],4.0);
        }

        /// <summary>
        /// Prints rho, the evaluation count, f and each element of x, and always sets inform to 0.
        /// </summary>
        public static void monfun(int n, int nf, double[] x, double f, double rho, out int inform) {
            inform = 0;
            Console.WriteLine("");
            Console.WriteLine("New rho: {0}, number of evaluations: {1}",rho,nf);
            Console.WriteLine("Current function value = {0}",f);
            Console.WriteLine("The corresponding x is");
            foreach (double element in x)
            {
                Console.WriteLine(element);
            }
        }
    }
}
