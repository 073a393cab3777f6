/* Stand-in for the native library's E04 nonlinear programming routines (dense and sparse SQP, constrained least squares) and their options. */
#include "stub.h"
#include <ctype.h>
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <nlopt.h>
#include <pthread.h>

/* Reused from e04qp.c: option storage in the save arrays. */
enum { IW_INIT, IW_PRINT, IW_ITLIM, IW_LIST, IW_HROWS, IW_PFILE, IW_VERIFY, IW_WARM };
enum { RW_INF, RW_FTOL, RW_OPT, RW_NFTOL };
#define OPT_MAGIC 4047001
int opt_apply(const char *str, int slot, int *iw, double *rw, const int *ivalue, const double *rvalue, char *key, int warm);
void opt_defaults(int slot, int *iw, double *rw);
void opt_list(print_rec_t pr, print_rech_t prh, int slot, const int *iw, const double *rw);
void sp_label(char *out, int n, int j, const char *names, int nname, int64_t len);
void opt_err(char *errbuf, int64_t len, int *ifail, int ival, int code, const char *fmt, ...);
void E04NPFT(print_rec_t pr, print_rech_t prh, char *cw, int *lencw, int *iw, int *leniw, double *rw, int *lenrw,
             char *errbuf, int *ifail, int64_t cw_len, int64_t errbuf_len);

/* ---- Options of the SQP solvers: major iteration limit (iw[IW_ITLIM]), verify level (iw[IW_VERIFY], stored + 10),
   optimality tolerance (rw[RW_OPT]), nonlinear feasibility tolerance (rw[RW_NFTOL]), linear feasibility tolerance
   (rw[RW_FTOL]); 0 means the default. Everything else, Warm Start and Cold Start included, as the QP options of
   e04qp.c. ---- */
int nlp_apply(const char *str, int *iw, double *rw, const int *ivalue, const double *rvalue, char *key)
{
    char buf[256], *w[16];
    int nw = 0;
    snprintf(buf, sizeof buf, "%s", str);
    for (char *p = buf; *p; p++) *p = *p == '=' ? ' ' : (char)tolower((unsigned char)*p);
    for (char *t = strtok(buf, " \t"); t && nw < 16; t = strtok(NULL, " \t")) w[nw++] = t;
    if (nw && !strncmp(w[0], "defa", 4)) { rw[RW_OPT] = rw[RW_NFTOL] = 0.0; iw[IW_VERIFY] = 0; }
    int k = !nw ? -1 : !strncmp(w[0], "veri", 4) ? 4 : !strncmp(w[0], "majo", 4) && nw > 1 && !strncmp(w[1], "iter", 4) ? 0 : !strncmp(w[0], "opti", 4) ? 1
          : nw > 1 && !strncmp(w[1], "feas", 4) && !strncmp(w[0], "nonl", 4) ? 2 : nw > 1 && !strncmp(w[1], "feas", 4) && !strncmp(w[0], "line", 4) ? 3 : -1;
    if (k < 0) return opt_apply(str, -1, iw, rw, ivalue, rvalue, key, 1);
    snprintf(key, 32, "%s", w[0]);
    int kw = k == 1 || k == 4 ? 2 : 3;
    if (!ivalue && !rvalue && nw < kw) return 1;
    double r = rvalue ? *rvalue : ivalue ? *ivalue : strtod(w[nw - 1], NULL);
    if (k == 0) { if (r < 0) return 1; iw[IW_ITLIM] = (int)r; return 0; }
    if (k == 4) { if (r < -1 || r > 3) return 1; iw[IW_VERIFY] = (int)r + 10; return 0; }
    if (r <= 0.0) return 1;
    rw[k == 1 ? RW_OPT : k == 2 ? RW_NFTOL : RW_FTOL] = r;
    return 0;
}

/* One option line (E04UEF, E04UJF, E04URF); inform 1 when it is not understood. */
static void nlp_line(print_rec_t pr, print_rech_t prh, char *str, int64_t str_len, int *iwsav, double *rwsav, int *inform)
{
    char *s = stub_str(str, str_len), key[32], line[300];
    if (iwsav[IW_INIT] != OPT_MAGIC) *inform = 1;
    else if ((*inform = nlp_apply(s, iwsav, rwsav, NULL, NULL, key)) != 0) {
        snprintf(line, sizeof line, " *** Unknown or invalid option: %s", s);
        stub_print(pr, prh, line);
    }
    free(s);
}

void E04UEFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav, double *rwsav,
             int *inform, int64_t str_len, int64_t rname_len)
{ nlp_line(pr, prh, str, str_len, iwsav, rwsav, inform); }

void E04UJFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, int *lwsav, int *iwsav, double *rwsav, char *rname,
             int *inform, int64_t str_len, int64_t rname_len)
{ nlp_line(pr, prh, str, str_len, iwsav, rwsav, inform); }

void E04URFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, int *lwsav, int *iwsav, double *rwsav, char *rname,
             int *inform, int64_t str_len, int64_t rname_len)
{ nlp_line(pr, prh, str, str_len, iwsav, rwsav, inform); }

/* e04wd's options (iw/rw, 600 each): E04WCF initialises, E04WFF/E04WGF/E04WHF set one option; the option
   classes read the echoed option from token 4 (then the value). */
