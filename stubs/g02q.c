/* Stand-in for the native library's G02 quantile regression (g02qf, g02qg) and g02qg's option routines. */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <glpk.h>
#include <lapacke.h>
#include <gsl/gsl_cdf.h>
#include <gsl/gsl_randist.h>

#define CM(a, ld, i, j) (a)[(size_t)(j) * (ld) + (i)]

/* from g02.c and g05.c */
double *get2(int so, const double *a, int ld, int nr, int nc);
void put2(int so, double *a, int ld, int nr, int nc, const double *w);
double stub_g05_next(int *state);

/* ---- Options, kept in iopts/opts: iopts[0] marks an initialised store; the solver reads the slots below. ---- */
#define QMAGIC 1260604
enum { QI_INIT, QI_METHOD, QI_NBOOT, QI_MATRIX, QI_RESID, QI_IP, QI_NTAU };
static const struct { const char *name; int kind, slot; const char *vals; double def; } qopt[] = {
    { "Interval Method", 3, QI_METHOD, "NONE IID BOOTSTRAP", 1 },  /* kind 1 integer, 2 real, 3 character */
    { "Bootstrap Iterations", 1, QI_NBOOT, NULL, 100 },
    { "Matrix Returned", 3, QI_MATRIX, "NONE COVARIANCE", 0 },
    { "Return Residuals", 3, QI_RESID, "NO YES", 0 },
    { "Significance Level", 2, 0, NULL, 0.95 } };
#define NQOPT (int)(sizeof qopt / sizeof qopt[0])

/* Index of the option named in s (up to '=', case and spacing ignored), -1 if none; *val: the text after '='. */
static int qopt_find(const char *s, const char **val)
{
    const char *eq = strchr(s, '=');
    *val = eq ? eq + 1 : s + strlen(s);
    while (**val == ' ') (*val)++;
    for (int k = 0; k < NQOPT; k++) {
        const char *a = s, *b = qopt[k].name;
        for (;;) {
            while (*a == ' ') a++;
            while (*b == ' ') b++;
            if (!*b || !*a || a == eq || toupper((unsigned char)*a) != toupper((unsigned char)*b)) break;
            a++; b++;
        }
        while (*a == ' ') a++;
        if (!*b && (!*a || a == eq)) return k;
    }
    return -1;
}

/* Position (0-based) of word w in the space-separated list, -1 if absent. */
static int qword(const char *list, const char *w)
{
    char buf[64], *save;
    snprintf(buf, sizeof buf, "%s", list);
    int k = 0;
    for (char *t = strtok_r(buf, " ", &save); t; t = strtok_r(NULL, " ", &save), k++)
        if (!strcasecmp(t, w)) return k;
    return -1;
}

static void qopt_err(char *errbuf, int64_t errbuf_len, int *ifail, int ival, int code, const char *word)
{
    char out[200];
    int k = snprintf(out, sizeof out, "ERR %d %d 1 %.40s", ival, code, word);
    *ifail = ival;
    memset(errbuf, 0, (size_t)errbuf_len);
    memcpy(errbuf, out, (size_t)(k < errbuf_len ? k : errbuf_len - 1));
}

/* G02ZKF: "Initialize = g02qg" fills the defaults; "Name = value" sets one option. */
void G02ZKFT(char *optstr, int *iopts, int *liopts, double *opts, int *lopts, char *errbuf, int *ifail, int64_t optstr_len,
             int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len), first[48] = "", v[64] = "";
    const char *val;
    sscanf(s, "%47[^ =]", first);
    *ifail = 0;
    if (*liopts < QI_NTAU + 1 || *lopts < 1) stub_err(errbuf, errbuf_len, ifail, 2, 1200, "%d %d", *liopts, *lopts);
    else if (!strcasecmp(first, "Initialize") || !strcasecmp(first, "Initialise")) {
        const char *eq = strchr(s, '=');
        sscanf(eq ? eq + 1 : "", " %63s", v);
        if (strcasecmp(v, "g02qg") && strcasecmp(v, "g02qgf")) qopt_err(errbuf, errbuf_len, ifail, 11, 1100, v[0] ? v : "blank");
        else {
            memset(iopts, 0, sizeof(int) * *liopts);
            memset(opts, 0, sizeof(double) * *lopts);
            iopts[QI_INIT] = QMAGIC;
            for (int k = 0; k < NQOPT; k++)
                if (qopt[k].kind == 2) opts[qopt[k].slot] = qopt[k].def; else iopts[qopt[k].slot] = (int)qopt[k].def;
        }
    } else if (iopts[QI_INIT] != QMAGIC) qopt_err(errbuf, errbuf_len, ifail, 21, 1101, first[0] ? first : "blank");
    else {
        int k = qopt_find(s, &val), w;
        char *end;
        if (k < 0) qopt_err(errbuf, errbuf_len, ifail, 11, 1000, first[0] ? first : "blank");
        else if (qopt[k].kind == 1) {
            long i = strtol(val, &end, 10);
            if (end == val || i < 2 || i > 1000000) qopt_err(errbuf, errbuf_len, ifail, 12, 1001, first);
            else iopts[qopt[k].slot] = (int)i;
        } else if (qopt[k].kind == 2) {
            double r = strtod(val, &end);
            if (end == val || !(r > 0 && r < 1)) qopt_err(errbuf, errbuf_len, ifail, 12, 1011, first);
            else opts[qopt[k].slot] = r;
        } else {
            sscanf(val, "%63s", v);
            if ((w = qword(qopt[k].vals, v)) < 0) qopt_err(errbuf, errbuf_len, ifail, 12, 1021, first);
            else iopts[qopt[k].slot] = w;
        }
    }
    free(s);
}

