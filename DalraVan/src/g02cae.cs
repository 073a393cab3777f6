/*
 * Reads eight pairs of values, echoes them as a table, passes them to g02ca and prints the
 * 20-element result b by fixed positions. b[0] to b[4] are labelled as means, standard deviations
 * and the correlation. The coefficient lines use b[5], b[7] and b[9], and the constant lines use
 * b[6], b[8] and b[10], so the two groups are interleaved rather than consecutive. b[11] to b[19]
 * fill the analysis of regression table. Negative and positive ifail values print different
 * failure lines, and b is printed only when ifail is 0.
 */
using System;
using TalteRia;
using System.Globalization;

namespace DalraVan
{
  public class G02CAE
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
        int    j;
        int    ifail;
        
        double[] b     = new double[20];
        double[] datax = new double[8];
        double[] datay = new double[8];
        
        Console.WriteLine("g02ca Example Program Results");

        data.Reset();
        data.Reset();
        // Each pair is read x first and then y, so the data must supply 16 numbers in alternating
        // order.
        for (j = 1; j <= 8; j++)
        {
          datax[j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture);
          datay[j-1] = double.Parse(data.Next(), CultureInfo.InvariantCulture); 
        }

        Console.WriteLine(" ");
        Console.WriteLine(" {0}"," Case     Independent     Dependent");
        Console.Write(" {0}","number     variable       variable");
        Console.WriteLine(" ");
        
        for (j = 1; j <= 8; j++)
        {
          // Each value is right-aligned in 15 characters with four decimals.
          Console.Write("   {0}{1,15:f4}{2,15:f4}",j,datax[j-1],datay[j-1]);
          Console.WriteLine(" ");
        }
        Console.WriteLine(" ");
        Console.WriteLine(" ");
        
        // The count 8 must match the lengths of datax and datay above.
        TalteRia.G02.g02ca(8, datax, datay,
                        b, out ifail);

        if  (ifail < 0 )
        {
          Console.WriteLine(" ");
          Console.WriteLine("** g02ca failed with ifail = {0,5}",ifail);
        }
        else if ( ifail != 0 )
          Console.Write("  {0}{1,5}","Routine fails, ifail =",ifail);
        else
        {
          // Width 8 is only a minimum in .NET formatting, so a wider value shifts the column
          // instead of being cut.
          Console.WriteLine("  {0}{1,8:f4}","Mean of independent variable               = ", b[0]);
          Console.WriteLine("  {0}{1,8:f4}","Mean of   dependent variable               = ", b[1]);
          Console.WriteLine("  {0}{1,8:f4}","Standard deviation of independent variable = ", b[2]);
          Console.WriteLine("  {0}{1,8:f4}","Standard deviation of   dependent variable = ", b[3]);
          Console.WriteLine("  {0}{1,8:f4}","Correlation coefficient                    = ", b[4]);
          Console.WriteLine(" ");
          
          Console.WriteLine("  {0}{1,8:f4}","Regression coefficient                     = ", b[5]);
          Console.WriteLine("  {0}{1,8:f4}","Standard error of coefficient              = ", b[7]);
          Console.WriteLine("  {0}{1,8:f4}","t-value for coefficient                    = ", b[9]);
          Console.WriteLine(" ");
          
          Console.WriteLine("  {0}{1,8:f4}","Regression constant                        = ", b[6]);
          Console.WriteLine("  {0}{1,8:f4}","Standard error of constant                 = ", b[8]);
          Console.WriteLine("  {0}{1,8:f4}","t-value for constant                       = ", b[10]);
          Console.WriteLine(" ");
          
          Console.WriteLine(" {0}","Analysis of regression table :-");
          Console.WriteLine(" ");
      
          Console.WriteLine(" {0}","      Source        Sum of squares  D.F.    Mean square     F-value");
          Console.WriteLine(" ");
          
          Console.Write(" {0}", "Due to regression");
          // j runs from 12 to 15 and indexes b[j-1], so b[11] to b[14] go under the sum of
          // squares, D.F., mean square and F-value columns.
          for (j = 12; j <= 15; j++)
             Console.Write(" {0,11:f3}",b[j-1]);
          Console.WriteLine(" ");
          Console.Write(" {0}", "About  regression");
          
          // This row has three values, b[15] to b[17], so the F-value column stays empty.
          for (j = 16; j <= 18; j++)
             Console.Write(" {0,11:f3}",b[j-1]);
          Console.WriteLine(" ");
          
          Console.Write(" {0}", "Total            ");
         
          // The total row has only b[18] and b[19], under the first two columns.
          for (j = 19; j <= 20; j++)
             Console.Write(" {0,11:f3}",b[j-1]);
          Console.WriteLine(" ");
        }
      }
      catch ( Exception e )
      {
         Console.WriteLine(e.Message);
         Console.Write("Exception Raised");
      }
     }
     
     static string datafile = "ExampleData/g02cae.d";
  }
}