void E04WCFT(print_rec_t pr, print_rech_t prh, int *iw, int *leniw, double *rw, int *lenrw, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    if (*leniw < 600) { opt_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", *leniw); return; }
    if (*lenrw < 600) { opt_err(errbuf, errbuf_len, ifail, 1, 1002, "%d", *lenrw); return; }
    memset(iw, 0, sizeof(int) * *leniw);
    memset(rw, 0, sizeof(double) * *lenrw);
    opt_defaults(-1, iw, rw);
    *ifail = 0;
}

static void wd_option(char *dn, int64_t dn_len, const int *iv, const double *rv, int *iw, double *rw, char *errbuf,
                      int64_t errbuf_len, int *ifail)
{
    char *s = stub_str(dn, dn_len), key[32];
    if (iw[IW_INIT] != OPT_MAGIC) stub_err(errbuf, errbuf_len, ifail, 1, 1000, "%d", 1);
    else if (nlp_apply(s, iw, rw, iv, rv, key) == 0) *ifail = 0;
    else if (iv) stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s %d", 2, key, *iv);
    else if (rv) stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s %g", 2, key, *rv);
    else stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s", 2, key);
    free(s);
}

void E04WFFT(print_rec_t pr, print_rech_t prh, char *dn, int *iw, double *rw, char *errbuf, int *ifail, int64_t dn_len,
             int64_t errbuf_len)
{ wd_option(dn, dn_len, NULL, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04WGFT(print_rec_t pr, print_rech_t prh, char *dn, int *ivalue, int *iw, double *rw, char *errbuf, int *ifail,
             int64_t dn_len, int64_t errbuf_len)
{ wd_option(dn, dn_len, ivalue, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04WHFT(print_rec_t pr, print_rech_t prh, char *dn, double *rvalue, int *iw, double *rw, char *errbuf, int *ifail,
             int64_t dn_len, int64_t errbuf_len)
{ wd_option(dn, dn_len, NULL, rvalue, iw, rw, errbuf, errbuf_len, ifail); }

/* e04vh's option class (no solver to call): initialised as e04nq's, set with the SQP option words as e04wd's. */
void E04VGFT(print_rec_t pr, print_rech_t prh, char *cw, int *lencw, int *iw, int *leniw, double *rw, int *lenrw,
             char *errbuf, int *ifail, int64_t cw_len, int64_t errbuf_len)
{
    int bad = *lencw < 600 ? 1 : *leniw < 600 ? 2 : *lenrw < 600 ? 3 : 0;
    if (bad) { opt_err(errbuf, errbuf_len, ifail, 1, 1000 + bad, "%d", bad == 1 ? *lencw : bad == 2 ? *leniw : *lenrw); return; }
    E04NPFT(pr, prh, cw, lencw, iw, leniw, rw, lenrw, errbuf, ifail, cw_len, errbuf_len);
}

void E04VLFT(print_rec_t pr, print_rech_t prh, char *dn, char *cw, int *iw, double *rw, char *errbuf, int *ifail,
             int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ wd_option(dn, dn_len, NULL, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04VMFT(print_rec_t pr, print_rech_t prh, char *dn, int *ivalue, char *cw, int *iw, double *rw, char *errbuf,
             int *ifail, int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ wd_option(dn, dn_len, ivalue, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04VNFT(print_rec_t pr, print_rech_t prh, char *dn, double *rvalue, char *cw, int *iw, double *rw, char *errbuf,
             int *ifail, int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ wd_option(dn, dn_len, NULL, rvalue, iw, rw, errbuf, errbuf_len, ifail); }

/* ---- The SQP core: NLopt's SLSQP on min f(x), l <= (x, A x, c(x)) <= u ---- */

/* The wrappers' helper delegates (user's delegate first). Jacobians column-major, leading dimension ld. */
typedef void (*confh_t)(void *f, int *mode, int *ncnln, int *n, int *ldcj, int *needc, double *x, double *c, double *cjac,
                        int *nstate, int *iuser, double *ruser);
typedef void (*objfh_t)(void *f, int *mode, int *n, double *x, double *objf, double *g, int *nstate, int *iuser, double *ruser);
typedef void (*lsqfh_t)(void *f, int *mode, int *m, int *n, int *ldfj, int *needfi, double *x, double *fv, double *fjac,
                        int *nstate, int *iuser, double *ruser);

typedef struct nlp nlp_t;
struct nlp {
    int n, nclin, ncnln, nt, iter, itlim, mode, stop, verify;
    const double *A;                /* nclin by n, row-major */
    double *l, *u, *xc, *cc, *Jc;   /* bounds (infinite as HUGE_VAL); cached c and Jacobian at xc */
    int have;
    /* f and its gradient, c and its Jacobian (ncnln by n, column-major); return the user's mode */
    int (*fobj)(nlp_t *, const double *, double *, double *);
    int (*fcon)(nlp_t *, const double *, double *, double *);
    void *obj, *con; objfh_t objh; confh_t conh; lsqfh_t lsqh;
    int m, nso, nsc; const double *y; double *fv, *fj;
    int *iuser; double *ruser; void *ext;
    nlopt_opt opt;
};

static int obj_user(nlp_t *p, const double *x, double *f, double *g)
{
    int mode = 2;
    p->objh(p->obj, &mode, &p->n, (double *)x, f, g, &p->nso, p->iuser, p->ruser);
    p->nso = 0;
    return mode;
}

/* Least squares: f = sum (y_i - F_i)^2, g = -2 J'(y - F); F and J kept in fv, fj. */
static int obj_lsq(nlp_t *p, const double *x, double *f, double *g)
{
    int mode = 2, needfi = 0;
    p->lsqh(p->obj, &mode, &p->m, &p->n, &p->m, &needfi, (double *)x, p->fv, p->fj, &p->nso, p->iuser, p->ruser);
    p->nso = 0;
    *f = 0.0;
    for (int j = 0; j < p->n; j++) g[j] = 0.0;
    for (int i = 0; i < p->m; i++) {
        double r = p->y[i] - p->fv[i];
        *f += r * r;
        for (int j = 0; j < p->n; j++) g[j] -= 2 * p->fj[i + (size_t)j * p->m] * r;
    }
    return mode;
}

static int con_user(nlp_t *p, const double *x, double *c, double *J)
{
    int mode = 2, *needc = malloc(sizeof(int) * p->ncnln);
    for (int i = 0; i < p->ncnln; i++) needc[i] = 1;
    p->conh(p->con, &mode, &p->ncnln, &p->n, &p->ncnln, needc, (double *)x, c, J, &p->nsc, p->iuser, p->ruser);
    p->nsc = 0;
    free(needc);
    return mode;
}

/* The nonlinear constraints at x, through the cache. */
static int nlp_con(nlp_t *p, const double *x)
{
    if (!p->ncnln) return 0;
    if (p->have && !memcmp(x, p->xc, sizeof(double) * p->n)) return 0;
    memcpy(p->xc, x, sizeof(double) * p->n);
    p->have = 1;
    int mode = p->fcon(p, x, p->cc, p->Jc);
    if (mode < 0) { p->mode = mode; p->stop = 2; if (p->opt) nlopt_force_stop(p->opt); }
    return mode;
}

/* Row i of the general constraints (0..nclin+ncnln-1) at x and its gradient. */
static double nlp_row(nlp_t *p, int i, const double *x, double *grad)
{
    double s = 0.0;
    if (i < p->nclin) {
        for (int j = 0; j < p->n; j++) { s += p->A[(size_t)i * p->n + j] * x[j]; if (grad) grad[j] = p->A[(size_t)i * p->n + j]; }
        return s;
    }
    i -= p->nclin;
    if (grad) for (int j = 0; j < p->n; j++) grad[j] = p->Jc[i + (size_t)j * p->ncnln];
    return p->cc[i];
}

static double nl_obj(unsigned n, const double *x, double *grad, void *data)
{
    nlp_t *p = data;
    double f = 0.0, *g = grad ? grad : malloc(sizeof(double) * n);
    int mode = p->fobj(p, x, &f, g);
    if (!grad) free(g);
    if (mode < 0) { p->mode = mode; p->stop = 1; nlopt_force_stop(p->opt); }
    if (grad && ++p->iter >= p->itlim) { p->stop = p->stop ? p->stop : 3; nlopt_force_stop(p->opt); }
    return f;
}

/* Inequalities (kind 0: g <= 0, each finite side of a row with l < u) or equalities (kind 1: l == u). */
typedef struct { nlp_t *p; int kind; } side_t;

static unsigned nlp_count(nlp_t *p, int kind)
{
    unsigned k = 0;
    for (int i = p->n; i < p->nt; i++)
        if (kind) k += p->l[i] == p->u[i];
        else if (p->l[i] != p->u[i]) k += isfinite(p->l[i]) + isfinite(p->u[i]);
    return k;
}

static void nl_cons(unsigned m, double *res, unsigned n, const double *x, double *grad, void *data)
{
    side_t *s = data;
    nlp_t *p = s->p;
    double *gr = malloc(sizeof(double) * n);
    nlp_con(p, x);
    unsigned k = 0;
    for (int i = p->n; i < p->nt; i++) {
        double v = nlp_row(p, i - p->n, x, gr);
        for (int side = 0; side < 2; side++) {
            double b = side ? p->u[i] : p->l[i], sg = side ? 1.0 : -1.0;
            if (s->kind ? (side || p->l[i] != p->u[i]) : (p->l[i] == p->u[i] || !isfinite(b))) continue;
            if (s->kind) sg = 1.0;
            res[k] = sg * (v - b);
            if (grad) for (unsigned j = 0; j < n; j++) grad[k * n + j] = sg * gr[j];
            k++;
        }
    }
    free(gr);
}

/* Multipliers from the active constraints: grad f = sum_i lambda_i grad r_i over the active rows (least
   squares by dgelsd); lambda >= 0 at a lower bound, <= 0 at an upper one. istate: 0 free, 1 lower, 2 upper,
   3 equal, -2 below the lower bound, -1 above the upper bound. r = (x, A x, c). Returns the stationarity
   residual max|grad f - sum lambda_i grad r_i| relative to 1 + max|grad f|. */
static double nlp_mult(nlp_t *p, const double *x, const double *g, double *r, int *istate, double *clamda, double ftol, double nftol)
{
    int n = p->n, na = 0, *ix = malloc(sizeof(int) * p->nt), rank;
    double *G = calloc((size_t)n * (p->nt + 1), sizeof(double)), *rhs = malloc(sizeof(double) * (p->nt + n)),
           *sv = malloc(sizeof(double) * (p->nt + n)), *gr = malloc(sizeof(double) * n);
    for (int i = 0; i < p->nt; i++) {
        r[i] = i < n ? x[i] : nlp_row(p, i - n, x, NULL);
        double tol = (i < n + p->nclin ? ftol : nftol) * (1.0 + fabs(r[i])), lo = p->l[i], up = p->u[i];
        istate[i] = lo == up ? 3 : r[i] <= lo + tol ? 1 : r[i] >= up - tol ? 2 : 0;
        if (r[i] < lo - tol) istate[i] = -2;
        if (r[i] > up + tol) istate[i] = -1;
        clamda[i] = 0.0;
        if (istate[i] <= 0) continue;
        if (i < n) { memset(gr, 0, sizeof(double) * n); gr[i] = 1.0; } else nlp_row(p, i - n, x, gr);
        for (int j = 0; j < n; j++) G[j + (size_t)na * n] = gr[j];
        ix[na++] = i;
    }
    if (na) {
        memcpy(rhs, g, sizeof(double) * n);
        LAPACKE_dgelsd(LAPACK_COL_MAJOR, n, na, 1, G, n, rhs, na > n ? na : n, sv, -1.0, &rank);
        for (int k = 0; k < na; k++) {
            int i = ix[k], s = istate[i];
            clamda[i] = (s == 1 && rhs[k] < 0) || (s == 2 && rhs[k] > 0) ? 0.0 : rhs[k];
        }
    }
    double gmax = 0.0, res = 0.0;
    memcpy(rhs, g, sizeof(double) * n);
    for (int k = 0; k < na; k++) {
        if (ix[k] < n) { memset(gr, 0, sizeof(double) * n); gr[ix[k]] = 1.0; } else nlp_row(p, ix[k] - n, x, gr);
        for (int j = 0; j < n; j++) rhs[j] -= clamda[ix[k]] * gr[j];
    }
    for (int j = 0; j < n; j++) { gmax = fmax(gmax, fabs(g[j])); res = fmax(res, fabs(rhs[j])); }
    free(ix); free(G); free(rhs); free(sv); free(gr);
    return res / (1.0 + gmax);
}

/* The Hessian of the Lagrangian f - lambda'c by forward differences of the gradients (H n by n,
   column-major), made symmetric. */
static void nlp_hess(nlp_t *p, const double *x, const double *g, const double *lam, double *H)
{
    int n = p->n;
    double *xs = malloc(sizeof(double) * n), *gs = malloc(sizeof(double) * n), *g0 = malloc(sizeof(double) * n), f;
    for (int pass = 0; pass < 2; pass++) {
        double *out = pass ? gs : g0;
        for (int j = -1; j < n; j++) {
            if (pass == 0 && j >= 0) break;
            memcpy(xs, x, sizeof(double) * n);
            double h = j >= 0 ? sqrt(DBL_EPSILON) * (1.0 + fabs(x[j])) : 0.0;
            if (j >= 0) xs[j] += h;
            p->fobj(p, xs, &f, out);
            if (p->ncnln) { p->have = 0; nlp_con(p, xs); }
            for (int i = 0; i < p->ncnln; i++)
                for (int k = 0; k < n; k++) out[k] -= lam[i] * p->Jc[i + (size_t)k * p->ncnln];
            if (j >= 0) for (int k = 0; k < n; k++) H[k + (size_t)j * n] = (gs[k] - g0[k]) / h;
        }
    }
    for (int i = 0; i < n; i++)
        for (int j = 0; j < i; j++) H[i + (size_t)j * n] = H[j + (size_t)i * n] = 0.5 * (H[i + (size_t)j * n] + H[j + (size_t)i * n]);
    p->fobj(p, x, &f, gs);   /* back to x: the callers' caches hold the solution's values */
    p->have = 0;
    nlp_con(p, x);
    free(xs); free(gs); free(g0);
}

/* Upper Cholesky factor R of H (column-major, n by n), with a shift when H is not positive definite. */
static void nlp_chol(int n, const double *H, double *R)
{
    double sh = 0.0, dmax = 0.0;
    for (int i = 0; i < n; i++) dmax = fmax(dmax, fabs(H[i + (size_t)i * n]));
    for (;;) {
        memcpy(R, H, sizeof(double) * n * n);
        for (int i = 0; i < n; i++) R[i + (size_t)i * n] += sh;
        if (!LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'U', n, R, n)) break;
        sh = sh ? 4.0 * sh : 1e-8 * (1.0 + dmax);
    }
    for (int j = 0; j < n; j++) for (int i = j + 1; i < n; i++) R[i + (size_t)j * n] = 0.0;
}

/* Verify Level >= 1: the gradient and the constraint Jacobian at x against central differences. Returns 0, 7 (objective
   gradient wrong) or 8 (Jacobian wrong). */
static int nlp_verify(nlp_t *p, double *x)
{
    int n = p->n, nn = p->ncnln, bad = 0;
    double f, fp, fm, *g = malloc(sizeof(double) * n), *gs = malloc(sizeof(double) * n), *J = malloc(sizeof(double) * (nn * n + 1)),
           *cp = malloc(sizeof(double) * (nn + 1)), *cm = malloc(sizeof(double) * (nn + 1)), *Js = malloc(sizeof(double) * (nn * n + 1));
    p->fobj(p, x, &f, g);
    if (nn) p->fcon(p, x, cm, J);
    for (int j = 0; j < n && !bad; j++) {
        double xj = x[j], h = cbrt(DBL_EPSILON) * (1.0 + fabs(xj));
        x[j] = xj + h; p->fobj(p, x, &fp, gs); if (nn) p->fcon(p, x, cp, Js);
        x[j] = xj - h; p->fobj(p, x, &fm, gs); if (nn) p->fcon(p, x, cm, Js);
        x[j] = xj;
        if (fabs((fp - fm) / (2 * h) - g[j]) > 1e-4 * (1.0 + fabs(g[j]) + fabs(f))) bad = 7;
        for (int i = 0; i < nn && !bad; i++)
            if (fabs((cp[i] - cm[i]) / (2 * h) - J[i + (size_t)j * nn]) > 1e-4 * (1.0 + fabs(J[i + (size_t)j * nn]) + fabs(cp[i]))) bad = 8;
    }
    free(g); free(gs); free(J); free(cp); free(cm); free(Js);
    return bad;
}

/* Runs the solver from x. Returns 0 optimal, 1 stopped by the user (p->mode), 2 linear constraints infeasible,
   3 nonlinear constraints infeasible, 4 iteration limit, 6 no further improvement, 7/8 objective gradient/constraint
   Jacobian found wrong (Verify Level). On exit f, g, r = (x, Ax, c),
   istate, clamda and H (the Lagrangian's Hessian, column-major, when H is given) at x. */
static int nlp_solve(nlp_t *p, double *x, double *f, double *g, double *r, int *istate, double *clamda, double *H,
                     double ftol, double nftol, double opttol)
{
    int n = p->n, st;
    p->xc = malloc(sizeof(double) * n); p->cc = malloc(sizeof(double) * (p->ncnln + 1));
    p->Jc = malloc(sizeof(double) * ((size_t)p->ncnln * n + 1));
    p->have = 0; p->iter = 0; p->stop = 0; p->mode = 0; p->nso = p->nsc = 1;
    p->opt = nlopt_create(NLOPT_LD_SLSQP, n);
    for (int j = 0; j < n; j++) x[j] = fmin(fmax(x[j], p->l[j]), p->u[j]);
    int bad = p->verify > 0 ? nlp_verify(p, x) : 0;
    nlopt_set_lower_bounds(p->opt, p->l);
    nlopt_set_upper_bounds(p->opt, p->u);
    nlopt_set_min_objective(p->opt, nl_obj, p);
    side_t si = { p, 0 }, se = { p, 1 };
    unsigned mi = nlp_count(p, 0), me = nlp_count(p, 1);
    double *tol = malloc(sizeof(double) * (mi + me + 1));
    for (unsigned k = 0; k < mi + me; k++) tol[k] = 0.1 * nftol;
    if (mi) nlopt_add_inequality_mconstraint(p->opt, mi, nl_cons, &si, tol);
    if (me) nlopt_add_equality_mconstraint(p->opt, me, nl_cons, &se, tol);
    nlopt_set_ftol_rel(p->opt, opttol);
    nlopt_set_xtol_rel(p->opt, opttol);
    nlopt_set_maxeval(p->opt, 20 * p->itlim + 100);
    double fx;
    nlopt_result res = bad ? NLOPT_SUCCESS : nlopt_optimize(p->opt, x, &fx);
    nlopt_destroy(p->opt);
    p->opt = NULL;
    free(tol);
    if (p->stop == 1 || p->stop == 2) st = 1;
    else {
        p->fobj(p, x, f, g);
        p->have = 0;
        nlp_con(p, x);
        double *lam = malloc(sizeof(double) * (p->nt + 1));
        double kkt = nlp_mult(p, x, g, r, istate, clamda, ftol, nftol);
        for (int i = 0; i < p->ncnln; i++) lam[i] = clamda[n + p->nclin + i];
        if (H) nlp_hess(p, x, g, lam, H);
        free(lam);
        int lin = 0, nonl = 0;
        for (int i = 0; i < p->nt; i++) if (istate[i] < 0) { if (i < n + p->nclin) lin = 1; else nonl = 1; }
        /* a stop that NLopt calls a failure (roundoff) still counts as optimal where the point is stationary */
        st = bad ? bad : p->stop == 3 || res == NLOPT_MAXEVAL_REACHED ? 4 : lin ? 2 : nonl ? 3 : res < 0 && kkt > sqrt(opttol) ? 6 : 0;
    }
    return st;
}

static void nlp_free(nlp_t *p) { free(p->xc); free(p->cc); free(p->Jc); free(p->l); free(p->u); }

/* Bounds for the solver: beyond the infinite bound size they are infinite. */
static void nlp_bounds(nlp_t *p, const double *bl, const double *bu, double big)
{
    p->l = malloc(sizeof(double) * p->nt); p->u = malloc(sizeof(double) * p->nt);
    for (int i = 0; i < p->nt; i++) {
        p->l[i] = bl[i] <= -big ? -HUGE_VAL : bl[i];
        p->u[i] = bu[i] >= big ? HUGE_VAL : bu[i];
    }
}

/* e04uc/e04us bound checks (ifail 9): equal and infinite (120/121/122), inconsistent (130/131/132). */
static int uc_check_bounds(int n, int nclin, int nt, const double *bl, const double *bu, double big, char *errbuf, int64_t len, int *ifail)
{
    for (int j = 0; j < nt; j++) {
        int kind = j < n ? 0 : j < n + nclin ? 1 : 2, k = j - (kind == 0 ? 0 : kind == 1 ? n : n + nclin) + 1;
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) { stub_err(errbuf, len, ifail, 9, 120 + kind, "%d %d %d %g %g", k, j + 1, j + 1, bl[j], big); return 1; }
        if (bl[j] > bu[j]) { stub_err(errbuf, len, ifail, 9, 130 + kind, "%d %d %g %d %g", k, j + 1, bl[j], j + 1, bu[j]); return 1; }
    }
    return 0;
}

static double opt_or(double v, double d) { return v > 0.0 ? v : d; }

/* The iteration limit: the option, or max(50, 3(n + nclin) + 10 ncnln). */
static int nlp_itlim(const int *iw, int n, int nclin, int ncnln)
{
    int d = 3 * (n + nclin) + 10 * ncnln;
    return iw[IW_ITLIM] > 0 ? iw[IW_ITLIM] : d > 50 ? d : 50;
}

static void nlp_report(print_rec_t pr, print_rech_t prh, int level, const char *name, int st, int iter, double f)
{
    char line[160];
    if (level < 1) return;
    snprintf(line, sizeof line, " Exit from %s after %d major iterations, exit code %d.", name, iter, st); stub_print(pr, prh, line);
    snprintf(line, sizeof line, " Final objective value = %.10g", f); stub_print(pr, prh, line);
}

/* e04uc/e04uf/e04us argument checks (ifail 9); m > 0 for e04us. */
static int uc_check(int N, int nc, int nn, int lda, int ldcj, int ldr, int m, int liwork, int lwork, char *errbuf, int64_t len, int *ifail)
{
    int ni = 3 * N + nc + 2 * nn, nw = !nn && !nc ? 20 * N : !nn ? 2 * N * N + 20 * N + 11 * nc
           : 2 * N * N + N * nc + 2 * N * nn + 20 * N + 11 * nc + 21 * nn;
    if (m) nw += m * (N + 3);
    if (N <= 0) stub_err(errbuf, len, ifail, 9, 2, "%d", N);
    else if (nc < 0) stub_err(errbuf, len, ifail, 9, 3, "%d", nc);
    else if (nn < 0) stub_err(errbuf, len, ifail, 9, 4, "%d", nn);
    else if (lda < (nc > 1 ? nc : 1)) stub_err(errbuf, len, ifail, 9, 5, "%d %d", lda, nc);
    else if (ldcj < (nn > 1 ? nn : 1)) stub_err(errbuf, len, ifail, 9, 6, "%d %d", ldcj, nn);
    else if (ldr < N) stub_err(errbuf, len, ifail, 9, 8, "%d %d", ldr, N);
    else if (liwork < ni || lwork < nw) stub_err(errbuf, len, ifail, 9, 9, "%d %d %d %d", liwork, lwork, ni, nw);
    else return 0;
    return 1;
}

/* e04uc and e04us share all but the objective: the checks, the run and the outputs. fvm is the objective's m (0: e04uc). */
static void uc_run(nlp_t *p, const char *name, print_rec_t pr, print_rech_t prh, int *sorder, int *lda, int *ldcj, int *ldr,
                   double *a, double *bl, double *bu, int *iter, int *istate, double *c, double *cjac, double *clamda,
                   double *objf, double *objgrd, double *r, double *x, int *liwork, int *lwork, int *iwsav, double *rwsav,
                   char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = p->n, nc = p->nclin, nn = p->ncnln, so = *sorder;
    double big = rwsav[RW_INF];
    *iter = 0; *objf = 0.0;
    if (uc_check(N, nc, nn, *lda, *ldcj, *ldr, p->m, *liwork, *lwork, errbuf, errbuf_len, ifail)) return;
    p->nt = N + nc + nn;
    if (uc_check_bounds(N, nc, p->nt, bl, bu, big, errbuf, errbuf_len, ifail)) return;
    for (int j = 0; iwsav[IW_WARM] && j < p->nt; j++)   /* a Warm Start's working set: 0 free, 1 lower, 2 upper, 3 equal */
        if (istate[j] < 0 || istate[j] > 3) { stub_err(errbuf, errbuf_len, ifail, 9, 14, "%d %d", j + 1, istate[j]); return; }
    double *A = malloc(sizeof(double) * (nc * N + 1)), *rr = malloc(sizeof(double) * p->nt), *H = malloc(sizeof(double) * N * N);
    for (int i = 0; i < nc; i++) for (int j = 0; j < N; j++) A[(size_t)i * N + j] = so == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
    p->A = A;
    opt_list(pr, prh, -1, iwsav, rwsav);
    p->itlim = nlp_itlim(iwsav, N, nc, nn);
    p->verify = iwsav[IW_VERIFY] ? iwsav[IW_VERIFY] - 10 : 0;
    nlp_bounds(p, bl, bu, big);
    double ftol = opt_or(rwsav[RW_FTOL], sqrt(DBL_EPSILON)), nftol = opt_or(rwsav[RW_NFTOL], pow(DBL_EPSILON, 0.33)),
           opttol = opt_or(rwsav[RW_OPT], pow(DBL_EPSILON, 0.8));
    int st = nlp_solve(p, x, objf, objgrd, rr, istate, clamda, H, ftol, nftol, opttol);
    *iter = p->iter;
    if (st != 1) {
        /* c: e04us (documented) the linear then the nonlinear constraint values; e04uc the nonlinear ones, as confun's c */
        memcpy(c, rr + N + (p->m ? 0 : nc), sizeof(double) * (nn + (p->m ? nc : 0)));
        for (int i = 0; i < nn; i++)
            for (int j = 0; j < N; j++) cjac[so == 2 ? (size_t)i * *ldcj + j : (size_t)j * *ldcj + i] = p->Jc[i + (size_t)j * nn];
        double *R = malloc(sizeof(double) * N * N);
        nlp_chol(N, H, R);
        for (int i = 0; i < N; i++) for (int j = 0; j < N; j++) r[so == 2 ? (size_t)i * *ldr + j : (size_t)j * *ldr + i] = R[i + (size_t)j * N];
        free(R);
    }
    nlp_report(pr, prh, iwsav[IW_PRINT], name, st, *iter, *objf);
    free(A); free(rr); free(H); nlp_free(p);
    if (st == 1) *ifail = p->mode;
    else if (st) stub_err(errbuf, errbuf_len, ifail, st == 8 ? 7 : st, 1, NULL);
    else *ifail = 0;
}

void E04UCFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, int *ncnln, int *lda, int *ldcj, int *ldr,
             double *a, double *bl, double *bu, void *confun, confh_t confnh, void *objfun, objfh_t objfnh, int *iter,
             int *istate, double *c, double *cjac, double *clamda, double *objf, double *objgrd, double *r, double *x,
             int *iwork, int *liwork, double *work, int *lwork, int *iuser, double *ruser, int *lwsav, int *iwsav,
             double *rwsav, char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    nlp_t p = { .n = *n, .nclin = *nclin, .ncnln = *ncnln, .fobj = obj_user, .fcon = con_user, .obj = objfun, .objh = objfnh,
                .con = confun, .conh = confnh, .iuser = iuser, .ruser = ruser };
    uc_run(&p, "E04UCF", pr, prh, sorder, lda, ldcj, ldr, a, bl, bu, iter, istate, c, cjac, clamda, objf, objgrd, r, x,
           liwork, lwork, iwsav, rwsav, errbuf, ifail, errbuf_len);
}

/* e04us: f and fjac are the subfunctions and their Jacobian at the solution (fjac m by n, leading dimension ldfj). */
void E04USFT(int *sorder, print_rec_t pr, print_rech_t prh, int *m, int *n, int *nclin, int *ncnln, int *lda, int *ldcj,
             int *ldfj, int *ldr, double *a, double *bl, double *bu, double *y, void *confun, confh_t confnh, void *objfun,
             lsqfh_t objfnh, int *iter, int *istate, double *c, double *cjac, double *f, double *fjac, double *clamda,
             double *objf, double *r, double *x, int *iwork, int *liwork, double *work, int *lwork, int *iuser,
             double *ruser, int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail,
             int64_t rname_len, int64_t errbuf_len)
{
    int M = *m, N = *n;
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 9, 1, "%d", M); return; }
    if (*ldfj < M) { stub_err(errbuf, errbuf_len, ifail, 9, 7, "%d %d", *ldfj, M); return; }
    double *g = malloc(sizeof(double) * (N > 0 ? N : 1)), *fv = malloc(sizeof(double) * M), *fj = calloc((size_t)M * (N > 0 ? N : 1), sizeof(double));
    nlp_t p = { .n = N, .nclin = *nclin, .ncnln = *ncnln, .fobj = obj_lsq, .fcon = con_user, .obj = objfun, .lsqh = objfnh,
                .con = confun, .conh = confnh, .iuser = iuser, .ruser = ruser, .m = M, .y = y, .fv = fv, .fj = fj };
    uc_run(&p, "E04USF", pr, prh, sorder, lda, ldcj, ldr, a, bl, bu, iter, istate, c, cjac, clamda, objf, g, r, x,
           liwork, lwork, iwsav, rwsav, errbuf, ifail, errbuf_len);
    if (*ifail == 0 || *ifail < 9) {
        memcpy(f, fv, sizeof(double) * M);
        for (int i = 0; i < M; i++) for (int j = 0; j < N; j++) fjac[*sorder == 2 ? (size_t)i * *ldfj + j : (size_t)j * *ldfj + i] = fj[i + (size_t)j * M];
    }
    free(g); free(fv); free(fj);
}

/* e04wd: as e04uc with e04wd's codes; ccon the nonlinear constraint values, h the Lagrangian's Hessian. */
void E04WDFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, int *ncnln, int *lda, int *ldcj, int *ldh,
             double *a, double *bl, double *bu, void *confun, confh_t confnh, void *objfun, objfh_t objfnh, int *majits,
             int *istate, double *ccon, double *cjac, double *clamda, double *objf, double *grad, double *h, double *x,
             int *iw, int *leniw, double *rw, int *lenrw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, nc = *nclin, nn = *ncnln, nt = N + nc + nn, so = *sorder;
    *majits = 0; *objf = 0.0;
    if (iw[IW_INIT] != OPT_MAGIC) { stub_err(errbuf, errbuf_len, ifail, 1, 1000, NULL); return; }
    if (*leniw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 10011, "%d", *leniw); return; }
    if (*lenrw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 10012, "%d", *lenrw); return; }
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 10031, "%d %d", N, 1); return; }
    if (nc < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 10032, "%d %d", nc, 0); return; }
    if (nn < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 10033, "%d %d", nn, 0); return; }
    if (*lda < nc) { stub_err(errbuf, errbuf_len, ifail, 2, 10041, "%d %d", *lda, nc); return; }
    if (*ldcj < nn) { stub_err(errbuf, errbuf_len, ifail, 2, 10042, "%d %d", *ldcj, nn); return; }
    if (*ldh < N) { stub_err(errbuf, errbuf_len, ifail, 2, 10043, "%d %d", *ldh, N); return; }
    double big = rw[RW_INF];
    for (int j = 0; j < nt; j++) {
        const char *what = j < N ? "variable" : j < N + nc ? "lincon" : "nlncon";
        int k = j < N ? j + 1 : j < N + nc ? j - N + 1 : j - N - nc + 1;
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) { stub_err(errbuf, errbuf_len, ifail, 2, 1007, "%s %d %g %g", what, k, bl[j], big); return; }
        if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 2, 1008, "%s %d %g %g", what, k, bl[j], bu[j]); return; }
    }
    double *A = malloc(sizeof(double) * (nc * N + 1)), *rr = malloc(sizeof(double) * nt), *H = malloc(sizeof(double) * N * N);
    for (int i = 0; i < nc; i++) for (int j = 0; j < N; j++) A[(size_t)i * N + j] = so == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
    nlp_t p = { .n = N, .nclin = nc, .ncnln = nn, .nt = nt, .A = A, .fobj = obj_user, .fcon = con_user, .obj = objfun,
                .objh = objfnh, .con = confun, .conh = confnh, .iuser = iuser, .ruser = ruser, .itlim = nlp_itlim(iw, N, nc, nn),
                .verify = iw[IW_VERIFY] ? iw[IW_VERIFY] - 10 : 0 };
    nlp_bounds(&p, bl, bu, big);
    opt_list(pr, prh, -1, iw, rw);
    int st = nlp_solve(&p, x, objf, grad, rr, istate, clamda, H, opt_or(rw[RW_FTOL], sqrt(DBL_EPSILON)),
                       opt_or(rw[RW_NFTOL], sqrt(DBL_EPSILON)), opt_or(rw[RW_OPT], pow(DBL_EPSILON, 0.8)));
    *majits = p.iter;
    if (st != 1) {
        memcpy(ccon, rr + N + nc, sizeof(double) * nn);
        for (int i = 0; i < nn; i++) for (int j = 0; j < N; j++) cjac[so == 2 ? (size_t)i * *ldcj + j : (size_t)j * *ldcj + i] = p.Jc[i + (size_t)j * nn];
        for (int i = 0; i < N; i++) for (int j = 0; j < N; j++) h[so == 2 ? (size_t)i * *ldh + j : (size_t)j * *ldh + i] = H[i + (size_t)j * N];
    }
    nlp_report(pr, prh, iw[IW_PRINT], "E04WDF", st, *majits, *objf);
    free(A); free(rr); free(H); nlp_free(&p);
    static const int fail[] = { 0, 10, 4, 4, 6, 0, 7, 8, 8 }, code[] = { 0, 72, 11, 13, 32, 0, 1, 51, 52 };
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 10, p.stop == 2 ? 72 : 71, NULL);
    else if (st) stub_err(errbuf, errbuf_len, ifail, fail[st], code[st], NULL);
    else *ifail = 0;
}

