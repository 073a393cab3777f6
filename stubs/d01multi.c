/* Stand-in for the native library's D01 multidimensional quadrature routines (D01DAFT ... D01PAFT). */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <cubature.h>
#include <lapacke.h>
#include <gsl/gsl_integration.h>
#include <gsl/gsl_rng.h>
#include <gsl/gsl_sf_gamma.h>

/* The wrappers' helper delegates, called with the user's delegate first. */
typedef double (*d01_f1h)(void *f, double *y, int *iuser, double *ruser);
typedef double (*d01_f2h)(void *f, double *x, double *y, int *iuser, double *ruser);
typedef double (*d01_fnh)(void *f, int *ndim, double *x, int *iuser, double *ruser);
typedef void (*d01_vecfh)(void *f, int *ndim, double *x, double *fv, int *m, int *iuser, double *ruser);
typedef void (*d01_vregh)(void *f, int *ndim, double *x, int *j, double *c, double *d, int *m, int *iuser,
                          double *ruser);

/* Successive Gauss-Legendre rules of 1, 3, 7, ..., 255 points (GSL's glfixed nodes) of g over [a, b] until
   two successive results agree within tol; npts counts the evaluations. Returns 1 when they agreed. */
static int d01_rules(double (*g)(double, void *), void *p, double a, double b, double tol, double *ans, int *npts)
{
    static gsl_integration_glfixed_table *t[9];
    double prev = 0.0;
    for (int r = 1; r <= 8; r++) {
        int m = (1 << r) - 1;
        if (!t[r]) t[r] = gsl_integration_glfixed_table_alloc(m);
        *ans = 0.0;
        for (int i = 0; i < m; i++) {
            double x, w;
            gsl_integration_glfixed_point(a, b, i, &x, &w, t[r]);
            *ans += w * g(x, p);
        }
        *npts += m;
        if (r > 1 && fabs(*ans - prev) <= tol) return 1;
        prev = *ans;
    }
    return 0;
}

typedef struct {
    void *phi1, *phi1h, *phi2, *phi2h, *f, *fh; int *iuser; double *ruser;
    double y, tol; int npts, bad;
} d01da_t;

static double d01da_inner(double x, void *p)
{
    d01da_t *c = p;
    return ((d01_f2h)c->fh)(c->f, &x, &c->y, c->iuser, c->ruser);
}

static double d01da_outer(double y, void *p)
{
    d01da_t *c = p;
    double lo = ((d01_f1h)c->phi1h)(c->phi1, &y, c->iuser, c->ruser), hi = ((d01_f1h)c->phi2h)(c->phi2, &y, c->iuser, c->ruser), r;
    int n = 0;
    c->y = y;
    c->npts++;
    if (!d01_rules(d01da_inner, c, lo, hi, c->tol, &r, &n)) c->bad++;
    return r;
}

/* d01da: the outer integral over y and each inner one over x by d01_rules; ifail is 10 n + 1 when the
   outer integral did not converge (n inner ones did not either), 10 n when only n inner ones failed. */
void D01DAFT(double *ya, double *yb, void *phi1, void *phi1h, void *phi2, void *phi2h, void *f, void *fh,
             double *absacc, double *ans, int *npts, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    d01da_t c = { phi1, phi1h, phi2, phi2h, f, fh, iuser, ruser, 0.0, 0.0, 0, 0 };
    int n = 0, ok;
    c.tol = *ya != *yb ? *absacc / fabs(*yb - *ya) : *absacc;
    ok = d01_rules(d01da_outer, &c, *ya, *yb, *absacc, ans, &n);
    *npts = c.npts;
    if (ok && !c.bad) *ifail = 0;
    else if (!c.bad) stub_err(errbuf, errbuf_len, ifail, 1, 99999, NULL);
    else stub_err(errbuf, errbuf_len, ifail, 10 * c.bad + !ok, ok ? 99998 : 99997, "%d %d", 10 * c.bad + !ok, c.bad);
}

/* One integrand of n variables for libcubature: the helper fh(f, &n, x, ...), counted. */
typedef struct { void *f, *fh; int *iuser; double *ruser; int n, icoord; long nev; double r; } d01_nd;

static int d01_cub(unsigned nd, const double *x, void *p, unsigned fdim, double *fv)
{
    d01_nd *c = p;
    c->nev++;
    *fv = ((d01_fnh)c->fh)(c->f, &c->n, (double *)x, c->iuser, c->ruser);
    return 0;
}

