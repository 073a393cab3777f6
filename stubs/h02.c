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

/* ---- h02cb/h02ce: depth-first branch and bound over the dense convex QP solver of e04qp.c. ---- */
enum { IW_INIT, IW_PRINT, IW_ITLIM };
enum { RW_INF, RW_FTOL };
void qp_ax(int n, int mc, const double *C, const double *x, double *out);
int qp_solve(int n, int mc, const double *H, const double *g, const double *C, const double *l, const double *u, double *x,
             double *y, int *act, int maxit, int *iters);
double qp_obj(int n, const double *H, const double *g, const double *x);
void qp_bounds(int mt, const double *bl, const double *bu, double big, double *l, double *u);
void qp_states(int mt, const double *ax, const double *l, const double *u, const double *y, const int *act, double ftol,
               int *istate, double *clamda);
void sp_dense(int n, int m, const double *a, const int *ha, const int *ka, double *C);
int sp_superbasics(int mt, int m, const int *act);

typedef void (*bbmonh_t)(void *monit, int *intfnd, int *nodes, int *depth, double *obj, double *x, double *bstval,
                         double *bstsol, double *bl, double *bu, int *n, int *halt, int *count, int *iuser, double *ruser);

typedef struct {
    int n, mc, maxit, mdepth, strtgy, *isint, nodes, found, deep, halt, count, rootst, *act;
    const double *H, *g, *C; double *l, *u, *x, *y, *best, fbest;
    void *mon; bbmonh_t mh; int *iuser; double *ruser;
} bbq_t;

/* One node: the QP on the node's bounds l[0..n-1], u[0..n-1]; branch on the most fractional integer variable,
   the down side first (strtgy 0, 2) or the up side first (1, 3); strtgy 2 and 3 take the side nearer x first. */
static void bbq_node(bbq_t *b, int depth)
{
    int n = b->n, it;
    if (b->halt) return;
    for (int j = 0; j < n; j++) b->x[j] = fmin(fmax(b->x[j], b->l[j]), b->u[j]);
    int st = qp_solve(n, b->mc, b->H, b->g, b->C, b->l, b->u, b->x, b->y, b->act, b->maxit, &it);
    b->nodes++;
    if (!depth) b->rootst = st;
    double f = st ? HUGE_VAL : qp_obj(n, b->H, b->g, b->x);
    if (b->mh) {
        int intfnd = b->found, nodes = b->nodes, d = depth, halt = 0;
        b->mh(b->mon, &intfnd, &nodes, &d, &f, b->x, &b->fbest, b->best, b->l, b->u, &b->n, &halt, &b->count, b->iuser, b->ruser);
        if (halt) { b->halt = 1; return; }
    }
    if (st || (b->found && f >= b->fbest - 1e-9 * (1.0 + fabs(b->fbest)))) return;
    int jb = -1;
    double frac = 1e-5;
    for (int j = 0; j < n; j++)
        if (b->isint[j] && fabs(b->x[j] - round(b->x[j])) > frac) { frac = fabs(b->x[j] - round(b->x[j])); jb = j; }
    if (jb < 0) {
        for (int j = 0; j < n; j++) b->best[j] = b->isint[j] ? round(b->x[j]) : b->x[j];
        b->fbest = f; b->found++;
        return;
    }
    if (depth + 1 > b->mdepth) { b->deep = 1; return; }
    double v = b->x[jb], lo = b->l[jb], up = b->u[jb];
    int upfirst = b->strtgy == 1 || b->strtgy == 3, near = v - floor(v) > 0.5;
    if (b->strtgy >= 2) upfirst = b->strtgy == 2 ? near : !near;
    for (int side = 0; side < 2; side++) {
        int up_ = side ? !upfirst : upfirst;
        if (up_) b->l[jb] = ceil(v); else b->u[jb] = floor(v);
        if (b->l[jb] <= b->u[jb]) bbq_node(b, depth + 1);
        b->l[jb] = lo; b->u[jb] = up;
        if (b->halt) return;
    }
}

/* Runs the search and leaves at the best integer point x, y, act of the QP with the integer variables fixed there.
   Returns 0 found, 1 none, 2 the relaxed problem infeasible, 3 too deep, 4 halted, 5 iteration limit at the root. */
static int bbq_run(bbq_t *b, double *x)
{
    int n = b->n, mt = n + b->mc, it;
    double *l0 = malloc(sizeof(double) * mt), *u0 = malloc(sizeof(double) * mt);
    memcpy(l0, b->l, sizeof(double) * mt); memcpy(u0, b->u, sizeof(double) * mt);
    b->x = x; b->best = malloc(sizeof(double) * n);
    b->y = malloc(sizeof(double) * mt); b->act = malloc(sizeof(int) * mt);
    bbq_node(b, 0);
    int st = b->halt ? 4 : b->found ? 0 : b->rootst == 2 ? 2 : b->rootst == 1 ? 5 : b->deep ? 3 : 1;
    if (b->found) {
        memcpy(x, b->best, sizeof(double) * n);
        for (int j = 0; j < n; j++) if (b->isint[j]) b->l[j] = b->u[j] = x[j];
        qp_solve(n, b->mc, b->H, b->g, b->C, b->l, b->u, x, b->y, b->act, b->maxit, &it);
        for (int j = 0; j < n; j++) if (b->isint[j]) x[j] = b->best[j];
    }
    memcpy(b->l, l0, sizeof(double) * mt); memcpy(b->u, u0, sizeof(double) * mt);
    free(l0); free(u0); free(b->best);
    return st;
}

