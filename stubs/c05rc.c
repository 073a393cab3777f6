/* Stand-in for the native library's C05 reverse-communication and continuation routines (C05AVFT ... C05RDFT). */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <pthread.h>
#include <stdlib.h>
#include <string.h>
#include <cminpack.h>

/* From c05.c. */
void c05_info(int info, int full, int maxfev, double xtol, const int *code, int negifail, char *eb, int64_t el, int *ifail);
int c05_check(int n, double xtol, int mode, const double *diag, double factor, int maxfev, const int *code, char *eb,
              int64_t el, int *ifail);
void c05_order(int sorder, int n, double *a);

typedef double (*c05_fh)(void *f, double *x, int *iuser, double *ruser);

/* c05av: two points bracketing a zero, found from x by steps h, 2h, 4h, ... to either side within
   [boundl, boundu] (h < 0: sqrt(eps)(|x| + sqrt(eps)); h = 0: the bounds themselves). ind -1 or 1 starts
   with fx = f(x); each exit with ind 2 (a point above x) or 3 (below) asks for fx = f(x) at the new x;
   ind 0 ends: x and y bracket the zero (ifail 0) or none was found (ifail 4). c (10 entries) keeps
   {x0, f0, h, boundl, boundu, step, side, last above, last below, sides exhausted}. */
void C05AVFT(double *x, double *fx, double *h, double *boundl, double *boundu, double *y, double *c, int *ind,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    double e = sqrt(DBL_EPSILON);
    if (*ind == -1 || *ind == 1) {
        double hh = *h < 0.0 ? e * (fabs(*x) + e) : *h;
        if (*boundl >= *boundu) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%g %g", *boundl, *boundu); return; }
        if (*x < *boundl || *x > *boundu) {
            *ind = 0;
            stub_err(errbuf, errbuf_len, ifail, 1, 1002, "%g %g %g", *x, *boundl, *boundu);
            return;
        }
        if (hh == 0.0) hh = fmax(*boundu - *x, *x - *boundl);
        else if (*x + hh == *x) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 2, 1004, "%g %g", *x, *h); return; }
        if (*x + hh >= *boundu && *x - hh <= *boundl && *h != 0.0) {
            *ind = 0;
            stub_err(errbuf, errbuf_len, ifail, 1, 1003, "%g %g %g %g", *x, *h, *boundl, *boundu);
            return;
        }
        *h = hh;
        double s[10] = { *x, *fx, hh, *boundl, *boundu, -1, -1, *x, *x, 0 };
        memcpy(c, s, sizeof s);
        if (*fx == 0.0) { *y = *x; *ind = 0; *ifail = 0; return; }
    } else if (*ind == 2 || *ind == 3) {
        int side = (int)c[6];
        if (*fx * c[1] <= 0.0) { *y = c[side > 0 ? 7 : 8]; *ind = 0; *ifail = 0; return; }
        c[side > 0 ? 7 : 8] = *x;
    } else {
        int bad = *ind;
        *ind = 0;
        stub_err(errbuf, errbuf_len, ifail, 3, 1005, "%d", bad);
        return;
    }
    for (int t = 0; t < 2; t++) {
        int side = -(int)c[6], bit = side > 0 ? 1 : 2;
        double p;
        c[6] = side;
        if (side > 0) c[5] += 1;
        if ((int)c[9] & bit) continue;
        p = c[0] + side * c[2] * pow(2.0, c[5]);
        if (p >= c[4] || p <= c[3]) { p = side > 0 ? c[4] : c[3]; c[9] = (int)c[9] | bit; }
        *x = p;
        *ind = side > 0 ? 2 : 3;
        *ifail = 0;
        return;
    }
    *x = c[0];
    *y = c[0];
    *ind = 0;
    stub_err(errbuf, errbuf_len, ifail, 4, 1006, NULL);
}

/* c05az: Brent's zero finder (inverse quadratic interpolation, secant and bisection) in reverse
   communication. ind -1 or 1 starts with fx = f(x) and the other end y; exits with ind 2, 3 (interpolation
   step) or 4 (bisection step) ask for fx = f(x); ind 0 ends with the zero in x and the other end of the
   final bracket, |y - x| <= 4 eps |x| + tolx, in y (y = x where f(x) = 0). ir 1 or 2 reports a final |f|
   above its value at both starting points as a pole. c (10 entries) keeps {stage, a, fa, b, fb, c, fc, d,
   e, max |f| at start}. */
