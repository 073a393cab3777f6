/* Stand-in for the native library's E05 global optimisation routines (bound-constrained search, multi-start SQP) and their options. */
#include "stub.h"
#include <ctype.h>
#include <stdarg.h>
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <nlopt.h>
#include <gsl/gsl_qrng.h>

/* The option routines' error record: "ERR <ifail> <code> <number of values> <values...>" (the option classes
   read the code from token 3). */
void opt_err(char *errbuf, int64_t len, int *ifail, int ival, int code, const char *fmt, ...)
{
    char v[400] = "", out[480];
    int n = 0;
    if (fmt) { va_list ap; va_start(ap, fmt); vsnprintf(v, sizeof v, fmt, ap); va_end(ap); }
    for (char *p = v; *p; ) { while (*p == ' ') p++; if (!*p) break; n++; while (*p && *p != ' ') p++; }
    int k = snprintf(out, sizeof out, "ERR %d %d %d %s", ival, code, n, v);
    *ifail = ival;
    if (len <= 0) return;
    if (k > len - 1) k = (int)len - 1;
    memcpy(errbuf, out, (size_t)k);
    memset(errbuf + k, 0, (size_t)(len - k));
}

/* ---- e05jb's options, in comm[100]: ---- */
enum { CM_INIT, CM_NF, CM_INF, CM_STC, CM_OBJERR, CM_OBJSFG, CM_LOCLIM, CM_LOCTOL, CM_LCS, CM_REP, CM_TARGET, CM_HASTGT,
       CM_SMAX, CM_LIST };
#define E05_MAGIC 5051001.0

void E05JAFT(print_rec_t pr, print_rech_t prh, double *comm, int *lcomm, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (*lcomm < 100) { opt_err(errbuf, errbuf_len, ifail, 1, 1002, "%d", *lcomm); return; }
    memset(comm, 0, sizeof(double) * *lcomm);
    comm[CM_INIT] = E05_MAGIC;
    comm[CM_NF] = 0;           /* 0: 100 n^2 */
    comm[CM_INF] = 1e100;
    comm[CM_STC] = 0;          /* 0: 5 n */
    comm[CM_OBJERR] = sqrt(DBL_EPSILON);
    comm[CM_OBJSFG] = sqrt(DBL_EPSILON);
    comm[CM_LOCLIM] = 50;
    comm[CM_LOCTOL] = sqrt(DBL_EPSILON);
    comm[CM_LCS] = 1;
    comm[CM_REP] = 0;
    comm[CM_SMAX] = 0;         /* 0: no limit */
    *ifail = 0;
}

/* The keywords, matched on the first four letters of their words: Function Evaluations Limit, Infinite Bound Size,
   Static Limit, Target Objective Error/Safeguard/Value, Local Searches (On/Off), Local Searches Limit/Tolerance,
   Repeatability (On/Off), Splits Limit, Defaults, List, Nolist. */
static int jb_key(char **w, int nw)
{
    static const char *k[][3] = { { "func", "eval", "limi" }, { "infi", "boun", "size" }, { "stat", "limi", 0 },
        { "targ", "obje", "erro" }, { "targ", "obje", "safe" }, { "loca", "sear", "limi" }, { "loca", "sear", "tole" },
        { "loca", "sear", 0 }, { "repe", 0, 0 }, { "targ", "obje", "valu" }, { "spli", "limi", 0 }, { "defa", 0, 0 },
        { "list", 0, 0 }, { "noli", 0, 0 } };
    for (int i = 0; i < (int)(sizeof k / sizeof k[0]); i++) {
        int ok = 1, c = 0;
        for (int j = 0; j < 3 && k[i][j]; j++, c++) ok &= nw > j && !strncmp(w[j], k[i][j], 4);
        if (ok && (i != 7 || nw < 3 || (strncmp(w[2], "limi", 4) && strncmp(w[2], "tole", 4)))) return i * 8 + c;
    }
    return -1;
}

/* Sets one option: the value from sval (On/Off options), iv or rv, else the last word of name ("name = value").
   Sets *ifail, with errbuf written on an error. */
