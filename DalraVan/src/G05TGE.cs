/*
 * Creates a generator state, then calls G05.g05tg with the four probabilities in p and a total of
 * 6000, and prints the 20-by-4 integer matrix R one row per line. mmax, k and njcmax set the array
 * shapes, and mmax and k are also passed to the routine. Changing the shapes through these
 * variables keeps the allocations and the call consistent. Both the constructor and g05tg must
 * report ifail 0 before printing.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05TGE
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {
            try
            {

                Int32 genid, j, l, mtot, subid;
                // mmax and k size R as mmax rows by k columns, and both go to g05tg, so they
                // must stay in step with the array.
                Int32 mmax = 20;
                Int32 k = 4;
                // njcmax only sizes p1; it is not passed to g05tg on its own.
                Int32 njcmax = 6007;
                Double[] p = new double[k];
                Double[] p1 = new Double[njcmax];
                Int32[] state = new Int32[1];
                Int32[,] R = new Int32[mmax, k];

                //Initialize variables
                Console.WriteLine("g05tg Example Program Results");
                Console.WriteLine("");
                // The four values sum to 0.08 + 0.1 + 0.8 + 0.02 = 1.0, and there are k of them,
                // the same k that sets R's column count.
                p[0] = 0.08;
                p[1] = 0.1;
                p[2] = 0.8;
                p[3] = 0.02;
                // mtot is passed to g05tg between mmax and k.
                mtot = 6000;
                state[0] = 1762543;
                genid = 1;
                subid = 1;


                //Initialize the generator
                Int32 ifail;
                G05.G05State g05state = new G05.G05State(genid, subid, state, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("   ** Generator initialisation returned with ifail = {0,5:D}", ifail);
                    return;
                }

                //Generate the variates
                G05.g05tg(2, mmax, mtot, k, p, p1, g05state, R, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("   ** G05.g05tg returned with ifail = {0,5:D}", ifail);
                    return;
                }
                // Each line of output is one vector of k counts.
                for (j = 1; j <= mmax; j++)
                {
                    for (l = 1; l <= k; l++)
                    {
                        // Console.Write keeps a row's k counts on one line, each in an 8-wide
                        // field; the WriteLine after the inner loop ends the row.
                        Console.Write(" {0,8:d}", R[j - 1, l - 1]);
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
