/* Stand-in for the native library's E04 linear/quadratic programming and constrained least-squares routines and their options. */
#include "stub.h"
#include <ctype.h>
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <lapacke.h>

/* ---- Options, kept in the save arrays the option classes pass (iwsav/rwsav, or e04nq's iw/rw). ---- */
enum { IW_INIT, IW_PRINT, IW_ITLIM, IW_LIST, IW_HROWS, IW_PFILE, IW_VERIFY, IW_WARM };
enum { RW_INF, RW_FTOL };
#define OPT_MAGIC 4047001
/* The problem-type words the e04nc and e04nf (and h02cb) wrappers read to size their workspace:
   e04nc 1 FP, 2 LP, 3-6 QP1-QP4, 7-10 LS1-LS4 (default LS1); e04nf 1 FP, 2 LP, 3-6 QP1-QP4 (default QP2). */
static const char *ptypes[] = { "FP", "LP", "QP1", "QP2", "QP3", "QP4", "LS1", "LS2", "LS3", "LS4" };

static int opt_slot(const char *rname, int64_t len)
{
    char *s = stub_str(rname, len);
    int slot = !strncmp(s, "E04NCF", 6) ? 402 : !strncmp(s, "E04NFF", 6) || !strncmp(s, "H02CBF", 6) ? 364 : -1;
    free(s);
    return slot;
}

void opt_defaults(int slot, int *iw, double *rw)
{
    iw[IW_INIT] = OPT_MAGIC; iw[IW_PRINT] = 0; iw[IW_ITLIM] = 0; iw[IW_LIST] = 0; iw[IW_HROWS] = 0; iw[IW_PFILE] = 0; iw[IW_WARM] = 0;
    rw[RW_INF] = 1e20; rw[RW_FTOL] = sqrt(DBL_EPSILON);
    if (slot == 402) iw[402] = 7;
    if (slot == 364) iw[364] = 4;
}

/* Applies one option ("Print Level = 10", "List", "Infinite Bound Size 1e25", ...); keywords match on
   their first four letters; the value is the last word unless ivalue/rvalue bring it; "Warm Start" and
   "Cold Start" (iw[IW_WARM] 1 / 0) only where warm is set. 0: done, 1: unknown keyword or bad value;
   *key gets the first word. */
int opt_apply(const char *str, int slot, int *iw, double *rw, const int *ivalue, const double *rvalue, char *key, int warm)
{
    static const struct { const char *k1, *k2; } keys[] = {
        { "defaults", 0 }, { "list", 0 }, { "nolist", 0 }, { "print", "level" }, { "print", "file" },
        { "iterations", 0 }, { "infinite", "bound" }, { "feasibility", "tolerance" }, { "problem", "type" },
        { "hessian", "rows" }, { "warm", "start" }, { "cold", "start" } };
    char buf[256], *w[16];
    int nw = 0;
    snprintf(buf, sizeof buf, "%s", str);
    for (char *p = buf; *p; p++) *p = *p == '=' ? ' ' : (char)tolower((unsigned char)*p);
    for (char *t = strtok(buf, " \t"); t && nw < 16; t = strtok(NULL, " \t")) w[nw++] = t;
    snprintf(key, 32, "%.*s", nw ? (int)strcspn(str + (w[0] - buf), " \t=") : 5, nw ? str + (w[0] - buf) : "blank");
    if (!nw) return 1;
    int k = 0, nk = (int)(sizeof keys / sizeof keys[0]);
    for (; k < nk; k++)
        if (!strncmp(w[0], keys[k].k1, 4) && (!keys[k].k2 || (nw > 1 && !strncmp(w[1], keys[k].k2, 4)))) break;
    if (k == nk) return 1;
    int kw = keys[k].k2 ? 2 : 1, hasv = ivalue || rvalue || nw > kw;
    const char *v = nw > kw ? w[nw - 1] : "";
    double r = rvalue ? *rvalue : ivalue ? *ivalue : strtod(v, NULL);
    switch (k) {
    case 0: opt_defaults(slot, iw, rw); return 0;
    case 1: iw[IW_LIST] = 1; return 0;
    case 2: iw[IW_LIST] = 0; return 0;
    case 8:
        if (slot < 0) return 1;
        for (int t = 0; t < (slot == 402 ? 10 : 6); t++)
            if (!strcasecmp(v, ptypes[t])) { iw[slot] = t + 1; return 0; }
        return 1;
    case 10: case 11: if (!warm) return 1; iw[IW_WARM] = k == 10; return 0;
    }
    if (!hasv) return 1;
    switch (k) {
    case 3: iw[IW_PRINT] = (int)r; break;
    case 4: iw[IW_PFILE] = (int)r; break;
    case 5: iw[IW_ITLIM] = (int)r; break;
    case 6: if (r <= 0.0) return 1; rw[RW_INF] = r; break;
    case 7: if (r <= 0.0) return 1; rw[RW_FTOL] = r; break;
    case 9: iw[IW_HROWS] = (int)r; break;
    }
    return 0;
}

/* Echoes the options in force when "List" is on. */
void opt_list(print_rec_t pr, print_rech_t prh, int slot, const int *iw, const double *rw)
{
    char line[120];
    if (!iw[IW_LIST]) return;
    stub_print(pr, prh, " Options in force:");
    if (slot > 0) { snprintf(line, sizeof line, " Problem type..........%10s", ptypes[iw[slot] - 1]); stub_print(pr, prh, line); }
    snprintf(line, sizeof line, " Print level...........%10d", iw[IW_PRINT]); stub_print(pr, prh, line);
    if (iw[IW_ITLIM] > 0) snprintf(line, sizeof line, " Iteration limit.......%10d", iw[IW_ITLIM]);
    else snprintf(line, sizeof line, " Iteration limit.......   default");
    stub_print(pr, prh, line);
    snprintf(line, sizeof line, " Infinite bound size...%10.2e", rw[RW_INF]); stub_print(pr, prh, line);
    snprintf(line, sizeof line, " Feasibility tolerance.%10.2e", rw[RW_FTOL]); stub_print(pr, prh, line);
}

void E04WBFT(char *ername, char *cwsav, int *lcwsav, int *lwsav, int *llwsav, int *iwsav, int *liwsav, double *rwsav,
             int *lrwsav, char *errbuf, int *ifail, int64_t rname_len, int64_t ername_len, int64_t cwsav_len,
             int64_t errbuf_len)
{
    int slot = opt_slot(ername, ername_len);
    if (*lcwsav < 1 || *llwsav < 1 || *liwsav < (slot > 8 ? slot + 1 : 8) || *lrwsav < 2) {
        stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d %d %d %d", *lcwsav, *llwsav, *liwsav, *lrwsav);
        return;
    }
    memset(cwsav, ' ', (size_t)(*lcwsav * cwsav_len));
    memset(lwsav, 0, sizeof(int) * *llwsav);
    memset(iwsav, 0, sizeof(int) * *liwsav);
    memset(rwsav, 0, sizeof(double) * *lrwsav);
    opt_defaults(slot, iwsav, rwsav);
    *ifail = 0;
}

