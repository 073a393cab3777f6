/* Stand-in for the native library's G02 correlation and regression routines. */
#include "stub.h"
#include <ctype.h>
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_integration.h>
#include <gsl/gsl_randist.h>

/* The G02 wrappers pass sorder 1 with each 2-D array copied transposed (column-major, leading
   dimension ld); sorder 2 would be row-major with ld the row length. Work is done on column-major
   copies with leading dimension nr. */
#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]
#define PK(i, j) ((j) * ((j) + 1) / 2 + (i)) /* packed upper triangle, column by column, i <= j */

double *get2(int so, const double *a, int ld, int nr, int nc)
{
    double *w = calloc((size_t)nr * nc + 1, sizeof *w);
    for (int j = 0; j < nc; j++)
        for (int i = 0; i < nr; i++)
            CM(w, nr, i, j) = so == 2 ? a[(size_t)i * ld + j] : CM(a, ld, i, j);
    return w;
}

void put2(int so, double *a, int ld, int nr, int nc, const double *w)
{
    for (int j = 0; j < nc; j++)
        for (int i = 0; i < nr; i++)
            *(so == 2 ? &a[(size_t)i * ld + j] : &CM(a, ld, i, j)) = CM(w, nr, i, j);
}

static int up(const char *c) { return toupper((unsigned char)*c); }

/* ---------- correlations and sums of squares (g02bl .. g02by) ---------- */

int ismiss(double v, double xm, int type) { return type == 1 ? v <= xm : v == xm; }

/* Means, standard deviations and sums of squares and cross-products about zero of the variables kvar
   (casewise: cases with a missing value in any of them are dropped; pairwise: each pair uses the
   cases where both are present, with its count in cnt). */
void sspz_common(int so, int n, int m, const double *x, int ldx, const int *miss, const double *xmiss,
                        int mistyp, int nv, const int *kvar, double *xbar, double *std, double *sspz, int lds,
                        double *rz, int ldr, int *ncases, double *cnt, int ldc, int pairwise, char *errbuf,
                        int *ifail, int64_t errbuf_len, int few_code, int few_ifail)
{
    double *X = get2(so, x, ldx, n, m), *S = calloc((size_t)nv * nv, sizeof *S), *R = calloc((size_t)nv * nv, sizeof *R);
    double *C = calloc((size_t)nv * nv, sizeof *C);
    char *ok = malloc((size_t)n * nv), *keep = malloc(n);
    for (int i = 0; i < n; i++) {
        keep[i] = 1;
        for (int a = 0; a < nv; a++) {
            int j = kvar[a] - 1;
            ok[i * nv + a] = !(miss[j] == 1 && ismiss(CM(X, n, i, j), xmiss[j], mistyp));
            if (!ok[i * nv + a]) keep[i] = 0;
        }
    }
    int minc = n;
    for (int a = 0; a < nv; a++) {
        int ja = kvar[a] - 1;
        double s = 0, s2 = 0, k = 0;
        for (int i = 0; i < n; i++)
            if (pairwise ? ok[i * nv + a] : keep[i]) { s += CM(X, n, i, ja); k++; }
        xbar[a] = k > 0 ? s / k : 0;
        for (int i = 0; i < n; i++)
            if (pairwise ? ok[i * nv + a] : keep[i]) s2 += pow(CM(X, n, i, ja) - xbar[a], 2);
        std[a] = k > 1 ? sqrt(s2 / (k - 1)) : 0;
        for (int b = 0; b < nv; b++) {
            int jb = kvar[b] - 1;
            double sab = 0, saa = 0, sbb = 0, c = 0;
            for (int i = 0; i < n; i++)
                if (pairwise ? ok[i * nv + a] && ok[i * nv + b] : keep[i]) {
                    double u = CM(X, n, i, ja), v = CM(X, n, i, jb);
                    sab += u * v; saa += u * u; sbb += v * v; c++;
                }
            CM(S, nv, a, b) = sab;
            CM(R, nv, a, b) = saa > 0 && sbb > 0 ? sab / sqrt(saa * sbb) : 0;
            CM(C, nv, a, b) = c;
            if (c < minc) minc = (int)c;
        }
    }
    *ncases = minc;
    put2(so, sspz, lds, nv, nv, S);
    put2(so, rz, ldr, nv, nv, R);
    if (cnt) put2(so, cnt, ldc, nv, nv, C);
    if (!pairwise && minc == 0)
        stub_err(errbuf, errbuf_len, ifail, 6, 99992, NULL);
    else if (minc < 2)
        stub_err(errbuf, errbuf_len, ifail, few_ifail, few_code, NULL);
    free(X); free(S); free(R); free(C); free(ok); free(keep);
}

int sspz_check(int n, int m, int ldx, int nv, const int *kvar, int lds, int ldr, char *errbuf, int *ifail,
                      int64_t errbuf_len)
{
    if (n < 2) stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n);
    else if (nv < 2 || nv > m) stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %d", nv, m);
    else if (ldx < n) stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %d", ldx, n);
    else if (lds < nv) stub_err(errbuf, errbuf_len, ifail, 3, 99996, "%d %d", lds, nv);
    else if (ldr < nv) stub_err(errbuf, errbuf_len, ifail, 3, 99995, "%d %d", ldr, nv);
    else {
        for (int a = 0; a < nv; a++)
            if (kvar[a] < 1 || kvar[a] > m) {
                stub_err(errbuf, errbuf_len, ifail, 4, 99993, "%d %d %d", a + 1, kvar[a], m);
                return 1;
            }
        return 0;
    }
    return 1;
}

void G02BLFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *mistyp, int *nvars,
             int *kvar, double *xbar, double *std, double *sspz, int *ldsspz, double *rz, int *ldrz, int *ncases,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (sspz_check(*n, *m, *ldx, *nvars, kvar, *ldsspz, *ldrz, errbuf, ifail, errbuf_len)) return;
    if (*mistyp != 0 && *mistyp != 1) { stub_err(errbuf, errbuf_len, ifail, 5, 99994, "%d", *mistyp); return; }
    sspz_common(*sorder, *n, *m, x, *ldx, miss, xmiss, *mistyp, *nvars, kvar, xbar, std, sspz, *ldsspz, rz, *ldrz,
                ncases, NULL, 0, 0, errbuf, ifail, errbuf_len, 99991, 7);
}

void G02BMFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *nvars, int *kvar,
             double *xbar, double *std, double *sspz, int *ldsspz, double *rz, int *ldrz, int *ncases, double *cnt,
             int *ldcnt, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (sspz_check(*n, *m, *ldx, *nvars, kvar, *ldsspz, *ldrz, errbuf, ifail, errbuf_len)) return;
    if (*ldcnt < *nvars) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %d", *ldcnt, *nvars); return; }
    sspz_common(*sorder, *n, *m, x, *ldx, miss, xmiss, 0, *nvars, kvar, xbar, std, sspz, *ldsspz, rz, *ldrz,
                ncases, cnt, *ldcnt, 1, errbuf, ifail, errbuf_len, 99992, 5);
}

/* Average ranks (ties share their mean rank) of v over the cases with use[i] set. */
static void ranks(int n, const double *v, const char *use, double *r)
{
    for (int i = 0; i < n; i++) {
        r[i] = 0;
        if (!use[i]) continue;
        r[i] = 1;
        for (int j = 0; j < n; j++)
            if (use[j] && j != i) r[i] += v[j] < v[i] ? 1 : v[j] == v[i] ? 0.5 : 0;
    }
}

/* Spearman's coefficient (Pearson's of the average ranks) and Kendall's tau-b of a and b over the cases in use. */
static void rcorr(int n, const double *a, const double *b, const char *use, double *sp, double *kt)
{
    double *ra = malloc(n * sizeof *ra), *rb = malloc(n * sizeof *rb), ma = 0, mb = 0, k = 0;
    ranks(n, a, use, ra);
    ranks(n, b, use, rb);
    for (int i = 0; i < n; i++) if (use[i]) { ma += ra[i]; mb += rb[i]; k++; }
    ma /= k; mb /= k;
    double sab = 0, saa = 0, sbb = 0, s = 0, ta = 0, tb = 0;
    for (int i = 0; i < n; i++) {
        if (!use[i]) continue;
        sab += (ra[i] - ma) * (rb[i] - mb); saa += pow(ra[i] - ma, 2); sbb += pow(rb[i] - mb, 2);
        for (int j = i + 1; j < n; j++) {
            if (!use[j]) continue;
            double da = (a[i] > a[j]) - (a[i] < a[j]), db = (b[i] > b[j]) - (b[i] < b[j]);
            s += da * db; ta += da * da; tb += db * db;
        }
    }
    *sp = saa > 0 && sbb > 0 ? sab / sqrt(saa * sbb) : 0;
    *kt = ta > 0 && tb > 0 ? s / sqrt(ta * tb) : 0;
    free(ra); free(rb);
}

/* Spearman (itype 1, upper triangle), Kendall (-1, upper triangle) or both (0: Spearman above, Kendall
   below the unit diagonal). mode 0: all cases; 1: casewise deletion; 2: pairwise deletion (counts in cnt).
   With overwrite the ranks replace x for the cases used. */
