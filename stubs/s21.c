/* Stand-in for the native library's elliptic integrals, Jacobian elliptic and theta functions (S21BAFT ... S21CCFT), backed by GSL. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <gsl/gsl_errno.h>
#include <gsl/gsl_math.h>
#include <gsl/gsl_sf_ellint.h>
#include <gsl/gsl_sf_elljac.h>

/* Ranges of RD and RJ: below L they overflow, above U they underflow (GSL's own bounds). */
#define RD_L (2.0 / pow(DBL_MAX, 2.0 / 3.0))
#define RD_U pow(1e-4 / DBL_MIN, 2.0 / 3.0)
#define RJ_L cbrt(5.0 * DBL_MIN)
#define RJ_U (0.3 * cbrt(0.2 * DBL_MAX))

/* Carlson's RC (principal value for y < 0), RF, RD and RJ (principal value for p < 0), GSL's handler off. */
static double rc(double x, double y)
{
    gsl_sf_result r;
    if (y < 0.0) return sqrt(x / (x - y)) * rc(x - y, -y);
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_sf_ellint_RC_e(x, y, GSL_PREC_DOUBLE, &r);
    gsl_set_error_handler(old);
    return r.val;
}

static double rf(double x, double y, double z)
{
    gsl_sf_result r;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_sf_ellint_RF_e(x, y, z, GSL_PREC_DOUBLE, &r);
    gsl_set_error_handler(old);
    return r.val;
}

static double rd(double x, double y, double z)
{
    gsl_sf_result r;
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_sf_ellint_RD_e(x, y, z, GSL_PREC_DOUBLE, &r);
    gsl_set_error_handler(old);
    return r.val;
}

/* For p < 0, with x <= y <= z and q = y + (z - y)(y - x)/(y - p):
   (y - p) RJ(x,y,z,p) = (q - y) RJ(x,y,z,q) - 3 RF(x,y,z) + 3 RC(xz/y, pq/y). */
static double rj(double x, double y, double z, double p)
{
    gsl_sf_result r;
    if (p < 0.0) {
        double t;
        if (x > y) t = x, x = y, y = t;
        if (y > z) t = y, y = z, z = t;
        if (x > y) t = x, x = y, y = t;
        double q = y + (z - y) * (y - x) / (y - p);
        return ((q - y) * rj(x, y, z, q) - 3.0 * rf(x, y, z) + 3.0 * rc(x * z / y, p * q / y)) / (y - p);
    }
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_sf_ellint_RJ_e(x, y, z, p, GSL_PREC_DOUBLE, &r);
    gsl_set_error_handler(old);
    return r.val;
}

/* RC(x, y), x >= 0, y != 0 */
double S21BAFT(double *x, double *y, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", *x); return 0.0; }
    if (*y == 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, NULL); return 0.0; }
    return rc(*x, *y);
}

/* RF(x, y, z): all >= 0, at most one zero. */
double S21BBFT(double *x, double *y, double *z, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*x < 0.0 || *y < 0.0 || *z < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g %.15g", *x, *y, *z); return 0.0; }
    if ((*x == 0.0) + (*y == 0.0) + (*z == 0.0) > 1) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g %.15g %.15g", *x, *y, *z); return 0.0; }
    return rf(*x, *y, *z);
}

/* RD(x, y, z): x, y >= 0 not both zero, z > 0, within [L, U). */
double S21BCFT(double *x, double *y, double *z, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double X = *x, Y = *y, Z = *z;
    *ifail = 0;
    if (X < 0.0 || Y < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", X, Y); return 0.0; }
    if (X == 0.0 && Y == 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99909, NULL); return 0.0; }
    if (Z <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g", Z); return 0.0; }
    if (Z < RD_L || (X < RD_L && Y < RD_L)) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%.15g %.15g %.15g %.15g", RD_L, X, Y, Z); return 0.0; }
    if (X >= RD_U || Y >= RD_U || Z >= RD_U) { stub_err(errbuf, errbuf_len, ifail, 4, 99996, "%.15g %.15g %.15g %.15g", RD_U, X, Y, Z); return 0.0; }
    return rd(X, Y, Z);
}

/* RJ(x, y, z, r): x, y, z >= 0, at most one zero, r != 0 (principal value for r < 0), within [L, U]. */
double S21BDFT(double *x, double *y, double *z, double *r, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double X = *x, Y = *y, Z = *z, R = *r;
    *ifail = 0;
    if (X < 0.0 || Y < 0.0 || Z < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g %.15g", X, Y, Z); return 0.0; }
    if ((X == 0.0) + (Y == 0.0) + (Z == 0.0) > 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%.15g %.15g %.15g", X, Y, Z); return 0.0; }
    if (R == 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 99997, NULL); return 0.0; }
    if (fabs(R) < RJ_L || (X < RJ_L) + (Y < RJ_L) + (Z < RJ_L) > 1) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99996, "%.15g %.15g %.15g %.15g %.15g", RJ_L, R, X, Y, Z); return 0.0;
    }
    if (fabs(R) > RJ_U || X > RJ_U || Y > RJ_U || Z > RJ_U) {
        stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%.15g %.15g %.15g %.15g %.15g", RJ_U, R, X, Y, Z); return 0.0;
    }
    return rj(X, Y, Z, R);
}

