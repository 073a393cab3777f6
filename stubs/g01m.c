/* Stand-in for the native library's G01 multivariate Normal probabilities and quadratic-form distributions. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_integration.h>
#include <gsl/gsl_rng.h>

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return 0; } while (0)

struct bvn { double x, y; };
static double bvn_f(double t, void *v)
{
    struct bvn *b = v;
    double c = cos(t);
    return c <= 0 ? 0 : exp(-(b->x * b->x - 2 * b->x * b->y * sin(t) + b->y * b->y) / (2 * c * c));
}

/* P(X <= x, Y <= y) for standard bivariate Normal X, Y with correlation rho (|rho| <= 1), by Plackett's
   identity dP/drho = pdf(x, y; rho) integrated over r = sin t from 0 to rho. */
static double bvn_lower(double x, double y, double rho)
{
    double px = gsl_cdf_ugaussian_P(x), py = gsl_cdf_ugaussian_P(y);
    if (px == 0 || py == 0) return 0;
    if (px == 1 || py == 1) return px * py;
    if (rho >= 1) return fmin(px, py);
    if (rho <= -1) return fmax(0, px + py - 1);
    struct bvn b = { x, y };
    gsl_function F = { bvn_f, &b };
    gsl_integration_workspace *w = gsl_integration_workspace_alloc(200);
    double r, e;
    gsl_set_error_handler_off();
    gsl_integration_qag(&F, 0, asin(rho), 1e-15, 1e-12, 200, GSL_INTEG_GAUSS41, w, &r, &e);
    gsl_integration_workspace_free(w);
    r = px * py + r / (2 * M_PI);
    return r < 0 ? 0 : r > 1 ? 1 : r;
}

/* Bivariate Normal lower-tail probability, -1 <= rho <= 1. */
double G01HAFT(double *x, double *y, double *rho, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*rho < -1) ERR(1, 99999, "%g", *rho);
    if (*rho > 1) ERR(1, 89999, "%g", *rho);
    *ifail = 0;
    return bvn_lower(*x, *y, *rho);
}

static const char *ordinal(int i) { return i % 100 / 10 == 1 || i % 10 > 3 || i % 10 == 0 ? "th" : i % 10 == 1 ? "st" : i % 10 == 2 ? "nd" : "rd"; }

/* P(a <= X <= b) for X ~ N(xmu, sig), n <= 10: tail L takes a = -inf, U takes b = +inf, C both limits.
   iemode (the wrapper's jinf) = 1 only asks for the workspace length 4n (into wk[0]). n = 1 and 2 are
   exact; n >= 3 integrates Genz's separation of variables over the Cholesky factor by randomized
   quasi-Monte Carlo (12 shifted Richtmyer lattices, doubled until 3 standard errors <= tol). */
