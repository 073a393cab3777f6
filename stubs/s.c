/* Stand-in for the native library's S special functions (S01BAFT ... S14ACFT), backed by libm and GSL. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <gsl/gsl_math.h>
#include <gsl/gsl_sf_expint.h>
#include <gsl/gsl_sf_psi.h>

/* Argument limits: sinh/cosh overflow beyond E1, Gamma beyond S14_XBIG and below S14_XNEG, ln Gamma
   beyond S14_LBIG; E1(x) overflows for x < -S13_XHI (GSL's own bound, so GSL is never asked past it). */
#define S10_E1 709.782712893384
#define S14_XBIG 171.6
#define S14_XNEG -170.5
#define S14_LBIG 2.5e305
#define S13_XHI (-GSL_LOG_DBL_MIN - log(-GSL_LOG_DBL_MIN))

/* ln(1 + x) */
double S01BAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x <= -1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return log1p(*x);
}

/* tan x: ifail 1 when x carries no fraction of a period, 2 when x is an odd multiple of pi/2 to working precision. */
double S07AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) >= 1.0 / DBL_EPSILON) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, NULL); return 0.0; }
    if (fabs(cos(*x)) < fabs(*x) * DBL_EPSILON) stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL);
    return tan(*x);
}

/* arcsin x */
double S09AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return asin(*x);
}

/* arccos x */
double S09ABFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return acos(*x);
}

/* tanh x */
double S10AAFT(double *x)
{
    return tanh(*x);
}

/* sinh x; beyond |x| = E1 the value at sign(x) E1. */
double S10ABFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) > S10_E1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return copysign(sinh(S10_E1), *x); }
    return sinh(*x);
}

/* cosh x; beyond |x| = E1 the value at E1. */
double S10ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) > S10_E1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return cosh(S10_E1); }
    return cosh(*x);
}

/* arctanh x */
double S11AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(*x) >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return atanh(*x);
}

/* arcsinh x */
double S11ABFT(double *x)
{
    return asinh(*x);
}

/* arccosh x */
double S11ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x < 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return acosh(*x);
}

/* Exponential integral E1(x) (for x < 0 the principal value -Ei(-x)). */
double S13AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x == 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, NULL); return DBL_MAX; }
    if (*x < -S13_XHI) { stub_err(errbuf, errbuf_len, ifail, 2, 1002, NULL); return -DBL_MAX; }
    if (*x > S13_XHI) return 0.0; /* underflows to zero */
    return gsl_sf_expint_E1(*x);
}

/* Cosine integral Ci(x) */
double S13ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    return gsl_sf_Ci(*x);
}

/* Sine integral Si(x) */
double S13ADFT(double *x)
{
    return gsl_sf_Si(*x);
}

/* Gamma(x); out of range the value at the nearest valid argument (zero below S14_XNEG, DBL_MAX at a pole). */
double S14AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double v = *x;
    *ifail = 0;
    if (fabs(v) < DBL_MIN) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%.15g %.17g", v, DBL_MIN);
        return tgamma(signbit(v) ? -DBL_MIN : DBL_MIN);
    }
    if (v < 0.0 && v == floor(v)) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%.15g", v); return DBL_MAX; }
    if (v < S14_XNEG) { stub_err(errbuf, errbuf_len, ifail, 2, 99999, "%.15g %.15g", v, S14_XNEG); return 0.0; }
    if (v > S14_XBIG) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%.15g %.15g", v, S14_XBIG); return tgamma(S14_XBIG); }
    return tgamma(v);
}

/* ln Gamma(x), x > 0 */
double S14ABFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1011, "%.15g", *x); return 0.0; }
    if (*x > S14_LBIG) { stub_err(errbuf, errbuf_len, ifail, 2, 1021, "%.15g", *x); return 0.0; }
    return lgamma(*x);
}

/* psi(x) - ln x, x > 0; for x >= 10 its asymptotic series, which avoids the cancellation. */
double S14ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const double c[] = { 1.0 / 12, -1.0 / 120, 1.0 / 252, -1.0 / 240, 1.0 / 132, -691.0 / 32760, 1.0 / 12 };
    double v = *x, s = 0.0, t;
    *ifail = 0;
    if (v <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", v); return 0.0; }
    if (v < DBL_MIN) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%.15g", v); return 0.0; }
    if (v > 0.5 / DBL_MIN) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g", v); return 0.0; }
    if (v < 10.0) return gsl_sf_psi(v) - log(v);
    t = 1.0 / (v * v);
    for (int k = 6; k >= 0; k--) s = (s + c[k]) * t;
    return -0.5 / v - s;
}