static void jb_set(const char *name, const char *sval, const int *iv, const double *rv, double *comm, int lcomm,
                   char *errbuf, int64_t errbuf_len, int *ifail)
{
    static const int codes[] = { 9901, 9902, 9903, 9904, 9905, 9906, 9907, 9910, 9912 };
    char buf[256], *w[16];
    int nw = 0;
    if (lcomm < 100) { opt_err(errbuf, errbuf_len, ifail, 1, 1001, "%d", lcomm); return; }
    if (comm[CM_INIT] != E05_MAGIC) { opt_err(errbuf, errbuf_len, ifail, 1, 1000, NULL); return; }
    snprintf(buf, sizeof buf, "%s", name);
    for (char *p = buf; *p; p++) *p = *p == '=' ? ' ' : (char)tolower((unsigned char)*p);
    for (char *t = strtok(buf, " \t"); t && nw < 16; t = strtok(NULL, " \t")) w[nw++] = t;
    int kk = jb_key(w, nw);
    if (kk < 0) { opt_err(errbuf, errbuf_len, ifail, 2, 1101, NULL); return; }
    int k = kk / 8, used = kk % 8;
    const char *v = sval ? sval : nw > used ? w[nw - 1] : NULL;
    if (k >= 11) {
        if (k == 11) { int l = lcomm; E05JAFT(NULL, NULL, comm, &l, errbuf, ifail, errbuf_len); return; }
        comm[CM_LIST] = k == 12; *ifail = 0; return;
    }
    if (k == 7 || k == 8) {   /* On/Off */
        if (!v || (strncasecmp(v, "on", 2) && strncasecmp(v, "off", 3))) {
            opt_err(errbuf, errbuf_len, ifail, 3, codes[k], "%s", v && *v ? v : "blank"); return;
        }
        comm[k == 7 ? CM_LCS : CM_REP] = !strncasecmp(v, "on", 2) && strncasecmp(v, "off", 3);
        *ifail = 0; return;
    }
    char *end = NULL;
    double r = rv ? *rv : iv ? *iv : v ? strtod(v, &end) : 0.0;
    if (!rv && !iv && (!v || end == v)) { opt_err(errbuf, errbuf_len, ifail, 5, 9701, NULL); return; }
    static const int slot[] = { CM_NF, CM_INF, CM_STC, CM_OBJERR, CM_OBJSFG, CM_LOCLIM, CM_LOCTOL, 0, 0, CM_TARGET, CM_SMAX };
    int bad = k == 0 || k == 2 || k == 5 || k == 10 ? r <= 0 : k == 1 ? r <= 0 || r > DBL_MAX : k == 9 ? 0 : r < DBL_EPSILON;
    if (bad) {
        if (k == 10) { opt_err(errbuf, errbuf_len, ifail, 2, 1101, NULL); return; }
        opt_err(errbuf, errbuf_len, ifail, 3, codes[k], "%g", r); return;
    }
    comm[slot[k]] = r;
    if (k == 9) comm[CM_HASTGT] = 1;
    *ifail = 0;
}

void E05JDFT(print_rec_t pr, print_rech_t prh, char *optstr, double *comm, int *lcomm, char *errbuf, int *ifail,
             int64_t optstr_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len);
    jb_set(s, NULL, NULL, NULL, comm, *lcomm, errbuf, errbuf_len, ifail);
    free(s);
}

void E05JEFT(print_rec_t pr, print_rech_t prh, char *optstr, char *cvalue, double *comm, int *lcomm, char *errbuf,
             int *ifail, int64_t optstr_len, int64_t cvalue_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len), *v = stub_str(cvalue, cvalue_len);
    jb_set(s, v, NULL, NULL, comm, *lcomm, errbuf, errbuf_len, ifail);
    free(s); free(v);
}

void E05JFFT(print_rec_t pr, print_rech_t prh, char *optstr, int *ivalue, double *comm, int *lcomm, char *errbuf,
             int *ifail, int64_t optstr_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len);
    jb_set(s, NULL, ivalue, NULL, comm, *lcomm, errbuf, errbuf_len, ifail);
    free(s);
}

void E05JGFT(print_rec_t pr, print_rech_t prh, char *optstr, double *rvalue, double *comm, int *lcomm, char *errbuf,
             int *ifail, int64_t optstr_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len);
    jb_set(s, NULL, NULL, rvalue, comm, *lcomm, errbuf, errbuf_len, ifail);
    free(s);
}

/* ---- e05jb: the initialisation list swept coordinate by coordinate, NLopt's DIRECT-L over the box, then a
   local BOBYQA search from the best point (Local Searches On). ---- */
typedef void (*jbobjh_t)(void *f, int *n, double *x, double *fx, int *nstate, int *iuser, double *ruser, int *inform);
typedef void (*jbmonh_t)(void *f, int *n, int *ncall, double *xbest, int *icount, int *ninit, double *list, int *numpts,
                         int *initpt, int *nbaskt, double *xbaskt, double *boxl, double *boxu, double *f0, double *delta,
                         double *cviol, int *nstate, int *iuser, double *ruser, int *inform);

typedef struct {
    void *f, *mon; jbobjh_t fh; jbmonh_t mh; int n, ncall, nstate, stop, since, stlim, nfmax, ninit, *numpts, *initpt;
    double *best, fbest, target, *list, *l, *u; int hastgt, *iuser; double *ruser; nlopt_opt opt;
} jb_t;

static void jb_monitor(jb_t *c, int nstate)
{
    int icount[6] = { c->ncall, 0, 0, 0, 0, 0 }, nb = 0, inform = 0;
    double dummy = 0.0, delta = 0.0, cviol = 0.0;
    c->mh(c->mon, &c->n, &c->ncall, c->best, icount, &c->ninit, c->list, c->numpts, c->initpt, &nb, &dummy, c->l, c->u,
          &c->fbest, &delta, &cviol, &nstate, c->iuser, c->ruser, &inform);
    if (inform < 0) c->stop = 1510;
}