/* hcubature bisects a region (2 rule points more) while it has made fewer than maxEval, so maxEval an odd
   multiple of its rule of 2^n + 2n^2 + 2n + 1 points keeps it within lim. */
static long d01_hlim(int n, long lim)
{
    long rule = (1L << n) + 2 * n * n + 2 * n + 1;
    return rule * ((lim / rule - 1) | 1);
}

/* d01fc: h-adaptive cubature over the hyper-rectangle [a, b] (libcubature hcubature) with the degree-7
   rule of 2^n + 2n^2 + 2n + 1 points, at most maxpts evaluations (and as many regions as lenwrk holds,
   n + 2 per region); at least minpts are made, by a second pass when the first made fewer and maxpts
   leaves room. minpts returns the number made in both, acc the relative error. */
void D01FCFT(int *ndim, double *a, double *b, int *minpts, int *maxpts, void *functn, void *fnctnh, double *eps,
             double *acc, int *lenwrk, double *wrkstr, double *finval, int *iuser, double *ruser, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int n = *ndim, rule = (1 << (n < 2 || n > 15 ? 2 : n)) + 2 * n * n + 2 * n + 1;
    long cap = (long)rule * (*lenwrk / (n + 2)), lim = cap < *maxpts ? cap : *maxpts;
    d01_nd c = { functn, fnctnh, iuser, ruser, n, 0, 0, 0.0 };
    double err = 0.0;
    *acc = *finval = 0.0;
    if (n < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n); return; }
    if (n > 15) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", n); return; }
    if (*minpts > *maxpts) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *minpts, *maxpts); return; }
    if (*eps <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%g", *eps); return; }
    if (*lenwrk < 2 * (n + 2)) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *lenwrk, 2 * (n + 2)); return; }
    if (*maxpts < rule) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *maxpts, rule); return; }
    lim = d01_hlim(n, lim);   /* the second pass has what the first left */
    hcubature(1, d01_cub, &c, n, a, b, lim, 0.0, *eps, ERROR_INDIVIDUAL, finval, &err);
    long room = lim - c.nev - rule;
    if (c.nev < *minpts && room > c.nev) {
        hcubature(1, d01_cub, &c, n, a, b, *minpts < room ? *minpts : room, 0.0, 0.0, ERROR_INDIVIDUAL, finval, &err);
    }
    *minpts = (int)c.nev;
    *acc = *finval != 0.0 ? err / fabs(*finval) : err;
    if (*acc <= *eps) *ifail = 0;
    else if (cap < *maxpts) stub_err(errbuf, errbuf_len, ifail, 3, 99992, NULL);
    else stub_err(errbuf, errbuf_len, ifail, 2, 99993, "%d %g", *maxpts, *eps);
}

/* The Korobov figure of merit P2 of the generator a, z_j = a^j mod N: the mean over the N lattice points
   of prod_j (1 + 2 pi^2 B2({k z_j / N})) - 1, B2(t) = t^2 - t + 1/6 (the lattice's worst-case error
   for periodic integrands of smoothness 2). */
static double d01_p2(int ndim, long N, long a)
{
    double s = 0.0;
    for (long k = 0; k < N; k++) {
        double p = 1.0;
        long z = 1;
        for (int j = 0; j < ndim; j++, z = z * a % N) {
            double t = (double)(k * z % N) / N;
            p *= 1.0 + 2.0 * M_PI * M_PI * (t * t - t + 1.0 / 6.0);
        }
        s += p;
    }
    return s / N - 1.0;
}

/* The optimal generator a of 1 .. N/2 prime to N: vk = (1, a, a^2, ...) mod N. */
static void d01_korobov(int ndim, long N, double *vk)
{
    long best = 1, z = 1;
    double pb = INFINITY;
    for (long a = 1; a <= N / 2; a++) {
        long g = N, h = a;
        while (h) { long t = g % h; g = h; h = t; }
        if (g != 1) continue;
        double p = d01_p2(ndim, N, a);
        if (p < pb) { pb = p; best = a; }
    }
    for (int j = 0; j < ndim; j++, z = z * best % N) vk[j] = (double)z;
}

static int d01_prime(long p)
{
    if (p < 2) return 0;
    for (long q = 2; q * q <= p; q++) if (p % q == 0) return 0;
    return 1;
}

/* d01gy: the optimal Korobov coefficients for npts (prime) points. */
void D01GYFT(int *ndim, int *npts, double *vk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*ndim < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *ndim); return; }
    if (*npts < 5) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", *npts); return; }
    if (!d01_prime(*npts)) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", *npts); return; }
    if ((double)*npts * *npts * DBL_EPSILON >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%d", *npts); return; }
    d01_korobov(*ndim, *npts, vk);
    *ifail = 0;
}

