/* Stand-in for the native library's F01 matrix functions (exp and f of symmetric, Hermitian and complex general
   matrices, through LAPACKE and BLAS) and F01V storage conversions (full, packed, rectangular full packed). */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <cblas.h>
#include <lapacke.h>

typedef lapack_complex_double zd;

/* Elements are w doubles wide: w = 1 real, w = 2 complex (re, im). */

/* Full storage: sorder 1 = column-major (the wrappers' transposed copies), 2 = row-major. */
static long full_ix(int sorder, int lda, int i, int j)
{
    return sorder == 2 ? (long)i * lda + j : i + (long)j * lda;
}

/* Packed triangle, column by column: upper A(i,j), i <= j, or lower A(i,j), i >= j. */
static long pk_ix(char uplo, int n, int i, int j)
{
    return uplo == 'U' ? i + (long)j * (j + 1) / 2 : i + (long)j * (2 * n - j - 1) / 2;
}

/* Rectangular full packed position of triangle element A(i,j). With transr 'N' the array is
   (n+1) by n/2 (n even) or n by (n+1)/2 (n odd), column-major; one half of the triangle sits
   in it as stored, the other half transposed (*cj = 1: held conjugated when complex). With
   transr 'T' or 'C' the array is the (conjugate) transpose of that one. */
static long rfp_ix(char transr, char uplo, int n, int i, int j, int *cj)
{
    int r, c, nr, nc;
    if (n % 2 == 0) {
        int k = n / 2;
        nr = n + 1; nc = k;
        if (uplo == 'U') { if (j >= k) { r = i; c = j - k; *cj = 0; } else { r = j + k + 1; c = i; *cj = 1; } }
        else             { if (j < k) { r = i + 1; c = j; *cj = 0; } else { r = j - k; c = i - k; *cj = 1; } }
    } else {
        int n1 = n / 2, n2 = n - n1;
        nr = n; nc = n2;
        if (uplo == 'U') { if (j >= n1) { r = i; c = j - n1; *cj = 0; } else { r = j + n2; c = i; *cj = 1; } }
        else             { if (j < n2) { r = i; c = j; *cj = 0; } else { r = j - n2; c = i - n2 + 1; *cj = 1; } }
    }
    if (transr == 'N') return r + (long)c * nr;
    *cj = !*cj;
    return c + (long)r * nc;
}

static void put(double *dst, const double *src, int w, int cj)
{
    dst[0] = src[0];
    if (w == 2) dst[1] = cj ? -src[1] : src[1];
}

/* Storage kinds for conv(): full, packed, RFP. */
enum { FULL, PACKED, RFP };

static long ix(int kind, int sorder, char transr, char uplo, int n, int lda, int i, int j, int *cj)
{
    *cj = 0;
    if (kind == FULL) return full_ix(sorder, lda, i, j);
    if (kind == PACKED) return pk_ix(uplo, n, i, j);
    return rfp_ix(transr, uplo, n, i, j, cj);
}

/* Copies the uplo triangle from one storage to another. trpos is the position of transr in the
   argument list (0: none); info = -position of the first invalid argument. */
static void conv(int w, int sorder, const char *transr, const char *uplo, const int *n, int trpos,
                 int from, const double *src, int to, double *dst, int lda, int *info)
{
    char t = transr ? (char)toupper((unsigned char)*transr) : 'N';
    char u = (char)toupper((unsigned char)*uplo);
    *info = 0;
    if (t != 'N' && t != (w == 2 ? 'C' : 'T')) { *info = -trpos; return; }
    if (u != 'U' && u != 'L') { *info = -(trpos + 1); return; }
    if (*n < 0) { *info = -(trpos + 2); return; }
    for (int j = 0; j < *n; j++)
        for (int i = u == 'U' ? 0 : j; i <= (u == 'U' ? j : *n - 1); i++) {
            int cs, cd;
            long s = ix(from, sorder, t, u, *n, lda, i, j, &cs), d = ix(to, sorder, t, u, *n, lda, i, j, &cd);
            put(dst + d * w, src + s * w, w, cs ^ cd);
        }
}

void F01VCFT(int *cv, int *sorder, char *uplo, int *n, double *ap, double *a, int *lda, int *info, int64_t uplo_len)
{ conv(1, *sorder, NULL, uplo, n, 0, PACKED, ap, FULL, a, *lda, info); }

void F01VDFT(int *cv, int *sorder, char *uplo, int *n, double *ap, double *a, int *lda, int *info, int64_t uplo_len)
{ conv(2, *sorder, NULL, uplo, n, 0, PACKED, ap, FULL, a, *lda, info); }

void F01VEFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *a, int *lda, double *arf, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(1, *sorder, transr, uplo, n, 1, FULL, a, RFP, arf, *lda, info); }

