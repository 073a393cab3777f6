/*
 * Integrates 1/((x+1)*sqrt(x)) from 0 upward with d01am, passing inf = 1 instead of an upper
 * limit; the printout labels the upper limit infinity. f counts its calls in the static kount,
 * which is zeroed before the single integration. The integral of this function over [0, infinity)
 * is pi, so the printed result can be checked against 3.14159. Results print for ifail 0 to 5, and
 * a negative ifail prints a failure line.
 */
using System;

namespace DalraVan
{
    public class D01AME
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Incremented by f on each call; reset to 0 in StartExample before d01am runs.
        /// </summary>
        public static int kount;

        public static void StartExample()
        {
            {
                try
                {
                    //  Use routine D01AMF as instance of delegate D01AM_F (FUNCTION to integrate)
                    TalteRia.D01.D01AM_F func = f;            
                
                    // Local Scalars
                    double a, epsabs, epsrel, result, abserr;
                    // Local Arrays
                    double[] w = new double[800];

                    Console.WriteLine("d01am Example Program Results");
                    epsabs = 0.0;
                    epsrel = 1.0e-4;
                    a = 0.0;
                    // Passed to d01am next to a, where a bounded routine would take b; the output
                    // describes the upper limit as infinity.
                    int inf = 1;
                    kount = 0;
                    int subintvls;
                    int ifail;
                    // Integrate func
                    TalteRia.D01.d01am(func, a, inf, epsabs, epsrel, out result,
                                            out abserr, w, out subintvls, out ifail);
                    if (ifail >= 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                        Console.WriteLine("  {0}", "b      - upper limit of integration = infinity");
                        Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                        Console.WriteLine("  {0}{1,9:e2}", "epsrel - relative accuracy requested = ", epsrel);
                        Console.WriteLine("");
                        if (ifail != 0)
                        {
                            Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                        }
                        // ifail 1 to 5 still print the numbers; values above 5 print only the
                        // ifail line.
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
                        Console.WriteLine("** d01am failed with ifail = {0,5}", ifail);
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
                double ans;
                kount = kount + 1;
                // Grows like 1/sqrt(x) near 0 (x = 0.01 gives 1/(1.01*0.1) ≈ 9.90) and falls off
                // like x^(-3/2) for large x. At x = 0 Math.Sqrt returns 0 and the quotient is
                // positive infinity.
                ans = 1.0 / ((x + 1.0) * Math.Sqrt(x));
                return ans;
            }
        }
    }
}