static void rank_common(int so, int n, int m, double *x, int ldx, const int *miss, const double *xmiss, int itype,
                        double *rr, int ldrr, int *ncases, int *incase, double *cnt, int ldc, int mode, int overwrite,
                        char *errbuf, int *ifail, int64_t errbuf_len, int itcode, int rrcode, int fewcode)
{
    *ifail = 0;
    if (n < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n); return; }
    if (m < 2) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", m); return; }
    if (ldx < n) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %d", ldx, n); return; }
    if (ldrr < m) { stub_err(errbuf, errbuf_len, ifail, 3, rrcode, "%d %d", ldrr, m); return; }
    if (itype < -1 || itype > 1) { stub_err(errbuf, errbuf_len, ifail, 4, itcode, "%d", itype); return; }
    double *X = get2(so, x, ldx, n, m), *R = calloc((size_t)m * m, sizeof *R), *C = calloc((size_t)m * m, sizeof *C);
    char *ok = malloc((size_t)n * m), *use = malloc(n);
    int kept = 0, minc = n;
    for (int i = 0; i < n; i++) {
        use[i] = 1;
        for (int j = 0; j < m; j++) {
            ok[j * n + i] = !(mode && miss[j] == 1 && CM(X, n, i, j) == xmiss[j]);
            if (!ok[j * n + i]) use[i] = 0;
        }
        if (mode != 1) use[i] = 1;
        kept += use[i];
        if (incase) incase[i] = use[i];
    }
    for (int a = 0; a < m; a++) {
        CM(R, m, a, a) = 1;
        for (int b = a; b < m; b++) {
            char *u = use;
            if (mode == 2) {
                u = malloc(n);
                for (int i = 0; i < n; i++) u[i] = ok[a * n + i] && ok[b * n + i];
            }
            int c = 0;
            for (int i = 0; i < n; i++) c += u[i];
            CM(C, m, a, b) = CM(C, m, b, a) = c;
            if (c < minc) minc = c;
            if (b > a) {
                double sp, kt;
                rcorr(n, &CM(X, n, 0, a), &CM(X, n, 0, b), u, &sp, &kt);
                CM(R, m, a, b) = itype == -1 ? kt : sp;
                if (itype == 0) CM(R, m, b, a) = kt;
            }
            if (u != use) free(u);
        }
    }
    if (overwrite) {
        double *r = malloc(n * sizeof *r);
        for (int j = 0; j < m; j++) {
            ranks(n, &CM(X, n, 0, j), use, r);
            for (int i = 0; i < n; i++) if (use[i]) CM(X, n, i, j) = r[i];
        }
        put2(so, x, ldx, n, m, X);
        free(r);
    }
    put2(so, rr, ldrr, m, m, R);
    if (cnt) put2(so, cnt, ldc, m, m, C);
    if (ncases) *ncases = mode == 2 ? minc : kept;
    if ((mode == 1 && kept < 2) || (mode == 2 && minc < 2)) stub_err(errbuf, errbuf_len, ifail, 5, fewcode, NULL);
    free(X); free(R); free(C); free(ok); free(use);
}

void G02BNFT(int *sorder, int *n, int *m, double *x, int *ldx, int *itype, double *rr, int *ldrr, int *kworka,
             int *kworkb, double *work1, double *work2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    rank_common(*sorder, *n, *m, x, *ldx, NULL, NULL, *itype, rr, *ldrr, NULL, NULL, NULL, 0, 0, 1, errbuf, ifail,
                errbuf_len, 99995, 99996, 0);
}

void G02BQFT(int *sorder, int *n, int *m, double *x, int *ldx, int *itype, double *rr, int *ldrr, int *kworka,
             int *kworkb, double *work1, double *work2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    rank_common(*sorder, *n, *m, x, *ldx, NULL, NULL, *itype, rr, *ldrr, NULL, NULL, NULL, 0, 0, 0, errbuf, ifail,
                errbuf_len, 99995, 99996, 0);
}

void G02BPFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *itype, double *rr,
             int *ldrr, int *ncases, int *incase, int *kworka, int *kworkb, int *kworkc, double *work1,
             double *work2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    rank_common(*sorder, *n, *m, x, *ldx, miss, xmiss, *itype, rr, *ldrr, ncases, incase, NULL, 0, 1, 1, errbuf,
                ifail, errbuf_len, 99995, 99996, 99994);
}

void G02BRFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *itype, double *rr,
             int *ldrr, int *ncases, int *incase, int *kworka, int *kworkb, int *kworkc, double *work1,
             double *work2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    rank_common(*sorder, *n, *m, x, *ldx, miss, xmiss, *itype, rr, *ldrr, ncases, incase, NULL, 0, 1, 0, errbuf,
                ifail, errbuf_len, 99995, 99996, 99994);
}

void G02BSFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *itype, double *rr,
             int *ldrr, int *ncases, double *cnt, int *ldcnt, int *kworka, int *kworkb, int *kworkc, int *kworkd,
             double *work1, double *work2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    rank_common(*sorder, *n, *m, x, *ldx, miss, xmiss, *itype, rr, *ldrr, ncases, NULL, cnt, *ldcnt, 2, 0, errbuf,
                ifail, errbuf_len, 99994, 99995, 99993);
}

/* Updates weighted means and the packed sums of squares and cross-products (about the mean, 'M', or
   about zero, 'Z') with one observation of weight wt. */
void G02BTFT(char *mean, int *m, double *wt, double *x, int *incx, double *sw, double *xbar, double *c,
             char *errbuf, int *ifail, int64_t mean_len, int64_t errbuf_len)
{
    int mc = up(mean), M = *m;
    *ifail = 0;
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", M); return; }
    if (*incx < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", *incx); return; }
    if (*sw < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%g", *sw); return; }
    if (*sw + *wt < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%g", *sw + *wt); return; }
    if (mc != 'M' && mc != 'Z') { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%c", *mean); return; }
    double swn = *sw + *wt, *d = malloc(M * sizeof *d);
    if (swn == 0) { free(d); return; }
    for (int j = 0; j < M; j++) d[j] = x[j * *incx] - xbar[j];
    for (int j = 0; j < M; j++)
        for (int i = 0; i <= j; i++)
            c[PK(i, j)] += mc == 'M' ? *wt * *sw / swn * d[i] * d[j] : *wt * x[i * *incx] * x[j * *incx];
    for (int j = 0; j < M; j++) xbar[j] += *wt / swn * d[j];
    *sw = swn;
    free(d);
}

/* Weighted means and packed sums of squares and cross-products of the columns of x. */
void G02BUFT(int *sorder, char *mean, char *weight, int *n, int *m, double *x, int *ldx, double *wt, double *sw,
             double *wmean, double *c, char *errbuf, int *ifail, int64_t mean_len, int64_t weight_len,
             int64_t errbuf_len)
{
    int mc = up(mean), wc = up(weight), N = *n, M = *m;
    *ifail = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", M); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *ldx, N); return; }
    if (mc != 'M' && mc != 'Z') { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%c", *mean); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 3, 99995, "%c", *weight); return; }
    for (int i = 0; wc == 'W' && i < N; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 4, 99994, "%d", i + 1); return; }
    double *X = get2(*sorder, x, *ldx, N, M), s = 0;
    for (int i = 0; i < N; i++) s += wc == 'W' ? wt[i] : 1;
    for (int j = 0; j < M; j++) {
        wmean[j] = 0;
        for (int i = 0; i < N; i++) wmean[j] += (wc == 'W' ? wt[i] : 1) * CM(X, N, i, j);
        wmean[j] = s > 0 ? wmean[j] / s : 0;
    }
    for (int j = 0; j < M; j++)
        for (int k = 0; k <= j; k++) {
            double t = 0, mk = mc == 'M' ? wmean[k] : 0, mj = mc == 'M' ? wmean[j] : 0;
            for (int i = 0; i < N; i++) t += (wc == 'W' ? wt[i] : 1) * (CM(X, N, i, k) - mk) * (CM(X, N, i, j) - mj);
            c[PK(k, j)] = t;
        }
    *sw = s;
    free(X);
}

/* Turns packed sums of squares and cross-products into correlations in place. */
void G02BWFT(int *m, double *r, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m, zero = 0;
    *ifail = 0;
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", M); return; }
    double *d = malloc(M * sizeof *d);
    for (int j = 0; j < M; j++) { d[j] = r[PK(j, j)] > 0 ? sqrt(r[PK(j, j)]) : 0; if (d[j] == 0) zero = 1; }
    for (int j = 0; j < M; j++)
        for (int i = 0; i <= j; i++)
            r[PK(i, j)] = d[i] > 0 && d[j] > 0 ? (i == j ? 1 : r[PK(i, j)] / (d[i] * d[j])) : 0;
    free(d);
    if (zero) stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL);
}

/* Weighted means, standard deviations, variance-covariance and correlation matrices (divisor sw - 1). */
void G02BXFT(int *sorder, char *weight, int *n, int *m, double *x, int *ldx, double *wt, double *xbar, double *std,
             double *v, int *ldv, double *r, char *errbuf, int *ifail, int64_t weight_len, int64_t errbuf_len)
{
    int wc = up(weight), N = *n, M = *m, nz = 0, zero = 0;
    *ifail = 0;
    if (N <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", M); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *ldx, N); return; }
    if (*ldv < M) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldv, M); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 2, 99995, "%c", *weight); return; }
    double s = 0;
    for (int i = 0; i < N; i++) {
        double w = wc == 'W' ? wt[i] : 1;
        if (w < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, NULL); return; }
        s += w; nz += w > 0;
    }
    if (nz < 2) { stub_err(errbuf, errbuf_len, ifail, 4, 99991, "%d", nz); return; }
    if (s <= 1) { stub_err(errbuf, errbuf_len, ifail, 4, 99993, "%g", s); return; }
    double *X = get2(*sorder, x, *ldx, N, M), *V = malloc((size_t)M * M * sizeof *V), *R = malloc((size_t)M * M * sizeof *R);
    for (int j = 0; j < M; j++) {
        xbar[j] = 0;
        for (int i = 0; i < N; i++) xbar[j] += (wc == 'W' ? wt[i] : 1) * CM(X, N, i, j);
        xbar[j] /= s;
    }
    for (int j = 0; j < M; j++)
        for (int k = 0; k < M; k++) {
            double t = 0;
            for (int i = 0; i < N; i++) t += (wc == 'W' ? wt[i] : 1) * (CM(X, N, i, j) - xbar[j]) * (CM(X, N, i, k) - xbar[k]);
            CM(V, M, j, k) = t / (s - 1);
        }
    for (int j = 0; j < M; j++) { std[j] = sqrt(CM(V, M, j, j)); if (std[j] == 0) zero = 1; }
    for (int j = 0; j < M; j++)
        for (int k = 0; k < M; k++)
            CM(R, M, j, k) = std[j] > 0 && std[k] > 0 ? (j == k ? 1 : CM(V, M, j, k) / (std[j] * std[k])) : 0;
    put2(*sorder, v, *ldv, M, M, V);
    put2(*sorder, r, *ldv, M, M, R);
    free(X); free(V); free(R);
    if (zero) stub_err(errbuf, errbuf_len, ifail, 5, 99992, NULL);
}

