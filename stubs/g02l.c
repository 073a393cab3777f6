/* Stand-in for the native library's G02 partial least squares (fit by SVD or NIPALS, coefficients, VIP, predictions). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);

/* Sum of squares of the n x k matrix a. */
static double ss(const double *a, int n, int k) { double s = 0; for (int i = 0; i < n * k; i++) s += a[i] * a[i]; return s; }

/* The fit: the ip columns of x with isx = 1 and y, centred (and scaled by their standard deviations when
   iscale = 1); for each factor a the weight w (unit length, its largest element positive) is the leading
   left singular vector of X'Y (svd) or comes from NIPALS iterations on Y's scores (maxit, tol);
   t = Xw, p = X't/t't, c = Y't/t't, u = Yc/c'c; X -= tp', Y -= tc'. xcv/ycv: cumulative % of variance explained. */
static void pls_run(int svd, int so, int n, int mx, const double *x, int ldx, const int *isx, int ip, int my,
                    const double *y, int ldy, double *xbar, double *ybar, int iscale, double *xstd, double *ystd, int nf,
                    int maxit, double tol, double *xres, int ldxres, double *yres, int ldyres, double *w, int ldw,
                    double *p, int ldp, double *t, int ldt, double *c, int ldc, double *u, int ldu, double *xcv,
                    double *ycv, int ldycv)
{
    double *X0 = get2(so, x, ldx, n, mx), *X = malloc((size_t)n * ip * sizeof *X), *Y = get2(so, y, ldy, n, my);
    double *W = calloc((size_t)ip * nf, sizeof *W), *P = calloc((size_t)ip * nf, sizeof *P), *T = calloc((size_t)n * nf, sizeof *T);
    double *C = calloc((size_t)my * nf, sizeof *C), *U = calloc((size_t)n * nf, sizeof *U), *YC = calloc((size_t)nf * my, sizeof *YC);
    double *M = malloc((size_t)ip * my * sizeof *M), *sv = malloc((ip + my) * sizeof *sv), *su = malloc((ip + my) * sizeof *su);
    double *ut = malloc(n * sizeof *ut), *Uw = malloc((size_t)ip * (ip + my) * sizeof *Uw), *y0 = malloc(my * sizeof *y0);
    for (int j = 0, k = 0; j < mx; j++)
        if (isx[j] == 1) memcpy(&CM(X, n, 0, k++), &CM(X0, n, 0, j), n * sizeof *X);
    for (int pass = 0; pass < 2; pass++) {
        double *A = pass ? Y : X, *mean = pass ? ybar : xbar, *sd = pass ? ystd : xstd;
        int k = pass ? my : ip;
        for (int j = 0; j < k; j++) {
            double s = 0, s2 = 0;
            for (int i = 0; i < n; i++) s += CM(A, n, i, j);
            mean[j] = s / n;
            for (int i = 0; i < n; i++) s2 += pow(CM(A, n, i, j) -= mean[j], 2);
            if (iscale == 1) {
                sd[j] = sqrt(s2 / (n - 1));
                for (int i = 0; i < n && sd[j] > 0; i++) CM(A, n, i, j) /= sd[j];
            }
        }
    }
    double sx = ss(X, n, ip);
    for (int k = 0; k < my; k++) y0[k] = ss(&CM(Y, n, 0, k), n, 1);
    for (int a = 0; a < nf; a++) {
        double *wa = &CM(W, ip, 0, a), *ta = &CM(T, n, 0, a), *ca = &CM(C, my, 0, a), *ua = &CM(U, n, 0, a), tt, nrm, big = 0;
        for (int j = 0; j < ip; j++)
            for (int k = 0; k < my; k++) {
                CM(M, ip, j, k) = 0;
                for (int i = 0; i < n; i++) CM(M, ip, j, k) += CM(X, n, i, j) * CM(Y, n, i, k);
            }
        if (my == 1) memcpy(wa, M, ip * sizeof *wa);
        else if (svd) {
            LAPACKE_dgesvd(LAPACK_COL_MAJOR, 'S', 'N', ip, my, M, ip, sv, Uw, ip, NULL, 1, su);
            memcpy(wa, Uw, ip * sizeof *wa);
        } else { /* NIPALS from the response column of largest sum of squares */
            int kb = 0;
            for (int k = 1; k < my; k++) if (ss(&CM(Y, n, 0, k), n, 1) > ss(&CM(Y, n, 0, kb), n, 1)) kb = k;
            memcpy(ut, &CM(Y, n, 0, kb), n * sizeof *ut);
            for (int it = 0; it < maxit; it++) {
                double d = 0, uu = 0;
                for (int j = 0; j < ip; j++) { wa[j] = 0; for (int i = 0; i < n; i++) wa[j] += CM(X, n, i, j) * ut[i]; }
                nrm = sqrt(ss(wa, ip, 1));
                for (int j = 0; j < ip; j++) wa[j] /= nrm;
                for (int i = 0; i < n; i++) { double s = 0; for (int j = 0; j < ip; j++) s += CM(X, n, i, j) * wa[j]; d += pow(s - ta[i], 2); ta[i] = s; }
                tt = ss(ta, n, 1);
                for (int k = 0; k < my; k++) { ca[k] = 0; for (int i = 0; i < n; i++) ca[k] += CM(Y, n, i, k) * ta[i] / tt; }
                for (int k = 0; k < my; k++) uu += ca[k] * ca[k];
                for (int i = 0; i < n; i++) { ut[i] = 0; for (int k = 0; k < my; k++) ut[i] += CM(Y, n, i, k) * ca[k] / uu; }
                if (sqrt(d / tt) < tol) break;
            }
        }
        nrm = sqrt(ss(wa, ip, 1));
        for (int j = 0; j < ip; j++) { wa[j] /= nrm; if (fabs(wa[j]) > fabs(big)) big = wa[j]; }
        for (int j = 0; j < ip && big < 0; j++) wa[j] = -wa[j];
        for (int i = 0; i < n; i++) { ta[i] = 0; for (int j = 0; j < ip; j++) ta[i] += CM(X, n, i, j) * wa[j]; }
        tt = ss(ta, n, 1);
        for (int j = 0; j < ip; j++) { double s = 0; for (int i = 0; i < n; i++) s += CM(X, n, i, j) * ta[i]; CM(P, ip, j, a) = s / tt; }
        for (int k = 0; k < my; k++) { ca[k] = 0; for (int i = 0; i < n; i++) ca[k] += CM(Y, n, i, k) * ta[i] / tt; }
        double cc = ss(ca, my, 1);
        for (int i = 0; i < n; i++) { ua[i] = 0; for (int k = 0; k < my; k++) ua[i] += CM(Y, n, i, k) * ca[k] / cc; }
        for (int i = 0; i < n; i++) {
            for (int j = 0; j < ip; j++) CM(X, n, i, j) -= ta[i] * CM(P, ip, j, a);
            for (int k = 0; k < my; k++) CM(Y, n, i, k) -= ta[i] * ca[k];
        }
        xcv[a] = 100 * (1 - ss(X, n, ip) / sx);
        for (int k = 0; k < my; k++) CM(YC, nf, a, k) = 100 * (1 - ss(&CM(Y, n, 0, k), n, 1) / y0[k]);
    }
    put2(1, xres, ldxres, n, ip, X); put2(1, yres, ldyres, n, my, Y); put2(1, w, ldw, ip, nf, W); put2(1, p, ldp, ip, nf, P);
    put2(1, t, ldt, n, nf, T); put2(1, c, ldc, my, nf, C); put2(1, u, ldu, n, nf, U); put2(1, ycv, ldycv, nf, my, YC);
    free(X0); free(X); free(Y); free(W); free(P); free(T); free(C); free(U); free(YC); free(M); free(sv); free(su); free(ut); free(Uw); free(y0);
}

