using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// The 32-bit import passes the buffer length as an int straight after the buffer, and
        /// ifail comes last.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06EAFT")]
        private static extern void C06EAFT32(
            [In, Out] double[] x
            ,
ref int @n
            ,
byte[] errbuf
            , 
int errbuf_len, 
ref int ifail
            );

        /// <summary>
        /// The 64-bit import passes ifail before the buffer length, and the length is a long, so
        /// the argument order differs from the 32-bit import.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06EAFT")]
        private static extern void C06EAFT64(
            [In, Out] double[] x
            ,
ref int @n
            ,
byte[] errbuf
            ,
ref int ifail
            , 
long errbuf_len
            );
 
       /// <summary>
       ///  C06EAF computes the discrete Fourier transform of a real sequence of data values.
       /// </summary>
        public static void c06ea(
  double[] x
 , int n
 , out int ifail
)
        {
            // The out parameter has to be assigned before the try block, so every exit path leaves
            // a defined value.
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="x">
            ///  x[i], for i = 0, 1, ..., n-1 contains the original data values. x[n] is defined to be x[0], and 
            ///  x[n+1] is defined to be x[1], so that the user can always specify these values. See Section 
            ///  8. 
            ///  On exit: 
            ///  x contains the discrete Fourier transform in Hermitian form. 
            ///  See Section 9.3 of the C06 Chapter Introduction for further information regarding the organisation 
            ///  of the components. 
            /// </param> 
            /// <param name="n"> 
            ///  n, the number of data values. 
            ///  Constraint: n >= 2. 
            /// </param>
            

            byte[] errbuf;
            int errbuf_len;
            // The native routine writes its error text into this 200-byte buffer, and errbuf_len
            // tells it how much room there is.
            errbuf = new byte[200];
            errbuf_len = 200;
            try
            {
                // ifail is set to 1 before the call, so the native side receives a set value on
                // entry and writes its status back through the ref parameter.
                ifail = 1;

                // A pointer size of 4 bytes means the process is 32-bit, so the 32-bit library is
                // loaded; any other size selects the 64-bit library.
                if (IntPtr.Size == 4)
                    {
                        C06EAFT32(x, ref  n, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06EAFT64(x, ref  n, errbuf, ref  ifail , errbuf_len);
                    }

                // A nonzero ifail is the only sign of failure, so the buffer is parsed only in
                // that case.
                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06ea";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // Bytes the native side never wrote stay zero and decode to NUL characters,
                    // which the pattern below does not match.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // The pattern splits the message into tokens. Index 1 holds the error code and
                    // index 3 the offending value, so the fixed counts checked below (3 or 4)
                    // depend on this layout.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // -399 is handled before the buffer is parsed, so the licence message appears
                    // whatever the buffer holds.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        // Int32.Parse throws if the second token is not numeric; the general catch
                        // then reports the call as failed with ifail -9000.
                        var errorCode = match[1].Value; // first numerical element is always error code

                        var errorNumber = Int32.Parse(errorCode);    
                        // Each message needs the code, the token count and ifail to agree. If any
                        // of them differs, errString stays empty and the warning still prints with
                        // the raw ifail.
                        if (errorCode == "99996" && count == 3 && ifail == 4)
                        {
                            errString = string.Format("An internal error has occurred in this method .\n Check the method call and any array sizes.\n If the call is correct then please contact NAG for assistance.");
                        }  
                        else if (errorCode == "99997" && count == 4 && ifail == 2)
                        {
                            errString = string.Format("n has more than 20 prime factors.\n n = {0}.", match[3].Value);
                        }  
                        else if (errorCode == "99998" && count == 4 && ifail == 1)
                        {
                            errString = string.Format("At least one of the prime factors of n is greater than 19.\n n = {0}.", match[3].Value);
                        }  
                        else if (errorCode == "99999" && count == 4 && ifail == 3)
                        {
                            errString = string.Format("On entry, n = {0}.\n Constraint: n > 1.", match[3].Value);
                        }  
                    }

                            // The warning is printed for every nonzero ifail, even when no
                            // specific message was matched.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                // A SelteRia supplies its own status number, which the caller receives as
                // ifail.
                ifail = e.ErrorNumber;
                string functionName = "c06ea";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // -9000 marks any other failure, such as a marshalling error or a parse error from
                // the block above.
                ifail = -9000;
                string functionName = "c06ea"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