/* Partial correlations of the ny variables with isz < 0 given the nx variables with isz > 0:
   S = Ryy - Ryx Rxx^-1 Rxy, p = S(i,j) / sqrt(S(i,i) S(j,j)). */
void G02BYFT(int *sorder, int *m, int *ny, int *nx, int *isz, double *r, int *ldr, double *p, int *ldp, double *wk,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m, NY = *ny, NX = *nx, cy = 0, cx = 0;
    *ifail = 0;
    if (M <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", M); return; }
    if (NY <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", NY); return; }
    if (NX < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", NX); return; }
    if (NY + NX > M) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d %d", NY, NX, M); return; }
    if (*ldr < M) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *ldr, M); return; }
    if (*ldp < NY) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *ldp, NY); return; }
    for (int j = 0; j < M; j++) { cy += isz[j] < 0; cx += isz[j] > 0; }
    if (cy != NY) { stub_err(errbuf, errbuf_len, ifail, 2, 99993, "%d %d", cy, NY); return; }
    if (cx != NX) { stub_err(errbuf, errbuf_len, ifail, 2, 99992, "%d %d", cx, NX); return; }
    double *R = get2(*sorder, r, *ldr, M, M), *A = malloc((size_t)NX * NX * sizeof *A);
    double *B = malloc((size_t)NX * NY * sizeof *B), *S = malloc((size_t)NY * NY * sizeof *S);
    int *iy = malloc(M * sizeof *iy), *ix = malloc(M * sizeof *ix), a = 0, b = 0;
    for (int j = 0; j < M; j++) { if (isz[j] < 0) iy[a++] = j; else if (isz[j] > 0) ix[b++] = j; }
    for (int j = 0; j < NX; j++) {
        for (int i = 0; i < NX; i++) CM(A, NX, i, j) = CM(R, M, ix[i], ix[j]);
        for (int i = 0; i < NY; i++) CM(B, NX, j, i) = CM(R, M, ix[j], iy[i]);
    }
    if (LAPACKE_dposv(LAPACK_COL_MAJOR, 'U', NX, NY, A, NX, B, NX) != 0)
        stub_err(errbuf, errbuf_len, ifail, 3, 99991, NULL);
    else {
        for (int j = 0; j < NY; j++)
            for (int i = 0; i < NY; i++) {
                double t = CM(R, M, iy[i], iy[j]);
                for (int k = 0; k < NX; k++) t -= CM(R, M, iy[i], ix[k]) * CM(B, NX, k, j);
                CM(S, NY, i, j) = t;
            }
        int zero = 0, big = 0;
        for (int j = 0; j < NY; j++) zero |= CM(S, NY, j, j) <= 0;
        for (int j = 0; j < NY; j++)
            for (int i = 0; i < NY; i++) {
                double d = CM(S, NY, i, i) * CM(S, NY, j, j);
                double v = i == j ? 1 : d > 0 ? CM(S, NY, i, j) / sqrt(d) : 0;
                big |= fabs(v) > 1;
                CM(S, NY, i, j) = v;
            }
        put2(*sorder, p, *ldp, NY, NY, S);
        if (zero || big) stub_err(errbuf, errbuf_len, ifail, 4, zero && big ? 99989 : zero ? 99988 : 99987, NULL);
    }
    free(R); free(A); free(B); free(S); free(iy); free(ix);
}

/* ---------- simple linear regression (g02ca, g02cb, g02cc) ---------- */

/* result: means, standard deviations, r, slope, constant, their standard errors and t values, then the
   analysis of regression table (SS, df, MS, F for regression; SS, df, MS about it; SS, df total). */
int simple_reg(int n, const double *x, const double *y, const char *use, int icpt, double *res)
{
    double k = 0, mx = 0, my = 0, sxx = 0, syy = 0, sxy = 0, zxx = 0, zyy = 0, zxy = 0;
    for (int i = 0; i < n; i++) if (use[i]) { mx += x[i]; my += y[i]; k++; }
    mx /= k; my /= k;
    for (int i = 0; i < n; i++) {
        if (!use[i]) continue;
        sxx += pow(x[i] - mx, 2); syy += pow(y[i] - my, 2); sxy += (x[i] - mx) * (y[i] - my);
        zxx += x[i] * x[i]; zyy += y[i] * y[i]; zxy += x[i] * y[i];
    }
    memset(res, 0, 20 * sizeof *res);
    res[0] = mx; res[1] = my; res[2] = sqrt(sxx / (k - 1)); res[3] = sqrt(syy / (k - 1));
    if (icpt ? sxx == 0 || syy == 0 : zxx == 0 || zyy == 0) return 1;
    double b = icpt ? sxy / sxx : zxy / zxx, tot = icpt ? syy : zyy, reg = icpt ? b * sxy : b * zxy;
    double dfr = icpt ? k - 2 : k - 1, mse = (tot - reg) / dfr;
    res[4] = icpt ? sxy / sqrt(sxx * syy) : zxy / sqrt(zxx * zyy);
    res[5] = b;
    res[7] = sqrt(mse / (icpt ? sxx : zxx));
    res[9] = b / res[7];
    if (icpt) {
        res[6] = my - b * mx;
        res[8] = sqrt(mse * (1 / k + mx * mx / sxx));
        res[10] = res[6] / res[8];
    }
    res[11] = reg; res[12] = 1; res[13] = reg; res[14] = reg / mse;
    res[15] = tot - reg; res[16] = dfr; res[17] = mse;
    res[18] = tot; res[19] = dfr + 1;
    return 0;
}

void G02CAFT(int *n, double *x, double *y, double *result, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*n <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    char *use = malloc(*n);
    memset(use, 1, *n);
    if (simple_reg(*n, x, y, use, 1, result)) stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL);
    free(use);
}

void G02CBFT(int *n, double *x, double *y, double *result, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*n <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    char *use = malloc(*n);
    memset(use, 1, *n);
    if (simple_reg(*n, x, y, use, 0, result)) stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL);
    free(use);
}

