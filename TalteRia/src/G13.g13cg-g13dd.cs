using System;
using System.Text.RegularExpressions;
using System.Text;

namespace TalteRia
{
  /// <summary>
  /// Holder of methods in Chapter G13
  /// </summary>
  public static partial class G13
  {
    #region G13 main methods
    /// <summary>
    /// G13CG calculates cross-amplitude spectra between two univariate time series.
    /// </summary>
    /// 
    /// <param name="xg">
    /// The dimension of the array  xg must be at least ng.
    /// <para> The real parts of the frequency responses f(&#969;<i> j </i>) for
    /// j = 1, 2, &#8230; , &#8970;m/4&#8971; + 1 or if
    /// m is even and x(t−k) is uncorrelated with the pair (yt ; yt−1)
    /// for all k &gt; &#8970;m/2&#8971; j = 1, 2, &#8230; , &#8970;m/4&#8971;,
    /// otherwise i = 1,2,… &#8968;m/4&#8969;. The frequency responses
    /// have an interpretation in terms of the regression of yt on past x.
    /// </para>
    /// </param>
    /// <param name="yg">
    /// The dimension of the array <i>yg</i> must be at least <i>ng</i>.
    /// <para>The imaginary parts of the frequency responses f(<img
    /// src="../Images/oomega.gif" alt="&omega;"/> <sub>j</sub> )
    /// for j = 1, 2, <img src="../Images/ldots.gif"/>, <img src="../Images/lceil.gif" alt="&lceil;"/>
    /// <i>m</i>/4<img src="../Images/rceil.gif" alt="&rceil;"/> + 1 or if
    /// <i>m</i> is even and <i>x</i><sub>t−k</sub> is uncorrelated with
    /// the pair (<i>y</i><sub>t</sub> ; <i>y</i><sub>t−1</sub>) for all <i>k</i> &gt;
    /// <img src="../Images/lceil.gif"/> <i>m</i>/2<img src="../Images/rceil.gif"/>
    /// j = 1, 2, ... , <img src="../Images/lceil.gif"/> <i>m</i>/4<img src="../Images/rceil.gif"/>, otherwise i = 1,2,
    /// ... <img src="../Images/rceil.gif"/>  <i>m</i>/4<img src="../Images/rceil.gif"/>.
    /// The frequency responses have an interpretation in terms of the regression of <i>y<sub>t</sub></i> on past <i>x</i>.
    /// </para>
    /// </param>
    /// <param name="xyrg">
    /// The dimension of the array <i>xyrg</i> must be at least <i>ng</i>.
    /// <para>
    /// The real parts of the cross-spectrum estimates for the <i>m</i> values of
    /// <img src="../Images/oomega.gif"/>.
    /// </para>
    /// </param>
    /// <param name="xyig">
    /// The dimension of the array <i>xyig</i> must be at least <i>ng</i>.
    /// <para> <a name="xyig"></a>
    /// The imaginary parts of the cross-spectrum estimates for the values of
    /// <img src="../Images/oomega.gif"/>. These are defined as
    /// </para>
    /// <para>
    /// <img src="../Images/usfcg.gif"/>
    /// </para>
    /// <para>
    /// with  <i>s<sub>j</sub></i> = 1 if 1&lt;<i>j</i>&lt;<img src="../Images/lceil.gif"/><i>m</i>/2<img src="../Images/rceil.gif"/>
    /// and <i>s<sub>j</sub></i> = 2 if <i>j</i> > 1 or <i>j</i> = <img
    /// src="../Images/lceil.gif"/>  <i>m</i>/2<img src="../Images/rceil.gif"/> + 1, in order that</para>
    /// <para><img src="../Images/cgxsprime.gif"/><b>,  	</b>
    /// -st &lt; t &lt; st </para>
    /// <para>and</para>
    /// <para>
    /// <img src="../Images/wmpsubjfphisubj.gif"/>j = 1, 2, ... , m
    /// </para>
    /// </param>
    /// <param name="ng">
    /// The number of frequencies at which the gain and cross spectrum
    /// estimates have been calculated, that is approximately the sample size.
    /// <para><b>Constraint:</b> <i>ng</i> = <img  src="../Images/lceil.gif" alt="&lceil;"/>
    /// <i>m</i>/2 <img src="../Images/rceil.gif" alt="&rceil;"/> + 1.</para>
    /// </param>
    /// <param name="stats">
    /// <para>
    /// The dimension of the array <i>stats</i> must be at least 3.
    /// <b><b><b><i>stats[0]</i></b></b></b>
    /// contains the value that will be used as <i>m</i>
    /// (see Section 2) in the getting of spectral estimates. If the
    /// value is zero, no spectral estimates are wanted and so
    /// no error limits will be returned. Otherwise, there is
    /// usually a choice of <i>m</i> available between 4 and
    /// min(n/2, 1.8&radic;<i>n</i>) (see next section), with the
    /// corresponding <i>l</i> taking values between <i>n</i>/2 and 4,
    /// and both decreasing as <i>m</i> increases. The higher <i>m</i>
    /// is, the lower will be the variability of the estimates,
    /// making the error limits narrower, but then a wider (smoothed) lag
    /// window must be used to calculate the spectral estimates.
    /// The wider the lag window is, the lower the resolution of
    /// the estimates, eventually approaching a constant multiple
    /// of the overall sample value; thus a lower value of
    /// <i>m</i> is required when there is significant autocorrelation
    /// remaining after prewhitening.
    /// </para>
    /// <para>
    ///<b><b><b><i> stats[1]</i></b></b></b>
    /// the value for the standard error used to construct
    /// the error limits, or is left to be generated within
    /// the method, is specified in terms of a parameter <i>p</i> where
    /// </para>
    /// <para>
    /// <i>a</i><img src="../Images/leqslant.gif" alt="&le;" /> 1/<i>m</i>
    /// </para>
    /// <para>
    /// (If <i>a</i> = 0.01, the expected number of standard deviations outside
    /// the limits <img src="../Images/paransf.gif" alt="&plusmn;"  />
    /// 2<img src="../Images/Surd.gif" alt="&radic;" />1/<i>m</i> is approximately
    /// 1/<i>a</i> = 100.) However, usually <i>a</i> is given and 1/(<i>am</i>) is just the smallest
    /// integer not less than 2. The missing value is indicated by the value zero.
    /// If required, then the value <i>m</i> that will be used in the generating the standard
    /// error is returned in <b><b><b><i>stats[0]</i></b></b></b>; otherwise <b><i>stats[0]</i></b>
    /// should be left unaltered.
    /// </para>
    /// <para>
    /// <b><b><i>stats[2]</i></b></b>
    /// the missing value used to specify the 'interval of
    /// estimation' of spectral estimates used in constructing error
    /// estimates (see Section 2). This interval is specified in terms
    /// of a number <i>b</i> such that the core of the confidence interval
    /// for a spectral estimate is the interval from (spectral estimate)/<i>b</i>
    /// to (spectral estimate) &times; <i>b</i>, with a roughly estimated
    /// confidence factor of 0.75: in other words, a spectral estimate from a
    /// series of standard Gaussian random numbers will lie in this
    /// interval three quarters of the time. Thus the larger the
    /// value of <i>b</i>, the narrower will be the error limits. Usually,
    /// this value is given and 25/8(<i>b</i> − 1/<i>b</i>)2 is just the smallest integer not
    /// less than 2, so the missing value is indicated by the value zero.
    /// If required, then the value <i>m</i> that will be used in the generating the
    /// bounds on spectral estimates is returned in <i>stats</i>[2]; otherwise
    /// <i>stats</i>[2] should be left unaltered.
    /// </para>
    /// </param>
    /// <param name="l">
    /// The estimate of <i>l</i> that would be required to get spectral estimates using the
    /// value of <b><b><b><i>m</i></b></b></b>.
    /// </param>
    /// <param name="n">
    /// The number of input/output pairs minus 1.
    /// <para>
    /// <b>Constraint:</b> <i>n</i> <img src="../Images/doltab.gif" alt="&gt;"/> 1.
    /// </para>
    /// </param>
    /// <param name="er">
    /// The dimension of the array <i>er</i> must be at least <i>ng</i>.
    /// <b><i>er</i></b> contains the real parts of the estimates for the frequency response function
    /// defined in Section 2, in coded form: the values must be divided by
    /// 10<sup> k</sup>, where <i>k</i> is the number returned as ifail.
    /// </param>
    /// <param name="erlw">
    /// <b>erlw</b> contains the lower limits ,and <b>erup</b> the upper limits of 80% confidence intervals
    /// for the corresponding estimates in <b>er</b>, <i>rf</i> respectively , in coded form:
    /// the values need to be divided by 10<sup> k</sup>, where k is the number returned as <b>ifail</b>.
    /// If no limits were required erlw and erup are undefined.
    /// </param>
    /// <param name="erup">
    /// <b>erlw</b> contains the lower limits, and <b>erup </b>the upper limits of 80% confidence intervals
    /// for the corresponding estimates in <b>er</b>, <i>rf</i> respectively , in coded form:
    /// the values need to be divided by 10<sup> k</sup>, where k is the number returned as <i>if fail</i>.
    /// If no limits were required erlw and erup are undefined.
    /// </param>
    /// <param name="rf">
    /// The dimension of the array rf must be at least <i>ng</i>. rf contains
    /// the squared coherency estimates in coded form: the values must be divided by
    /// 10<sup> k</sup>, where <i>k</i> is the number returned as <i>ifail</i>.
    /// </param>
    /// <param name="rfse">
    /// <b> rfse</b> contains the standard error of the squared coherency estimates in coded form:
    /// the values must be divided by 10<sup> k</sup>, where <i>k</i> is the number returned as ifail.
    /// If no limits were required rfse is undefined.
    /// </param>
    /// <param name="ifail">
    /// <para>
    /// 0 unless the method detects an error (see Error Indications and
    /// Warnings).
    /// </para>
    /// </param>
    /// <exception cref="SelteRia">ifail = 1
    /// <para>On entry, <i>ng</i> = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b>
    /// <i>ng</i> <img src="../Images/doltab.gif"/> 1.</para>
    /// <para>ifail = 2</para>
    /// <para>On entry, <i>stats</i>[0] = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>stats</i>[0] &gt;= 3.0.</para>
    /// <para>ifail = 3</para>
    /// <para>On entry, <i>stats</i>[1] = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>stats</i>[1] &lt;= 1.0.</para>
    /// <para>ifail = 4</para>
    /// <para>On entry, <i>stats</i>[1] = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>stats</i>[1] &gt; 0.0.</para>
    /// <para>ifail = 5</para>
    /// <para>On entry, <i>stats</i>[2] = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>stats</i>[2] &gt;= 1.0.</para>
    /// <para>ifail = 6</para>
    /// <para>On entry, <i>n</i> = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>n</i> &gt;= 1.</para>
    /// <para>ifail = 7</para>
    /// <para>On entry, <i>ng</i> = &lt;value&gt; and <i>l</i> = &lt;value&gt;.</para>
    /// <para><b>Constraint:</b> <i>ng</i> = <i>l</i> &divide; 2 + 1.</para>
    /// <para>ifail = 99988</para>
    /// <para>
    /// l has a prime factor exceeding 19, or more than 20 prime factors
    /// (counting repetitions).
    /// </para>
    /// <para>ifail = 99989</para>
    ///<para>A calculated value of the squared coherency exceeds 1.0.</para>
    /// <para>ifail = 99990</para>
    /// <para>A univariate spectral estimate is zero.</para>
    /// <para>ifail = 99991</para>
    /// <para>A univariate spectral estimate is negative.</para>
    /// <para>ifail = 99992 </para>
    /// <para>A bivariate spectral estimate is zero.</para>
    /// </exception>
    public static void g13cg(double[] xg, double[] yg, double[] xyrg, double[] xyig, int ng, double[] stats, int l, int n, double[] er, out double erlw, out double erup, double[] rf, out double rfse, out int ifail)
    {
      // The outputs are set before the try because the catch paths return without calling native
      // code. On those paths the caller gets these zeros, plus the ifail set in the catch.
      erlw = 0;
      erup = 0;
      rfse = 0;
      ifail = 0;

      // Local Variables
      byte[] errbuf;
      int errbuf_len;
      string srname;
      String qifail;
      {
        try
        {
          #region begin generated code
          // The native side writes its diagnostic text into this fixed 200-byte buffer. errbuf_len
          // tells it the buffer's size, so the two must stay equal.
          errbuf = new byte[200];
          errbuf_len = 200;
          errbuf_len = 200;
          // ifail goes in as 1 and the native routine overwrites it through the reference. A
          // nonzero value on return is what sends control into the message block below.
          ifail = 1;
          // IntPtr.Size is 4 only in a 32-bit process. The two native entry points take errbuf_len
          // in different positions (before ifail for 32-bit, after it for 64-bit), so each call
          // must keep its own argument order.
          if (IntPtr.Size == 4)
          {
            G13CGFT32(xg, yg, xyrg, xyig, ref ng, stats, ref l, ref n, er, out erlw, out erup, rf, out rfse, errbuf, errbuf_len, ref ifail);
          }
          else
          {
            G13CGFT64(xg, yg, xyrg, xyig, ref ng, stats, ref l, ref n, er, out erlw, out erup, rf, out rfse, errbuf, ref ifail, errbuf_len);
          }

          #endregion
          if ((ifail != 0))
          {
            #region Begin error message block

            qifail = "";
            srname = "g13cg";
            ASCIIEncoding asc = new System.Text.ASCIIEncoding();
            // The whole 200 bytes are decoded, including any trailing zero bytes. Those bytes are
            // not in the regex class, so they never become tokens.
            string errtext = asc.GetString(errbuf);
            // The buffer is split into runs of letters, digits, '-', '.' and '+'. mc[1] holds the
            // record code, and mc[3] onward hold the values quoted in the message.
            MatchCollection mc = Regex.Matches(errtext, @"[a-zA-Z0-9---.\+]+");
            int matches_count = mc.Count;
            // The licence case is checked first because it needs no tokens from the buffer.
            if (ifail == -399)
              qifail = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
            else if (matches_count > 2)
            {
              string recOrValR = mc[1].Value;
              // If the second token is not numeric, int.Parse throws FormatException. The general
              // catch below then turns that into ifail -9000.
              int _recOrVal = int.Parse(recOrValR);
              // A message is chosen only when the code, the token count and ifail all agree. Any
              // other combination leaves qifail empty rather than printing the wrong text.
              if (recOrValR == "99990" && matches_count == 3 && ifail == 4) //special errors
                qifail = String.Format("A univariate spectral estimate is zero.");
              else if (recOrValR == "99991" && matches_count == 3 && ifail == 3)
                qifail = String.Format("A univariate spectral estimate is negative.");
              else if (recOrValR == "99992" && matches_count == 3 && ifail == 2)
                qifail = String.Format("A bivariate spectral estimate is zero.");
              else if (recOrValR == "99993" && matches_count == 5 && ifail == 6)
                qifail = String.Format("On entry, ng = {0} and l = {1}.\n Constraint: ng = l / 2 + 1.", mc[3].Value, mc[4].Value);
              else if (recOrValR == "99994" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, n = {0}.\n Constraint: n >= 1.", mc[3].Value);
              else if (recOrValR == "99995" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, stats[(3)-1] = {0}.\n Constraint: stats[(3)-1] >= 1.0.", mc[3].Value);
              else if (recOrValR == "99996" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, stats[(2)-1] = {0}.\n Constraint: stats[(2)-1] <= 1.0.", mc[3].Value);
              else if (recOrValR == "99988" && matches_count == 3 && ifail == 6)
                qifail = String.Format("l has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions).");
              else if (recOrValR == "99997" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, stats[(2)-1] = {0}.\n Constraint: stats[(2)-1] > 0.0.", mc[3].Value);
              else if (recOrValR == "99989" && matches_count == 3 && ifail == 5)
                qifail = String.Format("A calculated value of the squared coherency exceeds 1.0.");
              else if (recOrValR == "99998" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, stats[(1)-1] = {0}.\n Constraint: stats[(1)-1] >= 3.0.", mc[3].Value);
              else if (recOrValR == "99999" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, ng = {0}.\n Constraint: ng >= 1.", mc[3].Value);
            }
            // The warning is printed for every nonzero ifail, even when no specific text matched.
            // In that case the message body is blank.
            PrintManager.Warning("\n  Message \n" + qifail + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
            #endregion
          }
          // Returning here skips the catch blocks. On success, ifail is whatever the native
          // routine left, which is zero.
          return;
        }
        catch (SelteRia _ex)
        {
          // Exceptions raised in this wrapper carry their own number, such as -1000 or -4000. That
          // number is reported as ifail.
          ifail = _ex.ErrorNumber;
          srname = "g13cg";
          PrintManager.Warning("\n  Message : " + _ex.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
        }
        catch (Exception _ex)
        {
          // Any other exception is collapsed to -9000, so the caller cannot tell its kind from
          // ifail alone.
          ifail = -9000;
          srname = "g13cg";
          PrintManager.Warning("\n  Message : " + _ex.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. " + "");
        }
      }
    }

    /// <summary>
    /// Wrapper around the native multivariate ARMA maximum-likelihood fit. Every 2-D array is
    /// transposed into a scratch copy before the call and transposed back after it. The native code
    /// sees the swapped index order, and the caller keeps row-first indexing.
    /// </summary>
    public static void g13dd(int k, int n, int ip, int iq, bool mean, double[] par, double[,] qq, double[,] w, bool[] parhld, bool exact, int iprint, double cgetol, int maxcal, int ishow, out int niter, out double rlogl, double[,] v, double[] g, double[,] cm, out int ifail)
    {
      niter = 0;
      rlogl = 0;
      ifail = 0;

      byte[] errbuf;
      int errbuf_len, irevcm, j, i, irqf, ldcm;
      int[] parhld_boolean_int_array;
      double[,] qq1, w1, v1, cm1;
      int i1, j1, j2, i2, i3, i5;
      int sorder, npar;
      string srname;

      String qifail;

      {
        try
        {
          errbuf = new byte[200];
          errbuf_len = 200;
          errbuf_len = 200;
          // irevcm and sorder are passed by reference with these fixed starting values on every
          // call.
          irevcm = 6;
          sorder = 1;
          // npar is taken from par, so par's length defines the parameter count used for g, cm and
          // ldcm.
          npar = par.GetLength(0);
          if (par.GetLength(0) != npar || parhld.GetLength(0) != npar || g.GetLength(0) != npar || cm.GetLength(0) != npar || cm.GetLength(1) != npar) throw new SelteRia("The array lengths are not the same for arrays  PAR PARHLD G CM CM ", -1000);
          // qq is k by k, so its leading dimension irqf equals k. The same irqf also sizes the
          // second index of w1 and v1.
          irqf = k;
          ldcm = npar;
          // The native interface takes flags as integers, so mean, exact and parhld are converted
          // first.
          j = MelraFen.getIntValFromBool(mean);
          j1 = MelraFen.getIntValFromBool(exact);
          parhld_boolean_int_array = MelraFen.getIntArrayFromBoolArray(parhld);
          // The size checks are skipped only when qq is empty and k is 1. Any other empty or short
          // qq is rejected with -4000 before native code runs.
          if (qq.Length != 0 || k != 1)
          {
            if (qq.GetLength(0) < irqf)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (qq.GetLength(1) < k)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (irqf < 0)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (k < 0)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          // The copy is transposed: qq1[j2, i1] = qq[i1, j2]. For example, with k = 2, qq[0, 1]
          // lands in qq1[1, 0].
          qq1 = new double[k, irqf];
          // If qq has a zero dimension, nothing is copied and qq1 is passed as all zeros.
          if (qq.GetLength(0) > 0 && qq.GetLength(1) > 0)
          {
            for (i1 = 0; i1 < irqf; i1++)
            {
              for (j2 = 0; j2 < k; j2++)
              {
                qq1[j2, i1] = qq[i1, j2];
              }
            }
          }
          if (w.Length != 0 || n != 1)
          {
            if (w.GetLength(0) < irqf)
              throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (w.GetLength(1) < n)
              throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (irqf < 0)
              throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (n < 0)
              throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          // w1 is allocated as [n, irqf], swapping the caller's [irqf, n] layout. With k = 2 and n
          // = 3, w[1, 2] is copied to w1[2, 1].
          w1 = new double[n, irqf];
          if (w.GetLength(0) > 0 && w.GetLength(1) > 0)
          {
            for (i3 = 0; i3 < irqf; i3++)
            {
              for (i5 = 0; i5 < n; i5++)
              {
                w1[i5, i3] = w[i3, i5];
              }
            }
          }
          if (n < 0)
            throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          if (irqf < 0)
            throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          if (npar < 0)
            throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
          if (ldcm < 0)
            throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          // v1 and cm1 are output buffers, so they are allocated without copying anything in.
          // Their contents come only from the native call.
          v1 = new double[n, irqf];
          // ldcm equals npar, so cm1 is square, npar by npar.
          cm1 = new double[npar, ldcm];
          ifail = 1;
          if (IntPtr.Size == 4)
          {
            // PrintManager.Message and the print delegate let the native routine report progress
            // while it iterates. Which delegate object is passed depends on the pointer size,
            // matching the call's bitness.
            G13DDFT32(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref k, ref n, ref ip, ref iq, ref j, par, ref npar, qq1, ref irqf, w1, parhld_boolean_int_array, ref j1, ref iprint, ref cgetol, ref maxcal, ref ishow, ref irevcm, out niter, out rlogl, v1, g, cm1, ref ldcm, errbuf, errbuf_len, ref ifail);
          }
          else
          {
            G13DDFT64(ref sorder, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref k, ref n, ref ip, ref iq, ref j, par, ref npar, qq1, ref irqf, w1, parhld_boolean_int_array, ref j1, ref iprint, ref cgetol, ref maxcal, ref ishow, ref irevcm, out niter, out rlogl, v1, g, cm1, ref ldcm, errbuf, ref ifail, errbuf_len);
          }
          if ((ifail != 0))
          {
            #region Begin error message block

            qifail = "";
            srname = "g13dd";
            ASCIIEncoding asc = new System.Text.ASCIIEncoding();
            string errtext = asc.GetString(errbuf);
            MatchCollection mc = Regex.Matches(errtext, @"[a-zA-Z0-9---.\+]+");
            int matches_count = mc.Count;
            // The licence failure is recognised by ifail alone, before any tokens are read.
            if (ifail == -399)
              qifail = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
            else if (matches_count > 2)
            {
              string recOrValR = mc[1].Value;
              int _recOrVal = int.Parse(recOrValR);
              // For input errors (ifail 1), the record codes map to the argument constraint that
              // failed. The token count checked is the number of values quoted in that message
              // plus three.
              if (recOrValR == "1010" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, k = {0}.\n Constraint: k >= 1.", mc[3].Value);
              else if (recOrValR == "1011" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, dimension of array par = {0}.\n Constraint: dimension of array par >= 0.", mc[3].Value);
              else if (recOrValR == "1012" && matches_count == 6 && ifail == 1)
                qifail = String.Format("On entry, n = {0}, k = {1} and\n dimension of array par = {2}.\n Constraint: n* k > dimension of array par + k*( k + 1) / 2.", mc[3].Value, mc[4].Value, mc[5].Value);
              else if (recOrValR == "1013" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mc[3].Value);
              else if (recOrValR == "1014" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, iq = {0}.\n Constraint: iq >= 0.", mc[3].Value);
              else if (recOrValR == "1015" && matches_count == 3 && ifail == 1)
                qifail = String.Format("On entry, ip = 0 and iq = 0.");
              else if (recOrValR == "1016" && matches_count == 5 && ifail == 1)
                qifail = String.Format("On entry, dimension of array par = {0}.\n Constraint: dimension of array par = {1}.", mc[3].Value, mc[4].Value);
              else if (recOrValR == "1017" && matches_count == 5 && ifail == 1)
                qifail = String.Format("On entry, first dimension of array qq = {0} and k = {1}.\n Constraint: first dimension of array qq >= k.", mc[3].Value, mc[4].Value);
              else if (recOrValR == "1018" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, maxcal = {0}.\n Constraint: maxcal >= 1.", mc[3].Value);
              else if (recOrValR == "1019" && matches_count == 4 && ifail == 1)
                qifail = String.Format("On entry, ishow = {0}.\n Constraint: 0 <= ishow <= 2.", mc[3].Value);
              else if (recOrValR == "1020" && matches_count == 5 && ifail == 1)
                qifail = String.Format("On entry, first dimension of array cm = {0} and dimension of array par = {1}.\n Constraint: first dimension of array cm >= dimension of array par.", mc[3].Value, mc[4].Value);
              else if (recOrValR == "1101" && matches_count == 3 && ifail == 2)
                qifail = String.Format("The initial estimate of Sigma is not positive definite.\nTo proceed, you must try a different starting point.");
              else if (recOrValR == "1102" && matches_count == 3 && ifail == 2)
                qifail = String.Format("The initial AR parameter estimates are outside the stationarity region.\n To proceed, you must try a different starting point.");
              else if (recOrValR == "1103" && matches_count == 3 && ifail == 2)
                qifail = String.Format("The initial MA parameter estimates are outside the invertibility region.\nTo proceed, you must try a different starting point.");
              else if (recOrValR == "1104" && matches_count == 3 && ifail == 2)
                qifail = String.Format("The starting point is too close to the boundary of the admissibility region.");
              else if (recOrValR == "1201" && matches_count == 3 && ifail == 3)
                qifail = String.Format("The method cannot compute a sufficiently accurate\nestimate of the gradient vector at the user-supplied starting point.\nThis usually occurs if either the initial\nparameter estimates are very close to the ML parameter\nestimates, or you have supplied a very poor estimate of\n Sigma , or the starting point is very close to the boundary\nof the stationarity or invertibility region. To proceed,\nyou must try a different starting point.");
              else if (recOrValR == "1301" && matches_count == 3 && ifail == 4)
                qifail = String.Format("There have been maxcal log-likelihood evaluations made in the method .\n See the method document for further details.");
              else if (recOrValR == "1401" && matches_count == 3 && ifail == 5)
                qifail = String.Format("The conditions for a solution have not all been met,\nbut a point at which the log-likelihood took a larger\nvalue could not be found.\n See the method document for further details.");
              else if (recOrValR == "1501" && matches_count == 3 && ifail == 6)
                qifail = String.Format("The ML solution is so close to the boundary of either\nthe stationarity region or the invertibility region that\nG13DD cannot evaluate the Hessian\nmatrix. The elements of cm are set to zero, as are\nthe elements of g. All other output quantities are correct.");
              else if (recOrValR == "1601" && matches_count == 3 && ifail == 7)
                qifail = String.Format("An estimate of the second derivative matrix and\nthe gradient vector at the solution point was computed.\nEither the Hessian matrix was found to be too\nill-conditioned to be evaluated accurately or the gradient\nvector could not be computed to an acceptable degree\nof accuracy. The elements of cm are set to zero,\nas are the elements of g. All other output quantities are correct.");
              else if (recOrValR == "1701" && matches_count == 3 && ifail == 8)
                qifail = String.Format("The second-derivative matrix at the solution point is not positive definite.\nThe elements of cm are set to zero.\nAll other output quantities are correct.");
              else if (matches_count == 3 && ifail == -999)
                qifail = String.Format("Dynamic memory allocation failed.");
            }
            PrintManager.Warning("\n  Message \n" + qifail + "\n    Call to    " + srname + " returned with ifail = " + ifail + "\n");
            #endregion
          }
          // The qq checks are repeated after the call because qq1 is copied back into qq. They run
          // even when ifail is nonzero, so partial results still reach the caller.
          if (qq.Length != 0 || k != 1)
          {
            if (qq.GetLength(0) < irqf)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (qq.GetLength(1) < k)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (irqf < 0)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (k < 0)
              throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          // The reverse transpose restores the caller's layout, qq[i2, i] = qq1[i, i2], so any
          // change made by the native code to qq1 becomes visible in qq.
          if (qq.GetLength(0) > 0 && qq.GetLength(1) > 0)
          {
            for (i2 = 0; i2 < irqf; i2++)
            {
              for (i = 0; i < k; i++)
              {
                qq[i2, i] = qq1[i, i2];
              }
            }
          }
          // v must be at least irqf by n to receive the results. A short v throws -4000 here,
          // after the native call has already finished.
          if (v.Length != 0 || n != 1)
          {
            if (v.GetLength(0) < irqf)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (v.GetLength(1) < n)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (irqf < 0)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (n < 0)
              throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          // v gets v1 transposed back, v[i1, i5] = v1[i5, i1]. An empty v receives nothing.
          if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
          {
            for (i1 = 0; i1 < irqf; i1++)
            {
              for (i5 = 0; i5 < n; i5++)
              {
                v[i1, i5] = v1[i5, i1];
              }
            }
          }
          // cm is checked against ldcm rows and npar columns. Because ldcm equals npar, cm must be
          // at least npar by npar.
          if (cm.Length != 0 || npar != 1)
          {
            if (cm.GetLength(0) < ldcm)
              throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (cm.GetLength(1) < npar)
              throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
            if (ldcm < 0)
              throw new SelteRia("Invalid dimension for array cm : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
            if (npar < 0)
              throw new SelteRia("Invalid dimension for array cm : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
          }
          // cm is filled from cm1 by transposing, cm[i2, i3] = cm1[i3, i2], so the caller reads it
          // in row-first order.
          if (cm.GetLength(0) > 0 && cm.GetLength(1) > 0)
          {
            for (i2 = 0; i2 < ldcm; i2++)
            {
              for (i3 = 0; i3 < npar; i3++)
              {
                cm[i2, i3] = cm1[i3, i2];
              }
            }
          }
          // This return is reached only when no wrapper exception was thrown. Native errors are
          // reported through ifail and the warning, not through an exception.
          return;
        }
        catch (SelteRia _ex)
        {
          // A dimension failure after the call still lands here. Arrays copied back before the
          // failing check keep their new contents.
          ifail = _ex.ErrorNumber;
          srname = "g13dd";
          PrintManager.Warning("\n  Message : " + _ex.Message + "\n   Call to   " + srname + " returned with ifail " + ifail + "\n");
        }
        catch (Exception _ex)
        {
          // Any other exception, including a bad parse of the error buffer, is reported as -9000.
          ifail = -9000;
          srname = "g13dd";
          PrintManager.Warning("\n  Message : " + _ex.Message + "\n    Call to   " + srname + " returned with ifail -9000, execution failed. " + "");
        }
      }
    }


    #endregion
  }
}
