/* Stand-in for the native library's E04 one-variable, unconstrained, bound-constrained and least-squares minimisers and derivative estimation. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <lapacke.h>
#include <nlopt.h>

#define EPS DBL_EPSILON
#define BIG 1e20   /* a bound at or beyond this size is infinite */

/* ---- Reused from stubs/e04.c (least squares) and stubs/e04qp.c (option lines). ---- */
typedef void (*lsfn2h_t)(void *f, int *m, int *n, double *xc, double *fvec, double *fjac, int *ldfjac,
                         int *iuser, double *ruser);
typedef void (*lsqfnh_t)(void *f, int *iflag, int *m, int *n, double *xc, double *fvec, double *fjac,
                         int *ldfjac, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser);
typedef void (*lsqhsh_t)(void *f, int *iflag, int *m, int *n, double *fvec, double *xc, double *b, int *lb,
                         int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser);
void E04GZFT(int *sorder, int *m, int *n, void *lsfun2, lsfn2h_t lsfn2h, double *x, double *fsumsq, double *w,
             int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len);
void E04HEFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, void *lsqhes, lsqhsh_t lsqhsh, void *lsqmon,
             void *lsqmnh, int *iprint, int *maxcal, double *eta, double *xtol, double *stepmx, double *x,
             double *fsumsq, double *fvec, double *fjac, int *ldfjac, double *s, double *v, int *ldv, int *niter,
             int *nf, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len);
void E04NEFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len);
enum { IW_PRINT = 1, IW_ITLIM = 2 };   /* e04qp.c's slots in iwsav */
enum { RW_OPTTOL = 2 };                 /* a free slot in rwsav: e04dg's optimality tolerance (0: default) */

/* ---- Minimum of a function of one variable ---- */
typedef void (*abh_t)(void *f, double *xc, double *fc, int *iuser, double *ruser);
typedef void (*bbh_t)(void *f, double *xc, double *fc, double *gc, int *iuser, double *ruser);

/* Brent's search on [a, b] (a, b shrink around the minimum): parabolic steps through the three best
   points, golden sections otherwise, or (with g) secant steps on the derivative whose sign keeps the
   bracket. Stops when b - a <= e1 + e2 |x|; returns 1 when maxcal calls are spent first. */
static int min1d(void *fun, abh_t fh, bbh_t gh, double e1, double e2, double *a, double *b, int maxcal,
                 double *x, double *fx, double *gx, int *iuser, double *ruser)
{
    const double cg = 0.3819660112501051;
    double v, w, fv, fw, gw = 0, d = 0, e = 0, u, fu, gu = 0;
    int nf = 1;
    *x = v = w = *a + cg * (*b - *a);
    if (gh) gh(fun, x, fx, gx, iuser, ruser); else fh(fun, x, fx, iuser, ruser);
    fv = fw = *fx; gw = *gx;
    for (;;) {
        double m = 0.5 * (*a + *b), tol = (e1 + e2 * fabs(*x)) / 4.0;
        if (*b - *a <= e1 + e2 * fabs(*x)) return 0;
        if (nf >= maxcal) return 1;
        int take = 0;
        if (fabs(e) > tol) {
            double p, q = 0.0, r;
            if (gh) { p = *gx; q = *gx - gw; r = *x - w; p *= -r; }   /* secant step on g: -g r / (g - gw) */
            else {
                r = (*x - w) * (*fx - fv); q = (*x - v) * (*fx - fw);
                p = (*x - v) * q - (*x - w) * r; q = 2.0 * (q - r);
            }
            if (q < 0) { p = -p; q = -q; }
            if (q != 0 && fabs(p) < fabs(0.5 * q * e) && p > q * (*a - *x) && p < q * (*b - *x)) {
                e = d; d = p / q; take = 1;
                if (*x + d - *a < 2 * tol || *b - *x - d < 2 * tol) d = *x < m ? tol : -tol;
            }
        }
        if (!take) {
            if (gh) { e = *gx >= 0 ? *a - *x : *b - *x; d = 0.5 * e; }
            else { e = *x < m ? *b - *x : *a - *x; d = cg * e; }
        }
        u = *x + (fabs(d) >= tol ? d : d > 0 ? tol : -tol);
        if (gh) gh(fun, &u, &fu, &gu, iuser, ruser); else fh(fun, &u, &fu, iuser, ruser);
        nf++;
        if (gh ? (u - *x) * gu < 0 || (fu <= *fx && (u - *x) * *gx <= 0) : fu <= *fx) {
            if (u >= *x) *a = *x; else *b = *x;
            v = w; fv = fw; w = *x; fw = *fx; gw = *gx; *x = u; *fx = fu; *gx = gu;
        } else {
            if (u < *x) *a = u; else *b = u;
            if (fu <= fw || w == *x) { v = w; fv = fw; w = u; fw = fu; gw = gu; }
            else if (fu <= fv || v == *x || v == w) { v = u; fv = fu; }
        }
    }
}

void E04ABFT(void *funct, abh_t functh, double *e1, double *e2, double *a, double *b, int *maxcal, double *x,
             double *f, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double g = 0.0;
    *x = *f = 0.0;
    if (*e1 <= 0.0) *e1 = sqrt(EPS);
    if (*e2 < 0.0) *e2 = 0.0;
    if (*maxcal < 3) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", *maxcal); return; }
    if (*a + *e2 >= *b) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%g %g %g", *a, *e2, *b); return; }
    if (min1d(funct, functh, NULL, *e1, *e2, a, b, *maxcal, x, f, &g, iuser, ruser))
        stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d", *maxcal);
    else *ifail = 0;
}

void E04BBFT(void *funct, bbh_t functh, double *e1, double *e2, double *a, double *b, int *maxcal, double *x,
             double *f, double *g, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *x = *f = *g = 0.0;
    if (*e1 <= 0.0) *e1 = sqrt(EPS);
    if (*e2 < 0.0) *e2 = 0.0;
    if (*a + *e2 >= *b) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%g %g", *a + *e2, *b); return; }
    if (*maxcal < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 2, "%d", *maxcal); return; }
    if (min1d(funct, NULL, functh, *e1, *e2, a, b, *maxcal, x, f, g, iuser, ruser))
        stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d", *maxcal);
    else *ifail = 0;
}

/* ---- e04cb: Nelder-Mead simplex ---- */
typedef void (*cbfh_t)(void *f, int *n, double *xc, double *fc, int *iuser, double *ruser);
typedef void (*cbmh_t)(void *m, double *fmin, double *fmax, double *sim, int *n, int *ncall, double *serror,
                       double *vratio, int *iuser, double *ruser);

