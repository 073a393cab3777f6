/* Stand-in for the native library's associated Legendre functions (S22AAFT), backed by GSL. */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_sf_gamma.h>
#include <gsl/gsl_sf_legendre.h>

/* p[i] = P_n^m(x), n = |m| + i, i = 0..nl, with the Condon-Shortley phase (mode 1), or normalised to unit
   2-norm on [-1, 1] (mode 2); P_n^-m = (-1)^m (n-m)!/(n+m)! P_n^m. */
void S22AAFT(int *mode, double *x, int *m, int *nl, double *p, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int am = abs(*m);
    *ifail = 0;
    if (*mode < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *mode); return; }
    if (*mode > 2) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *mode); return; }
    if (fabs(*x) > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%.15g", fabs(*x)); return; }
    if (*nl < 0) { stub_err(errbuf, errbuf_len, ifail, 1, am ? 99994 : 99996, "%d", *nl); return; }
    if (am == 0 && *nl > 100) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", *nl); return; }
    if (am > 27) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d", am); return; }
    if (am && *nl + am > 55) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", *nl, am); return; }
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    for (int i = 0; i <= *nl; i++) {
        int n = am + i;
        double sg = *m < 0 && am % 2 ? -1.0 : 1.0;
        if (*mode == 2) p[i] = sg * sqrt(2.0 * M_PI) * gsl_sf_legendre_sphPlm(n, am, *x);
        else p[i] = sg * gsl_sf_legendre_Plm(n, am, *x) * (*m < 0 ? exp(gsl_sf_lnfact(n - am) - gsl_sf_lnfact(n + am)) : 1.0);
    }
    gsl_set_error_handler(old);
}
