namespace DalraVan
{
   using TalteRia;
   using System;

   /// <summary>
   /// F01VHE provides an example for F01VHF, a routine to unpack a complex
   /// matrix stored in RFP format into the full format.
   /// </summary>
   public class F01VHE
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
         // Any failure while reading, parsing or calling the library is caught here, and only its
         // message is printed.
         try
         {                                    
            DataReader datain = new DataReader(datafile);                        
                                                
            // Scalars
            int    nout         = 1;
            int    errout       = 0;
            int    width        = 80; 
            string usefrm       = "B";
            string diag         = "N";
            string labrow       = "I";
            string outform      = "G";
            string labcol       = "N";
            string form         = "F5.2"; 
            int    lda          = 0;
            int    ncola        = 0;
            int    lenarf       = 0;
            string titleRFP     = "";
            string titleFull    = "";
            string transr       = "";
            string uplo         = "";
            Complex[,] a;            // Size dependent array
            Complex[]  arf;          // Size dependent array
            string[] crvlbl = new string[1];        
            string[] cvlbl  = new string[1];              
            int info;                    
                                           
            System.Console.WriteLine(" {0}", "F01VHF Example Program Results");
            datain.Reset();

            // Skip the heading in the data file and read the data.
            System.Console.WriteLine("");
            datain.Reset();
            // The data file gives the order of the matrix first, then the uplo and transr flags.
            ncola   = int.Parse(datain.Next());
            uplo    = datain.Next();
            transr  = datain.Next();
            // A is square, so its leading dimension is its order.
            lda     = ncola;
            // A triangle of an n by n matrix holds n(n+1)/2 elements; for n = 4 that is 10.
            lenarf  = ncola*(ncola+1)/2;
            arf     = new Complex[lenarf];
            a       = new Complex[lda, ncola];
            datain.Reset();        
            // Exactly lenarf values are read, in the order the RFP array stores them.
            for (int i=0; i < lenarf; i++)
               arf[i] = Complex.Parse(datain.Next());

            // Print the RFP array ARF using X04DB
            titleRFP  = "RFP Packed Array ARF:";
            errout    = 0;         
            X04.x04db(outform,diag,lenarf,nout,arf,usefrm,form,titleRFP,labrow,
               cvlbl,labcol,crvlbl,width,errout,out errout);

            // Convert to full array including diagonal
            System.Console.WriteLine("");
            info = 0;
            // The value of info set above is not used, because an out argument is always assigned
            // by the callee.
            F01.f01vh(transr,uplo,ncola,arf,a,out info);

            titleFull  = "Unpacked Matrix A:   ";
            errout     = 0;       
            // uplo is passed as the matrix type so that only the triangle that was unpacked is
            // printed.
            X04.x04db
               (uplo,diag,ncola,ncola,a,usefrm,form,titleFull,labrow,cvlbl,labrow,
                crvlbl,width,errout,out errout);
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }        

      // member variable declarations
      private static string datafile = "ExampleData/f01vhe.d";
   }
}