/* E04NEF (e04nc, e04mf), E04NHF (e04nf, h02cb) and E04NMF (e04nk, h02bb, h02ce): one option line into iwsav/rwsav;
   warm: Warm Start and Cold Start are options (e04mf, e04nc and e04nf). */
static void opt_line(print_rec_t pr, print_rech_t prh, char *str, char *rname, int *iwsav, double *rwsav, int *inform,
                     int64_t str_len, int64_t rname_len, int warm)
{
    char *s = stub_str(str, str_len), key[32], line[300];
    if (iwsav[IW_INIT] != OPT_MAGIC) *inform = 1;
    else if ((*inform = opt_apply(s, opt_slot(rname, rname_len), iwsav, rwsav, NULL, NULL, key, warm)) != 0) {
        snprintf(line, sizeof line, " *** Unknown or invalid option: %s", s);
        stub_print(pr, prh, line);
    }
    free(s);
}

void E04NEFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len)
{ opt_line(pr, prh, str, rname, iwsav, rwsav, inform, str_len, rname_len, 1); }

void E04NHFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len)
{ opt_line(pr, prh, str, rname, iwsav, rwsav, inform, str_len, rname_len, *rname != 'H'); }

void E04NMFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len)
{ opt_line(pr, prh, str, rname, iwsav, rwsav, inform, str_len, rname_len, 0); }

