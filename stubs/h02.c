/* Stand-in for the native library's H02 integer programming routines (integer LP and QP by branch and bound) and their options. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <glpk.h>

void E04WBFT(char *ername, char *cwsav, int *lcwsav, int *lwsav, int *llwsav, int *iwsav, int *liwsav, double *rwsav,
             int *lrwsav, char *errbuf, int *ifail, int64_t rname_len, int64_t ername_len, int64_t cwsav_len,
             int64_t errbuf_len);

/* The option save arrays of h02bb, h02cb and h02ce: as E04WBF's (the E04 option setters then act on them). */
void H02WBFT(char *rname, char *cwsav, int *lcwsav, int *lwsav, int *llwsav, int *iwsav, int *liwsav, double *rwsav,
             int *lrwsav, char *errbuf, int *ifail, int64_t rname_len, int64_t cwsav_len, int64_t errbuf_len)
{ E04WBFT(rname, cwsav, lcwsav, lwsav, llwsav, iwsav, liwsav, rwsav, lrwsav, errbuf, ifail, rname_len, rname_len, cwsav_len, errbuf_len); }

/* ---- h02bb: min c'x subject to bl <= (x, A x) <= bu, x_j integer where intvar[j] = 1, by GLPK's branch and bound.
   maxnod limits the nodes (0: none), intfst = 1 stops at the first integer solution, maxdpt the tree's depth. ---- */
typedef struct { int maxnod, intfst, maxdpt, nodes, found, deep; } bb_t;

static void bb_cb(glp_tree *t, void *info)
{
    bb_t *b = info;
    int a, nl, tot;
    switch (glp_ios_reason(t)) {
    case GLP_ISELECT:
        glp_ios_tree_size(t, &a, &nl, &tot);
        b->nodes = tot;
        if (b->maxnod > 0 && tot > b->maxnod) glp_ios_terminate(t);
        break;
    case GLP_IBRANCH:
        if (glp_ios_node_level(t, glp_ios_curr_node(t)) + 1 >= b->maxdpt) { b->deep = 1; glp_ios_terminate(t); }
        break;
    case GLP_IBINGO:
        b->found = 1;
        if (b->intfst) glp_ios_terminate(t);
        break;
    }
}

