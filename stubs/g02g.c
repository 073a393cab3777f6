/* Stand-in for the native library's G02 generalised linear models: Poisson and gamma errors, constraints, estimable functions, predictions. */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]
#define PK(i, j) ((j) * ((j) + 1) / 2 + (i))

/* from g02.c */
typedef struct { int binom; int link; double a; } glm_t;
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);
double g_mu(const glm_t *g, double eta, double t);
double g_dmu(const glm_t *g, double eta, double t);
int glm_fit(const glm_t *g, int n, int ip, const double *D, const double *y, const double *t, const double *pw,
            const double *off, double tol, int maxit, double eps, int iprint, print_rec_t pr, print_rech_t prh,
            double *b, double *cv, int *rank, double *dev, double *V, int ldv);
int fit_r(int ip, const double *r, int ldr, const double *c1, double tol, int kfix, double *b, double *sv, double *pt,
          double *cv, int *rank, double *extra);
void cov_se(int ip, const double *cv, double s2, double *cov, double *se);
int glm_design(int n, int m, const int *isx, int mc, int wc, int oc, const double *X, const double *V,
               const double *wt, double *D, double *pw, double *off);
void G02DKFT(int *sorder, int *ip, int *iconst, double *p, double *c, int *ldc, double *b, double *rss, int *idf,
             double *se, double *cov, double *wk, char *errbuf, int *ifail, int64_t errbuf_len);
void G02DNFT(int *ip, int *irank, double *b, double *cov, double *p, double *f, int *est, double *stat,
             double *sestat, double *t, double *tol, double *wk, char *errbuf, int *ifail, int64_t errbuf_len);

static int up(const char *c) { return toupper((unsigned char)*c); }

/* Variance function and deviance contribution: P Poisson, G gamma, B binomial (t trials), N normal. */
static double fam_var(int f, double mu, double t)
{
    return f == 'P' ? mu : f == 'G' ? mu * mu : f == 'B' ? mu * (t - mu) / t : 1;
}
static double fam_dev(int f, double y, double mu)
{
    return f == 'P' ? 2 * ((y > 0 ? y * log(y / mu) : 0) - (y - mu)) : 2 * ((y - mu) / mu - log(y / mu));
}

/* Codes of g02gc and g02gd: link, a = 0, offset, ldv, maxit, tol, eps, ip < 1, ip against isx, ip > n, isx,
   y, boundary, no convergence, df = 0, s. */
enum { C_LINK, C_A0, C_OFF, C_LDV, C_MAXIT, C_TOL, C_EPS, C_IP1, C_IPM, C_IPN, C_ISX, C_Y, C_BND, C_CONV, C_DF, C_S };

/* Poisson (fam 'P') or gamma ('G') errors: the fit of g02.c (least squares on the link scale) repeated with
   prior weights wt / V(mu) until the fitted means settle (relative change <= eps), which is IRLS for the family. v as in g02ga, with
   the R of the weighted QR in rows 1..ip of columns 8..ip+7. s NULL: scale 1; s = 0: estimated by
   Pearson's chi-square over idf. */
