/*
 * Solves a constrained optimization problem by handing its data to the native routine E04UCFT,
 * loading the 32- or 64-bit library according to the pointer size. The public e04uc method checks
 * the shapes of a, cjac and r and copies each into a transposed buffer, so each column of the
 * caller's array sits in one contiguous block. It then sizes the integer and real workspace from
 * n, nclin and ncnln. User callbacks reach the native code through two helper methods, which move
 * data between raw pointers and managed arrays around each call. After the call, a nonzero ifail
 * becomes a warning on options, cjac and r are transposed back, and exceptions are folded into
 * ifail instead of being rethrown.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace TalteRia
{
    /// <summary>
    /// Contains all the user callable routines of Division E04.
    /// </summary>
    public static partial class E04
    {
		/// <summary>
		/// The 32-bit entry point takes each string length as an int placed right after its byte
		/// array.
		/// </summary>
		[DllImport("DTW3A02DA.dll", EntryPoint = "E04UCFT")]
private static extern void E04UCFT32
 ( 
ref int sorder,
PrintManager.MessageLogger print_rec,
PrintManager.PRINT_RECH32 print_rech,
ref int n,
ref int nclin,
ref int ncnln,
ref int lda,
ref int ldcj,
ref int ldr,
[In()] double[ , ] a,	 // 2D ARRAY
[In()] double[] bl,
[In()] double[] bu,
E04UC_CONFUN confun,
E04UC_CONFNH confnh,
E04UC_OBJFUN objfun,
E04UC_OBJFNH objfnh,
out int iter,	// by reference
[In(), Out()] int[] istate,
[Out()] double[] c,
[In(), Out()] double[ , ] cjac,	 // 2D ARRAY
[In(), Out()] double[] clamda,
out double objf,
[Out()] double[] objgrd,
[In(), Out()] double[ , ] r,	 // 2D ARRAY
[In(), Out()] double[] x,
[Out()] int[] iwork,
ref int liwork,
[Out()] double[] work,
ref int lwork,
[In(), Out()] int[] iuser,
[In(), Out()] double[] ruser,
[In(), Out()] int[] lwsav_boolean_int_array,
[In(), Out()] int[] iwsav,
[In(), Out()] double[] rwsav,
byte[] routine_name,
int routine_name_len,
byte[] errbuf,
int errbuf_len,
ref int ifail
 )
;



		/// <summary>
		/// The 64-bit entry point takes the same arguments, but both string lengths come last,
		/// after ifail, and are passed as long.
		/// </summary>
		[DllImport("DTW6402DA.dll", EntryPoint = "E04UCFT")]
private static extern void E04UCFT64
 ( 
ref int sorder,
PrintManager.MessageLogger print_rec,
PrintManager.PRINT_RECH64 print_rech,
ref int n,
ref int nclin,
ref int ncnln,
ref int lda,
ref int ldcj,
ref int ldr,
[In()] double[ , ] a,	 // 2D ARRAY
[In()] double[] bl,
[In()] double[] bu,
E04UC_CONFUN confun,
E04UC_CONFNH confnh,
E04UC_OBJFUN objfun,
E04UC_OBJFNH objfnh,
out int iter,	// by reference
[In(), Out()] int[] istate,
[Out()] double[] c,
[In(), Out()] double[ , ] cjac,	 // 2D ARRAY
[In(), Out()] double[] clamda,
out double objf,
[Out()] double[] objgrd,
[In(), Out()] double[ , ] r,	 // 2D ARRAY
[In(), Out()] double[] x,
[Out()] int[] iwork,
ref int liwork,
[Out()] double[] work,
ref int lwork,
[In(), Out()] int[] iuser,
[In(), Out()] double[] ruser,
[In(), Out()] int[] lwsav_boolean_int_array,
[In(), Out()] int[] iwsav,
[In(), Out()] double[] rwsav,
byte[] routine_name,
byte[] errbuf,
ref int ifail,
long routine_name_len,
long errbuf_len
 )
;
 /// <summary>
 /// Returns problem failures only through ifail and options.Warning, never by throwing. A nonzero
 /// ifail from the native routine still lets cjac and r be copied back.
 /// </summary>
 public static void e04uc ( /*  [IN] */ int 
 n,	 
 /*  [IN] */ int 
 nclin,	 
 /*  [IN] */ int 
 ncnln,	 
 /*  [IN] */ double[ , ] 
 a,	 // 2D ARRAY
 /*  [IN] */  double[] 
 bl,	 
 /*  [IN] */  double[] 
 bu,	 
 /*  [IN] */ E04UC_CONFUN 
 confun,	 
 /*  [IN] */ E04UC_OBJFUN 
 objfun,	 
 /*  [OUT] optional */ out  int 
 iter,	 // REF
 /*  [INOUT] */ int[] 
 istate,	 
 /*  [INOUT] */ double[] 
 c,	 
 /*  [INOUT] */ double[ , ] 
 cjac,	 // 2D ARRAY
 /*  [INOUT] */ double[] 
 clamda,	 
 /*  [OUT] optional */ out  double 
 objf,	 // REF
 /*  [INOUT] */ double[] 
 objgrd,	 
 /*  [INOUT] */ double[ , ] 
 r,	 // 2D ARRAY
 /*  [INOUT] */ double[] 
 x,	 
 /*  [INOUT] */ e04ucOptions 
 options,	 
 /*  [OUT] optional */ out  int 
 ifail	 // REF
)
{
// The out parameters are assigned before the try block because both catch paths return normally,
// and C# requires every out parameter to be set on every return path.
iter = 0; // SET DEFAULT VALUE
objf = 0.0; // SET DEFAULT VALUE
ifail = 0; // SET DEFAULT VALUE

try
{
 byte[] errbuf;
 int errbuf_len;
// The native routine writes its error text into this 200-byte buffer, and its length is passed
// beside it. The text is parsed only when ifail comes back nonzero.
errbuf_len = 200;
errbuf = new byte[200];
 int[] iuser;
 double[] ruser;

// One-element placeholders fill the iuser and ruser slots of the native signature.
iuser = new int[1];
ruser = new double[1];
int sorder = 1 ;
 string routine_name_new_CS;
int routine_name_len;
routine_name_new_CS= "E04UCF" ;
 byte[] routine_name_new_F77;
routine_name_len =  6 ;
routine_name_new_F77 = new byte[routine_name_len];
// The routine name becomes a fixed 6-byte array, matching routine_name_len, so it can be passed
// with an explicit length instead of as a string.
routine_name_new_F77 = MelraFen.GetByteArrayFromString ( routine_name_new_CS ,routine_name_len,routine_name_new_F77) ;


 int ldcj;
 int ldr;
 int lda;

 // Leading dimensions never drop below 1, even with no constraints, so the native side always gets
 // a positive row count. For example, nclin = 0 gives lda = 1.
 lda = Math.Max(1,nclin) ;
 ldcj = Math.Max(1,ncnln) ;
 ldr = n;

 int tda;
 tda = 0;
 // The second dimension expected for a is n only when linear constraints exist. Otherwise it is 1,
 // which is the case that lets an empty a through the check below.
 if (nclin > 0)
 {
	 tda = n;
 }
 else
 {
	 tda = 1;
 }

 int tdcj;
 tdcj = 0;
 // The same rule applies to cjac: n columns are expected only when ncnln > 0, and otherwise 1.
 if (ncnln > 0)
 {
	 tdcj = n;
 }
 else
 {
	 tdcj = 1;
 }

// An empty a is accepted only when there are no linear constraints (tda is 1); any other shape
// must be at least lda by tda or a SelteRia with code -4000 is raised.
if(a.Length == 0 && tda == 1)
{
}
else
{
// The caller's array may be larger than lda by tda; only the leading lda by tda block is used.
if (a.GetLength(0) < lda)
{
	throw new SelteRia ( "Invalid dimension for array a : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (a.GetLength(1) < tda)
{
	throw new SelteRia ( "Invalid dimension for array a : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (lda < 0)
{
	throw new SelteRia ( "Invalid dimension for array a : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );
}

if (tda < 0)
{
	throw new SelteRia ( "Invalid dimension for array a : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension );
}
}
double[,] storage_for_a;

// The buffer is tda by lda, the transpose of the caller's shape. In C#'s row-major layout this
// puts each column of a in consecutive memory. When a is empty and nclin is 0, the buffer stays a
// 1 by 1 array of zeros.
storage_for_a = new double[tda ,lda];

// Copy array a into the new storage
			
if (a.GetLength (0) > 0 && a.GetLength (1) > 0)
{
	// Only the leading lda rows and tda columns are copied. For example, with lda = 2 and tda = 3,
	// a[1,2] lands in storage_for_a[2,1].
	for(int loopx1=0; loopx1 < lda; loopx1++)
	{
		for(int loopx2=0; loopx2 < tda; loopx2++)
		{
			 storage_for_a[loopx2,loopx1] =  a[loopx1,loopx2];
		}
	}
}

// An empty cjac is accepted only when there are no nonlinear constraints. Any other cjac must be
// at least ldcj by tdcj.
if(cjac.Length == 0 && tdcj == 1)
{
}
else
{
if (cjac.GetLength(0) < ldcj)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (cjac.GetLength(1) < tdcj)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (ldcj < 0)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );
}

if (tdcj < 0)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension );
}
}
double[,] storage_for_cjac;

storage_for_cjac = new double[tdcj ,ldcj];

// Copy array cjac into the new storage
			
if (cjac.GetLength (0) > 0 && cjac.GetLength (1) > 0)
{
	for(int loopx1=0; loopx1 < ldcj; loopx1++)
	{
		for(int loopx2=0; loopx2 < tdcj; loopx2++)
		{
			 storage_for_cjac[loopx2,loopx1] =  cjac[loopx1,loopx2];
		}
	}
}

// For r, the empty case is allowed only when ldr, and so n, equals 1. Otherwise r must be at least
// n by n.
if(r.Length == 0 && ldr == 1)
{
}
else
{
if (r.GetLength(0) < ldr)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (r.GetLength(1) < n)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (ldr < 0)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );
}

if (n < 0)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension );
}
}
double[,] storage_for_r;

