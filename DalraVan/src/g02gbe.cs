/*
 * Fits a regression model to proportions with g02gb, using data read from a file. Each observation
 * row gives m variable values, a proportion, a number of trials and, when the weight flag is "W"
 * or "w", a weight. The isx record decides how many parameters, ip, are estimated; adding one for
 * the mean flag "M" gives the sizes of b, seb, covar and rs. After the fit, the deviance, degrees
 * of freedom and estimates are printed. The trials, proportion, fitted value, residual and H
 * column for each observation follow, when ifail is 0 or at least 7.
 */
using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02GBE
    {
        // This example fits a logistic regression model.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02gbe.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02gbe
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02gbe.d";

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

                Console.WriteLine("g02gb Example Program Results");

            // Skip heading in the data file
            reader.Reset();

            string rlink, mean, offset, weight;
            // Read in the problem size
            reader.Reset();
            // The header record gives the link, mean, offset and weight flags, then n, m and
            // iprint, in that order.
            rlink = reader.Next();
            mean = reader.Next();
            offset = reader.Next();
            weight = reader.Next();
            int n = int.Parse(reader.Next());
            int m = int.Parse(reader.Next());
            int iprint = int.Parse(reader.Next());
            double[] n_trials = new double[n];
            double[] wt = new double[n];
            double[,] x = new double[n,m];
            double[] prop = new double[n];
            int[] isx = new int[m];

            // Read in the data and the dummy variables
            if (n >= 2 && m >= 1)
            {
              // In the weighted layout the weight is read after the trial count; unweighted rows
              // end at the trial count, and wt stays zeros.
              if (weight == "W" || weight == "w") {
                for (int i = 1; i<=n; ++i) {
                  reader.Reset();
                  for (int j = 1; j<=m; ++j) {
                      x[i-1,j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  }
                  prop[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  n_trials[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  wt[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                }
              } else {
                for (int i = 1; i<=n; ++i) {
                  reader.Reset();
                  for (int j = 1; j<=m; ++j) {
                    x[i-1,j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  }
                  prop[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  n_trials[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                }
              }

              reader.Reset();
              for (int i = 1; i<=m; ++i) {
                    isx[i-1] = int.Parse(reader.Next());
              }

              // Only variables with a positive isx value add a parameter; for example, m = 3 with
              // isx = {1, 0, 1} and mean "M" gives ip = 3.
              int ip = 0;
              for (int i = 1; i<=m; ++i) {
                if (isx[i-1] > 0) {
                  ++ip;
                }
            }

            if (mean == "M" || mean == "m") {
                  ++ip;
            }

              double [] b = new double[ip];
              double [] seb = new double[ip];
              // covar is a packed triangle of (ip * ip + ip) / 2 entries, and rs has 7 + ip
              // columns for each observation.
              double [] covar = new double[(ip*ip+ip)/2];
              double [,] rs = new double[n,7+ip];

              double dev;
              int df,ncv,ifail;
              const double eps = 1e-06;
              const double acc = 5e-05;
              const int itc = 10;
            // prop and n_trials are passed separately, so each row's response is the proportion
            // together with its own trial count.
            TalteRia.G02.g02gb(rlink,mean,offset,weight,n,x,m,isx,ip,prop,n_trials,wt,out dev,
                      out df,b,out ncv,seb,covar,rs,acc,itc,iprint,eps,out ifail);

            // Results are printed for ifail 0 and for any ifail of 7 or more; other codes print
            // only the failure message.
            if (ifail == 0 || ifail >= 7) {
              Console.WriteLine(" ");
              Console.WriteLine("  {0}{1,12:e4}", "Deviance = ", dev);
              Console.WriteLine("  {0}{1,2}", "Degrees of freedom = ", df);
              Console.WriteLine(" ");
              Console.Write(" {0}", "       Estimate     Standard error");
              Console.WriteLine(" ");
              for (int i = 1; i<=ip; ++i) {
                Console.WriteLine("  {0,14:f4}{1,14:f4}", b[i-1], seb[i-1]);
              }
              Console.WriteLine(" ");
              Console.Write(" {0}", "       N          Y        FV      Residual      H");
              Console.WriteLine(" ");
              for (int i = 1; i<=n; ++i) {
                // Columns 1, 4 and 5 of rs (zero-based) are printed under the FV, Residual and H
                // headings, after each row's trial count and proportion.
                Console.WriteLine("  {0,10:f1}{1,10:f1}{2,10:f2}{3,12:f4}{4,10:f3}", n_trials[i-1],prop[i-1],rs[i-1,1],rs[i-1,4],rs[i-1,5]);
              }
            } else {
              Console.WriteLine(" ");
              Console.WriteLine("** g02gb failed with ifail = {0,5}", ifail);
            }
          }
        } catch (Exception e) {
          Console.WriteLine(e.Message);
          Console.Write("Exception Raised");
        }
      }
    }
}
