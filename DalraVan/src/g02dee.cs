/*
 * Builds a regression model one independent variable at a time. After reading the data, it
 * optionally offers a column of ones, then reads variable numbers from the file and adds each
 * named column with g02de, refitting with g02dd and printing the estimates after every successful
 * addition. dec and res are the shared state that every g02de call receives and every g02dd call
 * reads, and nd counts the columns accepted so far. A variable number of zero or below ends the
 * sequence.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DEE Example Program Using the NAg DLL
    /// This calculates the linear regression estimates for each variable specified, given a sum of square and cross-products matrix,
    /// and new estimates are calculated.
    /// </summary>
    public class G02DEE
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
        private static string datafile = @"ExampleData/g02dee.d";

        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, rss1;
                int df, ifail, ifail1, isx1, i, j, m, n, nd, nx, rank;
                bool svd = false;
                string method = "";
                string sx1 = "";

                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02de Example Program Results");
                dataReader1.Reset();

                // Read in number of observations, 
                // number of independent variables and the method.
                dataReader1.Reset();
                m = int.Parse(dataReader1.Next());
                n = int.Parse(dataReader1.Next());

                // Dimension arrays
                // The array should be defined,this is to accommodate a larger matrix
                nx = n + 1;

                double[] res = new double[nx * (nx + 2)];
                double[] cov = new double[nx * (nx + 1) / 2];
                // dec has m rows and nx + 1 = n + 2 columns; for n = 4 that is 6 columns, while
                // res holds 5 * 7 = 35 values and cov 5 * 6 / 2 = 15.
                double[,] dec = new double[m,nx + 1];
                double[] b = new double[nx];
                double[] se = new double[nx];
                double[,] data = new double[m, n];
                double[] y = new double[m];

                // Read in the weight parameter and the mean parameter
                method = dataReader1.Next();
                // Second flag: "M" or "m" offers a column of ones before any named variable.
                sx1 = dataReader1.Next();

                // Read in the value of the independent variables IX and the dependent variable Y
                if (m >= 1 && n >= 1)
                {
                    // In the weighted layout, each record is n independent values, then a value
                    // stored in dec's first column, then a value stored in y; y is passed as the
                    // sixth argument of every g02de call below and stays zero-filled in the
                    // unweighted layout.
                    if ((method == "W") || (method == "w"))
                    {
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                data[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            dec[i - 1, 0] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            y[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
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

                    // nd starts at zero, is passed to every g02de call, and becomes the parameter
                    // count that g02dd fits and that the printed table uses.
                    double tol = 1.0e-6;
                    nd = 0;

                    // When the mean flag is set, a column of all ones is offered first, and nd
                    // becomes 1 before any named variable is read.
                    if ((sx1 == "M") || (sx1 == "m"))
                    {
                        double[] weight = new double[m];
                        
                        for (i = 0; i < m; i++)
                        {
                            weight[i] = 1.0;
                        }
                        // Calculate new estimates - g02de

                        TalteRia.G02.g02de(method, m, nd, dec, res, y, weight, out rss1, tol, out ifail1);

                        // Only a negative status stops the example here; any other status
                        // continues, and nd is set to 1.
                        if (ifail1 < 0)
                        {
                            System.Console.WriteLine("");
                            System.Console.WriteLine("** g02de failed with ifail = {0,5}", ifail1);
                            return;
                        }

                        nd = 1;
                    }

                    dataReader1.Reset();
                    // Variable numbers are 1-based column indices into data, and zero or a
                    // negative number ends the loop; the sequence 1, 3, 0 adds data columns 0 and
                    // 2 and then stops.
                    isx1 = int.Parse(dataReader1.Next());
                    while (isx1 > 0)
                    {
                        // A fresh copy of the chosen column is built for each variable, so data
                        // itself is not changed.
                        double[] y1 = new double[m];
                        for (i = 0; i < m; ++i)
                        {
                            y1[i] = data[i, isx1 - 1];
                        }

                        // Calculate new estimates - g02de
                        TalteRia.G02.g02de(method, m, nd, dec, res, y, y1, out rss1, tol, out ifail1);

                        if (ifail1 == 0)
                        {
                            // nd grows only on success, so the printed table has one row per
                            // accepted column; for example, 3 rows after the ones column and two
                            // variables.
                            ++nd;
                            System.Console.WriteLine("");
                            System.Console.WriteLine("  {0}{1,4}{2}", "Variable", isx1, " added");
                            // rss is passed by reference, so it is zeroed before each g02dd call
                            // rather than carrying the previous value in.
                            rss = 0.0;

                            // Calculates new estimates of regression model after adding or removing variables from the model
                            TalteRia.G02.g02dd(m, nd, dec, ref rss, out df, b, se, cov, out svd, out rank, res, tol, out ifail);

                            if (ifail == 0)
                            {
                                if (svd)
                                {
                                    System.Console.WriteLine(" {0}", "Model not of full rank");
                                    System.Console.WriteLine("");
                                }

                                System.Console.WriteLine("  {0}{1,13:e4}", "Residual sum of squares = ", rss);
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
                                // A failed refit stops processing any more variable numbers.
                                break;
                            }
                        }
                        else if (ifail1 == 3)
                        {
                            // Status 3 prints a notice, leaves nd unchanged and moves on to the
                            // next variable number.
                            System.Console.WriteLine(" {0}", " * New variable not added *");
                        }
                        else
                        {
                            System.Console.WriteLine("");
                            System.Console.WriteLine("** g02de failed with ifail = {0,5}", ifail1);
                            break;
                        }

                        // The next variable number is read only after the current one is handled,
                        // including when it was not added.
                        dataReader1.Reset();
                        isx1 = int.Parse(dataReader1.Next());
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, including a malformed number in the data file, ends the example
                // with its message followed by a fixed marker.
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine("Exception Raised");
            }
        }
    }
}
