/* Stand-in for the native library's G13 time series routines (G13AA..G13FB) and G05PDFT (GARCH simulation). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <ctype.h>
#include <lapacke.h>
#include <nlopt.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_sf_gamma.h>

/* One U(0,1) draw from the G05 base generator, advancing its state in place (stubs/g05.c). */
double stub_g05_next(int *state);

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)
#define ERR0(iv, code) do { stub_err(errbuf, errbuf_len, ifail, iv, code, NULL); return; } while (0)

/* ---------- shared helpers ---------- */

/* Removes nothing (mtx 0), the mean (1) or a least-squares line (2). */
static void detrend(double *x, int n, int mtx)
{
    if (mtx == 0 || n < 1) return;
    double sx = 0, st = 0, stt = 0, stx = 0;
    for (int t = 0; t < n; t++) { sx += x[t]; st += t; stt += (double)t * t; stx += t * x[t]; }
    double b = 0, a = sx / n;
    if (mtx == 2 && n > 1) { b = (n * stx - st * sx) / (n * stt - st * st); a = (sx - b * st) / n; }
    for (int t = 0; t < n; t++) x[t] -= a + b * t;
}

/* Split cosine bell taper over the proportion px of the series (px/2 at each end); returns the
   sum of squared taper weights and, in *neff, the effective length (sum w^2)^2 / sum w^4. */
static double taper(double *x, int n, double px, double *neff)
{
    int m = (int)(px * n / 2.0);
    double s2 = 0, s4 = 0;
    for (int t = 0; t < n; t++) {
        double w = 1.0;
        int d = t < n - 1 - t ? t : n - 1 - t;
        if (d < m) w = 0.5 * (1.0 - cos(M_PI * (d + 0.5) / m));
        x[t] *= w; s2 += w * w; s4 += w * w * w * w;
    }
    if (neff) *neff = s2 * s2 / s4;
    return s2;
}

/* Lag window at u = |k|/M: 1 rectangular, 2 Bartlett, 3 Tukey, 4 Parzen. */
static double lagwin(int iw, double u)
{
    if (u >= 1.0) return 0.0;
    switch (iw) {
    case 1: return 1.0;
    case 2: return 1.0 - u;
    case 3: return 0.5 * (1.0 + cos(M_PI * u));
    default: return u <= 0.5 ? 1.0 - 6 * u * u + 6 * u * u * u : 2 * pow(1.0 - u, 3);
    }
}

/* 95% confidence factors df/chi2(0.975) and df/chi2(0.025) for a spectrum with df degrees of freedom. */
static int chi_factors(double df, double *lo, double *hi)
{
    if (!(df > 0)) return 1;
    *lo = df / gsl_cdf_chisq_Pinv(0.975, df);
    *hi = df / gsl_cdf_chisq_Pinv(0.025, df);
    return !(isfinite(*lo) && isfinite(*hi));
}

static int bad_fft_len(int n)
{
    int nf = 0;
    for (int f = 2; f <= 19 && n > 1; f++) while (n % f == 0) { n /= f; nf++; }
    return n != 1 || nf > 20;
}

/* Eigenvalues of the companion matrix of the k x k coefficient matrices par (p of them, each row by
   row), sorted by decreasing modulus. Returns the LAPACK info. */
static int compan_eig(int k, int p, const double *par, double *re, double *im, double *mod)
{
    int n = k * p;
    double *a = calloc((size_t)n * n, sizeof(double));
    for (int l = 0; l < p; l++)
        for (int i = 0; i < k; i++)
            for (int j = 0; j < k; j++) a[(size_t)i * n + l * k + j] = par[l * k * k + i * k + j];
    for (int i = k; i < n; i++) a[(size_t)i * n + i - k] = 1.0;
    int info = LAPACKE_dgeev(LAPACK_ROW_MAJOR, 'N', 'N', n, a, n, re, im, NULL, 1, NULL, 1);
    free(a);
    for (int i = 0; i < n; i++) mod[i] = hypot(re[i], im[i]);
    for (int i = 1; i < n; i++)
        for (int j = i; j > 0 && mod[j] > mod[j - 1]; j--) {
            double t;
            t = mod[j]; mod[j] = mod[j - 1]; mod[j - 1] = t;
            t = re[j]; re[j] = re[j - 1]; re[j - 1] = t;
            t = im[j]; im[j] = im[j - 1]; im[j - 1] = t;
        }
    return info;
}

/* Largest modulus of the companion eigenvalues (0 when p == 0). */
double max_root(int k, int p, const double *par)
{
    if (p <= 0) return 0.0;
    int n = k * p;
    double *re = malloc(3 * n * sizeof(double));
    compan_eig(k, p, par, re, re + n, re + 2 * n);
    double m = re[2 * n];
    free(re);
    return m;
}

/* Symmetric positive definite inverse in place (column-major n x n); returns nonzero if not PD. */
static int spd_inverse(double *a, int n)
{
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', n, a, n)) return 1;
    if (LAPACKE_dpotri(LAPACK_COL_MAJOR, 'L', n, a, n)) return 1;
    for (int j = 0; j < n; j++) for (int i = 0; i < j; i++) a[j * n + i] = a[i * n + j];
    return 0;
}

/* ---------- G13AA: differencing ---------- */

/* nd simple differences, then nds differences at lag ns. xd gets the nxd differenced values and
   after them the values dropped by each stage (the first 1 or ns values of the series entering
   it, stage by stage), from which the series can be rebuilt. */
void G13AAFT(const double *x, int *nx, int *nd, int *nds, int *ns, double *xd, int *nxd, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int n = *nx;
    *nxd = 0;
    if (*nd < 0) ERR(1, 99999, "%d", *nd);
    if (*nds < 0) ERR(1, 99998, "%d", *nds);
    if (*ns < 0) ERR(1, 99997, "%d", *ns);
    if (*ns == 0 && *nds > 0) ERR(1, 99996, "%d", *nds);
    if (n <= *nd + *nds * *ns) ERR(2, 99995, "%d %d %d %d", n, *nd, *nds, *ns);
    double *w = malloc(n * sizeof(double)), *lost = malloc(n * sizeof(double));
    memcpy(w, x, n * sizeof(double));
    int m = n, nl = 0;
    for (int s = 0; s < *nd + *nds; s++) {
        int lag = s < *nd ? 1 : *ns;
        for (int t = 0; t < lag; t++) lost[nl++] = w[t];
        for (int t = 0; t < m - lag; t++) w[t] = w[t + lag] - w[t];
        m -= lag;
    }
    memcpy(xd, w, m * sizeof(double));
    memcpy(xd + m, lost, nl * sizeof(double));
    *nxd = m;
    free(w); free(lost);
    *ifail = 0;
}

/* ---------- G13AB: mean, variance, autocorrelations ---------- */

/* xv = sum (x - xm)^2 / nx (the lag 0 autocovariance), r(k) = c(k) / c(0), stat = Box-Pierce
   nx * sum r(k)^2. */
void G13ABFT(const double *x, int *nx, int *nk, double *xm, double *xv, double *r, double *stat, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int n = *nx, K = *nk;
    *xm = *xv = *stat = 0.0;
    if (n <= 1) ERR(21, 99998, "%d", n);
    if (K <= 0) ERR(31, 99999, "%d", K);
    if (n <= K) ERR(32, 99997, "%d %d", n, K);
    double m = 0, c0 = 0;
    for (int t = 0; t < n; t++) m += x[t];
    m /= n;
    for (int t = 0; t < n; t++) c0 += (x[t] - m) * (x[t] - m);
    for (int k = 1; k <= K; k++) {
        double c = 0;
        for (int t = 0; t + k < n; t++) c += (x[t] - m) * (x[t + k] - m);
        r[k - 1] = c0 > 0 ? c / c0 : 0.0;
        *stat += r[k - 1] * r[k - 1];
    }
    *xm = m; *xv = c0 / n; *stat *= n;
    *ifail = 0;
}

/* ---------- G13AC: partial autocorrelations (Durbin-Levinson) ---------- */

/* p = partial autocorrelations, v = prediction error variance ratios, ar = coefficients of the
   autoregression of order nvl (the number of valid steps). */
void G13ACFT(const double *r, int *nk, int *nl, double *p, double *v, double *ar, int *nvl, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int K = *nk, L = *nl;
    *nvl = 0;
    if (K <= 0) ERR(1, 99999, "%d", K);
    if (L <= 0) ERR(1, 99998, "%d", L);
    if (K < L) ERR(1, 99997, "%d %d", K, L);
    if (fabs(r[0]) >= 1.0) ERR0(2, 99996);
    double *phi = calloc(L + 1, sizeof(double)), *old = calloc(L + 1, sizeof(double)), vr = 1.0;
    for (int i = 0; i < L; i++) ar[i] = 0.0;
    for (int k = 1; k <= L; k++) {
        double num = r[k - 1];
        for (int j = 1; j < k; j++) num -= phi[j] * r[k - j - 1];
        double pkk = num / vr;
        if (fabs(pkk) >= 1.0) break;
        memcpy(old, phi, (L + 1) * sizeof(double));
        for (int j = 1; j < k; j++) phi[j] = old[j] - pkk * old[k - j];
        phi[k] = pkk;
        vr *= 1.0 - pkk * pkk;
        p[k - 1] = pkk; v[k - 1] = vr;
        *nvl = k;
    }
    for (int j = 1; j <= *nvl; j++) ar[j - 1] = phi[j];
    free(phi); free(old);
    if (*nvl < L) ERR0(3, 99995);
    *ifail = 0;
}

/* ---------- G13CA / G13CB: univariate spectrum ---------- */

/* Lag window estimate. ic == 0: the series (nx values in xg) loses its mean or trend (mtx), is
   tapered over the proportion px and gives the autocovariances c(0..nc-1); ic != 0: c holds them.
   The spectrum (1/2pi)[c0 + 2 sum_{k<mw} w(k/mw) c(k) cos(k om)] is returned at om = 2 pi j / l,
   j = 0..l/2 (ng values, logarithms when lg != 0); stats = degrees of freedom, 95% lower and upper
   factors, bandwidth. */
void G13CAFT(int *nx, int *mtx, double *px, int *iw, int *mw, int *ic, int *nc, double *c, int *kc, int *l, int *lg,
             int *nxg, double *xg, int *ng, double *stats, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int n = *nx, M = *mw, NC = *nc, L = *l;
    *ng = 0;
    if (n < 1) ERR(1, 99999, "%d", n);
    if (*ic == 0 && *mtx < 0) ERR(1, 99998, "%d", *mtx);
    if (*ic == 0 && *mtx > 2) ERR(1, 99997, "%d", *mtx);
    if (*px < 0.0) ERR(1, 99994, "%g", *px);
    if (*px > 1.0) ERR(1, 99993, "%g", *px);
    if (*iw < 1 || *iw > 4) ERR(1, 99992, "%d", *iw);
    if (M < 1) ERR(1, 99991, "%d", M);
    if (M > n) ERR(1, 99990, "%d %d", M, n);
    if (NC < M) ERR(1, 99989, "%d %d", NC, M);
    if (NC > n) ERR(1, 99988, "%d %d", NC, n);
    if (*ic == 0 && *nxg < (*kc > L ? *kc : L)) ERR(1, 99996, "%d %d %d", *nxg, *kc, L);
    if (*ic != 0 && *nxg < L) ERR(1, 99995, "%d %d", *nxg, L);
    if (*ic == 0 && *kc < n + NC) ERR(2, 99987, "%d %d %d", *kc, n, NC);
    if (*ic == 0 && bad_fft_len(*kc)) ERR(2, 99985, "%d", *kc);
    if (L < 2 * M - 1) ERR(3, 99986, "%d %d", L, M);
    if (bad_fft_len(L)) ERR(3, 99984, "%d", L);
    double neff = n;
    if (*ic == 0) {
        double *x = malloc(n * sizeof(double));
        memcpy(x, xg, n * sizeof(double));
        detrend(x, n, *mtx);
        double s2 = taper(x, n, *px, &neff);
        for (int k = 0; k < NC; k++) {
            double s = 0;
            for (int t = 0; t + k < n; t++) s += x[t] * x[t + k];
            c[k] = s / s2;
        }
        free(x);
    }
    double sw2 = 1.0;
    for (int k = 1; k < M; k++) sw2 += 2 * pow(lagwin(*iw, (double)k / M), 2);
    int bad = 0;
    *ng = L / 2 + 1;
    for (int j = 0; j < *ng; j++) {
        double om = 2 * M_PI * j / L, f = c[0];
        for (int k = 1; k < M; k++) f += 2 * lagwin(*iw, (double)k / M) * c[k] * cos(k * om);
        f /= 2 * M_PI;
        if (*lg != 0) { if (f <= 0) bad = 1; else f = log(f); }
        xg[j] = f;
    }
    stats[0] = 2 * neff / sw2;
    stats[3] = 2 * M_PI / sw2;
    if (chi_factors(stats[0], &stats[1], &stats[2])) ERR0(5, 99982);
    if (bad) ERR0(4, 99983);
    *ifail = 0;
}

