/*
 * Draws five values from G05.g05sb with both shape arguments set to 2.0 and prints them one per
 * line. The G05State it needs is created and checked first, since g05sb consumes it. A nonzero
 * info from either call prints the code and returns without output, and an exception anywhere is
 * caught and its message printed.
 */
using TalteRia;
using System;

namespace DalraVan
{
   public class G05SBE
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
        double a,b;
        int i;
        int info = 0;
        double[] r;
        int lseed;
        int[] seed = new int[1];

        Console.WriteLine("g05sb Example Program Results");
        Console.WriteLine(" ");

        // Set A and B
        a = 2.0;
        b = 2.0;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        state = new G05.G05State(genid, lseed,seed,out info);
        if (info != 0)
        {
          Console.WriteLine( "** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        // Sized to five so it matches the count passed to g05sb and the print loop bound.
        r = new double[5];

        // Generate five random numbers, using beta distribution
        G05.g05sb(5,a,b,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sb failed with ifail = {0,5}",info);
          return;
        }

        // Display the result.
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
