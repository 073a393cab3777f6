/*
 * Supplies a complex number value type with arithmetic and formatting, a reader that splits a text
 * data file into tokens, an exception carrying an integer error number, and small integer power
 * and logarithm helpers. Complex.Parse reads parenthesised pairs like those DataReader returns as
 * single tokens.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;


namespace TalteRia{
// Basic complex number struct with simple operators and a friendly
// output format

public struct Complex : IFormattable
{

  public double re, im;

  public Complex( double r, double i ) { re = r ; im = i; }

  public Complex( double r ) { re = r ; im = 0.0; }

  public Complex( int i ) { re = i ; im = 0.0; }

  public static Complex Parse( string s )
  {
    // The class holds space, e, digits, '-' (the '---' range is just '-'), '.' and '+'. The first
    // two runs become re and im, so "(1.5,-2e3)" gives 1.5 and -2000. Fewer than two runs makes
    // match[1] throw.
    MatchCollection match = Regex.Matches(
      s, @"[ e0-9---.\+]+" ) ;
    return new Complex(
      double.Parse(
      match[0].Value,
      System.Globalization.CultureInfo.InvariantCulture ),
      double.Parse(
      match[1].Value,
      System.Globalization.CultureInfo.InvariantCulture ) ) ;
  }

  public override string ToString() {
    return "(" + re + "," + im + ") " ;
  }

  public string ToString( string format, IFormatProvider provider ) {
    return "(" + re.ToString( format, provider ) +
      "," + im.ToString( format, provider ) + ") " ;
  }

  public string ToString( string format ) {
    return "(" + re.ToString( format ) + "," + im.ToString( format ) + ") " ;
  }

// Multiplication operators

  public static Complex operator *( Complex z1, Complex z2 )
  {
    Complex z = new Complex( 0.0, 0.0 );
    z.re = z1.re * z2.re - z1.im * z2.im ;
    z.im = z1.re * z2.im + z1.im * z2.re ;
    return z ;
  }

  public static Complex operator *( Double r1, Complex z2 )
  {
    return new Complex( r1 * z2.re, r1 * z2.im );
  }

  public static Complex operator *( Complex z1, Double r2 )
  {
    return new Complex( r2 * z1.re, r2 * z1.im );
  }

// Division operators

  public static Complex operator /( Complex z1, Double r2 )
  {
    return new Complex( z1.re / r2, z1.im / r2 );
  }

// Subtraction operators

  public static Complex operator -( Complex z1, Double d2 )
  {
    // Only the real part changes, since a real number has no imaginary part to subtract.
    Complex z = new Complex( 0.0, 0.0 );
    z.re = z1.re - d2 ;
    z.im = z1.im ;
    return z ;
  }

  public static Complex operator -( Complex z1 )
  {
    return new Complex( - z1.re, - z1.im );
  }

  public static Complex operator -( Complex z1, Complex z2 )
  {
    return new Complex( z1.re - z2.re, z1.im - z2.im );
  }

// Addition operator

  public static Complex operator +( Complex z1, Complex z2 )
  {
    return new Complex( z1.re + z2.re, z1.im + z2.im );
  }

// Complex division

  public static Complex operator /( Complex z1, Complex z2 )
  {
    double a, b, c, d, e, f;
    double one=1.0;
    a = z1.re;
    b = z1.im;
    c = z2.re;
    d = z2.im;
    // Dividing by the larger of c and d keeps sigma within [-1,1] and avoids forming c*c+d*d,
    // which could overflow. For (1+2i)/(3+4i): sigma=0.75, rho=6.25, z=0.16, e=0.44, f=0.08, which
    // matches (11+2i)/25.
    if ( Math.Abs( c ) <= Math.Abs( d ) )
    {
      double sigma, rho, z;
      sigma = c / d;
      rho = c * sigma + d;
      z = one / rho;
      e = (a * sigma + b) * z;
      f = (b * sigma - a) * z;
    }
    else
    {
      double sigma, rho, z;
      sigma = d / c;
      rho = c + d * sigma;
      z = one / rho;
      e = (a + b * sigma) * z;
      f = (b - a * sigma) * z;
    }
    Complex rz = new Complex( e, f );
    return rz ;
  }

  public static Complex operator /( Double d1, Complex z2 )
  {
    double a, b, c, d, e, f;
    double one=1.0;
    // This is the same scaled division as the Complex/Complex operator, with b fixed at 0.
    a = d1;
    b = 0.0;
    c = z2.re;
    d = z2.im;
    if ( Math.Abs( c ) <= Math.Abs( d ) )
    {
      double sigma, rho, z;
      sigma = c / d;
      rho = c * sigma + d;
      z = one / rho;
      e = (a * sigma + b) * z;
      f = (b * sigma - a) * z;
    }
    else
    {
      double sigma, rho, z;
      sigma = d / c;
      rho = c + d * sigma;
      z = one / rho;
      e = (a + b * sigma) * z;
      f = (b - a * sigma) * z;
    }
    Complex rz = new Complex( e, f );
    return rz ;
  }

  public static double Abs( Complex z )
  {
    return Math.Sqrt( z.re * z.re + z.im * z.im );
  }

}

/// <summary>
/// Reset must run before the first Next, since match starts null. After that, Next reads new lines
/// as it needs them.
/// </summary>
public class DataReader
{
  private StreamReader sr ;
  private MatchCollection match ;
  private int index = -1;

  public DataReader( string filename ) {
    sr = new StreamReader( filename );
  }

  public string ReadLine() {
    return sr.ReadLine();
  }

  public string Next() {
    // This is a loop rather than an if, so lines with no tokens are skipped until one yields at
    // least one token.
    while ( index >= match.Count )
      Reset();
    string value = match[index++].Value ;
    if ( value == "T" ) return "true" ;
    if ( value == "F" ) return "false" ;
    // Quotes are stripped, so 'abc' returns abc. Numbers and parenthesised pairs come back
    // unchanged.
    value = Regex.Replace( value, @"[']", "" ) ;
    return value ;
  }

  public void Reset()
  {
    // Text from the first colon onward is dropped. Tokens are numbers whose tail may hold e, E, d,
    // D or commas, quoted strings, parenthesised groups, or T and F. For example, "1.0D0 'ab'
    // (1,2) T : note" gives 1.0D0, 'ab', (1,2) and T.
    match = Regex.Matches(
      Regex.Replace( sr.ReadLine(), @":.*", "" ),
      @"[0-9---.\+]+[eEdD,0-9---.\+]*|'[^']*'|\([^)]*\)|[TF]" );
    index = 0 ;
  }

}
// Error numbers that the wrappers throw with SelteRia.

internal static class SelteRiaType
{
  internal const int InvalidDimension = -4000;
}

// Exception Class

internal class SelteRia : System.ApplicationException
{
  // The ifail code that the wrappers give to a missing licence key.
  internal const int LicenceNotFound = -399;

  private int errorNumber;
  internal SelteRia( string message, int initErrorNumber )
:
  // Pass message to base class.
  base( "Exception raised \n\n" + message + "\n" )
    {
      errorNumber = initErrorNumber;
    }

  internal int ErrorNumber
  {
    get
    {
      return errorNumber;
    }
  }
}

internal class NagMaths
{

  internal static int Power( int _base, int _power )
  {
    int temp = 1;
    // A _power of zero or below leaves temp at 1. No overflow check is made, so large results wrap
    // unless checked arithmetic is on.
    for( int i=0 ; i < _power; ++i )
      {
	temp *= _base;
      }
    return temp;
  }

  internal static int LogInt( double a, double newbase )
  {
    int retVal;
    // The cast truncates toward zero, so LogInt(10, 2) gives 3 from 3.32.
    retVal = (int) Math.Log( a, newbase );
    return retVal;
  }

  internal static double Log( double a, double newbase )
  {
    double retVal;
    retVal = Math.Log( a, newbase );
    return retVal;
  }

}

} // namespace TalteRia
