namespace DalraVan
{
   using System;
   using TalteRia;

   /// <summary>
    /// Method that computes the Euclidian norm of a complex vector.
    /// </summary>
    public class F06JJE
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
            int n       = 3;      
            // The squared moduli are 2, 5 and 5, so the expected norm is sqrt(12), about 3.464.
            Complex[] x = {new Complex(1.0, 1.0), new Complex(1.0, 2.0), 
                           new Complex(2.0, 1.0)};
            int incx = 1;
            int info;
            double result;

            // The result is a real number even though x is complex.
            result = F06.f06jj(n, x, incx, out info);
            System.Console.WriteLine("Euclidian norm of x : {0}", result);                
         }
         catch (Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }         
   }
}
