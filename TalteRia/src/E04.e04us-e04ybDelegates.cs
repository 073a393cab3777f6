/*
 * Declares paired callback signatures for optimisation routines. Each public delegate takes
 * managed arrays and plain ints. Each private delegate takes that public delegate as its first
 * argument, along with pointers and by-reference ints for the same data. The private forms also
 * carry pointer and length arguments that the public forms leave out, such as iuser, ruser,
 * workspace arrays and leading dimensions, so a caller writes only the public form.
 */
using System;

namespace TalteRia
{
    public static partial class E04
    {
        /// <summary>
        /// Here m, n and needfi arrive by reference, while E04US_OBJFUN receives them by value. The
        /// Jacobian comes as a pointer named as a transpose, and the public callback receives it as
        /// a two-dimensional array.
        /// </summary>
        private delegate void E04US_OBJFNH(E04US_OBJFUN objfun, ref int mode, ref int m, ref int n, ref int ldfj, ref int needfi, IntPtr x_ptr, IntPtr f_ptr, IntPtr fjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        public delegate void E04US_OBJFUN(ref int mode, int m, int n, int needfi, double[] x, double[] f, double[,] fjac, int nstate);
        /// <summary>
        /// The 32 form takes cuser_element_len as an int right after cuser_ptr.
        /// </summary>
        private delegate void E04VH_USRFNH32(E04VH_USRFUN usrfun, ref int status, ref int n, IntPtr x_ptr, ref int needf, ref int nf, IntPtr f_ptr, ref int needg, ref int leng, IntPtr g_ptr, IntPtr cuser_ptr, int cuser_element_len, ref int lencu, IntPtr iuser_ptr, ref int leniu, IntPtr ruser_ptr, ref int lenru);
        /// <summary>
        /// This form differs from E04VH_USRFNH32 only in where cuser_element_len sits and how wide
        /// it is: a long after lenru. Swapping the two forms would shift every later argument.
        /// </summary>
        private delegate void E04VH_USRFNH64(E04VH_USRFUN usrfun, ref int status, ref int n, IntPtr x_ptr, ref int needf, ref int nf, IntPtr f_ptr, ref int needg, ref int leng, IntPtr g_ptr, IntPtr cuser_ptr, ref int lencu, IntPtr iuser_ptr, ref int leniu, IntPtr ruser_ptr, ref int lenru, long cuser_element_len);
        /// <summary>
        /// status is the only by-reference argument, so results go back to the caller through the f
        /// and g arrays.
        /// </summary>
        public delegate void E04VH_USRFUN(ref int status, int n, double[] x, int needf, int nf, double[] f, int needg, double[] g);
        private delegate void E04VJ_USRFNH32(E04VJ_USRFUN usrfun, ref int status, ref int n, IntPtr x_ptr, ref int needf, ref int nf, IntPtr f_ptr, ref int needg, ref int leng, IntPtr g_ptr, IntPtr cuser_ptr, int cuser_element_len, ref int lencu, IntPtr iuser_ptr, ref int leniu, IntPtr ruser_ptr, ref int lenru);
        private delegate void E04VJ_USRFNH64(E04VJ_USRFUN usrfun, ref int status, ref int n, IntPtr x_ptr, ref int needf, ref int nf, IntPtr f_ptr, ref int needg, ref int leng, IntPtr g_ptr, IntPtr cuser_ptr, ref int lencu, IntPtr iuser_ptr, ref int leniu, IntPtr ruser_ptr, ref int lenru, long cuser_element_len);
        public delegate void E04VJ_USRFUN(ref int status, int n, double[] x, int needf, int nf, double[] f, int needg, double[] g);
        /// <summary>
        /// Unlike the objective handlers, this one receives needc as a pointer, and E04WD_CONFUN
        /// gets it as an int array.
        /// </summary>
        private delegate void E04WD_CONFNH(E04WD_CONFUN confun, ref int mode, ref int ncnln, ref int n, ref int ldcj, IntPtr needc_ptr, IntPtr x_ptr, IntPtr ccon_ptr, IntPtr cjac_transpose_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        public delegate void E04WD_CONFUN(ref int mode, int ncnln, int n, int[] needc, double[] x, double[] ccon, double[,] cjac, int nstate);
        private delegate void E04WD_OBJFNH(E04WD_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr grad_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        /// <summary>
        /// objf is by reference in both forms, so the scalar objective is written back directly
        /// rather than through an array.
        /// </summary>
        public delegate void E04WD_OBJFUN(ref int mode, int n, double[] x, ref double objf, double[] grad, int nstate);
        private delegate void E04XA_OBJFNH(E04XA_OBJFUN objfun, ref int mode, ref int n, IntPtr x_ptr, ref double objf, IntPtr objgrd_ptr, ref int nstate, IntPtr iuser_ptr, IntPtr ruser_ptr);
        public delegate void E04XA_OBJFUN(ref int mode, int n, double[] x, ref double objf, double[] objgrd, int nstate);
        /// <summary>
        /// iw and w, with their lengths liw and lw, appear only in this handler form, so
        /// E04YA_LSQFUN never sees them.
        /// </summary>
        private delegate void E04YA_LSQFNH(E04YA_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
        public delegate void E04YA_LSQFUN(ref int iflag, int m, int n, double[] xc, double[] fvec, double[,] fjac);
        private delegate void E04YB_LSQFNH(E04YB_LSQFUN lsqfun, ref int iflag, ref int m, ref int n, IntPtr xc_ptr, IntPtr fvec_ptr, IntPtr fjac_transpose_ptr, ref int ldfjac, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
        public delegate void E04YB_LSQFUN(ref int iflag, int m, int n, double[] xc, double[] fvec, double[,] fjac);
        /// <summary>
        /// This delegate takes fvec before xc, the reverse of the order in E04YB_LSQFUN. Its
        /// handler E04YB_LSQHSH pairs b with a length lb.
        /// </summary>
        public delegate void E04YB_LSQHES(ref int iflag, int m, int n, double[] fvec, double[] xc, double[] b);
        private delegate void E04YB_LSQHSH(E04YB_LSQHES lsqhes, ref int iflag, ref int m, ref int n, IntPtr fvec_ptr, IntPtr xc_ptr, IntPtr b_ptr, ref int lb, IntPtr iw_ptr, ref int liw, IntPtr w_ptr, ref int lw, IntPtr iuser_ptr, IntPtr ruser_ptr);
    }
}