/* e04nq's option class: E04NPF initialises cw/iw/rw, E04NSF/E04NTF/E04NUF set one option. */
void E04NPFT(print_rec_t pr, print_rech_t prh, char *cw, int *lencw, int *iw, int *leniw, double *rw, int *lenrw,
             char *errbuf, int *ifail, int64_t cw_len, int64_t errbuf_len)
{
    if (*lencw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", *lencw); return; }
    if (*leniw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%d", *leniw); return; }
    if (*lenrw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%d", *lenrw); return; }
    memset(cw, ' ', (size_t)(*lencw * cw_len));
    memset(iw, 0, sizeof(int) * *leniw);
    memset(rw, 0, sizeof(double) * *lenrw);
    opt_defaults(-1, iw, rw);
    *ifail = 0;
}

/* The option classes read token 2 as a number and the echoed option word from token 4 (then the value). */
static void nq_option(char *dn, int64_t dn_len, const int *ivalue, const double *rvalue, int *iw, double *rw,
                      char *errbuf, int64_t errbuf_len, int *ifail)
{
    char *s = stub_str(dn, dn_len), key[32];
    if (iw[IW_INIT] != OPT_MAGIC) stub_err(errbuf, errbuf_len, ifail, 1, 1000, "%d", 1);
    else if (opt_apply(s, -1, iw, rw, ivalue, rvalue, key, 0) == 0) *ifail = 0;
    else if (ivalue) stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s %d", 2, key, *ivalue);
    else if (rvalue) stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s %g", 2, key, *rvalue);
    else stub_err(errbuf, errbuf_len, ifail, 2, 1, "%d %s", 2, key);
    free(s);
}

void E04NSFT(print_rec_t pr, print_rech_t prh, char *dn, char *cw, int *iw, double *rw, char *errbuf, int *ifail,
             int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ nq_option(dn, dn_len, NULL, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04NTFT(print_rec_t pr, print_rech_t prh, char *dn, int *ivalue, char *cw, int *iw, double *rw, char *errbuf,
             int *ifail, int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ nq_option(dn, dn_len, ivalue, NULL, iw, rw, errbuf, errbuf_len, ifail); }

void E04NUFT(print_rec_t pr, print_rech_t prh, char *dn, double *rvalue, char *cw, int *iw, double *rw, char *errbuf,
             int *ifail, int64_t dn_len, int64_t cw_len, int64_t errbuf_len)
{ nq_option(dn, dn_len, NULL, rvalue, iw, rw, errbuf, errbuf_len, ifail); }

/* ---- Dense convex QP ---- */

/* out = A x with A = [I; C] (C mc by n, row-major); aty: out = A'y. */
void qp_ax(int n, int mc, const double *C, const double *x, double *out)
{
    if (out != x) memcpy(out, x, sizeof(double) * n);
    for (int i = 0; i < mc; i++) {
        double s = 0.0;
        for (int j = 0; j < n; j++) s += C[(size_t)i * n + j] * x[j];
        out[n + i] = s;
    }
}

static void qp_aty(int n, int mc, const double *C, const double *y, double *out)
{
    memcpy(out, y, sizeof(double) * n);
    for (int i = 0; i < mc; i++)
        for (int j = 0; j < n; j++) out[j] += C[(size_t)i * n + j] * y[n + i];
}

static double amax(int n, const double *v)
{
    double s = 0.0;
    for (int i = 0; i < n; i++) if (fabs(v[i]) > s) s = fabs(v[i]);
    return s;
}

/* K = H + sigma I + A' diag(rho) A, Cholesky-factored (row-major, lower). */
static void qp_factor(int n, int mc, const double *H, const double *C, const double *rho, double sigma, double *K)
{
    for (int i = 0; i < n; i++)
        for (int j = 0; j < n; j++) {
            double s = H[(size_t)i * n + j] + (i == j ? sigma + rho[i] : 0.0);
            for (int r = 0; r < mc; r++) s += C[(size_t)r * n + i] * rho[n + r] * C[(size_t)r * n + j];
            K[(size_t)i * n + j] = s;
        }
    LAPACKE_dpotrf(LAPACK_ROW_MAJOR, 'L', n, K, n);
}

/* Minimises g'x + x'Hx/2 (H n by n, row-major, positive semidefinite) subject to l <= Ax <= u,
   A = [I; C], infinite bounds as -+HUGE_VAL. ADMM on the splitting z = Ax (step sizes rho rebalanced
   against the residuals), then a polish: the active set read from z and the multipliers gives an
   equality-constrained KKT system, solved by LAPACK's dgelsd, whose solution is kept when it is
   feasible with multipliers of the right sign. On exit Hx + g + A'y = 0 with y <= 0 at a lower bound
   and y >= 0 at an upper one; act[i] = 1 lower, 2 upper, 3 equal bounds, 0 inactive.
   Returns 0 solved, 1 iteration limit, 2 no feasible point found. */
int qp_solve(int n, int mc, const double *H, const double *g, const double *C, const double *l,
                    const double *u, double *x, double *y, int *act, int maxit, int *iters)
{
    int mt = n + mc, k, conv = 0;
    const double sigma = 1e-6, alpha = 1.6, eps = 1e-9;
    double *z = calloc(mt, sizeof(double)), *zt = malloc(sizeof(double) * mt), *rho = malloc(sizeof(double) * mt),
           *K = malloc(sizeof(double) * n * n), *rhs = malloc(sizeof(double) * mt), *xt = malloc(sizeof(double) * n),
           *t = malloc(sizeof(double) * mt), *Hx = malloc(sizeof(double) * n), rp = 0.0, rd = 0.0;
    double rho0 = 0.1;
    for (int i = 0; i < mt; i++) rho[i] = l[i] == u[i] ? 1e3 * rho0 : rho0;
    qp_ax(n, mc, C, x, z);
    for (int i = 0; i < mt; i++) { z[i] = fmin(fmax(z[i], l[i]), u[i]); y[i] = 0.0; }
    qp_factor(n, mc, H, C, rho, sigma, K);
    for (k = 1; k <= maxit; k++) {
        for (int i = 0; i < mt; i++) t[i] = rho[i] * z[i] - y[i];
        qp_aty(n, mc, C, t, rhs);
        for (int j = 0; j < n; j++) xt[j] = sigma * x[j] - g[j] + rhs[j];
        LAPACKE_dpotrs(LAPACK_ROW_MAJOR, 'L', n, 1, K, n, xt, 1);
        qp_ax(n, mc, C, xt, zt);
        for (int j = 0; j < n; j++) x[j] = alpha * xt[j] + (1.0 - alpha) * x[j];
        for (int i = 0; i < mt; i++) {
            double zr = alpha * zt[i] + (1.0 - alpha) * z[i], zn = fmin(fmax(zr + y[i] / rho[i], l[i]), u[i]);
            y[i] += rho[i] * (zr - zn);
            z[i] = zn;
        }
        if (k % 10) continue;
        /* Residuals: primal |Ax - z|, dual |Hx + g + A'y|, against the sizes of their terms. */
        qp_ax(n, mc, C, x, t);
        double sp = fmax(amax(mt, t), amax(mt, z));
        for (int i = 0; i < mt; i++) t[i] -= z[i];
        rp = amax(mt, t);
        for (int i = 0; i < n; i++) { Hx[i] = 0.0; for (int j = 0; j < n; j++) Hx[i] += H[(size_t)i * n + j] * x[j]; }
        qp_aty(n, mc, C, y, t);
        double sd = fmax(fmax(amax(n, Hx), amax(n, t)), amax(n, g));
        for (int j = 0; j < n; j++) t[j] += Hx[j] + g[j];
        rd = amax(n, t);
        if (rp <= eps * (1.0 + sp) && rd <= eps * (1.0 + sd)) { conv = 1; break; }
        if (k % 50 == 0) {
            double ratio = sqrt((rp / (sp + 1e-30)) / (rd / (sd + 1e-30) + 1e-30));
            if (ratio > 5.0 || ratio < 0.2) {
                rho0 = fmin(fmax(rho0 * ratio, 1e-6), 1e6);
                for (int i = 0; i < mt; i++) rho[i] = l[i] == u[i] ? 1e3 * rho0 : rho0;
                qp_factor(n, mc, H, C, rho, sigma, K);
            }
        }
    }
    *iters = k > maxit ? maxit : k;
    /* Polish on the active set. */
    int na = 0, *ia = malloc(sizeof(int) * mt);
    for (int i = 0; i < mt; i++) {
        act[i] = l[i] == u[i] ? 3 : isfinite(l[i]) && z[i] - l[i] < -y[i] ? 1 : isfinite(u[i]) && u[i] - z[i] < y[i] ? 2 : 0;
        if (act[i]) ia[na++] = i;
    }
    int nk = n + na, rank, ok = 1;
    double *M = calloc((size_t)nk * nk, sizeof(double)), *s = malloc(sizeof(double) * nk), *sol = malloc(sizeof(double) * nk);
    for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) M[i + (size_t)j * nk] = H[(size_t)i * n + j];
    for (int r = 0; r < na; r++) {
        int i = ia[r];
        for (int j = 0; j < n; j++) {
            double a = i < n ? (i == j) : C[(size_t)(i - n) * n + j];
            M[(n + r) + (size_t)j * nk] = a;
            M[j + (size_t)(n + r) * nk] = a;
        }
        sol[n + r] = act[i] == 2 ? u[i] : l[i];
    }
    for (int j = 0; j < n; j++) sol[j] = -g[j];
    LAPACKE_dgelsd(LAPACK_COL_MAJOR, nk, nk, 1, M, nk, sol, nk, s, 1e-12, &rank);
    qp_ax(n, mc, C, sol, t);
    for (int i = 0; i < mt && ok; i++) {
        double tol = 1e-8 * (1.0 + fabs(t[i]));
        ok = t[i] >= l[i] - tol && t[i] <= u[i] + tol;
    }
    for (int r = 0; r < na && ok; r++)
        ok = act[ia[r]] == 3 || (act[ia[r]] == 1 ? sol[n + r] <= 1e-9 : sol[n + r] >= -1e-9);
    if (ok) {
        memcpy(x, sol, sizeof(double) * n);
        memset(y, 0, sizeof(double) * mt);
        for (int r = 0; r < na; r++) {
            int i = ia[r];
            y[i] = act[i] == 3 ? sol[n + r] : act[i] == 1 ? fmin(sol[n + r], 0.0) : fmax(sol[n + r], 0.0);
            if (i < n) x[i] = act[i] == 2 ? u[i] : l[i];   /* a variable in the working set sits on its bound */
        }
    }
    free(M); free(s); free(sol); free(ia);
    free(z); free(zt); free(rho); free(K); free(rhs); free(xt); free(t); free(Hx);
    if (conv || (ok && k <= maxit)) return 0;
    return rp > 1e-6 ? 2 : 1;
}

double qp_obj(int n, const double *H, const double *g, const double *x)
{
    double s = 0.0;
    for (int i = 0; i < n; i++) {
        double hx = 0.0;
        for (int j = 0; j < n; j++) hx += H[(size_t)i * n + j] * x[j];
        s += x[i] * (g[i] + 0.5 * hx);
    }
    return s;
}

/* Bounds as the solver takes them: beyond the infinite bound size they are infinite. */
void qp_bounds(int mt, const double *bl, const double *bu, double big, double *l, double *u)
{
    for (int i = 0; i < mt; i++) {
        l[i] = bl[i] <= -big ? -HUGE_VAL : bl[i];
        u[i] = bu[i] >= big ? HUGE_VAL : bu[i];
    }
}

/* e04mf/e04nc/e04nf bound checks (ifail 6): inconsistent (130/131) or equal and infinite (120/121); under a Warm
   Start (warm: the istate given, else NULL) an entry outside the working set's 0 free, 1 lower, 2 upper, 3 equal (10). */
int qp_check_bounds(int n, int mt, const double *bl, const double *bu, double big, const int *warm, char *errbuf, int64_t len, int *ifail)
{
    for (int j = 0; j < mt; j++) {
        int k = j < n ? j + 1 : j - n + 1, lin = j >= n;
        if (warm && (warm[j] < 0 || warm[j] > 3)) { stub_err(errbuf, len, ifail, 6, 10, "%d %d", j + 1, warm[j]); return 1; }
        if (bl[j] > bu[j]) { stub_err(errbuf, len, ifail, 6, 130 + lin, "%d %d %g %d %g", k, j + 1, bl[j], j + 1, bu[j]); return 1; }
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) { stub_err(errbuf, len, ifail, 6, 120 + lin, "%d %d %d %g %g", k, j + 1, j + 1, bl[j], big); return 1; }
    }
    return 0;
}

/* istate and clamda (e04 convention: >= 0 at a lower bound, <= 0 at an upper) from the solver. */
void qp_states(int mt, const double *ax, const double *l, const double *u, const double *y, const int *act,
                      double ftol, int *istate, double *clamda)
{
    for (int i = 0; i < mt; i++) {
        istate[i] = act[i];
        if (ax[i] < l[i] - ftol * (1.0 + fabs(l[i]))) istate[i] = -2;
        if (ax[i] > u[i] + ftol * (1.0 + fabs(u[i]))) istate[i] = -1;
        clamda[i] = y[i] == 0.0 ? 0.0 : -y[i];
    }
}

/* The solver's own listing: a summary at print level >= 1, the final table at >= 10. */
void qp_print(print_rec_t pr, print_rech_t prh, int level, const char *kind, int n, int mt, const double *ax,
                     const double *l, const double *u, const int *istate, const double *clamda, double obj, int iter, int st)
{
    static const char *stname[] = { "--", "++", "FR", "LL", "UL", "EQ" };
    char line[160];
    if (level < 1) return;
    snprintf(line, sizeof line, " Exit from %s problem after %d iterations.", kind, iter); stub_print(pr, prh, line);
    snprintf(line, sizeof line, st == 0 ? " Optimal %s solution found." : st == 1 ? " Too many iterations (%s)."
             : " No feasible point for the %s constraints.", kind); stub_print(pr, prh, line);
    if (level >= 10) {
        stub_print(pr, prh, " Varbl State     Value       Lower Bound   Upper Bound    Lagr Mult");
        for (int i = 0; i < mt; i++) {
            if (i == n) stub_print(pr, prh, " L Con State     Value       Lower Bound   Upper Bound    Lagr Mult");
            snprintf(line, sizeof line, " %c %3d  %s %14.6g %13.4g %13.4g %12.4g", i < n ? 'V' : 'L', i < n ? i + 1 : i - n + 1,
                     stname[istate[i] + 2], ax[i], l[i], u[i], clamda[i]);
            stub_print(pr, prh, line);
        }
    }
    snprintf(line, sizeof line, " Final %s objective value = %.7g", kind, obj); stub_print(pr, prh, line);
}

/* Dense A x values of every bound row (x then C x). */
static double *qp_rows(int n, int mc, const double *C, const double *x)
{
    double *ax = malloc(sizeof(double) * (n + mc));
    qp_ax(n, mc, C, x, ax);
    return ax;
}

#define ITER_DEFAULT 200000
#define AT(a, so, ld, i, j) (*((so) == 2 ? &(a)[(size_t)(i) * (ld) + (j)] : &(a)[(size_t)(j) * (ld) + (i)]))

/* e04nc: the problem type (iwsav[402]) decides H and g: FP none; LP c; QP1/QP2 H = A (n by n), g = 0/c;
   QP3/QP4 H = A'A; LS1/LS3 1/2|b - Ax|^2, LS2/LS4 adding c'x. c and a come in the wrappers' storage
   (sorder 1: the column-major copies). */
void E04NCFT(int *sorder, print_rec_t pr, print_rech_t prh, int *m, int *n, int *nclin, int *ldc, int *lda, double *c,
             double *bl, double *bu, double *cvec, int *istate, int *kx, double *x, double *a, double *b, int *iter,
             double *obj, double *clamda, int *iwork, int *liwork, double *work, int *lwork, int *lwsav, int *iwsav,
             double *rwsav, char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, M = *m, mc = *nclin, mt = N + mc, pt = iwsav[402], so = *sorder;
    double big = rwsav[RW_INF];
    *iter = 0; *obj = 0.0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 6, 1, "%d", N); return; }
    if (mc < 0) { stub_err(errbuf, errbuf_len, ifail, 6, 2, "%d", mc); return; }
    if (M <= 0 && pt > 2) { stub_err(errbuf, errbuf_len, ifail, 6, 3, "%d", M); return; }
    if (*ldc < (mc > 1 ? mc : 1)) { stub_err(errbuf, errbuf_len, ifail, 6, 4, "%d %d", *ldc, mc); return; }
    if (pt > 2 && *lda < (M > 1 ? M : 1)) { stub_err(errbuf, errbuf_len, ifail, 6, 5, "%d %d", *lda, M); return; }
    if (qp_check_bounds(N, mt, bl, bu, big, iwsav[IW_WARM] ? istate : NULL, errbuf, errbuf_len, ifail)) return;
    double *H = calloc((size_t)N * N, sizeof(double)), *g = calloc(N, sizeof(double)), *C = malloc(sizeof(double) * (mc * N + 1)),
           *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt), *y = malloc(sizeof(double) * mt), c0 = 0.0;
    int *act = malloc(sizeof(int) * mt);
    for (int i = 0; i < mc; i++) for (int j = 0; j < N; j++) C[(size_t)i * N + j] = AT(c, so, *ldc, i, j);
    if (pt == 3 || pt == 4)
        for (int i = 0; i < N && i < M; i++)
            for (int j = 0; j < N && j < M; j++) H[(size_t)i * N + j] = 0.5 * (AT(a, so, *lda, i, j) + AT(a, so, *lda, j, i));
    if (pt >= 5)
        for (int i = 0; i < N; i++)
            for (int j = 0; j < N; j++)
                for (int r = 0; r < M; r++) H[(size_t)i * N + j] += AT(a, so, *lda, r, i) * AT(a, so, *lda, r, j);
    if (pt == 2 || pt == 4 || pt == 6 || pt == 8 || pt == 10) memcpy(g, cvec, sizeof(double) * N);
    if (pt >= 7)
        for (int r = 0; r < M; r++) {
            for (int j = 0; j < N; j++) g[j] -= AT(a, so, *lda, r, j) * b[r];
            c0 += 0.5 * b[r] * b[r];
        }
    qp_bounds(mt, bl, bu, big, l, u);
    opt_list(pr, prh, 402, iwsav, rwsav);
    int st = qp_solve(N, mc, H, g, C, l, u, x, y, act, iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : ITER_DEFAULT, iter);
    double *ax = qp_rows(N, mc, C, x);
    qp_states(mt, ax, l, u, y, act, rwsav[RW_FTOL], istate, clamda);
    *obj = qp_obj(N, H, g, x) + c0;
    for (int j = 0; j < N; j++) kx[j] = j + 1;
    const char *kind = pt <= 2 ? ptypes[pt - 1] : pt <= 6 ? "QP" : "LS";
    qp_print(pr, prh, iwsav[IW_PRINT], kind, N, mt, ax, l, u, istate, clamda, *obj, *iter, st);
    free(H); free(g); free(C); free(l); free(u); free(y); free(act); free(ax);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 4, 1, NULL);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 3, 1, NULL);
    else *ifail = 0;
}