/* g02la's and g02lb's checks; g02lb's codes after maxfac's are 2 higher (off = 2). Returns nonzero on error. */
static int pls_check(int n, int mx, int ldx, const int *isx, int ip, int my, int ldy, int iscale, int nf, int maxit,
                     double tau, int ldxres, int ldyres, int ldw, int ldp, int ldt, int ldc, int ldu, int ldycv, int off,
                     char *errbuf, int *ifail, int64_t errbuf_len)
{
    int cnt = 0;
#undef ERR
#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return 1; } while (0)
    if (n <= 1) ERR(1, 1, "%d", n);
    if (mx <= 1) ERR(1, 2, "%d", mx);
    if (ldx < n) ERR(2, 4, "%d %d", ldx, n);
    for (int j = 0; j < mx; j++) { if (isx[j] != 0 && isx[j] != 1) ERR(1, 5, "%d", j + 1); cnt += isx[j]; }
    if (ip <= 1 || ip > mx) ERR(2, 6, "%d %d", ip, mx);
    if (my < 1) ERR(1, 7, "%d", my);
    if (ldy < n) ERR(2, 9, "%d %d", ldy, n);
    if (iscale != -1 && iscale != 1) ERR(1, 12, "%d", iscale);
    if (nf < 1 || nf > ip) ERR(2, 15, "%d %d", nf, ip);
    if (off && my > 1 && maxit <= 1) ERR(2, 16, "%d %d", my, maxit);
    if (off && my > 1 && tau <= 0) ERR(2, 17, "%g", tau);
    if (ldxres < n) ERR(2, 17 + off, "%d %d", ldxres, n);
    if (ldyres < n) ERR(2, 19 + off, "%d %d", ldyres, n);
    if (ldw < ip) ERR(2, 21 + off, "%d %d", ldw, ip);
    if (ldp < ip) ERR(2, 23 + off, "%d %d", ldp, ip);
    if (ldt < n) ERR(2, 25 + off, "%d %d", ldt, n);
    if (ldc < my) ERR(2, 27 + off, "%d %d", ldc, my);
    if (ldu < n) ERR(2, 29 + off, "%d %d", ldu, n);
    if (ldycv < nf) ERR(2, 32 + off, "%d %d", ldycv, nf);
    if (cnt != ip) ERR(3, 66, "%d %d", ip, cnt);
    return 0;
}

