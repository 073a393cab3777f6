/* Stand-in for the native library's G13 ARIMA, exponential smoothing and grouping routines (G13AD..G13AU). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <stdio.h>
#include <lapacke.h>
#include <gsl/gsl_blas.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_multifit_nlinear.h>

/* stubs/g13.c */
void poly_mul(const double *a, int da, const double *b, int db, double *c);
int seasonal_poly(int o, const double *c, int O, const double *C, int s, double *out);
double max_root(int k, int p, const double *par);
typedef struct { int nw, pa, qa, dd; double rms, *res; } arima_t;
void arima_run(const double *x, int n, const int *mr, const double *par, double c, int nf, double *fc, double *psi,
               arima_t *r);

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)
#define ERR0(iv, code) do { stub_err(errbuf, errbuf_len, ifail, iv, code, NULL); return; } while (0)

/* ---------- G13AU: grouped differences, sums and means ---------- */

/* z in ngrps groups of m: y[j] is the group's last value less its first (rs 'M', as the wrapper's
   doc says) or its sum (otherwise); mean[j] its arithmetic (rs 'A') or geometric (rs 'G') mean.
   The hidden lengths are plain ints here. */
void G13AUFT(int *n, const double *z, int *m, int *ngrps, const char *rs, double *y, double *mean,
             char *errbuf, int *ifail, int rs_len, int errbuf_len)
{
    char r = rs[0];
    if (*m < 2) ERR(1, 99999, "%d", *m);
    if (*n < *m) ERR(1, 99998, "%d %d", *n, *m);
    if (*ngrps != *n / *m) ERR(1, 99997, "%d %d %d", *n, *m, *ngrps);
    if (r != 'M' && r != 'S' && r != 'A' && r != 'G') ERR(2, 99996, "%c", r);
    for (int j = 0; j < *ngrps; j++) {
        const double *g = z + (size_t)j * *m;
        double s = 0, sl = 0;
        for (int i = 0; i < *m; i++) { s += g[i]; sl += log(g[i]); }
        y[j] = r == 'M' ? g[*m - 1] - g[0] : s;
        if (r == 'A') mean[j] = s / *m;
        if (r == 'G') mean[j] = exp(sl / *m);
    }
    *ifail = 0;
}


/* ---------- G13AM: exponential smoothing ---------- */

/* Sum of phi^i, i = 1..h (h itself for phi = 1). */
static double am_damp(double phi, int h)
{
    double s = 0, f = 1;
    for (int i = 1; i <= h; i++) { f *= phi; s += f; }
    return s;
}

/* itype 1 simple, 2 Brown double, 3 damped Holt, 4 additive and 5 multiplicative Holt-Winters;
   param = alpha, then (3..5) the trend weight, (4, 5) the seasonal weight, then phi. The state
   (init, ldr values) is level, trend and the p seasonal terms, the next season's first. mode 0
   starts from init, mode 2 computes init from the first k values (cycle means and a trend, or a
   least-squares line, or a mean), mode 1 continues from r (itype, p, count, sum e^2, sum |e|, the
   state). yhat, res: one-step forecasts and errors; dv = sum e^2, ad = sum |e| over all values
   seen; fv, fse: nf forecasts with standard errors from the error-correction weights (the additive
   weights for itype 5). The hidden length is a plain int. */