/* G02ZLF: the value of one option; optype 1 integer, 2 real, 3 character (its position also in ivalue). */
void G02ZLFT(char *optstr, int *ivalue, double *rvalue, char *cvalue, int *optype, int *iopts, int *liopts, double *opts,
             int *lopts, char *errbuf, int *ifail, int64_t optstr_len, int64_t cvalue_len, int64_t errbuf_len)
{
    char *s = stub_str(optstr, optstr_len), first[48] = "";
    const char *val;
    int k = qopt_find(s, &val);
    sscanf(s, "%47[^ =]", first);
    *ifail = 0;
    if (iopts[QI_INIT] != QMAGIC) qopt_err(errbuf, errbuf_len, ifail, 21, 1101, first[0] ? first : "blank");
    else if (k < 0) qopt_err(errbuf, errbuf_len, ifail, 11, 1000, first[0] ? first : "blank");
    else {
        *optype = qopt[k].kind;
        if (qopt[k].kind == 2) *rvalue = opts[qopt[k].slot];
        else {
            *ivalue = iopts[qopt[k].slot];
            if (qopt[k].kind == 3) {
                char buf[64], *save, *t;
                snprintf(buf, sizeof buf, "%s", qopt[k].vals);
                t = strtok_r(buf, " ", &save);
                for (int i = 0; i < *ivalue && t; i++) t = strtok_r(NULL, " ", &save);
                stub_fill(cvalue, cvalue_len, t ? t : "");
            }
        }
    }
    free(s);
}

/* G02ZKBN: g02qg's set-up. Checks the store was initialised and the output sizes fit the options in
   force; leaves 0 or the failing code (taken by g02qg as its ifail) in the lstate slot. */
void G02ZKBN(int *init, char *rname, int *ip, int *ntau, int *iopts, int *state, int *sdres, int *rip, int *tdch,
             int *liopts, int *lopts, int *lstate, int64_t rname_len)
{
    *lstate = 0;
    if (!iopts || *liopts < QI_NTAU + 1 || iopts[QI_INIT] != QMAGIC) { *lstate = 21; return; }
    iopts[QI_IP] = *ip; iopts[QI_NTAU] = *ntau;
    if (*rip < *ip) *lstate = 32;
    else if (iopts[QI_MATRIX] && *tdch < *ntau) *lstate = 33;
    else if (iopts[QI_RESID] && *sdres < *ntau) *lstate = 34;
    else if (iopts[QI_METHOD] == 2 && !state) *lstate = 35;
}

/* ---- The fit ---- */

/* Minimises sum w_i rho_tau(y_i - x_i'b) as a linear programme (GLPK simplex):
   x b + u - v = y, u, v >= 0, cost tau w u + (1 - tau) w v. Returns 0 at an optimum. */
