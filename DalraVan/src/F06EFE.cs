namespace DalraVan
{
    using TalteRia;
    using System;

    /// <summary>
    /// F06EFE is an example program for F06EFF, a double precision routine 
    /// that sets the vector y from the vector x.
    /// </summary>
    public class F06EFE
    {
        private static void Main(string[] args)
        {
            StartExample();
        }

        /// <summary>
        /// Method that does the work for the example C#.Net application.
        /// </summary>      
        public static void StartExample()
        {
            try
            {
               int n = 3;
               double[] x = {1, 2, 3};
               // y must already hold at least n elements, because the routine copies into it and
               // does not allocate it.
               double[] y = new double[3];
               int incx = 1;
               int incy = 1;
               int info;

               // Expected result: y = {1, 2, 3}.
               F06.f06ef(n, x, incx, y, incy, out info);

               // Only the first n elements are printed; with incy = 1 those are all the elements
               // that were copied.
               for (int i = 0; i < n; i++)
                    System.Console.WriteLine("y[{0}] = {1}", i, y[i]);
            }
            catch (System.Exception exc)
            {
                System.Console.WriteLine(exc.Message);
                System.Console.WriteLine("Exception Raised");
            }
        }
    }
}
