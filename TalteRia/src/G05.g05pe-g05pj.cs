namespace TalteRia
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// C# wrappers for NAG C Library.
    /// </summary>
    public static partial class G05
    {
        #region Methods

#region G05PE
        /// <summary>
        /// G05PE simulates a realisation of length num given 
        /// a set of GARCH processes.
        /// <para>
        /// The returning arguments follow the methods name.
        /// </para>
        /// </summary>
        /// <param name="dist">
        /// Specifies the distribution of zt.
        /// </param>
        /// <param name="num">
        /// <c>num</c>, the length of realisation.
        /// </param>
        /// <param name="ip">
        /// <c>p</c>, the order of the GARCH process.
        /// </param>
        /// <param name="iq">
        /// <c>q</c>, the order of the process.
        /// </param>
        /// <param name="theta">
        /// The p+q+1 coefficients, θ = (θ0,θ1,…,θp+q) of the GARCH model.
        /// </param>
        /// <param name="gamma">
        /// The degree of freedom of student's t-distribution if zt includes student's t-distribution, otherwise γ is not used. (Default = 3.0).
        /// </param>
        /// <param name="df">
        /// The degree of freedom of student's t-distribution if zt includes student's t-distribution and iq is more than 0, otherwise df is not used. (Default = 3.0).
        /// </param>
        /// <param name="ht">
        /// Array that contains initial values of the process.
        /// </param>
        /// <param name="et">
        /// Array that contains initial values of the process.
        /// </param>
        /// <param name="r">
        /// For an initial call, an unused argument. Otherwise, it must be from a previous call of G05PE.
        /// </param>
        /// <param name="g05state">
        /// A class holding the base generator state information.
        /// </param>
        /// <param name="fcall">
        /// If true, the first call to this routine.
        /// </param>
        /// <param name="ifail">
        /// 0 for a succesful call. An error message describes the problem with the call otherwise.
        /// </param>
        public static void g05pe(string dist, int num, int ip, int iq, double[] theta, double gamma, int df, double[] ht, double[] et, bool fcall, double[] r, G05State g05state, out int ifail)
        {
            ifail = 0;

            try
            {
            // The native routine writes its diagnostic text into this 200-byte buffer. lmessout
            // tells it that size.
            byte[] messOut = new byte[200];
            int lmessout  = 200;

            // dist is reduced to one uppercase character, or a single space when empty. For
            // example, "normal" becomes "N". That single byte is what cdist and lcdist = 1 carry.
            if (dist.Length == 0)
                dist = " ";
            else
                dist = dist.Substring(0, 1).ToUpper();

            int[] status = g05state.state;
            // Reading status[0] makes an empty state array throw before the native call. That
            // failure is reported as ifail -9000.
            var work1 = status[0];

            byte[] distbyt =  {  0 };
            byte[] cdist = MelraFen.GetByteArrayFromString(dist, 1, distbyt);
            // lr is taken from r and sent with it, so the routine can report error code 12 when r
            // is too short for ip and iq.
            int lr = r.GetLength(0);
            int lstate = g05state.state.Length;
            // fcall is passed to the routine as an integer flag by reference, in place of the
            // bool.
            var call = MelraFen.getIntValFromBool(fcall);
            var lcdist = 1;
            // ifail is passed by reference, so the value the routine leaves in it replaces this 1.
            // If the call throws instead, one of the catch blocks sets ifail.
            ifail = 1;

                // The two native entry points take the same data in different orders. The 32-bit
                // one takes the length of cdist straight after cdist and lmessout before ifail.
                // The 64-bit one takes both lengths last, after ifail. The order here must keep
                // matching each extern declaration, or the routine reads the wrong arguments.
                if (IntPtr.Size == 4)
                    G05PEFT32(cdist, lcdist, ref num, ref ip, ref iq, theta, ref gamma, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, lmessout, ref ifail);
                else
                    G05PEFT64(cdist, ref num, ref ip, ref iq, theta, ref gamma, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, ref ifail, lcdist, lmessout);
                
                // Both -1 and 0 count as no error, so no warning is raised for either. Any other
                // value, including the -399 licence code, produces a message.
                if (!(ifail == -1 || ifail == 0))
                {
                    string errMess = "";
                    string callName = "g05pe";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    // The buffer is decoded as ASCII. Unused zero bytes are not matched by the
                    // token pattern, so they do not become tokens.
                    string str = enc.GetString(messOut);
                    // The message buffer is split into tokens. Every branch below reads mt[1] as
                    // the error number and mt[3] onward as the values to report.
                    MatchCollection mt = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int mtCount = mt.Count;
                    // -399 is handled before any token parsing, so the licence text is used even
                    // if the buffer holds fewer than three tokens.
                    if (ifail == -399)
                        errMess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    else if (mtCount > 2)
                    {
                        string numErr = mt[1].Value;
                        // mt[1] must parse as an integer. If it does not, int.Parse throws, and
                        // the general catch turns that into ifail -9000.
                        int intNumErr = int.Parse(numErr);

// Each branch needs three things to agree: the token count, the error number and ifail. The count
// test keeps every mt[i] index in range. If no branch matches, errMess stays empty, but the
// warning is still raised with the ifail value.
if (numErr=="1" && mtCount == 4 && ifail ==1){
errMess = string.Format("On entry, dist is not valid: dist = \'{0}\'.", mt[3].Value);
} else if (numErr=="2" && mtCount == 4 && ifail ==2){
errMess = string.Format("On entry, num = {0}.\n Constraint: num >= 0.", mt[3].Value);
} else if (numErr=="3" && mtCount == 4 && ifail ==3){
errMess = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mt[3].Value);
} else if (numErr=="4" && mtCount == 4 && ifail ==4){
errMess = string.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", mt[3].Value);
} else if (numErr=="5" && mtCount == 5 && ifail ==5){
errMess = string.Format("On entry, theta[({0})-1] = {1}.\n Constraint: theta[(i)-1] >= 0.0.", mt[3].Value, mt[4].Value);
} else if (numErr=="51" && mtCount == 4 && ifail ==51){
errMess = string.Format("On entry, sum of for( int i_vardef = 2;i_vardef <= ip + iq + 1;i_vardef++) {{ theta[(i_vardef)-1]; }} is >= 1.0:\nsum = {0}.", mt[3].Value);
} else if (numErr=="7" && mtCount == 4 && ifail ==7){
errMess = string.Format("On entry, df = {0}.\n Constraint: df >= 3.", mt[3].Value);
} else if (numErr=="11" && mtCount == 7 && ifail ==11){
errMess = string.Format("ip or iq is not the same as when r was set up in a previous call.\n Previous value of ip = {0} and\n ip = {1}.\n Previous value of iq = {2} and\n iq = {3}.", mt[3].Value, mt[4].Value, mt[5].Value, mt[6].Value);
} else if (numErr=="12" && mtCount == 5 && ifail ==12){
errMess = string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="13" && mtCount == 3 && ifail ==13){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="14" && mtCount == 3 && ifail ==14){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
}
                    }

// The message text, the routine name and ifail are always reported together through
// g05state.Warning. The method itself does not throw on native errors.
g05state.Warning("\n  Message \n" + errMess + "\n    Call to    " + callName + " returned with ifail = " + ifail + "\n");

                }
            }
            catch (SelteRia ex)
            {
                // A SelteRia keeps its own error number, such as -4000 from the shape checks,
                // as ifail.
                ifail = ex.ErrorNumber;
                string callName = "g05pe";
                g05state.Warning("\n  Message : " + ex.Message + "\n   Call to   " + callName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                // Any other exception, including a null argument or a bad array index, is reported
                // as -9000.
                ifail = -9000;
                string callName = "g05pe";
                g05state.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callName + " returned with ifail -9000, execution failed. ");
            }
        }
