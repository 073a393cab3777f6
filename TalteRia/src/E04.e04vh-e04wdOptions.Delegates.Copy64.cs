using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using TalteRia;
using System.Text;


namespace TalteRia
{
/// <summary>
///  This chapter provides methods concerned with the minimization or maximization
///  of functions.
/// </summary>
	
public static partial class E04
{

// E04.Options classes for Options objects

/// <summary>
///  e04wdOptions is an Options class containing inner variables and methods
///  to set optional arguments for optimization methods.
/// </summary>
public class e04wdOptions           {
    internal int[] iw;
    internal int leniw = 600;
    internal double[] rw;
    internal int lenrw = 600;

    /// <summary>
    /// warning is static and shared by every instance, while mlogger belongs to this instance only.
    /// </summary>
    static PrintManager.MessageLogger warning;
    PrintManager.MessageLogger mlogger;


    /// <summary>
    /// The entry points live in DTW6402DA.dll. If it cannot be loaded at the first call,
    /// DllNotFoundException is thrown. If the named entry point is missing,
    /// EntryPointNotFoundException is thrown.
    /// </summary>
    [DllImport("DTW6402DA.dll", EntryPoint="E04WCFT")]
    static extern void E04WCFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, ref int ifail, long errbuf_len);

    /// <summary>
    /// errbuf is one 200-byte buffer per instance, reused by every native call made through it.
    /// errbuf_len tells the native side how much it may write, so it must not exceed errbuf.Length.
    /// </summary>
    byte[] errbuf = new byte[200];
    long errbuf_len = 200;

/// <summary>
///  Constructor to create an Options object that sets up the defaults.
/// </summary>
public e04wdOptions()
{
    // Because warning is static, constructing any instance resets the shared warning handler for
    // all existing instances too. Set Warning after construction, not before it.
    warning = PrintManager.Warning;
    mlogger = PrintManager.Message;
    int virtualstack_iuser_dimindex_0 = leniw;
    // The arrays are sized from leniw and lenrw before the native call. With the defaults this is
    // 600 ints (2400 bytes) and 600 doubles (4800 bytes). The error text below states a constraint
    // of at least 600 for both.
    iw = new int[virtualstack_iuser_dimindex_0];
    int virtualstack_ruser_dimindex_0 = lenrw;
    rw = new double[virtualstack_ruser_dimindex_0];

    int ifail = 1;
    int length_of_ifail_string = "E04WCF".Length;
    int length_of_nextfunc_string = "E04WDF".Length;

    // iw and rw are blittable arrays, so the marshaller passes their memory in place, and what the
    // native routine writes into them stays in this instance. Every Set call passes these same two
    // arrays, so the option state lives only here. leniw and lenrw go by ref, so the native side
    // can write to them after the arrays were sized from them.
    E04WCFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, iw, ref leniw, rw, ref lenrw, errbuf, ref ifail, errbuf_len);
            
