/*
 * Wraps three native time-series routines for .NET callers. g13bg and g13bj copy their
 * two-dimensional arguments into transposed local arrays, while g13ca passes its arrays straight
 * through. Each wrapper uses IntPtr.Size to choose between the 32-bit and 64-bit entry points, and
 * gives the native code a 200-byte comm buffer to write error text into. g13bg and g13bj first
 * call with one-element work arrays, read the size the native code needs from element 0,
 * reallocate, and call again. When ifail is nonzero, the comm text is split into tokens to build a
 * warning, and g13bg and g13bj then copy xxyn, xxy and mrx back into the caller's layout.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Security.Permissions;
using System.Security;

namespace TalteRia
{
	/// <summary>
	/// TalteRia for .NET Chapter G13
	/// </summary>
	public static partial class G13 
	{
		/// <summary>
		/// g13bg computes all the residuals from a fitted ARIMA model.
		/// </summary>
		public static void g13bg(double[] sttf,
		int nsttf,
		int[] mr,
		int nser,
		int[,] mt,
		double[] para,
		int npara,
		int nnv,
		double[,] xxyn,
		int kzef,
		double[] res,
		out int ifail)
		{			
			//variables for internal use
			ifail = 0;
			// Receives the native routine's error text; lcomm passes its length of 200 bytes to
			// the native side.
			byte[] comm;
			int lcomm;
			// nnv_local is the first dimension of xxyn that gets checked and copied. It is also
			// passed by reference as a separate argument, next to nnv.
			int nnv_local;
			int[,] mt_local;
			int ia, ib;
			double[,] xxyn_local;
			int lwa;
			double[] wa;
			int nwa;
			string name, methodName;
			
			#region auxiliary_code
			
			#endregion
			
			// Dimension checks throw SelteRia, which the first catch turns into ifail from its
			// ErrorNumber. Any other exception, such as an out-of-range index in the copy loops,
			// ends in ifail -9000.
			try{
			comm = new byte[200];
			lcomm = 200;
			int irev = 1;
			nnv_local = nnv;
			// The checks are skipped only when mt is empty and nser is 1. A negative nser passes
			// the first test, because no length is below it, and is then caught by the sign test.
			if ( ! (mt.Length == 0 && nser == 1) )
			{
			if (  mt.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// mt_local is the transpose of mt: the caller gives 4 rows by nser columns, and the
			// native side receives nser by 4. For example, mt[2,1] lands in mt_local[1,2].
			mt_local = new int[nser,4];
			// If mt has a zero dimension, mt_local keeps its default zeros. The loop reads rows 0
			// to 3 of mt, and that row count is not checked here, so a shorter mt raises
			// IndexOutOfRangeException and gives ifail -9000.
			if( mt.GetLength(0) > 0 && mt.GetLength(1) > 0 )
			{
				for( ia = 0; ia < 4; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				mt_local[ib,ia] = mt[ia,ib];
			}
				 
			
			// xxyn needs at least nnv_local rows and nser columns, unless it is empty and there is
			// a single series.
			if ( ! (xxyn.Length == 0 && nser == 1) )
			{
			if (  xxyn.GetLength(0) < nnv_local ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  xxyn.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nnv_local < 0 ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// Transposes nnv by nser into nser by nnv. With nnv 3 and nser 2, xxyn[2,1] goes to
			// xxyn_local[1,2].
			xxyn_local = new double[nser,nnv_local];
			if( xxyn.GetLength(0) > 0 && xxyn.GetLength(1) > 0 )
			{
				for( ia = 0; ia < nnv_local; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				xxyn_local[ib,ia] = xxyn[ia,ib];
			}
				 
			
			// One-element workspace for the sizing call; its size nwa is passed along with it.
			nwa = 1;
			wa = new double[nwa];
			
			// lwa = 1 marks the sizing call. After it, wa[0] is read as the length to allocate.
			lwa = 1;
			ifail = 1;
			// IntPtr.Size 4 means a 32-bit process. The 64-bit entry point takes lcomm after ifail
			// rather than before it, so the two argument lists are not interchangeable.
			if(IntPtr.Size == 4)
			G13BGFT32(ref irev, ref lwa, sttf, ref nsttf,  mr, ref nser, mt_local, para, ref npara, ref nnv, xxyn_local, ref nnv_local, ref kzef, res, wa, ref nwa, comm, lcomm, ref ifail);
			else
			G13BGFT64(ref irev, ref lwa, sttf, ref nsttf,  mr, ref nser, mt_local, para, ref npara, ref nnv, xxyn_local, ref nnv_local, ref kzef, res, wa, ref nwa, comm, ref ifail, lcomm);
			
			// The required length comes back as a double and the cast truncates it, so 57.0 gives
			// 57. The first call's ifail is not inspected, because it is reset to 1 before the
			// second call.
			nwa =  (int) wa[0];
			wa = new double[nwa];
			
			// lwa = 0 runs the computation with the full-size wa. Only this call's ifail reaches
			// the check below.
			lwa = 0;
			ifail = 1;
			if(IntPtr.Size == 4)
			G13BGFT32(ref irev, ref lwa, sttf, ref nsttf,  mr, ref nser, mt_local, para, ref npara, ref nnv, xxyn_local, ref nnv_local, ref kzef, res, wa, ref nwa, comm, lcomm, ref ifail);
			else
			G13BGFT64(ref irev, ref lwa, sttf, ref nsttf,  mr, ref nser, mt_local, para, ref npara, ref nnv, xxyn_local, ref nnv_local, ref kzef, res, wa, ref nwa, comm, ref ifail, lcomm);
			
			// A nonzero ifail only produces a warning. Execution still goes on to the write-back,
			// so the caller receives both ifail and whatever the native code left in xxyn and res.
			if(ifail != 0)
			{
				string errString="";
				methodName = "g13bg";
				#region auxiliary_error_message
				
				//Get the error message from the comm parameter
				ASCIIEncoding enc = new ASCIIEncoding();
				// The whole 200-byte buffer is decoded. Trailing zero bytes fall outside the token
				// pattern, so they add no matches.
				string input = enc.GetString(comm);
				
				//Split the output string based on the regex pattern defined
				MatchCollection m  =
				Regex.Matches(input,@"[a-zA-Z0-9---.\+]+");
				// Tokens are runs of letters, digits, '-', '.' or '+'; the '---' in the class is a
				// range from '-' to '-'. Token 1 is the message code, tokens from 3 onward are
				// values placed into the text, and tokens 0 and 2 are not used.
				int count  = m.Count;
				// ifail -399 is tested before the token count, so for that value the comm contents
				// are ignored.
				if(ifail == -399)
				{
					errString = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
				}
				else if ( count  > 2)
				{
					// A message is chosen only when the code, the token count and ifail all agree.
					// Otherwise errString stays empty and the warning shows only the ifail value.
					String iteration = m[1].Value;
					// Convert.ToInt32 throws if token 1 is not an integer, and the general catch
					// then sets ifail -9000.
					int ifailInt = Convert.ToInt32(iteration);
					// For example, with ifail 4 and tokens t0, 99995, t2, 812 (count 4), the
					// warning reports a minimum wa size of 812.
					if(iteration == "99995" && count == 4 && ifail == 4)
					{
						errString=string.Format("The work array wa is too small.\nMinimum required size: {0}.", m[3].Value);
					}
					else if(iteration == "99996" && count == 5 && ifail == 3)
					{
						errString=string.Format("On entry, first dimension of array xxyn = {0} and nnv = {1}.\n Constraint: first dimension of array xxyn >= nnv.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99997" && count == 4 && ifail == 2)
					{
						errString=string.Format("On entry, npara is inconsistent with mr and mt:\n npara = {0}.", m[3].Value);
					}
					else if(iteration == "99998" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, nsttf is inconsistent with mr and mt:\n nsttf = {0}.", m[3].Value);
					}
					else if(iteration == "99999" && count == 5 && ifail == 5)
					{
						// Code 99999 with ifail 5 reaches this branch only with 5 tokens. With 3
						// tokens it selects the shorter message further down.
						errString=string.Format("On entry, I_vardef = {0} and mt[(4)-1 , (I_vardef)-1] = {1}.\n Constraint: mt[(4)-1 , (I)-1] = 1 , 2 , 3.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99998" && count == 3 && ifail == 1)
					{
						// This branch and the next two share one message. They differ from the
						// 99998, 99997 and 99999 branches above only in needing exactly 3 tokens.
						errString=string.Format("Values of the members of structures arimav, transfv and options are not\ncompatible.");
					}
					else if(iteration == "99997" && count == 3 && ifail == 2)
					{
						errString=string.Format("Values of the members of structures arimav, transfv and options are not\ncompatible.");
					}
					else if(iteration == "99999" && count == 3 && ifail == 5)
					{
						errString=string.Format("Values of the members of structures arimav, transfv and options are not\ncompatible.");
					}
					else if(iteration == "99989" && count == 3 && ifail == 5)
					{
						errString=string.Format("On entry, the orders vector mr is invalid.");
					}
				}
				
				
				#endregion
				// Warnings go through PrintManager, and no exception is raised, so callers must
				// inspect ifail themselves.
				PrintManager.Warning("\n  Message \n"+errString+"\n    Call to    "+methodName+" returned with ifail = "+ifail+"\n");
			}
			#region auxiliary_write_back		
			// nnv_local and nser were passed by reference to the native calls, so the same shape
			// tests run again before they are used as loop bounds for the copy back.
			if( ! (xxyn.Length == 0 && nser == 1) )
			{
			if (  xxyn.GetLength(0) < nnv_local ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  xxyn.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nnv_local < 0 ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array xxyn : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// Copies back with the transpose reversed: xxyn_local[ib,ia] returns to xxyn[ia,ib].
			// An xxyn with a zero dimension is left untouched.
			if( xxyn.GetLength(0) > 0 && xxyn.GetLength(1) > 0 )
			{
				for( ia = 0; ia < nnv_local; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				xxyn[ia,ib] = xxyn_local[ib,ia];
			}
				 
			#endregion		
			}
			catch(SelteRia exc)
			{
				// ErrorNumber carries the error code of the SelteRiaType the check used, for
				// example InvalidDimension.
				ifail = exc.ErrorNumber;
				name = "g13bg";
				PrintManager.Warning("\n  Message : "+exc.Message+"\n   Call to   "+name+" returned with ifail "+ ifail + "\n");
			}
			catch(Exception e)
			{
				// -9000 is the single code for any exception other than SelteRia, including index
				// and format errors raised inside this method.
				ifail = -9000;
				methodName = "g13bg";
				PrintManager.Warning("\n  Message : "+e.Message+"\n    Call to   "+methodName+" returned with ifail -9000, execution failed. " );
			}
		}

		/// <summary>
		/// g13bj finds the optimal forecasts of the dependent variate at the end of the series,
		/// using the ARIMA model with known parameters.
		/// </summary>
		public static void g13bj(int[] mr,
		int nser,
		int[,] mt,
		double[] para,
		int npara,
		int kfc,
		int nev,
		int nfv,
		double[,] xxy,
		int kzef,
		double[] rmsxy,
		int[,] mrx,
		double[,] parx,
		double[] fva,
		double[] fsd,
		double[] sttf,
		out int nsttf,
		out int ifail)
		{			
			//variables for internal use
			nsttf = 0;
			ifail = 0;
			byte[] comm;
			int lcomm;
			// Passed by reference as 1 to all three native calls.
			int irevcm;
			int modcal;
			int[,] mt_local;
			int iv, ia, ib;
			int lh;
			int imws;
			double[,] xxy_local;
			int lpx;
			int[,] mrx_local;
			double[,] parx_local;
			int lsttf;
			int nstf;
			double[] wa;
			int nwa;
			int[] iwa;
			int niwa;
			string name, methodName;
			
			#region auxiliary_code
			
			#endregion
			
			// Same error mapping as g13bg: SelteRia sets ifail from its ErrorNumber, and any other
			// exception sets -9000.
			try{
			comm = new byte[200];
			lcomm = 200;
			
			irevcm = 1;
			
			// lsttf becomes the largest, over all series, of the sum of rows 0, 2, 3 and 5 of mrx.
			// It stays 0 when nser is 0 or every sum is 0.
			lsttf=0;
			for ( iv=0; iv <= nser-1; iv++) 
			{
			// mrx is read here, before its dimensions are checked, so a too-small mrx raises
			// IndexOutOfRangeException and gives ifail -9000. Example: column sums 1+2+0+1 = 4 and
			// 0+1+1+0 = 2 give lsttf 4.
			lpx = mrx[0,iv] + mrx[2,iv] + mrx[3,iv] + mrx[5,iv];
			if ( lpx > lsttf ) 
			lsttf = lpx;
			}
			// nstf tells the native side the actual length of sttf. nsttf comes back as the number
			// of values it used.
			nstf = sttf.GetLength(0);
			// imws is the number of rows xxy must have; with nev 40 and nfv 6 that is 46.
			imws = nev + nfv;
			// lh sets the rows required of parx and the size of parx_local.
			lh = lsttf;
			if ( ! (mt.Length == 0 && nser == 1) )
			{
			if (  mt.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array mt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// Same 4 by nser to nser by 4 transpose as in g13bg.
			mt_local = new int[nser,4];
			if( mt.GetLength(0) > 0 && mt.GetLength(1) > 0 )
			{
				for( ia = 0; ia < 4; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				mt_local[ib,ia] = mt[ia,ib];
			}
				 
			
			if ( ! (xxy.Length == 0 && nser == 1) )
			{
			if (  xxy.GetLength(0) < imws ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  xxy.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  imws < 0 ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// xxy_local is nser by imws, the transpose of the caller's imws by nser xxy.
			xxy_local = new double[nser,imws];
			if( xxy.GetLength(0) > 0 && xxy.GetLength(1) > 0 )
			{
				for( ia = 0; ia < imws; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				xxy_local[ib,ia] = xxy[ia,ib];
			}
				 
			// Equivalent to the other checks' !(empty && nser == 1), rewritten with De Morgan's
			// law.
			if ( mrx.Length != 0 || nser != 1 )
			{
			if (  mrx.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array mrx : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array mrx : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// mrx has seven rows per series. The copy below reads rows 0 to 6 without checking the
			// row count.
			mrx_local = new int[nser,7];
			if( mrx.GetLength(0) > 0 && mrx.GetLength(1) > 0 )
			{
				for( ia = 0; ia < 7; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				mrx_local[ib,ia] = mrx[ia,ib];
			}
				 
			// parx must have at least lh rows and nser columns.
			if ( parx.Length != 0 || nser != 1 )
			{
			if (  parx.GetLength(0) < lh ) 
				throw new SelteRia("Invalid dimension for array parx : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  parx.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array parx : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  lh < 0 ) 
				throw new SelteRia("Invalid dimension for array parx : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array parx : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// When lh is 0, parx_local has no columns and the copy loop does nothing.
			parx_local = new double[nser,lh];
			if( parx.GetLength(0) > 0 && parx.GetLength(1) > 0 )
			{
				for( ia = 0; ia < lh; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				parx_local[ib,ia] = parx[ia,ib];
			}
				 
			
			// Both workspaces start with one element so the native code can report the sizes it
			// needs.
			nwa = 1;
			wa = new double[nwa];
			
			niwa = 1;
			iwa = new int[niwa];
			
			// The first two calls use modcal 1 and the last uses modcal 0. Only the last call's
			// results are checked.
			modcal = 1;
			ifail = 1;
			// The print delegate and its holder object are passed so native output can reach
			// PrintManager. The 32-bit and 64-bit paths get matching delegate objects.
			if(IntPtr.Size == 4)
				G13BJFT32(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, lcomm, ref ifail);
			else
				G13BJFT64(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, ref ifail, lcomm);
			
			// wa is resized from wa[0] after the first call, before iwa is sized.
			nwa =  (int) wa[0];
			wa = new double[nwa];
			
			modcal = 1;
			ifail = 1;
			if(IntPtr.Size == 4)
				G13BJFT32(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, lcomm, ref ifail);
			else
				G13BJFT64(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, ref ifail, lcomm);
			
			// iwa is sized only after the second call, which already runs with the full wa. For
			// example, iwa[0] = 120 gives a 120-element iwa for the final call.
			niwa =  iwa[0];
			iwa = new int[niwa];
			
			// modcal 0 makes the final call. Its ifail, nsttf, fva, fsd and sttf are what the
			// caller receives, because earlier out values are overwritten.
			modcal = 0;
			ifail = 1;
			if(IntPtr.Size == 4)
				G13BJFT32(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT32, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, lcomm, ref ifail);
			else
				G13BJFT64(ref irevcm, PrintManager.Message, 
				PrintManager.PRINT_RECH_DELEGATE_OBJECT64, ref modcal,  mr, ref nser,  mt_local, para, ref npara, ref kfc, ref nev, ref nfv, xxy_local, ref imws, ref kzef, rmsxy, mrx_local, parx_local, ref lh, fva, fsd, sttf, ref nstf,  out nsttf, wa, ref nwa, iwa, ref niwa, comm, ref ifail, lcomm);
			
			// As in g13bg, an error only adds a warning, and xxy and mrx are still copied back
			// afterwards.
			if(ifail != 0)
			{
				string errString="";
				methodName = "g13bj";
				#region auxiliary_error_message
				
				//Get the error message from the comm parameter
				ASCIIEncoding enc = new ASCIIEncoding();
				string input = enc.GetString(comm);
				
				//Split the output string based on the regex pattern defined
				MatchCollection m  =
				Regex.Matches(input,@"[a-zA-Z0-9---.\+]+");
				// Selection follows the same rule as in g13bg: code token, token count and ifail
				// must all match a branch.
				int count  = m.Count;
				if(ifail == -399)
				{
					errString = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
				}
				else if ( count  > 2)
				{
					String iteration = m[1].Value;
					int ifailInt = Convert.ToInt32(iteration);
					// Example: ifail 7 with five tokens whose second is 99990 puts tokens 3 and 4
					// into the text as the given and required sizes.
					if(iteration == "99990" && count == 5 && ifail == 7)
					{
						errString=string.Format("imwa is too small. Required size is returned in mwa[(1)-1]:\nIWMA = {0} and mwa[(1)-1] = {1}.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99991" && count == 3 && ifail == 2)
					{
						errString=string.Format("first dimension of array parx is too small, or npara is inconsistent with mr and mt.");
					}
					else if(iteration == "99983" && count == 4 && ifail == 11)
					{
						errString=string.Format("dimension of array sttf is too small: dimension of array sttf = {0}.", m[3].Value);
					}
					else if(iteration == "99992" && count == 4 && ifail == 5)
					{
						errString=string.Format("iwa is much too small. Required size is not available.\n iwa = {0}.", m[3].Value);
					}
					else if(iteration == "99984" && count == 3 && ifail == 10)
					{
						errString=string.Format("One or more sets of ARIMA parameters do not satisfy the\nstationarity or invertibility conditions.");
					}
					else if(iteration == "99993" && count == 3 && ifail == 2)
					{
						errString=string.Format("Insufficient degrees of freedom to solve problem.");
					}
					else if(iteration == "99985" && count == 3 && ifail == 9)
					{
						errString=string.Format("Failure in inversion of second derivative matrix.");
					}
					else if(iteration == "99994" && count == 5 && ifail == 2)
					{
						errString=string.Format("On entry, npara is not consistent with orders in mr and mt:\n npara = {0}, correct value = {1}.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99986" && count == 3 && ifail == 8)
					{
						errString=string.Format("Internal failure in the method rtnrefs1.");
					}
					else if(iteration == "99995" && count == 5 && ifail == 2)
					{
						errString=string.Format("On entry, first dimension of array parx is too small: first dimension of array parx = {0}.\nMinimum required value = {1}.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99987" && count == 5 && ifail == 6)
					{
						errString=string.Format("iwa is too small. Required size is returned in mwa[(1)-1]:\n iwa = {0} and mwa[(1)-1] = {1}.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99996" && count == 5 && ifail == 2)
					{
						errString=string.Format("On entry, I_vardef = {0} and mt[(4)-1 , (I_vardef)-1] = {1}.\n Constraint: mt[(4)-1 , (I)-1] = 1 , 2 , 3.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99988" && count == 3 && ifail == 3)
					{
						errString=string.Format("One or more sets of delta parameters do not satisfy the\nstationarity or invertibility conditions.");
					}
					else if(iteration == "99997" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, nfv = {0}.\n Constraint: nfv > 0.", m[3].Value);
					}
					else if(iteration == "99989" && count == 5 && ifail == 4)
					{
						errString=string.Format("iwa is too small for final forecast. Try decreasing nfv.\n iwa = {0} and nfv = {1}.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99998" && count == 6 && ifail == 1)
					{
						errString=string.Format("On entry, first dimension of array xxy = {0}, nev = {1} and\n nfv = {2}.\n Constraint: first dimension of array xxy >= nev + nfv.", m[3].Value, m[4].Value, m[5].Value);
					}
					else if(iteration == "99999" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, kfc = {0}.\n Constraint: kfc = 0 , 1.", m[3].Value);
					}
					else if(iteration == "89998" && count == 3 && ifail == 2)
					{
						// Unlike the other codes, this one starts with 8, and it is matched as an
						// exact string like the rest.
						errString=string.Format("The orders vector mr is invalid.");
					}
					else if(iteration == "44440" && count == 5 && ifail == 5)
					{
						errString=string.Format("imwa or iwa is too small, and must be >= 1:\n imwa = {0} and iwa = {1}.", m[3].Value, m[4].Value);
					}
				}
				
				
				#endregion
				PrintManager.Warning("\n  Message \n"+errString+"\n    Call to    "+methodName+" returned with ifail = "+ifail+"\n");
			}
			#region auxiliary_write_back		
			// Only xxy and mrx are copied back. mt and parx are passed to the native code in local
			// copies that are not returned.
			if( ! (xxy.Length == 0 && nser == 1) )
			{
			if (  xxy.GetLength(0) < imws ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  xxy.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  imws < 0 ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array xxy : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			if( xxy.GetLength(0) > 0 && xxy.GetLength(1) > 0 )
			{
				for( ia = 0; ia < imws; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				xxy[ia,ib] = xxy_local[ib,ia];
			}
				 
			// nser was passed by reference to the native calls, so the mrx shape is tested again
			// before it bounds the copy.
			if( ! (mrx.Length == 0 && nser == 1) )
			{
			if (  mrx.GetLength(1) < nser ) 
				throw new SelteRia("Invalid dimension for array mrx : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
			if (  nser < 0 ) 
				throw new SelteRia("Invalid dimension for array mrx : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);

			}
				
			// Reverses the seven-row transpose: mrx_local[ib,ia] returns to mrx[ia,ib].
			if( mrx.GetLength(0) > 0 && mrx.GetLength(1) > 0 )
			{
				for( ia = 0; ia < 7; ia ++ ) 
				for( ib = 0; ib < nser; ib ++ ) 
				mrx[ia,ib] = mrx_local[ib,ia];
			}
				 
			#endregion		
			}
			catch(SelteRia exc)
			{
				ifail = exc.ErrorNumber;
				name = "g13bj";
				PrintManager.Warning("\n  Message : "+exc.Message+"\n   Call to   "+name+" returned with ifail "+ ifail + "\n");
			}
			catch(Exception e)
			{
				ifail = -9000;
				methodName = "g13bj";
				PrintManager.Warning("\n  Message : "+e.Message+"\n    Call to   "+methodName+" returned with ifail -9000, execution failed. " );
			}
		}

		/// <summary>
		/// g13ca constructs lag windows and obtains either spectral or cross-spectral
		/// estimates of a stationary time series.
		/// </summary>
		public static void g13ca(int nx,
		int mtx,
		double px,
		int iw,
		int mw,
		int ic,
		int nc,
		double[] c,
		int kc,
		int l,
		int lg,
		double[] xg,
		out int ng,
		double[] stats,
		out int ifail)
		{			
			//variables for internal use
			ng = 0;
			ifail = 0;
			byte[] comm;
			int lcomm;
			int nxxg;
			string name, methodName;
			
			#region auxiliary_code
			
			#endregion
			
			try{
			comm = new byte[200];
			lcomm = 200;
			// The actual length of xg is passed as nxxg. The messages below show the native side
			// comparing it with l, or with Math.Max(kc, l) when ic is 0.
			nxxg = xg.GetLength(0);
			// A single native call with no transposition and no workspace query; c, xg and stats
			// are passed as the caller's own arrays.
			ifail = 1;
			if(IntPtr.Size == 4)
			G13CAFT32(ref nx, ref mtx, ref px, ref iw, ref mw, ref ic, ref nc, c, ref kc, ref l, ref lg, ref nxxg, xg,  out ng, stats, comm, lcomm, ref ifail);
			else
			G13CAFT64(ref nx, ref mtx, ref px, ref iw, ref mw, ref ic, ref nc, c, ref kc, ref l, ref lg, ref nxxg, xg,  out ng, stats, comm, ref ifail, lcomm);
			
			// ng is set by the call whether or not it fails. A nonzero ifail only adds a warning.
			if(ifail != 0)
			{
				string errString="";
				methodName = "g13ca";
				#region auxiliary_error_message
				
				//Get the error message from the comm parameter
				ASCIIEncoding enc = new ASCIIEncoding();
				string input = enc.GetString(comm);
				
				//Split the output string based on the regex pattern defined
				MatchCollection m  =
				Regex.Matches(input,@"[a-zA-Z0-9---.\+]+");
				int count  = m.Count;
				if(ifail == -399)
				{
					errString = "Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n";
				}
				else if ( count  > 2)
				{
					String iteration = m[1].Value;
					int ifailInt = Convert.ToInt32(iteration);
					// Example: ifail 1 with tokens t0, 99990, t2, 300, 200 reports mw = 300
					// against nx = 200.
					if(iteration == "99990" && count == 5 && ifail == 1)
					{
						errString=string.Format("On entry, mw = {0} and nx = {1}.\n Constraint: mw <= nx.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99982" && count == 3 && ifail == 5)
					{
						errString=string.Format("The calculation of confidence limit factors has failed.");
					}
					else if(iteration == "99991" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, mw = {0}.\n Constraint: mw >= 1.", m[3].Value);
					}
					else if(iteration == "99983" && count == 3 && ifail == 4)
					{
						errString=string.Format("One or more spectral estimates are zero.\nConsult the values in xg and stats.");
					}
					else if(iteration == "99992" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, iw = {0}.\n Constraint: iw = 1 , 2 , 3 , 4.", m[3].Value);
					}
					else if(iteration == "99984" && count == 4 && ifail == 3)
					{
						errString=string.Format("l has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): l = {0}.", m[3].Value);
					}
					else if(iteration == "99993" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, px = {0}.\n Constraint: px <= 1.0.", m[3].Value);
					}
					else if(iteration == "99985" && count == 4 && ifail == 2)
					{
						errString=string.Format("kc has a prime factor exceeding 19, or more than\n20 prime factors (counting repetitions): kc = {0}.", m[3].Value);
					}
					else if(iteration == "99994" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, px = {0}.\n Constraint: px >= 0.0.", m[3].Value);
					}
					else if(iteration == "99986" && count == 5 && ifail == 3)
					{
						errString=string.Format("On entry, l = {0} and mw = {1}.\n Constraint: l >= (2* mw - 1).", m[3].Value, m[4].Value);
					}
					else if(iteration == "99995" && count == 5 && ifail == 1)
					{
						errString=string.Format("On entry, dimension of array xg = {0} and l = {1}.\n Constraint: if ic != 0, dimension of array xg >= l.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99987" && count == 6 && ifail == 2)
					{
						// Six tokens are needed here because the message shows kc, nx and nc.
						errString=string.Format("On entry, kc = {0}, nx = {1} and\n nc = {2}.\n Constraint: if ic = 0, kc >= ( nx + nc).", m[3].Value, m[4].Value, m[5].Value);
					}
					else if(iteration == "99996" && count == 6 && ifail == 1)
					{
						errString=string.Format("On entry, dimension of array xg = {0}, kc = {1} and\n l = {2}.\n Constraint: if ic = 0, dimension of array xg >= Math.Max( kc, l).", m[3].Value, m[4].Value, m[5].Value);
					}
					else if(iteration == "99988" && count == 5 && ifail == 1)
					{
						errString=string.Format("On entry, nc = {0} and nx = {1}.\n Constraint: nc <= nx.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99997" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, ic = 0 and mtx > 2: mtx = {0}.", m[3].Value);
					}
					else if(iteration == "99989" && count == 5 && ifail == 1)
					{
						errString=string.Format("On entry, nc = {0} and mw = {1}.\n Constraint: nc >= mw.", m[3].Value, m[4].Value);
					}
					else if(iteration == "99998" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, ic = 0 and mtx < 0: mtx = {0}.", m[3].Value);
					}
					else if(iteration == "99999" && count == 4 && ifail == 1)
					{
						errString=string.Format("On entry, nx = {0}.\n Constraint: nx >= 1.", m[3].Value);
					}
				}
				
				
				#endregion
				PrintManager.Warning("\n  Message \n"+errString+"\n    Call to    "+methodName+" returned with ifail = "+ifail+"\n");
			}
			}
			catch(SelteRia exc)
			{
				// Set when a SelteRia exception is thrown inside the try block.
				ifail = exc.ErrorNumber;
				name = "g13ca";
				PrintManager.Warning("\n  Message : "+exc.Message+"\n   Call to   "+name+" returned with ifail "+ ifail + "\n");
			}
			catch(Exception e)
			{
				// Any other exception, including a FormatException from parsing the code token, is
				// reported as ifail -9000.
				ifail = -9000;
				methodName = "g13ca";
				PrintManager.Warning("\n  Message : "+e.Message+"\n    Call to   "+methodName+" returned with ifail -9000, execution failed. " );
			}
		}
	}
}
