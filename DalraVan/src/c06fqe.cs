/*
 * Reads m sequences of length n, one row each, into interleaved storage. It first prints the data
 * expanded by c06gs into real and imaginary parts. It then transforms them in place with c06fq
 * using "Initial" and prints the real results. Finally it restores the input by calling c06fp with
 * "Subsequent" on the same _RealPart array, followed by c06gq. Records are read in a loop until
 * reading or parsing throws.
 */
using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
	public class C06FQE
	{
		private static String datafile ;
		#region Main
		private static void Main(String[] args)
		{
			// Exactly one argument overrides the data file path; any other count uses the default
			// path.
			if(args.Length == 1)
			{
				datafile = args[0];
			}
			else
			{
				datafile = "ExampleData/c06fqe.d";
			}
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			double[] a;
			
			int ifail, j;
			
			try
			{
				DataReader r = new DataReader(datafile);
				
				Console.WriteLine("c06fq Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				
				try
				{
					// The loop has no exit test of its own. A read or parse exception ends it, and
					// the empty catch absorbs that exception.
					while(true)
					{
						r.Reset();
						int m = Int32.Parse(r.Next());
						int n = Int32.Parse(r.Next());
						
						if((m >= 1) && (n >= 1))
						{
							double[] _RealPart;
							_RealPart = new double[(2*n)];
							double[] x, y;
							x = new double[(m * n)];
							y = new double[(m * n)];
							a = new double[(m * n)];
							
							//	Read the original data from data file

							for(j = 1; j <= m; ++j)
							{
								r.Reset();
								for(int _Iterator=0; _Iterator <= (n-1) ; ++_Iterator)
								{
									// Value _Iterator of row j sits at index _Iterator*m + j-1.
									// For example, with m = 2 and n = 4, row 2 position 3 is at
									// index 3*2 + 1 = 7.
									a[(_Iterator*m) + j-1] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
								}
							}
							
							Console.WriteLine("");
							Console.WriteLine(" {0}", "Original data values");
							Console.WriteLine("");
							
							for(j=1; j <=m; ++j)
							{
								Console.Write(" {0}", "");
								for(int _Iterator = 0; _Iterator <= (n - 1); ++_Iterator)
								{
									Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
								}
								Console.WriteLine();
							}
							
							Console.WriteLine("");
							Console.WriteLine(" {0}", "Original data written in full complex form");

							TalteRia.C06.c06gs(m, n, a, x, y, out ifail);

							// A nonzero ifail is only reported here. The x and y contents are
							// still printed below and the transform still runs.
							if(ifail != 0) 
							{
								// ERR - output
								
								Console.WriteLine("");
								Console.WriteLine(" ** c06gs returned with ifail = {0, 3}",	ifail);
							}

							for(j = 1; j <= m; ++j)
							{
								Console.WriteLine("");
								Console.Write(" {0}", "Real ");
								for(int _Iterator=0; _Iterator <= (n - 1); ++_Iterator)
								{
									Console.Write(" {0, 10:f4}", x[(_Iterator*m) + j-1]);
								}
								Console.WriteLine();
								
								Console.Write(" {0}", "Imag ");
								for(int _Iterator=0; _Iterator <= (n - 1); ++_Iterator)
								{
									Console.Write(" {0, 10:f4}", y[(_Iterator*m) + j-1]);
								}
								Console.WriteLine();
							}

							// "Initial" is passed with _RealPart here, and the same array is
							// passed with "Subsequent" to c06fp below. The order of the two calls
							// must stay the same.
							TalteRia.C06.c06fq(m, n, a, "Initial", _RealPart, out ifail);
							
							if (ifail == 0) 
							{
								
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Discrete Fourier transforms (real values)");
								Console.WriteLine("");
								
								//	Print the result
								for(j=1; j <= m; ++j)
								{
									Console.Write(" {0}", "");
									for(int _Iterator = 0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
								}
								
								// The ifail values from this call and c06gq are overwritten
								// without being checked before the restored data are printed.
								TalteRia.C06.c06fp(m, n, a, "Subsequent", _RealPart, out ifail);
								TalteRia.C06.c06gq(m, n, a, out ifail);

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Original data as restored by inverse transform");
								Console.WriteLine("");
								
								for(j=1; j <= m; ++j)
								{
									Console.Write(" {0}", "");
									for(int _Iterator = 0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
								}
							}
							else 
							{
								// ERR - output

								Console.WriteLine("");
								Console.WriteLine(" ** c06fq returned with ifail = {0, 3}",	ifail);
							}
						}
						else 
						{
							Console.WriteLine(" {0}", "Invalid value of M or N");
							
						}
					}
				}
				catch
				{
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
				Console.WriteLine("Exception Raised");
			}
		}
		#endregion
	}
}