/* Periodogram ordinates |sum x_t e^{-i om t}|^2 / (2 pi s2) (as complex cross products conj(X) Y
   when y is given) at om = 2 pi i / kc, i = 0..kc/2. */
static void cross_pgram(const double *x, const double *y, int n, int kc, double s2, double *re, double *im)
{
    for (int i = 0; i <= kc / 2; i++) {
        double om = 2 * M_PI * i / kc, xr = 0, xi = 0, yr = 0, yi = 0;
        for (int t = 0; t < n; t++) {
            double cs = cos(om * t), sn = sin(om * t);
            xr += x[t] * cs; xi -= x[t] * sn;
            if (y) { yr += y[t] * cs; yi -= y[t] * sn; }
        }
        if (!y) { yr = xr; yi = xi; }
        re[i] = (xr * yr + xi * yi) / (2 * M_PI * s2);
        if (im) im[i] = (xr * yi - xi * yr) / (2 * M_PI * s2);
    }
}

/* Smooths the ordinates (re, im over 0..kc/2, extended by conjugate symmetry) at om = 2 pi j / l
   with a trapezium of half-width pi/mw (flat over the proportion pw), no smoothing when mw == nx.
   Returns the equivalent bandwidth. */
static double smooth_pgram(const double *re, const double *im, int kc, int nx, int mw, double pw, int l, int ng,
                           double *outr, double *outi)
{
    double H = (double)kc / (2.0 * mw), sg = 0, sg2 = 0;
    int D = mw == nx ? 0 : (int)ceil(H);
    for (int j = 0; j < ng; j++) {
        int i0 = j * (kc / l);
        double sr = 0, si = 0, sw = 0, sw2 = 0;
        for (int d = -D; d <= D; d++) {
            double g = 1.0, a = fabs((double)d);
            if (D > 0) {
                if (a >= H) g = 0.0;
                else if (a > pw * H) g = (H - a) / (H * (1.0 - pw));
            }
            if (g <= 0) continue;
            int i = ((i0 + d) % kc + kc) % kc;
            double sgn = 1.0;
            if (i > kc / 2) { i = kc - i; sgn = -1.0; }
            sr += g * re[i]; si += g * sgn * (im ? im[i] : 0); sw += g; sw2 += g * g;
        }
        outr[j] = sr / sw;
        if (outi) outi[j] = si / sw;
        sg = sw; sg2 = sw2;
    }
    double bw = 2 * M_PI / kc * sg * sg / sg2;
    return bw > 2 * M_PI / nx ? bw : 2 * M_PI / nx;
}

/* Smoothed periodogram: the series (nx values in xg) loses its mean or trend, is tapered over px,
   its periodogram on kc frequencies is smoothed (smooth_pgram; pw the trapezium shape) and
   returned at om = 2 pi j / l, j = 0..l/2 (logarithms when lg != 0). */
void G13CBFT(int *nx, int *mtx, double *px, int *mw, double *pw, int *l, int *kc, int *lg, double *xg, int *ng,
             double *stats, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int n = *nx, M = *mw, L = *l, KC = *kc;
    *ng = 0;
    if (n < 1) ERR(1, 99999, "%d", n);
    if (*mtx < 0) ERR(1, 99998, "%d", *mtx);
    if (*mtx > 2) ERR(1, 99997, "%d", *mtx);
    if (*px < 0.0) ERR(1, 99996, "%g", *px);
    if (*px > 1.0) ERR(1, 99995, "%g", *px);
    if (M < 1) ERR(1, 99994, "%d", M);
    if (M > n) ERR(1, 99993, "%d %d", M, n);
    if (*pw < 0.0 && M != n) ERR(1, 99992, "%g %d %d", *px, M, n);
    if (*pw > 1.0 && M != n) ERR(1, 99991, "%g %d %d", *px, M, n);
    if (L < 1) ERR(1, 99990, "%d", L);
    if (KC < 2 * n) ERR(2, 99989, "%d %d", KC, n);
    if (KC % L) ERR(2, 99988, "%d %d", KC, L);
    if (bad_fft_len(KC)) ERR(2, 99987, "%d", KC);
    double neff, *x = malloc(n * sizeof(double)), *re = malloc((KC / 2 + 1) * sizeof(double));
    memcpy(x, xg, n * sizeof(double));
    detrend(x, n, *mtx);
    double s2 = taper(x, n, *px, &neff);
    cross_pgram(x, NULL, n, KC, s2, re, NULL);
    *ng = L / 2 + 1;
    double bw = smooth_pgram(re, NULL, KC, n, M, *pw, L, *ng, xg, NULL);
    free(x); free(re);
    int bad = 0;
    if (*lg != 0) for (int j = 0; j < *ng; j++) { if (xg[j] <= 0) bad = 1; else xg[j] = log(xg[j]); }
    stats[3] = bw;
    stats[0] = bw * n / M_PI;
    if (chi_factors(stats[0], &stats[1], &stats[2])) ERR0(5, 99984);
    if (bad) ERR0(4, 99985);
    *ifail = 0;
}

/* ---------- G13CC / G13CD: cross spectrum ---------- */

static void demean2(double *x, double *y, int n, int mtxy)
{
    if (mtxy == 1) { detrend(x, n, 1); detrend(y, n, 1); }
    else if (mtxy == 2) {
        double m = 0;
        for (int t = 0; t < n; t++) m += x[t] + y[t];
        m /= 2 * n;
        for (int t = 0; t < n; t++) { x[t] -= m; y[t] -= m; }
    }
}

/* Lag window cross spectrum. ic == 0: series x, y (nxy values in xg, yg) lose their means (mtxy),
   are tapered over pxy and give cxy(k) = sum x_t y_{t+k} / sum w^2 and cyx(k) = cxy(-k),
   k = 0..nc-1; ic != 0: cxy, cyx hold them. The window of half-width mw is centred on lag ish:
   f(om) = (1/2pi) sum_{|k|<mw} w(k/mw) cxy(k+ish) e^{-i(k+ish) om}, returned at om = 2 pi j / l,
   j = 0..l/2, real parts in xg and imaginary parts in yg. */
void G13CCFT(int *nxy, int *mtxy, double *pxy, int *iw, int *mw, int *ish, int *ic, int *nc, double *cxy,
             double *cyx, int *kc, int *l, int *nxyg, double *xg, double *yg, int *ng, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int n = *nxy, M = *mw, S = *ish, NC = *nc, L = *l, as = abs(*ish);
    *ng = 0;
    if (n < 1) ERR(1, 99999, "%d", n);
    if (*ic == 0 && *mtxy < 0) ERR(1, 99991, "%d", *mtxy);
    if (*ic == 0 && *mtxy > 2) ERR(1, 99990, "%d", *mtxy);
    if (*ic == 0 && *pxy < 0.0) ERR(1, 99989, "%g", *pxy);
    if (*ic == 0 && *pxy > 1.0) ERR(1, 99988, "%g", *pxy);
    if (*iw < 1 || *iw > 4) ERR(1, 99998, "%d", *iw);
    if (M < 1) ERR(1, 99997, "%d", M);
    if (as > M) ERR(1, 99996, "%d %d", S, M);
    if (M + as > n) ERR(1, 99994, "%d %d %d", M, S, n);
    if (NC < M + as) ERR(1, 99993, "%d %d %d", NC, M, S);
    if (NC > n) ERR(1, 99992, "%d %d", NC, n);
    if (*ic == 0 && *nxyg < (*kc > L ? *kc : L)) ERR(1, 99987, "%d %d %d", *nxyg, *kc, L);
    if (*ic != 0 && *nxyg < L) ERR(1, 99985, "%d %d %d", *ic, *nxyg, L);
    if (*ic == 0 && *kc < n + NC) ERR(2, 99986, "%d %d %d", *kc, n, NC);
    if (*ic == 0 && bad_fft_len(*kc)) ERR(2, 99983, "%d", *kc);
    if (L < 2 * M - 1) ERR(3, 99984, "%d %d", L, M);
    if (bad_fft_len(L)) ERR(3, 99982, "%d", L);
    if (*ic == 0) {
        double *x = malloc(2 * n * sizeof(double)), *y = x + n;
        memcpy(x, xg, n * sizeof(double)); memcpy(y, yg, n * sizeof(double));
        demean2(x, y, n, *mtxy);
        double s2 = taper(x, n, *pxy, NULL);
        taper(y, n, *pxy, NULL);
        for (int k = 0; k < NC; k++) {
            double a = 0, b = 0;
            for (int t = 0; t + k < n; t++) { a += x[t] * y[t + k]; b += y[t] * x[t + k]; }
            cxy[k] = a / s2; cyx[k] = b / s2;
        }
        free(x);
    }
    *ng = L / 2 + 1;
    for (int j = 0; j < *ng; j++) {
        double om = 2 * M_PI * j / L, fr = 0, fi = 0;
        for (int k = -(M - 1); k <= M - 1; k++) {
            int m = k + S;
            double c = m >= 0 ? cxy[m] : cyx[-m], w = lagwin(*iw, (double)abs(k) / M);
            fr += w * c * cos(m * om); fi -= w * c * sin(m * om);
        }
        xg[j] = fr / (2 * M_PI); yg[j] = fi / (2 * M_PI);
    }
    *ifail = 0;
}

/* Smoothed cross periodogram of x and y (nxy values in xg, yg): means removed (mtxy), tapered over
   pxy, y aligned by ish lags before smoothing (smooth_pgram, half-width pi/mw, shape pw) and the
   phase restored after; real and imaginary parts at om = 2 pi j / l, j = 0..l/2, in xg and yg. */
void G13CDFT(int *nxy, int *mtxy, double *pxy, int *mw, int *ish, double *pw, int *l, int *kc, double *xg, double *yg,
             int *ng, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int n = *nxy, M = *mw, L = *l, KC = *kc, S = *ish;
    *ng = 0;
    if (n < 1) ERR(1, 99999, "%d", n);
    if (*mtxy < 0) ERR(1, 99998, "%d", *mtxy);
    if (*mtxy > 2) ERR(1, 99997, "%d", *mtxy);
    if (*pxy < 0.0) ERR(1, 99996, "%g", *pxy);
    if (*pxy > 1.0) ERR(1, 99995, "%g", *pxy);
    if (M < 1) ERR(1, 99994, "%d", M);
    if (M > n) ERR(1, 99993, "%d %d", M, n);
    if (*pw < 0.0 && M != n) ERR(1, 99992, "%g %d %d", *pxy, M, n);
    if (*pw > 1.0 && M != n) ERR(1, 99991, "%g %d %d", *pxy, M, n);
    if (L < 1) ERR(1, 99990, "%d", L);
    if (abs(S) >= L) ERR(1, 99989, "%d %d", S, L);
    if (KC < 2 * n) ERR(2, 99988, "%d %d", KC, n);
    if (KC % L) ERR(2, 99987, "%d %d", KC, L);
    if (bad_fft_len(KC)) ERR(2, 99986, "%d", KC);
    int h = KC / 2 + 1;
    double *x = malloc(2 * n * sizeof(double)), *y = x + n, *re = malloc(2 * h * sizeof(double)), *im = re + h;
    memcpy(x, xg, n * sizeof(double)); memcpy(y, yg, n * sizeof(double));
    demean2(x, y, n, *mtxy);
    double s2 = taper(x, n, *pxy, NULL);
    taper(y, n, *pxy, NULL);
    cross_pgram(x, y, n, KC, s2, re, im);
    for (int i = 0; i < h; i++) {   /* align: multiply by e^{+i ish om} */
        double om = 2 * M_PI * i / KC, c = cos(S * om), s = sin(S * om), a = re[i];
        re[i] = a * c - im[i] * s; im[i] = a * s + im[i] * c;
    }
    *ng = L / 2 + 1;
    smooth_pgram(re, im, KC, n, M, *pw, L, *ng, xg, yg);
    for (int j = 0; j < *ng; j++) {  /* restore the phase */
        double om = 2 * M_PI * j / L, c = cos(S * om), s = sin(S * om), a = xg[j];
        xg[j] = a * c + yg[j] * s; yg[j] = -a * s + yg[j] * c;
    }
    free(x); free(re);
    *ifail = 0;
}

