/* Stand-in for the native library's G02 regression through the origin with missing values and regression from SSP and correlation matrices (with their service routines). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);
int simple_reg(int n, const double *x, const double *y, const char *use, int icpt, double *res);

/* As G02CB (regression through the origin), omitting each case with x = xmiss or y = ymiss; result[20] is
   the number of cases used. */
void G02CDFT(int *n, double *x, double *y, double *xmiss, double *ymiss, double *result, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    *ifail = 0;
    if (*n < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    char *use = malloc(*n);
    int k = 0;
    for (int i = 0; i < *n; i++) { use[i] = x[i] != *xmiss && y[i] != *ymiss; k += use[i]; }
    if (k < 2) stub_err(errbuf, errbuf_len, ifail, 2, 99997, NULL);
    else if (simple_reg(*n, x, y, use, 0, result)) stub_err(errbuf, errbuf_len, ifail, 3, 99998, NULL);
    result[20] = k;
    free(use);
}

/* Copies variable korder[i] of (xbar, std, ssp, r) to place i of the outputs. */
static void reorder(int so, int n, int m, const int *ko, const double *xbar, const double *std, const double *ssp,
                    int lds, const double *r, int ldr, double *xbar2, double *std2, double *ssp2, int lds2, double *r2,
                    int ldr2)
{
    double *S = get2(so, ssp, lds, n, n), *R = get2(so, r, ldr, n, n), *S2 = malloc((size_t)m * m * sizeof *S2),
           *R2 = malloc((size_t)m * m * sizeof *R2), *xb = malloc(m * sizeof *xb), *sd = malloc(m * sizeof *sd);
    for (int i = 0; i < m; i++) {
        xb[i] = xbar[ko[i] - 1]; sd[i] = std[ko[i] - 1];
        for (int j = 0; j < m; j++) {
            CM(S2, m, i, j) = CM(S, n, ko[i] - 1, ko[j] - 1);
            CM(R2, m, i, j) = CM(R, n, ko[i] - 1, ko[j] - 1);
        }
    }
    memcpy(xbar2, xb, m * sizeof *xb); memcpy(std2, sd, m * sizeof *sd);
    put2(so, ssp2, lds2, m, m, S2);
    put2(so, r2, ldr2, m, m, R2);
    free(S); free(R); free(S2); free(R2); free(xb); free(sd);
}

/* Selects the m variables korder (in that order) out of n. */
void G02CEFT(int *sorder, int *n, double *xbar, double *std, double *ssp, int *ldssp, double *r, int *ldr, int *m,
             int *korder, double *xbar2, double *std2, double *ssp2, int *ldssp2, double *r2, int *ldr2, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m;
    *ifail = 0;
    if (N < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", M); return; }
    if (N < M) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d %d", N, M); return; }
    if (*ldssp < N) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, "%d %d", *ldssp, N); return; }
    if (*ldr < N) { stub_err(errbuf, errbuf_len, ifail, 3, 99995, "%d %d", *ldr, N); return; }
    if (*ldssp2 < M) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %d", *ldssp2, M); return; }
    if (*ldr2 < M) { stub_err(errbuf, errbuf_len, ifail, 3, 99993, "%d %d", *ldr2, M); return; }
    for (int i = 0; i < M; i++)
        if (korder[i] < 1 || korder[i] > N) { stub_err(errbuf, errbuf_len, ifail, 4, 99992, "%d %d %d", i + 1, korder[i], N); return; }
    reorder(*sorder, N, M, korder, xbar, std, ssp, *ldssp, r, *ldr, xbar2, std2, ssp2, *ldssp2, r2, *ldr2);
}

/* Re-orders the n variables in place: new variable i is old variable korder[i] (a permutation). */
void G02CFFT(int *sorder, int *n, int *korder, double *xbar, double *std, double *ssp, int *ldssp, double *r,
             int *ldr, int *kwork, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n;
    *ifail = 0;
    if (N < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (*ldssp < N) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %d", *ldssp, N); return; }
    if (*ldr < N) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d %d", *ldr, N); return; }
    memset(kwork, 0, N * sizeof *kwork);
    for (int i = 0; i < N; i++) {
        if (korder[i] < 1 || korder[i] > N) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, "%d %d %d", i + 1, korder[i], N); return; }
        kwork[korder[i] - 1]++;
    }
    for (int i = 0; i < N; i++)
        if (kwork[i] != 1) { stub_err(errbuf, errbuf_len, ifail, 4, 99995, NULL); return; }
    for (int i = 0; i < N; i++) kwork[korder[i] - 1] = i + 1; /* where each old variable went */
    reorder(*sorder, N, N, korder, xbar, std, ssp, *ldssp, r, *ldr, xbar, std, ssp, *ldssp, r, *ldr);
}

/* Multiple regression of the last of k1 = k + 1 variables on the first k, from their sums of squares and
   cross-products s and correlations (or cosines) r, about the mean with a constant (icon 1) or about zero.
   rinv = inverse of the k by k part of r, c = inverse of that part of s; coef rows: b, its standard error,
   t; con: constant, its standard error, t. result: SS, df, MS and F of the regression; SS, df and MS of the
   residual; SS and df total; R^2, R, adjusted R^2, standard error of the estimate. */
