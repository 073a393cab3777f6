/*
 * Reads one sample from the data file and passes it to G01.g01al. It then prints the five values
 * returned in r as maximum, upper hinge, median, lower hinge and minimum. The file holds the
 * sample size followed by the values, all read after a single Reset.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01ALE
   {
      private static string datafile = "ExampleData/g01ale.d";

      /// <summary>
      /// The entry-point for the {G01ALE} .NET example.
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
            int nx;
            int i;
            // r is filled by the call. Index 0 is printed as the minimum and index 4 as the
            // maximum, so the report walks r from the top down.
            double[] r = new double[5];
            int ifail;
            double[] x;

            Console.WriteLine( "g01al Example Program Results" );
            reader.Reset();
            reader.Reset();

            nx = Int32.Parse( reader.Next() );
            // A negative nx makes this allocation throw, which the outer catch reports.
            x = new double[nx];

            for ( i = 1; i <= nx; i++ )
            {
               x[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
            }

            TalteRia.G01.g01al( nx, x, r, out ifail );
            // On failure nothing from r is printed, only the code.
            if ( ifail == 0 )
            {
               Console.WriteLine( "" );
               Console.WriteLine( "  {0}{1,16:f4}", "Maximum     ", r[4] );
               Console.WriteLine( "  {0}{1,16:f4}", "Upper Hinge ", r[3] );
               Console.WriteLine( "  {0}{1,16:f4}", "Median      ", r[2] );
               Console.WriteLine( "  {0}{1,16:f4}", "Lower Hinge ", r[1] );
               Console.WriteLine( "  {0}{1,16:f4}", "Minimum     ", r[0] );
            }
            else
            {
               Console.WriteLine( "" );
               Console.WriteLine( "** g01al failed with ifail = {0,5}", ifail );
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
