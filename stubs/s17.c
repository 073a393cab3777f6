/* Stand-in for the native library's real Bessel and Airy functions and Bessel zeros (S17ACFT ... S18CFFT), backed by GSL. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_math.h>
#include <gsl/gsl_sf_airy.h>
#include <gsl/gsl_sf_bessel.h>

/* Limits: the phase of J and Y is lost beyond S17_XBIG; Y1 and K1 overflow below S17_XMIN; I0 and I1 overflow
   beyond S18_XBIG; Ai and Bi oscillate too fast below S17_XNEG and under- or overflow beyond S17_XAI (Bi' at S17_XBID). */
#define S17_XBIG (1.0 / DBL_EPSILON)
#define S17_XMIN (8.0 * DBL_MIN)
#define S18_XBIG (GSL_LOG_DBL_MAX - 1.01)
#define S17_XNEG (-pow(DBL_EPSILON, -0.6))
#define S17_XAI pow(1.5 * -GSL_LOG_DBL_MIN, 2.0 / 3.0)
#define S17_XBID pow(1.5 * (GSL_LOG_DBL_MAX - 3.0), 2.0 / 3.0)

typedef int (*sf1_t)(double, gsl_sf_result *);
typedef int (*airy_t)(double, gsl_mode_t, gsl_sf_result *);

/* f(x) with GSL's error handler off; an underflow gives zero. */
static double sf1(sf1_t f, double x)
{
    gsl_sf_result r;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    int st = f(x, &r);
    gsl_set_error_handler(old);
    return st == GSL_EUNDRFLW ? 0.0 : r.val;
}

static double airy(airy_t f, double x)
{
    gsl_sf_result r;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    int st = f(x, GSL_PREC_DOUBLE, &r);
    gsl_set_error_handler(old);
    return st == GSL_EUNDRFLW ? 0.0 : r.val;
}

/* J0, J1, Y0 beyond |x| = S17_XBIG: the amplitude sqrt(2/(pi |x|)) of the oscillation (ifail 1). */
static double besjy(sf1_t f, double x, int ylike, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(x) > S17_XBIG) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", x, S17_XBIG); return sqrt(2.0 / (M_PI * fabs(x))); }
    if (ylike && x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g", x); return 0.0; }
    return sf1(f, x);
}

double S17ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besjy(gsl_sf_bessel_Y0_e, *x, 1, errbuf, ifail, errbuf_len); }
double S17AEFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besjy(gsl_sf_bessel_J0_e, *x, 0, errbuf, ifail, errbuf_len); }
double S17AFFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besjy(gsl_sf_bessel_J1_e, *x, 0, errbuf, ifail, errbuf_len); }

/* Y1(x): x <= 0 is ifail 2 (zero), x below S17_XMIN ifail 3 (the value at S17_XMIN). */
double S17ADFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x > S17_XBIG) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", *x, S17_XBIG); return sqrt(2.0 / (M_PI * *x)); }
    if (*x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%.15g", *x); return 0.0; }
    if (*x < S17_XMIN) { stub_err(errbuf, errbuf_len, ifail, 3, 99998, "%.15g %.15g", *x, S17_XMIN); return sf1(gsl_sf_bessel_Y1_e, S17_XMIN); }
    return sf1(gsl_sf_bessel_Y1_e, *x);
}

/* Ai, Bi, Ai', Bi': zero beyond xhi (ifail 1) and below S17_XNEG (ifail 2). */
static double airy1(airy_t f, double x, double xhi, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (x > xhi) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", x, xhi); return 0.0; }
    if (x < S17_XNEG) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g %.15g", x, S17_XNEG); return 0.0; }
    return airy(f, x);
}

double S17AGFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return airy1(gsl_sf_airy_Ai_e, *x, S17_XAI, errbuf, ifail, errbuf_len); }
double S17AHFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return airy1(gsl_sf_airy_Bi_e, *x, S17_XAI, errbuf, ifail, errbuf_len); }
double S17AJFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return airy1(gsl_sf_airy_Ai_deriv_e, *x, S17_XAI, errbuf, ifail, errbuf_len); }
double S17AKFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return airy1(gsl_sf_airy_Bi_deriv_e, *x, S17_XBID, errbuf, ifail, errbuf_len); }

