/*
 * Integrates f(x) = 4/(1+x*x) over [0,1] by handing f to d01ah as a delegate, with a relative
 * tolerance of 1.0E-5. It then prints the integral, the error estimate and the number of
 * evaluations. Those three values print only when ifail is 0, 1 or 2; any other ifail prints a
 * single failure line.
 */
using System;

namespace DalraVan
{
    public class D01AHE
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
                    //  Use routine D01AHF as instance of delegate D01AH_F (FUNCTION to integrate)
                    TalteRia.D01.D01AH_F func = f;

                    Console.WriteLine("d01ah Example Program Results");
                    double a = 0.0, result;
                    double b = 1.0;
                    // maxcal is passed to d01ah as 0 and is not read again here.
                    int maxcal = 0;
                    double epsr, abserr;
                    int numfun;
                    int ifail;
                    epsr = 1.0E-5;

                    // Integrate f
                    result = TalteRia.D01.d01ah(a, b, epsr, out numfun, out abserr,
                                                    func, maxcal, out ifail);
                    Console.WriteLine("");
                    // ifail 1 and 2 are treated like 0: result, abserr and numfun are still
                    // printed, but without showing which of the three codes came back.
                    if (ifail >= 0 && ifail <= 2)
                    {
                        Console.WriteLine("  {0}{1,8:f5}", "Integral = ", result);
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,10:e2}", "Estimated relative error = ", abserr);
                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,5}", "Number of function evaluations = ", numfun);
                    }
                    else
                    {
                        Console.WriteLine("** d01ah failed with ifail = {0,5}", ifail);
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
        /// Smooth on the whole range, with f(0) = 4 and f(1) = 2; its integral over [0,1] is pi ≈
        /// 3.14159, a value the printed Integral can be checked against.
        /// </summary>
        public static double f(double x)
        {
            {
                double ans = 4.0/(1.0+x*x);
                return ans;
            }        
        }
    }
}