#endregion

#region G05PF
        /// <summary>
        /// G05PF simulates a realisation of length num given 
        /// a set of GARCH processes.
        /// <para>
        /// The returning arguments follow the methods name.
        /// </para>
        /// </summary>
        /// <param name="dist">
        /// Specifies the distribution of zt.
        /// </param>
        /// <param name="num">
        /// <c>num</c>, the length of realisation.
        /// </param>
        /// <param name="ip">
        /// <c>p</c>, the order of the GARCH process.
        /// </param>
        /// <param name="iq">
        /// <c>q</c>, the order of the process.
        /// </param>
        /// <param name="theta">
        /// The p+q+1 coefficients, θ = (θ0,θ1,…,θp+q) of the GARCH model.
        /// </param>
        /// <param name="gamma">
        /// The degree of freedom of student's t-distribution if zt includes student's t-distribution, otherwise γ is not used. (Default = 3.0).
        /// </param>
        /// <param name="df">
        /// The degree of freedom of student's t-distribution if zt includes student's t-distribution and iq is more than 0, otherwise df is not used. (Default = 3.0).
        /// </param>
        /// <param name="ht">
        /// Array that contains initial values of the process.
        /// </param>
        /// <param name="et">
        /// Array that contains initial values of the process.
        /// </param>
        /// <param name="r">
        /// For an initial call, an unused argument. Otherwise, it must be from a previous call of G05PF.
        /// </param>
        /// <param name="g05state">
        /// A class holding the base generator state information.
        /// </param>
        /// <param name="fcall">
        /// If true, the first call to this routine.
        /// </param>
        /// <param name="ifail">
        /// 0 for a succesful call. An error message describes the problem with the call otherwise.
        /// </param>
        public static void g05pf(string dist, int num, int ip, int iq, double[] theta, double gamma, int df, double[] ht, double[] et, bool fcall, double[] r, G05State g05state, out int ifail)
        {
            ifail = 0;

            try
            {
            byte[] messOut = new byte[200];
            int lmessout  = 200;

            // Only the first character of dist is kept and uppercased, and an empty string becomes
            // " ". A null dist throws and is reported as -9000.
            if (dist.Length == 0)
                dist = " ";
            else
                dist = dist.Substring(0, 1).ToUpper();

            int[] status = g05state.state;
            // An empty g05state.state throws here, and the caller sees ifail -9000.
            var work1 = status[0];

            byte[] distbyt =  {  0 };
            byte[] cdist = MelraFen.GetByteArrayFromString(dist, 1, distbyt);
            // The length of r goes with r. The routine checks it against the length that ip and iq
            // require.
            int lr = r.GetLength(0);
            int lstate = g05state.state.Length;
            var call = MelraFen.getIntValFromBool(fcall);
            var lcdist = 1;
            // ifail goes to the routine by reference, and whatever the routine writes back is what
            // the checks below read.
            ifail = 1;

                // The 32-bit and 64-bit entry points order their trailing length arguments
                // differently: lcdist and lmessout sit next to their buffers for 32-bit, and at
                // the end for 64-bit. Keep each call in step with its own declaration.
                if (IntPtr.Size == 4)
                    G05PFFT32(cdist, lcdist, ref num, ref ip, ref iq, theta, ref gamma, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, lmessout, ref ifail);
                else
                    G05PFFT64(cdist, ref num, ref ip, ref iq, theta, ref gamma, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, ref ifail, lcdist, lmessout);
                
                // No warning is raised when ifail is 0 or -1. Every other code is turned into text
                // below.
                if (!(ifail == -1 || ifail == 0))
                {
                    string errMess = "";
                    string callName = "g05pf";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string str = enc.GetString(messOut);
                    MatchCollection mt = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int mtCount = mt.Count;
                    if (ifail == -399)
                        errMess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    else if (mtCount > 2)
                    {
                        // mt[1] is parsed as an integer. A non-numeric token throws here and ends
                        // as ifail -9000 through the general catch.
                        string numErr = mt[1].Value;
                        int intNumErr = int.Parse(numErr);

// Every branch checks the exact token count as well as ifail, so the mt[3] through mt[6] lookups
// cannot run past the end. An unmatched code gives an empty text but still raises a warning.
if (numErr=="1" && mtCount == 4 && ifail ==1){
errMess = string.Format("On entry, dist is not valid: dist = \'{0}\'.", mt[3].Value);
} else if (numErr=="2" && mtCount == 4 && ifail ==2){
errMess = string.Format("On entry, num = {0}.\n Constraint: num >= 0.", mt[3].Value);
} else if (numErr=="3" && mtCount == 4 && ifail ==3){
errMess = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mt[3].Value);
} else if (numErr=="4" && mtCount == 4 && ifail ==4){
errMess = string.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", mt[3].Value);
} else if (numErr=="5" && mtCount == 6 && ifail ==5){
errMess = string.Format("On entry, theta[({0})-1] = {1}\nand gamma = {2}.\n Constraint: alpha i + gamma >= 0.", mt[3].Value, mt[4].Value, mt[5].Value);
} else if (numErr=="51" && mtCount == 5 && ifail ==51){
errMess = string.Format("On entry, theta[({0})-1] = {1}.\n Constraint: theta[i] >= 0.0.", mt[3].Value, mt[4].Value);
} else if (numErr=="52" && mtCount == 4 && ifail ==52){
errMess = string.Format("On entry, sum of theta[i] = {0}.\n Constraint: sum of for( int i_vardef = 1;i_vardef <= ip + iq;i_vardef++) {{ theta[i_vardef]; }} is < 1.0.", mt[3].Value);
} else if (numErr=="7" && mtCount == 4 && ifail ==7){
errMess = string.Format("On entry, df = {0}.\n Constraint: df >= 3.", mt[3].Value);
} else if (numErr=="11" && mtCount == 7 && ifail ==11){
errMess = string.Format("ip or iq is not the same as when r was set up in a previous call.\n Previous value of ip = {0} and\n ip = {1}.\n Previous value of iq = {2} and\n iq = {3}.", mt[3].Value, mt[4].Value, mt[5].Value, mt[6].Value);
} else if (numErr=="12" && mtCount == 5 && ifail ==12){
errMess = string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="13" && mtCount == 3 && ifail ==13){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="14" && mtCount == 3 && ifail ==14){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
}
                    }

g05state.Warning("\n  Message \n" + errMess + "\n    Call to    " + callName + " returned with ifail = " + ifail + "\n");

                }
            }
            catch (SelteRia ex)
            {
                // SelteRia supplies the ifail value directly. All other exceptions map to
                // -9000 below.
                ifail = ex.ErrorNumber;
                string callName = "g05pf";
                g05state.Warning("\n  Message : " + ex.Message + "\n   Call to   " + callName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                ifail = -9000;
                string callName = "g05pf";
                g05state.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callName + " returned with ifail -9000, execution failed. ");
            }
        }
