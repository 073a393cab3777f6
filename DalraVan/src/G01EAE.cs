/*
 * Reads four records, each a tail string and a value, and calls G01.g01ea for each one. It prints
 * the tail, the value and the returned probability in a table.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;


   public class G01EAE
   {
      private static string datafile = "ExampleData/g01eae.d";

      /// <summary>
      /// The entry-point for the {G01EAE} .NET example.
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
            double p;
            int ifail;
            int j;

            double pk;

            Console.WriteLine( "g01ea Example Program Results" );
            Console.WriteLine( "" );

            reader.Reset();
            // The count of 4 is fixed; if the file holds fewer records, the read or parse
            // exception ends the run in the outer catch.
            for ( j = 1; j <= 4; j++ )
            {
               reader.Reset();
               // The tail string is passed as read and echoed unchanged in the table.
               string tail1 = reader.Next();
               pk = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );

               p = TalteRia.G01.g01ea( tail1, pk, out ifail );

               if ( ifail == 0 )
               {
                  // The heading prints only when the first record succeeds; a failure on the first
                  // record prints the code with no heading.
                  if ( j == 1 )
                  {
                     Console.WriteLine( " {0}", "   Tail        X              Probability " );
                     Console.WriteLine( "" );
                  }
                  Console.WriteLine( "      {0,1}        {1,4:f2}              {2,6:f4}", tail1, pk, p );
               }
               else
               {
                  Console.WriteLine( "** g01ea failed with ifail = {0,5}", ifail );
                  // Any nonzero code stops the remaining records.
                  break;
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
