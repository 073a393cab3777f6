/*
 * Builds text reports that compare pairs of double, int and Complex values or arrays. It also
 * converts strings to fixed-width byte buffers and converts between bool and int values. Each
 * compare method starts with error_flag set to true and writes nothing while the values agree. On
 * a mismatch it appends header and data rows, inserts a title at the front and clears the flag. A
 * shape or length mismatch instead returns a single message at once. The byte helpers pad each
 * string with spaces to a fixed element width and lay the entries out back to back, in row-major
 * order for the two-dimensional case.
 */
using System;
using System.Text;
using TalteRia;

namespace ValreLin {
/// <summary>
/// Holds only static comparison methods. Every tolerance test uses strict greater-than, so a
/// difference exactly equal to tol is not reported.
/// </summary>
internal class NagStrUtils
{
  /// <summary>
  /// Reports elements whose absolute difference exceeds tol. error_flag ends up true only when the
  /// shapes match and no element differs. The returned text is empty on a match.
  /// </summary>
  public static StringBuilder compare2ddouble( string array1_name, double[,] array1,
    string array2_name, double[,] array2, double tol, out bool error_flag )
  {
    double dif, reldif;
    int disp_row = 0;
    int disp_opt = 1 ;
    // The flag starts true and is cleared only on a shape mismatch or once at least one element
    // has been reported.
    error_flag = true;
    StringBuilder output = new StringBuilder();
    // Both dimensions must match, so a 2x3 array against a 3x2 array returns only the shape
    // message, with no title and no rows.
    if( array1.GetLength(0) != array2.GetLength(0) ||
      array1.GetLength(1) != array2.GetLength(1)  )
      {
	output.Append( String.Format( "In compare2ddouble the arrays {0} and {1} do not have the same shape\n", array1_name, array2_name ) );
	error_flag = false;
	return output;
      }
    for( int i=0; i<array1.GetLength(0); ++i )
      {
	for( int j=0; j<array1.GetLength(1); ++j )
	  {
	    // reldif is worked out for every element but is only printed; the test below uses the
	    // absolute dif.
	    dif = Math.Abs(array2[i,j]-array1[i,j]);
	    // When the reference value is zero, the relative difference falls back to the absolute
	    // difference, which avoids division by zero.
	    reldif = (array1[i,j]!=0)?dif/Math.Abs(array1[i,j]):dif;
	    // Example: with tol 1e-6, array1 value 2.0 and array2 value 2.000003, dif is 3e-6, so the
	    // row is reported and it shows a reldif of 1.5e-6.
	    if( dif > tol )
	      {
		// The column header is written once, before the first row that differs.
		if( disp_opt == 1 )
		  {
		    output.Append( String.Format( "{0, 3} {1, 3} {2, 22} {3, 22} {4, 22} {5, 22} {6, 22}\n",
		      "I","J",array1_name,array2_name,"Abs diff", "Relative diff", "Tolerance" ) );
		    disp_opt=0;
		  }
		output.Append
		( String.Format( "{0, 3} {1, 3} {2, 22:e13} {3, 22:e13} {4, 22:e13} {5, 22:e13} {6, 22:e13}\n",
		  i, j, array1[i,j], array2[i,j], dif, reldif, tol  ) );
		// disp_row counts the reported rows, but only whether it is above zero is used afterwards.
		disp_row++;
	      }
	  }
      }
    if( disp_row > 0 )
      {
	// The title is inserted at the front after the scan, so it appears only when some row was
	// reported.
	output.Insert(0, String.Format( "\nComparing 2d double arrays, {0} and {1}\n", array1_name, array2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// Returns early on a length mismatch. Elements are tested against tol by relative difference,
  /// unlike compare2ddouble, which uses absolute difference.
  /// </summary>
  public static StringBuilder compare1ddouble( string array1_name, double[] array1,
    string array2_name, double[] array2, double tol, out bool error_flag )
  {

    double dif, reldif;
    int disp_row = 0;
    error_flag = true;
    StringBuilder output = new StringBuilder();
    int disp_opt = 1 ;

    // GetLength(0) on a one-dimensional array equals its Length.
    if( array1.GetLength(0) != array2.GetLength(0)  )
      {
	output.Append( String.Format(
	  "In compare1ddouble the arrays {0} and {1} do not have the same length.\n",
	  array1_name, array2_name ) );
	error_flag = false;
	return output;
      }
    for( int i=0; i<array1.GetLength(0); ++i )
      {
	dif = Math.Abs( array2[i] - array1[i] );
	// Example: array1 value 1000 and array2 value 1000.5 give dif 0.5 and reldif 5e-4, so with tol
	// 1e-3 the element passes even though the absolute difference exceeds tol.
	reldif = (array1[i]!=0)?dif/Math.Abs(array1[i]):dif ;
	if( reldif > tol )
	  {
	    if( disp_opt == 1)
	      {
		// The header has no Tolerance column, unlike the 2D double report.
		output.Append( String.Format(
		  "  I  {0, 15}     {1, 15}               Abs diff               Relative diff\n",
		  array1_name, array2_name ) );
		disp_opt=0;
	      }
	    output.Append( String.Format( "{0, 3} {1, 22:e13} {2, 22:e13} {3, 22:e13} {4, 22:e13}\n",
	      i, array1[i], array2[i], dif, reldif ) );
	    disp_row++;
	  }
      }
    if( disp_row > 0 )
      {
	output.Insert(0, String.Format( "\nComparing 1d double arrays, {0} and {1}\n",
	  array1_name, array2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// Compares the relative difference, or the absolute one when scalar1 is zero, against tol.
  /// error_flag is false when the values differ.
  /// </summary>
  public static StringBuilder comparescalardouble( string scalar1_name, double scalar1,
    string scalar2_name, double scalar2, double tol, out bool error_flag )
  {
    double dif, reldif;
    int disp_row = 0;
    error_flag = true;
    StringBuilder output = new StringBuilder();
    dif = Math.Abs( scalar2 - scalar1 );
    // Example: scalar1 0 and scalar2 1e-8 take the fallback, so reldif equals dif, 1e-8.
    reldif = (scalar1!=0)?dif/Math.Abs(scalar1):dif ;
    if( reldif > tol  )
      {
	// The header and the value row are written together and only on a difference, so no disp_opt
	// flag is needed here.
	output.Append( String.Format( "{0, 22} {1, 22} {2, 22} {3, 22} {4, 22}\n",
	  scalar1_name, scalar2_name, "Abs diff", "Relative diff", "Tolerance" ) );
	output.Append( String.Format( "{0, 22:e13} {1, 22:e13} {2, 22:e13} {3, 22:e13} {4, 22:e13}\n",
	  scalar1, scalar2, dif, reldif, tol ) );
	disp_row++;
      }
    if( disp_row > 0 )
      {
	output.Insert(0, String.Format( "\nComparing double scalars, {0} and {1}\n",
	  scalar1_name, scalar2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// Requires exact equality. On a difference the output has no trailing newline.
  /// </summary>
  public static StringBuilder comparescalarint( string scalar1_name, int scalar1,
    string scalar2_name, int scalar2, out bool error_flag )
  {

    int disp_row = 0;
    error_flag = true;
    StringBuilder output = new StringBuilder();

    // Integers are compared exactly, with no tolerance.
    if( scalar1 != scalar2 )
      {
	output.Append( String.Format( "     {0, 15}     {1, 15}\n", scalar1_name, scalar2_name ) );
	output.Append( String.Format( "{0, 22} {1, 22}", scalar1, scalar2 ) );
	disp_row++;
      }
    if( disp_row > 0 )
      {
	output.Insert(0, String.Format( "\nComparing int scalars, {0} and {1}\n",
	  scalar1_name, scalar2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// The "differ" heading is repeated before every mismatching element.
  /// </summary>
  public static StringBuilder compare1dint( string array1_name, int[] array1,
    string array2_name, int[] array2, out bool error_flag )
  {
    int disp_row = 0;
    error_flag = true;
    StringBuilder output = new StringBuilder();
    if( array1.GetLength(0) != array2.GetLength(0)  )
      {
	output.Append( String.Format(
	  "In compare1dint the arrays {0} and {1} do not have the same length.\n",
	  array1_name, array2_name ) );
	error_flag = false;
	return output;
      }
    for( int i=0; i<array1.GetLength(0); ++i )
      {
	// Each mismatch appends its own heading and then its row, so two differing elements produce
	// two headings.
	if( array2[i] != array1[i]   )
	  {
	    output.Append( String.Format(
	      "\nThe following elements of {0} and {1} differ\n",
	      array1_name, array2_name ) );
	    output.Append( String.Format( "{0, 3} {1, 22} {2, 22}\n", i, array1[i], array2[i] ) );
	    disp_row++;
	  }
      }
    if( disp_row > 0 )
      {
	// The title goes above the first of the repeated headings.
	output.Insert(0, String.Format( "\nComparing 1d int arrays, {0} and {1}\n",
	  array1_name, array2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// Real and imaginary parts are tested separately by relative difference. A failure in either
  /// part reports the element.
  /// </summary>
  public static StringBuilder compare1dComplex( string array1_name, Complex[] array1,
    string array2_name, Complex[] array2, double tol, out bool error_flag )
  {
    double dif, reldif;
    double imdif, imreldif;
    int disp_row = 0;
    error_flag = true;
    StringBuilder output = new StringBuilder();
    int disp_opt = 1 ;

    if( array1.GetLength(0) != array2.GetLength(0)  )
      {
	output.Append( String.Format(
	  "In compare1dComplex the arrays {0} and {1} do not have the same length.\n",
	  array1_name, array2_name ) );
	error_flag = false;
	return output;
      }
    for( int i=0; i<array1.GetLength(0); ++i )
      {
	dif = Math.Abs( array2[i].re - array1[i].re );
	reldif = (array1[i].re!=0)?dif/Math.Abs(array1[i].re):dif ;
	imdif = Math.Abs( array2[i].im - array1[i].im );
	imreldif = (array1[i].im!=0)?imdif/Math.Abs(array1[i].im):imdif ;
	// Example: real parts 1 and 1 with imaginary parts 2 and 2.1 give reldif 0 and imreldif 0.05,
	// so with tol 0.01 the element is reported.
	if( reldif > tol || imreldif > tol)
	  {
	    if( disp_opt == 1)
	      {
		output.Append( String.Format(
		  "  I  {0, 15}     {1, 15}               Relative diff_re       Relative diff_im  \n",
		  array1_name, array2_name ) );
		disp_opt=0;
	      }
	    output.Append( String.Format( "{0, 3} {1, 22:e13} {2, 22:e13} {3, 22:e13} {4, 22:e13}\n",
	      i, array1[i], array2[i], reldif, imreldif ) );
	    disp_row++;
	  }
      }
    if( disp_row > 0 )
      {
	output.Insert(0, String.Format( "\nComparing 1d Complex arrays, {0} and {1}\n",
	  array1_name, array2_name ) );
	error_flag = false;
      }
    return output;
  }

  /// <summary>
  /// Parts are tested by absolute difference, but the columns show relative differences.
  /// </summary>
  public static StringBuilder compare2dComplex( string array1_name, Complex[,] array1,
    string array2_name, Complex[,] array2, double tol, out bool error_flag )
  {
    double dif, reldif, imdif, imreldif;
    int disp_row = 0;
    int disp_opt = 1 ;
    error_flag = true;
    StringBuilder output = new StringBuilder();
    if( array1.GetLength(0) != array2.GetLength(0) ||
      array1.GetLength(1) != array2.GetLength(1)  )
      {
	output.Append( String.Format( "In compare2dComplex the arrays {0} and {1} do not have the same shape\n",
	  array1_name, array2_name ) );
	error_flag = false;
	return output;
      }
    for( int i=0; i<array1.GetLength(0); ++i )
      {
	for( int j=0; j<array1.GetLength(1); ++j )
	  {
	    dif = Math.Abs(array2[i,j].re-array1[i,j].re);
	    reldif = (array1[i,j].re!=0)?dif/Math.Abs(array1[i,j].re):dif;
	    imdif = Math.Abs(array2[i,j].im-array1[i,j].im);
	    imreldif = (array1[i,j].im!=0)?imdif/Math.Abs(array1[i,j].im):imdif;
	    // Example: imaginary parts 100 and 100.5 with tol 0.1 give imdif 0.5, so the element is
	    // reported, yet its printed imreldif is only 0.005.
	    if( dif > tol || imdif > tol  )
	      {
		if( disp_opt == 1 )
		  {
		    output.Append( String.Format( "{0, 3} {1, 3} {2, 22} {3, 22} {4, 22} {5, 22} {6, 22}\n",
		      "I","J",array1_name,array2_name,"Relativ diff_re", "Relative diff_im", "Tolerance" ) );
		    disp_opt=0;
		  }
		output.Append ( String.Format( "{0, 3} {1, 3} {2, 22:e13} {3, 22:e13} {4, 22:e13} {5, 22:e13} {6, 22:e13}\n",
		  i, j, array1[i,j], array2[i,j], reldif, imreldif, tol  ) );
		disp_row++;
	      }
	  }
      }
    if( disp_row > 0 )
      {
	output.Insert(0, String.Format( "\nComparing 2d Complex arrays, {0} and {1}\n", array1_name, array2_name ) );
	error_flag = false;
      }
    return output;
  }
}
}

namespace TalteRia {

  using System;

  class MelraFen {
    /// <summary>
    /// Converts a fixed five-entry bool array, which maps to {1,1,0,1,0}.
    /// </summary>
    public static void Main(string[] args)
    {
      bool[] boolarray = new bool[] {true,true,false,true,false};
      getIntArrayFromBoolArray(boolarray);

    }

    /// ****************************************************************

    internal static byte[] GetByteArrayFromStringArray(string[] StringArray, int StringArrayLengthConstraint,
      int LengthOfStringArrayElement, byte[] ByteArray)
    {
      if(StringArray == null)
        StringArray[0] = "";

      // Only the first StringArrayLengthConstraint entries are converted, and the caller's
      // ByteArray must hold that many slots.
      if(StringArray.Length < StringArrayLengthConstraint)
        {
	  // Thrown when there are fewer strings than the constraint asks for; the message joins the
	  // expected and found counts directly.
	  Exception ee = new Exception("Supplied StringArray Length is smaller than that required for the string array. \nExpected : " + StringArrayLengthConstraint + "Found :" + StringArray.Length);
	  throw ee;
        }

      // Entry i fills bytes i*L through i*L+L-1, where L is LengthOfStringArrayElement. With L 4
      // and i 2, "ab" becomes "ab  " in bytes 8 to 11. A string longer than L keeps only its first
      // L characters.
      for(int i=0; i<StringArrayLengthConstraint; ++i)
        {
	  string astring = StringArray[i];
	  // A null entry becomes a blank slot of spaces.
	  if(astring == null)
	    astring = " ";
	  int lengthOfString = astring.Length;
	  if(lengthOfString < LengthOfStringArrayElement)
	    {
	      for(int j=0; j<LengthOfStringArrayElement-lengthOfString; j++)
		astring += " ";
	    }
	  char[] chstring = astring.ToCharArray();
	  // Convert.ToByte on a char throws OverflowException for characters above 255. ByteArray must
	  // hold at least StringArrayLengthConstraint*L bytes, or the indexing throws.
	  for(int j=0; j<LengthOfStringArrayElement; j++)
	    ByteArray[i*LengthOfStringArrayElement+j] = Convert.ToByte(chstring[j]);
        }
      // Returns the same array it was given, now filled in place.
      return ByteArray;
    }
    /// ****************************************************************

    internal static byte[] GetByteArrayFrom2DStringArray(string[,] StringArray, int StringArrayDim1Constraint,
      int StringArrayDim2Constraint,int LengthOfStringArrayElement, byte[,] ByteArray)
    {
      // The result is written into a new flat buffer sized from ByteArray's two dimensions;
      // ByteArray itself is not written.
      byte[] ByteOut = new byte[ByteArray.GetLength(0)*ByteArray.GetLength(1)];

      // A shortfall in either dimension throws before any byte is written.
      if((StringArray.GetLength(0) < StringArrayDim1Constraint) || (StringArray.GetLength(1) < StringArrayDim2Constraint))
      {
        Exception ee = new Exception("Supplied StringArray Length is smaller than that required for the string array. \nExpected : ");
        throw ee;
      }

      for(int i=0; i<StringArrayDim1Constraint; ++i)
      {
        for (int j = 0; j < StringArrayDim2Constraint; ++j)
        {
          string astring = StringArray[i, j];
          if (astring == null)
            astring = " ";
          int lengthOfString = astring.Length;
          if (lengthOfString < LengthOfStringArrayElement)
          {
            for (int k = 0; k < LengthOfStringArrayElement - lengthOfString; k++)
              astring += " ";
          }

          char[] chstring = astring.ToCharArray();
          // Row-major layout: with Dim2Constraint 3 and L 4, the element at i 1, j 2 starts at
          // byte (1*3+2)*4 = 20. As in the one-dimensional case, padding and truncation keep every
          // slot exactly L bytes.
          for (int m = 0; m < LengthOfStringArrayElement; m++)
            ByteOut[(i * StringArrayDim2Constraint + j) * LengthOfStringArrayElement + m] = Convert.ToByte(chstring[m]);
        }
      }
      return ByteOut;
    }

    /// ****************************************************************

    internal static int GetLengthOfBiggestElementOfStringArray(string[] stringarray)
    {
      // Null entries count as length zero, and an empty array returns 0, which makes the result
      // usable as a fixed element width for the byte helpers.
      int maxlength = 0;
      for(int i=0; i<stringarray.Length; ++i)
      {
        string str = stringarray[i];
        if(str == null)
          str = "";
        if(str.Length > maxlength)
          maxlength = str.Length;
      }
      return maxlength;
    }

    /// ****************************************************************

    internal static byte[] GetByteArrayFromString( String strParam, int LengthOfStringArrayElement, byte[] ByteArray )
    {
      // Pads with spaces up to LengthOfStringArrayElement and copies only that many characters.
      // For example, with width 5, "abc" becomes the bytes of "abc  " and a longer string is cut
      // short. ByteArray is filled in place and returned.
      int lengthOfString = strParam.Length;

      if(lengthOfString< LengthOfStringArrayElement)
	{
	  for(int i=0; i<LengthOfStringArrayElement-lengthOfString; i++)
	    strParam += " ";
	}

      char[] chstring = strParam.ToCharArray();
      for(int i=0; i<LengthOfStringArrayElement; i++)
	ByteArray[i] = Convert.ToByte(chstring[i]);

      return ByteArray;
    }

    /// ****************************************************************

    internal static int[] getIntArrayFromBoolArray(   bool[] boolarray    )
        {
          // The output has the same length as the input, with true mapped to 1 and false to 0.
          int[] intarray = new int[boolarray.Length];
          for( int i = 0 ; i < intarray.Length ; i++ )
            {
               int aval = 0;
               if( boolarray[i] )
                  aval = 1;
               intarray[i] = aval;
            }
          return intarray;
        }

    /// ****************************************************************

    internal static bool[] getBoolArrayFromIntArray(   int[] intarray, bool[] boolarray    )
        {
          // Any nonzero value, including a negative one, becomes true. boolarray must be at least
          // as long as intarray; it is filled in place and returned.
          for( int i = 0 ; i < intarray.Length ; i++ )
            {
               int intVal =  intarray[i];
               boolarray[i] = ( intVal!=0 );
            }
          return boolarray;
        }

    /// ****************************************************************

    internal static int getIntValFromBool( bool boolValue )
    {
       // Uses the same mapping as getIntArrayFromBoolArray, applied to a single value.
       int anIntVal = 0;
       if( boolValue )
         anIntVal = 1;
       return anIntVal;
    }

    /// ****************************************************************

    public static string getStringFromByteArray( byte[] bytearray )
    {
      // Bytes above 127 decode to '?'.
      ASCIIEncoding aascii = new ASCIIEncoding();
      // Each byte yields one character, so the padding spaces written by the byte helpers stay in
      // the returned string.
      return aascii.GetString( bytearray );
    }
  }
}
