/*
 * Reads a sample of n values and n1 requested points from the data file and passes them to
 * G01.g01am. It then prints each requested point beside the result placed in pv. Reading, the call
 * and printing run once, in that order, inside StartExample. Any exception there is printed
 * instead of results.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   /// <summary>
   /// Example driver for calculating a set of percentage points of a sample.
   /// </summary>
   public class G01AME
   {

      private static string datafile = "ExampleData/g01ame.d";

      /// <summary>
      /// The entry-point for the {G01AME} .NET example.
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
            int n1;
            int n;

            double[] pe;
            double[] pv;
            double[] x;

            Console.WriteLine( "g01am Example Program Results" );
            reader.Reset();
            reader.Reset();
            n = Int32.Parse( reader.Next() );
            // The two sizes come first: n data values, then n1 requested points.
            n1 = Int32.Parse( reader.Next() );

            // Checked before allocation, so a zero or negative size prints a message and returns
            // instead of building empty or invalid arrays.
            if ( ( n < 1 ) || ( n1 < 1 ) )
            {
               Console.WriteLine( "   ** Problem size is too small." );
               return;
            }

            pe = new double[n1];
            pv = new double[n1];
            x = new double[n];

            // All n data values are read after one Reset, then all n1 points after another.
            reader.Reset();
            for ( i = 1; i <= n; i++ )
            {
               x[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
            }
            reader.Reset();
            for ( i = 1; i <= n1; i++ )
            {
               pe[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
            }
            Console.WriteLine( "" );

            Console.WriteLine( " {0}", "Data Values:" );
            Console.WriteLine( "" );

            for ( i = 1; i <= n; i++ )
            {
               // Echoes the data in the order read, on one line.
               Console.Write( " {0,4:f2}", x[i - 1] );
            }
            Console.WriteLine( "" );
            // pe is input and pv is filled by the call; both have n1 entries, paired by index in
            // the table below.
            TalteRia.G01.g01am( n, x, n1, pe, pv, out ifail );
            // A nonzero code returns before the table, so pv is never printed after a failure.
            if ( ifail != 0 )
            {
               Console.WriteLine( "** g01am failed with ifail = {0,5}", ifail );
               return;
            }


            Console.WriteLine( "" );
            Console.WriteLine( " {0}", "Quantile     \tResult" );
            Console.WriteLine( "" );
            for ( i = 1; i <= n1; i++ )
            {
               Console.WriteLine( "  {0,7:f2}        {1,7:f2}", pe[i - 1], pv[i - 1] );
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
