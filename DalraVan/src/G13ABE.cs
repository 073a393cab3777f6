/*
 * Reads a series length n, a lag count l and n doubles. It calls G13.g13ab, which returns the
 * sample mean, the sample variance, a value stat and l coefficients in r. It prints the mean and
 * variance, then the coefficients two lags per row, then stat. The computation and printing run
 * only when both n and l are positive, and an exception prints its message.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
   public class G13ABE
   {
      private static string datafile = "ExampleData/g13abe.d";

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
             
             System.Console.WriteLine("g13ab Example Program Results");

           
            data.Reset();
            data.Reset();



             //Read input values;
           int n = Int32.Parse(data.Next());
           int l = Int32.Parse(data.Next());
           // z holds the n input values; r has one slot per requested lag, l in all.
           double[] z=new double[n];
           double[] r=new double[l];
           double xbar, s2,stat; 

   

             int istat;
             Console.WriteLine("");
            // If n or l is zero, only the blank line above is printed after the title.
            if (l>0 && n>0)
            {
                data.Reset();
                for (int i = 1; i <= n; ++i)
                {
                    // InvariantCulture fixes '.' as the decimal separator regardless of locale.
                    z[i - 1] = Double.Parse(data.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
                Console.WriteLine("  {0}{1,2}{2}", "The first ", l, " coefficients are required");

              TalteRia.G13.
                         g13ab(z, n, l, out xbar, out s2, r, out stat, out istat);
                Console.WriteLine("  {0}{1,12:f4}", "The input array has sample mean ", xbar);
                Console.WriteLine("  {0}{1,12:f4}", "The input array has sample variance ", s2);
                Console.WriteLine(" {0}", "The sample autocorrelation coefficients are");
                Console.WriteLine("");

                Console.WriteLine(" {0}", "     Lag  Coeff           Lag  Coeff");
                Console.WriteLine("     ");

                for (int i = 1; i <= l; ++i)
                {
                    // A line break plus a five-space indent follows every even lag, so rows show
                    // lags 1-2, 3-4 and so on. Each lag number is 3 wide and its coefficient 8
                    // wide with four decimals.
                    Console.Write("{0,3}{1,8:f4}          {2}", i, r[i - 1],
                                   (i % 2 == 0 || i == 10) ? "\n     " : "");
                }
                // For an odd l, this ends the last row, which holds a single lag.
                Console.WriteLine("");
                System.Console.WriteLine("");
                System.Console.WriteLine("  {0}{1,12:f4}", "The value of STAT is ", stat);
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
