/*
 * Reads raw values from the data file and passes them to G01.g01ae, with either file-supplied or
 * routine-supplied class boundaries. It prints a frequency table with an open lower class, closed
 * classes and an open upper class, followed by the returned minimum and maximum. Each problem
 * starts with the value count, a flag nprint and the class count. Then come the values and, when
 * nprint is 1, the boundaries. The class count is raised twice before the call and lowered once
 * after it, and the table layout depends on that sequence.
 */
namespace DalraVan
{
   using System;
   using System.Globalization;
   using TalteRia;

   public class G01AEE
   {

      private static string datafile = "ExampleData/g01aee.d";

      /// <summary>
      /// The entry-point for the {G01AEE} .NET example.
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
            int nprint;
            int nprob;
            int ncases;
            int nclass;
            int i;
            int ifail;
            double[] bound;
            double[] x;
            int[] freq;
            double xmin;
            double xmax;

            Console.WriteLine( "g01ae Example Program Results" );
            reader.Reset();
            reader.Reset();
            nprob = Int32.Parse( reader.Next() );

            for ( int prob = 1; prob <= nprob; prob++ )
            {
               reader.Reset();
               // Each problem begins with three integers: number of raw values, the nprint flag,
               // and the number of classes.
               ncases = Int32.Parse( reader.Next() );
               nprint = Int32.Parse( reader.Next() );
               nclass = Int32.Parse( reader.Next() );
               // bound and freq get two slots beyond nclass, matching the count that is eventually
               // passed to g01ae.
               bound = new double[nclass + 2];
               x = new double[ncases];
               freq = new int[nclass + 2];

               // Problems with no values or fewer than two classes are skipped without output.
               if ( ( ncases >= 1 ) && ( nclass >= 2 ) )
               {
                  reader.Reset();

                  for ( i = 1; i <= ncases; i++ )
                  {
                     x[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                  }
                  Console.WriteLine( "" );
                  Console.WriteLine( "  {0}{1,4}", "Problem ", prob );
                  Console.WriteLine( "  {0}{1,4}", "Number of cases", ncases );
                  Console.WriteLine( "  {0}{1,4}", "Number of classes", nclass );
                  // First increment: nclass now counts boundaries. For example, 5 classes read
                  // gives 6, so 6 boundaries are read when nprint is 1. The second increment below
                  // makes it 7 for the call.
                  nclass = nclass + 1;

                  // Any nprint other than 1 leaves bound at zeros for the call and prints the
                  // routine-supplied label; only 1 reads boundaries from the file.
                  if ( nprint != 1 )
                  {
                     Console.WriteLine( " {0}", "Routine-supplied class boundaries" );
                  }
                  else
                  {
                     reader.Reset();
                     for ( i = 1; i <= nclass; i++ )
                     {
                        bound[i - 1] = Double.Parse( reader.Next(), NumberFormatInfo.InvariantInfo );
                     }
                     Console.WriteLine( " {0}", "User-supplied class boundaries" );
                  }

                  nclass = nclass + 1;
                  TalteRia.G01.g01ae( ncases, nclass, x, nprint, bound, freq, out xmin, out xmax, out ifail );

                  Console.WriteLine( "" );
                  if ( ifail == 0 )
                  {
                     Console.WriteLine( " {0}", "Successful call of g01ae" );
                     Console.WriteLine( "" );
                     Console.WriteLine( " {0}", "*** Frequency  distribution ***" );
                     Console.WriteLine( "" );
                     Console.WriteLine( " {0}", "       Class            Frequency" );
                     Console.WriteLine( "" );
                     Console.WriteLine( "  {0}{1,8:f2}{2,9}", "   \t Up to    ", bound[0], freq[0] );
                     // Undoing the second increment leaves nclass equal to the boundary count, 6
                     // in the example. The table then prints "up to bound[0]", 5 closed classes up
                     // to bound[5], and "bound[5] and over" with freq[6].
                     nclass--;
                     if ( nclass > 1 )
                     {
                        for ( i = 2; i <= nclass; i++ )
                        {
                           // Row i pairs the interval from bound[i-2] to bound[i-1] with
                           // freq[i-1].
                           Console.WriteLine( "\t {0,2:f2}{1,2:f2}{2,2:f2}\t {3,5}", bound[i - 1 - 1], " to    ", bound[i - 1], freq[i - 1] );
                        }
                        Console.WriteLine( "" );
                     }

                     Console.WriteLine( "     {0,8:f2}{1}{2,6}", bound[nclass - 1], "    and over  ", freq[nclass + 1 - 1] );
                     Console.WriteLine( "" );
                     // The total printed is the input count of raw values, not a sum of freq.
                     Console.WriteLine( "  {0}{1,6}", "Total frequency = ", ncases );
                     Console.WriteLine( "  {0}{1,9:f2}", "Minimum = ", xmin );
                     Console.WriteLine( "  {0}{1,9:f2}", "Maximum = ", xmax );
                  }
                  else
                  {
                     Console.WriteLine( "** g01ae failed with ifail = {0,5}", ifail );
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
