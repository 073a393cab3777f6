/*
 * Wraps three native routines as static C# methods that all follow the same pipeline. Each one
 * checks the supplied array sizes against sizes derived from its scalar arguments, builds the
 * buffers handed to the native entry point, and calls the 32- or 64-bit entry chosen by pointer
 * size. A nonzero ifail, together with the text left in a 200-byte error buffer, becomes a
 * warning, and outputs are then checked and copied back into the caller's arrays. g02lc and g02ld
 * pass matrices as transposed copies with sorder 1, while g02qf passes its arrays directly with
 * sorder 2. Failures raised inside each try block end up in the out parameter ifail: native codes
 * pass through, a SelteRia supplies its own number, and any other exception gives -9000.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
 
namespace TalteRia
{
    public static partial class G02
    {
#region g02lc
		/// <summary>
		/// Validates p, c and w (ip or my rows by maxfac columns) and ycv, transposes them into
		/// buffers for the native call, and afterwards copies the native results into b, ob and
		/// vip. Output sizes come from the scalars: b needs ip rows and my columns, ob needs ip + 1
		/// rows when orig is 1 and one row otherwise, and vip needs ip rows and vipopt columns when
		/// vipopt is nonzero. The output arrays are written even when ifail comes back nonzero,
		/// because the copy-back runs after the warning regardless.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024", Justification = "Interface consistency")]
        public static void g02lc(int ip, int my, int maxfac, int nfact, double[,] p, double[,] c, double[,] w, double rcond, double[,] b, int orig, double[] xbar, double[] ybar, int iscale, double[] xstd, double[] ystd, double[,] ob, int vipopt, double[,] ycv, double[,] vip, out int ifail)
        {
        #region Invalidate out args
        // ifail is zeroed before the try so the out parameter is assigned on every path, including
        // when a check throws before the native call.
        ifail = 0;
        #endregion         
            try {
        #region Input error-recording
        // The native routine receives this buffer for its diagnostic text, and its length travels
        // with it as a separate argument.
        byte[] errbuf = new byte[200];
        int errbuf_len = 200; 
        #endregion
        
        #region div arg
        // sorder 1 goes with the transposed buffers built below; the same value is passed to the
        // native call by reference.
        Int32 sorder = 1;
         #endregion
         #region Check required dimensions
                // The leading dimension passed with each buffer equals the row count of the
                // caller's matrix, which after transposition is the length of one buffer row: p, w
                // and b use ip, and c uses my.
                Int32 ldp = ip;
                Int32 ldc = my;
                Int32 ldw = ip;
                Int32 ldb = ip;
                Int32 ldob = 0;
                // orig of 1 adds one row to ob; for ip = 4 that gives ldob = 5 and an ob buffer of
                // my by 5. Any other orig value gives ldob = 1.
                if (orig == 1) {
                       ldob = ip + 1;
                } else {
                       ldob = 1;
                }
                // With vipopt 0 the ycv and vip leading dimensions both stay 0, so their buffers
                // below have no elements. With vipopt nonzero, ycv uses nfact rows and vip uses ip
                // rows.
                Int32 ldycv = 0;
                if (vipopt != 0) {
                       ldycv = nfact;
                } 
                Int32 ldvip = 0;
                if (vipopt != 0) {
                    ldvip = ip;
                } 
		#endregion
         #region Trans arg
         // Size checks are skipped only when p is empty and maxfac is 1; otherwise p must have at
         // least ip rows and maxfac columns. The negative-count tests come after the size
         // comparisons, which a negative count cannot fail, so they still throw for it.
         if (p.Length != 0 || maxfac != 1)
         {
             if (p.GetLength(0) < ip)
                 throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (p.GetLength(1) < maxfac)
                 throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ip < 0)
                 throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (maxfac < 0)
                 throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         // Copies p transposed into a maxfac by ip buffer. Because C# rectangular arrays are
         // row-major, p[i, j] lands at offset j * ip + i, which is column-major order with leading
         // dimension ldp; for ip = 3, p[2, 1] sits at offset 5. Rows or columns of p beyond ip or
         // maxfac are ignored, and if p has a zero dimension the copy is skipped and the buffer
         // stays zero.
         double[,] dverwriteinp0 = new double[maxfac, ip];
         if (p.GetLength(0) > 0 && p.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < ip; i++)
             {
                 for (Int32 j = 0; j < maxfac; j++)
                 {
                     dverwriteinp0[j, i] = p[i, j];
                 }
             }
         }
         // c goes through the same checks as p, but with my rows instead of ip.
         if (c.Length != 0 || maxfac != 1)
         {
             if (c.GetLength(0) < my)
                 throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (c.GetLength(1) < maxfac)
                 throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array c : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (maxfac < 0)
                 throw new SelteRia("Invalid dimension for array c : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         // Same transposed copy as for p, giving a maxfac by my buffer whose leading dimension ldc
         // is my.
         double[,] dverwriteinp1 = new double[maxfac, my];
         if (c.GetLength(0) > 0 && c.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < my; i++)
             {
                 for (Int32 j = 0; j < maxfac; j++)
                 {
                     dverwriteinp1[j, i] = c[i, j];
                 }
             }
         }
         // w is validated and copied exactly like p, with ip rows and maxfac columns.
         if (w.Length != 0 || maxfac != 1)
         {
             if (w.GetLength(0) < ip)
                 throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (w.GetLength(1) < maxfac)
                 throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ip < 0)
                 throw new SelteRia("Invalid dimension for array w : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (maxfac < 0)
                 throw new SelteRia("Invalid dimension for array w : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         double[,] dverwriteinp2 = new double[maxfac, ip];
         if (w.GetLength(0) > 0 && w.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < ip; i++)
             {
                 for (Int32 j = 0; j < maxfac; j++)
                 {
                     dverwriteinp2[j, i] = w[i, j];
                 }
             }
         }
         // ycv needs ldycv rows and my columns; the checks are skipped only when ycv is empty and
         // my is 1. When vipopt is 0, ldycv is 0, so the row check always passes and the copy loop
         // runs no iterations.
         if (ycv.Length != 0 || my != 1)
         {
             if (ycv.GetLength(0) < ldycv)
                 throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ycv.GetLength(1) < my)
                 throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldycv < 0)
                 throw new SelteRia("Invalid dimension for array ycv : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array ycv : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         // The buffer is my by ldycv, the transposed shape of the first ldycv rows and first my
         // columns of ycv.
         double[,] dverwriteinp8 = new double[my, ldycv];
         if (ycv.GetLength(0) > 0 && ycv.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < ldycv; i++)
             {
                 for (Int32 j = 0; j < my; j++)
                 {
                     dverwriteinp8[j, i] = ycv[i, j];
                 }
             }
         }
         // b, ob and vip are not copied in, so before the call only their counts are checked for
         // sign. Their real shapes are compared after the call, when results are copied back.
         if (my < 0)
             throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ldb < 0)
             throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         if (my < 0)
             throw new SelteRia("Invalid dimension for array ob : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ldob < 0)
             throw new SelteRia("Invalid dimension for array ob : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         if (vipopt < 0)
             throw new SelteRia("Invalid dimension for array vip : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ldvip < 0)
             throw new SelteRia("Invalid dimension for array vip : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         // The output buffers start zeroed and are handed to the native routine in the transposed
         // shapes my by ldb, my by ldob and vipopt by ldvip; their contents are read back after
         // the call.
         double[,] dverwriteinp13 = new double[my, ldb];
         double[,] dverwriteinp15 = new double[my, ldob];
         double[,] dverwriteinp25 = new double[vipopt, ldvip];
         #endregion
                #region Call native code
                // ifail enters the native call with the value 1 and is passed by reference. The
                // value it holds afterwards drives the message decoding, and the caller receives
                // it unless a later check throws.
                ifail = 1;
                // A 4-byte IntPtr means a 32-bit process, which selects the 32-bit entry point;
                // otherwise the 64-bit one is used. The two argument lists differ only at the end:
                // the 32-bit call passes errbuf_len before ifail, the 64-bit call passes ifail
                // before errbuf_len, and each call keeps its own order.
                if(IntPtr.Size==4)
  				{
						G02LCFT32(ref sorder,
							ref ip, ref my, ref maxfac, ref nfact, dverwriteinp0, ref ldp, dverwriteinp1, ref ldc, dverwriteinp2, ref ldw, ref rcond, dverwriteinp13, ref ldb, ref orig, xbar, ybar, ref iscale, xstd, ystd, dverwriteinp15, ref ldob, ref vipopt, dverwriteinp8, ref ldycv, dverwriteinp25, ref ldvip, errbuf, errbuf_len, ref ifail);
						
					}
					else
                    {
						G02LCFT64(ref sorder,
							ref ip, ref my, ref maxfac, ref nfact, dverwriteinp0, ref ldp, dverwriteinp1, ref ldc, dverwriteinp2, ref ldw, ref rcond, dverwriteinp13, ref ldb, ref orig, xbar, ybar, ref iscale, xstd, ystd, dverwriteinp15, ref ldob, ref vipopt, dverwriteinp8, ref ldycv, dverwriteinp25, ref ldvip, errbuf, ref ifail, errbuf_len);
					
                      #endregion
					}

					// The error buffer is decoded as ASCII and split by the regex into tokens made
					// of letters, digits, '.', '+' and '-'. Unused trailing zero bytes decode to
					// NUL characters that match nothing, so they add no tokens. Token 1 is read as
					// the message number, and tokens from index 3 on are the values placed into
					// the text.
					if (ifail != 0) {
                        string output = "";
                        string ChapterName = "g02lc";
                        ASCIIEncoding asc = new ASCIIEncoding();
                        string message = asc.GetString(errbuf);
                        MatchCollection InfoMemColl = Regex.Matches(message, "[a-zA-Z0-9---.\\+]+");
                        Int32 MatchInd = InfoMemColl.Count;
                        // -399 has its own fixed licence text and is tested before the token
                        // count, so it does not depend on the buffer contents.
                        if (ifail == -399) {
                        output = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Contoso|Contoso Numerics for .NET in the program files menu.\n The Contoso Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        } else if (MatchInd > 2) {
                        string MsgNum = InfoMemColl[1].Value;
                        // int.Parse throws a FormatException when token 1 is not an integer; the
                        // general catch then replaces the native ifail with -9000.
                        int MsgNumInt = int.Parse(MsgNum);
                        if (MsgNum == "1" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, ip = {0}.\n Constraint: ip > 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "2" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, my = {0}.\n Constraint: my >= 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "3" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, maxfac = {0} and ip = {1}.\n Constraint: 1 <= maxfac <= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "4" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, nfact = {0} and\n maxfac = {1}.\n Constraint: 1 <= nfact <= maxfac.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "6" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array p = {0} and ip = {1}.\n Constraint: first dimension of array p >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "8" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array c = {0} and my = {1}.\n Constraint: first dimension of array c >= my.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "10" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array w = {0} and ip = {1}.\n Constraint: first dimension of array w >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "12" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array b = {0} and ip = {1}.\n Constraint: first dimension of array b >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "13" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, orig = {0}.\n Constraint: orig = -1 , 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "16" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, iscale = {0}.\n Constraint: if orig = 1, iscale = -1 , 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "20" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array ob = {0} and ip = {1}.\n Constraint: if orig = 1, first dimension of array ob >= ip + 1.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "21" && MatchInd == 3+2 && ifail == 1 ) {
                          output = string.Format("On entry, vipopt = {0} and my = {1}.\n Constraint: vipopt = 0 , 1 , my.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "23" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array ycv = {0} and nfact = {1}.\n Constraint: if vipopt != 0, first dimension of array ycv >= nfact.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "25" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array vip = {0} and ip = {1}.\n Constraint: if vipopt != 0, first dimension of array vip >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MatchInd == 2+1 && ifail == -999) {
                           output = string.Format("Dynamic memory allocation failed.");
                        }
                        } 
                        // The warning is issued for every nonzero ifail, including -399 and
                        // unmatched cases; execution then goes on to the output copies.
                        PrintManager.Warning("\n  Message \n" + output + "\n    Call to    " + ChapterName + " returned with ifail = " + ifail + "\n" );
                  }              
          
         // b is checked against ldb = ip rows and my columns only after the native call. A
         // too-small b therefore throws here after the native work has run, and the catch replaces
         // the native ifail with the exception's number.
         if (b.Length != 0 || my != 1)
         {
             if (b.GetLength(0) < ldb)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (b.GetLength(1) < my)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldb < 0)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

          // Reverses the transposition: buffer element [k, j] goes back to b[j, k] for the first
          // ip rows and my columns, and anything else in b is left untouched.
          if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
            {
                for (int j = 0; j < ldb; j++) 
                {
                    for (int _d0_j = 0; _d0_j < my; _d0_j++)
                      b[j, _d0_j] = dverwriteinp13[_d0_j, j];
                }
            }

         // ob gets the same post-call check and transposed copy as b, using ldob rows; with orig 1
         // and ip = 4, rows 0 to 4 are filled.
         if (ob.Length != 0 || my != 1)
         {
             if (ob.GetLength(0) < ldob)
                 throw new SelteRia("Invalid dimension for array ob : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ob.GetLength(1) < my)
                 throw new SelteRia("Invalid dimension for array ob : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldob < 0)
                 throw new SelteRia("Invalid dimension for array ob : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array ob : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

          if (ob.GetLength(0) > 0 && ob.GetLength(1) > 0)
            {
                for (int j = 0; j < ldob; j++) 
                {
                    for (int _d0_j = 0; _d0_j < my; _d0_j++)
                      ob[j, _d0_j] = dverwriteinp15[_d0_j, j];
                }
            }

         // vip needs ldvip rows and vipopt columns, and the checks are skipped only when vip is
         // empty and vipopt is 1. With vipopt 0 both counts are 0, so the checks cannot fail and
         // nothing is copied.
         if (vip.Length != 0 || vipopt != 1)
         {
             if (vip.GetLength(0) < ldvip)
                 throw new SelteRia("Invalid dimension for array vip : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (vip.GetLength(1) < vipopt)
                 throw new SelteRia("Invalid dimension for array vip : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldvip < 0)
                 throw new SelteRia("Invalid dimension for array vip : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (vipopt < 0)
                 throw new SelteRia("Invalid dimension for array vip : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

          if (vip.GetLength(0) > 0 && vip.GetLength(1) > 0)
            {
                for (int j = 0; j < ldvip; j++) 
                {
                    for (int _d0_j = 0; _d0_j < vipopt; _d0_j++)
                      vip[j, _d0_j] = dverwriteinp25[_d0_j, j];
                }
            }

            } catch (SelteRia nagEx) {
                // A SelteRia from a dimension check passes its own error number out through
                // ifail, so callers cannot tell a wrapper check from a native error by the value
                // alone.
                ifail = nagEx.ErrorNumber;
                string ChapterName = "g02lc";
                PrintManager.Warning("\n  Message : " + nagEx.Message + "\n   Call to   " + ChapterName  + " returned with ifail "+ifail+"\n");
            } catch (System.Exception ex) {
                // Any other exception, such as the NullReferenceException raised when a null array
                // reaches the Length tests above, is reported with the fixed code -9000.
                ifail = -9000;
                 string ChapterName = "g02lc";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + ChapterName + " returned with ifail -9000, execution failed. ");
            }
        }
		#endregion
#region g02ld
		/// <summary>
		/// Checks and transposes b and z, calls the native routine, and copies the my-column result
		/// back into yhat, which needs n rows. The number of rows b needs depends on orig: ip for
		/// -1 and ip + 1 for 1. xbar, ybar, xstd, ystd and isz are passed through as they are, with
		/// no length checks in this method.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024", Justification = "Interface consistency")]
        public static void g02ld(int ip, int my, int orig, double[] xbar, double[] ybar, int iscale, double[] xstd, double[] ystd, double[,] b, int n, int mz, int[] isz, double[,] z, double[,] yhat, out int ifail)
        {
        #region Invalidate out args
        ifail = 0;
        #endregion         
            try {
        #region Input error-recording
        byte[] errbuf = new byte[200];
        int errbuf_len = 200; 
        #endregion
        
        #region div arg
        Int32 sorder = 1;
         #endregion
         #region Check required dimensions
                // For orig = 1 and ip = 3, ldb is 4. Any orig other than -1 or 1 leaves ldb at 0,
                // so the row check on b cannot fail, b_t has no elements and nothing of b is
                // copied.
                Int32 ldb = 0;
                if (orig == -1) {
                       ldb = ip;
                } else if (orig == 1) {
                       ldb = 1 + ip;
                }
                // z and yhat both use n as their leading dimension, so z must have at least n rows
                // and yhat receives n rows.
                Int32 ldz = n;
                Int32 ldyhat = n;
		#endregion
         #region Trans arg
         // Here b is an input, so its shape is checked and it is transposed before the call; the
         // checks are skipped only when b is empty and my is 1.
         if (b.Length != 0 || my != 1)
         {
             if (b.GetLength(0) < ldb)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (b.GetLength(1) < my)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldb < 0)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         // b_t is my by ldb, and b[i, j] goes to b_t[j, i]; with ldb = 4, b[1, 2] sits at offset 2
         // * 4 + 1 = 9 of the buffer.
         double[,] b_t = new double[my, ldb];
         if (b.GetLength(0) > 0 && b.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < ldb; i++)
             {
                 for (Int32 j = 0; j < my; j++)
                 {
                     b_t[j, i] = b[i, j];
                 }
             }
         }

         // z must have at least n rows and mz columns; the checks are skipped only when z is empty
         // and mz is 1.
         if (z.Length != 0 || mz != 1)
         {
             if (z.GetLength(0) < ldz)
                 throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (z.GetLength(1) < mz)
                 throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldz < 0)
                 throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (mz < 0)
                 throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

         // Transposed copy of the first n rows and mz columns of z into an mz by n buffer, passed
         // with ldz = n.
         double[,] dverwriteinp9 = new double[mz, ldz];
         if (z.GetLength(0) > 0 && z.GetLength(1) > 0)
         {
             for (Int32 i = 0; i < ldz; i++)
             {
                 for (Int32 j = 0; j < mz; j++)
                 {
                     dverwriteinp9[j, i] = z[i, j];
                 }
             }
         }
         // yhat is not copied in, so before the call only sign checks run and a zeroed my by n
         // buffer is created for the native routine to fill.
         if (my < 0)
             throw new SelteRia("Invalid dimension for array yhat : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ldyhat < 0)
             throw new SelteRia("Invalid dimension for array yhat : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         double[,] dverwriteinp15 = new double[my, ldyhat];
         #endregion
                #region Call native code
                // As in g02lc, ifail enters at 1, and the two entry points take the same arguments
                // except that errbuf_len and ifail swap places at the end.
                ifail = 1;
                if(IntPtr.Size==4)
  				{
						G02LDFT32(ref sorder,
							ref ip, ref my, ref orig, xbar, ybar, ref iscale, xstd, ystd, b_t, ref ldb, ref n, ref mz, isz, dverwriteinp9, ref ldz, dverwriteinp15, ref ldyhat, errbuf, errbuf_len, ref ifail);
						
					}
					else
                    {
						G02LDFT64(ref sorder,
							ref ip, ref my, ref orig, xbar, ybar, ref iscale, xstd, ystd, b_t, ref ldb, ref n, ref mz, isz, dverwriteinp9, ref ldz, dverwriteinp15, ref ldyhat, errbuf, ref ifail, errbuf_len);
					
                      #endregion
					}

					// Decoding follows g02lc with this routine's own table. Message numbers may be
					// negative, such as "-10" for b when orig is 1, and "-14", which needs exactly
					// three tokens and ifail 3; int.Parse accepts the leading minus.
					if (ifail != 0) {
                        string output = "";
                        string ChapterName = "g02ld";
                        ASCIIEncoding asc = new ASCIIEncoding();
                        string message = asc.GetString(errbuf);
                        MatchCollection InfoMemColl = Regex.Matches(message, "[a-zA-Z0-9---.\\+]+");
                        Int32 MatchInd = InfoMemColl.Count;
                        if (ifail == -399) {
                        output = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Contoso|Contoso Numerics for .NET in the program files menu.\n The Contoso Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        } else if (MatchInd > 2) {
                        string MsgNum = InfoMemColl[1].Value;
                        int MsgNumInt = int.Parse(MsgNum);
                        if (MsgNum == "1" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, ip = {0}.\n Constraint: ip > 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "2" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, my = {0}.\n Constraint: my >= 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "3" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, orig = {0}.\n Constraint: orig = -1 , 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "6" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, iscale = {0}.\n Constraint: if orig = -1, iscale = -1 , 1 , 2.", InfoMemColl[3].Value );
                        } else if (MsgNum == "10" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array b = {0} and ip = {1}.\n Constraint: if orig = -1, first dimension of array b >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "11" && MatchInd == 3+1 && ifail == 1 ) {
                          output = string.Format("On entry, n = {0}.\n Constraint: n >= 1.", InfoMemColl[3].Value );
                        } else if (MsgNum == "12" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, mz = {0} and ip = {1}.\n Constraint: mz >= ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "14" && MatchInd == 3+2 && ifail == 1 ) {
                          output = string.Format("On entry, isz[(j)-1] = {0}, j = {1}.\n Constraint: isz[(j)-1] = 01.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "15" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array z = {0} and n = {1}.\n Constraint: first dimension of array z >= n.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "17" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array yhat = {0} and n = {1}.\n Constraint: first dimension of array yhat >= n.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "-10" && MatchInd == 3+2 && ifail == 2 ) {
                          output = string.Format("On entry, first dimension of array b = {0} and ip + 1 = {1}.\n Constraint: if orig = 1, first dimension of array b >= 1 + ip.", InfoMemColl[3].Value, InfoMemColl[4].Value );
                        } else if (MsgNum == "-14" && MatchInd == 2+1 && ifail == 3 ) {
                          output = string.Format("On entry, the number of elements of isz equal to 1 is not ip.");
                        } else if (MatchInd == 2+1 && ifail == -999) {
                           output = string.Format("Dynamic memory allocation failed.");
                        }
                        } 
                        PrintManager.Warning("\n  Message \n" + output + "\n    Call to    " + ChapterName + " returned with ifail = " + ifail + "\n" );
                  }              
          
         // yhat is checked against n rows and my columns only after the call, so an undersized
         // yhat throws after the native work and the catch overwrites the native ifail.
         if (yhat.Length != 0 || my != 1)
         {
             if (yhat.GetLength(0) < ldyhat)
                 throw new SelteRia("Invalid dimension for array yhat : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (yhat.GetLength(1) < my)
                 throw new SelteRia("Invalid dimension for array yhat : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);
             if (ldyhat < 0)
                 throw new SelteRia("Invalid dimension for array yhat : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
             if (my < 0)
                 throw new SelteRia("Invalid dimension for array yhat : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         }

          // Copies the first n rows and my columns back from the transposed buffer; yhat is filled
          // even when ifail is nonzero.
          if (yhat.GetLength(0) > 0 && yhat.GetLength(1) > 0)
            {
                for (int j = 0; j < ldyhat; j++) 
                {
                    for (int _d0_j = 0; _d0_j < my; _d0_j++)
                      yhat[j, _d0_j] = dverwriteinp15[_d0_j, j];
                }
            }

            } catch (SelteRia nagEx) {
                ifail = nagEx.ErrorNumber;
                string ChapterName = "g02ld";
                PrintManager.Warning("\n  Message : " + nagEx.Message + "\n   Call to   " + ChapterName  + " returned with ifail "+ifail+"\n");
            } catch (System.Exception ex) {
                ifail = -9000;
                 string ChapterName = "g02ld";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + ChapterName + " returned with ifail -9000, execution failed. ");
            }
        }
		#endregion
#region g02qf
		/// <summary>
		/// Hands x, y, tau, b, bl, bu and info straight to the native routine without copies, using
		/// sorder 2 unlike the other two methods, and receives df directly through the out
		/// argument. Only the signs of m and ntau are checked; array lengths are not compared in
		/// this method. A printing callback from PrintManager is passed along with the arrays.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024", Justification = "Interface consistency")]
        public static void g02qf(int n, int m, double[,] x, double[] y, int ntau, double[] tau, out double df, double[,] b, double[,] bl, double[,] bu, int[] info, out int ifail)
        {
        #region Invalidate out args
        // df and ifail are both assigned before the try, so each has a value when an exception
        // skips the native call.
        df = 0.0;
        ifail = 0;
        #endregion         
            try {
        #region Input error-recording
        byte[] errbuf = new byte[200];
        int errbuf_len = 200; 
        #endregion
        
        #region div arg
        // sorder 2 selects the second branch of each size choice below, giving ldx = m and sdx =
        // n; for n = 10 and m = 3 the native routine receives ldx 3 and sdx 10.
        Int32 sorder = 2 ;
         #endregion
         #region Check required dimensions
                Int32 ldx = 0;
                if (sorder == 1) {
                       ldx = n;
                } else if (sorder == 2) {
                       ldx = m;
                }
                Int32 sdx = 0;
                if (sorder == 1) {
                       sdx = m;
                } else if (sorder == 2) {
                       sdx = n;
                }
		#endregion
         #region Trans arg
         // These checks name b, bl and bu but only test that m and ntau are not negative; the
         // actual sizes of the arrays are not compared.
         if (m < 0)
             throw new SelteRia("Invalid dimension for array b : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ntau < 0)
             throw new SelteRia("Invalid dimension for array b : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         if (m < 0)
             throw new SelteRia("Invalid dimension for array bl : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ntau < 0)
             throw new SelteRia("Invalid dimension for array bl : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         if (m < 0)
             throw new SelteRia("Invalid dimension for array bu : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
         if (ntau < 0)
             throw new SelteRia("Invalid dimension for array bu : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
         #endregion
                #region Call native code
                // ifail enters at 1. Each call also passes the PrintManager delegate object
                // matching its pointer size, and as elsewhere errbuf_len and ifail swap places at
                // the end.
                ifail = 1;
                if(IntPtr.Size==4)
  				{
						G02QFFT32(ref sorder,
							ref n, ref m, x, y, ref ntau, tau, out df, b, bl, bu, info, ref ldx, ref sdx, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT32, errbuf, errbuf_len, ref ifail);
						
					}
					else
                    {
						G02QFFT64(ref sorder,
							ref n, ref m, x, y, ref ntau, tau, out df, b, bl, bu, info, ref ldx, ref sdx, PrintManager.Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, errbuf, ref ifail, errbuf_len);
					
                      #endregion
					}

					// Only -399 and the three-token -999 case have texts here. Any other nonzero
					// ifail produces a warning with an empty message part, leaving the number as
					// the only information.
					if (ifail != 0) {
                        string output = "";
                        string ChapterName = "g02qf";
                        ASCIIEncoding asc = new ASCIIEncoding();
                        string message = asc.GetString(errbuf);
                        MatchCollection InfoMemColl = Regex.Matches(message, "[a-zA-Z0-9---.\\+]+");
                        Int32 MatchInd = InfoMemColl.Count;
                        if (ifail == -399) {
                        output = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Contoso|Contoso Numerics for .NET in the program files menu.\n The Contoso Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                        } else if (MatchInd > 2) {
                        string MsgNum = InfoMemColl[1].Value;
                        int MsgNumInt = int.Parse(MsgNum);
                        if (MatchInd == 2+1 && ifail == -999) {
                           output = string.Format("Dynamic memory allocation failed.");
                        }
                        } 
                        PrintManager.Warning("\n  Message \n" + output + "\n    Call to    " + ChapterName + " returned with ifail = " + ifail + "\n" );
                  }              
          
            } catch (SelteRia nagEx) {
                ifail = nagEx.ErrorNumber;
                string ChapterName = "g02qf";
                PrintManager.Warning("\n  Message : " + nagEx.Message + "\n   Call to   " + ChapterName  + " returned with ifail "+ifail+"\n");
            } catch (System.Exception ex) {
                ifail = -9000;
                 string ChapterName = "g02qf";
                PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + ChapterName + " returned with ifail -9000, execution failed. ");
            }
        }
		#endregion
    }
}