#endregion

#region G05PG
        /// <summary>
        /// G05PG simulates a realisation of length num from a periodic Generalised AutoRegressive Conditional 
        /// Heteroskedastic (GARCH) process with a specified distribution for the errors.
        /// <para>
        /// The returning arguments follow the methods name.
        /// </para>
        /// </summary>
        /// <param name="dist">
        /// Specifies the distribution used for the errors.
        /// </param>
        /// <param name="num">
        /// The length of the realisation, n.
        /// </param>
        /// <param name="ip">
        /// <c>p</c>, the order of the GARCH process.
        /// </param>
        /// <param name="iq">
        /// <c>q</c>, the order of the process.
        /// </param>
        /// <param name="theta">
        /// The vectors theta[i-1] = θi and theta[ip + i - 1] = ôi of the ARMA model.
        /// </param>
        /// <param name="df">
        /// The degree of freedom of student's t-distribution.
        /// </param>
        /// <param name="ht">
        /// An optional set of initial values for the process of length δ ≥ w. The values should be supplied in ht[δ – w + t – 1] (t= 1,2,… w) for e = 0,1,…,w–1 where w= maxp,q, σ= w mod d (with 0 ≤ σ <d) and d is the method periodicity.
        /// </param>
        /// <param name="et">
        /// An optional set of initial values for the process of length δ ≥ q. The values should be supplied in y[δ – q + t – 1] (t= 1,2,… q)for e = 0,1,…,w-1
        /// </param>
        /// <param name="r">
        /// For an initial call, an unused argument. Otherwise, it must be from a previous call of G05PG.
        /// </param>
        /// <param name="g05state">
        /// A class holding the base generator state information.
        /// </param>
        /// <param name="fcall">
        /// If true, the first call to this routine.
        /// </param>
        /// <param name="ifail">
        /// 0 for a succesful call. An error message describes the problem with the call otherwise.
        /// </param>
        public static void g05pg(string dist, int num, int ip, int iq, double[] theta, int df, double[] ht, double[] et, bool fcall, double[] r, G05State g05state, out int ifail)
        {
            ifail = 0;

            try
            {
            byte[] messOut = new byte[200];
            int lmessout  = 200;

            // The distribution code is cut to one uppercase character, so "t" and "T" are passed
            // the same way.
            if (dist.Length == 0)
                dist = " ";
            else
                dist = dist.Substring(0, 1).ToUpper();

            // An empty state array fails on status[0] before anything reaches the native routine.
            int[] status = g05state.state;
            var work1 = status[0];

            byte[] distbyt =  {  0 };
            byte[] cdist = MelraFen.GetByteArrayFromString(dist, 1, distbyt);
            // lr is r's actual length, and the routine compares it with the size needed for ip and
            // iq.
            int lr = r.GetLength(0);
            int lstate = g05state.state.Length;
            var call = MelraFen.getIntValFromBool(fcall);
            var lcdist = 1;
            ifail = 1;

                // The argument order differs by bitness. The 32-bit call puts lcdist after cdist
                // and lmessout before ifail, while the 64-bit call moves both lengths to the end.
                if (IntPtr.Size == 4)
                    G05PGFT32(cdist, lcdist, ref num, ref ip, ref iq, theta, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, lmessout, ref ifail);
                else
                    G05PGFT64(cdist, ref num, ref ip, ref iq, theta, ref df,
                        ht, et, ref call, r, ref lr, g05state.state, ref lstate, messOut, ref ifail, lcdist, lmessout);
                
                // A warning follows only when ifail is neither 0 nor -1.
                if (!(ifail == -1 || ifail == 0))
                {
                    string errMess = "";
                    string callName = "g05pg";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string str = enc.GetString(messOut);
                    MatchCollection mt = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
                    int mtCount = mt.Count;
                    if (ifail == -399)
                        errMess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    else if (mtCount > 2)
                    {
                        // A non-numeric mt[1] makes int.Parse throw, and the general catch reports
                        // that as ifail -9000.
                        string numErr = mt[1].Value;
                        int intNumErr = int.Parse(numErr);

// The token count guard keeps indexing inside mt. Codes with no branch still produce a warning,
// with empty message text.
if (numErr=="1" && mtCount == 4 && ifail ==1){
errMess = string.Format("On entry, dist is not valid: dist = \'{0}\'.", mt[3].Value);
} else if (numErr=="2" && mtCount == 4 && ifail ==2){
errMess = string.Format("On entry, num = {0}.\n Constraint: num >= 0.", mt[3].Value);
} else if (numErr=="3" && mtCount == 4 && ifail ==3){
errMess = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mt[3].Value);
} else if (numErr=="4" && mtCount == 4 && ifail ==4){
errMess = string.Format("On entry, iq = {0}.\n Constraint: iq >= 1.", mt[3].Value);
} else if (numErr=="6" && mtCount == 4 && ifail ==6){
errMess = string.Format("On entry, df = {0}.\n Constraint: df >= 3.", mt[3].Value);
} else if (numErr=="10" && mtCount == 7 && ifail ==10){
errMess = string.Format("ip or iq is not the same as when r was set up in a previous call.\n Previous value of ip = {0} and\n ip = {1}.\n Previous value of iq = {2} and\n iq = {3}.", mt[3].Value, mt[4].Value, mt[5].Value, mt[6].Value);
} else if (numErr=="11" && mtCount == 5 && ifail ==11){
errMess = string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="12" && mtCount == 3 && ifail ==12){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="13" && mtCount == 3 && ifail ==13){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="20" && mtCount == 3 && ifail ==20){
errMess = string.Format("Invalid sequence generated, use different parameters.");
}
                    }

g05state.Warning("\n  Message \n" + errMess + "\n    Call to    " + callName + " returned with ifail = " + ifail + "\n");

                }
            }
            catch (SelteRia ex)
            {
                // The exception's own error number becomes ifail.
                ifail = ex.ErrorNumber;
                string callName = "g05pg";
                g05state.Warning("\n  Message : " + ex.Message + "\n   Call to   " + callName + " returned with ifail " + ifail + "\n");
            }
            catch (Exception ex)
            {
                ifail = -9000;
                string callName = "g05pg";
                g05state.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callName + " returned with ifail -9000, execution failed. ");
            }
        }