/* As G02CA, omitting each case with x = xmiss or y = ymiss; result[20] is the number of cases used. */
void G02CCFT(int *n, double *x, double *y, double *xmiss, double *ymiss, double *result, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    *ifail = 0;
    if (*n <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    char *use = malloc(*n);
    int k = 0;
    for (int i = 0; i < *n; i++) { use[i] = x[i] != *xmiss && y[i] != *ymiss; k += use[i]; }
    result[20] = k;
    if (k <= 2) stub_err(errbuf, errbuf_len, ifail, 2, 99997, NULL);
    else if (simple_reg(*n, x, y, use, 1, result)) stub_err(errbuf, errbuf_len, ifail, 3, 99998, NULL);
    result[20] = k;
    free(use);
}

/* ---------- multiple linear regression (g02da .. g02dn) ----------
   State shared through q (n by ip+1, column-major): column 0 holds Q'y (weighted), columns 1..ip hold R
   on and above the diagonal and the Householder vectors below it; p[0..ip-1] holds their scalars,
   p[ip..2ip-1] the singular values of R and p[2ip..] the ip by ip matrix P' (right singular vectors as rows). */

/* Least squares from R (ip by ip upper triangle, leading dimension ldr) and c1 = the first ip elements of
   Q'y, through the SVD R = U S P': rank k = number of s_i > tol s_1 (kfix > 0 fixes it), b = P S+ U' c1.
   sv, pt get S and P', cv the ip by ip matrix P S+^2 P' (each may be NULL); *extra is the part of |c1|^2
   outside the rank. Returns the LAPACK info. */
int fit_r(int ip, const double *r, int ldr, const double *c1, double tol, int kfix, double *b, double *sv,
                 double *pt, double *cv, int *rank, double *extra)
{
    size_t q = (size_t)ip * ip;
    double *a = calloc(q, sizeof *a), *u = malloc(q * sizeof *u), *vt = malloc(q * sizeof *vt);
    double *s = malloc(ip * sizeof *s), *sup = malloc(ip * sizeof *sup), *uc = malloc(ip * sizeof *uc);
    for (int j = 0; j < ip; j++)
        for (int i = 0; i <= j; i++) CM(a, ip, i, j) = CM(r, ldr, i, j);
    int info = LAPACKE_dgesvd(LAPACK_COL_MAJOR, 'A', 'A', ip, ip, a, ip, s, u, ip, vt, ip, sup), k = 0;
    while (k < ip && s[k] > 0 && s[k] > tol * s[0]) k++;
    if (kfix > 0 && kfix <= ip) k = kfix;
    *extra = 0;
    for (int i = 0; i < ip; i++) {
        uc[i] = 0;
        for (int l = 0; l < ip; l++) uc[i] += CM(u, ip, l, i) * c1[l];
        if (i >= k) *extra += uc[i] * uc[i];
    }
    for (int j = 0; j < ip; j++) {
        b[j] = 0;
        for (int i = 0; i < k; i++) b[j] += CM(vt, ip, i, j) * uc[i] / s[i];
        for (int l = 0; cv && l < ip; l++) {
            double t = 0;
            for (int i = 0; i < k; i++) t += CM(vt, ip, i, j) * CM(vt, ip, i, l) / (s[i] * s[i]);
            CM(cv, ip, j, l) = t;
        }
    }
    if (sv) memcpy(sv, s, ip * sizeof *s);
    if (pt) memcpy(pt, vt, q * sizeof *vt);
    *rank = k;
    free(a); free(u); free(vt); free(s); free(sup); free(uc);
    return info;
}

/* Covariance s2 cv packed (upper triangle by columns) and standard errors. */
void cov_se(int ip, const double *cv, double s2, double *cov, double *se)
{
    for (int j = 0; j < ip; j++) {
        for (int i = 0; i <= j; i++) cov[PK(i, j)] = s2 * CM(cv, ip, i, j);
        se[j] = sqrt(fmax(cov[PK(j, j)], 0));
    }
}

/* Applies H_k = I - tau v v' (v = (1, a(k+1..n-1, k)) stored below the diagonal of column k) to z. */
static void apply_h(int n, const double *a, int lda, int k, double tau, double *z)
{
    double s = z[k];
    for (int i = k + 1; i < n; i++) s += CM(a, lda, i, k) * z[i];
    z[k] -= tau * s;
    for (int i = k + 1; i < n; i++) z[i] -= tau * s * CM(a, lda, i, k);
}

void G02DAFT(int *sorder, char *mean, char *weight, int *n, double *x, int *ldx, int *m, int *isx, int *ip,
             double *y, double *wt, double *rss, int *idf, double *b, double *se, double *cov, double *res, double *h,
             double *q, int *ldq, int *svd, int *irank, double *p, double *tol, double *wk, char *errbuf, int *ifail,
             int64_t mean_len, int64_t weight_len, int64_t errbuf_len)
{
    int mc = up(mean), wc = up(weight), N = *n, M = *m, P = *ip, cnt = 0, neff = 0;
    *ifail = 0;
    if (N < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", M); return; }
    if (*ldx < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *ldx, N); return; }
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99988, "%d", P); return; }
    if (P > N) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", P, N); return; }
    if (*ldq < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99989, "%d %d", *ldq, N); return; }
    if (*tol < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99990, "%g", *tol); return; }
    if (mc != 'M' && mc != 'Z') { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%c", *mean); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 2, 99995, "%c", *weight); return; }
    for (int i = 0; i < N; i++) {
        if (wc == 'W' && wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d", i + 1); return; }
        neff += wc == 'W' ? wt[i] > 0 : 1;
    }
    for (int j = 0; j < M; j++) {
        if (isx[j] < 0) { stub_err(errbuf, errbuf_len, ifail, 4, 99986, "%d", j + 1); return; }
        cnt += isx[j] > 0;
    }
    if (cnt + (mc == 'M') != P) { stub_err(errbuf, errbuf_len, ifail, 4, 99987, "%d", P); return; }
    double *X = get2(*sorder, x, *ldx, N, M), *Q = calloc((size_t)N * (P + 1), sizeof *Q);
    double *D = malloc((size_t)N * P * sizeof *D), *A = Q + N, *cv = malloc((size_t)P * P * sizeof *cv), extra;
    for (int i = 0; i < N; i++) {
        int c = 0;
        if (mc == 'M') CM(D, N, i, c++) = 1;
        for (int j = 0; j < M; j++) if (isx[j] > 0) CM(D, N, i, c++) = CM(X, N, i, j);
        double s = sqrt(wc == 'W' ? wt[i] : 1);
        Q[i] = s * y[i];
        for (int j = 0; j < P; j++) CM(A, N, i, j) = s * CM(D, N, i, j);
    }
    double *Aw = malloc((size_t)N * P * sizeof *Aw);
    memcpy(Aw, A, (size_t)N * P * sizeof *Aw);
    LAPACKE_dgeqrf(LAPACK_COL_MAJOR, N, P, A, N, p);
    LAPACKE_dormqr(LAPACK_COL_MAJOR, 'L', 'T', N, 1, P, A, N, p, Q, N);
    if (fit_r(P, A, N, Q, *tol, 0, b, p + P, p + 2 * P, cv, irank, &extra)) {
        stub_err(errbuf, errbuf_len, ifail, 6, 99993, NULL);
    } else {
        *rss = extra;
        for (int i = P; i < N; i++) *rss += Q[i] * Q[i];
        *svd = *irank < P;
        *idf = neff - *irank;
        cov_se(P, cv, *idf > 0 ? *rss / *idf : 0, cov, se);
        for (int i = 0; i < N; i++) {
            double f = 0, hh = 0;
            for (int j = 0; j < P; j++) {
                f += CM(D, N, i, j) * b[j];
                for (int l = 0; l < P; l++) hh += CM(Aw, N, i, j) * CM(cv, P, j, l) * CM(Aw, N, i, l);
            }
            res[i] = y[i] - f;
            h[i] = hh;
        }
        put2(*sorder, q, *ldq, N, P + 1, Q);
        if (*idf == 0) stub_err(errbuf, errbuf_len, ifail, 5, 99991, NULL);
    }
    free(X); free(Q); free(D); free(cv); free(Aw);
}

/* Adds ('A') or deletes ('D') one observation to or from R and Q'y by Givens rotations (deletion as in
   the LINPACK downdate), updating rss. q holds the ip by ip+1 top block. */
void G02DCFT(int *sorder, char *update, char *mean, char *weight, int *m, int *isx, double *q, int *ldq, int *ip,
             double *x, int *ix, double *y, double *wt, double *rss, double *wk, char *errbuf, int *ifail,
             int64_t update_len, int64_t mean_len, int64_t weight_len, int64_t errbuf_len)
{
    int uc = up(update), mc = up(mean), wc = up(weight), P = *ip, cnt = 0;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", P); return; }
    if (*ldq < P) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", *ldq, P); return; }
    if (*ix < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99989, "%d", *ix); return; }
    if (uc != 'A' && uc != 'D') { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%c", *update); return; }
    if (mc != 'M' && mc != 'Z') { stub_err(errbuf, errbuf_len, ifail, 1, 99991, "%c", *mean); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", *weight); return; }
    for (int j = 0; j < *m; j++) cnt += isx[j] > 0;
    if (mc == 'M' && cnt != P - 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99988, "%d %d", cnt, P - 1); return; }
    if (mc != 'M' && cnt != P) { stub_err(errbuf, errbuf_len, ifail, 1, 99990, "%d %d", cnt, P); return; }
    if (*rss < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%g", *rss); return; }
    if (wc == 'W' && *wt < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99992, "%g", *wt); return; }
    double *Q = get2(*sorder, q, *ldq, P, P + 1), *R = Q + P, *z = malloc(P * sizeof *z), sw = sqrt(wc == 'W' ? *wt : 1);
    double *cs = malloc(P * sizeof *cs), *sn = malloc(P * sizeof *sn), yv = sw * *y;
    int c = 0;
    if (mc == 'M') z[c++] = sw;
    for (int j = 0; j < *m; j++) if (isx[j] > 0) z[c++] = sw * x[j * *ix];
    if (uc == 'A') {
        for (int k = 0; k < P; k++) {
            double rr = hypot(CM(R, P, k, k), z[k]);
            if (rr == 0) continue;
            double co = CM(R, P, k, k) / rr, si = z[k] / rr;
            for (int j = k; j < P; j++) {
                double t = co * CM(R, P, k, j) + si * z[j];
                z[j] = co * z[j] - si * CM(R, P, k, j);
                CM(R, P, k, j) = t;
            }
            double t = co * Q[k] + si * yv;
            yv = co * yv - si * Q[k];
            Q[k] = t;
        }
        *rss += yv * yv;
    } else {
        double nrm = 0;
        for (int i = 0; i < P; i++) {
            double t = z[i];
            for (int l = 0; l < i; l++) t -= CM(R, P, l, i) * z[l];
            if (CM(R, P, i, i) == 0) { nrm = 2; break; }
            z[i] = t / CM(R, P, i, i);
            nrm += z[i] * z[i];
        }
        if (nrm >= 1) {
            stub_err(errbuf, errbuf_len, ifail, 3, 99995, NULL);
        } else {
            double alpha = sqrt(1 - nrm);
            for (int i = P - 1; i >= 0; i--) {
                double scale = alpha + fabs(z[i]), aa = alpha / scale, bb = z[i] / scale, nn = hypot(aa, bb);
                cs[i] = aa / nn; sn[i] = bb / nn; alpha = scale * nn;
            }
            for (int j = 0; j < P; j++) {
                double xx = 0;
                for (int i = j; i >= 0; i--) {
                    double t = cs[i] * xx + sn[i] * CM(R, P, i, j);
                    CM(R, P, i, j) = cs[i] * CM(R, P, i, j) - sn[i] * xx;
                    xx = t;
                }
            }
            double zeta = yv;
            for (int i = 0; i < P; i++) {
                Q[i] = (Q[i] - sn[i] * zeta) / cs[i];
                zeta = cs[i] * zeta - sn[i] * Q[i];
            }
            if (zeta * zeta > *rss) stub_err(errbuf, errbuf_len, ifail, 4, 99994, NULL);
            else *rss -= zeta * zeta;
        }
    }
    if (*ifail == 0) put2(*sorder, q, *ldq, P, P + 1, Q);
    free(Q); free(z); free(cs); free(sn);
}

/* Estimates from R and Q'y as left by g02da, g02dc, g02de or g02df; rss <= 0 on entry: computed from
   column 0 of q (then n rows). */
void G02DDFT(int *sorder, int *n, int *ip, double *q, int *ldq, double *rss, int *idf, double *b, double *se,
             double *cov, int *svd, int *irank, double *p, double *tol, double *wk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, P = *ip;
    *ifail = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", P); return; }
    if (*ldq < P) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *ldq, P); return; }
    if (*rss <= 0 && *ldq < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *ldq, P); return; }
    if (*tol < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%g", *tol); return; }
    int nr = *rss <= 0 ? N : P;
    double *Q = get2(*sorder, q, *ldq, nr, P + 1), *cv = malloc((size_t)P * P * sizeof *cv), extra;
    if (*rss <= 0) {
        *rss = 0;
        for (int i = P; i < N; i++) *rss += Q[i] * Q[i];
    }
    if (fit_r(P, Q + nr, nr, Q, *tol, 0, b, p + P, p + 2 * P, cv, irank, &extra)) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL);
    } else {
        *rss += extra;
        *svd = *irank < P;
        *idf = N - *irank;
        cov_se(P, cv, *idf > 0 ? *rss / *idf : 0, cov, se);
        if (*idf <= 0) stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL);
    }
    free(Q); free(cv);
}

