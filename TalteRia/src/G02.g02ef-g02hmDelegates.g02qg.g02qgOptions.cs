using System;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

// C# Interface for Chapter G02 
namespace TalteRia
{
    public static partial class G02
    {
        #region delegates
        #region G02EF_MONFUN

        /// <summary>
        /// Delegate used in routine G02EF
        /// </summary>
        /// <param name="monfun"> </param>
        /// <param name="print_rec"> </param>
        /// <param name="print_rech"> </param>
        /// <param name="flag"> </param>
        /// <param name="flag_len"> </param>
        /// <param name="var"> </param>
        /// <param name="val"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate void G02EF_MONFUNH32(
                                               G02EF_MONFUN monfun,
                                               PrintManager.MessageLogger print_rec,
                                               PrintManager.PRINT_RECH32 print_rech,
                                               [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 4)] byte[] flag,
                                               int flag_len,
                                               ref int var,
                                               ref double val,
                                               IntPtr iuser_ptr,
                                               IntPtr ruser_ptr
                                             );
        /// <summary>
        /// The 64-bit form moves the flag length to the end of the argument list, while the 32-bit
        /// form passes it right after the flag buffer. Keep each form's order matched to the native
        /// convention for its bitness.
        /// </summary>
        private delegate void G02EF_MONFUNH64(
                                               G02EF_MONFUN monfun,
                                               PrintManager.MessageLogger print_rec,
                                               PrintManager.PRINT_RECH64 print_rech,
                                               [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 8)] byte[] flag,
                                               ref int var,
                                               ref double val,
                                               IntPtr iuser_ptr,
                                               IntPtr ruser_ptr,
                                               int flag_len
                                             );
        #endregion
        #region G02HB_UCV
        /// <summary>
        /// Delegate to routine G02HC
        /// </summary>
        /// <param name="t"> </param>
        public delegate Double G02HB_UCV(
                                          double t
                                         );

        /// <summary>
        /// Delegate used in routine G02HC
        /// </summary>
        /// <param name="ucv"> </param>
        /// <param name="t"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate Double G02HB_UCVH(
                                            G02HB_UCV ucv,
                                            ref Double t,
                                            IntPtr iuser_ptr,
                                            IntPtr ruser_ptr
                                          );
        #endregion
        #region G02HD_CHI
        /// <summary>
        /// Delegate to routine G02HD
        /// </summary>
        /// <param name="t"> </param>
        public delegate Double G02HD_CHI(
                                          double t
                                         );

        /// <summary>
        /// Delegate used in routine G02HD
        /// </summary>
        /// <param name="chi"> </param>
        /// <param name="t"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate Double G02HD_CHIH(
                                            G02HD_CHI chi,
                                            ref Double t,
                                            IntPtr iuser_ptr,
                                            IntPtr ruser_ptr
                                          );
        #endregion
        #region G02HD_PSI
        /// <summary>
        /// Delegate to routine G02HD
        /// </summary>
        /// <param name="t"> </param>
        public delegate Double G02HD_PSI(
                                          double t
                                         );

        /// <summary>
        /// Delegate used in routine G02HD
        /// </summary>
        /// <param name="psi"> </param>
        /// <param name="t"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
       private delegate Double G02HD_PSIH(
                                           G02HD_PSI psi,
                                           ref Double t,
                                           IntPtr iuser_ptr,
                                           IntPtr ruser_ptr
                                         );
        #endregion
        #region G02HF_PSI
        /// <summary>
        /// Delegate to routine G02HG
        /// </summary>
        /// <param name="t"> </param>
        public delegate Double G02HF_PSI(
                                         double t
                                        );

        /// <summary>
        /// Delegate used in routine G02HG
        /// </summary>
        /// <param name="psi"> </param>
        /// <param name="t"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate Double G02HF_PSIH(
                                            G02HF_PSI psi,
                                            ref Double t,
                                            IntPtr iuser_ptr,
                                            IntPtr ruser_ptr
                                          );
        #endregion
        #region G02HF_PSP
        /// <summary>
        /// Delegate to routine G02HE
        /// </summary>
        /// <param name="t"> </param>
        public delegate Double G02HF_PSP(
                                         double t
                                        );

        /// <summary>
        /// Delegate used in routine G02HE
        /// </summary>
        /// <param name="psp"> </param>
        /// <param name="t"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate Double G02HF_PSPH(
                                            G02HF_PSP psp,
                                            ref Double t,
                                            IntPtr iuser_ptr,
                                            IntPtr ruser_ptr
                                          );
        #endregion
        #region G02HL_UCV
        /// <summary>
        /// Delegate to routine G02HL
        /// </summary>
        /// <param name="t"> </param>
        /// <param name="u"> </param>
        /// <param name="ud"> </param>
        /// <param name="w"> </param>
        /// <param name="wd"> </param>
        public delegate void G02HL_UCV(
                                        double t,
                                        out double u,
                                        out double ud,
                                        out double w,
                                        out double wd
                                       );

        /// <summary>
        /// Delegate used in routine G02HL
        /// </summary>
        /// <param name="ucv"> </param>
        /// <param name="t"> </param>
        /// <param name="u"> </param>
        /// <param name="ud"> </param>
        /// <param name="w"> </param>
        /// <param name="wd"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate void G02HL_UCVH(
                                          G02HL_UCV ucv,
                                          ref double t,
                                          out double u,
                                          out double ud,
                                          out double w,
                                          out double wd,
                                          IntPtr iuser_ptr,
                                          IntPtr ruser_ptr
                                        );
        #endregion
        #region G02HM_UCV
        /// <summary>
        /// Delegate to routine G02HM
        /// </summary>
        /// <param name="t"> </param>
        /// <param name="u"> </param>
        /// <param name="w"> </param>
        public delegate void G02HM_UCV(
                                        double t,
                                        out double u,
                                        out double w
                                       );

        /// <summary>
        /// Delegate used in routine G02HM
        /// </summary>
        /// <param name="ucv"> </param>
        /// <param name="t"> </param>
        /// <param name="u"> </param>
        /// <param name="w"> </param>
        /// <param name="iuser_ptr"> </param>
        /// <param name="ruser_ptr"> </param>
        private delegate void G02HM_UCVH(
                                          G02HM_UCV ucv,
                                          ref double t,
                                          out double u,
                                          out double w,
                                          IntPtr iuser_ptr,
                                          IntPtr ruser_ptr
                                        );
        #endregion
        #endregion

        /// <summary>
        ///<para>
        ///Name: g02qg
        ///</para>
        /// <para>
        /// Fits general linear regression models using a QR factorization with options for output from intermediate stages  
        /// </para>
        /// <para>
        ///This function fits a general (multiple) linear regression model using a  decomposition with options for output from intermediate stages  
        /// </para>
        /// </summary>
        /// <param name="sorder"> 
        ///<para>
        ///How data matrices that are supplied should be interpreted: 
        /// </para>
        ///<para>
        /// = 1
        /// </para>
        /// <para>
        ///Each variable corresponds to a row of DAT. 
        /// </para>
        ///<para>
        /// = 2
        /// </para>
        /// <para>
        ///Each variable corresponds to a column of DAT.
        /// </para>
        ///</param>
        /// <param name="ic1">
        ///<para>
        ///If weights are to be used: 
        /// </para>
        ///<para>
        /// = 0
        /// </para>
        /// <para>
        ///No weights are required. 
        /// </para>
        ///<para>
        /// &gt;= 1
        /// </para>
        /// <para>
        ///Weights equal to WT(i) are used for the ith observation. 
        /// </para>
        ///</param>
        /// <param name="n">
        ///<para>
        ///Must contain the number of observations. 
        /// </para>
        ///</param>
        /// <param name="m">
        ///<para>
        ///Must contain the number of variables in DAT. 
        /// </para>
        ///</param>
        /// <param name="dat">
        ///<para>
        ///SORDER = 1 DAT(j,i) must contain the jth independent variable for the ith observation, for i=1,2,..,n, and j=1,2,..,m. 
        /// </para>
        ///<para>
        ///SORDER = 2 DAT(i,j) must contain the jth independent variable for the ith observation, for i=1,2,..,n, and j=1,2,..,m. 
        /// </para>
        ///</param>
        /// <param name="isx">
        ///<para>
        ///Indicates which effects to include in the model. 
        /// </para>
        ///<para>
        ///isx(j-1) = 1
        ///</para>
        ///<para>
        ///The effect corresponding to DAT(j), for j=0,1,…,m, is to be included in the regression model. 
        /// </para>
        ///<para>
        ///isx(j-1) = 0
        /// </para>
        /// <para>
        ///The effect corresponding to DAT(j), for j=0,1,…,m, is not included in the regression model. 
        /// </para>
        ///</param>
        /// <param name="ip">
        ///<para>
        ///Must contain the number of effects in the model,  where the constant, if present, counts as one effect. 
        /// </para>
        ///</param>
        /// <param name="y">
        ///<para>
        ///Must contain the observations on the dependent variable. 
        /// </para>
        ///</param>
        /// <param name="wt">
        ///<para>
        ///Must contain the weights for each observation if ic1  greaterthanequalto  1; otherwise WT is not referenced and it is assumed that unit weights are to be used for each observation. 
        /// </para>
        ///</param>
        /// <param name="ntau">
        ///<para>
        ///Must contain the number of special values for which the chi squared distribution is required. 
        /// </para>
        ///</param>
        /// <param name="tau">
        ///<para>
        ///Must contain the special value required; if NTAU = 0, TAU is not referenced. 
        /// </para>
        ///</param>
        /// <param name="df">
        ///<para>
        ///DF contains the degrees of freedom of the chi squared distribution. 
        /// </para>
        ///</param>
        /// <param name="b">
        ///<para>
        ///B(i-1,j-1) contains the regression parameter estimate of the jth variable in the ith fit. Each column relates to a fit with size p and is ordered as in DAT.
        /// </para>
        ///</param>
        /// <param name="bl">
        ///<para>
        ///BL(i-1,j-1) contains the lower limit of the confidence interval for B(i-1,j-1) when a confidence limit has been requested. Each column relates to a fit with size p and is ordered as in DAT. 
        /// </para>
        ///</param>
        /// <param name="bu">
        ///<para>
        ///BU(i-1,j-1) contains the upper limit of the confidence interval for B(i-1,j-1) when a confidence limit has been requested. Each column relates to a fit with size p and is ordered as in DAT. 
        /// </para>
        ///</param>
        /// <param name="ch">
        ///<para>
        ///Optionally holds the correlation estimates between the parameters for the regression fit with size p. 
        /// </para>
        /// </param>
        /// <param name="res">
        ///<para>
        ///Optionally contains the model reduction sequence as effects are removed. 
        /// </para>
        /// </param>
        /// <param name="options"> 
        /// <para>
        /// Structure for the selection of options with name-value options and defaults.
        /// </para> 
        /// </param>
        /// <param name="g05state">
        /// <para> 
        /// g05stateType object from call to "class G05.G05State" 
        /// </para>
        /// </param>
        /// <param name="info">
        ///<para>
        ///Information array passed to the routine.
        /// </para>
        ///</param>
        /// <param name="ifail">
        /// <para>
        ///0 unless the function detects an error. 
        /// </para>
        /// </param>
        public static void g02qg(
                                int sorder, 
                                int ic1, 
                                int n, 
                                int m, 
                                double[,] dat, 
                                int[] isx, 
                                int ip, 
                                double[] y, 
                                double[] wt, 
                                int ntau, 
                                double[] tau, 
                                out double df, 
                                double[,] b, 
                                double[,] bl, 
                                double[,] bu, 
                                double[,,] ch, 
                                double[,] res, 
                                g02qgOptions options, 
                                G05.G05State g05state, 
                                int[] info, 
                                out int ifail
                                )
        {
            // Both out parameters are assigned first so that every path, including the catch
            // blocks, leaves them set. A failure before the native call returns df 0.0.
            df = 0.0;
            ifail = 0;
            try
            {
            // The native routine writes its error text into this 200-byte buffer, and the length
            // is passed separately.
            int errbuf_len = 200;
            byte[] errbuf = new byte[errbuf_len];
            // tdb is read from bl and is also used as the size passed for bu and ch, so those
            // arrays are expected to share bl's second dimension.
            int        tdb     = bl.GetLength(1);
            int        tdch    = ch.GetLength(0);
            int        sdres   = res.GetLength(0);
            // The generator state array is handed to native code, which may update it.
            int[] state = g05state.state;
            int        lwt     = wt.GetLength(0);
            // The native side takes the leading dimension from the second C# dimension, because a
            // row-major double[r,c] is read as column-major with leading dimension c. For a 5x3
            // dat, lddat is 3.
            int        lddat   = dat.GetLength(1);
            int        n_col   = 0;
            // The count handed over with dat depends on the layout. With sorder 1 it is n, and
            // otherwise it is m.
            if (sorder==1) 
    n_col = n;
            else 
    n_col = m;
            // error checking 
            if (ntau<0) 
            {
                // Argument checks throw SelteRia with -4000. The first catch below turns that code
                // into ifail, so the native routine is never called.
                throw new SelteRia("Invalid dimension for array bl : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (tdb<0) 
            {
                throw new SelteRia("Invalid dimension for array bl : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (ntau<0) 
            {
                throw new SelteRia("Invalid dimension for array bu : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (tdb<0) 
            {
                throw new SelteRia("Invalid dimension for array bu : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (tdch<0) 
            {
                throw new SelteRia("Invalid dimension for array ch : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (tdb<0) 
            {
                throw new SelteRia("Invalid dimension for array ch : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (tdb<0) 
            {
                throw new SelteRia("Invalid dimension for array ch : Supplied value for the third dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (sdres<0) 
            {
                throw new SelteRia("Invalid dimension for array res : Supplied value for the first dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            if (n<0) 
            {
                throw new SelteRia("Invalid dimension for array res : Supplied value for the second dimension is negative  ",SelteRiaType.InvalidDimension);
            }
            // This status is passed by reference to the setup call and then again to the fit. The
            // fit therefore sees whatever value the setup left in it.
            int ifail1 = 1260;
            // Routine to set up comms 
            {
                int lname;
                // The routine name is passed to native code as bytes, with its length given
                // separately rather than through a terminator.
                string routine_name = "G02QGF";
                lname = routine_name.Length;

                // Initialise the optional parameters 
                {
                    int small_saving_area = 1;

                    // IntPtr.Size is 4 only in a 32-bit process. That selects the 32-bit library,
                    // and otherwise the 64-bit one is used.
                    if(IntPtr.Size==4)
                    {
                      // On 32-bit the name length follows the name buffer directly. The 64-bit
                      // call below passes it as the last argument instead, so the two argument
                      // orders must not be swapped.
                      G02ZKBN32(ref 
            small_saving_area,MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]), lname, ref 
            ip, ref 
            ntau, options.iopts, state, ref 
            sdres, ref 
            tdb, ref 
            tdch, ref 
            options.liopts, ref 
            options.lopts, ref 
            ifail1);
                    }
                    else
                    {
                      // Same setup call as the 32-bit branch, but lname is moved to the end to fit
                      // the 64-bit calling convention.
                      G02ZKBN64(ref 
            small_saving_area,MelraFen.GetByteArrayFromString(routine_name,routine_name.Length,new byte[routine_name.Length]), ref 
            ip, ref 
            ntau, options.iopts, state, ref 
            sdres, ref 
            tdb, ref 
            tdch, ref 
            options.liopts, ref 
            options.lopts, ref 
            ifail1, lname);
                    }
                }
            }
            // ifail goes from 0 to 1 just before the native fit, and the native routine writes its
            // result back into it. The test that follows reads that returned value.
            ifail = 1;
                    if(IntPtr.Size==4)
                    {
                      // The 32-bit entry takes errbuf_len right after errbuf and ends with ifail.
                      // The 64-bit entry below puts ifail before errbuf_len.
                      G02QGFT32(ref 
                       sorder, ref 
                       ic1, ref 
                       lwt, ref 
                       n, ref 
                       m, dat, ref 
                       n_col, isx, ref 
                       ip, y, wt, ref 
                       ntau, tau, out 
                       df, b, bl, bu, ch, res, options.iopts, options.opts, state, info, ref 
                       lddat, ref 
                       tdb, ref 
                       tdch, ref 
                       sdres, ref 
                       options.liopts, ref 
                       options.lopts, ref 
                       ifail1, options.Message, 
                       PrintManager.PRINT_RECH_DELEGATE_OBJECT32, errbuf, errbuf_len, ref 
                       ifail);
                    }
                    else
                    {
                      G02QGFT64(ref 
                       sorder, ref 
                       ic1, ref 
                       lwt, ref 
                       n, ref 
                       m, dat, ref 
                       n_col, isx, ref 
                       ip, y, wt, ref 
                       ntau, tau, out 
                       df, b, bl, bu, ch, res, options.iopts, options.opts, state, info, ref 
                       lddat, ref 
                       tdb, ref 
                       tdch, ref 
                       sdres, ref 
                       options.liopts, ref 
                       options.lopts, ref 
                       ifail1, options.Message, 
                       PrintManager.PRINT_RECH_DELEGATE_OBJECT64, errbuf, ref 
                       ifail, errbuf_len);
                    }
            // A nonzero ifail does not throw; it is only reported through options.Warning.
            if(ifail!=0)
            {
                // PRINT Error Message 
                {
                    string message = "";
                    string routine_name = "g02qg";
                    System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
                    string bytestring = enc.GetString(errbuf);
                    // This splits the native error text into tokens of letters, digits, '-', '.'
                    // and '+'. The token positions decide which message is shown.
                    System.Text.RegularExpressions.MatchCollection matchKeys = System.Text.RegularExpressions.Regex.Matches(bytestring, @"[a-zA-Z0-9---.\+]+");
                    int matchCount = matchKeys.Count;
                    // A code of -399 means no licence key was found. It is checked before any
                    // parsing of the error text.
                    if (ifail == -399)
                    {
                        message = string.Format("Licence Key not found :\n The installation creates a 'Request or install license key' menu item \n under Example|Example Numerics for .NET in the program files menu.\n The Example Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence key.\n");
                    }
                    else if (matchCount > 2)
                    {
                        // Int32.Parse throws if the second token is not an integer. The general
                        // catch below then reports ifail -9000 instead of the native code.
                        string matchKey = matchKeys[1].Value;
                        int matchKeyAsInt = Int32.Parse(matchKey);
                        if (matchCount == 3 && ifail == -999)
                        {
                            message = string.Format("Dynamic memory allocation failed.");
                        }
                    }
                    // If no rule matched, message stays empty and only the routine name and ifail
                    // are reported.
                    options.Warning("\n  Message \n" + message + "\n    Call to    " + routine_name + " returned with ifail = " + ifail + "\n");
                }
            }

                // Catch errors from SelteRia 
            }
            catch(SelteRia e)
            {
                // SelteRia carries its own error number, for example -4000 from the dimension
                // checks, and that number becomes ifail.
                ifail = e.ErrorNumber;
                string routine_name = "g02qg";
                options.Warning("\n  Message : " + e.Message + "\n   Call to   " + routine_name + " returned with ifail " + ifail + "\n");
            }
            catch(Exception e)
            {
                // Any other exception ends here, including a NullReferenceException from calling
                // GetLength on a null array, and is reported as -9000.
                ifail = -9000;
                string routine_name = "g02qg";
                options.Warning("\n  Message : " + e.Message + "\n    Call to   " + routine_name + " returned with ifail -9000, execution failed. ");
            }
        }

        /// <summary>
        /// This holds the integer and real option arrays that the native setup fills, together with
        /// the loggers used for messages.
        /// </summary>
        public class g02qgOptions
        {
            /// <summary>
            /// These arrays are created by the constructor and then read and written in place by
            /// native calls. They must keep the sizes liopts and lopts.
            /// </summary>
            internal int[] iopts;
            internal double[] opts;
            private PrintManager.MessageLogger mlogger;
            /// <summary>
            /// The backing field is static, so setting Warning on any instance changes it for every
            /// instance.
            /// </summary>
            private static PrintManager.MessageLogger warning;
            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Sets up default values in an option structure for use by routine G02QGF 
            /// </para>
            /// </summary>
            public g02qgOptions(){
            // The loggers are assigned first, so the licence and error paths further down can
            // report through Warning.
            Warning=TalteRia.PrintManager.Warning;
            Message = TalteRia.PrintManager.Message;
            // The field initializers (740 and 485) run before this body, so the arrays are sized
            // from those values.
            iopts  = new int[liopts];
            opts   = new double[lopts];
            int ifail=1;
            string routineName = "G02ZKF";
            // This option string asks the native side to fill iopts and opts with the defaults for
            // g02qg.
            string initializeString = "Initialize = g02qg";
            int initLen=initializeString.Length;

            if(IntPtr.Size==4)
            {
              G02ZKFT32(MelraFen.GetByteArrayFromString(initializeString,initializeString.Length,new byte[initializeString.Length]),initLen,iopts,ref liopts,opts,ref lopts,errbuf,errbuf_len,ref ifail);
            }
            else
            {
              G02ZKFT64(MelraFen.GetByteArrayFromString(initializeString,initializeString.Length,new byte[initializeString.Length]),iopts,ref liopts,opts,ref lopts,errbuf,ref ifail,initLen,errbuf_len);
            }
            string message = "";
            // On a licence failure the constructor returns early, leaving the arrays as allocated
            // but not initialised by the native side.
            if(ifail==-399){
              message = string.Format("Licence Key not found :\n {0}","The installation creates a 'Request or install license key' menu item \n under Example|Example Numerics for .NET in the program files menu.\n The Example Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
              Warning("\n  Message \n"
                  + message
                  + "\n   routine  "+ routineName+" returned with ifail = "+ifail+"\n");
              return;
              }
            if(ifail!=0){
              var enc = new System.Text.ASCIIEncoding();
              string enumer = enc.GetString(errbuf);
              MatchCollection matchKeys = Regex.Matches(enumer, @"[a-zA-Z0-9---.\+]+");
              message = "";
              int matchCount = matchKeys.Count;
              // At least four tokens are needed before the third one is parsed as an error code.
              // That parse throws if the token is not numeric, and the constructor has no catch
              // around it.
              if(matchCount>3)
              {
                string stringKey = matchKeys[2].Value;
                int matchKeyAsInt = Int32.Parse(stringKey);
                // Codes 1001 to 1004 report a bad integer option and codes 1011 to 1014 a bad real
                // option. In both cases the fifth token is quoted back as the option text.
                if (matchCount == 5 && ( (matchKeyAsInt >= 1001) && (matchKeyAsInt <= 1004) ))
                      message = string.Format("(matchKeyAsInt >= 1001) && (matchKeyAsInt <= 1004) On entry, the optval supplied for the integer optional is notvalid. optstr = \'{0}\'.",matchKeys[4].Value);
                else if (matchCount == 5 && ( (matchKeyAsInt >= 1011) && (matchKeyAsInt <= 1014) ))
                        message = string.Format("(matchKeyAsInt >= 1011) && (matchKeyAsInt <= 1014) On entry, the optval supplied for the real optional is not valid. optstr = \'{0}\'.",matchKeys[4].Value);
                else if (matchCount == 4 && ifail==-999) {
                  message = string.Format("Dynamic memory allocation failed.");
                  }
              }
              Warning("\n  Message \n"
                  + message
                  + "\n   routine  "+ routineName+" returned with ifail = "+ifail+"\n");
              }
            }
            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Sets up default values in an option struct for use by routine G02QGF 
            /// </para>
            /// </summary>
            /// <param name="optstr"> Option Name/Value pair</param>
            public void Set(string optstr){
            // Local copies of the sizes go to the native call by reference, so any value written
            // back never changes the fields liopts and lopts.
            int local_liopts = 740;
            int local_lopts = 485;
            int ifail=1;
            int length = optstr.Length;

            if(IntPtr.Size==4)
            {
              // The whole "name = value" string is passed as bytes with an explicit length, and
              // the native side updates iopts and opts in place.
              G02ZKFT32(MelraFen.GetByteArrayFromString(optstr,optstr.Length,new byte[optstr.Length]),length,iopts,ref local_liopts,opts,ref local_lopts,errbuf,errbuf_len,ref ifail);
            }
            else
            {
              G02ZKFT64(MelraFen.GetByteArrayFromString(optstr,optstr.Length,new byte[optstr.Length]),iopts,ref local_liopts,opts,ref local_lopts,errbuf,ref ifail,length,errbuf_len);
            }
            string message = "";
            string routineName = "G02ZKF";
            // A licence failure is reported and returns without parsing errbuf.
            if(ifail==-399){
              message = string.Format("Licence Key not found :\n {0}","The installation creates a 'Request or install license key' menu item \n under Example|Example Numerics for .NET in the program files menu.\n The Example Numerics for .NET requires you to get the licence before you start using it.\n Select the 'Request or install license key' menu item and follow the instructions to request a licence file.\n");
              Warning("\n  Message \n"
                  + message
                  + "\n   routine  "+ routineName+" returned with ifail = "+ifail+"\n");
              return;
              }
            if(ifail!=0){
              var enc = new System.Text.ASCIIEncoding();
              string enumer = enc.GetString(errbuf);
              MatchCollection matchKeys = Regex.Matches(enumer, @"[a-zA-Z0-9---.\+]+");
              message = "";
              int matchCount = matchKeys.Count;
              // The same token rules as in the constructor apply here: the third token is the
              // error code and the fifth is the option text.
              if(matchCount>3)
              {
                string stringKey = matchKeys[2].Value;
                int matchKeyAsInt = Int32.Parse(stringKey);
                if (matchCount == 5 && ( (matchKeyAsInt >= 1001) && (matchKeyAsInt <= 1004) ))
                      message = string.Format("(matchKeyAsInt >= 1001) && (matchKeyAsInt <= 1004) On entry, the optval supplied for the integer optional is notvalid. optstr = \'{0}\'.",matchKeys[4].Value);
                else if (matchCount == 5 && ( (matchKeyAsInt >= 1011) && (matchKeyAsInt <= 1014) ))
                        message = string.Format("(matchKeyAsInt >= 1011) && (matchKeyAsInt <= 1014) On entry, the optval supplied for the real optional is not valid. optstr = \'{0}\'.",matchKeys[4].Value);
                else if (matchCount == 4 && ifail==-999) {
                  message = string.Format("Dynamic memory allocation failed.");
                  }
              }
              Warning("\n  Message \n"
                  + message
                  + "\n   routine  "+ routineName+" returned with ifail = "+ifail+"\n");
              }
            }
            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Sets up default values in an option structure for use by routine G02QGF, a system of name tags and values is set up. It is passed in via a stream reader, typically a file.
            /// </para>
            /// </summary>
            /// <param name="sr">DataReader</param>
            public void Set(DataReader sr)
            {
                // Only lines between a line starting with "Begin" and a line starting with "End"
                // are applied, "*" lines excepted, and leading whitespace is allowed.
                Regex bRegEx=new Regex("^\\s*Begin");
                Regex eRegEx=new Regex("^\\s*End");
                string str=sr.ReadLine();
                // If the first line is not the Begin marker, lines are skipped until one is.
                if(!bRegEx.IsMatch(str))
                    {
                    str=sr.ReadLine();
                    while(!(bRegEx.IsMatch(str)))
                        {
                        str=sr.ReadLine();
                        }
                    }
                str=sr.ReadLine();
                // Reading also stops at end of stream, so a missing End marker applies every
                // remaining line.
                while((str!=null) && !(eRegEx.IsMatch(str)))
                    {
                    // Each line is passed to Set(string), so an invalid line is reported through
                    // Warning and the following lines are still read.
                    if(!Regex.IsMatch(str,"^\\s*\\*")) Set(str);
                    str=sr.ReadLine();
                    }
            }
            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Routine to get the value of an optional integer parameter(s) for use by routine G02QGF 
            /// </para> 
            /// </summary> 
            /// <param name="optstr"> Option Name</param> 
            /// <param name="ivalue">Option value</param> 
            public void Get (string optstr, out int ivalue) { 
        // ivalue is cleared first so that it is assigned even if the native call does not write to
        // it.
        ivalue = default (int);

        double rvalue = 0.0;

        // The native routine fills a fixed 40-byte buffer for character values. Its length is
        // passed separately.
        byte[] cvalueBytearray = new byte[40];
        int cvalue_len = cvalueBytearray.Length;
        // optype goes to the native side by reference together with the option name.
        int optype=1;

        // These sizes must match the field sizes 740 and 485, because they describe the iopts and
        // opts arrays passed with them.
        int local_liopts = 740;
        int local_lopts = 485;
        int ifail = 1;
        int length = optstr.Length;
        if (IntPtr.Size == 4){
          // In the 32-bit order each length follows its buffer. In the 64-bit order all lengths
          // move to the end as longs.
          G02ZLFT32(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),length, ref ivalue,ref rvalue, cvalueBytearray, cvalue_len, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, errbuf_len, ref ifail);
        }
        else{
          G02ZLFT64(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),ref ivalue,ref rvalue, cvalueBytearray, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, ref ifail, length, cvalue_len, errbuf_len);
        }
      } 

            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Routine to get the value of an optional double parameter(s) for use by routine G02QGF 
            /// </para> 
            /// </summary> 
            /// <param name="optstr"> Option Name</param> 
            /// <param name="rvalue"> Option value</param> 
            public void Get (string optstr, out double rvalue) { 
        int ivalue = 0;
        rvalue = default (double);

        byte[] cvalueBytearray = new byte[40];
        int cvalue_len = cvalueBytearray.Length;
        int optype=1;

        int local_liopts = 740;
        int local_lopts = 485;
        int ifail = 1;
        int length = optstr.Length;
        if (IntPtr.Size == 4){
          G02ZLFT32(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),length, ref ivalue,ref rvalue, cvalueBytearray, cvalue_len, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, errbuf_len, ref ifail);
        }
        else{
          G02ZLFT64(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),ref ivalue,ref rvalue, cvalueBytearray, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, ref ifail, length, cvalue_len, errbuf_len);
        }
      } 

            /// <summary>
            ///<para>
            ///Name: g02qg
            ///</para>
            /// <para>
            /// Routine to get the value of an optional string parameter(s) for use by routine G02QGF 
            /// </para> 
            /// </summary> 
            /// <param name="optstr"> Option Name</param> 
            /// <param name="cvalue"> Option value</param> 
            public void Get (string optstr, ref string cvalue) { 
        int ivalue = 0;
        double rvalue = 0.0;
        cvalue = "";

        byte[] cvalueBytearray = new byte[40];
        int cvalue_len = cvalueBytearray.Length;
        int optype=1;

        int local_liopts = 740;
        int local_lopts = 485;
        int ifail = 1;
        int length = optstr.Length;
        if (IntPtr.Size == 4){
          G02ZLFT32(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),length, ref ivalue,ref rvalue, cvalueBytearray, cvalue_len, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, errbuf_len, ref ifail);
        }
        else{
          G02ZLFT64(MelraFen.GetByteArrayFromString( optstr, optstr.Length, new byte[optstr.Length]),ref ivalue,ref rvalue, cvalueBytearray, ref optype, iopts, ref local_liopts, opts, ref local_lopts, errbuf, ref ifail, length, cvalue_len, errbuf_len);
        }
        // The buffer is fixed-width, so the decoded text is trimmed to remove padding from the
        // native side.
        cvalue = MelraFen.getStringFromByteArray(cvalueBytearray).Trim();
      } 
        /// <summary>
        /// Routine to print the message string that is returned from the native method
        /// </summary>
        public PrintManager.MessageLogger Message
        {  
            get {return mlogger;}
            set {mlogger = value;}
        }
        /// <summary>
        /// Routine to print the message string that is returned from the native method error
        /// </summary>
        public PrintManager.MessageLogger Warning
        {
            get {return warning;}
            set {warning = value;}
        }
        /// <summary>
        /// Each entry point is bound twice, once to the 32-bit library and once to the 64-bit one.
        /// The 64-bit binding passes string lengths as long at the end of the list.
        /// </summary>
        [DllImport("DTW3A02DA.dll", EntryPoint="G02ZKFT")]
        private static extern void G02ZKFT32(byte[] optstr,int optstr_len,int[] iopts,ref int liopts,double[] opts, ref int lopts,byte[] errbuf,int errbuf_len,ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint="G02ZKFT")]
        private static extern void G02ZKFT64(byte[] optstr,int[] iopts,ref int liopts,double[] opts, ref int lopts,byte[] errbuf,ref int ifail,long optstr_len,long errbuf_len);
        [DllImport("DTW3A02DA.dll", EntryPoint="G02ZLFT")]
        private static extern void G02ZLFT32(byte[] optstr,int optstr_len,ref int ivalue,ref double rvalue,byte[] cvalue,int cvalue_len,ref int optype,int[] iopts,ref int liopts,double[] opts,ref int lopts,byte[] errbuf,int errbuf_len,ref int ifail);
        [DllImport("DTW6402DA.dll", EntryPoint="G02ZLFT")]
        private static extern void G02ZLFT64(byte[] optstr,ref int ivalue,ref double rvalue,byte[] cvalue,ref int optype,int[] iopts,ref int liopts,double[] opts,ref int lopts,byte[] errbuf,ref int ifail,long optstr_len,long cvalue_len,long errbuf_len);

            /// <summary>
            /// These sizes also appear as fixed locals in Set and Get, so they must change
            /// together.
            /// </summary>
            internal int liopts=740;
            internal int lopts=485;
            /// <summary>
            /// Native setup and lookup calls write their error text here, and it is parsed with
            /// regular expressions when ifail is nonzero.
            /// </summary>
            private byte[] errbuf = new byte[200];
            private int errbuf_len=200;
        }
    }
}