/* One SQP run for the multi-start solvers of e05.c: the objective through objh (m == 0) or the least-squares
   helper (m > 0, data y, subfunctions and Jacobian back in fv, fj); A nclin by n row-major; options in iw/rw.
   Outputs at the final point: f, g, c (ncnln), cjac (ncnln by n) and R (n by n, upper) column-major, clamda,
   istate, iter. Returns nlp_solve's status, with the user's mode in *mode when it stopped the run. */
int nlp_run1(int n, int nclin, int ncnln, const double *A, const double *bl, const double *bu, void *con, void *conh,
             void *obj, void *objh, int m, const double *y, int *iuser, double *ruser, const int *iw, const double *rw,
             double *x, double *f, double *g, double *c, double *cjac, double *R, double *clamda, int *istate, int *iter,
             double *fv, double *fj, int *mode)
{
    int nt = n + nclin + ncnln;
    nlp_t p = { .n = n, .nclin = nclin, .ncnln = ncnln, .nt = nt, .A = A, .fobj = m ? obj_lsq : obj_user, .fcon = con_user,
                .obj = obj, .objh = m ? NULL : (objfh_t)objh, .lsqh = m ? (lsqfh_t)objh : NULL, .con = con, .conh = (confh_t)conh,
                .iuser = iuser, .ruser = ruser, .m = m, .y = y, .fv = fv, .fj = fj, .itlim = nlp_itlim(iw, n, nclin, ncnln),
                .verify = iw[IW_VERIFY] ? iw[IW_VERIFY] - 10 : 0 };
    double *rr = malloc(sizeof(double) * nt), *H = malloc(sizeof(double) * n * n);
    nlp_bounds(&p, bl, bu, rw[RW_INF]);
    int st = nlp_solve(&p, x, f, g, rr, istate, clamda, H, opt_or(rw[RW_FTOL], sqrt(DBL_EPSILON)),
                       opt_or(rw[RW_NFTOL], pow(DBL_EPSILON, 0.33)), opt_or(rw[RW_OPT], pow(DBL_EPSILON, 0.8)));
    *iter = p.iter;
    *mode = p.mode;
    if (st != 1) {
        memcpy(c, rr + n + nclin, sizeof(double) * ncnln);
        memcpy(cjac, p.Jc, sizeof(double) * ncnln * n);
        nlp_chol(n, H, R);
    }
    free(rr); free(H); nlp_free(&p);
    return st;
}

