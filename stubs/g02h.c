/* Stand-in for the native library's G02 robust regression (M-estimates, weights, covariance) and robust covariance. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_sort.h>
#include <gsl/gsl_statistics_double.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]
#define PL(i, j) ((i) * ((i) + 1) / 2 + (j)) /* packed lower triangle, row by row, j <= i */
#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); goto out; } while (0)

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);

/* The helpers the wrappers pass with each user function (the user's delegate first). */
typedef double (*fh_t)(void *f, double *t, int *iuser, double *ruser);
typedef void (*uw4h_t)(void *f, double *t, double *u, double *ud, double *w, double *wd, int *iuser, double *ruser);
typedef void (*uw2h_t)(void *f, double *t, double *u, double *w, int *iuser, double *ruser);

/* A weight, psi or chi function: a user's (f through h) or built in (kind, c, h1..h3). */
typedef struct { void *f; fh_t h; int *iu; double *ru; int kind; double c, h1, h2, h3; } rfun;

static double rcall(const rfun *r, double t)
{
    if (r->h) return r->h(r->f, &t, r->iu, r->ru);
    double a = fabs(t), s = t < 0 ? -1 : 1;
    switch (r->kind) {
    case 1: return a <= r->c ? t : s * r->c;                                            /* Huber */
    case 2: return a <= r->h1 ? t : a <= r->h2 ? s * r->h1 : a <= r->h3 ? s * r->h1 * (r->h3 - a) / (r->h3 - r->h2) : 0; /* Hampel */
    case 3: return a <= M_PI ? sin(t) : 0;                                              /* Andrews */
    case 4: return a <= 1 ? t * (1 - t * t) * (1 - t * t) : 0;                          /* Tukey biweight */
    case 5: return a > r->c ? r->c / a : 1;                                             /* g02ha's leverage weight u */
    case 9: return t * t < r->c * r->c ? t * t : r->c * r->c;                           /* chi of Huber's proposal 2 */
    case 10: return 1;                                                                  /* 10 + kind: psi' */
    case 11: return a <= r->c;
    case 12: return a <= r->h1 ? 1 : a <= r->h2 || a > r->h3 ? 0 : -r->h1 / (r->h3 - r->h2);
    case 13: return a <= M_PI ? cos(t) : 0;
    case 14: return a <= 1 ? (1 - t * t) * (1 - 5 * t * t) : 0;
    }
    return t;                                                                           /* least squares */
}

static void prt(print_rec_t pr, print_rech_t prh, int on, const char *fmt, int it, double v)
{
    char line[100];
    if (!on) return;
    snprintf(line, sizeof line, fmt, it, v);
    stub_print(pr, prh, line);
}

/* Weighted least squares of y on X with weights w (rank by QR with pivoting, tolerance eps): theta, *rank. */
static int wls(int n, int m, const double *X, const double *y, const double *w, double eps, double *theta, int *rank)
{
    double *A = malloc((size_t)n * m * sizeof *A), *b = malloc(n * sizeof *b);
    int *jp = calloc(m, sizeof *jp);
    for (int i = 0; i < n; i++) {
        double s = sqrt(w[i] > 0 ? w[i] : 0);
        for (int j = 0; j < m; j++) CM(A, n, i, j) = s * CM(X, n, i, j);
        b[i] = s * y[i];
    }
    int info = LAPACKE_dgelsy(LAPACK_COL_MAJOR, n, m, 1, A, n, b, n, jp, eps, rank);
    memcpy(theta, b, m * sizeof *theta);
    free(A); free(b); free(jp);
    return info;
}

/* The M-estimate: iterates theta (start given) by weighted least squares with weights psi(t)/t (psip0 at t = 0;
   times wgt for Mallows, indw < 0), t = r/(sigma s), s = wgt for Schweppe (indw > 0); sigma fixed (isigma 0),
   the MAD of the residuals /0.6745 (isigma 1, g02ha) or sigma^2 sum v chi(t) / ((n - k) beta) (chi, v = wgt for
   Mallows and Schweppe). Returns 0 or which failure (1 chi < 0, 2 sigma 0, 3 rank, 4 no convergence, 5 n - k <= 0). */