double G01HBFT(int *sorder, int *iemode, char *tail, int *n, double *a, double *b, double *xmu, double *sig,
               int *ldsig, double *tol, double *wk, int *lwk, char *errbuf, int *ifail, int64_t tail_len,
               int64_t errbuf_len)
{
    int N = *n, ld = *ldsig, i, j, k;
    char t = tail_len > 0 && *tail ? *tail : ' ';
    if (*iemode == 1) { wk[0] = N > 0 ? 4 * N : 1; *ifail = 0; return 0; }
    if (N < 1 || N > 10) ERR(1, 99992, "%d", N);
    if (t == ' ' || !strchr("LUC", t)) ERR(1, 99994, "%c", t);
    if (ld < N) ERR(1, 99998, "%d %d", ld, N);
    if (*tol <= 0) ERR(1, 99997, "%g", *tol);
    if (*lwk < 4 * N) ERR(1, 99991, "%d", *lwk);
    if (t == 'C')
        for (i = 0; i < N; i++) if (b[i] <= a[i]) ERR(2, 99993, "%d %s", i + 1, ordinal(i + 1));
    if (*tol < 100 * DBL_EPSILON) ERR(5, 99990, "%g", *tol);
    double L[100] = { 0 }, lo[10], hi[10];
    for (i = 0; i < N; i++) {
        lo[i] = t == 'L' ? -INFINITY : a[i] - xmu[i];
        hi[i] = t == 'U' ? INFINITY : b[i] - xmu[i];
        for (j = 0; j <= i; j++) L[j * N + i] = sig[*sorder == 2 ? i * ld + j : j * ld + i];
    }
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', N, L, N) != 0) ERR(3, 99996, NULL);
    *ifail = 0;
    if (N == 1) return gsl_cdf_ugaussian_P(hi[0] / L[0]) - gsl_cdf_ugaussian_P(lo[0] / L[0]);
    if (N == 2) {
        double s0 = sqrt(sig[0]), s1 = sqrt(sig[ld + 1]), r = sig[*sorder == 2 ? 1 : ld] / (s0 * s1);
        double u[2] = { hi[0] / s0, hi[1] / s1 }, l[2] = { lo[0] / s0, lo[1] / s1 };
        return bvn_lower(u[0], u[1], r) - bvn_lower(l[0], u[1], r) - bvn_lower(u[0], l[1], r) + bvn_lower(l[0], l[1], r);
    }
    static const double primes[9] = { 2, 3, 5, 7, 11, 13, 17, 19, 23 };
    gsl_rng *rng = gsl_rng_alloc(gsl_rng_mt19937);
    double est = 0, err = INFINITY, y[10];
    for (int np = 100; np <= 1 << 20 && !(3 * err <= *tol); np *= 2) {
        double sum = 0, sum2 = 0, sh[9];
        for (int m = 0; m < 12; m++) {
            for (j = 0; j < N - 1; j++) sh[j] = gsl_rng_uniform(rng);
            double mean = 0;
            for (k = 1; k <= np; k++) {
                double f = 1, d, e;
                for (i = 0; i < N; i++) {
                    double s = 0;
                    for (j = 0; j < i; j++) s += L[j * N + i] * y[j];
                    d = gsl_cdf_ugaussian_P((lo[i] - s) / L[i * N + i]);
                    e = gsl_cdf_ugaussian_P((hi[i] - s) / L[i * N + i]);
                    f *= e - d;
                    if (i < N - 1) {
                        double w = fmod(k * sqrt(primes[i]) + sh[i], 1);
                        w = fabs(2 * w - 1); /* baker's transform */
                        double q = d + w * (e - d);
                        y[i] = gsl_cdf_ugaussian_Pinv(q < 1e-300 ? 1e-300 : q > 1 - 1e-16 ? 1 - 1e-16 : q);
                    }
                }
                mean += f;
            }
            mean /= np;
            sum += mean; sum2 += mean * mean;
        }
        est = sum / 12;
        err = sqrt(fmax(0, sum2 / 12 - est * est) / 11);
    }
    gsl_rng_free(rng);
    if (3 * err > *tol) stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%g", est > 0 ? 3 * err / est : 3 * err);
    return est;
}

/* ---- Quadratic forms in Normal variables ---- */

/* Upper tail P(Q > c) and density at c of Q = sum a_j chi2(mult_j, rlamda_j), a_j > 0, as the mixture
   sum_k e_k beta chi2(M + 2k), beta = min a_j, M = sum mult_j: with g_j = 1 - beta/a_j, the generating
   function sum e_k z^k = prod (beta/a_j)^(m_j/2) e^(-lam_j/2) (1 - g_j z)^(-m_j/2)
   exp(lam_j (1 - g_j) z / (2 (1 - g_j z))) gives e_k = (1/k) sum_(r=1..k) h_r e_(k-r) with
   h_r = sum_j (m_j g_j^r + r lam_j (1 - g_j) g_j^(r-1)) / 2. Terms are added (at most maxit, kept in
   wrk) until the weight left, 1 - sum e_k, is below tol. */