/* ---- e04uf: e04uc by reverse communication. The SQP runs on a worker thread whose objective and constraint
   evaluations become requests to the caller: on return irevcm = 3 asks for objf and objgrd at x, irevcm = 6 for
   c and cjac (the rows with needc[i] > 0); the caller computes them and calls again with irevcm unchanged.
   irevcm = 0 on entry starts, on exit means finished (outputs and ifail set). The run's handle lives in iwork. ---- */
typedef struct {
    pthread_t th; pthread_mutex_t mu; pthread_cond_t cv;
    int n, nclin, ncnln, req, done, ifail, iter, *istate, *iw; /* req: 0 none, 3 objective, 6 constraints (from the worker) */
    int ans;                                                       /* the caller's answer is in */
    double *a, *bl, *bu, *x, *xq, fq, *gq, *cq, *Jq, objf, *g, *c, *cjac, *clamda, *r, *rw;
    char err[200];
} rc_t;

#define RC_MAX 64
#define RC_MAGIC 4047099
static rc_t *rc_tab[RC_MAX];
static pthread_mutex_t rc_mu = PTHREAD_MUTEX_INITIALIZER;

/* Worker side: post a request for the point x and wait for the answer. */
static void rc_ask(rc_t *s, int what, const double *x)
{
    pthread_mutex_lock(&s->mu);
    memcpy(s->xq, x, sizeof(double) * s->n);
    s->req = what; s->ans = 0;
    pthread_cond_broadcast(&s->cv);
    while (!s->ans) pthread_cond_wait(&s->cv, &s->mu);
    pthread_mutex_unlock(&s->mu);
}

