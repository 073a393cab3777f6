using System;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G13 ARIMA, exponential smoothing and transfer-function calls through their public wrappers, then their error paths.</summary>
    public class G13ArimaTests
    {
        static void Near(double[] want, double[] got, double tol)
        {
            Assert.True(got.Length >= want.Length, "too few values");
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        [Fact]
        public void G13AU_GroupedDifferencesSumsAndMeans()
        {
            double[] z = { 1, 5, 3, 2, 8, 4 }, y = new double[2], mean = new double[2];
            int ifail;
            G13.g13au(6, z, 3, 2, "M", y, mean, out ifail);
            Assert.Equal(0, ifail);
            Near(new double[] { 2, 2 }, y, 1e-12);   // last less first of each group
            G13.g13au(6, z, 3, 2, "A", y, mean, out ifail);
            Near(new double[] { 9, 14 }, y, 1e-12);
            Near(new double[] { 3, 14.0 / 3 }, mean, 1e-12);
            G13.g13au(6, z, 3, 2, "G", y, mean, out ifail);
            Near(new double[] { Math.Pow(15, 1.0 / 3), 4 }, mean, 1e-12);
            string output = ExampleRun.Capture(() => G13.g13au(6, z, 1, 6, "M", y, mean, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("On entry, m = 1.\n Constraint: m >= 2.", output);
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
            Near(new double[] { 8, 4 }, new[] { dv, ad }, 1e-12);
            Near(new double[] { 12, 12 }, fv, 1e-12);
            Near(new[] { Math.Sqrt(8.0 / 3), Math.Sqrt(8.0 / 3 * 1.25) }, fse, 1e-12);
            // Additive Holt-Winters (p 4, initial values from the first 8): 12 values at once, or 9 then 3 from r.
            double[] y = { 5, 9, 7, 3, 6, 10, 8, 4, 7, 11, 10, 5 }, pr = { 0.3, 0.2, 0.4, 0.9 }, init = new double[6];
            double[] f1 = new double[4], s1 = new double[4], f2 = new double[4], s2 = new double[4], r2 = new double[20];
            G13.g13am(2, 4, 4, pr, 12, y, 8, init, 4, f1, s1, new double[12], new double[12], out double dv1, out ad, r, out ifail);
            G13.g13am(2, 4, 4, pr, 9, y, 8, init, 0, f2, s2, new double[9], new double[9], out dv, out ad, r2, out ifail);
            G13.g13am(1, 4, 4, pr, 3, y.Skip(9).ToArray(), 8, init, 4, f2, s2, new double[3], new double[3], out dv, out ad, r2, out ifail);
            Assert.Equal(0, ifail);
            Near(f1, f2, 1e-10);
            Near(s1, s2, 1e-10);
            Assert.Equal(dv1, dv, 10);
            Assert.True(f1[1] > f1[0] && f1[1] > f1[3]);   // the season's peak stays second
            string output = ExampleRun.Capture(() => G13.g13am(0, 5, 4, pr, 3, new double[] { 1, -1, 2 }, 0, init, 0, fv, fse, yhat, res, out dv, out ad, r, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("multiplicative Holt", output);
            output = ExampleRun.Capture(() => G13.g13am(0, 3, 1, new[] { 0.5, 1.5, 0.9 }, 3, y, 0, init, 0, fv, fse, yhat, res, out dv, out ad, r, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("param[(2)-1] = 1.5.\n Constraint: 0.0 <= param[(2)-1] <= 1.0.", output);
        }
    }
}
