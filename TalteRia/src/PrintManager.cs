using System;
using System.Runtime.InteropServices;

namespace TalteRia
{
    /// <summary>
    /// Carries the library's messages and warnings to the console. Message and Warning may be
    /// reassigned, for example to switch warnings off. The native routines print through a
    /// MessageLogger and its helper PRINT_RECH..., which they call with the logger first, then the
    /// line and its length.
    /// </summary>
    public static class PrintManager
    {
        public delegate void MessageLogger(string message);

        public static MessageLogger Message = Console.WriteLine;
        public static MessageLogger Warning = Console.WriteLine;

        public delegate void PRINT_RECH32(MessageLogger print_rec, IntPtr rec, int rec_len);
        public delegate void PRINT_RECH64(MessageLogger print_rec, IntPtr rec, long rec_len);
        public delegate void PRINT_RECH(MessageLogger print_rec, IntPtr rec, long rec_len);

        public static PRINT_RECH32 PRINT_RECH_DELEGATE_OBJECT32 = (print_rec, rec, rec_len) => print_rec(Marshal.PtrToStringAnsi(rec, rec_len));
        public static PRINT_RECH64 PRINT_RECH_DELEGATE_OBJECT64 = (print_rec, rec, rec_len) => print_rec(Marshal.PtrToStringAnsi(rec, (int)rec_len));
        public static PRINT_RECH PRINT_RECH_DELEGATE_OBJECT = (print_rec, rec, rec_len) => print_rec(Marshal.PtrToStringAnsi(rec, (int)rec_len));
    }
}
