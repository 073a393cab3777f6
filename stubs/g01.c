/* Stand-in for the native library's G01 basic statistics routines (moments, tables, tests, scores, tail probabilities). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_randist.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_integration.h>
#include <gsl/gsl_sf_gamma.h>
#include <gsl/gsl_sort_double.h>
#include <gsl/gsl_statistics_double.h>

#define NLIM 1000 /* subintervals for the adaptive quadratures */

/* Moments of a frequency distribution: k class boundaries x (non-decreasing), class i from x[i] to
   x[i+1] counted at its midpoint with frequency ifreq[i] (i < k-1). s2 is the standard deviation
   (divisor n-1), s3 = m3 / s^3 and s4 = m4 / s^4 - 3 with m_r the r-th central moment (divisor n). */
void G01ADFT(int *k, const double *x, const int *ifreq, double *xmean, double *s2, double *s3, double *s4,
             int *n, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int kk = *k, i;
    double sf = 0, sx = 0, m2 = 0, m3 = 0, m4 = 0;
    if (kk <= 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", kk); return; }
    for (i = 1; i < kk; i++)
        if (x[i] < x[i - 1]) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %g %g", i + 1, x[i - 1], x[i]); return; }
    for (i = 0; i < kk - 1; i++) {
        if (ifreq[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL); return; }
        sf += ifreq[i]; sx += ifreq[i] * 0.5 * (x[i] + x[i + 1]);
    }
    *n = (int)sf;
    if (sf == 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL); return; }
    *xmean = sx / sf;
    if (sf < 2) { *s2 = *s3 = *s4 = 0; stub_err(errbuf, errbuf_len, ifail, 4, 99997, NULL); return; }
    for (i = 0; i < kk - 1; i++) {
        double d = 0.5 * (x[i] + x[i + 1]) - *xmean;
        m2 += ifreq[i] * d * d; m3 += ifreq[i] * d * d * d; m4 += ifreq[i] * d * d * d * d;
    }
    double s = sqrt(m2 / (sf - 1));
    *s2 = s;
    *s3 = s > 0 ? m3 / sf / (s * s * s) : 0;
    *s4 = s > 0 ? m4 / sf / (s * s * s * s) - 3 : 0;
    *ifail = 0;
}

/* Frequency table of n values in k classes: class 0 is x < cb[0], class j is cb[j-1] <= x < cb[j],
   class k-1 is x >= cb[k-2]. iclass = 1: cb holds k-1 ascending boundaries; otherwise they are set
   equally spaced from the smallest to the largest value. */
