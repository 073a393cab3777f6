/*
 * Reads a 9 by 3 table from a data file, prints it, and calls TalteRia.G02.g02bp with per-column
 * flags isz, per-column values weight and nz set to 0. On success it prints x again as ranks
 * beside an In/Out column taken from isx, then the 3 by 3 array r labelled Spearman above the
 * diagonal and Kendall's tau below it, and the case count ncol. Main may swap the data path before
 * StartExample opens it. Any exception inside StartExample is caught and printed with "Exception
 * Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bpe

  public class G02BPE {
    static string datafile = "ExampleData/g02bpe.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j, ncol;
        double[,] r = new double[3, 3], x = new double[9, 3];
        int[] isx = new int[9];
        double[] weight = new double[3];
        int[] isz = new int[3];

        Console.WriteLine("g02bp Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Fills x row by row from 27 values in file order; a token that does not parse under
        // InvariantCulture throws into the catch block.
        for (i = 1; i <= 9; i++)
          for (j = 1; j <= 3; j++)
            x[i - 1, j - 1] = Double.Parse(d.Next(), CultureInfo.InvariantCulture);

        Console.WriteLine(" ");
        Console.WriteLine("  {0}{1,5}", "Number of variables (columns) =", 3);
        Console.WriteLine("  {0}{1,5}", "Number of cases     (rows)    =", 9);
        Console.WriteLine(" ");
        Console.Write(" {0}", "Data matrix is:-");
        Console.Write("\r\n  ");
        for (j = 1; j <= 3; j++)
          Console.Write("{0,10}", j);
        Console.WriteLine(" ");
        for (i = 1; i <= 9; i++) {
          Console.Write("   " + i + "    ");
          for (j = 1; j <= 3; j++)
            Console.Write(" {0,8:f4}", x[i - 1, j - 1]);
          Console.WriteLine(" ");
        }

        Console.WriteLine(" ");
        Console.WriteLine(" ");

        // weight[1] is not assigned, so it keeps the 0.0 from array creation; the flag for that
        // column is 0.
        isz[0] = 1; isz[1] = 0; isz[2] = 1;
        weight[0] = 0.99; weight[2] = 0.0;

        int nz = 0;
        int ifail;
        // isx has one slot per case (9) and is filled by the call; x, r, ncol and ifail are also
        // read back after it.
        TalteRia.G02.g02bp(9, 3, x, isz, weight, nz, r, out ncol, isx, out ifail);
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bp failed with ifail = {0,5}", ifail);
        }
        else if (ifail != 0)
          Console.Write("  {0}{1,5}", "Routine fails, ifail =", ifail);
        else {
          // Finished - print results

          Console.Write(" {0}", "Matrix of ranks:-");
          Console.WriteLine(" ");
          Console.WriteLine(" {0}", "(1 in the column headed In/Out indicates the case was included,");
          Console.WriteLine(" {0}", " 0 in the column headed In/Out indicates the case was omitted.)");
          Console.WriteLine(" ");
          Console.Write(" {0}", "Case   In/Out");
          for (j = 1; j <= 3; j++)
            Console.Write(" {0,8}", j);
          Console.WriteLine(" ");

          for (i = 1; i <= 9; i++) {
            // Each row shows the case number in three characters and its isx entry in seven, under
            // "Case   In/Out", followed by that row of x.
            Console.Write(" {0, 3} {1, 7}", i, isx[i - 1]);
            for (j = 1; j <= 3; j++)
              Console.Write(" {0,10:f4}", x[i - 1, j - 1]);
            Console.WriteLine(" ");
          }

          Console.WriteLine(" ");
          Console.WriteLine(" ");

          Console.WriteLine(" {0}", "Matrix of rank correlation coefficients:");
          Console.WriteLine(" {0}", "Upper triangle -- Spearman's");
          Console.WriteLine(" {0}", "Lower triangle -- Kendall's tau");

          Console.WriteLine(" ");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,10}", i);
          Console.WriteLine(" ");

          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", i);
            for (j = 1; j <= 3; j++)
              Console.Write(" {0,10:f4}", r[i - 1, j - 1]);
            Console.WriteLine(" ");
          }

          Console.WriteLine(" ");
          Console.WriteLine(" ");

          // ncol is printed under "Number of cases actually used".
          Console.WriteLine("  {0}{1,5}", "Number of cases actually used:", ncol);
        }
      }
      catch (Exception e) {
        Console.WriteLine(e.Message);
        Console.Write("Exception Raised");
      }
    }
  }
}