    string ifail_string = "";
    string method_stack_string = "E04WCF" ;
    // The licence code -399 is tested before the general nonzero case. That way it gets its own
    // text and errbuf is never parsed for it.
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        // Failures never throw here. The constructor returns normally with iw and rw as allocated,
        // and the only signal is the call to Warning.
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        // GetString decodes all 200 bytes, and NUL padding falls outside the regex class, so it
        // only separates tokens. In the class, "---" is a range from '-' to '-', so tokens are
        // runs of letters, digits, '-', '.' and '+'. For example, "x = -1.5e+3," gives the tokens
        // "x" and "-1.5e+3".
        int number_of_tokens = tokens.Count;
        // Only tokens[2] is read at this level, so more than three tokens are required. tokens[4]
        // is read only in branches that need exactly five tokens, which keeps the index in range.
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            // tokens[2] must be an integer in text form. Otherwise int.Parse throws
            // FormatException or OverflowException out of the constructor, and no warning is sent.
            int errortype2 = int.Parse(errortype);
            // The error type is compared as text, so it must be exactly "1001". Any other type
            // with five tokens and ifail 1 takes the lenrw text.
            if (errortype == "1001" && number_of_tokens == 5 && ifail == 1) {
                ifail_string = string.Format("On entry, leniw = . Constraint: leniw >= 600.", tokens[4].Value);
            }
            else if (number_of_tokens == 5 && ifail == 1) {
                ifail_string = string.Format("On entry, lenrw = . Constraint: lenrw >= 600.", tokens[4].Value);
           }
        } //  end of check on token
        // When no branch matched, ifail_string is empty, yet the message still carries the routine
        // name and the ifail value.
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of constructor

/// <summary>
/// Message is read at every native call and passed as print_rec, so a new handler takes effect from
/// the next call on.
/// </summary>
public PrintManager.MessageLogger Message {
    get { return mlogger;}
    set { mlogger = value; }
}


/// <summary>
/// The setter writes the static warning field. A handler set here therefore applies to every
/// e04wdOptions instance at once. The next constructor call puts PrintManager.Warning back.
/// </summary>
public PrintManager.MessageLogger Warning {
    get { return warning; }
    set { warning = value; }
}

[DllImport("DTW6402DA.dll", EntryPoint="E04WFFT")]
static extern void E04WFFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long errbuf_len);

/// <summary>
///  Sets optional argument values for optimization methods using a character string.
/// </summary>
public void Set(string dnstring)    {

    // ifail is passed by ref and read back as the result. 0 means success and -399 is the licence
    // failure. The positive values handled below select the message text.
    int ifail = 1;
    long length_of_dnstring = dnstring.Length;
    // A null dnstring throws NullReferenceException at dnstring.Length before any native call. The
    // byte buffer is exactly dnstring.Length long. That length goes again in the trailing
    // dnstring_len argument, next to errbuf_len for errbuf.
    E04WFFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), iw, rw, errbuf, ref ifail, length_of_dnstring, errbuf_len);
    string ifail_string = "";
    string method_stack_string = "E04WFF" ;
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        int number_of_tokens = tokens.Count;
        // As in the constructor, tokens[4] is reached only with exactly five tokens, so no index
        // can run past the collection.
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            // A tokens[2] that is not an integer makes int.Parse throw, so Set leaves by exception
            // instead of through Warning.
            int errortype2 = int.Parse(errortype);
            if (number_of_tokens == 4 && ifail == 1) {
                ifail_string = string.Format("Initialization method has not been called.");
            }
            else if (number_of_tokens == 5 && ifail == 2) {
                ifail_string = string.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  .", tokens[4].Value);
           }
        } //  end of check on token
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of method Set


[DllImport("DTW6402DA.dll", EntryPoint="E04WGFT")]
static extern void E04WGFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, ref int ivalue, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long errbuf_len);

/// <summary>
///  Sets optional argument values for optimization methods using a character string and an int value.
/// </summary>
public void Set(string dnstring, int ivalue)    {

    int ifail = 1;
    long length_of_dnstring = dnstring.Length;
    // ivalue is passed by ref, but it is this method's own copy. Anything the native routine
    // writes there never reaches the caller.
    E04WGFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref ivalue, iw, rw, errbuf, ref ifail, length_of_dnstring, errbuf_len);
    string ifail_string = "";
    string method_stack_string = "E04WGF" ;
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        int number_of_tokens = tokens.Count;
        // tokens[4] and tokens[5] are read only when there are exactly six tokens, so both indexes
        // stay in range.
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            int errortype2 = int.Parse(errortype);
            if (number_of_tokens == 4 && ifail == 1) {
                ifail_string = string.Format("Initialization method has not been called.");
            }
            else if (number_of_tokens == 6 && ifail == 2) {
                ifail_string = string.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  and ivalue = .", tokens[4].Value, tokens[5].Value);
           }
        } //  end of check on token
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of method Set


