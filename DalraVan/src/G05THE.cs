/*
 * Seeds a generator state, calls G05.g05th with n = 60 and px = 0.999 for 20 results, and prints R
 * one value per line in 10-wide fields. p1 is a one-element array passed with the call. A non-zero
 * ifail from the constructor or from g05th prints a message and returns before any values appear.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05THE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Double px = 0;
                Int32 genid, j, n, subid;
                // p1 holds a single element and is not read after the call.
                Double[] p1 = new Double[1];
                Int32[] state = new Int32[1];
                // R's 20 slots match the 20 passed to g05th and the print loop's bound.
                Int32[] R = new Int32[20];


                //Initialize variables
                Console.WriteLine("g05th Example Program Results");
                Console.WriteLine("");
                Console.WriteLine("");
                px = 0.999;
                n = 60;
                state[0] = 1762543;
                genid = 1;
                subid = 1;

                //Initialize the generator
                Int32 ifail;
                G05.G05State g05state = new G05.G05State(genid, subid, state, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** Generator initialisation failed with ifail = {0,5:D}", ifail);
                    return;
                }

                //Generate the variates
                G05.g05th(3, 20, n, px, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05th failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 20; j++)
                {
                    // The 10-wide field right-aligns each integer, so 59 prints as eight spaces
                    // then "59".
                    Console.WriteLine(" {0,10:d}", R[j - 1]);
                }
                Console.WriteLine("");
                return;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine("Exception Raised");
                return;
            }
        }
    }
}