static void glm_family(int fam, const int *cd, int so, print_rec_t pr, print_rech_t prh, const char *link,
                       const char *mean, const char *offset, const char *weight, int n, const double *x, int ldx, int m,
                       const int *isx, int ip, const double *y, const double *wt, double *s, double a, double *dev,
                       int *idf, double *b, int *irank, double *se, double *cov, double *v, int ldv, double tol,
                       int maxit, int iprint, double eps, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int lc = up(link), mc = up(mean), oc = up(offset), wc = up(weight), cnt = 0, neff = 0, conv = 0;
    *ifail = 0;
#define E1(c, fmt, ...) do { stub_err(errbuf, errbuf_len, ifail, 1, c, fmt, __VA_ARGS__); return; } while (0)
    if (n < 2) E1(99999, "%d", n);
    if (m < 1) E1(99998, "%d", m);
    if (ldx < n) E1(99997, "%d %d", ldx, n);
    if (mc != 'M' && mc != 'Z') E1(99996, "%c", *mean);
    if (wc != 'U' && wc != 'W') E1(99995, "%c", *weight);
    if (!lc || !strchr("EILSR", lc)) E1(cd[C_LINK], "%c", *link);
    if (lc == 'E' && a == 0) { stub_err(errbuf, errbuf_len, ifail, 1, cd[C_A0], NULL); return; }
    if (oc != 'Y' && oc != 'N') E1(cd[C_OFF], "%c", *offset);
    if (ldv < n) E1(cd[C_LDV], "%d %d", ldv, n);
    if (maxit < 0) E1(cd[C_MAXIT], "%d", maxit);
    if (tol < 0) E1(cd[C_TOL], "%g", tol);
    if (eps < 0) E1(cd[C_EPS], "%g", eps);
    if (s && *s < 0) E1(cd[C_S], "%g", *s);
    if (ip < 1) E1(cd[C_IP1], "%d", ip);
#undef E1
    for (int i = 0; wc == 'W' && i < n; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99994, "%d", i + 1); return; }
    for (int j = 0; j < m; j++) {
        if (isx[j] < 0) { stub_err(errbuf, errbuf_len, ifail, 3, cd[C_ISX], "%d", j + 1); return; }
        cnt += isx[j] > 0;
    }
    if (cnt + (mc == 'M') != ip) { stub_err(errbuf, errbuf_len, ifail, 3, cd[C_IPM], "%d", ip); return; }
    if (ip > n) { stub_err(errbuf, errbuf_len, ifail, 3, cd[C_IPN], NULL); return; }
    for (int i = 0; i < n; i++)
        if (fam == 'P' ? y[i] < 0 : y[i] <= 0) { stub_err(errbuf, errbuf_len, ifail, 4, cd[C_Y], "%d", i + 1); return; }
    glm_t g = { 0, lc, a };
    double *X = get2(so, x, ldx, n, m), *V = get2(so, v, ldv, n, ip + 7), *D = malloc((size_t)n * ip * sizeof *D);
    double *pw = malloc(n * sizeof *pw), *off = malloc(n * sizeof *off), *cv = malloc((size_t)ip * ip * sizeof *cv);
    double *w = malloc(n * sizeof *w), *mu = malloc(n * sizeof *mu), *tau = malloc(ip * sizeof *tau), d, ch;
    neff = glm_design(n, m, isx, mc, wc, oc, X, V, wt, D, pw, off);
    for (int i = 0; i < n; i++) mu[i] = y[i] > 0 ? y[i] : 0.1;
    int mx = maxit > 0 ? maxit : 10;
    for (int it = 1; it <= mx && !conv; it++) {
        for (int i = 0; i < n; i++) w[i] = pw[i] / fmax(fam_var(fam, mu[i], 0), 1e-300);
        glm_fit(&g, n, ip, D, y, y, w, off, tol, mx, 1e-15, 0, NULL, NULL, b, cv, irank, &d, V, n);
        *dev = ch = 0;
        for (int i = 0; i < n; i++) {
            ch = fmax(ch, fabs(CM(V, n, i, 1) - mu[i]) / (fabs(mu[i]) + 1e-3));
            mu[i] = CM(V, n, i, 1);
            *dev += pw[i] > 0 ? pw[i] * fam_dev(fam, y[i], mu[i]) : 0;
        }
        if (iprint > 0 && it % iprint == 0) {
            char line[120];
            snprintf(line, sizeof line, " Iteration %d  deviance = %13.5e", it, *dev);
            stub_print(pr, prh, line);
        }
        conv = ch <= (eps > 0 ? eps : 1e-6);
    }
    int bound = 0;
    double chi = 0;
    for (int i = 0; i < n; i++) {
        bound |= !(mu[i] > 0) || !isfinite(mu[i]);
        CM(V, n, i, 2) = fam_var(fam, mu[i], 0);
        CM(V, n, i, 4) = (y[i] >= mu[i] ? 1 : -1) * sqrt(fmax(pw[i] * fam_dev(fam, y[i], mu[i]), 0));
        chi += pw[i] * pow(y[i] - mu[i], 2) / CM(V, n, i, 2);
        for (int j = 0; j < ip; j++) CM(D, n, i, j) *= sqrt(CM(V, n, i, 3));
    }
    LAPACKE_dgeqrf(LAPACK_COL_MAJOR, n, ip, D, n, tau);
    for (int j = 0; j < ip; j++)
        for (int i = 0; i < ip; i++) CM(V, n, i, 7 + j) = i <= j ? CM(D, n, i, j) : 0;
    *idf = neff - *irank;
    if (s && *s == 0) *s = *idf > 0 ? chi / *idf : 0;
    cov_se(ip, cv, s ? *s : 1, cov, se);
    put2(so, v, ldv, n, ip + 7, V);
    free(X); free(V); free(D); free(pw); free(off); free(cv); free(w); free(mu); free(tau);
    if (bound) stub_err(errbuf, errbuf_len, ifail, 5, cd[C_BND], NULL);
    else if (!conv) stub_err(errbuf, errbuf_len, ifail, 7, cd[C_CONV], "%d", maxit);
    else if (*idf == 0) stub_err(errbuf, errbuf_len, ifail, 9, cd[C_DF], NULL);
}

