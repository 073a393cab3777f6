/*
 * Reads one or more contingency tables of integer counts and passes each to G01.g01af with a spare
 * last row and column. For each table it prints one of two reports. The first shows observed and
 * expected frequencies with a chi-squared value and degrees of freedom. The second shows a 2 by 2
 * table with a probability vector. The value of num after the call picks the report; num is read
 * from the file and passed by ref, so the call may change it. Each problem gives a row count, a
 * column count and num, followed by the table rows.
 */
namespace DalraVan
{
   using System;
   using TalteRia;

   public class G01AFE
   {

      private static string datafile = "ExampleData/g01afe.d";

      /// <summary>
      /// The entry-point for the {G01AFE} .NET example.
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
            double xsq;
            int k;
            int j;
            int i;
            int nrow;
            int nrow1;
            int nrow0;
            int ncol;
            int ncol1;
            int ncol0;
            // e receives the vector printed in the 2 by 2 report; it has room for 21 entries and
            // that report prints num of them.
            double[] e = new double[21];
            int df;
            int num;
            int nsample;
            int ifail;

            double[,] expect;
            int[,] tab;

            Console.WriteLine( "g01af Example Program Results" );
            reader.Reset();

            // Read in the number of problems

            reader.Reset();
            nsample = Int32.Parse( reader.Next() );
            for ( int sample = 1; sample <= nsample; sample++ )
            {

               // Read in values for each problem

               reader.Reset();
               nrow0 = Int32.Parse( reader.Next() );
               ncol0 = Int32.Parse( reader.Next() );
               // expect and tab are one row and one column larger than the data. Only the inner
               // nrow0 by ncol0 block is read from the file. The last row and column of tab are
               // printed after the call as totals.
               expect = new double[nrow0 + 1, ncol0 + 1];
               tab = new int[nrow0 + 1, ncol0 + 1];
               // num is read with the sizes and later passed by ref, so its value after the call
               // can differ from the file value.
               num = Int32.Parse( reader.Next() );

               // A problem with a zero or negative dimension is skipped without any output.
               if ( ( nrow0 >= 1 ) && ( ncol0 >= 1 ) )
               {
                  Console.WriteLine( "" );
                  Console.WriteLine( "  {0}{1,4}", "Problem ", sample );
                  // Each table row is read after its own Reset call, ncol0 integers per row.
                  for ( i = 1; i <= nrow0; ++i )
                  {
                     reader.Reset();
                     for ( j = 1; j <= ncol0; ++j )
                     {
                        tab[i - 1, j - 1] = Int32.Parse( reader.Next() );
                     }
                  }

                  Console.WriteLine( " {0}", "Data as input -" );
                  Console.WriteLine( "  {0}{1,3}", "Number of rows", nrow0 );
                  Console.WriteLine( "  {0}{1,3}", "Number of columns", ncol0 );
                  Console.WriteLine( "  {0}{1,3}{2}", "NUM =", num, " (NUM = 1 means table reduced in size if necessary)" );
                  // The sizes passed include the spare row and column; for example, a 3 by 4 table
                  // is passed as 4 by 5.
                  nrow1 = nrow0 + 1;
                  ncol1 = ncol0 + 1;
                  // nrow and ncol come back as the size actually used and are printed as a
                  // reduction when they differ from the input; num comes back to select the
                  // report.
                  TalteRia.G01.g01af( nrow1, ncol1, tab, ref num, expect, out xsq, e, out k, out df, out nrow, out ncol, out ifail );

                  if ( ifail == 0 )
                  {
                     Console.WriteLine( "" );
                     // num of 0 after the call selects the chi-squared report; any other value
                     // selects the 2 by 2 report listing num probabilities.
                     if ( num == 0 )
                     {
                        Console.WriteLine( " {0}", "Successful call of g01af" );
                        if ( nrow != nrow0 )
                        {
                           Console.WriteLine( "  {0}{1,3}{2}{3,3}", "No. of rows reduced from ", nrow0, " to ", nrow );
                        }

                        if ( ncol != ncol0 )
                        {
                           Console.WriteLine( "  {0}{1,3}{2}{3,3}", "No. of cols reduced from ", ncol0, " to ", ncol );
                        }

                        Console.WriteLine( "" );
                        Console.WriteLine( " {0}", "Table of observed and expected frequencies" );
                        Console.WriteLine( "" );
                        Console.WriteLine( " {0}", "              Column" );
                        Console.Write( "{0, 10}", "" );
                        // Column headings run only over the returned ncol, so a reduced table
                        // prints fewer columns.
                        for ( j = 1; j <= ncol; j++ )
                        {
                           Console.Write( " {0,4}", j );
                        }
                        Console.WriteLine( "" );
                        Console.WriteLine( " {0}", "Row" );

                        for ( i = 1; i <= nrow; i++ )
                        {
                           Console.Write( " {0, 2}\t", i );
                           for ( j = 1; j <= ncol; j++ )
                           {
                              Console.Write( "{0,6}", tab[i - 1, j - 1] );
                           }
                           Console.Write( "\n\t" );
                           for ( j = 1; j <= ncol; j++ )
                           {
                              // Expected frequencies are printed rounded to whole numbers,
                              // directly under the observed row.
                              Console.Write("{0,6:f0}", expect[i - 1, j - 1]);
                           }
                           Console.WriteLine("");

                           // Row totals are read from column ncol0 of tab, the spare column,
                           // whatever ncol came back as.
                           Console.WriteLine("{0, 58}{1,7}", "Row total = ", tab[i - 1, ncol0]);
                        }

                        Console.WriteLine(" {0}", "Column");
                        Console.Write(" {0}", "totals");
                        for ( j = 1; j <= ncol; j++ )
                        {
                           // Column totals come from row nrow0 of tab, the spare row, and the
                           // grand total from its corner cell.
                           Console.Write("   {0, 6}", tab[nrow0, j - 1]);
                        }
                        Console.WriteLine("");
                        Console.WriteLine("{0, 60}{1,7}", "Grand total = ", tab[nrow0, ncol0]);
                        Console.WriteLine( "" );
                        Console.WriteLine( "  {0}{1,10:f3}{2}{3,3}", "Chi-squared = ", xsq, "   D.F. = ", df );


                     }
                     else
                     {
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "Fisher's exact test for 2*2 table");
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "Table of observed frequencies");
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "          Column");
                        Console.WriteLine(" {0}", "          1    2");
                        Console.WriteLine(" {0}", "Row");

                        // This report prints a fixed 2 by 2 layout. Row totals still come from
                        // column ncol0 and column totals from row nrow0.
                        for ( i = 1; i <= 2; i++ )
                        {
                           Console.WriteLine(" {0}", i);
                           for ( j = 1; j <= 2; j++ )
                           {
                              Console.Write(" {0}", tab[i - 1, j - 1]);
                           }
                           Console.WriteLine("");
                           Console.WriteLine("                                                                                                  {0}{1,7}", "Row total = ", tab[i - 1, ncol0]);
                        }

                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "Column");
                        Console.WriteLine(" {0}", "totals");
                        for ( j = 1; j <= 2; j++ )
                        {
                           Console.Write(" {0}", tab[nrow0, j - 1]);
                        }
                        Console.WriteLine("");
                        Console.WriteLine("                                                                                                  {0}{1,7}", "Grand total = ", tab[nrow0, ncol0]);
                        Console.WriteLine("");
                        // k is printed as the index, counting from 1, of this table's entry in the
                        // vector listed next.
                        Console.WriteLine("  {0}{1,4}{2}", "This table corresponds to element ", k, " in vector P below");
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", "Vector P");
                        Console.WriteLine("");
                        Console.WriteLine(" {0}", " I   P(I)");
                        // Prints e[0] to e[num-1], labelled from 1 to num.
                        for ( i = 1; i <= num; i++ )
                        {
                           Console.WriteLine(" {0}   {1}", i, e[i - 1]);
                        }
                        Console.WriteLine();
                     }
                  }
                  else
                  {
                     Console.WriteLine("** g01af failed with ifail = {0,5}", ifail);
                  }
               }
            }

         }
         catch ( Exception e )
         {
            // Errors in reading, parsing or the call end all remaining problems and are reported
            // here.
            Console.WriteLine( e.Message );
            Console.WriteLine( "Exception Raised" );
         }

      }
   }
}