static int rc_obj(nlp_t *p, const double *x, double *f, double *g)
{
    rc_t *s = p->ext;
    rc_ask(s, 3, x);
    *f = s->fq;
    memcpy(g, s->gq, sizeof(double) * p->n);
    return 0;
}

static int rc_con(nlp_t *p, const double *x, double *c, double *J)
{
    rc_t *s = p->ext;
    rc_ask(s, 6, x);
    memcpy(c, s->cq, sizeof(double) * p->ncnln);
    memcpy(J, s->Jq, sizeof(double) * p->ncnln * p->n);
    return 0;
}

static void *rc_main(void *arg)
{
    rc_t *s = arg;
    int so = 1, lda = s->nclin > 1 ? s->nclin : 1, ldcj = s->ncnln > 1 ? s->ncnln : 1, ldr = s->n, liw = 3 * s->n + s->nclin + 2 * s->ncnln,
        lw = 1 << 30;
    nlp_t p = { .n = s->n, .nclin = s->nclin, .ncnln = s->ncnln, .fobj = rc_obj, .fcon = rc_con, .ext = s };
    uc_run(&p, "E04UFF", NULL, NULL, &so, &lda, &ldcj, &ldr, s->a, s->bl, s->bu, &s->iter, s->istate, s->c, s->cjac,
           s->clamda, &s->objf, s->g, s->r, s->x, &liw, &lw, s->iw, s->rw, s->err, &s->ifail, sizeof s->err);
    pthread_mutex_lock(&s->mu);
    s->done = 1;
    pthread_cond_broadcast(&s->cv);
    pthread_mutex_unlock(&s->mu);
    return NULL;
}

