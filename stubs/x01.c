/* Stand-in for the native library's X01 mathematical constants (X01AAFT, X01ABFT). */
#include "stub.h"
#include <gsl/gsl_math.h>

/* pi. */
double X01AAFT(void)
{
    return M_PI;
}

/* Euler's constant gamma. */
double X01ABFT(void)
{
    return M_EULER;
}
