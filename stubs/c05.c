/* Stand-in for the native library's C05 routine c05zd (check of a user-supplied Jacobian). */
#include "stub.h"
#include <float.h>
#include <math.h>

/* mode 1: xp = x + sqrt(eps)*|x| (sqrt(eps) where x = 0).
   mode 2: err[i] compares row i of fjac with the difference fvecp - fvec, as a number of correct
   digits scaled to [0,1]: near 1 the row is right, near 0 it is wrong.
   fjac is the m by n Jacobian, column-major (sorder 1, the transposed copy the wrapper makes) or
   row-major (sorder 2). */
void C05ZDFT(int *sorder, int *mode, int *m, int *n, double *x, double *fvec, double *fjac,
             double *xp, double *fvecp, double *err, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double epsmch = DBL_EPSILON, eps = sqrt(epsmch), epsf = 100.0 * epsmch, epslog = log10(eps);
    if (*mode != 1 && *mode != 2) { stub_err(errbuf, errbuf_len, ifail, 1, 1, "%d", *mode); return; }
    if (*m < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 2, "%d", *m); return; }
    if (*n < 1) { stub_err(errbuf, errbuf_len, ifail, 3, 3, "%d", *n); return; }
    if (*mode == 1) {
        for (int j = 0; j < *n; j++) {
            double t = eps * fabs(x[j]);
            xp[j] = x[j] + (t == 0.0 ? eps : t);
        }
    } else {
        for (int i = 0; i < *m; i++) {
            double s = 0.0;
            for (int j = 0; j < *n; j++) {
                double t = fabs(x[j]);
                double jij = *sorder == 2 ? fjac[(size_t)i * *n + j] : fjac[(size_t)j * *m + i];
                s += (t == 0.0 ? 1.0 : t) * jij;
            }
            double t = 1.0, d = fvecp[i] - fvec[i];
            if (fvec[i] != 0.0 && fvecp[i] != 0.0 && fabs(d) >= epsf * fabs(fvec[i]))
                t = eps * fabs(d / eps - s) / (fabs(fvec[i]) + fabs(fvecp[i]));
            err[i] = 1.0;
            if (t > epsmch && t < eps) err[i] = (log10(t) - epslog) / epslog;
            if (t >= eps) err[i] = 0.0;
        }
    }
    *ifail = 0;
}
