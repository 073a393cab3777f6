namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06QHE is an example program for F06QHF, which sets elements of the 
   /// lower triangular, upper triangular, or full part of the  m by n 
   /// rectangular array A to the given constant alpha on the diagonal and
   /// beta on the off-diagonals
   /// </summary>
   public class F06QHE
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
            // The array is allocated with all elements 0, and the routine overwrites the part it
            // is given.
            double[,] a = new double[3, 3];
                
            int m      = 3;
            int n      = 3;
            double beta  = 1.0;
            double alpha = 2.0;
            int info;

            // Part "G" sets every element of the m by n rectangle.
            string part = "G";

            // The order of beta and alpha here follows the argument order of this library call.
            F06.f06qh(part, m, n, beta, alpha, a, out info);

            for (int i = 0; i < m; i++)
            {
               for (int j = 0; j < n; j++)
                  System.Console.WriteLine("a[{0},{1}] = {2}", i, j, a[i,j]);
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
