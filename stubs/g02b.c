/* Stand-in for the native library's G02 correlation variants (about the mean or zero, missing values, subsets). */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <string.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);
int ismiss(double v, double xm, int type);
void sspz_common(int so, int n, int m, const double *x, int ldx, const int *miss, const double *xmiss, int mistyp,
                 int nv, const int *kvar, double *xbar, double *std, double *sspz, int lds, double *rz, int ldr,
                 int *ncases, double *cnt, int ldc, int pairwise, char *errbuf, int *ifail, int64_t errbuf_len,
                 int few_code, int few_ifail);
int sspz_check(int n, int m, int ldx, int nv, const int *kvar, int lds, int ldr, char *errbuf, int *ifail,
               int64_t errbuf_len);

typedef struct { int mean, pw, none, nonef, few, fewf; } corr_t;

/* Checks shared by the ten variants: kvar NULL means all m variables (nvars = m); kcode is the code of a bad kvar. */
static int corr_check(int n, int m, int ldx, int nv, const int *kvar, int lds, int ldr, int kcode, char *errbuf,
                      int *ifail, int64_t errbuf_len)
{
    *ifail = 0;
    if (!kvar && n >= 2 && m < 2) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", m); return 1; }
    for (int a = 0; kvar && n >= 2 && nv >= 2 && nv <= m && a < nv; a++)
        if (kvar[a] < 1 || kvar[a] > m) { stub_err(errbuf, errbuf_len, ifail, 4, kcode, "%d %d %d", a + 1, kvar[a], m); return 1; }
    int *kv = malloc(((nv > 0 ? nv : 0) + 1) * sizeof *kv);
    for (int a = 0; a < nv; a++) kv[a] = kvar ? kvar[a] : a + 1;
    int bad = sspz_check(n, m, ldx, nv, kv, lds, ldr, errbuf, ifail, errbuf_len);
    free(kv);
    return bad;
}

/* Means, standard deviations, sums of squares and cross-products and correlations of the variables kvar
   (NULL: all) about the mean or about zero; missing values (miss non-NULL) drop the case (casewise) or
   only the pairs that hold them (pairwise, counts in cnt). */
