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
#include <gsl/gsl_sf_gamma.h>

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

/* Cumulants 1..L of q(y) = y'Ay + a'y + c0 for y ~ N(m, V) (A symmetric, row-major; a may be NULL):
   kappa_1 = tr(AV) + m'Am + a'm + c0, kappa_r = 2^(r-1) (r-1)! tr((AV)^r) + 2^(r-3) r! d'(VA)^(r-2) V d
   with d = 2Am + a (from ln E e^(sq) = -ln|I - 2sAV|/2 + s^2 d'(I - 2sVA)^(-1) V d/2 + s kappa_1-terms). */
static void qf_cum(int n, const double *A, const double *V, const double *m, const double *a, double c0, int L, double *kum)
{
    int i, j, k, r;
    double *S = malloc((3 * (size_t)n * n + 3 * n) * sizeof *S), *P = S + n * n, *T = P + n * n, *d = T + n * n,
           *w = d + n, *z = w + n, f = 1, x;
    for (i = 0; i < n; i++)
        for (j = 0; j < n; j++) { for (x = 0, k = 0; k < n; k++) x += A[i * n + k] * V[k * n + j]; S[i * n + j] = P[i * n + j] = x; }
    for (kum[0] = c0, i = 0; i < n; i++) {
        for (x = 0, k = 0; k < n; k++) x += A[i * n + k] * m[k];
        d[i] = 2 * x + (a ? a[i] : 0);
        kum[0] += S[i * n + i] + m[i] * x + (a ? a[i] * m[i] : 0);
    }
    for (i = 0; i < n; i++) { for (x = 0, k = 0; k < n; k++) x += V[i * n + k] * d[k]; w[i] = x; } /* w = (VA)^(r-2) V d */
    for (r = 2; r <= L; r++) {
        double tr = 0, q = 0;
        for (i = 0; i < n; i++)
            for (j = 0; j < n; j++) { for (x = 0, k = 0; k < n; k++) x += P[i * n + k] * S[k * n + j]; T[i * n + j] = x; }
        memcpy(P, T, (size_t)n * n * sizeof *P);
        for (i = 0; i < n; i++) { tr += P[i * n + i]; q += d[i] * w[i]; }
        f *= r - 1;
        kum[r - 1] = ldexp(f, r - 1) * tr + ldexp(f * r, r - 3) * q;
        for (i = 0; i < n; i++) { for (x = 0, k = 0; k < n; k++) x += A[i * n + k] * w[k]; z[i] = x; }
        for (i = 0; i < n; i++) { for (x = 0, k = 0; k < n; k++) x += V[i * n + k] * z[k]; w[i] = x; }
    }
    free(S);
}

/* Moments about zero 1..L from cumulants: m_r = sum_i C(r-1, i) kappa_(i+1) m_(r-1-i). */
static void cum2mom(int L, const double *kum, double *mom)
{
    for (int r = 1; r <= L; r++) {
        double s = 0, bin = 1;
        for (int i = 0; i < r; i++) { s += bin * kum[i] * (r - 1 - i ? mom[r - 2 - i] : 1); bin = bin * (r - 1 - i) / (i + 1); }
        mom[r - 1] = s;
    }
}

/* Cumulants (rkum) and moments (rmom: about the mean for mom = M or Y, about zero for N or Z) of orders
   1..l of Q = x'Ax for x ~ N(mu, sigma) (the wrapper's checks; its text describes k-statistics of a
   sample): mean N takes mu = 0, P or A takes mu = emu (A symmetrised). */
