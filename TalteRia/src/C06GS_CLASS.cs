using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// x is marked In only, while u and v are marked Out only, so they are marshalled back and
        /// not sent in.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06GSFT")]
        private static extern void C06GSFT32(
ref int @m
            ,
ref int @n
            ,
            [In] double[] x
            ,
            [Out] double[] u
            ,
            [Out] double[] v
            ,
byte[] errbuf
            , 
int errbuf_len, 
ref int ifail
            );

        /// <summary>
        /// The 64-bit signature has the same direction attributes, with ifail before a long buffer
        /// length.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06GSFT")]
        private static extern void C06GSFT64(
ref int @m
            ,
ref int @n
            ,
            [In] double[] x
            ,
            [Out] double[] u
            ,
            [Out] double[] v
            ,
byte[] errbuf
            ,
ref int ifail
            , 
long errbuf_len
            );
 
       /// <summary>
       ///  C06GSF converts a number of sine transforms of real data values into Fourier cosine transforms 
       ///         of real-symmetric data values.
       /// </summary>
        public static void c06gs(
  int m
 , int n
 ,
 double[] x
 ,
 double[] u
 ,
 double[] v
 , out int ifail
)
        {
            // The out parameter is assigned first, so every path returns a status.
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="m">
            ///  The number of sequences to be converted. 
            ///  Constraint: m >= 1. 
            /// </param>
            /// <param name="n"> 
            ///  n+  1 is the number of data points in each of the m sequences. 
            ///  Constraint: n >= 1. 
            /// </param>
            /// <param name="x"> 
            ///  x contains the m sequences stored consecutively. 
            /// </param> 
            /// <param name="u"> 
            ///  u receives the scalar factors of the conversion. 
            /// </param> 
            /// <param name="v"> 
            ///  v receives the additional scalar factors of the conversion. 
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

                // A pointer size of 4 bytes means the 32-bit library is used, and any other size
                // the 64-bit one.
                if (IntPtr.Size == 4)
                    {
                        C06GSFT32(ref  m ,  ref  n , x , u, v, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06GSFT64(ref  m ,  ref  n , x , u , v, errbuf , ref  ifail , errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06gs";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // Unused zero bytes decode to NUL characters, which the token pattern ignores.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // Token 1 is the error code and token 3 the value of n or m.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // The licence case is checked before the buffer is parsed.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        var errorCode = match[1].Value; // first numerical element is always error code

                        // A non-numeric token makes Int32.Parse throw, giving ifail -9000.
                        var errorNumber = Int32.Parse(errorCode);    
                        // A message is chosen only when the code, a count of 4 and ifail agree.
                        if (errorCode == "99998" && count == 4 && ifail == 2)
                        {
                            errString = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", match[3].Value);
                        }  
                        else if (errorCode == "99999" && count == 4 && ifail == 1)
                        {
                            errString = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", match[3].Value);
                        }  
                    }

                            // This warning is printed for every nonzero ifail.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                // The exception's number becomes the returned status.
                ifail = e.ErrorNumber;
                string functionName = "c06gs";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // Any other exception is returned as -9000.
                ifail = -9000;
                string functionName = "c06gs"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