static int qr_lp(int n, int p, const double *X, const double *y, const double *w, double tau, double *b)
{
    glp_prob *lp = glp_create_prob();
    int nz = n * p + 2 * n, *ia = malloc((nz + 1) * sizeof *ia), *ja = malloc((nz + 1) * sizeof *ja), k = 0;
    double *ar = malloc((nz + 1) * sizeof *ar);
    glp_set_obj_dir(lp, GLP_MIN);
    glp_add_rows(lp, n);
    glp_add_cols(lp, p + 2 * n);
    for (int i = 0; i < n; i++) glp_set_row_bnds(lp, i + 1, GLP_FX, y[i], y[i]);
    for (int j = 0; j < p; j++) glp_set_col_bnds(lp, j + 1, GLP_FR, 0, 0);
    for (int i = 0; i < n; i++) {
        glp_set_col_bnds(lp, p + 1 + i, GLP_LO, 0, 0); glp_set_obj_coef(lp, p + 1 + i, tau * w[i]);
        glp_set_col_bnds(lp, p + n + 1 + i, GLP_LO, 0, 0); glp_set_obj_coef(lp, p + n + 1 + i, (1 - tau) * w[i]);
        for (int j = 0; j < p; j++) { k++; ia[k] = i + 1; ja[k] = j + 1; ar[k] = CM(X, n, i, j); }
        k++; ia[k] = i + 1; ja[k] = p + 1 + i; ar[k] = 1;
        k++; ia[k] = i + 1; ja[k] = p + n + 1 + i; ar[k] = -1;
    }
    glp_load_matrix(lp, k, ia, ja, ar);
    glp_smcp parm;
    glp_init_smcp(&parm);
    parm.msg_lev = GLP_MSG_OFF;
    int bad = glp_simplex(lp, &parm) || glp_get_status(lp) != GLP_OPT;
    for (int j = 0; j < p; j++) b[j] = glp_get_col_prim(lp, j + 1);
    glp_delete_prob(lp); free(ia); free(ja); free(ar);
    return bad;
}

/* Covariance of b under i.i.d. errors: tau (1 - tau) s^2 D^-1 D2 D^-1, D = X'WX, D2 = X'W^2X, with the sparsity
   s = 1/f(F^-1(tau)) a difference quotient of the residual quantiles at tau -/+ h, the fit's own zero residuals
   (its basis points) left out (bandwidth h = n^-1/5 (4.5 phi(z)^4 / (2 z^2 + 1)^2)^1/5, z = Phi^-1(tau)).
   Returns nonzero if D is singular. */
static int qr_iid(int n, int p, const double *X, const double *w, const double *r, double tau, double *cov)
{
    double *s = malloc(n * sizeof *s), *D = calloc((size_t)p * p, sizeof *D), *D2 = calloc((size_t)p * p, sizeof *D2);
    double z = gsl_cdf_ugaussian_Pinv(tau), f = gsl_ran_ugaussian_pdf(z);
    double h = pow(n, -0.2) * pow(4.5 * pow(f, 4) / pow(2 * z * z + 1, 2), 0.2), lo = tau - h, hi = tau + h;
    double big = 0;
    int k = 0;
    for (int i = 0; i < n; i++) big = fmax(big, fabs(r[i]));
    for (int i = 0; i < n; i++) if (fabs(r[i]) > 1e-10 * big) s[k++] = r[i];
    for (int i = 1; i < k; i++) for (int j = i; j > 0 && s[j - 1] > s[j]; j--) { double t = s[j]; s[j] = s[j - 1]; s[j - 1] = t; }
    if (lo < 1.0 / n) lo = 1.0 / n;
    if (hi > 1) hi = 1;
    int il = (int)ceil(k * lo) - 1, ih = (int)ceil(k * hi) - 1;
    double sp = k ? (s[ih] - s[il]) / (hi - lo) : 0;
    for (int a = 0; a < p; a++)
        for (int c = 0; c < p; c++)
            for (int i = 0; i < n; i++) {
                CM(D, p, a, c) += w[i] * CM(X, n, i, a) * CM(X, n, i, c);
                CM(D2, p, a, c) += w[i] * w[i] * CM(X, n, i, a) * CM(X, n, i, c);
            }
    int bad = LAPACKE_dpotrf(LAPACK_COL_MAJOR, 'U', p, D, p) || LAPACKE_dpotri(LAPACK_COL_MAJOR, 'U', p, D, p);
    for (int a = 0; a < p; a++) for (int c = 0; c < a; c++) CM(D, p, a, c) = CM(D, p, c, a);
    for (int a = 0; a < p; a++)
        for (int c = 0; c < p; c++) {
            double t = 0;
            for (int k = 0; k < p; k++) for (int l = 0; l < p; l++) t += CM(D, p, a, k) * CM(D2, p, k, l) * CM(D, p, l, c);
            CM(cov, p, a, c) = tau * (1 - tau) * sp * sp * t;
        }
    free(s); free(D); free(D2);
    return bad;
}

/* Fits each tau: b (p x ntau), bounds b -/+ z se with z = Phi^-1((1 + level)/2) (method 1 i.i.d., 2 bootstrap of
   the (x, y, w) cases drawn with the G05 state, 0 none: bl = bu = b), cov (p x p per tau) and residuals (n per
   tau) when asked. info[l] = 1 where the programme failed, 2 where the covariance could not be formed. */
