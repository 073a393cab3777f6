using System;

namespace TalteRia
{
    public static partial class G05
    {
        /// <summary>
        /// g05sk generates a vector of normally distributed random numbers from a normal distribution with mean mu and variance sigma2.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="xmu">
        /// mu, the mean of the Normal distribution.
        /// </param>
        /// <param name="var">
        /// The variance of the Normal distribution, sigma2.
        /// Constraint: var >= 0.0.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sk(int n,double xmu,double var,G05.G05State g05state,double[] x,out int ifail)
        {
            // Every path out of this method leaves ifail set: 0 on success, the native code on a
            // reported error, a SelteRia's number, or -9000 for any other exception.
            ifail = 0;
            try
            {
            // The native routine writes its diagnostic text into this buffer as ASCII bytes, and
            // the text is parsed below only when ifail is neither 0 nor -1.
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            // The length passed to the native routine is taken from the buffer itself, so the two
            // stay in step if the buffer size changes.
            errbuflen = errbuf.Length;

            // Reading state[0] makes a null or empty state array fail here, inside the try, so the
            // general handler below turns it into ifail = -9000 and a warning.
            int[] state = g05state.state;
            int first = state[0];
            // lr tells the native routine how long the state array is, so it can check the state
            // against that length.
            int lr = g05state.state.Length;

            // ifail is passed by reference, so the native routine receives this value on entry and
            // overwrites it with its result.
            ifail = 1;
            // IntPtr.Size is 4 in a 32-bit process, so this picks the entry point that matches the
            // process bitness. The two entry points take their trailing arguments in different
            // orders: errbuflen comes before ifail on 32-bit and after it on 64-bit. Keep each
            // call matched to its own declaration.
            if (IntPtr.Size == 4)
            { G05SKFT32(ref n,ref xmu,ref var,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SKFT64(ref n,ref xmu,ref var,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            // A result of 0 or -1 produces no warning; any other value is reported through the
            // generator's warning channel.
            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sk";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                // All 200 bytes are decoded, including any unused zero bytes after the message;
                // NUL is outside the regex character class, so those bytes yield no tokens.
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                // The branches below tell messages apart by how many tokens they contain: four
                // when one value is quoted, three when none is, five when two are.
                int NMatches = matches.Count;

                // The licence code is checked before any token is read, so its message does not
                // depend on the buffer contents.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The second token is the diagnostic number. Each branch below compares it as
                    // a string, and also requires ifail to have the same value, so a message and a
                    // return code that disagree leave Reason empty.
                    string Diag = matches[1].Value;
                    // Int32.Parse throws if the second token is not an integer. The general
                    // handler then replaces ifail with -9000, and the native code is not reported.
                    int nd = System.Int32.Parse(Diag);

                    // In a four-token message the offending value is the last token, index 3. With
                    // any other token count no branch matches, and the warning goes out with an
                    // empty Reason.
                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 4 && ifail == 3)
                    { //requires var >= 0.0
                        Reason = string.Format("On entry, var = {0}.\n Constraint: var >= 0.0.", matches[3].Value);
                    }
                    else if (Diag == "4" && NMatches == 3 && ifail == 4)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "6" && NMatches == 3 && ifail == 6)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                // This warning is sent for every code other than 0 and -1, whether or not a Reason
                // was found.
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // A SelteRia carries its own error number, which becomes ifail in place of
                // whatever the native call returned.
                ifail = nagex.ErrorNumber;
                string fname = "g05sk";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // -9000 marks any other exception, such as a failed parse, a null state, or a
                // failure to load or call the native routine.
                ifail = -9000;
                string fname = "g05sk";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sl generates a vector of random numbers from a distribution with parameters a and b.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="a">
        /// The first parameter of the distribution.
        /// </param>
        /// <param name="b">
        /// The second parameter of the distribution.
        /// Constraint: b >= 0.0.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sl(int n,double a,double b,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk: every path out leaves ifail set, and only results other than 0
            // and -1 are reported.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here, and the general handler below turns it into
            // ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value on entry through the ref parameter and
            // overwrites it with its result.
            ifail = 1;
            // The 64-bit entry point takes errbuflen after ifail and the 32-bit one before it;
            // keep each call matched to its own declaration.
            if (IntPtr.Size == 4)
            { G05SLFT32(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SLFT64(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }
            
            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sl";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code is handled before the buffer is parsed.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must equal ifail as well as match the expected token
                    // count, or Reason stays empty.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and ends up as ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 4 && ifail == 3)
                    { //requires b >= 0.0
                        Reason = string.Format("On entry, b = {0}.\n Constraint: b >= 0.0.", matches[3].Value);
                    }
                    else if (Diag == "4" && NMatches == 3 && ifail == 4)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "6" && NMatches == 3 && ifail == 6)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's own error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sl";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any exception other than a SelteRia is reported as -9000.
                ifail = -9000;
                string fname = "g05sl";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sm generates a vector of random numbers from a lognormal distribution that corresponds to a Normal distribution with mean mu and variance sigma2.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="xmu">
        /// mu, the mean of the associated normal distribution.
        /// </param>
        /// <param name="var">
        /// var, the variance of the associated Normal distribution, sigma2.
        /// Constraint: var >= 0.0.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sm(int n,double xmu,double var,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk, with one more diagnostic, code 2, for a mean whose exponential
            // cannot be taken.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000 through the general
            // handler.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // The 32-bit and 64-bit entry points differ in where errbuflen and ifail go; keep each
            // call matched to its declaration.
            if (IntPtr.Size == 4)
            { G05SMFT32(ref n,ref xmu,ref var,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SMFT64(ref n,ref xmu,ref var,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }
         
            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sm";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token is compared with ifail as well, so a mismatch leaves
                    // Reason empty.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "2" && NMatches == 4 && ifail == 2)
                    { //requires xmu not too large
                        Reason = string.Format("On entry, xmu is too large to take the exponential of\n xmu = {0}.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 4 && ifail == 3)
                    { //requires var >= 0.0
                        Reason = string.Format("On entry, var = {0}.\n Constraint: var >= 0.0.", matches[3].Value);
                    }
                    else if (Diag == "4" && NMatches == 3 && ifail == 4)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "6" && NMatches == 3 && ifail == 6)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sm";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05sm";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sn generates a vector of pseudorandom numbers from a Student's t-distribution.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="df">
        /// The number of degrees of freedom, &#x3bd;.
        /// Constraint: df>= 1.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sn(int n,int df,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk, but with one fewer parameter the diagnostic numbers shift down:
            // 2 is df, and 3 and 5 are the state-vector codes.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // df is passed as an integer by reference. The two entry points still differ in where
            // errbuflen and ifail go.
            if (IntPtr.Size == 4)
            { G05SNFT32(ref n,ref df,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SNFT64(ref n,ref df,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sn";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must match both ifail and the expected token count for
                    // a Reason to be set.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "2" && NMatches == 4 && ifail == 2)
                    { //requires df >= 1
                        Reason = string.Format("On entry, df = {0}.\n Constraint: df >= 1.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 3 && ifail == 3)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "5" && NMatches == 3 && ifail == 5)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sn";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05sn";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sp generates a vector of random numbers from a negatively skewed triangular distribution or a positively skewed triangular distribution.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="xmin">
        /// x1, the smallest value in the distribution.
        /// </param>
        /// <param name="xmed">
        /// x2, the most likely value in the distribution.
        /// Constraint: xmed >= xmin.
        /// </param>
        /// <param name="xmax">
        /// x3, the largest value in the distribution.
        /// Constraint: xmax >= xmed.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sp(int n,double xmin,double xmed,double xmax,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk, with three distribution parameters: codes 3 and 4 check the
            // ordering xmin <= xmed <= xmax, and 5 and 7 are the state-vector codes.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // The two entry points differ in where errbuflen and ifail go; keep each call matched
            // to its declaration.
            if (IntPtr.Size == 4)
            { G05SPFT32(ref n,ref xmin,ref xmed,ref xmax,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SPFT64(ref n,ref xmin,ref xmed,ref xmax,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sp";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must match both ifail and the expected token count for
                    // a Reason to be set.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 5 && ifail == 3)
                    { //requires xmed >= xmin
                        Reason = string.Format("On entry, xmed = {0} and\n xmin = {1}.\n Constraint: xmed >= xmin.", matches[3].Value, matches[4].Value);
                    }
                    else if (Diag == "4" && NMatches == 5 && ifail == 4)
                    { //requires xmax >= xmed
                        Reason = string.Format("On entry, xmax = {0} and\n xmed = {1}.\n Constraint: xmax >= xmed.", matches[3].Value, matches[4].Value);
                    }
                    else if (Diag == "5" && NMatches == 3 && ifail == 5)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "7" && NMatches == 3 && ifail == 7)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sp";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05sp";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sq generates a vector of random numbers from a continuous uniform distribution over (a,b).
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="a">
        /// a, the lower limit of the uniform distribution.
        /// </param>
        /// <param name="b">
        /// Constraint: b >= a.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sq(int n,double a,double b,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk; code 3 compares both limits and quotes two values.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // The two entry points differ in where errbuflen and ifail go; keep each call matched
            // to its declaration.
            if (IntPtr.Size == 4)
            { G05SQFT32(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SQFT64(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sq";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must match both ifail and the expected token count for
                    // a Reason to be set.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 5 && ifail == 3)
                    { //requires b >= a
                        Reason = string.Format("On entry, a = {0} and b = {1}.\n Constraint: b >= a.", matches[3].Value, matches[4].Value);
                    }
                    else if (Diag == "4" && NMatches == 3 && ifail == 4)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "6" && NMatches == 3 && ifail == 6)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sq";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05sq";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05sr generates a vector of random numbers from a von Mises distribution.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="vk">
        /// Constraint: &#x3ba; > 0.0.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05sr(int n,double vk,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sn: one distribution parameter, so the state-vector codes are 3 and
            // 5.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // The two entry points differ in where errbuflen and ifail go; keep each call matched
            // to its declaration.
            if (IntPtr.Size == 4)
            { G05SRFT32(ref n,ref vk,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SRFT64(ref n,ref vk,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05sr";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must match both ifail and the expected token count for
                    // a Reason to be set.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "2" && NMatches == 4 && ifail == 2)
                    { //requires vk > 0.0
                        Reason = string.Format("On entry, vk <= 0.0 or vk too large: vk = {0}.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 3 && ifail == 3)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "5" && NMatches == 3 && ifail == 5)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05sr";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05sr";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// g05ss generates a vector of random numbers from a Weibull distribution.
        /// </summary>
        /// <param name="n">
        /// The number of random numbers to be generated. 
        /// Constraint: n >= 0.
        /// </param>
        /// <param name="a">
        /// a, the minimum value for the distribution.
        /// Constraint: a > 0.0.
        /// </param>
        /// <param name="b">
        /// b, the distribution's shape parameter.
        /// Constraint: b > 0.0.
        /// </param>
        /// <param name="g05state">
        /// The current state of the generator.
        /// </param>
        /// <param name="x">
        /// The array containing the random numbers generated.
        /// </param>
        /// <param name="ifail">
        /// 0 unless the method detects an error.
        /// </param> 
		public static void g05ss(int n,double a,double b,G05.G05State g05state,double[] x,out int ifail)
        {
            // Same flow as g05sk, with separate codes for a (2) and b (3), both of which must be
            // strictly positive.
            ifail = 0;
            try
            {
            byte[] errbuf = new byte[200];
            int errbuflen = 200;

            errbuflen = errbuf.Length;

            int[] state = g05state.state;
            // A null or empty state array fails here and becomes ifail = -9000.
            int first = state[0];
            int lr = g05state.state.Length;

            // The native routine receives this value through the ref parameter and overwrites it.
            ifail = 1;
            // The two entry points differ in where errbuflen and ifail go; keep each call matched
            // to its declaration.
            if (IntPtr.Size == 4)
            { G05SSFT32(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,errbuflen,ref ifail); }
            else
            { G05SSFT64(ref n,ref a,ref b,g05state.state,x,ref lr,errbuf,ref ifail,errbuflen); }

            if (ifail != -1 && ifail != 0)
            {
                string Reason = "";
                string fname = "g05ss";
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                string errorstring = ascii.GetString(errbuf);

                // split into individual words
                System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(errorstring, @"[a-zA-Z0-9---.\+]+");
                int NMatches = matches.Count;

                // The licence code bypasses token parsing.
                if (ifail == -399)
                {
                    Reason = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Fabrikam|Fabrikam Library for .NET in the program files menu.\n The Fabrikam Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else if (NMatches > 2)
                {
                    // The diagnostic token must match both ifail and the expected token count for
                    // a Reason to be set.
                    string Diag = matches[1].Value;
                    // A non-integer diagnostic token throws here and becomes ifail = -9000.
                    int nd = System.Int32.Parse(Diag);

                    if (Diag == "1" && NMatches == 4 && ifail == 1)
                    { //requires n >= 0
                        Reason = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", matches[3].Value);
                    }
                    else if (Diag == "2" && NMatches == 4 && ifail == 2)
                    { //requires a > 0.0
                        Reason = string.Format("On entry, a = {0}.\n Constraint: a > 0.0.", matches[3].Value);
                    }
                    else if (Diag == "3" && NMatches == 4 && ifail == 3)
                    { //requires b > 0.0
                        Reason = string.Format("On entry, b = {0}.\n Constraint: b > 0.0.", matches[3].Value);
                    }
                    else if (Diag == "4" && NMatches == 3 && ifail == 4)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                    else if (Diag == "6" && NMatches == 3 && ifail == 6)
                    { //state vector corrupt
                        Reason = string.Format("On entry, state vector has been corrupted or not initialized.");
                    }
                }
                g05state.Warning("\n  Message \n" + Reason + "\n    Call to    " + fname + " returned with ifail = " + ifail + "\n");
            }
            }
            catch (SelteRia nagex)
            {
                // The exception's error number replaces the native result.
                ifail = nagex.ErrorNumber;
                string fname = "g05ss";
                g05state.Warning("\n  Message : "
                                + nagex.Message + "\n"
                                + "   Call to   " + fname + " returned with ifail "
                                + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception is reported as -9000.
                ifail = -9000;
                string fname = "g05ss";
                g05state.Warning("\n  Message : "
                                + ex.Message + "\n"
                                + "    Call to   " + fname
                                + " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