typedef void (*qphesh_t)(void *qphess, int *n, int *jthcol, double *h, int *ldh, double *x, double *hx, int *iuser,
                         double *ruser, int *iwsav);

/* Adds into H (n by n, zero on entry) the symmetrised Hessian from the user's products H e_j (jthcol = j). */
void nf_hess(int *n, double *h, int *ldh, void *qphess, qphesh_t qphesh, int *iuser, double *ruser, int *iwsav, double *H)
{
    int N = *n;
    double *e = malloc(sizeof(double) * N), *hx = malloc(sizeof(double) * N);
    for (int j = 0; j < N; j++) {
        int jth = j + 1;
        memset(e, 0, sizeof(double) * N); e[j] = 1.0;
        memset(hx, 0, sizeof(double) * N);
        qphesh(qphess, n, &jth, h, ldh, e, hx, iuser, ruser, iwsav);
        for (int i = 0; i < N; i++) { H[(size_t)i * N + j] += 0.5 * hx[i]; H[(size_t)j * N + i] += 0.5 * hx[i]; }
    }
    free(e); free(hx);
}

/* e04nf: problem type in iwsav[364]; the Hessian comes column by column from qphess (jthcol = j, x = e_j),
   g = cvec for LP, QP2 and QP4. */
void E04NFFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, double *a, int *lda, double *bl,
             double *bu, double *cvec, double *h, int *ldh, void *qphess, qphesh_t qphesh, int *istate, double *x,
             int *iter, double *obj, double *ax, double *clamda, int *iwork, int *liwork, double *work, int *lwork,
             int *iuser, double *ruser, int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail,
             int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, mc = *nclin, mt = N + mc, pt = iwsav[364];
    double big = rwsav[RW_INF];
    *iter = 0; *obj = 0.0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 6, 1, "%d", N); return; }
    if (mc < 0) { stub_err(errbuf, errbuf_len, ifail, 6, 2, "%d", mc); return; }
    if (*lda < (mc > 1 ? mc : 1)) { stub_err(errbuf, errbuf_len, ifail, 6, 4, "%d %d", *lda, mc); return; }
    if (*ldh < 1) { stub_err(errbuf, errbuf_len, ifail, 6, 5, "%d", *ldh); return; }
    if (qp_check_bounds(N, mt, bl, bu, big, iwsav[IW_WARM] ? istate : NULL, errbuf, errbuf_len, ifail)) return;
    double *H = calloc((size_t)N * N, sizeof(double)), *g = calloc(N, sizeof(double)), *C = malloc(sizeof(double) * (mc * N + 1)),
           *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt), *y = malloc(sizeof(double) * mt);
    int *act = malloc(sizeof(int) * mt);
    for (int i = 0; i < mc; i++) for (int j = 0; j < N; j++) C[(size_t)i * N + j] = AT(a, *sorder, *lda, i, j);
    if (pt >= 3) nf_hess(n, h, ldh, qphess, qphesh, iuser, ruser, iwsav, H);
    if (pt == 2 || pt == 4 || pt == 6) memcpy(g, cvec, sizeof(double) * N);
    qp_bounds(mt, bl, bu, big, l, u);
    opt_list(pr, prh, 364, iwsav, rwsav);
    int st = qp_solve(N, mc, H, g, C, l, u, x, y, act, iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : ITER_DEFAULT, iter);
    double *rows = qp_rows(N, mc, C, x);
    memcpy(ax, rows + N, sizeof(double) * mc);
    qp_states(mt, rows, l, u, y, act, rwsav[RW_FTOL], istate, clamda);
    *obj = qp_obj(N, H, g, x);
    qp_print(pr, prh, iwsav[IW_PRINT], pt <= 2 ? ptypes[pt - 1] : "QP", N, mt, rows, l, u, istate, clamda, *obj, *iter, st);
    free(H); free(g); free(C); free(l); free(u); free(y); free(act); free(rows);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 4, 1, NULL);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 3, 1, NULL);
    else *ifail = 0;
}