void G13AMFT(int *mode, int *itype, int *p, const double *param, int *n, const double *y, int *k, double *init,
             int *nf, double *fv, double *fse, double *yhat, double *res, double *dv, double *ad, double *r, int *lr,
             int *ldr, int *lpdr, char *errbuf, int *ifail, int errbuf_len)
{
    int it = *itype, P = *p, N = *n, K = *k, ns = *ldr, np = *lr;
    *dv = *ad = 0;
    if (*mode < 0 || *mode > 2) ERR(1, 1, "%d", *mode);
    if (it < 1 || it > 5) ERR(2, 2, "%d", it);
    if (it >= 4 && P <= 1) ERR(3, 3, "%d", P);
    for (int i = 0; i < np; i++) {
        double v = param[i];
        if (it == 2 && (v <= 0 || v > 1)) ERR(42, 42, "%d %g %d", i + 1, v, i + 1);
        if (np > 1 && i == np - 1) { if (v < 0) ERR(43, 43, "%d %g %d", i + 1, v, i + 1); }
        else if (v < 0 || v > 1) ERR(4, 4, "%d %g %d", i + 1, v, i + 1);
    }
    if (N < 0) ERR(5, 5, "%d", N);
    if (*mode == 2 && it >= 4 && (K < 1 || K > N)) ERR(7, 7, "%d %d", K, N);
    if (*mode == 2 && it >= 4 && K < 2 * P) ERR(72, 72, "%d %d", K, 2 * P);
    if (*nf < 0) ERR(9, 9, "%d", *nf);
    if (it == 5) for (int t = 0; t < N; t++) if (y[t] <= 0) ERR0(6, 6);
    double a = param[0], g = np > 1 ? param[1] : 0, be = np > 3 ? param[2] : 0, ph = np > 1 ? param[np - 1] : 1;
    double *st = r + 5, cnt = 0, sse = 0, sae = 0;
    if (*mode == 1) {
        if (r[0] != it || r[1] != P || r[2] < 0) ERR0(16, 16);
        cnt = r[2]; sse = r[3]; sae = r[4];
    } else if (*mode == 0) memcpy(st, init, ns * sizeof(double));
    else {
        if (K < 1) K = 1;
        if (K > N) K = N;
        double sx = 0, sy = 0, sxx = 0, sxy = 0;
        for (int t = 0; t < K; t++) { sx += t + 1; sy += y[t]; sxx += (t + 1.0) * (t + 1); sxy += (t + 1) * y[t]; }
        st[0] = K ? sy / K : 0;
        if (it == 2 || it == 3) {   /* line y = l + b t through the first k values, t = 1..k */
            double den = K * sxx - sx * sx;
            st[1] = den > 0 ? (K * sxy - sx * sy) / den : 0;
            st[0] = K ? (sy - st[1] * sx) / K : 0;
        } else if (it >= 4) {   /* cycle means m_c, trend from the first and last, seasonal deviations or ratios */
            int c = K / P;
            double m0 = 0, m1 = 0;
            for (int j = 0; j < P; j++) { m0 += y[j] / P; m1 += y[(c - 1) * P + j] / P; }
            st[1] = (m1 - m0) / ((c - 1) * P);
            st[0] = m0 - st[1] * (P + 1) / 2.0;
            for (int j = 0; j < P; j++) {
                double s = 0;
                for (int i = 0; i < c; i++) {
                    double mi = 0;
                    for (int q = 0; q < P; q++) mi += y[i * P + q] / P;
                    double lev = mi + st[1] * (j - (P - 1) / 2.0);
                    s += it == 4 ? y[i * P + j] - lev : y[i * P + j] / lev;
                }
                st[2 + j] = s / c;
            }
        }
        memcpy(init, st, ns * sizeof(double));
    }
    for (int t = 0; t < N; t++) {
        double l = st[0], b = it > 1 ? st[1] : 0, s0 = it >= 4 ? st[2] : 0, lb = l + ph * b;
        double f = it == 1 ? l : it == 2 ? l + b : it == 4 ? lb + s0 : it == 5 ? lb * s0 : lb;
        double e = y[t] - f, ns0 = s0;
        yhat[t] = f; res[t] = e; sse += e * e; sae += fabs(e); cnt++;
        if (it == 1) st[0] = l + a * e;
        else if (it == 2) { st[0] = l + b + a * (2 - a) * e; st[1] = b + a * a * e; }
        else if (it != 5) { st[0] = lb + a * e; st[1] = ph * b + a * g * e; ns0 = s0 + be * (1 - a) * e; }
        else {
            st[0] = a * y[t] / s0 + (1 - a) * lb;
            st[1] = g * (st[0] - l) + (1 - g) * ph * b;
            ns0 = be * y[t] / st[0] + (1 - be) * s0;
        }
        if (it >= 4) { memmove(st + 2, st + 3, (P - 1) * sizeof(double)); st[1 + P] = ns0; }
    }
    double s2 = cnt > 0 ? sse / cnt : 0, acc = 0;
    for (int h = 1; h <= *nf; h++) {
        double tr = it == 1 ? 0 : it == 2 ? h * st[1] : am_damp(ph, h) * st[1], lv = st[0] + tr;
        fv[h - 1] = it == 4 ? lv + st[2 + (h - 1) % P] : it == 5 ? lv * st[2 + (h - 1) % P] : lv;
        fse[h - 1] = sqrt(s2 * (1 + acc));
        double w = it == 2 ? a * (2 - a) + h * a * a : a + a * g * am_damp(ph, h);
        if (it >= 4 && h % P == 0) w += be * (1 - a);
        acc += w * w;
    }
    r[0] = it; r[1] = P; r[2] = cnt; r[3] = sse; r[4] = sae;
    *dv = sse; *ad = sae;
    *ifail = 0;
}

/* ---------- ARIMA orders, state sets and the one-step filter (G13AD..G13AJ) ---------- */

/* mr = p, d, q, P, D, Q, s; par = phi (p), theta (q), Phi (P), Theta (Q). */
int arima_mr_bad(const int *mr)
{
    for (int i = 0; i < 7; i++) if (mr[i] < 0) return 1;
    if (mr[3] + mr[4] + mr[5] > 0 && mr[6] < 2) return 1;
    if (mr[3] > 60 || mr[5] > 60) return 1;
    return mr[0] > 60 || mr[2] > 60 || mr[3] * mr[6] > 250 || mr[5] * mr[6] > 250 || mr[1] + mr[4] * mr[6] > 250;
}
int arima_npar(const int *mr) { return mr[0] + mr[2] + mr[3] + mr[5]; }
static int imax(int a, int b) { return a > b ? a : b; }

