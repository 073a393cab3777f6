/* Stand-in for the native library's D01 quadrature routines (D01AHFT ... D01ASFT, D01BCFT). */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_integration.h>

/* The wrappers' helper delegates: called with the user's delegate first, then x by reference and iuser/ruser. */
typedef double (*d01_fh)(void *f, double *x, int *iuser, double *ruser);

typedef struct {
    d01_fh fh; void *f; int *iuser; double *ruser;
    const gsl_integration_workspace *cw; size_t most;   /* d01as: cycle workspace and its largest size */
} d01_cb;

static double d01_eval(double x, void *p)
{
    d01_cb *c = p;
    if (c->cw && c->cw->size + 1 > c->most) c->most = c->cw->size + 1;
    return c->fh(c->f, &x, c->iuser, c->ruser);
}

/* GSL's failure reasons, kept by our error handler instead of aborting; d01as also records per cycle. */
static const char *d01_why;
static const gsl_integration_workspace *d01_cycles;
static int *d01_ierlst, d01_limlst;

/* QUADPACK's ier (1 subdivision limit, 2 round-off, 3 bad integrand, 4 extrapolation round-off, 5 divergence). */
static int d01_ier(int st, const char *why)
{
    switch (st) {
    case GSL_SUCCESS: return 0;
    case GSL_EMAXITER: return 1;
    case GSL_EROUND: return why && strstr(why, "extrapolation") ? 4 : 2;
    case GSL_EBADTOL: return 2;
    case GSL_EDIVERGE: return 5;
    default: return 3;
    }
}

static void d01_handler(const char *reason, const char *file, int line, int gsl_errno)
{
    d01_why = reason;
    if (d01_ierlst && strstr(file, "qawo") && (int)d01_cycles->size < d01_limlst)
        d01_ierlst[d01_cycles->size] = d01_ier(gsl_errno, reason);
}

/* The sub-interval with the largest error estimate. */
static void d01_worst(const gsl_integration_workspace *ws, double *lo, double *hi)
{
    size_t k = 0;
    for (size_t i = 1; i < ws->size; i++)
        if (ws->elist[i] > ws->elist[k]) k = i;
    *lo = ws->alist[k];
    *hi = ws->blist[k];
}

/* Reports ier through the routine's code[ier]; lim, tol and sub are the values quoted for ier 1, 2 and 3. */
static void d01_fail(char *eb, int64_t el, int *ifail, int ier, const int *code, const char *lim, const char *tol,
                     const char *sub)
{
    const char *v = ier == 1 ? lim : ier == 2 ? tol : ier == 3 ? sub : NULL;
    stub_err(eb, el, ifail, ier, code[ier], v ? "%s" : NULL, v);
}

#define D01_BEGIN(FH, F) \
    d01_cb cb = { (d01_fh)(FH), (F), iuser, ruser, NULL, 0 }; \
    gsl_function gf = { d01_eval, &cb }; \
    gsl_error_handler_t *old = gsl_set_error_handler(d01_handler); \
    d01_why = NULL; \
    *result = *abserr = 0.0

/* Common tail: sub-interval count into iw[0], failure reported with the routine's codes. */
static void d01_end(int st, gsl_integration_workspace *ws, int *iw, const int *code, int limit, int lw, int liw,
                    double epsabs, double epsrel, char *eb, int64_t el, int *ifail)
{
    char lim[64], tol[64], sub[64];
    double lo, hi;
    int ier = d01_ier(st, d01_why);
    iw[0] = (int)ws->size;
    d01_worst(ws, &lo, &hi);
    snprintf(lim, sizeof lim, "%d %d %d", limit, lw, liw);
    snprintf(tol, sizeof tol, "%g %g", epsabs, epsrel);
    snprintf(sub, sizeof sub, "%g %g", lo, hi);
    if (ier) d01_fail(eb, el, ifail, ier, code, lim, tol, sub);
    else *ifail = 0;
}

/* d01ah: own globally adaptive scheme on 21-point Gauss-Kronrod panels; nlimit bounds the evaluations
   (0: 10000), relerr is the relative error estimate, npts the evaluations made. */