/* ---------- G13CE / G13CF / G13CG: bivariate statistics from spectra ---------- */

/* Checks the spectra: a negative (ifail 3) or zero (4) univariate estimate, a zero cross
   spectrum (2) or a squared coherency above 1 (5), in that order; returns the ifail (code set) or 0. */
static int biv_check(const double *xg, const double *yg, const double *xr, const double *xi, int ng, int *code,
                     const int codes[4])
{
    int neg = 0, zero = 0, bz = 0, big = 0;
    for (int j = 0; j < ng; j++) {
        double a2 = xr[j] * xr[j] + xi[j] * xi[j];
        if (xg[j] < 0 || yg[j] < 0) neg = 1;
        else if (xg[j] == 0 || yg[j] == 0) zero = 1;
        else if (a2 == 0) bz = 1;
        else if (a2 / (xg[j] * yg[j]) > 1.0 + 1e-12) big = 1;
    }
    if (neg) { *code = codes[1]; return 3; }
    if (zero) { *code = codes[2]; return 4; }
    if (bz) { *code = codes[0]; return 2; }
    if (big) { *code = codes[3]; return 5; }
    return 0;
}

/* Cross amplitude A = |f_xy| with bounds A exp(-/+ z sqrt((1 + 1/W)/df)), squared coherency
   W = A^2/(f_x f_y) with bounds from Fisher's z (variance 1/(df-2)), and t, the value of W above
   which zero coherency is rejected at 5%: 1 - 0.05^(1/(df/2 - 1)). */
void G13CEFT(const double *xg, const double *yg, const double *xyrg, const double *xyig, int *ng, const double *stats,
             double *ca, double *calw, double *caup, double *t, double *sc, double *sclw, double *scup, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    static const int codes[4] = {99994, 99993, 99992, 99991};
    *t = 0.0;
    if (*ng < 1) ERR(1, 99999, "%d", *ng);
    if (stats[0] < 3.0) ERR(1, 99998, "%g", stats[0]);
    if (stats[1] <= 0.0) ERR(1, 99997, "%g", stats[1]);
    if (stats[1] > 1.0) ERR(1, 99996, "%g", stats[1]);
    if (stats[2] < 1.0) ERR(1, 99995, "%g", stats[2]);
    double df = stats[0], z = gsl_cdf_ugaussian_Pinv(0.975);
    for (int j = 0; j < *ng; j++) {
        double a = hypot(xyrg[j], xyig[j]), fxy = xg[j] * yg[j];
        double w = fxy > 0 ? a * a / fxy : 0.0;
        ca[j] = a; sc[j] = w;
        calw[j] = caup[j] = sclw[j] = scup[j] = 0.0;
        if (a > 0 && w > 0) {
            double s = sqrt((1.0 + 1.0 / w) / df), zc = atanh(sqrt(w < 1 ? w : 1 - 1e-12)), d = z / sqrt(df - 2.0);
            calw[j] = a * exp(-z * s); caup[j] = a * exp(z * s);
            sclw[j] = zc - d > 0 ? pow(tanh(zc - d), 2) : 0.0;
            scup[j] = pow(tanh(zc + d), 2);
        }
    }
    *t = 1.0 - pow(0.05, 1.0 / (df / 2.0 - 1.0));
    int code = 0, f = biv_check(xg, yg, xyrg, xyig, *ng, &code, codes);
    if (f) ERR0(f, code);
    *ifail = 0;
}

/* Gain G = |f_xy| / f_x and phase atan2(Im, Re) of the cross spectrum, each with 95% bounds from
   the standard error sqrt((1/W - 1)/df) (of ln G, and of the phase in radians). */
void G13CFFT(const double *xg, const double *yg, const double *xyrg, const double *xyig, int *ng, const double *stats,
             double *gn, double *gnlw, double *gnup, double *ph, double *phlw, double *phup, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int codes[4] = {99997, 99996, 99995, 99994};
    if (*ng < 1) ERR(1, 99999, "%d", *ng);
    if (stats[0] < 3.0) ERR(1, 99998, "%g", stats[0]);
    double df = stats[0], z = gsl_cdf_ugaussian_Pinv(0.975);
    for (int j = 0; j < *ng; j++) {
        double a = hypot(xyrg[j], xyig[j]);
        gn[j] = gnlw[j] = gnup[j] = ph[j] = phlw[j] = phup[j] = 0.0;
        if (xg[j] <= 0 || yg[j] <= 0 || a == 0) continue;
        double w = a * a / (xg[j] * yg[j]), s = sqrt(fmax(1.0 / w - 1.0, 0.0) / df);
        gn[j] = a / xg[j]; gnlw[j] = gn[j] * exp(-z * s); gnup[j] = gn[j] * exp(z * s);
        ph[j] = atan2(xyig[j], xyrg[j]); phlw[j] = ph[j] - z * s; phup[j] = ph[j] + z * s;
    }
    int code = 0, f = biv_check(xg, yg, xyrg, xyig, *ng, &code, codes);
    if (f) ERR0(f, code);
    *ifail = 0;
}

/* Noise spectrum er = f_y - |f_xy|^2 / f_x with 95% factors on df - 2 degrees of freedom, and the
   impulse response rf(k) = (1/l) sum_j H(om_j) e^{i k om_j}, k = 0..l-1, of H = f_xy / f_x over
   the l frequencies 2 pi j / l (ng = l/2 + 1 given, the rest by conjugate symmetry), with standard
   error sqrt(mean_j(er/f_x) / n). */
void G13CGFT(const double *xg, const double *yg, const double *xyrg, const double *xyig, int *ng, const double *stats,
             int *l, int *n, double *er, double *erlw, double *erup, double *rf, double *rfse, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int codes[4] = {99992, 99991, 99990, 99989};
    int L = *l, G = *ng;
    *erlw = *erup = *rfse = 0.0;
    if (G < 1) ERR(1, 99999, "%d", G);
    if (stats[0] < 3.0) ERR(1, 99998, "%g", stats[0]);
    if (stats[1] <= 0.0) ERR(1, 99997, "%g", stats[1]);
    if (stats[1] > 1.0) ERR(1, 99996, "%g", stats[1]);
    if (stats[2] < 1.0) ERR(1, 99995, "%g", stats[2]);
    if (*n < 1) ERR(1, 99994, "%d", *n);
    if (G != L / 2 + 1) ERR(6, 99993, "%d %d", G, L);
    int code = 0, f = biv_check(xg, yg, xyrg, xyig, G, &code, codes);
    if (f == 3 || f == 4) ERR0(f, code);
    double sr = 0;
    for (int j = 0; j < G; j++) {
        er[j] = yg[j] - (xyrg[j] * xyrg[j] + xyig[j] * xyig[j]) / xg[j];
        int mult = (j == 0 || 2 * j == L) ? 1 : 2;
        sr += mult * er[j] / xg[j];
    }
    for (int k = 0; k < L; k++) {
        double s = 0;
        for (int j = 0; j < L; j++) {
            int jj = j < G ? j : L - j;
            double hr = xyrg[jj] / xg[jj], hi = (j < G ? 1 : -1) * xyig[jj] / xg[jj], om = 2 * M_PI * j / L;
            s += hr * cos(k * om) - hi * sin(k * om);
        }
        rf[k] = s / L;
    }
    chi_factors(stats[0] - 2.0, erlw, erup);
    *rfse = sqrt(sr / L / *n);
    if (f) ERR0(f, code);
    *ifail = 0;
}

/* ---------- G13DX: roots of a VAR/VMA operator ---------- */

/* Eigenvalues (rr + i ri, modulus rmod, by decreasing modulus) of the companion matrix of the ip
   k x k coefficient matrices in par (each row by row): the reciprocals of the zeros of
   det(I - phi_1 z - ... - phi_p z^p); all moduli below 1 means stationary (invertible for MA). */
void G13DXFT(int *k, int *ip, const double *par, double *rr, double *ri, double *rmod, double *work, int *iwork,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*k < 1) ERR(1, 99999, "%d", *k);
    if (*ip < 1) ERR(1, 99998, "%d", *ip);
    if (compan_eig(*k, *ip, par, rr, ri, rmod)) ERR0(2, 99997);
    *ifail = 0;
}

/* ---------- G13DL / G13DD / G13DJ / G13DK: multivariate ARMA ---------- */

/* Transformation codes: 'N' none, 'L' log, 'S' square root. */
static int trcode(char c)
{
    c = (char)toupper((unsigned char)c);
    return c == 'N' ? 0 : c == 'L' ? 1 : c == 'S' ? 2 : -1;
}

static int trans(int tr, double v, double *out)
{
    if (tr == 1) { if (v <= 0) return 1; *out = log(v); }
    else if (tr == 2) { if (v < 0) return 1; *out = sqrt(v); }
    else *out = v;
    return 0;
}

/* Transforms each series (tr) and differences it: w_t = y_t - sum_j delta(i,j) y_{t-j}, j = 1..id(i),
   for t = max(id)..n-1, so that all series stay aligned; z(i,t) at t*kmax+i, delta(i,j) at
   (j-1)*kmax+i, w(i,t) at t*kmax+i (the layout the wrappers send). Returns nd = n - max(id), or -1 if
   a transformation is invalid. */
static int trans_diff(int k, int n, const double *z, int kmax, const int *tr, const int *id, const double *delta,
                      double *y, double *w)
{
    int imax = 0;
    for (int i = 0; i < k; i++) if (id[i] > imax) imax = id[i];
    for (int t = 0; t < n; t++)
        for (int i = 0; i < k; i++) if (trans(tr[i], z[t * kmax + i], &y[t * k + i])) return -1;
    for (int t = imax; t < n; t++)
        for (int i = 0; i < k; i++) {
            double v = y[t * k + i];
            for (int j = 1; j <= id[i]; j++) v -= delta[(j - 1) * kmax + i] * y[(t - j) * k + i];
            w[(t - imax) * kmax + i] = v;
        }
    return n - imax;
}

void G13DLFT(int *sorder, int *k, int *n, const double *z, int *kmax, const char *tr, const int *id,
             const double *delta, double *w, int *nd, double *work, char *errbuf, int *ifail, int64_t tr_len,
             int64_t errbuf_len)
{
    int K = *k, N = *n, trc[64];
    *nd = 0;
    if (K < 1) ERR(1, 99999, "%d", K);
    if (N < 1) ERR(1, 99998, "%d", N);
    if (*kmax < K) ERR(1, 99997, "%d %d", *kmax, K);
    for (int i = 0; i < K; i++) {
        if (id[i] < 0) ERR(2, 99996, "%d", i + 1);
        if (id[i] >= N) ERR(2, 99995, "%d", i + 1);
    }
    for (int i = 0; i < K && i < 64; i++) if ((trc[i] = trcode(tr[i * tr_len])) < 0) ERR(3, 99994, "%d", i + 1);
    double *y = malloc((size_t)K * N * sizeof(double));
    int m = trans_diff(K, N, z, *kmax, trc, id, delta, y, w);
    free(y);
    if (m < 0) ERR0(4, 99993);
    *nd = m;
    *ifail = 0;
}

