/*
 * Each test builds a small fixed data set, calls one or more G02 routines and checks their outputs
 * against hard-coded numbers or algebraic identities, using Near's tolerance scaled by the
 * expected value. The static arrays (Qy, Tau, Qb, Px, Py, Rx, Ry, Oneway) are shared between the
 * success tests and the error tests. The quantile tests pass a G05State seeded generator alongside
 * an options object whose Set calls must come before the g02qg call they affect. The error tests
 * pass each call through ExampleRun.Fails with the expected fail code and a fragment of the
 * message.
 */
using System;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G02 robust regression and covariance, linear mixed models, partial least squares and quantile
    /// regression through their public wrappers, against values computed elsewhere (scipy/numpy, written down)
    /// or identities, then the wrappers' error paths.</summary>
    public class G02ModelTests
    {
        /// <summary>
        /// The band is tol times (1 + |want|), so it acts as an absolute tolerance near zero and a
        /// relative one for large values: for want 1.95 and tol 1e-6 it accepts 1.95 ± 2.95e-6.
        /// </summary>
        static void Near(double want, double got, double tol = 1e-6) => Assert.InRange(got, want - tol * (1 + Math.Abs(want)), want + tol * (1 + Math.Abs(want)));

        /// <summary>
        /// Responses for x = 1..10, used by both g02qf and g02qg.
        /// </summary>
        static readonly double[] Qy = { 2.1, 3.9, 6.3, 7.8, 10.4, 11.7, 14.6, 15.9, 18.8, 19.7 };
        /// <summary>
        /// Quantile l of Tau matches row l of Qb and column l of g02qf's b.
        /// </summary>
        static readonly double[] Tau = { 0.25, 0.5, 0.75 };
        // scipy.optimize.linprog (highs) on the quantile LP of y on (1, x), x = 1..10
        static readonly double[,] Qb = { { -0.05, 1.975 }, { 0.12857143, 1.97142857 }, { 0.01666667, 2.08333333 } };

        [Fact]
        public void QuantileRegression_MatchesScipy()
        {
            // g02qf stores results as [effect, tau], so b, bl and bu are 2 coefficients by 3
            // quantiles.
            double[,] x = new double[10, 2], b = new double[2, 3], bl = new double[2, 3], bu = new double[2, 3];
            // Column 0 is the explicit constant and column 1 is x = i + 1.
            for (int i = 0; i < 10; i++) { x[i, 0] = 1; x[i, 1] = i + 1; }
            G02.g02qf(10, 2, x, Qy, 3, Tau, out double df, b, bl, bu, new int[3], out int f);
            // df is n minus the number of parameters: 10 - 2 = 8.
            Assert.Equal(0, f); Assert.Equal(8, df);
            for (int l = 0; l < 3; l++)
                for (int j = 0; j < 2; j++) { Near(Qb[l, j], b[j, l]); Assert.True(bl[j, l] < b[j, l] && b[j, l] < bu[j, l]); }
            // tau = 0.1 (scipy: b = (0, 1.95)): the fit's zero residuals are no data, the interval keeps its width
            double[,] b1 = new double[2, 1], l1 = new double[2, 1], u1 = new double[2, 1];
            G02.g02qf(10, 2, x, Qy, 1, new[] { 0.1 }, out df, b1, l1, u1, new int[1], out f);
            // The gap between the slope and its lower bound must stay between 0.01 and 1, so the
            // interval neither collapses nor blows up.
            Near(1.95, b1[1, 0]); Assert.InRange(b1[1, 0] - l1[1, 0], 0.01, 1);
            // g02qg: x alone, the constant added (ip = 2), unit weights: the same fits, stored b[tau, effect]; dat is wider than m
            double[,] dat = new double[10, 3], b2 = new double[3, 2], l2 = new double[3, 2], u2 = new double[3, 2], res = new double[3, 10];
            // Only column 0 holds data; columns 1 and 2 stay zero, and isx = {1} selects just the
            // first.
            for (int i = 0; i < 10; i++) dat[i, 0] = i + 1;
            var opt = new G02.g02qgOptions();
            var st = new G05.G05State(1, 1, new[] { 1762543 }, out f);
            G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 3, Tau, out df, b2, l2, u2, new double[3, 2, 2], res, opt, st, new int[3], out f);
            Assert.Equal(0, f); Assert.Equal(8, df);
            // l2 uses the [tau, effect] layout, so l2[l, 1] is the same slope lower bound as bl[1,
            // l] from g02qf.
            for (int l = 0; l < 3; l++) { Near(Qb[l, 0], b2[l, 0]); Near(Qb[l, 1], b2[l, 1]); Near(bl[1, l], l2[l, 1]); }
        }

        [Fact]
        public void QuantileOptions_SetGetAndUsed()
        {
            var opt = new G02.g02qgOptions();
            string s = "";
            // s is passed by ref, so it has to be initialised before Get.
            opt.Get("Interval Method", ref s); Assert.Equal("IID", s);
            opt.Get("Bootstrap Iterations", out int nb); Assert.Equal(100, nb);
            // Settings are parsed from "Name = Value" strings and persist in opt for the g02qg
            // call below.
            opt.Set("Significance Level = 0.9"); opt.Set("Return Residuals = Yes"); opt.Set("Matrix Returned = Covariance");
            opt.Get("Significance Level", out double lev); Assert.Equal(0.9, lev);
            double[,] dat = new double[10, 1], b = new double[1, 2], bl = new double[1, 2], bu = new double[1, 2], res = new double[1, 10];
            double[,,] ch = new double[1, 2, 2];
            for (int i = 0; i < 10; i++) dat[i, 0] = i + 1;
            var st = new G05.G05State(1, 1, new[] { 1762543 }, out int f);
            // ch is sized [ntau, ip, ip], and with "Matrix Returned = Covariance" it holds one
            // covariance matrix per quantile.
            G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 1, new[] { 0.5 }, out double df, b, bl, bu, ch, res, opt, st, new int[1], out f);
            Assert.Equal(0, f);
            // residuals y - b0 - b1 x; half-width z(0.95) se with se^2 the returned variance
            for (int i = 0; i < 10; i++) Near(Qy[i] - b[0, 0] - b[0, 1] * (i + 1), res[0, i]);
            // At significance level 0.9 the two-sided half-width is z(0.95) times the standard
            // error, and 1.6448536269514722 is that normal quantile.
            Near(1.6448536269514722 * Math.Sqrt(ch[0, 1, 1]), bu[0, 1] - b[0, 1]);
            Near(ch[0, 0, 1], ch[0, 1, 0]);
            // bootstrap intervals from the G05 stream: the same seed gives the same bounds
            opt.Set("Interval Method = Bootstrap"); opt.Set("Bootstrap Iterations = 50");
            double[] up = new double[2];
            // A new state with seed 42 is built on each pass; reusing st would continue the stream
            // and give different bootstrap samples.
            for (int k = 0; k < 2; k++)
            {
                st = new G05.G05State(1, 1, new[] { 42 }, out f);
                G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 1, new[] { 0.5 }, out df, b, bl, bu, ch, res, opt, st, new int[1], out f);
                Assert.Equal(0, f); up[k] = bu[0, 1]; Assert.True(bu[0, 1] > b[0, 1]);
            }
            // Exact equality rather than Near, because identical streams should give identical
            // bounds.
            Assert.Equal(up[0], up[1]);
        }

        [Fact]
        public void QuantileRegression_Errors()
        {
            double[,] x = new double[3, 1] { { 1 }, { 2 }, { 3 } }, b = new double[1, 1];
            // tau = 1.5 lies outside (0, 1) and is expected to fail with code 2.
            ExampleRun.Fails(() => { G02.g02qf(3, 1, x, new double[] { 1, 2, 3 }, 1, new[] { 1.5 }, out _, b, b, b, new int[1], out int f); return f; }, 2, "returned with ifail = 2");
            // Set itself is expected to fail here, so the lambda has no ifail to return and
            // reports 0; the message fragment is matched as written.
            ExampleRun.Fails(() => { var o = new G02.g02qgOptions(); o.Set("Bootstrap Iterations = 0"); return 0; }, 0, "integer optional is notvalid");
            ExampleRun.Fails(() => { var o = new G02.g02qgOptions(); o.Set("Significance Level = 2"); return 0; }, 0, "real optional is not valid");
        }
        /// <summary>
        /// Eight observations of three predictors; Py holds two responses for the same rows.
        /// </summary>
        static readonly double[,] Px = { { 1, 2, 0.5 }, { 2, 1, 1.5 }, { 3, 4, 0.2 }, { 4, 3, 2.0 }, { 5, 6, 1.1 }, { 6, 5, 0.3 }, { 7, 8, 1.7 }, { 8, 6, 0.9 } };
        static readonly double[,] Py = { { 2.4, 0.6 }, { 6.1, -0.5 }, { 3.2, 1.7 }, { 9.3, 0 }, { 6.2, 2.45 }, { 7.3, 2.8 }, { 9.2, 3.1 }, { 10.65, 3.05 } };

        [Fact]
        public void PartialLeastSquares_FullModelIsLeastSquares()
        {
            // with as many factors as variables PLS gives the least-squares fit: numpy lstsq of y on (1, x)
            double[,] ols = { { 1.24831005, -0.13063207 }, { 1.53845739, 0.16486831 }, { -0.76759017, 0.43020572 }, { 1.93228167, -0.822854 } };
            // Pass 0 runs g02la and pass 1 runs g02lb (at most 500 iterations, tolerance 1e-12);
            // both must meet the same expected values.
            for (int nipals = 0; nipals < 2; nipals++)
            {
                double[] xb = new double[3], yb = new double[2], xs = new double[3], ys = new double[2], xcv = new double[3];
                double[,] xr = new double[8, 3], yr = new double[8, 2], w = new double[3, 3], p = new double[3, 3], t = new double[8, 3], c = new double[2, 3], u = new double[8, 3], ycv = new double[3, 2];
                int f;
                // Scaling option 1 with three factors, as many as the predictors, so the fit
                // should reach full least squares.
                if (nipals == 0) G02.g02la(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, xb, yb, 1, xs, ys, 3, xr, yr, w, p, t, c, u, xcv, ycv, out f);
                else G02.g02lb(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, xb, yb, 1, xs, ys, 3, 500, 1e-12, xr, yr, w, p, t, c, u, xcv, ycv, out f);
                Assert.Equal(0, f);
                // numpy: leading left singular vector of Xs'Ys (scaled data), and X variance explained by factor 1
                Near(0.74169994, w[0, 0]); Near(0.66447014, w[1, 0]); Near(0.09143654, w[2, 0]); Near(62.7748869573, xcv[0]);
                // With all three factors, 100% of the X variance is explained, and score columns 0
                // and 1 must be orthogonal over all eight rows.
                Near(100, xcv[2]); Near(0, t[0, 0] * t[0, 1] + t[1, 0] * t[1, 1] + t[2, 0] * t[2, 1] + t[3, 0] * t[3, 1] + t[4, 0] * t[4, 1] + t[5, 0] * t[5, 1] + t[6, 0] * t[6, 1] + t[7, 0] * t[7, 1], 1e-8);
                double[,] b = new double[3, 2], ob = new double[4, 2], vip = new double[3, 1];
                // g02lc turns the loadings into coefficients; with orig = 1, ob is returned on the
                // original scale with the intercept in row 0, hence its 4 x 2 shape.
                G02.g02lc(3, 2, 3, 3, p, c, w, 1e-12, b, 1, xb, yb, 1, xs, ys, ob, 1, ycv, vip, out f);
                Assert.Equal(0, f);
                for (int j = 0; j < 4; j++) { Near(ols[j, 0], ob[j, 0]); Near(ols[j, 1], ob[j, 1]); }
                // The squared VIP values of the predictors sum to their number, here 3.
                Near(3, vip[0, 0] * vip[0, 0] + vip[1, 0] * vip[1, 0] + vip[2, 0] * vip[2, 0]);
                double[,] yh = new double[2, 2], yh2 = new double[2, 2], z = { { 1, 2, 0.5 }, { 2, 1, 1.5 } };
                // z repeats the first two rows of Px; the first call predicts from the
                // original-scale ob (flag 1), the second from the scaled b (flag -1), and both
                // must agree.
                G02.g02ld(3, 2, 1, xb, yb, 1, xs, ys, ob, 2, 3, new[] { 1, 1, 1 }, z, yh, out f);
                G02.g02ld(3, 2, -1, xb, yb, 1, xs, ys, b, 2, 3, new[] { 1, 1, 1 }, z, yh2, out f);
                Near(2.21772793, yh[0, 0]); Near(-0.60497073, yh[1, 1]); Near(yh[1, 0], yh2[1, 0]); Near(yh[0, 1], yh2[0, 1]);
            }
        }

        [Fact]
        public void PartialLeastSquares_Errors()
        {
            double[] v3 = new double[3], v2 = new double[2];
            double[,] m3 = new double[3, 3], m8 = new double[8, 3], c = new double[2, 3], y8 = new double[8, 2], ycv = new double[3, 2];
            // iscale = 0 is outside the allowed {-1, 1} and is expected to fail with code 1.
            ExampleRun.Fails(() => { G02.g02la(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, v3, v2, 0, v3, v2, 3, m8, y8, m3, m3, m8, c, m8, v3, ycv, out int f); return f; }, 1, "Constraint: iscale = -1 , 1.");
            // isx selects only 2 predictors while 3 are requested, so the call is expected to fail
            // with code 3.
            ExampleRun.Fails(() => { G02.g02lb(8, 3, Px, new[] { 1, 1, 0 }, 3, 2, Py, v3, v2, 1, v3, v2, 2, 100, 1e-8, m8, y8, m3, m3, m8, c, m8, v3, ycv, out int f); return f; }, 3, "sum( isx) = 2");
            // vipopt = 3 is not among 0, 1 or my = 2.
            ExampleRun.Fails(() => { G02.g02lc(3, 2, 3, 3, m3, c, m3, 1e-12, new double[3, 2], 1, v3, v2, 1, v3, v2, new double[4, 2], 3, ycv, new double[3, 3], out int f); return f; }, 1, "vipopt = 0 , 1 , my");
            // isz selects 2 variables but ip is 3.
            ExampleRun.Fails(() => { G02.g02ld(3, 2, 1, v3, v2, 1, v3, v2, new double[4, 2], 2, 3, new[] { 1, 1, 0 }, new double[2, 3], new double[2, 2], out int f); return f; }, 3, "isz equal to 1 is not ip");
        }
        /// <summary>
        /// Returns a new array on each call, so every routine gets its own design with a constant
        /// column and x = 1..8.
        /// </summary>
        static double[,] Rx() { var x = new double[8, 2]; for (int i = 0; i < 8; i++) { x[i, 0] = 1; x[i, 1] = i + 1; } return x; }
        /// <summary>
        /// The last value, 30, breaks the roughly 2x trend of the others and acts as the outlier.
        /// </summary>
        static readonly double[] Ry = { 1.9, 4.2, 5.8, 8.1, 10.2, 11.9, 14.1, 30.0 };
        /// <summary>
        /// Huber psi clipped at ±1.5, the same constant passed as 1.5 to g02ha and g02hd below.
        /// </summary>
        static double Huber(double t) => Math.Max(-1.5, Math.Min(1.5, t));

        [Fact]
        public void RobustRegression_EstimatesWeightsAndCovariance()
        {
            double[] th = new double[2], rs = new double[8], wgt = new double[8], st = new double[4];
            double[,] c = new double[2, 2];
            // Passed by ref; with sigma held fixed it stays at 1, so the first fit is plain least
            // squares.
            double sigma = 1;
            // psi(t) = t, sigma fixed 1: least squares; numpy: b (-3.50714286, 3.17380952), s^2 (X'X)^-1 and its correlation
            G02.g02ha(0, 0, 0, 1, 8, 2, Rx(), Ry, 0, 0, 0, 0, 0, 0, th, ref sigma, c, rs, wgt, 1e-8, 50, 0, st, out int f);
            Assert.Equal(0, f);
            // c[1, 0] is checked against a correlation while c[0, 0] and c[1, 1] are variances.
            Near(-3.50714286, th[0]); Near(3.17380952, th[1]); Near(11.4432454649, c[0, 0]); Near(0.448754724, c[1, 1]); Near(-0.89113278868, c[1, 0]);
            // Huber psi, MAD scale: the estimating equations sum psi(r/sigma) x = 0 hold and sigma = median|r|/0.6745
            G02.g02ha(0, 1, 1, 1, 8, 2, Rx(), Ry, 1.5, 0, 0, 0, 0, 0, th, ref sigma, c, rs, wgt, 1e-10, 200, 0, st, out f);
            Assert.Equal(0, f);
            double e0 = 0, e1 = 0;
            // Sums psi(r/sigma) times each design column: the constant (1) for e0 and x = i + 1
            // for e1.
            for (int i = 0; i < 8; i++) { e0 += Huber(rs[i] / sigma); e1 += Huber(rs[i] / sigma) * (i + 1); }
            Near(0, e0, 1e-7); Near(0, e1, 1e-7);
            double[] ar = new double[8];
            for (int i = 0; i < 8; i++) ar[i] = Math.Abs(rs[i]);
            // With eight values the median is the mean of sorted entries 3 and 4, divided by
            // 0.6745 for the MAD scale.
            Array.Sort(ar); Near((ar[3] + ar[4]) / 2 / 0.6745, sigma);
            // The slope drops from the least-squares 3.17 to about 2, because the outlier is
            // down-weighted.
            Assert.InRange(th[1], 1.9, 2.3);
            // the same fit with the user's psi (sigma fixed) and its covariance from the user's psi and psi'
            double[] th2 = { 0, 0 }, rs2 = new double[8], ones = { 1, 1, 1, 1, 1, 1, 1, 1 };
            // s2 starts at the Huber sigma so that g02hd, holding sigma fixed, reproduces the same
            // fit.
            double s2 = sigma;
            G02.g02hd(t => t * t / 2, Huber, 1, 0.5, 0, 0, 8, 2, Rx(), Ry, ones, th2, out int k, ref s2, rs2, 1e-10, 1e-10, 200, 0, out int nit, out f);
            // k is checked as 2, the number of parameters in the design.
            Assert.Equal(0, f); Assert.Equal(2, k); Near(th[0], th2[0], 1e-6); Near(th[1], th2[1], 1e-6);
            double[,] c2 = new double[2, 2];
            // The Huber derivative is 1 inside |t| <= 1.5 and 0 outside.
            G02.g02hf(Huber, t => Math.Abs(t) <= 1.5 ? 1 : 0, 0, 1, sigma, 8, 2, Rx(), rs2, ones, c2, new double[8], new double[8], out f);
            Assert.Equal(0, f); Near(c[0, 0], c2[0, 0], 1e-6); Near(c[1, 1], c2[1, 1], 1e-6);
            // weights with u = 1: (1/n) sum (Ax)(Ax)' = I, so z_i^2 = n h_ii (numpy leverages: 3.3333, 2.1905, ...)
            double[] a = { 1, 0, 1 }, z = new double[8];
            // With u = 1 every z_i^2 equals n h_ii; for x = 1, h = 1/8 + (1 - 4.5)^2/42 = 0.41667,
            // times 8 gives 3.3333.
            G02.g02hb(t => 1.0, 8, 2, Rx(), a, z, 0.9, 0.9, 1e-10, 200, 0, out nit, out f);
            Assert.Equal(0, f); Near(3.33333333, z[0] * z[0]); Near(2.19047619, z[6] * z[6]); Near(1.04761905, z[3] * z[3]);
        }

        [Fact]
        public void RobustCovariance_UnitWeightsGiveSampleCovariance()
        {
            // numpy: mean (3.5, 4.9166667), cov with divisor n [[2.9166667, 3.3083333], [., 4.0180556]]
            double[,] x = { { 1, 2 }, { 2, 3.5 }, { 3, 3.9 }, { 4, 6.2 }, { 5, 5.8 }, { 6, 8.1 } };
            // kind selects g02hk, g02hl or g02hm; each gets the same data and expected values.
            for (int kind = 0; kind < 3; kind++)
            {
                // cov is the packed lower triangle: [0] var of column 1, [1] their covariance, [2]
                // var of column 2.
                double[] cov = new double[3], th = new double[2], a = new double[3], wt = new double[6];
                int nit, f;
                // eps = 0 means no contamination, so the estimate reduces to the sample mean and
                // the n-divisor covariance.
                if (kind == 0) G02.g02hk(6, 2, x, 0, cov, th, 100, 0, 1e-10, out nit, out f);
                else if (kind == 1) G02.g02hl((double t, out double u, out double ud, out double w, out double wd) => { u = w = 1; ud = wd = 0; }, 0, 6, 2, x, cov, a, wt, th, 0.9, 0.9, 200, 0, 1e-10, out nit, out f);
                else G02.g02hm((double t, out double u, out double w) => { u = w = 1; }, 0, 6, 2, x, cov, a, wt, th, 0.9, 0.9, 200, 0, 1e-10, out nit, out f);
                Assert.Equal(0, f);
                Near(3.5, th[0]); Near(4.91666667, th[1]); Near(2.91666667, cov[0]); Near(3.30833333, cov[1]); Near(4.01805556, cov[2]);
            }
            // with contamination eps the gross outlier is down-weighted: the mean of column 2 moves towards the rest
            double[,] x2 = new double[12, 2];
            // Column 2 follows i + 1 with offsets of -0.5, 0 and +0.5 in a repeating cycle.
            for (int i = 0; i < 12; i++) { x2[i, 0] = i + 1; x2[i, 1] = i + 1 + (i % 3 - 1) * 0.5; }
            // Replacing the last value with 80 raises the plain mean to (65.5 + 80)/12 = 12.125.
            x2[11, 1] = 80;
            double[] cv = new double[3], t2 = new double[2];
            G02.g02hk(12, 2, x2, 0.2, cv, t2, 200, 0, 1e-8, out int n2, out int f2);
            Assert.Equal(0, f2); Assert.InRange(t2[1], 5, 9); // the plain mean is 12.125
        }

        [Fact]
        public void Robust_Errors()
        {
            double[] v2 = new double[2], v8 = new double[8], v3 = new double[3], v6 = new double[6];
            double s = 1;
            double[,] c = new double[2, 2], x6 = { { 1, 2 }, { 2, 3.5 }, { 3, 3.9 }, { 4, 6.2 }, { 5, 5.8 }, { 6, 8.1 } };
            // ipsi = 7 is not a valid choice and is expected to fail with code 2.
            ExampleRun.Fails(() => { G02.g02ha(0, 7, 0, 1, 8, 2, Rx(), Ry, 1, 0, 0, 0, 0, 0, v2, ref s, c, v8, v8, 1e-8, 50, 0, new double[4], out int f); return f; }, 2, "ipsi does not have a valid value: ipsi = 7");
            // The first of the two bounds that were 0.9 in the success test is 0 here, which
            // triggers the bl > 0.0 check.
            ExampleRun.Fails(() => { G02.g02hb(t => 1.0, 8, 2, Rx(), new double[] { 1, 0, 1 }, v8, 0, 1, 1e-8, 50, 0, out _, out int f); return f; }, 2, "bl > 0.0");
            // A chi function that returns -1 must be rejected with code 4.
            ExampleRun.Fails(() => { G02.g02hd(t => -1.0, Huber, 1, 0.5, 0, 1, 8, 2, Rx(), Ry, v8, new double[2], out _, ref s, v8, 1e-8, 1e-8, 50, 0, out _, out int f); return f; }, 4, "Value given by chi function < 0");
            // eps = 1 is outside the allowed range.
            ExampleRun.Fails(() => { G02.g02hk(6, 2, x6, 1, v3, v2, 50, 0, 1e-8, out _, out int f); return f; }, 1, "eps >= 1.0");
            // A weight function whose u is negative is rejected with code 4.
            ExampleRun.Fails(() => { G02.g02hm((double t, out double u, out double w) => { u = -1; w = 1; }, 0, 6, 2, x6, v3, v3, v6, v2, 0.9, 0.9, 50, 0, 1e-8, out _, out int f); return f; }, 4, "u value returned by ucv < 0.0");
        }
        /// <summary>
        /// Column 0 holds the responses, and column 1 holds the group level i/4 + 1; for example,
        /// row 5 takes 13.1 from group 2.
        /// </summary>
        static double[,] Oneway()
        {
            double[,] y = { { 9.8, 10.4, 11.1, 10.2 }, { 12.5, 13.1, 12.2, 13.6 }, { 8.9, 9.6, 8.1, 9.2 } }, d = new double[12, 2];
            for (int i = 0; i < 12; i++) { d[i, 0] = y[i / 4, i % 4]; d[i, 1] = i / 4 + 1; }
            return d;
        }

        [Fact]
        public void MixedModel_BalancedOneWayMatchesAnova()
        {
            // random group intercepts, 3 groups of 4: REML sigma_a^2 = (MSB - MSW)/4, ML ((1 - 1/3) MSB - MSW)/4, both
            // sigma^2 = MSW (ANOVA by hand/numpy); -2 log likelihoods and BLUPs (numpy, dense V)
            double[] g = { -1, 0 }, b = new double[4], se = new double[4];
            // Group means 10.375, 12.85 and 8.95 give MSB = 15.5775, so (15.5775 - 0.36306)/4 =
            // 3.8036 is the REML group variance; the grand mean 10.725 is b[0].
            G02.g02ja(12, 2, Oneway(), new[] { 1, 3 }, 1, 0, 0, new int[0], 1, 0, new int[0], 0, new int[0], 1, 2, g, out int nff, out int nrf, out int df, out double reml, b, se, 500, 1e-12, out int warn, out int f);
            Assert.Equal(0, f); Assert.Equal(1, nff); Assert.Equal(3, nrf); Assert.Equal(11, df);
            Near(3.80361111, g[0], 1e-5); Near(0.36305556, g[1], 1e-5); Near(30.0744148138, reml, 1e-7); Near(10.725, b[0], 1e-7);
            // The BLUP shrinks the group deviation: -0.35 times 15.2144/15.5775 gives -0.3418.
            Near(-0.34184276, b[1], 1e-5); Near(2.07547389, b[2], 1e-5); Near(Math.Sqrt((4 * 3.80361111 + 0.36305556) / 12), se[0], 1e-5); // var of the mean (4 sa + se)/12
            // g02ja overwrote g, so it is reset before the ML fit.
            g = new double[] { -1, 0 };
            G02.g02jb(12, 2, Oneway(), new[] { 1, 3 }, 1, 0, 0, new int[0], 1, 0, new int[0], 0, new int[0], 1, 2, g, out nff, out nrf, out df, out double ml, b, se, 500, 1e-12, out warn, out f);
            // The ML variance is (2/3 × 15.5775 - 0.36306)/4 = 2.5055, smaller than the REML
            // value.
            Assert.Equal(0, f); Near(2.50548611, g[0], 1e-5); Near(0.36305556, g[1], 1e-5); Near(31.9568174715, ml, 1e-7);
        }

        [Fact]
        public void MixedModel_Errors()
        {
            double[] g = { -1, 0 };
            // Only 2 iterations are allowed, too few to converge, so the call is expected to fail
            // with code 4.
            ExampleRun.Fails(() => { G02.g02ja(12, 2, Oneway(), new[] { 1, 3 }, 1, 0, 0, new int[0], 1, 0, new int[0], 0, new int[0], 1, 2, g, out _, out _, out _, out _, new double[4], new double[4], 2, 1e-12, out _, out int f); return f; }, 4, "failed to converge in maxit iterations:\n maxit = 2");
            // Changing the fifth argument from 1 to 5 is expected to fail with code 1.
            ExampleRun.Fails(() => { G02.g02jb(12, 2, Oneway(), new[] { 1, 3 }, 5, 0, 0, new int[0], 1, 0, new int[0], 0, new int[0], 1, 2, g, out _, out _, out _, out _, new double[4], new double[4], 50, 1e-8, out _, out int f); return f; }, 1, "returned with ifail = 1");
        }
    }
}