double D01AHFT(double *a, double *b, double *epsr, int *npts, double *relerr, void *f, void *fh, int *nlimit,
               int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    enum { M = 500, DEPTH = 40 };
    double lo[M], hi[M], r[M], e[M], ra, rb;
    int lev[M], n = 1, lim = *nlimit > 0 ? *nlimit : 10000;
    d01_cb cb = { (d01_fh)fh, f, iuser, ruser, NULL, 0 };
    gsl_function gf = { d01_eval, &cb };
    *npts = 0;
    *relerr = 0.0;
    if (*epsr <= 0.0) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99999, "%g", *epsr);
        return 0.0;
    }
    lo[0] = *a; hi[0] = *b; lev[0] = 0;
    gsl_integration_qk21(&gf, *a, *b, &r[0], &e[0], &ra, &rb);
    *npts = 21;
    for (;;) {
        double tot = 0.0, err = 0.0, mid;
        int k = 0;
        for (int i = 0; i < n; i++) {
            tot += r[i];
            err += e[i];
            if (e[i] > e[k]) k = i;
        }
        *relerr = tot != 0.0 ? err / fabs(tot) : err;
        if (err <= *epsr * fabs(tot) || err == 0.0) { *ifail = 0; return tot; }
        if (*npts + 42 > lim) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, NULL); return tot; }
        if (lev[k] >= DEPTH || n == M) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL); return tot; }
        mid = 0.5 * (lo[k] + hi[k]);
        lo[n] = mid; hi[n] = hi[k]; hi[k] = mid;
        lev[n] = ++lev[k];
        gsl_integration_qk21(&gf, lo[k], hi[k], &r[k], &e[k], &ra, &rb);
        gsl_integration_qk21(&gf, lo[n], hi[n], &r[n], &e[n], &ra, &rb);
        n++;
        *npts += 42;
    }
}

/* d01aj: QAGS (gsl_integration_qags), limit lw/4. */
void D01AJFT(void *f, void *fh, double *a, double *b, double *epsabs, double *epsrel, double *result, double *abserr,
             double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 0, 99997, 99996, 99995, 99994, 99993 };
    int limit = *lw / 4 < *liw ? *lw / 4 : *liw;
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 6, 99999, "%d", *lw); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 6, 99998, "%d", *liw); return; }
    D01_BEGIN(fh, f);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    int st = gsl_integration_qags(&gf, *a, *b, *epsabs, *epsrel, limit, ws, result, abserr);
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* d01ak: QAG with the 61-point Gauss-Kronrod rule, limit lw/4. */
void D01AKFT(void *f, void *fh, double *a, double *b, double *epsabs, double *epsrel, double *result, double *abserr,
             double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 0, 99997, 99996, 99995, 0, 0 };
    int limit = *lw / 4 < *liw ? *lw / 4 : *liw;
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 4, 99999, "%d", *lw); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 4, 99998, "%d", *liw); return; }
    D01_BEGIN(fh, f);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    int st = gsl_integration_qag(&gf, *a, *b, *epsabs, *epsrel, limit, GSL_INTEG_GAUSS61, ws, result, abserr);
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

static int d01_cmp(const void *x, const void *y)
{
    double u = *(const double *)x, v = *(const double *)y;
    return (u > v) - (u < v);
}

/* d01al: QAGP with the break-points sorted between the limits, limit min(lw/4, liw/2). */
void D01ALFT(void *f, void *fh, double *a, double *b, int *npts, double *points, double *epsabs, double *epsrel,
             double *result, double *abserr, double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 0, 99996, 99995, 99994, 99993, 99992 };
    int limit = *lw / 4 < *liw / 2 ? *lw / 4 : *liw / 2, n = *npts;
    double lo = fmin(*a, *b), hi = fmax(*a, *b);
    if (n < 0) { stub_err(errbuf, errbuf_len, ifail, 6, 99999, "%d", n); return; }
    if (*liw < 2) { stub_err(errbuf, errbuf_len, ifail, 7, 99997, "%d %d", *liw, 2); return; }
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 7, 99998, "%d %d", *lw, 4); return; }
    if (limit <= n) { stub_err(errbuf, errbuf_len, ifail, 6, 99990, "%d %d", limit, n); return; }
    for (int i = 0; i < n; i++)
        if (points[i] < lo || points[i] > hi) {
            stub_err(errbuf, errbuf_len, ifail, 6, 99991, "%g %g", *a, *b);
            return;
        }
    D01_BEGIN(fh, f);
    double *pts = malloc((n + 2) * sizeof *pts);
    pts[0] = lo;
    memcpy(pts + 1, points, n * sizeof *pts);
    qsort(pts + 1, n, sizeof *pts, d01_cmp);
    pts[n + 1] = hi;
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    int st = gsl_integration_qagp(&gf, pts, n + 2, *epsabs, *epsrel, limit, ws, result, abserr);
    if (*a > *b) *result = -*result;
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    if (*ifail == 1) stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d %d %d", limit, *lw, *liw, n);
    gsl_integration_workspace_free(ws);
    free(pts);
    gsl_set_error_handler(old);
}

