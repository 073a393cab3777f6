/* Stand-in for the native library's G01 distribution functions: central probabilities and deviates (GSL), non-central and Studentized range (libRmath), test statistics. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_sf_bessel.h>
#include <gsl/gsl_sf_gamma.h>
#define MATHLIB_STANDALONE
#include <Rmath.h>

double imhof_cdf(int k, const double *a); /* g02.c */

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return 0; } while (0)
#define TAIL(t) (t##_len > 0 && t[0] ? t[0] : ' ')

/* Tail probability from the lower P and upper Q: L lower, U upper, C two-tailed 2 min(P,Q), S central
   1 - 2 min(P,Q); 0 if t is not in ok. */
static int tailp(char t, const char *ok, double P, double Q, double *r)
{
    if (t == ' ' || !strchr(ok, t)) return 0;
    double m = fmin(P, Q);
    *r = t == 'L' ? P : t == 'U' ? Q : t == 'C' ? 2 * m : 1 - 2 * m;
    return 1;
}

/* The upper-tail probability that a symmetric distribution's deviate for p has under tail t (U, C, S). */
static double symu(char t, double p) { return t == 'U' ? p : t == 'C' ? p / 2 : (1 - p) / 2; }

/* Student t probability at t with df >= 1 degrees of freedom (tail L, U, C). */
double G01EBFT(const char *tail, double *t, double *df, char *errbuf, int *ifail, int64_t tail_len, int64_t errbuf_len)
{
    char c = TAIL(tail);
    double r;
    if (!strchr("LUC", c) || c == ' ') ERR(1, 99998, "%c", c);
    if (*df < 1) ERR(2, 99999, "%g", *df);
    tailp(c, "LUC", gsl_cdf_tdist_P(*t, *df), gsl_cdf_tdist_Q(*t, *df), &r);
    *ifail = 0;
    return r;
}

/* Chi-square probability at x >= 0 with df > 0 (tail L, U, C = 2 min(P, Q)). */
double G01ECFT(const char *tail, double *x, double *df, char *errbuf, int *ifail, int64_t tail_len, int64_t errbuf_len)
{
    char c = TAIL(tail);
    double r;
    if (!strchr("LUC", c) || c == ' ') ERR(1, 99997, "%c", c);
    if (*x < 0) ERR(2, 99999, "%g", *x);
    if (*df <= 0) ERR(3, 99998, "%g", *df);
    tailp(c, "LUC", gsl_cdf_chisq_P(*x, *df), gsl_cdf_chisq_Q(*x, *df), &r);
    *ifail = 0;
    return r;
}

/* F probability at f >= 0 with df1, df2 > 0 (tail L or U). */
double G01EDFT(const char *tail, double *f, double *df1, double *df2, char *errbuf, int *ifail, int64_t tail_len,
               int64_t errbuf_len)
{
    char c = TAIL(tail);
    double r;
    if (!strchr("LU", c) || c == ' ') ERR(1, 99997, "%c", c);
    if (*f < 0) ERR(2, 99998, "%g", *f);
    if (*df1 <= 0 || *df2 <= 0) ERR(3, 99999, "%g %g", *df1, *df2);
    tailp(c, "LU", gsl_cdf_fdist_P(*f, *df1, *df2), gsl_cdf_fdist_Q(*f, *df1, *df2), &r);
    *ifail = 0;
    return r;
}

/* Beta(a, b) at 0 <= x <= 1 (the wrapper's checks; its text says gamma): lower and upper probabilities
   and the density. */
void G01EEFT(double *x, double *a, double *b, double *p, double *q, double *pdf, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    double X = *x;
    *p = *q = *pdf = 0;
    if (X < 0) { stub_err(errbuf, errbuf_len, ifail, 11, 11, "%g", X); return; }
    if (X > 1) { stub_err(errbuf, errbuf_len, ifail, 12, 12, "%g", X); return; }
    if (*a <= 0) { stub_err(errbuf, errbuf_len, ifail, 21, 21, "%g %g", *a, *b); return; }
    if (*b <= 0) { stub_err(errbuf, errbuf_len, ifail, 31, 31, "%g %g", *a, *b); return; }
    *p = gsl_cdf_beta_P(X, *a, *b);
    *q = gsl_cdf_beta_Q(X, *a, *b);
    *pdf = gsl_ran_beta_pdf(X, *a, *b);
    *ifail = 0;
}

