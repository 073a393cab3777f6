/* Stand-in for the native library's E01 interpolation (E01BAFT, E01BEFT, E01BFFT, E01DAFT): cubic splines (LAPACKE banded solve) and monotone Hermite cubics. */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

int spl_interval(const double *t, int nk, double x);        /* e02.c */
void spl_basis(const double *t, int l, double x, double B[4]);

/* 1-based index r of the first x[r-1] <= x[r-2], or 0 when x[0..n-1] is strictly ascending. */
static int not_ascending(const double *x, int n)
{
    for (int i = 1; i < n; i++) if (x[i] <= x[i - 1]) return i + 1;
    return 0;
}

/* Knots of the cubic spline interpolating at x[0..m-1]: x[0] and x[m-1] four times each, interior
   knots x[2..m-3], so m coefficients. Then the m by m collocation system (band, kl = ku = 3, in ab,
   10 m doubles) is solved for nrhs columns of values rhs (leading dimension ldr), in place. */
static int interp_spline(int m, const double *x, double *t, double *rhs, int nrhs, int ldr, double *ab)
{
    int *ipiv = malloc(sizeof(int) * m), info;
    double B[4];
    for (int k = 0; k < 4; k++) { t[k] = x[0]; t[m + k] = x[m - 1]; }
    for (int k = 4; k < m; k++) t[k] = x[k - 2];
    memset(ab, 0, sizeof(double) * 10 * m);
    for (int i = 0; i < m; i++) {
        int l = spl_interval(t, m + 4, x[i]);
        spl_basis(t, l, x[i], B);
        for (int r = 0; r < 4; r++) ab[6 + i - (l - 3 + r) + (long)(l - 3 + r) * 10] = B[r];
    }
    info = LAPACKE_dgbsv(LAPACK_COL_MAJOR, m, 3, 3, nrhs, ab, 10, ipiv, rhs, ldr);
    free(ipiv);
    return info;
}

/* Interpolating cubic spline through (x, y): knots lamda (m + 4), coefficients c (m). iemode 1 is a
   workspace query: wrk[0] returns lwrk (the band matrix, 10 m). */
void E01BAFT(int *iemode, int *m, double *x, double *y, double *lamda, double *c, int *lck, double *wrk, int *lwrk,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int n = *m, r;
    if (*iemode == 1 && *lwrk >= 1) wrk[0] = 10.0 * (n > 1 ? n : 1);
    if (n < 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", n); return; }
    if (*lck < n + 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *lck, n); return; }
    if (*iemode == 1) { *ifail = 0; return; }
    if (*lwrk < 10 * n) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d %d", *lwrk, 10 * n); return; }
    if ((r = not_ascending(x, n))) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%d %g %g", r, x[r - 1], x[r - 2]); return; }
    memcpy(c, y, sizeof(double) * n);
    interp_spline(n, x, lamda, c, 1, n, wrk);
    *ifail = 0;
}

/* Derivatives d of the monotonicity-preserving piecewise cubic Hermite interpolant of (x, f): zero where
   the slopes on either side differ in sign, else their weighted harmonic mean; shape-preserving
   three-point formulas at the ends. */
void E01BEFT(int *n, double *x, double *f, double *d, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, r;
    if (nn < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    if ((r = not_ascending(x, nn))) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %g %g", r, x[r - 2], x[r - 1]); return; }
    *ifail = 0;
    double h0 = x[1] - x[0], s0 = (f[1] - f[0]) / h0;
    if (nn == 2) { d[0] = d[1] = s0; return; }
    for (int k = 1; k < nn - 1; k++) {
        double h1 = x[k + 1] - x[k], s1 = (f[k + 1] - f[k]) / h1;
        double w1 = 2 * h1 + h0, w2 = h1 + 2 * h0;
        d[k] = s0 * s1 <= 0 ? 0 : (w1 + w2) / (w1 / s0 + w2 / s1);
        h0 = h1; s0 = s1;
    }
    for (int e = 0; e < 2; e++) {               /* e = 0: left end, 1: right end */
        int i = e ? nn - 1 : 0, j = e ? nn - 2 : 1, k = e ? nn - 3 : 2;
        double ha = fabs(x[j] - x[i]), hb = fabs(x[k] - x[j]), sa = (f[j] - f[i]) / (x[j] - x[i]),
               sb = (f[k] - f[j]) / (x[k] - x[j]), t = ((2 * ha + hb) * sa - ha * sb) / (ha + hb);
        if (t * sa <= 0) t = 0;
        else if (sa * sb <= 0 && fabs(t) > 3 * fabs(sa)) t = 3 * sa;
        d[i] = t;
    }
}

/* Values pf at px of the Hermite cubic with values f and derivatives d at x; points outside
   [x[0], x[n-1]] take the end piece and give the warning ifail 4. */
void E01BFFT(int *n, double *x, double *f, double *d, int *m, double *px, double *pf, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nn = *n, r, out = 0;
    if (nn < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    if ((r = not_ascending(x, nn))) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %g %g", r, x[r - 2], x[r - 1]); return; }
    if (*m < 1) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", *m); return; }
    for (int i = 0; i < *m; i++) {
        int k = 0;
        while (k < nn - 2 && px[i] >= x[k + 1]) k++;
        double h = x[k + 1] - x[k], t = (px[i] - x[k]) / h, u = 1 - t;
        out |= px[i] < x[0] || px[i] > x[nn - 1];
        pf[i] = (1 + 2 * t) * u * u * f[k] + t * u * u * h * d[k] + t * t * (3 - 2 * t) * f[k + 1] - t * t * u * h * d[k + 1];
    }
    if (out) stub_err(errbuf, errbuf_len, ifail, 4, 99996, NULL);
    else *ifail = 0;
}

/* Bicubic spline interpolating f[q mx + p] at (x[p], y[q]): knots as E01BA in each direction (px = mx + 4,
   py = my + 4), coefficients c[j mx + i] (x index fastest), solved along x, then along y in wrk. */
void E01DAFT(int *mx, int *my, double *x, double *y, double *f, int *px, int *py, double *lamda, double *mu, double *c,
             double *wrk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nx = *mx, ny = *my, info;
    if (nx < 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nx); return; }
    if (ny < 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", ny); return; }
    if (not_ascending(x, nx) || not_ascending(y, ny)) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, NULL); return; }
    double *ab = malloc(sizeof(double) * 10 * (nx > ny ? nx : ny));
    *px = nx + 4; *py = ny + 4;
    memcpy(c, f, sizeof(double) * nx * ny);
    info = interp_spline(nx, x, lamda, c, ny, nx, ab);
    if (!info) {
        for (int j = 0; j < ny; j++) for (int i = 0; i < nx; i++) wrk[(long)i * ny + j] = c[(long)j * nx + i];
        info = interp_spline(ny, y, mu, wrk, nx, ny, ab);
        for (int j = 0; j < ny; j++) for (int i = 0; i < nx; i++) c[(long)j * nx + i] = wrk[(long)i * ny + j];
    }
    free(ab);
    if (info) stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL);
    else *ifail = 0;
}
