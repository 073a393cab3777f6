/*
 * Creates a generator state from a fixed seed, calls G05.g05tc with p = 0.001 and ten output
 * slots, and prints the ten integers from n. Each is right-aligned in five columns. A non-zero
 * ifail from either call prints a message and returns, and an exception prints its message.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TCE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Double p = 0;
                Int32 genid, j, subid;
                // p1 has 40000 entries and is passed to g05tc; nothing here reads it after the
                // call.
                Double[] p1 = new Double[40000];
                Int32[] state = new Int32[1];
                // n's length of 10 matches the count passed to g05tc and the bound of the print
                // loop.
                Int32[] n = new Int32[10];

                //Initialize variables
                Console.WriteLine("g05tc Example Program Results");
                Console.WriteLine("");
                Console.WriteLine("");
                p = 0.001;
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
                G05.g05tc(3, 10, p, p1, g05state, n, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05tc failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 10; j++)
                {
                    // The width-5 ":d" format prints, for example, 7 as "    7".
                    Console.WriteLine(" {0,5:d}", n[j - 1]);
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
