/*
 * Seeds a generator state, calls G05.g05tl for 5 integers with xmin = -5 and xmax = 5, and prints
 * them one per line in 5-wide fields. A non-zero ifail from the state constructor or from g05tl
 * prints a message and returns before any output. An exception prints its message instead.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TLE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {
                Int32 genid, j, subid;
                Int32[] state = new Int32[1];
                // R has 5 slots, matching the count passed to g05tl and the print loop's bound.
                Int32[] R = new Int32[5];


                //Initialize variables
                Console.WriteLine("g05tl Example Program Results");
                Console.WriteLine("");
                Console.WriteLine("");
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
                Int32 xmin = -5;
                Int32 xmax = 5;
                G05.g05tl(5, xmin, xmax, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05tl failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 5; j++)
                {
                    // A negative value such as -3 prints as "   -3" in the 5-wide field.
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
