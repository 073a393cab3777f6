/*
 * Checks the D01 quadrature routines in two ways: by running DalraVan example programs and
 * comparing the integral they print with a closed form, and by calling the routines directly with
 * integrands whose integrals are known. Result and ExampleRun.Numbers read the numbers that follow
 * a label in the printed text. Error tests capture the text from a call with bad arguments and
 * assert both the ifail value and a fragment of the message. The last tests count integrand calls
 * inside the callbacks, to check that the reported evaluation counts match those calls and stay
 * within the limits given.
 */
using System;
using Xunit;

namespace TalteRia.Tests
{
    public class D01Tests
    {
        /// <summary>
        /// Result takes the first number after the first match of the label. Tests with more than
        /// one result cut the text first so that the wanted label comes first.
        /// </summary>
        static double Result(string output) => ExampleRun.Numbers(output, "result - approximation to the integral =")[0];

        [Fact]
        public void D01AHE_IntegratesFourOverOnePlusXSquaredToPi()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01AHE));
            // The integral of 4/(1 + x^2) over [0, 1] is pi, checked to five decimals.
            Assert.Equal(Math.PI, ExampleRun.Numbers(output, "Integral =")[0], 5);
            Assert.InRange(ExampleRun.Numbers(output, "Estimated relative error =")[0], 0.0, 1e-5);
        }

        [Fact]
        public void D01AJE_MatchesTheBesselClosedForm()
        {
            // x = 2 pi u turns it into 4 pi^2 (pi/2) J1(60 pi) = 2 pi^3 J1(60 pi) = -2.5432596...
            string output = ExampleRun.Start(typeof(DalraVan.D01AJE));
            // Four decimals are enough to tell this value apart from nearby values of the Bessel
            // form.
            Assert.Equal(-2.5432596, Result(output), 4);
        }

        [Fact]
        public void D01AKE_MatchesTheClosedForm()
        {
            // sin 30x cos x = (sin 31x + sin 29x)/2 and the integral of x sin kx over [0, 2 pi] is -2 pi/k.
            string output = ExampleRun.Start(typeof(DalraVan.D01AKE));
            // This is (1/2)(-2 pi/31 - 2 pi/29) = -(0.101342 + 0.108331), about -0.2097.
            Assert.Equal(-(Math.PI / 31 + Math.PI / 29), Result(output), 4);
        }

        [Fact]
        public void D01ALE_IntegratesTheInteriorSingularity()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01ALE));
            // 2 sqrt(1/7) + 2 sqrt(6/7) = 0.75593 + 1.85164, about 2.6076. The two terms come from
            // the lengths 1/7 and 6/7 on either side of the interior point.
            Assert.Equal(2 * Math.Sqrt(1.0 / 7) + 2 * Math.Sqrt(6.0 / 7), Result(output), 4);
        }

        [Fact]
        public void D01AME_IntegratesToPiOverTheHalfLine()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01AME));
            Assert.Equal(Math.PI, Result(output), 4);
        }

        [Fact]
        public void D01ANE_MatchesTheCosineIntegralClosedForm()
        {
            // Integral of ln x sin(w x) over [0,1] = -(gamma + ln w - Ci(w))/w, w = 10 pi: -0.1281368...
            string output = ExampleRun.Start(typeof(DalraVan.D01ANE));
            Assert.Equal(-0.1281368, Result(output), 4);
        }

        [Fact]
        public void D01APE_MatchesBothClosedForms()
        {
            // -Si(10 pi)/(10 pi) = -0.0489888...; x = (1 + cos t)/2 gives pi sin(5) J0(5) = 0.5350191...
            string output = ExampleRun.Start(typeof(DalraVan.D01APE));
            Assert.Equal(-0.0489888, Result(output), 4);
            // The second result is read after the last "ALFa" in the text, so the first Result
            // call reads the first example's value.
            Assert.Equal(0.5350191, Result(output.Substring(output.LastIndexOf("ALFa"))), 4);
        }

        [Fact]
        public void D01AQE_MatchesThePartialFractionPrincipalValue()
        {
            // 1/((x^2+s^2)(x-c)) = A/(x-c) - A(x+c)/(x^2+s^2), A = 1/(c^2+s^2): PV = A ln(1/3) - (2cA/s) atan(1/s).
            double s = 0.01, c = 0.5, a = 1 / (c * c + s * s);
            string output = ExampleRun.Start(typeof(DalraVan.D01AQE));
            // With a = 1/0.2501, about 3.9984: a ln(1/3) is about -4.393 and (2ca/s) atan(100) is
            // about 399.84 * 1.5608 = 624.07, so the expected value is about -628.46. Because the
            // value is large, only two decimals are checked.
            Assert.Equal(a * Math.Log(1.0 / 3) - 2 * c * a / s * Math.Atan(1 / s), Result(output), 2);
        }

        [Fact]
        public void D01ARE_GivesDefiniteAndIndefiniteIntegrals()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01ARE));
            const string label = "Estimated value of the integral =";
            // The first labelled value in the text is pi.
            Assert.Equal(Math.PI, ExampleRun.Numbers(output, label)[0], 5);
            // (8/9) x^(9/8) is an antiderivative of x^(1/8), so this is the integral over [1, 2]:
            // (8/9)(2.18102 - 1), about 1.0498.
            Assert.Equal(8.0 / 9 * (Math.Pow(2, 1.125) - 1),
                         ExampleRun.Numbers(output.Substring(output.IndexOf("Definite integral of x")), label)[0], 5);
            // The indefinite result is compared with the same antiderivative taken between 1.2 and
            // 1.8.
            Assert.Equal(8.0 / 9 * (Math.Pow(1.8, 1.125) - Math.Pow(1.2, 1.125)),
                         ExampleRun.Numbers(output.Substring(output.IndexOf("Indefinite")), label)[0], 5);
        }

        [Fact]
        public void D01ASE_GivesTheFresnelTypeIntegralOne()
        {
            // Integral of cos(w x)/sqrt(x) over [0, inf) is sqrt(pi/(2w)) = 1 for w = pi/2; epsabs is 1e-3.
            string output = ExampleRun.Start(typeof(DalraVan.D01ASE));
            // The allowed range of +/- 0.001 matches the requested absolute accuracy of 1e-3.
            Assert.InRange(Result(output), 0.999, 1.001);
        }

        [Fact]
        public void D01BCE_LaguerreRuleIntegratesMomentsToFactorials()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01BCE));
            // Lines are read from the "Weights" heading onwards. i steps through the lines and n
            // counts the seven rows of abscissa and weight that are kept.
            string[] lines = output.Substring(output.IndexOf("Weights")).Split('\n');
            var x = new double[7];
            var w = new double[7];
            for (int i = 0, n = 0; n < 7; i++)
            {
                // Blank lines and the heading line itself are skipped without using up a slot.
                if (lines[i].Trim().Length == 0 || lines[i].Contains("Weights")) continue;
                double[] v = ExampleRun.Numbers(lines[i], "");
                x[n] = v[0];
                w[n++] = v[1];
            }
            // Adjusted weights: the sum of w_i exp(-x_i) x_i^k is the integral of exp(-x) x^k = k!.
            double factorial = 1;
            for (int k = 0; k <= 6; k++)
            {
                // factorial is updated as k rises: 1, 1, 2, 6, 24, 120, 720.
                if (k > 0) factorial *= k;
                double sum = 0;
                for (int i = 0; i < 7; i++) sum += w[i] * Math.Exp(-x[i]) * Math.Pow(x[i], k);
                // The sum is divided by k! so that every degree is held to the same four-decimal
                // relative tolerance.
                Assert.Equal(1.0, sum / factorial, 4);
            }
        }

        [Fact]
        public void EntryChecksComeBackWithTheWrappersMessages()
        {
            int ifail = 0, npts, sub, lst;
            double r, e;
            // epsr = 0.0 is refused with ifail 3.
            string output = ExampleRun.Capture(() => D01.d01ah(0, 1, 0.0, out npts, out e, x => x, 0, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("Constraint: epsr > 0.0.", output);

            // inf = 0 is not one of -1, 1 or 2, which gives ifail 6.
            output = ExampleRun.Capture(() => D01.d01am(x => x, 0, 0, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("Constraint: inf = ( - 1) , 1 , 2.", output);

            // The break-point 2.0 lies outside [0, 1], which gives ifail 6.
            output = ExampleRun.Capture(() => D01.d01al(x => x, 0, 1, 1, new[] { 2.0 }, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("break-points are specified outside", output);

            // key = 5 exceeds the largest accepted rule key, 4, which gives ifail 4.
            output = ExampleRun.Capture(() => D01.d01ap(x => x, 0, 1, 0, 0, 5, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("Constraint: key <= 4.", output);

            // c = 1 equals b, and the principal value needs c strictly inside the interval, which
            // gives ifail 4.
            output = ExampleRun.Capture(() => D01.d01aq(x => x, -1, 1, 1, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("Constraint: c != a and c != b.", output);

            // d01as accepts key only up to 2, so 3 gives ifail 6.
            output = ExampleRun.Capture(() => D01.d01as(x => x, 0, 1, 3, 1e-3, out r, out e, 50, out lst, new double[50], new double[50], new int[50], out sub, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("Constraint: key <= 2.", output);
        }

        [Fact]
        public void SubdivisionLimitIsReportedWithLimitAndWorkspace()
        {
            // w of length 8 allows only 2 sub-intervals, too few for 1/sqrt|x - 1/3| to 1e-10.
            int ifail = 0, sub = 0;
            double r, e;
            // The work array of length 8 is what the message turns into LIMIT = 2.
            string output = ExampleRun.Capture(() => D01.d01aj(x => 1 / Math.Sqrt(Math.Abs(x - 1.0 / 3)), 0, 1, 0, 1e-10,
                                                               out r, out e, new double[8], out sub, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("LIMIT = 2, lw = 8", output);
            // sub reports the sub-intervals used, which equals the limit reached.
            Assert.Equal(2, sub);
        }

        [Fact]
        public void IndefiniteIntegratorAndGaussRulesRejectBadInput()
        {
            int ifail = 0, n;
            double acc, ans;
            // Calling with iparm = 2 without an earlier iparm = 1 call gives ifail 3.
            string output = ExampleRun.Capture(() => D01.d01ar(0, 1, x => x, 0, 1e-5, 0, 2, out acc, out ans, out n, new double[390], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("a previous call with\n iparm = 1 has been omitted", output);

            // a = -3 and the other shape values fall outside the allowed ranges, which gives ifail
            // 3.
            output = ExampleRun.Capture(() => D01.d01bc(-3, 0, -1, 0, 0, 7, new double[7], new double[7], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("a, b, c, or d is not in the allowed range", output);

            // n = 0 asks for no points and is refused with ifail 2.
            output = ExampleRun.Capture(() => D01.d01bc(3, 0, 1, 0, 0, 0, new double[1], new double[1], out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("Constraint: n > 0.", output);
        }
    

        [Fact]
        public void NonAdaptiveRuleIntegratesSmoothFunctions()
        {
            int ifail;
            double r, e;
            // The integral of sin over [0, pi] is 2. The absolute tolerance of 1e-10 drives the
            // result here.
            D01.d01bd(Math.Sin, 0, Math.PI, 0, 1e-10, out r, out e, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(2.0, r, 10);
            // This call gives only a relative tolerance, 1e-12. The integral of exp over [0, 1] is
            // e - 1, about 1.71828, and the error estimate must be non-negative and below 1e-10.
            D01.d01bd(Math.Exp, 0, 1, 1e-12, 0, out r, out e, out ifail);
            Assert.Equal(Math.E - 1, r, 10);
            Assert.InRange(e, 0, 1e-10);
            // Zero tolerances ask for the most the rules give, not for nothing.
            D01.d01bd(Math.Exp, 0, 1, 0, 0, out r, out e, out ifail);
            Assert.Equal(Math.E - 1, r, 12);
        }
    

        [Fact]
        public void MultidimensionalIntegratorsMatchClosedForms()
        {
            int ifail, npts, minpts = 0, nev;
            double ans, acc, err;
            // Triangle 0 <= x <= y <= 1: the integral of x + y is 1/2.
            D01.d01da(0, 1, y => 0, y => y, (x, y) => x + y, 1e-10, out ans, out npts, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(0.5, ans, 9);
            Assert.True(npts >= 3);
            // Over the unit square, exp(z0 + z1) splits into (e - 1)^2, about 2.9525. minpts is
            // passed by ref and comes back changed.
            D01.d01fc(2, new double[] { 0, 0 }, new double[] { 1, 1 }, ref minpts, 20000, (n, z) => Math.Exp(z[0] + z[1]), 1e-8, out acc, out ans, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal((Math.E - 1) * (Math.E - 1), ans, 7);
            Assert.True(minpts > 0 && acc <= 1e-8);
            // Ball of radius 1 in 3-D: the integral of |x|^2 is 4 pi/5, in Cartesian form or with f in polar
            // coordinates (rho first); the unit disc's area is pi; the cube [-1,1]^2 gives (2/3)^2 for x^2 y^2.
            D01.d01ja((n, x) => x[0] * x[0] + x[1] * x[1] + x[2] * x[2], 3, 1, 1e-8, 1e-8, 0, 1, out ans, out err, out nev, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(4 * Math.PI / 5, ans, 6);
            // method 3 is paired with icoord 2 because the bad-input test shows that method 3 is
            // refused with any other icoord.
            D01.d01ja((n, x) => x[0] * x[0], 3, 1, 1e-8, 1e-8, 3, 2, out ans, out err, out nev, out ifail);
            Assert.Equal(4 * Math.PI / 5, ans, 6);
            D01.d01ja((n, x) => 1, 2, 1, 1e-8, 1e-8, 0, 0, out ans, out err, out nev, out ifail);
            Assert.Equal(Math.PI, ans, 6);
            D01.d01ja((n, x) => x[0] * x[0] * x[1] * x[1], 2, 0, 1e-10, 1e-10, 1, 0, out ans, out err, out nev, out ifail);
            Assert.Equal(4.0 / 9, ans, 8);
            Assert.True(nev > 0);
            // Unit 3-simplex: the integral of x y z is 1! 1! 1!/6! = 1/720; rules of degree 1, 3, 5.
            var vert = new double[4, 8];
            // Row 0 of vert stays at the origin, and rows 1 to 3 get the unit vectors, which gives
            // the unit 3-simplex.
            for (int k = 0; k < 3; k++) vert[k + 1, k] = 1;
            double[] finvls = new double[3];
            int minord = 0;
            D01.d01pa(3, vert, (n, x) => x[0] * x[1] * x[2], ref minord, 3, finvls, out err, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(3, minord);
            // finvls[2] holds the third rule's value, which must match 1/720, about 0.0013889, to
            // twelve decimals.
            Assert.Equal(1.0 / 720, finvls[2], 12);
        }

        [Fact]
        public void BallIntegratorsPAdaptiveMethodsGiveTheIntegralOrAnError()
        {
            // pcubature's first grid (ends and middle of each side of d01ja's box) sees x1^2 only where it or the
            // Jacobian of the nested limits vanishes, e^x2 only at x2 = 0 and rho^2 cos^2 phi only where cos^2 = 1.
            // Unit disc: x1^2 gives pi/4, e^x2 2 pi I1(1); disc of radius 2 (f in polar form): rho^2 cos^2 phi gives 4 pi.
            int nev, ifail;
            double ans, err;
            // Each check here passes if the routine either reports an error or gets the closed
            // form within tolerance. The assert message prints ans and ifail when it fails.
            D01.d01ja((n, x) => x[0] * x[0], 2, 1, 1e-8, 1e-8, 1, 0, out ans, out err, out nev, out ifail);
            Assert.True(ifail != 0 || Math.Abs(ans - Math.PI / 4) <= 1e-8, ans + ", ifail " + ifail);
            D01.d01ja((n, x) => Math.Exp(x[1]), 2, 1, 1e-8, 1e-8, 1, 1, out ans, out err, out nev, out ifail);
            // The constant is 2 pi I1(1), with I1(1) about 0.56516.
            Assert.True(ifail != 0 || Math.Abs(ans - 3.5509993784243619) <= 3.6e-8, ans + ", ifail " + ifail);
            D01.d01ja((n, x) => x[0] * x[0] * Math.Cos(x[1]) * Math.Cos(x[1]), 2, 2, 1e-9, 1e-9, 4, 2, out ans, out err, out nev, out ifail);
            Assert.True(ifail != 0 || Math.Abs(ans - 4 * Math.PI) <= 1.3e-8, ans + ", ifail " + ifail);
        }

        [Fact]
        public void KorobovRulesIntegrateOverVariableRegions()
        {
            int ifail;
            double res, err;
            double[] vk = new double[2], vz = new double[2];
            // 1009 points in 2 dimensions. The first optimal coefficient comes back as 1.
            D01.d01gy(2, 1009, vk, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(1, vk[0]);
            // The two-prime form uses 89 * 7 = 623 points. The same product is passed to d01gd
            // below.
            D01.d01gz(2, 89, 7, vz, out ifail);
            Assert.Equal(0, ifail);
            // Over 0 <= x2 <= x1 <= 1 (vecreg gives dimension 2 the limits 0 .. x1), x1 + x2 integrates to 1/2.
            D01.D01GD_VECREG reg = (n, x, j, c, d, m) => { for (int i = 0; i < m; i++) { c[i] = 0; d[i] = j == 1 ? 1 : x[i, 0]; } };
            // The batch callback fills one value per point, with x[i, 0] and x[i, 1] as the
            // point's coordinates.
            D01.D01GD_VECFUN fun = (n, x, fv, m) => { for (int i = 0; i < m; i++) fv[i] = x[i, 0] + x[i, 1]; };
            // The sixth argument is the number of random samples. The bad-input test shows 0
            // refused there, so 4 gives four samples for the error estimate.
            D01.d01gd(2, fun, reg, 1009, vk, 4, 0, out res, out err, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(0.5, res, 4);
            Assert.InRange(err, 0, 1e-3);
            // This call uses the coefficients from the two-prime form with its 623 points and is
            // held to one decimal place less.
            D01.d01gd(2, fun, reg, 89 * 7, vz, 4, 0, out res, out err, out ifail);
            Assert.Equal(0.5, res, 3);
        }

        [Fact]
        public void MultidimensionalIntegratorsRejectBadInput()
        {
            int ifail = 0, npts = 0, minpts = 0, nev = 0, minord = 2;
            double ans = 0, acc = 0, err = 0;
            string output = ExampleRun.Capture(() => D01.d01da(0, 1, y => 0, y => 1, (x, y) => 1 / Math.Sqrt(x), 1e-14, out ans, out npts, out ifail));
            // 1/sqrt(x) defeats every inner Gauss rule; the outer integrand is then constant, so the outer rule converges.
            Assert.True(ifail > 0 && ifail % 10 == 0);
            // ifail / 10 recovers that count, which the message repeats.
            Assert.Contains("The outer integral has converged, but n of the inner integrals\nhave not converged with 255 points: n = " + ifail / 10, output);
            // ndim = 1 is refused with ifail 1, because d01fc needs at least two dimensions.
            output = ExampleRun.Capture(() => D01.d01fc(1, new double[1], new double[1], ref minpts, 100, (n, z) => 1, 1e-4, out acc, out ans, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("Constraint: ndim >= 2.", output);
            // 9 = 3 * 3 is not prime, which gives ifail 3.
            output = ExampleRun.Capture(() => D01.d01gy(1, 9, new double[1], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("npts must be a prime number.", output);
            // np1 must be larger than np2, so 7 and 11 give ifail 2.
            output = ExampleRun.Capture(() => D01.d01gz(1, 7, 11, new double[1], out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("np1 = 7 and np2 = 11.\n Constraint: np1 > np2.", output);
            // nrand = 0 is refused with ifail 3 before either empty callback is used.
            output = ExampleRun.Capture(() => D01.d01gd(2, (n, x, fv, m) => { }, (n, x, j, c, d, m) => { }, 5, new double[2], 0, 0, out ans, out err, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("nrand must be at least 1: nrand = 0.", output);
            // method 3 with icoord 0 is refused with ifail 4.
            output = ExampleRun.Capture(() => D01.d01ja((n, x) => 1, 2, 1, 1e-4, 1e-4, 3, 0, out ans, out err, out nev, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("On entry, method = 3, but icoord != 2: icoord = 0.", output);
            // minord = maxord = 2 leaves no higher rule to run, which gives ifail 1.
            output = ExampleRun.Capture(() => D01.d01pa(2, new double[3, 6], (n, x) => 1, ref minord, 2, new double[2], out err, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("maxord = 2 and\n minord = 2.", output);
        }

        [Fact]
        public void MultidimensionalIntegratorsCountAndKeepToTheirEvaluationLimits()
        {
            // d01fc's minpts returns every call made, the first pass included, and at most maxpts are made;
            // d01ja makes at most the 200000 evaluations its stand-in allows.
            int ifail = 0, minpts = 1000, calls = 0, nev = 0;
            double acc = 0, ans = 0, err = 0;
            // The box is [0, 1] x [1, 2] x [0, 1]. The callback counts every call it receives.
            D01.d01fc(3, new double[] { 0, 1, 0 }, new double[] { 1, 2, 1 }, ref minpts, 200000,
                      (n, z) => { calls++; return z[0] * z[1] * z[1] * Math.Cos(z[2]); }, 1e-3, out acc, out ans, out ifail);
            // minpts goes in as 1000 and comes back as the number of calls actually made.
            Assert.Equal(calls, minpts);
            // Both counters are cleared so that the second run is counted on its own.
            calls = minpts = 0;
            // A tolerance of 1e-10 cannot be met in 300 calls for this kinked integrand, so the
            // limit is reached. The run gives ifail 2, with the count still exact and within 300.
            ExampleRun.Capture(() => D01.d01fc(3, new double[3], new double[] { 1, 1, 1 }, ref minpts, 300,
                (n, z) => { calls++; return Math.Sqrt(Math.Abs(z[0] - 0.37)) * Math.Exp(z[1] * z[2]); }, 1e-10, out acc, out ans, out ifail));
            Assert.Equal(2, ifail);
            Assert.Equal(calls, minpts);
            Assert.InRange(calls, 1, 300);
            calls = 0;
            ExampleRun.Capture(() => D01.d01ja((n, x) => { calls++; return Math.Sqrt(Math.Abs(x[0] - 0.3)) + Math.Exp(x[1] * x[2] - x[3]); },
                                               4, 1, 1e-8, 1e-8, 1, 1, out ans, out err, out nev, out ifail));
            // nev must equal the calls the callback actually received in this four-dimensional
            // run.
            Assert.Equal(calls, nev);
            Assert.InRange(nev, 1, 200000);
        }
    }
}
