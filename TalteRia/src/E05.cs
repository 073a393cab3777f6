/*
 * Wraps three native optimisation solvers, e05jb, e05uc and e05us, each with its own options
 * class, for .NET callers. Each solver method checks the caller's array shapes and copies two- and
 * three-dimensional arrays into transposed buffers, so that element (i,j) of an array with r rows
 * sits at flat offset j*r+i. It picks the 32-bit or 64-bit native export by IntPtr.Size, then
 * copies results back into the caller's arrays after the call. During a solve, native code calls
 * private helper methods. These copy raw pointers into managed arrays, run the caller's delegate,
 * and copy back whatever the native side reads afterwards. Failures come back as an integer status
 * plus a 200-byte text buffer, which is split into tokens to pick a message for the options
 * object's Warning logger. An options object's constructor sets up its native option storage, and
 * that object is then handed to the Set methods and to the solver.
 */
namespace TalteRia
{
	using System;
	using System.Runtime.InteropServices;

    /// <summary>
    /// Contains all of the wrapper methods of the E05 package.<br />
	/// The methods are exported through the the 'TalteRia' dll.<br />
	/// Used to wrap code conforming to the .Net framework.<br />
    /// </summary>
    public static class E05
    {
        /// <summary>
        /// Holds the options of <see cref="e05jb"/>.
        /// </summary>
        public class e05jbOptions
        {
            /// <summary>
            /// Initializes the <see cref="e05jb"/> options.
            /// </summary>
            /// <remarks>
            /// Populates the <see cref="e05jb"/> options with their default values.
            /// </remarks>
            public e05jbOptions()
            {
                // warning is a static field, so this assignment replaces the Warning logger for
                // every e05jbOptions object, not just this one. A logger set through any
                // instance's Warning property is overwritten whenever another instance is
                // constructed. Message, by contrast, is stored per instance in mlogger.
                warning = PrintManager.Warning;
                // The Message logger is passed as the print callback to every native option call
                // this object makes, so replacing it later affects only the calls made after the
                // change.
                mlogger= PrintManager.Message;
                // Field initialisers run before a constructor body, so lcomm is already 100 here
                // and comm gets 100 slots. e05jb later passes comm.Length as the communication
                // length, not lcomm, so the array's own size is what the solver sees.
                comm = new double[lcomm];
                
                // The status is passed in as 1 and the native initialisation writes its result
                // back through the reference. 0 skips all reporting below. Every non-zero result
                // is reported through Warning and never thrown, so construction succeeds even when
                // initialisation failed.
                int   rkulid = 1;

                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. The two imports
                // differ in argument order: the 32-bit form passes errbuf_len as an int right
                // after errbuf, and the 64-bit form moves it after rkulid as a long. Any edit here
                // must follow the matching DllImport exactly, because nothing checks the order at
                // run time.
                if (System.IntPtr.Size == 4)
                    E05JAFT32(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT32, 
						comm, 
						ref lcomm, 
						errbuf, 
						errbuf_len, 
						ref rkulid);
				
				else 
                    E05JAFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64, 
						comm, 
						ref lcomm, 
						errbuf, 
						ref rkulid, 
						errbuf_len);
                
                // kulerr collects the explanatory text. kulerr_kulrtn only names the routine
                // inside the report string and selects nothing.
                string kulerr = "";
                string kulerr_kulrtn = "E05JAF";
                // Status -399 gets a fixed licence text and the constructor returns at once, so
                // errbuf is not parsed for this status.
                if (rkulid == -399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");
                    // The constructor ends here with comm allocated but in whatever state the
                    // failed call left it. Nothing marks the object as unusable, so later Set or
                    // e05jb calls still run and report their own failures.
                    return;
                }
                // Every other non-zero status is explained from the text the native call wrote
                // into errbuf.
                if (rkulid != 0)
                {
                    
                      // The whole 200-byte buffer is decoded, including bytes past the end of the
                      // message. Those bytes matter only in that they may add or separate tokens.
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      // The character class holds letters, digits, '-' (the range '-' to '-'), '.'
                      // and '+'. Any other character, such as a space, comma, colon or NUL byte,
                      // separates tokens. For a buffer reading "A, B 1002 C 50" the matches are A,
                      // B, 1002, C and 50: arr.Count is 5, arr[2] is "1002" and arr[4] is "50".
                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    // At least four tokens are needed before arr[2] is read. With three or fewer,
                    // kulerr stays empty and the report carries only the routine name and the
                    // status.
                    if (len > 3)
                    {
                        // In the option routines the error code is the third token; the offending
                        // value, when there is one, is the fifth.
                        string sa = arr[2].Value;
                        
                        int val = int.Parse(sa);
                        // A branch fires only when the code text, the exact token count and the
                        // status all agree. For example, "1002" with five tokens and status 1
                        // selects the lcomm message, while any other combination leaves kulerr
                        // empty rather than falling back to a generic text.
                        if (sa == "1002" && len == 5 &&rkulid==1)
                        {
                            kulerr = String.Format("On entry, lcomm = . Constraint: lcomm >= 100.", 
										arr[4].Value);
                        }
                        
                        
                        else if(len==4 && rkulid==-999)
                        {
                          // Status -999 is recognised from the token count and status alone; the
                          // code token is not compared in this branch.
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // Every non-zero, non-licence status ends here, matched or not. The text is
                    // the word Message, the chosen kulerr (possibly empty), the routine name and
                    // the numeric status, sent to the static Warning logger.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");

                }
            }

            /// <summary>
            /// Sets an optional parameter of <see cref="e05jb"/>
            /// from a character string.
            /// </summary>
            /// <param name="optstr">A character string</param>
            /// <param name="cvalue">A character value</param>
            public void Set(string optstr, string cvalue)
            {
                // Same status protocol as the constructor: passed in as 1, with 0 coming back on
                // success.
                int rkulid = 1;
                // A null cvalue or optstr throws NullReferenceException here, before any native
                // call, and no Set overload catches it. Each byte buffer below is allocated with
                // exactly Length bytes, so the lengths travel as separate arguments.
                int cvalue_len = cvalue.Length;
                
                
                int optstr_len = optstr.Length;

                // In the 32-bit call each length follows its own buffer as an int. The 64-bit call
                // gathers optstr_len, cvalue_len and errbuf_len as longs after rkulid. comm and
                // lcomm are passed so that the setting is recorded in this object's own option
                // storage.
                if (System.IntPtr.Size == 4)
                    E05JEFT32(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        optstr_len,
                        MelraFen.GetByteArrayFromString(cvalue, cvalue.Length, new byte[cvalue.Length]),
                        cvalue_len, 
						comm,
						ref lcomm, 
						errbuf, 
						errbuf_len, 
						ref rkulid);

				else
					E05JEFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        MelraFen.GetByteArrayFromString(cvalue, cvalue.Length, new byte[cvalue.Length]),
						comm,
						ref lcomm,
						errbuf,
						ref rkulid, 
						optstr_len,
                        cvalue_len,
						errbuf_len);

                // This report names the character-value option routine, so a log line shows which
                // of the Set overloads failed.
                string kulerr = "";
                string kulerr_kulrtn = "E05JEF";
                // Status -399 is handled before errbuf is parsed, and the method returns without
                // reaching the generic report below.
                if(rkulid==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");
                    return;
                }
                // The same token parsing as the constructor. This overload recognises more codes,
                // because it also validates keywords and character values.
                if (rkulid != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      // The string is split with the same character class as elsewhere. An option
                      // value that contains separators, such as spaces, is broken across several
                      // tokens, so the echoed arr[4] carries only its first part.
                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    // Four tokens are required before arr[2] is read; shorter reports leave kulerr
                    // empty.
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        // Code "1000" with four tokens and status 1 selects the not-initialised
                        // text; the same code under any other status or count matches nothing.
                        if (sa == "1000" && len ==4 && rkulid ==1)
                        {
                            kulerr = String.Format("Initialization method has not been called.");
                        }
                        else if(sa == "1001" && len==5 && rkulid==1)
                        {
                            // Status 1 with code 1001 and five tokens reports the option-storage
                            // length check.
                            kulerr = String.Format("On entry, lcomm = . Constraint: lcomm >= 100.", 
										arr[4].Value);
                        }
                        else if(sa =="1101" && len == 4 && rkulid==2)
                        {
                            // Status 2 with code 1101 covers a keyword that was not recognised. No
                            // value is echoed, so four tokens are expected.
                            kulerr = String.Format("The supplied optional is invalid.A keyword or keyword combination was not recognized.");
                        }
                        else if(sa =="9910" && len==5 && rkulid==3)
                        {
                            // Status 3 means a recognised keyword with a rejected value. arr[4] is
                            // quoted into the message, which is why this branch needs exactly five
                            // tokens.
                            kulerr = String.Format ("Attempt to assign an illegal value of (lcsrch): lcsrch = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="9912" && len==5 && rkulid==3)
                        {
                            // Like the lcsrch case, but for the repeat keyword; both are
                            // character-valued options checked under status 3.
                            kulerr = String.Format ("Attempt to assign an illegal value of (repeat): repeat = '{0}'.", arr[4].Value);
                        }
                        else if(len==4 && rkulid==-999)
                        {
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // Reached for every non-zero status except -399. The report is sent even when
                    // no branch matched and kulerr is empty.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");

                }

            }
            
            /// <summary>
            /// Sets an optional parameter of <see cref="e05jb"/>
            /// from an integer value.
            /// </summary>
            /// <param name="optstr">A character string</param>
            /// <param name="ivalue">An integer value</param>
            public void Set(string optstr, int ivalue)
            {
                 
                // Status for the integer overload, passed in as 1 and written back by the native
                // call.
                int rkulid = 1;
                
                // ivalue is passed by reference below, so the native side receives the address of
                // this method's own copy of the argument. Anything it writes there is not seen by
                // the caller.
                int optstr_len = optstr.Length;

                // The integer value travels by reference in both forms. Only the position of the
                // length arguments differs between the 32-bit and 64-bit calls.
                if (System.IntPtr.Size == 4)
                    E05JFFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        optstr_len,
                        ref ivalue, 
						comm,
						ref lcomm, 
						errbuf, 
						errbuf_len, 
						ref rkulid);

				else
					E05JFFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        ref ivalue, 
						comm,
						ref lcomm, 
						errbuf, 
						ref rkulid, 
						optstr_len,
						errbuf_len);

                // The report for this overload names the integer-value routine.
                string kulerr = "";
                string kulerr_kulrtn = "E05JFF";
                // Status -399 gets the licence text and stops the method before errbuf is read.
                if(rkulid==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");
                    return;
                }
                // Every other non-zero status goes through the shared token parsing.
                if (rkulid != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      // The same tokenising rule applies: letters, digits, '-', '.' and '+' form
                      // tokens, and every other byte separates them.
                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        // The codes shared by all Set overloads come first: 1000 for a missing
                        // initialisation, 1001 for storage length, and 1101 for an unknown
                        // keyword.
                        if (sa == "1000" && len ==4 && rkulid ==1)
                        {
                            kulerr = String.Format("Initialization method has not been called.");
                        }
                        else if(sa == "1001" && len ==5 && rkulid==1)
                        {
                            kulerr = String.Format("On entry, lcomm = . Constraint: lcomm >= 100.", 
										arr[4].Value);
                        }
                        else if(sa =="1101" && len==4 && rkulid==2)
                        {
                            kulerr = String.Format("The supplied optional is invalid.A keyword or keyword combination was not recognized.");
                        }
                        
                        else if(sa =="9901" && len == 5 && rkulid==3)
                        {
                            // Status 3 codes 9901, 9903 and 9906 are the integer options this
                            // overload names. Each echoes the rejected number from arr[4], e.g. a
                            // report whose fifth token is "-5" gives "nf = -5".
                            kulerr = string.Format ("Attempt to assign a non-positive value of (nf): nf = {0}.", arr[4].Value);
                        }
                       
                        else if(sa=="9903" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign a non-positive value of (stclim): stclim = {0}.", arr[4].Value);
                        }
                       
                        else if(sa=="9906" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign a non-positive value of (loclim): loclim = {0}.", arr[4].Value);
                        }
                        else if(len==4 && rkulid==-999)
                        {
                          // An allocation failure is matched by token count and status only.
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent through Warning whether or not kulerr was filled.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");

                }

            }

            /// <summary>
            /// Sets an optional parameter of <see cref="e05jb"/>
            /// from a real value.
            /// </summary>
            /// <param name="optstr">A character string</param>
            /// <param name="rvalue">A real value</param>
            public void Set(string optstr, double rvalue)
            {
                // Status for the real-value overload, passed in as 1 and written back by the
                // native call.
                int  rkulid  = 1;


                
                // rvalue, like ivalue in the integer overload, is passed by reference, so the
                // native side works on this method's copy.
                int optstr_len = optstr.Length;

				// The bitness switch again picks between the two argument layouts of the same
				// entry point.
				if (System.IntPtr.Size == 4)
                    E05JGFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, 
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
                        optstr_len,
                        ref rvalue, comm,
						ref lcomm,
						errbuf, 
						errbuf_len,
						ref rkulid);

				else
					E05JGFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
                        ref rvalue, 
						comm,
						ref lcomm, 
						errbuf, 
						ref rkulid, 
						optstr_len,
						errbuf_len);

                // The report for this overload names the real-value routine.
                string kulerr = "";
                string kulerr_kulrtn = "E05JGF";
                // The licence status returns early, as in the other overloads.
                if(rkulid==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");
                    return;
                }
                // Non-zero statuses other than -399 are parsed from errbuf.
                if (rkulid != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        // The shared codes 1000, 1001 and 1101 come first, with the same token
                        // counts as in the other overloads.
                        if (sa == "1000" && len ==4 && rkulid ==1)
                        {
                            kulerr = String.Format("Initialization method has not been called.");
                        }
                        else if(sa == "1001" && len==5 && rkulid==1)
                        {
                            kulerr = String.Format("On entry, lcomm = . Constraint: lcomm >= 100.", 
										arr[4].Value);
                        }
                        else if(sa =="1101" && len==4 && rkulid==2)
                        {
                            kulerr = String.Format("The supplied optional is invalid.A keyword or keyword combination was not recognized.");
                        }
                        else if(sa=="9902" && len==5 && rkulid==3)
                        {
                            // Real-valued options have their own codes under status 3: 9902, 9904,
                            // 9905 and 9907. Each echoes the rejected value from arr[4].
                            kulerr = String.Format ("Attempt to assign an out-of-bounds value of (infbnd): infbnd = {0}.", arr[4].Value);
                        }
                        else if(sa =="9904" && len==5 && rkulid==3)
                        {
                            // 9904 and 9905 report values that are too small rather than out of
                            // bounds; the wording comes from the code token, not from the value.
                            kulerr = String.Format ("Attempt to assign too small a value of (objerr): objerr = {0}.", arr[4].Value);
                        }
                        
                        else if(sa =="9905" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign too small a value of (objsfg): objsfg = {0}.", arr[4].Value);
                        }
                       
                        else if(sa =="9907" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign too small a value of (loctol): loctol = {0}.", arr[4].Value);
                        }
                        
                        else if(len==4 && rkulid==-999)
                        {
                          // An allocation failure is matched by token count and status, as in the
                          // other overloads.
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent through Warning whether or not kulerr was filled.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");

                }

            }

    
                
            /// <summary>
            /// Sets an optional parameter of <see cref="e05jb"/>
            /// with only a simple option.
            /// </summary>
            /// <param name="optstr">A character string</param>
            public void Set(string optstr)
            {
                // This overload takes one string and no typed value. It checks every code the
                // typed overloads check, plus 9701 under status 5, whose message says a value
                // could not be parsed as an integer or real. So optstr may carry a value as text.
                int rkulid = 1;

                
                // This is the only length sent besides errbuf_len; there is no value buffer.
                int optstr_len = optstr.Length;

				// The 64-bit form again moves optstr_len and errbuf_len to the end as longs, after
				// rkulid.
				if (System.IntPtr.Size == 4)
                    E05JDFT32(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        optstr_len, 
						comm,
						ref lcomm,
						errbuf, 
						errbuf_len, 
						ref rkulid);

				else
					E05JDFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        comm, 
						ref lcomm, 
						errbuf, 
						ref rkulid, 
						optstr_len,
                        errbuf_len);

                // The report names the single-string routine.
                string kulerr = "";
                string kulerr_kulrtn = "E05JDF";
                // The licence status returns early without parsing errbuf.
                if(rkulid==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");
                    return;
                }
                // Every other non-zero status is parsed from errbuf.
                if (rkulid != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        // The branch order does not matter for correctness, because no two
                        // branches share the same code, count and status triple.
                        if (sa == "1000" && len ==4 && rkulid ==1)
                        {
                            kulerr = String.Format("Initialization method has not been called.");
                        }
                        else if(sa == "1001" && len==5 && rkulid==1)
                        {
                            kulerr = String.Format("On entry, lcomm = . Constraint: lcomm >= 100.", 
										arr[4].Value);
                        }
                        else if(sa =="1101" && len==4 && rkulid==2)
                        {
                            kulerr = String.Format("The supplied optional is invalid.A keyword or keyword combination was not recognized.");
                        }
                         
                         else if(sa =="9901" && len==5 && rkulid ==3)
                        {
                            // The integer, real and character option codes of status 3 all appear
                            // here, since a value written inside optstr can be for any option
                            // type.
                            kulerr = String.Format ("Attempt to assign a non-positive value of (nf): nf = {0}.", arr[4].Value);
                        }
                        else if(sa=="9902" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign an out-of-bounds value of (infbnd): infbnd = {0}.", arr[4].Value);
                        }
                        else if(sa =="9903" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign a non-positive value of (stclim): stclim = {0}.", arr[4].Value);
                        }
                        else if(sa =="9904" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign too small a value of (objerr): objerr = {0}.", arr[4].Value);
                        }
                        
                        else if(sa =="9905" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign too small a value of (objsfg): objsfg = {0}.", arr[4].Value);
                        }
                        else if(sa =="9906" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign a non-positive value of (loclim): loclim = {0}.", arr[4].Value);
                        }
                        else if(sa =="9907" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign too small a value of (loctol): loctol = {0}.", arr[4].Value);
                        }
                        else if(sa=="9910" && len==5 && rkulid==3)
                        {
                            // Character values are quoted in the message; numeric ones are not.
                            kulerr = String.Format ("Attempt to assign an illegal value of (lcsrch): lcsrch = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="9912" && len==5 && rkulid==3)
                        {
                            kulerr = String.Format ("Attempt to assign an illegal value of (repeat): repeat = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="9701" && len==4 && rkulid==5)
                        {
                            // Status 5 with code 9701 has four tokens and echoes nothing. It
                            // covers a number inside optstr that could not be read.
                            kulerr = String.Format ("The value to be set could not be parsed. Check that"
										+"it specifies a valid integer or real value.");
                        }
                        else if(len==4 && rkulid==-999)
                        {
                          // An allocation failure is recognised as in every other routine.
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent through Warning whether or not kulerr was filled.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + rkulid + "\n");

                }
            }

            /// <summary>
            /// Parses an options string for the E05JB  options.<br />
            /// </summary>
            /// <param name="sr">The data to parse.</param>
            public void Set(DataReader sr)
            {
                
                // The match is case-sensitive and anchored after optional leading whitespace, so "
                // Begin e05jb" matches and "begin" does not. Anything after the word is ignored.
                System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
                // The block ends at a line starting with "End"; "*" lines are skipped. The end of
                // the data also ends it.
                System.Text.RegularExpressions.Regex end =
                    new System.Text.RegularExpressions.Regex(@"^\s*End");

                // If the very first line is already the Begin line, the search below is skipped.
                string s = sr.ReadLine();
                
                // Otherwise lines are read and discarded until one matches Begin; none of them
                // reaches Set.
                if (!begin.IsMatch(s))
                {
                    s = sr.ReadLine();
                    while ((!begin.IsMatch(s)))
                        s = sr.ReadLine();
                }
                // The Begin line itself is never passed to Set; reading resumes on the next line.
                s = sr.ReadLine();
                while (s != null && !end.IsMatch(s))
                {
                    // Each accepted line goes whole to Set(string), so each option is one line
                    // carrying its value as text. A failure on one line is reported through
                    // Warning and the loop moves on to the next line.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\s*\*")) Set(s);
                    s = sr.ReadLine();
                }

            }
            
            /// <summary>
            /// Receives the display messages for E05JB_options class.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                // Returns the per-instance logger passed to each native option call.
                get { return mlogger; }
                // Takes effect from the next Set call; calls already made are not repeated.
                set { mlogger = value; }
            }

            #region members
            private int n_r;
			/// <summary>
			/// lcomm is passed by reference to the constructor's call and every Set call, so the
			/// native side can rewrite it. e05jb does not read it.
			/// </summary>
			internal int lcomm = 100;
            /// <summary>
            /// This is the option storage. The constructor fills it through the native
            /// initialisation, each Set call updates it in place, and e05jb passes the same array
            /// to the solver. So an option set here takes effect in the next e05jb call that
            /// receives this object.
            /// </summary>
            internal double[] comm;
            /// <summary>
            /// One 200-byte buffer per object, reused by the constructor and every Set call. It is
            /// not cleared here between calls.
            /// </summary>
            private byte[] errbuf = new byte[200];
            /// <summary>
            /// This is passed as the capacity of errbuf and must stay equal to its length.
            /// </summary>
            private int errbuf_len = 200;

            /// <summary>
            /// Backing field for Message. It is set from PrintManager.Message by the constructor.
            /// </summary>
            private PrintManager.MessageLogger mlogger;

            /// <summary>
            /// This is an instance property over a static field. Setting it on one object changes
            /// the logger seen by every e05jbOptions object, and e05jb also reports its own
            /// failures through options.Warning.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get {return warning; }
                set {warning= value; }
            }
            

            /// <summary>
            /// Shared by all instances; each constructor run resets it to PrintManager.Warning.
            /// </summary>
            static PrintManager.MessageLogger warning;
            
            

            /// <summary>
            /// Each native routine has two imports with the same entry-point name in a 32-bit and a
            /// 64-bit library. P/Invoke binds a DllImport on its first call, so only the library
            /// matching the running process is ever loaded.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05JAFT")]
            static extern
                void E05JAFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                double[] comm,
                ref int lcomm,
                byte[] errbuf,
                int errbuf_len,
                ref int rkulid);



            /// <summary>
            /// In the 64-bit form the buffer length is a long placed last, after the status
            /// reference. The caller above passes the int errbuf_len, which widens to long
            /// implicitly.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05JAFT")]
            static extern
                void E05JAFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                double[] comm,
                ref int lcomm,
                byte[] errbuf,
                ref int rkulid,
                long errbuf_len);


