using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02DKE
    {

        // This example computes estimates of the parameters in a general
        // linear model, using regression after imposing constraints on the
        // parameters.These constraints are estimated to reflect a particular
        // treatment structure.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02dke.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02dke
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02dke.d";

        static void Main(string[] args)
        {
            if (args.Length == 1)
                datafile = args[0];

            StartExample();
        }

        public static void StartExample()
        {
            double rss;
            double tol;
            bool svd = false;
            int idf, ifail, irank;

            try {
                DataReader reader =  new DataReader (datafile);
                Console.WriteLine("g02dk Example Program Results");

                // Skip heading in data file
                reader.Reset();

            // Read in the problem size
            reader.Reset();
            int n = int.Parse (reader.Next());
            int m = int.Parse (reader.Next());
            // ncol counts the m data columns plus one, so the arrays below can also hold an
            // intercept term when mean is "M".
            int ncol = m + 1;
            String weight = reader.Next();
            String mean = reader.Next();
            Console.WriteLine(" ");

            // Allocate arrays sizes now m is known
            double[] b = new double[ncol];
            double[,] c = new double[ncol,ncol];
            // Packed upper triangle of an ncol by ncol matrix: ncol(ncol+1)/2 entries, for example
            // 6 when ncol is 3.
            double[] cov = new double[(ncol*ncol + ncol)/2];
            double[] h = new double[n];
            // Sized ncol*(ncol+2) so that it holds more than the ip values alone; it is passed on
            // unchanged from g02da to g02dk, so it must not be reused in between.
            double[] p = new double[ncol*(ncol+2)];
            double[,] q = new double[n,ncol+1];
            double[] res = new double[n];
            double[] se = new double[ncol];
            double[] wk = new double[4*ncol*ncol + 5*(ncol-1)];
            double[] wt = new double[n];
            double[,] x = new double[n,m];
            double[] y = new double[n];
            int[] isx = new int[m];

            // With n below 2 or m below 1 nothing is read or fitted and the example prints no
            // results.
            if (n >= 2 && m >= 1) {
              // Read in the data and the dummy variables
              if (weight == "W" || weight == "w") {
                for (int i = 1; i<=n; ++i) {
                  // Each observation starts on a fresh line, so Reset is called before reading row
                  // i.
                  reader.Reset();
                  for (int j = 1; j<=m; ++j) {
                    // InvariantCulture keeps a decimal point in the data file readable under any
                    // system locale.
                    x[i-1, j-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  // A weight column is read only when weight is "W" or "w"; otherwise wt stays all
                  // zeros.
                  wt[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                }
              } else {
                for (int i = 1; i<=n; ++i) {
                  reader.Reset();
                  for (int j = 1; j<=m; ++j) {
                    x[i-1, j-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                }
              }

              reader.Reset();
              for (int j = 1; j<=m; ++j) {
                // isx chooses which of the m columns enter the model; ip must agree with this
                // choice and with the mean option.
                isx[j-1] = int.Parse (reader.Next());
              }
              int ip = int.Parse (reader.Next());
              tol = 1e-05;

              // Calculate the fit without applying the constraints
              TalteRia.G02.g02da(mean, weight, n, x, m, isx, ip, y, wt, out rss, out idf,
                        b, se, cov, res, h, q, out svd, out irank, p, tol, wk, out ifail);

              // b, se, irank and p are used below only when g02da returns ifail 0.
              if (ifail == 0) {
                Console.Write(" {0}", "Estimates from g02da");
                Console.WriteLine(" ");
                Console.WriteLine("  {0}{1,13:e3}", "Residual sum of squares = ", rss);
                Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", idf);
                Console.WriteLine(" ");
                Console.Write(" {0}", "Variable    Parameter estimate   Standard error");
                Console.WriteLine(" ");

                for (int i = 1; i<=ip; ++i) {
                  Console.WriteLine("  {0,6}{1,20:e3}{2,20:e3}", i, b[i-1], se[i-1]);
                }

                // Read in the constraints
                int iconst = ip - irank;
                for (int i = 1; i<=ip; ++i) {
                  reader.Reset();
                  // Column j of c holds constraint j, read one parameter per line.
                  for (int j = 1; j<=iconst; ++j) {
                    c[i-1, j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  }
                }

                // Calculate estimates of the parameters using the constraints
                TalteRia.G02.g02dk(ip, iconst, p, c, b, rss, idf, se, cov, out ifail);

                if (ifail == 0) {
                  Console.WriteLine(" ");
                  Console.Write(" {0}", "Estimates from g02dk using constraints");
                  Console.WriteLine(" ");
                  Console.Write(" {0}", "Variable    Parameter estimate   Standard error");
                  Console.WriteLine(" ");

                  for (int i = 1; i<=ip; ++i) {
                    Console.WriteLine("  {0,6}{1,20:e3}{2,20:e3}", i, b[i-1], se[i-1]);
                  }
                } else {
                  Console.WriteLine(" ");
                  Console.WriteLine("** g02dk failed with ifail = {0,5}", ifail);
                }
              } else {
                Console.WriteLine(" ");
                Console.WriteLine("** g02da failed with ifail = {0,5}", ifail);
              }
            }

           }  catch (Exception e) {
               Console.WriteLine(e.Message);
               Console.Write("Exception Raised");
           }

          }
     }
}
