/*
 * Seeds a generator state, calls G05.g05tf with xr = 0.9999 and ten output slots, and prints the
 * ten integers in R, one per line. p1 is a one-element array passed with the call. A non-zero
 * ifail from either the state constructor or g05tf prints a message and returns early.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TFE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Double xr = 0;
                Int32 genid, j, subid;
                // p1 holds a single element; it is passed to g05tf and not read here afterwards.
                Double[] p1 = new Double[1];
                Int32[] state = new Int32[1];
                Int32[] R = new Int32[10];

                //Initialize variables
                Console.WriteLine("g05tf Example Program Results");
                Console.WriteLine("");
                // xr is a double just below 1 and goes to g05tf unchanged.
                xr = 0.9999;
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
                G05.g05tf(3, 10, xr, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05tf failed with ifail = {0,5:D}", ifail);
                    return;
                }
                // The loop prints R[0] through R[9], matching the 10 passed to g05tf.
                for (j = 1; j <= 10; j++)
                {
                    Console.WriteLine(" {0,5:d}", R[j - 1]);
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