/* State set length d + D s + P s + q + max(Q s, p). */
static int st_len(const int *mr) { return mr[1] + (mr[3] + mr[4]) * mr[6] + mr[2] + imax(mr[5] * mr[6], mr[0]); }

/* (1 - B)^d (1 - B^s)^D as coefficients of B^0..B^dd; returns dd. */
int arima_diff_poly(const int *mr, double *cd)
{
    double f[320], t[320];
    int dd = 0;
    cd[0] = 1;
    for (int i = 0; i < mr[1] + mr[4]; i++) {
        int lag = i < mr[1] ? 1 : mr[6];
        memset(f, 0, (lag + 1) * sizeof(double));
        f[0] = 1; f[lag] = -1;
        poly_mul(cd, dd, f, lag, t);
        dd += lag;
        memcpy(cd, t, (dd + 1) * sizeof(double));
    }
    return dd;
}

/* isf[0..3] for phi, theta, Phi, Theta: 1 admissible (roots outside the unit circle), 0 none, -1 not;
   returns the first index (1-based) of a -1, or 0. */
static int arima_isf(const int *mr, const double *par, int *isf)
{
    int ord[4] = {mr[0], mr[2], mr[3], mr[5]}, bad = 0;
    for (int k = 0, o = 0; k < 4; o += ord[k], k++) {
        isf[k] = ord[k] == 0 ? 0 : max_root(1, ord[k], par + o) < 1.0 ? 1 : -1;
        if (isf[k] < 0 && !bad) bad = k + 1;
    }
    return bad;
}

static void shift_in(double *h, int n, double v)
{
    if (n <= 0) return;
    memmove(h, h + 1, (n - 1) * sizeof(double));
    h[n - 1] = v;
}

/* The state set st, oldest values first in each part: the last d + D s values of the series, the last
   P s differenced values less c (u), the last q residuals a, and S_1..S_r (r = max(Q s, p)), the part
   of the next values of e = Phi(B^s) u that the past fixes under phi(B) e = theta(B) Theta(B^s) a.
   One step: returns the forecast of the next value; the state then takes the value xn (obs) or the
   forecast itself (a = 0). */
static double st_step(const int *mr, const double *par, double c, const double *cd, double *st, double xn, int obs)
{
    int p = mr[0], q = mr[2], P = mr[3], Q = mr[5], s = mr[6], dd = mr[1] + mr[4] * s, ps = P * s;
    int r = imax(Q * s, p);
    const double *phi = par, *th = par + p, *Ph = par + p + q, *Th = Ph + P;
    double *xh = st, *uh = st + dd, *ah = uh + ps, *S = ah + q, b = 0;
    for (int j = 1; j <= q; j++) b -= th[j - 1] * ah[q - j];
    double e = (r ? S[0] : 0) + b, u = e;
    for (int i = 1; i <= P; i++) u += Ph[i - 1] * uh[ps - i * s];
    double x = u + c;
    for (int i = 1; i <= dd; i++) x -= cd[i] * xh[dd - i];
    double a = obs ? xn - x : 0;
    b += a; e += a; u += a;
    for (int k = 1; k <= r; k++)
        S[k - 1] = (k < r ? S[k] : 0) + (k <= p ? phi[k - 1] * e : 0) - (Q && k % s == 0 && k / s <= Q ? Th[k / s - 1] * b : 0);
    shift_in(xh, dd, x + a); shift_in(uh, ps, u); shift_in(ah, q, a);
    return x;
}

/* The state set at the end of x (n values) from the residuals a (nw = n - dd, on the differenced scale). */
static void st_from(const int *mr, const double *par, double c, const double *cd, const double *x, int n,
                    const double *a, double *st)
{
    int p = mr[0], q = mr[2], P = mr[3], Q = mr[5], s = mr[6], dd = mr[1] + mr[4] * s, ps = P * s, nw = n - dd;
    int r = imax(Q * s, p);
    const double *phi = par, *th = par + p, *Ph = par + p + q, *Th = Ph + P;
    double *u = calloc(nw + 1, sizeof(double)), *e = calloc(nw + 1, sizeof(double)), *b = calloc(nw + 1, sizeof(double));
    for (int t = 0; t < nw; t++) {
        double w = -c;
        for (int i = 0; i <= dd; i++) w += cd[i] * x[t + dd - i];
        u[t] = e[t] = w;
        for (int i = 1; i <= P; i++) if (t - i * s >= 0) e[t] -= Ph[i - 1] * u[t - i * s];
        b[t] = a[t];
        for (int j = 1; j <= q; j++) if (t - j >= 0) b[t] -= th[j - 1] * a[t - j];
    }
    double *o = st;
    for (int j = dd; j > 0; j--) *o++ = n - j >= 0 ? x[n - j] : 0;
    for (int j = ps; j > 0; j--) *o++ = nw - j >= 0 ? u[nw - j] : 0;
    for (int j = q; j > 0; j--) *o++ = nw - j >= 0 ? a[nw - j] : 0;
    for (int k = 1, T = nw - 1; k <= r; k++) {
        double v = 0;
        for (int i = k; i <= p; i++) if (T + k - i >= 0) v += phi[i - 1] * e[T + k - i];
        for (int j = k; j <= Q * s; j++) if (j % s == 0 && T + k - j >= 0) v -= Th[j / s - 1] * b[T + k - j];
        *o++ = v;
    }
    free(u); free(e); free(b);
}