static int m_est(int n, int m, const double *X, const double *y, int indw, const double *wgt, int isigma, const rfun *psi,
                 double psip0, const rfun *chi, double beta, double *theta, double *sigma, double *rs, int *k, double eps,
                 double tol, int maxit, int *nit, double *bad, print_rec_t pr, print_rech_t prh, int mon)
{
    double *w = malloc(n * sizeof *w), *t = malloc(n * sizeof *t), *th = malloc(m * sizeof *th);
    int ret = 4;
    *k = m;
    for (*nit = 1; *nit <= maxit; (*nit)++) {
        double s0 = *sigma, d = 0;
        for (int i = 0; i < n; i++) {
            rs[i] = y[i];
            for (int j = 0; j < m; j++) rs[i] -= CM(X, n, i, j) * theta[j];
        }
        if (isigma == 1) {
            for (int i = 0; i < n; i++) t[i] = fabs(rs[i]);
            gsl_sort(t, 1, n);
            *sigma = gsl_stats_median_from_sorted_data(t, 1, n) / 0.6745;
        } else if (isigma) {
            if (n - *k <= 0) { ret = 5; break; }
            double s = 0;
            for (int i = 0; i < n; i++) {
                double sc = indw > 0 ? wgt[i] : 1, tt = sc > 0 ? rs[i] / (*sigma * sc) : 0, c = rcall(chi, tt);
                if (c < 0) { bad[0] = tt; bad[1] = c; ret = 1; goto done; }
                s += (indw ? wgt[i] : 1) * c;
            }
            *sigma *= sqrt(s / ((n - *k) * beta));
        }
        if (!(*sigma > 0)) { ret = 2; break; }
        for (int i = 0; i < n; i++) {
            double sc = indw > 0 ? wgt[i] : 1, tt = sc > 0 ? rs[i] / (*sigma * sc) : 0;
            w[i] = (tt == 0 ? psip0 : rcall(psi, tt) / tt) * (indw < 0 ? wgt[i] : 1) * (sc > 0);
        }
        if (wls(n, m, X, y, w, eps, th, k) || *k < m) { ret = 3; break; }
        for (int j = 0; j < m; j++) { d = fmax(d, fabs(th[j] - theta[j]) / fmax(1, fabs(th[j]))); theta[j] = th[j]; }
        prt(pr, prh, mon, " Iteration %4d   largest relative change in theta %12.4e", *nit, d);
        if (d < tol && fabs(*sigma - s0) < tol * fmax(1, *sigma)) { ret = 0; break; }
    }
    for (int i = 0; i < n; i++) {
        rs[i] = y[i];
        for (int j = 0; j < m; j++) rs[i] -= CM(X, n, i, j) * theta[j];
    }
done:
    if (*nit > maxit) *nit = maxit;
    free(w); free(t); free(th);
    return ret;
}

/* Inverse of the m x m symmetric positive definite S (in place); nonzero if not positive definite. */
static int spd_inv(int m, double *S)
{
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'U', m, S, m) || LAPACKE_dpotri(LAPACK_COL_MAJOR, 'U', m, S, m)) return 1;
    for (int a = 0; a < m; a++) for (int b = 0; b < a; b++) CM(S, m, a, b) = CM(S, m, b, a);
    return 0;
}

/* Covariance of the M-estimate, t = rs/(sigma s) as in m_est, d = psi'(t) (times wgt for Mallows), q = psi(t)^2 (times
   wgt^2 for Mallows and Schweppe). Huber type (indw 0): sigma^2 k^2 (sum q/(n - m)) / (sum d/n)^2 (X'X)^-1 with
   k = 1 + m/n var(d)/mean(d)^2 (k = 1 when indc != 1); otherwise sigma^2 S1^-1 S2 S1^-1 (S1 = X'DX, S2 = X'QX), times
   n/(n - m) when indc = 1. c: covariances on and above the diagonal, correlations below. stat: mean d, sum q/(n - m), k;
   diag: d then q. Returns 0, 1 X'X not positive definite, 2 S1 singular, 3 factor 0 (X'X^-1 given), 4 a variance <= 0. */
