using System;
using System.Security;
using System.Text.RegularExpressions;

namespace TalteRia
{
        /// <summary>
        ///   NAG Class G01
        ///   	-  Simple Calculations on Statistical Data
        /// </summary>
        public static partial class G01
        {
                // g01aa Summary statistics, weighted data

                /// <summary>
                /// g01aa : <b>- Summary statistics, weighted data</b>
                ///
                /// <para>
		/// G01AA returns the mean, standard deviation, skewness and kurtosis, minimum and maximum values, and the sum of weights, for a single sample of data.
                /// </para>
		/// </summary>
                /// <param name="n">
                ///     Is the number of observations in the sample.
		/// Constraint: n >= 1.
		/// </param>
                /// <param name="x">
                ///      contain the set of data whose statistics are to be calculated.
		/// </param>
                /// <param name="iwt">
		/// If iwt = 0 then no weighting is used.
		/// Otherwise weighting by <c>wt</c> is used.
		/// </param>
                /// <param name="wt">
		/// If iwt = 0, <c>wt</c> is not referenced; otherwise <c>wt[i-1]</c> must contain the weight associated with <c>x[i-1]</c>, for i = 1, 2, ..., <c>n</c>. A negative weight is reported as an error.
		/// </param>
                /// <param name="xmean">
                ///      the mean value.
                /// </param>
                /// <param name="s2">
                ///      the standard deviation.
                /// </param>
                /// <param name="s3">
                ///      the coefficient of skewness.
                /// </param>
                /// <param name="s4">
                ///      the coefficient of kurtosis.
                /// </param>
                /// <param name="xmin">
                ///      the minimum value among the terms of <c>x</c>.
                /// </param>
                /// <param name="xmax">
                ///      the maximum value among the terms of <c>x</c>.
                /// </param>
                /// <param name="wtsum">
                ///      the sum of the weights, that is, the equivalent number of observations.
                /// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01aa(
                Int32 n,
                double[] x,
                ref Int32 iwt,
                double[] wt,
                out double xmean,
                out double s2,
                out double s3,
                out double s4,
                out double xmin,
                out double xmax,
                out double wtsum,
                out Int32 ifail
                )
                {
                        // Every out value gets a default before the try block, so the compiler
                        // accepts the method and callers read zeros if any exception skips the
                        // native call.
                        xmean = 0;
                        s2 = 0;
                        s3 = 0;
                        s4 = 0;
                        xmin = 0;
                        xmax = 0;
                        wtsum = 0;
                        ifail = 0;

                        
        // Anything thrown in this block ends in one of the two catch handlers below. The caller
        // gets a warning and a negative ifail instead of an exception.
        try{
                        // The native routine writes its error text into this 200-byte buffer. The
                        // same length goes down as Vstring_len, so the two must stay equal.
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        // ifail is passed by reference, so the native routine receives this value
                        // on entry and overwrites it with its result.
                        ifail = 1;

                        Vstring_len = 200;

			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. The two entry points
			// take the buffer length and ifail in opposite order: length before ifail on 32-bit,
			// ifail before length on 64-bit. Swapping them hands the routine the wrong values.
			if ( IntPtr.Size == 4 )
				G01AAFT32(   ref n, x, ref iwt, wt, out xmean, out s2,  out s3, out s4, out xmin, out xmax, out wtsum, Vstring, Vstring_len, ref ifail );
			else
				G01AAFT64(   ref n, x, ref iwt, wt, out xmean, out s2,  out s3, out s4, out xmin, out xmax, out wtsum, Vstring, ref ifail, Vstring_len );
                        // The message buffer is only parsed when the routine reports a nonzero
                        // ifail. On success nothing is printed.
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01aa";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                // Unused bytes after the text decode as NUL characters. The regex
                                // below never matches them, so they add no tokens.
                                String sTemp = asciiEncoding.GetString(Vstring);
                                // The character class matches runs of letters, digits, '.', '+'
                                // and characters in the range '-' to '-'. Everything else, such as
                                // spaces, colons and NULs, separates tokens. Token 1 is taken as
                                // the error number and tokens from index 3 on as the values put
                                // into the message.
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                // -399 is checked first and gets a fixed message, whatever the
                                // buffer holds.
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        // Int32.Parse throws FormatException if token 1 is not a
                                        // plain integer. That exception reaches the general catch
                                        // and turns ifail into -9000.
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // A branch applies only when the error number, the exact
                                        // token count and ifail all agree. Any other combination
                                        // leaves TextMessage empty, but the warning below is still
                                        // printed with ifail.
                                        if (errorNum == "99997"&& mcol_count == 3 && ifail == 2) {
                                                TextMessage = string.Format("The number of valid cases is one.\nThe standard deviation and coefficients of skewness and of kurtosis\ncannot be calculated.");
                                        }
                                        else if (errorNum == "89998"&& mcol_count == 3 && ifail == 3) {
                                                TextMessage = string.Format("The number of valid cases is zero.");
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                // With four tokens, index 3 is the offending n as
                                                // the routine wrote it, so the value is shown as
                                                // text, not reformatted.
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99998"&& mcol_count == 6 && ifail == 3) {
                                                // Six tokens carry the index, the weight and the
                                                // index again, in that order, for the negative
                                                // weight.
                                                TextMessage = string.Format("On entry, weights[({0})] = {1}.\n Constraint: weights[({2})] >= 0.0.", mcol[3].Value, mcol[4].Value, mcol[5].Value);
                                        }


                                }
                                // This runs for every nonzero ifail, matched or not, so an
                                // unmatched code still yields a warning naming the function and
                                // ifail.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(SelteRia ex)
			{
				    // SelteRia carries its own error number, and that number becomes ifail
				    // unchanged. In g01af it is -4000 for bad array dimensions.
				    ifail=ex.ErrorNumber;
				    string functionName="g01aa";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// Any other exception, including failures to load or call the native
						// routine, is reported with ifail -9000.
						ifail=-9000;
						string functionName="g01aa";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01aa
                // g01ad Frequency distribution (for classified data)

                /// <summary>
                /// g01ad : <b>- Frequency distribution (for classified data)</b>
                ///
                /// <para>
		/// G01AD calculates summary statistics from a frequency distribution such as might be generated by g01ae.
                /// </para>
		/// </summary>
                /// <param name="k">
                ///     Is the total number of intervals in the frequency distribution.
		/// Constraint: k > 1.
		/// </param>
                /// <param name="x">
                ///      must contain the values of the classification variable, in non-decreasing order.
		/// </param>
                /// <param name="ifreq">
                ///       contain the non-negative frequency with which each class interval occurs in the data.
		/// </param>
                /// <param name="xmean">
                ///      the mean value of the terms in the frequency distribution.
                /// </param>
                /// <param name="s2">
                ///      the standard deviation of the terms in the frequency distribution.
                /// </param>
                /// <param name="s3">
                ///      the coefficient of skewness of the terms in the frequency distribution.
                /// </param>
                /// <param name="s4">
                ///      the coefficient of kurtosis of the terms in the frequency distribution.
                /// </param>
                /// <param name="n">
                ///      the total number of terms in the frequency distribution.
                /// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01ad(
                Int32 k,
                double[] x,
                Int32[] ifreq,
                out double xmean,
                out double s2,
                out double s3,
                out double s4,
                out Int32 n,
                out Int32 ifail
                )
                {
                        xmean = 0;
                        s2 = 0;
                        s3 = 0;
                        s4 = 0;
                        n = 0;
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        ifail = 1;

                        Vstring_len = 200;

			// Same 32/64-bit argument order difference as in g01aa: the length comes before ifail
			// on 32-bit and after it on 64-bit.
			if ( IntPtr.Size == 4 )
				G01ADFT32(   ref k, x, ifreq, out xmean, out s2,  out s3, out s4, out n, Vstring, Vstring_len, ref ifail );
			else
				G01ADFT64(   ref k, x, ifreq, out xmean, out s2,  out s3, out s4, out n, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01ad";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Several codes share ifail values across functions. In
                                        // each function the error number and the token count tell
                                        // the cases apart.
                                        if (errorNum == "99996"&& mcol_count == 3 && ifail == 3) {
                                                TextMessage = string.Format("Either ifreq[i] < 0 for some i, or the sum of frequencies is zero.");
                                        }
                                        else if (errorNum == "99997"&& mcol_count == 3 && ifail == 4) {
                                                TextMessage = string.Format("The total frequency is less than 2.");
                                        }
                                        else if (errorNum == "99998"&& mcol_count == 6 && ifail == 2) {
                                                // The six tokens hold the position and the two
                                                // out-of-order neighbouring x values.
                                                TextMessage = string.Format("On entry, I_vardef = {0}, x[(I_vardef - 1)-1] = {1}\nand x[(I_vardef)-1] = {2}.\n Constraint: x[(I_vardef - 1)-1] <= x[(I_vardef)-1].", mcol[3].Value, mcol[4].Value, mcol[5].Value);
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, k = {0}.\n Constraint: k > 1.", mcol[3].Value);
                                        }


                                }
                                // The warning is printed even when TextMessage stayed empty.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(SelteRia ex)
			{
				    // The SelteRia number becomes ifail.
				    ifail=ex.ErrorNumber;
				    string functionName="g01ad";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// All other exceptions map to -9000.
						ifail=-9000;
						string functionName="g01ad";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01ad
                // g01ae Construct frequency distribution from classified data

                /// <summary>
                /// g01ae : <b>- Construct frequency distribution from classified data</b>
                ///
                /// <para>
		/// G01AE constructs a frequency distribution from classified data .
                /// </para>
		/// </summary>
                /// <param name="n">
                /// Is the number of observations in the sample.
		/// Constraint: n >= 1.
		/// </param>
                /// <param name="k">
		///       Is the number of classes in the frequency distribution.
		/// Constraint: k >= 2.
		/// </param>
                /// <param name="x">
		///      contain the set of data to be classified.
		/// </param>
                /// <param name="iclass">
		///      Selects how the class boundaries are chosen; if <c>iclass</c> = 1 the class boundaries are supplied in <c>cb</c>.
		/// </param>
                /// <param name="cb">
		///      If <c>iclass</c> = 1, <c>cb</c> must contain the different class boundaries in ascending sequence.
		/// </param>
                /// <param name="ifreq">
		///      contains the frequency of each class; the frequencies sum to <c>n</c>.
		/// </param>
                /// <param name="xmin">
		///      the smallest acceptable value in the frequency distribution.
		/// </param>
                /// <param name="xmax">
		///      the largest acceptable value in the frequency distribution.
		/// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01ae(
                Int32 n,
                Int32 k,
                double[] x,
                Int32 iclass,
                double[] cb,
                Int32[] ifreq,
                out double xmin,
                out double xmax,
                out Int32 ifail
                )
                {
                        xmin = 0;
                        xmax = 0;
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        ifail = 1;

                        Vstring_len = 200;

			// iclass and cb are passed by reference or as arrays. cb is read by the routine only
			// as its own rules decide.
			if ( IntPtr.Size == 4 )
				G01AEFT32(   ref n, ref k, x, ref iclass, cb, ifreq, out xmin, out xmax, Vstring, Vstring_len, ref ifail );
			else
				G01AEFT64(   ref n, ref k, x, ref iclass, cb, ifreq, out xmin,  out xmax, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01ae";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // The nine tokens carry two boundary positions and values,
                                        // then the positions again for the constraint line.
                                        if (errorNum == "99997"&& mcol_count == 9 && ifail == 3) {
                                                TextMessage = string.Format("On entry, cb[({0})-1] = {1}\nand cb[({2})-1] = {3}.\n Constraint: cb[({4})-1] < cb[({5})-1].", mcol[3].Value, mcol[4].Value, mcol[5].Value, mcol[6].Value, mcol[7].Value, mcol[8].Value);
                                        }
                                        else if (errorNum == "99998"&& mcol_count == 4 && ifail == 2) {
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, k = {0}.\n Constraint: k >= 2.", mcol[3].Value);
                                        }


                                }
                                // Every nonzero ifail produces this warning.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(SelteRia ex)
			{
				    // SelteRia numbers pass through as ifail.
				    ifail=ex.ErrorNumber;
				    string functionName="g01ae";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// Any other failure gives -9000.
						ifail=-9000;
						string functionName="g01ae";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01ae
                // g01af Chi-squared test for 2-way table

                /// <summary>
                /// g01af : <b>- Chi-squared test for 2-way table</b>
                ///
                /// <para>
		/// G01AF  returns the chi-squared statistic and its probability for a two-way frequency table. At the same time,  G01AF  computes expected values for the frequencies and prints an analysis of the chi-squared statistic.
                /// </para>
		/// </summary>
                /// <param name="m">
		///     the number of rows in the two-way frequency table.
		/// Constraint: m > 2.
		/// </param>
                /// <param name="n">
		///     the number of columns in the two-way frequency table.
		/// Constraint: n > 2.
		/// </param>
                /// <param name="nobs">
		///      Is an  m  by  n  array containing the observed frequencies.
		/// </param>
                /// <param name="num">
                ///      supplies the number of the unit on which the output is to be performed.
		/// </param>
                /// <param name="pred">
                ///      receives the expected values for the frequencies.
                /// </param>
                /// <param name="chis">
                ///      Contains the chi-squared statistic.
                /// </param>
                /// <param name="p">
                ///      Contains the significance level or probability.
                /// </param>
                /// <param name="npos">
		///      Contains the total number of positive elements <c>n<sub>ij</sub></c> in the matrix.
		/// </param>
                /// <param name="ndf">
		///       Contains the number of degrees of freedom.
                /// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01af(
                Int32 m,
                Int32 n,
                Int32[,] nobs,
                ref Int32 num,
                double[,] pred,
                out double chis,
                double[] p,
                out Int32 npos,
                out Int32 ndf,
                out Int32 m1,
                out Int32 n1,
                out Int32 ifail
                )
                {
                        chis = 0;
                        npos = 0;
                        ndf = 0;
                        m1 = 0;
                        n1 = 0;
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        Int32 ip;
                        Int32 nr;
                        // pd0, pd1 and pd2 are passed to the routine as leading-dimension
                        // information. pd1 and pd2 both equal m, so nobs and pred are described as
                        // having m rows.
                        int pd0 = 1;
                        int pd1 = m;
                        int pd2 = m;
                        // These dimension checks run when nobs is non-empty or n is not 1. A
                        // failure throws SelteRia -4000, which the catch below turns into
                        // ifail -4000 before any native call.
                        if ((nobs.Length != 0) || (n!=1) ) {
                                if (nobs.GetLength(0) < pd1) {
                                        throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                }
                                if (nobs.GetLength(1) < n) {
                                        throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                }
                                if (pd1 < 0 ) 
                                {
                                        throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension));
                                }
                                if (n < 0 ) 
                                {
                                        throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension));
                                }
                        }
                        // nobs_c is nobs transposed: row-major [m,n] becomes [n,m], so a column of
                        // the table is contiguous in memory, as a column-major native routine
                        // reads it. With m = 3 and n = 4, nobs[2,1] lands in nobs_c[1,2].
                        Int32[,] nobs_c = new Int32[n,pd1];
                        // An empty nobs is left as zeros in nobs_c rather than indexed.
                        if ((nobs.GetLength(0) > 0) && (nobs.GetLength(1) > 0)) {
                                for (ip=0; ip < (pd1); ip++) {
                                        for (nr=0; nr < (n); nr++) {
                                                nobs_c[nr,ip] = nobs[ip,nr];
                                        }
                                }
                        }
                        // These negativity checks come before pred_c is allocated, because a
                        // negative size makes the array constructor throw.
                        if(n<0)
                        {
                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension));
                        }
                        if(pd2<0)
                        {
                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension));
                        }
                        // pred_c has the same transposed [n,m] shape as nobs_c, so the routine
                        // fills it column by column. It is copied back into pred after the call.
                        double[,] pred_c = new double[n,pd2];
                        // As elsewhere, ifail goes in as 1 and comes back with the routine's
                        // result.
                        ifail = 1;

                        Vstring_len = 200;

			// The 32/64-bit variants differ only in where Vstring_len and ifail sit, as in the
			// other methods.
			if ( IntPtr.Size == 4 )
				G01AFFT32(   ref pd0, ref pd1, ref pd2, ref m, ref n, nobs_c, ref num, pred_c, out chis, p, out npos, out ndf, out m1, out n1, Vstring, Vstring_len, ref ifail );
			else
				G01AFFT64(   ref pd0, ref pd1, ref pd2, ref m, ref n, nobs_c, ref num, pred_c, out chis, p, out npos, out ndf, out m1, out n1, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01af";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Three codes here share ifail 1. Only the error number
                                        // and token count separate them.
                                        if (errorNum == "99994"&& mcol_count == 3 && ifail == 1) {
                                                TextMessage = string.Format("The number of rows or columns of nobs is less than 2.");
                                        }
                                        else if (errorNum == "99995"&& mcol_count == 3 && ifail == 2) {
                                                TextMessage = string.Format("At least one frequency is negative, or all frequencies are zero.");
                                        }
                                        else if (errorNum == "99996"&& mcol_count == 5 && ifail == 4) {
                                                // These two messages both come with ifail 4 and five
                                                // tokens. The error number alone decides whether
                                                // pred or nobs is named.
                                                TextMessage = string.Format("On entry, first dimension of array pred = {0} and m = {1}.\n Constraint: first dimension of array pred >= m.", mcol[3].Value, mcol[4].Value);
                                        }
                                        else if (errorNum == "99997"&& mcol_count == 5 && ifail == 4) {
                                                TextMessage = string.Format("On entry, first dimension of array nobs = {0} and m = {1}.\n Constraint: first dimension of array nobs >= m.", mcol[3].Value, mcol[4].Value);
                                        }
                                        else if (errorNum == "99998"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n > 2.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, m = {0}.\n Constraint: m > 2.", mcol[3].Value);
                                        }


                                }
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                                // The copy-back below runs whatever ifail came back. The dimension
                                // checks are repeated before nobs is written to, and if they fail,
                                // -4000 is reported through the catch.
                                if ((nobs.Length != 0) || (n!=1) ) {
                                        if (nobs.GetLength(0) < pd1) {
                                                throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                        }
                                        if (nobs.GetLength(1) < n) {
                                                throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                        }
                                        if (pd1 < 0 ) 
                                        {
                                                throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension));
                                        }
                                        if (n < 0 ) 
                                        {
                                                throw(new SelteRia("Invalid dimension for array nobs : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension));
                                        }
                                }
                                // This reverses the transposition, writing nobs_c[nr,ip] into
                                // nobs[ip,nr]. With m = 3 and n = 4, nobs_c[1,2] goes back to
                                // nobs[2,1].
                                if ((nobs.GetLength(0) > 0 && nobs.GetLength(1) > 0)) {
                                        for (ip =0; ip < (pd1); ip++) {
                                                for (nr =0; nr < (n); nr++) {
                                                        nobs[ip,nr] = nobs_c[nr,ip];
                                                }
                                        }
                                }
                                // pred is validated against pd2 = m rows and n columns before it
                                // is written. pred is never checked before the native call, so an
                                // undersized pred is only reported here, after the routine has
                                // run.
                                if ((pred.Length != 0) || (n!=1) ) {
                                        if (pred.GetLength(0) < pd2) {
                                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                        }
                                        if (pred.GetLength(1) < n) {
                                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension));
                                        }
                                        if (pd2 < 0 ) 
                                        {
                                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension));
                                        }
                                        if (n < 0 ) 
                                        {
                                                throw(new SelteRia("Invalid dimension for array pred : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension));
                                        }
                                }
                                // This transposes pred_c [n,m] back into the caller's [m,n] pred.
                                // An empty pred receives nothing.
                                if ((pred.GetLength(0) > 0 && pred.GetLength(1) > 0)) {
                                        for (ip =0; ip < (pd2); ip++) {
                                                for (nr =0; nr < (n); nr++) {
                                                        pred[ip,nr] = pred_c[nr,ip];
                                                }
                                        }
                                }
                        }
			catch(SelteRia ex)
			{
				    // Dimension failures arrive here with ErrorNumber -4000.
				    ifail=ex.ErrorNumber;
				    string functionName="g01af";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// Other failures, such as an index beyond pred's bounds, give -9000.
						ifail=-9000;
						string functionName="g01af";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01af
                // g01al Summary results for a single sample

                /// <summary>
                /// g01al : <b>- Summary results for a single sample</b>
                ///
                /// <para>
		/// G01AL computes results for a single sample of <c>n</c> observations and returns them in <c>res</c>.
                /// </para>
		/// </summary>
                /// <param name="n">
                ///     Is the number of observations.
		/// Constraint: n >= 5.
		/// </param>
                /// <param name="x">
                ///      the observations.
		/// </param>
                /// <param name="res">
                ///      The results of the calculation.
                /// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01al(
                Int32 n,
                double[] x,
                double[] res,
                out Int32 ifail
                )
                {
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
				Int32[] cen;
				
            // cen is a work array of n elements. A negative n is rejected with SelteRia -8000
            // because new Int32[n] would throw on it.
            if (n<0)
    {
        throw(new SelteRia("The expression n evaluates to a negative value",-8000));
    }
    // With n = 0 the array is empty, and the native routine decides whether n is acceptable, with
    // its own n >= 5 rule.
    cen = new Int32[n];
                        ifail = 1;

                        Vstring_len = 200;

			// Only n, x, the cen work array and res are passed. res must already be sized by the
			// caller for whatever the routine writes.
			if ( IntPtr.Size == 4 )
				G01ALFT32(   ref n, x, cen, res, Vstring, Vstring_len, ref ifail );
			else
				G01ALFT64(   ref n, x, cen, res, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01al";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Only the n constraint has a dedicated message. Every
                                        // other code prints with an empty TextMessage.
                                        if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n >= 5.", mcol[3].Value);
                                        }


                                }
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(SelteRia ex)
			{
				    // SelteRia numbers become ifail. Here that includes -8000 from the
				    // negative n check.
				    ifail=ex.ErrorNumber;
				    string functionName="g01al";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// Other exceptions give -9000.
						ifail=-9000;
						string functionName="g01al";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01al
                // g01am Quantiles of a set of data

                /// <summary>
                /// g01am : <b>- Quantiles of a set of data</b>
                ///
                /// <para>
		/// G01AM  calculates the values of <c>rv</c> at the probabilities given in <c>q</c>.
                /// </para>
		/// </summary>
                /// <param name="n">
				///      Is the number of observations in <c>rv</c>.
				/// Constraint: n > 0.
		/// </param>
                /// <param name="rv">
                ///      the observations.
		/// </param>
                /// <param name="nq">
                ///     Is the number of probability values in <c>q</c>.
		/// Constraint: nq > 0.
		/// </param>
                /// <param name="q">
				///      The probability values, between 0.0 and 1.0 and in ascending order, at which the outputs are requested.
		/// </param>
                /// <param name="qv">
                ///      receives the results for each value in <c>q</c>.
		/// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01am(
                Int32 n,
                double[] rv,
                Int32 nq,
                double[] q,
                double[] qv,
                out Int32 ifail
                )
                {
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        ifail = 1;

                        Vstring_len = 200;

			// qv must be at least nq long. The routine writes one result per entry of q.
			if ( IntPtr.Size == 4 )
				G01AMFT32(   ref n, rv, ref nq, q, qv, Vstring, Vstring_len, ref ifail );
			else
				G01AMFT64(   ref n, rv, ref nq, q, qv, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01am";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Unlike the other functions, the error numbers here are
                                        // small integers equal to ifail, and each is still matched
                                        // together with its token count.
                                        if (errorNum == "1"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n > 0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "2"&& mcol_count == 4 && ifail == 2) {
                                                TextMessage = string.Format("On entry, nq = {0}.\n Constraint: nq > 0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "3"&& mcol_count == 3 && ifail == 3) {
                                                TextMessage = string.Format("On entry, an element of q was less than 0.0 or greater than 1.0.");
                                        }
                                        else if (errorNum == "4"&& mcol_count == 3 && ifail == 4) {
                                                TextMessage = string.Format("On entry, q was not in ascending order.");
                                        }
                                        else if (errorNum == "5"&& mcol_count == 3 && ifail == 5) {
                                                TextMessage = string.Format("Internal error. Please contact NAG .");
                                        }


                                }
                                // Printed for every nonzero ifail.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(SelteRia ex)
			{
				    // SelteRia numbers pass through.
				    ifail=ex.ErrorNumber;
				    string functionName="g01am";
				    PrintManager.Warning(  "\n  Message : " + ex.Message +  "\n   Call to   " + functionName +  " returned with ifail " + ifail + "\n");
			}
			catch(Exception ex)
			{
						// Other exceptions give -9000.
						ifail=-9000;
						string functionName="g01am";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01am
                // g01bj Computes probabilities for the binomial distribution

                /// <summary>
                /// g01bj : <b>- Computes probabilities for the binomial distribution</b>
                ///
                /// <para>
				/// G01BJ  returns the lower tail, upper tail and point probabilities for the binomial distribution.
                /// </para>
		/// </summary>
                /// <param name="n">
				///      the number of trials.
				/// Constraint: n >= 0.
		/// </param>
                /// <param name="p">
				///      the probability parameter of the distribution.
				/// Constraint: 0.0 &lt; p &lt; 1.0.
		/// </param>
                /// <param name="k">
				///      the integer value at which the probabilities are computed.
				/// Constraint: 0 &lt;= k &lt;= n.
		/// </param>
                /// <param name="plek">
				///      the lower tail probability.
		/// </param>
                /// <param name="pgtk">
				///      the upper tail probability.
		/// </param>
                /// <param name="peqk">
				///      the point probability.
		/// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01bj(
                Int32 n,
                double p,
                Int32 k,
                out double plek,
                out double pgtk,
                out double peqk,
                out Int32 ifail
                )
                {
                        plek = 0;
                        pgtk = 0;
                        peqk = 0;
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        ifail = 1;

                        Vstring_len = 200;

			// n, p and k go by reference to the native routine, which also checks their ranges.
			if ( IntPtr.Size == 4 )
				G01BJFT32(   ref n, ref p, ref k, out plek, out pgtk, out peqk, Vstring, Vstring_len, ref ifail );
			else
				G01BJFT64(   ref n, ref p, ref k, out plek, out pgtk, out peqk, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01bj";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Two codes come with ifail 2 and two with ifail 3. The
                                        // error number says which bound of p or k was broken.
                                        if (errorNum == "99996"&& mcol_count == 3 && ifail == 4) {
                                                TextMessage = string.Format("On entry, n is too large to be represented exactly as a double precision\nnumber.");
                                        }
                                        else if (errorNum == "99997"&& mcol_count == 5 && ifail == 3) {
                                                TextMessage = string.Format("On entry, k = {0} and n = {1}.\n Constraint: k <= n.", mcol[3].Value, mcol[4].Value);
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, n = {0}.\n Constraint: n >= 0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99998"&& mcol_count == 4 && ifail == 2) {
                                                TextMessage = string.Format("On entry, p = {0}.\n Constraint: p > 0.0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99993"&& mcol_count == 4 && ifail == 2) {
                                                TextMessage = string.Format("On entry, p = {0}.\n Constraint: p < 1.0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99994"&& mcol_count == 4 && ifail == 3) {
                                                TextMessage = string.Format("On entry, k = {0}.\n Constraint: k >= 0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99995"&& mcol_count == 3 && ifail == 5) {
                                                TextMessage = string.Format("On entry, the variance ( = (np)(1 - p)) exceeds NagMaths.Power(10,6).");
                                        }


                                }
                                // Printed for every nonzero ifail, matched or not.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(Exception ex)
			{
						// Every caught exception is reported as -9000.
						ifail=-9000;
						string functionName="g01bj";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01bj
                // g01bk Computes probabilities for the Poisson distribution

                /// <summary>
                /// g01bk : <b>- Computes probabilities for the Poisson distribution</b>
                ///
                /// <para>
				/// G01BK  returns the lower tail, upper tail and point probabilities for the Poisson Distribution.
                /// </para>
		/// </summary>
                /// <param name="rlamda">
				///      Is the mean of the distribution.
				/// Constraint: 0.0 &lt; rlamda.
		/// </param>
                /// <param name="k">
				///      the integer value at which the probabilities are computed.
				/// Constraint: k >= 0.
		/// </param>
                /// <param name="plek">
				///      the lower tail probability for the Poisson distribution.
		/// </param>
                /// <param name="pgtk">
				///      the upper tail probability for the Poisson distribution.
		/// </param>
                /// <param name="peqk">
				///      the point probability for the Poisson distribution.
		/// </param>
                /// <param name="ifail">
                /// <c>ifail</c> = 0 unless the function detects an error.
                /// </param>
                public static void g01bk(
                double rlamda,
                Int32 k,
                out double plek,
                out double pgtk,
                out double peqk,
                out Int32 ifail
                )
                {
                        plek = 0;
                        pgtk = 0;
                        peqk = 0;
                        ifail = 0;

                
        try{
                        byte[] Vstring = new byte[200];

			Int32 Vstring_len;
                        ifail = 1;

                        Vstring_len = 200;

			// rlamda and k go by reference, with the same 32/64-bit argument order difference as
			// elsewhere.
			if ( IntPtr.Size == 4 )
				G01BKFT32(   ref rlamda, ref k, out plek, out pgtk, out peqk, Vstring, Vstring_len, ref ifail );
			else
				G01BKFT64(   ref rlamda, ref k, out plek, out pgtk, out peqk, Vstring, ref ifail, Vstring_len );
                        if (ifail != 0) {

                                string TextMessage="";
                                string functionName="g01bk";

                                System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
                                String sTemp = asciiEncoding.GetString(Vstring);
                                System.Text.RegularExpressions.MatchCollection mcol = Regex.Matches(sTemp, @"[a-zA-Z0-9---.\+]+");
                                int mcol_count = mcol.Count;
                                if (ifail== - 399) {
                                        TextMessage = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                                }
                                else if ( mcol_count > 2 ) {
                                        string errorNum = mcol[1].Value;
                                        int result  = Int32.Parse(errorNum);
                                        // Each error number is paired with one ifail and a
                                        // four-token layout whose index 3 is the offending value.
                                        if (errorNum == "99998"&& mcol_count == 4 && ifail == 2) {
                                                TextMessage = string.Format("On entry, k = {0}.\n Constraint: k >= 0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99999"&& mcol_count == 4 && ifail == 1) {
                                                TextMessage = string.Format("On entry, rlamda = {0}.\n Constraint: rlamda > 0.0.", mcol[3].Value);
                                        }
                                        else if (errorNum == "99997"&& mcol_count == 4 && ifail == 3) {
                                                TextMessage = string.Format("On entry, rlamda = {0}.\n Constraint: rlamda <= NagMaths.Power(10,6).", mcol[3].Value);
                                        }


                                }
                                // Printed for every nonzero ifail.
                                PrintManager.Warning(  "\n  Message \n"  +TextMessage+   "\n    Call to    " + functionName +  " returned with ifail = " + ifail + "\n");

                                }
                        }
			catch(Exception ex)
			{
						// Every caught exception is reported as -9000.
						ifail=-9000;
						string functionName="g01bk";
						PrintManager.Warning(  "\n  Message : " + ex.Message +       "\n    Call to   " + functionName +        " returned with ifail -9000, execution failed. ");
			}
                } // g01bk
        } // class G01
} // namespace