static void corr_run(const corr_t *o, int so, int n, int m, const double *x, int ldx, const int *miss,
                     const double *xmiss, int mistyp, int nv, const int *kvar, double *xbar, double *std, double *s,
                     int lds, double *r, int ldr, int *ncases, double *cnt, int ldc, char *errbuf, int *ifail,
                     int64_t errbuf_len)
{
    int *kv = malloc(nv * sizeof *kv), *m0 = calloc(nv, sizeof *m0), k = 0, dummy;
    for (int a = 0; a < nv; a++) kv[a] = kvar ? kvar[a] : a + 1;
    double *X = get2(so, x, ldx, n, m);
#define OK(i, a) (!miss || !(miss[kv[a] - 1] == 1 && ismiss(CM(X, n, i, kv[a] - 1), xmiss[kv[a] - 1], mistyp)))
    if (o->pw && !o->mean) {
        sspz_common(so, n, m, x, ldx, miss, xmiss, mistyp, nv, kv, xbar, std, s, lds, r, ldr, ncases, cnt, ldc, 1,
                    errbuf, ifail, errbuf_len, o->few, o->fewf);
    } else if (o->pw) { /* about the means of the cases that each pair has in common */
        double *S = calloc((size_t)nv * nv, sizeof *S), *R = calloc((size_t)nv * nv, sizeof *R), *C = calloc((size_t)nv * nv, sizeof *C);
        int minc = n;
        for (int a = 0; a < nv; a++)
            for (int b = 0; b < nv; b++) {
                double c = 0, su = 0, sv = 0, suv = 0, suu = 0, svv = 0;
                for (int i = 0; i < n; i++)
                    if (OK(i, a) && OK(i, b)) {
                        double u = CM(X, n, i, kv[a] - 1), v = CM(X, n, i, kv[b] - 1);
                        c++; su += u; sv += v; suv += u * v; suu += u * u; svv += v * v;
                    }
                double sab = c > 0 ? suv - su * sv / c : 0, saa = c > 0 ? suu - su * su / c : 0, sbb = c > 0 ? svv - sv * sv / c : 0;
                CM(S, nv, a, b) = sab;
                CM(R, nv, a, b) = saa > 0 && sbb > 0 ? sab / sqrt(saa * sbb) : 0;
                CM(C, nv, a, b) = c;
                if (a == b) { xbar[a] = c > 0 ? su / c : 0; std[a] = c > 1 ? sqrt(saa / (c - 1)) : 0; }
                if (c < minc) minc = (int)c;
            }
        *ncases = minc;
        put2(so, s, lds, nv, nv, S);
        put2(so, r, ldr, nv, nv, R);
        put2(so, cnt, ldc, nv, nv, C);
        if (minc < 2) stub_err(errbuf, errbuf_len, ifail, o->fewf, o->few, NULL);
        free(S); free(R); free(C);
    } else { /* the complete cases, centred for sums about the mean, through the about-zero code */
        double *Y = malloc(((size_t)n * nv + 1) * sizeof *Y), *mu = calloc(nv, sizeof *mu);
        for (int i = 0; i < n; i++) {
            int keep = 1;
            for (int a = 0; a < nv; a++) keep &= OK(i, a);
            if (!keep) continue;
            for (int a = 0; a < nv; a++) { CM(Y, n, k, a) = CM(X, n, i, kv[a] - 1); mu[a] += CM(Y, n, k, a); }
            k++;
        }
        for (int a = 0; a < nv; a++) {
            mu[a] /= k > 0 ? k : 1;
            for (int i = 0; o->mean && i < k; i++) CM(Y, n, i, a) -= mu[a];
        }
        if (ncases) *ncases = k;
        if (k == 0) stub_err(errbuf, errbuf_len, ifail, o->nonef, o->none, NULL);
        else {
            for (int a = 0; a < nv; a++) kv[a] = a + 1;
            sspz_common(1, k, nv, Y, n, m0, xmiss, 0, nv, kv, xbar, std, s, lds, r, ldr, &dummy, NULL, 0, 0, errbuf,
                        ifail, errbuf_len, o->few, o->fewf);
            memcpy(xbar, mu, nv * sizeof *mu);
        }
        free(Y); free(mu);
    }
#undef OK
    free(X); free(kv); free(m0);
}

static const corr_t MEAN = { 1, 0, 0, 0, 0, 0 }, ZERO = { 0, 0, 0, 0, 0, 0 };

void G02BAFT(int *sorder, int *n, int *m, double *x, int *ldx, double *xbar, double *std, double *ssp, int *ldssp,
             double *r, int *ldr, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldssp, *ldr, 0, errbuf, ifail, errbuf_len)) return;
    corr_run(&MEAN, *sorder, *n, *m, x, *ldx, NULL, NULL, 0, *m, NULL, xbar, std, ssp, *ldssp, r, *ldr, NULL, NULL, 0,
             errbuf, ifail, errbuf_len);
}

void G02BBFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, double *xbar, double *std,
             double *ssp, int *ldssp, double *r, int *ldr, int *ncases, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 1, 0, 99994, 4, 99993, 5 };
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldssp, *ldr, 0, errbuf, ifail, errbuf_len)) return;
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, 0, *m, NULL, xbar, std, ssp, *ldssp, r, *ldr, ncases, NULL, 0,
             errbuf, ifail, errbuf_len);
}

void G02BCFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, double *xbar, double *std,
             double *ssp, int *ldssp, double *r, int *ldr, int *ncases, double *cnt, int *ldcnt, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 1, 1, 0, 0, 99993, 4 };
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldssp, *ldr, 0, errbuf, ifail, errbuf_len)) return;
    if (*ldcnt < *m) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %d", *ldcnt, *m); return; }
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, 0, *m, NULL, xbar, std, ssp, *ldssp, r, *ldr, ncases, cnt,
             *ldcnt, errbuf, ifail, errbuf_len);
}

void G02BDFT(int *sorder, int *n, int *m, double *x, int *ldx, double *xbar, double *std, double *sspz, int *ldsspz,
             double *rz, int *ldrz, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldsspz, *ldrz, 0, errbuf, ifail, errbuf_len)) return;
    corr_run(&ZERO, *sorder, *n, *m, x, *ldx, NULL, NULL, 0, *m, NULL, xbar, std, sspz, *ldsspz, rz, *ldrz, NULL, NULL,
             0, errbuf, ifail, errbuf_len);
}

