/*
 * Checks statistical routines from G01 and G03 against hand-worked values, closed forms, and
 * reference numbers quoted from scipy, sympy and mpmath. One kind of test runs an example type
 * through ExampleRun.Start and pulls numbers out of the returned text, using ExampleRun.Numbers or
 * the local Rows and After helpers. The other kind calls a routine directly and compares its
 * return value or out values. Rejection tests run bad calls inside ExampleRun.Capture, then
 * compare every failure code and look for each expected message in the captured text. Choose
 * supplies exact binomial coefficients for the discrete-distribution sums.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>
    /// Holds no fields; every test builds its own inputs, and the three helpers only work on
    /// strings or numbers.
    /// </summary>
    public class G01Tests
    {
        /// <summary>The numbers on each non-empty line after the first line containing header.</summary>
        static List<double[]> Rows(string output, string header)
        {
            var rows = new List<double[]>();
            // Scanning starts right after the first occurrence of header and runs to the end of
            // output, so rows from later sections are included. Skip(1) drops the rest of the
            // header's own line, which would otherwise add any numbers printed beside the header.
            foreach (string line in output.Substring(output.IndexOf(header, StringComparison.Ordinal) + header.Length).Split('\n').Skip(1))
            {
                // The pattern takes an optional minus, digits, an optional point and more digits,
                // so "  0.25   3.25" gives [0.25, 3.25] and words are passed over.
                // InvariantCulture keeps '.' as the decimal point whatever the machine's locale.
                var v = Regex.Matches(line, @"-?\d+\.?\d*").Cast<Match>().Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
                // Lines without digits, such as blanks or text-only headings, add no row, so a row
                // index counts numeric lines only.
                if (v.Length > 0) rows.Add(v);
            }
            return rows;
        }

        /// <summary>
        /// Keeps output from the first occurrence of mark onward, mark included, so a later lookup
        /// in the result cannot land on anything printed before it.
        /// </summary>
        static string After(string output, string mark) => output.Substring(output.IndexOf(mark, StringComparison.Ordinal));

        /// <summary>
        /// Builds C(n, k) as a running product. After step i, r equals C(n-k+i, i), which is a
        /// whole number, so the division stays exact for the small arguments used here.
        /// </summary>
        static double Choose(int n, int k)
        {
            double r = 1;
            // Example C(4, 2): r = 1*3/1 = 3, then 3*4/2 = 6. k = 0 skips the loop and gives 1.
            // When k > n, the factor at i = k-n is zero, so the result is 0, which the
            // hypergeometric sums rely on outside the support.
            for (int i = 1; i <= k; i++) r = r * (n - k + i) / i;
            return r;
        }

        [Fact]
        public void G01ADE_MomentsOfTheClassMidpointsMatchHandComputation()
        {
            // ExampleRun.Start is given the example's type and returns text whose labelled numbers
            // the asserts read.
            string output = ExampleRun.Start(typeof(DalraVan.G01ADE));
            // Midpoints 1 3 5 with frequencies 1 2 1: deviations -2 0 2, sum of squares 8, fourth powers 32.
            Assert.Equal(3.0, ExampleRun.Numbers(output, "Mean")[0], 4);
            // The sum of squares 8 is divided by n - 1 = 3, not by 4.
            Assert.Equal(Math.Sqrt(8.0 / 3), ExampleRun.Numbers(output, "Std devn")[0], 4);
            Assert.Equal(0.0, ExampleRun.Numbers(output, "Skewness")[0], 4);
            // The fourth moment 32/4 = 8 over (8/3)^2 = 64/9 gives 1.125, so the kurtosis is
            // -1.875. Skewness is 0 because the deviations are symmetric.
            Assert.Equal(32.0 / 4 / (64.0 / 9) - 3, ExampleRun.Numbers(output, "Kurtosis")[0], 4);
            // Midpoints 15 25 35 45 with frequencies 2 5 2 1: mean 270/10, squared deviations 760 over 9.
            string second = After(output, "Problem    2");
            // Worked: 30 + 125 + 70 + 45 = 270 over 10 cases. The squared deviations are 2*144 +
            // 5*4 + 2*64 + 324 = 760, divided by n - 1 = 9.
            Assert.Equal(27.0, ExampleRun.Numbers(second, "Mean")[0], 4);
            Assert.Equal(Math.Sqrt(760.0 / 9), ExampleRun.Numbers(second, "Std devn")[0], 4);
            // The number of cases is the frequency total 2 + 5 + 2 + 1.
            Assert.Equal(10, ExampleRun.Numbers(second, "Number of cases")[0]);
        }

        [Fact]
        public void G01AEE_CountsTheValuesOneToTenPerClass()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01AEE));
            // The second problem's labels are searched only in its own section, so the first
            // problem's "Up to" line cannot match.
            string second = After(output, "Problem    2");
            // Given boundaries 2.5 5.5 8.5: {1,2} {3,4,5} {6,7,8} {9,10}.
            Assert.Equal(new double[] { 2.5, 2 }, ExampleRun.Numbers(output, "Up to"));
            // The label includes the lower bound so that one class is picked out. The expected
            // pair is its upper bound and its count, here 3 for the values 3, 4 and 5.
            Assert.Equal(new double[] { 5.5, 3 }, ExampleRun.Numbers(output, "2.50 to"));
            // The top class has no upper bound, so only its count (9 and 10) is expected.
            Assert.Equal(new double[] { 2 }, ExampleRun.Numbers(output, "and over"));
            // Boundaries from the data, equally spaced from 1 to 10: 1 4 7 10, lower bounds inclusive.
            Assert.Equal(new double[] { 1, 0 }, ExampleRun.Numbers(second, "Up to"));
            Assert.Equal(new double[] { 10, 3 }, ExampleRun.Numbers(second, "7.00 to"));
            Assert.Equal(new double[] { 1 }, ExampleRun.Numbers(second, "and over"));
        }

        [Fact]
        public void G01AFE_ChiSquaredByHandAndFisherProbabilitiesAreHypergeometric()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01AFE));
            // Empty row dropped; every expected value is 60*40/120 = 20: (100+0+100+100+0+100)/20 = 20 on 2 d.f.
            Assert.Equal(new double[] { 3, 2 }, ExampleRun.Numbers(output, "No. of rows reduced from"));
            Assert.Equal(new double[] { 20, 2 }, ExampleRun.Numbers(output, "Chi-squared ="));
            // Margins 4 4 / 4 4: P(cell (1,1) = x) = C(4,x) C(4,4-x) / C(8,4); observed x = 3 is element 4.
            Assert.Equal(4, ExampleRun.Numbers(output, "corresponds to element")[0]);
            var p = Rows(output, "P(I)");
            // x can run only from 0 to 4 under these margins, giving five rows with probabilities
            // 1, 16, 36, 16 and 1 over C(8,4) = 70.
            Assert.Equal(5, p.Count);
            for (int x = 0; x <= 4; x++)
                Assert.Equal(Choose(4, x) * Choose(4, 4 - x) / 70, p[x][1], 10);
        }

        [Fact]
        public void G01ALE_GivesTukeysHinges()
        {
            // Sorted: 1 2 4 7 11 16 22 29 37 46 56; median at depth 6, hinges at depth 3.5 from each end.
            string output = ExampleRun.Start(typeof(DalraVan.G01ALE));
            // With 11 values, the median depth (11+1)/2 = 6 gives 16. The hinge depth (6+1)/2 =
            // 3.5 averages the 3rd and 4th values from each end: 5.5 and 33.
            Assert.Equal(56, ExampleRun.Numbers(output, "Maximum")[0]);
            Assert.Equal((29 + 37) / 2.0, ExampleRun.Numbers(output, "Upper Hinge")[0]);
            Assert.Equal(16, ExampleRun.Numbers(output, "Median")[0]);
            Assert.Equal((4 + 7) / 2.0, ExampleRun.Numbers(output, "Lower Hinge")[0]);
            Assert.Equal(1, ExampleRun.Numbers(output, "Minimum")[0]);
        }

        [Fact]
        public void G01AME_QuantilesOfOneToTenAreOnePlusNineQ()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01AME));
            var rows = Rows(output, "\tResult");
            Assert.Equal(6, rows.Count);
            // Each row pairs q with its quantile, and 1 + 9q is expected for the values 1..10,
            // e.g. q = 0.25 gives 3.25. Two decimals allow for printed rounding.
            foreach (var r in rows) Assert.Equal(1 + 9 * r[0], r[1], 2);
        }

        [Fact]
        public void G01BJE_MatchesDirectBinomialSums()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01BJE));
            // Each row reads [n, p, k, P(X <= k), P(X > k), P(X = k)].
            var rows = Rows(output, "PEQK");
            Assert.Equal(4, rows.Count);
            // Skip(3) keeps the three probabilities of the first row. They are exact sixteenths,
            // so they are compared with no tolerance.
            Assert.Equal(new[] { 11 / 16.0, 5 / 16.0, 6 / 16.0 }, rows[0].Skip(3).ToArray());
            foreach (var r in rows)
            {
                int n = (int)r[0], k = (int)r[2];
                double p = r[1], le = 0;
                // This is a direct sum of binomial terms for j = 0..k. Its complement at 114 is
                // the strict upper tail.
                for (int j = 0; j <= k; j++) le += Choose(n, j) * Math.Pow(p, j) * Math.Pow(1 - p, n - j);
                Assert.Equal(le, r[3], 5);
                Assert.Equal(1 - le, r[4], 5);
                Assert.Equal(Choose(n, k) * Math.Pow(p, k) * Math.Pow(1 - p, n - k), r[5], 5);
            }
        }

        [Fact]
        public void G01BKE_MatchesDirectPoissonSums()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01BKE));
            var rows = Rows(output, "PEQK");
            Assert.Equal(3, rows.Count);
            foreach (var r in rows)
            {
                // Builds each Poisson term from the last, term_j = term_{j-1} * lam / j, starting
                // at e^-lam. After the loop, term is P(X = k), which 131 reuses; k = 0 leaves it
                // at e^-lam.
                double lam = r[0], term = Math.Exp(-lam), le = term;
                for (int j = 1; j <= (int)r[1]; j++) { term *= lam / j; le += term; }
                Assert.Equal(le, r[2], 5);
                Assert.Equal(1 - le, r[3], 5);
                Assert.Equal(term, r[4], 5);
            }
        }

        [Fact]
        public void G01BLE_MatchesCountingHypergeometricTables()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01BLE));
            var rows = Rows(output, "PEQK");
            Assert.Equal(3, rows.Count);
            foreach (var r in rows)
            {
                // Each row reads [n, l, m, k, P(X <= k), P(X > k), P(X = k)]. Choose returns zero
                // when j > l or m-j > n-l, so pr is zero outside the support.
                int n = (int)r[0], l = (int)r[1], m = (int)r[2], k = (int)r[3];
                Func<int, double> pr = j => Choose(l, j) * Choose(n - l, m - j) / Choose(n, m);
                double le = 0;
                // At least l+m-n of the m draws must be successes, e.g. n = 10, l = 8, m = 5
                // starts the sum at j = 3.
                for (int j = Math.Max(0, l + m - n); j <= k; j++) le += pr(j);
                Assert.Equal(le, r[4], 5);
                Assert.Equal(1 - le, r[5], 5);
                Assert.Equal(pr(k), r[6], 5);
            }
        }

        [Fact]
        public void G01DAE_ScoresMatchTheClosedFormAndTables()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01DAE));
            // The first numeric row after the label holds the five scores for size 5, smallest
            // first, so five[4] is the largest.
            var five = Rows(output, "Normal scores")[0];
            // E(max of 5 normals) = 5/(4 sqrt(pi)) (1 + (6/pi) asin(1/3)); the scores are antisymmetric.
            Assert.Equal(5 / (4 * Math.Sqrt(Math.PI)) * (1 + 6 / Math.PI * Math.Asin(1.0 / 3)), five[4], 3);
            // Antisymmetric scores pair off as ±s, so their sum is zero.
            Assert.Equal(0.0, five.Sum(), 3);
            // Tabled expected normal order statistics for n = 10.
            var ten = Rows(After(output, "Set size = 10"), "Normal scores");
            Assert.Equal(new[] { 0.123, 0.376, 0.656, 1.001, 1.539 }, ten[1]);
            // The reported error estimate must lie between 0 and 1e-3.
            Assert.InRange(ExampleRun.Numbers(output, "Error estimate (output) =")[0], 0, 1e-3);
        }

        [Fact]
        public void G01DBE_BlomScoresAreCloseToTheExactScores()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01DBE));
            var rows = Rows(output, "Normal scores");
            // These are the exact expected scores for n = 10, to five decimals.
            double[] exact = { 0.12267, 0.37576, 0.65606, 1.00136, 1.53875 };
            for (int i = 0; i < 5; i++)
            {
                // Blom's approximation must stay within 0.01 of each exact score.
                Assert.InRange(rows[1][i] - exact[i], -0.01, 0.01);
                // rows[0] holds the lower five in ascending order, so upper score i mirrors
                // rows[0][4-i]. For example, i = 0 pairs 0.123 with the negative score closest to
                // zero.
                Assert.Equal(-rows[1][i], rows[0][4 - i], 4);
            }
        }

        [Fact]
        public void G01DCE_CovarianceRowsSumToOneAndTraceIsNMinusSumOfSquaredScores()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01DCE));
            // The printed lower triangle gives row i exactly i+1 numbers, so low[i][j] exists only
            // for j <= i. v mirrors it to fill the upper half.
            var low = Rows(output, "Variance-covariance matrix");
            Func<int, int, double> v = (i, j) => i >= j ? low[i][j] : low[j][i];
            double trace = 0;
            for (int i = 0; i < 6; i++)
            {
                // For normal order statistics, each row of the covariance matrix sums to 1.
                Assert.Equal(1.0, Enumerable.Range(0, 6).Sum(j => v(i, j)), 3);
                // Reversing the sample maps X(i) to -X(n+1-i), so the matrix is symmetric about
                // its anti-diagonal.
                for (int j = 0; j < 6; j++) Assert.Equal(v(i, j), v(5 - j, 5 - i), 4);
                trace += v(i, i);
            }
            // Tabled expected values for n = 6: 1.26721 0.64176 0.20155.
            Assert.Equal(6 - 2 * (1.26721 * 1.26721 + 0.64176 * 0.64176 + 0.20155 * 0.20155), trace, 3);
            // 0.4159 is the variance of the smallest of six.
            Assert.Equal(0.4159, v(0, 0), 4);
        }

        [Fact]
        public void G01DDE_GivesTheShapiroWilkValues()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01DDE));
            // Shapiro and Wilk's weights example: W = 0.79, significant at 1%.
            Assert.Equal(0.79, ExampleRun.Numbers(output, "sample number 1, value of W statistic =")[0], 2);
            Assert.InRange(ExampleRun.Numbers(output, "Significance level is")[0], 0, 0.01);
            // Data at the normal scores: W near 1, far from significant.
            Assert.InRange(ExampleRun.Numbers(output, "sample number 2, value of W statistic =")[0], 0.98, 1);
            // After skips the first sample's significance level, so the second sample's is read.
            Assert.InRange(ExampleRun.Numbers(After(output, "sample number 2"), "Significance level is")[0], 0.5, 1);
            // n = 3 is exact: W = (x3 - x1)^2 / (2 SS) = 4.5 / (42/9), P = (6/pi)(asin sqrt(W) - pi/3).
            double w, pw;
            int ifail;
            G01.g01dd(new double[] { 0, 1, 3 }, 3, true, new double[3], out w, out pw, out ifail);
            Assert.Equal(0, ifail);
            // Worked: the mean is 4/3, so SS = (16 + 1 + 25)/9 = 42/9. Then (3 - 0)^2 / 2 = 4.5,
            // and 4.5 * 9/42 = 27/28.
            Assert.Equal(27.0 / 28, w, 10);
            // At the smallest attainable W = 3/4, asin sqrt(W) = pi/3 and P = 0. At W = 1, P
            // reaches (6/pi)(pi/6) = 1.
            Assert.Equal(6 / Math.PI * (Math.Asin(Math.Sqrt(27.0 / 28)) - Math.PI / 3), pw, 10);
        }

        [Fact]
        public void G01DHE_SavageScoresAreExpectedExponentialOrderStatistics()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G01DHE));
            // The score is the first number on each row after the label.
            var s = Rows(output, "(Average").Select(r => r[0]).ToArray();
            // For rank r of 6, sum of 1/j for j = 7-r..6; the tie at ranks 4 and 5 gets their mean.
            Func<int, double> e = r => Enumerable.Range(7 - r, r).Sum(j => 1.0 / j);
            // The entries follow the observations in printed order; both tied observations get
            // (e(4) + e(5))/2.
            double[] want = { e(2), (e(4) + e(5)) / 2, e(1), (e(4) + e(5)) / 2, e(3), e(6) };
            for (int i = 0; i < 6; i++) Assert.Equal(want[i], s[i], 4);
            // 1/j appears in e(r) for the j ranks r >= 7-j, so each j adds exactly 1 and the total
            // is 6. Averaging the tie keeps that sum.
            Assert.Equal(6.0, s.Sum(), 3);
        }

        [Fact]
        public void G01EAE_GivesTheNormalTailsAtOnePointNineSix()
        {
            // Phi(1.96) = 0.9750021.
            string output = ExampleRun.Start(typeof(DalraVan.G01EAE));
            var p = Rows(output, "Probability").Select(r => r[1]).ToArray();
            // 0.975 is Phi(1.96) to three places. 0.05 is twice its complement, and 0.95 is the
            // central probability between ±1.96.
            Assert.Equal(new[] { 0.975, 0.975, 0.05, 0.95 }, p);
        }

        [Fact]
        public void DistributionRoutinesRejectBadParametersWithTheirOwnMessages()
        {
            double a, b, c;
            int f1 = 0, f2 = 0, f3 = 0;
            // The failure codes are set inside the lambda, and the compiler cannot prove the
            // lambda runs, so each is initialised to 0 above.
            string output = ExampleRun.Capture(() =>
            {
                G01.g01bj(-1, 0.5, 0, out a, out b, out c, out f1);
                G01.g01bk(0.0, 1, out a, out b, out c, out f2);
                G01.g01bl(10, 3, 5, 4, out a, out b, out c, out f3);
            });
            // Each routine returns its own code: g01bl marks k > l with 4, while the other two use
            // 1.
            Assert.Equal(new[] { 1, 1, 4 }, new[] { f1, f2, f3 });
            Assert.Contains("On entry, n = -1.\n Constraint: n >= 0.", output);
            Assert.Contains("On entry, rlamda = 0.\n Constraint: rlamda > 0.0.", output);
            Assert.Contains("On entry, k = 4 and l = 3.\n Constraint: k <= l.", output);
            // The captured text must not contain -9000 anywhere.
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void SampleRoutinesRejectTooFewValues()
        {
            int f1 = 0, f2 = 0, f3 = 0;
            string output = ExampleRun.Capture(() =>
            {
                double m, s, k, u, w, p;
                int n;
                // A single class is refused because at least two are needed.
                G01.g01ad(1, new double[] { 0 }, new int[] { 1 }, out m, out s, out k, out u, out n, out f1);
                G01.g01al(4, new double[4], new double[5], out f2);
                G01.g01dd(new double[2], 2, true, new double[2], out w, out p, out f3);
            });
            Assert.Equal(new[] { 1, 1, 2 }, new[] { f1, f2, f3 });
            Assert.Contains("On entry, k = 1.\n Constraint: k > 1.", output);
            Assert.Contains("On entry, n = 4.\n Constraint: n >= 5.", output);
            Assert.Contains("On entry, n = 2.\n Constraint: n >= 3.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void RoutinesRejectDisorderedOrInvalidInput()
        {
            int f1 = 0, f2 = 0, f3 = 0, f4 = 0, f5 = 0;
            string output = ExampleRun.Capture(() =>
            {
                double lo, hi, w, p;
                // The class boundaries cb are given in decreasing order, 2 then 1, which yields
                // code 3.
                G01.g01ae(3, 3, new double[] { 1, 2, 3 }, 1, new double[] { 2, 1 }, new int[3], out lo, out hi, out f1);
                G01.g01am(3, new double[] { 1, 2, 3 }, 2, new double[] { 0.5, 0.25 }, new double[2], out f2);
                // g01dd expects x already sorted; 3 before 2 fails with code 1.
                G01.g01dd(new double[] { 1, 3, 2, 4 }, 4, true, new double[4], out w, out p, out f3);
                int num = 0, k, df, r, c;
                // The table holds a -1 frequency, which gives code 2. num is passed by ref and
                // shares the message with the all-zero case.
                G01.g01af(3, 3, new int[,] { { 1, -1, 0 }, { 2, 2, 0 }, { 0, 0, 0 } }, ref num, new double[3, 3], out w, new double[1], out k, out df, out r, out c, out f4);
                G01.g01ea("Z", 1.0, out f5);
            });
            Assert.Equal(new[] { 3, 4, 1, 2, 1 }, new[] { f1, f2, f3, f4, f5 });
            Assert.Contains("On entry, cb[(1)-1] = 2\nand cb[(2)-1] = 1.", output);
            Assert.Contains("On entry, q was not in ascending order.", output);
            Assert.Contains("On entry, elements of x not in order.", output);
            Assert.Contains("At least one frequency is negative, or all frequencies are zero.", output);
            Assert.Contains("On entry, tail is an invalid character: tail = 'Z'.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void ScoreRoutinesRejectBadSizesAndOptions()
        {
            int f1 = 0, f2 = 0, f3 = 0;
            string output = ExampleRun.Capture(() =>
            {
                double e;
                G01.g01da(0, new double[1], 1e-3, out e, out f1);
                G01.g01da(5, new double[5], 0.0, out e, out f2);
                // The first option letter is checked before the second; 'Q' alone triggers code 1.
                G01.g01dh("Q", "A", 3, new double[3], new double[3], out f3);
            });
            Assert.Equal(new[] { 1, 2, 1 }, new[] { f1, f2, f3 });
            Assert.Contains("On entry, n = 0.\n Constraint: n > 0.", output);
            // A zero tolerance is rejected with code 2, separate from the size check.
            Assert.Contains("On entry, etol = 0.\n Constraint: etol > 0.0.", output);
            Assert.Contains("On entry, scores is an invalid character: scores = 'Q'.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void G01AA_WeightedMomentsMatchHandComputation()
        {
            int iwt = 1, ifail;
            double mean, sd, skew, kurt, lo, hi, sw;
            // Weights 1 2 1 0 on 2 4 6 100: 100 is not a valid case; mean 16/4, deviations -2 0 2.
            G01.g01aa(4, new double[] { 2, 4, 6, 100 }, ref iwt, new double[] { 1, 2, 1, 0 }, out mean, out sd, out skew, out kurt, out lo, out hi, out sw, out ifail);
            Assert.Equal(0, ifail);
            // On return, iwt holds 3, the count of non-zero weights. lo and hi come only from the
            // valid cases 2, 4 and 6, and sw is the weight total 4.
            Assert.Equal(new double[] { 4, 2, 6, 4, 3, 0 }, new[] { mean, lo, hi, sw, iwt, skew });
            // The weighted sum of squares 8 is divided by sw - 1 = 3, matching the unweighted
            // moments test.
            Assert.Equal(Math.Sqrt(8.0 / 3), sd, 12);
            Assert.Equal(32.0 / 4 / (64.0 / 9) - 3, kurt, 12);
        }

        [Fact]
        public void CentralProbabilitiesAndDeviatesMatchScipy()
        {
            int f;
            // scipy.stats: t.sf(2,5), chi2.cdf(3,4), f.sf(2.5,3,7), beta.cdf(0.3,2,3), gamma.sf(2,3,scale=0.5).
            Assert.Equal(0.05096973941492917, G01.g01eb("U", 2.0, 5, out f), 10);
            // By symmetry, the two-tailed probability beyond |t| = 2 is twice the upper tail,
            // whichever sign the argument has.
            Assert.Equal(2 * 0.05096973941492917, G01.g01eb("C", -2.0, 5, out f), 10);
            Assert.Equal(0.4421745996289252, G01.g01ec("L", 3.0, 4, out f), 10);
            Assert.Equal(0.14350945627893932, G01.g01ed("U", 2.5, 3, 7, out f), 10);
            double p, q, pdf;
            G01.g01ee(0.3, 2, 3, 0, out p, out q, out pdf, out f);
            // Beta(2,3): P = 6x^2 - 8x^3 + 3x^4 at 0.3, density 12 x (1-x)^2.
            Assert.Equal(new[] { 0.3483, 0.6517, 1.764 }, new[] { Math.Round(p, 12), Math.Round(q, 12), Math.Round(pdf, 12) });
            Assert.Equal(0.2381033055535443, G01.g01ef("U", 2.0, 3, 0.5, out f), 10);
            // ln 24 is ln 4!, the log gamma function at 5.
            Assert.Equal(Math.Log(24), G01.g01mb(5.0), 12);
            // scipy.stats: norm.ppf(0.975), t.isf(0.025,10), chi2.ppf(0.95,3), f.ppf(0.9,4,6), beta.ppf(0.4,2,5), gamma.ppf(0.7,2.5,scale=2).
            Assert.Equal(1.959963984540054, G01.g01fa("C", 0.05, out f), 9);
            Assert.Equal(2.228138851986275, G01.g01fb("U", 0.025, 10, out f), 9);
            Assert.Equal(7.8147279032511765, G01.g01fc(0.95, 3, out f), 9);
            Assert.Equal(3.18076286505832, G01.g01fd(0.9, 4, 6, out f), 9);
            Assert.Equal(0.22258353361542385, G01.g01fe(0.4, 2, 5, 0, out f), 9);
            Assert.Equal(6.064429984154904, G01.g01ff(0.7, 2.5, 2, 0, out f), 9);
        }

        [Fact]
        public void NonCentralAndStudentizedRangeMatchScipy()
        {
            int f;
            // scipy.stats: nct.cdf(1.5,8,0.7), ncx2.cdf(5,3,2), ncf.cdf(2,3,10,1.5); the non-central beta
            // at x = 0.375 with a = 1.5, b = 5 is that same ncf value (x = (3f/10)/(1 + 3f/10)).
            Assert.Equal(0.7600535676622548, G01.g01gb(1.5, 8, 0.7, 1e-6, 100, out f), 7);
            Assert.Equal(0.5934051800831553, G01.g01gc(5.0, 3, 2.0, 1e-6, 100, out f), 7);
            Assert.Equal(0.6771701133066795, G01.g01gd(2.0, 3, 10, 1.5, 1e-6, 100, out f), 7);
            // Worked: 3f/10 at f = 2 is 0.6, so x = 0.6/1.6 = 0.375. a = 3/2 and b = 10/2 are the
            // halved degrees of freedom.
            Assert.Equal(0.6771701133066795, G01.g01ge(0.375, 1.5, 5, 1.5, 1e-6, 100, out f), 7);
            // scipy.stats.studentized_range.cdf(3.5,4,10) and .ppf(0.95,3,12).
            Assert.Equal(0.8751134386462524, G01.g01em(3.5, 10, 4, out f), 6);
            // The studentized range is checked to fewer places than the other distributions.
            Assert.Equal(3.772928965726967, G01.g01fm(0.95, 12, 3, out f), 5);
        }

        [Fact]
        public void DistributionFunctionsRejectBadArguments()
        {
            var fails = new int[10];
            string output = ExampleRun.Capture(() =>
            {
                int iwt = 1;
                double a, b, c, d, e, g, h;
                G01.g01aa(3, new double[3], ref iwt, new double[] { 1, -1, 1 }, out a, out b, out c, out d, out e, out g, out h, out fails[0]);
                G01.g01eb("X", 1, 5, out fails[1]);
                G01.g01ee(1.5, 2, 3, 0, out a, out b, out c, out fails[2]);
                G01.g01ef("L", 1, 0, 2, out fails[3]);
                G01.g01fa("L", 1.5, out fails[4]);
                G01.g01fe(0.5, 2e6, 1, 0, out fails[5]);
                G01.g01gc(1, 0, 0, 1e-6, 10, out fails[6]);
                G01.g01ge(0.5, 1, 1, 1, 1e-6, 0, out fails[7]);
                G01.g01em(2, 10, 1, out fails[8]);
                G01.g01fm(1.0, 10, 3, out fails[9]);
            });
            // Each code is specific to its routine; g01ee marks x > 1 with 12 and g01fe marks the
            // oversized a with 22.
            Assert.Equal(new[] { 3, 1, 12, 3, 2, 22, 1, 1, 1, 1 }, fails);
            Assert.Contains("On entry, weights[(2)] = -1.\n Constraint: weights[(2)] >= 0.0.", output);
            Assert.Contains("On entry, tail is not valid: tail = 'X'.", output);
            Assert.Contains("On entry, x = 1.5.\n Constraint: x <= 1.0.", output);
            Assert.Contains("On entry, a = 0 and b = 2.\n Constraint: a > 0.0 and b > 0.0.", output);
            Assert.Contains("On entry, p = 1.5.\n Constraint: p < 1.0.", output);
            // Only the start of the message is matched, with a formatted as 2e+06.
            Assert.Contains("On entry, a = 2e+06 and b = 1.", output);
            Assert.Contains("Constraint: rlamda > 0.0 if df = 0.0.", output);
            Assert.Contains("On entry, maxit = 0.\n Constraint: maxit >= 1.", output);
            Assert.Contains("On entry, ir = 1.\n Constraint: ir >= 2.", output);
            Assert.Contains("On entry, p = 1.\n Constraint: 0.0 < p < 1.0.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void G03AA_PrincipalComponentsOfAKnownCovariance()
        {
            // Columns 1 and 3 (column 2 not selected): variances 2, covariance 0.4, so eigenvalues 2.4 and 1.6
            // with eigenvectors (1,1)/sqrt2 and (1,-1)/sqrt2; the correlation matrix has 1.2 and 0.8.
            var x = new double[,] { { 2, 9, 0 }, { 0, 1, 2 }, { -2, 5, 0 }, { 0, 7, -2 }, { 1, 3, 1 }, { -1, 2, -1 } };
            double[,] e = new double[2, 6], p = new double[2, 2], v = new double[6, 2];
            int ifail;
            G03.g03aa("V", "N", "U", 6, 3, x, new[] { 1, 0, 1 }, new double[3], null, 2, e, p, v, out ifail);
            Assert.Equal(0, ifail);
            // The first row reads eigenvalue 2.4, its share 2.4/4 = 0.6, then the Bartlett
            // statistic and degrees of freedom at columns 3 and 4. e[1,2] = 1.0 is the share
            // accumulated by both components.
            Assert.Equal(new[] { 2.4, 1.6, 0.6, 1.0 }, new[] { e[0, 0], e[1, 0], e[0, 1], e[1, 2] }.Select(t => Math.Round(t, 12)));
            double r = Math.Sqrt(0.5);
            // The fourth entry expects -r, so the eigenvector sign is fixed by the test rather
            // than left free.
            foreach (var (got, want) in new[] { (p[0, 0], r), (p[1, 0], r), (p[0, 1], r), (p[1, 1], -r) }) Assert.Equal(want, got, 10);
            // Bartlett: (n - 1 - (2*2+5)/6) (2 ln(mean) - ln 2.4 - ln 1.6) on (2-1)(2+2)/2 degrees of freedom.
            Assert.Equal(3.5 * Math.Log(4 / 3.84), e[0, 3], 10);
            Assert.Equal(2, e[0, 4]);
            // Scores: row i is x_i projected on the eigenvectors; their variance is the eigenvalue.
            for (int i = 0; i < 6; i++) Assert.Equal((x[i, 0] + x[i, 2]) * r, v[i, 0], 10);
            // The correlation is 0.4/2 = 0.2, so the correlation-matrix eigenvalues are 1 ± 0.2.
            G03.g03aa("C", "S", "U", 6, 3, x, new[] { 1, 0, 1 }, new double[3], null, 2, e, p, v, out ifail);
            Assert.Equal(new[] { 1.2, 0.8 }, new[] { e[0, 0], e[1, 0] }.Select(t => Math.Round(t, 12)));
            // With means zero, the sum of squares over n - 1 = 5 is the sample variance, which "S"
            // scales to 1.
            Assert.Equal(1.0, Enumerable.Range(0, 6).Sum(i => v[i, 1] * v[i, 1]) / 5, 10);
        }

        [Fact]
        public void G03AA_RejectsBadArguments()
        {
            int f1 = 0, f2 = 0;
            string output = ExampleRun.Capture(() =>
            {
                var x = new double[4, 2];
                G03.g03aa("X", "N", "U", 4, 2, x, new[] { 1, 1 }, new double[2], null, 2, new double[2, 6], new double[2, 2], new double[4, 2], out f1);
                G03.g03aa("V", "N", "U", 4, 2, x, new[] { 1, 0 }, new double[2], null, 2, new double[2, 6], new double[2, 2], new double[4, 2], out f2);
            });
            // Code 1 is for the bad matrix letter; code 3 is for a count of selected variables
            // that disagrees with nvar.
            Assert.Equal(new[] { 1, 3 }, new[] { f1, f2 });
            Assert.Contains("On entry, matrix is not valid: matrix = 'X'.", output);
            Assert.Contains("On entry, 1 values in isx > 0\nthere should be nvar = 2.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void TestStatisticDistributionsMatchClosedFormsAndScipy()
        {
            int f;
            double pdl, pdu;
            // n = 4, ip = 2: dL weights 2 - sqrt2 and 2, dU weights 2 and 2 + sqrt2. At d = 1 the weights less d
            // are -(sqrt2 - 1), 1: P(a z1^2 + b z2^2 <= 0) = (2/pi) atan(sqrt(-a/b)) (a Cauchy ratio); dU > 1 always.
            G01.g01ep(4, 2, 1.0, out pdl, out pdu, out f);
            Assert.Equal(2 / Math.PI * Math.Atan(Math.Sqrt(Math.Sqrt(2) - 1)), pdl, 7);
            Assert.Equal(0, pdu, 7);
            // scipy.stats: vonmises.cdf(1,2), vonmises.cdf(-2.5,0.5); kstwo.sf(0.3,10), kstwo.sf(0.6,5); n = 200 by the exact
            // matrix power in mpmath at 40 digits (scipy's kstwo approximates there);
            // two-sample exact p-values from scipy.stats._stats_py._attempt_exact_2kssamp (5,7,0.6) and (4,6,0.5).
            Assert.Equal(0.8895777369550326, G01.g01er(1.0, 2.0, out f), 12);
            // The scipy value at -2.5 is checked at the same angle shifted by 2pi.
            Assert.Equal(0.06025451678064432, G01.g01er(-2.5 + 2 * Math.PI, 0.5, out f), 12);
            Assert.Equal(0.27053557479999946, G01.g01ey(10, 0.3, out f), 10);
            // 0.03008 is the exact tail for n = 5 at d = 0.6.
            Assert.Equal(0.03008, G01.g01ey(5, 0.6, out f), 10);
            Assert.Equal(0.68026272543955761, G01.g01ey(200, 0.05, out f), 10);
            // With sample sizes 5 and 7 at d = 0.6, the exact two-sample tail is 1/6.
            Assert.Equal(1.0 / 6, G01.g01ez(5, 7, 0.6, out f), 12);
            Assert.Equal(0.5523809523809524, G01.g01ez(4, 6, 0.5, out f), 12);
        }

        [Fact]
        public void TestStatisticDistributionsRejectBadArguments()
        {
            var fails = new int[4];
            string output = ExampleRun.Capture(() =>
            {
                double a, b;
                G01.g01ep(5, 0, 1.0, out a, out b, out fails[0]);
                G01.g01er(0.5, -1, out fails[1]);
                G01.g01ey(5, 1.5, out fails[2]);
                G01.g01ez(0, 3, 0.5, out fails[3]);
            });
            // g01ey marks d outside [0, 1] with code 2; the other three use 1.
            Assert.Equal(new[] { 1, 1, 2, 1 }, fails);
            Assert.Contains("On entry, ip = 0.\n Constraint: ip >= 1.", output);
            Assert.Contains("On entry, vk = -1.\n Constraint: vk >= 0.0.", output);
            Assert.Contains("On entry, d < 0.0 or d > 1.0: d = 1.5.", output);
            Assert.Contains("On entry, n1 = 0 and n2 = 3.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void MultivariateNormalProbabilitiesMatchOrthantFormulas()
        {
            int f;
            // P(X <= 0, Y <= 0) = 1/4 + asin(rho)/(2 pi); scipy.stats.multivariate_normal.cdf([1,-0.5], cov [[1,-0.3],[-0.3,1]]).
            Assert.Equal(1.0 / 3, G01.g01ha(0, 0, 0.5, out f), 12);
            Assert.Equal(0.23203606826854734, G01.g01ha(1, -0.5, -0.3, out f), 10);
            // Trivariate orthant: 1/8 + (asin r12 + asin r13 + asin r23)/(4 pi), with correlations 0.5 0.3 0.2,
            // standard deviations 2 1 3 and mean (1,2,3); the upper tail above the mean is the same.
            var mu = new double[] { 1, 2, 3 };
            // The covariances follow from the correlations and the standard deviations 2, 1, 3:
            // 0.5*2*1 = 1, 0.3*2*3 = 1.8 and 0.2*1*3 = 0.6.
            var sig = new double[,] { { 4, 1, 1.8 }, { 1, 1, 0.6 }, { 1.8, 0.6, 9 } };
            double orthant = 0.125 + (Math.Asin(0.5) + Math.Asin(0.3) + Math.Asin(0.2)) / (4 * Math.PI);
            // With "L", the upper limits are mu, so this is the probability of lying below the
            // mean in every coordinate. Three places match the 1e-4 tolerance.
            Assert.Equal(orthant, G01.g01hb("L", 3, new double[3], mu, mu, sig, 1e-4, out f), 3);
            Assert.Equal(0, f);
            // With "U", the lower limits are mu, and the mirror orthant has the same probability.
            Assert.Equal(orthant, G01.g01hb("U", 3, mu, new double[3], mu, sig, 1e-4, out f), 3);
            // Independent components in the box [-1,1]^3: (Phi(1) - Phi(-1))^3.
            var id = new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            // Phi(1) - Phi(-1) = 0.6827, cubed for three independent coordinates, is about 0.318.
            Assert.Equal(Math.Pow(0.6826894921370859, 3), G01.g01hb("C", 3, new double[] { -1, -1, -1 }, new double[] { 1, 1, 1 }, new double[3], id, 1e-4, out f), 4);
        }

        [Fact]
        public void MultivariateNormalRejectsBadArguments()
        {
            var fails = new int[3];
            string output = ExampleRun.Capture(() =>
            {
                G01.g01ha(0, 0, 1.5, out fails[0]);
                // The lower limit 1 equals the upper limit 1 in the second coordinate, giving code
                // 2.
                G01.g01hb("C", 2, new double[] { 0, 1 }, new double[] { 1, 1 }, new double[2], new double[,] { { 1, 0 }, { 0, 1 } }, 1e-3, out fails[1]);
                // [[1, 2], [2, 1]] has eigenvalues 3 and -1, so it is not positive definite.
                G01.g01hb("L", 2, new double[2], new double[2], new double[2], new double[,] { { 1, 2 }, { 2, 1 } }, 1e-3, out fails[2]);
            });
            Assert.Equal(new[] { 1, 2, 3 }, fails);
            Assert.Contains("On entry, rho = 1.5.\n Constraint: rho <= 1.0.", output);
            Assert.Contains("On entry, the 2nd value in b is\nless than or equal to the corresponding value in a.", output);
            Assert.Contains("On entry, sig is not positive definite.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void QuadraticFormDistributionsMatchClosedFormsAndScipy()
        {
            int f;
            double p, pdf;
            // 1*chi2(2) + 2*chi2(2) is Exp(mean 2) + Exp(mean 4): P(Q > c) = 2 e^(-c/4) - e^(-c/2), pdf (e^(-c/4) - e^(-c/2))/2.
            G01.g01jc(new double[] { 1, 2 }, new[] { 2, 2 }, new double[2], 2, 3.0, out p, out pdf, 1e-10, 500, out f);
            // With rates a = 1/2 and b = 1/4, the tail (a e^(-bc) - b e^(-ac))/(a - b) reduces to
            // the stated form; c = 3 gives 2e^(-0.75) - e^(-1.5).
            Assert.Equal(2 * Math.Exp(-0.75) - Math.Exp(-1.5), p, 8);
            // The density coefficient is ab/(a - b) = 0.125/0.25 = 0.5.
            Assert.Equal((Math.Exp(-0.75) - Math.Exp(-1.5)) / 2, pdf, 8);
            // scipy.stats.ncx2.sf(5,3,2) and ncx2.pdf(5,3,2).
            G01.g01jc(new double[] { 1 }, new[] { 3 }, new double[] { 2 }, 1, 5.0, out p, out pdf, 1e-10, 500, out f);
            Assert.Equal(0.4065948199168445, p, 8);
            Assert.Equal(0.10044198178668676, pdf, 8);
            // P(u1^2 + 2 u2^2 + 3 u3^2 > 8) = 0.25597 (Imhof's integral with scipy quad; Monte Carlo 0.25599):
            // both approximations within 3%.
            double sp, ed;
            G01.g01jd("S", 3, new double[] { 2, 3, 4 }, 1, 8, out sp, out f);
            G01.g01jd("E", 3, new double[] { 2, 3, 4 }, 1, 8, out ed, out f);
            // The bounds are 0.25597 ± 3%.
            Assert.InRange(sp, 0.248, 0.264);
            Assert.InRange(ed, 0.248, 0.264);
            // x ~ N((1,2), I), Q = x'x is non-central chi-square(2, 5): cumulants 7, 24, 136; moments 7, 73, 983.
            double[] rk = new double[3], rm = new double[3];
            // The noncentrality is 1^2 + 2^2 = 5. The cumulants are 2 + 5 = 7, 2(2 + 10) = 24 and
            // 8(2 + 15) = 136. The raw moments are 24 + 49 = 73 and 136 + 3*24*7 + 343 = 983.
            G01.g01na("Z", "A", 2, new double[,] { { 1, 0 }, { 0, 1 } }, new double[] { 1, 2 }, new double[,] { { 1, 0 }, { 0, 1 } }, 3, rk, rm, out f);
            Assert.Equal(new double[] { 7, 24, 136, 7, 73, 983 }, rk.Concat(rm).Select(t => Math.Round(t, 9)));
        }

        [Fact]
        public void QuadraticFormsRejectBadArguments()
        {
            var fails = new int[3];
            string output = ExampleRun.Capture(() =>
            {
                double p, pdf;
                G01.g01jc(new double[] { 1, -2 }, new[] { 1, 1 }, new double[2], 2, 1.0, out p, out pdf, 1e-6, 50, out fails[0]);
                G01.g01jd("S", 2, new double[] { 1, 1 }, 1, 1, out p, out fails[1]);
                G01.g01na("N", "N", 2, new double[2, 2], new double[2], new double[,] { { 1, 2 }, { 2, 1 } }, 2, new double[2], new double[2], out fails[2]);
            });
            // All three calls fail with code 2, so the message text is what tells them apart.
            Assert.Equal(new[] { 2, 2, 2 }, fails);
            // The negative weight -2 is rejected.
            Assert.Contains("On entry, a has an <= 0.0:\n a[(2)-1] = -2.", output);
            // The weights rlam both equal d = 1.
            Assert.Contains("On entry, all values of rlam = d.", output);
            Assert.Contains("On entry, sigma is not positive definite.", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void QuadraticFormMomentsTakeTheLettersTheirDocsList()
        {
            // x ~ N((1, -1), [[1, .5], [.5, 2]]), Q = x'Ax, A = [[2, 1], [1, 3]]: E Q = 12 and, expanding Q in independent
            // standard Normals (sympy), E (Q - 12)^r = 0, 155, 4824, 310017. Letters the docs do not list are refused.
            var fails = new int[4];
            var rm = new double[4];
            double[,] a = { { 2, 1 }, { 1, 3 } }, s = { { 1, 0.5 }, { 0.5, 2 } };
            string output = ExampleRun.Capture(() =>
            {
                int lmax;
                double err;
                // Lowercase letters are accepted here, and fails[0] stays 0.
                G01.g01na("y", "p", 2, a, new double[] { 1, -1 }, s, 4, new double[4], rm, out fails[0]);
                G01.g01na("C", "A", 2, a, new double[] { 1, -1 }, s, 4, new double[4], new double[4], out fails[1]);
                G01.g01na("n", "Z", 2, a, new double[] { 1, -1 }, s, 4, new double[4], new double[4], out fails[2]);
                G01.g01nb("Q", "Z", 2, a, a, a, new double[2], new double[2], s, 1, 1, out lmax, new double[1], out err, 0, out fails[3]);
            });
            Assert.Equal(new[] { 0, 1, 1, 1 }, fails);
            // The first central moment is 0. Rounding to six places allows exact comparison with
            // the sympy values.
            Assert.Equal(new double[] { 0, 155, 4824, 310017 }, rm.Select(t => Math.Round(t, 6)));
            Assert.Contains("On entry, mom is not valid: mom = 'C'.", output);
            Assert.Contains("On entry, mean is not valid: mean = 'Z'.", output);
        }

        [Fact]
        public void LandauFunctionsMatchScipy()
        {
            // scipy.stats.landau is the standard Landau variable rescaled: lambda = (pi/2) X + ln(pi/2). At lambda = -2, 0, 3:
            // its cdf and pdf, central differences of the pdf, and int v^k pdf(v) dv / cdf (scipy quad).
            double[] x = { -2, 0, 3 }, cdf = { 0.01409435793414876, 0.2868328801254178, 0.664205997524218 },
                pdf = { 0.043985478379363854, 0.17885416067524945, 0.07424765459960138 }, der = { 0.09809258408599585, -0.01547135232704555, -0.025387778676555502 },
                m1 = { -2.2582854538221184, -0.8933383905889455, 0.33950426282152224 }, m2 = { 5.146863898255312, 1.157939913381175, 1.8265617414807789 };
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(cdf[i], G01.g01et(x[i]), 8);
                Assert.Equal(pdf[i], G01.g01mt(x[i]), 8);
                Assert.Equal(der[i], G01.g01rt(x[i]), 8);
                Assert.Equal(m1[i], G01.g01pt(x[i]), 7);
                Assert.Equal(m2[i], G01.g01qt(x[i]), 7);
            }
            int f;
            // g01ft(0.5) is the Landau median on the lambda scale.
            Assert.Equal(1.3557804209908013, G01.g01ft(0.5, out f), 7); // (pi/2) landau.ppf(0.5) + ln(pi/2)
        }

        [Fact]
        public void VavilovDensityHasTheMomentsOfItsTransform()
        {
            // kappa = 1, beta^2 = 0.5: the transform exp(g(p)) gives mean -(ln kappa + 1 - euler + beta^2) and variance
            // (1 - beta^2/2)/kappa; the density integrates to 1 over [xl, xu] and its integral to the midpoint is the cdf there.
            var rc = new double[20];
            double xl, xu;
            int f;
            // g01zu fills rc and the range [xl, xu]; g01mu and g01eu read rc, so this call must
            // come first.
            G01.g01zu(1.0, 0.5, 0, out xl, out xu, rc, out f);
            Assert.Equal(0, f);
            int m = 1000;
            // The trapezoid rule over 1000 steps integrates the density and its first two moments.
            double h = (xu - xl) / m, s0 = 0, s1 = 0, s2 = 0, half = 0;
            for (int k = 0; k <= m; k++)
            {
                double t = xl + k * h, w = (k == 0 || k == m ? 0.5 : 1) * h, d = G01.g01mu(t, rc, out f);
                s0 += w * d; s1 += w * d * t; s2 += w * d * t * t;
                // The integral stops at index m/2, the midpoint, which takes half weight like the
                // ends.
                if (k <= m / 2) half += (k == 0 || k == m / 2 ? 0.5 : 1) * h * d;
            }
            Assert.Equal(1, s0, 6);
            // With ln 1 = 0, the mean is -(1 - euler + 0.5) ≈ -0.9228.
            Assert.Equal(-(1 - 0.5772156649015329 + 0.5), s1, 5);
            // (1 - 0.5/2)/1 = 0.75.
            Assert.Equal(0.75, s2 - s1 * s1, 5);
            // The cdf at the midpoint must match the partial integral.
            Assert.Equal(half, G01.g01eu((xl + xu) / 2, rc, out f), 6);
        }

        [Fact]
        public void LandauFamilyRejectsBadArguments()
        {
            var fails = new int[3];
            string output = ExampleRun.Capture(() =>
            {
                double xl, xu;
                G01.g01ft(1.0, out fails[0]);
                // rkappa = 20 exceeds the upper limit 10.
                G01.g01zu(20, 0.5, 0, out xl, out xu, new double[20], out fails[1]);
                // An all-zero rc triggers the message saying the initialisation routine was not
                // called.
                G01.g01eu(0.5, new double[20], out fails[2]);
            });
            Assert.Equal(new[] { 1, 1, 1 }, fails);
            Assert.Contains("On entry, x = 1.\n Constraint: x < 1.0.", output);
            Assert.Contains("On entry, rkappa = 20.\n Constraint: rkappa <= 10.0.", output);
            Assert.Contains("Either the initialization method has not been called prior", output);
            Assert.DoesNotContain("-9000", output);
        }

        [Fact]
        public void RatioOfQuadraticFormsMomentsMatchBetaAndInverseChiSquare()
        {
            int f, lmax;
            double err;
            double[,] I2 = { { 1, 0 }, { 0, 1 } }, one = new double[1, 1];
            var m = new double[3];
            // z1^2/(z1^2 + z2^2) is Beta(1/2, 1/2): moments 1/2, 3/8, 5/16.
            G01.g01nb("Q", "N", 2, new double[,] { { 1, 0 }, { 0, 0 } }, I2, I2, new double[2], new double[2], I2, 1, 3, out lmax, m, out err, 1e-9, out f);
            Assert.Equal(new[] { 0.5, 0.375, 0.3125 }, m.Select(t => Math.Round(t, 7)));
            // x ~ N(0, diag(4, 1)): x1^2 / (x1^2/4 + x2^2) = 4 z1^2/(z1^2 + z2^2), mean 2 (diagonal case).
            G01.g01nb("D", "N", 2, new double[,] { { 1, 0 }, { 0, 0 } }, new double[,] { { 0.25, 0 }, { 0, 1 } }, one, new double[2], new double[2], new double[,] { { 4, 0 }, { 0, 1 } }, 1, 1, out lmax, m, out err, 1e-9, out f);
            Assert.Equal(2, m[0], 7);
            // A = B: the ratio is 1 whatever the mean.
            G01.g01nb("Q", "M", 2, I2, I2, I2, new double[2], new double[] { 1, -2 }, I2, 1, 3, out lmax, m, out err, 1e-9, out f);
            Assert.Equal(new[] { 1.0, 1, 1 }, m.Select(t => Math.Round(t, 7)));
            // Constant numerator 1 over chi-square(5): E 1/X = 1/3, E 1/X^2 = 1/(3*1); only moments k < 5/2 exist.
            var I5 = new double[5, 5];
            for (int i = 0; i < 5; i++) I5[i, i] = 1;
            // With chi-square on 5 degrees of freedom, E 1/X = 1/(5-2) and E 1/X^2 =
            // 1/((5-2)(5-4)). Moments exist only for order below 5/2, so lmax is 2.
            G01.g01nb("L", "N", 5, new double[5, 5], I5, new double[,] { { 1 } }, new double[5], new double[5], I5, 1, 2, out lmax, m, out err, 1e-9, out f);
            Assert.Equal(1 / 3.0, m[0], 7);
            Assert.Equal(1 / 3.0, m[1], 7);
            Assert.Equal(2, lmax);
        }

        [Fact]
        public void RatioOfQuadraticFormsRejectsBadArguments()
        {
            var fails = new int[3];
            string output = ExampleRun.Capture(() =>
            {
                int lmax;
                double err;
                double[,] I2 = { { 1, 0 }, { 0, 1 } };
                // The requested highest moment l2 = 13 exceeds the limit of 12, giving code 1.
                G01.g01nb("Q", "N", 2, I2, I2, I2, new double[2], new double[2], I2, 1, 13, out lmax, new double[13], out err, 0, out fails[0]);
                // The denominator matrix has a -1 eigenvalue, giving code 2.
                G01.g01nb("Q", "N", 2, I2, new double[,] { { 1, 0 }, { 0, -1 } }, I2, new double[2], new double[2], I2, 1, 2, out lmax, new double[2], out err, 0, out fails[1]);
                G01.g01nb("L", "N", 2, I2, I2, new double[1, 1], new double[2], new double[2], I2, 1, 2, out lmax, new double[2], out err, 0, out fails[2]);
            });
            Assert.Equal(new[] { 1, 2, 3 }, fails);
            Assert.Contains("On entry, l2 = 13.\n Constraint: l2 <= 12.", output);
            Assert.Contains("On entry, b is not positive semidefinite or is null.", output);
            // With a zero 1 by 1 matrix in third position, no moments are reported to exist, which
            // gives code 3.
            Assert.Contains("Only 0 moments exist, less than\n l1 = 1.", output);
            Assert.DoesNotContain("-9000", output);
        }
    }
}
