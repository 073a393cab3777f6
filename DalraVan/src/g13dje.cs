/*
 * Reads ns series of nbs observations, an integer code, a label and optional extra values per
 * series, and passes them through TalteRia.G13.g13dl. g13dd then works on the ir values that g13dl
 * returns, and g13dj runs on the untransformed input to produce m lead values per series. The
 * results in vf and sdf are printed in blocks of five lead times, each series showing a Forecast
 * row and a Standard Error row. Nothing after the header parse runs unless ns, nbs, ip and m are
 * positive and no code in sd is negative.
 */
using System;
using System.Globalization;

namespace DalraVan
{
  public class G13DJE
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
        int ibo = 0;
        int j = 0;
        int k1 = 0;
        int k2 = 0;
        int k3 = 0;
        int k4 = 0;
        int ldv = 0;
        int maxit = 0;
        int niter = 0;
        int ns = 0;
        int nbs = 0;
        int p = 0;
        int ip = 0;
        int ir = 0;
        int is1 = 0;
        int m = 0;
        bool outlier = false, print = false;
        string finp = "";
        int[] ifail = new int[1];
        int job;
        TalteRia.DataReader reader = 
           new TalteRia.DataReader(datafile);
        Console.WriteLine("g13dj Example Program Results");
        reader.Reset();
        reader.Reset();
        ns = int.Parse(reader.Next());
        nbs = int.Parse(reader.Next());
        k1 = int.Parse(reader.Next());
        k2 = int.Parse(reader.Next());
        finp = reader.Next();
        m = int.Parse(reader.Next());

        // A finp of M or m adds ns parameters and sets outlier; any other token leaves outlier
        // false. ns = 2, k1 = 1, k2 = 1 gives 8, or 10 with M.
        ip = (k1 + k2) * ns * ns;
        outlier = false;
        if (finp == "M" || finp == "m")
        {
          ip = ip + ns;
          outlier = true;
        }
        double[] par = new double[ip];
        double[,] x2 = new double[ns,ns];
        bool[] cpar = new bool[ip];
        double[,] z = new double[ns,nbs];
        int[] sd = new int[ns];
        string[] ix = new string[ns];
        double[,] x1 = new double[ns,nbs];