[DllImport("DTW6402DA.dll", EntryPoint="E04WHFT")]
static extern void E04WHFT(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, byte[] dnstring, ref double rvalue, int[] iw, double[] rw, byte[] errbuf, ref int ifail, long dnstring_len, long errbuf_len);

/// <summary>
///  Sets optional argument values for optimization methods using a character string and a double value.
/// </summary>
public void Set(string dnstring, double rvalue)    {

    int ifail = 1;
    long length_of_dnstring = dnstring.Length;
    // rvalue is the method's own copy, so a value the native routine writes back through ref is
    // not seen by the caller.
    E04WHFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref rvalue, iw, rw, errbuf, ref ifail, length_of_dnstring, errbuf_len);
    string ifail_string = "";
    string method_stack_string = "E04WHF" ;
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        int number_of_tokens = tokens.Count;
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            int errortype2 = int.Parse(errortype);
            if (number_of_tokens == 4 && ifail == 1) {
                ifail_string = string.Format("Initialization method has not been called.");
            }
            else if (number_of_tokens == 6 && ifail == 2) {
                ifail_string = string.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  andrvalue = {1}.", tokens[4].Value, tokens[5].Value);
           }
        } //  end of check on token
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of method Set

/// <summary>
///  Sets optional argument values for optimization methods using a DataReader object for a file.
/// </summary>
public void Set(DataReader sr)    {

    // Both patterns are anchored at line start, allow leading whitespace and are case sensitive.
    // They match a prefix only, so "Beginning" opens the block and "Endpoint" or "* note" closes
    // it.
    Regex reBegin = new Regex(@"^\s*Begin");
    Regex reEnd   = new Regex(@"^\s*(\*|End)");

    // Every line before the first one matching reBegin is skipped. A null line reaching IsMatch
    // throws ArgumentNullException, so the reader must yield a Begin line before it returns null.
    // An empty reader fails the same way on its first line.
    string line = sr.ReadLine();
    if ( ! reBegin.IsMatch(line) )    {
        line = sr.ReadLine();
        while ( ! reBegin.IsMatch(line) ) { line = sr.ReadLine(); }
    }

    // The Begin line itself is never passed to Set.
    line = sr.ReadLine();
    // The loop stops at a null line or at one matching reEnd. That line is not passed to Set, and
    // nothing after it is read. Each line, option name and value together, goes whole to the text
    // overload Set(string). That overload reports a rejected line through Warning and returns, so
    // the lines after it are still applied.
    while ( line != null && ! reEnd.IsMatch(line) )   { Set(line);   line = sr.ReadLine(); }
} //  end of Set

}  //  end of e04wdOptions class

/// <summary>
///  e04vhOptions is an Options class containing inner variables and methods
///  to set optional arguments for optimization methods.
/// </summary>
public partial class e04vhOptions           {

public PrintManager.MessageLogger Message {
    get { return mlogger;}
    set { mlogger = value; }
}


public PrintManager.MessageLogger Warning {
    get { return warning; }
    set { warning = value; }
}

/// <summary>
///  Sets optional argument values for optimization methods using a character string and an int value.
/// </summary>
public void Set(string dnstring, int ivalue)    {

    int ifail = 1;
    long length_of_dnstring = dnstring.Length;
    // This passes the current Message handler and this instance's cw, iw and rw, so the option
    // acts on this instance's workspace. cw_element_len travels with the other trailing length
    // arguments. ivalue is a local copy, so a value written back through ref does not reach the
    // caller.
    E04VMFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref ivalue, cw, iw, rw, errbuf, ref ifail, length_of_dnstring, cw_element_len, errbuf_len);
    string ifail_string = "";
    string method_stack_string = "E04VMF" ;
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        int number_of_tokens = tokens.Count;
        // tokens[4] and tokens[5] are read only when there are exactly six tokens, so both indexes
        // stay in range.
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            int errortype2 = int.Parse(errortype);
            if (number_of_tokens == 4 && ifail == 1) {
                ifail_string = string.Format("Initialization method has not been called.");
            }
            else if (number_of_tokens == 6 && ifail == 2) {
                ifail_string = string.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  and ivalue = .", tokens[4].Value, tokens[5].Value);
           }
        } //  end of check on token
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of method Set

