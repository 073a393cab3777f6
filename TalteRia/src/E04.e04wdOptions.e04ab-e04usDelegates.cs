using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;


namespace TalteRia

{
 public static partial class E04
{



/// <summary>
/// E04WAF Initializes all optional parameters of <strong>E04</strong> to their default values.
/// </summary>
public class e04wdOptions
    {

internal int[] iw;
internal double[] rw;
internal int leniw = 600;
internal int lenrw = 600;


private byte[] errbuf=new byte[200];

private int errbuf_len=200;

        private PrintManager.MessageLogger mlogger;
        private static PrintManager.MessageLogger warning;


    /// <summary>
    /// The 32-bit and 64-bit entry points take the same arguments in a different order. The 32-bit
    /// form passes each byte buffer's length as an int right after the buffer. The 64-bit form
    /// passes every such length as a trailing Int64 after ifail. Each pair must keep exactly this
    /// order, or the native side reads lengths from the wrong slots.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "E04WCFT")]
        extern static void E04WCFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// In the 64-bit form errbuf_len comes last, after ifail, and is widened to Int64.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WCFT")]
        extern static void E04WCFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, int[] iw, ref int leniw, double[] rw, ref int lenrw, byte[] errbuf, ref int ifail, Int64 errbuf_len);
    [DllImport("DTW3A02DA.dll", EntryPoint = "E04WFFT")]
        extern static void E04WFFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);
        /// <summary>
        /// In the 64-bit form both string lengths trail after ifail, option string length first,
        /// then errbuf_len.
        /// </summary>
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WFFT")]
        extern static void E04WFFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 errbuf_len);
    [DllImport("DTW3A02DA.dll", EntryPoint = "E04WGFT")]
        extern static void E04WGFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, ref int ivalue, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WGFT")]
        extern static void E04WGFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, ref int ivalue, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 errbuf_len);
    [DllImport("DTW3A02DA.dll", EntryPoint = "E04WHFT")]
        extern static void E04WHFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] dnstring, int dnstring_len, ref double rvalue, int[] iw, double[] rw, byte[] errbuf, int errbuf_len, ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint = "E04WHFT")]
        extern static void E04WHFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] dnstring, ref double rvalue, int[] iw, double[] rw, byte[] errbuf, ref int ifail, Int64 dnstring_len, Int64 errbuf_len);
    
    
/// <summary>
/// E04WAF Initializes all optional parameters of <strong>E04</strong> to their default values. 
/// </summary>
public e04wdOptions()
 { 
    // warning is static, so each new options object resets the warning sink for every instance to
    // PrintManager.Warning. A Warning set earlier on another instance is replaced here.
    warning = PrintManager.Warning;
      mlogger = PrintManager.Message;
     // The arrays are sized from leniw and lenrw before the native call, which receives both
     // lengths by ref alongside the arrays.
     iw = new int[leniw];
     rw = new double[lenrw];
     // ifail goes in with value 1 and comes back with the native status. 0 means success, and any
     // other value leads to a warning below.
     int ifail=1;
     // IntPtr.Size picks the native library that matches the process bitness: 4 bytes selects the
     // 32-bit DLL, anything else the 64-bit one.
     if (IntPtr.Size == 4)
           E04WCFT32(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,iw,ref leniw,rw,ref lenrw,errbuf,errbuf_len,ref ifail);
     else
           E04WCFT64(Message, PrintManager.PRINT_RECH_DELEGATE_OBJECT64, iw, ref leniw, rw, ref lenrw, errbuf, ref ifail, errbuf_len);
       string message="";
       string routinename="E04WCF";
      // -399 is handled before errbuf is read and returns at once, so the error buffer is never
      // parsed for this status.
      if(ifail==-399) { // ifail == -399
                                message="Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                   warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
             return;
                    } 
      // On any other nonzero status the native text in errbuf is split into tokens, and the token
      // count selects the message. If there are 3 or fewer tokens the message stays empty, and the
      // warning then shows only the routine name and ifail.
      if(ifail!=0) {
       ASCIIEncoding encoding = new ASCIIEncoding();
       // errbuf is a fixed 200-byte buffer, and all of it is decoded, including any trailing bytes
       // the native call left unwritten.
       string template= encoding.GetString(errbuf);
  
       // The character class takes runs of letters, digits, '-', '.' and '+'. Spaces and other
       // punctuation separate tokens.
       MatchCollection matchcoll=Regex.Matches(template, "[a-zA-Z0-9---.\\+]+");
       message="";
       int leng= matchcoll.Count;
        if(leng>3){
           // The third token is parsed as an integer. If that token is not numeric, Int32.Parse
           // throws here and no warning is issued.
           string temp= matchcoll[2].Value;
                int val= Int32.Parse(temp);
         // Which length is reported depends on the third token being "1001", with exactly 5 tokens
         // and ifail 1. Any other 5-token ifail 1 result falls to the lenrw message.
         if(temp=="1001"&& leng==5&& ifail==1){
          message =string.Format("On entry, leniw = . Constraint: leniw >= 600.",matchcoll[4].Value );
            }  
         else if(leng==5&& ifail==1){
              message =string.Format("On entry, lenrw = . Constraint: lenrw >= 600.",matchcoll[4].Value );
            }  
    
        }
    
     // The warning is raised for every nonzero ifail, even when no specific message was matched.
     warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
}        
        }
        

/// <summary>
/// E04WBF Sets individual optional parameters for <strong>E04</strong> using a character string.
/// </summary>
/// <param name="dnstring">A  single comment or option.</param>
public void Set(string dnstring)
    {
        // ifail is set to 1 before the call and holds the native status afterwards. The error
        // handling below branches on it.
        int ifail=1;
        // The length is the .NET character count, and the byte array is also allocated with that
        // many bytes. This equals the byte count only when every character fits in one byte.
        int option_string_length= dnstring.Length;
        if (IntPtr.Size == 4)

 E04WFFT32(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),option_string_length,iw,rw,errbuf,errbuf_len,ref ifail);
    else
   E04WFFT64(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),iw,rw,errbuf,ref ifail,option_string_length,errbuf_len);

       string message="";
       string routinename="E04WFF";
      // -399 returns before errbuf is parsed.
      if(ifail==-399) { // ifail == -399
                                message="Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                   warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
             return;
                    } 
      if(ifail!=0) {
       ASCIIEncoding encoding = new ASCIIEncoding();
       string template= encoding.GetString(errbuf);

       MatchCollection matchcoll=Regex.Matches(template, "[a-zA-Z0-9---.\\+]+");
       message="";
       int leng= matchcoll.Count;
        // The token count tells the failure kinds apart. 4 tokens with ifail 1 gives the
        // initialisation message. 5 tokens with ifail 2 gives the invalid-option message. Any
        // other combination leaves the message empty.
        if(leng>3){
           // The third token must parse as an integer, or Int32.Parse throws before the warning is
           // raised.
           string temp= matchcoll[2].Value;
                int val= Int32.Parse(temp);
         if(leng==4&& ifail==1){
          message =string.Format("Initialization method has not been called.");
            }  
         else if(leng==5&& ifail==2){
              message =string.Format("The supplied option is invalid."+
                                      "Check that the keywords are neither ambiguous nor misspelt."+
                                      "The option string is  .",
                                       matchcoll[4].Value );
            }  
    
        }
    
     warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
}
        }
        

