using System;
using System.Text.RegularExpressions;
using TalteRia;
namespace TalteRia {
public static partial class G13
{
/// <summary>
/// g13cbf
/// Calculates univariate spectral estimates using a
/// Fourier cosine transform and a rectangular spectral 
/// window 
/// </summary>
/// <param name="nx">
/// nx - int
/// On entry: n, the number of observations in the time 
/// series.
/// Constraint: nx >= 1.
/// </param>
/// <param name="mtx">
/// mtx - int
/// On entry: determines whether the mean of the time 
/// series is to be removed.
/// mtx = 0
/// The mean is not removed.
/// mtx = 1
/// The mean is removed.
/// Constraint: mtx = 0 or 1.
/// </param>
/// <param name="px">
/// px - double
/// On entry: the required confidence level .
/// Constraint: 0.0 <= px <= 1.0.
/// </param>
/// <param name="mw">
/// mw - int
/// On entry: the half-width of the rectangular window.
/// Constraint: 1 <= mw <= nx.
/// </param>
/// <param name="pw">
/// pw - double
/// On entry: if pw is in the range [0.0,1.0], pw is the 
/// required confidence level, (1 - ), for the 
/// calculation of upper and lower confidence limits; 
/// if pw is greater than 1.0, mw is used as the 
/// half-width; if pw is less than 0.0, there will be no 
/// calculation of confidence limits.
/// Constraints:
/// If pw > 1.0, mw = nx.
/// If pw < 0.0, mw = nx.
/// </param>
/// <param name="l">
/// l - int
/// On entry: half the number of main diagonals of the 
/// lag window of the hybrid rectangular window.
/// Constraint: l >= 1.
/// </param>
/// <param name="kc">
/// kc - int
/// On entry: the number of equally spaced frequencies 
/// for which the spectrum is to be estimated (spectral 
/// frequencies). Spectrum estimates are made at
/// frequencies i*2*pi/kc for i = 0, 1, ...kc - 1 
/// radians.
/// Constraints:
/// kc >= (2* nx);
/// l must divide kc exactly, and l, kc must both conform with any 
/// restrictions on factorizations of kc, for example, 
/// kc must factorize to a product of some or all of the 
/// numbers 19, 17, 13, 11, 9, 7, 5, 4, 3, 2. See E02CA 
/// for details.
/// </param>
/// <param name="lg">
/// lg - int
/// On entry: the dimension of the array xg as declared 
/// in the (sub)program from which nagf_G13CBF is 
/// called. lg must be at least kc + 1.
/// Constraint: lg >= kc + 1.
/// </param>
/// <param name="xg">
/// xg[lg] - Array of doubles
/// </param>
/// <param name="stats">
/// stats[3] - double
/// 3. : The number of degrees of freedom of the 
/// estimates, .
/// 2. : Confidence factor, .
/// 1. : The equivalent bandwidth of the window, .
/// </param>
/// <param name="ifail">
/// ifail - Integer
/// 2 if:
/// kc < 2 * nx,
/// 5 if:
/// The confidence limit factors have been calculated invalidly.
/// 4 if:
/// One or more spectral estimates are zero
/// 3 if:
/// r02caf has failed with error = 3. Check r02caf
/// 1 if:
/// l < 1,
/// l > mw,
/// mw > nx.
/// mtx != 0 and mtx != 1.
/// pw > 1.0 and mw != nx.
/// pw < 0.0 and mw != nx.
/// lg < kc+1.
/// kc is not a multiple of l
/// 
/// 0 : No error.
/// -999 : Cannot allocate memory.
/// -99 : An unexpected error has been triggered by this
/// 		routine.
/// -399 : Your licence key may have expired or may not
/// 		have been installed correctly.
/// -1999 : Dynamic memory allocation failed.
/// -399 : Your licence key may have expired or may not
/// 	have been installed correctly.
/// 1 : On entry, l = {value}.
/// Constraint: l >= 1.
/// 
/// 
/// 1 : On entry, px = {value}, m = {value} and
/// nx = {value}.
/// Constraint: if pw > \ , m = nx.
/// 
/// 
/// 1 : On entry, px = {value}, m = {value} and
/// nx = {value}.
/// Constraint: if pw < \ , m = nx.
/// 
/// 
/// 5 : The calculation of confidence limit factors has failed.
/// 
/// 
/// 1 : On entry, m = {value} and nx = {value}.
/// Constraint: m <= nx.
/// 
/// 
/// 4 : One or more spectral estimates are zero.
/// Consult the values in xg and stats.
/// 
/// 
/// 1 : On entry, m = {value}.
/// Constraint: m >= 1.
/// 
/// 
/// 3 : A serious internal error has occurred. Check call.
/// 
/// 
/// 1 : On entry, px = {value}.
/// Constraint: px <= 1.0.
/// 
/// 
/// 2 : kc has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): kc = {value}.
/// 
/// 
/// 1 : On entry, px = {value}.
/// Constraint: px >= 0.0.
/// 
/// 
/// 2 : On entry, kc is not a multiple of l:
/// kc = {value} and l = {value}.
/// 
/// 
/// 1 : On entry, mtx = {value}.
/// Constraint: mtx <= 2.
/// 
/// 
/// 2 : On entry, kc = {value} and nx = {value}.
/// Constraint: kc >= (2* nx).
/// 
/// 
/// 1 : On entry, mtx = {value}.
/// Constraint: mtx >= 0.
/// 
/// 
/// 1 : On entry, nx = {value}.
/// Constraint: nx >= 1.
/// </param>
		public static void g13cb(int nx, int mtx, double px, int mw, double pw, int
			 l, int kc, int lg, double[] xg, out int ng, double[] stats, out int ifail)
		{
			// Out parameters must be definitely assigned on every path, including both catch
			// blocks, so ng and ifail get values before anything can throw.
			ng = 0;
			ifail = 0;
			
			// The native routine writes its message text into this fixed 200-byte buffer. Its size
			// must match the length passed alongside it in the call.
			byte[] ifailmessage = new byte[200];

			try {

				// This length goes to the native routine with the buffer and must equal the
				// buffer's size, 200.
				int ifailmessageLength = 200;
				// ifail is passed by reference, so the native routine sees 1 on entry. This must
				// stay after the reset to 0 above and before the call.
				ifail = 1;

				// The pointer size picks the native entry point: 4 bytes means a 32-bit process
				// and the T32 import, anything else the T64 import. The two imports take the
				// message length and ifail in opposite order, so each call must keep its own
				// argument order.
				if(IntPtr.Size == 4)
				{
					// In the 32-bit form the message buffer length comes before ifail; swapping
					// them here would hand the native routine the length where it expects the
					// error flag.
					G13CBFT32(ref nx, ref mtx, ref px, ref mw, ref pw, 
							ref l, ref kc, ref lg, xg, out ng, 
							stats, ifailmessage, ifailmessageLength, ref ifail);
				}
				else
				{ 
					// In the 64-bit form ifail comes before the message buffer length, the reverse
					// of the 32-bit call above.
					G13CBFT64(ref nx, ref mtx, ref px, ref mw, ref pw, 
							 ref l, ref kc, ref lg, xg, out ng, 
							 stats, ifailmessage,
							 ref ifail, ifailmessageLength);
				} 

				// check if error message needs to be printed in output
				if (ifail != 0)
				{
					string ifailMessageString = "";
					
					string functionName = "g13cb";
					System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
					// The buffer is decoded as ASCII. Bytes the routine did not write stay zero
					// and are not matched by the pattern below.
					string messageStringToParse = ascEncoding.GetString(ifailmessage);
					// The pattern splits the message into runs of letters, digits, dots and plus
					// signs. Everything after depends on token position: matches[1] holds the
					// message number and matches[3] onward hold the argument values.
					System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
					MatchCollection matches = regex.Matches(messageStringToParse);
					// The token count tells which message layout arrived. A message carrying one
					// value yields 4 tokens, two values yield 5, three yield 6, and a message with
					// no values yields 3. Each branch below checks both the number and the count.
					int numberOfMatches = matches.Count;

					// The licence code is tested before the buffer is parsed, so its fixed text is
					// used whatever the buffer holds.
					if ( ifail == -399)
					{
						ifailMessageString = string.Format( "Licence Key not found :\n " + 
							"The installation creates a 'Request or install license key' menu item \n " +
							"under NAG|TalteRia for .NET in the program files menu.\n " +
							"The TalteRia for .NET requires you to get the licence before you start using it.\n " +
							"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (numberOfMatches > 2)
					{
						// The second token is the message number. It is compared as a string
						// below, so leading zeros or a sign would stop it from matching any
						// branch.
						string ifailNumber = matches[1].Value;
						// Int32.Parse throws FormatException if this token is not an integer. That
						// exception lands in the general catch, which sets ifail to -9000.
						Int32 ifailInt = Int32.Parse(ifailNumber);
												
						// A branch is chosen only when message number, token count and ifail all
						// agree. Any other combination leaves the message empty rather than
						// showing text from the wrong branch.
						if (ifailNumber == "99990" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, l = {0}.\n Constraint: l >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99991" && numberOfMatches == 6 && ifail == 1) 
						{  	
							// Three values in the message give 6 tokens, at indexes 3, 4 and 5 in
							// the order the routine wrote them.
							ifailMessageString = string.Format(  "On entry, px = {0}, mw = {1} and\n nx = {2}.\n Constraint: if pw > 1.0, mw = nx.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99992" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, px = {0}, mw = {1} and\n nx = {2}.\n Constraint: if pw < 0.0, mw = nx.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99984" && numberOfMatches == 3 && ifail == 5) 
						{  	
							// This message carries no value, so the count is exactly 3 and no
							// matches index beyond 2 is read.
							ifailMessageString = string.Format("The calculation of confidence limit factors has failed.");
						}
						else if (ifailNumber == "99993" && numberOfMatches == 5 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0} and nx = {1}.\n Constraint: mw <= nx.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99985" && numberOfMatches == 3 && ifail == 4) 
						{  	
							ifailMessageString = string.Format("One or more spectral estimates are zero.\nConsult the values in xg and stats.");
						}
						else if (ifailNumber == "99994" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0}.\n Constraint: mw >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99986" && numberOfMatches == 3 && ifail == 3) 
						{  	
							ifailMessageString = string.Format("A serious internal error has occurred. Check call.");
						}
						else if (ifailNumber == "99995" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, px = {0}.\n Constraint: px <= 1.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99987" && numberOfMatches == 4 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "kc has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): kc = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99996" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, px = {0}.\n Constraint: px >= 0.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99988" && numberOfMatches == 5 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "On entry, kc is not a multiple of l:\n kc = {0} and l = {1}.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99997" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mtx = {0}.\n Constraint: mtx <= 2.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99989" && numberOfMatches == 5 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "On entry, kc = {0} and nx = {1}.\n Constraint: kc >= (2* nx).",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99998" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mtx = {0}.\n Constraint: mtx >= 0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99999" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, nx = {0}.\n Constraint: nx >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}

					}
					// The warning is issued for every nonzero ifail, including positive warning
					// codes. The text may be empty when no branch matched.
					PrintManager.Warning("\n  Message \n" + ifailMessageString + "\n    Call to    " + functionName + " returned with ifail = "+ ifail + "\n");
				}
			} 
			catch(SelteRia e) 
			{
					// The library exception carries its own error number, which replaces the 1
					// preset before the call.
					ifail = e.ErrorNumber;  
					string functionName = "g13cb";
					PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");;
			}
			catch(Exception e) 
			{
					// -9000 is kept apart from the codes the native routine returns, so callers
					// can tell a failure of the call itself from a routine error.
					ifail = -9000;  
					string functionName = "g13cb";
					PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");;
			}
		}

/// <summary>
/// g13ccf
/// Calculates cross spectral estimates using maximum 
/// lag windows, and a choice of rectangular or triangular 
/// spectral windows, together with the associated squared 
/// coherency spectra 
/// </summary>
/// <param name="nxy">
/// nxy - int
/// On entry: if ic = 0, nxy is the number of 
/// observations in each of the two time series.
/// If ic != 0, nxy is the number of observations in the first time 
/// series, unless mtxy = 2, in which case nxy is the total number 
/// of observations in both series.
/// Constraint: nxy >= 1.
/// </param>
/// <param name="mtxy">
/// mtxy - int
/// On entry: determines whether a series mean is to be 
/// removed, and if so, whether this is to be done 
/// separately to each series, or take place over both 
/// series.
/// mtxy = 0
/// No means are removed.
/// mtxy = 1
/// Each series has its own mean removed.
/// mtxy = 2
/// A common mean is removed from each series.
/// Constraint: 0 <= mtxy <= 2.
/// </param>
/// <param name="pxy">
/// pxy - double
/// On entry: if ic = 0, the required confidence level .
/// Constraint: if ic = 0, 0.0 <= pxy <= 1.0.
/// </param>
/// <param name="iw">
/// iw - int
/// On entry: determines whether a rectangular or 
/// triangular spectral window is to be used.
/// iw = 1
/// Rectangular.
/// iw = 2
/// Triangular.
/// iw = 3
/// First half rectangular, second half triangular.
/// iw = 4
/// First half triangular, second half rectangular.
/// Constraint: 1 <= iw <= 4.
/// </param>
/// <param name="mw">
/// mw - int
/// On entry: the half-width of the spectral window.
/// Constraint: 1 <= mw <= nxy.
/// </param>
/// <param name="ish">
/// ish - int
/// On entry: specifies a scheme for handling multiple 
/// estimates of the cross covariance function at individual 
/// lag points.
/// 
/// 
/// |ish| <= mw
/// 
/// 
/// 
/// 
/// ish = 0
/// Multiple estimates of any cumulative cross covariance value are 
/// combined together as a single average.
/// 
/// 
/// ish < 0
/// At each application of the lag window the contribution of the 
/// cross covariance at an interior lag point is the minimum of its 
/// estimates which could be used at that point. The contribution of the 
/// outermost lag point in each tail is summed from all the estimates 
/// possible at that point.
/// 
/// 
/// ish > 0
/// At each application of the lag window the contribution of the 
/// cross covariance at an interior lag point is the maximum of its 
/// estimates which could be used at that point. The contribution of the 
/// outermost lag point in each tail is summed from all the estimates 
/// possible at that point.
/// </param>
/// <param name="ic">
/// ic - int
/// On entry: determines whether the series are taken as 
/// independent series or as a complex series.
/// ic = 0
/// Independent series are to be used.
/// ic != 0
/// A complex series is to be used.
/// </param>
/// <param name="nc">
/// nc - int
/// On entry: if ic = 0, nc is the number of lag points in 
/// each tail of the cross covariance sequence.
/// Constraint: nxy >= nc >= mw + Math.Abs( ish) .
/// </param>
/// <param name="cxy">
/// cxy[nc + 2] - Array of doubles
/// On entry: cxy[j] (for j = nc - 1, nc - 2, . . ., 1, 0),
/// must contain element j + 1 of the cross covariance 
/// sequence, with respect to the first time series and 
/// the second time series. The values must be supplied 
/// in this order, that is lag index order of the 
/// definition in Section 3.1 with positive lags first.
/// Also, if ic = 0, cxy[j] (for j = nc, nc + 1, . . .,  
/// 2* nc - 1) must contain element j - nc + 1 of the cross 
/// covariance sequence, with respect to the second time 
/// series and the first time series. The values must be 
/// supplied in this order, that is lag index order of the 
/// definition in Section 3.1 with negative lags first.
/// On exit: the cross covariance sequence, but possibly 
/// re-ordered (depending on the contents of cxy on 
/// entry).
/// </param>
/// <param name="cyx">
/// cyx[nc + 2] - Array of doubles
/// On entry: cyx must be an array which has the same 
/// dimension as the array cxy that was used in a 
/// previous call of g13cca or g13ccb. nagf_G13CCF does 
/// not check that cyx is the same as the array used in 
/// the previous call of g13cca or g13ccb.
/// On exit: if ic = 0, cyx[j] (for j = nc - 1, nc - 2, . . 
/// ., 1, 0) contains a possibly different version of 
/// element j + 1 of the cross covariance sequence, with 
/// respect to the second time series and the first time 
/// series.
/// The values are in the same lag index order, as 
/// described for cxy.
/// If ic != 0, cyx is not referenced.
/// </param>
/// <param name="kc">
/// kc - int
/// On entry: the number of equally spaced frequencies for 
/// which the spectrum is to be estimated (spectral 
/// frequencies). Spectrum estimates are made at frequencies 
/// i* 2* pi /kc for i = 0, 1, . . .,kc - 1 radians.
/// Constraints:
/// if ic = 0, kc >= nxy + nc;
/// also, l must divide kc exactly, and l, kc must both conform with any 
/// restrictions on factorizations of kc, for example, 
/// kc must factorize to a product of some or all 
/// numbers 19, 17, 13, 11, 9, 7, 5, 4, 3, 2. See P02CA 
/// for details.
/// </param>
/// <param name="l">
/// l - int
/// On entry: half the number of main diagonals of the 
/// lag window of the hybrid window. Different values of 
/// l allow different window shapes. l = 1 gives a 
/// bartlett window, l = nc/2 gives a half lag 
/// rectangular window, while l = nc gives a parzen or native 
/// parzen window.
/// Constraints:
/// 2* mw - 1  l ;
/// l, kc must both conform with the restrictions on 
/// factorizations of kc.
/// </param>
/// <param name="xg">
/// xg[nxyg] - Array of doubles
/// On exit: for independent series, xg[j] (for j = 0,1, . . 
/// ., kc) holds , the cospectral frequency function 
/// for cyx values, for series and with 
/// parameters , mw, mtxy, iw, ish, nc, nxy, kc, l.
/// For complex series, xg[j] contains for j = 0, 1, . . ., 
/// kc/2, the real part of and, for j = kc/2, . . . kc, the 
/// imaginary part of .
/// </param>
/// <param name="yg">
/// yg[nxyg] - Array of doubles
/// On exit: for independent series, yg[j] (for j = 0,1, . . 
/// ., kc) is the negative of the quadrature spectral 
/// frequency function for Cyx values, for series and with parameters , mw, mtxy, 
/// iw ish, nc and kc.
/// For complex series, yg[j] contains for j = 0, 1, . . ., 
/// kc/2, the imaginary part of and, for j = kc/2, . . ., 
/// kc, the real part of .
/// </param>
/// <param name="ng">
/// ng - int
/// On exit: this parameter contains information 
/// concerning the number of spike values used in the 
/// smoothing operations at each lag point. Details are less 
/// useful if mw < 10, mtxy = 2 or kc < nc.
/// ng[4]
/// Total number of spike values which are used at least once.
/// ng[3]
/// The maximum number of spike values available for the cross 
/// covariance considering use in the smoothing operation at 
/// any lag point.
/// ng[2]
/// The minimum number of spikes considered in the smoothing at 
/// the outermost lags (i.e., used for the cospectral 
/// estimate at the nc lag point).
/// ng[1]
/// Identical to ng[2] unless ish = ;
/// if ish = , it contains the maximum number of spikes considered 
/// in the smoothing at the outermost lags.
/// ng[0]
/// 1 if mtxy = 2 or missing values are coded with the IEEE Inf value;
/// 2 if mean removal is independent and mtxy != 2 and missing 
/// values are not coded with the IEEE Inf value.
/// </param>
/// <param name="ifail">
/// ifail - Integer
/// 1 if:
/// ic = 0 and mtxy != 0 , 1 , 2,
/// mw < 1,
/// ic = 0 and pxy < 0.0,
/// ic = 0 and pxy > 1.0,
/// iw != 1 , 2 , 3 , 4,
/// mw > nxy,nc > nxy,
/// nc < mw + Math.Abs( ish) ,
/// ic = 0 and kc < nxy + nc,
/// nxyg < kc + 1,
/// kc < 2* mw - 1,
/// Math.Abs( ish) > mw,
/// l < (2* mw - 1),
/// nc > kc,
/// l > (kc or nxyg),
/// nc is not a multiple of l,
/// kc is not a multiple of l,
/// The vector processing condition: mw + Math.Abs( ish)  <= nxy  
/// does not hold,
/// l > kc,
/// ic = 0 and nxyg < max(nc, kc),
/// nxyg < nc, nxyg < 2 * mw - 1.
/// 3 if:
/// l has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): l = {value}.
/// 2 if:
/// kc has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): kc = {value}.
/// 
/// 0 : No error.
/// -1 : Input parameter out of range.
/// -2 : Memory allocation failed.
/// -3 : Secondary settings error.
/// 
/// 
/// 1 : On entry, ic = 0 and mtxy != 0 , 1 , 2: mtxy = {value}.
/// 
/// 
/// 3 : l has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): l = {value}.
/// 
/// 
/// 1 : On entry, ic = 0 and mtxy != 0 , 1 , 2: mtxy = {value}.
/// 
/// 
/// 2 : kc has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): kc = {value}.
/// 
/// 
/// 1 : On entry, nc = {value} and nxy = {value}.
/// Constraint: nc <= nxy.
/// 
/// 
/// 3 : On entry, l = {value} and mw = {value}.
/// Constraint: l >= (2* mw - 1).
/// 
/// 
/// 1 : On entry, nc = {value}, mw = {value} and
/// ish = {value}.
/// Constraint: nc >= mw + Math.Abs( ish) .
/// 
/// 
/// 1 : On entry, ic = {value}, nxyg = {value} and
/// l = {value}.
/// Constraint: if ic != 0, nxyg >= l.
/// 
/// 
/// 1 : On entry, mw = {value}, ish = {value} and
/// nxy = {value}.
/// Constraint: mw + Math.Abs( ish) <= nxy.
/// 
/// 
/// 2 : On entry, kc = {value}, nxy = {value} and
/// nc = {value}.
/// Constraint: if ic = 0, kc >= nxy + nc.
/// 
/// 
/// 1 : On entry, mw = {value}.
/// Constraint: mw >= 1.
/// 
/// 
/// 1 : On entry, nxyg = {value}, kc = {value} and
/// l = {value}.
/// Constraint: if ic = 0, nxyg >= Math.Max( kc, l).
/// 
/// 
/// 1 : On entry, ish = {value} and mw = {value}.
/// Constraint: Math.Abs( ish) <= mw.
/// 
/// 
/// 1 : On entry, pxy = {value}.
/// Constraint: if ic = 0, pxy <= 1.0.
/// 
/// 
/// 1 : On entry, mw = {value}.
/// Constraint: mw >= 1.
/// 
/// 
/// 1 : On entry, pxy = {value}.
/// Constraint: if ic = 0, pxy >= 0.0.
/// 
/// 
/// 1 : On entry, iw = {value}.
/// Constraint: iw = 1 , 2 , 3 , 4.
/// 
/// 
/// 1 : On entry, nxy = {value}.
/// Constraint: nxy >= 1.
/// </param>
		public static void g13cc(int nxy, int mtxy, double pxy, int iw, int mw, int
			 ish, int ic, int nc, double[] cxy, double[] cyx, int kc, int l, double[]
			 xg, double[] yg, out int ng, out int ifail)
		{
			// ng and ifail are set first so that both out parameters hold a value even when a
			// catch block runs.
			ng = 0;
			ifail = 0;
			
			// The native routine fills this 200-byte buffer. It must be at least as long as the
			// length passed with it.
			byte[] ifailmessage = new byte[200];

			try {

				int ifailmessageLength = 200;
				// The native routine is given the actual length of xg as its array dimension (nxyg
				// in the error texts). With a null xg this line throws, and the general catch
				// reports -9000.
				int c = xg.GetLength(0);
				// The native routine receives 1 through the ref argument. This must stay between
				// the reset and the call.
				ifail = 1;

				// This selects the 32-bit or 64-bit import, whose argument orders differ in where
				// the message length and ifail appear.
				if(IntPtr.Size == 4)
				{
					// The 32-bit import takes the message length before ifail, and it gets c as
					// the xg dimension between l and xg.
					G13CCFT32(ref nxy, ref mtxy, ref pxy, ref iw, ref mw, 
							ref ish, ref ic, ref nc, cxy, cyx, 
							ref kc, ref l, ref c, xg, yg, out ng, 
							ifailmessage, ifailmessageLength, ref ifail);
				}
				else
				{ 
					// The 64-bit import takes ifail before the message length. The dimension c is
					// in the same place as in the 32-bit call.
					G13CCFT64(ref nxy, ref mtxy, ref pxy, ref iw, ref mw, 
							 ref ish, ref ic, ref nc, cxy, cyx, 
							 ref kc, ref l, ref c, xg, yg, out ng, 
							 ifailmessage,
							 ref ifail, ifailmessageLength);
				} 

				// check if error message needs to be printed in output
				if (ifail != 0)
				{
					string ifailMessageString = "";
					
					string functionName = "g13cc";
					System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
					// Unwritten bytes are zero after ASCII decoding and contribute no tokens.
					string messageStringToParse = ascEncoding.GetString(ifailmessage);
					System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
					// Token positions drive the message layout: index 1 holds the message number
					// and indexes 3 onward hold the values.
					MatchCollection matches = regex.Matches(messageStringToParse);
					int numberOfMatches = matches.Count;

					// The licence code is handled before parsing, whatever the buffer contains.
					if ( ifail == -399)
					{
						ifailMessageString = string.Format( "Licence Key not found :\n " + 
							"The installation creates a 'Request or install license key' menu item \n " +
							"under NAG|TalteRia for .NET in the program files menu.\n " +
							"The TalteRia for .NET requires you to get the licence before you start using it.\n " +
							"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (numberOfMatches > 2)
					{
						// Message numbers are specific to each routine. Here 99984 concerns l and
						// mw, while in g13cb the same number means the confidence limit factors
						// failed, so the tables cannot be shared between methods.
						string ifailNumber = matches[1].Value;
						// A token that is not an integer makes Int32.Parse throw, which the
						// general catch turns into ifail -9000.
						Int32 ifailInt = Int32.Parse(ifailNumber);
												
						// 99990 and 99991 produce identical text here. Both are kept so that
						// either number yields a message.
						if (ifailNumber == "99990" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ic = 0 and mtxy != 0 , 1 , 2: mtxy = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99982" && numberOfMatches == 4 && ifail == 3) 
						{  	
							// The l factorization message arrives with ifail 3, while the kc
							// factorization message arrives with ifail 2. The ifail check
							// separates them.
							ifailMessageString = string.Format(  "l has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): l = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99991" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ic = 0 and mtxy != 0 , 1 , 2: mtxy = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99983" && numberOfMatches == 4 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "kc has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): kc = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99992" && numberOfMatches == 5 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, nc = {0} and nxy = {1}.\n Constraint: nc <= nxy.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99984" && numberOfMatches == 5 && ifail == 3) 
						{  	
							// Two values give 5 tokens, read from indexes 3 and 4.
							ifailMessageString = string.Format(  "On entry, l = {0} and mw = {1}.\n Constraint: l >= (2* mw - 1).",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99993" && numberOfMatches == 6 && ifail == 1) 
						{  	
							// Three values give 6 tokens: nc, mw and ish, in that order.
							ifailMessageString = string.Format(  "On entry, nc = {0}, mw = {1} and\n ish = {2}.\n Constraint: nc >= mw + Math.Abs( ish) .",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99985" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ic = {0}, nxyg = {1} and\n l = {2}.\n Constraint: if ic != 0, nxyg >= l.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99994" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0}, ish = {1} and\n nxy = {2}.\n Constraint: mw + Math.Abs( ish) <= nxy.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99986" && numberOfMatches == 6 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "On entry, kc = {0}, nxy = {1} and\n nc = {2}.\n Constraint: if ic = 0, kc >= nxy + nc.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99995" && numberOfMatches == 4 && ifail == 1) 
						{  	
							// 99995 and 99997 both produce the mw >= 1 text. Each must stay
							// mapped, or one of the two numbers would print an empty message.
							ifailMessageString = string.Format(  "On entry, mw = {0}.\n Constraint: mw >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99987" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, nxyg = {0}, kc = {1} and\n l = {2}.\n Constraint: if ic = 0, nxyg >= Math.Max( kc, l).",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99996" && numberOfMatches == 5 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ish = {0} and mw = {1}.\n Constraint: Math.Abs( ish) <= mw.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99988" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}.\n Constraint: if ic = 0, pxy <= 1.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99997" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0}.\n Constraint: mw >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99989" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}.\n Constraint: if ic = 0, pxy >= 0.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99998" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, iw = {0}.\n Constraint: iw = 1 , 2 , 3 , 4.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99999" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, nxy = {0}.\n Constraint: nxy >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}

					}
					// This warning is issued for every nonzero ifail, even when no branch set any
					// text.
					PrintManager.Warning("\n  Message \n" + ifailMessageString + "\n    Call to    " + functionName + " returned with ifail = "+ ifail + "\n");
				}
			} 
			catch(SelteRia e) 
			{
					// The exception's error number becomes the returned ifail, replacing the
					// preset 1.
					ifail = e.ErrorNumber;  
					string functionName = "g13cc";
					PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");;
			}
			catch(Exception e) 
			{
					// Any failure that is not a library exception returns -9000.
					ifail = -9000;  
					string functionName = "g13cc";
					PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");;
			}
		}

/// <summary>
/// g13cdf 
/// Calculates cross spectral estimates using either the 
/// Fourier cosine or the Fourier sine transform, together with 
/// a choice of lag and spectral windows, weighted to give 
/// values at equally spaced frequencies 
/// </summary>
/// <param name="nxy">
/// nxy - int
/// On entry: the number of observations in the each of 
/// the two time series.
/// Constraint: nxy >= 1.
/// </param>
/// <param name="mtxy">
/// mtxy - int
/// On entry: indicates whether the means of the time 
/// series are to be removed.
/// mtxy = 0
/// No means are removed.
/// mtxy = 1
/// Each series has its mean removed.
/// mtxy = 2
/// A common mean is removed from each series.
/// Constraint: 0 <= mtxy <= 2.
/// </param>
/// <param name="pxy">
/// pxy - double
/// On entry: the required confidence level .
/// Constraint: 0.0 <= pxy <= 1.0.
/// </param>
/// <param name="mw">
/// mw - int
/// On entry: the half-width of the spectral window.
/// Constraint: 1 <= mw <= nxy.
/// </param>
/// <param name="ish">
/// ish - int
/// On entry: the half-width of the subwindow for 
/// checkerboard smoothing. Broader smoothing is provided 
/// by values of ish > 0, finer smoothing by values of ish 
/// closer to 0.
/// Constraint: Math.Abs( ish) < l.
/// </param>
/// <param name="pw">
/// pw - double
/// On entry: if pw is in the range [0.0,1.0], pw is the 
/// required confidence level, (1 - ), for the 
/// calculation of upper and lower confidence limits; if pw 
/// is greater than 1.0, mw is used as the half-width; if pw 
/// is less than 0.0, there will be no calculation of confidence 
/// limits.
/// Constraints:
/// if pw > 1.0, mw = nxy;
/// if pw < 0.0, mw = nxy.
/// </param>
/// <param name="l">
/// l - int
/// On entry: half the number of main diagonals of the 
/// lag window of the hybrid rectangular window.
/// Constraint: l >= 1.
/// </param>
/// <param name="kc">
/// kc - int
/// On entry: the number of equally spaced frequencies at 
/// which the spectrum is to be estimated (spectral 
/// frequencies). Spectrum estimates are made at frequencies 
/// i* 2* pi /kc for i = 0, 1, . . .,kc - 1 radians.
/// Constraints:
/// kc >= (2* nxy);
/// l must divide kc exactly, and l, kc must both conform with any 
/// restrictions on factorizations of kc, for example, 
/// kc must factorize to a product of some or all 
/// numbers 19, 17, 13, 11, 9, 7, 5, 4, 3, 2. See nagf_opt_1dim_fns E02CA 
/// for details.
/// </param>
/// <param name="xg">
/// xg[kc + 1] - Array of doubles
/// On exit: the 'real' parts of the cross spectral estimates.
/// </param>
/// <param name="yg">
/// yg[kc + 1] - Array of doubles
/// On exit: the 'imaginary' parts of the cross spectral 
/// estimates.
/// </param>
/// <param name="ng">
/// ng - int
/// On exit: information concerning these smoothing 
/// operations; details are less useful if mw < 10, 
/// mtxy = 2 or kc < (2* nxy - 1). If ng[4] = 1, the values 
/// in ng[0-3] are present, otherwise the rest of ng is not 
/// used.
/// ng[4]
/// 1 if ish = 0, 0 otherwise.
/// ng[3]
/// 1 if mtxy = 2 or missing values are coded with the IEEE Inf 
/// value;
/// 2 if mean removal is independent and mtxy != 2 and missing 
/// values are not coded with the IEEE Inf value.
/// ng[2]
/// Total number of spike values which have been used at least 
/// once.
/// ng[1]
/// The maximum number of spikes available for spectral estimation 
/// (considering use in the smoothing operation at any equally spaced 
/// frequency).
/// ng[0]
/// The minimum number of spike values used in the averaging at any 
/// point in the smoothing process.
/// </param>
/// <param name="ifail">
/// ifail - Integer
/// 2 if:
/// kc has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): kc = {value}.
/// 1 if:
/// l < 1,
/// l > mw,
/// mw > nxy,
/// Math.Abs( ish) >= l,
/// mtxy != 0 , 1 , 2,
/// pxy < 0.0,
/// pxy > 1.0,
/// pw > 1.0 and mw != nxy.
/// pw < 0.0 and mw != nxy.
/// kc < 2* nxy,
/// kc is not a multiple of l
/// 3 if:
/// A serious internal error has occurred. Check call.
/// 
/// 0 : No error.
/// -999 : Dynamic memory allocation failed.
/// -99 : An unexpected error has been triggered by this
/// 		routine.
/// -399 : Your licence key may have expired or may not
/// 		have been installed correctly.
/// -1999 : Dynamic memory allocation failed.
/// -399 : Your licence key may have expired or may not
/// 	have been installed correctly.
/// 1 : On entry, l = {value}.
/// Constraint: l >= 1.
/// 
/// 
/// 1 : On entry, pxy = {value}, mw = {value} and
/// nxy = {value}.
/// Constraint: if pw > \ , mw = nxy.
/// 
/// 
/// 1 : On entry, pxy = {value}, mw = {value} and
/// nxy = {value}.
/// Constraint: if pw < \ , mw = nxy.
/// 
/// 
/// 1 : On entry, mw = {value} and nxy = {value}.
/// Constraint: mw <= nxy.
/// 
/// 
/// 3 : A serious internal error has occurred. Check call.
/// 
/// 
/// 1 : On entry, mw = {value}.
/// Constraint: mw >= 1.
/// 
/// 
/// 2 : kc has a prime factor exceeding 19, or more than
/// 20 prime factors (counting repetitions): kc = {value}.
/// 
/// 
/// 1 : On entry, pxy = {value}.
/// Constraint: pxy <= 1.0.
/// 
/// 
/// 1 : On entry, pxy = {value}.
/// Constraint: pxy >= 0.0.
/// 
/// 
/// 1 : On entry, mtxy = {value}.
/// Constraint: mtxy <= 2.
/// 
/// 
/// 1 : On entry, ISH = {value} and l = {value}.
/// Constraint: Math.Abs( ish) < l.
/// 
/// 
/// 1 : On entry, mtxy = {value}.
/// Constraint: mtxy >= 0.
/// 
/// 
/// 1 : On entry, nxy = {value}.
/// Constraint: nxy >= 1.
/// </param>
		public static void g13cd(int nxy, int mtxy, double pxy, int mw, int ish, double
			 pw, int l, int kc, double[] xg, double[] yg, out int ng, out int ifail)
		{
			// ng and ifail are assigned up front so that both out parameters hold a value on the
			// catch paths too.
			ng = 0;
			ifail = 0;
			
			// The native routine writes its message here. The buffer size must match the length
			// argument.
			byte[] ifailmessage = new byte[200];

			try {

				int ifailmessageLength = 200;
				// The native routine sees ifail = 1 through the ref argument. Keep this between
				// the reset and the call.
				ifail = 1;

				// This picks the import for the process bitness. The two imports order the message
				// length and ifail differently.
				if(IntPtr.Size == 4)
				{
					// The 32-bit import takes the message length, then ifail.
					G13CDFT32(ref nxy, ref mtxy, ref pxy, ref mw, ref ish, 
							ref pw, ref l, ref kc, xg, yg, out ng, 
							ifailmessage, ifailmessageLength, ref ifail);
				}
				else
				{ 
					// The 64-bit import takes ifail, then the message length.
					G13CDFT64(ref nxy, ref mtxy, ref pxy, ref mw, ref ish, 
							 ref pw, ref l, ref kc, xg, yg, out ng, 
							 ifailmessage,
							 ref ifail, ifailmessageLength);
				} 

				// check if error message needs to be printed in output
				if (ifail != 0)
				{
					string ifailMessageString = "";
					
					string functionName = "g13cd";
					System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
					// Zero bytes left unwritten by the routine do not form tokens.
					string messageStringToParse = ascEncoding.GetString(ifailmessage);
					// Index 1 of the matches holds the message number and indexes 3 onward hold
					// the argument values. The count checks below depend on this layout.
					System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
					MatchCollection matches = regex.Matches(messageStringToParse);
					int numberOfMatches = matches.Count;

					if ( ifail == -399)
					{
						ifailMessageString = string.Format( "Licence Key not found :\n " + 
							"The installation creates a 'Request or install license key' menu item \n " +
							"under NAG|TalteRia for .NET in the program files menu.\n " +
							"The TalteRia for .NET requires you to get the licence before you start using it.\n " +
							"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (numberOfMatches > 2)
					{
						// The numbering differs from g13cb even where the texts agree. For
						// example, kc not being a multiple of l is 99987 here and 99988 there.
						string ifailNumber = matches[1].Value;
						// A non-numeric token throws here, and the general catch reports it as
						// -9000.
						Int32 ifailInt = Int32.Parse(ifailNumber);
												
						// A message number, token count and ifail must all agree before any text
						// is chosen.
						if (ifailNumber == "99990" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, l = {0}.\n Constraint: l >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99991" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}, mw = {1} and\n nxy = {2}.\n Constraint: if pw > 1.0, mw = nxy.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99992" && numberOfMatches == 6 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}, mw = {1} and\n nxy = {2}.\n Constraint: if pw < 0.0, mw = nxy.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value, // minified_argument_value_{1}
								matches[5].Value); // minified_argument_value_{2}
						}
						else if (ifailNumber == "99993" && numberOfMatches == 5 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0} and nxy = {1}.\n Constraint: mw <= nxy.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99985" && numberOfMatches == 3 && ifail == 3) 
						{  	
							// The internal error message has no values, so the count is exactly 3.
							ifailMessageString = string.Format("A serious internal error has occurred. Check call.");
						}
						else if (ifailNumber == "99994" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mw = {0}.\n Constraint: mw >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99986" && numberOfMatches == 4 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "kc has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): kc = {0}.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99995" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}.\n Constraint: pxy <= 1.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99987" && numberOfMatches == 5 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "On entry, kc is not a multiple of l:\n kc = {0} and l = {1}.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99996" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, pxy = {0}.\n Constraint: pxy >= 0.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99988" && numberOfMatches == 5 && ifail == 2) 
						{  	
							ifailMessageString = string.Format(  "On entry, kc = {0} and nxy = {1}.\n Constraint: kc >= (2* nxy).",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99997" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mtxy = {0}.\n Constraint: mtxy <= 2.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99989" && numberOfMatches == 5 && ifail == 1) 
						{  	
							// The first value is ish and the second is l, read from indexes 3 and
							// 4.
							ifailMessageString = string.Format(  "On entry, ISH = {0} and l = {1}.\n Constraint: Math.Abs( ish) < l.",
								matches[3].Value, // minified_argument_value_{0}
								matches[4].Value); // minified_argument_value_{1}
						}
						else if (ifailNumber == "99998" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, mtxy = {0}.\n Constraint: mtxy >= 0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99999" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, nxy = {0}.\n Constraint: nxy >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}

					}
					// Nonzero ifail always produces a warning. Its text is empty when nothing
					// matched.
					PrintManager.Warning("\n  Message \n" + ifailMessageString + "\n    Call to    " + functionName + " returned with ifail = "+ ifail + "\n");
				}
			} 
			catch(SelteRia e) 
			{
					ifail = e.ErrorNumber;  
					string functionName = "g13cd";
					PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");;
			}
			catch(Exception e) 
			{
					// Other exceptions, including a bad native load or bad arrays, return -9000.
					ifail = -9000;  
					string functionName = "g13cd";
					PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");;
			}
		}

/// <summary>
/// g13cef 
/// Computes squared coherency, gain, noise and phase 
/// spectra given cross, and univariate, spectral estimates. 
/// </summary>
/// <param name="xg">
/// xg[ng + 1] - Array of doubles
/// On entry: the ng + 1 input real parts of the bivariate 
/// spectral estimates used in Gxy; for example, spectral 
/// estimates originally obtained from g13cbf, g13cdf or g13ccf 
/// with ng > 0. (Missing values are allowed.)
/// On exit: xg is unchanged.
/// </param>
/// <param name="yg">
/// yg[ng + 1] - Array of doubles
/// On entry: the ng + 1 input imaginary parts of the 
/// bivariate spectral estimates used in Gxy; for example, 
/// spectral estimates originally obtained from g13cbf, 
/// g13cdf or Gxy. (Missing values are allowed.)
/// On exit: yg is unchanged.
/// </param>
/// <param name="xyrg">
/// xyrg[ng + 1] - Array of doubles
/// On entry: in computations of the squared coherency. 
/// If pxy is supplied as non-zero, xyrg[j] (for j = 0, 1, . . ., 
/// ng) holds the ng + 1 input real parts of univariate 
/// spectral estimates used in Gxy. Otherwise, xyrg is not 
/// used and can be set to NULL. (Missing values are allowed.)
/// On exit: xyrg is unchanged.
/// </param>
/// <param name="xyig">
/// xyig[ng + 1] - Array of doubles
/// On entry: and in computations of the squared coherency. 
/// If ic = 0 and/or pxy is supplied as non-zero, xyig[j] (for j 
/// = 0, 1, . . ., ng is used for each j in place of 
/// conjugating yg[j] in the forming of Gij, with yg holding 
/// the ng + 1 input imaginary parts of the bivariate spectral 
/// estimates used in Gxy; for example spectral estimates 
/// originally obtained from g13cbf, g13cdf or g13ccf with ng > 
/// 0. If ic = 0 and neither pxy, pw or xyig are supplied, xyig is 
/// not used and can be set to NULL. (Missing values are 
/// allowed.)
/// On exit: xyig is unchanged.
/// </param>
/// <param name="ng">
/// ng - int*
/// On entry: ng + 1 is the number of spectral estimates 
/// used in Gxy.
/// Constraint: ng >= 1.
/// </param>
/// <param name="stats">
/// stats[3] - double[]
/// On entry: this must have the same contents as stats 
/// on exit from earlier calls to g13cbf, g13cdf or appropriate 
/// calls to g13ccf.
/// 3. : Number of degrees of freedom of the estimates, .
/// 2. : Confidence factor, .
/// 1. : The 'equivalent bandwidth' of the window, .
/// Constraints:
/// if ic = 0, stats[1] >= 3.0;
/// if ic = 0, 0.0 < stats[2]  <= 1.0;
/// if ic != 0, stats[2] <= 1.0.
/// </param>
/// <param name="ca">
/// ca[ng + 1] - Array of doubles
/// </param>
/// <param name="calw">
/// calw[ng + 1] - Array of doubles
/// </param>
/// <param name="caup">
/// caup[ng + 1] - Array of doubles
/// On exit: the squared coherency calculations, 
/// the lower confidence limits for squared coherency, 
/// and the upper confidence limits for squared 
/// coherency, respectively.
/// </param>
/// <param name="t">
/// t - double*
/// On exit: the square root of the magnitude st 
/// ratio. The arictype of t is double.
/// </param>
/// <param name="sc">
/// sc[ng + 1] - Array of doubles
/// </param>
/// <param name="sclw">
/// sclw[ng + 1] - Array of doubles
/// </param>
/// <param name="scup">
/// scup[ng + 1] - Array of doubles
/// On exit: the estimates of the spectrum of the 
/// output series (the array sc) the lower confidence 
/// limits (the array sclw) and the upper confidence 
/// limits (the array scup).
/// </param>
/// <param name="ifail">
/// ifail - Integer
/// 5 if:
/// A calculated value of the squared coherency exceeds 1.0.
/// 4 if:
/// A univariate spectral estimate is zero.
/// 3 if:
/// A univariate spectral estimate is negative.
/// 2 if:
/// A bivariate spectral estimate is zero.
/// 1 if:
/// ng < 1,
/// ic = 0 and stats[1] < 3.0,
/// ic = 0 and stats[2] > 1.0,
/// ic = 0 and stats[2] <= 0.0,
/// ic != 0 and stats[2] > 1.0.
/// 
/// 0 : No error.
/// -1 : An input parameter is out of range.
/// -2 : A univariate spectral estimate of the first 
/// series is zero.
/// -3 : A bivariate spectral estimate is zero.
/// -4 : This error should not occur: contact  for
/// assistance.
/// -5 : A univariate spectral estimate of the second 
/// series is not positive.
/// 
/// 
/// 1 : On entry, stats[(3)-1] = {value}.
/// Constraint: stats[(3)-1] >= 1.0.
/// 
/// 
/// 1 : On entry, stats[(2)-1] = {value}.
/// Constraint: stats[(2)-1] <= 1.0.
/// 
/// 
/// 1 : On entry, stats[(2)-1] = {value}.
/// Constraint: stats[(2)-1] > 0.0.
/// 
/// 
/// 1 : On entry, stats[(1)-1] = {value}.
/// Constraint: stats[(1)-1] >= 3.0.
/// 
/// 
/// 5 : A calculated value of the squared coherency exceeds 1.0.
/// 
/// 
/// 4 : A univariate spectral estimate is zero.
/// 
/// 
/// 3 : A univariate spectral estimate is negative.
/// 
/// 
/// 2 : A bivariate spectral estimate is zero.
/// 
/// 
/// 1 : On entry, ng = {value}.
/// Constraint: ng >= 1.
/// 
/// 
/// -999 : Dynamic memory allocation failed.
/// </param>
		public static void g13ce(double[] xg, double[] yg, double[] xyrg, double[] xyig
			, int ng, double[] stats, double[] ca, double[] calw, double[] caup, out
			 double t, double[] sc, double[] sclw, double[] scup, out int ifail)
		{
			// t and ifail are out parameters. Setting them first gives them a value even if the
			// call throws.
			t = 0.0;
			ifail = 0;
			
			// This is the 200-byte buffer for the native message text. Its size must agree with
			// the length argument.
			byte[] ifailmessage = new byte[200];

			try {

				int ifailmessageLength = 200;
				// The routine receives 1 through the ref argument. This must follow the reset and
				// come before the call.
				ifail = 1;

				// A 4-byte pointer selects the 32-bit import. The imports differ in the order of
				// the message length and ifail.
				if(IntPtr.Size == 4)
				{
					// In the 32-bit call, t is written by the native routine through the out
					// argument, and the message length precedes ifail.
					G13CEFT32(xg, yg, xyrg, xyig, ref ng, 
							stats, ca, calw, caup, out t, 
							sc, sclw, scup, 
							ifailmessage, ifailmessageLength, ref ifail);
				}
				else
				{ 
					// In the 64-bit call, ifail precedes the message length.
					G13CEFT64(xg, yg, xyrg, xyig, ref ng, 
							 stats, ca, calw, caup, out t, 
							 sc, sclw, scup, 
							 ifailmessage,
							 ref ifail, ifailmessageLength);
				} 

				// check if error message needs to be printed in output
				if (ifail != 0)
				{
					string ifailMessageString = "";
					
					string functionName = "g13ce";
					System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
					// Bytes the routine did not write decode as zeros and produce no tokens.
					string messageStringToParse = ascEncoding.GetString(ifailmessage);
					// The token layout is the same as in the other routines: the number at index 1
					// and values from index 3.
					System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
					MatchCollection matches = regex.Matches(messageStringToParse);
					int numberOfMatches = matches.Count;

					if ( ifail == -399)
					{
						ifailMessageString = string.Format( "Licence Key not found :\n " + 
							"The installation creates a 'Request or install license key' menu item \n " +
							"under NAG|TalteRia for .NET in the program files menu.\n " +
							"The TalteRia for .NET requires you to get the licence before you start using it.\n " +
							"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (numberOfMatches > 2)
					{
						// Numbers here map to different texts than in g13cf. For example, 99991 is
						// the coherency message here, but in g13cf that message is 99994.
						string ifailNumber = matches[1].Value;
						// A token that is not an integer makes this throw, and the general catch
						// reports -9000.
						Int32 ifailInt = Int32.Parse(ifailNumber);
												
						// The four messages without values each come with a distinct ifail from 2
						// to 5, and that ifail must match as well.
						if (ifailNumber == "99991" && numberOfMatches == 3 && ifail == 5) 
						{  	
							ifailMessageString = string.Format("A calculated value of the squared coherency exceeds 1.0.");
						}
						else if (ifailNumber == "99992" && numberOfMatches == 3 && ifail == 4) 
						{  	
							ifailMessageString = string.Format("A univariate spectral estimate is zero.");
						}
						else if (ifailNumber == "99993" && numberOfMatches == 3 && ifail == 3) 
						{  	
							ifailMessageString = string.Format("A univariate spectral estimate is negative.");
						}
						else if (ifailNumber == "99994" && numberOfMatches == 3 && ifail == 2) 
						{  	
							ifailMessageString = string.Format("A bivariate spectral estimate is zero.");
						}
						else if (ifailNumber == "99995" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, stats[(3)-1] = {0}.\n Constraint: stats[(3)-1] >= 1.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99996" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, stats[(2)-1] = {0}.\n Constraint: stats[(2)-1] <= 1.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99997" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, stats[(2)-1] = {0}.\n Constraint: stats[(2)-1] > 0.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99998" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, stats[(1)-1] = {0}.\n Constraint: stats[(1)-1] >= 3.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99999" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ng = {0}.\n Constraint: ng >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (numberOfMatches == 3 && ifail == -999) 
						{  	
							ifailMessageString = string.Format("Dynamic memory allocation failed.");
						}

					}
					// A warning is issued for any nonzero ifail, with empty text if no branch
					// matched.
					PrintManager.Warning("\n  Message \n" + ifailMessageString + "\n    Call to    " + functionName + " returned with ifail = "+ ifail + "\n");
				}
			} 
			catch(SelteRia e) 
			{
					ifail = e.ErrorNumber;  
					string functionName = "g13ce";
					PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");;
			}
			catch(Exception e) 
			{
					// Any other exception is reported as -9000.
					ifail = -9000;  
					string functionName = "g13ce";
					PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");;
			}
		}

/// <summary>
/// g13cff  
/// Computes squared coherency, gain, noise and phase spectra 
/// given cross, and univariate, spectral estimates. 
/// </summary>
/// <param name="xg">
/// xg[ng + 1] - Array of doubles
/// On entry: the ng + 1 input real parts of the bivariate 
/// spectral estimates used in Gxy; for example, spectral 
/// estimates originally obtained from g13cbf, g13cdf or g13ccf 
/// with ng > 0. (Missing values are allowed.)
/// On exit: xg is unchanged.
/// </param>
/// <param name="yg">
/// yg[ng + 1] - Array of doubles
/// On entry: the ng + 1 input imaginary parts of the 
/// bivariate spectral estimates used in Gxy; for example, 
/// spectral estimates originally obtained from g13cbf, 
/// g13cdf or Gxy. (Missing values are allowed.)
/// On exit: yg is unchanged.
/// </param>
/// <param name="xyrg">
/// xyrg[ng + 1] - Array of doubles
/// On entry: and in computations of the squared coherency. 
/// If pxy is supplied as non-zero, xyrg[j] (for j = 0, 1, . . .,
/// ng) holds the ng + 1 input real parts of univariate 
/// spectral estimates used in Gxy. Otherwise, xyrg is not 
/// used and can be set to NULL. (Missing values are allowed.)
/// On exit: xyrg is unchanged.
/// </param>
/// <param name="xyig">
/// xyig[ng + 1] - Array of doubles
/// On entry: and in computations of the squared coherency. 
/// If ic = 0 and/or pxy is supplied as non-zero, xyig[j] (for 
/// j = 0, 1, . . ., ng is used for each j in place of 
/// conjugating yg[j] in the forming of Gij, with yg holding 
/// the ng + 1 input imaginary parts of the bivariate spectral 
/// estimates used in Gxy; for example spectral estimates 
/// originally obtained from g13cbf, g13cdf or g13ccf with ng > 
/// 0. If ic = 0 and neither pxy, pw or xyig are supplied, xyig is 
/// not used and can be set to NULL. (Missing values are 
/// allowed.)
/// On exit: xyig is unchanged.
/// </param>
/// <param name="ng">
/// ng - int*
/// On entry: ng + 1 is the number of spectral estimates 
/// used in Gxy.
/// Constraint: ng >= 1.
/// </param>
/// <param name="stats">
/// stats[3] - double[]
/// On entry: this must have the same contents as stats 
/// on exit from earlier calls to g13cbf, g13cdf or appropriate 
/// calls to g13ccf.
/// 3. : Number of degrees of freedom of the estimates, .
/// 2. : Confidence factor, .
/// 1. : The 'equivalent bandwidth' of the window, .
/// Constraints:
/// if ic = 0, stats[1] >= 3.0;
/// if ic = 0, 0.0 < stats[2]  <= 1.0;
/// if ic != 0, stats[2] <= 1.0.
/// </param>
/// <param name="gn">
/// gn[ng + 1] - Array of doubles
/// </param>
/// <param name="gnlw">
/// gnlw[ng + 1] - Array of doubles
/// </param>
/// <param name="gnup">
/// gnup[ng + 1] - Array of doubles
/// On exit: the Gain, Noise and Phase (in degrees) 
/// calculations (and their associated lower and upper 
/// confidence limits), respectively.
/// </param>
/// <param name="ph">
/// ph[ng + 1] - Array of doubles
/// </param>
/// <param name="phlw">
/// phlw[ng + 1] - Array of doubles
/// </param>
/// <param name="phup">
/// phup[ng + 1] - Array of doubles
/// On exit: the Gain, Noise and Phase (in degrees) 
/// calculations (and their associated lower and upper 
/// confidence limits), respectively.
/// </param>
/// <param name="ifail">
/// ifail - Integer
/// 5 if:
/// A calculated value of the squared coherency exceeds 1.0.
/// 4 if:
/// A univariate spectral estimate is zero.
/// 3 if:
/// A univariate spectral estimate is negative.
/// 2 if:
/// A bivariate spectral estimate is zero.
/// 1 if:
/// ng < 1,
/// ic = 0 and stats[1] < 3.0,
/// ic = 0 and stats[2] > 1.0,
/// ic = 0 and stats[2] <= 0.0,
/// ic != 0 and stats[2] > 1.0.
/// 
/// 0 : No error.
/// -1 : An input parameter is out of range.
/// -2 : A univariate spectral estimate of the first 
/// series is zero.
/// -3 : A bivariate spectral estimate is zero.
/// -4 : This error should not occur: contact  for
/// assistance.
/// -5 : A univariate spectral estimate of the second 
/// series is not positive.
/// 
/// 
/// 1 : On entry, stats[(1)-1] = {value}.
/// Constraint: stats[(1)-1] >= 3.0.
/// 
/// 
/// 5 : A calculated value of the squared coherency exceeds 1.0.
/// 
/// 
/// 4 : A univariate spectral estimate is zero.
/// 
/// 
/// 3 : A univariate spectral estimate is negative.
/// 
/// 
/// 2 : A bivariate spectral estimate is zero.
/// 
/// 
/// 1 : On entry, ng = {value}.
/// Constraint: ng >= 1.
/// 
/// 
/// -999 : Dynamic memory allocation failed.
/// </param>
		public static void g13cf(double[] xg, double[] yg, double[] xyrg, double[] xyig
			, int ng, double[] stats, double[] gn, double[] gnlw, double[] gnup, double[
			] ph, double[] phlw, double[] phup, out int ifail)
		{
			
			// ifail is the only out parameter here, so it is the only one assigned before the try.
			ifail = 0;
			
			// The native routine writes its message into this 200-byte buffer. Its size must equal
			// the length passed.
			byte[] ifailmessage = new byte[200];

			try {

				int ifailmessageLength = 200;
				// The routine sees ifail = 1 through the ref argument. Keep this after the reset
				// and before the call.
				ifail = 1;

				// This selects the import for the process bitness. The order of the message length
				// and ifail differs between the two.
				if(IntPtr.Size == 4)
				{
					// In the 32-bit call the message length comes before ifail.
					G13CFFT32(xg, yg, xyrg, xyig, ref ng, 
							stats, gn, gnlw, gnup, ph, 
							phlw, phup, 
							ifailmessage, ifailmessageLength, ref ifail);
				}
				else
				{ 
					// In the 64-bit call ifail comes before the message length.
					G13CFFT64(xg, yg, xyrg, xyig, ref ng, 
							 stats, gn, gnlw, gnup, ph, 
							 phlw, phup, 
							 ifailmessage,
							 ref ifail, ifailmessageLength);
				} 

				// check if error message needs to be printed in output
				if (ifail != 0)
				{
					string ifailMessageString = "";
					
					string functionName = "g13cf";
					System.Text.ASCIIEncoding ascEncoding = new System.Text.ASCIIEncoding();
					string messageStringToParse = ascEncoding.GetString(ifailmessage);
					// Message number at index 1, values from index 3, as in the other methods.
					System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[a-zA-Z0-9---.\\+]+");
					MatchCollection matches = regex.Matches(messageStringToParse);
					int numberOfMatches = matches.Count;

					if ( ifail == -399)
					{
						ifailMessageString = string.Format( "Licence Key not found :\n " + 
							"The installation creates a 'Request or install license key' menu item \n " +
							"under NAG|TalteRia for .NET in the program files menu.\n " +
							"The TalteRia for .NET requires you to get the licence before you start using it.\n " +
							"Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
					}
					else if (numberOfMatches > 2)
					{
						// Here the messages without values use 99994 to 99997, which differs from
						// g13ce's numbering for the same texts.
						string ifailNumber = matches[1].Value;
						// If this token does not parse as an integer, the exception goes to the
						// general catch and ifail becomes -9000.
						Int32 ifailInt = Int32.Parse(ifailNumber);
												
						if (ifailNumber == "99994" && numberOfMatches == 3 && ifail == 5) 
						{  	
							ifailMessageString = string.Format("A calculated value of the squared coherency exceeds 1.0.");
						}
						else if (ifailNumber == "99995" && numberOfMatches == 3 && ifail == 4) 
						{  	
							ifailMessageString = string.Format("A univariate spectral estimate is zero.");
						}
						else if (ifailNumber == "99996" && numberOfMatches == 3 && ifail == 3) 
						{  	
							ifailMessageString = string.Format("A univariate spectral estimate is negative.");
						}
						else if (ifailNumber == "99997" && numberOfMatches == 3 && ifail == 2) 
						{  	
							ifailMessageString = string.Format("A bivariate spectral estimate is zero.");
						}
						else if (ifailNumber == "99998" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, stats[(1)-1] = {0}.\n Constraint: stats[(1)-1] >= 3.0.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (ifailNumber == "99999" && numberOfMatches == 4 && ifail == 1) 
						{  	
							ifailMessageString = string.Format(  "On entry, ng = {0}.\n Constraint: ng >= 1.",
								matches[3].Value); // minified_argument_value_{0}
						}
						else if (numberOfMatches == 3 && ifail == -999) 
						{  	
							ifailMessageString = string.Format("Dynamic memory allocation failed.");
						}

					}
					// This warning is issued for any nonzero ifail, even if the text stayed empty.
					PrintManager.Warning("\n  Message \n" + ifailMessageString + "\n    Call to    " + functionName + " returned with ifail = "+ ifail + "\n");
				}
			} 
			catch(SelteRia e) 
			{
					ifail = e.ErrorNumber;  
					string functionName = "g13cf";
					PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + functionName + " returned with ifail " + ifail + "\n");;
			}
			catch(Exception e) 
			{
					// All other exceptions end as ifail -9000.
					ifail = -9000;  
					string functionName = "g13cf";
					PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + functionName + " returned with ifail -9000, execution failed. ");;
			}
		}

	}
}
