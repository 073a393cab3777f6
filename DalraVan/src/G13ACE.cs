/*
 * Reads a series length nz, a count np and nz doubles, calls G13.g13ac, and prints a table of
 * three np-entry arrays (sigma2, vratio, sspare) for the first ispare lags. What is printed
 * depends on ifail. A negative value gives only a failure line, and 0 gives the full table. A
 * value of 3 prints a warning with ispare and then the table, and any other positive value prints
 * only the failure line. Nothing after the title and a blank line appears unless both nz and np
 * are positive.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
   public class G13ACE
   {
      private static string datafile = "ExampleData/g13ace.d";

      /// <summary>
      /// A single command-line argument replaces the default data path.
      /// </summary>
      private static void Main(string[] args)
      {
        
        if (args.Length == 1)
        {
            datafile = args[0];
        }
         StartExample();
      }

      public static void StartExample()
      {
         try
         {
             DataReader data = new DataReader(datafile);
             System.Console.WriteLine("g13ac Example Program Results");
            data.Reset();
            data.Reset();

            //Read input values;
            int nz  = Int32.Parse(data.Next());
            int np  = Int32.Parse(data.Next());
            
            int ispare,
                     ifail;
            // sspare, sigma2 and vratio each have np slots, and the table loop reads them from
            // index 0 to ispare - 1.
            double[] sspare=new double[np];
            double[] sigma2=new double[np];
            double[] z=new double[nz];
            double[] vratio=new double[np]; 
              Console.WriteLine("");
            if (np>0 && nz>0)
            {
                data.Reset();
                for (int i = 1; i <= nz; i++)
                {
                    z[i - 1] = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }

            
                TalteRia.G13.
                   g13ac(z, nz, np, sigma2, vratio, sspare, out ispare, out ifail);
              

                // Negative and positive ifail values are reported with differently worded
                // messages.
                if (ifail < 0)
                {
                    System.Console.WriteLine("");
                    System.Console.WriteLine("** g13ac failed with ifail = {0,5}",ifail);
                }
                else
                {
                    if (ifail != 0)
                    {
                        Console.WriteLine("  {0}{1,5}", "g13ac fails. ifail = ", ifail);

                        Console.WriteLine("");
                    }

                    // ifail 3 is handled as a partial result: the count line is printed, and the
                    // check below still prints the table.
                    if (ifail == 3)
                    {
                        Console.WriteLine("  {0}{1,2}{2}", "   Only", ispare, "valid sets were generated");
                        Console.WriteLine("");
                    }

                    // Only these two values reach the table; for both, it has ispare rows.
                    if (ifail == 0 || ifail == 3)
                    {
                        System.Console.WriteLine(" {0}", "Lag  Partial    Predictor error  Autoregressive");
                        System.Console.WriteLine(" {0}", "     autocorrn  variance ratio   parameter");

                        System.Console.WriteLine("");
                        for (int i = 1; i <= ispare; ++i)
                        {
                            // The lag is followed by three columns of widths 10, 15 and 15 with
                            // three decimals; the explicit "\r\n" ends every row with CR LF on any
                            // platform.
                            System.Console.Write(" {0}{1,10:f3}{2,15:f3}{3,15:f3}\r\n",
                                              i, sigma2[i - 1], vratio[i - 1], sspare[i - 1]);
                        }
                        System.Console.WriteLine("");
                    }
                }
            }



                 

         }
         catch (System.Exception e)
         {
            Console.WriteLine(e.Message);
            Console.WriteLine("Exception Raised");
         }
      }

   }
}
