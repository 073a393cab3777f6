using System;

namespace TalteRia
{
    /// <summary>
    /// Contains methods for finding the zeros of a continuous function and for finding the roots of 
    /// a system of <em>n</em> nonlinear equations in <em>n</em> real unknowns.
    /// </summary>
    /// <remarks>
    /// Chapter Contents
    /// Minimal Introduction
    /// Background to the Problems
    /// c05au : Continuous function, simple root found in interval using Bus and Dekker's algorithm, binary searching
    /// c05av : Continuous function, location of two points which bracket a simple root
    /// c05aw : Continuous function, simple root found via a continuation method, from a given starting value
    /// c05ax : Continuous function, value of &#945; for which f(&#945;) = k , f has simple zero at &#945; , via continuation
    /// c05ay : Continuous function, simple root found in interval using Bus and Dekker's algorithm, no function evaluations
    /// c05az : Continuous function, location of two points which bracket a simple root, no function evaluations
    /// c05qb : System of nonlinear equations solved using sequential QP algorithm and user supplied Jacobian.
    /// c05qc : System of equations solved using sequential SQP algorithm.
    /// c05qd : RCOMM option for c05qc, system of equations solved using sequential SQP algorithm.
    /// c05rb : System of nonlinear equations solved using minimal least-squares solution using SSQ algorithm and user supplied Jacobian.
    /// c05rc : System of nonlinear equations solved using minimal least-squares solution using SSQ algorithm.
    /// c05rd : RCOMM option for c05rc, system of nonlinear equations solved using minimal least-squares solution using SSQ algorithm.
    /// c05zd : Check user's routine which calculates a Jacobian
    /// </remarks>
    public static class C05
    {
#region Delegate helper class for procedures arguments

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05au(double@,double,double,double,C05/C05AU_F,double@,double@,int@)">C05.c05au</a>
        /// </summary>
        /// <param name="x">the point at which the function is to be evaluated.
        /// </param>
        /// <returns>the value of the function <em>f</em> at the point <em>x</em>.
        /// </returns>
        public delegate double C05AU_F(double x);

        // class, structure and delegate definition for the helper delegate method
        private delegate double C05AU_FH(C05.C05AU_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr);

        //

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05aw(double@,double,double,C05/C05AW_F,int,int@)">C05.c05aw</a>
        /// </summary>
        /// <param name="x">the point at which the function is to be evaluated.
        /// </param>
        /// <returns>the value of the function <em>f</em> at the point <em>x</em>.
        /// </returns>
        public delegate double C05AW_F(double x);

        // class, structure and delegate definition for the helper delegate method
        private delegate double C05AW_FH(C05.C05AW_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr);

        //

        /// <summary>
        /// External delegate for the method:  <a href="C05.html#nag.c05.c05ay(double,double,double,double,C05/C05AY_F,double@,int@)">C05.c05ay</a>
        /// </summary>
        /// <param name="x">the point at which the function is to be evaluated.
        /// </param>
        /// <returns>the value of the function <em>f</em> at the point <em>x</em>.
        /// </returns>
        public delegate double C05AY_F(double x);

        // class, structure and delegate definition for the helper delegate method
        private delegate double C05AY_FH(C05.C05AY_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr);

        //

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05qb(C05/C05QB_FCN,int,double[],double[],double,int@)">C05.c05qb</a>
        /// </summary>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">the components of the point <em>x</em> at which the function <em>f<sub>i</sub></em> must be evaluated.
        /// </param>
        /// <param name="fvec">if <b>iflag</b> = 1 on exit, <b>fcn</b> must contain the function values
        /// <em>f<sub>i</sub></em>(<em>x</em>) (unless <b>iflag</b> is set to a negative value by <b>fcn</b>).
        /// </param>
        /// <param name="iflag">must be set to any <b>integer</b> other than -1 or 1 if there are no extra
        /// parameters to be passed. If the value -1 is used, then the comment at the start of the
        /// method document gives a suggestion for using this flag to monitor function
        /// evaluation. Other values can be used for passing integer parameters into <b>fcn</b> but any user
        /// must be consistent with the rest of the documentation.
        /// </param>
        public delegate void C05QB_FCN(int n, double[] x, double[] fvec, ref int iflag);

        // class, structure and delegate definition for the helper delegate method
        private delegate void C05QB_FCNH(C05.C05QB_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag);

        //

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05qc(C05/C05QC_FCN,int,double[],double[],double,int,int,int,double,int,double[],double,int,int@,double[,],double[],double[],int@)">C05.c05qc</a>
        /// </summary>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">the components of the point <em>x</em> at which the function <em>f<sub>i</sub></em>  must be evaluated.
        /// </param>
        /// <param name="fvec">if <b>iflag</b> = 1 on exit, <b>fcn</b> must contain the function values
        /// <em>f<sub>i</sub></em>(<em>x</em>) (unless <b>iflag</b> is set to a negative value by <b>fcn</b>).
        /// </param>
        /// <param name="iflag">must be set to any <b>integer</b> other than -1 or 1 if there are no extra
        /// parameters to be passed. If the value -1 is used, then the comment at the start of the
        /// method document gives a suggestion for using this flag to monitor function
        /// evaluation. Other values can be used for passing integer parameters into <b>fcn</b> but any user
        /// must be consistent with the rest of the documentation.
        /// </param>
        public delegate void C05QC_FCN(int n, double[] x, double[] fvec, ref int iflag);

        // class, structure and delegate definition for the helper delegate method
        private delegate void C05QC_FCNH(C05.C05QC_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag);

        //

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05rb(C05/C05RB_FCN,int,double[],double[],double[,],double,int@)">C05.c05rb</a>
        /// </summary>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">the components of the point <em>x</em> at which the function <em>f<sub>i</sub></em> must be evaluated.
        /// </param>
        /// <param name="fvec">if <b>iflag</b> = 1 on exit, <b>fcn</b> must contain the function values
        /// <em>f<sub>i</sub></em>(<em>x</em>) (unless <b>iflag</b> is set to a negative value by <b>fcn</b>).
        /// </param>
        /// <param name="fjac">if <b>iflag</b> = 2 on exit, <b>fjac</b>[<em>j</em> - 1,&#160;<em>i</em> - 1] must contain the value of
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f<sub>j</sub></em></mi></mrow><mrow><mi>&#8706;<em>x<sub>i</sub></em></mi></mrow></mfrac></math>
        /// at the point <em>x</em>,
        /// for <em>j</em> = 1,&#160;2,&#160;&#8230;,<em>n</em> and <em>i</em> = 1,&#160;2,&#160;&#8230;,<em>n</em> (unless <b>iflag</b> is set to a
        /// negative value by <b>fcn</b>).
        /// </param>
        /// <param name="iflag">must be set to any <b>integer</b> other than -1 or 1 if there are no extra
        /// parameters to be passed. If the value -1 is used, then the comment at the start of the
        /// method document gives a suggestion for using this flag to monitor function
        /// evaluation. Other values can be used for passing integer parameters into <b>fcn</b> but any user
        /// must be consistent with the rest of the documentation.
        /// Unless the user is setting <b>iflag</b> to some special value, on exit with <b>iflag</b> = 2, <b>fcn</b> must calculate the Jacobian
        /// at the point <em>x</em>.
        /// </param>
        public delegate void C05RB_FCN(int n, double[] x, double[] fvec, double[,] fjac, ref int iflag);

        // class, structure and delegate definition for the helper delegate method
        private delegate void C05RB_FCNH(C05.C05RB_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag);

        //

        /// <summary>
        /// External delegate for the method:  
        ///  <a href="C05.html#nag.c05.c05rc(C05/C05RC_FCN,int,double[],double[],double[,],double,int,int,double[],double,int,int@,int@,double[],double[],double[]@,int@)">C05.c05rc</a>
        /// </summary>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">the components of the point <em>x</em> at which the function <em>f<sub>i</sub></em> must be evaluated.
        /// </param>
        /// <param name="fvec">if <b>iflag</b> = 1 on exit, <b>fcn</b> must contain the function values
        /// <em>f<sub>i</sub></em>(<em>x</em>) (unless <b>iflag</b> is set to a negative value by <b>fcn</b>).
        /// </param>
        /// <param name="fjac">if <b>iflag</b> = 2 on exit, <b>fjac</b>[<em>j</em> - 1,&#160;<em>i</em> - 1] must contain
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f<sub>j</sub></em></mi></mrow><mrow><mi>&#8706;<em>x<sub>i</sub></em></mi></mrow></mfrac></math>
        /// at the point <em>x</em>, for
        /// <em>j</em> = 1,&#160;2,&#160;&#8230;,<em>n</em> and <em>i</em> = 1,&#160;2,&#160;&#8230;,<em>n</em> (unless <b>iflag</b> is set to a
        /// negative value by <b>fcn</b>).
        /// </param>
        /// <param name="iflag">must be set to any <b>integer</b> other than -1 or 1 if there are no extra
        /// parameters to be passed. If the value -1 is used, then the comment at the start of the
        /// method document gives a suggestion for using this flag to monitor function
        /// evaluation. Other values can be used for passing integer parameters into <b>fcn</b> but any user
        /// must be consistent with the rest of the documentation.
        /// Unless the user is setting <b>iflag</b> to some special value, on exit with <b>iflag</b> = 2, <b>fcn</b> must calculate the Jacobian
        /// at the point <em>x</em>.
        /// </param>
        public delegate void C05RC_FCN(int n, double[] x, double[] fvec, double[,] fjac, ref int iflag);

        // class, structure and delegate definition for the helper delegate method
        private delegate void C05RC_FCNH(C05.C05RC_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag);

        #endregion


