/* Stand-in for the native library's G02 nearest correlation matrices (Newton on the dual, weights, k-factor structure). */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);

/* Dual of min ||G - X||_F over X >= 0 with diag(X) = b, at y: A = G + diag(y) = Q diag(l) Q' (LAPACKE dsyevd),
   theta = |A_+|^2 / 2 - b'y, gradient F = diag(A_+) - b. Returns theta, or NAN when the eigensolver fails. */
static double ncm_dual(int n, const double *G, const double *b, const double *y, double *Q, double *l, double *F)
{
    double th = 0;
    memcpy(Q, G, (size_t)n * n * sizeof *Q);
    for (int i = 0; i < n; i++) CM(Q, n, i, i) += y[i];
    if (LAPACKE_dsyevd(LAPACK_COL_MAJOR, 'V', 'U', n, Q, n, l)) return NAN;
    for (int j = 0; j < n; j++) th += 0.5 * pow(fmax(l[j], 0), 2);
    for (int i = 0; i < n; i++) {
        th -= b[i] * y[i];
        F[i] = -b[i];
        for (int j = 0; j < n; j++) F[i] += CM(Q, n, i, j) * CM(Q, n, i, j) * fmax(l[j], 0);
    }
    return th;
}

/* Generalised Jacobian of F at Q, l (Om = its divided differences of max(., 0)) times p, plus a small shift. */
static void ncm_jac(int n, const double *Q, const double *Om, const double *p, double *out, double *M)
{
    for (int j = 0; j < n; j++)
        for (int i = 0; i < n; i++) {
            double s = 0;
            for (int k = 0; k < n; k++) s += CM(Q, n, k, i) * p[k] * CM(Q, n, k, j);
            CM(M, n, i, j) = s * CM(Om, n, i, j);
        }
    for (int k = 0; k < n; k++) {
        double s = 0;
        for (int i = 0; i < n; i++)
            for (int j = 0; j < n; j++) s += CM(Q, n, k, i) * CM(M, n, i, j) * CM(Q, n, k, j);
        out[k] = s + 1e-10 * p[k];
    }
}

/* Nearest X >= 0 with diag(X) = b to the symmetric G: Newton's method on the dual (conjugate gradients for
   the step, at most maxit of them, Armijo backtracking), at most maxits steps, until |F| <= tol. Returns 0,
   2 (no convergence), 3 (backtracking stalled at machine precision) or 4 (eigensolver failed). */
