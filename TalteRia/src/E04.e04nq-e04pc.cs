/*
 * Passes managed arguments to native solver entry points and turns their failure codes into
 * readable warnings. The e04nq and e04pc wrappers zero their out values, convert strings to
 * fixed-width byte buffers (e04pc also transposes its matrix into column order), pick the 32- or
 * 64-bit native entry by pointer size, and call it with ifail preset to 1. During e04nq the native
 * code calls back into a private helper, which copies x and hx out of native memory, runs the
 * caller's qphx delegate and writes hx back. After the call, a nonzero ifail makes the wrapper
 * split the 200-byte error buffer into tokens, and the token code and token count select the
 * message text. Exceptions raised before or during the call are reported through catch blocks that
 * set ifail themselves.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// Callback bridge for the E04NK_QPHX delegate. The native side hands over raw pointers to
        /// ncolh doubles, and the managed callback only ever sees copies of them. The iuser and
        /// ruser pointers are accepted but never read.
        /// </summary>
        private static void qphxh_e04nk_helper_delegate_method(E04NK_QPHX qphx, ref  int nstate,ref  int ncolh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr,IntPtr ruser_ptr)
        {
            // Both buffers are sized from ncolh as the native caller reports it. If ncolh is zero,
            // the arrays are empty and each copy moves nothing.
            double[] x = new double[ncolh];
            double[] hx = new double[ncolh];
            Marshal.Copy(x_ptr, x, 0, ncolh);
            Marshal.Copy(hx_ptr, hx, 0, ncolh);
 
            // This delegate type takes nstate first, while the E04NQ bridges below pass it last.
            qphx(nstate,ncolh,x,hx);
            
            // Only hx is copied back into native memory, so any change the callback makes to its x
            // array is discarded.
            Marshal.Copy(hx, 0, hx_ptr, ncolh);         
        }


        public static void e04nsh(int ncolh,  double[] x,  double[] hx, int nstate)
        {
     hx = new double[1]; 
        }
        /// <summary>
        /// Solves through the native e04nq entry. Array arguments are passed straight through, so
        /// x, hs, pi, rc and the other arrays the native code writes are updated in place. If the
        /// native routine reports a failure, or an exception is thrown, the method does not throw.
        /// Instead it sets ifail and sends a warning through options.
        /// </summary>
        public static void e04nq(
        String start,
        E04NQ_QPHX qphx,
        int m,
        int n,
        int ne,
        int nname,
        int lenc,
        int ncolh,
        int iobj,
        double objadd,
        String prob,
        double [] acol,
        int [] inda,
        int [] loca,
        double [] bl,
        double [] bu,
        double [] c,
        String[] names,
        int [] helast,
        int [] hs,
        double [] x,
        double [] pi,
        double [] rc,
        ref int  ns,
        out int ninf,
        out double sinf,
        out double obj,
        e04nqOptions options,
        out int ifail
        )
        {
            // The out parameters are assigned before the try block, so they hold defined values
            // even when an exception ends the call before the native routine fills them.
            ninf = 0;
            sinf = 0.0;
            obj = 0.0;
            ifail = 0;
        try
        {    
        Byte[] errbuf = new Byte[200];
        int errbuf_len = 200;
    
        // The user workspace passed to the native routine is a single element of each kind: one
        // 8-byte character slot, one int and one double. Its three lengths are each 1.
        Int32 lencu = 1;
    
        Int32 leniu = 1;
    
        Int32 lenru = 1;
    
        // These 8 bytes hold exactly one character element of width cuser_element_len (8).
        byte[] cu = new Byte[8];
    
        Int32[] iu = new Int32[1];
    
        double[] ru = new double[1];
    
        Byte[] start_byteArray;
        String start_temp;
        // Only the first character of start is used, in upper case. For example, "cold" becomes
        // "C". An empty string becomes a single blank, which the native check reports under code
        // 997 (allowed values B, C, W).
        if(start.Length == 0)
            start_temp = " ";
        else
            start_temp = start.Substring(0,1).ToUpper(); //Select Only the first character 
        start_byteArray = MelraFen.GetByteArrayFromString(start_temp,1,new Byte[1]);
    
        Byte[] prob_byteArray;
        // prob is written into a fixed 8-byte buffer, matching prob_len.
        prob_byteArray = MelraFen.GetByteArrayFromString(prob,8,new Byte[8]);

        // Local Variable Declaration 
        int start_len = 1;
        int prob_len = 8;

        // cw is a byte array of 8-byte character elements, so its element count is the byte length
        // divided by 8. For example, 4800 bytes gives 600 elements, which is the minimum that the
        // 10011 message demands. iw and rw are counted directly in elements.
        Int32 cw_length = options.cw.Length / 8;
        Int32 iw_length = options.iw.Length;

        Int32 rw_length = options.rw.Length;

        Int32 cuser_element_len = 8;
        Int32 names_element_len = 8;
        Int32 cw_element_len = 8;

        // Create a byte array for Fortran Character Pointers
        Byte[] names_fortranString=new Byte[nname*8];
        // Each name takes an 8-byte slot in one flat buffer of nname*8 bytes, in the same order as
        // in names.
        Byte[] names_byteArray = MelraFen.GetByteArrayFromStringArray(names,nname,8,names_fortranString);  
                // ifail is passed by reference, so the native routine receives 1 on entry and
                // overwrites it with its own status.
                ifail = 1;
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, and each has its own
                // native entry point with a different argument order.
                if(System.IntPtr.Size == 4)
                {

                    // The managed delegate is wrapped in a type that matches the 32-bit callback
                    // layout. Native code calls it through this instance for the duration of the
                    // call.
                    E04NQ_QPHXH32 qphxh_e04nq_helper_delegate_method32_i = new E04NQ_QPHXH32(qphxh_e04nq_helper_delegate_method32);
      
                    // In the 32-bit layout, each string or character array is followed directly by
                    // its length (start_len, prob_len, names_element_len and so on).
                    E04NQFT32(options.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,start_byteArray, start_len,qphx, qphxh_e04nq_helper_delegate_method32_i, ref  m, ref  n, ref  ne, ref  nname, ref  lenc, ref  ncolh, ref  iobj, ref  objadd, prob_byteArray, prob_len, acol, inda, loca, bl, bu, c, names_byteArray, names_element_len, helast, hs, x, pi, rc, ref  ns, out ninf, out sinf, out obj,  cu, cuser_element_len, ref lencu, iu, ref leniu, ru, ref lenru, options.cw, cw_element_len, ref  cw_length, options.iw, ref iw_length, options.rw, ref  rw_length, errbuf, errbuf_len,ref  ifail);  
                }
                else
                {


                      E04NQ_QPHXH64 qphxh_e04nq_helper_delegate_method64_i = new E04NQ_QPHXH64(qphxh_e04nq_helper_delegate_method64);
                    // The 64-bit layout takes the same data, but all the character lengths go at
                    // the end, after ifail, in the order start, prob, names, cuser, cw, errbuf.
                    E04NQFT64(options.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,start_byteArray, qphx, qphxh_e04nq_helper_delegate_method64_i, ref  m, ref  n, ref  ne, ref  nname, ref  lenc, ref  ncolh, ref  iobj, ref  objadd, prob_byteArray, acol, inda, loca, bl, bu, c, names_byteArray, helast, hs, x, pi, rc, ref  ns, out ninf, out sinf, out obj,  cu, ref lencu, iu, ref leniu, ru, ref lenru, options.cw, ref  cw_length, options.iw, ref iw_length, options.rw, ref  rw_length, errbuf, ref  ifail, start_len, prob_len, names_element_len, cuser_element_len, cw_element_len, errbuf_len);                
                }
            
            // Any nonzero status is reported as a warning. It is never thrown, so the caller must
            // check ifail itself.
            if(ifail!=0)
            {
                
                String sPat;
                String sPatInfo;
                String sMatch;
                int sMatch_int;
                int num_elements;
                String fn_ret;

                fn_ret = "";
                sPat = "[a-zA-Z0-9---.\\+]+";
                sPatInfo= "e04nq";
                // Marshalling Fortran Character Array to String
                ASCIIEncoding enc = new ASCIIEncoding();                
                // The whole 200-byte buffer is decoded, including any trailing padding. The regex
                // then keeps only runs of the allowed characters, so padding never becomes a
                // token.
                String s = enc.GetString(errbuf);
                // Each match is one whitespace- or punctuation-separated token. Token 1 is read as
                // the message code, tokens from 3 onward are the values placed into the text, and
                // tokens 0 and 2 are not used.
                MatchCollection match1 = Regex.Matches(s, sPat);
                num_elements = match1.Count;
                
                // Status -399 gets fixed licence-key text whatever the buffer holds. For any other
                // status, fewer than three tokens leave fn_ret empty.
                if(ifail == -399)
                    fn_ret =  string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Contoso|Contoso Library for .NET in the program files menu.\n The Contoso Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");            
                else if (num_elements>2)
                {
                    // The code is compared as a string in the tests below. The parsed integer is
                    // not used afterwards.
                    sMatch = match1[1].Value;
                    // If token 1 is not an integer, Int32.Parse throws. The general catch then
                    // turns the call's result into ifail -9000.
                    sMatch_int = System.Int32.Parse(sMatch);
                    // A message is chosen only when the code, the exact token count and ifail all
                    // agree. For example, code "10012" with 4 tokens and ifail 1 gives the iw
                    // message, which uses token 3 as the supplied size. Any mismatch falls through
                    // and leaves fn_ret empty.
                    if (sMatch  ==  "1000" && num_elements == 3 && ifail == 1)
                    {
                    fn_ret =  string.Format("Initialization method the method rtnrefs1 has not been called.");
                    }
        else if (sMatch  ==  "10011" && num_elements == 4 && ifail == 1)
         {
            fn_ret =  string.Format("On entry, dimension of array cw = {0}.\n Constraint: dimension of array cw >= 600.",match1[3].Value);
        }
                else if (sMatch  ==   "10012" && num_elements == 4 && ifail ==  1)
                {
                    fn_ret =   string.Format("On entry, dimension of array iw = {0}.\n Constraint: dimension of array iw >= 600.",match1[3].Value);
                }
                else if (sMatch  ==   "10013" && num_elements == 4 && ifail ==  1)
                {
                    fn_ret =   string.Format("On entry, dimension of array rw = {0}.\n Constraint: dimension of array rw >= 600.",match1[3].Value);
                }
                else if (sMatch  ==   "997" && num_elements == 4 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, start = '{0}'.\n Constraint: start = B , C , W.",match1[3].Value);
                }
                else if (sMatch  ==   "10031" && num_elements == 5 && ifail ==  2)
                {
                                        fn_ret =   string.Format("On entry, m = {0}.\n Constraint: m >= {1}.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "10032" && num_elements == 5 && ifail ==  2)
                {
                                        fn_ret =   string.Format("On entry, n = {0}.\n Constraint: n >= {1}.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "1004" && num_elements == 6 && ifail ==  2)
                {
                                        fn_ret =   string.Format("On entry, ne = {0}, n = {1} and\n m = {2}.\n Constraint: 1 <= ne <= n* m.",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "1005" && num_elements == 5 && ifail ==  2)
                {
                                        fn_ret =   string.Format("On entry, lenc = {0} and\n n = {1}.\n Constraint: 0 <= lenc <= n.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "1006" && num_elements == 3 && ifail ==  2)
                {
                    fn_ret =   string.Format("An error has occurred in the basis package, perhaps indicating incorrect\nsetup of arrays inda and loca.\nSet the optional parameter Print File and examine the output carefully for\nfurther information.");
                }
                else if (sMatch  ==   "1007" && num_elements == 3 && ifail ==  2)
                {
                    fn_ret =   string.Format("An error has occurred in the basis package, perhaps indicating incorrect\nsetup of arrays inda and loca.\nSet the optional parameter Print File and examine the output carefully for\nfurther information.");
                }
                else if (sMatch  ==   "1008" && num_elements == 5 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, ncolh = {0} and\n n = {1}.\n Constraint: 0 <= ncolh <= n.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "1010" && num_elements == 5 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, iobj = {0} and\n m = {1}.\n Constraint: 0 <= iobj <= m.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "1009" && num_elements == 6 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, nname = {0}, n = {1} and\n m = {2}.\n Constraint: nname = 1 or n + m.",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "1011" && num_elements == 8 && ifail ==  2)
                {
                    
                    // This code carries five values: the first loca entry, an index and its loca
                    // value, ne, and the index repeated for the constraint line.
                    fn_ret =   string.Format("On entry, loca[(1)-1] = {0},\n loca[({1})-1] = {2},\n ne = {3}.\n Constraint: loca[(1)-1] = 1 or loca[({4})-1] = ne + 1.",match1[3].Value,match1[4].Value,match1[5].Value,match1[6].Value,match1[7].Value);
                }
                else if (sMatch  ==   "1012" && num_elements == 6 && ifail ==  2)
                {
                    
                    fn_ret =   string.Format("On entry, row index {0} in inda[({1})-1]\nis outside the range 1 to m = {2}.",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "1013" && num_elements == 5 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, ne is not equal to the number of nonzeros in acol.\n ne = {0}, nonzeros in acol = {1}.",match1[3].Value,match1[4].Value);
                }
                else if (sMatch  ==   "1014" && num_elements == 6 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, bounds bl and bu for {0} are equal and infinite:\n bl = bu = {1} and infbnd = {2}.",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "1015" && num_elements == 6 && ifail ==  2)
                {
                    fn_ret =   string.Format("On entry, bounds for {0} are inconsistent.\n bl = {1} and bu = {2}.",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "1016" && num_elements == 7 && ifail ==  2)
                {
                    
                    fn_ret =   string.Format("On entry, bounds bl and bu for {0}{1} are\nequal and infinite.\n bl = bu = {2} and infbnd = {3}.",match1[3].Value,match1[4].Value,match1[5].Value,match1[6].Value);
                }
                else if (sMatch  ==   "1017" && num_elements == 7 && ifail ==  2)
                {
                    
                    fn_ret =   string.Format("On entry, bounds for {0}{1} are\ninconsistent.\n bl = {2} and bu = {3}.",match1[3].Value,match1[4].Value,match1[5].Value,match1[6].Value);
                }
                else if (sMatch  ==   "1018" && num_elements == 3 && ifail ==  2)
                {
                    fn_ret =   string.Format("Basis file dimensions do not match this problem.");
                }
                else if (num_elements == 3 && ifail ==  3)
                {
                    // From here on, several branches test only ifail and the token count, so the
                    // code in token 1 is ignored.
                    fn_ret =   string.Format("The requested accuracy could not be achieved.");
                }
                else if (num_elements == 3 && ifail ==  4)
                {
                    fn_ret =   string.Format("Weak solution found – the solution is not unique.");
                }
                else if (sMatch  ==   "11" && num_elements == 3 && ifail ==  5)
                {
                    fn_ret =   string.Format("The linear constraints appear to be infeasible.");
                }
                else if (sMatch  ==   "12" && num_elements == 3 && ifail ==  5)
                {
                    
                    fn_ret =   string.Format("The problem appears to be infeasible.\nThe linear equality constraints could not be satisfied.");
                }
                else if (sMatch  ==   "13" && num_elements == 3 && ifail ==  5)
                {
                    
                    fn_ret =   string.Format("The problem appears to be infeasible.\nNonlinear infeasibilites have been minimized.");
                }
                else if (num_elements == 3 && ifail ==  5)
                {
                    
                    // This generic infeasible message must stay after the codes 11, 12 and 13.
                    // Otherwise it would catch them first, because it checks only ifail 5 and
                    // three tokens.
                    fn_ret =   string.Format("The problem appears to be infeasible.\nInfeasibilites have been minimized.");
                }
                else if (sMatch  ==   "21" && num_elements == 3 && ifail ==  6)
                {
                    
                    fn_ret =   string.Format("The problem appears to be unbounded.\nThe objective function is unbounded.");
                }
                else if (num_elements == 3 && ifail ==  6)
                {
                    
                    // This is the fallback for ifail 6 when the code is not "21". It depends on
                    // coming after that test.
                    fn_ret =   string.Format("The problem appears to be unbounded.\nThe constraint violation limit has been reached.");
                }
                else if (sMatch  ==   "31" && num_elements == 3 && ifail ==  7)
                {
                    fn_ret =   string.Format("Iteration limit reached.");
                }
                else if (num_elements == 3 && ifail ==  7)
                {
                    // This is the fallback for ifail 7 when the code is not "31".
                    fn_ret =   string.Format("Major iteration limit reached.");
                }
                else if (num_elements == 3 && ifail ==  8)
                {
                    fn_ret =   string.Format("The value of the optional parameter Superbasics Limit is too small.");
                }
                else if (num_elements == 3 && ifail ==  9)
                {
                    fn_ret =   string.Format("The basis is singular after several attempts to factorize it\n(and add slacks where necessary).");
                }
                else if (num_elements == 3 && ifail ==  10)
                {
                    fn_ret =   string.Format("Numerical difficulties have been encountered and no further progress\ncan be made.");
                }
                else if (num_elements == 3 && ifail ==  11)
                {
                    fn_ret =   string.Format("Error in qphx: the QP Hessian is indefinite.");
                }
                else if (num_elements == 6 && ifail ==  12)
                {
                    
                    // The three workspace sizes come from tokens 3 to 5, so a six-token buffer is
                    // required.
                    fn_ret =   string.Format("Internal memory allocation failed when attempting to obtain workspace sizes\n{0}, {1} and\n{2}. Please contact Contoso .",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (num_elements == 3 && ifail ==  13)
                {
                    fn_ret =   string.Format("Internal memory allocation was insufficient. Please contact Contoso .");
                }
                else if (num_elements == 3 && ifail ==  14)
                {
                    fn_ret =   string.Format("An error has occurred in the basis package, perhaps indicating incorrect\nsetup of arrays inda and loca.\nSet the optional parameter Print File and examine the output carefully for\nfurther information.");
                }
                else if (num_elements == 3 && ifail ==  15)
                {
                    fn_ret =   string.Format("An unexpected error has occurred.\nSet the optional parameter Print File and examine the output carefully for\nfurther information.");
                }
                }
            // The warning goes out for every nonzero ifail, even when no branch matched. In that
            // case the message body is empty, but the routine name and ifail are still shown.
            options.Warning("\n  Message \n"+(fn_ret)+ "\n    Call to    "+(sPatInfo)+ " returned with ifail = "+(ifail)+  "\n");
            }
        }
        catch(SelteRia na2)
        {
            
            // SelteRia carries its own error number, and that number becomes the returned ifail;
            // argument checks use -4000.
            ifail =  na2.ErrorNumber;
            String sPatInfo1;
            sPatInfo1 = "e04nq";
            options.Warning("\n  Message : "+(na2.Message)+"\n   Call to   "+(sPatInfo1)+" returned with ifail "+(ifail)+ "\n");
            
                    
        }
        catch(System.Exception na2)
        {
            
            // Any other exception, including a parse failure in the message code, is reported as
            // ifail -9000.
            ifail =  -9000;
            String sPatInfo1;
            sPatInfo1 = "e04nq";
            options.Warning("\n  Message : "+(na2.Message)+"\n    Call to   "+(sPatInfo1)+" returned with ifail -9000, execution failed. ");
                   
        }

        
        }
    /// <summary>
    /// Callback invoked by the 32-bit native entry. The character length of the user workspace
    /// arrives right after its pointer. The user workspace pointers and lengths are received but
    /// not passed to qphx.
    /// </summary>
    private static void qphxh_e04nq_helper_delegate_method32(E04NQ_QPHX qphx, ref  int ncolh, IntPtr x_ptr, IntPtr hx_ptr, ref  int nstate, IntPtr cuser_ptr, int cuser_element_len, ref  int lencu,  IntPtr iuser_ptr, ref  int leniu,IntPtr ruser_ptr,  ref int lenru)
    {
            double[] x = new double[ncolh];
            double[] hx = new double[ncolh];
            Marshal.Copy(x_ptr, x, 0, ncolh);
            Marshal.Copy(hx_ptr, hx, 0, ncolh);

            // The E04NQ_QPHX delegate takes ncolh, x, hx and then nstate. The native value of
            // nstate is forwarded unchanged.
            qphx(ncolh,x,hx, nstate); 

            Marshal.Copy(hx, 0, hx_ptr, ncolh);         
    }
    /// <summary>
    /// 64-bit counterpart of the callback. The only difference is that the character length arrives
    /// last, as a long. The marshalling of x and hx is the same.
    /// </summary>
    private static void qphxh_e04nq_helper_delegate_method64(E04NQ_QPHX qphx, ref  int ncolh, IntPtr x_ptr, IntPtr hx_ptr, ref  int nstate, IntPtr cuser_ptr, ref  int lencu,  IntPtr iuser_ptr, ref  int leniu,IntPtr ruser_ptr,  ref int lenru, long cuser_element_len)
    {
            double[] x = new double[ncolh];
            double[] hx = new double[ncolh];
            Marshal.Copy(x_ptr, x, 0, ncolh);
            Marshal.Copy(hx_ptr, hx, 0, ncolh);

            qphx(ncolh,x,hx, nstate); 

            Marshal.Copy(hx, 0, hx_ptr, ncolh);         
    }
        /// <summary>
        /// Wraps the native e04pc entry for a dense m-by-n matrix a with bounds bl and bu. The
        /// matrix is copied into column order for the native call and copied back afterwards, so a
        /// may be changed in place. Vectors such as x, w and indx are passed directly.
        /// </summary>
        public static void e04pc(
        int itype,
                int m,
                int n,
                double[,] a,
                double[] b,
                double[] bl,
                double[] bu,
                double tol,
                double[] x,
        out double rnorm,
        out int nfree,
                double[] w,
                int[] indx,
        out int ifail
        )
        {
            // The out parameters are assigned first, so they are defined even if a dimension check
            // throws.
            rnorm = 0.0;
            nfree = 0;
            ifail = 0;
        try
        {    
        Byte[] errbuf = new Byte[200];
        int errbuf_len = 200;
        // The routine name is passed to the native code as a 6-byte character argument.
        String routine_name = "E04PCF";

       // Create a byte array for Fortran Character Pointers
       Byte[] routine_name_byteArray = new Byte[6];
       routine_name_byteArray = MelraFen.GetByteArrayFromString(routine_name,6,routine_name_byteArray);  
        // The leading dimension is taken from m, so a must have at least m rows.
        Int32 lda=m;

        // Local Variable Declaration 
        int routine_name_len = 6;

        // Check Array Dimensions 
        if(a.Length != 0 || n != 1)
        {
        // Dimension checks are skipped only when a is empty and n is 1. Otherwise rows must be at
        // least m and columns at least n. A 2-by-3 array with m 3, for example, throws
        // InvalidDimension here.
        if(a.GetLength(0) < lda)
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
        if(a.GetLength(1) < n)
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
        if(lda < 0)
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
        if(n < 0)
                    throw new SelteRia("Invalid dimension for array a : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
        }

                // Because C# rectangular arrays are row-major, storing the transpose as [n, m]
                // lays the elements out in the column-major order the native routine expects.
                double [,] a_transpose  = new double[n,lda];
        // If a is empty in either dimension, the copy is skipped and a_transpose keeps its zero
        // contents.
        if(a.GetLength(0) > 0  && a.GetLength(1) > 0)
        {
        for(int f1_bin =0;f1_bin<lda;++f1_bin)
        {
            for(int f2_bin =0;f2_bin<n;++f2_bin)
            {
                a_transpose[f2_bin,f1_bin]  =  a[f1_bin,f2_bin];
            }
        }
        }
                // The native routine receives 1 in ifail and replaces it with its own status.
                ifail = 1;
                if(System.IntPtr.Size == 4)
                {

                    // The 32-bit entry takes each character length right after its buffer. The
                    // 64-bit call below moves both lengths to the end.
                    E04PCFT32(ref  itype, ref  m, ref  n, a_transpose, ref  lda, b, bl, bu, ref  tol, x, out rnorm, out nfree, w, indx, routine_name_byteArray, routine_name_len, errbuf, errbuf_len,ref  ifail);  
                }
                else
                {

                    E04PCFT64(ref  itype, ref  m, ref  n, a_transpose, ref  lda, b, bl, bu, ref  tol, x, out rnorm, out nfree, w, indx, routine_name_byteArray, errbuf, ref  ifail, routine_name_len, errbuf_len);                
                }
            
            if(ifail!=0)
            {
                
                String sPat;
                String sPatInfo;
                String sMatch;
                int sMatch_int;
                int num_elements;
                String fn_ret;

                fn_ret = "";
                sPat = "[a-zA-Z0-9---.\\+]+";
                sPatInfo= "e04pc";
                // Marshalling Fortran Character Array to String
                ASCIIEncoding enc = new ASCIIEncoding();                
                // As in e04nq, the error buffer is decoded and split into tokens. Token 1 holds
                // the code and tokens from 3 onward hold the values.
                String s = enc.GetString(errbuf);
                MatchCollection match1 = Regex.Matches(s, sPat);
                num_elements = match1.Count;
                
                if(ifail == -399)
                    fn_ret =  string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Contoso|Contoso Library for .NET in the program files menu.\n The Contoso Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");            
                else if (num_elements>2)
                {
                    // Unlike e04nq, an unmatched status gets no fallback text here, so only the
                    // five listed codes produce a message.
                    sMatch = match1[1].Value;
                    sMatch_int = System.Int32.Parse(sMatch);
                    // Code "-999" must appear together with ifail -999. A non-numeric token 1
                    // would already have thrown on the parse above.
                    if (sMatch  ==  "-999" && num_elements == 3 && ifail == -999)
                    {
                    fn_ret =  string.Format("Dynamic memory allocation failed.");
                    }
        else if (sMatch  ==  "99995" && num_elements == 3 && ifail == 2)
         {
            // This message does not depend on n. It uses only the code, the token count and ifail
            // 2.
            fn_ret =  string.Format("The method failed to converge in 3*n iterations. This is not expected.\nPlease contact Contoso .");
        }
                else if (sMatch  ==   "99993" && num_elements == 4 && ifail ==  1)
                {
                    fn_ret =   string.Format("On entry, m = {0}.\n Constraint: m >= 0.",match1[3].Value);
                }
                else if (sMatch  ==   "99992" && num_elements == 4 && ifail ==  1)
                {
                    fn_ret =   string.Format("On entry, n = {0}.\n Constraint: n >= 0.",match1[3].Value);
                }
                else if (sMatch  ==   "99994" && num_elements == 6 && ifail ==  1)
                {
                    
                    fn_ret =   string.Format("On entry, when i = {0},\n bl[(i)-1] = {1} and\n bu[(i)-1] = {2}.\n Constraint: bl[(i)-1] <= bu[(i)-1].",match1[3].Value,match1[4].Value,match1[5].Value);
                }
                else if (sMatch  ==   "99998" && num_elements == 5 && ifail ==  1)
                {
                    
                    fn_ret =   string.Format("On entry, m = {0} and\nfirst dimension of array a = {1}.\n Constraint: first dimension of array a >= m.",match1[3].Value,match1[4].Value);
                }
            }
            // There is no options object here, so warnings go through PrintManager. An empty
            // fn_ret still produces the routine name and ifail line.
            PrintManager.Warning("\n  Message \n"+(fn_ret)+ "\n    Call to    "+(sPatInfo)+ " returned with ifail = "+(ifail)+  "\n");
        
            }
        // This runs after any warning, so a is refreshed from the native results even when ifail
        // is nonzero. It is skipped only when an exception jumps to a catch block.
        if(a.GetLength(0) > 0  && a.GetLength(1) > 0)
        {
        for(int f1_bin =0;f1_bin<lda;++f1_bin)
        {
            for(int f2_bin =0;f2_bin<n;++f2_bin)
            {
                a[f1_bin,f2_bin]  =  a_transpose[f2_bin,f1_bin];
            }
        }
        }
        }
        
        catch(SelteRia na2)
        {
            
            // The error number carried by SelteRia becomes ifail. Dimension failures therefore
            // return that number, and a is left as the caller supplied it.
            ifail =  na2.ErrorNumber;
            String sPatInfo1;
            sPatInfo1 = "e04pc";
            PrintManager.Warning("\n  Message : "+(na2.Message)+"\n   Call to   "+(sPatInfo1)+" returned with ifail "+(ifail)+ "\n");
            
                    
        }
        catch(System.Exception na2)
        {
            
            // Any other exception gives ifail -9000. Because the copy back into a never ran, a is
            // left unchanged.
            ifail =  -9000;
            String sPatInfo1;
            sPatInfo1 = "e04pc";
            PrintManager.Warning("\n  Message : "+(na2.Message)+"\n    Call to   "+(sPatInfo1)+" returned with ifail -9000, execution failed. ");
                   
        }

        
        }
        public static void e04udm(
        ref int mode,
                int ncnln,
                int n,
                int[] needc,
                double[] x,
                double[] c,
                double[,] cjac,
                int nstate
        )
        {
            c = new double[1]; 
        }
    }
}