static void reg_ssp(int so, int icon, int n, int k1, int k, const double *xbar, const double *ssp, int lds,
                    const double *r, int ldr, double *result, double *coef, int ldcoef, double *con, double *rinv,
                    int ldrinv, double *c, int ldc, int ldwk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (k1 < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", k1); return; }
    if (k1 != k + 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %d", k1, k); return; }
    if (icon ? n <= k1 : n < k1) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %d", n, k1); return; }
    if (lds < k1) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%d %d", lds, k1); return; }
    if (ldr < k1) { stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%d %d", ldr, k1); return; }
    if (ldcoef < k) { stub_err(errbuf, errbuf_len, ifail, 4, 99994, "%d %d", ldcoef, k); return; }
    if (ldrinv < k) { stub_err(errbuf, errbuf_len, ifail, 4, 99993, "%d %d", ldrinv, k); return; }
    if (ldc < k) { stub_err(errbuf, errbuf_len, ifail, 4, 99992, "%d %d", ldc, k); return; }
    if (ldwk < k) { stub_err(errbuf, errbuf_len, ifail, 4, 99991, "%d %d", ldwk, k); return; }
    double *S = get2(so, ssp, lds, k1, k1), *R = get2(so, r, ldr, k1, k1), *Ri = malloc((size_t)k * k * sizeof *Ri);
    double *C = malloc((size_t)k * k * sizeof *C), *B = malloc((size_t)k * 3 * sizeof *B);
    for (int j = 0; j < k; j++)
        for (int i = 0; i < k; i++) CM(Ri, k, i, j) = CM(R, k1, i, j);
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'U', k, Ri, k) || LAPACKE_dpotri(LAPACK_COL_MAJOR, 'U', k, Ri, k)) {
        stub_err(errbuf, errbuf_len, ifail, 5, 99990, NULL);
        free(S); free(R); free(Ri); free(C); free(B);
        return;
    }
    double syy = CM(S, k1, k, k), reg = 0, q = 0;
    for (int j = 0; j < k; j++)
        for (int i = 0; i < k; i++) {
            CM(Ri, k, i, j) = CM(Ri, k, i <= j ? i : j, i <= j ? j : i);
            CM(C, k, i, j) = CM(Ri, k, i, j) / sqrt(CM(S, k1, i, i) * CM(S, k1, j, j));
        }
    for (int j = 0; j < k; j++) {
        double b = 0;
        for (int i = 0; i < k; i++) b += CM(C, k, j, i) * CM(S, k1, i, k);
        CM(B, k, j, 0) = b;
        reg += b * CM(S, k1, j, k);
    }
    double dfr = n - k - icon, ms = (syy - reg) / dfr, v0 = 1.0 / n;
    for (int j = 0; j < k; j++) {
        CM(B, k, j, 1) = sqrt(fmax(CM(C, k, j, j) * ms, 0));
        CM(B, k, j, 2) = CM(B, k, j, 1) > 0 ? CM(B, k, j, 0) / CM(B, k, j, 1) : 0;
        for (int i = 0; icon && i < k; i++) v0 += xbar[i] * xbar[j] * CM(C, k, i, j);
    }
    if (icon) {
        con[0] = xbar[k];
        for (int j = 0; j < k; j++) con[0] -= CM(B, k, j, 0) * xbar[j];
        con[1] = sqrt(fmax(v0 * ms, 0));
        con[2] = con[1] > 0 ? con[0] / con[1] : 0;
    }
    double res[13] = { reg, k, reg / k, ms > 0 ? reg / k / ms : 0, syy - reg, dfr, ms, syy, n - icon,
                       syy > 0 ? reg / syy : 0, syy > 0 ? sqrt(fmax(reg / syy, 0)) : 0,
                       syy > 0 ? 1 - ms / (syy / (n - icon)) : 0, sqrt(fmax(ms, 0)) };
    memcpy(result, res, sizeof res);
    put2(so, coef, ldcoef, k, 3, B);
    put2(so, rinv, ldrinv, k, k, Ri);
    put2(so, c, ldc, k, k, C);
    free(S); free(R); free(Ri); free(C); free(B);
}

void G02CGFT(int *sorder, int *iemode, int *n, int *k1, int *k, double *xbar, double *ssp, int *ldssp, double *r,
             int *ldr, double *result, double *coef, int *ldcoef, double *con, double *rinv, int *ldrinv, double *c,
             int *ldc, double *wkz, int *ldwkz, char *errbuf, int *ifail, int64_t errbuf_len)
{
    reg_ssp(*sorder, 1, *n, *k1, *k, xbar, ssp, *ldssp, r, *ldr, result, coef, *ldcoef, con, rinv, *ldrinv, c, *ldc,
            *ldwkz, errbuf, ifail, errbuf_len);
}

void G02CHFT(int *sorder, int *iemode, int *n, int *k1, int *k, double *sspz, int *ldsspz, double *rz, int *ldrz,
             double *result, double *coef, int *ldcoef, double *rznv, int *ldrznv, double *cz, int *ldcz, double *wkz,
             int *ldwkz, char *errbuf, int *ifail, int64_t errbuf_len)
{
    reg_ssp(*sorder, 0, *n, *k1, *k, NULL, sspz, *ldsspz, rz, *ldrz, result, coef, *ldcoef, NULL, rznv, *ldrznv, cz,
            *ldcz, *ldwkz, errbuf, ifail, errbuf_len);
}
