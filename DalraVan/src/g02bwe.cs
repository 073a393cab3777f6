/*
 * Reads the same header and data layout as the g02bu example and calls g02bu to fill r. It then
 * passes only m and r to g02bw and prints r as the correlation matrix. The order matters, because
 * g02bw is reached only after g02bu returns 0. For g02bw, ifail 2 still prints the matrix after a
 * note that some variances are zero; any other nonzero value prints only the failure line.
 */
using System;
using TalteRia;
using System.Globalization;
  
namespace DalraVan
{
  public class G02BWE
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
        double sumwt = 0.0;
        int   i, j, m, n;
        int   ifail;
        
        string mean = "";
        string weight = "";

        Console.WriteLine("g02bw Example Program Results");

        data.Reset();
        try
        {
          data.Reset();
          mean    = data.Next();
          weight  = data.Next();
          m     = int.Parse(data.Next());
          n    = int.Parse(data.Next());
        }
        catch
        {
          return;
        }

        // r is the one array shared by both routine calls. xbar and sumwt are filled by g02bu but
        // never printed.
        double[] r = new Double[(m * m + m) / 2];
        double[] xbar = new Double[m];
        double[]  wt =  new Double[n];
        double[,] x = new Double[n, m];   
        
        // If m or n is zero, all reading is skipped; negative values have already thrown on
        // allocation above.
        if ( m >= 1 && n >= 1 )
        {
          data.Reset();
          for(i=1; i <= n; i++)
            wt[i-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
          
          // Weights are read before this reset, and here the n by m values are read row by row.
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
              
            // Only m and r are passed, so the correlation matrix printed below comes from the same
            // r array.
            TalteRia.G02.g02bw(m, r, out ifail);
            
            if ( ifail == 0 )
            {
              Console.WriteLine(" ");
              TalteRia.X04.x04cc("Upper","Non-unit",m,r,"Correlation matrix",out ifail);
            }
            else if ( ifail == 2 )
            {
              Console.WriteLine(" ");
              Console.Write(" {0}"," NOTE: some variances are zero");
              Console.WriteLine(" ");
              TalteRia.X04.x04cc("Upper","Non-unit",m,r,"Correlation matrix",out ifail);
            }
            else
            {
                Console.WriteLine(" ");
              Console.WriteLine("** g02bw failed with ifail = {0,5}",ifail);
            }
          }
          else
          {
            Console.WriteLine(" ");
            Console.WriteLine("** g02bu failed with ifail = {0,5}",ifail);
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
     
     static string datafile = "ExampleData/g02bwe.d";
  }
}
