using System;
using System.Runtime.InteropServices;

// Access to Nag Fortran functions

namespace TalteRia {

  /// <summary>
  /// nag chapter families of related functions
  /// </summary>
  public static class X02 {

    /// <summary>
    /// Each constant pairs a 32-bit and a 64-bit import of the same entry point. A new constant
    /// needs both, plus a wrapper that branches on IntPtr.Size like those below.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "X02AJFT")]
    static extern double X02AJFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X02AJFT")]
    static extern double X02AJFT64();

 
    [DllImport("DTW3A02DA.dll", EntryPoint = "X02AKFT")]
    static extern double X02AKFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X02AKFT")]
    static extern double X02AKFT64();


    [DllImport("DTW3A02DA.dll", EntryPoint = "X02ALFT")]
    static extern double X02ALFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X02ALFT")]
    static extern double X02ALFT64();

    
    [DllImport("DTW3A02DA.dll", EntryPoint = "X02AMFT")]
    static extern double X02AMFT32();

    [DllImport("DTW6402DA.dll", EntryPoint = "X02AMFT")]
    static extern double X02AMFT64();


    /// <summary>
    /// These entry points return a native int marshalled as a 32-bit C# int in both processes, so
    /// the native side must also return a 32-bit integer.
    /// </summary>
    [DllImport("DTW3A02DA.dll", EntryPoint = "X02BBFT")]
    static extern int X02BBFT32(); 

    [DllImport("DTW6402DA.dll", EntryPoint = "X02BBFT")]
    static extern int X02BBFT64(); 

    
    [DllImport("DTW3A02DA.dll", EntryPoint = "X02BEFT")]
    static extern int X02BEFT32(); 

    [DllImport("DTW6402DA.dll", EntryPoint = "X02BEFT")]
    static extern int X02BEFT64();


    [DllImport("DTW3A02DA.dll", EntryPoint = "X02BHFT")]
    static extern int X02BHFT32(); 

    [DllImport("DTW6402DA.dll", EntryPoint = "X02BHFT")]
    static extern int X02BHFT64(); 

    
    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static double x02aj() {
      double value = 0.0;
      try {
        // A 4-byte pointer means a 32-bit process, which can load only the 32-bit library. Every
        // other size is sent to the 64-bit one.
        if (IntPtr.Size == 4) {
          value = X02AJFT32();
        } else {
          value = X02AJFT64();
        }
      } catch (Exception ex) {
        string msg = "x02aj";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      // On failure this is still 0.0. Code that divides by or scales with this result gets zero
      // and no exception.
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static double x02ak() {
      double value = 0.0;
      try {
        if (IntPtr.Size == 4) {
          value = X02AKFT32();
        } else {
          value = X02AKFT64();
        }
      } catch (Exception ex) {
        string msg = "x02ak";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static double x02al() {
      double value = 0.0;
      try {
        if (IntPtr.Size == 4) {
          value = X02ALFT32();
        } else {
          value = X02ALFT64();
        }
      } catch (Exception ex) {
        string msg = "x02al";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static double x02am() {
      double value = 0.0;
      try {
        if (IntPtr.Size == 4) {
          value = X02AMFT32();
        } else {
          value = X02AMFT64();
        }
      } catch (Exception ex) {
        string msg = "x02am";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static int x02bb() {
      // The integer wrappers start from 0, so a failed call returns 0. A caller that needs to
      // detect failure has to treat 0 as suspect.
      int value = 0;
      try {
        if (IntPtr.Size == 4) {
          value = X02BBFT32();
        } else {
          value = X02BBFT64();
        }
      } catch (Exception ex) {
        string msg = "x02bb";
        // The message names the wrapper, not the entry point, so the log shows which public method
        // failed.
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static int x02be() {
      int value = 0;
      try {
        if (IntPtr.Size == 4) {
          value = X02BEFT32();
        } else {
          value = X02BEFT64();
        }
      } catch (Exception ex) {
        string msg = "x02be";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }


    /// <summary>
    /// Provides easier call to foreign function. Permitted shift dependent on 32 or 64-bit environment. 
    /// </summary>    
    public static int x02bh() {
      // The same pattern applies here: pick the library by pointer size, log any exception, and
      // return the initial 0 on failure.
      int value = 0;
      try {
        if (IntPtr.Size == 4) {
          value = X02BHFT32();
        } else {
          value = X02BHFT64();
        }
      } catch (Exception ex) {
        string msg = "x02bh";
        PrintManager.Warning("\n  Message : " + ex.Message + "\n    Call to   " + msg + ", execution failed. ");
      }
      return value;
    }

  }
}
