using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02FCE
    {
        // This example computes the Durbin-Watson statistic,
        // following a least-squares regression fit.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02fce.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02fce
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02fce.d";

        static void Main(string[] args)
        {
            if (args.Length == 1)
                datafile = args[0];

            StartExample();
        }

        public static void StartExample()
        {
            try {
                DataReader reader =  new DataReader (datafile);

                Console.WriteLine("g02fc Example Program Results");

                // Skip heading in the data file
                reader.Reset();

                // The residual count is fixed at 10, and the same 10 is passed as the length to
                // g02fc.
                double[] res = new double[10];

            // Read in the problem size
            reader.Reset();
            // ip is the number of parameters in the earlier fit; it is passed to g02fc along with
            // the residuals.
            int ip = int.Parse(reader.Next());

            // Read in the residuals
            reader.Reset();
               // All ten residuals are read from one line, so the data file must provide exactly
               // that layout.
               for (int i = 1; i<=10; ++i)
                 res[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);

            double d,p,pu;
            int ifail;
            // Calculate the Durbin-Watson statistic
            TalteRia.G02.g02fc(10, ip, res, out d, out p, out pu, out ifail);

            if(ifail ==0) {
              Console.WriteLine(" ");
              Console.Write("  {0}{1,10:f4}", " Durbin-Watson statistic ", d);
              Console.WriteLine(" ");
              // p and pu are printed as the lower and upper bound.
              Console.WriteLine("  {0}{1,10:f4}{2,10:f4}", " Lower and upper bound ", p,pu);
              } else {
                   Console.WriteLine(" ");
                   Console.WriteLine("** g02fc failed with ifail = {0,5}", ifail);
            }
          }  catch (Exception e) {
            Console.WriteLine(e.Message);
            Console.Write("Exception Raised");
          }
       }
    }
}
