/*
 * Reads a 9 by 3 table from a data file, prints it, calls TalteRia.G02.g02bq with m set to 0, and
 * on success prints the 3 by 3 array r, labelled Spearman above the diagonal and Kendall's tau
 * below it. Main may replace the static datafile path before StartExample opens the reader.
 * Exceptions inside StartExample are caught and reported as the message plus "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bqe

  public class G02BQE {
    static string datafile = "ExampleData/g02bqe.d";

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

        Console.WriteLine("g02bq Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Reads 27 values in file order into x, three per case, row 1 first; parsing with
        // InvariantCulture treats the dot as the decimal separator on any machine.
        for (i = 1; i <= 9; i++)
          for (j = 1; j <= 3; j++)
            x[i - 1, j - 1] = double.Parse(d.Next(), CultureInfo.InvariantCulture);

        Console.WriteLine(" ");
        Console.WriteLine("  {0}{1,5}", "Number of variables (columns) =", 3);
        Console.WriteLine("  {0}{1,5}", "Number of cases     (rows)    =", 9);
        Console.WriteLine(" ");
        Console.Write(" {0}", "Data matrix is:-");
        // The header and row labels here use " {0,7} " and " {0}" widths, so the column numbers
        // sit above the f4 values printed in width eight.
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

        int m = 0;
        int ifail;
        // m is passed by value, and only r and ifail are read afterwards; r is a reference, so it
        // holds what the call writes.
        TalteRia.G02.g02bq(9, 3, x, m, r, out ifail);
        // Results print only when ifail is 0; a negative value and a positive non-zero one print
        // different failure lines.
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bq failed with ifail = {0,5}", ifail);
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
        }
      }
      catch (Exception e) {
        Console.WriteLine(e.Message);
        Console.Write("Exception Raised");
      }
    }
  }
}
