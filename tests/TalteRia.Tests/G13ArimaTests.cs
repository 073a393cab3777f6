/*
 * Checks the G13 time-series routines against small series whose answers can be worked by hand or
 * in closed form, or seeded series reproducible through Ar1. Each fact then forces argument errors
 * and matches the returned ifail and the text captured by ExampleRun.Capture. Several facts split
 * a run to check that state carries across calls. A smoothing run continued from its r array, and
 * an ARIMA state set built by g13aj, updated by g13ag and forecast by g13ah, must each match a
 * single whole-series call. A transfer-function state set advanced by g13bg must yield the
 * residuals the fitted model implies. Near compares only the leading values of an output array,
 * each within an absolute tolerance.
 */
using System;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G13 ARIMA, exponential smoothing and transfer-function calls through their public wrappers, then their error paths.</summary>
    public class G13ArimaTests
    {
        /// <summary>
        /// Only the first want.Length entries are compared, so an output array may be longer than
        /// the values checked. Each entry must lie within tol of its target, an absolute band
        /// whatever the magnitude.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            Assert.True(got.Length >= want.Length, "too few values");
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        [Fact]
        public void G13AU_GroupedDifferencesSumsAndMeans()
        {
            // Size 3 and count 2 split the series into {1, 5, 3} and {2, 8, 4}, and y and mean
            // each hold one value per group.
            double[] z = { 1, 5, 3, 2, 8, 4 }, y = new double[2], mean = new double[2];
            int ifail;
            G13.g13au(6, z, 3, 2, "M", y, mean, out ifail);
            Assert.Equal(0, ifail);
            Near(new double[] { 2, 2 }, y, 1e-12);   // last less first of each group
            // "A" gives the group sums 1 + 5 + 3 = 9 and 2 + 8 + 4 = 14 in y, and the means 9 / 3
            // = 3 and 14 / 3 in mean.
            G13.g13au(6, z, 3, 2, "A", y, mean, out ifail);
            Near(new double[] { 9, 14 }, y, 1e-12);
            Near(new double[] { 3, 14.0 / 3 }, mean, 1e-12);
            // "G" is checked through mean only: the geometric means are (1 · 5 · 3)^(1/3) =
            // 15^(1/3) and (2 · 8 · 4)^(1/3) = 64^(1/3) = 4.
            G13.g13au(6, z, 3, 2, "G", y, mean, out ifail);
            Near(new double[] { Math.Pow(15, 1.0 / 3), 4 }, mean, 1e-12);
            // A group size of 1 with 6 groups is refused with ifail 1, since the message bounds m
            // from below by 2.
            string output = ExampleRun.Capture(() => G13.g13au(6, z, 1, 6, "M", y, mean, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, m = 1.\n Constraint: m >= 2.", output);
            // An rs letter outside those used above gives ifail 2.
            output = ExampleRun.Capture(() => G13.g13au(6, z, 3, 2, "X", y, mean, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("rs is not valid: rs = 'X'", output);
        }
    
        [Fact]
        public void G13AM_SimpleSmoothingByHandAndRestartEqualsOneRun()
        {
            // alpha 0.5 from level 10 on 12, 11, 13: forecasts 10, 11, 11, errors 2, 0, 2, final level 12.
            double[] yhat = new double[3], res = new double[3], fv = new double[2], fse = new double[2], r = new double[20];
            double dv, ad;
            int ifail;
            G13.g13am(0, 1, 1, new[] { 0.5 }, 3, new double[] { 12, 11, 13 }, 0, new double[] { 10 }, 2, fv, fse, yhat, res, out dv, out ad, r, out ifail);
            Assert.Equal(0, ifail);
            Near(new double[] { 10, 11, 11 }, yhat, 1e-12);
            // dv is the sum of squared errors 4 + 0 + 4 = 8, and ad the sum of absolute errors 2 +
            // 0 + 2 = 4.
            Near(new double[] { 8, 4 }, new[] { dv, ad }, 1e-12);
            // Simple smoothing forecasts stay at the final level, so both horizons give 12.
            Near(new double[] { 12, 12 }, fv, 1e-12);
            // Traced: the one-step variance is dv / n = 8/3, and the two-step variance grows by 1
            // + alpha^2 = 1.25, giving sqrt(8/3) and sqrt(10/3).
            Near(new[] { Math.Sqrt(8.0 / 3), Math.Sqrt(8.0 / 3 * 1.25) }, fse, 1e-12);
            // Additive Holt-Winters (p 4, initial values from the first 8): 12 values at once, or 9 then 3 from r.
            double[] y = { 5, 9, 7, 3, 6, 10, 8, 4, 7, 11, 10, 5 }, pr = { 0.3, 0.2, 0.4, 0.9 }, init = new double[6];
            double[] f1 = new double[4], s1 = new double[4], f2 = new double[4], s2 = new double[4], r2 = new double[20];
            // This call is the reference, one run over all 12 values with four forecasts. Its dv
            // is kept in dv1 because dv is reused below.
            G13.g13am(2, 4, 4, pr, 12, y, 8, init, 4, f1, s1, new double[12], new double[12], out double dv1, out ad, r, out ifail);
            // This split run takes 9 values with no forecasts and leaves its state in r2. The next
            // call continues from r2 with the last 3 values (y from index 9) and makes the four
            // forecasts.
            G13.g13am(2, 4, 4, pr, 9, y, 8, init, 0, f2, s2, new double[9], new double[9], out dv, out ad, r2, out ifail);
            G13.g13am(1, 4, 4, pr, 3, y.Skip(9).ToArray(), 8, init, 4, f2, s2, new double[3], new double[3], out dv, out ad, r2, out ifail);
            Assert.Equal(0, ifail);
            // Forecasts, standard errors and dv must all match the single run to 1e-10. So r2 must
            // carry both the smoothed components and the error sum of the first 9 values.
            Near(f1, f2, 1e-10);
            Near(s1, s2, 1e-10);
            Assert.Equal(dv1, dv, 10);
            // Forecasts start at the 13th value, and 12 is a multiple of 4, so f1[1] lines up with
            // the second season. That season is the peak of every cycle in y (9, 10, 11).
            Assert.True(f1[1] > f1[0] && f1[1] > f1[3]);   // the season's peak stays second
            // The multiplicative model chosen by itype 5 meets a series holding -1 and fails with
            // ifail 6.
            string output = ExampleRun.Capture(() => G13.g13am(0, 5, 4, pr, 3, new double[] { 1, -1, 2 }, 0, init, 0, fv, fse, yhat, res, out dv, out ad, r, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("multiplicative Holt", output);
            // The second of three parameters, 1.5, lies outside [0, 1], giving ifail 4.
            output = ExampleRun.Capture(() => G13.g13am(0, 3, 1, new[] { 0.5, 1.5, 0.9 }, 3, y, 0, init, 0, fv, fse, yhat, res, out dv, out ad, r, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("param[(2)-1] = 1.5.\n Constraint: 0.0 <= param[(2)-1] <= 1.0.", output);
        }
    
        /// <summary>x_t = c + phi (x_{t-1} - c) + e_t, e from a seeded generator.</summary>
        static double[] Ar1(int n, double phi, double c, int seed)
        {
            var rnd = new Random(seed);
            double[] x = new double[n];
            double v = 0;
            // v starts at 0, so x[0] is c plus one shock rather than a draw from the stationary
            // spread. Each shock is uniform on [-0.5, 0.5) from Random(seed), so a given seed
            // always yields the same series.
            for (int t = 0; t < n; t++) { v = phi * v + rnd.NextDouble() - 0.5; x[t] = c + v; }
            return x;
        }

        [Fact]
        public void G13AD_PreliminaryEstimatesOfAr1AndMa1()
        {
            // AR(1): phi = r1, rv = xv (1 - phi^2). MA(1): r1 = -theta / (1 + theta^2) = -0.4 at theta = 0.5, rv = xv / (1 + theta^2).
            double[] par = new double[1];
            int[] isf = new int[4];
            int ifail;
            // Autocorrelations 0.5 and 0.25 at lags 1 and 2, nk 2 and variance 2.0 give phi = 0.5
            // and rv = 2 (1 - 0.25) = 1.5.
            G13.g13ad(new[] { 1, 0, 0, 0, 0, 0, 0 }, new[] { 0.5, 0.25 }, 2, 2.0, par, out double rv, isf, out ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 0.5, 1.5 }, new[] { par[0], rv }, 1e-10);
            Assert.Equal(new[] { 1, 0, 0, 0 }, isf);
            // The third mr entry makes a pure MA(1). The equation 0.4 theta^2 - theta + 0.4 = 0
            // has roots 0.5 and 2, and only 0.5 is invertible. That gives rv = 2 / 1.25 = 1.6.
            G13.g13ad(new[] { 0, 0, 1, 0, 0, 0, 0 }, new[] { -0.4, 0.0 }, 2, 2.0, par, out rv, isf, out ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 0.5, 2 / 1.25 }, new[] { par[0], rv }, 1e-8);
            // r1 = 0.6 lies beyond the MA(1) bound 0.5: no invertible theta.
            string output = ExampleRun.Capture(() => G13.g13ad(new[] { 0, 0, 1, 0, 0, 0, 0 }, new[] { 0.6, 0.0 }, 2, 2.0, par, out rv, isf, out ifail));
            // The failure shows as ifail 7, with the message reporting isf[1] as -1.
            Assert.Equal(7, ifail);
            Assert.Contains("isf[(I_vardef)-1] = ( - 1) for I_vardef = 2.", output);
            // One seasonal AR term at period 4 needs s (P + Q) = 4 autocorrelations, more than nk
            // = 2, so ifail 2.
            output = ExampleRun.Capture(() => G13.g13ad(new[] { 0, 0, 0, 1, 0, 0, 4 }, new[] { 0.3, 0.2 }, 2, 2.0, par, out rv, isf, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("On entry, nk = 2.\n Constraint: nk >= Math.Max((p + q),(s*(P + Q))).", output);
        }

        [Fact]
        public void G13AF_Ar1FitIsTheLeastSquaresRatio()
        {
            // par starts at 0.1, away from the answer, so the fit must iterate. res has one slot
            // per value of x.
            double[] x = Ar1(200, 0.6, 0, 7), par = { 0.1 }, sd = new double[1], st = new double[1], res = new double[200];
            double c = 0, sxy = 0, sxx = 0, ss = 0;
            // Sums start at t = 1 because the first value has no predecessor, leaving 199
            // residuals.
            for (int t = 1; t < 200; t++) { sxy += x[t] * x[t - 1]; sxx += x[t - 1] * x[t - 1]; }
            double phi = sxy / sxx;   // conditional least squares of an AR(1) without constant, in closed form
            for (int t = 1; t < 200; t++) ss += Math.Pow(x[t] - phi * x[t - 1], 2);
            int[] isf = new int[4];
            double s = 0;
            int ndf = 0, nst = 0, itc = 0, nres, ifail = -1;
            // Capture keeps the iteration report so it can be searched. c = 0 is held, so the fit
            // must equal the no-constant ratio computed above.
            string log = ExampleRun.Capture(() => G13.g13af(new[] { 1, 0, 0, 0, 0, 0, 0 }, par, ref c, 0, x, 200, out s, out ndf, sd, 1,
                new double[1, 1], st, out nst, 1, 50, out itc, isf, res, out nres, out ifail));
            Assert.Equal(0, ifail);
            Assert.Contains(" Iteration    1 ", log);   // kpiv = 1: each iteration printed
            // Traced: s = ss / 198, with 198 being 199 residuals less one parameter. Also sd[0] =
            // sqrt(s / sxx), and the single state value st[0] = phi x[199], which drives the next
            // one-step forecast.
            Near(new[] { phi, ss / 198, Math.Sqrt(ss / 198 / sxx), phi * x[199] }, new[] { par[0], s, sd[0], st[0] }, 1e-6);
            Assert.Equal(198, ndf);
            Assert.Equal(1, nst);
            // res lines up with x, so entry 5 is the sixth value less phi times its predecessor.
            Assert.Equal(x[5] - phi * x[4], res[5], 6);
            // kfc = 0 holds the given c: the ratio of the deviations from it.
            c = 0.5; sxy = sxx = 0;
            // Deviations about c = 0.5 replace the raw values, and the expected phi is again a
            // closed-form ratio.
            for (int t = 1; t < 200; t++) { sxy += (x[t] - c) * (x[t - 1] - c); sxx += (x[t - 1] - c) * (x[t - 1] - c); }
            G13.g13af(new[] { 1, 0, 0, 0, 0, 0, 0 }, par, ref c, 0, x, 200, out s, out ndf, sd, 1,
                new double[1, 1], st, out nst, 0, 50, out itc, isf, res, out nres, out ifail);
            Assert.Equal(0.5, c); Near(new[] { sxy / sxx }, par, 1e-6);
            // An iteration limit of -1 gives ifail 3.
            string output = ExampleRun.Capture(() => G13.g13af(new[] { 1, 0, 0, 0, 0, 0, 0 }, par, ref c, 0, x, 200, out s, out ndf, sd, 1,
                new double[1, 1], st, out nst, 0, -1, out itc, isf, res, out nres, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("nit < 0: nit = -1.", output);
        }

        [Fact]
        public void G13AJ_AH_AG_ForecastsFromTheStateSet()
        {
            // AR(1) about c: forecasts c + phi^h (x_n - c), variances rms^2 (1 + phi^2 + ...).
            double[] x = Ar1(60, 0.6, 5, 3), st = new double[20], fva = new double[3], fsd = new double[3];
            int[] ar1 = { 1, 0, 0, 0, 0, 0, 0 }, isf = new int[4];
            double ss = 0;
            // ss sums the 59 one-step errors about the known mean 5 with phi 0.6, so rms must
            // equal sqrt(ss / 59), divided by 59 with no parameter correction.
            for (int t = 1; t < 60; t++) ss += Math.Pow(x[t] - 5 - 0.6 * (x[t - 1] - 5), 2);
            G13.g13aj(ar1, new[] { 0.6 }, 5, 1, x, 60, out double rms, st, out int nst, 3, fva, fsd, isf, out int ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(Math.Sqrt(ss / 59), rms, 10);
            // The h-step forecast decays toward c: the deviation x[59] - 5 is scaled by 0.6, 0.36
            // and 0.216 for h = 1, 2, 3.
            Near(Enumerable.Range(1, 3).Select(h => 5 + Math.Pow(0.6, h) * (x[59] - 5)).ToArray(), fva, 1e-10);
            // The psi weights are 1, 0.6 and 0.36, so the variances are 1, 1.36 and 1.36 + 0.1296,
            // each times rms squared.
            Near(new[] { 1, Math.Sqrt(1.36), Math.Sqrt(1.36 + 0.1296) }.Select(v => v * rms).ToArray(), fsd, 1e-10);
            // Seasonal ARIMA(1,1,1)(0,1,1)_4: the state set of the first 50 values, updated with the last 10
            // (each forecast one step ahead), forecasts as the whole series does.
            int[] mr = { 1, 1, 1, 0, 1, 1, 4 };
            // y adds a period-4 wave 2 sin(t pi / 2) and a trend 0.1 t to x, so that both kinds of
            // differencing in mr act on real structure.
            double[] par = { 0.4, 0.3, 0.5 }, y = Enumerable.Range(0, 60).Select(t => x[t] + 2 * Math.Sin(t * Math.PI / 2) + 0.1 * t).ToArray();
            double[] f1 = new double[5], s1 = new double[5], f2 = new double[5], s2 = new double[5], one = new double[10];
            // The whole-series call gives the reference forecasts f1 and s1 and reports the state
            // size in nst.
            G13.g13aj(mr, par, 0, 0, y, 60, out double rms1, st, out nst, 5, f1, s1, isf, out ifail);
            Assert.Equal(0 + 4 + 1 + 1 + 4, nst);   // P s + D s + d + q + max(Q s, p)
            double[] st2 = new double[nst];
            // st2 is sized exactly to nst, built from the first 50 values with one forecast that
            // is then discarded.
            G13.g13aj(mr, par, 0, 0, y.Take(50).ToArray(), 50, out double rms2, st2, out nst, 1, new double[1], new double[1], isf, out ifail);
            // The last 10 values are fed into st2, and one receives their ten outputs.
            G13.g13ag(st2, nst, mr, par, 0, y.Skip(50).ToArray(), 10, one, out ifail);
            Assert.Equal(0, ifail);
            // rms1 squared is passed so that s2 is on the same scale as the reference s1.
            G13.g13ah(st2, nst, mr, par, 0, rms1 * rms1, 5, f2, s2, out ifail);
            Assert.Equal(0, ifail);
            Near(f1, f2, 1e-9);
            Near(s1, s2, 1e-9);
            // A state array of 5 is below the 10 required and gives ifail 4.
            string output = ExampleRun.Capture(() => G13.g13aj(mr, par, 0, 0, y, 60, out rms, new double[5], out nst, 5, f1, s1, isf, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("The state set array st is too small.\nMinimum required size: 10.", output);
            // An fsd of length 2 against an fva of length 5 gives ifail -1000 and the wrapper's
            // message about array lengths.
            output = ExampleRun.Capture(() => G13.g13aj(mr, par, 0, 0, y, 60, out _, st, out _, 5, f1, new double[2], isf, out ifail));
            Assert.Equal(-1000, ifail);
            Assert.Contains("The array lengths are not the same for arrays  FVA FSD", output);
            // For nuv 0 only the message is asserted, not ifail.
            output = ExampleRun.Capture(() => G13.g13ag(st2, nst, mr, par, 0, one, 0, one, out ifail));
            Assert.Contains("On entry, nuv = 0.\n Constraint: nuv > 0.", output);
            // A negative rms gives ifail 5.
            output = ExampleRun.Capture(() => G13.g13ah(st2, nst, mr, par, 0, -1, 5, f2, s2, out ifail));
            Assert.Equal(5, ifail);
            Assert.Contains("On entry, rms = -1.\n Constraint: rms >= 0.0.", output);
        }
    
        [Fact]
        public void G13AS_PortmanteauAndCorrelationsOfResidualAutocorrelations()
        {
            var rnd = new Random(11);
            // v is used directly as the residual series, so the expected autocorrelations come
            // from v itself.
            double[] v = Enumerable.Range(0, 80).Select(i => rnd.NextDouble() - 0.5).ToArray(), r = new double[5];
            double[,] rcm = new double[5, 5];
            int[] mr = { 1, 0, 0, 0, 0, 0, 0 };
            G13.g13as(80, v, mr, 5, new[] { 0.5 }, 0, r, rcm, out double chi, out int idf, out double siglev, out int ifail);
            Assert.Equal(0, ifail);
            // c0, the sum of squared deviations about the mean, is the common denominator of every
            // rk.
            double mu = v.Average(), c0 = v.Sum(a => (a - mu) * (a - mu)), q = 0;
            for (int k = 1; k <= 5; k++)
            {
                // The lag-k sum has 80 - k products over t = k..79, all taken about the
                // full-series mean.
                double rk = Enumerable.Range(k, 80 - k).Sum(t => (v[t] - mu) * (v[t - k] - mu)) / c0;
                Assert.Equal(rk, r[k - 1], 12);
                q += rk * rk / (80 - k);
            }
            // Ljung-Box statistic on 5 - 1 degrees of freedom; the chi-square(4) tail is exp(-x/2) (1 + x/2).
            Assert.Equal(4, idf);
            // Traced: chi = n (n + 2) sum rk^2 / (n - k) = 80 · 82 · q.
            Assert.Equal(80 * 82 * q, chi, 10);
            Assert.Equal(Math.Exp(-chi / 2) * (1 + chi / 2), siglev, 10);
            // AR(1): X_k = -phi^(k-1); covariance I - X X' / X'X, as correlations.
            double[] x = Enumerable.Range(0, 5).Select(k => -Math.Pow(0.5, k)).ToArray();
            // The x entries are -1, -0.5, -0.25, -0.125 and -0.0625, so xx = 1.33203125.
            double xx = x.Sum(a => a * a);
            // The off-diagonal covariance -x0 x1 / xx is divided by the square roots of the
            // diagonal terms 1 - x_k^2 / xx.
            Assert.Equal(-x[0] * x[1] / xx / Math.Sqrt((1 - x[0] * x[0] / xx) * (1 - x[1] * x[1] / xx)), rcm[0, 1], 10);
            Assert.Equal(1.0, rcm[3, 3], 12);
            // ARMA(1,1), theta -0.3: a second column theta^(k-1), (X'X)^-1 by the 2 x 2 inverse.
            G13.g13as(80, v, new[] { 1, 0, 1, 0, 0, 0, 0 }, 5, new[] { 0.5, -0.3 }, 0, r, rcm, out chi, out idf, out siglev, out ifail);
            double[] y = Enumerable.Range(0, 5).Select(k => Math.Pow(-0.3, k)).ToArray();
            double xy = x.Zip(y, (a, b) => a * b).Sum(), yy = y.Sum(b => b * b), det = xx * yy - xy * xy;
            // C(k, l) is delta_kl less row k of [x y] times the inverse of [[xx, xy], [xy, yy]]
            // times row l, written out through the 2 × 2 inverse with determinant det.
            Func<int, int, double> C = (k, l) => (k == l ? 1 : 0) - (yy * x[k] * x[l] - xy * (x[k] * y[l] + y[k] * x[l]) + xx * y[k] * y[l]) / det;
            Assert.Equal(C(0, 2) / Math.Sqrt(C(0, 0) * C(2, 2)), rcm[0, 2], 10);
            // phi 1.2 is outside the stationary range and gives ifail 2.
            string output = ExampleRun.Capture(() => G13.g13as(80, v, mr, 5, new[] { 1.2 }, 0, r, rcm, out chi, out idf, out siglev, out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("the non-seasonal autoregressive operator is nonstationary.", output);
            // One lag cannot exceed one parameter, so ifail 1.
            output = ExampleRun.Capture(() => G13.g13as(80, v, mr, 1, new[] { 0.5 }, 0, r, new double[1, 1], out chi, out idf, out siglev, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, m = 1 and npar = 1.\n Constraint: m > npar.", output);
        }
    
        [Fact]
        public void G13BA_BB_FilterByArimaAndTransferFunction()
        {
            double[] y = Ar1(30, 0.5, 2, 5), b = new double[30], b2 = new double[30];
            int[] ar1 = { 1, 0, 0, 0, 0, 0, 0 };
            // The constant 2 is taken off y before the filter is applied.
            G13.g13ba(y, 30, ar1, 7, new[] { 0.5 }, 2, b, out int ifail);
            Assert.Equal(0, ifail);
            // (1 - 0.5 B)(y_t - 2) from t = 1
            Near(Enumerable.Range(1, 29).Select(t => y[t] - 2 - 0.5 * (y[t - 1] - 2)).ToArray(), b, 1e-12);
            // With the series' own AR(1) model for backforecasts, the first value is filled in and the rest stay.
            G13.g13ba(y, 30, ar1.Concat(ar1).ToArray(), 14, new[] { 0.5, 0.5 }, 2, b2, out ifail);
            Assert.Equal(0, ifail);
            // b2 gains one leading value, so b2[1..29] must equal b[0..28].
            Near(b.Take(29).ToArray(), b2.Skip(1).ToArray(), 1e-12);
            // z_t = 0.6 z_{t-1} + 2 x_{t-1} (delay 1, no numerator lags, one denominator lag), zero before the start
            G13.g13bb(y, 30, new[] { 1, 0, 1 }, 3, new[] { 2.0, 0.6 }, 0, b, out ifail);
            Assert.Equal(0, ifail);
            double z = 0;
            // z starts at 0 for t = 0 and then follows the recursion, so z_1 = 2 y_0 and z_2 = 1.2
            // y_0 + 2 y_1.
            for (int t = 0; t < 30; t++) { z = t == 0 ? 0 : 0.6 * z + 2 * y[t - 1]; Assert.Equal(z, b[t], 10); }
            // nmr 8 is neither 7 nor 14, so ifail 1.
            string output = ExampleRun.Capture(() => G13.g13ba(y, 30, ar1, 8, new[] { 0.5 }, 2, b, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, nmr = 8.\n Constraint: nmr = 7 , 14.", output);
            // A single parameter is too few for a model with one numerator and one denominator
            // term, so ifail 1.
            output = ExampleRun.Capture(() => G13.g13bb(y, 30, new[] { 1, 0, 1 }, 3, new[] { 2.0 }, 0, b, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("npar is inconsistent with mr: npar = 1.", output);
        }

        [Fact]
        public void G13BC_BD_CrossCorrelationsAndPreliminaryTransferFunction()
        {
            double[] x = Ar1(40, 0.3, 1, 9), y = x.Select(v => 3 * v + 1).ToArray(), r = new double[3];
            G13.g13bc(x, y, 40, 3, out double s, out double r0, r, out double stat, out int ifail);
            Assert.Equal(0, ifail);
            // Because y = 3x + 1 exactly, r0 must be 1 and s must be 3, the factor linking the two
            // spreads.
            Near(new[] { 1.0, 3.0 }, new[] { r0, s }, 1e-12);   // y a linear function of x
            double m = x.Average(), c0 = x.Sum(v => (v - m) * (v - m));
            // With y linear in x, the lag-1 cross-correlation equals the lag-1 autocorrelation of
            // x computed here.
            Assert.Equal(Enumerable.Range(0, 39).Sum(t => (x[t] - m) * (x[t + 1] - m)) / c0, r[0], 12);
            // stat = n (1 + sum r^2) over lags 1..3, and the leading 1 is r0 squared.
            Assert.Equal(40 * (1 + r.Sum(v => v * v)), stat, 10);
            // Impulse response v = s r = 0, 0.6, 0.3, 0.15: delay 1, w0 = 0.6, delta = 0.5.
            double[] wds = new double[2];
            G13.g13bd(0, new[] { 0.3, 0.15, 0.075 }, 3, new[] { 1, 0, 1 }, 2, 2, wds, new int[2], out ifail);
            Assert.Equal(0, ifail);
            // Traced: w0 = 2 · 0.3 = 0.6 and delta = 0.15 / 0.3 = 0.5.
            Near(new[] { 0.6, 0.5 }, wds, 1e-12);
            // A lag count equal to the series length gives ifail 32.
            string output = ExampleRun.Capture(() => G13.g13bc(x, y, 40, 40, out s, out r0, r, out stat, out ifail));
            Assert.Equal(32, ifail);
            Assert.Contains("On entry, nl >= nxy:\n nl = 40 and nxy = 40.", output);
            output = ExampleRun.Capture(() => G13.g13bc(Enumerable.Repeat(0.1, 40).ToArray(), y, 40, 3, out s, out r0, r, out stat, out ifail));
            Assert.Equal(11, ifail);   // a constant series, whose mean 0.1 has no exact binary form
            Assert.Contains("One or both of the x and y series have zero variance.", output);
            // A negative s gives ifail 1.
            output = ExampleRun.Capture(() => G13.g13bd(0, new[] { 0.3, 0.15, 0.075 }, 3, new[] { 1, 0, 1 }, -1, 2, wds, new int[2], out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, s = -1.\n Constraint: s > 0.0.", output);
        }

        [Fact]
        public void G13BE_BG_TransferFunctionFitAndStateUpdate()
        {
            var rnd = new Random(4);
            int n = 50;
            // x is uniform on [0, 4).
            double[] x = Enumerable.Range(0, n).Select(i => rnd.NextDouble() * 4).ToArray(), y = new double[n];
            double e = 0;
            // y is 1.5 + 0.8 x_{t-1} plus AR(1) noise with coefficient 0.4, and y_0 has no input
            // term.
            for (int t = 0; t < n; t++) { e = 0.4 * e + rnd.NextDouble() - 0.5; y[t] = 1.5 + (t > 0 ? 0.8 * x[t - 1] : 0) + e; }
            double[,] xxy = new double[n, 2];
            for (int t = 0; t < n; t++) { xxy[t, 0] = x[t]; xxy[t, 1] = y[t]; }
            int[,] mt = { { 1, 0 }, { 0, 0 }, { 0, 0 }, { 1, 0 } };   // input: delay 1, simple
            // White noise with constant: least squares of y_t on 1 and x_{t-1} (x_{-1} = 0), by the normal equations.
            double[] para = { 0, 0 }, sd = new double[2], res = new double[n], sttf = new double[5];
            // mr is all zeros, so the noise is white. para starts at zero for both c and w0.
            G13.g13be(new int[7], 2, mt, para, 2, 1, n, (double[,])xxy.Clone(), 1, 50, 0, new double[4], out int itc, sd, new double[2, 2],
                out double s, out double d, out int ndf, 0, res, sttf, out int nsttf, 0, out int ifail);
            Assert.Equal(0, ifail);
            // xl is x shifted one step, with 0 at t = 0 to match the zero input before the start.
            double[] xl = Enumerable.Range(0, n).Select(t => t > 0 ? x[t - 1] : 0).ToArray();
            double sx = xl.Sum(), sxx = xl.Sum(v => v * v), sy = y.Sum(), sxy = xl.Zip(y, (a, b) => a * b).Sum(), det = n * sxx - sx * sx;
            // Normal equations: w0 = (n sxy - sx sy) / det, c = (sy - w0 sx) / n, and ss is the
            // residual sum.
            double w0 = (n * sxy - sx * sy) / det, c = (sy - w0 * sx) / n, ss = Enumerable.Range(0, n).Sum(t => Math.Pow(y[t] - c - w0 * xl[t], 2));
            // sd[1] is the slope's standard error: s / (n - 2) times the slope element n / det of
            // the inverse, square-rooted.
            Near(new[] { c, w0, ss, Math.Sqrt(ss / (n - 2) * n / det) }, new[] { para[0], para[1], s, sd[1] }, 1e-6);
            Assert.Equal(n - 2, ndf);
            // AR(1) noise: fit the first 40, then the state set takes the last 10; residuals (1 - phi B)(y - w0 x_{t-1} - c).
            int[] mr = { 1, 0, 0, 0, 0, 0, 0 };
            // The order {phi, c, w0} follows from how u and r10 use p3 below.
            double[] p3 = { 0.1, 1, 0.5 };
            double[,] head = new double[40, 2], tail = new double[10, 2];
            for (int t = 0; t < n; t++) { if (t < 40) { head[t, 0] = x[t]; head[t, 1] = y[t]; } else { tail[t - 40, 0] = x[t]; tail[t - 40, 1] = y[t]; } }
            G13.g13be(mr, 2, mt, p3, 3, 1, 40, head, 1, 50, 0, new double[4], out itc, new double[3], new double[3, 3],
                out s, out d, out ndf, 0, res, sttf, out nsttf, 0, out ifail);
            Assert.Equal(0, ifail);
            // This model is expected to need two state values.
            Assert.Equal(2, nsttf);
            // Only a loose range is checked for phi, which is estimated from 40 values of noise
            // built with 0.4.
            Assert.InRange(p3[0], 0.0, 0.9);
            double[] r10 = new double[10];
            G13.g13bg(sttf, nsttf, mr, 2, mt, p3, 3, 10, tail, 0, r10, out ifail);
            Assert.Equal(0, ifail);
            Func<int, double> u = t => y[t] - p3[2] * x[t - 1] - p3[1];
            // The residual at t = 40 needs u(39) from head, so sttf must carry the last state of
            // the fitted run.
            Near(Enumerable.Range(40, 10).Select(t => u(t) - p3[0] * u(t - 1)).ToArray(), r10, 1e-10);
            // kef 4 lies outside 1..3 and gives ifail 1.
            string output = ExampleRun.Capture(() => G13.g13be(mr, 2, mt, p3, 3, 1, 40, head, 4, 50, 0, new double[4], out itc, new double[3],
                new double[3, 3], out s, out d, out ndf, 0, res, sttf, out nsttf, 0, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, kef < 1 or kef > 3: kef = 4.", output);
            // nsttf 3 disagrees with the 2 this model needs, so ifail 1.
            output = ExampleRun.Capture(() => G13.g13bg(sttf, 3, mr, 2, mt, p3, 3, 10, tail, 0, r10, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("nsttf is inconsistent with mr and mt:\n nsttf = 3.", output);
        }
    }
}