/* d01gz: the same for np1 np2 points, np1 > np2 both prime. */
void D01GZFT(int *ndim, int *np1, int *np2, double *vk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double N = (double)*np1 * *np2;
    if (*ndim < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *ndim); return; }
    if (*np1 < 5) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", *np1); return; }
    if (*np2 < 2) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%d", *np2); return; }
    if (*np1 <= *np2) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, "%d %d", *np1, *np2); return; }
    if (N > 2147483647.0) { stub_err(errbuf, errbuf_len, ifail, 3, 99995, "%d %d", *np1, *np2); return; }
    if (!d01_prime(*np1)) { stub_err(errbuf, errbuf_len, ifail, 4, 99994, "%d", *np1); return; }
    if (!d01_prime(*np2)) { stub_err(errbuf, errbuf_len, ifail, 5, 99993, "%d", *np2); return; }
    if (N * N * DBL_EPSILON >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 6, 99992, "%d %d", *np1, *np2); return; }
    d01_korobov(*ndim, (long)N, vk);
    *ifail = 0;
}

/* d01gd: the Korobov rule x_k = {k vk / npts + shift} averaged over nrand random shifts (GSL's mt19937,
   default seed); itrans 0 first applies the periodizing transformation t = 3u^2 - 2u^3 (weight 6u(1-u)),
   any other value none. Dimension j (1-based, as vecreg receives it) runs from c to d, which vecreg gives
   from the coordinates before it. Points go to vecfun m at a time, ndim by m column-major (sorder 1) or
   m by ndim row-major (sorder 2). err is the standard error of the nrand estimates. */
void D01GDFT(int *sorder, int *ndim, void *vecfun, void *vecfnh, void *vecreg, void *vcregh, int *npts, double *vk,
             int *nrand, int *itrans, double *res, double *err, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    enum { B = 128 };
    int n = *ndim, N = *npts;
    *res = *err = 0.0;
    if (n < 1 || n > 20) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n); return; }
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", N); return; }
    if (*nrand < 1) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", *nrand); return; }
    double *x = malloc((size_t)B * n * sizeof *x), c[B], d[B], fv[B], w[B], t[B * 20], sh[20], s1 = 0, s2 = 0;
    gsl_rng *rng = gsl_rng_alloc(gsl_rng_mt19937);
#define XI(i, j) x[*sorder == 2 ? (size_t)(i) * n + (j) : (size_t)(j) * m + (i)]
    for (int r = 0; r < *nrand; r++) {
        double est = 0.0;
        for (int j = 0; j < n; j++) sh[j] = gsl_rng_uniform(rng);
        for (int k0 = 0; k0 < N; k0 += B) {
            int m = N - k0 < B ? N - k0 : B;
            for (int i = 0; i < m; i++) {
                w[i] = 1.0;
                for (int j = 0; j < n; j++) {
                    double u = fmod(fmod((double)(k0 + i) * vk[j], N) / N + sh[j], 1.0);
                    t[i * n + j] = *itrans == 0 ? u * u * (3.0 - 2.0 * u) : u;
                    if (*itrans == 0) w[i] *= 6.0 * u * (1.0 - u);
                }
            }
            for (int j = 1; j <= n; j++) {
                ((d01_vregh)vcregh)(vecreg, ndim, x, &j, c, d, &m, iuser, ruser);
                for (int i = 0; i < m; i++) {
                    XI(i, j - 1) = c[i] + (d[i] - c[i]) * t[i * n + j - 1];
                    w[i] *= d[i] - c[i];
                }
            }
            ((d01_vecfh)vecfnh)(vecfun, ndim, x, fv, &m, iuser, ruser);
            for (int i = 0; i < m; i++) est += w[i] * fv[i];
        }
        est /= N;
        s1 += est;
        s2 += est * est;
    }
#undef XI
    *res = s1 / *nrand;
    if (*nrand > 1) *err = sqrt(fmax(0.0, (s2 - s1 * s1 / *nrand) / (*nrand - 1) / *nrand));
    gsl_rng_free(rng);
    free(x);
    *ifail = 0;
}

/* Polar coordinates p = (rho, th_1 .. th_n-1) of the n-ball to Cartesian x; returns the Jacobian. */
static double d01_polar(int n, const double *p, double *x)
{
    double s = p[0], jac = pow(p[0], n - 1);
    for (int k = 1; k < n; k++) {
        x[k - 1] = s * cos(p[k]);
        s *= sin(p[k]);
        jac *= pow(sin(p[k]), n - 1 - k);
    }
    x[n - 1] = s;
    return jac;
}

