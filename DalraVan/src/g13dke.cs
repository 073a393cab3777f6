/*
 * Runs a read, g13dl, g13dd and g13dj sequence, then calls g13dk twice. Before each g13dk call,
 * the first column of sdf is overwritten with one new value per series. fprint prints the table
 * after each of the three steps, with z shown as forecasts and rf as standard errors. sefz is
 * passed from g13dj on to both g13dk calls, and the printed origin moves by the nspec2 count that
 * g13dk updates by reference.
 */
using System;
using System.Globalization;

namespace DalraVan
{
  public class G13DKE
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
        int k1 = 0;
        int k2 = 0;
        int k3 = 0;
        int k4 = 0;
        int maxit = 0;
        int ns = 0;
        int nbs = 0;
        int nspec1 = 0;
        int nspec2 = 0;
        int iss = 0;
        bool outlier = false, print = false;
        string finp = "";
        int lmax = 5;
        int ir1 = 1;
        int[] ircp = new int[3];
        int job;
        TalteRia.DataReader reader = 
           new TalteRia.DataReader(datafile);
        Console.WriteLine("g13dk Example Program Results");
        reader.Reset();
        reader.Reset();
        ns = int.Parse(reader.Next());
        nbs = int.Parse(reader.Next());
        k1 = int.Parse(reader.Next());
        k2 = int.Parse(reader.Next());
        finp = reader.Next();
        lmax = int.Parse(reader.Next());

        outlier = false;
        // nspec1 first serves as the parameter count, (k1 + k2) * ns * ns plus ns for finp M or m,
        // and later as the count passed to g13dk.
        nspec1 = (k1 + k2) * ns * ns;
        if (finp == "M" || finp == "m")
        {
          nspec1 = nspec1 + ns;
          outlier = true;
        }
        double[,] x2 = new double[nspec1,nspec1];
        double[] x1 = new double[nspec1];
        double[] par = new double[nspec1];
        double[,] sd = new double[ns,ns];
        // Length of sefz: ns = 2, lmax = 5 gives 2 * (4 * 2 + 10 + 1) = 38.
        double[] sefz = new double[ns * ((lmax - 1) * ns + 2 * lmax + 1)];
        double[,] rf = new double[ns,lmax];
        double[,] vf = new double[ns,nbs];
        double[,] z = new double[ns,lmax];
        double[,] t1 = new double[ns,nbs];
        bool[] cpar = new bool[nspec1];

        reader.Reset();
        for (i = 1; i <= ns; i++)
          ircp[i - 1] = int.Parse(reader.Next());
        // k4 becomes the largest ircp code, or 0 if none is positive, and sizes rf1 with at least
        // one column.
        k4 = 0;
        k3 = 0;
        for (i = 1; i <= ns; i++)
        {
          k3 = Math.Min(ircp[i - 1], k3);
          k4 = Math.Max(ircp[i - 1], k4);
        }

        double[,] sdf = new double[ns,nbs];
        for (i = 1; i <= ns; i++)
        {
          reader.Reset();
          for (ibo = 1; ibo <= nbs; ibo++)
            sdf[i - 1, ibo - 1] = 
               double.Parse(reader.Next(), 
               CultureInfo.InvariantCulture);
        }

        string[] ix1 = new string[ns];
        reader.Reset();
        for (i = 1; i <= ns; i++)
          ix1[i - 1] = reader.Next();

        double[,] rf1 = new double[ns,Math.Max(k4, 1)];
        if (k4 > 0)
        {
          for (i = 1; i <= ns; i++)
          {
            reader.Reset();
            // Series i reads ircp[i - 1] values, leaving the rest of its rf1 row at zero.
            for (ibo = 1; ibo <= ircp[i - 1]; ibo++)
              rf1[i - 1, ibo - 1] = 
                 double.Parse(reader.Next(), 
                 CultureInfo.InvariantCulture);
          }
        }

        // vf receives the g13dl output and ir1 its length, and both go to g13dd next.
        TalteRia.G13.g13dl(ns, nbs, sdf, ix1, ircp, rf1, vf, out ir1, out iss);
        for (i = 1; i <= nspec1; i++)
        {
          par[i - 1] = 0.0;
          cpar[i - 1] = false;
        }
        // Zeros the lower triangle of sd, with i running from ibo to ns.
        for (ibo = 1; ibo <= ns; ibo++)
          for (i = ibo; i <= ns; i++)
            sd[i - 1, ibo - 1] = 0.0;

