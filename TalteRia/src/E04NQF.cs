/*
 * Lets the caller set solver options by keyword string, by keyword plus integer, by keyword plus
 * real, or by reading a Begin/End block from a DataReader, which feeds each line to the string
 * overload. Each Set overload picks the 32- or 64-bit native entry point by pointer size. It
 * passes the instance's cw, iw and rw arrays and errbuf, then reads the status written back into
 * ifail. A nonzero status becomes text for the Warning delegate, while Message is handed to the
 * native call as its print callback. The ifail 1 text shows these arrays must already hold
 * initialized state before any Set call.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;


namespace TalteRia
{
    public static partial class E04
    {
        public partial class e04nqOptions
        {
            /// <summary>
            /// Passes one option string to the native routine. On 32-bit each buffer is followed by
            /// its length; on 64-bit all lengths come after the arrays, so the argument order
            /// differs between the two calls.
            /// </summary>
            public void Set(String dnstring)
            {
                int ifail = new int();
                // ifail enters the call as 1 and is passed by ref. Afterwards 0 means success,
                // -399 means no licence, and any other value leads to parsing errbuf.
                ifail = 1;
                int dnstring_len = dnstring.Length;

                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so exactly one of
                // the two native builds is called.
                if (IntPtr.Size == 4)
                {
                    // The option string goes in as a byte array sized to the string's length, and
                    // that length is also passed separately as dnstring_len.
                    E04NSFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), dnstring_len, cw, cw_element_len, iw, rw, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04NSFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), cw, iw, rw, errbuf, ref ifail, dnstring_len, cw_element_len, errbuf_len);
                }

                String errorType = "";
                String routineName = "E04NSF";
                // The licence case returns right after its warning and skips the errbuf parse.
                if (ifail == -399)
                {
                    errorType = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    // Decodes the whole 200-byte errbuf as ASCII, including bytes past the message
                    // text. NUL and space fall outside the pattern below, so they only separate
                    // tokens.
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    String stringEOL = asciiEncoding.GetString(errbuf);
                    // The class allows letters, digits, '-', '.' and '+'; the middle '---' is a
                    // range from '-' to '-'. So text like 'ab: 12 x.y' splits into the tokens ab,
                    // 12 and x.y.
                    string pattern = @"[a-zA-Z0-9---.\+]+";
                    MatchCollection m = Regex.Matches(stringEOL, pattern);
                    errorType = "";
                    int indMax = m.Count;
                    // With fewer than four tokens errorType stays empty, and the warning below
                    // still fires with just the routine name and ifail.
                    if (indMax > 3)
                    {
                        String routineCode = m[2].Value;
                        // Int32.Parse throws FormatException if the third token is not an integer,
                        // so this step relies on errbuf's third token being numeric.
                        int errorCode = Int32.Parse(routineCode);

                        // The token count selects the message. Four tokens with ifail 1 gives the
                        // initialization text; five tokens with ifail 2 quotes m[4] as the
                        // rejected option. Any other combination leaves errorType empty.
                        if (indMax == 4 && ifail == 1)
                        {
                            errorType = String.Format("Initialization method has not been called.");
                        }
                        if (indMax == 5 && ifail == 2)
                        {
                            errorType = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  {0}.", m[4].Value);
                        }
                    }
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }

            /// <summary>
            /// Same flow as Set(String), but ivalue is also passed by ref to the integer-valued
            /// entry point.
            /// </summary>
            public void Set(String dnstring, int ivalue)
            {
                int ifail = new int();
                ifail = 1;
                int dnstring_len = dnstring.Length;

                if (IntPtr.Size == 4)
                {
                    E04NTFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), dnstring_len, ref ivalue, cw, cw_element_len, iw, rw, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04NTFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), ref ivalue, cw, iw, rw, errbuf, ref ifail, dnstring_len, cw_element_len, errbuf_len);
                }

                String errorType = "";
                String routineName = "E04NTF";
                if (ifail == -399)
                {
                    errorType = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    String stringEOL = asciiEncoding.GetString(errbuf);
                    string pattern = @"[a-zA-Z0-9---.\+]+";
                    MatchCollection m = Regex.Matches(stringEOL, pattern);
                    errorType = "";
                    int indMax = m.Count;
                    if (indMax > 3)
                    {
                        String routineCode = m[2].Value;
                        int errorCode = Int32.Parse(routineCode);

                        if (indMax == 4 && ifail == 1)
                        {
                            errorType = String.Format("Initialization method has not been called.");
                        }
                        // With ifail 2, m[4] and m[5] are quoted as the option string and ivalue,
                        // which needs exactly six tokens; five or seven tokens leave the message
                        // empty.
                        if (indMax == 6 && ifail == 2)
                        {
                            errorType = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  {0} and ivalue = {1}.", m[4].Value, m[5].Value);
                        }

                    }
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }

            /// <summary>
            /// Real-valued counterpart: rvalue goes by ref to the E04NU entry point, and the error
            /// handling matches the integer overload, including the six-token check.
            /// </summary>
            public void Set(String dnstring, double rvalue)
            {
                int ifail = new int();
                ifail = 1;
                int dnstring_len = dnstring.Length;

                if (IntPtr.Size == 4)
                {
                    E04NUFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), dnstring_len, ref rvalue, cw, cw_element_len, iw, rw, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04NUFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, (new byte[dnstring.Length])), ref rvalue, cw, iw, rw, errbuf, ref ifail, dnstring_len, cw_element_len, errbuf_len);
                }

                String errorType = "";
                String routineName = "E04NUF";
                if (ifail == -399)
                {
                    errorType = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                    String stringEOL = asciiEncoding.GetString(errbuf);
                    string pattern = @"[a-zA-Z0-9---.\+]+";
                    MatchCollection m = Regex.Matches(stringEOL, pattern);
                    errorType = "";
                    int indMax = m.Count;
                    if (indMax > 3)
                    {
                        String routineCode = m[2].Value;
                        int errorCode = Int32.Parse(routineCode);

                        if (indMax == 4 && ifail == 1)
                        {
                            errorType = String.Format("Initialization method has not been called.");
                        }
                        if (indMax == 6 && ifail == 2)
                        {
                            errorType = String.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  {0} andrvalue = {1}.", m[4].Value, m[5].Value);
                        }

                    }
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }

            /// <summary>
            /// Skips lines up to the first one starting with Begin, then passes each following line
            /// except '*' lines to Set(String) until a line starting with End, or the end of input.
            /// </summary>
            public void Set(DataReader sr)
            {
                // Matches when a line's first non-blank text starts with Begin, so 'Begin options'
                // or 'Beginning' both count.
                Regex reBegin = new Regex(@"^\s*Begin");
                // Inside the block this filter in effect only skips '*' lines, because a line
                // starting with End already stops the loop before it is tested.
                Regex reEndOrCrd = new Regex(@"^\s*(\*|End)");
                String input = sr.ReadLine();
                if (reBegin.IsMatch(input) == false)
                {
                    input = sr.ReadLine();
                    while (reBegin.IsMatch(input) == false)
                    {
                        input = sr.ReadLine();
                    }
                }
                // The Begin line itself is never passed to Set; reading resumes on the line after
                // it.
                input = sr.ReadLine();
                // The End line is consumed but not sent to Set, and a block with no End line
                // simply runs until ReadLine returns null.
                while (input != null && Regex.IsMatch(input, @"^\s*End") == false)
                {
                    if (reEndOrCrd.IsMatch(input) == false) Set(input);
                    input = sr.ReadLine();
                }

            }

            /// <summary>
            /// Message is handed to each native call as its print callback, so output produced
            /// during a Set call goes to this logger.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }

            /// <summary>
            /// Warning is invoked directly with every error text built in the Set overloads, so it
            /// must be non-null whenever a call fails.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }

    }
}