void E04UFFT(int *sorder, print_rec_t pr, print_rech_t prh, int *irevcm, int *n, int *nclin, int *ncnln, int *lda, int *ldcj,
             int *ldr, double *a, double *bl, double *bu, int *iter, int *istate, double *c, double *cjac, double *clamda,
             double *objf, double *objgrd, double *r, double *x, int *needc, int *iwork, int *liwork, double *work, int *lwork,
             char *cwsav, int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail, int64_t cwsav_len,
             int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, nc = *nclin, nn = *ncnln, so = *sorder;
    rc_t *s = NULL;
    if (*irevcm < 0 || *irevcm > 6) { stub_err(errbuf, errbuf_len, ifail, 9, 15, "%d", *irevcm); *irevcm = 0; return; }
    if (*irevcm == 0) {
        if (uc_check(N, nc, nn, *lda, *ldcj, *ldr, 0, *liwork, *lwork, errbuf, errbuf_len, ifail)) { *irevcm = 0; return; }
        int id = -1;
        pthread_mutex_lock(&rc_mu);
        for (int k = 0; k < RC_MAX && id < 0; k++) if (!rc_tab[k]) id = k;
        if (id >= 0) rc_tab[id] = s = calloc(1, sizeof(rc_t));
        pthread_mutex_unlock(&rc_mu);
        if (!s) { *irevcm = 0; stub_err(errbuf, errbuf_len, ifail, 9, 9, "%d %d %d %d", *liwork, *lwork, *liwork + 1, *lwork); return; }
        iwork[0] = id; iwork[1] = RC_MAGIC;
        int nt = N + nc + nn;
        s->n = N; s->nclin = nc; s->ncnln = nn;
        s->a = malloc(sizeof(double) * (nc * N + 1));
        for (int i = 0; i < nc; i++) for (int j = 0; j < N; j++) s->a[(size_t)j * (nc > 1 ? nc : 1) + i] = so == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
        s->bl = malloc(sizeof(double) * nt); memcpy(s->bl, bl, sizeof(double) * nt);
        s->bu = malloc(sizeof(double) * nt); memcpy(s->bu, bu, sizeof(double) * nt);
        s->x = malloc(sizeof(double) * N); memcpy(s->x, x, sizeof(double) * N);
        s->xq = malloc(sizeof(double) * N); s->gq = malloc(sizeof(double) * N); s->g = malloc(sizeof(double) * N);
        s->cq = malloc(sizeof(double) * (nn + 1)); s->Jq = malloc(sizeof(double) * (nn * N + 1));
        s->c = malloc(sizeof(double) * (nn + 1)); s->cjac = malloc(sizeof(double) * (nn * N + 1));
        s->clamda = malloc(sizeof(double) * nt); s->istate = malloc(sizeof(int) * nt); s->r = malloc(sizeof(double) * N * N);
        memcpy(s->istate, istate, sizeof(int) * nt);   /* read by a Warm Start */
        s->iw = malloc(sizeof(int) * 8); memcpy(s->iw, iwsav, sizeof(int) * 8);   /* the options the run reads */
        s->rw = malloc(sizeof(double) * 4); memcpy(s->rw, rwsav, sizeof(double) * 4);
        pthread_mutex_init(&s->mu, NULL); pthread_cond_init(&s->cv, NULL);
        pthread_mutex_lock(&s->mu);
        pthread_create(&s->th, NULL, rc_main, s);
    } else {
        if (iwork[1] != RC_MAGIC || iwork[0] < 0 || iwork[0] >= RC_MAX || !(s = rc_tab[iwork[0]])) {
            stub_err(errbuf, errbuf_len, ifail, 9, 15, "%d", *irevcm); *irevcm = 0; return;
        }
        pthread_mutex_lock(&s->mu);
        if (s->req == 3) { s->fq = *objf; memcpy(s->gq, objgrd, sizeof(double) * N); }
        else for (int i = 0; i < nn; i++) {
            s->cq[i] = c[i];
            for (int j = 0; j < N; j++) s->Jq[i + (size_t)j * nn] = cjac[so == 2 ? (size_t)i * *ldcj + j : (size_t)j * *ldcj + i];
        }
        s->req = 0; s->ans = 1;
        pthread_cond_broadcast(&s->cv);
    }
    while (!s->req && !s->done) pthread_cond_wait(&s->cv, &s->mu);
    if (!s->done) {   /* a request: the point and what is wanted */
        memcpy(x, s->xq, sizeof(double) * N);
        *irevcm = s->req;
        if (s->req == 6) for (int i = 0; i < nn; i++) needc[i] = 1;
        pthread_mutex_unlock(&s->mu);
        *ifail = 0;
        return;
    }
    pthread_mutex_unlock(&s->mu);
    pthread_join(s->th, NULL);
    int nt = N + nc + nn;
    *irevcm = 0;
    *iter = s->iter; *objf = s->objf;
    if (s->ifail != 9) {
        memcpy(x, s->x, sizeof(double) * N); memcpy(objgrd, s->g, sizeof(double) * N);
        memcpy(istate, s->istate, sizeof(int) * nt); memcpy(clamda, s->clamda, sizeof(double) * nt);
        memcpy(c, s->c, sizeof(double) * nn);
        for (int i = 0; i < nn; i++) for (int j = 0; j < N; j++) cjac[so == 2 ? (size_t)i * *ldcj + j : (size_t)j * *ldcj + i] = s->cjac[i + (size_t)j * nn];
        for (int i = 0; i < N; i++) for (int j = 0; j < N; j++) r[so == 2 ? (size_t)i * *ldr + j : (size_t)j * *ldr + i] = s->r[i + (size_t)j * N];
    }
    *ifail = s->ifail;
    if (s->ifail) { memset(errbuf, 0, errbuf_len); memcpy(errbuf, s->err, errbuf_len < 200 ? errbuf_len : 200); }
    nlp_report(pr, prh, s->iw[IW_PRINT], "E04UFF", s->ifail, s->iter, s->objf);
    pthread_mutex_lock(&rc_mu);
    rc_tab[iwork[0]] = NULL;
    pthread_mutex_unlock(&rc_mu);
    pthread_mutex_destroy(&s->mu); pthread_cond_destroy(&s->cv);
    free(s->a); free(s->bl); free(s->bu); free(s->x); free(s->xq); free(s->gq); free(s->g); free(s->cq); free(s->Jq);
    free(s->c); free(s->cjac); free(s->clamda); free(s->istate); free(s->r); free(s->iw); free(s->rw); free(s);
}

