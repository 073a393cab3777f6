/* Stand-in for the native library's E04 least-squares, derivative-check and bound-constrained routines. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <gsl/gsl_blas.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_multifit_nlinear.h>
#include <lapacke.h>
#include <nlopt.h>

/* The wrappers' helper delegates, called with the user's delegate first. Jacobians travel m by n,
   column-major with leading dimension ldfjac; b is the packed lower triangle, row by row, of
   sum_i f_i * Hessian(f_i). */
typedef void (*lsfn2h_t)(void *f, int *m, int *n, double *xc, double *fvec, double *fjac, int *ldfjac,
                         int *iuser, double *ruser);
typedef void (*lshs2h_t)(void *f, int *m, int *n, double *fvec, double *xc, double *b, int *lb,
                         int *iuser, double *ruser);
typedef void (*lsqfnh_t)(void *f, int *iflag, int *m, int *n, double *xc, double *fvec, double *fjac,
                         int *ldfjac, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser);
typedef void (*lsqhsh_t)(void *f, int *iflag, int *m, int *n, double *fvec, double *xc, double *b, int *lb,
                         int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser);
typedef void (*lsqmnh_t)(void *f, int *m, int *n, double *xc, double *fvec, double *fjac, int *ldfjac,
                         double *s, int *igrade, int *niter, int *nf, int *iw, int *liw, double *w, int *lw,
                         int *iuser, double *ruser);
typedef void (*hcfunh_t)(void *f, int *iflag, int *n, double *xc, double *fc, double *gc, int *iw, int *liw,
                         double *w, int *lw, int *iuser, double *ruser);
/* e04hd's funct helper takes iw by value. */
typedef void (*hdfunh_t)(void *f, int *iflag, int *n, double *xc, double *fc, double *gc, int iw, int *liw,
                         double *w, int *lw, int *iuser, double *ruser);
typedef void (*hdhh_t)(void *h, int *iflag, int *n, double *xc, double *fhesl, int *lh, double *fhesd,
                       int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser);
typedef void (*jcobjh_t)(void *f, int *n, double *x, double *fx, int *iuser, double *ruser, int *inform);
typedef void (*jcmonh_t)(void *f, int *n, int *nf, double *x, double *fx, double *rho, int *iuser,
                         double *ruser, int *inform);
typedef void (*jyfunh_t)(void *f, int *n, double *xc, double *fc, int *iuser, double *ruser);

#define EPS DBL_EPSILON

/* One least-squares problem as the solvers see it: residuals and Jacobian (ld m) from one call, the
   second-derivative term where the routine has one, the monitor where it has one. */
typedef struct {
    int m, n, nf, iflag;
    void *fun, *hes, *mon; lsfn2h_t fn2; lshs2h_t hs2; lsqfnh_t fnh; lsqhsh_t hsh; lsqmnh_t mnh;
    int iprint, *iw, *liw, *lw; double *w; int *iuser; double *ruser;
} lsq_t;

