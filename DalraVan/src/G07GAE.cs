/*
 * Reads a count n, a value ic, a count cnres and then n doubles from a data file. These go to
 * G07.g07ga, with cs and rescld set to 0.0, and the program prints the number of potential
 * outliers followed by one row per flagged entry. id holds one-based positions into das, which the
 * print loop uses to show each flagged value; the first cnres rows also show varlam and lnlambda.
 * The data path defaults to a relative path that a single command-line argument can replace. Both
 * the normal path and the catch return 0.
 */
using System;
using System.Globalization;
using TalteRia;


namespace DalraVan
{
   public class G07GAE
    {
        /// <summary>
        /// The path is relative, so it resolves against the working directory at run time.
        /// </summary>
        private static string datafile = "ExampleData/g07gae.d";
        private static void Main(String[] args)
        {
            // Only exactly one argument replaces the path; none or several leave the default.
            if (args.Length == 1)
                datafile = args[0];
            StartExample();
        }
        public static Int32 StartExample()
        {

            try
            {
                DataReader data = new DataReader(datafile);
                Double cs, rescld;
                Int32 cfail = 0, cndir = 0, cnres = 0, i = 0, ic = 0, n = 0;
                Double[] das, varlam, lnlambda;
                Int32[] id;

                System.Console.WriteLine(" {0}", "g07ga Example Program Results");
                System.Console.WriteLine("");
                data.Reset();
                data.Reset();

                //Skip heading in data file;
                n = Int32.Parse(data.Next());
                ic = Int32.Parse(data.Next());
                cnres = Int32.Parse(data.Next());

                // das and id are sized by n, varlam and lnlambda by cnres; with cnres = 0 the last
                // two are empty arrays.
                das = new Double[n];
                id = new Int32[n];
                varlam = new Double[cnres];
                lnlambda = new Double[cnres];
                data.Reset();
                for (i = 0; i < das.Length; i++)
                    das[i] = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                cs = 0.0;
                rescld = 0.0;
                //Identify potential directional outliers
                TalteRia.G07.g07ga(n, ic, das, cs, rescld, id, out cndir, cnres,
                                     varlam, lnlambda, out cfail);
                Console.WriteLine(" {0} {1}", "Number of potential outliers:", cndir);
                // When cnres is positive, the header adds the Diff and ln(lambda^2) columns.
                if (cnres > 0)
                {
                    System.Console.WriteLine(" {0}", "  No.  Index     Value       Diff    ln(lambda^2)");

                }
                else
                {
                    System.Console.WriteLine(" {0}", "  No.  Index     Value");
                }
                for (i = 1; i <= cndir; i++)
                {
                    // varlam and lnlambda hold only cnres entries, so rows past cnres print just
                    // the index and value. For cnres = 2 and cndir = 3, rows 1 and 2 are full and
                    // row 3 is short. Each id is one-based, so id 4 shows das[3].
                    if (i > cnres)
                        System.Console.WriteLine(" {0,4}   {1,4} {2,10:f2}", i, id[i - 1], das[id[i - 1] - 1]);
                    else
                      System.Console.WriteLine(" {0,4}   {1,4} {2,10:f2}  {3,10:f2}  {4,10:f2}", i,id[i - 1], das[id[i - 1] - 1],varlam[i-1],lnlambda[i-1]);
                }

                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                Console.WriteLine("Exception Raised");
                return 0;
            }
        }
    }
}
