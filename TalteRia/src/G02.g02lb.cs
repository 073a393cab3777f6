/*
 * Checks the sizes of the caller's arrays, copies the two-dimensional inputs into column-major
 * work arrays, calls a 32-bit or 64-bit entry point chosen by pointer size, and copies the
 * two-dimensional results back into the caller's arrays. One-dimensional arrays (isx, xbar, ybar,
 * xstd, ystd and xcv) are handed to the routine directly, without copying. When the routine
 * returns a nonzero ifail, its error buffer is parsed into a readable warning, and the result
 * arrays are still copied out afterwards. Size errors found here throw SelteRia, which is caught
 * at the end of the method and reported through ifail and a warning.
 */
namespace TalteRia
{
    using System;
    using System.Text;
    using System.Text.RegularExpressions;
    
    /// <summary>
    /// Contains all interfaces to the chapter G02.
    /// </summary>
    public static partial class G02
    {
        /// <summary>
        /// ifail is the method's only status output. It stays 0 when the routine returns 0, holds
        /// the routine's own code when that is nonzero, becomes e.ErrorNumber when a SelteRia size
        /// check fails, and becomes -9000 for any other exception. The copy loops expect these
        /// shapes: x is n by mx, y is n by my, xres is n by ip, yres is n by my, w and p are ip by
        /// maxfac, t and u are n by maxfac, c is my by maxfac, and ycv is maxfac by my.
        /// </summary>
        public static void g02lb(int n, int mx, double[,] x, int[] isx, int ip, int my, double[,] y, double[] xbar, double[] ybar, int iscale, double[] xstd, double[] ystd, int maxfac, int maxit, double tau, double[,] xres, double[,] yres, double[,] w, double[,] p, double[,] t, double[,] c, double[,] u, double[] xcv, double[,] ycv, out int ifail)
        {
            // Starts at zero; every later path either leaves it, takes the value the routine
            // leaves, or overwrites it in a catch block.
            ifail = 0;
            // The routine receives this buffer for an ASCII error text, and errbuf_len passes its
            // size of 200 bytes. The text is decoded only when ifail comes back nonzero.
            byte[] errbuf = new byte[200];
            int ldx;
            int errbuf_len = 200;
            // This delegate is passed to the routine together with PrintManager's handle object
            // for the current pointer size.
            PrintManager.MessageLogger print_rec = PrintManager.Message;
            int sorder;
            int ldxres;
            int ldyres;
            int ldw;
            int ldp;
            int ldt;
            int ldc;
            int ldu;
            int ldycv;

            sorder = 1;
            // Each ld value is the leading dimension, or row count, of a column-major work array:
            // n for x, xres, yres, t and u; ip for w and p; my for c; maxfac for ycv.
            ldx = n;
            ldxres = n;
            ldyres = n;
            ldw = ip;
            ldp = ip;
            ldt = n;
            ldc = my;
            ldu = n;
            ldycv = maxfac;

            try
            {
                double[,] dwork_x = null;
                // The size checks are skipped only when x is empty and mx is 1, so in that case
                // the work array below stays all zeros. Otherwise x must have at least n rows and
                // mx columns.
                if (!(x.Length == 0 && mx == 1))
                {
                    if (x.GetLength(0) < ldx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (x.GetLength(1) < mx)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (mx < 0)
                    {
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // The work array has its dimensions swapped. In C# row-major storage, dwork_x[j,
                // i] sits at offset j*n + i, which is column-major order with leading dimension n.
                // For n = 3 and mx = 2, x[1, 0] lands at offset 1 and x[1, 1] at offset 4.
                dwork_x = new double[mx, ldx];
                // Copying is skipped when either dimension of x is zero. Only the first n rows and
                // mx columns are read, so any extra rows or columns in x are ignored.
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldx; i++)
                    {
                        for (j = 0; j < mx; j++)
                        {
                            dwork_x[j, i] = x[i, j];
                        }
                    }
                }

                int ldy;
                // y's leading dimension is n, the same as x's, so both need at least n rows.
                ldy = n;
                double[,] dwork_y = null;
                // Same rule as for x: an empty y with my equal to 1 skips the checks and leaves
                // dwork_y all zeros. Otherwise y needs at least n rows and my columns.
                if (!(y.Length == 0 && my == 1))
                {
                    if (y.GetLength(0) < ldy)
                    {
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (y.GetLength(1) < my)
                    {
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldy < 0)
                    {
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (my < 0)
                    {
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // dwork_y is column-major with leading dimension ldy = n and is built by the same
                // transpose as dwork_x.
                dwork_y = new double[my, ldy];
                if (y.GetLength(0) > 0 && y.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldy; i++)
                    {
                        for (j = 0; j < my; j++)
                        {
                            dwork_y[j, i] = y[i, j];
                        }
                    }
                }

                // These sign checks come before the work arrays below are allocated. A negative
                // ip, n, my or maxfac would otherwise make the allocation throw an
                // OverflowException, which would only surface as ifail -9000; here it becomes a
                // SelteRia of type InvalidDimension instead.
                if (ip < 0)
                {
                    throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (my < 0)
                {
                    throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (ip < 0)
                {
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (ip < 0)
                {
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (my < 0)
                {
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (n < 0)
                {
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (my < 0)
                {
                    throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                if (maxfac < 0)
                {
                    throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Output work arrays, again with swapped dimensions so that each is column-major
                // with the leading dimension set above. For example, dwork_w[j, i] holds row i,
                // column j of an ip by maxfac result. They start zeroed, are passed to the
                // routine, and are read back after it returns.
                double[,] dwork_xres = new double[ip, n];
                double[,] dwork_yres = new double[my, n];
                double[,] dwork_w = new double[maxfac, ip];
                double[,] dwork_p = new double[maxfac, ip];
                double[,] dwork_t = new double[maxfac, n];
                double[,] dwork_c = new double[maxfac, my];
                double[,] dwork_u = new double[maxfac, n];
                double[,] dwork_ycv = new double[my, maxfac];
                // The one-dimensional arrays are only length-checked, not copied: xbar needs ip
                // entries and ybar needs my entries. Longer arrays are accepted.
                if (xbar.Length < ip)
                {
                    throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (ybar.Length < my)
                {
                    throw new SelteRia("Invalid dimension for array ybar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                // xstd and ystd are checked only when iscale is 1. For any other iscale value they
                // may be shorter, or even empty.
                if (iscale == 1 && xstd.Length < ip)
                {
                    throw new SelteRia("Invalid dimension for array xstd : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                if (iscale == 1 && ystd.Length < my)
                {
                    throw new SelteRia("Invalid dimension for array ystd : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                }
                // ifail is passed by reference, so the routine receives 1 on entry. The value it
                // leaves is what the checks below and the caller see.
                ifail = 1;
                // IntPtr.Size is 4 in a 32-bit process, so that case uses the 32-bit entry point
                // and PrintManager's 32-bit handle object. Every other size takes the 64-bit path.
                if (IntPtr.Size == 4) {
                    G02LBFT32(ref sorder, print_rec, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref n, ref mx, dwork_x, ref ldx, isx, ref ip, ref my, dwork_y, ref ldy, xbar, ybar, ref iscale, xstd, ystd, ref maxfac, ref maxit, ref tau, dwork_xres, ref ldxres, dwork_yres, ref ldyres, dwork_w, ref ldw, dwork_p, ref ldp, dwork_t, ref ldt, dwork_c, ref ldc, dwork_u, ref ldu, xcv, dwork_ycv, ref ldycv, errbuf, errbuf_len, ref ifail);
                } else {
                    // The 64-bit entry point takes ifail before errbuf_len, the reverse of the
                    // 32-bit call. Each call's argument order must match its own declaration.
                    G02LBFT64(ref sorder, print_rec, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref n, ref mx, dwork_x, ref ldx, isx, ref ip, ref my, dwork_y, ref ldy, xbar, ybar, ref iscale, xstd, ystd, ref maxfac, ref maxit, ref tau, dwork_xres, ref ldxres, dwork_yres, ref ldyres, dwork_w, ref ldw, dwork_p, ref ldp, dwork_t, ref ldt, dwork_c, ref ldc, dwork_u, ref ldu, xcv, dwork_ycv, ref ldycv, errbuf, ref ifail, errbuf_len);
                }


                // A nonzero ifail from the routine only produces a warning. The method does not
                // return early, and the result arrays are still copied out below.
                if (ifail != 0)
                {
                    string Message = "";
                    string funcname = "g02lb";
                    ASCIIEncoding enc = new ASCIIEncoding();
                    // The whole 200-byte buffer is decoded, including any trailing zero bytes; the
                    // token pattern below does not match those bytes.
                    string mess_err = enc.GetString(errbuf);
                    // Splits the error text into runs of letters, digits, hyphens, dots and plus
                    // signs; the range "---" adds only the hyphen. In the branches below, token 1
                    // is the error number and tokens 3 and 4 carry the reported values. A text
                    // with four tokens therefore fills one placeholder, and one with five tokens
                    // fills two.
                    MatchCollection info = Regex.Matches(mess_err, "[a-zA-Z0-9---.\\+]+");
                    int info_length = info.Count;
                    // The -399 code is tested first and needs no tokens; its message is fixed
                    // text.
                    if(ifail == -399) {
                        Message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if(info_length > 2) {
                        // Every branch below needs at least three tokens. With two or fewer,
                        // Message stays empty and the warning still prints the ifail value.
                        string errtype = info[1].Value;
                        // Int32.Parse throws FormatException when token 1 is not an integer. The
                        // general handler at the end catches it, sets ifail to -9000, and the
                        // result copying is skipped.
                        int errnum = Int32.Parse(errtype);
                        // Each branch requires the error number, the token count and the ifail
                        // value to agree. For example, error number 1 with four tokens and ifail 1
                        // formats token 3 as n. Any combination not listed leaves Message empty.
                        if(errtype == "1" && info_length == 4 && ifail == 1) {
                            Message = string.Format("On entry, n = {0}.\n Constraint: n > 1.",info[3].Value);
                        }
                        else if(errtype == "2" && info_length == 4 && ifail == 1) {
                            Message = string.Format("On entry, mx = {0}.\n Constraint: mx > 1.",info[3].Value);
                        }
                        else if(errtype == "4" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "5" && info_length == 4 && ifail == 1) {
                            Message = string.Format("On entry, element {0} of isx is invalid.",info[3].Value);
                        }
                        else if(errtype == "6" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, ip = {0} and mx = {1}.\n Constraint: 1 < ip <= mx.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "7" && info_length == 4 && ifail == 1) {
                            Message = string.Format("On entry, my = {0}.\n Constraint: my >= 1.",info[3].Value);
                        }
                        else if(errtype == "9" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array y = {0} and n = {1}.\n Constraint: first dimension of array y >= n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "12" && info_length == 4 && ifail == 1) {
                            Message = string.Format("On entry, iscale = {0}.\n Constraint: iscale = -1 , 1.",info[3].Value);
                        }
                        else if(errtype == "15" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, maxfac = {0} and ip = {1}.\n Constraint: 1 <= maxfac <= ip.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "16" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, my = {0} and maxit = {1}.\n Constraint: if my > 1, maxit > 1.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "17" && info_length == 4 && ifail == 2) {
                            Message = string.Format("On entry, tau = {0}.\n Constraint: if my > 1, tau > 0.0.",info[3].Value);
                        }
                        else if(errtype == "19" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array xres = {0} and n = {1}.\n Constraint: first dimension of array xres >= n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "21" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array yres = {0} and n = {1}.\n Constraint: first dimension of array yres < n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "23" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array w = {0} and ip = {1}.\n Constraint: first dimension of array w >= ip.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "25" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array p = {0} and ip = {1}.\n Constraint: first dimension of array p >= ip.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "27" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array t = {0} and n = {1}.\n Constraint: first dimension of array t >= n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "29" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array c = {0} and my = {1}.\n Constraint: first dimension of array c >= my.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "31" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array u = {0} and n = {1}.\n Constraint: first dimension of array u >= n.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "34" && info_length == 5 && ifail == 2) {
                            Message = string.Format("On entry, first dimension of array ycv = {0} and\n maxfac = {1}.\n Constraint: first dimension of array ycv >= maxfac.",info[3].Value,info[4].Value);
                        }
                        else if(errtype == "66" && info_length == 5 && ifail == 3) {
                            // Error 66 is matched only with ifail 3 and five tokens. It reports ip
                            // against the sum of isx, both values taken from the routine's text.
                            Message = string.Format("On entry, ip is not equal to the sum of isx elements:\n ip = {0}, sum( isx) = {1}.",info[3].Value,info[4].Value);
                        }
                        else if(info_length == 3 && ifail == -999) {
                            Message = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // The warning is raised for every nonzero ifail, with whatever Message was
                    // chosen, which may be empty.
                    PrintManager.Warning("\n  Message \n" + Message + "\n    Call to    " + funcname + " returned with ifail = " + ifail + "\n");
                }                

                // Output checks run only after the routine returns, so a too-small xres is
                // reported after the computation. An empty xres with ip equal to 1 skips them.
                // When a check throws, ifail is replaced by the SelteRia error number and no later
                // output array is written.
                if (!(xres.Length == 0 && ip == 1))
                {
                    if (xres.GetLength(0) < ldxres)
                    {
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (xres.GetLength(1) < ip)
                    {
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldxres < 0)
                    {
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (ip < 0)
                    {
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // Reverse transpose: xres[i, j] = dwork_xres[j, i] for i below n and j below ip.
                // With n = 2 and ip = 3, xres[1, 2] reads dwork_xres[2, 1], at offset 2*2+1 = 5 of
                // the column-major block.
                if (xres.GetLength(0) > 0 && xres.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldxres; i++)
                    {
                        for (j = 0; j < ip; j++)
                        {
                            xres[i, j] = dwork_xres[j, i];
                        }
                    }
                }

                // yres follows the same pattern with n rows and my columns. Its checks are skipped
                // only for an empty yres with my equal to 1.
                if (!(yres.Length == 0 && my == 1))
                {
                    if (yres.GetLength(0) < ldyres)
                    {
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (yres.GetLength(1) < my)
                    {
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldyres < 0)
                    {
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (my < 0)
                    {
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // Copying is skipped when yres has a zero dimension, which leaves the caller's
                // array untouched.
                if (yres.GetLength(0) > 0 && yres.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldyres; i++)
                    {
                        for (j = 0; j < my; j++)
                        {
                            yres[i, j] = dwork_yres[j, i];
                        }
                    }
                }

                // w, p, t, c and u share one rule: the checks are skipped for an empty array with
                // maxfac equal to 1, and otherwise the column count must reach maxfac.
                if (!(w.Length == 0 && maxfac == 1))
                {
                    if (w.GetLength(0) < ldw)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (w.GetLength(1) < maxfac)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldw < 0)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (maxfac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // w and p take ldw = ldp = ip rows, so only the first ip rows and maxfac columns
                // are written. Anything beyond that stays as the caller left it.
                if (w.GetLength(0) > 0 && w.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldw; i++)
                    {
                        for (j = 0; j < maxfac; j++)
                        {
                            w[i, j] = dwork_w[j, i];
                        }
                    }
                }

                if (!(p.Length == 0 && maxfac == 1))
                {
                    if (p.GetLength(0) < ldp)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (p.GetLength(1) < maxfac)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldp < 0)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (maxfac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                if (p.GetLength(0) > 0 && p.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldp; i++)
                    {
                        for (j = 0; j < maxfac; j++)
                        {
                            p[i, j] = dwork_p[j, i];
                        }
                    }
                }

                if (!(t.Length == 0 && maxfac == 1))
                {
                    if (t.GetLength(0) < ldt)
                    {
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (t.GetLength(1) < maxfac)
                    {
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldt < 0)
                    {
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (maxfac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // t is filled with n rows and maxfac columns from a maxfac by n work array, and u
                // follows the same layout.
                if (t.GetLength(0) > 0 && t.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldt; i++)
                    {
                        for (j = 0; j < maxfac; j++)
                        {
                            t[i, j] = dwork_t[j, i];
                        }
                    }
                }

                if (!(c.Length == 0 && maxfac == 1))
                {
                    if (c.GetLength(0) < ldc)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (c.GetLength(1) < maxfac)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldc < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (maxfac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // c takes my rows, since ldc is my, and maxfac columns from dwork_c, which is
                // maxfac by my.
                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldc; i++)
                    {
                        for (j = 0; j < maxfac; j++)
                        {
                            c[i, j] = dwork_c[j, i];
                        }
                    }
                }

                if (!(u.Length == 0 && maxfac == 1))
                {
                    if (u.GetLength(0) < ldu)
                    {
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (u.GetLength(1) < maxfac)
                    {
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldu < 0)
                    {
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (maxfac < 0)
                    {
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                if (u.GetLength(0) > 0 && u.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldu; i++)
                    {
                        for (j = 0; j < maxfac; j++)
                        {
                            u[i, j] = dwork_u[j, i];
                        }
                    }
                }

                // ycv is the exception to the maxfac rule above: its rows come from ldycv = maxfac
                // and its columns from my. Its checks are skipped for an empty ycv with my equal
                // to 1.
                if (!(ycv.Length == 0 && my == 1))
                {
                    if (ycv.GetLength(0) < ldycv)
                    {
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ycv.GetLength(1) < my)
                    {
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
                    }

                    if (ldycv < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                    if (my < 0)
                    {
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                    }

                }

                // This is the last copy in the try block; reaching its end leaves ifail as the
                // routine set it.
                if (ycv.GetLength(0) > 0 && ycv.GetLength(1) > 0)
                {
                    int i;
                    int j;
                    for (i = 0; i < ldycv; i++)
                    {
                        for (j = 0; j < my; j++)
                        {
                            ycv[i, j] = dwork_ycv[j, i];
                        }
                    }
                }

            } catch (SelteRia e) {
                // A SelteRia from any size check, before or after the call, ends the method here
                // with ifail set to its ErrorNumber. Output arrays after the failing one are not
                // written.
                ifail = e.ErrorNumber;
               
                string funcname = "g02lb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + funcname + " returned with ifail " + ifail + "\n");
            } catch (Exception e) {
                // Any other exception, such as a failed parse of the error number or one raised
                // during the call, is reported with ifail -9000 and the exception's message.
                ifail = -9000;
                string funcname = "g02lb";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + funcname + " returned with ifail -9000, execution failed. ");
            }
        }
    }
}