        if (ns > 0 && nbs >= 1 && ip >= 1 && m >= 1)
        {
          reader.Reset();
          for (p = 1; p <= ns; p++)
            sd[p - 1] = int.Parse(reader.Next());

          // Both start at 0, so k4 ends as the smallest code but never above 0, and k3 as the
          // largest but never below 0; the k4 >= 0 test below therefore means no code is negative.
          k4 = 0;
          k3 = 0;
          for (p = 1; p <= ns; p++)
          {
            k4 = Math.Min(sd[p - 1], k4);
            k3 = Math.Max(sd[p - 1], k3);
          }

          // rf gets one column per unit of the largest code, with at least one column when every
          // code is 0.
          double[,] rf = 
             new double[ns,Math.Max(k3, 1)];
          double[,] cf = new double[ip,ip];
          double[] wk = new double[ip];
          double[,] vf = new double[ns,m];
          double[,] sdf = new double[ns,m];
          double[,] y = new double[ns,nbs];
          
          if (k4 >= 0)
          {
            for (p = 1; p <= ns; p++)
            {
              reader.Reset();
              for (ibo = 1; ibo <= nbs; ibo++)
                x1[p - 1, ibo - 1] = double.Parse(reader.Next(), 
                                                  CultureInfo.InvariantCulture);
            }

            reader.Reset();
            for (p = 1; p <= ns; p++)
              ix[p - 1] = reader.Next();
              
            // Series p reads exactly sd[p - 1] values into rf, leaving the later columns of that
            // row at zero.
            if (k3 > 0)
            {
              for (p = 1; p <= ns; p++)
              {
                reader.Reset();
                for (i = 1; i <= sd[p - 1]; i++)
                  rf[p - 1, i - 1] = 
                     double.Parse(reader.Next(), CultureInfo.InvariantCulture);
              }
            }
            
            // g13dl writes into y and returns ir, which g13dd then uses as the series length in
            // place of nbs; ifail is overwritten by the next call.
            TalteRia.G13.g13dl(ns, nbs, x1, ix, sd, rf, y, out ir, out ifail[0]);

            for (p = 1; p <= ip; p++)
            {
              par[p - 1] = 0.0;
              cpar[p - 1] = false;
            }
            for (i = 1; i <= ns; i++)
              for (p = 1; p <= i; p++)
                x2[i - 1, p - 1] = 0.0;
            cpar[2] = true;
            print = true;
            job = -1;
            theta = 1.0e-4;
            maxit = 40 * ip * (ip + 5);
            ldv = 0;

            TalteRia.G13.g13dd(ns, ir, k1, k2, outlier, par, x2, y, cpar, 
                                 print, job, theta, maxit, ldv, out niter, out al, 
                                 z, wk, cf, out ifail[0]);
            // Size of the work array for g13dj: m = 5, ns = 2 gives 4 * 2 * 2 + 2 * 2 * 5 + 2 =
            // 38.
            double[] work =  new double[(m - 1) * ns * ns + 2 * ns * m + ns]; 
            // Forecasting runs when g13dd reports 0 or any status from 4 upward; statuses 1 to 3
            // and negative ones skip the forecast and print nothing more.
            if (ifail[0] == 0 || ifail[0] >= 4)
            {
              TalteRia.G13.g13dj(ns, nbs, x1, ix, sd, rf, k1, k2, finp,
                                   par, x2, z, m, vf, sdf, work, out ifail[0]);

              Console.WriteLine("");
              Console.WriteLine(" {0}"," FORECAST SUMMARY TABLE");
              Console.WriteLine(" {0}"," ----------------------");
              Console.WriteLine("");
              Console.WriteLine("  {0}{1,4}", " Forecast origin is set at t = ", nbs);
              Console.WriteLine("");
              
              // k1 is reused as the number of five-column blocks, m divided by 5 rounded up: m =
              // 12 gives 3 blocks, covering leads 1-5, 6-10 and 11-12.
              k1 = m / 5;
              if (m % 5 != 0)
                k1 = k1 + 1;
              p = 1;
              for (p = 1; p <= k1; p++)
              {
                j = (p - 1) * 5;
                // i is the last lead in this block, clipped at m.
                i = Math.Min(j + 5, m);
                Console.WriteLine("");
                Console.Write(" {0}","Lead Time \t\t   ");
                ibo = j + 1;
                for (ibo = j + 1; ibo <= i; ibo++)
                  Console.Write("  {0,8}", ibo);
                Console.WriteLine("");
                Console.WriteLine("");
                // Series 1 is printed on its own before the loop over series 2 to ns, and both use
                // the same row layout.
                ibo = 1;
                Console.Write(" {0}","Series ");
                Console.Write(" {0}", ibo);
                Console.Write(" {0}"," : Forecast    ");
                is1 = j + 1;
                for (is1 = j + 1; is1 <= i; is1++)
                  Console.Write("  {0,8:f2}", vf[0, is1 - 1]);
                Console.WriteLine("");
                Console.Write(" {0}","           : Standard Error");
                is1 = j + 1;
                for (is1 = j + 1; is1 <= i; is1++)
                  Console.Write("{0,8:f2}  ", sdf[0, is1 - 1]);
                Console.WriteLine("");
                ibo = 2;
                for (ibo = 2; ibo <= ns; ibo++)
                {
                  Console.Write(" {0}","Series ");
                  Console.Write(" {0}", ibo);
                  Console.Write(" {0}"," : Forecast    ");
                  is1 = j + 1;
                  for (is1 = j + 1; is1 <= i; is1++)
                    Console.Write("  {0,8:f2}", vf[ibo - 1, is1 - 1]);
                  Console.WriteLine("");
                  Console.Write(" {0}","           : Standard Error");
                  is1 = j + 1;
                  for (is1 = j + 1; is1 <= i; is1++)
                    Console.Write("{0,8:f2}  ", sdf[ibo - 1, is1 - 1]);
                  Console.WriteLine("");
                }  
                Console.WriteLine("");
              }
            }
          } 
        }  
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  
    private static string datafile = "ExampleData/g13dje.d";
  }
}
