/*
 * Validates and reshapes the arrays for g02la, calls G02LAFT32 or G02LAFT64, and copies the
 * results back. Each matrix argument's required rows and columns are derived from n, mx, my, ip
 * and maxfac. The inputs x and y are checked and copied into transposed scratch arrays. Eight
 * result matrices come back through transposed scratch arrays and are copied out after the call. A
 * nonzero ifail from the call yields a warning whose text is picked by splitting the enquire
 * buffer into tokens. Dimension problems throw SelteRia, which the catch blocks turn into ifail
 * and a PrintManager warning; any other exception gives ifail -9000.
 */
using System;

namespace TalteRia
{
    /// <summary>
    /// Provides methods for statistics and statistical functions
    /// </summary>
    public static partial class G02
    {
        /// <summary>Input mandatory parameters n, mx, x, isx, ip, my, y, xbar, ybar, iscale, xstd, ystd, maxfac </summary> 
        /// <summary>Output parameters xres, yres, w, p, t, c, u, xcv, ycv, ifail </summary> 
        public static void g02la(int n, int mx, double[ , ] x, int[] isx, int ip, int my, double[ , ] y, double[] xbar, double[] ybar, int iscale, double[] xstd, double[] ystd, int maxfac, double[ , ] xres, double[ , ] yres, double[ , ] w, double[ , ] p, double[ , ] t, double[ , ] c, double[ , ] u, double[] xcv, double[ , ] ycv, out int ifail)
        {

            ifail = 0;
            // Status buffer filled by the called routine. After a nonzero ifail its ASCII text is
            // split into tokens that select and fill the warning message, and lenquire passes its
            // length.
            byte[] enquire = new byte[200];
            int lenquire = 200;
            lenquire = enquire.Length;
            int intOption1 = 1;
            int xxDim1;
            int yyDim1;
            int xresDim1;
            int xresDim2;
            int yresDim1;
            int yresDim2;
            int wDim1;
            int wDim2;
            int pDim1;
            int pDim2;
            int tDim1;
            int tDim2;
            int cDim1;
            int cDim2;
            int uDim1;
            int uDim2;
            int ycvDim1;
            int ycvDim2;

            int xFirstPageDim = 0;
            int xSecondPageDim = 0;

            int xi = 1;
            double[,] x_x = null;
            int yFirstPageDim = 0;
            int ySecondPageDim = 0;
            int xresFirstPageDim = 0;
            int xresi = 0;
            int yresFirstPageDim = 0;
            int yresi = 0;
            int wFirstPageDim = 0;
            int wi = 0;
            int pFirstPageDim = 0;
            int pi = 0;
            int tFirstPageDim = 0;
            int ti = 0;
            int cFirstPageDim = 0;
            int ci = 0;
            int uFirstPageDim = 0;
            int ui = 0;
            int ycvFirstPageDim = 0;
            int ycvi = 0;
            double[,] y_x = null;
            double[,] xres_x = null;
            double[,] yres_x = null;
            double[,] w_x = null;
            double[,] p_x = null;
            double[,] t_x = null;
            double[,] c_x = null;
            double[,] u_x = null;
            double[,] ycv_x = null;

            try
            {
                // parameter checks
                xxDim1 = n;
                // Each Dim1 and Dim2 pair gives the least rows by columns the caller's array must
                // have. x and y are n by mx and n by my; xres is n by ip; yres is n by my; w and p
                // are ip by maxfac; t and u are n by maxfac; c is my by maxfac. The Dim1 values
                // also go to the routine as the leading dimensions of the transposed scratch
                // arrays.
                yyDim1 = n;
                xresDim1 = n;
                xresDim2 = ip;
                yresDim1 = n;
                yresDim2 = my;
                wDim1 = ip;
                wDim2 = maxfac;
                pDim1 = ip;
                pDim2 = maxfac;
                tDim1 = n;
                tDim2 = maxfac;
                cDim1 = my;
                cDim2 = maxfac;
                uDim1 = n;
                uDim2 = maxfac;
                ycvDim1 = maxfac;
                // ycv is the only result whose rows follow maxfac: it is maxfac by my.
                ycvDim2 = my;

                // The x checks are skipped only when x is empty and mx is 1. A null x throws
                // NullReferenceException here, and that ends in the general catch.
                if (x.Length != 0 || mx != 1)
                {
                    xFirstPageDim = x.GetLength(0);
                    // x must have at least n rows and mx columns; anything beyond that is ignored.
                    if (xFirstPageDim < xxDim1)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    xSecondPageDim = x.GetLength(1);
                    if (xSecondPageDim < mx)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    // A negative n or mx is rejected here only when the checks run. Otherwise the
                    // x_x allocation below throws OverflowException, which is reported as ifail
                    // -9000.
                    if (xxDim1 < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (mx < 0)
                        throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Rows and columns are swapped, so each column of x sits contiguously in x_x.
                // Example: n = 4 and mx = 3 give a 3 by 4 array, with x[3, 2] at x_x[2, 3].
                x_x = new double[mx, xxDim1];

                // Copies only the leading n by mx block. An empty x leaves x_x all zeros.
                if (x.GetLength(0) > 0 && x.GetLength(1) > 0)
                {
                    for (xi = 0; xi < xxDim1; ++xi)
                    {
                        for (int xj = 0; xj < mx; ++xj)
                            x_x[xj, xi] = x[xi, xj];
                    }
                }

                // Runs the same checks for y against n rows and my columns. They are skipped only
                // when y is empty and my is 1.
                if (y.Length != 0 || my != 1)
                {
                    yFirstPageDim = y.GetLength(0);
                    if (yFirstPageDim < yyDim1)
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    ySecondPageDim = y.GetLength(1);
                    if (ySecondPageDim < my)
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    if (yyDim1 < 0)
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    
                    if (my < 0)
                        throw new SelteRia("Invalid dimension for array y : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposed scratch copy of y, my by n, filled the same way as x_x.
                y_x = new double[my, yyDim1];
                
                if (y.GetLength(0) > 0 && y.GetLength(1) > 0)
                {
                    for (xi = 0; xi < yyDim1; ++xi)
                    {
                        for (int xj = 0; xj < my; ++xj)
                            y_x[xj, xi] = y[xi, xj];
                    }
                }
                // Negative derived sizes are reported as dimension errors here. Without these
                // checks, the allocations below would throw OverflowException and the general
                // catch would report ifail -9000 instead.
                if (xresDim2 < 0)
                    throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (xresDim1 < 0)
                    throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (yresDim2 < 0)
                    throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (yresDim1 < 0)
                    throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (wDim2 < 0)
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (wDim1 < 0)
                    throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (pDim2 < 0)
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (pDim1 < 0)
                    throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (tDim2 < 0)
                    throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (tDim1 < 0)
                    throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (cDim2 < 0)
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (cDim1 < 0)
                    throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (uDim2 < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (uDim1 < 0)
                    throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                if (ycvDim2 < 0)
                    throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                if (ycvDim1 < 0)
                    throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

                // The result scratch arrays are allocated columns first, the transpose of the
                // shapes the caller supplies. They hold zeros until the routine fills them.
                xres_x = new double[xresDim2, xresDim1];

                yres_x = new double[yresDim2, yresDim1];

                w_x = new double[wDim2, wDim1];

                p_x = new double[pDim2, pDim1];

                t_x = new double[tDim2, tDim1];

                c_x = new double[cDim2, cDim1];

                u_x = new double[uDim2, uDim1];

                ycv_x = new double[ycvDim2, ycvDim1];

                // The vector inputs are checked only for length: xbar needs ip entries and ybar
                // needs my entries.
                if (xbar.Length < ip)
                    throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                if (ybar.Length < my)
                    throw new SelteRia("Invalid dimension for array ybar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                // xstd and ystd are length-checked only when iscale is 1. For any other iscale
                // they are passed through as given.
                if (iscale == 1 && xstd.Length < ip)
                    throw new SelteRia("Invalid dimension for array xstd : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                if (iscale == 1 && ystd.Length < my)
                    throw new SelteRia("Invalid dimension for array ystd : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);

                // ifail enters the routine by reference as 1. Its value afterwards decides the
                // warning and the method's result.
                ifail = 1;

                // Process bitness picks the entry point, and both calls also receive
                // PrintManager.Message and a delegate object matching the bitness. The 64-bit call
                // takes lenquire after ifail rather than before it, so argument changes must be
                // mirrored in both. isx and xcv are passed without checks and are not copied back
                // here.
                if(Environment.Is64BitProcess == false) G02LAFT32(ref intOption1,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,ref n,ref mx,x_x,ref xxDim1,isx,ref ip,ref my,y_x,ref yyDim1,xbar,ybar,ref iscale,xstd,ystd,ref maxfac,xres_x,ref xresDim1,yres_x,ref yresDim1,w_x,ref wDim1,p_x,ref pDim1,t_x,ref tDim1,c_x,ref cDim1,u_x,ref uDim1,xcv,ycv_x,ref ycvDim1,enquire, lenquire, ref ifail);
                else G02LAFT64(ref intOption1,PrintManager.Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,ref n,ref mx,x_x,ref xxDim1,isx,ref ip,ref my,y_x,ref yyDim1,xbar,ybar,ref iscale,xstd,ystd,ref maxfac,xres_x,ref xresDim1,yres_x,ref yresDim1,w_x,ref wDim1,p_x,ref pDim1,t_x,ref tDim1,c_x,ref cDim1,u_x,ref uDim1,xcv,ycv_x,ref ycvDim1,enquire, ref ifail, lenquire);

                // A nonzero ifail only triggers a warning. The results are still checked and
                // copied back below.
                if (ifail != 0 ) 
                {
                    string msgIfail = "";
                    string nagName = "g02la";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding ();
                    string sFromAssembly = enc.GetString (enquire);
                    // Tokens are runs of letters, digits, '-', '.' and '+'. Token 1 is the message
                    // code, and tokens 3 and 4 are the values quoted in the message.
                    System.Text.RegularExpressions.MatchCollection m2 = System.Text.RegularExpressions.Regex.Matches(sFromAssembly, @"[a-zA-Z0-9---.\+]+");
                
                    int svLength = m2.Count;
    
                    // The licence message depends on ifail alone and is chosen before the tokens
                    // are read.
                    if (ifail == -399)
                        msgIfail = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    else if (svLength > 2) 
                    {
                        // This lookup runs only when there are at least three tokens; otherwise
                        // msgIfail stays empty.
                        string EnqStr = m2[1].Value;
                        // The parsed number is discarded. A non-integer token 1 throws
                        // FormatException, which the general catch reports as ifail -9000.
                        int.Parse(EnqStr);
                        // The -999 case is tested first. It needs only three tokens and that
                        // ifail, whatever the code token holds.
                        if (svLength == 3 && ifail == -999)
                            msgIfail = string.Format("An internal error has occurred in this method .\nCheck the method call and any array sizes.\nIf the call is correct then please contact NAG for assistance.");
                        else if (EnqStr == "1" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, n = {0}.\n Constraint: n > 1.",m2[3].Value);
                        else if (EnqStr == "2" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, mx = {0}.\n Constraint: mx > 1.",m2[3].Value);
                        else if (EnqStr == "4" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "5" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, element {0} of isx is invalid.",m2[3].Value);
                        else if (EnqStr == "6" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, ip = {0} and mx = {1}.\n Constraint: 1 < ip <= mx.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "7" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, my = {0}.\n Constraint: my >= 1.",m2[3].Value);
                        else if (EnqStr == "9" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array y = {0} and n = {1}.\n Constraint: first dimension of array y >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "12" && svLength == 4 && ifail == 1)
                            msgIfail = string.Format("On entry, iscale = {0}.\n Constraint: iscale = -1 , 1.",m2[3].Value);
                        else if (EnqStr == "15" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, maxfac = {0} and ip = {1}.\n Constraint: 1 <= maxfac <= ip.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "17" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array xres = {0} and n = {1}.\n Constraint: first dimension of array xres >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "19" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array yres = {0} and n = {1}.\n Constraint: first dimension of array yres >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "21" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array w = {0} and ip = {1}.\n Constraint: first dimension of array w >= ip.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "23" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array p = {0} and ip = {1}.\n Constraint: first dimension of array p >= ip.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "25" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array t = {0} and n = {1}.\n Constraint: first dimension of array t >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "27" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array c = {0} and my = {1}.\n Constraint: first dimension of array c >= my.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "29" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array u = {0} and n = {1}.\n Constraint: first dimension of array u >= n.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "32" && svLength == 5 && ifail == 2)
                            msgIfail = string.Format("On entry, first dimension of array ycv = {0} and\n maxfac = {1}.\n Constraint: first dimension of array ycv >= maxfac.",m2[3].Value,m2[4].Value);
                        else if (EnqStr == "66" && svLength == 5 && ifail == 3)
                            msgIfail = string.Format("On entry, ip is not equal to the sum of isx elements:\n ip = {0}, sum( isx) = {1}.",m2[3].Value,m2[4].Value);
                    }
                    
                    // The warning is printed even when msgIfail is empty, and then the ifail value
                    // is the only detail shown.
                    PrintManager.Warning("\n  Message \n" + msgIfail + "\n    Call to    " + nagName + " returned with ifail = " + ifail + "\n");
                }
                

                // Outputs are checked after the call, in the order xres, yres, w, p, t, c, u, ycv.
                // A SelteRia thrown from here on replaces the routine's ifail, and results already
                // copied stay in the caller's arrays. This check is skipped only when xres is
                // empty and ip is 1.
                if (xres.Length != 0 || ip != 1)
                {
                    xresFirstPageDim = xres.GetLength(0);
                    // xres must have at least n rows and ip columns.
                    if (xresFirstPageDim < xresDim1)
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    xresi = xres.GetLength(1);
                    if (xresi < xresDim2)
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (xresDim1 < 0)
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (xresDim2 < 0)
                        throw new SelteRia("Invalid dimension for array xres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes back only the leading n by ip block; all other cells keep their
                // values. Example: n = 4 and ip = 2 give xres[3, 1] = xres_x[1, 3].
                if (xres.GetLength(0) > 0 && xres.GetLength(1) > 0)
                {
                    for (xi = 0; xi < xresDim1; ++xi)
                    {
                        for (int xj = 0; xj < xresDim2; ++xj)
                            xres[xi, xj] = xres_x[xj, xi];
                    }
                }

                // yres needs at least n rows and my columns. The check is skipped only when yres
                // is empty and my is 1.
                if (yres.Length != 0 || my != 1)
                {
                    yresFirstPageDim = yres.GetLength(0);
                    if (yresFirstPageDim < yresDim1)
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    yresi = yres.GetLength(1);
                    if (yresi < yresDim2)
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (yresDim1 < 0)
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (yresDim2 < 0)
                        throw new SelteRia("Invalid dimension for array yres : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes yres_x back into the leading n by my block of yres.
                if (yres.GetLength(0) > 0 && yres.GetLength(1) > 0)
                {
                    for (xi = 0; xi < yresDim1; ++xi)
                    {
                        for (int xj = 0; xj < yresDim2; ++xj)
                            yres[xi, xj] = yres_x[xj, xi];
                    }
                }

                // w needs at least ip rows and maxfac columns. The check is skipped only for an
                // empty w with maxfac equal to 1.
                if (w.Length != 0 || maxfac != 1)
                {
                    wFirstPageDim = w.GetLength(0);
                    if (wFirstPageDim < wDim1)
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    wi = w.GetLength(1);
                    if (wi < wDim2)
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (wDim1 < 0)
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (wDim2 < 0)
                        throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Copies the ip by maxfac block of w from w_x with the indices swapped.
                if (w.GetLength(0) > 0 && w.GetLength(1) > 0)
                {
                    for (xi = 0; xi < wDim1; ++xi)
                    {
                        for (int xj = 0; xj < wDim2; ++xj)
                            w[xi, xj] = w_x[xj, xi];
                    }
                }
                // p has the same required shape as w, ip by maxfac, and the same skip rule.
                if (p.Length != 0 || maxfac != 1)
                {
                    pFirstPageDim = p.GetLength(0);
                    if (pFirstPageDim < pDim1)
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    pi = p.GetLength(1);
                    if (pi < pDim2)
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (pDim1 < 0)
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (pDim2 < 0)
                        throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes p_x back into the leading ip by maxfac block of p.
                if (p.GetLength(0) > 0 && p.GetLength(1) > 0)
                {
                    for (xi = 0; xi < pDim1; ++xi)
                    {
                        for (int xj = 0; xj < pDim2; ++xj)
                            p[xi, xj] = p_x[xj, xi];
                    }
                }

                // t needs at least n rows and maxfac columns.
                if (t.Length != 0 || maxfac != 1)
                {
                    tFirstPageDim = t.GetLength(0);
                    if (tFirstPageDim < tDim1)
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    ti = t.GetLength(1);
                    if (ti < tDim2)
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (tDim1 < 0)
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (tDim2 < 0)
                        throw new SelteRia("Invalid dimension for array t : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes t_x back into the leading n by maxfac block of t.
                if (t.GetLength(0) > 0 && t.GetLength(1) > 0)
                {
                    for (xi = 0; xi < tDim1; ++xi)
                    {
                        for (int xj = 0; xj < tDim2; ++xj)
                            t[xi, xj] = t_x[xj, xi];
                    }
                }

                // c needs at least my rows and maxfac columns. The skip test still uses maxfac,
                // not my.
                if (c.Length != 0 || maxfac != 1)
                {
                    cFirstPageDim = c.GetLength(0);
                    if (cFirstPageDim < cDim1)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    ci = c.GetLength(1);
                    if (ci < cDim2)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (cDim1 < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (cDim2 < 0)
                        throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes c_x back into the leading my by maxfac block of c.
                if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
                {
                    for (xi = 0; xi < cDim1; ++xi)
                    {
                        for (int xj = 0; xj < cDim2; ++xj)
                            c[xi, xj] = c_x[xj, xi];
                    }
                }

                // u needs at least n rows and maxfac columns.
                if (u.Length != 0 || maxfac != 1)
                {
                    uFirstPageDim = u.GetLength(0);
                    if (uFirstPageDim < uDim1)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    ui = u.GetLength(1);
                    if (ui < uDim2)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (uDim1 < 0)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (uDim2 < 0)
                        throw new SelteRia("Invalid dimension for array u : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Transposes u_x back into the leading n by maxfac block of u.
                if (u.GetLength(0) > 0 && u.GetLength(1) > 0)
                {
                    for (xi = 0; xi < uDim1; ++xi)
                    {
                        for (int xj = 0; xj < uDim2; ++xj)
                            u[xi, xj] = u_x[xj, xi];
                    }
                }

                // ycv needs at least maxfac rows and my columns. Here the skip test uses my, so
                // the checks are skipped for an empty ycv only when my is 1.
                if (ycv.Length != 0 || my != 1)
                {
                    ycvFirstPageDim = ycv.GetLength(0);
                    if (ycvFirstPageDim < ycvDim1)
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    
                    ycvi = ycv.GetLength(1);
                    if (ycvi < ycvDim2)
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);

                    if (ycvDim1 < 0)
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);

                    if (ycvDim2 < 0)
                        throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
                }

                // Example: maxfac = 2 and my = 3 give a 3 by 2 ycv_x, and ycv[1, 2] = ycv_x[2, 1].
                if (ycv.GetLength(0) > 0 && ycv.GetLength(1) > 0)
                {
                    for (xi = 0; xi < ycvDim1; ++xi)
                    {
                        for (int xj = 0; xj < ycvDim2; ++xj)
                            ycv[xi, xj] = ycv_x[xj, xi];
                    }
                }
            }
            catch (SelteRia e)
            {
                // A dimension error ends the method with the exception's ErrorNumber as ifail.
                // Outputs not yet copied are left untouched.
                ifail = e.ErrorNumber;
                string nagError = "g02la";
                PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + nagError + " returned with ifail " + ifail + "\n");
                return;
            }
            catch (Exception e)
            {
                // Any other exception, such as from a null array or a non-integer code token, ends
                // the method with ifail -9000.
                ifail = -9000;
                string nagError = "g02la";
                PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + nagError + " returned with ifail -9000, execution failed. ");
                return;
            }
        }
    }

}
