/*
 * Reads a regression dataset from a text file, fits a general linear regression with g02da, and
 * prints the fit summary, each parameter estimate with its standard error, and each observation's
 * residual and H value. The data file is consumed in a fixed order: m and n, the weight and method
 * flags, m records of n independent values plus the response (and a weight when weighted), then n
 * selectors. The parameter count p is derived from the method flag and the selectors, and it sizes
 * every array handed to g02da. Any exception from parsing or from the library is caught and
 * printed rather than propagated.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DAE Example Program Using the NAg DLL
    /// This example reads in a dataset, calculates the linear regression estimates and prints
    /// the residuals and the leverages.
    /// </summary>
    public class G02DAE
    {
        /// <summary>
        /// Driver method of the example that calls the solution.
        /// </summary>
        /// <param name="args">The arguments passed to the DLL</param>
        static void Main(string[] args)
        {
            // Exactly one argument replaces the default data path; no argument, or more than one,
            // leaves the default in place.
            if (args.Length == 1)
            {
                datafile = args[0];
            }

            StartExample();
        }

        /// <summary>
        /// Default data path, used unless Main replaces it before calling StartExample.
        /// </summary>
        private static string datafile = @"ExampleData/g02dae.d";

        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, tol;
                int df, ifail, i, j, m, n, p, rank;
                bool svd = false;
                string weight = "";
                string method = "";

                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02da Example Program Results");
                dataReader1.Reset();

                // Read in number of observations, 
                // number of independent variables
                // weight parameter and method parameter
                dataReader1.Reset();
                // The header order is fixed: observation count m, independent-variable count n,
                // then the weight and method flags as raw tokens, each compared below against an
                // upper- or lower-case single letter.
                m = int.Parse(dataReader1.Next());
                n = int.Parse(dataReader1.Next());
                weight = dataReader1.Next();
                method = dataReader1.Next();
                System.Console.WriteLine(" ");

                int i__1, i__2;
                // All per-observation arrays have length m and dec is m rows by n columns, so they
                // are sized from the header before any record is read; r2 receives the weights, r
                // the residuals and wk the values printed under H.
                double[] r2 = new double[m];
                double[] r = new double[m];
                double[] wk = new double[m];
                double[,] dec = new double[m, n];
                double[] y = new double[m];
                int[] isx = new int[n];

                // With fewer than two observations or no independent variable, nothing past the
                // blank line is read or printed.
                if (m >= 2 && n >= 1)
                {
                    //  Read in the value of the independent variables IX and the
                    //  dependent variable Y

                    if ((weight == "W") || (weight == "w"))
                    {
                        // Weighted records carry one extra trailing value, the weight, stored in
                        // r2; the unweighted branch below leaves r2 at its zero defaults.
                        i__1 = m;
                        for (i = 1; i <= i__1; ++i)
                        {
                            dataReader1.Reset();
                            i__2 = n;
                            for (j = 1; j <= i__2; ++j)
                            {
                                // Loop counters run from 1 to the count, so every index is shifted
                                // down by one into the zero-based arrays.
                                dec[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            r2[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }
                    else
                    {
                        i__1 = m;
                        for (i = 1; i <= i__1; ++i)
                        {
                            dataReader1.Reset();
                            i__2 = n;
                            for (j = 1; j <= i__2; ++j)
                            {
                                dec[i - 1, j - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            }

                            y[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }

                    //  Read in the array ISX, which selects the independent variables
                    //  included in the model
                    dataReader1.Reset();
                    i__1 = n;
                    for (i = 1; i <= i__1; ++i)
                    {
                        // Each selector above zero adds one to p below, so the selectors fix the
                        // size of every parameter array.
                        isx[i - 1] = int.Parse(dataReader1.Next());
                    }

                    // Example: method "M" and isx = {1, 0, 1} give p = 1 + 2 = 3, so b and se hold
                    // 3 values, cov 3*4/2 = 6, res 3*5 = 15 and work 3*3 + 5*2 = 19.
                    p = 0;
                    if ((method == "M") || (method == "m"))
                    {
                        ++p;
                    }

                    i__1 = n;
                    for (i = 1; i <= i__1; ++i)
                    {
                        if (isx[i - 1] > 0)
                        {
                            ++p;
                        }
                    }

                    tol = 1e-5;
                    double[] b = new double[p];
                    double[] cov = new double[p * (p + 1) / 2];
                    double[] res = new double[p * (p + 2)];
                    double[,] h = new double[m, p + 1];
                    double[] se = new double[p];
                    double[] work = new double[p * p + 5 * (p - 1)];

                    /* g02da:    Fits a general linear regression model.*/
                    TalteRia.G02.g02da(method, weight, m, dec, n, isx, p, y, r2, out rss, out df, b, se, cov, r, wk,
                        h, out svd, out rank, res, tol, work, out ifail);

                    // Results are printed only for a zero status; any other status prints just its
                    // code.
                    if (ifail == 0)
                    {
                        // svd is set by g02da; when it is true, the rank that g02da returned is
                        // printed before the summary.
                        if (svd)
                        {
                            System.Console.Write(
                                "  {0}{1,4}",
                                "Model not of full rank, rank = ",
                                rank);
                            System.Console.WriteLine(" ");
                        }

                        System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                        System.Console.WriteLine("  {0}{1,4}", "Degrees of freedom = ", df);
                        System.Console.WriteLine(" ");
                        System.Console.WriteLine(" {0} {1}", "Variable   Parameter estimate   ", "Standard error");
                        System.Console.WriteLine(" ");
                        i__2 = p;
                        for (i = 1; i <= i__2; ++i)
                        {
                            // Parameters are numbered from 1 in the output, in the order they sit
                            // in b and se.
                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, b[i - 1], se[i - 1]);
                        }

                        System.Console.WriteLine(" ");
                        System.Console.Write(" {0}", "   Obs          Residuals              H");
                        System.Console.WriteLine(" ");
                        i__1 = m;
                        for (i = 1; i <= i__1; ++i)
                        {
                            // One line per observation: the residual from r and the H value from
                            // wk, each right-aligned in 20 characters in exponent format with four
                            // decimals.
                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, r[i - 1], wk[i - 1]);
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