static int m_cov(int n, int m, const double *X, const double *rs, const double *wgt, int indw, int indc, double sigma,
                 const rfun *psi, const rfun *psp, double *c, int ldc, double *stat, double *diag)
{
    double *S1 = calloc((size_t)m * m, sizeof *S1), *S2 = calloc((size_t)m * m, sizeof *S2), *C = calloc((size_t)m * m, sizeof *C);
    double sd = 0, sd2 = 0, sq = 0;
    int ret = 0;
    for (int i = 0; i < n; i++) {
        double sc = indw > 0 ? wgt[i] : 1, t = sc > 0 && sigma > 0 ? rs[i] / (sigma * sc) : 0, p = rcall(psi, t);
        double d = rcall(psp, t) * (indw < 0 ? wgt[i] : 1), q = p * p * (indw ? wgt[i] * wgt[i] : 1);
        sd += d; sd2 += d * d; sq += q;
        if (diag) { diag[i] = d; diag[n + i] = q; }
        for (int a = 0; a < m; a++)
            for (int b = 0; b < m; b++) {
                double xx = CM(X, n, i, a) * CM(X, n, i, b);
                CM(S1, m, a, b) += (indw ? d : 1) * xx;
                CM(S2, m, a, b) += q * xx;
            }
    }
    double md = sd / n, kap = indc == 1 && md != 0 ? 1 + (double)m / n * (sd2 / n - md * md) / (md * md) : 1, f = 0;
    if (!indw) {
        if (spd_inv(m, S1)) ret = 1;
        else {
            f = md != 0 ? sigma * sigma * kap * kap * sq / (n - m) / (md * md) : 0;
            if (f == 0) ret = 3;
            for (int a = 0; a < m * m; a++) C[a] = (f ? f : 1) * S1[a];
        }
    } else if (spd_inv(m, S1)) ret = 2;
    else {
        f = sigma * sigma * (indc == 1 ? (double)n / (n - m) : 1);
        for (int a = 0; a < m; a++)
            for (int b = 0; b < m; b++)
                for (int e = 0; e < m; e++)
                    for (int g = 0; g < m; g++) CM(C, m, a, b) += f * CM(S1, m, a, e) * CM(S2, m, e, g) * CM(S1, m, g, b);
    }
    for (int a = 0; a < m && ret != 1 && ret != 2; a++)
        for (int b = 0; b < a; b++) {
            double v = CM(C, m, a, a) * CM(C, m, b, b);
            if (v <= 0) ret = 4;
            CM(C, m, a, b) = v > 0 ? CM(C, m, a, b) / sqrt(v) : 0;
        }
    put2(1, c, ldc, m, m, C);
    if (stat) { stat[0] = md; stat[1] = sq / (n - m); stat[2] = kap; }
    free(S1); free(S2); free(C);
    return ret;
}

/* One step of the lower triangular A: S's deviation from I, times gam, clipped to bd on the diagonal
   and bl off it, then A = (I + that) A (B the workspace). Returns the largest change. */
static double a_step(int m, double gam, double bd, double bl, double *S, double *A, double *B)
{
    double d = 0;
    for (int r = 0; r < m; r++)
        for (int q = 0; q <= r; q++) {
            double e = gam * (CM(S, m, r, q) - (r == q)), lim = r == q ? bd : bl;
            e = e > lim ? lim : e < -lim ? -lim : e;
            CM(S, m, r, q) = e + (r == q);
            d = fmax(d, fabs(e));
        }
    for (int r = 0; r < m; r++)
        for (int q = 0; q <= r; q++) {
            double s = 0;
            for (int j = q; j <= r; j++) s += CM(S, m, r, j) * CM(A, m, j, q);
            CM(B, m, r, q) = s;
        }
    for (int r = 0; r < m; r++) for (int q = 0; q <= r; q++) CM(A, m, r, q) = CM(B, m, r, q);
    return d;
}

/* The lower triangular A (packed, row by row) with (1/n) sum u(z_i) (A x_i)(A x_i)' = I, z_i = |A x_i|: each step
   A <- (I + E) A, E = L^-1 - I for S = LL', its off-diagonal elements bounded by bl and diagonal ones by bd.
   Returns 0, 1 u < 0 (bad: t, u), 2 no convergence, 3 S not positive definite. */
static int a_iter(int n, int m, const double *X, const rfun *u, double *a, double *z, double bl, double bd, double tol,
                  int maxit, int *nit, double *bad, print_rec_t pr, print_rech_t prh, int mon)
{
    double *A = calloc((size_t)m * m, sizeof *A), *S = malloc((size_t)m * m * sizeof *S), *v = malloc((size_t)n * m * sizeof *v);
    double *B = malloc((size_t)m * m * sizeof *B);
    int ret = 2;
    for (int i = 0; i < m; i++) for (int j = 0; j <= i; j++) CM(A, m, i, j) = a[PL(i, j)];
    for (*nit = 1; *nit <= maxit; (*nit)++) {
        memset(S, 0, (size_t)m * m * sizeof *S);
        for (int i = 0; i < n; i++) {
            double zz = 0, ui;
            for (int r = 0; r < m; r++) {
                double s = 0;
                for (int j = 0; j <= r; j++) s += CM(A, m, r, j) * CM(X, n, i, j);
                CM(v, n, i, r) = s; zz += s * s;
            }
            z[i] = sqrt(zz);
            if ((ui = rcall(u, z[i])) < 0) { bad[0] = z[i]; bad[1] = ui; ret = 1; goto done; }
            for (int r = 0; r < m; r++) for (int q = 0; q < m; q++) CM(S, m, r, q) += ui * CM(v, n, i, r) * CM(v, n, i, q) / n;
        }
        if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', m, S, m) || LAPACKE_dtrtri(LAPACK_COL_MAJOR, 'L', 'N', m, S, m)) { ret = 3; break; }
        double d = a_step(m, 1, bd, bl, S, A, B);
        prt(pr, prh, mon, " Iteration %4d   largest change in A %12.4e", *nit, d);
        if (d < tol) { ret = 0; break; }
    }
done:
    if (*nit > maxit) *nit = maxit;
    for (int i = 0; i < m; i++) for (int j = 0; j <= i; j++) a[PL(i, j)] = CM(A, m, i, j);
    free(A); free(S); free(v); free(B);
    return ret;
}

