/*
 * Creates a G05State from a fixed seed and asks G05.g05sa for five values in r, printing each on
 * its own line. The state is built and checked first, because g05sa takes it as input. Any nonzero
 * info prints that code and stops the run, and exceptions are caught and printed rather than
 * rethrown.
 */
using TalteRia;
using System;
namespace DalraVan
{
  public class G05SAE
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
        double []r;
        int[] seed = new int[1];
        int lseed;

        Console.WriteLine("g05sa Example Program Results");
        Console.WriteLine(" ");
        Console.WriteLine(" ");

        // Set the seed
        seed [0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        G05.G05State state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }

        // r has exactly five slots to match the count of 5 passed to g05sa and the 1..5 print
        // loop.
        r = new double[5];
        // Generate five random numbers using the repeatable
        // base generator
        G05.g05sa(5,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sa failed with ifail = {0,5}", info);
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
