/*
 * Wraps native option-handling routines for four option classes, choosing a 32-bit or a 64-bit
 * library entry point by pointer size. Each constructor allocates fixed-size character, integer
 * and real save arrays and calls a native initialiser to fill them. It reports any non-zero status
 * through the Warning logger. The Set methods of e04ncOptions, e04nfOptions and e04nkOptions pass
 * one option string, or each line of a Begin/End block from a DataReader, to a native routine that
 * works on those same arrays, so every Set call relies on the arrays the constructor prepared.
 * e04nqOptions instead prepares cw, iw and rw through an initialiser that also takes the print
 * callbacks.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    public static partial class E04
    {
        public partial class e04ncOptions
        {
            /// <summary>
            /// These are the save array sizes passed by reference to the initialiser. lcwsav counts
            /// 80-character elements, so cwsav gets 1 × 80 = 80 bytes, and lwsav, iwsav and rwsav
            /// get 120, 610 and 475 elements.
            /// </summary>
            internal int lcwsav = 1;
            internal int cwsav_element_len = 80;
            internal int llwsav = 120;
            internal int liwsav = 610;
            internal int lrwsav = 475;
            /// <summary>
            /// errbuf receives native error text on a non-zero status. errbuf_len is passed as its
            /// length, so the two values must stay equal.
            /// </summary>
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            public e04ncOptions()
            {
                // warning is static, so this assignment resets the Warning logger for every
                // instance of the class, not only this one. mlogger is per instance.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // cwsav is lcwsav elements of 80 bytes each. The 80 must match cwsav_element_len,
                // which is passed alongside as the element length.
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                cwsav_element_len = 80;
                // ifail starts at 1 and is passed by reference. The native routine writes the
                // status back, and the checks below treat 0 as success.
                int ifail = 1;
                // rname's length is only passed in the 64-bit call, as rname_len. ername names the
                // routine the arrays are prepared for, and the error text below reports an invalid
                // one.
                string rname = "E04NCF";
                int rnameLength = rname.Length;
                string ername = "E04NCF";
                int ernameLength = ername.Length;
                // IntPtr.Size is 4 in a 32-bit process, so this branch takes the 32-bit entry
                // point and any other size takes the 64-bit one.
                if (IntPtr.Size == 4)
                {
                    // The 32-bit form takes each string or buffer length as an int right after its
                    // array. The 64-bit form below takes all lengths as trailing long values.
                    E04WBFT32(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), ernameLength, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // lcwsav, llwsav, liwsav and lrwsav go by reference, so any value the routine
                    // writes back replaces the instance field.
                    E04WBFT64(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, rnameLength, ernameLength, cwsav_element_len, errbuf_len);
                }
                string routine = "E04WBF";
                // Status -399 is handled before any buffer parsing: the licence text goes to
                // Warning and the constructor returns without reading errbuf.
                if (ifail == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    // The whole 200-byte buffer is decoded. Trailing zero bytes become '\0'
                    // characters, which are outside the token pattern and so add no tokens.
                    string errorText = new ASCIIEncoding().GetString(errbuf);
                    // The class matches letters, digits, '.', '+' and '-' (the range '-' to '-'),
                    // so spaces, asterisks and other punctuation split the text. For example, "a b
                    // 99999 c NAME" gives five tokens, with tokens[2] = "99999" and tokens[4] =
                    // "NAME".
                    MatchCollection tokens = Regex.Matches(errorText, "[a-zA-Z0-9---.\\+]+");
                    string message = "";
                    int tokenCount = tokens.Count;
                    // Four or more tokens are needed before tokens[2] is read. With three or
                    // fewer, message stays empty and only the status is reported.
                    if (tokenCount > 3)
                    {
                        string code = tokens[2].Value;
                        // The parsed value is not kept. int.Parse throws FormatException when the
                        // third token is not an integer, so such a buffer ends the constructor
                        // with an exception instead of a warning.
                        int.Parse(code);
                        // The code, the token count and the status must all agree. Code 99999 with
                        // five tokens and ifail 1 takes the name from tokens[4], code 99998 with
                        // eight tokens and ifail 2 covers the array lengths, and any other
                        // combination leaves message empty.
                        if (code == "99999" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, ername = '{0}' was not a valid method name.", tokens[4].Value);
                        }
                        else if (code == "99998" && tokenCount == 8 && ifail == 2)
                        {
                            message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", tokens[4].Value, tokens[5].Value, tokens[6].Value, tokens[7].Value);
                        }
                    }
                    // This is reached for every status other than 0 and -399, even when no known
                    // code matched and message is empty.
                    Warning("\n  Message \n" + message + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                }
            }

            public void Set(string str)
            {
                // dlist is passed by reference starting at 0. inform starts at 1 and comes back as
                // the status, with 0 taken as success below.
                int dlist = 0;
                // This is the same name the constructor gave as ername, so the option is handled
                // for the routine whose arrays were prepared.
                string routineName = "E04NCF";
                int routineNameLength = routineName.Length;
                int inform = 1;
                int strLength = str.Length;
                if (IntPtr.Size == 4)
                {
                    // Message, read at call time, is the print callback, so native output for this
                    // option goes to the current per-instance logger. lwsav, iwsav and rwsav are
                    // passed without their lengths, and cwsav is not passed.
                    E04NEFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), strLength, ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), routineNameLength, lwsav, iwsav, rwsav, ref inform);
                }
                else
                {
                    E04NEFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), lwsav, iwsav, rwsav, ref inform, strLength, routineNameLength);
                }
                // This name is used only in the warning text.
                string routine = "E04NEF";
                if (inform == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                    return;
                }
                if (inform != 0)
                {
                    // Unlike the constructor, this path does not read errbuf, so the warning
                    // carries only the routine name and inform.
                    Warning("\n  Message \n" + "" + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                }
            }

            /// <summary>
            /// Reads an option block. Lines up to and including the first one that starts with
            /// "Begin" are skipped. Then each line is passed to Set(string) until a line starts
            /// with "End", or the input ends; lines starting with "*" are skipped.
            /// </summary>
            public void Set(DataReader sr)
            {
                Regex beginPattern = new Regex("^\\s*Begin");
                // Only a line starting with "End" ends the block; "*" lines are skipped. Leading
                // whitespace is allowed.
                Regex endPattern = new Regex("^\\s*End");
                string line = sr.ReadLine();
                while (!beginPattern.IsMatch(line))
                {
                    line = sr.ReadLine();
                }
                // This read consumes the Begin line itself, so that line is never passed to
                // Set(string).
                line = sr.ReadLine();
                while (line != null && !endPattern.IsMatch(line))
                {
                    // A line counts as a comment when its first non-blank character is '*'. Every
                    // other line, including a blank one, is a separate Set(string) call into the
                    // native routine.
                    if (!Regex.IsMatch(line, "^\\s*\\*")) Set(line);
                    line = sr.ReadLine();
                }
            }

            /// <summary>
            /// Set(string) reads this logger at each call, so a change affects only later calls on
            /// this instance.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }

            /// <summary>
            /// The setter writes the static field, so a new logger applies to all instances of this
            /// class until another constructor runs and resets it to PrintManager.Warning.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }

        /// <summary>
        /// This class follows the same pattern as e04ncOptions, prepared for the name E04NFF and
        /// with option lines parsed by the E04NHFT entry point.
        /// </summary>
        public class e04nfOptions
        {
            /// <summary>
            /// These save arrays are filled by the initialiser in the constructor and then passed
            /// to every Set(string) call, so they carry option state from one call to the next.
            /// </summary>
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// This field is shared by all e04nfOptions instances, while mlogger above belongs to
            /// one instance.
            /// </summary>
            private static PrintManager.MessageLogger warning;

            /// <summary>
            /// Both E04WBFT imports bind the same export name and differ only in library and
            /// argument layout. The 32-bit layout places an int length after each string or buffer
            /// argument.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04WBFT")]
            private static extern void E04WBFT32(byte[] ername, int ername_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, int errbuf_len, ref int ifail);

            /// <summary>
            /// The 64-bit layout moves every length to the end as a long, in the order rname,
            /// ername, cwsav element and errbuf. rname_len has no matching array argument.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
            private static extern void E04WBFT64(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

            /// <summary>
            /// print_rec receives the Message logger and print_rech a PrintManager delegate object.
            /// str is one option line, and inform returns the status.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NHFT")]
            private static extern void E04NHFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len, ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NHFT")]
            private static extern void E04NHFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

            /// <summary>
            /// These sizes are the same as in e04ncOptions: one 80-byte character element and 120,
            /// 610 and 475 logical, integer and real slots.
            /// </summary>
            internal int lcwsav = 1;
            internal int cwsav_element_len = 80;
            internal int llwsav = 120;
            internal int liwsav = 610;
            internal int lrwsav = 475;
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            public e04nfOptions()
            {
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                cwsav_element_len = 80;
                // ifail is overwritten by the native call. It must start non-zero only so that an
                // untouched value still reads as a failure below.
                int ifail = 1;
                string rname = "E04NFF";
                int rnameLength = rname.Length;
                string ername = "E04NFF";
                int ernameLength = ername.Length;
                // As in e04ncOptions, pointer size selects between the two import layouts declared
                // above.
                if (IntPtr.Size == 4)
                {
                    E04WBFT32(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), ernameLength, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04WBFT64(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, rnameLength, ernameLength, cwsav_element_len, errbuf_len);
                }
                string routine = "E04WBF";
                if (ifail == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                    return;
                }
                // Buffer tokens are parsed the same way as in e04ncOptions. Only codes 99999 and
                // 99998 with matching token counts and ifail values give a message.
                if (ifail != 0)
                {
                    string errorText = new ASCIIEncoding().GetString(errbuf);
                    MatchCollection tokens = Regex.Matches(errorText, "[a-zA-Z0-9---.\\+]+");
                    string message = "";
                    int tokenCount = tokens.Count;
                    if (tokenCount > 3)
                    {
                        string code = tokens[2].Value;
                        // int.Parse throws FormatException for a non-numeric third token, which
                        // ends the constructor before any warning is written.
                        int.Parse(code);
                        if (code == "99999" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, ername = '{0}' was not a valid method name.", tokens[4].Value);
                        }
                        else if (code == "99998" && tokenCount == 8 && ifail == 2)
                        {
                            message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", tokens[4].Value, tokens[5].Value, tokens[6].Value, tokens[7].Value);
                        }
                    }
                    Warning("\n  Message \n" + message + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                }
            }

            public void Set(string str)
            {
                int dlist = 0;
                string routineName = "E04NFF";
                int routineNameLength = routineName.Length;
                int inform = 1;
                int strLength = str.Length;
                if (IntPtr.Size == 4)
                {
                    // The lwsav, iwsav and rwsav filled by the E04NFF initialiser go to E04NHFT,
                    // and Message receives any native output.
                    E04NHFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), strLength, ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), routineNameLength, lwsav, iwsav, rwsav, ref inform);
                }
                else
                {
                    E04NHFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), lwsav, iwsav, rwsav, ref inform, strLength, routineNameLength);
                }
                string routine = "E04NHF";
                if (inform == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                    return;
                }
                // Any non-zero inform other than -399 produces a warning with an empty message
                // body.
                if (inform != 0)
                {
                    Warning("\n  Message \n" + "" + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                }
            }

            public void Set(DataReader sr)
            {
                Regex beginPattern = new Regex("^\\s*Begin");
                Regex endPattern = new Regex("^\\s*End");
                string line = sr.ReadLine();
                // Precondition: the input must contain a Begin line, because this scan has no null
                // test, unlike the block loop below.
                while (!beginPattern.IsMatch(line))
                {
                    line = sr.ReadLine();
                }
                line = sr.ReadLine();
                // A null line ends the block as an End line would, so an unterminated block still
                // applies every remaining line.
                while (line != null && !endPattern.IsMatch(line))
                {
                    if (!Regex.IsMatch(line, "^\\s*\\*")) Set(line);
                    line = sr.ReadLine();
                }
            }

            public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }

            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }

        /// <summary>
        /// This class follows the same pattern for E04NKF, with smaller integer and real save
        /// arrays and E04NMFT as the option parser.
        /// </summary>
        public class e04nkOptions
        {
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;
            private PrintManager.MessageLogger mlogger;
            private static PrintManager.MessageLogger warning;

            [DllImport("DTW3A02DA.dll", EntryPoint = "E04WBFT")]
            private static extern void E04WBFT32(byte[] ername, int ername_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04WBFT")]
            private static extern void E04WBFT64(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav, byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NMFT")]
            private static extern void E04NMFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len, ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NMFT")]
            private static extern void E04NMFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str, ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

            internal int lcwsav = 1;
            internal int cwsav_element_len = 80;
            /// <summary>
            /// These are 20, 380 and 285 slots, fewer than the 120, 610 and 475 used by
            /// e04ncOptions and e04nfOptions, while cwsav keeps one 80-byte element.
            /// </summary>
            internal int llwsav = 20;
            internal int liwsav = 380;
            internal int lrwsav = 285;
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            public e04nkOptions()
            {
                // This resets the static Warning logger shared by every e04nkOptions instance.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                cwsav_element_len = 80;
                int ifail = 1;
                string rname = "E04NKF";
                int rnameLength = rname.Length;
                string ername = "E04NKF";
                int ernameLength = ername.Length;
                if (IntPtr.Size == 4)
                {
                    // ername is E04NKF, so the initialiser prepares these smaller arrays for that
                    // routine, and Set(string) later passes the same name.
                    E04WBFT32(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), ernameLength, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04WBFT64(MelraFen.GetByteArrayFromString(ername, ername.Length, new byte[ername.Length]), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, rnameLength, ernameLength, cwsav_element_len, errbuf_len);
                }
                string routine = "E04WBF";
                if (ifail == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    string errorText = new ASCIIEncoding().GetString(errbuf);
                    MatchCollection tokens = Regex.Matches(errorText, "[a-zA-Z0-9---.\\+]+");
                    string message = "";
                    int tokenCount = tokens.Count;
                    if (tokenCount > 3)
                    {
                        string code = tokens[2].Value;
                        int.Parse(code);
                        if (code == "99999" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, ername = '{0}' was not a valid method name.", tokens[4].Value);
                        }
                        else if (code == "99998" && tokenCount == 8 && ifail == 2)
                        {
                            message = string.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = , llwsav = ,liwsav = and lrwsav = .", tokens[4].Value, tokens[5].Value, tokens[6].Value, tokens[7].Value);
                        }
                    }
                    Warning("\n  Message \n" + message + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                }
            }

            public void Set(string str)
            {
                int dlist = 0;
                string routineName = "E04NKF";
                int routineNameLength = routineName.Length;
                int inform = 1;
                int strLength = str.Length;
                if (IntPtr.Size == 4)
                {
                    // E04NMFT receives the arrays filled by the constructor. The 64-bit call below
                    // moves strLength and routineNameLength to the end as long arguments.
                    E04NMFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), strLength, ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), routineNameLength, lwsav, iwsav, rwsav, ref inform);
                }
                else
                {
                    E04NMFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, new byte[str.Length]), ref dlist, MelraFen.GetByteArrayFromString(routineName, routineName.Length, new byte[routineName.Length]), lwsav, iwsav, rwsav, ref inform, strLength, routineNameLength);
                }
                string routine = "E04NMF";
                if (inform == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                    return;
                }
                if (inform != 0)
                {
                    // The warning reports only the routine name and inform, because errbuf is not
                    // read on this path.
                    Warning("\n  Message \n" + "" + "\n   routine  " + routine + " returned with ifail = " + inform + "\n");
                }
            }

            /// <summary>
            /// This reads the block in the same way as the other classes: it starts after a Begin
            /// line, skips "*" lines and stops at "End" or the end of input.
            /// </summary>
            public void Set(DataReader sr)
            {
                Regex beginPattern = new Regex("^\\s*Begin");
                Regex endPattern = new Regex("^\\s*End");
                string line = sr.ReadLine();
                while (!beginPattern.IsMatch(line))
                {
                    line = sr.ReadLine();
                }
                line = sr.ReadLine();
                while (line != null && !endPattern.IsMatch(line))
                {
                    // Lines whose first non-blank character is '*' are skipped. Every other line,
                    // including a blank one, goes to Set(string) as its own native call.
                    if (!Regex.IsMatch(line, "^\\s*\\*")) Set(line);
                    line = sr.ReadLine();
                }
            }

            public PrintManager.MessageLogger Message
            {
                get { return mlogger; }
                set { mlogger = value; }
            }

            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }
        }

        public partial class e04nqOptions
        {
            /// <summary>
            /// cw, iw and rw are the workspace arrays for this class. Unlike the other classes, no
            /// routine name is passed, and the initialiser takes the print callbacks too.
            /// </summary>
            internal byte[] cw;
            internal int[] iw;
            internal double[] rw;
            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// This field is static, so every e04nqOptions instance shares one Warning logger.
            /// </summary>
            private static PrintManager.MessageLogger warning;

            /// <summary>
            /// The initialiser receives Message as print_rec and takes lencw, leniw and lenrw by
            /// reference. In the 32-bit form each length follows its array as an int.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NPFT")]
            private static extern void E04NPFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] cw, int cw_element_len, ref int lencw, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NPFT")]
            private static extern void E04NPFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] cw, ref int lencw, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, ref int ifail, long cw_element_len, long errbuf_len);

            /// <summary>
            /// E04NSFT takes one dnstring with cw, iw and rw but no array sizes, so it relies on
            /// the arrays as sized in the constructor.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NSFT")]
            private static extern void E04NSFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, byte[] cw, int cw_element_len, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NSFT")]
            private static extern void E04NSFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long cw_element_len, long errbuf_len);

            /// <summary>
            /// E04NTFT has the same layout as E04NSFT with an added ivalue passed by reference.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NTFT")]
            private static extern void E04NTFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, ref int ivalue, byte[] cw, int cw_element_len, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NTFT")]
            private static extern void E04NTFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, ref int ivalue, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long cw_element_len, long errbuf_len);

            /// <summary>
            /// E04NUFT has the same layout as E04NSFT with a double rvalue passed by reference.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E04NUFT")]
            private static extern void E04NUFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, ref double rvalue, byte[] cw, int cw_element_len, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll", EntryPoint = "E04NUFT")]
            private static extern void E04NUFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, ref double rvalue, byte[] cw, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long cw_element_len, long errbuf_len);

            /// <summary>
            /// cw holds 600 elements of 8 bytes, 4800 bytes in all. Each 600 equals the minimum
            /// named in the constructor's error texts, so lowering any of them would meet codes
            /// 1001 to 1003.
            /// </summary>
            internal int lencw = 600;
            internal int cw_element_len = 8;
            internal int leniw = 600;
            internal int lenrw = 600;
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            public e04nqOptions()
            {
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // cw is lencw × 8 = 600 × 8 = 4800 bytes. The 8 must match cw_element_len, which
                // is passed as the element length.
                cw = new byte[lencw * 8];
                iw = new int[leniw];
                rw = new double[lenrw];
                cw_element_len = 8;
                // The native call writes the status into ifail. 0 is taken as success and -399 as
                // the licence case.
                int ifail = 1;
                if (IntPtr.Size == 4)
                {
                    // Message, the per-instance logger, is the print callback during
                    // initialisation.
                    E04NPFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, cw, cw_element_len, ref lencw, iw, ref leniw, rw, ref lenrw, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    E04NPFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, cw, ref lencw, iw, ref leniw, rw, ref lenrw, errbuf, ref ifail, cw_element_len, errbuf_len);
                }
                string routine = "E04NPF";
                if (ifail == -399)
                {
                    string licenceText = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                    Warning("\n  Message \n" + licenceText + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                    return;
                }
                if (ifail != 0)
                {
                    // The buffer is decoded in full, and zero bytes fall outside the token pattern
                    // below and so are ignored.
                    string errorText = new ASCIIEncoding().GetString(errbuf);
                    MatchCollection tokens = Regex.Matches(errorText, "[a-zA-Z0-9---.\\+]+");
                    string message = "";
                    int tokenCount = tokens.Count;
                    if (tokenCount > 3)
                    {
                        string code = tokens[2].Value;
                        int.Parse(code);
                        // Codes 1001, 1002 and 1003 map to lencw, leniw and lenrw. Each needs
                        // exactly five tokens and ifail 1, and any other combination leaves
                        // message empty.
                        if (code == "1001" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, lencw = . Constraint: lencw >= 600.", tokens[4].Value);
                        }
                        else if (code == "1002" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, leniw = . Constraint: leniw >= 600.", tokens[4].Value);
                        }
                        else if (code == "1003" && tokenCount == 5 && ifail == 1)
                        {
                            message = string.Format("On entry, lenrw = . Constraint: lenrw >= 600.", tokens[4].Value);
                        }
                    }
                    // This is reached for every status other than 0 and -399, whether or not a
                    // code matched.
                    Warning("\n  Message \n" + message + "\n   routine  " + routine + " returned with ifail = " + ifail + "\n");
                }
            }
        }
    }
}
