/*
 * Calls G05.g05sn with two arguments of 5 to fill the five-element r from a seeded G05State, and
 * prints each value with four decimals. The generator is checked first because g05sn takes that
 * same state. A nonzero info from either call prints the code and returns, and any exception is
 * caught and printed instead of propagating.
 */
using TalteRia;
using System;

namespace DalraVan
{
   public class G05SNE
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

        int[] seed = new int[1];

        Console.WriteLine("g05sn Example Program Results");
        Console.WriteLine("");
        Console.WriteLine("");

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        // Five entries, matching the count passed to g05sn and the print loop.
        r = new double[5];

        // Generate five psudo random numbers using the standard Normal distribution
        G05.g05sn(5,5,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sn failed with ifail = {0,5}",info);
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