void G02BEFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, double *xbar, double *std,
             double *sspz, int *ldsspz, double *rz, int *ldrz, int *ncases, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 0, 0, 99994, 4, 99993, 5 };
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldsspz, *ldrz, 0, errbuf, ifail, errbuf_len)) return;
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, 0, *m, NULL, xbar, std, sspz, *ldsspz, rz, *ldrz, ncases, NULL,
             0, errbuf, ifail, errbuf_len);
}

void G02BFFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, double *xbar, double *std,
             double *sspz, int *ldsspz, double *rz, int *ldrz, int *ncases, double *cnt, int *ldcnt, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 0, 1, 0, 0, 99993, 4 };
    if (corr_check(*n, *m, *ldx, *m, NULL, *ldsspz, *ldrz, 0, errbuf, ifail, errbuf_len)) return;
    if (*ldcnt < *m) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %d", *ldcnt, *m); return; }
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, 0, *m, NULL, xbar, std, sspz, *ldsspz, rz, *ldrz, ncases, cnt,
             *ldcnt, errbuf, ifail, errbuf_len);
}

void G02BGFT(int *sorder, int *n, int *m, double *x, int *ldx, int *nvars, int *kvar, double *xbar, double *std,
             double *ssp, int *ldssp, double *r, int *ldr, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (corr_check(*n, *m, *ldx, *nvars, kvar, *ldssp, *ldr, 99994, errbuf, ifail, errbuf_len)) return;
    corr_run(&MEAN, *sorder, *n, *m, x, *ldx, NULL, NULL, 0, *nvars, kvar, xbar, std, ssp, *ldssp, r, *ldr, NULL, NULL,
             0, errbuf, ifail, errbuf_len);
}

void G02BHFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *mistyp, int *nvars,
             int *kvar, double *xbar, double *std, double *ssp, int *ldssp, double *r, int *ldr, int *ncases,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 1, 0, 99992, 6, 99991, 7 };
    if (corr_check(*n, *m, *ldx, *nvars, kvar, *ldssp, *ldr, 99993, errbuf, ifail, errbuf_len)) return;
    if (*mistyp != 0 && *mistyp != 1) { stub_err(errbuf, errbuf_len, ifail, 5, 99994, "%d", *mistyp); return; }
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, *mistyp, *nvars, kvar, xbar, std, ssp, *ldssp, r, *ldr, ncases,
             NULL, 0, errbuf, ifail, errbuf_len);
}

void G02BJFT(int *sorder, int *n, int *m, double *x, int *ldx, int *miss, double *xmiss, int *nvars, int *kvar,
             double *xbar, double *std, double *ssp, int *ldssp, double *r, int *ldr, int *ncases, double *cnt,
             int *ldcnt, char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const corr_t o = { 1, 1, 0, 0, 99992, 5 };
    if (corr_check(*n, *m, *ldx, *nvars, kvar, *ldssp, *ldr, 99993, errbuf, ifail, errbuf_len)) return;
    if (*ldcnt < *nvars) { stub_err(errbuf, errbuf_len, ifail, 3, 99994, "%d %d", *ldcnt, *nvars); return; }
    corr_run(&o, *sorder, *n, *m, x, *ldx, miss, xmiss, 0, *nvars, kvar, xbar, std, ssp, *ldssp, r, *ldr, ncases, cnt,
             *ldcnt, errbuf, ifail, errbuf_len);
}

void G02BKFT(int *sorder, int *n, int *m, double *x, int *ldx, int *nvars, int *kvar, double *xbar, double *std,
             double *sspz, int *ldsspz, double *rz, int *ldrz, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (corr_check(*n, *m, *ldx, *nvars, kvar, *ldsspz, *ldrz, 99994, errbuf, ifail, errbuf_len)) return;
    corr_run(&ZERO, *sorder, *n, *m, x, *ldx, NULL, NULL, 0, *nvars, kvar, xbar, std, sspz, *ldsspz, rz, *ldrz, NULL,
             NULL, 0, errbuf, ifail, errbuf_len);
}