/* K0 (also through S18CCFT) and K1, e^x K1: x > 0 (ifail 1, zero); below S17_XMIN K1 overflows (ifail 2: K1 gives
   the largest number, e^x K1 its value at S17_XMIN). */
static double besk(sf1_t f, double x, int k1, int big, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", x); return 0.0; }
    if (k1 && x < S17_XMIN) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g %.15g", x, S17_XMIN); return big ? DBL_MAX : sf1(f, S17_XMIN); }
    return sf1(f, x);
}

double S18ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besk(gsl_sf_bessel_K0_e, *x, 0, 0, errbuf, ifail, errbuf_len); }
double S18CCFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besk(gsl_sf_bessel_K0_e, *x, 0, 0, errbuf, ifail, errbuf_len); }
double S18ADFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besk(gsl_sf_bessel_K1_e, *x, 1, 1, errbuf, ifail, errbuf_len); }
double S18CDFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besk(gsl_sf_bessel_K1_scaled_e, *x, 1, 0, errbuf, ifail, errbuf_len); }

/* I0, I1: beyond |x| = S18_XBIG the value at the nearest valid argument (ifail 1). */
static double besi(sf1_t f, double x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(x) > S18_XBIG) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", x, S18_XBIG); x = copysign(S18_XBIG, x); }
    return sf1(f, x);
}

double S18AEFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besi(gsl_sf_bessel_I0_e, *x, errbuf, ifail, errbuf_len); }
double S18AFFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return besi(gsl_sf_bessel_I1_e, *x, errbuf, ifail, errbuf_len); }
double S18CEFT(double *x) { return sf1(gsl_sf_bessel_I0_e, *x); }
double S18CFFT(double *x) { return sf1(gsl_sf_bessel_I1_e, *x); }

/* J_a, Y_a, J'_a = (a/x) J_a - J_(a+1) or Y'_a (mode 1 to 4) at x > 0. */
static double besfn(int mode, double a, double x)
{
    gsl_sf_result r, r1;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    int y = mode % 2 == 0;
    (y ? gsl_sf_bessel_Ynu_e : gsl_sf_bessel_Jnu_e)(a, x, &r);
    if (mode > 2) (y ? gsl_sf_bessel_Ynu_e : gsl_sf_bessel_Jnu_e)(a + 1.0, x, &r1);
    gsl_set_error_handler(old);
    return mode > 2 ? a / x * r.val - r1.val : r.val;
}

/* The first n positive zeros of J_a, Y_a, J'_a or Y'_a (mode 1 to 4), 0 <= a <= 1e5, each to relative accuracy rel:
   all lie beyond a (a >= 1) or a/4, and are at least 1.7 apart, so steps of 1 bracket them one at a time; bisection
   then narrows each bracket. */
void S17ALFT(double *a, int *n, int *mode, double *rel, double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double A = *a, tol = fmax(*rel, 4.0 * DBL_EPSILON), lo, hi, flo, fhi;
    *ifail = 0;
    if (*n < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    if (A < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%.15g", A); return; }
    if (A > 1e5) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%.15g", A); return; }
    if (*mode < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d", *mode); return; }
    if (*mode > 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", *mode); return; }
    if (*rel <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%.15g", *rel); return; }
    hi = A >= 1.0 ? A : A > 0.0 ? A / 4.0 : 1e-3;
    fhi = besfn(*mode, A, hi);
    for (int k = 0; k < *n; ) {
        lo = hi; flo = fhi; hi = lo + 1.0; fhi = besfn(*mode, A, hi);
        if (fhi == 0.0) { x[k++] = hi; hi += 1e-3 * tol * hi; fhi = besfn(*mode, A, hi); continue; }
        if ((flo < 0.0) == (fhi < 0.0)) continue;
        double l = lo, h = hi, fl = flo;
        while (h - l > tol * h) {
            double mid = 0.5 * (l + h), fm = besfn(*mode, A, mid);
            if (fm == 0.0) { l = h = mid; break; }
            if ((fm < 0.0) == (fl < 0.0)) l = mid, fl = fm; else h = mid;
        }
        x[k++] = 0.5 * (l + h);
    }
}
