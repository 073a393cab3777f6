/* Stand-in for the native library's G13 transfer-function routines (G13BA..G13BG). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)
#define ERR0(iv, code) do { stub_err(errbuf, errbuf_len, ifail, iv, code, NULL); return; } while (0)

/* stubs/g13.c */
int seasonal_poly(int o, const double *c, int O, const double *C, int s, double *out);
double max_root(int k, int p, const double *par);
typedef struct { int nw, pa, qa, dd; double rms, *res; } arima_t;
void arima_run(const double *x, int n, const int *mr, const double *par, double c, int nf, double *fc, double *psi,
               arima_t *r);
/* stubs/g13a.c */
int arima_mr_bad(const int *mr);
int arima_npar(const int *mr);
int arima_diff_poly(const int *mr, double *cd);
int arima_nls_fit(int np, int nr, double *x, int (*res)(const double *, double *, void *), void *d, int nit,
                  int kpiv, print_rec_t pr, print_rech_t prh, double *cov, double *ss, const double *zsp, int *conv);

/* nb values before y (n values) forecast backwards: the model mr, par (constant c) fitted to the
   reversed series, whose forecasts are the backforecasts; ext gets nb + n values. */
static void backcast(const double *y, int n, const int *mr, const double *par, double c, int nb, double *ext)
{
    double *yr = malloc((n + nb + 1) * sizeof(double)), *psi = malloc((nb + 1) * sizeof(double));
    for (int t = 0; t < n; t++) yr[t] = y[n - 1 - t];
    arima_t r;
    arima_run(yr, n, mr, par, c, nb, yr + n, psi, &r);
    for (int t = 0; t < n + nb; t++) ext[t] = yr[n + nb - 1 - t];
    free(r.res); free(yr); free(psi);
}

/* ---------- G13BA: filtering by an ARIMA model ---------- */

/* b = the residuals a_t of y under the filtering model mr[0..6] (par first, constant cy): the
   ny - d - D s - p - P s determinate ones, or, with nmr = 14, all ny of them once y is extended
   backwards by p + P s + d + D s backforecasts from the ARIMA model mr[7..13] (the rest of par, its
   constant the mean of the differenced y). The hidden length is a plain int. */
void G13BAFT(int *mode, const double *y, int *ny, const int *mr, int *nmr, const double *par, int *npar, double *cy,
             double *w, int *nw, double *b, int *nb, char *errbuf, int *ifail, int errbuf_len)
{
    int N = *ny, two = *nmr == 14, need = 2 * N + 2 * (mr[0] + mr[1] + (mr[3] + mr[4]) * mr[6]) + 1;
    if (*mode == 1) { w[0] = need; *ifail = 0; return; }
    if (*nmr != 7 && *nmr != 14) ERR(1, 99999, "%d", *nmr);
    if (!two && arima_mr_bad(mr)) ERR0(2, 99998);
    if (two && arima_mr_bad(mr)) ERR0(7, 99993);
    if (two && arima_mr_bad(mr + 7)) ERR0(8, 99992);
    int np1 = arima_npar(mr);
    if (*npar != np1 + (two ? arima_npar(mr + 7) : 0)) ERR(3, 99997, "%d", *npar);
    int K = mr[0] + mr[1] + (mr[3] + mr[4]) * mr[6], nout = two ? N : N - K;
    if (N <= K) ERR(4, 99996, "%d", N);
    if (*nw < need) ERR(5, 99995, "%d", need);
    if (*nb < nout) ERR(6, 99994, "%d", nout);
    double *ext = malloc((N + K) * sizeof(double));
    if (two) {
        double cd[320], m = 0;
        int dd = arima_diff_poly(mr + 7, cd);
        for (int t = dd; t < N; t++) {
            double v = 0;
            for (int i = 0; i <= dd; i++) v += cd[i] * y[t - i];
            m += v / (N - dd);
        }
        backcast(y, N, mr + 7, par + np1, dd < N ? m : 0.0, K, ext);
    } else memcpy(ext, y, N * sizeof(double));
    arima_t r;
    arima_run(ext, N + (two ? K : 0), mr, par, *cy, 0, NULL, NULL, &r);
    for (int i = 0; i < nout; i++) b[i] = r.res[r.pa + i];
    free(r.res); free(ext);
    *ifail = 0;
}

/* ---------- transfer functions ---------- */

