namespace DalraVan
{
    using TalteRia;
    using System;

    /// <summary>
    /// F01VLE is an example program for the real F01VLF routine.
    /// </summary>
    public class F01VLE
    {
        /// <summary>
        /// Run with exactly one argument to use that path as the data file; otherwise the default
        /// path below is used.
        /// </summary>
        private static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                datafile = args[0];
            }
            StartExample();
        }

        /// <summary>
        /// Method that does the work for the example C#.Net application.
        /// This method reads a real matrix A stored in RFP format
        /// and then computes the packed representation for A. 
        /// </summary>
        public static void StartExample()
        {
            try
            {
                DataReader datain = new DataReader(datafile);

                // Scalars
                int nout    = 1;
                int errout  = 0;
                int width   = 80; 
                string diag = "N";
                string labrow  = "I";
                string outform ="G";
                string rowcol  ="N";
                string form    ="F5.2"; 
                int ncola      = 0;
                int lenarf     = 0;
                int lenap      = 0;
                string titleAP = "";
                string titleARF = "";
                string transr = "";
                string uplo = "";
                double[] ap;        // Use up half the size
                double[] arf;      // Size dependent array
                string[] crvlbl = new string[1];       
                string[] cvlbl  = new string[1];               
                int info;        

                System.Console.WriteLine(" {0}", "F01VLF Example Program Results");
                datain.Reset();

                // Skip the heading in the data file and read the data.
                System.Console.WriteLine("");
                datain.Reset();
                // The data file gives the order of the matrix first, then the uplo and transr
                // flags.
                ncola  = int.Parse(datain.Next());
                uplo   = datain.Next();
                transr = datain.Next();           
                // Packed and RFP storage both hold n(n+1)/2 elements, so the two lengths are
                // always equal; for n = 3 each is 6.
                lenap  = ncola*(ncola+1)/2;           
                lenarf = ncola*(ncola+1)/2;
                ap     = new double[lenap];
                arf    = new double[lenarf];                            
                datain.Reset();        
                // InvariantCulture means a '.' decimal point is read the same way whatever the
                // machine locale is.
                for (int i=0; i < lenarf; i++)
                   arf[i] = double.Parse(datain.Next(),System.Globalization.CultureInfo.InvariantCulture);

                // Print the RFP array ARF using X04CB
                titleARF =  "RFP Packed Array ARF:";
                errout  =  0;               
                X04.x04cb(outform,diag,lenarf,nout,arf,form,titleARF,labrow,
                          cvlbl,rowcol,crvlbl,width,errout,out errout);   
                          
                // Convert RFP to packed using F01VL             
                System.Console.WriteLine("");
                info    =  0;            
                // The output ap must already be allocated with lenap elements, because the routine
                // fills it and does not resize it.
                F01.f01vl(transr,uplo,ncola,arf,ap,out info);
                
                titleAP = "Packed Array AP:     ";
                errout   = 0;      
                X04.x04cb(outform,diag,lenap,nout,ap,form,titleAP,labrow,
                          cvlbl,rowcol,crvlbl,width,errout,out errout);              
            }
            catch (System.Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                System.Console.WriteLine("Exception Raised");
            }                              
         }         
         private static string datafile = "ExampleData/f01vle.d";
    }
}
