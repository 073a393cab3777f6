using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
   using static TalteRia.C09;
   /// <summary>
   /// C09CCE Example Program
   /// </summary>
   public class C09CCE
   {
      #region //ENTRY POINT
      /// <summary>
      /// C09CCE Example Main Program
      /// </summary>
      /// <param name="args">Command Line Arguments</param>
      static void Main(string[] args)
      {
         // A single command-line argument replaces the default data file path.
         if (args.Length == 1)
         { datafile = args[0]; }
         StartExample();
      }
      #endregion

      #region Constants and Variables
      private static string datafile = "ExampleData/c09cce.d";
      #endregion

      /// <summary>
      /// Start Example
      /// </summary>
      public static void StartExample()
      {
         try
         {
            // Read wavelet, end mode and size of data value
            TalteRia.DataReader datin = new TalteRia.DataReader(datafile);
            int n, lold, lods, ifail, tcwcount, nlevel;
            String wname = "";
            // Skip heading in data file
            Console.WriteLine("c09cc Example Program Results");
            // Each Reset appears to move to the next data line; the first two skip the heading
            // before n is read.
            datin.Reset();
            datin.Reset();
            n = int.Parse(datin.Next());
            datin.Reset();
            // Read systems parameters from data file
            String title = datin.Next();
            // title and emode come from the same line, after a Reset that follows n.
            String emode = datin.Next();
            // Allocate wx and y
            double[] x = new double[n];
            double[] y = new double[n];
            // Output example descriptive header
            if (n >= 2)
            {
               Console.WriteLine("   MLDWT :: Wavelet : {0,10}, " +
                                 "End mode : {1,10} N = {2,10}",
                                 title, emode, n);
               datin.Reset();
               // Read original data from dataset
               for (int i = 1; i <= n; i++)

               { x[i - 1] = double.Parse(datin.Next(), CultureInfo.InvariantCulture); }

               // Analysis the Original Data
               Console.WriteLine(" {0}", " Input Data      x :");
               for (int i = 1; i <= n; i++)
               { Console.Write(" {0, 8:f4}{1}", x[i - 1], (i%8 == 0?"\n":"")); }

               Console.WriteLine();
               // Set wavelet name
               wname = "M";
               try
               {
                  // Initialize the communication object for the chosen wavelet
                  C09Communications cc = new C09Communications(title, wname,
                                                             emode, n, out ifail);
                  // These sizes must be read before c and nlevel1 are allocated, because they
                  // depend on them.
                  lold = cc.ResolutionLevelCount;
                  _ = cc.FilterLength;
                  lods = cc.ApproximateCoeffCount;
                  // Check for (SOFT) failure
                  if (ifail != 0)
                  {
                     Console.WriteLine(
                                       " ** C09Communications constructor returned" +
                                       " with ifail = {0, 3}", ifail);
                     return;
                  }
                  // Calculating: for given n (signal length), wavelet Coefficients c of length the sum of components of nlevel and
                  //      nlevel: array, allocated by the caller with at least (lold +1) elements, containing the number of wavelet coefficients in c
                  // c: is an array should be given with lods elements
                  double[] c = new double[lods];
                  // Needs lold + 1 entries, one for the approximation level plus one per detail
                  // level.
                  int[] nlevel1 = new int[lold + 1];
                  c09cc(n, x, c, nlevel1, cc, out ifail);
                  // Check for (SOFT) failure
                  if (ifail == 0)
                  {
                     Console.WriteLine("   Number of Levels : {0,10}", lold);
                     Console.WriteLine("   Number of coefficients in each level : ");

                     for (int i = 1; i <= lold + 1; i++)
                     {  Console.Write(" {0, 8}",  nlevel1[i - 1]); }

                     Console.WriteLine();
                     tcwcount = 0;
                     // The sum of the per-level counts is how many entries of c were filled; only
                     // that many are printed.
                     for (int i = 1; i <= lold + 1; i++)
                     {  tcwcount = tcwcount + nlevel1[i - 1]; }

                     Console.WriteLine("   Wavelet coefficients C : ");
                     for (int i = 1; i <= tcwcount; i++)
                     {
                        Console.Write(" {0, 8:f4}{1}", c[i - 1], (i % 8 == 0 ? "\n" : ""));
                     }

                     Console.WriteLine();
                     // Find the inverse DWT
                     nlevel = n;
                     // Uses the same cc as the forward transform, so the wavelet and end mode must
                     // not change in between.
                     c09cd(lold, c, nlevel, y, cc, out ifail);
                     if (ifail != 0)
                     {
                        Console.WriteLine(
                                          " ** c09cd returned with ifail = {0, 3}",
                                          ifail);
                     }
                     else
                     {
                        Console.WriteLine("   Reconstruction" +
                                          "              Y : ");
                        for (int i = 1; i <= nlevel; i++)
                        { Console.Write(" {0, 8:f4}{1}", y[i - 1], (i % 8 == 0 ? "\n" : "")); }
                        Console.WriteLine();
                     }
                  }
                  else
                  {
                     Console.WriteLine(
                                       " ** c09cc returned with ifail = {0, 3}",
                                       ifail);
                  }
               }
               catch (Exception excep)
               {
                  Console.WriteLine(excep.Message);
                  Console.WriteLine("Exception Raised");
               }
            }
         }
         catch (Exception excep)
         {
            Console.WriteLine(excep.Message);
            Console.WriteLine("Exception Raised");
         }
      }
   }
}