static void lsq_eval(lsq_t *p, const double *x, double *f, double *J)
{
    int ld = p->m, fl = 2;
    p->nf++;
    if (p->fn2) p->fn2(p->fun, &p->m, &p->n, (double *)x, f, J, &ld, p->iuser, p->ruser);
    else p->fnh(p->fun, &fl, &p->m, &p->n, (double *)x, f, J, &ld, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
    if (fl < 0) p->iflag = fl;
}

static void lsq_hes(lsq_t *p, const double *x, const double *f, double *b)
{
    int lb = p->n * (p->n + 1) / 2, fl = 2;
    memset(b, 0, sizeof(double) * lb);
    if (p->hs2) p->hs2(p->hes, &p->m, &p->n, (double *)f, (double *)x, b, &lb, p->iuser, p->ruser);
    else p->hsh(p->hes, &fl, &p->m, &p->n, (double *)f, (double *)x, b, &lb, p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
    if (fl < 0) p->iflag = fl;
}

static double dot(int n, const double *a, const double *b)
{
    double s = 0.0;
    for (int i = 0; i < n; i++) s += a[i] * b[i];
    return s;
}

/* g = J'f, J m by n column-major. */
static void jtf(int m, int n, const double *J, const double *f, double *g)
{
    for (int j = 0; j < n; j++) g[j] = dot(m, J + (size_t)j * m, f);
}

/* Singular values s of J (and V, column-major with leading dimension ldv, when v is given); returns the
   grade, the number of singular values above sqrt(eps) times the largest. */
static int lsq_svd(int m, int n, const double *J, double *s, double *v, int ldv)
{
    double *a = malloc(sizeof(double) * m * n), *vt = malloc(sizeof(double) * n * n), *sup = malloc(sizeof(double) * (n + 1));
    memcpy(a, J, sizeof(double) * m * n);
    LAPACKE_dgesvd(LAPACK_COL_MAJOR, 'N', v ? 'A' : 'N', m, n, a, m, s, NULL, 1, vt, n, sup);
    if (v)
        for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++) v[i + (size_t)j * ldv] = vt[j + (size_t)i * n];
    int grade = 0;
    for (int j = 0; j < n; j++) if (s[j] > sqrt(EPS) * s[0]) grade++;
    free(a); free(vt); free(sup);
    return grade;
}

static void lsq_monitor(lsq_t *p, const double *x, const double *f, const double *J, int niter)
{
    int ld = p->m, nf = p->nf;
    double *s = malloc(sizeof(double) * p->n);
    int grade = lsq_svd(p->m, p->n, J, s, NULL, 0);
    p->mnh(p->mon, &p->m, &p->n, (double *)x, (double *)f, (double *)J, &ld, s, &grade, &niter, &nf,
           p->iw, p->liw, p->w, p->lw, p->iuser, p->ruser);
    free(s);
}

/* Modified Newton on F = f'f with the Hessian 2(J'J + B) (B from the user's second derivatives):
   each step solves (J'J + B + mu I) p = -J'f by Cholesky, mu raised until the step lowers F; a step
   is capped at stepmx. Stops when an accepted step is below xtol (1 + |x|), or when no lower point
   can be found and the trial step is already that small. Returns 0, 2 (maxcal calls), 3 (no lower
   point) or -1 (iflag set negative); x, f, J hold the best point. */
static int lsq_newton(lsq_t *p, double *x, double *f, double *J, int maxcal, double xtol, double stepmx, int *niter)
{
    int m = p->m, n = p->n, st = 3;
    size_t mn = (size_t)m * n;
    double *g = malloc(sizeof(double) * n), *H = malloc(sizeof(double) * n * n), *K = malloc(sizeof(double) * n * n),
           *b = malloc(sizeof(double) * (n * (n + 1) / 2 + 1)), *dx = malloc(sizeof(double) * n),
           *xn = malloc(sizeof(double) * n), *fn = malloc(sizeof(double) * m), *Jn = malloc(sizeof(double) * mn);
    double mu = 0.0;
    int shown = -1;   /* the last iteration the monitor saw */
    *niter = 0;
    lsq_eval(p, x, f, J);
    if (p->iflag < 0) { st = -1; goto done; }
    double F = dot(m, f, f);
    for (;;) {
        if (p->mnh && p->iprint > 0 && *niter % p->iprint == 0) lsq_monitor(p, x, f, J, shown = *niter);
        jtf(m, n, J, f, g);
        double diag = 0.0;
        for (int i = 0; i < n; i++) {
            for (int j = 0; j < n; j++) H[i + j * n] = dot(m, J + (size_t)i * m, J + (size_t)j * m);
            if (H[i + i * n] > diag) diag = H[i + i * n];
        }
        double gn = 0.0;
        for (int j = 0; j < n; j++) if (fabs(g[j]) > gn) gn = fabs(g[j]);
        if (gn <= EPS * (1.0 + sqrt(F * diag))) { st = 0; break; }
        lsq_hes(p, x, f, b);
        if (p->iflag < 0) { st = -1; break; }
        for (int i = 0, k = 0; i < n; i++)
            for (int j = 0; j <= i; j++, k++) { H[i + j * n] += b[k]; if (j != i) H[j + i * n] += b[k]; }
        double xnorm = sqrt(dot(n, x, x)), pn;
        for (;;) {
            memcpy(K, H, sizeof(double) * n * n);
            for (int i = 0; i < n; i++) K[i + i * n] += mu;
            if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', n, K, n) != 0) {
                mu = mu > 0 ? 4 * mu : 1e-8 * (1.0 + diag);
                if (mu > 1e20 * (1.0 + diag)) goto done;
                continue;
            }
            for (int j = 0; j < n; j++) dx[j] = -g[j];
            LAPACKE_dpotrs(LAPACK_COL_MAJOR, 'L', n, 1, K, n, dx, n);
            pn = sqrt(dot(n, dx, dx));
            if (pn > stepmx * (1.0 + xnorm)) { for (int j = 0; j < n; j++) dx[j] *= stepmx * (1.0 + xnorm) / pn; pn = stepmx * (1.0 + xnorm); }
            for (int j = 0; j < n; j++) xn[j] = x[j] + dx[j];
            lsq_eval(p, xn, fn, Jn);
            if (p->iflag < 0) { st = -1; goto done; }
            double Fn = dot(m, fn, fn);
            if (Fn < F) { F = Fn; mu = mu > 1e-12 * (1.0 + diag) ? mu / 4 : 0.0; break; }
            if (pn <= xtol * (1.0 + xnorm)) { st = 0; goto done; }
            if (p->nf >= maxcal) { st = 2; goto done; }
            mu = mu > 0 ? 4 * mu : 1e-6 * (1.0 + diag);
            if (mu > 1e20 * (1.0 + diag)) goto done;
        }
        memcpy(x, xn, sizeof(double) * n); memcpy(f, fn, sizeof(double) * m); memcpy(J, Jn, sizeof(double) * mn);
        (*niter)++;
        if (pn <= xtol * (1.0 + xnorm)) { st = 0; break; }
        if (p->nf >= maxcal) { st = 2; break; }
    }
done:
    if (p->mnh && p->iprint > 0 && st >= 0 && shown != *niter) lsq_monitor(p, x, f, J, *niter);
    free(g); free(H); free(K); free(b); free(dx); free(xn); free(fn); free(Jn);
    return st;
}

