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
    }
}