// Like the other buffers, r is stored transposed as n by ldr before the call.
storage_for_r = new double[n ,ldr];

// Copy array r into the new storage
			
if (r.GetLength (0) > 0 && r.GetLength (1) > 0)
{
	for(int loopx1=0; loopx1 < ldr; loopx1++)
	{
		for(int loopx2=0; loopx2 < n; loopx2++)
		{
			 storage_for_r[loopx2,loopx1] =  r[loopx1,loopx2];
		}
	}
}
// The native side receives these wrappers rather than the user callbacks alone. The wrappers
// convert raw pointers into managed arrays before invoking confun or objfun.
E04UC_CONFNH confnh_e04uc_delegate = new E04UC_CONFNH(confnh_e04uc_helper_delegate_method);
E04UC_OBJFNH objfnh_e04uc_delegate = new E04UC_OBJFNH(objfnh_e04uc_helper_delegate_method);

int liwork;

liwork = 0;
	 // Integer workspace length. For example, n = 2, nclin = 1 and ncnln = 1 give 3*2 + 1 + 2 = 9.
	 liwork = 3*n+nclin+2*(ncnln) ; // iw array
 int[] iwork = new int[liwork];

int lwork;

lwork = 0;
// Real workspace grows with the kinds of constraints present. With n = 2: no constraints gives 40.
// With nclin = 1 only, it gives 8 + 40 + 11 = 59. With nclin = 1 and ncnln = 1, it gives 8 + 2 + 4
// + 40 + 11 + 21 = 86. Negative counts match no branch and leave lwork at 0.
if (((ncnln == 0) && (nclin == 0)))
{
	 lwork = 20*n ; // work array
} else if (((ncnln == 0) && (nclin >0))) {
	 lwork = 2*Convert.ToInt32(NagMaths.Power(n,2))  + 20*n + 11*nclin ; // work array
} else if (((ncnln > 0) && (nclin >=0))) {
	 lwork = 2*Convert.ToInt32(NagMaths.Power(n,2))  + n*nclin + 2*n*ncnln + 20*n + 11*nclin + 21*ncnln ; // work array
}
 double[] work = new double[lwork];

