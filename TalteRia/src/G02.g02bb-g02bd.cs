/*
 * Wraps three native routines behind managed methods that share one pattern. Each method checks
 * array sizes, copies the row-by-column input x into a transposed m-by-n buffer, and allocates
 * transposed buffers for the matrix outputs. It then calls a 32-bit or 64-bit entry point chosen
 * by pointer size. A nonzero ifail after the call turns the 200-byte error buffer into a readable
 * warning for PrintManager.Warning, and the transposed outputs are then copied back into the
 * caller's arrays. g02bb and g02bc also take miss and xmiss and return ncases, and g02bc adds a
 * cnt matrix. A SelteRia raised inside the try sets ifail to its ErrorNumber, and any other
 * exception there sets ifail to -9000.
 */
namespace TalteRia
{
	public static partial class G02
	{
	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bb']/Delegate/ManagedInterface/*" />
	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bb']/ErrorParam/*" />
	    public static void g02bb
	    ( int n
 ,  int m,  double[,] x, int[] miss, double[] xmiss, double[] xbar, double[] std, double[,] ssp, double[,] r, out int ncases, out int ifail
	    )
	    {
            // Out parameters get defaults first because the catch blocks can be reached before the
            // native call assigns ncases, so a size error raised before the call leaves ncases at
            // 0.
            ncases = default(int);
            
            ifail = default(int);

	    	byte[] errbuf;  int errbuf_len;
	    	int sorder;  int ldx;  int ldssp;  int ldr;     int i;     
	    	double [,] Opt_XT;
	    
	    	double [,] sspT;
	    
	    	double [,] rT;
	    
	    	//Strings for name of object and caller function for error reporting
	    	string callername;
	    	string warning_string, message_string;

	    	System.Text.ASCIIEncoding  encoding = new System.Text.ASCIIEncoding();
	    	System.Text.RegularExpressions.MatchCollection matches;
	    	int match_count;
	    	string matched_number;
	    
	    	//Assigning values to the input variables     
	  		//Allocate memory for error message lengths for code conversion
	    	try
	    	{
	    
	    	errbuf = new byte[200];  errbuf_len = 200;
	    
	    	sorder = 1;
	    
	    
	    	// Leading dimensions come from n and m rather than from the caller's array extents,
	    	// because the native call only sees the compact buffers built below. Larger caller
	    	// arrays are accepted, but only their first n rows and m columns are read, and only
	    	// their first m by m block is written.
	    	ldx=n;
	    
	    	ldssp=m;
	    
	    	ldr=m;
	    
	    
			// The size checks are skipped only when x is empty and m is 1. Every other shape must
			// have at least n rows and m columns, or a -4000 SelteRia is thrown before any
			// native call.
			if(x.Length != 0 || m != 1)
	    	{
	    		if (x.GetLength(0) < ldx) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (x.GetLength(1) < m) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		// A negative n or m makes the GetLength comparisons above false, so these lines
	    		// are what reject it; since m < 0 makes the guard true, they always run for a
	    		// negative m.
	    		if (ldx < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	// Opt_XT is m rows by n columns, the transpose of x, so in the row-major storage of a
	    	// C# rectangular array each column of x becomes a contiguous run of n values. Example:
	    	// n = 3, m = 2 puts x[2,1] at Opt_XT[1,2], flat offset 1*3 + 2 = 5. An empty x with m
	    	// = 1 still yields a 1-by-n buffer of zeros.
	    	Opt_XT = new double[m, ldx];
	    	// The copy is skipped for an empty x; otherwise the checks above guarantee at least n
	    	// rows and m columns, so both loops stay in bounds.
	    	if (x.GetLength(0)>0 && x.GetLength(1)>0)              
	    	{
	    		for(int Opt_XT_i = 0; Opt_XT_i < ldx; Opt_XT_i++)
	    		for(int Opt_XT_j = 0; Opt_XT_j < m; Opt_XT_j++)
	    		{
	    			Opt_XT[Opt_XT_j,Opt_XT_i] = x[Opt_XT_i,Opt_XT_j];
	    		}
	    	}
	    	
	    
	    	if (m < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldssp < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (m < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldr < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    		// sspT and rT are m-by-m transposed work buffers that the native call fills; ssp
	    		// and r are written only from them, after the call.
	    		sspT = new double[m,ldssp];
	    		
	    		rT = new double[m,ldr];
	    	// xbar and std go straight to the native call without transposition, so they need only
	    	// m elements each; miss and xmiss get no length check here.
	    	if (xbar.Length < m) throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    	if (std.Length < m) throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    
	    	// ifail goes into the native call as 1 by reference and is overwritten there;
	    	// afterwards 0 is the only value treated as success.
	    	callername = "g02bb"; ifail = 1;
	    	// IntPtr.Size picks the entry point for the process bitness. The two calls place
	    	// errbuf_len and ifail in opposite order, so each call's argument order must match its
	    	// own declaration.
	    	if(System.IntPtr.Size == 4)
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 32 bit with error_code sent by reference
	    		G02BBFT32(ref sorder, ref n, ref m, Opt_XT, ref ldx, miss, xmiss, xbar, std, sspT, ref ldssp, rT, ref ldr, out ncases, errbuf, errbuf_len, ref ifail);
	    	}
	    	else
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 64 bit with error_code sent by reference
	    		G02BBFT64(ref sorder, ref n, ref m, Opt_XT, ref ldx, miss, xmiss, xbar, std, sspT, ref ldssp, rT, ref ldr, out ncases, errbuf, ref ifail, errbuf_len);
	    	}
	    	// On failure the buffer is decoded as ASCII and split into runs of letters, digits and
	    	// a few punctuation marks; the zero bytes left in the unused part of the 200-byte
	    	// buffer match nothing, so they add no tokens.
	    	if(ifail != 0)
	    	{
	    		warning_string = "";
	    		message_string = "\n  Message \n";
	    		matches = System.Text.RegularExpressions.Regex.Matches(encoding.GetString(errbuf), @"[a-zA-Z0-9---.\+]+");
	    		match_count = matches.Count;
	    		// -399 is tested before the token count, so the licence text is shown even when
	    		// the buffer holds fewer than three tokens.
	    		if(ifail == -399)
	    		{
	    			warning_string += string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
	    		}
	    		else if(match_count > 2)
	    		{
	    			// Token 1 selects the message. int.Parse discards its result but throws for a
	    			// non-numeric token, and the general catch then sets ifail to -9000 with no
	    			// formatted message. Each branch also demands an exact token count and ifail,
	    			// so tokens 3 and 4 exist whenever they are read; a combination matching no
	    			// branch leaves warning_string empty.
	    			matched_number = matches[1].Value;
	    			int.Parse(matched_number);
	    			if(string.Compare(matched_number,"99994") == 0  && match_count == 3 && ifail == 4)
	    			{
	    				warning_string += string.Format("After observations with missing values were omitted,\nno cases remained.");
	    			}
	    			else if(string.Compare(matched_number,"99995") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				// Example: with ifail 3, five tokens and token 1 equal to 99995, tokens 3
	    				// and 4 fill the two placeholders in that order.
	    				warning_string += string.Format("On entry, first dimension of array r = {0} and m = {1}.\n Constraint: first dimension of array r >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99996") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array ssp = {0} and m = {1}.\n Constraint: first dimension of array ssp >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99997") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99998") == 0  && match_count == 4 && ifail == 2)
	    			{
	    				warning_string += string.Format("On entry, m = {0}.\n Constraint: m >= 2.", matches[3].Value);
	    			}
	    			else if(string.Compare(matched_number,"99999") == 0  && match_count == 4 && ifail == 1)
	    			{
	    				warning_string += string.Format("On entry, n = {0}.\n Constraint: n >= 2.", matches[3].Value);
	    			}
	    			else if(string.Compare(matched_number,"99993") == 0  && match_count == 3 && ifail == 5)
	    			{
	    				warning_string += string.Format("After observations with missing values were omitted,\nonly one case remained.");
	    			}
	    		}
	    		// The warning is printed but execution continues, so the output arrays below are
	    		// still filled from whatever the native call wrote.
	    		PrintManager.Warning(message_string + warning_string + "\n    Call to    " + callername + " returned with ifail = " + ifail + "\n");
	    	}
	    
	    //Copy internal matrix format to external function output format
	    if(ssp.Length != 0 || m != 1)
	    	{
	    		// Output sizes are checked only after the native call. An undersized ssp throws
	    		// here, the exception's ErrorNumber replaces the native ifail, and ncases keeps
	    		// the value the call returned. As with x, an empty ssp with m = 1 skips the
	    		// checks.
	    		if (ssp.GetLength(0) < ldssp) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ssp.GetLength(1) < m) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldssp < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (ssp.GetLength(0)>0 && ssp.GetLength(1)>0)
	    	{
	    		// Transposes back: ssp[i, j] = sspT[j, i] for i, j < m. Example: m = 2 copies
	    		// sspT[1,0] into ssp[0,1]. Extra rows or columns of the caller's array are left
	    		// untouched.
	    		for(i = 0; i < ldssp; i++)
	    		for(int ssp_i1 = 0; ssp_i1 < m; ssp_i1++)
	    		{
	    			ssp[i,ssp_i1] = sspT[ssp_i1,i];
	    		}
	    	}
	    	
	    //Copy internal matrix format to external function output format
	    if(r.Length != 0 || m != 1)
	    	{
	    		// r is checked only after ssp has been written, so a size error in r still leaves
	    		// ssp filled.
	    		if (r.GetLength(0) < ldr) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (r.GetLength(1) < m) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldr < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (r.GetLength(0)>0 && r.GetLength(1)>0)
	    	{
	    		// Same transpose as for ssp, over the first m rows and columns of r.
	    		for(i = 0; i < ldr; i++)
	    		for(int r_i1 = 0; r_i1 < m; r_i1++)
	    		{
	    			r[i,r_i1] = rT[r_i1,i];
	    		}
	    	}
	     	}//end try
	    	catch (SelteRia e)
	    	{
	    	    // Size errors end here: ifail takes the exception's number and the warning names
	    	    // the call, while outputs written before the throw stay written.
	    	    ifail = e.ErrorNumber;
	    		callername = "g02bb";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + callername + " returned with ifail " + ifail + "\n");
	    	}
	    	catch(System.Exception e)
	    	{
	    		// Any other exception, such as a null array argument dereferenced above or a
	    		// failed int.Parse of the error token, sets ifail to -9000.
	    		ifail = -9000;
	    		callername = "g02bb";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + callername + " returned with ifail -9000, execution failed. ");
	    	}
		}//end g02bb

	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bc']/Delegate/ManagedInterface/*" />
	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bc']/ErrorParam/*" />
	    public static void g02bc
	    ( int n
 ,  int m,  double[,] x,  int[] miss,  double[] xmiss, double[] xbar, double[] std, double[,] ssp, double[,] r, out int ncases, double[,] cnt, out int ifail
	    )
	    {
            // ncases and ifail start at 0, so they hold defined values even if validation throws
            // before the native call.
            ncases = default(int);
            
            ifail = default(int);

	    	byte[] errbuf;  int errbuf_len;
	    	int sorder;  int ldx;  int ldssp;  int ldr;  int ldcnt;     int i;     
	    	double [,] Opt_XT;
	    
	    	double [,] sspT;
	    
	    	double [,] rT;
	    
	    	double [,] cntT;
	    
	    	//Strings for name of object and caller function for error reporting
	    	string callername;
	    	string warning_string, message_string;

	    	System.Text.ASCIIEncoding  encoding = new System.Text.ASCIIEncoding();
	    	System.Text.RegularExpressions.MatchCollection matches;
	    	int match_count;
	    	string matched_number;
	    
	    	//Assigning values to the input variables     
	  		//Allocate memory for error message lengths for code conversion
	    	try
	    	{
	    
	    	errbuf = new byte[200];  errbuf_len = 200;
	    
	    	sorder = 1;
	    
	    
	    	ldx=n;
	    
	    	ldssp=m;
	    
	    	ldr=m;
	    
	    	// cnt uses the same leading dimension m as ssp and r, so all three output matrices are
	    	// m by m.
	    	ldcnt=m;
	    
	    
			// Input handling matches g02bb: x must cover n rows and m columns unless it is empty
			// with m = 1, and it is transposed so each column of x is contiguous with stride n.
			if(x.Length != 0 || m != 1)
	    	{
	    		if (x.GetLength(0) < ldx) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (x.GetLength(1) < m) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldx < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	Opt_XT = new double[m, ldx];
	    	if (x.GetLength(0)>0 && x.GetLength(1)>0)              
	    	{
	    		for(int Opt_XT_i = 0; Opt_XT_i < ldx; Opt_XT_i++)
	    		for(int Opt_XT_j = 0; Opt_XT_j < m; Opt_XT_j++)
	    		{
	    			Opt_XT[Opt_XT_j,Opt_XT_i] = x[Opt_XT_i,Opt_XT_j];
	    		}
	    	}
	    	
	    
	    	if (m < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldssp < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (m < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldr < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (m < 0) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldcnt < 0) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    		sspT = new double[m,ldssp];
	    		
	    		rT = new double[m,ldr];
	    		
	    		// cntT is a third transposed work buffer, filled by the native call alongside sspT
	    		// and rT and copied into cnt last.
	    		cntT = new double[m,ldcnt];
	    	if (xbar.Length < m) throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    	if (std.Length < m) throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    
	    	// As in g02bb, ifail enters the native call as 1 and is overwritten; any nonzero
	    	// result takes the message path below.
	    	callername = "g02bc"; ifail = 1;
	    	// The 64-bit call again puts ifail before errbuf_len, while the 32-bit call puts it
	    	// after; cntT and ldcnt sit between ncases and errbuf in both.
	    	if(System.IntPtr.Size == 4)
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 32 bit with error_code sent by reference
	    		G02BCFT32(ref sorder, ref n, ref m, Opt_XT, ref ldx, miss, xmiss, xbar, std, sspT, ref ldssp, rT, ref ldr, out ncases, cntT, ref ldcnt, errbuf, errbuf_len, ref ifail);
	    	}
	    	else
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 64 bit with error_code sent by reference
	    		G02BCFT64(ref sorder, ref n, ref m, Opt_XT, ref ldx, miss, xmiss, xbar, std, sspT, ref ldssp, rT, ref ldr, out ncases, cntT, ref ldcnt, errbuf, ref ifail, errbuf_len);
	    	}
	    	if(ifail != 0)
	    	{
	    		warning_string = "";
	    		message_string = "\n  Message \n";
	    		// Tokenising works as in g02bb, but here token 99994 with ifail 3 reports the cnt
	    		// dimension, and 99993 pairs with ifail 4 rather than 5.
	    		matches = System.Text.RegularExpressions.Regex.Matches(encoding.GetString(errbuf), @"[a-zA-Z0-9---.\+]+");
	    		match_count = matches.Count;
	    		if(ifail == -399)
	    		{
	    			warning_string += string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
	    		}
	    		else if(match_count > 2)
	    		{
	    			// A non-numeric token 1 makes int.Parse throw, which ends in the general catch
	    			// with ifail -9000.
	    			matched_number = matches[1].Value;
	    			int.Parse(matched_number);
	    			if(string.Compare(matched_number,"99994") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array cnt = {0} and m = {1}.\n Constraint: first dimension of array cnt >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99995") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array r = {0} and m = {1}.\n Constraint: first dimension of array r >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99996") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array ssp = {0} and m = {1}.\n Constraint: first dimension of array ssp >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99997") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99998") == 0  && match_count == 4 && ifail == 2)
	    			{
	    				warning_string += string.Format("On entry, m = {0}.\n Constraint: m >= 2.", matches[3].Value);
	    			}
	    			else if(string.Compare(matched_number,"99999") == 0  && match_count == 4 && ifail == 1)
	    			{
	    				warning_string += string.Format("On entry, n = {0}.\n Constraint: n >= 2.", matches[3].Value);
	    			}
	    			else if(string.Compare(matched_number,"99993") == 0  && match_count == 3 && ifail == 4)
	    			{
	    				warning_string += string.Format("After observations with missing values were omitted,\nfewer than two cases remained.");
	    			}
	    		}
	    		// Processing continues after the warning, so ssp, r and cnt are still copied back
	    		// when ifail is nonzero.
	    		PrintManager.Warning(message_string + warning_string + "\n    Call to    " + callername + " returned with ifail = " + ifail + "\n");
	    	}
	    