/* The default Hessian product of e04nf: hx = H x from h (column-major, leading dimension ldh) for QP1 and
   QP2, hx = R'(R x) with R the first Hessian Rows rows of h for QP3 and QP4; jthcol > 0 says x = e_jthcol. */
void E04NFUT(int *n, int *jthcol, double *h, int *ldh, double *x, double *hx, int *iuser, double *ruser, int *iwsav)
{
    int N = *n, pt = iwsav[364], rows = iwsav[IW_HROWS] > 0 ? iwsav[IW_HROWS] : N;
    if (pt == 5 || pt == 6) {
        double *r = calloc(rows, sizeof(double));
        for (int i = 0; i < rows; i++) for (int j = 0; j < N; j++) r[i] += h[i + (size_t)j * *ldh] * x[j];
        for (int j = 0; j < N; j++) { hx[j] = 0.0; for (int i = 0; i < rows; i++) hx[j] += h[i + (size_t)j * *ldh] * r[i]; }
        free(r);
    } else if (*jthcol > 0) {
        for (int i = 0; i < N; i++) hx[i] = h[i + (size_t)(*jthcol - 1) * *ldh];
    } else {
        for (int i = 0; i < N; i++) { hx[i] = 0.0; for (int j = 0; j < N; j++) hx[i] += h[i + (size_t)j * *ldh] * x[j]; }
    }
}

/* The sparse problems (e04nk, e04nq): dense C from the column-compressed (a, row index, 1-based column
   starts), the Hessian's leading ncolh block column by column through hcol(j, hx). */
void sp_dense(int n, int m, const double *a, const int *ha, const int *ka, double *C)
{
    memset(C, 0, sizeof(double) * m * n);
    for (int j = 0; j < n; j++)
        for (int k = ka[j] - 1; k < ka[j + 1] - 1; k++) C[(size_t)(ha[k] - 1) * n + j] += a[k];
}

/* Sum and count of the bound violations at x. */
static void sp_infeas(int mt, const double *ax, const double *l, const double *u, double ftol, int *ninf, double *sinf)
{
    *ninf = 0; *sinf = 0.0;
    for (int i = 0; i < mt; i++) {
        double v = fmax(l[i] - ax[i], ax[i] - u[i]);
        if (v > ftol * (1.0 + fabs(ax[i]))) { (*ninf)++; *sinf += v; }
    }
}

