/*
 * Checks the G05 random-number wrappers in two ways. It runs each example class twice through
 * ExampleRun and parses the numbers printed after its "Results" heading. It also calls the G05
 * routines directly on a G05State made by Seeded. Within a test, one state is usually passed to
 * several calls, so each call continues the stream the previous one left. Error cases go through
 * Fails, which captures the printed output and checks both the returned ifail code and the message
 * text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G05 random numbers: what holds for any correct generator (same seed, same stream; range; sample moments;
    /// margins; stratification of quasi-random points), then the wrappers' error paths.</summary>
    public class G05Tests
    {
        /// <summary>Runs an example twice (its fixed seed must repeat the stream) and returns the numbers after its heading.</summary>
        static double[] Run(string name)
        {
            // The class is found by name in the same assembly as G05TAE, so a name like "G05SAE"
            // resolves to DalraVan.G05SAE.
            var example = typeof(DalraVan.G05TAE).Assembly.GetType("DalraVan." + name);
            // Each Start call runs the example from the beginning, so identical output means its
            // fixed seed reproduced the same stream.
            string a = ExampleRun.Start(example), b = ExampleRun.Start(example);
            Assert.Equal(a, b);
            // Any printed error report mentioning ifail fails the test, even if the numbers look
            // plausible.
            Assert.DoesNotContain("ifail", a);
            // 7 is the length of "Results". Every signed integer or decimal after the heading is
            // collected, including numbers inside later headings such as the 10 of "First 10
            // variates". An exponent form such as 1.5e-05 would split into 1.5 and -05.
            return Regex.Matches(a.Substring(a.IndexOf("Results") + 7), @"-?\d+(\.\d+)?").Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// Pi is rounded up to 4 decimals because printed values are rounded the same way: a value
        /// just below -π prints as -3.1416, which would fall outside ±Math.PI.
        /// </summary>
        const double Inf = double.PositiveInfinity, Pi = 3.1416;

        // count of printed numbers and the distribution's range (4-decimal rounding included)
        [Theory]
        [InlineData("G05SAE", 5, 0, 1)] [InlineData("G05SBE", 5, 0, 1)] [InlineData("G05SCE", 5, -Inf, Inf)]
        [InlineData("G05SDE", 5, 0, Inf)] [InlineData("G05SEE", 20, 0, 1)] [InlineData("G05SFE", 5, 0, Inf)]
        [InlineData("G05SGE", 5, 0, Inf)] [InlineData("G05SHE", 5, 0, Inf)] [InlineData("G05SJE", 5, 0, Inf)]
        [InlineData("G05SKE", 5, -Inf, Inf)] [InlineData("G05SLE", 5, -Inf, Inf)] [InlineData("G05SME", 5, 0, Inf)]
        [InlineData("G05SNE", 5, -Inf, Inf)] [InlineData("G05SPE", 5, -1, 1)] [InlineData("G05SQE", 5, -1, 1)]
        [InlineData("G05SRE", 5, -Pi, Pi)] [InlineData("G05SSE", 5, 0, Inf)] [InlineData("G05RCE", 40, 0, 1)]
        [InlineData("G05RDE", 40, 0, 1)] [InlineData("G05RYE", 40, -Inf, Inf)] [InlineData("G05RZE", 40, -Inf, Inf)]
        [InlineData("G05TAE", 20, 0, 6000)] [InlineData("G05TBE", 20, 0, 1)] [InlineData("G05TCE", 10, 0, Inf)]
        [InlineData("G05TDE", 20, -5, 5)] [InlineData("G05TEE", 20, 400, 500)] [InlineData("G05TFE", 10, 1, Inf)]
        [InlineData("G05THE", 20, 0, Inf)] [InlineData("G05TJE", 10, 0, Inf)] [InlineData("G05TKE", 60, 0, Inf)]
        [InlineData("G05TLE", 5, -5, 5)]
        public void ExampleRepeatsWithinRange(string name, int count, double lo, double hi)
        {
            double[] v = Run(name);
            // The count covers every parsed number, so any extra number in the printed text
            // changes it.
            Assert.Equal(count, v.Length);
            Assert.All(v, x => Assert.InRange(x, lo, hi));
            // G05T examples print integer variates, so every parsed value must already be whole.
            if (name.StartsWith("G05T")) Assert.All(v, x => Assert.Equal(Math.Round(x), x));
        }

        // rows of Dirichlet variates sum to one; multinomial rows to m = 6000; the table to its margins
        [Fact]
        public void G05SEE_G05TGE_G05PZE_Totals()
        {
            // G05SEE prints 5 rows of 4, G05TGE prints 20 rows of 4, and G05PZE prints 4 rows of 3
            // cells followed by the row total.
            double[] d = Run("G05SEE"), g = Run("G05TGE"), t = Run("G05PZE");
            // 3e-4 covers four values, each rounded to 4 decimals with an error of at most 5e-5,
            // so a row sum can be off by up to 2e-4.
            for (int i = 0; i < 5; i++) Assert.InRange(d.Skip(4 * i).Take(4).Sum(), 1 - 3e-4, 1 + 3e-4);
            for (int i = 0; i < 20; i++) Assert.Equal(6000, g.Skip(4 * i).Take(4).Sum());
            int[] totr = { 9, 11, 7, 23 }, totc = { 16, 17, 17 };
            // Row i starts at 4*i; the first three entries are cells and entry 4*i+3 is the
            // printed row total. Both are checked against totr.
            for (int i = 0; i < 4; i++) { Assert.Equal(totr[i], t.Skip(4 * i).Take(3).Sum()); Assert.Equal(totr[i], t[4 * i + 3]); }
            // Cell (i, j) sits at 4*i+j. For example, column 0 adds t[0], t[4], t[8] and t[12].
            // Both margin sets total 50.
            for (int j = 0; j < 3; j++) Assert.Equal(totc[j], Enumerable.Range(0, 4).Sum(i => t[4 * i + j]));
        }

        // the integral of prod |4x - 2| over [0,1]^8 is 1; every variate in [0,1)
        [Theory] [InlineData("G05YME")] [InlineData("G05YNE")]
        public void QuasiRandomIntegral(string name)
        {
            double[] v = Run(name);
            // 92 = integral + 10 + 10 rows of (index + 8 values); v[1] is the heading's 10 and is
            // not checked.
            Assert.Equal(2 + 10 * 9, v.Length);   // integral, the 10 of "First 10 variates", then rows: index, 8 values
            Assert.InRange(v[0], 0.5, 1.5);
            // Row j has its index at 2+9j, which must be j+1; its 8 variates follow from 3+9j.
            for (int j = 0; j < 10; j++) { Assert.Equal(j + 1, v[2 + 9 * j]); Assert.All(v.Skip(3 + 9 * j).Take(8), x => Assert.InRange(x, 0, 1)); }
        }

        /// <summary>
        /// Each call builds a new state from the same seed and asserts ifail 0. Two calls therefore
        /// give the same stream, and StreamControl relies on that.
        /// </summary>
        static G05.G05State Seeded(int seed = 1762543) { int f; var s = new G05.G05State(1, 1, new[] { seed }, out f); Assert.Equal(0, f); return s; }

        static void Moments(string what, double[] x, double mean, double sd)
        {
            // Only the sample mean is tested; sd just sets the tolerance of 5 standard errors. For
            // the uniform, sd = sqrt(1/12) ≈ 0.2887 and n = 20000 give tol ≈ 5 * 0.2887 / 141.42 ≈
            // 0.0102.
            double m = x.Average(), tol = 5 * sd / Math.Sqrt(x.Length);
            Assert.True(Math.Abs(m - mean) < tol, what + ": mean " + m + ", expected " + mean + " within " + tol);
        }

        // sample means of 20000 draws within 5 standard errors of the closed-form means
        [Fact]
        public void SampleMeans()
        {
            const int n = 20000;
            var s = Seeded();
            // d and k allocate a new n-element array for each generator; k converts integer
            // variates to double so Moments can average them.
            Func<Action<double[]>, double[]> d = g => { var x = new double[n]; g(x); return x; };
            Func<Action<int[]>, double[]> k = g => { var x = new int[n]; g(x); return x.Select(v => (double)v).ToArray(); };
            int f;
            // r is the reference vector shared by the discrete generators below; each call's first
            // argument decides how the generator treats it.
            var r = new double[200];
            Moments("g05sa", d(x => G05.g05sa(n, s, x, out f)), 0.5, Math.Sqrt(1 / 12.0));
            Moments("g05sb", d(x => G05.g05sb(n, 2, 2, s, x, out f)), 0.5, Math.Sqrt(0.05));
            Moments("g05sd", d(x => G05.g05sd(n, 5, s, x, out f)), 5, Math.Sqrt(10));
            Moments("g05sf", d(x => G05.g05sf(n, 2, s, x, out f)), 2, 2);
            // Mean 2.4 = 0.5*1 + 0.3*5 + 0.2*2; the variance 11.84 = 2*(0.5*1 + 0.3*25 + 0.2*4) -
            // 2.4^2 = 17.6 - 5.76.
            Moments("g05sg", d(x => G05.g05sg(n, 3, new[] { 1.0, 5, 2 }, new[] { 0.5, 0.3, 0.2 }, s, x, out f)), 2.4, Math.Sqrt(11.84));
            Moments("g05sh", d(x => G05.g05sh(n, 2, 10, s, x, out f)), 1.25, Math.Sqrt(2000 / 768.0));
            Moments("g05sj", d(x => G05.g05sj(n, 5, 1, s, x, out f)), 5, Math.Sqrt(5));
            Moments("g05sk", d(x => G05.g05sk(n, 1, 1.5, s, x, out f)), 1, Math.Sqrt(1.5));
            Moments("g05sl", d(x => G05.g05sl(n, 1, 2, s, x, out f)), 1, 2 * Math.PI / Math.Sqrt(3));
            Moments("g05sm", d(x => G05.g05sm(n, 1, 0.25, s, x, out f)), Math.Exp(1.125), Math.Sqrt((Math.Exp(0.25) - 1) * Math.Exp(2.25)));
            Moments("g05sn", d(x => G05.g05sn(n, 5, s, x, out f)), 0, Math.Sqrt(5 / 3.0));
            Moments("g05sp", d(x => G05.g05sp(n, -1, 0.5, 1, s, x, out f)), 0.5 / 3, Math.Sqrt(3.25 / 18));
            Moments("g05sq", d(x => G05.g05sq(n, -1, 1, s, x, out f)), 0, 1 / Math.Sqrt(3));
            Moments("g05sr", d(x => G05.g05sr(n, 1, s, x, out f)), 0, Math.PI);
            Moments("g05ss", d(x => G05.g05ss(n, 2, 1, s, x, out f)), Math.Sqrt(Math.PI) / 2, Math.Sqrt(1 - Math.PI / 4));
            // Mean 20 * 0.3 = 6 and variance 20 * 0.3 * 0.7 = 4.2.
            Moments("g05ta", k(x => G05.g05ta(2, n, 20, 0.3, r, s, x, out f)), 6, Math.Sqrt(4.2));
            Moments("g05tc", k(x => G05.g05tc(3, n, 0.2, r, s, x, out f)), 4, Math.Sqrt(0.8) / 0.2);
            Moments("g05te", k(x => G05.g05te(2, n, 500, 1000, 900, r, s, x, out f)), 450, Math.Sqrt(22.5));
            Moments("g05tf", k(x => G05.g05tf(3, n, 0.5, r, s, x, out f)), 1 / Math.Log(2), Math.Sqrt(0.804));
            Moments("g05th", k(x => G05.g05th(3, n, 60, 0.5, r, s, x, out f)), 60, Math.Sqrt(120));
            Moments("g05tj", k(x => G05.g05tj(2, n, 20, r, s, x, out f)), 20, Math.Sqrt(20));
            Moments("g05tl", k(x => G05.g05tl(n, -5, 5, s, x, out f)), 0, Math.Sqrt(10));
            // Booleans become 1 or 0, so the mean is the share of true draws: expected 0.3, with
            // variance 0.3 * 0.7 = 0.21.
            var b = new bool[n];
            G05.g05tb(n, 0.3, s, b, out f);
            Moments("g05tb", b.Select(v => v ? 1.0 : 0).ToArray(), 0.3, Math.Sqrt(0.21));
        }

        // multivariate normal: sample covariance of 20000 draws within 0.05 sqrt(c_ii c_jj) of c; the Gaussian copula's marginals uniform
        [Fact]
        public void MultivariateNormalCovariance()
        {
            const int n = 20000;
            // A symmetric 4x4 covariance matrix. Its diagonal ranges from 0.01 to 98.01, so the
            // tolerances below scale with each variance.
            double[,] c = { { 1.69, 0.39, -1.86, 0.07 }, { 0.39, 98.01, -7.07, -0.71 }, { -1.86, -7.07, 11.56, 0.03 }, { 0.07, -0.71, 0.03, 0.01 } };
            double[] mu = { 1, 2, -3, 0 };
            var x = new double[n, 4];
            int f;
            // 2 is the first argument; 21 elements are passed as the reference array. Draws fill x
            // row by row, with one column per variable.
            G05.g05rz(2, n, 4, mu, c, new double[21], Seeded(), x, out f);
            Assert.Equal(0, f);
            double[] m = Enumerable.Range(0, 4).Select(j => Enumerable.Range(0, n).Average(i => x[i, j])).ToArray();
            for (int i = 0; i < 4; i++)
            {
                // Standard error of a column mean is sqrt(c_ii / n): for column 1,
                // sqrt(98.01/20000) ≈ 0.07, giving a band of ±0.35 around 2.
                Assert.InRange(m[i], mu[i] - 5 * Math.Sqrt(c[i, i] / n), mu[i] + 5 * Math.Sqrt(c[i, i] / n));
                for (int j = 0; j < 4; j++)
                    Assert.InRange(Enumerable.Range(0, n).Sum(k => (x[k, i] - m[i]) * (x[k, j] - m[j])) / n - c[i, j], -0.05 * Math.Sqrt(c[i, i] * c[j, j]), 0.05 * Math.Sqrt(c[i, i] * c[j, j]));
            }
            // A fresh Seeded state and the same c; x is overwritten, and each column is then
            // tested against the uniform mean 0.5.
            G05.g05rd(2, n, 4, c, new double[21], Seeded(), x, out f);
            for (int j = 0; j < 4; j++) Moments("g05rd", Enumerable.Range(0, n).Select(i => x[i, j]).ToArray(), 0.5, Math.Sqrt(1 / 12.0));
        }

        // a singular positive semidefinite covariance [[1,1],[1,1]] is accepted: x1 = x2 in every draw, each with variance 1
        [Fact]
        public void MultivariateNormalSingularCovariance()
        {
            const int n = 20000;
            var x = new double[n, 2];
            int f;
            // Mean (1, 1), a singular matrix, and a 7-element reference array; the call must still
            // return ifail 0.
            G05.g05rz(2, n, 2, new[] { 1.0, 1 }, new double[,] { { 1, 1 }, { 1, 1 } }, new double[7], Seeded(), x, out f);
            Assert.Equal(0, f);
            // Equal to 10 decimal places, since both columns come from the same underlying draw.
            for (int i = 0; i < n; i++) Assert.Equal(x[i, 0], x[i, 1], 10);
            double[] x1 = Enumerable.Range(0, n).Select(i => x[i, 0]).ToArray();
            Moments("g05rz", x1, 1, 1);
            // Sample variance about the known mean 1 must be within 5% of 1.
            Assert.InRange(x1.Sum(v => (v - 1) * (v - 1)) / n, 0.95, 1.05);
        }

        // leap-frog: stream 2 of 3 takes draws 2, 5, 8, ... of the base stream; skip-ahead by 5 starts at draw 6
        [Fact]
        public void StreamControl()
        {
            int f;
            var u = new double[12]; var v = new double[4];
            // Twelve draws from a fresh state form the base stream the other checks compare
            // against.
            G05.g05sa(12, Seeded(), u, out f);
            var s = Seeded();
            // Splits the stream into n = 3 and selects k = 2, matching the argument order shown in
            // the error message below. Zero-based, that stream takes u[1], u[4], u[7], u[10].
            G05.g05kh(3, 2, s, out f);
            Assert.Equal(0, f);
            G05.g05sa(4, s, v, out f);
            Assert.Equal(new[] { u[1], u[4], u[7], u[10] }, v);
            // Both skip routines are called with 5 on a fresh state; afterwards the next four
            // draws must equal u[5]..u[8].
            foreach (var skip in new Action<G05.G05State>[] { t => G05.g05kj(5, t, out f), t => G05.g05kk(5, t, out f) })
            {
                s = Seeded(); skip(s);
                G05.g05sa(4, s, v, out f);
                Assert.Equal(u.Skip(5).Take(4), v);
            }
            // s is whichever state the loop left; k = 4 exceeds n = 3, so code 2 is expected.
            Fails(2, "On entry, k = 4 and n = 3.\n Constraint: 0 < k <= n.", () => { G05.g05kh(3, 4, s, out f); return f; });
            Fails(1, "On entry, n = -1.\n Constraint: n >= 0.", () => { G05.g05kj(-1, s, out f); return f; });
        }

        // a permutation keeps the values; a sample has m distinct values of the population
        [Fact]
        public void PermutationsAndSamples()
        {
            int f;
            var s = Seeded();
            int[] idx = Enumerable.Range(0, 20).ToArray(), pop = Enumerable.Range(100, 20).ToArray(), smp = new int[5];
            // Shuffles idx in place; the sorted result must be 0..19 again.
            G05.g05nc(idx, 20, s, out f);
            Assert.Equal(0, f);
            Assert.Equal(Enumerable.Range(0, 20), idx.OrderBy(v => v));
            // A fixed seed makes this deterministic; an identity shuffle is possible only with
            // probability 1/20!.
            Assert.NotEqual(Enumerable.Range(0, 20), idx);
            // Draws 5 of the 20 population values without repetition, continuing the same state.
            G05.g05nd(pop, 20, smp, 5, s, out f);
            Assert.Equal(0, f);
            Assert.Equal(5, smp.Distinct().Count());
            Assert.All(smp, v => Assert.InRange(v, 100, 119));
            // m = 21 exceeds n = 20, so code 4 is expected.
            Fails(4, "On entry, m = 21 and n = 20.\n Constraint: 1 <= m <= n.", () => { G05.g05nd(pop, 20, new int[21], 21, s, out f); return f; });
        }

        static double Autocorr(double[] x, int lag)
        {
            // c0 is the total sum of squared deviations, so the result is a lag correlation with
            // denominator c0. For {1, 3, 2} at lag 1: m = 2, c0 = 2, and the sum is (1)(-1) +
            // (0)(1) = -1, giving -0.5. A constant series gives 0/0, which is NaN.
            double m = x.Average(), c0 = x.Sum(v => (v - m) * (v - m));
            return Enumerable.Range(lag, x.Length - lag).Sum(t => (x[t] - m) * (x[t - lag] - m)) / c0;
        }

        // AR(1), phi 0.5: variance avar / (1 - phi^2), lag-1 correlation phi; the VAR(1) with diagonal Phi likewise per series;
        // exponential smoothing without noise follows its recursion: x_t = L0 + (t + 1) b0
        [Fact]
        public void SimulatedSeries()
        {
            const int n = 20000;
            int f;
            var s = Seeded();
            double var;
            var x = new double[n];
            // Mean 3, coefficient 0.5, noise variance 1. The reported process variance is 1 / (1 -
            // 0.25) = 4/3.
            G05.g05ph(2, n, 3, 1, new[] { 0.5 }, 0, new double[0], 1, new double[10], s, out var, x, out f);
            Assert.Equal(0, f);
            Assert.Equal(4 / 3.0, var, 10);
            // sqrt(3) = sqrt((1 + 0.5) / (1 - 0.5)) inflates the standard error because successive
            // values are correlated.
            Moments("g05ph", x, 3, Math.Sqrt(4 / 3.0) * Math.Sqrt(3));   // AR(1): the sample mean's variance is var (1 + phi) / (1 - phi) / n
            Assert.InRange(Autocorr(x, 1), 0.47, 0.53);
            var y = new double[2, n];
            // y is indexed [series, time]. The flattened Phi {0.5, 0, 0, -0.5} is diagonal, and
            // the noise covariance has unit variances correlated 0.5 across series, so each series
            // has variance 1 / (1 - 0.25) = 4/3.
            G05.g05pj(2, n, 2, new[] { 1.0, -1 }, 1, new[] { 0.5, 0, 0, -0.5 }, 0, new double[0], new double[,] { { 1, 0.5 }, { 0.5, 1 } }, new double[40], s, y, out f);
            Assert.Equal(0, f);
            for (int i = 0; i < 2; i++)
            {
                double[] yi = Enumerable.Range(0, n).Select(t => y[i, t]).ToArray();
                double m = yi.Average();
                Assert.InRange(yi.Sum(v => (v - m) * (v - m)) / n, 4 / 3.0 - 0.06, 4 / 3.0 + 0.06);
                // For phi = -0.5 the factor becomes sqrt((1 - 0.5) / (1 + 0.5)) = sqrt(1/3),
                // narrowing the tolerance.
                Moments("g05pj", yi, i == 0 ? 1 : -1, Math.Sqrt(4 / 3.0) * Math.Sqrt(i == 0 ? 3 : 1 / 3.0));
                Assert.InRange(Autocorr(yi, 1), i == 0 ? 0.47 : -0.53, i == 0 ? 0.53 : -0.47);
            }
            var h = new double[6];
            G05.g05pm(2, 6, 1, 0, new[] { 0.3, 0.2 }, new[] { 10.0, 2 }, 0, new double[13], s, new double[1], 0, h, out f);
            Assert.Equal(0, f);
            // Initial level 10 and slope 2 give 10 + (t + 1) * 2 for t = 0..5, which is 12 through
            // 22. Rounding to 10 decimals absorbs floating error.
            Assert.Equal(new[] { 12.0, 14, 16, 18, 20, 22 }, h.Select(v => Math.Round(v, 10)));
            // A coefficient of 1.2 lies outside the stationarity region, so code 5 is expected;
            // var and x are reused only as arguments.
            Fails(5, "On entry, the AR parameters are outside the stationarity region.", () => { G05.g05ph(2, 5, 0, 1, new[] { 1.2 }, 0, new double[0], 1, new double[10], s, out var, x, out f); return f; });
        }

        // a random orthogonal matrix: A'A = I, and applied to a matrix it keeps its column norms; a random correlation matrix
        // has unit diagonal and the given eigenvalues (trace of C^2 and C^3 = sums of d^2 and d^3)
        [Fact]
        public void RandomMatrices()
        {
            int f;
            var s = Seeded();
            var a = new double[4, 4];
            G05.g05px("L", "I", 4, 4, s, a, out f);
            Assert.Equal(0, f);
            // Column i dotted with column j sums over rows l, and must be 1 on the diagonal and 0
            // elsewhere.
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) Assert.Equal(i == j ? 1 : 0, Enumerable.Range(0, 4).Sum(l => a[l, i] * a[l, j]), 10);
            var b = new double[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } };
            G05.g05px("L", "N", 3, 2, s, b, out f);
            // Column norms of the original b: 1 + 9 + 25 = 35 and 4 + 16 + 36 = 56. An orthogonal
            // matrix applied from the left keeps them.
            Assert.Equal(35.0, b[0, 0] * b[0, 0] + b[1, 0] * b[1, 0] + b[2, 0] * b[2, 0], 10);
            Assert.Equal(56.0, b[0, 1] * b[0, 1] + b[1, 1] * b[1, 1] + b[2, 1] * b[2, 1], 10);
            // The eigenvalues sum to 4, the matrix order, as a correlation matrix's trace
            // requires.
            double[] d = { 2, 1, 0.5, 0.5 };
            var c = new double[4, 4];
            G05.g05py(4, d, 1e-10, s, c, out f);
            Assert.Equal(0, f);
            // pow(1) returns c itself; each further step multiplies the previous power by c into a
            // new array.
            Func<int, double[,]> pow = k => { var p = c; for (int e = 1; e < k; e++) { var q = new double[4, 4]; for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) q[i, j] = Enumerable.Range(0, 4).Sum(l => p[i, l] * c[l, j]); p = q; } return p; };
            for (int i = 0; i < 4; i++) { Assert.Equal(1.0, c[i, i], 10); for (int j = 0; j < 4; j++) Assert.Equal(c[i, j], c[j, i], 10); }
            // Trace of C^2 is 4 + 1 + 0.25 + 0.25 = 5.5; trace of C^3 is 8 + 1 + 0.125 + 0.125 =
            // 9.25.
            Assert.Equal(5.5, Enumerable.Range(0, 4).Sum(i => pow(2)[i, i]), 8);
            Assert.Equal(9.25, Enumerable.Range(0, 4).Sum(i => pow(3)[i, i]), 8);
            // The eigenvalues 1.0 and 0.5 sum to 1.5, not 2, so code 22 is expected.
            Fails(22, "On entry, the eigenvalues do not sum to n.", () => { G05.g05py(2, new[] { 1.0, 0.5 }, 1e-10, s, new double[2, 2], out f); return f; });
        }

        // the first 2^4 (Faure in base 3: 3^2) points put one value in each interval of that width, in every dimension
        [Theory] [InlineData(1, 16)] [InlineData(2, 16)] [InlineData(3, 16)] [InlineData(4, 9)]
        public void QuasiRandomStratifies(int genid, int n)
        {
            int f;
            var iref = new int[32 * 3 + 7];
            var q = new double[n, 3];
            // Initialises iref for the chosen generator in 3 dimensions with 0 as the final
            // argument. Its ifail is not asserted; only the later call's is.
            G05.g05yl(genid, 3, iref, 0, out f);
            G05.g05ym(n, 2, q, iref, out f);
            Assert.Equal(0, f);
            for (int d = 0; d < 3; d++)
                Assert.Equal(Enumerable.Range(0, n), Enumerable.Range(0, n).Select(i => (int)(q[i, d] * n + 1e-9)).OrderBy(v => v));
        }

        /// <summary>call returns ifail; it must be code, with the wrapper's own message text printed.</summary>
        static void Fails(int code, string text, Func<int> call)
        {
            int ifail = 0;
            // The lambda stores ifail as a side effect, because Capture returns only the printed
            // text.
            string output = ExampleRun.Capture(() => ifail = call());
            Assert.Equal(code, ifail);
            // A substring match, so the text can be the start of a longer message.
            Assert.Contains(text, output);
        }

        /// <summary>
        /// Each call breaks one argument rule on the shared state and expects that rule's own code
        /// and message.
        /// </summary>
        [Fact]
        public void BadCountsAndParameters()
        {
            var s = Seeded();
            int f;
            Fails(1, "On entry, n = -1.\n Constraint: n >= 0.", () => { G05.g05sk(-1, 0, 1, s, new double[1], out f); return f; });
            Fails(3, "On entry, a = 1 and b = -1.\n Constraint: b >= a.", () => { G05.g05sq(1, 1, -1, s, new double[1], out f); return f; });
            Fails(41, "On entry, sum of wgt = 0.9.", () => { G05.g05sg(1, 2, new[] { 1.0, 1 }, new[] { 0.5, 0.4 }, s, new double[1], out f); return f; });
            // [[1, 2], [2, 1]] has eigenvalues 3 and -1, so it is not positive semidefinite.
            Fails(5, "On entry, the covariance matrix C is not positive semidefinite", () => { G05.g05rz(2, 1, 2, new double[2], new double[,] { { 1, 2 }, { 2, 1 } }, new double[7], s, new double[1, 2], out f); return f; });
            Fails(1, "On entry, genid = 7.", () => { new G05.G05State(7, 1, new[] { 1 }, out f); return f; });
        }

        [Fact]
        public void BadReferenceVectorsAndTables()
        {
            var s = Seeded();
            int f;
            var r = new double[100];
            // Sets up r with m = 20 and p = 0.3; the following call is checked against these
            // stored values.
            G05.g05ta(0, 0, 20, 0.3, r, s, new int[1], out f);
            // Reusing r with m = 21 differs from the stored m = 20, giving code 5 with both
            // previous values listed.
            Fails(5, "Previous value of p = 0.3 and\n p = 0.3.\n Previous value of m = 20 and\n m = 21.", () => { G05.g05ta(1, 1, 21, 0.3, r, s, new int[1], out f); return f; });
            // m = 6000 needs a reference vector longer than 100 elements; the required length
            // follows the quoted text.
            Fails(6, "dimension of array r = 100,\nminimum length required = ", () => { G05.g05ta(2, 1, 6000, 0.5, r, s, new int[1], out f); return f; });
            // The probabilities sum to 1.1.
            Fails(23, "On entry, itype = 1 and the sum of the elements of p do not equal one.", () => { G05.g05td(2, 1, new[] { 0.5, 0.6 }, 2, 0, 1, r, s, new int[1], out f); return f; });
            // Row totals sum to 3 but column totals to 4.
            Fails(25, "totr array total is 3, totc array total is\n4.", () => { G05.g05pz(2, 2, 2, new[] { 1, 2 }, new[] { 2, 2 }, r, s, new int[2, 2], out f); return f; });
            Fails(2, "On entry, idim = 41.\n Constraint: 1 <= idim <= 40.", () => { G05.g05yl(1, 41, new int[2000], 0, out f); return f; });
            Fails(1, "On entry, stype = 4.", () => { G05.g05yn(1, 4, 2, new int[71], 0, 0, s, out f); return f; });
        }
    }
}