/* Vertex i, coordinate j of the simplex: sorder 2 row-major, else column-major with leading dimension n+1. */
#define SIM(s, so, n, i, j) (*((so) == 2 ? &(s)[(size_t)(i) * (n) + (j)] : &(s)[(i) + (size_t)(j) * ((n) + 1)]))

/* |det| of the edge vectors of the simplex. */
static double simplex_vol(int n, int so, const double *s)
{
    double *e = malloc(sizeof(double) * n * n), v = 1.0;
    int *ip = malloc(sizeof(int) * n);
    for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) e[i + j * n] = SIM(s, so, n, i + 1, j) - SIM(s, so, n, 0, j);
    LAPACKE_dgetrf(LAPACK_COL_MAJOR, n, n, e, n, ip);
    for (int i = 0; i < n; i++) v *= fabs(e[i + i * n]);
    free(e); free(ip);
    return v;
}

/* Reflection, expansion, contraction and shrink on the simplex sim (vertex i in row i, in the storage
   sorder says). Stops when the standard deviation of the vertex values is at most tolf and
   every vertex lies within tolx of the best (a zero tolerance drops its test). The monitor sees the
   simplex after each iteration, its volume relative to the first one in vratio. */
void E04CBFT(int *sorder, int *n, double *x, double *f, double *tolf, double *tolx, void *funct, cbfh_t functh,
             void *monit, cbmh_t monith, int *maxcal, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, ld = N + 1, ncall = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", N); return; }
    if (*tolx == 0.0 && *tolf < EPS) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%g", *tolf); return; }
    if (*tolf == 0.0 && *tolx < EPS) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%g", *tolx); return; }
    if (*tolf != 0.0 && *tolx != 0.0 && (*tolf < EPS || *tolx < EPS)) { stub_err(errbuf, errbuf_len, ifail, 1, 1004, "%g %g", *tolf, *tolx); return; }
    if (*maxcal < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1005, "%d", *maxcal); return; }
    double *s = malloc(sizeof(double) * ld * N), *fs = malloc(sizeof(double) * ld), *c = malloc(sizeof(double) * N),
           *xr = malloc(sizeof(double) * N), *xe = malloc(sizeof(double) * N), fr, fe, v0;
#define V(i, j) SIM(s, *sorder, N, i, j)
#define EVAL(p, fp) (functh(funct, n, (p), &(fp), iuser, ruser), ncall++)
    for (int i = 0; i <= N; i++) {
        for (int j = 0; j < N; j++) V(i, j) = x[j];
        if (i) V(i, i - 1) += fabs(x[i - 1]) > 0 ? 0.1 * fabs(x[i - 1]) : 0.1;
        for (int j = 0; j < N; j++) xr[j] = V(i, j);
        EVAL(xr, fs[i]);
    }
    v0 = simplex_vol(N, *sorder, s);
    int st = 0;
    for (;;) {
        int lo = 0, hi = 0, nh = 0;   /* best, worst, second worst */
        for (int i = 1; i <= N; i++) { if (fs[i] < fs[lo]) lo = i; if (fs[i] > fs[hi]) hi = i; }
        nh = lo;
        for (int i = 0; i <= N; i++) if (i != hi && fs[i] >= fs[nh]) nh = i;
        double mean = 0.0, var = 0.0, size = 0.0;
        for (int i = 0; i <= N; i++) mean += fs[i] / ld;
        for (int i = 0; i <= N; i++) var += (fs[i] - mean) * (fs[i] - mean) / ld;
        for (int i = 0; i <= N; i++) for (int j = 0; j < N; j++) size = fmax(size, fabs(V(i, j) - V(lo, j)));
        double serror = sqrt(var), vratio = v0 > 0 ? simplex_vol(N, *sorder, s) / v0 : 0.0, fmn = fs[lo], fmx = fs[hi];
        if (monit) monith(monit, &fmn, &fmx, s, n, &ncall, &serror, &vratio, iuser, ruser);
        if ((*tolf == 0.0 || serror <= *tolf) && (*tolx == 0.0 || size <= *tolx)) break;
        if (ncall >= *maxcal) { st = 1; break; }
        for (int j = 0; j < N; j++) {
            c[j] = 0.0;
            for (int i = 0; i <= N; i++) if (i != hi) c[j] += V(i, j) / N;
            xr[j] = 2.0 * c[j] - V(hi, j);
        }
        EVAL(xr, fr);
        if (fr < fs[lo]) {
            for (int j = 0; j < N; j++) xe[j] = 3.0 * c[j] - 2.0 * V(hi, j);
            EVAL(xe, fe);
            if (fe < fr) { memcpy(xr, xe, sizeof(double) * N); fr = fe; }
        } else if (fr >= fs[nh]) {
            int inside = fr >= fs[hi];
            for (int j = 0; j < N; j++) xe[j] = c[j] + 0.5 * ((inside ? V(hi, j) : xr[j]) - c[j]);
            EVAL(xe, fe);
            if (fe < fmin(fr, fs[hi])) { memcpy(xr, xe, sizeof(double) * N); fr = fe; }
            else {   /* shrink towards the best vertex */
                for (int i = 0; i <= N; i++) {
                    if (i == lo) continue;
                    for (int j = 0; j < N; j++) xe[j] = V(i, j) = 0.5 * (V(i, j) + V(lo, j));
                    EVAL(xe, fs[i]);
                }
                continue;
            }
        }
        for (int j = 0; j < N; j++) V(hi, j) = xr[j];
        fs[hi] = fr;
    }
    int lo = 0;
    for (int i = 1; i <= N; i++) if (fs[i] < fs[lo]) lo = i;
    for (int j = 0; j < N; j++) x[j] = V(lo, j);
    *f = fs[lo];
#undef V
#undef EVAL
    free(s); free(fs); free(c); free(xr); free(xe);
    if (st) stub_err(errbuf, errbuf_len, ifail, 2, 1006, NULL); else *ifail = 0;
}

/* ---- NLopt's L-BFGS (e04dg unconstrained, e04ky/e04kz with bounds) ---- */
typedef void (*dgh_t)(void *f, int *mode, int *n, double *x, double *objf, double *g, int *nstate, int *iuser, double *ruser);
typedef void (*fn2h_t)(void *f, int *n, double *x, double *fc, double *gc, int *iuser, double *ruser);

typedef struct {
    nlopt_opt opt; void *f; dgh_t dg; fn2h_t f2; int n, nf, iters, itlim, mode, *iuser; double *ruser, *best, fbest, *gbest, gtol, *ls;
} lb_ctx;

