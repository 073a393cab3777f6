/* Stand-in for the native library's G02 ridge regression (optimised or given ridge parameters). */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_min.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);

/* The ip variables with isx = 1, centred and scaled to unit sum of squares (so Z'Z is their correlation
   matrix), as Z = U D V' (thin SVD; singular values <= tau d_1 dropped), with y centred. */
typedef struct { int n, p, k; double *U, *d, *Vt, *uy, *xm, *xs, ym; } ridge_t;

static int ridge_init(ridge_t *r, int so, int n, int m, const double *x, int ldx, const int *isx, int p,
                      const double *y, double tau)
{
    double *X = get2(so, x, ldx, n, m), *Z = malloc((size_t)n * p * sizeof *Z), *sup = malloc(p * sizeof *sup);
    r->n = n; r->p = p; r->ym = 0;
    r->U = malloc((size_t)n * p * sizeof *r->U); r->d = malloc(p * sizeof *r->d); r->Vt = malloc((size_t)p * p * sizeof *r->Vt);
    r->uy = calloc(p, sizeof *r->uy); r->xm = calloc(p, sizeof *r->xm); r->xs = calloc(p, sizeof *r->xs);
    for (int i = 0; i < n; i++) r->ym += y[i] / n;
    for (int j = 0, c = 0; j < m; j++) {
        if (isx[j] != 1) continue;
        for (int i = 0; i < n; i++) r->xm[c] += CM(X, n, i, j) / n;
        for (int i = 0; i < n; i++) r->xs[c] += pow(CM(X, n, i, j) - r->xm[c], 2);
        r->xs[c] = r->xs[c] > 0 ? sqrt(r->xs[c]) : 1;
        for (int i = 0; i < n; i++) CM(Z, n, i, c) = (CM(X, n, i, j) - r->xm[c]) / r->xs[c];
        c++;
    }
    int info = LAPACKE_dgesvd(LAPACK_COL_MAJOR, 'S', 'S', n, p, Z, n, r->d, r->U, n, r->Vt, p, sup);
    for (r->k = 0; r->k < p && r->d[r->k] > 0 && r->d[r->k] > tau * r->d[0]; r->k++)
        for (int i = 0; i < n; i++) r->uy[r->k] += CM(r->U, n, i, r->k) * (y[i] - r->ym);
    free(X); free(Z); free(sup);
    return info;
}

static void ridge_free(ridge_t *r) { free(r->U); free(r->d); free(r->Vt); free(r->uy); free(r->xm); free(r->xs); }

/* At ridge parameter h: b (ip + 1 values, the constant first; orig 1: original scale, else for the scaled
   variables), VIFs, residuals, rss, the effective number of parameters (the constant included) and the
   prediction errors pe: 0 GCV n rss / (n - nep)^2, 1 UEV rss / (n - nep), 2 FPE rss (n + nep) / (n (n - nep)),
   3 BIC rss (n + (ln n - 1) nep) / (n (n - nep)), 4 leave-one-out CV mean((e_i / (1 - h_ii))^2). */
static void ridge_at(const ridge_t *r, double h, const double *y, int orig, double *b, double *vif, double *res,
                     double *rss, double *nep, double *pe)
{
    int n = r->n, p = r->p;
    double *f = malloc(p * sizeof *f), *e = malloc(n * sizeof *e), s = 0, cv = 0, nn = n, bs0 = r->ym;
    *nep = 1;
    for (int j = 0; j < r->k; j++) { f[j] = r->d[j] * r->d[j] / (r->d[j] * r->d[j] + h); *nep += f[j]; }
    for (int i = 0; i < n; i++) {
        double fit = r->ym, hii = 1.0 / n;
        for (int j = 0; j < r->k; j++) { fit += CM(r->U, n, i, j) * f[j] * r->uy[j]; hii += pow(CM(r->U, n, i, j), 2) * f[j]; }
        e[i] = y[i] - fit;
        s += e[i] * e[i];
        cv += pow(e[i] / (1 - hii), 2) / n;
    }
    for (int l = 0; l < p; l++) {
        double bl = 0, v = 0;
        for (int j = 0; j < r->k; j++) {
            bl += CM(r->Vt, p, j, l) * f[j] * r->uy[j] / r->d[j];
            v += pow(CM(r->Vt, p, j, l), 2) * f[j] * f[j] / (r->d[j] * r->d[j]);
        }
        if (b) { b[l + 1] = orig == 1 ? bl / r->xs[l] : bl; bs0 -= orig == 1 ? b[l + 1] * r->xm[l] : 0; }
        if (vif) vif[l] = v;
    }
    if (b) b[0] = bs0;
    if (res) memcpy(res, e, n * sizeof *e);
    if (rss) *rss = s;
    double q = nn - *nep, c[5] = { nn * s / (q * q), s / q, s * (nn + *nep) / (nn * q), s * (nn + (log(nn) - 1) * *nep) / (nn * q), cv };
    if (pe) memcpy(pe, c, sizeof c);
    free(f); free(e);
}

