/*
 * Eight console programs, one class each, read sizes and input values from a data file through
 * DataReader, call one routine of the G13 class, and print the returned arrays with fixed-width
 * formatting. Each class has a Main that lets exactly one command-line argument replace the
 * default path in the static datafile field, then calls StartExample. StartExample reads the
 * leading sizes, allocates arrays from them, reads the remaining values in a fixed order and makes
 * the call. In most classes the returned ifail then decides whether results are printed. Any
 * exception raised inside StartExample's try block is caught there and its message written to the
 * console.
 */
using System;
using System.Linq;
using TalteRia;
using System.Globalization;

namespace DalraVan
{
  /// <summary>
  /// This class contains the TalteRia example program for function g13bje
  /// </summary>
  public class G13BJE
  {
    /// <summary>
    /// With zero or several arguments, the default path in datafile is kept; only a single argument
    /// replaces it.
    /// </summary>
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      // Any exception from opening the data file, parsing a value or the library call ends the
      // example here and is reported by the catch block, so it never escapes Main.
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        int i;
        int idist, indc, ip, j, jf, lenrw, m, n, ns, nset, ifail;
        // The seven nsoi values are read as one group below and feed both sizes computed later, ip
        // for parest and n for workar.
        int[] nsoi = new int[7];

        System.Console.WriteLine("g13bj Example Program Results");

        dr.Reset();
        dr.Reset();
        // These five leading integers size everything that follows: npred sets the lengths of vaf
        // and fsd, nser sets the column count of z, nct and icovi, and nobs + npred sets the row
        // count of z.
        int nfobs = int.Parse(dr.Next());
        int nobs = int.Parse(dr.Next());
        int npred = int.Parse(dr.Next());
        int nser = int.Parse(dr.Next());
        int nf = int.Parse(dr.Next());

        // Declare all vectors here

        double[] vaf = new double[npred];
        double[] fsd = new double[npred];
        double[] resms = new double[nser];
        // Both tables keep the row index first, with one column per series, so each row is read
        // below as a group of nser values.
        int[,] nct = new int[7, nser];
        int[,] icovi = new int[4, nser];

        // Check for illegal arguments

