using TalteRia;
using System;

namespace DalraVan
{
  /// <summary>
  /// Fills a 10 by 4 array from the library call, using the 4 by 4 matrix v, and prints it row by
  /// row.
  /// </summary>
  public class G05RCE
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

        int info = 0;
        int i, j;
        int m;
        int n;
        int ldx;
        int lr;
        int genid;
        int subid;
        int[] seed = new int[1];
        double[,] x;
        double[,] v = new double[4, 4];
        double[] r;


        Console.WriteLine("g05rc Example Program Results");
        Console.WriteLine("");

        // Initialize the variance-covariance matrix V.

        n = 4;
        m = 10;
        x = new double[m,n];

        // v is filled symmetrically, so v[a,b] equals v[b,a] for every pair set here. The diagonal
        // entries are all positive.
        v[0, 0] = 1.69;
        v[0, 1] = 0.39;
        v[0, 2] = -1.86;
        v[0, 3] = 0.07;
        v[1, 0] = 0.39;
        v[1, 1] = 98.01;
        v[1, 2] = -7.07;
        v[1, 3] = -0.71;
        v[2, 0] = -1.86;
        v[2, 1] = -7.07;
        v[2, 2] = 11.56;
        v[2, 3] = 0.03;
        v[3, 0] = 0.07;
        v[3, 1] = -0.71;
        v[3, 2] = 0.03;
        v[3, 3] = 0.01;

        // Skip ten gaussian variates using repeatable generator with variate method
        ldx = 10;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the base generator to a repeatable sequence
        genid = 1;
        subid = 1;

        // With the same generator id, subid and seed, every run prints the same numbers.
        state = new G05.G05State(genid, subid, seed, out info);

        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        // Calculate the size of array r
        lr = n * (n + 1) + 2;
        r = new double[lr];

        // Use repeatable generator with variate method, to factor V
        int uplo = 2;
        // m and n must agree with the bounds of x, which is 10 by 4. ldx is 10 as well.
        G05.g05rc(uplo,m,ldx,n,v,r,state,x,out info);

        if (info != 0)
        {
          Console.WriteLine("** g05rc failed with ifail = {0,5}",info);
          return;
        }


        // Print out the N-order array X
        for(i = 1; i <= m; i++)
        {
          for ( j = 1; j <= n; j++)
            Console.Write("{0,10:f4}",x[i-1,j-1]);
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