/* nf forecasts from a copy of the state set, and their standard errors sqrt(rms sum psi_j^2), the psi
   weights from a unit shock through the same filter. */
static void st_forecast(const int *mr, const double *par, double c, const double *st, double rms, int nf,
                        double *fva, double *fsd)
{
    int ns = st_len(mr);
    double cd[320], *w = calloc(2 * ns + 1, sizeof(double)), *z = w + ns, acc = 0;
    arima_diff_poly(mr, cd);
    memcpy(w, st, ns * sizeof(double));
    for (int h = 0; h < nf; h++) fva[h] = st_step(mr, par, c, cd, w, 0, 0);
    for (int h = 0; h < nf; h++) {
        double psi = h == 0 ? 1.0 : st_step(mr, par, 0, cd, z, 0, 0);
        if (h == 0) st_step(mr, par, 0, cd, z, 1.0, 1);
        acc += psi * psi;
        fsd[h] = sqrt(rms * acc);
    }
    free(w);
}

/* ---------- G13AD: preliminary estimates from autocorrelations ---------- */

/* ARMA(na, nm) at lag spacing L from the autocorrelations rho(k L) (rho(0) = 1): AR by the extended
   Yule-Walker equations at lags nm+1..nm+na, MA from the autocovariances of the AR-filtered series by
   the fixed-point iteration sigma^2 = c0 / (1 + sum theta^2), theta_j = -c_j / sigma^2 + sum theta_i
   theta_{i+j}. Returns sigma^2 (relative to rho(0)); fail[0], fail[1] mark a failed part. */
static double arma_prelim(const double *r, int L, int na, int nm, double *ar, double *ma, double *wa, int *fail)
{
#define RHO(k) ((k) == 0 ? 1.0 : r[abs(k) * L - 1])
    fail[0] = fail[1] = 0;
    if (na > 0) {
        int piv[64];
        for (int j = 0; j < na; j++) {
            ar[j] = RHO(nm + j + 1);
            for (int i = 0; i < na; i++) wa[i * na + j] = RHO(nm + j - i);
        }
        if (LAPACKE_dgesv(LAPACK_COL_MAJOR, na, 1, wa, na, piv, ar, na) != 0 || max_root(1, na, ar) >= 1.0) fail[0] = 1;
    }
    double cc[64], a[64] = {1}, s2 = 0;
    for (int i = 1; i <= na; i++) a[i] = -ar[i - 1];
    for (int j = 0; j <= nm; j++) {
        cc[j] = 0;
        for (int i = 0; i <= na; i++) for (int l = 0; l <= na; l++) cc[j] += a[i] * a[l] * RHO(j + i - l);
    }
#undef RHO
    for (int j = 0; j < nm; j++) ma[j] = 0;
    int it;
    for (it = 0; it < 500; it++) {
        double dmax = 0, sq = 1;
        for (int j = 0; j < nm; j++) sq += ma[j] * ma[j];
        s2 = cc[0] / sq;
        for (int j = nm; j >= 1; j--) {
            double v = -cc[j] / s2;
            for (int i = 1; i <= nm - j; i++) v += ma[i - 1] * ma[i + j - 1];
            if (fabs(v - ma[j - 1]) > dmax) dmax = fabs(v - ma[j - 1]);
            ma[j - 1] = v;
        }
        if (!isfinite(dmax)) break;
        if (dmax < 1e-10) break;
    }
    if (nm > 0 && (it == 500 || !(s2 > 0) || !(max_root(1, nm, ma) < 1.0))) fail[1] = 1;
    if (nm == 0) s2 = cc[0];
    return s2;
}

/* mr = p, d, q, P, D, Q, s (d and D only name the differencing that r comes after); r(1..nk) the
   autocorrelations, xv the variance. The non-seasonal part comes from r at lags 1, 2, ..., the
   seasonal part from r at lags s, 2s, ...; rv = xv times both parts' innovation variance ratios. */