        cpar[2] = true;
        print = true;
        job = -1;
        theta = 1.0e-4;
        // iss holds the iteration limit, 40 * nspec1 * (nspec1 + 5), in the argument position it
        // is passed in, and the same variable then receives the status from g13dd.
        iss = 40 * nspec1 * (nspec1 + 5);
        maxit = 0;

        TalteRia.G13.g13dd(ns, ir1, k1, k2, outlier, par, sd, vf, cpar, print, 
                             job, theta, iss, maxit, out job, out al, t1, x1,
                             x2, out iss);
              
        // Status 0 or 4 and above lets forecasting proceed; otherwise only the header line has
        // been printed.
        if (iss == 0 || iss >= 4)
        {
          TalteRia.G13.g13dj(ns, nbs, sdf, ix1, ircp, rf1, k1, k2, finp,
                               par, sd, t1, lmax, z, rf, sefz, out iss);
          // The first table uses origin nbs, with forecasts from z and standard errors from rf for
          // lmax leads.
          fprint(ref ns, nbs, ref lmax, z, rf, ns);
          // nspec1 is 1 and nspec2 starts at 0. Rows 0 and 1 of the first column of sdf are
          // overwritten before g13dk reads them, so this step needs ns of at least 2.
          nspec1 = 1;
          nspec2 = 0;
          sdf[0, 0] = 8.1;
          sdf[1, 0] = 10.2; 
          TalteRia.G13.g13dk(ns, lmax, nspec1, ref nspec2, sdf, sefz, t1, z, rf, out iss);
          // The origin printed is nbs + nspec2, using the nspec2 value that g13dk left.
          fprint(ref ns, nbs + nspec2, ref lmax, z, rf, ns);
          nspec1 = 1;
          sdf[0, 0] = 8.5;
          sdf[1, 0] = 10.0;
          TalteRia.G13.g13dk(ns, lmax, nspec1, ref nspec2, sdf, sefz, t1, z, rf, out iss);
          fprint(ref ns, nbs + nspec2, ref lmax, z, rf, ns);
        }    
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
    
    /// <summary>
    /// Prints the table for k series and lmax leads in blocks of five columns, so lmax = 7 gives
    /// blocks for leads 1-5 and 6-7. nm is printed only as the origin, predz supplies the Forecast
    /// rows and sefz the Standard Error rows.
    /// </summary>
    public static void fprint(ref int k, int nm, ref int lmax, double[,] predz, double[,] sefz, int ldsefz)
    {
      Console.WriteLine("");
      Console.WriteLine(" {0}"," FORECAST SUMMARY TABLE");
      Console.WriteLine(" {0}"," ----------------------");
      Console.WriteLine("");
      Console.WriteLine("  {0}{1,4}", " Forecast origin is set at t = ", nm);
      Console.WriteLine("");
      
      int i, j, l, mr, ib;
      int si = lmax / 5;
      if (lmax % 5 != 0)
        si = si + 1;
      for (l = 1; l <= si; l++)
      {
        j = (l - 1) * 5;
        ib = Math.Min(j + 5, lmax);
        Console.Write(" {0}","Lead Time \t\t   ");
        i = j + 1;
        for (i = j + 1; i <= ib; i++)
          Console.Write("  {0,8}", i);
        Console.WriteLine("");
        Console.WriteLine("");
        i = 1;
        Console.Write(" {0}","Series ");
        Console.Write(" {0}", i);
        Console.Write(" {0}"," : Forecast    ");
        mr = j + 1;
        for (mr = j + 1; mr <= ib; mr++)
          Console.Write("  {0,8:f2}", predz[0, mr - 1]);
        Console.WriteLine("");
        Console.Write(" {0}","           : Standard Error");
        mr = j + 1;
        for (mr = j + 1; mr <= ib; mr++)
          Console.Write("{0,8:f2}  ", sefz[0, mr - 1]);
        Console.WriteLine("");

        i = 2;
        for (i = 2; i <= k; i++)
        {
          Console.Write(" {0}","Series ");
          Console.Write(" {0}", i);
          Console.Write(" {0}"," : Forecast    ");
          mr = j + 1;
          for (mr = j + 1; mr <= ib; mr++)
            Console.Write("  {0,8:f2}", predz[i - 1, mr - 1]);
          Console.WriteLine("");
          Console.Write(" {0}","           : Standard Error");
          mr = j + 1;
          for (mr = j + 1; mr <= ib; mr++)
            Console.Write("{0,8:f2}  ", sefz[i - 1, mr - 1]);
          Console.WriteLine("");
        }
        Console.WriteLine("");
      }
    }
  
    private static string datafile = "ExampleData/g13dke.d";
  }

}
