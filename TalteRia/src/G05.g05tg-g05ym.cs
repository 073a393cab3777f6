using System;
using System.Text;
using System.Text.RegularExpressions;
using TalteRia;


namespace TalteRia {
    /// <summary>
    /// Random Number Generators 
    /// </summary>
	public static partial class G05{

    /// <summary>
    /// g05tgf generates a vector of integers each representing 
    /// the number of successes in m Bernoulli experiments.
    /// </summary>
    /// <param name="mode">
    /// Indicator of which distribution is to be used.
    /// </param>
    /// <param name="n">
    /// The number of integers to be generated.
    /// </param>
    /// <param name="m">
    /// The number of Bernoulli (m,p) trials to be undertaken to generate 
    /// each integer. 
    /// </param>
    /// <param name="k">
    /// The number of possible outcomes for each trial.
    /// </param>
    /// <param name="p">
    /// probability[i-1] must contain p_i , the probability of i occurring 
    /// (i = 1,2,...,k), such that 0.0 &lt;= p_i &lt;= 1.0 and p_1 + p_2 + ...+p_k = 1.0.
    /// </param>
    /// <param name="r">
    /// If mode = 1 or 2, r must remain unchanged following a
    /// previous call to some nag_random_init function. 
    /// </param>
    /// <param name="g05state">
    /// A structure containing Information about the selected
    /// base generator which must have been initialized by a previous 
    /// call to nag_random_init.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, mode = value.Constraint: mode = 0 , 1 , 2 , 3.
    /// On entry, n = value.Constraint: n >= 0.
    /// On entry, m = value.Constraint: m >= 0.
    /// On entry, k = value.Constraint: k >= 2.
    /// NE_BAD_PROB
    /// On entry, at least one element of the vector p is less than 0.0 or 
    /// greater than 1.0.
    /// NE_PROBS_NOT_1
    /// On entry, the sum of the elements of p do not equal one.
    /// NE_R_CHANGED
    /// The value of m or k is not the same as when r was set up in a previous call.
    /// Previous value of m = value and 
    /// m = value.
    /// Previous value of k = value and 
    /// k = value.
    /// NE_R_INIT
    /// On entry, some of the elements of the array r have been corrupted or 
    /// have not been initialized.
    /// NE_R_SMALL
    /// On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = value, 
    /// minimum length required = value.
    /// NE_STATE_CORRUPT
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_TOO_SMALL
    /// On entry, first dimension of array x = value and n = value.
    /// Constraint: first dimension of array x >= n.
    /// NE_TOO_SMALL2
    /// On entry, first dimension of array x = value and k = value.
    /// Constraint: first dimension of array x >= k.
    /// NE_WRONG_STATE
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_DYN_ALLOC_FAIL
    /// Dynamic memory allocation failed.
    /// </param>
    public static void g05tg(int mode, int n, int m, int k, double[] p, double[] r, G05State g05state, int[,] x, out int ifail) {
        // Initialise variables
        ifail = 0;
        // Errors never propagate to the caller: every failure path ends with ifail set and a
        // warning printed, so callers must test ifail after each call.
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int logicalToC, one, maxk, ldx, ldv, lr;
            string message = "", functionName = "g05tg";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;
            double pmax;
            Int32[] state;
            int varid, vnerror;

            // With logicalToC fixed at 2, ldx below always takes the value n, so the k branch is
            // never taken here.
            logicalToC = 2;    

            // Code   
            state = g05state.state;
            // Reading state[0] throws on an empty state array before any native call is made; the
            // value itself is not used further.
            varid = state[0];

            //Find max supplied probability
            //Error checks done below
            pmax = p[0];
            // The loop reads p[0] through p[k-1], so p must hold at least k elements or an
            // IndexOutOfRangeException is raised and reported as ifail -9000. The result pmax is
            // not passed on.
            for (vnerror = 1; vnerror <= k - 1; vnerror++){
                if (p[vnerror] > pmax){
                    pmax = p[vnerror];
                }
            }

            //C Preparation before call
            lr = r.GetLength(0 );
            ldx = 0;
            if (logicalToC == 1){
                ldx = k;
            }
            else{
                ldx = n;
            }
            // ldv gives the native routine the full state length, which it uses to bound its reads
            // and writes of the generator state.
            ldv = state.GetLength(0);
            // maxk is the second dimension of x; with x declared as [n, maxk], each of the n rows
            // holds one k-outcome count vector.
            maxk = x.GetLength(1 );
            // ldx equals n here, so a negative n is rejected in managed code with -4000 before the
            // native range check on n could report it.
            if(ldx < 0){

                throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);}
            if(maxk < 0){

                throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);}

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one; the two entry points
                // differ in argument order, since the 64-bit form passes ifail before the buffer
                // length.
                G05TGFT32(ref mode, ref n, ref m, ref k, p, r, ref lr, state, x, ref maxk, ref ldx, ref logicalToC, ref ldv, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05TGFT64(ref mode, ref n, ref m, ref k, p, r, ref lr, state, x, ref maxk, ref ldx, ref logicalToC, ref ldv, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            // -1 counts as a normal exit here as well as 0, so no warning is printed for it.
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                // The whole 200-byte buffer is decoded, including any trailing NUL bytes; the
                // regex below discards them because they match no token.
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                // The character class admits letters, digits, '-', '.' and '+', so signed and
                // decimal numbers survive as single tokens while spaces, colons and NUL padding
                // split them apart.
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                vnerror = strings.Length;
                // -399 is reserved for the licence check, so it is tested first and never goes
                // through the token parsing.
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    // With two tokens or fewer there are no parameter values to substitute, so
                    // only the generic trailer with ifail is printed.
                    if (vnerror>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        // Int32.Parse throws a FormatException when the second token is not an
                        // integer; the general Exception handler then turns it into ifail = -9000.
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && vnerror == 4 && ifail == 1 ){
                            message = string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.", strings[3] );
                        }else if (tempmessage == "2" && vnerror == 4 && ifail == 2 ){
                            message = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", strings[3] );
                        }else if (tempmessage == "3" && vnerror == 4 && ifail == 3 ){
                            message = string.Format("On entry, m = {0}.\n Constraint: m >= 0.", strings[3] );
                        }else if (tempmessage == "4" && vnerror == 4 && ifail == 4 ){
                            message = string.Format("On entry, k = {0}.\n Constraint: k >= 2.", strings[3] );
                        }else if (tempmessage == "5" && vnerror == 3 && ifail == 5 ){
                            message = string.Format("On entry, at least one element of the vector p is less than 0.0 or\ngreater than 1.0.");
                        }else if (tempmessage == "25" && vnerror == 3 && ifail == 25 ){
                            message = string.Format("On entry, the sum of the elements of p do not equal one.");
                        }else if (tempmessage == "6" && vnerror == 7 && ifail == 6 ){
                            message = string.Format("The value of m or k is not the same as when r was set up in a previous call.\n Previous value of m = {0} and\n m = {1}.\n Previous value of k = {2} and\n k = {3}.", strings[3], strings[4], strings[5], strings[6] );
                        }else if (tempmessage == "26" && vnerror == 3 && ifail == 26 ){
                            message = string.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
                        }else if (tempmessage == "7" && vnerror == 5 && ifail == 7 ){
                            message = string.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "8" && vnerror == 3 && ifail == 8 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (tempmessage == "10" && vnerror == 5 && ifail == 10 ){
                            message = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", strings[3], strings[4] );
                        }else if (tempmessage == "210" && vnerror == 5 && ifail == 210 ){
                            message = string.Format("On entry, first dimension of array x = {0} and k = {1}.\n Constraint: first dimension of array x >= k.", strings[3], strings[4] );
                        }else if (tempmessage == "11" && vnerror == 3 && ifail == 11 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (vnerror == 3 && ifail == -999 ){
                            message = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                }

                //message to user            
                PrintManager.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            // SelteRia carries its own error number, for example -4000 from the dimension
            // checks, and that number becomes ifail.
            ifail = e.ErrorNumber;
            string tempmessage = "g05tg";
            PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            // Any other managed exception is reported as -9000, including an index error from the
            // p or state reads and a parse failure of the message buffer.
            ifail = -9000;
            string tempmessage = "g05tg";
            PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05thf generates a vector of integers, each from a hypergeometric 
    /// distribution with a given probability of success.
    /// </summary>
    /// <param name="mode">
    /// Indicator of which distribution is to be used.
    /// </param>
    /// <param name="n">
    /// The number of integers to be generated. 
    /// </param>
    /// <param name="m">
    /// The integer m, the number of items from which integers will be selected. 
    /// </param>
    /// <param name="p">
    /// The integer p, the number of selections that will be made. It is assumed that p is small 
    /// relative to m. 
    /// </param>
    /// <param name="r">
    /// If mode = 1 or 2, r must remain unchanged following a
    /// previous call to some nag_random_init. 
    /// </param>
    /// <param name="g05state">
    /// A structure containing Information about the selected
    /// base generator which must have been initialized by a previous 
    /// call to nag_random_init.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, mode = value.Constraint: mode = 0 , 1 , 2 , 3.
    /// On entry, n = value.Constraint: n >= 0.
    /// On entry, m = value.Constraint: m >= 0.
    /// On entry, p = value.Constraint: 0.0 &lt;= p &lt; 1.0.
    /// NE_R_CHANGED
    /// p or m is not the same as when r was set up in a previous call.
    /// Previous value of p = value and 
    /// p = value.
    /// Previous value of m = value and 
    /// m = value.
    /// NE_R_INIT
    /// On entry, some of the elements of the array r have been corrupted or 
    /// have not been initialized.
    /// NE_R_SMALL
    /// On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = value, 
    /// minimum length required = value.
    /// NE_STATE_CORRUPT
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_WRONG_STATE
    /// On entry, state vector has been corrupted or not initialized.
    /// </param>
    public static void g05th(int mode, int n, int m, double p, double[] r, G05State g05state, int[] x, out int ifail) {
        // Initialise variables
        ifail = 0;
        // Unlike g05tg and g05yl, this method routes warnings through g05state.Warning rather than
        // PrintManager.
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, tempvn;
            string message = "", functionName = "g05th";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;
            Int32[] state;
            int lr, ldstat;

            // Code   
            state = g05state.state;
            // ldstat is overwritten below with the array length, so this read only makes the call
            // fail early on an empty state array.
            ldstat = state[0];

            //C Preparation before call
            lr = r.GetLength(0 );
            // The native routine receives the length of the state array, not the value stored in
            // its first element.
            ldstat = g05state.state.Length;

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // r, the state and x are passed as managed arrays, and the native routine writes
                // into them in place; x must have room for n results.
                G05THFT32(ref mode, ref n, ref m, ref p, r, ref lr, g05state.state, x, ref ldstat, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05THFT64(ref mode, ref n, ref m, ref p, r, ref lr, g05state.state, x, ref ldstat, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.", strings[3] );
                        }else if (tempmessage == "2" && tempvn == 4 && ifail == 2 ){
                            message = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", strings[3] );
                        }else if (tempmessage == "3" && tempvn == 4 && ifail == 3 ){
                            message = string.Format("On entry, m = {0}.\n Constraint: m >= 0.", strings[3] );
                        }else if (tempmessage == "4" && tempvn == 4 && ifail == 4 ){
                            message = string.Format("On entry, p = {0}.\n Constraint: 0.0 <= p < 1.0.", strings[3] );
                        }else if (tempmessage == "5" && tempvn == 7 && ifail == 5 ){
                            message = string.Format("p or m is not the same as when r was set up in a previous call.\n Previous value of p = {0} and\n p = {1}.\n Previous value of m = {2} and\n m = {3}.", strings[3], strings[4], strings[5], strings[6] );
                        }else if (tempmessage == "25" && tempvn == 3 && ifail == 25 ){
                            message = string.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
                        }else if (tempmessage == "6" && tempvn == 5 && ifail == 6 ){
                            message = string.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "7" && tempvn == 3 && ifail == 7 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (tempmessage == "9" && tempvn == 3 && ifail == 9 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                    }
                }
                //message to user            
                g05state.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05th";
            g05state.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05th";
            g05state.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05tjf generates a vector of pseudorandom integers from a Poisson distribution. 
    /// </summary>
    /// <param name="mode">
    /// Indicator of which distribution is to be used.
    /// </param>
    /// <param name="n">
    /// The number of integers to be generated.
    /// </param>
    /// <param name="lambda">
    /// The (non-negative) mean of the Poisson distribution.
    /// </param>
    /// <param name="r">
    /// If mode = 1 or 2, r must remain unchanged following a
    /// previous call to some nag_random_init.
    /// </param>
    /// <param name="g05state">
    /// A structure containing Information about the selected
    /// base generator which must have been initialized by a previous 
    /// call to nag_random_init.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, mode = value.
    /// Constraint: mode = 0 , 1 , 2 , 3.
    /// On entry, n = value.
    /// Constraint: n >= 0.
    /// On entry, lambda = value.
    /// Constraint: lambda >= 0.0.
    /// NE_PARAM_TOO_BIG
    /// lambda is such that dimension of array r would have to be larger than the largest 
    /// representable integer. Use mode = 3 instead.
    /// lambda = value.
    /// NE_R_CHANGED
    /// lambda is not the same as when r was set up in a previous call.
    /// Previous value of lambda = value and 
    /// lambda = value.
    /// NE_R_INIT
    /// On entry, some of the elements of the array r have been corrupted or 
    /// have not been initialized.
    /// NE_R_SMALL
    /// On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = value, 
    /// minimum length required = value.
    /// NE_STATE_CORRUPT
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_WRONG_STATE
    /// On entry, state vector has been corrupted or not initialized.
    /// </param>
    public static void g05tj(int mode, int n, double lambda, double[] r, G05State g05state, int[] x, out int ifail) {
        // Initialise variables
        ifail = 0;
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, tempvn;
            string message = "", functionName = "g05tj";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;
            Int32[] state;
            int lr, ldstat;

            // Code   
            state = g05state.state;
            // The value is discarded when ldstat is recomputed from the array length two lines
            // down.
            ldstat = state[0];

            //C Preparation before call
            lr = r.GetLength(0 );
            ldstat = g05state.state.Length;

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                G05TJFT32(ref mode, ref n, ref lambda, r, ref lr, g05state.state, x, ref ldstat, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05TJFT64(ref mode, ref n, ref lambda, r, ref lr, g05state.state, x, ref ldstat, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, mode = {0}.\n Constraint: mode = 0 , 1 , 2 , 3.", strings[3] );
                        }else if (tempmessage == "2" && tempvn == 4 && ifail == 2 ){
                            message = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", strings[3] );
                        }else if (tempmessage == "3" && tempvn == 4 && ifail == 3 ){
                            message = string.Format("On entry, lambda = {0}.\n Constraint: lambda >= 0.0.", strings[3] );
                        }else if (tempmessage == "23" && tempvn == 4 && ifail == 23 ){
                            message = string.Format("lambda is such that dimension of array r would have to be larger than the largest\nrepresentable integer. Use mode = 3 instead.\n lambda = {0}.", strings[3] );
                        }else if (tempmessage == "4" && tempvn == 5 && ifail == 4 ){
                            message = string.Format("lambda is not the same as when r was set up in a previous call.\n Previous value of lambda = {0} and\n lambda = {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "24" && tempvn == 3 && ifail == 24 ){
                            message = string.Format("On entry, some of the elements of the array r have been corrupted or\nhave not been initialized.");
                        }else if (tempmessage == "5" && tempvn == 5 && ifail == 5 ){
                            message = string.Format("On entry, dimension of array r is too small when mode = 0 , 2: dimension of array r = {0},\nminimum length required = {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "6" && tempvn == 3 && ifail == 6 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (tempmessage == "8" && tempvn == 3 && ifail == 8 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                    }
                }
                //message to user            
                g05state.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05tj";
            g05state.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05tj";
            g05state.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05tkf generates a vector of pseudorandom integers from a (compound) Poisson distribution. 
    /// </summary>
    /// <param name="m">
    /// The dimension of vlamda and x. 
    /// </param>
    /// <param name="vlamda">
    /// A set of m non-negative reals, lambda_i , i=1,2,...,m. 
    /// The generator actually uses these values multiplicatively by lambda, 
    /// so that )
    /// </param>
    /// <param name="g05state">
    /// A structure containing Information about the selected
    /// base generator which must have been initialized by a previous 
    /// call to nag_random_init.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, m = value.
    /// Constraint: m >= 1.
    /// NE_BAD_PARAM
    /// On entry, at least one element of vlamda is less than zero.
    /// NE_PARAM_TOO_BIG
    /// On entry, at least one element of vlamda is too large.
    /// NE_STATE_CORRUPT
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_WRONG_STATE
    /// On entry, state vector has been corrupted or not initialized.
    /// </param>
    public static void g05tk(int m, double[] vlamda, G05State g05state, int[] x, out int ifail) {
        // Initialise variables
        ifail = 0;
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, tempvn;
            string message = "", functionName = "g05tk";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;
            Int32[] state;
            int ldstat;

            // Code   
            state = g05state.state;
            // The value is replaced below by the array length; this read only faults on an empty
            // state array.
            ldstat = state[0];

            //C Preparation before call
            ldstat = g05state.state.Length;

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // m is both the length of vlamda and the number of outputs, so x must hold at
                // least m elements.
                G05TKFT32(ref m, vlamda, g05state.state, x, ref ldstat, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05TKFT64(ref m, vlamda, g05state.state, x, ref ldstat, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", strings[3] );
                        }else if (tempmessage == "2" && tempvn == 3 && ifail == 2 ){
                            message = string.Format("On entry, at least one element of vlamda is less than zero.");
                        }else if (tempmessage == "22" && tempvn == 3 && ifail == 22 ){
                            message = string.Format("On entry, at least one element of vlamda is too large.");
                        }else if (tempmessage == "3" && tempvn == 3 && ifail == 3 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (tempmessage == "5" && tempvn == 3 && ifail == 5 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                    }
                }
                //message to user            
                g05state.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05tk";
            g05state.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05tk";
            g05state.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05tlf generates a vector of pseudorandom integers from a discrete uniform distribution. 
    /// </summary>
    /// <param name="n">
    /// The number of pseudorandom integers to be generated. 
    /// </param>
    /// <param name="a">
    /// The lower bound for the discrete uniform distribution. 
    /// </param>
    /// <param name="b">
    /// The upper bound for the discrete uniform distribution. 
    /// </param>
    /// <param name="g05state">
    /// A structure containing Information about the selected
    /// base generator which must have been initialized by a previous 
    /// call to nag_random_init.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, n = value.
    /// Constraint: n >= 0.
    /// NE_BAD_PARAM
    /// On entry, a = value and b = value.
    /// Constraint: b >= a.
    /// NE_STATE_CORRUPT
    /// On entry, state vector has been corrupted or not initialized.
    /// NE_WRONG_STATE
    /// On entry, state vector has been corrupted or not initialized.
    /// </param>
    public static void g05tl(int n, int a, int b, G05State g05state, int[] x, out int ifail) {
        // Initialise variables
        ifail = 0;
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, tempvn;
            string message = "", functionName = "g05tl";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;
            Int32[] state;
            int ldstat;

            // Code   
            state = g05state.state;
            // The value is overwritten two lines down; the read throws only when the state array
            // is empty.
            ldstat = state[0];

            //C Preparation before call
            ldstat = g05state.state.Length;

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // x receives n integers drawn from a to b inclusive; b less than a is rejected by
                // the native routine with code 3.
                G05TLFT32(ref n, ref a, ref b, g05state.state, x, ref ldstat, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05TLFT64(ref n, ref a, ref b, g05state.state, x, ref ldstat, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", strings[3] );
                        }else if (tempmessage == "3" && tempvn == 5 && ifail == 3 ){
                            message = string.Format("On entry, a = {0} and b = {1}.\n Constraint: b >= a.", strings[3], strings[4] );
                        }else if (tempmessage == "4" && tempvn == 3 && ifail == 4 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }else if (tempmessage == "6" && tempvn == 3 && ifail == 6 ){
                            message = string.Format("On entry, state vector has been corrupted or not initialized.");
                        }
                    }
                }
                //message to user            
                g05state.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05tl";
            g05state.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05tl";
            g05state.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05ylf initializes reference vectors for use by nag_quasi_gen.
    /// </summary>
    /// <param name="genid">
    /// Indicates which quasi-random generator is to be used.
    /// </param>
    /// <param name="idim">
    /// The number of dimensions for which the quasi-random numbers are required.
    /// </param>
    /// <param name="iref">
    /// Intermediate vector : dimension of iref needs to be large enough to hold all ireft data.
    /// </param>
    /// <param name="iskip">
    /// The number of terms to be suppressed at the start of the van der Corput number generator.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, genid = value.
    /// Constraint: genid = 1 , 2 , 3 , 4.
    /// NE_BAD_PARAM
    /// On entry, idim = value.
    /// Constraint: 1 &lt;= idim &lt;= value.
    /// NE_INT_ARR_SIZE
    /// On entry, dimension of array iref is too small: dimension of array iref = value, 
    /// minimum length is value.
    /// NE_NEGATIVE_INT
    /// On entry, iskip &lt; 0 or iskip is too large: iskip = value, 
    /// maximum value is value.
    /// NE_ALLOC_FAIL
    /// Dynamic memory allocation failed.
    /// </param>
    public static void g05yl(int genid, int idim, int[] iref, int iskip, out int ifail) {
        // Initialise variables
        ifail = 0;
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, liref, tempvn;
            string message = "", functionName = "g05yl";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;

            //C Preparation before call
            liref = iref.GetLength(0 );

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // iref is filled in place, and g05ym later reads the dimension from iref[0] and
                // the point count from iref[1], so it must be passed back unchanged.
                G05YLFT32(ref genid, ref idim, iref, ref liref, ref iskip, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05YLFT64(ref genid, ref idim, iref, ref liref, ref iskip, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, genid = {0}.\n Constraint: genid = 1 , 2 , 3 , 4.", strings[3] );
                        }else if (tempmessage == "2" && tempvn == 5 && ifail == 2 ){
                            message = string.Format("On entry, idim = {0}.\n Constraint: 1 <= idim <= {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "4" && tempvn == 5 && ifail == 4 ){
                            message = string.Format("On entry, dimension of array iref is too small: dimension of array iref = {0},\nminimum length is {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "5" && tempvn == 5 && ifail == 5 ){
                            message = string.Format("On entry, iskip < 0 or iskip is too large: iskip = {0},\nmaximum value is {1}.", strings[3], strings[4] );
                        }else if (tempmessage == "-999" && tempvn == 3 && ifail == -999 ){
                            message = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                }
                //message to user            
                PrintManager.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05yl";
            PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05yl";
            PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
    /// <summary>
    /// g05ymf generates a set of pseudorandom numbers from a (0,1) uniform distribution 
    /// using a quasi_random generator.
    /// </summary>
    /// <param name="n">
    /// The number of points to be generated.
    /// </param>
    /// <param name="rcord">
    /// Indicates whether pseudorandom numbers from a run or a coordinate sequence are required.
    /// </param>
    /// <param name="quas">
    /// The first dimension of quas must be sufficiently large to contain the npts*idim_vardef variates generated 
    /// per call.
    /// </param>
    /// <param name="iref">
    /// Intermediate vector : dimension of iref needs to be large enough to hold all ireft data.
    /// </param>
    /// <param name="ifail">
    /// NE_NOERROR
    /// No error
    /// NE_BAD_PARAM
    /// On entry, n = value.
    /// Constraint: n >= 0.
    /// NE_INT_ARG_LT
    /// On entry, rcord = value.
    /// Constraint: rcord = 1 , 2 .
    /// NE_REF_VEC
    /// On entry, value of n would result in too many calls to the generator: 
    /// n = value, generator has previously been called 
    /// value
    /// times.
    /// NE_2D_TOO_SMALL
    /// On entry, first dimension of array quas = value and n = value.
    /// Constraint: if rcord = 2, first dimension of array quas >= n.
    /// NE_2D_TOO_SMALL
    /// On entry, first dimension of array quas = value, idim_vardef = value.
    /// Constraint: if rcord = 1, first dimension of array quas >= idim_vardef.
    /// NE_NOT_IREFT
    /// On entry, iref has either not been initialized or has been corrupted.
    /// NE_DTYPE_INVALID
    /// On entry, iref has either not been initialized or has been corrupted.
    /// NE_TOTAL_INVALID
    /// On entry, iref has either not been initialized or has been corrupted.
    /// </param>
    public static void g05ym(int n, int rcord, double[,] quas, int[] iref, out int ifail) {
        // Initialise variables
        ifail = 0;
        try {
            // Local variables
            byte[] nagf_element_message_buffer = new byte[200];
            int nagf_element_message_bufflen = 200;
            int one, inpts_vardef, idim_vardef, ifthen_tempvn3, ifthen_tempvn2, ifthen_tempvn1, ifthen_tempvn0;
            int tempvn;
            string message = "", functionName = "g05ym";
            System.Text.ASCIIEncoding encoding;
            string tempmessage;

            // Code   
            inpts_vardef = iref[1];
            idim_vardef = iref[0];

            //C Preparation before call
            ifthen_tempvn1 = 0;
            if (rcord == 1){
                ifthen_tempvn1 = n;
            }
            else{
                ifthen_tempvn1 = iref[1];
            }
            ifthen_tempvn2 = 0;
            // The stored iref[1] value is passed on to the native routine as a separate argument.
            ifthen_tempvn2 = inpts_vardef;
            ifthen_tempvn3 = 0;
            ifthen_tempvn3 = ifthen_tempvn1;
            ifthen_tempvn0 = 0;
            ifthen_tempvn0 = idim_vardef;
            // The second extent is reset, then set from iref[1] for rcord = 1 or from n for rcord
            // = 2. Any other rcord leaves it at 0, and the native routine then reports code 2.
            ifthen_tempvn1 = 0;
            if (rcord == 1){
                ifthen_tempvn1 = inpts_vardef;
            }
            else if (rcord == 2){
                ifthen_tempvn1 = n;
            }
            // The first extent comes from n or from iref[1], so a negative n with rcord = 1 is
            // rejected here with -4000 before the native n check could report it.
            if(ifthen_tempvn3 < 0){

                throw new SelteRia("Invalid dimension for array quas : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);}
            // This check raises -4000 only for a negative second extent, which can come from n
            // when rcord = 2 or from iref[1] when rcord = 1.
            if(ifthen_tempvn1 < 0){

                throw new SelteRia("Invalid dimension for array quas : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);}

            // Set ifail to one value for whole program, -399 used in library calls
            ifail = 1;            if (IntPtr.Size == 4) {
                // quas is passed as a managed two-dimensional array, stored row-major, together
                // with the extents computed above; the native routine writes the variates into it.
                G05YMFT32(ref n, ref rcord, quas, ref ifthen_tempvn1, iref, ref ifthen_tempvn2, ref ifthen_tempvn3, ref ifthen_tempvn0, nagf_element_message_buffer, nagf_element_message_bufflen, ref ifail); 
            }
            else {
                G05YMFT64(ref n, ref rcord, quas, ref ifthen_tempvn1, iref, ref ifthen_tempvn2, ref ifthen_tempvn3, ref ifthen_tempvn0, nagf_element_message_buffer, ref ifail, nagf_element_message_bufflen); 
            }           
            if (ifail != -1 && ifail != 0){
                // Abnormal exit from Library function
                message = "";
                tempmessage = "";
                encoding = new System.Text.ASCIIEncoding();
                tempmessage = encoding.GetString (nagf_element_message_buffer);
                MatchCollection matches = Regex.Matches(tempmessage, @"[a-zA-Z0-9---.\+]+");
                string[] strings = new string[matches.Count];
                for (int matchIndex = 0; matchIndex < matches.Count; matchIndex++){
                    strings[matchIndex] = matches[matchIndex].Value;
                }
                tempvn = strings.Length;
                if (ifail == -399 ){          //Licency key error message
                    message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                }
                else{
                    if (tempvn>2){       // specific message has been returned
                        // parse message
                        tempmessage = strings[1];
                        one = Int32.Parse(tempmessage);

                        // expand message based on error type
                        if (tempmessage == "1" && tempvn == 4 && ifail == 1 ){
                            message = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", strings[3] );
                        }else if (tempmessage == "2" && tempvn == 4 && ifail == 2 ){
                            message = string.Format("On entry, rcord = {0}.\n Constraint: rcord = 1 , 2.", strings[3] );
                        }else if (tempmessage == "21" && tempvn == 5 && ifail == 21 ){
                            message = string.Format("On entry, value of n would result in too many calls to the generator:\n n = {0}, generator has previously been called\n{1}\ntimes.", strings[3], strings[4] );
                        }else if (tempmessage == "31" && tempvn == 5 && ifail == 31 ){
                            message = string.Format("On entry, first dimension of array quas = {0} and n = {1}.\n Constraint: if rcord = 2, first dimension of array quas >= n.", strings[3], strings[4] );
                        }else if (tempmessage == "3" && tempvn == 5 && ifail == 3 ){
                            message = string.Format("On entry, first dimension of array quas = {0}, idim_vardef = {1}.\n Constraint: if rcord = 1, first dimension of array quas >= idim_vardef.", strings[3], strings[4] );
                        }else if (tempmessage == "4" && tempvn == 3 && ifail == 4 ){
                            message = string.Format("On entry, iref has either not been initialized or has been corrupted.");
                        }else if (tempmessage == "5" && tempvn == 3 && ifail == 5 ){
                            message = string.Format("On entry, iref has either not been initialized or has been corrupted.");
                        }else if (tempmessage == "6" && tempvn == 3 && ifail == 6 ){
                            message = string.Format("On entry, iref has either not been initialized or has been corrupted.");
                        }
                    }
                }
                //message to user            
                PrintManager.Warning("\n  Message " + "\n" + message + "\n    Call to    " + functionName + " returned with ifail = " + ifail + "\n");                    
            }            
        }
        catch (SelteRia e) {
            ifail = e.ErrorNumber;
            string tempmessage = "g05ym";
            PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + tempmessage + " returned with ifail " + ifail + "\n");
        }
        catch (Exception e) {
            ifail = -9000;
            string tempmessage = "g05ym";
            PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + tempmessage + " returned with ifail -9000, execution failed. ");
        }
    }
}
}
