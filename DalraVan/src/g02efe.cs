using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02EFE
    {
        // This example computes a stepwise selection model using linear
        // regression.  The algorithm first selects all variables, which penalize
        // the model by at most penter and removes any variables that
        // subsequently penalize the model by at least premove and then
        // considers adding any variables that have not currently been selected.
        // This continues until no variables can be added or removed. The penalty
        // is the decrease (increase) in the residual sum of squares that would
        // be attained by an additional variable divided by the residual sum of
        // squares of the chosen model.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02efe.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02efe
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02efe.d";

        static void Main(string[] args)
        {
            if (args.Length == 1)
                datafile = args[0];

            StartExample();
        }

        public static void StartExample()
        {
            try {
                // The delegate prints each stepwise event as g02ef reports it.
                G02.G02EF_MONFUN monitor_fun = new G02.G02EF_MONFUN (g02efh);
                DataReader reader =  new DataReader (datafile);

                Console.WriteLine("g02ef Example Program Results");
                // Skip heading in data file
                reader.Reset();

                // Read the data size
                reader.Reset();
                int n = int.Parse(reader.Next());
                int m = int.Parse(reader.Next());

            // Read in the selection parameters
            double penter = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
            double premov = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
            // lweigh is read but only used as an argument to g02ef.
            double lweigh = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
            int method = int.Parse(reader.Next());

            double[] b = new double[m+1];
            // Packed upper triangle for the m+1 columns of a, holding the m independent variables
            // and the response: (m+2)(m+1)/2 entries. For example, m = 3 gives 10.
            double[] l = new double[(m+2)*(m+1)/2];
            double[] se = new double[m+1];
            double[] wmean = new double[m+1];
            // One element only: with "U" g02bu does not read the weights.
            double[] wt = new double[1];
            double[,] a = new double[n,m+1];
            int[] mcol = new int[m];

            double sigma,rmse,sw;
            int nvar,ifail;

            // Stepwise selection is run only when there are at least two observations and at least
            // two variables.
            if(n>1 && m>1)
            {
              reader.Reset();
              for (int i = 1; i<=n; ++i) {
                for (int j = 1; j<=m+1; ++j) {
                  // a is read row by row with no Reset per row; each row is m variables followed
                  // by the response in the last column.
                  a[i-1,j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                }
              }

              reader.Reset();
              for (int i = 1; i<=m; ++i) {
                mcol[i-1] = int.Parse(reader.Next());
              }

              // "M" makes g02bu correct for the mean and "U" makes it unweighted; it produces the
              // wmean and l that g02ef needs.
              TalteRia.G02.g02bu("M", "U", n, m + 1, a, wt, out sw, wmean, l, out ifail);

              if (ifail == 0) {
                TalteRia.G02.g02ef(m, n, wmean, l, sw, mcol, penter, premov, lweigh, b, se, out sigma, out rmse, out nvar, method, monitor_fun, out ifail);

                if(ifail == 0){
                  Console.WriteLine(" ");
                  Console.WriteLine("  {0}", "Fitted Model Summary");
                  Console.WriteLine(" ");
                  Console.WriteLine("  {0}", "Term              Estimate   Standard Error");
                  Console.WriteLine(" ");
                  // b[0] and se[0] hold the intercept, so variable i is stored at index i.
                  Console.WriteLine("  {0}        {1,12:e3}          {2,12:e3}", "Intercept:", b[0], se[0]);
                  for (int i = 0; i<m; ++i) {
                    // Only variables with mcol value 1 or 2 are printed.
                    if (mcol[i] == 1 || mcol[i] == 2)
                    {
                      Console.WriteLine(" {0} {1,3} {2,12:e3} {3,12:e3}", "Variable:", i+1, b[i+1], se[i+1]);
                    }
                  }
                  Console.WriteLine(" ");
                  Console.WriteLine("  {0}  {1,12:e3}", "RMS:", rmse);
                } else {
                  Console.WriteLine(" ");
                  Console.WriteLine("  {0}{1,5}", " ** g02ef returned with ifail = ", ifail);
                }
              } else {
                Console.WriteLine(" ");
                Console.WriteLine("  {0}{1,5}", " ** g02bu returned with ifail = ", ifail);
              }
            }
          }  catch (Exception e) {
            Console.WriteLine(e.Message);
            Console.WriteLine("Exception Raised");
          }
        }

          /// <summary>
          /// Callback for g02ef. flag names the event; var and val are printed only for the events
          /// that use them, and any unknown flag is ignored.
          /// </summary>
          public static void g02efh(string flag, int var, double val)
        {
            switch(flag) {
              case "A": {
                Console.WriteLine("{0} {1,4} {2}", "Adding variable", var, "to model");
                break;
              }
              case "B": {
                Console.WriteLine("{0}", "Backward Selection");
                break;
              }
              case "C": {
                Console.WriteLine("{0} {1,4} {2}", "Variable", var, "aliased");
                break;
              }
              case "D": {
                Console.WriteLine("{0} {1,4} {2}", "Dropping variable", var, "from model");
                break;
              }
              case "F": {
                Console.WriteLine("{0}", "Forward Selection");
                break;
              }
              case "K": {
                Console.WriteLine("{0}", "Keeping all current variables");
                break;
              }
              case "S": {
                Console.WriteLine("{0}", "Starting Stepwise Selection");
                break;
              }
              case "V": {
                Console.WriteLine("{0} {1,4} {2} {3, 12:e3}", "Variable", var, "Variance ratio =", val);
                break;
              }
              case "X": {
                Console.WriteLine("{0}", "Finished Stepwise Selection");
                break;
              }
              default:
                break;
            }
          }
    }
}
