/*
 * Seeds a generator state, calls G05.g05te with n = 500, tabindex = 1000 and v = 900, and prints
 * the 20 integers in R. p1 is a fixed 200-entry array passed with the call. A non-zero ifail from
 * the state constructor or from g05te prints a message and returns before any output.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TEE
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
                Int32 v;
                // p1 has 200 entries and is passed to g05te; it is not read here afterwards.
                Double[] p1 = new Double[200];
                Int32[] state = new Int32[1];
                Int32[] R = new Int32[20];
                Int32 tabindex, n;

                //Initialize variables
                Console.WriteLine("g05te Example Program Results");
                Console.WriteLine("");
                // These three are passed in the order n, tabindex, v in the call below, not in the
                // order they are assigned here.
                n = 500;
                v = 900;
                tabindex = 1000;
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
                G05.g05te(2, 20, n, tabindex, v, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05te failed with ifail = {0,5:D}", ifail);
                    return;
                }
                // The loop bound of 20 matches R's length and the count passed to g05te.
                for (j = 1; j <= 20; j++)
                {
                    // Each value is right-aligned in a 5-wide field.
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