/* The VARMA model on w (k series, column t at w + t*ldw):
   w_t - mu = sum_l phi_l (w_{t-l} - mu) + e_t - sum_j theta_j e_{t-j},
   par = phi_1..phi_p, theta_1..theta_q (k x k each, row by row), then mu (k) when mean. */
typedef struct {
    int k, n, p, q, mean, npar, nfree, *freeidx, neval, maxeval;
    const double *w;
    double *full, *e, sig[64];
    int exact;
    double lsig[64];   /* exact: lower Cholesky factor of Sigma, row by row (free parameters after the model's) */
} varma_t;

/* Conditional residuals (t >= p; e_t = 0 before) and the concentrated log-likelihood
   -N/2 (k ln 2pi + ln det S + k), S = sum e e' / N over the N = n - p conditional terms. */
static double varma_cll(varma_t *m, const double *par)
{
    int k = m->k, n = m->n, p = m->p, q = m->q, kk = k * k;
    const double *mu = m->mean ? par + (p + q) * kk : NULL;
    memset(m->e, 0, (size_t)k * n * sizeof(double));
    memset(m->sig, 0, sizeof m->sig);
    for (int t = p; t < n; t++) {
        double *e = m->e + t * k;
        for (int i = 0; i < k; i++) {
            double v = m->w[t * k + i] - (mu ? mu[i] : 0);
            for (int l = 1; l <= p; l++)
                for (int j = 0; j < k; j++) v -= par[(l - 1) * kk + i * k + j] * (m->w[(t - l) * k + j] - (mu ? mu[j] : 0));
            for (int l = 1; l <= q && t - l >= 0; l++)
                for (int j = 0; j < k; j++) v += par[(p + l - 1) * kk + i * k + j] * m->e[(t - l) * k + j];
            e[i] = v;
        }
        for (int i = 0; i < k; i++) for (int j = 0; j < k; j++) m->sig[i * k + j] += e[i] * e[j];
    }
    int N = n - p;
    double s[64];
    for (int i = 0; i < kk; i++) s[i] = m->sig[i] /= N;
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', k, s, k)) return -1e300;
    double ld = 0;
    for (int i = 0; i < k; i++) ld += 2 * log(s[i * k + i]);
    m->neval++;
    return -0.5 * N * (k * log(2 * M_PI) + ld + k);
}

/* Exact Gaussian log-likelihood -1/2 (nk ln 2pi + ln det G + w' G^-1 w), G the covariance of all nk values,
   from the autocovariances Gamma(h) = sum_j Psi_{j+h} Sigma Psi_j' of the MA(infinity) weights Psi_j. */
static double varma_ell(varma_t *m, const double *par)
{
    int k = m->k, n = m->n, p = m->p, q = m->q, kk = k * k, J = n, cap = n + 5000, nk = n * k;
    const double *mu = m->mean ? par + (p + q) * kk : NULL;
    double S[64] = {0}, *psi = malloc((size_t)cap * kk * sizeof(double)), *G, *x, ll = 0;
    for (int i = 0; i < k; i++) for (int j = 0; j < k; j++) for (int l = 0; l <= i && l <= j; l++) S[i * k + j] += m->lsig[i * k + l] * m->lsig[j * k + l];
    for (int j = 0; j < cap; j++) {
        double *P = psi + (size_t)j * kk, mx = 0;
        for (int a = 0; a < kk; a++) P[a] = j == 0 ? (a % (k + 1) == 0) : j <= q ? -par[(p + j - 1) * kk + a] : 0;
        for (int l = 1; l <= p && l <= j; l++)
            for (int a = 0; a < k; a++) for (int b = 0; b < k; b++)
                for (int c = 0; c < k; c++) P[a * k + b] += par[(l - 1) * kk + a * k + c] * psi[(size_t)(j - l) * kk + c * k + b];
        for (int a = 0; a < kk; a++) mx = fmax(mx, fabs(P[a]));
        J = j + 1;
        if (j >= n + q && mx < 1e-13) break;
    }
    G = calloc((size_t)nk * nk, sizeof(double)); x = malloc(nk * sizeof(double));
    for (int h = 0; h < n; h++) {   /* Gamma(h), placed in the blocks (t + h, t) */
        double Gh[64] = {0}, T[64];
        for (int j = 0; j + h < J; j++) {
            const double *A = psi + (size_t)(j + h) * kk, *B = psi + (size_t)j * kk;
            for (int a = 0; a < k; a++) for (int b = 0; b < k; b++) { T[a * k + b] = 0; for (int c = 0; c < k; c++) T[a * k + b] += A[a * k + c] * S[c * k + b]; }
            for (int a = 0; a < k; a++) for (int b = 0; b < k; b++) for (int c = 0; c < k; c++) Gh[a * k + b] += T[a * k + c] * B[b * k + c];
        }
        for (int t = 0; t + h < n; t++) for (int a = 0; a < k; a++) for (int b = 0; b < k; b++) G[(size_t)((t + h) * k + a) * nk + t * k + b] = Gh[a * k + b];
    }
    for (int t = 0; t < n; t++) for (int i = 0; i < k; i++) x[t * k + i] = m->w[t * k + i] - (mu ? mu[i] : 0);
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', nk, G, nk)) ll = -1e300;
    else {
        LAPACKE_dtrtrs(LAPACK_ROW_MAJOR, 'L', 'N', 'N', nk, 1, G, nk, x, 1);
        for (int i = 0; i < nk; i++) ll -= log(G[(size_t)i * nk + i]) + 0.5 * x[i] * x[i];
        ll -= 0.5 * nk * log(2 * M_PI);
    }
    free(psi); free(G); free(x);
    m->neval++;
    return ll;
}

/* x: the free parameters, then (exact) the k(k+1)/2 entries of the Cholesky factor of Sigma. */
static double varma_at(varma_t *m, const double *x)
{
    for (int i = 0; i < m->nfree; i++) m->full[m->freeidx[i]] = x[i];
    if (!m->exact) return varma_cll(m, m->full);
    for (int i = 0, c = m->nfree; i < m->k; i++) for (int j = 0; j <= i; j++) m->lsig[i * m->k + j] = x[c++];
    return varma_ell(m, m->full);
}

static double varma_obj(unsigned nx, const double *x, double *grad, void *data)
{
    varma_t *m = data;
    double *xx = malloc(nx * sizeof(double));
    memcpy(xx, x, nx * sizeof(double));
    if (grad)
        for (unsigned i = 0; i < nx; i++) {
            double h = 1e-6 * fmax(1.0, fabs(x[i]));
            xx[i] = x[i] + h; double fp = varma_at(m, xx);
            xx[i] = x[i] - h; double fm = varma_at(m, xx);
            xx[i] = x[i];
            grad[i] = -(fp - fm) / (2 * h);
        }
    double f = -varma_at(m, xx);
    free(xx);
    return f;
}

/* Minimises the negative log-likelihood over the first n values of x by L-BFGS; fail 4 when maxcal
   evaluations did not suffice, 5 when the search failed. Returns the evaluations used. */
static int varma_min(varma_t *m, int n, double *x, double cgetol, int maxcal, int *fail)
{
    double fmin;
    nlopt_opt o = nlopt_create(NLOPT_LD_LBFGS, n);
    nlopt_set_min_objective(o, varma_obj, m);
    nlopt_set_ftol_rel(o, cgetol > 0 ? cgetol * 1e-6 : 1e-12);
    nlopt_set_xtol_rel(o, 1e-10);
    nlopt_set_maxeval(o, maxcal);
    int r = nlopt_optimize(o, x, &fmin), k = nlopt_get_numevals(o);
    if (r == NLOPT_MAXEVAL_REACHED) *fail = 4;
    else if (r < 0 && r != NLOPT_ROUNDOFF_LIMITED) *fail = 5;
    nlopt_destroy(o);
    return k;
}

/* Fits the model by conditional maximum likelihood (NLopt L-BFGS on the concentrated likelihood;
   parhld entries stay at their starting values; the covariance matrix is profiled out). Returns
   par, qq (residual covariance), v (residuals), g (gradient of the log-likelihood), cm (inverse of
   the negative Hessian over the free parameters), rlogl; ishow > 0 prints the fit, 2 also the
   residuals. exact: the conditional fit is then refined on the exact likelihood (varma_ell) with Sigma's
   Cholesky factor as further free parameters; v keeps the conditional residuals at the final estimates. */
