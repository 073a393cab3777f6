/*
 * Main prints a separator framed by blank lines and returns exit code 0.
 */
using System;
using System.Windows.Forms;

namespace DalraVan
{
    class Class1
    {
        public static int Main(string[] args)
        {
            System.Console.WriteLine("\n=========\n\n");

            return 0;
        }
    }
}