/* e04gz: GSL's trust-region Levenberg-Marquardt, residuals and Jacobian from one user call (kept for
   the df request at the same point). */
typedef struct { lsq_t *p; double *x, *f, *J; int have; } gz_ctx;

static void gz_at(gz_ctx *c, const gsl_vector *x)
{
    int same = c->have;
    for (int j = 0; j < c->p->n; j++) {
        if (c->x[j] != gsl_vector_get(x, j)) same = 0;
        c->x[j] = gsl_vector_get(x, j);
    }
    if (!same) lsq_eval(c->p, c->x, c->f, c->J);
    c->have = 1;
}

static int gz_f(const gsl_vector *x, void *params, gsl_vector *f)
{
    gz_ctx *c = params;
    c->have = 0;
    gz_at(c, x);
    for (int i = 0; i < c->p->m; i++) gsl_vector_set(f, i, c->f[i]);
    return GSL_SUCCESS;
}

static int gz_df(const gsl_vector *x, void *params, gsl_matrix *J)
{
    gz_ctx *c = params;
    gz_at(c, x);
    for (int i = 0; i < c->p->m; i++)
        for (int j = 0; j < c->p->n; j++) gsl_matrix_set(J, i, j, c->J[i + (size_t)j * c->p->m]);
    return GSL_SUCCESS;
}

/* Checks shared by e04gz and e04hy (the same codes): n, m and the workspace. */
static int lsq_easy_check(int m, int n, int lw, char *errbuf, int64_t len, int *ifail)
{
    if (n < 1) { stub_err(errbuf, len, ifail, 1, 99999, "%d", n); return 1; }
    if (m < n) { stub_err(errbuf, len, ifail, 1, 99998, "%d %d", m, n); return 1; }
    if (n == 1 && lw < 11 + 5 * m) { stub_err(errbuf, len, ifail, 1, 99996, "%d %d", lw, 11 + 5 * m); return 1; }
    int need = 8 * n + 2 * n * n + 2 * m * n + 3 * m;
    if (n > 1 && lw < need) { stub_err(errbuf, len, ifail, 1, 99997, "%d %d", lw, need); return 1; }
    return 0;
}

static void lsq_easy_exit(int st, char *errbuf, int64_t len, int *ifail)
{
    if (st == 2) stub_err(errbuf, len, ifail, 2, 99995, NULL);
    else if (st == 3) stub_err(errbuf, len, ifail, 3, 99994, NULL);
    else *ifail = 0;
}

