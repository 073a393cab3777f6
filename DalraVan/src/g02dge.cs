using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
    /// <summary>
    /// G02DGE Example Program Using the NAg DLL
    /// This example reads in a dataset, calculates the linear regression estimates
    /// and calculates a new set of estimates for a new dependent variable.
    /// </summary>
    public class G02DGE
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


        private static string datafile = @"ExampleData/g02dge.d";

        /// <summary>
        /// Class containing the solution of the NAg DLL Example Problem
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader dataReader1;
                double rss, tol;
                int df, ifail, i, j, m, n, nx, rank;
                bool svd = false;
                string method = "";
                string weight = "";

                dataReader1 = new DataReader(datafile);
                System.Console.WriteLine("g02dg Example Program Results");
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

                // wk and b1 hold nx elements, enough for every independent variable plus a mean term.
                double[] wk = new double[nx];
                double[] r = new double[nx * (nx + 1) / 2];
                double[] r2 = new double[m];
                double[] y2 = new double[m];
                double[] res = new double[nx * (nx + 2)];
                double[,] dec = new double[m, nx + 1];
                double[] rt = new double[m];
                double[] b1 = new double[nx];
                double[] work2 = new double[5 * (nx - 1) + nx * nx];
                double[] wt = new double[m];
                double[,] data = new double[m, n];
                double[] y = new double[m];
                int[] isx1 = new int[n];

                // Read in the weight and the method parameter
                weight = dataReader1.Next();
                method = dataReader1.Next();

                if ((m >= 2) && (n >= 1))
                {
                    // Read in the value of the independent variables IX and the dependent variables Y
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
                            wt[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                            // Each line also carries the second dependent variable, y2, which is
                            // fitted later against the same independent variables.
                            y2[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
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
                            y2[i - 1] = double.Parse(dataReader1.Next(), CultureInfo.InvariantCulture);
                        }
                    }

                    // Read in the array ISX1, which selects the independent variables
                    // included in the model, and the number of parameters
                    dataReader1.Reset();
                    for (i = 1; i <= n; ++i)
                    {
                        isx1[i - 1] = int.Parse(dataReader1.Next());
                    }

                    // j is the number of parameters, read after the isx1 flags. It is used as p
                    // for g02da and g02dg and as the print count.
                    j = int.Parse(dataReader1.Next());

                    tol = 1.0e-5;

                    // Fits a general linear regression model for variables with weight
                    TalteRia.G02.g02da(method, weight, m, data, n, isx1, j, y, wt, out rss, out df, wk, b1, r, rt, r2, dec, out svd, out rank,
                        res, tol, work2, out ifail);

                    if (ifail == 0)
                    {
                        System.Console.Write(" {0}", "Results from g02da");
                        System.Console.WriteLine(" ");
                        if (svd == true)
                        {
                            System.Console.Write(" {0}", "Model not of full rank");
                            System.Console.WriteLine(" ");
                        }

                        System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                        System.Console.Write("  {0}{1,4}", "Degrees of freedom = ", df);
                        System.Console.WriteLine(" ");
                        System.Console.Write(" {0}", "Variable   Parameter estimate   Standard error");
                        System.Console.WriteLine(" ");
                        for (i = 1; i <= j; ++i)
                        {
                            System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, wk[i - 1], b1[i - 1]);
                        }

                        // A second dependent variable which used the same independent variables is given
                        // Form estimate from a previous generalized regression model

                        TalteRia.G02.g02dg(weight, m, wt, ref rss, j, rank, r, dec, svd, res, y2, wk, b1, rt, work2, out ifail);

                        if (ifail == 0)
                        {
                            System.Console.WriteLine(" ");
                            System.Console.Write(" {0}", "Results for second y-variable using g02dg");
                            System.Console.WriteLine(" ");
                            System.Console.WriteLine("  {0}{1,12:e4}", "Residual sum of squares = ", rss);
                            System.Console.Write("  {0}{1,4}", "Degrees of freedom = ", df);
                            System.Console.WriteLine(" ");
                            System.Console.Write(" {0} {1}", "Variable   Parameter estimate   ", "Standard error");
                            System.Console.WriteLine(" ");
                            for (i = 1; i <= j; ++i)
                            {
                                System.Console.WriteLine("  {0,6}{1,20:e4}{2,20:e4}", i, wk[i - 1], b1[i - 1]);
                            }
                        }
                        else
                        {
                            System.Console.WriteLine(" ");
                            System.Console.WriteLine("** g02dg failed with ifail = {0,5}", ifail);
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
                System.Console.WriteLine(e.Message);
                System.Console.Write("Exception Raised");
            }
        }
    }
}
