using System;
using Xunit;

namespace TalteRia.Tests
{
    public class D01Tests
    {
        static double Result(string output) => ExampleRun.Numbers(output, "result - approximation to the integral =")[0];

        [Fact]
        public void D01AHE_IntegratesFourOverOnePlusXSquaredToPi()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01AHE));
            Assert.Equal(Math.PI, ExampleRun.Numbers(output, "Integral =")[0], 5);
            Assert.InRange(ExampleRun.Numbers(output, "Estimated relative error =")[0], 0.0, 1e-5);
        }

        [Fact]
        public void D01AJE_MatchesTheBesselClosedForm()
        {
            // x = 2 pi u turns it into 4 pi^2 (pi/2) J1(60 pi) = 2 pi^3 J1(60 pi) = -2.5432596...
            string output = ExampleRun.Start(typeof(DalraVan.D01AJE));
            Assert.Equal(-2.5432596, Result(output), 4);
        }

        [Fact]
        public void D01AKE_MatchesTheClosedForm()
        {
            // sin 30x cos x = (sin 31x + sin 29x)/2 and the integral of x sin kx over [0, 2 pi] is -2 pi/k.
            string output = ExampleRun.Start(typeof(DalraVan.D01AKE));
            Assert.Equal(-(Math.PI / 31 + Math.PI / 29), Result(output), 4);
        }

        [Fact]
        public void D01ALE_IntegratesTheInteriorSingularity()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01ALE));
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
            Assert.Equal(0.5350191, Result(output.Substring(output.LastIndexOf("ALFa"))), 4);
        }

        [Fact]
        public void D01AQE_MatchesThePartialFractionPrincipalValue()
        {
            // 1/((x^2+s^2)(x-c)) = A/(x-c) - A(x+c)/(x^2+s^2), A = 1/(c^2+s^2): PV = A ln(1/3) - (2cA/s) atan(1/s).
            double s = 0.01, c = 0.5, a = 1 / (c * c + s * s);
            string output = ExampleRun.Start(typeof(DalraVan.D01AQE));
            Assert.Equal(a * Math.Log(1.0 / 3) - 2 * c * a / s * Math.Atan(1 / s), Result(output), 2);
        }

        [Fact]
        public void D01ARE_GivesDefiniteAndIndefiniteIntegrals()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01ARE));
            const string label = "Estimated value of the integral =";
            Assert.Equal(Math.PI, ExampleRun.Numbers(output, label)[0], 5);
            Assert.Equal(8.0 / 9 * (Math.Pow(2, 1.125) - 1),
                         ExampleRun.Numbers(output.Substring(output.IndexOf("Definite integral of x")), label)[0], 5);
            Assert.Equal(8.0 / 9 * (Math.Pow(1.8, 1.125) - Math.Pow(1.2, 1.125)),
                         ExampleRun.Numbers(output.Substring(output.IndexOf("Indefinite")), label)[0], 5);
        }

        [Fact]
        public void D01ASE_GivesTheFresnelTypeIntegralOne()
        {
            // Integral of cos(w x)/sqrt(x) over [0, inf) is sqrt(pi/(2w)) = 1 for w = pi/2; epsabs is 1e-3.
            string output = ExampleRun.Start(typeof(DalraVan.D01ASE));
            Assert.InRange(Result(output), 0.999, 1.001);
        }

        [Fact]
        public void D01BCE_LaguerreRuleIntegratesMomentsToFactorials()
        {
            string output = ExampleRun.Start(typeof(DalraVan.D01BCE));
            string[] lines = output.Substring(output.IndexOf("Weights")).Split('\n');
            var x = new double[7];
            var w = new double[7];
            for (int i = 0, n = 0; n < 7; i++)
            {
                if (lines[i].Trim().Length == 0 || lines[i].Contains("Weights")) continue;
                double[] v = ExampleRun.Numbers(lines[i], "");
                x[n] = v[0];
                w[n++] = v[1];
            }
            // Adjusted weights: the sum of w_i exp(-x_i) x_i^k is the integral of exp(-x) x^k = k!.
            double factorial = 1;
            for (int k = 0; k <= 6; k++)
            {
                if (k > 0) factorial *= k;
                double sum = 0;
                for (int i = 0; i < 7; i++) sum += w[i] * Math.Exp(-x[i]) * Math.Pow(x[i], k);
                Assert.Equal(1.0, sum / factorial, 4);
            }
        }

        [Fact]
        public void EntryChecksComeBackWithTheWrappersMessages()
        {
            int ifail = 0, npts, sub, lst;
            double r, e;
            string output = ExampleRun.Capture(() => D01.d01ah(0, 1, 0.0, out npts, out e, x => x, 0, out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("Constraint: epsr > 0.0.", output);

            output = ExampleRun.Capture(() => D01.d01am(x => x, 0, 0, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("Constraint: inf = ( - 1) , 1 , 2.", output);

            output = ExampleRun.Capture(() => D01.d01al(x => x, 0, 1, 1, new[] { 2.0 }, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(6, ifail);
            Assert.Contains("break-points are specified outside", output);

            output = ExampleRun.Capture(() => D01.d01ap(x => x, 0, 1, 0, 0, 5, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("Constraint: key <= 4.", output);

            output = ExampleRun.Capture(() => D01.d01aq(x => x, -1, 1, 1, 0, 1e-4, out r, out e, new double[800], out sub, out ifail));
            Assert.Equal(4, ifail);
            Assert.Contains("Constraint: c != a and c != b.", output);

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
            string output = ExampleRun.Capture(() => D01.d01aj(x => 1 / Math.Sqrt(Math.Abs(x - 1.0 / 3)), 0, 1, 0, 1e-10,
                                                               out r, out e, new double[8], out sub, out ifail));
            Assert.Equal(1, ifail);
            Assert.Contains("LIMIT = 2, lw = 8", output);
            Assert.Equal(2, sub);
        }

        [Fact]
        public void IndefiniteIntegratorAndGaussRulesRejectBadInput()
        {
            int ifail = 0, n;
            double acc, ans;
            string output = ExampleRun.Capture(() => D01.d01ar(0, 1, x => x, 0, 1e-5, 0, 2, out acc, out ans, out n, new double[390], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("a previous call with\n iparm = 1 has been omitted", output);

            output = ExampleRun.Capture(() => D01.d01bc(-3, 0, -1, 0, 0, 7, new double[7], new double[7], out ifail));
            Assert.Equal(3, ifail);
            Assert.Contains("a, b, c, or d is not in the allowed range", output);

            output = ExampleRun.Capture(() => D01.d01bc(3, 0, 1, 0, 0, 0, new double[1], new double[1], out ifail));
            Assert.Equal(2, ifail);
            Assert.Contains("Constraint: n > 0.", output);
        }
    

        [Fact]
        public void NonAdaptiveRuleIntegratesSmoothFunctions()
        {
            int ifail;
            double r, e;
            D01.d01bd(Math.Sin, 0, Math.PI, 0, 1e-10, out r, out e, out ifail);
            Assert.Equal(0, ifail);
            Assert.Equal(2.0, r, 10);
            D01.d01bd(Math.Exp, 0, 1, 1e-12, 0, out r, out e, out ifail);
            Assert.Equal(Math.E - 1, r, 10);
            Assert.InRange(e, 0, 1e-10);
        }
    }
}