ifail =  1;

// A 4-byte IntPtr means a 32-bit process, which selects the 32-bit library and its argument order.
if(IntPtr.Size == 4)
{
// 32bit
E04UCFT32
 ( 
ref sorder,
options.Message,
PrintManager.PRINT_RECH_DELEGATE_OBJECT32,
ref n,
ref nclin,
ref ncnln,
ref lda,
ref ldcj,
ref ldr,
storage_for_a,	 // 2D ARRAY
bl,
bu,
confun,
confnh_e04uc_delegate,
objfun,
objfnh_e04uc_delegate,
out  iter,	// by reference
istate,
c,
storage_for_cjac,	 // 2D ARRAY
clamda,
out  objf,	// by reference
objgrd,
storage_for_r,	 // 2D ARRAY
x,
iwork,
ref liwork,
work,
ref lwork,
iuser,
ruser,
options.lwsav,
options.iwsav,
options.rwsav,
routine_name_new_F77,
routine_name_len,
errbuf,
errbuf_len,
ref ifail
 ); 
}// Call the DLL Function
else
{
// 64bit
E04UCFT64
 ( 
ref sorder,
options.Message,
PrintManager.PRINT_RECH_DELEGATE_OBJECT64,
ref n,
ref nclin,
ref ncnln,
ref lda,
ref ldcj,
ref ldr,
storage_for_a,	 // 2D ARRAY
bl,
bu,
confun,
confnh_e04uc_delegate,
objfun,
objfnh_e04uc_delegate,
out  iter,	// by reference
istate,
c,
storage_for_cjac,	 // 2D ARRAY
clamda,
out  objf,	// by reference
objgrd,
storage_for_r,	 // 2D ARRAY
x,
iwork,
ref liwork,
work,
ref lwork,
iuser,
ruser,
options.lwsav,
options.iwsav,
options.rwsav,
routine_name_new_F77,
errbuf,
ref ifail,
routine_name_len,
errbuf_len
 ); 
}// Call the DLL Function
// A nonzero ifail is reported as a warning and does not throw, so execution continues to the
// copy-back steps below.
if(ifail != 0)
{
string ErrorMessageString = "";
string FunctionNameString = "e04uc";

	ASCIIEncoding enc = new ASCIIEncoding();
  	// The error buffer is decoded as ASCII and split into tokens made of letters, digits, '-', '.'
  	// and '+'. Token 1 selects the message template, and tokens from index 3 onward fill its
  	// placeholders.
  	string convertedString = enc.GetString ( errbuf ) ;
                    // Create our Regular Expression object.
                    System.Text.RegularExpressions.Regex re =
                        new System.Text.RegularExpressions.Regex ("[a-zA-Z0-9---.\\+]+");
                    // Get all matches.
                    System.Text.RegularExpressions.MatchCollection matches1 = re.Matches (convertedString);
      // The token count must also match each template. This keeps a message from being built with
      // too few values.
      int ErrorParameter = matches1.Count;
// Code -399 gets a fixed message, whatever the buffer holds.
if (ifail == -399)
{
ErrorMessageString = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else if (ErrorParameter > 2 )
{
               // int.Parse throws if token 1 is not an integer. The general catch below then turns
               // that into ifail -9000.
               string ParOne = matches1[1].Value;
               int ParOneInt;
               ParOneInt = int.Parse(ParOne);
// A branch fires only when the code token, the token count and ifail all agree. For example, code
// "2" with four tokens and ifail 9 reports token 3 as the value of n. A combination with no match
// leaves the message empty, but the warning is still issued.
if (ParOne == "1" && ErrorParameter == 3 && ifail == 1)
{
ErrorMessageString = String.Format("Optimal solution found, but requested accuracy not achieved.");
}
else if (ParOne == "1" && ErrorParameter == 3 && ifail == 2)
{
ErrorMessageString = String.Format("No feasible point for the linear constraints.");
}
else if (ParOne == "1" && ErrorParameter == 3 && ifail == 3)
{
ErrorMessageString = String.Format("No feasible point for the nonlinear constraints.");
}
else if (ParOne == "1" && ErrorParameter == 3 && ifail == 4)
{
ErrorMessageString = String.Format("Too many major iterations.");
}
else if (ParOne == "1" && ErrorParameter == 3 && ifail == 6)
{
ErrorMessageString = String.Format("Current point cannot be improved upon.");
}
else if (ParOne == "1" && ErrorParameter == 3 && ifail == 7)
{
ErrorMessageString = String.Format("Large errors found in the derivatives.");
}
else if (ParOne == "10" && ErrorParameter == 8 && ifail == 9)
{
// Codes 10 to 132 with ifail 9 report bound problems. Five tokens, from index 3 to 7, fill the
// placeholders in order.
ErrorMessageString = String.Format("On entry, the equal bounds on {0} are infinite, because\n bl[({1})-1] = beta and bu[({2})-1] = beta,\nbut Math.Abs( beta) >= bigbnd: beta = {3} and\nbigbnd = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "11" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the bounds on {0} are inconsistent:\n bl[({1})-1] = {2} and\n bu[({3})-1] = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "120" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the equal bounds on variable {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "121" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the equal bounds on linear constraint {0} are\ninfinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "122" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the equal bounds on nonlinear constraint {0}\nare infinite, because bl[({1})-1] = beta and\n bu[({2})-1] = beta, but Math.Abs( beta) >= bigbnd:\nbeta = {3} and bigbnd = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "130" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the bounds on variable {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "131" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the bounds on linear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "132" && ErrorParameter == 8 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, the bounds on nonlinear constraint {0} are\ninconsistent: bl[({1})-1] = {2}\nand bu[({3})-1] = {4}.", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value,matches1[7].Value );
}
else if (ParOne == "14" && ErrorParameter == 5 && ifail == 9)
{
ErrorMessageString = String.Format("On entry with a Warm Start,\n istate[({0})-1] = {1}.", matches1[3].Value,matches1[4].Value );
}
else if (ParOne == "2" && ErrorParameter == 4 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, n = {0}.\n Constraint: n > 0.", matches1[3].Value );
}
else if (ParOne == "3" && ErrorParameter == 4 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, nclin = {0}.\n Constraint: nclin >= 0.", matches1[3].Value );
}
else if (ParOne == "4" && ErrorParameter == 4 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, ncnln = {0}.\n Constraint: ncnln >= 0.", matches1[3].Value );
}
else if (ParOne == "5" && ErrorParameter == 5 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, first dimension of array a = {0} and\n nclin = {1}.\n Constraint: first dimension of array a >= Math.Max(1, nclin).", matches1[3].Value,matches1[4].Value );
}
else if (ParOne == "6" && ErrorParameter == 5 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, first dimension of array cjac = {0} and\n ncnln = {1}.\n Constraint: first dimension of array cjac >= Math.Max(1, ncnln).", matches1[3].Value,matches1[4].Value );
}
else if (ParOne == "8" && ErrorParameter == 5 && ifail == 9)
{
ErrorMessageString = String.Format("On entry, first dimension of array r = {0} and\n n = {1}.\n Constraint: first dimension of array r >= n.", matches1[3].Value,matches1[4].Value );
}
else if (ParOne == "9" && ErrorParameter == 7 && ifail == 9)
{
// Only tokens 3 to 6 are used here, even though the branch requires seven tokens.
ErrorMessageString = String.Format("Not enough workspace to solve problem.\nWorkspace provided is iwork[{0}] and\n work[{1}].\nTo solve problem we need iwork[{2}] and\n work[{3}].", matches1[3].Value,matches1[4].Value,matches1[5].Value,matches1[6].Value );
}
}

// The warning always carries the numeric ifail, so the failure stays visible even when no template
// matched.
options.Warning("\n  Message \n" + ErrorMessageString + "\n    Call to    " + FunctionNameString +" returned with ifail = " + ifail +"\n");
}

// The shape rules checked before the call also decide whether cjac may receive results.
if(cjac.Length == 0 && tdcj == 1)
{
}
else
{
if (cjac.GetLength(0) < ldcj)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (cjac.GetLength(1) < tdcj)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (ldcj < 0)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );
}

