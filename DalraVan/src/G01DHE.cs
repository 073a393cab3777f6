/*
 * Reads n values from the data file and passes them to G01.g01dh with the options "Savage" and
 * "Average". It prints the returned scores one per line. The printed heading states that tied
 * observations get average scores.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01DHE
   {
      private static string datafile = "ExampleData/g01dhe.d";

      /// <summary>
      /// The entry-point for the {G01DHE} .NET example.
      /// </summary>
      /// <param name="args">command line arguments</param>
      private static void Main(string[] args)
      {
         if (args.Length == 1)
            datafile = args[0];
         StartExample();
      }

      /// <summary>
      /// Initializes example.
      /// </summary>
      public static void StartExample()
      {
         try
         {
            TalteRia.DataReader reader = new TalteRia.DataReader( datafile );
            int i;
            int ifail;
            int n;

            double[] score;
            double[] sort_m;

            Console.WriteLine( "g01dh Example Program Results" );

            Console.WriteLine( "" );
            reader.Reset();
            reader.Reset();
            // The count comes first, followed by n values read after one Reset.
            n = Int32.Parse( reader.Next() );

            // Arrays are allocated before the size check, so a negative n throws here and is
            // reported by the outer catch.
            score = new double[n];
            sort_m = new double[n];

            if ( n >= 1 )
            {
               reader.Reset();
               for ( i = 1; i <= n; i++ )
               {
                  sort_m[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
               }

               // sort_m is passed in file order, and score receives one value per input, printed
               // in the same index order.
               TalteRia.G01.g01dh( "Savage", "Average", n, sort_m, score, out ifail );
               if ( ifail == 0 )
               {
                  Console.WriteLine( " {0}", "The Savage Scores : " );
                  Console.WriteLine( " {0}", "  (Average scores are used for tied observations)" );
                  for ( i = 1; i <= n; i++ )
                  {
                     Console.WriteLine( " {0,5:f4}", score[i - 1] );
                  }
                  Console.WriteLine( "" );
               }
               else
               {
                  // On failure only the code is printed, not score.
                  Console.WriteLine( "" );
                  Console.WriteLine( "** g01dh failed with ifail = {0,5}", ifail );
               }
            }
            else
            {
               Console.WriteLine( " {0}", "N is larger than NMAX" );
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