void G01AEFT(int *n, int *k, const double *x, int *iclass, double *cb, int *ifreq, double *xmin, double *xmax,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, kk = *k, i, j;
    if (kk < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", kk); return; }
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", nn); return; }
    *xmin = *xmax = x[0];
    for (i = 1; i < nn; i++) { if (x[i] < *xmin) *xmin = x[i]; if (x[i] > *xmax) *xmax = x[i]; }
    if (*iclass == 1) {
        for (i = 0; i + 1 < kk - 1; i++)
            if (!(cb[i] < cb[i + 1])) {
                stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %g %d %g %d %d", i + 1, cb[i], i + 2, cb[i + 1], i + 1, i + 2);
                return;
            }
    } else if (kk == 2) cb[0] = 0.5 * (*xmin + *xmax);
    else for (i = 0; i < kk - 1; i++) cb[i] = *xmin + i * (*xmax - *xmin) / (kk - 2);
    for (j = 0; j < kk; j++) ifreq[j] = 0;
    for (i = 0; i < nn; i++) {
        for (j = 0; j < kk - 1 && x[i] >= cb[j]; j++) ;
        ifreq[j]++;
    }
    *ifail = 0;
}

/* Chi-squared test of independence for an (m-1) by (n-1) table; row m and column n receive the
   totals. The wrapper sends the table transposed (nobs_c[n][ldnob]), so cell (i,j) is at
   j*ldnob + i; pred likewise. num = 1 on entry drops rows and columns that are all zero. A 2 by 2
   table with an expected value below 5 gets Fisher's exact test instead: p receives the
   probabilities of every table with the same margins (num of them on exit, ordered by cell (1,1))
   and npos the position of the observed one; otherwise num = 0, p[0] is the upper chi-squared
   probability and npos the number of positive cells. m1, n1: rows and columns used. */
void G01AFFT(int *sorder, int *ldnob, int *ldpred, int *m, int *n, int *nobs, int *num, double *pred, double *chis,
             double *p, int *npos, int *ndf, int *m1, int *n1, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int mm = *m, nc = *n, ld = *ldnob, lp = *ldpred, r = mm - 1, c = nc - 1, i, j, t;
#define OB(i, j) nobs[(j) * ld + (i)]
#define PR(i, j) pred[(j) * lp + (i)]
    if (mm <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", mm); return; }
    if (nc <= 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", nc); return; }
    if (ld < mm) { stub_err(errbuf, errbuf_len, ifail, 4, 99997, "%d %d", ld, mm); return; }
    if (lp < mm) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%d %d", lp, mm); return; }
    long tot = 0;
    for (i = 0; i < r; i++)
        for (j = 0; j < c; j++) {
            if (OB(i, j) < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL); return; }
            tot += OB(i, j);
        }
    if (tot == 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL); return; }
    if (*num == 1) { /* compact: move the non-zero rows, then the non-zero columns, to the front */
        int rr = 0, cc = 0;
        for (i = 0; i < r; i++) {
            long s = 0;
            for (j = 0; j < c; j++) s += OB(i, j);
            if (s > 0) { for (j = 0; j < c; j++) OB(rr, j) = OB(i, j); rr++; }
        }
        for (i = rr; i < r; i++) for (j = 0; j < c; j++) OB(i, j) = 0;
        for (j = 0; j < c; j++) {
            long s = 0;
            for (i = 0; i < r; i++) s += OB(i, j);
            if (s > 0) { for (i = 0; i < r; i++) OB(i, cc) = OB(i, j); cc++; }
        }
        for (j = cc; j < c; j++) for (i = 0; i < r; i++) OB(i, j) = 0;
        r = rr; c = cc;
    }
    for (i = 0; i < mm - 1; i++) { OB(i, nc - 1) = 0; for (j = 0; j < c; j++) OB(i, nc - 1) += OB(i, j); }
    for (j = 0; j < nc - 1; j++) { OB(mm - 1, j) = 0; for (i = 0; i < r; i++) OB(mm - 1, j) += OB(i, j); }
    OB(mm - 1, nc - 1) = (int)tot;
    *m1 = r; *n1 = c;
    if (r < 2 || c < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, NULL); return; }
    double chi = 0, emin = 1e300;
    int pos = 0;
    for (i = 0; i < mm; i++) for (j = 0; j < nc; j++) PR(i, j) = 0;
    for (i = 0; i < r; i++)
        for (j = 0; j < c; j++) {
            double e = (double)OB(i, nc - 1) * OB(mm - 1, j) / tot, d = OB(i, j) - e;
            PR(i, j) = e;
            if (e < emin) emin = e;
            if (e > 0) chi += d * d / e;
            if (OB(i, j) > 0) pos++;
        }
    for (i = 0; i < r; i++) PR(i, nc - 1) = OB(i, nc - 1);
    for (j = 0; j < c; j++) PR(mm - 1, j) = OB(mm - 1, j);
    PR(mm - 1, nc - 1) = (double)tot;
    *chis = chi;
    *ndf = (r - 1) * (c - 1);
    if (r == 2 && c == 2 && emin < 5) {
        int r1 = OB(0, nc - 1), c1 = OB(mm - 1, 0), lo = r1 + c1 - (int)tot > 0 ? r1 + c1 - (int)tot : 0,
            hi = r1 < c1 ? r1 : c1;
        for (t = lo; t <= hi; t++) p[t - lo] = gsl_ran_hypergeometric_pdf(t, c1, (unsigned)tot - c1, r1);
        *num = hi - lo + 1;
        *npos = OB(0, 0) - lo + 1;
    } else {
        *num = 0;
        p[0] = gsl_cdf_chisq_Q(chi, *ndf);
        *npos = pos;
    }
    *ifail = 0;
#undef OB
#undef PR
}

static int cmp_double(const void *a, const void *b)
{
    double u = *(const double *)a, v = *(const double *)b;
    return u < v ? -1 : u > v;
}

/* Tukey's five-number summary: minimum, lower hinge, median, upper hinge, maximum. The median is at
   depth (n+1)/2, the hinges at depth (floor of that + 1)/2 from either end; a half depth averages
   the two neighbouring order statistics. */