void E04GZFT(int *sorder, int *m, int *n, void *lsfun2, lsfn2h_t lsfn2h, double *x, double *fsumsq, double *w,
             int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (lsq_easy_check(*m, *n, *lw, errbuf, errbuf_len, ifail)) return;
    lsq_t p = { .m = *m, .n = *n, .fun = lsfun2, .fn2 = lsfn2h, .iuser = iuser, .ruser = ruser };
    gz_ctx c = { &p, malloc(sizeof(double) * *n), malloc(sizeof(double) * *m), malloc(sizeof(double) * *m * *n), 0 };
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_multifit_nlinear_fdf fdf = { .f = gz_f, .df = gz_df, .fvv = NULL, .n = *m, .p = *n, .params = &c };
    gsl_multifit_nlinear_parameters par = gsl_multifit_nlinear_default_parameters();
    gsl_multifit_nlinear_workspace *ws = gsl_multifit_nlinear_alloc(gsl_multifit_nlinear_trust, &par, *m, *n);
    gsl_vector_view xv = gsl_vector_view_array(x, *n);
    gsl_multifit_nlinear_init(&xv.vector, &fdf, ws);
    int st = 3, info;
    for (;;) {
        int s = gsl_multifit_nlinear_iterate(ws);
        if (gsl_multifit_nlinear_test(1e-12, 1e-14, 0.0, &info, ws) == GSL_SUCCESS) { st = 0; break; }
        if (s != GSL_SUCCESS) {
            /* No further progress: a stationary point if the gradient is at rounding level. */
            double gmax = 0.0, F = 0.0;
            gsl_vector *gv = gsl_vector_alloc(*n);
            gsl_blas_dgemv(CblasTrans, 1.0, gsl_multifit_nlinear_jac(ws), gsl_multifit_nlinear_residual(ws), 0.0, gv);
            gsl_blas_ddot(gsl_multifit_nlinear_residual(ws), gsl_multifit_nlinear_residual(ws), &F);
            for (int j = 0; j < *n; j++) if (fabs(gsl_vector_get(gv, j)) > gmax) gmax = fabs(gsl_vector_get(gv, j));
            gsl_vector_free(gv);
            st = gmax <= sqrt(EPS) * (1.0 + F) ? 0 : 3;
            break;
        }
        if (p.nf >= 50 * *n) { st = 2; break; }
    }
    for (int j = 0; j < *n; j++) x[j] = gsl_vector_get(gsl_multifit_nlinear_position(ws), j);
    gsl_blas_ddot(gsl_multifit_nlinear_residual(ws), gsl_multifit_nlinear_residual(ws), fsumsq);
    gsl_multifit_nlinear_free(ws);
    gsl_set_error_handler(old);
    free(c.x); free(c.f); free(c.J);
    lsq_easy_exit(st, errbuf, errbuf_len, ifail);
}

void E04HYFT(int *sorder, int *m, int *n, void *lsfun2, lsfn2h_t lsfn2h, void *lshes2, lshs2h_t lshs2h, double *x,
             double *fsumsq, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (lsq_easy_check(*m, *n, *lw, errbuf, errbuf_len, ifail)) return;
    lsq_t p = { .m = *m, .n = *n, .fun = lsfun2, .fn2 = lsfn2h, .hes = lshes2, .hs2 = lshs2h, .iuser = iuser, .ruser = ruser };
    double *f = malloc(sizeof(double) * *m), *J = malloc(sizeof(double) * *m * *n);
    int niter, st = lsq_newton(&p, x, f, J, 50 * *n, 10.0 * sqrt(EPS), 1e5, &niter);
    *fsumsq = dot(*m, f, f);
    free(f); free(J);
    lsq_easy_exit(st, errbuf, errbuf_len, ifail);
}

/* Element (i, j) of a matrix in the wrapper's storage: sorder 1 column-major (the transposed copies), 2 row-major. */
#define AT(a, so, ld, i, j) (*((so) == 2 ? &(a)[(size_t)(i) * (ld) + (j)] : &(a)[(size_t)(j) * (ld) + (i)]))

void E04HEFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, void *lsqhes, lsqhsh_t lsqhsh, void *lsqmon,
             lsqmnh_t lsqmnh, int *iprint, int *maxcal, double *eta, double *xtol, double *stepmx, double *x,
             double *fsumsq, double *fvec, double *fjac, int *ldfjac, double *s, double *v, int *ldv, int *niter,
             int *nf, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int M = *m, N = *n, need = N == 1 ? 9 + 3 * M : 7 * N + M * N + 2 * M + N * N;
    *niter = *nf = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", M, N); return; }
    if (*maxcal < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", *maxcal); return; }
    if (*eta < 0.0 || *eta >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%g", *eta); return; }
    if (*xtol < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%g", *xtol); return; }
    if (*stepmx < *xtol) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%g %g", *stepmx, *xtol); return; }
    if (*ldfjac < M) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldfjac, M); return; }
    if (*ldv < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", *ldv, N); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99900, "%d", *liw); return; }
    if (*lw < need) { stub_err(errbuf, errbuf_len, ifail, 1, N == 1 ? 99989 : 99990, "%d %d", *lw, need); return; }
    lsq_t p = { .m = M, .n = N, .fun = lsqfun, .fnh = lsqfnh, .hes = lsqhes, .hsh = lsqhsh, .mon = lsqmon,
                .mnh = lsqmnh, .iprint = *iprint, .iw = iw, .liw = liw, .w = w, .lw = lw, .iuser = iuser, .ruser = ruser };
    double *J = malloc(sizeof(double) * M * N), *vv = malloc(sizeof(double) * N * N);
    int st = lsq_newton(&p, x, fvec, J, *maxcal, *xtol > 0.0 ? *xtol : 10.0 * sqrt(EPS), *stepmx, niter);
    *nf = p.nf;
    *fsumsq = dot(M, fvec, fvec);
    lsq_svd(M, N, J, s, vv, N);
    for (int i = 0; i < M; i++) for (int j = 0; j < N; j++) AT(fjac, *sorder, *ldfjac, i, j) = J[i + (size_t)j * M];
    for (int i = 0; i < N; i++) for (int j = 0; j < N; j++) AT(v, *sorder, *ldv, i, j) = vv[i + (size_t)j * N];
    free(J); free(vv);
    if (st == -1) *ifail = p.iflag;
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 2, 99988, "%d", *maxcal);
    else if (st == 3) stub_err(errbuf, errbuf_len, ifail, 3, 99986, NULL);
    else *ifail = 0;
}

