/* Stand-in for the native library's G13 ARIMA, exponential smoothing and grouping routines (G13AD..G13AU). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)
#define ERR0(iv, code) do { stub_err(errbuf, errbuf_len, ifail, iv, code, NULL); return; } while (0)

/* ---------- G13AU: grouped ranges, sums and means ---------- */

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
