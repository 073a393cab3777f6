/* Stand-in for the native library's G02 linear mixed models fitted by REML (g02ja) or ML (g02jb). */
#include "stub.h"
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <lapacke.h>
#include <nlopt.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c */
double *get2(int so, const double *a, int ld, int nr, int nc);

/* The model y = Xb + Zu + e, u_j ~ N(0, g_c(j) s2), e_i ~ N(0, s2 / w_i): X (n x p) and Z (n x q) built from dat,
   comp[j] the variance component of Z's column j. */
typedef struct { int n, p, q, nc, reml; const double *X, *Z, *y, *w; const int *comp; double *V, *Xt, *yt, *A; } lmm_t;

/* -2 log likelihood (ML) or -2 restricted log likelihood (REML), s2 profiled out, at the ratios g; fills b (p) and s2,
   and leaves V's and X'V^-1X's Cholesky factors in V and A. */
static double lmm_eval(lmm_t *m, const double *g, double *b, double *s2)
{
    int n = m->n, p = m->p;
    double ld = 0, q = 0;
    for (int i = 0; i < n; i++)
        for (int k = 0; k <= i; k++) {
            double s = i == k ? 1 / m->w[i] : 0;
            for (int j = 0; j < m->q; j++) s += g[m->comp[j]] * CM(m->Z, n, i, j) * CM(m->Z, n, k, j);
            CM(m->V, n, i, k) = s;
        }
    if (LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'L', n, m->V, n)) return HUGE_VAL;
    memcpy(m->Xt, m->X, (size_t)n * p * sizeof *m->Xt);
    memcpy(m->yt, m->y, n * sizeof *m->yt);
    LAPACKE_dtrtrs(LAPACK_COL_MAJOR, 'L', 'N', 'N', n, p, m->V, n, m->Xt, n);
    LAPACKE_dtrtrs(LAPACK_COL_MAJOR, 'L', 'N', 'N', n, 1, m->V, n, m->yt, n);
    for (int i = 0; i < n; i++) ld += 2 * log(CM(m->V, n, i, i));
    for (int a = 0; a < p; a++) {
        b[a] = 0;
        for (int i = 0; i < n; i++) b[a] += CM(m->Xt, n, i, a) * m->yt[i];
        for (int c = 0; c < p; c++) { CM(m->A, p, a, c) = 0; for (int i = 0; i < n; i++) CM(m->A, p, a, c) += CM(m->Xt, n, i, a) * CM(m->Xt, n, i, c); }
    }
    if (LAPACKE_dposv(LAPACK_COL_MAJOR, 'L', p, 1, m->A, p, b, p)) return HUGE_VAL;
    for (int i = 0; i < n; i++) {
        double r = m->yt[i];
        for (int a = 0; a < p; a++) r -= CM(m->Xt, n, i, a) * b[a];
        q += r * r;
    }
    int dfr = m->reml ? n - p : n;
    *s2 = q / dfr;
    double v = dfr * (1 + log(2 * M_PI * *s2)) + ld;
    if (m->reml) for (int a = 0; a < p; a++) v += 2 * log(CM(m->A, p, a, a));
    return v;
}

static double lmm_obj(unsigned k, const double *g, double *grad, void *d)
{
    lmm_t *m = d;
    double s2, *b = malloc(m->p * sizeof *b), v = lmm_eval(m, g, b, &s2);
    free(b);
    return v;
}

