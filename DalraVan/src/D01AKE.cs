/*
 * Integrates x*sin(30x)*cos(x) over [0, 2*pi] through d01ak, with relative accuracy 1.0e-3 and
 * absolute accuracy 0. f adds one to the static kount per call, and StartExample zeroes kount
 * first, so the printed count belongs to this integration alone. For ifail 0 to 3 the program
 * prints the limits, the tolerances, the result, the error estimate, the call count and the
 * subinterval count. A negative ifail prints only a failure line.
 */
using System;

namespace DalraVan
{
    public class D01AKE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Call counter written by f; it is reset to 0 before each integration, otherwise counts
        /// from earlier calls would add in.
        /// </summary>
        public static int kount;

        public static void StartExample()
        {
            {
                try
                {
                    //  Use routine D01AKF as instance of delegate D01AK_F (FUNCTION to integrate)
                    TalteRia.D01.D01AK_F func = f;

                    // Local Scalars
                    double a, b, epsabs, epsrel, result, abserr;
                    //		// Local Arrays
                    double[] w = new double[800];

                    Console.WriteLine("d01ak Example Program Results");
                    // A local pi is enough here because f never reads it; only the limit b depends
                    // on it.
                    double pi = 3.141592653589793;
                    epsabs = 0.0;
                    epsrel = 1.0e-3;
                    a = 0.0;
                    b = 2.0 * pi;
                    // Reset before d01ak so that kount afterwards equals the number of f calls
                    // that d01ak made.
                    kount = 0;
                    int subintvls;
                    int ifail;
                    // Integrate func
                    TalteRia.D01.d01ak(func, a, b, epsabs, epsrel, out result, out abserr,
                                           w, out subintvls, out ifail);
                    if (ifail >= 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                        Console.WriteLine("  {0}{1,10:f4}", "b      - upper limit of integration = ", b);
                        Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                        Console.WriteLine("  {0}{1,9:e2}", "epsrel - relative accuracy requested = ", epsrel);
                        Console.WriteLine("");
                        if (ifail != 0)
                        {
                            Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                        }
                        // Results print only for ifail 0 to 3; ifail 4 or more leaves just the
                        // ifail line above.
                        if (ifail <= 3)
                        {
                            Console.WriteLine("  {0}{1,9:f5}", "result - approximation to the integral = ", result);
                            Console.WriteLine("  {0}{1,9:e2}", "abserr - estimate of the absolute error = ", abserr);
                            Console.WriteLine("  {0}{1,4}", "kount  - number of function evaluations = ", kount);
                            Console.WriteLine("  {0}{1,4}", "subintvls  - number of subintervals used = ", subintvls);
                        }
                    }
                    else
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01ak failed with ifail = {0,5}", ifail);
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine("Exception Raised");
                }

            }
        }

        public static double f(double x)
        {
            {
                kount = kount + 1;
                // Bounded by |x| on the range, but sin(30x) changes sign about 60 times over [0,
                // 2*pi], since 30x sweeps 0 to 60*pi, which is 60 half-periods.
                double ans = x*Math.Sin(30.0*x)*Math.Cos(x);
                return ans;
            }
        }
    }
}