/// <summary>
///  Sets optional argument values for optimization methods using a character string and a double value.
/// </summary>
public void Set(string dnstring, double rvalue)    {

    int ifail = 1;
    long length_of_dnstring = dnstring.Length;
    // rvalue is a local copy, so a value written back through ref does not reach the caller. The
    // workspace passed is this instance's own.
    E04VNFT(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT, MelraFen.GetByteArrayFromString(dnstring, dnstring.Length, new byte[dnstring.Length]), ref rvalue, cw, iw, rw, errbuf, ref ifail, length_of_dnstring, cw_element_len, errbuf_len);
    string ifail_string = "";
    string method_stack_string = "E04VNF" ;
    if (ifail == -399) {
        ifail_string = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
    }
    if (ifail != 0)    { // Is there an Error??
            // Let's get the errbuf info,,,
        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();

            //Convert byte array to string
        string err_string = encoding.GetString(errbuf);
            //Split by any non-alphanumeric character
        MatchCollection tokens = Regex.Matches(err_string, @"[a-zA-Z0-9---.\+]+");
        ifail_string = "";
        int number_of_tokens = tokens.Count;
        if (number_of_tokens > 3 ) {
            string errortype = tokens[2].Value;
            int errortype2 = int.Parse(errortype);
            if (number_of_tokens == 4 && ifail == 1) {
                ifail_string = string.Format("Initialization method has not been called.");
            }
            else if (number_of_tokens == 6 && ifail == 2) {
                ifail_string = string.Format("The supplied option is invalid.Check that the keywords are neither ambiguous nor misspelt.The option string is  andrvalue = {1}.", tokens[4].Value, tokens[5].Value);
           }
        } //  end of check on token
        PrintManager.MessageLogger msgfunc = Warning;
        msgfunc("\n  Message \n" + ifail_string + "\n   routine  " + method_stack_string + " returned with ifail = " + ifail + "\n");
        return;
  } //  end of ifail != 0 checks
} //  end of method Set

/// <summary>
///  Sets optional argument values for optimization methods using a DataReader object for a file.
/// </summary>
public void Set(DataReader sr)    {

    // These are the same Begin and End rules as in e04wdOptions. The patterns are anchored, case
    // sensitive, match a prefix only and allow leading whitespace.
    Regex reBegin = new Regex(@"^\s*Begin");
    Regex reEnd   = new Regex(@"^\s*(\*|End)");

    // Lines before the first Begin line are skipped. A null line reaching IsMatch throws
    // ArgumentNullException.
    string line = sr.ReadLine();
    if ( ! reBegin.IsMatch(line) )    {
        line = sr.ReadLine();
        while ( ! reBegin.IsMatch(line) ) { line = sr.ReadLine(); }
    }

    // Neither the Begin line nor the line that ends the loop is passed to Set.
    line = sr.ReadLine();
    while ( line != null && ! reEnd.IsMatch(line) )   { Set(line);   line = sr.ReadLine(); }
} //  end of Set

}  //  end of class e04vhOptions

// E04 Delegates and Handlers

    delegate void E04JC_MONFUNH(E04JC_MONFUN monfun, ref int n, ref int nf, IntPtr x_ptr, ref double f, ref double rho, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform);
