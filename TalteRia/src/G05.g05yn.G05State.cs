using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{
    /// <summary>
    /// Chapter G05 Random Number Generators - Generic Scalar/Vector/Matrix/Time Series Generators
    /// </summary>
    public static partial class G05
    {
        /// <summary>
        /// g05yn sets up reference vector for initialising a quasi-random number generator, ready for
        ///	initialisation with g05ym or g05yl.
        /// </summary>
        ///
        /// <param name="genid">
        ///	Identifies which generator the reference vector is to calculate sequences for.
        /// </param>
        /// <param name="stype">
        ///	Type of seeds for other dimensions to be generated.
        /// </param>
        /// <param name="idim">
        ///	Dimension of seed to be generated.
        /// </param> 
        /// <param name="iref">
        ///	On entry: initial seed of state.
        ///	On exit: the reference vector, seeds.
        /// </param> 
        /// <param name="iskip">
        ///	Number of initial quasi-random values to be skipped.
        /// </param> 
        /// <param name="nsdigi">
        ///	The number of significant digits in the initial seed, iref(1).
        /// </param> 
        /// <param name="g05state">
        ///	State information of pseudorandom number generator G05.<see cref="G05.G05State"/>
        ///	  Object of state information contains a members, Warning, Message. 
        ///    Warning  - Warning message logger.
        ///    Message  - Message logger, for this function no messages are logged.
        ///         
        /// </param>           
        /// <param name="ifail">
        ///
        ///	<c>ifail</c> = 0, unless the method detects an error (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).
        ///	  Warning messages are output using <strong>Warning</strong> of <strong>g05state</strong>.
        ///	  Note that users should not alter the reference <strong>g05state.Warning</strong> made during initialisation.
        ///	  Changing these will prevent messages being logged correctly.
        ///
        /// <summary>
        /// 	 <c>ifail</c> = 0
        ///   <para> 
        /// 	  On exit, vector iref contains the reference vector, required later for subsequent calls to g05ym or
        ///	 g05yl.
        ///   </para>
        /// </summary>
        /// </param>
        ///
        /// <exception cref="SelteRia">
        /// <code> ifail</code> = 1
        ///	<para>
        /// On entry, stype &lt; 0,
        /// or stype &gt; 3.
        ///</para>
        /// <code> ifail</code> = 10
        ///	<para>
        /// On entry, genid &lt; 1,
        /// or genid &gt; 3.
        ///</para>
        /// <code> ifail</code> = 2
        ///	<para>
        /// On entry, idim &lt; 1,
        /// or idim &gt; 32.
        ///  </para>
        /// <code> ifail</code> = 4
        ///	<para>
        ///	The dimension of the array iref must be larger.
        /// </para>
        /// <code> ifail</code> = 5
        ///	<para>
        /// On entry, iskip &lt; 0, or
        /// iskip &gt; NagMaths.Power(2,30).</para>
        /// <code> ifail</code> = 7
        ///	<para>
        ///	On entry, the state vector has been corrupted or not initialized.
        ///	</para>
        /// <code> ifail</code> = 8
        ///	<para>
        ///	On entry, the state vector has been corrupted or not initialized.
        ///	</para>
        /// <code> ifail</code> = -999
        ///	<para>
        ///	Dynamic memory allocation failed, see the additional information variable for more information.
        ///	</para>
        /// </exception>
        ///
        /// <seealso cref="G05.G05State"/>
        /// <seealso cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</seealso>
        public static void g05yn(int genid, int stype, int idim, int[] iref, int iskip, int nsdigi, G05.G05State g05state, out int ifail)
        {
            ifail = 0;

            try
            {
                byte[] errbuf = new byte[200];

                int errbuf_len = 200;

                // The state array is passed straight to the native call, which reads and may
                // update it in place, so this object's generator state advances with the call.
                int[] state = g05state.state;
                // state0 is read here but not used afterwards; the native routine checks the state
                // itself and reports a corrupted or uninitialised vector as ifail 7 or 8.
                int state0 = state[0];

                // The native side is told the real length of iref, so a too-short array comes back
                // as ifail 4 rather than an overrun; the required length is 32 * idim + 7, for
                // example 71 when idim is 2.
                int liref = iref.GetLength(0);
                // lstate is taken from the same array that is passed in, so the length and the
                // buffer always agree.
                int lstate = g05state.state.Length;

                // ifail goes in as 1 so that the native routine reports errors back through ifail
                // and the errbuf text rather than halting; the value it leaves there decides
                // everything below.
                ifail = 1;
#region CheckDLL
                // A 4-byte pointer means a 32-bit process. The two entry points take the buffer
                // length in different places, after errbuf on 32-bit and after ifail on 64-bit, so
                // the argument order here must match each declaration exactly.
                if (IntPtr.Size == 4)
                  G05YNFT32(ref genid, ref stype, ref idim, iref, ref liref, ref iskip, ref nsdigi, g05state.state, ref lstate, errbuf, errbuf_len, ref ifail);
                else
                  G05YNFT64(ref genid, ref stype, ref idim, iref, ref liref, ref iskip, ref nsdigi, g05state.state, ref lstate, errbuf, ref ifail, errbuf_len);
#endregion
#region CheckErrors

                // -1 is left out here, so it produces no warning in this method, unlike the G07
                // wrappers, which react to every nonzero code.
                if (ifail != 0 && ifail != -1)
                {
                    string message = ""; 
                    string methodname = "g05yn";

                    //Convert and Check Error buffer 
                    System.Text.ASCIIEncoding asci = new System.Text.ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, trailing zero bytes included; the
                    // regular expression below ignores them because they match no token.
                    string errormessage = asci.GetString(errbuf);

                    // Parse buffer  for error descriptions 

                    MatchCollection matchcollection = Regex.Matches(errormessage, "[a-zA-Z0-9---.\\+]+");

                    // The branches below pick fields by position: token 1 is the error number, and
                    // tokens 3 and 4 are the offending value and its bound. The expected count
                    // differs by error, so a buffer with an unexpected shape gives an empty
                    // message, not an exception.
                    int count = matchcollection.Count;

                    // -399 is checked before the buffer is parsed, so this message does not depend
                    // on what the buffer holds.
                    if (ifail == -399)
                    {
                        message = String.Format("Licence Key not found :\n {0}","The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (count > 2)
                    {
                    // Add each message details to exception error message

                        String number = matchcollection[1].Value;
                        // error_number is never used, but Int32.Parse throws if token 1 is not an
                        // integer; the general catch below then reports -9000 instead of the
                        // native code.
                        int error_number = Int32.Parse(number);

                        // Each branch needs the token, the token count and ifail to agree, so a
                        // buffer left over from a different error cannot produce a misleading
                        // message.
                        if(number == "10" && count == 5 && ifail == 10)
                          message = String.Format("On entry, genid = {0}.\n", matchcollection[3].Value) + String.Format(" Constraint: 1 <= genid <= {0}.", matchcollection[4].Value);
                        else if(number == "1" && count == 4 && ifail == 1)
                          message = String.Format("On entry, stype = {0}.\n", matchcollection[3].Value) + " Constraint: 0 <= stype <= 3.";
                        else if(number == "2" && count == 5 && ifail == 2)
                          message = String.Format("On entry, idim = {0}.\n", matchcollection[3].Value) + String.Format(" Constraint: 1 <= idim <= {0}.", matchcollection[4].Value);
                        else if(number == "4" && count == 4 && ifail == 4)
                          message = String.Format("On entry, dimension of array iref = {0}.\n", matchcollection[3].Value) + " Constraint: dimension of array iref >= 32* idim + 7.";
                        else if(number == "5" && count == 4 && ifail == 5)
                          message = String.Format("On entry, iskip = {0}.\n", matchcollection[3].Value) + " Constraint: 0 <= iskip <= NagMaths.Power(2,30).";
                        else if(number == "7" && count == 3 && ifail == 7)
                          message = "On entry, state vector has been corrupted or not initialized.";
                        else if(number == "8" && count == 3 && ifail == 8)
                          message = "On entry, state vector has been corrupted or not initialized.";
                        else if(number == "-999" && count == 3 && ifail == -999)
                          message = "Dynamic memory allocation failed.";
                    }

                    // The warning goes through the logger held by g05state and not through
                    // PrintManager.Warning directly, so the logger in place when the state was
                    // built, or set later through Warning, is the one used.
                    PrintManager.MessageLogger warning = g05state.Warning;
                    warning("\n  Message " + "\n"+message+"\n" + "    Call to    " + methodname + " returned with ifail = " + ifail + "\n");
                }
#endregion
            }
            catch (SelteRia exception)
            {
                // A SelteRia keeps its own error number in place of the native ifail.
                ifail = exception.ErrorNumber;
                string methodname = "g05yn";

                PrintManager.MessageLogger warning = g05state.Warning;
                warning("\n  Message : " + exception.Message + "\n" + "   Call to   " + methodname + " returned with ifail " + ifail + "\n");
            }
            catch (Exception exception)
            {
                // -9000 marks a managed failure, such as a missing native DLL or a parse error, as
                // distinct from any code the native library returns.
                ifail = -9000;
                string methodname = "g05yn";

                PrintManager.MessageLogger warning = g05state.Warning;
                warning("\n  Message : " + exception.Message + "\n" + "    Call to   " + methodname + " returned with ifail -9000, execution failed. ");
            }
        }

        #region Definition of G05State
        /// <summary>
        /// G05 state information class.
        /// </summary>
        public class G05State
        {
           /// <summary>
           /// Stays null until g05kf or g05kg fills it; g05yn reads its length, so a state whose
           /// initialisation failed makes g05yn report -9000 through the general catch.
           /// </summary>
           internal int[] state;
           PrintManager.MessageLogger mlogger;
           /// <summary>
           /// This field is static, so every G05State shares one warning logger: building any new
           /// state, or setting Warning on any instance, changes where all instances log.
           /// </summary>
           static PrintManager.MessageLogger warning;

           /// <summary>
           ///  <c>Initialise</c>
           /// </summary>
           /// 
           /// <param name="genid"></param>
           /// 
           /// 
           /// <param name="subid"></param>
           /// 
           /// 
           /// <param name="seed"></param>
           /// 
           /// 
           /// <param name="ifail"></param>   
           /// 
           ///
           /// 	<list type="table">
           ///	<listheader>
           ///	<term><paramref name="ifail"/></term>
           ///	<description>: 0, unless the method detects an error (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).</description> </listheader>
           ///	<description> Warning messages are output using PrintManager.Warning. Note that users should not alter the reference PrintManager.Warning before calling any functions in the TalteRia for .NET. Changing this will prevent messages being logged correctly by that library method.</description>
           ///	</list>
           /// 
           /// <exception cref="SelteRia">
           /// Reason Code Number ifail value
           ///	<para>
           ///	1 -999
           /// The initialisation call failed due to a lack of memory.
           /// Try reducing the number of concurrent g05 objects.
          ///</para>
           ///	<para>
           ///	2 -1999
           /// Initialisation failed because the quasi-random base generator could not be initialized.
           /// This is an unexpected error and needs to be reported (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).
          ///</para>
           ///	<para>
           ///	3 1 
           /// On entry, <code>genid &lt; 1 or genid &gt; 7.</code>
          ///</para>
           ///	<para>
           ///	4 4
           /// On entry, <code>subid &lt; k or subid &gt; 3</code> 
           /// for random number generators whose subid is initialised by a call to g05kf:
           /// <code>if genid = 5,  k = 1;   otherwise k = 0</code>
          ///</para>
           ///	<para>
           ///	5 2
           /// On entry, <code>seed[0]&lt;0, or, if genid=1 and subid=0, seed[0]&lt;=0</code>.
          ///</para>
           /// </exception>
            public G05State(int genid,int subid,int[] seed, out int ifail)
            {
               // This resets the shared warning logger for every existing instance as well as this
               // one.
               G05State.warning=PrintManager.Warning;
               
               mlogger=PrintManager.Message;
               
               // The state array is allocated and filled by g05kf through ref, and ifail comes
               // back from that same call.
               g05kf(genid,subid,seed,ref state,out ifail);      
            }
            /// <summary>
            ///  <c>Initialise</c>
            /// </summary>
            /// 
            /// <param name="genid"></param>
            /// 
            /// 
            /// <param name="subid"></param>
            /// 
            /// 
            /// <param name="ifail"></param>   
            /// 
            ///
            ///	<list type="table">
            ///	<listheader>
            ///	<term><paramref name="ifail"/></term>
            ///	<description>: 0, unless the method detects an error (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).</description> </listheader>
            ///	<description> Warning messages are output using PrintManager.Warning. Note that users should not alter the reference PrintManager.Warning before calling any functions in the TalteRia for .NET. Changing this will prevent messages being logged correctly by that library method.</description>
            ///	</list>
            /// 
            /// <exception cref="SelteRia">
            /// Error Number ifail value
            ///	<para>
            ///	<para>
            ///	1 -999
            /// The initialisation call failed due to a lack of memory.
            /// Try reducing the number of concurrent g05 objects.
          ///</para>
            ///	<para>
            ///	2 -1999
            /// Initialisation failed because the quasi-random base generator 
            /// could not be initialized.
            /// This is an unexpected error and needs to be reported 
            /// (see <see cref="Overview#ErrorHandling">Error Handling in TalteRia for .NET</see>).
          ///</para>
            ///	<para>
            ///	3 1 
            /// On entry, <code>genid &lt; 1 or genid &gt; 7.</code>
            /// On entry, <code>subid &lt; k or subid &gt; 3</code> 
            /// for random number generators whose subid is initialised by a call to g05kf:
            /// <code>if genid = 5,  k = 1;   otherwise k = 0</code>
          ///</para>
            /// </exception>
            public G05State(int genid,int subid, out int ifail)
            {
               G05State.warning = PrintManager.Warning;
               mlogger          = PrintManager.Message;
               
               // Same as the seeded constructor, but g05kg sets up the state without a
               // caller-supplied seed.
               g05kg(genid,subid,ref state,out ifail);
            }
            #endregion

            #region Properties definition   
            /// <summary>
            /// property :    <c>Message</c>       
            ///   <para>Message reports to operational instructions and other information.  </para>
            /// <seealso cref="PrintManager.MessageLogger"/>
            /// </summary>
            public  PrintManager.MessageLogger Message
            {
                 get 
                 {
                     return mlogger;
                 }
                 set
                 {
                     mlogger = value;
                 }
            }   

            /// <summary>
            /// property :    <c>Warning</c> 
            ///   <para>
            /// Warning messages are output using the delegate method <c>Warning</c> from the <c>PrintManager</c> class.
            ///Any warnings and messages returned by methods that use this object/class will have been logged based on the method that was active at the time the message was output.
            ///Changing the <c>PrintManager.Warning</c> after the object is created will result in this method no longer accessing the correct <c>Warning</c> delegate.
            /// See the introduction to AB in the TalteRia for .NET documentation for information on methods for printing.
            ///</para>   
            /// <seealso cref="PrintManager.MessageLogger"/>
            /// <seealso cref="TalteRia.PrintManager"/>
            /// </summary>
            public  PrintManager.MessageLogger Warning
            {
                 get 
                 {
                     return warning;
                 }
                 // Setting this on one instance redirects warnings for all instances, because the
                 // field behind it is static.
                 set
                 {
                     warning = value;
                 }
            }
            #endregion
         }
    }
}