void G13DDFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *k, int *n, int *ip, int *iq, int *mean,
             double *par, int *npar, double *qq, int *kmax, const double *w, const int *parhld, int *exact,
             int *iprint, double *cgetol, int *maxcal, int *ishow, int *lp, int *niter, double *rlogl, double *v,
             double *g, double *cm, int *ldcm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int K = *k, N = *n, P = *ip, Q = *iq, kk = K * K;
    *niter = 0; *rlogl = 0;
    if (K < 1) ERR(1, 1010, "%d", K);
    if (*npar < 0) ERR(1, 1011, "%d", *npar);
    if (P < 0) ERR(1, 1013, "%d", P);
    if (Q < 0) ERR(1, 1014, "%d", Q);
    if (P == 0 && Q == 0) ERR0(1, 1015);
    int need = (P + Q) * kk + (*mean ? K : 0);
    if (*npar != need) ERR(1, 1016, "%d %d", *npar, need);
    if (N * K <= *npar + K * (K + 1) / 2) ERR(1, 1012, "%d %d %d", N, K, *npar);
    if (*kmax < K || K > 8) ERR(1, 1017, "%d %d", *kmax, K);
    if (*maxcal < 1) ERR(1, 1018, "%d", *maxcal);
    if (*ishow < 0 || *ishow > 2) ERR(1, 1019, "%d", *ishow);
    if (*ldcm < *npar) ERR(1, 1020, "%d %d", *ldcm, *npar);
    double s0[64], any = 0;
    for (int i = 0; i < K; i++) for (int j = 0; j <= i; j++) { s0[i * K + j] = s0[j * K + i] = qq[j * *kmax + i]; any += fabs(qq[j * *kmax + i]); }
    if (any > 0 && LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', K, s0, K)) ERR0(2, 1101);
    if (max_root(K, P, par) >= 1.0) ERR0(2, 1102);
    if (max_root(K, Q, par + P * kk) >= 1.0) ERR0(2, 1103);
    int np = *npar;
    varma_t m = {K, N, P, Q, *mean, np, 0, malloc(np * sizeof(int)), 0, 0, w, malloc(np * sizeof(double)),
                 malloc((size_t)K * N * sizeof(double))};
    memcpy(m.full, par, np * sizeof(double));
    if (*mean) {   /* start the means at the sample means unless held */
        for (int i = 0; i < K; i++) {
            if (parhld[(P + Q) * kk + i]) continue;
            double s = 0;
            for (int t = 0; t < N; t++) s += w[t * K + i];
            m.full[(P + Q) * kk + i] = s / N;
        }
    }
    for (int i = 0; i < np; i++) if (!parhld[i]) m.freeidx[m.nfree++] = i;
    int nf = m.nfree, fail = 0, nx = nf + (*exact ? K * (K + 1) / 2 : 0);
    double *x = malloc((nx + 1) * sizeof(double)), sig[64];
    for (int i = 0; i < nf; i++) x[i] = m.full[m.freeidx[i]];
    if (nf > 0) *niter = varma_min(&m, nf, x, *cgetol, *maxcal, &fail);
    *rlogl = varma_at(&m, x);
    if (*exact) {
        memcpy(sig, m.sig, sizeof sig);
        if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', K, sig, K) == 0) {
            for (int i = 0, c = nf; i < K; i++) for (int j = 0; j <= i; j++) x[c++] = sig[i * K + j];
            m.exact = 1;
            *niter += varma_min(&m, nx, x, *cgetol, *maxcal, &fail);
            *rlogl = varma_at(&m, x);
        }
    }
    memcpy(par, m.full, np * sizeof(double));
    memcpy(sig, m.sig, sizeof sig);
    if (m.exact) {
        for (int i = 0; i < K; i++) for (int j = 0; j < K; j++) { sig[i * K + j] = 0; for (int l = 0; l <= i && l <= j; l++) sig[i * K + j] += m.lsig[i * K + l] * m.lsig[j * K + l]; }
        varma_cll(&m, m.full);   /* the residuals v */
    }
    for (int i = 0; i < K; i++) for (int j = 0; j < K; j++) qq[j * *kmax + i] = sig[i * K + j];
    for (int t = 0; t < N; t++) for (int i = 0; i < K; i++) v[t * *kmax + i] = m.e[t * K + i];
    /* gradient and Hessian of the log-likelihood over the free parameters by central differences */
    double *H = calloc((size_t)nf * nf + 1, sizeof(double)), *xx = malloc((nx + 1) * sizeof(double));
    memset(g, 0, np * sizeof(double));
    for (int i = 0; i < np; i++) for (int j = 0; j < np; j++) cm[j * *ldcm + i] = 0.0;
    for (int a = 0; a < nf; a++) {
        double ha = 1e-4 * fmax(1.0, fabs(x[a]));
        memcpy(xx, x, nx * sizeof(double));
        xx[a] = x[a] + ha; double fp = varma_at(&m, xx);
        xx[a] = x[a] - ha; double fm = varma_at(&m, xx);
        g[m.freeidx[a]] = (fp - fm) / (2 * ha);
        H[a * nf + a] = -(fp - 2 * *rlogl + fm) / (ha * ha);
        for (int b = 0; b < a; b++) {
            double hb = 1e-4 * fmax(1.0, fabs(x[b])), f4 = 0;
            for (int s = 0; s < 4; s++) {
                memcpy(xx, x, nx * sizeof(double));
                xx[a] += (s & 1 ? -ha : ha); xx[b] += (s & 2 ? -hb : hb);
                f4 += ((s == 0 || s == 3) ? 1 : -1) * varma_at(&m, xx);
            }
            H[a * nf + b] = H[b * nf + a] = -f4 / (4 * ha * hb);
        }
    }
    varma_at(&m, x);
    if (nf > 0 && spd_inverse(H, nf)) { if (!fail) fail = 8; }
    else for (int a = 0; a < nf; a++) for (int b = 0; b < nf; b++) cm[m.freeidx[b] * *ldcm + m.freeidx[a]] = H[b * nf + a];
    if (*ishow > 0) {
        char line[512], *s;
        stub_print(print_rec, print_rech, m.exact ? " VARMA model fitted by exact maximum likelihood" : " VARMA model fitted by conditional maximum likelihood");
        snprintf(line, sizeof line, " Number of likelihood evaluations = %d", *niter); stub_print(print_rec, print_rech, line);
        snprintf(line, sizeof line, " Log-likelihood value = %.6f", *rlogl); stub_print(print_rec, print_rech, line);
        stub_print(print_rec, print_rech, "");
        stub_print(print_rec, print_rech, " Parameter estimates (standard errors in brackets)");
        for (int blk = 0; blk < P + Q; blk++)
            for (int i = 0; i < K; i++) {
                s = line + sprintf(line, " %s(%d) row %d:", blk < P ? "PHI" : "THETA", blk < P ? blk + 1 : blk - P + 1, i + 1);
                for (int j = 0; j < K; j++) {
                    int ix = blk * kk + i * K + j;
                    s += sprintf(s, " %10.4f (%8.4f)", par[ix], sqrt(fmax(cm[ix * *ldcm + ix], 0)));
                }
                stub_print(print_rec, print_rech, line);
            }
        if (*mean) {
            s = line + sprintf(line, " MU:");
            for (int i = 0; i < K; i++) { int ix = (P + Q) * kk + i; s += sprintf(s, " %10.4f (%8.4f)", par[ix], sqrt(fmax(cm[ix * *ldcm + ix], 0))); }
            stub_print(print_rec, print_rech, line);
        }
        stub_print(print_rec, print_rech, "");
        stub_print(print_rec, print_rech, " Residual covariance matrix");
        for (int i = 0; i < K; i++) {
            s = line + sprintf(line, " SIGMA row %d:", i + 1);
            for (int j = 0; j < K; j++) s += sprintf(s, " %10.4f", sig[i * K + j]);
            stub_print(print_rec, print_rech, line);
        }
        if (*ishow == 2) {
            stub_print(print_rec, print_rech, "");
            stub_print(print_rec, print_rech, " Residual series");
            for (int t = 0; t < N; t++) {
                s = line + sprintf(line, " t = %4d:", t + 1);
                for (int i = 0; i < K; i++) s += sprintf(s, " %10.4f", m.e[t * K + i]);
                stub_print(print_rec, print_rech, line);
            }
        }
    }
    free(H); free(xx); free(x); free(m.freeidx); free(m.full); free(m.e);
    if (fail == 4) ERR0(4, 1301);
    if (fail == 5) ERR0(5, 1401);
    if (fail == 8) ERR0(8, 1701);
    *ifail = 0;
}

/* Forecasts of the transformed, differenced VARMA model. dnref keeps, for G13DK: the psi weights
   Psi*_1..Psi*_{lmax-1} of the integrated model (k x k each, row by row), the forecasts and their
   standard errors on the transformed scale (k per lead) and the transformation codes:
   (lmax-1)k^2 + 2k lmax + k values. */
static int dnref_len(int k, int lmax) { return (lmax - 1) * k * k + 2 * k * lmax + k; }

/* Back-transforms a forecast f with standard error s (delta method for log and square root). */
static void untrans(int tr, double f, double s, double *pz, double *se)
{
    if (tr == 1) { *pz = exp(f); *se = exp(f) * s; }
    else if (tr == 2) { *pz = f * f; *se = 2 * fabs(f) * s; }
    else { *pz = f; *se = s; }
}

void G13DJFT(int *sorder, int *iemode, int *k, int *n, const double *z, int *kmax, const char *tr, const int *id,
             const double *delta, int *ip, int *iq, const char *mean, const double *par, int *lpar, double *qq,
             const double *v, int *lmax, double *predz, double *sefz, double *dnref, int *lref, double *work,
             int *lwork, int *iwork, int *liwork, char *errbuf, int *ifail, int64_t tr_len, int64_t mean_len,
             int64_t errbuf_len)
{
    if (*iemode == 1) { work[0] = 1; iwork[0] = 1; *ifail = 0; return; }
    int K = *k, N = *n, P = *ip, Q = *iq, L = *lmax, KM = *kmax, kk = K * K, trc[8], imax = 0;
    if (K < 1) ERR(1, 99999, "%d", K);
    if (N < 3) ERR(1, 99998, "%d", N);
    if (KM < K || K > 8) ERR(1, 99997, "%d %d", KM, K);
    if (P < 0) ERR(1, 99996, "%d", P);
    if (Q < 0) ERR(1, 99995, "%d", Q);
    char mc = (char)toupper((unsigned char)mean[0]);
    if (mc != 'M' && mc != 'Z') ERR0(1, 99994);
    int np = (P + Q) * kk + (mc == 'M' ? K : 0);
    if (*lpar < np) ERR(1, 99993, "%d %d", *lpar, np);
    if (N * K < np + K * (K + 1) / 2) ERR(1, 99992, "%d %d", N * K, np + K * (K + 1) / 2);
    if (L < 1) ERR(1, 99991, "%d", L);
    int pq = P > Q ? P : Q;
    for (int i = 0; i < K; i++) {
        if (id[i] < 0 || id[i] >= N - pq) ERR(1, 99990, "%d %d %d", i + 1, id[i], N - pq);
        if (id[i] > imax) imax = id[i];
    }
    if (*lref < dnref_len(K, L)) ERR(1, 99987, "%d %d", *lref, dnref_len(K, L));
    for (int i = 0; i < K; i++) if ((trc[i] = trcode(tr[i * tr_len])) < 0) ERR(2, 99988, "%d", i + 1);
    if (max_root(K, P, par) >= 1.0) ERR0(4, 99982);
    if (max_root(K, Q, par + P * kk) >= 1.0) ERR0(4, 99981);
    double S[64];
    for (int i = 0; i < K; i++) for (int j = 0; j < K; j++) S[i * K + j] = qq[j * KM + i];
    double C[64];
    memcpy(C, S, sizeof C);
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', K, C, K)) ERR0(4, 99984);
    int nd = N - imax, T = N + L;
    double *y = malloc((size_t)T * K * sizeof(double)), *wd = malloc((size_t)(nd + L) * KM * sizeof(double));
    if (trans_diff(K, N, z, KM, trc, id, delta, y, wd) < 0) { free(y); free(wd); ERR0(3, 99980); }
    const double *mu = mc == 'M' ? par + (P + Q) * kk : NULL;
    /* forecasts of w, then of y by undoing the differencing */
    for (int h = 0; h < L; h++) {
        int t = nd + h;
        for (int i = 0; i < K; i++) {
            double f = mu ? mu[i] : 0;
            for (int l = 1; l <= P; l++)
                for (int j = 0; j < K; j++) if (t - l >= 0) f += par[(l - 1) * kk + i * K + j] * (wd[(t - l) * KM + j] - (mu ? mu[j] : 0));
            for (int l = 1; l <= Q; l++)
                for (int j = 0; j < K; j++) if (t - l < nd && t - l >= 0) f -= par[(P + l - 1) * kk + i * K + j] * v[(t - l) * KM + j];
            wd[t * KM + i] = f;
        }
        for (int i = 0; i < K; i++) {
            double f = wd[t * KM + i];
            for (int j = 1; j <= id[i]; j++) f += delta[(j - 1) * KM + i] * y[(N + h - j) * K + i];
            y[(N + h) * K + i] = f;
        }
    }
    /* psi weights of the VARMA, then of the integrated model */
    double *ps = calloc((size_t)L * kk, sizeof(double)), *pi = calloc((size_t)L * kk, sizeof(double));
    for (int i = 0; i < K; i++) ps[i * K + i] = 1.0;
    for (int h = 1; h < L; h++)
        for (int i = 0; i < K; i++)
            for (int j = 0; j < K; j++) {
                double s = h <= Q ? -par[(P + h - 1) * kk + i * K + j] : 0.0;
                for (int l = 1; l <= P && l <= h; l++)
                    for (int c = 0; c < K; c++) s += par[(l - 1) * kk + i * K + c] * ps[(h - l) * kk + c * K + j];
                ps[h * kk + i * K + j] = s;
            }
    for (int h = 0; h < L; h++)
        for (int i = 0; i < K; i++)
            for (int j = 0; j < K; j++) {
                double s = ps[h * kk + i * K + j];
                for (int d = 1; d <= id[i] && d <= h; d++) s += delta[(d - 1) * KM + i] * pi[(h - d) * kk + i * K + j];
                pi[h * kk + i * K + j] = s;
            }
    /* standard errors: sum_{j<h} Psi*_j S Psi*_j' */
    double *f = dnref + (L - 1) * kk, *se = f + K * L, acc[8] = {0};
    for (int h = 0; h < L; h++) {
        for (int i = 0; i < K; i++) {
            double s = 0;
            for (int a = 0; a < K; a++) for (int b = 0; b < K; b++) s += pi[h * kk + i * K + a] * S[a * K + b] * pi[h * kk + i * K + b];
            acc[i] += s;
            f[h * K + i] = y[(N + h) * K + i];
            se[h * K + i] = sqrt(acc[i]);
            untrans(trc[i], f[h * K + i], se[h * K + i], &predz[h * KM + i], &sefz[h * KM + i]);
        }
    }
    memcpy(dnref, pi + kk, (size_t)(L - 1) * kk * sizeof(double));
    for (int i = 0; i < K; i++) dnref[(L - 1) * kk + 2 * K * L + i] = trc[i];
    free(y); free(wd); free(ps); free(pi);
    *ifail = 0;
}

/* Updates the forecasts held in dnref with m new observations (column j of z): the innovation
   e = y - forecast(1) goes to v and the forecasts move on: f(h) <- f(h+1) + Psi*_h e. The
   standard errors for a lead do not depend on the origin; leads past the ones dnref can give are
   returned as zero. mlast counts the observations taken in since G13DJ. */
