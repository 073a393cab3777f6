using TalteRia;
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TalteRia
{

	/// <summary>
	/// <c>G01.cs</c> Class wrapper for member functions of dll file
	/// </summary>
	public static partial class G01
	{
		/// <summary>g01fb computes deviates for the distribution with df degrees of freedom,
		/// for the given tail probability.
		/// </summary>
		/// <param name="tail"> Indicates which tail the given probability represents.
		/// the lower tail probability is given (i.e., P (X xi)) .
		/// the upper tail probability is given (i.e., P (X xi)) .
		/// </param>
		/// <param name="p">xi, such that P(X xi) = p when tail = 'L' or P (X xi) = p when tail = 'U' or P (X xi) = p when tail = 'C' , where X
		/// denotes a random variable from the distribution.</param>
		/// <param name="df">The degrees of freedom, n .
		/// </param>
		/// <param name="ifail">On exit</param>
		/// <returns>xi</returns>
		public static double g01fb(string tail, double p, double df, out int ifail)
		{
			// The result stays 0 if the call never completes.
			double result = 0;
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				// This 200-byte buffer receives the native diagnostic text, and its size is passed
				// as ilwork so the routine knows how much it may write.
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 


				// An empty tail is sent as a single space so the native routine still receives one
				// character; otherwise only the first character is kept and upper-cased, so
				// "lower" and "l" both become "L". A null tail throws here and is reported as
				// ifail = -9000.
				if (tail.Length == 0) 
					tail = " "; 
				else
					tail = tail.Substring(0, 1).ToUpper() ;
				
				//Passing the input string to the method requires special processing
				//for machines that only handle Unicode. This method allocates a byte
				//(character) array, converts the string to a byte array (fit in the previously
				//allocated array), passes the length of the string and invokes
				//the routine from the DLL.
				byte[] byteArray_tail = new byte[1];
				// The native routine takes the tail as a one-byte character buffer, and its length
				// is passed separately as _tail_index. Both must stay at 1 unless the buffer size
				// changes with them.
				byteArray_tail = MelraFen.GetByteArrayFromString(tail, 1, byteArray_tail);

				// Declare local indexes for array indices
				int _tail_index;
				_tail_index = 1;

				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The 32-bit and 64-bit entry points take the same arguments in a different order: the
			// 32-bit form passes the string length right after the string, and the 64-bit form
			// passes the lengths last. Each call must match its own declaration.
			if(IntPtr.Size == 4)
				result = G01FBFT32(byteArray_tail,  _tail_index,  ref p,  ref df,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FBFT64(byteArray_tail,  ref p,  ref df,  pyifail, ref ifail, _tail_index, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01fb";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				// The native routine writes its diagnostic into pyifail as text. This splits it
				// into tokens of letters, digits, '-', '.' and '+'. Token 1 is the message code,
				// and tokens from index 3 onward are the offending input values. For example, a
				// buffer with four tokens whose second is "99998" gives _msgCode "99998" and one
				// value at index 3.
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				// The licence failure is checked before any token parsing because its buffer need
				// not follow the code-and-values layout.
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// The parse result is discarded. Its only effect is to throw a FormatException
					// when token 1 is not numeric, which the outer catch turns into ifail = -9000.
					int.Parse(_msgCode);
					// A branch matches only when the code, the token count and ifail all agree.
					// Any other combination leaves _msg empty, so the warning still shows the
					// routine name and ifail but no detail.
					if (_msgCode == "99998" && _numMsgs == 4 && ifail == 3) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, df = {0}.\n Constraint: df >= 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "89999" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p > 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99996" && _numMsgs == 3 && ifail == 5) 
					{
						
						_msg = System.String.Format(					    
							"The solution has failed to converge.\nHowever, the result should be a reasonable approximation.");
					} 
					else if (_msgCode == "99995" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, tail is not valid: tail = '{0}'.", 
							_msgItem1);
					} 
					else if (_numMsgs == 3 && ifail == -999) 
					{
						// allocation failure
						_msg = System.String.Format(
							"Dynamic memory allocation failed.");
					} 
				}
				// A warning is printed for every nonzero ifail, including convergence warnings
				// where result still holds a usable approximation. Callers must read ifail rather
				// than rely on an exception.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				// Any managed exception, whether from marshalling, a missing native entry point or
				// the parse above, is reported as -9000. In that case result keeps whatever value
				// it had when the exception was thrown.
				ifail = -9000;
				string ecallid = "g01fb";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			// The result is returned even when ifail is nonzero, so callers decide whether to use
			// it.
			return result ;
			
			
		}

		/// <summary>calculates deviates for the distribution with df degrees of freedom.
		/// </summary>
		/// <param name="p">xi, such that P(X xi) = p , where X denotes a random variable with df degrees of freedom.</param>
		/// <param name="df">&nu. , the degrees of freedom of the distribution.</param>
		/// <param name="ifail"> 0 unless the method detects an error (see [Error Indicators and Warnings]).</param>
		/// <returns> the deviate, xi.</returns>
		public static double g01fc(double p, double df, out int ifail)
		{
            double result = 0;
			ifail = 0 ;	
		    try 
 			{
                int liwork=0;
				liwork = 200;
                byte[] pyifail = new byte[liwork];
				int ilwork = liwork;

				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The argument order differs between the 32-bit and 64-bit entry points: ilwork comes
			// before ifail in one and after it in the other.
			if(IntPtr.Size == 4)
				result = G01FCFT32(  ref p,  ref df,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FCFT64(  ref p,  ref df,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01fc";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This line only checks that the code token is numeric. A non-numeric code
					// throws and is reported as ifail = -9000.
					int.Parse(_msgCode);
					// Message codes are specific to each routine. "99995" here means
					// non-convergence, while in g01fb it means an invalid tail, so codes cannot be
					// shared across methods.
					if (_msgCode == "99995" && _numMsgs == 4 && ifail == 4) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"The algorithm has failed to converge in {0} iterations.\nThe result should be a reasonable approximation.", 
							_msgItem1);
					} 
					else if (_msgCode == "99997" && _numMsgs == 3 && ifail == 5) 
					{
						
						_msg = System.String.Format(					    
							"The series used to calculate the gamma function has failed to converge.\nThis is an unlikely error exit.");
					} 
					else if (_msgCode == "99996" && _numMsgs == 3 && ifail == 3) 
					{
						
						_msg = System.String.Format(					    
							"The probability is too close to 0.0 or 1.0.");
					} 
					else if (_msgCode == "99998" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, df = {0}.\n Constraint: df > 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "89999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p >= 0.0.", 
							_msgItem1);
					} 
				}
				// This is printed even for ifail values 3, 4 and 5, where the returned deviate may
				// still be a reasonable approximation.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01fc";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			

		}


        /// <summary>
        /// g01fd calculates deviates for the F (variance ratio) distribution.
	    /// </summary>
        /// <param name="p">xi, such that P(X >= xi) = p where X denotes an F random variable with df1 and df2 degrees of freedom.</param>
        /// <param name="df1">Degrees of freedom, n1 .</param>
        /// <param name="df2">Degrees of freedom, n2 .</param>
        /// <param name="ifail">ifail = 0 unless the method detects an error (see [Error Indicators and Warnings]).</param>
        /// <returns>deviate</returns>
		public static double g01fd(double p, double df1, double df2, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 


				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The pointer size selects the native entry point that matches the process bitness.
			// The two signatures place ilwork differently.
			if(IntPtr.Size == 4)
				result = G01FDFT32(  ref p,  ref df1,  ref df2,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FDFT64(  ref p,  ref df1,  ref df2,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01fd";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1, _msgItem2;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					if (_msgCode == "99996" && _numMsgs == 3 && ifail == 4) 
					{
						
						_msg = System.String.Format(					    
							"The probability is too close to 0.0 or 1.0.\nThe value of fp cannot be computed.\nThis will only occur when the large sample approximations are used.");
					} 
					else if (_msgCode == "99998" && _numMsgs == 5 && ifail == 2) 
					{
						
						// Both df1 and df2 are echoed, whichever of the two broke the constraint.
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"On entry, df1 = {0} and df2 = {1}.\n Constraint: df1 > 0.0 and df2 > 0.0.", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p >= 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "89999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99997" && _numMsgs == 3 && ifail == 3) 
					{
						
						_msg = System.String.Format(					    
							"The solution has failed to converge.\nHowever, the result should be a reasonable approximation.\nAlternatively, the method g01fef can be used with a suitable setting of the parameter \ntol in routine g01fe.");
					} 
					else if (_numMsgs == 3 && ifail == -999) 
					{
						// allocation failure
						_msg = System.String.Format(
							"Dynamic memory allocation failed.");
					} 
				}
				// This is reached for every nonzero ifail. An unmatched code gives an empty detail
				// line.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01fd";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


		
		/// <summary> calculates deviates from the beta distribution.
		/// </summary>
		/// <param name="p">The lower tail probability, p, for the beta probability distribution.
		/// </param>
		/// <param name="a">First parameter of the beta distribution, a.</param>
		/// <param name="b">Second parameter of the beta distribution, b .</param>
		/// <param name="tol">The relative accuracy required by you in the results.
		///</param>
		/// <param name="ifail">0 unless the method detects an error (see [Error Indicators and Warnings]).</param>
		/// <returns>The deviate, xi.</returns>
		public static double g01fe(double p, double a, double b, double tol, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 

				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// Here tol is passed by reference along with the other inputs, following the same
			// bitness-dependent argument order.
			if(IntPtr.Size == 4)
				result = G01FEFT32(  ref p,  ref a,  ref b,  ref tol,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FEFT64(  ref p,  ref a,  ref b,  ref tol,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01fe";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1, _msgItem2;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					// In this routine the message code equals ifail itself, such as 102, 22 or 11,
					// unlike the 9999x codes used by the other methods.
					if (_msgCode == "102" && _numMsgs == 3 && ifail == 102) 
					{
						
						_msg = System.String.Format(					    
							"The requested accuracy has not been achieved. Use a larger value of tol.\nThere is doubt concerning the accuracy of the computed result.\n100 iterations of the Newton–Raphson method have been performed without\nsatisfying the accuracy criterion\n(see the method documentation ).\nThe result should be a reasonable approximation of the solution.");
					} 
					else if (_msgCode == "101" && _numMsgs == 3 && ifail == 101) 
					{
						
						_msg = System.String.Format(					    
							"The solution has failed to converge.\nHowever, the result should be a reasonable approximation.\nRequested accuracy not achieved when calculating beta probability.\nYou should try setting tol larger.");
					} 
					else if (_msgCode == "22" && _numMsgs == 5 && ifail == 22) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0} and b = {1}.\n Constraint: a <= NagMaths.Power(10,6).", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "32" && _numMsgs == 5 && ifail == 32) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0} and b = {1}.\n Constraint: b <= NagMaths.Power(10,6).", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "12" && _numMsgs == 4 && ifail == 12) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p <= 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "21" && _numMsgs == 5 && ifail == 21) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0} and b = {1}.\n Constraint: a > 0.0.", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "31" && _numMsgs == 5 && ifail == 31) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0} and b = {1}.\n Constraint: b > 0.0.", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "11" && _numMsgs == 4 && ifail == 11) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p >= 0.0.", 
							_msgItem1);
					} 
					else if (_numMsgs == 3 && ifail == -999) 
					{
						// allocation failure
						_msg = System.String.Format(
							"Dynamic memory allocation failed.");
					} 
				}
				// For ifail 101 and 102 the returned deviate is still an approximation, but this
				// warning is printed regardless.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01fe";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


		
		/// <summary>calculates deviates for the gamma distribution.
		/// </summary>
		/// <param name="p">The lower tail probability, p, for the gamma probability distribution.</param>
		/// <param name="a">The parameter &alpha. of the gamma distribution.</param>
		/// <param name="b">The parameter &beta. of the gamma distribution.</param>
		/// <param name="tol">The relative accuracy required by you in the results.
		/// </param>
		/// <param name="ifail">0 unless the method detects an error (see [Error Indicators and Warnings]).</param>
		/// <returns>The deviate.</returns>
		public static double g01ff(double p, double a, double b, double tol, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 

				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The pointer size picks the native entry point. The position of ilwork depends on
			// which one is called.
			if(IntPtr.Size == 4)
				result = G01FFFT32(  ref p,  ref a,  ref b,  ref tol,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FFFT64(  ref p,  ref a,  ref b,  ref tol,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01ff";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					if (_msgCode == "99996" && _numMsgs == 3 && ifail == 3) 
					{
						
						_msg = System.String.Format(					    
							"The probability is too close to 0.0 for the given a to enable\nthe result to be calculated.");
					} 
					else if (_msgCode == "99997" && _numMsgs == 3 && ifail == 4) 
					{
						
						_msg = System.String.Format(					    
							"The algorithm has failed to converge in 100 iterations.\nA larger value of tol should be tried.\nThe result may be a reasonable approximation.");
					} 
					else if (_msgCode == "99995" && _numMsgs == 3 && ifail == 5) 
					{
						
						_msg = System.String.Format(					    
							"The series used to calculate the gamma function has failed to converge.\nThis is an unlikely error exit.");
					} 
					else if (_msgCode == "99994" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, b = {0}.\n Constraint: b > 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99998" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0}.\n Constraint: a > 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p >= 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "89999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: p < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99993" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, a = {0}.\n Constraint: a <= NagMaths.Power(10,6).", 
							_msgItem1);
					} 
				}
				// This is reached for every nonzero ifail. For ifail 4 the result may still be
				// usable.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01ff";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


		
		/// <summary> computes deviates for the distribution with parameters v and ir.
		/// </summary>
		/// <param name="p">xi, such that P(X xi) = p , where X denotes a random variate from the distribution with parameters ir and v.</param>
		/// <param name="v">&nu., the number of degrees of freedom.</param>
		/// <param name="ir">r, the number of samples being compared.</param>
		/// <param name="ifail">0 unless the method detects an error (see [Error Indicators and Warnings]).</param>
		/// <returns>The required deviate, xi.</returns>
		public static double g01fm(double p, double v, int ir, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 

				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// Here ir is an int passed by reference, so it is marshalled as a native integer
			// rather than a double.
			if(IntPtr.Size == 4)
				result = G01FMFT32(  ref p,  ref v,  ref ir,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FMFT64(  ref p,  ref v,  ref ir,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01fm";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					// Three different failures share ifail = 1 and are told apart only by the code
					// token.
					if (_msgCode == "99995" && _numMsgs == 3 && ifail == 3) 
					{
						
						_msg = System.String.Format(					    
							"Warning – There is some doubt as to whether\nfull accuracy has been achieved.");
					} 
					else if (_msgCode == "99996" && _numMsgs == 3 && ifail == 2) 
					{
						
						_msg = System.String.Format(					    
							"Unable to find initial estimate.");
					} 
					else if (_msgCode == "99997" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, p = {0}.\n Constraint: 0.0 < p < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99998" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, ir = {0}.\n Constraint: ir >= 2.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, v = {0}.\n Constraint: v >= 1.0.", 
							_msgItem1);
					} 
				}
				// For ifail = 3 the deviate is returned with a doubt about its accuracy, yet this
				// warning is still printed.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01fm";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


		
		/// <summary>calculates deviates for the Normal distribution.
		/// </summary>
		/// <param name="x">The lower tail probability for the Normal distribution.</param>
		/// <param name="ifail">0 unless the routine detects an error (see Section 6).
		/// </param>
		/// <returns> the deviate.</returns>
		public static double g01ft(double x, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 


				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The argument order differs between the 32-bit and 64-bit entry points: ilwork comes
			// before ifail in one and after it in the other.
			if(IntPtr.Size == 4)
				result = G01FTFT32(  ref x,  pyifail,  ilwork, ref ifail); 
			else
				result = G01FTFT64(  ref x,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01ft";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					// Both bounds on x share ifail = 1, and the code token tells which one failed.
					if (_msgCode == "99998" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, x = {0}.\n Constraint: x < 1.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, x = {0}.\n Constraint: x > 0.0.", 
							_msgItem1);
					} 
				}
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01ft";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


		
		/// <summary>calculates probabilities for the non-central Student's t distribution.
		/// </summary>
		/// <param name="t">The deviate; the t value for which the lower tail probability is required.</param>
		/// <param name="df">The number degrees of freedom of the Student's t random variable.</param>
		/// <param name="delta">The parameter &delta. of the non-central Student's t distribution.</param>
		/// <param name="tol">The relative accuracy required in the result.</param>
		/// <param name="maxit">The maximum number of iterations to be used in the calculation.
		///</param>
		/// <param name="ifail">0 unless the routine detects an error (see Section 6).			</param>
		/// <returns>The lower tail probability.</returns>
		public static double g01gb(double t, double df, double delta, double tol, int maxit, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 


				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// Here maxit is an int passed by reference, after the four double inputs, in both
			// argument orders.
			if(IntPtr.Size == 4)
				result = G01GBFT32(  ref t,  ref df,  ref delta,  ref tol,  ref maxit,  pyifail,  ilwork, ref ifail); 
			else
				result = G01GBFT64(  ref t,  ref df,  ref delta,  ref tol,  ref maxit,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01gb";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1, _msgItem2;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					// Codes 99998 and 99995 both carry ifail = 4 and differ only in the wording of
					// the message.
					if (_msgCode == "99998" && _numMsgs == 3 && ifail == 4) 
					{
						
						_msg = System.String.Format(					    
							"The probability is too small to calculate accurately.");
					} 
					else if (_msgCode == "99995" && _numMsgs == 3 && ifail == 4) 
					{
						
						_msg = System.String.Format(					    
							"The probability is too close to 0 or 1.");
					} 
					else if (_msgCode == "99997" && _numMsgs == 5 && ifail == 3) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msgItem2 = _matchList[4].Value;
						_msg = System.String.Format(					    
							"One of the series has failed to converge with maxit = {0}\nand tol = {1}.\nReconsider the requested tolerance and/or the maximum number of iterations.", 
							_msgItem1, _msgItem2);
					} 
					else if (_msgCode == "99996" && _numMsgs == 4 && ifail == 2) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, maxit = {0}.\n Constraint: maxit >= 1.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, df = {0}.\n Constraint: df >= 1.0.", 
							_msgItem1);
					} 
					else if (_numMsgs == 3 && ifail == -999) 
					{
						// allocation failure
						_msg = System.String.Format(
							"Dynamic memory allocation failed.");
					} 
				}
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				ifail = -9000;
				string ecallid = "g01gb";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
			
		}


	
		/// <summary>calculates probabilities for the general non-central chi-square distribution.
		/// </summary>
		/// <param name="x">The deviate; the chi-square value for which the lower tail probability is required.</param>
		/// <param name="df">The number of degrees of freedom of the chi-square distribution.</param>
		/// <param name="rlamda">The non-centrality parameter &lambda;.</param>
		/// <param name="tol">The relative accuracy required in the results.
		///</param>
		/// <param name="maxit">The maximum number of iterations to be used in the calculation.
		/// </param>
		/// <param name="ifail">0 unless the routine detects an error (see Section 6).				</param>
		/// <returns>the lower tail probability.</returns>
		public static double g01gc(double x, double df, double rlamda, double tol, int maxit, out int ifail)
		{
			double result = 0 ;	
			ifail = 0 ;	
			try
			{	
				int liwork=0 ;
				liwork = 200;
				byte[] pyifail = new byte[liwork] ;
				int ilwork = liwork ; 


				//ifail is set to 1 prior to the API call for error analysis
				ifail = 1;

			// The pointer size picks the native entry point. The position of ilwork depends on
			// which one is called.
			if(IntPtr.Size == 4)
				result = G01GCFT32(  ref x,  ref df,  ref rlamda,  ref tol,  ref maxit,  pyifail,  ilwork, ref ifail); 
			else
				result = G01GCFT64(  ref x,  ref df,  ref rlamda,  ref tol,  ref maxit,  pyifail, ref ifail, ilwork); 
			if (ifail != 0) 
			{				
				string _msg = ""; 
				string _callid = "g01gc";
				ASCIIEncoding _m_ASCII = new ASCIIEncoding();
				string msgstr = _m_ASCII.GetString(pyifail);
				MatchCollection _matchList = Regex.Matches(msgstr, @"[a-zA-Z0-9---.\+]+");
				int _numMsgs = _matchList.Count;
				
				string _msgCode;
				string _msgItem1;
				if (ifail == -399) 
				{
					// The licence key for this manual installed was not found
					_msg = System.String.Format(		    
						"Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
				} 
				else if (_numMsgs > 2) 
				{
					_msgCode = _matchList[1].Value;
					// This parse only rejects a non-numeric code token, which raises ifail =
					// -9000.
					int.Parse(_msgCode);
					// This is the only message with no echoed value, because its condition fixes
					// both df and rlamda at 0.0. That is why it expects three tokens.
					if (_msgCode == "99991" && _numMsgs == 3 && ifail == 1) 
					{
						
						_msg = System.String.Format(					    
							"On entry, df = 0.0 and rlamda = 0.0.\n Constraint: rlamda > 0.0 if df = 0.0.");
					} 
					else if (_msgCode == "99994" && _numMsgs == 3 && ifail == 5) 
					{
						
						_msg = System.String.Format(					    
							"The calculations for the central chi-square probability has failed\nto converge. A larger value of tol should be used.");
					} 
					else if (_msgCode == "99995" && _numMsgs == 4 && ifail == 3) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"The solution has failed to converge in {0} iterations.\nConsider increasing maxit or tol.", 
							_msgItem1);
					} 
					else if (_msgCode == "99993" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, maxit = {0}.\n Constraint: maxit >= 1.", 
							_msgItem1);
					} 
					else if (_msgCode == "99996" && _numMsgs == 3 && ifail == 2) 
					{
						
						_msg = System.String.Format(					    
							"The initial value of the Poisson weight used in the summation of the method documentation \n(see the method documentation ) was too small to be calculated.\nThe computed probability is likely to be zero.");
					} 
					else if (_msgCode == "99997" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, x = {0}.\n Constraint: x >= 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99998" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, rlamda = {0}.\n Constraint: rlamda >= 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99999" && _numMsgs == 4 && ifail == 1) 
					{
						
						_msgItem1= _matchList[3].Value;
						_msg = System.String.Format(					    
							"On entry, df = {0}.\n Constraint: df >= 0.0.", 
							_msgItem1);
					} 
					else if (_msgCode == "99992" && _numMsgs == 3 && ifail == 4) 
					{
						
						_msg = System.String.Format(					    
							"The value of a term required in the method documentation \n(see the method documentation ) is too large to be evaluated\naccurately. The most likely cause of this error is both x and rlamda are\ntoo large.");
					} 
				}
				// This is reached for every nonzero ifail. For ifail = 2 the computed probability
				// is likely zero rather than invalid.
				PrintManager.Warning("\n  Message \n" + _msg + 
					"\n    Call to    " + _callid + " returned with ifail = " + ifail + "\n");
				
			}

			} 
			catch (Exception e)
			{
				// The exception path overrides any ifail the native call set before the failure.
				ifail = -9000;
				string ecallid = "g01gc";
				PrintManager.Warning("\n  Message : " + e.Message + 
					"\n    Call to   " + ecallid + " returned with ifail -9000, execution failed. ");
      
			}
			return result ;
			
		}
	}
}