#endregion

#region G05PH
        /// <summary>
        /// G05PH simulates a realisation of length n from an 
        /// Autoregressive Moving Average (ARMA) process.
        /// <para>
        /// The returning arguments follow the methods name.
        /// </para>
        /// </summary>
        /// <param name="mode">
        /// Determines whether only part or all of the workspaces need to be initialized.
        /// </param>
        /// <param name="n">
        /// The length of the realization, n.
        /// </param>
        /// <param name="xmean">
        /// μ, the mean of the process.
        /// </param>
        /// <param name="ip">
        /// Order of the AR process, p.
        /// </param>
        /// <param name="phi">
        /// The autoregressive parameter φi, for i= 1,2,…,p.
        /// </param>
        /// <param name="iq">
        /// Order of the MA process, q.
        /// </param>
        /// <param name="theta">
        /// The moving average parameter θi, for i= 1,2,…,q.
        /// </param>
        /// <param name="avar">
        /// The innovation variance, σ2
        /// </param>
        /// <param name="r">
        /// For an initial call, an unused argument. Otherwise, it must be from a previous call of G05PH.
        /// </param>
        /// <param name="g05state">
        /// A class holding the base generator state information.
        /// </param>
        /// <param name="var">
        /// On exit, the variance of the process.
        /// </param>
        /// <param name="x">
        /// The realization.
        /// </param>
        /// <param name="ifail">
        /// 0 for a succesful call. An error message describes the problem with the call otherwise.
        /// </param>
        public static void g05ph(int mode, int n, double xmean, int ip, double[] phi, int iq, double[] theta, double avar, double[] r, G05State g05state, out double @var, double[] x, out int ifail)
        {
            // @var is set first so that it has a defined value, 0, if anything throws before the
            // native call writes it.
            @var = 0;
            ifail = 0;

try{
            byte[] messOut = new byte[200];
            int lmessout  = 200;

            // An empty state array throws at status[0], and the error is reported as -9000.
            int[] status = g05state.state;
            var work1 = status[0];
            int lr = r.GetLength(0);
            int lstate = g05state.state.Length;
            ifail = 1;

// The 32-bit call passes lmessout before ifail, and the 64-bit call passes it after ifail. Each
// call must keep the order of its own declaration.
if (IntPtr.Size == 4)
G05PHFT32(ref mode, ref n, ref xmean, ref ip, phi, ref iq, theta, ref avar,
r, ref lr, g05state.state, out @var, x, ref lstate, messOut, lmessout, ref ifail);
else
G05PHFT64(ref mode, ref n, ref xmean, ref ip, phi, ref iq, theta, ref avar,
r, ref lr, g05state.state, out @var, x, ref lstate, messOut, ref ifail, lmessout);

// ifail values of 0 and -1 pass silently. Anything else is reported through g05state.Warning.
if (!(ifail == -1 || ifail == 0))
{
string errMess = "";
string callName = "g05ph";
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(messOut);
MatchCollection mt = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int mtCount = mt.Count;
if (ifail == -399)
errMess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
else if (mtCount > 2)
{
// int.Parse throws on a non-numeric mt[1], which ends as ifail -9000.
string numErr = mt[1].Value;
int intNumErr = int.Parse(numErr);

// The count and ifail are both matched, so mt[3] onward exists. Branch order does not matter here
// because each pairing is unique.
if (numErr=="1" && mtCount == 4 && ifail ==1){
errMess = string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2.", mt[3].Value);
} else if (numErr=="2" && mtCount == 4 && ifail ==2){
errMess = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", mt[3].Value);
} else if (numErr=="4" && mtCount == 4 && ifail ==4){
errMess = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mt[3].Value);
} else if (numErr=="5" && mtCount == 3 && ifail ==5){
errMess = string.Format("On entry, the AR parameters are outside the stationarity region.");
} else if (numErr=="6" && mtCount == 4 && ifail ==6){
errMess = string.Format("On entry, iq = {0}.\n Constraint: iq >= 0.", mt[3].Value);
} else if (numErr=="8" && mtCount == 4 && ifail ==8){
errMess = string.Format("On entry, avar = {0}.\n Constraint: avar >= 0.0.", mt[3].Value);
} else if (numErr=="91" && mtCount == 7 && ifail ==91){
errMess = string.Format("ip or iq is not the same as when r was set up in a previous call.\n Previous value of ip = {0} and\n ip = {1}.\n Previous value of iq = {2} and\n iq = {3}.", mt[3].Value, mt[4].Value, mt[5].Value, mt[6].Value);
} else if (numErr=="10" && mtCount == 5 && ifail ==10){
errMess = string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="11" && mtCount == 3 && ifail ==11){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="13" && mtCount == 3 && ifail ==13){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="9" && mtCount == 3 && ifail ==9){
errMess = string.Format("Reference vector r has been corrupted or not initialized correctly.");
}
}

g05state.Warning("\n  Message \n" + errMess + "\n    Call to    " + callName + " returned with ifail = " + ifail + "\n");

}
}
catch (SelteRia ex)
{
// ErrorNumber is copied into ifail, so the caller sees the same code as the thrown exception.
ifail = ex.ErrorNumber;
string callName = "g05ph";
g05state.Warning("\n  Message : " + ex.Message + "\n   Call to   " + callName + " returned with ifail " + ifail + "\n");
}
catch (Exception ex)
{
ifail = -9000;
string callName = "g05ph";
g05state.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callName + " returned with ifail -9000, execution failed. ");
}
}
#endregion

