/* Stand-in for the native library's GARCH variants: G13FC..G13FH (fit and forecast) and G05PE..G05PG (simulation), on the GARCH code of stubs/g13.c. */
#include "stub.h"
#include <ctype.h>
#include <math.h>

/* stubs/g13.c: type 1 (|e| + gamma e)^2, type 2 GJR (a_i + gamma [e < 0]) e^2, type 3 exponential GARCH */
int garch_fit(int type, const double *yt, const double *x, int ldx, int N, int P, int Q, int NR, int mn, int isym, int td,
              double *theta, double *se, double *sc, double *covr, int ldcovr, double *hp, int hpfix, double *et, double *ht,
              double *lgf, int lsq, int maxit, double tol);
void garch_fcast(int type, int *num, int *nt, int *ip, int *iq, const double *theta, double gamma, double *fht, const double *ht,
                 const double *et, char *errbuf, int *ifail, int64_t errbuf_len);
void garch_sim(int type, char dc, int N, int P, int Q, const double *theta, double g, int df, double *ht, double *et, int fcall,
               double *r, int *state);

#define ERR(iv, code, ...) do { stub_err(errbuf, errbuf_len, ifail, iv, code, __VA_ARGS__); return; } while (0)
#define ERR0(iv, code) do { stub_err(errbuf, errbuf_len, ifail, iv, code, NULL); return; } while (0)

/* Checks and fit shared by G13FC (type 1), G13FE (type 2) and G13FG (type 3); iemode 1 asks for the work length (1).
   theta = a0, a_1..a_q, (type 3: g_1..g_q,) b_1..b_p, gamma (types 1, 2), df when dist = 'T', b0 when mn, the regression
   coefficients. hpfix: hp as given, else the mean square residual; lsq: least squares start for the mean equation. */
static void fit_variant(int type, int iemode, const char *dist, const double *yt, const double *x, int ldx, int N, int P, int Q, int NR,
                        int mn, int npar, double *theta, double *se, double *sc, double *covr, int ldcovr, double *hp, double *et,
                        double *ht, double *lgf, int hpfix, int lsq, int maxit, double tol, double *work, int lwork,
                        char *errbuf, int *ifail, int64_t errbuf_len)
{
    if (iemode == 1) { work[0] = 1; *ifail = 0; return; }
    char dc = (char)toupper((unsigned char)dist[0]);
    int td = dc == 'T', np = 1 + (type == 3 ? 2 * Q : Q) + P + (type != 3) + td + mn + NR;
    *lgf = 0;
    if (NR < 0) ERR(1, 99999, "%d", NR);
    if (mn != 0 && mn != 1) ERR(1, 99998, "%d", mn);
    if (P < 0) ERR(1, 99997, "%d", P);
    if (Q < 1) ERR(1, 99996, "%d", Q);
    if (dc != 'N' && dc != 'T') ERR(1, 99995, "%c", isalnum((unsigned char)dc) ? dc : '?');
    if (ldx < N) ERR(1, 99994, "%d", ldx);
    if (maxit < 0) ERR(1, 99993, "%d", maxit);
    if ((P > Q ? P : Q) > N) ERR(1, 99992, "%d", N);
    if (N < NR + mn) ERR(1, 88888, "%d", N);
    if (npar != np) ERR(1, 99990, "%d", npar);
    if (np >= 20) ERR(1, 99989, "%d", np);
    if (ldcovr < np) ERR(1, 99988, "%d", ldcovr);
    if (lwork < 1) ERR(2, 99987, "%d", lwork);
    int fail = garch_fit(type, yt, x, ldx, N, P, Q, NR, mn, type != 3, td, theta, se, sc, covr, ldcovr, hp, hpfix, et, ht, lgf, lsq,
                         maxit > 0 ? maxit : 1000, tol);
    if (fail == 3) ERR0(3, 99986);
    if (fail == 7) ERR0(7, 99983);
    if (fail == 4) ERR0(4, 99991);
    if (fail == 5) ERR0(5, 99985);
    if (fail == 6) ERR0(6, 99984);
    *ifail = 0;
}

/* copts[0]: hp estimated from the residuals (else hp as given); copts[1]: the mean equation starts from least squares. */
#define FIT_ARGS int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *iemode, const char *dist, const double *yt, \
    const double *x, int *ldx, int *num, int *ip, int *iq, int *nreg, int *mn, int *npar, double *theta, double *se, double *sc, \
    double *covr, int *ldcovr, double *hp, double *et, double *ht, double *lgf
#define FIT_PASS(type, hpfix, lsq) fit_variant(type, *iemode, dist, yt, x, *ldx, *num, *ip, *iq, *nreg, *mn, *npar, theta, se, sc, \
    covr, *ldcovr, hp, et, ht, lgf, hpfix, lsq, *maxit, *tol, work, *lwork, errbuf, ifail, errbuf_len)