/* z_t = sum_{j<=p} delta_j z_{t-j} + w_0 x_{t-b} - sum_{j<=q} w_j x_{t-b-j} over t = 0..n-1, x and z
   zero before time 0; om = w_0..w_q, delta_1..delta_p. */
static void tf_filter(const double *x, int n, int b, int q, int p, const double *om, double *z)
{
    const double *de = om + 1 + q;
    for (int t = 0; t < n; t++) {
        double v = 0;
        for (int j = 1; j <= p; j++) if (t - j >= 0) v += de[j - 1] * z[t - j];
        for (int j = 0; j <= q; j++) if (t - b - j >= 0) v += (j ? -om[j] : om[0]) * x[t - b - j];
        z[t] = v;
    }
}

/* ---------- G13BB: filtering by a transfer function ---------- */

/* b = the transfer function (mr = delay b, q, p; par = w_0..w_q, delta_1..delta_p) applied to y, with y
   zero before its start (nmr = 3) or, with nmr = 10, extended backwards by b + q + 20 p backforecasts
   from the ARIMA model mr[3..9] (the rest of par, constant cy). The hidden length is a 64-bit int. */
void G13BBFT(int *iemode, const double *y, int *ny, const int *mr, int *nmr, const double *par, int *npar,
             double *cy, double *wa, int *iwa, double *b, int *nb, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *ny, ten = *nmr == 10, K = ten ? mr[0] + mr[1] + 20 * mr[2] : 0, need = 2 * (N + K) + 1;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    if (*nmr != 3 && *nmr != 10) ERR(1, 99999, "%d", *nmr);
    for (int i = 0; i < *nmr; i++) if (mr[i] < 0) ERR(1, 99998, "%d %d", i + 1, mr[i]);
    if (ten && mr[9] == 1) ERR0(1, 99997);
    if (ten && mr[9] == 0 && mr[6] + mr[7] + mr[8] != 0) ERR(1, 99996, "%d %d %d", mr[6], mr[7], mr[8]);
    if (ten && mr[9] != 0 && mr[6] + mr[7] + mr[8] == 0) ERR(1, 99995, "%d %d %d", mr[6], mr[7], mr[8]);
    int nt = 1 + mr[1] + mr[2];
    if (mr[2] > 60 || (ten && arima_mr_bad(mr + 3))) ERR0(2, 99989);
    if (*npar != nt + (ten ? arima_npar(mr + 3) : 0)) ERR(1, 99994, "%d", *npar);
    if (*iwa < need) ERR(1, 99992, "%d", need);
    if (*nb < N) ERR(1, 99991, "%d", N);
    if (N <= mr[0] + mr[1] || (ten && N <= mr[3] + mr[4] + (mr[6] + mr[7]) * mr[9])) ERR0(3, 99993);
    if (max_root(1, mr[2], par + 1 + mr[1]) >= 1.0) ERR0(2, 99989);
    double *ext = malloc((N + K) * sizeof(double)), *z = malloc((N + K) * sizeof(double));
    if (ten) backcast(y, N, mr + 3, par + nt, *cy, K, ext);
    else memcpy(ext, y, N * sizeof(double));
    tf_filter(ext, N + K, mr[0], mr[1], mr[2], par, z);
    memcpy(b, z + K, N * sizeof(double));
    free(ext); free(z);
    *ifail = 0;
}

/* ---------- G13BC: cross-correlations ---------- */

/* r0 and r[l-1]: the correlation of x_t and y_{t+l}, l = 0..nl (sums over the overlap divided by n);
   s = sd(y) / sd(x), the scale that turns them into impulse response weights; stat = nxy sum_{l<=nl} r_l^2. */
void G13BCFT(const double *x, const double *y, int *nxy, int *nl, double *s, double *r0, double *r, double *stat,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *nxy, L = *nl;
    *s = *r0 = *stat = 0;
    if (N <= 1) ERR(31, 31, "%d", N);
    if (L < 1) ERR(41, 41, "%d", L);
    if (L >= N) ERR(32, 32, "%d %d", L, N);
    double mx = 0, my = 0, vx = 0, vy = 0;
    for (int t = 0; t < N; t++) { mx += x[t] / N; my += y[t] / N; }
    for (int t = 0; t < N; t++) { vx += (x[t] - mx) * (x[t] - mx); vy += (y[t] - my) * (y[t] - my); }
    if (!(vx > 1e-26 * N * mx * mx)) ERR0(11, 11);
    if (!(vy > 1e-26 * N * my * my)) ERR0(21, 21);
    for (int l = 0; l <= L; l++) {
        double c = 0;
        for (int t = 0; t + l < N; t++) c += (x[t] - mx) * (y[t + l] - my);
        c /= sqrt(vx * vy);
        if (l) r[l - 1] = c; else *r0 = c;
        *stat += N * c * c;
    }
    *s = sqrt(vy / vx);
    *ifail = 0;
}

