/*
 * Wraps two native time-series forecasting routines, calling the G13DJFT32/G13DKFT32 entry points
 * in a 4-byte-pointer process and the ...64 ones otherwise. g13dj checks the caller's arrays and
 * copies each 2-D input into a transposed buffer. It turns the transform codes and the mean flag
 * into one-byte strings and calls its native routine three times: twice to learn the work-array
 * lengths, then to compute. It then copies qq, predz and sefz back to the caller. g13dk makes a
 * single call, passing predz and sefz in and out, returning v and updating mlast by reference;
 * both methods hand the native routine the caller's dnref array. Failures come back through ifail
 * plus a printed warning rather than a rethrown exception.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using TalteRia;

namespace TalteRia
{
    public static partial class G13
    {
        /// <summary>
        /// Reads z, delta, qq and v. Passes tr, id, par and dnref to the native routine. Writes
        /// results into qq, predz and sefz. ifail is 0 on success, the native code on a native
        /// failure, a SelteRia ErrorNumber for a rejected size, or -9000 for any other exception.
        /// </summary>
        public static void g13dj( int k, int n, double[,] z, string[] tr, int[] id, double[,] delta, int ip, int iq, string mean, double[] par, double[,] qq, double[,] v, int lmax, double[,] predz, double[,] sefz, double[] dnref, out int ifail) {

//	g13dj computes forecasts and their standard errors for a
//	multivariate time series model with given parameters.

	ifail = 0;
// Everything below runs inside this try, including the size checks made after the native call. An
// exception at any point therefore skips all later write-backs and ends in one of the two catches.
try{

#region Variable definietions

	// Holds the native error text, later decoded as ASCII and split into tokens to choose a
	// message. Its length is also passed to the native call.
	byte[]      errbuf = new byte[200];
     int      errbuf_len = 200;

// Only the first character of mean is kept, upper-cased, so "mean" becomes "M". An empty string
// becomes a single space, so the one-byte conversion below always has a character.
if( mean.Length == 0 ) 
{
	mean = " ";
}
else {
	mean = mean.Substring(0, 1).ToUpper();
}
int   sorder = 1;
int   imax = 0;
// imax is the largest entry of id[0..k-1]. It starts at 0, so negative entries cannot lower it; id
// = {0, 2, 1} gives 2. It sets the column counts of delta and v.
for( int i = 1; i <= (k); i++ )
{
	if( id[i-1] > imax ) 
imax = id[i-1];
}
byte[]   mean_mem= new byte[ 1 ];
// The flag goes to the native routine as exactly one byte, with mean_len = 1 passed as its length.
byte[]   mean_bytes = MelraFen.GetByteArrayFromString( mean, 1, mean_mem );
// The lengths of par and dnref are passed so the native code knows their capacity; both arrays are
// handed over directly, not transposed.
int   lpar = par.GetLength(0);
int   lref = dnref.GetLength(0);
int   kmax = k;
int   tr_element_len = 1;
int   mean_len = 1;
byte[]   tr_mem = new byte[k];
// Each of the first k entries of tr becomes one byte, giving a k-byte buffer with element length
// 1.
byte[]   tr_bytes = MelraFen.GetByteArrayFromStringArray( tr,k,1,tr_mem );
int   delta_mem_ncols = 0;
// delta has at least one column even when every id is 0 or less; id = {0, 3} gives 3 columns.
delta_mem_ncols = Math.Max(1,imax);

#endregion

#region Check array sizes


// This check alone uses error number -5000 rather than the InvalidDimension type.
if( tr.GetLength(0) < k )
{
throw new SelteRia("Array tr is too short",-5000);};

// The checks are skipped only when z is empty and n is 1. The negative-size checks come after the
// length comparisons, so they run only if those pass.
if (z.Length!=0 || n!=1)
{
    if (z.GetLength(0) < kmax)
    {
        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (z.GetLength(1) < n)
    {
        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (kmax < 0)
    {
        throw new SelteRia("Invalid dimension for array z : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    }
    if (n < 0)
    {
        throw new SelteRia("Invalid dimension for array z : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    }
}
// The buffer is indexed [column, row], so element (ii, j) of the caller's z lands at [j, ii]. In
// row-major C# memory this lays out each series' column of values next to each other.
double[,] z_mem1 = new double[n, kmax];
// An empty z leaves the buffer all zeros. When z is non-empty, only its first kmax rows and n
// columns are copied.
if (z.GetLength(0) > 0 && z.GetLength(1) > 0)
{
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<n; j++ ) z_mem1[j,ii] = z[ ii,j ];
}

if (delta.Length!=0 || delta_mem_ncols!=1)
{
    if (delta.GetLength(0) < kmax)
    {
        throw new SelteRia("Invalid dimension for array delta : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (delta.GetLength(1) < delta_mem_ncols)
    {
        throw new SelteRia("Invalid dimension for array delta : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (kmax < 0)
    {
        throw new SelteRia("Invalid dimension for array delta : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    }
    if (delta_mem_ncols < 0)
    {
        throw new SelteRia("Invalid dimension for array delta : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    }
}
// Same transposition as z, using max(1, imax) columns as computed above.
double[,] delta_mem2 = new double[delta_mem_ncols, kmax];
if (delta.GetLength(0) > 0 && delta.GetLength(1) > 0)
{
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<delta_mem_ncols; j++ ) delta_mem2[j,ii] = delta[ ii,j ];
}

if ((qq.Length!=0 || k!=1))
{
    if (qq.GetLength(0) < kmax)
    {
        throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (qq.GetLength(1) < k)
    {
        throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (kmax < 0)
    {
        throw new SelteRia("Invalid dimension for array qq : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    }
    if (k < 0)
    {
        throw new SelteRia("Invalid dimension for array qq : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    }
}
// qq is transposed in here and transposed back after the call, so whatever the native routine
// writes into qq_mem3 reaches the caller.
double[,] qq_mem3 = new double[k, kmax];
if (qq.GetLength(0) > 0 && qq.GetLength(1) > 0)
{
    for (int ii = 0; ii < kmax; ii++) for (int j = 0; j < k; j++) qq_mem3[j, ii] = qq[ii, j];
}

// v must have max(1, n - imax) columns; n = 100 with imax = 2 needs 98, and n = 2 with imax = 5
// needs 1. v is only read here and is never copied back by g13dj.
if ((v.Length!=0 || System.Math.Max(1,n-imax)!=1))
{
    if (v.GetLength(0) < kmax)
    {
        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (v.GetLength(1) < System.Math.Max(1,n-imax))
    {
        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
    }
    if (kmax < 0)
    {
        throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
    }
    if (System.Math.Max(1,n-imax) < 0)
    {
        throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
    }
}
double[,] v_mem4 = new double[System.Math.Max(1, n - imax), kmax];
if (v.GetLength(0) > 0 && v.GetLength(1) > 0)
{
    for (int ii = 0; ii < kmax; ii++) for (int j = 0; j < System.Math.Max(1, n - imax); j++) v_mem4[j, ii] = v[ii, j];
}

// Before the call predz and sefz are checked only for sign. Their fit against the caller's arrays
// is checked after computing, when the results are copied out.
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}

		// Fresh zeroed [lmax, kmax] output buffers; the caller's predz and sefz contents are not
		// passed in.
		double[,] predz_mem = new double[ lmax,kmax];
		double[,] sefz_mem = new double[ lmax,kmax];

#endregion

// Both work lengths start at 1 with one-element arrays. The native routine is expected to report
// the lengths it needs in element 0, which the next steps read.
int   lwork = 1;
double[]   work_mem = new double[ lwork ];
int   liwork = 1;
int[]   iwork_mem = new int[ liwork ];
int   iemode = 1;
// ifail is reset to 1 before every native call, so each call starts from the same value.
ifail = 1;
// IntPtr.Size 4 means a 32-bit process. The 32-bit entry point takes each string length right
// after its string, while the 64-bit one takes all three lengths at the end.
if( System.IntPtr.Size == 4 ) {
 G13DJFT32( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 tr_element_len,id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 mean_len,par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,errbuf_len,ref  ifail );

}
else
{
 G13DJFT64( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,ref  ifail,tr_element_len,mean_len, errbuf_len);
};
// The cast truncates the reported double. If the first call left 450.0 in work_mem[0], a
// 450-element work array is allocated for the following calls.
lwork = (int)(work_mem[0]);
work_mem = new double[ lwork ];
// The second pass still uses mode 1, now with the full work array. The iwork length is read from
// iwork_mem[0] only after this pass.
iemode = 1;
ifail = 1;
if( System.IntPtr.Size == 4 ) {
 G13DJFT32( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 tr_element_len,id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 mean_len,par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,errbuf_len,ref  ifail );

}
else
{
 G13DJFT64( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,ref  ifail,tr_element_len,mean_len, errbuf_len);
};
liwork = iwork_mem[ 0 ];
iwork_mem = new int[ liwork ];
// Mode 0 is the computing call, made only after both arrays have their reported lengths. Its
// results land in qq_mem3, predz_mem and sefz_mem.
iemode = 0;
ifail = 1;
if( System.IntPtr.Size == 4 ) {
 G13DJFT32( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 tr_element_len,id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 mean_len,par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,errbuf_len,ref  ifail );

}
else
{
 G13DJFT64( ref  sorder, ref iemode,ref  k,ref  n,z_mem1,ref  kmax,tr_bytes,
 id,delta_mem2,ref  ip,ref  iq,mean_bytes,
 par,ref  lpar,qq_mem3,v_mem4,ref  lmax,
 predz_mem,sefz_mem,dnref,ref  lref,work_mem,
 ref lwork,iwork_mem,ref  liwork,errbuf,ref ifail,tr_element_len,mean_len, errbuf_len);
};
// A nonzero ifail from the native call produces a warning but does not stop the method. The
// copy-backs below still run.
if(ifail!=0) 
{
string emsg = "";
string fname1 = "g13dj";
System.Text.ASCIIEncoding enc1;
string errstring = "";
enc1 = new System.Text.ASCIIEncoding();
// All 200 bytes are decoded, so any unused tail of the buffer is part of the text that gets
// tokenised.
errstring = enc1.GetString( errbuf );
// The range "---" in the class is just the hyphen, so tokens are runs of letters, digits, hyphens,
// dots and plus signs. Token 1 is the message code, and tokens from index 3 on are values placed
// into the message.
MatchCollection mc1 = Regex.Matches(errstring, @"[a-zA-Z0-9---.\+]+");
int mc1Count = mc1.Count;
// This ifail value selects the fixed licence text without looking at the tokens.
if (ifail == -399)
{
   emsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else
if( mc1Count > 2 )
{
// A message is chosen only when the code, the token count and ifail all match one case. Otherwise
// emsg stays empty and only the ifail line is printed.
string id_ = mc1[1].Value;
// The parsed value is discarded, but a code token that is not an integer throws here. The general
// catch then sets ifail to -9000, and no outputs are copied back.
Int32.Parse( id_ );
if( id_ == "99980" && mc1Count == 3 && ifail == 3 )
{
emsg = String.Format("On entry, one (or more) of the transformations requested is invalid.");
}
else
if( id_ == "99990" && mc1Count == 6 && ifail == 1 )
{
// A token count of 6 guarantees that indices 3, 4 and 5 exist for the three placeholders.
emsg = String.Format( "On entry, id[({0})-1] = {1} and\n n - Math.Max( ip, iq) = {2}.\n Constraint: 0 <= id[(i_vardef)-1] < n - Math.Max( ip, iq)." , mc1[3].Value, mc1[4].Value, mc1[5].Value);
}
else
if( id_ == "99981" && mc1Count == 3 && ifail == 4 )
{
emsg = String.Format("On entry, the MA parameter matrices are outside the invertibility region.");
}
else
if( id_ == "99991" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, lmax = {0}.\n Constraint: lmax >= 1." , mc1[3].Value);
}
else
if( id_ == "99982" && mc1Count == 3 && ifail == 4 )
{
emsg = String.Format("On entry, the AR parameter matrices are outside the stationarity region.");
}
else
if( id_ == "99992" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, the total number of observations is less than the total number of\nparameters (including the covariance matrix).\nNumber of observations = {0} and number of parameters\n = {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99983" && mc1Count == 3 && ifail == 5 )
{
emsg = String.Format("An excessive number of iterations were needed by the method g13dxf to evaluate the\neigenvalues of the matrices used to test for stationarity and invertibility.");
}
else
if( id_ == "99993" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, dimension of array par is too small: dimension of array par = {0} but must be at\nleast {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99984" && mc1Count == 3 && ifail == 4 )
{
emsg = String.Format("On entry, the covariance matrix qq is not positive definite.");
}
else
if( id_ == "99994" && mc1Count == 3 && ifail == 1 )
{
emsg = String.Format("On entry, mean is an invalid character.");
}
else
if( id_ == "99985" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, liwork is too small: liwork = {0} but must be\nat least {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99995" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, iq = {0}.\n Constraint: iq >= 0." , mc1[3].Value);
}
else
if( id_ == "99986" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, lwork is too small: lwork = {0} but must be at\nleast {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99978" && mc1Count == 3 && ifail == 7 )
{
emsg = String.Format("The forecasts will overflow if computed.");
}
else
if( id_ == "99996" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, ip = {0}.\n Constraint: ip >= 0." , mc1[3].Value);
}
else
if( id_ == "99987" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, dimension of array ref is too small: dimension of array ref = {0} but must be at\nleast {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99988" && mc1Count == 4 && ifail == 2 )
{
emsg = String.Format( "On entry, element {0} of the array tr is an invalid\ncharacter." , mc1[3].Value);
}
else
if( id_ == "99979" && mc1Count == 3 && ifail == 6 )
{
emsg = String.Format("The covariance matrix may be nearly non positive definite.");
}
else
if( id_ == "99997" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, first dimension of array z = {0} and k = {1}.\n Constraint: first dimension of array z >= k." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99998" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, n = {0}.\n Constraint: n >= 3." , mc1[3].Value);
}
else
if( id_ == "99989" && mc1Count == 6 && ifail == 1 )
{
emsg = String.Format( "On entry, id[({0})-1] = {1} and\n n - Math.Max( ip, iq) = {2}.\n Constraint: 0 <= id[(i_vardef)-1] < n - Math.Max( ip, iq)." , mc1[3].Value, mc1[4].Value, mc1[5].Value);
}
else
if( id_ == "99999" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, k = {0}.\n Constraint: k >= 1." , mc1[3].Value);
}
}
// The warning is printed whether or not a message matched, and execution then carries on to copy
// back outputs.
TalteRia.PrintManager.Warning( "\n  Message \n" + emsg + "\n    Call to    " + fname1 + " returned with ifail = " + ifail + "\n");
}
// The qq check is repeated after the call. Passing it here is required before the results are
// written back.
if (qq.Length!=0 || k!=1)
{
if( qq.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array qq : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( qq.GetLength(1) < k)
{
throw new SelteRia( "Invalid dimension for array qq : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array qq : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( k < 0)
{
throw new SelteRia( "Invalid dimension for array qq : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
if( qq.GetLength(0) > 0 && qq.GetLength(1) > 0 )
{
     // This reverses the transposition made before the call, writing only the first kmax rows and
     // k columns of qq.
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<k; j++ ) qq[ii,j] = qq_mem3[ j,ii ];
}
// A predz with fewer than k rows or lmax columns is rejected only now, after computing. ifail then
// becomes the exception's ErrorNumber, and neither predz nor sefz is filled.
if( predz.Length!=0 || lmax!=1 )
{
if( predz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( predz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
if( predz.GetLength(0) > 0 && predz.GetLength(1) > 0 )
{
     // Only the leading kmax by lmax block is written; any extra rows or columns in a larger predz
     // keep their old values.
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<lmax; j++ ) predz[ii,j] = predz_mem[j,ii];
}
if( sefz.Length!=0 || lmax!=1 )
{
if( sefz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( sefz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
if( sefz.GetLength(0) > 0 && sefz.GetLength(1) > 0 )
{
     // If predz passed its checks but sefz fails, predz has already been filled when the exception
     // is raised.
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<lmax; j++ ) sefz[ii,j] = sefz_mem[j,ii];
}

}
catch(SelteRia e1){
// A size or length failure replaces any native ifail with the exception's ErrorNumber, so the last
// failure wins.
ifail = e1.ErrorNumber;
string fname2 = "g13dj";
TalteRia.PrintManager.Warning( "\n  Message : " + e1.Message + "\n   Call to   " + fname2 + " returned with ifail " + ifail + "\n");
}
catch(Exception e2){
// Any other exception, including a parse failure of the message code, is reported as -9000.
ifail = -9000;
string fname3 = "g13dj";
TalteRia.PrintManager.Warning( "\n  Message : " + e2.Message + "\n    Call to   " + fname3 + " returned with ifail -9000, execution failed. " );
}
}// g13dj()


        /// <summary>
        /// Uses dnref as left by an earlier g13dj call together with m new columns of z. Updates
        /// predz and sefz in place, fills v, and receives the native routine's new mlast through
        /// ref. ifail follows the same scheme as g13dj.
        /// </summary>
        public static void g13dk( int k, int lmax, int m, ref int mlast, double[,] z, double[] dnref, double[,] v, double[,] predz, double[,] sefz, out int ifail) {
 
//		g13dk computes updated forecasts and their standard
//		errors from the reference array produced by g13dj.

	ifail = 0;
try{

#region Variable definietions

	byte[]      errbuf = new byte[200];
     int      errbuf_len = 200;

int   sorder = 1;
// dnref's full length is passed so the native routine can check it against what it needs.
int   dnref_mem_len = dnref.GetLength(0);
int   kmax = k;

#endregion

#region Check array sizes


// Same skip rule as in g13dj: checks are bypassed only for an empty z with m equal to 1.
if( z.Length!=0 || m!=1 )
{
if( z.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array z : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( z.GetLength(1) < m )
{
throw new SelteRia( "Invalid dimension for array z : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array z : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( m < 0)
{
throw new SelteRia( "Invalid dimension for array z : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
// Transposes the first kmax rows and m columns of z into [m, kmax], leaving zeros when z is empty.
double[,] z_mem1 = new double[ m,kmax];
if( z.GetLength(0) > 0 && z.GetLength(1) > 0 )
{
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<m; j++ ) z_mem1[j,ii] = z[ii,j];
}
// Unlike g13dj, predz and sefz are copied into the buffers before the call, because the native
// routine updates the existing forecasts.
if( predz.Length!=0 || lmax!=1 )
{
if( predz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( predz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
double[,] predz_mem = new double[ lmax,kmax];
if( predz.GetLength(0) > 0 && predz.GetLength(1) > 0 )
{
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<lmax; j++ ) predz_mem[j,ii] = predz[ii,j];
}
if( sefz.Length!=0 || lmax!=1 )
{
if( sefz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( sefz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
};
double[,] sefz_mem = new double[ lmax,kmax];
if( sefz.GetLength(0) > 0 && sefz.GetLength(1) > 0 )
{
     for( int ii=0; ii<kmax; ii++ ) for( int j=0; j<lmax; j++ ) sefz_mem[j,ii] = sefz[ii,j];
}
// Only the signs of v's sizes are checked before the call; its fit against the caller's array is
// checked after, when results are copied out.
if( m < 0)
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
// v gets a fresh zeroed buffer; the caller's v contents are never passed in.
double[,] v_mem = new double[m,kmax];
// A negative k*m is rejected with -8000 before it can be used as an array length.
if( k * m < 0)
{
throw new SelteRia( "The expression k*m evaluates to a negative value" , -8000);
}
// The work size is fixed at k*m, so this routine makes a single call with no length query.
double[] work = new double[ k * m ];

#endregion

// One native call computes everything, with ifail preset to 1 as in g13dj.
ifail = 1;
if( System.IntPtr.Size == 4 )
{
G13DKFT32( ref sorder,ref  k,ref  lmax,ref  m,ref  mlast,z_mem1,
 ref kmax,dnref,ref dnref_mem_len,v_mem,predz_mem,sefz_mem,work,
 errbuf,errbuf_len,ref  ifail );
}
else
{
G13DKFT64( ref sorder,ref  k,ref  lmax,ref  m,ref  mlast,z_mem1,
 ref kmax,dnref,ref dnref_mem_len,v_mem,predz_mem,sefz_mem,work,
 errbuf,ref  ifail, errbuf_len);
}

// Decoding matches g13dj's, but the codes map to different messages here; "99993" means a short
// ref array in this method.
if(ifail!=0) 
{
string emsg = "";
string fname1 = "g13dk";
System.Text.ASCIIEncoding enc1;
string errstring = "";
enc1 = new System.Text.ASCIIEncoding();
errstring = enc1.GetString( errbuf );
MatchCollection mc1 = Regex.Matches(errstring, @"[a-zA-Z0-9---.\+]+");
int mc1Count = mc1.Count;
if (ifail == -399)
{
   emsg = String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
}
else
if( mc1Count > 2 )
{
string id_ = mc1[1].Value;
Int32.Parse( id_ );
// Each case also requires a specific ifail and token count, so a code arriving with an unexpected
// ifail produces an empty message.
if( id_ == "99990" && mc1Count == 3 && ifail == 4 )
{
emsg = String.Format("The updated forecasts will overflow if computed.");
}
else
if( id_ == "99991" && mc1Count == 3 && ifail == 3 )
{
emsg = String.Format("On entry, one (or more) of the transformations requested is invalid.");
}
else
if( id_ == "99992" && mc1Count == 3 && ifail == 2 )
{
emsg = String.Format("On entry, some of the elements of the array dnref have been corrupted.");
}
else
if( id_ == "99993" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, dimension of array ref is too small: dimension of array ref = {0} but must be at\nleast {1}." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99994" && mc1Count == 5 && ifail == 1 )
{
emsg = String.Format( "On entry, first dimension of array z = {0} and k = {1}.\n Constraint: first dimension of array z >= k." , mc1[3].Value, mc1[4].Value);
}
else
if( id_ == "99995" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, mlast = {0}.\n Constraint: mlast >= 0." , mc1[3].Value);
}
else
if( id_ == "99996" && mc1Count == 6 && ifail == 1 )
{
emsg = String.Format( "On entry, m = {0},\n lmax = {1} and\n mlast = {2}.\n Constraint: m < lmax - mlast." , mc1[3].Value, mc1[4].Value, mc1[5].Value);
}
else
if( id_ == "99997" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, m = {0}.\n Constraint: m > 0." , mc1[3].Value);
}
else
if( id_ == "99998" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, lmax = {0}.\n Constraint: lmax >= 2." , mc1[3].Value);
}
else
if( id_ == "99999" && mc1Count == 4 && ifail == 1 )
{
emsg = String.Format( "On entry, k = {0}.\n Constraint: k >= 1." , mc1[3].Value);
}
}
TalteRia.PrintManager.Warning( "\n  Message \n" + emsg + "\n    Call to    " + fname1 + " returned with ifail = " + ifail + "\n");
}
// v is checked against kmax rows and m columns only after the native call, so an undersized v is
// reported after computing and nothing is copied back.
if( v.Length!=0 || m!=1 )
{
if( v.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( v.GetLength(1) < m )
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( m < 0)
{
throw new SelteRia( "Invalid dimension for array v : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
}
// Copies only the leading kmax by m block back, reversing the [m, kmax] layout.
if (v.GetLength(0)>0 && v.GetLength(1)>0)
{
for ( int ii=0; ii<kmax; ii++) 
	for ( int j=0; j<m; j++) 
		v[ii,j] = v_mem[j,ii];
}

if( predz.Length!=0 || lmax!=1 )
{
if( predz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( predz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array predz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
}
// Writes the updated forecasts over the caller's predz, leaving entries outside kmax by lmax
// untouched.
if (predz.GetLength(0)>0 && predz.GetLength(1)>0)
{
for ( int ii=0; ii<kmax; ii++) 
	for ( int j=0; j<lmax; j++) 
		predz[ii,j] = predz_mem[j,ii];
}

if( sefz.Length!=0 || lmax!=1 )
{
if( sefz.GetLength(0) < kmax )
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( sefz.GetLength(1) < lmax)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is less than the required value " , SelteRiaType.InvalidDimension);
}
if( kmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
}
if( lmax < 0)
{
throw new SelteRia( "Invalid dimension for array sefz : Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);
}
}
// If sefz fails its checks, predz and v have already been overwritten by this point.
if (sefz.GetLength(0)>0 && sefz.GetLength(1)>0)
{
for ( int ii=0; ii<kmax; ii++) 
	for ( int j=0; j<lmax; j++) 
		sefz[ii,j] = sefz_mem[j,ii];
}

}
catch(SelteRia e1){
// A size failure here overrides any nonzero ifail returned by the native call.
ifail = e1.ErrorNumber;
string fname2 = "g13dk";
TalteRia.PrintManager.Warning( "\n  Message : " + e1.Message + "\n   Call to   " + fname2 + " returned with ifail " + ifail + "\n");
}
catch(Exception e2){
// Any other exception, such as a non-numeric message code, is reported as -9000.
ifail = -9000;
string fname3 = "g13dk";
TalteRia.PrintManager.Warning( "\n  Message : " + e2.Message + "\n    Call to   " + fname3 + " returned with ifail -9000, execution failed. " );
}
}// g13dk()
}
}
