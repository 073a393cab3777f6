/*
 * Holds the option state for the E04UCF solver and sets options on it. The constructor allocates
 * the four save arrays from the length fields, then has the native E04WB entry point initialize
 * them for the name E04UCF. Each Set(String) call then passes lwsav, iwsav and rwsav back to the
 * E04UE entry point with that same name, and Set(DataReader) feeds block lines to Set(String).
 * Every native call picks the 32- or 64-bit DLL by pointer size and reports nonzero status through
 * Warning, which is static and so shared by all instances.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;


namespace TalteRia
{
    public static partial class E04
    {

        // The class holds the options
        public class e04ucOptions
        {
            /// <summary>
            /// Lengths of cwsav, lwsav, iwsav and rwsav. The constructor sizes the arrays from them
            /// and passes them by ref, so the native initializer can write values back into these
            /// fields.
            /// </summary>
            internal int lcwsav = 1;   // initializers
            /// <summary>
            /// Each cwsav element is 80 bytes, so cwsav holds lcwsav * 80 bytes: 1 * 80 = 80 here.
            /// </summary>
            internal int cwsav_element_len = 80;
            internal int llwsav = 120;
            internal int liwsav = 610;
            internal int lrwsav = 475;
            /// <summary>
            /// Receives native error text; errbuf_len is what the native side is told, so it must
            /// match the array size of 200.
            /// </summary>
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;

            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// Because this is static, one delegate serves all instances: every constructor resets
            /// it to PrintManager.Warning, and assigning Warning on any instance changes it for all
            /// of them.
            /// </summary>
            private static PrintManager.MessageLogger warning;

            public e04ucOptions()
            {
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // The arrays are allocated before the initializer runs, from the field values at
                // that moment: 80 bytes, 120 ints, 610 ints and 475 doubles.
                cwsav = new byte[lcwsav * 80];
                lwsav = new int[llwsav];
                iwsav = new int[liwsav];
                rwsav = new double[lrwsav];
                cwsav_element_len = 80;
                int ifail = new int();
                // ifail enters as 1 and is overwritten by the native call, with 0 meaning success.
                ifail = 1;

                String rname = "E04WBF";
                int rnamelen = rname.Length;
                String solverName = "E04UCF";
                int ernamelen = solverName.Length;
                // ername tells the initializer which solver's option set to prepare; Set(String)
                // sends the same name again on every call.
                String ername = "E04UCF";
                int ername_len = ername.Length;

                if (IntPtr.Size == 4)
                {
                    E04WBFT32(MelraFen.GetByteArrayFromString(ername, ername.Length, (new byte[ername.Length])), ername_len, cwsav, cwsav_element_len, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, errbuf_len, ref ifail);
                }
                else
                {
                    // The 64-bit entry point takes every length as a long after the arrays.
                    // ernamelen and ername_len both equal 6 and fill the rname_len and ername_len
                    // slots.
                    E04WBFT64(MelraFen.GetByteArrayFromString(ername, ername.Length, (new byte[ername.Length])), cwsav, ref lcwsav, lwsav, ref llwsav, iwsav, ref liwsav, rwsav, ref lrwsav, errbuf, ref ifail, ernamelen, ername_len, cwsav_element_len, errbuf_len);
                }

                String errorType = "";
                String routineName = "E04WBF";
                // On the licence status the constructor warns and returns normally. An object is
                // still produced, with its arrays allocated and in whatever state the native call
                // left them.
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

                        // Both the code token and the token count must match. 99999 with five
                        // tokens and ifail 1 quotes m[4] as the bad name; 99998 with eight tokens
                        // and ifail 2 quotes m[4] to m[7] as the four array lengths.
                        if ((routineCode == "99999") && (indMax == 5 && ifail == 1))
                        {
                            errorType = String.Format("On entry, ername = '{0}' was not a valid method name.", m[4].Value);
                        }
                        if ((routineCode == "99998") && (indMax == 8 && ifail == 2))
                        {
                            String temp = String.Format("One or more of the save array lengths is too small. Supplied values are:lcwsav = {0}, llwsav = {1},liwsav = {2} and lrwsav = {3}.", m[4].Value, m[5].Value, m[6].Value, m[7].Value);
                            // temp is reused as a format string. The pattern excludes braces, so
                            // its tokens hold none, and this second Format returns temp unchanged.
                            errorType = String.Format(temp);
                        }
                    }

                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + ifail + "\n");
                }
            }

            public void Set(String str)
            {
                int dlist = 0;
                String routine_name = "E04UCF";
                int routine_name_len = routine_name.Length;
                // inform plays the role of ifail here: it starts at 1 and is overwritten by the
                // native call, with 0 meaning the option was accepted.
                int inform = 1;
                int str_len = str.Length;

                if (IntPtr.Size == 4)
                {
                    // Only lwsav, iwsav and rwsav go to the setter, together with the solver name,
                    // so they must be the arrays the constructor initialized; cwsav is not passed.
                    E04UEFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, MelraFen.GetByteArrayFromString(str, str.Length, (new byte[str.Length])), str_len, ref dlist, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, (new byte[routine_name.Length])), routine_name_len, lwsav, iwsav, rwsav, ref inform);
                }
                else
                {
                    E04UEFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, MelraFen.GetByteArrayFromString(str, str.Length, (new byte[str.Length])), ref dlist, MelraFen.GetByteArrayFromString(routine_name, routine_name.Length, (new byte[routine_name.Length])), lwsav, iwsav, rwsav, ref inform, str_len, routine_name_len);

                }

                String errorType = "";
                String routineName = "E04UEF";
                if (inform == -399)
                {
                    errorType = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + inform + "\n");
                    return;
                }
                if (inform != 0)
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

                        // Only inform 5 with exactly five tokens gets a specific text, quoting
                        // m[4] as the rejected option; other failures warn with an empty
                        // description.
                        if (indMax == 5 && inform == 5)
                        {
                            errorType = String.Format("The supplied option string is invalid. Supplied value was:{0}.", m[4].Value);
                        }

                    }
                    Warning("\n  Message \n" + errorType + "\n   routine  " + routineName + " returned with ifail = " + inform + "\n");
                }
            }

            /// <summary>
            /// Reads an options block between a Begin line and a line starting with End, skipping
            /// '*' lines; without a Begin line the search throws on null.
            /// </summary>
            public void Set(DataReader sr)
            {
                Regex reBegin = new Regex(@"^\s*Begin");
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
                input = sr.ReadLine();
                // End of input without an End line is accepted and simply ends the block.
                while (input != null && Regex.IsMatch(input, @"^\s*End") == false)
                {
                    if (reEndOrCrd.IsMatch(input) == false) Set(input);
                    input = sr.ReadLine();
                }
            }
            /// <summary>
            /// Both DLLs export the same symbol E04WBFT. The 32-bit form passes each buffer's
            /// length as an int right after that buffer.
            /// </summary>
            [DllImport("DTW3A02DA.dll",
            EntryPoint = "E04WBFT")]
            private extern static void E04WBFT32(byte[] ername, int ername_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,
            byte[] errbuf, int errbuf_len, ref int ifail);

            /// <summary>
            /// The 64-bit form moves all four lengths to the end as longs, in the order rname_len,
            /// ername_len, cwsav_element_len, errbuf_len.
            /// </summary>
            [DllImport("DTW6402DA.dll",
            EntryPoint = "E04WBFT")]
            private extern static void E04WBFT64(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,
            byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

            /// <summary>
            /// The setter takes the message logger and a print handler, the option text, dlist, the
            /// solver name and three save arrays, and returns its status in inform.
            /// </summary>
            [DllImport("DTW3A02DA.dll",
            EntryPoint = "E04UEFT")]
            private extern static void E04UEFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len,
            ref int dlist, byte[] routine_name, int routine_name_len, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform);

            [DllImport("DTW6402DA.dll",
            EntryPoint = "E04UEFT")]
            private extern static void E04UEFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str,
            ref int dlist, byte[] routine_name, int[] lwsav, int[] iwsav, double[] rwsav, ref int inform, long str_len, long routine_name_len);

            /// <summary>
            /// This logger is passed as print_rec to the native setter on each Set(String) call.
            /// </summary>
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


    }
}
