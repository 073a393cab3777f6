/* Stand-in for the native library's C09 one-dimensional discrete wavelet transforms (c09aa, c09ca, c09cb, c09cc, c09cd). */
#include "stub.h"
#include <stdlib.h>
#include <string.h>
#include <gsl/gsl_wavelet.h>

/* icomm: the setup of c09aa, then the levels of the last c09cc. */
enum { IC_MAGIC, IC_WAVID, IC_ITRANS, IC_MODE, IC_N, IC_NF, IC_NWLMAX, IC_NWC, IC_NWL, IC_LEN = 10 };
#define MAGIC 0x0C09AA
enum { PERIODIC = 1, HALFPOINT = 2, WHOLEPOINT = 3, ZERO = 4 };

/* Filters from GSL: h1, g1 analysis, h2, g2 synthesis (low and high pass). Haar, Daubechies DB2-DB10
   and the biorthogonal spline wavelets; NULL for a wavid not recognised. */
static gsl_wavelet *filter(int wavid)
{
    if (wavid == 101 || wavid == 311) return gsl_wavelet_alloc(gsl_wavelet_haar, 2);
    if (wavid >= 102 && wavid <= 110) return gsl_wavelet_alloc(gsl_wavelet_daubechies, 2 * (wavid - 100));
    switch (wavid) {
    case 313: case 315: case 322: case 324: case 326: case 328: case 331: case 333: case 335: case 337:
        return gsl_wavelet_alloc(gsl_wavelet_bspline, (wavid / 10 % 10) * 100 + wavid % 10);
    }
    return NULL;
}

/* Length of the coefficients of one level from a sequence of length len. */
static int next_len(int len, int nf, int mode)
{
    return mode == PERIODIC ? (len + 1) / 2 : (len + nf - 1) / 2;
}

/* x[i] for any i, extended beyond 0..n-1 as mode says (periodic: period n rounded up to even). */
static double xval(const double *x, int n, int mode, long i)
{
    long p, r;
    if (i >= 0 && i < n) return x[i];
    switch (mode) {
    case PERIODIC: p = n + n % 2; r = (i % p + p) % p; return r < n ? x[r] : x[n - 1];
    case HALFPOINT: p = 2L * n; r = (i % p + p) % p; return r < n ? x[r] : x[p - 1 - r];
    case WHOLEPOINT: if (n == 1) return x[0]; p = 2L * n - 2; r = (i % p + p) % p; return r < n ? x[r] : x[p - r];
    }
    return 0.0;
}

/* First sample under the filter for coefficient k is 2k + off. */
static int offset(int nf, int mode) { return mode == PERIODIC ? 1 - nf / 2 : 2 - nf; }

/* One level: x (length n) -> ca, cd (length next_len). */
static void analyse(const gsl_wavelet *w, int mode, const double *x, int n, double *ca, double *cd)
{
    int nf = (int)w->nc, off = offset(nf, mode), l = next_len(n, nf, mode);
    for (int k = 0; k < l; k++) {
        double a = 0.0, d = 0.0;
        for (int j = 0; j < nf; j++) {
            double v = xval(x, n, mode, 2L * k + off + j);
            a += w->h1[j] * v;
            d += w->g1[j] * v;
        }
        ca[k] = a; cd[k] = d;
    }
}

/* Inverse of one level: ca, cd (length l) -> y (length n), the synthesis filters on the same samples. */
static void synthesise(const gsl_wavelet *w, int mode, const double *ca, const double *cd, int l, double *y, int n)
{
    int nf = (int)w->nc, off = offset(nf, mode);
    long p = n + n % 2;
    memset(y, 0, (size_t)n * sizeof *y);
    for (int k = 0; k < l; k++)
        for (int j = 0; j < nf; j++) {
            long i = 2L * k + off + j;
            if (mode == PERIODIC) i = (i % p + p) % p;
            if (i >= 0 && i < n) y[i] += w->h2[j] * ca[k] + w->g2[j] * cd[k];
        }
}

/* Total number of coefficients of nwl levels from n values; lens[0..nwl] the lengths per level. */
static int total_len(int n, int nf, int mode, int nwl, int *lens)
{
    int t = 0;
    lens[0] = n;
    for (int j = 1; j <= nwl; j++) { lens[j] = next_len(lens[j - 1], nf, mode); t += lens[j]; }
    return t + lens[nwl];
}

void C09AAFT(int *wavid, int *itrans, int *lmode, int *n, int *nwlmax, int *nf, int *nwc, int *icomm,
             int *licomm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int lens[40];
    gsl_wavelet *w = filter(*wavid);
    if (!w) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", *wavid); return; }
    int f = (int)w->nc;
    gsl_wavelet_free(w);
    if (*itrans < 1 || *itrans > 4) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d", *itrans); return; }
    if (*itrans > 2 && *lmode != 1) { stub_err(errbuf, errbuf_len, ifail, 3, 3, NULL); return; }
    if (*lmode < 1 || *lmode > 4) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d", *lmode); return; }
    if (*n < 2) { stub_err(errbuf, errbuf_len, ifail, 4, 4, "%d", *n); return; }
    int lev = 1;
    if (*itrans == 2)
        for (lev = 0; (long)(f - 1) << (lev + 1) <= *n && lev < 30; ) lev++;
    memset(icomm, 0, (size_t)*licomm * sizeof *icomm);
    icomm[IC_MAGIC] = MAGIC; icomm[IC_WAVID] = *wavid; icomm[IC_ITRANS] = *itrans; icomm[IC_MODE] = *lmode;
    icomm[IC_N] = *n; icomm[IC_NF] = f; icomm[IC_NWLMAX] = lev;
    icomm[IC_NWC] = *itrans == 2 ? total_len(*n, f, *lmode, lev, lens) : next_len(*n, f, *lmode);
    *nwlmax = lev; *nf = f; *nwc = icomm[IC_NWC];
    *ifail = 0;
}