/* The integer variables: intvar lists their indices (1-based; entries outside 1..n are ignored). */
static int *bbq_ints(int n, const int *intvar, int lintvr)
{
    int *isint = calloc(n, sizeof(int));
    for (int k = 0; k < lintvr; k++) if (intvar[k] >= 1 && intvar[k] <= n) isint[intvar[k] - 1] = 1;
    return isint;
}

typedef void (*qphesh_t)(void *qphess, int *n, int *jthcol, double *h, int *ldh, double *x, double *hx, int *iuser,
                         double *ruser, int *iwsav);
void nf_hess(int *n, double *h, int *ldh, void *qphess, qphesh_t qphesh, int *iuser, double *ruser, int *iwsav, double *H);

/* h02cb: the problem type (iwsav[364], as e04nf's: 1 FP, 2 LP, 3-6 QP1-QP4, default QP2) decides H (column by
   column from qphess) and g = cvec; a (nclin by n) in the wrapper's column-major copy. */
void H02CBFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, double *a, int *lda, double *bl, double *bu,
             double *cvec, double *h, int *ldh, void *qphess, qphesh_t qphesh, int *intvar, int *lintvr, int *mdepth,
             int *istate, double *xs, double *obj, double *ax, double *clamda, int *strtgy, int *iwrk, int *liwrk,
             double *wrk, int *lwrk, void *monit, bbmonh_t monith, int *iuser, double *ruser, int *lwsav, int *iwsav,
             double *rwsav, char *rname, char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, mc = *nclin, mt = N + mc, pt = iwsav[364] >= 1 && iwsav[364] <= 6 ? iwsav[364] : 4;
    *obj = 0.0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (mc < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", mc); return; }
    if (*lda < (mc > 1 ? mc : 1)) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d", *lda, mc); return; }
    if (*lintvr < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d", *lintvr); return; }
    if (*mdepth < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d", *mdepth); return; }
    if (*strtgy < 0 || *strtgy > 3) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d", *strtgy); return; }
    for (int j = 0; j < mt; j++) if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 1, 99986, NULL); return; }
    double *H = calloc((size_t)N * N, sizeof(double)), *g = calloc(N, sizeof(double)), *C = malloc(sizeof(double) * (mc * N + 1)),
           *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt);
    for (int i = 0; i < mc; i++) for (int j = 0; j < N; j++) C[(size_t)i * N + j] = *sorder == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
    if (pt >= 3) nf_hess(n, h, ldh, qphess, qphesh, iuser, ruser, iwsav, H);
    if (pt == 2 || pt == 4 || pt == 6) memcpy(g, cvec, sizeof(double) * N);
    qp_bounds(mt, bl, bu, rwsav[RW_INF], l, u);
    bbq_t b = { N, mc, iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : 200000, *mdepth, *strtgy, bbq_ints(N, intvar, *lintvr), 0, 0, 0, 0, 0, 0,
                NULL, H, g, C, l, u, NULL, NULL, NULL, 0.0, monit, monith, iuser, ruser };
    int st = bbq_run(&b, xs);
    if (!st) {
        double *rows = malloc(sizeof(double) * mt);
        qp_ax(N, mc, C, xs, rows);
        memcpy(ax, rows + N, sizeof(double) * mc);
        qp_states(mt, rows, l, u, b.y, b.act, rwsav[RW_FTOL], istate, clamda);
        *obj = qp_obj(N, H, g, xs);
        free(rows);
    }
    free(H); free(g); free(C); free(l); free(u); free(b.isint); free(b.y); free(b.act);
    static const int fl[] = { 0, 1, 5, 3, -1, 6 }, code[] = { 0, 99983, 99989, 99981, 99982, 99988 };
    if (st == 3) stub_err(errbuf, errbuf_len, ifail, 3, 99981, "%d", *mdepth);
    else if (st) stub_err(errbuf, errbuf_len, ifail, fl[st], code[st], NULL);
    else *ifail = 0;
}

typedef void (*qphxh_t)(void *qphx, int *nstate, int *ncolh, double *x, double *hx, int *iuser, double *ruser);
void nk_hess(int n, int nh, int *ncolh, void *qphx, qphxh_t qphxh, int *iuser, double *ruser, double *H);

/* h02ce: the e04nk problem (minimise row iobj of A + x'Hx/2, H's leading ncolh block from qphx, A column-compressed)
   with the variables listed in intvar integer; dense copies of A and H in z (minz = m n + n n), marks in iz
   (miniz = n + m); xs = (x, A x). */