/* Gamma probability at g >= 0, shape a > 0 and scale b > 0 (the wrapper's checks; its text says beta);
   tail L or U. */
double G01EFFT(const char *tail, double *g, double *a, double *b, char *errbuf, int *ifail, int64_t tail_len,
               int64_t errbuf_len)
{
    char c = TAIL(tail);
    double r;
    if (!strchr("LU", c) || c == ' ') ERR(1, 99999, "%c", c);
    if (*g < 0) ERR(2, 99998, "%g", *g);
    if (*a <= 0 || *b <= 0) ERR(3, 99997, "%g %g", *a, *b);
    tailp(c, "LU", gsl_cdf_gamma_P(*g, *a, *b), gsl_cdf_gamma_Q(*g, *a, *b), &r);
    *ifail = 0;
    return r;
}

/* ln Gamma(x) for x > 0 (0 otherwise: the wrapper has no ifail). */
double G01MBFT(double *x) { return *x > 0 ? gsl_sf_lngamma(*x) : 0; }

/* Standard Normal deviate for the probability p of tail L, U, C (two-tailed) or S (central). */
double G01FAFT(const char *tail, double *p, char *errbuf, int *ifail, int64_t tail_len, int64_t errbuf_len)
{
    char c = TAIL(tail);
    double P = *p;
    if (!strchr("LUCS", c) || c == ' ') ERR(1, 99999, "%c", c);
    if (P <= 0) ERR(2, 99998, "%g", P);
    if (P >= 1) ERR(2, 89998, "%g", P);
    *ifail = 0;
    return c == 'L' ? gsl_cdf_ugaussian_Pinv(P) : gsl_cdf_ugaussian_Qinv(symu(c, P));
}

/* Student t deviate (df >= 1) for the probability p of tail L, U, C or S. */
double G01FBFT(const char *tail, double *p, double *df, char *errbuf, int *ifail, int64_t tail_len, int64_t errbuf_len)
{
    char c = TAIL(tail);
    double P = *p;
    if (!strchr("LUCS", c) || c == ' ') ERR(1, 99995, "%c", c);
    if (P <= 0) ERR(2, 99999, "%g", P);
    if (P >= 1) ERR(2, 89999, "%g", P);
    if (*df < 1) ERR(3, 99998, "%g", *df);
    *ifail = 0;
    return c == 'L' ? gsl_cdf_tdist_Pinv(P, *df) : gsl_cdf_tdist_Qinv(symu(c, P), *df);
}

/* Chi-square deviate for the lower-tail probability 0 <= p < 1, df > 0. */
double G01FCFT(double *p, double *df, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*p < 0) ERR(1, 99999, "%g", *p);
    if (*p >= 1) ERR(1, 89999, "%g", *p);
    if (*df <= 0) ERR(2, 99998, "%g", *df);
    *ifail = 0;
    return gsl_cdf_chisq_Pinv(*p, *df);
}

/* F deviate for the probability 0 <= p < 1 (lower tail: the range the wrapper checks admits p = 0, not
   p = 1), df1, df2 > 0. */
double G01FDFT(double *p, double *df1, double *df2, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*p < 0) ERR(1, 99999, "%g", *p);
    if (*p >= 1) ERR(1, 89999, "%g", *p);
    if (*df1 <= 0 || *df2 <= 0) ERR(2, 99998, "%g %g", *df1, *df2);
    *ifail = 0;
    return gsl_cdf_fdist_Pinv(*p, *df1, *df2);
}

/* Beta(a, b) deviate for the lower-tail probability 0 <= p <= 1, 0 < a, b <= 1e6 (GSL's inverse is
   accurate to the last digits, so any tol is met). */
double G01FEFT(double *p, double *a, double *b, double *tol, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*p < 0) ERR(11, 11, "%g", *p);
    if (*p > 1) ERR(12, 12, "%g", *p);
    if (*a <= 0) ERR(21, 21, "%g %g", *a, *b);
    if (*a > 1e6) ERR(22, 22, "%g %g", *a, *b);
    if (*b <= 0) ERR(31, 31, "%g %g", *a, *b);
    if (*b > 1e6) ERR(32, 32, "%g %g", *a, *b);
    *ifail = 0;
    return gsl_cdf_beta_Pinv(*p, *a, *b);
}

