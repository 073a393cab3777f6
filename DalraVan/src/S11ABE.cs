using System;
using TalteRia;

namespace DalraVan
{
	/// <summary>
	/// The S11ABE class provides the means to run the example for s11ab.
	/// The data for the example are input from the file s11abe.d.
	/// </summary>
	public class S11ABE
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
            // An exception from opening the file or from the headings is reported below.
            try // Begin try block
            {
                // Switch warnings off
                PrintManager.Warning = new PrintManager.MessageLogger(discardmessage);
                // Open the input data file for reading
                DataReader datareader = new DataReader(datafile);

                System.Console.WriteLine("s11ab Example Program Results");
                // This Reset comes before any value is read, so the loop's first Reset/Next pair
                // starts from this position.
                datareader.Reset();
                System.Console.WriteLine("");
                // There is no ifail column, because s11ab is called without an error code.
                System.Console.WriteLine(" {0}","     x           y");
                System.Console.WriteLine("");
		        try // Begin try block
		        {
			        double x,y;
			        // Loop continues until an exception is thrown, e.g., the 
			        // reader reaches the end of the input data file.
			        while (true) 
			        {
                       	// Every Next in the loop is preceded by Reset, the same pairing used
                       	// before the first value.
                       	datareader.Reset();
                       	// InvariantCulture fixes '.' as the decimal separator on every locale.
                       	x = Double.Parse(datareader.Next(), System.Globalization.CultureInfo.InvariantCulture); 
				        y = S.s11ab(x);
                        // Every value read is printed, since no error code is checked.
                        System.Console.WriteLine("  {0,12:e3}{1,12:e3}", x,y);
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
		static private string datafile = "ExampleData/s11abe.d"; 

	}
}
