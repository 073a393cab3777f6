/*
 * Fits a regression on all independent variables with g02da, then reads term numbers from the file
 * and drops each one with g02df, refitting with g02dd and printing the remaining estimates after
 * every drop. dec, rss and the parameter count p are the shared state: g02da fills dec, g02df
 * receives dec and rss for each drop, and g02dd reads them with the reduced p. The sequence ends
 * at a term number of zero, when no terms remain, or on the first library failure. A single
 * variable, icase, carries the status of every library call.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DFE Example Program Using the NAg DLL
    /// This example reads in a dataset, calculates the linear regression estimates and drops term one at a time.
    /// </summary>
    public class G02DFE
    {
        /// <summary>
        /// Driver method of the example that calls the solution.
        /// </summary>
        /// <param name="args">The arguments passed to the DLL</param>
        static void Main(string[] args)
        {
            // Exactly one argument replaces the default data path.
            if (args.Length == 1)
            {
                datafile = args[0];
            }

            StartExample();
        }

        /// <summary>
        /// Default data path, used unless Main replaces it before calling StartExample.
        /// </summary>
        private static string datafile = @"ExampleData/g02dfe.d";
     
        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, tol;
                int df, i, j, m, n, nx, icase, p, rank;
                bool svd = false;
                string weight = "";
                string method = "";

                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02df Example Program Results");
                dataReader1.Reset();

                // Read in number of observations, 
                // number of independent variables
                // weight parameter and method parameter
                dataReader1.Reset();
                m = int.Parse(dataReader1.Next());
                n = int.Parse(dataReader1.Next());

                // Dimension arrays
                // The array should be defined,this is to accommodate a larger matrix
                nx = n + 1;

                // wk and b1 receive the parameter estimates and standard errors, printed in that
                // order; r receives the packed triangle, dec the matrix later shared by g02df and
                // g02dd, and work the weights. wk and b1 have five slots and work has twelve.
                double[] wk = new double[5];
                double[] r = new double[nx * (nx + 1) / 2];
                double[] r2 = new double[m];
                double[] res = new double[nx * (nx + 2)];
                double[,] dec = new double[m, nx + 1];
                double[] work1 = new double[12];
                double[] b1 = new double[5];
                double[] work2 = new double[5 * (nx - 1) + nx * nx];
                double[] work = new double[12];
                double[,] data = new double[m, n];
                double[] y = new double[m];
                int[] isx1 = new int[n];
                weight = dataReader1.Next();
                method = dataReader1.Next();
                // Read in the value of the independent variables IX and the dependent variable Y
                if ((m >= 2) && (n >= 1))
                {
                    if ((weight == "W") || (weight == "w"))
                    {
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                data[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            // Weighted records end with a weight, stored in work and passed to
                            // g02da after y.
                            work[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                data[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }

                    for (j = 1; j <= n; ++j)
                    {
                        // Every selector is set to 1, so the full model contains all n independent
                        // variables.
                        isx1[j - 1] = 1;
                    }

                    // p is n, plus one when the method flag is "M": for example, n = 4 with "M"
                    // gives p = 5.
                    p = n;
                    if ((method == "M") || (method == "m"))
                    {
                        ++p;
                    }

                    tol = 1.0e-5;

                    // Fits a general linear regression model for variables with weight
                    TalteRia.G02.g02da(method, weight, m, data, n, isx1, p, y, work, out rss, out df, wk, b1, r, work1, r2, dec, out svd, out rank,
                        res, tol, work2, out icase);
                    // Only a zero status from g02da leads to the drop loop; otherwise its status
                    // is printed.
                    if (icase == 0)
                    {
                        System.Console.WriteLine(" ");
                        System.Console.WriteLine(" {0}", "Results from full model");
                        if (svd == true)
                        {
                            System.Console.Write(" {0}", "Model not of full rank");
                            System.Console.WriteLine(" ");
                        }

                        System.Console.WriteLine("  {0}{1,13:e4}", "Residual sum of squares = ", rss);
                        System.Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", df);
                        System.Console.WriteLine(" ");
                        while (true)
                        {
                            dataReader1.Reset();
                            // Each term number is read afresh; zero ends the example immediately
                            // with return, so the failure message after the loop is not printed.
                            j = int.Parse(dataReader1.Next());
                            if (j == 0)
                            {
                                return;
                            }

                            // g02df gets the current p and dec and updates rss through its
                            // reference; a nonzero status prints its code and returns.
                            TalteRia.G02.g02df(p, dec, j, ref rss, out icase);

                            if (icase != 0)
                            {
                                System.Console.WriteLine(" ");
                                System.Console.WriteLine("** g02df failed with ifail = {0,5}", icase);
                                return;
                            }

                            // Each successful drop removes one parameter; for example, p = 5 falls
                            // to 3 after two drops, and then 3 rows are printed. Once p reaches
                            // zero, the example stops before refitting.
                            --p;
                            if (p == 0)
                            {
                                System.Console.Write(" {0}", "No terms left in model");
                                return;
                            }

                            System.Console.WriteLine("  {0}{1,4}{2}", "Variable", j, " dropped");

                            // Calculates deviations and degrees of freedom from the sum of squares and cross-products matrix
                            TalteRia.G02.g02dd(m, p, dec, ref rss, out df, wk, b1, r, out svd, out rank, res, tol, out icase);
                            // A failed refit breaks out of the loop, which is the only path to the
                            // g02dd failure message below.
                            if (icase != 0)
                            {
                                break;
                            }
                            System.Console.WriteLine("  {0}{1,13:e4}", "Residual sum of squares = ", rss);
                            System.Console.Write("  {0}{1,4}", "Degrees of freedom = ", df);
                            System.Console.WriteLine(" ");
                            System.Console.Write(" {0} {1}", "Parameter estimate   ", "Standard error");
                            System.Console.WriteLine(" ");

                            for (i = 1; i <= p; ++i)
                            {
                                // Rows carry no term number, only the estimate from wk and its
                                // standard error from b1.
                                System.Console.WriteLine("  {0,15:e4}{1,20:e4}", wk[i - 1], b1[i - 1]);
                            }
                        }

                        System.Console.WriteLine(" ");
                        System.Console.WriteLine("** g02dd failed with ifail = {0,5}", icase);
                    }
                    else
                    {
                        System.Console.WriteLine(" ");
                        System.Console.WriteLine("** g02da failed with ifail = {0,5}", icase);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a malformed number in the data file, ends the example
                // with its message followed by a fixed marker.
                System.Console.WriteLine(e.Message);
                System.Console.Write("Exception Raised");
            }
        }
    }
}
