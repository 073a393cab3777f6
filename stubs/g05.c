/* Stand-in for the native library's G05 random number routines (base generator, distributions, quasi-random sequences), backed by GSL and LAPACKE. */
/* Exported for stubs/g13.c:  double stub_g05_next(int *state);  one U(0,1) draw from a G05KFFT state, advancing it in place. */
#include "stub.h"
#include <float.h>
#include <limits.h>
#include <math.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>
#include <time.h>
#include <unistd.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_rng.h>
#include <lapacke.h>

/* Every error leaves through here: ifail = code, and the tokens the wrapper parses (fmt NULL: none). */
#define FAIL(c, ...) do { stub_err(errbuf, errbuf_len, ifail, c, c, __VA_ARGS__); return; } while (0)
#define STATE(c) do { if (bad_state(state, *lstate)) FAIL(c, NULL); } while (0)
/* sorder 1: column-major, 2: row-major (the layouts the G05 wrappers pass); element (i, j) of x with leading dimension ld. */
#define AT(x, so, ld, i, j) ((x)[(so) == 1 ? (long)(j) * (ld) + (i) : (long)(i) * (ld) + (j)])

/* ---- Base generator (genid 1): x <- a x mod 2^59, the whole state in the caller's int array:
   [0] length, [1] genid, [2] subid, [3] G05_MAGIC, [4] low and [5] high 32 bits of x (odd),
   [6] low and [7] high 32 bits of the multiplier a (13^13, or a power of it after leap-frog). ---- */
#define G05_MAGIC 0x47303546
#define G05_LSTATE 8
static const uint64_t MCG_A = 302875106592253ULL, MCG_MASK = (1ULL << 59) - 1;
#define W64(st, i) ((uint32_t)(st)[i] | (uint64_t)(uint32_t)(st)[(i) + 1] << 32)
#define SET64(st, i, v) ((st)[i] = (int)(uint32_t)(v), (st)[(i) + 1] = (int)(uint32_t)((v) >> 32))

static double u01(int *st)
{
    uint64_t x = W64(st, 4) * W64(st, 6) & MCG_MASK;
    SET64(st, 4, x);
    return ((double)(x >> 6) + 0.5) * 0x1p-53;   /* strictly inside (0, 1) */
}

/* a^e mod 2^59 */
static uint64_t mcg_pow(uint64_t a, uint64_t e)
{
    uint64_t r = 1;
    for (; e; e >>= 1, a = a * a & MCG_MASK) if (e & 1) r = r * a & MCG_MASK;
    return r;
}

double stub_g05_next(int *state) { return u01(state); }

static int bad_state(const int *st, int lstate)
{
    return !st || lstate < G05_LSTATE || st[0] != lstate || st[1] != 1 || st[3] != G05_MAGIC || !(st[4] & 1) || !(st[6] & 1);
}

static uint64_t mix(uint64_t z)
{
    z += 0x9E3779B97F4A7C15ULL;
    z = (z ^ z >> 30) * 0xBF58476D1CE4E5B9ULL;
    z = (z ^ z >> 27) * 0x94D049BB133111EBULL;
    return z ^ z >> 31;
}

static void seed_state(int *st, int lstate, int genid, int subid, uint64_t h)
{
    uint64_t x = (mix(h) & MCG_MASK) | 1;
    memset(st, 0, (size_t)lstate * sizeof(int));
    st[0] = lstate; st[1] = genid; st[2] = subid; st[3] = G05_MAGIC;
    SET64(st, 4, x);
    SET64(st, 6, MCG_A);
}

/* Length check shared by G05KFFT and G05KGFT: 0 when lstate is usable, else the code to report. */
static int check_lstate(int *lstate, int *ifail)
{
    if (*lstate <= 0) { *lstate = G05_LSTATE; *ifail = -1; return -1; }
    return *lstate < G05_LSTATE;
}

void G05KFFT(int *genid, int *subid, int *seed, int *lseed, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    uint64_t h = 0;
    int any = 0, c;
    if (*genid != 1) FAIL(1, "%d", *genid);
    if (*lseed < 1) FAIL(4, "%d", *lseed);
    for (int i = 0; i < *lseed; i++) {
        if (seed[i] < 0) FAIL(3, NULL);
        any |= seed[i] != 0;
        h = mix(h ^ (uint32_t)seed[i]);
    }
    if (!any) FAIL(3, NULL);
    if ((c = check_lstate(lstate, ifail)) < 0) return;
    if (c) FAIL(6, "%d %d", *lstate, G05_LSTATE);
    seed_state(state, *lstate, *genid, *subid, h);
    *ifail = 0;
}

/* Non-repeatable: seeded from the clock, the process id and where the state lives. */
void G05KGFT(int *genid, int *subid, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    struct timespec ts;
    int c;
    if (*genid != 1) FAIL(1, "%d", *genid);
    if ((c = check_lstate(lstate, ifail)) < 0) return;
    if (c) FAIL(4, "%d %d", *lstate, G05_LSTATE);
    clock_gettime(CLOCK_REALTIME, &ts);
    seed_state(state, *lstate, *genid, *subid, mix((uint64_t)ts.tv_sec * 1000000007ULL ^ (uint64_t)ts.tv_nsec) ^ mix((uint64_t)getpid() ^ (uint64_t)(uintptr_t)state));
    *ifail = 0;
}

/* ---- Stream control. Leap-frog: the k-th of n interleaved streams, x_k, x_{k+n}, ...: multiplier a^n, and x set back
   to a^(k-n) x (a has order dividing 2^57 modulo 2^59). Skip-ahead: x <- a^n x. ---- */
void G05KHFT(int *n, int *k, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 1) FAIL(1, "%d", *n);
    if (*k < 1 || *k > *n) FAIL(2, "%d %d", *k, *n);
    STATE(3);
    uint64_t a = W64(state, 6), x = W64(state, 4) * mcg_pow(a, (1ULL << 57) - (uint64_t)(*n - *k)) & MCG_MASK;
    SET64(state, 4, x);
    SET64(state, 6, mcg_pow(a, (uint64_t)*n));
    *ifail = 0;
}

static void skip_ahead(int *n, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    STATE(2);
    uint64_t x = W64(state, 4) * mcg_pow(W64(state, 6), (uint64_t)*n) & MCG_MASK;
    SET64(state, 4, x);
    *ifail = 0;
}

void G05KJFT(int *n, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len) { skip_ahead(n, state, lstate, errbuf, ifail, errbuf_len); }
void G05KKFT(int *n, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len) { skip_ahead(n, state, lstate, errbuf, ifail, errbuf_len); }

/* ---- A gsl_rng whose draws come from the caller's state array, so that GSL's samplers use it. ---- */
static unsigned long g05_get(void *s) { return (unsigned long)(u01(*(int **)s) * 4294967296.0); }
static double g05_get_double(void *s) { return u01(*(int **)s); }
static void g05_set(void *s, unsigned long seed) { }
static const gsl_rng_type g05_rng_type = { "g05", 0xffffffffUL, 0, sizeof(int *), g05_set, g05_get, g05_get_double };
#define RNG(st) int *rng_st_ = (st); gsl_rng rng_ = { &g05_rng_type, &rng_st_ }; gsl_rng *rng = &rng_

/* ---- Permutations and samples ---- */
void G05NCFT(int *indx, int *n, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 1) FAIL(2, "%d", *n);
    STATE(3);
    RNG(state);
    gsl_ran_shuffle(rng, indx, (size_t)*n, sizeof(int));
    *ifail = 0;
}

/* m of the n values of ipop without replacement, in their order in ipop */
void G05NDFT(int *ipop, int *n, int *isampl, int *m, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 1) FAIL(2, "%d", *n);
    if (*m < 1 || *m > *n) FAIL(4, "%d %d", *m, *n);
    STATE(5);
    RNG(state);
    gsl_ran_choose(rng, isampl, (size_t)*m, ipop, (size_t)*n, sizeof(int));
    *ifail = 0;
}

/* ---- Continuous distributions ---- */
void G05SAFT(int *n, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    STATE(2);
    for (int i = 0; i < *n; i++) x[i] = u01(state);
    *ifail = 0;
}