/* Checks shared by F, E and Pi(phi, m): 0 <= phi <= pi/2 (1001), m sin^2 phi <= 1 (1002), and, for F and Pi,
   sin phi = 1 with m = 1 (1003, infinite). Sets s = sin phi, c2 = cos^2 phi, d = 1 - m sin^2 phi. */
static int legendre_chk(double phi, double m, int inf, double *s, double *c2, double *d, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (phi < 0.0 || phi > M_PI_2) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%.15g", phi); return 1; }
    *s = sin(phi); *c2 = cos(phi) * cos(phi); *d = 1.0 - m * *s * *s;
    if (*d < 0.0) { stub_err(errbuf, errbuf_len, ifail, 2, 1002, "%.15g %.15g", phi, m); return 1; }
    if (inf && *s == 1.0 && m == 1.0) { stub_err(errbuf, errbuf_len, ifail, 3, 1003, NULL); return 2; }
    return 0;
}

/* F(phi, m) = sin phi RF(cos^2 phi, 1 - m sin^2 phi, 1) */
double S21BEFT(double *phi, double *dm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double s, c2, d;
    int k = legendre_chk(*phi, *dm, 1, &s, &c2, &d, errbuf, ifail, errbuf_len);
    return k ? (k == 2 ? DBL_MAX : 0.0) : s * rf(c2, d, 1.0);
}

/* E(phi, m) = sin phi RF(c^2, d, 1) - m sin^3 phi RD(c^2, d, 1) / 3 */
double S21BFFT(double *phi, double *dm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double s, c2, d;
    if (legendre_chk(*phi, *dm, 0, &s, &c2, &d, errbuf, ifail, errbuf_len)) return 0.0;
    if (c2 == 0.0 && d == 0.0) return 1.0;
    return s * rf(c2, d, 1.0) - *dm * s * s * s * rd(c2, d, 1.0) / 3.0;
}

/* Pi(n; phi, m) = sin phi RF(c^2, d, 1) + n sin^3 phi RJ(c^2, d, 1, 1 - n sin^2 phi) / 3; infinite where n sin^2 phi = 1. */
double S21BGFT(double *dn, double *phi, double *dm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double s, c2, d, p;
    int k = legendre_chk(*phi, *dm, 1, &s, &c2, &d, errbuf, ifail, errbuf_len);
    if (k) return k == 2 ? DBL_MAX : 0.0;
    p = 1.0 - *dn * s * s;
    if (p == 0.0) { stub_err(errbuf, errbuf_len, ifail, 4, 1004, "%.15g %.15g", *phi, *dn); return DBL_MAX; }
    return s * rf(c2, d, 1.0) + (s == 0.0 ? 0.0 : *dn * s * s * s * rj(c2, d, 1.0, p) / 3.0);
}

/* Complete K(m) = RF(0, 1 - m, 1), m < 1; infinite at m = 1. */
double S21BHFT(double *dm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*dm > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%.15g", *dm); return 0.0; }
    if (*dm == 1.0) { stub_err(errbuf, errbuf_len, ifail, 2, 1002, NULL); return DBL_MAX; }
    return rf(0.0, 1.0 - *dm, 1.0);
}

