/*
 * Tests E04's constrained solvers and the global and integer solvers of E05 and H on small
 * problems worked out by hand in the comments. One problem, defined by Obj, Con, A, Bl and Bu, is
 * solved through direct, reverse-communication, SQP and sparse interfaces, and each run is checked
 * for the same point, objective, multipliers and constraint states. The other problems are a
 * constrained linear fit, the six-hump camel function, two integer programs and two multi-start
 * problems. Fails runs a call under ExampleRun.Capture and asserts both its ifail and part of the
 * printed message, and most tests use it on an option limit or a bad argument.
 */
using System;
using System.IO;
using Xunit;

namespace TalteRia.Tests
{
    public class E04NlpTests
    {
        /// <summary>
        /// Passes when got[i] lies within tol of want[i] for each index of want.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        // min (x0-2)^2 + (x1-1)^2 subject to x0 + x1 <= 2 and x1 - x0^2 >= 0: by hand the solution is (1, 1), f = 1,
        // grad f = (-2, 0) = l1 (1, 1) + l2 (-2, 1) gives l1 = -2/3 (upper bound), l2 = 2/3 (lower bound); the
        // Lagrangian's Hessian 2I - l2 diag(-2, 0) = diag(10/3, 2).
        static void Obj(ref int mode, int n, double[] x, ref double objf, double[] g, int nstate)
        {
            objf = Math.Pow(x[0] - 2, 2) + Math.Pow(x[1] - 1, 2);
            // The gradient is filled on every call whatever mode asks for; at (1, 1) it is (-2,
            // 0).
            g[0] = 2 * (x[0] - 2); g[1] = 2 * (x[1] - 1);
        }

        static void Con(ref int mode, int ncnln, int n, int[] needc, double[] x, double[] c, double[,] cjac, int nstate)
        {
            // Every call fills the constraint and its Jacobian row regardless of needc; at (1, 1)
            // c is 0 and the row is (-2, 1).
            c[0] = x[1] - x[0] * x[0];
            cjac[0, 0] = -2 * x[0]; cjac[0, 1] = 1;
        }

        /// <summary>
        /// The single linear row x0 + x1, bounded above by 2 in Bu.
        /// </summary>
        static readonly double[,] A = { { 1, 1 } };