void G01JCFT(double *a, int *mult, double *rlamda, int *n, double *c, double *p, double *pdf, double *tol, int *maxit,
             double *wrk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, j, k, r, M = 0;
    double beta = INFINITY, e0 = 0;
    *p = *pdf = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (*c < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g", *c); return; }
    if (*maxit < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d", *maxit); return; }
    for (j = 0; j < N; j++) {
        if (a[j] <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d %g", j + 1, a[j]); return; }
        if (mult[j] < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%d %d", j + 1, mult[j]); return; }
        if (rlamda[j] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, "%d %g", j + 1, rlamda[j]); return; }
        beta = fmin(beta, a[j]); M += mult[j];
    }
    for (j = 0; j < N; j++) e0 += mult[j] * log(beta / a[j]) / 2 - rlamda[j] / 2;
    double *e = wrk, *h = wrk + *maxit, sum = 0, x = *c / beta;
    *ifail = 0;
    for (k = 0; k < *maxit; k++) {
        if (k == 0) e[0] = exp(e0);
        else {
            h[k] = 0;
            for (j = 0; j < N; j++) {
                double g = 1 - beta / a[j];
                h[k] += (mult[j] * pow(g, k) + k * rlamda[j] * (1 - g) * pow(g, k - 1)) / 2;
            }
            for (e[k] = 0, r = 1; r <= k; r++) e[k] += h[r] * e[k - r];
            e[k] /= k;
        }
        sum += e[k];
        *p += e[k] * gsl_cdf_chisq_Q(x, M + 2 * k);
        *pdf += e[k] * gsl_ran_chisq_pdf(x, M + 2 * k) / beta;
        if (1 - sum < *tol) break;
    }
    if (k == *maxit) stub_err(errbuf, errbuf_len, ifail, 4, 99994, "%d", *maxit);
    if (*p > 1) { *p = 1; stub_err(errbuf, errbuf_len, ifail, 5, 99993, NULL); }
}

static double kprime(int n, const double *b, double s)
{
    double r = 0;
    for (int j = 0; j < n; j++) r += b[j] / (1 - 2 * b[j] * s);
    return r;
}

/* Upper tail P(Q > c) of Q = sum_j (rlam_j - d) u_j^2, u_j independent standard Normal: method S by the
   Lugannani-Rice saddlepoint approximation, E by the Edgeworth expansion with the third and fourth
   cumulants (kappa_r = 2^(r-1) (r-1)! sum b_j^r, b_j = rlam_j - d). */
void G01JDFT(char *method, int *n, double *rlam, double *d, double *c, double *prob, double *work, char *errbuf,
             int *ifail, int64_t method_len, int64_t errbuf_len)
{
    int N = *n, j, same = 1;
    char m = method_len > 0 && *method ? *method : ' ';
    double *b = work, k[5] = { 0 }, bmin = INFINITY, bmax = -INFINITY;
    *prob = 0;
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (m != 'S' && m != 'E') { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", m); return; }
    if (*d < 0 || (m != 'S' && *d == 0)) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g", *d); return; }
    for (j = 0; j < N; j++) {
        b[j] = rlam[j] - *d;
        same &= b[j] == 0;
        bmin = fmin(bmin, b[j]); bmax = fmax(bmax, b[j]);
        for (int r = 1, f = 1; r <= 4; f *= r, r++) k[r] += ldexp(f, r - 1) * pow(b[j], r);
    }
    if (same) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, NULL); return; }
    *ifail = 0;
    double x = *c, P;
    if (m == 'E') {
        double z = (x - k[1]) / sqrt(k[2]), g1 = k[3] / pow(k[2], 1.5), g2 = k[4] / (k[2] * k[2]), z2 = z * z;
        double corr = g1 / 6 * (z2 - 1) + g2 / 24 * z * (z2 - 3) + g1 * g1 / 72 * z * (z2 * z2 - 10 * z2 + 15);
        P = gsl_cdf_ugaussian_Q(z) + gsl_ran_ugaussian_pdf(z) * corr;
    } else {
        /* K(s) = -1/2 sum ln(1 - 2 b s); K'(s) = x has its root between the poles 1/(2 bmin) < s < 1/(2 bmax). */
        double lo = bmin < 0 ? 1 / (2 * bmin) : -1, hi = bmax > 0 ? 1 / (2 * bmax) : 1, s = 0;
        if (bmin >= 0 && x <= 0) { *prob = 1; return; }
        if (bmax <= 0 && x >= 0) { *prob = 0; return; }
        if (fabs(x - k[1]) <= 1e-12 * sqrt(k[2])) P = 0.5 - k[3] / (6 * sqrt(2 * M_PI) * pow(k[2], 1.5));
        else {
            while (bmin >= 0 && kprime(N, b, lo) > x) lo *= 2;
            while (bmax <= 0 && kprime(N, b, hi) < x) hi *= 2;
            for (int it = 0; it < 200 && hi - lo > 1e-15 * fabs(s); it++) {
                s = (lo + hi) / 2;
                if (kprime(N, b, s) > x) hi = s; else lo = s;
            }
            double K = 0, K2 = 0;
            for (j = 0; j < N; j++) { double q = 1 - 2 * b[j] * s; K -= log(q) / 2; K2 += 2 * b[j] * b[j] / (q * q); }
            double w = (s > 0 ? 1 : -1) * sqrt(2 * (s * x - K)), v = s * sqrt(K2);
            P = gsl_cdf_ugaussian_Q(w) + gsl_ran_ugaussian_pdf(w) * (1 / v - 1 / w);
        }
    }
    *prob = P < 0 ? 0 : P > 1 ? 1 : P;
}

/* Cumulants (rkum) and, for mom = M, moments about zero (rmom) of orders 1..l of Q = x'Ax for
   x ~ N(mu, sigma) (the wrapper's checks; its text describes k-statistics of a sample): mean Z takes
   mu = 0, M takes mu = emu. With S = A sigma (A symmetrised), kappa_r = 2^(r-1) (r-1)! (tr S^r +
   r mu' S^(r-1) A mu); moments follow by m_r = sum_i C(r-1, i) kappa_(i+1) m_(r-1-i). */
void G01NAFT(int *sorder, char *mom, char *mean, int *n, double *a, int *lda, double *emu, double *sigma, int *ldsig,
             int *l, double *rkum, double *rmom, double *wk, char *errbuf, int *ifail, int64_t mom_len, int64_t mean_len,
             int64_t errbuf_len)
{
    int N = *n, L = *l, so = *sorder, i, j, k, r;
    char mo = mom_len > 0 ? toupper(*mom) : ' ', me = mean_len > 0 ? toupper(*mean) : ' ';
#define EL(x, ld, i, j) x[so == 2 ? (i) * (ld) + (j) : (j) * (ld) + (i)]
    if (N <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (L < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", L); return; }
    if (L > 12) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", L); return; }
    if (mo != 'C' && mo != 'M') { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", mo); return; }
    if (me != 'Z' && me != 'M') { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%c", me); return; }
    if (*lda < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *lda, N); return; }
    if (*ldsig < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldsig, N); return; }
    double *A = malloc(5 * (size_t)N * N * sizeof *A), *S = A + N * N, *P = S + N * N, *T = P + N * N, *C = T + N * N;
    for (i = 0; i < N; i++)
        for (j = 0; j < N; j++) { A[i * N + j] = (EL(a, *lda, i, j) + EL(a, *lda, j, i)) / 2; C[i * N + j] = EL(sigma, *ldsig, i, j); }
    memcpy(T, C, (size_t)N * N * sizeof *T);
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', N, T, N) != 0) { free(A); stub_err(errbuf, errbuf_len, ifail, 2, 99992, NULL); return; }
    for (i = 0; i < N; i++) /* S = A sigma */
        for (j = 0; j < N; j++) { double s = 0; for (k = 0; k < N; k++) s += A[i * N + k] * C[k * N + j]; S[i * N + j] = P[i * N + j] = s; }
    double *y = malloc(2 * N * sizeof *y), *z = y + N; /* y = S^(r-1) A mu */
    for (i = 0; i < N; i++) { double s = 0; for (k = 0; k < N; k++) s += A[i * N + k] * (me == 'M' ? emu[k] : 0); y[i] = s; }
    double fact = 1;
    for (r = 1; r <= L; r++) {
        double tr = 0, q = 0;
        for (i = 0; i < N; i++) { tr += P[i * N + i]; q += (me == 'M' ? emu[i] : 0) * y[i]; }
        rkum[r - 1] = ldexp(fact, r - 1) * (tr + r * q);
        fact *= r;
        for (i = 0; i < N; i++) { double s = 0; for (k = 0; k < N; k++) s += S[i * N + k] * y[k]; z[i] = s; }
        memcpy(y, z, N * sizeof *y);
        for (i = 0; i < N; i++)
            for (j = 0; j < N; j++) { double s = 0; for (k = 0; k < N; k++) s += P[i * N + k] * S[k * N + j]; T[i * N + j] = s; }
        memcpy(P, T, (size_t)N * N * sizeof *P);
    }
    if (mo == 'M')
        for (r = 1; r <= L; r++) {
            double s = 0, bin = 1;
            for (i = 0; i < r; i++) { s += bin * rkum[i] * (r - 1 - i ? rmom[r - 2 - i] : 1); bin = bin * (r - 1 - i) / (i + 1); }
            rmom[r - 1] = s;
        }
    free(A); free(y);
    *ifail = 0;
#undef EL
}
