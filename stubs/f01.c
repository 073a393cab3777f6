/* Stand-in for the native library's F01V storage conversions (full, packed, rectangular full packed; real and complex). */
#include "stub.h"
#include <ctype.h>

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