void G02LAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *n, int *mx, double *x, int *ldx, int *isx,
             int *ip, int *my, double *y, int *ldy, double *xbar, double *ybar, int *iscale, double *xstd, double *ystd,
             int *maxfac, double *xres, int *ldxres, double *yres, int *ldyres, double *w, int *ldw, double *p, int *ldp,
             double *t, int *ldt, double *c, int *ldc, double *u, int *ldu, double *xcv, double *ycv, int *ldycv,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (pls_check(*n, *mx, *ldx, isx, *ip, *my, *ldy, *iscale, *maxfac, 0, 0, *ldxres, *ldyres, *ldw, *ldp, *ldt, *ldc, *ldu,
                  *ldycv, 0, errbuf, ifail, errbuf_len)) return;
    pls_run(1, *sorder, *n, *mx, x, *ldx, isx, *ip, *my, y, *ldy, xbar, ybar, *iscale, xstd, ystd, *maxfac, 0, 0, xres,
            *ldxres, yres, *ldyres, w, *ldw, p, *ldp, t, *ldt, c, *ldc, u, *ldu, xcv, ycv, *ldycv);
}

void G02LBFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *n, int *mx, double *x, int *ldx, int *isx,
             int *ip, int *my, double *y, int *ldy, double *xbar, double *ybar, int *iscale, double *xstd, double *ystd,
             int *maxfac, int *maxit, double *tau, double *xres, int *ldxres, double *yres, int *ldyres, double *w, int *ldw,
             double *p, int *ldp, double *t, int *ldt, double *c, int *ldc, double *u, int *ldu, double *xcv, double *ycv,
             int *ldycv, char *errbuf, int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (pls_check(*n, *mx, *ldx, isx, *ip, *my, *ldy, *iscale, *maxfac, *maxit, *tau, *ldxres, *ldyres, *ldw, *ldp, *ldt,
                  *ldc, *ldu, *ldycv, 2, errbuf, ifail, errbuf_len)) return;
    pls_run(0, *sorder, *n, *mx, x, *ldx, isx, *ip, *my, y, *ldy, xbar, ybar, *iscale, xstd, ystd, *maxfac, *maxit, *tau,
            xres, *ldxres, yres, *ldyres, w, *ldw, p, *ldp, t, *ldt, c, *ldc, u, *ldu, xcv, ycv, *ldycv);
}