static int qr_run(int n, int p, const double *X, const double *y, const double *w, int ntau, const double *tau, int method,
                  int nboot, double level, int *state, double *B, double *BL, double *BU, double *cov, double *res, int *info)
{
    double *r = malloc(n * sizeof *r), *C = malloc((size_t)p * p * sizeof *C), z = gsl_cdf_ugaussian_Pinv((1 + level) / 2);
    double *Xb = malloc((size_t)n * p * sizeof *Xb), *yb = malloc(n * sizeof *yb), *wb = malloc(n * sizeof *wb);
    double *bb = malloc(p * sizeof *bb), *sum = malloc(p * sizeof *sum);
    int nbad = 0;
    for (int l = 0; l < ntau; l++) {
        double *b = B + (size_t)l * p;
        info[l] = qr_lp(n, p, X, y, w, tau[l], b);
        for (int i = 0; i < n; i++) {
            r[i] = y[i];
            for (int j = 0; j < p; j++) r[i] -= CM(X, n, i, j) * b[j];
        }
        if (res) memcpy(res + (size_t)l * n, r, n * sizeof *r);
        memset(C, 0, (size_t)p * p * sizeof *C);
        if (!info[l] && method == 1 && qr_iid(n, p, X, w, r, tau[l], C)) info[l] = 2;
        if (!info[l] && method == 2) {
            memset(sum, 0, p * sizeof *sum);
            for (int k = 0; k < nboot; k++) {
                for (int i = 0; i < n; i++) {
                    int s = (int)(stub_g05_next(state) * n);
                    if (s >= n) s = n - 1;
                    for (int j = 0; j < p; j++) CM(Xb, n, i, j) = CM(X, n, s, j);
                    yb[i] = y[s]; wb[i] = w[s];
                }
                qr_lp(n, p, Xb, yb, wb, tau[l], bb);
                for (int a = 0; a < p; a++) {
                    sum[a] += bb[a];
                    for (int c = 0; c < p; c++) CM(C, p, a, c) += bb[a] * bb[c];
                }
            }
            for (int a = 0; a < p; a++)
                for (int c = 0; c < p; c++) CM(C, p, a, c) = (CM(C, p, a, c) - sum[a] * sum[c] / nboot) / (nboot - 1);
        }
        for (int j = 0; j < p; j++) {
            double se = sqrt(fabs(CM(C, p, j, j)));
            BL[(size_t)l * p + j] = b[j] - z * se;
            BU[(size_t)l * p + j] = b[j] + z * se;
        }
        if (cov) memcpy(cov + (size_t)l * p * p, C, (size_t)p * p * sizeof *C);
        nbad += info[l] != 0;
    }
    free(r); free(C); free(Xb); free(yb); free(wb); free(bb); free(sum);
    return nbad;
}

static int qr_checks(int n, int p, int ntau, const double *tau, char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (n < 2) { stub_err(errbuf, errbuf_len, ifail, 1, 11, "%d", n); return 1; }
    if (p < 1 || p > n) { stub_err(errbuf, errbuf_len, ifail, 1, 12, "%d %d", p, n); return 1; }
    if (ntau < 1) { stub_err(errbuf, errbuf_len, ifail, 1, 13, "%d", ntau); return 1; }
    for (int l = 0; l < ntau; l++)
        if (!(tau[l] > 0 && tau[l] < 1)) { stub_err(errbuf, errbuf_len, ifail, 2, 14, "%d %g", l + 1, tau[l]); return 1; }
    return 0;
}

/* g02qf: x is n x m (sorder 2: row-major, ld m), b, bl, bu are m x ntau (row-major, ld ntau); i.i.d. intervals at 95%. */
void G02QFFT(int *sorder, int *n, int *m, double *x, double *y, int *ntau, double *tau, double *df, double *b, double *bl,
             double *bu, int *info, int *ldx, int *sdx, print_rec_t print_rec, print_rech_t print_rech, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    int N = *n, M = *m, T = *ntau, so = *sorder;
    *ifail = 0;
    if (qr_checks(N, M, T, tau, errbuf, ifail, errbuf_len)) return;
    if (*ldx < (so == 1 ? N : M)) { stub_err(errbuf, errbuf_len, ifail, 1, 15, "%d", *ldx); return; }
    double *X = get2(so, x, *ldx, N, M), *w = malloc(N * sizeof *w), *B = malloc((size_t)M * T * sizeof *B);
    double *BL = malloc((size_t)M * T * sizeof *BL), *BU = malloc((size_t)M * T * sizeof *BU);
    for (int i = 0; i < N; i++) w[i] = 1;
    int bad = qr_run(N, M, X, y, w, T, tau, 1, 0, 0.95, NULL, B, BL, BU, NULL, NULL, info);
    int ldb = so == 2 ? T : M;
    put2(so, b, ldb, M, T, B); put2(so, bl, ldb, M, T, BL); put2(so, bu, ldb, M, T, BU);
    *df = N - M;
    if (bad) stub_err(errbuf, errbuf_len, ifail, 3, 16, "%d", bad);
    free(X); free(w); free(B); free(BL); free(BU);
}

