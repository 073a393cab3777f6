using System;
using System.Text;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G02 calls that no example reaches (nearest correlation, correlation variants, regression from
    /// correlations, more GLMs, ridge) through their public wrappers, against values computed elsewhere
    /// (numpy/scipy, written down) or identities, then the wrappers' error paths.</summary>
    public class G02MoreTests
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

        static double[,] X5() => new double[,] { { 1, 2, 3 }, { 2, 4, 1 }, { 3, 5, 4 }, { 4, 4, 2 }, { 5, 7, 6 } };

        [Fact]
        public void CorrelationVariants_MatchNumpy()
        {
            // numpy: means (3, 4.4, 3.2); SSP about the mean [[10,10,7],[10,13.2,9.6],[7,9.6,14.8]]; corrcoef;
            // x'x [[55,76,55],[76,110,80],[55,80,66]]; without row 2, corrcoef(0,1) 0.89073374, (0,2) 0.48571429.
            double[,] x = X5(), s = new double[3, 3], r = new double[3, 3], c = new double[3, 3];
            double[] xb = new double[3], sd = new double[3];
            G02.g02ba(5, 3, x, xb, sd, s, r, out int f);
            Assert.Equal(0, f);
            Near(4.4, xb[1]); Near(1.81659021, sd[1]); Near(9.6, s[1, 2]); Near(0.87038828, r[0, 1]); Near(0.57539646, r[2, 0]);
            G02.g02bd(5, 3, x, xb, sd, s, r, out f);
            Near(76, s[0, 1]); Near(0.91287093, r[0, 2]);
            G02.g02bg(5, 3, x, 2, new[] { 3, 1 }, xb, sd, s, r, out f);
            Near(3.2, xb[0]); Near(14.8, s[0, 0]); Near(0.57539646, r[0, 1]);
            G02.g02bk(5, 3, x, 2, new[] { 3, 1 }, xb, sd, s, r, out f);
            Near(55, s[0, 1]); Near(0.91287093, r[1, 0]);
            // x[1,1] missing: casewise drops row 2; pairwise only from the pairs with variable 2
            x[1, 1] = -1;
            int[] miss = { 0, 1, 0 };
            double[] xm = { 0, -1, 0 };
            G02.g02bb(5, 3, x, miss, xm, xb, sd, s, r, out int nc, out f);
            Assert.Equal(4, nc); Near(0.48571429, r[0, 2]); Near(0.89073374, r[0, 1]);
            G02.g02bc(5, 3, x, miss, xm, xb, sd, s, r, out nc, c, out f);
            Near(0.57539646, r[0, 2]); Near(0.89073374, r[0, 1]); Assert.Equal(4, c[1, 0]); Assert.Equal(5, c[0, 2]); Near(7, s[0, 2]);
            G02.g02be(5, 3, x, miss, xm, xb, sd, s, r, out nc, out f);
            Near(68, s[0, 1]);
            G02.g02bf(5, 3, x, miss, xm, xb, sd, s, r, out nc, c, out f);
            Near(55, s[0, 2]); Near(76, s[1, 2]); Assert.Equal(4, c[2, 1]);
            G02.g02bh(5, 3, x, miss, new double[] { 0, 0, 0 }, 1, 2, new[] { 1, 2 }, xb, sd, s, r, out nc, out f);
            Near(0.89073374, r[0, 1]);
            G02.g02bj(5, 3, x, miss, xm, 2, new[] { 1, 3 }, xb, sd, s, r, out nc, c, out f);
            Near(0.57539646, r[0, 1]); Assert.Equal(5, c[0, 1]);
            Assert.Equal(0, f);
        }

        [Fact]
        public void CorrelationVariantArguments_GiveConstraintMessages()
        {
            Fails(() => { G02.g02ba(1, 2, new double[1, 2], new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                1, "On entry, n = 1.\n Constraint: n >= 2.");
            Fails(() => { G02.g02bg(5, 3, X5(), 2, new[] { 1, 4 }, new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                4, "kvar[(I_vardef)-1] = 4");
            double[,] x = X5();
            x[0, 0] = x[1, 0] = x[2, 0] = x[3, 0] = 9;
            Fails(() => { G02.g02bb(5, 3, x, new[] { 1, 0, 0 }, new double[3] { 9, 0, 0 }, new double[3], new double[3], new double[3, 3], new double[3, 3], out _, out int f); return f; },
                5, "only one case remained");
        }
            [Fact]
        public void RegressionFromCorrelations_MatchesLeastSquares()
        {
            // numpy lstsq of column 3 on columns 1, 2 of X5: with constant b = (-0.0375, -0.1125, 0.8125),
            // se (2.58225616, 1.26734836, 1.10308516), rss 7.7875; through the origin b = (-0.10948905, 0.80291971),
            // se (1.02089802, 0.72188391), rss 7.78832117.
            double[,] x = X5(), s = new double[3, 3], r = new double[3, 3], coef = new double[2, 3], ri = new double[2, 2], c = new double[2, 2];
            double[] xb = new double[3], sd = new double[3], res = new double[21], con = new double[3];
            G02.g02ba(5, 3, x, xb, sd, s, r, out int f);
            G02.g02cg(5, 3, 2, xb, s, r, res, coef, con, ri, c, out f);
            Assert.Equal(0, f);
            Near(-0.1125, coef[0, 0]); Near(0.8125, coef[1, 0]); Near(1.26734836, coef[0, 1]); Near(-0.0375, con[0]); Near(2.58225616, con[1]);
            Near(7.7875, res[4]); Near(1 - 7.7875 / 14.8, res[9]);
            Near(1, ri[0, 0] * r[0, 0] + ri[0, 1] * r[1, 0]); Near(0, ri[1, 0] * r[0, 0] + ri[1, 1] * r[1, 0], 1e-9);
            G02.g02bd(5, 3, x, xb, sd, s, r, out f);
            G02.g02ch(5, 3, 2, s, r, res, coef, ri, c, out f);
            Near(-0.10948905, coef[0, 0]); Near(0.80291971, coef[1, 0]); Near(0.72188391, coef[1, 1]); Near(7.78832117, res[4]);
            // selecting and re-ordering variables 3, 1 of the about-mean matrices gives their sub-block
            G02.g02ba(5, 3, x, xb, sd, s, r, out f);
            double[,] s2 = new double[2, 2], r2 = new double[2, 2];
            double[] xb2 = new double[2], sd2 = new double[2];
            G02.g02ce(3, xb, sd, s, r, 2, new[] { 3, 1 }, xb2, sd2, s2, r2, out f);
            Assert.Equal(new[] { 3.2, 3 }, xb2); Near(7, s2[0, 1]); Near(0.57539646, r2[1, 0]);
            G02.g02cf(3, new[] { 3, 1, 2 }, xb, sd, s, r, out f);
            Assert.Equal(new[] { 3.2, 3, 4.4 }, xb); Near(14.8, s[0, 0]); Near(9.6, s[0, 2]); Near(0.87038828, r[1, 2]);
            // through the origin with a missing x: b = (2 + 8 + 21 + 32) / 30
            G02.g02cd(5, new[] { 1.0, 2, 3, 4, 99 }, new[] { 2.0, 4, 7, 8, 5 }, 99, -1, res, out f);
            Assert.Equal(0, f); Near(2.1, res[5]); Assert.Equal(4, res[20]);
        }

        [Fact]
        public void RegressionFromCorrelationArguments_GiveConstraintMessages()
        {
            Fails(() => { G02.g02cg(3, 3, 2, new double[3], new double[3, 3], new double[3, 3], new double[13], new double[2, 3], new double[3], new double[2, 2], new double[2, 2], out int f); return f; },
                3, "On entry, n = 3 and k1 = 3.\n Constraint: n > k1.");
            Fails(() => { G02.g02ch(5, 3, 2, new double[3, 3], new double[3, 3], new double[13], new double[2, 3], new double[2, 2], new double[2, 2], out int f); return f; },
                5, "partition of rz which requires inversion is\nnot positive definite.");
            Fails(() => { G02.g02cf(2, new[] { 1, 1 }, new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                4, "no one-to-one correspondence");
            Fails(() => { G02.g02cd(3, new[] { 1.0, 2, 3 }, new[] { 1.0, 1, 1 }, 3, 1, new double[21], out int f); return f; },
                2, "fewer than two cases remained");
        }
    }
}
