/* Stand-in for the native library's C06 real and Hermitian Fourier transforms (c06ea, c06eb, c06fp, c06fq, c06gb, c06gq, c06gs). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <gsl/gsl_fft_real.h>
#include <gsl/gsl_fft_halfcomplex.h>

/* Hermitian storage of z_0..z_{n-1} in n reals: x[0] = Re z_0, x[k] = Re z_k and x[n-k] = Im z_k
   for k = 1..(n-1)/2, x[n/2] = Re z_{n/2} when n is even. Both transforms compute
   (1/sqrt(n)) sum_j a_j exp(-2 pi i jk/n); sequence element t sits at x[t*s]. */

/* Real sequence -> its Hermitian transform. */
static void real_fwd(double *x, size_t n, size_t s)
{
    double *t = calloc(n, sizeof *t), r = 1.0 / sqrt((double)n);
    for (size_t i = 0; i < n; i++) t[i] = x[i * s];
    if (n > 1) {
        gsl_fft_real_wavetable *wt = gsl_fft_real_wavetable_alloc(n);
        gsl_fft_real_workspace *ws = gsl_fft_real_workspace_alloc(n);
        gsl_fft_real_transform(t, 1, n, wt, ws);
        gsl_fft_real_wavetable_free(wt);
        gsl_fft_real_workspace_free(ws);
    }
    x[0] = t[0] * r;
    for (size_t k = 1; 2 * k < n; k++) { x[k * s] = t[2 * k - 1] * r; x[(n - k) * s] = t[2 * k] * r; }
    if (n % 2 == 0) x[n / 2 * s] = t[n - 1] * r;
    free(t);
}

/* Hermitian sequence -> its (real) transform: the halfcomplex backward transform of the conjugate. */
static void herm_fwd(double *x, size_t n, size_t s)
{
    double *t = calloc(n, sizeof *t), r = 1.0 / sqrt((double)n);
    t[0] = x[0];
    for (size_t k = 1; 2 * k < n; k++) { t[2 * k - 1] = x[k * s]; t[2 * k] = -x[(n - k) * s]; }
    if (n % 2 == 0) t[n - 1] = x[n / 2 * s];
    if (n > 1) {
        gsl_fft_halfcomplex_wavetable *wt = gsl_fft_halfcomplex_wavetable_alloc(n);
        gsl_fft_real_workspace *ws = gsl_fft_real_workspace_alloc(n);
        gsl_fft_halfcomplex_backward(t, 1, n, wt, ws);
        gsl_fft_halfcomplex_wavetable_free(wt);
        gsl_fft_real_workspace_free(ws);
    }
    for (size_t i = 0; i < n; i++) x[i * s] = t[i] * r;
    free(t);
}

/* c06ea/c06eb: n > 1, prime factors at most 19, at most 20 of them. */
static int check_single(int n, char *errbuf, int64_t errbuf_len, int *ifail)
{
    int count = 0, big = 0;
    if (n <= 1) { stub_err(errbuf, errbuf_len, ifail, 3, 99999, "%d", n); return 1; }
    for (int p = 2, r = n; r > 1; ) {
        if ((long)p * p > r) p = r;
        if (r % p == 0) { r /= p; count++; if (p > 19) big = 1; } else p++;
    }
    if (big) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", n); return 1; }
    if (count > 20) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d", n); return 1; }
    return 0;
}

void C06EAFT(double *x, int *n, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (check_single(*n, errbuf, errbuf_len, ifail)) return;
    real_fwd(x, (size_t)*n, 1);
    *ifail = 0;
}

void C06EBFT(double *x, int *n, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (check_single(*n, errbuf, errbuf_len, ifail)) return;
    herm_fwd(x, (size_t)*n, 1);
    *ifail = 0;
}

/* Conjugate of a Hermitian sequence: the imaginary parts change sign. */
void C06GBFT(double *x, int *n, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *n); return; }
    for (int k = 1; 2 * k < *n; k++) x[*n - k] = -x[*n - k];
    *ifail = 0;
}

/* m and n of the multiple routines: m >= 1 (ifail 1), n >= 1 (ifail 2). */
static int check_mn(int m, int n, char *errbuf, int64_t errbuf_len, int *ifail)
{
    if (m < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", m); return 1; }
    if (n < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", n); return 1; }
    return 0;
}

/* trig: cos(2 pi k/n) then sin(2 pi k/n), k = 0..n-1. init 'I' fills it; 'S' and 'R' check it. */
static int check_trig(int n, const char *init, double *trig, char *errbuf, int64_t errbuf_len, int *ifail)
{
    char c = init[0];
    if (c == 'I') {
        for (int k = 0; k < n; k++) { trig[k] = cos(2 * M_PI * k / n); trig[n + k] = sin(2 * M_PI * k / n); }
        return 0;
    }
    if (c != 'S' && c != 'R') { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%c", c); return 1; }
    if (trig[0] != 1.0) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%c", c); return 1; }
    if (trig[n] != 0.0 || (n > 1 && fabs(trig[1] - cos(2 * M_PI / n)) > 1e-14)) { stub_err(errbuf, errbuf_len, ifail, 5, 99995, "%c", c); return 1; }
    return 0;
}

/* m real sequences, term t of sequence j at x[t*m + j] -> their Hermitian transforms in place. */
void C06FPFT(int *m, int *n, double *x, const char *init, double *trig, double *work, char *errbuf,
             int *ifail, int64_t init_len, int64_t errbuf_len)
{
    if (check_mn(*m, *n, errbuf, errbuf_len, ifail) || check_trig(*n, init, trig, errbuf, errbuf_len, ifail)) return;
    for (int j = 0; j < *m; j++) real_fwd(x + j, (size_t)*n, (size_t)*m);
    *ifail = 0;
}

/* m Hermitian sequences (same layout) -> their real transforms in place. */
void C06FQFT(int *m, int *n, double *x, const char *init, double *trig, double *work, char *errbuf,
             int *ifail, int64_t init_len, int64_t errbuf_len)
{
    if (check_mn(*m, *n, errbuf, errbuf_len, ifail) || check_trig(*n, init, trig, errbuf, errbuf_len, ifail)) return;
    for (int j = 0; j < *m; j++) herm_fwd(x + j, (size_t)*n, (size_t)*m);
    *ifail = 0;
}

/* Conjugates of m Hermitian sequences. */
void C06GQFT(int *m, int *n, double *x, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (check_mn(*m, *n, errbuf, errbuf_len, ifail)) return;
    for (int k = 1; 2 * k < *n; k++)
        for (int j = 0; j < *m; j++) x[(*n - k) * *m + j] = -x[(*n - k) * *m + j];
    *ifail = 0;
}

/* m Hermitian sequences -> full complex form: real parts in u, imaginary parts in v. */
void C06GSFT(int *m, int *n, double *x, double *u, double *v, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m, N = *n;
    if (check_mn(M, N, errbuf, errbuf_len, ifail)) return;
    for (int j = 0; j < M; j++) {
        u[j] = x[j]; v[j] = 0.0;
        for (int k = 1; 2 * k < N; k++) {
            u[k * M + j] = u[(N - k) * M + j] = x[k * M + j];
            v[k * M + j] = x[(N - k) * M + j];
            v[(N - k) * M + j] = -x[(N - k) * M + j];
        }
        if (N % 2 == 0) { u[N / 2 * M + j] = x[N / 2 * M + j]; v[N / 2 * M + j] = 0.0; }
    }
    *ifail = 0;
}