/* Adds the variable x as column ip+1 of the QR in q (n by ip+2): Q'x, a new Householder reflector for
   rows ip..n-1 (its scalar in p[ip]), which is also applied to Q'y. With ip = 0 the weights are first
   applied to y in column 0. */
void G02DEFT(int *sorder, char *weight, int *n, int *ip, double *q, int *ldq, double *p, double *wt, double *x,
             double *rss, double *tol, char *errbuf, int *ifail, int64_t weight_len, int64_t errbuf_len)
{
    int wc = up(weight), N = *n, P = *ip;
    *ifail = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (P < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", P); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", *weight); return; }
    if (*ldq < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldq, N); return; }
    if (P >= N) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", P, N); return; }
    if (*tol <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%g", *tol); return; }
    for (int i = 0; wc == 'W' && i < N; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, "%d", i + 1); return; }
    double *Q = get2(*sorder, q, *ldq, N, P + 2), *z = Q + (size_t)N * (P + 1), nz = 0, tail = 0, tau;
    for (int i = 0; i < N; i++) {
        double s = sqrt(wc == 'W' ? wt[i] : 1);
        if (P == 0) Q[i] *= s;
        z[i] = s * x[i];
        nz += z[i] * z[i];
    }
    for (int k = 0; k < P; k++) apply_h(N, Q + N, N, k, p[k], z);
    for (int i = P; i < N; i++) tail += z[i] * z[i];
    if (nz == 0 || sqrt(tail) <= *tol * sqrt(nz)) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99995, NULL);
        *rss = 0;
        for (int i = P; i < N; i++) *rss += Q[i] * Q[i];
    } else {
        LAPACKE_dlarfg(N - P, &z[P], &z[P + 1], 1, &tau);
        p[P] = tau;
        apply_h(N, z - (size_t)N * P, N, P, tau, Q);
        *rss = 0;
        for (int i = P + 1; i < N; i++) *rss += Q[i] * Q[i];
        put2(*sorder, q, *ldq, N, P + 2, Q);
    }
    free(Q);
}

/* Deletes variable indx from R (ip by ip+1 top block of q): the columns after it move left and Givens
   rotations restore the triangle, carrying Q'y along; the last element of Q'y joins rss. */
void G02DFFT(int *sorder, int *ip, double *q, int *ldq, int *indx, double *rss, double *wk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int P = *ip, d = *indx - 1;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", P); return; }
    if (*ldq < P) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", *ldq, P); return; }
    if (*indx < 1 || *indx > P) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", *indx); return; }
    if (*rss < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%g", *rss); return; }
    double *Q = get2(*sorder, q, *ldq, P, P + 1), *R = Q + P;
    memmove(R + (size_t)d * P, R + (size_t)(d + 1) * P, (size_t)(P - 1 - d) * P * sizeof *Q);
    memset(R + (size_t)(P - 1) * P, 0, P * sizeof *Q);
    for (int j = d; j < P - 1; j++) {
        double a = CM(R, P, j, j), bq = CM(R, P, j + 1, j), rr = hypot(a, bq);
        if (rr == 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%d %d", j + 1, j + 2); break; }
        double co = a / rr, si = bq / rr;
        for (int l = j; l < P - 1; l++) {
            double t = co * CM(R, P, j, l) + si * CM(R, P, j + 1, l);
            CM(R, P, j + 1, l) = co * CM(R, P, j + 1, l) - si * CM(R, P, j, l);
            CM(R, P, j, l) = t;
        }
        double t = co * Q[j] + si * Q[j + 1];
        Q[j + 1] = co * Q[j + 1] - si * Q[j];
        Q[j] = t;
    }
    if (*ifail == 0) {
        *rss += Q[P - 1] * Q[P - 1];
        Q[P - 1] = 0;
        put2(*sorder, q, *ldq, P, P + 1, Q);
    }
    free(Q);
}

/* Refits the model in q (from g02da) to a new dependent variable y: Q'y by the stored reflectors, b from R
   with the given rank, residuals back through Q, cov rescaled by the new rss over the old. */
void G02DGFT(int *sorder, char *weight, int *n, double *wt, double *rss, int *ip, int *irank, double *cov, double *q,
             int *ldq, int *svd, double *p, double *y, double *b, double *se, double *res, double *wk, char *errbuf,
             int *ifail, int64_t weight_len, int64_t errbuf_len)
{
    int wc = up(weight), N = *n, P = *ip, K;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", P); return; }
    if (N < P) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", N, P); return; }
    if (*rss <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%g", *rss); return; }
    if (*ldq < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldq, N); return; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%c", *weight); return; }
    if (*irank <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99991, "%d", *irank); return; }
    if (!*svd && *irank != P) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", *irank, P); return; }
    if (*svd && *irank > P) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *irank, P); return; }
    for (int i = 0; wc == 'W' && i < N; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, "%d", i + 1); return; }
    double *Q = get2(*sorder, q, *ldq, N, P + 1), *A = Q + N, *e = malloc(N * sizeof *e), extra, rnew = 0;
    for (int i = 0; i < N; i++) Q[i] = sqrt(wc == 'W' ? wt[i] : 1) * y[i];
    for (int k = 0; k < P; k++) apply_h(N, A, N, k, p[k], Q);
    fit_r(P, A, N, Q, 0, *irank, b, NULL, NULL, NULL, &K, &extra);
    for (int i = 0; i < N; i++) {
        e[i] = Q[i];
        if (i < P) for (int j = i; j < P; j++) e[i] -= CM(A, N, i, j) * b[j];
        else rnew += Q[i] * Q[i];
    }
    rnew += extra;
    for (int k = P - 1; k >= 0; k--) apply_h(N, A, N, k, p[k], e);
    for (int i = 0; i < N; i++) {
        double w = wc == 'W' ? wt[i] : 1;
        res[i] = w > 0 ? e[i] / sqrt(w) : 0;
    }
    for (int j = 0; j < P; j++) {
        for (int i = 0; i <= j; i++) cov[PK(i, j)] *= rnew / *rss;
        se[j] = sqrt(fmax(cov[PK(j, j)], 0));
    }
    *rss = rnew;
    put2(*sorder, q, *ldq, N, P + 1, Q);
    free(Q); free(e);
}

/* Estimates under iconst constraints c'b = 0 for a model of rank ip - iconst (P' from g02da in p):
   b = b0 - P2 (c'P2)^-1 c'b0 with P2 the right singular vectors of the null space; cov = A cov0 A',
   A = I - P2 (c'P2)^-1 c'. */
