/* Stand-in for the native library's licence and implementation-details entry points (A00ACFT, A00ADF). */
#include "stub.h"

/* No licence key exists for this stand-in: the check always refuses. */
int A00ACFT(void)
{
    return 0;
}

int A00ADF(char *impl, char *prec, char *pcode, int *mkmaj, int *mkmin, char *hdware, char *opsys,
           char *fcomp, char *vend, int *licval, int64_t impl_len, int64_t prec_len, int64_t pcode_len,
           int64_t hdware_len, int64_t opsys_len, int64_t fcomp_len, int64_t vend_len)
{
    stub_fill(impl, impl_len, "Open-source stand-in (stubs/), GCC on Linux");
    stub_fill(prec, prec_len, "Double precision");
    stub_fill(pcode, pcode_len, "STUB-DTW6402DA");
    *mkmaj = 0;
    *mkmin = 1;
    stub_fill(hdware, hdware_len, "64-bit");
    stub_fill(opsys, opsys_len, "Linux");
    stub_fill(fcomp, fcomp_len, "gcc");
    stub_fill(vend, vend_len, "Stand-in for DTW6402DA built from stubs/, backed by GSL and LAPACKE");
    *licval = 0;
    return 0;
}