void G13ADFT(int *iemode, const int *mr, const double *r, int *nk, double *xv, int *npar, double *wa, int *nwa,
             double *par, double *rv, int *isf, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int p = mr[0], q = mr[2], P = mr[3], Q = mr[5], s = mr[6], m = imax(imax(p, P), 1), need = m * m;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    *rv = 0;
    if (arima_mr_bad(mr)) ERR0(1, 99999);
    if (*nk < imax(p + q, s * (P + Q))) ERR(2, 99998, "%d", *nk);
    for (int i = 0; i < *nk; i++) if (!(fabs(r[i]) < 1.0)) ERR(3, 99997, "%d %g", i + 1, r[i]);
    if (*xv <= 0) ERR(4, 99996, "%g", *xv);
    if (*npar != arima_npar(mr)) ERR(5, 99995, "%d", *npar);
    if (*nwa < need) ERR(6, 99994, "%d", need);
    int f[4];
    double g1 = arma_prelim(r, 1, p, q, par, par + p, wa, f);
    double g2 = P + Q ? arma_prelim(r, s, P, Q, par + p + q, par + p + q + P, wa, f + 2) : (f[2] = f[3] = 0, 1.0);
    *rv = *xv * g1 * g2;
    int ord[4] = {p, q, P, Q}, bad = 0;
    for (int k = 0; k < 4; k++) {
        isf[k] = ord[k] == 0 ? 0 : f[k] ? -1 : 1;
        if (isf[k] < 0 && !bad) bad = k + 1;
    }
    if (bad) ERR(7, 99993, "%d", bad);
    *ifail = 0;
}

/* ---------- G13AF: conditional least squares fit ---------- */

typedef struct { int (*res)(const double *x, double *f, void *d); void *d; } nls_t;

static int nls_f(const gsl_vector *x, void *p, gsl_vector *f)
{
    nls_t *m = p;
    int n = f->size, k = x->size;
    double *xv = malloc((n + k) * sizeof(double)), *fv = xv + k;
    for (int j = 0; j < k; j++) xv[j] = gsl_vector_get(x, j);
    m->res(xv, fv, m->d);
    for (int i = 0; i < n; i++) gsl_vector_set(f, i, isfinite(fv[i]) ? fv[i] : 1e100);   /* f may be a strided column */
    free(xv);
    return GSL_SUCCESS;
}

/* Least squares over x (np) of the nr residuals res() gives (GSL trust region, finite-difference
   Jacobian), at most nit iterations (none: x is only evaluated); every kpiv-th iteration (kpiv > 0)
   prints its residual sum of squares. zsp (or NULL): the finite-difference step, the trust region's
   growth and shrink factors and the relative step tolerance (0: 1e-10). cov = (J'J)^-1 at the end;
   conv: whether the tests were met; returns the iterations used, or -1 when J'J is singular. */
int arima_nls_fit(int np, int nr, double *x, int (*res)(const double *, double *, void *), void *d, int nit,
                  int kpiv, print_rec_t pr, print_rech_t prh, double *cov, double *ss, const double *zsp, int *conv)
{
    nls_t m = {res, d};
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_multifit_nlinear_fdf fdf = {.f = nls_f, .df = NULL, .fvv = NULL, .n = nr, .p = np, .params = &m};
    gsl_multifit_nlinear_parameters par = gsl_multifit_nlinear_default_parameters();
    double xtol = 1e-10;
    if (zsp) {
        par.h_df = zsp[0]; par.factor_up = zsp[1]; par.factor_down = fmax(zsp[2], 1.0 + 1e-6);
        if (zsp[3] > 0) xtol = zsp[3];
    }
    gsl_multifit_nlinear_workspace *ws = gsl_multifit_nlinear_alloc(gsl_multifit_nlinear_trust, &par, nr, np);
    gsl_vector_view xv = gsl_vector_view_array(x, np);
    gsl_multifit_nlinear_init(&xv.vector, &fdf, ws);
    int it = 0, info, ok = 0;
    for (; it < nit; it++) {
        int st = gsl_multifit_nlinear_iterate(ws);
        if (kpiv > 0 && (it + 1) % kpiv == 0) {
            double f2;
            char line[120];
            gsl_blas_ddot(gsl_multifit_nlinear_residual(ws), gsl_multifit_nlinear_residual(ws), &f2);
            snprintf(line, sizeof line, " Iteration %4d   residual sum of squares %14.6e", it + 1, f2);
            stub_print(pr, prh, line);
        }
        if (st != GSL_SUCCESS || gsl_multifit_nlinear_test(xtol, 1e-12, 0.0, &info, ws) == GSL_SUCCESS) { ok = 1; it++; break; }
    }
    memcpy(x, gsl_multifit_nlinear_position(ws)->data, np * sizeof(double));
    gsl_blas_ddot(gsl_multifit_nlinear_residual(ws), gsl_multifit_nlinear_residual(ws), ss);
    gsl_matrix_view cv = gsl_matrix_view_array(cov, np, np);
    int bad = gsl_multifit_nlinear_covar(gsl_multifit_nlinear_jac(ws), 1e-12, &cv.matrix) != GSL_SUCCESS;
    for (int i = 0; i < np && !bad; i++) if (!(cov[i * np + i] > 0) || !isfinite(cov[i * np + i])) bad = 1;
    gsl_multifit_nlinear_free(ws);
    gsl_set_error_handler(old);
    if (conv) *conv = ok;
    return bad ? -1 : it;
}

