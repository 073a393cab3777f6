/*
 * Integrates g(x) = 1/(x*x + 0.0001) over [-1,1] with d01aq, which also receives c = 0.5; the
 * output prints c as a parameter of the weight function. g counts its calls in the static kount,
 * which is reset before the single call. For ifail 0 to 3 the program prints the result to two
 * decimals, along with the error estimate and the call and subinterval counts. A negative ifail
 * prints only a failure line.
 */
using System;

namespace DalraVan
{
    public class D01AQE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Incremented by g on each call and reset to 0 before d01aq.
        /// </summary>
        public static int kount;
        public static void StartExample()
        {
            {
                try
                {
                    //  Use routine D01AQF as instance of delegate D01AQ_G (FUNCTION to integrate)
                    TalteRia.D01.D01AQ_G func = g;

                    // Local Scalars
                    double a, b, c, epsabs, epsrel, result, abserr;
                    // Local Arrays
                    double[] w = new double[800];

                    Console.WriteLine("d01aq Example Program Results");
                    epsabs = 0.0;
                    epsrel = 1.0e-4;
                    a = -1.0;
                    b = 1.0;
                    // Lies inside (a, b) = (-1, 1); it is passed to d01aq and printed, and g never
                    // reads it.
                    c = 0.5;
                    kount = 0;
                    int subintvls;
                    int ifail;
                    // Integrate func
                    TalteRia.D01.d01aq(func, a, b, c, epsabs, epsrel, out result,
                                          out abserr, w, out subintvls, out ifail);
                    if (ifail >= 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                        Console.WriteLine("  {0}{1,10:f4}", "b     - upper limit of integration = ", b);
                        Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                        Console.WriteLine("  {0}{1,9:e2}", "epsrel - relative accuracy requested = ", epsrel);
                        Console.WriteLine("  {0}{1,9:e2}", "C      - parameter in the weight function = ", c);
                        Console.WriteLine("");
                        if (ifail != 0)
                        {
                            Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                        }
                        // ifail 1 to 3 still print the numbers below; larger codes print only the
                        // ifail line.
                        if (ifail <= 3)
                        {
                            // Uses f2, so the result is shown with two decimals, where the other
                            // examples show five.
                            Console.WriteLine("  {0}{1,9:f2}", "result - approximation to the integral = ", result);
                            Console.WriteLine("  {0}{1,9:e2}", "abserr - estimate of the absolute error = ", abserr);
                            Console.WriteLine("  {0}{1,4}", "kount  - number of function evaluations = ", kount);
                            Console.WriteLine("  {0}{1,4}", "subintvls  - number of subintervals used = ", subintvls);
                        }
                    }
                    else
                    {

                        Console.WriteLine("");
                        Console.WriteLine("** d01aq failed with ifail = {0,5}", ifail);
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
                double alfa = 0;
                kount = kount + 1;
                // alfa = 0.01 makes g sharply peaked at x = 0: g(0) = 1/0.0001 = 10000, while g(1)
                // = 1/1.0001 ≈ 0.9999.
                alfa = 0.01;
                ans = 1.0 / (x * x + alfa * alfa);
                return ans;
            }
        }
    }
}
