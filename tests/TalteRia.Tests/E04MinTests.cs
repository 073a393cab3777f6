/*
 * Runs each E04 minimiser on a small problem with a known answer and checks ifail, the returned
 * point and objective, and outputs such as gradients, multipliers, Hessians or singular values.
 * Several tests then change one option on the same problem, such as an iteration limit or a
 * tolerance, and check the nonzero ifail and the printed message, which ExampleRun.Capture
 * collects. The static helpers supply the tolerance check and the objective, residual and
 * derivative functions that several tests share. The last test passes one invalid argument to each
 * routine and checks the ifail and message it gets back.
 */
using System;
using System.Linq;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>E04 through the public wrappers: the one-variable, unconstrained, least-squares and
    /// bound-constrained minimisers, dense LP and derivative estimation, then their error paths.</summary>
    public class E04MinTests
    {
        /// <summary>
        /// Checks got[i] against want[i] for each index of want only, so extra entries in got are
        /// ignored and a shorter got throws IndexOutOfRangeException.
        /// </summary>
        static void Near(double[] want, double[] got, double tol)
        {
            for (int i = 0; i < want.Length; i++) Assert.InRange(got[i], want[i] - tol, want[i] + tol);
        }

        /// <summary>
        /// Rosenbrock's function is zero only at (1, 1); at the start (-1.2, 1) it is 100 * (1 -
        /// 1.44)^2 + 2.2^2 = 19.36 + 4.84 = 24.2.
        /// </summary>
        static double Rosen(double[] x) => 100 * Math.Pow(x[1] - x[0] * x[0], 2) + Math.Pow(1 - x[0], 2);
        static void RosenGrad(double[] x, double[] g)
        {
            // The first term is the x0-derivative of 100 (x1 - x0^2)^2 and the second that of (1 -
            // x0)^2; both components vanish at (1, 1).
            g[0] = -400 * x[0] * (x[1] - x[0] * x[0]) - 2 * (1 - x[0]);
            g[1] = 200 * (x[1] - x[0] * x[0]);
        }

        // sin has its minimum -1 on [3.5, 5] at 3 pi / 2
        [Fact]
        public void E04AB_E04BB_MinimumOfSine()
        {
            // a and b are passed by ref and come back as the final bracket around x, which the
            // width check below relies on.
            double e1 = 1e-9, e2 = 0, a = 3.5, b = 5, x, f, g;
            int maxcal = 100, ifail;
            E04.e04ab((double xc, out double fc) => fc = Math.Sin(xc), ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(1.5 * Math.PI, x, 6);
            Assert.Equal(-1.0, f, 12);
            Assert.True(a <= x && x <= b && b - a <= 1e-8);
            // The first call narrowed a and b, so they are reset before e04bb searches the same
            // interval.
            a = 3.5; b = 5;
            // e04bb also takes the derivative cos x, which is zero at 3 pi / 2 and is the reason g
            // is expected to be 0.
            E04.e04bb((double xc, out double fc, out double gc) => { fc = Math.Sin(xc); gc = Math.Cos(xc); }, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, out g, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(1.5 * Math.PI, x, 6);
            Assert.Equal(0.0, g, 6);
        }

        // x^4 - 3x^2 + x on [0.3, 2]: minimum at 1.130901122629986, the root of 4x^3 - 6x + 1 (mpmath); f is flat
        // to rounding there, so [a, b] must close in around it by the sign of g
        [Fact]
        public void E04BB_ClosesInOnTheMinimumWhereFIsFlat()
        {
            // Here the tolerances are reversed from the sine test: e1 is 0 and e2 is 1e-9.
            double e1 = 0, e2 = 1e-9, a = 0.3, b = 2, x, f, g;
            int maxcal = 200, ifail, calls = 0;
            E04.e04bb((double xc, out double fc, out double gc) => { calls++; fc = xc * xc * xc * xc - 3 * xc * xc + xc; gc = 4 * xc * xc * xc - 6 * xc + 1; }, ref e1, ref e2, ref a, ref b, ref maxcal, out x, out f, out g, out ifail);
            Assert.Equal(0, ifail);
            // calls counts every evaluation; staying at or under 40, well below maxcal of 200,
            // shows the bracket shrinks steadily even where f gives no usable comparison.
            Assert.True(calls <= 40);
            // The exact minimiser is checked to lie inside the final [a, b] rather than compared
            // with x, since f cannot tell nearby points apart.
            Assert.InRange(1.130901122629986, a, b);
        }

        // Nelder-Mead on (x0 - 1)^2 + 10 (x1 + 2)^2; every vertex the monitor sees at the end lies near (1, -2)
        [Fact]
        public void E04CB_SimplexReachesTheMinimum()
        {
            double[] x = { 0, 0 };
            double[,] last = null;
            // The two tolerances are, in order, the ones the error test below calls tolf and tolx.
            // The monitor stores its own copy of the simplex on every call, so after the run last
            // holds the last simplex it was shown.
            E04.e04cb(2, x, out double f, 1e-14, 1e-7, (int n, double[] xc, out double fc) => fc = Math.Pow(xc[0] - 1, 2) + 10 * Math.Pow(xc[1] + 2, 2),
                (fmin, fmax, sim, n, ncall, serror, vratio) => last = (double[,])sim.Clone(), 2000, out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, -2.0 }, x, 1e-6);
            Assert.Equal(0.0, f, 10);
            // With two variables the simplex has three vertices, one per row of last.
            for (int i = 0; i < 3; i++) Near(new[] { 1.0, -2.0 }, new[] { last[i, 0], last[i, 1] }, 1e-6);
        }

        // L-BFGS on Rosenbrock's function from (-1.2, 1): minimum 0 at (1, 1); an iteration limit set
        // through the options stops it early
        [Fact]
        public void E04DG_RosenbrockAndIterationLimit()
        {
            // The callback ignores mode and nstate and fills both the objective and the gradient
            // on every call.
            E04.E04DG_OBJFUN fun = (ref int mode, int n, double[] x, out double objf, double[] g, int nstate) => { objf = Rosen(x); RosenGrad(x, g); };
            double[] x = { -1.2, 1 }, g = new double[2];
            E04.e04dg(2, fun, out int iter, out double f, g, x, new E04.e04dgOptions(), out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, 1.0 }, x, 1e-5);
            // More than five iterations with the defaults means a limit of 3 must interrupt the
            // second run.
            Assert.True(f < 1e-10 && iter > 5);
            var opt = new E04.e04dgOptions();
            opt.Set("Iteration Limit = 3");
            // The first run overwrote x with the solution, so it is set back to the start point.
            x = new[] { -1.2, 1 };
            string output = ExampleRun.Capture(() => E04.e04dg(2, fun, out iter, out f, g, x, opt, out ifail));
            // For e04dg, stopping on the iteration limit gives ifail 3.
            Assert.Equal(3, ifail);
            Assert.Contains("Too many iterations.", output);
            // Defaults restores the tolerance as well as the limit
            opt.Set("Optimality Tolerance = 1e-2");
            opt.Set("Defaults");
            x = new[] { -1.2, 1 };
            E04.e04dg(2, fun, out iter, out f, g, x, opt, out ifail);
            // Reaching (1, 1) within 1e-5 with ifail 0 shows that neither the loose 1e-2 tolerance
            // nor the limit of 3 is still in force.
            Assert.Equal(0, ifail); Near(new[] { 1.0, 1.0 }, x, 1e-5);
        }

        // Extended Rosenbrock in four variables from (-1.2, 1, -1.5, 1.2): minimum 0 at (1, 1, 1, 1). A run that
        // meets its optimality test within the limit ends with ifail 0; a limit of 10 iterations stops the run
        // there, with fewer calls than the whole run took
        [Fact]
        public void E04DG_IterationLimitStopsTheRun()
        {
            int calls = 0;
            E04.E04DG_OBJFUN fun = (ref int mode, int n, double[] x, out double objf, double[] g, int nstate) =>
            {
                // Every evaluation is counted, so that the two runs can be compared by cost.
                calls++; objf = 0;
                // The objective is Rosenbrock's function summed over the pairs (x0, x1) and (x2,
                // x3); the loop assumes n is even.
                for (int i = 0; i < n; i += 2)
                {
                    // Each pair is copied into its own arrays so the two-variable helpers can be
                    // reused, and the pair's gradient is copied back into g.
                    double[] xi = { x[i], x[i + 1] }, gi = new double[2];
                    objf += Rosen(xi); RosenGrad(xi, gi); g[i] = gi[0]; g[i + 1] = gi[1];
                }
            };
            var opt = new E04.e04dgOptions();
            // An explicit limit of 100 makes the first run's success also show that it finishes
            // within that limit.
            opt.Set("Iteration Limit = 100");
            double[] x0 = { -1.2, 1, -1.5, 1.2 }, x = (double[])x0.Clone(), g = new double[4];
            E04.e04dg(4, fun, out int iter, out double f, g, x, opt, out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.0, 1, 1, 1 }, x, 1e-6);
            // At least 11 iterations means a limit of 10 cannot let the second run converge.
            Assert.InRange(iter, 11, 100);
            // The evaluations of the whole run are kept, then the counter is reset for the limited
            // run.
            int whole = calls;
            calls = 0;
            // The same options object is reused, so only the limit differs between the two runs.
            opt.Set("Iteration Limit = 10");
            x = (double[])x0.Clone();
            ExampleRun.Capture(() => E04.e04dg(4, fun, out iter, out f, g, x, opt, out ifail));
            Assert.Equal(3, ifail);
            // The reported iteration count equals the limit exactly.
            Assert.Equal(10, iter);
            Assert.True(calls < whole);
        }

        // y = 2 exp(-t / 2) exactly at t = 0..5: each least-squares routine recovers (2, -0.5) with sum 0
        static readonly double[] T = { 0, 1, 2, 3, 4, 5 };
        /// <summary>
        /// Residuals of the model x0 exp(x1 t) against the data 2 exp(-t / 2); for example at the
        /// start (1, 0) and t = 0 the residual is 1 - 2 = -1, and all six vanish at (2, -0.5).
        /// </summary>
        static void Res(double[] x, double[] f) { for (int i = 0; i < 6; i++) f[i] = x[0] * Math.Exp(x[1] * T[i]) - 2 * Math.Exp(-0.5 * T[i]); }
        /// <summary>
        /// Columns are the partial derivatives in x0 and x1; at (2, -0.5) and t = 2 the row is
        /// (e^-1, 4 e^-1).
        /// </summary>
        static void Jac(double[] x, double[,] J) { for (int i = 0; i < 6; i++) { J[i, 0] = Math.Exp(x[1] * T[i]); J[i, 1] = x[0] * T[i] * Math.Exp(x[1] * T[i]); } }

        [Fact]
        public void E04FY_E04GY_E04FC_E04GD_RecoverTheModel()
        {
            // Every routine starts from (1, 0), so x is reset before each call.
            double[] want = { 2, -0.5 }, x = { 1, 0 }, fvec = new double[6], s = new double[2];
            double[,] fjac = new double[6, 2], v = new double[2, 2], J = new double[6, 2];
            // e04fy is given only the residuals.
            E04.e04fy(6, 2, (m, n, xc, f) => Res(xc, f), x, out double ss, out int ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-6); Assert.Equal(0, ss, 10);
            x = new double[] { 1, 0 };
            // e04gy is given the residuals and the Jacobian together.
            E04.e04gy(6, 2, (m, n, xc, f, fj) => { Res(xc, f); Jac(xc, fj); }, x, out ss, out ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-6);
            x = new double[] { 1, 0 };
            // The 400 is maxcal: the same call with 0 there fails in ErrorPaths with "maxcal >=
            // 1".
            E04.e04fc(6, 2, (ref int fl, int m, int n, double[] xc, double[] f) => Res(xc, f), null, 0, 400, 0.5, 0, 10, x, out ss, fvec, fjac, s, v, out int niter, out int nf, out ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-6); Assert.Equal(0, ss, 10);
            // the singular values of the Jacobian at the solution: their squares sum to its Frobenius norm squared
            Jac(want, J);
            // Cast enumerates all twelve entries of the exact Jacobian at the solution, so the sum
            // is its Frobenius norm squared.
            Assert.Equal(J.Cast<double>().Sum(q => q * q), s[0] * s[0] + s[1] * s[1], 5);
            // fjac comes back holding the Jacobian at the returned x, compared entry by entry with
            // the exact one in row-major order.
            Near(J.Cast<double>().ToArray(), fjac.Cast<double>().ToArray(), 1e-5);
            x = new double[] { 1, 0 };
            int calls = 0;
            // e04gd gets exact derivatives and a monitor that only counts its calls.
            E04.e04gd(6, 2, (ref int fl, int m, int n, double[] xc, double[] f, double[,] fj) => { Res(xc, f); Jac(xc, fj); },
                (m, n, xc, f, fj, sv, ig, it, nfc) => calls++, 1, 100, 0.5, 0, 10, x, out ss, fvec, fjac, s, v, out niter, out nf, out ifail);
            // With exact derivatives the point is checked to 1e-8, and at least one monitor call
            // per iteration is required.
            Assert.Equal(0, ifail); Near(want, x, 1e-8); Assert.True(calls >= niter && niter > 1);
        }

        // (x0 - 2)^2 + (x1 - 2)^2 on [0, 1] x [0, 3]: the minimum 1 at (1, 2), gradient (-2, 0), x0 on its upper bound
        static double Fb(double[] x) => Math.Pow(x[0] - 2, 2) + Math.Pow(x[1] - 2, 2);
        /// <summary>
        /// At the solution (1, 2) this gives (-2, 0): the nonzero x0 component points past the
        /// bound x0 &lt;= 1 that holds it.
        /// </summary>
        static void Gb(double[] x, double[] g) { g[0] = 2 * (x[0] - 2); g[1] = 2 * (x[1] - 2); }

        [Fact]
        public void E04KY_E04KZ_E04LY_E04KD_E04LB_BoundedMinimum()
        {
            // For two variables hesl has one entry, the one off-diagonal element, and hesd the two
            // diagonal ones; the Hessian of Fb is 2I.
            double[] want = { 1, 2 }, g = new double[2], hesl = new double[1], hesd = new double[2];
            int[] istate = new int[2];
            double f; int ifail;
            // X builds a fresh start (0.5, 0.5) on each call because every routine overwrites x.
            Func<double[]> X = () => new double[] { 0.5, 0.5 };
            double[] x = X();
            // The 0 is ibound, which ErrorPaths shows must lie in 0..3; the int and double arrays
            // after g are workspaces.
            E04.e04ky(2, 0, (int n, double[] xc, out double fc, double[] gc) => { fc = Fb(xc); Gb(xc, gc); }, new double[] { 0, 0 }, new double[] { 1, 3 }, x, out f, g, new int[4], new double[18], out ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-6); Assert.Equal(1, f, 8);
            x = X();
            E04.e04kz(2, 0, (int n, double[] xc, out double fc, double[] gc) => { fc = Fb(xc); Gb(xc, gc); }, new double[] { 0, 0 }, new double[] { 1, 3 }, x, out f, g, out ifail);
            // The gradient returned at the solution is the exact (-2, 0), nonzero only in the
            // component held by the bound.
            Assert.Equal(0, ifail); Near(want, x, 1e-6); Near(new[] { -2.0, 0 }, g, 1e-6);
            x = X();
            E04.e04ly(2, 0, (int n, double[] xc, ref double fc, double[] gc) => { fc = Fb(xc); Gb(xc, gc); },
                (n, xc, hl, hd) => { hl[0] = 0; hd[0] = hd[1] = 2; }, new double[] { 0, 0 }, new double[] { 1, 3 }, x, out f, g, out ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-8);
            x = X();
            int seen = 0;
            E04.e04kd(2, (ref int fl, int n, double[] xc, ref double fc, double[] gc) => { fc = Fb(xc); Gb(xc, gc); },
                (n, xc, fc, gc, ist, gp, cond, pd, it, nfc) => seen++, 1, 100, 0.5, 0, 0, 10, 0, new double[] { 0, 0 }, new double[] { 1, 3 }, x, hesl, hesd, istate, out f, g, out ifail);
            // The -2 asserted for istate[0] is the state reported for x0, which sits on its upper
            // bound, and seen shows the monitor ran.
            Assert.Equal(0, ifail); Near(want, x, 1e-6); Assert.Equal(-2, istate[0]); Assert.True(seen > 0);
            Assert.Equal(2, hesd[1], 4);   // the free block of the Hessian is [2]
            x = X();
            // e04lb takes the same exact Hessian but no monitor.
            E04.e04lb(2, (ref int fl, int n, double[] xc, ref double fc, double[] gc) => { fc = Fb(xc); Gb(xc, gc); },
                (ref int fl, int n, double[] xc, double[] hl, double[] hd) => { hl[0] = 0; hd[0] = hd[1] = 2; }, null, 0, 100, 0.5, 0, 10, 0,
                new double[] { 0, 0 }, new double[] { 1, 3 }, x, hesl, hesd, istate, out f, g, out ifail);
            Assert.Equal(0, ifail); Near(want, x, 1e-8); Assert.Equal(1, f, 10);
        }

        // min -x0 - x1 subject to x0 + 2 x1 <= 4, 3 x0 + x1 <= 6, x >= 0: (1.6, 1.2), -2.8, row multipliers
        // solving A' lambda = c: (-0.4, -0.2); one simplex iteration is not enough
        [Fact]
        public void E04MF_LinearProgramAndIterationLimit()
        {
            // A holds the constraint rows x0 + 2 x1 and 3 x0 + x1.
            double[,] a = { { 1, 2 }, { 3, 1 } };
            // bl and bu list the two variables first and then the two rows, and 1e25 stands for no
            // bound. With both rows tight, x1 = 6 - 3 x0 and x0 + 12 - 6 x0 = 4 give (1.6, 1.2).
            double[] bl = { 0, 0, -1e25, -1e25 }, bu = { 1e25, 1e25, 4, 6 }, c = { -1, -1 }, x = new double[2], ax = new double[2], cl = new double[4];
            int[] istate = new int[4];
            E04.e04mf(2, 2, a, bl, bu, c, istate, x, out int iter, out double obj, ax, cl, new E04.e04mfOptions(), out int ifail);
            Assert.Equal(0, ifail);
            Near(new[] { 1.6, 1.2 }, x, 1e-10); Assert.Equal(-2.8, obj, 10);
            // The row multipliers solve l1 + 3 l2 = -1 and 2 l1 + l2 = -1, giving l1 = -0.4 and l2
            // = -0.2; ax is A x = (4, 6), both rows at their upper bounds.
            Near(new[] { 0, 0, -0.4, -0.2 }, cl, 1e-10); Near(new[] { 4.0, 6.0 }, ax, 1e-10);
            // The variables are off their bounds (0) and both rows are at their upper bounds (2).
            Assert.Equal(new[] { 0, 0, 2, 2 }, istate);
            var opt = new E04.e04mfOptions();
            opt.Set("Iteration Limit = 1");
            string output = ExampleRun.Capture(() => E04.e04mf(2, 2, a, bl, bu, c, istate, x, out iter, out obj, ax, cl, opt, out ifail));
            // For e04mf, stopping on the iteration limit gives ifail 4, not e04dg's 3.
            Assert.Equal(4, ifail);
            Assert.Contains("Too many iterations.", output);
            // x0 + x1 <= 1, x0 >= 0.6, x1 >= 0.4 + 5e-7: infeasible by 5e-7, feasible within a feasibility tolerance of 1e-3
            foreach (string tol in new[] { "1e-3", "1e-12" })
            {
                opt = new E04.e04mfOptions();
                opt.Set("Feasibility Tolerance = " + tol);
                // Two variables and one row with costs (1, 2); the row needs x0 + x1 <= 1 while
                // the lower bounds need x0 + x1 >= 1 + 5e-7.
                ExampleRun.Capture(() => E04.e04mf(2, 1, new double[,] { { 1, 1 } }, new[] { 0.6, 0.4 + 5e-7, -1e25 }, new[] { 1e25, 1e25, 1 }, new double[] { 1, 2 }, new int[3], x, out iter, out obj, ax, new double[3], opt, out ifail));
                // Only the 1e-12 tolerance sees the 5e-7 violation, which is reported as ifail 3.
                Assert.Equal(tol == "1e-3" ? 0 : 3, ifail);
            }
        }

        // f = x0^2 x1 + exp(x1) at (1, 0.5): value 0.5 + e^0.5, gradient (1, 1 + e^0.5), Hessian [[1, 2], [2, e^0.5]]
        [Fact]
        public void E04XA_GradientAndHessian()
        {
            // The callback always sets the objective and fills the gradient only when mode is 2.
            E04.E04XA_OBJFUN fun = (ref int mode, int n, double[] x, ref double objf, double[] g, int nstate) =>
            {
                objf = x[0] * x[0] * x[1] + Math.Exp(x[1]);
                if (mode == 2) { g[0] = 2 * x[0] * x[1]; g[1] = x[0] * x[0] + Math.Exp(x[1]); }
            };
            double e = Math.Exp(0.5);
            double[] x = { 1, 0.5 }, hf = new double[2], hc = new double[2], g = new double[2];
            // h has one column because mode 0 gives only a diagonal; the two later runs use a full
            // 2 by 2 matrix.
            double[,] h = new double[2, 1];
            int[] info = new int[2];
            int mode = 0;
            E04.e04xa(0, 2, 1e-15, x, ref mode, fun, hf, out double f, g, hc, h, out int iwarn, info, out int ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(0.5 + e, f, 12); Near(new[] { 1, 1 + e }, g, 1e-7);
            // The exact second derivatives at (1, 0.5) are 2 x1 = 1 and exp(x1) = e^0.5; three
            // decimal places leave room for finite differencing.
            Assert.Equal(1.0, h[0, 0], 3); Assert.Equal(e, h[1, 0], 3);   // mode 0: the diagonal (from the interval search)
            foreach (int m in new[] { 1, 2 })
            {
                // A fresh matrix for each mode, and mode is set again because it is passed by ref.
                double[,] H = new double[2, 2];
                mode = m;
                E04.e04xa(0, 2, 1e-15, x, ref mode, fun, hf, out f, g, hc, H, out iwarn, info, out ifail);
                Assert.Equal(0, ifail);
                // Cast reads H row by row, so the expected order is h00 = 1, h01 = h10 = 2 x0 = 2,
                // h11 = e^0.5.
                Near(new[] { 1, 2, 2, e }, H.Cast<double>().ToArray(), 1e-4);
            }
        }

        // One argument each routine checks comes back with its wrapper's message
        [Fact]
        public void ErrorPaths()
        {
            // These scalars are shared by the calls below and set between them where needed.
            double e1 = 1e-6, e2 = 0, a = 0, b = 1, f, gg;
            int maxcal = 2, ifail = 0;
            // maxcal 2 is one below the minimum of 3.
            string o = ExampleRun.Capture(() => E04.e04ab((double xc, out double fc) => fc = xc, ref e1, ref e2, ref a, ref b, ref maxcal, out double x, out f, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: maxcal >= 3.", o);
            // With a = 0 and b = -1, a + e2 < b fails for e04bb.
            b = -1; maxcal = 10;
            o = ExampleRun.Capture(() => E04.e04bb((double xc, out double fc, out double gc) => { fc = xc; gc = 1; }, ref e1, ref e2, ref a, ref b, ref maxcal, out double x, out f, out gg, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: a + e2 < b.", o);
            // tolf 0 with tolx 1e-20 trips the check that ties the two tolerances together; no
            // monitor is passed.
            o = ExampleRun.Capture(() => E04.e04cb(1, new double[1], out f, 0, 1e-20, (int n, double[] xc, out double fc) => fc = 0, null, 10, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("if tolf = 0.0 then tolx", o);
            // For e04dg, n = 0 is reported as ifail 9, not 1.
            o = ExampleRun.Capture(() => E04.e04dg(0, null, out int it, out f, new double[1], new double[1], new E04.e04dgOptions(), out ifail));
            Assert.Equal(9, ifail); Assert.Contains("Constraint: n > 0.", o);
            // Identical to the passing e04fc call except that maxcal is 0.
            o = ExampleRun.Capture(() => E04.e04fc(6, 2, (ref int fl, int m, int n, double[] xc, double[] fv) => Res(xc, fv), null, 0, 0, 0.5, 0, 10, new double[2], out f, new double[6], new double[6, 2], new double[2], new double[2, 2], out int ni, out int nf, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: maxcal >= 1.", o);
            // One residual for two variables breaks m >= n.
            o = ExampleRun.Capture(() => E04.e04fy(1, 2, (m, n, xc, fv) => { }, new double[2], out f, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: m >= n.", o);
            // Compared with the passing e04gd call, the two scalars after 0.5 change from 0 and 10
            // to 1 and 0.5, which breaks stepmx >= xtol.
            o = ExampleRun.Capture(() => E04.e04gd(6, 2, (ref int fl, int m, int n, double[] xc, double[] fv, double[,] fj) => { }, null, 0, 10, 0.5, 1, 0.5, new double[2], out f, new double[6], new double[6, 2], new double[2], new double[2, 2], out int ni, out int nf, out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: stepmx >= xtol.", o);
            // ibound 5 lies outside 0..3.
            o = ExampleRun.Capture(() => E04.e04kz(2, 5, (int n, double[] xc, out double fc, double[] gc) => fc = 0, new double[2], new double[2], new double[2], out f, new double[2], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: 0 <= ibound <= 3.", o);
            // Compared with the passing e04kd call, the 100 before 0.5 is now 0, which breaks
            // maxcal >= 1.
            o = ExampleRun.Capture(() => E04.e04kd(2, (ref int fl, int n, double[] xc, ref double fc, double[] gc) => { }, null, 0, 0, 0.5, 0, 0, 10, 0, new double[2], new double[2], new double[2], new double[1], new double[2], new int[2], out f, new double[2], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: maxcal >= 1.", o);
            // bl = (1, 0) and bu = (0, 1) put the lower bound above the upper one for the first
            // variable.
            o = ExampleRun.Capture(() => E04.e04ly(2, 0, (int n, double[] xc, ref double fc, double[] gc) => { }, (n, xc, hl, hd) => { }, new double[] { 1, 0 }, new double[] { 0, 1 }, new double[2], out f, new double[2], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("ibound = 0 and bl", o);
            // The single variable has lower bound 2 and upper bound 1, reported as ifail 6 with
            // the variable numbered from 1.
            o = ExampleRun.Capture(() => E04.e04mf(1, 0, new double[1, 1], new double[] { 2 }, new double[] { 1 }, new double[1], new int[1], new double[1], out int it, out f, new double[1], new double[1], new E04.e04mfOptions(), out ifail));
            Assert.Equal(6, ifail); Assert.Contains("the bounds on variable 1 are", o);
            int mode = 3;
            // mode 3 lies outside 0..2.
            o = ExampleRun.Capture(() => E04.e04xa(0, 1, 0, new double[1], ref mode, (ref int md, int n, double[] xx, ref double of, double[] og, int ns) => { }, new double[1], out f, new double[1], new double[1], new double[1, 1], out int iw, new int[1], out ifail));
            Assert.Equal(1, ifail); Assert.Contains("Constraint: 0 <= mode <= 2.", o);
        }
    }
}
