/*
 * Fits a linear regression with g02da, then replays a list of add or delete operations from the
 * data file, updating the fit one observation at a time with g02dc and refitting with g02dd after
 * each update. The header and records are read as for a single fit, but p comes from the file
 * instead of being counted. The matrix h, the running rss and the observation count m are the
 * shared state: g02da fills h, each g02dc call receives h and rss by reference, and g02dd then
 * reads them with the current m. The loop stops at an "S" operation, on any library failure, or
 * when an exception is thrown.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DCE Example Program Using the NAg DLL
    /// This example reads in a dataset, calculates the linear regression estimates, adds and drops observations
    /// recalculates the linear regression estimates.
    /// </summary>
    public class G02DCE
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
        private static string datafile = @"ExampleData/g02dce.d";

        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, tol, wt, yobs;
                int df, ifail, j, i, icaseq, ifail1, ifail2, m, n, p, rank;
                bool svd = false;
                bool notdon;
                string operation = "", weight = "", method = "";

                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02dc Example Program Results");
                dataReader1.Reset();

                // Read in number of observations, 
                // number of independent variables
                // weight parameter and method parameter
                dataReader1.Reset();
                // wt starts at zero and keeps that value for unweighted runs, since only the
                // weighted branch of the update loop assigns a new weight.
                wt = 0.0;
                m = int.Parse(dataReader1.Next());
                n = int.Parse(dataReader1.Next());
                weight = dataReader1.Next();
                method = dataReader1.Next();

                // Per-observation arrays are sized from the header count m and are not regrown
                // when later operations change m; r100 receives the residuals and h100 the
                // per-observation values from g02da.
                double[] h100 = new double[m];
                double[] r100 = new double[m];
                double[,] dec100 = new double[m, n];
                double[] wt100 = new double[m];
                double[] y100 = new double[m];
                int[] isx = new int[n];
                System.Console.WriteLine(" ");

                // With fewer than two observations or no independent variable, nothing beyond the
                // header is processed.
                if (m >= 2 && n >= 1)
                {
                    if ((weight == "W") || (weight == "w"))
                    {
                        // Read in the value of the independent variables IX and the dependent variable Y
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                dec100[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y100[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            // Weighted records end with the weight; unweighted records stop after
                            // the response, leaving wt100 zero-filled.
                            wt100[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        // Read in the value of the independent variables IX and the dependent variable Y
                        for (i = 1; i <= m; ++i)
                        {
                            dataReader1.Reset();
                            for (j = 1; j <= n; ++j)
                            {
                                dec100[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y100[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }

                    // Read in the array ISX, include the variables the user wants
                    dataReader1.Reset();
                    // One selector per independent variable, read in order and followed directly
                    // by p in the same token sequence.
                    for (i = 1; i <= n; ++i)
                    {
                        isx[i - 1] = int.Parse(dataReader1.Next());
                    }

                    // Read in the number of parameters
                    p = int.Parse(dataReader1.Next());
                    tol = 1.0e-5;

                    // p is read from the file, not counted from isx and method, and it sizes b,
                    // se, cov, res, h and work; for example, p = 3 gives cov 6, res 15, h m by 4
                    // and work 19.
                    double[] b = new double[p];
                    double[] cov = new double[p * (p + 1) / 2];
                    double[] res = new double[p * (p + 2)];
                    double[,] h = new double[m, p + 1];
                    double[] se = new double[p];
                    double[] work = new double[p * p + 5 * (p - 1)];

                    // FIts a General Linear Regression Model for variables with weight
                    TalteRia.G02.g02da(method, weight, m, dec100, n, isx, p, y100, wt100, out rss, out df,
                        b, se, cov, r100, h100, h, out svd, out rank, res, tol, work, out ifail);

                    if (ifail == 0)
                    {
                        System.Console.WriteLine(" {0}", "Results from g02da");
                        // Only a message is printed when svd is set here; the rank is not shown.
                        if (svd == true)
                        {
                            System.Console.WriteLine(" ");
                            System.Console.WriteLine(" {0}", "Model not of full rank");
                        }

                        System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                        System.Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", df);
                        System.Console.WriteLine(" ");
                        System.Console.WriteLine(" {0} {1}", "Variable   Parameter estimate   ", "Standard error");
                        System.Console.WriteLine(" ");
                        for (i = 1; i <= p; ++i)
                        {
                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, b[i - 1], se[i - 1]);
                        }

                        // Each pass reads one operation token: "A" adds an observation, "D"
                        // deletes one, and "S" ends the list.
                        notdon = true;
                        while (notdon)
                        {
                            // Read in whether to add or delete an observation
                            dataReader1.Reset();
                            operation = dataReader1.Next();
                            // Because icaseq is 1, xxx needs (n - 1) * 1 + 1 = n slots, one per
                            // independent variable; for n = 4 that is 4 values stored
                            // contiguously.
                            icaseq = 1;
                            double[] xxx = new double[(n - 1) * icaseq + 1]; //contiguous array

                            // Check to see if all extra observations been added or deleted
                            if ((operation != "S") && (operation != "s"))
                            {
                                // Read in new independent variables, the dependent variable and, if weighted, the weight
                                if ((weight == "W") || (weight == "w"))
                                {
                                    // A weighted operation record carries n values, the response
                                    // and its weight, in that order; the unweighted record omits
                                    // the weight, and wt keeps its starting zero.
                                    dataReader1.Reset();
                                    for (i = 1; i <= n; ++i)
                                    {
                                        xxx[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                                    }

                                    yobs = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                                    wt = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    dataReader1.Reset();
                                    for (i = 1; i <= n; ++i)
                                    {
                                        xxx[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                                    }

                                    yobs = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                                }

                                // Adds or Deletes observations to a general linear regression model
                                TalteRia.G02.g02dc(operation, method, weight, n, isx, h, p, xxx, icaseq, yobs,
                                    wt, ref rss, out ifail1);

                                // Only a successful g02dc call changes m; a failure prints its
                                // code and leaves the loop without refitting.
                                if (ifail1 == 0)
                                {
                                    // An operation code other than A, D or S that g02dc accepts
                                    // leaves m unchanged but is still followed by a refit below.
                                    if ((operation == "A") || (operation == "a"))
                                    {
                                        System.Console.WriteLine(" ");
                                        System.Console.WriteLine(" {0}",
                                            "Results from adding an observation using g02dc");
                                        // m tracks the current number of observations in the fit,
                                        // so g02dd receives the updated count: for example, 12
                                        // becomes 13 after an add and returns to 12 after a
                                        // delete.
                                        ++m;
                                    }
                                    else if ((operation == "D") || (operation == "d"))
                                    {
                                        System.Console.WriteLine(" ");
                                        System.Console.WriteLine(" {0}",
                                            "Results from dropping an observation using g02dc");
                                        --m;
                                    }

                                    // Calculates deviations and degrees of freedom from the sum of squares and cross-products matrix
                                    TalteRia.G02.g02dd(m, p, h, ref rss, out df, b, se, cov, out svd, out rank, res, tol,
                                        out ifail2);

                                    // The refit prints the same summary layout as the first fit,
                                    // using the rss and df that g02dd returns.
                                    if (ifail2 == 0)
                                    {
                                        System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                                        System.Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", df);
                                        System.Console.WriteLine(" ");
                                        System.Console.WriteLine(" {0} {1}", "Variable   Parameter estimate   ", "Standard error");
                                        System.Console.WriteLine(" ");
                                        for (i = 1; i <= p; ++i)
                                        {
                                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, b[i - 1], se[i - 1]);
                                        }
                                    }
                                    else
                                    {
                                        System.Console.WriteLine(" ");
                                        System.Console.WriteLine("** g02dd failed with ifail = {0,5}", ifail2);
                                        // A failed refit stops processing any further operations.
                                        break;
                                    }
                                }
                                else
                                {
                                    System.Console.WriteLine(" ");
                                    System.Console.WriteLine("** g02dc failed with ifail = {0,5}", ifail1);
                                    break;
                                }
                            }
                            else
                            {
                                // Reaching "S" clears notdon and also breaks, so the loop ends
                                // here either way.
                                notdon = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        System.Console.WriteLine(" ");
                        System.Console.WriteLine("** g02da failed with ifail = {0,5}", ifail);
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
