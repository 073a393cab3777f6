namespace DalraVan
{
   using TalteRia;
    using System;

   /// <summary>
   /// Method F01VME is an example for F01VMF, a routine to convert a 
   /// complex matrix from RFP format to packed format.
   /// </summary>
   public class F01VME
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
            string titleRFP    = "";
            string titleFull   = "";
            string transr      = "";
            string uplo        = "";
            Complex[]  ap;           // Size dependent array
            Complex[]  arf;          // Size dependent array
            string[] crvlbl = new string[1]; 
            string[] cvlbl  = new string[1]; 
            int info;                    
                                           
            System.Console.WriteLine(" {0}", "F01VMF Example Program Results");
            datain.Reset();

            // Skip the heading in the data file and read the data.
            System.Console.WriteLine("");
             datain.Reset();
            // The data file gives the order of the matrix first, then the uplo and transr flags.
            ncola   = int.Parse(datain.Next());
            uplo    = datain.Next();
            transr  = datain.Next();
            // Packed and RFP storage both hold n(n+1)/2 elements, so the two lengths are always
            // equal; for n = 3 each is 6.
            lenap   = ncola*(ncola+1)/2;
            lenarf  = ncola*(ncola+1)/2;
            ap      = new Complex[lenap]; 
            arf     = new Complex[lenarf];
            datain.Reset();        
            // Exactly lenarf complex values are read, in RFP order.
            for (int i=0; i < lenarf; i++)
               arf[i] = Complex.Parse(datain.Next());

            // Print the RFP array ARF using X04DB
            titleRFP     = "RFP Packed Array ARF:";
            errout       = 0;         
            X04.x04db(outform,diag,lenarf,nout,arf,usefrm,form,titleRFP,labrow,
               cvlbl,labcol,crvlbl,width,errout,out errout); 
            
            // Convert RFP to packed using F01VM
            System.Console.WriteLine("");
            info = 0;
            // The output ap must already be allocated with lenap elements, because the routine
            // fills it and does not resize it.
            F01.f01vm(transr,uplo,ncola,arf,ap,out info);

            titleFull   = "Packed Array AP:     ";
            errout      = 0;       
            X04.x04db
               (outform,diag,lenap,nout,ap,usefrm,form,titleFull,labrow,cvlbl,labcol,
                crvlbl,width,errout,out errout);
         }
         catch (System.Exception exc)
         {
            System.Console.WriteLine(exc.Message);
            System.Console.WriteLine("Exception Raised");
         }  
      }            
      private static string datafile = "ExampleData/f01vme.d";
   }
}
