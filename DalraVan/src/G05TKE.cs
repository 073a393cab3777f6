/*
 * Seeds a generator state once, then calls G05.g05tk ten times with the same five means and the
 * same g05state. After each call it prints the call number and the first five entries of R. A
 * failed call prints its ifail and leaves the loop with break rather than returning, so rows
 * already printed stay on screen.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TKE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Int32 genid, j, k, subid;
                // There are five means; mmax = 5 below is their count and the number of R entries
                // printed per row.
                Double[] mean = new Double[] { 0.5, 5.0, 10.0, 500, 1000 };
                Int32 mmax = 5;
                Int32[] state = new Int32[1];
                // R has 10 slots, but each row prints only R[0] to R[4].
                Int32[] R = new Int32[10];

                //Initialize variables
                Console.WriteLine("g05tk Example Program Results");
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
                // Each pass reuses R, so its contents are overwritten by the next call before
                // being printed again.
                for (j = 1; j <= 10; j++)
                {

                    //Generate the variates
                    G05.g05tk(mmax, mean, g05state, R, out ifail);
                    if (ifail != 0)
                    {
                        Console.WriteLine("** g05tk failed with ifail = {0,5:D}", ifail);
                        // break jumps to the return after the loop, which ends the method the same
                        // way as a successful run.
                        break;
                    }
                    // The row label j takes a 3-wide field, and then each of the five values takes
                    // 10.
                    Console.Write(" {0,3:d}", j);
                    for (k = 1; k <= 5; k++)
                    {
                        Console.Write(" {0,10:d}", R[k - 1]);
                    }
                    Console.WriteLine("");
                }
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