void G01NAFT(int *sorder, char *mom, char *mean, int *n, double *a, int *lda, double *emu, double *sigma, int *ldsig,
             int *l, double *rkum, double *rmom, double *wk, char *errbuf, int *ifail, int64_t mom_len, int64_t mean_len,
             int64_t errbuf_len)
{
    int N = *n, L = *l, so = *sorder, i, j;
    char mo = mom_len > 0 ? toupper(*mom) : ' ', me = mean_len > 0 ? toupper(*mean) : ' ';
#define EL(x, ld, i, j) x[so == 2 ? (i) * (ld) + (j) : (j) * (ld) + (i)]
    if (N <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (L < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", L); return; }
    if (L > 12) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", L); return; }
    if (mo != 'M' && mo != 'Y' && mo != 'N' && mo != 'Z') { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", mo); return; }
    if (me != 'N' && me != 'P' && me != 'A') { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%c", me); return; }
    if (*lda < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *lda, N); return; }
    if (*ldsig < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldsig, N); return; }
    double *A = malloc((3 * (size_t)N * N + N) * sizeof *A), *C = A + N * N, *T = C + N * N, *mu = T + N * N;
    for (i = 0; i < N; i++) {
        mu[i] = me != 'N' ? emu[i] : 0;
        for (j = 0; j < N; j++) { A[i * N + j] = (EL(a, *lda, i, j) + EL(a, *lda, j, i)) / 2; T[i * N + j] = C[i * N + j] = EL(sigma, *ldsig, i, j); }
    }
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', N, T, N) != 0) { free(A); stub_err(errbuf, errbuf_len, ifail, 2, 99992, NULL); return; }
    qf_cum(N, A, C, mu, NULL, 0, L, rkum);
    double k1 = rkum[0];
    rkum[0] = mo == 'M' || mo == 'Y' ? 0 : k1; /* about the mean: the same sums with kappa_1 = 0 */
    cum2mom(L, rkum, rmom);
    rkum[0] = k1;
    free(A);
    *ifail = 0;
#undef EL
}

/* Moments E[R^k], k = l1..l2, of the ratio R = N(x) / x'Bx for x ~ N(mu, sigma) (mean N: mu = 0, M: emu):
   dncase Q: N = x'Ax; D: A and B taken as diagonal; L: N = x'Ax + ela'x + c (c the single value the
   wrapper passes). With sigma = LL', w = L^-1 x ~ N(L^-1 mu, I) and L'BL = Q diag(lam) Q',
   E[R^k] = (1/(k-1)!) int_0^inf t^(k-1) E[N^k e^(-t x'Bx)] dt, and E[N^k e^(-t x'Bx)] =
   prod (1 + 2 t lam)^(-1/2) exp(-sum m_j^2 t lam_j/(1 + 2 t lam_j)) E[N^k] under the tilted Normal
   (variances 1/(1 + 2 t lam), means m/(1 + 2 t lam) in the eigenvector coordinates), whose moments come
   from qf_cum. With rank(B) = r < n the moments exist for k < r/2 (lmax). Relative accuracy eps (0: 1e-8). */
/* out = L' M L (n by n, row-major). */
static void congr(int n, const double *L, const double *M, double *out)
{
    for (int i = 0; i < n; i++)
        for (int j = 0; j < n; j++) {
            double x = 0;
            for (int p = 0; p < n; p++) for (int q = 0; q < n; q++) x += L[p * n + i] * M[p * n + q] * L[q * n + j];
            out[i * n + j] = x;
        }
}

typedef struct { int n, k; const double *A, *a, *lam, *m; double c0; double *V, *mt, *kum, *mom; } nbpar;
static double nb_f(double t, void *v)
{
    nbpar *p = v;
    int n = p->n, j;
    double lg = 0;
    memset(p->V, 0, (size_t)n * n * sizeof *p->V);
    for (j = 0; j < n; j++) {
        double q = 1 + 2 * t * p->lam[j];
        p->V[j * n + j] = 1 / q; p->mt[j] = p->m[j] / q;
        lg += -0.5 * log(q) - p->m[j] * p->m[j] * t * p->lam[j] / q;
    }
    qf_cum(n, p->A, p->V, p->mt, p->a, p->c0, p->k, p->kum);
    cum2mom(p->k, p->kum, p->mom);
    return exp(lg + (p->k - 1) * log(t) - gsl_sf_lnfact(p->k - 1)) * p->mom[p->k - 1];
}

void G01NBFT(int *sorder, char *dncase, char *mean, int *n, double *a, int *lda, double *b, int *ldb, double *c, int *ldc,
             double *ela, double *emu, double *sigma, int *ldsig, int *l1, int *l2, int *lmax, double *rmom,
             double *abserr, double *eps, double *wk, char *errbuf, int *ifail, int64_t dncase_len, int64_t mean_len,
             int64_t errbuf_len)
{
    int N = *n, so = *sorder, i, j, k, L1 = *l1, L2 = *l2;
    char dc = dncase_len > 0 ? toupper(*dncase) : ' ', me = mean_len > 0 ? toupper(*mean) : ' ';
#define EL(x, ld, i, j) x[so == 2 ? (i) * (ld) + (j) : (j) * (ld) + (i)]
    *lmax = 0; *abserr = 0;
    if (N <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (dc != 'Q' && dc != 'D' && dc != 'L') { stub_err(errbuf, errbuf_len, ifail, 1, 99990, "%c", dc); return; }
    if (me != 'N' && me != 'M') { stub_err(errbuf, errbuf_len, ifail, 1, 99989, "%c", me); return; }
    if (L1 < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d", L1); return; }
    if (L2 < L1) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", L1, L2); return; }
    if (L2 > 12) { stub_err(errbuf, errbuf_len, ifail, 1, 99991, "%d", L2); return; }
    if (*eps != 0 && *eps < DBL_EPSILON) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g", *eps); return; }
    if (*lda < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *lda, N); return; }
    if (*ldb < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *ldb, N); return; }
    if (dc == 'Q' && *ldc < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *ldc, N); return; }
    if (*ldsig < N) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *ldsig, N); return; }
    size_t nn = (size_t)N * N;
    double *A = calloc(6 * nn + 8 * N + 13 * 2, sizeof *A), *B = A + nn, *Lc = B + nn, *T = Lc + nn, *A2 = T + nn,
           *V = A2 + nn, *lam = V + nn, *mu = lam + N, *m2 = mu + N, *a2 = m2 + N, *mt = a2 + N, *al = mt + N,
           *kum = al + N, *mom = kum + 13, *v1 = mom + 13, *v2 = v1 + N;
    for (i = 0; i < N; i++) {
        mu[i] = me == 'M' ? emu[i] : 0;
        al[i] = dc == 'L' ? ela[i] : 0;
        for (j = 0; j < N; j++) {
            int off = dc == 'D' && i != j;
            A[i * N + j] = off ? 0 : (EL(a, *lda, i, j) + EL(a, *lda, j, i)) / 2;
            B[i * N + j] = off ? 0 : (EL(b, *ldb, i, j) + EL(b, *ldb, j, i)) / 2;
            Lc[i * N + j] = j <= i ? EL(sigma, *ldsig, i, j) : 0;
        }
    }
    memcpy(T, B, nn * sizeof *T);
    if (LAPACKE_dsyev(LAPACK_ROW_MAJOR, 'N', 'U', N, T, N, lam) != 0) { stub_err(errbuf, errbuf_len, ifail, 5, 99988, NULL); goto out; }
    if (lam[0] < -1e-12 * fabs(lam[N - 1]) || lam[N - 1] <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99987, NULL); goto out; }
    if (LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', N, Lc, N) != 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99986, NULL); goto out; }
    for (i = 0; i < N; i++) for (j = i + 1; j < N; j++) Lc[i * N + j] = 0;
    /* T = L'BL, A2 = L'AL, a2 = L'al, m2 = L^-1 mu; then the eigenvectors Q of T rotate all three. */
    congr(N, Lc, B, T); congr(N, Lc, A, A2);
    for (i = 0; i < N; i++) { double x = 0; for (j = 0; j < N; j++) x += Lc[j * N + i] * al[j]; a2[i] = x; }
    for (i = 0; i < N; i++) { double x = mu[i]; for (j = 0; j < i; j++) x -= Lc[i * N + j] * m2[j]; m2[i] = x / Lc[i * N + i]; }
    if (LAPACKE_dsyev(LAPACK_ROW_MAJOR, 'V', 'U', N, T, N, lam) != 0) { stub_err(errbuf, errbuf_len, ifail, 5, 99988, NULL); goto out; }
    if (lam[0] < -1e-12 * fabs(lam[N - 1]) || lam[N - 1] <= 0) { stub_err(errbuf, errbuf_len, ifail, 4, 99985, NULL); goto out; }
    int rank = 0;
    for (i = 0; i < N; i++) { if (lam[i] <= 1e-12 * lam[N - 1]) lam[i] = 0; else rank++; }
    congr(N, T, A2, B);
    for (i = 0; i < N; i++) { v1[i] = v2[i] = 0; for (j = 0; j < N; j++) { v1[i] += T[j * N + i] * a2[j]; v2[i] += T[j * N + i] * m2[j]; } }
    int top = rank == N && dc != 'L' ? L2 : (rank + 1) / 2 - 1; /* a bounded ratio, else E (x'Bx)^-k < inf for k < rank/2 */
    *lmax = top < L2 ? top : L2;
    if (*lmax < L1) { stub_err(errbuf, errbuf_len, ifail, 3, 99983, "%d %d", *lmax, L1); goto out; }
    nbpar par = { N, 0, B, v1, lam, v2, dc == 'L' ? c[0] : 0, V, mt, kum, mom };
    gsl_function F = { nb_f, &par };
    gsl_integration_workspace *w = gsl_integration_workspace_alloc(1000);
    int bad = 0;
    gsl_set_error_handler_off();
    for (k = L1; k <= *lmax; k++) {
        double r, e;
        par.k = k;
        bad |= gsl_integration_qagiu(&F, 0, 0, *eps > 0 ? *eps : 1e-8, 1000, w, &r, &e) != 0;
        rmom[k - L1] = r;
        *abserr = fmax(*abserr, e);
    }
    gsl_integration_workspace_free(w);
    *ifail = 0;
    if (*lmax < L2) stub_err(errbuf, errbuf_len, ifail, 6, 99982, "%d %d", *lmax, L2);
    else if (bad) stub_err(errbuf, errbuf_len, ifail, 7, 99984, NULL);
out:
    free(A);
#undef EL
}
