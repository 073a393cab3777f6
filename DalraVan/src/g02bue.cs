/*
 * Reads mode and weight strings, then m and n, then n weights and n rows of m values, and passes
 * them all at once to g02bu. On ifail 0 it prints xbar as the means, echoes the weights, and
 * prints r as the packed upper-triangular sums of squares and cross-products. When sumwt exceeds
 * 1, it also prints r scaled by 1/(sumwt-1) through f06fd as the variance matrix.
 */
using System;
using TalteRia;
using System.Globalization;

namespace DalraVan
{
  public class G02BUE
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
        double sumwt, var;
        int    i, j, m, irank, n;
        int    ifail;
        
        string mean = "";
        string weight = "";
        
        Console.WriteLine("g02bu Example Program Results");
        
        data.Reset();
        try
        {
          data.Reset();
          mean    = data.Next();
          weight  = data.Next();
          m       = int.Parse(data.Next());
          n       = int.Parse(data.Next());
        }
        catch
        {
          // A bad or absent header token ends the run after the title. The return also keeps m and
          // n definitely assigned after the try.
          return;
        }

        // m(m+1)/2 slots hold an m by m upper triangle, so m = 4 gives 10. A negative m or n
        // throws here, before the range test, into the outer catch.
        double[] r = new Double[(m * m + m) / 2];
        double[] rvar = new Double[(m * m + m) / 2];
        double[] xbar = new Double[m];
        double[]  wt =  new Double[n];
        double[,] x = new Double[n, m];   
        
        if ( m >= 1 && n >= 1 )
        {
          // All n weights are read first, and the data values come after the next reset.
          data.Reset();
          for(i=1; i <= n; i++)
            wt[i-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
          
          data.Reset();
          for(i=1; i <= n; i++)
          {
            for(j=1; j <= m; j++)
              x[i-1, j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
          }  
          
          TalteRia.G02.g02bu(mean,weight,n,m,x,wt,out sumwt,      
                          xbar,r,out ifail);
          if ( ifail == 0 )
          {  
            Console.WriteLine(" ");
            Console.Write(" {0}","Means\n\n");
                 
            for(j=1; j <= m; j++)
              Console.Write(" {0,10:f4}",xbar[j-1]);
           
            Console.WriteLine(" ");
            Console.WriteLine(" ");
              
            Console.Write(" {0}", "Weights\n\n");
           
            for(i=1; i <= n; i++)
              Console.Write(" {0,10:f4}",wt[i-1]);
          
            Console.WriteLine(" ");
            Console.WriteLine(" ");
            TalteRia.X04.x04cc("Upper","Non-unit",m,r,"Sums of squares and cross-products",out ifail);

            if (sumwt  > 1.0)
            {
              // This only runs when sumwt > 1, so the factor is finite and positive; sumwt = 11
              // gives 0.1.
              var = 1.0/(sumwt  - 1.0);
              irank = m * (m+1)/2;
              TalteRia.F06.f06fd(irank,var,r,1,rvar,1,out ifail);
              Console.WriteLine(" ");
              TalteRia.X04.x04cc("Upper","Non-unit",m,rvar,"Variance matrix",out ifail);
            }
          }
          else
          {
              Console.WriteLine(" ");
             Console.WriteLine("** g02bu failed with ifail = {0,5}", ifail);
          }
        }
        else
          Console.Write("  {0}{1,6}{2}{3,6}","M or N is too large. M =",m,", N =",n);
      }
      catch ( Exception e )
      {
         Console.WriteLine(e.Message);
         Console.Write("Exception Raised");
      }
     }
      
     static string datafile = "ExampleData/g02bue.d";
  }
}