void G01ALFT(int *n, const double *x, int *iwrk, double *res, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n;
    if (nn < 5) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    double *s = malloc(nn * sizeof(double));
    memcpy(s, x, nn * sizeof(double));
    qsort(s, nn, sizeof(double), cmp_double);
    double dm = (nn + 1) / 2.0, dh = (floor(dm) + 1) / 2.0;
    int a = (int)floor(dh) - 1, b = (int)ceil(dh) - 1;
    res[0] = s[0];
    res[1] = 0.5 * (s[a] + s[b]);
    res[2] = 0.5 * (s[(int)floor(dm) - 1] + s[(int)ceil(dm) - 1]);
    res[3] = 0.5 * (s[nn - 1 - a] + s[nn - 1 - b]);
    res[4] = s[nn - 1];
    free(s);
    *ifail = 0;
}

/* Quantiles of rv (sorted in place) at the probabilities q, by linear interpolation between order
   statistics at position (n-1) q (GSL). */
void G01AMFT(int *n, double *rv, int *nq, const double *q, double *qv, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, m = *nq, i;
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", nn); return; }
    if (m < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d", m); return; }
    for (i = 0; i < m; i++) if (q[i] < 0 || q[i] > 1) { stub_err(errbuf, errbuf_len, ifail, 3, 3, NULL); return; }
    for (i = 1; i < m; i++) if (q[i] < q[i - 1]) { stub_err(errbuf, errbuf_len, ifail, 4, 4, NULL); return; }
    gsl_sort(rv, 1, nn);
    for (i = 0; i < m; i++) qv[i] = gsl_stats_quantile_from_sorted_data(rv, 1, nn, q[i]);
    *ifail = 0;
}

/* Binomial(n, p): P(X <= k), P(X > k), P(X = k). */
void G01BJFT(int *n, double *p, int *k, double *plek, double *pgtk, double *peqk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nn = *n, kk = *k;
    double pp = *p;
    if (nn < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    if (pp <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%g", pp); return; }
    if (pp >= 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99993, "%g", pp); return; }
    if (kk < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d", kk); return; }
    if (kk > nn) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %d", kk, nn); return; }
    if (nn * pp * (1 - pp) > 1e6) { stub_err(errbuf, errbuf_len, ifail, 5, 99995, NULL); return; }
    *plek = gsl_cdf_binomial_P(kk, pp, nn);
    *pgtk = gsl_cdf_binomial_Q(kk, pp, nn);
    *peqk = gsl_ran_binomial_pdf(kk, pp, nn);
    *ifail = 0;
}

/* Poisson(rlamda): P(X <= k), P(X > k), P(X = k). */
void G01BKFT(double *rlamda, int *k, double *plek, double *pgtk, double *peqk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    double lam = *rlamda;
    int kk = *k;
    if (lam <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%g", lam); return; }
    if (kk < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", kk); return; }
    if (lam > 1e6) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%g", lam); return; }
    *plek = gsl_cdf_poisson_P(kk, lam);
    *pgtk = gsl_cdf_poisson_Q(kk, lam);
    *peqk = gsl_ran_poisson_pdf(kk, lam);
    *ifail = 0;
}

/* Hypergeometric: k of the l marked objects in a sample of m from n. P(X <= k), P(X > k), P(X = k). */
void G01BLFT(int *n, int *l, int *m, int *k, double *plek, double *pgtk, double *peqk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nn = *n, ll = *l, mm = *m, kk = *k;
    if (nn < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    if (ll < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", ll); return; }
    if (ll > nn) { stub_err(errbuf, errbuf_len, ifail, 2, 89998, "%d %d", ll, nn); return; }
    if (mm < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d", mm); return; }
    if (mm > nn) { stub_err(errbuf, errbuf_len, ifail, 3, 89997, "%d %d", mm, nn); return; }
    if (kk < 0) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%d", kk); return; }
    if (kk > ll) { stub_err(errbuf, errbuf_len, ifail, 4, 89996, "%d %d", kk, ll); return; }
    if (kk > mm) { stub_err(errbuf, errbuf_len, ifail, 4, 79996, "%d %d", kk, mm); return; }
    if (kk < ll + mm - nn) { stub_err(errbuf, errbuf_len, ifail, 4, 69996, "%d %d %d %d", kk, ll, mm, ll + mm - nn); return; }
    if (nn > 1 && (double)ll * mm * (nn - ll) * (nn - mm) / ((double)nn * nn * (nn - 1)) > 1e6) {
        stub_err(errbuf, errbuf_len, ifail, 6, 99994, NULL); return;
    }
    *plek = gsl_cdf_hypergeometric_P(kk, ll, nn - ll, mm);
    *pgtk = gsl_cdf_hypergeometric_Q(kk, ll, nn - ll, mm);
    *peqk = gsl_ran_hypergeometric_pdf(kk, ll, nn - ll, mm);
    *ifail = 0;
}

/* ---- Order statistics of n standard normal values, by numerical integration ---- */

typedef struct { int n, i, j, p; double y, lnc; } os_par;

/* ln Phi(x) and ln(1 - Phi(x)), each from the tail that keeps it accurate. */
static double lnP(double x) { return log(gsl_cdf_ugaussian_P(x)); }
static double lnQ(double x) { return log(gsl_cdf_ugaussian_Q(x)); }

/* x^p phi(x) C Phi(x)^(i-1) (1-Phi(x))^(n-i): integrates to E(X_(i)^p). */
static double os_single(double x, void *v)
{
    os_par *a = v;
    double e = a->lnc - 0.5 * x * x - 0.5 * log(2 * M_PI);
    if (a->i > 1) e += (a->i - 1) * lnP(x);
    if (a->n > a->i) e += (a->n - a->i) * lnQ(x);
    return (a->p == 1 ? x : x * x) * exp(e);
}

/* Inner integrand of E(X_(i) X_(j)), i < j, at X_(j) = y: x phi(x) Phi(x)^(i-1) (Phi(y)-Phi(x))^(j-i-1). */
static double os_inner(double x, void *v)
{
    os_par *a = v;
    double e = -0.5 * x * x - 0.5 * log(2 * M_PI);
    if (a->i > 1) e += (a->i - 1) * lnP(x);
    if (a->j - a->i > 1) {
        double d = a->y <= 0 ? gsl_cdf_ugaussian_P(a->y) - gsl_cdf_ugaussian_P(x)
                             : gsl_cdf_ugaussian_Q(x) - gsl_cdf_ugaussian_Q(a->y);
        if (d <= 0) return 0;
        e += (a->j - a->i - 1) * log(d);
    }
    return x * exp(e);
}

static gsl_integration_workspace *os_w1, *os_w2;

/* Outer integrand: y phi(y) C (1-Phi(y))^(n-j) times the inner integral over x < y. */
static double os_outer(double y, void *v)
{
    os_par *a = v;
    double res, err;
    a->y = y;
    gsl_function f = { os_inner, a };
    gsl_integration_qag(&f, -12, y, 1e-13, 1e-11, NLIM, GSL_INTEG_GAUSS41, os_w2, &res, &err);
    double e = a->lnc - 0.5 * y * y - 0.5 * log(2 * M_PI);
    if (a->n > a->j) e += (a->n - a->j) * lnQ(y);
    return y * exp(e) * res;
}

/* E(X_(i)^p) for p = 1 or 2 (i = 1..n), with the quadrature's error estimate in *err. */
static double os_moment(int n, int i, int p, double epsabs, double *err)
{
    os_par a = { n, i, i, p, 0, log((double)n) + gsl_sf_lnchoose(n - 1, i - 1) };
    gsl_function f = { os_single, &a };
    double res;
    gsl_integration_qag(&f, -12, 12, epsabs, 1e-12, NLIM, GSL_INTEG_GAUSS61, os_w1, &res, err);
    return res;
}

/* E(X_(i) X_(j)) for i < j. */
static double os_product(int n, int i, int j)
{
    os_par a = { n, i, j, 1, 0, gsl_sf_lnfact(n) - gsl_sf_lnfact(i - 1) - gsl_sf_lnfact(j - i - 1) - gsl_sf_lnfact(n - j) };
    gsl_function f = { os_outer, &a };
    double res, err;
    gsl_integration_workspace *w = gsl_integration_workspace_alloc(NLIM);
    gsl_integration_qag(&f, -12, 12, 1e-12, 1e-10, NLIM, GSL_INTEG_GAUSS41, w, &res, &err);
    gsl_integration_workspace_free(w);
    return res;
}

static void os_open(void)
{
    gsl_set_error_handler_off();
    os_w1 = gsl_integration_workspace_alloc(NLIM);
    os_w2 = gsl_integration_workspace_alloc(NLIM);
}

static void os_close(void)
{
    gsl_integration_workspace_free(os_w1);
    gsl_integration_workspace_free(os_w2);
}

/* Expected values of the n standard normal order statistics into pp (ascending), each integrated to
   within etol/10; returns the largest error estimate. Uses E(X_(i)) = -E(X_(n+1-i)). */
static double normal_scores(int n, double *pp, double etol)
{
    double emax = 0, err;
    int i;
    os_open();
    for (i = n; 2 * i > n; i--) {
        pp[i - 1] = os_moment(n, i, 1, etol / 10, &err);
        pp[n - i] = -pp[i - 1];
        if (err > emax) emax = err;
    }
    if (n % 2) pp[n / 2] = 0;
    os_close();
    return emax;
}

/* Exact normal scores. iemode = 1 only asks for the workspace length (into work[0]); iemode = 0
   computes pp to within etol and returns the error estimate in errest. */
void G01DAFT(int *iemode, int *n, double *pp, double *etol, double *errest, double *work, int *iw, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int nn = *n;
    if (*iemode == 1) { work[0] = nn > 1 ? nn : 1; *ifail = 0; return; }
    if (nn <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", nn); return; }
    if (*etol <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%g", *etol); return; }
    if (*iw < nn) { stub_err(errbuf, errbuf_len, ifail, 4, 99999, "%d", nn); return; }
    *errest = normal_scores(nn, pp, *etol);
    if (*errest > *etol) { stub_err(errbuf, errbuf_len, ifail, 3, 99996, NULL); return; }
    *ifail = 0;
}

/* Blom's approximate normal scores: pp[i-1] = Phi^-1((i - 3/8) / (n + 1/4)). */
void G01DBFT(int *n, double *pp, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, i;
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    for (i = 1; i <= nn; i++) pp[i - 1] = gsl_cdf_ugaussian_Pinv((i - 0.375) / (nn + 0.25));
    *ifail = 0;
}

/* Variance-covariance matrix of the n standard normal order statistics, packed by rows of the lower
   triangle (element (i,j), i >= j, at i(i-1)/2 + j - 1). cov = E(X_(i) X_(j)) - E(X_(i)) E(X_(j)),
   all integrated numerically, so exp1, exp2 (the two largest scores) and sumssq (their sum of
   squares) are not needed. Uses cov(i,j) = cov(n+1-j, n+1-i). */
void G01DCFT(int *n, double *exp1, double *exp2, double *sumssq, double *vec, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nn = *n, i, j;
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    double *mu = malloc(nn * sizeof(double)), err;
    normal_scores(nn, mu, 1e-11);
    os_open();
    for (i = 1; i <= nn; i++)
        for (j = 1; j <= i; j++) {
            if (i + j > nn + 1) continue; /* filled from its mirror */
            double v = (i == j ? os_moment(nn, i, 2, 1e-13, &err) : os_product(nn, j, i)) - mu[i - 1] * mu[j - 1];
            int mi = nn + 1 - j, mj = nn + 1 - i;
            vec[i * (i - 1) / 2 + j - 1] = v;
            vec[mi * (mi - 1) / 2 + mj - 1] = v;
        }
    os_close();
    free(mu);
    *ifail = 0;
}

static double poly(const double *c, int nc, double x)
{
    double r = 0;
    while (nc--) r = r * x + c[nc];
    return r;
}

/* Shapiro-Wilk W for the ordered sample x and its p-value, by Royston's algorithm (AS R94, 1995):
   coefficients a[0..n/2-1] (for x(n) - x(1), x(n-1) - x(2), ...) from Blom's scores with polynomial
   corrections for the two outermost, and a normalising transformation of W for the p-value. */
void G01DDFT(const double *x, int *n, int *calwts, double *a, double *w, double *pw, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const double c1[] = { 0, 0.221157, -0.147981, -2.07119, 4.434685, -2.706056 },
                        c2[] = { 0, 0.042981, -0.293762, -1.752461, 5.682633, -3.582633 },
                        c3[] = { 0.544, -0.39978, 0.025054, -6.714e-4 }, c4[] = { 1.3822, -0.77857, 0.062767, -0.0020322 },
                        c5[] = { -1.5861, -0.31082, -0.083751, 0.0038915 }, c6[] = { -0.4803, -0.082676, 0.0030302 };
    int nn = *n, h = nn / 2, i;
    *w = *pw = 0;
    if (nn < 3) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d", nn); return; }
    if (nn > 5000) { stub_err(errbuf, errbuf_len, ifail, 21, 21, "%d %d", nn, 5000); return; }
    for (i = 1; i < nn; i++)
        if (x[i] < x[i - 1]) {
            int c = i < nn - 1 ? i : nn - 2; /* three neighbours around the descent, 1-based c..c+2 */
            stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d %g %d %g %d %g", c, x[c - 1], c + 1, x[c], c + 2, x[c + 1]);
            return;
        }
    if (x[nn - 1] - x[0] <= 0) { stub_err(errbuf, errbuf_len, ifail, 11, 11, NULL); return; }
    if (*calwts) {
        if (nn == 3) a[0] = sqrt(0.5);
        else {
            double *m = malloc(h * sizeof(double)), s2 = 0;
            for (i = 0; i < h; i++) { m[i] = -gsl_cdf_ugaussian_Pinv((i + 1 - 0.375) / (nn + 0.25)); s2 += 2 * m[i] * m[i]; }
            double u = 1 / sqrt((double)nn), fac;
            a[0] = m[0] / sqrt(s2) + poly(c1, 6, u);
            int i1 = 1;
            if (nn > 5) {
                a[1] = m[1] / sqrt(s2) + poly(c2, 6, u);
                fac = sqrt((s2 - 2 * m[0] * m[0] - 2 * m[1] * m[1]) / (1 - 2 * a[0] * a[0] - 2 * a[1] * a[1]));
                i1 = 2;
            } else fac = sqrt((s2 - 2 * m[0] * m[0]) / (1 - 2 * a[0] * a[0]));
            for (i = i1; i < h; i++) a[i] = m[i] / fac;
            free(m);
        }
    }
    double mean = 0, ss = 0, b = 0;
    for (i = 0; i < nn; i++) mean += x[i];
    mean /= nn;
    for (i = 0; i < nn; i++) ss += (x[i] - mean) * (x[i] - mean);
    for (i = 0; i < h; i++) b += a[i] * (x[nn - 1 - i] - x[i]);
    *w = b * b / ss;
    if (*w > 1) *w = 1;
    if (nn == 3) {
        *pw = 6 / M_PI * (asin(sqrt(*w)) - M_PI / 3);
        if (*pw < 0) *pw = 0;
    } else {
        double w1 = log(1 - *w), y, mu, s;
        if (nn <= 11) {
            double g = -2.273 + 0.459 * nn;
            y = w1 >= g ? INFINITY : -log(g - w1);
            mu = poly(c3, 4, nn); s = exp(poly(c4, 4, nn));
        } else {
            double l = log((double)nn);
            y = w1;
            mu = poly(c5, 4, l); s = exp(poly(c6, 3, l));
        }
        *pw = gsl_cdf_ugaussian_Q((y - mu) / s);
    }
    *ifail = 0;
}

static const double *rank_x;
static int cmp_index(const void *a, const void *b)
{
    int i = *(const int *)a, j = *(const int *)b;
    return rank_x[i] < rank_x[j] ? -1 : rank_x[i] > rank_x[j] ? 1 : i - j;
}

/* Rank scores of x. scores: R ranks, B Blom, T Tukey, V van der Waerden, N exact normal scores,
   S Savage (expected exponential order statistics, sum over j = n-r+1..n of 1/j). ties: A average
   of the tied scores, L lowest, H highest, C consecutive ranks in the order of the data. */
void G01DHFT(const char *scores, const char *ties, int *n, const double *x, double *r, int *iwrk, char *errbuf,
             int *ifail, int64_t scores_len, int64_t ties_len, int64_t errbuf_len)
{
    int nn = *n, i, j, t;
    char sc = scores_len > 0 ? scores[0] : ' ', ti = ties_len > 0 ? ties[0] : ' ';
    if (!strchr("RBTVNS", sc) || !sc) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%c", sc); return; }
    if (!strchr("ALHC", ti) || !ti) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%c", ti); return; }
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    double *s = malloc(nn * sizeof(double));
    if (sc == 'N') normal_scores(nn, s, 1e-10);
    for (i = 1; i <= nn; i++) {
        double v = i;
        if (sc == 'B') v = gsl_cdf_ugaussian_Pinv((i - 0.375) / (nn + 0.25));
        else if (sc == 'T') v = gsl_cdf_ugaussian_Pinv((i - 1.0 / 3) / (nn + 1.0 / 3));
        else if (sc == 'V') v = gsl_cdf_ugaussian_Pinv(i / (nn + 1.0));
        else if (sc == 'S') for (v = 0, j = nn - i + 1; j <= nn; j++) v += 1.0 / j;
        if (sc != 'N') s[i - 1] = v;
    }
    for (i = 0; i < nn; i++) iwrk[i] = i;
    rank_x = x;
    qsort(iwrk, nn, sizeof(int), cmp_index);
    for (i = 0; i < nn; i = j) {
        for (j = i + 1; j < nn && x[iwrk[j]] == x[iwrk[i]]; j++) ;
        double avg = 0;
        for (t = i; t < j; t++) avg += s[t];
        avg /= j - i;
        for (t = i; t < j; t++)
            r[iwrk[t]] = ti == 'A' ? avg : ti == 'L' ? s[i] : ti == 'H' ? s[j - 1] : s[t];
    }
    free(s);
    *ifail = 0;
}

/* Standard normal probability at x: tail L lower, U upper, C two-tailed 2 Q(|x|), S central 1 - 2 Q(|x|). */
double G01EAFT(const char *tail, double *x, char *errbuf, int *ifail, int64_t tail_len, int64_t errbuf_len)
{
    char t = tail_len > 0 ? tail[0] : ' ';
    double q = gsl_cdf_ugaussian_Q(fabs(*x));
    *ifail = 0;
    switch (t) {
    case 'L': return gsl_cdf_ugaussian_P(*x);
    case 'U': return gsl_cdf_ugaussian_Q(*x);
    case 'C': return 2 * q;
    case 'S': return 1 - 2 * q;
    }
    stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%c", t);
    return 0;
}

/* Weighted summary statistics (iwt = 0: unit weights). Cases with weight 0 are not valid cases; on
   exit iwt holds the number of valid cases when weights are used. With wtsum = sum of weights, the
   mean is sum w x / wtsum, s2 = sqrt(sum w d^2 / (wtsum - 1)), s3 = m3 / s2^3 and s4 = m4 / s2^4 - 3
   with m_r = sum w d^r / wtsum (the conventions of G01ADFT). xmin and xmax are over the valid cases. */
void G01AAFT(int *n, const double *x, int *iwt, double *wt, double *xmean, double *s2, double *s3, double *s4,
             double *xmin, double *xmax, double *wtsum, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int nn = *n, i, nv = 0, use = *iwt;
    double sw = 0, sx = 0, m2 = 0, m3 = 0, m4 = 0;
    if (nn < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", nn); return; }
    for (i = 0; i < nn; i++) {
        double w = use ? wt[i] : 1;
        if (w < 0) { stub_err(errbuf, errbuf_len, ifail, 3, 99998, "%d %g %d", i + 1, w, i + 1); return; }
        if (w == 0) continue;
        if (!nv++) *xmin = *xmax = x[i];
        *xmin = fmin(*xmin, x[i]); *xmax = fmax(*xmax, x[i]);
        sw += w; sx += w * x[i];
    }
    if (use) *iwt = nv;
    *wtsum = sw;
    if (nv == 0) { stub_err(errbuf, errbuf_len, ifail, 3, 89998, NULL); return; }
    *xmean = sx / sw;
    *s2 = *s3 = *s4 = 0;
    if (nv == 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, NULL); return; }
    for (i = 0; i < nn; i++) {
        double w = use ? wt[i] : 1, d = x[i] - *xmean;
        m2 += w * d * d; m3 += w * d * d * d; m4 += w * d * d * d * d;
    }
    double s = sqrt(m2 / (sw - 1));
    *s2 = s;
    *s3 = s > 0 ? m3 / sw / (s * s * s) : 0;
    *s4 = s > 0 ? m4 / sw / (s * s * s * s) - 3 : 0;
    *ifail = 0;
}
