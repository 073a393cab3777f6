/*
 * Estimates an 8-dimensional integral from 200 points. g05yl sets up rseq from seed 1, and g05ym
 * fills r with 200 points of 8 coordinates using rseq. The code then averages, over the points,
 * the product of |4x - 2| across each point's coordinates, and prints the mean followed by the
 * first 10 points, one per line. rseq is the only thing shared by the two G05 calls, so g05yl
 * comes first; a non-zero ifail from either stops the run.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class G05YME
    {
        private static void Main(String[] args)
        {
            StartExample();
        }

        public static void StartExample()
        {

            try
            {
                Double average;
                Int32 i, j;
                Int32[] rseq;
                Int32 ifail;

                //Initialize variables
                Console.WriteLine("g05ym Example Program Results");

                Int32 m = 8;
                // r is indexed [coordinate, point], with m = 8 rows and 200 columns; 200 is also
                // the count passed to g05ym.
                Double[,] r = new Double[m, 200];
                // liref = 263 sizes rseq, which goes to both G05 calls.
                Int32 liref = 263;
                Int32 nin = 1000;
                Int32 seed = 1;
                rseq = new Int32[liref];
                //Initialize genertor
                G05.g05yl(seed, m, rseq, nin, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05yl failed with ifail = {0,5}", ifail);
                    return;
                }

                //Quasi-random variates

                G05.g05ym(200, 1, r, rseq, out ifail);
                if (ifail != 0)
                {
                    Console.WriteLine("** g05ym failed with ifail = {0,5:D}", ifail);
                    return;
                }

                //Display results


                average = 0.0;
                j = 0;
                // The outer loop walks the 200 points and the inner loop the m coordinates of one
                // point.
                while (j < 200)
                {
                    Double b = 1.0;
                    i = 0;
                    while (i < m)
                    {
                        // For x in [0, 1], each factor |4x - 2| lies in [0, 2] and integrates to
                        // 1, so the product's integral over the 8-cube is 1 and the mean should
                        // land near it. For example, x = 0.25 gives |1 - 2| = 1, while x = 0.5
                        // gives 0, which zeroes the whole product.
                        b = b * Math.Abs((r[i, j]) * 4.0 - 2.0);
                        i++;
                    }
                    average = average + b;
                    j++;
                }
                // Dividing the sum of 200 products by 200.0 gives their mean.
                average = average / 200.0;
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
                    while (i <= m)
                    {
                        // Each printed row is one point and each column one coordinate, so r is
                        // read with the point index second.
                        Console.Write(" {0,8:f4}", r[i - 1, j - 1]);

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
