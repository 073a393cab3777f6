/*
 * Reads nop and l, then l * nop * nop coefficients, and passes them to TalteRia.G13.g13dx. It
 * prints nop * l rows from the rr, ri and rmod outputs as complex numbers with a modulus. Main can
 * swap the data path with one argument.
 */
using System;
using System.Globalization;

namespace DalraVan
{
  public class G13DXE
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
        int j = 0;
        int l = 0;
        int jfail = 0;
        TalteRia.DataReader reader = 
           new TalteRia.DataReader(datafile);
        Console.WriteLine("g13dx Example Program Results");
        reader.Reset();
        reader.Reset();
        int nop = int.Parse(reader.Next());
        l = int.Parse(reader.Next());
        // nop = 2, l = 3 gives 12 coefficients and 6 output rows.
        int nmop = l * nop * nop;
        double[] coef_ = new double[nmop];
        reader.Reset();
        for (j = 1; j <= nmop; j++)
          coef_[j - 1] = double.Parse(reader.Next(), 
                                      CultureInfo.InvariantCulture);
        double[] ri = new double[nop * l];
        double[] rmod = new double[nop * l];
        double[] rr = new double[nop * l];
        TalteRia.G13.g13dx(nop, l, coef_, rr, ri, rmod, out jfail);
        Console.WriteLine("");
        Console.WriteLine(" {0}", "        Eigenvalues       Moduli");
        Console.WriteLine(" {0}", "        -----------       ------");
        // The sign before the imaginary part follows ri, and only its magnitude is printed: ri =
        // -0.5 prints "- 0.500 i", while ri = 0 prints with a plus.
        for (j = 1; j <= nop * l; j++)
        {
          if (ri[j - 1] >= 0.0)
            Console.WriteLine("{0,10:f3}  + {1,6:f3} i  {2,8:f3}",
                              rr[j - 1], ri[j - 1], rmod[j - 1]);
          else
            Console.WriteLine("{0,10:f3}  - {1,6:f3} i  {2,8:f3}",
                              rr[j - 1], -ri[j - 1], rmod[j - 1]);
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  
    private static string datafile = "ExampleData/g13dxe.d";
  }
}
