using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// This is the 32-bit signature: the int buffer length comes before ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06EBFT")]
        private static extern void C06EBFT32(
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
        /// In the 64-bit signature ifail comes before a long buffer length. The call below must
        /// keep this order.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06EBFT")]
        private static extern void C06EBFT64(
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
       ///  C06EBF computes the inverse of the discrete Fourier transform of a Hermitian sequence of data values.
       /// </summary>
        public static void c06eb(
  double[] x
 , int n
 , out int ifail
)
        {
            // The out parameter is assigned up front, so the catch blocks and early exits always
            // leave a defined value.
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="x">
            ///  x contains the Hermitian sequence in the storage format described in Section 9.3 of 
            ///  the C06 Chapter Introduction. 
            ///  On exit: 
            ///  x[i-1], for i= 1, 2,..., n, contain the original sequence. x[0] is defined to be x[n - 1], and 
            ///  x[n] is defined to be x[1], so that the user can always specify these values. See Section 8. 
            /// </param> 
            /// <param name="n"> 
            ///  The number of data values. 
            ///  Constraint: n >= 2. 
            /// </param>
            

            byte[] errbuf;
            int errbuf_len;
            // The native routine writes error text into this 200-byte buffer, and errbuf_len gives
            // its capacity.
            errbuf = new byte[200];
            errbuf_len = 200;
            try
            {
                // ifail is set to 1 before the call; the native routine writes its status back
                // through the ref parameter.
                ifail = 1;

                // The pointer size picks the library: 4 bytes means a 32-bit process, anything
                // else the 64-bit build.
                if (IntPtr.Size == 4)
                    {
                        C06EBFT32(x, ref  n, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06EBFT64(x, ref  n, errbuf, ref  ifail , errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06eb";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // Unused buffer bytes stay zero and decode to NUL characters, which the token
                    // pattern skips.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // Token 1 is the error code and token 3 the reported value, so the branch
                    // checks depend on exact token counts.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // The licence case is checked first and does not read the buffer.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        // Int32.Parse throws on a non-numeric token, and the general catch turns
                        // that into ifail -9000.
                        var errorCode = match[1].Value; // first numerical element is always error code

                        var errorNumber = Int32.Parse(errorCode);    
                        // Code, token count and ifail must all match. Otherwise errString stays
                        // empty and only ifail is reported.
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

                            // This warning is printed for every nonzero ifail, whether or not a
                            // message was matched.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                // A SelteRia's own number becomes the returned status.
                ifail = e.ErrorNumber;
                string functionName = "c06eb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // -9000 reports any other exception, such as a marshalling or parse failure.
                ifail = -9000;
                string functionName = "c06eb"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
