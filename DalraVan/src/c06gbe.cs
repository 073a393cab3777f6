/*
 * Reads single sequences of length n from a data file. It applies c06ea and then c06gb to each in
 * place, and prints the result unpacked into real and imaginary columns using the same packed
 * layout as the other single-sequence examples. Unlike those examples, it keeps no copy of the
 * input, and its last step is the unpacked printout. Records are read until reading or parsing
 * throws.
 */
using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
	public class C06GBE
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
				datafile = "ExampleData/c06gbe.d";
			}
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			int p;
			int n, m, ifail, k;

			try
			{
				
				DataReader r = new DataReader(datafile);
				
				Console.WriteLine("c06gb Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				try
				{
					// The loop has no exit test of its own. It stops when reading or parsing
					// throws, and the empty catch below absorbs that exception.
					while(true)
					{
						r.Reset();

						n = Int32.Parse(r.Next());
						if(n >= 1)
						{
							double[] _RealPart, _ImagarayPart;
							_RealPart = new double[n];
							_ImagarayPart = new double[n];
							double[] _Temp = new double[n];

							// Read from the data file
							for(p = 0; p <= n-1; ++p)
							{
								r.Reset();
								_Temp[p] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
							}

							//Single compost linear transform
							TalteRia.C06.c06ea(_Temp, n, out ifail);

							if(ifail == 0) 
							{
								//Single compost inverse linear transform
								TalteRia.C06.c06gb(_Temp, n, out ifail);
								
								//RealPart has the real part of the complex inverse discrete fourier transform
								//and ImaginaryPart has imaginary part of the complex inverse discrete fourier transform
								Console.WriteLine("");
								Console.WriteLine(" {0}", "Components of inverse discrete Fourier transform");
								Console.WriteLine("");
								Console.WriteLine(" {0}", "           Real      Imag");
								Console.WriteLine("");
								
								_RealPart[0] = _Temp[0];
								_ImagarayPart[0] = 0.0;
								
								// For p from 1 to k, index p is the real part and index n-p the
								// imaginary part, and the mirror entry gets the negated imaginary
								// part. For n = 5, k = 2 covers entries 1 to 4.
								k = (n-1)/2;
								
								for(p=1; p <=k ;++p) 
								{
									m = n-p;
									_RealPart[p] = _Temp[p];
									_RealPart[m] = _Temp[p];
									_ImagarayPart[p] = _Temp[m];
									_ImagarayPart[m] = -_Temp[m];
								}
								
								// For even n, entry k+1 = n/2 is the unpaired real term. For n =
								// 4, k = 1 and entry 2 is filled here.
								if((2 * (n/2)) == n) 
								{
									_RealPart[k+1] = _Temp[k+1];
									_ImagarayPart[k+1] = 0.0;
								}
								
								for(p=0; p<=n-1; ++p)
								{
									Console.WriteLine("  {0,6}{1,10:f5}{2,10:f5}", p, _RealPart[p], _ImagarayPart[p]);
								}
							}
							else 
							{
								// ERR - output

								Console.WriteLine("");
								Console.WriteLine(" ** c06ea returned with ifail = {0, 3}", ifail);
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