/* d01am: QAGI over [bound, inf) (inf = 1), (-inf, bound] (inf = -1) or (-inf, inf) (inf = 2), limit lw/4. */
void D01AMFT(void *f, void *fh, double *bound, int *inf, double *epsabs, double *epsrel, double *result,
             double *abserr, double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 0, 99996, 99995, 99994, 99992, 99991 };
    int limit = *lw / 4 < *liw ? *lw / 4 : *liw, st;
    if (*inf != 1 && *inf != -1 && *inf != 2) { stub_err(errbuf, errbuf_len, ifail, 6, 99997, "%d", *inf); return; }
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 6, 99999, "%d", *lw); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 6, 99998, "%d", *liw); return; }
    D01_BEGIN(fh, f);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    if (*inf == 1) st = gsl_integration_qagiu(&gf, *bound, *epsabs, *epsrel, limit, ws, result, abserr);
    else if (*inf == -1) st = gsl_integration_qagil(&gf, *bound, *epsabs, *epsrel, limit, ws, result, abserr);
    else st = gsl_integration_qagi(&gf, *epsabs, *epsrel, limit, ws, result, abserr);
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    if (*ifail == 3) {  /* the worst t-interval of x = (1 - t)/t, mapped back to x */
        double t0, t1, u, v;
        d01_worst(ws, &t0, &t1);
        u = (1 - t1) / t1;
        v = t0 > 0 ? (1 - t0) / t0 : INFINITY;
        if (*inf == 1) stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%g %g", *bound + u, *bound + v);
        else if (*inf == -1) stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%g %g", *bound - v, *bound - u);
        else stub_err(errbuf, errbuf_len, ifail, 3, 99993, "%g %g %g %g", -v, -u, u, v);
    }
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* d01an: QAWO, weight cos(omega x) (key 1) or sin(omega x) (key 2), limit min(lw/4, liw/2). */
void D01ANFT(void *g, void *gh, double *a, double *b, double *omega, int *key, double *epsabs, double *epsrel,
             double *result, double *abserr, double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 0, 99997, 99996, 99995, 99994, 99993 };
    int limit = *lw / 4 < *liw / 2 ? *lw / 4 : *liw / 2;
    if (*key != 1 && *key != 2) { stub_err(errbuf, errbuf_len, ifail, 6, 99992, "%d", *key); return; }
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 7, 99999, "%d", *lw); return; }
    if (*liw < 2) { stub_err(errbuf, errbuf_len, ifail, 7, 99998, "%d", *liw); return; }
    D01_BEGIN(gh, g);
    double lo = fmin(*a, *b);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    gsl_integration_qawo_table *t = gsl_integration_qawo_table_alloc(*omega, fabs(*b - *a),
                                        *key == 1 ? GSL_INTEG_COSINE : GSL_INTEG_SINE, limit);
    int st = gsl_integration_qawo(&gf, lo, *epsabs, *epsrel, limit, ws, t, result, abserr);
    if (*a > *b) *result = -*result;
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    gsl_integration_qawo_table_free(t);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* d01ap: QAWS, weight (x-a)^alfa (b-x)^beta times 1, log(x-a), log(b-x), log(x-a)log(b-x) for key 1..4. */
void D01APFT(void *g, void *gh, double *a, double *b, double *alfa, double *beta, int *key, double *epsabs,
             double *epsrel, double *result, double *abserr, double *w, int *lw, int *iw, int *liw, int *iuser,
             double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 0, 99992, 99991, 99990, 0, 0 };
    int limit = *lw / 4 < *liw ? *lw / 4 : *liw;
    if (*b <= *a) { stub_err(errbuf, errbuf_len, ifail, 4, 99999, "%g %g", *b, *a); return; }
    if (*alfa <= -1.0) { stub_err(errbuf, errbuf_len, ifail, 4, 99998, "%g", *alfa); return; }
    if (*beta <= -1.0) { stub_err(errbuf, errbuf_len, ifail, 4, 99997, "%g", *beta); return; }
    if (*key < 1) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%d", *key); return; }
    if (*key > 4) { stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%d", *key); return; }
    if (*lw < 8) { stub_err(errbuf, errbuf_len, ifail, 5, 99994, "%d", *lw); return; }
    if (*liw < 2) { stub_err(errbuf, errbuf_len, ifail, 5, 99993, "%d", *liw); return; }
    D01_BEGIN(gh, g);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    gsl_integration_qaws_table *t = gsl_integration_qaws_table_alloc(*alfa, *beta, *key == 2 || *key == 4,
                                                                     *key >= 3);
    int st = gsl_integration_qaws(&gf, *a, *b, t, *epsabs, *epsrel, limit, ws, result, abserr);
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    gsl_integration_qaws_table_free(t);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* d01aq: QAWC, the Cauchy principal value with weight 1/(x - c), limit lw/4. */
void D01AQFT(void *g, void *gh, double *a, double *b, double *c, double *epsabs, double *epsrel, double *result,
             double *abserr, double *w, int *lw, int *iw, int *liw, int *iuser, double *ruser, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 0, 99997, 99996, 99995, 0, 0 };
    int limit = *lw / 4 < *liw ? *lw / 4 : *liw;
    if (*c == *a || *c == *b) { stub_err(errbuf, errbuf_len, ifail, 4, 99994, "%g %g %g", *a, *b, *c); return; }
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 5, 99999, "%d", *lw); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 5, 99998, "%d", *liw); return; }
    D01_BEGIN(gh, g);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(limit);
    int st = gsl_integration_qawc(&gf, *a, *b, *c, *epsabs, *epsrel, limit, ws, result, abserr);
    d01_end(st, ws, iw, code, limit, *lw, *liw, *epsabs, *epsrel, errbuf, errbuf_len, ifail);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* Legendre polynomials P_0..P_m at t into p[0..m]. */
