/*
 * Reads m sequences of length n, each as one row of the data file. It computes all their forward
 * transforms together with c06fp and prints the packed results. It also expands those results with
 * c06gs into full real and imaginary arrays. Finally it applies c06gq and c06fq to restore the
 * input. The array _RealPart is handed to c06fp with "Initial" and later to c06fq with
 * "Subsequent", so the first of these two calls must run before the second.
 */
using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
	public class C06FPE
	{
		private static String datafile;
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
				datafile = "ExampleData/c06fpe.d";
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
				
				Console.WriteLine("c06fp Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				try
				{
					// The loop has no exit test of its own. It stops only when reading or parsing
					// throws, and the empty catch absorbs that exception.
					while(true)
					{
						r.Reset();
						
						int _Iterator;
						int m = Int32.Parse(r.Next());
						int n = Int32.Parse(r.Next());
						
						if((m >= 1) && (n >= 1))
						{
							double[] _RealPart;
							// _RealPart holds 2*n values and is passed to both c06fp and c06fq.
							_RealPart = new double[(2*n)];
							double[] x, y;
							x = new double[(m * n)];
							y = new double[(m * n)];
							a = new double[(m * n)];
							
							//	Read the original data from data file
							for(j = 1; j <= m; ++j)
							{
								r.Reset();
								for(_Iterator=0; _Iterator <= (n-1) ; ++_Iterator)
								{
									// Value _Iterator of sequence j is stored at _Iterator*m +
									// j-1, so the m sequences are interleaved. For m = 3, the
									// value at position 4 of row j = 2 lands at index 4*3 + 1 =
									// 13.
									a[(_Iterator*m) + j-1] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
								}
							}
							
							Console.WriteLine("");
							Console.WriteLine(" {0}", "Original data values");
							Console.WriteLine("");
							
							for(j=1; j <= m; ++j)
							{
								Console.Write(" {0}", "");
								for(_Iterator=0; _Iterator <= (n-1); ++_Iterator)
								{
									Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
								}
								Console.WriteLine();
							}
							
							// Compute multiple hermitian discrete fourier transforms
							
							TalteRia.C06.c06fp(m, n, a, "Initial", _RealPart, out ifail);
							
							if (ifail == 0) 
							{
								
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Discrete Fourier transforms in Hermitian format");
								Console.WriteLine("");
								
								for(j=1; j <= m; ++j)
								{
									Console.Write(" {0}", "");
									for(_Iterator=0; _Iterator <= (n - 1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", a[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
								}

								// Calculate fourier transform complex form

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Fourier transforms in full complex form");
								
								// c06gs writes the expanded real parts into x and the imaginary
								// parts into y, using the same interleaved indexing as a. Its
								// ifail is not checked before printing.
								TalteRia.C06.c06gs(m, n, a, x, y, out ifail);
								
								//Print the Array

								for(j=1; j <= m; ++j)
								{
									Console.WriteLine("");
									Console.Write(" {0}", "Real ");
									for(_Iterator=0; _Iterator <= (n - 1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", x[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
									
									Console.Write(" {0}", "Imag ");
									for(_Iterator=0; _Iterator <= (n - 1); ++_Iterator)
									{
										Console.Write(" {0, 10:f4}", y[(_Iterator*m) + j-1]);
									}
									Console.WriteLine();
								}
								
								// Calculate the inverse fourier transform

								TalteRia.C06.c06gq(m, n, a, out ifail);
								TalteRia.C06.c06fq(m, n, a, "Subsequent", _RealPart, out ifail);

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Original data as restored by inverse transform");
								Console.WriteLine("");
								
								for(j=1; j <= m; ++j)
								{
									Console.Write(" {0}", "");
									for(_Iterator=0; _Iterator <= (n - 1); ++_Iterator)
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
								Console.WriteLine(" ** c06fp returned with ifail = {0, 3}",	ifail);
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