/* Beta(a, b) */
void G05SBFT(int *n, double *a, double *b, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*a <= 0) FAIL(2, "%.6g", *a);
    if (*b <= 0) FAIL(3, "%.6g", *b);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_beta(rng, *a, *b);
    *ifail = 0;
}

/* Cauchy with median xmed and semi-interquartile range semiqr */
void G05SCFT(int *n, double *xmed, double *semiqr, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*semiqr < 0) FAIL(3, "%.6g", *semiqr);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = *xmed + gsl_ran_cauchy(rng, *semiqr);
    *ifail = 0;
}

/* chi-squared with df degrees of freedom */
void G05SDFT(int *n, int *df, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*df < 1) FAIL(2, "%d", *df);
    STATE(3);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_chisq(rng, *df);
    *ifail = 0;
}

/* Dirichlet(a[0..m-1]): n rows of m values, each row summing to one */
void G05SEFT(int *n, int *m, double *a, int *state, double *x, int *ldx, int *tdx, int *lstate, int *sorder, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*m <= 0) FAIL(2, "%d", *m);
    for (int j = 0; j < *m; j++) if (a[j] <= 0) FAIL(3, NULL);
    if (*sorder == 1 && *ldx < *n) FAIL(6, "%d %d", *ldx, *n);
    if (*sorder == 1 && *tdx < *m) FAIL(7, "%d %d", *tdx, *m);
    if (*sorder != 1 && *tdx < *n) FAIL(71, "%d %d", *tdx, *n);
    STATE(4);
    RNG(state);
    double th[*m];
    for (int i = 0; i < *n; i++) {
        gsl_ran_dirichlet(rng, (size_t)*m, a, th);
        for (int j = 0; j < *m; j++) AT(x, *sorder, *ldx, i, j) = th[j];
    }
    *ifail = 0;
}

/* exponential with mean a */
void G05SFFT(int *n, double *a, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*a <= 0) FAIL(2, "%.6g", *a);
    STATE(3);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_exponential(rng, *a);
    *ifail = 0;
}

/* mixture of nmix exponentials with means a[] and weights wgt[] */
void G05SGFT(int *n, int *nmix, double *a, double *wgt, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double s = 0;
    if (*n < 0) FAIL(1, "%d", *n);
    if (*nmix < 1) FAIL(2, "%d", *nmix);
    for (int j = 0; j < *nmix; j++) if (a[j] <= 0) FAIL(3, "%d %.6g", j + 1, a[j]);
    for (int j = 0; j < *nmix; j++) { if (wgt[j] < 0) FAIL(4, "%d %.6g", j + 1, wgt[j]); s += wgt[j]; }
    if (fabs(s - 1) > 1e-8) FAIL(41, "%.10g", s);
    STATE(5);
    RNG(state);
    for (int i = 0; i < *n; i++) {
        double u = u01(state), c = 0;
        int j = 0;
        while (j < *nmix - 1 && u > (c += wgt[j])) j++;
        x[i] = gsl_ran_exponential(rng, a[j]);
    }
    *ifail = 0;
}

/* F with df1 and df2 degrees of freedom */
void G05SHFT(int *n, int *df1, int *df2, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*df1 < 1) FAIL(2, "%d", *df1);
    if (*df2 < 1) FAIL(3, "%d", *df2);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_fdist(rng, *df1, *df2);
    *ifail = 0;
}

/* gamma with shape a and scale b */
void G05SJFT(int *n, double *a, double *b, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*a <= 0) FAIL(2, "%.6g", *a);
    if (*b <= 0) FAIL(3, "%.6g", *b);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_gamma(rng, *a, *b);
    *ifail = 0;
}

/* Normal(xmu, var) */
void G05SKFT(int *n, double *xmu, double *var, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*var < 0) FAIL(3, "%.6g", *var);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = *xmu + gsl_ran_gaussian(rng, sqrt(*var));
    *ifail = 0;
}

/* logistic with mean a and spread b */
void G05SLFT(int *n, double *a, double *b, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*b < 0) FAIL(3, "%.6g", *b);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = *a + gsl_ran_logistic(rng, *b);
    *ifail = 0;
}

/* lognormal: exp of Normal(xmu, var) */
void G05SMFT(int *n, double *xmu, double *var, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*xmu > log(DBL_MAX)) FAIL(2, "%.6g", *xmu);
    if (*var < 0) FAIL(3, "%.6g", *var);
    STATE(4);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_lognormal(rng, *xmu, sqrt(*var));
    *ifail = 0;
}

/* Student's t with df degrees of freedom */
void G05SNFT(int *n, int *df, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*df < 1) FAIL(2, "%d", *df);
    STATE(3);
    RNG(state);
    for (int i = 0; i < *n; i++) x[i] = gsl_ran_tdist(rng, *df);
    *ifail = 0;
}

/* triangular on [xmin, xmax] with mode xmed, by inversion */
void G05SPFT(int *n, double *xmin, double *xmed, double *xmax, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double a = *xmin, c = *xmed, b = *xmax;
    if (*n < 0) FAIL(1, "%d", *n);
    if (c < a) FAIL(3, "%.6g %.6g", c, a);
    if (b < c) FAIL(4, "%.6g %.6g", b, c);
    STATE(5);
    for (int i = 0; i < *n; i++) {
        double u = u01(state);
        x[i] = u * (b - a) < c - a ? a + sqrt(u * (b - a) * (c - a)) : b - sqrt((1 - u) * (b - a) * (b - c));
    }
    *ifail = 0;
}

/* uniform on [a, b] */
void G05SQFT(int *n, double *a, double *b, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*b < *a) FAIL(3, "%.6g %.6g", *a, *b);
    STATE(4);
    for (int i = 0; i < *n; i++) x[i] = *a + (*b - *a) * u01(state);
    *ifail = 0;
}

/* von Mises on [-pi, pi] with concentration vk (Best and Fisher's rejection method) */
#define VK_MAX 1.0e7
void G05SRFT(int *n, double *vk, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double k = *vk;
    if (*n < 0) FAIL(1, "%d", *n);
    if (k <= 0 || k > VK_MAX) FAIL(2, "%.6g", k);
    STATE(3);
    double tau = 1 + sqrt(1 + 4 * k * k), rho = (tau - sqrt(2 * tau)) / (2 * k), r = (1 + rho * rho) / (2 * rho);
    for (int i = 0; i < *n; i++) {
        double f, u2;
        for (;;) {
            double z = cos(M_PI * u01(state)), c;
            f = (1 + r * z) / (r + z);
            c = k * (r - f);
            u2 = u01(state);
            if (c * (2 - c) > u2 || log(c / u2) + 1 - c >= 0) break;
        }
        x[i] = (u01(state) < 0.5 ? -1 : 1) * acos(f < -1 ? -1 : f > 1 ? 1 : f);
    }
    *ifail = 0;
}

/* Weibull with shape a and scale b: P(X > x) = exp(-x^a / b) */
void G05SSFT(int *n, double *a, double *b, int *state, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*a <= 0) FAIL(2, "%.6g", *a);
    if (*b <= 0) FAIL(3, "%.6g", *b);
    STATE(4);
    for (int i = 0; i < *n; i++) x[i] = pow(-*b * log(u01(state)), 1 / *a);
    *ifail = 0;
}

/* L (m by m, column-major) with c = L L': the eigenvectors of c (lower triangle read) scaled by the square roots of its
   eigenvalues, so that every positive semidefinite c, singular ones too, is accepted. Nonzero when c is not. */
static int psd_factor(int M, const double *c, int so, int ld, double *L)
{
    double w[M], wmax = 0;
    for (int j = 0; j < M; j++)
        for (int i = 0; i < M; i++) L[i + j * M] = i >= j ? AT(c, so, ld, i, j) : 0;
    if (LAPACKE_dsyev(LAPACK_COL_MAJOR, 'V', 'L', M, L, M, w) != 0) return 1;
    for (int j = 0; j < M; j++) wmax = fmax(wmax, fabs(w[j]));
    for (int j = 0; j < M; j++) {
        if (w[j] < -100 * M * DBL_EPSILON * wmax) return 1;
        for (int i = 0; i < M; i++) L[i + j * M] *= sqrt(fmax(w[j], 0));
    }
    return 0;
}

