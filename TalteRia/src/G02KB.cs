/*
 * Validates the caller's arrays for g02kb, reshapes them for G02KBFT32 or G02KBFT64, and copies
 * the results back. The shapes of the b, vf and pe results are derived from wantb, wantvf, lpec,
 * lh and ip. x is checked against n and m and copied into a transposed scratch array. Results
 * return through transposed scratch arrays that are copied into the caller's arrays after the
 * call. A nonzero ifail from the call produces a warning whose text is chosen by splitting the
 * enquire buffer into tokens. Dimension problems throw SelteRia, which the catch blocks turn into
 * ifail and a PrintManager warning; any other exception gives ifail -9000.
 */
using System;

namespace TalteRia
{
    /// <summary>
    /// Provides methods for statistics and statistical functions
    /// </summary>
    public static partial class G02
    {
        /// <summary>Input mandatory parameters n, m, x, isx, ip, y, lh, h, nep </summary> 
        /// <summary>Input optional parameters wantb, wantvf, lpec, pec </summary> 
        /// <summary>Output parameters b(wantb), vf(wantvf), pe(lpec), ifail </summary> 
        public static void g02kb(int n, int m, double[,] x, int[] isx, int ip, double[] y, int lh, double[] h, double[] nep, int wantb, double[,] b, int wantvf, double[,] vf, int lpec, string[] pec, double[,] pe, out int ifail)
        {

            ifail = 0;
            // Byte buffer that the called routine fills with status text. After a nonzero ifail it
            // is decoded as ASCII and split into tokens to pick the message. lenquire carries its
            // actual length, 200.
            byte[] enquire = new byte[200];
            int lenquire = 200;
            lenquire = enquire.Length;
            int intOption1 = 1;
            int wantb_o;
            int bDim1;
            int wantvf_o;
            int vfDim1;
            int lpec_o;
            int peDim1;
            int nDim1;
            int pecAlloc1;
            byte[] pec_byte1;
            byte[] pec_o;

            int xFirstPageDim = 0;
            int xSecondPageDim = 0;

            int xi = 1;
            double[,] x_x;
            int bFirstPageDim = 0;
            int vfFirstPageDim = 0;
            int pecFirstPageDim = 0;
            int bi = 0;
            int vfi = 0;
            int pei = 0;
            double[,] b_x = null;
            double[,] vf_x = null;
            double[,] pe_x = null;

            try
            {
                // parameter checks
                wantb_o = 0;
    
                // Column count of the b result: lh when wantb is positive, otherwise 0, in which
                // case no columns are copied back. Example: wantb = 1 and lh = 5 give 5.
                if (wantb > 0)
                    wantb_o = lh;
                else
                    wantb_o = 0;
    
                bDim1 = 0;
                // Row count of b: ip + 1 for any nonzero wantb, else 1. This test is != 0 while
                // wantb_o tests > 0, so a negative wantb gives ip + 1 rows but zero columns.
                // Example: ip = 3 gives 4 rows.
                if (wantb != 0)
                    bDim1 = ip + 1;
                else
                    bDim1 = 1;
    
                wantvf_o = 0;
    
                // The column count of vf follows the same rule as b: lh for a positive wantvf,
                // else 0.
                if (wantvf > 0)
                    wantvf_o = lh;
                else
                    wantvf_o = 0;
    
                vfDim1 = 0;
                // Row count of vf: ip for a nonzero wantvf, else 1. With wantvf = 0 the caller's
                // vf therefore still needs at least one row to pass the checks after the call.
                if (wantvf != 0)
                    vfDim1 = ip;
                else
                    vfDim1 = 1;
    
                lpec_o = 0;
                // pe gets lh columns only when lpec is positive.
                if (lpec > 0)
                    lpec_o = lh;
                else
                    lpec_o = 0;
    
                peDim1 = 0;
                // pe has lpec rows, or 1 when lpec is zero or negative.
                if (lpec > 0)
                    peDim1 = lpec;
                else
                    peDim1 = 1;
    
                // Leading dimension handed to the routine for the transposed x; it equals the row
                // count n.
                nDim1 = n;
    
                pecAlloc1 = 1;
                // Byte form of pec, sized by lpec; pec_o is what the routine receives. A negative
                // lpec makes this allocation throw OverflowException, which the general catch
                // reports as ifail -9000.
                pec_byte1 = new byte[lpec];
                pec_o = MelraFen.GetByteArrayFromStringArray(pec, lpec, 1, pec_byte1);

                // The shape checks on x are skipped only when x is empty and m is 1. A null x
                // throws NullReferenceException here, and that ends in the general catch.
                if (x.Length != 0 || m != 1)
                {
                    xFirstPageDim = x.GetLength(0);
                    // x must have at least n rows and m columns. Extra rows or columns are ignored
                    // by the copy.
                    if (xFirstPageDim < nDim1)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    xSecondPageDim = x.GetLength(1);
                    if (xSecondPageDim < m)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    if (nDim1 < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (m < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
    
                // Scratch copy of x with rows and columns swapped, so row j of x_x holds column j
                // of x contiguously. Example: n = 3 and m = 2 give a 2 by 3 array, and x[2, 1]
                // lands in x_x[1, 2].
                x_x = new double[m, nDim1];

                // Only the leading n by m block is copied. An empty x leaves x_x all zeros.
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (xi = 0; xi < nDim1; ++xi)
                    {
                        for (int xj = 0; xj < m; ++xj)
                            x_x[xj, xi] = x[xi, xj];
                    }
                }

                // Checks the derived output shapes before they are used as allocation sizes below.
                if (wantb_o < 0)
                    throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                if (bDim1 < 0)
                    throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (wantvf_o < 0)
                    throw new SelteRia("Invalid dimension for array vf : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                if (vfDim1 < 0)
                    throw new SelteRia("Invalid dimension for array vf : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    
                if (lpec_o < 0)
                    throw new SelteRia("Invalid dimension for array pe : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                if (peDim1 < 0)
                    throw new SelteRia("Invalid dimension for array pe : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    
                // The result scratch arrays are allocated transposed, columns first, and are
                // filled by the routine. They are copied back into b, vf and pe after the call.
                b_x = new double[wantb_o, bDim1];
                
                vf_x = new double[wantvf_o, vfDim1];

                pe_x = new double[lpec_o, peDim1];
                
                // ifail is passed to the routine by reference, starting at 1. Whatever value it
                // holds afterwards decides the message and the method's result.
                ifail = 1;

                // Process bitness picks the entry point. Both calls take the same data, but
                // pecAlloc1 and lenquire sit at different argument positions, so any change to the
                // argument list has to be made in both calls.
                if(Environment.Is64BitProcess == false) G02KBFT32(ref intOption1,ref n,ref m,x_x,ref nDim1,isx,ref ip,y,ref lh,h,nep,ref wantb,b_x,ref bDim1,ref wantvf,vf_x,ref vfDim1,ref lpec,pec_o,pecAlloc1,pe_x,ref peDim1,ref wantb_o,ref wantvf_o,ref lpec_o,enquire,lenquire, ref ifail);
                else G02KBFT64(ref intOption1,ref n,ref m,x_x,ref nDim1,isx,ref ip,y,ref lh,h,nep,ref wantb,b_x,ref bDim1,ref wantvf,vf_x,ref vfDim1,ref lpec,pec_o,pe_x,ref peDim1,ref wantb_o,ref wantvf_o,ref lpec_o,enquire, ref ifail, pecAlloc1,lenquire);
    
                // A nonzero ifail only produces a warning. Execution continues, and the results
                // are still checked and copied back below.
                if (ifail != 0 ) 
                {
                    string msgIfail = "";
                    string nagName = "g02kb";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding ();
                    string sFromAssembly = enc.GetString (enquire);
                    // Splits the buffer text into runs of letters, digits, '-', '.' and '+'. Token
                    // 1 is the message code, and tokens 3 and 4, when present, are the values
                    // quoted in the message.
                    System.Text.RegularExpressions.MatchCollection m2 = System.Text.RegularExpressions.Regex.Matches(sFromAssembly, @"[a-zA-Z0-9---.\+]+");
                
                    int svLength = m2.Count;
    
                    // The licence message is chosen from ifail alone, before any token is
                    // examined.
                    if (ifail == -399)
                        msgIfail = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    else if (svLength > 2) 
                    {
                        // This lookup runs only when there are at least three tokens; with fewer,
                        // msgIfail stays empty.
                        string EnqStr = m2[1].Value;
                        // The parsed value is not kept. A token that is not an integer throws
                        // FormatException, which the general catch reports as ifail -9000.
                        int.Parse(EnqStr);
                        // Each case needs the code, the token count and ifail all to match.
                        // Example: code "2" with five tokens and ifail 1 fills m and n from tokens
                        // 3 and 4. When nothing matches, msgIfail stays empty.
                        if (EnqStr == "1" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, n = {0}.\n Constraint: n >= 1.",m2[3].Value);
                        else if (EnqStr == "2" && svLength == 5 && ifail == 1)
                            msgIfail = string.Format("On entry, m = {0} and n = {1}.\n Constraint: m <= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "13" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array b = {0} and ip = {1}.\n Constraint: if wantb != 0, first dimension of array b >= ip + 1.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "20" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array pe = {0} and lpec = {1}.\n Constraint: first dimension of array pe >= lpec.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "16" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array vf = {0} and ip = {1}.\n Constraint: if wantvf != 0, first dimension of array vf >= ip.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "4" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "5" && svLength == 3 && ifail == 2)
                            msgIfail = string.Format("On entry, isx[(i)-1] != 0 or 1 for at least one i.");
                        else if (EnqStr == "6" && svLength == 3 && ifail == 2)
                            msgIfail = string.Format("ip does not equal the sum of elements in isx.");
                        else if (EnqStr == "7" && svLength == 3 && ifail == 1)
                            msgIfail = string.Format("On entry, h[(i)-1] < 0 for at least one i.");
                        else if (EnqStr == "8" && svLength == 4 && ifail == 1)
                             msgIfail = string.Format("On entry, lh = {0}.\n Constraint: lh > 0.",m2[3].Value);
                        else if (EnqStr == "11" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, wantb = {0}.\n Constraint: wantb = 0 , 1 , 2.",m2[3].Value);
                        else if (EnqStr == "14" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, wantvf = {0}.\n Constraint: wantvf = 0 , 1.",m2[3].Value);
                        else if (EnqStr == "18" && svLength == 3 && ifail == 1)
                            msgIfail = string.Format("On entry, pec[(i)-1] is invalid for at least one i.");
                        else if (EnqStr == "110" && svLength == 3 && ifail == 3)
                            msgIfail = string.Format("On entry, wantb = 0 and wantvf = 0.");
                        else if (svLength == 3 && ifail == -999)
                            msgIfail = string.Format("Dynamic memory allocation failed.");
                    }
                    
                    // The warning is printed even when no case matched, and then the ifail value
                    // is the only detail shown.
                    PrintManager.Warning("\n  Message \n" + msgIfail + "\n    Call to    " + nagName + " returned with ifail = " + ifail + "\n");
                }
                
    
                // Output shapes are checked only after the call, so a SelteRia thrown here
                // replaces the routine's ifail with the exception's number. This check is skipped
                // only when b is empty and wantb_o is 1.
                if (b.Length != 0 || wantb_o != 1)
                {
                    // b must have at least bDim1 rows and wantb_o columns, the transpose of b_x.
                    // bDim1 is 1 when wantb is 0, so an empty b fails here even when no b result
                    // is wanted.
                    bFirstPageDim = b.GetLength(0);
                    if (bFirstPageDim < bDim1)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    bi = b.GetLength(1);
                    if (bi < wantb_o)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    if (bDim1 < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (wantb_o < 0)
                        throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
                
                // Copies back only the bDim1 by wantb_o block; all other cells of b keep their
                // values. Example: ip = 3, lh = 5 and wantb = 1 give b[3, 4] = b_x[4, 3].
                if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
                {
                    for (xi = 0; xi < bDim1; ++xi)
                    {
                        for (int xj = 0; xj < wantb_o; ++xj)
                            b[xi, xj] = b_x[xj, xi];
                    }
                }
                
                // Runs the same checks for vf, which needs ip rows and lh columns when wantvf is
                // positive. Results are copied in the order b, vf, pe, so a failure here leaves b
                // already written.
                if (vf.Length != 0 || wantvf_o != 1)
                {
                    vfFirstPageDim = vf.GetLength(0);
                    if (vfFirstPageDim < vfDim1)
                        throw new SelteRia("Invalid dimension for array vf : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    vfi = vf.GetLength(1);
                    if (vfi < wantvf_o)
                        throw new SelteRia("Invalid dimension for array vf : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    if (vfDim1 < 0)
                        throw new SelteRia("Invalid dimension for array vf : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (wantvf_o < 0)
                        throw new SelteRia("Invalid dimension for array vf : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes vf_x back into the leading vfDim1 by wantvf_o block of vf.
                if (vf.GetLength(0) > 0 && vf.GetLength(1) > 0)
                {
                    for (xi = 0; xi < vfDim1; ++xi)
                    {
                        for (int xj = 0; xj < wantvf_o; ++xj)
                            vf[xi, xj] = vf_x[xj, xi];
                    }
                }
                
                // pe needs lpec rows and, for a positive lpec, lh columns. When lpec is zero or
                // less, pe still needs at least one row.
                if (pe.Length != 0 || lpec_o != 1)
                {
                    pecFirstPageDim = pe.GetLength(0);
                    if (pecFirstPageDim < peDim1)
                        throw new SelteRia("Invalid dimension for array pe : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    pei = pe.GetLength(1);
                    if (pei < lpec_o)
                        throw new SelteRia("Invalid dimension for array pe : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    if (peDim1 < 0)
                        throw new SelteRia("Invalid dimension for array pe : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (lpec_o < 0)
                        throw new SelteRia("Invalid dimension for array pe : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }
    
                // Transposes pe_x back into the leading peDim1 by lpec_o block of pe.
                if (pe.GetLength(0) > 0 && pe.GetLength(1) > 0)
                {
                    for (xi = 0; xi < peDim1; ++xi)
                    {
                        for (int xj = 0; xj < lpec_o; ++xj)
                            pe[xi, xj] = pe_x[xj, xi];
                    }
                }
            }
            catch (SelteRia e)
            {
                // A dimension error ends the method with the exception's ErrorNumber as ifail.
                // Outputs not yet copied are left untouched.
                ifail = e.ErrorNumber;
                string nagError = "g02kb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagError + " returned with ifail " + ifail + "\n");
                return;
            }
            catch (Exception e)
            {
                // Any other exception, such as from a null array argument or an overflowing
                // allocation, ends the method with ifail -9000.
                ifail = -9000;
                string nagError = "g02kb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + nagError + " returned with ifail -9000, execution failed. ");
                return;
            }
        }
    }

}