void G02DKFT(int *sorder, int *ip, int *iconst, double *p, double *c, int *ldc, double *b, double *rss, int *idf,
             double *se, double *cov, double *wk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int P = *ip, K = *iconst, k = P - K;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", P); return; }
    if (K <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", K); return; }
    if (K >= P) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", K, P); return; }
    if (*ldc < P) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldc, P); return; }
    if (*rss <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%g", *rss); return; }
    if (*idf <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d", *idf); return; }
    double *C = get2(*sorder, c, *ldc, P, K), *sv = p + P, *vt = p + 2 * P;
    double *Mt = malloc((size_t)K * K * sizeof *Mt), *Y = malloc((size_t)K * (P + 1) * sizeof *Y);
    double *A = malloc((size_t)P * P * sizeof *A), *c0 = calloc((size_t)P * P, sizeof *c0), *c1 = malloc((size_t)P * P * sizeof *c1);
    int *piv = malloc(K * sizeof *piv);
    for (int a = 0; a < K; a++) {
        for (int l = 0; l < K; l++) {
            double t = 0;
            for (int i = 0; i < P; i++) t += CM(C, P, i, a) * CM(vt, P, k + l, i);
            CM(Mt, K, a, l) = t;
        }
        double t = 0;
        for (int i = 0; i < P; i++) { t += CM(C, P, i, a) * b[i]; CM(Y, K, a, i + 1) = CM(C, P, i, a); }
        CM(Y, K, a, 0) = t;
    }
    if (LAPACKE_dgesv(LAPACK_COL_MAJOR, K, P + 1, Mt, K, piv, Y, K) != 0) {
        stub_err(errbuf, errbuf_len, ifail, 2, 99994, NULL);
    } else {
        double s2 = *rss / *idf;
        for (int i = 0; i < P; i++) {
            for (int l = 0; l < K; l++) b[i] -= CM(vt, P, k + l, i) * CM(Y, K, l, 0);
            for (int j = 0; j < P; j++) {
                double t = i == j;
                for (int l = 0; l < K; l++) t -= CM(vt, P, k + l, i) * CM(Y, K, l, j + 1);
                CM(A, P, i, j) = t;
                for (int l = 0; l < k; l++) CM(c0, P, i, j) += CM(vt, P, l, i) * CM(vt, P, l, j) / (sv[l] * sv[l]);
            }
        }
        for (int i = 0; i < P; i++)
            for (int j = 0; j < P; j++) {
                double t = 0;
                for (int l = 0; l < P; l++) t += CM(A, P, i, l) * CM(c0, P, l, j);
                CM(c1, P, i, j) = t;
            }
        for (int i = 0; i < P; i++)
            for (int j = 0; j < P; j++) {
                double t = 0;
                for (int l = 0; l < P; l++) t += CM(c1, P, i, l) * CM(A, P, j, l);
                CM(c0, P, i, j) = t;
            }
        cov_se(P, c0, s2, cov, se);
    }
    free(C); free(Mt); free(Y); free(A); free(c0); free(c1); free(piv);
}

/* Estimable function f'b: estimable when f is orthogonal to the null-space vectors of P' (rows irank..ip-1). */
void G02DNFT(int *ip, int *irank, double *b, double *cov, double *p, double *f, int *est, double *stat,
             double *sestat, double *t, double *tol, double *wk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int P = *ip, k = *irank;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", P); return; }
    if (k < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", k); return; }
    if (k > P) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", k, P); return; }
    double *vt = p + 2 * P, nf = 0, nz = 0, tl = *tol > 0 ? *tol : sqrt(DBL_EPSILON);
    for (int i = 0; i < P; i++) nf += f[i] * f[i];
    for (int l = k; l < P; l++) {
        double s = 0;
        for (int i = 0; i < P; i++) s += CM(vt, P, l, i) * f[i];
        nz += s * s;
    }
    *est = sqrt(nz) <= tl * sqrt(nf);
    *stat = *sestat = *t = 0;
    if (*est) {
        double v = 0;
        for (int i = 0; i < P; i++) {
            *stat += f[i] * b[i];
            for (int j = 0; j < P; j++) v += f[i] * f[j] * cov[i <= j ? PK(i, j) : PK(j, i)];
        }
        *sestat = sqrt(fmax(v, 0));
        if (*sestat == 0) { *stat = *t = -1; stub_err(errbuf, errbuf_len, ifail, 3, 99995, NULL); return; }
        *t = *stat / *sestat;
    }
    if (k == P) stub_err(errbuf, errbuf_len, ifail, 2, 99996, NULL);
}

/* ---------- stepwise selection (g02ef) ---------- */

typedef void (*g02ef_monfunh_t)(void *monfun, print_rec_t print_rec, print_rech_t print_rech, const char *flag,
                                int *var, double *val, int *iuser, double *ruser, int flag_len);

/* Sweeps variable k of the symmetric s (size d) into (dir 1) or out of (dir -1) the model. */
static void sweep(double *s, int d, int k, int dir)
{
    double pv = CM(s, d, k, k);
    for (int i = 0; i < d; i++)
        for (int j = 0; j < d; j++)
            if (i != k && j != k) CM(s, d, i, j) -= CM(s, d, i, k) * CM(s, d, k, j) / pv;
    for (int i = 0; i < d; i++)
        if (i != k) CM(s, d, i, k) = CM(s, d, k, i) = dir * CM(s, d, i, k) / pv;
    CM(s, d, k, k) = -1 / pv;
}

/* Forward selection with backward elimination (Efroymson) by sweeps of the sums of squares and
   cross-products about the mean (packed c, m independent variables then the dependent one). isx: 1 free,
   2 forced in, 0 not available; on exit 0 for the free variables left out. tau: switching, see below. */
void G02EFFT(print_rec_t print_rec, print_rech_t print_rech, int *m, int *n, double *wmean, double *c, double *sw,
             int *isx, double *fin, double *fout, double *tau, double *b, double *se, double *rsq, double *rms,
             int *df, int *monlev, void *monfun, g02ef_monfunh_t monfunh, int *iuser, double *ruser, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int M = *m, d = M + 1, y = M, k = 0;
    *ifail = 0;
    if (*monlev != 0 && *monlev != 1) { stub_err(errbuf, errbuf_len, ifail, 1, 110, "%d", *monlev); return; }
    double *S = malloc((size_t)d * d * sizeof *S), sst = c[PK(y, y)];
    char *in = calloc(d, 1);
    for (int j = 0; j < d; j++)
        for (int i = 0; i <= j; i++) CM(S, d, i, j) = CM(S, d, j, i) = c[PK(i, j)];
#define MON(fl, v, x) do { if (*monlev && monfun && monfunh) { int v_ = (v); double x_ = (x); \
        monfunh(monfun, print_rec, print_rech, fl, &v_, &x_, iuser, ruser, 1); } } while (0)
    MON("S", 0, 0.0);
    for (int j = 0; j < M; j++)
        if (isx[j] == 2 && CM(S, d, j, j) > 1e-10 * c[PK(j, j)]) { sweep(S, d, j, 1); in[j] = 1; k++; MON("A", j + 1, 0.0); }
    double tsw = *tau == 0 ? 0.01 : *tau, *T = malloc((size_t)d * d * sizeof *T);
    for (int step = 0; step < 4 * d; step++) {
        /* switching (tau >= 0; 0: the default 0.01): swap a free variable in the model for one outside when, in the
           model without it, the newcomer's variance ratio beats its own by more than the relative change tau */
        for (int sw_ = 0; *tau >= 0 && sw_ < 4 * d; sw_++) {
            double gain = 0;
            int ja = -1, la = -1;
            for (int j = 0; j < M; j++) {
                if (isx[j] != 1 || !in[j]) continue;
                memcpy(T, S, (size_t)d * d * sizeof *T);
                sweep(T, d, j, -1);
                double r0 = CM(T, d, y, y), rj = CM(T, d, j, y) * CM(T, d, j, y) / CM(T, d, j, j);
                rj /= r0 - rj;   /* variance ratios up to their common degrees of freedom */
                for (int l = 0; l < M; l++) {
                    if (isx[l] != 1 || in[l] || CM(T, d, l, l) <= 1e-10 * c[PK(l, l)]) continue;
                    double rl = CM(T, d, l, y) * CM(T, d, l, y) / CM(T, d, l, l);
                    rl /= r0 - rl;
                    if (rl > rj * (1 + tsw) && rl - rj > gain) { gain = rl - rj; ja = j; la = l; }
                }
            }
            if (ja < 0) break;
            sweep(S, d, ja, -1); in[ja] = 0; MON("D", ja + 1, 0.0);
            sweep(S, d, la, 1); in[la] = 1; MON("A", la + 1, 0.0);
        }
        double rss = CM(S, d, y, y), best = 0;
        int jb = -1, dfr = (int)lround(*sw) - 1 - k;
        MON("F", 0, 0.0);
        for (int j = 0; j < M; j++) {
            if (isx[j] != 1 || in[j]) continue;
            if (CM(S, d, j, j) <= 1e-10 * c[PK(j, j)]) { MON("C", j + 1, 0.0); continue; }
            double red = CM(S, d, j, y) * CM(S, d, j, y) / CM(S, d, j, j), f = red / ((rss - red) / (dfr - 1));
            MON("V", j + 1, f);
            if (jb < 0 || f > best) { best = f; jb = j; }
        }
        if (jb < 0 || best <= *fin) break;
        sweep(S, d, jb, 1); in[jb] = 1; k++;
        MON("A", jb + 1, 0.0);
        rss = CM(S, d, y, y); dfr--;
        MON("B", 0, 0.0);
        double worst = 0;
        int jw = -1;
        for (int j = 0; j < M; j++) {
            if (isx[j] != 1 || !in[j]) continue;
            double f = CM(S, d, j, y) * CM(S, d, j, y) / -CM(S, d, j, j) / (rss / dfr);
            MON("V", j + 1, f);
            if (jw < 0 || f < worst) { worst = f; jw = j; }
        }
        if (jw >= 0 && worst < *fout) { sweep(S, d, jw, -1); in[jw] = 0; k--; MON("D", jw + 1, 0.0); }
        else MON("K", 0, 0.0);
    }
    MON("X", 0, 0.0);
#undef MON
    free(T);
    double rss = CM(S, d, y, y), v0 = 1 / *sw;
    *df = (int)lround(*sw) - 1 - k;
    *rms = *df > 0 ? rss / *df : 0;
    *rsq = sst > 0 ? 1 - rss / sst : 0;
    b[0] = wmean[y];
    for (int j = 0; j < M; j++) {
        b[j + 1] = in[j] ? CM(S, d, j, y) : 0;
        se[j + 1] = in[j] ? sqrt(-CM(S, d, j, j) * *rms) : 0;
        b[0] -= b[j + 1] * wmean[j];
        for (int l = 0; l < M; l++) if (in[j] && in[l]) v0 -= wmean[j] * wmean[l] * CM(S, d, j, l);
        if (isx[j] == 1 && !in[j]) isx[j] = 0;
    }
    se[0] = sqrt(fmax(v0 * *rms, 0));
    free(S); free(in);
}