if (tdcj < 0)
{
	throw new SelteRia ( "Invalid dimension for array cjac : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension );
}
}
if ( cjac.GetLength (0) > 0 && cjac.GetLength (1) > 0)
{
	for(int loopx1=0; loopx1 < ldcj; loopx1++)
	{
		for(int loopx2=0; loopx2 < tdcj; loopx2++)
		{
			 // This undoes the earlier transpose, writing the native Jacobian back into the
			 // leading ldcj by tdcj block of the caller's cjac.
			 cjac[loopx1, loopx2] =  storage_for_cjac[loopx2,loopx1];
		}
	}
}

if(r.Length == 0 && ldr == 1)
{
}
else
{
if (r.GetLength(0) < ldr)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (r.GetLength(1) < n)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
}

if (ldr < 0)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension );
}

if (n < 0)
{
	throw new SelteRia ( "Invalid dimension for array r : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension );
}
}
// Here the outer loop runs over n and the inner loop over ldr, the reverse of the copy-in loops.
// Each r[i,j] still receives storage_for_r[j,i].
if ( r.GetLength (0) > 0 && r.GetLength (1) > 0)
{
	for(int loopx1=0; loopx1 < n; loopx1++)
	{
		for(int loopx2=0; loopx2 < ldr; loopx2++)
		{
			 r[loopx2, loopx1] =  storage_for_r[loopx1,loopx2];
		}
	}
}
}
catch (SelteRia nagEx)
{
// Shape errors raised above surface as their own error number rather than as an exception.
ifail = nagEx.ErrorNumber;
string FunctionNameString = "e04uc";
options.Warning("\n  Message : " + nagEx.Message + "\n   Call to   " + FunctionNameString + " returned with ifail " + ifail + "\n");
}
catch (Exception ex)
{
// Any other exception, such as a failed int.Parse or a negative workspace length passed to an
// array allocation, becomes ifail -9000.
ifail = -9000;
string FunctionNameString = "e04uc";
options.Warning("\n  Message : " + ex.Message + "\n    Call to   " + FunctionNameString + " returned with ifail -9000, execution failed. ");
}

 }  // e04uc
 // Helper methods declared here
