using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
   /// <summary>
   /// Reads records of four numbers from a data file in a loop: a sample size n, a largest absolute
   /// residual e and two variances. Each record goes to G07.g07gb, and the program prints the
   /// inputs, the three cutoff values returned through out parameters and whether the call flagged
   /// e as a potential outlier. The loop ends when reading or parsing a record throws, or when
   /// g07gb reports a non-zero ifail; in the second case that record is not printed. Both the
   /// normal path and the outer catch return 0.
   /// </summary>
   public class G07GBE
   {
      /// <summary>
      /// The default relative path is replaced when exactly one command-line argument is given.
      /// </summary>
      private static string datafile = "ExampleData/g07gbe.d";

      private static void Main(string[] args)
      {
        
        if (args.Length == 1)
        {
            datafile = args[0];
        }
         StartExample();
      }

        public static int StartExample()
        {
            try
            {
                DataReader data = new DataReader(datafile);
                Int32 ifail = 0;
                Int32 n = 0;
                bool outlier = false;
                double e, varall, varex;
                System.Console.WriteLine(" {0}", "g07gb Example Program Results");
                System.Console.WriteLine("");
                data.Reset();
                // No counter limits this loop; it stops only through one of the two breaks below.
                while (true)
                {
                    try
                    {
                        data.Reset();
                        n = Int32.Parse(data.Next());
                        e = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                        varall = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                        varex = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                       
                     }
                    catch
                    {
                        // Any exception from the four reads, of whatever type, ends the loop
                        // quietly, so a record with a missing field or text that does not parse is
                        // treated as the end of the data.
                        break;
                    }

                    ifail = 0;

                    Double cx, cux, clx;
                    // g07gb's return value is the outlier flag, while cx, clx and cux come back
                    // through out parameters in that order and are printed as the estimate, lower
                    // limit and upper limit.
                    outlier =
                        TalteRia.G07.
                            g07gb(n, e, varall,
                                  varex, out cx, out clx, out cux,out ifail);
                    // A non-zero ifail leaves the loop without printing this record or reading any
                    // more.
                    if (ifail != 0)
                    {
                        break;
                    }

                    // The labels are padded to one width so the values line up in a 10-wide field,
                    // with three decimals for the doubles.
                    System.Console.WriteLine("  {0}  {1,10}", "Sample size                              :", n);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Largest absolute residual (E)            :", e);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Variance for whole sample                :", varall);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Variance excluding E                     :", varex);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Estimate for cutoff (X)                  :", cx);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Lower limit for cutoff (LX)              :", clx);
                    System.Console.WriteLine("  {0}  {1,10:f3}", "Upper limit for cutoff (UX)              :", cux);

                    if (outlier)
                    {
                        System.Console.WriteLine(" {0}", "E is a potential outlier");
                    }
                    else
                    {
                        System.Console.WriteLine(" {0}", "E does not appear to be an outlier");
                    }
                    // A blank line separates the output of one record from the next.
                    System.Console.WriteLine("");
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