static double jb_eval(jb_t *c, const double *x)
{
    double fx = 0.0;
    int inform = 0;
    c->fh(c->f, &c->n, (double *)x, &fx, &c->nstate, c->iuser, c->ruser, &inform);
    c->nstate = 0;
    c->ncall++;
    c->since++;
    if (inform < 0) c->stop = 1511;
    else if (c->ncall == 1 || fx < c->fbest) {
        if (c->ncall == 1 || fx < c->fbest - 1e-12 * (1.0 + fabs(c->fbest))) c->since = 0;
        c->fbest = fx;
        memcpy(c->best, x, sizeof(double) * c->n);
        if (c->ncall > 1) jb_monitor(c, 0);
    }
    if (c->hastgt && c->fbest <= c->target) c->stop = -1;
    if (!c->stop && c->ncall >= c->nfmax) c->stop = 1410;
    if (!c->stop && c->since >= c->stlim) c->stop = -2;
    if (c->stop && c->opt) nlopt_force_stop(c->opt);
    return fx;
}

static double jb_nl(unsigned n, const double *x, double *g, void *data) { return jb_eval(data, x); }

void E05JBFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, void *objfun, jbobjh_t objfunh, int *ibound, int *iinit,
             double *bl, double *bu, int *sdlist, double *list, int *numpts, int *initpt, void *monit, jbmonh_t monith,
             double *x, double *obj, double *comm, int *lcomm, int *iuser, double *ruser, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, sd = *sdlist, nr = 0;
    *obj = 0.0;
    if (*lcomm < 100) { stub_err(errbuf, errbuf_len, ifail, 1, 1010, "%d", *lcomm); return; }
    if (comm[CM_INIT] != E05_MAGIC) { stub_err(errbuf, errbuf_len, ifail, 1, 1011, NULL); return; }
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 2, 1110, "%d", N); return; }
    if (*ibound < 0 || *ibound > 3) { stub_err(errbuf, errbuf_len, ifail, 2, 1111, "%d", *ibound); return; }
    if (*ibound == 3 && bl[0] == bu[0]) { stub_err(errbuf, errbuf_len, ifail, 2, 1113, "%g", bl[0]); return; }
    double inf = comm[CM_INF];
    for (int i = 0; i < N; i++) {
        if (*ibound == 1) { bl[i] = -inf; bu[i] = inf; }
        else if (*ibound == 2) { bl[i] = 0.0; bu[i] = inf; }
        else if (*ibound == 3) { bl[i] = bl[0]; bu[i] = bu[0]; }
        if (bl[i] > bu[i]) { stub_err(errbuf, errbuf_len, ifail, 2, 1112, "%g %g %d", bl[i], bu[i], i + 1); return; }
        nr += bl[i] != bu[i];
    }
    if (!nr) { stub_err(errbuf, errbuf_len, ifail, 2, 1127, NULL); return; }
    if (*iinit < 0 || *iinit > 4) { stub_err(errbuf, errbuf_len, ifail, 2, 1114, "%d", *iinit); return; }
    if (*iinit != 2 && sd < 3) { stub_err(errbuf, errbuf_len, ifail, 2, 1115, "%d %d", *iinit, sd); return; }
    if (*iinit == 2 && sd < 192) { stub_err(errbuf, errbuf_len, ifail, 2, 1116, "%d", sd); return; }
    if (comm[CM_SMAX] > 0 && comm[CM_SMAX] < nr + 3) { stub_err(errbuf, errbuf_len, ifail, 2, 9908, "%d %d", (int)comm[CM_SMAX], nr); return; }
