/*
 * Builds an 11-entry probability table, seeds a generator state, and calls G05.g05td to produce 20
 * integers in R, which are printed one per line. The table length 11, xmin = -5 and method = 1 go
 * to g05td together with a p1 array whose size is derived from the table length. A non-zero ifail
 * from either call stops the run before any values are printed.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TDE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {
                // The eleven probabilities add up to exactly 1.0 and are symmetric about the
                // middle entry, 0.3.
                Double[] pdf = new Double[] { 0.01, 0.02, 0.04, 0.08, 0.2, 0.3, 0.2, 0.08, 0.04, 0.02, 0.01 };
                Int32 genid, j, subid;
                // 11 * 1.4 = 15.4, which Math.Ceiling rounds up to 16, so p1 gets 10 + 16 = 26
                // entries; the 11 here must track pdf's length.
                Int32 v = (int)Math.Ceiling(11 * 1.4);
                Double[] p1 = new Double[10 + v];
                Int32[] state = new Int32[1];
                Int32[] R = new Int32[20];
                Int32 xmin, method;

                //Initialize variables
                Console.WriteLine("g05td Example Program Results");
                Console.WriteLine("");
                Console.WriteLine("");
                xmin = -5;
                state[0] = 1762543;
                method = 1;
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
                G05.g05td(2, 20, pdf, 11, xmin, method, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05td failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 20; j++)
                {
                    // Each value is right-aligned in a 5-wide field, so -5 prints as "   -5".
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