void G13DKFT(int *sorder, int *k, int *lmax, int *m, int *mlast, const double *z, int *kmax, double *dnref, int *lref,
             double *v, double *predz, double *sefz, double *work, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int K = *k, L = *lmax, M = *m, KM = *kmax, kk = K * K;
    if (K < 1) ERR(1, 99999, "%d", K);
    if (L < 2) ERR(1, 99998, "%d", L);
    if (M < 1) ERR(1, 99997, "%d", M);
    if (M >= L - *mlast) ERR(1, 99996, "%d %d %d", M, L, *mlast);
    if (*mlast < 0) ERR(1, 99995, "%d", *mlast);
    if (KM < K || K > 8) ERR(1, 99994, "%d %d", KM, K);
    if (*lref < dnref_len(K, L)) ERR(1, 99993, "%d %d", *lref, dnref_len(K, L));
    double *pi = dnref, *f = dnref + (L - 1) * kk, *se = f + K * L, *trd = se + K * L;
    int trc[8];
    for (int i = 0; i < K; i++) {
        trc[i] = (int)trd[i];
        if (trd[i] != trc[i] || trc[i] < 0 || trc[i] > 2) ERR0(2, 99992);
    }
    for (int h = 0; h < L * K; h++) if (!(se[h] >= 0)) ERR0(2, 99992);
    for (int j = 0; j < M; j++) {
        int avail = L - *mlast - j;   /* leads held in f before this observation */
        double e[8];
        for (int i = 0; i < K; i++) {
            double yv;
            if (trans(trc[i], z[j * KM + i], &yv)) ERR0(3, 99991);
            e[i] = yv - f[i];
            v[j * KM + i] = e[i];
        }
        for (int h = 0; h < avail - 1; h++)
            for (int i = 0; i < K; i++) {
                double s = f[(h + 1) * K + i];
                for (int c = 0; c < K; c++) s += pi[h * kk + i * K + c] * e[c];
                f[h * K + i] = s;
            }
        for (int i = 0; i < K; i++) f[(avail - 1) * K + i] = 0.0;
    }
    *mlast += M;
    for (int h = 0; h < L; h++)
        for (int i = 0; i < K; i++) {
            if (h < L - *mlast) untrans(trc[i], f[h * K + i], se[h * K + i], &predz[h * KM + i], &sefz[h * KM + i]);
            else predz[h * KM + i] = sefz[h * KM + i] = 0.0;
        }
    *ifail = 0;
}

/* ---------- G13BJ: transfer function model forecasts ---------- */

/* c = a * b for operator polynomials in B (coefficient arrays, degree da and db). */
void poly_mul(const double *a, int da, const double *b, int db, double *c)
{
    for (int i = 0; i <= da + db; i++) c[i] = 0;
    for (int i = 0; i <= da; i++) for (int j = 0; j <= db; j++) c[i + j] += a[i] * b[j];
}

/* (1 - sum c_i B^i)(1 - sum C_i B^{i s}) as coefficients of B^0..B^(o + O s). */
int seasonal_poly(int o, const double *c, int O, const double *C, int s, double *out)
{
    double a[64] = {1}, b[256] = {1};
    for (int i = 1; i <= o; i++) a[i] = -c[i - 1];
    for (int i = 1; i <= O; i++) b[i * s] = -C[i - 1];
    poly_mul(a, o, b, O * s, out);
    return o + O * s;
}

typedef struct {
    int nw, pa, qa, dd;       /* differenced length, AR and MA degrees, differencing degree */
    double rms, *res;         /* residuals a_t on the differenced scale (nw values, 0 before pa) */
} arima_t;

/* ARIMA (p,d,q,P,D,Q,s) = mr on x (n values), par = phi, theta, Phi, Theta, constant c as the mean
   of the differenced series. Conditional residuals (a_t = 0 for t < p + P s), their mean square,
   nf forecasts fc and nf psi weights of the integrated model. */
void arima_run(const double *x, int n, const int *mr, const double *par, double c, int nf, double *fc,
                      double *psi, arima_t *r)
{
    int p = mr[0], d = mr[1], q = mr[2], P = mr[3], D = mr[4], Q = mr[5], s = mr[6];
    double car[320], cma[320], cd[320] = {1}, t1[320], cf[640];
    int pa = seasonal_poly(p, par, P, par + p + q, s, car);
    int qa = seasonal_poly(q, par + p, Q, par + p + q + P, s, cma);
    int dd = 0;
    for (int i = 0; i < d + D; i++) {
        double f[320] = {1};
        int lag = i < d ? 1 : s;
        f[lag] = -1;
        poly_mul(cd, dd, f, lag, t1);
        dd += lag;
        memcpy(cd, t1, (dd + 1) * sizeof(double));
    }
    int nw = n - dd, T = nw + nf;
    double *u = calloc(T > 0 ? T : 1, sizeof(double)), *a = calloc(T > 0 ? T : 1, sizeof(double));
    for (int t = 0; t < nw; t++) {
        double w = 0;
        for (int i = 0; i <= dd; i++) w += cd[i] * x[t + dd - i];
        u[t] = w - c;
    }
    double ss = 0;
    for (int t = pa; t < nw; t++) {
        double v = 0;
        for (int i = 0; i <= pa; i++) v += car[i] * u[t - i];
        for (int j = 1; j <= qa && t - j >= 0; j++) v -= cma[j] * a[t - j];
        a[t] = v; ss += v * v;
    }
    r->rms = nw > pa ? ss / (nw - pa) : 0.0;
    double *xx = malloc((n + nf) * sizeof(double));
    memcpy(xx, x, n * sizeof(double));
    for (int h = 0; h < nf; h++) {
        int t = nw + h;
        double v = 0;
        for (int i = 1; i <= pa; i++) if (t - i >= 0) v -= car[i] * u[t - i];
        for (int j = 1; j <= qa; j++) if (t - j >= 0 && t - j < nw) v += cma[j] * a[t - j];
        u[t] = v;
        double xv = v + c;
        for (int i = 1; i <= dd; i++) xv -= cd[i] * xx[n + h - i];
        xx[n + h] = xv;
        fc[h] = xv;
    }
    poly_mul(car, pa, cd, dd, cf);
    for (int h = 0; h < nf; h++) {
        double v = h == 0 ? 1.0 : (h <= qa ? cma[h] : 0.0);
        for (int i = 1; i <= h && i <= pa + dd; i++) v -= cf[i] * psi[h - i];
        psi[h] = v;
    }
    r->nw = nw; r->pa = pa; r->qa = qa; r->dd = dd; r->res = a;
    free(u); free(xx);
}

/* Output y (last series) = constant-free sum of transfer function components z_i of the inputs plus
   an ARIMA noise n (orders mr; its constant c, used when kfc = 1, is the mean of the differenced
   noise). Input i (mt column: delay b, q, p, type 1..3) gives
   z_t = sum_{j<=p} delta_j z_{t-j} + w_0 x_{t-b} - sum_{j<=q} w_j x_{t-b-j}.
   para = phi, theta, Phi, Theta, c, then for each input w_0..w_q, delta_1..delta_p. Inputs with
   rmsxy > 0 are forecast by their own ARIMA (mrx, parx columns) and add to fsd; the others take
   the future values given in xxy. Returns forecasts fva, standard errors fsd, the output residual
   mean square in rmsxy, the state set in sttf (last p+Ps+d+Ds noise values, last q+Qs residuals,
   per input the last b+q inputs and p components), and with kzef != 0 overwrites xxy with z and n.
   Arrays come column by column: xxy(t,i) at i*ldxxy+t, mt(r,i) at i*4+r, mrx(r,i) at i*7+r,
   parx(r,i) at i*ldparx+r. */
void G13BJFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *iemode, const int *mr, int *nser,
             const int *mt, double *para, int *npara, int *kfc, int *nev, int *nfv, double *xxy, int *ldxxy, int *kzef,
             double *rmsxy, int *mrx, const double *parx, int *ldparx, double *fva, double *fsd, double *sttf,
             int *isttf, int *nsttf, double *wa, int *iwa, int *mwa, int *imwa, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    if (*iemode == 1) { wa[0] = 1; mwa[0] = 1; *nsttf = 0; *ifail = 0; return; }
    int ns = *nser, ni = ns - 1, NE = *nev, NF = *nfv, LD = *ldxxy, T = NE + NF;
    *nsttf = 0;
    if (*kfc != 0 && *kfc != 1) ERR(1, 99999, "%d", *kfc);
    if (LD < NE + NF) ERR(1, 99998, "%d %d %d", LD, NE, NF);
    if (NF <= 0) ERR(1, 99997, "%d", NF);
    for (int i = 0; i < 7; i++) if (mr[i] < 0) ERR0(2, 89998);
    if (mr[6] == 0 && mr[3] + mr[4] + mr[5] > 0) ERR0(2, 89998);
    if (mr[0] + mr[3] * mr[6] > 60 || mr[2] + mr[5] * mr[6] > 60) ERR0(2, 89998);
    int need = mr[0] + mr[2] + mr[3] + mr[5] + 1;
    for (int i = 0; i < ni; i++) {
        const int *c = mt + i * 4;
        if (c[3] < 1 || c[3] > 3) ERR(2, 99996, "%d %d", i + 1, c[3]);
        if (c[0] < 0 || c[1] < 0 || c[2] < 0 || c[2] > 60) ERR0(2, 89998);
        need += 1 + c[1] + c[2];
    }
    if (*npara != need) ERR(2, 99994, "%d %d", *npara, need);
    int lpx = 0;
    for (int i = 0; i < ns; i++) {
        const int *c = mrx + i * 7;
        int v = c[0] + c[2] + c[3] + c[5];
        if (v > lpx) lpx = v;
    }
    if (*ldparx < lpx) ERR(2, 99995, "%d %d", *ldparx, lpx);
    int nnp = mr[0] + mr[2] + mr[3] + mr[5];
    if (NE - mr[1] - mr[4] * mr[6] <= *npara) ERR0(2, 99993);
    /* admissibility: noise AR and MA operators, transfer function denominators */
    double poly[320], co[320];
    int pa = seasonal_poly(mr[0], para, mr[3], para + mr[0] + mr[2], mr[6], poly);
    for (int i = 1; i <= pa; i++) co[i - 1] = -poly[i];
    if (max_root(1, pa, co) >= 1.0) ERR0(10, 99984);
    int qa = seasonal_poly(mr[2], para + mr[0], mr[5], para + mr[0] + mr[2] + mr[3], mr[6], poly);
    for (int i = 1; i <= qa; i++) co[i - 1] = -poly[i];
    if (max_root(1, qa, co) >= 1.0) ERR0(10, 99984);
    for (int i = 0, o = nnp + 1; i < ni; o += 1 + mt[i * 4 + 1] + mt[i * 4 + 2], i++)
        if (max_root(1, mt[i * 4 + 2], para + o + 1 + mt[i * 4 + 1]) >= 1.0) ERR0(3, 99988);
    double *z = calloc((size_t)T * (ns > 1 ? ni : 1), sizeof(double));
    double *nz = malloc((size_t)T * sizeof(double)), *psi = malloc(NF * sizeof(double));
    double *var = calloc(NF, sizeof(double)), *imp = malloc(NF * sizeof(double)), *xs = malloc((size_t)T * ni * sizeof(double) + 1);
    for (int t = 0; t < NE; t++) nz[t] = xxy[ni * LD + t];
    for (int i = 0, o = nnp + 1; i < ni; o += 1 + mt[i * 4 + 1] + mt[i * 4 + 2], i++) {
        int b = mt[i * 4], q = mt[i * 4 + 1], p = mt[i * 4 + 2];
        const double *om = para + o, *de = para + o + 1 + q;
        double *zi = z + (size_t)i * T, *xi = xs + (size_t)i * T;
        for (int t = 0; t < T; t++) xi[t] = xxy[i * LD + t];
        for (int h = 0; h < NF; h++) imp[h] = 0;
        if (rmsxy[i] > 0) {
            arima_t ra;
            arima_run(xi, NE, mrx + i * 7, parx + i * *ldparx, 0.0, NF, xi + NE, psi, &ra);
            free(ra.res);
            /* impulse response of the transfer function, convolved with the input's psi weights */
            for (int h = 0; h < NF; h++) {
                double v = (h == b ? om[0] : 0.0);
                for (int j = 1; j <= q; j++) if (h == b + j) v -= om[j];
                for (int j = 1; j <= p && j <= h; j++) v += de[j - 1] * imp[h - j];
                imp[h] = v;
            }
            for (int h = 0; h < NF; h++) {
                double u = 0;
                for (int m = 0; m <= h; m++) u += imp[m] * psi[h - m];
                for (int g = h; g < NF; g++) var[g] += rmsxy[i] * u * u;
            }
        }
        for (int t = 0; t < T; t++) {
            double v = 0;
            for (int j = 1; j <= p; j++) if (t - j >= 0) v += de[j - 1] * zi[t - j];
            for (int j = 0; j <= q; j++) if (t - b - j >= 0) v += (j == 0 ? 1 : -1) * om[j] * xi[t - b - j];
            zi[t] = v;
        }
        for (int t = 0; t < NE; t++) nz[t] -= zi[t];
    }
    arima_t rn;
    arima_run(nz, NE, mr, para, *kfc ? para[nnp] : 0.0, NF, nz + NE, psi, &rn);
    double acc = 0;
    for (int h = 0; h < NF; h++) {
        acc += psi[h] * psi[h];
        double f = nz[NE + h];
        for (int i = 0; i < ni; i++) f += z[(size_t)i * T + NE + h];
        fva[h] = f;
        fsd[h] = sqrt(rn.rms * acc + var[h]);
    }
    rmsxy[ni] = rn.rms;
    /* state set */
    int nst = rn.pa + rn.dd + rn.qa;
    for (int i = 0; i < ni; i++) nst += mt[i * 4] + mt[i * 4 + 1] + mt[i * 4 + 2];
    *nsttf = nst;
    if (*isttf >= nst) {
        int o = 0;
        for (int j = rn.pa + rn.dd; j > 0; j--) sttf[o++] = NE - j >= 0 ? nz[NE - j] : 0.0;
        for (int j = rn.qa; j > 0; j--) sttf[o++] = rn.nw - j >= 0 ? rn.res[rn.nw - j] : 0.0;
        for (int i = 0; i < ni; i++) {
            for (int j = mt[i * 4] + mt[i * 4 + 1]; j > 0; j--) sttf[o++] = NE - j >= 0 ? xs[(size_t)i * T + NE - j] : 0.0;
            for (int j = mt[i * 4 + 2]; j > 0; j--) sttf[o++] = NE - j >= 0 ? z[(size_t)i * T + NE - j] : 0.0;
        }
    }
    if (*kzef != 0)
        for (int t = 0; t < T; t++) {
            for (int i = 0; i < ni; i++) xxy[i * LD + t] = z[(size_t)i * T + t];
            xxy[ni * LD + t] = nz[t];
        }
    free(rn.res); free(z); free(nz); free(psi); free(var); free(imp); free(xs);
    if (*isttf < nst) ERR(11, 99983, "%d", *isttf);
    *ifail = 0;
}

