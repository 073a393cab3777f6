/*
 * Runs the G07 outlier and G13 time-series example programs, and calls G07, G13 and G05 routines
 * directly, then checks their printed or returned numbers against values rebuilt in the test: sums
 * of squares, differences, autocorrelations, spectra of a known cross-spectrum, VAR likelihoods
 * and forecasts, a transfer-function recursion and GARCH recursions. ExampleRun.Start runs an
 * example and returns its output text, and ExampleRun.Capture returns the text printed by an
 * action. Nums, Rows and All turn that text into number arrays, and Data reads example input files
 * the same way. The last tests pass bad arguments and check the ifail code and the message text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace TalteRia.Tests
{
    public class G07G13Tests
    {
        /// <summary>
        /// Takes every decimal number in the line, with optional sign, fraction and exponent,
        /// parsed with the invariant culture, so "Lag 3 -0.75e-1" gives 3 and -0.075. A sign counts
        /// only when it touches the digits, so "-  0.500" gives 0.5. Digits inside labels such as
        /// "PHI(1)" are also picked up.
        /// </summary>
        static double[] Nums(string line) =>
            Regex.Matches(line, @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?").Cast<Match>()
                 .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();

        /// <summary>The numbers of the lines holding numbers after the first line containing header, up to the next blank line.</summary>
        static List<double[]> Rows(string output, string header)
        {
            var rows = new List<double[]>();
            // If the header is missing, IndexOf gives -1 and Substring throws. Skip(1) drops the
            // header line itself, even when that line holds numbers.
            foreach (string line in output.Substring(output.IndexOf(header, StringComparison.Ordinal)).Split('\n').Skip(1))
            {
                // Blank lines before the first numeric row are passed over. Trim also removes a
                // trailing '\r', so CRLF output stops at a blank line too.
                if (line.Trim().Length == 0 && rows.Count > 0) break;
                double[] v = Nums(line);
                // Lines without numbers, such as rules of dashes or column titles, are skipped but
                // do not end the table.
                if (v.Length > 0) rows.Add(v);
            }
            return rows;
        }

        /// <summary>The numbers after label on every line containing it.</summary>
        static List<double[]> All(string output, string label) =>
            output.Split('\n').Where(l => l.Contains(label)).Select(l => Nums(l.Substring(l.IndexOf(label) + label.Length))).ToList();

        /// <summary>The numbers of each line of an example's data file, comments dropped.</summary>
        static double[][] Data(string name)
        {
            string[] lines = null;
            ExampleRun.Capture(() => lines = File.ReadAllLines("ExampleData/" + name));
            // Each file line maps to one array, so callers index file lines directly, for example
            // Data(...)[2] is the third line. Text from the first colon onward is removed, so
            // numbers in trailing remarks are not counted.
            return lines.Select(l => Nums(Regex.Replace(l, ":.*", ""))).ToArray();
        }

        /// <summary>
        /// got may hold more values than want; only the first want.Length entries are compared,
        /// each within plus or minus tol.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            Assert.True(got.Length >= want.Length, "too few values");
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        [Fact]
        public void G07GAE_FindsTheOneFarValueWithItsVarianceRatio()
        {
            // 9.5 sits at zero-based position 8, so the expected printed index is 9. Without it
            // the sum of squares is about 0.289 and with it about 49.72, so the log ratio is near
            // -5.15.
            double[] y = { 2.1, 2.3, 1.9, 2.0, 2.2, 1.8, 2.4, 2.0, 9.5, 2.1 };
            string output = ExampleRun.Start(typeof(DalraVan.G07GAE));
            Assert.Equal(new double[] { 1 }, ExampleRun.Numbers(output, "Number of potential outliers:"));
            double[] row = Rows(output, "No.  Index")[0];
            // ln(lambda^2) = ln(S without 9.5 / S of all), S the sum of squares about the mean.
            Func<IEnumerable<double>, double> ss = v => v.Sum(a => (a - v.Average()) * (a - v.Average()));
            // row[3] is compared with itself, so only its sign is tested, on the next line. The
            // expected row is count 1, index 9, value 9.5, that entry, and the log ratio.
            Near(new[] { 1, 9, 9.5, row[3], Math.Log(ss(y.Where(a => a != 9.5)) / ss(y)) }, row, 0.01);
            Assert.True(row[3] > 0);
        }

        [Fact]
        public void G07GBE_CutoffsFromTheVarianceWithoutE()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G07GBE));
            // scipy: t.isf(a/(2n), n-2) |e| sqrt(var2/D), D = (n-1) var1 - (n-2) var2: n = 20: 2.4887 (5%), 3.0014 (1%); n = 10: 2.7434 (5%).
            Near(new[] { 2.4887, 2.7434 }, All(output, "Estimate for cutoff (X)").Select(v => v[0]).ToArray(), 0.001);
            // The precision argument 3 makes Assert.Equal round both values to three decimals
            // before comparing.
            Assert.Equal(3.001, All(output, "Upper limit for cutoff (UX)")[0][0], 3);
            Assert.Contains("E is a potential outlier", output);
            Assert.Contains("E does not appear to be an outlier", output);
            // var2 = 0.8 instead of 0.5292 (scipy: 4.3914, 3.9992, 5.2961): e = 3 is then no outlier.
            double x, lx, ux;
            int ifail;
            // These arguments give D = 19 * 1.0 - 18 * 0.8 = 4.6 and sqrt(0.8 / 4.6) of about
            // 0.417.
            Assert.False(G07.g07gb(20, 3.0, 1.0, 0.8, out x, out lx, out ux, out ifail));
            // The three out values are the cutoff, then the lower and the upper limit, each
            // checked against the scipy figures to 1e-3.
            Near(new[] { 4.3914, 3.9992, 5.2961 }, new[] { x, lx, ux }, 0.001);
        }

        [Fact]
        public void G13AAE_DifferencesByHand()
        {
            double[] x = Data("g13aae.d")[2];
            string output = ExampleRun.Start(typeof(DalraVan.G13AAE));
            // First differences of x[0..19], which gives 19 values, so the third data line must
            // hold at least 20 numbers.
            double[] d1 = Enumerable.Range(1, 19).Select(t => x[t] - x[t - 1]).ToArray();
            // Lag-4 differences of d1: element 0 is d1[4] - d1[0], and the count is 15.
            double[] d2 = Enumerable.Range(4, 15).Select(t => d1[t] - d1[t - 4]).ToArray();
            // The whole printed table is flattened, so values are matched by position whatever the
            // number of columns per line.
            double[] w = Rows(output, "differenced values").SelectMany(r => r).ToArray();
            // After the 15 differences: the value dropped by the first stage and the four dropped by the second.
            Near(d2.Concat(new[] { x[0], d1[0], d1[1], d1[2], d1[3] }).ToArray(), w, 1e-9);
        }

        [Fact]
        public void G13ABE_AlternatingSeriesHasClosedFormCorrelations()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13ABE));
            // x = 1, -1, ... (12 values): mean 0, variance 1, r(k) = (-1)^k (12 - k)/12, Box-Pierce 12 sum r^2.
            Assert.Equal(0.0, ExampleRun.Numbers(output, "sample mean")[0], 4);
            Assert.Equal(1.0, ExampleRun.Numbers(output, "sample variance")[0], 4);
            double[] r = { -11 / 12.0, 10 / 12.0, -9 / 12.0, 8 / 12.0 };
            // Rows are read as lag, coefficient pairs, and the odd positions of the flattened list
            // are the coefficients, for example r(1) = -11/12.
            double[] got = Rows(output, "Lag  Coeff").SelectMany(v => v).Where((v, i) => i % 2 == 1).ToArray();
            Near(r, got, 1e-4);
            // Box-Pierce here is 12 * (121 + 100 + 81 + 64) / 144 = 30.5.
            Assert.Equal(12 * r.Sum(v => v * v), ExampleRun.Numbers(output, "STAT is")[0], 3);
        }

        [Fact]
        public void G13ACE_RecoversTheAr2()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13ACE));
            // AR(2) 0.5, 0.3: pacf r1 = 0.5/0.7, 0.3, 0; variance ratios 1 - r1^2, then times 1 - 0.09.
            double r1 = 0.5 / 0.7, v1 = 1 - r1 * r1;
            var rows = Rows(output, "variance ratio");
            // The fourth column is expected to carry the AR coefficient of that lag in the final
            // fit: 0.5, then 0.3, then 0.
            Near(new[] { 1, r1, v1, 0.5 }, rows[0], 1e-3);
            Near(new[] { 2, 0.3, v1 * 0.91, 0.3 }, rows[1], 1e-3);
            Near(new[] { 3, 0, v1 * 0.91, 0 }, rows[2], 1e-3);
        }

        [Fact]
        public void G13CAE_PeaksAtTheSinusoidsAndParzenBandwidth()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CAE));
            // Odd positions are the estimates, one per frequency index j starting at 0, so a
            // position in f equals j.
            double[] f = Rows(output, "estimate").SelectMany(r => r).Where((v, i) => i % 2 == 1).ToArray();
            // Frequencies 2 pi j / 200: the period-8 cosine is at j = 25, the 0.3-cycle one at j = 60.
            Assert.Equal(25, Array.IndexOf(f, f.Max()));
            // The search after index 40 skips the larger peak at 25, but IndexOf then scans the
            // whole array, which assumes that value does not also occur earlier.
            Assert.Equal(60, Array.IndexOf(f, f.Skip(40).Max()));
            // sw2 is 1 + 2 sum of w(k/100)^2 for the Parzen lag window with truncation 100: 1 -
            // 6u^2 + 6u^3 up to u = 0.5, then 2(1 - u)^3.
            double sw2 = 1 + 2 * Enumerable.Range(1, 99).Select(k => k / 100.0)
                .Sum(u => Math.Pow(u <= 0.5 ? 1 - 6 * u * u + 6 * u * u * u : 2 * Math.Pow(1 - u, 3), 2));
            Assert.Equal(2 * Math.PI / sw2, ExampleRun.Numbers(output, "Bandwidth =")[0], 4);
        }

        [Fact]
        public void G13CBE_RawPeriodogramHasTwoDegreesOfFreedom()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CBE));
            var df = All(output, "Degrees of freedom =");
            // The first degrees-of-freedom line belongs to the raw periodogram (2) and the second
            // to a smoothed estimate, which must exceed 2.
            Assert.Equal(2.0, df[0][0], 6);
            Assert.True(df[1][0] > 2.0);
            // Each piece after a "Degrees of freedom" heading is searched on its own, so Rows
            // finds the estimate table that follows that heading.
            foreach (string part in output.Split(new[] { "Degrees of freedom" }, StringSplitOptions.None).Skip(1))
            {
                double[] f = Rows(part, "estimate").SelectMany(r => r).Where((v, i) => i % 2 == 1).ToArray();
                // A window from 9 to 11 lets the peak fall one bin either side of j = 10.
                Assert.InRange(Array.IndexOf(f, f.Max()), 9, 11);   // the cosine at 0.1 cycles, j = 10
            }
        }

        /// <summary>atan2(Im, Re) of the spectrum rows j = 1..4 against -3 om_j (y lags x by 3), om_j = 2 pi j / 80.</summary>
        static void DelayPhase(double[] reIm)
        {
            // After the index column is removed, row j holds Re at 2j and Im at 2j + 1. For j = 1
            // the target is -3 * 2 pi / 80, about -0.236, and for j = 4 about -0.942, which stays
            // inside atan2's range, so no wrap is needed.
            for (int j = 1; j <= 4; j++)
                Assert.InRange(Math.Atan2(reIm[2 * j + 1], reIm[2 * j]), -3 * 2 * Math.PI * j / 80 - 0.05, -3 * 2 * Math.PI * j / 80 + 0.05);
        }

        [Fact]
        public void G13CCE_CrossCovariancePeaksAtTheDelay()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CCE));
            double[] cov = Rows(output, "Lag     XY").SelectMany(r => r).ToArray();
            // Every row has three values, and the second of each is the XY covariance, so the
            // position in xy is the row number.
            double[] xy = Enumerable.Range(0, cov.Length / 3).Select(i => cov[3 * i + 1]).ToArray();
            // The maximum is expected in row 3, the delay of y behind x, assuming the first row is
            // lag 0.
            Assert.Equal(3, Array.IndexOf(xy, xy.Max()));
            // Dropping every third value removes the lag column and leaves the real and imaginary
            // parts in pairs for DelayPhase.
            DelayPhase(Rows(output, "Lag    part").SelectMany(r => r).Where((v, i) => i % 3 != 0).ToArray());
        }

        [Fact]
        public void G13CDE_CrossSpectrumPhaseIsTheDelay()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CDE));
            DelayPhase(Rows(output, "part         part").SelectMany(r => r).Where((v, i) => i % 3 != 0).ToArray());
        }

        // g13ce.d, g13cf.d, g13cg.d: f_x = 1, f_y = 2, f_xy = 0.8 exp(-3 i om_j), om_j = pi j / 4, df 30.
        [Fact]
        public void G13CEE_AmplitudeCoherencyAndTestValue()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CEE));
            // The cross amplitude is |f_xy| = 0.8 at every frequency.
            Assert.All(Rows(output, "Cross amplitude"), r => Assert.Equal(0.8, r[1], 4));
            // The squared coherency is 0.8^2 / (1 * 2) = 0.32.
            Assert.All(Rows(output, "test statistic ="), r => Assert.Equal(0.32, r[1], 4));
            // With df 30 the exponent is 1 / (30/2 - 1) = 1/14, so the value is 1 - 0.05^(1/14),
            // about 0.1926.
            Assert.Equal(1 - Math.Pow(0.05, 1 / 14.0), ExampleRun.Numbers(output, "test statistic =")[0], 4);
        }

        [Fact]
        public void G13CFE_GainAndWrappedPhase()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CFE));
            Assert.All(Rows(output, "The gain"), r => Assert.Equal(0.8, r[1], 4));
            double[] ph = Rows(output, "The phase").Select(r => r[1]).ToArray();
            // The phase -3 pi j / 4 wraps into (-pi, pi]: for j = 2, -3pi/2 becomes pi/2, for j =
            // 3, -9pi/4 becomes -pi/4, and for j = 4, -3pi is printed as pi.
            Near(new[] { 0, -3 * Math.PI / 4, Math.PI / 2, -Math.PI / 4, Math.PI }, ph, 1e-4);
        }

        [Fact]
        public void G13CGE_NoiseSpectrumAndImpulseAtLagThree()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13CGE));
            // The noise spectrum is f_y - |f_xy|^2 / f_x = 2 - 0.64 = 1.36, checked on the first
            // five rows only.
            Assert.All(Rows(output, "Noise spectrum").Take(5), r => Assert.Equal(2 - 0.64, r[1], 4));
            // The impulse response is 0.8 at lag 3 and 0 at every other lag from 0 to 7.
            Near(new[] { 0, 0, 0, 0.8, 0, 0, 0, 0 }, Rows(output, "Impulse response function").Select(r => r[1]).ToArray(), 1e-4);
            Assert.Equal(Math.Sqrt(1.36 / 100), ExampleRun.Numbers(output, "standard error =")[0], 4);
        }

        [Fact]
        public void G13DXE_RootsOfTwoKnownQuadratics()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13DXE));
            // z^2 - 1.5 z + 0.56 = (z - 0.8)(z - 0.7) and z^2 + 0.25 = (z - 0.5i)(z + 0.5i).
            var rows = Rows(output, "-----------");
            Near(new[] { 0.8, 0, 0.8 }, rows[0], 1e-3);
            Near(new[] { 0.7, 0, 0.7 }, rows[1], 1e-3);
            Near(new[] { 0, 0.5, 0.5 }, rows[2], 1e-3);
            // Nums cannot see the detached minus sign of the conjugate root, so this row reads
            // +0.5, and the sign is checked as text on the next line.
            Near(new[] { 0, 0.5, 0.5 }, rows[3], 1e-3);
            Assert.Contains("-  0.500 i", output);
        }

        [Fact]
        public void G13DLE_FirstDifferencesAndLogs()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13DLE));
            // parts[1] is the text after the first "Number of differenced values =" and parts[2]
            // the text after the second. Each starts with the count 9, and Near ignores any
            // numbers past the expected ones.
            string[] parts = output.Split(new[] { "Number of differenced values =" }, StringSplitOptions.None);
            Near(new[] { 9.0, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, Nums(parts[1]), 1e-3);
            Near(new[] { 9.0 }.Concat(Enumerable.Range(1, 9).Select(k => k * Math.Log(2))).ToArray(), Nums(parts[2]), 1e-3);
        }

        /// <summary>Exact VAR(1) log-likelihood of the g13dd.d series, Sigma = sig (s11, s12, s22): the conditional terms
        /// t >= 2 plus the density of z_1 under the stationary covariance Gamma0 = sum_j Phi^j Sigma Phi^j'.</summary>
        static double VarLogLik(double[][] z, double[] phi, double[] mu, double[] sig)
        {
            // Log density of a zero-mean bivariate Normal with covariance (s11, s12, s22), using
            // the inverse [s22, -s12; -s12, s11] / det.
            Func<double[], double, double, double> lnN = (S, x, y) =>
            {
                double det = S[0] * S[2] - S[1] * S[1];
                return -Math.Log(2 * Math.PI) - 0.5 * Math.Log(det) - 0.5 * (S[2] * x * x - 2 * S[1] * x * y + S[0] * y * y) / det;
            };
            // g starts at Sigma as the j = 0 term, and P is Phi^j with phi in row-major order
            // (p11, p12, p21, p22).
            double[] g = sig.ToArray(), P = { 1, 0, 0, 1 };
            // The 2000-term truncation converges only when Phi's eigenvalues lie inside the unit
            // circle.
            for (int j = 0; j < 2000; j++)
            {
                // P becomes Phi times P, and the three lines below add the entries of P Sigma P'
                // for a symmetric Sigma.
                P = new[] { phi[0] * P[0] + phi[1] * P[2], phi[0] * P[1] + phi[1] * P[3], phi[2] * P[0] + phi[3] * P[2], phi[2] * P[1] + phi[3] * P[3] };
                g[0] += P[0] * P[0] * sig[0] + 2 * P[0] * P[1] * sig[1] + P[1] * P[1] * sig[2];
                g[1] += P[0] * P[2] * sig[0] + (P[0] * P[3] + P[1] * P[2]) * sig[1] + P[1] * P[3] * sig[2];
                g[2] += P[2] * P[2] * sig[0] + 2 * P[2] * P[3] * sig[1] + P[3] * P[3] * sig[2];
            }
            // z[0] and z[1] are the two series, and t = 0 is scored under the stationary
            // covariance.
            double ll = lnN(g, z[0][0] - mu[0], z[1][0] - mu[1]);
            for (int t = 1; t < z[0].Length; t++)
            {
                double d1 = z[0][t - 1] - mu[0], d2 = z[1][t - 1] - mu[1];
                // Each later observation is scored by its one-step residual from the previous
                // value under Sigma.
                ll += lnN(sig, z[0][t] - mu[0] - phi[0] * d1 - phi[1] * d2, z[1][t] - mu[1] - phi[2] * d1 - phi[3] * d2);
            }
            return ll;
        }

        static (double[] phi, double[] mu, double[] sig) DdFit(string output)
        {
            double[] r1 = ExampleRun.Numbers(output, "PHI(1) row 1:"), r2 = ExampleRun.Numbers(output, "PHI(1) row 2:");
            double[] mu = ExampleRun.Numbers(output, "MU:");
            double[] s1 = ExampleRun.Numbers(output, "SIGMA row 1:"), s2 = ExampleRun.Numbers(output, "SIGMA row 2:");
            // Only positions 0 and 2 of each printed PHI row and of MU are used, and Sigma gives
            // s11, s12 and s22.
            return (new[] { r1[0], r1[2], r2[0], r2[2] }, new[] { mu[0], mu[2] }, new[] { s1[0], s1[1], s2[1] });
        }

        [Fact]
        public void G13DDE_PrintedFitIsTheLikelihoodMaximum()
        {
            double[][] z = Data("g13dde.d").Skip(2).Take(2).ToArray();
            string output = ExampleRun.Start(typeof(DalraVan.G13DDE));
            var (phi, mu, sig) = DdFit(output);
            Assert.Equal(0.0, phi[2]);   // held at its start
            // exact is set: the printed log-likelihood is the exact one at the printed estimates
            double ll = VarLogLik(z, phi, mu, sig);
            // The printed log-likelihood must agree with VarLogLik to two decimals.
            Assert.Equal(ExampleRun.Numbers(output, "Log-likelihood value =")[0], ll, 2);
            // No step of 0.01 in a free parameter raises the likelihood.
            foreach (int i in new[] { 0, 1, 3, 4, 5 })
                foreach (double h in new[] { -0.01, 0.01 })
                {
                    double[] p = phi.ToArray(), m = mu.ToArray();
                    // Indices 0, 1 and 3 shift phi and 4, 5 shift mu. phi[2] is not varied because
                    // it is held fixed.
                    if (i < 4) p[i] += h; else m[i - 4] += h;
                    Assert.True(VarLogLik(z, p, m, sig) < ll);
                }
        }

        /// <summary>VAR(1) forecasts mu + Phi^h (z - mu) and standard errors sqrt(diag sum_{j<h} Phi^j S Phi^j').</summary>
        static (double[,] f, double[,] se) VarForecast(double[] phi, double[] mu, double[] sig, double[] zn, int lmax)
        {
            var f = new double[2, lmax]; var se = new double[2, lmax];
            // d is the deviation from the mean, and P is Phi^h with phi in row-major order, as in
            // VarLogLik.
            double[] d = { zn[0] - mu[0], zn[1] - mu[1] }, P = { 1, 0, 0, 1 };
            double v1 = 0, v2 = 0;
            for (int h = 0; h < lmax; h++)
            {
                // The variances are added before P advances, so the lead h + 1 error uses the
                // terms j = 0..h. Lead 1 therefore gives sqrt(s11) and sqrt(s22).
                v1 += P[0] * P[0] * sig[0] + 2 * P[0] * P[1] * sig[1] + P[1] * P[1] * sig[2];
                v2 += P[2] * P[2] * sig[0] + 2 * P[2] * P[3] * sig[1] + P[3] * P[3] * sig[2];
                // d becomes Phi^(h+1)(z - mu), so f[., h] is the forecast at lead h + 1.
                d = new[] { phi[0] * d[0] + phi[1] * d[1], phi[2] * d[0] + phi[3] * d[1] };
                P = new[] { phi[0] * P[0] + phi[1] * P[2], phi[0] * P[1] + phi[1] * P[3], phi[2] * P[0] + phi[3] * P[2], phi[2] * P[1] + phi[3] * P[3] };
                f[0, h] = mu[0] + d[0]; f[1, h] = mu[1] + d[1]; se[0, h] = Math.Sqrt(v1); se[1, h] = Math.Sqrt(v2);
            }
            return (f, se);
        }

        static void CheckTable(string table, double[,] f, double[,] se, int leads)
        {
            for (int i = 0; i < 2; i++)
            {
                double[] fr = ExampleRun.Numbers(table, "Series  " + (i + 1) + "  : Forecast");
                // The i-th ": Standard Error" line in the table belongs to series i + 1.
                double[] sr = All(table, ": Standard Error")[i];
                // The 0.011 tolerance allows for forecasts printed to two decimals.
                for (int h = 0; h < leads; h++) { Assert.InRange(fr[h], f[i, h] - 0.011, f[i, h] + 0.011); Assert.InRange(sr[h], se[i, h] - 0.011, se[i, h] + 0.011); }
            }
        }

        [Fact]
        public void G13DJE_ForecastsFollowTheFittedVar()
        {
            // g13dj.d holds the g13dd.d series; the fit printed by G13DDE gives the model.
            var (phi, mu, sig) = DdFit(ExampleRun.Start(typeof(DalraVan.G13DDE)));
            double[][] z = Data("g13dje.d").Skip(3).Take(2).ToArray();
            var (f, se) = VarForecast(phi, mu, sig, new[] { z[0][47], z[1][47] }, 5);
            CheckTable(ExampleRun.Start(typeof(DalraVan.G13DJE)), f, se, 5);
        }

        [Fact]
        public void G13DKE_UpdatedForecastsStartFromTheNewObservations()
        {
            var (phi, mu, sig) = DdFit(ExampleRun.Start(typeof(DalraVan.G13DDE)));
            // tables[2] and tables[3] are the text after the second and the third "FORECAST
            // SUMMARY TABLE" headings.
            string[] tables = ExampleRun.Start(typeof(DalraVan.G13DKE)).Split(new[] { "FORECAST SUMMARY TABLE" }, StringSplitOptions.None);
            // After z49 = (8.1, 10.2) and z50 = (8.5, 10.0) the forecasts are those of the VAR from the new origin.
            var (f1, se1) = VarForecast(phi, mu, sig, new[] { 8.1, 10.2 }, 4);
            CheckTable(tables[2], f1, se1, 4);
            var (f2, se2) = VarForecast(phi, mu, sig, new[] { 8.5, 10.0 }, 3);
            CheckTable(tables[3], f2, se2, 3);
            // In the last table, the fifth number after the series 1 forecast label is printed as
            // 0.
            Assert.Equal(0.0, ExampleRun.Numbers(tables[3], "Series  1  : Forecast")[4]);
        }

        [Fact]
        public void G13BJE_TransferFunctionAndNoiseByHand()
        {
            double[][] rows = Data("g13bje.d").Skip(8).Take(24).ToArray();
            string output = ExampleRun.Start(typeof(DalraVan.G13BJE));
            // z_t = 0.5 z_{t-1} + 1.5 x_{t-1}; n_t = y_t - z_t; a_t = (n_t - 2) - 0.6 (n_{t-1} - 2), t >= 1.
            double[] z = new double[20], n = new double[20];
            double ss = 0;
            for (int t = 0; t < 20; t++)
            {
                // z starts at 0, so n_0 = y_0.
                z[t] = t > 0 ? 0.5 * z[t - 1] + 1.5 * rows[t - 1][0] : 0;
                n[t] = rows[t][1] - z[t];
                if (t > 0) ss += Math.Pow(n[t] - 2 - 0.6 * (n[t - 1] - 2), 2);
            }
            // ss collects 19 residuals, t = 1..19, so rms is their mean square.
            double rms = ss / 19;
            Assert.Equal(rms, ExampleRun.Numbers(output, "its value is")[0], 3);
            // The state set is expected as n_20, x_20 and z_20, the last noise, input and transfer
            // values.
            Near(new[] { n[19], rows[19][0], z[19] }, Rows(output, "state set are derived")[0], 1e-3);
            // Lead 1 needs no input forecast (delay 1); lead 2 adds the input's innovation through omega0 = 1.5 (input rms 1).
            double[] fc = Rows(output, "FVA       FSD")[0];
            // The lead 1 forecast is z_21 = 0.5 z_20 + 1.5 x_20 plus the noise forecast 2 + 0.6
            // (n_20 - 2), with a standard error of sqrt(rms).
            Near(new[] { 1, 0.5 * z[19] + 1.5 * rows[19][0] + 2 + 0.6 * (n[19] - 2), Math.Sqrt(rms) }, fc, 2e-3);
            Assert.Equal(Math.Sqrt(rms * (1 + 0.36) + 1.5 * 1.5), Rows(output, "FVA       FSD")[1][2], 3);
            // Rows of this table are index, z and n, so row 0 is t = 1 and row 19 is t = 20.
            Near(new[] { 1, z[0], n[0] }, Rows(output, "I          z1")[0], 1e-3);
            Near(new[] { 20, z[19], n[19] }, Rows(output, "I          z1")[19], 1e-3);
        }

        [Fact]
        public void G13FAE_EstimatesLieWithinFourStandardErrors()
        {
            string output = ExampleRun.Start(typeof(DalraVan.G13FAE));
            Assert.DoesNotContain("ifail", output);
            // The second table is searched only after the text "Students", so the two estimate
            // tables together must give 14 rows.
            var rows = Rows(output, "estimates       errors").Concat(Rows(output.Substring(output.IndexOf("Students")), "estimates       errors")).ToList();
            Assert.Equal(14, rows.Count);
            // In each row the second column must be positive, and the first column must lie within
            // four times the second of the third.
            Assert.All(rows, r => { Assert.True(r[1] > 0); Assert.InRange(r[0], r[2] - 4 * r[1], r[2] + 4 * r[1]); });
            Assert.All(All(output, "Volatility forecast ="), v => Assert.True(v[0] > 0));
        }

        [Fact]
        public void G13FB_ForecastsByHandAndRejectsNt()
        {
            // h1 = 0.1 + 0.5 (1.0 + 0.2)^2 = 0.82; h2 = 0.1 + 0.5 (0.82 + 0.04) = 0.53.
            double[] fht = new double[2];
            int ifail = -1;
            // Only the last entry of the final array, e = 1.0, enters the first step in the
            // comment's arithmetic. The second step uses the expectation h (1 + g^2) for the
            // squared term.
            ExampleRun.Capture(() => G13.g13fb(2, 2, 0, 1, new[] { 0.1, 0.5 }, 0.2, fht, new[] { 3.0, 2.0 }, new[] { 0.0, 1.0 }, out ifail));
            Assert.Equal(0, ifail);
            Near(new[] { 0.82, 0.53 }, fht, 1e-12);
            // The same call with 0 in the second argument is rejected with ifail 1 and the nt
            // message.
            string output = ExampleRun.Capture(() => G13.g13fb(2, 0, 0, 1, new[] { 0.1, 0.5 }, 0.2, fht, new[] { 3.0, 2.0 }, new[] { 0.0, 1.0 }, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: nt > 0.", output);
        }

        /// <summary>h_t of the GARCH(1,1) variants from e_{t-1}, h_{t-1}: 1 (|e| + g e)^2, 2 GJR, 3 exponential (th = a0, a1, g1, b1).</summary>
        static double NextH(int type, double[] th, double g, double e, double h)
        {
            // For the exponential form z = e / sqrt(h), and |z| is centred by sqrt(2 / pi), the
            // Normal E|z|. th here has four entries and g is unused.
            if (type == 3) return Math.Exp(th[0] + th[1] * e / Math.Sqrt(h) + th[2] * (Math.Abs(e) / Math.Sqrt(h) - Math.Sqrt(2 / Math.PI)) + th[3] * Math.Log(h));
            // Type 1 uses a1 (|e| + g e)^2. Any other type uses the GJR term, where g is added to
            // a1 only when e < 0.
            return th[0] + (type == 1 ? th[1] * Math.Pow(Math.Abs(e) + g * e, 2) : (th[1] + (e < 0 ? g : 0)) * e * e) + th[2] * h;
        }

        /// <summary>A simulated series of a variant (g05pe, g05pf, g05pg), checked against its recursion.</summary>
        static (double[] h, double[] e) Garch(int type, double[] th, double g, int n)
        {
            int f;
            double[] h = new double[n], e = new double[n], r = new double[10];
            // A fixed seed of 4321 makes every call simulate the same draws.
            var st = new G05.G05State(1, 1, new[] { 4321 }, out f);
            if (type == 1) G05.g05pe("N", n, 1, 1, th, g, 0, h, e, true, r, st, out f);
            else if (type == 2) G05.g05pf("N", n, 1, 1, th, g, 0, h, e, true, r, st, out f);
            else G05.g05pg("N", n, 1, 1, th, 0, h, e, true, r, st, out f);
            Assert.Equal(0, f);
            // From t = 1 on, each simulated h must match NextH from the previous e and h to ten
            // decimals.
            for (int t = 1; t < n; t++) Assert.Equal(NextH(type, th, g, e[t - 1], h[t - 1]), h[t], 10);
            return (h, e);
        }

        [Fact]
        public void GarchVariants_SimulationsFollowTheirRecursions()
        {
            // stationary mean of h: a0 / (1 - a1 (1 + g^2) - b1) for (|e| + g e)^2, a0 / (1 - a1 - g/2 - b1) for GJR
            var (h1, e1) = Garch(1, new[] { 0.1, 0.1, 0.6 }, 0.5, 40000);
            // For type 1 the denominator is 1 - 0.1 * 1.25 - 0.6 = 0.275, so the mean of e^2 is
            // near 0.364, with 7% allowed.
            Assert.InRange(e1.Average(v => v * v), 0.1 / 0.275 * 0.93, 0.1 / 0.275 * 1.07);
            var (h2, e2) = Garch(2, new[] { 0.1, 0.1, 0.6 }, 0.2, 40000);
            // For GJR the denominator is 1 - 0.1 - 0.1 - 0.6 = 0.2, so the target is 0.5.
            Assert.InRange(e2.Average(v => v * v), 0.1 / 0.2 * 0.93, 0.1 / 0.2 * 1.07);
            // exponential: E ln h = a0 / (1 - b1)
            var (h3, e3) = Garch(3, new[] { -0.2, -0.1, 0.3, 0.5 }, 0, 40000);
            // The mean of ln h is -0.2 / (1 - 0.5) = -0.4, with plus or minus 0.05 allowed.
            Assert.InRange(h3.Average(v => Math.Log(v)), -0.45, -0.35);
            // with t errors (df 5) |z| is centred by the t's own E|z| = 4 sqrt(3) / (3 pi), as g13fg fits it
            double[] h5 = new double[50], e5 = new double[50];
            var st = new G05.G05State(1, 1, new[] { 4321 }, out int f);
            G05.g05pg("T", 50, 1, 1, new[] { -0.2, -0.1, 0.3, 0.5 }, 5, h5, e5, true, new double[10], st, out f);
            for (int t = 1; t < 50; t++)
            {
                double z = e5[t - 1] / Math.Sqrt(h5[t - 1]);
                // For df 5 that centre is about 0.7351.
                Assert.Equal(Math.Exp(-0.2 - 0.1 * z + 0.3 * (Math.Abs(z) - 4 * Math.Sqrt(3) / (3 * Math.PI)) + 0.5 * Math.Log(h5[t - 1])), h5[t], 10);
            }
        }

        [Fact]
        public void GarchVariants_FitsMaximiseTheLikelihoodAndForecast()
        {
            foreach (int type in new[] { 1, 2, 3 })
            {
                double[] th = type == 3 ? new[] { -0.2, -0.1, 0.3, 0.5 } : new[] { 0.1, 0.1, 0.6 };
                double g = type == 1 ? 0.5 : 0.2;
                const int n = 1500;
                var (hs, y) = Garch(type, th, g, n);
                int npar = 5, f;
                // Types 1 and 2 start from fixed guesses, while type 3 starts from all zeros.
                double[] theta = type == 3 ? new double[5] : new[] { 0.05, 0.05, 0.3, 0.0, 0.0 };
                double[] se = new double[npar], sc = new double[npar], et = new double[n], ht = new double[n];
                double hp = 0, lgf;
                var covr = new double[npar, npar];
                // A matrix with zero columns means the fit has no regressors.
                var x = new double[n, 0];
                if (type == 1) G13.g13fc("N", y, x, n, 1, 1, 0, 1, npar, theta, se, sc, covr, ref hp, et, ht, out lgf, new[] { true, false }, 200, 1e-6, out f);
                else if (type == 2) G13.g13fe("N", y, x, n, 1, 1, 0, 1, npar, theta, se, sc, covr, ref hp, et, ht, out lgf, new[] { true, false }, 200, 1e-6, out f);
                else G13.g13fg("N", y, x, n, 1, 1, 0, 1, npar, theta, se, sc, covr, ref hp, et, ht, out lgf, false, 200, 1e-6, out f);
                Assert.Equal(0, f);
                // the estimates near the simulated ones; lgf the Normal log-likelihood of the returned e, h, which follow the recursion
                double[] want = type == 3 ? th : th.Concat(new[] { g }).ToArray();
                // Only the simulated parameters are compared, each within 0.2. For types 1 and 2
                // the fourth entry is g.
                for (int i = 0; i < want.Length; i++) Assert.InRange(theta[i], want[i] - 0.2, want[i] + 0.2);
                double gf = type == 3 ? 0 : theta[3];
                double[] tf = type == 3 ? theta.Take(4).ToArray() : theta.Take(3).ToArray();
                // The returned e and h must follow the recursion with the fitted parameters to
                // eight decimals.
                for (int t = 1; t < n; t++) Assert.Equal(NextH(type, tf, gf, et[t - 1], ht[t - 1]), ht[t], 8);
                Assert.Equal(-0.5 * Enumerable.Range(0, n).Sum(t => Math.Log(2 * Math.PI) + Math.Log(ht[t]) + et[t] * et[t] / ht[t]), lgf, 6);
                // forecasts: h_{n+1} from the last e and h, then h_{n+2} from E of the ARCH term given h_{n+1}
                double[] fht = new double[2];
                if (type == 1) G13.g13fd(n, 2, 1, 1, tf, gf, fht, ht, et, out f);
                else if (type == 2) G13.g13ff(n, 2, 1, 1, tf, gf, fht, ht, et, out f);
                else G13.g13fh(n, 2, 1, 1, tf, fht, ht, et, out f);
                Assert.Equal(0, f);
                double h1 = NextH(type, tf, gf, et[n - 1], ht[n - 1]);
                // h2 uses the Normal expectation of the shock term given h1: (1 + g^2) h1 for type
                // 1 and (a1 + g/2) h1 for GJR. For type 3 the shock terms are set to zero, giving
                // exp(a0 + b1 ln h1).
                double h2 = type == 1 ? tf[0] + (tf[1] * (1 + gf * gf) + tf[2]) * h1 : type == 2 ? tf[0] + (tf[1] + gf / 2 + tf[2]) * h1
                    : Math.Exp(tf[0] + tf[3] * Math.Log(h1));
                Assert.Equal(h1, fht[0], 10);
                Assert.Equal(h2, fht[1], 10);
            }
        }

        [Fact]
        public void GarchVariants_BadInputsReturnTheWrappersMessages()
        {
            int f = 0;
            double hp = 0, lgf;
            // The distribution code "X" is rejected with ifail 1 before any fitting takes place.
            string output = ExampleRun.Capture(() => G13.g13fc("X", new double[10], new double[10, 0], 10, 1, 1, 0, 1, 5, new double[5], new double[5], new double[5], new double[5, 5], ref hp, new double[10], new double[10], out lgf, new[] { true, false }, 10, 0, out f));
            Assert.Equal(1, f);
            Assert.Contains("On entry, dist not valid: dist = 'X'.", output);
            output = ExampleRun.Capture(() => G13.g13ff(10, 0, 1, 1, new[] { 0.1, 0.1, 0.5 }, 0.1, new double[1], new double[10], new double[10], out f));
            Assert.Equal(1, f);
            Assert.Contains("On entry, nt = 0.\n Constraint: nt > 0.", output);
            var st = new G05.G05State(1, 1, new[] { 1 }, out f);
            // alpha 0.1 with gamma -0.2 gives -0.1, which fails the alpha + gamma >= 0 constraint,
            // giving ifail 5.
            output = ExampleRun.Capture(() => G05.g05pf("N", 10, 1, 1, new[] { 0.1, 0.1, 0.5 }, -0.2, 0, new double[10], new double[10], true, new double[10], st, out f));
            Assert.Equal(5, f);
            Assert.Contains("Constraint: alpha i + gamma >= 0.", output);
            // a1 + b1 >= 1: the sum's message (its text holds braces), not -9000
            output = ExampleRun.Capture(() => G05.g05pe("N", 10, 1, 1, new[] { 0.1, 0.5, 0.6 }, 0.1, 0, new double[10], new double[10], true, new double[10], st, out f));
            // 0.5 + 0.6 = 1.1, so the sum message carries ifail 51 here and 52 for g05pf below.
            Assert.Equal(51, f);
            Assert.Contains("sum = 1.1.", output);
            output = ExampleRun.Capture(() => G05.g05pf("N", 10, 1, 1, new[] { 0.1, 0.5, 0.6 }, 0.1, 0, new double[10], new double[10], true, new double[10], st, out f));
            Assert.Equal(52, f);
            Assert.Contains("On entry, sum of theta[i] = 1.1.", output);
        }

        [Fact]
        public void G07_BadInputsReturnTheWrappersMessages()
        {
            int niout = 0, ifail = 0;
            // A series of length 2 is rejected with ifail 1.
            string output = ExampleRun.Capture(() => G07.g07ga(2, 1, new[] { 1.0, 2.0 }, 0, 0, new int[2], out niout, 0, new double[1], new double[1], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, n = 2.", output);
            double x, lx, ux;
            // var2 = 0.8 is not below var1 = 0.5, so ifail is 41.
            output = ExampleRun.Capture(() => G07.g07gb(10, 2.0, 0.5, 0.8, out x, out lx, out ux, out ifail));
            Assert.Equal(41, ifail);
            Assert.Contains("Constraint: var2 < var1.", output);
        }

        [Fact]
        public void G13Univariate_BadInputsReturnTheWrappersMessages()
        {
            int nxd = 0, ifail = 0, nvl = 0;
            // With nx = 5, nd = 1, nds = 1 and ns = 4, nx is not greater than 1 + 4, so ifail is
            // 2.
            string output = ExampleRun.Capture(() => G13.g13aa(new double[5], 5, 1, 1, 4, new double[5], out nxd, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("Constraint: nx > nd + ( nds* ns).", output);
            double xm, xv, stat;
            // nx = 3 equals nk = 3, giving ifail 32.
            output = ExampleRun.Capture(() => G13.g13ab(new double[3], 3, 3, out xm, out xv, new double[3], out stat, out ifail));
            Assert.Equal(32, ifail);
            Assert.Contains("Constraint: nx > nk.", output);
            // The first entry, 1.0, has absolute value 1, which triggers ifail 2.
            output = ExampleRun.Capture(() => G13.g13ac(new[] { 1.0, 0.5 }, 2, 2, new double[2], new double[2], new double[2], out nvl, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("has absolute value greater than or equal to 1", output);
        }

        [Fact]
        public void G13Spectral_BadInputsReturnTheWrappersMessages()
        {
            int ng = 0, ifail = 0;
            // With nx = 100 the constraint needs kc of at least 200, and no argument here is that
            // large.
            string output = ExampleRun.Capture(() => G13.g13cb(100, 1, 0.1, 100, 0.5, 100, 100, 0, new double[200], out ng, new double[4], out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("Constraint: kc >= (2* nx).", output);
            double t;
            double[] one = { 1.0 };
            // stats[0] = 2.0 is below 3.0, so ifail is 1.
            output = ExampleRun.Capture(() => G13.g13ce(one, one, one, one, 1, new[] { 2.0, 0.5, 2.0, 0.1 }, new double[1], new double[1], new double[1], out t, new double[1], new double[1], new double[1], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: stats[(1)-1] >= 3.0.", output);
        }

        [Fact]
        public void G13Multivariate_BadInputsReturnTheWrappersMessages()
        {
            int ifail = 0, nd = 0, niter = 0, mlast = 5;
            string output = ExampleRun.Capture(() => G13.g13dx(2, 0, new double[4], new double[2], new double[2], new double[2], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: ip >= 1.", output);
            // An id entry of -1 is rejected with ifail 2.
            output = ExampleRun.Capture(() => G13.g13dl(1, 5, new double[1, 5], new[] { "N" }, new[] { -1 }, new double[1, 1], new double[1, 5], out nd, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("of id is less than zero.", output);
            double rlogl;
            output = ExampleRun.Capture(() => G13.g13dd(1, 10, 0, 0, false, new double[0], new double[1, 1], new double[1, 10], new bool[0], true, -1, 1e-4, 100, 0, out niter, out rlogl, new double[1, 10], new double[0], new double[0, 0], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, ip = 0 and iq = 0.", output);
            // The last two-dimensional array has 2 rows while the others are sized for one
            // parameter, so the length check returns -1000 and lists the array names.
            output = ExampleRun.Capture(() => G13.g13dd(1, 10, 1, 0, false, new double[1], new double[1, 1], new double[1, 10], new bool[1], true, -1, 1e-4, 100, 0, out niter, out rlogl, new double[1, 10], new double[1], new double[2, 1], out ifail));
            Assert.Equal(-1000, ifail);
            Assert.Contains("The array lengths are not the same for arrays  PAR PARHLD G CM CM", output);
            // With lmax = 5 and mlast = 5 the constraint needs m < 0, so any m is rejected and
            // ifail is 1.
            output = ExampleRun.Capture(() => G13.g13dk(1, 5, 1, ref mlast, new double[1, 1], new double[20], new double[1, 1], new double[1, 5], new double[1, 5], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: m < lmax - mlast.", output);
        }
    }
}
