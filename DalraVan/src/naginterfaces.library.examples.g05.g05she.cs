/*
 * Calls G05.g05sh with n1 = 2 and n2 = 3 to fill five values in r, then prints them. The seeded
 * G05State is checked first because g05sh takes it. A nonzero info from either step prints that
 * code and returns, and any exception is caught with its message printed.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05SHE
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

        int[] seed = new int[1];

        int lseed;
        int n1;
        int n2;

        Console.WriteLine("g05sh Example Program Results");
        Console.WriteLine("");

        // Set embedded pools of size
        n1 = 2;
        n2 = 3;

        // Set the seed
        seed[0] = 1762543;

        //  Initialise the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        G05.G05State state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        // Sized to five, matching the count passed to g05sh and the print loop.
        r = new double[5];

        // Generate five pseudo-random numbers, using hypergeometric distribution.
        G05.g05sh(5,n1,n2,state,r,out info);
        if (info != 0)
        {
          Console.WriteLine("** g05sh failed with ifail = {0,5}",info);
          return;
        }

        // Display the reult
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