/* ---------- G13FA / G13FB / G05PD: asymmetric GARCH (and, through garch_fit, garch_fcast and garch_sim, the variants
   of stubs/g13f.c) ---------- */

/* type 0: h_t = a0 + sum_{i<=q} a_i (e_{t-i} + gamma)^2 + sum_{j<=p} b_j h_{t-j};
   type 1: the same with (|e| + gamma e)^2; type 2 (GJR): (a_i + gamma [e < 0]) e^2;
   type 3 (exponential): ln h_t = a0 + sum_i (a_i z_{t-i} + g_i (|z_{t-i}| - E|z|)) + sum_j b_j ln h_{t-j}, z = e / sqrt(h).
   theta = a0, a_1..a_q, (type 3: g_1..g_q,) b_1..b_p, then, for the fits, gamma when isym, df when dist = 'T', b0 when mn,
   the regression coefficients. e_t = sqrt(h_t) z_t with z standard normal or a unit-variance Student t. */

typedef struct {
    int num, p, q, nreg, mn, isym, tdist, npar, hpfix, neval;
    const double *y, *x;   /* x(t,j) at j*ldx+t */
    int ldx;
    double hp, *e, *h;
    int type;
} garch_t;

/* E|z| of the standard normal, or of the unit-variance t with nu degrees of freedom */
static double abs_mean(int tdist, double nu)
{
    return tdist ? sqrt(nu - 2) * exp(gsl_sf_lngamma((nu - 1) / 2) - gsl_sf_lngamma(nu / 2)) / sqrt(M_PI) : sqrt(2 / M_PI);
}

/* The ARCH term of lag i: a = its coefficient (type 3: a_i, g = g_i), e the error, h its variance (e = 0, h = hp before the
   data: the expected value of the term). */
static double arch_term(int type, double a, double g, double e, double h, int known, double am)
{
    if (type == 3) return known ? a * e / sqrt(h) + g * (fabs(e) / sqrt(h) - am) : 0.0;
    if (type == 0) return a * (known ? pow(e + g, 2) : h + g * g);
    if (type == 1) return a * (known ? pow(fabs(e) + g * e, 2) : (1 + g * g) * h);
    return known ? (a + (e < 0 ? g : 0)) * e * e : (a + g / 2) * h;
}

/* Conditional variance recursion over n terms of e (h filled); pre-sample terms from hp. Returns 0, or 1 when an h is not > 0. */
static int garch_h(int type, int n, int p, int q, const double *th, double g, double am, const double *e, double *h, double hp)
{
    int nq = type == 3 ? 2 * q : q;
    for (int t = 0; t < n; t++) {
        double v = th[0];
        for (int i = 1; i <= q; i++) v += arch_term(type, th[i], type == 3 ? th[q + i] : g, t - i >= 0 ? e[t - i] : 0, t - i >= 0 ? h[t - i] : hp, t - i >= 0, am);
        for (int j = 1; j <= p; j++) v += th[nq + j] * (type == 3 ? log(t - j >= 0 ? h[t - j] : hp) : t - j >= 0 ? h[t - j] : hp);
        h[t] = type == 3 ? exp(v) : v;
        if (!(h[t] > 0) || !isfinite(h[t])) return 1;
    }
    return 0;
}

/* Admissible region: type 3 sum |b_j| < 1; else a0 > 0, a_i, b_j >= 0 with sum < 1 (type 2 also a_i + gamma >= 0). */
static int garch_ok(int type, int p, int q, const double *th, double g)
{
    double s = 0;
    if (type == 3) { for (int j = 1; j <= p; j++) s += fabs(th[2 * q + j]); return s < 1; }
    for (int i = 1; i <= q + p; i++) { if (th[i] < 0 || (type == 2 && i <= q && th[i] + g < 0)) return 0; s += th[i]; }
    return th[0] > 0 && s < 1;
}

/* Log-likelihood; e and h are left in m->e, m->h. hp (the pre-sample variance) is the mean square of the residuals unless fixed. */
static double garch_ll(garch_t *m, const double *th)
{
    int q = m->q, p = m->p, o = 1 + (m->type == 3 ? 2 * q : q) + p;
    double g = m->isym ? th[o++] : 0.0, nu = m->tdist ? th[o++] : 0.0, ss = 0, ll = 0;
    if (!garch_ok(m->type, p, q, th, g) || (m->tdist && nu <= 2.0)) return -1e300;
    for (int t = 0; t < m->num; t++) {
        double mu = m->mn ? th[o] : 0.0;
        for (int j = 0; j < m->nreg; j++) mu += th[o + m->mn + j] * m->x[j * m->ldx + t];
        m->e[t] = m->y[t] - mu; ss += m->e[t] * m->e[t];
    }
    double hp = m->hpfix ? m->hp : ss / m->num;
    if (!m->hpfix) m->hp = hp;
    if (garch_h(m->type, m->num, p, q, th, g, abs_mean(m->tdist, nu), m->e, m->h, hp)) return -1e300;
    double cn = m->tdist ? gsl_sf_lngamma((nu + 1) / 2) - gsl_sf_lngamma(nu / 2) - 0.5 * log(M_PI * (nu - 2)) : 0.0;
    for (int t = 0; t < m->num; t++) {
        double h = m->h[t], e2 = m->e[t] * m->e[t];
        if (m->tdist) ll += cn - 0.5 * log(h) - (nu + 1) / 2 * log(1 + e2 / (h * (nu - 2)));
        else ll += -0.5 * (log(2 * M_PI) + log(h) + e2 / h);
    }
    m->neval++;
    return isfinite(ll) ? ll : -1e300;
}

static double garch_obj(unsigned nx, const double *x, double *grad, void *data)
{
    garch_t *m = data;
    if (grad) {
        double xx[20];
        memcpy(xx, x, nx * sizeof(double));
        for (unsigned i = 0; i < nx; i++) {
            double h = 1e-6 * fmax(1e-2, fabs(x[i]));
            xx[i] = x[i] + h; double fp = garch_ll(m, xx);
            xx[i] = x[i] - h; double fm = garch_ll(m, xx);
            xx[i] = x[i];
            grad[i] = (fm > -1e300 && fp > -1e300) ? -(fp - fm) / (2 * h) : 0.0;
        }
    }
    return -garch_ll(m, x);
}

/* sum of the ARCH and GARCH coefficients stays below 1 */
static double garch_con(unsigned nx, const double *x, double *grad, void *data)
{
    garch_t *m = data;
    double s = -(1.0 - 1e-6);
    for (unsigned i = 0; i < nx; i++) {
        int in = i >= 1 && (int)i <= m->q + m->p + (m->type == 3 ? m->q : 0);
        if (grad) grad[i] = in;
        if (in) s += x[i];
    }
    return s;
}

static int garch_npar(int p, int q, int isym, int tdist, int mn, int nreg) { return 1 + q + p + isym + tdist + mn + nreg; }

/* Maximum likelihood fit of a type of garch_t (NLopt BOBYQA from the starting values, then SLSQP on central-difference
   gradients within the admissible region, restarted from its answer until it settles); se, covr from the inverse of the
   numerical negative Hessian, sc the score vector at the solution. hpfix: hp as given (else the mean square residual);
   lsq: the mean equation starts from least squares. x(t,j) at j*ldx+t. Returns 0, or the failure: 3 x not of full
   rank, 7 no admissible start, 4 Hessian not positive definite, 5 iteration limit, 6 no further progress. */
