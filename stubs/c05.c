/* Stand-in for the native library's C05 routines (zeros of functions, nonlinear systems, Jacobian check). */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <cminpack.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_roots.h>

/* mode 1: xp = x + sqrt(eps)*|x| (sqrt(eps) where x = 0).
   mode 2: err[i] compares row i of fjac with the difference fvecp - fvec, as a number of correct
   digits scaled to [0,1]: near 1 the row is right, near 0 it is wrong.
   fjac is the m by n Jacobian, column-major (sorder 1, the transposed copy the wrapper makes) or
   row-major (sorder 2). */
void C05ZDFT(int *sorder, int *mode, int *m, int *n, double *x, double *fvec, double *fjac,
             double *xp, double *fvecp, double *err, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double epsmch = DBL_EPSILON, eps = sqrt(epsmch), epsf = 100.0 * epsmch, epslog = log10(eps);
    if (*mode != 1 && *mode != 2) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", *mode); return; }
    if (*m < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d", *m); return; }
    if (*n < 1) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d", *n); return; }
    if (*mode == 1) {
        for (int j = 0; j < *n; j++) {
            double t = eps * fabs(x[j]);
            xp[j] = x[j] + (t == 0.0 ? eps : t);
        }
    } else {
        for (int i = 0; i < *m; i++) {
            double s = 0.0;
            for (int j = 0; j < *n; j++) {
                double t = fabs(x[j]);
                double jij = *sorder == 2 ? fjac[(size_t)i * *n + j] : fjac[(size_t)j * *m + i];
                s += (t == 0.0 ? 1.0 : t) * jij;
            }
            double t = 1.0, d = fvecp[i] - fvec[i];
            if (fvec[i] != 0.0 && fvecp[i] != 0.0 && fabs(d) >= epsf * fabs(fvec[i]))
                t = eps * fabs(d / eps - s) / (fabs(fvec[i]) + fabs(fvecp[i]));
            err[i] = 1.0;
            if (t > epsmch && t < eps) err[i] = (log10(t) - epslog) / epslog;
            if (t >= eps) err[i] = 0.0;
        }
    }
    *ifail = 0;
}

/* The wrappers' helper delegates, called with the user's delegate first. */
typedef double (*c05_fh)(void *f, double *x, int *iuser, double *ruser);
typedef void (*c05_fcnh)(void *fcn, int *n, double *x, double *fvec, int *iuser, double *ruser, int *iflag);
typedef void (*c05_jach)(void *fcn, int *n, double *x, double *fvec, double *fjac, int *ldfjac, int *iuser,
                         double *ruser, int *iflag);

typedef struct { void *f, *fh; int *iuser; double *ruser; int n; double xl; } c05_cb;   /* xl: the last x evaluated */

static double c05_eval(double x, void *p)
{
    c05_cb *c = p;
    c->xl = x;
    return ((c05_fh)c->fh)(c->f, &x, c->iuser, c->ruser);
}

/* Brent's method (GSL) on the bracket [*a, *b] with f(a) f(b) <= 0: stops when the bracket is within
   2 eps or |f(x)| < eta. Returns 0, 1 (eps too small: no further progress) or 2 (|f| grew or is not
   finite: a pole). */
static int c05_brent(c05_cb *cb, double *a, double *b, double eps, double eta, double *x)
{
    gsl_function gf = { c05_eval, cb };
    double fa = fabs(c05_eval(*a, cb)), fb = fabs(c05_eval(*b, cb)), fx;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_root_fsolver *s = gsl_root_fsolver_alloc(gsl_root_fsolver_brent);
    int st = 0, it = 0;
    if (fa == 0.0 || fb == 0.0) { *x = fa == 0.0 ? *a : *b; goto done; }
    if (isinf(fa) || isinf(fb)) { *x = isinf(fa) ? *a : *b; st = 2; goto done; }
    gsl_root_fsolver_set(s, &gf, *a, *b);
    for (;;) {
        double lo = *a, hi = *b;
        if (gsl_root_fsolver_iterate(s)) { *x = cb->xl; st = 2; break; }
        *x = gsl_root_fsolver_root(s);
        *a = gsl_root_fsolver_x_lower(s);
        *b = gsl_root_fsolver_x_upper(s);
        if (*b - *a <= 2.0 * eps || fabs(c05_eval(*x, cb)) < eta) break;
        if (++it > 1000 || (*a == lo && *b == hi) || *b - *a <= 4.0 * DBL_EPSILON * fabs(*x)) { st = 1; break; }
    }
done:
    fx = fabs(c05_eval(*x, cb));
    if (fx > fmax(fa, fb) && fx >= eta) st = 2;
    gsl_root_fsolver_free(s);
    gsl_set_error_handler(old);
    return st;
}

/* c05ay: the zero of f in [a, b], where f(a) and f(b) differ in sign. */
void C05AYFT(double *a, double *b, double *eps, double *eta, void *f, void *fh, double *x, int *iuser,
             double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    c05_cb cb = { f, fh, iuser, ruser, 0 };
    double lo = fmin(*a, *b), hi = fmax(*a, *b), fa, fb;
    *x = 0.0;
    if (*eps <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%g", *eps); return; }
    if (*a == *b) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%g %g", *a, *b); return; }
    fa = c05_eval(*a, &cb);
    fb = c05_eval(*b, &cb);
    if (fa * fb > 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%g %g", fa, fb); return; }
    int st = c05_brent(&cb, &lo, &hi, *eps, *eta, x);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 2, 1004, "%g", *eps);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 3, 1005, NULL);
    else *ifail = 0;
}

/* c05au: from x, a search on the mesh x +- k h (k = 1 .. 100, h outside (0, 5] taken as 5) for a sign
   change, then Brent's method; a and b return the final bracket. */
void C05AUFT(double *x, double *h, double *eps, double *eta, void *f, void *fh, double *a, double *b, int *iuser,
             double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    c05_cb cb = { f, fh, iuser, ruser, 0 };
    double hh = *h < 0.0 || *h > 5.0 ? 5.0 : *h, f0, prev[2];
    int k, st;
    *a = *b = *x;
    if (*eps <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%g", *eps); return; }
    if (*x + hh == *x) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%g %g", *x, *h); return; }
    f0 = c05_eval(*x, &cb);
    if (fabs(f0) < *eta) { *ifail = 0; return; }
    prev[0] = prev[1] = *x;
    for (k = 1; k <= 100; k++) {
        int s;
        for (s = 0; s < 2; s++) {
            double t = *x + (s ? -k : k) * hh;
            if (f0 * c05_eval(t, &cb) <= 0.0) { *a = fmin(prev[s], t); *b = fmax(prev[s], t); break; }
            prev[s] = t;
        }
        if (s < 2) break;
    }
    if (k > 100) { stub_err(errbuf, errbuf_len, ifail, 2, 1003, NULL); return; }
    st = c05_brent(&cb, a, b, *eps, *eta, x);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 4, 1005, "%g", *eps);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 3, 1004, NULL);
    else *ifail = 0;
}

