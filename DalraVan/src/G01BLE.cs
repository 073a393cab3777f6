/*
 * Reads records of four integers n, l, m and k until one cannot be read. It calls G01.g01bl on
 * each record and prints the three returned values as a table row. A negative return code prints
 * the failure and ends the table.
 */
namespace DalraVan
{
   using System;
   using TalteRia;

   public class G01BLE
   {
      private static string datafile = "ExampleData/g01ble.d";

      /// <summary>
      /// The entry-point for the {G01BLE} .NET example.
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
            double plek;
            double pgtk;
            double peqk;
            int l;
            int k;
            int m;
            int n;
            int ifail;

            Console.WriteLine( "g01bl Example Program Results" );
            reader.Reset();
            Console.WriteLine( "" );
            Console.WriteLine( " {0}", "   N   L   M   K     PLEK      PGTK      PEQK" );
            Console.WriteLine( "" );
            // The loop has no count: any exception while reading or parsing the four integers is
            // swallowed below and simply ends the table.
            while ( true )
            {
               try
               {
                  reader.Reset();
                  n = Int32.Parse( reader.Next() );
                  l = Int32.Parse( reader.Next() );
                  m = Int32.Parse( reader.Next() );
                  k = Int32.Parse( reader.Next() );
               }
               catch
               {
                  break;
               }
               TalteRia.G01.g01bl( n, l, m, k, out peqk, out pgtk, out plek, out ifail );

               // Zero and positive codes both print the row; only a negative code prints the
               // failure and stops the loop.
               if ( ifail >= 0 )
               {
                  // The returned values are printed in the order they are passed to g01bl: peqk,
                  // pgtk, plek.
                  Console.WriteLine( "  {0,4}{1,4}{2,4}{3,4}{4,10:f5}{5,10:f5}{6,10:f5}", n, l, m, k, peqk, pgtk, plek );
               }
               else
               {
                  Console.WriteLine( "** g01bl failed with ifail = {0,5}", ifail );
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
