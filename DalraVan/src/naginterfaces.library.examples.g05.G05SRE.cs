/*
 * Fills r with five values from G05.g05sr using df = 1, printing each in an eight-wide,
 * four-decimal field. The G05State is checked before use because g05sr consumes it. Any nonzero
 * info prints the code and ends the run, and exceptions are caught and printed.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05SRE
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
        // The 0.0 here is replaced by 1 before g05sr reads it.
        double df = 0.0;

        int i, lseed;
        int info = 0;
        double[] r;
        int[] seed = new int[1];

        Console.WriteLine("g05sr Example Program Results");
        Console.WriteLine("");

        // Set the degrees of freedom
        df = 1;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }

        // Five slots to match the count passed to g05sr.
        r = new double[5];
        // Generate five random numbers from Students t-distribution
        G05.g05sr(5,df,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sr failed with ifail = {0,5}", info);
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
