/*
 * Calls G01.g01db once for a sample of 10 and prints the 10 values placed in xr, five per line. No
 * data file is used.
 */
namespace DalraVan
{
   using System;
   using TalteRia;

   public class G01DBE
   {
      /// <summary>
      /// The entry-point for the {G01DBE} .NET example.
      /// </summary>
      /// <param name="args">command line arguments</param>
      private static void Main(string[] args)
      {

         StartExample();

      }

      /// <summary>
      /// Initializes example.
      /// </summary>
      public static void StartExample()
      {
         try
         {
            int i;
            int ifail;

            // The length of xr, the constant n, the printed sample size and the loop bound are all
            // 10; changing the size means changing each of them.
            double[] xr = new double[10];

            Console.WriteLine( "g01db Example Program Results" );
            const int n = 10;
            TalteRia.G01.g01db( n, xr, out ifail );

            // On failure only the code is printed, not xr.
            if ( ifail != 0 )
            {
               Console.WriteLine( "" );
               Console.WriteLine( "** g01db failed with ifail = {0,5}", ifail );
            }
            else
            {
               Console.WriteLine( "" );
               Console.WriteLine( "  {0}{1,2}", "Sample size = ", 10 );
               Console.WriteLine( " {0}", "Normal scores" );
               for ( i = 1; i <= 10; i++ )
               {
                  // i % 5 == 0 adds a line break after the fifth and tenth values.
                  Console.Write( " {0,8:f4}{1}", xr[i - 1], ( i % 5 == 0 ? "\n" : "" ) );
               }
               Console.WriteLine( "" );
            }
         }
         catch ( Exception e )
         {
            Console.WriteLine( e.Message );
            Console.WriteLine( "Exception Raised" );
         }

      }
   }
}
