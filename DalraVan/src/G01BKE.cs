/*
 * Reads records of rlamda and k until one cannot be read. It calls G01.g01bk on each record and
 * prints the three returned values as a table row. A negative return code prints the failure and
 * ends the table.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01BKE
   {

      private static string datafile = "ExampleData/g01bke.d";

      /// <summary>
      /// The entry-point for the {G01BKE} .NET example.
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
            int k;
            double rlamda;
            int ifail;

            Console.WriteLine( "g01bk Example Program Results" );
            reader.Reset();
            Console.WriteLine( "" );

            Console.WriteLine( " {0}", "    RLAMDA     K     PLEK      PGTK      PEQK" );
            Console.WriteLine( "" );
            // The loop has no count: any exception while reading or parsing a record is swallowed
            // below and simply ends the table.
            while ( true )
            {
               try
               {
                  reader.Reset();
                  rlamda = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                  k = Int32.Parse( reader.Next() );
               }
               catch
               {
                  break;
               }
               TalteRia.G01.g01bk( rlamda, k, out plek, out pgtk, out peqk, out ifail );

               // Zero and positive codes both print the row; only a negative code prints the
               // failure and stops, unlike the nonzero test used for g01bj.
               if ( ifail >= 0 )
               {
                  // The returned values are printed in the order they are passed: plek, pgtk,
                  // peqk.
                  Console.WriteLine( "  {0,10:f3}{1,6}{2,10:f5}{3,10:f5}{4,10:f5}", rlamda, k, plek, pgtk, peqk );
               }
               else
               {
                  Console.WriteLine( "** g01bk failed with ifail = {0,5}", ifail );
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