/* Superbasics: the variables and rows strictly between their bounds, beyond the m a basis holds. */
int sp_superbasics(int mt, int m, const int *act)
{
    int fr = 0;
    for (int i = 0; i < mt; i++) if (!act[i]) fr++;
    return fr > m ? fr - m : 0;
}

void sp_label(char *out, int n, int j, const char *names, int nname, int64_t len)
{
    if (nname > 1) { char *s = stub_str(names + (size_t)j * len, len); for (char *p = s; *p; p++) if (*p == ' ') *p = '_'; snprintf(out, 32, "%s", *s ? s : "-"); free(s); }
    else snprintf(out, 32, "%s%d", j < n ? "V" : "L", j < n ? j + 1 : j - n + 1);
}

typedef void (*qphxh_nk_t)(void *qphx, int *nstate, int *ncolh, double *x, double *hx, int *iuser, double *ruser);

/* The dense n by n Hessian H of the leading nh columns, symmetrised, from the user's products H e_j. */
void nk_hess(int n, int nh, int *ncolh, void *qphx, qphxh_nk_t qphxh, int *iuser, double *ruser, double *H)
{
    double *e = calloc(nh + 1, sizeof(double)), *hx = malloc(sizeof(double) * (nh + 1));
    memset(H, 0, sizeof(double) * n * n);
    for (int j = 0; j < nh; j++) {
        int nstate = j == 0;
        memset(e, 0, sizeof(double) * nh); e[j] = 1.0;
        memset(hx, 0, sizeof(double) * nh);
        qphxh(qphx, &nstate, ncolh, e, hx, iuser, ruser);
        for (int i = 0; i < nh; i++) { H[(size_t)i * n + j] += 0.5 * hx[i]; H[(size_t)j * n + i] += 0.5 * hx[i]; }
    }
    free(e); free(hx);
}

/* e04nk: minimise row iobj of A (the linear objective) + x'Hx/2 subject to the bounds on x and on A x
   (the objective row free). Dense copies of A and H live in z (minz = m n + n n), the active marks in
   iz (miniz = n + m). istate: 0 free, 1 lower, 2 upper, 3 equal; xs = (x, A x). */
void E04NKFT(print_rec_t pr, print_rech_t prh, int *n, int *m, int *nnz, int *iobj, int *ncolh, void *qphx,
             qphxh_nk_t qphxh, double *a, int *ha, int *ka, double *bl, double *bu, char *start, char *names,
             int *nname, char *crname, int *ns, double *xs, int *istate, int *miniz, int *minz, int *ninf,
             double *sinf, double *obj, double *clamda, int *iz, int *leniz, double *z, int *lenz, int *iuser,
             double *ruser, int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail,
             int64_t start_len, int64_t names_len, int64_t crname_len, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, M = *m, mt = N + M, nh = *ncolh;
    double big = rwsav[RW_INF];
    char lab[32];
    *miniz = N + M; *minz = M * N + N * N; *ninf = 0; *sinf = 0.0; *obj = 0.0;
    if (*start != 'C' && *start != 'W') { stub_err(errbuf, errbuf_len, ifail, 7, 99999, "%c", *start); return; }
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99998, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99997, "%d", M); return; }
    if (*nnz < 1 || *nnz > N * M) { stub_err(errbuf, errbuf_len, ifail, 7, 99996, "%d %d %d", *nnz, N, M); return; }
    if (nh < 0 || nh > N) { stub_err(errbuf, errbuf_len, ifail, 7, 99995, "%d %d", nh, N); return; }
    if (*iobj < 0 || *iobj > M) { stub_err(errbuf, errbuf_len, ifail, 7, 99994, "%d %d", *iobj, M); return; }
    if (*nname != 1 && *nname != mt) { stub_err(errbuf, errbuf_len, ifail, 7, 99991, "%d %d %d", *nname, N, M); return; }
    if (ka[0] != 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99989, "%d", ka[0]); return; }
    if (ka[N] != *nnz + 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99988, "%d %d %d", N + 1, ka[N], *nnz + 1); return; }
    for (int j = 0; j < N; j++)
        if (ka[j + 1] < ka[j] || ka[j + 1] - ka[j] > M) { stub_err(errbuf, errbuf_len, ifail, 7, 99986, "%d %d %d %d", M, ka[j + 1], ka[j], j + 1); return; }
    for (int k = 0; k < *nnz; k++)
        if (ha[k] < 1 || ha[k] > M) { stub_err(errbuf, errbuf_len, ifail, 7, 99990, "%d %d %d", M, k + 1, ha[k]); return; }
    for (int j = 0; j < mt; j++) {
        sp_label(lab, N, j, crname, *nname, crname_len);
        if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 7, 99981, "%s %d %g %d %g", lab, j + 1, bl[j], j + 1, bu[j]); return; }
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) { stub_err(errbuf, errbuf_len, ifail, 7, 99982, "%s %d %d %g %g", lab, j + 1, j + 1, bl[j], big); return; }
    }
    if (*iobj > 0 && bu[N + *iobj - 1] < big) { stub_err(errbuf, errbuf_len, ifail, 7, 99992, "%d %d %g %g", N, *iobj, bu[N + *iobj - 1], big); return; }
    if (*iobj > 0 && bl[N + *iobj - 1] > -big) { stub_err(errbuf, errbuf_len, ifail, 7, 99993, "%d %d %g %g", N, *iobj, bl[N + *iobj - 1], big); return; }
    if (*lenz < 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99984, "%d", *lenz); return; }
    if (*leniz < 1) { stub_err(errbuf, errbuf_len, ifail, 7, 99985, "%d", *leniz); return; }
    if (*leniz < *miniz) { stub_err(errbuf, errbuf_len, ifail, 12, 99981, NULL); return; }
    if (*lenz < *minz) { stub_err(errbuf, errbuf_len, ifail, 13, 99980, NULL); return; }
    double *C = z, *H = z + M * N, *g = calloc(N, sizeof(double)), *l = malloc(sizeof(double) * mt),
           *u = malloc(sizeof(double) * mt), *y = malloc(sizeof(double) * mt);
    sp_dense(N, M, a, ha, ka, C);
    nk_hess(N, nh, ncolh, qphx, qphxh, iuser, ruser, H);
    if (*iobj > 0) memcpy(g, C + (size_t)(*iobj - 1) * N, sizeof(double) * N);
    qp_bounds(mt, bl, bu, big, l, u);
    for (int j = 0; j < N; j++) xs[j] = fmin(fmax(xs[j], l[j]), u[j]);
    opt_list(pr, prh, -1, iwsav, rwsav);
    int iter, st = qp_solve(N, M, H, g, C, l, u, xs, y, iz, iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : ITER_DEFAULT, &iter);
    qp_ax(N, M, C, xs, xs);
    qp_states(mt, xs, l, u, y, iz, rwsav[RW_FTOL], istate, clamda);
    *obj = qp_obj(N, H, g, xs);
    *ns = sp_superbasics(mt, M, iz);
    sp_infeas(mt, xs, l, u, rwsav[RW_FTOL], ninf, sinf);
    qp_print(pr, prh, iwsav[IW_PRINT], "QP", N, mt, xs, l, u, istate, clamda, *obj, iter, st);
    free(g); free(l); free(u); free(y);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 4, 99988, NULL);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 3, 99989, "%s", "QP");
    else *ifail = 0;
}

