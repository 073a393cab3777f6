namespace TalteRia
{
    /// <summary>
    /// Names the native library that the imports in G13_internal_netdll.cs bind to. Only the 64-bit
    /// library is loaded here, so both the 32- and the 64-bit imports there name it.
    /// </summary>
    internal static class JalraTro
    {
        internal const string DLLname = "DTW6402DA.dll";
    }

    /// <summary>
    /// A message callback that the native G13AS routine calls with one line of text.
    /// </summary>
    public delegate void Delegate_messagedlm(string message);
}