/* ---------- g02ha: built-in psi (ipsi 0 t, 1 Huber, 2 Hampel, 3 Andrews, 4 Tukey), sigma (isigma 0 fixed, 1 MAD, 2 with
   chi = min(t^2, dchi^2)), leverage weights (indw < 0 Mallows, > 0 Schweppe); theta starts at least squares ---------- */

void G02HAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *indw, int *ipsi, int *isigma, int *indc,
             int *n, int *m, double *x, int *ldx, double *y, double *cpsi, double *h1, double *h2, double *h3, double *cucv,
             double *dchi, double *theta, double *sigma, double *c, int *ldc, double *rs, double *wgt, double *tol,
             int *maxit, int *nitmon, int *nout, double *work, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, nit = 0, k, r;
    double *X = NULL, *z = NULL, *a = NULL, bad[2], beta = 1;
    *ifail = 0;
    if (N < 2) ERR(1, 99999, "%d", N);
    if (M < 1) ERR(1, 99998, "%d", M);
    if (N <= M) ERR(1, 99997, "%d %d", N, M);
    if (*ldx < N) ERR(1, 99996, "%d %d", N, *ldx);
    if (*ldc < M) ERR(1, 99995, "%d %d", *ldc, M);
    if (*ipsi < 0 || *ipsi > 4) ERR(2, 99988, "%d", *ipsi);
    if (*ipsi == 1 && *cpsi <= 0) ERR(3, 99992, "%g", *cpsi);
    if (*ipsi == 2 && !(*h1 >= 0 && *h1 <= *h2 && *h2 <= *h3 && *h3 > 0)) ERR(3, 99991, NULL);
    if (*indw < 0 && *cucv < sqrt(M)) ERR(3, 99990, "%g", *cucv);
    if (*indw > 0 && *cucv < M) ERR(3, 99989, "%g", *cucv);
    if (*isigma == 0 && *sigma <= 0) ERR(3, 99994, "%g", *sigma);
    if (*isigma == 2 && *dchi <= 0) ERR(3, 99993, "%g", *dchi);
    if (*tol <= 0) ERR(4, 99987, "%g", *tol);
    if (*maxit <= 0) ERR(4, 99986, "%d", *maxit);
    X = get2(*sorder, x, *ldx, N, M); z = malloc(N * sizeof *z); a = calloc((size_t)M * (M + 1) / 2, sizeof *a);
    rfun psi = { 0, 0, 0, 0, *ipsi, *cpsi, *h1, *h2, *h3 }, chi = { 0, 0, 0, 0, 9, *dchi }, u = { 0, 0, 0, 0, 1, *cucv };
    for (int i = 0; i < N; i++) wgt[i] = 1;
    if (*indw) { /* leverage weights min(1, cucv/z) from A with (1/n) sum u(z) (Ax)(Ax)' = I, u(z) = min(1, cucv/z) */
        double *S = calloc((size_t)M * M, sizeof *S);
        for (int i = 0; i < N; i++) for (int p = 0; p < M; p++) for (int q = 0; q < M; q++) CM(S, M, p, q) += CM(X, N, i, p) * CM(X, N, i, q) / N;
        if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', M, S, M) || LAPACKE_dtrtri(LAPACK_COL_MAJOR, 'L', 'N', M, S, M)) { free(S); ERR(9, 99979, NULL); }
        for (int i = 0; i < M; i++) for (int j = 0; j <= i; j++) a[PL(i, j)] = CM(S, M, i, j);
        free(S);
        u.kind = 5;
        r = a_iter(N, M, X, &u, a, z, 1, 1, *tol, *maxit, &nit, bad, print_rec, print_rech, *nitmon);
        if (r) ERR(5, 99985, "%d", *maxit);
        for (int i = 0; i < N; i++) wgt[i] = z[i] > *cucv ? *cucv / z[i] : 1;
    }
    for (int i = 0; i < N; i++) z[i] = 1;
    if (wls(N, M, X, y, z, 10 * DBL_EPSILON, theta, &k) || k < M) ERR(8, 99980, "%d", k);
    if (*isigma == 2) { double d = *dchi, p = gsl_cdf_ugaussian_P(d); beta = 2 * p - 1 - 2 * d * gsl_ran_ugaussian_pdf(d) + 2 * d * d * (1 - p); }
    if (*isigma) { /* start from the MAD of the least-squares residuals */
        for (int i = 0; i < N; i++) { z[i] = y[i]; for (int j = 0; j < M; j++) z[i] -= CM(X, N, i, j) * theta[j]; z[i] = fabs(z[i]); }
        gsl_sort(z, 1, N);
        *sigma = gsl_stats_median_from_sorted_data(z, 1, N) / 0.6745;
        if (*sigma <= 0) ERR(12, 99983, NULL);
    }
    r = m_est(N, M, X, y, *indw, wgt, *isigma == 2 ? 2 : *isigma, &psi, 1, &chi, beta, theta, sigma, rs, &k, 10 * DBL_EPSILON,
              *tol, *maxit, &nit, bad, print_rec, print_rech, *nitmon);
    if (r == 2) ERR(12, 99983, NULL);
    if (r == 3) ERR(8, 99980, "%d", k);
    if (r == 4) ERR(7, 99981, "%d", *maxit);
    if (r == 5) ERR(12, 99976, "%d %d", N, k);
    rfun psp = psi;
    psp.kind += 10;
    r = m_cov(N, M, X, rs, wgt, *indw, *indc, *sigma, &psi, &psp, c, *ldc, work, NULL);
    work[3] = nit;
    if (r == 1 || r == 2) ERR(9, 99979, NULL);
    if (r == 3) ERR(10, 99978, NULL);
    if (r == 4) ERR(11, 99977, NULL);
