using TalteRia;
using System;
using System.Security.Policy;
namespace DalraVan
{
  /// <summary>
  /// Fills a 10 by 4 array from the library call, using the means in xmu and the symmetric matrix
  /// v, then prints it.
  /// </summary>
  public class G05RYE
  {
    static void Main(string[] args)
    {
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        int info = 0;
        int i, j;
        int lr;
        int m;
        int n;
        int ldx;
        int subid;
        int genid;
        int[] seed = new int[1];
        double[,] x;
        double[,] v = new double[4, 4];
        double[] r;
        double[] xmu = new double[4];
        G05.G05State state;


        Console.WriteLine("g05ry Example Program Results");
        Console.WriteLine("");
        Console.WriteLine("");

        // Initialize the means and variance-covariance matrix V

        n = 4;
        m = 10;
        x = new double[m, n];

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
        // xmu holds one mean per column, so its length 4 equals n and the order of v.
        xmu[0] = 1.0;
        xmu[1] = 2.0;
        xmu[2] = -3.0;
        xmu[3] = 0.0;

        // Skip ten gaussian variates using repeatable generator with variate method
        ldx = 10;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the base generator to a repeatable sequence
        genid = 1;
        subid = 1;

        // The output is only repeatable because the seed and generator id are fixed.
        state = new G05.G05State(genid,subid,seed,out info);


        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}", info);
          return;
        }
        // Calculate the size of array R
        lr = n * (n + 1) + 2;
        r = new double[lr];
        // Use repeatable generator with variate method, to factor V.
        int uplo = 2;
        // m and n must match x's bounds of 10 by 4. ldx is 10, the same as m.
        G05.g05ry(uplo,m,ldx,n,xmu,v,r,state,x,out info);

        if (info != 0)
        {
          Console.WriteLine("** g05ry failed with ifail = {0,5}", info);
          return;
        }

        // Print out the N-order array X
        for (i = 1; i <= m; i++)
        {
          for (j = 1; j <= n; j++)
            Console.Write(" {0, 10:f4}", x[i - 1, j - 1]);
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
