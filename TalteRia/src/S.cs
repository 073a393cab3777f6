/*
 * Exposes native special-function entries from two DLLs, one for each process bitness, as static
 * methods that pick the 32-bit or 64-bit import from IntPtr.Size. Most methods pass a 200-byte
 * error buffer and an ifail of 1. When ifail comes back nonzero, they decode the buffer as ASCII,
 * split it into tokens, and match token 1, the token count and ifail against fixed cases to build
 * a message for PrintManager.Warning. Any exception in the try block, including one from parsing,
 * sets ifail to -9000; three methods first catch SelteRia and keep its ErrorNumber. Methods
 * without ifail return 0.0 after an exception.
 */
using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

/// <summary>
/// This namespace contains all the NAG .NET Wrapper classes
/// </summary>
namespace TalteRia
{
    /// <summary>
    ///   <para>
    /// S chapter contains implementations of approximation to one or more of:
    /// an elementary transcendental function
    /// a mathematical constant
    /// a physical constant
    /// </para>
    ///   <para>
    /// Naming Convention for the S chapter
    /// This provides a guide to the function or functionality provided in the NAG C
    /// Library by members of the S-Chapter.
    /// The routines in this Chapter calculate approximations to one or more of:
    /// -an elementary transcendental function, such as nag_log;
    /// -a mathematical constants, such as π;
    /// - a physical constant such as the speed of sound in air,
    /// speed_of_sound_in_air and see nag_sdp_class_thermal_const.
    /// </para>
    /// </summary>
    /// <system classification="system" />
    /// <status code="new">
    ///   <para>The method has been newly added.</para>
    ///   <para>Warning – The method is still being tested and may undergo alteration to function signature, features, and functionality.</para>
    /// </status>
    /// <priority p="10" r="1" />
    /// <reliability b="A">
    ///   <keywords>
    ///     <keyword str="Elementary trannscendental functions" />
    ///     <keyword str="Physical constants" />
    ///     <keyword str="Mathematical constants" />
    ///   </keywords>
    /// </reliability>
    /// <detail level="none" />
    public static class S
    {
        /*=S01BAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Hyperbolic arc sine (sinh-1x)                                                  *
         * int NAG_CALL s01bac(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S01BAFT")]
        private static extern double S01BAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// The 64-bit import differs from the 32-bit one only in where the buffer length goes and
        /// how wide it is. The 32-bit form takes an int straight after the buffer; the 64-bit form
        /// takes an Int64 after ifail. Both bind the export S01BAFT, so each declaration must keep
        /// exactly the argument order its DLL expects.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S01BAFT")]
        private static extern double S01BAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the value the native S01BAFT entry computes for x and reports the outcome in
        /// ifail. ifail is 0 when the native call reports no failure, the native status when it
        /// does, and -9000 when anything inside the wrapper throws. A nonzero status always
        /// produces a warning. Only code 99999 with ifail 1 gets its own text, which shows the
        /// rejected x against the constraint x &gt; -1.0.
        /// </summary>
        public static double s01ba(double x, out int ifail)
        {
            // Default result. It is returned unchanged only when the native call throws before
            // assigning f; the catch block never touches it.
            double f = 0.0;
            // An out parameter must be assigned on every path. This value is replaced before the
            // native call and again in the catch block.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // One try block guards both the native call and the parsing of its error text, so a
            // failure in either ends in the same -9000 report.
            try
            {
            // A new buffer on every call, zero-filled by the runtime. The native side writes its
            // error text at the front. The untouched tail stays zero and decodes to '\0'
            // characters, which the token pattern below never matches.
            errbuf = new Byte[200];
            // Must equal the array length, because it tells the native side how many bytes it may
            // write.
            errbuf_len = 200;
            // Entry value handed to the native routine through the ref argument. The routine
            // replaces it with its own status, and only the value after the call is examined.
            ifail = 1;
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so any size other than 4
            // uses the DTW6402DA.dll import.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // x is passed by reference because the native entry takes its scalars by
                    // address. Only the parameter's local copy is exposed, so the caller's
                    // variable cannot change.
                    f = S01BAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // The same call through the 64-bit layout. The int errbuf_len widens
                    // implicitly to the Int64 parameter.
                    f = S01BAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Every nonzero status, positive or negative, is reported. A zero status skips all message
        // work and returns f directly.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s01ba";
            // ASCII decoding turns each of the 200 bytes into one character. The text therefore
            // keeps its zero padding, and any byte above 127 becomes '?'.
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            String ErrReturn = encoder.GetString(errbuf);
            // Splits the text into runs of letters, digits, '-', '.' and '+'. Spaces, other
            // punctuation and the zero padding separate tokens, while a signed number such as -2.5
            // or 1.0e+3 stays one token. The checks below assume token 1 holds the numeric error
            // code and that tokens 3 onward hold argument values.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            // The count tells message layouts apart. With 2 tokens or fewer, no specific message
            // is built.
            int numMatches = matches.Count;

            // Status -399 gets a fixed licence text without the buffer being read. Testing it
            // first keeps the code lookup below from running for that status.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// Token 1 is the native error code, kept as text for the string comparisons below.
        	String stringReturn = matches[1].Value;
    		// Acts only as a check: its result is discarded, but a non-numeric token 1 throws
    		// FormatException. The catch below turns that into ifail -9000 and a different
    		// warning.
    		System.Int32.Parse(stringReturn);
             
             // Code, token count and ifail must all agree. Example: ifail 1 with tokens t0, 99999,
             // t2, -2.0 gives a count of 4, so the branch matches and token 3 (-2.0) is shown as
             // the rejected x. Any other combination leaves errMessage empty.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > ( - 1.0).", 
         		matches[3].Value);
    		}
         }
            // Reached for every nonzero status whose parsing did not throw, even when errMessage
            // is still empty. Unrecognised codes therefore still show the method name and the
            // ifail value.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Marks a failure inside the wrapper, such as a missing DLL, a missing entry point or
    		// the FormatException above, apart from any native status. If the exception came after
    		// the native call, this overwrites the native status.
    		ifail = -9000;
    		String callingMethod = "s01ba";
    		// The exception message stands in for the decoded text; the error buffer is not read
    		// on this path.
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // After a soft native failure, f holds whatever the native call returned. After an
            // exception raised past the native call, f also keeps that value even though ifail is
            // -9000.
            return f;
        }

        /*=S07AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Arc tangent, tan-1x                                                            *
         * int NAG_CALL s07aac(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S07AAFT")]
        private static extern double S07AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// The same paired layouts as the other one-argument entries: the 32-bit import takes the
        /// length as an int after the buffer, the 64-bit import takes it as an Int64 at the end.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S07AAFT")]
        private static extern double S07AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Wraps the native S07AAFT entry for one argument x. Two soft failures get their own text.
        /// Code 99999 with ifail 1 is described as an argument too large with a zero result. Code
        /// 99998 with ifail 2 is an argument too close to an odd multiple of pi/2. Neither text
        /// includes a value, so both expect exactly three tokens.
        /// </summary>
        public static double s07aa(double x, out int ifail)
        {
            // Left at 0.0 only when the native call throws.
            double f = 0.0;
            // Assigned first to satisfy the out-parameter rule; both the call and the catch
            // overwrite it.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing together, so an exception in either yields ifail
            // -9000.
            try
            {
            // Zero-filled on each call, so no text from an earlier call can be mistaken for new
            // tokens.
            errbuf = new Byte[200];
            // Tells the native side the buffer's capacity. Keep it equal to the array length if
            // the size changes.
            errbuf_len = 200;
            // Handed in through the ref argument and replaced by the native status.
            ifail = 1;
            // A 4-byte pointer means a 32-bit process; any other size uses the 64-bit import.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S07AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S07AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A zero status returns f at once, without decoding the buffer.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s07aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all 200 bytes, padding included, one character per byte.
            String ErrReturn = encoder.GetString(errbuf);
            // Tokens are runs of letters, digits, '-', '.' and '+'. Token 1 is read as the error
            // code.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status takes priority over the code lookup.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	String stringReturn = matches[1].Value;
    		// A non-numeric token 1 throws FormatException here, ending in the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99999, t2 selects the too-large text. Code 99999
             // with ifail 2, or with four tokens, matches no branch and leaves the message empty.
             if(stringReturn == "99999" &&  numMatches == 3 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"The method has been called with an argument that is too large;
the default result returned is zero.");
    		}
             else if(stringReturn == "99998" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Reached only with code 99998, ifail 2 and three tokens. Per the text, f still
           		 // carries a large result of the correct sign, so callers should check ifail
           		 // before using it.
           		 errMessage = String.Format(@"The method has been called with an argument that is too close to
an odd multiple of pi / 2, at which the function is infinite;
the method has returned a value with the correct sign but a more or less
arbitrary but large magnitude.");
    		}
         }
            // Printed for every nonzero status that gets past the parsing, with an empty message
            // when no branch matched.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper-side failure code, distinct from the native statuses 1 and 2 handled above.
    		ifail = -9000;
    		String callingMethod = "s07aa";
    		// Reports the exception text; the native error buffer is ignored on this path.
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // Returns the native value even after ifail 1 or 2.
            return f;
        }

        /*=S09AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Inverse sine (sin-1x)                                                          *
         * int NAG_CALL s09aac(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S09AAFT")]
        private static extern double S09AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Binds S09AAFT in both layouts. The 64-bit declaration moves the buffer length after
        /// ifail and widens it to Int64.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S09AAFT")]
        private static extern double S09AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S09AAFT value for x. Its only decoded failure is code 99999 with
        /// ifail 1; that text states the constraint |x| &lt;= 1 and shows the rejected x taken from
        /// token 3.
        /// </summary>
        public static double s09aa(double x, out int ifail)
        {
            // Returned as is when the native call throws.
            double f = 0.0;
            // Set here so the out parameter is assigned on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Everything from buffer allocation to the warning runs under this try, so regex or
            // parse failures also become ifail -9000.
            try
            {
            // A fresh zero-filled buffer; the native side writes its error text into the front of
            // it.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status passed by reference; the native routine overwrites it.
            ifail = 1;
            // Chooses the DTW3A02DA.dll import only for 4-byte pointers.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // x travels by reference as a local copy, so the caller's value is unaffected.
                    f = S09AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // The int length widens to the Int64 parameter of the 64-bit layout.
                    f = S09AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Nothing is decoded or printed after a zero status.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s09aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // One character per byte, including the trailing zeros.
            String ErrReturn = encoder.GetString(errbuf);
            // Zeros, spaces and other punctuation split tokens. '-', '.' and '+' stay inside
            // tokens, so numbers survive whole.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // Fixed licence text; the buffer is not consulted for this status.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// Token 1 holds the native error code.
        	String stringReturn = matches[1].Value;
    		// Used only for its exception: a non-numeric token 1 diverts to the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Needs four tokens, with token 3 holding x. Example: x = 1.5 rejected with ifail 1
             // gives tokens t0, 99999, t2, 1.5, and the message shows x = 1.5.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= 1.", 
         		matches[3].Value);
    		}
         }
            // Issued even when errMessage stayed empty, so other codes still show their ifail.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Replaces any native status with -9000.
    		ifail = -9000;
    		String callingMethod = "s09aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // Returns the native result even when ifail is 1.
            return f;
        }

        /*=S09ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Inverse cosine (cos-1x)                                                        *
         * int NAG_CALL s09abc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S09ABFT")]
        private static extern double S09ABFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// The same two layouts as S09AAFT; only the export name differs.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S09ABFT")]
        private static extern double S09ABFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S09ABFT value for x. Its single decoded failure is code 99999 with
        /// ifail 1 and four tokens, which shows the rejected x against the constraint |x| &lt;= 1.
        /// </summary>
        public static double s09ab(double x, out int ifail)
        {
            // Stays 0.0 only if the native call throws.
            double f = 0.0;
            // The out parameter is assigned up front and overwritten later.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            try
            {
            // This 200-byte buffer and the length below must agree.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry value for the ref status; the call replaces it.
            ifail = 1;
            // Any pointer size other than 4 routes to the 64-bit DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // The native entry receives the address of the local x.
                    f = S09ABFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S09ABFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A zero status returns immediately with the native value.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s09ab";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes the whole buffer. Zero bytes become '\0' characters that fall between
            // tokens.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is the error code and token 3 the argument value.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is handled before any token lookup.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	String stringReturn = matches[1].Value;
    		// A non-numeric code token throws FormatException here, which reaches the catch and
    		// sets ifail -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, -3 with ifail 1 give 'x = -3'. The same code with a
             // count other than 4 leaves the message empty.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= 1.", 
         		matches[3].Value);
    		}
         }
            // Warns for every nonzero status that survived parsing.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure code, distinct from the native statuses.
    		ifail = -9000;
    		String callingMethod = "s09ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // f is the native return value whenever the call completed.
            return f;
        }

        /*=S10AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Hyperbolic sine, sinh x                                                        *
         * int NAG_CALL s10aac(double x);                                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S10AAFT")]
        private static extern double S10AAFT32(ref double x);
        /// <summary>
        /// An argument-only entry. Neither layout carries an error buffer or a status, so the two
        /// declarations differ only in the DLL name.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S10AAFT")]
        private static extern double S10AAFT64(ref double x);
        /// <summary>
        /// Returns the native S10AAFT value for x. With no ifail, the only failure it can see is an
        /// exception from the call itself, such as a missing DLL or entry point. That case prints a
        /// warning and the method returns 0.0.
        /// </summary>
        public static double s10aa(double x)
        {
            // Returned when the call throws. A caller can tell this apart from a genuine 0.0
            // result only through the warning.
            double f = 0.0;

            // Only the native call is guarded; there is no buffer to parse.
            try
            {
            // A 4-byte pointer selects DTW3A02DA.dll; anything else selects DTW6402DA.dll.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local copy of x.
                    f = S10AAFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S10AAFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// The warning names the method but gives no ifail, since this wrapper has none.
    		String callingMethod = "s10aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0 after an exception.
            return f;
        }

        /*=S10ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Hyperbolic sine, sinh x                                                        *
         * int NAG_CALL s10abc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S10ABFT")]
        private static extern double S10ABFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Binds S10ABFT with the standard buffer and status arguments in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S10ABFT")]
        private static extern double S10ABFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S10ABFT value for x. Code 99999 with ifail 1 and four tokens gives a
        /// text stating |x| &lt;= E1 and saying the result is taken at the closest valid argument.
        /// f is therefore still filled after that soft failure.
        /// </summary>
        public static double s10ab(double x, out int ifail)
        {
            // Kept only when the call throws.
            double f = 0.0;
            // Assigned first so the out parameter is defined on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Parsing of the error text shares this try with the call.
            try
            {
            // Zero-filled on each call, so no error text carries over between calls.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status; the native routine writes its own value over it.
            ifail = 1;
            // A pointer size of 4 means the 32-bit DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S10ABFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S10ABFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Decoding happens only after a nonzero status.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s10ab";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Whole-buffer decode; the trailing zeros become separators.
            String ErrReturn = encoder.GetString(errbuf);
            // Tokens keep signs, decimal points and exponents, so token 3 is the full value of x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence text takes precedence and ignores the buffer.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The error code token.
        	String stringReturn = matches[1].Value;
    		// Throws on a non-numeric code, which sends control to the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = 800 rejected with ifail 1 gives tokens t0, 99999, t2, 800, and the
             // message shows x = 800.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= E1.
 The method has been called with an argument too large in absolute
magnitude. There is a danger of overflow. The result returned is the value
of sinh(x) at the closest argument for which a valid call could be made.", 
         		matches[3].Value);
    		}
         }
            // Printed for each nonzero status that reaches this point, whether or not a message
            // was built.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure status, overriding any native one.
    		ifail = -9000;
    		String callingMethod = "s10ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // After ifail 1, this is the value at the closest valid argument, as the message
            // explains.
            return f;
        }

        /*=S10ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Hyperbolic cosine, cosh x                                                      *
         * int NAG_CALL s10acc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S10ACFT")]
        private static extern double S10ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Standard paired imports for a one-argument entry with an error buffer.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S10ACFT")]
        private static extern double S10ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S10ACFT value for x. It decodes only code 99999 with ifail 1 and four
        /// tokens; the text shows the rejected x and says the result is taken at the nearest valid
        /// argument.
        /// </summary>
        public static double s10ac(double x, out int ifail)
        {
            // Returned unchanged after an exception from the call.
            double f = 0.0;
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // The call and the parsing are guarded together.
            try
            {
            // A new zero-filled buffer for the native error text.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Status entry value, replaced by the call.
            ifail = 1;
            // Bitness test by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S10ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S10ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A zero status means no decoding and no warning.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s10ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes every byte, padding included.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is read as the code and token 3 as x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	String stringReturn = matches[1].Value;
    		// A non-numeric code token raises FormatException, which is caught as -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99999, t2, -750 gives 'x = -750'.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= E1.
 The method has been called with an argument too large in absolute
magnitude. There is a danger of overflow. The result returned is the value
of cosh(x) at the nearest valid argument.", 
         		matches[3].Value);
    		}
         }
            // Printed after any nonzero status that parsed, including one with an empty message.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Overrides the native status with the wrapper failure code.
    		ifail = -9000;
    		String callingMethod = "s10ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, including the nearest-valid-argument result after ifail 1.
            return f;
        }

        /*=S11AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Inverse hyperbolic tangent tanh-1x                                             *
         * int NAG_CALL s11aac(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S11AAFT")]
        private static extern double S11AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S11AAFT; the 64-bit one puts the Int64 length last.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S11AAFT")]
        private static extern double S11AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S11AAFT value for x. Its decoded failure is code 99999 with ifail 1
        /// and four tokens; the text says |x| must be below 1 and shows the rejected x.
        /// </summary>
        public static double s11aa(double x, out int ifail)
        {
            // 0.0 survives only when the call throws.
            double f = 0.0;
            // The out parameter is assigned before the try.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing alike.
            try
            {
            // A zero-filled buffer that receives the native text.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Handed to the native routine, which overwrites it.
            ifail = 1;
            // The 32-bit DLL is used only for 4-byte pointers.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // The address of the local x goes to the native side.
                    f = S11AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S11AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // No decoding after a zero status.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s11aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // One character per byte; zeros separate tokens.
            String ErrReturn = encoder.GetString(errbuf);
            // Signed decimal values stay whole tokens.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence case needs no buffer parsing.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// Only confirms the code is numeric; a failure ends in the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = 1.0 rejected with ifail 1 gives tokens t0, 99999, t2, 1.0, and the
             // message shows x = 1.0.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) < 1.
 The method has been called with an argument greater than or equal to
1.0 in magnitude, for which arctanh is not defined.", 
         		matches[3].Value);
    		}
         }
            // Warns whether or not a message was built.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure status.
    		ifail = -9000;
    		String callingMethod = "s11aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // Returns whatever the native call produced, even after ifail 1.
            return f;
        }

        /*=S11ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Inverse hyperbolic tangent tanh-1x                                             *
         * double NAG_CALL s11abc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S11ABFT")]
        private static extern double S11ABFT32(ref double x);
        /// <summary>
        /// An argument-only entry, with no buffer or status in either layout.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S11ABFT")]
        private static extern double S11ABFT64(ref double x);
        /// <summary>
        /// Returns the native S11ABFT value for x. It has no ifail, so an exception from the call
        /// is reported only by a warning and yields 0.0.
        /// </summary>
        public static double s11ab(double x)
        {
            // The default returned after an exception.
            double f = 0.0;

            // Protects only the native call.
            try
            {
            // The pointer size decides the DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S11ABFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    // 64-bit call with the same single argument.
                    f = S11ABFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// There is no ifail to report in this warning.
    		String callingMethod = "s11ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0 after an exception.
            return f;
        }

        /*=S11ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Inverse hyperbolic cosine, cosh-1x                                             *
         * int NAG_CALL s11acc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S11ACFT")]
        private static extern double S11ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Standard paired imports; the 64-bit one ends with the Int64 buffer length.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S11ACFT")]
        private static extern double S11ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S11ACFT value for x. Code 99999 with ifail 1 and four tokens gives a
        /// text stating x &gt;= 1.0 and showing the rejected x.
        /// </summary>
        public static double s11ac(double x, out int ifail)
        {
            // Stays 0.0 only when the call throws.
            double f = 0.0;
            // The out parameter is set before the try.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // The call and the message parsing share one handler.
            try
            {
            // A fresh zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Overwritten by the native routine's status.
            ifail = 1;
            // Chooses the DLL by pointer width.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S11ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S11ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Skips everything after a zero status.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s11ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // The whole buffer is decoded, padding included.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is the code and token 3 is x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // Fixed licence text.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	String stringReturn = matches[1].Value;
    		// A non-numeric code throws and goes to the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = 0.5 with ifail 1 gives tokens t0, 99999, t2, 0.5, and the message
             // reports x = 0.5.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= 1.0.
 The method has been called with an argument less than 1.0, for which
arccosh(x) is not defined.", 
         		matches[3].Value);
    		}
         }
            // Reached for every nonzero status that parsed.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Replaces the native status.
    		ifail = -9000;
    		String callingMethod = "s11ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, even after ifail 1.
            return f;
        }

        /*=S13AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Exponential Integral, Ei(x)                                                    *
         * int NAG_CALL s13aac(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S13AAFT")]
        private static extern double S13AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S13AAFT with buffer and status.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S13AAFT")]
        private static extern double S13AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S13AAFT value for x. It decodes two codes outside the 999xx family:
        /// 1001 with ifail 1 (x is 0.0 and the function is infinite) and 1002 with ifail 2 (x below
        /// -xhi, overflow). Both texts carry no value and require exactly three tokens.
        /// </summary>
        public static double s13aa(double x, out int ifail)
        {
            // Returned only after an exception from the call.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Parsing runs under the same try as the call.
            try
            {
            // The 200-byte buffer; its length is passed separately.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status value, replaced by the native one.
            ifail = 1;
            // 4-byte pointers choose the 32-bit DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S13AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S13AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A zero status means no decode and no warning.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s13aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes each byte; the padding becomes separators.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 must be the code for the branches below to match.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is handled before the codes.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token, compared with '1001' and '1002'.
        	String stringReturn = matches[1].Value;
    		// Only its exception matters: a non-numeric code jumps to the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Three tokens means the code plus two others and no value. Example: tokens t0, 1001,
             // t2 with ifail 1 give the infinite-at-zero text, while 1001 with ifail 2 matches
             // neither branch.
             if(stringReturn == "1001" &&  numMatches == 3 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = 0.0 and the function is infinite.");
    		}
             else if(stringReturn == "1002" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Needs code 1002, ifail 2 and three tokens.
           		 errMessage = String.Format(@"The evaluation has been abandoned due to the likelihood of overflow.
The argument x < ( - xhi).");
    		}
         }
            // Printed for each nonzero status that parsed.
            PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure status.
    		ifail = -9000;
    		String callingMethod = "s13aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native result, whatever it holds after ifail 1 or 2.
            return f;
        }

        /*=S13ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Exponential Integral Ci(x)                                                     *
         * int NAG_CALL s13acc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S13ACFT")]
        private static extern double S13ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Standard paired imports.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S13ACFT")]
        private static extern double S13ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S13ACFT value for x. Code 99999 with ifail 1 and four tokens gives a
        /// text that states x &gt; 0.0 and shows the rejected x.
        /// </summary>
        public static double s13ac(double x, out int ifail)
        {
            // 0.0 only after an exception.
            double f = 0.0;
            // Set before the try for definite assignment.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // One handler for the call and the parsing.
            try
            {
            // Zero-filled, so stale bytes cannot form tokens.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Overwritten by the call.
            ifail = 1;
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S13ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S13ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Decoding happens only after a nonzero status.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s13ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // One character per byte.
            String ErrReturn = encoder.GetString(errbuf);
            // Signs and decimal points stay inside tokens.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	String stringReturn = matches[1].Value;
    		// A FormatException for a non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = -1.0 with ifail 1 gives tokens t0, 99999, t2, -1.0 and 'x = -1.0'.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 The method has been called with an argument less than or equal to zero
for which Ci(x) is not defined.", 
         		matches[3].Value);
    		}
         }
        	// Warns even when errMessage is empty.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure status.
    		ifail = -9000;
    		String callingMethod = "s13ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, including after ifail 1.
            return f;
        }

        /*=S13ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Exponential Integral Ci(x)                                                     *
         * double NAG_CALL s13adc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S13ADFT")]
        private static extern double S13ADFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S13ADFT")]
        private static extern double S13ADFT64(ref double x);
        /// <summary>
        /// Returns the native S13ADFT value for x. Without ifail, only an exception from the call
        /// is noticed; it is reported by a warning and the method returns 0.0.
        /// </summary>
        public static double s13ad(double x)
        {
            // The default when the call throws.
            double f = 0.0;

            // Guards the single native call.
            try
            {
            // The 32-bit DLL for 4-byte pointers.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S13ADFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S13ADFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No status appears in this warning.
    		String callingMethod = "s13ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S14AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Gamma function Γ(x)                                                            *
         * double NAG_CALL s14aac(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14AAFT")]
        private static extern double S14AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S14AAFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14AAFT")]
        private static extern double S14AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S14AAFT value for x and decodes four soft failures. Codes 99998,
        /// 99999 and 99997 pair with ifail 1, 2 and 3 and carry five tokens: x and a limit. Code
        /// 99996 pairs with ifail 4 and four tokens: x only. Each text says what f holds
        /// afterwards.
        /// </summary>
        public static double s14aa(double x, out int ifail)
        {
            // 0.0 only after an exception.
            double f = 0.0;
            // The out parameter is set up front.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Parsing failures share the -9000 handler.
            try
            {
            // A zero-filled buffer for the native text.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status, replaced by the call.
            ifail = 1;
            // Pointer-size bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S14AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S14AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A zero status returns directly.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Whole-buffer decode.
            String ErrReturn = encoder.GetString(errbuf);
            // Tokens 3 and 4 become the format arguments below.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// Only checks that the code is numeric; a failure leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99998, t2, 200, 150 gives 'x = 200' and the limit
             // 150. Code 99998 with any other ifail matches no branch.
             if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}. 
 The argument is too large, the function returns the approximate value of
Γ(x) at the nearest valid argument.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Code 99999 needs ifail 2. With the same five tokens, token 4 fills in the lower
           		 // limit.
           		 errMessage = String.Format(@"On entry, x = {0}.
 The function returns zero.
 Constraint: x >= {1}.
 The argument is too large and negative, the function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 5 &&  ifail == 3)
             {
 
           		 // Code 99997 with ifail 3; token 4 is the smallest allowed |x|.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) >= {1}.
 The argument is too close to zero, the function returns the approximate
value of Γ(x) at the nearest valid argument.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99996" &&  numMatches == 4 &&  ifail == 4)
             {
 
           		 // Code 99996 with ifail 4 has only four tokens, so only x is shown.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x must not be a negative integer.
 The argument is a negative integer, at which values Γ(x) is infinite.
The function returns a large positive value.", 
         		matches[3].Value);
    		}
         }
        	// The warning follows for every nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Replaces the native status.
    		ifail = -9000;
    		String callingMethod = "s14aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // After ifail 1 to 4, this is the value the texts describe, not a wrapper default.
            return f;
        }

        /*=S14ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * ln Γ(x) (logarithm of gamma function)                                          *
         * int NAG_CALL s14abc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14ABFT")]
        private static extern double S14ABFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S14ABFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14ABFT")]
        private static extern double S14ABFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S14ABFT value for x. Two failures are decoded, both with four tokens
        /// and with the rejected x in token 3: code 1011 with ifail 1 (x &gt; 0.0 required) and
        /// code 1021 with ifail 2 (x &lt;= xbig required).
        /// </summary>
        public static double s14ab(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned before use.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // A single handler for the call and the parsing.
            try
            {
            // A fresh zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Overwritten by the native routine.
            ifail = 1;
            // Chooses the DLL by pointer width.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S14ABFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S14ABFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14ab";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 carries x in both branches.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token, matched against '1011' and '1021'.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code triggers the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = -4 rejected with ifail 1 gives tokens t0, 1011, t2, -4 and 'x = -4'.
             if(stringReturn == "1011" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1021" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // Code 1021 with ifail 2. The limit is named xbig in the text rather than read
           		 // from a token.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= xbig.", 
         		matches[3].Value);
    		}
         }
        	// Warns whether or not a message was built.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s14ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, even after a soft failure.
            return f;
        }

        /*=S14ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Psi (Digamma) function, ψ(x)                                                  *
         * int NAG_CALL s14acc(double x, NagError *fail);                                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14ACFT")]
        private static extern double S14ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S14ACFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14ACFT")]
        private static extern double S14ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S14ACFT value for x. Codes 99997, 99998 and 99999 pair with ifail 3,
        /// 2 and 1, each with four tokens and x in token 3. Code 99906 with ifail -999 and three
        /// tokens reports a memory allocation failure.
        /// </summary>
        public static double s14ac(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry value, overwritten by the call.
            ifail = 1;
            // Bitness check.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S14ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S14ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // A negative native status such as -999 also enters this block.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is the code and token 3 is x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // Checked before the code branches, so the -999 branch never sees status -399.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code sends control to the -9000 catch.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 3 with tokens t0, 99997, t2, 1e-300 gives the overflow text with x =
             // 1e-300; the exponent stays in one token.
             if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 3)
             {
 
           		 errMessage = String.Format(@"Computation halted due to likelihood of overflow. x may be
too small. x = {0}.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // Code 99998 needs ifail 2.
           		 errMessage = String.Format(@"Computation halted due to likelihood of underflow. x may be
too large. x = {0}.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999 needs ifail 1.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99906" &&  numMatches == 3 &&  ifail == -999)
             {
 
           		 // Only three tokens, so no value is shown for the allocation failure.
           		 errMessage = String.Format(@"Dynamic memory allocation failed.");
    		}
         }
        	// Printed for every nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s14ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S14ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Scaled derivatives of ψ(x)                                                     *
         * void NAG_CALL s14adc(double x, Integer n, Integer m, double ans[],             *
         *         NagError *fail);                                                       *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14ADFT")]
        private static extern void S14ADFT32(ref double x, ref int n, ref int m,
                            [Out]
                            double[] ans,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// Paired imports for S14ADFT, which returns nothing and writes into ans. [Out] marks the
        /// array as filled by the native side.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14ADFT")]
        private static extern void S14ADFT64(ref double x, ref int n, ref int m,
                            [Out]
                            double[] ans,
                            Byte[] errbuf,
                            ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Calls S14ADFT with x, n and m and lets it fill the caller's ans array. The wrapper does
        /// no size check, so ans must already be large enough for what the native routine writes
        /// for these n and m. It decodes seven codes and, unlike most methods here, catches
        /// SelteRia separately.
        /// </summary>
        public static void s14ad(double x, int n, int m, double[] ans, out int ifail)
        {
            // The out parameter is assigned before the try.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // The call and the parsing sit under one set of handlers.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // n and m go by reference as local copies. ans is the caller's own array, so
                    // the results land directly in it.
                    S14ADFT32 (ref x, ref n, ref m, ans,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // The same arguments in the 64-bit order, with the length last.
                    S14ADFT64 (ref x, ref n, ref m, ans,
                                            errbuf, ref ifail, errbuf_len);
            }
        // With a zero status, ans holds the results and nothing is printed.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14ad";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is the code and token 3 the offending value, where there is one.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Codes 99994, 99995 and 99996 pair with ifail 6, 5 and 4 and carry three tokens, so
             // their texts have no value. Example: tokens t0, 99995, t2 with ifail 5 give the
             // overflow text.
             if(stringReturn == "99994" &&  numMatches == 3 &&  ifail == 6)
             {
 
           		 errMessage = String.Format(@"There is not enough internal workspace to continue computation.
 m is probably too large.");
    		}
             else if(stringReturn == "99995" &&  numMatches == 3 &&  ifail == 5)
             {
 
           		 // Code 99995 with ifail 5.
           		 errMessage = String.Format(@"Computation abandoned due to the likelihood of overflow.");
    		}
             else if(stringReturn == "99996" &&  numMatches == 3 &&  ifail == 4)
             {
 
           		 // Code 99996 with ifail 4.
           		 errMessage = String.Format(@"Computation abandoned due to the likelihood of underflow.");
    		}
             else if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 3)
             {
 
           		 // Codes 99997 and 99998 report m and n from token 3, with ifail 3 and 2.
           		 errMessage = String.Format(@"On entry, m = {0}.
 Constraint: m >= 1.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // n is shown from token 3.
           		 errMessage = String.Format(@"On entry, n = {0}.
 Constraint: n >= 0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999 with ifail 1 shows the rejected x.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99906" &&  numMatches == 3 &&  ifail == -999)
             {
 
           		 // Allocation failure, status -999, with three tokens.
           		 errMessage = String.Format(@"Dynamic memory allocation failed.");
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (SelteRia e)
            {
            	// SelteRia must be caught before Exception; otherwise the general handler
            	// would replace its error number with -9000. Here ifail takes the exception's own
            	// error number.
            	ifail = e.ErrorNumber;
            	// The warning carries the exception's own message and number.
            	String callingMethod = "s14ad";
            	PrintManager.Warning(
            		"\n"
            		+ "  Message : " + e.Message + "\n"
				+ "   Call to   " + callingMethod + " returned with ifail " + ifail + "\n"
            		);
            }
            catch (Exception e)
            {
    		// Every other exception sets -9000.
    		ifail = -9000;
    		String callingMethod = "s14ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
        }

        /*=S14AEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Derivatives of ln Γ(x) (logarithm of gamma function)                           *
         * double NAG_CALL s14aec(double x, Integer k, NagError *fail);                   *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14AEFT")]
        private static extern double S14AEFT32(ref double x, ref int k,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports; k is an extra int passed by reference.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14AEFT")]
        private static extern double S14AEFT64(ref double x, ref int k,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S14AEFT value for x and order k. Three codes report ifail 1: 99997
        /// with five tokens (x and its nearest integer), and 99998 and 99999 with four tokens (k
        /// too large or negative). Codes 99995 and 99996 pair with ifail 3 and 2, and 99906 with
        /// ifail -999.
        /// </summary>
        public static double s14ae(double x, int k, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Both x and k go by reference as local copies.
                    f = S14AEFT32 (ref x, ref k,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S14AEFT64 (ref x, ref k,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14ae";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 and, for one code, token 4 hold values.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A FormatException leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Three-token codes carry no values. Example: tokens t0, 99995, t2 with ifail 3 give
             // the overflow text.
             if(stringReturn == "99995" &&  numMatches == 3 &&  ifail == 3)
             {
 
           		 errMessage = String.Format(@"Evaluation abandoned due to likelihood of overflow.");
    		}
             else if(stringReturn == "99996" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Code 99996 with ifail 2.
           		 errMessage = String.Format(@"Evaluation abandoned due to likelihood of underflow.");
    		}
             else if(stringReturn == "99997" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 // Five tokens: token 3 is x and token 4 its nearest integer. Example: x = -2.0
           		 // gives tokens t0, 99997, t2, -2.0, -2, and both values appear.
           		 errMessage = String.Format(@"On entry, x is  to a non-positive integer:
 x = {0} and nint( x) = {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // k above 6.
           		 errMessage = String.Format(@"On entry, k = {0}.
 Constraint: k <= 6.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // k below 0. It shares ifail 1 with the branch above and is told apart by the
           		 // code.
           		 errMessage = String.Format(@"On entry, k = {0}.
 Constraint: k >= 0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99906" &&  numMatches == 3 &&  ifail == -999)
             {
 
           		 // Allocation failure.
           		 errMessage = String.Format(@"Dynamic memory allocation failed.");
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s14ae";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S14BAC=FORTRAN-subroutine*(upon which the non-wrapped, non-callback function is based)=======================*
         * Original NAG FL Mark 22 (fl22s14bae) FORTRAN wrapper prototype:                *
         *                                                                                *
         * INTEGER, INTENT (OUT) :: iflag                                                 *
         * REAL (KIND=nag_wp), INTENT (IN) :: a, x, tol                                   *
         * REAL (KIND=nag_wp), INTENT (OUT) :: p, q                                       *
         *                                                                                *
         *================================================================================*
         *                                                                                *
         * NAG 32-bit .NET wrapper for:                                                   *
         *                                                                                *
         * Incomplete gamma functions P(a,x) and Q(a,x)                                   *
         * void NAG_CALL s14bac(double a, double x, double tol, double *p, double *q,     *
         *        NagError *fail);                                                        *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S14BAFT")]
        private static extern void S14BAFT32(ref double a, ref double x, ref double tol,
                         out double p, out double q,
                         Byte[] errbuf, int errbuf_len,
                         ref int ifail);
        /// <summary>
        /// Paired imports; p and q are out doubles written by the native side.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S14BAFT")]
        private static extern void S14BAFT64(ref double a, ref double x, ref double tol,
                        out double p, out double q,
                        Byte[] errbuf,
                        ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Calls S14BAFT with a, x and tol and returns its two results through p and q. Decoded
        /// failures are code 99999 with ifail 1 (a must be positive), 99998 with ifail 2 (x must be
        /// non-negative) and 99997 with ifail 3 (no termination, with the iteration count in token
        /// 3).
        /// </summary>
        public static void s14ba(double a, double x, double tol, out double p, out double q, out int ifail)
        {
            // Set before the call so both out parameters are assigned on every path, including the
            // catch.
            p = 0.0;
            q = 0.0;
            // ifail is assigned as an out parameter.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // p and q are handed straight to the native routine, which writes them.
                    S14BAFT32 (ref a, ref x, ref tol, out p, out q,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    S14BAFT64 (ref a, ref x, ref tol, out p, out q,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s14ba";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is the value each message shows.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 3 with tokens t0, 99997, t2, 600 gives 'Algorithm fails to terminate
             // in 600 iterations.'
             if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 3)
             {
 
           		 errMessage = String.Format(@"Algorithm fails to terminate in {0} iterations.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // ifail 2, with x in token 3.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // ifail 1, with a in token 3.
           		 errMessage = String.Format(@"On entry, a = {0}.
 Constraint: a > 0.0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure; p and q keep whatever they held when the exception arose.
    		ifail = -9000;
    		String callingMethod = "s14ba";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // p and q hold the native outputs or the 0.0 set at the top.
            return;
        }

        /*=S15ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Normal (Gaussian) distribution, cumulative distribution function Φ(x)          *
         * double NAG_CALL s15abc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15ABFT")]
        private static extern double S15ABFT32(ref double x);
        /// <summary>
        /// An argument-only entry; both layouts take just x.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15ABFT")]
        private static extern double S15ABFT64(ref double x);
        /// <summary>
        /// Returns the native S15ABFT value for x. It has no ifail, so an exception from the call
        /// yields a warning and 0.0.
        /// </summary>
        public static double s15ab(double x)
        {
            // Returned after an exception.
            double f = 0.0;

            // Only the native call is guarded.
            try
            {
            // 4-byte pointers use the 32-bit DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S15ABFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S15ABFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// The warning has no status to report.
    		String callingMethod = "s15ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S15ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Normal (Gaussian) distribution, upper tail probability Q(x)                    *
         * double NAG_CALL s15acc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15ACFT")]
        private static extern double S15ACFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15ACFT")]
        private static extern double S15ACFT64(ref double x);
        /// <summary>
        /// Returns the native S15ACFT value for x. An exception from the call prints a warning and
        /// returns 0.0, since there is no ifail.
        /// </summary>
        public static double s15ac(double x)
        {
            // Default after an exception.
            double f = 0.0;

            // Guards the single call.
            try
            {
            // Pointer size chooses the DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S15ACFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S15ACFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No ifail in this warning.
    		String callingMethod = "s15ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S15ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Normal (Gaussian) distribution, lower tail probability Φ(-x)                   *
         * double NAG_CALL s15adc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15ADFT")]
        private static extern double S15ADFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15ADFT")]
        private static extern double S15ADFT64(ref double x);
        /// <summary>
        /// Returns the native S15ADFT value for x. Failures are visible only as exceptions, which
        /// are reported by a warning; the result is then 0.0.
        /// </summary>
        public static double s15ad(double x)
        {
            // Returned after an exception.
            double f = 0.0;

            // Guards only the native call.
            try
            {
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S15ADFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S15ADFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// The warning omits any status.
    		String callingMethod = "s15ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S15AEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Normal (Gaussian) distribution: upper tail probability exp( x^2 /2)Q(x)        *
         * double NAG_CALL s15aec(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15AEFT")]
        private static extern double S15AEFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15AEFT")]
        private static extern double S15AEFT64(ref double x);
        /// <summary>
        /// Returns the native S15AEFT value for x. With no ifail, an exception from the call is
        /// reported by a warning and the method returns 0.0.
        /// </summary>
        public static double s15ae(double x)
        {
            // Default after an exception.
            double f = 0.0;

            // Guards the single call.
            try
            {
            // 4-byte pointers use the 32-bit DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S15AEFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S15AEFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No status to report.
    		String callingMethod = "s15ae";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S15AFC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Normal (Gaussian) distribution: exp( x^2 /2) Φ(x)                              *
         * double NAG_CALL s15afc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15AFFT")]
        private static extern double S15AFFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15AFFT")]
        private static extern double S15AFFT64(ref double x);
        /// <summary>
        /// Returns the native S15AFFT value for x. An exception from the call prints a warning and
        /// leaves the result at 0.0.
        /// </summary>
        public static double s15af(double x)
        {
            // Returned after an exception.
            double f = 0.0;

            // Only the native call is guarded.
            try
            {
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S15AFFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S15AFFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No ifail appears in this warning.
    		String callingMethod = "s15af";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S15AGC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Scaled complementary error function e^( x^2)erfc x                             *
         * double NAG_CALL s15agc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S15AGFT")]
        private static extern double S15AGFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S15AGFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S15AGFT")]
        private static extern double S15AGFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S15AGFT value for x. Codes 1011 with ifail 1 and 1031 with ifail 3
        /// each carry five tokens: x and the constant xhi or xneg. Code 1021 with ifail 2 carries
        /// six tokens: two interval ends and x.
        /// </summary>
        public static double s15ag(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S15AGFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S15AGFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s15ag";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Tokens 3 to 5 supply the format arguments.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token, matched against '1011', '1021' and '1031'.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 1011, t2, 30, 26 gives x = 30 and xhi = 26.
             if(stringReturn == "1011" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0} and the constant
xhi = {1}.
 Constraint: x < xhi.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1021" &&  numMatches == 6 &&  ifail == 2)
             {
 
           		 // Six tokens. Tokens 3 and 4 are the interval ends, placed side by side in the
           		 // text, and token 5 is x.
           		 errMessage = String.Format(@"On entry, Math.Abs( x) was in the interval
({0}{1}) where erfcx( x) is
approximately 1 / (Math.Sqrt( pi ) Math.Abs( x) ): x = {2}.", 
         		matches[3].Value, matches[4].Value, matches[5].Value);
    		}
             else if(stringReturn == "1031" &&  numMatches == 5 &&  ifail == 3)
             {
 
           		 // ifail 3, with x in token 3 and xneg in token 4.
           		 errMessage = String.Format(@"On entry, x = {0} and the constant
xneg = {1}.
 Constraint: x >= xneg.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s15ag";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, even after a soft failure.
            return f;
        }

        /*=S17ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Airy Function Ai(x)                                                            *
         * double NAG_CALL s17acc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17ACFT")]
        private static extern double S17ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17ACFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17ACFT")]
        private static extern double S17ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17ACFT value for x. Code 99999 with ifail 1 and five tokens shows x
        /// and its upper limit. Code 99998 with ifail 2 and four tokens shows x against x &gt; 0.0.
        /// </summary>
        public static double s17ac(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit, when there is one.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99999, t2, 120, 100 gives x = 120 and limit 100.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // Four tokens with ifail 2; only x is shown.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Bessel function Y0(x)                                                          *
         * double NAG_CALL s17adc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17ADFT")]
        private static extern double S17ADFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17ADFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17ADFT")]
        private static extern double S17ADFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17ADFT value for x and decodes three cases: code 99999 with ifail 1
        /// and five tokens (x too large), code 99997 with ifail 2 and four tokens (x not positive),
        /// and code 99998 with ifail 3 and five tokens (x too close to zero).
        /// </summary>
        public static double s17ad(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17ADFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17ADFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ad";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit in the five-token cases.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99999, t2, 5e8, 1e8 gives x = 5e8 and limit 1e8.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.
 x is too large, the function returns the amplitude of the Y1 oscillation,
Math.Sqrt(2 / ( pi *x)).", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // Four tokens with ifail 2; the text says the result is zero.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 Y1 is undefined, the function returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 3)
             {
 
           		 // ifail 3; token 4 is the smallest valid argument.
           		 errMessage = String.Format(@"x is too close to zero and there is danger of overflow,
 x = {0}.
 Constraint: x > {1}.
 The function returns the value of Y1(x) at the smallest valid argument.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, which the texts describe for each soft failure.
            return f;
        }

        /*=S17AEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Bessel function J0(x)                                                          *
         * double NAG_CALL s17aec(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AEFT")]
        private static extern double S17AEFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AEFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AEFT")]
        private static extern double S17AEFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AEFT value for x. Its only decoded failure is code 99999 with
        /// ifail 1 and five tokens, showing x and the largest allowed |x|.
        /// </summary>
        public static double s17ae(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AEFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AEFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ae";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, -3e8, 1e8 with ifail 1 give x = -3e8 and limit 1e8.
             // The minus sign stays in the token.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large, the function returns the amplitude of the
J0 oscillation, Math.Sqrt(2 / ( pi * Math.Abs( x) )).", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ae";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, as the text describes for ifail 1.
            return f;
        }

        /*=S17AFC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Bessel function J1(x)                                                          *
         * double NAG_CALL s17afc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AFFT")]
        private static extern double S17AFFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AFFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AFFT")]
        private static extern double S17AFFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AFFT value for x. It decodes only code 99999 with ifail 1 and five
        /// tokens, showing x and the bound on |x|.
        /// </summary>
        public static double s17af(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AFFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AFFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17af";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the bound.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Any count other than 5 leaves the message empty, even with the right code and
             // ifail.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large, the function returns the amplitude of the J1
oscillation, Math.Sqrt(2 / ( pi * Math.Abs( x) )).", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17af";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17AGC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I0(x)                                                 *
         * double NAG_CALL s17agc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AGFT")]
        private static extern double S17AGFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AGFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AGFT")]
        private static extern double S17AGFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AGFT value for x. Code 99999 with ifail 1 reports x above its
        /// upper limit, and 99998 with ifail 2 reports x below its lower limit. Both use five
        /// tokens, and both texts say the result is zero.
        /// </summary>
        public static double s17ag(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AGFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AGFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ag";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: ifail 1 with tokens t0, 99999, t2, 110, 100 gives x = 110 against limit
             // 100.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.
 x is too large and positive. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Same layout with ifail 2; token 4 is the lower limit.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= {1}.
 x is too large and negative. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ag";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17AHC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I1(x)                                                 *
         * double NAG_CALL s17ahc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AHFT")]
        private static extern double S17AHFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AHFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AHFT")]
        private static extern double S17AHFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AHFT value for x. Like the routine above, it decodes code 99999
        /// with ifail 1 (x above a limit) and 99998 with ifail 2 (x below a limit), each with five
        /// tokens.
        /// </summary>
        public static double s17ah(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AHFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AHFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ah";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Code and ifail must pair as 99999 with 1 or 99998 with 2; swapped pairs match
             // nothing.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.
 x is too large and positive. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= {1}.
 x is too large and negative. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ah";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17AJC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Airy function Ai(x) for real argument, scaled for negative argument            *
         * double NAG_CALL s17ajc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AJFT")]
        private static extern double S17AJFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AJFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AJFT")]
        private static extern double S17AJFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AJFT value for x. It decodes code 99999 with ifail 1 and code
        /// 99998 with ifail 2, both with five tokens giving x and the violated limit.
        /// </summary>
        public static double s17aj(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AJFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AJFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17aj";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, 150, 100 with ifail 1 give x = 150 against limit
             // 100.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.
 x is too large and positive. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // The lower-limit case, ifail 2.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= {1}.
 x is too large and negative. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17aj";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17AKC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Airy function Bi(x) for real argument, scaled for negative argument            *
         * double NAG_CALL s17akc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17AKFT")]
        private static extern double S17AKFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S17AKFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17AKFT")]
        private static extern double S17AKFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S17AKFT value for x, with the same two decoded cases as the routine
        /// above: code 99999 with ifail 1 and code 99998 with ifail 2, each with five tokens.
        /// </summary>
        public static double s17ak(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S17AKFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S17AKFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17ak";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Needs exactly five tokens; fewer leaves the message empty.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x <= {1}.
 x is too large and positive. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // The lower-limit case, ifail 2.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= {1}.
 x is too large and negative. The function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17ak";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S17ALC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Repeated integrals of the Airy function Ai(z)                                  *
         * void NAG_CALL s17alc(double a, Integer n, Integer mode, double rel,            *
         *        double x[], NagError *fail);                                            *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17ALFT")]
        private static extern void S17ALFT32(ref double a, ref int n, ref int mode, ref double rel,
                            [Out]
                            double[] x,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// Paired imports for S17ALFT, which returns nothing and fills the array x.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17ALFT")]
        private static extern void S17ALFT64(ref double a, ref int n, ref int mode, ref double rel,
                            [Out]
                            double[] x,
                            Byte[] errbuf,
                            ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Calls S17ALFT with a, n, mode and rel and lets it fill the caller's array x. The wrapper
        /// does no size check, so x must already fit what the native side writes for this n. All
        /// six decoded codes, 99994 to 99999, report ifail 1 with four tokens and are told apart
        /// only by the code.
        /// </summary>
        public static void s17al(double a, int n, int mode, double rel, double[] x, out int ifail)
        {
            // The out parameter is assigned before the try.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Scalars go as local copies by reference; x is the caller's array and
                    // receives the results.
                    S17ALFT32 (ref a, ref n, ref mode, ref rel, x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    S17ALFT64 (ref a, ref n, ref mode, ref rel, x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17al";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is the rejected value.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token selects which argument is named.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: rel = 0.0 gives tokens t0, 99994, t2, 0.0 with ifail 1, and the message
             // shows rel = 0.0.
             if(stringReturn == "99994" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, rel = {0}.
 Constraint: rel > 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99995" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99995: mode above 4.
           		 errMessage = String.Format(@"On entry, mode = {0}.
 Constraint: mode <= 4.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99996" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99996: mode below 1.
           		 errMessage = String.Format(@"On entry, mode = {0}.
 Constraint: mode >= 1.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99997: a above 100000.0.
           		 errMessage = String.Format(@"On entry, a = {0}.
 Constraint: a <= 100000.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99998: negative a.
           		 errMessage = String.Format(@"On entry, a = {0}.
 Constraint: a >= 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999: n below 1.
           		 errMessage = String.Format(@"On entry, n = {0}.
 Constraint: n >= 1.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (SelteRia e)
            {
            	// A SelteRia keeps its own error number as ifail. This clause must stay ahead
            	// of the general catch.
            	ifail = e.ErrorNumber;
            	String callingMethod = "s17al";
            	// Reports the SelteRia message with the number now in ifail.
            	PrintManager.Warning(
            		"\n"
            		+ "  Message : " + e.Message + "\n"
				+ "   Call to   " + callingMethod + " returned with ifail " + ifail + "\n"
            		);
            }
            catch (Exception e)
            {
    		// Any other exception sets -9000.
    		ifail = -9000;
    		String callingMethod = "s17al";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
        }

        /*=S17DGC=FORTRAN-subroutine*(upon which the non-wrapped, non-callback function is based)=======================*
         * Original NAG FL Mark 22 (fl22s17dge) FORTRAN wrapper prototype:                *
         *                                                                                *
         * INTEGER, INTENT (OUT) :: nz, ifail                                             *
         * COMPLEX (KIND=nag_wp), INTENT (IN) :: z                                        *
         * COMPLEX (KIND=nag_wp), INTENT (OUT) :: ai                                      *
         * CHARACTER, INTENT (IN) :: deriv, scal                                          *
         *                                                                                *
         *================================================================================*
         *                                                                                *
         * NAG 32-bit .NET wrapper for:                                                   *
         *                                                                                *
         * Airy functions Ai(z), Ai’(z), Bi(z) and Bi’(z) for complex z                   *
         * void NAG_CALL s17dgc(Nag_ScaleChoice scal, Complex z, Nag_DerivChoice deriv,   *
         *        Complex *ai, Integer *nz, NagError *fail);                              *
         *                                                                                *
         * Precision : complex, double                                                    *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17DGFT")]
        private static extern void S17DGFT32(byte[] deriv, int deriv_len,
                            ref Complex z,
                            byte[] scal, int scal_len,
                            out Complex ai, out int nz,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// The 64-bit import appends the lengths of deriv, scal and the buffer after ifail as
        /// Int64, in that order. The 32-bit import instead puts each length straight after its
        /// array.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17DGFT")]
        private static extern void S17DGFT64(byte[] deriv, ref Complex z,
                            byte[] scal,
                            out Complex ai, out int nz,
                            Byte[] errbuf,
                            ref int ifail, Int64 deriv_len, Int64  scal_len, Int64 errbuf_len);
        /**
 <summary>Airy Functions Ai(z), Ai’(z), Bi(z) and Bi’(z) for complex z</summary>
 <synopsis>
   <para>S17DGC returns a sequence of values for the solutions of Airy's equation</para>
   <para>d2wdz2zw=0.</para>
 </synopsis>
 <parameter name="deriv">
   Indicates whether Ai(z), Ai’(z), Bi(z) and Bi’(z) are to be returned.
 </parameter>
 <parameter name="z">
   The argument z of the function.  
    
 </parameter>
 <parameter name="scal">
        If scal = 'U', the results are returned unscaled.
        If scal = 'S', the results are returned scaled by the factor expa_r , where a = ( 2 / 3)z 1.5.
 </parameter>
 <parameter name="ai">
   If ifail = 0, 1, 2, 3, 101, 102 or 103 , the required function values.
   If ifail = 2 and deriv = A  , element i of ai contains the function value for wi , where wi is either Ai( zi ), Ai′ ( zi ), Bi( zi ) or Bi′( zi )  ; however wi will be unscaled.
   Otherwise ai is undefined.
 </parameter>
 <parameter name="nz">
   If ifail = 0, 1, 2, 3, 101, 102 or 103 , the number of underflows that occurred.
   Otherwise nz is undefined.
 </parameter>
 <constraint>scal 'U' or 'S'.</constraint>
 <constraint>deriv = 'A', 'D', 'B' or 'E'.</constraint>
 <returns>
   The results of the function.
 </returns>
 <exceptions>
   <exception code="1">
     <message>ifail = 1</message>
     <description>one of the constraints on a parameter has been violated.</description>
     <comment>Probable cause : </comment>
   </exception>
   <exception code="2">
     <message>ifail = 2</message>
     <description>ifail = 2</description>
     <comment>Probable cause : the real part of  w is too large. No computation because the results  wi will overflow. w may be too large or negative. w may be real and negative with real part less than nag_min_real / ( nag_real_cube_root_eps  4).</comment>
   </exception>
   <exception code="3">
     <message>ifail = 3</message>
     <description>the results, although computed to full accuracy, are all too small to be represented and the function returns zero.</description>
     <comment>On entry, Math.Abs( z) = {0} > {1}.
 Results underflow and are set to zero. Math.Abs( z) is too large, only for ‘U’.</comment>
   </exception>
   <exception code="4">
     <message>ifail = 4</message>
     <description>ifail = 4</description>
     <comment>Probable cause : there is a range error in computing  z 1.5 required for the evaluation of a  and no computation has taken place because scal = 'U'. In this case the computation can be performed using scal = 'S', which should avoid this type of error.</comment>
   </exception>
   <exception code="5">
     <message>ifail = 5</message>
     <description>the evaluation has been completed but precision losses severe enough that the returned value should be treated with suspicion has,  , occurred.</description>
     <comment></comment>
   </exception>
   <exception code="6">
     <message>ifail = 6</message>
     <description>abnormal exit from NagMaths.Power(</description>
     <comment>dsqmpz, dext</comment>
   </exception>
   <exception code="7">
     <message>ifail = 7</message>
     <description>[NP3663/21/pdf] S17DGC.11</description>
     <comment></comment>
   </exception>
   <exception code="99">
     <message>ifail = 99</message>
     <description></description>
     <comment>An unexpected error has been triggered by this routine. Please contact NAG See Section 7.5 in the Introduction to the TalteRia CL Interface for further information.</comment>
   </exception>
 </exceptions>
 <note>None.</note>
 <related> nag_airy_bi_vector (s17dhc)   </related>
**/    
        public static void s17dg(string deriv,
        			 Complex z,
        			 string scal,
            out Complex ai, out int nz,
            out int ifail)
        {
            // Set first so the outputs hold a zero value and zero underflows if the call never
            // runs. The public method declares the strings deriv and scal, the complex z, and
            // outputs ai, nz and ifail.
            ai = new Complex(0.0, 0.0);
            // nz is assigned on every path.
            nz = 0;
            // ifail is assigned on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len, deriv_len, scal_len;

            // The try also covers the string handling below. A null deriv or scal throws
            // NullReferenceException at .Length and ends with ifail -9000.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
                // Only the first character is kept, uppercased; an empty string becomes a single
                // blank so that one byte is still passed. Example: "a" gives "A", "scaled" gives
                // "S", "" gives " ".
                if (deriv.Length == 0)
                    deriv = " ";
                else
                    deriv = deriv.Substring(0, 1).ToUpper();
                // The same reduction for scal.
                if (scal.Length == 0)
                    scal = " ";
                else
                    scal = scal.Substring(0, 1).ToUpper();
            	// Marshal string parameters from managed to unmanaged array
            	byte[] managedArray_deriv = new Byte[1];
            	// The returned array is what the native call receives. The one-byte work array and
            	// the length 1 match the single character kept above.
            	byte[] unmanagedArray_deriv = MelraFen.GetByteArrayFromString(deriv, 1, managedArray_deriv);
            	byte[] managedArray_scal = new Byte[1];
            	// The same conversion for scal.
            	byte[] unmanagedArray_scal = MelraFen.GetByteArrayFromString(scal, 1, managedArray_scal);
            	// Character lengths of 1, matching the arrays above.
            	deriv_len = 1;
            	scal_len = 1;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // 32-bit order: each character array is followed by its int length, z goes by
                    // reference, and ai and nz are written by the native side.
                    S17DGFT32 (unmanagedArray_deriv, deriv_len, ref z,
                                            unmanagedArray_scal, scal_len, out ai, out nz,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // 64-bit order: the three lengths follow ifail, widened to Int64.
                    S17DGFT64 (unmanagedArray_deriv, ref z,
                                            unmanagedArray_scal, out ai, out nz,
                                            errbuf, ref ifail, deriv_len, scal_len, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17dg";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 1 is the code and tokens 3 and 4 the values.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token, one of the 1xxx values below.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Codes 1110 and 1111 give the same text, both with ifail 2 and three tokens.
             if(stringReturn == "1110" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"No computation because .re too large, where omega = (2 / 3)*NagMaths.Power(z,(3 / 2)).");
    		}
             else if(stringReturn == "1111" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // The second code of the pair above.
           		 errMessage = String.Format(@"No computation because .re too large, where omega = (2 / 3)*NagMaths.Power(z,(3 / 2)).");
    		}
             else if(stringReturn == "1410" &&  numMatches == 3 &&  ifail == 5)
             {
 
           		 // Code 1410 with ifail 5 and three tokens.
           		 errMessage = String.Format(@"No computation – algorithm termination condition not met.");
    		}
             else if(stringReturn == "1210" &&  numMatches == 5 &&  ifail == 3)
             {
 
           		 // Code 1210 with ifail 3 and five tokens. Example: tokens t0, 1210, t2, 5000,
           		 // 1000 give |z| = 5000 > 1000.
           		 errMessage = String.Format(@"Results lack precision because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1310" &&  numMatches == 5 &&  ifail == 4)
             {
 
           		 // Codes 1310 and 1311 share this text with ifail 4.
           		 errMessage = String.Format(@"No computation because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1311" &&  numMatches == 5 &&  ifail == 4)
             {
 
           		 // The second code of the pair above.
           		 errMessage = String.Format(@"No computation because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1011" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 1011 with ifail 1; token 3 is shown as the scal value.
           		 errMessage = String.Format(@"On entry, scal has an illegal value: scal = '{0}'.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1010" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 1010 with ifail 1; token 3 is shown as the deriv value.
           		 errMessage = String.Format(@"On entry, deriv has an illegal value: deriv = '{0}'.", 
         		matches[3].Value);
    		}
         }
        // Printed for each nonzero status that parsed.
        PrintManager.Warning(
            	"\n"
            	+ "  Message " + "\n"
            	+ errMessage
            	+ "\n"
            	+ "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
            	);
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure; ai and nz keep their values at the time of the exception.
    		ifail = -9000;
    		String callingMethod = "s17dg";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // ai and nz hold the native outputs or their initial values.
            return;
        }

        /*=S17DHC=FORTRAN-subroutine*(upon which the non-wrapped, non-callback function is based)=======================*
         * Original NAG FL Mark 22 (fl22s17dhe) FORTRAN wrapper prototype:                *
         *                                                                                *
         * INTEGER, INTENT (OUT) :: ifail                                                 *
         * COMPLEX (KIND=nag_wp), INTENT (IN) :: z                                        *
         * COMPLEX (KIND=nag_wp), INTENT (OUT) :: bi                                      *
         * CHARACTER, INTENT (IN) :: deriv, scal                                          *
         *                                                                                *
         *================================================================================*
         *                                                                                *
         * NAG 32-bit .NET wrapper for:                                                   *
         *                                                                                *
         * Airy functions Ai(z), Ai’(z), Bi(z) and Bi’(z) for complex z                   *
         * void NAG_CALL s17dhc(Nag_ScaleChoice scal, Complex z, Nag_DerivChoice deriv,   *
         *        Complex *bi, NagError *fail);                                           *
         *                                                                                *
         * Precision : complex, double                                                    *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S17DHFT")]
        private static extern void S17DHFT32(byte[] deriv, int deriv_len,
                            ref Complex z,
                            byte[] scal, int scal_len,
                            out Complex bi,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// The 64-bit import appends the deriv, scal and buffer lengths as Int64 after ifail. The
        /// 32-bit import puts each int length after its array.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S17DHFT")]
        private static extern void S17DHFT64(byte[] deriv, ref Complex z,
                            byte[] scal,
                            out Complex bi,
                            Byte[] errbuf,
                            ref int ifail, Int64 deriv_len, Int64 scal_len, Int64 errbuf_len);
        /**
 <summary>Airy functions Ai(z), Ai′(z), Bi(z) and Bi′(z) for complex z</summary>
 <synopsis>
   <para>S17DHC returns a sequence of values for the solutions of Airy's equation</para>
   <para>d2wdz2zw=0.</para>
 </synopsis>
 <parameter name="deriv">
   Indicates whether Ai(z), Ai’(z), Bi(z) and Bi’(z) are to be returned.
 </parameter>
 <parameter name="z">
   The argument z of the function.  
    
 </parameter>
 <parameter name="scal">
        If scal = 'U', the results are returned unscaled.
        If scal = 'S', the results are returned scaled by the factor expa_r , where a = ( 2 / 3)z 1.5.
 </parameter>
 <parameter name="bi">
   If ifail = 0 or 1 , the required function values.
   If ifail = 0  : element i of  bi contains the function value for zi  where zi is either Ai( zi ), Ai′ ( zi ), Bi( zi ) or Bi′( zi ).
   Otherwise  bi is undefined.
 </parameter>
 <constraint>scal 'U' or 'S'.</constraint>
 <constraint>deriv = 'A', 'D', 'B' or 'E'.</constraint>
 <returns>
   The results of the function.
 </returns>
 <exceptions>
   <exception code="1">
     <message>ifail = 1</message>
     <description>the results, although computed to full accuracy, are close to underflowing and so are set to zero.</description>
     <comment>No computation because the results wi will overflow. w may be too large or negative. w may be real and negative with real part less than nag_min_real / ( nag_real_cube_root_eps  4).</comment>
   </exception>
   <exception code="2">
     <message>ifail = 2</message>
     <description>ifail = 2, .re too large when scal = U</description>
     <comment>No computation because .re too large when scal = U where omega = (2 / 3)*NagMaths.Power(z,(3 / 2)).</comment>
   </exception>
   <exception code="3">
     <message>ifail = 3</message>
     <description>the results, although computed to full accuracy, are all too small to be represented and the function returns zero.</description>
     <comment>On entry, Math.Abs( z) = {0} > {1}.
 Results underflow and are set to zero. Math.Abs( z) is too large, only for ‘U’.</comment>
   </exception>
   <exception code="4">
     <message>ifail = 4</message>
     <description>ifail = 4</description>
     <comment>Probable cause : there is a range error in computing  z 1.5 required for the evaluation of a  and no computation has taken place because scal = 'U'. In this case the computation can be performed using scal = 'S', which should avoid this type of error.</comment>
   </exception>
   <exception code="5">
     <message>ifail = 5</message>
     <description>[NP3663/21/pdf] S17DHC.7</description>
     <comment></comment>
   </exception>
   <exception code="6">
     <message>ifail = 6</message>
     <description>the evaluation has been completed but precision losses severe enough that the returned value should be treated with suspicion has,  , occurred.</description>
     <comment></comment>
   </exception>
   <exception code="7">
     <message>ifail = 7</message>
     <description>abnormal exit from NagMaths.Power(</description>
     <comment>dsqmpz, dext</comment>
   </exception>
   <exception code="99">
     <message>ifail = 99</message>
     <description></description>
     <comment>An unexpected error has been triggered by this routine. Please contact NAG See Section 7.5 in the Introduction to the TalteRia CL Interface for further information.</comment>
   </exception>
 </exceptions>
 <note>None.</note>
 <related> nag_airy_bi_vector (s17dhc)   </related>
**/    
        public static void s17dh(string deriv,
        			 Complex z,
        			 string scal,
            out Complex bi,
            out int ifail)
        {
            // The public method takes deriv, z and scal and returns bi and ifail. bi starts as
            // zero so it is assigned even if the call never runs.
            bi = new Complex(0.0, 0.0);
            // ifail is assigned on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len, deriv_len, scal_len;

            // The string reduction below runs under the try, so a null deriv or scal ends with
            // ifail -9000.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
                // Keeps only the first character, uppercased, and turns an empty string into a
                // blank. Example: "ai" gives "A".
                if (deriv.Length == 0)
                    deriv = " ";
                else
                    deriv = deriv.Substring(0, 1).ToUpper();
                // The same reduction for scal.
                if (scal.Length == 0)
                    scal = " ";
                else
                    scal = scal.Substring(0, 1).ToUpper();
            	// Marshal string parameters from managed to unmanaged array
            	byte[] managedArray_deriv = new Byte[1];
            	// The returned array is what the native side receives for deriv.
            	byte[] unmanagedArray_deriv = MelraFen.GetByteArrayFromString(deriv, 1, managedArray_deriv);
            	byte[] managedArray_scal = new Byte[1];
            	// The same for scal.
            	byte[] unmanagedArray_scal = MelraFen.GetByteArrayFromString(scal, 1, managedArray_scal);
            	// Both lengths are 1, matching the single characters.
            	deriv_len = 1;
            	scal_len = 1;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // 32-bit order: each character array is followed by its int length; bi is
                    // written by the native side.
                    S17DHFT32 (unmanagedArray_deriv, deriv_len, ref z,
                                            unmanagedArray_scal, scal_len, out bi,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // 64-bit order: the lengths follow ifail.
                    S17DHFT64 (unmanagedArray_deriv, ref z,
                                            unmanagedArray_scal, out bi,
                                            errbuf, ref ifail, deriv_len, scal_len, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s17dh";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 and, for some codes, token 4 hold values.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Code 1110 with ifail 2 here expects four tokens and shows a value from token 3.
             // Example: tokens t0, 1110, t2, 800 give a value of 800.
             if(stringReturn == "1110" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"No computation because .re = {0} is too large when
 scal = U.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1410" &&  numMatches == 3 &&  ifail == 5)
             {
 
           		 // Code 1410 with ifail 5 and three tokens.
           		 errMessage = String.Format(@"No computation – algorithm termination condition not met.");
    		}
             else if(stringReturn == "1210" &&  numMatches == 5 &&  ifail == 3)
             {
 
           		 // Code 1210 with ifail 3; tokens 3 and 4 are |z| and its limit.
           		 errMessage = String.Format(@"Results lack precision because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1310" &&  numMatches == 5 &&  ifail == 4)
             {
 
           		 // Codes 1310 and 1311 share this text with ifail 4.
           		 errMessage = String.Format(@"No computation because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1311" &&  numMatches == 5 &&  ifail == 4)
             {
 
           		 errMessage = String.Format(@"No computation because
 Math.Abs( z) = {0} > {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1011" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 1011: scal rejected.
           		 errMessage = String.Format(@"On entry, scal has an illegal value: scal = '{0}'.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1010" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 1010: deriv rejected.
           		 errMessage = String.Format(@"On entry, deriv has an illegal value: deriv = '{0}'.", 
         		matches[3].Value);
    		}
         }
        // Printed for each nonzero status that parsed.
        PrintManager.Warning(
            	"\n"
            	+ "  Message " + "\n"
            	+ errMessage
            	+ "\n"
            	+ "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
            	);
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s17dh";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // bi holds the native output or zero.
            return;
        }

        /*=S18ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function K0(x)                                                 *
         * double NAG_CALL s18acc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18ACFT")]
        private static extern double S18ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18ACFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18ACFT")]
        private static extern double S18ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18ACFT value for x. It decodes code 99999 with ifail 1 and four
        /// tokens: x not positive, with the text saying the result is zero.
        /// </summary>
        public static double s18ac(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = 0 gives tokens t0, 99999, t2, 0 with ifail 1, and the message shows x
             // = 0.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 K0 is undefined and the function returns zero.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S18ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Scaled modified Bessel function ex K0(x)                                       *
         * double NAG_CALL s18adc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18ADFT")]
        private static extern double S18ADFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18ADFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18ADFT")]
        private static extern double S18ADFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18ADFT value for x. Code 99999 with ifail 1 and four tokens reports
        /// a non-positive x. Code 99998 with ifail 2 and five tokens reports x below a positive
        /// limit, with the result near the largest representable value.
        /// </summary>
        public static double s18ad(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18ADFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18ADFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18ad";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit, if any.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Four tokens are needed for this case.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 K0 is undefined and the function returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Five tokens, ifail 2; token 4 is the smallest allowed x.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > {1}.
 x is too small, there is a danger of overflow and the function returns
approximately the largest representable value.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S18AEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I0(x)                                                 *
         * double NAG_CALL s18aec(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18AEFT")]
        private static extern double S18AEFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18AEFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18AEFT")]
        private static extern double S18AEFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18AEFT value for x. It decodes code 99999 with ifail 1 and five
        /// tokens: |x| above a limit, with the result taken at the nearest valid argument.
        /// </summary>
        public static double s18ae(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18AEFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18AEFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18ae";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, -800, 700 with ifail 1 give x = -800 against limit
             // 700.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large and the function returns the approximate value of
I0(x) at the nearest valid argument.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18ae";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // After ifail 1, this is the nearest-valid-argument value.
            return f;
        }

        /*=S18AFC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I1(x)                                                 *
         * double NAG_CALL s18afc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18AFFT")]
        private static extern double S18AFFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18AFFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18AFFT")]
        private static extern double S18AFFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18AFFT value for x, decoding code 99999 with ifail 1 and five
        /// tokens: |x| above a limit, with the result taken at the nearest valid argument.
        /// </summary>
        public static double s18af(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18AFFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18AFFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18af";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Any other count leaves the message empty.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large and the function returns the approximate value of
 I1(x) at the nearest valid argument.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18af";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S18CCC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function K0(x)                                                 *
         * double NAG_CALL s18ccc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18CCFT")]
        private static extern double S18CCFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18CCFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18CCFT")]
        private static extern double S18CCFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18CCFT value for x. It decodes code 99999 with ifail 1 and four
        /// tokens, stating x &gt; 0.0 and showing the rejected x.
        /// </summary>
        public static double s18cc(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18CCFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18CCFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18cc";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = -1 gives tokens t0, 99999, t2, -1 with ifail 1, and the message shows
             // x = -1.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18cc";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S18CDC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Scaled modified Bessel function ex K1(x)                                       *
         * double NAG_CALL s18cdc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18CDFT")]
        private static extern double S18CDFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S18CDFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18CDFT")]
        private static extern double S18CDFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S18CDFT value for x. Code 99999 with ifail 1 and four tokens reports
        /// a non-positive x with a zero result. Code 99998 with ifail 2 and five tokens reports x
        /// below a limit, with the value at the smallest permitted argument.
        /// </summary>
        public static double s18cd(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S18CDFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S18CDFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s18cd";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit, if any.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Four tokens for this case.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 K1 is undefined and the function returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Five tokens, ifail 2; token 4 is the smallest permitted x.
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > {1}.
 The function returns the value of the function at the smallest
permitted value of the argument.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s18cd";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S18CEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I0(x)                                                 *
         * double NAG_CALL s18cec(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18CEFT")]
        private static extern double S18CEFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18CEFT")]
        private static extern double S18CEFT64(ref double x);
        /// <summary>
        /// Returns the native S18CEFT value for x. There is no ifail, so an exception from the call
        /// prints a warning and returns 0.0.
        /// </summary>
        public static double s18ce(double x)
        {
            // Returned after an exception.
            double f = 0.0;

            // Only the native call is guarded.
            try
            {
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S18CEFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S18CEFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No status in this warning.
    		String callingMethod = "s18ce";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S18CFC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Modified Bessel function I1(x)                                                 *
         * double NAG_CALL s18cfc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S18CFFT")]
        private static extern double S18CFFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S18CFFT")]
        private static extern double S18CFFT64(ref double x);
        /// <summary>
        /// Returns the native S18CFFT value for x. An exception from the call prints a warning and
        /// the method returns 0.0.
        /// </summary>
        public static double s18cf(double x)
        {
            // Default after an exception.
            double f = 0.0;

            // Guards the single call.
            try
            {
            // Pointer size picks the DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S18CFFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S18CFFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// The warning has no status.
    		String callingMethod = "s18cf";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S19AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Kelvin function ber x                                                          *
         * double NAG_CALL s19aac(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S19AAFT")]
        private static extern double S19AAFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S19AAFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S19AAFT")]
        private static extern double S19AAFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S19AAFT value for x. It decodes code 99999 with ifail 1 and five
        /// tokens: |x| above a limit, with the text saying the result is zero.
        /// </summary>
        public static double s19aa(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S19AAFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S19AAFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s19aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, 60, 50 with ifail 1 give x = 60 against limit 50.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large for an accurate result to be returned and the function
 returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s19aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S19ABC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Kelvin function bei x                                                          *
         * double NAG_CALL s19abc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S19ABFT")]
        private static extern double S19ABFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S19ABFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S19ABFT")]
        private static extern double S19ABFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S19ABFT value for x, decoding code 99999 with ifail 1 and five
        /// tokens: |x| above a limit, with a zero result.
        /// </summary>
        public static double s19ab(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S19ABFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S19ABFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s19ab";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Exactly five tokens are needed.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: Math.Abs( x) <= {1}.
 Math.Abs( x) is too large for an accurate result to be returned and the function
 returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s19ab";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S19ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Kelvin function ker x                                                          *
         * double NAG_CALL s19acc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S19ACFT")]
        private static extern double S19ACFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S19ACFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S19ACFT")]
        private static extern double S19ACFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S19ACFT value for x. Code 99999 pairs with ifail 2 and four tokens (x
        /// not positive), and code 99998 with ifail 1 and five tokens (x above a limit). The
        /// code-to-ifail pairing here is the reverse of the numeric order.
        /// </summary>
        public static double s19ac(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S19ACFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S19ACFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s19ac";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit, if any.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = 0 gives tokens t0, 99999, t2, 0 with ifail 2. The same tokens with
             // ifail 1 match nothing.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x > 0.0.
 The function is undefined and returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 // Five tokens with ifail 1; token 4 is the upper limit.
           		 errMessage = String.Format(@"On entry, x = {0}.
 The function returns zero.
 Constraint: x <= {1}.
 x is too large, the result underflows and the function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s19ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S19ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Kelvin function kei x                                                          *
         * double NAG_CALL s19adc(double x, NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S19ADFT")]
        private static extern double S19ADFT32(ref double x,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S19ADFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S19ADFT")]
        private static extern double S19ADFT64(ref double x,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S19ADFT value for x. Code 99999 with ifail 2 and four tokens reports
        /// a negative x, and code 99998 with ifail 1 and five tokens reports x above a limit. Both
        /// texts say the result is zero.
        /// </summary>
        public static double s19ad(double x, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local x.
                    f = S19ADFT32 (ref x,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S19ADFT64 (ref x,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s19ad";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x and token 4 the limit, if any.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Four tokens with ifail 2.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= 0.0.
 The function is undefined and returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 // Five tokens with ifail 1.
           		 errMessage = String.Format(@"On entry, x = {0}.
 The function returns zero.
 Constraint: x <= {1}.
 x is too large, the result underflows and the function returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s19ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S20ACC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Fresnel integral C(x)                                                          *
         * double NAG_CALL s20acc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S20ACFT")]
        private static extern double S20ACFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S20ACFT")]
        private static extern double S20ACFT64(ref double x);
        /// <summary>
        /// Returns the native S20ACFT value for x. Without ifail, only an exception from the call
        /// is noticed; it is reported by a warning and 0.0 is returned.
        /// </summary>
        public static double s20ac(double x)
        {
            // Returned after an exception.
            double f = 0.0;

            // Guards the single call.
            try
            {
            // Bitness by pointer size.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S20ACFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S20ACFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// No status to report.
    		String callingMethod = "s20ac";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S20ADC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Fresnel integral S(x)                                                          *
         * double NAG_CALL s20adc(double x);                                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S20ADFT")]
        private static extern double S20ADFT32(ref double x);
        /// <summary>
        /// An argument-only entry in both layouts.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S20ADFT")]
        private static extern double S20ADFT64(ref double x);
        /// <summary>
        /// Returns the native S20ADFT value for x. An exception from the call prints a warning and
        /// the method returns 0.0.
        /// </summary>
        public static double s20ad(double x)
        {
            // Default after an exception.
            double f = 0.0;

            // Only the native call is guarded.
            try
            {
            // Pointer size picks the DLL.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    f = S20ADFT32 (ref x);
            }
            else // 64 bit .NET
            {
                    f = S20ADFT64 (ref x);
            }
            }
            catch (Exception e)
            {
    		// The warning has no status.
    		String callingMethod = "s20ad";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + ", execution failed. "
    			);
            }
            // The native value, or 0.0.
            return f;
        }

        /*=S21BAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of 1st kind F( , k)                                 *
         * double NAG_CALL s21bac(double x, double y, NagError *fail);                    *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BAFT")]
        private static extern double S21BAFT32(ref double x, ref double y,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BAFT, with two scalar arguments.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BAFT")]
        private static extern double S21BAFT64(ref double x, ref double y,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BAFT value for x and y. Code 99999 with ifail 1 and four tokens
        /// reports a negative x. Code 99998 with ifail 2 and three tokens reports y equal to 0.0,
        /// with no value shown.
        /// </summary>
        public static double s21ba(double x, double y, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Both arguments go by reference as local copies.
                    f = S21BAFT32 (ref x, ref y,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BAFT64 (ref x, ref y,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21ba";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is x in the first case.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: x = -1 gives tokens t0, 99999, t2, -1 with ifail 1, and the message shows
             // x = -1.
             if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}.
 Constraint: x >= 0.0.
 The function is undefined.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Three tokens with ifail 2; the text states y = 0.0 itself.
           		 errMessage = String.Format(@"On entry, y = 0.0.
 Constraint: y != 0.0.
 The function is undefined and returns zero.");
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21ba";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BBC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Carlson's elliptic integral of the 1st kind RF(x,y,z)                          *
         * double NAG_CALL s21bbc(double x, double y, double z, NagError *fail);          *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BBFT")]
        private static extern double S21BBFT32(ref double x, ref double y, ref double z,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BBFT, with three scalars.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BBFT")]
        private static extern double S21BBFT64(ref double x, ref double y, ref double z,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BBFT value for x, y and z. Code 99999 with ifail 1 reports a
        /// negative argument, and code 99998 with ifail 2 reports more than one zero argument. Both
        /// use six tokens, showing all three values.
        /// </summary>
        public static double s21bb(double x, double y, double z, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Three scalars go by reference as local copies.
                    f = S21BBFT32 (ref x, ref y, ref z,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BBFT64 (ref x, ref y, ref z,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bb";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Tokens 3, 4 and 5 are x, y and z.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99999, t2, -1, 2, 3 with ifail 1 give x = -1, y = 2, z = 3.
             if(stringReturn == "99999" &&  numMatches == 6 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}, y = {1} and
 z = {2}.
 Constraint: x >= 0.0 and y >= 0.0 and z >= 0.0.
 The function is undefined.", 
         		matches[3].Value, matches[4].Value, matches[5].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 6 &&  ifail == 2)
             {
 
           		 // The same six-token layout with ifail 2.
           		 errMessage = String.Format(@"On entry, x = {0}, y = {1} and
 z = {2}.
 Constraint: at most one of x, y and z is 0.0.
 The function is undefined and returns zero.", 
         		matches[3].Value, matches[4].Value, matches[5].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bb";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BCC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Carlson's elliptic integral of the 2nd kind RD(x,y,z)                          *
         * double NAG_CALL s21bcc(double x, double y, double z, NagError *fail);          *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BCFT")]
        private static extern double S21BCFT32(ref double x, ref double y, ref double z,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BCFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BCFT")]
        private static extern double S21BCFT64(ref double x, ref double y, ref double z,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BCFT value for x, y and z. Five cases are decoded. With ifail 1:
        /// code 99999 (five tokens, negative x or y) and 99909 (three tokens, both zero). Code
        /// 99998 with ifail 2 has four tokens (z not positive). Codes 99997 with ifail 3 and 99996
        /// with ifail 4 have seven tokens, showing a limit and all three arguments.
        /// </summary>
        public static double s21bc(double x, double y, double z, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Three scalars as local copies.
                    f = S21BCFT32 (ref x, ref y, ref z,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BCFT64 (ref x, ref y, ref z,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bc";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Up to four values, tokens 3 to 6, fill the formats.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Five tokens: x in token 3 and y in token 4.
             if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0} and y = {1}.
 Constraint: x >= 0.0 and y >= 0.0.
 The function is undefined.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99909" &&  numMatches == 3 &&  ifail == 1)
             {
 
           		 // Shares ifail 1 with the case above; told apart by code 99909 and a count of 3.
           		 errMessage = String.Format(@"On entry, x and y are both 0.0.
 Constraint: at most one of x and y is 0.0.
 The function is undefined.");
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 2)
             {
 
           		 // Four tokens with ifail 2: z in token 3.
           		 errMessage = String.Format(@"On entry, z = {0}.
 Constraint: z > 0.0.
 The function is undefined.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 7 &&  ifail == 3)
             {
 
           		 // Seven tokens: L, x, y and z in tokens 3 to 6. Example: tokens t0, 99997, t2,
           		 // 1e-200, 0, 0, 1 give L = 1e-200 and x = y = 0.
           		 errMessage = String.Format(@"On entry, L = {0}, x = {1},
 y = {2} and
 z = {3}.
 Constraint: z >= L and ( x >= L or y >= L).
 The function is undefined.", 
         		matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value);
    		}
             else if(stringReturn == "99996" &&  numMatches == 7 &&  ifail == 4)
             {
 
           		 // Seven tokens with ifail 4: U, x, y and z.
           		 errMessage = String.Format(@"On entry, U = {0}, x = {1},
 y = {2} and z = {3}.
 Constraint: x < U and y < U and z < U.
 There is a danger of setting underflow and the function returns zero.", 
         		matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bc";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BDC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Carlson's elliptic integral of the 3rd kind RJ(x,y,z,r)                        *
         * double NAG_CALL s21bdc(double x, double y, double z, double r,                 *
         *        NagError *fail);                                                        *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BDFT")]
        private static extern double S21BDFT32(ref double x, ref double y, ref double z, ref double r,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BDFT, with four scalars.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BDFT")]
        private static extern double S21BDFT64(ref double x, ref double y, ref double z, ref double r,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BDFT value for x, y, z and r. Codes 99998 and 99999 share ifail 1
        /// with six tokens. Code 99997 with ifail 2 has three tokens (r is zero). Codes 99996 with
        /// ifail 3 and 99995 with ifail 4 have eight tokens: a limit, r, x, y and z.
        /// </summary>
        public static double s21bd(double x, double y, double z, double r, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Four scalars as local copies.
                    f = S21BDFT32 (ref x, ref y, ref z, ref r,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BDFT64 (ref x, ref y, ref z, ref r,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bd";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Up to five values, tokens 3 to 7, fill the formats.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Six tokens with ifail 1; code 99998 means more than one zero among x, y, z.
             if(stringReturn == "99998" &&  numMatches == 6 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, x = {0}, y = {1} and
 z = {2}.
 Constraint: at most one of x, y and z is 0.0.
 The function is undefined.", 
         		matches[3].Value, matches[4].Value, matches[5].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Three tokens, ifail 2; no value is shown.
           		 errMessage = String.Format(@"On entry, r = 0.0.
 Constraint: r != 0.0.");
    		}
             else if(stringReturn == "99999" &&  numMatches == 6 &&  ifail == 1)
             {
 
           		 // Code 99999 also has ifail 1 and six tokens, and reports a negative argument.
           		 errMessage = String.Format(@"On entry, x = {0}, y = {1} and
 z = {2}.
 Constraint: x >= 0.0 and y >= 0.0 and z >= 0.0.", 
         		matches[3].Value, matches[4].Value, matches[5].Value);
    		}
             else if(stringReturn == "99996" &&  numMatches == 8 &&  ifail == 3)
             {
 
           		 // Eight tokens: L, r, x, y, z in tokens 3 to 7. Example: tokens t0, 99996, t2,
           		 // 1e-100, 0, 1, 2, 3 give L = 1e-100 and r = 0.
           		 errMessage = String.Format(@"On entry, L = {0}, r = {1},
 x = {2}, y = {3} and
 z = {4}.
 Constraint: Math.Abs( r) >= L and at most one of x, y and z is less than L.", 
         		matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);
    		}
             else if(stringReturn == "99995" &&  numMatches == 8 &&  ifail == 4)
             {
 
           		 // Eight tokens with ifail 4; U replaces L.
           		 errMessage = String.Format(@"On entry, U = {0}, r = {1},
 x = {2}, y = {3} and
 z = {4}.
 Constraint: Math.Abs( r) <= U and x <= U and y <= U and z <= U.", 
         		matches[3].Value, matches[4].Value, matches[5].Value, matches[6].Value, matches[7].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bd";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BEC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of the 1st kind F( , m); m = k 2                    *
         * double NAG_CALL s21bec(double phi, double dm, NagError *fail);                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BEFT")]
        private static extern double S21BEFT32(ref double phi, ref double dm,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BEFT with phi and dm.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BEFT")]
        private static extern double S21BEFT64(ref double phi, ref double dm,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BEFT value for phi and dm. Code 1001 with ifail 1 and four tokens
        /// reports phi out of range. Code 1002 with ifail 2 and five tokens shows phi and dm. Code
        /// 1003 with ifail 3 and three tokens reports an infinite integral.
        /// </summary>
        public static double s21be(double phi, double dm, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // phi and dm as local copies by reference.
                    f = S21BEFT32 (ref phi, ref dm,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BEFT64 (ref phi, ref dm,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21be";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is phi and token 4 dm, where present.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: phi = 2 gives tokens t0, 1001, t2, 2 with ifail 1, and the message shows
             // phi = 2.
             if(stringReturn == "1001" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, phi = {0}.
 Constraint: 0 <= phi <= pi 2.
 On failure, the method returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1002" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Five tokens with ifail 2: phi and dm.
           		 errMessage = String.Format(@"On entry, phi = {0} and dm = {1};
the integral is undefined.
 Constraint: dm*NagMaths.Power(sin,2)( phi) <= 1.0.
 On failure, the method returns zero.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1003" &&  numMatches == 3 &&  ifail == 3)
             {
 
           		 // Three tokens with ifail 3; no values are shown.
           		 errMessage = String.Format(@"On entry, sin( phi) = 1 and dm = 1.0;
the integral is infinite.
 On failure, the method returns the largest machine number
(see the method x02alf).");
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21be";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, as each text describes.
            return f;
        }

        /*=S21BFC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of the 2nd kind E( , m); m = k 2                    *
         * double NAG_CALL s21bfc(double phi, double dm, NagError *fail);                 *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BFFT")]
        private static extern double S21BFFT32(ref double phi, ref double dm,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BFFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BFFT")]
        private static extern double S21BFFT64(ref double phi, ref double dm,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BFFT value for phi and dm. Code 1001 with ifail 1 and four tokens
        /// reports phi out of range. Code 1002 with ifail 2 and five tokens shows phi and dm for an
        /// undefined integral.
        /// </summary>
        public static double s21bf(double phi, double dm, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Both arguments as local copies.
                    f = S21BFFT32 (ref phi, ref dm,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BFFT64 (ref phi, ref dm,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bf";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is phi and token 4 dm.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Four tokens with ifail 1.
             if(stringReturn == "1001" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, phi = {0}.
 Constraint: 0 <= phi <= pi 2.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1002" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Five tokens with ifail 2. Example: tokens t0, 1002, t2, 1.2, 1.5 give phi = 1.2
           		 // and dm = 1.5.
           		 errMessage = String.Format(@"On entry, phi = {0} and dm = {1};
the integral is undefined.
 Constraint: dm*NagMaths.Power(sin,2)( phi) <= 1.0.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bf";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BGC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of the 3rd kind F(, , m); m = k 2                   *
         * double NAG_CALL s21bgc(double dn, double phi, double dm,                       *
         *        NagError *fail);                                                        *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BGFT")]
        private static extern double S21BGFT32(ref double dn, ref double phi, ref double dm,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BGFT with dn, phi and dm.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BGFT")]
        private static extern double S21BGFT64(ref double dn, ref double phi, ref double dm,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BGFT value for dn, phi and dm. It decodes code 1001 with ifail 1
        /// (four tokens, phi), 1002 with ifail 2 (five tokens, phi and dm), 1003 with ifail 3
        /// (three tokens) and 1004 with ifail 4 (five tokens, phi and dn).
        /// </summary>
        public static double s21bg(double dn, double phi, double dm, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Three scalars as local copies.
                    f = S21BGFT32 (ref dn, ref phi, ref dm,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BGFT64 (ref dn, ref phi, ref dm,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bg";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is phi; token 4 is dm or dn depending on the code.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Four tokens with ifail 1.
             if(stringReturn == "1001" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, phi = {0}.
 Constraint: 0 <= phi <= ( pi / 2).", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1002" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 // Five tokens with ifail 2; token 4 is dm.
           		 errMessage = String.Format(@"On entry, phi = {0} and dm = {1};
the integral is undefined.
 Constraint: dm*sin( phi) <= 1.0.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "1003" &&  numMatches == 3 &&  ifail == 3)
             {
 
           		 // Three tokens with ifail 3.
           		 errMessage = String.Format(@"On entry, sin( phi) = 1 and dm = 1.0; the integral is infinite.");
    		}
             else if(stringReturn == "1004" &&  numMatches == 5 &&  ifail == 4)
             {
 
           		 // Five tokens with ifail 4; token 4 is dn.
           		 errMessage = String.Format(@"On entry, phi = {0} and dn = {1};
the integral is infinite.
 Constraint: dn*sin( phi) != 1.0.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bg";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21BHC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of the 2nd kind E(k)=E(1,k)                         *
         * double NAG_CALL s21bhc(double dm, NagError *fail);                             *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BHFT")]
        private static extern double S21BHFT32(ref double dm,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BHFT with one argument dm.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BHFT")]
        private static extern double S21BHFT64(ref double dm,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BHFT value for dm. Code 1001 with ifail 1 and four tokens shows dm
        /// for an undefined integral; code 1002 with ifail 2 and three tokens reports dm = 1.0 and
        /// an infinite integral.
        /// </summary>
        public static double s21bh(double dm, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local dm.
                    f = S21BHFT32 (ref dm,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BHFT64 (ref dm,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bh";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is dm.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: dm = 2 gives tokens t0, 1001, t2, 2 with ifail 1, and the message shows dm
             // = 2.
             if(stringReturn == "1001" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, dm = {0}; the integral is undefined.
 Constraint: dm < 1.0.
 On failure, the method returns zero.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "1002" &&  numMatches == 3 &&  ifail == 2)
             {
 
           		 // Three tokens with ifail 2; dm = 1.0 is written into the text.
           		 errMessage = String.Format(@"On entry, dm = 1.0; the integral is infinite.
 On failure, the method returns the largest machine number
(see the method x02alf).");
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bh";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value, which the texts describe.
            return f;
        }

        /*=S21BJC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre elliptic integral of the 1st kind K( k)= F(, k) 2                     *
         * double NAG_CALL s21bjc(double dm, NagError *fail);                             *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21BJFT")]
        private static extern double S21BJFT32(ref double dm,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21BJFT.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21BJFT")]
        private static extern double S21BJFT64(ref double dm,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21BJFT value for dm. It decodes code 1001 with ifail 1 and four
        /// tokens, stating dm &lt;= 1.0 and showing the rejected dm.
        /// </summary>
        public static double s21bj(double dm, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Passes the address of the local dm.
                    f = S21BJFT32 (ref dm,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21BJFT64 (ref dm,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21bj";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is dm.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Any other count leaves the message empty.
             if(stringReturn == "1001" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, dm = {0}; the integral is undefined.
 Constraint: dm <= 1.0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21bj";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S21CAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Jacobian elliptic functions sn(iu, m), cn(iu, m), dn(iu, m)                    *
         * void NAG_CALL s21cac(double u, double m, double *sn, double *cn, double *dn,   *
         *        NagError *fail);                                                        *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21CAFT")]
        private static extern void S21CAFT32(ref double u, ref double m, out double sn, out double cn, out double dn,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// Paired imports for S21CAFT, which writes sn, cn and dn as out doubles.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21CAFT")]
        private static extern void S21CAFT64(ref double u, ref double m, out double sn, out double cn, out double dn,
                            Byte[] errbuf,
                            ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Calls S21CAFT with u and m and returns its three results through sn, cn and dn. Code
        /// 99999 with ifail 1 reports |u| too large, and code 99998 with ifail 2 reports |m| too
        /// large for this u. Both use five tokens: the value and its bound.
        /// </summary>
        public static void s21ca(double u, double m, out double sn, out double cn, out double dn, out int ifail)
        {
            // All outputs start at 0.0 so they are assigned on every path, including the catch.
            sn = 0.0;
            cn = 0.0;
            dn = 0.0;
            // ifail is assigned on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // sn, cn and dn are written directly by the native routine.
                    S21CAFT32 (ref u, ref m, out sn, out cn, out dn,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    // The same outputs in the 64-bit order.
                    S21CAFT64 (ref u, ref m, out sn, out cn, out dn,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21ca";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is the value and token 4 its bound.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: tokens t0, 99998, t2, 5, 3 with ifail 2 give |m| = 5 against 3.
             if(stringReturn == "99998" &&  numMatches == 5 &&  ifail == 2)
             {
 
           		 errMessage = String.Format(@"On entry, Math.Abs( m) is too large when used in conjunction with the supplied
 parameter u: Math.Abs( m) = {0} it must be less than
{1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 // Five tokens with ifail 1, for u.
           		 errMessage = String.Format(@"On entry, Math.Abs( u) is too large: Math.Abs( u) = {0}
it must be less than {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure; the outputs keep what they held when the exception arose.
    		ifail = -9000;
    		String callingMethod = "s21ca";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
        }

        /*=S21CBC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Jacobian elliptic functions sn(z, k), cn(z, k), dn(z, k), z is complex         *
         * void NAG_CALL s21cbc(Complex z, double ak2, Complex *sn, Complex *cn,          *
         *         Complex *dn, NagError *fail);                                          *
         *                                                                                *
         * Precision : complex, double                                                    *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21CBFT")]
        private static extern void S21CBFT32(ref Complex z, ref double ak2, out Complex sn, out Complex cn, out Complex dn,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// Paired imports for S21CBFT: complex z, real ak2 and three complex outputs. The public
        /// method below returns sn, cn and dn, decoding four codes that all report ifail 1.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21CBFT")]
        private static extern void S21CBFT64(ref Complex z, ref double ak2, out Complex sn, out Complex cn, out Complex dn,
                            Byte[] errbuf,
                            ref int ifail, Int64 errbuf_len);
        /**
 <summary>Jacobian Elliptic Function sn(z,k) for Complex z</summary>
 <synopsis>
   <para>S21CBC returns a sequence of values for the Jacobian Elliptic Function sn(z,k)</para>
   <para>defined through the inversion of the integral of a circular function:</para>
   <para>sn(z,k) = v where</para>
   <para>z</para>
   <para>∫ 0 dt/[(1-t*t)(1-(k*t)**2)]**.5 = v .</para>
 </synopsis>
 <parameter name="z">
   The complex argument z of the function.  
    
 </parameter>
 <parameter name="ak2">
   The modulus k [=m**.5].  
    
 </parameter>
 <retval name="sn">
   The computed values of function Jacobian Elliptic Function sn(z,k), cn(z,k) and dn(z,k).
 </retval>
 <retval name="cn">
   The computed values of function Jacobian Elliptic Function sn(z,k), cn(z,k) and dn(z,k).
 </retval>
 <retval name="dn">
   The computed values of function Jacobian Elliptic Function sn(z,k), cn(z,k) and dn(z,k).
 </retval>
 <returns>
   The results of the function.
 </returns>
 <exceptions>
   <exception code="1">
     <message>ifail = 1</message>
     <description>Math.Abs( .re ) is too large</description>
     <comment>On entry, Math.Abs( .re ) is too large, it must be less than {0}.</comment>
   </exception>
   <exception code="2">
     <message>ifail = 2</message>
     <description>Math.Abs( .im ) is too large</description>
     <comment>On entry, Math.Abs( .im ) is too large, it must be less than {0}.</comment>
   </exception>
   <exception code="3">
     <message>ifail = 3</message>
     <description>ak2</description>
     <comment>On entry, ak2 = {0} it must not exceed 1.</comment>
   </exception>
   <exception code="4">
     <message>ifail = 4</message>
     <description>ak2</description>
     <comment>On entry, ak2 = {0} it must be positive or zero.</comment>
   </exception>
 </exceptions>
 <note>None.</note>
 <related> None.  </related>
**/    
        public static void s21cb(Complex z, double ak2, out Complex sn, out Complex cn, out Complex dn, out int ifail)
        {
            // Zero complex values so the outputs are assigned even if the call never runs.
            sn = new Complex(0.0, 0.0);
            cn = new Complex(0.0, 0.0);
            dn = new Complex(0.0, 0.0);
            // ifail is assigned on every path.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // z and ak2 go by reference; sn, cn and dn are written by the native routine.
                    S21CBFT32 (ref z, ref ak2, out sn, out cn, out dn,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    S21CBFT64 (ref z, ref ak2, out sn, out cn, out dn,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21cb";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is the value and token 4 the bound, where present.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token decides which message is shown, since ifail is 1 in every case.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Code 99996, five tokens: the imaginary part and its bound. Example: tokens t0,
             // 99996, t2, 40, 30 give 40 against 30.
             if(stringReturn == "99996" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, Math.Abs( .im ) is too large:
 Math.Abs( .im ) = {0}.
It must be less than {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 // Code 99997, five tokens: the real part and its bound.
           		 errMessage = String.Format(@"On entry, Math.Abs( .re ) is too large:
 Math.Abs( .re ) = {0}.
It must be less than {1}.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99998, four tokens: ak2 above 1.0.
           		 errMessage = String.Format(@"On entry, ak2 = {0}.
 Constraint: ak2 <= 1.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999, four tokens: negative ak2.
           		 errMessage = String.Format(@"On entry, ak2 = {0}.
 Constraint: ak2 >= 0.0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure; the outputs keep their values at the time of the exception.
    		ifail = -9000;
    		String callingMethod = "s21cb";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
        }

        /*=S21CCC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Real approximation to Jacobian elliptic functions sn( u, m), cn( u, m),        *
         * dn( u, m), ph( x, q)                                                           *
         * double NAG_CALL s21ccc(Nag_EllipticFunction k, double x, double q,             *
         *        NagError *fail);                                                        *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S21CCFT")]
        private static extern double S21CCFT32(ref int k, ref double x, ref double q,
                                       Byte[] errbuf, int errbuf_len,
                                       ref int ifail);
        /// <summary>
        /// Paired imports for S21CCFT; k is an int passed by reference.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S21CCFT")]
        private static extern double S21CCFT64(ref int k, ref double x, ref double q,
                                       Byte[] errbuf,
                                       ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Returns the native S21CCFT value for k, x and q. Four codes all report ifail 1 with four
        /// tokens: q too large, negative q, k above 4 and negative k. They are told apart only by
        /// the code.
        /// </summary>
        public static double s21cc(int k, double x, double q, out int ifail)
        {
            // 0.0 after an exception.
            double f = 0.0;
            // The out parameter is assigned first.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // k, x and q as local copies by reference.
                    f = S21CCFT32 (ref k, ref x, ref q,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    f = S21CCFT64 (ref k, ref x, ref q,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s21cc";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3 is the rejected value.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Example: q = 1.5 gives tokens t0, 99996, t2, 1.5 with ifail 1, and the message
             // shows q = 1.5.
             if(stringReturn == "99996" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, q = {0}.
 Constraint: q < 1.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99997: negative q.
           		 errMessage = String.Format(@"On entry, q = {0}.
 Constraint: q >= 0.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99998: k above 4.
           		 errMessage = String.Format(@"On entry, k = {0}.
 Constraint: k <= 4.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999: negative k.
           		 errMessage = String.Format(@"On entry, k = {0}.
 Constraint: k >= 0.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
            catch (Exception e)
            {
    		// Wrapper failure.
    		ifail = -9000;
    		String callingMethod = "s21cc";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
            // The native value.
            return f;
        }

        /*=S22AAC=FORTRAN-subroutine=====================================================*
         * NAG 32 bit .NET wrapper for:                                                   *
         *                                                                                *
         * Legendre functions, associated Pnm (x), associated Qnm (x)                     *
         * void NAG_CALL s22aac(Integer mode, double x, Integer m, Integer nl,            *
         *                      double p[], NagError *fail);                              *
         *                                                                                *
         * Precision : double                                                             *
         *                                                                                *
         *================================================================================*/
        [DllImport("DTW3A02DA.dll", EntryPoint="S22AAFT")]
        private static extern void S22AAFT32(ref int mode, ref double x, ref int m, ref int nl,
                            [Out]
                            double[] p,
                            Byte[] errbuf, int errbuf_len,
                            ref int ifail);
        /// <summary>
        /// Paired imports for S22AAFT, which returns nothing and fills p.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "S22AAFT")]
        private static extern void S22AAFT64(ref int mode, ref double x, ref int m, ref int nl,
                            [Out]
                            double[] p,
                            Byte[] errbuf,
                            ref int ifail, Int64 errbuf_len);
        /// <summary>
        /// Calls S22AAFT with mode, x, m and nl and lets it fill the caller's array p. The wrapper
        /// does no size check, so p must already fit what the native side writes. Eight codes,
        /// 99992 to 99999, report ifail 1: 99992 with five tokens and the rest with four.
        /// </summary>
        public static void s22aa(int mode, double x, int m, int nl, double[] p, out int ifail)
        {
            // The out parameter is assigned before the try.
            ifail = 0;
            Byte[] errbuf;
            int errbuf_len;

            // Guards the call and the parsing.
            try
            {
            // A zero-filled buffer.
            errbuf = new Byte[200];
            errbuf_len = 200;
            // Entry status.
            ifail = 1;
            // Bitness test.
            if (IntPtr.Size == 4) //32 bit .NET
            {
                    // Scalars as local copies; p is the caller's array and receives the results.
                    S22AAFT32 (ref mode, ref x, ref m, ref nl, p,
                                            errbuf, errbuf_len, ref ifail);
            }
            else // 64 bit .NET
            {
                    S22AAFT64 (ref mode, ref x, ref m, ref nl, p,
                                            errbuf, ref ifail, errbuf_len);
            }
        // Only nonzero statuses are decoded.
        if (ifail != 0)
        {
            String errMessage = "";
            String callingMethod = "s22aa";
            System.Text.ASCIIEncoding encoder = new System.Text.ASCIIEncoding();
            // Decodes all bytes.
            String ErrReturn = encoder.GetString(errbuf);
            // Token 3, and for one code token 4, hold values.
            MatchCollection matches = Regex.Matches(ErrReturn, @"[a-zA-Z0-9---.\+]+");
            int numMatches = matches.Count;

            // The licence status is checked first.
            if( ifail == -399)
        	errMessage = String.Format(@"Licence Key not found :
 The installation creates a 'Request or install license key' menu item 
 under NAG|TalteRia for .NET in the program files menu.
 The TalteRia for .NET requires you to get the licence before you start using it.
 Select the 'Request or install license key' menu item and follow the instructions to request a licence key.
" );
            else if (numMatches>2 )
            {
        	// The code token names the argument at fault.
        	String stringReturn = matches[1].Value;
    		// A non-numeric code leads to -9000.
    		System.Int32.Parse(stringReturn);
             
             // Five tokens: nl and |m|. Example: tokens t0, 99992, t2, 50, 10 give nl = 50 and |m|
             // = 10.
             if(stringReturn == "99992" &&  numMatches == 5 &&  ifail == 1)
             {
 
           		 errMessage = String.Format(@"On entry, nl = {0} and Math.Abs( m) = {1}.
 Constraint: nl + Math.Abs( m) <= 55.", 
         		matches[3].Value, matches[4].Value);
    		}
             else if(stringReturn == "99993" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99993: |m| above 27.
           		 errMessage = String.Format(@"On entry, Math.Abs( m) = {0}.
 Constraint: Math.Abs( m) <= 27.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99994" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99994: negative nl with nonzero m.
           		 errMessage = String.Format(@"On entry, nl = {0}.
 Constraint: when Math.Abs( m) != 0, nl >= 0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99995" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99995: nl above 100 when m is 0.
           		 errMessage = String.Format(@"On entry, nl = {0}.
 Constraint: nl <= 100 when m = 0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99996" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99996: negative nl.
           		 errMessage = String.Format(@"On entry, nl = {0}.
 Constraint: nl >= 0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99997" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99997: |x| above 1.0.
           		 errMessage = String.Format(@"On entry, Math.Abs( x) = {0}.
 Constraint: Math.Abs( x) <= 1.0.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99998" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99998: mode above 2.
           		 errMessage = String.Format(@"On entry, mode = {0}.
 Constraint: mode <= 2.", 
         		matches[3].Value);
    		}
             else if(stringReturn == "99999" &&  numMatches == 4 &&  ifail == 1)
             {
 
           		 // Code 99999: mode below 1.
           		 errMessage = String.Format(@"On entry, mode = {0}.
 Constraint: mode >= 1.", 
         		matches[3].Value);
    		}
         }
        	// Printed for each nonzero status that parsed.
        	PrintManager.Warning(
                "\n"
                + "  Message " + "\n"
                + errMessage
                + "\n"
                + "    Call to    " + callingMethod + " returned with ifail = " + ifail + "\n"
                );
        }
            }
           catch (SelteRia e)
            {
            	// A SelteRia keeps its own error number. It must be caught before the general
            	// Exception handler, which would set -9000.
            	ifail = e.ErrorNumber;
            	String callingMethod = "s22aa";
            	// Reports the SelteRia message together with the number now in ifail.
            	PrintManager.Warning(
            		"\n"
            		+ "  Message : " + e.Message + "\n"
				+ "   Call to   " + callingMethod + " returned with ifail " + ifail + "\n"
            		);
            }
            catch (Exception e)
            {
    		// Any other exception sets -9000.
    		ifail = -9000;
    		String callingMethod = "s22aa";
    		PrintManager.Warning(
    			"\n"
    			+ "  Message : " + e.Message + "\n"
    			+ "    Call to   " + callingMethod + " returned with ifail -9000, execution failed. "
    			);
            }
        }
    }
}