out:
    free(X); free(z); free(a);
}

/* ---------- user functions: g02hb weights, g02hd M-estimates, g02hf covariance ---------- */

void G02HBFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, void *ucv, fh_t ucvh, int *n, int *m, double *x,
             int *ldx, double *a, double *z, double *bl, double *bd, double *tol, int *maxit, int *nitmon, int *nadv,
             int *nit, double *wk, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, r;
    double *X = NULL, bad[2];
    *ifail = 0; *nit = 0;
    if (M < 1) ERR(1, 99999, "%d", M);
    if (N < 2) ERR(1, 99998, "%d", N);
    if (N < M) ERR(1, 99997, "%d %d", N, M);
    if (*ldx < N) ERR(1, 99996, "%d %d", N, *ldx);
    if (*tol <= 0) ERR(2, 99994, "%g", *tol);
    if (*maxit <= 0) ERR(2, 99993, "%d", *maxit);
    if (*bl <= 0) ERR(2, 99992, "%g", *bl);
    if (*bd <= 0) ERR(2, 99991, "%g", *bd);
    for (int i = 0; i < M; i++) if (a[PL(i, i)] == 0) ERR(2, 99995, "%d", i + 1);
    X = get2(*sorder, x, *ldx, N, M);
    rfun u = { ucv, ucvh, iuser, ruser };
    r = a_iter(N, M, X, &u, a, z, *bl, *bd, *tol, *maxit, nit, bad, print_rec, print_rech, *nitmon);
    if (r == 1) ERR(3, 99990, "%g %g", bad[0], bad[1]);
    if (r) ERR(4, 99989, "%d", *maxit);
out:
    free(X);
}

void G02HDFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, void *chi, fh_t chih, void *psi, fh_t psih,
             double *psip0, double *beta, int *indw, int *isigma, int *n, int *m, double *x, int *ldx, double *y,
             double *wgt, double *theta, int *k, double *sigma, double *rs, double *tol, double *eps, int *maxit,
             int *nitmon, int *nadv, int *nit, double *wk, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, M = *m, r;
    double *X = NULL, bad[2];
    *ifail = 0; *nit = 0; *k = 0;
    if (N < 2) ERR(1, 99995, "%d", N);
    if (M < 1) ERR(1, 99994, "%d", M);
    if (N <= M) ERR(1, 99993, "%d %d", N, M);
    if (*ldx < N) ERR(1, 99992, "%d %d", N, *ldx);
    if (*sigma <= 0) ERR(2, 99991, "%g", *sigma);
    if (*isigma && *beta <= 0) ERR(2, 99990, "%g", *beta);
    if (*tol <= 0) ERR(3, 99989, "%g", *tol);
    if (*maxit <= 0) ERR(3, 99988, "%d", *maxit);
    X = get2(*sorder, x, *ldx, N, M);
    rfun fpsi = { psi, psih, iuser, ruser }, fchi = { chi, chih, iuser, ruser };
    r = m_est(N, M, X, y, *indw, wgt, *isigma ? 2 : 0, &fpsi, *psip0, &fchi, *beta, theta, sigma, rs, k,
              *eps > 0 ? *eps : 10 * DBL_EPSILON, *tol, *maxit, nit, bad, print_rec, print_rech, *nitmon);
    if (r == 1) ERR(4, 99987, "%g %g", bad[0], bad[1]);
    if (r == 2) ERR(5, 99986, NULL);
    if (r == 3) ERR(7, 99983, "%d", *k);
    if (r == 4) ERR(8, 99984, "%d", *maxit);
    if (r == 5) ERR(9, 99982, "%d %d", N, *k);
