/* Stand-in for the native library's F08WP generalized complex eigensolver, handed on to LAPACKE_zggevx. */
#include "stub.h"
#include <lapacke.h>

/* Eigenvalues alpha/beta of the pencil (A, B), optionally left/right eigenvectors, with balancing
   (ilo, ihi, lscale, rscale, abnrm, bbnrm) and reciprocal condition numbers (rconde, rcondv).
   lwork = -1 is a workspace query: work[0] returns the optimal size. sorder 1 = column-major
   (the wrapper's transposed copies), 2 = row-major. */
void F08WPFT(int *cv, int *sorder, char *balanc, char *jobvl, char *jobvr, char *sense, int *n,
             lapack_complex_double *a, int *lda, lapack_complex_double *b, int *ldb,
             lapack_complex_double *alpha, lapack_complex_double *beta, lapack_complex_double *vl, int *ldvl,
             lapack_complex_double *vr, int *ldvr, int *ilo, int *ihi, double *lscale, double *rscale,
             double *abnrm, double *bbnrm, double *rconde, double *rcondv, lapack_complex_double *work,
             int *lwork, double *rwork, int *iwork, int *bwork, int *info,
             int64_t balanc_len, int64_t jobvl_len, int64_t jobvr_len, int64_t sense_len)
{
    *info = LAPACKE_zggevx_work(*sorder == 2 ? LAPACK_ROW_MAJOR : LAPACK_COL_MAJOR, *balanc, *jobvl, *jobvr, *sense,
                                *n, a, *lda, b, *ldb, alpha, beta, vl, *ldvl, vr, *ldvr, ilo, ihi, lscale, rscale,
                                abnrm, bbnrm, rconde, rcondv, work, *lwork, rwork, iwork, bwork);
}
