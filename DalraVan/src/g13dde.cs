/*
 * Reads problem sizes and kk rows of nobd observations from the data file, sizes the parameter,
 * covariance and work arrays from them, and passes everything to TalteRia.G13.g13dd, printing a
 * message when its status is nonzero. Main lets a single command-line argument replace the default
 * data path before StartExample runs. Any exception, including a parse failure on malformed input,
 * is caught and its message printed.
 */
using System;
using System.Globalization;

namespace DalraVan
{
  public class G13DDE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        double al = 0;
        double theta = 0;
        int i = 0;
        int k1 = 0;
        int k2 = 0;
        int kk = 0;
        int ldv = 0;
        int maxit = 0;
        int n = 0;
        int niter = 0;
        int nobd = 0;
        int p = 0;
        int ip = 0;
        bool outlier = false;
        bool print = false;
        int[] ifail = new int[1];
        int job;
        TalteRia.DataReader reader = 
           new TalteRia.DataReader(datafile);
        Console.WriteLine("g13dd Example Program Results");
        reader.Reset();
        reader.Reset();
        kk = int.Parse(reader.Next());
        k1 = int.Parse(reader.Next());
        k2 = int.Parse(reader.Next());
        nobd = int.Parse(reader.Next());
        outlier = bool.Parse(reader.Next());

        // Parameter count is (k1 + k2) blocks of kk by kk, plus one entry per series when outlier
        // is set; kk = 2, k1 = 1, k2 = 0 gives 4, or 6 with outlier.
        ip = (k1 + k2) * kk * kk;
        if (outlier)
            ip = ip + kk;
        double[] par = new double[ip];            
        double[,] v = new double[ip,ip];
        double[] x = new double[ip] ;
        double[,] x2 = new double[kk,kk];
        double[,] stat = new double[kk,nobd];
        double[,] y = new double[kk,nobd];
        bool[] cpar = new bool[ip];

        Console.WriteLine("");
        if (kk <= 0 || k1 < 0 || k2 < 0)
        {
          Console.WriteLine("   ** Problem size is too small.");
        }
        else
        {
          for (p = 1; p <= ip; p++)
          {
            par[p - 1] = 0.0;
            cpar[p - 1] = false;
          }

          // Zeros the lower triangle of x2, including the diagonal: the row index n never falls
          // below the column index i.
          for (i = 1; i <= kk; i++)
            for (n = i; n <= kk; n++)
              x2[n - 1, i - 1] = 0.0;

          // A reader.Reset precedes each series row, which then takes nobd values parsed with the
          // invariant culture so the decimal point reads the same on any locale.
          for (n = 1; n <= kk; n++)
          {
            reader.Reset();
            for (p = 1; p <= nobd; p++)
              y[n - 1, p - 1] = double.Parse(reader.Next(), 
                                             CultureInfo.InvariantCulture);
          }

          cpar[2] = true;
          print = true;
          job = -1;
          theta = 1.0e-4;
          // The iteration limit grows quadratically with ip: ip = 4 gives 40 * 4 * 9 = 1440.
          maxit = 40 * ip * (ip + 5);
          ldv = 2;
          TalteRia.G13.g13dd(kk, nobd, k1, k2, outlier, par, x2, y, cpar,
                               print, job, theta, maxit, ldv, out niter, out al,
                               stat, x, v, out ifail[0]);

          if (ifail[0] != 0)
            Console.WriteLine("** g13dd failed with ifail = {0,5}", ifail[0]);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  
    private static string datafile = "ExampleData/g13dde.d";
  }
}
