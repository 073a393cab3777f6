/* Stand-in for the native library's S special functions (S01BAFT ... S15AGFT), backed by libm, GSL and libcerf. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <gsl/gsl_math.h>
#include <gsl/gsl_sf_expint.h>
#include <gsl/gsl_sf_psi.h>
#include <gsl/gsl_sf_zeta.h>
#include <gsl/gsl_sf_gamma.h>
#include <gsl/gsl_sf_log.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_cdf.h>
#include <cerf.h>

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

/* Hurwitz zeta(s, q), s > 1, as gsl_sf_hzeta_e; for q >= max(s, 10), where GSL loses accuracy (and underflows where
   q^-s does), the Euler-Maclaurin expansion q^(1-s)/(s-1) [1 + (s-1)/(2q) + sum_k B_2k/(2k)! (s-1)s...(s+2k-2) q^-2k],
   with B_2k/(2k)! = (-1)^(k+1) 2 zeta(2k)/(2 pi)^2k. */
static int hzeta_e(double s, double q, gsl_sf_result *r)
{
    double b = 1.0 + (s - 1.0) / (2.0 * q), p = -1.0, t;
    if (q < fmax(s, 10.0)) return gsl_sf_hzeta_e(s, q, r);
    if ((r->val = pow(q, 1.0 - s) / (s - 1.0)) < DBL_MIN) return GSL_EUNDRFLW;
    for (int k = 1; k <= 30; k++) {
        p *= -(s + 2 * k - 3) * (s + 2 * k - 2) / (4.0 * M_PI * M_PI * q * q);
        b += t = 2.0 * gsl_sf_zeta_int(2 * k) * p;
        if (fabs(t) < DBL_EPSILON * b) break;
    }
    r->val *= b;
    return GSL_SUCCESS;
}

/* psi^(j)(x) = (-1)^(j+1) j! zeta(j+1, x), j >= 1 */
static double psin(int j, double x)
{
    gsl_sf_result r;
    hzeta_e(j + 1.0, x, &r);
    return (j % 2 ? 1.0 : -1.0) * gsl_sf_fact(j) * r.val;
}

/* Scaled derivatives of psi: ans[i] = (-1)^(k+1) psi^(k)(x) / k!, k = n + i (the Hurwitz zeta(k+1, x) for k >= 1, -psi(x) for k = 0). */
void S14ADFT(double *x, int *n, int *m, double *ans, char *errbuf, int *ifail, int64_t errbuf_len)
{
    gsl_sf_result r;
    *ifail = 0;
    if (*x <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return; }
    if (*n < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", *n); return; }
    if (*m < 1) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", *m); return; }
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    for (int i = 0; i < *m; i++) {
        int k = *n + i, st = k == 0 ? gsl_sf_psi_e(*x, &r) : hzeta_e(k + 1.0, *x, &r);
        ans[i] = k == 0 ? -r.val : r.val;
        if (st == GSL_EOVRFLW || !isfinite(ans[i])) { stub_err(errbuf, errbuf_len, ifail, 5, 99995, NULL); break; }
        if (st == GSL_EUNDRFLW || (k > 0 && ans[i] < DBL_MIN)) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, NULL); break; }
    }
    gsl_set_error_handler(old);
}

/* k-th derivative of ln Gamma(x), 0 <= k <= 6: ln|Gamma(x)| for k = 0, psi^(j)(x), j = k - 1, above; for x < 0 the
   reflection psi^(j)(x) = (-1)^j psi^(j)(1 - x) - pi D^j cot(pi x), where D^j cot = P_j(cot), P_0(c) = c and
   P_(i+1)(c) = -pi (1 + c^2) P_i'(c). */
double S14AEFT(double *x, int *k, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double v = *x, f, p[8] = { 0.0, 1.0 }, c, pc = 0.0;
    int j = *k - 1;
    *ifail = 0;
    if (*k < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *k); return 0.0; }
    if (*k > 6) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *k); return 0.0; }
    if (v <= 0.5 && fabs(v - nearbyint(v)) <= 2 * DBL_EPSILON * fmax(1.0, fabs(v))) {
        stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%.15g %.15g", v, nearbyint(v)); return 0.0;
    }
    if (*k == 0) return lgamma(v);
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    if (v > 0.0) f = j == 0 ? gsl_sf_psi(v) : psin(j, v);
    else {
        for (int i = 0; i < j; i++) {
            double d[8] = { 0.0 };
            for (int e = 1; e <= i + 1; e++) d[e - 1] = e * p[e];
            for (int e = 0; e <= i + 2; e++) p[e] = -M_PI * (d[e] + (e >= 2 ? d[e - 2] : 0.0));
        }
        c = 1.0 / tan(M_PI * (v - nearbyint(v)));
        for (int e = j + 1; e >= 0; e--) pc = pc * c + p[e];
        f = (j % 2 ? -1.0 : 1.0) * (j == 0 ? gsl_sf_psi(1.0 - v) : psin(j, 1.0 - v)) - M_PI * pc;
    }
    gsl_set_error_handler(old);
    if (!isfinite(f)) { stub_err(errbuf, errbuf_len, ifail, 3, 99995, NULL); return copysign(DBL_MAX, f); }
    if (fabs(f) < DBL_MIN) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, NULL); return 0.0; }
    return f;
}