static int ncm_newton(int n, const double *G, const double *b, double tol, int maxits, int maxit, double *X, int *iter,
                      int *feval, double *nrm)
{
    size_t nn = (size_t)n * n;
    double *Q = malloc(nn * sizeof *Q), *Qn = malloc(nn * sizeof *Qn), *Om = malloc(nn * sizeof *Om), *M = malloc(nn * sizeof *M);
    double *w = calloc((size_t)10 * n, sizeof *w), *y = w, *l = w + n, *F = w + 2 * n, *ln = w + 3 * n, *Fn = w + 4 * n;
    double *d = w + 5 * n, *r = w + 6 * n, *p = w + 7 * n, *Vp = w + 8 * n, *yn = w + 9 * n;
    int st = 0;
    if (tol <= 0) tol = 1e-7 * sqrt((double)n);
    if (maxits <= 0) maxits = 200;
    if (maxit <= 0) maxit = 2 * n;
    for (int i = 0; i < n; i++) y[i] = b[i] - CM(G, n, i, i);
    double th = ncm_dual(n, G, b, y, Q, l, F);
    *feval = 1;
    for (*iter = 0; !st; ) {
        if (isnan(th)) { st = 4; break; }
        *nrm = 0;
        for (int i = 0; i < n; i++) *nrm += F[i] * F[i];
        *nrm = sqrt(*nrm);
        if (*nrm <= tol) break;
        if (*iter >= maxits) { st = 2; break; }
        for (int j = 0; j < n; j++)
            for (int i = 0; i < n; i++) {
                double a = l[i], c = l[j];
                CM(Om, n, i, j) = a > 0 && c > 0 ? 1 : a <= 0 && c <= 0 ? 0 : (fmax(a, 0) - fmax(c, 0)) / (a - c);
            }
        double rr = 0, gd = 0;
        for (int i = 0; i < n; i++) { d[i] = 0; r[i] = p[i] = -F[i]; rr += r[i] * r[i]; }
        for (int k = 0; k < maxit && sqrt(rr) > fmin(0.1, *nrm) * *nrm; k++) {
            double pv = 0, rn = 0;
            ncm_jac(n, Q, Om, p, Vp, M);
            for (int i = 0; i < n; i++) pv += p[i] * Vp[i];
            for (int i = 0; i < n; i++) { d[i] += rr / pv * p[i]; r[i] -= rr / pv * Vp[i]; rn += r[i] * r[i]; }
            for (int i = 0; i < n; i++) p[i] = r[i] + rn / rr * p[i];
            rr = rn;
        }
        for (int i = 0; i < n; i++) gd += F[i] * d[i];
        for (double a = 1;; a /= 2) {
            if (a < 1e-12) { st = 3; break; }
            for (int i = 0; i < n; i++) yn[i] = y[i] + a * d[i];
            double tn = ncm_dual(n, G, b, yn, Qn, ln, Fn);
            ++*feval;
            if (isnan(tn)) { st = 4; break; }
            double fn = 0;
            for (int i = 0; i < n; i++) fn += Fn[i] * Fn[i];
            /* near the solution theta's decrease falls below its rounding: a full step that shrinks |F| is taken */
            if (tn <= th + 1e-4 * a * gd || (a == 1 && sqrt(fn) < *nrm)) {
                th = tn;
                memcpy(y, yn, n * sizeof *y); memcpy(l, ln, n * sizeof *l); memcpy(F, Fn, n * sizeof *F);
                double *t = Q; Q = Qn; Qn = t;
                break;
            }
        }
        ++*iter;
    }
    for (int j = 0; j < n; j++)
        for (int i = 0; i < n; i++) {
            double s = 0;
            for (int k = 0; k < n; k++) s += CM(Q, n, i, k) * fmax(l[k], 0) * CM(Q, n, j, k);
            CM(X, n, i, j) = s;
        }
    free(Q); free(Qn); free(Om); free(M); free(w);
    return st;
}

static const int ncm_ifail[] = { 0, 0, 2, 3, 4 }, ncm_code[] = { 0, 0, 1001, 1005, 1006 };

/* Nearest correlation matrix to g in the (weighted) Frobenius norm: with weights w, to W^1/2 G W^1/2 among
   X >= 0 with diag(X) = w, then X -> W^-1/2 X W^-1/2; with alpha, X = alpha I + (1 - alpha) X1 for the nearest
   correlation matrix X1 to (G - alpha I) / (1 - alpha), so the eigenvalues of X are at least alpha. */
static void ncm_run(int so, double *g, int ldg, int n, const double *w, double alpha, double errtol, int maxits,
                    int maxit, double *x, int ldx, int *iter, int *feval, double *nrmgrd, char *errbuf, int *ifail,
                    int64_t errbuf_len)
{
    double *G = get2(so, g, ldg, n, n), *X = malloc((size_t)n * n * sizeof *X), *b = malloc(n * sizeof *b);
    for (int j = 0; j < n; j++)
        for (int i = 0; i <= j; i++) CM(G, n, i, j) = CM(G, n, j, i) = (CM(G, n, i, j) + CM(G, n, j, i)) / 2;
    put2(so, g, ldg, n, n, G);
    for (int j = 0; j < n; j++) {
        b[j] = w ? w[j] : 1;
        for (int i = 0; i < n; i++)
            CM(G, n, i, j) = ((CM(G, n, i, j) - (i == j) * alpha) / (1 - alpha)) * sqrt(b[i] * b[j]);
    }
    int st = ncm_newton(n, G, b, errtol, maxits, maxit, X, iter, feval, nrmgrd);
    for (int j = 0; j < n; j++)
        for (int i = 0; i < n; i++) CM(G, n, i, j) = CM(X, n, i, j) / sqrt(CM(X, n, i, i) * CM(X, n, j, j));
    for (int j = 0; j < n; j++)
        for (int i = 0; i < n; i++) CM(X, n, i, j) = i == j ? 1 : (1 - alpha) * CM(G, n, i, j);
    put2(so, x, ldx, n, n, X);
    free(G); free(X); free(b);
    if (st) stub_err(errbuf, errbuf_len, ifail, ncm_ifail[st], ncm_code[st], st == 2 ? "%d" : NULL, maxits);
}

