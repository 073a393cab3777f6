/*
 * Reads a 5 by 4 table of numbers from a data file, prints it, and passes it with per-column
 * flags, values and three column numbers to TalteRia.G02.g02bm. On success it prints means and
 * standard deviations, two 3 by 3 matrices, the smallest per-pair case count and the full 3 by 3
 * grid of per-pair counts. Main may replace the static datafile path before StartExample opens the
 * reader with it. StartExample catches any exception inside it, printing the message and then
 * "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bme

  public class G02BME {
    /// <summary>
    /// Main overrides this only when exactly one command-line argument is given.
    /// </summary>
    static string datafile = "ExampleData/g02bme.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j;
        double[,] corr = new double[3, 3], scp = new double[3, 3], dcount = new double[3, 3], x = new double[5, 4];
        double[] mean = new double[3], std = new double[3], weight = new double[4];
        int[] ivar = new int[3], isx = new int[4];

        Console.WriteLine("g02bm Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // The 20 values are taken in file order and fill x row by row, four per case. Parsing uses
        // InvariantCulture, so the dot is the decimal separator on any locale, and a bad token
        // throws into the catch block.
        for (i = 1; i <= 5; i++)
          for (j = 1; j <= 4; j++)
            x[i - 1, j - 1] = double.Parse(d.Next(), CultureInfo.InvariantCulture);

        // Order matters: ivar[i-1] labels row and column i of every printed 3 by 3 matrix and the
        // i-th mean and standard deviation.
        ivar[0] = 4; ivar[1] = 1; ivar[2] = 2;

        Console.WriteLine(" ");
        Console.WriteLine("  {0}{1,5}", "Number of variables (columns) =", 4);
        Console.WriteLine("  {0}{1,5}", "Number of cases     (rows)    =", 5);
        Console.WriteLine(" ");
        Console.Write(" {0}", "Data matrix is:-");
        Console.Write("\r\n  ");
        for (j = 1; j <= 4; j++)
          Console.Write("{0,10}", j);
        Console.WriteLine(" ");
        for (i = 1; i <= 5; i++) {
          Console.Write("   " + i + "    ");
          for (j = 1; j <= 4; j++) {
            Console.Write(" {0,8:f4}", x[i - 1, j - 1]);
          }
          Console.WriteLine(" ");
        }

        Console.WriteLine(" ");
        Console.WriteLine(" ");

        // Three of the four flags are 1, and each of those columns gets a weight assigned here;
        // weight[2], where isx is 0, keeps its creation value of 0.0.
        isx[0] = 1; isx[1] = 1; isx[2] = 0; isx[3] = 1;
        weight[0] = -1.0; weight[1] = 0.0; weight[3] = 0.0;
        int ncol, ifail;
        // The arrays are references, so mean, std, scp, corr and dcount hold what the call writes;
        // ncol and ifail come back as out values.
        TalteRia.G02.g02bm(5, 4, x, isx, weight, 3, ivar, mean, std, scp, corr, out ncol, dcount, out ifail);
        // Output is printed only for ifail 0; negative and positive non-zero values print
        // different failure lines.
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bm failed with ifail = {0,5}", ifail);
        }
        else if (ifail != 0)
          Console.Write("  {0}{1,5}", "Routine fails, ifail =", ifail);
        else {
          // Finished - print results

          Console.Write(" {0}", "Variable   Mean    St. dev.\n");
          for (i = 1; i <= 3; i++) {
            Console.Write("     {0}  {1,10:f4}{2,10:f4}", ivar[i - 1], mean[i - 1], std[i - 1]);
            Console.WriteLine(" ");
          }
          Console.WriteLine(" ");
          Console.WriteLine(" ");
          Console.Write(" {0}", "Sums of squares and cross-products about zero\n\n");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,13}", ivar[i - 1]);
          Console.WriteLine(" "); Console.WriteLine(" ");

          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", ivar[i - 1]);
            for (j = 1; j <= 3; j++) {
              Console.Write(" \t{0,10:f4}", scp[i - 1, j - 1]);
            }
            Console.WriteLine(" ");
          }
          Console.WriteLine(" ");
          Console.WriteLine(" ");
          Console.Write(" {0}", "Correlation-like coefficients\n\n");
          Console.Write("");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,13}", ivar[i - 1]);
          Console.WriteLine(" ");
          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", ivar[i - 1]);
            for (j = 1; j <= 3; j++) {
              Console.Write(" \t{0,10:f4}", corr[i - 1, j - 1]);
            }
            Console.WriteLine(" ");
          }
          Console.WriteLine(" ");
          Console.WriteLine(" ");
          // ncol is printed as the smallest count, while the dcount grid below lists the count for
          // each pair under the same ivar labels.
          Console.Write("  {0}{1,5}", "Minimum number of cases used for any pair of variables:", ncol);
          Console.WriteLine(" ");
          Console.Write(" {0}", "Numbers used for each pair are:\n\n");
          Console.Write("");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,13}", ivar[i - 1]);
          Console.WriteLine(" ");
          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", ivar[i - 1]);
            for (j = 1; j <= 3; j++) {
              // dcount is a double array, so counts print with four decimals, e.g. 5 shows as
              // "5.0000" right-aligned in 13 characters.
              Console.Write(" {0,13:f4}", dcount[i - 1, j - 1]);
            }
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
