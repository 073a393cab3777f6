using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// In the 32-bit signature m and n come first and the int buffer length precedes ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06GQFT")]
        private static extern void C06GQFT32(
ref int @m
            ,
ref int @n
            ,
            [In, Out] double[] x
            ,
byte[] errbuf
            , 
int errbuf_len, 
ref int ifail
            );

        /// <summary>
        /// In the 64-bit signature ifail precedes a long buffer length.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06GQFT")]
        private static extern void C06GQFT64(
ref int @m
            ,
ref int @n
            ,
            [In, Out] double[] x
            ,
byte[] errbuf
            ,
ref int ifail
            , 
long errbuf_len
            );
 
       /// <summary>
       ///  C06GQF computes a set of inverses of the discrete Fourier cosine transforms of data values.
       /// </summary>
        public static void c06gq(
  int m
 , int n
 , double[] x
 , out int ifail
)
        {
            // Assigning the out parameter here guarantees a status on every path.
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="m">
            ///  The number of cosine transforms to be computed. 
            ///  Constraint: m>=  1. 
            /// </param>
            /// <param name="n"> 
            ///  The number of data values in each of the m sequences. 
            ///  Constraint: n >= 1. 
            /// </param>
            /// <param name="x"> 
            ///  x contains the m sequences stored in consecutive positions. 
            ///  On exit: 
            ///  x contains the inverse cosine transforms of the m sequences, stored consecutively. 
            /// </param>
            

            byte[] errbuf;
            int errbuf_len;
            // This 200-byte buffer receives the native error text.
            errbuf = new byte[200];
            errbuf_len = 200;
            try
            {
                // ifail is set to 1 before the call; the native routine writes its status back.
                ifail = 1;

                // The pointer size picks the library build, and the two argument orders differ.
                if (IntPtr.Size == 4)
                    {
                        C06GQFT32(ref  m ,  ref  n , x , errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06GQFT64(ref  m ,  ref  n , x , errbuf , ref  ifail , errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06gq";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // Zero bytes decode to NUL characters, which the pattern does not match.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // Token 1 is the error code and token 3 the value of n or m.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // The licence message does not depend on the buffer.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        var errorCode = match[1].Value; // first numerical element is always error code

                        // Int32.Parse throws on a non-numeric token, which leads to ifail -9000.
                        var errorNumber = Int32.Parse(errorCode);    
                        // Code, a token count of 4 and ifail must all match. Otherwise only ifail
                        // is reported.
                        if (errorCode == "99998" && count == 4 && ifail == 2)
                        {
                            errString = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", match[3].Value);
                        }  
                        else if (errorCode == "99999" && count == 4 && ifail == 1)
                        {
                            errString = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", match[3].Value);
                        }  
                    }

                            // This warning is printed for any nonzero ifail.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                // The exception's number is returned as ifail.
                ifail = e.ErrorNumber;
                string functionName = "c06gq";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // -9000 marks any other exception.
                ifail = -9000;
                string functionName = "c06gq"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