static double lb_fun(unsigned un, const double *x, double *grad, void *data)
{
    lb_ctx *c = data;
    double fx = 0.0, *g = grad ? grad : c->gbest + c->n, *o = c->ls, *p = c->ls + c->n, a = 0.0, b = 0.0, ab = 0.0;
    int mode = 2, nstate = c->nf == 0;
    for (int j = 0; j < c->n; j++) { double d = x[j] - o[j], e = p[j] - o[j]; a += d * d; b += e * e; ab += d * e; }
    if (c->nf && (c->nf == 1 || ab * ab <= (1.0 - 1e-10) * a * b)) {   /* off the line last searched: an iteration begins */
        memcpy(o, p, sizeof(double) * c->n);
        if (++c->iters > c->itlim && c->itlim) { nlopt_force_stop(c->opt); return HUGE_VAL; }
    }
    memcpy(p, x, sizeof(double) * c->n);
    if (c->dg) c->dg(c->f, &mode, &c->n, (double *)x, &fx, g, &nstate, c->iuser, c->ruser);
    else c->f2(c->f, &c->n, (double *)x, &fx, g, c->iuser, c->ruser);
    c->nf++;
    if (mode < 0) { c->mode = mode; nlopt_force_stop(c->opt); }
    if (c->nf == 1 || fx < c->fbest) {
        c->fbest = fx; memcpy(c->best, x, sizeof(double) * c->n); memcpy(c->gbest, g, sizeof(double) * c->n);
        double gn = 0.0;
        for (int j = 0; j < c->n; j++) gn = fmax(gn, fabs(g[j]));
        if (gn <= c->gtol * (1.0 + fabs(fx))) nlopt_force_stop(c->opt);   /* optimal to the tolerance asked */
    }
    return fx;
}

/* Minimises from x within [bl, bu] (NULL: none) for at most maxeval calls; x, f, g hold the best point. */
static nlopt_result lb_run(lb_ctx *c, double *x, const double *bl, const double *bu, int maxeval, double *f, double *g)
{
    int n = c->n;
    c->opt = nlopt_create(NLOPT_LD_LBFGS, n);
    c->best = malloc(sizeof(double) * n); c->gbest = malloc(sizeof(double) * 2 * n); c->ls = calloc(2 * n, sizeof(double));
    if (bl) { nlopt_set_lower_bounds(c->opt, bl); nlopt_set_upper_bounds(c->opt, bu); }
    nlopt_set_min_objective(c->opt, lb_fun, c);
    nlopt_set_ftol_rel(c->opt, 1e-15);
    nlopt_set_xtol_rel(c->opt, 1e-12);
    nlopt_set_maxeval(c->opt, maxeval);
    double fx;
    nlopt_result r = nlopt_optimize(c->opt, x, &fx);
    memcpy(x, c->best, sizeof(double) * n); memcpy(g, c->gbest, sizeof(double) * n);
    *f = c->fbest;
    nlopt_destroy(c->opt);
    free(c->best); free(c->gbest); free(c->ls);
    return r;
}

/* Largest gradient component that a move inside [bl, bu] could follow. */
static double proj_gnorm(int n, const double *x, const double *g, const double *bl, const double *bu)
{
    double s = 0.0;
    for (int j = 0; j < n; j++) {
        int lo = bl && x[j] <= bl[j] + 1e-10 * (1.0 + fabs(bl[j])), hi = bu && x[j] >= bu[j] - 1e-10 * (1.0 + fabs(bu[j]));
        if ((lo && hi) || (lo && g[j] > 0) || (hi && g[j] < 0)) continue;
        s = fmax(s, fabs(g[j]));
    }
    return s;
}

/* e04dg: options from iwsav (iteration limit; print level) and rwsav (optimality tolerance r: the search
   ends once the largest gradient component is within sqrt(r) (1 + |f|)). */
void E04DGFT(print_rec_t pr, print_rech_t prh, int *n, void *objfun, dgh_t objfnh, int *iter, double *objf,
             double *objgrd, double *x, int *iwork, double *work, int *iuser, double *ruser, int *lwsav, int *iwsav,
             double *rwsav, char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, itlim = iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : (5 * N > 50 ? 5 * N : 50);
    char line[120];
    *iter = 0; *objf = 0.0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 9, 1, "%d", N); return; }
    double rtol = rwsav[RW_OPTTOL] > 0 ? rwsav[RW_OPTTOL] : pow(EPS, 0.8);
    lb_ctx c = { .f = objfun, .dg = objfnh, .n = N, .iuser = iuser, .ruser = ruser, .gtol = sqrt(rtol), .itlim = itlim };
    nlopt_result r = lb_run(&c, x, NULL, NULL, 10 * itlim + 10, objf, objgrd);
    *iter = c.iters > itlim ? itlim : c.iters;
    double gn = proj_gnorm(N, x, objgrd, NULL, NULL);
    int ok = gn <= sqrt(rtol) * (1.0 + fabs(*objf));
    if (iwsav[IW_PRINT] > 0) {
        snprintf(line, sizeof line, " Exit from E04DG after %d iterations; objective %.8e, gradient norm %.2e", *iter, *objf, gn);
        stub_print(pr, prh, line);
    }
    if (c.mode < 0) stub_err(errbuf, errbuf_len, ifail, c.mode, 1, NULL);
    else if (c.iters > itlim || (!ok && r == NLOPT_MAXEVAL_REACHED)) stub_err(errbuf, errbuf_len, ifail, 3, 1, NULL);
    else if (!ok) stub_err(errbuf, errbuf_len, ifail, 6, 1, NULL);
    else *ifail = 0;
}

/* e04dg's option lines go into iwsav/rwsav as e04nc's do; "Optimality Tolerance r" (its own) into
   rwsav[RW_OPTTOL], which "Defaults" clears. */
void E04DKFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len)
{
    char *s = stub_str(str, str_len), w1[32] = "", w2[32] = "", *last = strrchr(s, ' '), *end;
    double r = strtod(last ? last + 1 : s, &end);
    if (sscanf(s, " %31s %31s", w1, w2) == 2 && !strncasecmp(w1, "optimality", 4) && !strncasecmp(w2, "tolerance", 4)
        && last && *end == '\0' && r >= EPS && r < 1.0) { rwsav[RW_OPTTOL] = r; *inform = 0; }
    else E04NEFT(pr, prh, str, dlist, rname, lwsav, iwsav, rwsav, inform, str_len, rname_len);
    if (*inform == 0 && !strncasecmp(w1, "defaults", 4)) rwsav[RW_OPTTOL] = 0.0;
    free(s);
}

/* ---- Bound-constrained minimisation ---- */

/* ibound 0: bounds as given (beyond +-1e20 infinite); 1 and 4: none; 2: x >= 0; 3: all as bl[0], bu[0].
   Returns 1 (ibound 0 or 4 with some bl > bu), 2 (ibound 3, bl[0] > bu[0]) or 0; x is moved into the box. */
