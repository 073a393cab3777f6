/*
 * Wraps a set of native routines that fill the output array x using the generator state kept in a
 * G05State, and turns their status codes into managed results. Every method follows the same path:
 * it presets ifail, picks the 32-bit or 64-bit native entry point from the process pointer size,
 * and passes the state array, its length and a 200-byte message buffer. When the returned status
 * is neither 0 nor -1, it tokenises the buffer and matches the tokens against that routine's own
 * table of statuses to build text for g05state.Warning. Exceptions never leave these methods; they
 * become ifail values with a warning on the same G05State. g05se alone checks the dimensions of a
 * two-dimensional x before calling native code.
 */
using System;
using TalteRia;

namespace TalteRia
{
  /// <summary>
  /// TalteRia.
  /// G05 - Simulation and Random Number Generators Chapter Interface.
  /// </summary>
  public static partial class G05
  {
    // g05sbt
    public static void g05sb(Int32 n, double a, double b, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // ifail is an out parameter, so it is assigned before the try block. It keeps 0 only if the
      // native call leaves 0 in it and nothing throws.
      ifail = 0;

      try
      {

   // The buffer size and e_message_len are separate values that must agree. The native routine is
   // told 200 and may write up to that many bytes.
   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   // The state array is passed on its own, so its element count travels as a separate by-reference
   // argument.
   Int32 c_state_len = g05state.state.Length;

   // Preset to 1 and passed by reference, so after the call ifail holds whatever the native
   // routine wrote there. It stays 1 if nothing was written.
   ifail = 1;
   // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one. The two entry points take the
   // same arguments in a different order: the 32-bit one takes e_message_len before ifail, and the
   // 64-bit one takes it after. Each call must keep its own order.
   if (IntPtr.Size == 4)
   {
    G05SBFT32( 
     ref n, 
     ref a, 
     ref b, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SBFT64( 
     ref n, 
     ref a, 
     ref b, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   // Statuses 0 and -1 skip reporting. Every other value is reported, including statuses that no
   // branch below recognises; those get an empty message.
   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sb";
    
    // ASCII decoding yields one character per byte. Unused zero bytes at the end of the buffer
    // become NUL characters, which the pattern below does not match, so they add no tokens.
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    // Splits the text into runs of letters, digits, '-', '.' and '+', so a value such as -1.5e+3
    // stays one token. The branches read the status from token 1 and the inserted values from
    // tokens 3 and 4.
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // Status -399 is tested before the token count, so its text does not depend on the buffer
    // contents at all.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // A branch fires only when token 1, the exact token count and ifail all agree. For example,
     // tokens W, 1, V, -3 with ifail 1 make four items, and the message prints n = -3 from token
     // 3. Any mismatch leaves message empty.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n"  +  " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, a = {0}.\n"  +  " Constraint: a > 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  4 && ifail ==  3 )
     {
      message = string.Format("On entry, b = {0}.\n"  +  " Constraint: b > 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  3 && ifail ==  4 )
     {
      // Statuses 4 and 6 both yield the same state-vector text. The only difference is the
      // required count of three tokens.
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "6" &&  MessageItemCount ==  3 && ifail ==  6 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // Errors raised as SelteRia keep their own number in ifail.
       ifail = e.ErrorNumber;
       string task = "g05sb";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Every exception other than SelteRia maps to the single status -9000, so ifail cannot tell
       // exception types apart. Only the warning carries e.Message.
       ifail = -9000;
       
       string task = "g05sb";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sc
    public static void g05sc(Int32 n, double xmed, double semiqr, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // As in g05sb, ifail starts at 0 and is overwritten by the preset and the native call.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // xmed and semiqr go by reference like the other scalars, and the status is preset to 1 before
   // either entry point runs.
   ifail = 1;
   // The argument order of the two entry points differs in the same way as in g05sb: e_message_len
   // comes before ifail for 32-bit and after it for 64-bit.
   if (IntPtr.Size == 4)
   {
    G05SCFT32( 
     ref n, 
     ref xmed, 
     ref semiqr, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SCFT64( 
     ref n, 
     ref xmed, 
     ref semiqr, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   // Only statuses other than 0 and -1 lead to a warning.
   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sc";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // Status -399 gets the fixed licence text regardless of what the buffer holds.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // This table has text only for statuses 1, 3, 4 and 6. Any other status, such as 2, reaches
     // the warning with an empty message.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n"  +  " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  4 && ifail ==  3 )
     {
      message = string.Format("On entry, semiqr = {0}.\n"  +  " Constraint: semiqr >= 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  3 && ifail ==  4 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "6" &&  MessageItemCount ==  3 && ifail ==  6 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // SelteRia carries its own status, which replaces the native one in ifail.
       ifail = e.ErrorNumber;
       string task = "g05sc";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Other exceptions collapse to -9000.
       ifail = -9000;
       
       string task = "g05sc";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sd
    public static void g05sd(Int32 n, Int32 df, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // The status starts at 0 and follows the same reporting rules as the other methods here.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // df is an Int32 passed by reference, and there is no second parameter, so this call has one
   // fewer scalar than g05sb.
   ifail = 1;
   // Same pointer-size choice and argument-order difference as in g05sb.
   if (IntPtr.Size == 4)
   {
    G05SDFT32( 
     ref n, 
     ref df, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SDFT64( 
     ref n, 
     ref df, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sd";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // Licence status is checked first, independent of token count.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // Statuses 1 and 2 need four tokens and print token 3. The state-vector statuses here are 3
     // and 5, not 4 and 6 as in g05sb, so the codes cannot be shared between these tables.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n"  +  " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, df = {0}.\n" + " Constraint: df >= 1.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  3 && ifail ==  3 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "5" &&  MessageItemCount ==  3 && ifail ==  5 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // The status comes from the SelteRia instance rather than the native call.
       ifail = e.ErrorNumber;
       string task = "g05sd";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Any non-SelteRia failure becomes -9000.
       ifail = -9000;
       
       string task = "g05sd";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05se
    public static void g05se(Int32 n, Int32 m, double[] a, G05State g05state, 
      double[,] x, out Int32 ifail)
    {
      // The out status starts at 0 before any dimension checks run.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;

   // sorder is fixed at 2 and passed to the native routine. With 2, the dimension chosen below is
   // n, not m.
   Int32 sorder=2; 

   Int32[] _state = g05state.state;
   int c_state = _state[0];

 // Holds the first dimension reported to the native routine for x; it is taken from n or m
 // according to sorder, not from the array itself.
 Int32 max_atdim1_x_sorder=0;
 if ( sorder == 1)
 {
  max_atdim1_x_sorder = m;
 }
 else
 {
  // With sorder 2, a call with n = 5 reports a first dimension of 5, whatever x.GetLength(0) is.
  max_atdim1_x_sorder = n;         
 }

 Int32 c_state_len = g05state.state.Length;

   // The second dimension is read from the actual array. A null x throws NullReferenceException
   // here, which the general catch turns into -9000.
   Int32 second_dim_x = x.GetLength(1);
   // A negative n makes the reported dimension negative. The SelteRia thrown here is caught below,
   // so ifail takes its ErrorNumber and native code is never called.
   if( max_atdim1_x_sorder < 0 )
   throw new SelteRia( "Invalid dimension for array x : " + 
    "Supplied value for the first dimension is negative  " , SelteRiaType.InvalidDimension);
   if( second_dim_x < 0 )
   throw new SelteRia( "Invalid dimension for array x : " + 
    "Supplied value for the second dimension is negative  " , SelteRiaType.InvalidDimension);

   // The preset happens only after both dimension checks pass, so a dimension failure never leaves
   // ifail at 1.
   ifail = 1;
   if (IntPtr.Size == 4)
   {
    // Compared with the one-dimensional routines, this call adds the second dimension of x, the
    // reported first dimension and sorder, all passed by reference.
    G05SEFT32( 
     ref n, 
     ref m, 
     a, 
     g05state.state, 
     x, 
     ref second_dim_x, 
     ref max_atdim1_x_sorder, 
     ref c_state_len, 
     ref sorder, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    // The 64-bit order again puts ifail before e_message_len.
    G05SEFT64( 
     ref n, 
     ref m, 
     a, 
     g05state.state, 
     x, 
     ref second_dim_x, 
     ref max_atdim1_x_sorder, 
     ref c_state_len, 
     ref sorder, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   // Statuses other than 0 and -1 are reported, including the dimension statuses 6, 7 and 71 that
   // the native side may return.
   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05se";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     // Token 1 is compared as a string, so "71" matches only the branch written for "71" and never
     // "7".
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n" + " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, m = {0}.\n" + " Constraint: m > 0.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  3 && ifail ==  3 )
     {
      // Status 3 names no index or value, so it needs exactly three tokens.
      message = string.Format("On entry, at least one a[i] <= 0.");
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  3 && ifail ==  4 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "6" &&  MessageItemCount ==  5 && ifail ==  6 )
     {
      message = string.Format("On entry, first dimension of array x = {0} and n = {1}.\n" + " Constraint: first dimension of array x >= n.",	values[3].Value, values[4].Value);
     }
     else if( centralsymbol == "7" &&  MessageItemCount ==  5 && ifail ==  7 )
     {
      // Status 7 compares the dimension with m. Status 71 below compares it with n. The two are
      // told apart only by token 1 and ifail.
      message = string.Format("On entry, dimension of array = {0} and m = {1}.\n" + " Constraint: sorder != 1 or dimension of array >= m.",	values[3].Value, values[4].Value);
     }
     else if( centralsymbol == "8" &&  MessageItemCount ==  3 && ifail ==  8 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "71" &&  MessageItemCount ==  5 && ifail ==  71 )
     {
      message = string.Format("On entry, dimension of array = {0} and n = {1}.\n" + " Constraint: sorder = 1 or dimension of array >= n.",	values[3].Value, values[4].Value);
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // A SelteRia from the dimension checks above ends here, and its ErrorNumber becomes ifail.
       ifail = e.ErrorNumber;
       string task = "g05se";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Any other exception, including one from x.GetLength, gives -9000.
       ifail = -9000;
       
       string task = "g05se";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sf
    public static void g05sf(Int32 n, double a, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // ifail is set first because it is an out parameter.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // The status is preset to 1, then the single shape parameter a and the sample size go by
   // reference to the chosen entry point.
   ifail = 1;
   // The argument-order difference between the 32-bit and 64-bit calls is the same as in the other
   // methods.
   if (IntPtr.Size == 4)
   {
    G05SFFT32( 
     ref n, 
     ref a, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SFFT64( 
     ref n, 
     ref a, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sf";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // The licence status is checked before token parsing.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // This table matches g05sd's layout: statuses 1 and 2 carry a value in token 3, and statuses
     // 3 and 5 are the fixed state-vector texts.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n" + " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, a = {0}.\n" + " Constraint: a > 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  3 && ifail ==  3 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "5" &&  MessageItemCount ==  3 && ifail ==  5 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // SelteRia keeps its own status number.
       ifail = e.ErrorNumber;
       string task = "g05sf";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Other exceptions become -9000.
       ifail = -9000;
       
       string task = "g05sf";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sg
    public static void g05sg(Int32 n, Int32 nmix, double[] a, double[] wgt, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // The status starts at 0 and is replaced by the preset and the native result.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // nmix goes by reference, while a and wgt are passed as arrays without their lengths. The
   // native side gets only nmix to size them.
   ifail = 1;
   // The pointer-size choice is the same as in the other methods; the argument order differs only
   // in where e_message_len and ifail fall.
   if (IntPtr.Size == 4)
   {
    G05SGFT32( 
     ref n, 
     ref nmix, 
     a, 
     wgt, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SGFT64( 
     ref n, 
     ref nmix, 
     a, 
     wgt, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sg";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // The licence status text ignores the buffer.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n" + " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, nmix = {0}.\n" + " Constraint: nmix >= 1.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  5 && ifail ==  3 )
     {
      message = string.Format("On entry, a[({0})-1] = {1}.\n" + " Constraint: a[(i)-1] > 0.0.",	values[3].Value, values[4].Value);
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  5 && ifail ==  4 )
     {
      message = string.Format("On entry, wgt[({0})-1] = {1}.\n" + " Constraint: wgt[(i)-1] >= 0.0.",	values[3].Value, values[4].Value);
     }
     else if( centralsymbol == "41" &&  MessageItemCount ==  4 && ifail ==  41 )
     {
      message = string.Format("On entry, sum of wgt = {0}.\n" + " Constraint: sum of wgt = 1.0.",	values[3].Value);
     }
     else if( centralsymbol == "5" &&  MessageItemCount ==  3 && ifail ==  5 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "7" &&  MessageItemCount ==  3 && ifail ==  7 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "-999" &&  MessageItemCount ==  3 && ifail ==  -999 )
     {
      message = string.Format("Dynamic memory allocation failed.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // SelteRia supplies ifail directly.
       ifail = e.ErrorNumber;
       string task = "g05sg";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Any other exception gives -9000.
       ifail = -9000;
       
       string task = "g05sg";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sh
    public static void g05sh(Int32 n, Int32 df1, Int32 df2, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // ifail starts at 0, as in every method here.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // Two integer parameters, df1 and df2, are passed by reference after n.
   ifail = 1;
   // The 32-bit and 64-bit calls keep their own argument orders, as in g05sb.
   if (IntPtr.Size == 4)
   {
    G05SHFT32( 
     ref n, 
     ref df1, 
     ref df2, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SHFT64( 
     ref n, 
     ref df1, 
     ref df2, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sh";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // The licence status is handled first.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // Statuses 1, 2 and 3 each print token 3 against their own parameter. Statuses 4 and 6
     // produce the shared state-vector text.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n" + " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, df1 = {0}.\n" + " Constraint: df1 >= 1.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  4 && ifail ==  3 )
     {
      message = string.Format("On entry, df2 = {0}.\n" + " Constraint: df2 >= 1.",	values[3].Value);
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  3 && ifail ==  4 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "6" &&  MessageItemCount ==  3 && ifail ==  6 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // The SelteRia number becomes ifail.
       ifail = e.ErrorNumber;
       string task = "g05sh";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Other exceptions become -9000.
       ifail = -9000;
       
       string task = "g05sh";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
   
    // g05sj
    public static void g05sj(Int32 n, double a, double b, G05State g05state, 
      double[] x, out Int32 ifail)
    {
      // The out status is set before the try block.
      ifail = 0;

      try
      {

   byte[] e_message = new byte[200];
   Int32 e_message_len=200;


   Int32[] _state = g05state.state;
   int c_state = _state[0];

   Int32 c_state_len = g05state.state.Length;

   // The call shape, the preset and the status table mirror g05sb exactly: n, a and b go by
   // reference, with the same codes 1 to 4 and 6.
   ifail = 1;
   // The same pointer-size rule picks the entry point.
   if (IntPtr.Size == 4)
   {
    G05SJFT32( 
     ref n, 
     ref a, 
     ref b, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     e_message_len, 
     ref ifail );

   }
   else
   {	
    G05SJFT64( 
     ref n, 
     ref a, 
     ref b, 
     g05state.state, 
     x, 
     ref c_state_len, 
     e_message, 
     ref ifail, 
     e_message_len );

   }

   if ( ifail != -1 && ifail != 0)
   {
    string message = "";
    string task = "g05sj";
    
    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
    string EMessage = enc.GetString(e_message);
    
    System.Text.RegularExpressions.MatchCollection values = 
     System.Text.RegularExpressions.Regex.Matches(EMessage, @"[a-zA-Z0-9---.\+]+");
    Int32 MessageItemCount = values.Count;
    // The licence status is checked before the token count.
    if( ifail == -399) 
    {
     message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under NAG|TalteRia for .NET in the program files menu.\n The TalteRia for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
     
    }
    else if(MessageItemCount > 2)
    {
     string centralsymbol = values[1].Value;
     int.Parse(centralsymbol);
     // A status outside 1, 2, 3, 4 and 6, or a token count that differs from the one its branch
     // expects, leaves the message empty but still produces a warning with ifail.
     if( centralsymbol == "1" &&  MessageItemCount ==  4 && ifail ==  1 )
     {
      message = string.Format("On entry, n = {0}.\n" + " Constraint: n >= 0.",	values[3].Value);
     }
     else if( centralsymbol == "2" &&  MessageItemCount ==  4 && ifail ==  2 )
     {
      message = string.Format("On entry, a = {0}.\n" + " Constraint: a > 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "3" &&  MessageItemCount ==  4 && ifail ==  3 )
     {
      message = string.Format("On entry, b = {0}.\n" + " Constraint: b > 0.0.",	values[3].Value);
     }
     else if( centralsymbol == "4" &&  MessageItemCount ==  3 && ifail ==  4 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
     else if( centralsymbol == "6" &&  MessageItemCount ==  3 && ifail ==  6 )
     {
      message = string.Format("On entry, state vector has been corrupted or not initialized.");
     }
    }
    //for general error messages 
    g05state.Warning("\n  Message " + "\n"+message+ "\n"+ "    Call to    " +task+ " returned with ifail = " + ifail + "\n" );
  }

      }
      catch(SelteRia e)
      {
        
       // SelteRia errors report their own number.
       ifail = e.ErrorNumber;
       string task = "g05sj";
       g05state.Warning("\n  Message : " + e.Message + "\n"+ "   Call to   " +task+ " returned with ifail " +ifail+ "\n");
      }
      catch(System.Exception e)
      {
       
       // Any remaining exception type collapses to -9000, with e.Message kept only in the warning.
       ifail = -9000;
       
       string task = "g05sj";
       g05state.Warning("\n  Message : " + e.Message + "\n"+  "    Call to   " +task+ " returned with ifail -9000, execution failed. ");
      }  

    }     
  }
}