/* ---- Multivariate normal and Student's t, Gaussian and Student's t copulas.
   r: [0] tag, [1] m, [2..] the factor L of c = L L' from psd_factor (m by m, column-major).
   codes: mode n df m psd ldc m-changed r-short state col-ldx col-tdx row-ldx row-tdx (0: no such error). ---- */
enum { C_MODE, C_N, C_DF, C_M, C_PSD, C_LDC, C_MCHG, C_RSHORT, C_STATE, C_COLLD, C_COLTD, C_ROWLD, C_ROWTD };
enum { MV_NORMAL = 1, MV_T, COP_GAUSS, COP_T };

static void mvgen(int kind, const int *codes, int rmin, int *mode, int *n, int df, int *m, const double *xmu, const double *c, int *ldc,
                  double *r, int *lr, int *state, double *x, int *ldx, int *tdx, int *lstate, int *sorder, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int M = *m;
    if (*mode < 0 || *mode > 2) FAIL(codes[C_MODE], "%d", *mode);
    if (*n < 0) FAIL(codes[C_N], "%d", *n);
    if (codes[C_DF] && df < 3) FAIL(codes[C_DF], "%d", df);
    if (M <= 0) FAIL(codes[C_M], "%d", M);
    if (*lr < rmin) FAIL(codes[C_RSHORT], "%d %d", *lr, rmin);
    if (*mode != 1) {
        if (*ldc < M) FAIL(codes[C_LDC], "%d %d", *ldc, M);
        if (psd_factor(M, c, *sorder, *ldc, r + 2)) FAIL(codes[C_PSD], NULL);
        r[0] = kind; r[1] = M;
    } else if (r[0] != kind || r[1] != M)
        FAIL(codes[C_MCHG], "%d %d", (int)r[1], M);
    if (*mode == 0) { *ifail = 0; return; }
    if (*sorder == 1 && *ldx < *n) FAIL(codes[C_COLLD], "%d %d", *ldx, *n);
    if (*sorder == 1 && *tdx < M) FAIL(codes[C_COLTD], "%d %d", *tdx, M);
    if (*sorder != 1 && codes[C_ROWLD] && *ldx < M) FAIL(codes[C_ROWLD], "%d %d", *ldx, M);
    if (*sorder != 1 && *tdx < *n) FAIL(codes[C_ROWTD], "%d %d", *tdx, *n);
    STATE(codes[C_STATE]);
    RNG(state);
    const double *L = r + 2;
    double z[M], sd[M];
    for (int i = 0; i < M; i++) {
        sd[i] = 0;
        for (int j = 0; j < M; j++) sd[i] += L[i + j * M] * L[i + j * M];
        sd[i] = sqrt(sd[i]);
    }
    for (int k = 0; k < *n; k++) {
        double w = 1;
        for (int j = 0; j < M; j++) z[j] = gsl_ran_gaussian(rng, 1.0);
        if (kind == MV_T) w = sqrt((df - 2) / gsl_ran_chisq(rng, df));
        if (kind == COP_T) w = sqrt(df / gsl_ran_chisq(rng, df));
        for (int i = 0; i < M; i++) {
            double y = 0;
            for (int j = 0; j < M; j++) y += L[i + j * M] * z[j];
            AT(x, *sorder, *ldx, k, i) = kind == MV_NORMAL ? xmu[i] + y : kind == MV_T ? xmu[i] + w * y
                : kind == COP_GAUSS ? gsl_cdf_ugaussian_P(y / sd[i]) : gsl_cdf_tdist_P(w * y / sd[i], df);
        }
    }
    *ifail = 0;
}

/* Student's t copula */
void G05RCFT(int *mode, int *n, int *df, int *m, double *c, int *ldc, double *r, int *lr, int *state, double *x, int *ldx, int *tdx, int *lstate,
             int *sorder, char *uplo, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{
    static const int codes[] = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 0, 22 };
    mvgen(COP_T, codes, *m * (*m + 1) + 2, mode, n, *df, m, NULL, c, ldc, r, lr, state, x, ldx, tdx, lstate, sorder, errbuf, ifail, errbuf_len);
}