/* d01ja's integrand on the box libcubature sees: icoord 0 maps the unit cube to the ball by nested
   limits, icoord 1 maps the polar box to the ball, icoord 2 hands the polar coordinates to f; with
   radius 0 the region is the cube [-1, 1]^n and icoord 0 and 1 call f there. The 200000th evaluation
   is the last: a refinement that would pass it fails, and pcubature keeps the result before it. */
static int d01ja_cub(unsigned nd, const double *u, void *p, unsigned fdim, double *fv)
{
    d01_nd *c = p;
    double x[4], jac = 1.0, rest = c->r * c->r;
    int n = c->n;
    if (c->icoord == 1 && c->r > 0.0) jac = d01_polar(n, u, x);
    else if (c->icoord == 0 && c->r > 0.0)
        for (int k = 0; k < n; k++) {
            double h = sqrt(fmax(rest, 0.0));
            x[k] = h * u[k];
            jac *= h;
            rest -= x[k] * x[k];
        }
    else {
        if (c->icoord == 2) jac = d01_polar(n, u, x);
        memcpy(x, u, n * sizeof *x);
    }
    if (c->nev == 200000) return 1;
    c->nev++;
    *fv = jac * ((d01_fnh)c->fh)(c->f, &c->n, x, c->iuser, c->ruser);
    return 0;
}

/* d01ja_cub for pcubature on the unit cube, s_k taken to lo + (hi - lo) t with t = s (3 - s)/2. pcubature's
   grids hold the ends of each dimension and are symmetric about its middle; on the box these fall where the
   integrand and its Jacobian vanish or repeat, and its first error estimate can be 0; t moves the middle to 5/8. */
typedef struct { d01_nd *c; const double *lo, *hi; } d01ja_p;

static int d01ja_pcub(unsigned nd, const double *s, void *p, unsigned fdim, double *fv)
{
    d01ja_p *q = p;
    double u[4], w = 1.0;
    for (unsigned k = 0; k < nd; k++) {
        u[k] = q->lo[k] + (q->hi[k] - q->lo[k]) * s[k] * (3.0 - s[k]) / 2.0;
        w *= (q->hi[k] - q->lo[k]) * (3.0 - 2.0 * s[k]) / 2.0;
    }
    if (d01ja_cub(nd, u, q->c, fdim, fv)) return 1;
    *fv *= w;
    return 0;
}

/* d01ja: the integral over the n-ball of the given radius (n = 2 .. 4; radius 0: the cube [-1, 1]^n) by
   libcubature on a box: methods 1 and 4 p-adaptive (pcubature, through d01ja_pcub), 0, 2 and 3 h-adaptive
   (hcubature), at most 200000 evaluations (hcubature's maxEval by d01_hlim); icoord as for
   d01ja_cub (methods 3 and 4 take polar f, icoord 2). */
void D01JAFT(void *f, void *fh, int *ndim, double *radius, double *epsa, double *epsr, int *method, int *icoord,
             double *result, double *esterr, int *nevals, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int n = *ndim, ball = *radius > 0.0 || *icoord == 2;
    d01_nd c = { f, fh, iuser, ruser, n, *icoord, 0, *radius };
    double lo[4], hi[4];
    *result = *esterr = 0.0;
    *nevals = 0;
    if (n < 2) { stub_err(errbuf, errbuf_len, ifail, 4, 99998, "%d", n); return; }
    if (n > 4) { stub_err(errbuf, errbuf_len, ifail, 4, 99999, "%d", n); return; }
    if (*radius < 0.0) { stub_err(errbuf, errbuf_len, ifail, 4, 99990, "%g", *radius); return; }
    if (*method == 3 && *icoord != 2) { stub_err(errbuf, errbuf_len, ifail, 4, 99992, "%d", *icoord); return; }
    if (*method == 4 && *icoord != 2) { stub_err(errbuf, errbuf_len, ifail, 4, 99991, "%d", *icoord); return; }
    if (*method != 3 && *method != 4 && *icoord == 2) { stub_err(errbuf, errbuf_len, ifail, 4, 99993, "%d", *method); return; }
    for (int k = 0; k < n; k++) {
        int polar = ball && *icoord != 0;
        lo[k] = polar ? 0.0 : -1.0;
        hi[k] = !polar ? 1.0 : k == 0 ? *radius : k == n - 1 ? 2.0 * M_PI : M_PI;
    }
    d01ja_p q = { &c, lo, hi };
    double zero[4] = { 0.0 }, one[4] = { 1.0, 1.0, 1.0, 1.0 };
    if (*method == 1 || *method == 4)
        pcubature(1, d01ja_pcub, &q, n, zero, one, d01_hlim(n, 200000), *epsa, *epsr, ERROR_INDIVIDUAL, result, esterr);
    else hcubature(1, d01ja_cub, &c, n, lo, hi, d01_hlim(n, 200000), *epsa, *epsr, ERROR_INDIVIDUAL, result, esterr);
    *nevals = (int)c.nev;
    if (*esterr <= fmax(*epsa, *epsr * fabs(*result))) *ifail = 0;
    else if (*method < 3) stub_err(errbuf, errbuf_len, ifail, 3, 99989, NULL);
    else stub_err(errbuf, errbuf_len, ifail, *method - 2, 99988, NULL);
}

