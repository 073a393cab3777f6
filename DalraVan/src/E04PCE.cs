/*
 * Reads an m by n matrix, a right-hand side and two length-n vectors from a data file, then calls
 * e04pc once with linobj 1 and objval 0. It prints x, the first n entries of zlow and resid.
 * Output is printed whatever ifaill holds.
 */
using System;
using TalteRia;

namespace DalraVan
{
    public class E04PCE
    {
        static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                // if supplied, override the data file name with the first command
                // line argument
                datafile = args[0];
            }
            StartExample();
        }
        public static void StartExample()
        {
            try
            {
                DataReader read = new DataReader(datafile);
                double objval = 0.0;
                int linobj = 1;
                double resid;
                int ifaill = 0;
                int icond = 0;
                int lda = 0;
                int m = 0;
                int n = 0;
                int lrcom = 0;
                Console.WriteLine(" {0}","E04PCF Example Program Results");
                Console.WriteLine("");
            #region Read in the problem size.
                read.Reset();
                read.Reset();
                m  = int.Parse(read.Next());
                n = int.Parse(read.Next());
                lda = m;
                // lrcom = 4n sets the length of zlow; with n 3 it holds 12 entries, of which only
                // the first 3 are printed.
                lrcom = 4 * n;
            #endregion
            #region Allocate Memory.
                var data = new double[lda, n];
                var rhsd = new double[m];
                
                var zlow = new double[lrcom];
                var angobj = new double[n];
                var objvec = new double[n];
                var x = new double[n];
                var istate = new int[n];
            #endregion
            #region  Read in the data matrix A
            // After the header, the file order is data row by row, then rhsd (m values), angobj (n
            // values) and objvec (n values).
            read.Reset();
                for (int i = 1; i <= m; ++i)
                {
                    for (int j = 1; j <= n; ++j)
                    {
                        data[i - 1, j - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                    }
                }
            #endregion
            #region  Read in the right hand side rhsd
                read.Reset();
                for (int i = 1; i <= m; ++i)
                {
                    rhsd[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in the lower bounds bla
                read.Reset();
                for (int i = 1; i <= n; ++i)
                {
                    angobj[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
            #region  Read in the upper bound bua
                read.Reset();
                for (int i = 1; i <= n; ++i)
                {
                    objvec[i - 1] = double.Parse(read.Next(), System.Globalization.CultureInfo.InvariantCulture);
                }
            #endregion
             
            #region Call E04PC

            // resid, icond and ifaill are out parameters, so they hold the call's values
            // afterwards; only resid is printed.
            E04.e04pc(linobj, m, n, data, rhsd, angobj, objvec, objval, x, out resid, out icond, zlow, istate, out ifaill);
            #endregion

            #region Output the results of the computation
                Console.WriteLine("Solution vector\n");
                for (int i = 1; i <= n; ++i)
                {
                    Console.WriteLine("  {0}",x[i-1]);
                }

                Console.WriteLine("");
                Console.WriteLine("Dual Solution\n");

                for (int i = 1; i <= n; ++i)
                {
                    Console.WriteLine("  {0} ",zlow[i - 1]);
                }
                Console.WriteLine("  \n{0} {1} ","Residual ",resid);
                Console.WriteLine("");

            #endregion

            }
            catch (Exception message)
            {
                // Parse errors, index errors and library exceptions end the run here with their
                // message printed.
                Console.WriteLine(message.Message);
                Console.WriteLine("Exception Raised");
            }
        }
        private static string datafile = "ExampleData/e04pce.d";

    }
}
