/* Stand-in for the native library's G03 multivariate method: principal component analysis (LAPACKE SVD, GSL chi-square). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>

/* Principal components of the nvar variables with isx[j] > 0 among the m columns of x (n rows; sorder 1
   column-major, 2 row-major), weighted by wt (weight W) or not (U). matrix V: variance-covariance
   matrix (divisor wtsum - 1), C: correlation matrix, S: sums of squares and products about the mean.
   s receives each selected variable's standard deviation. e (nvar by 6): eigenvalue, proportion,
   cumulative proportion, and Bartlett's chi-square test that the eigenvalues from this one on are
   equal, its degrees of freedom and significance. p: the eigenvectors (loadings) in its columns,
   each with its largest element positive. v (n by nvar): the scores x_c D p (x_c centred, D = 1 / s for
   C, else 1); std S divides score k by sqrt(eigenvalue k). */
void G03AAFT(int *sorder, char *matrix, char *std, char *weight, int *n, int *m, double *x, int *ldx, int *isx,
             double *s, double *wt, int *nvar, double *e, int *lde, double *p, int *ldp, double *v, int *ldv,
             double *wk, char *errbuf, int *ifail, int64_t matrix_len, int64_t std_len, int64_t weight_len,
             int64_t errbuf_len)
{
    char mt = *matrix, sd = *std, wg = *weight;
    int N = *n, M = *m, NV = *nvar, so = *sorder, i, j, k, c;
#define AT(a, ld, i, j) a[so == 1 ? (size_t)(j) * (ld) + (i) : (size_t)(i) * (ld) + (j)]
    if (!mt || !strchr("SCV", mt)) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%c", mt); return; }
    if (!sd || !strchr("NS", sd)) { stub_err(errbuf, errbuf_len, ifail, 1, 99991, "%c", sd); return; }
    if (!wg || !strchr("UW", wg)) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%c", wg); return; }
    if (N < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", M); return; }
    if (NV < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99983, "%d", NV); return; }
    if (NV > M) { stub_err(errbuf, errbuf_len, ifail, 1, 99982, "%d %d", NV, M); return; }
    if (N <= NV) { stub_err(errbuf, errbuf_len, ifail, 1, 99985, "%d %d", N, NV); return; }
    if (*ldx < (so == 1 ? N : M)) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *ldx, N); return; }
    if (*lde < (so == 1 ? NV : 6)) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *lde, NV); return; }
    if (*ldp < NV) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *ldp, NV); return; }
    if (*ldv < (so == 1 ? N : NV)) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldv, N); return; }
    int neff = 0, cnt = 0;
    double ws = 0;
    for (i = 0; i < N; i++) {
        double w = wg == 'W' ? wt[i] : 1;
        if (w < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99990, "%d", i + 1); return; }
        if (w > 0) neff++;
        ws += w;
    }
    int *col = malloc(M * sizeof *col);
    for (j = 0; j < M; j++) if (isx[j] > 0) col[cnt++] = j;
    if (cnt != NV) { stub_err(errbuf, errbuf_len, ifail, 3, 99989, "%d %d", cnt, NV); free(col); return; }
    if (neff <= NV) { stub_err(errbuf, errbuf_len, ifail, 3, 99988, NULL); free(col); return; }
    /* A = sqrt(w) (x - mean) g f: g = 1/s for C; f = 1/sqrt(wtsum - 1) for V and C, 1 for S. */
    double *A = malloc((size_t)N * NV * sizeof *A), *g = malloc(NV * sizeof *g), *sv = malloc(NV * sizeof *sv),
           *vt = malloc((size_t)NV * NV * sizeof *vt), *sup = malloc(NV * sizeof *sup), f = mt == 'S' ? 1 : 1 / sqrt(ws - 1);
    for (k = 0; k < NV; k++) {
        double mean = 0, ss = 0;
        c = col[k];
        for (i = 0; i < N; i++) mean += (wg == 'W' ? wt[i] : 1) * AT(x, *ldx, i, c);
        mean /= ws;
        for (i = 0; i < N; i++) {
            double w = wg == 'W' ? wt[i] : 1, d = AT(x, *ldx, i, c) - mean;
            A[(size_t)k * N + i] = d;
            ss += w * d * d;
        }
        s[c] = sqrt(ss / (ws - 1));
        if (mt == 'C' && !(s[c] > 0)) { stub_err(errbuf, errbuf_len, ifail, 4, 99987, "%d", c + 1); goto out; }
        g[k] = mt == 'C' ? 1 / s[c] : 1;
    }
    double *B = malloc((size_t)N * NV * sizeof *B);
    for (k = 0; k < NV; k++)
        for (i = 0; i < N; i++) B[(size_t)k * N + i] = A[(size_t)k * N + i] * sqrt(wg == 'W' ? wt[i] : 1) * g[k] * f;
    int info = LAPACKE_dgesvd(LAPACK_COL_MAJOR, 'N', 'S', N, NV, B, N, sv, NULL, 1, vt, NV, sup);
    free(B);
    if (info != 0) { stub_err(errbuf, errbuf_len, ifail, 5, 99986, NULL); goto out; }
    double tot = 0, cum = 0;
    for (k = 0; k < NV; k++) tot += sv[k] * sv[k];
    if (!(tot > 0)) { stub_err(errbuf, errbuf_len, ifail, 6, 99984, NULL); goto out; }
    for (k = 0; k < NV; k++) {
        double l = sv[k] * sv[k], big = 0, sl = 0, sg = 0;
        int q = NV - k;
        cum += l;
        for (j = k; j < NV; j++) { sl += sv[j] * sv[j]; sg += log(sv[j] * sv[j]); }
        double chi = q > 1 && sv[NV - 1] > 0 ? (ws - 1 - (2.0 * NV + 5) / 6 - 2.0 * k / 3) * (q * log(sl / q) - sg) : 0,
               df = (q - 1) * (q + 2) / 2.0;
        double row[6] = { l, l / tot, cum / tot, chi, df, df > 0 ? gsl_cdf_chisq_Q(chi, df) : 1 };
        for (j = 0; j < 6; j++) AT(e, *lde, k, j) = row[j];
        for (j = 0; j < NV; j++) if (fabs(vt[j * NV + k]) > fabs(big)) big = vt[j * NV + k];
        for (j = 0; j < NV; j++) AT(p, *ldp, j, k) = big < 0 ? -vt[j * NV + k] : vt[j * NV + k];
        for (i = 0; i < N; i++) {
            double z = 0;
            for (j = 0; j < NV; j++) z += A[(size_t)j * N + i] * g[j] * AT(p, *ldp, j, k);
            AT(v, *ldv, i, k) = sd == 'S' ? (l > 0 ? z / sqrt(l) : 0) : z;
        }
    }
    *ifail = 0;
out:
    free(col); free(A); free(g); free(sv); free(vt); free(sup);
#undef AT
}