/// <summary>
/// E04WBF Sets individual optional parameters for <strong>E04</strong> using a character string.
/// </summary>
/// <param name="dnstring">A  single comment or option.</param>
/// <param name="ivalue">The value of an optional parameter with keyword <em>keyword</em>(where appropriate).</param>
public void Set(string dnstring, int ivalue)
    {
        // ifail is set to 1 before the call and is overwritten with the native status.
        int ifail=1;
        // The length is the character count of dnstring. The byte buffer passed with it has the
        // same size.
        int option_string_length= dnstring.Length;
        if (IntPtr.Size == 4)

          E04WGFT32(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),option_string_length,ref ivalue,iw,rw,errbuf,errbuf_len,ref ifail);
    else
            E04WGFT64(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),ref ivalue,iw,rw,errbuf,ref ifail,option_string_length,errbuf_len);

       string message="";
       string routinename="E04WGF";
      if(ifail==-399) { // ifail == -399
                                message="Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                   warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
             return;
                    } 
      if(ifail!=0) {
       ASCIIEncoding encoding = new ASCIIEncoding();
       string template= encoding.GetString(errbuf);

       MatchCollection matchcoll=Regex.Matches(template, "[a-zA-Z0-9---.\\+]+");
       message="";
       int leng= matchcoll.Count;
        // The invalid-option case here expects 6 tokens, one more than the string-only overload,
        // because the integer value also appears in the native text.
        if(leng>3){
           string temp= matchcoll[2].Value;
                int val= Int32.Parse(temp);
         // 4 tokens with ifail 1 means the initialisation message. Any other count or status
         // leaves the message empty.
         if(leng==4&& ifail==1){
          message =string.Format("Initialization method has not been called.");
            }  
         else if(leng==6&& ifail==2){
              message =string.Format("The supplied option is invalid."+
                                      "Check that the keywords are neither ambiguous nor misspelt."+
                                      "The option string is  and ivalue = .",
                                       matchcoll[4].Value, matchcoll[5].Value );
            }  
    
        }
    
     warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
}
  }
        

/// <summary>
/// E04WBF Sets individual optional parameters for <strong>E04</strong> using a character string.
/// </summary>
/// <param name="dnstring">A  single comment or option.</param>
/// <param name="rvalue">The value of an optional parameter with keyword <em>keyword</em>(where appropriate).</param>
public void Set(string dnstring, double rvalue)
    {
        // ifail is set to 1 before the call and is overwritten with the native status.
        int ifail=1;
        // As in the other overloads, the length passed is the character count and matches the byte
        // buffer size.
        int option_string_length= dnstring.Length;
        if (IntPtr.Size == 4)

              E04WHFT32(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT32,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),option_string_length,ref rvalue,iw,rw,errbuf,errbuf_len,ref ifail);
    else
                E04WHFT64(Message,PrintManager.PRINT_RECH_DELEGATE_OBJECT64,MelraFen.GetByteArrayFromString(dnstring,dnstring.Length,new byte[dnstring.Length]),ref rvalue,iw,rw,errbuf,ref ifail,option_string_length,errbuf_len);
    
       string message="";
       string routinename="E04WHF";
      if(ifail==-399) { // ifail == -399
                                message="Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n";
                   warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
             return;
                    } 
      if(ifail!=0) {
       ASCIIEncoding encoding = new ASCIIEncoding();
       string template= encoding.GetString(errbuf);

       MatchCollection matchcoll=Regex.Matches(template, "[a-zA-Z0-9---.\\+]+");
       message="";
       int leng= matchcoll.Count;
        // As with the int overload, 6 tokens with ifail 2 selects the invalid-option message that
        // carries the value. 4 tokens with ifail 1 selects the initialisation message.
        if(leng>3){
           string temp= matchcoll[2].Value;
                int val= Int32.Parse(temp);
         if(leng==4&& ifail==1){
          message =string.Format("Initialization method has not been called.");
            }  
         else if(leng==6&& ifail==2){
              message =string.Format("The supplied option is invalid."+
                                      "Check that the keywords are neither ambiguous nor misspelt."+
                                      "The option string is  and"+
                                      "rvalue = {1}.",
                                       matchcoll[4].Value, matchcoll[5].Value );
            }  
    
        }
    
     warning("\n  Message \n" +message+ "\n   routine  " +routinename+" returned with ifail = "+ ifail + "\n");
}
   }
        

/// <summary>
/// E04WCF Reads optional parameter values for <strong>E04</strong> from an external file.
/// </summary>
/// <param name="sr">A DataReader object opened with the contents of the options file.Use the Close function to close the file after using Set().</param>
public void Set(DataReader sr)
{
 // Regular Expression to ignore any line with * or End
      Regex i1=new Regex("^\\s*(\\*|End)");      
 // Regular Expression to find the Begin line
      Regex i2=new Regex("^\\s*Begin");      
// Only lines strictly between the first Begin line and the first line starting with End are
// applied, each through Set(string). Lines starting with '*' in between are skipped.
string Line;
      //Read any lines before Begin
      Line=sr.ReadLine();
      // Lines before Begin are skipped. If no line starts with Begin, the whole reader is consumed
      // and no option is set.
      while(Line!=null && !i2.IsMatch(Line)){
          Line=sr.ReadLine();
      }
      // A null here means the end of input was reached without a Begin line.
      if(Line==null) return;
      //Read Begin Line
      Line=sr.ReadLine();
      // A line whose first non-space text is End stops the loop. A line whose first non-space
      // text is '*' is skipped. Reaching end of input without End applies every remaining
      // line.
      while(Line!=null && !Regex.IsMatch(Line,"^\\s*End")){
        // Each line is sent as a single option string, so native errors are reported per line
        // through the warning sink and reading continues.
        if(!i1.IsMatch(Line)) Set(Line);
       Line=sr.ReadLine();  
      }
 }

/// <summary>
/// This logger is passed as print_rec on every native call made by this instance, so replacing it
/// redirects the native output for later calls.
/// </summary>
public PrintManager.MessageLogger Message
{
        get { return mlogger; }
        set { mlogger = value; }
}

