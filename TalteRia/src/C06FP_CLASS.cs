/*
 * Runs m Fourier transforms of n points each in native code, working in place on the caller's x
 * array. trig carries setup data that must survive from one call to the next. The wrapper reduces
 * init to one upper-case character, allocates an m*n scratch array, chooses the 32- or 64-bit
 * library entry by pointer size, and passes the arrays straight through. A nonzero native ifail
 * becomes a printed warning, built by splitting the 200-byte error buffer into tokens. Managed
 * exceptions are caught and turned into ifail values instead of being rethrown.
 */
using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// The 32-bit entry expects each string length as an int, placed right after its buffer.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06FPFT")]
        private static extern void C06FPFT32(
ref int @m
            ,
ref int @n
            ,
            [In, Out] double[] x
            ,
byte[] init
            , 
int init_len            ,
            [In, Out] double[] trig
            ,
            [Out] double[] work
            ,
byte[] errbuf
            , 
int errbuf_len, 
ref int ifail
            );

        /// <summary>
        /// The 64-bit entry expects both lengths as longs, placed after ifail in the order init
        /// then errbuf.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06FPFT")]
        private static extern void C06FPFT64(
ref int @m
            ,
ref int @n
            ,
            [In, Out] double[] x
            ,
byte[] init
            ,
            [In, Out] double[] trig
            ,
            [Out] double[] work
            ,
byte[] errbuf
            ,
ref int ifail
            , 
long init_len            ,
long errbuf_len
            );
 
       /// <summary>
       ///  C06FPF computes a set of complex discrete Fourier transforms.
       /// </summary>
        public static void c06fp(
  int m
 , int n
 , double[] x
 , string init
 , double[] trig
 , out int ifail
)
        {
            ifail = 0;
 
            /*  Internal variables */
            ///<param name="m">
            ///  The number of transforms to be computed. 
            ///  Constraint: m >= 1. 
            /// </param>
            /// <param name="n"> 
            ///  The number of data points in each of the m sequences. 
            ///  Constraint: n >= 1. 
            /// </param>
            /// <param name="x"> 
            ///  x contains the m sequences. 
            ///  On exit: 
            ///  x contains the corresponding Fourier coefficients. 
            /// </param> 
            /// <param name="trig"> 
            ///  trig must be initialised before the first call of C06FPF, with init = 
            ///  'I', and with the same value of n; afterwards trig must be unchanged. 
            /// </param>
            

            byte[] init_local;
            byte[] init_data;
            int init_len;
            init_len = 1;
            init_data = new byte[1];
            double[] work_local;
            byte[] errbuf;
            int errbuf_len;
            // errbuf_len must match the buffer's real size, because the native side is told it may
            // write that many bytes.
            errbuf = new byte[200];
            errbuf_len = 200;
            try
            {
                // Only the first character of init is passed on. An empty string becomes a single
                // space so that one byte is still sent, and a null init fails at .Length and ends
                // in the generic catch with ifail -9000.
                if(init.Length == 0)
                {
                  init = " ";   
                }
                else
                {
                  init = init.Substring(0,1).ToUpper();   
                }
                init_local = new byte[1]; 
                // Converts the one-character init into the one-byte buffer that is marshalled to
                // the native call.
                init_data = MelraFen.GetByteArrayFromString(init,1,init_local);

                 
                init_len = 1;

                // A negative size is rejected before allocation. For example, m = -2 and n = 3
                // give -6 and throw; the SelteRia catch then returns that exception's ErrorNumber
                // as ifail.
                if (m*n<0)
                {
                    throw new SelteRia("The expression m*n evaluates to a negative value", -8000);
                }
                // Scratch space holds one double per data point, so m = 3 and n = 4 allocate 12.
                work_local = new double[m*n];
                 
                // ifail goes in by reference holding 1, and the native routine writes its status
                // back into it. 0 means success, as the next check assumes.
                ifail = 1;

                if (IntPtr.Size == 4)
                    {
                        C06FPFT32(ref  m ,  ref  n , x , init_data, init_len, trig, work_local, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06FPFT64(ref  m ,  ref  n , x , init_data, trig, work_local, errbuf , ref  ifail , init_len, errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06fp";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    // All 200 bytes are decoded, including any unused trailing bytes.
                    string exceptionString = encoding.GetString(errbuf);
 
                    // Tokens are runs of letters, digits, '-', '.' or '+'; any other character
                    // separates them.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        // Token 1 is the error code and token 3 is the offending value. If token 1
                        // is not numeric, Int32.Parse throws, and the generic catch sets ifail to
                        // -9000.
                        var errorCode = match[1].Value; // first numerical element is always error code

                        var errorNumber = Int32.Parse(errorCode);    
                        // A message is chosen only when the code, the token count and ifail all
                        // agree. For example, tokens such as {A, 99999, B, 0} with ifail 1 give
                        // "On entry, m = 0."
                        if (errorCode == "99995" && count == 4 && ifail == 5)
                        {
                            errString = string.Format("init = \'{0}\', but n and trig array incompatible.", match[3].Value);
                        }  
                        else if (errorCode == "99996" && count == 4 && ifail == 4)
                        {
                            errString = string.Format("init = \'{0}\', but trig array never initialized.", match[3].Value);
                        }  
                        else if (errorCode == "99997" && count == 4 && ifail == 3)
                        {
                            errString = string.Format("\'{0}\' is an invalid value of init.", match[3].Value);
                        }  
                        else if (errorCode == "99998" && count == 4 && ifail == 2)
                        {
                            errString = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", match[3].Value);
                        }  
                        else if (errorCode == "99999" && count == 4 && ifail == 1)
                        {
                            errString = string.Format("On entry, m = {0}.\n Constraint: m >= 1.", match[3].Value);
                        }  
                    }

                            // The warning is printed even when no case matched, in which case
                            // errString is empty; ifail reaches the caller unchanged.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                string functionName = "c06fp";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                ifail = -9000;
                string functionName = "c06fp"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
