namespace DalraVan
{
    using TalteRia;

   /// <summary>
   /// F06YJE is an example programme for the routine F06YJF.
   /// </summary>
   public class F06YJE
   {
      private static void Main(string[] args)
      {
         StartExample();
      }

      /// <summary>
      /// This Method contains the main portion of the F06YJE example in
      /// C#.NET
      /// </summary>
      public static void StartExample()
      {
         try
         {
            // Initialize data
            double[,] a = { {1.0,2.0,3.0}, {0.0,5.0,6.0}, {0.0,0.0,9.0} };
            double[,] b = { {1.0,1.0,0.0,1.0}, {0.0,1.0,1.0,0.0},
                             {0.0,0.0,1.0,1.0} };

            // Compute the number of rows and columns
            int m = a.GetLength(0);
            int n = b.GetLength(1);

            // Declare and initialize scalar variables
            double alpha = 2.0;
            int info;
            // With side "L" and uplo "U", the upper triangle of a is applied on the left of b.
            string side = "L";
            string uplo = "U";
            string trans = "N";
            string diag = "N";
            // b is overwritten in place with the result, scaled by alpha = 2.
            F06.f06yj(side, uplo, trans, diag, m, n, alpha, a, b, out info);

            // Each row of b is printed on its own line.
            for (int i=0; i<m; i++)
            {
               for (int j=0; j<n; j++)
                  System.Console.Write("{0,12:f4} ", b[i,j]);
               System.Console.WriteLine("");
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
