/*
 * Checks the C05 zero finders, C06 Fourier transforms and C09 wavelet routines in two ways: by
 * running DalraVan example programs through ExampleRun.Start and parsing numbers out of the
 * printed text, and by calling the routines directly. Rows and Flat turn a labelled block of that
 * text into numbers. Dft gives an independent direct-sum transform, with the same 1/sqrt n
 * scaling, to compare against. Near does the element-wise tolerance checks. Argument tests wrap
 * each bad call in ExampleRun.Capture and assert both the ifail code and a fragment of the
 * message. Reverse-communication tests call a routine in a loop, evaluating the function whenever
 * the returned flag asks for it, until the flag comes back as zero.
 */
using System;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    public class C05C06C09Tests
    {
        /// <summary>The numbers on the count non-empty lines after the first line holding header.</summary>
        static double[][] Rows(string output, string header, int count)
        {
            // The text is cut at the first occurrence of header. If the header is absent, IndexOf
            // gives -1 and Substring throws, so a renamed label fails the test with an exception
            // rather than a wrong number.
            string[] lines = output.Substring(output.IndexOf(header, StringComparison.Ordinal)).Split('\n');
            // Skip(1) drops the header's own line, so numbers on that line are never read. Blank
            // lines do not count toward count. If fewer lines remain, Take returns fewer rows and
            // the later length or index checks fail.
            return lines.Skip(1).Where(l => l.Trim().Length > 0).Take(count).Select(l => ExampleRun.Numbers(l, "")).ToArray();
        }

        /// <summary>
        /// The rows are joined in order, so for three-column rows (index, real, imaginary) the
        /// values of row k sit at positions 3k, 3k+1 and 3k+2.
        /// </summary>
        static double[] Flat(double[][] rows) => rows.SelectMany(r => r).ToArray();

        /// <summary>(1/sqrt n) sum_j x_j exp(-2 pi i jk/n), as (re, im) pairs.</summary>
        static double[,] Dft(double[] x)
        {
            // This is a plain O(n^2) sum used as the reference. For a constant sequence x_j = c it
            // gives z_0 = c sqrt n and zero for every other k.
            int n = x.Length;
            var z = new double[n, 2];
            for (int k = 0; k < n; k++)
                for (int j = 0; j < n; j++)
                {
                    // The real part takes the cosine term of exp(-2 pi i jk/n).
                    z[k, 0] += x[j] * Math.Cos(2 * Math.PI * j * k / n) / Math.Sqrt(n);
                    // The imaginary part is subtracted because the exponent is negative: exp(-i t)
                    // = cos t - i sin t.
                    z[k, 1] -= x[j] * Math.Sin(2 * Math.PI * j * k / n) / Math.Sqrt(n);
                }
            return z;
        }

        /// <summary>
        /// The lengths are compared first, so a mis-parsed row fails on a clear length mismatch
        /// instead of an index error. Each value must then lie in the closed range want +/- tol.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            Assert.Equal(want.Length, got.Length);
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        [Fact]
        public void C05ZDE_FindsTheBardJacobianConsistent()
        {
            // Bard residuals f_i = y_i - (x1 + i/(x2 (16-i) + x3 min(i, 16-i))); a right Jacobian scores near 1 on every row.
            double[] y = { 0.14, 0.18, 0.22, 0.25, 0.29, 0.32, 0.35, 0.39, 0.37, 0.58, 0.73, 0.96, 1.34, 2.10, 4.39 };
            // ExampleRun.Start runs the example program given by type, and its printed text is
            // parsed below.
            string output = ExampleRun.Start(typeof(DalraVan.C05ZDE));
            // Six lines after the label are flattened and the first three values are dropped,
            // which leaves fifteen values to line up with the residuals for i = 1..15.
            double[] fvec = Flat(Rows(output, "fvec at x =", 6)).Skip(3).ToArray();
            // The residuals are computed at x = (0.92, 0.13, 0.54). For i = 1: 0.14 - (0.92 +
            // 1/(0.13*15 + 0.54*1)) = 0.14 - (0.92 + 1/2.49), which is about -1.1816.
            Near(Enumerable.Range(1, 15).Select(i => y[i - 1] - (0.92 + i / (0.13 * (16 - i) + 0.54 * Math.Min(i, 16 - i)))).ToArray(), fvec, 1e-4);
            // The label keeps its leading spaces so it matches the column heading exactly. All
            // values on the five rows after it must lie in [0.99, 1.0].
            Assert.All(Flat(Rows(output, "     err", 5)), e => Assert.InRange(e, 0.99, 1.0));
        }

        [Fact]
        public void C06EAE_MatchesTheDirectSumAndRestoresTheData()
        {
            string output = ExampleRun.Start(typeof(DalraVan.C06EAE));
            // 1 + cos(2 pi j/8) + 2 sin(4 pi j/8): z0 = sqrt 8, z1 = z7 = sqrt 2, z2 = -i sqrt 8, z6 = i sqrt 8.
            double s8 = Math.Sqrt(8), s2 = Math.Sqrt(2);
            // Each printed row is (k, real, imaginary). Dropping every third value (the index
            // column) leaves the real and imaginary pairs for k = 0..7 in the order of the
            // expected array.
            Near(new[] { s8, 0, s2, 0, 0, -s8, 0, 0, 0, 0, 0, 0, 0, s8, s2, 0 },
                 Flat(Rows(output, "Real      Imag", 8)).Where((v, i) => i % 3 != 0).ToArray(), 1e-5);
            // The unit impulse at j = 1 (n = 7): z_k = exp(-2 pi i k/7)/sqrt 7.
            double[] second = Flat(Rows(output.Substring(output.IndexOf("Restored")), "Real      Imag", 7));
            double[,] z = Dft(new double[] { 0, 1, 0, 0, 0, 0, 0 });
            // Each three-value row is checked whole, so the printed index k must match as well as
            // the direct-sum real and imaginary parts.
            for (int k = 0; k < 7; k++) Near(new[] { k, z[k, 0], z[k, 1] }, second.Skip(3 * k).Take(3).ToArray(), 1e-5);
            // Rows under this heading are (index, original, restored). Columns 1 and 2 must agree
            // to five decimals, which checks that the inverse transform gives back the data.
            foreach (double[] r in Rows(output, "Original  Restored", 8)) Assert.Equal(r[1], r[2], 5);
        }

        [Fact]
        public void C06EBE_GivesTheCosineAndSineOfItsHermitianData()
        {
            // z1 = z7 = 2 sqrt 2, z2 = conj z6 = 2i sqrt 2 give 2 cos(2 pi j/8) + 2 sin(4 pi j/8).
            string output = ExampleRun.Start(typeof(DalraVan.C06EBE));
            // The value is read from column 1 of each row, the column after the index.
            double[][] rows = Rows(output, "Components of discrete Fourier transform", 8);
            // For j = 1: 2 cos(pi/4) + 2 sin(pi/2) = sqrt 2 + 2, about 3.4142. For j = 2 both
            // terms vanish, so the value is 0.
            for (int j = 0; j < 8; j++) Assert.Equal(2 * Math.Cos(Math.PI * j / 4) + 2 * Math.Sin(Math.PI * j / 2), rows[j][1], 4);
            foreach (double[] r in Rows(output, "Original  Restored", 8)) Assert.Equal(r[1], r[2], 5);
        }

        [Fact]
        public void C06GBE_ConjugatesTheTransformOfZeroToThree()
        {
            // x = 0,1,2,3: z = (6, -2+2i, -2, -2-2i)/2; conjugated (3, -1-i, -1, -1+i).
            string output = ExampleRun.Start(typeof(DalraVan.C06GBE));
            // The index column is kept in the flattened rows, so the expected values interleave k
            // with each pair: (0, 3, 0), (1, -1, -1), (2, -1, 0), (3, -1, 1).
            Near(new double[] { 0, 3, 0, 1, -1, -1, 2, -1, 0, 3, -1, 1 }, Flat(Rows(output, "Real      Imag", 4)), 1e-5);
        }

        [Fact]
        public void C06FPE_MatchesTheDirectSumForEachSequenceAndRestoresThem()
        {
            string output = ExampleRun.Start(typeof(DalraVan.C06FPE));
            // There are three sequences, one per line, each compared below against Dft on six
            // terms k = 0..5.
            double[][] data = Rows(output, "Original data values", 3);
            // In full complex form each sequence takes two rows, real parts then imaginary parts,
            // so sequence j is at rows 2j and 2j + 1.
            double[][] full = Rows(output, "Fourier transforms in full complex form", 6);
            for (int j = 0; j < 3; j++)
            {
                double[,] z = Dft(data[j]);
                // Only the first six terms of the direct sum are compared, which assumes each data
                // row has six values. A shorter row would make z[k, 0] go out of range.
                Near(Enumerable.Range(0, 6).Select(k => z[k, 0]).ToArray(), full[2 * j], 1e-4);
                Near(Enumerable.Range(0, 6).Select(k => z[k, 1]).ToArray(), full[2 * j + 1], 1e-4);
                // The restored block is parsed again on each pass, and row j must match the
                // original row j within 1e-4.
                Near(data[j], Rows(output, "restored by inverse transform", 3)[j], 1e-4);
            }
        }

        [Fact]
        public void C06FQE_GivesConstantAndCosineFromSingleTermsAndRestoresThem()
        {
            // z0 = sqrt 6 gives 1 everywhere; z1 = z5 = 1 gives (2/sqrt 6) cos(pi j/3).
            string output = ExampleRun.Start(typeof(DalraVan.C06FQE));
            // The first two rows of real values come from the two single-term inputs described
            // above.
            double[][] real = Rows(output, "Discrete Fourier transforms (real values)", 2);
            Near(Enumerable.Repeat(1.0, 6).ToArray(), real[0], 1e-4);
            // For j = 0 the value is 2/sqrt 6, about 0.8165. For j = 3, cos pi = -1 gives about
            // -0.8165.
            Near(Enumerable.Range(0, 6).Select(j => 2 / Math.Sqrt(6) * Math.Cos(Math.PI * j / 3)).ToArray(), real[1], 1e-4);
            // Both blocks hold one row per sequence, so the round trip is checked row by row.
            double[][] data = Rows(output, "Original data values", 3), back = Rows(output, "restored by inverse transform", 3);
            for (int j = 0; j < 3; j++) Near(data[j], back[j], 1e-4);
        }

        [Fact]
        public void C06GQE_NegatesTheImaginaryPartsOnly()
        {
            string output = ExampleRun.Start(typeof(DalraVan.C06GQE));
            // The full complex form alternates rows: even rows hold real parts and odd rows hold
            // imaginary parts.
            double[][] before = Rows(output, "Original data written in full complex form", 6);
            double[][] after = Rows(output, "Conjugated data written in full complex form", 6);
            // Row 1 is 1 2 3 4 5 in Hermitian storage: z1 = 2 + 5i, z2 = 3 + 4i.
            Near(new double[] { 1, 2, 3, 3, 2 }, before[0], 1e-4);
            // The imaginary parts end with -4 and -5 because a Hermitian sequence of length 5 has
            // z3 = conj z2 and z4 = conj z1. z0 has no imaginary part.
            Near(new double[] { 0, 5, 4, -4, -5 }, before[1], 1e-4);
            // Conjugation must leave the even (real) rows unchanged and negate only the odd
            // (imaginary) rows.
            for (int j = 0; j < 6; j++) Near(before[j].Select(v => j % 2 == 0 ? v : -v).ToArray(), after[j], 1e-4);
        }

        [Fact]
        public void C09CAE_GivesHaarSumsAndDifferencesAndReconstructs()
        {
            // x = 2 4 1 3 5 9 7, half-point extension repeats the last 7: pairs (2,4) (1,3) (5,9) (7,7).
            string output = ExampleRun.Start(typeof(DalraVan.C09CAE));
            // r = sqrt(1/2) is the Haar filter weight. Each pair (a, b) gives the approximation (a
            // + b) r and the detail (a - b) r.
            double r = Math.Sqrt(0.5);
            // The sums of the four pairs are 6, 4, 14 and 14, each times r.
            Near(new[] { 6 * r, 4 * r, 14 * r, 14 * r }, Rows(output, "Approximation coefficients CA", 1)[0], 1e-4);
            // The differences are 2-4, 1-3, 5-9 and 7-7, that is -2, -2, -4 and 0, each times r.
            Near(new[] { -2 * r, -2 * r, -4 * r, 0 }, Rows(output, "Detail coefficients", 1)[0], 1e-4);
            // The reconstruction must give back exactly the seven input values, not the repeated
            // eighth value used for the extension.
            Near(new double[] { 2, 4, 1, 3, 5, 9, 7 }, Rows(output, "Reconstruction", 1)[0], 1e-4);
        }

        [Fact]
        public void C09CCE_KeepsTheEnergyOfThePeriodicDb2TransformAndReconstructs()
        {
            string output = ExampleRun.Start(typeof(DalraVan.C09CCE));
            // Both the input and the coefficients are printed over two lines and flattened into
            // one vector each.
            double[] x = Flat(Rows(output, "Input Data", 2)), c = Flat(Rows(output, "Wavelet coefficients C", 2));
            // The first level count, 4, is why Take(4) below sums exactly the first four
            // coefficients.
            Assert.Equal(new double[] { 4, 4, 8 }, Rows(output, "Number of coefficients in each level", 1)[0]);
            // Orthogonal periodic transform: sum c^2 = sum x^2; each level-2 approximation has taps summing to 1/2 per sample.
            Assert.InRange(c.Sum(v => v * v), x.Sum(v => v * v) - 0.05, x.Sum(v => v * v) + 0.05);
            Assert.InRange(c.Take(4).Sum(), x.Sum() / 2 - 1e-3, x.Sum() / 2 + 1e-3);
            Near(x, Flat(Rows(output, "Reconstruction", 2)), 1e-4);
        }

        [Fact]
        public void C05AndC06RejectBadArgumentsWithTheirOwnMessages()
        {
            int ifail = 0;
            // mode = 3 is refused before any work is done: ifail is 1 and the message repeats the
            // value.
            string output = ExampleRun.Capture(() => TalteRia.C05.c05zd(3, 2, 1, new double[1], new double[2], new double[2, 1], new double[1], new double[2], new double[2], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, mode = 3.", output);

            // n = 1 is below the lower limit of c06ea, which gives ifail 3.
            output = ExampleRun.Capture(() => TalteRia.C06.c06ea(new double[1], 1, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("On entry, n = 1.\n Constraint: n > 1.", output);
            // 46 = 2 * 23, and 23 is larger than 19, so c06eb refuses it with ifail 1 and prints
            // n.
            output = ExampleRun.Capture(() => TalteRia.C06.c06eb(new double[46], 46, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("prime factors of n is greater than 19.\n n = 46.", output);
            // m = 0 sequences is refused with ifail 1.
            output = ExampleRun.Capture(() => TalteRia.C06.c06gs(0, 4, new double[4], new double[4], new double[4], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, m = 0.", output);
        }

        [Fact]
        public void C06MultipleTransformsCheckInitAndTrig()
        {
            int ifail = 0;
            // init must be one of the accepted words. "X" gives ifail 3 and the message quotes it.
            string output = ExampleRun.Capture(() => TalteRia.C06.c06fp(1, 4, new double[4], "X", new double[8], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("'X' is an invalid value of init.", output);
            // A new zero-filled trig array passed with "Subsequent" gives ifail 4, because no
            // earlier "Initial" call has filled it.
            output = ExampleRun.Capture(() => TalteRia.C06.c06fq(1, 4, new double[4], "Subsequent", new double[8], out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("trig array never initialized", output);
            // The trig array holds 2n = 8 values for n = 4.
            double[] trig = new double[8];
            // This "Initial" call must come first. Without it the next call would fail as
            // uninitialised (ifail 4) rather than as incompatible.
            TalteRia.C06.c06fp(1, 4, new double[4], "Initial", trig, out ifail);
            // The trig array was set up for n = 4, so reusing it with n = 3 gives ifail 5.
            output = ExampleRun.Capture(() => TalteRia.C06.c06fp(1, 3, new double[3], "Subsequent", trig, out ifail));
            Assert.Equal(5, ifail);
            Assert.Contains("n and trig array incompatible", output);
        }

        [Fact]
        public void C09RoutinesRejectBadArgumentsWithTheirOwnMessages()
        {
            int ifail = 0;
            // The constructor checks n itself: n = 1 fails n >= 2 with ifail 4, before any
            // transform routine is called.
            string output = ExampleRun.Capture(() => new TalteRia.C09.C09Communications("Haar", "S", "P", 1, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("On entry, n = 1.\n Constraint: n >= 2.", output);

            // This object is set up for single-level ("S") transforms of length 8. The calls below
            // show that it keeps that length and kind.
            var single = new TalteRia.C09.C09Communications("DB2", "S", "Z", 8, out ifail);
            // c09ca is called with n = 6, but the object was set up for 8, so it refuses with
            // ifail 1 and prints both lengths.
            output = ExampleRun.Capture(() => TalteRia.C09.c09ca(6, new double[6], new double[5], new double[5], single, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("n = 6,\n n should be 8.", output);
            // The multi-level c09cc refuses an object set up by the "S" constructor with ifail 7.
            // The message names the value that the initialiser stored.
            output = ExampleRun.Capture(() => TalteRia.C09.c09cc(8, new double[8], new double[20], new int[4], single, out ifail));
            Assert.Equal(7, ifail);
            Assert.Contains("itrans in routine c09aa = 1", output);

            var multi = new TalteRia.C09.C09Communications("Haar", "M", "P", 8, out ifail);
            // A multi-level Haar object of length 8 needs at least 8 coefficients, so c of length
            // 7 gives ifail 3.
            output = ExampleRun.Capture(() => TalteRia.C09.c09cc(8, new double[8], new double[7], new int[4], multi, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("dimension of array c = 7.\n Constraint: dimension of array c >= 8.", output);
            // nwlinv = 0 is refused with ifail 1 before the coefficients are read.
            output = ExampleRun.Capture(() => TalteRia.C09.c09cd(0, new double[8], 8, new double[8], multi, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, nwlinv = 0.", output);
        }
    

        [Fact]
        public void C05ZeroOfOneVariableFromABracketOrAStartPoint()
        {
            int ifail;
            double x, a, b;
            // [0, 2] brackets the zero of t^2 - 2, since f(0) = -2 and f(2) = 2, so x should come
            // back as sqrt 2.
            C05.c05ay(0, 2, 1e-10, 0, t => t * t - 2, out x, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x, 8);
            // The fixed point of cos, 0.7390851332151607 (the Dottie number).
            x = 1;
            // c05au starts at x = 1 and steps by 0.1 to look for a sign change, then refines. It
            // returns the final interval [a, b] as well as x.
            C05.c05au(ref x, 0.1, 1e-10, 0, t => Math.Cos(t) - t, out a, out b, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(0.7390851332151607, x, 8);
            // The returned interval must contain x and be narrower than 1e-8.
            Assert.True(a <= x && x <= b && b - a < 1e-8);
        }

        [Fact]
        public void C05ZeroFindersRejectBadInputWithTheirOwnMessages()
        {
            int ifail = 0;
            double x = 0, a, b;
            // a = b = 1 gives an empty bracket, which is refused with ifail 1.
            string output = ExampleRun.Capture(() => C05.c05ay(1, 1, 1e-6, 0, t => t, out x, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: a != b.", output);
            // f(1) = 1 and f(2) = 2 have the same sign, so there is no bracket. The message prints
            // both values.
            output = ExampleRun.Capture(() => C05.c05ay(1, 2, 1e-6, 0, t => t, out x, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("have the same sign with neither equalling 0.0:\n f( a) = 1 and f( b) = 2.", output);
            // eps = 0 is refused with ifail 1.
            output = ExampleRun.Capture(() => C05.c05au(ref x, 0.1, 0, 0, t => t, out a, out b, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, eps = 0.", output);
            // t^2 + 1 has no real zero, so the search never finds a sign change and gives ifail 2.
            output = ExampleRun.Capture(() => C05.c05au(ref x, 0.1, 1e-6, 0, t => t * t + 1, out a, out b, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("An interval containing the zero could not be found.", output);
            // 1/t is infinite at 0, where the mesh from -0.5 (step 0.5) and the secant step on [-1, 2] land: a pole.
            x = -0.5;
            // Starting at -0.5 with step 0.5 makes the search land on the pole of 1/t, which gives
            // ifail 3 and the pole warning.
            output = ExampleRun.Capture(() => C05.c05au(ref x, 0.5, 1e-6, 0, t => 1 / t, out a, out b, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("Solution may be a pole rather than a zero.", output);
            // 1/t changes sign across [-1, 2] through its pole, and c05ay reports this with ifail
            // 3.
            output = ExampleRun.Capture(() => C05.c05ay(-1, 2, 1e-6, 0, t => 1 / t, out x, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("might contain\n a pole rather than a zero.", output);
        }

        [Fact]
        public void C05ayReturnsThePointWhereItStoppedAtAPole()
        {
            // 1/t changes sign on [-1, 2] through its pole at 0, not through a zero; a later step lands on it.
            int ifail = 0;
            // x starts at 1, so the check below fails unless the routine overwrites x with the
            // point where it stopped.
            double x = 1;
            // The lambda assigns x and ifail, which the asserts read after Capture returns.
            ExampleRun.Capture(() => C05.c05ay(-1, 2, 1e-10, 0, t => 1 / t, out x, out ifail));
            Assert.Equal(3, ifail);
            // The stopping point must lie within tol (1e-10) of the pole at 0.
            Assert.True(Math.Abs(x) <= 1e-10);
        }

        // x0^2 + x1^2 = 4 and x0 = x1: the root from (1, 2) is (sqrt 2, sqrt 2).
        static void Circle(int n, double[] x, double[] f) { f[0] = x[0] * x[0] + x[1] * x[1] - 4; f[1] = x[0] - x[1]; }
        /// <summary>
        /// This is the analytic Jacobian of Circle, with rows [2 x0, 2 x1] and [1, -1]. At the root
        /// both entries of the first row are 2 sqrt 2.
        /// </summary>
        static void CircleJ(double[] x, double[,] j) { j[0, 0] = 2 * x[0]; j[0, 1] = 2 * x[1]; j[1, 0] = 1; j[1, 1] = -1; }

        [Fact]
        public void C05SystemsOfNonlinearEquationsSolve()
        {
            int ifail, nfev, njev;
            double[] x = { 1, 2 }, f = new double[2], r = new double[3], qtf = new double[2];
            // The lambda fits Circle to the solver's callback shape and ignores the ref flag, so
            // it never asks the solver to stop.
            C05.c05qb((int n, double[] xx, double[] ff, ref int fl) => Circle(n, xx, ff), 2, x, f, 1e-10, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[0], 8);
            Assert.Equal(Math.Sqrt(2), x[1], 8);

            x = new double[] { 1, 2 };
            var fjac = new double[2, 2];
            // The argument after the three difference-Jacobian settings is the mode. The failing
            // call later in this class passes 3 in the same place and is told "mode = 3". r holds
            // n(n+1)/2 = 3 values for n = 2.
            C05.c05qc((int n, double[] xx, double[] ff, ref int fl) => Circle(n, xx, ff), 2, x, f, 1e-10, 200, 1, 1, 0, 1,
                      new double[2], 100, 0, out nfev, fjac, r, qtf, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[1], 8);
            // nfev counts calls to the function and must be larger than 2 for this start point.
            Assert.True(nfev > 2);
            // fjac returns the orthogonal Q of the final Jacobian's QR: its columns are orthonormal.
            Assert.Equal(0, fjac[0, 0] * fjac[0, 1] + fjac[1, 0] * fjac[1, 1], 10);

            x = new double[] { 1, 2 };
            // The flag chooses the work: 1 asks for function values, and any other value asks for
            // the Jacobian in jj.
            C05.c05rb((int n, double[] xx, double[] ff, double[,] jj, ref int fl) => { if (fl == 1) Circle(n, xx, ff); else CircleJ(xx, jj); },
                      2, x, f, fjac, 1e-10, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[0], 8);

            x = new double[] { 1, 2 };
            C05.c05rc((int n, double[] xx, double[] ff, double[,] jj, ref int fl) => { if (fl == 1) Circle(n, xx, ff); else CircleJ(xx, jj); },
                      2, x, f, fjac, 1e-10, 100, 1, new double[2], 100, 0, out nfev, out njev, r, qtf, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[1], 8);
            // njev must show at least one Jacobian evaluation.
            Assert.True(njev >= 1);
        }

        [Fact]
        public void C05SystemSolversRejectBadInputWithTheirOwnMessages()
        {
            int ifail = 0, nfev, njev;
            double[] x = { 1, 2 }, f = new double[2];
            var fjac = new double[2, 2];
            // A negative xtol is refused with ifail 12, and the value is printed.
            string output = ExampleRun.Capture(() => C05.c05qb((int n, double[] xx, double[] ff, ref int fl) => Circle(n, xx, ff), 2, x, f, -1, out ifail));
            Assert.Equal(12, ifail);
            Assert.Contains("On entry, xtol = -1.", output);
            // The callback sets its flag to -3 on its first call. The solver stops with ifail 5
            // and reports that value.
            output = ExampleRun.Capture(() => C05.c05qb((int n, double[] xx, double[] ff, ref int fl) => fl = -3, 2, x, f, 0, out ifail));
            Assert.Equal(5, ifail);
            Assert.Contains("iflag was set negative in fcn.\n iflag = -3.", output);
            // mode = 3 at the mode position is refused with ifail 13.
            output = ExampleRun.Capture(() => C05.c05qc((int n, double[] xx, double[] ff, ref int fl) => Circle(n, xx, ff), 2, x, f, 0, 200, 1, 1, 0, 3,
                                                        new double[2], 100, 0, out nfev, fjac, new double[3], new double[2], out ifail));
            Assert.Equal(13, ifail);
            Assert.Contains("On entry, mode = 3.", output);
            // n = 0 is refused with ifail 11 before the empty callback is ever used.
            output = ExampleRun.Capture(() => C05.c05rb((int n, double[] xx, double[] ff, double[,] jj, ref int fl) => { }, 0, x, f, fjac, 0, out ifail));
            Assert.Equal(11, ifail);
            Assert.Contains("On entry, n = 0.", output);
            // In mode 2 the diag entries are scale factors and must all be positive, so the 0 in
            // {1, 0} gives ifail 15.
            output = ExampleRun.Capture(() => C05.c05rc((int n, double[] xx, double[] ff, double[,] jj, ref int fl) => { }, 2, x, f, fjac, 0, 100, 2,
                                                        new double[] { 1, 0 }, 100, 0, out nfev, out njev, new double[3], new double[2], out ifail));
            Assert.Equal(15, ifail);
            Assert.Contains("mode = 2 and diag contained a non-positive element.", output);
        }
    

        [Fact]
        public void C05ReverseCommunicationAndContinuationFindZeros()
        {
            // The zero of t^3 - 2 is the cube root of 2, about 1.2599.
            Func<double, double> f = t => t * t * t - 2;
            // x = 1 and y = 2 bracket the zero, since f(1) = -1 and f(2) = 6. fx must be f at the
            // current x on every call.
            double cbrt2 = Math.Pow(2, 1.0 / 3), x = 1, y = 2, fx = f(1), h = 0.5;
            int ind = -1, ifail;
            // c holds the routines' state between calls, so the same array must be passed on every
            // pass of a loop.
            double[] c = new double[26];
            // Each call may move x. The loop evaluates f at the new x and passes it back, and
            // stops when ind returns to 0.
            do { C05.c05az(ref x, ref y, fx, 1e-12, 0, c, ref ind, out ifail); fx = f(x); } while (ind != 0);
            Assert.Equal(0, ifail);
            Assert.Equal(cbrt2, x, 10);
            x = 0; y = 0; fx = f(0); ind = 1;
            // With ind = 1, c05av searches from x = 0 with step h and stays within [-10, 10]. On
            // exit x and y hold the ends of the interval found.
            do { C05.c05av(ref x, fx, ref h, -10, 10, ref y, c, ref ind, out ifail); fx = f(x); } while (ind != 0);
            Assert.Equal(0, ifail);
            // The ends must bracket the zero: f(x) f(y) <= 0, and the cube root of 2 lies between
            // them.
            Assert.True(f(x) * f(y) <= 0 && Math.Min(x, y) <= cbrt2 && cbrt2 <= Math.Max(x, y));
            x = 1; ind = -1;
            do { C05.c05ax(ref x, fx, 1e-12, 0, 0.1, c, ref ind, out ifail); fx = f(x); } while (ind != 0);
            Assert.Equal(0, ifail);
            Assert.Equal(cbrt2, x, 10);
            // exp(-x) = x at the omega constant 0.5671432904097838.
            x = 1;
            // c05aw calls the function itself, up to 200 times (nfmax).
            C05.c05aw(ref x, 1e-12, 0, t => Math.Exp(-t) - t, 200, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(0.5671432904097838, x, 10);
            // From -5 the first secant steps of exp(x) - 10 overflow or stall; the continuation still reaches ln 10.
            x = -5;
            // From -5 the function is near -10 and nearly flat, so this call is given a larger
            // budget of 1000 evaluations.
            C05.c05aw(ref x, 1e-12, 0, t => Math.Exp(t) - 10, 1000, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Log(10), x, 10);
        }

        [Fact]
        public void C05azYEndsWithinTolxOfXWhenFxIsExactlyZero()
        {
            // exp(-t) - t is exactly 0 at an iterate near the omega constant 0.5671432904097838.
            Func<double, double> f = t => Math.Exp(-t) - t;
            // f(0) = 1 and f(1) = exp(-1) - 1, about -0.632, so [0, 1] is a bracket.
            double x = 0, y = 1, fx = f(0);
            int ind = -1, ifail;
            double[] c = new double[26];
            do { C05.c05az(ref x, ref y, fx, 1e-11, 0, c, ref ind, out ifail); fx = f(x); } while (ind != 0);
            Assert.Equal(0, ifail);
            Assert.Equal(0.5671432904097838, x, 10);
            // y must end within 2 * epsilon * max(1, |y|) + tolx of x. 2.220446049250313e-16 is
            // the machine epsilon of a double.
            Assert.True(Math.Abs(y - x) <= 2 * 2.220446049250313e-16 * Math.Max(1, Math.Abs(y)) + 1e-11);
        }

        [Fact]
        public void C05ReverseCommunicationSystemsSolve()
        {
            // irevcm = 0 starts a new solve. calls counts how many function values the solver asks
            // for.
            int irevcm = 0, ifail, calls = 0;
            double[] x = { 1, 2 }, f = new double[2], r = new double[3], qtf = new double[2];
            var fjac = new double[2, 2];
            // The communication object is sized for n = 2 and carries the solver's state between
            // the loop's calls.
            var qd = new C05.c05qdCommunications(2);
            do
            {
                C05.c05qd(ref irevcm, 2, x, f, 1e-10, 1, 1, 0, 1, new double[2], 100, fjac, r, qtf, qd, out ifail);
                // irevcm = 2 asks for the function at the current x, written into f before the
                // next call.
                if (irevcm == 2) { Circle(2, x, f); calls++; }
            } while (irevcm != 0);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[0], 8);
            Assert.True(calls > 2);
            x = new double[] { 1, 2 };
            // irevcm is already 0 from the end of the previous loop, which is the value that
            // starts the next solve.
            var rd = new C05.c05rdCommunications(2);
            do
            {
                C05.c05rd(ref irevcm, 2, x, f, fjac, 1e-10, 1, new double[2], 100, r, qtf, rd, out ifail);
                if (irevcm == 2) Circle(2, x, f);
                // irevcm = 3 asks for the Jacobian at x, written into fjac.
                if (irevcm == 3) CircleJ(x, fjac);
            } while (irevcm != 0);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(2), x[1], 8);
            // At exit f holds the residual at the root, so its first entry is near 0.
            Assert.Equal(0, f[0], 8);
        }

        [Fact]
        public void C05ReverseCommunicationRejectsBadInputWithTheirOwnMessages()
        {
            // irevcm = 5 is not a value the reverse-communication solvers accept.
            int ifail = 0, ind = 1, irevcm = 5;
            double x = 0, y = 1, h = 0.1;
            double[] c = new double[26], v = new double[2];
            // tolx = 0 is refused with ifail 3.
            string output = ExampleRun.Capture(() => C05.c05az(ref x, ref y, -1, 0, 0, c, ref ind, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("On entry, tolx = 0.", output);
            // ind is passed by ref and may have been changed by the call above, so it is set again
            // before the next call.
            ind = 1;
            // boundl = boundu = 1 leaves no room to search, which gives ifail 1.
            output = ExampleRun.Capture(() => C05.c05av(ref x, 1, ref h, 1, 1, ref y, c, ref ind, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("boundl = 1 and\n boundu = 1.", output);
            ind = -1;
            // ir = 5 is refused with ifail 1.
            output = ExampleRun.Capture(() => C05.c05ax(ref x, 1, 1e-6, 5, 0.1, c, ref ind, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, ir = 5.", output);
            // nfmax = 0 allows no evaluations and is refused with ifail 1.
            output = ExampleRun.Capture(() => C05.c05aw(ref x, 1e-6, 0, t => t, 0, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, nfmax = 0.", output);
            // The invalid irevcm = 5 from the start of this test is refused with ifail 2.
            output = ExampleRun.Capture(() => C05.c05qd(ref irevcm, 2, v, v, 0, 1, 1, 0, 1, v, 100, new double[2, 2], new double[3], v,
                                                        new C05.c05qdCommunications(2), out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("On entry, irevcm = 5.", output);
            // irevcm is set back to 0 so that the next refusal comes from factor = 0 (ifail 14),
            // not from irevcm.
            irevcm = 0;
            output = ExampleRun.Capture(() => C05.c05rd(ref irevcm, 2, v, v, new double[2, 2], 0, 1, v, 0, new double[3], v,
                                                        new C05.c05rdCommunications(2), out ifail));
            Assert.Equal(14, ifail);
            Assert.Contains("On entry, factor = 0.", output);
        }
    }
}
