/*
 * Reads sequences that are already in packed Hermitian form. It prints them unpacked into real and
 * imaginary columns, transforms them in place with c06eb and prints the result. It then applies
 * c06ea and c06gb to show the input restored beside a saved copy. Records are read in a loop until
 * reading or parsing throws.
 */
using System;
using System.Globalization;
using TalteRia;

namespace DalraVan
{
	public class C06EBE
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
				datafile = "ExampleData/c06ebe.d";
			}
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			int p, m, N, ifail, k;
			
			try
			{
				
				DataReader r = new DataReader(datafile);
				
				Console.WriteLine("c06eb Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				try
				{
					// The loop has no exit test of its own. A read or parse exception ends it, and
					// the empty catch further down absorbs it.
					while(true)
					{
						r.Reset();
						N = Int32.Parse(r.Next());
						if(N >= 1)
						{
							// Read the original data from data file

							double[] _RealPart, _ImagarayPart;
							_RealPart = new double[N];
							_ImagarayPart = new double[N];
							
							double[] _Temp = new double[N];
							double[] _Temp1 = new double[N];
							
							// _Temp1 is saved before the transform because c06eb overwrites _Temp
							// in place.
							for(p = 0; p <= N-1; ++p)
							{
								r.Reset();
								_Temp[p] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
								_Temp1[p] = _Temp[p];
							}
							
							//_RealPart has the real part of the hermitian discrete fourier transform
							//and _ImagarayPart has imaginary part of the hermitian discrete fourier transform
							
							_RealPart[0] = _Temp[0];
							_ImagarayPart[0] = 0.0;
							
							// The unpacking here runs on the input, not on a transform result. For
							// p from 1 to k, index p gives the real part and index N-p the
							// imaginary part, and the mirrored entry is the conjugate. For N = 6,
							// k = 2 fills entries 1, 2, 4 and 5.
							k = (N-1)/2;
							for(p=1; p<= k; ++p) 
							{
								m = N-p;
								_RealPart[p] = _Temp[p];
								_RealPart[m] = _Temp[p];
								_ImagarayPart[p] = _Temp[m];
								_ImagarayPart[m] = -_Temp[m];
							}
							
							// Only for even N is there a middle entry N/2 = k+1, which is real
							// with a zero imaginary part. For N = 6 this is entry 3.
							if((2 * (N/2)) == N) 
							{
								_RealPart[k+1] = _Temp[k+1];
								_ImagarayPart[k+1] = 0.0;
							}
							
							//Single complex hermitian inverse transform

							TalteRia.C06.c06eb(_Temp, N, out ifail);
							
							if(ifail == 0) 
							{
								
								Console.WriteLine("");
								Console.WriteLine(" {0}","Original sequence and corresponding complex sequence");
								Console.WriteLine("");
								Console.WriteLine(" {0}","         Data           Real      Imag");
								Console.WriteLine("");
								
								
								for(p=0; p<= (N-1); ++p)
								{
									Console.WriteLine("  {0,5}{1,10:f5}{2,10:f5}{3,10:f5}", p, _Temp1[p], _RealPart[p], _ImagarayPart[p]);
								}

								Console.WriteLine("");
								Console.WriteLine(" {0}", "Components of discrete Fourier transform");
								Console.WriteLine("");

								for(p=0; p <= (N-1); ++p)
								{
									Console.WriteLine("  {0,5}{1,10:f5}", p, _Temp[p]);
								}

								// The ifail values from this call and the next are overwritten
								// without being checked before the restored sequence is printed.
								TalteRia.C06.c06ea(_Temp, N, out ifail);
								TalteRia.C06.c06gb(_Temp, N, out ifail);
								
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Original sequence as restored by inverse transform");
								Console.WriteLine("");
								Console.WriteLine(" {0}", "        Original  Restored");
								Console.WriteLine("");

								for(p=0; p<= N-1; ++p)
								{
									Console.WriteLine("  {0,5}{1,10:f5}{2,10:f5}", p, _Temp1[p], _Temp[p]);
								}
							}
							else 
							{
								
								// An error output
								
								Console.WriteLine("");
								Console.WriteLine(" ** c06eb returned with ifail = {0, 3}", ifail);
							}
						}
						
						else 
						{
							Console.WriteLine(" {0}", "Invalid value of N");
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
