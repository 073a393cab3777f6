/*
 * Passes a 4-element mean vector, a 4-by-4 symmetric matrix and a seeded G05State to G05.g05rz,
 * which fills a 10-by-4 array that is printed row by row. Generator setup must succeed before the
 * call, because g05rz reuses that state. A nonzero info from either step prints the code and
 * returns, and any exception is reported by the catch block.
 */
using TalteRia;
using System;

namespace DalraVan
{
  public class G05RZE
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
        int genid;
        int subid;
        int[] seed = new int[1];

        double[,] x;
        double[,] v = new double[4, 4];
        double[] r;
        double[] xmu = new double[4];


        Console.WriteLine("g05rz Example Program Results");
        Console.WriteLine("");

        // Initialize the means and variance-covariance matrix V

        n = 4;
        m = 10;
        x = new double[m,n];
        // For n = 4 the r buffer holds 4 * 5 + 1 = 21 values.
        r = new double[n * (n + 1) + 1];

        // Off-diagonal entries are mirrored, so the matrix is symmetric.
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
        xmu[0] = 1.0;
        xmu[1] = 2.0;
        xmu[2] = -3.0;
        xmu[3] = 0.0;

        // Set the seed
        seed[0] = 1762543;

        // Initialise the generator to a repeatable sequence
        genid = 1;
        subid = 1;
        state = new G05.G05State(genid,subid,seed,out info);

        if (info != 0)
        {
          Console.WriteLine("** Generator initialisation failed with ifail = {0,5}",info);
          return;
        }

        // Use repeatable generator with variate method, to simulate a
        // multi-dimensional random walk.

        int uplo = 2;
        G05.g05rz(uplo,m,n,xmu,v,r,state,x,out info);

        if (info != 0)
        {
          Console.WriteLine("** g05rz failed with ifail = {0,5}",info);
          return;
        }

        for(i = 1; i <= m; i++)
        {
          // Each cell prints as a space, an eight-wide four-decimal field and two trailing spaces,
          // so 1.5 becomes three blanks, 1.5000 and two blanks.
          for ( j = 1; j <= n; j++)
            Console.Write(" {0,8:f4}  ",x[i-1,j-1]);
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