static void lmm_run(int reml, print_rec_t pr, print_rech_t prh, int *sorder, int *n, int *ncol, int *lddat, double *dat,
                    int *levels, int *yvid, int *cwid, int *nfv, int *fvid, int *fint, int *nrv, int *rvid, int *nvpr,
                    int *vpr, int *rint, int *svid, double *gamma, int *nff, int *nrf, int *df, double *lik, int *lb,
                    double *b, double *se, int *maxit, double *tol, int *warn, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, NC = *ncol, nc = *nvpr * (*nrv > 0) + (*rint == 1), ns = 1, p = *fint == 1, q1 = *rint == 1, nu = 0;
    *ifail = 0; *nff = *nrf = *df = *warn = 0; *lik = 0;
#define BAD(code, ...) do { stub_err(errbuf, errbuf_len, ifail, 1, code, __VA_ARGS__); return; } while (0)
#define COL(c) ((c) >= 1 && (c) <= NC)
    if (N < 1) BAD(1, "%d", N);
    if (NC < 1) BAD(2, "%d", NC);
    if (*lddat < (*sorder == 1 ? N : NC)) BAD(3, "%d", *lddat);
    for (int j = 0; j < NC; j++) if (levels[j] < 1) BAD(5, "%d %d", j + 1, levels[j]);
    if (!COL(*yvid)) BAD(6, "%d", *yvid);
    if (*cwid && !COL(*cwid)) BAD(7, "%d", *cwid);
    if (*nfv < 0 || *nfv > NC) BAD(8, "%d", *nfv);
    for (int k = 0; k < *nfv; k++) { if (!COL(fvid[k])) BAD(9, "%d %d", k + 1, fvid[k]); p += levels[fvid[k] - 1] > 1 ? levels[fvid[k] - 1] - 1 : 1; }
    if (*fint != 0 && *fint != 1) BAD(10, "%d", *fint);
    if (*nrv < 0 || *nrv > NC) BAD(11, "%d", *nrv);
    for (int k = 0; k < *nrv; k++) { if (!COL(rvid[k])) BAD(12, "%d %d", k + 1, rvid[k]); q1 += levels[rvid[k] - 1]; }
    if (*nrv > 0 && (*nvpr < 1 || *nvpr > *nrv)) BAD(13, "%d", *nvpr);
    for (int k = 0; k < *nrv; k++) if (vpr[k] < 1 || vpr[k] > *nvpr) BAD(14, "%d %d", k + 1, vpr[k]);
    if (*rint != 0 && *rint != 1) BAD(15, "%d", *rint);
    if (*svid && !COL(*svid)) BAD(16, "%d", *svid);
    if (nc == 0) BAD(17, "%d %d", *nrv, *rint);
    if (*svid) ns = levels[*svid - 1];
    if (*lb < p + q1 * ns) { stub_err(errbuf, errbuf_len, ifail, 2, 25, "%d %d", *lb, p + q1 * ns); return; }
    double *D = get2(*sorder, dat, *lddat, N, NC), *X = calloc((size_t)N * p, sizeof *X), *Z = calloc((size_t)N * q1 * ns, sizeof *Z);
    double *y = malloc(N * sizeof *y), *w = malloc(N * sizeof *w);
    int *comp = malloc(q1 * ns * sizeof *comp), q = q1 * ns;
    /* cases with a positive weight; factor values are levels 1..L */
    for (int i = 0; i < N; i++) {
        double wi = *cwid ? CM(D, N, i, *cwid - 1) : 1;
        if (!(wi > 0)) continue;
        int c = 0, s = *svid ? (int)CM(D, N, i, *svid - 1) - 1 : 0;
        y[nu] = CM(D, N, i, *yvid - 1); w[nu] = wi;
        if (*fint == 1) CM(X, N, nu, c++) = 1;
        for (int k = 0; k < *nfv; k++) {
            int j = fvid[k] - 1, L = levels[j];
            double v = CM(D, N, i, j);
            if (L == 1) CM(X, N, nu, c++) = v;
            else { if ((int)v >= 2 && (int)v <= L) CM(X, N, nu, c + (int)v - 2) = 1; c += L - 1; }
        }
        c = s * q1;
        for (int k = 0; k < *nrv; k++) {
            int j = rvid[k] - 1, L = levels[j];
            double v = CM(D, N, i, j);
            if (s >= 0 && s < ns) { if (L == 1) CM(Z, N, nu, c) = v; else if ((int)v >= 1 && (int)v <= L) CM(Z, N, nu, c + (int)v - 1) = 1; }
            c += L;
        }
        if (*rint == 1 && s >= 0 && s < ns) CM(Z, N, nu, c) = 1;
        nu++;
    }
    for (int s = 0; s < ns; s++) {
        int c = s * q1;
        for (int k = 0; k < *nrv; k++) for (int l = 0; l < levels[rvid[k] - 1]; l++) comp[c++] = vpr[k] - 1;
        if (*rint == 1) comp[c] = nc - 1;
    }
    /* X and Z were filled with leading dimension N; pack to nu rows */
    for (int j = 0; j < p; j++) memmove(X + (size_t)j * nu, X + (size_t)j * N, nu * sizeof *X);
    for (int j = 0; j < q; j++) memmove(Z + (size_t)j * nu, Z + (size_t)j * N, nu * sizeof *Z);
    if (nu <= p) { stub_err(errbuf, errbuf_len, ifail, 1, 18, "%d %d", nu, p); free(D); free(X); free(Z); free(y); free(w); free(comp); return; }
    lmm_t m = { nu, p, q, nc, reml, X, Z, y, w, comp, malloc((size_t)nu * nu * sizeof(double)),
                malloc((size_t)nu * p * sizeof(double)), malloc(nu * sizeof(double)), malloc((size_t)p * p * sizeof(double)) };
    double *g = malloc(nc * sizeof *g), *lo = calloc(nc, sizeof *lo), *st = malloc(nc * sizeof *st), f = 0, s2;
    for (int k = 0; k < nc; k++) { g[k] = gamma[0] < 0 || !(gamma[k] >= 0) ? 1 : gamma[k]; st[k] = fmax(0.1, g[k] / 2); }
    nlopt_opt o = nlopt_create(NLOPT_LN_SBPLX, nc);
    nlopt_set_lower_bounds(o, lo);
    nlopt_set_min_objective(o, lmm_obj, &m);
    nlopt_set_initial_step(o, st);
    nlopt_set_ftol_rel(o, *tol > 0 ? *tol : 1e-10);
    nlopt_set_xtol_rel(o, *tol > 0 ? *tol : 1e-10);
    if (*maxit > 0) nlopt_set_maxeval(o, *maxit);
    nlopt_result res = nlopt_optimize(o, g, &f);
    nlopt_destroy(o);
    /* the estimates: b, s2, then V^-1 for the random effects and their prediction errors */
    double *bb = malloc(p * sizeof *bb), *Vi = malloc((size_t)nu * nu * sizeof *Vi);
    *lik = lmm_eval(&m, g, bb, &s2);
    for (int a = 0; a < p; a++) b[a] = bb[a];
    LAPACKE_dpotri(LAPACK_COL_MAJOR, 'L', p, m.A, p);
    for (int a = 0; a < p; a++) se[a] = sqrt(s2 * CM(m.A, p, a, a));
    for (int i = 0; i < nu * nu; i++) Vi[i] = m.V[i];
    LAPACKE_dpotri(LAPACK_COL_MAJOR, 'L', nu, Vi, nu);
    for (int i = 0; i < nu; i++) for (int k = 0; k < i; k++) CM(Vi, nu, k, i) = CM(Vi, nu, i, k);
    /* P = V^-1 - V^-1 X (X'V^-1X)^-1 X'V^-1 ; u = G Z' V^-1 (y - Xb), var(u - u^) = s2 (G - G Z' P Z G) */
    double *VX = calloc((size_t)nu * p, sizeof *VX), *P = malloc((size_t)nu * nu * sizeof *P), *r = malloc(nu * sizeof *r);
    for (int i = 0; i < nu; i++) { r[i] = y[i]; for (int a = 0; a < p; a++) r[i] -= CM(X, nu, i, a) * bb[a]; }
    for (int i = 0; i < nu; i++) for (int a = 0; a < p; a++) for (int k = 0; k < nu; k++) CM(VX, nu, i, a) += CM(Vi, nu, i, k) * CM(X, nu, k, a);
    for (int i = 0; i < nu; i++)
        for (int k = 0; k < nu; k++) {
            double s = CM(Vi, nu, i, k);
            for (int a = 0; a < p; a++) for (int c = 0; c < p; c++) s -= CM(VX, nu, i, a) * CM(m.A, p, a > c ? a : c, a > c ? c : a) * CM(VX, nu, k, c);
            CM(P, nu, i, k) = s;
        }
    for (int j = 0; j < q; j++) {
        double gj = g[comp[j]], u = 0, zpz = 0;
        for (int i = 0; i < nu; i++) {
            double vr = 0, pz = 0;
            for (int k = 0; k < nu; k++) { vr += CM(Vi, nu, i, k) * r[k]; pz += CM(P, nu, i, k) * CM(Z, nu, k, j); }
            u += CM(Z, nu, i, j) * vr; zpz += CM(Z, nu, i, j) * pz;
        }
        b[p + j] = gj * u;
        se[p + j] = sqrt(fmax(0, s2 * (gj - gj * gj * zpz)));
    }
    for (int k = 0; k < nc; k++) { gamma[k] = g[k] * s2; if (g[k] <= 1e-8) *warn = 1; }
    gamma[nc] = s2;
    *nff = p; *nrf = q; *df = nu - p;
    if (res == NLOPT_MAXEVAL_REACHED) stub_err(errbuf, errbuf_len, ifail, 4, 22, "%d", *maxit);
    else if (res < 0) stub_err(errbuf, errbuf_len, ifail, 4, 21, "%g", *tol);
    free(D); free(X); free(Z); free(y); free(w); free(comp); free(m.V); free(m.Xt); free(m.yt); free(m.A); free(g); free(lo);
    free(st); free(bb); free(Vi); free(VX); free(P); free(r);
}