void C05AZFT(double *x, double *y, double *fx, double *tolx, int *ir, double *c, int *ind, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    double a, fa, b, fb, cc, fc, d, e, tol1, xm;
    if (*ind < -1 || *ind == 0 || *ind > 4) {
        int bad = *ind;
        *ind = 0;
        stub_err(errbuf, errbuf_len, ifail, 2, 1002, "%d", bad);
        return;
    }
    if (*tolx <= 0.0) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 3, 1003, "%g", *tolx); return; }
    if (*ir < 0 || *ir > 2) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 3, 1004, "%d", *ir); return; }
    if (*ind == -1 || *ind == 1) {
        c[0] = 1; c[1] = *x; c[2] = *fx; c[3] = *y;
        *x = *y;
        *ind = 2;
        *ifail = 0;
        return;
    }
    a = c[1]; fa = c[2]; b = *x; fb = *fx;
    if (c[0] == 1) {
        if (fa * fb > 0.0) { *x = a; *ind = 0; stub_err(errbuf, errbuf_len, ifail, 1, 1001, "%g %g", fa, fb); return; }
        cc = a; fc = fa; d = e = b - a;
        c[9] = fmax(fabs(fa), fabs(fb));
        c[0] = 2;
    } else {
        cc = c[5]; fc = c[6]; d = c[7]; e = c[8];
    }
    if (fb != 0.0 && (fb > 0.0) == (fc > 0.0)) { cc = a; fc = fa; d = e = b - a; }
    if (fabs(fc) < fabs(fb)) { a = b; b = cc; cc = a; fa = fb; fb = fc; fc = fa; }
    tol1 = 2.0 * DBL_EPSILON * fabs(b) + 0.5 * *tolx;
    xm = 0.5 * (cc - b);
    if (fabs(xm) <= tol1 || fb == 0.0) {
        *x = b;
        *y = fb == 0.0 ? b : cc;
        *ind = 0;
        if (*ir && fabs(fb) > c[9]) stub_err(errbuf, errbuf_len, ifail, 4, 1005, NULL);
        else if (fb != 0.0 && fabs(cc - b) > *tolx) stub_err(errbuf, errbuf_len, ifail, 5, 1006, "%g", *tolx);
        else *ifail = 0;
        return;
    }
    *ind = 4;
    if (fabs(e) >= tol1 && fabs(fa) > fabs(fb)) {
        double s = fb / fa, p, q, r;
        if (a == cc) { p = 2.0 * xm * s; q = 1.0 - s; }
        else {
            q = fa / fc; r = fb / fc;
            p = s * (2.0 * xm * q * (q - r) - (b - a) * (r - 1.0));
            q = (q - 1.0) * (r - 1.0) * (s - 1.0);
        }
        if (p > 0.0) q = -q; else p = -p;
        if (2.0 * p < fmin(3.0 * xm * q - fabs(tol1 * q), fabs(e * q))) { e = d; d = p / q; *ind = 3; }
        else { d = xm; e = d; }
    } else { d = xm; e = d; }
    c[1] = b; c[2] = fb; c[5] = cc; c[6] = fc; c[7] = d; c[8] = e;
    *x = b + (fabs(d) > tol1 ? d : copysign(tol1, xm));
    *ifail = 0;
}

/* c05ax: a zero of f by continuation: from x0 (f0 = f(x0)) the problems f(x) = theta f0 are solved for
   theta falling from 1 to 0 in steps that double after a success and halve after a failure, each by
   secant steps from the last solution, the slope first from f(x0 + scal). An iterate is accepted when its
   step is within tol (1 + |x|) (ir 0), tol (ir 1) or tol |x| (ir 2) and its residual f(x) - theta f0 is
   within a tenth of (change of theta) f0 (a step kept small by a wild slope solves nothing). ind -1 starts
   asking for f(x), 1 starts with fx = f(x); exits with ind 2, 3, 4 ask for fx = f(x); ind 0 ends. c (13
   entries) keeps {stage, f0, theta, step, target, solution, slope, last x, last f, iterations, scal, x0,
   slope there}. */