void G02GCFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *link, char *mean, char *offset,
             char *weight, int *n, double *x, int *ldx, int *m, int *isx, int *ip, double *y, double *wt, double *a,
             double *dev, int *idf, double *b, int *irank, double *se, double *cov, double *v, int *ldv, double *tol,
             int *maxit, int *iprint, int *nout, double *eps, double *wk, char *errbuf, int *ifail, int64_t link_len,
             int64_t mean_len, int64_t offset_len, int64_t weight_len, int64_t errbuf_len)
{
    static const int cd[] = { 99990, 99991, 99987, 99988, 99986, 99985, 99984, 99978, 99992, 99993, 99977, 99989,
                              99982, 99980, 99979, 0 };
    glm_family('P', cd, *sorder, print_rec, print_rech, link, mean, offset, weight, *n, x, *ldx, *m, isx, *ip, y, wt,
               NULL, *a, dev, idf, b, irank, se, cov, v, *ldv, *tol, *maxit, *iprint, *eps, errbuf, ifail, errbuf_len);
}

void G02GDFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *link, char *mean, char *offset,
             char *weight, int *n, double *x, int *ldx, int *m, int *isx, int *ip, double *y, double *wt, double *s,
             double *a, double *dev, int *idf, double *b, int *irank, double *se, double *cov, double *v, int *ldv,
             double *tol, int *maxit, int *iprint, int *nout, double *eps, double *wk, char *errbuf, int *ifail,
             int64_t link_len, int64_t mean_len, int64_t offset_len, int64_t weight_len, int64_t errbuf_len)
{
    static const int cd[] = { 99989, 99990, 99986, 99987, 99985, 99984, 99983, 99977, 99991, 99992, 99976, 99988,
                              99981, 99979, 99978, 99993 };
    glm_family('G', cd, *sorder, print_rec, print_rech, link, mean, offset, weight, *n, x, *ldx, *m, isx, *ip, y, wt,
               s, *a, dev, idf, b, irank, se, cov, v, *ldv, *tol, *maxit, *iprint, *eps, errbuf, ifail, errbuf_len);
}

/* The layout of g02dk/g02dn's p (scalars, singular values, P') from the R kept in rows 1..ip of columns
   8..ip+7 of a fitted model's v. */
static double *r_svd(int so, const double *v, int ldv, int P)
{
    double *p = calloc(P > 0 ? (size_t)P * (P + 2) : 1, sizeof *p);
    if (P < 1 || ldv < P) return p;
    double *V = get2(so, v, ldv, P, P + 7), *z = calloc(P, sizeof *z), *bb = malloc(P * sizeof *bb), extra;
    int k;
    fit_r(P, V + (size_t)7 * P, P, z, 0, 0, bb, p + P, p + 2 * P, NULL, &k, &extra);
    free(V); free(z); free(bb);
    return p;
}

/* Estimates and standard errors of a rank-deficient GLM under the constraints c (as g02dk, scale s). */
void G02GKFT(int *sorder, int *ip, int *iconst, double *v, int *ldv, double *c, int *ldc, double *b, double *s,
             double *se, double *cov, double *wk, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int one = 1;
    *ifail = 0;
    if (*ip >= 1 && *ldv < *ip) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d", *ldv, *ip); return; }
    double *p = r_svd(*sorder, v, *ldv, *ip);
    G02DKFT(sorder, ip, iconst, p, c, ldc, b, s, &one, se, cov, wk, errbuf, ifail, errbuf_len);
    free(p);
}

/* Estimable function f'b of a fitted GLM (as g02dn, null space from the R in v). */
void G02GNFT(int *sorder, int *ip, int *irank, double *b, double *cov, double *v, int *ldv, double *f, int *est,
             double *stat, double *sestat, double *z, double *tol, double *wk, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    *ifail = 0;
    if (*ip >= 1 && *irank >= 1 && *irank <= *ip && *ldv < *ip) {
        stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", *ldv, *ip);
        return;
    }
    double *p = r_svd(*sorder, v, *ldv, *ip);
    G02DNFT(ip, irank, b, cov, p, f, est, stat, sestat, z, tol, wk, errbuf, ifail, errbuf_len);
    free(p);
}

