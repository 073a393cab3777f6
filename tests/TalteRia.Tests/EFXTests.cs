/*
 * Each test calls a wrapper on a small matrix or data set and compares the result with a value
 * worked out by hand. Fresh arrays go in wherever a routine overwrites its input, since
 * factorizations and solves work in place. Some calls must run in order: f07hd before f07he, f07ar
 * before f07as, and f08be or f08bf before f08ag, because the later call reads the factor the
 * earlier one left. The error tests run each call under ExampleRun.Capture, which returns the
 * console text, and then check both the returned code and the printed message.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>
    /// E01/E02 interpolation and spline evaluation, F01 matrix functions, F07 linear equations, F08 least
    /// squares and eigenproblems, X01/X02 constants and X04 printers through their public wrappers:
    /// closed forms, hand computations and identities, then the error paths the wrappers parse.
    /// </summary>
    public class EFXTests
    {
        /// <summary>
        /// The imaginary part defaults to 0, so a real entry can be written as C(3).
        /// </summary>
        static Complex C(double re, double im = 0) => new Complex(re, im);

        /// <summary>
        /// Absolute tolerance only: want 1 and got 1 + 5e-11 passes at the default 1e-10, whatever
        /// the size of want.
        /// </summary>
        static void Near(double want, double got, double tol = 1e-10) => Assert.InRange(got, want - tol, want + tol);

        /// <summary>
        /// Real and imaginary parts are checked separately against the same bound, not the modulus
        /// of the difference.
        /// </summary>
        static void Near(Complex want, Complex got, double tol = 1e-10) { Near(want.re, got.re, tol); Near(want.im, got.im, tol); }

        /// <summary>
        /// Only the first want.Length entries of got are compared, so extra trailing entries in got
        /// are never checked.
        /// </summary>
        static void Near(double[] want, double[] got, double tol = 1e-10) { for (int i = 0; i < want.Length; i++) Near(want[i], got[i], tol); }

        /// <summary>
        /// Copies column j into a new array with one entry per row; the solvers return solutions as
        /// n by 1 arrays, and this turns one into a vector.
        /// </summary>
        static double[] Col(double[,] x, int j) => Enumerable.Range(0, x.GetLength(0)).Select(i => x[i, j]).ToArray();

        /// <summary>
        /// The expected values are those of double arithmetic: pi, Euler's constant to 1e-16, the
        /// smallest positive normalized double, int.MaxValue, 15 decimal digits and base 2.
        /// </summary>
        [Fact]
        public void Constants()
        {
            Assert.Equal(Math.PI, X01.x01aa());
            Near(0.57721566490153286, X01.x01ab(), 1e-16);
            Assert.Equal(2.2250738585072014e-308, X02.x02ak());
            Assert.Equal(int.MaxValue, X02.x02bb());
            Assert.Equal(15, X02.x02be());
            Assert.Equal(2, X02.x02bh());
        }

        // A = [4 1 0; 1 3 1; 0 1 2] (symmetric positive definite) and b = A (1, 2, 3)'.
        static double[,] Spd() => new double[,] { { 4, 1, 0 }, { 1, 3, 1 }, { 0, 1, 2 } };
        /// <summary>
        /// The product Spd() times this vector is (4+2, 1+6+3, 2+6) = (6, 10, 8), the right-hand
        /// side used below.
        /// </summary>
        static readonly double[] X123 = { 1, 2, 3 };

        [Fact]
        public void LinearEquations()
        {
            // equed is passed by ref to every expert driver in this test, and each of those calls
            // passes "N" for it.
            int info; double rcond, rgf; string equed = "N";
            // ferr and berr hold one entry per right-hand side, and here there is only one.
            var x = new double[3, 1]; double[] ferr = new double[1], berr = new double[1];
            F07.f07ab("N", "N", 3, 1, Spd(), new double[3, 3], new int[3], ref equed, new double[3], new double[3], new double[,] { { 6 }, { 10 }, { 8 } }, x, out rcond, ferr, berr, out rgf, out info);
            // The rcond check is a loose band, not an exact value.
            Assert.Equal(0, info); Near(X123, Col(x, 0)); Assert.InRange(rcond, 0.1, 1); Near(1, rgf, 1e-12);
            // Spd() builds a new array on each call, so nothing an earlier routine did to its
            // input carries over.
            F07.f07fb("N", "U", 3, 1, Spd(), new double[3, 3], ref equed, new double[3], new double[,] { { 6 }, { 10 }, { 8 } }, x, out rcond, ferr, berr, out info);
            Assert.Equal(0, info); Near(X123, Col(x, 0));
            // Band storage, upper, kd = 1: row 0 the superdiagonal, row 1 the diagonal.
            var ab = new double[,] { { 0, 1, 1 }, { 4, 3, 2 } }; var b = new double[,] { { 6 }, { 10 }, { 8 } };
            // For the upper Cholesky factor, U(1,1) = sqrt(4) = 2, and the factor overwrites the
            // diagonal row of ab in place.
            F07.f07hd("U", 3, 1, ab, out info); Assert.Equal(0, info); Near(2, ab[1, 0]);
            // This solve needs the factor that f07hd left in ab, so the two calls must keep this
            // order. The solution overwrites b.
            F07.f07he("U", 3, 1, 1, ab, b, out info); Assert.Equal(0, info); Near(X123, Col(b, 0));
            // U = upper triangle of A: U (1, 2, 3)' = (6, 9, 6)'.
            var u = new double[,] { { 4, 1, 0 }, { 0, 3, 1 }, { 0, 0, 2 } }; b = new double[,] { { 6 }, { 9 }, { 6 } };
            // Back substitution in place: x3 = 6/2 = 3, x2 = (9 - 3)/3 = 2, x1 = (6 - 2)/4 = 1.
            F07.f07te("U", "N", "N", 3, 1, u, b, out info); Assert.Equal(0, info); Near(X123, Col(b, 0));
            // Receives both the original right-hand side and the solution from the previous call;
            // because that solution is exact, the forward and backward error bounds come out near
            // rounding level.
            F07.f07th("U", "N", "N", 3, 1, u, new double[,] { { 6 }, { 9 }, { 6 } }, b, ferr, berr, out info);
            Assert.Equal(0, info); Assert.InRange(ferr[0], 0, 1e-14); Assert.InRange(berr[0], 0, 1e-15);
            var inv = (double[,])u.Clone();
            F07.f07tj("U", "N", 3, inv, out info); Assert.Equal(0, info);
            // Every entry of U times the inverse is compared with the identity, to within 1e-10.
            for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) Near(i == j ? 1 : 0, Enumerable.Range(0, 3).Sum(k => u[i, k] * inv[k, j]));
            // Complex: [1+i 2; 3 4-i] (1, i)' = (1+3i, 4+4i)'; Hermitian [2 1-i; 1+i 3] (1, i)' = (3+i, 1+4i)'.
            Complex[,] ca = { { C(1, 1), C(2) }, { C(3), C(4, -1) } }, cx = new Complex[2, 1];
            // Passing a clone keeps ca as the original matrix for the f07ar factorization below.
            // Check: (1+i) + 2i = 1+3i and 3 + i(4-i) = 4+4i.
            F07.f07ap("N", "N", 2, 1, (Complex[,])ca.Clone(), new Complex[2, 2], new int[2], ref equed, new double[2], new double[2], new[,] { { C(1, 3) }, { C(4, 4) } }, cx, out rcond, ferr, berr, out rgf, out info);
            Assert.Equal(0, info); Near(C(1), cx[0, 0]); Near(C(0, 1), cx[1, 0]);
            var ipiv = new int[2]; var cb = new[,] { { C(1, 3) }, { C(4, 4) } };
            // LU factorization in place with row pivots in ipiv; f07as then solves with the same
            // ca and ipiv, so these two stay paired.
            F07.f07ar(2, 2, ca, ipiv, out info); Assert.Equal(0, info);
            F07.f07as("N", 2, 1, ca, ipiv, cb, out info); Assert.Equal(0, info); Near(C(1), cb[0, 0]); Near(C(0, 1), cb[1, 0]);
            // Only the lower triangle is read ("L"). Check: 2 + i(1-i) = 3+i and (1+i) + 3i =
            // 1+4i.
            F07.f07fp("N", "L", 2, 1, new[,] { { C(2), C(1, -1) }, { C(1, 1), C(3) } }, new Complex[2, 2], ref equed, new double[2], new[,] { { C(3, 1) }, { C(1, 4) } }, cx, out rcond, ferr, berr, out info);
            Assert.Equal(0, info); Near(C(1), cx[0, 0]); Near(C(0, 1), cx[1, 0]);
        }

        [Fact]
        public void LinearEquationsSingularOrIndefinite()
        {
            // info has to be definitely assigned before the lambdas because it is read after them;
            // rcond and rgf are never read afterwards.
            int info = 0; double rcond, rgf; string equed = "N";
            // [1 2; 2 4] has rank one. After the pivoted elimination step, the second pivot is 2 -
            // 0.5*4 = 0, so info is 2.
            string o = ExampleRun.Capture(() => F07.f07ab("N", "N", 2, 1, new double[,] { { 1, 2 }, { 2, 4 } }, new double[2, 2], new int[2], ref equed, new double[2], new double[2], new double[,] { { 1 }, { 2 } }, new double[2, 1], out rcond, new double[1], new double[1], out rgf, out info));
            Assert.Equal(2, info); Assert.Contains("Element 2 of the diagonal is exactly zero.", o);
            // In lower band storage row 0 holds the diagonal and row 1 the subdiagonal, which
            // makes the matrix [1 2; 2 2]. Then l21 = 2 and 2 - 4 = -2 < 0, so the second leading
            // minor fails.
            o = ExampleRun.Capture(() => F07.f07hd("L", 2, 1, new double[,] { { 1, 2 }, { 2, 0 } }, out info));
            Assert.Equal(2, info); Assert.Contains("The leading minor of order 2 is not positive definite", o);
            // The upper triangle [1 1; 0 0] has a zero at position (2,2), so no inverse exists and
            // info reports element 2.
            o = ExampleRun.Capture(() => F07.f07tj("U", "N", 2, new double[,] { { 1, 1 }, { 0, 0 } }, out info));
            Assert.Equal(2, info); Assert.Contains("Element 2 of the diagonal is exactly zero.", o);
        }

        // Straight line through (0, 0), (1, 1), (2, 1): normal equations give (1/6, 1/2), residual sum of squares 1/6.
        static double[,] Line() => new double[,] { { 1, 0 }, { 1, 1 }, { 1, 2 } };

        [Fact]
        public void LeastSquaresAndQr()
        {
            // Normal equations: A'A = [3 3; 3 5] and A'b = (2, 3), so 2 b2 = 1, which gives b2 =
            // 1/2 and b1 = (2 - 1.5)/3 = 1/6. The solution overwrites the first two entries of b.
            int info; var b = new double[,] { { 0 }, { 1 }, { 1 } };
            F08.f08aa("N", 3, 2, 1, Line(), b, out info); Assert.Equal(0, info); Near(new[] { 1 / 6.0, 0.5 }, Col(b, 0));
            // The right-hand side is i times the real one, so the solution is i times (1/6, 1/2).
            var cb = new[,] { { C(0) }, { C(0, 1) }, { C(0, 1) } };
            F08.f08an("N", 3, 2, 1, new[,] { { C(1), C(0) }, { C(1), C(1) }, { C(1), C(2) } }, cb, out info);
            Assert.Equal(0, info); Near(C(0, 1 / 6.0), cb[0, 0]); Near(C(0, 0.5), cb[1, 0]);
            // Column 2 has the larger norm (sqrt 5), so pivoting takes it first; Q' keeps the norm of y and its last
            // element is the least squares residual.
            foreach (bool level3 in new[] { false, true })
            {
                var a = Line(); var jpvt = new int[2]; var tau = new double[2];
                if (level3) F08.f08bf(3, 2, a, jpvt, tau, out info); else F08.f08be(3, 2, a, jpvt, tau, out info);
                // jpvt is one-based, so (2, 1) means column 2 comes first. The R(1,1) entry
                // carries the norm of that column, with its sign free.
                Assert.Equal(0, info); Assert.Equal(new[] { 2, 1 }, jpvt); Near(Math.Sqrt(5), Math.Abs(a[0, 0]));
                var c = new double[,] { { 0 }, { 1 }, { 1 } };
                // Applies Q' from the left, using the two reflectors stored in a and tau from the
                // factorization just above.
                F08.f08ag("L", "T", 3, 1, 2, a, tau, c, out info);
                // Q' is orthogonal, so the sum of squares stays 0 + 1 + 1 = 2. The last entry lies
                // outside the span of the two columns, so its square equals the residual 1/6.
                Assert.Equal(0, info); Near(2, Col(c, 0).Sum(v => v * v)); Near(1 / 6.0, c[2, 0] * c[2, 0]);
            }
            // The second column is all zeros, so the triangular factor gets a zero diagonal at
            // position 2 and info is 2.
            string o = ExampleRun.Capture(() => F08.f08aa("N", 3, 2, 1, new double[,] { { 1, 0 }, { 1, 0 }, { 1, 0 } }, new double[,] { { 0 }, { 1 }, { 1 } }, out info));
            Assert.Equal(2, info); Assert.Contains("Diagonal element 2 of the triangular factor of A is", o);
        }

        [Fact]
        public void EigenvaluesAndSvd()
        {
            int info, m, ilo, ihi; double abnrm, bbnrm;
            var w = new double[2];
            // [2 1; 1 2] has eigenvalues 2 - 1 and 2 + 1, returned in ascending order.
            F08.f08fa("V", "U", 2, new double[,] { { 2, 1 }, { 1, 2 } }, w, out info); Assert.Equal(0, info); Near(new double[] { 1, 3 }, w);
            var z = new double[2, 2];
            // Index range "I" with il = iu = 2 asks for the second eigenvalue only, so m = 1. Its
            // eigenvector (1, 1)/sqrt 2 has a free sign, which is why the test compares absolute
            // values and checks that the two entries are equal.
            F08.f08fb("V", "I", "L", 2, new double[,] { { 2, 1 }, { 1, 2 } }, 0, 0, 2, 2, 0, out m, w, z, new int[2], out info);
            Assert.Equal(0, info); Assert.Equal(1, m); Near(3, w[0]); Near(Math.Sqrt(0.5), Math.Abs(z[0, 0])); Near(z[0, 0], z[1, 0]);
            var sep = new double[3];
            // Each sep entry is the gap to the nearest other eigenvalue among 1, 2, 4: 1, 1 and 2.
            F08.f08fl("E", 3, 3, new double[] { 1, 2, 4 }, sep, out info); Assert.Equal(0, info); Near(new double[] { 1, 1, 2 }, sep);
            var cz = new Complex[2, 2];
            // The Hermitian matrix [2 -i; i 2] has eigenvalues 2 -+ 1, and range "A" returns both
            // of them.
            F08.f08fp("V", "A", "U", 2, new[,] { { C(2), C(0, -1) }, { C(0, 1), C(2) } }, 0, 0, 0, 0, 0, out m, w, cz, new int[2], out info);
            Assert.Equal(0, info); Assert.Equal(2, m); Near(new double[] { 1, 3 }, w);
            // [3 0; 4 5]: A'A = [25 20; 20 25], eigenvalues 45 and 5; times i for the complex form.
            double[] s = new double[2]; double[,] u = new double[2, 2], vt = new double[2, 2], vr = new double[2, 2];
            F08.f08kb("A", "A", 2, 2, new double[,] { { 3, 0 }, { 4, 5 } }, s, u, vt, out info);
            Assert.Equal(0, info); Near(new[] { Math.Sqrt(45), Math.Sqrt(5) }, s);
            // Rebuilds A = U S V' entry by entry: k runs over the entries row by row, with k/2 the
            // row and k%2 the column, so k = 2 gives A(2,1) = 4.
            Near(new double[] { 3, 0, 4, 5 }, new[] { 0, 1, 2, 3 }.Select(k => u[k / 2, 0] * s[0] * vt[0, k % 2] + u[k / 2, 1] * s[1] * vt[1, k % 2]).ToArray());
            // Multiplying a matrix by i does not change its singular values, so s is the same as
            // for the real matrix.
            F08.f08kp("N", "N", 2, 2, new[,] { { C(0, 3), C(0) }, { C(0, 4), C(0, 5) } }, s, new Complex[2, 2], new Complex[2, 2], out info);
            Assert.Equal(0, info); Near(new[] { Math.Sqrt(45), Math.Sqrt(5) }, s);
            // [0 1; -2 -3]: eigenvalues -1, -2; [1 i; 0 2i]: 1, 2i; pencil ([1 2; 3 4], I): (5 -+ sqrt 33)/2.
            double[] wr = new double[2], wi = new double[2], scale = new double[2], rce = new double[2], rcv = new double[2];
            // This is a companion matrix with characteristic polynomial l^2 + 3l + 2. The
            // eigenvalues come back in no fixed order, so they are sorted before the comparison.
            F08.f08nb("B", "V", "V", "B", 2, new double[,] { { 0, 1 }, { -2, -3 } }, wr, wi, new double[2, 2], vr, out ilo, out ihi, scale, out abnrm, rce, rcv, out info);
            Assert.Equal(0, info); Near(new double[] { -1, -2 }, wr.OrderByDescending(v => v).ToArray()); Near(new double[] { 0, 0 }, wi); Assert.InRange(rce.Min(), 0.01, 1);
            // Checks A v = lambda v one row at a time: row 1 gives v2 = lambda v1, and row 2 gives
            // -2 v1 - 3 v2.
            for (int k = 0; k < 2; k++) { Near(wr[k] * vr[0, k], vr[1, k]); Near(wr[k] * vr[1, k], -2 * vr[0, k] - 3 * vr[1, k]); }
            var cw = new Complex[2];
            F08.f08np("B", "N", "V", "N", 2, new[,] { { C(1), C(0, 1) }, { C(0), C(0, 2) } }, cw, new Complex[2, 2], new Complex[2, 2], out ilo, out ihi, scale, out abnrm, rce, rcv, out info);
            // The matrix is upper triangular, so its eigenvalues are its diagonal. Each one is
            // picked out by its imaginary part because the order is free.
            Assert.Equal(0, info); Near(C(1), cw.First(v => v.im < 0.5)); Near(C(0, 2), cw.First(v => v.im > 0.5));
            double[] ar = new double[2], ai = new double[2], beta = new double[2], ls = new double[2], rs = new double[2];
            F08.f08wb("N", "N", "V", "N", 2, new double[,] { { 1, 2 }, { 3, 4 } }, new double[,] { { 1, 0 }, { 0, 1 } }, ar, ai, beta, new double[2, 2], new double[2, 2], out ilo, out ihi, ls, rs, out abnrm, out bbnrm, rce, rcv, out info);
            Assert.Equal(0, info); Near(new[] { (5 - Math.Sqrt(33)) / 2, (5 + Math.Sqrt(33)) / 2 }, ar.Zip(beta, (p, q) => p / q).OrderBy(v => v).ToArray());
            // The values must be in order: the routine's own check, reported as the parameter number.
            string o = ExampleRun.Capture(() => F08.f08fl("E", 3, 3, new double[] { 1, 4, 2 }, sep, out info));
            Assert.Equal(-4, info); Assert.Contains("returned with info = -4", o);
        }

        /// <summary>
        /// Keeps only lines whose first non-blank is a digit or a minus sign followed by a digit,
        /// which drops titles and blank lines but keeps the column-label line. The pattern has no
        /// exponent part.
        /// </summary>
        static double[][] NumberLines(string s) => s.Split('\n').Where(l => Regex.IsMatch(l, @"^\s*-?\d")).Select(l =>
            Regex.Matches(l, @"-?\d+(\.\d+)?").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray()).ToArray();

        [Fact]
        public void MatrixPrinting()
        {
            // ifail is captured by the lambdas and read after them, so it must be assigned first.
            int ifail = 1;
            // 3 by 4 band matrix, kl = ku = 1, A(i,j) = 10 i + j; band row 0 holds the superdiagonal, 1 the diagonal, 2 the subdiagonal.
            string o = ExampleRun.Capture(() => X04.x04ce(3, 4, 1, 1, new double[,] { { 0, 12, 23, 34 }, { 11, 22, 33, 0 }, { 21, 32, 0, 0 } }, "Band", out ifail));
            Assert.Equal(0, ifail); Assert.Contains("Band", o);
            Assert.Equal(new[] { new double[] { 1, 2, 3, 4 }, new double[] { 1, 11, 12 }, new double[] { 2, 21, 22, 23 }, new double[] { 3, 32, 33, 34 } }, NumberLines(o));
            // Each printed row is its label followed by real and imaginary pairs, so row 2 reads
            // 0.5, 0, 0, 4.
            o = ExampleRun.Capture(() => X04.x04da("G", "N", 2, 2, new[,] { { C(1, 2), C(3, -1) }, { C(0.5), C(0, 4) } }, "Complex", out ifail));
            Assert.Equal(0, ifail);
            Assert.Equal(new[] { new double[] { 1, 2 }, new double[] { 1, 1, 2, 3, -1 }, new double[] { 2, 0.5, 0, 0, 4 } }, NumberLines(o));
            // Upper and unit diagonal: the diagonal prints as 1 + 0i whatever is stored there
            // (7+7i, 9). The entry below the diagonal is not shown, so row 2 holds only its unit
            // diagonal.
            o = ExampleRun.Capture(() => X04.x04da("U", "U", 2, 2, new[,] { { C(7, 7), C(3, -1) }, { C(9), C(9) } }, "Unit", out ifail));
            Assert.Equal(new[] { new double[] { 1, 2 }, new double[] { 1, 1, 0, 3, -1 }, new double[] { 2, 1, 0 } }, NumberLines(o));
            o = ExampleRun.Capture(() => X04.x04ce(3, 3, -1, 1, new double[1, 3], "", out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, kl = -1.", o);
            o = ExampleRun.Capture(() => X04.x04da("X", "N", 1, 1, new Complex[1, 1], "", out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, matrix is not valid: matrix = 'X'.", o);
        }

        [Fact]
        public void MatrixFunctions()
        {
            int ifail, iflag; double e3 = Math.Exp(3), em1 = Math.Exp(-1);
            // [1 2; 2 1] has eigenvalues 3 and -1 on (1, 1) and (1, -1): exp(A) = [p q; q p], p, q = (e^3 +- e^-1) / 2.
            var a = new double[,] { { 1, 2 }, { 2, 1 } };
            // Only the upper triangle is read, and exp(A) overwrites a.
            F01.f01ed("U", 2, a, out ifail); Assert.Equal(0, ifail);
            Near(new[] { (e3 + em1) / 2, (e3 - em1) / 2 }, Col(a, 0), 1e-12); Near((e3 + em1) / 2, a[1, 1], 1e-12);
            a = new double[,] { { 1, 0 }, { 2, 1 } };
            // The callback gets the eigenvalues in x and writes f of each one to fx; squaring them
            // makes the result A^2 = [1 2; 2 1]^2 = [5 4; 4 5].
            F01.f01ef("L", 2, a, (ref int fl, int n, double[] x, double[] fx) => { for (int k = 0; k < n; k++) fx[k] = x[k] * x[k]; }, out iflag, out ifail);
            Assert.Equal(0, ifail); Near(new double[] { 5, 4 }, Col(a, 0)); Near(new double[] { 4, 5 }, Col(a, 1));
            // [2 -i; i 2] = 2I + S with S^2 = I: exp = e^2 (cosh 1 I + sinh 1 S), square = 5I + 4S.
            double ch = Math.Exp(2) * Math.Cosh(1), sh = Math.Exp(2) * Math.Sinh(1);
            var h = new[,] { { C(2), C(0, -1) }, { C(0, 1), C(2) } };
            F01.f01fd("L", 2, h, out ifail); Assert.Equal(0, ifail);
            Near(C(ch), h[0, 0], 1e-12); Near(C(0, -sh), h[0, 1], 1e-12); Near(C(0, sh), h[1, 0], 1e-12); Near(C(ch), h[1, 1], 1e-12);
            // "U" reads only the upper triangle, so the 0 at h[1,0] still gives S. Then (2I + S)^2
            // = 5I + 4S, which puts -4i at (1,2).
            h = new[,] { { C(2), C(0, -1) }, { C(0), C(2) } };
            F01.f01ff("U", 2, h, (ref int fl, int n, double[] x, double[] fx) => { for (int k = 0; k < n; k++) fx[k] = x[k] * x[k]; }, out iflag, out ifail);
            Assert.Equal(0, ifail); Near(C(5), h[0, 0]); Near(C(0, -4), h[0, 1]); Near(C(0, 4), h[1, 0]); Near(C(5), h[1, 1]);
            // Jordan block [2i 3; 0 2i]: exp = e^2i [1 3; 0 1].
            var g = new[,] { { C(0, 2), C(3) }, { C(0), C(0, 2) } }; var e2i = C(Math.Cos(2), Math.Sin(2));
            // Since N^2 = 0, exp(lambda I + N) = e^lambda (I + N), which puts 3 e^2i at (1,2).
            F01.f01fc(2, g, out ifail); Assert.Equal(0, ifail);
            Near(e2i, g[0, 0], 1e-13); Near(3 * e2i, g[0, 1], 1e-13); Near(C(0), g[1, 0], 1e-13); Near(e2i, g[1, 1], 1e-13);
            // Triangles to packed storage, column by column.
            var ap = new double[6]; var full = new double[,] { { 11, 12, 13 }, { 21, 22, 23 }, { 31, 32, 33 } };
            // Upper packed storage, column by column: 11 | 12 22 | 13 23 33. The entries below the
            // diagonal are never read.
            F01.f01va("U", 3, full, ap, out int info); Assert.Equal(0, info); Assert.Equal(new double[] { 11, 12, 22, 13, 23, 33 }, ap);
            var cp = new Complex[3];
            // Lower packed storage with n = 2 takes column 1 (1+i, 2-i) and then 3; the 9 above
            // the diagonal is ignored.
            F01.f01vb("L", 2, new[,] { { C(1, 1), C(9) }, { C(2, -1), C(3) } }, cp, out info); Assert.Equal(0, info);
            Assert.Equal(new[] { C(1, 1), C(2, -1), C(3) }, cp);
        }

        [Fact]
        public void MatrixFunctionErrors()
        {
            int ifail = 0, iflag = 0, info = 0;
            // An unknown uplo is reported as -1.
            string o = ExampleRun.Capture(() => F01.f01ed("X", 2, new double[2, 2], out ifail));
            Assert.Equal(-1, ifail); Assert.Contains("On entry, uplo = 'X'.", o);
            // n = 3 exceeds the first dimension 2 of a, and the message names both numbers.
            o = ExampleRun.Capture(() => F01.f01ef("U", 3, new double[2, 2], (ref int fl, int n, double[] x, double[] fx) => { }, out iflag, out ifail));
            Assert.Equal(-4, ifail); Assert.Contains("first dimension of array a = 2 and n = 3", o);
            // The callback sets its flag to 7, which stops the routine with ifail -6 and hands 7
            // back through iflag.
            o = ExampleRun.Capture(() => F01.f01ff("U", 2, new Complex[2, 2], (ref int fl, int n, double[] x, double[] fx) => { fl = 7; }, out iflag, out ifail));
            Assert.Equal(-6, ifail); Assert.Equal(7, iflag); Assert.Contains("iflag was set to a nonzero value in f.", o);
            o = ExampleRun.Capture(() => F01.f01va("X", 2, new double[2, 2], new double[3], out info));
            Assert.Equal(-1, info); Assert.Contains("returned with info = -1", o);
        }

        // Cubic and bicubic polynomials lie in the spline spaces, so the interpolating splines reproduce them.
        [Fact]
        public void SplineInterpolationAndEvaluation()
        {
            int ifail; double v;
            double[] x = { 0, 1, 2, 3, 4, 5 }, lamda = new double[10], c = new double[10];
            // With m = 6 points there are m + 4 = 10 knots: the end values repeated four times and
            // the interior points x[2] and x[3].
            E01.e01ba(6, x, x.Select(t => t * t * t - t).ToArray(), lamda, c, out ifail); Assert.Equal(0, ifail);
            Assert.Equal(new double[] { 0, 0, 0, 0, 2, 3, 5, 5, 5, 5 }, lamda);
            // The first argument is the number of knots. Both end points, 0 and 5, are evaluated
            // as well.
            foreach (double t in new[] { 0, 0.5, 2.5, 4.9, 5 }) { E02.e02bb(10, lamda, c, t, out v, out ifail); Assert.Equal(0, ifail); Near(t * t * t - t, v, 1e-12); }
            Func<double, double, double> f = (p, q) => p * p * p * q * q - 2 * p * q + q * q * q;
            // 5 x points and 4 y points give 5 + 4 = 9 and 4 + 4 = 8 knots and 5 * 4 = 20
            // coefficients. f is at most cubic in each variable.
            double[] gx = { 0, 1, 2, 3, 4 }, gy = { -1, 0, 0.5, 2 }, lam = new double[9], mu = new double[8], cc = new double[20];
            // Grid values are listed with x varying fastest within each y.
            var grid = gy.SelectMany(q => gx.Select(p => f(p, q))).ToArray();
            E01.e01da(5, 4, gx, gy, grid, out int px, out int py, lam, mu, cc, out ifail); Assert.Equal(0, ifail); Assert.Equal(9, px); Assert.Equal(8, py);
            double[] sx = { 0.3, 2.5, 4 }, sy = { -1, 1.7, 0.25 }, ff = new double[3];
            // Evaluates at the scattered pairs (sx[k], sy[k]), and sx.Zip(sy, f) builds the
            // matching expected values.
            E02.e02de(3, px, py, sx, sy, lam, mu, cc, ff, out ifail); Assert.Equal(0, ifail);
            Near(sx.Zip(sy, f).ToArray(), ff, 1e-11);
            double[] mx = { 0.5, 1, 3.5 }, my = { -0.5, 1.5 }, mesh = new double[6];
            // The expected values list x fastest within each y, which is the order the test
            // requires of mesh.
            E02.e02df(3, 2, px, py, mx, my, lam, mu, cc, mesh, out ifail); Assert.Equal(0, ifail);
            Near(my.SelectMany(q => mx.Select(p => f(p, q))).ToArray(), mesh, 1e-11);
            // Monotone Hermite: linear data stay linear; a flat step keeps zero derivatives and stays flat.
            double[] hx = { 0, 1, 2, 3, 4 }, hf = { 0, 1, 1, 1, 3 }, d = new double[5], pf = new double[3];
            // The data are flat over x = 1..3, and the derivatives there come out zero.
            E01.e01be(5, hx, hf, d, out ifail); Assert.Equal(0, ifail); Near(new double[] { 0, 0, 0 }, d.Skip(1).Take(3).ToArray());
            // 0.5 lies between data values 0 and 1; 1.5 and 2.5 lie on the flat part.
            E01.e01bf(5, hx, hf, d, 3, new[] { 0.5, 1.5, 2.5 }, pf, out ifail); Assert.Equal(0, ifail);
            Assert.InRange(pf[0], 0, 1); Near(new double[] { 1, 1 }, pf.Skip(1).ToArray());
            double[] lf = hx.Select(t => 2 * t + 1).ToArray();
            // Linear data 2t + 1 give slope 2 at every point.
            E01.e01be(5, hx, lf, d, out ifail); Near(new double[] { 2, 2, 2, 2, 2 }, d);
            string o = ExampleRun.Capture(() => E01.e01bf(5, hx, lf, d, 2, new[] { 3.25, 5 }, pf, out ifail));
            // 5 lies outside [0, 4], so ifail is 4, yet pf still holds the line's values: 2*3.25 +
            // 1 = 7.5 and 2*5 + 1 = 11.
            Assert.Equal(4, ifail); Near(new[] { 7.5, 11 }, pf); Assert.Contains("Values at these points are unreliable", o);
        }

        [Fact]
        public void SplineErrors()
        {
            int ifail = 0; double v = 0;
            // Three points are too few, so ifail is 1.
            string o = ExampleRun.Capture(() => E01.e01ba(3, new double[] { 0, 1, 2 }, new double[3], new double[7], new double[7], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, m = 3.", o);
            // x[1] and x[2] are equal, so the points are not strictly increasing and ifail is 2.
            o = ExampleRun.Capture(() => E01.e01ba(4, new double[] { 0, 1, 1, 2 }, new double[4], new double[8], new double[8], out ifail));
            Assert.Equal(2, ifail); Assert.Contains("On entry, I_vardef = 3, x[(I_vardef)-1] = 1", o);
            // The value 2 is followed by 1, so the points are out of order and ifail is 2.
            o = ExampleRun.Capture(() => E01.e01be(3, new double[] { 0, 2, 1 }, new double[3], new double[3], out ifail));
            Assert.Equal(2, ifail); Assert.Contains("On entry, r = 3, x[(r - 1)-1] = 2", o);
            // mx = 3 is rejected with ifail 1.
            o = ExampleRun.Capture(() => E01.e01da(3, 4, new double[3], new double[4], new double[12], out int px, out int py, new double[7], new double[8], new double[12], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, mx = 3.", o);
            double[] knots = { 0, 0, 0, 0, 1, 1, 1, 1 };
            // The knots span [0, 1], so x = 1.5 lies outside them and ifail is 1.
            o = ExampleRun.Capture(() => E02.e02bb(8, knots, new double[4], 1.5, out v, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, x = 1.5, ncap7 = 8", o);
            // The second point has x = 2, outside the knot span, so ifail is 3 and the message
            // names point 2.
            o = ExampleRun.Capture(() => E02.e02de(2, 8, 8, new[] { 0.5, 2 }, new[] { 0.5, 0.5 }, knots, knots, new double[16], new double[2], out ifail));
            Assert.Equal(3, ifail); Assert.Contains("K_vardef = 2, x[(K_vardef)-1] = 2", o);
            // px = 7 is rejected with ifail 1.
            o = ExampleRun.Capture(() => E02.e02df(1, 1, 7, 8, new[] { 0.5 }, new[] { 0.5 }, knots, knots, new double[16], new double[1], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("On entry, px = 7.", o);
        }
    }
}
