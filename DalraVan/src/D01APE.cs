/*
 * Calls d01ap twice over [0,1], choosing each pass's weight parameters, key and integrand from the
 * static nof. nof is both the loop counter and the switch that g reads. With nof = 1, g returns
 * cos(10*pi*x) and the call uses alfa[0], beta[0] and key 2; with nof = 2, g returns sin(10x),
 * alfa = beta = -0.5 and key 1. kount is zeroed at the start of each pass, and a negative ifail
 * prints a failure line and ends the loop.
 */
using System;

namespace DalraVan
{
    public class D01APE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Zeroed at the top of every pass, so each printed count belongs to a single d01ap call.
        /// </summary>
        public static int kount;
        /// <summary>
        /// Must hold the current pass number while d01ap runs, because g picks its formula from it;
        /// it advances only at the end of a pass.
        /// </summary>
        public static int nof;
        public static void StartExample()
        {            
                {
                try
                {
                // Local Scalars
                double a, b, epsabs, epsrel, result, abserr;
                int subintvls, ifail;
                //  Use routine D01APF as instance of delegate D01AP_G (FUNCTION to integrate)
                TalteRia.D01.D01AP_G func = g;

                // Only index 1 is assigned, so alfa[0] keeps the array default 0.0; pass 1 uses
                // alfa 0 and pass 2 uses -0.5.
                double[] alfa = new double[2];
                alfa[1] = -0.5;
                // Same pattern as alfa: beta[0] stays 0.0 and beta[1] is -0.5.
                double[] beta = new double[2];
                beta[1] = -0.5;
                double[] w = new double[800];
                // Holds the key for each pass: 2 for the first and 1 for the second.
                int[] keyvls = new int[2];
                keyvls[0] = 2;
                keyvls[1] = 1;
                Console.WriteLine("d01ap Example Program Results");
                epsabs = 0.0;
                epsrel = 1.0e-4;
                a = 0.0;
                b = 1.0;
                nof = 1;
                while (nof <= 2)
                {
                    kount = 0;
                    // nof runs from 1 to 2, so every array is read at nof - 1: index 0 on pass 1,
                    // index 1 on pass 2.
                    int key = keyvls[nof - 1];
                    // Integrate func
                    TalteRia.D01.d01ap(func, a, b, alfa[nof - 1], beta[nof - 1],
                                         key, epsabs, epsrel, out result,
                                         out abserr, w, out subintvls, out ifail);
                    // A negative ifail breaks out of the loop, so a failure on pass 1 means pass 2
                    // never runs.
                    if (ifail < 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01ap failed with ifail = {0,5}", ifail);
                        break;
                    }
                    Console.WriteLine("");
                    Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                    Console.WriteLine("  {0}{1,10:f4}", "b     - upper limit of integration = ", b);
                    Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                    Console.WriteLine("  {0}{1,9:e2}", "epsrel - relative accuracy requested = ", epsrel);
                    Console.WriteLine("");
                    Console.WriteLine("  {0}{1,9:e2}", "ALFa   - parameter in the weight function = ", alfa[nof - 1]);
                    Console.WriteLine("  {0}{1,9:e2}", "BETa   - parameter in the weight function = ", beta[nof - 1]);
                    Console.WriteLine("  {0}{1,4}", "key    - denotes which weight function is to be used = ", key);
                    Console.WriteLine("");
                    if (ifail != 0)
                    {
                        Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                    }
                    // Results print for ifail 0 to 3; the loop still advances nof for larger
                    // codes.
                    if (ifail <= 3)
                    {
                        Console.WriteLine("  {0}{1,9:f5}", "result - approximation to the integral = ", result);
                        Console.WriteLine("  {0}{1,9:e2}", "abserr - estimate of the absolute error = ", abserr);
                        Console.WriteLine("  {0}{1,4}", "kount  - number of function evaluations = ", kount);
                        Console.WriteLine("  {0}{1,4}", "subintvls  - number of subintervals used = ", subintvls);
                    }
                    nof = nof + 1;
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
                double temp = 3.141592653589793;
                kount = kount + 1;
                // nof == 1 gives cos(10*pi*x), e.g. x = 0.1 gives cos(pi) = -1; any other nof
                // gives sin(10x), e.g. x = 0.1 gives sin(1) ≈ 0.8415.
                if (nof == 1)
                {
                    double temp1 = 10.0 * temp;
                    ans = Math.Cos(temp1 * x);
                }
                else
                {
                    double temp1 = 10.0;
                    ans = Math.Sin(temp1 * x);
                }
                return ans;
            }
        }
    }
}