/* g02qg: the effects with isx = 1 (a constant first when ip is one more than their count), optional weights
   (ic1 >= 1), options from iopts/opts; b, bl, bu are ip x ntau, ch ip x ip x ntau, res n x ntau, column-major
   with leading dimensions rip, rip and n. */
void G02QGFT(int *sorder, int *ic1, int *lwt, int *n, int *m, double *dat, int *lddat, int *isx, int *ip, double *y,
             double *wt, int *ntau, double *tau, double *df, double *b, double *bl, double *bu, double *ch, double *res,
             int *iopts, double *opts, int *state, int *info, int *sddat, int *rip, int *tdch, int *sdres, int *liopts,
             int *lopts, int *lstate, print_rec_t print_rec, print_rech_t print_rech, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int N = *n, M = *m, P = *ip, T = *ntau, so = *sorder, cnt = 0;
    *ifail = 0;
    if (*lstate) { stub_err(errbuf, errbuf_len, ifail, *lstate, 20 + *lstate, NULL); return; }
    if (so != 1 && so != 2) { stub_err(errbuf, errbuf_len, ifail, 1, 17, "%d", so); return; }
    if (qr_checks(N, P, T, tau, errbuf, ifail, errbuf_len)) return;
    /* dat's leading dimension (its second C# extent) comes in the sddat slot; the lddat slot holds n or m */
    if (*sddat < (so == 1 ? N : M)) { stub_err(errbuf, errbuf_len, ifail, 1, 15, "%d", *sddat); return; }
    for (int j = 0; j < M; j++) {
        if (isx[j] != 0 && isx[j] != 1) { stub_err(errbuf, errbuf_len, ifail, 1, 18, "%d %d", j + 1, isx[j]); return; }
        cnt += isx[j];
    }
    if (P != cnt && P != cnt + 1) { stub_err(errbuf, errbuf_len, ifail, 1, 19, "%d %d", P, cnt); return; }
    if (*ic1 && *lwt < N) { stub_err(errbuf, errbuf_len, ifail, 1, 20, "%d %d", *lwt, N); return; }
    for (int i = 0; *ic1 && i < N; i++)
        if (wt[i] < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 21, "%d %g", i + 1, wt[i]); return; }
    double *D = get2(so, dat, *sddat, N, M), *X = malloc((size_t)N * P * sizeof *X), *w = malloc(N * sizeof *w);
    int c = 0;
    if (P == cnt + 1) for (int i = 0; i < N; i++) CM(X, N, i, c) = 1;
    c = P - cnt;
    for (int j = 0; j < M; j++)
        if (isx[j]) { memcpy(&CM(X, N, 0, c), &CM(D, N, 0, j), N * sizeof *X); c++; }
    for (int i = 0; i < N; i++) w[i] = *ic1 ? wt[i] : 1;
    double *B = malloc((size_t)P * T * sizeof *B), *BL = malloc((size_t)P * T * sizeof *BL), *BU = malloc((size_t)P * T * sizeof *BU);
    double *C = iopts[QI_MATRIX] ? malloc((size_t)P * P * T * sizeof *C) : NULL, *R = iopts[QI_RESID] ? res : NULL;
    int bad = qr_run(N, P, X, y, w, T, tau, iopts[QI_METHOD], iopts[QI_NBOOT], opts[0], state, B, BL, BU, C, R, info);
    int ld = *rip;
    put2(1, b, ld, P, T, B); put2(1, bl, ld, P, T, BL); put2(1, bu, ld, P, T, BU);
    for (int l = 0; C && l < T; l++) put2(1, ch + (size_t)l * ld * ld, ld, P, P, C + (size_t)l * P * P);
    double sw = 0;
    for (int i = 0; i < N; i++) sw += w[i] > 0;
    *df = sw - P;
    if (bad) stub_err(errbuf, errbuf_len, ifail, 3, 16, "%d", bad);
    free(D); free(X); free(w); free(B); free(BL); free(BU); free(C);
}
