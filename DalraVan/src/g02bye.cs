/*
 * Reads n and m and an unweighted n by m data block, runs g02bx to get cjt and r, and prints r as
 * the correlation matrix. It then reads pu, pv and m integers into intvar and passes them with cjt
 * and r to g02by. Afterwards r is printed with pu rows and pu columns as the partial correlation
 * matrix. g02by runs only after g02bx returns 0, because it takes that call's cjt and r.
 */
using System;
using TalteRia;
using System.Globalization;

namespace DalraVan
{
  public class G02BYE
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
        int  i, j, n, m;
        int  ifail;
        
        Console.WriteLine("g02by Example Program Results");
        data.Reset();
        data.Reset();
        n     = int.Parse(data.Next());
        m    = int.Parse(data.Next());
      
        int pu, pv;
        double[,] cjt = new Double[m, m];
        double[,] r = new Double[m, m];
        double[] sd = new Double[m];
        double[] wt = new Double[n];
        double[,] z = new Double[n, m]; 
        double[] zbar = new Double[m];
        int[] intvar = new Int32[m];
        
        // When m or n is zero, nothing more is printed after the title, since this test has no
        // else branch.
        if ( m >= 1 && n >= 1 )
        {
          data.Reset();
          for(i=1; i <= n; i++)
          {
            for(j=1; j <= m; j++)
              z[i-1, j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
          }
            
          // The flag is the literal "U" and no weights are read, so wt goes in with all zeros.
          TalteRia.G02.g02bx("U",n,m,z,wt,
                          zbar,sd,cjt,r,out ifail);
          if ( ifail == 0 )
          {
          Console.WriteLine(" ");
          TalteRia.X04.x04ca("Upper","Non-unit",m,m,r,"Correlation matrix",out ifail);
                       
          data.Reset();
          // pu and pv are read only after the first call succeeds, from the tokens that follow the
          // data block.
          pu = int.Parse(data.Next());
          pv  = int.Parse(data.Next());
          data.Reset();
          // intvar takes exactly m integers, one for each column of z.
          for (j=1; j <= m; j++)
            intvar[j-1] = int.Parse(data.Next());
          
          TalteRia.G02.g02by(m,pu,pv,intvar,cjt,
                          r,out ifail);
  
          if ( ifail == 0 )
          {
              Console.WriteLine(" ");
              // pu sets both printed dimensions, and "Unit" is passed here where the earlier print
              // passes "Non-unit".
              TalteRia.X04.x04ca("Upper","Unit",pu,pu,r,"Partial Correlation matrix",out ifail );
          }
          else
          {
            Console.WriteLine(" ");
            Console.WriteLine("** g02by failed with ifail = {0,5}",ifail);
          }
          }
          else
          {
            Console.WriteLine(" ");
            Console.WriteLine("** g02bx failed with ifail = {0,5}",ifail);
          }
        }
      }
      catch ( Exception e )
      {
         Console.WriteLine(e.Message);
         Console.Write("Exception Raised");
      }
     }
     
     static string datafile = "ExampleData/g02bye.d";
  }
}
