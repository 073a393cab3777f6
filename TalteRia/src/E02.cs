using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
namespace TalteRia

{
    /// <summary>
    /// Provides a container for the wrapper class methods for chapter E02
    /// Curve and Surface Fitting.
    /// </summary>
    public static class E02
    {
    #region Import of External methods

       /// <summary>
       /// The 32-bit import passes errbuf_len as an int just before ifail. The 64-bit import below
       /// passes it as a long after ifail. Each declaration has to match the export in its own DLL,
       /// so neither parameter list can be reordered or retyped to match the other.
       /// </summary>
       [DllImport("DTW3A02DA.dll",
             EntryPoint = "E02BBFT")]
       private static extern
         void E02BBFT32
         (/** int* */ref Int32 ncap7,
          /** const double lamda[] */[In] double[] lamda,
          /** const double c[] */[In] double[] c,
          /** double* */ref System.Double x,
          /** double* */out System.Double s,
          /** byte errbuf[] */byte[] errbuf,
          /** const long errbuf_len */int errbuf_len,
          /** int* */ref Int32 ifail);

       /// <summary>
       /// The 64-bit entry point has the same name as the 32-bit one, but its trailing parameters
       /// are in a different order: ifail comes before a long errbuf_len. Every call site below
       /// follows this order.
       /// </summary>
       [DllImport("DTW6402DA.dll",
             EntryPoint = "E02BBFT")]
       private static extern
         void E02BBFT64
         (/** int* */ref Int32 ncap7,
          /** const double lamda[] */[In] double[] lamda,
          /** const double c[] */[In] double[] c,
          /** double* */ref System.Double x,
          /** double* */out System.Double s,
          /** byte errbuf[] */byte[] errbuf,
          /** int* */ref Int32 ifail,
          /** const long errbuf_len */long errbuf_len);

       [DllImport("DTW3A02DA.dll",
             EntryPoint = "E02DEFT")]
       private static extern
         void E02DEFT32
           (/** int* */ref Int32 m,
           /** int* */ref Int32 px,
           /** int* */ref Int32 py,
           /** const double x[] */[In] double[] x,
           /** const double y[] */[In] double[] y,
           /** const double lamda[] */[In] double[] lamda,
           /** const double mu[] */[In] double[] mu,
           /** const double c[] */[In] double[] c,
           /** double ff[] */[Out] double[] ff,
           /** double wrk[] */[Out] double[] wrk,
           /** int iwrk[] */[Out] Int32[] iwrk,
           /** byte errbuf[] */byte[] errbuf,
           /** const long errbuf_len */int errbuf_len,
           /** int* */ref Int32 ifail);

       [DllImport("DTW6402DA.dll",
             EntryPoint = "E02DEFT")]
       private static extern
         void E02DEFT64
           (/** int* */ref Int32 m,
           /** int* */ref Int32 px,
           /** int* */ref Int32 py,
           /** const double x[] */[In] double[] x,
           /** const double y[] */[In] double[] y,
           /** const double lamda[] */[In] double[] lamda,
           /** const double mu[] */[In] double[] mu,
           /** const double c[] */[In] double[] c,
           /** double ff[] */[Out] double[] ff,
           /** double wrk[] */[Out] double[] wrk,
           /** int iwrk[] */[Out] Int32[] iwrk,
           /** byte errbuf[] */byte[] errbuf,
           /** int* */ref Int32 ifail,
           /** const long errbuf_len */long errbuf_len);

       [DllImport("DTW3A02DA.dll",
             EntryPoint = "E02DFFT")]
       private static extern
         void E02DFFT32(/** int* */ref Int32 iemode,
             /** int* */ref Int32 mx,
             /** int* */ref Int32 my,
             /** int* */ref Int32 px,
             /** int* */ref Int32 py,
             /** const double x[] */[In] double[] x,
             /** const double y[] */[In] double[] y,
             /** const double lamda[] */[In] double[] lamda,
             /** const double mu[] */[In] double[] mu,
             /** const double c[] */[In] double[] c,
             /** double ff[] */[Out] double[] ff,
             /** double wrk[] */[Out] double[] wrk,
             /** int* */ref Int32 lwrk,
             /** int iwrk[] */[Out] Int32[] iwrk,
             /** int* */ref Int32 liwrk,
             /** byte errbuf[] */byte[] errbuf,
             /** const long errbuf_len */int errbuf_len,
             /** int* */ref Int32 ifail);

