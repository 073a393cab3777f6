/*
 * Reads library details and checks for a licence key through the native DTW6402DA.dll, reporting
 * through PrintManager. a00aa fills byte buffers through A00ADF and prints the product code, mkmaj
 * and the vendor text. a00ac calls A00ACFT and turns a false result, or any exception, into a
 * warning and a false return.
 */
using System;

namespace TalteRia{
  public static class A00
  {
    
    /// <summary>
    /// Each byte array has a length argument at the end, in the same order as the arrays; mkmaj,
    /// mkmin and licval have none.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("DTW6402DA.dll")]
    static extern bool A00ADF (byte[] impl, byte[] prec, byte[] pcode, ref int mkmaj, ref int mkmin, byte[] hdware, byte[] opsys, byte[] fcomp, byte[] vend, ref int licval, long impl_len, long prec_len, long pcode_len, long hdware_len, long opsys_len, long fcomp_len, long vend_len);    
    
    /// ****************************************************************      
    
    public static void a00aa()
    {
      // Every buffer gets 100 bytes, and that same 100 is passed as its length, so the native side
      // is given each array's real size.
      int impl_len = 100;
      byte[] impl = new byte[impl_len];
      int prec_len = 100;
      byte[] prec = new byte[prec_len];
      int pcode_len = 100;
      byte[] pcode = new byte[pcode_len];
      int mkmaj = 0;
      int mkmin = 0;
      int hdware_len = 100;
      byte[] hdware = new byte[hdware_len];
      int opsys_len = 100;
      byte[] opsys = new byte[opsys_len];
      int fcomp_len = 100;
      byte[] fcomp = new byte[fcomp_len];
      int vend_len = 100;
      byte[] vend = new byte[vend_len];
      int licval = 0;
      A00ADF(impl, prec, pcode, ref mkmaj, ref mkmin, hdware, opsys, fcomp, vend, ref licval ,
	     impl_len, prec_len, pcode_len, hdware_len, opsys_len, fcomp_len, vend_len);
      System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

      PrintManager.Message(" **** TalteRia for .NET Release 2 platform x64 ****\n");
      // All 100 bytes are decoded, so the string keeps any padding after the text; TrimEnd(null)
      // then drops trailing whitespace.
      string pcode_str = ascii.GetString(pcode, 0, pcode_len);
      string vend_str = ascii.GetString(vend, 0, vend_len);
      PrintManager.Message("Underlying Library Details\n");
      PrintManager.Message("Product Code: " + pcode_str.TrimEnd(null) );
      PrintManager.Message("Library Mark: " + mkmaj);
      PrintManager.Message( vend_str.TrimEnd(null) );
    }

    [System.Runtime.InteropServices.DllImport("DTW6402DA.dll")]
    static extern bool A00ACFT ();

    /// ****************************************************************

    public static bool a00ac()
    {
      bool retBool = false;
      try
	{
	  // If A00ACFT throws, retBool keeps its initial false, so callers get the same result as for
	  // a missing key, with a different warning.
	  retBool = A00ACFT() ;
	  if(!retBool)
	    {
	      PrintManager.Warning("\n Licence Key not found ");
	    }
	}
      catch( Exception ex )
      {
        string str = "a00ac";
        PrintManager.Warning( "\n  Message : " + ex.Message + "\n    Call to   " + str + ", execution failed. ");
      }
      return retBool;
    }
  }
}
