using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;


namespace TalteRia
{
    /// <summary>
    /// Univariate Estimation.
    /// </summary>
    public static class G07
    {
        [DllImportAttribute("DTW3A02DA.dll", EntryPoint = "G07GAFT")]
        private static extern void G07GAFT32(ref int n, ref int p, [InAttribute] double[] y, ref double mean, ref double var, [OutAttribute] int[] iout, out int niout, ref int ldiff, [OutAttribute] double[] diff, [OutAttribute] double[] llamb, ref double tol, ref int maxit, ref double initr, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImportAttribute("DTW6402DA.dll", EntryPoint = "G07GAFT")]
        private static extern void G07GAFT64(ref int n, ref int p, [InAttribute] double[] y, ref double mean, ref double var, [OutAttribute] int[] iout, out int niout, ref int ldiff, [OutAttribute] double[] diff, [OutAttribute] double[] llamb, ref double tol, ref int maxit, ref double initr, byte[] errbuf, ref int ifail, long errbuf_len);

        [DllImportAttribute("DTW3A02DA.dll", EntryPoint = "G07GBFT")]
        private static extern bool G07GBFT32(ref int n, ref double e, ref double var1, ref double var2, out double x, out double lx, out double ux, ref int mncall, ref int niter, byte[] errbuf, int errbuf_len, ref int ifail);

        [DllImportAttribute("DTW6402DA.dll", EntryPoint = "G07GBFT")]
        private static extern bool G07GBFT64(ref int n, ref double e, ref double var1, ref double var2, out double x, out double lx, out double ux, ref int mncall, ref int niter, byte[] errbuf, ref int ifail, long errbuf_len);

