/* Stand-in for the native library's G13 ARIMA, exponential smoothing and grouping routines (G13AD..G13AU). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)

/* ---------- G13AU: grouped ranges, sums and means ---------- */

/* z in ngrps groups of m: y[j] is the group's last value less its first (rs 'M', as the wrapper's
   doc says) or its sum (otherwise); mean[j] its arithmetic (rs 'A') or geometric (rs 'G') mean.
   The hidden lengths are plain ints here. */
void G13AUFT(int *n, const double *z, int *m, int *ngrps, const char *rs, double *y, double *mean,
             char *errbuf, int *ifail, int rs_len, int errbuf_len)
{
    char r = rs[0];
    if (*m < 2) ERR(1, 99999, "%d", *m);
    if (*n < *m) ERR(1, 99998, "%d %d", *n, *m);
    if (*ngrps != *n / *m) ERR(1, 99997, "%d %d %d", *n, *m, *ngrps);
    if (r != 'M' && r != 'S' && r != 'A' && r != 'G') ERR(2, 99996, "%c", r);
    for (int j = 0; j < *ngrps; j++) {
        const double *g = z + (size_t)j * *m;
        double s = 0, sl = 0;
        for (int i = 0; i < *m; i++) { s += g[i]; sl += log(g[i]); }
        y[j] = r == 'M' ? g[*m - 1] - g[0] : s;
        if (r == 'A') mean[j] = s / *m;
        if (r == 'G') mean[j] = exp(sl / *m);
    }
    *ifail = 0;
}