#undef ERR
#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)

/* g02lc: B = W (P'W)^-1 C' from the first nfact factors (least squares, singular values below rcond times the
   largest dropped); orig = 1: ob = the constant and coefficients for the unscaled variables; vip (vipopt 1: all
   responses together, my: one column each) sqrt(ip sum_a SS_a w_ja^2 / sum_a SS_a), SS_a from ycv's increments. */
void G02LCFT(int *sorder, int *ip, int *my, int *maxfac, int *nfact, double *p, int *ldp, double *c, int *ldc, double *w,
             int *ldw, double *rcond, double *b, int *ldb, int *orig, double *xbar, double *ybar, int *iscale, double *xstd,
             double *ystd, double *ob, int *ldob, int *vipopt, double *ycv, int *ldycv, double *vip, int *ldvip,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    int P = *ip, MY = *my, nf = *nfact, vo = *vipopt, rank;
    *ifail = 0;
    if (P <= 1) ERR(1, 1, "%d", P);
    if (MY < 1) ERR(1, 2, "%d", MY);
    if (*maxfac < 1 || *maxfac > P) ERR(2, 3, "%d %d", *maxfac, P);
    if (nf < 1 || nf > *maxfac) ERR(2, 4, "%d %d", nf, *maxfac);
    if (*ldp < P) ERR(2, 6, "%d %d", *ldp, P);
    if (*ldc < MY) ERR(2, 8, "%d %d", *ldc, MY);
    if (*ldw < P) ERR(2, 10, "%d %d", *ldw, P);
    if (*ldb < P) ERR(2, 12, "%d %d", *ldb, P);
    if (*orig != -1 && *orig != 1) ERR(1, 13, "%d", *orig);
    if (*orig == 1 && *iscale != -1 && *iscale != 1) ERR(1, 16, "%d", *iscale);
    if (*orig == 1 && *ldob < P + 1) ERR(2, 20, "%d %d", *ldob, P);
    if (vo != 0 && vo != 1 && vo != MY) ERR(1, 21, "%d %d", vo, MY);
    if (vo && *ldycv < nf) ERR(2, 23, "%d %d", *ldycv, nf);
    if (vo && *ldvip < P) ERR(2, 25, "%d %d", *ldvip, P);
    double *Pm = get2(*sorder, p, *ldp, P, nf), *Cm = get2(*sorder, c, *ldc, MY, nf), *Wm = get2(*sorder, w, *ldw, P, nf);
    double *A = calloc((size_t)nf * nf, sizeof *A), *R = calloc((size_t)nf * MY, sizeof *R), *sv = malloc(nf * sizeof *sv);
    double *B = calloc((size_t)P * MY, sizeof *B);
    for (int a = 0; a < nf; a++) {
        for (int e = 0; e < nf; e++) for (int j = 0; j < P; j++) CM(A, nf, a, e) += CM(Pm, P, j, a) * CM(Wm, P, j, e);
        for (int k = 0; k < MY; k++) CM(R, nf, a, k) = CM(Cm, MY, k, a);
    }
    LAPACKE_dgelss(LAPACK_COL_MAJOR, nf, nf, MY, A, nf, R, nf, sv, *rcond, &rank);
    for (int j = 0; j < P; j++)
        for (int k = 0; k < MY; k++)
            for (int a = 0; a < nf; a++) CM(B, P, j, k) += CM(Wm, P, j, a) * CM(R, nf, a, k);
    put2(*sorder, b, *ldb, P, MY, B);
    if (*orig == 1) {
        double *O = malloc((size_t)(P + 1) * MY * sizeof *O);
        for (int k = 0; k < MY; k++) {
            double sy = *iscale == 1 ? ystd[k] : 1;
            CM(O, P + 1, 0, k) = ybar[k];
            for (int j = 0; j < P; j++) {
                CM(O, P + 1, j + 1, k) = CM(B, P, j, k) * sy / (*iscale == 1 ? xstd[j] : 1);
                CM(O, P + 1, 0, k) -= CM(O, P + 1, j + 1, k) * xbar[j];
            }
        }
        put2(*sorder, ob, *ldob, P + 1, MY, O);
        free(O);
    }
    if (vo) {
        double *Y = get2(*sorder, ycv, *ldycv, nf, MY), *V = malloc((size_t)P * vo * sizeof *V);
        for (int v = 0; v < vo; v++)
            for (int j = 0; j < P; j++) {
                double num = 0, den = 0;
                for (int a = 0; a < nf; a++) {
                    double s = 0, wn = 0;
                    for (int k = (vo == 1 ? 0 : v); k < (vo == 1 ? MY : v + 1); k++)
                        s += CM(Y, nf, a, k) - (a ? CM(Y, nf, a - 1, k) : 0);
                    for (int i = 0; i < P; i++) wn += pow(CM(Wm, P, i, a), 2);
                    num += s * CM(Wm, P, j, a) * CM(Wm, P, j, a) / wn; den += s;
                }
                CM(V, P, j, v) = sqrt(P * num / den);
            }
        put2(*sorder, vip, *ldvip, P, vo, V);
        free(Y); free(V);
    }
    free(Pm); free(Cm); free(Wm); free(A); free(R); free(sv); free(B);
}

