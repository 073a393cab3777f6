namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06EAE is an example program for F06EAF, a double precision routine that
   /// returns the value of the dot product of two vectors.
   /// </summary>
   public class F06EAE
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
            int n = 3;
            double[] x = {1, 2, 3};
            double[] y = {1, 2, 3};
            int incx = 1;
            int incy = 1;
            int info;
            double result;
                  
            // Expected result: 1*1 + 2*2 + 3*3 = 14.
            result = F06.f06ea(n, x, incx, y, incy, out info);               
            // info is not checked, so only the return value is shown.
            System.Console.WriteLine("Scalar Product of x and y : {0}", result);                      
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }         
   }
}
