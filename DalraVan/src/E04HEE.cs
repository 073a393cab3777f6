/*
 * Fits y ≈ x0 + t1/(x1·t2 + x2·t3) to m = 15 rows read into the static arrays cy and ct, which
 * lsqfun and lsqhes read directly. StartExample first calls E04.e04ya and then E04.e04yb at a test
 * point. Only if both return ifail 0 does it run E04.e04he from a new start with lsqfun, lsqhes
 * and the monitor lsqmon. After the solve it prints the sum of squares, the point, the gradient
 * from lsqgrd and the residuals. lsqmon and the final printout share lsqgrd for the gradient
 * 2·Jᵀf.
 */
using System;
using TalteRia;

namespace DalraVan {
    public class E04HEE {
        static int m = 15;
        static int nt = 3;
        /// <summary>
        /// Row j holds t1, t2 and t3 for observation j. It is filled before any solver call and
        /// read by lsqfun and lsqhes.
        /// </summary>
        static double[,] ct               = new   double[m, nt];
        static double[] cy                = new   double [m];
        static string datafile            =
        "ExampleData/e04hee.d";

        static void Main (string[] args) {
            if (args.Length == 1) {
                datafile = args[0];
            }
            StartExample();
        }

        public static void StartExample() {
            // The delegate types are specific to each routine, so lsqfun is wrapped three times
            // and lsqhes twice, but all wrappers call the same two methods.
            E04.E04YA_LSQFUN lsqfun1 =
                new E04.E04YA_LSQFUN(lsqfun);
            // Called by e04ya

            E04.E04YB_LSQFUN lsqfun2 =
                new E04.E04YB_LSQFUN(lsqfun);
            //  Called by e04yb

            E04.E04YB_LSQHES lsqhes2 =
                new E04.E04YB_LSQHES(lsqhes);
            //  Called by e04yb

            E04.E04HE_LSQFUN lsqfun4 =
                new E04.E04HE_LSQFUN(lsqfun);
            // Called by e04he

            E04.E04HE_LSQHES lsqhes4 =
                new E04.E04HE_LSQHES(lsqhes);
            // Called by e04he

            E04.E04HE_LSQMON lsqmon4 =
                new E04.E04HE_LSQMON(lsqmon);
            // Called by e04he

            try{
                DataReader dr = new DataReader(datafile);
                double cpt3adj, calphs, cepst32, rfsds;
                int ifail, iprint, j, l, maxcal, nf, niter;
                int n = 3;
                int ldfjac = m;
                int ldh = n;
                // Size of a packed symmetric n×n matrix including the diagonal: 3·4/2 = 6 for n =
                // 3, the six entries lsqhes writes.
                int lenh = n*(n+1)/2;
                double[] ch      = new  double[lenh];
                double[,] cfjac  = new double[ldfjac,n];
                double[] cfvec   = new  double[m];
                double[] cg      = new double[n];
                double[] cs      = new double[n];
                double[,] cv     = new double[ldh,n];
                double[] cx      = new double[n];

                Console.WriteLine("e04he Example Program Results");
                dr.Reset();
                for (j = 1; j <= m; j++) {
                    dr.Reset();
                    cy[j-1] = double.Parse(dr.Next(), System.Globalization.
                                           CultureInfo.InvariantCulture);
                    for (l = 1; l <= nt; l ++) {
                        ct[j-1, l-1] = double.Parse(dr.Next(), System.Globalization.
                                                    CultureInfo.InvariantCulture);
                    }
                }

                // First call e04ya

                // Set up a starting point and get the associated objective function
                // value

                cx[0] = 0.19;
                cx[1] = -1.34;
                cx[2] = 0.88;

                E04.e04ya(m, n, lsqfun1, cx, cfvec, cfjac, out ifail);

                // e04yb runs only after e04ya passed; a nonzero ifail from either call skips the
                // solve.
                if (ifail == 0) {
                    E04.e04yb(m, n, lsqfun2, lsqhes2, cx, cfvec, cfjac, ch, out ifail);
                }
                if (ifail != 0) {
                    Console.WriteLine("");
                    Console.WriteLine(" ** e04ya returned with ifail = {0, 3}",
                        ifail);
                } else {

                    iprint = -1;
                    // Solver settings: at most 50·n = 150 calls, and cepst32 is ten times the
                    // square root of X02.x02aj().
                    maxcal = 50*n;
                    cpt3adj = 0.9;
                    cepst32 = 10.0*Math.Sqrt(X02.x02aj());
                    rfsds = 10.0;

                    // The solve restarts from (0.5, 1, 1.5), not from the test point used by the
                    // checks.
                    cx[0] = 0.5;
                    cx[1] = 1.0;
                    cx[2] = 1.5;

                    E04.e04he(m, n, lsqfun4, lsqhes4, lsqmon4, iprint, maxcal,
                          cpt3adj, cepst32, rfsds, cx, out calphs, cfvec, cfjac,
                          cs, cv, out niter, out nf, out ifail);

                    if (ifail >= 0) {
                        if (ifail != 0) {
                            Console.WriteLine("");
                            Console.WriteLine("  {0}{1,3}{2}","Error exit type",
                                                ifail," - see method document");
                        }

                        // ifail 1 prints only the error exit line; every other nonnegative value
                        // still prints the results.
                        if (ifail != 1) {
                            Console.WriteLine("");
                            Console.WriteLine("  {0}{1,12:f4}",
                            "On exit, the sum of squares is",calphs);
                            Console.Write("  {0}","at the point");

                            for (j = 1; j <= n; j++) {
                                Console.Write("  {0, 12:f4}", cx[j-1]);
                            }
                            Console.WriteLine(" ");

                            // Uses cfvec and cfjac as left by e04he, so the gradient matches the
                            // printed point.
                            lsqgrd(m, n, cfvec, cfjac, cg);

                            Console.Write("  {0}","The corresponding gradient is");
                            for (j = 1; j <= n; j++) {
                                Console.Write("  {0, 12:e3}", cg[j-1]);
                            }
                            Console.WriteLine(" ");
                            Console.WriteLine(" {0}","                           (machine dependent)");

                            Console.WriteLine(" {0}\n","and the residuals are");
                            for (j = 1; j <= m; j++) {
                                Console.WriteLine("  {0, 9:e1}", cfvec[j-1]);
                            }
                            Console.WriteLine(" ");
                        }
                    }
                    else if (ifail < 0) {
                        Console.WriteLine("");
                        Console.WriteLine(" ** e04he returned with ifail = {0, 3}",
                            ifail);
                    }
                }
            } catch (Exception exc) {
                Console.WriteLine(exc.Message);
                Console.WriteLine("Exception Raised");
            }
        }

