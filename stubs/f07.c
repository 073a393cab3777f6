/* Stand-in for the native library's F07 linear equation solvers (LU, Cholesky, band, triangular), handed on to LAPACKE. */
#include "stub.h"
#include <lapacke.h>

/* sorder 1 = column-major (the wrappers' transposed copies), 2 = row-major. */
#define LAY(s) (*(s) == 2 ? LAPACK_ROW_MAJOR : LAPACK_COL_MAJOR)
typedef lapack_complex_double zd;

/* Expert drivers: equilibration (equed, r, c or s), rcond, forward and backward error bounds;
   the pivot growth factor comes back in work[0] (real) or rwork[0] (complex). */
void F07ABFT(int *cv, int *sorder, char *fact, char *trans, int *n, int *nrhs, double *a, int *lda, double *af,
             int *ldaf, int *ipiv, char *equed, double *r, double *c, double *b, int *ldb, double *x, int *ldx,
             double *rcond, double *ferr, double *berr, double *work, int *iwork, int *info,
             int64_t fact_len, int64_t trans_len, int64_t equed_len)
{
    *info = LAPACKE_dgesvx_work(LAY(sorder), *fact, *trans, *n, *nrhs, a, *lda, af, *ldaf, ipiv, equed, r, c, b, *ldb,
                                x, *ldx, rcond, ferr, berr, work, iwork);
}

void F07APFT(int *cv, int *sorder, char *fact, char *trans, int *n, int *nrhs, zd *a, int *lda, zd *af, int *ldaf,
             int *ipiv, char *equed, double *r, double *c, zd *b, int *ldb, zd *x, int *ldx, double *rcond,
             double *ferr, double *berr, zd *work, double *rwork, int *info,
             int64_t fact_len, int64_t trans_len, int64_t equed_len)
{
    *info = LAPACKE_zgesvx_work(LAY(sorder), *fact, *trans, *n, *nrhs, a, *lda, af, *ldaf, ipiv, equed, r, c, b, *ldb,
                                x, *ldx, rcond, ferr, berr, work, rwork);
}

void F07ARFT(int *cv, int *sorder, int *m, int *n, zd *a, int *lda, int *ipiv, int *info)
{
    *info = LAPACKE_zgetrf_work(LAY(sorder), *m, *n, a, *lda, ipiv);
}

void F07ASFT(int *cv, int *sorder, char *trans, int *n, int *nrhs, zd *a, int *lda, int *ipiv, zd *b, int *ldb,
             int *info, int64_t trans_len)
{
    *info = LAPACKE_zgetrs_work(LAY(sorder), *trans, *n, *nrhs, a, *lda, ipiv, b, *ldb);
}

void F07FBFT(int *cv, int *sorder, char *fact, char *uplo, int *n, int *nrhs, double *a, int *lda, double *af,
             int *ldaf, char *equed, double *s, double *b, int *ldb, double *x, int *ldx, double *rcond, double *ferr,
             double *berr, double *work, int *iwork, int *info, int64_t fact_len, int64_t uplo_len, int64_t equed_len)
{
    *info = LAPACKE_dposvx_work(LAY(sorder), *fact, *uplo, *n, *nrhs, a, *lda, af, *ldaf, equed, s, b, *ldb, x, *ldx,
                                rcond, ferr, berr, work, iwork);
}

void F07FPFT(int *cv, int *sorder, char *fact, char *uplo, int *n, int *nrhs, zd *a, int *lda, zd *af, int *ldaf,
             char *equed, double *s, zd *b, int *ldb, zd *x, int *ldx, double *rcond, double *ferr, double *berr,
             zd *work, double *rwork, int *info, int64_t fact_len, int64_t uplo_len, int64_t equed_len)
{
    *info = LAPACKE_zposvx_work(LAY(sorder), *fact, *uplo, *n, *nrhs, a, *lda, af, *ldaf, equed, s, b, *ldb, x, *ldx,
                                rcond, ferr, berr, work, rwork);
}

/* Symmetric positive definite band matrix (kd super- or subdiagonals): Cholesky, then solve. */
void F07HDFT(int *cv, int *sorder, char *uplo, int *n, int *kd, double *ab, int *ldab, int *info, int64_t uplo_len)
{
    *info = LAPACKE_dpbtrf_work(LAY(sorder), *uplo, *n, *kd, ab, *ldab);
}

void F07HEFT(int *cv, int *sorder, char *uplo, int *n, int *kd, int *nrhs, double *ab, int *ldab, double *b, int *ldb,
             int *info, int64_t uplo_len)
{
    *info = LAPACKE_dpbtrs_work(LAY(sorder), *uplo, *n, *kd, *nrhs, ab, *ldab, b, *ldb);
}

/* Triangular: solve, error bounds of a computed solution, inverse. */
void F07TEFT(int *cv, int *sorder, char *uplo, char *trans, char *diag, int *n, int *nrhs, double *a, int *lda,
             double *b, int *ldb, int *info, int64_t uplo_len, int64_t trans_len, int64_t diag_len)
{
    *info = LAPACKE_dtrtrs_work(LAY(sorder), *uplo, *trans, *diag, *n, *nrhs, a, *lda, b, *ldb);
}

void F07THFT(int *cv, int *sorder, char *uplo, char *trans, char *diag, int *n, int *nrhs, double *a, int *lda,
             double *b, int *ldb, double *x, int *ldx, double *ferr, double *berr, double *work, int *iwork, int *info,
             int64_t uplo_len, int64_t trans_len, int64_t diag_len)
{
    *info = LAPACKE_dtrrfs_work(LAY(sorder), *uplo, *trans, *diag, *n, *nrhs, a, *lda, b, *ldb, x, *ldx, ferr, berr,
                                work, iwork);
}

void F07TJFT(int *cv, int *sorder, char *uplo, char *diag, int *n, double *a, int *lda, int *info, int64_t uplo_len,
             int64_t diag_len)
{
    *info = LAPACKE_dtrtri_work(LAY(sorder), *uplo, *diag, *n, a, *lda);
}
