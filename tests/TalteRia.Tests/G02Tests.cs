/*
 * Runs each G02 example program, parses numbers from the text it prints, and checks them against
 * values worked out by hand or by the local weighted least-squares solver Wls. After locates a
 * block by a marker line and reads its following non-blank lines as number rows, and Nth reads a
 * single labelled line. Eq then compares those rows within a tolerance scaled to the printed
 * digits. Shared data sets such as AllCases, SevenCases, Means, Plane and PlaneY back several
 * examples that use the same input. The final tests call wrappers directly with bad arguments and
 * check the returned ifail and message.
 */
using System;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>G02 correlation and regression: each example against hand computations and exact fits
    /// (data on a known line or plane plus perturbations orthogonal to it), then the wrappers' error paths.</summary>
    public class G02Tests
    {
        /// <summary>
        /// The result is the text the example printed, and every parser below works on it.
        /// </summary>
        static string Run(Type example) => ExampleRun.Start(example);

        /// <summary>The numbers on the count non-blank lines after the nth line containing marker.</summary>
        static double[][] After(string output, string marker, int count, int nth = 0)
        {
            // The search state is carried in at: each pass starts just after the previous match,
            // and the k == 0 || at >= 0 guard stops once a search fails. Without the guard, at + 1
            // would become 0 and the search would restart from the top, finding an earlier match
            // again. With nth = 1 the second matching line is used.
            string[] lines = output.Split('\n');
            int at = -1;
            for (int k = 0; k <= nth && (k == 0 || at >= 0); k++)
                at = Array.FindIndex(lines, at + 1, l => l.Contains(marker));
            Assert.True(at >= 0, "no '" + marker + "' in:\n" + output);
            // Blank lines are skipped before count lines are taken, so spacing in the printed
            // table does not change which rows are returned.
            return lines.Skip(at + 1).Where(l => l.Trim().Length > 0).Take(count).Select(l => ExampleRun.Numbers(l, "")).ToArray();
        }

        /// <summary>got agrees with want within tol |want| + tol (the printed digits).</summary>
        static void Eq(double[] want, double[] got, double tol = 6e-5)
        {
            // Lengths are compared first, so a row that printed an extra or missing column fails
            // outright.
            Assert.Equal(want.Length, got.Length);
            for (int i = 0; i < want.Length; i++)
                Assert.InRange(got[i], want[i] - tol * (1 + Math.Abs(want[i])), want[i] + tol * (1 + Math.Abs(want[i])));
        }

        static void Eq(int[] want, double[] got) => Eq(want.Select(v => (double)v).ToArray(), got);

        /// <summary>
        /// Drops leading columns such as a row index before the values are compared.
        /// </summary>
        static double[] Tail(double[] row, int skip) => row.Skip(skip).ToArray();

        /// <summary>The numbers after the nth occurrence of label, to the end of its line.</summary>
        static double[] Nth(string output, string label, int nth) =>
            ExampleRun.Numbers(output.Split(new[] { label }, StringSplitOptions.None)[nth + 1], "");

        /// <summary>Weighted least squares by the normal equations (Gauss-Jordan inverse): b, rss, se and leverages.</summary>
        static double[] Wls(double[][] x, double[] y, double[] w, out double rss, out double[] se, out double[] h)
        {
            // a is the augmented matrix [X'WX | I], p by 2p.
            int n = y.Length, p = x[0].Length;
            var a = new double[p, 2 * p];
            for (int j = 0; j < p; j++)
            {
                a[j, p + j] = 1;
                for (int k = 0; k < p; k++) for (int i = 0; i < n; i++) a[j, k] += w[i] * x[i][j] * x[i][k];
            }
            // The Gauss-Jordan elimination does no pivoting, so each a[c,c] it divides by must be
            // nonzero, which holds when X'WX is positive definite. Afterwards the right half holds
            // (X'WX)^-1.
            for (int c = 0; c < p; c++)
            {
                double d = a[c, c];
                for (int k = 0; k < 2 * p; k++) a[c, k] /= d;
                for (int r = 0; r < p; r++)
                    if (r != c) { double f = a[r, c]; for (int k = 0; k < 2 * p; k++) a[r, k] -= f * a[c, k]; }
            }
            var b = new double[p];
            // Computes b = (X'WX)^-1 X'Wy.
            for (int j = 0; j < p; j++) for (int k = 0; k < p; k++) for (int i = 0; i < n; i++) b[j] += a[j, p + k] * w[i] * x[i][k] * y[i];
            rss = 0;
            h = new double[n];
            for (int i = 0; i < n; i++)
            {
                double f = 0;
                // The leverage is h_i = w_i x_i' (X'WX)^-1 x_i, and the fitted value f is
                // accumulated in the same loop.
                for (int j = 0; j < p; j++) { f += x[i][j] * b[j]; for (int k = 0; k < p; k++) h[i] += w[i] * x[i][j] * a[j, p + k] * x[i][k]; }
                rss += w[i] * (y[i] - f) * (y[i] - f);
            }
            // Only cases with positive weight count toward the degrees of freedom: in G02DAE, 5
            // positive weights and p = 3 give 2.
            double s2 = rss / (w.Count(v => v > 0) - p);
            se = Enumerable.Range(0, p).Select(j => Math.Sqrt(s2 * a[j, p + j])).ToArray();
            return b;
        }

        /// <summary>
        /// Design rows (1, x) for x = 1..n, a straight line with a constant.
        /// </summary>
        static double[][] Line(int n) => Enumerable.Range(1, n).Select(x => new double[] { 1, x }).ToArray();
        static double[] Ones(int n) => Enumerable.Repeat(1.0, n).ToArray();

        // ---- correlation (data: ExampleData/g02b*.d) ----

        [Fact]
        public void G02BLE_CasewiseAboutZero()
        {
            // Case 3 has the missing value; cases 1, 2, 4, 5 give var4 = (1,2,4,3), var1 = (2,4,3,5), var2 = (3,1,5,4).
            string o = Run(typeof(DalraVan.G02BLE));
            var m = After(o, "Variable   Mean", 3);
            // Variable 4 over the 4 kept cases is (1, 2, 4, 3), with mean 2.5 and squared
            // deviations summing to 2.25 + 0.25 + 2.25 + 0.25 = 5, so sd = sqrt(5 / 3).
            Eq(new[] { 4, 2.5, Math.Sqrt(5.0 / 3) }, m[0]);
            Eq(new[] { 2, 3.25, Math.Sqrt(8.75 / 3) }, m[2]);
            // Row 1 of the about-zero block, after the leading variable number 4: var4'var4 = 1 +
            // 4 + 16 + 9 = 30, var4'var1 = 2 + 8 + 12 + 15 = 37 and var4'var2 = 3 + 2 + 20 + 12 =
            // 37.
            Eq(new[] { 4, 30, 37, 37 }, After(o, "about zero", 2)[1]);
            // var1'var1 = 54, var2'var2 = 51 and var1'var2 = 6 + 4 + 15 + 20 = 45.
            Eq(new[] { 1, 37 / Math.Sqrt(30 * 54), 1, 45 / Math.Sqrt(54 * 51) }, After(o, "Correlation-like", 3)[2]);
            Eq(new[] { 4.0 }, ExampleRun.Numbers(o, "actually used:"));
        }

        [Fact]
        public void G02BME_PairwiseAboutZero()
        {
            // Pairs (4,1), (4,2), (1,2) each keep 3 cases: 22/sqrt(35*30), 17/sqrt(14*26), 41/sqrt(38*50).
            string o = Run(typeof(DalraVan.G02BME));
            Eq(new[] { 4, 2.75, Math.Sqrt(8.75 / 3) }, After(o, "Variable   Mean", 1)[0]);
            var r = After(o, "Correlation-like", 4);
            Eq(new[] { 4, 1, 22 / Math.Sqrt(1050), 17 / Math.Sqrt(364) }, r[1]);
            Eq(new[] { 1, 22 / Math.Sqrt(1050), 1, 41 / Math.Sqrt(1900) }, r[2]);
            Eq(new[] { 3.0 }, ExampleRun.Numbers(o, "any pair of variables:"));
            // The diagonal count for variable 4 is all 4 of its cases, while each off-diagonal
            // pair keeps 3.
            Eq(new[] { 4, 4, 3, 3 }, After(o, "Numbers used", 2)[1]);
        }

        // x1 = 1..9, x2 swaps neighbours (4 discordant pairs), x3 = 9..2 with a tie in the last two cases:
        // Spearman 1 - 6*8/720, -sqrt(59.5/60), -55/sqrt(60*59.5); Kendall 28/36, -35/sqrt(36*35), -27/sqrt(36*35).
        static readonly double[][] AllCases =
        {
            new[] { 1, 1, 1 - 48.0 / 720, -Math.Sqrt(59.5 / 60) },
            new[] { 2, 28.0 / 36, 1, -55 / Math.Sqrt(60 * 59.5) },
            new[] { 3, -35 / Math.Sqrt(1260), -27 / Math.Sqrt(1260), 1 },
        };

        static void RankMatrix(string o, double[][] want)
        {
            // The first line after the marker is the column header, so it is skipped and the 3
            // matrix rows follow.
            var r = After(o, "Lower triangle", 4).Skip(1).ToArray();
            for (int i = 0; i < 3; i++) Eq(want[i], r[i]);
        }

        [Fact]
        public void G02BNE_RanksWithTies()
        {
            string o = Run(typeof(DalraVan.G02BNE));
            // The last of the 10 lines is case 9: ranks 9 and 9, and 1.5 for x3, whose two tied
            // lowest values share ranks 1 and 2.
            Eq(new[] { 9, 9, 9, 1.5 }, After(o, "Matrix of ranks", 10)[9]);
            RankMatrix(o, AllCases);
        }

        [Fact] public void G02BQE_RankCorrelations() => RankMatrix(Run(typeof(DalraVan.G02BQE)), AllCases);

        // Casewise: cases 5 and 9 dropped leaves 7 with 3 neighbour swaps in x2: 1 - 6*6/336 and 15/21.
        static readonly double[][] SevenCases =
        {
            new[] { 1, 1, 1 - 36.0 / 336, -1 },
            new[] { 2, 15.0 / 21, 1, -(1 - 36.0 / 336) },
            new[] { 3, -1, -15.0 / 21, 1 },
        };

        [Fact]
        public void G02BPE_CasewiseRanks()
        {
            string o = Run(typeof(DalraVan.G02BPE));
            var ranks = After(o, "Case   In/Out", 9);
            // Row for case 5, which has flag 0 in the In/Out column; case 8, two rows down, has
            // flag 1.
            Eq(new[] { 5, 0, 0.99, 6, 5 }, ranks[4]);
            Eq(new[] { 8, 1, 7, 6, 1 }, ranks[7]);
            RankMatrix(o, SevenCases);
            Eq(new[] { 7.0 }, ExampleRun.Numbers(o, "actually used:"));
        }

        [Fact]
        public void G02BRE_CasewiseRankCorrelations()
        {
            string o = Run(typeof(DalraVan.G02BRE));
            RankMatrix(o, SevenCases);
            Eq(new[] { 7.0 }, ExampleRun.Numbers(o, "actually used:"));
        }

        [Fact]
        public void G02BSE_PairwiseRanks()
        {
            // (1,2) keeps 7 cases with x2 ranks 2,1,4,3,7,6,5: Spearman 1 - 6*12/336, Kendall 11/21.
            string o = Run(typeof(DalraVan.G02BSE));
            RankMatrix(o, new[]
            {
                new[] { 1, 1, 1 - 72.0 / 336, -1 },
                new[] { 2, 11.0 / 21, 1, -(1 - 36.0 / 336) },
                new[] { 3, -1, -15.0 / 21, 1 },
            });
            // Counts row for variable 1: 8 cases by itself and 7 with each other variable.
            Eq(new[] { 1, 8, 7, 7 }, After(o, "Numbers used", 2)[1]);
        }

        // Weights 1, 2, 1 on (1,2,5), (2,4,3), (4,0,1): the same as the 4 cases with the second repeated.
        static readonly double[] Means = { 2.25, 2.5, 3 };

        static void SspAndVariance(string o)
        {
            Eq(Means, After(o, "Means", 1)[0]);
            // Variable 1 deviations are (-1.25, -0.25, -0.25, 1.75), giving SS 4.75, and the cross
            // product with variable 2's (-0.5, 1.5, 1.5, -2.5) is -4.5. The variance matrix
            // divides by the weight total minus 1, which is 3.
            Eq(new[] { 1, 4.75, -4.5, -6 }, After(o, "Sums of squares", 2)[1]);
            // The last row of the upper triangle holds only variable 3's diagonal: deviations (2,
            // 0, 0, -2) give 8.
            Eq(new[] { 3, 8 }, After(o, "Sums of squares", 4)[3]);
            Eq(new[] { 1, 4.75 / 3, -1.5, -2 }, After(o, "Variance matrix", 2)[1]);
        }

        [Fact] public void G02BTE_UpdatedSsp() => SspAndVariance(Run(typeof(DalraVan.G02BTE)));

        [Fact] public void G02BUE_WeightedSsp() => SspAndVariance(Run(typeof(DalraVan.G02BUE)));

        [Fact]
        public void G02BWE_Correlation()
        {
            var r = After(Run(typeof(DalraVan.G02BWE)), "Correlation matrix", 3);
            // Variable 2's SS is 11 and the (2, 3) cross product is -1 + 5 = 4.
            Eq(new[] { 1, 1, -4.5 / Math.Sqrt(4.75 * 11), -6 / Math.Sqrt(4.75 * 8) }, r[1]);
            Eq(new[] { 2, 1, 4 / Math.Sqrt(88) }, r[2]);
        }

        [Fact]
        public void G02BXE_WeightedCorrelation()
        {
            string o = Run(typeof(DalraVan.G02BXE));
            Eq(Means, After(o, "Means", 1)[0]);
            Eq(new[] { Math.Sqrt(4.75 / 3), Math.Sqrt(11.0 / 3), Math.Sqrt(8.0 / 3) }, After(o, "Standard deviations", 1)[0]);
            Eq(new[] { 2, 1, 4 / Math.Sqrt(88) }, After(o, "Correlation matrix", 3)[2]);
        }

        [Fact]
        public void G02BYE_PartialCorrelation()
        {
            // Residuals of y1, y2 on x are u and u + v with u.u = 4, u.v = 0, v.v = 10: 4/sqrt(4*14).
            Eq(new[] { 1, 1, Math.Sqrt(2.0 / 7) }, After(Run(typeof(DalraVan.G02BYE)), "Partial Correlation", 2)[1]);
        }

        // ---- simple linear regression ----

        [Fact]
        public void G02CAE_LineWithIntercept()
        {
            // y = 2 + 3x + e, x = 1..8, sum e^2 = 8: Sxx = 42, Syy = 386, MSE = 8/6.
            string o = Run(typeof(DalraVan.G02CAE));
            // The constant's se uses xbar = 4.5. The correlation is b * Sxx / sqrt(Sxx * Syy) = 3
            // * 42 / sqrt(42 * 386).
            double mse = 8.0 / 6, seb = Math.Sqrt(mse / 42), sea = Math.Sqrt(mse * (1.0 / 8 + 4.5 * 4.5 / 42));
            Eq(new[] { 126 / Math.Sqrt(42 * 386) }, ExampleRun.Numbers(o, "Correlation coefficient"));
            Eq(new[] { 3.0, seb, 3 / seb }, new[] { "Regression coefficient", "error of coefficient", "t-value for coefficient" }.Select(l => ExampleRun.Numbers(o, l)[0]).ToArray());
            Eq(new[] { 2.0, sea, 2 / sea }, new[] { "Regression constant", "error of constant", "t-value for constant" }.Select(l => ExampleRun.Numbers(o, l)[0]).ToArray());
            // The regression SS is b^2 Sxx = 9 * 42 = 378, on 1 df, and F = 378 / MSE.
            Eq(new[] { 378, 1, 378, 378 / mse }, ExampleRun.Numbers(o, "Due to regression"), 1e-5);
            Eq(new[] { 386.0, 7 }, ExampleRun.Numbers(o, "Total"));
        }

        [Fact]
        public void G02CBE_LineThroughOrigin()
        {
            // y = 3x + e with sum x e = 0: sum x^2 = 204, SSE = 8 on 7 df, SST = 1844 on 8.
            string o = Run(typeof(DalraVan.G02CBE));
            double seb = Math.Sqrt(8.0 / 7 / 204);
            Eq(new[] { 3.0, seb, 3 / seb }, new[] { "Regression coefficient", "error of coefficient", "t-value for coefficient" }.Select(l => ExampleRun.Numbers(o, l)[0]).ToArray());
            // This line is compared with a looser tolerance of 6e-4.
            Eq(new[] { 8, 7, 8.0 / 7 }, ExampleRun.Numbers(o, "About  regression"), 6e-4);
            // The total is uncorrected: sum y^2 = 9 * 204 + 8 = 1844, on n = 8 df.
            Eq(new[] { 1844.0, 8 }, ExampleRun.Numbers(o, "Total"));
        }

        [Fact]
        public void G02CCE_MissingCaseOmitted()
        {
            // Case (0, 99) dropped; y = 2 + 3x + e on x = 1..7, sum e^2 = 6: Sxx = 28, MSE = 1.2.
            string o = Run(typeof(DalraVan.G02CCE));
            Eq(new[] { 3.0, Math.Sqrt(1.2 / 28) }, new[] { "Regression coefficient", "error of coefficient" }.Select(l => ExampleRun.Numbers(o, l)[0]).ToArray());
            Eq(new[] { 2.0, Math.Sqrt(1.2 * (1.0 / 7 + 16.0 / 28)) }, new[] { "Regression constant", "error of constant" }.Select(l => ExampleRun.Numbers(o, l)[0]).ToArray());
            // 9 * 28 = 252 on 1 df, and F = 252 / 1.2 = 210.
            Eq(new[] { 252, 1, 252, 210.0 }, ExampleRun.Numbers(o, "Due to regression"));
            Eq(new[] { 7.0 }, ExampleRun.Numbers(o, "cases used"));
        }

        // ---- multiple linear regression ----

        /// <summary>The rss, df and (index, estimate, se) rows of the nth result block.</summary>
        static void Block(string o, int nth, double rss, int df, double[] b, double[] se, double tol = 6e-5)
        {
            // nth selects the nth printed fit, counting from 0, for the rss, df and coefficient
            // tables alike.
            Eq(new[] { rss }, Nth(o, "Residual sum of squares", nth), tol);
            Eq(new double[] { df }, Nth(o, "Degrees of freedom", nth));
            var rows = After(o, "Standard error", b.Length, nth);
            for (int j = 0; j < b.Length; j++) Eq(new[] { b[j], se[j] }, Tail(rows[j], 1), tol);
        }

        /// <summary>
        /// X2 swaps neighbours in X1, so the two columns are not collinear with the constant.
        /// </summary>
        static readonly double[] X1 = { 1, 2, 3, 4, 5, 6 }, X2 = { 2, 1, 4, 3, 6, 5 };
        static readonly double[][] Plane = X1.Select((a, i) => new[] { 1, a, X2[i] }).ToArray();

        [Fact]
        public void G02DAE_WeightedPlane()
        {
            // y = 1 + 2x1 - x2 + e, e = (-2,1,0,3,1,-2) weighted-orthogonal to the plane; case 4 has weight 0.
            double[] y = { -1, 5, 3, 9, 6, 6 }, w = { 1, 2, 1, 0, 2, 1 };
            // Wls supplies only se and the leverages h, because b and the rss are known exactly.
            // The weighted rss is 4 + 2 + 0 + 0 + 2 + 4 = 12 on 5 - 3 = 2 df.
            Wls(Plane, y, w, out double rss, out double[] se, out double[] h);
            string o = Run(typeof(DalraVan.G02DAE));
            Block(o, 0, 12, 2, new double[] { 1, 2, -1 }, se);
            var r = After(o, "Residuals", 6);
            double[] e = { -2, 1, 0, 3, 1, -2 };
            // Case 4's residual of 3 is printed and checked too, even though its zero weight gives
            // it no influence on the fit.
            for (int i = 0; i < 6; i++) Eq(new[] { e[i], h[i] }, Tail(r[i], 1));
        }

        [Fact]
        public void G02DCE_AddThenDropCase()
        {
            // y = 1 + 2x + e on x = 1..5 (rss 10); adding (6, 14) gives the 6-case fit, deleting it the first again.
            double[] y6 = { 4, 3, 7, 11, 10, 14 };
            Wls(Line(5), y6.Take(5).ToArray(), Ones(5), out double rss5, out double[] se5, out _);
            double[] b6 = Wls(Line(6), y6, Ones(6), out double rss6, out double[] se6, out _);
            string o = Run(typeof(DalraVan.G02DCE));
            // Blocks 0 and 2 must match, which shows that deleting the added case restores the
            // 5-case fit.
            Block(o, 0, 10, 3, new double[] { 1, 2 }, se5);
            Block(o, 1, rss6, 4, b6, se6);
            Block(o, 2, 10, 3, new double[] { 1, 2 }, se5);
        }

        // y = 1 + 2x1 - x2 + e, e = (1,-1,-1,1,0,0) orthogonal to the plane; x1 + x2 is rejected as dependent.
        static readonly double[] PlaneY = { 2, 3, 2, 7, 5, 8 };

        [Fact]
        public void G02DDE_ColumnsAddedOneByOne()
        {
            Wls(Plane, PlaneY, Ones(6), out _, out double[] se, out _);
            string o = Run(typeof(DalraVan.G02DDE));
            Assert.Contains("New variable not added", o);
            Block(o, 0, 4, 3, new double[] { 1, 2, -1 }, se);
        }

        [Fact]
        public void G02DEE_VariablesAdded()
        {
            // The first block is the fit on the constant and x1 only, before x2 is added.
            double[] b1 = Wls(Plane.Select(r => r.Take(2).ToArray()).ToArray(), PlaneY, Ones(6), out double rss1, out double[] se1, out _);
            Wls(Plane, PlaneY, Ones(6), out _, out double[] se, out _);
            string o = Run(typeof(DalraVan.G02DEE));
            Block(o, 0, rss1, 4, b1, se1);
            Block(o, 1, 4, 3, new double[] { 1, 2, -1 }, se);
            Assert.Contains("New variable not added", o);
        }

        [Fact]
        public void G02DFE_VariablesDropped()
        {
            // Orthogonal 2^3 design, e = x1x2 + 0.5x2x3 (rss 10): dropping x2 adds 8*1, then x1 adds 8*4; se = sqrt(rss/df/8).
            string o = Run(typeof(DalraVan.G02DFE));
            Eq(new[] { 10.0 }, ExampleRun.Numbers(o, "Residual sum of squares"));
            var r = After(o, "Parameter estimate", 3, 0);
            double s = Math.Sqrt(18.0 / 5 / 8);
            // The remaining estimates keep their values because the columns are orthogonal, and
            // only the rss grows: 10 + 8 = 18 on 5 df.
            Eq(new[] { 10, s }, r[0]); Eq(new[] { 2, s }, r[1]); Eq(new[] { 0.5, s }, r[2]);
            Eq(new[] { 50.0 }, Nth(o, "Residual sum of squares", 2));
            // Dropping x1 adds 8 * 4 = 32, giving rss 50 on 6 df.
            s = Math.Sqrt(50.0 / 6 / 8);
            r = After(o, "Parameter estimate", 2, 1);
            Eq(new[] { 10, s }, r[0]); Eq(new[] { 0.5, s }, r[1]);
        }

        [Fact]
        public void G02DGE_NewDependentVariable()
        {
            // y2 = 3 - x + e2, e2 = (2,-1,-2,-1,2) orthogonal to the line: rss 14 on 3 df.
            double[] b = Wls(Line(5), new double[] { 4, 0, -2, -2, 0 }, Ones(5), out double rss, out double[] se, out _);
            string o = Run(typeof(DalraVan.G02DGE));
            Eq(new[] { 14.0 }, Nth(o, "Residual sum of squares", 1));
            var r = After(o, "Standard error", 2, 1);
            // In each row, column 1 is the estimate and column 2 its se.
            Eq(new[] { 3, -1, se[0], se[1] }, new[] { r[0][1], r[1][1], r[0][2], r[1][2] });
        }

        // One-way layout, 3 groups of 3 with means 2, 6, 10 and within-group rss 12 on 6 df (s2 = 2).
        [Fact]
        public void G02DKE_ConstrainedEstimates()
        {
            string o = Run(typeof(DalraVan.G02DKE));
            // Minimum-norm solution of the rank-3 model: t = (2 + 6 + 10)/4, b = (t, 2 - t, 6 - t, 10 - t).
            var r0 = After(o, "Standard error", 4, 0);
            Eq(new[] { 4.5, -2.5, 1.5, 5.5 }, r0.Select(v => v[1]).ToArray(), 6e-4);
            // Sum of effects 0: mean 6 (var s2/9), effects -4, 0, 4 (var 2 s2/9).
            var r = After(o, "Standard error", 4, 1);
            Eq(new double[] { 6, -4, 0, 4 }, r.Select(v => v[1]).ToArray(), 6e-4);
            // The effect variance is 2 s2 / 9 = 4/9, so its se is 2/3. The mean's se is sqrt(2/9).
            Eq(new[] { Math.Sqrt(2.0 / 9), 2.0 / 3, 2.0 / 3, 2.0 / 3 }, r.Select(v => v[2]).ToArray(), 6e-4);
        }

        [Fact]
        public void G02DNE_EstimableFunctions()
        {
            string o = Run(typeof(DalraVan.G02DNE));
            // mu + a1 is the group 1 mean (se sqrt(s2/3)); a1 - a2 the difference of means (se sqrt(2 s2/3)).
            Eq(new[] { 2, Math.Sqrt(2.0 / 3), 2 / Math.Sqrt(2.0 / 3) }, Nth(o, "STAT =", 0));
            Eq(new[] { -4, Math.Sqrt(4.0 / 3), -4 / Math.Sqrt(4.0 / 3) }, Nth(o, "STAT =", 1));
            // The search starts at the third function's block, so the message cannot come from an
            // earlier function.
            Assert.Contains("Function not estimable", o.Substring(o.IndexOf("Function    3")));
        }

        [Fact]
        public void G02EFE_StepwiseSelection()
        {
            // Orthogonal design: x1 and x3 enter (F = 72/(36.08/6), then 32/(4.08/5)); x2 (F 0.08) and x4 stay out.
            string o = Run(typeof(DalraVan.G02EFE));
            Assert.Contains("Adding variable    1 to model", o);
            Assert.Contains("Adding variable    3 to model", o);
            Assert.DoesNotContain("Adding variable    2", o);
            Eq(new[] { 72 / (36.08 / 6) }, ExampleRun.Numbers(o, "Variable    1 Variance ratio ="), 1e-3);
            // The orthogonal design has 8 runs, so each coefficient's se is sqrt(rms / 8).
            double se = Math.Sqrt(0.816 / 8);
            Eq(new[] { 10, se }, ExampleRun.Numbers(o, "Intercept:"), 1e-3);
            Eq(new[] { 3, se }, ExampleRun.Numbers(o, "Variable:   1"), 1e-3);
            Eq(new[] { 2, se }, ExampleRun.Numbers(o, "Variable:   3"), 1e-3);
            Eq(new[] { 0.816 }, ExampleRun.Numbers(o, "RMS:"), 1e-3);
        }

        [Fact]
        public void G02EF_TauSwitchesToTheBetterSubset()
        {
            // Forward selection with backward elimination keeps x1, x2, x3 (residual SS 1.10529); switching (tau >= 0)
            // swaps x1 for x4 (1.00137). Both by least squares in numpy over the subsets; df = 8 - 1 - 3.
            double[,] a = { { -0.6, -0.4, 0.2, -0.8, -0.2 }, { -0.8, 0.8, 0.2, 1.7, 1.7 }, { -1.0, -1.8, 0.9, 0.9, 0.0 }, { -0.8, -1.5, -0.1, -1.8, -1.9 },
                            { -0.4, -2.2, -0.3, -2.2, -3.1 }, { -0.3, 1.5, -0.3, 0.7, 0.3 }, { -0.7, -0.9, -1.5, 1.0, -1.8 }, { -0.1, 1.6, -1.2, -0.3, 0.3 } };
            double wt, rsq, rms;
            double[] mean = new double[5], l = new double[15];
            int df, ifail;
            // The mean vector and the packed 5 * 6 / 2 = 15 entry upper-triangular SSP of the 5
            // columns feed g02ef. Column 5 is the response, and m = 4 candidates are passed.
            G02.g02bu("M", "U", 8, 5, a, new double[1], out wt, mean, l, out ifail);
            foreach (double tau in new[] { -1.0, 0.0 })
            {
                double[] b = new double[5], se = new double[5];
                G02.g02ef(4, 8, mean, l, wt, new[] { 1, 1, 1, 1 }, 4, 2, tau, b, se, out rsq, out rms, out df, 0, null, out ifail);
                Assert.Equal(0, ifail);
                // The nonzero pattern of b after the constant shows which variables were selected.
                Assert.Equal(tau < 0 ? new[] { true, true, true, false } : new[] { false, true, true, true }, b.Skip(1).Select(v => v != 0));
                // rms = rss / df with df = 4, compared to 6 decimal places.
                Assert.Equal((tau < 0 ? 1.105287317 : 1.001365716) / 4, rms, 6);
            }
        }

        // ---- diagnostics and generalised linear models ----

        [Fact]
        public void G02FAE_StandardizedResiduals()
        {
            // r = e/sqrt(rms(1-h)), t = r sqrt((n-p-1)/(n-p-r^2)), D = r^2 h/(p(1-h)), T = |t| sqrt((n-p)h/(p(1-h))).
            double[] e = { 1, -2, 0.5, 3 }, h = { 0.2, 0.5, 0.1, 0.3 };
            var rows = After(Run(typeof(DalraVan.G02FAE)), "residuals", 4);
            for (int i = 0; i < 4; i++)
            {
                // These expected values assume rms = 2, n - p = 7 and p = 3. For the first case, r
                // = 1 / sqrt(1.6) = 0.7906.
                double r = e[i] / Math.Sqrt(2 * (1 - h[i])), t = r * Math.Sqrt(6 / (7 - r * r));
                Eq(new[] { i + 1, r, t, r * r * h[i] / (3 * (1 - h[i])), Math.Abs(t) * Math.Sqrt(7 * h[i] / (3 * (1 - h[i]))) }, rows[i], 6e-4);
            }
        }

        [Fact]
        public void G02FCE_DurbinWatson()
        {
            // Differences (-2,3,-4,3,-2,1,0,1,-2): d = 48/14; the bound dL lies below dU, so P(dL <= d) >= P(dU <= d).
            string o = Run(typeof(DalraVan.G02FCE));
            Eq(new[] { 48.0 / 14 }, ExampleRun.Numbers(o, "Durbin-Watson statistic"));
            var p = ExampleRun.Numbers(o, "Lower and upper bound");
            // The check is on ordering only: 0.5 <= p[1] <= p[0] <= 1.
            Assert.True(p[1] >= 0.5 && p[1] <= p[0] && p[0] <= 1, string.Join(" ", p));
        }

        [Fact]
        public void G02GAE_NormalLogLink()
        {
            // Group means 2 and 8: b = (ln 2, ln 4); rss 4 on 4 df, s = 1, var = s/(3 mu^2) per group.
            string o = Run(typeof(DalraVan.G02GAE));
            Eq(new[] { 4.0, 4 }, ExampleRun.Numbers(o, "Residual sum of squares ="));
            var b = After(o, "Estimate", 2);
            // The variance of eta is s / (3 mu^2), giving 1/12 for mu = 2. The slope, ln 8 - ln 2,
            // adds 1/192 for mu = 8.
            Eq(new[] { Math.Log(2), Math.Sqrt(1.0 / 12) }, b[0]);
            Eq(new[] { Math.Log(4), Math.Sqrt(1.0 / 12 + 1.0 / 192) }, b[1]);
            var r = After(o, "Residual       H", 6);
            // Each group has 3 cases, so every leverage is 1/3.
            Eq(new[] { 1, 2, -1, 1.0 / 3 }, r[0], 1e-3);
            Eq(new[] { 9, 8, 1, 1.0 / 3 }, r[5], 1e-3);
        }

        [Fact]
        public void G02GBE_BinomialLogit()
        {
            // Group proportions 0.3 and 0.7: b = (logit 0.3, 2 ln(7/3)), se = 1/sqrt(20*0.21) and sqrt(2/4.2).
            Func<double, double, double> d = (y, m) => 2 * (y * Math.Log(y / m) + (10 - y) * Math.Log((10 - y) / (10 - m)));
            string o = Run(typeof(DalraVan.G02GBE));
            Eq(new[] { 2 * (d(2, 3) + d(4, 3)) }, ExampleRun.Numbers(o, "Deviance ="));
            Eq(new[] { 2.0 }, ExampleRun.Numbers(o, "Degrees of freedom ="));
            var b = After(o, "Estimate", 2);
            Eq(new[] { Math.Log(3.0 / 7), 1 / Math.Sqrt(4.2) }, b[0]);
            Eq(new[] { 2 * Math.Log(7.0 / 3), Math.Sqrt(2 / 4.2) }, b[1]);
            var r = After(o, "Residual      H", 4);
            // The deviance residual is negative when y < m, as for y = 2 against 3, and each
            // leverage is 0.5 because the group has two observations.
            Eq(new[] { 10, 2, 3, -Math.Sqrt(d(2, 3)), 0.5 }, r[0], 1e-3);
            Eq(new[] { 10, 4, 3, Math.Sqrt(d(4, 3)), 0.5 }, r[1], 1e-3);
        }

        // ---- error paths: the wrapper's own message and ifail, not -9000 ----

        /// <summary>Runs call with warnings captured; checks ifail and that the wrapper printed text.</summary>
        static void Fails(Func<int> call, int code, string text) =>
            Assert.Contains("returned with ifail = " + code, ExampleRun.Fails(call, code, text));

        [Fact]
        public void CorrelationArguments_GiveConstraintMessages()
        {
            var x = new double[1, 3];
            Fails(() => { G02.g02bl(1, 3, x, new int[3], new double[3], 0, 2, new[] { 1, 2 }, new double[2], new double[2], new double[2, 2], new double[2, 2], out _, out int f); return f; },
                1, "On entry, n = 1.\n Constraint: n >= 2.");
            var z = new double[4, 2] { { 1, 2 }, { 2, 1 }, { 3, 4 }, { 4, 3 } };
            // itype must be -1 or 1.
            Fails(() => { G02.g02bn(4, 2, z, 2, new double[2, 2], out int f); return f; }, 4, "On entry, itype = 2.\n Constraint: itype = -1 , 1.");
            // Exactly ny entries of isz must be negative; here one is, against ny = 2.
            Fails(() => { G02.g02by(3, 2, 1, new[] { -1, 1, 1 }, new double[3, 3], new double[2, 2], out int f); return f; },
                2, "On entry, there are 1 elements of isz < 0\nrather than ny: ny = 2.");
        }

        [Fact]
        public void ShortMeansArray_GivesDimensionError()
        {
            var x = new double[3, 3] { { 1, 2, 3 }, { 2, 1, 5 }, { 4, 3, 2 } };
            // xbar has length 2 but m = 3, so the wrapper reports -4000 for the dimension.
            ExampleRun.Fails(() => { G02.g02ba(3, 3, x, new double[2], new double[3], new double[3, 3], new double[3, 3], out int f); return f; },
                -4000, "Invalid dimension for array xbar");
        }

        [Fact]
        public void RegressionArguments_GiveConstraintMessages()
        {
            Fails(() => { G02.g02ca(2, new[] { 1.0, 2 }, new[] { 1.0, 3 }, new double[20], out int f); return f; }, 1, "On entry, n = 2.\n Constraint: n > 2.");
            // All x values are equal, so Sxx = 0 and no slope is defined.
            Fails(() => { G02.g02ca(3, new[] { 1.0, 1, 1 }, new[] { 1.0, 3, 2 }, new double[20], out int f); return f; }, 2, "all n values of at least one of x and y are identical");
            var x = new double[3, 1] { { 1 }, { 2 }, { 3 } };
            Fails(() => { G02.g02da("M", "W", 3, x, 1, new[] { 1 }, 2, new[] { 1.0, 2, 4 }, new[] { 1.0, -1, 1 }, out _, out _, new double[2], new double[2], new double[3], new double[3], new double[3], new double[3, 3], out _, out _, new double[8], 1e-5, new double[9], out int f); return f; },
                3, "On entry, element 2 of wt < 0.0.");
            // With ip = 0 and an all-zero new column, the column counts as a combination of the
            // model terms.
            Fails(() => { G02.g02de("U", 3, 0, new double[3, 2], new double[3], new double[3], new double[3], out _, 1e-6, out int f); return f; },
                3, "x variable is a linear combination of existing model terms.");
        }

        [Fact]
        public void DiagnosticArguments_GiveConstraintMessages()
        {
            // A leverage above 1 is out of range.
            Fails(() => { G02.g02fa(10, 3, 1, new[] { 1.0 }, new[] { 1.5 }, 2, new double[1, 4], out int f); return f; }, 2, "On entry, h[(1)-1] = 1.5.");
            // n must exceed ip.
            Fails(() => { G02.g02fc(3, 3, new[] { 1.0, -1, 0 }, out _, out _, out _, out int f); return f; }, 1, "On entry, n = 3 and ip = 3.");
            // monlev = 2 is out of range and is rejected with ifail 1.
            Fails(() => { G02.g02ef(2, 5, new double[3], new double[6], 5, new[] { 1, 1 }, 4, 2, 0, new double[3], new double[3], out _, out _, out _, 2, null, out int f); return f; },
                1, "On entry, monlev = 2.");
        }
    }
}