	    //Copy internal matrix format to external function output format
	    if(ssp.Length != 0 || m != 1)
	    	{
	    		// Each output is checked just before its own copy, in the order ssp, r, cnt; a
	    		// size error in a later array leaves the earlier ones already filled.
	    		if (ssp.GetLength(0) < ldssp) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ssp.GetLength(1) < m) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldssp < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array ssp : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (ssp.GetLength(0)>0 && ssp.GetLength(1)>0)
	    	{
	    		for(i = 0; i < ldssp; i++)
	    		for(int ssp_i1 = 0; ssp_i1 < m; ssp_i1++)
	    		{
	    			ssp[i,ssp_i1] = sspT[ssp_i1,i];
	    		}
	    	}
	    	
	    //Copy internal matrix format to external function output format
	    if(r.Length != 0 || m != 1)
	    	{
	    		if (r.GetLength(0) < ldr) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (r.GetLength(1) < m) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldr < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array r : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (r.GetLength(0)>0 && r.GetLength(1)>0)
	    	{
	    		for(i = 0; i < ldr; i++)
	    		for(int r_i1 = 0; r_i1 < m; r_i1++)
	    		{
	    			r[i,r_i1] = rT[r_i1,i];
	    		}
	    	}
	    //Copy internal matrix format to external function output format
	    if(cnt.Length != 0 || m != 1)
	    	{
	    		// cnt needs at least m rows and m columns; an empty cnt with m = 1 is accepted and
	    		// left untouched.
	    		if (cnt.GetLength(0) < ldcnt) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (cnt.GetLength(1) < m) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldcnt < 0) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array cnt : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (cnt.GetLength(0)>0 && cnt.GetLength(1)>0)
	    	{
	    		// Example: m = 3 copies cntT[2,0] into cnt[0,2].
	    		for(i = 0; i < ldcnt; i++)
	    		for(int cnt_i1 = 0; cnt_i1 < m; cnt_i1++)
	    		{
	    			cnt[i,cnt_i1] = cntT[cnt_i1,i];
	    		}
	    	}
	     	}//end try
	    	catch (SelteRia e)
	    	{
	    	    // A SelteRia from any size check sets ifail to its ErrorNumber; ncases keeps its
	    	    // default 0 if the throw came before the native call.
	    	    ifail = e.ErrorNumber;
	    		callername = "g02bc";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + callername + " returned with ifail " + ifail + "\n");
	    	}
	    	catch(System.Exception e)
	    	{
	    		// -9000 covers every other exception, including null arguments and a failed token
	    		// parse.
	    		ifail = -9000;
	    		callername = "g02bc";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + callername + " returned with ifail -9000, execution failed. ");
	    	}
		}//end g02bc

	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bd']/Delegate/ManagedInterface/*" />
	    ///<include file="Options.xml" path="/Options/Lib/Chapter[@xlink:href='G02']/Function[@name = 'g02bd']/ErrorParam/*" />
	    public static void g02bd
	    ( int n
 ,  int m,  double[,] x, double[] xbar, double[] std, double[,] sspz, double[,] rz, out int ifail
	    )
	    {
            // g02bd has no ncases output and no miss or xmiss arrays, so only ifail needs a
            // default before the try.
            ifail = default(int);

	    	byte[] errbuf;  int errbuf_len;
	    	int sorder;  int ldx;  int ldsspz;  int ldrz;     int i;     
	    	double [,] Opt_XT;
	    
	    	double [,] sspzT;
	    
	    	double [,] rzT;
	    
	    	//Strings for name of object and caller function for error reporting
	    	string callername;
	    	string warning_string, message_string;

	    	System.Text.ASCIIEncoding  encoding = new System.Text.ASCIIEncoding();
	    	System.Text.RegularExpressions.MatchCollection matches;
	    	int match_count;
	    	string matched_number;
	    
	    	//Assigning values to the input variables     
	  		//Allocate memory for error message lengths for code conversion
	    	try
	    	{
	    
	    	errbuf = new byte[200];  errbuf_len = 200;
	    
	    	sorder = 1;
	    
	    
	    	ldx=n;
	    
	    	// sspz and rz are m by m, like ssp and r in the other methods, while x still needs n
	    	// rows.
	    	ldsspz=m;
	    
	    	ldrz=m;
	    
	    
			// Input checks and the transpose into Opt_XT match g02bb: columns of x become rows of
			// the buffer, with ldx = n as the distance between them.
			if(x.Length != 0 || m != 1)
	    	{
	    		if (x.GetLength(0) < ldx) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (x.GetLength(1) < m) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldx < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array x : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	Opt_XT = new double[m, ldx];
	    	if (x.GetLength(0)>0 && x.GetLength(1)>0)              
	    	{
	    		for(int Opt_XT_i = 0; Opt_XT_i < ldx; Opt_XT_i++)
	    		for(int Opt_XT_j = 0; Opt_XT_j < m; Opt_XT_j++)
	    		{
	    			Opt_XT[Opt_XT_j,Opt_XT_i] = x[Opt_XT_i,Opt_XT_j];
	    		}
	    	}
	    	
	    
	    	if (m < 0) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldsspz < 0) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (m < 0) throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    	if (ldrz < 0) throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);
	    		// sspzT and rzT receive the native results in transposed form; the caller sees
	    		// them only through the copies after the call.
	    		sspzT = new double[m,ldsspz];
	    		
	    		rzT = new double[m,ldrz];
	    	// xbar and std are the only vectors here and must hold at least m values each.
	    	if (xbar.Length < m) throw new SelteRia("Invalid dimension for array xbar : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    	if (std.Length < m) throw new SelteRia("Invalid dimension for array std : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    
	    	callername = "g02bd"; ifail = 1;
	    	// Pointer size picks the entry point; the two signatures differ in where errbuf_len
	    	// and ifail appear.
	    	if(System.IntPtr.Size == 4)
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 32 bit with error_code sent by reference
	    		G02BDFT32(ref sorder, ref n, ref m, Opt_XT, ref ldx, xbar, std, sspzT, ref ldsspz, rzT, ref ldrz, errbuf, errbuf_len, ref ifail);
	    	}
	    	else
	    	{
	    		//TalteRia.G02 Option is Managed interface to unmanaged function in 64 bit with error_code sent by reference
	    		G02BDFT64(ref sorder, ref n, ref m, Opt_XT, ref ldx, xbar, std, sspzT, ref ldsspz, rzT, ref ldrz, errbuf, ref ifail, errbuf_len);
	    	}
	    	if(ifail != 0)
	    	{
	    		warning_string = "";
	    		message_string = "\n  Message \n";
	    		// This message table has five entries, for ifail 1, 2 and 3 only; any other
	    		// combination prints just the generic line.
	    		matches = System.Text.RegularExpressions.Regex.Matches(encoding.GetString(errbuf), @"[a-zA-Z0-9---.\+]+");
	    		match_count = matches.Count;
	    		if(ifail == -399)
	    		{
	    			warning_string += string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
	    		}
	    		else if(match_count > 2)
	    		{
	    			// int.Parse only checks that token 1 is numeric; a failure is reported through
	    			// the general catch as -9000.
	    			matched_number = matches[1].Value;
	    			int.Parse(matched_number);
	    			if(string.Compare(matched_number,"99995") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array rz = {0} and m = {1}.\n Constraint: first dimension of array rz >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99996") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array sspz = {0} and m = {1}.\n Constraint: first dimension of array sspz >= m.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99997") == 0  && match_count == 5 && ifail == 3)
	    			{
	    				warning_string += string.Format("On entry, first dimension of array x = {0} and n = {1}.\n Constraint: first dimension of array x >= n.", matches[3].Value,matches[4].Value);
	    			}
	    			else if(string.Compare(matched_number,"99998") == 0  && match_count == 4 && ifail == 2)
	    			{
	    				warning_string += string.Format("On entry, m = {0}.\n Constraint: m >= 2.", matches[3].Value);
	    			}
	    			else if(string.Compare(matched_number,"99999") == 0  && match_count == 4 && ifail == 1)
	    			{
	    				warning_string += string.Format("On entry, n = {0}.\n Constraint: n >= 2.", matches[3].Value);
	    			}
	    		}
	    		// The copies below still run after a failed native call.
	    		PrintManager.Warning(message_string + warning_string + "\n    Call to    " + callername + " returned with ifail = " + ifail + "\n");
	    	}
	    
	    //Copy internal matrix format to external function output format
	    if(sspz.Length != 0 || m != 1)
	    	{
	    		// sspz is checked after the native call; an undersized array throws here, and the
	    		// exception's number replaces the native ifail.
	    		if (sspz.GetLength(0) < ldsspz) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (sspz.GetLength(1) < m) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldsspz < 0) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array sspz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (sspz.GetLength(0)>0 && sspz.GetLength(1)>0)
	    	{
	    		// Example: m = 2 copies sspzT[0,1] into sspz[1,0]; rows and columns past m are not
	    		// touched.
	    		for(i = 0; i < ldsspz; i++)
	    		for(int sspz_i1 = 0; sspz_i1 < m; sspz_i1++)
	    		{
	    			sspz[i,sspz_i1] = sspzT[sspz_i1,i];
	    		}
	    	}
	    	
	    //Copy internal matrix format to external function output format
	    if(rz.Length != 0 || m != 1)
	    	{
	    		// rz is checked only after sspz has been written, so an rz size error still leaves
	    		// sspz filled.
	    		if (rz.GetLength(0) < ldrz) throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (rz.GetLength(1) < m) throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is less than the required value ", SelteRiaType.InvalidDimension);
	    		if (ldrz < 0) throw new SelteRia("Invalid dimension for array rz : Supplied value for the first dimension is negative  ", SelteRiaType.InvalidDimension);
	    		if (m < 0) throw new SelteRia("Invalid dimension for array rz : Supplied value for the second dimension is negative  ", SelteRiaType.InvalidDimension);	    		
	    	}
	    	if (rz.GetLength(0)>0 && rz.GetLength(1)>0)
	    	{
	    		for(i = 0; i < ldrz; i++)
	    		for(int rz_i1 = 0; rz_i1 < m; rz_i1++)
	    		{
	    			rz[i,rz_i1] = rzT[rz_i1,i];
	    		}
	    	}
	     	}//end try
	    	catch (SelteRia e)
	    	{
	    	    // Validation failures end here with ifail taken from ErrorNumber and a warning
	    	    // naming g02bd.
	    	    ifail = e.ErrorNumber;
	    		callername = "g02bd";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n   Call to   " + callername + " returned with ifail " + ifail + "\n");
	    	}
	    	catch(System.Exception e)
	    	{
	    		// Other exceptions, such as a null array, set ifail to -9000 and print the
	    		// exception message.
	    		ifail = -9000;
	    		callername = "g02bd";
	    	    PrintManager.Warning("\n  Message : " + e.Message + "\n    Call to   " + callername + " returned with ifail -9000, execution failed. ");
	    	}
		}//end g02bd
	}
}