void F01VFFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *a, int *lda, double *arf, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(2, *sorder, transr, uplo, n, 1, FULL, a, RFP, arf, *lda, info); }

void F01VGFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *arf, double *a, int *lda, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(1, *sorder, transr, uplo, n, 1, RFP, arf, FULL, a, *lda, info); }

void F01VHFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *arf, double *a, int *lda, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(2, *sorder, transr, uplo, n, 1, RFP, arf, FULL, a, *lda, info); }

void F01VJFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *ap, double *arf, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(1, *sorder, transr, uplo, n, 1, PACKED, ap, RFP, arf, 0, info); }

void F01VKFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *ap, double *arf, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(2, *sorder, transr, uplo, n, 1, PACKED, ap, RFP, arf, 0, info); }

void F01VLFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *arf, double *ap, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(1, *sorder, transr, uplo, n, 1, RFP, arf, PACKED, ap, 0, info); }

void F01VMFT(int *cv, int *sorder, char *transr, char *uplo, int *n, double *arf, double *ap, int *info,
             int64_t transr_len, int64_t uplo_len)
{ conv(2, *sorder, transr, uplo, n, 1, RFP, arf, PACKED, ap, 0, info); }

void F01VAFT(int *cv, int *sorder, char *uplo, int *n, double *a, int *lda, double *ap, int *info, int64_t uplo_len)
{ conv(1, *sorder, NULL, uplo, n, 0, FULL, a, PACKED, ap, *lda, info); }

void F01VBFT(int *cv, int *sorder, char *uplo, int *n, double *a, int *lda, double *ap, int *info, int64_t uplo_len)
{ conv(2, *sorder, NULL, uplo, n, 0, FULL, a, PACKED, ap, *lda, info); }

/* The wrappers' helper for f: called with the user's delegate, then iflag, n, x, fx, iuser, ruser. */
typedef void (*f01_fh_t)(void *f, int *iflag, int *n, double *x, double *fx, int *iuser, double *ruser);

/* f(A) = V diag(f(lambda)) V^H for A symmetric (w = 1) or Hermitian (w = 2), only the uplo triangle read;
   f is the user's function through its helper, or exp when fh is NULL. With sorder 2 (row-major) the
   column-major view of the array is A' (= conj(A) when Hermitian): its other triangle, and f of it is
   f(A)', which is f(A) read row by row. uval: whether the uplo error names the value. */
static void spectral(int w, int sorder, char *uplo, int *n, double *a, int *lda, void *f, f01_fh_t fh, int *iuser,
                     double *ruser, int *iflag, char *errbuf, int64_t errbuf_len, int *ifail, int uval)
{
    char u = (char)toupper((unsigned char)*uplo);
    int nn = *n, info;
    if (iflag) *iflag = 0;
    if (u != 'U' && u != 'L') { stub_err(errbuf, errbuf_len, ifail, -1, 1011, uval ? "%c" : NULL, *uplo); return; }
    if (nn < 0) { stub_err(errbuf, errbuf_len, ifail, -2, 1012, "%d", nn); return; }
    if (*lda < (nn > 1 ? nn : 1)) { stub_err(errbuf, errbuf_len, ifail, -4, 1014, "%d %d", *lda, nn); return; }
    *ifail = 0;
    if (nn == 0) return;
    if (sorder == 2) u = u == 'U' ? 'L' : 'U';
    size_t sz = (size_t)w * nn * nn;
    double *v = malloc(sizeof(double) * (2 * sz + 2 * nn)), *t = v + sz, *ev = t + sz, *fv = ev + nn;
    if (!v) { stub_err(errbuf, errbuf_len, ifail, -999, 9999, NULL); return; }
    for (int j = 0; j < nn; j++) memcpy(v + (size_t)w * j * nn, a + (size_t)w * j * *lda, sizeof(double) * w * nn);
    info = w == 1 ? LAPACKE_dsyev(LAPACK_COL_MAJOR, 'V', u, nn, v, nn, ev)
                  : LAPACKE_zheev(LAPACK_COL_MAJOR, 'V', u, nn, (zd *)v, nn, ev);
    if (info < 0) stub_err(errbuf, errbuf_len, ifail, -3, 1210, NULL);
    else if (info > 0) stub_err(errbuf, errbuf_len, ifail, info, 1000, NULL);
    else if (fh) {
        fh(f, iflag, n, ev, fv, iuser, ruser);
        if (*iflag) stub_err(errbuf, errbuf_len, ifail, -6, 1006, NULL);
    } else
        for (int i = 0; i < nn; i++) fv[i] = exp(ev[i]);
    if (!*ifail) {
        for (size_t k = 0; k < sz; k++) t[k] = v[k] * fv[k / ((size_t)w * nn)];
        zd one = 1, zero = 0;
        if (w == 1) cblas_dgemm(CblasColMajor, CblasNoTrans, CblasTrans, nn, nn, nn, 1, t, nn, v, nn, 0, a, *lda);
        else cblas_zgemm(CblasColMajor, CblasNoTrans, CblasConjTrans, nn, nn, nn, &one, t, nn, v, nn, &zero, a, *lda);
    }
    free(v);
}

