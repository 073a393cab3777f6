/* Stand-in for the native library's Airy functions of complex argument (S17DGFT, S17DHFT), backed by Arb. */
#include "stub.h"
#include <float.h>
#include <math.h>
#include <string.h>
#include <acb_hypgeom.h>

/* Beyond S17D_R1 the results lose precision (ifail 3, still returned); beyond S17D_R2 nothing is computed (ifail 4). */
#define S17D_R1 pow(DBL_EPSILON, -1.0 / 3.0)
#define S17D_R2 pow(0.5 / DBL_EPSILON, 2.0 / 3.0)

/* deriv 'A', 'D', 'B', 'E': Ai(z), Ai'(z), Bi(z), Bi'(z); scal 'S' multiplies Ai, Ai' by exp(Re w) and Bi, Bi' by
   exp(-|Re w|), w = (2/3) z^(3/2). *under is set when the value underflows (it is returned as zero).
   Arb's working precision is raised until both parts are known to double accuracy. */
static void airy_c(const char *deriv, const double *z, const char *scal, double *res, int *under, int dh,
                  char *errbuf, int *ifail, int64_t errbuf_len)
{
    static const char *fs = "ADBE";
    const char *p = strchr(fs, *deriv);
    double az = hypot(z[0], z[1]), rew = 0.0;
    *ifail = 0; *under = 0; res[0] = res[1] = 0.0;
    if (!*deriv || !p) { char c[2] = { *deriv, 0 }; stub_err(errbuf, errbuf_len, ifail, 1, 1010, "%s", c); return; }
    if (*scal != 'U' && *scal != 'S') { char c[2] = { *scal, 0 }; stub_err(errbuf, errbuf_len, ifail, 1, 1011, "%s", c); return; }
    int k = (int)(p - fs), d = k % 2;
    if (az > S17D_R2) { stub_err(errbuf, errbuf_len, ifail, 4, 1310 + d, "%.15g %.15g", az, S17D_R2); return; }
    acb_t zz, w, f[4];
    arb_t t;
    acb_init(zz); acb_init(w); arb_init(t);
    for (int i = 0; i < 4; i++) acb_init(f[i]);
    for (slong prec = 80; prec <= 2560; prec *= 2) {
        acb_set_d_d(zz, z[0], z[1]);
        acb_hypgeom_airy(f[0], f[1], f[2], f[3], zz, prec);
        acb_sqrt(w, zz, prec); acb_mul(w, w, zz, prec); acb_mul_ui(w, w, 2, prec); acb_div_ui(w, w, 3, prec);
        rew = arf_get_d(arb_midref(acb_realref(w)), ARF_RND_NEAR);
        if (*scal == 'S') {
            arb_set(t, acb_realref(w));
            if (k >= 2) { arb_abs(t, t); arb_neg(t, t); }
            arb_exp(t, t, prec); acb_mul_arb(f[k], f[k], t, prec);
        }
        int ok = 1;
        for (int j = 0; j < 2; j++) {
            arb_srcptr v = j ? acb_imagref(f[k]) : acb_realref(f[k]);
            res[j] = arf_get_d(arb_midref(v), ARF_RND_NEAR);
            ok &= arb_rel_accuracy_bits(v) >= 53 || (arb_contains_zero(v) && mag_cmp_2exp_si(arb_radref(v), -1074) < 0);
        }
        if (ok) break;
    }
    *under = !acb_is_zero(f[k]) && arf_cmpabs_2exp_si(arb_midref(acb_realref(f[k])), -1022) < 0
             && arf_cmpabs_2exp_si(arb_midref(acb_imagref(f[k])), -1022) < 0;
    acb_clear(zz); acb_clear(w); arb_clear(t);
    for (int i = 0; i < 4; i++) acb_clear(f[i]);
    if (!isfinite(res[0]) || !isfinite(res[1])) {
        res[0] = res[1] = 0.0;
        if (dh) stub_err(errbuf, errbuf_len, ifail, 2, 1110, "%.15g", rew); else stub_err(errbuf, errbuf_len, ifail, 2, 1110 + d, NULL);
        return;
    }
    if (*under) res[0] = res[1] = 0.0;
    if (az > S17D_R1) stub_err(errbuf, errbuf_len, ifail, 3, 1210, "%.15g %.15g", az, S17D_R1);
}

void S17DGFT(char *deriv, double *z, char *scal, double *ai, int *nz, char *errbuf, int *ifail,
             int64_t deriv_len, int64_t scal_len, int64_t errbuf_len)
{
    airy_c(deriv, z, scal, ai, nz, 0, errbuf, ifail, errbuf_len);
}

void S17DHFT(char *deriv, double *z, char *scal, double *bi, char *errbuf, int *ifail,
             int64_t deriv_len, int64_t scal_len, int64_t errbuf_len)
{
    int under;
    airy_c(deriv, z, scal, bi, &under, 1, errbuf, ifail, errbuf_len);
}