/* cminpack's callbacks: hand on to the wrapper's helper, stop on a negative iflag. */
static int c05_fcn(void *p, int n, const double *x, double *fvec, int iflag)
{
    c05_cb *c = p;
    ((c05_fcnh)c->fh)(c->f, &c->n, (double *)x, fvec, c->iuser, c->ruser, &iflag);
    return iflag;
}

static int c05_jac(void *p, int n, const double *x, double *fvec, double *fjac, int ldfjac, int iflag)
{
    c05_cb *c = p;
    ((c05_jach)c->fh)(c->f, &c->n, (double *)x, fvec, fjac, &ldfjac, c->iuser, c->ruser, &iflag);
    return iflag;
}

/* cminpack's info as the routine's ifail: code = {maxfev, xtol, no progress, iflag < 0, no progress
   over 10 iterations}; full: the expert form (maxfev quoted, ifail 4/5 quoting 5 Jacobians/10 iterations). */
void c05_info(int info, int full, int maxfev, double xtol, const int *code, int negifail, char *eb,
                     int64_t el, int *ifail)
{
    if (info < 0) stub_err(eb, el, ifail, negifail, code[3], "%d", info);
    else if (info == 2 && full) stub_err(eb, el, ifail, 2, code[0], "%d", maxfev);
    else if (info == 2) stub_err(eb, el, ifail, 2, code[0], NULL);
    else if (info == 3) stub_err(eb, el, ifail, 3, code[1], "%g", xtol);
    else if (info >= 4 && full) stub_err(eb, el, ifail, info, code[info == 4 ? 2 : 4], "%d", info == 4 ? 5 : 10);
    else if (info >= 4) stub_err(eb, el, ifail, 4, code[2], NULL);
    else *ifail = 0;
}

/* The expert forms' argument checks, in the order of their ifail codes: code = {n, xtol, factor, diag,
   maxfev}; mode's code is 1001. Returns nonzero after reporting. */
int c05_check(int n, double xtol, int mode, const double *diag, double factor, int maxfev, const int *code,
                     char *eb, int64_t el, int *ifail)
{
    int bad = 0;
    if (n <= 0) { stub_err(eb, el, ifail, 11, code[0], "%d", n); return 1; }
    if (xtol < 0.0) { stub_err(eb, el, ifail, 12, code[1], "%g", xtol); return 1; }
    if (mode != 1 && mode != 2) { stub_err(eb, el, ifail, 13, 1001, "%d", mode); return 1; }
    if (factor <= 0.0) { stub_err(eb, el, ifail, 14, code[2], "%g", factor); return 1; }
    for (int i = 0; mode == 2 && i < n; i++) bad |= diag[i] <= 0.0;
    if (bad) { stub_err(eb, el, ifail, 15, code[3], NULL); return 1; }
    if (maxfev <= 0) { stub_err(eb, el, ifail, 18, code[4], "%d", maxfev); return 1; }
    return 0;
}

/* A square Jacobian left column-major by cminpack, turned row-major for sorder 2. */
void c05_order(int sorder, int n, double *a)
{
    for (int i = 0; sorder == 2 && i < n; i++)
        for (int j = 0; j < i; j++) { double t = a[i + j * n]; a[i + j * n] = a[j + i * n]; a[j + i * n] = t; }
}

