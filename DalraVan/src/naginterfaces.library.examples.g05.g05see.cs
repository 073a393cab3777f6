/*
 * Fills a four-element vector with 2, seeds a G05State and passes both to G05.g05se, which writes
 * a 5-by-4 array that is printed one row per line. The state is checked before the call since
 * g05se consumes it. A nonzero info at either step prints the code and returns.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05SEE
  {
    static void Main(string[] args)
    {
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        int i, j;
        int info = 0;
        double[] v;
        double [,]r;
        int lseed;
        int []seed = new int[1];

        Console.WriteLine("g05se Example Program Results");
        Console.WriteLine("");
        Console.WriteLine("");

        // Set vector of variances.
        v = new double[4];
        // The loop runs i = 1..4 and writes v[0]..v[3], so every entry is 2.
        for (i = 1; i <= 4; i++)
          v[i-1] = 2;

        // Set the seed
        seed[0] = 1762543;

        // Initillize the generator to a repeatable sequence
        int genid = 1;
        lseed = 1;
        G05.G05State state = new G05.G05State(genid, lseed, seed, out info);
        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }


        // Five rows and four columns, matching the 5 and 4 passed to g05se and the nested print
        // loops.
        r = new double[5,4];
        // Generate five x 4 pseudo-random numbers
        G05.g05se(5,4,v,state,r,out info);

        if (info != 0)
        {
          Console.WriteLine("** g05se failed with ifail = {0,5}",info);
          return;
        }

        // Display the result
        for ( i = 1; i <= 5; i++)
        {
          for ( j = 1; j <= 4; j++)
            Console.Write(" {0,8:f4}",r[i-1,j-1]);

          Console.WriteLine("");
        }
      }
      catch (Exception e)
      {
        Console.WriteLine(e.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  }
}
