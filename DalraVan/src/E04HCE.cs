/*
 * Checks a hand-coded gradient against function values at one fixed four-dimensional point. funct
 * is wrapped in an E04HC_FUNCT delegate and passed to E04.e04hc. The returned ifail selects which
 * verdict is printed, along with the function value cf and gradient cg from the call.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04HCE {
        static void Main (String[] args) {
            StartExample();
        }

        public static void StartExample() {
            E04.E04HC_FUNCT functDelegate =
                new E04.E04HC_FUNCT(funct);
            // Note: we could have passed funct as the parameter, with the
            // same results.

            try{
                double cf;
                int ifail, j;
                int n = 4;
                int nf = 3*n;
                double[] cg      = new double  [n];
                double[] cx      = new double  [n];

                Console.WriteLine("e04hc Example Program Results");
                // Start at the minimum
                cx[0] =  1.46;
                cx[1] = -0.82;
                cx[2] =  0.57;
                cx[3] =  1.21;

                Console.WriteLine("");
                Console.Write(" {0}","The test point is");
                for (j = 1; j <= n; j++) {
                    Console.WriteLine("  {0, 10:f4}", cx[j-1]);
                }
                Console.WriteLine(" ");

                // Check gradients

                E04.e04hc(n, functDelegate, cx, out cf, cg, out ifail);

                Console.WriteLine("");
                // ifail 1 reports a bad parameter, 0 reports consistent derivatives, and any other
                // nonnegative value a probable gradient error. The negative branch prints the
                // value as set inside funct.
                if (ifail == 1) {
                    Console.WriteLine(" {0}","A parameter is outside its expected range");
                } else if (ifail >= 0) {

                    if (ifail == 0) {
                        Console.WriteLine(" {0}","1st derivatives are consistent with function values");
                    } else {
                        Console.WriteLine(" {0}","Probable error in calculation of 1st derivatives");
                    }
                    Console.WriteLine("");
                    Console.WriteLine("  {0}{1,12:e4}","At the test point, FUNCT gives the function value",cf);
                    Console.WriteLine(" {0}","and the 1st derivatives");
                    for (j = 1; j <= n; j++) {
                        Console.Write("  {0, 12:e3}", cg[j-1]);
                    }
                    Console.WriteLine(" ");

                } else if (ifail < 0) {
                    Console.WriteLine("  {0}{1,3}{2}","IFLAG was set to ",ifail,"in FUNCT");
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// Computes f = (x0+10x1)² + 5(x2−x3)² + (x1−2x2)⁴ + 10(x0−x3)⁴ and its gradient, choosing
        /// by iflag. iflag 0 gives only f and leaves gc untouched; 1 gives only the gradient with
        /// fc left at zero; any other value gives both. At the test point (1.46, −0.82, 0.57,
        /// 1.21), f ≈ 45.4276 + 2.048 + 14.7579 + 0.0391 = 62.2726.
        /// </summary>
        public static void funct(ref int iflag, int n, double[] xc,
            ref double fc, double[] gc) {

            fc = 0.0;
            if (iflag!=1) {
                fc=(xc[0]+10.0*xc[1])*(xc[0]+10.0*xc[1])+5.0*(xc[2]-xc[3])*(xc[2]-xc[3])
                    + Math.Pow(xc[1]-2.0*xc[2],4.0)
                    + 10.0*Math.Pow(xc[0]-xc[3],4.0);
            }
            if (iflag!=0) {
                // Each entry is a partial derivative of f: squared terms contribute linear parts
                // and fourth-power terms cubic ones. Signs flip where a variable enters with a
                // minus, as x3 does in (x2−x3) and (x0−x3).
                gc[0] = 2.0*(xc[0] + 10.0*xc[1]) + 40.0*Math.Pow(xc[0]-xc[3],3.0);
                gc[1] = 20.0*(xc[0] + 10.0*xc[1]) + 4.0*Math.Pow(xc[1]-2.0*xc[2],3.0);
                gc[2] = 10.0*(xc[2] - xc[3]) - 8.0*Math.Pow(xc[1]-2.0*xc[2],3.0);
                gc[3] = 10.0*(xc[3]-xc[2]) - 40.0*Math.Pow(xc[0]-xc[3],3.0);
            }
        }
    }
}
