namespace DalraVan
{
   using TalteRia;
   using System;

    /// <summary>
    /// F06EJE is an example program for F06EJF, a routine that returns the 
    /// value of the Euclidian norm of a vector.
    /// </summary>
    public class F06EJE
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
            int n    = 3;
            int incx = 1;
            double[] x = {1, 2, 3};
            int info;
            double result;

            // Expected result: sqrt(1 + 4 + 9) = sqrt(14), which is about 3.742.
            result = F06.f06ej(n, x, incx, out info);
            // info is not checked, so only the return value is shown.
            System.Console.WriteLine("Euclidian norm of x : {0}", result);                
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }         
   }
}
