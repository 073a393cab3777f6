/*
 * Reads real sequences from a data file and computes a forward transform of each one in place with
 * c06ea. It unpacks the packed result into full real and imaginary columns for printing, then runs
 * c06gb followed by c06eb and prints the result beside a saved copy of the input. Each sequence is
 * a length record followed by that many values.
 */
using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
	public class C06EAE
	{
		private static String datafile  ;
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
				datafile = "ExampleData/c06eae.d";
			}
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			int p,m,n,ifail,k;
			
			try
			{
				
				DataReader r = new DataReader(datafile);

				Console.WriteLine("c06ea Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				
				try
				{
					// The loop has no exit test of its own. It ends when reading or parsing
					// throws, for example at the end of the data, and the empty catch below
					// absorbs that exception.
					while(true)
					{
						r.Reset();
						n = Int32.Parse(r.Next());
						if(n>=1)
						{
							double[] _RealPart, _ImagarayPart;
							_RealPart = new double[n];
							_ImagarayPart = new double[n];
							// Read the original data from data file
							double[] _Temp = new double[n];
							double[] _Temp1 = new double[n];
							// Reset is called before each value is read. _Temp1 keeps the input
							// because c06ea overwrites _Temp.
							for(p = 0; p <= n-1; ++p)
							{
								r.Reset();
								_Temp[p] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
								_Temp1[p] = _Temp[p];
							}
							
							//	Single coposite linear transform
							TalteRia.C06.c06ea(_Temp, n, out ifail);
							
							if(ifail == 0) 
							{
								
								//RealPart has the real part of the hermitian discrete fourier transform
								//and ImaginaryPart has imaginary part of the hermitian discrete fourier transform
								
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Components of discrete Fourier transform");
								Console.WriteLine("");
								Console.WriteLine(" {0}", "          Real      Imag");
								Console.WriteLine("");
								
								_RealPart[0] = _Temp[0];
								_ImagarayPart[0] = 0.0;
								
								// In packed form, index p holds the real part and index n-p the
								// imaginary part, for p from 1 to k. The mirrored entry n-p gets
								// the conjugate. For n = 7, k = 3 fills entries 1 through 6.
								k = (n-1)/2;
								
								for(p=1; p <= k; ++p) 
								{
									m = n-p;
									_RealPart[p] = _Temp[p];
									_RealPart[m] = _Temp[p];
									_ImagarayPart[p] = _Temp[m];
									_ImagarayPart[m] = -_Temp[m];
								}
								
								// For even n, the middle entry n/2 = k+1 has no partner and is
								// purely real. For n = 8, k = 3 and entry 4 is filled here.
								if((2 * (n/2)) == n) 
								{
									_RealPart[k+1] = _Temp[k+1];
									_ImagarayPart[k+1] = 0.0;
								}
								
								for(p=0; p <= (n-1); ++p)
								{
									Console.WriteLine("  {0,5}{1,10:f5}{2,10:f5}", p, _RealPart[p], _ImagarayPart[p]);
								}

								// The ifail values from these two calls are overwritten and never
								// printed; the restored values are printed regardless.
								TalteRia.C06.c06gb(_Temp, n, out ifail);
								TalteRia.C06.c06eb(_Temp, n, out ifail);

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Original sequence as restored by inverse transform");
								Console.WriteLine("");
								Console.WriteLine(" {0}", "        Original  Restored");
								Console.WriteLine("");
								
								for(p=0; p<= n-1; ++p)
								{
									Console.WriteLine("  {0,5}{1,10:f5}{2,10:f5}", p, _Temp1[p], _Temp[p]);
								}

							}
							
							else 
							{
								
								// An error output
								
								Console.WriteLine("");
								Console.WriteLine(" ** c06ea returned with ifail = {0, 3}", ifail);
							}
						}
						
						else 
						{
							Console.WriteLine(" {0}","Invalid value of N");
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
