/*
 * Calls G01.g01da for set sizes 5, 10 and 15 with a fixed error tolerance. For each size it prints
 * the returned error estimate and the scores placed in score. No data file is used.
 */
namespace DalraVan
{
   using System;
   using TalteRia;

   public class G01DAE
   {

      /// <summary>
      /// The entry-point for the {G01DAE} .NET example.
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
            double err_est;
            double err_tol;
            int ifail;
            int i;
            int n;

            // Sized for the largest set, 15; smaller sets use only the first n entries, and later
            // calls overwrite earlier results.
            double[] score = new double[15];

            Console.WriteLine( "g01da Example Program Results" );

            err_tol = 1.0e-3;
            // n takes the values 5, 10 and 15 and no others.
            for ( n = 5; n <= 15; n += 5 )
            {

               TalteRia.G01.g01da( n, score, err_tol, out err_est, out ifail );
               // A negative code stops the remaining sizes. A positive code still prints the error
               // estimate and scores, then reports the code below.
               if ( ifail < 0 )
               {
                  Console.WriteLine( "" );
                  Console.WriteLine( "** g01da failed with ifail = {0,5}", ifail );
                  break;
               }
               else
               {
                  Console.WriteLine( "" );
                  Console.WriteLine( "  {0}{1,2}", "Set size = ", n );
                  Console.WriteLine( "  {0}{1,13:e3}", "Error tolerance (input) = ", err_tol );
                  Console.WriteLine( "  {0}{1,13:e3}", "Error estimate (output) = ", err_est );
                  Console.WriteLine( " {0}", "Normal scores" );
                  Console.WriteLine( "\t" );
                  for ( i = 1; i <= n; i++ )
                  {
                     // A line break follows every fifth score, so 15 scores print as three rows.
                     Console.Write( " {0,7:f3}{1}", score[i - 1], ( i % 5 == 0 ? "\n\t" : "" ) );
                  }
                  Console.WriteLine( "" );
                  if ( ifail != 0 )
                  {
                     Console.WriteLine( "  {0}{1,5}", "g01da fails with ifail = ", ifail );
                  }
               }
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
