/*
 * Runs the same integral estimate with a different setup. A G05.G05State is built from a fixed
 * seed, g05yn receives that state with the dimension n and rseq, and g05ym fills r with maxn
 * points. The code averages the product of |4x - 2| over each point's coordinates, then prints the
 * mean and the first 10 points. The class constants fix the dimension at 8, the point count at
 * 200, the rseq size at 263 and g05ym's second argument at 1. A non-zero ifail from any of the
 * three library calls stops the run.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05YNE
    {
        /// <summary>
        /// mn is the point count; it becomes maxn and r's column count.
        /// </summary>
        private const int mn = 200;
        /// <summary>
        /// midim becomes n, which sets r's row count, the dimension passed to g05yn and the inner
        /// loops' bound.
        /// </summary>
        private const int midim = 8;
        /// <summary>
        /// ordrc is passed as g05ym's second argument, where G05YME passes the literal 1.
        /// </summary>
        private const int ordrc = 1;
        private const int ldquas = 8;
        private const int tdquas = 200;
        /// <summary>
        /// liref sizes rseq, which goes to g05yn and then to g05ym.
        /// </summary>
        private const int liref = 263;
        private const int mseed = 1;

        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {

            try
            {
                Double average;
                Int32 ifail, i, j, m;
                Int32 mskip;
                Int32 nin;
                Int32 igen;
                Int32 n;
                Double[,] r;
                Int32[] rseq = new Int32[liref];
                Int32[] state = new Int32[1];
                //Initialize variables
                Console.WriteLine("g05yn Example Program Results");
                state[0] = 1762543;

                //Initialize genertor
                igen = 1;
                // m is used as the subid for the G05State constructor here and again as an
                // argument to g05yn, where it is set to 1 once more.
                m = 1;
                G05.G05State g05state = new G05.G05State(igen, m, state, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", ifail);
                    return;
                }
                n = midim;
                int maxn = mn;
                r = new Double[n, maxn];
                nin = 1000;
                // Assigning m again means the g05yn call does not depend on its earlier use as
                // subid.
                m = 1;
                mskip = 0;
                // g05yn takes g05state, so the state has to be built and checked before this call;
                // rseq is then passed on to g05ym.
                G05.g05yn(igen, m, n, rseq, nin, mskip, g05state, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05yn failed with ifail = {0,5}", ifail);
                    return;
                }

                //Quasi-random variates
                G05.g05ym(maxn, ordrc, r, rseq, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05ym failed with ifail = {0,5}", ifail);
                    return;
                }


                //Display results
                average = 0.0;
                j = 0;
                while (j < maxn)
                {
                    Double b = 1.0;
                    i = 0;
                    while (i < n)
                    {
                        // If every coordinate of a point is 0.25 or 0.75, each factor is 1 and the
                        // point contributes exactly 1 to the sum.
                        b = b * Math.Abs((r[i, j]) * 4.0 - 2.0);
                        i++;
                    }
                    average = average + b;
                    j++;
                }
                // average is a double, so dividing by the int maxn is a floating-point division: a
                // sum of 203.4 gives 1.017.
                average = average / maxn;
                Console.WriteLine("  ");
                Console.WriteLine("  {0}{1,8:f4}", "Value of integral = ", average);
                Console.WriteLine("  ");
                Console.WriteLine("  {0}", "First 10 variates");
                Console.WriteLine("");
                j = 1;

                while (j <= 10)
                {

                    Console.Write(" {0,3}  ", j);
                    i = 1;

                    while (i <= n)
                    {
                        // A coordinate such as 0.1234 already fills 6 characters under f4, so
                        // columns are separated only by the leading space.
                        Console.Write(" {0,6:f4}", r[i - 1, j - 1]);
                        ++i;
                    }
                    ++j;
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