void C05AXFT(double *x, double *fx, double *tol, int *ir, double *scal, double *c, int *ind, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    int st = (int)c[0];
    double g;
    if (*ind == -1 || *ind == 1) {
        if (*tol <= 0.0) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 1, 1011, "%g", *tol); return; }
        if (*ir < 0 || *ir > 2) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 1, 1012, "%d", *ir); return; }
        if (*x + *scal == *x) { *ind = 0; stub_err(errbuf, errbuf_len, ifail, 3, 1031, "%g", *scal); return; }
        memset(c, 0, 13 * sizeof *c);
        c[10] = *scal; c[11] = *x;
        *ifail = 0;
        if (*ind == -1) { c[0] = 1; *ind = 2; return; }
        st = 1;
    } else if (*ind < 2 || *ind > 4 || st < 1) {
        int bad = *ind;
        *ind = 0;
        stub_err(errbuf, errbuf_len, ifail, 2, st < 1 ? 1021 : 1022, "%d", bad);
        return;
    }
    *ifail = 0;
    if (st == 1) {                           /* f(x0) */
        c[1] = *fx; c[2] = 1.0; c[3] = 1.0; c[5] = c[7] = *x; c[8] = *fx;
        if (*fx == 0.0) { *ind = 0; return; }
        c[0] = 2; *x = c[11] + c[10]; *ind = 3;
        return;
    }
    if (st == 2) {                           /* f(x0 + scal): the first slope */
        c[6] = (*fx - c[1]) / c[10];
        if (c[6] == 0.0 || !isfinite(c[6])) { *x = c[11]; *ind = 0; stub_err(errbuf, errbuf_len, ifail, 3, 1032, NULL); return; }
        c[0] = 3;
        c[12] = c[6];
        goto next_problem;
    }
    g = *fx - c[4] * c[1];                   /* an iterate of the current problem */
    {
        double dx = fabs(*x - c[7]), lim = *ir == 0 ? *tol * (1.0 + fabs(*x)) : *ir == 1 ? *tol : *tol * fabs(*x);
        if (*x != c[7]) {
            double s = (*fx - c[8]) / (*x - c[7]);
            if (s != 0.0 && isfinite(s)) c[6] = s;
        }
        if ((dx <= lim && fabs(g) <= 0.1 * fabs((c[2] - c[4]) * c[1])) || g == 0.0) {
            c[2] = c[4]; c[5] = *x; c[12] = c[6];
            if (c[2] == 0.0) { *ind = 0; return; }
            c[3] = fmin(2.0 * c[3], c[2]);
            c[7] = *x; c[8] = *fx;
            goto next_problem;
        }
        c[7] = *x; c[8] = *fx;
        if (++c[9] <= 20 && isfinite(g)) { *x -= g / c[6]; *ind = 4; return; }
    }
    c[3] *= 0.5;                             /* this problem failed: a shorter step from the last solution */
    if (c[3] < 1e-6) {
        *x = c[5];
        *ind = 0;
        if (c[2] == 1.0) stub_err(errbuf, errbuf_len, ifail, 5, 1051, NULL);
        else if (c[4] == 0.0) stub_err(errbuf, errbuf_len, ifail, 6, 1061, NULL);
        else stub_err(errbuf, errbuf_len, ifail, 4, 1041, NULL);
        return;
    }
    c[7] = c[5]; c[8] = c[2] * c[1]; c[6] = c[12];
next_problem:
    c[4] = fmax(0.0, c[2] - c[3]);
    c[9] = 0;
    *x = c[7] - (c[8] - c[4] * c[1]) / c[6];
    *ind = 4;
}

/* c05aw: c05ax driven with f (scal sqrt(eps)(1 + |x|), ir 0), at most nfmax evaluations; |f(x)| <= eta
   is taken as a zero. */
void C05AWFT(double *x, double *eps, double *eta, void *f, void *fh, int *nfmax, int *iuser, double *ruser,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    double c[13], fx, scal = sqrt(DBL_EPSILON) * (1.0 + fabs(*x)), x0 = *x;
    int ind = 1, ir = 0, nf = 1, sub;
    char eb[200];
    if (*eps <= 0.0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%g", *eps); return; }
    if (*nfmax <= 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99998, "%d", *nfmax); return; }
    fx = ((c05_fh)fh)(f, x, iuser, ruser);
    for (;;) {
        if (fabs(fx) <= *eta) { *ifail = 0; return; }
        C05AXFT(x, &fx, eps, &ir, &scal, c, &ind, eb, &sub, sizeof eb);
        if (ind == 0) break;
        if (++nf > *nfmax) { *x = c[5]; stub_err(errbuf, errbuf_len, ifail, 4, 99997, NULL); return; }
        fx = ((c05_fh)fh)(f, x, iuser, ruser);
    }
    if (sub == 0) *ifail = 0;
    else if (sub == 3) { *x = x0; stub_err(errbuf, errbuf_len, ifail, 2, 99996, NULL); }
    else if (sub >= 4) stub_err(errbuf, errbuf_len, ifail, 3, 99995, NULL);
    else stub_err(errbuf, errbuf_len, ifail, 5, 99994, NULL);
}