void G02AAFT(int *sorder, double *g, int *ldg, int *n, double *errtol, int *maxits, int *maxit, double *x, int *ldx,
             int *iter, int *feval, double *nrmgrd, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0; *iter = *feval = 0; *nrmgrd = 0;
    if (*n <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", *n); return; }
    if (*ldg < *n) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%d %d", *ldg, *n); return; }
    if (*ldx < *n) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%d %d", *ldx, *n); return; }
    ncm_run(*sorder, g, *ldg, *n, NULL, 0, *errtol, *maxits, *maxit, x, *ldx, iter, feval, nrmgrd, errbuf, ifail, errbuf_len);
}

/* opt A: eigenvalues bounded below by alpha; W: row and column weights w; B: both. */
void G02ABFT(int *sorder, double *g, int *ldg, int *n, char *opt, double *alpha, double *w, double *errtol, int *maxits,
             int *maxit, double *x, int *ldx, int *iter, int *feval, double *nrmgrd, char *errbuf, int *ifail,
             int64_t opt_len, int64_t errbuf_len)
{
    int oc = toupper((unsigned char)*opt), N = *n;
    *ifail = 0; *iter = *feval = 0; *nrmgrd = 0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", N); return; }
    if (*ldg < N) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%d %d", *ldg, N); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%d %d", *ldx, N); return; }
    if (oc != 'A' && oc != 'W' && oc != 'B') { stub_err(errbuf, errbuf_len, ifail, 1, 1007, NULL); return; }
    if (oc != 'W' && (*alpha <= 0 || *alpha >= 1)) { stub_err(errbuf, errbuf_len, ifail, 1, 1008, "%g", *alpha); return; }
    for (int i = 0; oc != 'A' && i < N; i++)
        if (w[i] <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 1009, NULL); return; }
    ncm_run(*sorder, g, *ldg, N, oc == 'A' ? NULL : w, oc == 'W' ? 0 : *alpha, *errtol, *maxits, *maxit, x, *ldx, iter,
            feval, nrmgrd, errbuf, ifail, errbuf_len);
}

/* f = |offdiag(G - L L')|^2 / 2 and its gradient -2 offdiag(G - L L') L for the n by k loadings L. */
static double kf_f(int n, int k, const double *G, const double *L, double *grad)
{
    double f = 0;
    if (grad) memset(grad, 0, (size_t)n * k * sizeof *grad);
    for (int i = 0; i < n; i++)
        for (int j = 0; j < n; j++) {
            if (i == j) continue;
            double r = CM(G, n, i, j);
            for (int c = 0; c < k; c++) r -= CM(L, n, i, c) * CM(L, n, j, c);
            f += r * r / 2;
            for (int c = 0; grad && c < k; c++) CM(grad, n, i, c) -= 2 * r * CM(L, n, j, c);
        }
    return f;
}

/* Rows of L onto the unit ball. */
static void kf_proj(int n, int k, double *L)
{
    for (int i = 0; i < n; i++) {
        double s = 0;
        for (int c = 0; c < k; c++) s += CM(L, n, i, c) * CM(L, n, i, c);
        for (int c = 0; s > 1 && c < k; c++) CM(L, n, i, c) /= sqrt(s);
    }
}

