/* Stand-in for the native library's G01 Landau and Vavilov functions (the family set up by G01ZUFT). */
#include "stub.h"
#include <complex.h>
#include <float.h>
#include <math.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_integration.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_roots.h>

/* The wrappers' texts speak of Normal, t and Pearson curves; the checks (a set-up taking the Vavilov kappa
   in [0.01, 10] and beta^2 in [0, 1], and x-only functions without ifail) fit the Landau density
   phi(x) = (1/pi) int_0^inf exp(-t ln t - x t) sin(pi t) dt, whose Laplace transform is exp(p ln p), and
   Vavilov's distribution of the energy lost in collisions with energy transfer u (in units of the largest
   one) occurring at rate kappa (1/u^2 - beta^2/u) on (0, 1]. Its variable lambda = (loss - mean loss)/xi
   + ln kappa + 1 - euler + beta^2 (xi = kappa times the largest transfer) has the Laplace transform
   exp(g(p)), g(p) = kappa [A (ln kappa - euler + Ein(A)) + 1 - e^-A + beta^2 Ein(A)], A = p/kappa,
   Ein(A) = int_0^A (1 - e^-t)/t dt; it tends to the Landau distribution as kappa -> 0, and has mean
   -(ln kappa + 1 - euler + beta^2) and variance (1 - beta^2/2)/kappa. */

#define EULER 0.57721566490153286
#define TINY 1e-300

static gsl_integration_workspace *ws(void)
{
    static gsl_integration_workspace *w;
    if (!w) { w = gsl_integration_workspace_alloc(1000); gsl_set_error_handler_off(); }
    return w;
}

static double quad(double (*f)(double, void *), void *par, double a, double b, int kind)
{
    gsl_function F = { f, par };
    double r, e;
    if (kind < 0) gsl_integration_qagil(&F, b, 1e-13, 1e-10, 1000, ws(), &r, &e);
    else if (kind > 0) gsl_integration_qagiu(&F, a, 1e-14, 1e-10, 1000, ws(), &r, &e);
    else gsl_integration_qag(&F, a, b, 1e-14, 1e-10, 1000, GSL_INTEG_GAUSS41, ws(), &r, &e);
    return r;
}

/* Ein(a) for complex a: its series where that does not cancel, else E1 by its continued fraction + ln a + euler. */
static double complex ein(double complex a)
{
    if (cabs(a) < 4 || (creal(a) < 0 && fabs(cimag(a)) < 4)) {
        double complex u = a, s = a;
        for (int k = 2; k < 1000; k++) {
            u *= -a / k;
            s += u / k;
            if (cabs(u / k) <= 1e-17 * cabs(s)) break;
        }
        return s;
    }
    double complex f = a + 1, C = f, D = 0, d;
    for (int k = 1; k < 5000; k++) {
        double an = -(double)k * k;
        double complex b = a + 2 * k + 1;
        D = b + an * D; D = cabs(D) < TINY ? TINY : D; D = 1 / D;
        C = b + an / C; C = cabs(C) < TINY ? TINY : C;
        d = C * D; f *= d;
        if (cabs(d - 1) < 1e-16) break;
    }
    return cexp(-a) / f + clog(a) + EULER;
}

/* (1 - e^-a)/a, = 1 at a = 0. */
static double complex ein1(double complex a) { return cabs(a) < 1e-8 ? 1 - a / 2 : (1 - cexp(-a)) / a; }

typedef struct { double kap, b2, lam, c; int k; } vav;

/* ln of the Laplace transform: p ln p (Landau, kap = 0) or Vavilov's g(p). */
static double complex lnL(const vav *v, double complex p)
{
    if (v->kap == 0) return p * clog(p);
    double complex A = p / v->kap, E = ein(A);
    return v->kap * (A * (log(v->kap) - EULER + E) + 1 - cexp(-A) + v->b2 * E);
}

/* Integrand of (1/pi) int_0^inf Re[p^k exp(lnL(p) + lam p)] dy along p = c + i y. */
static double vline_f(double y, void *par)
{
    vav *v = par;
    double complex p = v->c + I * y, z = cexp(lnL(v, p) + v->lam * p);
    if (v->k == -1) z /= p; else if (v->k == 1) z *= p;
    return creal(z) / M_PI;
}

