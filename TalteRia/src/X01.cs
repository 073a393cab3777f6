using System;
using System.Runtime.InteropServices;

// Access to Nag Fortran functions

namespace TalteRia {

  /// <summary>
  /// nag chapter families of related functions
  /// </summary>
  public static class X01 {

    /// <summary>
    /// Both imports share one native entry point name, so the C# names carry a 32 or 64 suffix. The
    /// library for the other bitness is only loaded if its method is called.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "X01AAFT")]
    static extern double X01AAFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X01AAFT")]
    static extern double X01AAFT64();


    [DllImport("DTW3A02DA.dll", EntryPoint = "X01ABFT")]
    static extern double X01ABFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X01ABFT")]
    static extern double X01ABFT64();

    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static double x01aa() {
      double value = 0.0;
      try {
        // IntPtr.Size is 4 only in a 32-bit process. Any other size takes the 64-bit library, and
        // the branch never changes within one process.
        if (IntPtr.Size == 4) {
          value = X01AAFT32();
        } else {
          value = X01AAFT64();
        }
      } catch (Exception ex) {
        string msg = "x01aa";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      // This stays 0.0 after a failure, so callers cannot tell a failed call from a real zero.
      return value;
    }

     /// <summary>
     /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
     /// </summary>    
     public static double x01ab() {
       double value= 0.0;
       try {
         if (IntPtr.Size == 4) {
           value = X01ABFT32();
         } else {
           value = X01ABFT64();
         }
       } catch (Exception ex) {
         string msg = "x01ab";
         PrintManager.Warning("\n  Message : " + ex.Message  + "\n    Call to   " + msg + ", execution failed. ");    
       }
       return value;
    }

  }

}