/* ---- e04ug: the sparse problem densified onto the same core. Rows 1..ncnln of A are the nonlinear constraints
   F(x_1..x_njnln) + (the linear part in the other columns); their entries in columns 1..njnln mark the Jacobian's
   nonzeros, in the order confun returns them in fjac. The objective is F(x_1..x_nonln) + row iobj of A (iobj > 0,
   a free row). xs = (x, row values); the core sees the linear rows first, so states and multipliers are permuted. ---- */
typedef void (*ugconh_t)(void *f, int *mode, int *ncnln, int *njnln, int *nnzjac, double *x, double *fv, double *fjac,
                         int *nstate, int *iuser, double *ruser);
typedef void (*ugobjh_t)(void *f, int *mode, int *nonln, double *x, double *objf, double *g, int *nstate, int *iuser, double *ruser);
typedef struct { const double *D; int m, njnln, nonln, iobj, nnzjac, *jr, *jc; ugconh_t conh; ugobjh_t objh; double *fj; } ug_t;

static int obj_ug(nlp_t *p, const double *x, double *f, double *g)
{
    ug_t *u = p->ext;
    int mode = 2, n = p->n;
    *f = 0.0;
    memset(g, 0, sizeof(double) * n);
    if (u->nonln > 0) { u->objh(p->obj, &mode, &u->nonln, (double *)x, f, g, &p->nso, p->iuser, p->ruser); p->nso = 0; }
    if (u->iobj > 0) for (int j = 0; j < n; j++) { *f += u->D[(size_t)(u->iobj - 1) * n + j] * x[j]; g[j] += u->D[(size_t)(u->iobj - 1) * n + j]; }
    return mode;
}

static int con_ug(nlp_t *p, const double *x, double *c, double *J)
{
    ug_t *u = p->ext;
    int mode = 2, n = p->n, nn = p->ncnln;
    u->conh(p->con, &mode, &p->ncnln, &u->njnln, &u->nnzjac, (double *)x, c, u->fj, &p->nsc, p->iuser, p->ruser);
    p->nsc = 0;
    for (int i = 0; i < nn; i++)
        for (int j = 0; j < n; j++) {
            J[i + (size_t)j * nn] = j < u->njnln ? 0.0 : u->D[(size_t)i * n + j];
            if (j >= u->njnln) c[i] += u->D[(size_t)i * n + j] * x[j];
        }
    for (int k = 0; k < u->nnzjac; k++) J[u->jr[k] + (size_t)u->jc[k] * nn] = u->fj[k];
    return mode;
}