static int bnd_setup(int n, int ibound, double *bl, double *bu, double *x)
{
    if (ibound == 3 && bl[0] > bu[0]) return 2;
    for (int j = 0; j < n; j++) {
        if (ibound == 1 || ibound == 4) { bl[j] = -BIG; bu[j] = BIG; }
        else if (ibound == 2) { bl[j] = 0.0; bu[j] = BIG; }
        else if (ibound == 3) { bl[j] = bl[0]; bu[j] = bu[0]; }
        if (bl[j] > bu[j]) return 1;
        x[j] = fmin(fmax(x[j], bl[j]), bu[j]);
    }
    return 0;
}

/* istate: -1 on the lower bound (gradient pointing out), -2 on the upper, -3 fixed, else the variable's
   place among the free ones. Returns the number free. */
static int bnd_state(int n, const double *x, const double *g, const double *bl, const double *bu, int *istate)
{
    int nfree = 0;
    for (int j = 0; j < n; j++) {
        int lo = x[j] <= bl[j] + 1e-10 * (1.0 + fabs(bl[j])), hi = x[j] >= bu[j] - 1e-10 * (1.0 + fabs(bu[j]));
        istate[j] = bl[j] == bu[j] ? -3 : lo && g[j] > 0 ? -1 : hi && g[j] < 0 ? -2 : ++nfree;
    }
    return nfree;
}

typedef void (*kdh_t)(void *f, int *iflag, int *n, double *xc, double *fc, double *gc, int *iw, int *liw,
                      double *w, int *lw, int *iuser, double *ruser);
typedef void (*lbhh_t)(void *h, int *iflag, int *n, double *xc, double *fhesl, int *lh, double *fhesd, int *iw,
                       int *liw, double *w, int *lw, int *iuser, double *ruser);
typedef void (*hs2h_t)(void *h, int *n, double *xc, double *hesl, int *lh, double *hesd, int *iuser, double *ruser);
typedef void (*kdmh_t)(void *m, print_rec_t pr, print_rech_t prh, int *n, double *xc, double *fc, double *gc,
                       int *istate, double *gpjnrm, double *cond, int *posdef, int *niter, int *nf, int *iw, int *liw,
                       double *w, int *lw, int *iuser, double *ruser);

/* One bound-constrained problem: f and g from either funct shape, the Hessian from the user (either
   shape) or by differences of g with interval delta. */
typedef struct {
    int n, nf, iflag; double delta;
    void *f, *h, *mon; kdh_t fh; fn2h_t f2; lbhh_t hh; hs2h_t h2; kdmh_t mh; print_rec_t pr; print_rech_t prh;
    int iprint, *iw, *liw, *lw; double *w; int *iuser; double *ruser;
} bnd_t;