/* Central-difference column j of the Jacobian (or, for e04yb, of the gradient J'f) at x; fs and Js are scratch. */
static void lsq_fdcol(lsq_t *p, const double *x, int j, int grad, double *col, double *fs, double *Js, double *xs)
{
    int m = p->m, n = p->n, len = grad ? n : m;
    double h = cbrt(EPS) * (fabs(x[j]) > 1.0 ? fabs(x[j]) : 1.0), *hi = malloc(sizeof(double) * len);
    memcpy(xs, x, sizeof(double) * n);
    for (int side = 0; side < 2; side++) {
        xs[j] = x[j] + (side ? -h : h);
        lsq_eval(p, xs, fs, Js);
        double *out = side ? col : hi;
        if (grad) jtf(m, n, Js, fs, out); else memcpy(out, fs, sizeof(double) * m);
    }
    for (int i = 0; i < len; i++) col[i] = (hi[i] - col[i]) / (2.0 * h);
    free(hi);
}

/* Checks shared by e04ya and e04yb; code[] holds each routine's codes for n, m, ldfjac, liw. */
static int lsq_check_args(int m, int n, int ldfjac, int liw, const int *code, char *errbuf, int64_t len, int *ifail)
{
    if (n < 1) { stub_err(errbuf, len, ifail, 1, code[0], "%d", n); return 1; }
    if (m < n) { stub_err(errbuf, len, ifail, 1, code[1], "%d %d", m, n); return 1; }
    if (ldfjac < m) { stub_err(errbuf, len, ifail, 1, code[2], "%d %d", ldfjac, m); return 1; }
    if (liw < 1) { stub_err(errbuf, len, ifail, 1, code[3], "%d", liw); return 1; }
    return 0;
}

void E04YAFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, double *x, double *fvec, double *fjac,
             int *ldfjac, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 99998, 99999, 99997, 99905 };
    int M = *m, N = *n;
    if (lsq_check_args(M, N, *ldfjac, *liw, code, errbuf, errbuf_len, ifail)) return;
    if (*lw < 3 * N + M + M * N) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *lw, 3 * N + M + M * N); return; }
    lsq_t p = { .m = M, .n = N, .fun = lsqfun, .fnh = lsqfnh, .iw = iw, .liw = liw, .w = w, .lw = lw, .iuser = iuser, .ruser = ruser };
    double *J = malloc(sizeof(double) * M * N), *Js = malloc(sizeof(double) * M * N), *fs = malloc(sizeof(double) * M),
           *col = malloc(sizeof(double) * M), *xs = malloc(sizeof(double) * N);
    int bad = 0;
    lsq_eval(&p, x, fvec, J);
    for (int j = 0; j < N && !bad; j++) {
        lsq_fdcol(&p, x, j, 0, col, fs, Js, xs);
        double err = 0.0, scale = 1.0;
        for (int i = 0; i < M; i++) {
            err = fmax(err, fabs(J[i + (size_t)j * M] - col[i]));
            scale = fmax(scale, fabs(col[i]));
        }
        bad = err > 1e-4 * scale;
    }
    for (int i = 0; i < M; i++) for (int j = 0; j < N; j++) AT(fjac, *sorder, *ldfjac, i, j) = J[i + (size_t)j * M];
    free(J); free(Js); free(fs); free(col); free(xs);
    if (bad) stub_err(errbuf, errbuf_len, ifail, 2, 99993, NULL); else *ifail = 0;
}

