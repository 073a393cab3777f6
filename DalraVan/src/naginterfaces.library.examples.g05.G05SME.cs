using TalteRia;
using System;
using System.Security.Policy;

namespace DalraVan
{
  /// <summary>
  /// Draws five values using avlife and fom and prints them one per line.
  /// </summary>
  public class G05SME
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
        double[] r;
        G05.G05State state;
        double avlife;
        double fom;
        int lseed;
        int[] seed = new int[1];

        Console.WriteLine("g05sm Example Program Results");
        Console.WriteLine("");
        Console.WriteLine("");

        // Set the lifetime of a RC distribution
        avlife = 1;

        // Set the factor of merit for a RC distribution
        fom = 2;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        // A fixed seed makes the five values the same on every run.
        state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }

        r = new double[5];

        // Generate the five pseudo-random numbers from the RC distribution,
        // using the base generator to generate negative binomial numbers.
        G05.g05sm(5,avlife,fom,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sm failed with ifail = {0,5}",info);
          return;
        }


        //Display the solution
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