/* c05qd/c05rd: cminpack's hybrd/hybrj run on a worker thread whose function calls become the exits
   (irevcm 1: a new iteration, x and fvec current; 2: fvec wanted at x; 3: fjac wanted at x); the handle
   lives in iwsav[0..1], a mark in iwsav[2]. The final fjac (Q), r, qtf and diag return at irevcm 0; a new
   start (irevcm 0) on a run still in progress stops that run first. */
typedef struct {
    pthread_t th; pthread_mutex_t mu; pthread_cond_t cv;
    int turn, req, n, jac, ml, mu_, mode, info, nfev, njev, abort;
    double xtol, epsfcn, factor, *x, *fv, *fj, *X, *F, *J, *R, *Q, *D, *wa;
} c05_rc;

enum { C05_MARK = 0x43303552 };

/* Hands the request to the caller and waits for its answer. */
static void c05_rc_ask(c05_rc *s, int req, const double *x, double *fv, double *fj)
{
    pthread_mutex_lock(&s->mu);
    s->req = req; s->x = (double *)x; s->fv = fv; s->fj = fj; s->turn = 1;
    pthread_cond_broadcast(&s->cv);
    while (s->turn == 1) pthread_cond_wait(&s->cv, &s->mu);
    pthread_mutex_unlock(&s->mu);
}

static int c05_rc_fcn(void *p, int n, const double *x, double *fvec, int iflag)
{
    c05_rc_ask(p, iflag == 0 ? 1 : 2, x, fvec, NULL);
    return ((c05_rc *)p)->abort ? -1 : 0;
}

static int c05_rc_jac(void *p, int n, const double *x, double *fvec, double *fjac, int ldfjac, int iflag)
{
    c05_rc_ask(p, iflag == 0 ? 1 : iflag == 1 ? 2 : 3, x, fvec, fjac);
    return ((c05_rc *)p)->abort ? -1 : 0;
}

/* Lets the worker (waiting in its last exit, mutex held here) finish, and frees the run. */
static void c05_rc_free(c05_rc *s, int *iwsav)
{
    s->turn = 0;
    pthread_cond_broadcast(&s->cv);
    pthread_mutex_unlock(&s->mu);
    pthread_join(s->th, NULL);
    pthread_cond_destroy(&s->cv);
    pthread_mutex_destroy(&s->mu);
    free(s->X);
    free(s);
    memset(iwsav, 0, 3 * sizeof *iwsav);
}

static void *c05_rc_run(void *p)
{
    c05_rc *s = p;
    int n = s->n, lr = n * (n + 1) / 2;
    if (s->jac) s->info = hybrj(c05_rc_jac, s, n, s->X, s->F, s->J, n, s->xtol, INT32_MAX, s->D, s->mode, s->factor, 1,
                                &s->nfev, &s->njev, s->R, lr, s->Q, s->wa, s->wa + n, s->wa + 2 * n, s->wa + 3 * n);
    else s->info = hybrd(c05_rc_fcn, s, n, s->X, s->F, s->xtol, INT32_MAX, s->ml, s->mu_, s->epsfcn, s->D, s->mode,
                         s->factor, 1, &s->nfev, s->J, n, s->R, lr, s->Q, s->wa, s->wa + n, s->wa + 2 * n, s->wa + 3 * n);
    c05_rc_ask(s, 0, s->X, s->F, s->J);
    return NULL;
}

/* One call of either routine: start at irevcm 0, otherwise hand the caller's fvec or fjac on. Returns
   -1 with the next request in irevcm, or cminpack's info at the end. */
