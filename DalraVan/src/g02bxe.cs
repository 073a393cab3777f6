/*
 * Reads a weight flag, then n and m, then n data lines. Each line holds m values, plus a trailing
 * weight when the flag is W or w. Everything goes to g02bx with full m by m output arrays. On
 * ifail 0 or 5 it prints zbar as the means, sd as the standard deviations and r as the correlation
 * matrix; for 5 it adds a note that some variances are zero. cjt is filled by the call but never
 * printed.
 */
using System;
using TalteRia;
using System.Globalization;
  
namespace DalraVan
{
  public class G02BXE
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
        int  i, j, m, n;
        int  ifail;
        
        string weight = "";
        
        Console.WriteLine("g02bx Example Program Results");
        
        data.Reset();
        data.Reset();
        // The header reads have no inner try here, so a bad token goes straight to the outer
        // catch, which prints the exception message.
        weight  = data.Next();
        n     = int.Parse(data.Next());
        m    = int.Parse(data.Next());
       
        double[,] cjt = new Double[m, m];
        double[] sd = new Double[m];
        double[,] r = new Double[m, m]; 
        double[] wt =  new Double[n];
        double[] zbar = new Double[m];
        double[,] z = new Double[n, m]; 
        
        // n must be greater than 1 here, not just at least 1.
        if ( m >= 1 && n > 1 )
        {
          // The string comparison is ordinal and case-sensitive, so both cases are tested. Any
          // other flag reads no weight column and leaves wt at its default zeros.
          if ( weight == "W" || weight == "w" )
          {
            for(i=1; i <= n; i++)
            {
              data.Reset();
              for (j=1; j <= m; j++)
                z[i-1, j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
                
              // The weight is the token after the row's m values, so with m = 3 it is the line's
              // fourth token.
              wt[i-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
            }
            
          }
          else
          {
            for(i=1; i <= n; i++)
            {
              data.Reset();
              for (j=1; j <= m; j++)
                z[i-1, j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
            }
          }

          TalteRia.G02.g02bx(weight,n,m,z,wt,
                          zbar,sd,cjt,r,out ifail);
          // ifail 5 is treated as a warning, and the means, deviations and matrix are still
          // printed.
          if ( ifail == 0 || ifail == 5 )
          {            
            Console.WriteLine(" ");
            Console.Write(" {0}","     Means");
            Console.WriteLine(" ");
            
            for (j = 1; j <= m; j++)
              Console.Write(" {0,10:f4}",zbar[j-1]);
            
            Console.WriteLine(" ");
            Console.WriteLine(" ");
              
            Console.Write(" {0}","     Standard deviations");
            Console.WriteLine(" ");
            
            for (j = 1; j <= m; j++)
              Console.Write(" {0,10:f4}",sd[j-1]);
            
            Console.WriteLine(" ");
            
            if ( ifail == 5 )
            {
              Console.WriteLine(" ");
              Console.Write(" {0}"," NOTE: some variances are zero");
            }
          
            Console.WriteLine(" ");
            // r is a full two-dimensional m by m array here, so both dimensions are passed.
            TalteRia.X04.x04ca("Upper","Non-unit",m,m,r,"     Correlation matrix",out ifail );
            Console.WriteLine(" ");
          }
          else
          {
            Console.WriteLine(" ");
            Console.WriteLine("** g02bx failed with ifail = {0,5}",ifail);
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
     
     static string datafile = "ExampleData/g02bxe.d";
  }
}