#region G05PJ
        /// <summary>
        /// G05PJ simulates a realization of n observations of a k-dimensional (k > 1)
        /// time series from a k-dimensional Autoregressive Moving Average (ARMA) process.
        /// <para>
        /// The returning arguments follow the methods name.
        /// </para>
        /// </summary>
        /// <param name="mode">
        /// Determines whether only part or all of the workspace array r need to be initialized.
        /// </param>
        /// <param name="n">
        /// The number of observations required for the series, n.
        /// </param>
        /// <param name="k">
        /// The dimension of the series, k.
        /// </param>
        /// <param name="xmean">
        /// μ the mean vector of Xt. xmean[i - 1] contains μi, the mean of the i-th component of Xt.
        /// </param>
        /// <param name="ip">
        /// p, the order of the autoregressive part of the process Xt.
        /// </param>
        /// <param name="phi">
        /// The autoregressive parameter matrices φi, for i= 1,2,…,p.
        /// </param>
        /// <param name="iq">
        /// q, the order of the moving average part of the process Xt.
        /// </param>
        /// <param name="theta">
        /// The moving average parameter matrices θi, for i= 1,2,…,q.
        /// </param>
        /// <param name="var">
        /// Σ that defines the covariance matrix of the white noise. According to the mode argument an Cholskey factorisation or eigen values-vectors decomposition of var can be setup in the reference vector r.
        /// </param>
        /// <param name="r">
        /// For an initial call, an unused argument. Otherwise, it must be from a previous call of G05PJ.
        /// </param>
        /// <param name="g05state">
        /// A class holding the base generator state information.
        /// </param>
        /// <param name="x">
        /// The series of n observations for each component of the k-dimensional time series.
        /// </param>
        /// <param name="ifail">
        /// 0 for a succesful call. An error message describes the problem with the call otherwise.
        /// </param>
        public static void g05pj(int mode, int n, int k, double[] xmean, int ip,
            double[] phi, int iq, double[] theta, double[,] @var, double[] r, G05State g05state, double[,] x,
            out int ifail)
        {
            ifail = 0;

try{
            byte[] messOut = new byte[200];
            int lmessout  = 200;

            var work = 1;
            // status[0] throws on an empty state array, so no native call is made.
            int[] status = g05state.state;
            var work1 = status[0];
            int lr = r.GetLength(0);
            int lstate = g05state.state.Length;
            // Both leading dimensions are tied to k. The native routine therefore always sees
            // tightly packed k-wide buffers, whatever spare size var or x has.
            var ldx = k;
            var ldvar = k;
            
            // The shape checks are skipped only when var is empty and k is 1. In every other case
            // var must be at least k by k, or a SelteRia with -4000 is raised before any
            // native call.
            if ((@var.Length > 0) || (k != 1))
            {
// var must be at least k by k. Extra rows or columns are ignored when copying.
if (@var.GetLength(0) < ldvar)
                    throw new SelteRia("Invalid dimension for array var : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                if (@var.GetLength(1) < k)
                    throw new SelteRia("Invalid dimension for array var : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                if (ldvar < 0)
                    throw new SelteRia("Invalid dimension for array var : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (k < 0)
                    throw new SelteRia("Invalid dimension for array var : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
}
                // The native routine gets var in column-major order, so each element is transposed
                // into varPass. For k = 2, var[0,1] lands in varPass[1,0]. If var is empty,
                // varPass stays all zero.
                var varPass = new double[k, ldvar];
                if ((@var.GetLength(0) > 0) && (@var.GetLength(1) > 0))
                {
                    for (int iShift = 0; iShift < ldvar; iShift++)
                    {
                        for (int jShift = 0; jShift < k; jShift++)
                        {
                            varPass[jShift, iShift] = @var[iShift, jShift];
                        }
                    }
                }

// n is checked before xPass is allocated, so a negative n reports -4000 here rather than failing
// inside the array allocation.
if (n < 0)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (ldx < 0)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
            // The native buffer uses the leading dimension ldx = k. Rows are observations and
            // columns are series components, which is the transpose of the caller's x.
            var xPass = new double[n, ldx];
            ifail = 1;

// The bitness split only moves lmessout. It comes before ifail on 32-bit and last on 64-bit.
if (IntPtr.Size == 4)
G05PJFT32(ref work, ref mode, ref n, ref k, xmean, ref ip, phi, ref iq,
         theta, varPass, ref ldvar, r, ref lr, g05state.state, xPass, ref ldx, ref lstate, messOut, lmessout, ref ifail);
else
G05PJFT64(ref work, ref mode, ref n, ref k, xmean, ref ip, phi, ref iq,
         theta, varPass, ref ldvar, r, ref lr, g05state.state, xPass, ref ldx, ref lstate, messOut, ref ifail, lmessout);

// A warning is built only when ifail is neither 0 nor -1.
if (!(ifail == -1 || ifail == 0))
{
string errMess = "";
string callName = "g05pj";
System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
string str = enc.GetString(messOut);
MatchCollection mt = Regex.Matches(str, @"[a-zA-Z0-9---.\+]+");
int mtCount = mt.Count;
if (ifail == -399)
errMess = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
else if (mtCount > 2)
{
// A non-numeric error token throws here and is reported as -9000 by the general catch.
string numErr = mt[1].Value;
int intNumErr = int.Parse(numErr);

// The exact token count guards every mt index. Codes such as -999 are matched as text, including
// their sign.
if (numErr=="1" && mtCount == 4 && ifail ==1){
errMess = string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.", mt[3].Value);
} else if (numErr=="2" && mtCount == 4 && ifail ==2){
errMess = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", mt[3].Value);
} else if (numErr=="3" && mtCount == 4 && ifail ==3){
errMess = string.Format("On entry, k = {0}.\n Constraint: k >= 1.", mt[3].Value);
} else if (numErr=="5" && mtCount == 4 && ifail ==5){
errMess = string.Format("On entry, ip = {0}.\n Constraint: ip >= 0.", mt[3].Value);
} else if (numErr=="6" && mtCount == 3 && ifail ==6){
errMess = string.Format("An excessive number of iterations were required by the NAG method used\nto evaluate the eigenvalues of the matrices used to test for\nstationarity or invertibility.");
} else if (numErr=="26" && mtCount == 3 && ifail ==26){
errMess = string.Format("On entry, the AR parameters are outside the stationarity region.");
} else if (numErr=="36" && mtCount == 3 && ifail ==36){
errMess = string.Format("The reference vector cannot be computed because the AR parameters are\ntoo close to the boundary of the stationarity region.");
} else if (numErr=="7" && mtCount == 4 && ifail ==7){
errMess = string.Format("On entry, iq = {0}.\n Constraint: iq >= 0.", mt[3].Value);
} else if (numErr=="8" && mtCount == 3 && ifail ==8){
errMess = string.Format("On entry, the moving average parameter matrices are such that the model is\nnon-invertible.");
} else if (numErr=="9" && mtCount == 3 && ifail ==9){
errMess = string.Format("On entry, the covariance matrix var is not positive semidefinite\nto machine precision value as defined by the routine x02aj .");
} else if (numErr=="29" && mtCount == 3 && ifail ==29){
errMess = string.Format("An excessive number of iterations were required by the NAG method used\nto evaluate the eigenvalues of the covariance matrix.");
} else if (numErr=="10" && mtCount == 5 && ifail ==10){
errMess = string.Format("On entry, first dimension of array var = {0} and k = {1}.\n Constraint: first dimension of array var >= k.", mt[3].Value, mt[4].Value);
} else if (numErr=="11" && mtCount == 5 && ifail ==11){
errMess = string.Format("k is not the same as when r was set up in a previous call.\n Previous value of k = {0} and\n k = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="211" && mtCount == 3 && ifail ==211){
errMess = string.Format("An excessive number of iterations were required by the NAG method used\nto evaluate the eigenvalues stored in the reference vector.");
} else if (numErr=="12" && mtCount == 5 && ifail ==12){
errMess = string.Format("On entry, dimension of array r is not large enough, dimension of array r = {0}:\nminimum length required = {1}.", mt[3].Value, mt[4].Value);
} else if (numErr=="13" && mtCount == 3 && ifail ==13){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="15" && mtCount == 5 && ifail ==15){
errMess = string.Format("On entry, first dimension of array x = {0} and k = {1}.\n Constraint: first dimension of array x >= k.", mt[3].Value, mt[4].Value);
} else if (numErr=="16" && mtCount == 3 && ifail ==16){
errMess = string.Format("On entry, state vector has been corrupted or not initialized.");
} else if (numErr=="-999" && mtCount == 3 && ifail ==-999){
errMess = string.Format("Dynamic memory allocation failed.");
}
}

// The warning is raised before the copy into x. On a native failure, x still receives whatever
// xPass holds, because the copy below does not check ifail.
g05state.Warning("\n  Message \n" + errMess + "\n    Call to    " + callName + " returned with ifail = " + ifail + "\n");

}
                // These checks on x run only after the native call has already filled xPass. If x
                // is shaped smaller than k by n, the result is dropped and ifail becomes -4000,
                // even though the routine ran.
                if ((x.Length > 0) || (n != 1))
		{
				if (x.GetLength(0) < ldx)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                if (x.GetLength(1) < n)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                if (ldx < 0)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                if (n < 0)
                    throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
		}
                // xPass comes back from the routine laid out as n rows of k, and x is filled
                // transposed, as k rows of n. For k = 2 and n = 3, x[1,2] takes xPass[2,1].
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
		{
                for (int iShift = 0; iShift < ldx; iShift++)
                {
                    for (int jShift = 0; jShift < n; jShift++)
                    {
                        x[iShift, jShift] = xPass[jShift, iShift];
                    }
                }
		}
}
catch (SelteRia ex)
{
// The -4000 shape errors from var and x arrive here and keep their number.
ifail = ex.ErrorNumber;
string callName = "g05pj";
g05state.Warning("\n  Message : " + ex.Message + "\n   Call to   " + callName + " returned with ifail " + ifail + "\n");
}
catch (Exception ex)
{
// Unexpected exceptions, for example from a null array, are reported as -9000.
ifail = -9000;
string callName = "g05pj";
g05state.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callName + " returned with ifail -9000, execution failed. ");
}
}
#endregion

        #endregion Methods
    }
}
