/*
 * Reads records of n, p and k from the data file until one cannot be read. It calls G01.g01bj on
 * each record and prints one table row per record. A failed call prints its code and ends the
 * table early.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01BJE
   {
      private static string datafile = "ExampleData/g01bje.d";

      /// <summary>
      /// The entry-point for the {G01BJE} .NET example.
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
            double p;
            int ifail;
            int k;
            int n;


            Console.WriteLine( "g01bj Example Program Results" );
            reader.Reset();
            Console.WriteLine( "" );
            Console.WriteLine( " {0}", "   N     P      K     PLEK      PGTK      PEQK" );
            Console.WriteLine( "" );
            // The loop has no count. Any exception while reading or parsing a record is swallowed
            // by the inner catch and ends the table, so the last readable record is the last row.
            while ( true )
            {
               try
               {
                  reader.Reset();
                  n = Int32.Parse( reader.Next() );
                  p = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                  k = Int32.Parse( reader.Next() );
               }
               catch
               {
                  break;
               }
               // The three out values are printed in the same order they are passed here.
               TalteRia.G01.g01bj( n, p, k, out peqk, out pgtk, out plek, out ifail );
               // Any nonzero code, including a positive one, stops the loop after printing it.
               if ( ifail != 0 )
               {
                  Console.WriteLine( "** g01bj failed with ifail = {0,5}", ifail );
                  break;
               }
               // Each row echoes the inputs n, p and k, then the three returned values to five
               // decimals.
               Console.WriteLine( "  {0,4}{1,8:f3}{2,5}{3,10:f5}{4,10:f5}{5,10:f5}", n, p, k, peqk, pgtk, plek );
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