/* Sum of f over the Grundmann-Moeller points of one level: the barycentric (2 beta_j + 1)/den for every
   beta of n + 1 parts summing to left. */
static double d01pa_sum(d01_nd *c, const double *v, int ld, int so, int left, int part, int *beta, double den)
{
    int n = c->n;
    double s = 0.0, x[64];
    if (part == n) {
        beta[n] = left;
        for (int j = 0; j < n; j++) {
            x[j] = 0.0;
            for (int i = 0; i <= n; i++) x[j] += (2 * beta[i] + 1) / den * v[so == 2 ? i * ld + j : i + j * ld];
        }
        c->nev++;
        return ((d01_fnh)c->fh)(c->f, &c->n, x, c->iuser, c->ruser);
    }
    for (int b = 0; b <= left; b++) {
        beta[part] = b;
        s += d01pa_sum(c, v, ld, so, left - b, part + 1, beta, den);
    }
    return s;
}

/* d01pa: the Grundmann-Moeller rules over the simplex whose n + 1 vertices are the rows of vert (vertex
   i, coordinate j at vert[i + j ldvert], sorder 1): rule q (degree 2q - 1) goes to finvls[q - 1] for
   q = minord + 1 .. maxord, the earlier ones are kept; minord returns maxord, esterr the difference of
   the last two rules (of the last one alone when it is the first). */
void D01PAFT(int *sorder, int *ndim, double *vert, int *ldvert, int *sdvert, void *functn, void *fnctnh, int *minord,
             int *maxord, double *finvls, double *esterr, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int n = *ndim, ld = *sorder == 2 ? *sdvert : *ldvert, beta[65], ipiv[64];
    d01_nd c = { functn, fnctnh, iuser, ruser, n, 0, 0, 0.0 };
    double vol = 1.0;
    *esterr = 0.0;
    if (n < 2 || n > 63) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", n); return; }
    if (*ldvert < n + 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", *ldvert, n); return; }
    if (*sdvert < 2 * (n + 1)) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *sdvert, n); return; }
    if (*minord < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d", *minord); return; }
    if (*maxord <= *minord) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", *maxord, *minord); return; }
    double *e = malloc((size_t)n * n * sizeof *e);
#define V(i, j) vert[*sorder == 2 ? (size_t)(i) * ld + (j) : (i) + (size_t)(j) * ld]
    for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) e[i + j * n] = V(i + 1, j) - V(0, j);
#undef V
    if (LAPACKE_dgetrf(LAPACK_COL_MAJOR, n, n, e, n, ipiv) > 0) vol = 0.0;
    for (int i = 0; i < n && vol != 0.0; i++) vol *= fabs(e[i + i * n]) / (i + 1);
    free(e);
    if (vol == 0.0 || !isfinite(vol)) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, NULL); return; }
    for (int q = *minord + 1; q <= *maxord; q++) {
        int s = q - 1, d = 2 * s + 1;
        double tot = 0.0;
        for (int i = 0; i <= s; i++) {
            double den = d + n - 2 * i;
            double w = (i % 2 ? -1.0 : 1.0) * exp(d * log(den) - 2 * s * M_LN2 - gsl_sf_lnfact(i)
                                                  - gsl_sf_lnfact(d + n - i) + gsl_sf_lnfact(n));
            tot += w * d01pa_sum(&c, vert, ld, *sorder, s - i, 0, beta, den);
        }
        finvls[q - 1] = vol * tot;
    }
    *esterr = fabs(finvls[*maxord - 1] - (*maxord > 1 ? finvls[*maxord - 2] : 0.0));
    *minord = *maxord;
    *ifail = 0;
}
