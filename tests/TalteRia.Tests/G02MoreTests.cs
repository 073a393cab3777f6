/*
 * Exercises the G02 correlation, regression, GLM, ridge and nearest-correlation wrappers directly.
 * Each test fills caller-allocated output arrays and checks selected entries against fixed
 * reference numbers or algebraic identities. Near is the shared comparison, and X5 builds a new 5
 * by 3 data matrix on every call, so a test that edits its copy cannot affect another test.
 * Several tests pass the same output arrays through a chain of calls, so each call sees what the
 * previous one wrote, and some calls recompute matrices that an intervening call replaced. Every
 * error test hands ExampleRun.Fails a lambda that returns ifail, together with the expected code
 * and a message fragment.
 */
using System;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G02 calls that no example reaches (nearest correlation, correlation variants, regression from
    /// correlations, more GLMs, ridge) through their public wrappers, against values computed elsewhere
    /// (numpy/scipy, written down) or identities, then the wrappers' error paths.</summary>
    public class G02MoreTests
    {
        /// <summary>
        /// The band is tol * (1 + |want|) on each side, so it is absolute near zero and relative
        /// for large values: want 76 at 1e-6 allows about ±7.7e-5, while want 0 allows ±1e-6.
        /// </summary>
        static void Near(double want, double got, double tol = 1e-6) => Assert.InRange(got, want - tol * (1 + Math.Abs(want)), want + tol * (1 + Math.Abs(want)));

        /// <summary>
        /// Column sums are 15, 22 and 16 over 5 rows, which give the means 3, 4.4 and 3.2 used by
        /// the expected values below.
        /// </summary>
        static double[,] X5() => new double[,] { { 1, 2, 3 }, { 2, 4, 1 }, { 3, 5, 4 }, { 4, 4, 2 }, { 5, 7, 6 } };

        [Fact]
        public void CorrelationVariants_MatchNumpy()
        {
            // numpy: means (3, 4.4, 3.2); SSP about the mean [[10,10,7],[10,13.2,9.6],[7,9.6,14.8]]; corrcoef;
            // x'x [[55,76,55],[76,110,80],[55,80,66]]; without row 2, corrcoef(0,1) 0.89073374, (0,2) 0.48571429.
            double[,] x = X5(), s = new double[3, 3], r = new double[3, 3], c = new double[3, 3];
            double[] xb = new double[3], sd = new double[3];
            // sd is the SSP diagonal over n - 1: sqrt(13.2 / 4) = 1.81659; r[0,1] = 10 / sqrt(10 *
            // 13.2) = 0.87039; r[2,0] = 7 / sqrt(10 * 14.8) = 0.57540.
            G02.g02ba(5, 3, x, xb, sd, s, r, out int f);
            Assert.Equal(0, f);
            Near(4.4, xb[1]); Near(1.81659021, sd[1]); Near(9.6, s[1, 2]); Near(0.87038828, r[0, 1]); Near(0.57539646, r[2, 0]);
            // The about-zero variant fills s with raw cross products, so r[0,2] = 55 / sqrt(55 *
            // 66) = 0.91287.
            G02.g02bd(5, 3, x, xb, sd, s, r, out f);
            Near(76, s[0, 1]); Near(0.91287093, r[0, 2]);
            // kvar is 1-based and sets the output order, so {3, 1} puts variable 3 first: its mean
            // 3.2 and SSP 14.8 land at index 0, and r[0,1] is the (3, 1) correlation.
            G02.g02bg(5, 3, x, 2, new[] { 3, 1 }, xb, sd, s, r, out f);
            Near(3.2, xb[0]); Near(14.8, s[0, 0]); Near(0.57539646, r[0, 1]);
            // With the same selection about zero, s[0,1] is x3'x1 = 55 and r[1,0] matches the
            // full-matrix r[0,2] from g02bd.
            G02.g02bk(5, 3, x, 2, new[] { 3, 1 }, xb, sd, s, r, out f);
            Near(55, s[0, 1]); Near(0.91287093, r[1, 0]);
            // x[1,1] missing: casewise drops row 2; pairwise only from the pairs with variable 2
            x[1, 1] = -1;
            int[] miss = { 0, 1, 0 };
            double[] xm = { 0, -1, 0 };
            // nc reports the 4 cases left after the whole of row 2 is dropped, so every pair,
            // including (1, 3), loses that row.
            G02.g02bb(5, 3, x, miss, xm, xb, sd, s, r, out int nc, out f);
            Assert.Equal(4, nc); Near(0.48571429, r[0, 2]); Near(0.89073374, r[0, 1]);
            // Pairwise deletion drops row 2 only for pairs that involve variable 2. The (1, 3)
            // results keep their full-data values, and c counts the cases per pair: 4 for (2, 1)
            // and 5 for (1, 3).
            G02.g02bc(5, 3, x, miss, xm, xb, sd, s, r, out nc, c, out f);
            Near(0.57539646, r[0, 2]); Near(0.89073374, r[0, 1]); Assert.Equal(4, c[1, 0]); Assert.Equal(5, c[0, 2]); Near(7, s[0, 2]);
            // Removing row 2 from x1'x2 = 76 takes away its product 2 * 4 = 8, which leaves 68.
            G02.g02be(5, 3, x, miss, xm, xb, sd, s, r, out nc, out f);
            Near(68, s[0, 1]);
            // x2'x3 loses row 2's product 4 * 1 = 4 (80 becomes 76), while x1'x3 keeps all five
            // rows (55).
            G02.g02bf(5, 3, x, miss, xm, xb, sd, s, r, out nc, c, out f);
            Near(55, s[0, 2]); Near(76, s[1, 2]); Assert.Equal(4, c[2, 1]);
            // The call selects variables 1 and 2, and the result is expected to equal the casewise
            // about-mean value already asserted for g02bb.
            G02.g02bh(5, 3, x, miss, new double[] { 0, 0, 0 }, 1, 2, new[] { 1, 2 }, xb, sd, s, r, out nc, out f);
            Near(0.89073374, r[0, 1]);
            // The pair (1, 3) has no missing value, so its correlation and its count of 5 equal
            // the full-data results.
            G02.g02bj(5, 3, x, miss, xm, 2, new[] { 1, 3 }, xb, sd, s, r, out nc, c, out f);
            Near(0.57539646, r[0, 1]); Assert.Equal(5, c[0, 1]);
            Assert.Equal(0, f);
        }

        [Fact]
        public void CorrelationVariantArguments_GiveConstraintMessages()
        {
            // n = 1 is below the minimum of 2 cases.
            ExampleRun.Fails(() => { G02.g02ba(1, 2, new double[1, 2], new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                1, "On entry, n = 1.\n Constraint: n >= 2.");
            // Index 4 is outside the 1..m range for m = 3, and ifail 4 is expected.
            ExampleRun.Fails(() => { G02.g02bg(5, 3, X5(), 2, new[] { 1, 4 }, new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                4, "kvar[(I_vardef)-1] = 4");
            double[,] x = X5();
            // Rows 1 to 4 of column 1 are set to 9, which is variable 1's missing code, so
            // casewise deletion leaves only row 5 and ifail 5 is expected.
            x[0, 0] = x[1, 0] = x[2, 0] = x[3, 0] = 9;
            ExampleRun.Fails(() => { G02.g02bb(5, 3, x, new[] { 1, 0, 0 }, new double[3] { 9, 0, 0 }, new double[3], new double[3], new double[3, 3], new double[3, 3], out _, out int f); return f; },
                5, "only one case remained");
        }
            [Fact]
        public void RegressionFromCorrelations_MatchesLeastSquares()
        {
            // numpy lstsq of column 3 on columns 1, 2 of X5: with constant b = (-0.0375, -0.1125, 0.8125),
            // se (2.58225616, 1.26734836, 1.10308516), rss 7.7875; through the origin b = (-0.10948905, 0.80291971),
            // se (1.02089802, 0.72188391), rss 7.78832117.
            double[,] x = X5(), s = new double[3, 3], r = new double[3, 3], coef = new double[2, 3], ri = new double[2, 2], c = new double[2, 2];
            // res holds the summary statistics, and the indices read below are 4 for the residual
            // sum of squares, 9 for R squared, 5 for the slope and 20 for the case count.
            double[] xb = new double[3], sd = new double[3], res = new double[21], con = new double[3];
            G02.g02ba(5, 3, x, xb, sd, s, r, out int f);
            // The regression works from the about-mean results of g02ba alone and does not see the
            // raw data. Column 0 of coef holds estimates and column 1 their standard errors, and
            // con holds the constant and its se.
            G02.g02cg(5, 3, 2, xb, s, r, res, coef, con, ri, c, out f);
            Assert.Equal(0, f);
            Near(-0.1125, coef[0, 0]); Near(0.8125, coef[1, 0]); Near(1.26734836, coef[0, 1]); Near(-0.0375, con[0]); Near(2.58225616, con[1]);
            // R squared is 1 - rss / S_yy, where S_yy = 14.8 is the SSP of variable 3.
            Near(7.7875, res[4]); Near(1 - 7.7875 / 14.8, res[9]);
            // Row i of ri times column 0 of r's 2 by 2 predictor block must give the identity's
            // column 0 (1, 0), which checks that ri inverts that block.
            Near(1, ri[0, 0] * r[0, 0] + ri[0, 1] * r[1, 0]); Near(0, ri[1, 0] * r[0, 0] + ri[1, 1] * r[1, 0], 1e-9);
            G02.g02bd(5, 3, x, xb, sd, s, r, out f);
            // g02bd has just replaced s and r with raw cross products, which is the input the
            // no-constant regression needs.
            G02.g02ch(5, 3, 2, s, r, res, coef, ri, c, out f);
            Near(-0.10948905, coef[0, 0]); Near(0.80291971, coef[1, 0]); Near(0.72188391, coef[1, 1]); Near(7.78832117, res[4]);
            // selecting and re-ordering variables 3, 1 of the about-mean matrices gives their sub-block
            G02.g02ba(5, 3, x, xb, sd, s, r, out f);
            double[,] s2 = new double[2, 2], r2 = new double[2, 2];
            double[] xb2 = new double[2], sd2 = new double[2];
            G02.g02ce(3, xb, sd, s, r, 2, new[] { 3, 1 }, xb2, sd2, s2, r2, out f);
            // The selection copies entries without arithmetic, so the means can be compared
            // exactly: the (3, 1) SSP is 7 and the correlation 0.57540.
            Assert.Equal(new[] { 3.2, 3 }, xb2); Near(7, s2[0, 1]); Near(0.57539646, r2[1, 0]);
            // This call permutes xb, sd, s and r in place, so afterwards index 0 is variable 3,
            // index 1 is variable 1 and index 2 is variable 2; s[0,2] is then the (3, 2) SSP of
            // 9.6.
            G02.g02cf(3, new[] { 3, 1, 2 }, xb, sd, s, r, out f);
            Assert.Equal(new[] { 3.2, 3, 4.4 }, xb); Near(14.8, s[0, 0]); Near(9.6, s[0, 2]); Near(0.87038828, r[1, 2]);
            // through the origin with a missing x: b = (2 + 8 + 21 + 32) / 30
            G02.g02cd(5, new[] { 1.0, 2, 3, 4, 99 }, new[] { 2.0, 4, 7, 8, 5 }, 99, -1, res, out f);
            Assert.Equal(0, f); Near(2.1, res[5]); Assert.Equal(4, res[20]);
        }

        [Fact]
        public void RegressionFromCorrelationArguments_GiveConstraintMessages()
        {
            // With k1 = 3 and n = 3 there are too few cases for the regression.
            ExampleRun.Fails(() => { G02.g02cg(3, 3, 2, new double[3], new double[3, 3], new double[3, 3], new double[13], new double[2, 3], new double[3], new double[2, 2], new double[2, 2], out int f); return f; },
                3, "On entry, n = 3 and k1 = 3.\n Constraint: n > k1.");
            // All-zero matrices make the partition that must be inverted singular, so ifail 5 is
            // expected.
            ExampleRun.Fails(() => { G02.g02ch(5, 3, 2, new double[3, 3], new double[3, 3], new double[13], new double[2, 3], new double[2, 2], new double[2, 2], out int f); return f; },
                5, "partition of rz which requires inversion is\nnot positive definite.");
            // The order {1, 1} repeats a variable and leaves another unplaced, so it is not a
            // permutation.
            ExampleRun.Fails(() => { G02.g02cf(2, new[] { 1, 1 }, new double[2], new double[2], new double[2, 2], new double[2, 2], out int f); return f; },
                4, "no one-to-one correspondence");
            // Cases with x = 3 or y = 1 count as missing, and every y is 1, so no case remains.
            ExampleRun.Fails(() => { G02.g02cd(3, new[] { 1.0, 2, 3 }, new[] { 1.0, 1, 1 }, 3, 1, new double[21], out int f); return f; },
                2, "fewer than two cases remained");
        }
            [Fact]
        public void PoissonAndGammaModels_MatchIrls()
        {
            // log link, y on x = 1..6; numpy IRLS: Poisson b = (0.7567837, 0.26004739), se (0.47566806, 0.10514708),
            // deviance 0.98033904; gamma b = (0.59410227, 0.30209786), deviance 0.20514712, Pearson scale 0.05432427,
            // se (0.21698164, 0.05571574).
            var x = new double[6, 1] { { 1 }, { 2 }, { 3 }, { 4 }, { 5 }, { 6 } };
            double[] y = { 2, 3, 6, 7, 8, 9 }, b = new double[2], se = new double[2], cov = new double[3];
            // v has n rows and ip + 7 columns, and the tests read the fitted means from column 1.
            // cov holds the packed upper triangle: cov[0] = var(b0), cov[1] = cov(b0, b1), cov[2]
            // = var(b1).
            var v = new double[6, 9];
            G02.g02gc("L", "M", "N", "U", 6, x, 1, new[] { 1 }, 2, y, null, 0, out double dev, out int idf, b, out int rank, se, cov, v, 1e-8, 50, 0, 1e-8, out int f);
            // The residual df is n - rank = 6 - 2.
            Assert.Equal(0, f); Assert.Equal(4, idf); Assert.Equal(2, rank);
            Near(0.7567837, b[0], 1e-5); Near(0.26004739, b[1], 1e-5); Near(0.10514708, se[1], 1e-5); Near(0.98033904, dev, 1e-5);
            double s0 = 0, s1 = 0; // the Poisson score equations: sum(y - mu) = sum(x (y - mu)) = 0
            // Case i has x = i + 1, so the second sum weights the residuals by x.
            for (int i = 0; i < 6; i++) { s0 += y[i] - v[i, 1]; s1 += (i + 1) * (y[i] - v[i, 1]); }
            Near(0, s0, 1e-6); Near(0, s1, 1e-6);
            // predictions at the data: the fitted means, se of eta from cov, se of the mean by the delta method
            double[] eta = new double[6], seeta = new double[6], pred = new double[6], sepred = new double[6];
            // Row 3 has x = 4, so var(eta) = cov[0] + 2 * 4 * cov[1] + 16 * cov[2]. The log link
            // gives d mu / d eta = mu, so se(mu) = mu * se(eta).
            G02.g02gp("P", "L", "M", "N", "U", 6, x, 1, new[] { 1 }, 2, null, null, null, 1, 0, b, cov, false, eta, seeta, pred, sepred, out f);
            Assert.Equal(0, f);
            Near(v[3, 1], pred[3]); Near(Math.Sqrt(cov[0] + 2 * 4 * cov[1] + 16 * cov[2]), seeta[3]); Near(pred[3] * seeta[3], sepred[3]);
            double s = 0;
            // Passing s = 0 by ref asks for the scale to be estimated, and it comes back as the
            // Pearson estimate checked below.
            G02.g02gd("L", "M", "N", "U", 6, x, 1, new[] { 1 }, 2, y, null, ref s, 0, out dev, out idf, b, out rank, se, cov, v, 1e-8, 50, 0, 1e-8, out f);
            Assert.Equal(0, f);
            Near(0.59410227, b[0], 1e-5); Near(0.30209786, b[1], 1e-5); Near(0.20514712, dev, 1e-5); Near(0.05432427, s, 1e-5); Near(0.05571574, se[1], 1e-5);
        }

        [Fact]
        public void RankDeficientPoissonModel_ConstraintsAndEstimableFunctions()
        {
            // mean plus both group dummies (rank 2); Poisson log link fits the group means 3 and 8, so under
            // a1 + a2 = 0: mu = (ln 3 + ln 8) / 2, a1 = (ln 3 - ln 8) / 2, var(ln mean) = 1 / (2 mean).
            var x = new double[4, 2] { { 1, 0 }, { 1, 0 }, { 0, 1 }, { 0, 1 } };
            // ip = 3 (mean plus two dummies), so cov holds 3 * 4 / 2 = 6 packed entries and v has
            // ip + 7 = 10 columns.
            double[] y = { 2, 4, 6, 10 }, b = new double[3], se = new double[3], cov = new double[6];
            var v = new double[4, 10];
            G02.g02gc("L", "M", "N", "U", 4, x, 2, new[] { 1, 1 }, 3, y, null, 0, out _, out _, b, out int rank, se, cov, v, 1e-8, 50, 0, 1e-8, out int f);
            Assert.Equal(2, rank);
            // mu + a1 is the group 1 log mean, ln 3. Its variance is 1 / (2 * 3), because group 1
            // holds two cases with mean 3, and z is stat / se.
            G02.g02gn(3, rank, b, cov, v, new[] { 1.0, 1, 0 }, out bool est, out double stat, out double sestat, out double z, 1e-6, out f);
            Assert.True(est); Near(Math.Log(3), stat, 1e-6); Near(Math.Sqrt(1 / 6.0), sestat, 1e-5); Near(stat / sestat, z);
            // a1 alone is not estimable, because adding a constant to both dummies and subtracting
            // it from mu leaves the fit unchanged.
            G02.g02gn(3, rank, b, cov, v, new[] { 0.0, 1, 0 }, out est, out _, out _, out _, 1e-6, out f);
            Assert.False(est);
            var c = new double[3, 1] { { 0 }, { 1 }, { 1 } };
            // The single constraint column (0, 1, 1) imposes a1 + a2 = 0. mu is the average of the
            // two log means, so var(mu) = (1/6 + 1/16) / 4, and a2 has the same se.
            G02.g02gk(3, 1, v, c, b, 1, se, cov, out f);
            Assert.Equal(0, f);
            Near((Math.Log(3) + Math.Log(8)) / 2, b[0], 1e-6); Near((Math.Log(3) - Math.Log(8)) / 2, b[1], 1e-6);
            Near(0.5 * Math.Sqrt(1 / 6.0 + 1 / 16.0), se[0], 1e-5); Near(0.5 * Math.Sqrt(1 / 6.0 + 1 / 16.0), se[2], 1e-5);
        }

        [Fact]
        public void RankDeficientNormalModel_EstimableFunctionFromItsFit()
        {
            // groups {2, 4} and {6, 10}: a1 - a2 = 3 - 8, rss = 10 on 2 df, so its se is sqrt(5 / 2 + 5 / 2)
            var x = new double[4, 2] { { 1, 0 }, { 1, 0 }, { 0, 1 }, { 0, 1 } };
            double[] b = new double[3], se = new double[3], cov = new double[6];
            var v = new double[4, 10];
            double s = 0;
            // The identity link with unit weights reproduces the group means, so rss = 1 + 1 + 4 +
            // 4 = 10.
            G02.g02ga("I", "M", "N", "U", 4, x, 2, new[] { 1, 1 }, 3, new double[] { 2, 4, 6, 10 }, null, ref s, 0, out double rss, out _, b, out int rank, se, cov, v, 1e-8, 50, 0, 1e-8, out int f);
            Assert.Equal(2, rank); Near(10, rss);
            G02.g02gn(3, rank, b, cov, v, new[] { 0.0, 1, -1 }, out bool est, out double stat, out double sestat, out _, 1e-6, out f);
            Assert.True(est); Near(-5, stat); Near(Math.Sqrt(5), sestat);
        }

        [Fact]
        public void GlmArguments_GiveConstraintMessages()
        {
            var x = new double[3, 1] { { 1 }, { 2 }, { 3 } };
            // A Poisson response must be non-negative, so y = -2 gives ifail 4.
            ExampleRun.Fails(() => { G02.g02gc("L", "M", "N", "U", 3, x, 1, new[] { 1 }, 2, new[] { 1.0, -2, 3 }, null, 0, out _, out _, new double[2], out _, new double[2], new double[3], new double[3, 9], 0, 10, 0, 0, out int f); return f; },
                4, "On entry, y[(");
            double s = -1;
            // A negative scale s = -1 is rejected with ifail 1.
            ExampleRun.Fails(() => { G02.g02gd("L", "M", "N", "U", 3, x, 1, new[] { 1 }, 2, new[] { 1.0, 2, 3 }, null, ref s, 0, out _, out _, new double[2], out _, new double[2], new double[3], new double[3, 9], 0, 10, 0, 0, out int f); return f; },
                1, "On entry, s = ");
            // iconst = 3 is rejected with ifail 1.
            ExampleRun.Fails(() => { G02.g02gk(3, 3, new double[3, 10], new double[3, 3], new double[3], 1, new double[3], new double[6], out int f); return f; },
                1, "On entry, iconst = ");
            // irank equal to ip means a full-rank model, which has no non-estimable function to
            // test.
            ExampleRun.Fails(() => { G02.g02gn(2, 2, new double[2], new[] { 1.0, 0, 1 }, new double[2, 9], new[] { 1.0, 0 }, out _, out _, out _, out _, 0, out int f); return f; },
                2, "On entry, irank = ip, i.e., model of full rank.");
            // The binomial error "B" with the log link "L" is rejected as a combination.
            ExampleRun.Fails(() => { G02.g02gp("B", "L", "M", "N", "U", 3, x, 1, new[] { 1 }, 2, new double[3], null, null, 1, 0, new double[2], new double[3], false, new double[3], new double[3], new double[3], new double[3], out int f); return f; },
                102, "errfn and link combination is invalid");
        }
            [Fact]
        public void RidgeRegression_MatchesNumpy()
        {
            // y = column 3 of X5 on columns 1, 2. At h = 0: least squares b = (-0.0375, -0.1125, 0.8125), VIF 1 / (1 - r^2)
            // = 4.125, nep 3, GCV n rss / (n - nep)^2 = 9.734375, leave-one-out CV 23.32967 (numpy). numpy grid: GCV
            // is least, 4.2247356, at h = 2.2264 (variables centred and scaled to unit sum of squares).
            double[,] x = X5(), b = new double[3, 2], vf = new double[2, 2], pe = new double[2, 2];
            double[] y = { 3, 1, 4, 2, 6 }, nep = new double[2];
            // The two ridge values 0 and 2 give coefficient columns b[.,0] and b[.,1]. pec asks
            // for "L" (leave-one-out) and "G" (GCV), so pe[0,k] and pe[1,k] hold them for ridge
            // value k.
            G02.g02kb(5, 3, x, new[] { 1, 1, 0 }, 2, y, 2, new[] { 0.0, 2 }, nep, 1, b, 1, vf, 2, new[] { "L", "G" }, pe, out int f);
            Assert.Equal(0, f);
            // The VIF follows from r^2 = 100 / 132, so 1 / (1 - r^2) = 132 / 32 = 4.125. With h =
            // 0 the effective number of parameters equals the 3 of least squares, which gives GCV
            // 5 * 7.7875 / 4 = 9.734375.
            Near(-0.0375, b[0, 0]); Near(-0.1125, b[1, 0]); Near(0.8125, b[2, 0]); Near(4.125, vf[1, 0]); Near(3, nep[0]);
            Near(23.32967, pe[0, 0], 1e-6); Near(9.734375, pe[1, 0]);
            // h = 2: b_s = (R + 2I)^-1 Z'y with R the correlation matrix and Z'y_j = S_jy / sqrt(S_jj); b_j = b_s,j / sqrt(S_jj)
            double r = 10 / Math.Sqrt(132), z1 = 7 / Math.Sqrt(10), z2 = 9.6 / Math.Sqrt(13.2), det = 9 - r * r;
            Near((3 * z1 - r * z2) / det / Math.Sqrt(10), b[1, 1]); Near((3 * z2 - r * z1) / det / Math.Sqrt(13.2), b[2, 1]);
            // The intercept is restored from the means: ybar = 3.2, and the x means are 3 and 4.4.
            Near(3.2 - b[1, 1] * 3 - b[2, 1] * 4.4, b[0, 1]);
            double h = 1, rss;
            int niter = 100;
            double[] bb = new double[3], vif = new double[2], res = new double[5], perr = new double[5];
            // The search starts from h = 1 and returns the minimising h by ref, with niter also
            // passed by ref. ne is the effective number of parameters at that h, and perr[0] the
            // GCV there.
            G02.g02ka(5, 3, x, new[] { 1, 1, 0 }, 2, 0, y, ref h, 1, ref niter, 1e-8, out double ne, 1, bb, vif, res, out rss, out int df, 2, perr, out f);
            Assert.Equal(0, f);
            Near(2.2264, h, 2e-3); Near(4.2247356, perr[0], 1e-6);
            double ss = 0;
            // The residuals are recomputed from bb on the original scale, which checks that bb,
            // res and rss come from the same fit.
            for (int i = 0; i < 5; i++) { double e = y[i] - bb[0] - bb[1] * x[i, 0] - bb[2] * x[i, 1]; Near(e, res[i], 1e-9); ss += e * e; }
            Near(ss, rss); Near(5 * rss / Math.Pow(5 - ne, 2), perr[0]);
        }

        [Fact]
        public void RidgeArguments_GiveConstraintMessages()
        {
            double h = -1;
            int niter = 10;
            // h = -1 fails the h > 0 check.
            ExampleRun.Fails(() => { G02.g02ka(5, 3, X5(), new[] { 1, 1, 0 }, 2, 0, new double[5], ref h, 1, ref niter, 1e-6, out _, 1, new double[3], new double[2], new double[5], out _, out _, 1, new double[5], out int f); return f; },
                1, "On entry, h = -1.\n Constraint: h > 0.0.");
            // "Q" is not one of the accepted prediction-error codes.
            ExampleRun.Fails(() => { G02.g02kb(5, 3, X5(), new[] { 1, 1, 0 }, 2, new double[5], 1, new[] { 1.0 }, new double[1], 1, new double[3, 1], 0, new double[1, 1], 1, new[] { "Q" }, new double[1, 1], out int f); return f; },
                1, "pec[(i)-1] is invalid");
        }
            [Fact]
        public void NearestCorrelationMatrices_MatchAlternatingProjections()
        {
            // numpy, Higham's alternating projections with Dykstra's correction (20000 sweeps): the nearest correlation
            // matrix to G has x12 = 0.76068985, x13 = 0.15729811; with weights w = (1, 2, 3) (entries weighted w_i w_j)
            // x12 = 0.66774961, x23 = 0.84557496; scipy L-BFGS-B: the nearest one-factor matrix has loadings
            // (0.6823278, 1, 0.6823278).
            double[,] g = { { 1, 1, 0 }, { 1, 1, 1 }, { 0, 1, 1 } }, x = new double[3, 3];
            // The returned norm is bounded by the tolerance, and the diagonal is checked to be
            // exactly the unit correlation diagonal.
            G02.g02aa(g, 3, 1e-9, 100, 50, x, out int iter, out int fev, out double nrm, out int f);
            Assert.Equal(0, f); Assert.True(nrm <= 1e-9);
            Near(0.76068985, x[0, 1]); Near(0.15729811, x[2, 0]); Near(1, x[1, 1]);
            // Option "W" weights entry (i, j) by w_i w_j, so the entries involving variable 3 are
            // held closer to g.
            G02.g02ab(g, 3, "W", 0.5, new[] { 1.0, 2, 3 }, 1e-9, 100, 50, x, out iter, out fev, out nrm, out f);
            Assert.Equal(0, f); Near(0.66774961, x[0, 1]); Near(0.84557496, x[2, 1]);
            // with alpha the least eigenvalue is alpha: x = alpha I + (1 - alpha) * (nearest correlation matrix to (G - alpha I) / (1 - alpha))
            G02.g02ab(g, 3, "A", 0.1, new double[3], 1e-9, 100, 50, x, out iter, out fev, out nrm, out f);
            Assert.Equal(0, f);
            // g is unchanged when the variable order is reversed, so the result is expected to
            // keep x12 = x23 and the closed-form eigenvalues apply.
            double a = x[0, 1], c = x[0, 2]; // symmetric 3x3 with x12 = x23: eigenvalues 1 - c and (2 + c -+ sqrt(c^2 + 8 a^2)) / 2
            Near(0.1, (2 + c - Math.Sqrt(c * c + 8 * a * a)) / 2, 1e-6);
            var l = new double[3, 1];
            // A one-factor fit returns loadings only up to sign, so absolute values are compared.
            G02.g02ae(g, 3, 1, 1e-10, 0, l, out iter, out fev, out nrm, out f);
            Assert.Equal(0, f); Near(0.6823278, Math.Abs(l[0, 0]), 1e-6); Near(1, Math.Abs(l[1, 0]), 1e-6);
        }

        [Fact]
        public void NearestCorrelationArguments_GiveConstraintMessages()
        {
            var g = new double[2, 2];
            // alpha must lie strictly inside (0, 1).
            ExampleRun.Fails(() => { G02.g02ab(g, 2, "A", 1.5, new double[2], 0, 10, 10, new double[2, 2], out _, out _, out _, out int f); return f; },
                1, "On entry, alpha = 1.5.\n Constraint: 0.0 < alpha < 1.0.");
            // The number of factors cannot exceed n.
            ExampleRun.Fails(() => { G02.g02ae(g, 2, 3, 0, 10, new double[2, 3], out _, out _, out _, out int f); return f; },
                1, "On entry, k = 3 and n = 2.\n Constraint: 0 < k <= n.");
            // A single Newton iteration cannot reach the 1e-14 tolerance, so ifail 2 reports that
            // the iteration did not converge.
            ExampleRun.Fails(() => { G02.g02aa(new double[,] { { 1, 1, 0 }, { 1, 1, 1 }, { 0, 1, 1 } }, 3, 1e-14, 1, 50, new double[3, 3], out _, out _, out _, out int f); return f; },
                2, "Newton iteration fails to converge in 1 iterations.");
        }
    }
}