/* Gaussian copula */
void G05RDFT(int *mode, int *n, int *m, double *c, int *ldc, double *r, int *lr, int *state, double *x, int *ldx, int *tdx, int *lstate,
             int *sorder, char *uplo, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{
    static const int codes[] = { 1, 2, 0, 3, 4, 5, 6, 7, 8, 10, 11, 0, 21 };
    mvgen(COP_GAUSS, codes, *m * (*m + 1) + 1, mode, n, 0, m, NULL, c, ldc, r, lr, state, x, ldx, tdx, lstate, sorder, errbuf, ifail, errbuf_len);
}

/* multivariate Student's t with mean xmu and variance-covariance c */
void G05RYFT(int *mode, int *n, int *df, int *m, double *xmu, double *c, int *ldc, double *r, int *lr, int *state, double *x, int *ldx, int *tdx,
             int *lstate, int *sorder, char *uplo, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{
    static const int codes[] = { 1, 2, 3, 4, 6, 7, 8, 9, 10, 12, 13, 0, 23 };
    mvgen(MV_T, codes, *m * (*m + 1) + 2, mode, n, *df, m, xmu, c, ldc, r, lr, state, x, ldx, tdx, lstate, sorder, errbuf, ifail, errbuf_len);
}

/* multivariate normal with mean xmu and variance-covariance c */
void G05RZFT(int *mode, int *n, int *m, double *xmu, double *c, int *ldc, double *r, int *lr, int *state, double *x, int *ldx, int *tdx,
             int *lstate, int *sorder, char *uplo, char *errbuf, int *ifail, int64_t uplo_len, int64_t errbuf_len)
{
    static const int codes[] = { 1, 2, 0, 3, 5, 6, 7, 8, 9, 11, 12, 21, 22 };
    mvgen(MV_NORMAL, codes, *m * (*m + 1) + 1, mode, n, 0, m, xmu, c, ldc, r, lr, state, x, ldx, tdx, lstate, sorder, errbuf, ifail, errbuf_len);
}

/* ---- Discrete distributions. Reference vector r: [0] tag, [1..3] the parameters, [4] lowest value, [5] count,
   [6..] cumulative probabilities, drawn by inversion. mode 0 sets r up, 1 draws from it, 2 both, 3 draws without r. ---- */
#define HDR 6
typedef double (*pmf_t)(long k, const double *q);

/* Values from lo onward, up to hi or until past the mean the probability drops below 1e-16. */
static long tab_count(pmf_t f, const double *q, long lo, long hi, double mean)
{
    long k = lo;
    while (k < hi && !(k >= mean && f(k, q) < 1e-16)) k++;
    return k - lo + 1;
}

static void tab_build(double *r, double tag, const double *q, long lo, long cnt, pmf_t f)
{
    double s = 0;
    r[0] = tag; r[1] = q[0]; r[2] = q[1]; r[3] = q[2]; r[4] = lo; r[5] = cnt;
    for (long i = 0; i < cnt; i++) r[HDR + i] = s += f(lo + i, q);
    for (long i = 0; i < cnt; i++) r[HDR + i] /= s;
}

static long tab_draw(const double *r, int *st)
{
    double u = u01(st);
    long a = 0, b = (long)r[5] - 1;
    while (a < b) { long mid = (a + b) / 2; if (r[HDR + mid] >= u) b = mid; else a = mid + 1; }
    return (long)r[4] + a;
}

/* Runs a mode: 0 when done, 'S' r too short (*need set), 'C' r not set up for this distribution, 'M' r set up with other parameters. */
static int disc_run(int mode, int n, double tag, const double *q, pmf_t f, long lo, long hi, double mean, double *r, int lr, int *st, int *x,
                    long (*direct)(gsl_rng *, const double *), long *need)
{
    if (mode != 1 && mode != 3) {
        long cnt = tab_count(f, q, lo, hi, mean);
        *need = cnt + HDR;
        if (lr < *need) return 'S';
        tab_build(r, tag, q, lo, cnt, f);
    } else if (mode == 1) {
        if (lr < HDR || r[0] != tag || r[5] < 1 || r[5] + HDR > lr) return 'C';
        if (r[1] != q[0] || r[2] != q[1] || r[3] != q[2]) return 'M';
    }
    if (mode == 0) return 0;
    RNG(st);
    for (int i = 0; i < n; i++) x[i] = mode == 3 ? (int)direct(rng, q) : (int)tab_draw(r, st);
    return 0;
}

static long lo_of(double mean, double sd, long min) { double l = floor(mean - 10 * sd); return l > min ? (long)l : min; }

/* binomial: q = {m, p} */
static double binom_pmf(long k, const double *q) { return gsl_ran_binomial_pdf((unsigned)k, q[1], (unsigned)q[0]); }
static long binom_draw(gsl_rng *rng, const double *q) { return gsl_ran_binomial(rng, q[1], (unsigned)q[0]); }

void G05TAFT(int *mode, int *n, int *m, double *p, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *m, *p, 0 }, mean = *m * *p;
    long need = 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (*m < 0) FAIL(3, "%d", *m);
    if (*p < 0 || *p > 1) FAIL(4, "%.6g", *p);
    if (*mode) STATE(7);
    rc = disc_run(*mode, *n, 1, q, binom_pmf, lo_of(mean, sqrt(mean * (1 - *p)), 0), *m, mean, r, *lr, state, x, binom_draw, &need);
    if (rc == 'S') FAIL(6, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(25, NULL);
    if (rc == 'M') FAIL(5, "%.6g %.6g %d %d", r[2], *p, (int)r[1], *m);
    *ifail = 0;
}

/* Bernoulli: x[i] = 1 with probability p */
void G05TBFT(int *n, double *p, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*p < 0 || *p > 1) FAIL(2, "%.6g", *p);
    STATE(3);
    for (int i = 0; i < *n; i++) x[i] = u01(state) < *p;
    *ifail = 0;
}

/* geometric: failures before the first success, q = {p} */
static double geom_pmf(long k, const double *q) { return gsl_ran_geometric_pdf((unsigned)(k + 1), q[0]); }
static long geom_draw(gsl_rng *rng, const double *q) { return (long)gsl_ran_geometric(rng, q[0]) - 1; }

void G05TCFT(int *mode, int *n, double *p, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *p, 0, 0 }, mean = (1 - *p) / *p;
    long need = 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (!(*p >= DBL_EPSILON && *p <= 1)) FAIL(3, "%.6g", *p);
    if (*mode != 1 && *mode != 3 && *p < 1 && log(1e-16 * *p) / log1p(-*p) > INT_MAX - HDR) FAIL(23, "%.6g", *p);
    if (*mode) STATE(6);
    rc = disc_run(*mode, *n, 3, q, geom_pmf, 0, LONG_MAX, mean, r, *lr, state, x, geom_draw, &need);
    if (rc == 'S') FAIL(5, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(24, NULL);
    if (rc == 'M') FAIL(4, "%.6g %.6g", r[1], *p);
    *ifail = 0;
}

/* general discrete distribution on ip1, ip1 + 1, ..., ip1 + np - 1 from its probabilities (itype 1) or cumulative probabilities (itype 2).
   r: [0] tag, [1] np, [2] ip1, [3] 0, [4] ip1, [5] np, [6..] cumulative probabilities. */
void G05TDFT(int *mode, int *n, double *p, int *np, int *ip1, int *itype, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *np;
    if (*mode < 0 || *mode > 2) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (N <= 0) FAIL(4, "%d", N);
    if (*itype != 1 && *itype != 2) FAIL(6, "%d", *itype);
    if (*mode != 1) {
        double s = 0;
        for (int i = 0; i < N; i++) if (p[i] < 0 || p[i] > 1) FAIL(3, NULL);
        if (*itype == 1) {
            for (int i = 0; i < N; i++) s += p[i];
            if (fabs(s - 1) > 1e-8) FAIL(23, NULL);
        } else {
            for (int i = 1; i < N; i++) if (p[i] <= p[i - 1]) FAIL(33, NULL);
            if (fabs(p[N - 1] - 1) > 1e-8) FAIL(43, "%.6g", p[N - 1]);
        }
        if (*lr < N + HDR) FAIL(8, "%d %d", *lr, N + HDR);
        r[0] = 4; r[1] = N; r[2] = *ip1; r[3] = 0; r[4] = *ip1; r[5] = N;
        for (int i = 0; i < N; i++) r[HDR + i] = *itype == 1 ? (i ? r[HDR + i - 1] : 0) + p[i] : p[i];
        for (int i = 0; i < N; i++) r[HDR + i] /= r[HDR + N - 1];
    } else {
        if (*lr < HDR || r[0] != 4 || r[5] < 1 || r[5] + HDR > *lr) FAIL(27, NULL);
        if (r[1] != N || r[2] != *ip1) FAIL(7, "%d %d %d %d", (int)r[1], N, (int)r[2], *ip1);
    }
    if (*mode == 0) { *ifail = 0; return; }
    STATE(9);
    for (int i = 0; i < *n; i++) x[i] = (int)tab_draw(r, state);
    *ifail = 0;
}

/* hypergeometric: successes in a sample of ns from np items of which m are successes, q = {ns, np, m} */
static double hyper_pmf(long k, const double *q) { return gsl_ran_hypergeometric_pdf((unsigned)k, (unsigned)q[2], (unsigned)(q[1] - q[2]), (unsigned)q[0]); }
static long hyper_draw(gsl_rng *rng, const double *q) { return gsl_ran_hypergeometric(rng, (unsigned)q[2], (unsigned)(q[1] - q[2]), (unsigned)q[0]); }

void G05TEFT(int *mode, int *n, int *ns, int *np, int *m, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *ns, *np, *m }, f = *np > 0 ? (double)*m / *np : 0, mean = *ns * f;
    double sd = *np > 1 ? sqrt(mean * (1 - f) * (*np - *ns) / (*np - 1.0)) : 0;
    long need = 0, lo = *ns + *m - *np > 0 ? *ns + *m - *np : 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (*np < 0) FAIL(4, "%d", *np);
    if (*ns < 0 || *ns > *np) FAIL(3, "%d %d", *ns, *np);
    if (*m < 0 || *m > *np) FAIL(5, "%d %d", *m, *np);
    if (*mode) STATE(8);
    rc = disc_run(*mode, *n, 5, q, hyper_pmf, lo_of(mean, sd, lo), *ns < *m ? *ns : *m, mean, r, *lr, state, x, hyper_draw, &need);
    if (rc == 'S') FAIL(7, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(26, NULL);
    if (rc == 'M') FAIL(6, NULL);
    *ifail = 0;
}

/* logarithmic series with parameter a, q = {a} */
static double log_pmf(long k, const double *q) { return gsl_ran_logarithmic_pdf((unsigned)k, q[0]); }
static long log_draw(gsl_rng *rng, const double *q) { return gsl_ran_logarithmic(rng, q[0]); }

void G05TFFT(int *mode, int *n, double *a, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *a, 0, 0 }, mean = -*a / ((1 - *a) * log1p(-*a));
    long need = 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (!(*a > 0 && *a < 1)) FAIL(3, "%.6g", *a);
    if (*mode) STATE(6);
    rc = disc_run(*mode, *n, 6, q, log_pmf, 1, INT_MAX - HDR, mean, r, *lr, state, x, log_draw, &need);
    if (rc == 'S') FAIL(5, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(24, NULL);
    if (rc == 'M') FAIL(4, "%.6g %.6g", r[1], *a);
    *ifail = 0;
}

/* multinomial: n rows of k counts summing to m, with cell probabilities p. r: [0] tag, [1] m, [2] k, [3..] p. */
void G05TGFT(int *mode, int *n, int *m, int *k, double *p, double *r, int *lr, int *state, int *x, int *ldx, int *tdx, int *sorder, int *lstate,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int K = *k;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (*m < 0) FAIL(3, "%d", *m);
    if (K < 2) FAIL(4, "%d", K);
    if (*mode != 1) {
        double s = 0;
        for (int j = 0; j < K; j++) { if (p[j] < 0 || p[j] > 1) FAIL(5, NULL); s += p[j]; }
        if (fabs(s - 1) > 1e-8) FAIL(25, NULL);
    }
    if (*mode == 0 || *mode == 2) {
        if (*lr < K + 3) FAIL(7, "%d %d", *lr, K + 3);
        r[0] = 7; r[1] = *m; r[2] = K;
        for (int j = 0; j < K; j++) r[3 + j] = p[j];
    } else if (*mode == 1) {
        if (*lr < 3 || r[0] != 7 || r[2] < 2 || r[2] + 3 > *lr) FAIL(26, NULL);
        if (r[1] != *m || r[2] != K) FAIL(6, "%d %d %d %d", (int)r[1], *m, (int)r[2], K);
    }
    if (*mode == 0) { *ifail = 0; return; }
    if (*sorder == 1 && *ldx < *n) FAIL(10, "%d %d", *ldx, *n);
    if (*sorder != 1 && *ldx < K) FAIL(210, "%d %d", *ldx, K);
    STATE(8);
    RNG(state);
    unsigned cnt[K];
    for (int i = 0; i < *n; i++) {
        gsl_ran_multinomial(rng, (size_t)K, (unsigned)*m, *mode == 3 ? p : r + 3, cnt);
        for (int j = 0; j < K; j++) AT(x, *sorder, *ldx, i, j) = (int)cnt[j];
    }
    *ifail = 0;
}

/* negative binomial: failures before the m-th success, failure probability p, q = {m, p} */
static double negbin_pmf(long k, const double *q) { return q[0] == 0 || q[1] == 0 ? k == 0 : gsl_ran_negative_binomial_pdf((unsigned)k, 1 - q[1], q[0]); }
static long negbin_draw(gsl_rng *rng, const double *q) { return q[0] == 0 || q[1] == 0 ? 0 : gsl_ran_negative_binomial(rng, 1 - q[1], q[0]); }

void G05THFT(int *mode, int *n, int *m, double *p, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *m, *p, 0 }, mean = *m * *p / (1 - *p);
    long need = 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (*m < 0) FAIL(3, "%d", *m);
    if (*p < 0 || *p >= 1) FAIL(4, "%.6g", *p);
    if (*mode) STATE(7);
    rc = disc_run(*mode, *n, 8, q, negbin_pmf, lo_of(mean, sqrt(mean / (1 - *p)), 0), INT_MAX - HDR, mean, r, *lr, state, x, negbin_draw, &need);
    if (rc == 'S') FAIL(6, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(25, NULL);
    if (rc == 'M') FAIL(5, "%.6g %.6g %d %d", r[2], *p, (int)r[1], *m);
    *ifail = 0;
}

/* Poisson with mean lambda, q = {lambda} */
static double pois_pmf(long k, const double *q) { return gsl_ran_poisson_pdf((unsigned)k, q[0]); }
static long pois_draw(gsl_rng *rng, const double *q) { return gsl_ran_poisson(rng, q[0]); }

void G05TJFT(int *mode, int *n, double *lambda, double *r, int *lr, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double q[3] = { *lambda, 0, 0 }, sd = sqrt(*lambda);
    long need = 0;
    int rc;
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (*lambda < 0) FAIL(3, "%.6g", *lambda);
    if (*mode != 1 && *mode != 3 && 30 * sd + 50 > INT_MAX - HDR) FAIL(23, "%.6g", *lambda);
    if (*mode) STATE(6);
    rc = disc_run(*mode, *n, 9, q, pois_pmf, lo_of(*lambda, sd, 0), LONG_MAX, *lambda, r, *lr, state, x, pois_draw, &need);
    if (rc == 'S') FAIL(5, "%d %ld", *lr, need);
    if (rc == 'C') FAIL(24, NULL);
    if (rc == 'M') FAIL(4, "%.6g %.6g", r[1], *lambda);
    *ifail = 0;
}

/* one Poisson value for each of the m means vlamda[] */
void G05TKFT(int *m, double *vlamda, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*m < 1) FAIL(1, "%d", *m);
    for (int j = 0; j < *m; j++) if (vlamda[j] < 0) FAIL(2, NULL);
    for (int j = 0; j < *m; j++) if (vlamda[j] > INT_MAX / 2) FAIL(22, NULL);
    STATE(3);
    RNG(state);
    for (int j = 0; j < *m; j++) x[j] = (int)gsl_ran_poisson(rng, vlamda[j]);
    *ifail = 0;
}