void E04YBFT(int *sorder, int *m, int *n, void *lsqfun, lsqfnh_t lsqfnh, void *lsqhes, lsqhsh_t lsqhsh, double *x,
             double *fvec, double *fjac, int *ldfjac, double *b, int *lb, int *iw, int *liw, double *w, int *lw,
             int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 2, 1, 3, 7 };
    int M = *m, N = *n, nb = N * (N + 1) / 2, need = N == 1 ? 6 + 2 * M : 5 * N + M + M * N + N * (N - 1) / 2;
    if (lsq_check_args(M, N, *ldfjac, *liw, code, errbuf, errbuf_len, ifail)) return;
    if (*lb < nb) { stub_err(errbuf, errbuf_len, ifail, 1, 4, "%d %d", *lb, nb); return; }
    if (*lw < need) { stub_err(errbuf, errbuf_len, ifail, 1, N == 1 ? 5 : 6, "%d %d", *lw, need); return; }
    lsq_t p = { .m = M, .n = N, .fun = lsqfun, .fnh = lsqfnh, .hes = lsqhes, .hsh = lsqhsh, .iw = iw, .liw = liw,
                .w = w, .lw = lw, .iuser = iuser, .ruser = ruser };
    double *J = malloc(sizeof(double) * M * N), *Js = malloc(sizeof(double) * M * N), *fs = malloc(sizeof(double) * M),
           *col = malloc(sizeof(double) * N), *xs = malloc(sizeof(double) * N);
    lsq_eval(&p, x, fvec, J);
    lsq_hes(&p, x, fvec, b);
    /* d(J'f)/dx = J'J + B: compare the user's B with the difference less J'J. */
    double err = 0.0, scale = 1.0;
    for (int j = 0; j < N; j++) {
        lsq_fdcol(&p, x, j, 1, col, fs, Js, xs);
        for (int i = j; i < N; i++) {
            double jj = dot(M, J + (size_t)i * M, J + (size_t)j * M);
            err = fmax(err, fabs(b[i * (i + 1) / 2 + j] + jj - col[i]));
            scale = fmax(scale, fabs(col[i]));
        }
    }
    for (int i = 0; i < M; i++) for (int j = 0; j < N; j++) AT(fjac, *sorder, *ldfjac, i, j) = J[i + (size_t)j * M];
    free(J); free(Js); free(fs); free(col); free(xs);
    if (err > 1e-4 * scale) stub_err(errbuf, errbuf_len, ifail, 2, 1, NULL); else *ifail = 0;
}

/* e04hc/e04hd: f and g (iflag 2) or f alone (iflag 0) through either funct helper. */
typedef struct { void *f; hcfunh_t hc; hdfunh_t hd; int n, *iw, *liw, *lw; double *w; int *iuser; double *ruser; } fun_t;

static int fun_call(fun_t *c, int iflag, double *x, double *fc, double *gc)
{
    if (c->hc) c->hc(c->f, &iflag, &c->n, x, fc, gc, c->iw, c->liw, c->w, c->lw, c->iuser, c->ruser);
    else c->hd(c->f, &iflag, &c->n, x, fc, gc, 0, c->liw, c->w, c->lw, c->iuser, c->ruser);
    return iflag;
}

void E04HCFT(int *n, void *funct, hcfunh_t functh, double *x, double *f, double *g, int *iw, int *liw, double *w,
             int *lw, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", N); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 2, "%d", *liw); return; }
    if (*lw < 3 * N) { stub_err(errbuf, errbuf_len, ifail, 1, 3, "%d %d", *lw, N); return; }
    fun_t c = { funct, functh, NULL, N, iw, liw, lw, w, iuser, ruser };
    double *xs = malloc(sizeof(double) * N), *gs = malloc(sizeof(double) * N), fp, fm;
    int fl = fun_call(&c, 2, x, f, g), bad = 0;
    /* Each g_j against the central difference of F in x_j. */
    for (int j = 0; j < N && fl >= 0 && !bad; j++) {
        double h = cbrt(EPS) * fmax(1.0, fabs(x[j]));
        memcpy(xs, x, sizeof(double) * N);
        xs[j] = x[j] + h; fl = fun_call(&c, 0, xs, &fp, gs);
        xs[j] = x[j] - h; if (fl >= 0) fl = fun_call(&c, 0, xs, &fm, gs);
        bad = fabs((fp - fm) / (2.0 * h) - g[j]) > 1e-4 * (1.0 + fabs(g[j]) + fabs(*f));
    }
    free(xs); free(gs);
    if (fl < 0) *ifail = fl;
    else if (bad) stub_err(errbuf, errbuf_len, ifail, 2, 1, NULL);
    else *ifail = 0;
}

