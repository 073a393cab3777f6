using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// In the 32-bit signature the int buffer length comes before ifail.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06GBFT")]
        private static extern void C06GBFT32(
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
        /// In the 64-bit signature ifail precedes a long buffer length.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06GBFT")]
        private static extern void C06GBFT64(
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
       ///  C06GBF computes the inverse of the discrete Fourier cosine transform of a real sequence of data values.
       /// </summary>
        public static void c06gb(
  double[] x
 , int n
 , out int ifail
)
        {
            // The out parameter is assigned before the try block, so a status is always set.
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="x">
            ///  x[i-1] contains the data values, for i = 1, 2, ..., n. 
            ///  On exit: 
            ///  x[0] is defined to be x[2], and x[n+1] is defined to be x[n-1], and the values x[i-1] 
            ///  contain the original sequence, for i= 1, 2, ..., n. The user can therefore always specify the 
            ///  values stored in x[0] and x[n+1]. See Section 8. 
            /// </param> 
            /// <param name="n"> 
            ///  The number of data values. 
            ///  Constraint: n >= 1. 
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

                // A pointer size of 4 bytes selects the 32-bit library, and any other size the
                // 64-bit one.
                if (IntPtr.Size == 4)
                    {
                        C06GBFT32(x, ref  n, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06GBFT64(x, ref  n, errbuf, ref  ifail , errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06gb";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // Unused zero bytes decode to NUL characters, which the pattern skips.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // Token 1 is the error code and token 3 the value of n.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // The licence case is handled before the buffer is parsed.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        var errorCode = match[1].Value; // first numerical element is always error code

                        // A non-numeric token makes Int32.Parse throw, giving ifail -9000.
                        var errorNumber = Int32.Parse(errorCode);    
                        // Only this one combination of code, count and ifail has a message. Any
                        // other leaves errString empty.
                        if (errorCode == "99999" && count == 4 && ifail == 1)
                        {
                            errString = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", match[3].Value);
                        }  
                    }

                            // This warning is printed for every nonzero ifail.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                // The exception's number becomes ifail.
                ifail = e.ErrorNumber;
                string functionName = "c06gb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // -9000 reports any other exception.
                ifail = -9000;
                string functionName = "c06gb"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
