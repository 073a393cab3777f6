/*
 * Reads m sequences of length n into interleaved storage and prints them. It expands them into
 * real and imaginary arrays with c06gs, then conjugates the packed data in place with c06gq. After
 * that it prints the conjugated packed values and their expansion. Records are read in a loop
 * until reading or parsing throws.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
	public class C06GQE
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
				datafile = "ExampleData/c06gqe.d";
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
				
				Console.WriteLine("c06gq Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				
				try
				{
					// The loop has no exit test of its own. It ends when reading or parsing
					// throws, and the empty catch absorbs that exception.
					while(true)
					{
						r.Reset();
						int m = Int32.Parse(r.Next());
						int n = Int32.Parse(r.Next());
						
						if((m >= 1) && (n >= 1))
						{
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
									// Value _Iterator of row j is stored at _Iterator*m + j-1. For
									// m = 3, row 1 position 2 is at index 2*3 + 0 = 6.
									a[(_Iterator*m) + j-1] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
								}
							}
							
							Console.WriteLine("");
							Console.WriteLine(" {0}", "Original data values");
							Console.WriteLine("");
							
							for(j=1; j <= m; ++j)
							{
								Console.Write(" {0}", "");
								for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
								{
									Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
								}
								Console.WriteLine();
							}
							
							Console.WriteLine("");
							Console.WriteLine(" {0}", "Original data written in full complex form");
							
							TalteRia.C06.c06gs(m, n, a, x, y, out ifail);

							if(ifail == 0) 
							{

								for(j=1; j <= m; ++j)
								{
									Console.WriteLine("");
									Console.Write(" {0}", "Real ");
									
									for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", x[(_Iterator*m) + j-1]);
									}
									
									Console.WriteLine();
									Console.Write(" {0}", "Imag ");
									
									for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", y[(_Iterator*m) + j-1]);
									}
									
									Console.WriteLine();
								}
								
								// c06gq changes a in place. Its ifail is not checked before the
								// conjugated values are printed.
								TalteRia.C06.c06gq(m, n, a, out ifail);

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Conjugated data values");
								Console.WriteLine("");
								
								for(j=1; j <= m; ++j)
								{
									Console.Write(" {0}", "");
									for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
									}
									
									Console.WriteLine();
								}
														
								TalteRia.C06.c06gs(m, n, a, x, y, out ifail);
							
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Conjugated data written in full complex form");
							
								// x and y are overwritten here from the conjugated a, so the
								// earlier expansion of the original data is no longer available.
								TalteRia.C06.c06gs(m, n, a, x, y, out ifail);

								for(j=1; j <= m; ++j)
								{
									Console.WriteLine("");
									Console.Write(" {0}", "Real ");
									for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", x[(_Iterator*m) + j-1]);
									}
									
									Console.WriteLine();
									Console.Write(" {0}", "Imag ");
									
									for(int _Iterator=0; _Iterator <= (n-1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", y[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
								}
							}
							else
							{
								// ERR - output
								
								Console.WriteLine("");
								Console.WriteLine(" ** c06gs returned with ifail = {0, 3}",	ifail);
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