       [DllImport("DTW6402DA.dll",
             EntryPoint = "E02DFFT")]
       private static extern
         void E02DFFT64(/** int* */ref Int32 iemode,
             /** int* */ref Int32 mx,
             /** int* */ref Int32 my,
             /** int* */ref Int32 px,
             /** int* */ref Int32 py,
             /** const double x[] */[In] double[] x,
             /** const double y[] */[In] double[] y,
             /** const double lamda[] */[In] double[] lamda,
             /** const double mu[] */[In] double[] mu,
             /** const double c[] */[In] double[] c,
             /** double ff[] */[Out] double[] ff,
             /** double wrk[] */[Out] double[] wrk,
             /** int* */ref Int32 lwrk,
             /** int iwrk[] */[Out] Int32[] iwrk,
             /** int* */ref Int32 liwrk,
             /** byte errbuf[] */byte[] errbuf,
             /** int* */ref Int32 ifail,
             /** const long errbuf_len */long errbuf_len);

#endregion
      #region Method e02bb

 /// <summary>
 /// e02bb evaluates a fitted cubic spline at a given point.
 /// </summary>
 /// 
 /// <param name="ncap7">
 /// The number of coefficients c, in the representation of the spline.
 /// </param>
 /// 
 /// <param name="lamda">
 /// The lamda[( ncap7 -8)] interior knots \(\lambda\)<SUB>4</SUB>, λ<SUB>5</SUB>,..., 
 /// \(\lambda\)<SUB>( ncap7 -5)</SUB> associated with the B-spline representation.
 /// </param>
 /// 
 /// <param name="c">
 /// The ( ncap7 -4) coefficients of the B-splines.
 /// </param>
 /// 
 /// <param name="x">
 /// The argument x at which the spline is to be evaluated.
 /// </param>
 /// 
 /// <param name="s">
 /// The value of the cubic spline at the point x.
 /// </param>
 /// 
 /// <param name="ifail">
 ///  ifail indicates the reliability of the computations.  Unless the method detects
 /// an error, ifail contains 0 on exit
 /// </param>
 /// 
 /// <remarks>
 /// e02bb evaluates the cubic spline at a single value of x.
 /// </remarks>
  public  static  void e02bb(int ncap7, double[] lamda, double[] c, double x, out double s, out int ifail)
{
/* cpgii_declarations */
/** int* */Int32 ncap7_inner               = ncap7;
/** const double lamda[] */double[] lamda_inner = lamda;
/** const double c[] */double[] c_inner = c;
/** double* */System.Double x_inner     = x;
/** double* */System.Double s_inner             = 0;
/** byte errbuf[] */byte[]  errbuf;
/** const long errbuf_len */int errbuf_len;
/** int* */Int32 ifail_inner             = 0; 
// s is an out parameter, and the catch blocks below do not assign it. Setting it before the try
// keeps it definitely assigned on every exit path; it is 0 when the call throws.
s = 0;
try {
/* cpgii_code_begin */
errbuf = new byte[200];
errbuf_len = 200; errbuf_len = 200;

// ifail is set to 1 before every native call, so the routine always receives that value on entry.
// Its value on return replaces it.
ifail_inner = 1;
// IntPtr.Size is 4 only in a 32-bit process, and then only the 32-bit DLL can be loaded. Any other
// size goes to the 64-bit DLL.
if(IntPtr.Size == 4) {
E02BBFT32(ref ncap7_inner,
           lamda_inner,
           c_inner,
           ref x_inner,
           out s_inner,
           errbuf,
           errbuf_len,
           ref ifail_inner);}
else{
E02BBFT64(ref ncap7_inner,
           lamda_inner,
           c_inner,
           ref x_inner,
           out s_inner,
           errbuf,
           ref ifail_inner,
           errbuf_len);}
// The native result comes back through s_inner and is copied out only after the call returns
// normally.
s = s_inner;
ifail = ifail_inner;
if(ifail != 0)
 {
        string message = "";
        string fun_name="e02bb"; // your name of CPG method
        ASCIIEncoding ascii= new ASCIIEncoding();
        string temp= ascii.GetString(errbuf);

        // The error buffer is split into tokens of letters, digits, dots and plus signs. The code
        // reads the numeric code from g[1] and the reported values from g[3] onward. For example,
        // a buffer that yields six tokens with "99997" in g[1] fills the x, ncap7 and knot values
        // from g[3], g[4] and g[5].
        MatchCollection g = Regex.Matches(temp, @"[a-zA-Z0-9---.\+]+");
        int g_count = g.Count;

        // -399 is reported without parsing the buffer, so it does not depend on the token layout.
        if (ifail == -399 )
            message = String.Format 
                ("Licence Key not found :\n" +
                " The installation creates a 'Request or install license key' menu item \n" +
                " under NAG|TalteRia for .NET in the program files menu.\n" +
                " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
            else
        {

        // With two tokens or fewer there is no code in g[1] to switch on. The message then stays
        // empty, and only the ifail line is printed.
        if (g_count >2)
        {
          int.Parse(g[1].Value);
          switch(g[1].Value)
        {
    	  case "99997":
	        // A specific text is used only when both the token count and ifail match what this
	        // code expects. Any other combination leaves the message empty rather than reading a
	        // missing token.
	        if (g_count == 6 & ifail == 1)
	            message =  String.Format("On entry, x = {0}, ncap7 = {1}\n" +
    	            "and lamda[( ncap7 - 3)-1] = {2}.\n" +
	                " Constraint: x <= lamda[( ncap7 - 3)-1].", g[3].Value, g[4].Value, g[5].Value);
    		break;
	      case "99998":
	        if (g_count == 5 && ifail == 1)
	            message =  String.Format("On entry, x = {0} and\n" +
               " lamda[(4)-1] = {1}.\n" +
	             " Constraint: x >= lamda[(4)-1].", g[3].Value, g[4].Value);
	    		break;
	      case "99999":
	        if (g_count == 4 && ifail == 2)
	            message =  String.Format("On entry, ncap7 = {0}.\n" +
               " Constraint: ncap7 >= 8.", g[3].Value);
	    		break; 
         default: break;
	    } 
        }
    }
    
   // The warning is printed for every nonzero ifail, even when no case matched and the message is
   // empty, so the number itself is always reported.
   PrintManager.Warning("\n" +
        "  Message " + "\n" +
        message + "\n" +
        "    Call to    " + fun_name + " returned with ifail = " + ifail + "\n" +
       ""   );
  }
/* cpgii_code_end */
}
catch(SelteRia e) { 
    // A SelteRia carries its own number, for example -8000 from the size checks, and that
    // number becomes ifail.
    ifail = e.ErrorNumber;
    string name="e02bb";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "   Call to   "+name+" returned with ifail "+ ifail+"\n" +
       ""  ); }
catch(Exception e) { 
    // Any other exception, such as a DLL that cannot be loaded, is reported as ifail -9000. In
    // that case no native value is available.
    ifail = -9000; 
    string name="e02bb";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "    Call to   "+name+" returned with ifail -9000, execution failed. " +
       "" ); }    

            }// Method e02bb
#endregion
      #region Method e02de