        /// <summary>
        /// g07ga box-Cox family transformation estimating equations.
        /// </summary>
        ///
        /// <param name="n">
        ///  The number, <c>n</c>, of observations in the sample.
        /// <par>
        ///	<em>Constraint</em>: <c>n&gt;=3</c>. 
        /// </par>
        /// </param>
        /// <param name="p">
        ///	The number of regression parameters.
        ///  <par>
        ///	 <em>Constraint</em>: <c>1&lt;= p &lt;=n-2</c>.
        ///  </par> 
        /// </param> 
        /// <param name="y">
        ///	The data set.
        /// </param> 
        /// <param name="mean">
        /// The mean, <c>mean</c>, of the data set.
        /// </param> 
        /// <param name="var">
        /// The variance, <c>var</c>, of the data set.
        /// </param> 
        /// <param name="ldiff">
        ///	<c>ldiff0</c> or <c>(0-ldiff0)*(p+3)/2</c>, 
        /// where <c>ldiff0</c> is the largest number of function evaluations allowed each time the best estimate of the minimum is changed from the current estimate. 
        /// <par>
        /// If the algorithm is to determine these values, set <c>ldiff</c> to zero.
        /// </par>
        /// </param> 
        /// <param name="iout">
        ///	Reports general messages about the estimation and number of iterations.
        /// </param>  
        /// <param name="diff">
        /// Reports warnings about the required accuracy of the result
        /// or about reaching the boundary. The first value is with respect to the boundary, and the second value indicates the relative difference between the two lowest estimates of the net effect <c>lambda</c>
        /// <par>
        /// If the boundary is reached the first value will be zero and the second value will be set to the relative difference required.
        /// Additional checking can be determined from the values of <c>lb, ub</c> output in <c>llamb</c>.
        /// </par></param>
        /// <param name="llamb">
        ///	On entry: <c>llamb</c> holds initial estimations of the net effect, <c>lambda</c>.  On exit <c>llamb</c> holds the best lower and upper bounds for the estimate of <c>lambda</c> and then the best estimate of the net effect, <c>lambda</c>.
        /// </param> 
        /// <param name="ifail">
        /// <code>ifail</code> = 0, unless the method detects an error (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).
        ///<par>
        /// <code>ifail</code> = 0
        ///	The method completed its calculations successfully, niout gives the reason for termination, see diff for details of accuracy of results.</par>
        /// <code>ifail</code> = 1
        ///	On entry, <code>n</code> &lt; 3.
        /// <code>ifail</code> = 2
        ///	On entry, <code>p</code> &lt; 1, or<code>p</code> &gt;  <code>n</code>-2.
        /// </param>
        ///
        /// <exception cref="SelteRia">
        ///	ifail= 1
        ///	<par>
        ///	On entry, <code>n</code> &lt; 3.
        ///	</par>
        ///	ifail= 2
        ///	<par>
        /// On entry, <code>p</code> &lt; 1, or
        /// <code>p</code> &gt; n - 2.
        ///	</par>
        /// </exception>
        public static void g07ga(int n, int p, double[] y, double mean, double var, int[] iout, out int niout, int ldiff, double[] diff, double[] llamb, out int ifail)
        {
            niout = 0;		
            ifail = 0;
            
            try
            {
                byte[] errbuf = new byte[200];
                
                int errbuf_len = 200;
                
                // tol, maxit and initr are sent as zero; the public method gives no way to set
                // them, so every call passes the same values.
                double tol= 0.0;
                int maxit = 0;
                double initr = 0.0;

                #region CheckDLL
                // Starting ifail at 1 tells the native routine to return errors through ifail and
                // errbuf instead of halting the process.
                ifail = 1;
                // The 32-bit and 64-bit entry points differ in where errbuf_len appears and in its
                // type, int versus long, so each call must match its own declaration.
                if(IntPtr.Size == 4)
                G07GAFT32(ref n, ref p, y, ref mean, ref var, iout, out niout, ref ldiff, diff, llamb, ref tol, ref maxit, ref initr, errbuf, errbuf_len, ref ifail);
                else
                G07GAFT64(ref n, ref p, y, ref mean, ref var, iout, out niout, ref ldiff, diff, llamb, ref tol, ref maxit, ref initr, errbuf, ref ifail, errbuf_len);
                #endregion
                #region CheckErrors
                
                // Unlike g05yn, any nonzero ifail, -1 included, is logged here.
                if (ifail != 0)
                {
                    string message = ""; 
                    string methodname = "g07ga";
                    
                    //Convert and Check Error buffer 
                    System.Text.ASCIIEncoding asci = new System.Text.ASCIIEncoding();
                    string errormessage = asci.GetString(errbuf);
                    
                    // Parse buffer  for error descriptions 
                    
                    MatchCollection matchcollection = Regex.Matches(errormessage, "[a-zA-Z0-9---.\\+]+");
                    
                    int count = matchcollection.Count;
                    
                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n {0}","The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (count > 2)
                    {
                        // Add each message details to exception error message

                        String number = matchcollection[1].Value;
                        // The parsed value is unused, but a non-numeric token makes this throw,
                        // and the general catch then reports -9000.
                        int error_number = Int32.Parse(number);
                        
                        // Error 1 carries one value, n, so four tokens are expected. Error 2
                        // carries p and n, so five are expected, with p at index 3 and n at index
                        // 4.
                        if(number == "1" && count == 4 && ifail == 1)
                        message = String.Format("On entry, n = {0}.\n", matchcollection[3].Value) + " Constraint: n >= 3.";
                        else if(number == "2" && count == 5 && ifail == 2)
                        message = String.Format("On entry, p = {0} and ", matchcollection[3].Value)+
                        String.Format("n = {0}.\n", matchcollection[4].Value)+" Constraint: 1 <= p <= n - 2.";
                    }
                    
                    // This method logs through the global PrintManager.Warning, so a logger
                    // replaced at run time takes effect here at once, unlike g05yn, which uses the
                    // logger stored in its state object.
                    PrintManager.Warning("\n  Message " + "\n"+message+"\n" + "    Call to    " + methodname + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (SelteRia exception)
            {
                ifail = exception.ErrorNumber;
                string methodname = "g07ga";
                
                PrintManager.Warning("\n  Message : " + exception.Message + "\n" + "   Call to   " + methodname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string methodname = "g07ga";
                
                PrintManager.Warning("\n  Message : " + exception.Message + "\n" + "    Call to   " + methodname + " returned with ifail -9000, execution failed. ");
            }
        }
        /// <summary>
        /// g07gb Net effect from variance estimates
        /// </summary>
        ///
        /// <param name="n">
        /// The length of data set.
        ///	<par>
        /// <code>n</code> =   <em>Constraint</em>: <code>n</code> &gt;=3. 
        /// </par> 
        /// </param> 
        /// <param name="e">
        /// An estimate of the net effect <c>lambda</c>.
        /// </param> 
        /// <param name="var1">
        /// The variance of the untransformed data.
        /// </param> 
        /// <param name="var2">
        /// The variance of the data after a Box-Cox transformation using lambda=e.
        /// </param> 
        /// <param name="x">
        /// An improved estimate of the net effect <c>lambda</c>.
        /// </param> 
        /// <param name="lx">
        /// A lower bound for the estimate of <c>lambda</c>.
        /// </param> 
        /// <param name="ux">
        /// An upper bound for the estimate of <c>lambda</c>.
        /// </param> 
        /// <param name="ifail">
        /// <code>ifail</code> = 0, unless the method detects an error (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).
        ///<par>
        /// <code>ifail</code> = 0
        ///	The method completed its calculations successfully.</par>
        /// <code>ifail</code> = 1
        ///	On entry, <code>n</code> &lt; 3.
        /// <code>ifail</code> = 3
        ///	On entry, <code>var1</code> &lt;= 0.0.
        /// <code>ifail</code> = 4
        ///	On entry, <code>var2</code> &lt;= 0.0.
        /// <code>ifail</code> = 41
        ///	On entry, <code>var1</code> &lt;= <code>var2</code>.
       /// 
        /// </param>
        ///
        /// <exception cref="SelteRia">
        /// <code>ifail</code> = 1
        ///	<par>On entry, <c>n&lt; 3</c></par>
        /// <code> ifail</code> = 3
        ///	<par>On entry, <c>var1 &lt;= 0.0</c></par>
        /// <code> ifail</code> = 4
        ///	<par>On entry, <c>var2 &lt;= 0.0</c></par>
        /// <code> ifail</code> = 41
        ///	<par>On entry, <c>var1 &lt;= var2</c></par>
        /// </exception>
        public static bool g07gb(int n, double e, double var1, double var2, out double x, out double lx, out double ux, out int ifail)
        {
#region CheckDLL IntermediateFunction
            // The outputs are set up front so the method returns false and zeros if the native
            // call never runs or throws.
            bool igg07 = false;
            x = 0.0;
            lx = 0.0;
            ux = 0.0;
#endregion
            ifail = 0;
            
            // errbuf and the counters are declared outside the try so the catch and the final
            // return can see them.
            byte[] errbuf = null;
            int errbuf_len = 0;
            
            // mncall and niter go in as zero and are never exposed by the public method.
            int mncall = 0;
            int niter = 0;
            try
            {
                errbuf = new byte[200];
                
                errbuf_len = 200;
                
                mncall = 0;
                niter = 0;
                
                #region CheckDLL
                ifail = 1;
                // The 32-bit and 64-bit entry points place the buffer length differently, so each
                // call must follow its own declaration.
                if(IntPtr.Size == 4)
                igg07=G07GBFT32(ref n, ref e, ref var1, ref var2, out x, out lx, out ux, ref mncall, ref niter, errbuf, errbuf_len, ref ifail);
                else
                igg07 = G07GBFT64(ref n, ref e, ref var1, ref var2, out x, out lx, out ux, ref mncall, ref niter, errbuf, ref ifail, errbuf_len);
                #endregion
                #region CheckErrors
                
                if (ifail != 0)
                {
                    string message = ""; 
                    string methodname = "g07gb";
                    
                    //Convert and Check Error buffer 
                    System.Text.ASCIIEncoding asci = new System.Text.ASCIIEncoding();
                    string errormessage = asci.GetString(errbuf);
                    
                    // Parse buffer  for error descriptions 
                    
                    MatchCollection matchcollection = Regex.Matches(errormessage, "[a-zA-Z0-9---.\\+]+");
                    
                    int count = matchcollection.Count;
                    
                    // Checked first, so the licence message does not depend on the buffer
                    // contents.
                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n {0}","The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (count > 2)
                    {
                        // Add each message details to exception error message

                        String number = matchcollection[1].Value;
                        // The value is unused, but a non-numeric token throws and the general
                        // catch turns the result into -9000.
                        int error_number = Int32.Parse(number);
                        
                        if(number == "1" && count == 4 && ifail == 1)
                        message = String.Format("On entry, n = {0}.\n", matchcollection[3].Value) + " Constraint: n >= 3.";
                        else if(number == "3" && count == 4 && ifail == 3)
                        message = String.Format("On entry, var1 = {0}.\n", matchcollection[3].Value)+
                        " Constraint: var1 > 0.0.";
                        else if(number == "4" && count == 4 && ifail == 4)
                        message = String.Format("On entry, var2 = {0}.\n", matchcollection[3].Value)+
                        " Constraint: var2 > 0.0.";
                        else if(number == "41" && count == 5 && ifail == 41)
                        message = String.Format("On entry, var1 = {0},\n", matchcollection[3].Value)+
                        String.Format(" var2 = {0}.\n", matchcollection[4].Value)+" Constraint: var2 < var1.";
                    }
                    
                    PrintManager.Warning("\n  Message " + "\n"+message+"\n" + "    Call to    " + methodname + " returned with ifail = " + ifail + "\n");
                }
                #endregion
            }
            catch (Exception exception)
            {
                ifail = -9000;
                string methodname = "g07gb";
                
                PrintManager.Warning("\n  Message : " + exception.Message + "\n" + "    Call to   " + methodname + " returned with ifail -9000, execution failed. ");
            }
            

            // A false or partial result is still returned when ifail is nonzero, so callers must
            // check ifail rather than rely on this value alone.
            return igg07;
        }
    }
}