out:
    free(X);
}

void G02HFFT(int *sorder, void *psi, fh_t psih, void *psp, fh_t psph, int *indw, int *indc, double *sigma, int *n, int *m,
             double *x, int *ldx, double *rs, double *wgt, double *c, int *ldc, double *wk, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, r;
    double *X = NULL;
    *ifail = 0;
    if (N < 2) ERR(1, 99999, "%d", N);
    if (M < 1) ERR(1, 99998, "%d", M);
    if (N <= M) ERR(1, 99997, "%d %d", N, M);
    if (*ldx < N) ERR(1, 99996, "%d %d", N, *ldx);
    if (*ldc < M) ERR(1, 99995, "%d %d", M, *ldc);
    if (*sigma < 0) ERR(2, 99994, "%g", *sigma);
    X = get2(*sorder, x, *ldx, N, M);
    rfun fpsi = { psi, psih, iuser, ruser }, fpsp = { psp, psph, iuser, ruser };
    r = m_cov(N, M, X, rs, wgt, *indw, *indc, *sigma, &fpsi, &fpsp, c, *ldc, NULL, wk);
    if (r == 1) ERR(3, 99993, NULL);
    if (r == 2) ERR(3, 99992, NULL);
    if (r == 3) ERR(4, 99991, NULL);
out:
    free(X);
}

/* ---------- robust covariance: g02hk (contamination eps), g02hl and g02hm (user weights) ---------- */

/* Weights at distance z: g02hk's own (kind 0: w = min(1, k/z), u = w^2), or the user's through the helper. */
typedef struct { int kind; void *f; void *h; int *iu; double *ru; double k; } cvf;

static void cv_eval(const cvf *c, double z, double *u, double *ud, double *w, double *wd)
{
    *ud = *wd = 0;
    if (c->kind == 1) ((uw4h_t)c->h)(c->f, &z, u, ud, w, wd, c->iu, c->ru);
    else if (c->kind == 2) ((uw2h_t)c->h)(c->f, &z, u, w, c->iu, c->ru);
    else { *w = z > c->k ? c->k / z : 1; *u = *w * *w; }
}

/* theta and lower triangular A with sum w(z_i)(x_i - theta) = 0 and (1/n) sum u(z_i) v_i v_i' = I, v_i = A(x_i - theta),
   z_i = |v_i|; the theta step divides by D1 = sum w (by D3 = sum (w + w'(z) z/m) when derivatives are given, kind 1),
   the A step is (I + g E) A as in a_iter, g = sum 2uz^2 / sum (2uz^2 + u'(z) z^3) (1 without derivatives). Start:
   the given a and theta (start 0) or the column medians and 1/(1.4826 MAD). cov = (A'A)^-1 / cf (packed), wt = w(z).
   Returns 0, 1 constant column j (bad[0]), 2 u < 0, 3 w < 0 (bad: z, value), 4 no convergence, 5 D1 = 0, 6 D2 = 0,
   7 D3 = 0, 8 unstable (S not positive definite). */
