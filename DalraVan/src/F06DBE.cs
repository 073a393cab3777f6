namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06DBE is an example program for F06DBF, an integer vector fill
   /// routine. The routine fills an integer vector with an integer constant.
   /// </summary>
   public class F06DBE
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
            int n  =     3;
            int incx =   2;
            // A strided vector of n elements needs 1 + (n-1)*incx slots; with n = 3 and incx = 2
            // that is 5.
            int[] x = new int[1 + (n - 1) * incx];
            int a  =     2;
            int info;

            // Only every incx-th slot is written, so x[1] and x[3] keep their default value of 0.
            F06.f06db(n, a, x, incx, out info);   

            // The loop covers the whole array, so the slots that were skipped are printed as well.
            for (int i = 0 ; i < x.Length; i++)    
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