/* ---------- residuals and influence (g02fa), Durbin-Watson (g02fc) ---------- */

void G02FAFT(int *sorder, int *n, int *ip, int *nres, double *res, double *h, double *rms, double *sres, int *ldsres,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, P = *ip, NR = *nres;
    *ifail = 0;
    if (NR < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", NR); return; }
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", P); return; }
    if (N - 1 <= P) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", P, N); return; }
    if (*rms <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%g", *rms); return; }
    if (*ldsres < NR) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *ldsres, NR); return; }
    if (NR > N) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", NR, N); return; }
    double *S = calloc((size_t)NR * 4, sizeof *S);
    for (int i = 0; i < NR; i++) {
        if (h[i] <= 0 || h[i] >= 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, "%d %g", i + 1, h[i]); break; }
        double r = res[i] / sqrt(*rms * (1 - h[i])), dd = N - P - r * r;
        if (dd <= 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99993, "%d %g %g", i + 1, res[i], *rms); break; }
        double t = r * sqrt((N - P - 1) / dd);
        CM(S, NR, i, 0) = r;
        CM(S, NR, i, 1) = t;
        CM(S, NR, i, 2) = r * r * h[i] / (P * (1 - h[i]));
        CM(S, NR, i, 3) = fabs(t) * sqrt((N - P) * h[i] / (P * (1 - h[i])));
    }
    put2(*sorder, sres, *ldsres, NR, 4, S);
    free(S);
}

/* P(sum a_i z_i^2 <= 0) for independent standard normal z_i (Imhof's integral). */
struct imhof { int k; const double *a; };
static double imhof_f(double u, void *par)
{
    struct imhof *q = par;
    double th = 0, lr = 0;
    for (int i = 0; i < q->k; i++) { th += atan(q->a[i] * u); lr += log1p(pow(q->a[i] * u, 2)); }
    if (u == 0) { double s = 0; for (int i = 0; i < q->k; i++) s += q->a[i]; return s / 2; }
    return sin(th / 2) / (u * exp(lr / 4));
}
double imhof_cdf(int k, const double *a)
{
    struct imhof q = { k, a };
    gsl_function F = { imhof_f, &q };
    gsl_integration_workspace *w = gsl_integration_workspace_alloc(1000);
    double r, e;
    gsl_integration_qagiu(&F, 0, 1e-10, 1e-8, 1000, w, &r, &e);
    gsl_integration_workspace_free(w);
    r = 0.5 - r / M_PI;
    return r < 0 ? 0 : r > 1 ? 1 : r;
}

/* Durbin-Watson d; pdl = P(dL <= d), pdu = P(dU <= d) for the bounding statistics whose weights are the
   eigenvalues 2(1 - cos(pi j/n)) of the differencing matrix, j = 1..n-ip (dL) and ip..n-1 (dU). */
void G02FCFT(int *n, int *ip, double *res, double *d, double *pdl, double *pdu, double *work, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, P = *ip;
    *ifail = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", P); return; }
    if (N <= P) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d %d", N, P); return; }
    double ss = 0, sd = 0, mean = 0, mx = 0;
    int same = 1;
    for (int i = 0; i < N; i++) { ss += res[i] * res[i]; mean += res[i]; mx = fmax(mx, fabs(res[i])); same &= res[i] == res[0]; }
    mean /= N;
    if (same) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL); return; }
    if (fabs(mean) > sqrt(DBL_EPSILON) * fmax(mx, 1) * N) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%g", mean); return; }
    for (int i = 1; i < N; i++) sd += pow(res[i] - res[i - 1], 2);
    *d = sd / ss;
    *pdl = *pdu = -1;
    if (N > 4 && N - P > 4) {
        int k = N - P;
        double *a = malloc(k * sizeof *a);
        for (int i = 0; i < k; i++) a[i] = 2 * (1 - cos(M_PI * (i + 1) / N)) - *d;
        *pdl = imhof_cdf(k, a);
        for (int i = 0; i < k; i++) a[i] = 2 * (1 - cos(M_PI * (i + P) / N)) - *d;
        *pdu = imhof_cdf(k, a);
        free(a);
    }
}

/* ---------- generalised linear models by iteratively reweighted least squares (g02ga, g02gb) ---------- */

typedef struct { int binom; int link; double a; } glm_t;

/* Inverse link, dmu/deta, link: normal links I, L (log), R (reciprocal), S (square root), E (power a);
   binomial links (on the proportion mu/t) G (logistic), P (probit), C (complementary log-log). */
double g_mu(const glm_t *g, double eta, double t)
{
    switch (g->link) {
    case 'L': return exp(eta);
    case 'R': return 1 / eta;
    case 'S': return eta * eta;
    case 'E': return pow(eta, 1 / g->a);
    case 'G': return t / (1 + exp(-eta));
    case 'P': return t * gsl_cdf_ugaussian_P(eta);
    case 'C': return t * -expm1(-exp(eta));
    default: return eta;
    }
}
double g_dmu(const glm_t *g, double eta, double t)
{
    switch (g->link) {
    case 'L': return exp(eta);
    case 'R': return -1 / (eta * eta);
    case 'S': return 2 * eta;
    case 'E': return pow(eta, 1 / g->a - 1) / g->a;
    case 'G': { double e = exp(-fabs(eta)); return t * e / ((1 + e) * (1 + e)); }
    case 'P': return t * gsl_ran_ugaussian_pdf(eta);
    case 'C': return t * exp(eta - exp(eta));
    default: return 1;
    }
}
static double g_eta(const glm_t *g, double mu, double t)
{
    switch (g->link) {
    case 'L': return log(mu);
    case 'R': return 1 / mu;
    case 'S': return sqrt(mu);
    case 'E': return pow(mu, g->a);
    case 'G': return log(mu / (t - mu));
    case 'P': return gsl_cdf_ugaussian_Pinv(mu / t);
    case 'C': return log(-log1p(-mu / t));
    default: return mu;
    }
}
static double g_var(const glm_t *g, double mu, double t) { return g->binom ? mu * (t - mu) / t : 1; }
static double xlogx(double y, double m) { return y > 0 ? y * log(y / m) : 0; }
static double g_dev(const glm_t *g, double y, double mu, double t)
{
    return g->binom ? 2 * (xlogx(y, mu) + xlogx(t - y, t - mu)) : (y - mu) * (y - mu);
}

/* Fits eta = X b + offset by IRLS; fills b, rank, cv (= (X'WX)+), the deviance and the columns of v:
   0 eta, 1 fitted value, 2 variance function, 3 working weight, 4 deviance residual, 5 leverage,
   6 offset, and the R of the weighted QR in rows 0..ip-1 of columns 7..ip+6. Returns 0, or 1 when maxit iterations did not converge. */