void E04HDFT(int *n, void *funct, hdfunh_t functh, void *h, hdhh_t hh, double *x, double *g, double *hesl, int *lh,
             double *hesd, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, nl = N * (N - 1) / 2;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", N); return; }
    if (*lh < (nl > 1 ? nl : 1)) { stub_err(errbuf, errbuf_len, ifail, 1, 2, "%d %d", *lh, N); return; }
    if (*lw < 5 * N) { stub_err(errbuf, errbuf_len, ifail, 1, 3, "%d %d", *lw, N); return; }
    if (*liw < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 4, "%d", *liw); return; }
    fun_t c = { funct, NULL, functh, N, iw, liw, lw, w, iuser, ruser };
    double *xs = malloc(sizeof(double) * N), *gp = malloc(sizeof(double) * N), *gm = malloc(sizeof(double) * N), f;
    int fl = fun_call(&c, 2, x, &f, g), bad = 0;
    if (fl >= 0) { hh(h, &fl, n, x, hesl, lh, hesd, iw, liw, w, lw, iuser, ruser); }
    /* Column j of the Hessian (hesd on the diagonal, hesl row by row below it) against the central
       difference of g in x_j. */
    for (int j = 0; j < N && fl >= 0 && !bad; j++) {
        double hj = cbrt(EPS) * fmax(1.0, fabs(x[j])), scale = 1.0, err = 0.0;
        memcpy(xs, x, sizeof(double) * N);
        xs[j] = x[j] + hj; fl = fun_call(&c, 2, xs, &f, gp);
        xs[j] = x[j] - hj; if (fl >= 0) fl = fun_call(&c, 2, xs, &f, gm);
        for (int i = 0; i < N; i++) {
            double hij = i == j ? hesd[i] : i > j ? hesl[i * (i - 1) / 2 + j] : hesl[j * (j - 1) / 2 + i];
            double d = (gp[i] - gm[i]) / (2.0 * hj);
            err = fmax(err, fabs(d - hij));
            scale = fmax(scale, fabs(d));
        }
        bad = err > 1e-4 * scale;
    }
    free(xs); free(gp); free(gm);
    if (fl < 0) stub_err(errbuf, errbuf_len, ifail, fl, 99999, NULL);
    else if (bad) stub_err(errbuf, errbuf_len, ifail, 2, 1, NULL);
    else *ifail = 0;
}

/* e04jc and e04jy: NLopt's BOBYQA through the user's function, keeping the lowest point seen. */
typedef struct {
    nlopt_opt opt; void *f; jcobjh_t jc; jyfunh_t jy; int n, nf, stop, *iuser; double *ruser, *best, fbest;
} nl_ctx;

static double nl_fun(unsigned un, const double *x, double *grad, void *data)
{
    nl_ctx *c = data;
    double fx = 0.0;
    int inform = 0;
    if (c->jc) c->jc(c->f, &c->n, (double *)x, &fx, c->iuser, c->ruser, &inform);
    else c->jy(c->f, &c->n, (double *)x, &fx, c->iuser, c->ruser);
    c->nf++;
    if (c->nf == 1 || fx < c->fbest) { c->fbest = fx; memcpy(c->best, x, sizeof(double) * c->n); }
    if (inform < 0) { c->stop = 1; nlopt_force_stop(c->opt); }
    return fx;
}

void E04JCFT(void *objfun, jcobjh_t objfunh, int *n, int *npt, double *x, double *bl, double *bu, double *rhobeg,
             double *rhoend, void *monfun, jcmonh_t monfunh, int *maxcal, double *f, int *nf, int *iuser,
             double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, nr = 0;
    *nf = 0;
    for (int j = 0; j < N; j++) if (bl[j] != bu[j]) nr++;
    if (*rhobeg <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1013, "%g", *rhobeg); return; }
    if (*rhoend <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1014, "%g", *rhoend); return; }
    if (*rhoend > *rhobeg) { stub_err(errbuf, errbuf_len, ifail, 1, 1015, "%g %g", *rhobeg, *rhoend); return; }
    if (*maxcal < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1016, "%d", *maxcal); return; }
    if (nr < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 1011, "%d", nr); return; }
    for (int j = 0; j < N; j++)
        if (bl[j] != bu[j] && bu[j] - bl[j] < 2.0 * *rhobeg) {
            stub_err(errbuf, errbuf_len, ifail, 1, 1012, "%g %g %g %d", *rhobeg, bl[j], bu[j], j + 1);
            return;
        }
    if (*npt < nr + 2 || *npt > (nr + 1) * (nr + 2) / 2) { stub_err(errbuf, errbuf_len, ifail, 1, 1010, "%d %d", nr, *npt); return; }
    nl_ctx c = { nlopt_create(NLOPT_LN_BOBYQA, N), objfun, objfunh, NULL, N, 0, 0, iuser, ruser, malloc(sizeof(double) * N), 0.0 };
    nlopt_set_lower_bounds(c.opt, bl);
    nlopt_set_upper_bounds(c.opt, bu);
    nlopt_set_min_objective(c.opt, nl_fun, &c);
    for (int j = 0; j < N; j++) x[j] = fmin(fmax(x[j], bl[j]), bu[j]);
    /* The trust-region radius goes from rhobeg to rhoend by tenths; monfun hears of each new radius. */
    int st = 0, minform = 0;
    for (double rho = *rhobeg;;) {
        double next = fmax(rho / 10.0, *rhoend), fx;
        nlopt_set_initial_step1(c.opt, rho);
        nlopt_set_xtol_abs1(c.opt, next);
        nlopt_set_maxeval(c.opt, *maxcal - c.nf);
        nlopt_result r = nlopt_optimize(c.opt, x, &fx);
        memcpy(x, c.best, sizeof(double) * N);
        if (c.stop) { st = 1410; break; }
        if (r == NLOPT_MAXEVAL_REACHED || c.nf >= *maxcal) { st = 1110; break; }
        if (rho <= *rhoend) break;
        rho = next;
        monfunh(monfun, n, &c.nf, x, &c.fbest, &rho, iuser, ruser, &minform);
        if (minform < 0) { st = 1411; break; }
    }
    *f = c.fbest;
    *nf = c.nf;
    nlopt_destroy(c.opt);
    free(c.best);
    if (st == 1410 || st == 1411) stub_err(errbuf, errbuf_len, ifail, 5, st, NULL);
    else if (st == 1110) stub_err(errbuf, errbuf_len, ifail, 2, st, NULL);
    else *ifail = 0;
}