/* Linear predictor eta = x'b + offset with its standard error from cov, the predicted mean through the
   inverse link and its standard error (vfobs: of a new observation, adding s V(mu) / wt). */
void G02GPFT(int *sorder, char *errfn, char *link, char *mean, char *offset, char *weight, int *n, double *x, int *ldx,
             int *m, int *isx, int *ip, int *lt, double *t, int *loff, double *off, int *lwt, double *wt, double *s,
             double *a, double *b, double *cov, int *vfobs, double *eta, double *seeta, double *pred, double *sepred,
             char *errbuf, int *ifail, int64_t errfn_len, int64_t link_len, int64_t mean_len, int64_t offset_len,
             int64_t weight_len, int64_t errbuf_len)
{
    int ec = up(errfn), lc = up(link), mc = up(mean), oc = up(offset), wc = up(weight), N = *n, M = *m, P = *ip, cnt = 0, bad = 0;
    *ifail = 0;
#define EP(c, fmt, ...) do { stub_err(errbuf, errbuf_len, ifail, c, c, fmt, __VA_ARGS__); return; } while (0)
    if (!ec || !strchr("BNPG", ec)) EP(1, "%c", *errfn);
    if (!lc || !strchr("EILSRGPC", lc)) EP(2, "%c", *link);
    if (mc != 'M' && mc != 'Z') EP(3, "%c", *mean);
    if (oc != 'Y' && oc != 'N') EP(4, "%c", *offset);
    if (wc != 'U' && wc != 'W') EP(5, "%c", *weight);
    if ((ec == 'B') != (strchr("GPC", lc) != NULL)) EP(102, "%c %c", *errfn, *link);
    if (N < 1) EP(6, "%d", N);
    if (*ldx < N) EP(8, "%d %d", *ldx, N);
    if (M < 1) EP(9, "%d", M);
    if (P < 1) EP(11, "%d", P);
    for (int j = 0; j < M; j++) cnt += isx[j] > 0;
    if (cnt + (mc == 'M') != P) EP(10, "%d %d", cnt, P - (mc == 'M'));
    for (int i = 0; ec == 'B' && i < N; i++) if (t[i] < 0) EP(12, "%d %g", i + 1, t[i]);
    for (int i = 0; wc == 'W' && i < N; i++) if (wt[i] < 0) EP(14, "%d %g", i + 1, wt[i]);
    if (*vfobs && *s <= 0) EP(15, "%g", *s);
    if (lc == 'E' && *a == 0) { stub_err(errbuf, errbuf_len, ifail, 16, 16, NULL); return; }
    for (int j = 0; j < P; j++) if (cov[PK(j, j)] < 0) EP(18, "%d %g", PK(j, j) + 1, cov[PK(j, j)]);
#undef EP
    glm_t g = { ec == 'B', lc, *a };
    double *X = get2(*sorder, x, *ldx, N, M), *d = malloc(P * sizeof *d);
    for (int i = 0; i < N; i++) {
        int c = 0;
        if (mc == 'M') d[c++] = 1;
        for (int j = 0; j < M; j++) if (isx[j] > 0) d[c++] = CM(X, N, i, j);
        double e = oc == 'Y' ? off[i] : 0, q = 0, ti = ec == 'B' ? t[i] : 1;
        for (int j = 0; j < P; j++) {
            e += d[j] * b[j];
            for (int l = 0; l < P; l++) q += d[j] * d[l] * cov[j <= l ? PK(j, l) : PK(l, j)];
        }
        eta[i] = e;
        seeta[i] = sqrt(fmax(q, 0));
        pred[i] = g_mu(&g, e, ti);
        double dm = g_dmu(&g, e, ti), vp = dm * dm * q;
        if (*vfobs) vp += *s * fam_var(ec, pred[i], ti) / (wc == 'W' ? wt[i] : 1);
        sepred[i] = isfinite(pred[i]) && isfinite(vp) && vp >= 0 ? sqrt(vp) : -99;
        bad |= sepred[i] == -99;
    }
    free(X); free(d);
    if (bad) stub_err(errbuf, errbuf_len, ifail, 22, 22, NULL);
}
