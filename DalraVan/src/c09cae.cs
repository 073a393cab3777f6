/*
 * Reads the length, wavelet name, end mode and values of one input sequence from a data file. It
 * builds a C09Communications object for a single-level transform and uses c09ca to compute the
 * approximation and detail coefficients. It then passes the same object to c09cb to reconstruct
 * the input. Both c09ca and c09cb share that object, so it must be created first.
 */
using System;
using System.Globalization;
using TalteRia;
namespace DalraVan
{
	public class C09CAE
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
				datafile = "ExampleData/c09cae.d";
			}
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			int k, ifail,l,N;
			string path;
			try
			{	
				DataReader r = new DataReader(datafile);
				
				Console.WriteLine("c09ca Example Program Results");
				
				// Skip heading in data file
				r.Reset();
				
				r.Reset();
				l = Int32.Parse(r.Next());
				r.Reset();
				string name = r.Next();
				string mode = r.Next();
				
				double[] x = new double[l];
				double[] y = new double[l];
				
				// When l is below 2, the method prints nothing beyond the heading and returns.
				if(l >= 2) 
				{
					Console.WriteLine(" {0} {1,5} {2} {3,5}", "DWT :: Wavelet: ", name, ", End mode: ", mode);
					r.Reset();
					for(k=1; k<=l; ++k)
					{
						x[k-1] = Double.Parse(r.Next(), NumberFormatInfo.InvariantInfo);
					}
					
					Console.WriteLine(" {0}", "Input Data      x :");
					for(k=1; k<=l; ++k)
					{
						Console.Write(" {0, 8:f4}",  x[k-1]);
					}
					Console.WriteLine();
					
					// "S" is the path value passed to the constructor.
					path = "S";
					
					// Calculate the approximation and detail coefficients for the input sequence
					
					TalteRia.C09.C09Communications c = new TalteRia.C09.C09Communications(name, path, mode, l, out ifail);
					// The coefficient count m is read before ifail is checked. If construction
					// failed, the method returns without using m.
					int m = c.ApproximateCoeffCount;

					if(ifail != 0)
					{
						Console.WriteLine(" ** C09Communications constructor with ifail = {0, 3}",
							ifail);
						return;
					}
					
					double[] avicna = new double[m];
					double[] avicnb = new double[m];
					
					// Both output arrays have length m, which comes from the communication object.
					TalteRia.C09.c09ca(l, x, avicna, avicnb, c, out ifail);
					
					// Print single level approximation and detail coefficients

					if(ifail == 0)
					{

						Console.WriteLine("   Approximation coefficients CA : ");
					
						for(k=1; k<=m; ++k)
						{
							Console.Write(" {0, 8:f4}", avicna[k-1]);
						}
						Console.WriteLine();
						
						Console.WriteLine("   Detail coefficients        CD : ");
						for(k=1; k<=m; ++k)
						{
							Console.Write(" {0, 8:f4}", avicnb[k-1]);
						}
						Console.WriteLine();
					}
					else
					{
						Console.WriteLine("");
						Console.WriteLine(" ** c09ca returned with ifail = {0, 3}", ifail);
					}
					
					// Reconstruct the input sequence from the single level coefficients

					if(mode == "PE")
					{
						N = 2 * m;
					}
					else
					{
						N = l;
					}
					// This reconstruction runs even if c09ca returned a nonzero ifail.
					TalteRia.C09.c09cb(avicna, avicnb, N, y, c, out ifail);
					
					if(ifail == 0) 
					{
						Console.WriteLine("   Reconstruction              Y : ");
						
						for(k=1; k<=N; ++k)
						{
							Console.Write(" {0, 8:f4}", y[k-1]);
						}
						Console.WriteLine();
					}
					else
					{
						Console.WriteLine(" {0} {1}", "Error in c09cb: ifail = ", ifail);
					}
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(ex.Message);
				Console.WriteLine("Exception Raised");
			}
			  
		}
		#endregion
	}
}
