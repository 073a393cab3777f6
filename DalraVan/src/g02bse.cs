/*
 * Reads a 9 by 3 table from a data file, prints it, and calls TalteRia.G02.g02bs with flags set
 * for all three columns, a value for each column and nz set to 0. On success it prints sr as the
 * correlation grid, labelled Spearman above the diagonal and Kendall's tau below it. It then
 * prints ncol as the smallest per-pair case count and r as the grid of counts for each pair. Main
 * may swap the data path before StartExample opens the reader; exceptions are caught and printed
 * with "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bse

  public class G02BSE {
    static string datafile = "ExampleData/g02bse.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j, ncol;
        double[,] r = new double[3, 3], sr = new double[3, 3], x = new double[9, 3];
        double[] weight = new double[3];
        int[] isz = new int[3];

        Console.WriteLine("g02bs Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Takes 27 values in file order into x, three per case, row 1 first; InvariantCulture
        // makes the dot the decimal separator.
        for (i = 1; i <= 9; i++)
          for (j = 1; j <= 3; j++)
            x[i - 1, j - 1] = double.Parse(d.Next(), CultureInfo.InvariantCulture);

        Console.WriteLine(" ");
        Console.WriteLine("  {0}{1,5}", "Number of variables (columns) =", 3);
        Console.WriteLine("  {0}{1,5}", "Number of cases     (rows)    =", 9);
        Console.WriteLine(" ");
        Console.Write(" {0}", "Data matrix is:-");
        Console.Write("\r\n ");
        for (j = 1; j <= 3; j++)
          Console.Write(" {0,7} ", j);
        Console.WriteLine(" ");
        for (i = 1; i <= 9; i++) {
          Console.Write(" {0}", i);
          for (j = 1; j <= 3; j++)
            Console.Write(" {0,8:f4}", x[i - 1, j - 1]);
          Console.WriteLine(" ");
        }

        Console.WriteLine(" ");
        Console.WriteLine(" ");

        // Unlike the other programs, every flag here is 1 and all three weights are assigned:
        // 0.99, 9.0 and 0.0.
        isz[0] = 1; isz[1] = 1; isz[2] = 1;
        weight[0] = 0.99; weight[1] = 9.0; weight[2] = 0.0;

        int nz = 0;
        int ifail;
        // Argument order matters: sr comes before ncol and r after it, and the printing below
        // follows that order, with sr shown as correlations and r as counts.
        TalteRia.G02.g02bs(9, 3, x, isz, weight, nz, sr, out ncol, r, out ifail);
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bs failed with ifail = {0,5}", ifail);
        }
        else if (ifail != 0)
          Console.Write("  {0}{1,5}", "Routine fails, ifail =", ifail);
        else {
          // Finished - print results

          Console.WriteLine(" {0}", "Matrix of rank correlation coefficients:");
          Console.WriteLine(" {0}", "Upper triangle -- Spearman's");
          Console.WriteLine(" {0}", "Lower triangle -- Kendall's tau");

          Console.WriteLine(" ");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,10}", i);
          Console.WriteLine(" ");

          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", i);
            // The grid printed here is sr, not r.
            for (j = 1; j <= 3; j++)
              Console.Write(" {0,10:f4}", sr[i - 1, j - 1]);
            Console.WriteLine(" ");
          }

          Console.WriteLine(" ");
          Console.WriteLine(" ");

          Console.Write("  {0}{1,5}", "Minimum number of cases used for any pair of variables:", ncol);
          Console.WriteLine(" ");
          Console.Write(" {0}", "Numbers used for each pair are:\n\n");

          for (i = 1; i <= 3; i++)
            Console.Write(" {0,10}", i);
          Console.WriteLine(" ");

          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", i);
            // The per-pair counts come from r, printed as doubles with four decimals in width ten,
            // e.g. 9 shows as "9.0000".
            for (j = 1; j <= 3; j++)
              Console.Write(" {0,10:f4}", r[i - 1, j - 1]);
            Console.WriteLine(" ");
          }

          Console.WriteLine(" ");
        }
      }
      catch (Exception e) {
        Console.WriteLine(e.Message);
        Console.Write("Exception Raised");
      }
    }
  }
}