typedef struct { const int *mr; const double *x; int n, npar, kfc; double c; } af_t;

/* Conditional residuals a_t, t = pa..nw-1, of the model at x = par (then c when kfc = 1; else c fixed). */
static int af_res(const double *p, double *f, void *d)
{
    af_t *m = d;
    arima_t ra;
    arima_run(m->x, m->n, m->mr, p, m->kfc ? p[m->npar] : m->c, 0, NULL, NULL, &ra);
    for (int t = ra.pa; t < ra.nw; t++) f[t - ra.pa] = ra.res[t];
    free(ra.res);
    return 0;
}

/* Residual count nw - (p + P s) of the model on n values. */
static int arima_nres(const int *mr, int n) { return n - mr[1] - mr[4] * mr[6] - mr[0] - mr[3] * mr[6]; }

/* Fits par (and c, the mean of the differenced series, when kfc = 1; else c stays fixed) by conditional least
   squares from the values given, at most nit iterations, printing progress every kpiv iterations.
   s = sum a^2 / ndf, ndf = residuals less parameters; sd, cm (nppc = npar + kfc, leading dimension ldcm)
   from s (J'J)^-1; st the state set (nst); isf the admissibility of each parameter type; res the
   residuals at the times of x (zero where none), nres = nx the length res needs. */
void G13AFFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, const int *mr, double *par, int *npar,
             double *c, int *kfc, const double *x, int *nx, double *s, int *ndf, double *sd, int *nppc, double *cm,
             int *ldcm, double *st, int *nst, int *kpiv, int *nit, int *itc, int *isf, double *res, int *ires,
             int *nres, int *nadv, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int np = *npar + *kfc, N = *nx;
    *s = 0; *ndf = 0; *nst = 0; *itc = 0; *nres = N;
    if (*kfc != 0 && *kfc != 1) ERR(1, 99997, "%d", *kfc);
    if (arima_mr_bad(mr)) ERR0(1, 99998);
    if (*npar != arima_npar(mr)) ERR(1, 99999, "%d", *npar);
    if (*nit < 0) ERR(3, 99993, "%d", *nit);
    if (*ldcm < np) ERR(6, 99996, "%d %d", *ldcm, np);
    if (*ires < N) ERR(5, 99995, "%d", N);
    int nr = arima_nres(mr, N);
    if (nr - np <= 0) ERR0(2, 99994);
    double *p = malloc((np + 1) * sizeof(double)), *cv = malloc((size_t)np * np * sizeof(double)), ss;
    memcpy(p, par, *npar * sizeof(double));
    if (*kfc) p[*npar] = *c;
    af_t m = {mr, x, N, *npar, *kfc, *c};
    *itc = arima_nls_fit(np, nr, p, af_res, &m, *nit, *kpiv, print_rec, print_rech, cv, &ss, NULL, NULL);
    memcpy(par, p, *npar * sizeof(double));
    if (*kfc) *c = p[*npar];
    *ndf = nr - np;
    *s = ss / *ndf;
    for (int i = 0; i < np; i++) {
        sd[i] = *itc < 0 ? 0.0 : sqrt(*s * cv[i * np + i]);
        for (int j = 0; j < np; j++) cm[*sorder == 2 ? i * *ldcm + j : j * *ldcm + i] = *itc < 0 ? 0.0 : *s * cv[i * np + j];
    }
    arima_t ra;
    double cd[320];
    arima_run(x, N, mr, par, *c, 0, NULL, NULL, &ra);
    arima_diff_poly(mr, cd);
    st_from(mr, par, *c, cd, x, N, ra.res, st);
    *nst = st_len(mr);
    for (int t = 0; t < N; t++) res[t] = t >= ra.dd ? ra.res[t - ra.dd] : 0.0;
    free(ra.res); free(p); free(cv);
    if (*itc < 0) { *itc = 0; ERR0(8, 99989); }
    if (arima_isf(mr, par, isf)) ERR0(10, 99987);
    *ifail = 0;
}

/* ---------- G13AG / G13AH: state set update and forecasts ---------- */

/* Checks shared by G13AG and G13AH; returns nonzero after setting the error. */
static int st_check(const int *mr, int npar, int nst, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (arima_mr_bad(mr)) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, NULL); return 1; }
    if (npar != arima_npar(mr)) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", npar); return 1; }
    if (nst != st_len(mr)) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d", nst); return 1; }
    return 0;
}

