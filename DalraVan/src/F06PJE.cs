namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06PJE is an example program for F06PJF , which solves a real triangular system of 
   /// linear equations A * x = b for x.
   /// </summary>
   public class F06PJE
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
            // With uplo "U", only the upper triangle is used: {{1,2,3},{0,5,6},{0,0,9}}.
            double[,] a     ={ {1, 2, 3}, {4, 5, 6}, {7, 8, 9} };               
            // x holds the right-hand side b on entry and is overwritten with the solution.
            double[] x      = {1, 2, 3};
            int m    = 3;  //size of the array x
            int n    = 3;  //size of the array a 
            int incx = 1;  //step size represented by x                
            int info;                
            string uplo  = "U";                   
            string trans = "N";
            string diag  = "N";       
                                         
            // Back substitution gives x3 = 3/9, then x2 = (2 - 6*x3)/5 = 0, then x1 = 1 - 2*x2 -
            // 3*x3 = 0.
            F06.f06pj(uplo,trans,diag,n,a,x,incx,out info);       

            for (int i = 0 ; i < m; i++)
               System.Console.WriteLine("x[{0}] = {1}", i, x[i]);
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }             
      }
   }
}