static int c05_rc_step(int jac, int sorder, int *irevcm, int n, double *x, double *fvec, double *fjac, double xtol,
                        int ml, int mu, double epsfcn, int mode, double *diag, double factor, double *r, double *qtf,
                        int *iwsav)
{
    c05_rc *s;
    size_t nn = (size_t)n * n;
    if (*irevcm == 0) {
        if (iwsav[2] == C05_MARK) {
            memcpy(&s, iwsav, sizeof s);
            pthread_mutex_lock(&s->mu);
            s->abort = 1;
            while (s->req) {
                s->turn = 0;
                pthread_cond_broadcast(&s->cv);
                while (s->turn == 0) pthread_cond_wait(&s->cv, &s->mu);
            }
            c05_rc_free(s, iwsav);
        }
        s = calloc(1, sizeof *s);
        s->X = malloc((9 * (size_t)n + nn + (size_t)n * (n + 1) / 2) * sizeof(double));
        s->F = s->X + n; s->Q = s->F + n; s->D = s->Q + n; s->wa = s->D + n; s->J = s->wa + 4 * n; s->R = s->J + nn;
        memcpy(s->X, x, n * sizeof *x);
        memcpy(s->D, diag, n * sizeof *x);
        s->n = n; s->jac = jac; s->xtol = xtol; s->ml = ml; s->mu_ = mu; s->epsfcn = epsfcn; s->mode = mode;
        s->factor = factor;
        pthread_mutex_init(&s->mu, NULL);
        pthread_cond_init(&s->cv, NULL);
        memcpy(iwsav, &s, sizeof s);
        iwsav[2] = C05_MARK;
        pthread_mutex_lock(&s->mu);
        pthread_create(&s->th, NULL, c05_rc_run, s);
    } else {
        memcpy(&s, iwsav, sizeof s);
        pthread_mutex_lock(&s->mu);
        if (s->req == 2) memcpy(s->fv, fvec, n * sizeof *fvec);
        if (s->req == 3) {
            memcpy(s->fj, fjac, nn * sizeof *fjac);
            c05_order(sorder, n, s->fj);
        }
        s->turn = 0;
        pthread_cond_broadcast(&s->cv);
    }
    while (s->turn == 0) pthread_cond_wait(&s->cv, &s->mu);
    memcpy(x, s->x, n * sizeof *x);
    if (s->req == 1 || s->req == 0) memcpy(fvec, s->fv, n * sizeof *fvec);
    *irevcm = s->req;
    if (s->req) { pthread_mutex_unlock(&s->mu); return -1; }
    int info = s->info;
    memcpy(fjac, s->J, nn * sizeof *fjac);
    c05_order(sorder, n, fjac);
    memcpy(r, s->R, (size_t)n * (n + 1) / 2 * sizeof *r);
    memcpy(qtf, s->Q, n * sizeof *qtf);
    memcpy(diag, s->D, n * sizeof *diag);
    c05_rc_free(s, iwsav);
    return info;
}

/* Checks and the call of c05_rc_step common to c05qd (jac 0) and c05rd (jac 1); code as c05_info's and
   chk as c05_check's, bad the code for an invalid irevcm, top its largest value. */
static void c05_rc_call(int jac, int sorder, int *irevcm, int n, double *x, double *fvec, double *fjac, double xtol,
                        int ml, int mu, double epsfcn, int mode, double *diag, double factor, double *r, double *qtf,
                        int *iwsav, const int *code, const int *chk, int bad, char *eb, int64_t el, int *ifail)
{
    int top = jac ? 3 : 2;
    if (*irevcm < 0 || *irevcm > top || (*irevcm > 0 && iwsav[2] != C05_MARK)) {
        int v = *irevcm;
        *irevcm = 0;
        stub_err(eb, el, ifail, 2, bad, "%d", v);
        return;
    }
    if (*irevcm == 0) {
        if (!jac && n > 0 && ml < 0) { stub_err(eb, el, ifail, 16, 99999, "%d", ml); return; }
        if (!jac && n > 0 && mu < 0) { stub_err(eb, el, ifail, 17, 99998, "%d", mu); return; }
        if (c05_check(n, xtol, mode, diag, factor, 1, chk, eb, el, ifail)) return;
    }
    int info = c05_rc_step(jac, sorder, irevcm, n, x, fvec, fjac, xtol, ml, mu, epsfcn, mode, diag, factor, r, qtf,
                           iwsav);
    if (info < 0) { *ifail = 0; return; }
    c05_info(info, 1, 0, xtol, code, 6, eb, el, ifail);
}

void C05QDFT(int *sorder, int *irevcm, int *n, double *x, double *fvec, double *xtol, int *ml, int *mu, double *epsfcn,
             int *mode, double *diag, double *factor, double *fjac, double *r, double *qtf, int *iwsav, double *rwsav,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const int code[] = { 0, 99992, 99989, 0, 99988 }, chk[] = { 99997, 99995, 99994, 99990, 0 };
    c05_rc_call(0, *sorder, irevcm, *n, x, fvec, fjac, *xtol, *ml, *mu, *epsfcn, *mode, diag, *factor, r, qtf, iwsav,
                code, chk, 99991, errbuf, errbuf_len, ifail);
}

void C05RDFT(int *sorder, int *irevcm, int *n, double *x, double *fvec, double *fjac, double *xtol, int *mode,
             double *diag, double *factor, double *r, double *qtf, int *iwsav, double *rwsav, char *errbuf, int *ifail,
             int64_t errbuf_len)
{
    static const int code[] = { 0, 99994, 99991, 0, 99990 }, chk[] = { 99999, 99997, 99996, 99992, 0 };
    c05_rc_call(1, *sorder, irevcm, *n, x, fvec, fjac, *xtol, 0, 0, 0.0, *mode, diag, *factor, r, qtf, iwsav, code,
                chk, 99993, errbuf, errbuf_len, ifail);
}
