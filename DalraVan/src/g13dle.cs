/*
 * Reads ns series of nbs values, one integer code and one label per series and, when a code is
 * positive, that many extra values for the series, then passes them to TalteRia.G13.g13dl. For
 * each series it prints the first ir columns of the output zd under a Transformed/Differenced
 * heading. Main can replace the data path with one argument.
 */
using System;
using System.Globalization;

namespace DalraVan
{
  public class G13DLE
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
        int i = 0;
        int j = 0;
        int k3 = 0;
        int k4 = 0;
        int ns = 0;
        int nbs = 0;
        int p = 0;
        int ir = 0;
        int[] ifail = new int[1];
        TalteRia.DataReader reader = 
           new TalteRia.DataReader(datafile);
        Console.WriteLine("g13dl Example Program Results");
        reader.Reset();
        reader.Reset();
        ns = int.Parse(reader.Next());
        nbs = int.Parse(reader.Next());

        double[,] series = new double[ns,nbs];
        double[,] zd = new double[ns,nbs];
        int[] isd = new int[ns];
        string[] ix = new string[ns];
        reader.Reset();
        for (p = 1; p <= ns; p++)
          isd[p - 1] = int.Parse(reader.Next());

        // k3 ends as the largest code, or 0 when none is positive, and sizes rf with at least one
        // column.
        k4 = 0;
        k3 = 0;
        for (p = 1; p <= ns; p++)
        {
          k4 = Math.Min(isd[p - 1], k4);
          k3 = Math.Max(isd[p - 1], k3);
        }

        for (p = 1; p <= ns; p++)
        {
          reader.Reset();
          for (j = 1; j <= nbs; j++)
            series[p - 1, j - 1] = 
               double.Parse(reader.Next(), CultureInfo.InvariantCulture);
        }

        reader.Reset();
        for (p = 1; p <= ns; p++)
          ix[p - 1] = reader.Next();

        double[,] rf = new double[ns, System.Math.Max(k3, 1)];
        if (k3 > 0)
        {
          for (p = 1; p <= ns; p++)
          {
            reader.Reset();
            // Row p reads isd[p - 1] values, and the rest of the row stays zero.
            for (j = 1; j <= isd[p - 1]; j++)
              rf[p - 1, j - 1] = 
                 double.Parse(reader.Next(), CultureInfo.InvariantCulture);
          }
        }

        TalteRia.G13.g13dl(ns, nbs, series, ix, isd, rf, zd, 
                             out ir, out ifail[0]);
        Console.WriteLine("");
        Console.WriteLine(" {0}", " Transformed/Differenced series");
        Console.WriteLine(" {0}", " ------------------------------");
        for (p = 1; p <= ns; p++)
        {
          Console.WriteLine("");
          Console.WriteLine("  {0}{1,2}", " Series ", p);
          Console.WriteLine(" {0}", " -----------");
          Console.WriteLine("");                    
          // The same ir count, returned once by g13dl, is printed for every series.
          Console.WriteLine("  {0}{1,6}", " Number of differenced values = ",ir) ;
          Console.WriteLine("");        
          // Eight values per line: a newline follows every eighth value and the last, so ir = 10
          // breaks after values 8 and 10.
          for (i = 1; i <= ir; i++)
          {
             Console.Write(" {0,8:f3}{1}", zd[p - 1, i - 1], 
                           (i % 8 == 0 || i == ir ? "\n" : " ")); 
          }
          Console.WriteLine("");
        }
        
      }
      
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  
    private static string datafile = "ExampleData/g13dle.d";
  }
}
