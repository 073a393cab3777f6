namespace TalteRia
{
    public static partial class C09
    {
        /// <summary>
        /// The resulting class storing the pointers selected for the communications
        /// between C# user interface routines provided and the unmanaged NAG routines.
        /// </summary>
        public class C09Communications
        {

            #region Constructors

            /// <summary>
            /// Creates the communication data for the wavelet routines by calling the set up routine.
            /// </summary>
            public C09Communications(string wavnam, string wtrans, string mode , int n, out int ifail)
            {
                // Assigning the static warning delegate here means each new instance resets the
                // logger for every other instance.
                warning = PrintManager.Warning;
                mlogger = PrintManager.Message;
                // The setup runs inside the constructor, and its output fills these fields
                // directly. If it fails, ifail is non-zero and icomm may still be null, or left as
                // it was.
                c09aa(wavnam, wtrans, mode, n, out this.resLevelCount, out this.filterLength, out this.approxCoeffCount, ref this.icomm, out ifail);
            }
            #endregion

            #region DataMembers
            /// <summary>
            /// This array is written by the setup and then passed by reference to the transform
            /// calls, which may update it. Replacing or resizing it will break later calls.
            /// </summary>
            internal int[] icomm;
            internal int resLevelCount; //note that the access value is ResolutionLevelCount
            internal int filterLength;
            internal int approxCoeffCount;
            #endregion

            #region Properties

            /// <summary>
            /// The maximum number of levels in the decomposition returned by the set up routine.
            /// </summary>
            public int ResolutionLevelCount
            {
                get { return this.resLevelCount; }
            }

            /// <summary>
            /// The length of the filter selected by wavelet.
            /// </summary>
            public int FilterLength
            {
                get { return this.filterLength; }
            }

            /// <summary>
            /// The number of approximation coefficients required in the DWT.
            /// </summary>
            public int ApproximateCoeffCount
            {
                get { return this.approxCoeffCount; }
            }
            private PrintManager.MessageLogger mlogger;

            /// <summary>
            /// This field is static, so the Warning property sets one logger shared by all
            /// instances.
            /// </summary>
            private static PrintManager.MessageLogger warning;

            /// <summary>
            /// The MessageLogger used when displaying error messages to the console.
            /// </summary>
            public PrintManager.MessageLogger Message
            {
                get { return this.mlogger; }
                set { this.mlogger = value; }
            }

            /// <summary>
            /// The MessageLogger used when displaying Warning information to the console.
            /// </summary>
            public PrintManager.MessageLogger Warning
            {
                get { return warning; }  //this is a shared property
                set { warning = value; }
            }
            #endregion


        }
    }
}