void H02BBFT(int *sorder, print_rec_t pr, print_rech_t prh, int *itmax, int *msglvl, int *n, int *m, double *a, int *lda,
             double *bl, double *bu, int *intvar, double *cvec, int *maxnod, int *intfst, int *maxdpt, double *toliv,
             double *tolfes, double *bigbnd, double *x, double *objmip, int *iwork, int *liwork, double *rwork,
             int *lrwork, int *lwsav, int *iwsav, double *rwsav, char *errbuf, int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, bad = 0;
    *objmip = 0.0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 6, 99999, "%d", N); return; }
    if (M < 0) { stub_err(errbuf, errbuf_len, ifail, 6, 99998, "%d", M); return; }
    if (*lda < (M > 1 ? M : 1)) { stub_err(errbuf, errbuf_len, ifail, 6, 99997, "%d %d", *lda, M); return; }
    for (int j = 0; j < N; j++)
        if (intvar[j] != 0 && intvar[j] != 1) { stub_err(errbuf, errbuf_len, ifail, 6, 99996, "%d %d %d", j + 1, j + 1, intvar[j]); return; }
    if (*maxdpt < 2) { stub_err(errbuf, errbuf_len, ifail, 6, 99995, "%d", *maxdpt); return; }
    if (*liwork < N + M) { stub_err(errbuf, errbuf_len, ifail, 6, 99993, "%d %d", *liwork, N + M); return; }
    if (*lrwork < N + M) { stub_err(errbuf, errbuf_len, ifail, 6, 99994, "%d %d", *lrwork, N + M); return; }
    if (*itmax <= 0) *itmax = 5 * (N + M) > 50 ? 5 * (N + M) : 50;
    if (*toliv <= 0.0) *toliv = 1e-5;
    if (*tolfes <= 0.0) *tolfes = sqrt(DBL_EPSILON);
    if (*bigbnd <= 0.0) *bigbnd = 1e20;
    double big = *bigbnd;
    for (int j = 0; j < N + M; j++) bad += bl[j] > bu[j] || (bl[j] == bu[j] && fabs(bl[j]) >= big) || bl[j] >= big || bu[j] <= -big;
    if (bad) { stub_err(errbuf, errbuf_len, ifail, 6, 99992, "%d", bad); return; }
    glp_term_out(GLP_OFF);
    glp_prob *lp = glp_create_prob();
    glp_set_obj_dir(lp, GLP_MIN);
    if (M) glp_add_rows(lp, M);
    glp_add_cols(lp, N);
    int *ia = malloc(sizeof(int) * (M * N + 1)), *ja = malloc(sizeof(int) * (M * N + 1)), ne = 0;
    double *ar = malloc(sizeof(double) * (M * N + 1));
    for (int j = 0; j < N + M; j++) {
        double lo = bl[j], up = bu[j];
        int type = lo <= -big && up >= big ? GLP_FR : lo <= -big ? GLP_UP : up >= big ? GLP_LO : lo == up ? GLP_FX : GLP_DB;
        if (j < N) glp_set_col_bnds(lp, j + 1, type, lo, up); else glp_set_row_bnds(lp, j - N + 1, type, lo, up);
    }
    for (int j = 0; j < N; j++) {
        glp_set_obj_coef(lp, j + 1, cvec[j]);
        if (intvar[j]) glp_set_col_kind(lp, j + 1, GLP_IV);
        for (int i = 0; i < M; i++) {
            double v = *sorder == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
            if (v != 0.0) { ne++; ia[ne] = i + 1; ja[ne] = j + 1; ar[ne] = v; }
        }
    }
    glp_load_matrix(lp, ne, ia, ja, ar);
    glp_smcp sp;
    glp_init_smcp(&sp);
    sp.it_lim = *itmax; sp.tol_bnd = *tolfes; sp.msg_lev = GLP_MSG_OFF;
    int st = glp_simplex(lp, &sp), code = 0;
    if (st == GLP_EITLIM) code = 4;
    else if (st || glp_get_status(lp) == GLP_NOFEAS) code = 3;
    else if (glp_get_status(lp) == GLP_UNBND) code = 2;
    bb_t b = { *maxnod, *intfst == 1, *maxdpt, 0, 0, 0 };
    if (!code) {
        glp_iocp ip;
        glp_init_iocp(&ip);
        ip.tol_int = *toliv; ip.tol_obj = *tolfes; ip.msg_lev = GLP_MSG_OFF; ip.cb_func = bb_cb; ip.cb_info = &b;
        st = glp_intopt(lp, &ip);
        int ms = glp_mip_status(lp);
        if (ms == GLP_OPT || ms == GLP_FEAS) {
            for (int j = 0; j < N; j++) x[j] = glp_mip_col_val(lp, j + 1);
            *objmip = glp_mip_obj_val(lp);
            if (st == GLP_ESTOP && !(b.intfst && b.found)) code = b.deep ? 8 : 9;
        } else code = st == GLP_ESTOP ? (b.deep ? 8 : 10) : 1;
    }
    if (*msglvl > 0) {
        char line[160];
        snprintf(line, sizeof line, " *** IP solution: objective %.10g after %d nodes (exit %d)", *objmip, b.nodes, code);
        stub_print(pr, prh, line);
    }
    glp_delete_prob(lp);
    free(ia); free(ja); free(ar);
    static const int codes[] = { 0, 99990, 99989, 99988, 99987, 0, 0, 0, 99985, 99984, 99983 };
    if (code) stub_err(errbuf, errbuf_len, ifail, code, codes[code], NULL); else *ifail = 0;
}
