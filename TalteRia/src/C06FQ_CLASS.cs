/*
 * Computes m cosine transforms of n points each through a native routine that overwrites x in
 * place and keeps its setup tables in trig between calls. init is cut to one upper-case character
 * and sent as a single byte, and scratch space of m*n doubles is allocated per call. The 32- or
 * 64-bit entry point is chosen by pointer size, and the two differ only in where and how the
 * buffer lengths are passed. A nonzero native status is turned into a printed warning from the
 * tokens in the error buffer. Exceptions are caught and mapped to ifail instead of being rethrown.
 */
using System; 
using System.Text;
using System.Runtime.InteropServices;
namespace TalteRia
{
    public static partial class C06
    { 
        /// <summary>
        /// 32-bit signature: each buffer is followed directly by its int length.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint = "C06FQFT")]
        private static extern void C06FQFT32(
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
        /// 64-bit signature: the init and errbuf lengths come last, as longs, after ifail.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "C06FQFT")]
        private static extern void C06FQFT64(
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
       ///  C06FQF computes a set of Fourier cosine transforms.
       /// </summary>
        public static void c06fq(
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
            ///  The number of cosine transforms to be computed. 
            ///  Constraint: m>=  1. 
            /// </param>
            /// <param name="n"> 
            ///  The number of data points in each of the m sequences. 
            ///  Constraint: n>=  1. 
            /// </param>
            /// <param name="x"> 
            ///  x contains the m sequences stored consecutively. 
            ///  On exit: 
            ///  x contains the corresponding Fourier cosine coefficients stored in 
            ///  consecutive positions. 
            /// </param> 
            /// <param name="trig"> 
            ///  trig must be initialised before the first call of C06FQF, with init = 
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
            // The 200 here and errbuf_len must stay equal, because the native side writes up to
            // errbuf_len bytes.
            errbuf = new byte[200];
            errbuf_len = 200;
            try
            {
                // An empty init is replaced by a space so that one byte still goes across. Longer
                // strings keep only their first character, upper-cased, so "init" becomes "I".
                if(init.Length == 0)
                {
                  init = " ";   
                }
                else
                {
                  init = init.Substring(0,1).ToUpper();   
                }
                init_local = new byte[1]; 
                init_data = MelraFen.GetByteArrayFromString(init,1,init_local);

                 
                init_len = 1;

                // Catches a negative m*n before new double[] would be given a negative size. For
                // example, m = 4 and n = -1 give -4, and the SelteRia handler turns the
                // exception's ErrorNumber into ifail.
                if (m*n<0)
                {
                    throw new SelteRia("The expression m*n evaluates to a negative value", -8000);
                }
                // The work array is marshalled out only and is discarded after the call.
                work_local = new double[m*n];
                 
                // The native routine reads this ifail and replaces it with its own status.
                ifail = 1;

                // A 4-byte IntPtr means the process is 32-bit.
                if (IntPtr.Size == 4)
                    {
                        C06FQFT32(ref  m ,  ref  n , x , init_data, init_len, trig, work_local, errbuf, errbuf_len , ref  ifail);
                    }
                else
                    {
                        C06FQFT64(ref  m ,  ref  n , x , init_data, trig, work_local, errbuf , ref  ifail , init_len, errbuf_len);
                    }

                if (ifail != 0)
                {
                    string errString = "";
                    string functionName = "c06fq";
                     
                    // Converts the byte-array to a string.
                    var encoding = new ASCIIEncoding();
                    string exceptionString = encoding.GetString(errbuf);
 
                    // The error text is split into tokens made of letters, digits, '-', '.' and
                    // '+'.
                    var match = System.Text.RegularExpressions.Regex.Matches(exceptionString,  
                        @"[a-zA-Z0-9---.\+]+");
                    // matches all non blank texts

                    var count = match.Count; 
                     
                    // The licence case is tested first, so it does not depend on the token count.
                    if (ifail == -399)
                    {  
                        errString = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }  
                    else if (count > 2)
                    {
                        // The mapped messages assume exactly four tokens, with the code at index 1
                        // and the reported value at index 3.
                        var errorCode = match[1].Value; // first numerical element is always error code

                        var errorNumber = Int32.Parse(errorCode);    
                        // Each branch also requires a specific ifail. For example, code 99998 with
                        // four tokens and ifail 2 reports n, while the same code with any other
                        // ifail leaves errString empty.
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

                            // A warning is printed for every nonzero ifail, even one with no
                            // matching text.
                            PrintManager.Warning("\n  Message " +"\n"+errString+"\n"+"    Call to    " + functionName + " returned with ifail = " + ifail+"\n");
                }
            }
            catch (SelteRia e)
            {
                ifail = e.ErrorNumber;
                string functionName = "c06fq";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   "+ functionName+" returned with ifail "+ifail+"\n");
            }
            catch (Exception e)
            {
                // Any other exception, including a parse failure on the error code or a null init,
                // is reported as -9000.
                ifail = -9000;
                string functionName = "c06fq"; 
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");
            }
        }

}
}