/* ---------- G13BD: preliminary transfer function estimates ---------- */

/* From the impulse response v_k = s r_k (r_0 = r0), nna = delay b, q, p: delta from
   v_j = sum delta_i v_{j-i}, j = b+q+1..b+q+p, then w_0 = v_b, w_k = sum delta_i v_{b+k-i} - v_{b+k}.
   wds = w_0..w_q, delta_1..delta_p; isf[0] 1 when the delta equations solved (-1 singular, 0 no
   delta), isf[1] 1 when the delta operator is stable (-1 not, 0 no delta). */
void G13BDFT(int *iemode, double *r0, const double *r, int *nl, const int *nna, double *s, int *nwds, double *wa,
             int *iwa, double *wds, int *isf, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int b = nna[0], q = nna[1], p = nna[2], need = p * p + 1;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    for (int i = 0; i < 3; i++) if (nna[i] < 0) ERR(1, 99999, "%d %d", i + 1, nna[i]);
    if (*nl < (b + q + p > 1 ? b + q + p : 1)) ERR(1, 99998, "%d %d %d %d", *nl, b, q, p);
    if (!(fabs(*r0) < 1.0)) ERR(1, 99997, "%g", *r0);
    for (int i = 0; i < *nl; i++) if (!(fabs(r[i]) < 1.0)) ERR(1, 99996, "%d %g", i + 1, r[i]);
    if (*s <= 0) ERR(1, 99995, "%g", *s);
    if (*nwds != q + p + 1) ERR(1, 99994, "%d %d %d", *nwds, q, p);
    if (*iwa < need) ERR(1, 99993, "%d", need);
#define V(k) ((k) < 0 ? 0.0 : (k) == 0 ? *s * *r0 : *s * r[(k) - 1])
    double *de = wds + 1 + q;
    isf[0] = isf[1] = 0;
    if (p > 0) {
        int piv[64];
        for (int j = 0; j < p; j++) {
            de[j] = V(b + q + 1 + j);
            for (int i = 0; i < p; i++) wa[i * p + j] = V(b + q + j - i);
        }
        isf[0] = LAPACKE_dgesv(LAPACK_COL_MAJOR, p, 1, wa, p, piv, de, p) == 0 ? 1 : -1;
        if (isf[0] < 0) for (int j = 0; j < p; j++) de[j] = 0;
        isf[1] = max_root(1, p, de) < 1.0 ? 1 : -1;
    }
    wds[0] = V(b);
    for (int k = 1; k <= q; k++) {
        double v = -V(b + k);
        for (int i = 1; i <= p; i++) v += de[i - 1] * V(b + k - i);
        wds[k] = v;
    }
#undef V
    *ifail = 0;
}

/* ---------- G13BE / G13BG: multi-input transfer function models ---------- */

/* Output y (last of nser series, column i at xxy + i*ld) = sum of the inputs' transfer function
   components z_i (mt column i: delay b, q, p, type 1..3) + ARIMA noise n (orders mr). para = phi, theta,
   Phi, Theta, c (the mean of the differenced noise), then per input w_0..w_q, delta_1..delta_p. */
typedef struct {
    const int *mr, *mt;
    int ni, n, ld, nnp, kfc, np, nr;
    const double *xxy;
    double *para, *z, *nz;
} tf_t;

/* Components into m->z, the noise into m->nz, its conditional residuals into r. */
static void tf_run(tf_t *m, const double *para, arima_t *r)
{
    int N = m->n;
    for (int t = 0; t < N; t++) m->nz[t] = m->xxy[m->ni * m->ld + t];
    for (int i = 0, o = m->nnp + 1; i < m->ni; o += 1 + m->mt[i * 4 + 1] + m->mt[i * 4 + 2], i++) {
        double *zi = m->z + (size_t)i * N;
        tf_filter(m->xxy + i * m->ld, N, m->mt[i * 4], m->mt[i * 4 + 1], m->mt[i * 4 + 2], para + o, zi);
        for (int t = 0; t < N; t++) m->nz[t] -= zi[t];
    }
    arima_run(m->nz, N, m->mr, para, para[m->nnp], 0, NULL, NULL, r);
}