static void bnd_fg(bnd_t *p, double *x, double *f, double *g)
{
    int fl = 2;
    p->nf++;
    if (p->fh) p->fh(p->f, &fl, &p->n, x, f, g, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
    else p->f2(p->f, &p->n, x, f, g, p->iuser, p->ruser);
    if (fl < 0) p->iflag = fl;
}

/* Full symmetric Hessian H (n by n) at x. */
static void bnd_hess(bnd_t *p, double *x, const double *g, double *H)
{
    int n = p->n, lh = n * (n - 1) / 2 > 1 ? n * (n - 1) / 2 : 1, fl = 2;
    if (p->hh || p->h2) {
        double *l = calloc(lh, sizeof(double)), *d = calloc(n, sizeof(double));
        if (p->hh) p->hh(p->h, &fl, &p->n, x, l, &lh, d, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
        else p->h2(p->h, &p->n, x, l, &lh, d, p->iuser, p->ruser);
        if (fl < 0) p->iflag = fl;
        for (int i = 0; i < n; i++) {
            H[i + i * n] = d[i];
            for (int j = 0; j < i; j++) H[i + j * n] = H[j + i * n] = l[i * (i - 1) / 2 + j];
        }
        free(l); free(d);
        return;
    }
    double *xs = malloc(sizeof(double) * n), *gs = malloc(sizeof(double) * n), fs;
    for (int j = 0; j < n; j++) {
        double h = (p->delta > 0 ? p->delta : sqrt(EPS)) * (1.0 + fabs(x[j]));
        memcpy(xs, x, sizeof(double) * n);
        xs[j] += h;
        bnd_fg(p, xs, &fs, gs);
        for (int i = 0; i < n; i++) H[i + j * n] = (gs[i] - g[i]) / h;
    }
    for (int i = 0; i < n; i++) for (int j = 0; j < i; j++) H[i + j * n] = H[j + i * n] = 0.5 * (H[i + j * n] + H[j + i * n]);
    free(xs); free(gs);
}

/* Cholesky factor K of the free block of H (the fixed rows and columns of the identity) plus mu I, mu
   raised from 0 until it exists; returns mu. */
static double bnd_factor(int n, const double *H, const int *istate, double *K)
{
    double mu = 0.0, dmax = 0.0;
    for (int i = 0; i < n; i++) dmax = fmax(dmax, fabs(H[i + i * n]));
    for (;;) {
        for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++)
                K[i + j * n] = istate[i] > 0 && istate[j] > 0 ? H[i + j * n] + (i == j ? mu : 0.0) : (double)(i == j);
        if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', n, K, n) == 0) return mu;
        if (!(mu < 1e20 * (1.0 + dmax))) {   /* no usable Hessian (not finite): steepest descent */
            for (int i = 0; i < n * n; i++) K[i] = i % (n + 1) == 0;
            return mu;
        }
        mu = mu > 0 ? 4 * mu : 1e-8 * (1.0 + dmax);
    }
}

/* Projected modified Newton: on the free variables the step solves (H + mu I) d = -g, then halves along
   the path projected on the box until f falls. Returns 0 converged, 2 maxcal calls, 3 no lower point,
   -1 iflag set negative. On exit hesl (row by row below the diagonal, unit) and hesd hold L D L' of the
   free block of the Hessian (modified when not positive definite). */
static int bnd_newton(bnd_t *p, double *x, const double *bl, const double *bu, int maxcal, double xtol, double stepmx,
                      double *f, double *g, int *istate, double *hesl, double *hesd)
{
    int n = p->n, st = 3, niter = 0, posdef = 1;
    double *H = malloc(sizeof(double) * n * n), *K = malloc(sizeof(double) * n * n), *d = malloc(sizeof(double) * n),
           *xn = malloc(sizeof(double) * n), *gn = malloc(sizeof(double) * n), fnew, gp = 0.0, cond = 1.0;
    if (xtol <= 0.0) xtol = 10.0 * sqrt(EPS);
    bnd_fg(p, x, f, g);
    for (;;) {
        if (p->iflag < 0) { st = -1; break; }
        bnd_state(n, x, g, bl, bu, istate);
        gp = proj_gnorm(n, x, g, bl, bu);
        bnd_hess(p, x, g, H);
        if (p->iflag < 0) { st = -1; break; }
        double mu = bnd_factor(n, H, istate, K), dmin = HUGE_VAL, dmx = 0.0;
        posdef = mu == 0.0;
        for (int i = 0; i < n; i++) { dmin = fmin(dmin, K[i + i * n] * K[i + i * n]); dmx = fmax(dmx, K[i + i * n] * K[i + i * n]); }
        cond = dmin > 0 ? dmx / dmin : HUGE_VAL;
        if (p->mon && p->iprint > 0 && niter % p->iprint == 0)
            p->mh(p->mon, p->pr, p->prh, &p->n, x, f, g, istate, &gp, &cond, &posdef, &niter, &p->nf, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
        if (gp <= pow(EPS, 0.6) * (1.0 + fabs(*f))) { st = 0; break; }
        for (int j = 0; j < n; j++) d[j] = istate[j] > 0 ? -g[j] : 0.0;
        LAPACKE_dpotrs(LAPACK_COL_MAJOR, 'L', n, 1, K, n, d, n);
        double dn = 0.0, xnorm = 0.0;
        for (int j = 0; j < n; j++) { dn += d[j] * d[j]; xnorm += x[j] * x[j]; }
        dn = sqrt(dn); xnorm = sqrt(xnorm);
        if (dn > stepmx * (1.0 + xnorm)) for (int j = 0; j < n; j++) d[j] *= stepmx * (1.0 + xnorm) / dn;
        double t = 1.0, moved = 0.0;
        int ok = 0;
        for (; p->nf < maxcal; t *= 0.5) {
            double slope = 0.0;
            moved = 0.0;
            for (int j = 0; j < n; j++) {
                xn[j] = fmin(fmax(x[j] + t * d[j], bl[j]), bu[j]);
                slope += g[j] * (xn[j] - x[j]);
                moved += (xn[j] - x[j]) * (xn[j] - x[j]);
            }
            moved = sqrt(moved);
            if (moved <= EPS * (1.0 + xnorm)) break;
            bnd_fg(p, xn, &fnew, gn);
            if (p->iflag < 0) break;
            if (fnew <= *f + 1e-4 * slope && fnew <= *f) { ok = 1; break; }
        }
        if (p->iflag < 0) { st = -1; break; }
        if (!ok) { st = p->nf >= maxcal ? 2 : (gp <= sqrt(EPS) * (1.0 + fabs(*f)) ? 0 : 3); break; }
        memcpy(x, xn, sizeof(double) * n); memcpy(g, gn, sizeof(double) * n);
        double df = *f - fnew;
        *f = fnew;
        niter++;
        if (moved <= xtol * (1.0 + xnorm) && df <= sqrt(EPS) * (1.0 + fabs(*f))) { st = 0; bnd_state(n, x, g, bl, bu, istate); break; }
        if (p->nf >= maxcal) { st = 2; break; }
    }
    if (st >= 0) {
        if (p->mon && p->iprint > 0)
            p->mh(p->mon, p->pr, p->prh, &p->n, x, f, g, istate, &gp, &cond, &posdef, &niter, &p->nf, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
        bnd_hess(p, x, g, H);
        bnd_factor(n, H, istate, K);
        for (int i = 0; i < n; i++) {
            hesd[i] = K[i + i * n] * K[i + i * n];
            for (int j = 0; j < i; j++) hesl[i * (i - 1) / 2 + j] = K[i + j * n] / K[j + j * n];
        }
    }
    free(H); free(K); free(d); free(xn); free(gn);
    return st;
}

/* e04kd and e04lb share their checks (e04kd adds delta) and their exits. */
static int kdlb_check(int n, int lh, int liw, int lw, int ibound, const double *delta, int maxcal, double eta,
                      double xtol, double stepmx, char *errbuf, int64_t len, int *ifail)
{
    int nl = n * (n - 1) / 2, needw = 7 * n + nl > 8 ? 7 * n + nl : 8;
    if (n < 1) stub_err(errbuf, len, ifail, 1, 99996, "%d", n);
    else if (lh < (nl > 1 ? nl : 1)) stub_err(errbuf, len, ifail, 1, 99997, "%d %d", lh, nl > 1 ? nl : 1);
    else if (liw < 2) stub_err(errbuf, len, ifail, 1, 99998, "%d", liw);
    else if (lw < needw) stub_err(errbuf, len, ifail, 1, 99999, "%d %d", lw, needw);
    else if (ibound < 0 || ibound > 4) stub_err(errbuf, len, ifail, 1, 99990, "%d", ibound);
    else if (delta && *delta < 0.0) stub_err(errbuf, len, ifail, 1, 99991, "%g", *delta);
    else if (maxcal < 1) stub_err(errbuf, len, ifail, 1, 99992, "%d", maxcal);
    else if (eta < 0.0 || eta >= 1.0) stub_err(errbuf, len, ifail, 1, 99994, "%g", eta);
    else if (xtol < 0.0) stub_err(errbuf, len, ifail, 1, 99995, "%g", xtol);
    else if (stepmx < xtol) stub_err(errbuf, len, ifail, 1, 99993, "%g %g", stepmx, xtol);
    else return 0;
    return 1;
}

static void kdlb_run(bnd_t *p, int ibound, double *bl, double *bu, double *x, int maxcal, double xtol, double stepmx,
                     double *f, double *g, int *istate, double *hesl, double *hesd, char *errbuf, int64_t len, int *ifail)
{
    int b = bnd_setup(p->n, ibound, bl, bu, x);
    if (b) { stub_err(errbuf, len, ifail, 1, b == 1 ? 99988 : 99989, NULL); return; }
    int st = bnd_newton(p, x, bl, bu, maxcal, xtol, stepmx, f, g, istate, hesl, hesd);
    if (st == -1) *ifail = p->iflag;
    else if (st == 2) stub_err(errbuf, len, ifail, 2, 99987, NULL);
    else if (st == 3) stub_err(errbuf, len, ifail, 3, 99986, NULL);
    else *ifail = 0;
}

void E04KDFT(print_rec_t pr, print_rech_t prh, int *n, void *funct, kdh_t functh, void *monit, kdmh_t monith,
             int *iprint, int *maxcal, double *eta, double *xtol, double *delta, double *stepmx, int *ibound,
             double *bl, double *bu, double *x, double *hesl, int *lh, double *hesd, int *istate, double *f, double *g,
             int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    *f = 0.0;
    if (kdlb_check(*n, *lh, *liw, *lw, *ibound, delta, *maxcal, *eta, *xtol, *stepmx, errbuf, errbuf_len, ifail)) return;
    bnd_t p = { .n = *n, .delta = *delta, .f = funct, .fh = functh, .mon = monit, .mh = monith, .pr = pr, .prh = prh,
                .iprint = *iprint, .iw = iw, .liw = liw, .w = w, .lw = lw, .iuser = iuser, .ruser = ruser };
    kdlb_run(&p, *ibound, bl, bu, x, *maxcal, *xtol, *stepmx, f, g, istate, hesl, hesd, errbuf, errbuf_len, ifail);
}

void E04LBFT(print_rec_t pr, print_rech_t prh, int *n, void *funct, kdh_t functh, void *h, lbhh_t hh, void *monit,
             kdmh_t monith, int *iprint, int *maxcal, double *eta, double *xtol, double *stepmx, int *ibound,
             double *bl, double *bu, double *x, double *hesl, int *lh, double *hesd, int *istate, double *f, double *g,
             int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    *f = 0.0;
    if (kdlb_check(*n, *lh, *liw, *lw, *ibound, NULL, *maxcal, *eta, *xtol, *stepmx, errbuf, errbuf_len, ifail)) return;
    bnd_t p = { .n = *n, .f = funct, .fh = functh, .h = h, .hh = hh, .mon = monit, .mh = monith, .pr = pr, .prh = prh,
                .iprint = *iprint, .iw = iw, .liw = liw, .w = w, .lw = lw, .iuser = iuser, .ruser = ruser };
    kdlb_run(&p, *ibound, bl, bu, x, *maxcal, *xtol, *stepmx, f, g, istate, hesl, hesd, errbuf, errbuf_len, ifail);
}

/* e04ky, e04kz, e04ly: the easy forms. code[] holds the routine's codes for n, ibound, lw, liw, the two bound
   errors, the call limit and no lower point. On exit iw[j] = istate, iw[n] = number free, w[0..] = hesd. */
static void easy_bnd(const int *code, int *n, int *ibound, void *f2, fn2h_t f2h, void *h2, hs2h_t h2h, double *bl,
                     double *bu, double *x, double *f, double *g, int *iw, int *liw, double *w, int *lw, int *iuser,
                     double *ruser, char *errbuf, int *ifail, int64_t len)
{
    int N = *n, needw = N * (N + 7) > 10 ? N * (N + 7) : 10, maxcal = (h2 ? 50 : 100) * N;
    *f = 0.0;
    if (N < 1) { stub_err(errbuf, len, ifail, 1, code[0], "%d", N); return; }
    if (*ibound < 0 || *ibound > 3) { stub_err(errbuf, len, ifail, 1, code[1], "%d", *ibound); return; }
    if (*lw < needw) { stub_err(errbuf, len, ifail, 1, code[2], "%d %d", *lw, needw); return; }
    if (*liw < N + 2) { stub_err(errbuf, len, ifail, 1, code[3], "%d %d", *liw, N + 2); return; }
    int b = bnd_setup(N, *ibound, bl, bu, x), st;
    if (b) { stub_err(errbuf, len, ifail, 1, code[3 + b], NULL); return; }
    if (h2) {
        bnd_t p = { .n = N, .f = f2, .f2 = f2h, .h = h2, .h2 = h2h, .iuser = iuser, .ruser = ruser };
        double *hl = malloc(sizeof(double) * (N * N / 2 + 1));
        st = bnd_newton(&p, x, bl, bu, maxcal, 0.0, 1e5, f, g, iw, hl, w);
        free(hl);
    } else {
        lb_ctx c = { .f = f2, .f2 = f2h, .n = N, .iuser = iuser, .ruser = ruser };
        nlopt_result r = lb_run(&c, x, bl, bu, maxcal, f, g);
        st = r == NLOPT_MAXEVAL_REACHED && proj_gnorm(N, x, g, bl, bu) > pow(EPS, 0.4) * (1.0 + fabs(*f)) ? 2
           : r < 0 && proj_gnorm(N, x, g, bl, bu) > pow(EPS, 0.4) * (1.0 + fabs(*f)) ? 3 : 0;
    }
    iw[N] = bnd_state(N, x, g, bl, bu, iw);
    if (st == 2) stub_err(errbuf, len, ifail, 2, code[6], NULL);
    else if (st == 3) stub_err(errbuf, len, ifail, 3, code[7], NULL);
    else *ifail = 0;
}

static const int ky_codes[] = { 99999, 99998, 99997, 99996, 89998, 89999, 99994, 99992 };

void E04KYFT(int *n, int *ibound, void *funct2, fn2h_t fnct2h, double *bl, double *bu, double *x, double *f,
             double *g, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{ easy_bnd(ky_codes, n, ibound, funct2, fnct2h, NULL, NULL, bl, bu, x, f, g, iw, liw, w, lw, iuser, ruser, errbuf, ifail, errbuf_len); }

void E04KZFT(int *n, int *ibound, void *funct2, fn2h_t fnct2h, double *bl, double *bu, double *x, double *f,
             double *g, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{ easy_bnd(ky_codes, n, ibound, funct2, fnct2h, NULL, NULL, bl, bu, x, f, g, iw, liw, w, lw, iuser, ruser, errbuf, ifail, errbuf_len); }

void E04LYFT(int *n, int *ibound, void *funct2, fn2h_t fnct2h, void *hess2, hs2h_t hess2h, double *bl, double *bu,
             double *x, double *f, double *g, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 99999, 99998, 99997, 99996, 99994, 99995, 99993, 99992 };
    easy_bnd(code, n, ibound, funct2, fnct2h, hess2, hess2h, bl, bu, x, f, g, iw, liw, w, lw, iuser, ruser, errbuf, ifail, errbuf_len);
}

/* ---- Nonlinear least squares, on e04.c's solvers ---- */
typedef void (*fyh_t)(void *f, int *m, int *n, double *xc, double *fvec, int *iuser, double *ruser);

/* e04fc and e04fy give residuals only: e04.c's solvers get them with a central-difference Jacobian
   (leading dimension ld) through a helper of the shape they call. */
typedef struct { void *f; lsqfnh_t fc; fyh_t fy; int calls; } fdj_t;

static void fdj_res(fdj_t *c, int *iflag, int *m, int *n, double *x, double *f, int *iw, int *liw, double *w, int *lw,
                    int *iuser, double *ruser)
{
    int one = 1;
    double dum = 0.0;
    c->calls++;
    if (c->fc) c->fc(c->f, iflag, m, n, x, f, &dum, &one, iw, liw, w, lw, iuser, ruser);
    else c->fy(c->f, m, n, x, f, iuser, ruser);
}

static void fdj_jac(fdj_t *c, int *iflag, int *m, int *n, double *x, double *f, double *J, int ld, int *iw, int *liw,
                    double *w, int *lw, int *iuser, double *ruser)
{
    double *fp = malloc(sizeof(double) * *m), *fm = malloc(sizeof(double) * *m);
    fdj_res(c, iflag, m, n, x, f, iw, liw, w, lw, iuser, ruser);
    for (int j = 0; j < *n && *iflag >= 0; j++) {
        double xj = x[j], h = cbrt(EPS) * fmax(1.0, fabs(xj));
        x[j] = xj + h; fdj_res(c, iflag, m, n, x, fp, iw, liw, w, lw, iuser, ruser);
        x[j] = xj - h; if (*iflag >= 0) fdj_res(c, iflag, m, n, x, fm, iw, liw, w, lw, iuser, ruser);
        x[j] = xj;
        for (int i = 0; i < *m; i++) J[i + (size_t)j * ld] = (fp[i] - fm[i]) / (2.0 * h);
    }
    free(fp); free(fm);
}

static void fc_fnh(void *c, int *iflag, int *m, int *n, double *x, double *f, double *J, int *ld, int *iw, int *liw,
                   double *w, int *lw, int *iuser, double *ruser)
{ fdj_jac(c, iflag, m, n, x, f, J, *ld, iw, liw, w, lw, iuser, ruser); }

static void fy_fn2h(void *c, int *m, int *n, double *x, double *f, double *J, int *ld, int *iuser, double *ruser)
{ int fl = 2; fdj_jac(c, &fl, m, n, x, f, J, *ld, NULL, NULL, NULL, NULL, iuser, ruser); }

/* The Gauss-Newton term alone: no second derivatives of the residuals. */
static void no_hes(void *f, int *iflag, int *m, int *n, double *fvec, double *xc, double *b, int *lb, int *iw, int *liw,
                   double *w, int *lw, int *iuser, double *ruser) {}

static int he_lw(int m, int n) { return n == 1 ? 9 + 3 * m : 7 * n + m * n + 2 * m + n * n; }

void E04FCFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, void *lsqmon, void *lsqmnh, int *iprint,
             int *maxcal, double *eta, double *xtol, double *stepmx, double *x, double *fsumsq, double *fvec,
             double *fjac, int *ldfjac, double *s, double *v, int *ldv, int *niter, int *nf, int *iw, int *liw,
             double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m, N = *n, need = N == 1 ? 7 + 3 * M : 6 * N + M * N + 2 * M + N * (N - 1) / 2;
    *niter = *nf = 0; *fsumsq = 0.0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", M, N); return; }
    if (*maxcal < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", *maxcal); return; }
    if (*eta < 0.0 || *eta >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%g", *eta); return; }
    if (*xtol < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%g", *xtol); return; }
    if (*stepmx < *xtol) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%g %g", *stepmx, *xtol); return; }
    if (*ldfjac < M) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldfjac, M); return; }
    if (*ldv < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", *ldv, N); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99985, "%d", *liw); return; }
    if (*lw < need) { stub_err(errbuf, errbuf_len, ifail, 1, N == 1 ? 99989 : 99990, "%d %d", *lw, need); return; }
    /* Each Jacobian costs 2n+1 calls of lsqfun: the solver's own limit counts Jacobians. */
    fdj_t c = { lsqfun, lsqfnh, NULL, 0 };
    int mc = *maxcal / (2 * N + 1) > 1 ? *maxcal / (2 * N + 1) : 1, lwhe = he_lw(M, N);
    E04HEFT(sorder, m, n, &c, fc_fnh, NULL, no_hes, lsqmon, lsqmon ? lsqmnh : NULL, iprint, &mc, eta, xtol, stepmx, x,
            fsumsq, fvec, fjac, ldfjac, s, v, ldv, niter, nf, iw, liw, w, &lwhe, iuser, ruser, errbuf, ifail, errbuf_len);
    *nf = c.calls;
    if (*ifail == 2) stub_err(errbuf, errbuf_len, ifail, 2, 99988, "%d", *maxcal);
    else if (*ifail == 3) stub_err(errbuf, errbuf_len, ifail, 3, 99987, NULL);
    else if (*ifail < 0) stub_err(errbuf, errbuf_len, ifail, *ifail, 99985, NULL);
}

void E04GDFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, void *lsqmon, void *lsqmnh, int *iprint,
             int *maxcal, double *eta, double *xtol, double *stepmx, double *x, double *fsumsq, double *fvec,
             double *fjac, int *ldfjac, double *s, double *v, int *ldv, int *niter, int *nf, int *iw, int *liw,
             double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    E04HEFT(sorder, m, n, lsqfun, lsqfnh, NULL, no_hes, lsqmon, lsqmon ? lsqmnh : NULL, iprint, maxcal, eta, xtol, stepmx,
            x, fsumsq, fvec, fjac, ldfjac, s, v, ldv, niter, nf, iw, liw, w, lw, iuser, ruser, errbuf, ifail, errbuf_len);
}

void E04FYFT(int *m, int *n, void *lsfun1, fyh_t lsfn1h, double *x, double *fsumsq, double *w, int *lw, int *iuser,
             double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m, N = *n, one = 1, need = N == 1 ? 9 + 5 * M : 7 * N + N * N + 2 * M * N + 3 * M + N * (N - 1) / 2;
    *fsumsq = 0.0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", M, N); return; }
    if (*lw < need) { stub_err(errbuf, errbuf_len, ifail, 1, N == 1 ? 99996 : 99997, "%d %d", *lw, need); return; }
    fdj_t c = { lsfun1, NULL, lsfn1h, 0 };
    int lwgz = N == 1 ? 11 + 5 * M : 8 * N + 2 * N * N + 2 * M * N + 3 * M;   /* e04gz's own check */
    E04GZFT(&one, m, n, &c, fy_fn2h, x, fsumsq, w, &lwgz, iuser, ruser, errbuf, ifail, errbuf_len);
}

void E04GYFT(int *sorder, int *m, int *n, void *lsfun2, lsfn2h_t lsfn2h, double *x, double *fsumsq, double *w, int *lw,
             int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{ E04GZFT(sorder, m, n, lsfun2, lsfn2h, x, fsumsq, w, lw, iuser, ruser, errbuf, ifail, errbuf_len); }

/* ---- e04xa: difference intervals, gradient and Hessian ---- */

/* Element (i, j) of a matrix in the wrapper's storage: sorder 1 column-major, 2 row-major. */
#define AT(a, so, ld, i, j) (*((so) == 2 ? &(a)[(size_t)(i) * (ld) + (j)] : &(a)[(size_t)(j) * (ld) + (i)]))

typedef struct { void *f; dgh_t h; int n, nstate, mode, *iuser; double *ruser, *g; } xa_t;

static double xa_f(xa_t *c, double *x, int withg)
{
    double fx = 0.0;
    int mode = withg ? 2 : 0;
    c->h(c->f, &mode, &c->n, x, &fx, c->g, &c->nstate, c->iuser, c->ruser);
    c->nstate = 0;
    if (mode < 0) c->mode = mode;
    return fx;
}

/* Interval selection along x_j: the trial h grows or shrinks by tenths until the second difference
   C = f(x+h) - 2f + f(x-h) is well above the rounding level epsrf(1 + |f|) and not yet dominated by
   truncation; then hforw = 2 sqrt(epsrf(1+|f|)/|f''|), hcntrl = (3 epsrf(1+|f|)/|f''|)^(1/3). Returns
   info: 0, or 1 when f'' is too small to size the intervals (f looks linear in x_j: defaults used). */
static int xa_interval(xa_t *c, double *x, int j, double f0, double epsrf, double *hf, double *hc, double *d2)
{
    double xj = x[j], noise = epsrf * (1.0 + fabs(f0)), h = *hf > 0 ? 10.0 * *hf : 10.0 * sqrt(epsrf) * (1.0 + fabs(xj));
    int info = 1;
    *d2 = 0.0;
    for (int k = 0; k < 8; k++) {
        x[j] = xj + h; double fp = xa_f(c, x, 0);
        x[j] = xj - h; double fm = xa_f(c, x, 0);
        x[j] = xj;
        double C = fabs(fp - 2.0 * f0 + fm);
        *d2 = (fp - 2.0 * f0 + fm) / (h * h);
        if (C < 1e4 * noise) { h *= 10.0; continue; }
        if (C > 0.1 * (1.0 + fabs(f0)) && k < 7) { h /= 10.0; continue; }
        info = 0;
        break;
    }
    if (info) { *hf = 2.0 * sqrt(epsrf) * (1.0 + fabs(xj)); *hc = cbrt(epsrf) * (1.0 + fabs(xj)); }
    else { *hf = 2.0 * sqrt(noise / fabs(*d2)); *hc = cbrt(3.0 * noise / fabs(*d2)); }
    return info;
}

void E04XAFT(int *sorder, print_rec_t pr, print_rech_t prh, int *msglvl, int *n, double *epsrf, double *x, int *mode,
             void *objfun, dgh_t objfnh, int *ldh, double *hforw, double *objf, double *objgrd, double *hcntrl,
             double *h, int *iwarn, double *work, int *iuser, double *ruser, int *info, char *rname, char *errbuf,
             int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, so = *sorder, bad = 0;
    char line[160];
    *objf = 0.0; *iwarn = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (*mode < 0 || *mode > 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d", *mode); return; }
    if (*mode > 0 && *ldh < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldh, N); return; }
    double eps = *epsrf;
    if (eps < EPS || eps >= 1.0) { eps = pow(EPS, 0.9); *iwarn = 1; }
    double *xs = malloc(sizeof(double) * N), *g = malloc(sizeof(double) * N), *gs = malloc(sizeof(double) * N), d2;
    xa_t c = { objfun, objfnh, N, 1, 0, iuser, ruser, g };
    memcpy(xs, x, sizeof(double) * N);
    *objf = xa_f(&c, xs, *mode == 1);
    memcpy(gs, g, sizeof(double) * N);
    for (int j = 0; j < N && c.mode >= 0; j++) {
        info[j] = 0;
        if (*mode == 0 || hforw[j] <= 0.0) info[j] = xa_interval(&c, xs, j, *objf, eps, &hforw[j], &hcntrl[j], &d2);
        else hcntrl[j] = cbrt(3.0 * eps * (1.0 + fabs(*objf)) / fmax(4.0 * eps * (1.0 + fabs(*objf)) / (hforw[j] * hforw[j]), DBL_MIN));
        if (info[j]) bad = 1;
        if (*mode == 0) h[j] = d2;
        if (*mode != 1) {   /* central difference with hcntrl */
            double hj = hcntrl[j], fp, fm;
            xs[j] = x[j] + hj; fp = xa_f(&c, xs, 0);
            xs[j] = x[j] - hj; fm = xa_f(&c, xs, 0);
            xs[j] = x[j];
            objgrd[j] = (fp - fm) / (2.0 * hj);
        } else objgrd[j] = gs[j];
        if (*msglvl > 0) {
            snprintf(line, sizeof line, " %4d  x %14.6e  hforw %11.3e  hcntrl %11.3e  grad %14.6e  info %d", j + 1, x[j], hforw[j], hcntrl[j], objgrd[j], info[j]);
            stub_print(pr, prh, line);
        }
    }
    /* Mode 1: columns of the Hessian from forward differences of the gradient; mode 2: central second
       differences of f with the intervals hcntrl. Symmetrised. */
    for (int j = 0; j < N && *mode == 1 && c.mode >= 0; j++) {
        xs[j] = x[j] + hforw[j];
        xa_f(&c, xs, 1);
        xs[j] = x[j];
        for (int i = 0; i < N; i++) AT(h, so, *ldh, i, j) = (g[i] - gs[i]) / hforw[j];
    }
    for (int i = 0; i < N && *mode == 2 && c.mode >= 0; i++)
        for (int j = 0; j <= i; j++) {
            double s = 0.0, hi = hcntrl[i], hj = hcntrl[j];
            if (i == j) {
                xs[i] = x[i] + hi; s += xa_f(&c, xs, 0);
                xs[i] = x[i] - hi; s += xa_f(&c, xs, 0);
                xs[i] = x[i];
                AT(h, so, *ldh, i, i) = (s - 2.0 * *objf) / (hi * hi);
                continue;
            }
            for (int a = -1; a <= 1; a += 2)
                for (int b = -1; b <= 1; b += 2) {
                    xs[i] = x[i] + a * hi; xs[j] = x[j] + b * hj;
                    s += a * b * xa_f(&c, xs, 0);
                }
            xs[i] = x[i]; xs[j] = x[j];
            AT(h, so, *ldh, i, j) = AT(h, so, *ldh, j, i) = s / (4.0 * hi * hj);
        }
    for (int i = 0; i < N && *mode > 0; i++)
        for (int j = 0; j < i; j++) AT(h, so, *ldh, i, j) = AT(h, so, *ldh, j, i) = 0.5 * (AT(h, so, *ldh, i, j) + AT(h, so, *ldh, j, i));
    free(xs); free(g); free(gs);
    if (c.mode < 0) stub_err(errbuf, errbuf_len, ifail, c.mode, 99997, NULL);
    else if (bad) stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL);
    else *ifail = 0;
}