/* uniform integers a..b */
void G05TLFT(int *n, int *a, int *b, int *state, int *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*b < *a) FAIL(3, "%d %d", *a, *b);
    STATE(4);
    for (int i = 0; i < *n; i++) x[i] = (int)(*a + floor(u01(state) * ((double)*b - *a + 1)));
    *ifail = 0;
}

/* ---- Random nrow by ncol table with row totals totr and column totals totc, each row a multivariate hypergeometric draw
   from the column totals still left (Fisher's conditional distribution). r: [0] tag, [1] nrow, [2] ncol, [3] grand total. ---- */
void G05PZFT(int *sorder, int *mode, int *nrow, int *ncol, int *totr, int *totc, double *r, int *lr, int *state, int *x, int *ldx, int *lstate,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    long sr = 0, sc = 0;
    if (*mode < 0 || *mode > 2) FAIL(1, "%d", *mode);
    if (*nrow < 2) FAIL(2, "%d", *nrow);
    if (*ncol < 2) FAIL(3, "%d", *ncol);
    for (int i = 0; i < *nrow; i++) { if (totr[i] < 0) FAIL(4, NULL); sr += totr[i]; }
    if (sr == 0) FAIL(4, NULL);
    for (int j = 0; j < *ncol; j++) { if (totc[j] < 0) FAIL(5, NULL); sc += totc[j]; }
    if (sr != sc) FAIL(25, "%ld %ld", sr, sc);
    if (*lr < 4) FAIL(7, "%d %d", *lr, 4);
    if (*mode != 1) { r[0] = 10; r[1] = *nrow; r[2] = *ncol; r[3] = (double)sr; }
    else if (r[0] != 10 || r[1] != *nrow || r[2] != *ncol) FAIL(6, "%d %d %d %d", (int)r[1], *nrow, (int)r[2], *ncol);
    if (*mode == 0) { *ifail = 0; return; }
    if (*sorder == 1 && *ldx < *nrow) FAIL(10, "%d %d", *ldx, *nrow);
    STATE(8);
    RNG(state);
    int left[*ncol];
    memcpy(left, totc, sizeof left);
    for (int i = 0; i < *nrow; i++) {
        long pop = 0, t = totr[i];
        for (int j = 0; j < *ncol; j++) pop += left[j];
        for (int j = 0; j < *ncol; j++) {
            long v = j == *ncol - 1 ? t : (long)gsl_ran_hypergeometric(rng, (unsigned)left[j], (unsigned)(pop - left[j]), (unsigned)t);
            AT(x, *sorder, *ldx, i, j) = (int)v;
            t -= v; pop -= left[j]; left[j] -= (int)v;
        }
    }
    *ifail = 0;
}

/* ---- Quasi-random sequences. genid 1: Sobol, 2: Niederreiter (base 2), 3: Sobol with other initial direction numbers, 4: Faure.
   iref: [0] length, [1] idim, [2] genid, [3] points produced (skipped ones included), [4] QMAGIC, [5] base, [6] unused, then 32 ints
   per dimension; in base 2: the 30 generator-matrix columns, the current point (a 30-bit numerator, Gray-code order), one unused.
   Faure points are computed from the count. ---- */
#define QMAGIC 0x51524e47
#define QMAXDIM 40
#define QBITS 30
#define QMAXN (1 << 30)
#define QCOL(iref, d) ((iref) + 7 + 32 * (d))

static int pdeg(uint64_t p) { return 63 - __builtin_clzll(p); }
static uint64_t pmod(uint64_t a, uint64_t b) { while (a && pdeg(a) >= pdeg(b)) a ^= b << (pdeg(a) - pdeg(b)); return a; }
static uint64_t pmul(uint64_t a, uint64_t b) { uint64_t c = 0; for (; b; b >>= 1, a <<= 1) if (b & 1) c ^= a; return c; }

static int irreducible(uint64_t p)
{
    for (uint64_t q = 2; pdeg(q) <= pdeg(p) / 2; q++) if (pmod(p, q) == 0) return 0;
    return 1;
}

