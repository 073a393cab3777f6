/*
 * Sets up fixed inputs, builds a G05.G05State from a one-element seed array, hands that state to
 * G05.g05ta, and prints the twenty integers in n. A non-zero ifail from the constructor or from
 * g05ta prints a message and returns, so n is printed only when both report zero. An exception
 * prints its message instead.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TAE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        /// <summary>
        /// The whole run sits in one try block, so any exception from setup, the library calls or
        /// printing ends up in the catch below.
        /// </summary>
        public static void StartExample()
        {
            try
            {

                Double p = 0;
                Int32 genid, j, nrand, subid;
                Double[] p1 = new Double[6007];
                Int32[] state = new Int32[1];
                // n has 20 slots, matching the 20 passed to g05ta and the 20 passes of the print
                // loop; these three must change together.
                Int32[] n = new Int32[20];

                //Initialize variables
                Console.WriteLine("g05ta Example Program Results");
                Console.WriteLine("");
                p = 0.8;
                nrand = 6000;
                state[0] = 1762543;
                genid = 1;
                subid = 1;

                //Initialize the generator
                Int32 ifail;
                // This g05state object is the one later passed to g05ta, so a failed construction
                // has to stop the run before that call.
                G05.G05State g05state = new G05.G05State(genid, subid, state, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** Generator initialisation failed with ifail = {0,5:D}", ifail);
                    return;
                }

                //Generate the variates
                G05.g05ta(2, 20, nrand, p, p1, g05state, n, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05ta failed with ifail = {0,5:D}", ifail);
                    return;
                }

                for (j = 1; j <= 20; j++)
                {
                    // j counts from 1 to 20, and j - 1 turns it into a zero-based index.
                    Console.WriteLine(" {0}", n[j - 1]);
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
