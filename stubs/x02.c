/* Stand-in for the native library's X02 machine constants (X02AJFT, X02AKFT, X02ALFT, X02AMFT, X02BBFT, X02BEFT, X02BHFT), from <float.h> and <limits.h>. */
#include "stub.h"
#include <float.h>
#include <limits.h>

/* Relative machine precision: the unit roundoff of rounded double arithmetic, b^(1-p)/2 = 2^-53. */
double X02AJFT(void)
{
    return DBL_EPSILON / 2.0;
}

/* Largest positive model number. */
double X02ALFT(void)
{
    return DBL_MAX;
}

/* Safe range: the smallest positive number whose reciprocal does not overflow (1/DBL_MAX < DBL_MIN). */
double X02AMFT(void)
{
    return DBL_MIN;
}

/* Smallest positive model number (normalised). */
double X02AKFT(void)
{
    return DBL_MIN;
}

/* Largest representable integer (the native int is 32 bits). */
int X02BBFT(void)
{
    return INT_MAX;
}

/* Decimal digits of precision. */
int X02BEFT(void)
{
    return DBL_DIG;
}

/* Model base. */
int X02BHFT(void)
{
    return FLT_RADIX;
}