/* ibound 0: bounds as given; 1: none (+-1e6, as for an unconstrained start); 2: x >= 0; 3: all as bl[0], bu[0].
   On exit iw[j] = 0 free, -1 on its lower bound, -2 on its upper bound, -3 fixed, iw[n] = number free;
   w[j] = forward-difference interval used for x_j at the solution, w[n] = largest projected
   forward-difference derivative there. */
void E04JYFT(int *n, int *ibound, void *funct1, jyfunh_t fnct1h, double *bl, double *bu, double *x, double *f,
             int *nftotl, int *iw, int *liw, double *w, int *lw, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, need = N * (N - 1) / 2 + 12 * N;
    if (need < 13) need = 13;
    *nftotl = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", N); return; }
    if (*ibound < 0 || *ibound > 3) { stub_err(errbuf, errbuf_len, ifail, 1, 2, "%d", *ibound); return; }
    if (*lw < need) { stub_err(errbuf, errbuf_len, ifail, 1, 3, "%d %d", *lw, need); return; }
    if (*liw < N + 2) { stub_err(errbuf, errbuf_len, ifail, 1, 4, "%d %d", *liw, N + 2); return; }
    for (int j = 0; j < N; j++) {
        if (*ibound == 1) { bl[j] = -1e6; bu[j] = 1e6; }
        else if (*ibound == 2) { bl[j] = 0.0; bu[j] = 1e6; }
        else if (*ibound == 3) { bl[j] = bl[0]; bu[j] = bu[0]; }
        if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 1, 5, NULL); return; }
        x[j] = fmin(fmax(x[j], bl[j]), bu[j]);
    }
    nl_ctx c = { nlopt_create(NLOPT_LN_BOBYQA, N), funct1, NULL, fnct1h, N, 0, 0, iuser, ruser, malloc(sizeof(double) * N), 0.0 };
    double *dx = malloc(sizeof(double) * N), fx;
    for (int j = 0; j < N; j++) dx[j] = fmin(0.1 * fmax(1.0, fabs(x[j])), (bu[j] - bl[j]) / 4.0);
    nlopt_set_lower_bounds(c.opt, bl);
    nlopt_set_upper_bounds(c.opt, bu);
    nlopt_set_min_objective(c.opt, nl_fun, &c);
    nlopt_set_initial_step(c.opt, dx);
    nlopt_set_xtol_rel(c.opt, 1e-10);
    nlopt_set_maxeval(c.opt, 400 * N);
    nlopt_result r = nlopt_optimize(c.opt, x, &fx);
    memcpy(x, c.best, sizeof(double) * N);
    *f = c.fbest;
    int free_ = 0;
    double phm = 0.0, fh;
    for (int j = 0; j < N; j++) {
        double h = sqrt(EPS) * (1.0 + fabs(x[j])), xj = x[j];
        int lo = x[j] <= bl[j] + 1e-8 * (1.0 + fabs(bl[j])), hi = x[j] >= bu[j] - 1e-8 * (1.0 + fabs(bu[j]));
        if (hi) h = -h;
        x[j] = xj + h;
        fnct1h(funct1, n, x, &fh, iuser, ruser);
        c.nf++;
        x[j] = xj;
        double d = (fh - *f) / h;
        iw[j] = bl[j] == bu[j] ? -3 : lo ? -1 : hi ? -2 : 0;
        if (iw[j] == 0) free_++;
        if (iw[j] == 0 || (lo && d < 0.0) || (hi && d > 0.0)) phm = fmax(phm, fabs(d));
        w[j] = fabs(h);
    }
    iw[N] = free_;
    w[N] = phm;
    *nftotl = c.nf;
    nlopt_destroy(c.opt);
    free(c.best); free(dx);
    if (r == NLOPT_MAXEVAL_REACHED) stub_err(errbuf, errbuf_len, ifail, 2, 1, NULL);
    else *ifail = 0;
}