#define L(i, j) (*(*sorder == 2 ? &list[(size_t)(i) * sd + (j)] : &list[(size_t)(j) * N + (i)]))
    double *l = malloc(sizeof(double) * N), *u = malloc(sizeof(double) * N);
    int st = 0;
    if (*iinit == 1) {   /* the caller's list: numpts[i] ascending values within the bounds, initpt[i] the start */
        for (int i = 0; i < N && !st; i++) {
            if (bl[i] == bu[i]) continue;
            if (numpts[i] < 3) { stub_err(errbuf, errbuf_len, ifail, 2, 1118, "%d %d", numpts[i], i + 1); st = 1; }
            else if (numpts[i] > sd) { stub_err(errbuf, errbuf_len, ifail, 2, 1119, "%d %d %d", numpts[i], i + 1, sd); st = 1; }
            else if (initpt[i] < 1) { stub_err(errbuf, errbuf_len, ifail, 2, 1120, "%d %d", initpt[i], i + 1); st = 1; }
            else if (initpt[i] > numpts[i]) { stub_err(errbuf, errbuf_len, ifail, 2, 1121, "%d %d %d", initpt[i], i + 1, sd); st = 1; }
            for (int j = 0; j < numpts[i] && !st; j++) {
                if (L(i, j) < bl[i]) { stub_err(errbuf, errbuf_len, ifail, 2, 1123, "%g %d %d %g", L(i, j), i + 1, j + 1, bl[i]); st = 1; }
                else if (L(i, j) > bu[i]) { stub_err(errbuf, errbuf_len, ifail, 2, 1124, "%g %d %d %g", L(i, j), i + 1, j + 1, bu[i]); st = 1; }
                else if (j && L(i, j) <= L(i, j - 1)) { stub_err(errbuf, errbuf_len, ifail, 2, 1125, "%d %d", numpts[i], i + 1); st = 1; }
                else if (fabs(L(i, j)) >= inf) { stub_err(errbuf, errbuf_len, ifail, 3, 1211, NULL); st = 1; }
            }
        }
        if (st) { free(l); free(u); return; }
        /* the search box: the bounds, an infinite side replaced by the list's reach beyond its width */
        for (int i = 0; i < N; i++) {
            double lo = L(i, 0), hi = L(i, numpts[i] > 0 ? numpts[i] - 1 : 0), w = hi - lo;
            l[i] = bl[i] > -inf ? bl[i] : lo - w; u[i] = bu[i] < inf ? bu[i] : hi + w;
            if (bl[i] == bu[i]) { l[i] = u[i] = bl[i]; numpts[i] = 1; initpt[i] = 1; L(i, 0) = bl[i]; }
        }
    } else {
        /* an infinite side: with random points (iinit 4) taken 1e3 from the other side (or from 0), else no list */
        for (int i = 0; i < N; i++) {
            if (bl[i] == bu[i] || (bl[i] > -inf && bu[i] < inf)) continue;
            if (*iinit != 4) { free(l); free(u); stub_err(errbuf, errbuf_len, ifail, 3, 1210, NULL); return; }
            if (bl[i] <= -inf) bl[i] = (bu[i] < inf ? bu[i] : 0.0) - 1e3;
            if (bu[i] >= inf) bu[i] = bl[i] + 1e3;
        }
        /* iinit 0: bounds and midpoint; 2, 3: sd (at most 9) evenly spaced points; 4: random interior points */
        unsigned long seed = comm[CM_REP] ? 1 : 12345;
        for (int i = 0; i < N; i++) {
            int np = bl[i] == bu[i] ? 1 : *iinit == 0 ? 3 : sd < 9 ? sd : 9;
            l[i] = bl[i]; u[i] = bu[i];
            for (int j = 0; j < np; j++) {
                double t = np == 1 ? 0.0 : (double)j / (np - 1);
                if (*iinit == 4 && j > 0 && j < np - 1) { seed = seed * 6364136223846793005UL + 1442695040888963407UL; t = (double)(seed >> 11) / 9007199254740992.0; }
                L(i, j) = bl[i] + t * (bu[i] - bl[i]);
            }
            if (*iinit == 4) for (int a = 1; a < np; a++) for (int b = a; b > 0 && L(i, b) < L(i, b - 1); b--) { double t = L(i, b); L(i, b) = L(i, b - 1); L(i, b - 1) = t; }
            numpts[i] = np; initpt[i] = (np + 1) / 2;
        }
    }
    double big = 0;
    for (int i = 0; i < N; i++) big = fmax(big, numpts[i]);
    int nf = comm[CM_NF] > 0 ? (int)comm[CM_NF] : 100 * N * N + 10 * (int)big;
    jb_t c = { objfun, monit, objfunh, monith, N, 0, 1, 0, 0, comm[CM_STC] > 0 ? (int)comm[CM_STC] * (2 * N + 1) : 5 * N * (2 * N + 1),
               nf, sd, numpts, initpt, malloc(sizeof(double) * N), 0.0, comm[CM_TARGET], list, l, u, (int)comm[CM_HASTGT], iuser, ruser, NULL };
    if (c.hastgt) c.target += fmax(comm[CM_OBJERR] * fabs(comm[CM_TARGET]), comm[CM_OBJSFG]);
    double *xs = malloc(sizeof(double) * N);
    for (int i = 0; i < N; i++) xs[i] = L(i, initpt[i] - 1);
    if (comm[CM_LIST]) {
        char line[160];
        snprintf(line, sizeof line, " Function Evaluations Limit %d, Static Limit %d, Local Searches %s, Infinite Bound Size %g",
                 nf, c.stlim / (2 * N + 1), comm[CM_LCS] ? "On" : "Off", inf);
        stub_print(pr, prh, line);
    }
    jb_eval(&c, xs);
    jb_monitor(&c, 1);
    /* the sweep: each coordinate through its list values, the others at the best point so far */
    for (int i = 0; i < N && !c.stop; i++)
        for (int j = 0; j < numpts[i] && !c.stop; j++) {
            if (j == initpt[i] - 1) continue;
            memcpy(xs, c.best, sizeof(double) * N);
            xs[i] = L(i, j);
            jb_eval(&c, xs);
        }
    double fx;
    int budget = comm[CM_LCS] ? nf / 2 - c.ncall : nf;
    if (!c.stop && budget > 0) {
        c.opt = nlopt_create(NLOPT_GN_DIRECT_L, N);
        nlopt_set_lower_bounds(c.opt, l); nlopt_set_upper_bounds(c.opt, u);
        nlopt_set_min_objective(c.opt, jb_nl, &c);
        /* with local searches on, the global phase ends after half the budget and the local one goes on from there */
        nlopt_set_maxeval(c.opt, budget);
        memcpy(xs, c.best, sizeof(double) * N);
        nlopt_optimize(c.opt, xs, &fx);
        nlopt_destroy(c.opt);
        c.opt = NULL;
    }
    if ((!c.stop || c.stop == -2) && comm[CM_LCS]) {
        int keep = c.stop;
        c.stop = 0; c.since = -1000000000;
        c.opt = nlopt_create(NLOPT_LN_BOBYQA, N);
        double *dx = malloc(sizeof(double) * N), *ll = malloc(sizeof(double) * N), *uu = malloc(sizeof(double) * N);
        for (int i = 0; i < N; i++) {   /* BOBYQA wants free variables: fixed ones get a sliver */
            ll[i] = l[i]; uu[i] = u[i] > l[i] ? u[i] : l[i] + 1e-300;
            dx[i] = fmax(1e-3 * (uu[i] - ll[i]), 1e-12);
        }
        nlopt_set_lower_bounds(c.opt, ll); nlopt_set_upper_bounds(c.opt, uu);
        nlopt_set_min_objective(c.opt, jb_nl, &c);
        nlopt_set_initial_step(c.opt, dx);
        nlopt_set_xtol_rel(c.opt, comm[CM_LOCTOL]);
        nlopt_set_maxeval(c.opt, (int)comm[CM_LOCLIM] * (N + 2) * (N + 2));
        memcpy(xs, c.best, sizeof(double) * N);
        if (N > 1) nlopt_optimize(c.opt, xs, &fx);
        nlopt_destroy(c.opt);
        c.opt = NULL;
        free(dx); free(ll); free(uu);
        if (c.stop == 0) c.stop = keep;
    }
    memcpy(x, c.best, sizeof(double) * N);
    *obj = c.fbest;
    jb_monitor(&c, -1);
    free(xs); free(c.best); free(l); free(u);
    if (c.stop == -2 && c.hastgt) stub_err(errbuf, errbuf_len, ifail, 4, 1310, NULL);
    else if (c.stop == 1410) stub_err(errbuf, errbuf_len, ifail, 5, 1410, NULL);
    else if (c.stop > 0) stub_err(errbuf, errbuf_len, ifail, 6, c.stop, NULL);
    else if (c.hastgt && c.stop != -1) stub_err(errbuf, errbuf_len, ifail, 5, 1410, NULL);   /* the budget ran out, target unmet */
    else *ifail = 0;