/// <summary>
/// The backing field is static. Setting Warning on any instance changes the sink for all instances
/// until the next constructor call resets it.
/// </summary>
public PrintManager.MessageLogger Warning
{
        get { return warning; }
        set { warning = value; }
}
    }

// E04AB Delegates
/// <summary>
/// delegate E04AB_FUNCT Calculates the function value <i>F(x)</i> at any point <i>x</i>.
/// </summary>
/// <param name="xc">On entry, the point x at which the function is to be evaluated</param>
/// <param name="fc">The value of the function <i>F(x)</i> at the point x</param>
        public delegate void E04AB_FUNCT (Double xc,
out Double fc );
    /// <summary>
    /// Each private ...H delegate is the native-facing shape of the public delegate before it. It
    /// takes the user delegate first, scalars by ref, arrays as raw pointers, and trailing iuser
    /// and ruser pointers. Its parameter order must match what the native routine calls.
    /// </summary>
    private delegate void E04AB_FUNCTH (E04AB_FUNCT funct,
ref Double xc,
out Double fc,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04BB Delegates
/// <summary>
/// delegate E04BB_FUNCT Calculates the function value <i>F(x)</i> and its first derivative <i>F<sup>'</sup>(x)</i> at any point <i>x</i>.
/// </summary>
/// <param name="xc">On entry, the point x at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function <i>F(x)</i> at the point XC</param>
/// <param name="gc">The value of the first derivative <i>F<sup>'</sup>(x)</i> at the point XC.</param>
        public delegate void E04BB_FUNCT (Double xc,
out Double fc,
out Double gc );
    private delegate void E04BB_FUNCTH (E04BB_FUNCT funct,
ref Double xc,
out Double fc,
out Double gc,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04CB Delegates
/// <summary>
/// delegate E04CB_FUNCT Calculates the function value <em>F(x<sub>1</sub>x<sub>2</sub> ...x<sub>n</sub>)</em> at any point <em>x =(x<sub>1</sub>x<sub>2</sub> ...x<sub>n</sub>)</em>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">On entry, the point x at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function <em>F(x)</em> at the point x.</param>
    public delegate void E04CB_FUNCT (int n,
double[] xc,
out double fc );
    /// <summary>
    /// n arrives by ref and xc as a raw pointer. The managed double[] handed to the user delegate
    /// has to be built from the pointer using n as its length.
    /// </summary>
    private delegate void E04CB_FUNCTH (E04CB_FUNCT funct,
ref int n,
System.IntPtr xc_ptr,
out double fc,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04CB Delegates
/// <summary>
/// delegate E04CB_MONIT Provides information on the progress of the minimization.
/// </summary>
/// <param name="fmin">The lowest function value so far found in the simplex.(FMIN will always be less than or equal to FMAX.)</param>
/// <param name="fmax">The highest function value so far found in the simplex.</param>
/// <param name="sim">The highest function value so far found in the simplex.</param>
/// <param name="n">The number of variables.</param>
/// <param name="ncall">The total number of function evaluations made.</param>
/// <param name="serror">The deviation or standard error of the function values at the points in the simplex.</param>
/// <param name="vratio">The ratio of the content of the current simplex to the content of the last simplex for which the monitoring routine was called.</param>
    public delegate void E04CB_MONIT (double fmin,
double fmax,
double[,] sim,
int n,
int ncall,
double serror,
double vratio );
    /// <summary>
    /// sim is a two-dimensional managed array on the public side, but natively it arrives as a
    /// single pointer named as a transpose. Rows and columns are swapped between the two layouts.
    /// </summary>
    private delegate void E04CB_MONITH (E04CB_MONIT monit,
ref double fmin,
ref double fmax,
System.IntPtr sim_transpose_ptr,
ref int n,
ref int ncall,
ref double serror,
ref double vratio,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04DG Delegates
/// <summary>
/// delegate E04DG_OBJFUN Evaluates the value of close to zero.
/// </summary>
/// <param name="mode">Indicates the number of variables on which the function depends.</param>
/// <param name="n">Indicates the number of variables on which the function depends.</param>
/// <param name="x">The argument for the evaluation of</param>
/// <param name="objf">The value of the objective function</param>
/// <param name="objgrd">Should be set to the gradient of the objective function at the point x</param>
/// <param name="nstate">Indicates how the function is being used and how the function should evaluate itself.</param>
    public delegate void E04DG_OBJFUN (ref int mode,int n,
double[] x,
out double objf,
double[] objgrd,
int nstate );
    /// <summary>
    /// objf is an out parameter here, while the E04UC and E04UG objective handlers use ref for the
    /// same role.
    /// </summary>
    private delegate void E04DG_OBJFNH (E04DG_OBJFUN objfun,
ref int mode,ref int n,
System.IntPtr x_ptr,
out double objf,
System.IntPtr objgrd_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04FC Delegates
/// <summary>
/// delegate E04FC_LSQFUN Should evaluate the vector of residuals at the point x
/// </summary>
/// <param name="iflag">Must be either 0, 1 or 2.</param>
/// <param name="m">The number of functions.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The vector of variables for the evaluation.</param>
/// <param name="fvec">the vector of residual values.</param>
    public delegate void E04FC_LSQFUN (ref int iflag,int m,
int n,
double[] xc,
double[] fvec );
    /// <summary>
    /// The dum, iw and w pointers, with their lengths, are native workspace. They have no
    /// counterpart in the public E04FC_LSQFUN signature.
    /// </summary>
    private delegate void E04FC_LSQFNH (E04FC_LSQFUN lsqfun,
ref int iflag,ref int m,
ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr dum_ptr,
ref int ldum,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04FC Delegates
/// <summary>
/// delegate E04FC_LSQMON Provides information on the progress of the minimization.
/// </summary>
/// <param name="m">The number of functions.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">Contains the current iterate.</param>
/// <param name="fvec">The value of the residuals at XC.</param>
/// <param name="fjac">For a value of the residuals at <em>x=xc</em></param>
/// <param name="s">If <em>FJAC</em> is an orthogonal matrix.</param>
/// <param name="igrade">Gives an indication of the grade of the Jacobian matrix at the current iterate.</param>
/// <param name="niter">The number of iterations that have been performed so far.</param>
/// <param name="nf">The number of times that the residuals have been evaluated.</param>
    public delegate void E04FC_LSQMON (int m,int n,
double[] xc,
double[] fvec,
double[,] fjac,
double[] s,
int igrade,
int niter,
int nf );
    /// <summary>
    /// fjac comes as a transposed pointer plus its leading dimension ldfjac. The public delegate
    /// sees it as double[,].
    /// </summary>
    private delegate void E04FC_LSQMNH (E04FC_LSQMON lsqmon,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr s_ptr,
ref int igrade,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04FY Delegates
/// <summary>
/// delegate E04FY_LSFUN1 Calculates the residual vector at any point x.
/// </summary>
/// <param name="m">The number of observations.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">On entry, the point x at which the functions are to be evaluated.</param>
/// <param name="fvec">The value of the residuals f<sub>i</sub>(x) at the point x.</param>
    public delegate void E04FY_LSFUN1 (int m,
int n,
double[] xc,
double[] fvec );
    private delegate void E04FY_LSFN1H (E04FY_LSFUN1 lsfun1,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04GD Delegates
/// <summary>
/// delegate E04GD_LSQFUN Should evaluate the vector of residuals.Also the first derivatives.It should be evaluated at the point x. for <em>j=1,2,... n</em> and <em>i=1,2,... m.</em>.
/// </summary>
/// <param name="iflag">Must be either 0, 1 or 2.</param>
/// <param name="m">The number of residuals.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The vector of variables for the evaluation.</param>
/// <param name="fvec">the vector of residual values.</param>
/// <param name="fjac">The computed matrix of first derivatives.</param>
    public delegate void E04GD_LSQFUN (ref int iflag,int m,
int n,
double[] xc,
double[] fvec,
double[,] fjac );
    /// <summary>
    /// fjac is passed as a transposed pointer with leading dimension ldfjac, and iw and w are
    /// workspace the public delegate does not see.
    /// </summary>
    private delegate void E04GD_LSQFNH (E04GD_LSQFUN lsqfun,
ref int iflag,ref int m,
ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04GD Delegates
/// <summary>
/// delegate E04GD_LSQMON Provides information on the progress of the minimization.
/// </summary>
/// <param name="m">The number of functions.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">Contains the current iterate.</param>
/// <param name="fvec">The value of the residuals at XC.</param>
/// <param name="fjac">For a value of the residuals at <em>x=xc</em></param>
/// <param name="s">If <em>FJAC</em> is an orthogonal matrix.</param>
/// <param name="igrade">Gives an indication of the grade of the Jacobian matrix at the current iterate.</param>
/// <param name="niter">The number of iterations that have been performed so far.</param>
/// <param name="nf">The number of times that the residuals have been evaluated.</param>
    public delegate void E04GD_LSQMON (int m,int n,
double[] xc,
double[] fvec,
double[,] fjac,
double[] s,
int igrade,
int niter,
int nf );
    /// <summary>
    /// This has the same layout as the E04FC monitor handler, with fjac transposed and sized by
    /// ldfjac.
    /// </summary>
    private delegate void E04GD_LSQMNH (E04GD_LSQMON lsqmon,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr s_ptr,
ref int igrade,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04GY Delegates
/// <summary>
/// delegate E04GY_LSFUN2 Calculates the residual vector and its Jacobian matrix at any point x.
/// </summary>
/// <param name="m">The numbers of observations.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">On entry, the point x at which the functions are to be evaluated.</param>
/// <param name="fvec">The value of the residuals <em>f<sub>i</sub>(x)</em> at the point x.</param>
/// <param name="fjac">The value of the residuals <em>f<sub>i</sub>(x)</em> at the point x.</param>
    public delegate void E04GY_LSFUN2 (int m,int n,
double[] xc,
double[] fvec,
double [,]fjac );
    /// <summary>
    /// ldfjac gives the leading dimension of the transposed fjac buffer. The public delegate gets
    /// only m and n.
    /// </summary>
    private delegate void E04GY_LSFN2H (E04GY_LSFUN2 lsfun2,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04GZ Delegates
/// <summary>
/// User-supplied routine for <strong>E04GZ</strong>.
/// </summary>
/// <param name="m">The numbers of observations.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">On entry, the point x at which the functions are to be evaluated.</param>
/// <param name="fvec">The value of the residuals <em>f<sub>i</sub>(x)</em> at the point x.</param>
/// <param name="fjac">The value of the residuals <em>f<sub>i</sub>(x)</em> at the point x.</param>
    public delegate void E04GZ_LSFUN2 (int m,int n,
double[] xc,
double[] fvec,
double[,] fjac );
    /// <summary>
    /// This is the same native shape as E04GY_LSFN2H.
    /// </summary>
    private delegate void E04GZ_LSFN2H (E04GZ_LSFUN2 lsfun2,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HC Delegates
/// <summary>
/// delegate E04HC_FUNCT Should return the requested quantities if iflag = 2, otherwise E04KZF/E04KYF.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fc">returns the value of the objective function.</param>
/// <param name="gc">c returns the gradient of the objective function at xc, unless iflag = 1.</param>
    public delegate void E04HC_FUNCT (ref int iflag,int 
n,
double[] xc,
ref double fc,
double[] gc );
    /// <summary>
    /// iflag is passed by ref both ways, so a value the user delegate writes to it is visible to
    /// the native caller.
    /// </summary>
    private delegate void E04HC_FUNCTH (E04HC_FUNCT funct,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HD Delegates
/// <summary>
/// delegate E04HD_FUNCT Should return the requested quantities if <em>iflag = 2</em>, otherwise zeroed matrix.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fc">The value of the objective function.</param>
/// <param name="gc">The first derivatives of the objective function.</param>
    public delegate void E04HD_FUNCT (ref int iflag,int 
n,
double[] xc,
ref double fc,
double[] gc );
    private delegate void E04HD_FUNCTH (E04HD_FUNCT funct,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
int iw,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HD Delegates
/// <summary>
/// delegate E04HD_H should return the requested quantities, i.e.,the elements of the Hessian matrix in a packed format if <em>iflag= 2</em> and the diagonal matrix , otherwise.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fhesl">A two dimensional matrix containing the elements of the Hessian matrix in a packed format.</param>
/// <param name="fhesd">A one dimensional array containing the elements of the diagonal matrix.</param>
    public delegate void E04HD_H (ref int iflag,int 
n,
double[] xc,
double[] fhesl,
double[] fhesd );
    /// <summary>
    /// fhesl arrives with its length lh. The public delegate receives only n, so the managed array
    /// length has to come from lh.
    /// </summary>
    private delegate void E04HD_HH (E04HD_H h,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
System.IntPtr fhesl_ptr,
ref int lh,
System.IntPtr fhesd_ptr,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HE Delegates
/// <summary>
/// delegate E04HE_LSQFUN Should return the requested quantities if iflag = 2, otherwise E04GYF/E04GZF.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="m">The numbers of residuals.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fvec">The value of the residuals.</param>
/// <param name="fjac">The value of fjac.The first derivatives of the residuals.</param>
    public delegate void E04HE_LSQFUN (ref int iflag,int 
m,int n,
double[] xc,
double[] fvec,
double[,] fjac );
    /// <summary>
    /// fjac is transposed with leading dimension ldfjac, and iw and w are workspace hidden from the
    /// public delegate.
    /// </summary>
    private delegate void E04HE_LSQFNH (E04HE_LSQFUN lsqfun,
ref int iflag,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HE Delegates
/// <summary>
/// delegate E04HE_LSQHES Should return the requested quantities if iflag = 2, otherwise it should return a matrix.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="m">The numbers of residuals.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="fvec">The m elements of <em>f<sub>i</sub></em>(x)evaluated at xc.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="b">b Contains the requested matrix B.</param>
    public delegate void E04HE_LSQHES (ref int iflag,int 
m,int n,
double[] fvec,
double[] xc,
double[] b );
    /// <summary>
    /// b arrives with its length lb, which the public E04HE_LSQHES signature does not carry.
    /// </summary>
    private delegate void E04HE_LSQHSH (E04HE_LSQHES lsqhes,
ref int iflag,
ref int m,
ref int n,
System.IntPtr fvec_ptr,
System.IntPtr xc_ptr,
System.IntPtr b_ptr,
ref int lb,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HE Delegates
/// <summary>
/// delegate E04HE_LSQMON Provides information on the progress of the minimization.
/// </summary>
/// <param name="m">The number of functions.</param>
/// <param name="n">The number of variables.</param>
/// <param name="xc">Contains the current iterate.</param>
/// <param name="fvec">The value of the residuals at XC.</param>
/// <param name="fjac">For a value of the residuals at <em>x=xc</em></param>
/// <param name="s">If <em>FJAC</em> is an orthogonal matrix.</param>
/// <param name="igrade">Gives an indication of the grade of the Jacobian matrix at the current iterate.</param>
/// <param name="niter">The number of iterations that have been performed so far.</param>
/// <param name="nf">The number of times that the residuals have been evaluated.</param>
    public delegate void E04HE_LSQMON (int m,int n,
double[] xc,
double[] fvec,
double[,] fjac,
double[] s,
int igrade,
int niter,
int nf );
    /// <summary>
    /// This has the same layout as the E04FC and E04GD monitor handlers.
    /// </summary>
    private delegate void E04HE_LSQMNH (E04HE_LSQMON lsqmon,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr s_ptr,
ref int igrade,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HY Delegates
/// <summary>
/// delegate E04HY_LSFUN2 Should return the requested quantities if iflag = 2, otherwise E04GYF/E04GZF.
/// </summary>
/// <param name="m">The numbers of residuals.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fvec">The value of the residuals.</param>
/// <param name="fjac">The value of fjac.The first derivatives of the residuals.</param>
    public delegate void E04HY_LSFUN2 (int m,int n,
double[] xc,
double[] fvec,
double[,] fjac );
    /// <summary>
    /// This has the same shape as the E04GY and E04GZ handlers.
    /// </summary>
    private delegate void E04HY_LSFN2H (E04HY_LSFUN2 lsfun2,
ref int m,ref int n,
System.IntPtr xc_ptr,
System.IntPtr fvec_ptr,
System.IntPtr fjac_transpose_ptr,
ref int ldfjac,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04HY Delegates
/// <summary>
/// delegate E04HY_LSHES2 Should return the requested quantities if iflag = 2, otherwise it should return a matrix.
/// </summary>
/// <param name="m">The numbers of residuals.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="fvec">The m elements of <em>f<sub>i</sub></em>(x)evaluated at xc.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="b">b Contains the requested matrix B.</param>
    public delegate void E04HY_LSHES2 (int m,int n,
double[] fvec,
double[] xc,
double[] b );
    /// <summary>
    /// b is sized by lb on the native side. The public delegate has no iflag, unlike E04HE_LSQHES.
    /// </summary>
    private delegate void E04HY_LSHS2H (E04HY_LSHES2 lshes2,
ref int m,
ref int n,
System.IntPtr fvec_ptr,
System.IntPtr xc_ptr,
System.IntPtr b_ptr,
ref int lb,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04JC Delegates
/// <summary>
/// User-supplied routine for <strong>E04JC</strong>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="nf">The number of times the objective function evaluated objective function has been evaluated.</param>
/// <param name="x">The point at which the monitoring routine is called.</param>
/// <param name="f">If <em>x</em> is feasible</param>
/// <param name="rho">The current value of the penalty parameter.</param>
/// <param name="inform">The exit value of the monitoring routine.</param>
    public delegate void E04JC_MONFUN (int n,int nf,
double[] x,
double f,
double rho,
out int inform );
    /// <summary>
    /// inform is the last native parameter, after iuser and ruser, but in the public delegate it
    /// follows rho. The handler must map it by name, not by position.
    /// </summary>
    private delegate void E04JC_MONFUNH (E04JC_MONFUN monfun,
ref int n,
ref int nf,
System.IntPtr x_ptr,
ref double f,
ref double rho,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr,
out int inform );

    
//E04JC Delegates
/// <summary>
/// User-supplied routine for <strong>E04JC</strong>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="x">The point at which the functions and their first derivatives are to be evaluated.</param>
/// <param name="f">The value of the objective function at the point <em>x:1:)</em>x.</param>
/// <param name="inform">Should be set to a nonzero value if the functions cannot be evaluated.</param>
    public delegate void E04JC_OBJFUN (int n,
double[] x,
out double f,	
out int	inform );
    /// <summary>
    /// inform again follows the user pointers natively, while in the public signature it comes
    /// after f.
    /// </summary>
    private delegate void E04JC_OBJFUNH (E04JC_OBJFUN objfun,
ref int n,
System.IntPtr x_ptr,
out double f,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr,
out	int inform );

    
//E04JY Delegates
/// <summary>
/// delegate E04JY_FUNCT1 Calculates the value of the function at any point <i>x = (x<sub>1</sub>x<sub>2</sub>...x<sub>n</sub>)</i>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The point at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function at the point x.</param>
    public delegate void E04JY_FUNCT1 (int n,
double[] xc,
out double fc );
    /// <summary>
    /// This handler is the native-facing shape of E04JY_FUNCT1, with xc as a raw pointer sized by
    /// n.
    /// </summary>
    private delegate void E04JY_FNCT1H (E04JY_FUNCT1 funct1,
ref int n,
System.IntPtr xc_ptr,
out double fc,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04KD Delegates
/// <summary>
/// delegate E04KD_FUNCT Should return the requested quantities if iflag = 2, otherwise E04KZF/E04KYF.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fc">The value of the objective function.</param>
/// <param name="gc">The first derivatives of the objective function.</param>
    public delegate void E04KD_FUNCT(ref int iflag,int 
n,
double[] xc,
ref double fc,
double[] gc );
    /// <summary>
    /// iflag by ref lets the user delegate signal back to the native caller.
    /// </summary>
    private delegate void E04KD_FUNCTH (E04KD_FUNCT funct,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04KD Delegates
/// <summary>
/// delegate E04KD_MONIT Provides information on the progress of the minimization.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The current point.</param>
/// <param name="fc">The value of the objective function at the current point <em>x=xc</em>.</param>
/// <param name="gc">The first derivatives of the objective function at the current point.</param>
/// <param name="istate">Reports the status of each of the bound constraints.</param>
/// <param name="gpjnrm">The norm of the projected gradient.</param>
/// <param name="cond">A lower bound on the condition number of the factors.</param>
/// <param name="posdef">Indicates whether the reduced Hessian is positive define.</param>
/// <param name="niter">The number of iterations performed so far.</param>
/// <param name="nf">The number of times the function has been evaluated.</param>
    public delegate void E04KD_MONIT (int n,
double[] xc,
double fc,
double[] gc,
int[] istate,
double gpjnrm,
double cond,
Boolean posdef,
int niter,
int nf );
    /// <summary>
    /// Monitor handlers for this routine carry the print delegates, so their 32-bit and 64-bit
    /// forms differ only in the PRINT_RECH type. posdef crosses as an int and is exposed as Boolean
    /// to the user.
    /// </summary>
    private delegate void E04KD_MONITH32(E04KD_MONIT monit,PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr istate_ptr,
ref double gpjnrm,
ref double cond,
ref int posdef_boolean_int,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );
        /// <summary>
        /// This is the 64-bit counterpart of E04KD_MONITH32 and must keep the same parameter order.
        /// </summary>
        private delegate void E04KD_MONITH64(E04KD_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr istate_ptr,
ref double gpjnrm,
ref double cond,
ref int posdef_boolean_int,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr);

    
    
//E04KY Delegates
/// <summary>
/// delegate E04KY_FUNCT2 Calculates the function value and its first derivative at any point <i>x</i>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The point at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function at the point x.</param>
/// <param name="gc">The value of the first derivatives of the function at the point x.</param>
    public delegate void E04KY_FUNCT2(int n,
double[] xc,
out double fc,
double[] gc );
    /// <summary>
    /// fc is out in this handler, while the E04LY handler passes fc by ref.
    /// </summary>
    private delegate void E04KY_FNCT2H (E04KY_FUNCT2 funct2,
ref int n,
System.IntPtr xc_ptr,
out double fc,
System.IntPtr gc_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04KZ Delegates
/// <summary>
/// delegate E04KZ_FUNCT2 If IERROR is required to be set non-zero for any particular finite difference calculation E04KZF/H performs, the value of <i>F(x<sub>1</sub>,x<sub>2</sub>,...,x<sub>i</sub> + h,...,x<sub>n</sub>)</i> should be stored in <i>FHI</i>, the value of <i>F(x<sub>1</sub>,x<sub>2</sub>,...,x<sub>i</sub> - h,...,x<sub>n</sub>)</i> should be stored in <i>FLOW</i>, and the argument <i>COST</i> should be set to FALSE.However, for certain very special circumstances(such as for  <i>h &lt; eps<sup>1/4</sup><sub>c</sub></i>, where <i>eps<sub>c</sub></i> is the machine precision) the value of <i>F(x<sub>1</sub>,x<sub>2</sub>,...,x<sub>i</sub> + h,...,x<sub>n</sub>)</i> should be stored in <i>FLOW</i> &amp; the value of <i>F(x<sub>1</sub>,x<sub>2</sub>,...,x<sub>i</sub> - h,...,x<sub>n</sub>)</i> should be stored in <i>FHI</i>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The point at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function at the point x.</param>
/// <param name="gc">The value of the first derivatives of the function at the point x.</param>
    public delegate void E04KZ_FUNCT2(int n,
double[] xc,
out double fc,
double[] gc );
    /// <summary>
    /// This handler is the native-facing shape of E04KZ_FUNCT2, with xc and gc as raw pointers
    /// sized by n.
    /// </summary>
    private delegate void E04KZ_FNCT2H (E04KZ_FUNCT2 funct2,
ref int n,
System.IntPtr xc_ptr,
out double fc,
System.IntPtr gc_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04LB Delegates
/// <summary>
/// delegate E04LB_FUNCT Should return the requested quantities if iflag = 2, otherwise E04KZF/E04KYF.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fc">The value of the objective function.</param>
/// <param name="gc">The first derivatives of the objective function.</param>
        public delegate void E04LB_FUNCT (ref int iflag,
int n,
double[] xc,
ref double fc,
double[] gc );
    /// <summary>
    /// This is the same native shape as E04KD_FUNCTH.
    /// </summary>
    private delegate void E04LB_FUNCTH (E04LB_FUNCT funct,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04LB Delegates
/// <summary>
/// delegate E04LB_H should return the requested quantities, i.e.,the elements of the Hessian matrix in a packed format if <em>iflag= 2</em> and the diagonal matrix, otherwise.
/// </summary>
/// <param name="iflag">This indicates what must be calculated.</param>
/// <param name="n">The numbers of variables.</param>
/// <param name="xc">Contains the currentpoint.</param>
/// <param name="fhesl">A two dimensional matrix containing the elements of the Hessian matrix in a packed format.</param>
/// <param name="fhesd">A one dimensional array containing the elements of the diagonal matrix.</param>
        public delegate void E04LB_H (ref int iflag,int 
n,
double[] xc,
double[] fhesl,
double[] fhesd );
    /// <summary>
    /// This has the same layout as E04HD_HH, with fhesl sized by lh.
    /// </summary>
    private delegate void E04LB_HH (E04LB_H h,
ref int iflag,
ref int n,
System.IntPtr xc_ptr,
System.IntPtr fhesl_ptr,
ref int lh,
System.IntPtr fhesd_ptr,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04LB Delegates
/// <summary>
/// delegate E04LB_MONIT Provides information on the progress of the minimization.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The current point.</param>
/// <param name="fc">The value of the objective function at the current point <em>x=xc</em>.</param>
/// <param name="gc">The first derivatives of the objective function at the current point.</param>
/// <param name="istate">Reports the status of each of the bound constraints.</param>
/// <param name="gpjnrm">The norm of the projected gradient.</param>
/// <param name="cond">A lower bound on the condition number of the factors.</param>
/// <param name="posdef">Indicates whether the reduced Hessian is positive define.</param>
/// <param name="niter">The number of iterations performed so far.</param>
/// <param name="nf">The number of times the function has been evaluated.</param>
        public delegate void E04LB_MONIT (int n,
double[] xc,
double fc,
double[] gc,
int[] istate,
double gpjnrm,
double cond,
Boolean posdef,
int niter,
int nf );
    /// <summary>
    /// posdef crosses as an int and is exposed to the user as Boolean. The 32-bit and 64-bit forms
    /// differ only in the print delegate type.
    /// </summary>
    private delegate void E04LB_MONITH32(E04LB_MONIT monit,PrintManager.MessageLogger print_rec,PrintManager.PRINT_RECH32 print_rech,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr istate_ptr,
ref double gpjnrm,
ref double cond,
ref int posdef_boolean_int,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );
   /// <summary>
   /// This is the 64-bit counterpart of E04LB_MONITH32 and must keep the same parameter order.
   /// </summary>
   private delegate void E04LB_MONITH64(E04LB_MONIT monit, PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr istate_ptr,
ref double gpjnrm,
ref double cond,
ref int posdef_boolean_int,
ref int niter,
ref int nf,
System.IntPtr iw_ptr,
ref int liw,
System.IntPtr w_ptr,
ref int lw,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr);


    
//E04LY Delegates
/// <summary>
/// delegate E04LY_FUNCT2 Calculates the function value and its first derivative at any point <i>x</i>.
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The point at which the function is to be evaluated.</param>
/// <param name="fc">The value of the function at the point x.</param>
/// <param name="gc">The value of the first derivatives of the function at the point x.</param>
        public delegate void E04LY_FUNCT2(int n,
double[] xc,
ref double fc,
double[] gc );
    /// <summary>
    /// fc is passed by ref, matching the public E04LY_FUNCT2, which also takes fc by ref.
    /// </summary>
    private delegate void E04LY_FNCT2H (E04LY_FUNCT2 funct2,
ref int n,
System.IntPtr xc_ptr,
ref double fc,
System.IntPtr gc_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04LY Delegates
/// <summary>
/// delegate E04LY_HESS2 Calculates the Hessian(the elements of <i>H = f<sup>'</sup>(x)</i> )of the function at any point <i>x</i>
/// </summary>
/// <param name="n">The number of variables.</param>
/// <param name="xc">The point x at which H is to be evaluated.</param>
/// <param name="heslc">Array containing the lower triangle of the Hessian H at the point x.</param>
/// <param name="hesdc">Array containing the diagonal elements of the Hessian H at the point x.</param>
        public delegate void E04LY_HESS2(int n,
double[] xc,
double[] heslc,
double[] hesdc );
    /// <summary>
    /// heslc is sized natively by lh, and hesdc by n.
    /// </summary>
    private delegate void E04LY_HESS2H (E04LY_HESS2 hess2,
ref int n,
System.IntPtr xc_ptr,
System.IntPtr heslc_ptr,
ref int lh,
System.IntPtr hesdc_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04NF Delegates
/// <summary>
/// delegate E04NF_QPHESS Must return the j-th column(i.e., the elements <em>h<sub>ij</sub>:1:)</em>i = 1,2,...n</em>)of the matrix <em> h = t<sup>T</sup>t </em>.
/// </summary>
/// <param name="n">The number variables.</param>
/// <param name="jthcol">Must be set to the index of the column of the matrix <em> h </em> required.</param>
/// <param name="h">The index of the column of the matrix <em> h </em> required.</param>
/// <param name="x">The components of qpx.</param>
/// <param name="hx">  	 The product of the transpose of <em>h</em>and qpx.</param>
/// <param name="options">The option structure for E04NF.</param>
    public delegate void E04NF_QPHESS(int n,
int jthcol,
double[,] h,
double[] x,
double[] hx,
e04nfOptions options);
    /// <summary>
    /// h comes as a transposed pointer with leading dimension ldh. The extra iwsav pointer is not
    /// part of the public delegate, which receives an e04nfOptions instead.
    /// </summary>
    private delegate void E04NF_QPHESH (E04NF_QPHESS qphess,
ref int n,
ref int jthcol,
System.IntPtr h_transpose_ptr,
ref int ldh,
System.IntPtr x_ptr,
System.IntPtr hx_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr,
System.IntPtr iwsav_ptr);

    
//E04NK Delegates
/// <summary>
/// delegate E04NK_QPHX should compute the product of qpx  and the first NCOLH columns of the symmetric matrix <em>h</em>.
/// </summary>
/// <param name="nstate">The number variables.</param>
/// <param name="ncolh">The number of columns of the Hessian matrix required.</param>
/// <param name="x">The matrix required.</param>
/// <param name="hx">The components of qpx.</param>
        public delegate void E04NK_QPHX(int nstate,int 
ncolh,
double[] x,
double[] hx );
    /// <summary>
    /// This handler is the native-facing shape of E04NK_QPHX, with x and hx as raw pointers sized
    /// by ncolh.
    /// </summary>
    private delegate void E04NK_QPHXH (E04NK_QPHX qphx,
ref int nstate,
ref int ncolh,
System.IntPtr x_ptr,
System.IntPtr hx_ptr,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04NQ Delegates
/// <summary>
/// delegate E04NQ_QPHX should compute the product of qpx and the first NCOLH columns of the symmetric matrix <em>h</em>.
/// </summary>
/// <param name="ncolh">Must be set to the number of columns of the Hessian matrix required.</param>
/// <param name="x">Must be set to the x(i.e., the elements qpx2.</param>
/// <param name="hx">Must return the NCOLH components of hx (i.e., the products <em>h<sub>1<sub>j</sub></sub>qpx<sub>j</sub>, j=1,2,...NCOLH).</em></param>
/// <param name="nstate">Is set to 1 if this is the first call to E04NQF in this run and nonzero otherwise.</param>
        public delegate void E04NQ_QPHX(int ncolh,
double[] x,
double[] hx,
int nstate);
    /// <summary>
    /// In the 32-bit form the character-buffer element length cuser_element_len follows cuser_ptr
    /// directly as an int.
    /// </summary>
    private delegate void E04NQ_QPHXH32(E04NQ_QPHX qphx,
ref int ncolh,
System.IntPtr x_ptr,
System.IntPtr hx_ptr,
ref int nstate,
System.IntPtr cuser_ptr,
int cuser_element_len,
ref int lencu,
System.IntPtr iuser_ptr,
ref int leniu,
System.IntPtr ruser_ptr,
ref int lenru );
        /// <summary>
        /// In the 64-bit form the element length moves to the end as a long, after lenru. This
        /// mirrors the string-length order of the 64-bit DllImports above.
        /// </summary>
        private delegate void E04NQ_QPHXH64(E04NQ_QPHX qphx,
ref int ncolh,
System.IntPtr x_ptr,
System.IntPtr hx_ptr,
ref int nstate,
System.IntPtr cuser_ptr,
ref int lencu,
System.IntPtr iuser_ptr,
ref int leniu,
System.IntPtr ruser_ptr,
ref int lenru,
long cuser_element_len);

    
//E04UC Delegates
/// <summary>
/// delegate E04UC_CONFUN User-supplied subroutine.
/// </summary>
/// <param name="n">The numbers of variables.</param>
/// <param name="ncnln">The number of nonlinear constraints.</param>
/// <param name="mode">Should be set according to which values are required at the current point.</param>
/// <param name="needc">Identifies which of the constraints E04UCF is to evaluate.</param>
/// <param name="x">The point at which the constraints are to be evaluated.</param>
/// <param name="c">Should contain.</param>
/// <param name="cjac">If <em>mode = 0</em>or2</param>
/// <param name="nstate">Set to 1 if this is the first call to E04UCF in this run and nonzero otherwise.</param>
    public delegate void E04UC_CONFUN (ref int mode,int ncnln,
int n,int[] needc,
double[] x,
double[] c,
double[,] cjac,
int nstate);
    /// <summary>
    /// cjac comes as a transposed pointer with leading dimension ldcj. mode by ref lets the user
    /// delegate report back to the native caller.
    /// </summary>
    private delegate void E04UC_CONFNH (E04UC_CONFUN confun,
ref int mode,ref int ncnln,ref int n,ref int ldcj,
System.IntPtr needc_ptr,
System.IntPtr x_ptr,
System.IntPtr c_ptr,
System.IntPtr cjac_transpose_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04UC Delegates
/// <summary>
/// delegate E04UC_OBJFUN Evaluates the value of close to zero.
/// </summary>
/// <param name="mode">Must not be adjusted.</param>
/// <param name="n">Indicates the number of variables on which the function depends.</param>
/// <param name="x">The argument for the evaluation of.</param>
/// <param name="objf">The value of the objective function at.</param>
/// <param name="objgrd">Should be set to the gradient of the objective function at the point x.</param>
/// <param name="nstate">Is set to 1 if this is the first call to this routine.</param>
    public delegate void E04UC_OBJFUN (ref int mode,int n,
double[] x,
ref double objf,
double[] objgrd,
int nstate );
    /// <summary>
    /// objf is by ref here, so a value left unset by the user delegate keeps whatever the native
    /// caller passed in.
    /// </summary>
    private delegate void E04UC_OBJFNH (E04UC_OBJFUN objfun,
ref int mode,ref int n,
System.IntPtr x_ptr,
ref double objf,
System.IntPtr objgrd_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04UG Delegates
/// <summary>
/// delegate E04UG_CONFUN User-supplied subroutine defining Objective function
/// </summary>
/// <param name="mode">Should be set according to which values are required.</param>
/// <param name="ncnln">The number of nonlinear constraints.</param>
/// <param name="njnln">The number of nonlinear Jacobian variables.</param>
/// <param name="nnzjac">The number of nonzero Jacobian variables to be computed for the nonlinear constraint gradient.</param>
/// <param name="x">The point at which the constraint are to be evaluated.</param>
/// <param name="f">If <em>mode = 0 or 2</em>, arrays <em>f</em>should be set to the constraint values at the point <em>x</em>.</param>
/// <param name="fjac">If<em>mode= 1 or 2</em>array <em>fjac</em>.</param>
/// <param name="nstate">Set to 1 if this is the first call to E04UCF in this run and nonzero otherwise.</param>
        public delegate void E04UG_CONFUN (ref int mode,int ncnln,
int njnln,
int nnzjac,
double[] x,
double[] f,
double[] fjac,
int nstate );
    /// <summary>
    /// fjac is a flat pointer holding nnzjac values, not a transposed two-dimensional array, which
    /// matches the one-dimensional fjac in E04UG_CONFUN.
    /// </summary>
    private delegate void E04UG_CONFNH (E04UG_CONFUN confun,
ref int mode,ref int ncnln,ref int njnln,ref int nnzjac,
System.IntPtr x_ptr,
System.IntPtr f_ptr,
System.IntPtr fjac_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04UG Delegates
/// <summary>
/// delegate E04UG_OBJFUN Evaluates <em>F(x)</em>close to zero and its possibly evaluated it close to the first derivatives <em>F(x)</em>.
/// </summary>
/// <param name="mode">Indicates which values E04UGF/E04UGA/E04UGB must assign.</param>
/// <param name="nonln">The number of nonlinear variables in the objective function, i.e., the number of variables in <em>f</em>.</param>
/// <param name="x">The variables used to evaluate <em>F(x)</em>.</param>
/// <param name="objf">If <em>mode=0</em> or <em>mode=2</em>,</param>
/// <param name="objgrd">If <em>mode=1</em> or <em>mode=2</em></param>
/// <param name="nstate">Indicates how the function is being used and how the function should evaluate itself.</param>
    public delegate void E04UG_OBJFUN (ref int mode,int nonln,
double[] x,
ref double objf,
double[] objgrd,
int nstate );
    /// <summary>
    /// nonln, not n, sizes x and objgrd for this objective.
    /// </summary>
    private delegate void E04UG_OBJFNH (E04UG_OBJFUN objfun,
ref int mode,ref int nonln,
System.IntPtr x_ptr,
ref double objf,
System.IntPtr objgrd_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

    
//E04US Delegates
/// <summary>
/// delegate E04US_CONFUN User-supplied subroutine.
/// </summary>
/// <param name="n">The numbers of variables.</param>
/// <param name="ncnln">The number of nonlinear constraints.</param>
/// <param name="mode">Should be set according to which values are required at the current point.</param>
/// <param name="needc">Identifies which of the constraints E04UCF is to evaluate.</param>
/// <param name="x">The point at which the constraints are to be evaluated.</param>
/// <param name="c">Should contain.</param>
/// <param name="cjac">If <em>mode = 0</em>or2</param>
/// <param name="nstate">Set to 1 if this is the first call to E04UCF in this run and nonzero otherwise.</param>
    public delegate void E04US_CONFUN (ref int mode,int ncnln,
int n,int[] needc,
double[] x,
double[] c,
double[,] cjac,
int nstate);
    /// <summary>
    /// This has the same native shape as E04UC_CONFNH.
    /// </summary>
    private delegate void E04US_CONFNH (E04US_CONFUN confun,
ref int mode,ref int ncnln,ref int n,ref int ldcj,
System.IntPtr needc_ptr,
System.IntPtr x_ptr,
System.IntPtr c_ptr,
System.IntPtr cjac_transpose_ptr,
ref int nstate,
System.IntPtr iuser_ptr,
System.IntPtr ruser_ptr );

}
}