/* x has order 2^e - 1 modulo p */
static int primitive(uint64_t p)
{
    int e = pdeg(p);
    uint64_t t = 1, i;
    if (!(p & 1)) return 0;
    for (i = 1; i < (1ULL << e); i++) { t <<= 1; if (t >> e & 1) t ^= p; if (t == 1) break; }
    return i == (1ULL << e) - 1;
}

/* The d-th (from 1) polynomial over GF(2), by increasing value, that passes test. */
static uint64_t nth_poly(int d, int (*test)(uint64_t))
{
    uint64_t p = 1;
    while (d > 0) if (test(++p)) d--;
    return p;
}

static void sobol_cols(int d, int salt, int *v)
{
    uint32_t mm[QBITS + 1];
    uint64_t p;
    int e;
    if (d == 0) { for (int k = 0; k < QBITS; k++) v[k] = 1 << (QBITS - 1 - k); return; }
    p = nth_poly(d, primitive);
    e = pdeg(p);
    for (int k = 1; k <= QBITS; k++) {
        if (k <= e) mm[k] = (uint32_t)(mix((uint64_t)salt << 40 | (uint64_t)d << 8 | k) % (1u << (k - 1))) * 2 + 1;
        else {
            mm[k] = mm[k - e] ^ mm[k - e] << e;
            for (int i = 1; i < e; i++) if (p >> (e - i) & 1) mm[k] ^= mm[k - i] << i;
        }
        v[k - 1] = (int)(mm[k] << (QBITS - k));
    }
}

/* Row j of the generator matrix from the Laurent expansion of x^u / p^(q+1), j = q e + u. */
static void nied_cols(int d, int *v)
{
    uint64_t p = nth_poly(d + 1, irreducible);
    int e = pdeg(p);
    memset(v, 0, QBITS * sizeof(int));
    for (int j = 0; j < QBITS; j++) {
        uint64_t P = p, t = 1ULL << (j % e);
        for (int q = 0; q < j / e; q++) P = pmul(P, p);
        int D = pdeg(P);
        for (int r = 0; r < QBITS; r++) {
            t <<= 1;
            if (t >> D & 1) { t ^= P; v[r] |= 1 << (QBITS - 1 - j); }
        }
    }
}

static uint32_t gray_point(const int *v, long c)
{
    uint32_t x = 0, g = (uint32_t)(c ^ c >> 1);
    for (int k = 0; g; k++, g >>= 1) if (g & 1) x ^= (uint32_t)v[k];
    return x;
}

static int qbase(int genid, int idim)
{
    int b = idim < 2 ? 2 : idim;
    if (genid != 4) return 2;
    for (;; b++) { int pr = 1; for (int f = 2; f * f <= b; f++) if (b % f == 0) pr = 0; if (pr) return b; }
}

static void q_init(int genid, int idim, int *iref, int liref, int iskip)
{
    memset(iref, 0, (size_t)liref * sizeof(int));
    iref[0] = liref; iref[1] = idim; iref[2] = genid; iref[3] = iskip; iref[4] = QMAGIC; iref[5] = qbase(genid, idim);
    if (genid == 4) return;
    for (int d = 0; d < idim; d++) {
        int *v = QCOL(iref, d);
        if (genid == 2) nied_cols(d, v); else sobol_cols(d, genid, v);
        v[QBITS] = (int)gray_point(v, iskip);
    }
}

static double faure_point(long c, int d, int b)
{
    int a[40], K = 0;
    long C[40][40];
    double x = 0, f = 1.0 / b;
    while (c) { a[K++] = (int)(c % b); c /= b; }
    for (int j = 0; j < K; j++) for (int i = 0; i <= j; i++) C[j][i] = i == 0 || i == j ? 1 : (C[j - 1][i - 1] + C[j - 1][i]) % b;
    for (int i = 0; i < K; i++, f /= b) {
        long y = 0, pw = 1;
        for (int j = i; j < K; j++, pw = pw * d % b) y += C[j][i] * pw % b * a[j];
        x += (double)(y % b) * f;
    }
    return x;
}

void G05YLFT(int *genid, int *idim, int *iref, int *liref, int *iskip, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*genid < 1 || *genid > 4) FAIL(1, "%d", *genid);
    if (*idim < 1 || *idim > QMAXDIM) FAIL(2, "%d %d", *idim, QMAXDIM);
    if (*liref < 32 * *idim + 7) FAIL(4, "%d %d", *liref, 32 * *idim + 7);
    if (*iskip < 0 || *iskip > QMAXN) FAIL(5, "%d %d", *iskip, QMAXN);
    q_init(*genid, *idim, iref, *liref, *iskip);
    *ifail = 0;
}

/* Scrambled start: stype 1 random linear scrambling with digital shift of the output digits, 2 Faure-Tezuka scrambling of the index
   digits, 3 both; only the first nsdigi digits (all when nsdigi <= 0) are scrambled. Random bits come from the G05 state. */
void G05YNFT(int *genid, int *stype, int *idim, int *iref, int *liref, int *iskip, int *nsdigi, int *state, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nsd = *nsdigi <= 0 || *nsdigi > QBITS ? QBITS : *nsdigi;
    uint32_t U[QBITS], full = (1u << QBITS) - 1;
    if (*genid < 1 || *genid > 3) FAIL(10, "%d %d", *genid, 3);
    if (*stype < 0 || *stype > 3) FAIL(1, "%d", *stype);
    if (*idim < 1 || *idim > QMAXDIM) FAIL(2, "%d %d", *idim, QMAXDIM);
    if (*liref < 32 * *idim + 7) FAIL(4, "%d", *liref);
    if (*iskip < 0 || *iskip > QMAXN) FAIL(5, "%d", *iskip);
    STATE(7);
    q_init(*genid, *idim, iref, *liref, *iskip);
#define RBITS() ((uint32_t)(u01(state) * 0x1p30))
    for (int k = 0; k < QBITS; k++) U[k] = (*stype & 2) && k < nsd ? (RBITS() & ((1u << k) - 1)) | 1u << k : 1u << k;   /* column k of U: rows j <= k */
    for (int d = 0; d < *idim; d++) {
        int *v = QCOL(iref, d);
        uint32_t w[QBITS], L[QBITS], shift = 0;
        for (int k = 0; k < QBITS; k++) {
            w[k] = 0;
            for (int j = 0; j <= k; j++) if (U[k] >> j & 1) w[k] ^= (uint32_t)v[j];
        }
        for (int i = 0; i < QBITS; i++)   /* row i of L acts on output digit i (bit 29 - i) and the digits above it */
            L[i] = (*stype & 1) && i < nsd ? (RBITS() & full & ~((1u << (QBITS - i)) - 1)) | 1u << (QBITS - 1 - i) : 1u << (QBITS - 1 - i);
        if (*stype & 1) shift = RBITS() & full & ~((1u << (QBITS - nsd)) - 1);
        for (int k = 0; k < QBITS; k++) {
            uint32_t y = 0;
            for (int i = 0; i < QBITS; i++) y |= (uint32_t)__builtin_parity(w[k] & L[i]) << (QBITS - 1 - i);
            v[k] = (int)y;
        }
        v[QBITS] = (int)(shift ^ gray_point(v, *iskip));
    }
    *ifail = 0;
}

/* rcord 1: quas is idim rows by n points, 2: n points by idim; row-major, tdquas values a row. */
void G05YMFT(int *n, int *rcord, double *quas, int *ldquas, int *iref, int *idim, int *tdquas, int *liref, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*n < 0) FAIL(1, "%d", *n);
    if (*rcord != 1 && *rcord != 2) FAIL(2, "%d", *rcord);
    if (iref[4] != QMAGIC) FAIL(4, NULL);
    if (iref[2] < 1 || iref[2] > 4 || iref[1] < 1 || iref[1] > QMAXDIM) FAIL(5, NULL);
    if (iref[0] < 32 * iref[1] + 7 || iref[3] < 0 || iref[3] > QMAXN) FAIL(6, NULL);
    int D = iref[1], g = iref[2], b = iref[5];
    long c = iref[3];
    if (c + *n > QMAXN) FAIL(21, "%d %ld", *n, c);
    if (*rcord == 1 && *ldquas < D) FAIL(3, "%d %d", *ldquas, D);
    if (*rcord == 2 && *ldquas < *n) FAIL(31, "%d %d", *ldquas, *n);
    for (int i = 0; i < *n; i++, c++)
        for (int d = 0; d < D; d++) {
            double u;
            if (g == 4) u = faure_point(c, d, b);
            else {
                int *v = QCOL(iref, d);
                u = (uint32_t)v[QBITS] * 0x1p-30;
                v[QBITS] ^= v[__builtin_ctzl(~c)];
            }
            quas[*rcord == 1 ? (long)d * *tdquas + i : (long)i * *tdquas + d] = u;
        }
    iref[3] = (int)c;
    *ifail = 0;
}