static int cov_iter(int n, int m, const double *X, const cvf *f, int start, double *a, double *theta, double bl, double bd,
                    double tol, int maxit, int *nit, double cf, double *cov, double *wt, double *bad, print_rec_t pr,
                    print_rech_t prh, int mon)
{
    double *A = calloc((size_t)m * m, sizeof *A), *S = malloc((size_t)m * m * sizeof *S), *v = malloc((size_t)n * m * sizeof *v);
    double *B = malloc((size_t)m * m * sizeof *B), *col = malloc(n * sizeof *col), *dt = malloc(m * sizeof *dt);
    int ret = 4;
    *nit = 0;
    for (int j = 0; j < m; j++) {
        for (int i = 0; i < n; i++) col[i] = CM(X, n, i, j);
        gsl_sort(col, 1, n);
        double med = gsl_stats_median_from_sorted_data(col, 1, n);
        for (int i = 0; i < n; i++) col[i] = fabs(CM(X, n, i, j) - med);
        gsl_sort(col, 1, n);
        double mad = 1.4826 * gsl_stats_median_from_sorted_data(col, 1, n);
        if (col[n - 1] == 0) { bad[0] = j + 1; ret = 1; goto done; }
        if (!start) { theta[j] = med; CM(A, m, j, j) = 1 / (mad > 0 ? mad : col[n - 1]); }
    }
    for (int i = 0; start && i < m; i++) for (int j = 0; j <= i; j++) CM(A, m, i, j) = a[PL(i, j)];
    for (*nit = 1; *nit <= maxit; (*nit)++) {
        double d1 = 0, d2 = 0, d3 = 0, g1 = 0, g2 = 0, d = 0;
        memset(S, 0, (size_t)m * m * sizeof *S);
        memset(dt, 0, m * sizeof *dt);
        for (int i = 0; i < n; i++) {
            double zz = 0, u, ud, w, wd, z;
            for (int r = 0; r < m; r++) {
                double s = 0;
                for (int j = 0; j <= r; j++) s += CM(A, m, r, j) * (CM(X, n, i, j) - theta[j]);
                CM(v, n, i, r) = s; zz += s * s;
            }
            z = sqrt(zz);
            cv_eval(f, z, &u, &ud, &w, &wd);
            if (u < 0 || w < 0) { bad[0] = z; bad[1] = u < 0 ? u : w; ret = u < 0 ? 2 : 3; goto done; }
            wt[i] = w; d1 += w; d2 += u; d3 += w + wd * z / m; g1 += 2 * u * zz; g2 += 2 * u * zz + ud * zz * z;
            for (int j = 0; j < m; j++) dt[j] += w * (CM(X, n, i, j) - theta[j]);
            for (int r = 0; r < m; r++) for (int q = 0; q < m; q++) CM(S, m, r, q) += u * CM(v, n, i, r) * CM(v, n, i, q) / n;
        }
        if (d1 == 0) { ret = 5; break; }
        if (d2 == 0) { ret = 6; break; }
        if (f->kind == 1 && d3 == 0) { ret = 7; break; }
        double gam = f->kind == 1 && g2 != 0 ? fmin(2, fmax(0.5, g1 / g2)) : 1;
        for (int j = 0; j < m; j++) { dt[j] /= f->kind == 1 ? d3 : d1; d = fmax(d, fabs(dt[j]) / fmax(1, fabs(theta[j]))); theta[j] += dt[j]; }
        if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', m, S, m) || LAPACKE_dtrtri(LAPACK_COL_MAJOR, 'L', 'N', m, S, m)) { ret = 8; break; }
        d = fmax(d, a_step(m, gam, bd, bl, S, A, B));
        prt(pr, prh, mon, " Iteration %4d   largest change %12.4e", *nit, d);
        if (d < tol) { ret = 0; break; }
    }
    if (*nit > maxit) *nit = maxit;
    for (int i = 0; i < m; i++) for (int j = 0; j <= i; j++) a[PL(i, j)] = CM(A, m, i, j);
    /* (A'A)^-1 = A^-1 A^-T */
    if (!LAPACKE_dtrtri(LAPACK_COL_MAJOR, 'L', 'N', m, A, m))
        for (int i = 0; i < m; i++)
            for (int j = 0; j <= i; j++) {
                double s = 0;
                for (int l = 0; l <= j; l++) s += CM(A, m, i, l) * CM(A, m, j, l);
                cov[PL(i, j)] = s / cf;
            }
done:
    free(A); free(S); free(v); free(B); free(col); free(dt);
    return ret;
}

static int cov_checks(int n, int m, int ldx, double tol, int maxit, char *errbuf, int *ifail, int64_t errbuf_len, int tolfail)
{
    if (m < 1) stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", m);
    else if (n < 2) stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", n);
    else if (n < m) stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", n, m);
    else if (ldx < n) stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", ldx, n);
    else if (tol <= 0) stub_err(errbuf, errbuf_len, ifail, tolfail, 99994, "%g", tol);
    else if (maxit <= 0) stub_err(errbuf, errbuf_len, ifail, tolfail, 99993, "%d", maxit);
    else return 0;
    return 1;
}

/* g02hk: Huber-type weights w = min(1, k/z), u = w^2, k^2 = m + chi2_m^-1(1 - eps) (no down-weighting when eps = 0),
   cov corrected to the Normal by cf with E min(Q/cf, k^2) = m, Q ~ chi2_m. */
