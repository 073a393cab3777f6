/*
 * Wraps six statistical routines behind static methods that turn every failure into an ifail value
 * and a printed warning rather than a thrown exception. Each method follows the same outline. It
 * first normalises any one-character option string and checks or copies arrays. It then sets ifail
 * to 1 and calls a 32-bit or 64-bit native entry point, chosen by IntPtr.Size. When ifail comes
 * back nonzero, it splits the 200-byte message buffer into tokens to build a readable text.
 * Methods taking two-dimensional arrays copy them into transposed arrays before the call and copy
 * outputs back transposed afterwards, and since no method rethrows, a caller must test ifail.
 */
using System;

/// <summary>
///   This file contains the full nag .NET wrapper files
/// </summary>
namespace TalteRia
{
	public static partial class G02 {

	/// <summary>
	/// Forwards mean, m, wt, x, incx, sw, xbar and c to the native routine; sw is passed by
	/// reference, so a value written to it reaches the caller, while x and c go through with no
	/// length check here.
	/// </summary>
	public static void g02bt (string mean, int m, double wt, double[] x, 
			         int incx, ref double sw, double[] xbar, double[] c, out int ifail) {

      // ifail is an out parameter and both catch blocks return normally, so it must be assigned
      // before the try; the 0 is overwritten once the call is reached.
      ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		// lmessage is passed next to messageBA as its length, so the two are kept equal at 200.
		int lmessage = 200;

		// Only the first character of mean is used, upper-cased, so "mean" becomes "M"; an empty
		// string becomes a single space so one byte is still sent. A null mean throws on Length
		// and ends in the general handler with ifail -9000.
		if (mean.Length == 0) {
			mean = " ";
		}
		else {
			mean = mean.Substring(0, 1).ToUpper();
		}

		// Define one byte string for character reading 
		byte[] meanBA = new byte[1]; 		
		// Convert strings to byte arrays 
		byte[] meanBARef = MelraFen.GetByteArrayFromString (mean, 1, meanBA);				

		// lmean is the length, 1, of the single byte sent for mean.
		int lmean = 1;
		// The only wrapper-side size check here: with m = 3 and a two-element xbar, SelteRia is
		// thrown before the native call and its handler sets ifail.
		if (xbar.Length<m) { throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}

		// ifail goes to the native routine by reference holding 1; whatever it holds afterwards
		// decides whether the message buffer is parsed.
		ifail=1;
		

		// IntPtr.Size is 4 in a 32-bit process. The two entry points take the same values in
		// different orders: the 32-bit call puts lmean right after meanBARef and lmessage after
		// messageBA, so the order of arguments must match each signature.
		if (IntPtr.Size == 4) { // 32 bit 


		 G02BTFT32(
									 	meanBARef,
									 	lmean,
									 	ref m,
									 	ref wt,
									 	x,
									 	ref incx,
									 	ref sw,
									 	xbar,
									 	c,
									 	messageBA,
									 	lmessage,
									 	ref ifail);
		} 			
		else { 			
	
		 // In the 64-bit call the string and buffer lengths lmean and lmessage come last, after
		 // ifail.
		 G02BTFT64(
									 	meanBARef,
									 	ref m,
									 	ref wt,
									 	x,
									 	ref incx,
									 	ref sw,
									 	xbar,
									 	c,
									 	messageBA,
								ref ifail,
									 	lmean,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02bt";
    // ASCII decoding keeps byte values; the zero bytes filling the rest of the 200-byte buffer are
    // not matched by the pattern below, so they add no tokens.
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    // The pattern matches runs of letters, digits, '-', '.' and '+' (the range "---" is just '-');
    // token 1 is taken as the error code and tokens 3 and on as values inserted into the text.
    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	// ifail -399 is handled before any token is read and gets a fixed licence text whatever the
  	// buffer holds.
  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  // With two or fewer tokens this block is skipped and messageString stays empty, yet the
	  // warning below is still printed with ifail.
	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  // A branch is taken only when code, token count and ifail all agree: code "99995" with four
	  // tokens and ifail 1 reports incx from token 3; any other mix leaves the message empty.
	  if  (errorCode=="99995" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, incx = {0}.\n Constraint: incx >= 1.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99996" && errorParamsLength==4 && ifail==4)	{ 

	  messageString=String.Format("On entry, mean is not valid: mean = '{0}'.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99997" && errorParamsLength==4 && ifail==3)	{ 

	  messageString=String.Format("On entry, ( sw + wt) = {0}.\n Constraint: ( sw + wt) >= 0.0.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99998" && errorParamsLength==4 && ifail==2)	{ 

	  messageString=String.Format("On entry, sw = {0}.\n Constraint: sw >= 0.0.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, m = {0}.\n Constraint: m >= 1.",errorParams[3].Value); 

		}
		}
		// Printed for every nonzero ifail, matched or not; the method then returns normally.
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		  }
     catch(SelteRia Warn){
		     // Wrapper-side checks throw SelteRia with their own number, for example -4000 for
		     // bad dimensions. That number becomes ifail.
		     ifail=Warn.ErrorNumber;
		     string methodString="g02bt";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      // Any other exception raised in the try block, such as one from a null argument,
		      // maps to ifail -9000, with the exception's own message in the warning.
		      ifail=-9000;
		      string methodString="g02bt";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }


	/// <summary>
	/// Transposes the n-by-m x and calls the native routine with two option characters; sw comes
	/// back as an out value, wmean needs at least m elements, and wt and c are passed without
	/// wrapper-side length checks.
	/// </summary>
	public static void g02bu (string mean, string weight, int n, int m, double[,] x, 
			        double[] wt, out double sw, double[] wmean, double[] c, out int ifail) {

    // sw and ifail are out parameters and the catch blocks return normally, so both get defaults
    // before the try.
    sw = 0;

    ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		int lmessage = 200;

		if (mean.Length == 0) {
			mean = " ";
		}
		else {
			mean = mean.Substring(0, 1).ToUpper();
		}
		// weight is reduced the same way as mean: first character upper-cased, or a space when
		// empty.
		if (weight.Length == 0) {
			weight = " ";
		}
		else {
			weight = weight.Substring(0, 1).ToUpper();
		}

		// row_dim is fixed at 1 and passed first to both entry points.
		int row_dim = 1;

		// Define TWO byte strings for character reading 
		byte[] meanBA = new byte[1]; 
		byte[] weightBA = new byte[1]; 		
		// Convert strings to byte arrays 
		byte[] meanBARef = MelraFen.GetByteArrayFromString (mean, 1, meanBA);
		byte[] weightBARef = MelraFen.GetByteArrayFromString (weight, 1, weightBA);
				

		// lmean and lweight give the lengths of the one-byte option strings.
		int lmean = 1;

		int lweight =  1;



   	// transpose arrays that are not rectangular
		int nx2d = n;


		// Marshalling check
		if ((x.Length !=0 || (m  != 1) )  && (x.GetLength(0)<nx2d) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// These checks run unless x is empty and m is 1, so a 0-by-0 x with m = 1 skips all of
		// them; otherwise x must have at least n rows and m columns.
		if ((x.Length !=0 || (m  != 1) )  && (x.GetLength(1)<m) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					// A negative n passes the row check, since no length is below a negative
					// number, and is caught here instead; a negative m is caught by the next check
					// the same way.
					if ((x.Length !=0 || (m  != 1) )  && (nx2d<0) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((x.Length !=0 || (m  != 1) )  && (m<0) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// Create destination array
		double [,] xrev = new double[m,nx2d];
		// copy the array into the transpose

		if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {

			// Each x[i,j] is stored at xrev[j,i], so in C#'s row-by-row layout each column of x
			// becomes one contiguous row of xrev; with n = 3 and m = 2, x[2,1] lands in xrev[1,2].
			// When x has a zero dimension the copy is skipped and xrev stays all zeros.
			for (int i=0; i<nx2d; i++) {
				for (int j=0; j<m; j++) {
   				// If x is larger than n-by-m, only its top-left n-by-m block is copied.
   				xrev[j,i] = x[i,j];
   			}
			}
		}
		// wmean is checked after the transpose, so a bad x is reported first.
		if (wmean.Length<m) { throw new SelteRia("Invalid dimension for array wmean : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}




		ifail=1;
		

		// The 32-bit call places lmean and lweight after their strings; the 64-bit call moves
		// them, with lmessage, after ifail.
		if (IntPtr.Size == 4) { // 32 bit 


		 // nx2d, equal to n, is passed right after xrev, each of whose m rows holds n values.
		 G02BUFT32(
									 	ref row_dim,
									 	meanBARef,
									 	lmean,
									 	weightBARef,
									 	lweight,
									 	ref n,
	 
		 							ref m,			    
		 xrev,
		 ref nx2d,		 							
									 	wt,
									 	out sw,
									 	wmean,
									 	c,
									 	messageBA,
									 	lmessage,
									 	ref ifail);
		} 			
		else { 			
			 
		 G02BUFT64(
									 	ref row_dim,
									 	meanBARef,
									 	weightBARef,
									 	ref n,
	 
		 							ref m,			    
		 xrev,
		 ref nx2d,		 							
									 	wt,
									 	out sw,
									 	wmean,
									 	c,
									 	messageBA,
								ref ifail,
									 	lmean,
									 	lweight,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02bu";
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    // Same tokenising as in the other methods: token 1 is the code and later tokens are values.
    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  // Codes 99994 to 99996 each pair with a distinct ifail; 99997, 99998 and 99999 all need
	  // ifail 1 and are told apart by code and token count.
	  if  (errorCode=="99994" && errorParamsLength==4 && ifail==4)	{ 

	  // Token 3 is inserted as text inside "wt[(...)-1]"; no arithmetic is done on it.
	  messageString=String.Format("On entry, wt[({0})-1] < 0.0.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99995" && errorParamsLength==4 && ifail==3)	{ 

	  messageString=String.Format("On entry, weight is not valid: weight = '{0}'.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99996" && errorParamsLength==4 && ifail==2)	{ 

	  messageString=String.Format("On entry, mean is not valid: mean = '{0}'.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99997" && errorParamsLength==5 && ifail==1)	{ 

	  // Code 99997 needs five tokens, since two values, tokens 3 and 4, go into this message.
	  messageString=String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99998" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, m = {0}.\n Constraint: m >= 1.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, n = {0}.\n Constraint: n >= 1.",errorParams[3].Value); 

		}
		}
		// Printed for every nonzero ifail, with an empty message when no branch matched.
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		  }
     catch(SelteRia Warn){
		     ifail=Warn.ErrorNumber;
		     string methodString="g02bu";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      ifail=-9000;
		      string methodString="g02bu";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }

	/// <summary>
	/// Forwards m and r as given, with no wrapper-side checks, so r's length is not compared with m
	/// here; problems surface only as ifail and the printed message.
	/// </summary>
	public static void g02bw (int m, double[] r, out int ifail) {

    ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		int lmessage = 200;

		// ifail starts at 1 for the call, as in the other methods.
		ifail=1;
		

		if (IntPtr.Size == 4) { // 32 bit 


		 G02BWFT32(
									 	ref m,
									 	r,
									 	messageBA,
									 	lmessage,
								ref ifail);
		} 			
		else { 			
	
		 // 64-bit order: lmessage goes after ifail.
		 G02BWFT64(
									 	ref m,
									 	r,
									 	messageBA,
								ref ifail,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02bw";
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  // Code 99998 expects exactly three tokens, so its message has no value to insert.
	  if  (errorCode=="99998" && errorParamsLength==3 && ifail==2)	{ 

	  messageString=String.Format("On entry, a variable has zero variance.");

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, m = {0}.\n Constraint: m >= 1.",errorParams[3].Value); 

		}
		}
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		  }
     catch(SelteRia Warn){
		     ifail=Warn.ErrorNumber;
		     string methodString="g02bw";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      ifail=-9000;
		      string methodString="g02bw";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }

	/// <summary>
	/// Transposes the n-by-m x for the call, collects v and r in m-by-m transposed scratch arrays
	/// and copies them back after the call; xbar and std must hold at least m values.
	/// </summary>
	public static void g02bx (string weight, int n, int m, double[,] x, double[] wt, 
			         double[] xbar, double[] std, double[,] v, double[,] r, out int ifail) {

    ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		int lmessage = 200;

		if (weight.Length == 0) {
			weight = " ";
		}
		else {
			weight = weight.Substring(0, 1).ToUpper();
		}

		// row_dim is fixed at 1 and passed first to both entry points.
		int row_dim = 1;

		// Define one byte string for character reading 
		byte[] weightBA = new byte[1]; 		
		// Convert strings to byte arrays 
		byte[] weightBARef = MelraFen.GetByteArrayFromString (weight, 1, weightBA);				

		int lweight =  1;



   	// transpose arrays that are not rectangular
		int nx2d = n;

		// nv2d equals m, so v and r are treated as m-by-m.
		int nv2d = m;

		// Marshalling check
		if ((x.Length !=0 || (m  != 1) )  && (x.GetLength(0)<nx2d) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// Same rule as elsewhere: skipped only when x is empty and m is 1, otherwise x needs at
		// least n rows and m columns.
		if ((x.Length !=0 || (m  != 1) )  && (x.GetLength(1)<m) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					if ((x.Length !=0 || (m  != 1) )  && (nx2d<0) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((x.Length !=0 || (m  != 1) )  && (m<0) ) { throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// Create destination array
		double [,] xrev = new double[m,nx2d];
		// copy the array into the transpose

		if (x.GetLength(0) > 0 && x.GetLength(1) > 0) {

			for (int i=0; i<nx2d; i++) {
				for (int j=0; j<m; j++) {
   				// Transposed copy as in g02bu: x[i,j] goes to xrev[j,i].
   				xrev[j,i] = x[i,j];
   			}
			}
		}



		// No Rectangular transpose needed -create destination array
		if (m<0) { throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if (nv2d<0) { throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// No Rectangular transpose needed -create destination array
		if (m<0) { throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if (nv2d<0) { throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// vrev and rrev start as zeros and are handed to the native routine; the caller's v and r
		// are filled from them only after the call.
		double [,] vrev = new double[m,nv2d];
		double [,] rrev = new double[m,nv2d];
		// xbar and std are checked before the call, so either being shorter than m stops the call
		// entirely.
		if (xbar.Length<m) { throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		if (std.Length<m) { throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}



		ifail=1;
		

		// In the 32-bit call lweight follows weightBARef; nv2d is passed after vrev only, and rrev
		// follows with no separate size.
		if (IntPtr.Size == 4) { // 32 bit 


		 G02BXFT32(
									 	ref row_dim,
									 	weightBARef,
									 	lweight,
	 
		 							ref n,
	 
		 							ref m,			    
		 xrev,
		 ref nx2d,		 							
									 	wt,
									 	xbar,
									 	std,
	 
		 							vrev,		 
		 ref nv2d,
			    							rrev,		 
									 	messageBA,
									 	lmessage,
								ref ifail);
		} 			
		else { 			
			 
		 G02BXFT64(
									 	ref row_dim,
									 	weightBARef,
	 
		 							ref n,
	 
		 							ref m,			    
		 xrev,
		 ref nx2d,		 							
									 	wt,
									 	xbar,
									 	std,
	 
		 							vrev,		 
		 ref nv2d,
			    							rrev,		 
									 	messageBA,
								ref ifail,
									 	lweight,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02bx";
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  // Codes 99991 and 99993 both map to ifail 4 and are told apart by the code token.
	  if  (errorCode=="99991" && errorParamsLength==4 && ifail==4)	{ 

	  messageString=String.Format("Only {0} observation has nonzero weight.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99992" && errorParamsLength==3 && ifail==5)	{ 

	  messageString=String.Format("On entry, a variable has zero variance.");

		}
	  else if  (errorCode=="99993" && errorParamsLength==4 && ifail==4)	{ 

	  messageString=String.Format("Sum of weights is not greater than 1.0: SW = {0}.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99994" && errorParamsLength==3 && ifail==3)	{ 

	  messageString=String.Format("On entry, there is at least one value of wt < 0.0.");

		}
	  else if  (errorCode=="99995" && errorParamsLength==4 && ifail==2)	{ 

	  messageString=String.Format("On entry, weight is not valid: weight = '{0}'.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99996" && errorParamsLength==5 && ifail==1)	{ 

	  // Five tokens are needed here because two values, tokens 3 and 4, are reported.
	  messageString=String.Format("On entry, first dimension of array r = {0} m = {1}.\n Constraint: first dimension of array r >= m.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99997" && errorParamsLength==5 && ifail==1)	{ 

	  messageString=String.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99998" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, m = {0}.\n Constraint: m >= 1.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  // Unlike g02bu, the text for n here states n > 1.
	  messageString=String.Format("On entry, n = {0}.\n Constraint: n > 1.",errorParams[3].Value); 

		}
		}
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		// Marshalling check
		if ((v.Length !=0 || (m  != 1) )  && (v.GetLength(0)<nv2d) ) { throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// v is checked only after the call and the warning, so an undersized v throws SelteRia
		// here even after the call returned, when xbar and std already hold its output, and the
		// copy into r is then skipped.
		if ((v.Length !=0 || (m  != 1) )  && (v.GetLength(1)<m) ) { throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					if ((v.Length !=0 || (m  != 1) )  && (nv2d<0) ) { throw new SelteRia("Invalid dimension for array v : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((v.Length !=0 || (m  != 1) )  && (m<0) ) { throw new SelteRia("Invalid dimension for array v : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
	// The copy back runs whatever ifail is, so v gets vrev's contents, all zeros if nothing was
	// written; v[i,j] takes vrev[j,i], so vrev[0,1] goes to v[1,0].
	if (v.GetLength(0) > 0 && v.GetLength(1) > 0) {

  		for (int i=0; i<nv2d; i++) {
  			for (int j=0; j<m; j++) {
 				v[i,j] = vrev[j,i];
 			}
  		}
		}


		// Marshalling check
		if ((r.Length !=0 || (m  != 1) )  && (r.GetLength(0)<nv2d) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// r is checked the same way as v, after the call, and must have at least m rows and m
		// columns.
		if ((r.Length !=0 || (m  != 1) )  && (r.GetLength(1)<m) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					if ((r.Length !=0 || (m  != 1) )  && (nv2d<0) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((r.Length !=0 || (m  != 1) )  && (m<0) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
	if (r.GetLength(0) > 0 && r.GetLength(1) > 0) {

  		for (int i=0; i<nv2d; i++) {
  			for (int j=0; j<m; j++) {
 				// r[i,j] takes rrev[j,i], undoing the transposed layout used for the call.
 				r[i,j] = rrev[j,i];
 			}
  		}
		}

		  }
     catch(SelteRia Warn){
		     ifail=Warn.ErrorNumber;
		     string methodString="g02bx";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      ifail=-9000;
		      string methodString="g02bx";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }

	/// <summary>
	/// Transposes the m-by-m r for the call, passes isz as given, receives ny-by-ny p through a
	/// transposed scratch array, and also allocates and passes a separate double array.
	/// </summary>
	public static void g02by (int m, int ny, int nx, int[] isz, double[,] r, double[,] p, 
			         out int ifail) {

    ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		int lmessage = 200;

		int row_dim = 1;

   	// transpose arrays that are not rectangular
		int nr2d = m;

		// np2d equals ny, so p is treated as ny-by-ny.
		int np2d = ny;

		// Marshalling check
		if ((r.Length !=0 || (m  != 1) )  && (r.GetLength(0)<nr2d) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// r must have at least m rows and m columns unless it is empty and m is 1.
		if ((r.Length !=0 || (m  != 1) )  && (r.GetLength(1)<m) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					if ((r.Length !=0 || (m  != 1) )  && (nr2d<0) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((r.Length !=0 || (m  != 1) )  && (m<0) ) { throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// Create destination array
		double [,] rrev = new double[m,nr2d];
		// copy the array into the transpose

		if (r.GetLength(0) > 0 && r.GetLength(1) > 0) {

			for (int i=0; i<nr2d; i++) {
				for (int j=0; j<m; j++) {
   				// Transposed copy: r[i,j] goes to rrev[j,i].
   				rrev[j,i] = r[i,j];
   			}
			}
		}



		// Both dimensions of p are ny, so the two negative checks test the same value.
		if (ny<0) { throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if (np2d<0) { throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
		// Create destination array
		double [,] prev = new double[ny,np2d];


//nag routine expects a single dimensional array of scalar dimension ny*nx + nx*(nx + 1) / 2  
		if ((ny*nx + nx*(nx + 1) / 2) < 0) {throw new SelteRia("The expression ny*nx + nx*(nx + 1) / 2 evaluates to a negative value" ,-8000);}		
		// With ny = 2 and nx = 3 the length is 2*3 + 3*4/2 = 12; nx*(nx+1) is always even, so the
		// integer division is exact. The check above throws SelteRia with -8000 when the
		// expression is negative.
		double[] isz1D = new double[ny*nx + nx*(nx + 1) / 2];





		ifail=1;
		

		if (IntPtr.Size == 4) { // 32 bit 


		 // isz goes as the caller's int array; isz1D follows np2d, just before the message buffer,
		 // in both calls.
		 G02BYFT32(
									 	ref row_dim,
									 	ref m,
		 ref ny,
									 	ref nx,
									 	isz,
								           				 rrev,		 
		 ref nr2d,		 							
 prev,		 
		 ref np2d,		 							
									 	isz1D,
									 	messageBA,
									 	lmessage,
								ref ifail);
		} 			
		else { 			
	
		 G02BYFT64(
									 	ref row_dim,
									 	ref m,
		 ref ny,
									 	ref nx,
									 	isz,
								           				 rrev,		 
		 ref nr2d,		 							
 prev,		 
		 ref np2d,		 							
									 	isz1D,
									 	messageBA,
								ref ifail,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02by";
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  // Codes are tested in no numeric order, but each branch checks code, token count and ifail
	  // together, and each code appears once, so at most one branch matches.
	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  if  (errorCode=="99990" && errorParamsLength==3 && ifail==3)	{ 

	  messageString=String.Format("The square root of the correlation matrix of the independent variables is\n singular.");

		}
	  else if  (errorCode=="99991" && errorParamsLength==3 && ifail==3)	{ 

	  messageString=String.Format("On entry, the correlation matrix of the independent variables is singular.");

		}
	  else if  (errorCode=="99992" && errorParamsLength==5 && ifail==2)	{ 

	  messageString=String.Format("On entry, there are {0} elements of isz > 0\nrather than nx: nx = {1}.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99993" && errorParamsLength==5 && ifail==2)	{ 

	  messageString=String.Format("On entry, there are {0} elements of isz < 0\nrather than ny: ny = {1}.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99994" && errorParamsLength==5 && ifail==1)	{ 

	  messageString=String.Format("On entry, first dimension of array p = {0} ny = {1}.\n Constraint: first dimension of array p >= ny.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99995" && errorParamsLength==5 && ifail==1)	{ 

	  messageString=String.Format("On entry, first dimension of array r = {0} and m = {1}.\n Constraint: first dimension of array r >= m.",errorParams[3].Value,errorParams[4].Value); 

		}
	  else if  (errorCode=="99987" && errorParamsLength==3 && ifail==4)	{ 

	  messageString=String.Format("An element of the partial correlation matrix is greater than one.");

		}
	  else if  (errorCode=="99996" && errorParamsLength==6 && ifail==1)	{ 

	  // Code 99996 needs six tokens, as ny, nx and m are all reported.
	  messageString=String.Format("On entry, ny = {0}, nx = {1}\nand m = {2}.\n Constraint: ny + nx <= m.",errorParams[3].Value,errorParams[4].Value,errorParams[5].Value); 

		}
	  else if  (errorCode=="99988" && errorParamsLength==3 && ifail==4)	{ 

	  messageString=String.Format("A diagonal element of the partial covariance matrix is zero.");

		}
	  else if  (errorCode=="99997" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, nx = {0}.\n Constraint: nx >= 1.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99989" && errorParamsLength==3 && ifail==4)	{ 

	  messageString=String.Format("A diagonal element of the partial covariance matrix is zero\nand an element of the partial correlation matrix is greater than one.");

		}
	  else if  (errorCode=="99998" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, ny = {0}.\n Constraint: ny > 1.",errorParams[3].Value); 

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, m = {0}.\n Constraint: m > 2.",errorParams[3].Value); 

		}
		}
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		// Marshalling check
		if ((p.Length !=0 || (ny  != 1) )  && (p.GetLength(0)<np2d) ) { throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is less than the required value ",SelteRiaType.InvalidDimension);}
		// p is checked only after the call and the warning; an undersized p throws SelteRia here,
		// with ifail then taken from the exception.
		if ((p.Length !=0 || (ny  != 1) )  && (p.GetLength(1)<ny) ) { throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is less than the required value ",SelteRiaType.InvalidDimension);}
					if ((p.Length !=0 || (ny  != 1) )  && (np2d<0) ) { throw new SelteRia("Invalid dimension for array p : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);}
		if ((p.Length !=0 || (ny  != 1) )  && (ny<0) ) { throw new SelteRia("Invalid dimension for array p : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);}
	// Runs whatever ifail is: p[i,j] takes prev[j,i], so p gets all zeros if nothing was written
	// into prev.
	if (p.GetLength(0) > 0 && p.GetLength(1) > 0) {

  		for (int i=0; i<np2d; i++) {
  			for (int j=0; j<ny; j++) {
 				p[i,j] = prev[j,i];
 			}
  		}
		}

		  }
     catch(SelteRia Warn){
		     ifail=Warn.ErrorNumber;
		     string methodString="g02by";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      ifail=-9000;
		      string methodString="g02by";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }

	/// <summary>
	/// Forwards n, x, y and result as given, with no wrapper-side checks or copies; failures show
	/// only through ifail and the printed warning.
	/// </summary>
	public static void g02ca (int n, double[] x, double[] y, double[] result, out int ifail) {

    ifail = 0;

		try {

		// Define the message buffer
		byte[] messageBA = new byte[200];
		int lmessage = 200;

		// ifail starts at 1 for the call, as in the other methods.
		ifail=1;
		

		if (IntPtr.Size == 4) { // 32 bit 


		 G02CAFT32(
									 	ref n,
									 	x,
									 	y,
									 	result,
									 	messageBA,
									 	lmessage,
									 	ref ifail);
		} 			
		else { 			
	
		 // 64-bit order: lmessage goes after ifail.
		 G02CAFT64(
									 	ref n,
									 	x,
									 	y,
									 	result,
									 	messageBA,
									 	ref ifail,
									 	lmessage);
		 } 	

     // Parse the failure, if any

		if (ifail!=0){

      // First read the message into a byte array 

    		    
		string messageString="";
		string methodString="g02ca";
    System.Text.ASCIIEncoding  enc = new System.Text.ASCIIEncoding();

		  string errmsg = enc.GetString(messageBA);

    var errorParams=System.Text.RegularExpressions.Regex.Matches(errmsg,"[a-zA-Z0-9---.\\+]+");	 
    int errorParamsLength=errorParams.Count;	
    

  	if (ifail == -399 ) {
			messageString=String.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");	}			
	  else if  (errorParamsLength>2)	{ 

	  string errorCode=errorParams[1].Value;
	  Int32.Parse(errorCode);

	  // Code 99998 expects three tokens and inserts no value; 99999 reports n from token 3.
	  if  (errorCode=="99998" && errorParamsLength==3 && ifail==2)	{ 

	  messageString=String.Format("On entry, all n values of at least one of x and y are identical.");

		}
	  else if  (errorCode=="99999" && errorParamsLength==4 && ifail==1)	{ 

	  messageString=String.Format("On entry, n = {0}.\n Constraint: n > 2.",errorParams[3].Value); 

		}
		}
		PrintManager.Warning("\n  Message \n"+  messageString +"\n    Call to    "+methodString+" returned with ifail = "+ ifail +"\n");
		}
		  }
     catch(SelteRia Warn){
		     ifail=Warn.ErrorNumber;
		     string methodString="g02ca";
		     PrintManager.Warning("\n  Message : " +  Warn.Message +"\n   Call to   "+methodString+" returned with ifail "+ ifail +"\n");
		     }
		   catch ( Exception Warn){
		      ifail=-9000;
		      string methodString="g02ca";
		      PrintManager.Warning("\n  Message : " +  Warn.Message +"\n    Call to   "+methodString+" returned with ifail -9000, execution failed. ");
		      } 
		    }


}
}
