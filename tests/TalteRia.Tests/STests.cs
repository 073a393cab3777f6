/*
 * Checks the S wrappers and their example programs against values found independently: closed
 * forms, identities such as Wronskians and Legendre's relation, local power series, and quoted
 * reference numbers. Example tests run a program through Rows, which keeps only printed lines that
 * begin with a number. Check or CheckAbs then compare column 2 with the expected value and column
 * 3 with ifail. Direct calls go through Fails, which swaps PrintManager.Warning for a buffer so
 * the warning text and its closing ifail line can be matched, and then restores the logger. Near
 * compares single values with a band that is absolute below magnitude 1 and relative above it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Xunit;

namespace TalteRia.Tests
{
    /// <summary>S special functions: each example against closed forms and series, then the wrappers' error paths.</summary>
    public class STests
    {
        /// <summary>
        /// Euler's constant g, used by the series helpers and the psi closed forms.
        /// </summary>
        const double Euler = 0.57721566490153286;
        static readonly double Ln2 = Math.Log(2), Ln3 = Math.Log(3), SqrtPi = Math.Sqrt(Math.PI);

        /// <summary>The rows an example prints (x, y and, where printed, ifail); a value past the double range reads as infinite.</summary>
        static double[][] Rows(Type example) =>
            ExampleRun.Start(example).Split('\n').Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
                .Where(t => t.Length > 0 && double.TryParse(t[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _))
                .Select(t => t.Select(Num).ToArray()).ToArray();

        /// <summary>
        /// A token that does not parse becomes infinity, negative when it starts with a minus sign.
        /// </summary>
        static double Num(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v
            : s.StartsWith("-") ? double.NegativeInfinity : double.PositiveInfinity;

        /// <summary>Rows agree with ys within 6e-4 |y| + abs (the printed digits) with ifail 0, then the rows that follow carry the ifail codes bad.</summary>
        static void CheckAbs(double[][] rows, double[] ys, double abs, params int[] bad)
        {
            // The row count must match exactly, so a missing or extra printed line fails the test.
            Assert.Equal(ys.Length + bad.Length, rows.Length);
            for (int i = 0; i < ys.Length; i++)
            {
                // For example, y = sqrt(3) ≈ 1.732 with abs 0 gives a band of about ±1.04e-3.
                double tol = 6e-4 * Math.Abs(ys[i]) + abs;
                Assert.InRange(rows[i][1], ys[i] - tol, ys[i] + tol);
                // Rows with only two numbers have no ifail column and skip this check.
                if (rows[i].Length > 2) Assert.Equal(0, rows[i][2]);
            }
            // Failing rows are checked for their ifail only, never their y.
            for (int i = 0; i < bad.Length; i++) Assert.Equal(bad[i], rows[ys.Length + i][2]);
        }

        static void Check(double[][] rows, double[] ys, params int[] bad) => CheckAbs(rows, ys, 0, bad);

        // Power series, independent of the stub's GSL: E1(x) = -g - ln|x| - sum (-x)^k/(k k!),
        // Ci(x) = g + ln x + sum (-1)^k x^2k/(2k (2k)!), Si(x) = sum (-1)^k x^(2k+1)/((2k+1)(2k+1)!).
        static double E1(double x) { double s = 0, t = 1; for (int k = 1; k < 60; k++) { t *= -x / k; s += t / k; } return -Euler - Math.Log(Math.Abs(x)) - s; }
        /// <summary>
        /// t builds (-1)^k x^2k / (2k)!, and dividing by 2k gives each Ci term.
        /// </summary>
        static double Ci(double x) { double s = 0, t = 1; for (int k = 1; k < 40; k++) { t *= -x * x / ((2 * k - 1) * 2 * k); s += t / (2 * k); } return Euler + Math.Log(x) + s; }
        /// <summary>
        /// t builds (-1)^k x^(2k+1) / (2k+1)!, and dividing again by 2k + 1 gives each Si term.
        /// </summary>
        static double Si(double x) { double s = x, t = x; for (int k = 1; k < 40; k++) { t *= -x * x / (2 * k * (2 * k + 1)); s += t / (2 * k + 1); } return s; }

        [Fact] public void S01BAE_Log1p() =>
            Check(Rows(typeof(DalraVan.S01BAE)), new[] { 0, Ln2, 1, -Ln2, 1e-10 }, 1);

        /// <summary>
        /// Four good rows are followed by two failing rows with ifail 2 and then 1.
        /// </summary>
        [Fact] public void S07AAE_Tan() =>
            Check(Rows(typeof(DalraVan.S07AAE)), new[] { 0, 1, Math.Sqrt(3), -1 / Math.Sqrt(3) }, 2, 1);

        [Fact] public void S09AAE_Arcsin() =>
            Check(Rows(typeof(DalraVan.S09AAE)), new[] { 0, Math.PI / 6, Math.PI / 2, -Math.PI / 4 }, 1);

        [Fact] public void S09ABE_Arccos() =>
            Check(Rows(typeof(DalraVan.S09ABE)), new[] { 0, Math.PI / 3, Math.PI / 2, Math.PI }, 1);

        [Fact] public void S10AAE_Tanh() =>
            Check(Rows(typeof(DalraVan.S10AAE)), new[] { 0, 0.6, -0.8, 1 });

        [Fact] public void S10ABE_Sinh() =>
            Check(Rows(typeof(DalraVan.S10ABE)), new[] { 0, 0.75, -4.0 / 3, (Math.E - 1 / Math.E) / 2 }, 1);

        [Fact] public void S10ACE_Cosh() =>
            Check(Rows(typeof(DalraVan.S10ACE)), new[] { 1, 1.25, 5.0 / 3, (Math.E + 1 / Math.E) / 2 }, 1);

        [Fact] public void S11AAE_Arctanh() =>
            Check(Rows(typeof(DalraVan.S11AAE)), new[] { 0, Ln2, -Ln3, Ln3 / 2 }, 1);

        [Fact] public void S11ABE_Arcsinh() =>
            Check(Rows(typeof(DalraVan.S11ABE)), new[] { 0, Ln2, -Ln3, Math.Log(1 + Math.Sqrt(2)) });

        [Fact] public void S11ACE_Arccosh() =>
            Check(Rows(typeof(DalraVan.S11ACE)), new[] { 0, Ln2, Ln3, Math.Log(2 + Math.Sqrt(3)) }, 1);

        [Fact] public void S13AAE_E1() =>
            Check(Rows(typeof(DalraVan.S13AAE)), new[] { E1(0.5), E1(1), E1(2), E1(-0.5) }, 1, 2);

        [Fact] public void S13ACE_Ci() =>
            Check(Rows(typeof(DalraVan.S13ACE)), new[] { Ci(0.2), Ci(1), Ci(2), Ci(5) }, 1, 1);

        [Fact] public void S13ADE_Si() =>
            Check(Rows(typeof(DalraVan.S13ADE)), new[] { 0, Si(0.5), Si(1), -Si(1), Si(3) });

        /// <summary>
        /// Five good rows are followed by four failures carrying ifail 1, 2, 3 and 4 in that order.
        /// </summary>
        [Fact] public void S14AAE_Gamma() =>
            Check(Rows(typeof(DalraVan.S14AAE)), new[] { 1, 24, SqrtPi, SqrtPi / 2, 4 * SqrtPi / 3 }, 1, 2, 3, 4);

        [Fact] public void S14ABE_LogGamma() =>
            Check(Rows(typeof(DalraVan.S14ABE)), new[] { 0, 0, Math.Log(24), Math.Log(SqrtPi), Math.Log(362880) }, 1, 2);

        [Fact]
        public void S14ACE_PsiMinusLog()
        {
            // psi(1/4) = -g - pi/2 - 3 ln 2, psi(1/2) = -g - 2 ln 2, psi(n) = H(n-1) - g.
            double h99 = Enumerable.Range(1, 99).Sum(k => 1.0 / k);
            // Traced from psi(x) - ln x: at 1/4, -g - pi/2 - 3 ln 2 + 2 ln 2; at 2, 1 - g - ln 2;
            // at 100, H99 - g - ln 100.
            var ys = new[] { -Euler - Math.PI / 2 - Ln2, -Euler - Ln2, -Euler, 1 - Euler - Ln2, 1.5 - Euler - Ln3, h99 - Euler - Math.Log(100) };
            // The last value is near -0.005, so the relative band alone would be about 3e-6. abs
            // 6e-5 widens it to what the printed digits carry.
            CheckAbs(Rows(typeof(DalraVan.S14ACE)), ys, 6e-5, 1);
        }

        delegate double Call(double x, out int ifail);

        /// <summary>Calls f(x) with warnings captured; checks the ifail and the wrapper's own text. Returns the result.</summary>
        static double Fails(Call f, double x, int code, string text)
        {
            var sb = new StringBuilder();
            // The logger is restored in finally, so even a call that throws leaves
            // PrintManager.Warning unchanged for later tests.
            PrintManager.MessageLogger saved = PrintManager.Warning;
            PrintManager.Warning = m => sb.Append(m);
            int ifail = 0;
            double y;
            try { y = f(x, out ifail); }
            finally { PrintManager.Warning = saved; }
            Assert.Equal(code, ifail);
            Assert.Contains(text, sb.ToString());
            // Each failing call must also print the closing line that names its ifail.
            Assert.Contains("returned with ifail = " + code, sb.ToString());
            return y;
        }

        [Fact]
        public void OutsideDomain_GivesConstraintMessage()
        {
            Fails(S.s01ba, -1.0, 1, "On entry, x = -1.\n Constraint: x > ( - 1.0).");
            Fails(S.s09aa, 1.5, 1, "On entry, x = 1.5.\n Constraint: Math.Abs( x) <= 1.");
            Fails(S.s09ab, -2.0, 1, "On entry, x = -2.\n Constraint: Math.Abs( x) <= 1.");
            Fails(S.s11aa, 1.0, 1, "arctanh is not defined");
            Fails(S.s11ac, 0.5, 1, "On entry, x = 0.5.\n Constraint: x >= 1.0.");
            Fails(S.s13ac, 0.0, 1, "Ci(x) is not defined");
            Fails(S.s14ab, -1.5, 1, "On entry, x = -1.5.\n Constraint: x > 0.0.");
            Fails(S.s14ac, 0.0, 1, "On entry, x = 0.\n Constraint: x > 0.0.");
        }

        [Fact]
        public void Tan_TooLargeOrAtPole()
        {
            // 1e16 is refused with ifail 1 and a result of 0.
            Assert.Equal(0, Fails(S.s07aa, 1e16, 1, "the default result returned is zero"));
            // The double nearest pi/2 is not exactly the pole, so a finite value above 1e15 comes
            // back with ifail 2.
            Assert.True(Fails(S.s07aa, Math.PI / 2, 2, "odd multiple of pi / 2") > 1e15);
        }

        [Fact]
        public void OverflowAndUnderflow_Reported()
        {
            // sinh(-1000) must give a large negative value that is still finite, not negative
            // infinity.
            double s = Fails(S.s10ab, -1000, 1, "value\nof sinh(x) at the closest argument");
            Assert.True(s < -1e300 && !double.IsInfinity(s));
            Assert.True(Fails(S.s10ac, 1000, 1, "of cosh(x) at the nearest valid argument") > 1e300);
            Fails(S.s13aa, 0.0, 1, "On entry, x = 0.0 and the function is infinite.");
            Fails(S.s13aa, -800, 2, "The argument x < ( - xhi).");
            // For s14ac a tiny x gives ifail 3 and a huge x gives ifail 2.
            Fails(S.s14ac, 1e-310, 3, "likelihood of overflow");
            Fails(S.s14ac, 1e308, 2, "likelihood of underflow");
        }

        [Fact]
        public void Gamma_OutOfRangeCodes()
        {
            // 200 is above 171.6, giving ifail 1 and a value over 1e307, while -200.5 is below
            // -170.5, giving ifail 2 and 0.
            Assert.True(Fails(S.s14aa, 200, 1, "Constraint: x <= 171.6.") > 1e307);
            Assert.Equal(0, Fails(S.s14aa, -200.5, 2, "Constraint: x >= -170.5."));
            Fails(S.s14aa, 0.0, 3, "The argument is too close to zero");
            Fails(S.s14aa, -3.0, 4, "On entry, x = -3.\n Constraint: x must not be a negative integer.");
            Fails(S.s14ab, 1e306, 2, "Constraint: x <= xbig.");
        }

        /// <summary>
        /// The band is tol times max(1, |want|), so tiny expected values such as 1e-300 need an
        /// explicit tol to stay relative.
        /// </summary>
        static void Near(double want, double got, double tol = 1e-12) => Assert.InRange(got, want - tol * Math.Max(1, Math.Abs(want)), want + tol * Math.Max(1, Math.Abs(want)));

        [Fact]
        public void S14_PsiDerivativesAndIncompleteGamma()
        {
            // psi(5/2) = -g - 2 ln 2 + 8/3, psi'(1/2) = pi^2/2, psi'(x+1) = psi'(x) - 1/x^2; P(2,x) = 1 - e^-x (1 + x).
            double psi = -Euler - 2 * Ln2 + 8.0 / 3, tri = Math.PI * Math.PI / 2;
            var ans = new double[2];
            S.s14ad(2.5, 0, 2, ans, out int ifail);
            Assert.Equal(0, ifail);
            // Expected: ans[0] = -psi(2.5), and ans[1] = psi'(2.5) = tri - 1/(1/2)^2 - 1/(3/2)^2 =
            // tri - 4 - 4/9.
            Near(-psi, ans[0]); Near(tri - 4 - 4.0 / 9, ans[1]);
            Near(Math.Log(0.75 * SqrtPi), S.s14ae(2.5, 0, out ifail));
            Near(psi, S.s14ae(2.5, 1, out ifail));
            // Two steps down from 1/2 give psi'(-1.5) = tri + 1/0.25 + 1/2.25 = tri + 4 + 4/9.
            Near(tri + 4 + 4.0 / 9, S.s14ae(-1.5, 2, out ifail));
            // large x: psi'(x) = 1/x + 1/(2x^2) + ..., zeta(2, x) likewise; psi''(x) ~ -1/x^2 underflows
            Near(1e-300, S.s14ae(1e300, 2, out ifail), 1e-312); Assert.Equal(0, ifail);
            S.s14ad(1e200, 1, 1, ans, out ifail); Assert.Equal(0, ifail); Near(1e-200, ans[0], 1e-212);
            Fails((double x, out int f) => S.s14ae(x, 3, out f), 1e300, 2, "likelihood of underflow");
            S.s14ba(2, 1.5, 1e-14, out double p, out double q, out ifail);
            Assert.Equal(0, ifail);
            // P(2, 1.5) = 1 - e^-1.5 (1 + 1.5) = 1 - 2.5 e^-1.5, and q is its complement.
            Near(1 - Math.Exp(-1.5) * 2.5, p); Near(Math.Exp(-1.5) * 2.5, q);
            S.s14ba(1e6, 1e6, 1e-15, out p, out q, out ifail); Near(0.50013298076087259, p, 1e-13); // mpmath: large a, and small a (small q)
            S.s14ba(1e-8, 1e-3, 1e-15, out p, out q, out ifail); Near(6.3315391719088761e-8, q, 1e-13 * 6.33e-8);
            // These lambdas fit a routine to the Call shape, passing the varied value through x.
            // Routines that return nothing return 0.
            Fails((double x, out int f) => { S.s14ad(x, 0, 1, ans, out f); return 0; }, 0, 1, "Constraint: x > 0.0.");
            Fails((double k, out int f) => S.s14ae(1, (int)k, out f), 7, 1, "Constraint: k <= 6.");
            Fails((double x, out int f) => S.s14ae(x, 1, out f), -3, 1, "x = -3 and nint( x) = -3.");
            Fails((double a, out int f) => { S.s14ba(a, 1, 1e-10, out _, out _, out f); return 0; }, 0, 1, "Constraint: a > 0.0.");
        }

        [Fact]
        public void S15_NormalTailsAndErfcx()
        {
            const double Phi1 = 0.8413447460685429, ErfcxOne = 0.42758357615580705; // scipy: norm.cdf(1), erfcx(1)
            Near(Phi1, S.s15ab(1)); Near(1 - Phi1, S.s15ac(1)); Near(1 - Phi1, S.s15ad(1));
            // s15ae(1) is expected to be e^0.5 (1 - Phi1), and s15af(1) to be e^0.5 Phi1.
            Near(Math.Exp(0.5) * (1 - Phi1), S.s15ae(1)); Near(Math.Exp(0.5) * Phi1, S.s15af(1));
            Near(1, S.s15ag(0, out int ifail)); Near(ErfcxOne, S.s15ag(1, out ifail));
            // 1e8 gives ifail 2 but still a positive result.
            Assert.True(Fails(S.s15ag, 1e8, 2, "approximately 1 / (Math.Sqrt( pi ) Math.Abs( x) ): x = 100000000.") > 0);
            Fails(S.s15ag, -30, 3, "Constraint: x >= xneg.");
        }

        [Fact]
        public void S17S18_BesselAndAiryWronskians()
        {
            // J1 Y0 - J0 Y1 = 2/(pi x), Ai Bi' - Ai' Bi = 1/pi, I0 K1 + I1 K0 = 1/x; Ai(0), Bi(0) and J0(1) from scipy.
            int f;
            foreach (double x in new[] { 0.3, 1.7, 9.5 })
            {
                Near(2 / (Math.PI * x), S.s17af(x, out f) * S.s17ac(x, out f) - S.s17ae(x, out f) * S.s17ad(x, out f));
                Near(1 / x, S.s18ae(x, out f) * S.s18ad(x, out f) + S.s18af(x, out f) * S.s18ac(x, out f));
                Near(Math.Exp(x) * S.s18ad(x, out f), S.s18cd(x, out f));
                Near(S.s18ac(x, out f), S.s18cc(x, out f)); Near(S.s18ae(x, out f), S.s18ce(x)); Near(S.s18af(-x, out f), S.s18cf(-x));
                // The Airy pair is also checked at -3x, so negative arguments are covered too.
                foreach (double z in new[] { x, -3 * x })
                    Near(1 / Math.PI, S.s17ag(z, out f) * S.s17ak(z, out f) - S.s17aj(z, out f) * S.s17ah(z, out f), 1e-11);
            }
            Near(0.3550280538878172, S.s17ag(0, out f)); Near(0.6149266274460007, S.s17ah(0, out f));
            Near(0.7651976865579666, S.s17ae(1, out f));
            Fails(S.s17ac, 0, 2, "Constraint: x > 0.0.");
            // Y1 at 1e-310 gives ifail 3 and a value below -1e306.
            Assert.True(Fails(S.s17ad, 1e-310, 3, "The function returns the value of Y1(x) at the smallest valid argument.") < -1e306);
            // J0(-1e17) gives ifail 1 and returns the amplitude sqrt(2 / (pi |x|)) to 12 places.
            Assert.Equal(Math.Sqrt(2 / (Math.PI * 1e17)), Fails(S.s17ae, -1e17, 1, "amplitude of the"), 12);
            Assert.Equal(0, Fails(S.s17ag, 200, 1, "x is too large and positive. The function returns zero."));
            Fails(S.s18ad, -1, 1, "Constraint: x > 0.0.");
            // I0(800) gives ifail 1 with a value above 1e305.
            Assert.True(Fails(S.s18ae, 800, 1, "I0(x) at the nearest valid argument.") > 1e305);
        }

        [Fact]
        public void S21_EllipticIntegrals()
        {
            // RC(1,2) = pi/4, RC(2,1) = ln(1 + sqrt 2), RC(1,-1) = RC(2,1)/sqrt 2, RF(x,x,x) = x^-1/2; Legendre's relation
            // E K' + E' K - K K' = pi/2; the rest from scipy (elliprd, elliprj, ellipkinc, ellipeinc, ellipk, ellipe)
            // and mpmath (ellippi).
            int f;
            double ln = Math.Log(1 + Math.Sqrt(2));
            // RC(x, -y) = sqrt(x / (x + y)) RC(x + y, y), so RC(1, -1) = sqrt(1/2) RC(2, 1).
            Near(Math.PI / 4, S.s21ba(1, 2, out f)); Near(ln, S.s21ba(2, 1, out f)); Near(ln / Math.Sqrt(2), S.s21ba(1, -1, out f));
            // RF(4, 4, 4) = 4^(-1/2) = 0.5.
            Near(0.5, S.s21bb(4, 4, 4, out f)); Near(1.3110287771460598, S.s21bb(1, 2, 0, out f));
            Near(1.7972103521033884, S.s21bc(0, 2, 1, out f));
            Near(0.466980099471427, S.s21bd(0.5, 1, 2, 3, out f)); Near(-0.16068487318451444, S.s21bd(0.5, 1, 2, -0.5, out f));
            Near(1.1291673716953365, S.s21be(1, 0.7, out f)); Near(0.8950684855092523, S.s21bf(1, 0.7, out f));
            Near(1.24643756557765, S.s21bg(0.3, 1, 0.7, out f));
            Near(2.075363135292469, S.s21bh(0.7, out f)); Near(1.2416705679458229, S.s21bj(0.7, out f));
            // Legendre's relation pairs m = 0.3 with its complement 0.7.
            Near(Math.PI / 2, S.s21bj(0.3, out f) * S.s21bh(0.7, out f) + S.s21bj(0.7, out f) * S.s21bh(0.3, out f) - S.s21bh(0.3, out f) * S.s21bh(0.7, out f));
            Fails((double y, out int g) => S.s21ba(1, y, out g), 0, 2, "Constraint: y != 0.0.");
            Fails((double z, out int g) => S.s21bb(0, 0, z, out g), 1, 2, "Constraint: at most one of x, y and z is 0.0.");
            Fails((double z, out int g) => S.s21bc(1, 1, z, out g), 0, 2, "Constraint: z > 0.0.");
            Fails((double r, out int g) => S.s21bd(1, 1, 1, r, out g), 0, 2, "Constraint: r != 0.0.");
            Fails((double m, out int g) => S.s21be(1.5, m, out g), 2, 2, "dm = 2;");
            Fails((double p, out int g) => S.s21bg(1, p, 0.5, out g), Math.PI / 2, 4, "the integral is infinite.");
            // At dm 1 the integral is infinite: ifail 2 with a value above 1e307.
            Assert.True(Fails(S.s21bh, 1, 2, "dm = 1.0; the integral is infinite.") > 1e307);
            Fails(S.s21bj, 1.5, 1, "Constraint: dm <= 1.0.");
        }

        [Fact]
        public void S22_AssociatedLegendre()
        {
            // P_2^2 = 3(1-x^2), P_3^2 = 15x(1-x^2), P_2^-2 = P_2^2/24, P_n^0 = P_n; normalised P_1^1 = -sqrt(3/4) sqrt(1-x^2).
            double x = 0.3, w = 1 - x * x;
            var p = new double[3];
            // With m = 2 and nl = 1, p[0] is P_2^2 and p[1] is P_3^2, one degree per entry.
            S.s22aa(1, x, 2, 1, p, out int ifail);
            Assert.Equal(0, ifail); Near(3 * w, p[0]); Near(15 * x * w, p[1]);
            // P_2^-2 = P_2^2 · 0! / 4! = 3w / 24.
            S.s22aa(1, x, -2, 0, p, out ifail); Near(3 * w / 24, p[0]);
            // m = 0 with nl = 2 gives P_0..P_2 = 1, x and (3x^2 - 1)/2.
            S.s22aa(1, x, 0, 2, p, out ifail); Near(1, p[0]); Near(x, p[1]); Near((3 * x * x - 1) / 2, p[2]);
            S.s22aa(2, x, 1, 0, p, out ifail); Near(-Math.Sqrt(0.75 * w), p[0]);
            var p100 = new double[101]; // m = 0 allows nl up to 100 (the 55 bound is for m != 0); P_100(0.3) from mpmath
            S.s22aa(1, x, 0, 100, p100, out ifail); Assert.Equal(0, ifail); Near(0.0571273922028013504, p100[100]);
            // mode 3 is above 2, and |m| = 30 is above 27, so each gives ifail 1.
            Fails((double m, out int f) => { S.s22aa((int)m, x, 0, 1, p, out f); return 0; }, 3, 1, "Constraint: mode <= 2.");
            Fails((double m, out int f) => { S.s22aa(1, x, (int)m, 1, p, out f); return 0; }, 30, 1, "Constraint: Math.Abs( m) <= 27.");
        }

        [Fact]
        public void S19_KelvinFunctions()
        {
            // ber x = sum (-1)^k (x/2)^4k/((2k)!)^2, bei x = sum (-1)^k (x/2)^(4k+2)/((2k+1)!)^2; ker, kei from mpmath; kei 0 = -pi/4.
            double x = 2.5, ber = 0, bei = 0, t = 1;
            // t steps through (x/2)^(2k) / (k!)^2. Even k are ber terms, signed by the parity of
            // k/2, and odd k are bei terms, signed by the parity of (k - 1)/2.
            for (int k = 0; k < 30; k++) { if (k % 2 == 0) ber += (k / 2 % 2 == 0 ? t : -t); else bei += ((k - 1) / 2 % 2 == 0 ? t : -t); t *= x * x / 4 / ((k + 1) * (k + 1)); }
            int f;
            // ber is even, so s19aa(-x) must match the sum taken at +x.
            Near(ber, S.s19aa(-x, out f)); Near(bei, S.s19ab(x, out f));
            Near(0.286706208728316, S.s19ac(1, out f)); Near(-0.49499463651872, S.s19ad(1, out f)); Near(-Math.PI / 4, S.s19ad(0, out f));
            // An absolute tol of 1e-44 is about 1e-12 relative to a value near 1e-32.
            Near(-9.89841799673077e-33, S.s19ac(100, out f), 1e-12 * 1e-32);
            Assert.Equal(0, Fails(S.s19aa, 2000, 1, "is too large for an accurate result to be returned"));
            Fails(S.s19ac, 0, 2, "Constraint: x > 0.0.");
            Fails(S.s19ad, -1, 2, "Constraint: x >= 0.0.");
            // At 1100 the result underflows, giving ifail 1 and zero.
            Fails(S.s19ac, 1100, 1, "x is too large, the result underflows and the function returns zero.");
        }

        [Fact]
        public void S20_FresnelIntegrals()
        {
            // scipy fresnel(0.5), fresnel(2); C and S are odd and tend to 1/2.
            Near(0.4923442258714464, S.s20ac(0.5)); Near(0.06473243285999929, S.s20ad(0.5));
            Near(-0.48825340607534073, S.s20ac(-2)); Near(-0.34341567836369824, S.s20ad(-2));
            // For small x, C(x) ≈ x and S(x) ≈ (pi/6) x^3, giving 1e-5 and (pi/6) · 1e-15.
            Near(1e-5, S.s20ac(1e-5)); Near(Math.PI / 6 * 1e-15, S.s20ad(1e-5));
            // At 1e6 both must lie within 1e-6 of their limit 1/2.
            Near(0.5, S.s20ac(1e6), 1e-6); Near(0.5, S.s20ad(1e6), 1e-6);
        }

        [Fact]
        public void S17AL_BesselZeros()
        {
            // J_1/2 = sqrt(2/(pi x)) sin x and Y_1/2 = -sqrt(2/(pi x)) cos x vanish at k pi and (k - 1/2) pi; the rest from
            // scipy (jn_zeros(0,1), jnp_zeros(1,1), ynp_zeros(0,1)).
            var x = new double[3];
            // Order 1/2 with mode 1 must give the first three J zeros: pi, 2 pi and 3 pi.
            S.s17al(0.5, 3, 1, 1e-13, x, out int ifail);
            Assert.Equal(0, ifail);
            for (int k = 0; k < 3; k++) Near((k + 1) * Math.PI, x[k], 1e-12);
            // Mode 2 must give the Y zeros pi/2, 3 pi/2 and 5 pi/2.
            S.s17al(0.5, 3, 2, 1e-13, x, out ifail);
            for (int k = 0; k < 3; k++) Near((k + 0.5) * Math.PI, x[k], 1e-12);
            foreach (var (a, mode, z) in new[] { (0.0, 1, 2.404825557695773), (1.0, 3, 1.8411837813406595), (0.0, 4, 2.197141326031017) })
            {
                S.s17al(a, 1, mode, 1e-14, x, out ifail); Near(z, x[0], 1e-13);
            }
            // mode 5 is above 4 and order 2e5 is above 1e5, so each gives ifail 1.
            Fails((double m, out int f) => { S.s17al(1, 2, (int)m, 1e-8, x, out f); return 0; }, 5, 1, "Constraint: mode <= 4.");
            Fails((double a, out int f) => { S.s17al(a, 2, 1, 1e-8, x, out f); return 0; }, 2e5, 1, "Constraint: a <= 100000.0.");
        }

        [Fact]
        public void S17DG_DH_ComplexAiry()
        {
            // Wronskian Ai Bi' - Ai' Bi = 1/pi; Ai(0.3+0.4i) from scipy; scal S multiplies Ai by exp(Re w), w = (2/3) z^(3/2).
            var z = new Complex(0.3, 0.4);
            S.s17dg("A", z, "U", out Complex ai, out int nz, out int ifail);
            S.s17dg("D", z, "U", out Complex aid, out nz, out ifail);
            S.s17dh("B", z, "U", out Complex bi, out ifail);
            S.s17dh("E", z, "U", out Complex bid, out ifail);
            Assert.Equal(0, ifail);
            Near(0.2716150702766836, ai.re); Near(-0.10022061747054183, ai.im);
            // Real part of ai · bid - aid · bi, with the complex products expanded by hand.
            Near(1 / Math.PI, ai.re * bid.re - ai.im * bid.im - aid.re * bi.re + aid.im * bi.im);
            // The imaginary part of the Wronskian must vanish.
            Near(0, ai.re * bid.im + ai.im * bid.re - aid.re * bi.im - aid.im * bi.re);
            S.s17dg("A", new Complex(2, 0), "S", out Complex sc, out nz, out ifail);
            S.s17dg("A", new Complex(2, 0), "U", out ai, out nz, out ifail);
            // At z = 2, Re w = (2/3) 2^1.5 ≈ 1.886, so sc must equal ai times e^1.886.
            Near(Math.Exp(2.0 / 3 * Math.Pow(2, 1.5)) * ai.re, sc.re);
            S.s17dg("A", new Complex(200, 0), "U", out ai, out nz, out ifail);
            // At 200 the unscaled Ai underflows, so nz is 1 and the real part is zero.
            Assert.Equal(1, nz); Assert.Equal(0, ai.re);
            Fails((double x, out int f) => { S.s17dg("X", new Complex(x, 0), "U", out _, out _, out f); return 0; }, 1, 1, "deriv has an illegal value: deriv = 'X'.");
            // Bi at 300 gives ifail 2, and the scaled Ai at 1e11 gives ifail 4.
            Fails((double x, out int f) => { S.s17dh("B", new Complex(x, 0), "U", out _, out f); return 0; }, 300, 2, "is too large when");
            Fails((double x, out int f) => { S.s17dg("A", new Complex(x, 0), "S", out _, out _, out f); return 0; }, 1e11, 4, "No computation because");
        }

        [Fact]
        public void S21C_JacobianEllipticAndTheta()
        {
            // m = 0: sin, cos, 1; m = 1: tanh, sech, sech; sn^2 + cn^2 = 1, dn^2 + m sn^2 = 1; sn(z|0) = sin z;
            // Jacobi's theta_3(0)^4 = theta_2(0)^4 + theta_4(0)^4; the other values from mpmath (ellipfun, jtheta).
            int f;
            S.s21ca(0.7, 0, out double sn, out double cn, out double dn, out f);
            Near(Math.Sin(0.7), sn); Near(Math.Cos(0.7), cn); Near(1, dn);
            S.s21ca(0.7, 1, out sn, out cn, out dn, out f);
            Near(Math.Tanh(0.7), sn); Near(1 / Math.Cosh(0.7), cn); Near(1 / Math.Cosh(0.7), dn);
            // m 2.5 (with u 0.7) and m -4 (with u 1.3) lie outside [0, 1], yet both identities
            // must still hold.
            foreach (var (m, want) in new[] { (2.5, 0.5442736536478113), (-4.0, 0.8159276501781187) })
            {
                double u = m > 0 ? 0.7 : 1.3;
                S.s21ca(u, m, out sn, out cn, out dn, out f);
                Assert.Equal(0, f); Near(want, sn); Near(1, sn * sn + cn * cn); Near(1, dn * dn + m * sn * sn);
            }
            S.s21cb(new Complex(0.5, 0.5), 0, out Complex csn, out Complex ccn, out Complex cdn, out f);
            // With m = 0, sn(a + ib) = sin a cosh b + i cos a sinh b.
            Near(Math.Sin(0.5) * Math.Cosh(0.5), csn.re); Near(Math.Cos(0.5) * Math.Sinh(0.5), csn.im);
            // cn(a + ib) = cos a cosh b - i sin a sinh b, and dn stays 1.
            Near(Math.Cos(0.5) * Math.Cosh(0.5), ccn.re); Near(-Math.Sin(0.5) * Math.Sinh(0.5), ccn.im); Near(1, cdn.re);
            Near(0.453223045104842, S.s21cc(1, 0.4, 0.3, out f)); Near(1.1959647162333584, S.s21cc(2, 0.4, 0.9, out f));
            Near(0.006572396958503965, S.s21cc(3, -2.3, 0.9, out f)); Near(1.0215954122358057, S.s21cc(4, 7.1, 0.3, out f));
            // A far-out argument of 1e10 is checked with the looser tol 1e-5.
            Near(1.0524619572128757, S.s21cc(3, 1e10, 0.05, out f), 1e-5); // mpmath; far out, x/pi beyond the int range
            foreach (double q in new[] { 0.02, 0.5 })
                Near(Math.Pow(S.s21cc(3, 0, q, out f), 4), Math.Pow(S.s21cc(2, 0, q, out f), 4) + Math.Pow(S.s21cc(0, 0, q, out f), 4));
            // |u| of 1e17 is too large and gives ifail 1.
            Fails((double u, out int g) => { S.s21ca(u, 0.5, out _, out _, out _, out g); return 0; }, 1e17, 1, "Math.Abs( u) is too large");
            Fails((double m, out int g) => { S.s21cb(new Complex(1, 1), m, out _, out _, out _, out g); return 0; }, 1.5, 1, "Constraint: ak2 <= 1.0.");
            Fails((double k, out int g) => S.s21cc((int)k, 1, 0.5, out g), 5, 1, "Constraint: k <= 4.");
            // q must stay below 1, so q = 1 gives ifail 1.
            Fails((double q, out int g) => S.s21cc(3, 1, q, out g), 1, 1, "Constraint: q < 1.0.");
        }
    }
}