/* The inverse Laplace integral of p^k L(p) at lam (k = 0 density, -1 distribution function, 1 derivative
   of the density), along the vertical line through the real saddle point c of lnL(p) + lam p (where
   d lnL/dp = -lam; lnL is convex on the real line). */
static double invert(double kap, double b2, double lam, int k)
{
    vav v = { kap, b2, lam, 0, k };
    if (kap == 0) v.c = exp(-lam - 1);
    else {
        double lo = -1, hi = 1;
#define GP(c) (log(kap) - EULER + creal(ein((c) / kap)) + 1 + b2 * creal(ein1((c) / kap)))
        while (GP(lo) > -lam) lo *= 2;
        while (GP(hi) < -lam) hi *= 2;
        for (int it = 0; it < 100; it++) { double m = (lo + hi) / 2; if (GP(m) < -lam) lo = m; else hi = m; }
#undef GP
        v.c = (lo + hi) / 2;
        double d = 0.3 * sqrt(kap / (1 - b2 / 2)); /* keep the line of L(p)/p a third of a standard deviation's reciprocal from its pole */
        if (k == -1 && fabs(v.c) < d) v.c = d;
    }
    double r = quad(vline_f, &v, 0, 0, 1);
    return k == -1 && v.c < 0 ? 1 + r : r; /* the line left of 0 passes the residue 1 of L(p)/p */
}

/* ---- Landau functions ---- */

/* GSL's density, 0 below -20 (where it is below exp(-e^19)). */
static double lpdf(double x, void *par) { return x < -20 ? 0 : gsl_ran_landau_pdf(x); }
static double lpdf1(double x, void *par) { return x * lpdf(x, par); }
static double lpdf2(double x, void *par) { return x * x * lpdf(x, par); }

/* Landau distribution function, integrating GSL's density from the nearer tail. */
static double landau_cdf(double x)
{
    return x <= 0 ? quad(lpdf, NULL, 0, x, -1) : 1 - quad(lpdf, NULL, x, 0, 1);
}

/* Landau distribution function (no ifail). */
double G01ETFT(double *x) { return landau_cdf(*x); }

/* Landau density (GSL). */
double G01MTFT(double *x) { return gsl_ran_landau_pdf(*x); }

/* First and second moment functions: int_-inf^x v^k phi(v) dv / Phi(x). */
double G01PTFT(double *x) { double P = landau_cdf(*x); return P > 0 ? quad(lpdf1, NULL, 0, *x, -1) / P : *x; }
double G01QTFT(double *x) { double P = landau_cdf(*x); return P > 0 ? quad(lpdf2, NULL, 0, *x, -1) / P : *x * *x; }

static double lder(double t, void *par)
{
    double x = *(double *)par;
    return t == 0 ? 0 : -t * exp(-t * log(t) - x * t) * sin(M_PI * t) / M_PI;
}

/* Derivative of the Landau density: -(1/pi) int t e^(-t ln t - x t) sin(pi t) dt for x >= -1, else along
   the saddle-point line. */
double G01RTFT(double *x)
{
    double X = *x;
    return X >= -1 ? quad(lder, &X, 0, 0, 1) : invert(0, 0, X, 1);
}

static double froot(double x, void *par) { return landau_cdf(x) - *(double *)par; }

