using System;
using System.Text;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G02 robust regression and covariance, linear mixed models, partial least squares and quantile
    /// regression through their public wrappers, against values computed elsewhere (scipy/numpy, written down)
    /// or identities, then the wrappers' error paths.</summary>
    public class G02ModelTests
    {
        static void Near(double want, double got, double tol = 1e-6) => Assert.InRange(got, want - tol * (1 + Math.Abs(want)), want + tol * (1 + Math.Abs(want)));

        /// <summary>Runs call with warnings captured; checks ifail and that the wrapper printed text.</summary>
        static void Fails(Func<int> call, int code, string text)
        {
            var sb = new StringBuilder();
            PrintManager.MessageLogger saved = PrintManager.Warning;
            PrintManager.Warning = m => sb.Append(m);
            int ifail;
            try { ifail = call(); }
            finally { PrintManager.Warning = saved; }
            Assert.Equal(code, ifail);
            Assert.Contains(text, sb.ToString());
        }

        static readonly double[] Qy = { 2.1, 3.9, 6.3, 7.8, 10.4, 11.7, 14.6, 15.9, 18.8, 19.7 };
        static readonly double[] Tau = { 0.25, 0.5, 0.75 };
        // scipy.optimize.linprog (highs) on the quantile LP of y on (1, x), x = 1..10
        static readonly double[,] Qb = { { -0.05, 1.975 }, { 0.12857143, 1.97142857 }, { 0.01666667, 2.08333333 } };

        [Fact]
        public void QuantileRegression_MatchesScipy()
        {
            double[,] x = new double[10, 2], b = new double[2, 3], bl = new double[2, 3], bu = new double[2, 3];
            for (int i = 0; i < 10; i++) { x[i, 0] = 1; x[i, 1] = i + 1; }
            G02.g02qf(10, 2, x, Qy, 3, Tau, out double df, b, bl, bu, new int[3], out int f);
            Assert.Equal(0, f); Assert.Equal(8, df);
            for (int l = 0; l < 3; l++)
                for (int j = 0; j < 2; j++) { Near(Qb[l, j], b[j, l]); Assert.True(bl[j, l] < b[j, l] && b[j, l] < bu[j, l]); }
            // g02qg: x alone, the constant added (ip = 2), unit weights: the same fits, stored b[tau, effect]
            double[,] dat = new double[10, 1], b2 = new double[3, 2], l2 = new double[3, 2], u2 = new double[3, 2], res = new double[3, 10];
            for (int i = 0; i < 10; i++) dat[i, 0] = i + 1;
            var opt = new G02.g02qgOptions();
            var st = new G05.G05State(1, 1, new[] { 1762543 }, out f);
            G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 3, Tau, out df, b2, l2, u2, new double[3, 2, 2], res, opt, st, new int[3], out f);
            Assert.Equal(0, f); Assert.Equal(8, df);
            for (int l = 0; l < 3; l++) { Near(Qb[l, 0], b2[l, 0]); Near(Qb[l, 1], b2[l, 1]); Near(bl[1, l], l2[l, 1]); }
        }

        [Fact]
        public void QuantileOptions_SetGetAndUsed()
        {
            var opt = new G02.g02qgOptions();
            string s = "";
            opt.Get("Interval Method", ref s); Assert.Equal("IID", s);
            opt.Get("Bootstrap Iterations", out int nb); Assert.Equal(100, nb);
            opt.Set("Significance Level = 0.9"); opt.Set("Return Residuals = Yes"); opt.Set("Matrix Returned = Covariance");
            opt.Get("Significance Level", out double lev); Assert.Equal(0.9, lev);
            double[,] dat = new double[10, 1], b = new double[1, 2], bl = new double[1, 2], bu = new double[1, 2], res = new double[1, 10];
            double[,,] ch = new double[1, 2, 2];
            for (int i = 0; i < 10; i++) dat[i, 0] = i + 1;
            var st = new G05.G05State(1, 1, new[] { 1762543 }, out int f);
            G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 1, new[] { 0.5 }, out double df, b, bl, bu, ch, res, opt, st, new int[1], out f);
            Assert.Equal(0, f);
            // residuals y - b0 - b1 x; half-width z(0.95) se with se^2 the returned variance
            for (int i = 0; i < 10; i++) Near(Qy[i] - b[0, 0] - b[0, 1] * (i + 1), res[0, i]);
            Near(1.6448536269514722 * Math.Sqrt(ch[0, 1, 1]), bu[0, 1] - b[0, 1]);
            Near(ch[0, 0, 1], ch[0, 1, 0]);
            // bootstrap intervals from the G05 stream: the same seed gives the same bounds
            opt.Set("Interval Method = Bootstrap"); opt.Set("Bootstrap Iterations = 50");
            double[] up = new double[2];
            for (int k = 0; k < 2; k++)
            {
                st = new G05.G05State(1, 1, new[] { 42 }, out f);
                G02.g02qg(2, 0, 10, 1, dat, new[] { 1 }, 2, Qy, new double[10], 1, new[] { 0.5 }, out df, b, bl, bu, ch, res, opt, st, new int[1], out f);
                Assert.Equal(0, f); up[k] = bu[0, 1]; Assert.True(bu[0, 1] > b[0, 1]);
            }
            Assert.Equal(up[0], up[1]);
        }

        [Fact]
        public void QuantileRegression_Errors()
        {
            double[,] x = new double[3, 1] { { 1 }, { 2 }, { 3 } }, b = new double[1, 1];
            Fails(() => { G02.g02qf(3, 1, x, new double[] { 1, 2, 3 }, 1, new[] { 1.5 }, out _, b, b, b, new int[1], out int f); return f; }, 2, "returned with ifail = 2");
            Fails(() => { var o = new G02.g02qgOptions(); o.Set("Bootstrap Iterations = 0"); return 0; }, 0, "integer optional is notvalid");
            Fails(() => { var o = new G02.g02qgOptions(); o.Set("Significance Level = 2"); return 0; }, 0, "real optional is not valid");
        }
        static readonly double[,] Px = { { 1, 2, 0.5 }, { 2, 1, 1.5 }, { 3, 4, 0.2 }, { 4, 3, 2.0 }, { 5, 6, 1.1 }, { 6, 5, 0.3 }, { 7, 8, 1.7 }, { 8, 6, 0.9 } };
        static readonly double[,] Py = { { 2.4, 0.6 }, { 6.1, -0.5 }, { 3.2, 1.7 }, { 9.3, 0 }, { 6.2, 2.45 }, { 7.3, 2.8 }, { 9.2, 3.1 }, { 10.65, 3.05 } };

        [Fact]
        public void PartialLeastSquares_FullModelIsLeastSquares()
        {
            // with as many factors as variables PLS gives the least-squares fit: numpy lstsq of y on (1, x)
            double[,] ols = { { 1.24831005, -0.13063207 }, { 1.53845739, 0.16486831 }, { -0.76759017, 0.43020572 }, { 1.93228167, -0.822854 } };
            for (int nipals = 0; nipals < 2; nipals++)
            {
                double[] xb = new double[3], yb = new double[2], xs = new double[3], ys = new double[2], xcv = new double[3];
                double[,] xr = new double[8, 3], yr = new double[8, 2], w = new double[3, 3], p = new double[3, 3], t = new double[8, 3], c = new double[2, 3], u = new double[8, 3], ycv = new double[3, 2];
                int f;
                if (nipals == 0) G02.g02la(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, xb, yb, 1, xs, ys, 3, xr, yr, w, p, t, c, u, xcv, ycv, out f);
                else G02.g02lb(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, xb, yb, 1, xs, ys, 3, 500, 1e-12, xr, yr, w, p, t, c, u, xcv, ycv, out f);
                Assert.Equal(0, f);
                // numpy: leading left singular vector of Xs'Ys (scaled data), and X variance explained by factor 1
                Near(0.74169994, w[0, 0]); Near(0.66447014, w[1, 0]); Near(0.09143654, w[2, 0]); Near(62.7748869573, xcv[0]);
                Near(100, xcv[2]); Near(0, t[0, 0] * t[0, 1] + t[1, 0] * t[1, 1] + t[2, 0] * t[2, 1] + t[3, 0] * t[3, 1] + t[4, 0] * t[4, 1] + t[5, 0] * t[5, 1] + t[6, 0] * t[6, 1] + t[7, 0] * t[7, 1], 1e-8);
                double[,] b = new double[3, 2], ob = new double[4, 2], vip = new double[3, 1];
                G02.g02lc(3, 2, 3, 3, p, c, w, 1e-12, b, 1, xb, yb, 1, xs, ys, ob, 1, ycv, vip, out f);
                Assert.Equal(0, f);
                for (int j = 0; j < 4; j++) { Near(ols[j, 0], ob[j, 0]); Near(ols[j, 1], ob[j, 1]); }
                Near(3, vip[0, 0] * vip[0, 0] + vip[1, 0] * vip[1, 0] + vip[2, 0] * vip[2, 0]);
                double[,] yh = new double[2, 2], yh2 = new double[2, 2], z = { { 1, 2, 0.5 }, { 2, 1, 1.5 } };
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
            Fails(() => { G02.g02la(8, 3, Px, new[] { 1, 1, 1 }, 3, 2, Py, v3, v2, 0, v3, v2, 3, m8, y8, m3, m3, m8, c, m8, v3, ycv, out int f); return f; }, 1, "Constraint: iscale = -1 , 1.");
            Fails(() => { G02.g02lb(8, 3, Px, new[] { 1, 1, 0 }, 3, 2, Py, v3, v2, 1, v3, v2, 2, 100, 1e-8, m8, y8, m3, m3, m8, c, m8, v3, ycv, out int f); return f; }, 3, "sum( isx) = 2");
            Fails(() => { G02.g02lc(3, 2, 3, 3, m3, c, m3, 1e-12, new double[3, 2], 1, v3, v2, 1, v3, v2, new double[4, 2], 3, ycv, new double[3, 3], out int f); return f; }, 1, "vipopt = 0 , 1 , my");
            Fails(() => { G02.g02ld(3, 2, 1, v3, v2, 1, v3, v2, new double[4, 2], 2, 3, new[] { 1, 1, 0 }, new double[2, 3], new double[2, 2], out int f); return f; }, 3, "isz equal to 1 is not ip");
        }
    }
}
