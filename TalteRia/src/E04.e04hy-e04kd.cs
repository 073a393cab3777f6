using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// One of the following:
        /// (a) a minimum is sought to a set of <paramref name="m"/>  nonlinear equations in
        /// <paramref name="n"/> real variables (<paramref name="m"/>>= <paramref name="n"/>) (the 'Nonlinear
        /// Least Squares Problem'); or 
        /// (b) when <paramref name="n"/> = 1, the two separate problems of 
        /// minimizing a weighted sum of squares
        /// and minimizing a weighted sum of absolute values, are solved. 
        /// All the above problems may be subject to bounds on the variables(x).
        /// No derivatives are required by <see cref="e04hy"/> for problem (a), 
        /// but they may optionally be supplied. 
        /// All derivatives must be supplied for problem (b). 
        /// The routine is intended for functions which have continuous 
        /// first derivatives 
        /// (and optionally second derivatives - required by 
        /// <paramref name="lshes2"/> ) 
        ///  with respect to the variables (x), 
        /// but may also be used when the functions are subject to occasional
        /// discontinuities in the gradient elements.
        /// </summary>
        /// <param name="m"> The number of terms, mm, in the function.</param>
        /// <param name="n"> The number of variables, nn.</param>
        /// <param name="lsfun2">  lsfun2 must calculate the vector f_i (xx) l = 1, 2, ... mm and
        /// optionally its first derivative at a specified point xx, 
        /// or signal
        /// that user-evaluation of the function is impossible at xx.
        /// </param>
        /// <param name="lshes2"> lshes2 must calculate the second
        /// derivatives of f_i (xx) at a specified point xx weighted by b i j , where b i j  are
        /// arbitrary coefficients
        /// for l = 1,2, ... , mm, j= 1, 2, ... , <paramref name="n"/> and 
        /// k = 1 , 2 , ... , n, or
        /// signal that user-evaluation of the second derivatives is
        /// impossible at the point xx.
        /// </param>
        /// <param name="x">An initial guess at the solution</param>
        /// <param name="fsumsq"> The value of F(xx) at the final iterate, 
        /// the sum of squares of
        /// the individual functions </param>
        /// <param name="ifail">0 for a successful call</param>
        public static void e04hy(int m, int n,
            E04HY_LSFUN2 lsfun2,
            E04HY_LSHES2 lshes2,
            double[] x, out double fsumsq,
            out int ifail)
        {
            // The out parameters are set first, so they hold defined values on every path,
            // including exceptions thrown before the native call.
            fsumsq = 0;
            ifail = 0;

            // Exceptions raised in the body are caught below and turned into an ifail value plus a
            // warning rather than being passed to the caller.
            try
            {
                // Buffer for the native error record, whose length is passed alongside it. It is
                // decoded as ASCII only after a nonzero ifail.
                byte[] p_cl1a = new byte[200];
                int p_cl1alen = 200;

                int[] iwsav = new int[1];
                double[] rwsav = new double[1];
                int irevcm = 1;

                // Both the user callback and this helper are passed to the native routine. The
                // helper's first parameter is the user callback, so the helper can turn raw
                // pointers into managed arrays before invoking it.
                E04HY_LSFN2H lsfn2h_del = new E04HY_LSFN2H(lsfn2h_e04hy_helper_delegate_method); 
                E04HY_LSHS2H lshs2h_del = new E04HY_LSHS2H(lshs2h_e04hy_helper_delegate_method); 


                int lw = 0;

                switch (n)
                {
                    case 1:
                        // For n = 1 the workspace is 11 + 5m, so m = 3 gives 26.
                        lw = (11 + 5 * m);
                        break;
                    case int nn when (nn > 1):
                        // For n > 1 the workspace is 8n + 2n² + 2mn + 3m, so n = 2 and m = 3 gives
                        // 16 + 8 + 12 + 9 = 45. These are the same bounds the native side reports
                        // through codes 99996 and 99997. For n below 1 neither case matches, lw
                        // stays 0, and the n check is left to the native routine (code 99999).
                        lw = (8 * n + 2 * n * n + 2 * m * n + 3 * m);
                        break;
                }
                double[] w = new double[lw];

                // ifail is passed by reference, so its value on entry is an input to the native
                // routine. On return it holds the result, and 0 means success.
                ifail = 1;
                // The 32-bit and 64-bit entry points take the same arguments in a different order.
                // Here p_cl1alen comes before ifail, and in the 64-bit call it comes after. Any
                // new argument has to respect each entry point's own order, or the native side
                // will read a length as a status and the other way round.
                if (IntPtr.Size == 4)
                {
                    E04HYFT32
                    (ref irevcm, ref m, ref n, lsfun2, lsfn2h_del, lshes2, lshs2h_del, x, out fsumsq, w, ref lw, iwsav, rwsav, p_cl1a, p_cl1alen, ref ifail);
                }
                else
                {
                    E04HYFT64
                    (ref irevcm, ref m, ref n, lsfun2, lsfn2h_del, lshes2, lshs2h_del, x, out fsumsq, w, ref lw, iwsav, rwsav, p_cl1a, ref ifail, p_cl1alen);
                }


                if ((ifail != 0))
                {
                    string msg = "";

                    string callingRoutineName = "e04hy";

                    ASCIIEncoding encoding = new ASCIIEncoding();
                    string str = encoding.GetString(p_cl1a);
                    // The native routine writes its error record into p_cl1a. That record is split
                    // into tokens of letters, digits, '-', '.' and '+'. Token 1 is the error code
                    // and tokens from index 3 onward are the values quoted in the message. The
                    // token count tells apart records that share a code but carry a different
                    // number of values.
                    MatchCollection Cl1Matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int arguments = Cl1Matches.Count;

                    // The licence failure is checked before the record is parsed, so its message
                    // does not depend on what p_cl1a contains.
                    if ((ifail == -399))
                    {
                        msg =
                       String.Format("Licence Key not found :" +
                       "\n " +
                       "The installation creates a 'Request or install license key' menu item" +
                       " \n under NAG|TalteRia for .NET in the program files menu." +
                       "\n The TalteRia for .NET requires you to get the licence before you start using it." +
                       "\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key." +
                       "\n");
                    }
                    else
                    {
                        // Each branch below checks an exact token count before it indexes into
                        // Cl1Matches. For example, a count of 5 guarantees that indices 3 and 4
                        // exist. A combination of code, count and ifail that no branch matches
                        // leaves msg empty, and the warning is still printed with the ifail value.
                        if (arguments > 2)
                        {
                            string errorCodeExtract = Cl1Matches[1].Value;
                            // The result is discarded, but the parse still acts as a check. A code
                            // token that is not an integer throws here, and the call ends in the
                            // general handler with ifail -9000 instead of printing a message.
                            int.Parse(errorCodeExtract);
                            string errorCode = errorCodeExtract;


                            // A branch fires only when the code, the token count and ifail all
                            // agree. A known code that arrives with an unexpected count or ifail
                            // falls through to the empty message.
                            if ((errorCode == "99996") && (arguments == 5) && (ifail ==1))
                            {
                                msg =
                                String.Format("On entry, n = 1" + " and lw = " + Cl1Matches[3].Value + ".\n " +
                                "Constraint: if n = 1 then lw >= 11 + 5* m; that is, " +
                                Cl1Matches[4].Value + ".");
                            }
                            else if ((errorCode == "99997") && (arguments == 5) && (ifail == 1))
                            {
                                msg =
                                String.Format("On entry, n > 1" + " and lw = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: if n > 1 then lw >= 8* n + 2*NagMaths.Power(n,2) + 2* m* n + 3* m;\n" +
                                 "that is, " + Cl1Matches[4].Value + ".");
                            }
                            else if ((errorCode == "99998") && (arguments == 5) && (ifail == 1))
                            {
                                msg =
                                String.Format("On entry, m = " + Cl1Matches[3].Value +
                                " and\n " +
                                "n = " + Cl1Matches[4].Value + ".\n " +
                                 "Constraint: m >= n.");
                            }
                            else if ((errorCode == "99999") && (arguments == 4) && (ifail == 1))
                            {
                                msg =
                                String.Format("On entry, n = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: n >= 1.");
                            }
                            else if ((errorCode == "99995") && (arguments == 3) && (ifail == 2))
                            {
                                msg =
                                String.Format("There have been 50* n calls to lsfun2.");
                            }
                            else if ((errorCode == "99994") && (arguments == 3) && (ifail == 3))
                            {
                                msg =
                                String.Format("The conditions for a minimum have not all been satisfied,\n" +
                                    "but a lower point could not be found.");
                            }
                            else if ((errorCode == "99993") && (arguments == 3) && (ifail == 4))
                            {
                                msg =
                                String.Format("Failure in computing SVD of Jacobian matrix.");
                            }
                            else if ((errorCode == "99992") && (arguments == 3) && (ifail == 5))
                            {
                                msg =
                                String.Format("It is probable that a local minimum has been found,\n" +
                                    "but it cannot be guaranteed.");
                            }
                            else if ((errorCode == "99991") && (arguments == 3) && (ifail == 6))
                            {
                                msg =
                                String.Format("It is possible that a local minimum has been found,\n" +
                                    "but it cannot be guaranteed.");
                            }
                            else if ((errorCode == "99990") && (arguments == 3) && (ifail == 7))
                            {
                                msg =
                                String.Format("It is unlikely that a local minimum has been found.");
                            }
                            else if ((errorCode == "99989") && (arguments == 3) && (ifail == 8))
                            {
                                msg =
                                String.Format("It is very unlikely that a local minimum has been found.");
                            }
                            else if ((errorCode == "99988") && (arguments == 3) && (ifail == 9))
                            {
                                msg =
                                String.Format("It is very likely that you have made an error in\n" +
                                    "forming the derivatives in lsfun2.");
                            }
                            else if ((errorCode == "99987") && (arguments == 3) && (ifail == 10))
                            {
                                msg =
                                String.Format("It is very likely that you have made an error in\n" +
                                    "setting up the array b in lshes2.");
                            }
                            else if ((arguments == 3) && (ifail == -999))
                            {
                                msg =
                                String.Format("Dynamic memory allocation failed.");
                            }

                        }

                    }

                    // A warning is written for every nonzero ifail, including outcomes that still
                    // return a usable point, such as ifail 5 or 6.
                    PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                    print_warn_mesg("\n" + "  Message " + "\n" + msg + "\n" + "    Call to    " + callingRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ex)
            {
                // A SelteRia carries its own error number, and that becomes ifail.
                ifail = ex.ErrorNumber;
                 string callingRoutineName = "e04hy";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "   Call to   " + callingRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as ifail -9000, whatever state the outputs
                // reached.
                ifail = -9000;
                 string callingRoutineName = "e04hy";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "    Call to   " + callingRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }


        /// <summary>
        /// Bridges one native call of lsfun2. xc, fvec and the Jacobian are copied into managed
        /// arrays, the user callback runs, and fvec and the Jacobian are copied back. iuser_ptr and
        /// ruser_ptr are not read.
        /// </summary>
        private static void lsfn2h_e04hy_helper_delegate_method
      (
           E04HY_LSFUN2 lsfun2,
           ref int m,
           ref int n,
           IntPtr xc_ptr,
           IntPtr fvec_ptr,
           IntPtr fjac_transpose_ptr,
           ref int ldfjac,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr)
        {

        
            // Markshall(e04hy)
                double[] xc = new double[n];
                // fvec is copied in as well as out, so the callback starts from the native
                // contents rather than zeros.
                double[] fvec = new double[m];
                double[,] fjac = new double[ldfjac, n];
                double[] fjac_temp = new double[ldfjac * n];

         
                        
                        Marshal.Copy(xc_ptr, xc, 0, n);
                        Marshal.Copy(fvec_ptr, fvec, 0, m);
                        Marshal.Copy(fjac_transpose_ptr, fjac_temp, 0, ldfjac*n);

                        for (int icolidx = 0; icolidx < ldfjac; icolidx++)
                        {
                            for (int irowidx = 0; irowidx < n; irowidx++)
                            {
                                // The native Jacobian is column-major with leading dimension
                                // ldfjac, so element (i, j) is at j*ldfjac + i. With ldfjac = 3
                                // and n = 2, fjac[2, 1] is read from fjac_temp[5]. icolidx runs
                                // over the ldfjac rows and irowidx over the n columns.
                                fjac[icolidx, irowidx] = fjac_temp[irowidx * ldfjac + icolidx ];
                            }
                        }

            // The callback fills fvec and fjac in place. The managed arrays are copies, so results
            // reach the native side only through the copy-back that follows.
            lsfun2(m, n, xc, fvec, fjac);


            // Marshall back (e04hy)
            {
                for (int icolidx = 0; icolidx < ldfjac; icolidx++)
                {
                    for (int irowidx = 0; irowidx < n; irowidx++)
                    {
                        // This is the inverse of the mapping used on the way in, writing the
                        // callback's rectangular Jacobian back in column-major order. If the two
                        // mappings ever differ, the native routine receives a transposed or
                        // scrambled Jacobian.
                        fjac_temp[irowidx * ldfjac + icolidx] = fjac[icolidx, irowidx];
                    }
                }

                // Only fvec and the Jacobian are copied back. Any changes the callback makes to xc
                // stay in the managed copy and never reach the native iterate.
                Marshal.Copy(fvec, 0, fvec_ptr, m);
                Marshal.Copy(fjac_temp, 0, fjac_transpose_ptr, ldfjac*n);
            }

        }
        /// <summary>
        /// Bridges one native call of lshes2. fvec and xc are copied in only, while b (lb elements)
        /// is copied in and back. Only the callback's changes to b reach the native routine.
        /// </summary>
        private static void lshs2h_e04hy_helper_delegate_method
      (
           E04HY_LSHES2 lshes2,
           ref int m,
           ref int n,
           IntPtr fvec_ptr,
           IntPtr xc_ptr,
           IntPtr b_ptr,
           ref int lb,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr )
        {

        
            // Markshall(e04hy)
                double[] fvec = new double[m];
                double[] xc = new double[n];
                double[] b = new double[lb];

         
                        Marshal.Copy(fvec_ptr, fvec, 0, m);
                        Marshal.Copy(xc_ptr, xc, 0, n);
                        Marshal.Copy(b_ptr, b, 0, lb);

            lshes2(m, n, fvec, xc, b);


            // Marshall back (e04hy)
            {
                // b is the only array returned, so the second-derivative result must be written
                // there.
                Marshal.Copy(b, 0, b_ptr, lb);
            }

        }
        /// <summary>
        ///   Minimizes a function of several variables by a direct search algorithm.
        /// </summary>
        /// <param name="objfun">
        /// objfun must return the value of the objective function given
        /// in (a).
        /// </param>
        /// <param name="n">
        /// The number of variables, nn, in the objective function in (a).
        /// </param>
        /// <param name="npt">
        /// The number of interpolation conditions. Its value is fixed during the calculations. 
        /// Suggested values are: npt = 2*n+1, 3*n+3, 2*n+2, 3*n+n(n+1)/2. 
        /// Preferably n+2 <= npt <= (n+1)(n+2)/2.
        /// </param>
        /// <param name="x">
        /// x must contain an estimate of the position of a minimum
        /// in a.
        /// </param>
        /// <param name="bl">
        /// bl must contain the lower bound for xx of problem (a), i = 1 , 2 , … , ; set 
        /// bl[i-1] = -1020 if the i-th variable is unbounded below.
        /// </param>
        /// <param name="bu">
        /// bu must contain the upper bound for xx of problem (a), i = 1 , 2 , … , n; set 
        /// bu[i-1] = 1020 if the i-th variable is unbounded above.
        /// </param>
        /// <param name="rhobeg">
        /// The initial size of the trust region, which reflects 
        /// the magnitudes of the changes to xx. It must be set to the order of the 
        /// maximum expected distance between user-specified x and the function minimizer x (i.e. |x-x| sim RHOBEG).
        /// </param>
        /// <param name="rhoend">
        /// The required accuracy in x.
        /// </param>
        /// <param name="monfun">
        /// If you need print the current solution approximations in iteration,
        /// monfun can be used. If this facility is required, you must supply the name of the
        /// routine which will calculate the current approximations. .
        /// </param>
        /// <param name="maxcal">
        /// The maximum number of calls of objfun. 
        /// Suggested value maxcal =2000*n/
        /// </param>
        /// <param name="f">
        /// f will contain the function value
        /// at the exit x.
        /// </param>
        /// <param name="nf">
        /// nf will contain the number of
        /// function values computed.
        /// </param>
        /// <param name="ifail">
	    ///  0 for a successful call.
        /// </param>
        public static void e04jc(E04JC_OBJFUN objfun, int n, int npt, double[] x, double[] bl, double[] bu, double rhobeg, double rhoend, E04JC_MONFUN monfun, int maxcal, out double f, out int nf, out int ifail)
        {

            f = 0;
            nf = 0;
            ifail = 0;

            try
            {
                byte[] p_cl1a = new byte[200];
                int p_cl1alen = 200;

                int[] iwsav = new int[1];
                double[] rwsav = new double[1];

                E04JC_OBJFUNH objfunh_del = new E04JC_OBJFUNH(objfunh_e04jc_helper_delegate_method); 
                E04JC_MONFUNH monfunh_del = new E04JC_MONFUNH(monfunh_e04jc_helper_delegate_method); 

                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    E04JCFT32
                    (objfun, objfunh_del, ref n, ref npt, x, bl, bu, ref rhobeg, ref rhoend, monfun, monfunh_del, ref maxcal, out f, out nf, iwsav, rwsav, p_cl1a, p_cl1alen, ref ifail);
                }
                else
                {
                    E04JCFT64
                    (objfun, objfunh_del, ref n, ref npt, x, bl, bu, ref rhobeg, ref rhoend, monfun, monfunh_del, ref maxcal, out f, out nf, iwsav, rwsav, p_cl1a, ref ifail, p_cl1alen);
                }

                if ((ifail != 0))
                {
                    string msg = "";

                    string callingRoutineName = "e04jc";

                    ASCIIEncoding encoding = new ASCIIEncoding();
                    string str = encoding.GetString(p_cl1a);
                    MatchCollection Cl1Matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int arguments = Cl1Matches.Count;

                    if ((ifail == -399))
                    {
                        msg =
                       String.Format("Licence Key not found :" +
                       "\n " +
                       "The installation creates a 'Request or install license key' menu item" +
                       " \n under NAG|TalteRia for .NET in the program files menu." +
                       "\n The TalteRia for .NET requires you to get the licence before you start using it." +
                       "\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key." +
                       "\n");
                    }
                    else
                    {
                        if (arguments > 2)
                        {
                            string errorCodeExtract = Cl1Matches[1].Value;
                            int.Parse(errorCodeExtract);
                            string errorCode = errorCodeExtract;


                            // The e04jc codes are distinct per check, apart from the two
                            // termination codes that share ifail 5 below.
                            if ((errorCode == "1013") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, rhobeg = " + Cl1Matches[3].Value + ".\n " +
                                "Constraint: rhobeg > 0.0.");
                            }
                            else if ((errorCode == "1014") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, rhoend = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: rhoend > 0.0.");
                            }
                            else if ((errorCode == "1015") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, rhobeg = " + Cl1Matches[3].Value +
                                " and\n " +
                                "rhoend = " + Cl1Matches[4].Value + ".\n " +
                                 "Constraint: rhoend <= rhobeg.");
                            }
                            else if ((errorCode == "1016") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, maxcal = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: maxcal >= 1.");
                            }
                            else if ((errorCode == "1011") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("There were nr = " + Cl1Matches[3].Value + " unequal bounds.\n " +
                                "Constraint: nr >= 2.");
                            }
                            else if ((errorCode == "1012") && (arguments == 7) && (ifail ==  1))
                            {
                                // Every coordinate with distinct bounds must span at least
                                // 2*rhobeg. For example, bl = 0 and bu = 1 allow rhobeg up to 0.5.
                                msg =
                                String.Format("On entry, rhobeg = " + Cl1Matches[3].Value +
                                ",\n " +
                                "bl[(i)-1] = " + Cl1Matches[4].Value + ",\n " +
                                "bu[(i)-1] = " + Cl1Matches[5].Value + " and i = " + Cl1Matches[6].Value + ".\n " +
                                "Constraint: if bl[(i)-1] != bu[(i)-1] in coordinate i, then " +
                                "bu[(i)-1] - bl[(i)-1] >= 2* rhobeg."
                                );
                            }
                            else if ((errorCode == "1010") && (arguments == 5) && (ifail ==  1))
                            {
                                // With nr = 3 unequal bounds, npt must lie between 5 and (4*5)/2 =
                                // 10.
                                msg =
                                String.Format("There were nr = " + Cl1Matches[3].Value + " unequal bounds" +
                                 " and\n " +
                                 "npt = " + Cl1Matches[4].Value + " on entry.\n " +
                                 "Constraint: nr + 2 <= npt <= ((nr + 1)*(nr + 2))2.");
                            }
                            else if ((errorCode == "1110") && (arguments == 3) && (ifail ==  2))
                            {
                                msg =
                                String.Format("The function evaluations limit was reached:\n " +
                                 "objfun has been called maxcal times.");
                            }
                            else if ((errorCode == "1210") && (arguments == 3) && (ifail ==  3))
                            {
                                msg =
                                String.Format("The predicted reduction in a trust-region step was non-positive." +
                                 "\n" +
                                 "Check your specification of objfun and whether the function needs rescaling.\n" +
                                 "Try a different initial x.");
                            }
                            else if ((errorCode == "1310") && (arguments == 3) && (ifail ==  4))
                            {
                                msg =
                                String.Format("A rescue procedure has been called in order to correct damage\n" +
                                "from rounding errors when computing an update to a quadratic approximation" +
                                "\n" +
                                "of F, but no further progess could be made." +
                                "\n" +
                                "Check your specification of objfun and whether the function needs rescaling.\n" +
                                "Try a different initial x."
                                );
                            }
                            else if ((errorCode == "1410") && (arguments == 3) && (ifail ==  5))
                            {
                                // ifail 5 is shared with code 1411, and only the code shows
                                // whether the objective callback or the monitor asked to stop.
                                msg =
                                String.Format("User-supplied objective function requested termination.");
                            }
                            else if ((errorCode == "1411") && (arguments == 3) && (ifail ==  5))
                            {
                                msg =
                                String.Format("User-supplied monitoring method requested termination.");
                            }
                            else if ((errorCode == "-999") && (arguments == 3) && (ifail == -999))
                            {
                                msg =
                                String.Format("Dynamic memory allocation failed.");
                            }

                        }

                    }

                    PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                    print_warn_mesg("\n" + "  Message " + "\n" + msg + "\n" + "    Call to    " + callingRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ex)
            {
                ifail = ex.ErrorNumber;
                 string callingRoutineName = "e04jc";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "   Call to   " + callingRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                ifail = -9000;
                 string callingRoutineName = "e04jc";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "    Call to   " + callingRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }


        /// <summary>
        /// Bridges one native objective evaluation. x is copied in only, while f and inform are
        /// written straight through the out parameters to the native caller.
        /// </summary>
        private static void objfunh_e04jc_helper_delegate_method
      (
           E04JC_OBJFUN objfun,
           ref int n,
           IntPtr x_ptr,
           out double f,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr,
           out int inform)
        {

        
            // Markshall(e04jc)
                double[] x = new double[n];

         
                        Marshal.Copy(x_ptr, x, 0, n);

            objfun(n, x, out f, out inform);

        }
        /// <summary>
        /// Bridges one native monitor call. x is a copy, so changes the monitor makes to it are not
        /// returned. Only inform goes back.
        /// </summary>
        private static void monfunh_e04jc_helper_delegate_method
      (
           E04JC_MONFUN monfun,
           ref int n,
           ref int nf,
           IntPtr x_ptr,
           ref double f,
           ref double rho,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr,
           out int inform)
        {

        
            // Markshall(e04jc)
                double[] x = new double[n];
         
                        Marshal.Copy(x_ptr, x, 0, n);

            monfun(n, nf, x, f, rho, out inform);

        }

        /// <summary>
        /// <para> Minimizes a function of several variables by a direct search algorithm. </para>
        /// </summary>
 
        public static void e04jcp(int n, int nf, double[] x, double f, double rho, out int inform)
        {
            // This has the same shape as the monitor callback used by e04jc and always reports
            // inform = 0.
            inform = 0;
        }

        /// <summary>
        ///   Minimizes a function of several variables by the sequential quadratic programming (SQP) method.
        /// </summary>
        /// <param name="n">
        /// The number of variables, nn, of the objective function.
        /// </param>
        /// <param name="ibound">
        /// The type of bounds on the variables: 0 if x >= 0; 1 if x is unconstrained; 2 if there are upper and lower bounds on x; 3 if x[0] is the only bounded variable with lower bound 0. This means there are nn -1 remaining free variables in 2
        /// </param>
        /// <param name="funct1">
        /// funct1 must return the value of the objective function given by a at a specified point xx.
        /// </param>
        /// <param name="bl">
        /// bl must either be the same as the bounds set in the Library function nagnag_mip_ miqp,
        /// if mode=0, or the bounds set in the routine on which x[0] depends, 
        /// if mode=1.x.
        /// </param>
        /// <param name="bu">
        /// bu must either be the same as the bounds set in the routine nagnag_mip_ miqp, 
        /// if mode=0, or the bounds set in the routine on which x[0] depends, 
        /// if mode=1.
        /// </param>
        /// <param name="x">
        /// x must contain an initial estimate of xx of the solution.
        /// </param>
        /// <param name="f">
        /// f will containt the function value at the final iterate
        /// </param>
        /// <param name="nftotl">
        /// nftotl will contain the number of evaluations of funct1
        /// </param>
        /// <param name="bndinfo">the size must be at least n </param>
        /// <param name="fdiff">The size must be at least n</param>
        /// <param name="ifail">0 for a successful call.</param>
        public static void e04jy(int n, int ibound, E04JY_FUNCT1 funct1, double[] bl, double[] bu, double[] x, out double f, out int nftotl, int[] bndinfo, out int freevar, double[] fdiff, out double phm, out int ifail)
        {
            f = 0;
            nftotl = 0;
            freevar = 0;
            phm = 0;
            ifail = 0;

            try
            {
                byte[] p_cl1a = new byte[200];
                int p_cl1alen = 200;


                // ibndw carries n entries for bndinfo plus extra slots. For n = 3, nb = 5: indices
                // 0..2 go to bndinfo, index 3 goes to freevar, and index 4 is not copied out.
                int nb = (n) + 2;
                // For n = 1 the formula gives 0 + 12 = 12, so the floor of 13 applies. For n = 3
                // it gives 3 + 36 = 39. diff1[0..n-1] is returned as fdiff and diff1[n] as phm, so
                // ndiff must stay at least n + 1.
                int ndiff = Math.Max(((((n) * ((n) - 1)) / 2) + 12 * (n)), 13);

                int[] iwsav = new int[1];
                double[] rwsav = new double[1];
                E04JY_FNCT1H funct1h_del = new E04JY_FNCT1H(fnct1h_e04jy_helper_delegate_method);


                int[] ibndw = new int[nb];
                double[] diff1 = new double[ndiff];

                ifail = 1;
                if (IntPtr.Size == 4)
                {
                    E04JYFT32
                    (ref n, ref ibound, funct1, funct1h_del, bl, bu, x, out f, out nftotl, ibndw, ref nb, diff1, ref ndiff, iwsav, rwsav, p_cl1a, p_cl1alen, ref ifail);

                }
                else
                {
                    E04JYFT64
                    (ref n, ref ibound, funct1, funct1h_del, bl, bu, x, out f, out nftotl, ibndw, ref nb, diff1, ref ndiff, iwsav, rwsav, p_cl1a, ref ifail, p_cl1alen);

                }

                // The warning is printed, but execution carries on to the copy-back below.
                // bndinfo, freevar, fdiff and phm are therefore filled even when the native call
                // reports a failure.
                if ((ifail != 0))
                {
                    string msg = "";

                    string callingRoutineName = "e04jy";

                    ASCIIEncoding encoding = new ASCIIEncoding();
                    string str = encoding.GetString(p_cl1a);
                    MatchCollection Cl1Matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int arguments = Cl1Matches.Count;

                    if ((ifail == -399))
                    {
                        msg =
                       String.Format("Licence Key not found :" +
                       "\n " +
                       "The installation creates a 'Request or install license key' menu item" +
                       " \n under NAG|TalteRia for .NET in the program files menu." +
                       "\n The TalteRia for .NET requires you to get the licence before you start using it." +
                       "\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key." +
                       "\n");
                    }
                    else
                    {
                        if (arguments > 2)
                        {
                            string errorCodeExtract = Cl1Matches[1].Value;
                            int.Parse(errorCodeExtract);
                            string errorCode = errorCodeExtract;


                            // The e04jy codes are small and reused. Code "1" means several
                            // different outcomes, told apart by ifail and the token count: with
                            // ifail 1 and count 4 it is the n check, and with count 3 and ifail 2
                            // to 10 it is a run outcome.
                            if ((errorCode == "1") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, n = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: n >= 1.");
                            }
                            else if ((errorCode == "2") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, ibound = " + Cl1Matches[3].Value + ".\n " +
                                 "Constraint: 0 <= ibound <= 3."
                                 );
                            }
                            else if ((errorCode == "3") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, lw = " + Cl1Matches[3].Value + "" + ".\n " +
                                 "Constraint: lw >= " + Cl1Matches[4].Value + "."
                                 );
                            }
                            else if ((errorCode == "4") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, liw = " + Cl1Matches[3].Value + "" + ".\n " +
                                 "Constraint: liw >= " + Cl1Matches[4].Value + "."
                                 );
                            }
                            else if ((errorCode == "5") && (arguments == 3) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, either ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j,\n" +
                                "or ibound = 3 and bl[(1)-1] > bu[(1)-1]."
                                );
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 2))
                            {
                                msg =
                                String.Format("There have been 400* n calls to funct1.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 3))
                            {
                                msg =
                                String.Format("The conditions for a minimum have not all been met but\n" +
                                "a lower point could not be found and the algorithm has failed.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 4))
                            {
                                msg =
                                String.Format("An overflow occurred during computation.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 5))
                            {
                                msg =
                                String.Format("It is probable that a local minimum has been found,\n" +
                                "but it cannot be guaranteed.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 6))
                            {
                                msg =
                                String.Format("It is probable that a local minimum has been found,\n" +
                                "but it cannot be guaranteed.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 7))
                            {
                                msg =
                                String.Format("It is unlikely that a local minimum has been found.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 8))
                            {
                                msg =
                                String.Format("It is very unlikely that a local minimum has been found.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 9))
                            {
                                msg =
                                String.Format("The modulus of a variable has become very large. There may be a mistake in\n" +
                                " funct1, your problem has no finite solution, or the problem needs rescaling.");
                            }
                            else if ((errorCode == "1") && (arguments == 3) && (ifail == 10))
                            {
                                msg =
                                String.Format("One of the forward differences was negative.");
                            }

                        }

                    }

                    PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                    print_warn_mesg("\n" + "  Message " + "\n" + msg + "\n" + "    Call to    " + callingRoutineName + " returned with ifail = " + ifail + "\n");
                }
                // Marshall Back e04jy

                if ((bndinfo.Length) < (n))
                {
                    // This exception is caught by the SelteRia handler below, which overwrites
                    // ifail with -4000. That replaces whatever code the native call returned,
                    // including 0. A null bndinfo instead raises a NullReferenceException and ends
                    // with ifail -9000.
                    throw new SelteRia(" Invalid dimension for array  : " + "bndinfo length must be greater than or equal to " + " n" + "", SelteRiaType.InvalidDimension);
                }

                Array.Copy(ibndw, 0, bndinfo, 0, n);
                // freevar is the slot just past the n bound entries, ibndw[n].
                freevar = ibndw[n + 1 - 1];

                if ((fdiff.Length) < (n))
                {
                    throw new SelteRia(" Invalid dimension for array  : " + "fdiff length must be greater than or equal to " + " n" + "", SelteRiaType.InvalidDimension);
                }

                Array.Copy(diff1, 0, fdiff, 0, n);
                // phm is the slot just past the n difference entries, diff1[n].
                phm = diff1[n + 1-1];
            }
            catch (SelteRia ex)
            {
                ifail = ex.ErrorNumber;
                 string callingRoutineName = "e04jy";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "   Call to   " + callingRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                ifail = -9000;
                 string callingRoutineName = "e04jy";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "    Call to   " + callingRoutineName + " returned with ifail -9000, execution failed. ");
            }


        }

        /// <summary>
        /// Bridges one native evaluation of funct1. xc is copied in only, and fc goes straight back
        /// through the out parameter.
        /// </summary>
        private static void fnct1h_e04jy_helper_delegate_method
      (
           E04JY_FUNCT1 funct1,
           ref int n,
           IntPtr xc_ptr,
           out double fc,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr)
        {

        
            // Markshall(e04jy)
                double[] xc = new double[n];

         
                        Marshal.Copy(xc_ptr, xc, 0, n);

            funct1(n, xc, out fc);

        }

        /// <summary>
        /// Minimizes a function of several variables by the sequential quadratic programming (SQP) method.
        /// </summary>
        /// <param name="n">
        /// The number of variables of the objective function.
        /// </param>
        /// <param name="funct">
        /// funct must calculate the value of the function F(xx) = y1 + 2 y2 + + yp  at xx, and optionally its gradients, or must indicate that either y1, y2, ... yp , or both, cannot be evaluated at xx.
        /// </param>
        /// <param name="monit">
        /// If the facilities printed by e04ku are not adequate you should use this optional parameter to state the function monit which monitors the progress of e04kd. 
        /// </param>
        /// <param name="iprint">
        /// The level of printing required. 
        /// (iprint) >0: Results printed every (iprint) iterations
        /// (iprint) = 0: No results are printed.
        /// (iprint)<0: Results are printed every iteration.
        /// Please, see also Tips and the printer files in the general description for more information about the voluminousness and layout of the results printed. 
        /// </param>
        /// <param name="maxcal">
        /// The number of iterations after which the computations are terminated if convergence has not been achieved or an interruption (.e. e04kd terminates if the number of iterations exceeds maxcal).
        /// </param>
        /// <param name="eta">
        /// The parameter eta is used in determining how accurately the linear least squares subproblems must be solved. In particular, eta must be in the range 0 <= eta <1 and its precise value relates to the accuracy of the convergence rate of the method as we approach x solution.
        /// </param>
        /// <param name="xtol">
        /// The accuracy in x required. If you have a scale the unknowns, the error in xx(i).
        /// </param>
        /// <param name="stepmx">
        /// An estimate of the two-norm of the solution, xx* . 
        /// </param>
        /// <param name="ibound">
        /// You must set ibound = 0 if you are supplying all the bounds. Otherwise you must set ibound =1 and supply the bounds in subroutine functx.
        /// </param>
        /// <param name="bl">
        /// bl[i - 1] to the lower bound for the (i-th) variable, for i = 1,2,...,n. If ibound = 0 you must set bl[i - 1] = -1020
        /// to indicate that the (i-th) variable has no lower bound.
        /// </param>
        /// <param name="bu">
        /// bu[i - 1] to the upper bound for the (i)--th variable, 1,2,...,n. If ibound = 0 you must set bu[i - 1] = 1020
        /// to indicate that the (i-th) variable has no upper bound.
        /// </param>
        /// <param name="x">
        /// x must contain an initial estimate of the solution.
        /// </param>
        /// <param name="hesl">
        /// If hesl_initial=true, the user must provide the Cholesky factorization of the inital Hessian matrix, 
        /// the computed Cholesky factorization of the Hessian matrix at the solution. 
        /// hesl is overwritten by the Cholesky factor of the final Hessian matrix.
        /// </param>
        /// <param name="hesd">
        /// The diagonal elements of the diagonal matrix D.
        /// </param>
        /// <param name="istate">Set istate[i - 1] = 0 if you have no information about whether
        /// the i( -th) variable is on a bound or not.
        /// </param>
        /// <param name="f">
        /// The objective function value at the solution. 
        /// </param>
        /// <param name="g">
        /// g_i contains an estimation to the n-vector of first derivatives of F(xx) at the final iterate,
        /// g(xx). 
        /// I.e., g_i has component dim(F)/dim[xx(i)-1], i = 1,2,...,n.
        /// </param>
        /// <param name="ifail">
        /// 0  for a successful call.
        /// </param>
        public static void e04kd(int n, E04KD_FUNCT funct, E04KD_MONIT monit, int iprint, int maxcal, double eta, double xtol, double delta, double stepmx, int ibound, double[] bl, double[] bu, double[] x, double[] hesl, double[] hesd, int[] istate, out double f, double[] g,  out int ifail)
        {
            f = 0;
            ifail = 0;

            try
            {
                byte[] p_cl1a = new byte[200];
                int p_cl1alen = 200;
            
                int[] iwsav = new int[1];
                double[] rwsav = new double[1];

                // hesl's length is passed as lh so the native routine can check it against the
                // size it needs, which code 99997 reports.
                int lh = hesl.GetLength(0);
                E04KD_FUNCTH functh_del = new E04KD_FUNCTH(functh_e04kd_helper_delegate_method); 
                // Separate monitor helpers exist because the print delegate type differs between
                // 32-bit and 64-bit. Both are created, but only the one matching the process
                // bitness is passed.
                E04KD_MONITH32 monith_del32 = new E04KD_MONITH32(monith_e04kd_helper_delegate_method32); 
                E04KD_MONITH64 monith_del64 = new E04KD_MONITH64(monith_e04kd_helper_delegate_method64); 


                int lliw = 0;
                // The integer workspace is fixed at 2 elements, matching the liw >= 2 constraint
                // reported by code 99998.
                lliw = (2);

                int[] iw = new int[lliw];

                int llw = (8);
                // The real workspace is the larger of 7n + n(n-1)/2 and 8. For n = 1 that is
                // max(7, 8) = 8, and for n = 4 it is 28 + 6 = 34.
                llw = Math.Max(((7 * n) + (n * (n - 1) / 2)), llw);
                double[] w = new double[llw];

                ifail = 1;
                if (IntPtr.Size == 4)
                {

                    // PrintManager.Message and its delegate are passed so that output from the
                    // native routine goes through PrintManager, as iprint requests.
                    E04KDFT32
                    (PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, funct, functh_del, monit, monith_del32, ref iprint, ref maxcal, ref eta, ref xtol, ref delta, ref stepmx, ref ibound, bl, bu, x, hesl, ref lh, hesd, istate, out f, g, iw, ref lliw, w, ref llw, iwsav, rwsav, p_cl1a, p_cl1alen, ref ifail);
                }
                else
                {
                    E04KDFT64
                    (PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, funct, functh_del, monit, monith_del64, ref iprint, ref maxcal, ref eta, ref xtol, ref delta, ref stepmx, ref ibound, bl, bu, x, hesl, ref lh, hesd, istate, out f, g, iw, ref lliw, w, ref llw, iwsav, rwsav, p_cl1a, ref ifail, p_cl1alen);
                }




                if ((ifail != 0))
                {
                    string msg = "";

                    string callingRoutineName = "e04kd";

                    ASCIIEncoding encoding = new ASCIIEncoding();
                    string str = encoding.GetString(p_cl1a);
                    MatchCollection Cl1Matches = System.Text.RegularExpressions.Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int arguments = Cl1Matches.Count;

                    if ((ifail == -399))
                    {
                        msg =
                       String.Format("Licence Key not found :" +
                       "\n " +
                       "The installation creates a 'Request or install license key' menu item" +
                       " \n under NAG|TalteRia for .NET in the program files menu." +
                       "\n The TalteRia for .NET requires you to get the licence before you start using it." +
                       "\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key." +
                       "\n");
                    }
                    else
                    {
                        if (arguments > 2)
                        {
                            string errorCodeExtract = Cl1Matches[1].Value;
                            int.Parse(errorCodeExtract);
                            string errorCode = errorCodeExtract;


                            if ((errorCode == "99988") && (arguments == 3) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, ibound = 0 and bl[(j_vardef)-1] > bu[(j_vardef)-1] for some j.");
                            }
                            else if ((errorCode == "99989") && (arguments == 3) && (ifail ==  1))
                            {
                                msg =
                                String.Format("On entry, ibound = 3 and bl[(1)-1] > bu[(1)-1].");
                            }
                            else if ((errorCode == "99990") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, ibound = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: 0 <= ibound <= 4.");
                            }
                            else if ((errorCode == "99991") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, delta = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: delta >= 0.0.");
                            }
                            else if ((errorCode == "99992") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, maxcal = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: maxcal >= 1.");
                            }
                            else if ((errorCode == "99993") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, stepmx = " + Cl1Matches[3].Value +  
                                 " and\n " +
                                "xtol = " + Cl1Matches[4].Value +
                                 ".\n " +
                                "Constraint: stepmx >= xtol.");
                            }
                            else if ((errorCode == "99994") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, eta = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: 0.0 <= eta < 1.0.");
                            }
                            else if ((errorCode == "99995") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, xtol = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: xtol >= 0.0.");
                            }
                            else if ((errorCode == "99996") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, n = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: n >= 1.");
                            }
                            else if ((errorCode == "99997") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, dimension of array hesl = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: dimension of array hesl >= " + Cl1Matches[4].Value + ".");
                            }
                            else if ((errorCode == "99998") && (arguments == 4) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, liw = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: liw >= 2.");
                            }
                            else if ((errorCode == "99999") && (arguments == 5) && (ifail ==  1))
                            {
                                msg =
                                String.Format( "On entry, lw = " + Cl1Matches[3].Value +  
                                 ".\n " +
                                "Constraint: lw >= " + Cl1Matches[4].Value + ".");
                            }
                            else if ((errorCode == "99987") && (arguments == 3) && (ifail ==  2))
                            {
                                msg =
                                String.Format( "There have been maxcal function evaluations.");
                            }
                            else if ((errorCode == "99986") && (arguments == 3) && (ifail ==  3))
                            {
                                msg =
                                String.Format( "The conditions for a minimum have not all been satisfied,\n" +
                                "but a lower point could not be found.");
                            }
                            else if ((errorCode == "99985") && (arguments == 3) && (ifail ==  5))
                            {
                                msg =
                                String.Format( "No further progress can be made.");
                            }

                        }

                    }

                    PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                    print_warn_mesg("\n" + "  Message " + "\n" + msg + "\n" + "    Call to    " + callingRoutineName + " returned with ifail = " + ifail + "\n");
                }
            }
            catch (SelteRia ex)
            {
                ifail = ex.ErrorNumber;
                 string callingRoutineName = "e04kd";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "   Call to   " + callingRoutineName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                ifail = -9000;
                 string callingRoutineName = "e04kd";
                 PrintManager.MessageLogger print_warn_mesg = PrintManager.Warning;
                 print_warn_mesg("\n" + "  Message : " + ex.Message + "\n" + "    Call to   " + callingRoutineName + " returned with ifail -9000, execution failed. ");
            }
        }



        /// <summary>
        /// Bridges one native call of funct. xc is copied in only, gc is copied in and back, and
        /// iflag and fc are by reference, so the callback can change both directly.
        /// </summary>
        private static void functh_e04kd_helper_delegate_method
      (
           E04KD_FUNCT funct,
           ref int iflag,
           ref int n,
           IntPtr xc_ptr,
           ref double fc,
           IntPtr gc_ptr,
           IntPtr iw_ptr,
           ref int liw,
           IntPtr w_ptr,
           ref int lw,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr)
        {

        
            // Markshall(e04kd)
                double[] xc = new double[n];
                double[] gc = new double[n];
         
                        
                        Marshal.Copy(xc_ptr, xc, 0, n);
                        Marshal.Copy(gc_ptr, gc, 0, n);

            funct(ref iflag, n, xc, ref fc, gc);


            // Marshall back (e04kd)
            {
                // gc is the only array copied back, so gradients written by the callback reach the
                // native routine only through this copy.
                Marshal.Copy(gc, 0, gc_ptr, n);
            }

        }
        /// <summary>
        /// Bridges one native monitor call in a 32-bit process. xc, gc and istate are copies passed
        /// to monit and nothing is copied back, so the monitor cannot alter the iterate.
        /// </summary>
        private static void monith_e04kd_helper_delegate_method32
      (
           E04KD_MONIT monit,
           PrintManager.MessageLogger print_rec,
           PrintManager.PRINT_RECH32 print_rech,
           ref int n,
           IntPtr xc_ptr,
           ref double fc,
           IntPtr gc_ptr,
           IntPtr istate_ptr,
           ref double gpjnrm,
           ref double cond,
           ref int posdef_boolean_int,
           ref int niter,
           ref int nf,
           IntPtr iw_ptr,
           ref int liw,
           IntPtr w_ptr,
           ref int lw,
           IntPtr iuser_ptr,
           IntPtr ruser_ptr)
        {

        
            // Markshall(e04kd)
                double[] xc = new double[n];
                double[] gc = new double[n];
                int[] istate = new int[n];
         
                        Marshal.Copy(xc_ptr, xc, 0, n);
                        Marshal.Copy(gc_ptr, gc, 0, n);
                        Marshal.Copy(istate_ptr, istate, 0, n);


             // Any nonzero integer from the native side counts as true.
             bool posdef_boolean = (posdef_boolean_int != 0);
             monit(n, xc, fc, gc, istate, gpjnrm, cond, posdef_boolean, niter, nf);

        }
    }
}