struct ropt { const ridge_t *r; const double *y; int opt; };
static double ridge_crit(double t, void *par)
{
    struct ropt *o = par;
    double nep, pe[5];
    ridge_at(o->r, exp(t), o->y, 1, NULL, NULL, NULL, NULL, &nep, pe);
    return pe[o->opt - 1];
}

static int isx_bad(int m, const int *isx, int *cnt)
{
    *cnt = 0;
    for (int j = 0; j < m; j++) { if (isx[j] != 0 && isx[j] != 1) return j + 1; *cnt += isx[j]; }
    return 0;
}

/* Ridge regression with h chosen to minimise the criterion opt (1 GCV, 2 UEV, 3 FPE, 4 BIC) by Brent's method
   on ln h (GSL), from the bracket grown around the h given; niter: most iterations in, iterations used out. */
void G02KAFT(int *sorder, int *n, int *m, double *x, int *ldx, int *isx, int *ip, double *tau, double *y, double *h,
             int *opt, int *niter, double *tol, double *nep, int *orig, double *b, double *vif, double *res,
             double *rss, int *df, int *optloo, double *perr, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, P = *ip, cnt, bad, it = 0;
    *ifail = 0;
    if (N <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99, "%d", N); return; }
    if (M > N) { stub_err(errbuf, errbuf_len, ifail, 2, 101, "%d %d", M, N); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 2, 102, "%d %d", *ldx, N); return; }
    if (P < 1 || P > M) { stub_err(errbuf, errbuf_len, ifail, 2, 103, "%d %d", P, M); return; }
    if (*tau < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 104, "%g", *tau); return; }
    if (*opt < 1 || *opt > 4) { stub_err(errbuf, errbuf_len, ifail, 1, 105, "%d", *opt); return; }
    if (*h <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 106, "%g", *h); return; }
    if (*optloo != 1 && *optloo != 2) { stub_err(errbuf, errbuf_len, ifail, 1, 107, "%d", *optloo); return; }
    if (*tol <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 108, "%g", *tol); return; }
    if (*niter < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 109, "%d", *niter); return; }
    if (*orig != 1 && *orig != 2) { stub_err(errbuf, errbuf_len, ifail, 1, 110, "%d", *orig); return; }
    if ((bad = isx_bad(M, isx, &cnt))) { stub_err(errbuf, errbuf_len, ifail, 2, 111, "%d %d", bad, isx[bad - 1]); return; }
    if (cnt != P) { stub_err(errbuf, errbuf_len, ifail, 2, 112, "%d", P); return; }
    ridge_t r;
    if (ridge_init(&r, *sorder, N, M, x, *ldx, isx, P, y, *tau)) {
        stub_err(errbuf, errbuf_len, ifail, 3, 114, NULL);
        ridge_free(&r);
        return;
    }
    struct ropt o = { &r, y, *opt };
    double a = log(*h) - 1, c = log(*h) + 1, t = log(*h), fa, fc, ft = ridge_crit(t, &o);
    fa = ridge_crit(a, &o); fc = ridge_crit(c, &o);
    while (it < *niter && !(ft < fa && ft < fc)) { /* walk downhill until the middle point is lowest */
        it++;
        if (fa < fc) { c = t; fc = ft; t = a; ft = fa; a = t - (c - t) * 1.618; fa = ridge_crit(a, &o); }
        else { a = t; fa = ft; t = c; ft = fc; c = t + (t - a) * 1.618; fc = ridge_crit(c, &o); }
    }
    int conv = 0;
    if (ft < fa && ft < fc) {
        gsl_function F = { ridge_crit, &o };
        gsl_min_fminimizer *s = gsl_min_fminimizer_alloc(gsl_min_fminimizer_brent);
        gsl_set_error_handler_off();
        gsl_min_fminimizer_set_with_values(s, &F, t, ft, a, fa, c, fc);
        while (it < *niter && !conv) {
            it++;
            gsl_min_fminimizer_iterate(s);
            double w = gsl_min_fminimizer_x_upper(s) - gsl_min_fminimizer_x_lower(s); /* Brent resolves to ~1e-8 */
            conv = w <= *tol || w <= 4e-8 * (1 + fabs(gsl_min_fminimizer_x_minimum(s)));
        }
        t = gsl_min_fminimizer_x_minimum(s);
        gsl_min_fminimizer_free(s);
    }
    double pe[5];
    *h = exp(t);
    *niter = it;
    ridge_at(&r, *h, y, *orig, b, vif, res, rss, nep, pe);
    memcpy(perr, pe, (*optloo == 2 ? 5 : 4) * sizeof *pe);
    *df = N - 1 - P;
    ridge_free(&r);
    if (!conv) stub_err(errbuf, errbuf_len, ifail, -1, 113, NULL);
}

