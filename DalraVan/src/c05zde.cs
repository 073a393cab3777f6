/*
 * Reads nothing from input. It checks the Jacobian of a model with fifteen residuals and three
 * parameters at a fixed starting point, then prints the results. StartExample first calls c05zd
 * with mode 1. It then uses fcn to fill fvec and fjac at x and to fill wa at xp, and calls c05zd
 * again with mode 2. The arrays are passed by reference throughout, so the second c05zd call
 * receives fvec, fjac and wa as fcn left them; that call must come after the three fcn
 * evaluations.
 */
using System;
using TalteRia;


namespace DalraVan
{
	public  class C05ZDE
	{
		#region Main
		/// <summary>
		/// Command-line arguments are ignored; the example uses only built-in values.
		/// </summary>
		private static void Main(String[] args)
		{
			StartExample();
		}
		#endregion
		#region API_Driver
		public static void StartExample()
		{
			int j, m, n, mode;
			double[] fvec = new double[15];
			double[,] fjac = new double[15,3];
			double[] err = new double[15];
			double[] wa = new double[15];
			double[] x = new double[3];
			double[] xp = new double[3];
			
			try
			{
				
				Console.WriteLine("c05zd Example Program Results");
				
				//			Set problem dimensioons
				m = 15;
				n = 3;
				
				// Set x.
				x[0] = 0.92E0;
				x[1] = 0.13E0;
				x[2] = 0.54E0;

				// set the check mode
				mode = 1;

				// Check jacobian at x

				int fail;
				// Nothing in this method assigns xp. It is read only after this call, as the
				// evaluation point for the third fcn call and for printing.
				TalteRia.C05.c05zd(mode, m, n, x, fvec, fjac, xp, wa, err, out fail);
				
				// iflag 1 writes residuals into fvec and iflag 2 writes the Jacobian into fjac.
				// The leading dimension m is passed, but fcn never reads it.
				fcn(m,n,x,fvec,fjac,m,1);
				fcn(m,n,x,fvec,fjac,m,2);
				// Residuals at xp go into wa rather than fvec, so fvec still holds the values at x
				// for printing and for the mode 2 call.
				fcn(m,n,xp,wa,fjac,m,1);
				
				// Print x and fvec.
				Console.WriteLine("");
				Console.WriteLine(" {0}", "     fvec at x = ");
				for(j=1; j<=3; ++j)
				{ 
					Console.Write(" {0, 10:f4}{1}", x[j-1], (j%3 == 0) ? "\n" : "");
				}
				Console.WriteLine("");
				Console.WriteLine("");
				for(j=1; j<=15; ++j)
				{ 
					Console.Write(" {0,10:f4}{1}", fvec[j-1], (j%3 == 0) ? "\n" : "");
				}
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine(" {0}", "     fvecp at xp = ");
				for(j=1; j<=3; ++j)
				{ 
					// No line break is written inside this loop, so all three xp values share one
					// line, which the WriteLine below ends.
					Console.Write(" {0,10:f4}", xp[j-1]);
				}
				Console.WriteLine("");
				Console.WriteLine("");
				for(j=1; j<=15; ++j)
				{ 
					Console.Write(" {0,10:f4}{1}", wa[j-1], (j%3 == 0) ? "\n" : "");
				}

				Console.WriteLine("");
				mode = 2;
				// fvec, fjac, wa and xp are passed unchanged from the first call and the fcn
				// evaluations.
				TalteRia.C05.c05zd(mode, m, n, x, fvec, fjac, xp, wa, err, out fail);

				Console.WriteLine("");
				Console.WriteLine(" {0}", "     err");
				Console.WriteLine("");
				for(j=1; j<=15; ++j)
				{ 
					Console.Write(" {0,10:f4}{1}", err[j-1], (j%3 == 0) ? "\n" : "");
				}
				Console.WriteLine("");
			}
			catch (System.Exception e)
			{
				Console.WriteLine(e.Message);
				Console.WriteLine("Exception Raised");
			}
			Console.WriteLine("");
			
		}
		#endregion
		public static void fcn(int m, int n, double[] x, double[] fvec, double[,] fjac, int ldfjac, int iflag)
		{
			double tmp1, tmp2, tmp3, tmp4;
			int I;
			
			double[] y = new double[]{0.14e0, 0.18e0, 0.22e0, 0.25e0, 0.29e0, 0.32e0, 0.35e0, 0.39e0, 0.37e0, 0.58e0, 0.73e0, 0.96e0, 1.34e0, 2.10e0, 4.39e0};
			
			if (iflag != 2)
			{
				for(I=1; I<=m; ++I)
				{ 
					tmp1 = I;
					tmp2 = (m+1) - I;
					tmp3 = tmp1;
					// With m = 15, (m+1)/2 is 8, so from I = 9 on tmp3 becomes m+1-I. For example,
					// I = 10 gives tmp1 = 10, tmp2 = 6, tmp3 = 6.
					if(I > (m+1)/2)
					{
						tmp3 = tmp2;
					}
					// At x = (0.92, 0.13, 0.54) and I = 1, the denominator is 0.13*15 + 0.54*1 =
					// 2.49. The model is 0.92 + 1/2.49 ≈ 1.3216, so fvec[0] ≈ 0.14 - 1.3216 =
					// -1.1816.
					fvec[I-1] = y[I-1] - (x[0] + tmp1/(x[1]*tmp2 + x[2]*tmp3));
				}
			}
			else
			{
				for(I=1; I<=m; ++I)
				{ 
					tmp1 = I;
					tmp2 = (m+1) - I;
					tmp3 = tmp1;
					if(I > (m+1)/2)
					{
						tmp3 = tmp2;
					}
					// tmp4 is the squared denominator. Each residual subtracts tmp1/denominator,
					// so its derivative with respect to x1 or x2 is tmp1 times that parameter's
					// coefficient over tmp4, with a positive sign. For I = 1 at the start point,
					// column 1 is 15/6.2001 ≈ 2.419.
					tmp4 = (x[1]*tmp2 + x[2]*tmp3)*(x[1]*tmp2 + x[2]*tmp3);
					fjac[I-1,0] = -1.0;
					fjac[I-1,1] = (tmp1*tmp2)/tmp4;
					fjac[I-1,2] = (tmp1*tmp3)/tmp4;
				}
			}
			return;
		}
	}
}