/* Gamma deviate (shape 0 < a <= 1e6, scale b > 0) for the lower-tail probability 0 <= p < 1. */
double G01FFFT(double *p, double *a, double *b, double *tol, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*p < 0) ERR(1, 99999, "%g", *p);
    if (*p >= 1) ERR(1, 89999, "%g", *p);
    if (*a <= 0) ERR(2, 99998, "%g", *a);
    if (*a > 1e6) ERR(2, 99993, "%g", *a);
    if (*b <= 0) ERR(2, 99994, "%g", *b);
    *ifail = 0;
    return gsl_cdf_gamma_Pinv(*p, *a, *b);
}

/* ---- Non-central distributions and the Studentized range (libRmath; its series have their own
   accuracy and iteration limits, so tol and maxit are only checked) ---- */

#define LAMMAX (-2 * log(DBL_MIN))

/* Non-central t: P(T <= t), df >= 1, non-centrality delta. */
double G01GBFT(double *t, double *df, double *delta, double *tol, int *maxit, char *errbuf, int *ifail,
               int64_t errbuf_len)
{
    if (*df < 1) ERR(1, 99999, "%g", *df);
    if (*maxit < 1) ERR(2, 99996, "%d", *maxit);
    *ifail = 0;
    return pnt(*t, *df, *delta, 1, 0);
}

/* Non-central chi-square: P(X <= x), df >= 0, non-centrality rlamda >= 0 (not both 0). */
double G01GCFT(double *x, double *df, double *rlamda, double *tol, int *maxit, char *errbuf, int *ifail,
               int64_t errbuf_len)
{
    if (*df < 0) ERR(1, 99999, "%g", *df);
    if (*rlamda < 0) ERR(1, 99998, "%g", *rlamda);
    if (*x < 0) ERR(1, 99997, "%g", *x);
    if (*df == 0 && *rlamda == 0) ERR(1, 99991, NULL);
    if (*maxit < 1) ERR(1, 99993, "%d", *maxit);
    *ifail = 0;
    return pnchisq(*x, *df, *rlamda, 1, 0);
}

/* Non-central F: P(F <= f), f > 0, 0 < df1 <= 1e6, df2 > 0, 0 <= rlamda <= -2 ln(smallest double). */
double G01GDFT(double *f, double *df1, double *df2, double *rlamda, double *tol, int *maxit, char *errbuf, int *ifail,
               int64_t errbuf_len)
{
    if (*f <= 0) ERR(1, 99998, "%g", *f);
    if (*df1 <= 0) ERR(1, 99999, "%g", *df1);
    if (*df1 > 1e6) ERR(1, 99995, "%g", *df1);
    if (*df2 <= 0) ERR(1, 89999, "%g", *df2);
    if (*rlamda < 0 || *rlamda > LAMMAX) ERR(1, 99997, "%g", *rlamda);
    if (*maxit < 1) ERR(1, 99994, "%d", *maxit);
    *ifail = 0;
    return pnf(*f, *df1, *df2, *rlamda, 1, 0);
}

/* Non-central beta: P(X <= x), 0 <= x <= 1, 0 < a, b <= 1e6, 0 <= rlamda <= -2 ln(smallest double). */
double G01GEFT(double *x, double *a, double *b, double *rlamda, double *tol, int *maxit, char *errbuf, int *ifail,
               int64_t errbuf_len)
{
    if (*x < 0 || *x > 1) ERR(1, 99996, "%g", *x);
    if (*a <= 0 || *a > 1e6) ERR(1, 99998, "%g", *a);
    if (*b <= 0 || *b > 1e6) ERR(1, 89998, "%g", *b);
    if (*rlamda < 0 || *rlamda > LAMMAX) ERR(1, 99997, "%g", *rlamda);
    if (*maxit < 1) ERR(1, 99992, "%d", *maxit);
    *ifail = 0;
    return pnbeta(*x, *a, *b, *rlamda, 1, 0);
}