 /// <summary>
 /// e02de computes a bicubic spline approximation to a set of data points, given the
 /// number and position of the interior knots of the spline.
 /// </summary>
 /// 
 /// <param name="m">
 /// The number of data points to be approximated.
 /// </param>
 /// 
 /// <param name="px">
 /// px - 8, p<SUB>λ</SUB> 
 /// , is the number of interior knots in the x-direction.
 /// </param>
 /// 
 /// <param name="py">
 /// py - 8, p<SUB>μ</SUB>
 /// , is the number of interior knots in the y-direction.
 /// </param>
 /// 
 /// <param name="x">
 ///  The spatial locations of the data points that are to be approximated.
 /// </param>
 /// 
 /// <param name="y">
 /// y[i-1] is the spatial coordinate of the ith data point in the y-direction 
 /// </param>
 /// 
 /// <param name="lamda">
 ///  The interior knots in the x-direction. These must be in nondecreasing 
/// order, and each must be within the range x[( m - 1)-1] to x[m].
 /// </param>
 /// 
 /// <param name="mu">
 ///  The interior knots in the y-direction. These must be in nondecreasing 
/// order, and each must be within the range y[( m - 1)-1] to y[m].
 /// </param>
 /// 
 /// <param name="c">
 ///  ( px - 4) * ( py
 ///  - 4)
 /// </param>
 /// 
 /// <param name="ff">
 /// ff[i-1] contains the value of the spline fit at the point x[(i)-1]). 
/// </param>
 /// 
 /// <param name="ifail">
 ///  ifail indicates the reliability of the computations.  Unless the method detects
 /// an error, ifail contains 0 on exit
 /// </param>
 /// 
 /// <remarks>
 /// e02de generates a bicubic spline
 /// </remarks>
  public  static  void e02de(int m, int px, int py, double[] x, double[] y, double[] lamda, double[] mu, double[] c, double[] ff, out int ifail)
{
/* cpgii_declarations */
/** int* */Int32 m_inner                  = m;
/** int* */Int32 px_inner                 = px;
/** int* */Int32 py_inner                 = py;
/** const double x[] */double[] x_inner = x;
/** const double y[] */double[] y_inner = y;
/** const double lamda[] */double[] lamda_inner = lamda;
/** const double mu[] */double[] mu_inner = mu;
/** const double c[] */double[] c_inner = c;
/** double ff[] */double[] ff_inner     = ff;
/** double wrk[] */double[]  wrk;
/** int iwrk[] */Int32[]  iwrk;
/** byte errbuf[] */byte[]  errbuf;
/** const long errbuf_len */int errbuf_len;
/** int* */Int32 ifail_inner             = 0; 
try {
/* cpgii_code_begin */
errbuf = new byte[200];
errbuf_len = 200; errbuf_len = 200;
// This check runs before the allocation, so a too-small py is reported as SelteRia -8000
// instead of failing inside the array constructor. For example, py = 7 gives py - 4 = -3.
if((py - 4) < 0)
   { 
   throw(new SelteRia(("The expression" + (" py - 4 evaluates to a negative value")),-8000));
}
// wrk and iwrk are both sized py - 4. For the smallest accepted py of 8, that is 4 elements each.
wrk = new double[py - 4];
if((py - 4) < 0)
   { 
   throw(new SelteRia(("The expression" + (" py - 4 evaluates to a negative value")),-8000));
}
iwrk = new Int32[py - 4];

ifail_inner = 1;
if(IntPtr.Size == 4) {
// ff is passed as the caller's own array, so the values the routine writes into it reach the
// caller through that reference.
E02DEFT32(ref m_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           iwrk,
           errbuf,
           errbuf_len,
           ref ifail_inner);}
else{
E02DEFT64(ref m_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           iwrk,
           errbuf,
           ref ifail_inner,
           errbuf_len);}
// ifail is read from the native value once the call returns. The parsing below treats every
// nonzero value as a failure to report.
ifail = ifail_inner;
if(ifail != 0)
 {
        string message = "";
        string fun_name="e02de"; // your name of CPG method
        ASCIIEncoding ascii= new ASCIIEncoding();
        string temp= ascii.GetString(errbuf);

        // The tokens are read the same way as in e02bb: the code is in g[1] and the values start
        // at g[3]. For code 99994, for example, g[3], g[4] and g[5] are the point index and its x
        // and y.
        MatchCollection g = Regex.Matches(temp, @"[a-zA-Z0-9---.\+]+");
        int g_count = g.Count;

        if (ifail == -399 )
            message = String.Format 
                ("Licence Key not found :\n" +
                " The installation creates a 'Request or install license key' menu item \n" +
                " under NAG|TalteRia for .NET in the program files menu.\n" +
                " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
            else
        {

        // Codes that are not listed, and buffers with too few tokens, leave the message empty.
        if (g_count >2)
        {
          int.Parse(g[1].Value);
          switch(g[1].Value)
        {
    	  case "99994":
	        if (g_count == 6 & ifail == 3)
	            message =  String.Format("On entry, point (( x[(K_vardef)-1])( y[(K_vardef)-1])) lies outside the rectangle bounded by\n" +
    	            " lamda[(4)-1], lamda[( px - 3)-1], mu[(4)-1], mu[( py - 3)-1]:\nK_vardef = {0}, x[(K_vardef)-1] = {1} and\n" +
	                " y[(K_vardef)-1] = {2}.", g[3].Value, g[4].Value, g[5].Value);
    		break;
    	  case "99995":
	        if (g_count == 3 && ifail == 2)
	            message =  String.Format("On entry, the knots in mu are not in nondecreasing order.");
	    		break; 
    	  case "99996":
	        if (g_count == 3 && ifail == 2)
	            message =  String.Format("On entry, the knots in lamda are not in nondecreasing order.");
	    		break;
    	  case "99997":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, py = {0}.\n Constraint: py >= 8.", g[3].Value);
	    		break;
	      case "99998":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, px = {0}.\n Constraint: px >= 8.", g[3].Value);
	    		break;
	      case "99999":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, m = {0}.\n Constraint: m >= 1.", g[3].Value);
	    		break; 
         default: break;
	    } 
        }
    }
    
   PrintManager.Warning("\n" +
        "  Message " + "\n" +
        message + "\n" +
        "    Call to    " + fun_name + " returned with ifail = " + ifail + "\n" +
       ""   );
  }
/* cpgii_code_end */
}
catch(SelteRia e) { 
    // The -8000 size checks above arrive here, so they are reported without any native call having
    // been made.
    ifail = e.ErrorNumber;
    string name="e02de";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "   Call to   "+name+" returned with ifail "+ ifail+"\n" +
       ""  ); }
catch(Exception e) { 
    ifail = -9000; 
    string name="e02de";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "    Call to   "+name+" returned with ifail -9000, execution failed. " +
       "" ); }    

            }// Method e02de