/* anexr: the one-step forecast of each new value anx before it enters the state set st. */
void G13AGFT(int *iemode, double *st, int *nst, const int *mr, const double *par, int *npar, double *c,
             const double *anx, int *nuv, double *anexr, double *wa, int *nwa, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int need = st_len(mr) + 1;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    if (st_check(mr, *npar, *nst, errbuf, ifail, errbuf_len)) return;
    if (*nuv <= 0) ERR(3, 99996, "%d", *nuv);
    if (*nwa < need) ERR(4, 99995, "%d", need);
    double cd[320];
    arima_diff_poly(mr, cd);
    for (int i = 0; i < *nuv; i++) anexr[i] = st_step(mr, par, *c, cd, st, anx[i], 1);
    *ifail = 0;
}

/* nfv forecasts from the state set st, with standard errors from the residual mean square rms. */
void G13AHFT(int *iemode, const double *st, int *nst, const int *mr, const double *par, int *npar, double *c,
             double *rms, int *nfv, double *fva, double *fsd, double *wa, int *nwa, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int need = 2 * st_len(mr) + 1;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    if (st_check(mr, *npar, *nst, errbuf, ifail, errbuf_len)) return;
    if (*nfv <= 0) ERR(3, 99996, "%d", *nfv);
    if (*nwa < need) ERR(4, 99995, "%d", need);
    if (*rms < 0) ERR(5, 99994, "%g", *rms);
    st_forecast(mr, par, *c, st, *rms, *nfv, fva, fsd);
    *ifail = 0;
}

/* ---------- G13AJ: state set and forecasts of a given model ---------- */

/* The model (c the mean of the differenced series, estimated or not as kfc says) on x: rms the root mean
   square of the conditional residuals, the state set (nstx values), nfv forecasts and their standard
   errors, isf the admissibility of each parameter type. The hidden length is a plain int. */
void G13AJFT(int *mode, const int *mr, const double *par, int *npar, double *c, int *kfc, const double *x, int *n,
             double *rms, double *st, int *nst, int *nstx, int *nfv, double *fva, double *fsd, int *nforc, int *isf,
             double *w, int *nw, char *errbuf, int *ifail, int errbuf_len)
{
    int need = 2 * *n + 1;
    *rms = 0; *nstx = 0;
    if (*mode == 1) { w[0] = need; *ifail = 0; return; }
    if (*kfc != 0 && *kfc != 1) ERR(1, 99997, "%d", *kfc);
    if (arima_mr_bad(mr)) ERR0(1, 99998);
    if (*npar != arima_npar(mr)) ERR(1, 99999, "%d", *npar);
    int nr = arima_nres(mr, *n);
    if (nr - *npar - *kfc <= 0) ERR0(2, 99996);
    if (*nw < need) ERR(3, 99995, "%d", need);
    *nstx = st_len(mr);
    if (*nst < *nstx) ERR(4, 99994, "%d", *nstx);
    if (*nforc < imax(1, *nfv)) ERR(7, 99991, "%d %d", *nforc, *nfv);
    double cc = *c, cd[320];
    arima_t ra;
    arima_run(x, *n, mr, par, cc, 0, NULL, NULL, &ra);
    arima_diff_poly(mr, cd);
    st_from(mr, par, cc, cd, x, *n, ra.res, st);
    *rms = sqrt(ra.rms);
    st_forecast(mr, par, cc, st, ra.rms, *nfv, fva, fsd);
    free(ra.res);
    if (arima_isf(mr, par, isf)) ERR0(6, 99992);
    *ifail = 0;
}

/* ---------- G13AS: residual diagnostics ---------- */

/* Coefficients c[1..m] of sign B^lag / f(B^L), f = 1 - sum g_i B^(i L) of degree o in B^L. */
static void inv_series(const double *g, int o, int L, int lag, double sign, int m, double *c)
{
    for (int k = 0; k <= m; k++) {
        double v = k == lag ? sign : 0.0;
        for (int i = 1; i <= o && i * L <= k; i++) v += g[i - 1] * c[k - i * L];
        c[k] = v;
    }
}

/* v: n residuals of the model mr, par. r: their autocorrelations at lags 1..m; rcm: the correlation
   matrix of r from the asymptotic covariance (I - X (X'X)^-1 X') / n, X(k, j) the weight of a_{t-k} in
   the derivative of a_t with respect to parameter j; chi: the portmanteau statistic
   n (n + 2) sum r_k^2 / (n - k) on idf = m - npar degrees of freedom, siglev its upper tail. ishow != 0
   prints r and chi. */