void G02JAFT(print_rec_t print_rec, print_rech_t print_rech, int *sorder, int *n, int *ncol, int *lddat, double *dat,
             int *levels, int *yvid, int *cwid, int *nfv, int *fvid, int *fint, int *nrv, int *rvid, int *nvpr, int *vpr,
             int *rint, int *svid, double *gamma, int *nff, int *nrf, int *df, double *reml, int *lb, double *b, double *se,
             int *maxit, double *tol, int *warn, char *errbuf, int *ifail, int64_t errbuf_len)
{
    lmm_run(1, print_rec, print_rech, sorder, n, ncol, lddat, dat, levels, yvid, cwid, nfv, fvid, fint, nrv, rvid, nvpr, vpr,
            rint, svid, gamma, nff, nrf, df, reml, lb, b, se, maxit, tol, warn, errbuf, ifail, errbuf_len);
}

void G02JBFT(print_rec_t print_rec, print_rech_t print_rech, int *sorder, int *n, int *ncol, int *lddat, double *dat,
             int *levels, int *yvid, int *cwid, int *nfv, int *fvid, int *fint, int *nrv, int *rvid, int *nvpr, int *vpr,
             int *rint, int *svid, double *gamma, int *nff, int *nrf, int *df, double *ml, int *lb, double *b, double *se,
             int *maxit, double *tol, int *warn, char *errbuf, int *ifail, int64_t errbuf_len)
{
    lmm_run(0, print_rec, print_rech, sorder, n, ncol, lddat, dat, levels, yvid, cwid, nfv, fvid, fint, nrv, rvid, nvpr, vpr,
            rint, svid, gamma, nff, nrf, df, ml, lb, b, se, maxit, tol, warn, errbuf, ifail, errbuf_len);
}