void H02CEFT(print_rec_t pr, print_rech_t prh, int *n, int *m, int *nnz, int *iobj, int *ncolh, void *qphx, qphxh_t qphxh,
             double *a, int *ha, int *ka, double *bl, double *bu, char *start, char *names, int *nname, char *crname, int *ns,
             double *xs, int *intvar, int *lintvr, int *mdepth, int *istate, int *miniz, int *minz, double *obj,
             double *clamda, int *strtgy, int *iz, int *leniz, double *z, int *lenz, void *monit, bbmonh_t monith,
             int *iuser, double *ruser, int *lwsav, int *iwsav, double *rwsav, char *rname, char *errbuf, int *ifail,
             int64_t start_len, int64_t names_len, int64_t crname_len, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, M = *m, mt = N + M, nh = *ncolh;
    *miniz = N + M; *minz = M * N + N * N; *obj = 0.0;
    if (*start != 'C' && *start != 'W') { stub_err(errbuf, errbuf_len, ifail, 1, 99989, "%c", *start); return; }
    if (N < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", N); return; }
    if (M < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", M); return; }
    if (*nnz < 1 || *nnz > N * M) { stub_err(errbuf, errbuf_len, ifail, 1, 99997, "%d %d %d", *nnz, N, M); return; }
    if (nh < 0 || nh > N) { stub_err(errbuf, errbuf_len, ifail, 1, 99995, "%d %d", nh, N); return; }
    if (*iobj < 0 || *iobj > M) { stub_err(errbuf, errbuf_len, ifail, 1, 99996, "%d %d", *iobj, M); return; }
    if (*nname != 1 && *nname != mt) { stub_err(errbuf, errbuf_len, ifail, 1, 99988, "%d %d %d", *nname, N, M); return; }
    if (ka[0] != 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99993, "%d", ka[0]); return; }
    if (ka[N] != *nnz + 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99992, "%d %d %d", N, ka[N], *nnz); return; }
    for (int j = 0; j < N; j++)
        if (ka[j + 1] < ka[j] || ka[j + 1] - ka[j] > M) { stub_err(errbuf, errbuf_len, ifail, 1, 99990, "%d %d %d %d", ka[j + 1], ka[j], j + 1, M); return; }
    for (int k = 0; k < *nnz; k++)
        if (ha[k] < 1 || ha[k] > M) { stub_err(errbuf, errbuf_len, ifail, 1, 99994, "%d %d %d", k + 1, ha[k], M); return; }
    if (*mdepth < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99982, "%d", *mdepth); return; }
    if (*lintvr < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99983, "%d", *lintvr); return; }
    if (*strtgy < 0 || *strtgy > 3) { stub_err(errbuf, errbuf_len, ifail, 1, 99981, "%d", *strtgy); return; }
    if (*leniz < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99985, "%d", *leniz); return; }
    if (*lenz < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 99984, "%d", *lenz); return; }
    if (*leniz < *miniz) { stub_err(errbuf, errbuf_len, ifail, 14, 99970, "%d %d", *leniz, *miniz); return; }
    if (*lenz < *minz) { stub_err(errbuf, errbuf_len, ifail, 15, 99969, "%d %d", *lenz, *minz); return; }
    for (int j = 0; j < mt; j++) if (bl[j] > bu[j]) { stub_err(errbuf, errbuf_len, ifail, 5, 99977, NULL); return; }
    double *C = z, *H = z + M * N, *g = calloc(N, sizeof(double)), *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt);
    sp_dense(N, M, a, ha, ka, C);
    nk_hess(N, nh, ncolh, qphx, qphxh, iuser, ruser, H);
    if (*iobj > 0) memcpy(g, C + (size_t)(*iobj - 1) * N, sizeof(double) * N);
    qp_bounds(mt, bl, bu, rwsav[RW_INF], l, u);
    if (*iobj > 0) { l[N + *iobj - 1] = -HUGE_VAL; u[N + *iobj - 1] = HUGE_VAL; }
    bbq_t b = { N, M, iwsav[IW_ITLIM] > 0 ? iwsav[IW_ITLIM] : 200000, *mdepth, *strtgy, bbq_ints(N, intvar, *lintvr), 0, 0, 0, 0, 0, 0,
                NULL, H, g, C, l, u, NULL, NULL, NULL, 0.0, monit, monith, iuser, ruser };
    int st = bbq_run(&b, xs);
    if (!st) {
        qp_ax(N, M, C, xs, xs);
        qp_states(mt, xs, l, u, b.y, b.act, rwsav[RW_FTOL], istate, clamda);
        memcpy(iz, b.act, sizeof(int) * mt);
        *obj = qp_obj(N, H, g, xs);
        *ns = sp_superbasics(mt, M, b.act);
    }
    free(g); free(l); free(u); free(b.isint); free(b.y); free(b.act);
    static const int fl[] = { 0, 2, 5, 3, -1, 6 }, code[] = { 0, 99967, 99977, 99965, 99966, 99976 };
    if (st == 3) stub_err(errbuf, errbuf_len, ifail, 3, 99965, "%d", *mdepth);
    else if (st) stub_err(errbuf, errbuf_len, ifail, fl[st], code[st], NULL);
    else *ifail = 0;
}