int glm_fit(const glm_t *g, int n, int ip, const double *D, const double *y, const double *t, const double *pw,
                   const double *off, double tol, int maxit, double eps, int iprint, print_rec_t pr, print_rech_t prh,
                   double *b, double *cv, int *rank, double *dev, double *V, int ldv)
{
    double *A = malloc((size_t)n * ip * sizeof *A), *z = malloc(n * sizeof *z), *tau = malloc(ip * sizeof *tau);
    double *eta = malloc(n * sizeof *eta), *mu = malloc(n * sizeof *mu), *w = malloc(n * sizeof *w), old = HUGE_VAL, extra;
    int conv = 0;
    if (maxit <= 0) maxit = 10;
    if (eps <= 0) eps = 1e-6;
    if (tol <= 0) tol = 1e-9;
    for (int i = 0; i < n; i++) {
        mu[i] = g->binom ? (y[i] + 0.5) / (t[i] + 1) * t[i] : (g->link == 'I' || y[i] > 0 ? y[i] : 0.1);
        eta[i] = g_eta(g, mu[i], t[i]);
    }
    for (int it = 1;; it++) {
        for (int i = 0; i < n; i++) {
            double dm = g_dmu(g, eta[i], t[i]);
            w[i] = pw[i] > 0 ? pw[i] * dm * dm / g_var(g, mu[i], t[i]) : 0;
            z[i] = sqrt(w[i]) * (eta[i] - off[i] + (y[i] - mu[i]) / dm);
            for (int j = 0; j < ip; j++) CM(A, n, i, j) = sqrt(w[i]) * CM(D, n, i, j);
        }
        if (conv || it > maxit) break; /* the weights at the last fit stay for cv and the leverages */
        LAPACKE_dgeqrf(LAPACK_COL_MAJOR, n, ip, A, n, tau);
        LAPACKE_dormqr(LAPACK_COL_MAJOR, 'L', 'T', n, 1, ip, A, n, tau, z, n);
        fit_r(ip, A, n, z, tol, 0, b, NULL, NULL, NULL, rank, &extra);
        *dev = 0;
        for (int i = 0; i < n; i++) {
            eta[i] = off[i];
            for (int j = 0; j < ip; j++) eta[i] += CM(D, n, i, j) * b[j];
            mu[i] = g_mu(g, eta[i], t[i]);
            *dev += pw[i] * g_dev(g, y[i], mu[i], t[i]);
        }
        if (iprint > 0 && it % iprint == 0) {
            char line[120];
            snprintf(line, sizeof line, " Iteration %d  deviance = %13.5e", it, *dev);
            stub_print(pr, prh, line);
        }
        conv = fabs(old - *dev) <= eps * (*dev + 0.1);
        old = *dev;
    }
    double *Aw = malloc((size_t)n * ip * sizeof *Aw);
    memcpy(Aw, A, (size_t)n * ip * sizeof *A);
    LAPACKE_dgeqrf(LAPACK_COL_MAJOR, n, ip, A, n, tau);
    fit_r(ip, A, n, z, tol, *rank, z, NULL, NULL, cv, rank, &extra);
    for (int j = 0; j < ip; j++) /* R, for g02gk and g02gn */
        for (int i = 0; i < ip && i < n; i++) CM(V, ldv, i, 7 + j) = i <= j ? CM(A, n, i, j) : 0;
    for (int i = 0; i < n; i++) {
        double hh = 0, dv = g_dev(g, y[i], mu[i], t[i]);
        for (int j = 0; j < ip; j++)
            for (int l = 0; l < ip; l++) hh += CM(Aw, n, i, j) * CM(cv, ip, j, l) * CM(Aw, n, i, l);
        CM(V, ldv, i, 0) = eta[i];
        CM(V, ldv, i, 1) = mu[i];
        CM(V, ldv, i, 2) = g_var(g, mu[i], t[i]);
        CM(V, ldv, i, 3) = w[i];
        CM(V, ldv, i, 4) = (y[i] >= mu[i] ? 1 : -1) * sqrt(fmax(pw[i] * dv, 0));
        CM(V, ldv, i, 5) = hh;
        CM(V, ldv, i, 6) = off[i];
    }
    free(A); free(z); free(tau); free(eta); free(mu); free(w); free(Aw);
    return !conv;
}

/* The design D (the mean column when mc is 'M', then the columns of X that isx selects), the prior weights
   pw (wt when wc is 'W', else 1) and the offsets (v's column 7 when oc is 'Y'); returns the count of
   positive weights. */
int glm_design(int n, int m, const int *isx, int mc, int wc, int oc, const double *X, const double *V,
               const double *wt, double *D, double *pw, double *off)
{
    int neff = 0;
    for (int i = 0; i < n; i++) {
        int c = 0;
        if (mc == 'M') CM(D, n, i, c++) = 1;
        for (int j = 0; j < m; j++) if (isx[j] > 0) CM(D, n, i, c++) = CM(X, n, i, j);
        pw[i] = wc == 'W' ? wt[i] : 1;
        off[i] = oc == 'Y' ? CM(V, n, i, 6) : 0;
        neff += pw[i] > 0;
    }
    return neff;
}

/* Shared checks and set-up of g02ga and g02gb; returns 0 when the fit may go ahead. */
static int glm_run(glm_t *g, int so, print_rec_t pr, print_rech_t prh, const char *link, const char *mean,
                   const char *offset, const char *weight, int n, const double *x, int ldx, int m, const int *isx,
                   int ip, const double *y, const double *t, const double *wt, double *dev, int *idf, double *b,
                   int *irank, double *cov, double *se, double *v, int ldv, double tol, int maxit, int iprint,
                   double eps, double *scale, char *errbuf, int *ifail, int64_t errbuf_len, const int *code)
{
    /* code: link, ip mismatch, maxit, df = 0, their ifail values */
    int lc = up(link), mc = up(mean), oc = up(offset), wc = up(weight), cnt = 0;
    if (n < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n); return 1; }
    if (m < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", m); return 1; }
    if (!strchr(g->binom ? "GPC" : "EILSR", lc) || !lc) { stub_err(errbuf, errbuf_len, ifail, 1, code[0], "%c", *link); return 1; }
    if (mc != 'M' && mc != 'Z') { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%c", *mean); return 1; }
    if (oc != 'Y' && oc != 'N') { stub_err(errbuf, errbuf_len, ifail, 1, 99987, "%c", *offset); return 1; }
    if (wc != 'U' && wc != 'W') { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%c", *weight); return 1; }
    if (!g->binom && lc == 'E' && g->a == 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99990, NULL); return 1; }
    for (int i = 0; wc == 'W' && i < n; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, "%d", i + 1); return 1; }
    for (int j = 0; j < m; j++) {
        if (isx[j] < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99977, "%d", j + 1); return 1; }
        cnt += isx[j] > 0;
    }
    if (cnt + (mc == 'M') != ip || ip < 1) { stub_err(errbuf, errbuf_len, ifail, 3, code[1], "%d", ip); return 1; }
    for (int i = 0; g->binom && i < n; i++) {
        if (t[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 4, 99988, "%d", i + 1); return 1; }
        if (y[i] < 0 || y[i] > t[i]) { stub_err(errbuf, errbuf_len, ifail, 5, 99990, "%d", i + 1); return 1; }
    }
    g->link = lc;
    double *X = get2(so, x, ldx, n, m), *V = get2(so, v, ldv, n, ip + 7), *D = malloc((size_t)n * ip * sizeof *D);
    double *pw = malloc(n * sizeof *pw), *off = malloc(n * sizeof *off), *cv = malloc((size_t)ip * ip * sizeof *cv);
    int neff = glm_design(n, m, isx, mc, wc, oc, X, V, wt, D, pw, off);
    int bad = glm_fit(g, n, ip, D, y, t, pw, off, tol, maxit, eps, iprint, pr, prh, b, cv, irank, dev, V, n);
    *idf = neff - *irank;
    if (scale && *scale <= 0) *scale = *idf > 0 ? *dev / *idf : 0;
    cov_se(ip, cv, scale ? *scale : 1, cov, se);
    put2(so, v, ldv, n, ip + 7, V);
    free(X); free(V); free(D); free(pw); free(off); free(cv);
    if (bad) stub_err(errbuf, errbuf_len, ifail, code[4], code[2], "%d", maxit);
    else if (*idf == 0) stub_err(errbuf, errbuf_len, ifail, code[5], code[3], NULL);
    return 0;
}

/* Normal errors; s = 0 on entry: the scale is estimated as rss/idf. */
void G02GAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *link, char *mean, char *offset,
             char *weight, int *n, double *x, int *ldx, int *m, int *isx, int *ip, double *y, double *wt, double *s,
             double *a, double *rss, int *idf, double *b, int *irank, double *se, double *cov, double *v, int *ldv,
             double *tol, int *maxit, int *iprint, int *nout, double *eps, double *wk, char *errbuf, int *ifail,
             int64_t link_len, int64_t mean_len, int64_t offset_len, int64_t weight_len, int64_t errbuf_len)
{
    static const int code[] = { 99989, 99991, 99980, 99979, 6, 8 };
    glm_t g = { 0, 'I', *a };
    *ifail = 0;
    if (*s < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%g", *s); return; }
    double *t = calloc(*n > 0 ? *n : 1, sizeof *t);
    glm_run(&g, *sorder, print_rec, print_rech, link, mean, offset, weight, *n, x, *ldx, *m, isx, *ip, y, t, wt, rss,
            idf, b, irank, cov, se, v, *ldv, *tol, *maxit, *iprint, *eps, s, errbuf, ifail, errbuf_len, code);
    free(t);
}

/* Binomial errors with t trials per observation; the scale is 1. */
void G02GBFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *link, char *mean, char *offset,
             char *weight, int *n, double *x, int *ldx, int *m, int *isx, int *ip, double *y, double *t, double *wt,
             double *dev, int *idf, double *b, int *irank, double *se, double *cov, double *v, int *ldv, double *tol,
             int *maxit, int *iprint, int *nout, double *eps, double *wk, char *errbuf, int *ifail, int64_t link_len,
             int64_t mean_len, int64_t offset_len, int64_t weight_len, int64_t errbuf_len)
{
    static const int code[] = { 99991, 99992, 99980, 99979, 8, 10 };
    glm_t g = { 1, 'G', 0 };
    *ifail = 0;
    glm_run(&g, *sorder, print_rec, print_rech, link, mean, offset, weight, *n, x, *ldx, *m, isx, *ip, y, t, wt, dev,
            idf, b, irank, cov, se, v, *ldv, *tol, *maxit, *iprint, *eps, NULL, errbuf, ifail, errbuf_len, code);
}