void G13FCFT(FIT_ARGS, const int *copts, int *maxit, double *tol, double *work, int *lwork, char *errbuf, int *ifail,
             int64_t dist_len, int64_t errbuf_len)
{
    FIT_PASS(1, !copts[0], copts[1]);
}

void G13FEFT(FIT_ARGS, const int *copts, int *maxit, double *tol, double *work, int *lwork, char *errbuf, int *ifail,
             int64_t dist_len, int64_t errbuf_len)
{
    FIT_PASS(2, !copts[0], copts[1]);
}

/* Exponential GARCH: copts, the least squares start of the regression; hp returns ln of the pre-sample variance. */
void G13FGFT(FIT_ARGS, int *copts, int *maxit, double *tol, double *work, int *lwork, char *errbuf, int *ifail,
             int64_t dist_len, int64_t errbuf_len)
{
    double h = 1;
    double *keep = hp;
    hp = &h;
    FIT_PASS(3, 0, *copts);
    if (*iemode != 1 && *ifail != 1) *keep = log(h);
}

void G13FDFT(int *num, int *nt, int *ip, int *iq, const double *theta, double *gamma, double *fht, const double *ht, const double *et,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    garch_fcast(1, num, nt, ip, iq, theta, *gamma, fht, ht, et, errbuf, ifail, errbuf_len);
}

void G13FFFT(int *num, int *nt, int *ip, int *iq, const double *theta, double *gamma, double *fht, const double *ht, const double *et,
             char *errbuf, int *ifail, int64_t errbuf_len)
{
    garch_fcast(2, num, nt, ip, iq, theta, *gamma, fht, ht, et, errbuf, ifail, errbuf_len);
}

void G13FHFT(int *num, int *nt, int *ip, int *iq, const double *theta, double *fht, const double *ht, const double *et, char *errbuf,
             int *ifail, int64_t errbuf_len)
{
    garch_fcast(3, num, nt, ip, iq, theta, 0, fht, ht, et, errbuf, ifail, errbuf_len);
}

/* Simulations; the argument checks each wrapper parses (codes: the G05PD ones for G05PE). */
#define SIM_ARGS const char *dist, int *num, int *ip, int *iq, const double *theta
#define SIM_TAIL double *ht, double *et, int *fcall, double *r, int *lr, int *state, int *lstate, char *errbuf, int *ifail, \
    int64_t dist_len, int64_t errbuf_len
#define SIM_BASE char dc = (char)toupper((unsigned char)dist[0]); int P = *ip, Q = *iq, need = 2 + P + Q; \
    if (dc != 'N' && dc != 'T') ERR(1, 1, "%c", isalnum((unsigned char)dc) ? dc : '?'); \
    if (*num < 0) ERR(2, 2, "%d", *num); \
    if (P < 0) ERR(3, 3, "%d", P); \
    if (Q < 1) ERR(4, 4, "%d", Q)
#define SIM_REST(c_df, c_lr, c_r) do { if (dc == 'T' && *df < 3) ERR(c_df, c_df, "%d", *df); \
    if (*lr < need) ERR(c_lr, c_lr, "%d %d", *lr, need); \
    if (!*fcall && ((int)r[0] != P || (int)r[1] != Q)) ERR(c_r, c_r, "%d %d %d %d", (int)r[0], P, (int)r[1], Q); } while (0)

void G05PEFT(SIM_ARGS, double *gamma, int *df, SIM_TAIL)
{
    double s = 0;
    SIM_BASE;
    for (int i = 0; i <= P + Q; i++) { if (theta[i] < 0) ERR(5, 5, "%d %g", i + 1, theta[i]); if (i) s += theta[i]; }
    if (s >= 1.0) ERR(51, 51, "%g", s);
    SIM_REST(7, 12, 11);
    garch_sim(1, dc, *num, P, Q, theta, *gamma, *df, ht, et, *fcall, r, state);
    *ifail = 0;
}

void G05PFFT(SIM_ARGS, double *gamma, int *df, SIM_TAIL)
{
    double s = 0;
    SIM_BASE;
    for (int i = 1; i <= Q; i++) if (theta[i] + *gamma < 0) ERR(5, 5, "%d %g %g", i + 1, theta[i], *gamma);
    for (int i = 0; i <= P + Q; i++) { if (theta[i] < 0) ERR(51, 51, "%d %g", i + 1, theta[i]); if (i) s += theta[i]; }
    if (s >= 1.0) ERR(52, 52, "%g", s);
    SIM_REST(7, 12, 11);
    garch_sim(2, dc, *num, P, Q, theta, *gamma, *df, ht, et, *fcall, r, state);
    *ifail = 0;
}

/* theta = a0, a_1..a_q, g_1..g_q, b_1..b_p */
void G05PGFT(SIM_ARGS, int *df, SIM_TAIL)
{
    SIM_BASE;
    SIM_REST(6, 11, 10);
    garch_sim(3, dc, *num, P, Q, theta, 0, *df, ht, et, *fcall, r, state);
    *ifail = 0;
}
