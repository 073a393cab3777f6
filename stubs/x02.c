/* Stand-in for the native library's X02 machine constants (X02AJFT, X02ALFT, X02AMFT), from <float.h>. */
#include "stub.h"
#include <float.h>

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