        #region Procedures Prototype
        /// <summary>
        /// <b>c05au<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05auonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, simple root found in interval using Bus and Dekker's algorithm, binary searching</em>
        /// </summary>
        /// <param name="x">On entry, an estimate of the root.
        /// </param>
        /// <param name="h">If <b>h</b> &lt; 0 or <b>h</b> &gt; 5, then the value 5.0 is used.
        /// </param>
        /// <param name="eps">On entry, a positive tolerance on the accuracy of the root. If f(&#945;) denotes the
        /// value of the function <b>f</b> at the point &#945;, then the tolerance used by <b>c05au</b> to terminate
        /// the search for the zero of <b>f</b> is given by
        /// Tol = [x + 2.0 <sup>&#160;-&#160;30</sup> <b>h</b>&#160;-&#160;x -&#160;2.0 <sup>&#160;-&#160;30</sup> <b>h</b>] + 2.0 * <b>eps</b>;
        /// tol = 2.0 * [<b>eps</b> + <strong>[mmin2]</strong>].
        /// </param>
        /// <param name="eta">The smallest non-zero value that can be safely used to evaluate the function <b>f</b>.
        /// </param>
        /// <param name="f">must supply the function <b>f</b> for which the zero is required. f must be declared
        /// <b>external</b> in the (sub)program from which <b>c05au</b> is called.
        /// </param>
        /// <param name="a">On exit, <b>a</b> and <b>b</b> bracket the required root, with <b>a</b> &lt; &#945; &lt; <b>b</b>.
        /// </param>
        /// <param name="b">On exit, <b>a</b> and <b>b</b> bracket the required root, with <b>a</b> &lt; &#945; &lt; <b>b</b>.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0</param>
        public static void c05au(ref double x, double h, double eps, double eta, C05.C05AU_F f, out double a, out double b, out int ifail)
        {
            // Out parameters are set before the try so they are definitely assigned even when an
            // exception is caught. If the call throws, a and b stay 0.0.
            a = 0.0;
            b = 0.0;
            ifail = 0;
            // errbuf is allocated inside the try with a fixed size of 200, matching errbuf_len.
            // Changing one without the other would let the native side write past the buffer or
            // truncate messages.
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                // The callback chain is f called from fh. Both delegates are arguments to a
                // synchronous native call, so they stay reachable for as long as the native code
                // can call back.
                C05.C05AU_FH fh = new C05.C05AU_FH(fh_c05au_helper_delegate_method);

                try
                {
                    errbuf = new byte[200];
                    // Setting ifail to 1 just before the call means the native routine starts from
                    // a known mode, whatever the caller had in its own variable. Any value the
                    // caller passed in is discarded, since ifail is an out parameter.
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        C05AUFT32(ref x, ref h, ref eps, ref eta, f, fh, out a, out b, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AUFT64(ref x, ref h, ref eps, ref eta, f, fh, out a, out b, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05au";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        // The full 200-byte buffer is decoded whatever the length of the message.
                        // Bytes above 127 become '?' under ASCIIEncoding and break tokens there.
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        // Tokens are runs of letters, digits, '-', '.' and '+'. The range "---" is
                        // '-' to '-', so it adds only the hyphen. Trailing zero bytes from the
                        // unused part of the 200-byte buffer decode to '\0' and fall outside every
                        // token. Token 1 is the error key, and tokens from 3 on are the values
                        // quoted in the message.
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        // -399 is tested before the token count, so the licence message is shown
                        // even when errbuf holds no tokens.
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            // The key must be an integer. A non-numeric token makes int.Parse
                            // throw FormatException, which the general catch turns into ifail
                            // -9000 and replaces the native code. The parsed value itself is not
                            // used; the comparisons below use the string.
                            int errornumber = int.Parse(key);
                            // Each message needs the key, the token count and ifail to agree. If
                            // any differs, reason stays empty, and the warning below still prints
                            // with only the ifail value.
                            if ((key == "1001" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, eps = {0}.\n Constraint: eps > 0.0.", mc[3].Value);
                            else if ((key == "1002" && i == 5 && ifail == 1))
                                reason = String.Format("On entry, x = {0} and h = {1}.\n Constraint: x + h != x (to machine accuracy).", mc[3].Value, mc[4].Value);
                            else if ((key == "1003" && i == 3 && ifail == 2))
                                reason =
                                    String.Format(
        @"An interval containing the zero could not be found.
Increasing h and calling C05AU again will increase the range searched for
the zero. Decreasing h and calling C05AU again will refine the mesh used
in the search for the zero.");
                            else if ((key == "1004" && i == 3 && ifail == 3))
                                reason = String.Format("Solution may be a pole rather than a zero.");
                            else if ((key == "1005" && i == 4 && ifail == 4))
                                reason = String.Format("The tolerance eps has been set too small for the problem\n being solved. However, the value x returned is\n a good approximation to the zero.\n eps = {0}.", mc[3].Value);
                        }
                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                }
                catch (SelteRia e)
                {
                    // A SelteRia from the wrapper, for example a -4000 shape error, replaces
                    // ifail with its own number.
                    ifail = e.ErrorNumber;
                    String method = "c05au";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    // Any other managed exception, including one thrown by the user's f inside a
                    // callback, is reported as -9000.
                    ifail = -9000;
                    String method = "c05au";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// This passes x through to f. The iuser and ruser pointers exist only to match the native
        /// callback signature and are ignored.
        /// </summary>
        private static double fh_c05au_helper_delegate_method(C05.C05AU_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {
            return f(x);
        }

        /// <summary>
        /// <b>c05av<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05avonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, location of two points which bracket a simple root</em>
        /// </summary>
        /// <param name="x">On entry, the point whose proximity to the root is
        /// to be found. On exit, <b>x</b> contains an (updated) point close to the point originally supplied.
        /// </param>
        /// <param name="fx">the values of the function at the input point, the value of
        /// this function is always calculated ( <b>c05av</b> performs no check to see if <b>fx</b> has, in
        /// fact, been evaluated at <b>x</b>).
        /// </param>
        /// <param name="h">If <b>h</b> &lt; 0 then the value used for
        /// <em>h</em> is sqrt(<em>&#949;</em>)*(|<em>x</em>|+sqrt(<em>&#949;</em>)) where <em>&#949;</em> is the
        /// <em>machine precision</em>.
        /// </param>
        /// <param name="boundl">If boundl &gt;= boundu, the value sqrt(precis) is used for
        /// boundl and the value -boundl is used for boundu (where precis is the
        /// relative <b>machine precision</b>).
        /// </param>
        /// <param name="boundu">If boundl &gt;= boundu, the value sqrt(precis) is used for
        /// boundl and the value -boundl is used for boundu (where precis is the
        /// relative <b>machine precision</b>).
        /// </param>
        /// <param name="y">If on entry, ind = - 1, the value <b>x</b> + <b>h</b> is used
        /// as a second point.
        /// If on entry ind = 0, the given value of <b>y</b> is used as a second
        /// point.
        /// On exit, <b>x</b> and <b>y</b> are two points bracketing a root, unless
        /// ind is 3 or 4 on exit.
        /// </param>
        /// <param name="c"></param>
        /// <param name="ind">On entry, should normally be set to - 1. In
        /// this case, <b>c05av</b> initially assumes that no two points are known such that the
        /// function has different signs at these points, and bracketing a root.
        /// Then, close to <b>x</b>, a point <b>y</b> is calculated where
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>y</mi><mo>=</mo><mi>x</mi><mo>+</mo><mi>h</mi></math>;
        /// if <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>h</mi><mo>=</mo><mn>0</mn><mo>,</mo></math>
        /// <b>boundl</b> and <b>boundu</b> (see below) are used for <b>x</b> and
        /// <b>y</b>. In this case, the steps <strong>[close]</strong> and <strong>[mmax]</strong> below
        /// are omitted and after <strong>[firsti]</strong>, <b>ind</b> is automatically set to 1.
        /// If there is prior knowledge that the function has different signs at the initial point
        /// a nd some known point <b>y</b>, ind should be set to 0, in which case <b>tol</b>, <b>boundl</b>
        /// and <b>boundu</b> are not accessed. (<b>c05av</b> then checks that the function does
        /// have different signs at <b>x</b> and <b>y</b>, exiting with an error if it
        /// does not.) Otherwise ind should normally be set to 1.
        /// On exit, ind
        /// is set to 2, 3 or 4 if <b>x</b> and <b>y</b> are two points bracketing a root.
        /// Initially it is assumed that the function has different signs at
        /// <b>x</b> and <b>y</b>; and they do not bracket a simple root.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless the method detects an error </param>
        public static void c05av(ref double x, double fx, ref double h, double boundl, double boundu, ref double y, double[] c, ref int ind, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // x, h and y are ref and c is marshalled in and out. c is the state that
                        // carries between successive calls, so the caller must pass the same array
                        // each time.
                        C05AVFT32(ref x, ref fx, ref h, ref boundl, ref boundu, ref y, c, ref ind, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AVFT64(ref x, ref fx, ref h, ref boundl, ref boundu, ref y, c, ref ind, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05av";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            // The extra constraint on the token count ties each template to the
                            // number of values the native message carried. Here it is two values,
                            // in tokens 3 and 4.
                            if ((key == "1001" && i == 5 && ifail == 1))
                                reason = String.Format("On entry, boundl = {0} and\n boundu = {1}.\n Constraint: boundl < boundu.", mc[3].Value, mc[4].Value);
                            else if ((key == "1002" && i == 6 && ifail == 1))
                                reason = String.Format("On entry, x = {0}, boundl = {1}\nand boundu = {2}.\n Constraint: boundl <= x <= boundu.", mc[3].Value, mc[4].Value, mc[5].Value);
                            else if ((key == "1003" && i == 7 && ifail == 1))
                                reason = String.Format(
                                    "On entry, x + h and x - h both lie outside the interval ( boundl boundu):\n x = {0}, h = {1},\n boundl = {2} and boundu = {3}."
                                    , mc[3].Value, mc[4].Value, mc[5].Value, mc[6].Value);
                            else if ((key == "1004" && i == 5 && ifail == 2))
                                reason = String.Format("On entry, h is too small for use as a perturbation of x:\n x = {0} and h = {1}.", mc[3].Value, mc[4].Value);
                            else if ((key == "1005" && i == 4 && ifail == 3))
                                reason = String.Format("On entry, ind = {0}.\n Constraint: ind = ( - 1) , 1 , 2 , 3.", mc[3].Value);
                            else if ((key == "1006" && i == 3 && ifail == 4))
                                reason = String.Format("An interval containing the zero could not be found.");
                        }
                        // This reverse checking of ifail and leaving error checking to the routine is used as the calls are via RCOMM
                        if (ind == 0)
                        {
                            TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                                "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05av";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05av";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// <b>c05aw<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05awonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, simple root found via a continuation method, from a given starting value</em>
        /// </summary>
        /// <param name="x">On entry, an approximation to the root &#945;.
        /// On exit, <b>x</b> contains the improved estimate to &#945;, unless <br></br><strong>[ifail]</strong>
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mo>=</mo><mn>1</mn></math>.
        /// </param>
        /// <param name="eps">The accuracy to which <b>x</b> is required.
        /// Constraint: <b>eps</b> &gt; 0.0.
        /// </param>
        /// <param name="eta">A positive value of the order of a safe range within which
        /// the function <em>f</em> can be evaluated round zero without fatal
        /// overflow occurring. For example, if the function can be
        /// evaluated round 0 and down to lower values, then 1.0e-296 would be a
        /// suitable value for <b>eta</b> on a machine which can cope with numbers
        /// down to 0.1e-306 (say).
        /// </param>
        /// <param name="f">must supply the function <em>f</em> for which the zero is required.
        /// It must be declared
        /// <b>external</b> in the (sub)program from which <b>c05aw</b> is called. The value
        /// of <b>f</b> at
        /// the current point <em>x</em> may be obtained by a call to
        /// <b>c05aw</b> with <b>ifail</b> = 4 (see below).
        /// </param>
        /// <param name="nfmax">the maximum number of times <em>f</em>(<em>x</em>) is to be evaluated.<br></br><strong>[nfmax]</strong> <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mo>&gt;</mo><mn>0</mn></math>.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless a method detects an error. </param>
        public static void c05aw(ref double x, double eps, double eta, C05.C05AW_F f, int nfmax, out int ifail)
        {
            // ifail is set before the try so it is assigned on every path. x keeps whatever value
            // the native call left if an exception occurs afterwards.
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                C05.C05AW_FH fh = new C05.C05AW_FH(fh_c05aw_helper_delegate_method);

                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        C05AWFT32(ref x, ref eps, ref eta, f, fh, ref nfmax, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AWFT64(ref x, ref eps, ref eta, f, fh, ref nfmax, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05aw";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            // c05aw keys run from 99994 to 99999 and each pairs with exactly one
                            // ifail. Only 99998 and 99999 carry a value, in token 3.
                            if ((key == "99994" && i == 3 && ifail == 5))
                                reason = String.Format("A serious error occurred in an internal call to an auxiliary method .");
                            else if ((key == "99995" && i == 3 && ifail == 3))
                                reason =
                                    String.Format(
        @"Either f has no zero near x or too much accuracy has been requested.
Check the coding of f or increase eps.");
                            else if ((key == "99996" && i == 3 && ifail == 2))
                                reason =
                                    String.Format(
        @"Internal scale factor invalid for this problem.
Consider using the method c05axf instead and setting scal in routine c05ax.");
                            else if ((key == "99997" && i == 3 && ifail == 4))
                                reason = String.Format("More than nfmax calls have been made to f.");
                            else if ((key == "99998" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, nfmax = {0}.\n Constraint: nfmax > 0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, eps = {0}.\n Constraint: eps > 0.0.", mc[3].Value);
                        }
                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05aw";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05aw";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// This passes x through to f. The user-data pointers are not used.
        /// </summary>
        private static double fh_c05aw_helper_delegate_method(C05.C05AW_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {
            return f(x);
        }

        /// <summary>
        /// <b>c05ax<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05axonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, value of &#945; for which f(&#945;) = k , f has simple zero at &#945; , via continuation</em>
        /// </summary>
        /// <param name="x">On entry (if <b>ind</b> = 1), an approximation to &#945;.
        /// On exit (if <b>ind</b> = 0), the (improved) estimate.
        /// </param>
        /// <param name="fx">the value of <em>f</em>(<em>x</em>) that the user has just calculated, it being the value
        /// required sequentially by the procedure (i.e., <em>k</em> + <em>p</em><sub><em>i</em></sub>).
        /// </param>
        /// <param name="tol">On entry, a non-negative value for determining when f has become
        /// <em>k</em> within a user defined constant,  namely,
        /// If <em>tol</em> = 0, this constant is a small multiple of the
        ///    <a href="xrefdoc.htm#machine" target="_top">machine precision</a>.
        /// </param>
        /// <param name="ir">a flag which indicates the behaviour of the method if a zero of the
        /// function is approached (see Section [Error Indicators and Warnings]).
        /// If <b>ir</b> = 0, no action is taken.
        /// If <b>ir</b> = 1, the method should be recalled with a different <em>x</em> value.
        /// Constraint: <b>ir</b> = 0 , 1 or 2.
        /// </param>
        /// <param name="scal">a non-zero internal scale factor to be applied to the sequence
        /// <em>p</em><sub><em>i</em></sub>. The method should be called several times with different
        /// positive values of <b>scal</b> until a successful return is achieved. If <b>scal</b> is positive
        /// and the method returns with <b>ifail</b> = 2, then the method should be
        /// recalled with a larger value than <b>scal</b>. If <b>scal</b> is positive and the method
        /// returns with <b>ifail</b> = 4, then the method should be recalled with a
        /// smaller value of <b>scal</b>. Values of <b>scal</b> =
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msup><mn>10</mn><mrow><mo>-</mo><mi>i</mi></mrow></msup></math>
        /// and <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msup><mn>2</mn><mrow><mo>-</mo><mi>i</mi></mrow></msup></math>,
        /// for
        /// <em>i</em> = 0,&#160;1,&#160;2,&#160;&#8230;, are suggested initially. If the method returns
        /// with <b>ifail</b> = 3, normally a negative value of <b>scal</b> should be
        /// returned. If the method still returns with <b>ifail</b> = 3, then there may be no
        /// solution. <b>c05ax</b> using this reverse communication i.
        /// e.,  <b>scal</b> may be chosen on the first call only.
        /// </param>
        /// <param name="c"></param>
        /// <param name="ind">On entry, must be set to - 1, specifying that this
        /// is the first call to the method for the current problem. After
        /// the first step, <b>ind</b> is used as a flag to indicate which
        /// value has been input for <b>fx</b>.
        /// On exit with <b>ifail</b> = 2, 4 or 5, <b>ind</b> specifies the value of
        /// <em>p</em><sub><em>i</em></sub> for which <em>f</em>(<em>x</em>) is required; for other
        /// values of ifail, <b>ind</b> = 0.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless a method detects an error. </param>
        /// <remarks>
        /// Storage.
        /// 1  Introduction
        /// The problem is to find <em>&#945;</em> given <em>k</em>, such that
        /// <em>f</em>(<em>&#945;</em>) = <em>k</em>,
        /// where,  <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>f</mi></math>  has a simple zero at <em>&#945;</em>
        /// and  <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>k</mi><mo>&#8801;</mo><mn>0</mn></math>  but <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>k</mi></math>  may be small.
        /// 2  Description
        /// Given an initial value <em>x</em><sub>0</sub> a sequence
        /// {<em>p</em><sub><em>i</em></sub>} for <em>i</em> = 0,&#160;1,&#160;2,&#160;&#8230; decreasing to
        /// and including 0, is defined internally. <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>f</mi></math> 
        /// is evaluated at p_0,  the user required to find the new values x_1 and p_1
        /// for which f(&xi; 1)= k + p_1. The next call computes f(p_1), the user calculates
        /// x_2 and p_2 for which f(&xi; 2)= k + p_2  and the process is repeated as often as
        /// necessary. On each call the procedure internally modifies &xi;ir;
        /// its modified value is returned in the parameter x. The method ensures that
        /// &xi;i converges to the solution. At each stage k + p_i is closer to
        /// f(&xi;i) than the previous value k + p_(i-1) is to
        /// f(&xi;i- 1) and in a well-behaved problem p+i will eventually converge to zero.
        /// The method only ends when p_i becomes zero or when it calculates successive
        /// values <strong>x</strong> and x-new such that
        /// |x - x-new| &le; tol x {2.0 + | x-new |}
        /// for which f(&xi;) = k within the user-specified constant tol.
        /// Consequently, when the method terminates with success, the argument
        /// x contains &xi;, the approximation to &xi;, with  <em>f</em>(<em>&#945;</em>) = <em>k</em>.
        /// <strong>c05ax</strong> uses reverse communication for evaluating <em>f</em>; its use is
        /// explained in Section [Parameters].
        /// </remarks>
        public static void c05ax(ref double x, double fx, double tol, int ir, double scal, double[] c, ref int ind, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // c is the reverse-communication state shared between calls for one
                        // problem. scal is passed on every call but, as the parameter notes say,
                        // it may be chosen on the first call only.
                        C05AXFT32(ref x, ref fx, ref tol, ref ir, ref scal, c, ref ind, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AXFT64(ref x, ref fx, ref tol, ref ir, ref scal, c, ref ind, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05ax";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "1011" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, tol = {0}.\n Constraint: tol > 0.0.", mc[3].Value);
                            else if ((key == "1012" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, ir = {0}.\n Constraint: ir = 0 , 1 , 2.", mc[3].Value);
                            else if ((key == "1021" && i == 4 && ifail == 2))
                                reason = String.Format("On initial entry, ind = {0}.\n Constraint: ind = -1 , 1.", mc[3].Value);
                            else if ((key == "1022" && i == 4 && ifail == 2))
                                reason = String.Format("On intermediate entry, ind = {0}.\n Constraint: ind = 2 , 3 , 4.", mc[3].Value);
                            else if ((key == "1031" && i == 4 && ifail == 3))
                                reason = String.Format("On entry, scal = {0}.\n Constraint: x + scal != x (to machine accuracy).", mc[3].Value);
                            else if ((key == "1032" && i == 3 && ifail == 3))
                                reason = String.Format("Significant derivatives of f cannot be computed. \nThis can happen when f is almost constant and nonzero, \nfor any value of scal.");
                            else if ((key == "1041" && i == 3 && ifail == 4))
                                reason = String.Format("Current problem in the continuation sequence cannot be solved. \nPerhaps the original problem had no solution or the \ncontinuation path passes through a set of insoluble problems: \nconsider refining the initial approximation to the zero. \nAlternatively, tol is too small, and the accuracy requirement is \ntoo stringent, or too large and the initial approximation too poor.");
                            else if ((key == "1051" && i == 3 && ifail == 5))
                                reason = String.Format("Continuation away from the initial point is not possible. \nThis error exit will usually occur if the problem has not been properly \nposed or the error requirement is extremely stringent.");
                            else if ((key == "1061" && i == 3 && ifail == 6))
                                reason = String.Format("Final problem (with theta m = 0) cannot be solved. \nIt is likely that too much accuracy has been requested, \nor that the zero is at alpha = 0 and ir = 2.");
                        }
                        // This reverse checking of ifail and leaving error checking to the routine is used as the calls are via RCOMM
                        if (ind == 0)
                        {
                            TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                                "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05ax";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05ax";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// <b>c05ay<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05ayonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, simple root found in interval using Bus and Dekker's algorithm, no function evaluations</em>
        /// </summary>
        /// <param name="a">On entry, <b>a</b> and <b>b</b> must specify an interval.
        /// </param>
        /// <param name="b">On entry, <b>a</b> and <b>b</b> must specify an interval.
        /// </param>
        /// <param name="eps">On entry, the information eps .
        /// </param>
        /// <param name="eta">The smallest non-zero value that can be used safely to evaluate
        /// <em>f</em>.
        /// </param>
        /// <param name="f">must be declared in the (sub)program from which <b>c05ay</b> is
        /// called.
        /// </param>
        /// <param name="x">the estimate of the zero found.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless a method detects an error</param>
        public static void c05ay(double a, double b, double eps, double eta, C05.C05AY_F f, out double x, out int ifail)
        {
            // x is zeroed before the try so the out value is defined even if the call throws.
            x = 0.0;
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                C05.C05AY_FH fh = new C05.C05AY_FH(fh_c05ay_helper_delegate_method);

                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        C05AYFT32(ref a, ref b, ref eps, ref eta, f, fh, out x, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AYFT64(ref a, ref b, ref eps, ref eta, f, fh, out x, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05ay";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            // Key 1003 carries f(a) and f(b) as tokens 3 and 4, which is why it
                            // needs exactly five tokens.
                            if ((key == "1001" && i == 4 && ifail == 1))
                                reason = String.Format("On entry, eps = {0}.\n Constraint: eps > 0.0.", mc[3].Value);
                            else if ((key == "1002" && i == 5 && ifail == 1))
                                reason = String.Format("On entry, a = {0} and b = {1}.\n Constraint: a != b.", mc[3].Value, mc[4].Value);
                            else if ((key == "1003" && i == 5 && ifail == 1))
                                reason =
                                    String.Format("On entry, f( a) and f( b) have the same sign with neither equalling 0.0:\n f( a) = {0} and f( b) = {1}."
                                    , mc[3].Value, mc[4].Value);
                            else if ((key == "1004" && i == 4 && ifail == 2))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 eps is too small: eps = {0}.
The final value of x returned is an accurate approximation to the zero."
                                    , mc[3].Value);
                            else if ((key == "1005" && i == 3 && ifail == 3))
                                reason =
                                    String.Format(
        @"The function values in the interval ( a b) might contain
 a pole rather than a zero. Reducing eps may help in distinguishing between
 a pole and a zero.");
                        }
                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05ay";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05ay";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// This passes x through to f. The iuser and ruser pointers are ignored.
        /// </summary>
        private static double fh_c05ay_helper_delegate_method(C05.C05AY_F f, ref double x, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr)
        {
            return f(x);
        }

        /// <summary>
        /// <b>c05az<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05azonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// Continuous function, location of two points which bracket a simple root, no function evaluations</em>
        /// </summary>
        /// <param name="x">On entry, an initial approximation to a zero of f(x). On exit, the
        /// current value <b>x</b>.
        /// </param>
        /// <param name="y">On entry, an initial approximation to a zero of f(x). On exit, the
        /// value <b>y</b>. Unchanged on exit.
        /// </param>
        /// <param name="fx">On entry, the value of the function <em>f</em> at <em>x</em> ( <b>c05az</b> performs no check that <b>fx</b> has, in fact, been evaluated at
        /// <b>x</b>.)
        /// </param>
        /// <param name="tolx">On entry, the accuracy to which a zero is required, with
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfenced open="|" close="|"><mrow><mi>y</mi><mo>-</mo><mi>x</mi></mrow></mfenced><mo>&#8804;</mo><mn>2</mn><mo>.</mo><mn>0</mn><mo>&#215;</mo><mi>eps</mi><mo>&#215;</mo><mfenced open="max(" close=")"><mn>1</mn><mfenced open="|" close="|"><mi>y</mi></mfenced></mfenced><mo>+</mo><mi>tolx</mi></math>.
        /// Constraint: <b>tolx</b> &gt; 0.0.
        /// </param>
        /// <param name="ir">a flag which indicates the behaviour of the method if a zero of the
        /// function is approximated. If <b>ir</b> = 0, then no action is taken. If
        /// <b>ir</b> = 1, then the method terminates <b>ifail</b> = 4; <em>k</em>
        /// can be conveniently set to 2.0 or 3.0.
        /// </param>
        /// <param name="c"></param>
        /// <param name="ind">On entry, must be supplied unchanged from the previous call
        /// of c05az. Normally <b>ind</b> = 1. Only in the initial call for new data
        /// on which the method is to act should <b>ind</b> be assigned the value
        /// - 1 (see [Parameters] <b>4</b>).
        /// On exit with <b>ind</b> = 2, 3 or 4, the function value <em>f</em> at the point
        /// <strong>x</strong> must be provided for use in the next call.
        /// </param>
        /// <param name="ifail"><strong>ifail</strong> = 0 unless a method detects an error. </param>
        /// <remarks>
        /// Further Comments
        /// The time taken by c05az depends primarily on the evaluation time of <b>fx</b>.
        /// 9  Example
        /// The example program below calculates an approximation to the zero
        /// of  <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mi>f</mi><mfenced><mi>x</mi></mfenced><mo>=</mo><mi>arctan</mi><mfenced><mi>x</mi></mfenced><mo>-</mo><mn>1</mn><mo>.</mo><mn>8</mn><mi>x</mi><mo>+</mo><mn>0</mn><mo>.</mo><mn>67</mn></math> 
        /// using the initial approximations <em>x</em> = 1.2 and
        /// 0.4, correct to an accuracy of 0.00005. The nonlinear equation to be solved is expressed,
        /// internally to the program, in the form
        /// <em>f</em>(<em>x</em>) = 0.
        /// 9.1  Program Text
        /// 9.2  Program Data
        /// 9.3  Program Results
        /// </remarks>
        public static void c05az(ref double x, ref double y, double fx, double tolx, int ir, double[] c, ref int ind, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // x and y are updated in place and c carries state. Each call after the
                        // first must pass back the ind, c, x and y that the previous call
                        // returned.
                        C05AZFT32(ref x, ref y, ref fx, ref tolx, ref ir, c, ref ind, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05AZFT64(ref x, ref y, ref fx, ref tolx, ref ir, c, ref ind, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05az";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "1001" && i == 5 && ifail == 1))
                                reason = String.Format("On entry, f( x) and f( y) have the same sign with neither equalling 0.0:\nf( x) = {0} and f( y) = {1}.", mc[3].Value, mc[4].Value);
                            else if ((key == "1002" && i == 4 && ifail == 2))
                                reason = String.Format("On entry, ind = {0}.\n Constraint: ind = ( - 1) , 1 , 2 , 3 , 4.", mc[3].Value);
                            else if ((key == "1003" && i == 4 && ifail == 3))
                                reason = String.Format("On entry, tolx = {0}.\n Constraint: tolx > 0.0.", mc[3].Value);
                            else if ((key == "1004" && i == 4 && ifail == 3))
                                reason = String.Format("On entry, ir = {0}.\n Constraint: ir = 0 , 1 , 2.", mc[3].Value);
                            else if ((key == "1005" && i == 3 && ifail == 4))
                                reason =
                                    String.Format(
        @"The final interval may contain a pole rather than a zero.
 Note that this error exit is not completely reliable: it may be taken
 in extreme cases when ( x y) contains a zero, or it may not be taken
 when ( x y) contains a pole.
 Both these cases occur most frequently when tolx is large.");
                            else if ((key == "1006" && i == 4 && ifail == 5))
                                reason = String.Format("The tolerance tolx has been set too small for the problem\n being solved. However, the values x and y returned may well\n be good approximations to the zero.\n tolx = {0}.", mc[3].Value);
                        }
                        // This reverse checking of ifail and leaving error checking to the routine is used as the calls are via RCOMM
                        if (ind == 0)
                        {
                            TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                                "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05az";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05az";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// <b>c05qb<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05qbonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// System of nonlinear equations solved using sequential QP algorithm and user supplied Jacobian.</em>
        /// </summary>
        /// <param name="fcn">must calculate the functions <em>f<sub>i</sub></em>(<em>x</em>) for given
        /// values of the variables
        /// <em>x</em><sub>1</sub>,&#160;<em>x</em><sub>2</sub>,&#160;&#8230;,<em>x<sub>n</sub></em>.
        /// It should be tested separately before being used in conjunction with
        /// <b>c05qb</b>. The array <b>x</b> must <b><em>not</em></b> be changed.
        /// </param>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">an initial guess at the solution vector.
        /// </param>
        /// <param name="fvec">the function values at the final point returned in <b>x</b>. If <b>fvec</b> is
        /// very close to <b>0.0</b>, or even <b>0.0 </b>, this does not necessarily mean that the final
        /// <b>x</b> is close to the solution.
        /// </param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for <b>x</b>, the final solution.
        /// </param>
        /// <param name="ifail"><b>ifail=``0''</b> unless the user has set one of the printing options to
        /// 2 (see Section 1.3.3 of the Chapter Introduction for details, by setting
        /// <b>printlevel</b> to a value greater than 0).
        /// </param>
        public static void c05qb(C05.C05QB_FCN fcn, int n, double[] x, double[] fvec, double xtol, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                // fcnh receives the raw native pointers and calls fcn, which the native code
                // passes back as its first argument.
                C05.C05QB_FCNH fcnh = new C05.C05QB_FCNH(fcnh_c05qb_helper_delegate_method);

                try
                {
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // x is marshalled in and out and fvec out only. After a successful return
                        // both hold the final point and its residuals.
                        C05QBFT32(fcn, fcnh, ref n, x, fvec, ref xtol, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05QBFT64(fcn, fcnh, ref n, x, fvec, ref xtol, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05qb";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99994" && i == 3 && ifail == 2))
                                reason =
                                    String.Format(
        @"There have been at least 200*( n + 1) calls to fcn.
 Consider restarting the calculation from the point held in x.");
                            else if ((key == "99995" && i == 4 && ifail == 5))
                                reason = String.Format("iflag was set negative in fcn.\n iflag = {0}.", mc[3].Value);
                            else if ((key == "99996" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99998" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99993" && i == 3 && ifail == 4))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress.
 This failure exit may indicate that the system does not have a zero, or
 that the solution is very close to the origin
 (see the method documentation ).
 Otherwise, rerunning C05QB from a different starting point may avoid
 the region of difficulty.");
                            else if (i == 3 && ifail == -999)
                                reason = String.Format("Dynamic memory allocation failed.");
                        }

                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05qb";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05qb";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// Bridges the native callback to the user's fcn. The native side passes n by reference and
        /// the vectors as raw pointers. These are copied into managed arrays of length n, fcn is
        /// called, and only fvec is written back. Any change fcn makes to x never reaches the
        /// native solver. The iuser and ruser pointers are accepted to match the native signature
        /// but are not used.
        /// </summary>
        private static void fcnh_c05qb_helper_delegate_method(C05.C05QB_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag)
        {
            // copy from x_ptr into an ordinary array.
            double[] x = new double[n];
            double[] fvec = new double[n];
            System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
            // fvec is copied in as well as out, so fcn sees whatever the solver last left there.
            // If fcn does not set every entry, the old values are returned unchanged.
            System.Runtime.InteropServices.Marshal.Copy(fvec_ptr, fvec, 0, n);
            fcn(n, x, fvec, ref iflag);
            // Only fvec goes back to native memory. iflag is a ref parameter, so a value fcn sets,
            // such as a negative value to stop, reaches the solver through the marshaller.
            System.Runtime.InteropServices.Marshal.Copy(fvec, 0, fvec_ptr, n);
        }

        /// <summary>
        /// <b>c05qc<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05qconline" target="_blank">[CSharp Example]</a></b> <em> 
        /// System of equations solved using sequential SQP algorithm.</em>
        /// </summary>
        /// <param name="fcn">must calculate the entries of the vector of functions <em>f<sub><em>i</em></sub></em>(<strong>x</strong>),
        /// for <em>i</em> = 1,&#160;2,&#160;&#8230;,<strong>n</strong>, at a point
        /// <em>x</em> = (<em>x</em><sub>1</sub>,&#160;<em>x</em><sub>2</sub>,&#160;&#8230;,<em>x</em><sub><strong>n</strong></sub>).
        /// </param>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">an initial guess at the solution vector.
        /// </param>
        /// <param name="fvec">the function values at the final point held in <b>x</b>.
        /// </param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for <b>x</b>, the final solution.
        /// </param>
        /// <param name="maxfev">On entry, <b>maxfev</b> must specify an upper limit on the number of calls
        /// to <b>fcn</b>. A suggested value is <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mn>100</mn><mo>&#215;</mo><mo stretchy="false">(</mo><mi>n</mi><mo>+</mo><mn>1</mn><mo stretchy="false">)</mo></math>.
        /// Constraint: <b>maxfev</b> &gt; 0.
        /// </param>
        /// <param name="ml">On entry, <b>ml</b> must specify the number of lower off-diagonals of
        /// the Jacobian matrix <em>J</em>. (If <em>J</em> is full, set ml = <b>n</b> - 1.)
        /// </param>
        /// <param name="mu">On entry, <b>mu</b> must specify the number of upper off-diagonals of
        /// the Jacobian matrix <em>J</em>. (If <em>J</em> is full, set mu = <b>n</b> - 1.)
        /// </param>
        /// <param name="epsfcn">On entry, <b>epsfcn</b> must specify the step length for the
        /// finite difference approximation to the Jacobian to be supplied to <b>c05pc</b> (see its
        /// parameter <b>epsfcn</b>), paying due attention to Section [Parameters] and Section [Further Comments]. (If the Jacobian is
        /// calculated by central differences, a larger step length may be
        /// appropriate.)
        /// </param>
        /// <param name="mode">On entry, <b>mode</b> must specify whether or not the user wishes to
        /// supply values which characterise the
        /// scaling of the variables.
        /// If <b>mode</b> = 1, the variables will be scaled internally.
        /// If <b>mode</b> = 2, the scaling is specified in <b>diag</b>.
        /// Constraint: <b>mode</b> = 1 or 2.
        /// </param>
        /// <param name="diag">On entry: if <b>mode</b>
        /// = 2, <b>diag</b> must contain multiplicative scale factors for the
        /// variables.
        /// If <b>mode</b> = 1, <b>diag</b> need not be set.
        /// Constraint: if <b>mode</b> = 2, <b>diag</b>[<em>i</em> - 1] &gt; 0.0, for
        /// <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="factor">On entry, <b>factor</b> must specify a quantity to be used in
        /// determining the initial step bound. In most cases <b>factor</b> should lie
        /// between <b>0.1</b> and
        /// <b>100.0</b>. (The step bound is <b>factor</b> &#215; <em>v</em><sub>2</sub>, where <em>v</em><sub>2</sub> is the
        /// Euclidean norm of <b>diag</b>
        /// &#215;<b>x</b> if this is non-zero; otherwise the bound <b>factor</b> is used.)
        /// Constraint: <b>factor</b> &gt; 0.0.
        /// </param>
        /// <param name="nprint">On entry, <b>nprint</b> must specify the frequency of printing during the
        /// execution of <b>c05qc</b>.
        /// There will be no printing if <b>nprint</b>
        /// 0. If <b>nprint</b> &gt; 0, <b>fcn</b> is
        /// called at the beginning of the first iteration and after every
        /// <b>nprint</b> iterations.
        /// </param>
        /// <param name="nfev"><b>nfev</b> holds the number of calls made to <b>fcn</b> by <b>c05qc</b>.
        /// </param>
        /// <param name="fjac">when <b>c05qc</b> exits, <b>fjac</b>[<em>j</em> - 1,&#160;<em>i</em> -
        /// 1] contains
        /// the approximate value of
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>j</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>i</em></sub></mi></mrow></mfrac></math>
        /// at the final point
        /// stored in x, for <em>j</em> = 1,&#160;2,&#160;&#8230;,<b>n</b> and <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="r">The upper triangular matrix <em>R</em> produced by the QR factorization
        /// of the final approximate Jacobian, stored row-wise.
        /// </param>
        /// <param name="qtf">the vector
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msup><mi>Q</mi><mi>T</mi></msup><mi>f</mi></math>.
        /// </param>
        /// <param name="ifail"><b>ifail = 0</b> unless the method detects an error (see Section [Error Indicators and Warnings]).
        /// </param>
        public static void c05qc(C05.C05QC_FCN fcn, int n, double[] x, double[] fvec, double xtol, int maxfev, int ml, int mu, double epsfcn, int mode, double[] diag, double factor, int nprint, out int nfev, double[,] fjac, double[] r, double[] qtf, out int ifail)
        {
            nfev = 0;
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                int lr;
                // Despite its name, this variable is passed in the native sorder slot, not as a
                // leading dimension.
                int ldfjac;
                double[,] fjac_local;
                C05.C05QC_FCNH fcnh = new C05.C05QC_FCNH(fcnh_c05qc_helper_delegate_method);

                try
                {
                    // to check array parameters
                    // check for array parameters
                    ldfjac = 1;
                    // lr is the second extent of the native work array and the row bound of the
                    // copy back into the caller's fjac. Since lr equals n, the Jacobian is always
                    // handled as square n by n.
                    lr = n;
                    // This rejects a negative n before it is used as an array size. new double[n,
                    // lr] with a negative bound would throw OverflowException, which would surface
                    // as -9000 instead of -4000.
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    // lr is a copy of n, so this test can only fail together with the one above.
                    if (lr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    // check for local arrays
                    fjac_local = new double[n, lr];
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // The native entry point's first parameter is sorder, and it receives
                        // ldfjac (1). lr fills the native ldfjac slot. The names here do not line
                        // up with the extern's parameter names, so keep the positions if you edit
                        // this call.
                        C05QCFT32(ref ldfjac, fcn, fcnh, ref n, x, fvec, ref xtol, ref maxfev, ref ml, ref mu, ref epsfcn, ref mode, diag, ref factor, ref nprint, out nfev, fjac_local, ref lr, r, qtf, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        // The 64-bit import takes ifail before errbuf_len and takes the length as
                        // long. The 32-bit import takes an int length before ifail. The two calls
                        // are not interchangeable.
                        C05QCFT64(ref ldfjac, fcn, fcnh, ref n, x, fvec, ref xtol, ref maxfev, ref ml, ref mu, ref epsfcn, ref mode, diag, ref factor, ref nprint, out nfev, fjac_local, ref lr, r, qtf, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05qc";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99990" && i == 3 && ifail == 15))
                                reason = String.Format("On entry, mode = 2 and diag contained a non-positive element.");
                            else if ((key == "99991" && i == 4 && ifail == 6))
                                reason = String.Format("iflag was set negative in fcn.\n iflag = {0}.", mc[3].Value);
                            else if ((key == "99988" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99995" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99997" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99987" && i == 4 && ifail == 4))
                                reason = String.Format("The iteration is not making good progress, as measured by the improvement\n from the last {0} Jacobian evaluations.", mc[3].Value);
                            else if ((key == "99987" && i == 4 && ifail == 5))
                                reason = String.Format("The iteration is not making good progress, as measured by the improvement\n from the last {0} iterations.", mc[3].Value);
                            else if ((key == "99993" && i == 4 && ifail == 14))
                                reason = String.Format("On entry, factor = {0}.\n Constraint: factor > 0.0.", mc[3].Value);
                            else if ((key == "99994" && i == 4 && ifail == 18))
                                reason = String.Format("On entry, maxfev = {0}.\n Constraint: maxfev > 0.", mc[3].Value);
                            else if ((key == "99989" && i == 4 && ifail == 2))
                                reason =
                                    String.Format(
        @"There have been at least maxfev calls to fcn:
 maxfev = {0}.
Consider restarting the calculation from the final point held in x.", mc[3].Value);
                            else if ((key == "99998" && i == 4 && ifail == 17))
                                reason = String.Format("On entry, mu = {0}.\n Constraint: mu >= 0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 16))
                                reason = String.Format("On entry, ml = {0}.\n Constraint: ml >= 0.", mc[3].Value);
                            else if ((key == "1001" && i == 4 && ifail == 13))
                                reason =
                                    String.Format(
        @"On entry, mode = {0}.
 Constraint: mode = 1 , 2.", mc[3].Value);
                            else if ((key == "-999" && i == 3 && ifail == -999))
                                reason = String.Format("Dynamic memory allocation failed.");
                        }

                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                    // The caller's fjac is only checked after the native call has finished. If it
                    // is too small, the SelteRia is caught below and ifail becomes -4000,
                    // replacing whatever the solver returned; x, fvec, r and qtf have already been
                    // updated. The only shape allowed to skip the check is an empty array with n =
                    // 1.
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < lr)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (lr < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // An empty fjac receives nothing. Otherwise the native work array, laid out
                    // [column, row], is transposed so that fjac[j,i] holds the derivative of f_j
                    // with respect to x_i.
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        int i_local_index, j_local_index;
                        for (i_local_index = 0; i_local_index < lr; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose: fjac_local is indexed [column, row] as the native
                                // side fills it. With n = 2, fjac[0,1] takes fjac_local[1,0].
                                fjac[i_local_index, j_local_index] = fjac_local[j_local_index, i_local_index];
                            }
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05qc";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05qc";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        private static void fcnh_c05qc_helper_delegate_method(C05.C05QC_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag)
        {
            // copy from x_ptr into an ordinary array.
            double[] x = new double[n];
            double[] fvec = new double[n];
            System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(fvec_ptr, fvec, 0, n);
            fcn(n, x, fvec, ref iflag);
            System.Runtime.InteropServices.Marshal.Copy(fvec, 0, fvec_ptr, n);
        }

        /// <summary>
        /// <b>c05qd<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05qdonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// RCOMM option for c05qc, system of equations solved using sequential SQP algorithm.</em>
        /// </summary>
        /// <param name="irevcm">communicates with the calling program and that its first entry must
        /// therefore be equal to 0 (zero). On intermediate exits from <b>c05qd</b>
        /// (i.e., with <b>ifail</b> = 0)
        /// <b>irevcm</b> will be set to a non-zero value and instructions for the actions required are
        /// set out below.
        /// If the set instruction is identified with a line number in the subroutine
        /// document the line number will be given   following the instruction.
        /// If the set instruction indicates that a component of the array <b>fvec</b>
        /// or a component of the array <b>fjac</b> is to be supplied or a new best
        /// point in <b>x</b> is available then the clear instruction specifies whether
        /// there are more components of that array to be set or, whether the value
        /// just set is the last component of the array {n}. It is then recommended
        /// that the calling program is structured to take the exit that returns the
        /// value of <b>irevcm</b> in a variable irevcm (say), carries out the setting
        /// instructions and then recalls <b>c05qd</b> setting ifail to 0 and reinstating
        /// irevcm to its previous value. In this way all workspace, e.g., <b>x</b> and <b>fvec</b>
        /// etc., is protected between calls.
        /// </param>
        /// <param name="n">the number of equations.
        /// </param>
        /// <param name="x">an initial guess at the solution vector.
        /// </param>
        /// <param name="fvec">if <b>irevcm</b> = 1 on entry, <b>fvec</b> must contain
        /// the function values <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msub><mi>f</mi><mi>i</mi></msub><mo stretchy="false">(</mo><mi>x</mi><mo stretchy="false">)</mo></math>.
        /// If<br></br><strong>[irevcm]</strong> <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mo>=</mo><mn>2</mn></math>, <b>fvec</b> must set the <el>n</el> components of <b>fvec</b> to the function
        /// values <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msub><mi>f</mi><mi>i</mi></msub><mo stretchy="false">(</mo><mi>x</mi><mo stretchy="false">)</mo></math>.
        /// On final exit the function values at the final point held in <b>x</b>.
        /// </param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for <b>x</b>, the final solution.
        /// </param>
        /// <param name="ml">On entry, <b>ml</b> must specify the number of lower off-diagonals of
        /// the Jacobian matrix <em>J</em>. (If <em>J</em> is full, set ml = <b>n</b> - 1.)
        /// </param>
        /// <param name="mu">On entry, <b>mu</b> must specify the number of upper off-diagonals of
        /// the Jacobian matrix <em>J</em>. (If <em>J</em> is full, set mu = <b>n</b> - 1.)
        /// </param>
        /// <param name="epsfcn">On entry, <b>epsfcn</b> must specify the step length for the
        /// finite difference approximation to the Jacobian to be supplied to <b>c05pc</b> (see its
        /// parameter <b>epsfcn</b>), paying due attention to Section [Parameters] and Section [Further Comments]. (If the Jacobian is
        /// calculated by central differences, a larger step length may be
        /// appropriate.)
        /// </param>
        /// <param name="mode">On entry, <b>mode</b> must specify whether or not the user wishes to
        /// supply values which characterise the
        /// scaling of the variables.
        /// If <b>mode</b> = 1, the variables will be scaled internally.
        /// If <b>mode</b> = 2, the scaling is specified in <b>diag</b>.
        /// Constraint: <b>mode</b> = 1 or 2.
        /// </param>
        /// <param name="diag">On entry: if <b>mode</b>
        /// = 2, <b>diag</b> must contain multiplicative scale factors for the
        /// variables.
        /// If <b>mode</b> = 1, <b>diag</b> need not be set.
        /// Constraint: if <b>mode</b> = 2, <b>diag</b>[<em>i</em> - 1] &gt; 0.0, for
        /// <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="factor">On entry, <b>factor</b> must specify a quantity to be used in
        /// determining the initial step bound. In most cases <b>factor</b> should lie
        /// between <b>0.1</b> and
        /// <b>100.0</b>. (The step bound is <b>factor</b> &#215; <em>v</em><sub>2</sub>, where <em>v</em><sub>2</sub> is the
        /// Euclidean norm of <b>diag</b>
        /// &#215;<b>x</b> if this is non-zero; otherwise the bound <b>factor</b> is used.)
        /// Constraint: <b>factor</b> &gt; 0.0.
        /// </param>
        /// <param name="fjac">On entry, if <b>irevcm</b> = 2, the
        /// <em>i</em>th column of the transpose must contain the derivatives
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>i</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>j</em></sub></mi></mrow></mfrac></math>
        /// with <em>j</em> = 1,&#160;2,&#160;&#8230;,<em>n</em> evaluated at the point <em>x</em>.
        /// On final exit the transpose of the
        /// Jacobian matrix evaluated at the final solution.
        /// </param>
        /// <param name="r">on final exit, the lower triangular matrix <em>R</em> produced by the
        /// QR factorization of the final approximate Jacobian, held row-wise.
        /// </param>
        /// <param name="qtf">On exit, the vector <em>Q<sup>T</sup> <em>f</em></em>.
        /// </param>
        /// <param name="communications">Holds the state of the reverse communication between calls;
        /// the same object must be passed to every call for the current problem.
        /// </param>
        /// <param name="ifail">where a non-zero value on exit indicates that the method has detected an error or
        /// warning condition as set out in Section [Further Comments].
        /// On final exit, <b>ifail</b> = 0 unless the method detects an error or warning.
        /// </param>
        public static void c05qd(ref int irevcm, int n, double[] x, double[] fvec, double xtol, int ml, int mu, double epsfcn, int mode, double[] diag, double factor, double[,] fjac, double[] r, double[] qtf, C05.c05qdCommunications communications, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int sorder;
                double[,] fjac_local;
                int i_local_index, j_local_index;
                try
                {
                    // The native call receives sorder = 1 to fix the row ordering of the Jacobian
                    // work array.
                    sorder = 1;
                    // State in communications is sized for the n given to its constructor. A
                    // different n would let the native side index past iwsav and rwsav, so the
                    // call is refused with -3001 before anything is touched.
                    if (n != communications.constructorparam_n)
                    {
                        throw new SelteRia("parameter n passed into the    options/communications class constructor is invalid", -3001);
                    }
                    // check for array parameters
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        // Both negative-size tests look at n because fjac must be square n by n.
                        // They come after the GetLength tests, so a negative n first meets the
                        // size comparisons, which a non-empty array always passes against a
                        // negative bound.
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // check for local arrays
                    fjac_local = new double[n, n];
                    // adjust input arrays
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        for (i_local_index = 0; i_local_index < n; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose into the native [column, row] layout; with n = 2,
                                // fjac[0,1] goes to fjac_local[1,0].
                                fjac_local[j_local_index, i_local_index] = fjac[i_local_index, j_local_index];
                            }
                        }
                    }
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // communications.iwsav and rwsav carry the solver state between calls and
                        // are updated in place. Passing a different communications object partway
                        // through a problem loses that state.
                        C05QDFT32(ref sorder, ref irevcm, ref n, x, fvec, ref xtol, ref ml, ref mu, ref epsfcn, ref mode, diag, ref factor, fjac_local, r, qtf, communications.iwsav, communications.rwsav, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05QDFT64(ref sorder, ref irevcm, ref n, x, fvec, ref xtol, ref ml, ref mu, ref epsfcn, ref mode, diag, ref factor, fjac_local, r, qtf, communications.iwsav, communications.rwsav, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05qd";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99990" && i == 3 && ifail == 15))
                                reason = String.Format("On entry, mode = 2 and diag contained a non-positive element.");
                            else if ((key == "99992" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99995" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99997" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99988" && i == 4 && ifail == 5))
                                reason = String.Format("The iteration is not making good progress, as measured by the improvement\n from the last {0} iterations.", mc[3].Value);
                            else if ((key == "99989" && i == 4 && ifail == 4))
                                reason = String.Format("The iteration is not making good progress, as measured by the improvement\n from the last {0} Jacobian evaluations.", mc[3].Value);
                            else if ((key == "99994" && i == 4 && ifail == 14))
                                reason = String.Format("On entry, factor = {0}.\n Constraint: factor > 0.0.", mc[3].Value);
                            else if ((key == "99998" && i == 4 && ifail == 17))
                                reason = String.Format("On entry, mu = {0}.\n Constraint: mu >= 0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 16))
                                reason = String.Format("On entry, ml = {0}.\n Constraint: ml >= 0.", mc[3].Value);
                            else if ((key == "99991" && i == 4 && ifail == 2))
                                reason = String.Format("On entry, irevcm = {0}.\n Constraint: irevcm = 0 , 1 , 2.", mc[3].Value);
                            else if ((key == "1001" && i == 4 && ifail == 13))
                                reason =
                                    String.Format(
        @"On entry, mode = {0}.
 Constraint: mode = 1 , 2.", mc[3].Value);
                        }
                        // This reverse checking of ifail and leaving error checking to the routine is used as the calls are via RCOMM
                        if (irevcm == 0)
                        {
                            // The warning is routed through communications.Warning, not
                            // PrintManager.Warning, so a logger set on the communications object
                            // receives it.
                            communications.Warning("\n  Message \n" + reason +
                                "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                        }
                    }
                    // The second shape check after the call repeats the one on entry. Exceptions
                    // here turn the result into -4000 after the native state in communications has
                    // already advanced.
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // post process array arguments
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        // Transpose back so the caller's fjac is in [row, column] order for the
                        // next irevcm step or for the final result.
                        for (i_local_index = 0; i_local_index < n; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                fjac[i_local_index, j_local_index] = fjac_local[j_local_index, i_local_index];
                            }
                        }
                    }
                    // end. post process array arguments
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05qd";
                    communications.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05qd";
                    communications.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        // Options/communications class
        public class c05qdCommunications
        {
            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// warning is static, so every c05qdCommunications instance shares one logger.
            /// Constructing a new instance resets it to PrintManager.Warning, and setting Warning
            /// on one instance changes it for all of them. mlogger is per instance.
            /// </summary>
            private static PrintManager.MessageLogger warning;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            internal double[,] w;
            internal int lenlwsav = 5;
            internal int leniwsav = 17;
            internal int lenrwsav;
            internal int constructorparam_n;
            // constructor
            public c05qdCommunications(int n)
            {
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                //parameters used as declared array length
                this.constructorparam_n = n;
                //calculated the required sizes of adjustable arrays
                this.lenrwsav = (4 * n + 20);
                //allocate arrays to their required size
                this.lwsav = new int[lenlwsav];
                this.iwsav = new int[leniwsav];
                this.rwsav = new double[lenrwsav];
                this.w = new double[n, 4];
            }

            // warning + message properties
            public PrintManager.MessageLogger Message { set { mlogger = value; } get { return mlogger; } }

            /// <summary>
            /// The setter writes the static field, so it affects every instance of this class.
            /// </summary>
            public PrintManager.MessageLogger Warning { set { warning = value; } get { return warning; } }
        }

        /// <summary>
        /// <b>c05rb<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05rbonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// System of nonlinear equations solved using minimal least-squares solution using SSQ algorithm and user supplied Jacobian.</em>
        /// </summary>
        /// <param name="fcn">must calculate the functions <em>f<sub>i</sub></em>(<em>x</em>) and, if <b>iflag</b> = 2, the first
        /// partial derivatives <br></br><em>&delta;<sub>ij</sub></em> = <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f<sub>j</sub></em></mi></mrow><mrow><mi>&#8706;<em>x<sub>i</sub></em></mi></mrow></mfrac></math>
        /// for given values of the variables
        /// <em>x</em><sub>1</sub>,&#160;<em>x</em><sub>2</sub>,&#160;&#8230;,<em>x<sub>n</sub></em>.
        /// It should be tested
        /// separately before being used in conjunction with <b>c05rb</b>.
        /// The values
        /// <em>x</em><sub>1</sub>,&#160;<em>x</em><sub>2</sub>,&#160;&#8230;,<em>x<sub>n</sub></em> must <em>not</em> be
        /// altered.
        /// </param>
        /// <param name="n">the number of equations.</param>
        /// <param name="x">an initial guess at the solution vector.</param>
        /// <param name="fvec">the function values at the final point returned in <b>x</b>.</param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for the final solution.
        /// </param>
        /// <param name="fjac">if <b>iflag</b> = 1, the <em>i</em>th column of the transpose must contain the derivatives
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>i</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>j</em></sub></mi></mrow></mfrac></math>
        /// with <em>j</em> = 1,&#160;2,&#160;&#8230;,<b>n</b> evaluated at the point <em>x</em>.<br></br>
        /// On final exit, <b>fjac</b>[<em>j</em> - 1,&#160;<em>i</em> - 1] contains the
        /// value of
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>j</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>i</em></sub></mi></mrow></mfrac></math> 
        /// at the point <em>x</em>, for <em>j</em> = 1,&#160;2,&#160;&#8230;,<b>m</b> and
        /// <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="ifail"><b>ifail</b>=``0"</param>
        public static void c05rb(C05.C05RB_FCN fcn, int n, double[] x, double[] fvec, double[,] fjac, double xtol, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                int lr;
                int ldfjac;
                double[,] fjac_local;
                C05.C05RB_FCNH fcnh = new C05.C05RB_FCNH(fcnh_c05rb_helper_delegate_method);

                try
                {
                    // to check array parameters
                    // check for array parameters
                    ldfjac = 1;
                    // lr equals n, so the native Jacobian buffer is n by n and the copy back below
                    // runs over lr rows and n columns.
                    lr = n;
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (lr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    // check for local arrays
                    fjac_local = new double[n, lr];
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // As in c05qc, ldfjac = 1 goes into the native sorder slot and lr into its
                        // ldfjac slot.
                        C05RBFT32(ref ldfjac, fcn, fcnh, ref n, x, fvec, fjac_local, ref lr, ref xtol, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05RBFT64(ref ldfjac, fcn, fcnh, ref n, x, fvec, fjac_local, ref lr, ref xtol, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05rb";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99994" && i == 3 && ifail == 2))
                                reason =
                                    String.Format(
        @"There have been at least 100*( n + 1) calls to fcn.
 Consider restarting the calculation from the point held in x.");
                            else if ((key == "99995" && i == 4 && ifail == 5))
                                reason = String.Format("iflag was set negative in fcn.\n iflag = {0}.", mc[3].Value);
                            else if ((key == "99993" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99997" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99992" && i == 3 && ifail == 4))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress.
 This failure exit may indicate that the system does not have a zero, or
 that the solution is very close to the origin
 (see the method documentation ).
 Otherwise, rerunning C05RB from a different starting point may avoid
 the region of difficulty.");
                            else if (i == 3 && ifail == -999)
                                reason = String.Format("Dynamic memory allocation failed.");
                        }

                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                    // fjac is validated only after the native solve. A wrong shape turns a
                    // completed solve into ifail -4000 through the catch below. An empty fjac with
                    // n = 1 is the only case that skips the check.
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < lr)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (lr < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        int i_local_index, j_local_index;
                        for (i_local_index = 0; i_local_index < lr; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose from the native [column, row] layout into the caller's
                                // [row, column] array.
                                fjac[i_local_index, j_local_index] = fjac_local[j_local_index, i_local_index];
                            }
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05rb";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05rb";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// Bridges the native callback for c05rb to the user's fcn. The native Jacobian arrives as
        /// a flat column-major block of n*n doubles. It is turned into a managed [n,n] array for
        /// fcn and flattened back afterwards, so fcn can use ordinary [row, column] indexing.
        /// </summary>
        private static void fcnh_c05rb_helper_delegate_method(C05.C05RB_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag)
        {
            int i;
            int j;
            // copy from x_ptr into an ordinary array.
            double[] x = new double[n];
            double[] fvec = new double[n];
            // for fcn test
            double[,] fjac = new double[n, n];
            // column-major buffer for the native Jacobian
            double[] fjac_tmp = new double[(n * n)];
            System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(fvec_ptr, fvec, 0, n);
            // The whole n*n block is copied in, not only when iflag asks for a Jacobian. fcn
            // therefore always receives the current native contents, even on calls where it only
            // has to fill fvec.
            System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr, fjac_tmp, 0, (n * n));
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // Column-major read. Flat element i*n+j is row j of column i. With n = 2, flat
                    // index 1 (i=0, j=1) lands in fjac[1,0].
                    fjac[j, i] = fjac_tmp[(i * n) + j];
                }
            }
            // fcn may rewrite fvec, fjac and iflag. x is a private copy and is not returned.
            fcn(n, x, fvec, fjac, ref iflag);
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // This is the exact inverse of the read above, so entries fcn leaves alone
                    // round-trip unchanged. With n = 2, fjac[1,0] goes back to flat index 0*2+1 =
                    // 1.
                    fjac_tmp[(j * n) + i] = fjac[i, j];
                }
            }
            System.Runtime.InteropServices.Marshal.Copy(fvec, 0, fvec_ptr, n);
            // Both fvec and the full Jacobian block are written back on every call, whatever the
            // value of iflag.
            System.Runtime.InteropServices.Marshal.Copy(fjac_tmp, 0, fjac_transpose_ptr, (n * n));
        }

        /// <summary>
        /// <b>c05rc<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05rconline" target="_blank">[CSharp Example]</a></b> <em> 
        /// System of nonlinear equations solved using minimal least-squares solution using SSQ algorithm.</em>
        /// </summary>
        /// <param name="fcn">must calculate the functions <em>f<sub>i</sub></em>(<em>x</em>) and, if <b>iflag</b> = 2, the first
        /// partial derivatives
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>j</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>j</em></sub></mi></mrow></mfrac></math>
        /// for given values of the variables
        /// <em>x</em><sub>1</sub>,&#160;<em>x</em><sub>2</sub>,&#160;&#8230;,<em>x<sub>n</sub></em>. It may be tested
        /// separately before being
        /// used in conjunction with <b>c05rc</b>. The values of
        /// <em>x</em><sub>1</sub>,  <em>x</em><sub>2</sub>, <em> ... ,<b> x<sub>n </sub> </b> </em> must not be changed.
        /// </param>
        /// <param name="n">the number of equations.
        /// </param>
        /// <param name="x">an initial guess at the solution vector.
        /// </param>
        /// <param name="fvec">the function values at the final point held in <b>x</b>. If <b>fjac</b> is
        /// very close to <b>0.0</b>, or even <b>0.0</b>, this does not necessarily
        /// mean that the final <b>x</b> is close to the solution.
        /// </param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for the final solution.
        /// </param>
        /// <param name="maxfev">On entry, <b>maxfev</b> must specify an upper limit on the number of calls
        /// to <b>fcn</b>. A suggested value is <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mn>200</mn><mo>&#215;</mo><mo stretchy="false">(</mo><mi>n</mi><mo>+</mo><mn>1</mn><mo stretchy="false">)</mo></math>.
        /// Constraint: <b>maxfev</b> &gt; 0.
        /// </param>
        /// <param name="mode">On entry, <b>mode</b> must specify whether or not the user wishes to
        /// supply values which characterise the
        /// scaling of the variables.
        /// If <b>mode</b> = 1, the variables will be scaled internally.
        /// If <b>mode</b> = 2, the  must supply the scaling using the array <b>diag</b>.
        /// Constraint: <b>mode</b> = 1 or 2.
        /// </param>
        /// <param name="diag">On entry: if <b>mode</b>
        /// = 2, <b>diag</b> must contain multiplicative scale factors for the
        /// variables.
        /// If <b>mode</b> = 1, <b>diag</b> need not be set.
        /// Constraint: if <b>mode</b> = 2, <b>diag</b>[<em>i</em> - 1] &gt; 0.0, for
        /// <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="factor">On entry, <b>factor</b> must specify a quantity to be used in
        /// determining the initial step bound. In most cases <b>factor</b> should lie
        /// between <b>0.1</b> and
        /// <b>100.0</b>. (The step bound is <b>factor</b> &#215; <em>v</em><sub>2</sub>, where <em>v</em><sub>2</sub> is the
        /// Euclidean norm of <b>diag</b>
        /// &#215;<b>x</b> if this is non-zero; otherwise the bound <b>factor</b> is used.)
        /// Constraint: <b>factor</b> &gt; 0.0.
        /// </param>
        /// <param name="nprint">On entry, <b>nprint</b> must specify the frequency of printing during the
        /// execution of <b>c05rc</b>.
        /// There will be no printing if <b>nprint</b>
        /// 0. If <b>nprint</b> &gt; 0, <b>fcn</b> is
        /// called at the beginning of the first iteration and after every
        /// <b>nprint</b> iterations.
        /// </param>
        /// <param name="nfev"><b>nfev</b> holds the number of calls made to <b>fcn</b> by <b>c05rc</b>.
        /// </param>
        /// <param name="njev"><b>njev</b> holds the number of evaluations of the Jacobian by <b>fcn</b>.
        /// </param>
        /// <param name="fjac">The <em>i</em>th column
        /// of <b>fjac</b> contains the derivatives
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>j</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>j</em></sub></mi></mrow></mfrac></math>
        /// with
        /// <em>j</em> = 1,&#160;2,&#160;&#8230;,<b>n</b> evaluated at the fin
        /// point held in <b>x</b>.
        /// </param>
        /// <param name="r">on exit, the <b>n</b> by <b>n</b> strict upper triangle <em>P<sup>T</sup>QR</em>
        /// produced by the QR factorization, with column pivoting, of the
        /// final approximate Jacobian.
        /// </param>
        /// <param name="qtf">On exit, the vector
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msup><mi>Q</mi><mi>T</mi></msup><mi>f</mi></math>.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless the method detects an error (see Section [Error Indicators and Warnings]).
        /// </param>
        public static void c05rc(C05.C05RC_FCN fcn, int n, double[] x, double[] fvec, double[,] fjac, double xtol, int maxfev, int mode, double[] diag, double factor, int nprint, out int nfev, out int njev, double[] r, double[] qtf, out int ifail)
        {
            nfev = 0;
            njev = 0;
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int[] iuser = new int[1];
                double[] ruser = new double[1];
                int lr;
                int ldfjac;
                double[,] fjac_local;
                C05.C05RC_FCNH fcnh = new C05.C05RC_FCNH(fcnh_c05rc_helper_delegate_method);

                try
                {
                    // to check array parameters
                    // check for array parameters
                    ldfjac = 1;
                    // lr equals n, so the Jacobian work array is square.
                    lr = n;
                    if (n < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    if (lr < 0)
                    {
                        throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }
                    // check for local arrays
                    fjac_local = new double[n, lr];
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // ldfjac = 1 goes into the native sorder slot and lr into ldfjac. nfev and
                        // njev are filled by the native call, and stay 0 if the call throws before
                        // returning.
                        C05RCFT32(ref ldfjac, fcn, fcnh, ref n, x, fvec, fjac_local, ref lr, ref xtol, ref maxfev, ref mode, diag, ref factor, ref nprint, out nfev, out njev, r, qtf, iuser, ruser, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05RCFT64(ref ldfjac, fcn, fcnh, ref n, x, fvec, fjac_local, ref lr, ref xtol, ref maxfev, ref mode, diag, ref factor, ref nprint, out nfev, out njev, r, qtf, iuser, ruser, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05rc";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99992" && i == 3 && ifail == 15))
                                reason = String.Format("On entry, mode = 2 and diag contained a non-positive element.");
                            else if ((key == "99993" && i == 4 && ifail == 6))
                                reason = String.Format("iflag was set negative in fcn.\n iflag = {0}.", mc[3].Value);
                            else if ((key == "99990" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99997" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99989" && i == 4 && ifail == 4))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress, as measured by the improvement
 from the last {0} Jacobian evaluations.
This failure exit may indicate that the system does not have a zero, or
that the solution is very close to the origin
 (see the method documentation ).
Otherwise, rerunning C05RC from a different starting point may avoid
the region of difficulty.", mc[3].Value);
                            else if ((key == "99989" && i == 4 && ifail == 5))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress,
as measured by the improvement from the last {0}
iterations.
This failure exit may indicate that the system does not have a zero, or
that the solution is very close to the origin
(see the method documentation ).
Otherwise, rerunning C05RC from a different starting point may avoid
the region of difficulty."
                                , mc[3].Value);
                            else if ((key == "99995" && i == 4 && ifail == 14))
                                reason = String.Format("On entry, factor = {0}.\n Constraint: factor > 0.0.", mc[3].Value);
                            else if ((key == "99996" && i == 4 && ifail == 18))
                                reason = String.Format("On entry, maxfev = {0}.\n Constraint: maxfev > 0.", mc[3].Value);
                            else if ((key == "99991" && i == 4 && ifail == 2))
                                reason =
                                    String.Format(
        @"There have been at least maxfev calls to fcn:
 maxfev = {0}.
Consider restarting the calculation from the final point held in x.", mc[3].Value);
                            else if ((key == "1001" && i == 4 && ifail == 13))
                                reason =
                                    String.Format(
        @"On entry, mode = {0}.
 Constraint: mode = 1 , 2.", mc[3].Value);
                            else if ((key == "-999" && i == 3 && ifail == -999))
                                reason = String.Format("Dynamic memory allocation failed.");
                        }

                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                    // The shape check runs after the solve, so a too-small fjac replaces the
                    // solver's ifail with -4000. It is skipped only for an empty fjac with n = 1.
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < lr)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (lr < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        int i_local_index, j_local_index;
                        for (i_local_index = 0; i_local_index < lr; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose from the native [column, row] work array into the
                                // caller's [row, column] fjac.
                                fjac[i_local_index, j_local_index] = fjac_local[j_local_index, i_local_index];
                            }
                        }
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05rc";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05rc";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        /// <summary>
        /// Same bridge as fcnh_c05rb_helper_delegate_method, for c05rc. The n*n column-major native
        /// Jacobian is exposed to fcn as a managed [n,n] array and flattened back after the call.
        /// </summary>
        private static void fcnh_c05rc_helper_delegate_method(C05.C05RC_FCN fcn, ref int n, System.IntPtr x_ptr, System.IntPtr fvec_ptr, System.IntPtr fjac_transpose_ptr, ref int ldfjac, System.IntPtr iuser_ptr, System.IntPtr ruser_ptr, ref int iflag)
        {
            int i;
            int j;
            // copy from x_ptr into an ordinary array.
            double[] x = new double[n];
            double[] fvec = new double[n];
            // for fcn test
            double[,] fjac = new double[n, n];
            // column-major buffer for the native Jacobian
            double[] fjac_tmp = new double[(n * n)];
            System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(fvec_ptr, fvec, 0, n);
            System.Runtime.InteropServices.Marshal.Copy(fjac_transpose_ptr, fjac_tmp, 0, (n * n));
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    // Column-major read, the same mapping as for c05rb. Flat i*n+j is row j,
                    // column i, so with n = 3 flat index 5 (i=1, j=2) becomes fjac[2,1].
                    fjac[j, i] = fjac_tmp[(i * n) + j];
                }
            }
            fcn(n, x, fvec, fjac, ref iflag);
            for (i = 0; i < n; i++)
            {
                for (j = 0; j < n; j++)
                {
                    fjac_tmp[(j * n) + i] = fjac[i, j];
                }
            }
            // fvec and the whole Jacobian are copied back after every call; x is not.
            System.Runtime.InteropServices.Marshal.Copy(fvec, 0, fvec_ptr, n);
            System.Runtime.InteropServices.Marshal.Copy(fjac_tmp, 0, fjac_transpose_ptr, (n * n));
        }

        /// <summary>
        /// <b>c05rd<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05rdonline" target="_blank">[CSharp Example]</a></b> <em> 
        /// RCOMM option for c05rc, system of nonlinear equations solved using minimal least-squares solution using SSQ algorithm.</em>
        /// </summary>
        /// <param name="irevcm">communicates with the calling program and that its first entry must
        /// therefore be equal to 0 (zero). On intermediate exits from <b>c05rd</b>
        /// (i.e., with <b>ifail</b> = 0)
        /// <b>irevcm</b> will be set to a non-zero value and instructions for the actions required are
        /// set out below.
        /// If the set instruction is identified with a line number in the subroutine
        /// document the line number will be given   following the instruction.
        /// If the set instruction indicates that a component of the array <b>fvec</b>
        /// or a component of the array <b>fjac</b> is to be supplied or a new best
        /// point in <b>x</b> is available then the clear instruction specifies whether
        /// there are more components of that array to be set or, whether the value
        /// just set is the last component of the array <b>fvec</b> or last column of
        /// the array <b>fjac</b>. It is then recommended
        /// that the calling program is structured to take the exit that returns the
        /// value of <b>irevcm</b> in a variable irevcm (say), carries out the setting
        /// instructions and then recalls <b>c05rd</b> setting ifail to 0 and reinstating
        /// irevcm to its previous value. In this way all workspace, e.g., <b>x</b> and <b>fvec</b>
        /// etc., is protected between calls.
        /// </param>
        /// <param name="n">the number of equations.
        /// </param>
        /// <param name="x">an initial guess at the solution vector.
        /// </param>
        /// <param name="fvec">if <b>irevcm</b> = 1 on entry, <b>fvec</b> must contain
        /// the function values <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msub><mi>f</mi><mi>i</mi></msub><mo stretchy="false">(</mo><mi>x</mi><mo stretchy="false">)</mo></math>.
        /// If <b>irevcm</b> = 2, <b>fvec</b> must set the <b>n</b> components of <b>fvec</b> to the function
        /// values <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msub><mi>f</mi><mi>i</mi></msub><mo stretchy="false">(</mo><mi>x</mi><mo stretchy="false">)</mo></math>
        /// for the <b>n</b> columns set in
        /// <b>fjac</b> on exit with <b>irevcm</b> = 2.
        /// If <b>irevcm</b> = 3, <b>fvec</b> must be unchanged from its value on exit.
        /// On final exit the function values at the final point held in <b>x</b>. If <b>fjac</b> is
        /// very close to <b>0.0</b>, or even <b>0.0</b>, this does not necessarily
        /// mean that the final <b>x</b> is close to the solution.
        /// </param>
        /// <param name="fjac">if <b>irevcm</b> = 2 the values of <b>fjac</b> returned to the calling
        /// program on exit with <b>irevcm</b> = 2 must be the columns of
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><mfrac><mrow><mi>&#8706;<em>f</em><sub><em>j</em></sub></mi></mrow><mrow><mi>&#8706;<em>x</em><sub><em>j</em></sub></mi></mrow></mfrac></math>
        /// with <em>j</em> = 1,&#160;2,&#160;&#8230;,<b>n</b> evaluated at the point <em>x</em>.
        /// On final exit the array <b>fjac</b> is unchanged from its entry value.
        /// </param>
        /// <param name="xtol">On entry, <b>xtol</b> must specify a non-negative termination tolerance
        /// for the final solution.
        /// </param>
        /// <param name="mode">On entry, <b>mode</b> must specify whether or not the user wishes to
        /// supply values which characterise the
        /// scaling of the variables.
        /// If <b>mode</b> = 1, the variables will be scaled internally.
        /// If <b>mode</b> = 2, the  must supply the scaling using the array <b>diag</b>.
        /// Constraint: <b>mode</b> = 1 or 2.
        /// </param>
        /// <param name="diag">On entry: if <b>mode</b>
        /// = 2, <b>diag</b> must contain multiplicative scale factors for the
        /// variables.
        /// If <b>mode</b> = 1, <b>diag</b> need not be set.
        /// Constraint: if <b>mode</b> = 2, <b>diag</b>[<em>i</em> - 1] &gt; 0.0, for
        /// <em>i</em> = 1,&#160;2,&#160;&#8230;,<b>n</b>.
        /// </param>
        /// <param name="factor">On entry, <b>factor</b> must specify a quantity to be used in
        /// determining the initial step bound. In most cases <b>factor</b> should lie
        /// between <b>0.1</b> and
        /// <b>100.0</b>. (The step bound is <b>factor</b> &#215; <em>v</em><sub>2</sub>, where <em>v</em><sub>2</sub> is the
        /// Euclidean norm of <b>diag</b>
        /// &#215;<b>x</b> if this is non-zero; otherwise the bound <b>factor</b> is used.)
        /// Constraint: <b>factor</b> &gt; 0.0.
        /// </param>
        /// <param name="r">on exit, the <b>n</b> by <b>n</b> strict upper triangle <em>P<sup>T</sup>QR</em>
        /// produced by the QR factorization, with column pivoting, of the
        /// final approximate Jacobian.
        /// </param>
        /// <param name="qtf">On exit, the vector
        /// <math display="inline" xmlns="http://www.w3.org/1998/Math/MathML"><msup><mi>Q</mi><mi>T</mi></msup><mi>f</mi></math>.
        /// </param>
        /// <param name="communications">Holds the state of the reverse communication between calls;
        /// the same object must be passed to every call for the current problem.
        /// </param>
        /// <param name="ifail">where a non-zero value on exit indicates that the method has detected an error or
        /// warning condition as set out in Section [Further Comments].
        /// On final exit, <b>ifail</b> = 0 unless the method detects an error or warning.
        /// </param>
        public static void c05rd(ref int irevcm, int n, double[] x, double[] fvec, double[,] fjac, double xtol, int mode, double[] diag, double factor, double[] r, double[] qtf, C05.c05rdCommunications communications, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int sorder;
                double[,] fjac_local;
                int i_local_index, j_local_index;
                try
                {
                    // The same ordering flag as in c05qd is passed to the native routine on every
                    // call.
                    sorder = 1;
                    // The communications object is sized for one n. Calling with another n is
                    // refused with -3001 so the native code cannot index past iwsav or rwsav.
                    if (n != communications.constructorparam_n)
                    {
                        throw new SelteRia("parameter n passed into the    options/communications class constructor is invalid", -3001);
                    }
                    // check for array parameters
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // check for local arrays
                    fjac_local = new double[n, n];
                    // adjust input arrays
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        for (i_local_index = 0; i_local_index < n; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose into the native [column, row] layout before the call.
                                // With n = 3, fjac[2,0] goes to fjac_local[0,2].
                                fjac_local[j_local_index, i_local_index] = fjac[i_local_index, j_local_index];
                            }
                        }
                    }
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // iwsav and rwsav are updated in place and hold the solver state until the
                        // next call with the same communications object.
                        C05RDFT32(ref sorder, ref irevcm, ref n, x, fvec, fjac_local, ref xtol, ref mode, diag, ref factor, r, qtf, communications.iwsav, communications.rwsav, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05RDFT64(ref sorder, ref irevcm, ref n, x, fvec, fjac_local, ref xtol, ref mode, diag, ref factor, r, qtf, communications.iwsav, communications.rwsav, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05rd";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "99992" && i == 3 && ifail == 15))
                                reason = String.Format("On entry, mode = 2 and diag contained a non-positive element.");
                            else if ((key == "99994" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"No further improvement in the solution is possible.
 xtol is too small: xtol = {0}.", mc[3].Value);
                            else if ((key == "99997" && i == 4 && ifail == 12))
                                reason = String.Format("On entry, xtol = {0}.\n Constraint: xtol >= 0.0.", mc[3].Value);
                            else if ((key == "99999" && i == 4 && ifail == 11))
                                reason = String.Format("On entry, n = {0}.\n Constraint: n > 0.", mc[3].Value);
                            else if ((key == "99990" && i == 4 && ifail == 5))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress,
as measured by the improvement from the last {0}
iterations.
This failure exit may indicate that the system does not have a zero, or
that the solution is very close to the origin
(see the method documentation ).
Otherwise, rerunning C05RD from a different starting point may avoid
the region of difficulty.", mc[3].Value);
                            else if ((key == "99991" && i == 4 && ifail == 4))
                                reason =
                                    String.Format(
        @"The iteration is not making good progress, as measured by the improvement
 from the last {0} Jacobian evaluations.
This failure exit may indicate that the system does not have a zero, or
that the solution is very close to the origin
 (see the method documentation ).
Otherwise, rerunning C05RD from a different starting point may avoid
the region of difficulty.", mc[3].Value);
                            else if ((key == "99996" && i == 4 && ifail == 14))
                                reason = String.Format("On entry, factor = {0}.\n Constraint: factor > 0.0.", mc[3].Value);
                            else if ((key == "99993" && i == 4 && ifail == 2))
                                reason = String.Format("On entry, irevcm = {0}.\n Constraint: irevcm = 0 , 1 , 2 , 3.", mc[3].Value);
                            else if ((key == "1001" && i == 4 && ifail == 13))
                                reason =
                                    String.Format(
        @"On entry, mode = {0}.
 Constraint: mode = 1 , 2.", mc[3].Value);
                        }
                        // This reverse checking of ifail and leaving error checking to the routine is used as the calls are via RCOMM
                        if (irevcm == 0)
                        {
                            communications.Warning("\n  Message \n" + reason +
                                "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                        }
                    }
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // post process array arguments
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        for (i_local_index = 0; i_local_index < n; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // Transpose back into the caller's [row, column] fjac after every
                                // call, intermediate or final.
                                fjac[i_local_index, j_local_index] = fjac_local[j_local_index, i_local_index];
                            }
                        }
                    }
                    // end. post process array arguments
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05rd";
                    communications.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05rd";
                    communications.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }

        // Options/communications class
        public class c05rdCommunications
        {
            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// This is shared across all c05rdCommunications instances, like the one in
            /// c05qdCommunications. The latest constructor call or Warning assignment wins for all
            /// of them.
            /// </summary>
            private static PrintManager.MessageLogger warning;
            internal int[] iwsav;
            internal double[] rwsav;
            internal int leniwsav = 17;
            internal int lenrwsav;
            internal int constructorparam_n;
            // constructor
            public c05rdCommunications(int n)
            {
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                //parameters used as declared array length
                this.constructorparam_n = n;
                //calculated the required sizes of adjustable arrays
                this.lenrwsav = (4 * n + 10);
                //allocate arrays to their required size
                this.iwsav = new int[leniwsav];
                this.rwsav = new double[lenrwsav];
            }

            // warning + message properties
            public PrintManager.MessageLogger Message { set { mlogger = value; } get { return mlogger; } }

            public PrintManager.MessageLogger Warning { set { warning = value; } get { return warning; } }
        }

        /// <summary>
        /// <b>c05zd<a href="CSHARP/WebHelp/accessiblerefdoc.htm#c05zdonline" target="_blank">[CSharp Example]</a></b> <em> Check user's routine which calculates a Jacobian</em>
        /// </summary>
        /// <param name="mode">On entry, <b>mode</b> must specify what action is to be taken on exit from
        /// <b>c05zd</b>.
        /// <b>mode</b> = 1
        /// The subroutine checks the rows of the Jacobian for
        /// consistency with the function evaluations.
        /// <b>mode</b> = 2 
        /// The subroutine checks the columns of the Jacobian for
        /// consistency with the function evaluations.
        /// Constraint: <b>mode</b> = 1 or 2.
        /// </param>
        /// <param name="m">On entry, <b>m</b> must specify the number of rows of the Jacobian.
        /// To allow for future expansion only the first element of the array is accessed.
        /// Constraint: if <b>mode</b> = 1, <b>m</b> &gt; 0.
        /// </param>
        /// <param name="n">On entry, <b>n</b> must specify the number of columns of the Jacobian.
        /// To allow for future expansion only the first element of the array is accessed.
        /// Constraint: if <b>mode</b> = 2, <b>n</b> &gt; 0.
        /// </param>
        /// <param name="x">the array of points passed to <b>fcn</b>.
        /// If m = 1 (n = 1), then <b>x</b> is not accessed.
        /// </param>
        /// <param name="fvec">the array of values returned by <b>fcn</b>.
        /// If m = 1 (n = 1), then <b>fvec</b> is not accessed.
        /// </param>
        /// <param name="fjac">the ( <b>m</b>, <b>n</b>) Jacobian to be checked.
        /// </param>
        /// <param name="xp">contains information for checking the test point, information
        /// that can be used later in the checking process.
        /// </param>
        /// <param name="fvecp">contains the functions evaluated at a neighbouring point.
        /// </param>
        /// <param name="err">the computed relative error in the rows or columns of the Jacobian.
        /// If m = 1 (n = 1), then <b>err</b> is not accessed.
        /// </param>
        /// <param name="ifail"><b>ifail</b> = 0 unless the method detects an error (see Section [Error Indicators and Warnings]).
        /// </param>
        public static void c05zd(int mode, int m, int n, double[] x, double[] fvec, double[,] fjac, double[] xp, double[] fvecp, double[] err, out int ifail)
        {
            ifail = 0;
            byte[] errbuf;
            int errbuf_len;
            errbuf_len = 200;
            {
                int _m_sz;
                double[,] fjac_local;
                int i_local_index, j_local_index;
                try
                {
                    // This value is passed in the native sorder slot. It keeps the row-ordering
                    // flag at 1, as the other Jacobian wrappers do.
                    _m_sz = 1;
                    // check for array parameters
                    if (fjac.Length != 0 || n != 1)
                    {
                        if (fjac.GetLength(0) < m)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (fjac.GetLength(1) < n)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                        }
                        if (m < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                        if (n < 0)
                        {
                            throw new SelteRia("Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                        }
                    }
                    // check for local arrays
                    fjac_local = new double[n, m];
                    // adjust input arrays
                    if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0)
                    {
                        for (i_local_index = 0; i_local_index < m; i_local_index++)
                        {
                            for (j_local_index = 0; j_local_index < n; j_local_index++)
                            {
                                // With m = 2 and n = 3, fjac[1,2] lands in fjac_local[2,1].
                                fjac_local[j_local_index, i_local_index] = fjac[i_local_index, j_local_index];
                            }
                        }
                    }
                    errbuf = new byte[200];
                    ifail = 1; // we need this to make sure ifail has 
                    // intialised properly by the user.

                    if (System.IntPtr.Size == 4)
                    {
                        // xp and err are output-only in the import and fvecp is input-only. The
                        // mode of the call, 1 or 2, decides which of them carry meaning.
                        C05ZDFT32(ref _m_sz, ref mode, ref m, ref n, x, fvec, fjac_local, xp, fvecp, err, errbuf, errbuf_len, ref ifail);
                    }
                    else
                    {
                        C05ZDFT64(ref _m_sz, ref mode, ref m, ref n, x, fvec, fjac_local, xp, fvecp, err, errbuf, ref ifail, errbuf_len);
                    }
                    if (ifail != 0)
                    {
                        String reason = "";
                        String method = "c05zd";
                        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
                        String errreason = encoding.GetString(errbuf);
                        System.Text.RegularExpressions.MatchCollection mc;
                        mc = System.Text.RegularExpressions.Regex.Matches(errreason, "[a-zA-Z0-9---.\\+]+");
                        //for detecting pairs of [error number],[value]
                        int i = mc.Count;
                        if (ifail == -399)
                        {
                            reason = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n" +
                            " under NAG|TalteRia for .NET in the program files menu.\n" +
                            " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                            " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        }
                        else if (i > 2)
                        {
                            String key = mc[1].Value;
                            int errornumber = int.Parse(key);
                            if ((key == "1" && i == 4 && ifail == 1))
                                reason =
                                    String.Format(
        @"On entry, mode = {0}.
 Constraint: mode = 1 , 2.", mc[3].Value);
                            else if ((key == "3" && i == 4 && ifail == 3))
                                reason =
                                    String.Format(
        @"On entry, n = {0}.
 Constraint: n >= 1.", mc[3].Value);
                            else if ((key == "2" && i == 4 && ifail == 2))
                                reason =
                                    String.Format(
        @"On entry, m = {0}.
 Constraint: m >= 1.", mc[3].Value);
                        }
                        TalteRia.PrintManager.Warning("\n  Message \n" + reason +
                            "\n    Call to    " + method + " returned with ifail = " + ifail + "\n");
                    }
                }
                catch (SelteRia e)
                {
                    ifail = e.ErrorNumber;
                    String method = "c05zd";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + method + " returned with ifail " + ifail + "\n");
                }
                catch (System.Exception e)
                {
                    ifail = -9000;
                    String method = "c05zd";
                    TalteRia.PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + method + " returned with ifail -9000, execution failed. ");
                }
            }
        }
        #endregion


        #region External Refs
        /// <summary>
        /// Each routine has a pair of imports, one per process bitness. The 32-bit form ends
        /// (errbuf, int errbuf_len, ref ifail); the 64-bit form ends (errbuf, ref ifail, long
        /// errbuf_len). Both share the entry point name.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AUFT")]
        private extern static void C05AUFT32(ref double x, ref double h, ref double eps, ref double eta, C05.C05AU_F f, C05.C05AU_FH fh, out double a, out double b, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        /// <summary>
        /// This is the 64-bit form. The buffer length is a long and follows ifail.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AUFT")]
        private extern static void C05AUFT64(ref double x, ref double h, ref double eps, ref double eta, C05.C05AU_F f, C05.C05AU_FH fh, out double a, out double b, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AVFT")]
        private extern static void C05AVFT32(ref double x, ref double fx, ref double h, ref double boundl, ref double boundu, ref double y, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AVFT")]
        private extern static void C05AVFT64(ref double x, ref double fx, ref double h, ref double boundl, ref double boundu, ref double y, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AWFT")]
        private extern static void C05AWFT32(ref double x, ref double eps, ref double eta, C05.C05AW_F f, C05.C05AW_FH fh, ref int nfmax, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AWFT")]
        private extern static void C05AWFT64(ref double x, ref double eps, ref double eta, C05.C05AW_F f, C05.C05AW_FH fh, ref int nfmax, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AXFT")]
        private extern static void C05AXFT32(ref double x, ref double fx, ref double tol, ref int ir, ref double scal, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AXFT")]
        private extern static void C05AXFT64(ref double x, ref double fx, ref double tol, ref int ir, ref double scal, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AYFT")]
        private extern static void C05AYFT32(ref double a, ref double b, ref double eps, ref double eta, C05.C05AY_F f, C05.C05AY_FH fh, out double x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AYFT")]
        private extern static void C05AYFT64(ref double a, ref double b, ref double eps, ref double eta, C05.C05AY_F f, C05.C05AY_FH fh, out double x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05AZFT")]
        private extern static void C05AZFT32(ref double x, ref double y, ref double fx, ref double tolx, ref int ir, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05AZFT")]
        private extern static void C05AZFT64(ref double x, ref double y, ref double fx, ref double tolx, ref int ir, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] c, ref int ind, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// fvec is marked Out only, so its contents on entry are not sent to the native side at the
        /// top level. The callback still sees native memory through fvec_ptr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05QBFT")]
        private extern static void C05QBFT32(C05.C05QB_FCN fcn, C05.C05QB_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05QBFT")]
        private extern static void C05QBFT64(C05.C05QB_FCN fcn, C05.C05QB_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// The first parameter is sorder, though the wrapper passes a variable named ldfjac into
        /// it. The native ldfjac slot receives lr.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05QCFT")]
        private extern static void C05QCFT32(ref int sorder, C05.C05QC_FCN fcn, C05.C05QC_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, ref int maxfev, ref int ml, ref int mu, ref double epsfcn, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, ref int nprint, out int nfev, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, [System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05QCFT")]
        private extern static void C05QCFT64(ref int sorder, C05.C05QC_FCN fcn, C05.C05QC_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, ref int maxfev, ref int ml, ref int mu, ref double epsfcn, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, ref int nprint, out int nfev, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, [System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// Every array here is In and Out. Reverse communication needs the caller's values sent in
        /// and the solver's values returned on each step.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05QDFT")]
        private extern static void C05QDFT32(ref int sorder, ref int irevcm, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, ref int ml, ref int mu, ref double epsfcn, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] fjac, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iwsav, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] rwsav, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05QDFT")]
        private extern static void C05QDFT64(ref int sorder, ref int irevcm, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] fvec, ref double xtol, ref int ml, ref int mu, ref double epsfcn, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] fjac, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iwsav, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] rwsav, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// fjac is Out only here. The native routine starts from an uninitialised view of the work
        /// array, and the wrapper copies it back afterwards.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05RBFT")]
        private extern static void C05RBFT32(ref int sorder, C05.C05RB_FCN fcn, C05.C05RB_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, ref double xtol, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05RBFT")]
        private extern static void C05RBFT64(ref int sorder, C05.C05RB_FCN fcn, C05.C05RB_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, ref double xtol, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05RCFT")]
        private extern static void C05RCFT32(ref int sorder, C05.C05RC_FCN fcn, C05.C05RC_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, ref double xtol, ref int maxfev, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, ref int nprint, out int nfev, out int njev, [System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05RCFT")]
        private extern static void C05RCFT64(ref int sorder, C05.C05RC_FCN fcn, C05.C05RC_FCNH fcnh, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.Out] double[,] fjac, ref int ldfjac, ref double xtol, ref int maxfev, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, ref int nprint, out int nfev, out int njev, [System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iuser, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] ruser, byte[] errbuf, ref int ifail, long errbuf_len);

        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05RDFT")]
        private extern static void C05RDFT32(ref int sorder, ref int irevcm, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] fjac, ref double xtol, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iwsav, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] rwsav, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05RDFT")]
        private extern static void C05RDFT64(ref int sorder, ref int irevcm, ref int n, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] x, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] fvec, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[,] fjac, ref double xtol, ref int mode, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] diag, ref double factor, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] r, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] qtf, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] int[] iwsav, [System.Runtime.InteropServices.In, System.Runtime.InteropServices.Out] double[] rwsav, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// x, fvec, fjac and fvecp go in only; xp and err come back only. Nothing written to the
        /// inputs by the native side is returned.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("DTW3A02DA.dll", EntryPoint = "C05ZDFT")]
        private extern static void C05ZDFT32(ref int sorder, ref int mode, ref int m, ref int n, [System.Runtime.InteropServices.In] double[] x, [System.Runtime.InteropServices.In] double[] fvec, [System.Runtime.InteropServices.In] double[,] fjac, [System.Runtime.InteropServices.Out] double[] xp, [System.Runtime.InteropServices.In] double[] fvecp, [System.Runtime.InteropServices.Out] double[] err, byte[] errbuf, int errbuf_len, ref int ifail);

        [System.Runtime.InteropServices.DllImport("DTW6402DA.dll", EntryPoint = "C05ZDFT")]
        private extern static void C05ZDFT64(ref int sorder, ref int mode, ref int m, ref int n, [System.Runtime.InteropServices.In] double[] x, [System.Runtime.InteropServices.In] double[] fvec, [System.Runtime.InteropServices.In] double[,] fjac, [System.Runtime.InteropServices.Out] double[] xp, [System.Runtime.InteropServices.In] double[] fvecp, [System.Runtime.InteropServices.Out] double[] err, byte[] errbuf, ref int ifail, long errbuf_len);
        #endregion

    }// class C05
}// Namespace TalteRia