/* Ridge regression at each of the lh values h: nep, b (wantb 1: original scale, 2: scaled variables), VIFs,
   and the prediction errors named in pec (G GCV, U UEV, F FPE, B BIC, L leave-one-out CV). */
void G02KBFT(int *sorder, int *n, int *m, double *x, int *ldx, int *isx, int *ip, double *y, int *lh, double *h,
             double *nep, int *wantb, double *b, int *ldb, int *wantvf, double *vf, int *ldvf, int *lpec, char *pec,
             double *pe, int *ldpe, int *tdb, int *tdvf, int *tdpe, char *errbuf, int *ifail, int64_t pec_len,
             int64_t errbuf_len)
{
    int N = *n, M = *m, P = *ip, L = *lh, cnt, bad, idx[256];
    *ifail = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", N); return; }
    if (M > N) { stub_err(errbuf, errbuf_len, ifail, 1, 2, "%d %d", M, N); return; }
    if (L <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 8, "%d", L); return; }
    for (int k = 0; k < L; k++) if (h[k] < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 7, NULL); return; }
    if (*wantb < 0 || *wantb > 2) { stub_err(errbuf, errbuf_len, ifail, 1, 11, "%d", *wantb); return; }
    if (*wantvf != 0 && *wantvf != 1) { stub_err(errbuf, errbuf_len, ifail, 1, 14, "%d", *wantvf); return; }
    for (int l = 0; l < *lpec; l++) {
        const char *q = strchr("GUFBL", toupper((unsigned char)pec[l * (pec_len > 0 ? pec_len : 1)]));
        if (!q || !*q || l >= 256) { stub_err(errbuf, errbuf_len, ifail, 1, 18, NULL); return; }
        idx[l] = (int)(q - "GUFBL");
    }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 2, 4, "%d %d", *ldx, N); return; }
    if ((bad = isx_bad(M, isx, &cnt))) { stub_err(errbuf, errbuf_len, ifail, 2, 5, NULL); return; }
    if (cnt != P) { stub_err(errbuf, errbuf_len, ifail, 2, 6, NULL); return; }
    if (*wantb && *ldb < P + 1) { stub_err(errbuf, errbuf_len, ifail, 2, 13, "%d %d", *ldb, P); return; }
    if (*wantvf && *ldvf < P) { stub_err(errbuf, errbuf_len, ifail, 2, 16, "%d %d", *ldvf, P); return; }
    if (*lpec > 0 && *ldpe < *lpec) { stub_err(errbuf, errbuf_len, ifail, 2, 20, "%d %d", *ldpe, *lpec); return; }
    ridge_t r;
    ridge_init(&r, *sorder, N, M, x, *ldx, isx, P, y, 0);
    double *B = calloc((size_t)(P + 1) * L, sizeof *B), *VF = calloc((size_t)P * L, sizeof *VF);
    double *PE = calloc((size_t)(*lpec > 0 ? *lpec : 1) * L, sizeof *PE), c[5];
    for (int k = 0; k < L; k++) {
        ridge_at(&r, h[k], y, *wantb == 2 ? 2 : 1, B + (size_t)k * (P + 1), VF + (size_t)k * P, NULL, NULL, &nep[k], c);
        for (int l = 0; l < *lpec; l++) PE[(size_t)k * *lpec + l] = c[idx[l]];
    }
    if (*wantb) put2(*sorder, b, *ldb, P + 1, L, B);
    if (*wantvf) put2(*sorder, vf, *ldvf, P, L, VF);
    if (*lpec > 0) put2(*sorder, pe, *ldpe, *lpec, L, PE);
    free(B); free(VF); free(PE);
    ridge_free(&r);
    if (!*wantb && !*wantvf) stub_err(errbuf, errbuf_len, ifail, 3, 110, NULL);
}
