/* Stand-in for the native library's G01 multivariate Normal probabilities and quadratic-form distributions. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_errno.h>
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