#undef L
}

/* ---- e05uc/e05us: the SQP core of e04nlp.c from npts starting points (the user's start routine), keeping the
   nb best distinct local minima; options in iopts/opts (the E04 option words, through nlp_apply). ---- */
enum { IW_INIT, IW_PRINT, IW_ITLIM, IW_VERIFY = 6 };
enum { RW_INF, RW_FTOL, RW_OPT, RW_NFTOL };
#define OPT_MAGIC 4047001
void opt_defaults(int slot, int *iw, double *rw);
int nlp_apply(const char *str, int *iw, double *rw, const int *ivalue, const double *rvalue, char *key);
int nlp_run1(int n, int nclin, int ncnln, const double *A, const double *bl, const double *bu, void *con, void *conh,
             void *obj, void *objh, int m, const double *y, int *iuser, double *ruser, const int *iw, const double *rw,
             double *x, double *f, double *g, double *c, double *cjac, double *R, double *clamda, int *istate, int *iter,
             double *fv, double *fj, int *mode);
typedef void (*starth_t)(void *start, int *npts, double *quas, int *n, int *repeat, double *bl, double *bu, int *iuser,
                         double *ruser, int *mode);

/* Where the outputs go: column k of each (leading dimensions as passed); objgrd/r for e05uc, f/fjac for e05us. */
typedef struct {
    double *x, *objf, *objgrd, *c, *cjac, *r, *clamda, *f, *fjac; int *iter, *istate, *info;
    int ldx, ldobjd, ldc, ldcjac, sdcjac, ldr, sdr, ldclda, listat, ldfjac, sdfjac;
} ms_out;

