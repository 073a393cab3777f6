/*
 * Reads n, d, ds and ls, then n doubles, from a data file. It states the differencing orders,
 * calls G13.g13aa on the series y, and prints nzd, the count g13aa reports, followed by all n
 * entries of w, five to a line. When n is 0, only the title is printed. An exception prints its
 * message.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
   public class G13AAE
   {
      private static string datafile = "ExampleData/g13aae.d";

      /// <summary>
      /// A single command-line argument replaces the default data path; any other number of
      /// arguments leaves it.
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
             System.Console.WriteLine("g13aa Example Program Results");


             data.Reset();
            data.Reset();

            //Read input values;
            int n = Int32.Parse(data.Next());
             int d = Int32.Parse(data.Next());
             int ds = Int32.Parse(data.Next());
             int ls = Int32.Parse(data.Next());
             int nzd,
                 requirementsMets;
            // y receives the input series and w is passed to g13aa; both have n entries.
            double[] y=new double[n];
            double[] w=new double[n];
              if (n>0)
            {

                data.Reset();
                for (int i = 1; i <= n; ++i)
                {
              y[i-1] = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }


                Console.WriteLine("");
                Console.WriteLine("  {0}{1,1}{2}", "Non-seasonal differencing of order ", d,
                               " and seasonal differencing");
                // A width-1 field prints a single-digit order as is; wider values simply widen the
                // field.
                Console.WriteLine("  {0}{1,1}{2}{3,1}{4}", "of order ", ds, " with seasonality ", ls,
                               " are applied");
                TalteRia.G13.g13aa(y,n,d,ds,ls,w,out nzd,out requirementsMets);


                Console.WriteLine("");
                // The two-character fields right-align n and nzd, so 8 prints as " 8".
                Console.WriteLine("  {0}{1,2}{2}{3,2}{4}", "The output array holds ",
                               n, " values, of which the first ", nzd, " are differenced values");

                Console.WriteLine("");
                for (int i=1;i<=n;++i) 
                {
                    // i % 5 == 0 adds a newline after every fifth value. For n = 12 the rows hold
                    // 5, 5 and 2 values, and the WriteLine after the loop ends the short last row.
                    Console.Write(" {0, 9:f1}{1}",w[i-1],i%5==0?"\n":"");

                }
                System.Console.WriteLine("");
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