void G13ASFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *iemode, int *n, const double *v,
             const int *mr, int *m, const double *par, int *npar, int *ishow, int *nadv, double *r, double *rcm,
             int *ldrcm, double *chi, int *idf, double *siglev, int *iw, int *liw, double *work, int *lwork,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int p = mr[0], q = mr[2], P = mr[3], Q = mr[5], s = mr[6], M = *m, N = *n, np = *npar;
    int niw = np > 0 ? np : 1, nwk = (M + 1) * (np + 1) + np * np;
    if (*iemode == 1) { iw[0] = niw; work[0] = nwk; *ifail = 0; return; }
    *chi = 0; *idf = 0; *siglev = 0;
    if (p < 0) ERR(1, 99999, "%d", p);
    if (q < 0) ERR(1, 99998, "%d", q);
    if (P < 0) ERR(1, 99997, "%d", P);
    if (Q < 0) ERR(1, 99996, "%d", Q);
    if (s < 0) ERR(1, 99995, "%d", s);
    if (s == 0 && P + Q > 0) ERR(1, 99994, "%d %d", P, Q);
    if (np == 0 || np != p + q + P + Q) ERR(1, 99993, "%d", np);
    if (M <= np) ERR(1, 99992, "%d %d", M, np);
    if (M >= N) ERR(1, 99991, "%d %d", M, N);
    if (*ldrcm < M) ERR(1, 99990, "%d %d", *ldrcm, M);
    if (*liw < niw) ERR(1, 99989, "%d", niw);
    if (*lwork < nwk) ERR(1, 99988, "%d", nwk);
    int ord[4] = {p, q, P, Q}, code[4] = {99986, 99985, 99984, 99983};
    for (int k = 0, o = 0; k < 4; o += ord[k], k++) if (max_root(1, ord[k], par + o) >= 1.0) ERR0(2, code[k]);
    double mean = 0, c0 = 0;
    for (int t = 0; t < N; t++) mean += v[t] / N;
    for (int t = 0; t < N; t++) c0 += (v[t] - mean) * (v[t] - mean);
    if (!(c0 > 1e-13 * N * (1 + mean * mean))) ERR0(3, 99976);
    double *X = work, *A = work + (size_t)(M + 1) * np, sum = 0;
    for (int k = 1; k <= M; k++) {
        double ck = 0;
        for (int t = k; t < N; t++) ck += (v[t] - mean) * (v[t - k] - mean);
        r[k - 1] = ck / c0;
        sum += r[k - 1] * r[k - 1] / (N - k);
    }
    *chi = N * (N + 2.0) * sum;
    *idf = M - np;
    *siglev = gsl_cdf_chisq_Q(*chi, *idf);
    /* X column j over k = 0..M: AR terms -B^i / phi(B), MA terms B^j / theta(B), seasonal alike in B^s */
    for (int k = 0, j = 0; k < 4; k++)
        for (int i = 1; i <= ord[k]; i++, j++) {
            int L = k < 2 ? 1 : s, o = (k == 0 ? 0 : k == 1 ? p : k == 2 ? p + q : p + q + P);
            inv_series(par + o, ord[k], L, i * L, k % 2 ? 1.0 : -1.0, M, X + (size_t)j * (M + 1));
        }
    for (int a = 0; a < np; a++)
        for (int b = 0; b < np; b++) {
            double t = 0;
            for (int k = 1; k <= M; k++) t += X[a * (M + 1) + k] * X[b * (M + 1) + k];
            A[b * np + a] = t;
        }
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'U', np, A, np) != 0 || LAPACKE_dpotri(LAPACK_COL_MAJOR, 'U', np, A, np) != 0)
        ERR0(5, 99975);
    for (int a = 0; a < np; a++) for (int b = 0; b < a; b++) A[b * np + a] = A[a * np + b];
    /* covariance (times n) in rcm first, then scaled to correlations */
    for (int k = 1; k <= M; k++)
        for (int l = 1; l <= M; l++) {
            double t = k == l;
            for (int a = 0; a < np; a++) for (int b = 0; b < np; b++) t -= X[a * (M + 1) + k] * A[b * np + a] * X[b * (M + 1) + l];
            rcm[(l - 1) * *ldrcm + k - 1] = t;
        }
    for (int k = 0; k < M; k++) if (!(rcm[k * *ldrcm + k] > 1e-12)) ERR0(6, 99974);
    for (int k = 0; k < M; k++) work[k] = sqrt(rcm[k * *ldrcm + k]);
    for (int k = 0; k < M; k++) for (int l = 0; l < M; l++) rcm[l * *ldrcm + k] /= work[k] * work[l];
    if (*ishow) {
        char line[120];
        for (int k = 0; k < M; k++) {
            snprintf(line, sizeof line, " Lag %4d   residual autocorrelation %10.5f", k + 1, r[k]);
            stub_print(print_rec, print_rech, line);
        }
        snprintf(line, sizeof line, " Portmanteau statistic %12.4f on %d degrees of freedom, significance %8.4f", *chi, *idf, *siglev);
        stub_print(print_rec, print_rech, line);
    }
    *ifail = 0;
}
