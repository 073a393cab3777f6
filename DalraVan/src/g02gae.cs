/*
 * Fits a gamma regression model with g02ga, using data read from a file. The header record gives
 * the method, mean, offset and weight flags, the sizes, the scale and the print setting. Then come
 * the observation rows and one isx value per variable. From these, ip is counted and sets the
 * length of the estimate, standard-error and covariance arrays and the width of rs. When the
 * method flag is "E", an extra record supplies xb. Estimates, then fitted values, residuals and
 * the H column for each observation, are printed when ifail is 0 or at least 6.
 */
using System;
using System.Globalization;
using TalteRia;
#pragma warning disable 1591

namespace DalraVan
{
    public class G02GAE
    {
        // This example fits a gamma regression model.
        //
        // The data must be stored in a data file which is read in by the program.
        // You should replace ExampleData/g02gae.d with the name of data
        // file being used and rebuild the example with the command
        //
        //   make g02gae
        //
        // The name of the data file can also be passed in as an argument to Main.

        // File name containing example data
        private static string datafile = "ExampleData/g02gae.d";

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

                Console.WriteLine("g02ga Example Program Results");

            double xb = 0.0;

            // Skip heading in the data file
            reader.Reset();

            // Read in the problem size
            reader.Reset();
            String meth = reader.Next();
            String mean = reader.Next();
            String offset = reader.Next();
            string weight = reader.Next();
            int n = int.Parse(reader.Next());
            int m = int.Parse(reader.Next());
            double scale = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
            int iprint = int.Parse(reader.Next());
            // wt is always allocated, but it is only filled when the weight flag is "W" or "w".
            double[] wt = new double[n];
            double[,] x = new double[n,m];
            double[] y = new double[n];
            int[] isx = new int[m];

            // Read in the data and the dummy variables
            if (n >= 1 && m >= 1)
            {
              // Weighted rows hold m variable values, then y, then the weight; unweighted rows
              // stop after y.
              if (weight == "W" || weight == "w")
              {
                for (int i = 1; i<=n; ++i) {
                  reader.Reset();
                  for (int j=1; j<=m; ++j) {
                      x[i-1,j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  wt[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                }
              }
              else
              {
                for (int i = 1; i<=n; ++i) {
                  reader.Reset();
                  for(int j = 1; j<=m; ++j) {
                    x[i-1,j-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                  }
                  y[i-1] = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
                }
              }

              reader.Reset();
              for (int i = 1; i<=m; ++i) {
                isx[i-1] = int.Parse(reader.Next());
              }

            // ip counts each variable with a positive isx, plus one when the mean flag is "M" or
            // "m"; for example, isx = {1, 0, 2} with mean "M" gives ip = 3.
            int ip = 0;
            for(int i=0; i<m; ++i) {
              if (isx[i] > 0) {
                    ++ip;
                  }
            }

            if (mean == "M" || mean == "m") {
                    ++ip;
            }

              double[] b = new double[ip];
              // For ip = 3, the packed covariance triangle needs (9 + 3) / 2 = 6 entries; rs gets
              // 7 + ip columns per observation.
              double[] covar = new double[(ip*ip+ip)/2];
              double[] seb = new double[ip];
              double[,] rs = new double[n,7+ip];
            // xb keeps its initial 0.0 unless the method flag is "E" or "e", in which case the
            // next record supplies it.
            if (meth == "E" || meth == "e")
            {
              reader.Reset();
              xb = double.Parse(reader.Next(), CultureInfo.InvariantCulture);
            }

              double r;
              int nobs;
              const double eps = 1e-06;
              const double acc =  5e-05;
              int itc = 10;
              int df;
              int ifail;
            // scale is passed by ref, so g02ga can replace the value read from the file.
            TalteRia.G02.g02ga(meth, mean, offset, weight, n, x, m, isx, ip, y, wt, ref scale, xb, out r, out df, b, out nobs, seb, covar, rs, acc, itc, iprint, eps, out ifail);

            // Results are printed for ifail 0 and for any ifail of 6 or more; other values print
            // only the failure code.
            if (ifail == 0 || ifail >= 6) {
              Console.WriteLine(" ");
              Console.Write("  {0}{1,12:e4}{2}{3,2}", "Residual sum of squares = ",  r, " Degrees of freedom = ", df);
              Console.WriteLine(" ");
              Console.Write(" {0}", "      Estimate    Standard error");
              Console.WriteLine(" ");
              for (int i = 1; i<=ip; ++i) {
                Console.WriteLine("  {0,14:f4}{1,14:f4}", b[i-1], seb[i-1]);
              }
              Console.WriteLine(" ");
              Console.Write(" {0}", "     Y        FV     Residual       H");
              Console.WriteLine(" ");
              for (int i = 1; i<=n; ++i) {
                // Columns 1, 4 and 5 of rs (zero-based) are printed under the FV, Residual and H
                // headings.
                Console.WriteLine("  {0,7:f1}{1,10:f2}{2,12:f4}{3,10:f3}", y[i-1],rs[i-1,1],rs[i-1,4],rs[i-1,5]);
              }
            } else {
              Console.WriteLine(" ");
              Console.WriteLine("** g02ga failed with ifail = {0,5}", ifail);
            }
          }
        } catch (Exception e) {
          Console.WriteLine(e.Message);
          Console.Write("Exception Raised");
        }
      }
    }
}
