/*
 * Reads a 5 by 4 table of numbers from a data file, prints it, hands it to TalteRia.G02.g02bl
 * together with column selections, per-column flags and values, and prints the means, standard
 * deviations, two 3 by 3 matrices and case count the call returns. Main may replace the data path
 * before it calls StartExample, which reads the static datafile field when it opens the reader.
 * StartExample catches any exception thrown inside it, including a parse failure, and prints the
 * message followed by "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02ble

  public class G02BLE {
    /// <summary>
    /// Main replaces this path when exactly one command-line argument is given; with none, or with
    /// two or more, the default stays.
    /// </summary>
    static string datafile = "ExampleData/g02ble.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j, m, nvar;
        double[,] corr = new double[3, 3], scp = new double[3, 3], x = new double[5, 4];
        double[] mean = new double[3], std = new double[3], weight = new double[4];
        int[] ivar = new int[3], isx = new int[4];

        Console.WriteLine("g02bl Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Fills x row by row, so the file must list values case by case: the first four numbers
        // become row 1, the next four row 2, and so on, 20 values in all. InvariantCulture makes
        // "1.5" parse with a dot whatever the machine locale; a non-numeric token throws and lands
        // in the catch block.
        for (i = 1; i <= 5; i++)
          for (j = 1; j <= 4; j++)
            x[i - 1, j - 1] = double.Parse(d.Next(), CultureInfo.InvariantCulture);

        // The values 4, 1, 2 lie in the 1..4 column numbering printed above the data, and this
        // order is the order used to label entries of mean, std, scp and corr in the output.
        ivar[0] = 4; ivar[1] = 1; ivar[2] = 2;
        nvar = 0;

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
            // {0,8:f4} prints four fixed decimals right-aligned in eight characters, e.g. 2.5
            // becomes "  2.5000".
            Console.Write(" {0,8:f4}", x[i - 1, j - 1]);
          }
          Console.WriteLine(" ");
        }

        Console.WriteLine(" ");
        Console.WriteLine(" ");

        // Elements of weight that are not assigned here keep the 0.0 they got at creation; only
        // indices 1 and 3, where isx is 1, are set.
        isx[0] = 0; isx[1] = 1; isx[2] = 0; isx[3] = 1;
        weight[1] = 0.0; weight[3] = 0.0;
        int ifail;

        // nvar goes in by value as 0; the arrays are references, so mean, std, scp and corr hold
        // whatever the call writes, and m and ifail are read as out values below.
        TalteRia.G02.g02bl(5, 4, x, isx, weight, nvar, 3, ivar, mean, std, scp, corr, out m, out ifail);
        
        // A negative ifail and a positive non-zero one print different messages; results appear
        // only when ifail is 0.
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bl failed with ifail = {0,5}", ifail);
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

          Console.Write(" {0}", "Sums of squares and cross-products about zero\n");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,13}", ivar[i - 1]);
          Console.WriteLine(" ");
          for (i = 1; i <= 3; i++) {
            Console.Write(" {0}", ivar[i - 1]);
            for (j = 1; j <= 3; j++) {
              Console.Write(" \t{0,10:f4}", scp[i - 1, j - 1]);
            }
            Console.WriteLine(" ");
          }
          Console.WriteLine(" ");
          Console.WriteLine(" ");

          Console.Write(" {0}", "Correlation-like coefficients\n");
          Console.Write("    ");
          for (i = 1; i <= 3; i++)
            Console.Write(" {0,11}", ivar[i - 1]);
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
          // {1,5} right-aligns m in five characters.
          Console.WriteLine("  {0}{1,5}", "Number of cases actually used:", m);
        }
      }
      catch (Exception e) {
        Console.WriteLine(e.Message);
        Console.Write("Exception Raised");
      }
    }
  }
}
