/*
 * Fills r with five values from G05.g05sf using df = 1, then prints them. The G05State is created
 * and checked before g05sf because the call consumes it. A nonzero info stops the run after
 * printing the code, and exceptions are caught and printed.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05SFE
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

        // The 0.0 start is overwritten by df = 1 before any use.
        double df = 0.0;
        int i, lseed, info = 0;
        double[] r;

        int[] seed = new int[1];

        Console.WriteLine("g05sf Example Program Results");
        Console.WriteLine("");

        // Set degrees of freedom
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

        // Generate five pseudo-random numbers from
        //   a Chi-squared distribution
        r = new double[5];
        // The five results are later printed with the custom 0.0000 pattern, unpadded, so 2.5
        // shows as 2.5000 between single spaces.
        G05.g05sf(5,df,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sf failed with ifail = {0,5}",info);
          return;
        }

         // Display the result
        for ( i = 1; i <= 5; i++)
          Console.WriteLine(" {0:0.0000} ",r[i-1]);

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