typedef void (*qphxh_nq_t)(void *qphx, int *ncolh, double *x, double *hx, int *nstate, char *cu, int *lencu, int *iu,
                           int *leniu, double *ru, int *lenru, int64_t cu_len);

/* e04nq: minimise objadd + c'x (first lenc variables) + row iobj of A + x'Hx/2 subject to the bounds on
   x and on the rows (x[n..] = A x on exit, the objective row free). pi: row multipliers, rc = g - A'pi
   (reduced costs, rows included); hs: 0 at lower bound, 1 at upper, 2 superbasic, 3 basic. */
void E04NQFT(print_rec_t pr, print_rech_t prh, char *start, void *qphx, qphxh_nq_t qphxh, int *m, int *n, int *ne,
             int *nname, int *lenc, int *ncolh, int *iobj, double *objadd, char *prob, double *acol, int *inda,
             int *loca, double *bl, double *bu, double *c, char *names, int *helast, int *hs, double *x, double *pi,
             double *rc, int *ns, int *ninf, double *sinf, double *obj, char *cu, int *lencu, int *iu, int *leniu,
             double *ru, int *lenru, char *cw, int *lencw, int *iw, int *leniw, double *rw, int *lenrw, char *errbuf,
             int *ifail, int64_t start_len, int64_t prob_len, int64_t names_len, int64_t cu_len, int64_t cw_len,
             int64_t errbuf_len)
{
    int N = *n, M = *m, mt = N + M, nh = *ncolh;
    char lab[32], line[160];
    *ninf = 0; *sinf = 0.0; *obj = 0.0;
    if (iw[IW_INIT] != OPT_MAGIC) { stub_err(errbuf, errbuf_len, ifail, 1, 1000, NULL); return; }
    if (*lencw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 10011, "%d", *lencw); return; }
    if (*leniw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 10012, "%d", *leniw); return; }
    if (*lenrw < 600) { stub_err(errbuf, errbuf_len, ifail, 1, 10013, "%d", *lenrw); return; }
    if (*start != 'B' && *start != 'C' && *start != 'W') { stub_err(errbuf, errbuf_len, ifail, 2, 997, "%c", isgraph((unsigned char)*start) ? *start : '?'); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 10031, "%d %d", M, 1); return; }
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 10032, "%d %d", N, 1); return; }
    if (*ne < 1 || *ne > N * M) { stub_err(errbuf, errbuf_len, ifail, 2, 1004, "%d %d %d", *ne, N, M); return; }
    if (*lenc < 0 || *lenc > N) { stub_err(errbuf, errbuf_len, ifail, 2, 1005, "%d %d", *lenc, N); return; }
    if (nh < 0 || nh > N) { stub_err(errbuf, errbuf_len, ifail, 2, 1008, "%d %d", nh, N); return; }
    if (*iobj < 0 || *iobj > M) { stub_err(errbuf, errbuf_len, ifail, 2, 1010, "%d %d", *iobj, M); return; }
    if (*nname != 1 && *nname != mt) { stub_err(errbuf, errbuf_len, ifail, 2, 1009, "%d %d %d", *nname, N, M); return; }
    if (loca[0] != 1 || loca[N] != *ne + 1) { stub_err(errbuf, errbuf_len, ifail, 2, 1011, "%d %d %d %d %d", loca[0], N + 1, loca[N], *ne, N + 1); return; }
    for (int k = 0; k < *ne; k++)
        if (inda[k] < 1 || inda[k] > M) { stub_err(errbuf, errbuf_len, ifail, 2, 1012, "%d %d %d", inda[k], k + 1, M); return; }
    double big = rw[RW_INF];
    for (int j = 0; j < mt; j++) {
        sp_label(lab, N, j, names, *nname, names_len);
        if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 2, 1015, "%s %g %g", lab, bl[j], bu[j]); return; }
        if (bl[j] == bu[j] && fabs(bl[j]) >= big) { stub_err(errbuf, errbuf_len, ifail, 2, 1014, "%s %g %g", lab, bl[j], big); return; }
    }
    double *C = malloc(sizeof(double) * M * N), *H = calloc((size_t)N * N, sizeof(double)), *g = calloc(N, sizeof(double)),
           *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt), *y = malloc(sizeof(double) * mt),
           *e = calloc(nh + 1, sizeof(double)), *hx = malloc(sizeof(double) * (nh + 1));
    int *act = malloc(sizeof(int) * mt);
    sp_dense(N, M, acol, inda, loca, C);
    for (int j = 0; j < nh; j++) {
        int nstate = j == 0;
        memset(e, 0, sizeof(double) * nh); e[j] = 1.0;
        memset(hx, 0, sizeof(double) * nh);
        qphxh(qphx, ncolh, e, hx, &nstate, cu, lencu, iu, leniu, ru, lenru, cu_len);
        for (int i = 0; i < nh; i++) { H[(size_t)i * N + j] += 0.5 * hx[i]; H[(size_t)j * N + i] += 0.5 * hx[i]; }
    }
    memcpy(g, c, sizeof(double) * *lenc);
    if (*iobj > 0) for (int j = 0; j < N; j++) g[j] += C[(size_t)(*iobj - 1) * N + j];
    qp_bounds(mt, bl, bu, big, l, u);
    if (*iobj > 0) { l[N + *iobj - 1] = -HUGE_VAL; u[N + *iobj - 1] = HUGE_VAL; }
    for (int j = 0; j < N; j++) x[j] = fmin(fmax(x[j], l[j]), u[j]);
    int iter, st = qp_solve(N, M, H, g, C, l, u, x, y, act, iw[IW_ITLIM] > 0 ? iw[IW_ITLIM] : ITER_DEFAULT, &iter);
    qp_ax(N, M, C, x, x);
    *obj = *objadd + qp_obj(N, H, g, x);
    for (int i = 0; i < M; i++) pi[i] = -y[N + i];
    int basics = 0;
    for (int i = mt - 1; i >= 0; i--) {   /* rows first into the basis, then variables */
        rc[i] = -y[i];
        hs[i] = act[i] == 2 ? 1 : act[i] ? 0 : basics < M ? (basics++, 3) : 2;
    }
    *ns = sp_superbasics(mt, M, act);
    sp_infeas(mt, x, l, u, rw[RW_FTOL], ninf, sinf);
    if (iw[IW_PFILE] > 0) {
        char *pn = stub_str(prob, prob_len);
        snprintf(line, sizeof line, " E04NQ EXIT %d -- %s", st ? (st == 1 ? 30 : 10) : 0,
                 st == 0 ? "optimal solution found" : st == 1 ? "iteration limit reached" : "the problem appears to be infeasible");
        stub_print(pr, prh, line);
        snprintf(line, sizeof line, " Problem name %-8s   Iterations %8d   Superbasics %4d", pn, iter, *ns); stub_print(pr, prh, line);
        snprintf(line, sizeof line, " Objective value %22.10e   Infeasibilities %4d %10.2e", *obj, *ninf, *sinf); stub_print(pr, prh, line);
        free(pn);
    }
    free(C); free(H); free(g); free(l); free(u); free(y); free(e); free(hx); free(act);
    if (st == 1) stub_err(errbuf, errbuf_len, ifail, 7, 31, NULL);
    else if (st == 2) stub_err(errbuf, errbuf_len, ifail, 5, 11, NULL);
    else *ifail = 0;
}

