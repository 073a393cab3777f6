using TalteRia;
using System;

namespace DalraVan
{
  /// <summary>
  /// Draws five values using the arrays p and xa, each of length 3, and prints them.
  /// </summary>
  public class G05SGE
  {
    static void Main(string[] args)
    {
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        int i;
        int info = 0;

        double[] p;
        double[] xa;
        double[] r;
        int lseed;
        int[] seed = new int[1];

        Console.WriteLine("g05sg Example Program Results");
        Console.WriteLine("");
        Console.WriteLine("");

        // Set the input argument P to contain the categorical density
        p = new double[3];
        // The entries 1, 5 and 2 add up to 8.
        p[0] = 1.0;
        p[1] = 5.0;
        p[2] = 2.0;

        // Set the input argument XA to contain the permutation
        xa = new double[3];
        // The entries 0.5, 0.3 and 0.2 add up to 1.0.
        xa[0] = 0.5;
        xa[1] = 0.3;
        xa[2] = 0.2;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        // A fixed seed makes the five values repeat on every run.
        G05.G05State state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        r = new double[5];

        // Generate the five psedo-randaom events
        G05.g05sg(5,3,p,xa,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sg failed with ifail = {0,5}",info);
          return;
        }

        // Display the result
        for ( i = 1; i <= 5; i++)
          Console.WriteLine(" {0,8:f4}",r[i-1]);

        Console.WriteLine("");
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  }
}