static void d01_legendre(double t, int m, double *p)
{
    p[0] = 1.0;
    if (m > 0) p[1] = t;
    for (int k = 1; k < m; k++) p[k + 1] = ((2 * k + 1) * t * p[k] - k * p[k - 1]) / (k + 1);
}

/* Integral from -1 to t of the Legendre series sum c[k] P_k, k < m. */
static double d01_legint(const double *c, int m, double t)
{
    double *p = malloc((m + 1) * sizeof *p), s = c[0] * (t + 1.0);
    d01_legendre(t, m, p);
    for (int k = 1; k < m; k++) s += c[k] * (p[k + 1] - p[k - 1]) / (2 * k + 1);
    free(p);
    return s;
}

/* d01ar: own successive Gauss-Legendre rules of 1, 3, 7, ..., 255 points (nodes from GSL's glfixed), at most
   maxrul of them (0: all 8), stopping when two successive results agree within max(absacc, relacc |ans|);
   acc is that difference relative to |ans|, n the evaluations. iparm 1 also keeps in alpha the Legendre series
   of the last rule's interpolant: alpha = {a, b, m, acc, c_0 .. c_m-1}; iparm 2 integrates that series over
   [a, b] (inside the earlier range) without calling fun. */
void D01ARFT(double *a, double *b, void *fun, void *funh, double *relacc, double *absacc, int *maxrul, int *iparm,
             double *acc, double *ans, int *n, double *alpha, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    d01_cb cb = { (d01_fh)funh, fun, iuser, ruser, NULL, 0 };
    int rules = *maxrul >= 1 && *maxrul <= 8 ? *maxrul : 8, m = 0, ok = 0;
    double fv[255], tv[255], wv[255], prev = 0.0, c = 0.5 * (*a + *b), h = 0.5 * (*b - *a);
    *acc = *ans = 0.0;
    *n = 0;
    if (*iparm < 0 || *iparm > 2) { stub_err(errbuf, errbuf_len, ifail, 2, 99999, "%d", *iparm); return; }
    if (*iparm == 2) {
        double A = alpha[0], B = alpha[1];
        m = (int)alpha[2];
        if (m < 1 || A == B) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL); return; }
        if (fmin(*a, *b) < fmin(A, B) || fmax(*a, *b) > fmax(A, B)) {
            stub_err(errbuf, errbuf_len, ifail, 4, 99995, NULL);
            return;
        }
        *ans = 0.5 * (B - A) * (d01_legint(alpha + 4, m, (2 * *b - A - B) / (B - A))
                                - d01_legint(alpha + 4, m, (2 * *a - A - B) / (B - A)));
        *acc = alpha[3];
        *ifail = 0;
        return;
    }
    for (int r = 1; r <= rules && !ok; r++) {
        double s = 0.0;
        m = (1 << r) - 1;
        gsl_integration_glfixed_table *t = gsl_integration_glfixed_table_alloc(m);
        for (int i = 0; i < m; i++) {
            gsl_integration_glfixed_point(-1.0, 1.0, i, &tv[i], &wv[i], t);
            fv[i] = d01_eval(c + h * tv[i], &cb);
            s += wv[i] * fv[i];
        }
        gsl_integration_glfixed_table_free(t);
        *n += m;
        *ans = h * s;
        if (r > 1) {
            double d = fabs(*ans - prev);
            *acc = *ans != 0.0 ? d / fabs(*ans) : d;
            ok = d <= fmax(*absacc, *relacc * fabs(*ans));
        }
        prev = *ans;
    }
    if (*iparm == 1) {
        double p[256];
        alpha[0] = *a; alpha[1] = *b; alpha[2] = m; alpha[3] = *acc;
        for (int k = 0; k < m; k++) alpha[4 + k] = 0.0;
        for (int i = 0; i < m; i++) {
            d01_legendre(tv[i], m - 1, p);
            for (int k = 0; k < m; k++) alpha[4 + k] += 0.5 * (2 * k + 1) * wv[i] * fv[i] * p[k];
        }
    }
    if (ok) *ifail = 0;
    else if (*iparm == 1) stub_err(errbuf, errbuf_len, ifail, 1, 99998, NULL);
    else stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", rules);
}

