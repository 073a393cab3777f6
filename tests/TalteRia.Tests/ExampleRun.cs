using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalteRia.Tests
{
    /// <summary>
    /// Runs code with the console captured, from the folder that holds ExampleData/, as a user
    /// starts an example from DalraVan.
    /// </summary>
    public static class ExampleRun
    {
        static string ExampleFolder()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "DalraVan", "DalraVan.csproj")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "DalraVan");
        }

        public static string Capture(Action run)
        {
            TextWriter saved = Console.Out;
            string savedDir = Environment.CurrentDirectory;
            // Some examples switch warnings off through PrintManager; each run starts as the program does.
            PrintManager.MessageLogger message = PrintManager.Message, warning = PrintManager.Warning;
            var writer = new StringWriter();
            Console.SetOut(writer);
            Environment.CurrentDirectory = ExampleFolder();
            try { run(); }
            finally
            {
                Console.Out.Flush();
                Console.SetOut(saved);
                Environment.CurrentDirectory = savedDir;
                PrintManager.Message = message;
                PrintManager.Warning = warning;
            }
            return writer.ToString();
        }

        /// <summary>Runs call with warnings captured; checks its ifail and that the wrapper printed text, and returns what it printed.</summary>
        public static string Fails(Func<int> call, int code, string text)
        {
            var sb = new StringBuilder();
            PrintManager.MessageLogger saved = PrintManager.Warning;
            PrintManager.Warning = m => sb.Append(m);
            int ifail;
            try { ifail = call(); }
            finally { PrintManager.Warning = saved; }
            Assert.Equal(code, ifail);
            Assert.Contains(text, sb.ToString());
            return sb.ToString();
        }

        /// <summary>
        /// Starts an example as the program does, through its Main with no arguments (some examples
        /// set their data file there), and returns what it printed.
        /// </summary>
        public static string Start(Type example)
        {
            MethodInfo main = example.GetMethod("Main", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            return Capture(() => main.Invoke(null, new object[] { new string[0] }));
        }

        /// <summary>The numbers printed on the first line that contains label, after the label.</summary>
        public static double[] Numbers(string output, string label)
        {
            foreach (string line in output.Split('\n'))
            {
                int at = line.IndexOf(label, StringComparison.Ordinal);
                if (at < 0) continue;
                var values = new List<double>();
                foreach (Match m in Regex.Matches(line.Substring(at + label.Length), @"[-+]?(\d+\.?\d*|\.\d+)([eE][-+]?\d+)?"))
                    values.Add(double.Parse(m.Value, CultureInfo.InvariantCulture));
                return values.ToArray();
            }
            throw new Xunit.Sdk.XunitException("no line with '" + label + "' in:\n" + output);
        }
    }
}
