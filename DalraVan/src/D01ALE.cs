/*
 * Integrates |x - 1/7|^(-1/2) over [0,1] with d01al, passing one break-point at 1/7, where the
 * integrand blows up. The count 1 given to d01al matches the one-element point array. f increments
 * the static kount, and StartExample zeroes it first, so the printed count covers this call only.
 * For ifail 0 to 5 the program prints the inputs, the break-point and the results; a negative
 * ifail prints a failure line.
 */
using System;

namespace DalraVan
{
    public class D01ALE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        public static int kount;

        public static void StartExample()
        {
            {
                try
                {
                    //  Use routine D01ALF as instance of delegate D01AL_F (FUNCTION to integrate)
                    TalteRia.D01.D01AL_F func = f;

                    // Local Scalars
                    double a, b, epsabs, epsrel, result, abserr;
                    //		// Local Arrays
                    double[] point = new double[1];
                    // Workspace passed to d01al; this code never reads it afterwards.
                    double[] w = new double[800];
 
                    Console.WriteLine("d01al Example Program Results");
                    epsabs = 0.0;
                    epsrel = 1.0e-3;
                    a = 0.0;
                    b = 1.0;
                    // Same value as the 1/7 hard-coded in f; if either one changes alone, the
                    // break-point no longer sits on the singular point.
                    point[0] = 1.0 / 7.0;
                    kount = 0;
                    int subintvls;
                    int ifail;
                    // Integrate func
                    TalteRia.D01.d01al(func, a, b, 1, point, epsabs, epsrel, out result,
                                           out abserr, w, out subintvls, out ifail);
    
                    if (ifail >= 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                        Console.WriteLine("  {0}{1,10:f4}", "b      - upper limit of integration = ", b);
                        Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                        Console.WriteLine("  {0}{1,9:e2}", "epsrel - relative accuracy requested = ", epsrel);
                        Console.WriteLine("  {0}{1,10:f4}", "points[0] - given break-point = ", point[0]);
                        Console.WriteLine("");
                        if (ifail != 0)
                        {
                            Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                        }
                        // Results print for ifail 0 to 5; higher positive codes show only the
                        // ifail line.
                        if (ifail <= 5)
                        {
                            Console.WriteLine("  {0}{1,9:f5}", "  result - approximation to the integral = ", result);
                            Console.WriteLine("  {0}{1,9:e2}", "  abserr - estimate of the absolute error = ", abserr);
                            Console.WriteLine("  {0}{1,4}", "  kount  - number of function evaluations = ", kount);
                            Console.WriteLine("  {0}{1,4}", "  subintvls  - number of subintervals used = ", subintvls);
                        }
                    }        
                    else
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01al failed with ifail = {0,5}", ifail);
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
                // Every call is counted, including the call at x = 1/7 that returns 0.
                kount = kount + 1;

                double y;
                double ans;
                // y is the distance from the singular point: x = 0 gives y = 1/7 and ans = sqrt(7)
                // ≈ 2.6458.
                y = Math.Abs(x-1.0 / 7.0);
                ans = 0.0;
                // At exactly x = 1/7, y is 0 and ans stays 0.0 rather than taking Math.Pow(0,
                // -0.5), which is positive infinity. The true integral is 2*sqrt(1/7) +
                // 2*sqrt(6/7) ≈ 0.7559 + 1.8516 = 2.6076.
                if (y != 0.0)
                {
                    ans = Math.Pow(y, -0.5);
                }
                return ans;
            }
        }
    }
}