void G02HKFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *n, int *m, double *x, int *ldx, double *eps,
             double *cov, double *theta, int *maxit, int *nitmon, int *nadv, double *tol, int *nit, double *wk,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, r;
    double *X = NULL, *a = NULL, *wt = NULL, bad[2], lo = -30, hi = 30, cf = 1;
    *ifail = 0; *nit = 0;
    if (cov_checks(N, M, *ldx, *tol, *maxit, errbuf, ifail, errbuf_len, 1)) return;
    if (*eps < 0 || *eps >= 1) ERR(1, 99995, "%g", *eps);
    X = get2(*sorder, x, *ldx, N, M); a = calloc((size_t)M * (M + 1) / 2, sizeof *a); wt = malloc(N * sizeof *wt);
    cvf f = { 0, 0, 0, 0, 0, *eps > 0 ? sqrt(M + gsl_cdf_chisq_Qinv(*eps, M)) : INFINITY };
    if (*eps > 0)
        for (int it = 0; it < 200; it++) {
            double c = exp((lo + hi) / 2), k2 = f.k * f.k;
            double e = M / c * gsl_cdf_chisq_P(c * k2, M + 2) + k2 * gsl_cdf_chisq_Q(c * k2, M);
            if (e > M) lo = log(c); else hi = log(c);
            cf = c;
        }
    r = cov_iter(N, M, X, &f, 0, a, theta, 1, 1, *tol, *maxit, nit, cf, cov, wt, bad, print_rec, print_rech, *nitmon);
    if (r == 1) ERR(2, 99990, "%d", (int)bad[0]);
    if (r == 8) ERR(4, 99991, NULL);
    if (r) ERR(3, 99992, NULL);
out:
    free(X); free(a); free(wt);
}

static void hlm(int kind, int *sorder, print_rec_t pr, print_rech_t prh, void *ucv, void *ucvh, int *indm, int *n, int *m,
                double *x, int *ldx, double *cov, double *a, double *wt, double *theta, double *bl, double *bd, int *maxit,
                int *nitmon, double *tol, int *nit, int *iuser, double *ruser, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, r;
    double *X = NULL, bad[2];
    *ifail = 0; *nit = 0;
    if (cov_checks(N, M, *ldx, *tol, *maxit, errbuf, ifail, errbuf_len, 2)) return;
    if (*bl <= 0) ERR(2, 99992, "%g", *bl);
    if (*bd <= 0) ERR(2, 99991, "%g", *bd);
    for (int i = 0; *indm == 1 && i < M; i++) if (a[PL(i, i)] == 0) ERR(2, 99995, "%d", i + 1);
    X = get2(*sorder, x, *ldx, N, M);
    cvf f = { kind, ucv, ucvh, iuser, ruser };
    r = cov_iter(N, M, X, &f, *indm == 1, a, theta, *bl, *bd, *tol, *maxit, nit, 1, cov, wt, bad, pr, prh, *nitmon);
    if (r == 1) ERR(3, 99979, "%d", (int)bad[0]);
    if (r == 2) ERR(4, 99990, "%g %g", bad[0], bad[1]);
    if (r == 3) ERR(4, 99981, "%g %g", bad[0], bad[1]);
    if (r == 5) ERR(6, kind == 1 ? 99978 : 99980, NULL);
    if (r == 6) ERR(6, kind == 1 ? 99977 : 99978, NULL);
    if (r == 7) ERR(6, 99980, NULL);
    if (r) ERR(5, 99989, NULL);
out:
    free(X);
}

void G02HLFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, void *ucv, uw4h_t ucvh, int *indm, int *n, int *m,
             double *x, int *ldx, double *cov, double *a, double *wt, double *theta, double *bl, double *bd, int *maxit,
             int *nitmon, int *nadv, double *tol, int *nit, double *wk, int *iuser, double *ruser, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    hlm(1, sorder, print_rec, print_rech, ucv, (void *)ucvh, indm, n, m, x, ldx, cov, a, wt, theta, bl, bd, maxit, nitmon,
        tol, nit, iuser, ruser, errbuf, ifail, errbuf_len);
}

void G02HMFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, void *ucv, uw2h_t ucvh, int *indm, int *n, int *m,
             double *x, int *ldx, double *cov, double *a, double *wt, double *theta, double *bl, double *bd, int *maxit,
             int *nitmon, int *nadv, double *tol, int *nit, double *wk, int *iuser, double *ruser, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    hlm(2, sorder, print_rec, print_rech, ucv, (void *)ucvh, indm, n, m, x, ldx, cov, a, wt, theta, bl, bd, maxit, nitmon,
        tol, nit, iuser, ruser, errbuf, ifail, errbuf_len);
}
