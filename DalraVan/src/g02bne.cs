/*
 * Reads a 9 by 3 table from a data file, prints it, and calls TalteRia.G02.g02bn with that table
 * and m set to 0. On success it prints x again under the heading "Matrix of ranks" and then the 3
 * by 3 array r, labelled as Spearman above the diagonal and Kendall's tau below it. Main may
 * replace the static data path before StartExample opens the reader. Exceptions inside
 * StartExample are caught and printed with "Exception Raised".
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan {
  // Class for example program g02bne

  public class G02BNE {
    static string datafile = "ExampleData/g02bne.d";

    static void Main(string[] args) {
      if (args.Length == 1)
        datafile = args[0];
      StartExample();
    }

    public static void StartExample() {
      try {
        DataReader d = new DataReader(datafile);
        int i, j, m;
        double[,] r = new double[3, 3], x = new double[9, 3];

        Console.WriteLine("g02bn Example Program Results");

        // first skip some characters

        d.Reset(); d.Reset();
        // Takes 27 values in file order, three per case, filling row 1 first; InvariantCulture
        // fixes the dot as the decimal separator.
        for (i = 1; i <= 9; i++)
          for (j = 1; j <= 3; j++)
            x[i - 1, j - 1] = double.Parse(d.Next(), CultureInfo.InvariantCulture);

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

        // m goes to the call by value, so the call cannot change this local.
        m = 0;
        int ifail;
        // x is passed as a reference and printed again after the call under "Matrix of ranks", so
        // that table shows what the call left in x, which need not match the values printed above.
        TalteRia.G02.g02bn(9, 3, x, m, r, out ifail);
        
        if (ifail < 0) {
          Console.WriteLine(" ");
          Console.WriteLine("** g02bn failed with ifail = {0,5}", ifail);
        }
        else if (ifail != 0)
          Console.Write("  {0}{1,5}", "Routine fails, ifail =", ifail);
        else {
          // Finished - print results

          Console.Write(" {0}", "Matrix of ranks:-");
          Console.WriteLine(" ");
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
          Console.WriteLine(" {0}", "Matrix of rank correlation coefficients:");
          // These lines are only labels: the loop below prints r as one full 3 by 3 grid, with
          // nothing in the code that separates the triangles.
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