/// <summary>
///  E04JC_MONFUN is called by E04.E04JC optionally after each iteration and may be used to monitor the state of the function being optimized.
/// </summary>
public delegate void E04JC_MONFUN(int n, int nf, double[] x, double f, double rho, out int inform );



    /// <summary>
    /// Each internal delegate whose name ends in H takes the public callback as its first argument,
    /// followed by raw pointers and ref sizes. The public delegate below it gets managed arrays and
    /// plain values instead. Keep the two parameter lists in step when either one changes.
    /// </summary>
    delegate void E04JC_OBJFUNH(E04JC_OBJFUN objfun, ref int n, IntPtr x_ptr, out double f, IntPtr iuser_ptr, IntPtr ruser_ptr, out int inform);
/// <summary>
///  E04JC_OBJFUN must calculate the value of the objective function F(x) at a specified point x.
/// </summary>
public delegate void E04JC_OBJFUN(int n, double[] x, out double f, out int inform );



    delegate void E04CB_MONITH(E04CB_MONIT monit, ref double fmin, ref double fmax, IntPtr sim_transpose_ptr, ref int n, ref int ncall, ref double serror, ref double vratio, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04CB_MONIT is called by E04.E04CB optionally after each iteration and may be used to monitor the state of the function being optimized.
/// </summary>
public delegate void E04CB_MONIT(double fmin, double fmax, double[,] sim, int n, int ncall, double serror, double vratio );



    delegate void E04CB_FUNCTH(E04CB_FUNCT funct, ref int n, IntPtr xc_ptr, out double fc, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04CB_FUNCT must calculate the value of the objective function F(x) at a specified point x.
/// </summary>
public delegate void E04CB_FUNCT(int n, double[] xc, out double fc );



    delegate void E04JY_FNCT1H(E04JY_FUNCT1 funct1, ref int n, IntPtr xc_ptr, out double fc, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04JY_FUNCT1 computes the value of the objective function F at x.
/// </summary>
public delegate void E04JY_FUNCT1(int n, double[] xc, out double fc );



    delegate void E04KY_FNCT2H(E04KY_FUNCT2 funct2, ref int n, IntPtr xc_ptr, out double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04KY_FUNCT2 computes the value of the objective function F at x.
/// </summary>
public delegate void E04KY_FUNCT2(int n, double[] xc, out double fc, double[] gc );



    delegate void E04KZ_FNCT2H(E04KZ_FUNCT2 funct2, ref int n, IntPtr xc_ptr, out double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04KZ_FUNCT2 computes the value of the objective function F at x.
/// </summary>
public delegate void E04KZ_FUNCT2(int n, double[] xc, out double fc, double[] gc );



    /// <summary>
    /// E04AB and E04BB work on a single scalar x, so xc comes by ref and not as a pointer with a
    /// length.
    /// </summary>
    delegate void E04AB_FUNCTH(E04AB_FUNCT funct, ref double xc, out double fc, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04AB_FUNCT must calculate the value of the objective function F(x) at a specified point x.
/// </summary>
public delegate void E04AB_FUNCT(double xc, out double fc );



    delegate void E04BB_FUNCTH(E04BB_FUNCT funct, ref double xc, out double fc, out double gc, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04BB_FUNCT must calculate the value of the objective function F(x) and its first derivative F'(x) at a specified point x.
/// </summary>
public delegate void E04BB_FUNCT(double xc, out double fc, out double gc );



    delegate void E04FY_LSFN1H(E04FY_LSFUN1 lsfun1, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04FY_LSFUN1 must calculate the vector of values fi(x).
/// </summary>
public delegate void E04FY_LSFUN1(int m, int n, double[] xc, double[] fvec );



    delegate void E04GY_LSFN2H(E04GY_LSFUN2 lsfun2, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04GY_LSFUN2 must calculate the vector of values fi(x) and the Jacobian matrix of first derivatives evaluated at a specified point x.
/// </summary>
public delegate void E04GY_LSFUN2(int m, int n, double[] xc, double[] fvec, double[,] fjac );



    delegate void E04GZ_LSFN2H(E04GZ_LSFUN2 lsfun2, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04GZ_LSFUN2 must calculate the vector of values fi(x) and the Jacobian matrix of first derivatives evaluated at a specified point x.
/// </summary>
public delegate void E04GZ_LSFUN2(int m, int n, double[] xc, double[] fvec, double[,] fjac );



    delegate void E04HY_LSFN2H(E04HY_LSFUN2 lsfun2, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HY_LSFUN2 must calculate the vector of values fi(x) and the Jacobian matrix of first derivatives evaluated at a specified point x.
/// </summary>
public delegate void E04HY_LSFUN2(int m, int n, double[] xc, double[] fvec, double[,] fjac );



    /// <summary>
    /// mode is ref in E04DG_OBJFUN, so the callback can write a value back through it. objf is out
    /// and must be assigned on every path through the callback.
    /// </summary>
    delegate void E04DG_OBJFNH(E04DG_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, out double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04DG_OBJFUN must calculate the value of the objective function, F(x), and, if mode=2, its gradient evaluated at a specified point, x.
/// </summary>
public delegate void E04DG_OBJFUN(ref int mode, int n, double[] x, out double objf, double[] objgrd, int nstate );



    /// <summary>
    /// E04FC_LSQFUN exposes only iflag, m, n, xc and fvec. The dum, iw and w pointers and the user
    /// pointers stay on the handler side.
    /// </summary>
    delegate void E04FC_LSQFNH(E04FC_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr dum_ptr, ref int ldum, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04FC_LSQFUN must calculate the vector of values fi(x) at a specified point x.
/// </summary>
public delegate void E04FC_LSQFUN(ref int iflag, int m, int n, double[] xc, double[] fvec );



    delegate void E04FC_LSQMNH(E04FC_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr s_ptr, ref int igrade, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04FC_LSQMON is called by E04.E04FC after every iternr iterations, where iternr is an optional input value (default value is 1) and may be used to print details of the intermediate solution.
/// </summary>
public delegate void E04FC_LSQMON(int m, int n, double[] xc, double[] fvec, double[,] fjac, double[] s, int igrade, int niter, int nf );



    delegate void E04GD_LSQFNH(E04GD_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04GD_LSQFUN must calculate the vector of values fi(x) and the Jacobian matrix of first derivatives evaluated at a specified point x.
/// </summary>
public delegate void E04GD_LSQFUN(ref int iflag, int m, int n, double[] xc, double[] fvec, double[,] fjac );



    delegate void E04GD_LSQMNH(E04GD_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr s_ptr, ref int igrade, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04GD_LSQMON is called by E04.E04GD after every iternr iterations, where iternr is an optional input value (default value is 1) and may be used to print details of the intermediate solution.
/// </summary>
public delegate void E04GD_LSQMON(int m, int n, double[] xc, double[] fvec, double[,] fjac, double[] s, int igrade, int niter, int nf );



    delegate void E04HC_FUNCTH(E04HC_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HC_FUNCT computes the value of F at x and the gradient of F at x if iflag=2.
/// </summary>
public delegate void E04HC_FUNCT(ref int iflag, int n, double[] xc, ref double fc, double[] gc );



    delegate void E04LB_FUNCTH(E04LB_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04LB_FUNCT computes the value of F(x) and the gradient of F(x) if iflag = 2.
/// </summary>
public delegate void E04LB_FUNCT(ref int iflag, int n, double[] xc, ref double fc, double[] gc );



    delegate void E04LB_HH(E04LB_H h, ref int iflag, ref int n, IntPtr xc_ptr, IntPtr fhesl_ptr, ref int lh, IntPtr fhesd_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04LB_H computes the elements of the sub-diagonal and diagonal parts of the matrix of second derivatives of F(x) at a specified point x.
/// </summary>
public delegate void E04LB_H(ref int iflag, int n, double[] xc, double[] fhesl, double[] fhesd );



    delegate void E04HD_FUNCTH(E04HD_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, int iw, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HD_FUNCT computes the value of F(x) and the gradient of F(x) if iflag = 2.
/// </summary>
public delegate void E04HD_FUNCT(ref int iflag, int n, double[] xc, ref double fc, double[] gc );



    delegate void E04HD_HH(E04HD_H h, ref int iflag, ref int n, IntPtr xc_ptr, IntPtr fhesl_ptr, ref int lh, IntPtr fhesd_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HD_H computes the elements of the sub-diagonal part of the matrix H of second derivatives of f(x) at a specified point x and stores them as the columns of a skyline matrix.
/// </summary>
public delegate void E04HD_H(ref int iflag, int n, double[] xc, double[] fhesl, double[] fhesd );



    delegate void E04HE_LSQFNH(E04HE_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HE_LSQFUN must calculate the vector of values fi(x) and the Jacobian matrix of first derivatives evaluated at a specified point x.
/// </summary>
public delegate void E04HE_LSQFUN(ref int iflag, int m, int n, double[] xc, double[] fvec, double[,] fjac );



    delegate void E04HE_LSQHSH(E04HE_LSQHES lsqhes, ref int iflag, ref int m, ref int n, IntPtr fvec_ptr, IntPtr xc_ptr, IntPtr b_ptr, ref int lb, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HE_LSQHES forms the second-order term Q(x) of the Hessian matrix H of f(x).
/// </summary>
public delegate void E04HE_LSQHES(ref int iflag, int m, int n, double[] fvec, double[] xc, double[] b );



    delegate void E04HE_LSQMNH(E04HE_LSQMON lsqmon, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr s_ptr, ref int igrade, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HE_LSQMON is called by E04.E04HE after every iternr iterations, where iternr is an optional input value (default value is 1) and may be used to print details of the intermediate solution.
/// </summary>
public delegate void E04HE_LSQMON(int m, int n, double[] xc, double[] fvec, double[,] fjac, double[] s, int igrade, int niter, int nf );



    delegate void E04HY_LSHS2H(E04HY_LSHES2 lshes2, ref int m, ref int n, IntPtr fvec_ptr, IntPtr xc_ptr, IntPtr b_ptr, ref int lb, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04HY_LSHES2 is called by E04.E04HY almost every iteration and must calculate the Hessian matrix of second derivatives of fi(x) for some subset of the residuals fi(x), i = 1,2,..,m, evaluated at a specified point x.
/// </summary>
public delegate void E04HY_LSHES2(int m, int n, double[] fvec, double[] xc, double[] b );



    delegate void E04KD_FUNCTH(E04KD_FUNCT funct, ref int iflag, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04KD_FUNCT computes the value of the objective function F(x) at x and its gradient at x if iflag = 2.
/// </summary>
public delegate void E04KD_FUNCT(ref int iflag, int n, double[] xc, ref double fc, double[] gc );



    /// <summary>
    /// posdef_boolean_int is the integer form that the handler receives for the bool posdef in
    /// E04KD_MONIT.
    /// </summary>
    delegate void E04KD_MONITH(E04KD_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr istate_ptr, ref double gpjnrm, ref double cond, ref int posdef_boolean_int, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04KD_MONIT is called by E04.E04KD after each iteration and may be used to monitor the performance of the iterative sequence.
/// </summary>
public delegate void E04KD_MONIT(int n, double[] xc, double fc, double[] gc, int[] istate, double gpjnrm, double cond, bool posdef, int niter, int nf );



    /// <summary>
    /// The same integer-to-bool pairing applies to posdef in E04LB_MONIT.
    /// </summary>
    delegate void E04LB_MONITH(E04LB_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH print_rech, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr istate_ptr, ref double gpjnrm, ref double cond, ref int posdef_boolean_int, ref int niter, ref int nf, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04LB_MONIT is called by E04.E04LB after each iteration and may be used to monitor the performance of the iterative sequence.
/// </summary>
public delegate void E04LB_MONIT(int n, double[] xc, double fc, double[] gc, int[] istate, double gpjnrm, double cond, bool posdef, int niter, int nf );



    delegate void E04LY_FNCT2H(E04LY_FUNCT2 funct2, ref int n, IntPtr xc_ptr, ref double fc, IntPtr gc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04LY_FUNCT2 computes the value of the objective function F(x) and the gradient of F(x).
/// </summary>
public delegate void E04LY_FUNCT2(int n, double[] xc, ref double fc, double[] gc );



    delegate void E04LY_HESS2H(E04LY_HESS2 hess2, ref int n, IntPtr xc_ptr, IntPtr heslc_ptr, ref int lh, IntPtr hesdc_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04LY_HESS2 must compute the Hessian matrix of the objective function.
/// </summary>
public delegate void E04LY_HESS2(int n, double[] xc, double[] heslc, double[] hesdc );



    /// <summary>
    /// cuser_element_len comes after every other argument, in the same trailing position the
    /// DllImport declarations use for buffer lengths.
    /// </summary>
    delegate void E04NQ_QPHXH(E04NQ_QPHX qphx, ref int ncolh, IntPtr x_ptr, IntPtr hx_ptr, ref int nstate, IntPtr cuser_ptr, ref int lencu, IntPtr iuser_ptr, ref int leniu, IntPtr ruser_ptr, ref int lenru, long cuser_element_len);
/// <summary>
///  E04NQ_QPHX computes the product of the Hessian matrix with a vector x.
/// </summary>
public delegate void E04NQ_QPHX(int ncolh, double[] x, double[] hx, int nstate );



    /// <summary>
    /// objf is ref here and not out, so the callback receives the current value and need not assign
    /// it.
    /// </summary>
    delegate void E04UC_OBJFNH(E04UC_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04UC_OBJFUN must calculate the value of the objective function F(x) and maybe its gradient evaluated at a specified point x.
/// </summary>
public delegate void E04UC_OBJFUN(ref int mode, int n, double[] x, ref double objf, double[] objgrd, int nstate );



    delegate void E04UC_CONFNH(E04UC_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcj, IntPtr needc_ptr, IntPtr x_ptr, IntPtr c_ptr, IntPtr cjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04UC_CONFUN must calculate the vector of nonlinear constraint functions ci(x) for i=1,2,..,m, if mode=0 or 2, and/or the Jacobian matrix of first derivatives if mode=1 or 2, evaluated at a specified point x.
/// </summary>
public delegate void E04UC_CONFUN(ref int mode, int ncnln, int n, int[] needc, double[] x, double[] c, double[,] cjac, int nstate );



    delegate void E04NK_QPHXH(E04NK_QPHX qphx, ref int nstate, ref int ncolh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr);
/// <summary>
///  E04NK_QPHX computes the product of the Hessian matrix with a vector x.
/// </summary>
public delegate void E04NK_QPHX(int nstate, int ncolh, double[] x, double[] hx );



    /// <summary>
    /// Unlike the other callbacks, the public E04NF_QPHESS also takes an e04nfOptions object, while
    /// the handler receives iwsav_ptr.
    /// </summary>
    delegate void E04NF_QPHESH(E04NF_QPHESS qphess, ref int n, ref int jthcol, IntPtr h_transpose_ptr, ref int ldh, IntPtr x_ptr, IntPtr hx_ptr, IntPtr iuser_ptr, IntPtr ruser_ptr, IntPtr iwsav_ptr);
/// <summary>
///  E04NF_QPHESS must calculate all the elements of the jth column of the Hessian matrix of the objective function F(x).
/// </summary>
public delegate void E04NF_QPHESS(int n, int jthcol, double[,] h, double[] x, double[] hx, e04nfOptions options);
}
}
