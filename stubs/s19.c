/* Stand-in for the native library's Kelvin functions and Fresnel integrals (S19AAFT ... S20ADFT), backed by Arb and libcerf. */
#include "stub.h"
#include <complex.h>
#include <float.h>
#include <math.h>
#include <cerf.h>
#include <acb_hypgeom.h>
#include <gsl/gsl_math.h>

/* ber, bei overflow beyond S19_XBIG; ker, kei underflow beyond S19_XHI. */
#define S19_XBIG (M_SQRT2 * GSL_LOG_DBL_MAX)
#define S19_XHI (-M_SQRT2 * GSL_LOG_DBL_MIN)

/* ber x + i bei x = J0(x e^(3 pi i/4)), ker x + i kei x = K0(x e^(pi i/4)); Arb's working precision is raised until
   the part asked for (im 0 real, 1 imaginary) is known to double accuracy. */
static double kelvin(int kind, double x, int im)
{
    acb_t z, nu, r;
    arb_t t, s;
    double v = 0.0;
    acb_init(z); acb_init(nu); acb_init(r); arb_init(t); arb_init(s);
    for (slong prec = 80; prec <= 2560; prec *= 2) {
        arb_set_d(t, x); arb_sqrt_ui(s, 2, prec); arb_div(t, t, s, prec);
        if (kind == 0) { arb_neg(s, t); acb_set_arb_arb(z, s, t); acb_hypgeom_bessel_j(r, nu, z, prec); }
        else { acb_set_arb_arb(z, t, t); acb_hypgeom_bessel_k(r, nu, z, prec); }
        arb_srcptr p = im ? acb_imagref(r) : acb_realref(r);
        v = arf_get_d(arb_midref(p), ARF_RND_NEAR);
        if (arb_rel_accuracy_bits(p) >= 53 || (arb_contains_zero(p) && mag_cmp_2exp_si(arb_radref(p), -1074) < 0)) break;
    }
    acb_clear(z); acb_clear(nu); acb_clear(r); arb_clear(t); arb_clear(s);
    return v;
}

/* ber x, bei x (even in x); beyond S19_XBIG zero with ifail 1. */
static double berbei(double x, int im, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (fabs(x) > S19_XBIG) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", x, S19_XBIG); return 0.0; }
    return kelvin(0, fabs(x), im);
}

double S19AAFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return berbei(*x, 0, errbuf, ifail, errbuf_len); }
double S19ABFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return berbei(*x, 1, errbuf, ifail, errbuf_len); }

/* ker x (x > 0), kei x (x >= 0, kei 0 = -pi/4): undefined below (ifail 2), zero beyond S19_XHI (ifail 1). */
static double kerkei(double x, int im, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (im ? x < 0.0 : x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99999, "%.15g", x); return 0.0; }
    if (x > S19_XHI) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%.15g %.15g", x, S19_XHI); return 0.0; }
    return x == 0.0 ? -M_PI_4 : kelvin(1, x, im);
}

double S19ACFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return kerkei(*x, 0, errbuf, ifail, errbuf_len); }
double S19ADFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len) { return kerkei(*x, 1, errbuf, ifail, errbuf_len); }

/* Fresnel integrals: C(x) + i S(x) = (1 + i)/2 erf((1 - i) sqrt(pi) x / 2); below |x| = 1, where S would cancel, the
   series sum_k i^k (pi x^2/2)^k x / (k! (2k + 1)). */
static double complex fresnel(double x)
{
    double complex s = 0.0, t = x;
    if (fabs(x) >= 1.0) return (1.0 + I) / 2.0 * cerf((1.0 - I) * (M_SQRTPI * x / 2.0));
    for (int k = 0; k < 30; t *= I * M_PI_2 * x * x / ++k) s += t / (2 * k + 1);
    return s;
}

double S20ACFT(double *x) { return creal(fresnel(*x)); }
double S20ADFT(double *x) { return cimag(fresnel(*x)); }
