using TalteRia;
using System;

namespace DalraVan
{
  /// <summary>
  /// Draws five values using am, ap1 and ap and prints them one per line.
  /// </summary>
  public class G05SPE
  {
    static void Main(string[] args)
    {
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        G05.G05State state;

        int i, lseed;
        int info = 0;
        double[] r;
        double am;
        double ap, ap1;
        int[] seed = new int[1];

        Console.WriteLine("g05sp Example Program Results");
        Console.WriteLine("");

        // Set the parameter M of a triangular distribution
        am = -1;

        // Set the parameter P of the triangular distribution
        ap = 1;
        // ap1 = 0.5 lies between am = -1 and ap = 1.
        ap1 = 0.5;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        // A fixed seed makes the five values repeat on every run.
        state = new G05.G05State(genid, lseed, seed,out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        r = new double[5];

        // Generate five random numbers using move from a triangular distribution.
        G05.g05sp(5,am,ap1,ap,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sp failed with ifail = {0,5}",info);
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
