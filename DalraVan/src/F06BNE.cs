namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F06BNE is an example program for F06BNF, which is called with the
   /// two input parameters a and b and whose return value is written to
   /// the Console window.
   /// </summary>
   public class F06BNE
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
            // The inputs are fixed in the code, so this program reads no data file and ignores its
            // arguments.
            double a       = 3.0;
            double b       = 4.0;
            double result = 0.0;
                         
            // The result is returned directly; this routine takes no info argument.
            result = F06.f06bn(a,b);
               System.Console.WriteLine("Return value = {0}", result);                
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }       
   }
}
