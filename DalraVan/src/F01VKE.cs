namespace DalraVan
{
    using TalteRia;
    using System;

    /// <summary>
    /// F01VKE An example program for the complex F01VKF routine, and
    /// involves converting a matrix from packed format to RFP format.
    /// </summary>
    public class F01VKE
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
        /// </summary>      
        public static void StartExample()
        {
            try 
            {                                     
               DataReader datain = new DataReader(datafile);  
                                                  
               // Scalars
               int    nout        = 1;
               int    errout      = 0;
               int    width       = 80; 
               string usefrm      = "B";
               string diag        = "N";
               string labrow      = "I";
               string outform     = "G";
               string labcol      = "N";
               string form        = "F5.2";                
               int    ncola       = 0;
               int    lenarf      = 0;
               int    lenap       = 0;
               string titleARF    = "";
               string titleAP     = "";
               string transr      = "";
               string uplo        = "";
               Complex[] ap;      // packed array
               Complex[] arf;     // RFP array
               string[] crvlbl = new string[1];
               string[] cvlbl  = new string[1]; 
               int info;                   
                                           
               System.Console.WriteLine(" {0}", "F01VKF Example Program Results");
               datain.Reset();
             
               // Skip the heading in the data file and read the data.
               System.Console.WriteLine("");
               datain.Reset();
               // The data file gives the order of the matrix first, then the uplo and transr
               // flags.
               ncola  = int.Parse(datain.Next());
               uplo   = datain.Next();           
               transr = datain.Next(); 
               // Packed and RFP storage both hold n(n+1)/2 elements, so the two lengths are always
               // equal; for n = 3 each is 6.
               lenap  = ncola*(ncola+1)/2; 
               lenarf = ncola*(ncola+1)/2;   
               ap     = new Complex[lenap];   
               arf    = new Complex[lenarf];               
               datain.Reset();        
               // Exactly lenap complex values are read, in packed order.
               for (int i=0; i < lenap; i++)
                  ap[i] = Complex.Parse(datain.Next());

               // Print the packed array AP using X04DB
               titleAP  = "Packed Array AP:     ";
               errout   = 0;       
               X04.x04db(outform,diag,lenap,nout,ap,usefrm,form,titleAP,labrow,
                         cvlbl,labcol,crvlbl,width,errout,out errout);             
               
               // Convert packed to RFP using F01VK             
               System.Console.WriteLine("");
               info = 0;
               // The output arf must already be allocated with lenarf elements, because the
               // routine fills it and does not resize it.
               F01.f01vk(transr,uplo,ncola,ap,arf,out info);
               
               // Print the matrix on the console window using X04DB 
               titleARF  = "RFP Packed Array ARF:";
               errout    = 0;    
               // The RFP result is printed as one column of lenarf values, the same shape as the
               // packed input.
               X04.x04db(outform,diag,lenarf,nout,arf,usefrm,form,titleARF,labrow,
                         cvlbl,labcol,crvlbl,width,errout,out errout);                             
            }
            catch (System.Exception exc)
            {
               System.Console.WriteLine(exc.Message);
               System.Console.WriteLine("Exception Raised");
            }  
      }    
      private static string datafile = "ExampleData/f01vke.d";
    }
}
