using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DDE Example Program Using the NAg DLL
    /// This adds the independent variables one at a time to a regression model
    /// and calculates the linear regression estimates.
    /// </summary>
    public class G02DDE
    {
        /// <summary>
        /// Driver method of the example that calls the solution.
        /// </summary>
        /// <param name="args">The arguments passed to the DLL</param>
        static void Main(string[] args)
        {
            // A single argument replaces the default data file path.
            if (args.Length == 1)
            {
                datafile = args[0];
            }

            StartExample();
        }

        private static string datafile = @"ExampleData/g02dde.d";

        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, tol;
                int df, ifail, i, j, m, n, nd, nx, rank;
                bool svd = false;

                string method = "";
                
                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02dd Example Program Results");
                dataReader1.Reset();

                // Read in number of observations, 
                // number of independent variables
                dataReader1.Reset();
                m = int.Parse(dataReader1.Next());
                n = int.Parse(dataReader1.Next());

                // Dimension arrays
                // The array should be defined,this is to accommodate a larger matrix
                nx = n + 1;

                double[] res = new double[nx * (nx + 2)];
                double[] cov = new double[nx * (nx + 1) / 2];
                double[,] data = new double[m,n];
                double[] b = new double[nx];
                double[] se = new double[nx];
                // Column 0 of dec holds the dependent variable read from the file, and the
                // remaining columns are left for g02de as variables are added.
                double[,] dec = new double[m, nx + 2];
                double[] wt = new double[m];

                // Read in the weight parameter
                method = dataReader1.Next();

                if ((m >= 1) && (n >= 1))
                {
                    // Read in the value of the independent variables IX and the dependent variable Y
                    if ((method == "W") || (method == "w"))
                    {
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                data[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            // Here the dependent variable goes straight into column 0 of dec, not
                            // into y; y is reused below for each independent column.
                            dec[i - 1, 0] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            wt[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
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

                            dec[i - 1, 0] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }

                    tol = 1.0e-6;
                    nd = 0;
                    double[] y = new double[m];
                    // Variables are offered to g02de one at a time in file order, and nd counts
                    // how many were accepted.
                    for (j = 1; j <= n; ++j)
                    {
                        for (i = 0; i < m; ++i)
                        {
                            y[i] = data[i, j - 1];
                        }

                        // Adds a new independent variable to the general linear regression model
                        TalteRia.G02.g02de(method, m, nd, dec, res, wt, y, out rss, tol, out ifail);

                        if (ifail == 0)
                        {
                            ++nd;
                        }
                        else if (ifail == 3)
                        {
                            System.Console.WriteLine(" {0}", " * New variable not added *");
                        }
                        else
                        {
                            System.Console.WriteLine("");
                            System.Console.WriteLine("** g02de failed with ifail = {0,5}", ifail);
                            // Any other failure returns at once, with no final fit printed.
                            return;
                        }
                    }

                    // rss is reset before g02dd, which takes it by ref.
                    rss = 0.0;
                    // Calculates deviations and degrees of freedom from a sum of square and cross-products matrix
                    TalteRia.G02.g02dd(m, nd, dec, ref rss, out df, b, se, cov, out svd, out rank, res, tol, out ifail);

                    if (ifail == 0)
                    {
                        System.Console.WriteLine("");
                        if (svd == true)
                        {
                            System.Console.WriteLine(" {0}", "Model not of full rank");
                            System.Console.WriteLine("");
                        }

                        System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                        System.Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", df);
                        System.Console.WriteLine("");
                        System.Console.WriteLine(" {0}", "Variable   Parameter estimate   Standard error");
                        System.Console.WriteLine("");
                        for (i = 1; i <= nd; ++i)
                        {
                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, b[i - 1], se[i - 1]);
                        }
                    }
                    else
                    {
                        System.Console.WriteLine("");
                        System.Console.WriteLine("** g02dd failed with ifail = {0,5}", ifail);
                    }
                }
            }
            catch (Exception e)
            {
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine("Exception Raised");
            }
        }
    }
}