private static void confnh_e04uc_helper_delegate_method ( E04UC_CONFUN confun,
                    ref int mode,
                    ref int ncnln,
                    ref int n,
                    ref int ldcj,
                    
							IntPtr needc_ptr,
							IntPtr x_ptr,
							IntPtr c_ptr,
							IntPtr cjac_transpose_ptr,
                  
                    ref int nstate,
                    IntPtr iuser_ptr,
                    IntPtr ruser_ptr )
{
// Managed arrays are allocated on each callback, using sizes from the native arguments rather than
// from the sizes e04uc computed.
int[] needc = new  int[ncnln];
double[] x = new  double[n];
double[] c = new  double[ncnln];
double[,] cjac = new  double[ldcj,n];
double[] cjac_transpose = new  double[ldcj*n];

Marshal.Copy(needc_ptr,needc, 0, ncnln);
Marshal.Copy(x_ptr,x, 0, n);
Marshal.Copy(c_ptr,c, 0, ncnln);
Marshal.Copy(cjac_transpose_ptr,cjac_transpose, 0, ldcj*n);
int loopx3; int loopx4;
			
for(loopx3 = 0; loopx3 < ldcj; loopx3++)
{
for(loopx4 = 0; loopx4 < n; loopx4++)
{
// The native Jacobian is column-major with leading dimension ldcj. For example, with ldcj = 2,
// element (1,2) sits at index 2*2 + 1 = 5.
cjac[loopx3,loopx4] = cjac_transpose[loopx4*ldcj + loopx3];
}
}

			// Calls the confun object's Invoke method.
			confun.Invoke(ref mode, ncnln, n, needc, x,c, cjac, nstate);
			// Whatever confun wrote into cjac is flattened back into the same column-major order
			// before it is returned.
			for (int i = 0; i < ldcj; i++)
		    {
		        for (int j = 0; j < n; j++)
		        {
		            cjac_transpose[j*ldcj + i] = cjac[i,j];
		        }
		    }

// Only c and the Jacobian are copied back to native memory. needc and x are inputs whose changes
// are not returned, while mode travels back through its ref parameter.
Marshal.Copy(c,0, c_ptr, ncnln);
Marshal.Copy(cjac_transpose,0, cjac_transpose_ptr, ldcj*n);

}
private static void objfnh_e04uc_helper_delegate_method ( E04UC_OBJFUN objfun,
                    ref int mode,
                    ref int n,
                    
							IntPtr x_ptr,
                    
							ref double objf,
							IntPtr objgrd_ptr,
							                    ref int nstate,
                    IntPtr iuser_ptr,
                    IntPtr ruser_ptr )
{
// The gradient buffer is read in first so that objfun starts from the values currently held in
// native memory.
double[] x = new  double[n];
double[] objgrd = new  double[n];

Marshal.Copy(x_ptr,x, 0, n);
Marshal.Copy(objgrd_ptr,objgrd, 0, n);

			// Calls the objfun object's Invoke method.
			objfun.Invoke(ref mode, n, x,ref objf, objgrd, nstate);
			
// objf is a ref parameter that objfun updates directly, so only the gradient needs an explicit
// copy back to native memory.
Marshal.Copy(objgrd,0, objgrd_ptr, n);

}
	}
}
