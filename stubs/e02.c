/* Stand-in for the native library's E02 spline evaluation (E02BBFT, E02DEFT, E02DFFT): cubic and bicubic B-splines by de Boor's recurrence. */
#include "stub.h"

/* Knot interval of x in the nk knots t of a cubic spline: l in [3, nk - 5] with t[l] <= x < t[l + 1],
   clamped at both ends. */
int spl_interval(const double *t, int nk, double x)
{
    int l = 3;
    while (l < nk - 5 && x >= t[l + 1]) l++;
    return l;
}

/* The four cubic B-splines that do not vanish on interval l, at x: B[r] belongs to coefficient l - 3 + r. */
void spl_basis(const double *t, int l, double x, double B[4])
{
    double left[4], right[4];
    B[0] = 1;
    for (int j = 1; j <= 3; j++) {
        double saved = 0;
        left[j] = x - t[l + 1 - j];
        right[j] = t[l + j] - x;
        for (int r = 0; r < j; r++) {
            double temp = B[r] / (right[r + 1] + left[j - r]);
            B[r] = saved + right[r + 1] * temp;
            saved = left[j - r] * temp;
        }
        B[j] = saved;
    }
}

static int nondecreasing(const double *t, int n)
{
    for (int i = 1; i < n; i++) if (t[i] < t[i - 1]) return 0;
    return 1;
}

/* Value at x of the cubic spline with knots lamda (ncap7) and coefficients c (ncap7 - 4). */
void E02BBFT(int *ncap7, double *lamda, double *c, double *x, double *s, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int n7 = *ncap7;
    double B[4];
    *s = 0;
    if (n7 < 8) { stub_err(errbuf, errbuf_len, ifail, 2, 99999, "%d", n7); return; }
    if (*x < lamda[3]) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%g %g", *x, lamda[3]); return; }
    if (*x > lamda[n7 - 4]) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%g %d %g", *x, n7, lamda[n7 - 4]); return; }
    int l = spl_interval(lamda, n7, *x);
    spl_basis(lamda, l, *x, B);
    for (int r = 0; r < 4; r++) *s += c[l - 3 + r] * B[r];
    *ifail = 0;
}

/* Bicubic spline with knots lamda (px), mu (py) and coefficients c[j (px - 4) + i] (x index fastest, as
   the mesh values ff): the value from the bases bx (x interval lx) and by (y interval ly). */
static double bicubic(int px, const double *c, int lx, const double *bx, int ly, const double *by)
{
    double v = 0;
    for (int s = 0; s < 4; s++)
        for (int r = 0; r < 4; r++) v += c[(long)(ly - 3 + s) * (px - 4) + lx - 3 + r] * bx[r] * by[s];
    return v;
}

/* Values of a bicubic spline at the m points (x[k], y[k]). */
void E02DEFT(int *m, int *px, int *py, double *x, double *y, double *lamda, double *mu, double *c, double *ff,
             double *wrk, int *iwrk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int bad = 0;
    if (*m < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *m); return; }
    if (*px < 8) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *px); return; }
    if (*py < 8) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", *py); return; }
    if (!nondecreasing(lamda, *px)) { stub_err(errbuf, errbuf_len, ifail, 2, 99996, NULL); return; }
    if (!nondecreasing(mu, *py)) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL); return; }
    for (int k = 0; k < *m; k++) {
        double bx[4], by[4];
        if (x[k] < lamda[3] || x[k] > lamda[*px - 4] || y[k] < mu[3] || y[k] > mu[*py - 4]) {
            if (!bad) bad = k + 1;
            continue;
        }
        int lx = spl_interval(lamda, *px, x[k]), ly = spl_interval(mu, *py, y[k]);
        spl_basis(lamda, lx, x[k], bx);
        spl_basis(mu, ly, y[k], by);
        ff[k] = bicubic(*px, c, lx, bx, ly, by);
    }
    if (bad) stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %g %g", bad, x[bad - 1], y[bad - 1]);
    else *ifail = 0;
}

/* The mesh points x (n, strictly ascending) within the knot range, their intervals in iw and bases in w. */
static int mesh_basis(const double *t, int nk, const double *x, int n, int *iw, double *w)
{
    for (int i = 0; i < n; i++) {
        if (x[i] < t[3] || x[i] > t[nk - 4] || (i > 0 && x[i] <= x[i - 1])) return 0;
        iw[i] = spl_interval(t, nk, x[i]);
        spl_basis(t, iw[i], x[i], w + 4 * i);
    }
    return 1;
}

/* Values ff[j mx + i] of a bicubic spline on the mesh x[i], y[j]. iemode 1 is a workspace query:
   wrk[0] and iwrk[0] return the lengths needed (the bases and intervals of the mesh lines). */
void E02DFFT(int *iemode, int *mx, int *my, int *px, int *py, double *x, double *y, double *lamda, double *mu,
             double *c, double *ff, double *wrk, int *lwrk, int *iwrk, int *liwrk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int nx = *mx, ny = *my, lw = 4 * (nx + ny), liw = nx + ny;
    if (*px < 8) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *px); return; }
    if (*py < 8) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *py); return; }
    if (nx < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d", nx); return; }
    if (ny < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d", ny); return; }
    if (*iemode == 1) {
        if (*lwrk >= 1) wrk[0] = lw;
        if (*liwrk >= 1) iwrk[0] = liw;
        *ifail = 0;
        return;
    }
    if (*lwrk < lw) { stub_err(errbuf, errbuf_len, ifail, 2, 99995, "%d %d", *lwrk, lw); return; }
    if (*liwrk < liw) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, "%d %d", *liwrk, liw); return; }
    if (!nondecreasing(lamda, *px)) { stub_err(errbuf, errbuf_len, ifail, 3, 99993, NULL); return; }
    if (!nondecreasing(mu, *py)) { stub_err(errbuf, errbuf_len, ifail, 3, 99992, NULL); return; }
    if (!mesh_basis(lamda, *px, x, nx, iwrk, wrk)) { stub_err(errbuf, errbuf_len, ifail, 4, 99991, NULL); return; }
    if (!mesh_basis(mu, *py, y, ny, iwrk + nx, wrk + 4 * nx)) { stub_err(errbuf, errbuf_len, ifail, 4, 99990, NULL); return; }
    for (int j = 0; j < ny; j++)
        for (int i = 0; i < nx; i++)
            ff[(long)j * nx + i] = bicubic(*px, c, iwrk[i], wrk + 4 * i, iwrk[nx + j], wrk + 4 * (nx + j));
    *ifail = 0;
}