/* Studentized range: P(Q < q) for ir >= 2 groups and v >= 1 degrees of freedom. */
double G01EMFT(double *q, double *v, int *ir, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*v < 1) ERR(1, 99999, "%g", *v);
    if (*ir < 2) ERR(1, 99998, "%d", *ir);
    if (*q <= 0) ERR(1, 99997, "%g", *q);
    *ifail = 0;
    return ptukey(*q, 1, *ir, *v, 1, 0);
}

/* Studentized range deviate for the lower-tail probability 0 < p < 1. */
double G01FMFT(double *p, double *v, int *ir, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*v < 1) ERR(1, 99999, "%g", *v);
    if (*ir < 2) ERR(1, 99998, "%d", *ir);
    if (*p <= 0 || *p >= 1) ERR(1, 99997, "%g", *p);
    *ifail = 0;
    return qtukey(*p, 1, *ir, *v, 1, 0);
}

/* ---- Distributions of test statistics ---- */

/* Durbin-Watson bound probabilities for d from n residuals of a fit with ip parameters (the arguments and
   codes of G02FCFT): pdl = P(dL <= d), pdu = P(dU <= d), the bounding statistics weighting z_j^2 by the
   eigenvalues 2(1 - cos(pi j/n)), j = 1..n-ip and ip..n-1 (Imhof's integral of g02.c). */
