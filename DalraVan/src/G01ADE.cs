/*
 * Reads grouped data from the data file and passes it to G01.g01ad. The data is a set of class
 * boundaries with a frequency for each class. The program prints the returned mean, standard
 * deviation, skewness, kurtosis and number of cases. Main may swap the default data path before
 * StartExample runs. StartExample then reads, calls and prints once per problem. The file gives
 * the problem count first. Each problem then gives a class count, alternating boundary and
 * frequency values, and one final boundary.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01ADE
   {

      /// <summary>
      /// Default input path, relative to the working directory; it is replaced only when exactly
      /// one command-line argument is given.
      /// </summary>
      private static string datafile = "ExampleData/g01ade.d";

      /// <summary>
      /// The entry-point for the {G01ADE} .NET example.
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
            double[] bound;
            int[] freq;
            double xmean;
            double std;
            double skew;
            double kurt;
            int ncases;
            int nclass;

            Console.WriteLine( "g01ad Example Program Results" );
            reader.Reset();

            reader.Reset();
            int nprob;

            // Number of problems; each one below is read, checked and reported in turn.
            nprob = Int32.Parse( reader.Next() );

            for ( int prob = 1; prob <= nprob; prob++ )
            {
               reader.Reset();
               nclass = Int32.Parse( reader.Next() );
               // Here ncases is the boundary count, one more than the class count. For example, 3
               // classes give 4 boundaries, so bound holds 4 values while only freq[0..2] are read
               // and freq[3] stays 0.
               ncases = nclass + 1;
               bound = new double[ncases];
               freq = new int[ncases];

               if ( ( ncases >= 2 ) )
               {
                  reader.Reset();

                  // Boundaries and frequencies alternate. With 3 classes the order read is b0 f0
                  // b1 f1 b2 f2, and the line after the loop reads b3 to close the last class.
                  for ( i = 1; i <= nclass; i++ )
                  {
                     bound[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                     freq[i - 1] = Int32.Parse( reader.Next() );
                  }
                  bound[ncases-1] = Double.Parse(reader.Next(), NumberFormatInfo.InvariantInfo);

                  Console.WriteLine( "" );
                  Console.WriteLine( "  {0}{1,4}", "Problem ", prob );
                  Console.WriteLine( "  {0}{1,4}", "Number of classes ", nclass );

                  // ncases goes in as the boundary count and is then overwritten by the out value,
                  // which is what is printed below as the number of cases.
                  TalteRia.G01.g01ad( ncases, bound, freq, out xmean, out std, out skew, out kurt, out ncases, out ifail );

                  if ( ifail == 0 )
                  {
                     Console.WriteLine( "" );
                     Console.WriteLine( " {0}", "Successful call of g01ad" );
                     Console.WriteLine( "" );
                     Console.WriteLine( " {0}", "          Class          Frequency" );
                     Console.WriteLine( "" );
                     Console.WriteLine( "" );
                     for ( i = 1; i <= nclass; i++ )
                     {
                        // Class i spans bound[i-1] to bound[i], so the closing boundary appears
                        // only as the upper end of the last class.
                        Console.WriteLine( " \t{0,2:f2}\t{1,5:f2}\t\t{2}", bound[i - 1], ( bound[i + 1 - 1] ), freq[i - 1] );
                     }
                     Console.WriteLine( "" );
                     Console.WriteLine( "  {0}{1,16:f4}", " \tMean \t\t", xmean );
                     Console.WriteLine( "  {0}{1,13:f4}", " \tStd devn\t\t", std );
                     Console.WriteLine( "  {0}{1,13:f4}", " \tSkewness\t\t", skew );
                     Console.WriteLine( "  {0}{1,13:f4}", " \tKurtosis\t\t", kurt );
                     Console.WriteLine( "  {0}{1,8}", " \tNumber of cases\t\t", ncases );

                  }
                  else
                  {
                     Console.WriteLine( "** g01ad failed with ifail = {0,5}", ifail );
                  }
               }
            }
         }
         catch ( Exception e )
         {
            // Any exception from opening, reading or parsing the data file abandons every
            // remaining problem and is reported here.
            Console.WriteLine( e.Message );
            Console.WriteLine( "Exception Raised" );
         }

      }

   }
}
