using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02FAE
    {
        // This example computes diagnostic statistics following a linear
        // regression model fit.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02fae.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02fae
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02fae.d";

        static void Main(string[] args)
        {
            if (args.Length == 1)
                datafile = args[0];

            StartExample();
        }

        public static void StartExample()
        {
            double sigma;
            int ifail;

            try {
                DataReader reader =  new DataReader (datafile);

                Console.WriteLine("g02fa Example Program Results");

                // Skip heading in data file
                reader.Reset();

            // Read in the problem size
            reader.Reset();
            // ldr is the array length and n the number of observations used; only the first n
            // entries are filled.
            int ldr = int.Parse(reader.Next());
            int ip = int.Parse(reader.Next());
            int n = int.Parse(reader.Next());

            sigma = double.Parse(reader.Next(), CultureInfo.InvariantCulture);

            double[] res = new double[ldr];
            double[] resd = new double[ldr];
            // Each row of xdr holds four statistics for one observation, printed in the order of
            // the heading.
            double[,] xdr = new double[n,4];

            // Diagnostics are computed only when 1 < n <= ldr, so that all n residuals fit in the
            // arrays.
            if (n>1 && n<=ldr)
            {
              for (int i = 1; i<=n; ++i) {
                reader.Reset();
                // Each line gives resd first and then res, in that order.
                resd[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                res[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
              }

               TalteRia.G02.g02fa(ldr,ip,n,resd,res,sigma,xdr,out ifail);

              if(ifail == 0){
                Console.WriteLine(" ");
                Console.WriteLine(" {0}", "        Internally    Internally");
                Console.WriteLine(" {0}", "Obs.   standardized  standardized   Cook's D   Atkinson's T");
                Console.WriteLine(" {0}", "         residuals     residuals");
                Console.WriteLine(" ");
                for (int i = 1; i<=n; ++i) {
                  Console.Write(" {0,2}", i);
                  for (int j = 1; j<=4; ++j) {
                  Console.Write("{0,13:f3}", xdr[i-1,j-1]);
                }
                Console.WriteLine("");}
                } else {
                        Console.WriteLine("");
                        Console.WriteLine("** g02fa failed with ifail = {0,5}", ifail);
             }
            }
          }  catch (Exception e) {
                Console.WriteLine(e.Message);
                Console.Write("Exception Raised");
          }
       }
    }
}
