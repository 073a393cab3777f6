using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class G05
    {

        /* C# Wrapper for g05rcF (NAG Fortran Library routine document)*/




        /// <summary>
        /// Generates a table of multivariate random numbers from a covariance matrix.
        /// </summary>
        /// <param name="mode">
        /// Selects how the routine uses r.
        /// Constraint: mode = 0 , 1, or 2.
        /// </param>
        /// <param name="n">
        /// the number of random vectors to generate.
        /// Constraint: n >= 0 .
        /// </param>
        /// <param name="df">
        /// the number of degrees of freedom.
        /// Constraint: df >= 3 .
        /// </param>
        /// <param name="m">
        /// the dimension of each random vector.
        /// Constraint: m > 0 .
        /// </param>
        /// <param name="c">
        /// the covariance matrix.
        /// Constraint: c should be positive semidefinite and its first dimension should be at least m.
        /// </param>
        /// <param name="r">
        /// information concerning the covariance matrix in an internal data structure.
        /// Constraint: m should be the same as when r was set up in a previous call.
        /// </param>
        /// <param name="g05state">
        /// The g05 state vector.
        /// Constraint: g05state.state should have been initialized and not corrupted between calls.
        /// </param>
        /// <param name="x">
        /// the table of random numbers generated.
        /// Constraint: the first dimension of x should be at least n.
        /// </param>
        /// <param name="ifail">
        /// 0 or -1 for successful exit, otherwise the error code. See errors list
        /// </param>
        public static void g05rc(int mode, int n, int df, int m, double[,] c, double[] r, G05.G05State g05state, double[,] x, out int ifail)
        {
            ifail = 0;
            try
            {
                string TYPE = "L";
                int SORDER = 2;

                // The native routine writes its diagnostic text into this fixed 200-byte buffer.
                // lerror below must give the same length, or the routine may write past the end of
                // the managed array.
                byte[] error = new byte[200];
                int lerror = 200;
                lerror = 200;

                #region Manual Code

                /* pass the TYPE to Fortran */
                if (TYPE.Length == 0) {
                    TYPE = " ";
                } else {
                    // TYPE is cut to one upper-case character because the native side receives
                    // exactly one byte, with errorLength 1.
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                if (TYPE.Length == 0)
                {
                    TYPE = " ";
                }
                else
                {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                // Reading element 0 makes an empty state array throw IndexOutOfRangeException
                // before the native call, so the outer catch reports it as ifail -9000 instead of
                // handing a zero-length state to the native routine. A null state array fails the
                // same way.
                int[] stateTestArray = g05state.state;
                int stateTest = stateTestArray[0];
                byte[] TYPEbarray = new byte[1];

                // Converts the one-character TYPE into the single byte passed to the native
                // routine. That byte's length goes in as errorLength.
                byte[] TYPEwArray = MelraFen.GetByteArrayFromString(TYPE, 1, TYPEbarray);

                /* Get values of dimensions for Fortran calls */

                int ldd = r.GetLength(0);
                int ldx1 = 0;
                // With SORDER fixed at 2 this always takes the else branch, so ldx1 is n. The
                // negative check below then rejects n < 0 with -4000 before the native routine's
                // own n check can report it.
                if (SORDER == 1)
                {
                    ldx1 = m;
                }
                else
                {
                    ldx1 = n;
                }
                // The native routine is told the actual length of the state array, so it can check
                // that length itself.
                int lstate = g05state.state.Length;
                // The length of the second dimension is passed as the leading dimension. For a C#
                // [rows, cols] array stored row by row, this is the stride the native side sees.
                int ldc = c.GetLength(1);
                int ldx2 = x.GetLength(1);
                int errorLength = 1;

                if (ldx1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                if (ldx2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                #endregion

                // ifail is set to 1 just before the native call, so it goes in as nonzero. The
                // value the native routine writes back is then read below: 0 or -1 means success,
                // and anything else is decoded into a message.
                ifail = 1;

                // IntPtr.Size is 4 only in a 32-bit process, which selects the 32-bit entry point.
                // The two entry points take the same values in a different argument order. In the
                // 32-bit call each hidden length follows its own buffer: errorLength after
                // TYPEwArray and lerror after error. In the 64-bit call error and ifail come first
                // and both lengths trail at the end. Keep each call's order exactly as shown when
                // changing either one.
                if (IntPtr.Size == 4)
                {
                    /* 32 bit pointers */
                    G05RCFT32(ref mode, ref n, ref df, ref m, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, errorLength, error, lerror, ref ifail);
                }
                else
                {
                    /* 64 bit pointers */
                    G05RCFT64(ref mode, ref n, ref df, ref m, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, error, ref ifail, errorLength, lerror);
                }


                #region Manual Code

                /* Extract error message if exists */
                if (ifail != -1 && ifail != 0)
                { /* code value not -1 or 0*/
                    string messageExtract = "";
                    string nagRoutine = "g05rc";
                    ASCIIEncoding textConvert = new ASCIIEncoding();
                    string errorString = textConvert.GetString(error);
                    // The error text is split into runs of letters, digits, hyphens, dots and plus
                    // signs. Spaces and other characters, including any trailing zero bytes from
                    // the unused buffer, act only as separators. Token 1 is the code that selects
                    // the message, and tokens 3 and 4 carry the offending values. For example,
                    // five tokens for code 6 give the first dimension of c and m as tokens 3 and
                    // 4.
                    MatchCollection vars = Regex.Matches(errorString, @"[a-zA-Z0-9---.\+]+");

                    int varsCount = vars.Count;

                    // Code -399 is tested first because it is reported whatever the error text
                    // holds. Every other code needs at least three tokens before token 1 is read.
                    if (ifail == -399)
                    { /* licence key*/
                        messageExtract = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key'" +
                            " menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for" +
                            " .NET requires you to get the licence before you start using it.\n Select the 'Request or install license" +
                            " key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (varsCount > 2)
                    {  /* more than one descriptive variable passed [e.g. routine has array passed] */

                        string displayType = vars[1].Value;
                        // If token 1 is not an integer, int.Parse throws here. The outer catch
                        // then reports ifail -9000 and the native code is lost. The parsed value
                        // is not used afterwards.
                        int displayTypeInt = int.Parse(displayType);

                        // A message is chosen only when the token-1 code, the token count and
                        // ifail all agree. Any other combination leaves messageExtract empty, and
                        // the warning still carries the numeric ifail.
                        if (displayType == "1" && varsCount == 4 && ifail == 1)
                        {
                            messageExtract = String.Format("On entry, mode = " + vars[3].Value + ".\n Constraint: mode = 0 , 1 , 2.");
                        }
                        else if (displayType == "2" && varsCount == 4 && ifail == 2)
                        {
                            messageExtract = String.Format("On entry, n = " + vars[3].Value + ".\n Constraint: n >= 0.");
                        }
                        else if (displayType == "3" && varsCount == 4 && ifail == 3)
                        {
                            messageExtract = String.Format("On entry, df = " + vars[3].Value + ".\n Constraint: df >= 3.");
                        }
                        else if (displayType == "4" && varsCount == 4 && ifail == 4)
                        {
                            messageExtract = String.Format("On entry, m = " + vars[3].Value + ".\n Constraint: m > 0.");
                        }
                        else if (displayType == "5" && varsCount == 3 && ifail == 5)
                        {
                            messageExtract = String.Format("On entry, the covariance matrix C is " +
                    "not positive semidefinite\nto machine precision value as defined by the routine x02aj .");
                        }
                        else if (displayType == "6" && varsCount == 5 && ifail == 6)
                        {
                            messageExtract = String.Format("On entry, first dimension of array c = " + vars[3].Value + " and " +
                                "m = " + vars[4].Value + ".\n Constraint: first dimension of array c >= m.");
                        }
                        else if (displayType == "7" && varsCount == 5 && ifail == 7)
                        {
                            messageExtract = String.Format("m is not the same as when r was set up in a previous call.\n Previous value of m = " +
                         vars[3].Value + " and\n m = " + vars[4].Value + ".");
                        }
                        else if (displayType == "8" && varsCount == 5 && ifail == 8)
                        {
                            messageExtract = String.Format("On entry, dimension of array r is not large enough, dimension of array r = " +
                                vars[3].Value + ":" +
                              "\nminimum length required = " + vars[4].Value + ".");
                        }
                        else if (displayType == "9" && varsCount == 3 && ifail == 9)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "11" && varsCount == 5 && ifail == 11)
                        {
                            messageExtract = String.Format("On entry, first dimension of array x = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: first dimension of array x >= n.");
                        }
                        else if (displayType == "12" && varsCount == 5 && ifail == 12)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and m = " +
                                vars[4].Value + ".\n Constraint: sorder != 1 or dimension of array >= m.");
                        }
                        else if (displayType == "13" && varsCount == 3 && ifail == 13)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "22" && varsCount == 5 && ifail == 22)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: sorder = 1 or dimension of array >= n.");
                        }
                        else if (varsCount == 3 && ifail == -999)
                        {
                            messageExtract = String.Format("Dynamic memory allocation failed.");
                        }

                    }

                    // The warning is raised for every failing code, even when no message matched
                    // and messageExtract is empty.
                    g05state.Warning("\n  Message \n" + messageExtract + "\n    Call to    " + nagRoutine + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia selteRia)
            {
                // Validation failures thrown above, such as -4000, are returned through ifail as
                // well as reported as a warning. The caller sees no exception.
                ifail = selteRia.ErrorNumber;
                string nagRoutine = "g05rc";
                g05state.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + nagRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                // Any other exception, including one raised inside the marshalled native call, is
                // reported as -9000. The caller still gets no exception, only ifail and the
                // warning.
                ifail = -9000;
                string nagRoutine = "g05rc";
                g05state.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nagRoutine + " returned with ifail -9000, execution failed. ");
            }

        }/* end of g05rc */


        /* C# Wrapper for g05rdF (NAG Fortran Library routine document)*/




        /// <summary>
        /// Generates a table of multivariate random numbers from a covariance matrix.
        /// </summary>
        /// <param name="mode">
        /// Selects how the routine uses r.
        /// Constraint: mode = 0 , 1, or 2.
        /// </param>
        /// <param name="n">
        /// the number of random vectors to generate.
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="m">
        /// the dimension of each random vector.
        /// Constraint: m > 0.
        /// </param>
        /// <param name="c">
        /// the covariance matrix.
        /// Constraint: c should be positive semidefinite and its first dimension should be at least m.
        /// </param>
        /// <param name="r">
        /// information concerning the covariance matrix in an internal data structure.
        /// Constraint: m should be the same as when r was set up in a previous call.
        /// </param>
        /// <param name="g05state">
        /// The g05 state vector.
        /// Constraint: g05state.state should have been initialized and not corrupted between calls.
        /// </param>
        /// <param name="x">
        /// the table of random numbers generated.
        /// Constraint: the first dimension of x should be at least n.
        /// </param>
        /// <param name="ifail">
        /// 0 or -1 for successful exit, otherwise the error code. See errors list
        /// </param>
        public static void g05rd(int mode, int n, int m, double[,] c, double[] r, G05.G05State g05state, double[,] x, out int ifail)
        {
            ifail = 0;
            try
            {
                string TYPE = "L";
                int SORDER = 2;

                // Fixed 200-byte buffer for the native diagnostic text. Its length is passed
                // separately as lerror, and the two must match.
                byte[] error = new byte[200];
                int lerror = 200;
                lerror = 200;

                #region Manual Code

                /* pass the TYPE to Fortran */
                if (TYPE.Length == 0) {
                    TYPE = " ";
                } else {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                if (TYPE.Length == 0)
                {
                    TYPE = " ";
                }
                else
                {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                int[] stateTestArray = g05state.state;
                // Reading element 0 makes an empty or null state array fail here, before the
                // native call, and the outer catch reports ifail -9000. The value itself is not
                // used further.
                int stateTest = stateTestArray[0];
                byte[] TYPEbarray = new byte[1];

                byte[] TYPEwArray = MelraFen.GetByteArrayFromString(TYPE, 1, TYPEbarray);

                /* Get values of dimensions for Fortran calls */

                int ldd = r.GetLength(0);
                int ldx1 = 0;
                // SORDER is fixed at 2, so ldx1 is always n. A negative n is therefore caught here
                // as -4000 rather than by native code 2.
                if (SORDER == 1)
                {
                    ldx1 = m;
                }
                else
                {
                    ldx1 = n;
                }
                int lstate = g05state.state.Length;
                // The length of the second dimension is passed as the leading dimension of c,
                // which is the row stride of the C# array.
                int ldc = c.GetLength(1);
                int ldx2 = x.GetLength(1);
                int errorLength = 1;

                if (ldx1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                if (ldx2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                #endregion

                // ifail is set to 1 before the native call and replaced by the routine's own code.
                // Only values other than 0 and -1 lead to a warning below.
                ifail = 1;

                // The 32-bit and 64-bit entry points differ only in where the hidden string
                // lengths errorLength and lerror sit. In the 32-bit call they follow their
                // buffers, and in the 64-bit call they come after ifail. Swapping them passes
                // lengths in place of buffers.
                if (IntPtr.Size == 4)
                {
                    /* 32 bit pointers */
                    G05RDFT32(ref mode, ref n, ref m, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, errorLength, error, lerror, ref ifail);
                }
                else
                {
                    /* 64 bit pointers */
                    G05RDFT64(ref mode, ref n, ref m, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, error, ref ifail, errorLength, lerror);
                }


                #region Manual Code

                /* Extract error message if exists */
                if (ifail != -1 && ifail != 0)
                { /* code value not -1 or 0*/
                    string messageExtract = "";
                    string nagRoutine = "g05rd";
                    ASCIIEncoding textConvert = new ASCIIEncoding();
                    string errorString = textConvert.GetString(error);
                    // Tokens are runs of letters, digits, hyphens, dots and plus signs. Token 1
                    // picks the message, and tokens 3 and 4 are the values placed into it.
                    MatchCollection vars = Regex.Matches(errorString, @"[a-zA-Z0-9---.\+]+");

                    int varsCount = vars.Count;

                    if (ifail == -399)
                    { /* licence key*/
                        messageExtract = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key'" +
                            " menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for" +
                            " .NET requires you to get the licence before you start using it.\n Select the 'Request or install license" +
                            " key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (varsCount > 2)
                    {  /* more than one descriptive variable passed [e.g. routine has array passed] */

                        string displayType = vars[1].Value;
                        // If token 1 is not an integer, int.Parse throws here and the outer catch
                        // replaces ifail with -9000.
                        int displayTypeInt = int.Parse(displayType);

                        // The codes differ from g05rc because this routine has no df argument, so
                        // every later check shifts down by one. Each branch needs code, token
                        // count and ifail to agree, and otherwise the message stays empty.
                        if (displayType == "1" && varsCount == 4 && ifail == 1)
                        {
                            messageExtract = String.Format("On entry, mode = " + vars[3].Value + ".\n Constraint: mode = 0 , 1 , 2.");
                        }
                        else if (displayType == "2" && varsCount == 4 && ifail == 2)
                        {
                            messageExtract = String.Format("On entry, n = " + vars[3].Value + ".\n Constraint: n >= 0.");
                        }
                        else if (displayType == "3" && varsCount == 4 && ifail == 3)
                        {
                            messageExtract = String.Format("On entry, m = " + vars[3].Value + ".\n Constraint: m > 0.");
                        }
                        else if (displayType == "7" && varsCount == 5 && ifail == 7)
                        {
                            messageExtract = String.Format("On entry, dimension of array r is not large enough, dimension of array r = " +
                                vars[3].Value + ":" +
                              "\nminimum length required = " + vars[4].Value + ".");
                        }
                        else if (displayType == "4" && varsCount == 3 && ifail == 4)
                        {
                            messageExtract = String.Format("On entry, the covariance matrix C is " +
                    "not positive semidefinite\nto machine precision value as defined by the routine x02aj .");
                        }
                        else if (displayType == "5" && varsCount == 5 && ifail == 5)
                        {
                            messageExtract = String.Format("On entry, first dimension of array c = " + vars[3].Value + " and " +
                                "m = " + vars[4].Value + ".\n Constraint: first dimension of array c >= m.");
                        }
                        else if (displayType == "6" && varsCount == 5 && ifail == 6)
                        {
                            messageExtract = String.Format("m is not the same as when r was set up in a previous call.\n Previous value of m = " +
                         vars[3].Value + " and\n m = " + vars[4].Value + ".");
                        }
                        else if (displayType == "8" && varsCount == 3 && ifail == 8)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "10" && varsCount == 5 && ifail == 10)
                        {
                            messageExtract = String.Format("On entry, first dimension of array x = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: first dimension of array x >= n.");
                        }
                        else if (displayType == "11" && varsCount == 5 && ifail == 11)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and m = " +
                                vars[4].Value + ".\n Constraint: sorder != 1 or dimension of array >= m.");
                        }
                        else if (displayType == "12" && varsCount == 3 && ifail == 12)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "21" && varsCount == 5 && ifail == 21)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: sorder = 1 or dimension of array >= n.");
                        }

                    }

                    g05state.Warning("\n  Message \n" + messageExtract + "\n    Call to    " + nagRoutine + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia selteRia)
            {
                ifail = selteRia.ErrorNumber;
                string nagRoutine = "g05rd";
                g05state.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + nagRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string nagRoutine = "g05rd";
                g05state.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nagRoutine + " returned with ifail -9000, execution failed. ");
            }

        }/* end of g05rd */


        /* C# Wrapper for g05ryF (NAG Fortran Library routine document)*/




        /// <summary>
        /// Generates a table of multivariate random numbers with a given mean from a covariance matrix.
        /// </summary>
        /// <param name="mode">
        /// Selects how the routine uses r.
        /// Constraint: mode = 0 , 1, or 2.
        /// </param>
        /// <param name="n">
        /// the number of random vectors to generate.
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="df">
        /// the number of degrees of freedom.
        /// Constraint: df >= 3.
        /// </param>
        /// <param name="m">
        /// the dimension of each random vector.
        /// Constraint: m > 0.
        /// </param>
        /// <param name="xmu">
        /// the mean vector.
        /// </param>
        /// <param name="c">
        /// the covariance matrix.
        /// Constraint: c should be positive semidefinite and its first dimension should be at least m.
        /// </param>
        /// <param name="r">
        /// information concerning the covariance matrix in an internal data structure.
        /// Constraint: m should be the same as when r was set up in a previous call.
        /// </param>
        /// <param name="g05state">
        /// The g05 state vector.
        /// Constraint: g05state.state should have been initialized and not corrupted between calls.
        /// </param>
        /// <param name="x">
        /// the table of random numbers generated.
        /// Constraint: the first dimension of x should be at least n.
        /// </param>
        /// <param name="ifail">
        /// 0 or -1 for successful exit, otherwise the error code. See errors list
        /// </param>
        public static void g05ry(int mode, int n, int df, int m, double[] xmu, double[,] c, double[] r, G05.G05State g05state, double[,] x, out int ifail)
        {
            ifail = 0;
            try
            {
                string TYPE = "L";
                int SORDER = 2;

                // Fixed 200-byte buffer for the native diagnostic text. lerror must equal its
                // length.
                byte[] error = new byte[200];
                int lerror = 200;
                lerror = 200;

                #region Manual Code

                /* pass the TYPE to Fortran */
                if (TYPE.Length == 0) {
                    TYPE = " ";
                } else {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                if (TYPE.Length == 0)
                {
                    TYPE = " ";
                }
                else
                {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                int[] stateTestArray = g05state.state;
                // Reading element 0 makes an empty or null state array fail here, before the
                // native call, and the outer catch turns it into ifail -9000 with the exception
                // message.
                int stateTest = stateTestArray[0];
                byte[] TYPEbarray = new byte[1];

                byte[] TYPEwArray = MelraFen.GetByteArrayFromString(TYPE, 1, TYPEbarray);

                /* Get values of dimensions for Fortran calls */

                int ldd = r.GetLength(0);
                int ldx1 = 0;
                // SORDER is fixed at 2, so ldx1 is always n. A negative n throws -4000 before the
                // native call.
                if (SORDER == 1)
                {
                    ldx1 = m;
                }
                else
                {
                    ldx1 = n;
                }
                int lstate = g05state.state.Length;
                // The length of the second dimension is passed as the leading dimension of c,
                // which is the row stride of the C# array.
                int ldc = c.GetLength(1);
                int ldx2 = x.GetLength(1);
                int errorLength = 1;

                if (ldx1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                if (ldx2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                #endregion

                // ifail goes into the native call as 1 and comes back as the routine's result.
                // Only codes other than 0 and -1 are decoded below.
                ifail = 1;

                // IntPtr.Size tells a 32-bit process (4) from a 64-bit one. The argument order
                // differs between the two entry points only in where errorLength and lerror go, so
                // each call must keep its own order.
                if (IntPtr.Size == 4)
                {
                    /* 32 bit pointers */
                    G05RYFT32(ref mode, ref n, ref df, ref m, xmu, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, errorLength, error, lerror, ref ifail);
                }
                else
                {
                    /* 64 bit pointers */
                    G05RYFT64(ref mode, ref n, ref df, ref m, xmu, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, error, ref ifail, errorLength, lerror);
                }


                #region Manual Code

                /* Extract error message if exists */
                if (ifail != -1 && ifail != 0)
                { /* code value not -1 or 0*/
                    string messageExtract = "";
                    string nagRoutine = "g05ry";
                    ASCIIEncoding textConvert = new ASCIIEncoding();
                    string errorString = textConvert.GetString(error);
                    // Tokens are runs of letters, digits, hyphens, dots and plus signs. Token 1
                    // picks the message, and tokens 3 and 4 are the reported values.
                    MatchCollection vars = Regex.Matches(errorString, @"[a-zA-Z0-9---.\+]+");

                    int varsCount = vars.Count;

                    if (ifail == -399)
                    { /* licence key*/
                        messageExtract = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key'" +
                            " menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for" +
                            " .NET requires you to get the licence before you start using it.\n Select the 'Request or install license" +
                            " key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (varsCount > 2)
                    {  /* more than one descriptive variable passed [e.g. routine has array passed] */

                        string displayType = vars[1].Value;
                        // If token 1 is not an integer, int.Parse throws here and the outer catch
                        // replaces ifail with -9000.
                        int displayTypeInt = int.Parse(displayType);

                        // These codes differ from g05rc because xmu adds one argument. Each branch
                        // needs code, token count and ifail to agree, and otherwise the message
                        // stays empty.
                        if (displayType == "1" && varsCount == 4 && ifail == 1)
                        {
                            messageExtract = String.Format("On entry, mode = " + vars[3].Value + ".\n Constraint: mode = 0 , 1 , 2.");
                        }
                        else if (displayType == "2" && varsCount == 4 && ifail == 2)
                        {
                            messageExtract = String.Format("On entry, n = " + vars[3].Value + ".\n Constraint: n >= 0.");
                        }
                        else if (displayType == "3" && varsCount == 4 && ifail == 3)
                        {
                            messageExtract = String.Format("On entry, df = " + vars[3].Value + ".\n Constraint: df >= 3.");
                        }
                        else if (displayType == "4" && varsCount == 4 && ifail == 4)
                        {
                            messageExtract = String.Format("On entry, m = " + vars[3].Value + ".\n Constraint: m > 0.");
                        }
                        else if (displayType == "6" && varsCount == 3 && ifail == 6)
                        {
                            messageExtract = String.Format("On entry, the covariance matrix C is " +
                    "not positive semidefinite\nto machine precision value as defined by the routine x02aj .");
                        }
                        else if (displayType == "7" && varsCount == 5 && ifail == 7)
                        {
                            messageExtract = String.Format("On entry, first dimension of array c = " + vars[3].Value + " and " +
                                "m = " + vars[4].Value + ".\n Constraint: first dimension of array c >= m.");
                        }
                        else if (displayType == "8" && varsCount == 5 && ifail == 8)
                        {
                            messageExtract = String.Format("m is not the same as when r was set up in a previous call.\n Previous value of m = " +
                         vars[3].Value + " and\n m = " + vars[4].Value + ".");
                        }
                        else if (displayType == "9" && varsCount == 5 && ifail == 9)
                        {
                            messageExtract = String.Format("On entry, dimension of array r is not large enough, dimension of array r = " +
                                vars[3].Value + ":" +
                              "\nminimum length required = " + vars[4].Value + ".");
                        }
                        else if (displayType == "10" && varsCount == 3 && ifail == 10)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "12" && varsCount == 5 && ifail == 12)
                        {
                            messageExtract = String.Format("On entry, first dimension of array x = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: first dimension of array x >= n.");
                        }
                        else if (displayType == "13" && varsCount == 5 && ifail == 13)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and m = " +
                                vars[4].Value + ".\n Constraint: sorder != 1 or dimension of array >= m.");
                        }
                        else if (displayType == "14" && varsCount == 3 && ifail == 14)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "23" && varsCount == 5 && ifail == 23)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: sorder = 1 or dimension of array >= n.");
                        }

                    }

                    g05state.Warning("\n  Message \n" + messageExtract + "\n    Call to    " + nagRoutine + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia selteRia)
            {
                ifail = selteRia.ErrorNumber;
                string nagRoutine = "g05ry";
                g05state.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + nagRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string nagRoutine = "g05ry";
                g05state.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nagRoutine + " returned with ifail -9000, execution failed. ");
            }

        }/* end of g05ry */


        /* C# Wrapper for g05rzF (NAG Fortran Library routine document)*/




        /// <summary>
        /// Generates a table of multivariate random numbers with a given mean from a covariance matrix.
        /// </summary>
        /// <param name="mode">
        /// Selects how the routine uses r.
        /// Constraint: mode = 0 , 1, or 2.
        /// </param>
        /// <param name="n">
        /// the number of random vectors to generate.
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="m">
        /// the dimension of each random vector.
        /// Constraint: m > 0.
        /// </param>
        /// <param name="xmu">
        /// the mean vector.
        /// </param>
        /// <param name="c">
        /// the covariance matrix.
        /// Constraint: c should be positive semidefinite and its first dimension should be at least m.
        /// </param>
        /// <param name="r">
        /// information concerning the covariance matrix in an internal data structure.
        /// Constraint: m should be the same as when r was set up in a previous call.
        /// </param>
        /// <param name="g05state">
        /// The g05 state vector.
        /// Constraint: g05state.state should have been initialized and not corrupted between calls.
        /// </param>
        /// <param name="x">
        /// the table of random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 or -1 for successful exit, otherwise the error code. See errors list
        /// </param>
        public static void g05rz(int mode, int n, int m, double[] xmu, double[,] c, double[] r, G05.G05State g05state, double[,] x, out int ifail)
        {
            ifail = 0;
            try
            {
                string TYPE = "L";
                int SORDER = 2;

                // Fixed 200-byte buffer for the native diagnostic text. lerror must equal its
                // length.
                byte[] error = new byte[200];
                int lerror = 200;
                lerror = 200;

                #region Manual Code

                /* pass the TYPE to Fortran */
                if (TYPE.Length == 0) {
                    TYPE = " ";
                } else {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                if (TYPE.Length == 0)
                {
                    TYPE = " ";
                }
                else
                {
                    TYPE = TYPE.Substring(0, 1).ToUpper();
                }

                int[] stateTestArray = g05state.state;
                // Reading element 0 makes an empty or null state array fail before the native
                // routine is reached. The outer catch reports that as ifail -9000.
                int stateTest = stateTestArray[0];
                byte[] TYPEbarray = new byte[1];

                byte[] TYPEwArray = MelraFen.GetByteArrayFromString(TYPE, 1, TYPEbarray);

                /* Get values of dimensions for Fortran calls */

                int ldd = r.GetLength(0);
                int ldx1 = 0;
                // SORDER is fixed at 2, so ldx1 is always n. A negative n throws -4000 before the
                // native call.
                if (SORDER == 1)
                {
                    ldx1 = m;
                }
                else
                {
                    ldx1 = n;
                }
                int lstate = g05state.state.Length;
                // The length of the second dimension is passed as the leading dimension of c,
                // which is the row stride of the C# array.
                int ldc = c.GetLength(1);
                int ldx2 = x.GetLength(1);
                int errorLength = 1;

                if (ldx1 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                if (ldx2 < 0)
                {
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative " +
                        " ", SelteRiaType.InvalidDimension);
                }

                #endregion

                // ifail is set to 1 before the native call. The code written back decides whether
                // a warning is produced below.
                ifail = 1;

                // The 32-bit entry point takes each hidden length right after its buffer. The
                // 64-bit entry point takes error and ifail first and both lengths last. Both calls
                // must be kept in step when arguments change.
                if (IntPtr.Size == 4)
                {
                    /* 32 bit pointers */
                    G05RZFT32(ref mode, ref n, ref m, xmu, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, errorLength, error, lerror, ref ifail);
                }
                else
                {
                    /* 64 bit pointers */
                    G05RZFT64(ref mode, ref n, ref m, xmu, c, ref ldc, r, ref ldd, g05state.state, x, ref ldx2, ref ldx1, ref lstate,
                               ref SORDER, TYPEwArray, error, ref ifail, errorLength, lerror);
                }


                #region Manual Code

                /* Extract error message if exists */
                if (ifail != -1 && ifail != 0)
                { /* code value not -1 or 0*/
                    string messageExtract = "";
                    string nagRoutine = "g05rz";
                    ASCIIEncoding textConvert = new ASCIIEncoding();
                    string errorString = textConvert.GetString(error);
                    // Tokens are runs of letters, digits, hyphens, dots and plus signs. Token 1
                    // picks the message, and tokens 3 and 4 are the reported values.
                    MatchCollection vars = Regex.Matches(errorString, @"[a-zA-Z0-9---.\+]+");

                    int varsCount = vars.Count;

                    if (ifail == -399)
                    { /* licence key*/
                        messageExtract = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key'" +
                            " menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for" +
                            " .NET requires you to get the licence before you start using it.\n Select the 'Request or install license" +
                            " key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (varsCount > 2)
                    {  /* more than one descriptive variable passed [e.g. routine has array passed] */

                        string displayType = vars[1].Value;
                        // If token 1 is not an integer, int.Parse throws here and the outer catch
                        // replaces ifail with -9000.
                        int displayTypeInt = int.Parse(displayType);

                        // These codes follow g05rd's order with one step added for xmu. Each
                        // branch needs code, token count and ifail to agree.
                        if (displayType == "1" && varsCount == 4 && ifail == 1)
                        {
                            messageExtract = String.Format("On entry, mode = " + vars[3].Value + ".\n Constraint: mode = 0 , 1 , 2.");
                        }
                        else if (displayType == "2" && varsCount == 4 && ifail == 2)
                        {
                            messageExtract = String.Format("On entry, n = " + vars[3].Value + ".\n Constraint: n >= 0.");
                        }
                        else if (displayType == "3" && varsCount == 4 && ifail == 3)
                        {
                            messageExtract = String.Format("On entry, m = " + vars[3].Value + ".\n Constraint: m > 0.");
                        }
                        else if (displayType == "8" && varsCount == 5 && ifail == 8)
                        {
                            messageExtract = String.Format("On entry, dimension of array r is not large enough, dimension of array r = " +
                                vars[3].Value + ":" +
                              "\nminimum length required = " + vars[4].Value + ".");
                        }
                        else if (displayType == "5" && varsCount == 3 && ifail == 5)
                        {
                            messageExtract = String.Format("On entry, the covariance matrix C is " +
                    "not positive semidefinite\nto machine precision value as defined by the routine x02aj .");
                        }
                        else if (displayType == "6" && varsCount == 5 && ifail == 6)
                        {
                            messageExtract = String.Format("On entry, first dimension of array c = " + vars[3].Value + " and " +
                                "m = " + vars[4].Value + ".\n Constraint: first dimension of array c >= m.");
                        }
                        else if (displayType == "7" && varsCount == 5 && ifail == 7)
                        {
                            messageExtract = String.Format("m is not the same as when r was set up in a previous call.\n Previous value of m = " +
                         vars[3].Value + " and\n m = " + vars[4].Value + ".");
                        }
                        else if (displayType == "9" && varsCount == 3 && ifail == 9)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "11" && varsCount == 5 && ifail == 11)
                        {
                            messageExtract = String.Format("On entry, first dimension of array x = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: first dimension of array x >= n.");
                        }
                        else if (displayType == "12" && varsCount == 5 && ifail == 12)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and m = " +
                                vars[4].Value + ".\n Constraint: sorder != 1 or dimension of array >= m.");
                        }
                        else if (displayType == "13" && varsCount == 3 && ifail == 13)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "21" && varsCount == 5 && ifail == 21)
                        {
                            messageExtract = String.Format("On entry, first dimension of array x = " + vars[3].Value + " and m = " +
                                vars[4].Value + ".\n Constraint: first dimension of array x >= m.");
                        }
                        else if (displayType == "22" && varsCount == 5 && ifail == 22)
                        {
                            messageExtract = String.Format("On entry, dimension of array = " + vars[3].Value + " and n = " +
                                vars[4].Value + ".\n Constraint: sorder = 1 or dimension of array >= n.");
                        }

                    }

                    g05state.Warning("\n  Message \n" + messageExtract + "\n    Call to    " + nagRoutine + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia selteRia)
            {
                ifail = selteRia.ErrorNumber;
                string nagRoutine = "g05rz";
                g05state.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + nagRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string nagRoutine = "g05rz";
                g05state.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nagRoutine + " returned with ifail -9000, execution failed. ");
            }

        }/* end of g05rz */


        /* C# Wrapper for g05saF (NAG Fortran Library routine document)*/




        /// <summary>
        /// Calls the native routine g05sa with the given state vector and output array.
        /// </summary>
        /// <param name="n">
        /// Constraint: n >= 0 .
        /// </param>
        ///<param name="g05state">
        /// The g05 state vector.
        /// Constraint: g05state.state should have been initialized and not corrupted between calls.
        /// </param>
        /// <param name="x">
        /// the output array.
        /// </param>
        /// <param name="ifail">
        /// 0 or -1 for successful exit, otherwise the error code. See errors list
        /// </param>
        public static void g05sa(int n, G05.G05State g05state, double[] x, out int ifail)
        {
            ifail = 0;
            try
            {
                // Fixed 200-byte buffer for the native diagnostic text. lerror must equal its
                // length.
                byte[] error = new byte[200];
                int lerror = 200;
                lerror = 200;

                #region Manual Code

                /* Get values of dimensions for Fortran calls */

                int[] stateTestArray = g05state.state;
                // Reading element 0 makes an empty or null state array throw before the native
                // call, so the failure surfaces as ifail -9000 rather than inside native code.
                int stateTest = stateTestArray[0];
                int lstate = g05state.state.Length;

                #endregion

                // ifail is set to 1 before the native call. Results of 0 and -1 count as success
                // and produce no warning.
                ifail = 1;

                // In the 32-bit call lerror follows error directly. In the 64-bit call lerror
                // comes after ifail. The other arguments are passed in the same order to both.
                if (IntPtr.Size == 4)
                {
                    /* 32 bit pointers */
                    G05SAFT32(ref n, g05state.state, x, ref lstate, error, lerror, ref ifail);

                }
                else
                {
                    /* 64 bit pointers */
                    G05SAFT64(ref n, g05state.state, x, ref lstate, error, ref ifail, lerror);

                }


                #region Manual Code

                /* Extract error message if exists */
                if (ifail != -1 && ifail != 0)
                { /* code value not -1 or 0*/
                    string messageExtract = "";
                    string nagRoutine = "g05sa";
                    ASCIIEncoding textConvert = new ASCIIEncoding();
                    string errorString = textConvert.GetString(error);
                    // Tokens are runs of letters, digits, hyphens, dots and plus signs. Token 1
                    // selects the message, and token 3 is the reported n.
                    MatchCollection vars = Regex.Matches(errorString, @"[a-zA-Z0-9---.\+]+");

                    int varsCount = vars.Count;

                    if (ifail == -399)
                    { /* licence key*/
                        messageExtract = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key'" +
                            " menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for" +
                            " .NET requires you to get the licence before you start using it.\n Select the 'Request or install license" +
                            " key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (varsCount > 2)
                    {  /* more than one descriptive variable passed [e.g. routine has array passed] */

                        string displayType = vars[1].Value;
                        // If token 1 is not an integer, int.Parse throws here and the outer catch
                        // replaces ifail with -9000.
                        int displayTypeInt = int.Parse(displayType);

                        // Only codes 1, 2 and 4 have messages here. Any other code leaves the
                        // message empty, but the warning still shows ifail.
                        if (displayType == "1" && varsCount == 4 && ifail == 1)
                        {
                            messageExtract = String.Format("On entry, n = " + vars[3].Value + ".\n Constraint: n >= 0.");
                        }
                        else if (displayType == "2" && varsCount == 3 && ifail == 2)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                        else if (displayType == "4" && varsCount == 3 && ifail == 4)
                        {
                            messageExtract = String.Format("On entry, state vector has been corrupted or not initialized.");
                        }

                    }

                    g05state.Warning("\n  Message \n" + messageExtract + "\n    Call to    " + nagRoutine + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia selteRia)
            {
                ifail = selteRia.ErrorNumber;
                string nagRoutine = "g05sa";
                g05state.Warning("\n  Message : " + selteRia.Message + "\n   Call to   " + nagRoutine + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string nagRoutine = "g05sa";
                g05state.Warning("\n  Message : " + exception.Message + "\n    Call to   " + nagRoutine + " returned with ifail -9000, execution failed. ");
            }

        }/* end of g05sa */

    }/* end of class */ }/* end of namespace */
