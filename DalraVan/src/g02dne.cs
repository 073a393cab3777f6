/*
 * Fits a general linear model and then estimates user-supplied linear functions of its parameters.
 * StartExample reads the problem size, the observations and the column selection from a data file,
 * and fits the model with g02da. For each function in the file it then calls g02dn, which reads
 * irank, b, cov and p from that fit. Because of this, g02dn runs only after g02da returns 0. Each
 * function's statistic, standard error and t value are printed, or a note that it is not
 * estimable.
 */
using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02DNE
    {
        // This example computes estimates and their standard errors,
        // for a set of estimable functions that have been specified by the user.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02dne.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02dne
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02dne.d";

        /// <summary>
        /// A single command-line argument replaces the default data file path; with any other
        /// number of arguments the default is kept.
        /// </summary>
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

                Console.WriteLine("g02dn Example Program Results");
                // Skip heading in data file
                reader.Reset();
            // Read in the problem size
            reader.Reset();
            // The first data record holds n, m, the weight flag and the mean flag, in that order.
            int n = int.Parse (reader.Next());
            int m = int.Parse (reader.Next());
            // One slot more than the number of variables leaves room for an intercept; for
            // example, m = 4 gives 5 entries in b, se and f.
            int nterms = m + 1;
            String weight = reader.Next();
            String mean = reader.Next();

            double[] b = new double[nterms];
            // The covariance matrix is held as a packed triangle, so nterms = 5 needs (25 + 5) / 2
            // = 15 entries.
            double[] cov = new double[(nterms*nterms + nterms)/2];
            double[] f = new double[nterms];
            double[] h = new double[n];
            double[] p = new double[nterms*(nterms+2)];
            double[,] q = new double[n,nterms+1];
            double[] res = new double[n];
            double[] se = new double[nterms];
            double[] wk = new double[nterms*nterms + 5*(nterms-1)];
            double[] wt = new double[n];
            double[,] x = new double[n,m];
            double[] y = new double[n];
            int[] mcol = new int[m];

            // With fewer than two observations or no variables, nothing is fitted and only the
            // heading is printed.
            if (n >= 2 && m >= 1) {
              // Read in the data and the dummy variables
              if (weight == "W" || weight == "w") {
                // With a "W" or "w" flag, each row carries a weight after the response; otherwise
                // wt stays all zeros but is still passed to g02da.
                for(int i=1; i<=n; ++i) {
                  reader.Reset();
                  for(int j=1; j<=m; ++j) {
                    x[i-1, j-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  wt[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                }
              } else {
                for(int i=1; i<=n; ++i) {
                  reader.Reset();
                  for(int j=1; j<=m; ++j) {
                    x[i-1, j-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse (reader.Next(), CultureInfo.InvariantCulture);
                }
              }

              // After the observation rows, one record gives an mcol value for each variable,
              // followed by ip, the number of parameters printed and read per function.
              reader.Reset();
              for(int i=0; i<m; ++i) {
                mcol[i] = int.Parse (reader.Next());
              }
              int ip = int.Parse (reader.Next());

              // Calculate the fit
              double rss, tol;
              int dof, irank, ifail;
              bool svd;
              // The same tolerance is passed to both g02da and g02dn.
              tol = 1e-05;

              TalteRia.G02.g02da
                (mean, weight, n, x, m, mcol, ip, y, wt, out rss, out dof, b, se, cov,
              res, h, q, out svd, out irank, p, tol, wk, out ifail);

              if (ifail == 0) {
                Console.WriteLine(" ");
                Console.Write(" {0}", "Estimates from g02da");
                Console.WriteLine(" ");
                Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", dof);
                Console.WriteLine(" ");
                Console.Write(" {0}", "Variable   Parameter estimate   Standard error");
                Console.WriteLine(" ");

                for (int i = 1; i<=ip; ++i) {
                  Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, b[i - 1], se[i - 1]);
                }

                reader.Reset();
                // Each of the num_func functions is read from its own record of ip coefficients
                // into f, which is overwritten on every pass.
                int num_func = int.Parse (reader.Next());

                for(int i=1; i<=num_func; ++i) {
                  reader.Reset();
                  for (int k = 1; k<=ip; ++k)
                    { f[k - 1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);}

                  // Calculate an estimate for the function
                  bool bdest;
                  double sh, sestat, t;
                  TalteRia.G02.g02dn(ip, irank, b, cov, p, f, out bdest, out sh, out sestat, out t, tol, out ifail);

                  // An ifail of 2 is handled like 0 here, so results are still printed; bdest then
                  // decides whether the statistics or the not-estimable message appear.
                  if(ifail == 0 || ifail == 2) {
                    Console.WriteLine(" ");
                    Console.Write("  {0}{1,4}", "Function ", i);
                    Console.WriteLine(" ");
                    for (int k = 1; k<=ip; ++k) { Console.Write(" {0}", f[k - 1]); }
                    Console.WriteLine(" ");
                    Console.WriteLine(" ");

                    if (bdest)
                    {
                      Console.WriteLine("  {0}{1,10:f4}{2}{3,10:f4}{4}{5,10:f4}", "STAT = ", sh, " SE = ", sestat, " T = ", t);
                    } else {
                      Console.WriteLine(" {0}", "Function not estimable");
                    }
                  } else {
                    Console.WriteLine(" ");
                    Console.WriteLine("** g02dn failed with ifail = {0,5}", ifail);
                  }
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