/* Incomplete gamma P(a,x) and Q(a,x) to relative accuracy tol: the series for P when x < a + 1, Lentz's continued
   fraction for Q otherwise; the smaller one is summed, the other is its complement. */
void S14BAFT(double *a, double *x, double *tol, double *p, double *q, char *errbuf, int *ifail, int64_t errbuf_len)
{
    const int maxit = 100000;
    double A = *a, X = *x, t = fmax(*tol, DBL_EPSILON), pre, s, d, c, h, del, u;
    int i;
    *ifail = 0;
    *p = *q = 0.0;
    if (A <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", A); return; }
    if (X < 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g", X); return; }
    if (X == 0.0) { *q = 1.0; return; }
    /* x^a e^-x / Gamma(a); for large a through Gamma*(a) and a (ln(x/a) - (x - a)/a), which keep it accurate */
    u = (X - A) / A;
    pre = A < 10.0 ? exp(A * log(X) - X - lgamma(A))
        : exp(A * (fabs(u) < 0.5 ? gsl_sf_log_1plusx_mx(u) : log(X / A) - u)) * sqrt(A / (2.0 * M_PI)) / gsl_sf_gammastar(A);
    if (X < A + 1.0) {
        for (i = 1, s = del = 1.0 / A; i <= maxit && fabs(del) > t * s; i++) s += del *= X / (A + i);
        *p = pre * s; *q = 1.0 - *p;
        if (*p > 0.9) { /* 1 - p would lose the small q (a < 1): q = 1 - x^a/Gamma(1+a) - a x^a/Gamma(1+a) sum_n>=1 (-x)^n/(n!(a+n)),
                           ln Gamma(1+a) by its series in zeta(k) for small a */
            double lg = A < 0.2 ? -M_EULER * A : lgamma(1.0 + A), w = 1.0, r = 0.0, e;
            for (int k = 2; A < 0.2 && k <= 25; k++) lg += gsl_sf_zeta_int(k) * pow(-A, k) / k;
            for (int n = 1; n <= 200 && (n == 1 || fabs(w) > t * fabs(r)); n++) r += (w *= -X / n) / (A + n);
            e = A * log(X) - lg;
            *q = -expm1(e) - exp(e) * A * r; *p = 1.0 - *q;
        }
    } else {
        d = 1.0 / (X + 1.0 - A); c = 1.0 / DBL_MIN; h = d;
        for (i = 1, del = 0.0; i <= maxit && fabs(del - 1.0) > t; i++) {
            double an = -i * (i - A), bn = X + 2 * i + 1.0 - A;
            d = an * d + bn; d = fabs(d) < DBL_MIN ? DBL_MIN : d; d = 1.0 / d;
            c = bn + an / c; c = fabs(c) < DBL_MIN ? DBL_MIN : c;
            h *= del = d * c;
        }
        *q = pre * h; *p = 1.0 - *q;
    }
    if (i > maxit) stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", maxit);
}

/* Normal distribution: Phi(x), Q(x) = 1 - Phi(x), Phi(-x), exp(x^2/2) Q(x) and exp(x^2/2) Phi(x) (the last two
   through erfcx, which keeps them from under- and overflowing). */
double S15ABFT(double *x) { return gsl_cdf_ugaussian_P(*x); }
double S15ACFT(double *x) { return gsl_cdf_ugaussian_Q(*x); }
double S15ADFT(double *x) { return gsl_cdf_ugaussian_P(-*x); }
double S15AEFT(double *x) { return 0.5 * erfcx(*x / M_SQRT2); }
double S15AFFT(double *x) { return 0.5 * erfcx(-*x / M_SQRT2); }

/* erfcx(x) = exp(x^2) erfc(x): x < xhi (beyond it the value underflows), x >= xneg (below it overflows); in
   [xlim, xhi) the leading term 1/(sqrt(pi) x) is the value to working precision (ifail 2, a warning). */
double S15AGFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double v = *x, xhi = 1.0 / (M_SQRTPI * DBL_MIN), xneg = -sqrt(log(DBL_MAX / 2.0)), xlim = 1.0 / sqrt(DBL_EPSILON);
    *ifail = 0;
    if (v >= xhi) { stub_err(errbuf, errbuf_len, ifail, 1, 1011, "%.15g %.15g", v, xhi); return 0.0; }
    if (v < xneg) { stub_err(errbuf, errbuf_len, ifail, 3, 1031, "%.15g %.15g", v, xneg); return DBL_MAX; }
    if (fabs(v) >= xlim) { stub_err(errbuf, errbuf_len, ifail, 2, 1021, "%.15g %.15g %.15g", xlim, xhi, v); return 1.0 / (M_SQRTPI * v); }
    return erfcx(v);
}
