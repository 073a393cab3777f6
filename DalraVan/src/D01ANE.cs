/*
 * Integrates g(x) = log(x) over [0,1] through d01an, which also takes omega = 10*pi and key = 2;
 * both are passed through without being read here. g returns 0 for x <= 0 and counts each call in
 * the static kount, which StartExample zeroes before the one integration. For ifail 0 to 5 the
 * program prints the limits, the tolerances and the results; a negative ifail prints a failure
 * line.
 */
using System;

namespace DalraVan
{
    public class D01ANE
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
                    //  Use routine D01ANF as instance of delegate D01AN_G (FUNCTION to integrate)
                    TalteRia.D01.D01AN_G func = g;

                    // Local Scalars
                    double a, b, epsabs, epsrel, result, omega, abserr;
                    //		// Local Arrays
                    double[] w = new double[800];
                    Console.WriteLine("d01an Example Program Results");
                    epsabs = 0.0;
                    epsrel = 1.0e-4;
                    a = 0.0;
                    b = 1.0;
                    // 10 times the written-out pi literal, ≈ 31.4159.
                    omega = 10.0 * 3.141592653589793;
                    // key is handed to d01an unchanged; this program gives it no meaning of its
                    // own.
                    int key = 2;
                    // Reset so that the printed kount counts only the g calls made by this d01an
                    // run.
                    kount = 0;
                    int subintvls;
                    int ifail;
                    // Integrate func
                    TalteRia.D01.d01an(func, a, b, omega, key, epsabs, epsrel, out result,
                                     out abserr, w, out subintvls, out ifail);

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
                        // Numeric results print for ifail 0 through 5 only.
                        if (ifail <= 5)
                        {
                            Console.WriteLine("  {0}{1,9:f5}", "result - approximation to the integral = ", result);
                            Console.WriteLine("  {0}{1,9:e2}", "abserr - estimate of the absolute error = ", abserr);
                            Console.WriteLine("  {0}{1,4}", "kount  - number of function evaluations = ", kount);
                            Console.WriteLine("  {0}{1,4}", "subintvls   - number of subintervals used = ", subintvls);
                        }
                    }
                    else
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01an failed with ifail = {0,5}", ifail);
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine("Exception Raised");
                }

            }
        }

        public static double g(double x)
        {
            {
                double ans = 0;
                kount = kount + 1;
                // For x <= 0, ans keeps this 0.0, so g avoids Math.Log's negative infinity at 0
                // and NaN below 0.
                ans = 0.0;
                if (x > 0)
                {
                    // For example, g(0.5) = ln 0.5 ≈ -0.6931.
                    ans = Math.Log(x);
                }
                return ans;
            }
        }
    }
}
