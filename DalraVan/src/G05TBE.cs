/*
 * Builds a generator state from a fixed seed, calls G05.g05tb for 20 values with p = 0.5, and
 * prints them. The result array is bool, so each entry is printed as 1 or 0 in a decimal format.
 * Both the state constructor and g05tb must return ifail 0 before anything is printed.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TBE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        /// <summary>
        /// Each failure path returns early, and the catch prints the exception message followed by
        /// a fixed line.
        /// </summary>
        public static void StartExample()
        {
            try
            {
                Double p = 0;
                Int32 genid, j, subid;
                Int32[] state = new Int32[1];
                // p1 holds 20 bools, the same count passed to g05tb and walked by the print loop.
                bool[] p1 = new bool[20];


                //Initialize variables
                Console.WriteLine("g05tb Example Program Results");
                Console.WriteLine("");
                p = 0.5;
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
                G05.g05tb(20, p, g05state, p1, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05tb failed with ifail = {0,5:D}", ifail);
                    return;
                }
                for (j = 1; j <= 20; j++)
                {
                    // The bool becomes the int 1 or 0, and the custom format "0.0000" in an 8-wide
                    // field prints true as "  1.0000" and false as "  0.0000".
                    Console.WriteLine(" {0,8:0.0000}", p1[j - 1] ? 1 : 0);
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
