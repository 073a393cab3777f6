/*
 * Declares the save arrays, loggers and native imports for a second options class. Its native
 * calls mirror those of e04ucOptions: the same E04WBFT initializer plus an E04UJFT setter, each in
 * a 32-bit and a 64-bit form. The four arrays stay null until assigned, and warning is static, so
 * every instance shares it.
 */
using System.Runtime.InteropServices;


namespace TalteRia
{
    public static partial class E04
    {

        // The class holds the options
        public partial class e04ugOptions
        {
            internal byte[] cwsav;
            internal int[] lwsav;
            internal int[] iwsav;
            internal double[] rwsav;

            private PrintManager.MessageLogger mlogger;
            private static PrintManager.MessageLogger warning;


            [DllImport("DTW3A02DA.dll",
            EntryPoint = "E04WBFT")]
            private extern static void E04WBFT32(byte[] ername, int ername_len, byte[] cwsav, int cwsav_element_len, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,
            byte[] errbuf, int errbuf_len, ref int ifail);

            [DllImport("DTW6402DA.dll",
            EntryPoint = "E04WBFT")]
            private extern static void E04WBFT64(byte[] ername, byte[] cwsav, ref int lcwsav, int[] lwsav, ref int llwsav, int[] iwsav, ref int liwsav, double[] rwsav, ref int lrwsav,
            byte[] errbuf, ref int ifail, long rname_len, long ername_len, long cwsav_element_len, long errbuf_len);

            [DllImport("DTW3A02DA.dll",
            EntryPoint = "E04UJFT")]
            private extern static void E04UJFT32(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH32 print_rech, byte[] str, int str_len,
            ref int dlist, int[] lwsav, int[] iwsav, double[] rwsav,
            byte[] routine_name, int routine_name_len, ref int inform);

            /// <summary>
            /// Unlike E04UEFT, this signature places routine_name after the three save arrays, and
            /// on 64-bit both string lengths come after inform as longs.
            /// </summary>
            [DllImport("DTW6402DA.dll",
            EntryPoint = "E04UJFT")]
            private extern static void E04UJFT64(PrintManager.MessageLogger print_rec, PrintManager.PRINT_RECH64 print_rech, byte[] str,
            ref int dlist, int[] lwsav, int[] iwsav, double[] rwsav,
            byte[] routine_name, ref int inform, long str_len, long routine_name_len);


        }
    }
}