/* The estimated parameters x: para without c when kfc = 0. */
static void tf_para(tf_t *m, const double *x)
{
    for (int j = 0, k = 0; j < m->np; j++) if (j != m->nnp || m->kfc) m->para[j] = x[k++];
}

static int tf_res(const double *x, double *f, void *d)
{
    tf_t *m = d;
    arima_t r;
    tf_para(m, x);
    tf_run(m, m->para, &r);
    for (int t = r.pa; t < r.nw; t++) f[t - r.pa] = r.res[t];
    free(r.res);
    return 0;
}

/* Checks of mr, mt and npara shared by G13BE and G13BG; returns the code (0 fine), item and value. */
static int tf_check(const int *mr, int nser, const int *mt, int npara, int *item, int *val)
{
    if (arima_mr_bad(mr)) return 1;
    int need = arima_npar(mr) + 1;
    for (int i = 0; i < nser - 1; i++) {
        const int *c = mt + i * 4;
        if (c[3] < 1 || c[3] > 3) { *item = i + 1; *val = c[3]; return 2; }
        if (c[0] < 0 || c[1] < 0 || c[2] < 0 || c[2] > 60) return 1;
        need += 1 + c[1] + c[2];
    }
    return npara != need ? 3 : 0;
}

static int tf_nst(const int *mr, int ni, const int *mt)
{
    int n = mr[0] + mr[1] + mr[2] + (mr[3] + mr[4] + mr[5]) * mr[6];
    for (int i = 0; i < ni; i++) n += mt[i * 4] + mt[i * 4 + 1] + mt[i * 4 + 2];
    return n;
}

/* Fits para by least squares on the noise residuals (c too when kfc = 1; else c stays fixed), from the values
   given, at most nit iterations, progress printed every kpriv iterations; zsp (kzsp = 1) sets the
   search (see arima_nls_fit). s = residual sum of squares, ndf = residuals less estimated parameters,
   d = s (kef 1), the concentrated -2 log-likelihood n log(s/n) (kef 2) or s / ndf (kef 3); sd, cm the
   standard deviations and correlations of the estimates; res the residuals at the times of the series
   (zero before the first); sttf the state set as G13BJ and G13BG read it (nsttf values); kzef != 0
   replaces the inputs in xxy with their components and the output with the noise. */