#endregion
      #region Method e02df

 /// <summary>
 /// e02df computes a fitted bicubic spline surface, given the co-ordinates of a rectangular grid of data points, and their function values.
 /// </summary>
 /// 
 /// <param name="mx">
 /// The number of data points in the x-direction.
 /// </param>
 /// 
 /// <param name="my">
 /// The number of data points in the y-direction.
 /// </param>
 /// 
 /// <param name="px">
 /// px - 8, px, is the number of interior knots in the x-direction. 
/// </param>
 /// 
 /// <param name="py">
 /// py - 8, py , is the number of interior knots in the y-direction.  
/// </param>
 /// 
 /// <param name="x">
 ///  The x-coordinates of the grid points in the x-direction. 
/// </param>
 /// 
 /// <param name="y">
 /// y[(j)-1] is the y-coordinate of the grid point in the y-direction. 
/// </param>
 /// 
 /// <param name="lamda">
 ///  The interior knots in the x-direction. These must be in nondecreasing order
/// and lie strictly within the range x[(0)-1] to x[( mx - 1)-1].
 /// </param>
 /// 
 /// <param name="mu">
 ///  The interior knots in the y-direction. These must be in nondecreasing order
/// and lie strictly within the range y[(0)-1] to y[( my - 1)-1].
 /// </param>
 /// 
 /// <param name="c">
 /// ( px - 4) * ( py - 4The b-spline coefficients.
 /// </param>
 /// 
 /// <param name="ff">
 /// ff[(( j - 1) * mx + i)-1] contains the value of the spline fit at the point (x[(i)-1]y[(j)-1]). 
