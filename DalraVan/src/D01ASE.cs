/*
 * Integrates g(x) = 1/sqrt(x) with d01as, passing a = 0, pi/2, inf = 1 and absolute accuracy
 * 1.0E-3; the output labels the upper limit infinity. The caller-owned arrays alist, elist and
 * iord each have 50 entries, and the literal 50 passed with them matches that length. g counts its
 * calls in the static kount, which is zeroed before the call. Results print for every non-negative
 * ifail except 6 and 10, and a negative ifail prints a failure line.
 */
using System;

namespace DalraVan
{
    public class D01ASE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        /// <summary>
        /// Incremented by g on each call and reset in StartExample before d01as.
        /// </summary>
        public static int kount;

        public static void StartExample()
        {
            //  Use routine D01ASF as instance of delegate D01AS_G (FUNCTION to integrate)
            {
                try
                {
                    TalteRia.D01.D01AS_G func = g;

                    // Local Scalars
                    double a, epsabs, pi, result, abserr;
                    // Local Arrays
                    double[] alist = new double[50];
                    double[] elist = new double[50];
                    // The three 50-element arrays are passed to d01as with the size 50; if their
                    // length changes, that argument has to change with it.
                    int[] iord = new int[50];
                    
                    Console.WriteLine("d01as Example Program Results");
                    epsabs = 1.0E-3;
                    a = 0.0;
                    kount = 0;
                    // pi/2 is passed as the third argument of d01as, and the printout does not
                    // describe it.
                    pi = Math.PI;
                    int inf = 1;
                    int subintvls;
                    int ifail;
                    int lst;
                    // Integrate func
                    TalteRia.D01.d01as(func, a, pi / 2.0, inf, epsabs, out result,
                                            out abserr, 50, out lst, alist, elist, iord, out subintvls, out ifail);
                    if (ifail >= 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:f4}", "a      - lower limit of integration = ", a);
                        Console.WriteLine(" {0}", "b     - upper limit of integration =  infinity");
                        Console.WriteLine("  {0}{1,9:e2}", "epsabs - absolute accuracy requested = ", epsabs);
                        Console.WriteLine("");
                        if (ifail != 0)
                        {
                            Console.WriteLine("  {0}{1,4}", "ifail = ", ifail);
                        }

                        // Only ifail 6 and 10 hold back the numbers; every other non-negative
                        // code, non-zero ones included, still prints them.
                        if (ifail != 6 && ifail != 10)
                        {
                            Console.WriteLine("  {0}{1,9:f5}", "result - approximation to the integral = ", result);
                            Console.WriteLine("  {0}{1,9:e2}", "abserr - estimate of the absolute error = ", abserr);
                            Console.WriteLine("  {0}{1,4}", "kount  - number of function evaluations = ", kount);
                            Console.WriteLine("  {0}{1,4}", "lst    - number of intervals used = ", lst);
                            Console.WriteLine("  {0}{1,4}", "subintvls - max. no. of subintervals used in any one interval = ", subintvls);
                        }
                    }
                    else
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01as failed with ifail = {0,5}", ifail);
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
                kount = kount + 1;
                double ans = 0.0;
                // For x <= 0, g returns 0 instead of infinity at 0 or NaN below it; for example,
                // g(4) = 0.5.
                if (x > 0)
                    ans = 1 / Math.Sqrt(x);
                return ans;
            }
        }
    }
}