static void ms_run(print_rec_t pr, print_rech_t prh, int m, int n, int nclin, int ncnln, double *a, int lda, double *bl,
                   double *bu, double *y, void *confun, void *confunh, void *objfun, void *objfunh, int npts, void *start,
                   starth_t starth, int *repeat, int nb, ms_out *o, int *iopts, double *opts, int *iuser, double *ruser,
                   char *errbuf, int64_t errbuf_len, int *ifail)
{
    int nt = n + nclin + ncnln, N = n;
    if (iopts[IW_INIT] != OPT_MAGIC) { stub_err(errbuf, errbuf_len, ifail, 10, 1, NULL); return; }
    if (n <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99990, "%d", n); return; }
    if (nclin < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99989, "%d", nclin); return; }
    if (ncnln < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99988, "%d", ncnln); return; }
    if (lda < nclin) { stub_err(errbuf, errbuf_len, ifail, 1, 99987, "%d %d", lda, nclin); return; }
    if (o->ldcjac < ncnln) { stub_err(errbuf, errbuf_len, ifail, 1, 99986, "%d %d", o->ldcjac, ncnln); return; }
    if (ncnln > 0 && o->sdcjac < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", o->sdcjac, n); return; }
    for (int i = 0; i < nt; i++) if (bl[i] > bu[i]) { stub_err(errbuf, errbuf_len, ifail, 1, 99985, "%d", i + 1); return; }
    if (nb < 1 || nb > npts) { stub_err(errbuf, errbuf_len, ifail, 1, 99982, "%d %d", nb, npts); return; }
    if (o->ldx < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", o->ldx, n); return; }
    if (o->ldc < ncnln) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d %d", o->ldc, ncnln); return; }
    if (o->ldclda < nt) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d %d %d %d", o->ldclda, n, nclin, ncnln); return; }
    if (o->listat < nt) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d %d %d %d", o->listat, n, nclin, ncnln); return; }
    if (!m && o->ldobjd < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d", o->ldobjd, n); return; }
    if (!m && o->ldr < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d", o->ldr, n); return; }
    if (!m && o->sdr < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99991, "%d %d", o->sdr, n); return; }
    if (m && o->ldfjac < m) { stub_err(errbuf, errbuf_len, ifail, 1, 99984, "%d %d", o->ldfjac, m); return; }
    if (m && o->sdfjac < n) { stub_err(errbuf, errbuf_len, ifail, 1, 99981, "%d %d", o->sdfjac, n); return; }
    double *quas = calloc((size_t)n * npts, sizeof(double));
    int mode = 0;
    starth(start, &npts, quas, &N, repeat, bl, bu, iuser, ruser, &mode);
    if (mode < 0) { free(quas); stub_err(errbuf, errbuf_len, ifail, 9, 1, "%d", mode); return; }
    double *A = malloc(sizeof(double) * (nclin * n + 1));
    for (int i = 0; i < nclin; i++) for (int j = 0; j < n; j++) A[(size_t)i * n + j] = a[(size_t)j * lda + i];
    /* one record per run: x, f, g, c, cjac, R, clamda, F, Fjac; istate; iter, status */
    int rs = n + 1 + n + ncnln + ncnln * n + n * n + nt + m + m * n, found = 0, fails[9] = { 0 }, umode = 0;
    double *rec = malloc(sizeof(double) * rs * (nb + 1));
    int *ist = malloc(sizeof(int) * nt * (nb + 1)), *its = malloc(sizeof(int) * (nb + 1));
    for (int k = 0; k < npts; k++) {
        double *t = rec + (size_t)nb * rs, *x = t, *f = x + n, *g = f + 1, *c = g + n, *cj = c + ncnln, *R = cj + ncnln * n,
               *cl = R + n * n, *fv = cl + nt, *fj = fv + m;
        int *is = ist + (size_t)nb * nt, md = 0;
        memcpy(x, quas + (size_t)k * n, sizeof(double) * n);
        int st = nlp_run1(n, nclin, ncnln, A, bl, bu, confun, confunh, objfun, objfunh, m, y, iuser, ruser, iopts, opts,
                          x, f, g, c, cj, R, cl, is, &its[nb], fv, fj, &md);
        if (st) { fails[st]++; if (st == 1) { umode = md; break; } continue; }
        /* the same minimum as one kept already: keep the lower */
        int same = -1, pos;
        for (int q = 0; q < found && same < 0; q++) {
            double d = 0.0, s = 1.0;
            for (int j = 0; j < n; j++) { d = fmax(d, fabs(rec[(size_t)q * rs + j] - x[j])); s = fmax(s, fabs(x[j])); }
            if (d <= 1e-4 * s) same = q;
        }
        if (same >= 0 && rec[(size_t)same * rs + n] <= *f) continue;
        if (same >= 0) { memmove(rec + (size_t)same * rs, rec + (size_t)(same + 1) * rs, sizeof(double) * rs * (found - same - 1));
                         memmove(ist + (size_t)same * nt, ist + (size_t)(same + 1) * nt, sizeof(int) * nt * (found - same - 1));
                         memmove(its + same, its + same + 1, sizeof(int) * (found - same - 1)); found--; }
        for (pos = found; pos > 0 && rec[(size_t)(pos - 1) * rs + n] > *f; pos--) ;
        if (pos >= nb) continue;
        int last = found < nb ? found : nb - 1;
        memmove(rec + (size_t)(pos + 1) * rs, rec + (size_t)pos * rs, sizeof(double) * rs * (last - pos));
        memmove(ist + (size_t)(pos + 1) * nt, ist + (size_t)pos * nt, sizeof(int) * nt * (last - pos));
        memmove(its + pos + 1, its + pos, sizeof(int) * (last - pos));
        memcpy(rec + (size_t)pos * rs, rec + (size_t)nb * rs, sizeof(double) * rs);
        memcpy(ist + (size_t)pos * nt, ist + (size_t)nb * nt, sizeof(int) * nt);
        its[pos] = its[nb];
        if (found < nb) found++;
    }
    for (int k = 0; k < found; k++) {
        double *x = rec + (size_t)k * rs, *f = x + n, *g = f + 1, *c = g + n, *cj = c + ncnln, *R = cj + ncnln * n,
               *cl = R + n * n, *fv = cl + nt, *fj = fv + m;
        memcpy(o->x + (size_t)k * o->ldx, x, sizeof(double) * n);
        o->objf[k] = *f;
        o->iter[k] = its[k];
        o->info[k] = 0;
        memcpy(o->c + (size_t)k * o->ldc, c, sizeof(double) * ncnln);
        for (int i = 0; i < ncnln; i++) for (int j = 0; j < n; j++) o->cjac[i + (size_t)j * o->ldcjac + (size_t)k * o->ldcjac * o->sdcjac] = cj[i + (size_t)j * ncnln];
        memcpy(o->clamda + (size_t)k * o->ldclda, cl, sizeof(double) * nt);
        memcpy(o->istate + (size_t)k * o->listat, ist + (size_t)k * nt, sizeof(int) * nt);
        if (!m) {
            memcpy(o->objgrd + (size_t)k * o->ldobjd, g, sizeof(double) * n);
            for (int i = 0; i < n; i++) for (int j = 0; j < n; j++) o->r[i + (size_t)j * o->ldr + (size_t)k * o->ldr * o->sdr] = R[i + (size_t)j * n];
        } else {
            memcpy(o->f + (size_t)k * m, fv, sizeof(double) * m);
            for (int i = 0; i < m; i++) for (int j = 0; j < n; j++) o->fjac[i + (size_t)j * o->ldfjac + (size_t)k * o->ldfjac * o->sdfjac] = fj[i + (size_t)j * m];
        }
    }
    if (iopts[IW_PRINT] > 0) {
        char line[120];
        snprintf(line, sizeof line, " %d starting points, %d distinct minima kept; best objective %.10g", npts, found, found ? o->objf[0] : 0.0);
        stub_print(pr, prh, line);
    }
    free(quas); free(A); free(rec); free(ist); free(its);
    if (umode < 0 && !found) *ifail = umode;
    else if (!found && fails[7] + fails[8]) stub_err(errbuf, errbuf_len, ifail, 7, 1, NULL);
    else if (!found) stub_err(errbuf, errbuf_len, ifail, fails[4] >= fails[2] && fails[4] >= fails[3] ? 4 : fails[2] >= fails[3] ? 2 : 3, 1, NULL);
    else if (found < nb) stub_err(errbuf, errbuf_len, ifail, 8, 1, "%d", found);
    else *ifail = 0;
}

void E05UCFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, int *ncnln, double *a, int *lda, double *bl,
             double *bu, void *confun, void *confunh, void *objfun, void *objfunh, int *npts, double *x, int *ldx,
             void *start, starth_t starth, int *repeat, int *nb, double *objf, double *objgrd, int *ldobjd, int *iter,
             double *c, int *ldc, double *cjac, int *ldcjac, int *sdcjac, double *r, int *ldr, int *sdr, double *clamda,
             int *ldclda, int *istate, int *listat, int *iopts, double *opts, int *iuser, double *ruser, int *info,
             char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    ms_out o = { x, objf, objgrd, c, cjac, r, clamda, NULL, NULL, iter, istate, info, *ldx, *ldobjd, *ldc, *ldcjac, *sdcjac,
                 *ldr, *sdr, *ldclda, *listat, 0, 0 };
    ms_run(pr, prh, 0, *n, *nclin, *ncnln, a, *lda, bl, bu, NULL, confun, confunh, objfun, objfunh, *npts, start, starth,
           repeat, *nb, &o, iopts, opts, iuser, ruser, errbuf, errbuf_len, ifail);
}

void E05USFT(int *sorder, print_rec_t pr, print_rech_t prh, int *m, int *n, int *nclin, int *ncnln, double *a, int *lda,
             double *bl, double *bu, double *y, void *confun, void *confunh, void *objfun, void *objfunh, int *npts,
             double *x, int *ldx, void *start, starth_t starth, int *repeat, int *nb, double *objf, double *f,
             double *fjac, int *ldfjac, int *sdfjac, int *iter, double *c, int *ldc, double *cjac, int *ldcjac,
             int *sdcjac, double *clamda, int *ldclda, int *istate, int *listat, int *iopts, double *opts, int *iuser,
             double *ruser, int *info, char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    if (*m <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d", *m); return; }
    ms_out o = { x, objf, NULL, c, cjac, NULL, clamda, f, fjac, iter, istate, info, *ldx, 0, *ldc, *ldcjac, *sdcjac,
                 0, 0, *ldclda, *listat, *ldfjac, *sdfjac };
    ms_run(pr, prh, *m, *n, *nclin, *ncnln, a, *lda, bl, bu, y, confun, confunh, objfun, objfunh, *npts, start, starth,
           repeat, *nb, &o, iopts, opts, iuser, ruser, errbuf, errbuf_len, ifail);
}

/* The options of e05uc/e05us: "Initialize = e05uc" (or e05us) fills iopts/opts with the defaults, any other line
   is an E04 option word (Major Iteration Limit, Optimality Tolerance, Feasibility Tolerances, Infinite Bound Size,
   Print Level, Defaults). Errors: ifail 31/51 arrays too small, 21 not initialised, 11 not recognised. */
void E05ZKFT(print_rec_t pr, print_rech_t prh, char *optstr, int *iopts, int *liopts, double *opts, int *lopts, char *rname,
             char *errbuf, int *ifail, int64_t optstr_len, int64_t rname_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len), key[32], w[32] = "";
    sscanf(s, "%31s", w);
    if (!strncasecmp(w, "init", 4)) {
        if (*liopts < 740) opt_err(errbuf, errbuf_len, ifail, 31, 31, "%d %d", *liopts, 740);
        else if (*lopts < 485) opt_err(errbuf, errbuf_len, ifail, 51, 51, "%d %d", *lopts, 485);
        else {
            memset(iopts, 0, sizeof(int) * *liopts);
            memset(opts, 0, sizeof(double) * *lopts);
            opt_defaults(-1, iopts, opts);
            *ifail = 0;
        }
    } else if (iopts[IW_INIT] != OPT_MAGIC) opt_err(errbuf, errbuf_len, ifail, 21, 21, NULL);
    else if (nlp_apply(s, iopts, opts, NULL, NULL, key)) opt_err(errbuf, errbuf_len, ifail, 11, 11, "%s", w[0] ? w : "blank");
    else *ifail = 0;
    free(s);
}

/* Reads one option: optype 1 integer (ivalue), 2 real (rvalue); cvalue gets the value as text. */
void E05ZLFT(char *optstr, int *ivalue, double *rvalue, char *cvalue, int *optype, int *iopts, int *liopts, double *opts,
             int *lopts, char *errbuf, int *ifail, int64_t optstr_len, int64_t cvalue_len, int64_t errbuf_len)
{
    static const struct { const char *k1, *k2; int real, slot; } keys[] = {
        { "majo", "iter", 0, IW_ITLIM }, { "iter", 0, 0, IW_ITLIM }, { "prin", "leve", 0, IW_PRINT }, { "opti", 0, 1, RW_OPT },
        { "nonl", "feas", 1, RW_NFTOL }, { "line", "feas", 1, RW_FTOL }, { "feas", 0, 1, RW_FTOL }, { "infi", "boun", 1, RW_INF },
        { "veri", 0, 0, IW_VERIFY } };   /* Verify Level: kept + 10, 0 when never set */
    char *s = stub_str(optstr, optstr_len), w1[32] = "", w2[32] = "", txt[64];
    sscanf(s, "%31s %31s", w1, w2);
    free(s);
    if (iopts[IW_INIT] != OPT_MAGIC) { opt_err(errbuf, errbuf_len, ifail, 21, 21, NULL); return; }
    for (int k = 0; k < (int)(sizeof keys / sizeof keys[0]); k++)
        if (!strncasecmp(w1, keys[k].k1, 4) && (!keys[k].k2 || !strncasecmp(w2, keys[k].k2, 4))) {
            *optype = keys[k].real ? 2 : 1;
            if (keys[k].real) { *rvalue = opts[keys[k].slot]; snprintf(txt, sizeof txt, "%g", *rvalue); }
            else { *ivalue = iopts[keys[k].slot] - (keys[k].slot == IW_VERIFY && iopts[IW_VERIFY] ? 10 : 0); snprintf(txt, sizeof txt, "%d", *ivalue); }
            stub_fill(cvalue, cvalue_len, txt);
            *ifail = 0;
            return;
        }
    opt_err(errbuf, errbuf_len, ifail, 11, 11, "%s", w1[0] ? w1 : "blank");
}

/* The default start routine: npts points of a Sobol' sequence (Halton beyond 40 variables) in the box; with repeat
   the same points on every call, otherwise the sequence goes on from where the last call left it. A side at
   1e20 or beyond is taken 1e3 from the other (or from 0). */
void E05UCZT(int *npts, double *quas, int *n, int *repeat, double *bl, double *bu, int *iuser, double *ruser, int *mode)
{
    static unsigned long used = 0;
    int N = *n;
    gsl_qrng *q = gsl_qrng_alloc(N <= 40 ? gsl_qrng_sobol : gsl_qrng_halton, N);
    double *v = malloc(sizeof(double) * N);
    if (*repeat) used = 0;
    for (unsigned long k = 0; k < used; k++) gsl_qrng_get(q, v);
    for (int k = 0; k < *npts; k++) {
        gsl_qrng_get(q, v);
        for (int i = 0; i < N; i++) {
            double lo = bl[i], up = bu[i];
            if (lo <= -1e20) lo = (up < 1e20 ? up : 0.0) - 1e3;
            if (up >= 1e20) up = lo + (bl[i] <= -1e20 ? 2e3 : 1e3);
            quas[(size_t)k * N + i] = lo + v[i] * (up - lo);
        }
    }
    used = *repeat ? 0 : used + *npts;
    gsl_qrng_free(q); free(v);
}
