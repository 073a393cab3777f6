using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace TalteRia
{
/// <summary>
///Chapter Interpolation
/// </summary>
public static class E01
{
/// <summary>
/// e01ba computes a weighted least squares polynomial approximation in one variable with arbitrary data points.
/// </summary>
/// <param name="m">
/// ({ m})
/// the  number of data points.
/// <br></br>
/// <i>Constraint:</i> <c>m </c>must be greater than or equal to <c>4</c> .
/// </param>
/// <param name="x">
/// <c>double[]</c>
/// the values of the independent variable 
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[(m)-1 ]</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c>
/// <paramref name="x"/>[(1)-1] &lt;  ... &lt; <paramref name="x"/>[(r)-1] &lt; ... &lt; <paramref name="x"/>[(m)-1].
/// </c>
/// </param>
/// <param name="y">
/// <c>double[]</c>
/// the data value 
/// <c><paramref name="y"/>[ (1)-1 ] ... <paramref name="y"/>[(m)-1 ]</c>.
/// </param>
/// <param name="lamda">
/// <c>double[]</c>
/// contains the value 
/// <c>lamda<paramref name="lamda"/>(j)</c> where
/// lamda  is the <c>(j - 5)</c>  th knot.
/// </param>
/// <param name="c">
/// <c>double[]</c>
/// the least-squares spline coefficients.
/// </param>
/// <param name="ifail">
/// 
/// <br></br>
/// <c>Parameter error</c> 
/// <br></br> 
/// <c>ifail = </c>
/// <br></br> 
/// <c>-5</c> 
/// <br></br>
/// No license could be found for the product.
/// <br></br>
/// <c>99996</c> 
/// <br></br>
/// 
///On entry, 
/// <c>I_vardef = I_bad</c>, 
/// <c><paramref name="x"/>[(I_vardef)-1] = f_bad1</c>
/// and 
/// <c><paramref name="x"/>[(I_vardef - 1)-1] = f_bad2</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c><paramref name="x"/>[(I_vardef)-1] &gt;  <paramref name="x"/>[(I_vardef - 1)-1]</c>.
/// <br></br>
/// <c>99997</c> 
/// <br></br>
/// 
///On entry, dimension of array lamda = 
/// <c>I_bad1</c> and 
/// <c>m = I_bad2</c>.
/// <br></br>
/// <i>Constraint:</i> dimension of array lamda <c>&gt;= m + 4</c>.
/// <br></br>
/// <c>99998</c> 
/// <br></br>
/// 
///On entry, 
/// <c> m = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> <c> m &gt;= 4</c>.
/// <br></br>
/// <c>99999</c> 
/// <br></br>
/// 
///On entry, 
/// <c> lwrk</c> is too small.
/// <br></br>
/// 
/// <c> lwrk = </c>
/// <c>I_bad1</c>
/// .
/// <br></br>
/// Minimum possible dimension: 
/// <c>I_bad2</c>
/// .
/// <br></br>
/// <c>-899</c> 
/// <br></br>Dynamic memory allocation failed.
/// <br></br>
/// <c> See <a href="../../sta_error_handling.html">Error Handling</a>
/// in the Essential Introduction for further information.</c>
/// </param>
/// <remarks>
///<para>
///To compute from the given data set 
/// <c>(x, y)</c>
/// , 
/// <c>x[(j)-1]</c>
/// 
/// &lt;
/// <c> x[(j + 1)-1], y[(j)-1]</c>
/// , 
/// <c>j = 0, ..., (m - 1)</c>
/// , a weighted least squares polynomial approximation in one variable with user-specified knots 
/// <c><paramref name="lamda"/>(j)</c>
/// , 
/// <c>j = 5, ...(k+4)</c>
/// , where 
/// <c>k</c>
/// , the number of interior knots, may take the value zero.
/// </para>
/// <para>
///The method employed is described in Hayes and Halliday (1974) and is based upon the use of B-splines of Cox and de Boor plus a suitable node elimination procedure. Provided that 
/// <c>k</c>
/// , the number of interior knots, is small compared with 
/// <c>m</c>
/// , the number of observations, the algorithm is considerably more efficient than that of Hayes and Halliday (1974). .
/// </para>
/// </remarks>
/// <example>
/// <para>This example computes a least squares polynomial approximation, the spline coefficients are then evaluated 
/// using e01be. The results are
/// plotted using the GnuPlot system (<a href="http://www.gnuplot.info"> www.gnuplot.info</a>). The GnuPlot program is 
/// easily obtained and is free to use. The GnuPlot program can be downloaded by selecting the Download GnuPlot.lnk in the start 
/// menu. When running GnuPlot this example uses the command 
/// <code><i>gnuplot.exe -persist e01bae_out.gnuplot</i></code>, see <a href='#e01bae'><i>How to run
/// the examples</i></a>.
/// <code>gnuplot.exe -p e01bae_out.gnuplot.</code>
/// </para>
/// </example>
 
public static void e01ba(
 int  m, 
 double[] x,
 double[] y,
 double[] lamda,
 double[] c,
out int   ifail)
{
 //		Start of executable statements

ifail = 0;
// errbuf is 200 bytes. The whole buffer, including unused trailing bytes, is decoded when a call
// fails.
byte[] errbuf=null;
int err_len=200;
int mode;
ifail = 0;             
errbuf     = new byte[err_len];

            try
            {
              // The length of lamda is passed to the library as its declared dimension (lck). The
              // library checks it against m + 4 and reports 99997 when it is shorter, for example
              // m = 10 needs at least 14 entries.
              int ldlamda = lamda.GetLength(0);
              //start of dimension check for lamda
              int lld15979 = lamda.GetLength(0);
                if (lamda.GetLength(0) != lld15979 || c.GetLength(0) != lld15979 )
                    throw new SelteRia("The array lengths are not the same for arrays  LAMDA C ",-1000); 
              //end of dimension check for lamda
              
              int lwork=1;
              double[] wrk      = new double[1];

                 // Mode 1 is a workspace query. With lwork set to 1, the library writes the
                 // required workspace length into wrk[0] instead of fitting, so the one-element
                 // array is enough for this call.
                 mode = 1;//The array wrk has inappropriate dimension, but provides a query
                  ifail = 1; 
// IntPtr.Size is 4 only in a 32-bit process, so this picks the 32-bit library there and the 64-bit
// one otherwise. The two entry points differ in argument order: the 64-bit one takes ifail before
// the buffer length, and the length as a long. Both calls must be edited together.
if (IntPtr.Size == 4 )
  E01BAFT32(ref mode,ref m,x,y,lamda,c,ref ldlamda,wrk,ref lwork,errbuf,err_len, ref ifail);
else
  E01BAFT64(ref mode,ref m,x,y,lamda,c,ref ldlamda,wrk,ref lwork,errbuf,ref ifail, err_len);
                    
                  // The size comes back as a double and the cast truncates it, for example 57.0
                  // becomes 57. The next call's work array must be at least this long, or the
                  // library reports 99999 (lwrk too small).
                  lwork = (int) wrk[0];
                  wrk      = new double[lwork];
                  // This second call does the actual fit. It reuses the same lamda, c and ldlamda
                  // as the query, so the query's size answer still applies.
                  mode   = 0; //provides the real computation using the dimensions returned

                  // ifail is passed by reference and the query call may have overwritten it, so it
                  // is set back to 1 before the real computation.
                  ifail = 1; 
if (IntPtr.Size == 4 )
  E01BAFT32(ref mode,ref m,x,y,lamda,c,ref ldlamda,wrk,ref lwork,errbuf,err_len, ref ifail);
else
  E01BAFT64(ref mode,ref m,x,y,lamda,c,ref ldlamda,wrk,ref lwork,errbuf,ref ifail, err_len);


                  if (ifail != 0)
                  {
                  String innerLoggerMessage="";
                  String callerName = "e01ba";
                 
                 // get an ASCII encoding object
 		          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                 // convert err_msg to a string using this encoding
                 String err_msg1  = enc.GetString(errbuf);
                  // The library fills errbuf with an ASCII message. Splitting it into runs of
                  // letters, digits and sign or dot characters gives numbered tokens. Token 1
                  // carries the message number and tokens from 3 onward carry the offending
                  // values. The token count identifies which message shape was returned.
                  MatchCollection matches1 = Regex.Matches(err_msg1, @"[a-zA-Z0-9---.\+]+");
                  int nummat = matches1.Count;
                  // A licence failure returns -399 and its buffer text does not explain the cause,
                  // so a fixed explanatory message is used instead of parsing.
                  if (ifail == -399)
                   {  
                    //The actual error message is not included in the error handling text 
                    //so we prepend the message with this information
                    innerLoggerMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Library for .NET in the program files menu.\n The Numerix Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"); 
                    }
                  else if (nummat > 2)
                   {  
                     //strip out the actual error message from the error messages that are part of the library's error handling mechanism
                     String errnum = matches1[1].Value; 
                      // Int32.Parse throws if token 1 is not a plain integer. That exception is
                      // caught below and turns the result into ifail -9000, replacing the
                      // library's own code.
                      int x1 = Int32.Parse(errnum);              
                      // Every branch must match number, token count and ifail together. For
                      // example, 99996 with six tokens and ifail 2 puts I_vardef in token 3 and
                      // the two x values in tokens 4 and 5. Any other combination leaves the
                      // message empty.
                      if ((errnum == "99996") && (nummat == 6) && (ifail == 2))
                      { innerLoggerMessage = String.Format("On entry, I_vardef = {0}, x[(I_vardef)-1] = {1}\nand x[(I_vardef - 1)-1] = {2}.\n Constraint: x[(I_vardef)-1] > x[(I_vardef - 1)-1].",matches1[3].Value,matches1[4].Value,matches1[5].Value); }
                      else if ((errnum == "99997") && (nummat == 5) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, dimension of array lamda = {0} and m = {1}.\n Constraint: dimension of array lamda >= m + 4.",matches1[3].Value,matches1[4].Value); }
                      else if ((errnum == "99998") && (nummat == 4) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 4.",matches1[3].Value); }
                      else if ((errnum == "99999") && (nummat == 5) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, lwrk is too small.\n lwrk = {0}.\nMinimum possible dimension: {1}.",matches1[3].Value,matches1[4].Value); }
                      
                    }
                 // The warning is printed for every nonzero ifail, even when no branch matched and
                 // the message text is empty. The caller still receives the library's ifail
                 // unchanged.
                 PrintManager.Warning("\n  Message \n" + innerLoggerMessage  + "\n    Call to    " + callerName + " returned with ifail = "+ifail+"\n");
                        
                }            


            }//end of try
            catch(SelteRia nagex)
            {              
              // Checks raised inside this wrapper carry their own numbers, such as -1000 for
              // mismatched lengths, and those become the returned ifail.
              ifail = nagex.ErrorNumber;
              String callerName = "e01ba";
              PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + callerName + " returned with ifail " + ifail + "\n");
            }
            catch(Exception ex)
            {
              // Anything else, for example a library that cannot be loaded or a failed parse of
              // the message number, is reported as ifail -9000.
              ifail = -9000;
              String callerName = "e01ba";
              PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callerName + " returned with ifail -9000, execution failed. ");
            }

}//method e01ba

/// <summary>
/// e01be evaluates a cubic spline from its B-spline representation.
/// </summary>
/// <param name="n">
/// ({ n})
/// the number of B-spline coefficients.
/// </param>
/// <param name="x">
/// <c>double[]</c>
/// the values of the knots
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[( n)-1 ]</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c>
/// <paramref name="x"/>[(1)-1] &lt;  ... &lt; <paramref name="x"/>[( n)-1]
/// </c>
/// .
/// </param>
/// <param name="f">
/// <c>double[]</c>
/// the <c>n - 2</c> B-spline coefficients of the function.
/// </param>
/// <param name="d">
/// <c>double[]</c>
/// the discontinuities at the interior knots, that is, the third derivative at 
/// <c><paramref name="x"/>[(r)-1]</c>
/// (right) minus the third derivative at 
/// <c><paramref name="x"/>[(r)-1]</c>
/// (left). 
/// <c> d</c>
/// is zero if the third derivatives agree, but in general it is non-zero.
///  
/// <c>d[(r)-1]</c>
/// is not defined, since 
/// <c> x[(r)-1]</c>
/// is not a knot.
/// </param>
/// <param name="ifail">
/// 
/// <br></br>
/// <c>Parameter error</c> 
/// <br></br> 
/// <c>ifail = </c>
/// <br></br> 
/// <c>-5</c> 
/// <br></br>
/// No license could be found for the product.
/// <br></br>
/// <c>99998</c> 
/// <br></br>
/// 
///On entry, 
/// <c> r = I_bad</c>, 
/// <c><paramref name="x"/>[(r - 1)-1] = f_bad1</c>
/// and 
/// <c><paramref name="x"/>[(r)-1] = f_bad2</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c><paramref name="x"/>[(r - 1)-1] &lt;  <paramref name="x"/>[(r)-1] </c>for all r.
/// <br></br>
/// <c>99999</c> 
/// <br></br>
/// 
///On entry, 
/// <c> n = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> n &gt;= 2</c>.
/// <br></br>
/// <c>-899</c> 
/// <br></br>Dynamic memory allocation failed.
/// <br></br>
/// <c> See <a href="../../sta_error_handling.html">Error Handling</a>
/// in the Essential Introduction for further information.</c>
/// </param>
/// <remarks>
///<para>
/// 
/// For a given set of values of 
/// <c>n</c>
/// , 
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[( n)-1 ]</c>
/// , and the corresponding cubic spline 
/// <c>S(x)</c>
/// , this routine computes the discontinuities in the third derivative of 
/// <c>S(x)</c>
/// at the interior knots.
/// 
/// The method employed is based upon the relationship between 
/// 
/// the third derivative of a cubic B-spline and the 
/// 
/// discontinuities of its third derivative at the knots.
/// </para>
/// </remarks>
/// <example>
/// <para> The program computes the B-spline representation 
/// of a cubic spline approximation and evaluates the discontinuities. The results are
/// plotted using the GnuPlot system (<a href="http://www.gnuplot.info"> www.gnuplot.info</a>). The GnuPlot program is 
/// easily obtained and is free to use. The GnuPlot program can be downloaded by selecting the Download GnuPlot.lnk in the start 
/// menu. When running GnuPlot this example uses the command 
/// <code><i>gnuplot.exe e01bee_out.gnuplot -persist</i></code>, see <a href='#e01bee'><i>How to run
/// the examples</i></a>
/// 
/// <code>gnuplot.exe e01bee_out.gnuplot -p .</code>
/// </para>
/// </example>
 
public static void e01be(
 int  n, 
 double[] x,
 double[] f,
 double[] d,
out int   ifail)
{
 //		Start of executable statements

ifail = 0;
byte[] errbuf=null;
int err_len=200;
ifail = 0;             
errbuf     = new byte[err_len];

            try
            {
                  // ifail goes in as 1 and comes back holding the library's status. Zero means
                  // success, and any other value leads to the message handling below.
                  ifail = 1; 
if (IntPtr.Size == 4 )
  E01BEFT32(ref n,x,f,d,errbuf,err_len, ref ifail);
else
  E01BEFT64(ref n,x,f,d,errbuf,ref ifail, err_len);


                  if (ifail != 0)
                  {
                  String innerLoggerMessage="";
                  String callerName = "e01be";
                 
                 // get an ASCII encoding object
 		          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                 // convert err_msg to a string using this encoding
                 String err_msg1  = enc.GetString(errbuf);
                  // Same token layout as e01ba: token 1 is the message number, and values start at
                  // token 3.
                  MatchCollection matches1 = Regex.Matches(err_msg1, @"[a-zA-Z0-9---.\+]+");
                  int nummat = matches1.Count;
                  if (ifail == -399)
                   {  
                    //The actual error message is not included in the error handling text 
                    //so we prepend the message with this information
                    innerLoggerMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Library for .NET in the program files menu.\n The Numerix Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"); 
                    }
                  else if (nummat > 2)
                   {  
                     //strip out the actual error message from the error messages that are part of the library's error handling mechanism
                     String errnum = matches1[1].Value; 
                      // A non-numeric token 1 makes this throw, which ends in ifail -9000.
                      int x1 = Int32.Parse(errnum);              
                      // For this routine 99998 means the knots are not strictly ascending (six
                      // tokens, ifail 2), and 99999 means n < 2 (four tokens, ifail 1).
                      if ((errnum == "99998") && (nummat == 6) && (ifail == 2))
                      { innerLoggerMessage = String.Format("On entry, r = {0}, x[(r - 1)-1] = {1}\nand x[(r)-1] = {2}.\n Constraint: x[(r - 1)-1] < x[(r)-1] for all r.",matches1[3].Value,matches1[4].Value,matches1[5].Value); }
                      else if ((errnum == "99999") && (nummat == 4) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.",matches1[3].Value); }
                      
                    }
                 // This is printed for every nonzero ifail, whether or not a message was matched.
                 PrintManager.Warning("\n  Message \n" + innerLoggerMessage  + "\n    Call to    " + callerName + " returned with ifail = "+ifail+"\n");
                        
                }            


            }//end of try
            catch(SelteRia nagex)
            {              
              ifail = nagex.ErrorNumber;
              String callerName = "e01be";
              PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + callerName + " returned with ifail " + ifail + "\n");
            }
            catch(Exception ex)
            {
              ifail = -9000;
              String callerName = "e01be";
              PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callerName + " returned with ifail -9000, execution failed. ");
            }

}//method e01be

/// <summary>
/// e01bf evaluates a cubic spline from its B-spline representation,
/// at an array of given points.
/// </summary>
/// <param name="n">
/// ({ n})
/// the number of B-spline coefficients.
/// </param>
/// <param name="x">
/// <c>double[]</c>
/// the values of the knots
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[( n)-1 ]</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c>
/// <paramref name="x"/>[(1)-1] &lt;  ... &lt; <paramref name="x"/>[( n)-1]
/// </c>
/// .
/// </param>
/// <param name="f">
/// <c>double[]</c>
/// the <c> n - 2</c> B-spline coefficients of the function.
/// </param>
/// <param name="d">
/// <c>double[]</c>
/// the <c>n - 2</c> coefficients of the first derivative cubic spline;
/// that is, the B-spline coefficients of the derivative of 
/// <c>S(x)</c>
/// returned
/// by routine e01bg.
/// </param>
/// <param name="m">
/// ({ m})
/// the number of evaluation points.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> m &gt;= 1</c>.
/// </param>
/// <param name="px">
/// <c>double[]</c>
/// the points at which the evaluation is required.
/// </param>
/// <param name="pf">
/// <c>double[]</c>
/// the value of the spline at the evaluation points.
/// </param>
/// <param name="ifail">
/// 
/// <br></br>
/// <c>Parameter error</c> 
/// <br></br> 
/// <c>ifail = </c>
/// <br></br> 
/// <c>-5</c> 
/// <br></br>
/// No license could be found for the product.
/// <br></br>
/// <c>99996</c> 
/// <br></br>
/// 
///Warning – some points in array px lie outside the range 
/// <c><paramref name="x"/>[(1)-1 ] ... <paramref name="x"/>[( n)-1 ]</c>. Values at such points are unreliable, since computed by extrapolation.
/// <br></br>
/// <c>99997</c> 
/// <br></br>
/// 
///On entry, 
/// <c> m = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> m &gt;= 1</c>.
/// <br></br>
/// <c>99998</c> 
/// <br></br>
/// 
///On entry, 
/// <c> r = I_bad</c>, 
/// <c><paramref name="x"/>[(r - 1)-1] = f_bad1</c>
/// and 
/// <c><paramref name="x"/>[(r)-1] = f_bad2</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c><paramref name="x"/>[(r - 1)-1] &lt;  <paramref name="x"/>[(r)-1] </c>for all r.
/// <br></br>
/// <c>99999</c> 
/// <br></br>
/// 
///On entry, 
/// <c> n = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> n &gt;= 2</c>.
/// <br></br>
/// <c>-899</c> 
/// <br></br>Dynamic memory allocation failed.
/// <br></br>
/// <c> See <a href="../../sta_error_handling.html">Error Handling</a>
/// in the Essential Introduction for further information.</c>
/// </param>
/// <remarks>
///<para>
/// 
/// For a given cubic spline, 
/// <c>S(x)</c>
/// , with 
/// <c> n </c>
/// knots, 
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[( n)-1 ]</c>
/// , 
/// given in its B-spline representation, this routine  evaluates the spline, given 
/// the value of the independent variable.  It will also evaluate 
/// the derivative of 
/// <c>S(x)</c>
/// . Cox's recurrence formula (de Boor (1973)) is used.
/// </para>
/// </remarks>
/// <example>
/// <para> The program computes the B-spline representation 
/// of a cubic spline fit to a given function and prints the evaluated spline. The results are
/// plotted using the GnuPlot system (<a href="http://www.gnuplot.info"> www.gnuplot.info</a>). The GnuPlot program is 
/// easily obtained and is free to use. The GnuPlot program can be downloaded by selecting the Download GnuPlot.lnk in the start 
/// menu. When running GnuPlot this example uses the command 
/// <code><i>gnuplot.exe -persist e01bfe_out.gnuplot</i></code>, see <a href='#e01bfe'><i>How to run
/// the examples</i></a>.
/// 
/// <code>gnuplot.exe -p e01bfe_out.gnuplot </code>
/// </para>
/// </example>
 
public static void e01bf(
 int  n, 
 double[] x,
 double[] f,
 double[] d,
 int   m, 
 double[] px,
 double[] pf,
out int   ifail)
{
 //		Start of executable statements

ifail = 0;
byte[] errbuf=null;
int err_len=200;
ifail = 0;             
errbuf     = new byte[err_len];

            try
            {
                  // ifail is passed in as 1. The library's return value replaces it.
                  ifail = 1; 
if (IntPtr.Size == 4 )
  E01BFFT32(ref n,x,f,d,ref m,px,pf,errbuf,err_len, ref ifail);
else
  E01BFFT64(ref n,x,f,d,ref m,px,pf,errbuf,ref ifail, err_len);


                  if (ifail != 0)
                  {
                  String innerLoggerMessage="";
                  String callerName = "e01bf";
                 
                 // get an ASCII encoding object
 		          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                 // convert err_msg to a string using this encoding
                 String err_msg1  = enc.GetString(errbuf);
                  MatchCollection matches1 = Regex.Matches(err_msg1, @"[a-zA-Z0-9---.\+]+");
                  int nummat = matches1.Count;
                  if (ifail == -399)
                   {  
                    //The actual error message is not included in the error handling text 
                    //so we prepend the message with this information
                    innerLoggerMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Library for .NET in the program files menu.\n The Numerix Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"); 
                    }
                  else if (nummat > 2)
                   {  
                     //strip out the actual error message from the error messages that are part of the library's error handling mechanism
                     String errnum = matches1[1].Value; 
                      // Parsing can throw on a malformed message. That is reported through the
                      // general catch as -9000.
                      int x1 = Int32.Parse(errnum);              
                      // ifail 4 with message 99996 is a warning rather than a rejection. Some of
                      // px lies outside x[0] to x[n-1], and the values there are extrapolated. A
                      // three-token message carries no values to insert.
                      if ((errnum == "99996") && (nummat == 3) && (ifail == 4))
                      { innerLoggerMessage = String.Format("Warning – some points in array px lie outside the range x[(1)-1] ⋯ x[( n)-1].\nValues at these points are unreliable because computed by extrapolation.");}
                      else if ((errnum == "99997") && (nummat == 4) && (ifail == 3))
                      { innerLoggerMessage = String.Format("On entry, m = {0}.\n Constraint: m >= 1.",matches1[3].Value); }
                      else if ((errnum == "99998") && (nummat == 6) && (ifail == 2))
                      { innerLoggerMessage = String.Format("On entry, r = {0}, x[(r - 1)-1] = {1}\nand x[(r)-1] = {2}.\n Constraint: x[(r - 1)-1] < x[(r)-1] for all r.",matches1[3].Value,matches1[4].Value,matches1[5].Value); }
                      else if ((errnum == "99999") && (nummat == 4) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, n = {0}.\n Constraint: n >= 2.",matches1[3].Value); }
                      
                    }
                 // This is emitted for warnings such as ifail 4 as well as for errors.
                 PrintManager.Warning("\n  Message \n" + innerLoggerMessage  + "\n    Call to    " + callerName + " returned with ifail = "+ifail+"\n");
                        
                }            


            }//end of try
            catch(SelteRia nagex)
            {              
              ifail = nagex.ErrorNumber;
              String callerName = "e01bf";
              PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + callerName + " returned with ifail " + ifail + "\n");
            }
            catch(Exception ex)
            {
              ifail = -9000;
              String callerName = "e01bf";
              PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callerName + " returned with ifail -9000, execution failed. ");
            }

}//method e01bf

/// <summary>
/// e01da computes a bicubic spline approximation to a set of data values, given on a rectangular grid in the 
/// 
/// x-y plane.
/// </summary>
/// <param name="mx">
/// ({ mx})
/// the number of values of the argument 
/// <c>x</c>
/// which define the grid.
/// <br></br>
/// <i>Constraint:</i> 
/// <c>mx </c>must be greater than or equal to <c>4</c> .
/// </param>
/// <param name="my">
/// ({ my})
/// the number of values of the argument 
/// <c>y</c>
/// which define the grid.
/// <br></br>
/// <i>Constraint:</i> 
/// <c>my </c>must be greater than or equal to <c>4</c> .
/// </param>
/// <param name="x">
/// <c>double[]</c>
/// the values of the external mesh lines 
/// <c><paramref name="x"/>[ (1)-1 ] ... <paramref name="x"/>[(mx)-1 ]</c>
/// , in strictly ascending order.
/// </param>
/// <param name="y">
/// <c>double[]</c>
/// the values of the external mesh lines 
/// <c><paramref name="y"/>[ (1)-1 ] ... <paramref name="y"/>[(my)-1 ]</c>
/// , in
/// strictly ascending order.
/// </param>
/// <param name="f">
/// <c>double[]</c>
/// contains the value of the function at the data point 
/// <c>(<paramref name="x"/>[(p)-1], <paramref name="y"/>[(q)-1] )</c>
/// ,
/// for 
/// <c>p = 0, 1, ..., mx - 1</c>
/// , 
/// <c>q = 0, 1, ..., my - 1</c>
/// .
/// </param>
/// <param name="px">
/// <c>int</c>
/// the number of knots in the 
/// <c>x</c>
/// -direction.
/// </param>
/// <param name="py">
/// <c>int</c>
/// the number of knots in the 
/// <c>y</c>
/// -direction.
/// </param>
/// <param name="lamda">
/// <c>double[]</c>
/// the position of the knots in the 
/// <c>x</c>
/// -direction. 
/// <c><paramref name="lamda"/></c> contains the values 
/// <c>lamda<paramref name="lamda"/>(i)</c>
/// , 
/// for 
/// <c>i = 4, 5, ..., px -
/// 3</c>
/// , while the remaining entries of 
/// <c><paramref name="lamda"/></c>, between 
/// <c>1</c>
/// and 
/// <c>4</c>, and between 
/// <c>px - 3</c>
/// and 
/// <c>px</c>, are set to the lower and upper bounds, respectively, of the 
/// <c>x</c>
/// -range.
/// </param>
/// <param name="mu">
/// <c>double[]</c>
/// the position of the knots in the 
/// <c>y</c>
/// -direction. 
/// <c><paramref name="mu"/></c> contains the values 
/// <c>lamda<paramref name="mu"/>(j)</c>
/// , for 
/// <c>j = 4, 5, ..., py - 3</c>
/// , while the remaining entries of 
/// <c><paramref name="mu"/></c>, between 
/// <c>1</c>
/// and 
/// <c>4</c>, and between 
/// <c>py - 3</c>
/// and 
/// <c>py</c>, are set to the lower and upper bounds, respectively, of the 
/// <c>y</c>
/// -range.
/// </param>
/// <param name="c">
/// <c>double[]</c>
/// the required coefficients 
/// 
/// of the spline approximation ordered appropriately to be passed to e01db and e01dc.
/// </param>
/// <param name="ifail">
/// 
/// <br></br>
/// <c>Parameter error</c> 
/// <br></br> 
/// <c>ifail = </c>
/// <br></br> 
/// <c>-5</c> 
/// <br></br>
/// No license could be found for the product.
/// <br></br>
/// <c>99996</c> 
/// <br></br>
/// 
/// An intermediate set of linear equations is singular – the data is too ill-conditioned to compute B-spline coefficients.
/// <br></br>
/// <c>99997</c> 
/// <br></br>
/// 
/// On entry, the x or the y mesh points are not in strictly ascending order.
/// <br></br>
/// <c>99998</c> 
/// <br></br>
/// 
///On entry, 
/// <c> my = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> my &gt;= 4</c>.
/// <br></br>
/// <c>99999</c> 
/// <br></br>
/// 
///On entry, 
/// <c> mx = I_bad</c>.
/// <br></br>
/// <i>Constraint:</i> 
/// <c> mx &gt;= 4</c>.
/// <br></br>
/// <c>-899</c> 
/// <br></br>Dynamic memory allocation failed.
/// <br></br>
/// <c> See <a href="../../sta_error_handling.html">Error Handling</a>
/// in the Essential Introduction for further information.</c>
/// </param>
/// <remarks>
///<para>
/// e01da calculates a bicubic spline approximation which does not take the form of the sum product of two splines, one 
/// in 
/// <c>x </c>
/// and the other 
/// <c>y</c>
/// . Tensor product splines require an even number of knots be used, which may cause a poor approximation in certain circumstances. 
/// The present method allows an extra knot to be placed where needed. A full description of the method is given in the library's routine document for e01daf (PDF).
/// </para>
/// <para>
///&nbsp;<br></br>
/// </para>
/// </remarks>
 
public static void e01da(
 int  mx, 
 int  my, 
 double[] x,
 double[] y,
 double[] f,
out int   px,
out int   py,
 double[] lamda,
 double[] mu,
 double[] c,
out int   ifail)
{
 //		Start of executable statements

px=0;
// px and py are out parameters, so they are given 0 here. A caller that hits an exception before
// the native call still gets defined values.
py=0;
ifail = 0;
byte[] errbuf=null;
int err_len=200;
ifail = 0;             
errbuf     = new byte[err_len];

            try
            {
              // The workspace length is computed in unchecked int arithmetic. A product that wraps
              // around shows up as negative, for example mx = my = 50000 gives 50006 * 50006 =
              // 2,500,600,036, which wraps to -1,794,367,260. That case is stopped here with -8000
              // instead of failing at allocation.
              if((mx + 6) * (my + 6) < 0) {
                    throw new SelteRia( "The expression (mx + 6)*(my + 6) evaluates to a negative value", -8000);
                      }
              
              // The work array holds (mx + 6) * (my + 6) doubles, for example 100 for the minimum
              // 4 by 4 grid. It is sized before the call because this routine has no query mode.
              double[] wrk     = new double[ (mx + 6) * (my + 6)];

                  // ifail goes in as 1. The library writes the outcome back into it.
                  ifail = 1; 
if (IntPtr.Size == 4 )
  E01DAFT32(ref mx,ref my,x,y,f,out px,out py,lamda,mu,c,wrk,errbuf,err_len, ref ifail);
else
  E01DAFT64(ref mx,ref my,x,y,f,out px,out py,lamda,mu,c,wrk,errbuf,ref ifail, err_len);


                  if (ifail != 0)
                  {
                  String innerLoggerMessage="";
                  String callerName = "e01da";
                 
                 // get an ASCII encoding object
 		          System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                 // convert err_msg to a string using this encoding
                 String err_msg1  = enc.GetString(errbuf);
                  MatchCollection matches1 = Regex.Matches(err_msg1, @"[a-zA-Z0-9---.\+]+");
                  int nummat = matches1.Count;
                  if (ifail == -399)
                   {  
                    //The actual error message is not included in the error handling text 
                    //so we prepend the message with this information
                    innerLoggerMessage = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Numerix|Numerix Library for .NET in the program files menu.\n The Numerix Library for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n"); 
                    }
                  else if (nummat > 2)
                   {  
                     //strip out the actual error message from the error messages that are part of the library's error handling mechanism
                     String errnum = matches1[1].Value; 
                      // A malformed message number throws here and is reported as -9000.
                      int x1 = Int32.Parse(errnum);              
                      // 99996 (ifail 3) means the data is too ill-conditioned to fit, and 99997
                      // (ifail 2) means the mesh is not ascending. Both are three-token messages
                      // with no values.
                      if ((errnum == "99996") && (nummat == 3) && (ifail == 3))
                      { innerLoggerMessage = String.Format("An intermediate set of linear equations is singular\n– the data is too ill-conditioned to compute B-spline coefficients.");}
                      else if ((errnum == "99997") && (nummat == 3) && (ifail == 2))
                      { innerLoggerMessage = String.Format("On entry, the x or the y mesh points are not in strictly ascending order."); }
                      else if ((errnum == "99998") && (nummat == 4) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, my = {0}.\n Constraint: my >= 4.",matches1[3].Value); }
                      else if ((errnum == "99999") && (nummat == 4) && (ifail == 1))
                      { innerLoggerMessage = String.Format("On entry, mx = {0}.\n Constraint: mx >= 4.",matches1[3].Value); }
                      
                    }
                 // This warning is printed for any nonzero ifail. The px and py set by the library
                 // are returned either way.
                 PrintManager.Warning("\n  Message \n" + innerLoggerMessage  + "\n    Call to    " + callerName + " returned with ifail = "+ifail+"\n");
                        
                }            


            }//end of try
            catch(SelteRia nagex)
            {              
              // This includes -8000 from the grid-size check above.
              ifail = nagex.ErrorNumber;
              String callerName = "e01da";
              PrintManager.Warning("\n  Message : " + nagex.Message + "\n   Call to   " + callerName + " returned with ifail " + ifail + "\n");
            }
            catch(Exception ex)
            {
              // This covers failures to load the native library as well as any other runtime
              // error.
              ifail = -9000;
              String callerName = "e01da";
              PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + callerName + " returned with ifail -9000, execution failed. ");
            }

}//method e01da

#region platform dependent Dll imports int32


/// <summary>
/// These entry points serve 32-bit processes. Arrays marked [Out] are filled by the library, while
/// [In] arrays are only read, so results land in lamda, c, d, pf and similar arguments. The buffer
/// length follows errbuf and precedes ifail.
/// </summary>
[DllImport( "DTW3A02DA.dll", EntryPoint = "E01BAFT")]
 private static extern void E01BAFT32(ref int iemode, ref int m,  
[In] double[] x, 
[In] double[] y, 
[Out] double[] lamda, 
[Out] double[] c, 
ref int lck, 
[Out] double[] wrk, 
ref int lwrk, 
byte[] errbuf, 
int errbuf_len, 
ref int ifail);

/// <summary>
/// d is filled by the library with the third-derivative jumps. x and f are only read.
/// </summary>
[DllImport( "DTW3A02DA.dll", EntryPoint = "E01BEFT")]
 private static extern void E01BEFT32(ref int n,  
[In] double[] x, 
[In] double[] f, 
[Out] double[] d, 
byte[] errbuf, 
int errbuf_len, 
ref int ifail);

/// <summary>
/// Both coefficient arrays f and d are read-only here. Only pf is written.
/// </summary>
[DllImport( "DTW3A02DA.dll", EntryPoint = "E01BFFT")]
 private static extern void E01BFFT32(ref int n,  
[In] double[] x, 
[In] double[] f, 
[In] double[] d, 
ref int m, 
[In] double[] px, 
[Out] double[] pf, 
byte[] errbuf, 
int errbuf_len, 
ref int ifail);

/// <summary>
/// px and py are written by the library as plain out integers. wrk is scratch space sized by the
/// caller.
/// </summary>
[DllImport( "DTW3A02DA.dll", EntryPoint = "E01DAFT")]
 private static extern void E01DAFT32(ref int mx, ref int my,  
[In] double[] x, 
[In] double[] y, 
[In] double[] f, 
out int px, 
out int py, 
[Out] double[] lamda, 
[Out] double[] mu, 
[Out] double[] c, 
[Out] double[] wrk, 
byte[] errbuf, 
int errbuf_len, 
ref int ifail);
#endregion
#region platform dependent Dll imports int64


/// <summary>
/// The 64-bit library has a different file name but the same entry points. Here ifail comes before
/// the buffer length, which is a long. The wrapper calls pass their arguments in that order.
/// </summary>
[DllImport( "DTW6402DA.dll", EntryPoint = "E01BAFT")]
 private static extern void E01BAFT64(ref int iemode, ref int m,  
[In] double[] x, 
[In] double[] y, 
[Out] double[] lamda, 
[Out] double[] c, 
ref int lck, 
[Out] double[] wrk, 
ref int lwrk, 
byte[] errbuf, 
ref int ifail,
long errbuf_len);

/// <summary>
/// The argument order matches the 32-bit import except that ifail comes before a long buffer
/// length.
/// </summary>
[DllImport( "DTW6402DA.dll", EntryPoint = "E01BEFT")]
 private static extern void E01BEFT64(ref int n,  
[In] double[] x, 
[In] double[] f, 
[Out] double[] d, 
byte[] errbuf, 
ref int ifail,
long errbuf_len);

/// <summary>
/// This is identical in layout to the 32-bit import apart from the ifail and length order.
/// </summary>
[DllImport( "DTW6402DA.dll", EntryPoint = "E01BFFT")]
 private static extern void E01BFFT64(ref int n,  
[In] double[] x, 
[In] double[] f, 
[In] double[] d, 
ref int m, 
[In] double[] px, 
[Out] double[] pf, 
byte[] errbuf, 
ref int ifail,
long errbuf_len);

/// <summary>
/// This is the same layout as E01DAFT32, with ifail moved before a long buffer length.
/// </summary>
[DllImport( "DTW6402DA.dll", EntryPoint = "E01DAFT")]
 private static extern void E01DAFT64(ref int mx, ref int my,  
[In] double[] x, 
[In] double[] y, 
[In] double[] f, 
out int px, 
out int py, 
[Out] double[] lamda, 
[Out] double[] mu, 
[Out] double[] c, 
[Out] double[] wrk, 
byte[] errbuf, 
ref int ifail,
long errbuf_len);
#endregion
} //end of class E01
} //end of namespace TalteRia