/* Complete E(m) = RF(0, 1 - m, 1) - m RD(0, 1 - m, 1) / 3, m <= 1 (E(1) = 1). */
double S21BJFT(double *dm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (*dm > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%.15g", *dm); return 0.0; }
    if (*dm == 1.0) return 1.0;
    return rf(0.0, 1.0 - *dm, 1.0) - *dm * rd(0.0, 1.0 - *dm, 1.0) / 3.0;
}

/* |u| and the scaled arguments below stay under S21_UMAX, where the phase of sn, cn, dn is still known. */
#define S21_UMAX (1.0 / DBL_EPSILON)

static void elljac(double u, double m, double *sn, double *cn, double *dn)
{
    gsl_error_handler_t *old = gsl_set_error_handler_off();
    gsl_sf_elljac_e(u, m, sn, cn, dn);
    gsl_set_error_handler(old);
}

/* sn, cn, dn(u | m) for any real m: for m > 1 through sn(k u | 1/m) / k, k = sqrt m (cn and dn swap), for m < 0
   through mu = -m/(1 - m), v = u sqrt(1 - m): sn = sd(v | mu)/sqrt(1 - m), cn = cd(v | mu), dn = nd(v | mu). */
void S21CAFT(double *u, double *m, double *sn, double *cn, double *dn, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double U = *u, M = *m, s, c, d, r;
    *ifail = 0;
    *sn = 0.0; *cn = *dn = 1.0;
    if (fabs(U) >= S21_UMAX) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g %.15g", fabs(U), S21_UMAX); return; }
    if (U != 0.0 && fabs(M) >= (S21_UMAX / U) * (S21_UMAX / U) - 1.0) {
        stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%.15g %.15g", fabs(M), (S21_UMAX / U) * (S21_UMAX / U) - 1.0); return;
    }
    if (M > 1.0) { r = sqrt(M); elljac(r * U, 1.0 / M, &s, &c, &d); *sn = s / r; *cn = d; *dn = c; }
    else if (M < 0.0) { r = sqrt(1.0 - M); elljac(r * U, -M / (1.0 - M), &s, &c, &d); *sn = s / (d * r); *cn = c / d; *dn = 1.0 / d; }
    else elljac(U, M, sn, cn, dn);
}

/* sn, cn, dn(x + iy | m), 0 <= m <= 1, by the addition formula over s, c, d = sn, cn, dn(x | m) and
   s1, c1, d1 = sn, cn, dn(y | 1 - m): with e = c1^2 + m s^2 s1^2,
   sn = (s d1 + i c d s1 c1)/e, cn = (c c1 - i s d s1 d1)/e, dn = (d c1 d1 - i m s c s1)/e. */
void S21CBFT(double *z, double *ak2, double *sn, double *cn, double *dn, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double m = *ak2, s, c, d, s1, c1, d1, e;
    *ifail = 0;
    if (m < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%.15g", m); return; }
    if (m > 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%.15g", m); return; }
    if (fabs(z[0]) >= S21_UMAX) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%.15g %.15g", fabs(z[0]), S21_UMAX); return; }
    if (fabs(z[1]) >= S21_UMAX) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%.15g %.15g", fabs(z[1]), S21_UMAX); return; }
    elljac(z[0], m, &s, &c, &d);
    elljac(z[1], 1.0 - m, &s1, &c1, &d1);
    e = c1 * c1 + m * s * s * s1 * s1;
    sn[0] = s * d1 / e; sn[1] = c * d * s1 * c1 / e;
    cn[0] = c * c1 / e; cn[1] = -s * d * s1 * d1 / e;
    dn[0] = d * c1 * d1 / e; dn[1] = -m * s * c * s1 / e;
}

/* Jacobi theta functions theta_k(x, q), k = 0..4 (theta_0 = theta_4), 0 <= q < 1, as sums in x:
   theta_1(x) = -theta_2(x + pi/2), theta_4(x) = theta_3(x + pi/2); theta_2 and theta_3 by their q-series when
   L = -ln q >= pi, otherwise by the Poisson-summed form sqrt(pi/L) sum_j (-1 for theta_2)^j exp(-(x - j pi)^2/L). */
double S21CCFT(int *k, double *x, double *q, char *errbuf, int *ifail, int64_t errbuf_len)
{
    double X = *x, Q = *q, L, sg = 1.0, f = 0.0, j;
    int two;
    *ifail = 0;
    if (*k < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *k); return 0.0; }
    if (*k > 4) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *k); return 0.0; }
    if (Q < 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%.15g", Q); return 0.0; }
    if (Q >= 1.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%.15g", Q); return 0.0; }
    two = *k == 1 || *k == 2;
    if (*k == 1) sg = -1.0;
    if (*k == 1 || *k == 0 || *k == 4) X += M_PI_2;
    j = floor(X / M_PI);
    X -= j * M_PI;
    if (two && fmod(j, 2.0) != 0.0) sg = -sg;
    if (Q == 0.0) return two ? 0.0 : 1.0;
    L = -log(Q);
    if (L >= M_PI) {
        for (int n = two ? 0 : 1; n <= 10; n++) f += 2.0 * exp(-L * (two ? (n + 0.5) * (n + 0.5) : (double)n * n)) * cos((2 * n + two) * X);
        return sg * (two ? f : 1.0 + f);
    }
    int K = (int)ceil(sqrt(40.0 * L) / M_PI) + 1;
    for (int i = -K; i <= K + 1; i++) f += (two && (i & 1) ? -1.0 : 1.0) * exp(-(X - i * M_PI) * (X - i * M_PI) / L);
    return sg * sqrt(M_PI / L) * f;
}