int garch_fit(int type, const double *yt, const double *x, int ldx, int N, int P, int Q, int NR, int mn, int isym, int td,
              double *theta, double *se, double *sc, double *covr, int ldcovr, double *hp, int hpfix, double *et, double *ht,
              double *lgf, int lsq, int maxit, double tol)
{
    int nq = type == 3 ? 2 * Q : Q, np = 1 + nq + P + isym + td + mn + NR, ob = np - mn - NR, nb = mn + NR;
    *lgf = 0;
    if (lsq && nb > 0) {   /* least squares start for the mean equation */
        double *A = malloc((size_t)N * nb * sizeof(double)), *b = malloc(N * sizeof(double));
        for (int t = 0; t < N; t++) {
            if (mn) A[t] = 1.0;
            for (int j = 0; j < NR; j++) A[(size_t)(j + mn) * N + t] = x[j * ldx + t];
            b[t] = yt[t];
        }
        double sv[20], rc = 1e-10;
        int rank;
        LAPACKE_dgelss(LAPACK_COL_MAJOR, N, nb, 1, A, N, b, N, sv, rc, &rank);
        if (rank < nb) { free(A); free(b); return 3; }
        for (int j = 0; j < nb; j++) theta[ob + j] = b[j];
        free(A); free(b);
    }
    garch_t m = {N, P, Q, NR, mn, isym, td, np, hpfix, 0, yt, x, ldx, *hp, et, ht, type};
    if (!(garch_ll(&m, theta) > -1e300)) return 7;
    double lb[20], ub[20];
    for (int i = 0; i < np; i++) { lb[i] = -1e4; ub[i] = 1e4; }
    if (type != 3) {
        lb[0] = 1e-8;
        for (int i = 1; i <= Q + P; i++) { lb[i] = 0.0; ub[i] = 1.0; }
    } else for (int j = 1; j <= P; j++) { lb[nq + j] = -0.999; ub[nq + j] = 0.999; }
    if (td) { lb[1 + nq + P + isym] = 2.05; ub[1 + nq + P + isym] = 1000; }
    int fail = 0;
    double fmin = 0, prev = 1e300;
    for (int pass = 0; pass < 10; pass++) {
        nlopt_opt o = nlopt_create(pass ? NLOPT_LD_SLSQP : NLOPT_LN_BOBYQA, np);
        nlopt_set_min_objective(o, garch_obj, &m);
        nlopt_set_lower_bounds(o, lb); nlopt_set_upper_bounds(o, ub);
        if (pass && type != 3) nlopt_add_inequality_constraint(o, garch_con, &m, 1e-10);
        else if (!pass) {
            double dx[20];
            for (int i = 0; i < np; i++) dx[i] = 0.1 * fmax(fabs(theta[i]), 0.02);
            nlopt_set_initial_step(o, dx);
        }
        nlopt_set_xtol_rel(o, tol > 0 ? tol * 1e-3 : 1e-8);
        nlopt_set_ftol_rel(o, 1e-13);
        nlopt_set_maxeval(o, (pass ? 1 : 50) * (maxit > 0 ? maxit : 1));
        int r = nlopt_optimize(o, theta, &fmin);
        nlopt_destroy(o);
        if (!pass) continue;
        if (r == NLOPT_MAXEVAL_REACHED) { fail = 5; break; }
        if (r < 0 && r != NLOPT_ROUNDOFF_LIMITED) { fail = 6; break; }
        if (fabs(prev - fmin) <= 1e-9 * fabs(fmin)) break;
        prev = fmin;
    }
    *lgf = garch_ll(&m, theta);
    *hp = m.hp;
    /* scores and Hessian by central differences */
    double H[400], th[20];
    for (int a = 0; a < np; a++) {
        double ha = 1e-4 * fmax(1e-2, fabs(theta[a]));
        memcpy(th, theta, np * sizeof(double));
        th[a] = theta[a] + ha; double fp = garch_ll(&m, th);
        th[a] = theta[a] - ha; double fm = garch_ll(&m, th);
        sc[a] = (fp - fm) / (2 * ha);
        H[a * np + a] = -(fp - 2 * *lgf + fm) / (ha * ha);
        for (int b = 0; b < a; b++) {
            double hb = 1e-4 * fmax(1e-2, fabs(theta[b])), f4 = 0;
            for (int s = 0; s < 4; s++) {
                memcpy(th, theta, np * sizeof(double));
                th[a] += (s & 1 ? -ha : ha); th[b] += (s & 2 ? -hb : hb);
                f4 += ((s == 0 || s == 3) ? 1 : -1) * garch_ll(&m, th);
            }
            H[a * np + b] = H[b * np + a] = -f4 / (4 * ha * hb);
        }
    }
    garch_ll(&m, theta);
    for (int i = 0; i < np; i++) for (int j = 0; j < np; j++) covr[j * ldcovr + i] = 0.0;
    if (spd_inverse(H, np)) { for (int i = 0; i < np; i++) se[i] = 0.0; if (!fail) fail = 4; }
    else for (int i = 0; i < np; i++) {
        se[i] = sqrt(H[i * np + i]);
        for (int j = 0; j < np; j++) covr[j * ldcovr + i] = H[j * np + i];
    }
    return fail;
}

/* copts[0]: hp estimated from the residuals (else hp as given); copts[1]: the mean equation starts from least squares. */
void G13FAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *iemode, const char *dist,
             const double *yt, const double *x, int *ldx, int *num, int *ip, int *iq, int *nreg, int *mn, int *isym,
             int *npar, double *theta, double *se, double *sc, double *covr, int *ldcovr, double *hp, double *et,
             double *ht, double *lgf, const int *copts, int *maxit, double *tol, double *work, int *lwork,
             char *errbuf, int *ifail, int64_t dist_len, int64_t errbuf_len)
{
    if (*iemode == 1) { work[0] = 1; *ifail = 0; return; }
    char dc = (char)toupper((unsigned char)dist[0]);
    int P = *ip, Q = *iq, NR = *nreg, N = *num, td = dc == 'T';
    *lgf = 0;
    if (NR < 0) ERR(1, 99999, "%d", NR);
    if (*isym != 0 && *isym != 1) ERR(1, 99998, "%d", *isym);
    if (*mn != 0 && *mn != 1) ERR(1, 99997, "%d", *mn);
    if (P < 0) ERR(1, 99996, "%d", P);
    if (Q < 1) ERR(1, 99995, "%d", Q);
    if (dc != 'N' && dc != 'T') ERR(1, 99994, "%c", isalnum((unsigned char)dc) ? dc : '?');
    if ((P > Q ? P : Q) > N) ERR(1, 99991, "%d", N);
    if (N < NR + *mn) ERR(1, 88888, "%d", N);
    if (*ldx < N) ERR(1, 99993, "%d", *ldx);
    if (*maxit < 0) ERR(1, 99992, "%d", *maxit);
    int np = garch_npar(P, Q, *isym, td, *mn, NR);
    if (*npar != np) ERR(1, 99989, "%d", *npar);
    if (np >= 20) ERR(1, 99988, "%d", np);
    if (*ldcovr < np) ERR(1, 99987, "%d", *ldcovr);
    int fail = garch_fit(0, yt, x, *ldx, N, P, Q, NR, *mn, *isym, td, theta, se, sc, covr, *ldcovr, hp, !copts[0], et, ht, lgf, copts[1], *maxit, *tol);
    if (fail == 3) ERR0(3, 99985);
    if (fail == 7) ERR0(7, 99982);
    if (fail == 4) ERR0(4, 99990);
    if (fail == 5) ERR0(5, 99984);
    if (fail == 6) ERR0(6, 99983);
    *ifail = 0;
}

/* Forecasts of the conditional variance nt steps past the end of ht, et (num values): known terms from the data, their
   expected values (arch_term) for future ones; type 3 forecasts ln h and returns its exponential. */
void garch_fcast(int type, int *num, int *nt, int *ip, int *iq, const double *theta, double gamma, double *fht, const double *ht,
                 const double *et, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int P = *ip, Q = *iq, N = *num, nq = type == 3 ? 2 * Q : Q;
    if (P < 0) ERR(1, 99999, "%d", P);
    if (Q < 1) ERR(1, 99998, "%d", Q);
    if (*nt <= 0) ERR(1, 99997, "%d", *nt);
    if ((P > Q ? P : Q) > N) ERR(1, 99996, "%d", N);
    if ((P > Q ? P - 1 : Q - 1) > 20) ERR(1, 99995, "%d", P > Q ? P - 1 : Q - 1);
    for (int h = 1; h <= *nt; h++) {
        double f = theta[0];
        for (int i = 1; i <= Q; i++) {
            int s = h - i;
            f += arch_term(type, theta[i], type == 3 ? theta[Q + i] : gamma, s <= 0 ? et[N - 1 + s] : 0, s <= 0 ? ht[N - 1 + s] : fht[s - 1], s <= 0, sqrt(2 / M_PI));
        }
        for (int j = 1; j <= P; j++) { int s = h - j; double v = s <= 0 ? ht[N - 1 + s] : fht[s - 1]; f += theta[nq + j] * (type == 3 ? log(v) : v); }
        fht[h - 1] = type == 3 ? exp(f) : f;
    }
    *ifail = 0;
}

void G13FBFT(int *num, int *nt, int *ip, int *iq, const double *theta, double *gamma, double *fht, const double *ht,
             const double *et, char *errbuf, int *ifail, int64_t errbuf_len)
{
    garch_fcast(0, num, nt, ip, iq, theta, *gamma, fht, ht, et, errbuf, ifail, errbuf_len);
}

static double std_normal(int *state) { return gsl_cdf_ugaussian_Pinv(stub_g05_next(state)); }

/* Simulates num terms of a type of GARCH process: ht the conditional variances, et the errors. fcall: start from the
   stationary level after 100 discarded terms; else continue from r (ip, iq, then the last iq errors (type 3: their z) and
   ip variances). Uniform draws come from the G05 generator state. The caller checks the arguments; r holds 2 + ip + iq. */
void garch_sim(int type, char dc, int N, int P, int Q, const double *theta, double g, int df, double *ht, double *et, int fcall,
               double *r, int *state)
{
    int nq = type == 3 ? 2 * Q : Q;
    double c0 = 0, c1 = 0, sb = 0, am = abs_mean(dc == 'T', df), eh;   /* the expected ARCH terms are c0 + c1 h */
    for (int i = 1; i <= Q && type != 3; i++) { double t0 = arch_term(type, theta[i], g, 0, 0, 0, am); c0 += t0; c1 += arch_term(type, theta[i], g, 0, 1, 0, am) - t0; }
    for (int j = 1; j <= P; j++) sb += theta[nq + j];
    eh = type == 3 ? exp(theta[0] / (1 - sb)) : (theta[0] + c0) / fmax(1 - c1 - sb, 1e-3);
    double *eq = r + 2, *hq = r + 2 + Q;   /* eq[0] the latest error, hq[0] the latest variance */
    int burn = 0;
    if (fcall) { r[0] = P; r[1] = Q; for (int i = 0; i < Q; i++) eq[i] = 0.0; for (int j = 0; j < P; j++) hq[j] = eh; burn = 100; }
    for (int t = -burn; t < N; t++) {
        double h = theta[0];
        for (int i = 1; i <= Q; i++) h += arch_term(type, theta[i], type == 3 ? theta[Q + i] : g, eq[i - 1], 1, 1, am);
        for (int j = 1; j <= P; j++) h += theta[nq + j] * (type == 3 ? log(hq[j - 1]) : hq[j - 1]);
        if (type == 3) h = exp(h);
        double z = std_normal(state);
        if (dc == 'T') {
            double c = 0;
            for (int i = 0; i < df; i++) { double u = std_normal(state); c += u * u; }
            z = z / sqrt(c / df) * sqrt((df - 2.0) / df);
        }
        double e = sqrt(h) * z;
        for (int i = Q - 1; i > 0; i--) eq[i] = eq[i - 1];
        for (int j = P - 1; j > 0; j--) hq[j] = hq[j - 1];
        eq[0] = type == 3 ? z : e;
        if (P > 0) hq[0] = h;
        if (t >= 0) { ht[t] = h; et[t] = e; }
    }
}

/* Simulates the type 0 process (garch_sim). */
void G05PDFT(const char *dist, int *num, int *ip, int *iq, const double *theta, double *gamma, int *df, double *ht,
             double *et, int *fcall, double *r, int *lr, int *state, int *lstate, char *errbuf, int *ifail,
             int64_t dist_len, int64_t errbuf_len)
{
    char dc = (char)toupper((unsigned char)dist[0]);
    int P = *ip, Q = *iq, N = *num, need = 2 + P + Q;
    if (dc != 'N' && dc != 'T') ERR(1, 1, "%c", isalnum((unsigned char)dc) ? dc : '?');
    if (N < 0) ERR(2, 2, "%d", N);
    if (P < 0) ERR(3, 3, "%d", P);
    if (Q < 1) ERR(4, 4, "%d", Q);
    double s = 0;
    for (int i = 0; i <= P + Q; i++) { if (theta[i] < 0) ERR(5, 5, "%d %g", i + 1, theta[i]); if (i) s += theta[i]; }
    if (dc == 'T' && *df < 3) ERR(7, 7, "%d", *df);
    if (s >= 1.0) ERR(51, 51, "%g", s);
    if (*lr < need) ERR(12, 12, "%d %d", *lr, need);
    if (!*fcall && ((int)r[0] != P || (int)r[1] != Q)) ERR(11, 11, "%d %d %d %d", (int)r[0], P, (int)r[1], Q);
    garch_sim(0, dc, N, P, Q, theta, *gamma, *df, ht, et, *fcall, r, state);
    *ifail = 0;
}
