/*
 * Seeds a generator state, calls G05.g05tj with xm = 20.0 for ten results, and prints R one value
 * per line in 10-wide fields. p1 is a 120-entry array passed with the call. A non-zero ifail from
 * the constructor or from g05tj prints a message and returns early.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TJE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Double xm = 0;
                Int32 genid, j, subid;
                // p1 has 120 entries; it goes to g05tj and is not read here afterwards.
                Double[] p1 = new Double[120];
                Int32[] state = new Int32[1];
                // R's 10 slots match the count passed to g05tj and the print loop's bound.
                Int32[] R = new Int32[10];

                //Initialize variables
                Console.WriteLine("g05tj Example Program Results");
                Console.WriteLine("");
                xm = 20.0;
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
                G05.g05tj(2, 10, xm, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05tj failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 10; j++)
                {
                    // The 10-wide field right-aligns each value.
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
