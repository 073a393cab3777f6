namespace DalraVan
{
   using TalteRia;
   using System; 
	  
	   /// <summary>
   /// F06YAE is an example program for F06YAF, a routine which computes 
   /// a constant multiplied by the product of two matrics and added to a 
   /// matrix multiplied by a constant
   /// </summary>
   public class F06YAE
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
            double[,] a = {{1, 2}, {3, 4}};
            double[,] b = {{5, 6}, {7, 8}}; 
            // m, n and k are static fields, so they are already set before this method runs.
            double[,] c = new double[m, n];
            // A separate output d is used because beta = 1 adds the existing contents to the
            // product; reusing c would add the first result into the second.
            double[,] d = new double[m, n];                   
            double alpha = 1.0;    
            double beta = 1.0;      

            System.Console.WriteLine("\nMATRIX A MULTIPLIED BY MATRIX B WITH " + 
               "BOTH NON TRANSPOSED \n");
            System.Console.WriteLine("\n======================================" +
                                                 "================\n");
            string ta = "N";
            string tb = "N";
            int info;
            
            // Expected result: c = A*B = {{19,22},{43,50}}.
            F06.f06ya(ta, tb, m, n, k, alpha, a, b, beta, c, out info);
            displayMatrices(a, b, c);

            System.Console.WriteLine("\nMATRIX A MULTIPLIED BY MATRIX B WITH " +
                                       "BOTH  TRANSPOSED \n");
            System.Console.WriteLine("\n==========================================" + 
                                                                 "============\n");
            ta = "T";
            tb = "T";                       

            // Expected result: d = A'*B' = (B*A)' = {{23,31},{34,46}}.
            F06.f06ya(ta, tb, m, n, k, alpha, a, b, beta, d, out info);                     
            displayMatrices(a, b, d);                     
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }             
      }

      /// <summary>
      /// Helper method to display matrix a, b and c to console.
      /// </summary>
      /// <param name="a">m by k matrix.</param>
      /// <param name="b">k by n matrix.</param>
      /// <param name="c">m by n matrix.</param>      
      private static void displayMatrices(double[,] a, double[,] b, double[,] c) 
      {
         // The loops rely on the static sizes m, n and k rather than on the lengths of the arrays
         // passed in.
         System.Console.WriteLine("\nMATRIX A\n\n");
         for (int i = 0; i < m; i++)
         {
            for (int j = 0; j < k; j++)        
               System.Console.Write("{0,10:f2}",a[i,j]);                     
            System.Console.WriteLine("");           
         }     

         System.Console.WriteLine("\nMATRIX B \n\n");                        
         for (int i = 0; i < k; i++)
         {
            for (int j = 0; j < n; j++)       
               System.Console.Write("{0,10:f2}",b[i,j]);                  
            System.Console.WriteLine("");
         }        

         System.Console.WriteLine("\nRESULTANT MATRIX C \n\n");                        
         for (int i = 0; i < m; i++)
         {
            for (int j = 0; j < n; j++)        
               System.Console.Write("{0,10:f2}",c[i,j]);                     
            System.Console.WriteLine("");           
         }                 
      }

      /// <summary>
      /// These sizes give both the dimensions of the arrays in StartExample and the loop bounds in
      /// displayMatrices, so they must stay consistent with a and b.
      /// </summary>
      private static int m = 2; 
      private static int n = 2; 
      private static int k = 2;                                              
   }
}
