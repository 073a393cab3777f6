using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace TalteRia
{
  #region Class:   G01  : Simple calculations on statistical data

  ///<summary>
  /// G01 Contents<br/>
  ///===============<br/>
  /// 
  /// g01ed :: Computes the upper or lower tail probability for the F distribution.<br/>
  /// g01ee :: Computes the probability density function, the lower and upper tail probabilities for the gamma distribution.<br/>
  /// g01ef :: Computes the upper or lower tail probabilities and the probability density function for the beta distribution.<br/>
  /// g01em :: Computes the upper and lower tail probabilities for a range of values from the negative binomial distribution.<br/>
  /// g01ep :: Computes probabilities for the largest and/or smallest order statistics in one-sided or two-sided Smirnov goodness-of-fit tests using the method of Pomeranz.<br/>
  /// g01er :: Computes the probability associated with a normal distribution.<br/>
  /// g01et :: Returns the value of z for the probability associated with a normal distribution.<br/>
  /// g01eu :: Computes the probability associated with a normal distribution.<br/>
  /// g01ey :: Computes the lower tail probability for the double exponential distribution.<br/>
  /// g01ez :: Computes the lower tail probability for the one-sample Kolmogorov-Smirnov distribution, D, with a finite number of observations or for the two-sample Kolmogorov-Smirnov distribution with equal sample sizes.<br/>
  /// g01fa :: Computes the deviate associated with a lower tail probability p of the Student's t-distribution with a specified degree of freedom.<br/>
  ///</summary>

  public static partial class G01
  {

    #region Public Methods

    #region Method: g01ed ::  Computes the upper or lower tail probability for the F distribution.

    /// <summary>
    /// G01EDF computes the upper or lower tail probability for the F distribution with real 
    /// degrees of freedom.
    /// The routine uses the method described by Lau (1980).
    /// </summary>
    /// <param name="tail">
    /// Indicates which tail the probability is to be computed from.
    /// </param>
    /// <param name="f">The deviate, x</param>
    /// <param name="df1">degrees of freedom.</param>
    /// <param name="df2">degrees of freedom.</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 Value supplied for tail not understood.</para>
    /// <para>ifail = 2 f less than 0.0</para>
    /// <para>ifail = 3 df1 less than or equal to 0.0 or df2 less than or equal to 0.0.</para>
    /// <para>ifail = 4 No result is returned because the probability is judged too close to 0.0</para>
    /// </param>
    /// <returns>p, the lower or upper tail probability from the F distribution.</returns>
    public static double g01ed(string tail, double f, double df1, double df2, out int ifail)
    {
      // Stays 0.0 unless the engine call returns, so every failure path that throws returns 0.0.
      double retvalue = 0.0;
      // ifail is assigned before the try block so the out parameter is definitely set even if an
      // exception is thrown before the engine call.
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // Receives the engine's message text on failure; its length is passed alongside so the
        // engine knows how many bytes it may write.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // An empty tail becomes a single space, so the engine still gets one character and reports
        // it through its own tail check rather than this code throwing on Substring.
        if (tail.Length == 0)
        {
          tail = " ";
        }
        else
        {
          // Only one character is sent to the engine, so "lower" and "l" behave the same.
          tail = tail.Substring(0, 1).ToUpper();  // use the first character only, and make it upper case.
        }

        byte[] tailarray1 = new byte[1];
        // The tail is marshalled as a fixed one-byte array because the engine takes a character
        // argument whose length is passed separately as taillen.
        byte[] tailarray2 = MelraFen.GetByteArrayFromString(tail, 1, tailarray1);
        const int taillen = 1;
        // ifail is passed by reference, so the value here is what the engine sees on entry; the
        // engine overwrites it with the status on return.
        ifail = 1;
        // IntPtr.Size is 4 only in a 32-bit process. The two entry points take the same values in
        // a different order: the 32-bit one passes each length right after its array, the 64-bit
        // one passes ifail before the lengths and puts the lengths last. Keep each argument list
        // in the order its entry point declares.
        if (System.IntPtr.Size == 4)
          retvalue = G01EDFT32(tailarray2, taillen, ref f, ref df1, ref df2, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EDFT64(tailarray2, ref f, ref df1, ref df2, buffer, ref ifail, taillen, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ed";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          // The whole 200-byte buffer is decoded, including any unused tail bytes; the regex below
          // only picks out runs of letters, digits, '-', '.' and '+', so padding between tokens is
          // ignored.
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          // The licence code is checked first because it does not depend on the message layout in
          // the buffer.
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            // The error code is taken as the second token; the first and third tokens are never
            // read.
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // A message is chosen only when the code, the token count and ifail all agree. With
            // three tokens the message carries no values; with four, token 3 holds one value; with
            // five, tokens 3 and 4 hold two. Any other combination leaves msg empty, and the
            // warning is still printed.
            if (errorcode == "99996" && numberofitems == 3 && ifail == 4)
            {
              msg = string.Format("The probability is too close to 0.0 or 1.0.\n" +
                                  " f is too far out into the tails for the probability to be evaluated exactly.\n" +
                                  "The result tends to approach 1.0 if f is large, or 0.0 if f is small.\n" +
                                  "The result returned is a good approximation to the required solution.");
            }
            else if (errorcode == "99998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, f = {0}.\n Constraint: f >= 0.0.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 5 && ifail == 3)
            {
              msg = string.Format("On entry, df1 = {0} and df2 = {1}.\n Constraint: df1 > 0.0 and df2 > 0.0.", items[3].Value, items[4].Value);
            }
            else if (errorcode == "99997" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, tail is not valid: tail = '{0}'.", items[3].Value);
            }
            else if (numberofitems == 3 && ifail == -999)
            {
              msg = string.Format("Dynamic memory allocation failed.");
            }  
          }
          // The warning is printed for every nonzero ifail, including cases where the engine still
          // returned an approximate result.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // Any managed exception, from marshalling, a missing engine library or parsing the
        // message, is reported as -9000 so callers can tell it apart from engine codes.
        ifail = -9000;
        string name = "g01ed";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }

    #endregion  Method: g01ed ::  Computes the upper or lower tail probability for the F distribution.




    #region Method: g01ee ::  Computes the probability density function, the lower and upper tail probabilities for the gamma distribution.

    /// <summary>
    /// G01EEF computes the probability density function, P(X = x), the lower tail 
    /// probability P(X < x) and the upper tail probability P(X > x) for the gamma 
    /// distribution. 
    /// </summary>
    /// <param name="x">the value of the variable x.</param>
    /// <param name="a">a, the value of the shape parameter of the gamma distribution.</param>
    /// <param name="b">b, the value of the scale parameter of the gamma distribution.</param>
    /// <param name="tol">
    /// The accuracy required when the algorithm decides whether to
    /// use an asymptotic method for large values of a and b.</param>
    /// <param name="p">The lower tail probability.</param>
    /// <param name="q">The upper tail probability.</param>
    /// <param name="pdf">The probability density function, P(X = x).</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 11 the value of x is less than 0.</para>
    /// <para>ifail = 12 the value of x is greater than 1.</para>
    /// <para>ifail = 21 the value of a is less than or equal to 0.</para>
    /// <para>ifail = 31 the value of b is less than or equal to 0.</para>
    /// </param>
    public static void g01ee(double x, double a, double b, double tol, out double p, out double q, out double pdf, out int ifail)
    {
      // All out parameters get defaults before the try block, so they hold 0.0 if the call throws.
      p = 0.0;
      q = 0.0;
      pdf = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // Receives the engine's message text; bufferlen tells the engine how many bytes it may
        // write.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference; this is the value the engine sees on entry and it is
        // replaced by the returned status.
        ifail = 1;
        // The 32-bit entry point passes bufferlen right after the buffer, and the 64-bit one
        // passes it last, after ifail. The two orders are not interchangeable.
        if (System.IntPtr.Size == 4)
          G01EEFT32(ref x, ref a, ref b, out p, out q, out pdf, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          G01EEFT64(ref x, ref a, ref b, out p, out q, out pdf, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ee";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          // Splits the message into tokens of letters, digits, '-', '.' and '+'; padding bytes
          // separate tokens.
          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          // The licence code is handled before the token layout is examined.
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // The codes for this routine match ifail itself, and each branch also requires the
            // exact token count. For example, code "21" with five tokens reports a from token 3
            // and b from token 4.
            if (errorcode == "11" && numberofitems == 4 && ifail == 11)
            {
              msg = string.Format("On entry, x = {0}.\n Constraint: x >= 0.0.", items[3].Value);
            }
            else if (errorcode == "12" && numberofitems == 4 && ifail == 12)
            {
              msg = string.Format("On entry, x = {0}.\n Constraint: x <= 1.0.", items[3].Value);
            }
            else if (errorcode == "21" && numberofitems == 5 && ifail == 21)
            {
              msg = string.Format("On entry, a = {0} and b = {1}.\n Constraint: a > 0.0.", items[3].Value, items[4].Value);
            }
            else if (errorcode == "31" && numberofitems == 5 && ifail == 31)
            {
              msg = string.Format("On entry, a = {0} and b = {1}.\n Constraint: b > 0.0.", items[3].Value, items[4].Value);
            }
            else if (numberofitems == 3 && ifail == -999)
            {
              msg = string.Format("Dynamic memory allocation failed.");
            }
          }
          // Printed for every nonzero ifail; msg is empty when no branch above matched.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception. p, q and pdf keep whatever values they had when it was
        // thrown.
        ifail = -9000;
        string name = "g01ee";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion  Method: g01ee ::  Computes the probability density function, the lower and upper tail probabilities for the gamma distribution.




    #region Method: g01ef ::  Computes the upper or lower tail probabilities and the probability density function for the beta distribution.

    /// <summary>
    /// G01EFF computes the upper or lower tail probabilities and the 
    /// probability density function P(X = x) for the beta distribution.
    /// </summary>
    /// <param name="tail">indicates which tail probabilities are to be computed.</param>
    /// <param name="g">the deviate, g.</param>
    /// <param name="a">stricly positive – the parameter, a </param>
    /// <param name="b">stricly positive – the parameter, b</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 tail is an invalid character.</para>
    /// <para>ifail = 2 the value of g is less than 0.</para>
    /// <para>ifail = 3 the value of a or b is less than or equal to 0.</para>
    /// <para>ifail = 4 the number of terms required by the series expansions exceeded 10000.</para>
    /// </param>
    /// <returns>p, the lower or upper tail probability from the beta distribution.</returns>
    public static double g01ef(string tail, double g, double a, double b, out int ifail)
    {
      // Returned unchanged as 0.0 if anything throws before the engine returns.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // An empty tail becomes a space, so the engine reports an invalid tail instead of
        // Substring throwing.
        if (tail.Length == 0)
        {
          tail = " ";
        }
        else
        {
          // Only the first character is sent, in upper case.
          tail = tail.Substring(0, 1).ToUpper();  // use the first character only, and make it upper case.
        }

        byte[] tailarray1 = new byte[1];
        byte[] tailarray2 = MelraFen.GetByteArrayFromString(tail, 1, tailarray1);
        const int taillen = 1;
        // ifail is the entry value seen by the engine and is overwritten with the status.
        ifail = 1;
        // The argument orders differ: the 32-bit entry point passes taillen right after the tail
        // array and bufferlen after the buffer, while the 64-bit one passes both lengths at the
        // end, after ifail.
        if (System.IntPtr.Size == 4)
          retvalue = G01EFFT32(tailarray2, taillen, ref g, ref a, ref b, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EFFT64(tailarray2, ref g, ref a, ref b, buffer, ref ifail, taillen, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ef";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          // Tokenizes the decoded message; token 1 is the code, and token 3 onward holds the
          // values.
          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // Code "99996" with ifail 4 is a non-convergence report, and the returned probability
            // is still used by the caller. Token 3 is the iteration count.
            if (errorcode == "99996" && numberofitems == 4 && ifail == 4)
            {
              msg = string.Format("The algorithm has failed to converge in {0} iterations.\n" +
                                  "The probability returned should be a reasonable approximation to\n" +
                                  "the solution.", items[3].Value);
            }
            else if (errorcode == "99997" && numberofitems == 5 && ifail == 3)
            {
              msg = string.Format("On entry, a = {0} and b = {1}.\n Constraint: a > 0.0 and b > 0.0.", items[3].Value, items[4].Value);
            }
            else if (errorcode == "99998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, g = {0}.\n Constraint: g >= 0.0.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, tail is not valid: tail = '{0}'.", items[3].Value);
            }
          }
          // Printed for every nonzero ifail, with an empty message when the code and token count
          // did not match a known case.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception, not an engine status.
        ifail = -9000;
        string name = "g01ef";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01ef ::  Computes the upper or lower tail probabilities and the probability density function for the beta distribution.




    #region Method: g01em ::  Computes the upper and lower tail probabilities for a range of values from the negative binomial distribution.

    /// <summary>
    /// G01EMF evaluates the probability associated with the argument q 
    /// for the parameters v and ir.
    /// </summary>
    /// <param name="q">The argument for which the probabilities are   required.</param>
    /// <param name="v">The parameter,</param>
    /// <param name="ir">Determines the required output in arrays pl and pu.</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 On entry, q &lt;= 0.0, ir &lt; 2 or v &lt; 1.0.</para>
    /// <para>ifail = 2 There is some doubt as to whether full accuracy has been achieved.</para>
    /// </param>
    /// <returns>p, the probability.</returns>
    public static double g01em(double q, double v, int ir, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here on failure, up to bufferlen bytes.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference as both input and output of the engine call.
        ifail = 1;
        // The 32-bit entry point passes bufferlen right after the buffer, and the 64-bit one
        // passes it last. Keep each order matched to its declaration.
        if (System.IntPtr.Size == 4)
          retvalue = G01EMFT32(ref q, ref v, ref ir, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EMFT64(ref q, ref v, ref ir, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01em";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          // Splits the message into tokens; token 1 is the code.
          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // ifail 1 covers three different argument checks, so the error code, not ifail,
            // decides which of q, ir or v is reported.
            if (errorcode == "99996" && numberofitems == 3 && ifail == 2)
            {
              msg = string.Format("Warning – There is some doubt as to whether\n" +
                          "full accuracy has been achieved.");
            }
            else if (errorcode == "99997" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, q = {0}.\n Constraint: q > 0.0.", items[3].Value);
            }
            else if (errorcode == "99998" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, ir = {0}.\n Constraint: ir >= 2.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, v = {0}.\n Constraint: v >= 1.0.", items[3].Value);
            }
          }
          // Also printed for ifail 2, where a value is returned but its accuracy is in doubt.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01em";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01em ::  Computes the upper and lower tail probabilities for a range of values from the negative binomial distribution.




    #region Method: g01ep ::  Computes probabilities for the largest and/or smallest order statistics in one-sided or two-sided Smirnov goodness-of-fit tests using the method of Pomeranz.

    /// <summary>
    /// G01EPF evaluates the probabilities of the immediate lower and upper bounds to the corresponding
    /// order statistics in one-sided or two-sided Smirnov statistics (SIAM Journal on Applied Mathematics (1974) 26 117–122).
    /// The parameter ip (IP) indicates the number of significant digits needed in the calculated result.
    /// </summary>
    /// <param name="n">In the call, n indicates the size of the problem. </param>
    /// <param name="ip">The parameter,</param>
    /// <param name="d">The expression, (a + i/n) or (a − i/n).</param>
    /// <param name="pdl">P(Dn < d).</param>
    /// <param name="pdu">P(Dn ≥ d).</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 ip is less than 1 or n is less than or equal to ip</para>
    /// <para>ifail = 2 d &lt; 0.0.</para>
    /// </param>
    public static void g01ep(int n, int ip, double d, out double pdl, out double pdu, out int ifail)
    {
      // Both out parameters are set before the try block, so they are 0.0 if the method throws
      // before the engine call.
      pdl = 0.0;
      pdu = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here, limited by bufferlen.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // Checked before the allocation below, which would otherwise fail on a negative length.
        // The exception thrown here is caught by the general handler, so the caller sees ifail
        // -9000, not -8000.
        if (n < 0)
        {
          throw new SelteRia("The expression n evaluates to a negative value", -8000);
        }
        // A work array of n doubles is handed to the engine; n = 0 gives an empty array, and the
        // engine's own n > ip check then reports it.
        double[] rv = new double[n];

        // ifail is the entry value seen by the engine and is replaced by the status.
        ifail = 1;
        // The 32-bit entry point passes bufferlen after the buffer, and the 64-bit one passes it
        // after ifail.
        if (System.IntPtr.Size == 4)
          G01EPFT32(ref n, ref ip, ref d, out pdl, out pdu, rv, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          G01EPFT64(ref n, ref ip, ref d, out pdl, out pdu, rv, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ep";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // ifail 1 covers two argument checks, so the code decides whether ip alone or both n
            // and ip are reported; the latter needs five tokens.
            if (errorcode == "99997" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, d = {0}.\n Constraint: d >= 0.0.", items[3].Value);
            }
            else if (errorcode == "99998" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, ip = {0}.\n Constraint: ip >= 1.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 5 && ifail == 1)
            {
              msg = string.Format("On entry, n = {0} and ip = {1}.\n Constraint: n > ip.", items[3].Value, items[4].Value);
            }
          }
          // Printed for every nonzero ifail, with an empty message when no known layout matched.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01ep";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion  Method: g01ep ::  Computes probabilities for the largest and/or smallest order statistics in one-sided or two-sided Smirnov goodness-of-fit tests using the method of Pomeranz.




    #region Method: g01er ::  Computes the probability associated with a normal distribution.

    /// <summary>
    /// G01ERF returns the value Φ (t) for the Normal (0,1) distribution, that is the probability that a random variable distributed as a Normal (0,1) distribution is less than t.
    /// </summary>
    /// <param name="t">The argument for which Φ (t) is required.</param>
    /// <param name="vk">Determines the required accuracy of the P(IFAIL = 0).</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 vk < 0.0.</para>
    /// </param>
    /// <returns>The probability Φ (t)</returns>
    public static double g01er(double t, double vk, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here, up to bufferlen bytes.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference and is overwritten by the engine's status.
        ifail = 1;
        // The argument order differs by bitness; bufferlen comes last in the 64-bit call.
        if (System.IntPtr.Size == 4)
          retvalue = G01ERFT32(ref t, ref vk, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01ERFT64(ref t, ref vk, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01er";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // The only recognized failure is a negative vk, reported from token 3.
            if (errorcode == "99999" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, vk = {0}.\n Constraint: vk >= 0.0.", items[3].Value);
            }
          }
          // Printed for every nonzero ifail.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01er";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01er ::  Computes the probability associated with a normal distribution.





    #region Method: g01et ::  Returns the value of z for the probability associated with a normal distribution.

    /// <summary>
    /// G01ETF returns Φ -1(pz) that is the deviate associated with the probability pz of the Normal (0,1) distribution.
    /// </summary>
    /// <param name="x">The argument for which Φ-1(pz) is required.</param>
    /// <returns>The value of the normal deviate Φ -1 (pz)</returns>
    public static double g01et(double x)
    {
      // This routine has no status output, so a failed call can only be seen as the warning plus a
      // return value of 0.0, which is also a valid deviate.
      double retvalue = 0.0;

      try
      {
        // Both entry points take only x, so the 32- and 64-bit calls differ only in the function
        // called.
        if (System.IntPtr.Size == 4)
          retvalue = G01ETFT32(ref x);  // 32 bit .NET
        else
          retvalue = G01ETFT64(ref x);   // 64 bit .NET

      }
      catch (Exception e)
      {
        // No status code is set here because this method has none to return.
        string name = "g01et";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + ", execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01et ::  Returns the value of z for the probability associated with a normal distribution.




    #region Method: g01eu ::  Computes the probability associated with a normal distribution.

    /// <summary>
    /// G01EUF returns the value of the distribution function Φ (x), for the Normal (0, 1) distribution, that is the probability that a random variable distributed as a Normal (0, 1) distribution is less than x,  
    /// to as p suitable for the accurate computation of normally distributed probabilities in the tail of the distribution.
    /// </summary>
    /// <param name="x">The argument for which Φ (x) is required.</param>
    /// <param name="rcomm">
    /// Length 8. Must be unchanged since the last call to G01EVF or G01EWF. Contains information required by G01EUF concerning the accuracy to which Φ(x) is required and the values c0 to c6 used in the evaluation of the argument y.
    /// </param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 Either the initialization method has not been called prior to the first call of this method or a communication array has become corrupted.</para>
    /// </param>
    /// <returns>The probability Φ (x)</returns>
    public static double g01eu(double x, double[] rcomm, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here, up to bufferlen bytes.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference and is overwritten by the engine's status.
        ifail = 1;
        // rcomm is passed to the engine as it is, with no length check here. It must be the array
        // prepared by the initialization routine and left unchanged since then; otherwise the
        // engine reports ifail 1.
        if (System.IntPtr.Size == 4)
          retvalue = G01EUFT32(ref x, rcomm, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EUFT64(ref x, rcomm, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01eu";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // The code "1" matches ifail 1, meaning rcomm was not initialized or has changed since
            // initialization.
            if (errorcode == "1" && numberofitems == 3 && ifail == 1)
            {
              msg = string.Format("Either the initialization method has not been called prior\nto the first call of this method or\na communication array has become corrupted.");
            }
          }
          // Printed for every nonzero ifail.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (SelteRia e)
      {
        // A SelteRia carries its own code, which is passed through as ifail; this handler must
        // stay before the general one, or it would never be reached.
        ifail = e.ErrorNumber;
        string name = "g01eu";
        PrintManager.Warning("\n  Message : " + e.Message + "\n" + "   Call to   " + name + " returned with ifail " + ifail + "\n");
      }
      catch (Exception e)
      {
        // Any other managed exception is reported as -9000.
        ifail = -9000;
        string name = "g01eu";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01eu ::  Computes the probability associated with a normal distribution.





    #region Method: g01ey ::   Computes the lower tail probability for the double exponential distribution.

    /// <summary>
    /// G01EYF computes the lower tail probability for a stationary renewal process where the density of the random interval between renewals is the double exponential distribution (Laplace distribution).
    /// </summary>
    /// <param name="n">The number of successes.</param>
    /// <param name="d">Constant, d.</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 On entry, n < 1.</para>
    /// <para>ifail = 2 On entry, d < 0.0 or d > 1.0.</para>
    /// </param>
    /// <returns>p, the lower tail probability from the double exponential distribution.</returns>
    public static double g01ey(int n, double d, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here, up to bufferlen bytes.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference and is overwritten by the engine's status.
        ifail = 1;
        // The 32-bit entry point passes bufferlen after the buffer, and the 64-bit one passes it
        // after ifail.
        if (System.IntPtr.Size == 4)
          retvalue = G01EYFT32(ref n, ref d, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EYFT64(ref n, ref d, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ey";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // Both checks report a single value in token 3, so they are told apart by the code and
            // by ifail.
            if (errorcode == "99998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, d < 0.0 or d > 1.0: d = {0}.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", items[3].Value);
            }
          }
          // Printed for every nonzero ifail.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01ey";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01ey ::   Computes the lower tail probability for the double exponential distribution.




    #region Method: g01ez ::  Computes the lower tail probability for the distribution of the one-sample Kolmogorov-Smirnov distribution, D, with a finite number of observations or for the two-sample Kolmogorov-Smirnov distribution with equal sample sizes.

    /// <summary>
    /// G01EZF computes the lower tail probability for the distribution of the one–sample Kolmogorov–Smirnov distribution, D, with a finite number of observations or for the two–sample Kolmogorov–Smirnov distribution with equal sample sizes.
    /// The routine uses an algorithm by Pomeranz (1974) for limited values of n1 (=n2) and an approximation given by Smirnov (1948) for larger sample sizes. Kendall and Stuart (1973).
    /// </summary>
    /// <param name="n1">The number of observations or sample size.</param>
    /// <param name="n2">The number of observations or sample size.</param>
    /// <param name="d">The maximum distance between theoretical and sample distribution function value</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 On entry, n1 < 1 or n2 < 1.</para>
    /// <para>ifail = 2 On entry, d < 0.0 or d > 1.0</para>
    /// <para>ifail = 3 The Smirnov approximation used for large samples did not converge in 200 iterations. The probability is set to 1.0</para>
    /// </param>
    /// <returns>p, the lower tail probability from the Kolmogorov–Smirnov distribution.</returns>
    public static double g01ez(int n1, int n2, double d, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        // The engine writes its message text here, up to bufferlen bytes.
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // ifail is passed by reference and is overwritten by the engine's status.
        ifail = 1;
        // The argument order differs by bitness; bufferlen comes last in the 64-bit call.
        if (System.IntPtr.Size == 4)
          retvalue = G01EZFT32(ref n1, ref n2, ref d, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01EZFT64(ref n1, ref n2, ref d, buffer, ref ifail, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01ez";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // ifail 3 still returns a value, which this message says is set to 1.0, so callers
            // must check ifail before using the result.
            if (errorcode == "99997" && numberofitems == 3 && ifail == 3)
            {
              msg = string.Format("The Smirnov approximation used for large samples did not converge in 200\niterations. The probability is set to 1.0.");
            }
            else if (errorcode == "99998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, d < 0.0 or d > 1.0: d = {0}.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 5 && ifail == 1)
            {
              // Both sample sizes are reported together from tokens 3 and 4, so this branch needs
              // five tokens.
              msg = string.Format("On entry, n1 = {0} and n2 = {1}.\n Constraint: n1 >= 1 and n2 >= 1.", items[3].Value, items[4].Value);
            }
          }
          // Printed for every nonzero ifail.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01ez";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01ez ::  Computes the lower tail probability for the distribution of the one-sample Kolmogorov-Smirnov distribution, D, with a finite number of observations or for the two-sample Kolmogorov-Smirnov distribution with equal sample sizes.




    #region Method: g01fa ::   Computes the deviate associated with a lower tail probability p of the Student's t-distribution with a specified degree of freedom.

    /// <summary>
    /// G01FAF computes the deviate associated with the probability p of the Student's t-distribution with ν degrees of freedom, where ν ≥ 3.
    /// The deviate is evaluated by finding the root of an equation using g01ef to compute the t-distribution function.
    /// </summary>
    /// <param name="tail">Indicates which tail probability is required.</param>
    /// <param name="p">The lower tail probability from the Student's t-distribution.</param>
    /// <param name="ifail">
    /// <para>ifail = 0 No error signalled.</para>
    /// <para>ifail &lt; 0 Licence Key not found</para>
    /// <para>ifail = 1 On entry, tail is an invalid character.</para>
    /// <para>ifail = 2 On entry, p is out of range; P less than = 0.0 or P greater than = 1.0.</para>
    /// </param>
    /// <returns>The probability associated with the lower or upper tail of the Student's t-distribution with specified degree of freedom.</returns>
    public static double g01fa(string tail, double p, out int ifail)
    {
      // Stays 0.0 if the engine call does not return.
      double retvalue = 0.0;
      ifail = 0;

      // Local control variables
      byte[] buffer;
      int bufferlen;

      try
      {
        buffer = new byte[200];
        bufferlen = buffer.Length;

        // An empty tail becomes a space, so the engine rejects it through its tail check with
        // ifail 1.
        if (tail.Length == 0)
        {
          tail = " ";
        }
        else
        {
          // Only the first character is sent, in upper case.
          tail = tail.Substring(0, 1).ToUpper();  // use the first character only, and make it upper case.
        }

        byte[] tailarray1 = new byte[1];
        byte[] tailarray2 = MelraFen.GetByteArrayFromString(tail, 1, tailarray1);
        const int taillen = 1;
        // ifail is the entry value seen by the engine and is overwritten with the status.
        ifail = 1;
        // The 32-bit entry point passes taillen right after the tail array and bufferlen after the
        // buffer; the 64-bit one puts both lengths after ifail.
        if (System.IntPtr.Size == 4)
          retvalue = G01FAFT32(tailarray2, taillen, ref p, buffer, bufferlen, ref ifail);  // 32 bit .NET
        else
          retvalue = G01FAFT64(tailarray2, ref p, buffer, ref ifail, taillen, bufferlen);   // 64 bit .NET

        if (ifail != 0)
        {
          string msg = "";
          string fname = "g01fa";
          ASCIIEncoding enc1 = new ASCIIEncoding();
          string errorstring = enc1.GetString(buffer);

          MatchCollection items = Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");

          int numberofitems = items.Count;
          if (ifail == -399)
            msg = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Statix|Statix Numerics for .NET in the program files menu.\n The Statix Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          else if (numberofitems > 2)
          {
            string errorcode = items[1].Value;
            int iterrorcode = Int32.Parse(errorcode);
            // ifail 2 has two codes: "99998" is the lower bound on p and "89998" the upper bound.
            // The code decides which constraint is reported.
            if (errorcode == "99998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, p = {0}.\n Constraint: p > 0.0.", items[3].Value);
            }
            else if (errorcode == "89998" && numberofitems == 4 && ifail == 2)
            {
              msg = string.Format("On entry, p = {0}.\n Constraint: p < 1.0.", items[3].Value);
            }
            else if (errorcode == "99999" && numberofitems == 4 && ifail == 1)
            {
              msg = string.Format("On entry, tail is an invalid character: tail = '{0}'.", items[3].Value);
            }
          }
          // Printed for every nonzero ifail.
          PrintManager.Warning("\n  Message \n" + msg + "\n" + "    Call to    " + fname + " returned with ifail = " + ifail + "\n");
        }
      }
      catch (Exception e)
      {
        // -9000 marks a managed exception.
        ifail = -9000;
        string name = "g01fa";
        PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + name + " returned with ifail -9000, execution failed. ");
      }
      return retvalue;
    }
    #endregion  Method: g01fa ::   Computes the deviate associated with a lower tail probability p of the Student's t-distribution with a specified degree of freedom.

    #endregion  Public Methods
  }
  #endregion  Class G01
}
