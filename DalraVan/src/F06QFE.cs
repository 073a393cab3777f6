namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06QFE is an example program for F06QFF which copies all or full, 
   /// lower triangle or upper triangle part of a rectangular arrays A.
   /// </summary>
   public class F06QFE
   {
      private static void Main(string[] args) 
      {
         StartExample();
      }

      /// <summary>
      /// Method that does the work for the example C#.Net application.
      /// </summary> 
      public static void StartExample() 
      {
         try 
         { 
            double[,]   a   = { {1, 2, 3}, {4, 5, 6}, {7, 8, 9} };
            double[,]   b;                                       
            int m  =    3;    
            int n  =    3;    
            int info;
            // Part "G" selects the whole rectangle rather than one triangle.
            string  part = "G"; 
            // b must be at least m by n, because the routine writes into it and does not allocate
            // it.
            b = new double[3, 3];                                 
                    
            // With part "G", b ends up equal to a element by element.
            F06.f06qf(part, m, n, a, b, out info);

            for (int i = 0; i < m; i++)
            {
               for (int j = 0; j < n; j++)
                  System.Console.WriteLine("b[{0},{1}] = {2}", i, j, b[i,j]);
            }
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }             
      }
   }
}
