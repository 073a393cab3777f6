/* Stand-in for the native library's G07 outlier detection routines (G07GAFT, G07GBFT). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <gsl/gsl_cdf.h>

/* Grubbs' critical value of the maximum normed residual for m values with p fitted parameters at
   two-sided level alpha (Bonferroni over m): (m-p) t / sqrt((m-p-1+t^2) m), t on m-p-1 df. */
static double grubbs_crit(int m, int p, double alpha)
{
    double t = gsl_cdf_tdist_Qinv(alpha / (2.0 * m), (double)(m - p - 1));
    return (m - p) * t / sqrt((m - p - 1 + t * t) * (double)m);
}

/* Sequential (generalised ESD) outlier search at the 5% level. var > 0: mean and var are known and
   each step compares |y - mean| / sqrt(var) with the Bonferroni normal point; var <= 0: location
   and scale come from the values still in the sample (p parameters) and the Grubbs point is used.
   iout gets the indices (1-based) in the order removed, niout how many are outliers; for the first
   ldiff steps diff = statistic - critical value and llamb = ln(S_k / S_(k-1)), S the sum of
   squares about the location of the values left. */
void G07GAFT(int *n, int *p, const double *y, double *mean, double *var, int *iout, int *niout, int *ldiff,
             double *diff, double *llamb, double *tol, int *maxit, double *initr, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nn = *n, pp = *p, i, k, kmax, m;
    if (nn < 3) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", nn); return; }
    if (pp < 1 || pp > nn - 2) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d %d", pp, nn); return; }
    char *out = calloc(nn, 1);
    kmax = (nn - pp) / 2;
    if (kmax < 1) kmax = 1;
    double sprev = 0.0;
    *niout = 0;
    for (k = 0; k <= kmax; k++) {
        double loc = *mean, s = 0.0;
        m = nn - k;
        if (*var <= 0.0) { loc = 0.0; for (i = 0; i < nn; i++) if (!out[i]) loc += y[i]; loc /= m; }
        for (i = 0; i < nn; i++) if (!out[i]) s += (y[i] - loc) * (y[i] - loc);
        if (k > 0 && k - 1 < *ldiff) llamb[k - 1] = log(s / sprev);
        if (k == kmax) break;
        sprev = s;
        int imax = -1;
        for (i = 0; i < nn; i++)
            if (!out[i] && (imax < 0 || fabs(y[i] - loc) > fabs(y[imax] - loc))) imax = i;
        double r, crit;
        if (*var > 0.0) { r = fabs(y[imax] - loc) / sqrt(*var); crit = gsl_cdf_ugaussian_Qinv(0.05 / (2.0 * m)); }
        else { r = fabs(y[imax] - loc) / sqrt(s / (m - pp)); crit = grubbs_crit(m, pp, 0.05); }
        out[imax] = 1;
        iout[k] = imax + 1;
        if (k < *ldiff) diff[k] = r - crit;
        if (r > crit) *niout = k + 1;
    }
    for (k = kmax; k < *ldiff; k++) diff[k] = llamb[k] = 0.0;
    free(out);
    *ifail = 0;
}

/* Cutoff for the largest absolute residual e of a normal sample of n values, var1 the variance of all n
   (n - 1 divisor) and var2 that of the n - 1 without e (n - 2 divisor). Removing e lowers the sum of squares
   by D = (n-1) var1 - (n-2) var2 = e^2 / (1 - h), so t = sqrt(D / var2) is e's externally studentized
   residual, t on n - 2 df; e is an outlier when t exceeds the Bonferroni point t_c at level a / n.
   x, lx, ux: the cutoffs t_c |e| sqrt(var2 / D) on the scale of e at the 5%, 10% and 1% levels. */
static double esd_cut(int n, double e, double var2, double d, double alpha)
{
    return gsl_cdf_tdist_Qinv(alpha / (2.0 * n), n - 2.0) * fabs(e) * sqrt(var2 / d);
}

int G07GBFT(int *n, double *e, double *var1, double *var2, double *x, double *lx, double *ux, int *mncall,
            int *niter, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *x = *lx = *ux = 0.0;
    if (*n < 3) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", *n); return 0; }
    if (*var1 <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%g", *var1); return 0; }
    if (*var2 <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 4, 4, "%g", *var2); return 0; }
    if (*var1 <= *var2) { stub_err(errbuf, errbuf_len, ifail, 41, 41, "%g %g", *var1, *var2); return 0; }
    double d = (*n - 1) * *var1 - (*n - 2) * *var2;
    *x = esd_cut(*n, *e, *var2, d, 0.05);
    *lx = esd_cut(*n, *e, *var2, d, 0.10);
    *ux = esd_cut(*n, *e, *var2, d, 0.01);
    *niter = 1;
    *ifail = 0;
    return d / *var2 > pow(gsl_cdf_tdist_Qinv(0.05 / (2.0 * *n), *n - 2.0), 2);
}
