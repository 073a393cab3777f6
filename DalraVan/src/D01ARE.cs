/*
 * Makes three d01ar calls with eps = 1.0e-5, switching the case with ind. ind 0 integrates f1 =
 * 4/(1+x*x) over [0,1]; ind 1 integrates f2 = x^(1/8) over [1,2]; ind 2 uses f2 again over
 * [1.2,1.8] and labels it indefinite. The same w array goes to all three calls, so whatever one
 * call leaves in w is what the next receives. For the first two cases a non-zero ifail is printed,
 * a negative one ends the run, and the values print only for ifail 0 or 1.
 */
using System;

namespace DalraVan
{
    public class D01ARE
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
                 
                //  Use routine D01ARF as instance of delegate D01AR_FUN (FUNCTION to integrate)
                TalteRia.D01.D01AR_FUN func_1 = f1;
                // f2 serves both case 2 and case 3.
                TalteRia.D01.D01AR_FUN func_2 = f2;

                // Local Scalars
                double abserr, eps, result, xhi, xlo;
                int ind;
                // Local Arrays
                double[] w = new double[390];

                Console.WriteLine("d01ar Example Program Results");
                eps = 1.0e-5;
                // Case 1 uses ind 0; the later cases set ind to 1 and then 2 before their calls,
                // on the same w.
                ind = 0;
                // Start of case 1
                xlo = 0.0;
                // For this range the exact integral of f1 is pi ≈ 3.14159.
                xhi = 1.0;
                Console.WriteLine("");
                Console.WriteLine(" {0}", "Definite integral of 4/(1+x*x) over (0,1)");
                int n;
                int ifail;
                // Integrate func_1
                TalteRia.D01.d01ar(xlo, xhi, func_1, 0.0, eps, 0, ind,
                                        out abserr, out result, out n, w, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** d01ar failed with ifail = {0,5}", ifail);
                    // A negative ifail returns and skips the remaining cases; a positive one is
                    // printed and the program carries on.
                    if (ifail < 0)
                    {
                        return;
                    }
                }
                // Values print only for ifail 0 or 1; for larger positive codes only the failure
                // line shows.
                if (ifail <= 1)
                {
                    Console.WriteLine("  {0}{1,9:f5}", "Estimated value of the integral =", result);
                    Console.WriteLine("  {0}{1,10:e2}", "Estimated absolute error =", abserr);
                    Console.WriteLine("  {0}{1,4}", "Number of points used =", n);
                }
                // Start of case 2
                ind = 1;
                xlo = 1.0;
                // Over [1,2] the integral of x^(1/8) is (8/9)*(2^(9/8) - 1) = (8/9)*(2.18102 - 1)
                // ≈ 1.04979.
                xhi = 2.0;
                Console.WriteLine("");
                Console.WriteLine(" {0}", "Definite integral of x**(1/8) over (1,2)");
                // Integrate func_2
                TalteRia.D01.d01ar(xlo, xhi, func_2, 0.0, eps, 0,
                                        ind, out abserr, out result, out n, w, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** d01ar failed with ifail = {0,5}", ifail);
                    if (ifail < 0)
                    {
                        return;
                    }
                }
                if (ifail <= 1)
                {
                    Console.WriteLine("  {0}{1,9:f5}", "Estimated value of the integral =", result);
                    Console.WriteLine("  {0}{1,10:e2}", "Estimated absolute error =", abserr);
                    Console.WriteLine("  {0}{1,4}", "Number of points used =", n);
                }

                // Start of case 3
                ind = 2;
                // Case 3 keeps func_2 and the w left by case 2 and changes only ind and the
                // limits.
                xlo = 1.2;
                xhi = 1.8;
                Console.WriteLine("");
                Console.WriteLine(" {0}", "Indefinite integral of x**(1/8) over (1.2,1.8)");
                // Integrate func_2
                TalteRia.D01.d01ar(xlo, xhi, func_2, 0.0, eps, 0,
                                        ind, out abserr, out result, out n, w, out ifail);
                // ifail is not checked for case 3, so this line prints result whatever code d01ar
                // returned.
                Console.WriteLine("  {0}{1,9:f5}", "Estimated value of the integral =", result);
            }
            catch(System.Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine("Exception Raised");
            }

        }
        }

        public static double f1(double x)
        {
        //  Function for case 1
            {
                double ans = 4.0/(1.0+x*x);
                return ans;
            }
        }

        public static double f2(double x)
        {
        //  Function for cases 2 and 3
            {
                // x to the power 0.125; for example, 2 gives ≈ 1.09051.
                double ans = Math.Pow(x, 0.125);
                return ans;
            }
        }
    }        
}
