/*
 * Requests five values from G05.g05sc and prints each with four decimals. The G05State must be
 * built and return info 0 before g05sc runs, because the same state is passed in. Any nonzero info
 * prints the code and ends the method, and exceptions are caught and printed.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05SCE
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

        int i, lseed, info = 0;
        double[] r;
        double a, b;
        int[] seed = new int[1];
        Console.WriteLine("g05sc Example Program Results");
        Console.WriteLine(" ");

        // Set B and A
        b = 1.0;
        // g05sc receives b before a, so the call's second argument is 1.0 and its third is 2.0.
        a = 2.0;

        // Set the seed
        seed[0] = 1762543;

        // Initialize the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }

        // Five slots, matching the count of 5 passed to g05sc and the print loop.
        r = new double[5];
        // Generate five random numbers, using Cauchy distribution.
        G05.g05sc(5, b, a, state, r, out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sc failed with ifail = {0,5}",info);
          return;
        }

          // Display the result.
        for ( i = 1; i <= 5; i++)
          Console.WriteLine(" {0,8:f4} ",r[i-1]);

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
