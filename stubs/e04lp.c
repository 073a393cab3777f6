/* Stand-in for the native library's E04 dense linear programming routine (e04mf) and its options. */
#include "stub.h"
#include <math.h>
#include <stdlib.h>
#include <glpk.h>

/* Reused from stubs/e04qp.c: bound checks (ifail 6, codes 120/121 and 130/131, a Warm Start's istate 10), the
   solver's listing, option lines; iwsav/rwsav slots as e04qp.c keeps them. */
int qp_check_bounds(int n, int mt, const double *bl, const double *bu, double big, const int *warm, char *errbuf, int64_t len, int *ifail);
void qp_print(print_rec_t pr, print_rech_t prh, int level, const char *kind, int n, int mt, const double *ax,
              const double *l, const double *u, const int *istate, const double *clamda, double obj, int iter, int st);
void E04NEFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len);
enum { IW_PRINT = 1, IW_ITLIM = 2, IW_WARM = 7 };
enum { RW_INF = 0, RW_FTOL = 1 };

/* min cvec'x subject to bl <= (x, A x) <= bu by GLPK's primal simplex (a: nclin by n, sorder 1 column-major,
   2 row-major, leading dimension lda), within the options' feasibility tolerance. istate: 0 basic or free, 1 at
   the lower bound, 2 at the upper, 3 fixed; clamda: the reduced costs of the variables, then the row duals
   (>= 0 at a lower bound). A Warm Start's istate is checked only: the simplex starts from GLPK's own basis. */
void E04MFFT(int *sorder, print_rec_t pr, print_rech_t prh, int *n, int *nclin, double *a, int *lda, double *bl,
             double *bu, double *cvec, int *istate, double *x, int *iter, double *obj, double *ax, double *clamda,
             int *iwork, int *liwork, double *work, int *lwork, int *lwsav, int *iwsav, double *rwsav, char *rname,
             char *errbuf, int *ifail, int64_t rname_len, int64_t errbuf_len)
{
    int N = *n, mc = *nclin, mt = N + mc;
    double big = rwsav[RW_INF];
    *iter = 0; *obj = 0.0;
    if (N <= 0) { stub_err(errbuf, errbuf_len, ifail, 6, 1, "%d", N); return; }
    if (mc < 0) { stub_err(errbuf, errbuf_len, ifail, 6, 2, "%d", mc); return; }
    if (*lda < (mc > 1 ? mc : 1)) { stub_err(errbuf, errbuf_len, ifail, 6, 4, "%d %d", *lda, mc); return; }
    if (qp_check_bounds(N, mt, bl, bu, big, iwsav[IW_WARM] ? istate : NULL, errbuf, errbuf_len, ifail)) return;
    glp_prob *lp = glp_create_prob();
    if (mc) glp_add_rows(lp, mc);
    glp_add_cols(lp, N);
    int *ia = malloc(sizeof(int) * (mc * N + 1)), *ja = malloc(sizeof(int) * (mc * N + 1)), ne = 0;
    double *ar = malloc(sizeof(double) * (mc * N + 1)), *l = malloc(sizeof(double) * mt), *u = malloc(sizeof(double) * mt),
           *rows = malloc(sizeof(double) * mt);
    for (int k = 0; k < mt; k++) {
        l[k] = bl[k] <= -big ? -HUGE_VAL : bl[k];
        u[k] = bu[k] >= big ? HUGE_VAL : bu[k];
        int type = isinf(l[k]) ? (isinf(u[k]) ? GLP_FR : GLP_UP) : isinf(u[k]) ? GLP_LO : l[k] == u[k] ? GLP_FX : GLP_DB;
        if (k < N) { glp_set_col_bnds(lp, k + 1, type, l[k], u[k]); glp_set_obj_coef(lp, k + 1, cvec[k]); }
        else glp_set_row_bnds(lp, k - N + 1, type, l[k], u[k]);
    }
    for (int i = 0; i < mc; i++)
        for (int j = 0; j < N; j++) {
            double v = *sorder == 2 ? a[(size_t)i * *lda + j] : a[(size_t)j * *lda + i];
            if (v != 0.0) { ne++; ia[ne] = i + 1; ja[ne] = j + 1; ar[ne] = v; }
        }
    glp_load_matrix(lp, ne, ia, ja, ar);
    glp_smcp parm;
    glp_init_smcp(&parm);
    parm.msg_lev = GLP_MSG_OFF;
    parm.presolve = GLP_OFF;
    if (iwsav[IW_ITLIM] > 0) parm.it_lim = iwsav[IW_ITLIM];
    if (rwsav[RW_FTOL] > 0.0 && rwsav[RW_FTOL] < 1.0) parm.tol_bnd = rwsav[RW_FTOL];
    int rc = glp_simplex(lp, &parm), st = glp_get_status(lp), weak = 0;
    for (int k = 0; k < mt; k++) {
        int s = k < N ? glp_get_col_stat(lp, k + 1) : glp_get_row_stat(lp, k - N + 1);
        rows[k] = k < N ? glp_get_col_prim(lp, k + 1) : glp_get_row_prim(lp, k - N + 1);
        clamda[k] = s == GLP_BS ? 0.0 : k < N ? glp_get_col_dual(lp, k + 1) : glp_get_row_dual(lp, k - N + 1);
        istate[k] = s == GLP_NL ? 1 : s == GLP_NU ? 2 : s == GLP_NS ? 3 : 0;
        /* a nonbasic bound with a zero multiplier leaves other optimal points */
        if ((s == GLP_NL || s == GLP_NU) && fabs(clamda[k]) <= 1e-12 * (1.0 + fabs(cvec[k < N ? k : 0]))) weak = 1;
    }
    for (int j = 0; j < N; j++) x[j] = rows[j];
    for (int i = 0; i < mc; i++) ax[i] = rows[N + i];
    *obj = glp_get_obj_val(lp);
    *iter = glp_get_it_cnt(lp);
    int code = st == GLP_OPT ? 0 : rc == GLP_EITLIM ? 1 : st == GLP_UNBND ? 3 : 2;
    qp_print(pr, prh, iwsav[IW_PRINT], "LP", N, mt, rows, l, u, istate, clamda, *obj, *iter, code == 0 ? 0 : code == 1 ? 1 : 2);
    glp_delete_prob(lp);
    free(ia); free(ja); free(ar); free(l); free(u); free(rows);
    if (code == 1) stub_err(errbuf, errbuf_len, ifail, 4, 1, NULL);
    else if (code == 2) stub_err(errbuf, errbuf_len, ifail, 3, 1, NULL);
    else if (code == 3) stub_err(errbuf, errbuf_len, ifail, 2, 1, "%s", "LP");
    else if (weak) stub_err(errbuf, errbuf_len, ifail, 1, 1, "%s", "LP");
    else *ifail = 0;
}

/* e04mf's option lines go into iwsav/rwsav as e04nc's do. */
void E04MHFT(print_rec_t pr, print_rech_t prh, char *str, int *dlist, char *rname, int *lwsav, int *iwsav,
             double *rwsav, int *inform, int64_t str_len, int64_t rname_len)
{ E04NEFT(pr, prh, str, dlist, rname, lwsav, iwsav, rwsav, inform, str_len, rname_len); }
