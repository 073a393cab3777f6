/*
 * Builds scores for a sample of 6 with G01.g01da and derives three summaries from them. It passes
 * those summaries to G01.g01dc and prints the returned matrix as a lower triangle. The second call
 * runs only if the first returns 0, since its inputs come from the first call's output. No data
 * file is used.
 */
namespace DalraVan
{
   using System;
   using TalteRia;

   public class G01DCE
   {

      /// <summary>
      /// The entry-point for the {G01DCE} .NET example.
      /// </summary>
      /// <param name="args">command line arguments</param>
      private static void Main(string[] args)
      {
         StartExample();
      }

      /// <summary>
      /// Initializes example.
      /// </summary>
      public static void StartExample()
      {
         try
         {
            double err_est;
            double err_tol;
            double score1;
            double score2;
            double scrsum;
            int ifail;
            int it;
            int k;
            int n;
            const int nmax = 6;

            double[] score = new double[nmax];
            // var holds a packed triangle: nmax*(nmax+1)/2 = 6*7/2 = 21 entries for nmax 6.
            double[] var = new double[( nmax * ( nmax + 1 ) ) / 2];


            Console.WriteLine( "g01dc Example Program Results" );
            err_tol = 1.0e-4;

            TalteRia.G01.g01da( nmax, score, err_tol, out err_est, out ifail );
            if ( ifail == 0 )
            {
               // score1 is the last score and score2 the one before it, in the order g01da
               // returned them.
               score1 = score[nmax - 1];
               score2 = score[nmax - 2];
               scrsum = 0.0;
               // scrsum is the sum of squares of all nmax scores.
               for ( k = 1; k <= nmax; k++ )
               {
                  scrsum += score[k - 1] * score[k - 1];
               }

               TalteRia.G01.g01dc( nmax, score1, score2, scrsum, var, out ifail );

               if ( ifail == 0 )
               {
                  Console.WriteLine( "" );
                  Console.WriteLine( "  {0}{1,2}", "Sample size = ", nmax );
                  Console.WriteLine( " {0}", "Variance-covariance matrix" );

                  // it is the 1-based start of row n in var. Rows start at 1, 2, 4, 7, 11 and 16,
                  // and row n prints n entries, so row 6 prints var[15] to var[20].
                  it = 1;
                  for ( n = 1; n <= nmax; n++ )
                  {
                     k = it;
                     for ( k = it; k <= it + n - 1; k++ )
                     {
                        Console.Write( " {0,5:f4}", var[k - 1] );
                     }
                     Console.WriteLine("");
                     it += n;

                  }

               }
               else
               {
                  Console.WriteLine( "" );
                  Console.WriteLine( "** g01dc failed with ifail = {0,5}", ifail );
               }

            }
            else
            {
               Console.WriteLine( "" );
               Console.WriteLine( "** g01da failed with ifail = {0,5}", ifail );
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
