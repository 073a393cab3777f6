/*
 * Integrates x*sin(30x)/sqrt(1 - x*x/(4*pi*pi)) over [0, 2*pi] through d01aj, asking for relative
 * accuracy 1.0e-4 and absolute accuracy 0. The integrand f reads the static pi and bumps the
 * static kount on every call. StartExample must therefore set pi and zero kount before d01aj runs,
 * and read kount afterwards as the evaluation count. Results print for ifail 0 to 5, with the code
 * shown when it is non-zero; a negative ifail prints only a failure line.
 */
using System;

namespace DalraVan
{
    public class D01AJE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Shared with f, which divides by 4*pi*pi, so it has to be assigned before d01aj starts
        /// calling f.
        /// </summary>
        public static double pi;

        public static void StartExample()
        {
            {
                try
                {
                    //  Use routine D01AJF as instance of delegate D01AJ_F (FUNCTION to integrate)
                    TalteRia.D01.D01AJ_F func = f;

                    // Local Scalars
                    double a, b, epsabs, epsrel, result, abserr;
                    //		// Local Arrays
                    double[] w = new double[800];

                    Console.WriteLine("d01aj Example Program Results");
                    // Must come before the d01aj call; while pi is still 0, f's term x*x/(4*pi*pi)
                    // is not finite.
                    pi = 3.141592653589793;
                    epsabs = 0.0;
                    epsrel = 1.0e-4;
                    a = 0.0;
                    // b = 2*pi is where 1 - x*x/(4*pi*pi) reaches 0, so the integrand's
                    // denominator shrinks to zero at the upper limit.
                    b = 2.0 * pi;
                    // Zeroed so that the printed kount counts only the calls made during this one
                    // d01aj run.
                    kount = 0;
                    int subintvls, ifail;
                    // Integrate func
                    TalteRia.D01.d01aj(func, a, b, epsabs, epsrel, out result, out abserr,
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
                        // ifail 1 to 5 still print the numbers below the ifail line; larger
                        // positive codes print only that line.
                        if (ifail <= 5)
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
                        Console.WriteLine("** d01aj failed with ifail = {0,5}", ifail);
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine("Exception Raised");
                }

            }
        }

        /// <summary>
        /// Written only by f, one increment per call; StartExample resets it to 0 before
        /// integrating.
        /// </summary>
        public static int kount = 0;

        public static double f(double x)
        {
            {
                kount = kount + 1;
                // The denominator falls toward 0 as x nears 2*pi; at x = pi it is sqrt(1 - 1/4) ≈
                // 0.866.
                double ans = x*Math.Sin(30.0*x)/Math.Sqrt(1.0-x*x/(4.0*pi*pi));
                return ans;
            }
        }
    }
}