/* g02ld: predictions for the n rows of z's ip columns with isz = 1: with b for the centred (and, iscale != -1,
   scaled) variables (orig -1) or the constant and coefficients of ob (orig 1). */
void G02LDFT(int *sorder, int *ip, int *my, int *orig, double *xbar, double *ybar, int *iscale, double *xstd, double *ystd,
             double *b, int *ldb, int *n, int *mz, int *isz, double *z, int *ldz, double *yhat, int *ldyhat, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int P = *ip, MY = *my, N = *n, cnt = 0, o = *orig == 1;
    *ifail = 0;
    if (P <= 1) ERR(1, 1, "%d", P);
    if (MY < 1) ERR(1, 2, "%d", MY);
    if (*orig != -1 && *orig != 1) ERR(1, 3, "%d", *orig);
    if (!o && *iscale != -1 && *iscale != 1 && *iscale != 2) ERR(1, 6, "%d", *iscale);
    if (!o && *ldb < P) ERR(2, 10, "%d %d", *ldb, P);
    if (N < 1) ERR(1, 11, "%d", N);
    if (*mz < P) ERR(2, 12, "%d %d", *mz, P);
    for (int j = 0; j < *mz; j++) { if (isz[j] != 0 && isz[j] != 1) ERR(1, 14, "%d %d", isz[j], j + 1); cnt += isz[j]; }
    if (*ldz < N) ERR(2, 15, "%d %d", *ldz, N);
    if (*ldyhat < N) ERR(2, 17, "%d %d", *ldyhat, N);
    if (o && *ldb < P + 1) ERR(2, -10, "%d %d", *ldb, P + 1);
    if (cnt != P) ERR(3, -14, NULL);
    double *Z = get2(*sorder, z, *ldz, N, *mz), *B = get2(*sorder, b, *ldb, P + o, MY), *Yh = malloc((size_t)N * MY * sizeof *Yh);
    int sc = !o && *iscale != -1;
    for (int k = 0; k < MY; k++)
        for (int i = 0; i < N; i++) {
            double s = o ? CM(B, P + 1, 0, k) : 0;
            for (int j = 0, a = 0; j < *mz; j++)
                if (isz[j]) {
                    double v = CM(Z, N, i, j);
                    s += CM(B, P + o, a + o, k) * (o ? v : (v - xbar[a]) / (sc ? xstd[a] : 1));
                    a++;
                }
            CM(Yh, N, i, k) = o ? s : ybar[k] + s * (sc ? ystd[k] : 1);
        }
    put2(*sorder, yhat, *ldyhat, N, MY, Yh);
    free(Z); free(B); free(Yh);
}