void G13BEFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *iemode, const int *mr, int *nser,
             const int *mt, double *para, int *npara, int *kfc, int *nxxy, double *xxy, int *ldxxy, int *kef, int *nit,
             int *kzsp, const double *zsp, int *itc, double *sd, double *cm, int *ldcm, double *s, double *d, int *ndf,
             int *kzef, double *res, double *sttf, int *isttf, int *nsttf, double *wa, int *iwa, int *mwa, int *imwa,
             int *kpriv, int *nout, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *nxxy, ns = *nser, ni = ns - 1, np = *npara, nwa = N * (ns + 2) + np * np, nmwa = ns + 1, item = 0, val = 0;
    if (*iemode == 1) { wa[0] = nwa; mwa[0] = nmwa; *ifail = 0; return; }
    *itc = 0; *s = *d = 0; *ndf = 0; *nsttf = 0;
    if (*kfc != 0 && *kfc != 1) ERR(1, 99999, "%d", *kfc);
    if (*kef < 1 || *kef > 3) ERR(1, 99996, "%d", *kef);
    if (*nit < 0) ERR(1, 99995, "%d", *nit);
    if (ns < 1) ERR(1, 99994, "%d", ns);
    if (*ldxxy < N) ERR(1, 89998, "%d %d", *ldxxy, N);
    if (*ldcm < np) ERR(1, 99997, "%d %d", *ldcm, np);
    int code = tf_check(mr, ns, mt, np, &item, &val), nnp = arima_npar(mr), ne = np - 1 + *kfc;
    if (code == 1) ERR0(2, 99998);
    if (code == 2) ERR(2, 99992, "%d %d", item, val);
    if (code == 3) ERR(2, 99991, "%d %d", np, *kfc);
    if (ns == 1 && ne == 0) ERR0(1, 99993);
    int nr = N - mr[1] - mr[4] * mr[6] - mr[0] - mr[3] * mr[6];
    if (nr - ne <= 0) ERR(2, 99986, "%d", nr - ne);
    if (*kzsp == 1) {
        if (!(zsp[0] > 0)) ERR(4, 99990, "%g", zsp[0]);
        if (!(zsp[1] > 1)) ERR(4, 99989, "%g", zsp[1]);
        if (!(zsp[2] >= 1)) ERR(4, 99988, "%g", zsp[2]);
        if (!(zsp[3] >= 0 && zsp[3] < 1)) ERR(4, 99987, "%g", zsp[3]);
    }
    if (*iwa < nwa) ERR(6, 99982, "%d", nwa);
    if (*imwa < nmwa) ERR(7, 99984, "%d", nmwa);
    for (int i = 0, o = nnp + 1; i < ni; o += 1 + mt[i * 4 + 1] + mt[i * 4 + 2], i++)
        if (max_root(1, mt[i * 4 + 2], para + o + 1 + mt[i * 4 + 1]) >= 1.0) ERR0(3, 99983);
    tf_t m = {mr, mt, ni, N, *ldxxy, nnp, *kfc, np, nr, xxy, para, calloc((size_t)N * (ni + 1), sizeof(double)),
              malloc(N * sizeof(double))};
    double *x = malloc(np * sizeof(double)), *cv = malloc((size_t)np * np * sizeof(double)), ss;
    for (int j = 0, k = 0; j < np; j++) if (j != nnp || *kfc) x[k++] = para[j];
    int conv = 1;
    *itc = arima_nls_fit(ne, nr, x, tf_res, &m, *nit, *kpriv, print_rec, print_rech, cv, &ss, *kzsp == 1 ? zsp : NULL,
                         &conv);
    tf_para(&m, x);
    arima_t r;
    tf_run(&m, para, &r);
    *s = ss; *ndf = nr - ne;
    *d = *kef == 1 ? ss : *kef == 2 ? nr * log(ss / nr) : ss / *ndf;
    for (int j = 0; j < np * np; j++) cm[(j / np) * *ldcm + j % np] = 0.0;
    for (int j = 0, a = 0; j < np; j++) {
        sd[j] = 0;
        if (j == nnp && !*kfc) continue;
        for (int l = 0, b = 0; l < np; l++) {
            if (l == nnp && !*kfc) continue;
            if (*itc >= 0) cm[l * *ldcm + j] = cv[a * ne + b] / sqrt(cv[a * ne + a] * cv[b * ne + b]);
            b++;
        }
        if (*itc >= 0) sd[j] = sqrt(ss / *ndf * cv[a * ne + a]);
        a++;
    }
    for (int t = 0; t < N; t++) res[t] = t >= r.dd ? r.res[t - r.dd] : 0.0;
    int nst = tf_nst(mr, ni, mt);
    *nsttf = nst;
    if (*isttf >= nst) {
        int o = 0;
        for (int j = r.pa + r.dd; j > 0; j--) sttf[o++] = N - j >= 0 ? m.nz[N - j] : 0.0;
        for (int j = r.qa; j > 0; j--) sttf[o++] = r.nw - j >= 0 ? r.res[r.nw - j] : 0.0;
        for (int i = 0; i < ni; i++) {
            for (int j = mt[i * 4] + mt[i * 4 + 1]; j > 0; j--) sttf[o++] = N - j >= 0 ? xxy[i * *ldxxy + N - j] : 0.0;
            for (int j = mt[i * 4 + 2]; j > 0; j--) sttf[o++] = N - j >= 0 ? m.z[(size_t)i * N + N - j] : 0.0;
        }
    }
    if (*kzef)
        for (int t = 0; t < N; t++) {
            for (int i = 0; i < ni; i++) xxy[i * *ldxxy + t] = m.z[(size_t)i * N + t];
            xxy[ni * *ldxxy + t] = m.nz[t];
        }
    free(r.res); free(m.z); free(m.nz); free(x); free(cv);
    int bad = 0;
    for (int i = 0, o = nnp + 1; i < ni; o += 1 + mt[i * 4 + 1] + mt[i * 4 + 2], i++)
        if (max_root(1, mt[i * 4 + 2], para + o + 1 + mt[i * 4 + 1]) >= 1.0) bad = 1;
    if (bad) ERR0(3, 99983);
    double poly[320], co[320];
    int pa = seasonal_poly(mr[0], para, mr[3], para + mr[0] + mr[2], mr[6], poly);
    for (int i = 1; i <= pa; i++) co[i - 1] = -poly[i];
    if (max_root(1, pa, co) >= 1.0) bad = 1;
    int qa = seasonal_poly(mr[2], para + mr[0], mr[5], para + mr[0] + mr[2] + mr[3], mr[6], poly);
    for (int i = 1; i <= qa; i++) co[i - 1] = -poly[i];
    if (bad || max_root(1, qa, co) >= 1.0) ERR0(10, 99979);
    if (*itc < 0) { *itc = 0; ERR0(9, 99980); }
    if (!conv && *nit > 0) {
        if (*isttf < nst) ERR(13, 99976, "%d", *nit);
        ERR(12, 99977, "%d", *nit);
    }
    if (*isttf < nst) ERR0(11, 99978);
    *ifail = 0;
}