        /// <summary>
        /// Same residual and Jacobian as the model above, reading t from ct and y from cy by row;
        /// iflag and n are not read.
        /// </summary>
        public static void lsqfun(ref int iflag, int m, int n, double[] xc,
            double[] fvec, double[,] fjac) {
            double xdiv, xexp;
            int j=0;
            for (j = 1; j <= m; j++) {
                xdiv = xc[1]*ct[j-1, 1]+xc[2]*ct[j-1, 2];
                fvec[j-1] =  xc[0] + ct[j-1, 0]/xdiv - cy[j-1];
                fjac[j-1, 0] = 1.0;
                xexp = -1.0/(xdiv*xdiv);
                fjac[j-1, 1] = ct[j-1, 0]*ct[j-1, 1]*xexp;
                fjac[j-1, 2] = ct[j-1, 0]*ct[j-1, 2]*xexp;
            }
        }

        /// <summary>
        /// Fills b with Σ fvec[j]·∇²f_j as a packed lower triangle by rows: b[0]=(0,0), b[1]=(1,0),
        /// b[2]=(1,1), b[3]=(2,0), b[4]=(2,1), b[5]=(2,2). Entries involving x0 stay zero because
        /// each residual is linear in x0. The others use 2·t1·ta·tb/d³ for the pairs (t2,t2),
        /// (t2,t3) and (t3,t3). Example: t = (2, 3, 4) with d = 9 gives xdiv1 = 4/729, so that row
        /// adds fvec·36/729 to b[2].
        /// </summary>
        public static void lsqhes(ref int iflag, int m, int n, double[] fvec,
            double[] xc, double[] b) {
            double xdiv1, xd, xd1, xd2;
            int j;
            b[ 0] = 0.0;
            b[ 1] = 0.0;
            xd = 0.0;
            xd1 = 0.0;
            xd2 = 0.0;
            for (j = 1; j <= m; j++) {
                xdiv1 = 2.0*ct[j-1, 0]/Math.Pow(xc[1]*ct[j-1, 1]+xc[2]*ct[j-1, 2],3.0);
                xd  = xd + fvec[j-1]*xdiv1*ct[j-1, 1]*ct[j-1, 1];
                xd1 = xd1 + fvec[j-1]*xdiv1*ct[j-1, 1]*ct[j-1, 2];
                xd2 = xd2 + fvec[j-1]*xdiv1*ct[j-1, 2]*ct[j-1, 2];
            }
            b[ 2] = xd;
            b[ 3] = 0.0;
            b[ 4] = xd1;
            b[ 5] = xd2;
        }

        /// <summary>
        /// Prints one progress block per call: the iteration and evaluation counts, SUMSQ and GTG
        /// from F06.f06ea applied to fvec and to the gradient, and the grade. It then prints x,
        /// gradient and s for each variable. gg has fixed length 3, so n must not exceed 3.
        /// </summary>
        public static void lsqmon(int m, int n, double[] xc, double[] fvec,
                                  double[,] fjac, double[] s, int igrade,
                                  int niter, int nf) {
            double  gtg, sumsq;
            int     iter;
            int     ifail;
            double[] gg = new double[3];

            sumsq = F06.f06ea(m, fvec, 1, fvec, 1, out ifail);
            lsqgrd(m, n, fvec, fjac, gg);
            gtg = F06.f06ea(n, gg, 1, gg, 1, out ifail);

            Console.WriteLine("");
            Console.WriteLine(" {0}"," Itns    F evals          SUMSQ             GTG        grade");
            Console.WriteLine("  {0,4}            {1,5}            {2,13:e5}            {3,9:e1}            {4,3}",
            niter,nf,sumsq,gtg,igrade);

            Console.WriteLine("");
            Console.WriteLine(" {0}","       x                    g           Singular values");
            for (iter = 1; iter <= n; iter++) {
                Console.WriteLine("  {0,13:e5}                    {1,9:e1}                    {2,9:e1}",
                xc[iter-1],gg[iter-1],s[iter-1]);
            }
            return;
        }

        /// <summary>
        /// Computes g[k] = 2·Σ fjac[i,k]·fvec[i], doubling by adding sum to itself. Example: a
        /// column (1, 1) with fvec (0.5, −0.2) gives sum 0.3, so g = 0.6.
        /// </summary>
        public static void lsqgrd(int m, int n, double[] fvec, double[,] fjac, double[] g) {
            double sum = 0.0;
            int     i;
            int     iter;
            // G = gradient of sum of squares (twice jtf)

            for (iter = 1; iter <= n; iter++) {
                sum = 0.0;
                for (i = 1; i <= m; i++) {
                    sum = sum + fjac[i-1, iter-1]*fvec[i-1];
                }
                g[iter-1] = sum+sum;
            }
        }
    }
}
