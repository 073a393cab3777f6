/*
 * Each example program runs through ExampleRun.Start, and its printed output is parsed back into
 * numbers. Nums pulls every number out of a line, Block cuts the rows under a title, and Column
 * drops each row's label. Same then compares values rounded to two places. Triangle and Packed
 * build the values expected for a triangle or a packed layout from the place-coded data, and Twice
 * doubles each value when the data are complex. The later tests call the wrappers directly under
 * ExampleRun.Capture and check the returned codes and messages.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>
    /// F01 storage conversions, F06 basic linear algebra, F08WP, X02 and X04: each example against hand
    /// computation, closed forms and storage layouts, then the wrappers' error paths. The F01V data hold
    /// A(i,j) = i + j/10 (complex: (i.j, i.j)), so each printed value names its own place.
    /// </summary>
    public class FX04Tests
    {
        /// <summary>
        /// Takes every signed decimal number in order, including exponent forms such as 1.5e-3;
        /// labels and indices count as numbers too.
        /// </summary>
        static double[] Nums(string s) => Regex.Matches(s, @"-?\d+(\.\d+)?([eE][-+]?\d+)?").Cast<Match>()
            .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>The rows printed under title, up to the next blank line, column labels skipped; each row starts with its label.</summary>
        static double[][] Block(string output, string title) =>
            output.Substring(output.IndexOf(title, StringComparison.Ordinal) + title.Length).Split('\n').Skip(2)
                .TakeWhile(l => l.Trim().Length > 0).Select(Nums).ToArray();

        /// <summary>
        /// Flattens the block row by row, dropping the leading label of each row.
        /// </summary>
        static double[] Column(string output, string title) => Block(output, title).SelectMany(r => r.Skip(1)).ToArray();

        /// <summary>
        /// Rounding to two places makes printed 1.30 equal to 1.3. Order and count must match
        /// exactly.
        /// </summary>
        static void Same(double[] want, double[] got) =>
            Assert.Equal(want.Select(v => Math.Round(v, 2)), got.Select(v => Math.Round(v, 2)));

        /// <summary>
        /// Complex place-coded entries have equal real and imaginary parts, so each expected value
        /// appears twice.
        /// </summary>
        static double[] Twice(double[] xs, bool cplx) => xs.SelectMany(x => Enumerable.Repeat(x, cplx ? 2 : 1)).ToArray();

        /// <summary>The block is the upper or lower triangle of A, rows labelled 1..n.</summary>
        static void Triangle(double[][] rows, int n, bool upper, bool cplx)
        {
            // The row labels must be exactly 1..n in order.
            Assert.Equal(Enumerable.Range(1, n).Select(i => (double)i), rows.Select(r => r[0]));
            // Row i holds i + j/10 for j >= i (upper) or j <= i (lower). For upper with n = 3, row
            // 2 is 2.2 2.3, or 2.2 2.2 2.3 2.3 when complex.
            foreach (var r in rows)
                Same(Twice(Enumerable.Range(1, n).Where(j => upper ? j >= r[0] : j <= r[0]).Select(j => r[0] + j / 10.0).ToArray(), cplx), r.Skip(1).ToArray());
        }

        /// <summary>Packed storage of the triangle of A, column by column.</summary>
        static double[] Packed(int n, bool upper, bool cplx) =>
            Twice(Enumerable.Range(1, n).SelectMany(j => Enumerable.Range(1, n).Where(i => upper ? i <= j : i >= j).Select(i => i + j / 10.0)).ToArray(), cplx);

        // Rectangular full packed layouts of A (the standard RFP definition: n even gives an (n+1) by n/2
        // array, n odd n by (n+1)/2, one half of the triangle transposed and, when complex, conjugated).
        [Fact] public void F01VCE_PackedLowerToFull() => Triangle(Block(ExampleRun.Start(typeof(DalraVan.F01VCE)), "Unpacked Matrix A:"), 4, false, false);

        [Fact] public void F01VDE_ComplexPackedUpperToFull() => Triangle(Block(ExampleRun.Start(typeof(DalraVan.F01VDE)), "Unpacked Matrix A:"), 3, true, true);

        /// <summary>
        /// n = 4 is even, so the array is 5 by 2, which gives ten values.
        /// </summary>
        [Fact] public void F01VEE_FullUpperToRfp() =>
            Same(new[] { 1.3, 2.3, 3.3, 1.1, 1.2, 1.4, 2.4, 3.4, 4.4, 2.2 }, Column(ExampleRun.Start(typeof(DalraVan.F01VEE)), "RFP Packed Array ARF:"));

        /// <summary>
        /// Six complex entries give a 3 by 2 array for n = 3; a negative imaginary part marks a
        /// conjugated entry.
        /// </summary>
        [Fact] public void F01VFE_ComplexFullLowerToConjugateTransposedRfp() =>
            Same(new[] { 1.1, -1.1, 3.3, 3.3, 2.1, -2.1, 2.2, -2.2, 3.1, -3.1, 3.2, -3.2 }, Column(ExampleRun.Start(typeof(DalraVan.F01VFE)), "RFP Packed Array ARF:"));

        [Fact] public void F01VGE_TransposedRfpLowerToFull() => Triangle(Block(ExampleRun.Start(typeof(DalraVan.F01VGE)), "Unpacked Matrix A:"), 5, false, false);

        [Fact] public void F01VHE_ComplexRfpUpperToFull() => Triangle(Block(ExampleRun.Start(typeof(DalraVan.F01VHE)), "Unpacked Matrix A:"), 4, true, true);

        /// <summary>
        /// n = 5 is odd, so the array is 5 by 3, which gives fifteen values.
        /// </summary>
        [Fact] public void F01VJE_PackedUpperToRfp() =>
            Same(new[] { 1.3, 2.3, 3.3, 1.1, 1.2, 1.4, 2.4, 3.4, 4.4, 2.2, 1.5, 2.5, 3.5, 4.5, 5.5 }, Column(ExampleRun.Start(typeof(DalraVan.F01VJE)), "RFP Packed Array ARF:"));

        /// <summary>
        /// Ten complex entries give a 5 by 2 array for n = 4.
        /// </summary>
        [Fact] public void F01VKE_ComplexPackedLowerToRfp() =>
            Same(new[] { 3.3, -3.3, 1.1, 1.1, 2.1, 2.1, 3.1, 3.1, 4.1, 4.1, 4.3, -4.3, 4.4, -4.4, 2.2, 2.2, 3.2, 3.2, 4.2, 4.2 },
                 Column(ExampleRun.Start(typeof(DalraVan.F01VKE)), "RFP Packed Array ARF:"));

        [Fact] public void F01VLE_TransposedRfpLowerToPacked() => Same(Packed(4, false, false), Column(ExampleRun.Start(typeof(DalraVan.F01VLE)), "Packed Array AP:"));

        [Fact] public void F01VME_ComplexRfpUpperToPacked() => Same(Packed(3, true, true), Column(ExampleRun.Start(typeof(DalraVan.F01VME)), "Packed Array AP:"));

        /// <summary>
        /// The first number after label, on the first line that contains it.
        /// </summary>
        static double V(string output, string label) => ExampleRun.Numbers(output, label)[0];

        /// <summary>
        /// Builds one label per index from format, so "x[{0}] =" becomes "x[0] =", "x[1] =" and so
        /// on.
        /// </summary>
        static double[] Vs(string output, string format, int n) => Enumerable.Range(0, n).Select(i => V(output, string.Format(format, i))).ToArray();

        /// <summary>
        /// The last argument of Assert.Equal is the number of decimal places compared.
        /// </summary>
        [Fact] public void F06BNE_HypotenuseOf3And4() => Assert.Equal(5, V(ExampleRun.Start(typeof(DalraVan.F06BNE)), "Return value ="), 12);

        [Fact] public void F06DBE_LoadsEverySecondElement() => Assert.Equal(new double[] { 2, 0, 2, 0, 2 }, Vs(ExampleRun.Start(typeof(DalraVan.F06DBE)), "x[{0}] =", 5));

        [Fact] public void F06EAE_DotProduct() => Assert.Equal(14, V(ExampleRun.Start(typeof(DalraVan.F06EAE)), "x and y :"), 12);

        [Fact] public void F06EFE_Copy() => Assert.Equal(new double[] { 1, 2, 3 }, Vs(ExampleRun.Start(typeof(DalraVan.F06EFE)), "y[{0}] =", 3));

        [Fact] public void F06EJE_EuclideanNorm() => Assert.Equal(Math.Sqrt(14), V(ExampleRun.Start(typeof(DalraVan.F06EJE)), "norm of x :"), 12);

        [Fact] public void F06FDE_ScaledCopy() => Assert.Equal(new double[] { 2, 4, 6 }, Vs(ExampleRun.Start(typeof(DalraVan.F06FDE)), "y[{0}] =", 3));

        // |1+i|^2 + |1+2i|^2 + |2+i|^2 = 2 + 5 + 5.
        [Fact] public void F06JJE_ComplexEuclideanNorm() => Assert.Equal(Math.Sqrt(12), V(ExampleRun.Start(typeof(DalraVan.F06JJE)), "norm of x :"), 12);

        // [1 2; 3 4] (1, 1) + (1, 1).
        [Fact] public void F06PAE_MatrixVectorProduct() => Assert.Equal(new double[] { 4, 8 }, Vs(ExampleRun.Start(typeof(DalraVan.F06PAE)), "y[{0}] =", 2));

        // Upper triangle of [1 2 3; 4 5 6; 7 8 9] times (1, 2, 3): (1+4+9, 10+18, 27).
        [Fact] public void F06PJE_UpperTriangularTimesVector() => Assert.Equal(new double[] { 14, 28, 27 }, Vs(ExampleRun.Start(typeof(DalraVan.F06PJE)), "x[{0}] =", 3));

        [Fact]
        public void F06QFE_CopiesTheWholeMatrix()
        {
            string o = ExampleRun.Start(typeof(DalraVan.F06QFE));
            // b holds 1..9 row by row, so b[i,j] = 3i + j + 1.
            for (int i = 0; i < 3; i++) Assert.Equal(new double[] { 3 * i + 1, 3 * i + 2, 3 * i + 3 }, Vs(o, "b[" + i + ",{0}] =", 3));
        }

        [Fact]
        public void F06QHE_SetsDiagonalAndOffDiagonal()
        {
            string o = ExampleRun.Start(typeof(DalraVan.F06QHE));
            // 2 on the diagonal and 1 everywhere else.
            for (int i = 0; i < 3; i++) Assert.Equal(Enumerable.Range(0, 3).Select(j => i == j ? 2.0 : 1.0), Vs(o, "a[" + i + ",{0}] =", 3));
        }

        /// <summary>
        /// The same line filter as Nums, with exponent forms parsed as well.
        /// </summary>
        static double[][] NumberLines(string s) => s.Split('\n').Where(l => Regex.IsMatch(l, @"^\s*-?\d")).Select(Nums).ToArray();

        // AB = [19 22; 43 50]; A'B' = (BA)' = [23 31; 34 46].
        [Fact]
        public void F06YAE_ProductsPlainAndTransposed()
        {
            // Splitting on the title puts the text after its first and second occurrences in
            // parts[1] and parts[2], so the title must be printed twice.
            var parts = ExampleRun.Start(typeof(DalraVan.F06YAE)).Split(new[] { "RESULTANT MATRIX C" }, StringSplitOptions.None);
            Assert.Equal(new[] { new double[] { 19, 22 }, new double[] { 43, 50 } }, NumberLines(parts[1]).Take(2));
            Assert.Equal(new[] { new double[] { 23, 31 }, new double[] { 34, 46 } }, NumberLines(parts[2]).Take(2));
        }

        // 2 [1 2 3; 0 5 6; 0 0 9] [1 1 0 1; 0 1 1 0; 0 0 1 1].
        [Fact]
        public void F06YJE_TriangularTimesMatrix() =>
            Assert.Equal(new[] { new double[] { 2, 6, 10, 8 }, new double[] { 0, 10, 22, 12 }, new double[] { 0, 0, 18, 18 } },
                         NumberLines(ExampleRun.Start(typeof(DalraVan.F06YJE))));

        // A = S T1 U, B = S T2 U with T1, T2 upper triangular: the eigenvalues are T1(i,i)/T2(i,i), and each
        // printed right eigenvector v satisfies A v = lambda B v.
        [Fact]
        public void F08WPE_PencilEigenvaluesAndVectors()
        {
            // Each row holds four complex entries as real and imaginary pairs; the first four rows
            // are A and the last four are B.
            string[] rows = { "2 4 2 3 1 -1 1 1", "-1 3 5 3 4 1 2 -1", "0 0 4 0 3 -1 1 1", "3 1 1 0 0 -5 0 5",
                              "2 2 2 2 0 0 1 0", "1 1 3 1 1 -1 1 1", "0 0 2 0 1 0 1 0", "1 1 1 1 -1 2 2 -2" };
            Complex[][] m = rows.Select(r => { var x = Nums(r); return Enumerable.Range(0, 4).Select(j => new Complex(x[2 * j], x[2 * j + 1])).ToArray(); }).ToArray();
            string o = ExampleRun.Start(typeof(DalraVan.F08WPE));
            string[] lines = o.Split('\n');
            var want = new[] { new Complex(2, 1), new Complex(1, 2), new Complex(2, 0), new Complex(-1, 1) };
            for (int k = 1; k <= 4; k++)
            {
                // The label has to match the printed spacing exactly.
                var e = ExampleRun.Numbers(o, "Eigenvalue( " + k + ") =");
                var lambda = new Complex(e[0], e[1]);
                // Eigenvalues may print in any order, so each one only has to lie within 1e-4 of
                // one of the expected values.
                Assert.Contains(want, w => Complex.Abs(w - lambda) < 1e-4);
                int at = Array.FindIndex(lines, l => l.Contains("Eigenvector( " + k + " )"));
                // The eigenvector is printed on the two lines after its heading; joining them
                // gives eight numbers, four real and imaginary pairs.
                var x = Nums(lines[at + 1] + " " + lines[at + 2]);
                var v = Enumerable.Range(0, 4).Select(j => new Complex(x[2 * j], x[2 * j + 1])).ToArray();
                for (int i = 0; i < 4; i++)
                {
                    Complex r = new Complex(0, 0);
                    // r is row i of (A - lambda B) v. The bound 1e-2 is loose because v is read
                    // back from rounded printed text.
                    for (int j = 0; j < 4; j++) r = r + m[i][j] * v[j] - lambda * (m[4 + i][j] * v[j]);
                    Assert.True(Complex.Abs(r) < 1e-2, "residual " + Complex.Abs(r));
                }
            }
        }

        [Fact]
        public void X02ConstantsAreThoseOfDoubleArithmetic()
        {
            // eps must vanish when added to 1 while 2 eps does not; safe must be positive and tiny
            // with a finite reciprocal.
            double eps = X02.x02aj(), big = X02.x02al(), safe = X02.x02am();
            Assert.True(1.0 + eps == 1.0 && 1.0 + 2 * eps > 1.0, "relative precision, half the gap above 1: " + eps);
            Assert.Equal(double.MaxValue, big);
            Assert.True(safe > 0 && safe < 1e-300 && !double.IsInfinity(1 / safe), "safe range " + safe);
        }

        // The printers other chapters use: x04ca (G02 correlation matrices, unit diagonal) and x04cc (packed upper).
        [Fact]
        public void X04CAAndX04CCPrintTheTriangleAsked()
        {
            // f1 and f2 are read after the lambda, so they are assigned first.
            int f1 = -1, f2 = -1;
            string o = ExampleRun.Capture(() =>
            {
                // With "Unit" the diagonal prints as 1 and the 9s below the diagonal are ignored,
                // so row 1 reads 1, 0.5, 0.25.
                X04.x04ca("Upper", "Unit", 3, 3, new double[,] { { 9, 0.5, 0.25 }, { 9, 9, -0.75 }, { 9, 9, 9 } }, "Correlation", out f1);
                // The blank line ends the Correlation block, because Block stops at the first
                // blank line.
                Console.WriteLine();
                // Upper packed by columns, 1 | 2 3 | 4 5 6, prints as rows 1 2 4, 3 5 and 6.
                X04.x04cc("Upper", "Non-unit", 3, new double[] { 1, 2, 3, 4, 5, 6 }, "Packed", out f2);
            });
            Assert.Equal(0, f1 + f2);
            Assert.Equal(new[] { new[] { 1, 1, 0.5, 0.25 }, new[] { 2, 1, -0.75 }, new double[] { 3, 1 } }, Block(o, "Correlation"));
            Assert.Equal(new[] { new double[] { 1, 1, 2, 4 }, new double[] { 2, 3, 5 }, new double[] { 3, 6 } }, Block(o, "Packed"));
        }

        [Fact]
        public void X04PrintersReportBadOptionsWithTheirOwnMessages()
        {
            int f1 = 0, f2 = 0, f3 = 0, f4 = 0;
            string o = ExampleRun.Capture(() =>
            {
                X04.x04ca("X", "N", 1, 1, new double[1, 1], "", out f1);
                X04.x04cc("X", "N", 1, new double[1], "", out f2);
                X04.x04cb("G", "N", 1, 1, new double[1, 1], "F5.2", "", "N", new string[1], "N", new string[1], 4, 0, out f3);
                X04.x04db("G", "N", 1, 1, new Complex[1, 1], "B", "F5.2", "", "X", new string[1], "N", new string[1], 80, 0, out f4);
            });
            // The two triangle printers return 1; x04cb, whose width of 4 with indent 0 is too
            // narrow, and x04db, whose label option "X" is invalid, return 7.
            Assert.Equal(new[] { 1, 1, 7, 7 }, new[] { f1, f2, f3, f4 });
            Assert.Contains("matrix is not valid: matrix = 'X'", o);
            Assert.Contains("uplo is not valid: uplo = 'X'", o);
            Assert.Contains("ncols - indent is not wide enough", o);
            Assert.Contains("either labrow or labcol is not valid", o);
            Assert.DoesNotContain("-9000", o);
        }

        [Fact]
        public void F01VConversionsReturnTheBadArgumentsPosition()
        {
            int i1 = 0, i2 = 0;
            string o = ExampleRun.Capture(() =>
            {
                // n = -1 is the third argument, and info reports -3.
                F01.f01vj("N", "U", -1, new double[1], new double[1], out i1);
                // "T" is rejected as the first argument, so info is -1.
                F01.f01vk("T", "U", 2, new Complex[3], new Complex[3], out i2);
            });
            Assert.Equal(new[] { -3, -1 }, new[] { i1, i2 });
            Assert.Contains("f01vj returned with info = -3", o);
            Assert.Contains("f01vk returned with info = -1", o);
            Assert.DoesNotContain("-9000", o);
        }

        [Fact]
        public void F06AndF08RejectBadArgumentsWithTheirOwnMessages()
        {
            int f1 = 0, f2 = 0;
            string o = ExampleRun.Capture(() =>
            {
                // An increment of -1 is rejected. Both calls report -6000, and each message names
                // its own parameter.
                F06.f06ea(3, new double[3], -1, new double[3], 1, out f1);
                F08.f08wp("X", "N", "V", "B", 2, new Complex[2, 2], new Complex[2, 2], new Complex[2], new Complex[2], new Complex[1, 1], new Complex[2, 2],
                          out _, out _, new double[2], new double[2], out _, out _, new double[2], new double[2], out f2);
            });
            Assert.Equal(new[] { -6000, -6000 }, new[] { f1, f2 });
            Assert.Contains("incx has invalid value", o);
            Assert.Contains("balanc has invalid value", o);
        }
    }
}