            /// <summary>
            /// Option strings go in as raw byte arrays with separate lengths. errbuf and comm are
            /// ordinary arrays that the native side writes into.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05JEFT")]
            static extern
                void E05JEFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
                    byte[] cvalue,
				int cvalue_len,
                        double[] comm,
				    ref int lcomm,
                    byte[] errbuf,
				int errbuf_len,
				    ref int rkulid);


            /// <summary>
            /// Both string lengths and the buffer length come after rkulid here, in the order
            /// optstr, cvalue, errbuf; the caller's argument list follows that order.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05JEFT")]
            static extern
                void E05JEFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
                    byte[] cvalue,
                        double[] comm,
				        ref int lcomm,
                        byte[] errbuf,
				        ref int rkulid,
                    long optstr_len,
                    long cvalue_len,
                    long errbuf_len);

            /// <summary>
            /// The integer value is declared as ref int, so the native side receives an address
            /// rather than a copy of the number.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05JFFT")]
            static extern
                void E05JFFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
				    ref int ivalue,
                        double[] comm,
				    ref int lcomm,
                    byte[] errbuf,
					int errbuf_len,
				    ref int rkulid);



            /// <summary>
            /// This is the 64-bit integer-option import, with optstr_len and errbuf_len moved to
            /// the end as longs.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05JFFT")]
            static extern
                void E05JFFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
				    ref int ivalue,
                        double[] comm,
				        ref int lcomm,
                        byte[] errbuf,
				        ref int rkulid,
                    long optstr_len,
					long errbuf_len);



            /// <summary>
            /// The real value is declared as ref double, sent by address like the integer value.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05JGFT")]
            static extern
                void E05JGFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
				    ref double rvalue,
                        double[] comm,
				    ref int lcomm,
                    byte[] errbuf,
				int errbuf_len,
				    ref int rkulid);



            /// <summary>
            /// This is the 64-bit real-option import, with the same trailing-length layout.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05JGFT")]
            static extern
                void E05JGFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
				    ref double rvalue,
                        double[] comm,
				        ref int lcomm,
                        byte[] errbuf,
				        ref int rkulid,
                    long optstr_len,
					long errbuf_len);


            /// <summary>
            /// The single-string import has no value argument, only the string, the option storage
            /// and the status.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05JDFT")]
            static extern
                void E05JDFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
                    double[] comm,
				    ref int lcomm,
                    byte[] errbuf,
				int errbuf_len,
				    ref int rkulid);



            /// <summary>
            /// In the 64-bit form both lengths follow rkulid, optstr_len first.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05JDFT")]
            static extern
                void E05JDFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
                        double[] comm,
				        ref int lcomm,
                        byte[] errbuf,
				        ref int rkulid,
                    long optstr_len,
					long errbuf_len);

            #endregion

        }

		/// <summary>
		/// A monitoring method for <see cref="e05jb"/> that does nothing and never requests termination.
		/// </summary>
		public static void e05jbk(int n, int ncall, double[] xbest, int[] icount, double[,] list, int[] numpts, int[] initpt, int nbaskt, double[,] xbaskt, double[] boxl, double[] boxu, int nstate, out int inform)
		{
			// Setting inform to 0 is all this method does; every other argument is ignored.
			// Passing e05jbk as the monit argument of e05jb gives a run with no monitoring.
			inform = 0;
		}

		/// <summary>
		///<para>
		///E05JB finds a global optimum of a function of several variables, subject to simple
		/// bounds on the variables, by splitting the search box into sub-boxes.
		///</para><br />
		/// <param name= "n"></param><br />
		/// <param name= "objfun"></param><br />
		/// <param name= "ibound"></param><br />
		/// <param name= "iinit"></param><br />
		/// <param name= "bl"></param><br />
		/// <param name= "bu"></param><br />
		/// <param name= "list"></param><br />
		/// <param name= "numpts"></param><br />
		/// <param name= "initpt"></param><br />
		/// <param name= "monit"></param><br />
		/// <param name= "x"></param><br />
		/// <param name= "obj"></param><br />
		/// <param name= "options"></param><br />
		/// <param name= "ifail"></param><br />
		/// </summary>
		public static void e05jb(int n, E05JB_OBJFUN objfun, int ibound, int iinit, double[] bl, double[] bu, double[,] list, int[] numpts, int[] initpt, E05JB_MONIT monit, double[] x, out double obj, e05jbOptions options, out int ifail)
        {
			// Out parameter initialization
			obj = (double)0.0;
			// Both out parameters get values before the try, so they are assigned on every exit.
			// obj stays 0.0 if validation throws before the native call.
			ifail = 0;
			
			// No exception leaves this block. A SelteRia becomes its ErrorNumber in ifail,
			// anything else becomes -9000, and both are reported through options.Warning.
			try
			{
			// This buffer is local to the call and separate from the options object's errbuf, so a
			// solver report never mixes with option-setting text.
			byte[] errbuf = new byte[200];
			int errbuf_len = 200;
			// The one-element integer and real arrays fill the solver's user-workspace slots. The
			// helper methods receive pointers to them but do not pass them on to the caller's
			// delegates.
			int[] _junk_iuser = new int[1];
			double[] _junk_ruser = new double[1];
			int junk_sorder = 1;
			// sdlist is taken from the caller's list, so a list declared [3, 10] gives sdlist 10.
			// The array's shape, not a separate argument, fixes this value.
			int junk_sdlist = list.GetLength(1);
			// The length comes from comm itself, so it matches the array actually passed even if
			// lcomm was changed.
			int junk_lcomm = options.comm.Length;
			
			// An empty list whose second dimension is 1, such as new double[0,1], skips the shape
			// checks.
			if (list.Length == 0 && junk_sdlist == 1)
                
			{}
			else 
			{
			// The first dimension must hold n variables; with n = 3, a list declared [2, 10]
			// throws here.
			if (list.GetLength(0) < n) 
			{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (list.GetLength(1) < junk_sdlist) 
			{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			// Negative counts are rejected only after the size tests. With n = -1 the test above
			// passes trivially, because every length is at least -1, and this one throws.
			if (n < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_sdlist < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			}
			
			// The buffer is allocated as [sdlist, n]. C# rectangular arrays are stored row by row,
			// so transpose_list[j,i] sits at flat offset j*n + i.
			double [,] transpose_list = new double[junk_sdlist,n];
			// If list has a zero dimension the copy is skipped and the buffer stays all zeros.
			if (list.GetLength(0) > 0 && list.GetLength(1) > 0 )
			{
				// Copies list[i,j] to transpose_list[j,i]. With n = 2 and sdlist = 3, list[1,2]
				// lands at offset 2*2 + 1 = 5, the last of the six slots.
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < junk_sdlist; ++j_junk)
				{
				transpose_list[j_junk,i_junk] = list[i_junk, j_junk];
				}
				}
			}
			// The native call receives both the caller's delegate and a helper. The helper's first
			// parameter is that delegate, so the native side calls the helper and the helper turns
			// raw pointers into arrays before calling the delegate.
			E05JB_OBJFUNH objfunh_delegate_object = new E05JB_OBJFUNH(objfunh_e05jb_helper_delegate_method);
			// The monitor helper is paired with monit in the same way: the native side passes
			// monit back when it calls the helper.
			E05JB_MONITH monith_delegate_object = new E05JB_MONITH(monith_e05jb_helper_delegate_method);
			
				// The status is passed in as 1 and overwritten by the native call; 0 on return
				// means the report block below is skipped.
				ifail = 1; 

				// bl, bu, numpts, initpt and x are passed directly with no copy step, so anything
				// the native call writes to them lands in the caller's arrays. In the 64-bit form
				// errbuf_len moves after ifail and becomes a long.
				if (System.IntPtr.Size == 4)
                    E05JBFT32(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT32, 
					ref n, 
					objfun, 
					objfunh_delegate_object, 
					ref ibound, 
					ref iinit, 
					bl, 
					bu, 
					ref junk_sdlist, 
					transpose_list, 
					numpts, 
					initpt, 
					monit, 
					monith_delegate_object, 
					x, 
					out obj, 
					options.comm, 
					ref junk_lcomm, 
					_junk_iuser, 
					_junk_ruser, 
					errbuf,
					errbuf_len,
					ref ifail);

				else
					E05JBFT64(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT64, 
					ref n, 
					objfun, 
					objfunh_delegate_object, 
					ref ibound, 
					ref iinit, 
					bl, 
					bu, 
					ref junk_sdlist, 
					transpose_list, 
					numpts, 
					initpt, 
					monit, 
					monith_delegate_object, 
					x, 
					out obj, 
					options.comm, 
					ref junk_lcomm, 
					_junk_iuser, 
					_junk_ruser, 
					errbuf,
					ref ifail,
					errbuf_len);

				// A non-zero status is turned into a message, but execution then continues to the
				// copy-back of list below.
				if (ifail!=0)
				{
					string kulerr="";
					// The routine name appears in lower case, matching the public method rather
					// than a native routine.
					string kulerr_kulrtn="e05jb";

					System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
					string s = ae.GetString(errbuf);
					// Solver reports use a different layout from option reports: the code is the
					// second token, arr[1], and values start at arr[3].
					System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
					int len = arr.Count;

					// The licence status is checked first and needs no tokens at all.
					if (ifail==-399) {
					kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (len > 2)
					{
						// Three tokens are the minimum to read arr[1]. With fewer, no branch runs
						// and kulerr stays empty.
						string sa = arr[1].Value;
						int val = int.Parse(sa);
						
						// For example, code "1010" with four tokens and status 1 gives the
						// comm-length message with arr[3] as the supplied length.
						if (sa == "1010" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, dimension of array comm = {0}.\n Constraint: dimension of array comm >= 100.", 
											arr[3].Value);
						}
						
						else if (sa == "1011" && len == 3 && ifail==1)
						{
							// Code 1011 has only three tokens, since it echoes no value.
							kulerr = String.Format("Initialization method the method e05jaf\nhas not been called.");
						}
						else if (sa == "1110" && len == 4 && ifail==2)
						{
							// Status 2 covers invalid arguments; code 1110 echoes the rejected n
							// from arr[3].
							kulerr = String.Format("On entry, n = {0}.\n Constraint: n > 0.", 
											arr[3].Value);
						}
						else if (sa == "1127" && len == 3 && ifail==2)
						{
							kulerr = String.Format("The number of non-fixed variables nr = 0.\n Constraint: nr > 0.");
						}
						else if (sa == "1111" && len == 4 && ifail==2)
						{
							// Code 1111 echoes the rejected ibound from arr[3].
							kulerr = String.Format("On entry, ibound = {0}.\n Constraint: ibound = 0 , 1 , 2 , 3.", 
												arr[3].Value);
						}
						else if (sa == "1112" && len == 6 && ifail==2)
						{
							// Six tokens carry three values: arr[3] for the lower bound, arr[4]
							// for the upper bound and arr[5] for the index i. The doubled braces
							// in the text are literal braces for String.Format.
							kulerr = String.Format("On entry, ibound = 0 , 3 and bl[(i)-1] = {0},\n bu[(i)-1] = {1} and i = {2}.\n Constraint: if ibound = 0 then for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ bl[(i_vardef)-1] <= bu[(i_vardef)-1]; }};\nif ibound = 3 then bl[(1)-1] < bu[(1)-1].", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value);
						}
						else if (sa == "1113" && len == 4 && ifail==2)
						{
							kulerr = String.Format("On entry, ibound = 3 and bl[(1)-1] = bu[(1)-1] = {0}.\n Constraint: if ibound = 3 then bl[(1)-1] < bu[(1)-1].", 
												arr[3].Value);
						}
						else if (sa == "1114" && len == 4 && ifail==2)
						{
							// Code 1114 echoes the rejected iinit.
							kulerr = String.Format("On entry, iinit = {0}.\n Constraint: iinit = 0 , 1 , 2 , 3 , 4.", 
												arr[3].Value);
						}
						else if (sa == "1115" && len == 5 && ifail==2)
						{
							// Code 1115 echoes two values, iinit and the list's second dimension,
							// and so needs five tokens.
							kulerr = String.Format("On entry, iinit = {0} and\nsecond dimension of array list = {1}.\n Constraint: if iinit != 2 then second dimension of array list >= 3.", 
												arr[3].Value, 
												arr[4].Value);
						}
						else if (sa == "1116" && len == 4 && ifail==2)
						{
							kulerr = String.Format("On entry, iinit = 2 and second dimension of array list = {0}.\n Constraint: if iinit = 2 then second dimension of array list >= 192.", 
												arr[3].Value);
						}
						else if (sa == "1118" && len == 5 && ifail==2)
						{
							// The per-variable checks on numpts and initpt echo the bad entry and
							// its index i in arr[3] and arr[4].
							kulerr = String.Format("On entry, user-supplied numpts[(i)-1] = {0},\ni = {1}.\n Constraint: if x[(i)-1] is not fixed then for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ numpts[(i_vardef)-1] >= 3; }}.", 
												arr[3].Value, 
												arr[4].Value);
						}
						else if (sa == "1119" && len == 6 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied numpts[(i)-1] = {0},\ni = {1} and second dimension of array list = {2}.\n Constraint: if x[(i)-1] is not fixed then\n for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ numpts[(i_vardef)-1] <= second dimension of array list; }}.", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value);
						}
						else if (sa == "1120" && len == 5 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied initpt[(i)-1] = {0},\ni = {1}.\n Constraint: if x[(i)-1] is not fixed then\n for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ initpt[(i_vardef)-1] >= 1; }}.", 
												arr[3].Value, 
												arr[4].Value);
						}
						else if (sa == "1121" && len == 6 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied initpt[(i)-1] = {0},\ni = {1} and second dimension of array list = {2}.\n Constraint: if x[(i)-1] is not fixed then\n for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ initpt[(i_vardef)-1] <= second dimension of array list; }}.", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value);
						}
						else if (sa == "1122" && len == 6 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied section list[i , : ]\ncontained ndist distinct elements, and ndist < numpts[(i)-1]:\nndist = {0}, numpts[(i)-1] = {1},\ni = {2}.", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value);
						}
						else if (sa == "1123" && len == 7 && ifail==2)
						{
							// Seven tokens carry four values: the list entry, i, j, and the
							// matching bound.
							kulerr = String.Format("On entry, user-supplied list[(i)-1 , (j)-1] = {0},\ni = {1}, j = {2}, and\n bl[(i)-1] = {3}.\n Constraint: if x[(i)-1] is not fixed then\n for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ for( int j_vardef = 1;j_vardef <= numpts[(i_vardef)-1];j_vardef++) {{ list[(i_vardef)-1 , (j_vardef)-1] >= bl[(i_vardef)-1]; }}; }}.", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value, 
												arr[6].Value);
						}
						else if (sa == "1124" && len == 7 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied list[(i)-1 , (j)-1] = {0},\ni = {1}, j = {2}, and\n bu[(i)-1] = {3}.\n Constraint: if x[(i)-1] is not fixed then\n for( int i_vardef = 1;i_vardef <= n;i_vardef++) {{ for( int j_vardef = 1;j_vardef <= numpts[(i_vardef)-1];j_vardef++) {{ list[(i_vardef)-1 , (j_vardef)-1] <= bu[(i_vardef)-1]; }}; }}.", 
												arr[3].Value, 
												arr[4].Value, 
												arr[5].Value, 
												arr[6].Value);
						}
						else if (sa == "1125" && len == 5 && ifail==2)
						{
							kulerr = String.Format("On entry, user-supplied section list[i , : ]\nwas not in ascending order: numpts[(i)-1] = {0},\ni = {1}.", 
												arr[3].Value, 
												arr[4].Value);
						}
						else if (sa == "9908" && len == 5 && ifail==2)
						{
							// Code 9908 falls under status 2 here, in this solver's own numbering,
							// and echoes two values.
							kulerr = String.Format("A value of Splits Limit (smax) smaller than nr + 3 was set:\nsmax = {0}, nr = {1}.", 
												arr[3].Value, 
												arr[4].Value);
						}
						else if (sa == "1210" && len == 3 && ifail==3)
						{
							// Status 3 codes carry no values and expect exactly three tokens.
							kulerr = String.Format("A finite initialization list could not be computed internally.\nConsider reformulating the bounds on the problem,\ntry providing your own initialization list, use the randomization option\n( iinit = 4) or vary the value of\nInfinite Bound Size.");
						}
						else if (sa == "1211" && len == 3 && ifail==3)
						{
							kulerr = String.Format("The user-supplied initialization list contained infinite values,\nas determined by the optional parameter Infinite Bound Size.");
						}
						else if (sa == "1310" && len == 3 && ifail==4)
						{
							// Status 4 means the search finished without meeting its target; the
							// text says so without any echoed numbers.
							kulerr = String.Format("The division procedure completed but your target value\n could not be reached.\n Despite every sub-box being processed Splits Limit times,\n the target value you provided in Target Objective Value could not\n be found to the tolerances given in Target Objective Error and\n Target Objective Safeguard. You could try reducing Splits Limit\n or the objective tolerances.");
						}
						else if (sa == "1410" && len == 3 && ifail==5)
						{
							// Status 5 means the evaluation limit was reached.
							kulerr = String.Format("The function evaluations limit was exceeded.\n Approximately Function Evaluations Limit function calls\n have been made without your chosen termination criterion\n being satisfied.");
						}
						else if (sa == "1510" && len == 3 && ifail==6)
						{
							// Status 6 is split by code: 1510 when the monitor requested the stop
							// and 1511 when the objective did. The callers signal this through the
							// inform values they return.
							kulerr = String.Format("User-supplied monitoring method requested termination.");
						}
						else if (sa == "1511" && len == 3 && ifail==6)
						{
							kulerr = String.Format("User-supplied objective function requested termination.");
						}
						else if (sa == "1699" && len == 3 && ifail==7)
						{
							// Status 7 code 1699 has three tokens. Code 1600 below has four and
							// echoes a code from arr[3].
							kulerr = String.Format("An error occurred during initialization.\nIt is likely that points from the initialization list are\nvery close together. Try relaxing the bounds on the variables or\nuse a different initialization method.");
						}
						else if (sa == "1600" && len == 4 && ifail==7)
						{
							kulerr = String.Format("An error occurred during linesearching.\nIt is likely that your objective function is badly scaled: try rescaling it.\nAlso, try relaxing the bounds or use a different initialization method.\nIf the problem persists, please contact Calcworks quoting error code\n{0}.", 
												arr[3].Value);
						}
						else if (len==3 && ifail==-999)
						{							
							// -999 is matched on count and status only.
							kulerr = String.Format ("Dynamic memory allocation failed.");
						}
					}
					// The report is always sent for a non-zero status, even with an empty kulerr,
					// and ifail keeps the native value.
					options.Warning("\n  Message \n" +
										kulerr
										+ "\n    Call to    " +
										kulerr_kulrtn +
										" returned with ifail = " + ifail + "\n");
				
				}

				// The checks repeat using n and junk_sdlist as they stand after the call; the
				// native side received both by reference.
				if (list.Length == 0 && junk_sdlist == 1)
                
				{}
				else 
				{
				if (list.GetLength(0) < n) 
				{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (list.GetLength(1) < junk_sdlist) 
				{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (junk_sdlist < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array list : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				// Every list[i,j] with i < n and j < sdlist is overwritten with the solver's copy.
				// This happens even when ifail is non-zero, because it runs after the report.
				if (list.GetLength(0) > 0 && list.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < junk_sdlist; ++j_junk)
				{
				// This is the inverse of the earlier copy: offset j*n + i goes back to row i,
				// column j.
				list[i_junk, j_junk] = transpose_list[j_junk,i_junk];
				}
				}
				}
			}

			catch (SelteRia e)
			{
				// A shape error replaces any native status, so ifail then carries the SelteRia
				// error number instead.
				ifail = e.ErrorNumber; 
				string ae_kulrtn = "e05jb";
				options.Warning( "\n  Message : " +
                             e.Message + "\n   Call to   "
                             + ae_kulrtn + " returned with ifail "+ifail+"\n");
			}
			catch (System.Exception e)
			{
				// Any other exception, such as one raised by a caller's delegate that reaches
				// here, is collapsed into -9000 and its message is logged.
				ifail = -9000;
				string ae_kulrtn = "e05jb";
				options.Warning( "\n  Message : " +
				e.Message + "\n    Call to   "
				+ ae_kulrtn +" returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>
		/// Called from native code for each objective evaluation. Its signature starts with the
		/// caller's objfun, so the native side must pass that delegate back in. The iuser and ruser
		/// pointers are not used.
		/// </summary>
		private static void objfunh_e05jb_helper_delegate_method(E05JB_OBJFUN objfun,ref int n, IntPtr x_ptr, out double f, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform)
		{	
			// Convert IntPtr to double[] array.
			double[] x = new double[n];
			// x is a fresh managed copy on each call, so changes the caller's objfun makes to x
			// are not seen by the solver. f and inform are written straight through as out
			// parameters.
			System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);

			// Call the wrapper
			objfun(n, x, out f, nstate, out inform);
		}
		/// <summary>
		/// Called from native code to report progress. It copies every pointer argument into a new
		/// managed array, calls monit, and copies nothing back. f0, delta, cviol, ninit and the
		/// user pointers are not passed to monit.
		/// </summary>
		private static void monith_e05jb_helper_delegate_method(E05JB_MONIT monit, ref int n, ref int ncall, IntPtr xbest_ptr, IntPtr icount_ptr, ref int ninit, IntPtr list_transpose_ptr, IntPtr numpts_ptr, IntPtr initpt_ptr, ref int nbaskt, IntPtr xbaskt_transpose_ptr, IntPtr boxl_ptr, IntPtr boxu_ptr, ref double f0, ref double delta, ref double cviol, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform)
		{	

			double[] xbest = new double[n];
			// The icount array is fixed at six entries and filled with six integers from the
			// native side.
			int[] icount = new int[6];
			// list and xbaskt are built with n rows. Their widths, ninit and nbaskt, come from the
			// call, and monit learns ninit only from list's second dimension.
			double[,] list = new double[n,ninit];
			int[] numpts = new int[n];
			int[] initpt = new int[n];
			double[,] xbaskt = new double[n,nbaskt];
			double[] boxl = new double[n];
			double[] boxu = new double[n];
			// The flat buffers hold the native column layout before it is rearranged.
			double[] list_transpose = new double[n * ninit];
			double[] xbaskt_transpose = new double[n *nbaskt];
			
			// Convert IntPtr to double[] array.
			System.Runtime.InteropServices.Marshal.Copy(xbest_ptr, xbest, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(icount_ptr, icount, 0, 6);
			// n * ninit doubles are read. With n = 2 and ninit = 3 that is 6 values.
			System.Runtime.InteropServices.Marshal.Copy(list_transpose_ptr, list_transpose, 0, n * ninit);
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < ninit; ++j)
			{
			// Entry j*n + i becomes list[i,j]. With n = 2, list[1,2] comes from offset 5.
			list[i,j] = list_transpose[j * n + i];
			}
			}

			System.Runtime.InteropServices.Marshal.Copy(numpts_ptr, numpts, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(initpt_ptr, initpt, 0, n);
			// n * nbaskt doubles are read, laid out the same way as list.
			System.Runtime.InteropServices.Marshal.Copy(xbaskt_transpose_ptr, xbaskt_transpose, 0, n * nbaskt);
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < nbaskt; ++j)
			{
			// This is the same rearrangement with nbaskt columns.
			xbaskt[i,j] = xbaskt_transpose[j * n + i];
			}
			}

			// The current box bounds are copied for n variables each.
			System.Runtime.InteropServices.Marshal.Copy(boxl_ptr, boxl, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(boxu_ptr, boxu, 0, n);
			
			// Call the wrapper
			monit(n, ncall, xbest, icount, list, numpts, initpt, nbaskt, xbaskt, boxl, boxu, nstate, out inform);
		}
		/// <summary>
		///<para>
		///E05UC finds minima of a smooth function of several variables, subject to bounds,<br />
		///linear and nonlinear constraints, by local searches from several starting points.<br />
		///</para> <br />
		/// <param name= "n"></param> <br />
		/// <param name= "nclin"></param> <br />
		/// <param name= "ncnln"></param> <br />
		/// <param name= "a"></param> <br />
		/// <param name= "bl"></param> <br />
		/// <param name= "bu"></param> <br />
		/// <param name= "confun"></param> <br />
		/// <param name= "objfun"></param> <br />
		/// <param name= "npts"></param> <br />
		/// <param name= "x"></param> <br />
		/// <param name= "start"></param> <br />
		/// <param name= "repeat"></param> <br />
		/// <param name= "nb"></param> <br />
		/// <param name= "objf"></param> <br />
		/// <param name= "objgrd"></param> <br />
		/// <param name= "iter"></param> <br />
		/// <param name= "c"></param> <br />
		/// <param name= "cjac"></param> <br />
		/// <param name= "sdcjac"></param> <br />
		/// <param name= "r"></param> <br />
		/// <param name= "sdr"></param> <br />
		/// <param name= "clamda"></param> <br />
		/// <param name= "istate"></param> <br />
		/// <param name= "options"></param> <br />
		/// <param name= "info"></param> <br />
		/// <param name= "ifail"></param> <br />
		/// </summary>

        public static void e05uc(int n, int nclin, int ncnln, double[,] a, double[] bl, double[] bu, E05UC_CONFUN confun, E05UC_OBJFUN objfun, int npts, double [,] x, E05UC_START start, bool repeat, int nb, double[] objf, double [,] objgrd, int[] iter, double[,] c, double [,,] cjac, int sdcjac, double [,,] r, int sdr, double [,] clamda, int[,] istate, e05ucOptions options, int [] info, out int ifail)
        {
			// Out parameter initialization
			ifail = 0;
			
			// The same catch scheme as e05jb: a SelteRia becomes its ErrorNumber, anything else
			// becomes -9000.
			try
			{
			byte[] errbuf = new byte[200];
			int errbuf_len = 200;
			int junk_sorder = 1;
			int[] _junk_iuser = new int[1];
			double[] _junk_ruser = new double[1];
			// The solver's six-character name is converted into a six-byte buffer and later sent
			// with an explicit length of 6.
			string name = "E05UCF";
			byte[] routine_name = new byte [6];
			byte[] junk_routine_name = MelraFen.GetByteArrayFromString(name, 6, routine_name);
			// Each leading dimension is set equal to the matching count: a uses nclin, x and
			// objgrd use n, and c and cjac use ncnln. So the buffers built below are exactly as
			// wide as the data.
			int junk_ldcjsl = nclin;
			int junk_ldx = n;
			int junk_ldobjd = n;
			int junk_ldc = ncnln;
			int junk_ldcjac = ncnln;
			int junk_ldr = n;
			// clamda and istate cover every constraint and bound. With n = 3, nclin = 1 and ncnln
			// = 2 their length is 6.
			int junk_ldclda = n + nclin +ncnln;
			int junk_listat = n + nclin +ncnln;
			// The bool is converted to an integer for the native side. The start helper below
			// treats any non-zero value as true.
			int junk_repeat_boolean_int = MelraFen.getIntValFromBool(repeat);
			int gliscolumn_junk_ldx;
			// With linear constraints, a needs n columns. Without them one column is required, so
			// an empty array such as new double[0,1] is accepted.
			if (nclin > 0 ) 
			{
			gliscolumn_junk_ldx = n;
			}
			else 
			{
			gliscolumn_junk_ldx = 1;
			}
			
			// This skips the checks for an empty a with one required column, the usual shape when
			// nclin = 0.
			if (a.Length == 0 && gliscolumn_junk_ldx == 1)
                
			{}
			else 
			{
			// The first dimension must hold nclin rows; with nclin = 2, an a declared [1, 3]
			// throws here.
			if (a.GetLength(0) < junk_ldcjsl) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (a.GetLength(1) < gliscolumn_junk_ldx) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldcjsl < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (gliscolumn_junk_ldx < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			}
			
			// junk_a is [columns, nclin]. With nclin = 0 it is [1,0] and holds no elements, and
			// the copy loop below runs zero times.
			double [,] junk_a = new double[gliscolumn_junk_ldx,junk_ldcjsl];
			if (a.GetLength(0) > 0 && a.GetLength(1) > 0 )
			{
				// Copies a[i,j] to junk_a[j,i], i.e. flat offset j*nclin + i. With nclin = 2 and n
				// = 3, a[1,2] lands at offset 5.
				for (int i_junk = 0; i_junk < junk_ldcjsl; ++i_junk)
				{
				for (int j_junk = 0; j_junk < gliscolumn_junk_ldx; ++j_junk)
				{
				junk_a[j_junk,i_junk] = a[i_junk, j_junk];
				}
				}
			}
			
			// These checks run before any output buffer is created. Without them, new double[nb,
			// n] would throw OverflowException for a negative nb, and the general catch would
			// report -9000 instead of an InvalidDimension error.
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldx < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldobjd < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldc < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			// The second-dimension counts sdcjac and sdr are checked here because they size the
			// flat cjac and r buffers below.
			if (sdcjac < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldcjac < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (sdr < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldr < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldclda < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_listat < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			
			// The output buffers are point-major: junk_x[j,i] is at offset j*n + i, so each of the
			// nb solutions fills n consecutive doubles.
			double [,] junk_x = new double[nb, n];
			double [,] junk_objgrd = new double[nb, n];
			double [,] junk_c = new double[nb, ncnln];
			// cjac and r are flat, sized nb*sdcjac*ncnln and nb*sdr*n. With nb = 2, sdcjac = 3 and
			// ncnln = 2, cjac holds 12 doubles.
			double [] junk_cjac = new double[nb * sdcjac * ncnln];
			double [] junk_r = new double[nb * sdr * n];
			double [,] junk_clamda = new double[nb, n + nclin + ncnln];
			int [,] junk_istate = new int[nb, n + nclin + ncnln];
			// The three helper delegates pair with confun, objfun and start in the native argument
			// list, each helper receiving its user delegate back from the native side.
			E05UC_CONFUNH confunh_delegate_object = new E05UC_CONFUNH(confunh_e05uc_helper_delegate_method);
			E05UC_OBJFUNH objfunh_delegate_object = new E05UC_OBJFUNH(objfunh_e05uc_helper_delegate_method);
			E05UC_STARTH starth_delegate_object = new E05UC_STARTH(starth_e05uc_helper_delegate_method);
			
				// As in e05jb, the status goes in as 1 and a return of 0 skips the report.
				ifail = 1; 

				// bl, bu, objf, iter and info are passed directly, so results in objf, iter and
				// info land in the caller's arrays without a copy step. The 64-bit form moves
				// ifail before the name length and errbuf_len.
				if (System.IntPtr.Size == 4)
                    E05UCFT32(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT32, 
					ref n, 
					ref nclin, 
					ref ncnln, 
					junk_a, 
					ref junk_ldcjsl, 
					bl, 
					bu, 
					confun, 
					confunh_delegate_object, 
					objfun, 
					objfunh_delegate_object, 
					ref npts, 
					junk_x, 
					ref junk_ldx, 
					start, 
					starth_delegate_object, 
					ref junk_repeat_boolean_int, 
					ref nb, 
					objf, 
					junk_objgrd, 
					ref junk_ldobjd, 
					iter, 
					junk_c, 
					ref junk_ldc, 
					junk_cjac, 
					ref junk_ldcjac, 
					ref sdcjac, 
					junk_r, 
					ref junk_ldr, 
					ref sdr, 
					junk_clamda, 
					ref junk_ldclda, 
					junk_istate, 
					ref junk_listat, 
					options.iopts, 
					options.opts, 
					_junk_iuser, 
					_junk_ruser, 
					info, 
					junk_routine_name, 
					6, 
					errbuf,
					errbuf_len,
					ref ifail);

				else
					E05UCFT64(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT64, 
					ref n, 
					ref nclin, 
					ref ncnln, 
					junk_a, 
					ref junk_ldcjsl, 
					bl, 
					bu, 
					confun, 
					confunh_delegate_object, 
					objfun, 
					objfunh_delegate_object, 
					ref npts, 
					junk_x, 
					ref junk_ldx, 
					start, 
					starth_delegate_object, 
					ref junk_repeat_boolean_int, 
					ref nb, 
					objf, 
					junk_objgrd, 
					ref junk_ldobjd, 
					iter, 
					junk_c, 
					ref junk_ldc, 
					junk_cjac, 
					ref junk_ldcjac, 
					ref sdcjac, 
					junk_r, 
					ref junk_ldr, 
					ref sdr, 
					junk_clamda, 
					ref junk_ldclda, 
					junk_istate, 
					ref junk_listat, 
					options.iopts, 
					options.opts, 
					_junk_iuser, 
					_junk_ruser, 
					info, 
					junk_routine_name, 
					errbuf,
					ref ifail,
					6,
					errbuf_len);

				// Non-zero statuses are reported, and the output copying below still runs.
				if (ifail!=0)
				{
					string kulerr="";
					string kulerr_kulrtn="e05uc";

					System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
					string s = ae.GetString(errbuf);
					System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
					int len = arr.Count;

					// The licence status is checked before any token is read.
					if (ifail==-399) {
					kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (len > 2)
					{
						// The code is the second token, as in the other solvers.
						string sa = arr[1].Value;
						int val = int.Parse(sa);
						
						// Here -999 also requires the code token to be "-999".
						if (sa == "-999" && len == 3 && ifail==-999)
						{
							kulerr = String.Format("Dynamic memory allocation failed.");
						}
						else if (sa == "99982" && len == 5 && ifail==1)
						{
							// Code 99982 echoes nb and npts; the message states the rule 1 <= nb
							// <= npts.
							kulerr = String.Format("On entry, nb = {0} and\n npts = {1}.\n Constraint: 1 <= nb <= npts.", 
											arr[3].Value, 
											arr[4].Value);
						}
						
						else if (sa == "99985" && len == 4 && ifail==1)
						{
							// Code 99985 echoes only the index i of the first bound pair found out
							// of order.
							kulerr = String.Format("On entry, bl[(i)-1] > bu[(i)-1]: i = {0}.\n Constraint: bl[(i)-1] <= bu[(i)-1], for all i.", 
											arr[3].Value);
						}
						else if (sa == "99986" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= ncnln.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99987" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= nclin.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99988" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, ncnln = {0}.\n Constraint: ncnln >= 0.", 
											arr[3].Value);
						}
						else if (sa == "99989" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, nclin = {0}.\n Constraint: nclin >= 0.", 
											arr[3].Value);
						}
						else if (sa == "99990" && len == 4 && ifail==1)
						{
							// Code 99990 echoes n from arr[3], with four tokens.
							kulerr = String.Format("On entry, n = {0}.\n Constraint: n > 0.", 
											arr[3].Value);
						}
						else if (sa == "99991" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, sdr = {0} and\n n = {1}.\n Constraint: sdr >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99992" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array r = {0} and\n n = {1}.\n Constraint: first dimension of array r >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99993" && len == 7 && ifail==1)
						{
							// Seven tokens carry the clamda length and the three counts it must
							// cover.
							kulerr = String.Format("On entry, first dimension of array clamda = {0}, n = {1},\n nclin = {2} and ncnln = {3}.\n Constraint: first dimension of array clamda >= n + nclin + ncnln.", 
											arr[3].Value, 
											arr[4].Value, 
											arr[5].Value, 
											arr[6].Value);
						}
						else if (sa == "99994" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array objgrd = {0} and\n n = {1}.\n Constraint: first dimension of array objgrd >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						
						else if (sa == "99996" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, ncnln > 0, sdcjac = {0} and\n n = {1}.\n Constraint: if ncnln > 0, sdcjac >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99997" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array x = {0} and\n n = {1}.\n Constraint: first dimension of array x >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99998" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array c = {0} and\n ncnln = {1}.\n Constraint: first dimension of array c >= ncnln.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99999" && len == 7 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array istate = {0}, n = {1},\n nclin = {2} and ncnln = {3}.\n Constraint: first dimension of array istate >= n + nclin + ncnln.", 
											arr[3].Value, 
											arr[4].Value, 
											arr[5].Value, 
											arr[6].Value);
						}
						else if (len == 3 && ifail==2)
						{
							// Statuses 2, 3, 4, 7 and 10 are chosen from the status and token
							// count alone; the code token is not compared.
							kulerr = String.Format("No solution obtained. Linear constraints may be infeasible.");
						}
						else if (len == 3 && ifail==3)
						{
							kulerr = String.Format("No solution obtained. Nonlinear constraints may be infeasible.");
						}
						else if (len == 3 && ifail==4)
						{
							kulerr = String.Format("No solution obtained. Many potential solutions reach iteration limit.");
						}
						else if (len == 3 && ifail==7)
						{
							kulerr = String.Format("User-supplied derivatives probably wrong.");
						}
						else if (len == 4 && ifail==8)
						{
							// Status 8 echoes how many solutions were found. Fewer than nb is not
							// a failure at this level, and the copy-back still runs.
							kulerr = String.Format("Only {0} solutions obtained.", 
											arr[3].Value);
						}
						else if (len == 4 && ifail==9)
						{
							// Status 9 echoes the mode value the start delegate set when it asked
							// to stop.
							kulerr = String.Format("User terminated computation from start procedure:\nmode = {0}.", 
											arr[3].Value);
						}
						else if (len == 3 && ifail==10)
						{
							kulerr = String.Format("Failed to initialize optional parameter arrays.");
						}
					}
					// The report is sent through the options' static Warning logger.
					options.Warning("\n  Message \n" +
										kulerr
										+ "\n    Call to    " +
										kulerr_kulrtn +
										" returned with ifail = " + ifail + "\n");
				
				}

				// Output copying starts here and runs for any status, so partial results still
				// reach the caller.
				if (x.Length == 0 && nb == 1)
                
				{}
				else 
				{
				// A shape error thrown here lands in the catch: the native status is lost and
				// later outputs such as objgrd and c are not filled.
				if (x.GetLength(0) < n) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (x.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// Copies junk_x[j,i] into x[i,j], so column j of x is solution j. With n = 3,
				// x[2,1] comes from flat offset 1*3 + 2 = 5.
				x[i_junk, j_junk] = junk_x[j_junk,i_junk];
				}
				}
				}
					
				if (objgrd.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (objgrd.GetLength(0) < n) 
				{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (objgrd.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array objgrd : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (objgrd.GetLength(0) > 0 && objgrd.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// objgrd is rearranged the same way, one column per solution.
				objgrd[i_junk, j_junk] = junk_objgrd[j_junk,i_junk];
				}
				}
				}
					
				if (c.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (c.GetLength(0) < ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (c.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (c.GetLength(0) > 0 && c.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// c has ncnln rows; with ncnln = 0 the loop does nothing.
				c[i_junk, j_junk] = junk_c[j_junk,i_junk];
				}
				}
				}
					
				// The empty-array exemption here uses sdcjac rather than nb.
				if (cjac.Length == 0 && sdcjac ==  1)
                
				{}
				else 
				{
				if (cjac.GetLength(0) < ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (cjac.GetLength(1) < sdcjac) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (cjac.GetLength(2) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (sdcjac < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < sdcjac; ++j_junk)
				{
				for (int k_junk = 0; k_junk < nb; ++k_junk)
				{
				// The index is i + j*ncnln + k*sdcjac*ncnln. With ncnln = 2 and sdcjac = 3,
				// cjac[1,2,1] reads 1 + 4 + 6 = 11.
				cjac[i_junk, j_junk, k_junk] = junk_cjac[i_junk + j_junk*junk_ldcjac + k_junk*sdcjac*junk_ldcjac];
				}
				}
				}
				}
					
				if (r.Length == 0 && sdr ==  1)
                
				{}
				else 
				{
				if (r.GetLength(0) < n) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (r.GetLength(1) < sdr) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (r.GetLength(2) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the third dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (sdr < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array r : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (r.GetLength(0) > 0 && r.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < sdr; ++j_junk)
				{
				for (int k_junk = 0; k_junk < nb; ++k_junk)
				{
				// r follows the same rule with n rows: with n = 3 and sdr = 3, r[2,1,1] reads 2 +
				// 3 + 9 = 14.
				r[i_junk, j_junk, k_junk] = junk_r[i_junk + j_junk*junk_ldr + k_junk*sdr*junk_ldr];
				}
				}
				}
				}
					
				if (clamda.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (clamda.GetLength(0) < n + nclin + ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (clamda.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n + nclin + ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (clamda.GetLength(0) > 0 && clamda.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n + nclin + ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// clamda holds n + nclin + ncnln entries per solution.
				clamda[i_junk, j_junk] = junk_clamda[j_junk,i_junk];
				}
				}
				}
					
				if (istate.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (istate.GetLength(0) < n + nclin + ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (istate.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n + nclin + ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (istate.GetLength(0) > 0 && istate.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n + nclin + ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// istate is copied like clamda, with integer entries.
				istate[i_junk, j_junk] = junk_istate[j_junk,i_junk];
				}
				}
				}
			}

			catch (SelteRia e)
			{
				// A shape error after the call replaces the native status with the SelteRia error
				// number.
				ifail = e.ErrorNumber; 
				string ae_kulrtn = "e05uc";
				options.Warning( "\n  Message : " +
                             e.Message + "\n   Call to   "
                             + ae_kulrtn + " returned with ifail "+ifail+"\n");
			}
			catch (System.Exception e)
			{
				// Any other exception gives -9000, and outputs not yet copied stay as the caller
				// left them.
				ifail = -9000;
				string ae_kulrtn = "e05uc";
				options.Warning( "\n  Message : " +
				e.Message + "\n    Call to   "
				+ ae_kulrtn +" returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>
		/// Called from native code to evaluate the nonlinear constraints. It copies needc, x, c and
		/// the Jacobian into managed arrays, calls confun, then writes c and the Jacobian back.
		/// mode is shared by reference, so a value confun sets reaches the native side.
		/// </summary>
		private static void confunh_e05uc_helper_delegate_method(E05UC_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcjsl, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{	
        
			int[] needc = new int[ncnln];
			double[] x = new double[n];
			double[] c = new double[ncnln];
			double[,] cjsl = new double[ldcjsl,n];
			// The flat Jacobian holds ldcjsl * n doubles in native column order.
			double[] cjsl_transpose = new double[ldcjsl *n];
			
			// Convert IntPtr to managed arrays.
			System.Runtime.InteropServices.Marshal.Copy(needc_ptr, needc, 0, ncnln);
			System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(c_ptr, c, 0, ncnln);
			System.Runtime.InteropServices.Marshal.Copy(cjsl_transpose_ptr, cjsl_transpose, 0, ldcjsl *n);
			// The rows are counted as Max(1, ncnln), so one row is still handled when ncnln is 0.
			// This count must not exceed ldcjsl, the row count of cjsl.
			for (int i = 0; i < System.Math.Max(1, ncnln); ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			// Entry j*rows + i becomes cjsl[i,j]. With ncnln = 2 and n = 3, cjsl[1,2] comes from
			// offset 5.
			cjsl[i,j] = cjsl_transpose[j *System.Math.Max(1, ncnln) + i];
			}
			}


			// Call the wrapper
			confun(ref mode, ncnln, n, needc, x, c, cjsl, nstate);

			// Copy array back from double[] to IntPtr.
			for (int i = 0; i < System.Math.Max(1, ncnln); ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			// This is the reverse rearrangement, so any entry confun changed is written back in
			// native order.
			cjsl_transpose[j *System.Math.Max(1, ncnln) + i] = cjsl[i,j];
			}
			}

			// Only c and the Jacobian go back to the native side; needc and x are read-only
			// copies.
			System.Runtime.InteropServices.Marshal.Copy(c, 0, c_ptr, ncnln );
			System.Runtime.InteropServices.Marshal.Copy(cjsl_transpose, 0, cjsl_transpose_ptr, ldcjsl *n );
		}
		/// <summary>
		/// Called from native code to evaluate the objective and its gradient. objf and mode travel
		/// by reference, and the gradient is copied in and back out around the objfun call.
		/// </summary>
		private static void objfunh_e05uc_helper_delegate_method(E05UC_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{	

			double[] x = new double[n];
			double[] objgrd = new double[n];
			
			// Convert IntPtr to double[] array.
			System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
			// The gradient is copied in as well as out, so objfun sees the buffer's current
			// contents and may fill only some entries.
			System.Runtime.InteropServices.Marshal.Copy(objgrd_ptr, objgrd, 0, n);

			// Call the wrapper
			objfun(ref mode, n, x, ref objf, objgrd, nstate);

			// Copy array back from double[] to IntPtr.
			System.Runtime.InteropServices.Marshal.Copy(objgrd, 0, objgrd_ptr, n );
		}
		/// <summary>
		/// Called from native code to get starting points. The quas matrix is rebuilt as [n, npts],
		/// passed to start, and written back. bl and bu are copies that are not returned.
		/// </summary>
		private static void starth_e05uc_helper_delegate_method(E05UC_START start, ref int npts, IntPtr quas_transpose_ptr, ref int n, ref int repeat_boolean_int, IntPtr bl_ptr, IntPtr bu_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, ref int mode)
		{	

			double[,] quas = new double[n,npts];
			double[] bl = new double[n];
			double[] bu = new double[n];
			double[] quas_transpose = new double[n * npts];
			
			// Convert IntPtr to double[] array.
			System.Runtime.InteropServices.Marshal.Copy(quas_transpose_ptr, quas_transpose, 0, n * npts);
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < npts; ++j)
			{
			// Column j of quas is starting point j. With n = 2, quas[1,3] comes from offset 3*2 +
			// 1 = 7.
			quas[i,j] = quas_transpose[j * n + i];
			}
			}

			System.Runtime.InteropServices.Marshal.Copy(bl_ptr, bl, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(bu_ptr, bu, 0, n);
			// Any non-zero integer becomes true, the reverse of the conversion done before the
			// native call.
			bool repeat = (repeat_boolean_int == 0) ? false : true;

			// Call the wrapper
			start(npts, quas, n, repeat, bl, bu, ref mode);

			// Copy array back from double[] to IntPtr.
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < npts; ++j)
			{
			// Every entry is written back, whether or not start changed it.
			quas_transpose[j * n + i] = quas[i,j];
			}
			}

			// The native buffer receives n * npts doubles.
			System.Runtime.InteropServices.Marshal.Copy(quas_transpose, 0, quas_transpose_ptr, n *npts);
		}

		/// <summary>
		/// Calls the library's own start method for <see cref="e05uc"/>, which fills quas with starting points.
		/// </summary>
		public static void e05ucz(int npts, double[,] quas, int n, bool repeat, double[] bl, double[] bu, ref int mode)
		{
			// This calls the library's start routine directly. Unlike the solvers it has no try
			// block, so SelteRia and other exceptions reach the caller.
			int[] _junk_iuser = new int[1];
			double[] _junk_ruser = new double[1];
			// The flag is converted to an integer here, the same way e05uc converts it.
			int junk_repeat_boolean_int = MelraFen.getIntValFromBool(repeat);

			// The checks are skipped only for an empty quas with npts = 1.
			if (quas.Length != 0 || npts != 1)
			{
			// These checks throw SelteRia with InvalidDimension before the native call.
			if (quas.GetLength(0) < n) 
			{
				throw new SelteRia(
					"Invalid dimension for array quas : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (quas.GetLength(1) < npts) 
			{
				throw new SelteRia(
					"Invalid dimension for array quas : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (n < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array quas : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (npts < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array quas : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			}

			// transpose_quas[j,i] sits at offset j*n + i, so each starting point fills n
			// consecutive doubles.
			double [,] transpose_quas = new double[npts, n];
			for (int i_junk = 0; i_junk < n; ++i_junk)
			{
			for (int j_junk = 0; j_junk < npts; ++j_junk)
			{
			transpose_quas[j_junk, i_junk] = quas[i_junk, j_junk];
			}
			}

			// Both imports take the same argument order, since there are no strings or lengths to
			// move.
			if (System.IntPtr.Size == 4)
				E05UCZT32(ref npts, transpose_quas, ref n, ref junk_repeat_boolean_int, bl, bu, _junk_iuser, _junk_ruser, ref mode);

			else
				E05UCZT64(ref npts, transpose_quas, ref n, ref junk_repeat_boolean_int, bl, bu, _junk_iuser, _junk_ruser, ref mode);

			// These checks use plain exceptions instead of SelteRia, and this method has no
			// catch, so they go straight to the caller.
			if (quas.Length != 0 || npts != 1)
			{
			if (quas.GetLength(0) < n) 
			{
				throw new System.Exception(
					"Invalid dimension for array quas : Supplied value for the first dimension is less than the required value ");
			}
			if (quas.GetLength(1) < npts) 
			{
				throw new System.Exception(
					"Invalid dimension for array quas : Supplied value for the second dimension is less than the required value ");
			}
			if (n < 0) 
			{
				throw new System.Exception(
					"Invalid dimension for array quas : Supplied value for the first dimension is negative  ");
			}
			if (npts < 0) 
			{
				throw new System.Exception(
					"Invalid dimension for array quas : Supplied value for the second dimension is negative  ");
			}
			}

			for (int i_junk = 0; i_junk < n; ++i_junk)
			{
			for (int j_junk = 0; j_junk < npts; ++j_junk)
			{
			// Copies the generated points back into column j of quas for each point j.
			quas[i_junk, j_junk] = transpose_quas[j_junk, i_junk];
			}
			}
		}

        /// <summary>
        /// Holds the options of <see cref="e05uc"/>.
        /// </summary>
        public class e05ucOptions
        {
            /// <summary>
            /// Initializes the <see cref="e05uc"/> options.
            /// </summary>
            /// <remarks>
            /// Populates the <see cref="e05uc"/> options with their default values.
            /// </remarks>
            public e05ucOptions()
            {
                // As in the other options classes, this resets the static Warning logger for every
                // e05ucOptions object.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // iopts and opts are sized from the field initialisers, 740 and 485, which have
                // already run. Their lengths are passed by reference together with the arrays.
                iopts = new int[liopts];
                opts = new double[lopts];
                // The status is passed in as 1 and written back by the native initialisation.
                int   ifail  = 1;

                // Initialisation goes through the general option routine with the text "Initialize
                // = e05uc" and the routine name E05ZKF. In the 64-bit form the three lengths come
                // after ifail as longs.
                if (System.IntPtr.Size == 4)
                        E05ZKFT32(Message,
						PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString("Initialize = e05uc", ("Initialize = e05uc").Length,
                                                        new byte[("Initialize = e05uc").Length]),
                        ("Initialize = e05uc").Length,
						iopts,
						ref liopts,
						opts,
						ref lopts,
                        MelraFen.GetByteArrayFromString("E05ZKF", ("E05ZKF").Length, new byte[("E05ZKF").Length]),
                        ("E05ZKF").Length, errbuf, errbuf_len, ref ifail);

				else
					E05ZKFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString("Initialize = e05uc", ("Initialize = e05uc").Length,
                                                        new byte[("Initialize = e05uc").Length]),
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString("E05ZKF", ("E05ZKF").Length, new byte[("E05ZKF").Length]),
						errbuf,
						ref ifail, 
                        ("Initialize = e05uc").Length,
                        ("E05ZKF").Length, 
						errbuf_len);  

                string kulerr = "";
                string kulerr_kulrtn = "E05ZKF";
                // The licence status returns early, leaving iopts and opts in whatever state the
                // native call left them.
                if(ifail==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");
                    return;
                }
                // Other non-zero statuses are parsed from the shared errbuf.
                if (ifail != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      // Tokens are runs of letters, digits, '-', '.' and '+', so underscores split
                      // a word such as A_B into two tokens.
                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    // At least four tokens are needed before arr[2] is read.
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        
                        
                        // The branches compare the third token with symbolic names rather than
                        // numbers. Each also needs a matching token count and status.
                        if(sa=="IFMT_OPTS_CORRUPT" && len ==4 && ifail == 21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_NOT_INIT" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa == "IFMT_OPTS_NOT_LINKED" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail == 51)
                        {
                            kulerr = String.Format("On entry, lopts = . Constraint: lopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail ==31)
                        {
                            kulerr = String.Format("On entry, liopts = . Constraint: liopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPT_CVALUE_NOREC" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the character optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="IFMT_OPT_CVALUE_REC_NOUSE" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_GARBAGE" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_BOUND" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(sa == "IFMT_OPT_NOMATCH" && len == 5 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa== "IFMT_OPT_NONNUM" && len == 5 && ifail == 13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }

                        else if(sa == "IFMT_OPT_NO_EQUAL" && len == 5 && ifail == 12)
                        {
                            kulerr = String.Format("On entry, the expected delimiter  was not found in optstr: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RNAME" && len == 5 && ifail == 9908)
                        {
                            // This branch needs status 9908.
                            kulerr = String.Format("(ifail = ierr_opt_rname) && (matchKeyAsInt = ifmt_opt_rname) On entry, the option in optstr has been detected as ,however the optval, '{0}', associated with optstr has not beenrecognized as a valid method name.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_BOUND" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_UNKNOWN" && len == 5 && ifail ==11)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to an integer: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to a real: optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(len==4 && ifail==-999)
                        {
                          // An allocation failure is matched by count and status.
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent for every non-zero status, matched or not.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");

                }
            }
            /// <summary>
            /// Sets an optional parameter of <see cref="e05uc"/>
            /// from a character string.
            /// </summary>
            /// <param name="optstr">A character string</param>
            public void Set( string optstr)
            {
                // These locals hide the fields of the same name and are what the native call
                // receives by reference. So a length the native side writes back changes only the
                // locals, not liopts and lopts on the object.
                int  liopts = 740;
                int  lopts = 485;
                // Set passes the solver's name as the routine name, where the constructor passed
                // E05ZKF.
                string rfname = "E05UCF";
                int  rfname_len = rfname.Length;
                int   ifail  = 1;
                // A null optstr throws here, before any native call; Set has no catch.
                int  optstr_len = optstr.Length;

				// The option text is written into this object's iopts and opts, which e05uc later
				// passes to the solver.
				if (System.IntPtr.Size == 4)
                    E05ZKFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        optstr_len, 
						iopts,
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString( rfname, rfname.Length, new byte[rfname_len] ),
                        rfname_len,
						errbuf,
						errbuf_len,
						ref ifail);

				else
					E05ZKFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                                 iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString( rfname, rfname.Length, new byte[rfname_len] ),
						errbuf,
						ref ifail, 
						optstr_len,
                        rfname_len,
						errbuf_len);
						

                // Errors are reported under the general option routine's name, not the solver's.
                string kulerr = "";
                string kulerr_kulrtn = "E05ZKF";
                // The licence status returns early without parsing errbuf.
                if(ifail==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");
                    return;
                }
                // Other non-zero statuses go through the same symbolic-name table as the
                // constructor.
                if (ifail != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        
                        
                        // The branches are the same name, count and status triples as in the
                        // constructor.
                        if(sa=="IFMT_OPTS_CORRUPT" && len ==4 && ifail == 21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_NOT_INIT" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa == "IFMT_OPTS_NOT_LINKED" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail == 51)
                        {
                            kulerr = String.Format("On entry, lopts = . Constraint: lopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail ==31)
                        {
                            kulerr = String.Format("On entry, liopts = . Constraint: liopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPT_CVALUE_NOREC" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the character optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="IFMT_OPT_CVALUE_REC_NOUSE" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_GARBAGE" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_BOUND" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(sa == "IFMT_OPT_NOMATCH" && len == 5 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa== "IFMT_OPT_NONNUM" && len == 5 && ifail == 13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }

                        else if(sa == "IFMT_OPT_NO_EQUAL" && len == 5 && ifail == 12)
                        {
                            kulerr = String.Format("On entry, the expected delimiter  was not found in optstr: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RNAME" && len == 5 && ifail == 9908)
                        {
                            kulerr = String.Format("(ifail = ierr_opt_rname) && (matchKeyAsInt = ifmt_opt_rname) On entry, the option in optstr has been detected as ,however the optval, '{0}', associated with optstr has not beenrecognized as a valid method name.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_BOUND" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_UNKNOWN" && len == 5 && ifail ==11)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to an integer: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to a real: optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(len==4 && ifail==-999)
                        {
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent through Warning, and the method returns normally whatever
                    // the status.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");

                }
            }

            
            /// <summary>
            /// Parses an options string for the E05UC options.<br />
            /// </summary>
            /// <param name="sr">The data to parse.</param>
            public void Set( DataReader sr)
            {
                
                // Begin is matched case-sensitively after optional leading whitespace.
                System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
                // Reading stops at a line whose first word is End, or when ReadLine returns null.
                System.Text.RegularExpressions.Regex end =
                    new System.Text.RegularExpressions.Regex(@"^\s*End");

                string s = sr.ReadLine();
                
                // Lines before the Begin line are discarded.
                if (!begin.IsMatch(s))
                {
                    s = sr.ReadLine();
                    while ((!begin.IsMatch(s)))
                        s = sr.ReadLine();
                }
                // The Begin line itself is skipped.
                s = sr.ReadLine();
                while (s != null && !end.IsMatch(s))
                {
                    // Lines whose first non-space character is '*' are skipped; every other line
                    // goes whole to Set(string).
                    if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\s*\*")) Set( s);
                    s = sr.ReadLine();
                }

            }
            
            
            
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05uc"/> as an integer.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="ivalue">The current integer value.</param>
            public void Get(string optstr, out int ivalue)
            {
                // ivalue is set to 0 first so it is assigned even if the native call writes
                // nothing.
                ivalue = 0;
                double rvalue = (double)0.0;
                byte[] cvalue = new byte[40];
                int  cvalue_len = cvalue.Length; 
                // optype is passed in as 1 and can be rewritten by the native side; it is not read
                // afterwards.
                int  optype = 1;
                // These locals again hide the fields of the same names.
                int   liopts = 740;
                int  lopts = 485;
                // The status is not checked after the call and nothing is logged. If the lookup
                // fails, the caller sees whatever ivalue holds, which may be the initial 0.
                int   ifail  = 1;
				int optstr_len = optstr.Length;
				// The lookup routine receives no logger. The buffers, the value slots and the
				// option arrays are the only arguments.
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len, 
						cvalue_len,
						errbuf_len); 
            }
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05uc"/> as a real number.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="rvalue">The current real value.</param>
            public void Get(string optstr, out double rvalue)
            {
                // rvalue is set to 0.0 before the call; the integer and character slots are
                // scratch space.
                int ivalue = 0;
                rvalue = (double)0.0;
                byte[] cvalue = new byte[40];
                int  cvalue_len = cvalue.Length; 
                int  optype = 1;
                int   liopts = 740;
                int  lopts = 485;
                // As in the integer Get, this status is never checked.
                int   ifail  = 1;
                int optstr_len = optstr.Length;
				// The same lookup entry point serves all three Get overloads; each reads a
				// different slot afterwards.
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
						optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue,
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len,
						cvalue_len,
						errbuf_len); 
            }
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05uc"/> as a character string.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="cvalue">The current character value.</param>
            public void Get(string optstr, ref string cvalue)
            {
                int ivalue=0;
                double rvalue=(double)0.0;
                cvalue = "";
                // The character value can occupy at most 40 bytes.
                byte[] cvalue_a = new byte[40];
                int  cvalue_len = cvalue_a.Length; 
                int  optype = 1;
                int   liopts = 740;
                int  lopts = 485;
                int   ifail  = 1;
                // The 64-bit form places the three lengths last, in the order optstr, cvalue,
                // errbuf.
                int optstr_len = optstr.Length;
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
						optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue_a, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue_a, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len,
						cvalue_len,
						errbuf_len); 
                // Trim removes leading and trailing white space, so a padded value comes back as
                // just its text.
                cvalue = MelraFen.getStringFromByteArray(cvalue_a).Trim();
            }
            
            #region members
            /// <summary>
            /// iopts is integer option storage shared by Set, Get and the e05uc call that receives
            /// this object.
            /// </summary>
            internal int[] iopts;
            /// <summary>
            /// opts is real option storage, passed to e05uc together with iopts.
            /// </summary>
            internal double[] opts;
            /// <summary>
            /// This is the length of iopts and is passed by reference, as is lopts below.
            /// </summary>
            internal int liopts = 740;
            internal int lopts = 485;
            /// <summary>
            /// One 200-byte report buffer per object, reused across calls and not cleared here.
            /// </summary>
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;

            private PrintManager.MessageLogger mlogger;

            /// <summary>
            /// Instance access to a static logger: setting it through any e05ucOptions object
            /// changes it for all of them, and e05uc reports through it too.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }

            
            /// <summary>
            /// Receives the display messages for E05UC_options class.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                // Read each time an option call is made, so a new logger applies from the next
                // call.
                get { return mlogger; }
                set { mlogger = value; }
            }
            
            
            /// <summary>
            /// Reset to PrintManager.Warning by every constructor run.
            /// </summary>
            static PrintManager.MessageLogger warning;
            

            /// <summary>
            /// This option routine serves both the constructor's initialisation and every Set call;
            /// the routine name argument tells the two apart.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05ZKFT")]
            static extern
                void E05ZKFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
                    int[] iopts,
				    ref int liopts,
                    double[] opts,
				    ref int lopts, 
                    byte[] routine_name,
			    int routine_name_len,
                    byte[] errbuf,
				int errbuf_len,
				    ref int ifail);
                                               
                

            /// <summary>
            /// In the 64-bit form the option text and routine name lengths follow ifail, then
            /// errbuf_len.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05ZKFT")]
            static extern
                void E05ZKFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
                    int[] iopts,
				    ref int liopts,
                    double[] opts, 
				    ref int lopts,
                    byte[] routine_name,
                    byte[] errbuf,
				    ref int ifail, 
                    long optstr_len,
                    long routine_name_len,
                    long errbuf_len);
                

            /// <summary>
            /// The lookup import has no logger or print handler, so a failing Get prints nothing.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05ZLFT")]
            static extern
                void E05ZLFT32(byte[] optstr,
				int optstr_len,
				    ref int ivalue,
				    ref double rvalue,
                    byte[] cvalue,
				int cvalue_len,
				     ref int optype,
                    int[] iopts,
				        ref int liopts,
                    double[] opts,
				    ref int lopts, 
                    byte[] errbuf,
				int errbuf_len,
				    ref int ifail);
                                                              
                

            /// <summary>
            /// This is the 64-bit lookup import, with all three lengths last as longs.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05ZLFT")]
            static extern
                void E05ZLFT64(byte[] optstr,
				    ref int ivalue,
				    ref double rvalue,
                    byte[] cvalue,
				     ref int optype,
                    int[] iopts,
					    ref int liopts,
                    double[] opts,
					    ref int lopts,
                    byte[] errbuf,
				        ref int ifail, 
                    long optstr_len, 
                    long cvalue_len,
                    long errbuf_len);
                                           
                

            
            #endregion

        }
		/// <summary>
		///<para>
		///E05US finds minima of a sum of squares of m nonlinear functions of several variables, subject to bounds,
		/// linear and nonlinear constraints, by local searches from several starting points.
		///</para><br />
		/// <param name= "m"></param> <br />
		/// <param name= "n"></param> <br />
		/// <param name= "nclin"></param> <br />
		/// <param name= "ncnln"></param> <br />
		/// <param name= "a"></param> <br />
		/// <param name= "bl"></param> <br />
		/// <param name= "bu"></param> <br />
		/// <param name= "y"></param> <br />
		/// <param name= "confun"></param> <br />
		/// <param name= "objfun"></param> <br />
		/// <param name= "npts"></param> <br />
		/// <param name= "x"></param> <br />
		/// <param name= "start"></param> <br />
		/// <param name= "repeat1"></param> <br />
		/// <param name= "nb"></param> <br />
		/// <param name= "objf"></param> <br />
		/// <param name= "f"></param> <br />
		/// <param name= "fjac"></param> <br />
		/// <param name= "sdfjac"></param> <br />
		/// <param name= "iter"></param> <br />
		/// <param name= "c"></param> <br />
		/// <param name= "cjac"></param> <br />
		/// <param name= "sdcjac"></param> <br />
		/// <param name= "clamda"></param> <br />
		/// <param name= "istate"></param> <br />
		/// <param name= "options"></param> <br />
		/// <param name= "info"></param> <br />
		/// <param name= "ifail"></param> <br />
		/// </summary>

        public static void e05us(int m, int n, int nclin, int ncnln, double[,] a, double[] bl, double[] bu, double[] y, E05US_CONFUN confun, E05US_OBJFUN objfun, int npts, double [,] x, E05US_START start, bool repeat1, int nb, double[] objf, double [,] f, double [,,] fjac, int sdfjac, int[] iter, double[,] c, double [,,] cjac, int sdcjac, double [,] clamda, int[,] istate, e05usOptions options, int [] info, out int ifail)
        {
			// Out parameter initialization
			ifail = 0;
			
			// The same catch scheme as the other solvers.
			try
			{
			byte[] errbuf = new byte[200];
			int errbuf_len = 200;
			int junk_sorder = 1;
			int[] _junk_iuser = new int[1];
			double[] _junk_ruser = new double[1];
			// Like e05uc, the solver's six-character name is converted into a six-byte buffer.
			string name = "E05USF";
			byte[] routine_name = new byte [6];
			byte[] junk_routine_name = MelraFen.GetByteArrayFromString(name, 6, routine_name);
			// The leading dimensions again equal the counts, with fjac's set to m, the number of
			// residual functions.
			int junk_ldcjsl = nclin;
			int junk_ldx = n;
			int junk_ldfjac = m;
			int junk_ldc = ncnln;
			int junk_ldcjac = ncnln;
			int junk_ldclda = n + nclin +ncnln;
			int junk_listat = n + nclin +ncnln;
			// repeat1 is converted to an integer; the start helper maps any non-zero value back to
			// true.
			int junk_repeat1_boolean_int = MelraFen.getIntValFromBool(repeat1);
			int gliscolumn_junk_ldx;
			// With nclin = 0, a needs only one column, so new double[0,1] is accepted.
			if (nclin > 0 ) 
			{
			gliscolumn_junk_ldx = n;
			}
			else 
			{
			gliscolumn_junk_ldx = 1;
			}
			
			// An empty a with one required column skips the shape checks.
			if (a.Length == 0 && gliscolumn_junk_ldx == 1)
                
			{}
			else 
			{
			if (a.GetLength(0) < junk_ldcjsl) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (a.GetLength(1) < gliscolumn_junk_ldx) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldcjsl < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (gliscolumn_junk_ldx < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array a : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			}
			
			// Same transposition as e05uc: a[i,j] goes to flat offset j*nclin + i.
			double [,] junk_a = new double[gliscolumn_junk_ldx,junk_ldcjsl];
			if (a.GetLength(0) > 0 && a.GetLength(1) > 0 )
			{
				for (int i_junk = 0; i_junk < junk_ldcjsl; ++i_junk)
				{
				for (int j_junk = 0; j_junk < gliscolumn_junk_ldx; ++j_junk)
				{
				junk_a[j_junk,i_junk] = a[i_junk, j_junk];
				}
				}
			}
			
			// Negative counts are rejected before any buffer is created, to avoid
			// OverflowException and a -9000 report.
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldx < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			// m sizes both f and fjac, so it is checked here with the other dimensions.
			if (m < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			// sdfjac is the second dimension of fjac and sizes the flat buffer below.
			if (sdfjac < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldfjac < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldc < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (sdcjac < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldcjac < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_ldclda < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (nb < 0) 
			{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			if (junk_listat < 0 ) 
			{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
			}
			
			// junk_x and junk_f are point-major: each solution's n variables or m residuals sit
			// together.
			double [,] junk_x = new double[nb, n];
			double [,] junk_f = new double[nb, m];
			// fjac is flat, sized nb*sdfjac*m. With nb = 2, sdfjac = 3 and m = 4 that is 24
			// doubles.
			double [] junk_fjac = new double[nb * sdfjac * m];
			double [,] junk_c = new double[nb, ncnln];
			double [] junk_cjac = new double[nb * sdcjac * ncnln];
			double [,] junk_clamda = new double[nb, n + nclin + ncnln];
			int [,] junk_istate = new int[nb, n + nclin + ncnln];
			// Three helpers pair with confun, objfun and start, the same pairing as in e05uc.
			E05US_CONFUNH confunh_delegate_object = new E05US_CONFUNH(confunh_e05us_helper_delegate_method);
			E05US_OBJFUNH objfunh_delegate_object = new E05US_OBJFUNH(objfunh_e05us_helper_delegate_method);
			E05US_STARTH starth_delegate_object = new E05US_STARTH(starth_e05us_helper_delegate_method);
			
				// The status goes in as 1 and is overwritten by the native call.
				ifail = 1; 

				// y, bl, bu, objf, iter and info are passed directly with no copy step. The 64-bit
				// form moves ifail ahead of the trailing lengths.
				if (System.IntPtr.Size == 4)
                    E05USFT32(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT32, 
					ref m, 
					ref n, 
					ref nclin, 
					ref ncnln, 
					junk_a, 
					ref junk_ldcjsl, 
					bl, 
					bu, 
					y, 
					confun, 
					confunh_delegate_object, 
					objfun, 
					objfunh_delegate_object, 
					ref npts, 
					junk_x, 
					ref junk_ldx, 
					start, 
					starth_delegate_object, 
					ref junk_repeat1_boolean_int, 
					ref nb, 
					objf, 
					junk_f, 
					junk_fjac, 
					ref junk_ldfjac, 
					ref sdfjac, 
					iter, 
					junk_c, 
					ref junk_ldc, 
					junk_cjac, 
					ref junk_ldcjac, 
					ref sdcjac, 
					junk_clamda, 
					ref junk_ldclda, 
					junk_istate, 
					ref junk_listat, 
					options.iopts, 
					options.opts, 
					_junk_iuser, 
					_junk_ruser, 
					info, 
					junk_routine_name, 
					6, 
					errbuf,
					errbuf_len,
					ref ifail);

				else
					E05USFT64(
					ref junk_sorder, 
					options.Message, 
					PrintManager.PRINT_RECH_DELEGATE_OBJECT64, 
					ref m, 
					ref n, 
					ref nclin, 
					ref ncnln, 
					junk_a, 
					ref junk_ldcjsl, 
					bl, 
					bu, 
					y, 
					confun, 
					confunh_delegate_object, 
					objfun, 
					objfunh_delegate_object, 
					ref npts, 
					junk_x, 
					ref junk_ldx, 
					start, 
					starth_delegate_object, 
					ref junk_repeat1_boolean_int, 
					ref nb, 
					objf, 
					junk_f, 
					junk_fjac, 
					ref junk_ldfjac, 
					ref sdfjac, 
					iter, 
					junk_c, 
					ref junk_ldc, 
					junk_cjac, 
					ref junk_ldcjac, 
					ref sdcjac, 
					junk_clamda, 
					ref junk_ldclda, 
					junk_istate, 
					ref junk_listat, 
					options.iopts, 
					options.opts, 
					_junk_iuser, 
					_junk_ruser, 
					info, 
					junk_routine_name, 
					errbuf,
					ref ifail,
					6,
					errbuf_len);

				// Non-zero statuses are reported, and output copying follows regardless.
				if (ifail!=0)
				{
					string kulerr="";
					string kulerr_kulrtn="e05us";

					System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
					string s = ae.GetString(errbuf);
					System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
					int len = arr.Count;

					// The licence status needs no tokens.
					if (ifail==-399) {
					kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (len > 2)
					{
						// The code is the second token, as in e05uc.
						string sa = arr[1].Value;
						int val = int.Parse(sa);
						
						// -999 requires both the code token and the status.
						if (sa == "-999" && len == 3 && ifail==-999)
						{
							kulerr = String.Format("Dynamic memory allocation failed.");
						}
						else if (sa == "99981" && len == 5 && ifail==1)
						{
							// Code 99981 is specific to this solver and echoes sdfjac and n.
							kulerr = String.Format("On entry, sdfjac = {0} and\n n = {1}.\n Constraint: sdfjac >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99982" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, nb = {0} and\n npts = {1}.\n Constraint: 1 <= nb <= npts.", 
											arr[3].Value, 
											arr[4].Value);
						}
						
						
						else if (sa == "99984" && len == 5 && ifail==1)
						{
							// Code 99984 checks fjac's first dimension against m.
							kulerr = String.Format("On entry, first dimension of array fjac = {0} and\n m = {1}.\n Constraint: first dimension of array fjac >= m.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99985" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, bl[(i)-1] > bu[(i)-1]: i = {0}.\n Constraint: bl[(i)-1] <= bu[(i)-1], for all i.", 
											arr[3].Value);
						}
						else if (sa == "99986" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= ncnln.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99987" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= nclin.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99988" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, ncnln = {0}.\n Constraint: ncnln >= 0.", 
											arr[3].Value);
						}
						else if (sa == "99989" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, nclin = {0}.\n Constraint: nclin >= 0.", 
											arr[3].Value);
						}
						else if (sa == "99990" && len == 4 && ifail==1)
						{
							kulerr = String.Format("On entry, n = {0}.\n Constraint: n > 0.", 
											arr[3].Value);
						}
						
						else if (sa == "99993" && len == 7 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array clamda = {0}, n = {1},\n nclin = {2} and ncnln = {3}.\n Constraint: first dimension of array clamda >= n + nclin + ncnln.", 
											arr[3].Value, 
											arr[4].Value, 
											arr[5].Value, 
											arr[6].Value);
						}
						else if (sa == "99994" && len == 4 && ifail==1)
						{
							// Here code 99994 reports m, whereas in e05uc the same code reports
							// objgrd's size.
							kulerr = String.Format("On entry, m = {0}.\n Constraint: m > 0.", 
											arr[3].Value);
						}
						
						else if (sa == "99996" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, ncnln > 0, sdcjac = {0} and\n n = {1}.\n Constraint: if ncnln > 0, sdcjac >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99997" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array x = {0} and\n n = {1}.\n Constraint: first dimension of array x >= n.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99998" && len == 5 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array c = {0} and\n ncnln = {1}.\n Constraint: first dimension of array c >= ncnln.", 
											arr[3].Value, 
											arr[4].Value);
						}
						else if (sa == "99999" && len == 7 && ifail==1)
						{
							kulerr = String.Format("On entry, first dimension of array istate = {0}, n = {1},\n nclin = {2} and ncnln = {3}.\n Constraint: first dimension of array istate >= n + nclin + ncnln.", 
											arr[3].Value, 
											arr[4].Value, 
											arr[5].Value, 
											arr[6].Value);
						}
						else if (len == 3 && ifail==2)
						{
							// Status-only branches for statuses 2, 3, 4, 7 and 10 match on token
							// count, as in e05uc.
							kulerr = String.Format("No solution obtained. Linear constraints may be infeasible.");
						}
						else if (len == 3 && ifail==3)
						{
							kulerr = String.Format("No solution obtained. Nonlinear constraints may be infeasible.");
						}
						else if (len == 3 && ifail==4)
						{
							kulerr = String.Format("No solution obtained. Many potential solutions reach iteration limit.");
						}
						else if (len == 3 && ifail==7)
						{
							kulerr = String.Format("User-supplied derivatives probably wrong.");
						}
						else if (len == 4 && ifail==8)
						{
							// Status 8 echoes how many solutions were found, and outputs are still
							// copied.
							kulerr = String.Format("Only {0} solutions obtained.", 
											arr[3].Value);
						}
						else if (len == 4 && ifail==9)
						{
							kulerr = String.Format("User terminated computation from start procedure:\nmode = {0}.", 
											arr[3].Value);
						}
						else if (len == 3 && ifail==10)
						{
							kulerr = String.Format("Failed to initialize optional parameter arrays.");
						}
					}
					// Reported through the options' static Warning logger.
					options.Warning("\n  Message \n" +
										kulerr
										+ "\n    Call to    " +
										kulerr_kulrtn +
										" returned with ifail = " + ifail + "\n");
				
				}

				// Output copying starts here for any status.
				if (x.Length == 0 && nb == 1)
                
				{}
				else 
				{
				// A shape error here replaces the native status via the catch, and f, fjac and the
				// later outputs stay uncopied.
				if (x.GetLength(0) < n) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (x.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array x : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (x.GetLength(0) > 0 && x.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// Column j of x is solution j: x[i,j] comes from offset j*n + i.
				x[i_junk, j_junk] = junk_x[j_junk,i_junk];
				}
				}
				}
					
				if (f.Length == 0 && nb == 1)
                
				{}
				else 
				{
				// f needs m rows, one per residual.
				if (f.GetLength(0) < m) 
				{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (f.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (m < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array f : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (f.GetLength(0) > 0 && f.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < m; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// Copies junk_f[j,i] to f[i,j]. With m = 4, f[3,1] comes from offset 7.
				f[i_junk, j_junk] = junk_f[j_junk,i_junk];
				}
				}
				}
					
				// The empty-array exemption here tests sdfjac rather than nb.
				if (fjac.Length == 0 && sdfjac ==  1)
                
				{}
				else 
				{
				if (fjac.GetLength(0) < m) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (fjac.GetLength(1) < sdfjac) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (fjac.GetLength(2) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the third dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (m < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (sdfjac < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array fjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (fjac.GetLength(0) > 0 && fjac.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < m; ++i_junk)
				{
				for (int j_junk = 0; j_junk < sdfjac; ++j_junk)
				{
				for (int k_junk = 0; k_junk < nb; ++k_junk)
				{
				// The index is i + j*m + k*sdfjac*m. With m = 2 and sdfjac = 3, fjac[1,0,1] reads
				// 1 + 0 + 6 = 7.
				fjac[i_junk, j_junk, k_junk] = junk_fjac[i_junk + j_junk*junk_ldfjac + k_junk*sdfjac*junk_ldfjac];
				}
				}
				}
				}
					
				if (c.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (c.GetLength(0) < ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (c.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array c : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (c.GetLength(0) > 0 && c.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// c is rearranged with one column per solution, as in e05uc.
				c[i_junk, j_junk] = junk_c[j_junk,i_junk];
				}
				}
				}
					
				if (cjac.Length == 0 && sdcjac ==  1)
                
				{}
				else 
				{
				if (cjac.GetLength(0) < ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (cjac.GetLength(1) < sdcjac) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (cjac.GetLength(2) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (sdcjac < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array cjac : Supplied value for the third dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (cjac.GetLength(0) > 0 && cjac.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < sdcjac; ++j_junk)
				{
				for (int k_junk = 0; k_junk < nb; ++k_junk)
				{
				// Same three-dimensional rule as e05uc, using ncnln as the row count.
				cjac[i_junk, j_junk, k_junk] = junk_cjac[i_junk + j_junk*junk_ldcjac + k_junk*sdcjac*junk_ldcjac];
				}
				}
				}
				}
					
				if (clamda.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (clamda.GetLength(0) < n + nclin + ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (clamda.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n + nclin + ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array clamda : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (clamda.GetLength(0) > 0 && clamda.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n + nclin + ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// clamda holds n + nclin + ncnln entries per solution.
				clamda[i_junk, j_junk] = junk_clamda[j_junk,i_junk];
				}
				}
				}
					
				if (istate.Length == 0 && nb == 1)
                
				{}
				else 
				{
				if (istate.GetLength(0) < n + nclin + ncnln) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (istate.GetLength(1) < nb) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is less than the required value ", 
					SelteRiaType.InvalidDimension);
				}
				if (n + nclin + ncnln < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the first dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				if (nb < 0) 
				{
				throw new SelteRia(
					"Invalid dimension for array istate : Supplied value for the second dimension is negative  ", 
					SelteRiaType.InvalidDimension);
				}
				}

				if (istate.GetLength(0) > 0 && istate.GetLength(1) > 0 )
				{
				for (int i_junk = 0; i_junk < n + nclin + ncnln; ++i_junk)
				{
				for (int j_junk = 0; j_junk < nb; ++j_junk)
				{
				// istate is copied like clamda, with integer entries.
				istate[i_junk, j_junk] = junk_istate[j_junk,i_junk];
				}
				}
				}
			}

			catch (SelteRia e)
			{
				// A shape error replaces the native status with the SelteRia error number.
				ifail = e.ErrorNumber; 
				string ae_kulrtn = "e05us";
				options.Warning( "\n  Message : " +
                             e.Message + "\n   Call to   "
                             + ae_kulrtn + " returned with ifail "+ifail+"\n");
			}
			catch (System.Exception e)
			{
				// Any other exception gives -9000.
				ifail = -9000;
				string ae_kulrtn = "e05us";
				options.Warning( "\n  Message : " +
				e.Message + "\n    Call to   "
				+ ae_kulrtn +" returned with ifail -9000, execution failed. ");
			}
		}
		/// <summary>
		/// This has the same job as the e05uc constraint helper: it copies constraint arguments in,
		/// calls confun, and returns c and the Jacobian. mode travels by reference.
		/// </summary>
		private static void confunh_e05us_helper_delegate_method(E05US_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcjsl, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{	
        
			int[] needc = new int[ncnln];
			double[] x = new double[n];
			double[] c = new double[ncnln];
			double[,] cjsl = new double[ldcjsl,n];
			double[] cjsl_transpose = new double[ldcjsl *n];
			
			// Convert IntPtr to managed arrays.
			System.Runtime.InteropServices.Marshal.Copy(needc_ptr, needc, 0, ncnln);
			System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(c_ptr, c, 0, ncnln);
			System.Runtime.InteropServices.Marshal.Copy(cjsl_transpose_ptr, cjsl_transpose, 0, ldcjsl *n);
			// The rows are Max(1, ncnln), so with ncnln = 0 one row is still copied; this count
			// must fit within ldcjsl.
			for (int i = 0; i < System.Math.Max(1, ncnln); ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			// Entry j*rows + i becomes cjsl[i,j], e.g. offset 5 for cjsl[1,2] when there are 2
			// rows.
			cjsl[i,j] = cjsl_transpose[j *System.Math.Max(1, ncnln) + i];
			}
			}


			// Call the wrapper
			confun(ref mode, ncnln, n, needc, x, c, cjsl, nstate);

			// Copy array back from double[] to IntPtr.
			for (int i = 0; i < System.Math.Max(1, ncnln); ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			cjsl_transpose[j *System.Math.Max(1, ncnln) + i] = cjsl[i,j];
			}
			}

			// Only c and the Jacobian are returned; needc and x are local copies.
			System.Runtime.InteropServices.Marshal.Copy(c, 0, c_ptr, ncnln );
			System.Runtime.InteropServices.Marshal.Copy(cjsl_transpose, 0, cjsl_transpose_ptr, ldcjsl *n );
		}
		/// <summary>
		/// Called from native code for the residuals and their Jacobian. It copies x, f and the
		/// Jacobian in, calls objfun, and writes f and the Jacobian back. needfi is passed by value
		/// to objfun.
		/// </summary>
		private static void objfunh_e05us_helper_delegate_method(E05US_OBJFUN objfun, ref int mode, ref int m, ref int n, ref int ldfjsl, ref int needfi, IntPtr x_ptr, IntPtr f_ptr, IntPtr fjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr)
		{	

			double[] x = new double[n];
			double[] f = new double[m];
			double[,] fjsl = new double[ldfjsl,n];
			// The flat Jacobian holds ldfjsl * n doubles.
			double[] fjsl_transpose = new double[ldfjsl *n];
			
			// Convert IntPtr to double[] array.
			System.Runtime.InteropServices.Marshal.Copy(x_ptr, x, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(f_ptr, f, 0, m);
			System.Runtime.InteropServices.Marshal.Copy(fjsl_transpose_ptr, fjsl_transpose, 0, ldfjsl *n);
			// Unlike the constraint helper, the row count here is ldfjsl itself, with no Max
			// adjustment.
			for (int i = 0; i < ldfjsl; ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			// With ldfjsl = 4, fjsl[3,1] comes from offset 1*4 + 3 = 7.
			fjsl[i,j] = fjsl_transpose[j * ldfjsl + i];
			}
			}


			// Call the wrapper
			objfun(ref mode, m, n, needfi, x, f, fjsl, nstate);

			// Copy array back from double[] to IntPtr.
			for (int i = 0; i < ldfjsl; ++i)
			{
			for(int j = 0; j < n; ++j)
			{
			// The reverse copy writes every entry back, changed or not.
			fjsl_transpose[j * ldfjsl + i] = fjsl[i,j];
			}
			}

			// f returns m values and the Jacobian ldfjsl * n values.
			System.Runtime.InteropServices.Marshal.Copy(f, 0, f_ptr, m );
			System.Runtime.InteropServices.Marshal.Copy(fjsl_transpose, 0, fjsl_transpose_ptr, ldfjsl *n );
		}
		/// <summary>
		/// This has the same job as the e05uc start helper: it rebuilds quas as [n, npts], calls
		/// start, and writes every entry back.
		/// </summary>
		private static void starth_e05us_helper_delegate_method(E05US_START start, ref int npts, IntPtr quas_transpose_ptr, ref int n, ref int repeat1_boolean_int, IntPtr bl_ptr, IntPtr bu_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, ref int mode)
		{	

			double[,] quas = new double[n,npts];
			double[] bl = new double[n];
			double[] bu = new double[n];
			double[] quas_transpose = new double[n * npts];
			
			// Convert IntPtr to double[] array.
			System.Runtime.InteropServices.Marshal.Copy(quas_transpose_ptr, quas_transpose, 0, n * npts);
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < npts; ++j)
			{
			// Column j of quas is starting point j.
			quas[i,j] = quas_transpose[j * n + i];
			}
			}

			System.Runtime.InteropServices.Marshal.Copy(bl_ptr, bl, 0, n);
			System.Runtime.InteropServices.Marshal.Copy(bu_ptr, bu, 0, n);
			// Any non-zero integer means true.
			bool repeat1 = (repeat1_boolean_int == 0) ? false : true;

			// Call the wrapper
			start(npts, quas, n, repeat1, bl, bu, ref mode);

			// Copy array back from double[] to IntPtr.
			for (int i = 0; i < n; ++i)
			{
			for(int j = 0; j < npts; ++j)
			{
			quas_transpose[j * n + i] = quas[i,j];
			}
			}

			// bl and bu are not written back; only quas returns.
			System.Runtime.InteropServices.Marshal.Copy(quas_transpose, 0, quas_transpose_ptr, n *npts);
		}
        /// <summary>
        /// Holds the options of <see cref="e05us"/>.
        /// </summary>
        public class e05usOptions
        {
            /// <summary>
            /// Initializes the <see cref="e05us"/> options.
            /// </summary>
            /// <remarks>
            /// Populates the <see cref="e05us"/> options with their default values.
            /// </remarks>
            public e05usOptions()
            {
                // This resets the static Warning logger for every e05usOptions object.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // The arrays are sized from the field initialisers, which run before this body.
                iopts = new int[liopts];
                opts = new double[lopts];
                // The status is passed in as 1 and written back by the native initialisation.
                int   ifail  = 1;

                // Initialisation uses "Initialize = e05us" with the routine name E05ZKF, mirroring
                // e05ucOptions.
                if (System.IntPtr.Size == 4)
                        E05ZKFT32(Message,
						PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString("Initialize = e05us", ("Initialize = e05us").Length,
                                                        new byte[("Initialize = e05us").Length]),
                        ("Initialize = e05us").Length,
						iopts,
						ref liopts,
						opts,
						ref lopts,
                        MelraFen.GetByteArrayFromString("E05ZKF", ("E05ZKF").Length, new byte[("E05ZKF").Length]),
                        ("E05ZKF").Length, errbuf, errbuf_len, ref ifail);

				else
					E05ZKFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString("Initialize = e05us", ("Initialize = e05us").Length,
                                                        new byte[("Initialize = e05us").Length]),
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString("E05ZKF", ("E05ZKF").Length, new byte[("E05ZKF").Length]),
						errbuf,
						ref ifail, 
                        ("Initialize = e05us").Length,
                        ("E05ZKF").Length, 
						errbuf_len);  

                string kulerr = "";
                string kulerr_kulrtn = "E05ZKF";
                // The licence status returns early.
                if(ifail==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");
                    return;
                }
                // Other non-zero statuses are parsed from errbuf.
                if (ifail != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      // Same tokenising: underscores and spaces split tokens.
                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        
                        
                        // The same name, count and status table as the e05uc options.
                        if(sa=="IFMT_OPTS_CORRUPT" && len ==4 && ifail == 21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_NOT_INIT" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa == "IFMT_OPTS_NOT_LINKED" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail == 51)
                        {
                            kulerr = String.Format("On entry, lopts = . Constraint: lopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail ==31)
                        {
                            kulerr = String.Format("On entry, liopts = . Constraint: liopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPT_CVALUE_NOREC" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the character optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="IFMT_OPT_CVALUE_REC_NOUSE" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_GARBAGE" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_BOUND" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(sa == "IFMT_OPT_NOMATCH" && len == 5 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa== "IFMT_OPT_NONNUM" && len == 5 && ifail == 13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }

                        else if(sa == "IFMT_OPT_NO_EQUAL" && len == 5 && ifail == 12)
                        {
                            kulerr = String.Format("On entry, the expected delimiter  was not found in optstr: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RNAME" && len == 5 && ifail == 9908)
                        {
                            kulerr = String.Format("(ifail = ierr_opt_rname) && (matchKeyAsInt = ifmt_opt_rname) On entry, the option in optstr has been detected as ,however the optval, '{0}', associated with optstr has not beenrecognized as a valid method name.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_BOUND" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_UNKNOWN" && len == 5 && ifail ==11)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to an integer: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to a real: optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(len==4 && ifail==-999)
                        {
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // The report is sent for every non-zero status.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");

                }
            }
            /// <summary>
            /// Sets an optional parameter of <see cref="e05us"/>
            /// from a character string.
            /// </summary>
            /// <param name="optstr">A character string</param>
            public void Set( string optstr)
            {
                // These locals hide the fields, so a length the native call writes back stays in
                // the locals.
                int  liopts = 740;
                int  lopts = 485;
                // The solver's name is passed as the routine name for each Set call.
                string rfname = "E05USF";
                int  rfname_len = rfname.Length;
                int   ifail  = 1;
                // A null optstr throws here, before the native call.
                int  optstr_len = optstr.Length;

				// This writes into the iopts and opts that e05us later passes to the solver.
				if (System.IntPtr.Size == 4)
                    E05ZKFT32(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                        optstr_len, 
						iopts,
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString( rfname, rfname.Length, new byte[rfname_len] ),
                        rfname_len,
						errbuf,
						errbuf_len,
						ref ifail);

				else
					E05ZKFT64(Message, 
						PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
                        MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
                                 iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
                        MelraFen.GetByteArrayFromString( rfname, rfname.Length, new byte[rfname_len] ),
						errbuf,
						ref ifail, 
						optstr_len,
                        rfname_len,
						errbuf_len);
						

                // Failures are named after the general option routine.
                string kulerr = "";
                string kulerr_kulrtn = "E05ZKF";
                // The licence status returns early.
                if(ifail==-399)
                {
                    kulerr = 
						string.Format("Licence Key not found :\n"
						+" The installation creates a 'Request or install license key' menu item \n under Calcworks|Calcworks Toolkit for .NET"
						+" in the program files menu.\n"
						+" The Calcworks Toolkit for .NET requires you to get the licence before you start using it.\n"
						+" Select the 'Request or install license" 
						+" key' menu item and follow the instructions to request a licence file.\n");

                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");
                    return;
                }
                // Other non-zero statuses go through the symbolic-name table.
                if (ifail != 0)
                {
                      System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
                      string s =   ae.GetString(errbuf);

                      System.Text.RegularExpressions.MatchCollection arr = System.Text.RegularExpressions.Regex.Matches(s, @"[a-zA-Z0-9---.\+]+");
                    
                    kulerr = "";
                    int len;
                    len = arr.Count;
                    if (len > 3)
                    {
                        string sa = arr[2].Value;
                       
                        int val = int.Parse(sa);
                        
                        
                        // The branches match the constructor's table exactly.
                        if(sa=="IFMT_OPTS_CORRUPT" && len ==4 && ifail == 21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_NOT_INIT" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa == "IFMT_OPTS_NOT_LINKED" && len == 4 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, either the option arrays have not been initialized or they have been corrupted.");
                        }
                        else if(sa== "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail == 51)
                        {
                            kulerr = String.Format("On entry, lopts = . Constraint: lopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPTS_TOO_SMALL" && len == 6 && ifail ==31)
                        {
                            kulerr = String.Format("On entry, liopts = . Constraint: liopts >= {1}.", arr[4].Value, arr[5].Value);
                        }
                        else if(sa == "IFMT_OPT_CVALUE_NOREC" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the character optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa=="IFMT_OPT_CVALUE_REC_NOUSE" && len == 5 && ifail == 17)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_GARBAGE" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_ABS_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_BOUND" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_LESS" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_MORE" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==15)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the integer optional is notvalid. optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(sa == "IFMT_OPT_NOMATCH" && len == 5 && ifail ==21)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa== "IFMT_OPT_NONNUM" && len == 5 && ifail == 13)
                        {
                            kulerr = String.Format("The option in optstr is associated with a numerical value.However, the optval, '{0}', present in optstrcould not be fully interpreted.", arr[4].Value);
                        }

                        else if(sa == "IFMT_OPT_NO_EQUAL" && len == 5 && ifail == 12)
                        {
                            kulerr = String.Format("On entry, the expected delimiter  was not found in optstr: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RNAME" && len == 5 && ifail == 9908)
                        {
                            kulerr = String.Format("(ifail = ierr_opt_rname) && (matchKeyAsInt = ifmt_opt_rname) On entry, the option in optstr has been detected as ,however the optval, '{0}', associated with optstr has not beenrecognized as a valid method name.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_ABS_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_BOUND" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_LESS" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_MORE" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==16)
                        {
                            kulerr = String.Format("On entry, the optval supplied for the real optional is not valid. optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_UNKNOWN" && len == 5 && ifail ==11)
                        {
                            kulerr = String.Format("On entry, the optional in optstr was not recognized: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_IVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to an integer: optstr = '{0}'.", arr[4].Value);
                        }
                        else if(sa == "IFMT_OPT_RVALUE_SET" && len == 5 && ifail ==13)
                        {
                            kulerr = String.Format("On entry, could not convert the specified optval to a real: optstr = '{0}'.", arr[4].Value);
                        }
                        
                        else if(len==4 && ifail==-999)
                        {
                          kulerr = String.Format ("Dynamic memory allocation failed.");
                        }
                    }
                    // Reported through Warning; the method returns normally.
                    this.Warning("\n  Message \n" +
                                     kulerr
                                     + "\n   routine  " +
                                     kulerr_kulrtn +
                                     " returned with ifail = " + ifail + "\n");

                }
            }

                       
            /// <summary>
            /// Parses an options string for the E05US options.<br />
            /// </summary>
            /// <param name="sr">The data to parse.</param>
            public void Set( DataReader sr)
            {               
                // Begin is matched case-sensitively after optional whitespace.
                System.Text.RegularExpressions.Regex begin = new System.Text.RegularExpressions.Regex(@"^\s*Begin");
                System.Text.RegularExpressions.Regex end =
                    new System.Text.RegularExpressions.Regex(@"^\s*End");

                string s = sr.ReadLine();
                
                // Lines before Begin are discarded without being set.
                if (!begin.IsMatch(s))
                {
                    s = sr.ReadLine();
                    while ((!begin.IsMatch(s)))
                        s = sr.ReadLine();
                }
                // Reading resumes after the Begin line.
                s = sr.ReadLine();
                // Stops at a line starting with "End", or at the end of the data; skips "*" lines.
                while (s != null && !end.IsMatch(s))
                {
                    // Each accepted line goes whole to Set(string), one option per line.
                    if (!System.Text.RegularExpressions.Regex.IsMatch(s, @"^\s*\*")) Set( s);
                    s = sr.ReadLine();
                }

            }
            
            
            /// <summary>
            /// Receives the display messages for E05US_options class.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                // Returns the per-instance logger passed to each option call.
                get { return mlogger; }
                set { mlogger = value; }
            }
            
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05us"/> as an integer.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="ivalue">The current integer value.</param>
            public void Get(string optstr, out int ivalue)
            {
                // ivalue is assigned before the call; the status is not checked afterwards and
                // nothing is logged.
                ivalue = 0;
                double rvalue = (double)0.0;
                byte[] cvalue = new byte[40];
                int  cvalue_len = cvalue.Length; 
                int  optype = 1;
                int   liopts = 740;
                int  lopts = 485;
                // The lookup status is never read.
                int   ifail  = 1;
				int optstr_len = optstr.Length;
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len, 
						cvalue_len,
						errbuf_len); 
            }
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05us"/> as a real number.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="rvalue">The current real value.</param>
            public void Get(string optstr, out double rvalue)
            {
                // rvalue is assigned 0.0 first; the other slots are scratch space.
                int ivalue = 0;
                rvalue = (double)0.0;
                byte[] cvalue = new byte[40];
                int  cvalue_len = cvalue.Length; 
                int  optype = 1;
                int   liopts = 740;
                int  lopts = 485;
                int   ifail  = 1;
                int optstr_len = optstr.Length;
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
						optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue,
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len,
						cvalue_len,
						errbuf_len); 
            }
            
            /// <summary>
            /// Reads the current value of an optional parameter
            /// of <see cref="e05us"/> as a character string.
            /// </summary>
            /// <param name="optstr">A character string.</param>
            /// <param name="cvalue">The current character value.</param>
            public void Get(string optstr, ref string cvalue)
            {
                // cvalue is reset before the call, so a failed lookup leaves at most the trimmed
                // contents of the 40-byte buffer.
                int ivalue=0;
                double rvalue=(double)0.0;
                cvalue = "";
                byte[] cvalue_a = new byte[40];
                int  cvalue_len = cvalue_a.Length; 
                int  optype = 1;
                int   liopts = 740;
                int  lopts = 485;
                int   ifail  = 1;
                int optstr_len = optstr.Length;
				if (System.IntPtr.Size == 4)
                    E05ZLFT32(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]),
						optstr_len, 
						ref ivalue, 
						ref rvalue, 
						cvalue_a, 
						cvalue_len, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						errbuf_len, 
						ref ifail);

				else
					E05ZLFT64(MelraFen.GetByteArrayFromString(optstr, optstr.Length, new byte[optstr.Length]), 
						ref ivalue, 
						ref rvalue, 
						cvalue_a, 
						ref optype, 
						iopts, 
						ref liopts, 
						opts, 
						ref lopts, 
						errbuf,
						ref ifail, 
						optstr_len,
						cvalue_len,
						errbuf_len); 
                // Converted to text, then trimmed of leading and trailing white space.
                cvalue = MelraFen.getStringFromByteArray(cvalue_a).Trim();
            }
            
            #region members
            /// <summary>
            /// Integer option storage shared by Set, Get and e05us.
            /// </summary>
            internal int[] iopts;
            internal double[] opts;
            /// <summary>
            /// Lengths passed by reference with iopts and opts.
            /// </summary>
            internal int liopts = 740;
            internal int lopts = 485;
            /// <summary>
            /// A per-object report buffer, reused and not cleared between calls.
            /// </summary>
            private byte[] errbuf = new byte[200];
            private int errbuf_len = 200;
            private PrintManager.MessageLogger mlogger;

            /// <summary>
            /// An instance property over the static logger; any e05usOptions object's setter
            /// changes it for all of them.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get { return warning; }
                set { warning = value; }
            }

            
            /// <summary>
            /// Reset to PrintManager.Warning by each constructor run.
            /// </summary>
            static PrintManager.MessageLogger warning;
            

            /// <summary>
            /// The same option routine and entry point as in e05ucOptions, declared again inside
            /// this class.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05ZKFT")]
            static extern
                void E05ZKFT32(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                    byte[] optstr,
				int optstr_len,
                    int[] iopts,
				    ref int liopts,
                    double[] opts,
				    ref int lopts, 
                    byte[] routine_name,
			    int routine_name_len,
                    byte[] errbuf,
				int errbuf_len,
				    ref int ifail);
                
                

            /// <summary>
            /// The 64-bit form has its trailing long lengths after ifail.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05ZKFT")]
            static extern
                void E05ZKFT64(PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                    byte[] optstr,
                    int[] iopts,
				    ref int liopts,
                    double[] opts, 
				    ref int lopts,
                    byte[] routine_name,
                    byte[] errbuf,
				    ref int ifail, 
                    long optstr_len,
                    long routine_name_len,
                    long errbuf_len);
                

            /// <summary>
            /// This lookup import takes no logger, so Get failures are silent.
            /// </summary>
            [DllImport("DTW3A02DA.dll", EntryPoint = "E05ZLFT")]
            static extern
                void E05ZLFT32(byte[] optstr,
				int optstr_len,
				    ref int ivalue,
				    ref double rvalue,
                    byte[] cvalue,
				int cvalue_len,
				     ref int optype,
                    int[] iopts,
				        ref int liopts,
                    double[] opts,
				    ref int lopts, 
                    byte[] errbuf,
				int errbuf_len,
				    ref int ifail);
                
                                      
                

            /// <summary>
            /// This is the 64-bit lookup import, with all three lengths at the end.
            /// </summary>
            [DllImport("DTW6402DA.dll", EntryPoint = "E05ZLFT")]
            static extern
                void E05ZLFT64(byte[] optstr,
				    ref int ivalue,
				    ref double rvalue,
                    byte[] cvalue,
				     ref int optype,
                    int[] iopts,
					    ref int liopts,
                    double[] opts,
					    ref int lopts,
                    byte[] errbuf,
				        ref int ifail, 
                    long optstr_len, 
                    long cvalue_len,
                    long errbuf_len);
                                    
                

            
            #endregion

        }

        #region native entry points

        /// <summary>
        /// The 32-bit e05jb solver import. The caller's delegates and their helpers are passed as
        /// function pointers. [In, Out] arrays are visible to the native side and carry its changes
        /// back, and x is marked [Out] as a result array.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "E05JBFT")]
        static extern
            void E05JBFT32(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                ref int n,
                E05JB_OBJFUN objfun,
                E05JB_OBJFUNH objfunh,
                ref int ibound,
                ref int iinit,
                [In, Out] double[] bl,
                [In, Out] double[] bu,
                ref int sdlist,
                [In, Out] double[,] list,
                [In, Out] int[] numpts,
                [In, Out] int[] initpt,
                E05JB_MONIT monit,
                E05JB_MONITH monith,
                [Out] double[] x,
                out double obj,
                [In, Out] double[] comm,
                ref int lcomm,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                byte[] errbuf,
                int errbuf_len,
                ref int ifail);

        /// <summary>
        /// The 64-bit form differs only at the end: ifail comes before errbuf_len, which is a long.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E05JBFT")]
        static extern
            void E05JBFT64(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                ref int n,
                E05JB_OBJFUN objfun,
                E05JB_OBJFUNH objfunh,
                ref int ibound,
                ref int iinit,
                [In, Out] double[] bl,
                [In, Out] double[] bu,
                ref int sdlist,
                [In, Out] double[,] list,
                [In, Out] int[] numpts,
                [In, Out] int[] initpt,
                E05JB_MONIT monit,
                E05JB_MONITH monith,
                [Out] double[] x,
                out double obj,
                [In, Out] double[] comm,
                ref int lcomm,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                byte[] errbuf,
                ref int ifail,
                long errbuf_len);

        /// <summary>
        /// The 32-bit e05uc import. Input arrays are [In], and results such as x, objgrd, c, cjac,
        /// r, clamda, istate, objf, iter and info are [Out]. iopts and opts are [In, Out], so the
        /// solver can update the option storage it is given.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "E05UCFT")]
        static extern
            void E05UCFT32(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                ref int n,
                ref int nclin,
                ref int ncnln,
                [In] double[,] a,
                ref int lda,
                [In] double[] bl,
                [In] double[] bu,
                E05UC_CONFUN confun,
                E05UC_CONFUNH confunh,
                E05UC_OBJFUN objfun,
                E05UC_OBJFUNH objfunh,
                ref int npts,
                [Out] double[,] x,
                ref int ldx,
                E05UC_START start,
                E05UC_STARTH starth,
                ref int repeat_boolean_int,
                ref int nb,
                [Out] double[] objf,
                [Out] double[,] objgrd,
                ref int ldobjd,
                [Out] int[] iter,
                [Out] double[,] c,
                ref int ldc,
                [Out] double[] cjac,
                ref int ldcjac,
                ref int sdcjac,
                [Out] double[] r,
                ref int ldr,
                ref int sdr,
                [Out] double[,] clamda,
                ref int ldclda,
                [Out] int[,] istate,
                ref int listat,
                [In, Out] int[] iopts,
                [In, Out] double[] opts,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                [Out] int[] info,
                byte[] routine_name,
                int routine_name_len,
                byte[] errbuf,
                int errbuf_len,
                ref int ifail);

        /// <summary>
        /// In the 64-bit form routine_name_len and errbuf_len move after ifail as longs.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E05UCFT")]
        static extern
            void E05UCFT64(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                ref int n,
                ref int nclin,
                ref int ncnln,
                [In] double[,] a,
                ref int lda,
                [In] double[] bl,
                [In] double[] bu,
                E05UC_CONFUN confun,
                E05UC_CONFUNH confunh,
                E05UC_OBJFUN objfun,
                E05UC_OBJFUNH objfunh,
                ref int npts,
                [Out] double[,] x,
                ref int ldx,
                E05UC_START start,
                E05UC_STARTH starth,
                ref int repeat_boolean_int,
                ref int nb,
                [Out] double[] objf,
                [Out] double[,] objgrd,
                ref int ldobjd,
                [Out] int[] iter,
                [Out] double[,] c,
                ref int ldc,
                [Out] double[] cjac,
                ref int ldcjac,
                ref int sdcjac,
                [Out] double[] r,
                ref int ldr,
                ref int sdr,
                [Out] double[,] clamda,
                ref int ldclda,
                [Out] int[,] istate,
                ref int listat,
                [In, Out] int[] iopts,
                [In, Out] double[] opts,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                [Out] int[] info,
                byte[] routine_name,
                byte[] errbuf,
                ref int ifail,
                long routine_name_len,
                long errbuf_len);

        /// <summary>
        /// This import fills quas in place; mode comes back by reference.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "E05UCZT")]
        static extern
            void E05UCZT32(ref int npts,
                [In, Out] double[,] quas,
                ref int n,
                ref int repeat_boolean_int,
                [In] double[] bl,
                [In] double[] bu,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                ref int mode);

        /// <summary>
        /// The 64-bit start import has the same argument order as the 32-bit one, since it takes no
        /// string lengths.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E05UCZT")]
        static extern
            void E05UCZT64(ref int npts,
                [In, Out] double[,] quas,
                ref int n,
                ref int repeat_boolean_int,
                [In] double[] bl,
                [In] double[] bu,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                ref int mode);

        /// <summary>
        /// The 32-bit e05us import adds m, y and the residual outputs f and fjac to the e05uc
        /// layout.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "E05USFT")]
        static extern
            void E05USFT32(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH32 print_rech,
                ref int m,
                ref int n,
                ref int nclin,
                ref int ncnln,
                [In] double[,] a,
                ref int lda,
                [In] double[] bl,
                [In] double[] bu,
                [In] double[] y,
                E05US_CONFUN confun,
                E05US_CONFUNH confunh,
                E05US_OBJFUN objfun,
                E05US_OBJFUNH objfunh,
                ref int npts,
                [Out] double[,] x,
                ref int ldx,
                E05US_START start,
                E05US_STARTH starth,
                ref int repeat1_boolean_int,
                ref int nb,
                [Out] double[] objf,
                [Out] double[,] f,
                [Out] double[] fjac,
                ref int ldfjac,
                ref int sdfjac,
                [Out] int[] iter,
                [Out] double[,] c,
                ref int ldc,
                [Out] double[] cjac,
                ref int ldcjac,
                ref int sdcjac,
                [Out] double[,] clamda,
                ref int ldclda,
                [Out] int[,] istate,
                ref int listat,
                [In, Out] int[] iopts,
                [In, Out] double[] opts,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                [Out] int[] info,
                byte[] routine_name,
                int routine_name_len,
                byte[] errbuf,
                int errbuf_len,
                ref int ifail);

        /// <summary>
        /// The 64-bit form moves routine_name_len and errbuf_len after ifail.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E05USFT")]
        static extern
            void E05USFT64(ref int sorder,
                PrintManager.MessageLogger print_rec,
                PrintManager.PRINT_RECH64 print_rech,
                ref int m,
                ref int n,
                ref int nclin,
                ref int ncnln,
                [In] double[,] a,
                ref int lda,
                [In] double[] bl,
                [In] double[] bu,
                [In] double[] y,
                E05US_CONFUN confun,
                E05US_CONFUNH confunh,
                E05US_OBJFUN objfun,
                E05US_OBJFUNH objfunh,
                ref int npts,
                [Out] double[,] x,
                ref int ldx,
                E05US_START start,
                E05US_STARTH starth,
                ref int repeat1_boolean_int,
                ref int nb,
                [Out] double[] objf,
                [Out] double[,] f,
                [Out] double[] fjac,
                ref int ldfjac,
                ref int sdfjac,
                [Out] int[] iter,
                [Out] double[,] c,
                ref int ldc,
                [Out] double[] cjac,
                ref int ldcjac,
                ref int sdcjac,
                [Out] double[,] clamda,
                ref int ldclda,
                [Out] int[,] istate,
                ref int listat,
                [In, Out] int[] iopts,
                [In, Out] double[] opts,
                [In, Out] int[] iuser,
                [In, Out] double[] ruser,
                [Out] int[] info,
                byte[] routine_name,
                byte[] errbuf,
                ref int ifail,
                long routine_name_len,
                long errbuf_len);

        #endregion

        #region delegates

        /// <summary>
        /// A caller's e05jb monitor receives copies of the progress arrays. Setting inform to a
        /// non-zero value is how it asks the solver to stop, which the solver reports under status
        /// 6 code 1510.
        /// </summary>
        public delegate void E05JB_MONIT(int n, int ncall, double[] xbest, int[] icount, double[,] list, int[] numpts, int[] initpt, int nbaskt, double[,] xbaskt, double[] boxl, double[] boxu, int nstate, out int inform);
        /// <summary>
        /// The native-facing shape of the monitor callback: counts by reference and arrays as raw
        /// pointers. The caller's monit comes first, so the helper can forward to it.
        /// </summary>
        private delegate void E05JB_MONITH(E05JB_MONIT monit, ref int n, ref int ncall, IntPtr xbest_ptr, IntPtr icount_ptr, ref int ninit, IntPtr list_transpose_ptr, IntPtr numpts_ptr, IntPtr initpt_ptr, ref int nbaskt, IntPtr xbaskt_transpose_ptr, IntPtr boxl_ptr, IntPtr boxu_ptr, ref double f0, ref double delta, ref double cviol, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform);
        /// <summary>
        /// A caller's e05jb objective gets n and a fresh copy of x, and returns f and inform
        /// through out parameters.
        /// </summary>
        public delegate void E05JB_OBJFUN(int n, double[] x, out double f, int nstate, out int inform);
        /// <summary>
        /// The raw-pointer form the native side calls, with the user objective in first position.
        /// </summary>
        private delegate void E05JB_OBJFUNH(E05JB_OBJFUN objfun, ref int n, IntPtr x_ptr, out double f, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform);
        /// <summary>
        /// A caller's e05uc constraint function may rewrite mode, fill c, and update the cjsl
        /// matrix that is copied back afterwards.
        /// </summary>
        public delegate void E05UC_CONFUN(ref int mode, int ncnln, int n, int[] needc, double[] x, double[] c, double[,] cjsl, int nstate);
        /// <summary>
        /// The native-facing constraint shape: ldcjsl gives the row count of the flat Jacobian
        /// behind cjsl_transpose_ptr.
        /// </summary>
        private delegate void E05UC_CONFUNH(E05UC_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcjsl, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        /// <summary>
        /// A caller's e05uc objective sets objf by reference and fills objgrd, which is copied back
        /// to the native side.
        /// </summary>
        public delegate void E05UC_OBJFUN(ref int mode, int n, double[] x, ref double objf, double[] objgrd, int nstate);
        /// <summary>
        /// The native-facing objective shape, with the gradient passed as a raw pointer.
        /// </summary>
        private delegate void E05UC_OBJFUNH(E05UC_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        /// <summary>
        /// A caller's start function fills quas, one column per starting point, and may set mode to
        /// stop the run, which is reported as status 9.
        /// </summary>
        public delegate void E05UC_START(int npts, double[,] quas, int n, bool repeat, double[] bl, double[] bu, ref int mode);
        /// <summary>
        /// The native-facing start shape: repeat arrives as an integer and quas as a flat pointer
        /// of n * npts doubles.
        /// </summary>
        private delegate void E05UC_STARTH(E05UC_START start, ref int npts, IntPtr quas_transpose_ptr, ref int n, ref int repeat_boolean_int, IntPtr bl_ptr, IntPtr bu_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, ref int mode);
        /// <summary>
        /// Same shape as the e05uc constraint delegate, declared separately for e05us.
        /// </summary>
        public delegate void E05US_CONFUN(ref int mode, int ncnln, int n, int[] needc, double[] x, double[] c, double[,] cjsl, int nstate);
        /// <summary>
        /// The raw-pointer constraint form for e05us.
        /// </summary>
        private delegate void E05US_CONFUNH(E05US_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcjsl, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        /// <summary>
        /// A caller's e05us objective fills the m residuals in f and the Jacobian fjsl; needfi
        /// arrives by value.
        /// </summary>
        public delegate void E05US_OBJFUN(ref int mode, int m, int n, int needfi, double[] x, double[] f, double[,] fjsl, int nstate);
        /// <summary>
        /// The native-facing residual shape: ldfjsl gives the flat Jacobian's row count.
        /// </summary>
        private delegate void E05US_OBJFUNH(E05US_OBJFUN objfun, ref int mode, ref int m, ref int n, ref int ldfjsl, ref int needfi, IntPtr x_ptr, IntPtr f_ptr, IntPtr fjsl_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        /// <summary>
        /// Same shape as the e05uc start delegate, with repeat1 in place of repeat.
        /// </summary>
        public delegate void E05US_START(int npts, double[,] quas, int n, bool repeat1, double[] bl, double[] bu, ref int mode);
        /// <summary>
        /// The raw-pointer start form for e05us, forwarding to the caller's start delegate.
        /// </summary>
        private delegate void E05US_STARTH(E05US_START start, ref int npts, IntPtr quas_transpose_ptr, ref int n, ref int repeat1_boolean_int, IntPtr bl_ptr, IntPtr bu_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, ref int mode);

        #endregion
    }
}