/* Updates the state set sttf (as G13BE leaves it) with nnv new values of every series (xxyn column i
   at xxyn + i*ld): res gets the new residuals; kzef != 0 replaces the new values with the components
   and the noise. The constant of the noise is para's c. */
void G13BGFT(int *sorder, int *iemode, double *sttf, int *nsttf, const int *mr, int *nser, const int *mt,
             const double *para, int *npara, int *nnv, double *xxyn, int *ldxxyn, int *kzef, double *res, double *wa,
             int *iwa, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int ns = *nser, ni = ns - 1, need = 4 * tf_nst(mr, ni > 0 ? ni : 0, mt) + 700, item = 0, val = 0;
    if (*iemode == 1) { wa[0] = need; *ifail = 0; return; }
    int code = tf_check(mr, ns, mt, *npara, &item, &val);
    if (code == 1) ERR0(5, 99989);
    if (code == 2) ERR(5, 99999, "%d %d", item, val);
    if (*nsttf != tf_nst(mr, ni, mt)) ERR(1, 99998, "%d", *nsttf);
    if (code == 3) ERR(2, 99997, "%d", *npara);
    if (*ldxxyn < *nnv) ERR(3, 99996, "%d %d", *ldxxyn, *nnv);
    if (*iwa < need) ERR(4, 99995, "%d", need);
    double car[320], cma[320], cd[320], *u = wa;
    int nnp = arima_npar(mr), pa = seasonal_poly(mr[0], para, mr[3], para + mr[0] + mr[2], mr[6], car);
    int qa = seasonal_poly(mr[2], para + mr[0], mr[5], para + mr[0] + mr[2] + mr[3], mr[6], cma);
    int dd = arima_diff_poly(mr, cd), LD = *ldxxyn;
    double c = para[nnp], *nh = sttf, *ah = sttf + pa + dd;
    for (int t = 0; t < *nnv; t++) {
        double *h = ah + qa, nv = xxyn[ni * LD + t];
        for (int i = 0, o = nnp + 1; i < ni; o += 1 + mt[i * 4 + 1] + mt[i * 4 + 2], i++) {
            int b = mt[i * 4], q = mt[i * 4 + 1], p = mt[i * 4 + 2];
            const double *om = para + o, *de = om + 1 + q;
            double *xh = h, *zh = h + b + q, xn = xxyn[i * LD + t], z = 0;
            for (int j = 1; j <= p; j++) z += de[j - 1] * zh[p - j];
            for (int j = 0; j <= q; j++) {
                int k = b + j;
                z += (j ? -om[j] : om[0]) * (k == 0 ? xn : xh[b + q - k]);
            }
            if (b + q) { memmove(xh, xh + 1, (b + q - 1) * sizeof(double)); xh[b + q - 1] = xn; }
            if (p) { memmove(zh, zh + 1, (p - 1) * sizeof(double)); zh[p - 1] = z; }
            nv -= z;
            if (*kzef) xxyn[i * LD + t] = z;
            h += b + q + p;
        }
        /* u at lags 0..pa from the noise history and the new value, then the residual */
        for (int k = 0; k <= pa; k++) {
            double v = -c;
            for (int i = 0; i <= dd; i++) v += cd[i] * (k + i == 0 ? nv : nh[pa + dd - k - i]);
            u[k] = v;
        }
        double a = 0;
        for (int k = 0; k <= pa; k++) a += car[k] * u[k];
        for (int j = 1; j <= qa; j++) a -= cma[j] * ah[qa - j];
        if (pa + dd) { memmove(nh, nh + 1, (pa + dd - 1) * sizeof(double)); nh[pa + dd - 1] = nv; }
        if (qa) { memmove(ah, ah + 1, (qa - 1) * sizeof(double)); ah[qa - 1] = a; }
        res[t] = a;
        if (*kzef) xxyn[ni * LD + t] = nv;
    }
    *ifail = 0;
}