        if (!(nser <= 0 || npred <= 0 || nobs <= 0))
        {
          // Nothing is read or called unless nser, npred and nobs are all positive; otherwise only
          // the title line is printed.
          int lidist = 7;
          dr.Reset();
          for (idist = 1; idist <= lidist; idist++)
            nsoi[idist - 1] = int.Parse(dr.Next());

          // icovi is filled one row at a time, so the data must hold four groups of nser integers
          // in row order.
          for (jf = 1; jf <= 4; jf++)
          {
            dr.Reset();
            for (j = 1; j <= nser; j++)
              icovi[jf - 1, j - 1] = int.Parse(dr.Next());
          }

          // ip sums icovi rows 1 and 2 over the first nser - 1 series. For example, nser = 2 with
          // icovi[1,0] = 1 and icovi[2,0] = 0 gives ip = 1 here; nsoi = {1,0,1,0,0,0,12} then adds
          // 1 + 1 + 0 + 0 + 2, so ip = 5 and parest holds 5 values.
          ip = 0;
          for (j = 1; j <= nser - 1; j++)
            ip = ip + icovi[1, j - 1] + icovi[2, j - 1];

          ip = ip + nsoi[0] + nsoi[2] + nsoi[3] + nsoi[5] + nser;

          double[] parest = new double[ip];

          // indc is the sum of icovi rows 0 to 2 for a series whose row 3 entry exceeds 1; when
          // several series qualify, the last one checked sets it, and when none do it stays 0.
          indc = 0;
          for (j = 1; j <= nser - 1; j++)
            if (icovi[3, j - 1] > 1)
              indc = icovi[0, j - 1] + icovi[1, j - 1] + icovi[2, j - 1];

          // Continuing the example, nsoi = {1,0,1,0,0,0,12} with indc = 0 gives 1*12 + 0 + 0*12 +
          // 1 + max(1, 0*12) + 0 = 14 entries for workar.
          n = nsoi[0] * nsoi[6] + nsoi[1] + nsoi[4] * nsoi[6] + nsoi[2] + Math.Max(nsoi[0], nsoi[5] * nsoi[6]) + indc;

          double[] workar = new double[n];

          // With ip = 0, no parameters exist to read, and the reading, the call and all output are
          // skipped.
          if (ip > 0)
          {
            dr.Reset();
            for (j = 1; j <= ip; j++)
              parest[j - 1] = System.Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

            // z holds nobs + npred rows, each read as its own group of nser values.
            m = nobs + npred;
            double[,] z = new double[m, nser];

            for (i = 1; i <= m; i++)
            {
              dr.Reset();
              for (j = 1; j <= nser; j++)
                z[i - 1, j - 1] = System.Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
            }

            dr.Reset();
            for (i = 1; i <= nser; i++)
              resms[i - 1] = System.Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

            for (i = 1; i <= 7; i++)
            {
              dr.Reset();
              for (j = 1; j <= nser; j++)
                nct[i - 1, j - 1] = int.Parse(dr.Next());
            }

            // ns is the largest sum of nct rows 0, 2, 3 and 5 over the first nser - 1 series whose
            // resms entry is nonzero. Series with zero resms are ignored, and if all of them are
            // zero ns stays 0, covar has no rows and no covar groups are read.
            ns = 0;
            for (i = 1; i <= nser - 1; i++)
            {
              if (resms[i - 1] != 0.0)
              {
                nset = nct[0, i - 1] + nct[2, i - 1] + nct[3, i - 1] + nct[5, i - 1];
                ns = Math.Max(ns, nset);
              }
            }

            double[,] covar = new double[ns, nser];

            for (i = 1; i <= ns; i++)
            {
              dr.Reset();
              for (j = 1; j <= nser; j++)
                covar[i - 1, j - 1] = System.Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
            }

            // Everything printed afterwards is read back from vaf, fsd, workar, resms and z after
            // this call, and lenrw bounds how many workar entries are shown.
            G13.g13bj(nsoi, nser, icovi, parest, ip, nfobs, nobs, npred, z, nf, resms, nct, covar, vaf, fsd, workar, out lenrw, out ifail);

            System.Console.WriteLine("");
            // A negative ifail prints only the failure line; any positive value prints a warning
            // line before the check below.
            if (ifail < 0)
            {
              System.Console.WriteLine("");
              System.Console.WriteLine("** g13bj failed with ifail = {0,5}", ifail);
            }
            else
            {
              if (ifail != 0)
              {
                System.Console.WriteLine("  {0}{1,3}", "g13bj fails. ifail =", ifail);
              }

              // The double negation is true exactly when ifail is 0, 8, 9 or 11, so results are
              // printed in those cases and other positive values stop after the warning.
              if (!(ifail != 0 && ifail != 8 && ifail != 9 && ifail != 11))
              {
                System.Console.WriteLine("  {0}{1,3}{2}", "After processing", nobs, " sets of observations");
                System.Console.WriteLine("  {0,3}{1}", lenrw, " values of the state set are derived");
                System.Console.WriteLine("");

                for (i = 1; i <= lenrw; i++)
                {
                  // Seven values go on each line: the separator is a newline when i is a multiple
                  // of 7 or the last index, so lenrw = 10 prints a line of 7 and then a line of 3.
                  System.Console.Write(" {0, 8:f4}{1}", workar[i - 1], (i % 7 == 0 || i == lenrw) ? "\n" : " ");
                }

                System.Console.WriteLine("");

                System.Console.WriteLine("");
                System.Console.WriteLine(" {0}", "The residual mean square for the output");
                // Only the last resms entry, index nser - 1, is printed here.
                System.Console.WriteLine("  {0}{1,10:f4}", "series is also derived and its value is", resms[nser - 1]);
                System.Console.WriteLine("");
                System.Console.WriteLine(" {0}", "The forecast values and their standard errors are");
                System.Console.WriteLine("");
                System.Console.WriteLine(" {0}", "   I       FVA       FSD");
                System.Console.WriteLine("");

                for (i = 1; i <= npred; i++)
                {
                  System.Console.WriteLine("  {0,4}{1,10:f3}{2,10:f4}", i, vaf[i - 1], fsd[i - 1]);
                }
                System.Console.WriteLine("");
                System.Console.WriteLine(" {0}", "The values of z(t) and n(t) are");
                System.Console.WriteLine("");
                // The loop below writes one column per series, nser columns in all, under this
                // fixed header.
                System.Console.WriteLine(" {0}", "  I          z1            z2            z3            z4           z5             n");

                System.Console.WriteLine("");
                // Rows run to m = nobs + npred, so the npred extra rows of z are printed along
                // with the nobs rows read as input.
                for (i = 1; i <= m; i++)
                {
                  System.Console.Write(" {0,3}", i);
                  for (j = 1; j <= nser; j++)
                    System.Console.Write("    {0,10:f3}", z[i - 1, j - 1]);
                  System.Console.WriteLine("");
                }
              }
            }
          }
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }

    /// <summary>
    /// Default path read by StartExample; Main overwrites it before the run when exactly one
    /// argument is given.
    /// </summary>
    private static String datafile = "ExampleData/g13bje.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cae
  /// </summary>
  public class G13CAE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];
      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        double var = 0.0;

        System.Console.WriteLine("g13ca Example Program Results");

        dr.Reset();
        dr.Reset();
        int nin = int.Parse(dr.Next());
        int nlagst = int.Parse(dr.Next());
        // Only nin and nlagst come from the data; these options are fixed constants passed
        // straight into the call.
        int moptst = 1, intst = 4, iwind = 0, inest = 100, iwest = 0, nout = 360, lwidth = 200;
        int lcov = nlagst;
        var = 0.1;

        // Declare all vectors here

        double[] cov = new double[lcov];
        double[] rinfo = new double[4];
        int lfcov;
        // With iwind fixed at 0, lfcov = max(nout, lwidth) = max(360, 200) = 360; any other iwind
        // would use lwidth alone. spec then gets max(lfcov, nin) entries, so nin = 256 still
        // yields 360.
        if (iwind == 0)
          lfcov = Math.Max(nout, lwidth);
        else
          lfcov = lwidth;

        int iinp = Math.Max(lfcov, nin);
        double[] spec = new double[iinp];
        int m;

        // The call runs only when 0 < nin <= lfcov and nlagst > 0, so with the constants above nin
        // may be at most 360; otherwise nothing after the title is printed.
        if (nin > 0)
          if (nin <= lfcov)
            if (nlagst > 0)
            {
              dr.Reset();
              // Only the first nin entries of spec come from the data; the rest keep the zero that
              // C# arrays start with.
              for (int i = 1; i <= nin; i++)
                spec[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

              int ifail;

              // m comes back from the call and bounds how many spec entries are printed; rinfo
              // supplies the four values shown beside the degrees of freedom, bandwidth and
              // confidence limit labels.
              G13.g13ca(nin, moptst, var, intst, inest, iwind, nlagst, cov, nout, lwidth, iwest, spec, out m, rinfo, out ifail);

              System.Console.WriteLine("");
              if (ifail < 0)
              {
                System.Console.WriteLine("");
                System.Console.WriteLine("** g13ca failed with ifail = {0,5}", ifail);
              }
              else
              {
                if (ifail != 0)
                {
                  System.Console.WriteLine("  {0}{1,5}", "g13ca fails. ifail =", ifail);
                  System.Console.WriteLine("");
                }

                // Results print on success or when ifail is 4 or more; values 1 to 3 print only
                // the warning line.
                if (ifail == 0 || ifail >= 4)
                {
                  // The embedded line break plus WriteLine's own terminator leaves a blank line
                  // under the heading.
                  System.Console.WriteLine(" {0}", "Covariances\r\n");
                  for (int i = 1; i <= nlagst; i++)
                    System.Console.Write("  {0,11:f4}{1}", cov[i - 1], (i % 6 == 0 || i == nlagst) ? "\n" : " ");
                  System.Console.WriteLine("");

                  System.Console.WriteLine("");
                  System.Console.WriteLine("  {0}{1,4:f1}{2}{3,7:f4}", "Degrees of freedom =", rinfo[0], "      Bandwidth =", rinfo[3]);
                  System.Console.WriteLine("");
                  System.Console.WriteLine("  {0}{1,7:f4}{2}{3,7:f4}", "95 percent confidence limits -     Lower =", rinfo[1], "  Upper =", rinfo[2]);
                  System.Console.WriteLine("");
                  System.Console.WriteLine(" {0}", "      Spectrum       Spectrum       Spectrum       Spectrum");
                  System.Console.WriteLine(" {0}", "      estimate       estimate       estimate       estimate");

                  System.Console.WriteLine("");
                  for (int i = 1; i <= m; i++)
                    System.Console.Write(" {0,3}{1,10:f4}{2}", i, spec[i - 1], (i % 4 == 0 || i == m) ? "\n" : " ");
                  System.Console.WriteLine("");
                }
              }
            }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }

    private static String datafile = "ExampleData/g13cae.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cbe
  /// </summary>
  public class G13CBE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        double var, wpts;
        double[] rinfo = new double[4];

        System.Console.WriteLine("g13cb Example Program Results");

        dr.Reset();
        dr.Reset();
        int nobs = int.Parse(dr.Next());

        // The smoothing options are fixed; the data supplies only nobs, the series and a run of
        // nstep values.
        int ioptsm = 1;
        wpts = 0.2;
        int nstep = nobs;
        var = 0.5;
        int nout = 400, lwidth = 100, iwind = 1;
        int m;
        // lspec = max(400, nobs), so both arrays hold at least nout entries even when the series
        // is short.
        int lspec = Math.Max(nout, nobs);

        // Declare all vectors here

        double[] spec1 = new double[lspec];
        double[] spec = new double[lspec];

        if (nobs > 0)
        {
          dr.Reset();
          // spec1 keeps the values as read; each pass below copies them into spec before the call,
          // so every nstep value is applied to the same input.
          for (int j = 1; j <= nobs; j++)
            spec1[j - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

          // Runs once per nstep value; the loop ends when reading or parsing the next value
          // throws, or when a value falls outside 1..nobs.
          while (true)
          {
            try
            {
              dr.Reset();
              // The empty catch turns any read or parse failure into the normal end of the loop
              // rather than a reported exception.
              nstep = int.Parse(dr.Next());
            }
            catch
            {
              break;
            }

            if (nstep <= 0 || nstep > nobs)
              break;

            for (int j = 1; j <= nobs; j++)
              spec[j - 1] = spec1[j - 1];

            int ifail;

            G13.g13cb(nobs, ioptsm, wpts, nstep, var, lwidth, nout, iwind, spec, out m, rinfo, out ifail);

            // nstep equal to nobs is reported as no smoothing; any other value is reported as a
            // window width of 1/nstep.
            if (nstep == nobs)
              System.Console.WriteLine(" {0}", "No smoothing");
            else
              System.Console.WriteLine("  {0}{1,5}", "Frequency width of smoothing window = 1/", nstep);
            System.Console.WriteLine("");

            // A negative ifail prints the failure line, and the loop still moves on to the next
            // nstep.
            if (ifail < 0)
            {
              System.Console.WriteLine("");
              System.Console.WriteLine("** g13cb failed with ifail = {0,5}", ifail);
            }
            else
            {
              if (ifail != 0)
              {
                System.Console.WriteLine("  {0}{1,5}", "g13cb fails. ifail =", ifail);
                System.Console.WriteLine("");
              }

              // ifail values 1 to 3 skip the printout for this nstep and continue with the next; 0
              // and values of 4 or more print the statistics and estimates.
              if (ifail != 0)
                if (ifail < 4)
                  continue;

              System.Console.WriteLine("  {0}{1,4:f1}{2}{3,7:f4}", "Degrees of freedom =", rinfo[0], "      Bandwidth =", rinfo[3]);
              System.Console.WriteLine("");
              System.Console.WriteLine("  {0}{1,7:f4}{2}{3,7:f4}", "95 percent confidence limits -     Lower =", rinfo[1], "  Upper =", rinfo[2]);
              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "          Spectrum            Spectrum           Spectrum          Spectrum");
              System.Console.WriteLine(" {0}", "          estimate            estimate           estimate          estimate");
              System.Console.WriteLine("");
              for (int j = 1; j <= m; j++)
                System.Console.Write("  {0,3}   {1,10:f4}{2}", j, spec[j - 1], (j % 4 == 0 || j == m) ? "\n" : " ");

              System.Console.WriteLine("");
            }
          }
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }

    private static String datafile = "ExampleData/g13cbe.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cce
  /// </summary>
  public class G13CCE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        double var = 0.0;

        System.Console.WriteLine("g13cc Example Program Results");

        dr.Reset();
        dr.Reset();
        int nspec = int.Parse(dr.Next());
        int nlagst = int.Parse(dr.Next());
        int iout = int.Parse(dr.Next());
        // Only nspec, nlagst and iout come from the data; the remaining options are fixed.
        int moptst = 1, intst = 4, iwind = 35, lwidth = 3, viopt = 350, vopt = 80;
        int lopt;
       
        // lopt = max(350, 80) = 350 when iout is 0, otherwise 80, and nspec must not exceed it for
        // the call to run. coran and coint both get max(lopt, nspec) entries.
        if (iout == 0)
          lopt = Math.Max(viopt, vopt);
        else
          lopt = vopt;

        int nspc1 = Math.Max(lopt, nspec);
        int nspc2 = Math.Max(lopt, nspec);
        var = 0.1;

        // Declare all vectors here

 
        double[] coprl = new double[nlagst];
        double[] coupl = new double[nlagst];
        double[] coran = new double[nspc1];
        double[] coint = new double[nspc2];

        if (nspec > 0)
          if (nspec <= lopt)
            if (nlagst > 0)
            {
              // iout selects which pair of arrays is read: 0 reads nspec values into coran and
              // coint, any other value reads nlagst values into coprl and coupl, and the unread
              // pair keeps its zero start values.
              if (iout == 0)
              {
                dr.Reset();
                for (int i = 1; i <= nspec; i++)
                  coran[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

                dr.Reset();
                for (int i = 1; i <= nspec; i++)
                  coint[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
              }
              else
              {
                dr.Reset();
                for (int i = 1; i <= nlagst; i++)
                  coprl[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

                dr.Reset();
                for (int i = 1; i <= nlagst; i++)
                  coupl[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
              }

              int nouot;
              int ifail;

              // Both tables below are printed for any ifail value, with nouot bounding the second.
              G13.g13cc(nspec, moptst, var, intst, iwind, lwidth, iout, nlagst, coprl, coupl, viopt, vopt, coran, coint, out nouot, out ifail);
              System.Console.WriteLine("");

              System.Console.WriteLine(" {0}", "                  Returned cross covariances");
              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "Lag     XY         YX   Lag     XY       YX     Lag     XY         YX");
              System.Console.WriteLine("");
              // Three lags go on each line: i steps by 3 and k covers i to min(i + 2, nlagst),
              // printing lag k - 1 so lags start at 0. For nlagst = 7 the lines hold lags 0-2, 3-5
              // and 6.
              for (int i = 1; i <= nlagst; i += 3)
              {
                 for (int k = i; k <= Math.Min(i + 2, nlagst); k ++)
                 {
                    System.Console.Write("{0,3}  {1,8:f4}   {2,8:f4}", k - 1, coprl[k - 1], coupl[k - 1]);
                 }
                 System.Console.WriteLine("");
              }

              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "                      Returned sample spectrum");
              System.Console.WriteLine("");

              System.Console.WriteLine(" {0}", "       Real   Imaginary       Real   Imaginary         Real     Imaginary");
              System.Console.WriteLine(" {0}", "Lag    part     part   Lag    part     part     Lag    part        part");
              System.Console.WriteLine("");
              // Same three-per-line layout, bounded by nouot; if nouot is 0 or less, no rows are
              // printed.
              for (int i = 1; i <= nouot; i += 3)
              {
                 for (int k = i; k <= Math.Min(i + 2, (nouot)); k ++)
                 {
                    System.Console.Write("{0,3}  {1,8:f4}   {2,8:f4}", k - 1, coran[k - 1], coint[k - 1]);
                 }
                 System.Console.WriteLine("");
              }
            }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }

    private static String datafile = "ExampleData/g13cce.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cde
  /// </summary>
  public class G13CDE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        double var;

        System.Console.WriteLine("g13cd Example Program Results");

        dr.Reset();
        dr.Reset();
        int ncov = int.Parse(dr.Next());
        int nspec;

        // Only ncov comes from the data; vopt also sets the base length used for nspec1 below.
        int vopt = 80;
        int moptst = 1;
        var = 0.1;
        double flev = 0.5;
        int ioptr = 16;
        int iout = 3;
        // nhalf is the smallest non-negative power-of-two exponent for which 2^nhalf * vopt reaches 2 * ncov.
        // For example, ncov = 100 and vopt = 80 give log2(2.5) = 1.32, which rounds up to 2.
        int nhalf = Math.Max(0, (int)Math.Ceiling(Math.Log(2.0 * ncov / vopt) / Math.Log(2.0)));
        // Continuing the ncov = 100 example, nspec1 = 4 * 80 = 320, which becomes the length of
        // both coprl and coupl. Any ncov up to 40 gives nhalf = 0 and nspec1 = 80.
        int nspec1 = (int)Math.Pow(2.0, nhalf) * vopt;

        // Declare all vectors here

        double[] coprl = new double[nspec1];
        double[] coupl = new double[nspec1];
        
        // Only the first ncov entries of each array are read; the remaining nspec1 - ncov entries
        // start at zero.
        if (ncov > 0)
        {
          dr.Reset();
          for (int i = 1; i <= ncov; i++)
            coprl[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

          dr.Reset();
          for (int i = 1; i <= ncov; i++)
            coupl[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

          int ifail;

          // nspec comes back from the call and sets how many value pairs are printed.
          G13.g13cd(ncov, moptst, var, ioptr, iout, flev, vopt, nspec1, coprl, coupl, out nspec, out ifail);

          // Any nonzero ifail, warning or error, prints the failure line and returns before the
          // table.
          if (ifail != 0)
          {
            System.Console.WriteLine("");
            System.Console.WriteLine("** g13cd failed with ifail = {0,5}", ifail);
            return;
          }

          System.Console.WriteLine("");
          System.Console.WriteLine(" {0}", "                      Returned sample spectrum");
          System.Console.WriteLine("");

          System.Console.WriteLine(" {0}", "      Real       Imaginary       Real     Imaginary       Real     Imaginary");
          System.Console.WriteLine(" {0}", "      part         part         part        part          part       part");
          System.Console.WriteLine("");
          for (int i = 1; i <= nspec; i++)
          {
            // Three pairs go on each line, indexed from 1, with a newline after every third pair
            // and after the last.
            System.Console.Write("{0,3}  {1,8:f4}   {2,8:f4}{3}", i, coprl[i - 1], coupl[i - 1], (i % 3 == 0 || i == nspec) ? "\n" : " ");
          }

          System.Console.WriteLine("");
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }
    private static String datafile = "ExampleData/g13cde.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cee
  /// </summary>
  public class G13CEE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];
      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);
        double flev = 0.0;

        System.Console.WriteLine("g13ce Example Program Results");

        dr.Reset();
        dr.Reset();
        // mspec sizes all ten arrays below; a negative value makes the allocation throw, and the
        // catch block then reports the exception.
        int mspec = int.Parse(dr.Next());
        int ifail;
        double[] rinfo = new double[4];

        // Declare all vectors here

        double[] rcapal = new double[mspec];
        double[] rc095l = new double[mspec];
        double[] rc095u = new double[mspec];
        double[] rphapl = new double[mspec];
        double[] gs2095l = new double[mspec];
        double[] gs2095u = new double[mspec];
        double[] rin = new double[mspec];
        double[] rip = new double[mspec];
        double[] rca = new double[mspec];
        double[] rph = new double[mspec];

        dr.Reset();
        // rinfo is read first as one group of four values.
        for (int i = 1; i <= 4; i++)
          rinfo[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

        dr.Reset();
        // Each of the mspec iterations reads four values in the order rin, rip, rca, rph, so the
        // data is interleaved per index rather than laid out array by array.
        for (int j = 1; j <= mspec; j++)
        {
          rin[j - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
          rip[j - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
          rca[j - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
          rph[j - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
        }

        // flev is returned through out and printed between the two tables.
        G13.g13ce(rin, rip, rca, rph, mspec, rinfo, rcapal, rc095l, rc095u, out flev, rphapl, gs2095l, gs2095u, out ifail);

        System.Console.WriteLine("");
        // A negative ifail prints only the failure line from the else branch.
        if (ifail >= 0)
        {
          if (ifail != 0)
          {
            System.Console.WriteLine("  {0}{1,3}", "g13ce fails. ifail =", ifail);
            System.Console.WriteLine("");
          }

          // ifail 1 prints only the warning; 0 and any other positive value print both tables.
          if (ifail != 1)
          {
            System.Console.WriteLine(" {0}", "      Cross amplitude spectrum");
            System.Console.WriteLine("");
            System.Console.WriteLine(" {0}", "                    Lower     Upper");
            System.Console.WriteLine(" {0}", "          Value     bound     bound");
            System.Console.WriteLine("");

            // Rows are labelled i - 1, so indices start at 0.
            for (int i = 1; i <= mspec; i++)
              System.Console.WriteLine("  {0,5}{1,10:f4}{2,10:f4}{3,10:f4}", i - 1, rcapal[i - 1], rc095l[i - 1], rc095u[i - 1]);
            System.Console.WriteLine("");
            System.Console.WriteLine("  {0}{1,12:f4}", "Squared coherency test statistic =", flev);
            System.Console.WriteLine("");
            System.Console.WriteLine(" {0}", "         Squared coherency");
            System.Console.WriteLine("");
            System.Console.WriteLine(" {0}", "                    Lower     Upper");
            System.Console.WriteLine(" {0}", "          Value     bound     bound");
            System.Console.WriteLine("");

            for (int i = 1; i <= mspec; i++)
              System.Console.WriteLine("  {0,5}{1,10:f4}{2,10:f4}{3,10:f4}", i - 1, rphapl[i - 1], gs2095l[i - 1], gs2095u[i - 1]);
          }
        }
        else
        {
          System.Console.WriteLine("** g13ce failed with ifail = {0,5}", ifail);
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }
    private static String datafile = "ExampleData/g13cee.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cfe
  /// </summary>
  public class G13CFE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);

        System.Console.WriteLine("g13cf Example Program Results");

        dr.Reset();
        dr.Reset();
        int mspec = int.Parse(dr.Next());
        int ifail;

        // Declare all vectors here

        double[] gainpt = new double[mspec];
        double[] gain95l = new double[mspec];
        double[] gain95u = new double[mspec];
        double[] phaspt = new double[mspec];
        double[] phas95l = new double[mspec];
        double[] phas95u = new double[mspec];
        double[] rinfo = new double[4];
        double[] rin = new double[mspec];
        double[] rip = new double[mspec];
        double[] rca = new double[mspec];
        double[] rph = new double[mspec];

        // Reading and the call happen only for positive mspec; otherwise only the title is
        // printed.
        if (mspec > 0)
        {
          dr.Reset();
          // rinfo is read as its own group of four values before the interleaved groups.
          for (int i = 1; i <=4; i++)
            rinfo[i-1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

          dr.Reset();
          // Each index reads rin, rip, rca and rph in that order from the same group.
          for (int i = 1; i <= mspec; i++)
          {
            rin[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
            rip[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
            rca[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
            rph[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
          }

          // Both tables below are printed from the six output arrays after this call, each with
          // mspec rows.
          G13.g13cf(rin, rip, rca, rph, mspec, rinfo, gainpt, gain95l, gain95u, phaspt, phas95l, phas95u, out ifail);

          System.Console.WriteLine("");
          if (ifail >= 0)
          {
            if (ifail != 0)
            {
              System.Console.WriteLine("  {0}{1,3}", "g13cf fails. ifail =", ifail);
              System.Console.WriteLine("");
            }

            // ifail 1 prints only the warning; 0 and other positive values print the gain and
            // phase tables.
            if (ifail != 1)
            {
              System.Console.WriteLine(" {0}", "              The gain");
              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "                    Lower     Upper");
              System.Console.WriteLine(" {0}", "          Value     bound     bound");
              System.Console.WriteLine("");
              for (int i = 1; i <= mspec; i++)
                System.Console.WriteLine("  {0,5}{1,10:f4}{2,10:f4}{3,10:f4}", i - 1, gainpt[i - 1], gain95l[i - 1], gain95u[i - 1]);

              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "             The phase");
              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "                    Lower     Upper");
              System.Console.WriteLine(" {0}", "          Value     bound     bound");
              System.Console.WriteLine("");

              for (int i = 1; i <= mspec; i++)
                System.Console.WriteLine("  {0,5}{1,10:f4}{2,10:f4}{3,10:f4}", i - 1, phaspt[i - 1], phas95l[i - 1], phas95u[i - 1]);
            }
          }
          else
          {
            System.Console.WriteLine("** g13cf failed with ifail = {0,5}", ifail);
          }
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }
    private static String datafile = "ExampleData/g13cfe.d";
  }

  /// <summary>
  /// This class contains the TalteRia example program for function g13cge
  /// </summary>
  public class G13CGE
  {
    static void Main(string[] args)
    {
      if (args.Length == 1)  // Allow command line arguments to set datafile name
        datafile = args[0];

      StartExample();
    }

    /// <summary>
    /// Calls the example program
    /// </summary>
    public static void StartExample()
    {
      try
      {
        // Variables
        DataReader dr = new DataReader(datafile);

        System.Console.WriteLine("g13cg Example Program Results");

        dr.Reset();
        dr.Reset();
        double rnp025, rnp095, filt_se;
        // mspec sizes the input and noise arrays, and iorder sizes filtcf; idirn is passed to the
        // call unchanged.
        int mspec = int.Parse(dr.Next());
        int iorder = int.Parse(dr.Next());
        int idirn = int.Parse(dr.Next());
        int ifail;

        // Declare all vectors here

        double[] rnp = new double[mspec];
        double[] filtcf = new double[iorder];
        double[] rinfo = new double[4];
        double[] rrin = new double[mspec];
        double[] rrip = new double[mspec];
        double[] rrca = new double[mspec];
        double[] rrph = new double[mspec];

        // The call runs only when both mspec and iorder are positive; otherwise only the title is
        // printed.
        if (mspec > 0 && iorder > 0)
        {
          dr.Reset();
          for (int i = 1; i <= 4; i++)
            rinfo[i-1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);

          dr.Reset();
          // Values are read four per index, in the order rrin, rrip, rrca, rrph.
          for (int i =1; i <= mspec; i++)
          {  
              rrin[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
              rrip[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
              rrca[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
              rrph[i - 1] = Convert.ToDouble(dr.Next(), CultureInfo.InvariantCulture);
          }

          // rnp025, rnp095 and filt_se come back through out and are printed beside the noise and
          // impulse response tables.
          G13.g13cg(rrin, rrip, rrca, rrph, mspec, rinfo, iorder, idirn, rnp, out rnp025, out rnp095, filtcf, out filt_se, out ifail);

          System.Console.WriteLine("");
          if (ifail >= 0)
          {
            if (ifail != 0)
            {
              System.Console.WriteLine("  {0}{1,3}", "g13cg fails. ifail =", ifail);
              System.Console.WriteLine("");
            }

            // ifail 1 prints only the warning; 0 and other positive values print all results.
            if (ifail != 1)
            {
              System.Console.WriteLine(" {0}", "           Noise spectrum");
              for (int i = 1; i <= mspec; i++)
                System.Console.WriteLine("  {0,5}{1,16:f4}", i - 1, rnp[i - 1]);

              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "Noise spectrum bounds multiplying factors");
              System.Console.WriteLine("  {0}{1,10:f4}{2}{3,10:f4}", "Lower =", rnp025, "     Upper =", rnp095);

              System.Console.WriteLine("");
              System.Console.WriteLine(" {0}", "Impulse response function");
              System.Console.WriteLine("");

              // One coefficient per line, labelled from 0 up to iorder - 1.
              for (int i = 1; i <= iorder; i++)
                System.Console.WriteLine("  {0,5}{1,16:f4}", i - 1, filtcf[i - 1]);

              System.Console.WriteLine("");
              System.Console.WriteLine("  {0}{1,10:f4}", "Impulse response function standard error =", filt_se);
            }
          }
          else
          {
            System.Console.WriteLine("** g13cg failed with ifail = {0,5}", ifail);
          }
        }
      }
      catch (Exception e)
      {
        System.Console.WriteLine(e.Message);
        System.Console.WriteLine("Exception Raised");
      }
    }
    private static String datafile = "ExampleData/g13cge.d";
  }
}
