/*
 * Builds two simulated series in memory, one with dist N and one with dist T, by calling
 * TalteRia.G05.g05pd with a fixed seed and then adding a constant and regressor terms. Each series
 * goes to TalteRia.G13.g13fa, starting from half the generating values. Estimates, standard errors
 * and generating values are printed side by side. The rcap and vc arrays from g13fa then feed
 * TalteRia.G13.g13fb, and the last pred entry is printed. No data file is read.
 */
using System;

namespace DalraVan
{
  public class G13FAE
  {
    static void Main(string[] args)
    {
      StartExample();
    }

    public static void StartExample()
    {
      try
      {
        double a, x;
        double gamma = 0;
        double asd = 0;
        double berr = 0;
        double cpvar = 0;
        double lgf = 0;
        int dn1 = 0;
        int i = 0;
        int i1 = 0;
        int j = 0;
        int k = 0;
        int m = 0;
        int n = 0;
        int n1 = 0;
        int n3 = 0;
        int ncap = 0;
        int np = 0;
        int p = 0;
        int p2 = 0;
        int pf1 = 0;
        int pp1 = 0;
        bool fcall = false;
        string dist = "";
        int[] seed = new int[1] ;
        bool[] lconst = new bool[2];
        int ifail;
        double[] par = new double[7] ;
        double[,] xx = new double[1500,11];
        double[] r4 = new double[1500];
        double[] rcap = new double[1500];
        double[] vc = new double[1500];
        double[] y = new double[1500];
        double[] v = new double[14];
        double[] predxz = new double[10];
        Console.WriteLine("g13fa Example Program Results");
        Console.WriteLine("");
        dn1 = 0;
        asd = 0.0;
        seed[0] = 111 ;
        j = 1 ;
        n3 = 1 ;
        // The state is created once, before the loop, and both passes share it.
        TalteRia.G05.G05State state = new TalteRia.G05.G05State(j, n3, seed, out ifail) ;
        predxz[0] = 1.5;
        predxz[1] = 2.5;
        predxz[2] = 3.0; 
        // Only columns 0 to 2 of xx are filled. With a = i * 0.01, i = 100 gives a = 1, about
        // 0.599 in column 0, 0.6 in column 1 and 1.0 in column 2.
        for (i = 1; i <= 1500; i++)
        {
          a = (double)i * 0.01;
          xx[i - 1, 0] = 0.01 + 0.7 * Math.Sin(a);
          xx[i - 1, 1] = 0.5 + a * 0.1;
          xx[i - 1, 2] = 1.0;
        }
        for (i1 = 1; i1 <= 2; i1++)
        {
          if (i1 == 1)
          {
            Console.WriteLine("");
            Console.WriteLine(" {0}" ,"Normal distribution");
            Console.WriteLine("");
            dist = "N";
            cpvar = 3.0;
            pp1 = 1;
            pf1 = 0;
            p2 = 1;
            gamma = -0.4;
            m = 0;
            n = 3;
            par[0] = 0.8;
            par[1] = 0.6;
            par[2] = 0.2;
            par[3] = 0.1;
          }
          else
          {
            Console.WriteLine("");
            Console.WriteLine(" {0}" ,"Students T distribution");
            Console.WriteLine("");
            dist = "T";
            dn1 = 4;
            cpvar = 3.0;
            pp1 = 1;
            pf1 = 2;
            m = 1;
            n = 1;
            p2 = 1;
            gamma = -0.2;
            par[0] = 0.1;
            par[1] = 0.2;
            par[2] = 0.3;
          }
          fcall = true;
          TalteRia.G05.g05pd(dist, 1500, m, n, par, gamma, dn1, r4, y, fcall, v, state, out ifail);
          // Adds cpvar when pp1 is 1, plus the first pf1 regressor columns weighted by predxz.
          // Pass N has pf1 = 0, so each y gains exactly 3.0, while pass T adds 3.0 + 1.5 * xx[i,0]
          // + 2.5 * xx[i,1].
          for (i = 1; i <= 1500; i++)
          {
            x = 0.0;
            for (k = 1; k <= pf1; k++)
            {
              x = x + xx[i - 1, k - 1] * predxz[k - 1];
            }
            if (pp1 == 1)
            {
              y[i - 1] = cpvar + x + y[i - 1];
            }
            else
            {
              y[i - 1] = x + y[i - 1];
            }
          }
          // Pass N gives n1 = 4 and np = 4 + 1 + 1 + 0 = 6; pass T gives n1 = 3 and np = 3 + 1 + 1
          // + 2 + 1 = 8.
          n1 = 1 + n + m;
          np = n1 + p2 + pp1 + pf1;
          if (dist == "T")
          {
            np = np + 1;
          }
          double[] pfc = new double[np];
          double[] sc = new double[np];
          double[] sd = new double[np];
          double[,] vfc = new double[np,np];
          lconst[0] = true;
          lconst[1] = true;
          ncap = 200;
          berr = 1.0e-5;
          // pfc holds the n1 par values, then gamma if p2 is 1, then the dn1 entry for T, then
          // cpvar if pp1 is 1, then pf1 regressor coefficients. Each start is half its generating
          // value, except the dn1 entry, which is 0.65 times it.
          for (i = 1; i <= n1; i++)
          {
            pfc[i - 1] = par[i - 1] * 0.5;
          }
          p = n1 + 1;
          if (p2 == 1)
          {
            pfc[p - 1] = gamma * 0.5;
            p = p + 1;
          }
          if (dist == "T")
          {
            pfc[p - 1] = dn1 * 0.65;
            p = p + 1;
          }
          if (pp1 == 1)
          {
            pfc[p - 1] = cpvar * 0.5;
            p = p + 1;
          }
          // lconst[1] is true here, so the regressor entries are not set and keep the zero a new
          // array holds.
          if (!lconst[1])
          {
            for (i = 1; i <= pf1; i++)
            {
              pfc[i + p - 1 - 1] = predxz[i - 1] * 0.5;
            }
          }
          TalteRia.G13.g13fa(dist, y, xx, 1500, m, n, pf1, pp1, p2, np, 
                               pfc, sd, sc, vfc, ref asd, rcap, vc, out lgf, lconst, 
                               ncap, berr, out ifail);
          Console.WriteLine(" {0} {1}", "          Parameter       Standard        ", "Correct");
          Console.WriteLine(" {0} {1}", "          estimates       errors          ", "values");
          Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[0], sd[0], par[0]);
          // Together the two loops print rows 2 to n1 in order after row 1 above, followed by the
          // other blocks in the same order pfc used.
          for (i = 2; i <= n; i++)
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[i - 1], sd[i - 1], par[i - 1]);
          }
          for (i = n + 1; i <= n1; i++)
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[i - 1], sd[i - 1], par[i - 1]);
          }
          p = n1 + 1;
          if (p2 == 1)
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[p - 1], sd[p - 1], gamma);
            p = p + 1;
          }
          if (dist == "T")
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[p - 1], sd[p - 1], (double)dn1);
            p = p + 1;
          }
          if (pp1 == 1)
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[p - 1], sd[p - 1], cpvar);
            p = p + 1;
          }
          for (i = 1; i <= pf1; i++)
          {
            Console.WriteLine("  {0,16:f4}{1,16:f4}{2,16:f4}", pfc[i + p - 1 - 1], sd[i + p - 1 - 1], predxz[i - 1]);
          }
          // p is reused as the length of pred, and only pred[3], the last entry, is printed.
          p = 4;
          double[] pred = new double[p];
          TalteRia.G13.g13fb(1500, p, m, n, pfc, gamma, pred, vc, rcap, out ifail);
          Console.WriteLine("");
          Console.WriteLine("  {0}{1,12:f4}", "Volatility forecast = ", pred[p - 1]);
          Console.WriteLine("");
        }
      }
      catch (Exception ex)
      {
        Console.WriteLine(ex.Message);
        Console.WriteLine("Exception Raised");
      }
    }
  }
}