/* ---- Simulated time series. VARMA(p, q) in k series: x_t - mu = sum_l Phi_l (x_{t-l} - mu) + e_t - sum_j Theta_j e_{t-j},
   e_t = L z_t with z standard normal; Phi_l(i, j) at phi[(l-1) k^2 + i k + j] (row by row), Theta_j likewise.
   st holds the p latest deviations x - mu (latest first), then the q latest innovations, k values each. A fresh start
   runs from zero through enough terms that the dropped start has decayed to 1e-12 (AR spectral radius rho):
   the series then starts in the stationary distribution. ---- */
double max_root(int k, int p, const double *par);   /* stubs/g13.c: largest modulus of the companion eigenvalues */

static int burn_len(double rho, int p, int q) { return p + q + (rho > 0 ? (int)fmin(10000, ceil(log(1e-12) / log(rho))) : 0); }

static void varma_run(int k, int p, int q, const double *phi, const double *theta, const double *L, const double *mu, double *st,
                      int fresh, int n, double *x, int *state)
{
    int burn = fresh ? burn_len(max_root(k, p, phi), p, q) : 0, kk = k * k;
    double *dv = st, *ev = st + p * k, z[k], e[k], y[k];
    RNG(state);
    if (fresh) memset(st, 0, (size_t)(p + q) * k * sizeof(double));
    for (int t = -burn; t < n; t++) {
        for (int i = 0; i < k; i++) z[i] = gsl_ran_gaussian(rng, 1.0);
        for (int i = 0; i < k; i++) {
            e[i] = 0;
            for (int j = 0; j < k; j++) e[i] += L[i + j * k] * z[j];
            y[i] = e[i];
            for (int l = 0; l < p; l++) for (int j = 0; j < k; j++) y[i] += phi[l * kk + i * k + j] * dv[l * k + j];
            for (int l = 0; l < q; l++) for (int j = 0; j < k; j++) y[i] -= theta[l * kk + i * k + j] * ev[l * k + j];
        }
        if (p) { memmove(dv + k, dv, (size_t)(p - 1) * k * sizeof(double)); memcpy(dv, y, sizeof y); }
        if (q) { memmove(ev + k, ev, (size_t)(q - 1) * k * sizeof(double)); memcpy(ev, e, sizeof e); }
        if (t >= 0) for (int i = 0; i < k; i++) x[(long)t * k + i] = mu[i] + y[i];
    }
}

/* ARMA: mode 0 sets r up, 1 continues the series r holds, 2 both. r: [0] tag, [1] ip, [2] iq, [3] started, then the state.
   var: the process variance avar sum psi_j^2 (psi the MA(infinity) weights). */
void G05PHFT(int *mode, int *n, double *xmean, int *ip, double *phi, int *iq, double *theta, double *avar, double *r, int *lr,
             int *state, double *var, double *x, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int P = *ip, Q = *iq, need = 4 + P + Q;
    double sd = sqrt(fmax(*avar, 0));
    *var = 0;
    if (*mode < 0 || *mode > 2) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (P < 0) FAIL(4, "%d", P);
    if (Q < 0) FAIL(6, "%d", Q);
    if (*avar < 0) FAIL(8, "%.6g", *avar);
    if (max_root(1, P, phi) >= 1) FAIL(5, NULL);
    if (*lr < need) FAIL(10, "%d %d", *lr, need);
    if (*mode == 1) {
        if (r[0] != 21 || r[3] < 0 || r[3] > 1) FAIL(9, NULL);
        if (r[1] != P || r[2] != Q) FAIL(91, "%d %d %d %d", (int)r[1], P, (int)r[2], Q);
    } else { r[0] = 21; r[1] = P; r[2] = Q; r[3] = 0; }
    int B = burn_len(max_root(1, P, phi), P, Q) + 1;
    double psi[B], v = 0;
    for (int j = 0; j < B; j++) {
        psi[j] = j == 0 ? 1 : j <= Q ? -theta[j - 1] : 0;
        for (int l = 1; l <= P && l <= j; l++) psi[j] += phi[l - 1] * psi[j - l];
        v += psi[j] * psi[j];
    }
    *var = *avar * v;
    if (*mode == 0) { *ifail = 0; return; }
    STATE(11);
    varma_run(1, P, Q, phi, theta, &sd, xmean, r + 4, r[3] == 0, *n, x, state);
    r[3] = 1;
    *ifail = 0;
}

/* VARMA: mode 0 sets r up, 1 continues the series r holds, 2 both, 3 a fresh series from the r already set up.
   r: [0] tag, [1] k, [2] ip, [3] iq, [4] started, [5..] the factor L of var (k by k), then the state. x(i, t) at t ldx + i. */
void G05PJFT(int *sorder, int *mode, int *n, int *k, double *xmean, int *ip, double *phi, int *iq, double *theta, double *var,
             int *ldvar, double *r, int *lr, int *state, double *x, int *ldx, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int K = *k, P = *ip, Q = *iq, need = 5 + K * K + K * (P + Q);
    if (*mode < 0 || *mode > 3) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (K < 1) FAIL(3, "%d", K);
    if (P < 0) FAIL(5, "%d", P);
    if (Q < 0) FAIL(7, "%d", Q);
    if (*ldvar < K) FAIL(10, "%d %d", *ldvar, K);
    if (*ldx < K) FAIL(15, "%d %d", *ldx, K);
    if (max_root(K, P, phi) >= 1) FAIL(26, NULL);
    if (max_root(K, Q, theta) >= 1) FAIL(8, NULL);
    if (*lr < need) FAIL(12, "%d %d", *lr, need);
    if (*mode == 0 || *mode == 2) {
        if (psd_factor(K, var, *sorder, *ldvar, r + 5)) FAIL(9, NULL);
        r[0] = 22; r[1] = K; r[2] = P; r[3] = Q; r[4] = 0;
    } else if (r[0] != 22 || r[1] != K || r[2] != P || r[3] != Q) FAIL(11, "%d %d", (int)r[1], K);
    if (*mode == 0) { *ifail = 0; return; }
    STATE(13);
    double *y = malloc((size_t)*n * K * sizeof(double) + 1);
    varma_run(K, P, Q, phi, theta, r + 5, xmean, r + 5 + K * K, *mode != 1 || r[4] == 0, *n, y, state);
    for (int t = 0; t < *n; t++) for (int i = 0; i < K; i++) AT(x, *sorder, *ldx, i, t) = y[(long)t * K + i];
    free(y);
    r[4] = 1;
    *ifail = 0;
}

/* Exponential smoothing realisation x_t = f_t + e_t, e_t ~ N(0, var), the smoothing equations updated with x_t:
   itype 1 level L and trend b (param alpha, gamma): f = L + b; 2 damped trend (beta = param[2]): f = L + beta b;
   3 multiplicative trend: f = L b; 4 additive season s of period p (seasonal coefficient param[2]): f = L + b + s;
   5 multiplicative season: f = (L + b) s. r: [0] tag, [1] itype, [2] p, [3] L, [4] b, [5] position in the season,
   [6..6+p) the seasonal values. init: L0, b0, then the p seasonal values. */