/* d01as: QAWF over [a, inf), weight cos(omega x) (key 1) or sin(omega x) (key 2); the cycles' results,
   errors and failures go to rslst, erlst and ierlst, the most sub-intervals of any cycle to iw[0]. */
void D01ASFT(void *g, void *gh, double *a, double *omega, int *key, double *epsabs, double *result, double *abserr,
             int *limlst, int *lst, double *erlst, double *rslst, int *ierlst, double *w, int *lw, int *iw, int *liw,
             int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int limit = *lw / 4 < *liw / 2 ? *lw / 4 : *liw / 2, cyc = *limlst < limit ? *limlst : limit, ier, k = 0;
    *lst = 0;
    if (*key < 1) { stub_err(errbuf, errbuf_len, ifail, 6, 99999, "%d", *key); return; }
    if (*key > 2) { stub_err(errbuf, errbuf_len, ifail, 6, 99998, "%d", *key); return; }
    if (*limlst < 3) { stub_err(errbuf, errbuf_len, ifail, 6, 99997, "%d", *limlst); return; }
    if (*lw < 4) { stub_err(errbuf, errbuf_len, ifail, 10, 99996, "%d", *lw); return; }
    if (*liw < 2) { stub_err(errbuf, errbuf_len, ifail, 10, 99995, "%d", *liw); return; }
    D01_BEGIN(gh, g);
    gsl_integration_workspace *ws = gsl_integration_workspace_alloc(cyc), *cw = gsl_integration_workspace_alloc(cyc);
    gsl_integration_qawo_table *t = gsl_integration_qawo_table_alloc(*omega, 1.0,
                                        *key == 1 ? GSL_INTEG_COSINE : GSL_INTEG_SINE, cyc);
    memset(ierlst, 0, *limlst * sizeof *ierlst);
    cb.cw = cw;
    d01_cycles = ws; d01_ierlst = ierlst; d01_limlst = *limlst;
    int st = gsl_integration_qawf(&gf, *a, *epsabs, cyc, ws, cw, t, result, abserr);
    d01_ierlst = NULL;
    ier = d01_ier(st, d01_why);
    *lst = (int)ws->size;
    for (int i = 0; i < *lst; i++) { rslst[i] = ws->rlist[i]; erlst[i] = ws->elist[i]; }
    iw[0] = (int)cb.most;
    while (k < *lst && !ierlst[k]) k++;
    if (!ier) *ifail = 0;
    else if (k < *lst) stub_err(errbuf, errbuf_len, ifail, 7, 99990, "%d %g %g", k + 1, ws->alist[k], ws->blist[k]);
    else if (ier == 1) stub_err(errbuf, errbuf_len, ifail, 8, 99989, "%d", *limlst);
    else if (ier == 2) stub_err(errbuf, errbuf_len, ifail, 2, 99993, "%g", *epsabs);
    else if (ier == 4) stub_err(errbuf, errbuf_len, ifail, 4, 99992, NULL);
    else if (ier == 5) stub_err(errbuf, errbuf_len, ifail, 5, 99991, NULL);
    else stub_err(errbuf, errbuf_len, ifail, 9, 99988, NULL);
    gsl_integration_qawo_table_free(t);
    gsl_integration_workspace_free(cw);
    gsl_integration_workspace_free(ws);
    gsl_set_error_handler(old);
}

