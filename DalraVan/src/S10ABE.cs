using System;
using TalteRia;

namespace DalraVan
{
	/// <summary>
	/// The S10ABE class provides the means to run the 
	/// example for s10ab.
	/// The data for the example are input from the file s10abe.d.
	/// </summary>
	public class S10ABE
	{
		/// <summary>
		/// If the input data file location has been specified on  
		/// the command line it replaces the default data file name; 
		/// execution is then started in the method StartExample.
		/// </summary>
        static void Main(string[] args)
        {

            // Only exactly one argument replaces the default file; any other count keeps the
            // default path.
            if (args.Length == 1)
            {
                datafile = args[0];
            }

            // StartExample reads the static datafile, so the argument check must come first.
            StartExample();
        }

        /// <summary>
		/// Reads and prints results for each datapoint; switches warnings off.
		/// </summary>
        public static void StartExample()
        {
            // An exception from opening the file or from the headings is reported below, and the
            // loop is never run.
            try // Begin try block
            {
                // Switch warnings off
                PrintManager.Warning = new PrintManager.MessageLogger(discardmessage);
                // Open the input data file for reading
                DataReader datareader = new DataReader(datafile);

                System.Console.WriteLine("s10ab Example Program Results");
                // This Reset comes before any value is read, so the loop's first Reset/Next pair
                // starts from this position.
                datareader.Reset();
                System.Console.WriteLine("");
                // The heading labels are spaced over the 12-, 12- and 7-wide columns of each row.
                System.Console.WriteLine(" {0}","     x           y        ifail");
                System.Console.WriteLine("");
                try // Begin try block
                {
                    double x;
                    double y;
                    int ifail;
                    // Loop continues until an exception is thrown, e.g., the 
                    // reader reaches the end of the input data file.
                    while (true) 
                    {
                        // Every Next in the loop is preceded by Reset, the same pairing used
                        // before the first value.
                        datareader.Reset();
                        // InvariantCulture fixes '.' as the decimal separator on every locale.
                        x = Double.Parse(datareader.Next(), System.Globalization.CultureInfo.InvariantCulture); 

					    y = S.s10ab(x,out ifail);
					    // Only a negative ifail is treated as failure; zero or positive codes
					    // print a normal row.
					    if (ifail >= 0) 
					    {
						    System.Console.WriteLine("  {0,12:e3}{1,12:e3}{2,7}", x,y,ifail);
					    }
					    else 
					    {
						    // The failure is reported and the loop continues with the next value.
						    System.Console.WriteLine("** s10ab failed with ifail = {0,5}", ifail);					
					    }
                    }

				}
				catch
				{
                    // We have reached the end of the input data file.
                }
            } // End try block
            catch (Exception e) // Catch any error messages thrown
            {
                // This handler is reached, for example, when the data file cannot be opened.
                System.Console.WriteLine(e.Message);
                System.Console.WriteLine("Exception Raised");
            } // End catch
        }


        /// <summary>
        ///  Provides the means to discard messages during the example program.
        /// </summary>

        static void discardmessage(string message)
        {

        }


		/// <summary>
		/// Local data declaration
		/// </summary>
		static private string datafile = "ExampleData/s10abe.d"; 

	}
}
