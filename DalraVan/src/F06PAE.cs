namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06PAE is an example program for F06PAF, which computes a real matrix
   /// vector product plus a constant multiplied by a vector y.
   /// </summary>
   public class F06PAE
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
            // With trans "N", y becomes alpha*A*x + beta*y.
            double[,]  a    = { {1, 2}, {3, 4} };
            double[] x      = { 1, 1 };
            // y is both an input, scaled by beta, and the output, so its starting values affect
            // the result.
            double[] y      = { 1, 1 };  
            int m      =   2;   //Number of rows of the array a    
            int n      =   2;   //Number of columns of the array a
            int incx   =   1;
            int incy   =   1;   
            double alpha = 1.0;       
            double beta  = 1.0;                             
            string trans = "N";                                             
            int info;                                                       

            // Expected result: y = {1+2+1, 3+4+1} = {4, 8}.
            F06.f06pa(trans,m,n,alpha,a,x,incx,beta,y,incy,out info);            

            for (int i = 0; i < m; i++)
               System.Console.WriteLine("y[{0}] = {1}", i, y[i]);
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }             
      }
   }
}