void G05PMFT(int *mode, int *n, int *itype, int *p, double *param, double *init, double *var, double *r, int *state, double *e, int *en,
             double *x, int *lparam, int *linit, int *lr, int *lstate, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int ty = *itype, seas = ty >= 4, P = seas ? *p : 0, np = ty == 1 || ty == 3 ? 2 : 3;
    if (*mode < 0 || *mode > 2) FAIL(1, "%d", *mode);
    if (*n < 0) FAIL(2, "%d", *n);
    if (ty < 1 || ty > 5) FAIL(3, "%d", ty);
    if (seas && *p < 2) FAIL(4, "%d", *p);
    for (int i = 0; i < np; i++) {
        if (ty == 2 && i == 2 && !(param[i] > 0 && param[i] <= 1)) FAIL(52, "%d %.6g", i, param[i]);
        if (param[i] < 0 || param[i] > 1) FAIL(5, "%d %.6g", i, param[i]);
    }
    if (*mode != 1) {
        r[0] = 23; r[1] = ty; r[2] = P; r[3] = init[0]; r[4] = init[1]; r[5] = 0;
        for (int j = 0; j < P; j++) r[6 + j] = init[2 + j];
    } else if (r[0] != 23 || r[1] != ty || r[2] != P || r[5] < 0 || r[5] >= (P ? P : 1)) FAIL(8, NULL);
    if (*mode == 0) { *ifail = 0; return; }
    STATE(9);
    RNG(state);
    double a = param[0], g = param[1], d = np > 2 ? param[2] : 0, L = r[3], b = r[4], sd = sqrt(fmax(*var, 0));
    int pos = (int)r[5];
    for (int t = 0; t < *n; t++) {
        double *s = P ? r + 6 + pos : NULL, f, xt, Ln;
        f = ty == 1 ? L + b : ty == 2 ? L + d * b : ty == 3 ? L * b : ty == 4 ? L + b + *s : (L + b) * *s;
        xt = x[t] = f + gsl_ran_gaussian(rng, sd);
        if (ty == 1) Ln = a * xt + (1 - a) * (L + b);
        else if (ty == 2) Ln = a * xt + (1 - a) * (L + d * b);
        else if (ty == 3) Ln = a * xt + (1 - a) * L * b;
        else if (ty == 4) Ln = a * (xt - *s) + (1 - a) * (L + b);
        else Ln = *s > 0 ? a * xt / *s + (1 - a) * (L + b) : 0;
        if ((ty == 3 || ty == 5) && !(Ln > 0 && L > 0)) FAIL(12, NULL);
        b = ty == 3 ? g * Ln / L + (1 - g) * b : g * (Ln - L) + (1 - g) * (ty == 2 ? d * b : b);
        if (ty == 4) *s = d * (xt - Ln) + (1 - d) * *s;
        if (ty == 5) *s = d * xt / Ln + (1 - d) * *s;
        L = Ln;
        if (P) pos = (pos + 1) % P;
        r[3] = L; r[4] = b; r[5] = pos;
    }
    *ifail = 0;
}

/* ---- Random matrices ---- */

/* Q (m by m, column-major), Haar distributed: the Q of a Gaussian matrix's QR factors, columns signed by R's diagonal. */
static void haar(int m, int *state, double *Q)
{
    double tau[m], d[m];
    RNG(state);
    for (long i = 0; i < (long)m * m; i++) Q[i] = gsl_ran_gaussian(rng, 1.0);
    LAPACKE_dgeqrf(LAPACK_COL_MAJOR, m, m, Q, m, tau);
    for (int j = 0; j < m; j++) d[j] = Q[j + (long)j * m] < 0 ? -1 : 1;
    LAPACKE_dorgqr(LAPACK_COL_MAJOR, m, m, m, Q, m, tau);
    for (int j = 0; j < m; j++) for (int i = 0; i < m; i++) Q[i + (long)j * m] *= d[j];
}

/* side 'L': a <- Q a (Q m by m), 'R': a <- a Q (Q n by n), Q random orthogonal; init 'I': a is set to the identity
   first (the result is then Q's leading m by n block), 'N': the given a is transformed. */
void G05PXFT(int *sorder, const char *side, const char *init, int *m, int *n, int *state, double *a, int *lda, int *lstate,
             char *errbuf, int *ifail, int64_t side_len, int64_t init_len, int64_t errbuf_len)
{
    char sd = (char)toupper((unsigned char)side[0]), in = (char)toupper((unsigned char)init[0]);
    int M = *m, N = *n, left = sd == 'L', q;
    if (sd != 'L' && sd != 'R') FAIL(1, "%c", isalnum((unsigned char)sd) ? sd : '?');
    if (in != 'I' && in != 'N') FAIL(2, "%c", isalnum((unsigned char)in) ? in : '?');
    if (left && M <= 1) FAIL(3, "%c %d", sd, M);
    if (M < 1) FAIL(31, "%c %d", sd, M);
    if (!left && N <= 1) FAIL(4, "%c %d", sd, N);
    if (N < 1) FAIL(41, "%c %d", sd, N);
    if (*sorder == 1 ? *lda < M : *lda < N) FAIL(7, "%d %d", *lda, M);
    STATE(5);
    q = left ? M : N;
    double *Q = malloc((size_t)q * q * sizeof(double)), *y = malloc((size_t)M * N * sizeof(double));
    haar(q, state, Q);
    for (int i = 0; i < M; i++)
        for (int j = 0; j < N; j++) {
            double v = 0;
            for (int l = 0; l < q; l++) {
                double al = in == 'I' ? (left ? l == j : i == l) : left ? AT(a, *sorder, *lda, l, j) : AT(a, *sorder, *lda, i, l);
                v += left ? Q[i + (long)l * q] * al : al * Q[l + (long)j * q];
            }
            y[i + (long)j * M] = v;
        }
    for (int i = 0; i < M; i++) for (int j = 0; j < N; j++) AT(a, *sorder, *lda, i, j) = y[i + (long)j * M];
    free(Q); free(y);
    *ifail = 0;
}

/* Random correlation matrix with eigenvalues d (d >= 0, sum n): Q diag(d) Q' for a random orthogonal Q, then plane
   rotations (i, j), c_ii < 1 < c_jj, each setting one diagonal element to one; eps bounds the diagonal's error. */
void G05PYFT(int *sorder, int *n, double *d, double *eps, int *state, double *c, int *ldc, int *lstate, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n;
    double s = 0;
    if (N < 1) FAIL(1, "%d", N);
    for (int i = 0; i < N; i++) { if (d[i] < 0) FAIL(2, NULL); s += d[i]; }
    if (*eps < N * DBL_EPSILON) FAIL(3, "%.6g", *eps);
    if (fabs(s - N) > *eps * N) FAIL(22, NULL);
    if (*ldc < N) FAIL(6, "%d %d", *ldc, N);
    STATE(4);
    double *Q = malloc((size_t)N * N * sizeof(double)), *C = calloc((size_t)N * N, sizeof(double));
#define CC(i, j) C[(i) + (long)(j) * N]
    haar(N, state, Q);
    for (int i = 0; i < N; i++) for (int j = 0; j < N; j++) for (int l = 0; l < N; l++) CC(i, j) += Q[i + (long)l * N] * d[l] * Q[j + (long)l * N];
    for (;;) {
        int i = -1, j = -1;
        for (int l = 0; l < N; l++) {
            if (CC(l, l) < 1 - *eps && (i < 0 || CC(l, l) < CC(i, i))) i = l;
            if (CC(l, l) > 1 + *eps && (j < 0 || CC(l, l) > CC(j, j))) j = l;
        }
        if (i < 0 || j < 0) break;
        double aii = CC(i, i) - 1, ajj = CC(j, j) - 1, aij = CC(i, j), t = aii / (-aij - copysign(sqrt(aij * aij - aii * ajj), aij));
        double cs = 1 / sqrt(1 + t * t), sn = cs * t;   /* the smaller root t of aii + 2 t aij + t^2 ajj = 0: new c_ii = 1 */
        for (int l = 0; l < N; l++) { double u = CC(l, i), v = CC(l, j); CC(l, i) = cs * u + sn * v; CC(l, j) = -sn * u + cs * v; }
        for (int l = 0; l < N; l++) { double u = CC(i, l), v = CC(j, l); CC(i, l) = cs * u + sn * v; CC(j, l) = -sn * u + cs * v; }
        CC(i, i) = 1;
    }
    int bad = 0;
    for (int i = 0; i < N; i++) { bad |= fabs(CC(i, i) - 1) > *eps; for (int j = 0; j < N; j++) AT(c, *sorder, *ldc, i, j) = i == j && !bad ? 1 : CC(i, j); }
#undef CC
    free(Q); free(C);
    if (bad) FAIL(5, NULL);
    *ifail = 0;
}