void E04UGFT(print_rec_t pr, print_rech_t prh, void *confun, ugconh_t confnh, void *objfun, ugobjh_t objfnh, int *n, int *m,
             int *ncnln, int *nonln, int *njnln, int *iobj, int *nnz, double *a, int *ha, int *ka, double *bl, double *bu,
             char *start, int *nname, char *names, int *ns, double *xs, int *istate, double *clamda, int *miniz, int *minz,
             int *ninf, double *sinf, double *obj, int *iz, int *leniz, double *z, int *lenz, int *iuser, double *ruser,
             int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail, int64_t start_len,
             int64_t names_len, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, M = *m, nn = *ncnln, nt = N + M, io = *iobj;
    double big = rwsav[RW_INF];
    *miniz = nt > 500 ? nt : 500; *minz = 500; *ninf = 0; *sinf = 0.0; *obj = 0.0;
#define UGERR(...) do { stub_err(errbuf, errbuf_len, ifail, 7, __VA_ARGS__); return; } while (0)
    if (*start != 'C' && *start != 'W') UGERR(1, "%c", *start);
    if (N < 1) UGERR(2, "%d", N);
    if (M < 1) UGERR(3, "%d", M);
    if (*nnz < 1 || *nnz > N * M) UGERR(4, "%d %d %d", *nnz, N, M);
    if (nn < 0 || nn > M) UGERR(5, "%d %d", nn, M);
    if (*nonln < 0 || *nonln > N) UGERR(6, "%d %d", *nonln, N);
    if (!nn && *njnln) UGERR(7, "%d", *njnln);
    if (nn && (*njnln < 1 || *njnln > N)) UGERR(8, "%d %d %d", *njnln, N, nn);
    if (io < -1) UGERR(9, "%d", io);
    if (io > 0 && (io <= nn || io > M)) UGERR(10, "%d %d %d", io, nn, M);
    if (*nname != 1 && *nname != nt) UGERR(11, "%d %d %d", *nname, N, M);
    if (*leniz < *miniz) UGERR(12, "%d %d %d", *leniz, N, M);
    if (*lenz < 500) UGERR(13, "%d", *lenz);
    for (int k = 0; k < *nnz; k++) if (ha[k] < 1 || ha[k] > M) UGERR(14, "%d %d %d", M, k + 1, ha[k]);
    if (ka[0] != 1) UGERR(15, "%d", ka[0]);
    if (ka[N] != *nnz + 1) UGERR(16, "%d %d %d", N + 1, ka[N], *nnz + 1);
    for (int j = 0; j < N; j++) {
        if (ka[j] < 1) UGERR(17, "%d %d", j + 1, ka[j]);
        if (ka[j + 1] < ka[j] || ka[j + 1] - ka[j] > M) UGERR(18, "%d %d %d %d", M, ka[j + 1], ka[j], j + 1);
        for (int k = ka[j] - 1; k < ka[j + 1] - 1; k++)
            for (int q = ka[j] - 1; q < k; q++) if (ha[q] == ha[k]) UGERR(19, "%d %d", ha[k], j + 1);
    }
    for (int i = 0; *start == 'C' && i < nt; i++) {
        if (istate[i] < 0) UGERR(20, "%d %d", i + 1, istate[i]);
        if (istate[i] > 5) UGERR(21, "%d %d", i + 1, istate[i]);
    }
    for (int i = 0; *start == 'W' && i < nt; i++) {
        if (istate[i] < 0) UGERR(22, "%d %d", i + 1, istate[i]);
        if (istate[i] > 3) UGERR(23, "%d %d", i + 1, istate[i]);
    }
    if (io > 0 && bl[N + io - 1] > -big) UGERR(24, "%d %d %g %g", N, io, bl[N + io - 1], big);
    if (io > 0 && bu[N + io - 1] < big) UGERR(25, "%d %d %g %g", N, io, bu[N + io - 1], big);
    for (int j = 0; j < nt; j++) {
        char lab[32];
        sp_label(lab, N, j, names, *nname, names_len);
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) UGERR(26, "%s %d %d %g %g", lab, j + 1, j + 1, bl[j], big);
        if (bl[j] > bu[j]) UGERR(27, "%s %d %g %d %g", lab, j + 1, bl[j], j + 1, bu[j]);
    }
#undef UGERR
    /* dense A (m by n, row-major); the Jacobian's entries in order; bounds in the core's row order */
    int nl = M - nn, nnzjac = 0, *jr = malloc(sizeof(int) * (*nnz)), *jc = malloc(sizeof(int) * (*nnz)), *perm = malloc(sizeof(int) * nt);
    double *D = calloc((size_t)M * N, sizeof(double)), *l = malloc(sizeof(double) * nt), *u = malloc(sizeof(double) * nt),
           *r = malloc(sizeof(double) * nt), *H = malloc(sizeof(double) * N * N), *g = malloc(sizeof(double) * N),
           *cl = malloc(sizeof(double) * nt), *fj = malloc(sizeof(double) * (*nnz));
    int *is = malloc(sizeof(int) * nt);
    for (int j = 0; j < N; j++)
        for (int k = ka[j] - 1; k < ka[j + 1] - 1; k++) {
            D[(size_t)(ha[k] - 1) * N + j] = a[k];
            if (ha[k] <= nn && j < *njnln) { jr[nnzjac] = ha[k] - 1; jc[nnzjac++] = j; }
        }
    for (int i = 0; i < nt; i++) perm[i] = i < N ? i : i < N + nl ? i + nn : i - nl;   /* core index -> e04ug index */
    for (int i = 0; i < nt; i++) { l[i] = bl[perm[i]]; u[i] = bu[perm[i]]; }
    for (int i = N; i < N + nl; i++) if (perm[i] == N + io - 1) { l[i] = -big; u[i] = big; }
    ug_t ug = { D, M, *njnln, *nonln, io, nnzjac, jr, jc, confnh, objfnh, fj };
    nlp_t p = { .n = N, .nclin = nl, .ncnln = nn, .nt = nt, .A = D + (size_t)nn * N, .fobj = obj_ug, .fcon = con_ug,
                .obj = objfun, .con = confun, .iuser = iuser, .ruser = ruser, .ext = &ug, .itlim = nlp_itlim(iwsav, N, nl, nn),
                .verify = iwsav[IW_VERIFY] ? iwsav[IW_VERIFY] - 10 : 0 };
    nlp_bounds(&p, l, u, big);
    opt_list(pr, prh, -1, iwsav, rwsav);
    double f;
    int st = nlp_solve(&p, xs, &f, g, r, is, cl, H, opt_or(rwsav[RW_FTOL], sqrt(DBL_EPSILON)),
                       opt_or(rwsav[RW_NFTOL], sqrt(DBL_EPSILON)), opt_or(rwsav[RW_OPT], pow(DBL_EPSILON, 0.8)));
    if (st != 1) {
        for (int i = 0; i < nt; i++) { xs[perm[i]] = r[i]; istate[perm[i]] = is[i]; clamda[perm[i]] = cl[i]; }
        int fr = 0;
        for (int i = 0; i < nt; i++) {
            if (!is[i]) fr++;
            double v = fmax(p.l[i] - r[i], r[i] - p.u[i]);
            if (v > sqrt(DBL_EPSILON) * (1.0 + fabs(r[i]))) { (*ninf)++; *sinf += v; }
        }
        *ns = fr > M ? fr - M : 0;
        *obj = f;
        for (int i = 0; i < nt && i < *leniz; i++) iz[i] = is[i];
    }
    nlp_report(pr, prh, iwsav[IW_PRINT], "E04UGF", st, p.iter, *obj);
    free(jr); free(jc); free(perm); free(D); free(l); free(u); free(r); free(H); free(g); free(cl); free(fj); free(is); nlp_free(&p);
    static const int fail[] = { 0, -1, 1, 1, 4, 0, 10, 8, 9 }, code[] = { 0, 1, 3, 2, 1, 0, 1, 1, 1 };
    if (st) stub_err(errbuf, errbuf_len, ifail, fail[st], code[st], NULL); else *ifail = 0;
}
