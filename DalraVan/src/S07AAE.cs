using System;
using TalteRia;

namespace DalraVan
{
	/// <summary>
	/// The S07AAE class provides the means to run the 
	/// example for s07aa.
	/// The data for the example are input from the file s07aae.d.
	/// </summary>
	public class S07AAE
	{
		/// <summary>
		/// If the input data file location has been specified on  
		/// the command line it replaces the default data file name; 
		/// execution is then started in the method StartExample.
		/// </summary>
        static void Main(string[] args)
        {

            // Only exactly one argument replaces the default file; with none, or with two or more,
            // the default path is kept.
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
            // An exception from opening the file or from the headings is reported below, and
            // nothing from the loop is run.
            try // Begin try block
            {
                // Switch warnings off
                PrintManager.Warning = new PrintManager.MessageLogger(discardmessage);
                // Open the input data file for reading
                DataReader datareader = new DataReader(datafile);

                System.Console.WriteLine("s07aa Example Program Results");
                // This Reset comes before the headings and any read, so the loop's first
                // Reset/Next pair starts from this reader position.
                datareader.Reset();
                System.Console.WriteLine("");
                // The heading labels are spaced to sit over the two 12-wide columns and the 7-wide
                // ifail column.
                System.Console.WriteLine(" {0}","     x           y         ifail");
                System.Console.WriteLine("");
                try // Begin try block
                {
                    double x,y;
                    int ifail;

                    // Loop continues until an exception is thrown, e.g., the 
                    // reader reaches the end of the input data file.
                    while (true) 
                    {
                        // Every Next in the loop is preceded by Reset, the same pairing used
                        // before the first value.
                        datareader.Reset();
                        // InvariantCulture makes '.' the decimal separator whatever the machine's
                        // locale.
                        x = Double.Parse(datareader.Next(), System.Globalization.CultureInfo.InvariantCulture);

                        // Function s07aa
                        y = S.s07aa(x,out ifail);
                        // A zero or positive ifail still yields a printed row; only a negative
                        // ifail counts as failure.
                        if (ifail >= 0) 
                        {
                            // The two e3 fields are printed with no space between them, so each
                            // 12-wide column supplies its own padding.
                            System.Console.WriteLine("  {0,12:e3}{1,12:e3}{2,7}", x,y,ifail);
                        }
                        else 
                        {
                            System.Console.WriteLine("** s07aa failed with ifail = {0,5}", ifail);
                            // This example stops at the first failure instead of reading more
                            // values.
                            break;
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
		static private string datafile = "ExampleData/s07aae.d"; 

	}
}