/* c05qb: Powell's hybrid method with a finite-difference Jacobian (cminpack hybrd1). */
void C05QBFT(void *fcn, void *fcnh, int *n, double *x, double *fvec, double *xtol, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 99994, 99996, 99993, 99995, 99993 };
    c05_cb cb = { fcn, fcnh, iuser, ruser, *n };
    if (*n <= 0) { stub_err(errbuf, errbuf_len, ifail, 11, 99999, "%d", *n); return; }
    if (*xtol < 0.0) { stub_err(errbuf, errbuf_len, ifail, 12, 99998, "%g", *xtol); return; }
    int lwa = *n * (3 * *n + 13) / 2;
    double *wa = malloc(lwa * sizeof *wa);
    int info = hybrd1(c05_fcn, &cb, *n, x, fvec, *xtol, wa, lwa);
    free(wa);
    c05_info(info, 0, 0, *xtol, code, 5, errbuf, errbuf_len, ifail);
}

/* c05qc: the same with full control (cminpack hybrd); fjac (n by n, leading dimension ldfjac) holds
   the final orthogonal Q, r the packed upper triangle R, qtf Q^T f. */
void C05QCFT(int *sorder, void *fcn, void *fcnh, int *n, double *x, double *fvec, double *xtol, int *maxfev, int *ml,
             int *mu, double *epsfcn, int *mode, double *diag, double *factor, int *nprint, int *nfev, double *fjac,
             int *ldfjac, double *r, double *qtf, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 99989, 99988, 99987, 99991, 99987 }, chk[] = { 99997, 99995, 99993, 99990, 99994 };
    c05_cb cb = { fcn, fcnh, iuser, ruser, *n };
    *nfev = 0;
    if (*n > 0 && *ml < 0) { stub_err(errbuf, errbuf_len, ifail, 16, 99999, "%d", *ml); return; }
    if (*n > 0 && *mu < 0) { stub_err(errbuf, errbuf_len, ifail, 17, 99998, "%d", *mu); return; }
    if (c05_check(*n, *xtol, *mode, diag, *factor, *maxfev, chk, errbuf, errbuf_len, ifail)) return;
    double *wa = malloc(4 * *n * sizeof *wa);
    int info = hybrd(c05_fcn, &cb, *n, x, fvec, *xtol, *maxfev, *ml, *mu, *epsfcn, diag, *mode, *factor, *nprint,
                     nfev, fjac, *ldfjac, r, *n * (*n + 1) / 2, qtf, wa, wa + *n, wa + 2 * *n, wa + 3 * *n);
    free(wa);
    c05_order(*sorder, *n, fjac);
    c05_info(info, 1, *maxfev, *xtol, code, 6, errbuf, errbuf_len, ifail);
}

/* c05rb: Powell's hybrid method with the user's Jacobian (cminpack hybrj1). */
void C05RBFT(int *sorder, void *fcn, void *fcnh, int *n, double *x, double *fvec, double *fjac, int *ldfjac,
             double *xtol, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 99994, 99993, 99992, 99995, 99992 };
    c05_cb cb = { fcn, fcnh, iuser, ruser, *n };
    if (*n <= 0) { stub_err(errbuf, errbuf_len, ifail, 11, 99999, "%d", *n); return; }
    if (*xtol < 0.0) { stub_err(errbuf, errbuf_len, ifail, 12, 99997, "%g", *xtol); return; }
    int lwa = *n * (*n + 13) / 2;
    double *wa = malloc(lwa * sizeof *wa);
    int info = hybrj1(c05_jac, &cb, *n, x, fvec, fjac, *ldfjac, *xtol, wa, lwa);
    free(wa);
    c05_order(*sorder, *n, fjac);
    c05_info(info, 0, 0, *xtol, code, 5, errbuf, errbuf_len, ifail);
}

/* c05rc: the same with full control (cminpack hybrj). */
void C05RCFT(int *sorder, void *fcn, void *fcnh, int *n, double *x, double *fvec, double *fjac, int *ldfjac,
             double *xtol, int *maxfev, int *mode, double *diag, double *factor, int *nprint, int *nfev, int *njev,
             double *r, double *qtf, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 99991, 99990, 99989, 99993, 99989 }, chk[] = { 99999, 99997, 99995, 99992, 99996 };
    c05_cb cb = { fcn, fcnh, iuser, ruser, *n };
    *nfev = *njev = 0;
    if (c05_check(*n, *xtol, *mode, diag, *factor, *maxfev, chk, errbuf, errbuf_len, ifail)) return;
    double *wa = malloc(4 * *n * sizeof *wa);
    int info = hybrj(c05_jac, &cb, *n, x, fvec, fjac, *ldfjac, *xtol, *maxfev, diag, *mode, *factor, *nprint, nfev,
                     njev, r, *n * (*n + 1) / 2, qtf, wa, wa + *n, wa + 2 * *n, wa + 3 * *n);
    free(wa);
    c05_order(*sorder, *n, fjac);
    c05_info(info, 1, *maxfev, *xtol, code, 6, errbuf, errbuf_len, ifail);
}