/* Nearest correlation matrix with k-factor structure L L' + diag(1 - diag(L L')), by the spectral projected
   gradient method (non-monotone line search over the last 10 values) from the leading k eigenvectors of G;
   x returns the loadings L, nrmpgd the largest element of P(L - grad) - L. */
void G02AEFT(int *sorder, double *g, int *ldg, int *n, int *k, double *errtol, int *maxit, double *x, int *ldx,
             int *iter, int *feval, double *nrmpgd, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, K = *k, mx = *maxit > 0 ? *maxit : 40000;
    *ifail = 0; *iter = *feval = 0; *nrmpgd = 0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", N); return; }
    if (K <= 0 || K > N) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%d %d", K, N); return; }
    if (*ldg < N) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%d %d", *ldg, N); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 1, 1004, "%d %d", *ldx, N); return; }
    size_t nk = (size_t)N * K;
    double *G = get2(*sorder, g, *ldg, N, N), *Q = malloc((size_t)N * N * sizeof *Q), *l = malloc(N * sizeof *l);
    double *L = malloc(nk * sizeof *L), *gr = malloc(nk * sizeof *gr), *Ln = malloc(nk * sizeof *Ln), *gn = malloc(nk * sizeof *gn);
    double *d = malloc(nk * sizeof *d), hist[10], tol = *errtol > 0 ? *errtol : 1e-6, step = 1;
    memcpy(Q, G, (size_t)N * N * sizeof *Q);
    LAPACKE_dsyevd(LAPACK_COL_MAJOR, 'V', 'U', N, Q, N, l);
    for (int c = 0; c < K; c++)
        for (int i = 0; i < N; i++) CM(L, N, i, c) = CM(Q, N, i, N - 1 - c) * sqrt(fmax(l[N - 1 - c], 0));
    kf_proj(N, K, L);
    double f = kf_f(N, K, G, L, gr);
    *feval = 1;
    for (int h = 0; h < 10; h++) hist[h] = f;
    for (;; ++*iter) {
        double pg = 0, gd = 0, fmx = hist[0], ss = 0, sy = 0;
        for (size_t e = 0; e < nk; e++) Ln[e] = L[e] - gr[e];
        kf_proj(N, K, Ln);
        for (size_t e = 0; e < nk; e++) pg = fmax(pg, fabs(Ln[e] - L[e]));
        *nrmpgd = pg;
        if (pg <= tol) break;
        if (*iter >= mx) { stub_err(errbuf, errbuf_len, ifail, 2, 1001, "%d", mx); break; }
        for (size_t e = 0; e < nk; e++) Ln[e] = L[e] - step * gr[e];
        kf_proj(N, K, Ln);
        for (size_t e = 0; e < nk; e++) { d[e] = Ln[e] - L[e]; gd += gr[e] * d[e]; }
        for (int h = 1; h < 10; h++) fmx = fmax(fmx, hist[h]);
        double lam = 1, fn;
        for (;;) {
            for (size_t e = 0; e < nk; e++) Ln[e] = L[e] + lam * d[e];
            fn = kf_f(N, K, G, Ln, gn);
            ++*feval;
            if (fn <= fmx + 1e-4 * lam * gd || lam < 1e-12) break;
            lam /= 2;
        }
        for (size_t e = 0; e < nk; e++) { ss += pow(Ln[e] - L[e], 2); sy += (Ln[e] - L[e]) * (gn[e] - gr[e]); }
        step = sy > 0 ? fmin(fmax(ss / sy, 1e-10), 1e10) : 1e10;
        memcpy(L, Ln, nk * sizeof *L); memcpy(gr, gn, nk * sizeof *gr);
        hist[*iter % 10] = f = fn;
    }
    put2(*sorder, x, *ldx, N, K, L);
    free(G); free(Q); free(l); free(L); free(gr); free(Ln); free(gn); free(d);
}
