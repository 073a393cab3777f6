namespace DalraVan {
    using System;
    using TalteRia;

    /// <summary>
    /// this example finds the generalized eigenvalues and the associated
    /// right eigenvectors of the generalized eigenvalue problem Ax 
    /// = lambda Bx, where A and B are complex. Error estimates and
    /// condition numbers are also computed, Permutation, scaling, 
    /// condition numbers, and error bounds are also returned.
    /// </summary>

    // (If you change this example:
    //| please also update the corresponding example 
    //| program in Example Library documentation.)
    
    public class F08WPE {
    
        /// <summary>
        /// Default input path, relative to the working directory; Main replaces it only when
        /// exactly one argument is given.
        /// </summary>
        private static string datafile = @"ExampleData/f08wpe.d";

        /// <summary>
        /// Reads in the problem from a specified input file
        /// or a file specified on the Command-line,
        /// </summary>
        /// <param name="args">
        /// [0] The name of the file which contains the data for the 
        ///     problem, otherwise "f08wpe.d" is used.
        /// </param>
        static void Main(string[] args) {

            // Any other argument count, including two or more, leaves the default file in place.
            if (args.Length == 1) { 
                datafile = args[0];
            }

            // StartExample reads the static datafile, so the assignment above must happen before
            // this call.
            StartExample();
        }

        /// <summary>
        /// Reads in the problem data and solves the 
        /// problem using the NAG .NET class.
        /// </summary>
        public static void StartExample() {

            try {

                DataReader myData = new DataReader(datafile);

                Console.WriteLine("f08wp Example Program Results");
                myData.Reset();
                myData.Reset();
                Int32 i = 0, j = 0, info = 0;

                Double condVl = 0.0;
                Double condVr = 0.0;
                Double errBnd = 0.0;
                Double eps = 0.0;
                Double precision = 0.0;
                Double q9 = 0.0;
                Double r1 = 0.0;
                Double Abnrm = 0.0;
                Double Bbnrm = 0.0;

                Int32 ilo = 0;
                Int32 ihi = 0;

                // The first token gives the order of both square matrices and sizes every array
                // below.
                Int32 maxn = Int32.Parse(myData.Next());

                TalteRia.Complex[,] a = new Complex[maxn, maxn];
                TalteRia.Complex[] alpha = new Complex[maxn];
                TalteRia.Complex[,] b = new Complex[maxn, maxn];
                TalteRia.Complex[] beta = new Complex[maxn];
                // Only a 1x1 array is passed for left vectors, matching the "No vectors (left)"
                // option in the call below; vr holds one right eigenvector per column.
                TalteRia.Complex[,] vl = new Complex[1, 1];
                TalteRia.Complex[,] vr = new Complex[maxn, maxn];
                Double[] lscale = new Double[maxn];
                Double[] rscale = new Double[maxn];
                Double[] rconde = new Double[maxn];
                Double[] rcondv = new Double[maxn];

                if (1 < maxn) {
                    myData.Reset();

                    for (i = 1; i <= maxn; i++) {
                        for (j = 1; j <= maxn; j++) {
                            // The inner loop runs over columns, so tokens fill A one row at a
                            // time; the loops count from 1 and subtract 1 to index the zero-based
                            // arrays.
                            a[i - 1, j - 1] = Complex.Parse(myData.Next());
                        }
                    }

                    myData.Reset();

                    for (i = 1; i <= maxn; i++) {
                        for (j = 1; j <= maxn; j++) {
                            b[i - 1, j - 1] = Complex.Parse(myData.Next());
                        }
                    }

                    // Each eigenvalue comes back as the pair alpha[i], beta[i], and rconde and
                    // rcondv receive reciprocal condition numbers for the eigenvalues and the
                    // right vectors. Abnrm and Bbnrm are combined below into the error-bound
                    // scale.
                    F08.f08wp("Balance", "No vectors (left)", "Vectors (right)", "Both reciprocal condition numbers", maxn, a, b, alpha, beta, vl, vr, out ilo, out ihi, lscale, rscale, out Abnrm, out Bbnrm, rconde, rcondv, out info);

                    // Only a positive info is reported as failure; zero or a negative value falls
                    // through to printing results.
                    if (info > 0) {

                        Console.WriteLine("");
                        Console.WriteLine("  {0}{1,4}", "Failure in ZGGEVX. INFO =", info);

                    } else {

                        precision = X02.x02aj();
                        eps = X02.x02am();
                        // q9 scales the value combined from Abnrm and Bbnrm by precision; dividing
                        // it by a reciprocal condition number gives each printed error bound.
                        r1 = F06.f06bn(Abnrm, Bbnrm);
                        q9 = precision * r1;

                        for (i = 1; i <= maxn; i++) {

                            Console.WriteLine("");

                            // The ratio alpha/beta is printed only when beta is not tiny against
                            // alpha. For example, with eps 1e-16, alpha 1 and beta 1e-20, the test
                            // 1e-16 >= 1e-20 holds, so the eigenvalue is reported as infinite or
                            // undetermined instead of dividing.
                            if (Complex.Abs(alpha[i - 1]) * eps >= Complex.Abs(beta[i - 1])) {

                                Console.WriteLine("  {0}{1,2}{2}{3}\n  {4}{5,2}{6}({7,11:e4},{8,11:e4}){9}{10,2}{11}(", "Eigenvalue(", i, ")", " is numerically infinite or undetermined", "ALPHA(", i, ") = ", alpha[i - 1], ", BETA(", i, ") = ", beta[i - 1]);

                            } else {

                                Console.WriteLine("  {0}{1,2}{2}{3,11:e4}", "Eigenvalue(", i, ") = ", alpha[i - 1] / beta[i - 1]);

                            }

                            condVl = rconde[i - 1];
                            Console.WriteLine("");
                            Console.WriteLine("  {0}{1,8:e1}", "Reciprocal condition number = ", condVl);

                            // A zero reciprocal condition number would divide by zero, so it is
                            // reported as an infinite bound; otherwise, for example, q9 = 1e-15
                            // and condVl = 0.5 give an error bound of 2e-15.
                            if (condVl > 0.0) {

                                errBnd = q9 / condVl;
                                Console.WriteLine("  {0}{1,8:e1}", "Error bound                 = ", errBnd);

                            } else {

                                Console.WriteLine(" {0}", "Error bound is infinite");

                            }

                            Console.WriteLine("");
                            Console.Write(" {0}", "Eigenvector(");
                            Console.Write(" {0}", i);
                            Console.WriteLine(" {0}", ")");

                            for (j = 1; j <= maxn; j++) {

                                // Column i of vr is eigenvector i, and a line break follows every
                                // third element. With maxn 4 it breaks after element 3, and the
                                // WriteLine below ends the row holding element 4.
                                Console.Write("{0, 11:e4}{1}", vr[j - 1, i - 1], (j % 3 == 0)?"\n":"");

                            }
                            
                            Console.WriteLine();

                            // The same bound is computed for the eigenvector, using rcondv in
                            // place of rconde.
                            condVr = rcondv[i - 1];
                            Console.WriteLine("");
                            Console.WriteLine("  {0}{1,8:e1}", "Reciprocal condition number = ", condVr);

                            if (condVr > 0.0) {

                                errBnd = q9 / condVr;
                                Console.WriteLine("  {0}{1,8:e1}", "Error bound                 = ", errBnd);

                            } else {

                                Console.WriteLine(" {0}", "Error bound is infinite");

                            }

                        }
                    }
                } else {

                    Console.WriteLine("");
                    Console.WriteLine(" {0}", "n < 1.");

                }
            } catch (Exception e) {

                // Any exception from reading, parsing or the solver ends the run here with its
                // message, rather than propagating out of Main.
                Console.WriteLine(e.Message);
                Console.WriteLine("Exception Raised");

            }
        }
    }
}
