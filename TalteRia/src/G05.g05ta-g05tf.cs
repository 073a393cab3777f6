using System;

using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
  /// <summary>
  /// Contains the TalteRia Chapter G05 methods
  /// </summary>
  public static partial class G05
  {
    #region TalteRia method calls

    #region g05ta - Binomial Distribution
    /// <summary><p>
    /// g05ta returns a vector of pseudorandom integers from a binomial distribution with
    /// parameters m and p.  It uses additional information supplied in r.
    /// </p><p>g05ta generates pseudorandom numbers from a binomial
    /// distribution with parameters m and p. It uses the generator supplied in g05state.
    /// g05ta may be called several times to generate successive subsequences from the same
    /// pre-assigned binomial distribution.
    /// </p>
    /// </summary>
    /// <param name="mode">
    /// indicates whether or not initialization is performed.
    /// </param>
    /// <param name="n">
    /// the number of pseudorandom numbers required.
    /// </param>
    /// <param name="m">
    /// the number of trials m of the binomial distribution.
    /// </param>
    /// <param name="p">
    /// the parameter p of the binomial distribution.
    /// </param>
    /// <param name="r">
    /// the reference vector set up for the distribution.
    /// </param>
    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>
    /// <param name="x">
    /// the pseudorandom numbers from a binomial distribution.
    /// </param>
    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///   ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    /// <see cref="G05.g05tb"/>
    /// <see cref="G05.g05tf"/>
    public static void g05ta(int mode, int n, int m, double p, double[] r, G05.G05State g05state, int[] x, out int ifail)
    {
      ifail=0;
      try
      {
        // Buffer the native routine writes its error text into; 200 bytes is the length it is told
        // it may use.
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        // Reading state[0] fails on a null or empty state array before any native call, so that
        // case reaches the general catch with ifail -9000.
        int firstState=state[0];

        // lr is passed so the native routine can check r against the minimum length for the chosen
        // mode; an undersized r is reported as error 6 below.
        Int32 lr=r.GetLength(0);
        Int32 lstate=g05state.state.Length;

        // ifail is set to 1 before the native call so the routine sees a nonzero value on entry;
        // the native call overwrites it with the outcome.
        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          // The 64-bit and 32-bit entry points take the string length and ifail in swapped order,
          // so the argument lists must not be unified.
          G05.G05TAFT64(ref mode, ref n, ref m, ref p, r, ref lr, g05state.state, x, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TAFT32(ref mode, ref n, ref m, ref p, r, ref lr, g05state.state, x, ref lstate, srname, lsrname, ref ifail);
        }

        // Both -1 and 0 count as completion without a warning; every other value, including -399,
        // produces a warning through g05state.
        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05ta";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          // The native routine fills srname with text whose second token is the error number and
          // whose fourth token onward are the values quoted in the message; the token count is
          // checked against each message's arity so the indices below stay in range.
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            // Token 1 is the error number as text; Int32.Parse throws on a non-numeric token,
            // which lands in the general catch and reports ifail -9000 instead of the native code.
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            // A message is chosen only when the error text, the token count and ifail all agree;
            // any mismatch leaves errMsg empty and the warning carries only the ifail value.
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 4 && ifail == 3)
            {
              errMsg = String.Format("On entry, m = {0}.\n Constraint: m >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "4" && matches == 4 && ifail == 4)
            {
              errMsg = String.Format("On entry, p = {0}.\n Constraint: 0.0 <= p <= 1.0.",
                mcMatch[3].Value);
            }
            else if (errtype == "5" && matches == 7 && ifail == 5)
            {
              // Error 5 carries four values: previous p, current p, previous m, current m, taken
              // from tokens 3 to 6 (matches == 7).
              errMsg = String.Format("p or m is not the same as when r was set up in a previous call.\n Previous value of p = {0} and\n p = {1}.\n Previous value of m = {2} and\n m = {3}.",
                mcMatch[3].Value, mcMatch[4].Value, mcMatch[5].Value, mcMatch[6].Value);
            }
            else if (errtype == "25" && matches == 3 && ifail == 25)
            {
              errMsg = String.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
            }
            else if (errtype == "6" && matches == 5 && ifail == 6)
            {
              errMsg = String.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "7" && matches == 3 && ifail == 7)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "9" && matches == 3 && ifail == 9)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
          }
          g05state.Warning("\n  Message \n" +
          errMsg +
          "\n    Call to    " + apiname +
          " returned with ifail = " + ifail +
          "\n");
        }
      }
      catch (SelteRia nagex)
      {
        // Errors raised as SelteRia keep their own error number as ifail.
        ifail = nagex.ErrorNumber;
        string apiname = "g05ta";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        // Any other exception, including a failed parse of the error text or a null array, is
        // reported as ifail -9000.
        ifail=-9000;
        string apiname = "g05ta";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #region g05tb - Binomial Distribution
    /// <summary><p>
    /// g05tb generates pseudorandom logical values from a binomial
    /// (Bernoulli) distribution with parameter p.
    /// </p><p>
    ///  g05tb may be called several times to generate successive subsequences from the
    ///  same pre-assigned binomial distribution.
    /// </p> <p>
    ///     Initialization of the pseudorandom number generator is achieved by using the
    ///  initialization forms where required to define G05STATE.
    /// </p>
    /// </summary>
    /// <param name="n">
    /// the number of pseudorandom values required.
    /// </param>

    /// <param name="p">
    /// the parameter  p  of the binomial distribution.
    /// </param>
    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>
    /// <param name="x">
    /// the pseudorandom logical values from a binomial distribution.
    /// </param>

    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///     ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    /// <see cref="G05.g05ta"/>
    /// <see cref="G05.g05td"/>
    public static void g05tb(int n, double p, G05.G05State g05state, bool[] x, out int ifail)
    {
      ifail=0;
      try
      {
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        int firstState=state[0];

        Int32 lstate=g05state.state.Length;

        // The native routine works on integers, so x is copied into an int array before the call
        // and converted back afterwards.
        int[] nx = MelraFen.getIntArrayFromBoolArray(x);

        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          // Same swapped order of the string length and ifail between the 64-bit and 32-bit entry
          // points as in g05ta.
          G05.G05TBFT64(ref n, ref p, g05state.state, nx, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TBFT32(ref n, ref p, g05state.state, nx, ref lstate, srname, lsrname, ref ifail);
        }

        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05tb";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            // Token 1 must parse as an integer or the general catch reports -9000.
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, p = {0}.\n Constraint: 0.0 <= p <= 1.0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 3 && ifail == 3)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "5" && matches == 3 && ifail == 5)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
          }
          g05state.Warning("\n  Message \n" +
            errMsg +
            "\n    Call to    " + apiname +
            " returned with ifail = " + ifail +
            "\n");
        }
        // The conversion back runs after any warning, so x is filled even when ifail is nonzero;
        // it is skipped only if an exception is thrown first.
        x = MelraFen.getBoolArrayFromIntArray(nx,x);
      }
      catch (SelteRia nagex)
      {
        ifail = nagex.ErrorNumber;
        string apiname = "g05tb";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        ifail=-9000;
        string apiname = "g05tb";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #region g05tc - Geometric Distribution
    /// <summary><p>
    /// g05tc is an integer function for generating pseudorandom numbers from a
    /// geometric distribution with parameter p. It uses additional information
    /// supplied in r.
    /// </p>
    /// </summary>
    /// <param name="mode">
    /// Indicates whether or not initialization is performed.
    /// </param>
    /// <param name="n">
    /// the number of pseudorandom numbers required.
    /// </param>
    /// <param name="p">
    /// the parameter p of the geometric distribution.
    /// </param>
    /// <param name="r">
    /// the reference vector set up for the distribution.
    /// </param>
    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>
    /// <param name="x">
    /// the pseudorandom numbers from a geometric distribution.
    /// </param>
    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///     ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    /// <see cref="G05.g05ta"/>
    /// <see cref="G05.g05tb"/>
    /// <see cref="G05.g05td"/>
    /// <see cref="G05.g05te"/>
    /// <see cref="G05.g05tf"/>
    public static void g05tc(int mode, int n, double p, double[] r, G05.G05State g05state, int[] x, out int ifail)
    {
      ifail=0;
      try
      {
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        int firstState=state[0];

        // lr lets the native routine check r against the length required for the chosen mode; the
        // too-small case is error 5 here.
        Int32 lr=r.GetLength(0);
        Int32 lstate=g05state.state.Length;

        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          G05.G05TCFT64(ref mode, ref n, ref p, r, ref lr, g05state.state, x, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TCFT32(ref mode, ref n, ref p, r, ref lr, g05state.state, x, ref lstate, srname, lsrname, ref ifail);
        }

        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05tc";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 4 && ifail == 3)
            {
              errMsg = String.Format("On entry, p = {0}.\n Constraint: machine precision value as defined by the routine x02aj <= p <= 1.0.",
                mcMatch[3].Value);
            }
            else if (errtype == "23" && matches == 4 && ifail == 23)
            {
              // Error 23 arises when p is small enough that the r needed would exceed the largest
              // integer; the message points to mode 3, which does not depend on that length.
              errMsg = String.Format("p is so small that dimension of array r would have to be larger than the largest representable\ninteger. Use mode = 3 instead. p = {0}",
                mcMatch[3].Value);
            }
            else if (errtype == "4" && matches == 5 && ifail == 4)
            {
              // Error 4 carries previous and current p as tokens 3 and 4 (matches == 5).
              errMsg = String.Format("p is not the same as when r was set up in a previous call.\n Previous value of p = {0} and\n p = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "24" && matches == 3 && ifail == 24)
            {
              errMsg = String.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
            }
            else if (errtype == "5" && matches == 5 && ifail == 5)
            {
              errMsg = String.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "6" && matches == 3 && ifail == 6)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "8" && matches == 3 && ifail == 8)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
          }
          g05state.Warning("\n  Message \n" +
          errMsg +
          "\n    Call to    " + apiname +
          " returned with ifail = " + ifail +
          "\n");
        }
      }
      catch (SelteRia nagex)
      {
        ifail = nagex.ErrorNumber;
        string apiname = "g05tc";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        ifail=-9000;
        string apiname = "g05tc";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #region g05td - Discrete Random Variable Distribution
    /// <summary>
    /// g05td is an integer function for generating pseudorandom numbers from a
    /// discrete random variable where three methods of looking-up the required
    /// integers are provided. It uses additional information supplied in r.
    /// </summary>
    /// <param name="mode">
    /// Indicates whether or not initialization is performed.
    /// </param>
    /// <param name="n">
    /// the number of pseudorandom numbers required.
    /// </param>
    /// <param name="p">
    /// the probabilities defining the discrete random variable.
    /// </param>

    /// <param name="np">
    /// the number of probabilities in p whose first np values are used.
    /// </param>

    /// <param name="ip1">
    /// the value of the discrete random variable corresponding to the first probability in p.
    /// </param>

    /// <param name="itype">
    /// indicates whether the probabilities in p are individual (itype = 1) or
    /// cumulative (itype = 2).
    /// </param>

    /// <param name="r">
    /// the reference vector set up for the distribution.
    /// </param>

    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>

    /// <param name="x">
    /// pseudorandom numbers from a discrete distribution.
    /// </param>

    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///   ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    public static void g05td(int mode, int n, double[] p, int np, int ip1, int itype, double[] r, G05.G05State g05state, int[] x, out int ifail)
    {
      ifail=0;
      try
      {
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        int firstState=state[0];

        Int32 lr=r.GetLength(0);
        Int32 lstate=g05state.state.Length;

        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          // p is passed as an array with np, so only its first np values are used; np must be
          // positive.
          G05.G05TDFT64(ref mode, ref n, p, ref np, ref ip1, ref itype, r, ref lr, g05state.state, x, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TDFT32(ref mode, ref n, p, ref np, ref ip1, ref itype, r, ref lr, g05state.state, x, ref lstate, srname, lsrname, ref ifail);
        }

        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05td";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          // Same token layout as the other routines; error -999 is matched as the text "-999",
          // which the pattern keeps because '-' is in the character class.
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 3 && ifail == 3)
            {
              errMsg = String.Format("On entry, at least one element of the vector p is less than 0.0 or\ngreater than 1.0.");
            }
            else if (errtype == "23" && matches == 3 && ifail == 23)
            {
              errMsg = String.Format("On entry, itype = 1 and the sum of the elements of p do not equal one.");
            }
            else if (errtype == "33" && matches == 3 && ifail == 33)
            {
              errMsg = String.Format("On entry, itype = 2 and the values of p are not all in\nstricly ascending order.");
            }
            else if (errtype == "43" && matches == 4 && ifail == 43)
            {
              // With itype 2 the cumulative values must rise strictly and the last one used must
              // equal 1.0.
              errMsg = String.Format("On entry, p[( np)-1] = {0}.\n Constraint: if itype = 2, p[( np)-1] = 1.0.",
                mcMatch[3].Value);
            }
            else if (errtype == "4" && matches == 4 && ifail == 4)
            {
              errMsg = String.Format("On entry, np = {0}.\n Constraint: np > 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "6" && matches == 4 && ifail == 6)
            {
              errMsg = String.Format("On entry, itype = {0}.\n Constraint: itype = 1 , 2.",
                mcMatch[3].Value);
            }
            else if (errtype == "7" && matches == 7 && ifail == 7)
            {
              // Error 7 carries previous np, current np, previous ip1, current ip1 as tokens 3 to
              // 6.
              errMsg = String.Format("The value of np or ip1 is not the same as when r was set up\nin a previous call.\n Previous value of np = {0} and\n np = {1}.\n Previous value of ip1 = {2} and\n ip1 = {3}.",
                mcMatch[3].Value, mcMatch[4].Value, mcMatch[5].Value, mcMatch[6].Value);
            }
            else if (errtype == "27" && matches == 3 && ifail == 27)
            {
              errMsg = String.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
            }
            else if (errtype == "8" && matches == 5 && ifail == 8)
            {
              errMsg = String.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "9" && matches == 3 && ifail == 9)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "11" && matches == 3 && ifail == 11)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "-999" && matches == 3 && ifail == -999)
            {
              errMsg = String.Format("Dynamic memory allocation failed.");
            }
          }
          g05state.Warning("\n  Message \n" +
            errMsg +
            "\n    Call to    " + apiname +
            " returned with ifail = " + ifail +
            "\n");
        }
      }
      catch (SelteRia nagex)
      {
        ifail = nagex.ErrorNumber;
        string apiname = "g05td";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        ifail=-9000;
        string apiname = "g05td";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #region g05te - Generate Pseudorandom Integer n from a Three-term Recurrence Relation
    /// <summary>
    /// g05te is an integer function for selecting and storing a sample of size ns from a sequence
    /// of length np, and generating pseudorandom integers from a three-term recurrence relationship
    /// applied to the sequence.
    /// </summary>
    /// <param name="mode">
    /// Indicates whether or not initialization is performed.
    /// </param>
    /// <param name="n">
    /// the number of pseudorandom integers required.
    /// </param>
    /// <param name="ns">
    /// ns, the number of values to be selected from a sequence of np  integers using resampling without replacement.
    /// </param>

    /// <param name="np">
    /// the length of the sequence from which ns  integers are selected using resampling without replacement.
    /// </param>

    /// <param name="m">
    /// the parameter  m of the three-term recurrence relationship used to generate values from the sample selected.
    /// </param>

    /// <param name="r">
    /// the reference vector holding the selected sample.
    /// </param>


    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>

    /// <param name="x">
    /// the n pseudorandom integers generated.
    /// </param>

    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///     ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    public static void g05te(int mode, int n, int ns, int np, int m, double[] r, G05.G05State g05state, int[] x, out int ifail)
    {
      ifail=0;
      try
      {
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        int firstState=state[0];

        Int32 lr=r.GetLength(0);
        Int32 lstate=g05state.state.Length;

        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          // ns, np and m are fixed when r is set up; later calls must pass the same values or
          // error 6 is reported.
          G05.G05TEFT64(ref mode, ref n, ref ns, ref np, ref m, r, ref lr, g05state.state, x, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TEFT32(ref mode, ref n, ref ns, ref np, ref m, r, ref lr, g05state.state, x, ref lstate, srname, lsrname, ref ifail);
        }

        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05te";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 5 && ifail == 3)
            {
              // The sample size must satisfy 0 <= ns <= np; for example ns = 5 from np = 10 is
              // accepted, ns = 11 is not.
              errMsg = String.Format("On entry, ns = {0} and np = {1}.\n Constraint: 0 <= ns <= np.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "4" && matches == 4 && ifail == 4)
            {
              errMsg = String.Format("On entry, np = {0}.\n Constraint: np >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "5" && matches == 5 && ifail == 5)
            {
              // m is bounded by np in the same way: 0 <= m <= np.
              errMsg = String.Format("On entry, m = {0} and np = {1}.\n Constraint: 0 <= m <= np.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "6" && matches == 3 && ifail == 6)
            {
              errMsg = String.Format("The value of ns, np or m is not the same as when r was set up\nin a previous call with mode = 0 , 2.");
            }
            else if (errtype == "26" && matches == 3 && ifail == 26)
            {
              errMsg = String.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
            }
            else if (errtype == "7" && matches == 5 && ifail == 7)
            {
              errMsg = String.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "8" && matches == 3 && ifail == 8)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "10" && matches == 3 && ifail == 10)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
          }
          g05state.Warning("\n  Message \n" +
            errMsg +
            "\n    Call to    " + apiname +
            " returned with ifail = " + ifail +
            "\n");
        }
      }
      catch (SelteRia nagex)
      {
        ifail = nagex.ErrorNumber;
        string apiname = "g05te";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        ifail=-9000;
        string apiname = "g05te";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #region g05tf - Log Series Distribution
    /// <summary>
    /// g05tf is an integer function for generating pseudorandom numbers from a
    /// log series distribution with parameter a. It uses additional information
    /// supplied in r.
    /// </summary>
    /// <param name="mode">
    /// Indicates whether or not initialization is performed.
    /// </param>
    /// <param name="n">
    /// the number of pseudorandom numbers required.
    /// </param>
    /// <param name="a">
    /// the parameter a of the log series distribution.
    /// </param>

    /// <param name="r">
    /// the reference vector set up for the distribution.
    /// </param>


    /// <param name="g05state">
    /// the pseudorandom number generator to be used.
    /// </param>

    /// <param name="x">
    /// the pseudorandom numbers from a log-series distribution.
    /// </param>

    /// <param name="ifail">
    /// the error indicator.
    /// <para>
    ///     ifail = 0 on exit, unless an error is detected.
    /// </para>
    /// </param>
    public static void g05tf(int mode, int n, double a, double[] r, G05.G05State g05state, int[] x, out int ifail)
    {
      ifail=0;
      try
      {
        byte[] srname=new byte[200];
        int lsrname=srname.Length;

        int[] state=g05state.state;
        int firstState=state[0];

        // r's length is passed so a too-small r for modes 0 and 2 is reported as error 5.
        Int32 lr=r.GetLength(0);
        Int32 lstate=g05state.state.Length;

        ifail=1;

        if (System.IntPtr.Size == 8)
        {
          // a must lie strictly between 0.0 and 1.0; both ends are rejected as error 3.
          G05.G05TFFT64(ref mode, ref n, ref a, r, ref lr, g05state.state, x, ref lstate, srname, ref ifail, lsrname);
        }
        else
        {
          G05.G05TFFT32(ref mode, ref n, ref a, r, ref lr, g05state.state, x, ref lstate, srname, lsrname, ref ifail);
        }

        if (ifail != -1 && ifail != 0)
        {
          string errMsg = "";
          string apiname = "g05tf";
          ASCIIEncoding asciiEncoding = new ASCIIEncoding();
          string inputString = asciiEncoding.GetString(srname);
          MatchCollection mcMatch = Regex.Matches(inputString, @"[a-zA-Z0-9---.\+]+");
          int matches = mcMatch.Count;

          if (ifail == -399)
          {
            errMsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
          }
          else if (matches > 2)
          {
            string errtype = mcMatch[1].Value;
            int num = Int32.Parse(errtype);
            if (errtype == "1" && matches == 4 && ifail == 1)
            {
              errMsg = String.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.",
                mcMatch[3].Value);
            }
            else if (errtype == "2" && matches == 4 && ifail == 2)
            {
              errMsg = String.Format("On entry, n = {0}.\n Constraint: n >= 0.",
                mcMatch[3].Value);
            }
            else if (errtype == "3" && matches == 4 && ifail == 3)
            {
              errMsg = String.Format("On entry, a = {0}.\n Constraint: 0.0 < a < 1.0.",
                mcMatch[3].Value);
            }
            else if (errtype == "4" && matches == 5 && ifail == 4)
            {
              // Error 4 carries previous and current a as tokens 3 and 4.
              errMsg = String.Format("The value of a is not the same as when r was set up in a previous call.\n Previous value of a = {0} and\n a = {1} .",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "24" && matches == 3 && ifail == 24)
            {
              errMsg = String.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
            }
            else if (errtype == "5" && matches == 5 && ifail == 5)
            {
              errMsg = String.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.",
                mcMatch[3].Value, mcMatch[4].Value);
            }
            else if (errtype == "6" && matches == 3 && ifail == 6)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
            else if (errtype == "8" && matches == 3 && ifail == 8)
            {
              errMsg = String.Format("On entry, state vector has been corrupted or not initialized.");
            }
          }
          g05state.Warning("\n  Message \n" +
            errMsg +
            "\n    Call to    " + apiname +
            " returned with ifail = " + ifail +
            "\n");
        }
      }
      catch (SelteRia nagex)
      {
        ifail = nagex.ErrorNumber;
        string apiname = "g05tf";
        g05state.Warning("\n  Message : " + nagex.Message +
          "\n   Call to   " + apiname + " returned with ifail " + ifail +
          "\n");

      }
      catch (Exception ex)
      {
        ifail=-9000;
        string apiname = "g05tf";
        g05state.Warning("\n  Message : " + ex.Message +
          "\n    Call to   " + apiname +
          " returned with ifail -9000, execution failed. ");
      }
    }
    #endregion

    #endregion
  }
}
