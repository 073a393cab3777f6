/*
 * Reads a 9 by 3 table from a data file, prints it, and calls TalteRia.G02.g02br with per-column
 * flags isz, per-column values weight and nz set to 0. On success it prints the 3 by 3 array r,
 * labelled Spearman above the diagonal and Kendall's tau below it, followed by the case count
 * ncol. Main may replace the static data path before StartExample opens the reader. Any exception
 * inside StartExample is caught and printed with "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bre

  public class G02BRE {
    static string datafile = "ExampleData/g02bre.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j;
        double[,] r = new double[3, 3], x = new double[9, 3];
        int[] isx = new int[9];
        double[] weight = new double[3];
        int[] isz = new int[3];

        Console.WriteLine("g02br Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Fills x row by row from 27 values in file order; parsing uses InvariantCulture, and a
        // bad token throws into the catch block.
        for (i = 1; i <= 9; i++)
          for (j = 1; j <= 3; j++)
            x[i - 1, j - 1] = Double.Parse(d.Next(), CultureInfo.InvariantCulture);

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

        // The flag for column 2 is 0 and its weight is not assigned here, so weight[1] keeps its
        // creation value of 0.0.
        isz[0] = 1; isz[1] = 0; isz[2] = 1;
        weight[0] = 0.99; weight[2] = 0.0;

        int ncol, ifail;
        int nz = 0;
        // nz is passed by value; r and isx are references the call can write, and ncol and ifail
        // come back as out values.
        TalteRia.G02.g02br(9, 3, x, isz, weight, nz, r, out ncol, isx, out ifail);
        // The results block runs only for ifail 0; negative and positive non-zero values each
        // print their own failure line.
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02br failed with ifail = {0,5}", ifail);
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
            for (j = 1; j <= 3; j++)
              Console.Write(" {0,10:f4}", r[i - 1, j - 1]);
            Console.WriteLine(" ");
          }

          Console.WriteLine(" ");
          Console.WriteLine(" ");

          // {1,5} right-aligns ncol in five characters after the label.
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