/* Inverse of the Landau distribution function, 0 < x < 1 (bracketed, then Brent's method). */
double G01FTFT(double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double p = *x, lo = -1, hi = 1, r = 0;
    if (p <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%g", p); return 0; }
    if (p >= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g", p); return 0; }
    while (landau_cdf(lo) > p) lo -= 1;
    while (landau_cdf(hi) < p) hi *= 2;
    gsl_function F = { froot, &p };
    gsl_root_fsolver *s = gsl_root_fsolver_alloc(gsl_root_fsolver_brent);
    gsl_root_fsolver_set(s, &F, lo, hi);
    for (int it = 0; it < 200; it++) {
        gsl_root_fsolver_iterate(s);
        r = gsl_root_fsolver_root(s);
        if (gsl_root_test_interval(gsl_root_fsolver_x_lower(s), gsl_root_fsolver_x_upper(s), 1e-14, 1e-13) == GSL_SUCCESS) break;
    }
    gsl_root_fsolver_free(s);
    *ifail = 0;
    return r;
}

/* ---- Vavilov distribution: set-up, distribution function, density ---- */

#define RC_MARK 7919.0
#define RC_SUM(r) (r[1] * 3 + r[2] * 7 + r[3] * 11 + r[4] + r[5] * 13)

/* Vavilov set-up for kappa (0.01..10) and beta^2 (0..1): rcomm keeps a mark, kappa, beta^2, mode, xl, xu
   and a check sum. mode 0 (density): outside [xl, xu] the density is below 1e-8 of its largest value;
   otherwise (distribution function): the probability below xl and above xu is below 1e-8. */
void G01ZUFT(double *rkappa, double *beta2, int *mode, double *xl, double *xu, double *rcomm, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    double k = *rkappa, b = *beta2;
    *xl = *xu = 0;
    if (k < 0.01) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%g", k); return; }
    if (k > 10) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g", k); return; }
    if (b < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%g", b); return; }
    if (b > 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%g", b); return; }
    double mean = -(log(k) + 1 - EULER + b), sd = sqrt((1 - b / 2) / k), top = 0, step = fmin(sd, 1);
    int dens = *mode == 0;
    for (double x = mean - 3 * sd; x <= mean + 3 * sd; x += sd / 20) top = fmax(top, invert(k, b, x, 0));
    double lo = mean, hi = mean;
    if (dens) {
        while (invert(k, b, lo, 0) > 1e-8 * top && lo > mean - 1e3) lo -= step;
        while (invert(k, b, hi, 0) > 1e-8 * top && hi < mean + 1e6) hi += step, step *= 1.2;
    } else {
        while (invert(k, b, lo, -1) > 1e-8 && lo > mean - 1e3) lo -= step;
        while (invert(k, b, hi, -1) < 1 - 1e-8 && hi < mean + 1e6) hi += step, step *= 1.2;
    }
    if (!(top > 0) || !isfinite(lo) || !isfinite(hi)) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL); return; }
    *xl = lo; *xu = hi;
    double r[7] = { RC_MARK, k, b, *mode, lo, hi, 0 };
    r[6] = RC_SUM(r);
    for (int i = 0; i < 7; i++) rcomm[i] = r[i];
    *ifail = 0;
}

/* Reads the set-up of G01ZUFT; 0 (with ifail 1) if rcomm does not hold one. */
static int vav_get(const double *rc, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (rc[0] != RC_MARK || rc[6] != RC_SUM(rc) || rc[1] < 0.01 || rc[1] > 10 || rc[2] < 0 || rc[2] > 1) {
        stub_err(errbuf, errbuf_len, ifail, 1, 1, NULL);
        return 0;
    }
    *ifail = 0;
    return 1;
}

/* Vavilov distribution function at x (0 below xl and 1 above xu of a distribution set-up). */
double G01EUFT(double *x, double *rcomm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (!vav_get(rcomm, errbuf, ifail, errbuf_len)) return 0;
    if (rcomm[3] != 0 && *x < rcomm[4]) return 0;
    if (rcomm[3] != 0 && *x > rcomm[5]) return 1;
    double r = invert(rcomm[1], rcomm[2], *x, -1);
    return r < 0 ? 0 : r > 1 ? 1 : r;
}

/* Vavilov density at x (0 outside [xl, xu] of a density set-up). */
double G01MUFT(double *x, double *rcomm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (!vav_get(rcomm, errbuf, ifail, errbuf_len)) return 0;
    if (rcomm[3] == 0 && (*x < rcomm[4] || *x > rcomm[5])) return 0;
    double r = invert(rcomm[1], rcomm[2], *x, 0);
    return r < 0 ? 0 : r;
}
