/*
 * xUnit tests for the E04 optimisation routines: they run each DalraVan example program and parse
 * numbers out of its printed output, then compare those numbers with solutions derived by hand in
 * the comments here. A second group calls the E04 wrappers directly with bad arguments, wrong
 * derivatives or tight options, and checks both the returned ifail code and the message text
 * written to the output. The helpers Below, Near, RecoversFitParameters and Fails are shared by
 * all the tests, and ExampleRun supplies the running, capturing and number parsing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    public class E04Tests
    {
        /// <summary>The numbers on the first k non-blank lines after the first line that contains label.</summary>
        static double[][] Below(string output, string label, int k)
        {
            // Splitting on '\n' alone leaves any '\r' at line ends; only blank-line detection,
            // which uses Trim, depends on this.
            string[] lines = output.Split('\n');
            int i = Array.FindIndex(lines, l => l.Contains(label));
            // FindIndex returns the first match only, so a label that also occurs earlier in the
            // output would anchor the rows at the wrong place.
            Assert.True(i >= 0, "no line with '" + label + "' in:\n" + output);
            var rows = new List<double[]>();
            // The pre-increment starts reading just after the label line, and blank lines are
            // skipped without counting. If the output ends first, fewer than k rows come back, and
            // a caller that indexes a fixed row then throws instead of failing an assertion.
            for (i++; rows.Count < k && i < lines.Length; i++)
                if (lines[i].Trim().Length > 0) rows.Add(ExampleRun.Numbers(lines[i], ""));
            return rows.ToArray();
        }

        /// <summary>
        /// Tolerance is absolute, so each element must lie within want ± tol whatever its size.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            // Checking the lengths first makes a missing or extra printed number fail the test,
            // rather than causing an index error or going unchecked.
            Assert.Equal(want.Length, got.Length);
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        // The fit data are y = 0.1 + t1/(1.2 t2 + 2.5 t3) exactly, so the least-squares point is (0.1, 1.2, 2.5) with sum 0.
        static void RecoversFitParameters(string output)
        {
            // Tolerance 1e-4 per parameter. The data fit exactly, so only the routine's own
            // convergence separates the printed point from (0.1, 1.2, 2.5).
            Near(new[] { 0.1, 1.2, 2.5 }, ExampleRun.Numbers(output, "at the point"), 1e-4);
            // The precision argument 4 compares after rounding both values to four decimal places,
            // so any sum below about 5e-5 passes.
            Assert.Equal(0.0, ExampleRun.Numbers(output, "the sum of squares is")[0], 4);
        }

        [Fact]
        public void E04GZE_RecoversTheParametersTheDataWereMadeFrom() =>
            RecoversFitParameters(ExampleRun.Start(typeof(DalraVan.E04GZE)));

        [Fact]
        public void E04HYE_RecoversTheParametersTheDataWereMadeFrom() =>
            RecoversFitParameters(ExampleRun.Start(typeof(DalraVan.E04HYE)));

        [Fact]
        public void E04HEE_RecoversTheParametersWithZeroResiduals()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04HEE));
            RecoversFitParameters(output);
            // Each of the 15 rows after the label is read through its first number only, and each
            // residual must be within 1e-9 of zero.
            Assert.All(Below(output, "and the residuals are", 15), r => Assert.InRange(Math.Abs(r[0]), 0.0, 1e-9));
        }

        // Powell's quartic F and its gradient at the examples' test point, by hand.
        static readonly double[] P = { 1.46, -0.82, 0.57, 1.21 };
        /// <summary>
        /// At P these come to A = -6.74, B = -1.96, C = -0.64 and D = 0.25, and F is A² + 5C² + B⁴
        /// + 10D⁴.
        /// </summary>
        static readonly double A = P[0] + 10 * P[1], B = P[1] - 2 * P[2], C = P[2] - P[3], D = P[0] - P[3];
        static readonly double F = A * A + 5 * C * C + Math.Pow(B, 4) + 10 * Math.Pow(D, 4);
        /// <summary>
        /// Each entry is the partial derivative of F. For example, G[0] = 2A + 40D³ = -13.48 +
        /// 0.625 = -12.855.
        /// </summary>
        static readonly double[] G = { 2 * A + 40 * Math.Pow(D, 3), 20 * A + 4 * Math.Pow(B, 3), 10 * C - 8 * Math.Pow(B, 3), -10 * C - 40 * Math.Pow(D, 3) };

        [Fact]
        public void E04HCE_FindsTheGradientConsistentAndReportsFAndG()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04HCE));
            Assert.Contains("1st derivatives are consistent", output);
            // Precision 2 means the printed F must match the hand value of about 62.27 after
            // rounding to two decimals.
            Assert.Equal(F, ExampleRun.Numbers(output, "FUNCT gives the function value")[0], 2);
            // Only the first row after the label is read, and it must hold all four gradient
            // components on one line.
            Near(G, Below(output, "and the 1st derivatives", 1)[0], 0.05);   // printed to 4 figures
        }

        [Fact]
        public void E04HDE_FindsTheHessianConsistentAndReportsIt()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04HDE));
            Assert.Contains("2nd derivatives are consistent", output);
            // Four rows of the lower triangle are read, with i+1 numbers in row i, and Near checks
            // each length.
            double[][] h = Below(output, "lower triangle of the Hessian", 4);
            // The second derivative of 10D⁴ gives 120D², so h[0][0] = 2 + 120·0.0625 = 9.5.
            Near(new[] { 2 + 120 * D * D }, h[0], 0.01);
            Near(new[] { 20, 200 + 12 * B * B }, h[1], 0.1);
            Near(new[] { 0, -24 * B * B, 10 + 48 * B * B }, h[2], 0.1);
            Near(new[] { -120 * D * D, 0, -10, 10 + 120 * D * D }, h[3], 0.01);
        }

        // Powell's quartic on x0, x3 in [1, 3], x1 in [-2, 0], x2 free: the optimum, found independently
        // (L-BFGS-B and Nelder-Mead on x0 = x3 = 1), is x = (1, -0.0852326, 0.4093036, 1), F = 2.4337875.
        static readonly double[] Xq = { 1, -0.0852326, 0.4093036, 1 };

        [Fact]
        public void E04JCE_FindsTheBoundedMinimumOfPowellsQuartic()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04JCE));
            Assert.Contains("Successful exit", output);
            // The precision of 6 decimals matches the independently found optimum F = 2.4337875.
            Assert.Equal(2.4337875, ExampleRun.Numbers(output, "lowest point found =")[0], 6);
            // The corrected X is printed one component per row, so only the first number of each
            // of the four rows is used.
            Near(Xq, Below(output, "The corresponding X is", 4).Select(r => r[0]).ToArray(), 1e-4);
        }

        [Fact]
        public void E04JYE_FindsTheBoundedMinimumOfPowellsQuartic()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04JYE));
            // This routine's value is compared only to four decimals, 2.4338, which is looser than
            // the E04JCE check.
            Assert.Equal(2.4338, ExampleRun.Numbers(output, "Function value on exit is")[0], 4);
            Near(Xq, ExampleRun.Numbers(output, "at the point"), 1e-4);
        }

        // min 1/2|b - Ax|^2, A = [I; 1 1 1], b = (1,2,3,6), x0 >= 0.5, x0+x1+x2 <= 3: the KKT system with both
        // active gives x = (0.5, 0.75, 1.75), multipliers 0.75 (x0 lower) and -4.25 (sum upper), objective 6.1875.
        [Fact]
        public void E04NCE_SolvesTheConstrainedLeastSquaresProblem()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04NCE));
            // Per the assertions, each V line holds a state, a value and a multiplier: x0 is at
            // its lower bound (state 1), with value 0.5 and multiplier 0.75.
            Near(new[] { 1, 0.5, 0.75 }, ExampleRun.Numbers(output, "  V    1"), 1e-9);
            Near(new[] { 0, 0.75, 0 }, ExampleRun.Numbers(output, "  V    2"), 1e-9);
            Near(new[] { 0, 1.75, 0 }, ExampleRun.Numbers(output, "  V    3"), 1e-9);
            // The sum constraint is at its upper bound (state 2), with value 3 = 0.5 + 0.75 + 1.75
            // and multiplier -4.25.
            Near(new[] { 2, 3, -4.25 }, ExampleRun.Numbers(output, "  L    1"), 1e-9);
            Assert.Equal(6.1875, ExampleRun.Numbers(output, "Final objective value =")[0], 9);
        }

        // min c'x + x'Hx/2, H = diag(2,2,4,4), c = (-2,-4,-12,-16), x0 >= 0.5, sum x <= 6: by KKT
        // x = (0.5, 0.25, 2.125, 3.125), multipliers 2.5 and -3.5, objective -48.625.
        [Fact]
        public void E04NFE_SolvesTheDenseQuadraticProgram()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04NFE));
            // Check: c'x = -77.5 and x'Hx/2 = 28.875, which sum to the -48.625 asserted below.
            Near(new[] { 1, 0.5, 2.5 }, ExampleRun.Numbers(output, "  V    1"), 1e-9);
            Near(new[] { 0, 0.25, 0 }, ExampleRun.Numbers(output, "  V    2"), 1e-9);
            Near(new[] { 0, 2.125, 0 }, ExampleRun.Numbers(output, "  V    3"), 1e-9);
            Near(new[] { 0, 3.125, 0 }, ExampleRun.Numbers(output, "  V    4"), 1e-9);
            Near(new[] { 2, 6, -3.5 }, ExampleRun.Numbers(output, "  L    1"), 1e-9);
            Assert.Equal(-48.625, ExampleRun.Numbers(output, "Final objective value =")[0], 9);
        }

        // x0^2 + x1^2 + (x2+x3)^2 + x4^2 + (x5+x6)^2 + (-2,-4,-2,1,-6,-4,1)'x with x0+x1+x4 <= 4.5, x2+x5 >= 4,
        // x3, x6 >= 0: KKT gives x = (0.5, 1.5, 1.5, 0, 2.5, 2.5, 0), objective -17.75, row multipliers -1 and 1.
        static readonly double[] Xs = { 0.5, 1.5, 1.5, 0, 2.5, 2.5, 0 };

        [Fact]
        public void E04NKE_SolvesTheSparseQuadraticProgram()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04NKE));
            double[] sizes = ExampleRun.Numbers(output, "size of z and iz are");
            // The reported workspace sizes must not exceed these bounds; the test checks no exact
            // values.
            Assert.True(sizes[0] <= 358 && sizes[1] <= 428);
            // The second number on each x line is compared to Xs to nine decimals.
            for (int i = 0; i < 7; i++) Assert.Equal(Xs[i], ExampleRun.Numbers(output, "    x" + (i + 1))[1], 9);
            // Row 1 is at its upper bound 4.5 = 0.5 + 1.5 + 2.5 with multiplier -1. Row 2 is at
            // its lower bound 4 = 1.5 + 2.5 with multiplier 1.
            Near(new[] { 2, 4.5, -1 }, ExampleRun.Numbers(output, "row1"), 1e-9);
            Near(new[] { 1.0, 4, 1 }, ExampleRun.Numbers(output, "row2"), 1e-9);
            Assert.Equal(-17.75, ExampleRun.Numbers(output, "Final objective value =")[0], 9);
        }

        [Fact]
        public void E04NQE_SolvesTheSparseQuadraticProgram()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04NQE));
            Assert.Contains("ifail =     0", output);
            Assert.Equal(-17.75, ExampleRun.Numbers(output, "Final objective value =")[0], 6);
            // The solution is checked only to 0.005 here, much looser than the 1e-9 used for
            // E04NKE on the same problem.
            Near(Xs, ExampleRun.Numbers(output, "Optimal x ="), 0.005);
        }

        // min |b - Ax|, rows (1,0,0), (0,1,0), (0,0,1), (1,1,0), b = (2,2,3,6), 0 <= x <= (2,10,2.5): x0 and
        // x2 on their upper bounds, x1 = 3; r = (0,-1,0.5,1), A'r = (1,0,0.5), |r| = 1.5.
        [Fact]
        public void E04PCE_SolvesTheBoundedLeastSquaresProblem()
        {
            string output = ExampleRun.Start(typeof(DalraVan.E04PCE));
            // Check: Ax = (2, 3, 2.5, 5), so r = b - Ax = (0, -1, 0.5, 1) and |r| = √2.25 = 1.5.
            Near(new[] { 2.0, 3, 2.5 }, Below(output, "Solution vector", 3).Select(r => r[0]).ToArray(), 1e-12);
            Near(new[] { 1.0, 0, 0.5 }, Below(output, "Dual Solution", 3).Select(r => r[0]).ToArray(), 1e-12);
            Assert.Equal(1.5, ExampleRun.Numbers(output, "Residual")[0], 12);
        }

        /// <summary>
        /// ifail is passed as a Func and not as an int because the wrapper writes it through an out
        /// parameter inside run. A value argument would be read before run executes.
        /// </summary>
        static void Fails(Action run, int ifail, Func<int> got, string message)
        {
            // Capture runs the action and returns what it printed, so the message check sees only
            // this call's output.
            string output = ExampleRun.Capture(run);
            Assert.Equal(ifail, got());
            Assert.Contains(message, output);
        }

        [Fact]
        public void LeastSquaresWrappersReportBadArguments()
        {
            int ifail = 0, niter, nf;
            double fs;
            E04.E04GZ_LSFUN2 f2 = (m, n, x, f, j) => { };
            // n = 0 is refused before f2, which does nothing, is ever called.
            Fails(() => E04.e04gz(1, 0, f2, new double[1], out fs, out ifail), 1, () => ifail, "On entry, n = 0.\n Constraint: n >= 1.");
            Fails(() => E04.e04hy(1, 2, (m, n, x, f, j) => { }, (m, n, f, x, b) => { }, new double[2], out fs, out ifail), 1, () => ifail,
                  "On entry, m = 1 and\n n = 2.\n Constraint: m >= n.");
            Fails(() => E04.e04he(3, 2, (ref int fl, int m, int n, double[] x, double[] f, double[,] j) => { },
                      (ref int fl, int m, int n, double[] f, double[] x, double[] b) => { }, (m, n, x, f, j, s, g, it, c) => { },
                      -1, 0, 0.5, 1e-8, 10, new double[2], out fs, new double[3], new double[3, 2], new double[2], new double[2, 2],
                      out niter, out nf, out ifail), 1, () => ifail, "On entry, maxcal = 0.\n Constraint: maxcal >= 1.");
            Fails(() => E04.e04ya(2, 3, (ref int fl, int m, int n, double[] x, double[] f, double[,] j) => { }, new double[3],
                      new double[2], new double[2, 3], out ifail), 1, () => ifail, "On entry, m = 2 and\n n = 3.\n Constraint: m >= n.");
            // For n = 3 the packed array b needs (n+1)n/2 = 6 entries, and only 2 are given.
            Fails(() => E04.e04yb(3, 3, (ref int fl, int m, int n, double[] x, double[] f, double[,] j) => { },
                      (ref int fl, int m, int n, double[] f, double[] x, double[] b) => { }, new double[3], new double[3],
                      new double[3, 3], new double[2], out ifail), 1, () => ifail, "first dimension of array b = 2 and\n( n + 1)* n / 2 = 6.");
        }

        [Fact]
        public void DerivativeChecksReportBadArgumentsAndWrongDerivatives()
        {
            int ifail = 0;
            double f;
            // A gradient off by a factor 2 in its first component is caught.
            E04.E04HC_FUNCT wrong = (ref int fl, int n, double[] x, ref double fc, double[] g) => { fc = x[0] * x[0] + x[1]; g[0] = 4 * x[0]; g[1] = 1; };
            // The true derivative of x0² is 2·x0, so at x0 = 1 the supplied g[0] = 4 is double the
            // true value, and the check reports ifail 2.
            Fails(() => E04.e04hc(2, wrong, new[] { 1.0, 2.0 }, out f, new double[2], out ifail), 2, () => ifail,
                  "Large errors were found in the derivatives of F computed by funct.");
            Fails(() => E04.e04hc(0, wrong, new double[1], out f, new double[1], out ifail), 1, () => ifail, "On entry, n = 0.\n Constraint: n >= 1.");
            Fails(() => E04.e04hd(4, (ref int fl, int n, double[] x, ref double fc, double[] g) => { }, (ref int fl, int n, double[] x, double[] hl, double[] hd) => { },
                      new double[4], new double[4], new double[1], new double[4], out ifail), 1, () => ifail,
                  "On entry, first dimension of array fhesl = 1 and\n n = 4.");
        }

        [Fact]
        public void BoundConstrainedWrappersReportBadArguments()
        {
            int ifail = 0, nf, nt, fv;
            double f, phm;
            E04.E04JC_OBJFUN obj = (int n, double[] x, out double fx, out int inform) => { fx = x[0] * x[0] + x[1] * x[1]; inform = 0; };
            double[] lo = { -1, -1 }, hi = { 1, 1 };
            // rhoend = 0.1 is larger than rhobeg = 1e-6, which breaks the rule that rhoend <=
            // rhobeg.
            Fails(() => E04.e04jc(obj, 2, 5, new double[2], lo, hi, 1e-6, 0.1, E04.e04jcp, 100, out f, out nf, out ifail), 1, () => ifail,
                  "rhoend = 0.1.\n Constraint: rhoend <= rhobeg.");
            // Each bound interval has width 2, but rhobeg = 2.0 needs a width of at least 2·rhobeg
            // = 4.
            Fails(() => E04.e04jc(obj, 2, 5, new double[2], lo, hi, 2.0, 1e-6, E04.e04jcp, 100, out f, out nf, out ifail), 1, () => ifail,
                  "bu[(i)-1] - bl[(i)-1] >= 2* rhobeg.");
            // ibound = 5 lies outside the allowed range 0..3.
            Fails(() => E04.e04jy(2, 5, (int n, double[] x, out double fx) => fx = 0, lo, hi, new double[2], out f, out nt, new int[2], out fv,
                      new double[2], out phm, out ifail), 1, () => ifail, "On entry, ibound = 5.\n Constraint: 0 <= ibound <= 3.");
        }

        [Fact]
        public void QuadraticProgrammingWrappersReportBadInput()
        {
            int ifail = 0, iter, ns = 0, miniz, minz, ninf, nfree;
            double obj, sinf, rnorm;
            // The bounds on variable 2 cross (bl = 3 > bu = 1). This routine reports that with
            // ifail 6, while e04pc below reports the same fault with ifail 1.
            Fails(() => E04.e04nc(2, 2, 0, new double[1, 1], new[] { 0.0, 3 }, new[] { 1.0, 1 }, new double[2], new int[2], new int[2], new double[2],
                      new double[2, 2], new double[2], out iter, out obj, new double[2], new E04.e04ncOptions(), out ifail), 6, () => ifail,
                  "the bounds on variable 2 are\ninconsistent: bl[(2)-1] = 3\nand bu[(2)-1] = 1.");
            Fails(() => E04.e04nf(0, 0, new double[1, 1], new double[1], new double[1], new double[1], new double[1, 1], E04.e04nfu, new int[1],
                      new double[1], out iter, out obj, new double[1], new double[1], new E04.e04nfOptions(), out ifail), 6, () => ifail,
                  "On entry, n = 0.\n Constraint: n > 0.");
            // The ifail codes for an invalid start letter differ by routine: 7 here and 2 for
            // e04nq.
            Fails(() => E04.e04nk(2, 1, 2, 0, 0, (s, nc, x, hx) => { }, new[] { 1.0, 1 }, new[] { 1, 1 }, new[] { 1, 2, 3 }, new double[3], new double[3],
                      "X", new string[5], 1, new string[1], ref ns, new double[3], new int[3], out miniz, out minz, out ninf, out sinf, out obj,
                      new double[3], new int[100], new double[100], new E04.e04nkOptions(), out ifail), 7, () => ifail,
                  "On entry, start = 'X'.\n Constraint: start = C , W.");
            Fails(() => E04.e04nq("X", (nc, x, hx, s) => { }, 1, 2, 2, 1, 0, 0, 0, 0, "", new[] { 1.0, 1 }, new[] { 1, 1 }, new[] { 1, 2, 3 },
                      new double[3], new double[3], new double[1], new string[1], new int[3], new int[3], new double[3], new double[1],
                      new double[3], ref ns, out ninf, out sinf, out obj, new E04.e04nqOptions(), out ifail), 2, () => ifail,
                  "On entry, start = 'X'.\n Constraint: start = B , C , W.");
            Fails(() => E04.e04pc(1, 2, 2, new double[2, 2], new double[2], new[] { 0.0, 3 }, new[] { 1.0, 1 }, 0, new double[2], out rnorm,
                      out nfree, new double[8], new int[2], out ifail), 1, () => ifail,
                  "On entry, when i = 2,\n bl[(i)-1] = 3 and\n bu[(i)-1] = 1.");
        }

        [Fact]
        public void SolversReadTheOptionsTheirClassesSet()
        {
            int ifail = 0, iter, ns = 0, ninf;
            double obj, sinf;
            // min x'x/2 - x0 - x1 in [-10, 10]^2 (optimum (1, 1)), stopped by an Iteration Limit of 5.
            var nf = new E04.e04nfOptions();
            nf.Set("Iteration Limit = 5");
            Fails(() => E04.e04nf(2, 0, new double[1, 1], new[] { -10.0, -10 }, new[] { 10.0, 10 }, new[] { -1.0, -1 }, new double[,] { { 1, 0 }, { 0, 1 } },
                      E04.e04nfu, new int[2], new double[2], out iter, out obj, new double[1], new double[2], nf, out ifail), 4, () => ifail, "Too many iterations.");
            var nq = new E04.e04nqOptions();
            // The integer overload of Set is used here, whereas e04nf's options take a single "key
            // = value" string.
            nq.Set("Iterations", 5);
            E04.E04NQ_QPHX ident = (nc, x, hx, s) => { hx[0] = x[0]; hx[1] = x[1]; };
            // The third bound pair belongs to the single general row, and ±1e25 leaves that row
            // unbounded.
            Fails(() => E04.e04nq("C", ident, 1, 2, 2, 1, 2, 2, 0, 0, "", new[] { 1.0, 1 }, new[] { 1, 1 }, new[] { 1, 2, 3 },
                      new[] { -10.0, -10, -1e25 }, new[] { 10.0, 10, 1e25 }, new[] { -1.0, -1 }, new string[1], new int[3], new int[3], new double[3],
                      new double[1], new double[3], ref ns, out ninf, out sinf, out obj, nq, out ifail), 7, () => ifail, "Iteration limit reached.");
            // An unknown option does not throw; it prints a message naming the option, which is
            // all this test checks.
            string output = ExampleRun.Capture(() => nq.Set("Nonsense = 3"));
            Assert.Contains("The option string is  Nonsense.", output);
        }

        // E04NFE's problem (solution above, by KKT): a Warm Start from the Cold Start's x and istate (1 0 0 0 2 0) gives
        // the same solution; an istate entry outside 0..3 is refused; "Defaults" goes back to a Cold Start.
        [Fact]
        public void E04NF_TakesAWarmStartAndChecksIstate()
        {
            var o = new E04.e04nfOptions();
            int ifail = 0;
            int[] istate = new int[6];
            double[] x = new double[4], clamda = new double[6];
            // The lambda captures istate, x and clamda, so each run reads the arrays left by the
            // run before it.
            Action run = () => E04.e04nf(4, 2, new double[,] { { 1, 1, 1, 1 }, { 1, 0, 0, -1 } }, new[] { 0.5, -10, -10, -10, -1e25, -10 },
                new[] { 10.0, 10, 10, 10, 6, 1e25 }, new[] { -2.0, -4, -12, -16 }, new double[,] { { 2, 0, 0, 0 }, { 0, 2, 0, 0 }, { 0, 0, 4, 0 }, { 0, 0, 0, 4 } },
                E04.e04nfu, istate, x, out int iter, out double obj, new double[2], clamda, o, out ifail);
            run();
            // Setting Warm Start must print nothing, so the captured output is compared with the
            // empty string.
            Assert.Equal("", ExampleRun.Capture(() => o.Set("Warm Start")));
            // This second run starts from the istate and x that the cold start left behind.
            run();
            Assert.Equal(0, ifail);
            Near(new[] { 0.5, 0.25, 2.125, 3.125 }, x, 1e-9);
            // clamda lists the four variables, then the two rows: x0's lower bound has multiplier
            // 2.5 and the sum row has -3.5, matching E04NFE.
            Near(new[] { 2.5, 0, 0, 0, -3.5, 0 }, clamda, 1e-9);
            // A warm start accepts istate entries only in 0..3, so 7 in the last row's entry must
            // be refused with ifail 6.
            istate[5] = 7;
            Fails(run, 6, () => ifail, "On entry with a Warm Start,\n istate[(6)-1] = 7.");
            // After Defaults the run succeeds even though istate[5] is still 7, which shows a cold
            // start ignores the istate it is given.
            o.Set("Defaults");
            run();
            Assert.Equal(0, ifail);
        }
    }
}