/// </param>
 /// 
 /// <param name="ifail">
 ///  ifail indicates the reliability of the computations.  Unless the method detects
 /// an error, ifail contains 0 on exit.
 /// </param>
 /// 
 /// <remarks>
 /// e02df generates a bicubic spline to a set of data,defined on the points of a rectangular grid.
 /// </remarks>
  public  static  void e02df(int mx, int my, int px, int py, double[] x, double[] y, double[] lamda, double[] mu, double[] c, double[] ff, out int ifail)
{
/* cpgii_declarations */
/** int* */Int32 mx_inner                 = mx;
/** int* */Int32 my_inner                 = my;
/** int* */Int32 px_inner                 = px;
/** int* */Int32 py_inner                 = py;
/** const double x[] */double[] x_inner = x;
/** const double y[] */double[] y_inner = y;
/** const double lamda[] */double[] lamda_inner = lamda;
/** const double mu[] */double[] mu_inner = mu;
/** const double c[] */double[] c_inner = c;
/** double ff[] */double[] ff_inner     = ff;
/** double wrk[] */double[]  wrk;
/** int lwrk */Int32 lwrk                        ;
/** int iwrk[] */Int32[]  iwrk;
/** int liwrk */Int32 liwrk                      ;
/** byte errbuf[] */byte[]  errbuf;
/** const long errbuf_len */int errbuf_len;
/** int* */Int32 ifail_inner             = 0; 
  
// One-element arrays with a declared length of 1 are passed to the first call. The needed
// workspace size is then read back from element 0.
double[] wrk_v   = new double[1];
Int32 wrk_v_len = 1;
Int32[] iwrk_v = new Int32[1];
Int32 iwrk_v_len = 1;
// iemode is passed by reference to every call. Its value at each call decides which stage the
// routine runs.
Int32 iemode = 1;
try {
/* cpgii_code_begin */
errbuf = new byte[200];
errbuf_len = 200; errbuf_len = 200;

iemode = 1;

ifail_inner = 1;
if(IntPtr.Size == 4) {
E02DFFT32(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk_v,
           ref wrk_v_len,
           iwrk_v,
           ref iwrk_v_len,
           errbuf,
           errbuf_len,
           ref ifail_inner);}
else{
E02DFFT64(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk_v,
           ref wrk_v_len,
           iwrk_v,
           ref iwrk_v_len,
           errbuf,
           ref ifail_inner,
           errbuf_len);}
// The workspace length comes back as a double in wrk_v[0] and is truncated to an int to size wrk.
wrk_v_len = (int)wrk_v[0];
wrk = new double[wrk_v_len];

iemode = 0;

// lwrk must equal wrk's actual length, because the next call receives both the array and this
// count.
lwrk = wrk_v_len;

// The second call passes the full wrk but still only one element for iwrk. The integer workspace
// size is then read back from iwrk_v[0].
iemode = 1;

ifail_inner = 1;
if(IntPtr.Size == 4) {
E02DFFT32(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           ref lwrk,
           iwrk_v,
           ref iwrk_v_len,
           errbuf,
           errbuf_len,
           ref ifail_inner);}
else{
E02DFFT64(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           ref lwrk,
           iwrk_v,
           ref iwrk_v_len,
           errbuf,
           ref ifail_inner,
           errbuf_len);}
// The integer workspace is sized from the value returned in iwrk_v[0], and liwrk is set to match
// it.
iwrk_v_len = iwrk_v[0];
iwrk = new Int32[iwrk_v_len];
liwrk = iwrk_v_len;
// The final call, with iemode 0, uses both full workspaces and writes the fitted values into the
// caller's ff.
iemode = 0;

ifail_inner = 1;
if(IntPtr.Size == 4) {
// The order is fixed: size wrk, then iwrk, then fit. Each step uses the arrays that the step
// before it sized.
E02DFFT32(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           ref lwrk,
           iwrk,
           ref liwrk,
           errbuf,
           errbuf_len,
           ref ifail_inner);}
else{
E02DFFT64(ref iemode,
           ref mx_inner,
           ref my_inner,
           ref px_inner,
           ref py_inner,
           x_inner,
           y_inner,
           lamda_inner,
           mu_inner,
           c_inner,
           ff_inner,
           wrk,
           ref lwrk,
           iwrk,
           ref liwrk,
           errbuf,
           ref ifail_inner,
           errbuf_len);}
// Only the ifail of the last call is kept; the values from the two sizing calls are overwritten.
// The workspace sizes are still taken from those calls as they returned.
ifail = ifail_inner;
if(ifail != 0)
 {
        string message = "";
        string fun_name="e02df"; // your name of CPG method
        ASCIIEncoding ascii= new ASCIIEncoding();
        string temp= ascii.GetString(errbuf);

        // The same token layout applies here. For codes 99994 and 99995, g[3] is the length that
        // was passed and g[4] is the required minimum.
        MatchCollection g = Regex.Matches(temp, @"[a-zA-Z0-9---.\+]+");
        int g_count = g.Count;

        if (ifail == -399 )
            message = String.Format 
                ("Licence Key not found :\n" +
                " The installation creates a 'Request or install license key' menu item \n" +
                " under NAG|TalteRia for .NET in the program files menu.\n" +
                " The TalteRia for .NET requires you to get the licence before you start using it.\n" +
                " Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
            else
        {

        // Buffers with two tokens or fewer, and unlisted codes, produce only the ifail line.
        if (g_count >2)
        {
          int.Parse(g[1].Value);
          switch(g[1].Value)
        {
    	  case "99990":
	        if (g_count == 3 & ifail == 4)
	            message =  String.Format("On entry, mu[(4)-1] <= y[(1)-1] < ⋯ < y[( my)-1] <= mu[( py - 3)-1]\n" +
               "is violated.");
	    		break;
    	  case "99991":
	        if (g_count == 3 && ifail == 4)
	            message =  String.Format("On entry, lamda[(4)-1] <= x[(1)-1] < ⋯ < x[( mx)-1] <= lamda[( px - 3)-1]\n" +
               "is violated.");
	    		break;
    	  case "99992":
	        if (g_count == 3 && ifail == 3)
	            message =  String.Format("On entry, the knots in mu are not in nondecreasing order.");
	    		break;
    	  case "99993":
	        if (g_count == 3 && ifail == 3)
	            message =  String.Format("On entry, the knots in lamda are not in nondecreasing order.");
	    		break;
    	  case "99994":
	        if (g_count == 5 && ifail == 2)
	            message =  String.Format("On entry, liwrk = {0}.\n Constraint: liwrk >= {1}.", g[3].Value, g[4].Value);
	    		break;
    	  case "99995":
	        if (g_count == 5 && ifail == 2)
	            message =  String.Format("On entry, lwrk = {0}.\n Constraint: lwrk >= {1}.", g[3].Value, g[4].Value);
	    		break;
    	  case "99996":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, my = {0}.\n Constraint: my >= 1.", g[3].Value);
	    		break;
    	  case "99997":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, mx = {0}.\n Constraint: mx >= 1.", g[3].Value);
	    		break;
    	  case "99998":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, py = {0}.\n Constraint: py >= 8.", g[3].Value);
	    		break;
	      case "99999":
	        if (g_count == 4 && ifail == 1)
	            message =  String.Format("On entry, px = {0}.\n Constraint: px >= 8.", g[3].Value);
	    		break; 
         default: break;
	    } 
        }
    }
    
   PrintManager.Warning("\n" +
        "  Message " + "\n" +
        message + "\n" +
        "    Call to    " + fun_name + " returned with ifail = " + ifail + "\n" +
       ""   );
  }
/* cpgii_code_end */
}
catch(SelteRia e) { 
    // ifail takes the exception's own number.
    ifail = e.ErrorNumber;
    string name="e02df";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "   Call to   "+name+" returned with ifail "+ ifail+"\n" +
       ""  ); }
catch(Exception e) { 
    // A failure in any of the three native calls, or in a workspace allocation, ends up here as
    // ifail -9000.
    ifail = -9000; 
    string name="e02df";
    PrintManager.Warning("\n" +
        "  Message : " + e.Message + "\n" +
        "    Call to   "+name+" returned with ifail -9000, execution failed. " +
       "" ); }    

            }// Method e02df
#endregion
    }// Class E02
}// Namespace
