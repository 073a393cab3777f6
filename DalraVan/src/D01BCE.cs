/*
 * Asks d01bc for a 7-point quadrature rule with nopt = -3, a = 0, b = 1 and alpha = beta = 0, then
 * prints each abscissa next to its weight; the header calls it a Laguerre formula. The literal 7
 * passed to d01bc and used in the print loop matches the length of x and weight. Any non-zero
 * ifail prints only a failure line.
 */
using System;

namespace DalraVan
{
    public class D01BCE
    {
        #region ENTRY POINT
        static void Main(string[] args)
        {
            StartExample();
        }
        #endregion

        public static void StartExample()
        {
            {
                try
                {
                    Console.WriteLine("d01bc Example Program Results");
                    double a = 0.0;
                    double b = 1.0;
                    double alpha = 0.0;
                    double beta = 0.0;
                    // nopt is passed through to d01bc; the Laguerre label in the header is the
                    // only description of the rule here.
                    int nopt = -3;

                    // Both arrays hold 7 entries, matching the point count 7 passed to d01bc.
                    double[] x = new double[7];
                    double[] weight = new double[7];

                    int ifail, n;
                    // Generate quadrature rule
                    TalteRia.D01.d01bc(nopt, a, b, alpha, beta, 7, 
                                            weight, x, out ifail);
                    if (ifail == 0)
                    {
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,3}{2}", "Laguerre formula,", 7, " points");
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "      Abscissae             Weights");
                        Console.WriteLine("");
                        // n runs from 1 to 7 and reads index n - 1, so each of the 7
                        // abscissa/weight pairs prints once.
                        for (n = 1; n <= 7; n++)
                        {
                            Console.Write("\t{0,10:e5}\t\t{1,10:e5}", x[n - 1], weight[n - 1]);
                            Console.WriteLine("");
                        }
                    }
                    else
                    {
                        Console.WriteLine("");
                        Console.WriteLine("** d01bc failed with ifail = {0,5}", ifail);
                    }
                }
                catch (System.Exception e)
                {
                    Console.WriteLine(e.Message);
                    Console.WriteLine("Exception Raised");
                }
            }
        }
    }
}