void F01EDFT(int *sorder, char *uplo, int *n, double *a, int *lda, char *errbuf, int *ifail, int64_t uplo_len,
             int64_t errbuf_len)
{ spectral(1, *sorder, uplo, n, a, lda, NULL, NULL, NULL, NULL, NULL, errbuf, errbuf_len, ifail, 1); }

void F01EFFT(int *sorder, char *uplo, int *n, double *a, int *lda, void *f, f01_fh_t fh, int *iuser, double *ruser,
             int *iflag, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{ spectral(1, *sorder, uplo, n, a, lda, f, fh, iuser, ruser, iflag, errbuf, errbuf_len, ifail, 1); }

void F01FDFT(int *sorder, char *uplo, int *n, double *a, int *lda, char *errbuf, int *ifail, int64_t uplo_len,
             int64_t errbuf_len)
{ spectral(2, *sorder, uplo, n, a, lda, NULL, NULL, NULL, NULL, NULL, errbuf, errbuf_len, ifail, 0); }

void F01FFFT(int *sorder, char *uplo, int *n, double *a, int *lda, void *f, f01_fh_t fh, int *iuser, double *ruser,
             int *iflag, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{ spectral(2, *sorder, uplo, n, a, lda, f, fh, iuser, ruser, iflag, errbuf, errbuf_len, ifail, 1); }

/* exp(A), A complex general: the (6,6) Pade approximant r(B) = D(B)^-1 N(B), N(B) = sum c_k B^k,
   D(B) = N(-B), c_k = (12-k)! 6! / (12! k! (6-k)!), of B = A / 2^s with ||B||_1 <= 1/2, squared s times.
   With sorder 2 the column-major view is A', and exp(A') = exp(A)'. */
void F01FCFT(int *sorder, int *n, zd *a, int *lda, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, q = 6, s = 0;
    if (nn < 0) { stub_err(errbuf, errbuf_len, ifail, -1, 1012, "%d", nn); return; }
    if (*lda < (nn > 1 ? nn : 1)) { stub_err(errbuf, errbuf_len, ifail, -3, 1014, "%d %d", *lda, nn); return; }
    *ifail = 0;
    if (nn == 0) return;
    size_t sz = (size_t)nn * nn;
    zd *b = malloc(sizeof(zd) * 5 * sz), *x = b + sz, *t = x + sz, *num = t + sz, *den = num + sz, one = 1, zero = 0;
    int *ipiv = malloc(sizeof(int) * nn);
    if (!b || !ipiv) { free(b); free(ipiv); stub_err(errbuf, errbuf_len, ifail, -999, 9999, NULL); return; }
    double norm = 0, c = 1;
    for (int j = 0; j < nn; j++) {
        double cs = 0;
        for (int i = 0; i < nn; i++) cs += cabs(a[i + (size_t)j * *lda]);
        if (cs > norm) norm = cs;
    }
    while (norm > 0.5) { norm /= 2; s++; }
    for (int j = 0; j < nn; j++)
        for (int i = 0; i < nn; i++) {
            size_t k = i + (size_t)j * nn;
            b[k] = ldexp(1.0, -s) * a[i + (size_t)j * *lda];
            x[k] = num[k] = den[k] = i == j;
        }
    for (int k = 1; k <= q; k++) {
        c *= (double)(q - k + 1) / (k * (2 * q - k + 1));
        cblas_zgemm(CblasColMajor, CblasNoTrans, CblasNoTrans, nn, nn, nn, &one, b, nn, x, nn, &zero, t, nn);
        memcpy(x, t, sizeof(zd) * sz);
        for (size_t e = 0; e < sz; e++) { num[e] += c * x[e]; den[e] += (k % 2 ? -c : c) * x[e]; }
    }
    if (LAPACKE_zgesv(LAPACK_COL_MAJOR, nn, nn, den, nn, ipiv, num, nn) > 0)
        stub_err(errbuf, errbuf_len, ifail, 1, 1001, NULL);
    else {
        for (; s > 0; s--) {
            cblas_zgemm(CblasColMajor, CblasNoTrans, CblasNoTrans, nn, nn, nn, &one, num, nn, num, nn, &zero, t, nn);
            memcpy(num, t, sizeof(zd) * sz);
        }
        for (int j = 0; j < nn; j++) memcpy(a + (size_t)j * *lda, num + (size_t)j * nn, sizeof(zd) * nn);
    }
    free(b); free(ipiv);
}