/* Setup made and for itrans want (else ifail bad, code 100+bad or 200+bad). */
static int check_setup(const int *icomm, int want, int bad, char *errbuf, int64_t errbuf_len, int *ifail)
{
    if (icomm[IC_MAGIC] != MAGIC) { stub_err(errbuf, errbuf_len, ifail, bad, 100 + bad, NULL); return 1; }
    if (icomm[IC_ITRANS] != want) { stub_err(errbuf, errbuf_len, ifail, bad, 200 + bad, NULL); return 1; }
    return 0;
}

/* Single level forward transform. */
void C09CAFT(int *n, double *x, int *lenc, double *ca, double *cd, int *icomm, int *licomm, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    if (check_setup(icomm, 1, 6, errbuf, errbuf_len, ifail)) return;
    if (*n != icomm[IC_N]) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d %d", *n, icomm[IC_N]); return; }
    if (*lenc < icomm[IC_NWC]) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d %d", *lenc, icomm[IC_NWC]); return; }
    gsl_wavelet *w = filter(icomm[IC_WAVID]);
    analyse(w, icomm[IC_MODE], x, *n, ca, cd);
    gsl_wavelet_free(w);
    *ifail = 0;
}

/* Single level reconstruction. */
void C09CBFT(int *lenc, double *ca, double *cd, int *n, double *y, int *icomm, int *licomm, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    if (check_setup(icomm, 1, 6, errbuf, errbuf_len, ifail)) return;
    if (*lenc < icomm[IC_NWC]) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d %d", *lenc, icomm[IC_NWC]); return; }
    if (*n != icomm[IC_N]) { stub_err(errbuf, errbuf_len, ifail, 4, 4, "%d %d", *n, icomm[IC_N]); return; }
    gsl_wavelet *w = filter(icomm[IC_WAVID]);
    synthesise(w, icomm[IC_MODE], ca, cd, icomm[IC_NWC], y, *n);
    gsl_wavelet_free(w);
    *ifail = 0;
}

/* Multi-level forward transform: c = approximation at level nwl, then details from level nwl down
   to 1; dwtlev[0..nwl] their lengths. */
void C09CCFT(int *n, double *x, int *lenc, double *c, int *nwl, int *dwtlev, int *icomm, int *licomm,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int lens[40], L = *nwl, mode = icomm[IC_MODE];
    if (check_setup(icomm, 2, 7, errbuf, errbuf_len, ifail)) return;
    if (*n != icomm[IC_N]) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d %d", *n, icomm[IC_N]); return; }
    if (L < 1) { stub_err(errbuf, errbuf_len, ifail, 5, 205, "%d", L); return; }
    if (L > icomm[IC_NWLMAX]) { stub_err(errbuf, errbuf_len, ifail, 5, 105, "%d %d", L, icomm[IC_NWLMAX]); return; }
    int tot = total_len(*n, icomm[IC_NF], mode, L, lens);
    if (*lenc < tot) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d %d", *lenc, tot); return; }
    gsl_wavelet *w = filter(icomm[IC_WAVID]);
    double *a = malloc((size_t)*n * sizeof *a), *b = malloc((size_t)*n * sizeof *b);
    memcpy(a, x, (size_t)*n * sizeof *a);
    for (int j = 1, end = tot; j <= L; j++) {
        end -= lens[j];
        analyse(w, mode, a, lens[j - 1], b, c + end);
        memcpy(a, b, (size_t)lens[j] * sizeof *a);
    }
    memcpy(c, a, (size_t)lens[L] * sizeof *a);
    for (int j = 0; j <= L; j++) {
        dwtlev[j] = lens[j ? L + 1 - j : L];
        icomm[IC_LEN + j] = lens[j];
    }
    icomm[IC_NWL] = L;
    free(a); free(b); gsl_wavelet_free(w);
    *ifail = 0;
}

/* Multi-level reconstruction from the top nwlinv levels of the last c09cc: y = the approximation at
   level nwl - nwlinv (the original sequence when nwlinv = nwl). */
void C09CDFT(int *nwlinv, int *lenc, double *c, int *n, double *y, int *icomm, int *licomm, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int L = icomm[IC_NWL], *lens = icomm + IC_LEN, mode = icomm[IC_MODE];
    if (check_setup(icomm, 2, 6, errbuf, errbuf_len, ifail)) return;
    if (*nwlinv < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 101, "%d", *nwlinv); return; }
    if (*nwlinv > L) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d %d", *nwlinv, L); return; }
    int tot = lens[L];
    for (int j = 1; j <= L; j++) tot += lens[j];
    if (*lenc < tot) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d %d", *lenc, tot); return; }
    if (*n != icomm[IC_N]) { stub_err(errbuf, errbuf_len, ifail, 4, 4, "%d %d", *n, icomm[IC_N]); return; }
    gsl_wavelet *w = filter(icomm[IC_WAVID]);
    double *a = malloc((size_t)*n * sizeof *a);
    memcpy(a, c, (size_t)lens[L] * sizeof *a);
    for (int j = L, at = lens[L]; j > L - *nwlinv; at += lens[j], j--) {
        synthesise(w, mode, a, c + at, lens[j], y, lens[j - 1]);
        memcpy(a, y, (size_t)lens[j - 1] * sizeof *a);
    }
    free(a); gsl_wavelet_free(w);
    *ifail = 0;
}