        // The same problem by reverse communication: the caller evaluates what irevcm asks for.
        [Fact]
        public void E04UF_SolvesItByReverseCommunication()
        {
            var o = new E04.e04ufOptions();
            // irevcm starts at 0 for the first call; calls stops the loop after 10000 returns if
            // the routine never finishes.
            int irevcm = 0, iter = 0, ifail, calls = 0;
            // istate and clamda have one slot for each of the two variables, the linear row and
            // the nonlinear row; needc has one per nonlinear constraint.
            int[] istate = new int[4], needc = new int[1], iwork = new int[9];
            double objf = 0;
            double[] c = new double[1], clamda = new double[4], g = new double[2], x = { 0.5, 1.5 };
            double[,] cjac = new double[1, 2], r = new double[2, 2];
            do
            {
                // The routine returns after each step; irevcm 3 asks for the objective and
                // gradient and 6 for the constraint, and 0 means it has finished.
                E04.e04uf(ref irevcm, 2, 1, 1, A, Bl, Bu, ref iter, istate, c, cjac, clamda, ref objf, g, r, x, needc, iwork, new double[86], o, out ifail);
                // mode 2 asks for values and derivatives together, although Obj and Con fill both
                // anyway.
                int mode = 2;
                if (irevcm == 3) Obj(ref mode, 2, x, ref objf, g, 0);
                if (irevcm == 6) Con(ref mode, 1, 2, needc, x, c, cjac, 0);
            } while (irevcm != 0 && ++calls < 10000);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, 1.0 }, x, 1e-6);
            Assert.Equal(1.0, objf, 6);
            // clamda lists the variables, then the linear row (-2/3) and then the nonlinear row
            // (2/3).
            Near(new[] { 0, 0, -2.0 / 3, 2.0 / 3 }, clamda, 1e-5);
            // Both variables are free (0), the linear row is at its upper bound (2) and the
            // nonlinear row at its lower bound (1).
            Assert.Equal(new[] { 0, 0, 2, 1 }, istate);
            irevcm = 7;
            // Entering with irevcm = 7 is rejected with ifail 9.
            Fails(9, "On entry, irevcm = 7.", () => { E04.e04uf(ref irevcm, 2, 1, 1, A, Bl, Bu, ref iter, istate, c, cjac, clamda, ref objf, g, r, x, needc, new int[9], new double[86], o, out ifail); return ifail; });
        }
        /// <summary>
        /// Variables lie in [-10, 10], the linear row is at most 2 and the nonlinear row at least
        /// 0; 1e25 stands for no bound.
        /// </summary>
        static readonly double[] Bl = { -10, -10, -1e25, 0 }, Bu = { 10, 10, 2, 1e25 };

        [Fact]
        public void E04UC_SolvesTheSmallConstrainedProblem()
        {
            var o = new E04.e04ucOptions();
            int[] istate = new int[4];
            double[] c = new double[1], clamda = new double[4], g = new double[2], x = { 0.5, 1.5 };
            double[,] cjac = new double[1, 2], r = new double[2, 2];
            // Con and Obj are passed as method groups with the same signatures the
            // reverse-communication loop calls by hand.
            E04.e04uc(2, 1, 1, A, Bl, Bu, Con, Obj, out int iter, istate, c, cjac, clamda, out double f, g, r, x, o, out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, 1.0 }, x, 1e-6);
            Assert.Equal(1.0, f, 6);
            Assert.Equal(new[] { 0, 0, 2, 1 }, istate);
            Near(new[] { 0, 0, -2.0 / 3, 2.0 / 3 }, clamda, 1e-5);
            // cjac holds the Jacobian row at the solution (-2 x0, 1) = (-2, 1).
            Near(new[] { -2.0, 1.0 }, new[] { cjac[0, 0], cjac[0, 1] }, 1e-6);
            // r matches the factor of the Lagrangian's Hessian diag(10/3, 2): diagonal about 1.826
            // and 1.414, off-diagonal 0.
            Near(new[] { Math.Sqrt(10.0 / 3), 0, 0, Math.Sqrt(2) }, new[] { r[0, 0], r[0, 1], r[1, 0], r[1, 1] }, 1e-3);
        }

        // A Warm Start takes istate as the working set (0 to 3 each) and is refused with any other value; a Cold Start
        // does not read it.
        [Fact]
        public void E04UC_E04UF_TakeAWarmStartAndCheckIstate()
        {
            var o = new E04.e04ucOptions();
            // Setting "Warm Start" prints nothing for either options class.
            Assert.Equal("", ExampleRun.Capture(() => { o.Set("Warm Start"); new E04.e04usOptions().Set("Warm Start"); }));
            // The last entry, 7, lies outside the accepted range 0 to 3.
            int[] istate = { 0, 0, 2, 7 };
            double[] x = { 0.5, 1.5 }, clamda = new double[4];
            // run reuses x and istate across calls, so each run starts from whatever the previous
            // one left.
            Func<int> run = () => { E04.e04uc(2, 1, 1, A, Bl, Bu, Con, Obj, out int it, istate, new double[1], new double[1, 2], clamda, out double f, new double[2], new double[2, 2], x, o, out int fl); return fl; };
            // The message names the entry as (4)-1, the last of the four.
            Fails(9, "On entry with a Warm Start,\n istate[(4)-1] = 7.", run);
            var u = new E04.e04ufOptions();
            u.Set("Warm Start");
            int irevcm = 0, iter = 0;
            double objf = 0;
            // e04uf with its own Warm Start options rejects the same istate.
            Fails(9, "On entry with a Warm Start,\n istate[(4)-1] = 7.", () => { E04.e04uf(ref irevcm, 2, 1, 1, A, Bl, Bu, ref iter, istate, new double[1], new double[1, 2], clamda, ref objf, new double[2], new double[2, 2], x, new int[1], new int[9], new double[86], u, out int fl); return fl; });
            o.Set("Cold Start");   // istate not read
            // The Cold Start run ignores the bad 7 and overwrites istate with the solution's
            // working set.
            Assert.Equal(0, run());
            Near(new[] { 1.0, 1.0 }, x, 1e-6);
            o.Set("Warm Start");
            // That working set is within range, so the Warm Start now succeeds.
            Assert.Equal(0, run());   // from the solution's own istate
        }

        static void Fails(int code, string text, Func<int> call)
        {
            // ifail is set inside the captured action; the captured output is then searched for
            // text.
            int ifail = 0;
            string output = ExampleRun.Capture(() => ifail = call());
            Assert.Equal(code, ifail);
            Assert.Contains(text, output);
        }

        [Fact]
        public void E04WD_SolvesItAndKeepsToTheMajorIterationLimitSet()
        {
            var o = new E04.e04wdOptions();
            int[] istate = new int[4];
            double[] c = new double[1], clamda = new double[4], g = new double[2], x = { 0.5, 1.5 };
            double[,] cjac = new double[1, 2], h = new double[2, 2];
            // h comes back as the Lagrangian's Hessian, checked below against diag(10/3, 2).
            E04.e04wd(2, 1, 1, A, Bl, Bu, Con, Obj, out int iter, istate, c, cjac, clamda, out double f, g, h, x, o, out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, 1.0 }, x, 1e-6);
            Near(new[] { 0, 0, -2.0 / 3, 2.0 / 3 }, clamda, 1e-5);
            Near(new[] { 10.0 / 3, 0, 0, 2 }, new[] { h[0, 0], h[0, 1], h[1, 0], h[1, 1] }, 1e-3);
            // This Set overload takes the keyword and its value as separate arguments.
            o.Set("Major Iterations Limit", 2);
            x = new[] { 3.0, 0 };   // infeasible: the limit, not infeasibility, is what stops it
            Fails(6, "Major iteration limit reached.", () => { E04.e04wd(2, 1, 1, A, Bl, Bu, Con, Obj, out iter, istate, c, cjac, clamda, out f, g, h, x, o, out int fl); return fl; });
            // The reported iteration count equals the limit of 2.
            Assert.Equal(2, iter);
            // An unknown keyword produces an "option is invalid" message in the output.
            Assert.Contains("option is invalid", ExampleRun.Capture(() => o.Set("Major Nonsense", 3)));
            var v = new E04.e04vhOptions();   // e04vh's options take the same SQP words
            // Both the keyword-and-value form and, below, the single-string form are checked on
            // e04vh's options.
            Assert.Equal("", ExampleRun.Capture(() => { v.Set("Major Iterations Limit", 2); v.Set("Optimality Tolerance", 1e-8); }));
            Assert.Contains("option is invalid", ExampleRun.Capture(() => v.Set("Major Nonsense = 3")));
        }

        [Fact]
        public void E04WD_AppliesOptionLinesAfterACommentLineInTheBlock()
        {
            // A random name in the temp folder; the finally block deletes the file even if the
            // assertion fails.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // An options block framed by Begin and End, with a line starting with * between two
            // settings.
            File.WriteAllText(path, "Begin\nInfinite Bound Size = 1e25\n* comment\nMajor Iterations Limit = 2\nEnd\n");
            var o = new E04.e04wdOptions();
            // Reading the block prints nothing.
            try { Assert.Equal("", ExampleRun.Capture(() => o.Set(new DataReader(path)))); }
            finally { File.Delete(path); }
            int iter = 0;
            double[] x = { 3.0, 0 };
            Fails(6, "Major iteration limit reached.", () => { E04.e04wd(2, 1, 1, A, Bl, Bu, Con, Obj, out iter, new int[4], new double[1], new double[1, 2], new double[4], out double f, new double[2], new double[2, 2], x, o, out int fl); return fl; });
            // Stopping after 2 iterations shows the setting after the comment line took effect.
            Assert.Equal(2, iter);
        }

        // Fit x0 + x1 t to y = (1, 2, 4) at t = (0, 1, 2) with x0 + x1 <= 1.5: by hand x = (0, 1.5), residuals
        // (1, 0.5, 1), objective sum r^2 = 2.25, and -2 J'r = (-5, -5) = lambda (1, 1), lambda = -5.
        [Fact]
        public void E04US_FitsUnderALinearConstraint()
        {
            var o = new E04.e04usOptions();
            int[] istate = new int[3];
            double[] c = new double[1], f = new double[3], clamda = new double[3], x = { 0, 0 };
            double[,] fjac = new double[3, 2], r = new double[2, 2];
            double objf = 0;
            // mm is the number of observations; the callback returns the model values x0 + x1 t
            // and the Jacobian rows (1, t), and the constraint callback does nothing because there
            // are no nonlinear constraints.
            Func<int, int> run = mm => { E04.e04us(mm, 2, 1, 0, A, new double[] { -10, -10, -1e25 }, new double[] { 10, 10, 1.5 }, new double[] { 1, 2, 4 },
                (ref int mode, int nc, int n, int[] needc, double[] xx, double[] cc, double[,] cj, int ns) => { },
                (ref int mode, int m, int n, int needfi, double[] xx, double[] fv, double[,] fj, int ns) =>
                { for (int i = 0; i < 3; i++) { fv[i] = xx[0] + xx[1] * i; fj[i, 0] = 1; fj[i, 1] = i; } },
                out int iter, istate, c, new double[1, 2], f, fjac, clamda, out objf, r, x, o, out int ifail); return ifail; };
            // At (0, 1.5) the model gives (0, 1.5, 3), so the residuals are (1, 0.5, 1) and the
            // sum of squares is 1 + 0.25 + 1 = 2.25.
            Assert.Equal(0, run(3));
            Near(new[] { 0.0, 1.5 }, x, 1e-6);
            Assert.Equal(2.25, objf, 6);
            Near(new[] { 0.0, 1.5, 3.0 }, f, 1e-6);
            // c[0] comes back as 1.5, the value x0 + x1 of the linear row at the solution.
            Assert.Equal(1.5, c[0], 6);
            // Both variables are free and the linear row is at its upper bound (2).
            Assert.Equal(new[] { 0, 0, 2 }, istate);
            Assert.Equal(-5, clamda[2], 5);
            // The last Jacobian row is (1, t) with t = 2.
            Assert.Equal(2.0, fjac[2, 1]);
            // m = 0 is rejected with ifail 9.
            Fails(9, "On entry, m = 0.", () => run(0));
        }

        // The six-hump camel function on [-3, 3] x [-2, 2]: global minimum -1.0316284535 at (0.0898, -0.7126) and
        // (-0.0898, 0.7126) (scipy.optimize.minimize from those points gives the same to 10 digits).
        static void Camel(int n, double[] x, out double f, int nstate, out int inform)
        {
            // a = x0^2 and b = x1^2, so f = 4 x0^2 - 2.1 x0^4 + x0^6 / 3 + x0 x1 - 4 x1^2 + 4
            // x1^4.
            double a = x[0] * x[0], b = x[1] * x[1];
            f = (4 - 2.1 * a + a * a / 3) * a + x[0] * x[1] + (-4 + 4 * b) * b;
            inform = 0;
        }

        static int E05jb(E05.e05jbOptions o, int ibound, double[] x, out double obj)
        {
            // Runs e05jb on Camel over [-3, 3] x [-2, 2] with a monitor that does nothing, and
            // returns its ifail.
            E05.e05jb(2, Camel, ibound, 0, new double[] { -3, -2 }, new double[] { 3, 2 }, new double[2, 3], new int[2], new int[2],
                (int n, int nc, double[] xb, int[] ic, double[,] l, int[] np, int[] ip, int nb, double[,] xb2, double[] bl, double[] bu, int ns, out int inf) => inf = 0,
                x, out obj, o, out int ifail);
            return ifail;
        }

        [Fact]
        public void E05JB_FindsTheGlobalMinimumAndKeepsToTheLimitsSet()
        {
            var o = new E05.e05jbOptions();
            double[] x = new double[2];
            Assert.Equal(0, E05jb(o, 0, x, out double obj));
            Assert.Equal(-1.0316284535, obj, 7);
            Assert.InRange(Math.Abs(x[0]), 0.0898 - 1e-3, 0.0898 + 1e-3);
            // At either minimum x1 has the opposite sign to x0, so this product is 0.7126
            // whichever of the two was found.
            Assert.InRange(x[1] * Math.Sign(-x[0]), 0.7126 - 1e-3, 0.7126 + 1e-3);
            var t = new E05.e05jbOptions();
            t.Set("Target Objective Value", -2.0);   // below the global minimum: never reached
            // With a target below the minimum the run ends only on its evaluation budget, reported
            // as ifail 5.
            Fails(5, "The function evaluations limit was exceeded.", () => E05jb(t, 0, x, out obj));
            o.Set("Function Evaluations Limit", 15);
            o.Set("Local Searches", "Off");
            // A budget of 15 with local searches off also runs out, with ifail 5.
            Fails(5, "The function evaluations limit was exceeded.", () => E05jb(o, 0, x, out obj));
            // ibound 7 is rejected with ifail 2.
            Fails(2, "On entry, ibound = 7.", () => E05jb(o, 7, x, out obj));
            // A negative evaluation limit is reported in the output.
            Assert.Contains("non-positive value of (nf): nf = -3", ExampleRun.Capture(() => o.Set("Function Evaluations Limit = -3")));
        }

        [Fact]
        public void E05JB_ReportsTheSpentBudgetWithLocalSearchesOn()
        {
            var o = new E05.e05jbOptions();   // Local Searches On, the default
            o.Set("Function Evaluations Limit", 20);
            // A budget of 20 is still exceeded when local searches are on.
            Fails(5, "The function evaluations limit was exceeded.", () => E05jb(o, 0, new double[2], out double obj));
        }

        // max 5 x0 + 8 x1 subject to x0 + x1 <= 6, 5 x0 + 9 x1 <= 45, x >= 0 integer: the LP optimum is (2.25, 3.75)
        // with 41.25, the integer one (0, 5) with 40 (by enumerating x1 = 0..5 by hand).
        static int H02bb(int m, double[] x, out double obj, int maxdpt = 10)
        {
            int itmax = 0; double toliv = 0, tolfes = 0, big = 1e20;
            // The costs (-5, -8) turn the maximisation into a minimisation, so the optimum comes
            // back as -40; bl and bu list the variables first and then the two rows.
            H.h02bb(ref itmax, 0, 2, m, new double[,] { { 1, 1 }, { 5, 9 } }, new double[] { 0, 0, -1e25, -1e25 }, new double[] { 1e25, 1e25, 6, 45 },
                new[] { 1, 1 }, new double[] { -5, -8 }, 0, 0, maxdpt, ref toliv, ref tolfes, ref big, x, out obj, new int[10], new double[10],
                new H.h02bbOptions(), out int ifail);
            return ifail;
        }

        [Fact]
        public void H02BB_FindsTheIntegerOptimumAndReportsBadArguments()
        {
            double[] x = new double[2];
            Assert.Equal(0, H02bb(2, x, out double obj));
            // For x1 = 5 the rows allow only x0 = 0, giving 40; x1 = 4 allows x0 = 1, giving 5 +
            // 32 = 37; lower x1 gives less.
            Assert.Equal(-40.0, obj, 9);
            Near(new[] { 0.0, 5.0 }, x, 1e-9);
            // m = -1 is rejected with ifail 6.
            Fails(6, "On entry, m = -1.", () => H02bb(-1, x, out obj));
            // maxdpt 1 is below the minimum of 2.
            Fails(6, "Constraint: maxdpt >= 2.", () => H02bb(2, x, out obj, 1));
        }

        // (x0^2 - 1)^2 + (x1 - x0)^2 on [-2, 2]^2 has its two minima, both 0, at (1, 1) and (-1, -1); its Hessian
        // there is [[10, -2], [-2, 2]], so R'R = H gives R = [[sqrt 10, -2/sqrt 10], [0, sqrt(2 - 0.4)]].
        [Fact]
        public void E05UC_FindsBothMinimaFromSobolStartsAndKeepsOptionsSet()
        {
            var o = new E05.e05ucOptions();
            o.Set("Optimality Tolerance = 1e-12");
            // A real option set by string reads back unchanged through Get.
            o.Get("Optimality Tolerance", out double tol);
            Assert.Equal(1e-12, tol);
            o.Set("Verify Level = 1");
            o.Get("Verify Level", out int verify);
            Assert.Equal(1, verify);
            // In x, g and cl each column is one reported solution and each row one variable; r's
            // third index picks the solution.
            double[,] x = new double[2, 2], g = new double[2, 2], cl = new double[2, 2];
            double[,,] r = new double[2, 2, 2];
            double[] f = new double[2];
            int[] iter = new int[2], info = new int[2];
            int ifail = 0;
            // b is the upper bound on x0; 2 gives the square [-2, 2]^2 and -3 puts it below the
            // lower bound -2.
            Func<double, int> run = b => { E05.e05uc(2, 0, 0, new double[0, 0], new double[] { -2, -2 }, new double[] { b, 2 },
                (ref int mode, int nc, int n, int[] needc, double[] xx, double[] c, double[,] cj, int ns) => { },
                (ref int mode, int n, double[] xx, ref double objf, double[] gr, int ns) =>
                {
                    double u = xx[0] * xx[0] - 1, v = xx[1] - xx[0];
                    // With u = x0^2 - 1 and v = x1 - x0, the x0-derivative of u^2 + v^2 is 2u * 2
                    // x0 + 2v * (-1) = 4 x0 u - 2 v.
                    objf = u * u + v * v; gr[0] = 4 * xx[0] * u - 2 * v; gr[1] = 2 * v;
                }, 8, x, E05.e05ucz, true, 2, f, g, iter, new double[0, 2], new double[0, 2, 2], 2, r, 2, cl, new int[2, 2], o, info, out ifail);
                return ifail; };
            Assert.Equal(0, run(2));
            Near(new[] { 0.0, 0.0 }, f, 1e-10);
            Near(new[] { 1.0, 1.0 }, new[] { Math.Abs(x[0, 0]), Math.Abs(x[0, 1]) }, 1e-5);
            // Opposite x0 in the two solutions shows both minima were found.
            Assert.Equal(0.0, x[0, 0] + x[0, 1], 5);
            // Equal x0 and x1 in the first solution places it at (1, 1) or (-1, -1).
            Assert.Equal(x[0, 0], x[1, 0], 5);
            // r's first solution read as R[0,0], R[0,1], R[1,0], R[1,1]: about 3.162, -0.632, 0
            // and 1.265.
            Near(new[] { Math.Sqrt(10), -2 / Math.Sqrt(10), 0, Math.Sqrt(1.6) }, new[] { r[0, 0, 0], r[0, 1, 0], r[1, 0, 0], r[1, 1, 0] }, 1e-3);
            // The message numbers the variable from 1.
            Fails(1, "On entry, bl[(i)-1] > bu[(i)-1]: i = 1.", () => run(-3));
        }

        // Least squares on F = (x0^2 - 1, x1) with y = 0: two minima, (1, 0) and (-1, 0), with F = 0 and
        // Jacobian rows (2 x0, 0), (0, 1).
        [Fact]
        public void E05US_FindsBothLeastSquaresMinima()
        {
            double[,] x = new double[2, 2], fv = new double[2, 2];
            double[,,] fj = new double[2, 2, 2];
            double[] f = new double[2];
            int ifail = 0;
            // mm is the number of residuals, and the data y are zero; the callback returns F and
            // its Jacobian.
            Func<int, int> run = mm => { E05.e05us(mm, 2, 0, 0, new double[0, 0], new double[] { -2, -2 }, new double[] { 2, 2 }, new double[2],
                (ref int mode, int nc, int n, int[] needc, double[] xx, double[] c, double[,] cj, int ns) => { },
                (ref int mode, int m, int n, int needfi, double[] xx, double[] F, double[,] J, int ns) =>
                { F[0] = xx[0] * xx[0] - 1; F[1] = xx[1]; J[0, 0] = 2 * xx[0]; J[0, 1] = 0; J[1, 0] = 0; J[1, 1] = 1; },
                8, x, E05.e05ucz, true, 2, f, fv, fj, 2, new int[2], new double[0, 2], new double[0, 2, 2], 2, new double[2, 2],
                new int[2, 2], new E05.e05usOptions(), new int[2], out ifail); return ifail; };
            Assert.Equal(0, run(2));
            Near(new[] { 0.0, 0.0 }, f, 1e-10);
            // The two solutions have opposite x0, so both minima (1, 0) and (-1, 0) were found.
            Assert.Equal(0.0, x[0, 0] + x[0, 1], 5);
            // For the first solution |x0| = 1, x1 = 0 and the first residual is 0.
            Near(new[] { 1.0, 0.0, 0.0 }, new[] { Math.Abs(x[0, 0]), x[1, 0], fv[0, 0] }, 1e-5);
            // The Jacobian entry 2 x0 is checked against the second solution's own x0.
            Assert.Equal(2 * x[0, 1], fj[0, 0, 1], 5);
            // m = 0 is rejected with ifail 1.
            Fails(1, "On entry, m = 0.\n Constraint: m > 0.", () => run(0));
        }

        // min (x0 - 0.4)^2 + (x1 - 2.6)^2 (H = 2I, c = (-0.8, -5.2), objective x'Hx/2 + c'x) with x0 + x1 <= 2 and
        // x integer: by hand the best point is (0, 2) (0.52 against 2.12 for (-1, 3) and 2.92 for (1, 1)), objective -6.4.
        static int H02cb(int mdepth, double[] xs, out double obj, H.h02cbOptions o = null)
        {
            // The objective is x'Hx/2 + c'x; at (0, 2) that is 4 - 10.4 = -6.4, the same as 0.52
            // minus the constant 0.16 + 6.76. The callback returns H x from the matrix it is
            // given.
            H.h02cb(2, 1, new double[,] { { 1, 1 } }, new double[] { -5, -5, -1e25 }, new double[] { 5, 5, 2 }, new[] { -0.8, -5.2 },
                new double[,] { { 2, 0 }, { 0, 2 } }, (int n, int j, double[,] h, double[] x, double[] hx, H.h02cbOptions op) =>
                { for (int i = 0; i < n; i++) hx[i] = h[i, 0] * x[0] + h[i, 1] * x[1]; },
                new[] { 1, 2 }, mdepth, new int[3], xs, out obj, new double[1], new double[3], 0,
                (int f, int nodes, int d, double o, double[] x, ref double bv, double[] bs, double[] bl, double[] bu, int n, ref bool halt, ref int count) => { },
                o ?? new H.h02cbOptions(), out int ifail);
            return ifail;
        }

        [Fact]
        public void H02CB_FindsTheIntegerQPOptimum()
        {
            double[] xs = new double[2];
            // The 20 is mdepth.
            Assert.Equal(0, H02cb(20, xs, out double obj));
            Near(new[] { 0.0, 2.0 }, xs, 1e-9);
            Assert.Equal(-6.4, obj, 6);
            // Problem Type LP drops H: -0.8 x0 - 5.2 x1 is least with x1 = 5 and x0 = 2 - 5 = -3 (each unit moved
            // from x0 to x1 gains 4.4), -23.6.
            var o = new H.h02cbOptions();
            o.Set("Problem Type = LP");
            Assert.Equal(0, H02cb(20, xs, out obj, o));
            Near(new[] { -3.0, 5.0 }, xs, 1e-9);
            // Check: -0.8 * -3 - 5.2 * 5 = 2.4 - 26 = -23.6.
            Assert.Equal(-23.6, obj, 6);
            // mdepth 0 is rejected with ifail 1.
            Fails(1, "On entry, mdepth = 0.", () => H02cb(0, xs, out obj));
        }

        // The same problem in sparse form: row 1 is x0 + x1 <= 2, row 2 (free) the linear objective; xs = (x, A x).
        [Fact]
        public void H02CE_FindsTheSameOptimumFromSparseData()
        {
            // xs holds the two variables followed by the two rows.
            double[] xs = new double[4];
            int ns = 0, ifail;
            // Columns are stored by start position (1, 3, 5, counted from 1), each with row 1
            // (coefficient 1) and row 2 (cost -0.8 or -5.2); the Hessian callback returns 2 x for
            // the first ncolh columns.
            Func<int, int> run = ncolh => { H.h02ce(2, 2, 4, 2, ncolh, (int nstate, int nc, double[] x, double[] hx) => { for (int i = 0; i < nc; i++) hx[i] = 2 * x[i]; },
                new[] { 1, -0.8, 1, -5.2 }, new[] { 1, 2, 1, 2 }, new[] { 1, 3, 5 }, new double[] { -5, -5, -1e25, -1e25 }, new double[] { 5, 5, 2, 1e25 },
                "C", new[] { "", "", "", "", "" }, 1, new[] { "" }, ref ns, xs, new[] { 1, 2 }, 2, 20, new int[4], out int miniz, out int minz, out double obj,
                new double[4], 0, new int[4], new double[8],
                (int f, int nodes, int d, double o, double[] x, ref double bv, double[] bs, double[] bl, double[] bu, int n, ref bool halt, ref int count) => { },
                new H.h02ceOptions(), out ifail);
                // obj is checked inside: -6.4 on success and 0 when the arguments are refused.
                Assert.Equal(ifail == 0 ? -6.4 : 0.0, obj, 6); return ifail; };
            Assert.Equal(0, run(2));
            // At (0, 2) row 1 is 0 + 2 = 2 and the objective row is -5.2 * 2 = -10.4.
            Near(new[] { 0.0, 2.0, 2.0, -10.4 }, xs, 1e-9);
            // ncolh 3 exceeds n = 2.
            Fails(1, "On entry, ncolh = 3 and n = 2.", () => run(3));
        }

        // The e04uc problem in sparse form: row 1 the nonlinear x1 - x0^2 >= 0 (both entries nonlinear), row 2 the
        // linear x0 + x1 <= 2; xs = (x, rows) and the multipliers as e04uc's, rows in e04ug's order.
        static int E04ug(int nonln, double[] xs, double[] clamda)
        {
            int ns = 0;
            // The constraint callback fills row 1 and its two Jacobian entries (-2 x0, 1); the
            // objective callback calls Obj with mode 2.
            E04.e04ug((ref int mode, int nc, int nj, int nz, double[] x, double[] f, double[] fj, int st) => { f[0] = x[1] - x[0] * x[0]; fj[0] = -2 * x[0]; fj[1] = 1; },
                (ref int mode, int nl, double[] x, ref double objf, double[] g, int st) => { int m2 = 2; Obj(ref m2, 2, x, ref objf, g, st); },
                2, 2, 1, nonln, 2, 0, 4, new double[] { 0, 1, 0, 1 }, new[] { 1, 2, 1, 2 }, new[] { 1, 3, 5 }, new double[] { -10, -10, 0, -1e25 },
                new double[] { 10, 10, 1e25, 2 }, "C", 1, new[] { "" }, ref ns, xs, new int[4], clamda, out int miniz, out int minz, out int ninf,
                out double sinf, out double obj, new int[500], new double[500], new E04.e04ugOptions(), out int ifail);
            // The objective is checked only when the solve succeeded.
            if (ifail == 0) Assert.Equal(1.0, obj, 6);
            return ifail;
        }

        [Fact]
        public void E04UG_SolvesTheSparseForm()
        {
            // xs starts at the point (0.5, 1.5), with both row values 0.
            double[] xs = { 0.5, 1.5, 0, 0 }, clamda = new double[4];
            Assert.Equal(0, E04ug(2, xs, clamda));
            // At (1, 1) the nonlinear row is 1 - 1 = 0 and the linear row 1 + 1 = 2.
            Near(new[] { 1.0, 1.0, 0.0, 2.0 }, xs, 1e-6);
            // The same multipliers as e04uc's, swapped because the nonlinear row comes first here.
            Near(new[] { 0, 0, 2.0 / 3, -2.0 / 3 }, clamda, 1e-5);
            // nonln 3 exceeds n = 2 and is rejected with ifail 7.
            Fails(7, "On entry, nonln = 3 and\n n = 2.", () => E04ug(3, xs, clamda));
        }

        [Fact]
        public void E04UC_ReportsInconsistentBoundsAndWrongDerivativesWhenVerifying()
        {
            int[] istate = new int[4];
            double[] x = { 0, 0 };
            var o = new E04.e04ucOptions();
            // run takes the upper bounds and the objective so each check can change one of them.
            Func<double[], E04.E04UC_OBJFUN, int> run = (bu, obj) => { E04.e04uc(2, 1, 1, A, Bl, bu, Con, obj, out int it, istate, new double[1], new double[1, 2], new double[4], out double f, new double[2], new double[2, 2], x, o, out int fl); return fl; };
            // An upper bound of -1 on the nonlinear row is below its lower bound of 0, reported as
            // ifail 9.
            Fails(9, "the bounds on nonlinear constraint 1 are\ninconsistent", () => run(new double[] { 10, 10, 2, -1 }, Obj));
            o.Set("Verify Level = 1");
            // With derivative checking on, adding 1 to the second gradient component is reported
            // as ifail 7.
            Fails(7, "Large errors found in the derivatives.", () => run(Bu, (ref int mode, int n, double[] xx, ref double f, double[] g, int ns) => { Obj(ref mode, n, xx, ref f, g, ns); g[1] += 1; }));
        }
    }
}
