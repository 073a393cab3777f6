/*
 * Checks first and then second derivatives of one four-variable function at a fixed point. funct
 * returns value and gradient and is first passed to E04.e04hc. Only when that call returns ifail 0
 * are funct and h passed to E04.e04hd, together with the gradient cg from the first call. The
 * Hessian is then printed as a lower triangle built from the diagonal chesd and the packed
 * off-diagonal array che.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04HDE {
        static void Main (string[] args) {
            StartExample();
        }

        public static void StartExample() {
            E04.E04HC_FUNCT functDelegate =
                new E04.E04HC_FUNCT(funct);
            // Note: we could have passed funct as the parameter, with the
            // same results.

            E04.E04HD_FUNCT funct1 =
                new E04.E04HD_FUNCT(funct);
            // Note: we could have passed funct as the parameter, with the
            // same results.

            E04.E04HD_H hDelegate =
                new E04.E04HD_H(h);
            // Note: we could have passed h as the parameter, with the
            // same results.

            try{
                double cf;
                int ifail, j, k, krow;
                int n = 4;
                // Count of strictly lower entries: 4·3/2 = 6 for n = 4, matching the six fhesl
                // entries that h writes.
                int nh = n*(n - 1)/2; //Triangle
                int nw = n*5;
                double[] cg      = new double  [n];
                double[] chesd   = new double  [n];
                double[] che     = new double  [nh];
                double[] cx      = new double  [n];

                Console.WriteLine("e04hd Example Program Results");
                // Start at the minimum
                cx[0] =  1.46;
                cx[1] = -0.82;
                cx[2] =  0.57;
                cx[3] =  1.21;

                Console.WriteLine("");
                Console.WriteLine(" {0}","The test point is");
                for (j = 1; j <= n; j++) {
                    Console.Write("  {0, 9:f4}", cx[j-1]);
                }
                Console.WriteLine(" ");

                // Check gradients

                E04.e04hc(n, functDelegate, cx, out cf, cg, out ifail);

                // A nonzero ifail from the gradient check skips the Hessian check entirely.
                if (ifail != 0) {
                    Console.WriteLine("");
                    Console.WriteLine(" ** e04hc returned with ifail = {0, 3}",
                        ifail);
                } else {
                    // Now check Hessian matrix

                    E04.e04hd(n, funct1, hDelegate, cx, cg, che, chesd, out ifail);

                    Console.WriteLine("");
                    // The chain names 1, 0 and 2; any other nonnegative ifail prints no verdict
                    // but still prints the values.
                    if (ifail == 1) {
                        Console.WriteLine(" {0}","A parameter is outside its expected range");
                    } else if (ifail >= 0) {
                        if (ifail == 0) {
                            Console.WriteLine(" {0}","2nd derivatives are consistent with 1st derivatives");
                        } else if (ifail == 2) {
                            Console.WriteLine(" {0}","Probable error in calculation of 2nd derivatives");
                        }
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,12:e4}","At the test point, FUNCT gives the function value",cf);
                        Console.WriteLine(" {0}","and the 1st derivatives");
                        for (j = 1; j <= n; j++) {
                            Console.Write("  {0, 12:e3}", cg[j-1]);
                        }
                        Console.WriteLine(" ");
                        // print the values of hesl
                        Console.WriteLine("");
                        Console.WriteLine(" {0}","H gives the lower triangle of the Hessian matrix");
                        Console.WriteLine("  {0,12:e3}",chesd[0]);
                        // krow is the 1-based start in che of row j's off-diagonal entries, and
                        // row j has j−1 of them. For n = 4, rows 2, 3 and 4 print che[0],
                        // che[1..2] and che[3..5], each followed by chesd[j−1], leaving krow at 2,
                        // 4 and then 7.
                        krow = 1;
                        for(j = 2; j <= n; j++) {
                            for(k = krow; k <= krow+j-2; k++) {
                                Console.Write("  {0, 12:e3}", che[k-1]);
                            }
                            Console.Write("  {0, 12:e3}", chesd[j-1]);
                            Console.WriteLine(" ");
                            krow = krow+j-1;
                        }
                    }
                    else if (ifail < 0) {
                        Console.WriteLine("  IFLAG was set to {0,5}in FUNCT or H",ifail);
                    }
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// Always computes both the value and the full gradient, ignoring iflag, so the same method
        /// backs both the E04HC_FUNCT and E04HD_FUNCT delegates.
        /// </summary>
        public static void funct(ref int iflag, int n, double[] xc,
            ref double fc, double[] gc) {

            // Function excluding iflag

            fc=(xc[0]+10.0*xc[1])*(xc[0]+10.0*xc[1])+5.0*(xc[2]-xc[3])*(xc[2]-xc[3])
                    + Math.Pow(xc[1]-2.0*xc[2],4.0)
                    + 10.0*Math.Pow(xc[0]-xc[3],4.0);
            // Gradient

            gc[0] = 2.0*(xc[0] + 10.0*xc[1]) + 40.0*Math.Pow(xc[0]-xc[3],3.0);
            gc[1] = 20.0*(xc[0] + 10.0*xc[1]) + 4.0*Math.Pow(xc[1]-2.0*xc[2],3.0);
            gc[2] = 10.0*(xc[2] - xc[3]) - 8.0*Math.Pow(xc[1]-2.0*xc[2],3.0);
            gc[3] = 10.0*(xc[3]-xc[2]) - 40.0*Math.Pow(xc[0]-xc[3],3.0);
        }

        /// <summary>
        /// Writes the exact Hessian of funct's function, ignoring iflag and n. Diagonal entries go
        /// into fhesd[0..3]. The strictly lower triangle goes into fhesl by rows in the order
        /// (1,0), (2,0), (2,1), (3,0), (3,1), (3,2), the same order the print loop reads from che.
        /// </summary>
        public static void h(ref int iflag, int n, double[] xc, double[] fhesl, double[] fhesd) {
            // Diagonal Hessian
            fhesd[0]=2.0+120.0*(xc[0]-xc[3])*(xc[0]-xc[3]);
            fhesd[1]=200.0 + 12.0 * (xc[1] -2.0*xc[2]) * (xc[1] -2.0*xc[2]);
            fhesd[2]=10.0 + 48.0 * (xc[1] -2.0*xc[2]) * (xc[1] -2.0*xc[2]);
            fhesd[3]=10.0+120.0*(xc[0]-xc[3])*(xc[0]-xc[3]);

            // Off-diagonal Hessian
            fhesl[0] = 20.0;
            // x0 and x2 share no term, so their mixed derivative is zero; the same holds for x1
            // and x3 at fhesl[4].
            fhesl[1] = 0.0;
            // Differentiating (x1−2x2)⁴ in x1 and then x2 gives 12(x1−2x2)²·(−2) = −24(x1−2x2)².
            fhesl[2] = -24.0 * (xc[1] -2.0*xc[2]) * (xc[1] -2.0*xc[2]);
            fhesl[3] = -120.0 * (xc[0] -xc[3]) * (xc[0] -xc[3]);

            fhesl[4] = 0.0;
            // Only 5(x2−x3)² couples x2 and x3, giving a constant −10.
            fhesl[5] = -10.0;
        }
    }
}