/* e04pc: min |b - Ax|_2 subject to bl <= x <= bu (A m by n, column-major, leading dimension lda), by the
   bounded-variable active-set method: least-squares solves (LAPACK dgelsd) on the free variables, steps
   back to the first bound crossed, and freeing the bound variable whose dual w_j = (A'(b - Ax))_j points
   into the box. On exit w[0..n-1] = those duals (0 for free variables), indx = free variables first (1-based). */
void E04PCFT(int *itype, int *m, int *n, double *a, int *lda, double *b, double *bl, double *bu, double *tol,
             double *x, double *rnorm, int *nfree, double *w, int *indx, char *rname, char *errbuf, int *ifail,
             int64_t rname_len, int64_t errbuf_len)
{
    int M = *m, N = *n, it = 0, st = 0;
    *rnorm = 0.0; *nfree = 0;
    if (M < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d", M); return; }
    if (N < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d", N); return; }
    if (*lda < M) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", M, *lda); return; }
    for (int j = 0; j < N; j++)
        if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %g %g", j + 1, bl[j], bu[j]); return; }
    int *sv = malloc(sizeof(int) * (N + 1)), *fr = malloc(sizeof(int) * (N + 1)), rank;
    double *Af = malloc(sizeof(double) * (M * N + 1)), *rhs = malloc(sizeof(double) * ((M > N ? M : N) + 1)),
           *r = malloc(sizeof(double) * (M + 1)), *g = malloc(sizeof(double) * (N + 1)), *s = malloc(sizeof(double) * (N + 1));
    double eps = *tol > 0.0 ? *tol : sqrt(DBL_EPSILON), anorm = 0.0, bnorm = 0.0;
    for (int k = 0; k < M * N; k++) anorm = fmax(anorm, fabs(a[(k % M) + (size_t)(k / M) * *lda]));
    for (int i = 0; i < M; i++) bnorm = fmax(bnorm, fabs(b[i]));
    /* sv: -1 on the lower bound, 1 on the upper, 0 free. */
    for (int j = 0; j < N; j++) {
        sv[j] = isfinite(bl[j]) ? -1 : isfinite(bu[j]) ? 1 : 0;
        x[j] = sv[j] < 0 ? bl[j] : sv[j] > 0 ? bu[j] : 0.0;
    }
    for (int freed = -1, bounced = -1;;) {
        for (;;) {   /* least squares on the free set, stepping back to the box */
            int nf = 0;
            for (int j = 0; j < N; j++) if (!sv[j]) fr[nf++] = j;
            if (!nf || !M) break;
            for (int i = 0; i < M; i++) {
                rhs[i] = b[i];
                for (int j = 0; j < N; j++) if (sv[j]) rhs[i] -= a[i + (size_t)j * *lda] * x[j];
            }
            for (int k = 0; k < nf; k++) for (int i = 0; i < M; i++) Af[i + (size_t)k * M] = a[i + (size_t)fr[k] * *lda];
            LAPACKE_dgelsd(LAPACK_COL_MAJOR, M, nf, 1, Af, M, rhs, M > nf ? M : nf, s, -1.0, &rank);
            double alpha = 1.0;
            int hit = -1;
            for (int k = 0; k < nf; k++) {
                int j = fr[k];
                double zj = rhs[k], t = 2.0;
                if (zj < bl[j]) t = (bl[j] - x[j]) / (zj - x[j]);
                else if (zj > bu[j]) t = (bu[j] - x[j]) / (zj - x[j]);
                if (t < alpha) { alpha = t; hit = j; }
            }
            if (hit == freed && alpha <= 0.0) {   /* no way into the box: it stays bound */
                sv[hit] = x[hit] - bl[hit] <= bu[hit] - x[hit] ? -1 : 1;
                bounced = hit;
                break;
            }
            for (int k = 0; k < nf; k++) x[fr[k]] += alpha * (rhs[k] - x[fr[k]]);
            if (hit < 0) break;
            for (int k = 0; k < nf; k++) {
                int j = fr[k];
                if (j == hit || x[j] <= bl[j]) { if (x[j] - bl[j] <= bu[j] - x[j]) { x[j] = bl[j]; sv[j] = -1; } else { x[j] = bu[j]; sv[j] = 1; } }
                else if (x[j] >= bu[j]) { x[j] = bu[j]; sv[j] = 1; }
            }
        }
        for (int i = 0; i < M; i++) { r[i] = b[i]; for (int j = 0; j < N; j++) r[i] -= a[i + (size_t)j * *lda] * x[j]; }
        int best = -1;
        double gbest = eps * (1.0 + anorm * bnorm);
        for (int j = 0; j < N; j++) {
            g[j] = 0.0;
            for (int i = 0; i < M; i++) g[j] += a[i + (size_t)j * *lda] * r[i];
            if (sv[j] && bl[j] != bu[j] && g[j] * -sv[j] > gbest && j != bounced) { gbest = g[j] * -sv[j]; best = j; }
        }
        bounced = -1;
        if (best < 0) break;
        if (++it > 3 * N) { st = 2; break; }
        sv[best] = 0;
        freed = best;
    }
    int nf = 0, nb = N;
    for (int j = 0; j < N; j++) {
        w[j] = sv[j] ? g[j] : 0.0;
        if (!sv[j]) indx[nf++] = j + 1; else indx[--nb] = j + 1;
    }
    *nfree = nf;
    for (int i = 0; i < M; i++) *rnorm += r[i] * r[i];
    *rnorm = sqrt(*rnorm);
    free(sv); free(fr); free(Af); free(rhs); free(r); free(g); free(s);
    if (st) stub_err(errbuf, errbuf_len, ifail, 2, 99995, NULL); else *ifail = 0;
}
