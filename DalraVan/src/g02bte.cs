/*
 * Reads a header of a mode string, a variable count m, an observation count n and a print interval
 * pr, then feeds the observations to g02bt one at a time. The same sumwt, xbar and r are passed on
 * every call, so their values carry from one observation to the next. At chosen observations it
 * prints xbar as the means and r as a packed upper-triangular sums of squares and cross-products
 * matrix. Once sumwt exceeds 1, it also prints r scaled by 1/(sumwt-1) through f06fd as the
 * variance matrix. The first nonzero ifail from g02bt ends the loop.
 */
using System;
using TalteRia;
using System.Globalization;
  
namespace DalraVan
{
  public class G02BTE
  {
     static void Main(string[] args)
     {
       if (args.Length == 1)
       datafile = args[0];
       
       StartExample();   
     }
     
     public static void StartExample()
     {
      try
      {
        DataReader data = new DataReader(datafile);
        double wt, sumwt, rank;
        int    obs, j, irank, m, n, pr;
        int    ifail;
        
        string mean = "";
        // sumwt must start at zero because it goes by ref into each g02bt call and keeps its value
        // between observations.
        sumwt = 0.0e0;

        Console.WriteLine("g02bt Example Program Results");
        data.Reset();
        
        try
        {
          data.Reset();
          mean  = data.Next();
          m     = int.Parse(data.Next());
          n     = int.Parse(data.Next());
          pr    = int.Parse(data.Next());
        }
        catch
        {
           // Any missing or unparsable header token ends the run right after the title. The return
           // also lets m, n and pr count as definitely assigned below.
           return;
        }

        double[] w = new Double[m];
        // An m by m upper triangle needs m(m+1)/2 slots, so m = 3 gives 6. A negative m makes
        // these allocations throw before the m >= 1 test, and the outer catch handles it.
        double[] r = new Double[(m * m + m) / 2];
        double[] xbar = new Double[m];   
        double[] xbarex = new Double[(m * m + m) / 2];
        
        if ( m >= 1 )
        {
          for (obs = 1; obs <= n; obs++)
          {
            data.Reset();
            wt = double.Parse(data.Next(), CultureInfo.InvariantCulture);
            
            // Each observation's line is its weight followed by m values, so with m = 3 there are
            // four tokens.
            for(j=1; j <= m; j++)
              w[j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
              
            TalteRia.G02.g02bt(mean,m, wt, w, 1, ref sumwt, xbar, r,     
                            out ifail);

            if ( ifail == 0 )
            {  
              // With n = 5 and pr = 2, output follows observations 2, 4 and 5. A pr of zero throws
              // DivideByZeroException into the outer catch.
              if ( (obs % pr == 0) || (obs == n) )
              {
                Console.WriteLine(" ");
                Console.WriteLine(" {0}","---------------------------------------------");
                Console.WriteLine("  {0}{1,4}{2}{3,13:f4}","Observation: ",obs,"      Weight = ",wt);
                Console.WriteLine(" {0}","---------------------------------------------");
                Console.WriteLine(" ");
                Console.WriteLine(" {0}","Means");

                for (j = 1; j <= m; j++)
                  Console.Write(" {0,10:f4}",xbar[j-1]);          
                Console.WriteLine(" ");
               
                Console.WriteLine(" ");
                TalteRia.X04.x04cc("Upper","Non-unit",m,r,"Sums of squares and cross-products",out ifail);

                if (sumwt  > 1.0)
                {
                  // The sumwt > 1 guard keeps the divisor positive, and sumwt = 5 gives a factor
                  // of 0.25.
                  rank = 1.0/(sumwt  - 1.0);
                  irank = m*(m+1)/2;

                  TalteRia.F06.f06fd(irank,rank,r,1,xbarex,1,out ifail);
                  Console.WriteLine(" ");
                  TalteRia.X04.x04cc("Upper","Non-unit",m,xbarex,"Variance matrix",out ifail);
                }
              }
            }
            else
            {
              Console.WriteLine(" ");
              Console.WriteLine("** g02bt failed with ifail = {0,5}",ifail);
              break;
            }
          }
        }
        else
          Console.Write("  {0}{1,5}","M is too large. M =",m);
      }
      catch ( Exception e ) 
      {
         Console.WriteLine(e.Message);
         Console.Write("Exception Raised");
      }
     }
     
     static string datafile = "ExampleData/g02bte.d";
  }
}