/* d01bc: Gaussian rules from gsl_integration_fixed, |itype| 0 Legendre, 1 Jacobi, 2 exponential, 3 Laguerre,
   4 Hermite, 5 rational, with a, b and the exponents c, d as GSL's parameters; itype < 0 gives the adjusted
   weights (divided by the weight function at each abscissa). */
void D01BCFT(int *itype, double *a, double *b, double *c, double *d, int *n, double *weight, double *abscis,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    const gsl_integration_fixed_type *types[6];
    int k = abs(*itype), big = 0, tiny = 0;
    types[0] = gsl_integration_fixed_legendre; types[1] = gsl_integration_fixed_jacobi;
    types[2] = gsl_integration_fixed_exponential; types[3] = gsl_integration_fixed_laguerre;
    types[4] = gsl_integration_fixed_hermite; types[5] = gsl_integration_fixed_rational;
    if (*n <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99999, "%d", *n); return; }
    if (k >= 6) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", *itype); return; }
    gsl_error_handler_t *old = gsl_set_error_handler(d01_handler);
    d01_why = NULL;
    gsl_integration_fixed_workspace *fw = gsl_integration_fixed_alloc(types[k], *n, *a, *b, *c, *d);
    gsl_set_error_handler(old);
    if (!fw) {
        if (d01_why && strstr(d01_why, "eigen")) stub_err(errbuf, errbuf_len, ifail, 1, 99996, NULL);
        else stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%g %g %g %g %d", *a, *b, *c, *d, *itype);
        return;
    }
    const double *x = gsl_integration_fixed_nodes(fw), *wt = gsl_integration_fixed_weights(fw);
    for (int i = 0; i < *n; i++) {
        double wi = wt[i], xi = x[i], wf = 1.0;
        if (*itype < 0) {
            switch (k) {
            case 0: wf = 1.0; break;
            case 1: wf = pow(*b - xi, *c) * pow(xi - *a, *d); break;
            case 2: wf = pow(fabs(xi - 0.5 * (*a + *b)), *c); break;
            case 3: wf = pow(fabs(xi - *a), *c) * exp(-*b * (xi - *a)); break;
            case 4: wf = pow(fabs(xi - *a), *c) * exp(-*b * (xi - *a) * (xi - *a)); break;
            case 5: wf = pow(fabs(xi - *a), *c) * pow(fabs(xi + *b), *d); break;
            }
            wi = wi / wf;
        }
        big |= isinf(wi);
        tiny |= wi == 0.0;
        abscis[i] = xi;
        weight[i] = wi;
    }
    gsl_integration_fixed_free(fw);
    if (*itype < 0 && (k == 2 || k == 4) && *n % 2 && *c != 0.0) stub_err(errbuf, errbuf_len, ifail, 6, 99993, NULL);
    else if (big) stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%g", DBL_MAX);
    else if (tiny) stub_err(errbuf, errbuf_len, ifail, 5, 99994, NULL);
    else *ifail = 0;
}

/* d01bd: the non-adaptive Gauss-Kronrod-Patterson rules 21, 43, 87 (gsl_integration_qng); no error channel.
   A relative tolerance below the one GSL accepts (with no absolute one) asks for all three rules. */
void D01BDFT(void *f, void *fh, double *a, double *b, double *epsabs, double *epsrel, double *result, double *abserr,
             int *iuser, double *ruser)
{
    size_t neval;
    D01_BEGIN(fh, f);
    gsl_integration_qng(&gf, *a, *b, *epsabs, *epsabs > 0.0 ? *epsrel : fmax(*epsrel, 50.0 * DBL_EPSILON), result,
                        abserr, &neval);
    gsl_set_error_handler(old);
}
