/*
 * Reads two samples of equal size from the data file, sorts each, and passes it to G01.g01dd. It
 * prints the returned W statistic and significance level. The flag normal and the array c are
 * shared across both calls. normal is true only for the first call, and c is passed unchanged from
 * one call to the next.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01DDE
   {
      private static string datafile = "ExampleData/g01dde.d";

      /// <summary>
      /// The entry-point for the {G01DDE} .NET example.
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
            double prob;
            double siglev;
            int ifail;
            int i;
            int ndata;
            int nsam;
            bool normal = false;

            double[] c;
            double[] x;

            Console.WriteLine( "g01dd Example Program Results" );

            // normal starts true for the first sample and is cleared after each successful call,
            // so the second call passes false.
            normal = true;

            // Read in number of data values per sample
            reader.Reset();
            reader.Reset();
            // One size is read and used for both samples; x is reused and overwritten by the
            // second.
            ndata = int.Parse( reader.Next() );
            c = new double[ndata];
            x = new double[ndata];

            // A zero size skips both samples silently; a negative size has already thrown at the
            // allocation above and been reported by the catch.
            if ( ndata > 0 )
            {
               for ( nsam = 1; nsam <= 2; nsam++ )
               {

                  // Read in sample

                  reader.Reset();
                  for ( i = 1; i <= ndata; i++ )
                  {
                     x[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                  }

                  // Array.Sort puts x in ascending order before the call; the order read from the
                  // file is not kept.
                  Array.Sort( x );

                  // Test for normality of the sample
                  TalteRia.G01.g01dd( x, ndata, normal, c, out prob, out siglev, out ifail );
                  // A failure returns at once, so the second sample is not tested when the first
                  // fails.
                  if ( ifail != 0 )
                  {
                     Console.WriteLine( "" );
                     Console.WriteLine( "** g01dd failed with ifail = {0,5}", ifail );
                     return;
                  }

                  Console.WriteLine( "" );
                  // prob is printed as the W statistic and siglev as its significance level.
                  Console.WriteLine( "  {0}{1,1}{2}{3,7:f4}", "For sample number ", nsam, ", value of W statistic = ", prob );
                  Console.WriteLine( "  {0}{1,8:f4}", "                     Significance level is ", siglev );
                  normal = false;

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