void G01EPFT(int *n, int *ip, double *d, double *pdl, double *pdu, double *work, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, P = *ip, k = N - P, i;
    *pdl = *pdu = 0;
    if (P < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", P); return; }
    if (N <= P) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d %d", N, P); return; }
    if (*d < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%g", *d); return; }
    for (i = 0; i < k; i++) work[i] = 2 * (1 - cos(M_PI * (i + 1) / N)) - *d;
    *pdl = imhof_cdf(k, work);
    for (i = 0; i < k; i++) work[i] = 2 * (1 - cos(M_PI * (i + P) / N)) - *d;
    *pdu = imhof_cdf(k, work);
    *ifail = 0;
}

/* Von Mises distribution function with concentration vk >= 0 on (-pi, pi] (t reduced into it):
   (t + pi)/(2 pi) + sum_j I_j(vk)/I_0(vk) sin(j t)/(j pi). */
double G01ERFT(double *t, double *vk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double k = *vk, x = *t - 2 * M_PI * floor((*t + M_PI) / (2 * M_PI)), r = (x + M_PI) / (2 * M_PI);
    if (k < 0) ERR(1, 99999, "%g", k);
    *ifail = 0;
    if (k == 0) return r;
    int J = 60 + (int)(10 * sqrt(k)), j;
    double *I = malloc((J + 1) * sizeof *I);
    gsl_sf_bessel_In_scaled_array(0, J, k, I);
    for (j = J; j >= 1; j--) r += I[j] / I[0] * sin(j * x) / (j * M_PI);
    free(I);
    return r < 0 ? 0 : r > 1 ? 1 : r;
}

/* Kolmogorov's limit: P(sqrt(n) D >= lam) = 2 sum (-1)^(j-1) exp(-2 j^2 lam^2); -1 if 200 terms do not settle. */
static double kolmogorov_q(double lam)
{
    double s = 0, t;
    for (int j = 1; j <= 200; j++) {
        t = 2 * exp(-2.0 * j * j * lam * lam) * (j % 2 ? 1 : -1);
        s += t;
        if (fabs(t) <= 1e-16 * fabs(s)) return s < 0 ? 0 : s > 1 ? 1 : s;
    }
    return -1;
}

static void matmul(int m, const double *a, const double *b, double *c)
{
    for (int i = 0; i < m; i++)
        for (int j = 0; j < m; j++) {
            double s = 0;
            for (int k = 0; k < m; k++) s += a[i * m + k] * b[k * m + j];
            c[i * m + j] = s;
        }
}

/* Divides a by a power of 2 that brings its largest element near 1, adding the power to *ex. */
static void rescale(int m, double *a, int *ex)
{
    double mx = 0;
    int sc, i;
    for (i = 0; i < m * m; i++) mx = fmax(mx, fabs(a[i]));
    if (mx == 0) return;
    frexp(mx, &sc);
    for (i = 0; i < m * m; i++) a[i] = ldexp(a[i], -sc);
    *ex += sc;
}

/* One-sample Kolmogorov-Smirnov statistic D_n (the wrapper's arguments n >= 1, 0 <= d <= 1): the upper
   tail P(D_n >= d), exactly by Marsaglia, Tsang and Wang's matrix power (2k-1 <= 401, k = floor(n d) + 1),
   else by Kolmogorov's limit with Stephens' correction sqrt(n) + 0.12 + 0.11/sqrt(n). */
double G01EYFT(int *n, double *d, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, i, j, g;
    double D = *d;
    if (N < 1) ERR(1, 99999, "%d", N);
    if (D < 0 || D > 1) ERR(2, 99998, "%g", D);
    *ifail = 0;
    if (D <= 0.5 / N) return 1;
    if (D >= 1) return 0;
    int k = (int)(N * D) + 1, m = 2 * k - 1, ex = 0;
    if (m > 401) { double q = kolmogorov_q(D * (sqrt(N) + 0.12 + 0.11 / sqrt(N))); return q < 0 ? 1 : q; }
    double h = k - N * D, *H = malloc(4 * (size_t)m * m * sizeof *H), *Q = H + m * m, *T = Q + m * m, *R = T + m * m;
    for (i = 0; i < m; i++)
        for (j = 0; j < m; j++) H[i * m + j] = i - j + 1 < 0 ? 0 : 1;
    for (i = 0; i < m; i++) { H[i * m] -= pow(h, i + 1); H[(m - 1) * m + i] -= pow(h, m - i); }
    H[(m - 1) * m] += 2 * h - 1 > 0 ? pow(2 * h - 1, m) : 0;
    for (i = 0; i < m; i++)
        for (j = 0; j < m; j++)
            for (g = 1; g <= i - j + 1; g++) H[i * m + j] /= g;
    int eh = 0; /* Q = H^N by squaring; Q and H are kept scaled by 2^ex and 2^eh */
    for (i = 0; i < m * m; i++) Q[i] = i % (m + 1) == 0;
    for (int e = N; e; e >>= 1) {
        if (e & 1) { matmul(m, Q, H, T); memcpy(Q, T, m * m * sizeof *T); ex += eh; rescale(m, Q, &ex); }
        if (e > 1) { matmul(m, H, H, R); memcpy(H, R, m * m * sizeof *R); eh *= 2; rescale(m, H, &eh); }
    }
    double s = Q[(k - 1) * m + k - 1];
    for (i = 1; i <= N; i++) {
        s = s * i / N;
        int sc;
        frexp(s, &sc);
        if (abs(sc) > 500) { s = ldexp(s, -sc); ex += sc; }
    }
    free(H);
    s = 1 - ldexp(s, ex);
    return s < 0 ? 0 : s > 1 ? 1 : s;
}

/* Two-sample Kolmogorov-Smirnov statistic for sample sizes n1, n2: the upper tail P(D >= d), exactly by
   counting the lattice paths from (0,0) to (n1,n2) that stay within |i/n1 - j/n2| < d (n1 n2 <= 1e7),
   else Smirnov's limit at d sqrt(n1 n2/(n1 + n2)) (200 terms; otherwise 1 with ifail 3). */
double G01EZFT(int *n1, int *n2, double *d, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int A = *n1, B = *n2, i, j;
    double D = *d;
    if (A < 1 || B < 1) ERR(1, 99999, "%d %d", A, B);
    if (D < 0 || D > 1) ERR(2, 99998, "%g", D);
    *ifail = 0;
    if ((double)A * B > 1e7) {
        double q = kolmogorov_q(D * sqrt((double)A * B / (A + B)));
        if (q < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, NULL); return 1; }
        return q;
    }
    /* w[j] after row i: the share of the C(i+j, i) paths to (i, j) that stayed inside. */
    double *w = malloc((B + 1) * sizeof *w), eps = 1e-9;
    for (i = 0; i <= A; i++)
        for (j = 0; j <= B; j++) {
            int in = fabs((double)i / A - (double)j / B) < D - eps;
            if (i == 0 && j == 0) w[0] = in;
            else w[j] = in ? (i ? (double)i / (i + j) * w[j] : 0) + (j ? (double)j / (i + j) * w[j - 1] : 0) : 0;
        }
    double p = 1 - w[B];
    free(w);
    return p < 0 ? 0 : p;
}
