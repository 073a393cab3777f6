/* Stand-in for the native library's F08 least squares, QR, eigenvalue and SVD routines, handed on to LAPACKE. */
#include "stub.h"
#include <lapacke.h>

/* sorder 1 = column-major (the wrappers' transposed copies), 2 = row-major. lwork = -1 is a
   workspace query: work[0] returns the optimal size. */
#define LAY(s) (*(s) == 2 ? LAPACK_ROW_MAJOR : LAPACK_COL_MAJOR)
typedef lapack_complex_double zd;

/* Least squares by QR or LQ (real, complex); Q or Q' from a QR factorisation applied to C. */
void F08AAFT(int *cv, int *sorder, char *trans, int *m, int *n, int *nrhs, double *a, int *lda, double *b, int *ldb,
             double *work, int *lwork, int *info, int64_t trans_len)
{
    *info = LAPACKE_dgels_work(LAY(sorder), *trans, *m, *n, *nrhs, a, *lda, b, *ldb, work, *lwork);
}

void F08AGFT(int *cv, int *sorder, char *side, char *trans, int *m, int *n, int *k, double *a, int *lda, double *tau,
             double *c, int *ldc, double *work, int *lwork, int *info, int64_t side_len, int64_t trans_len)
{
    *info = LAPACKE_dormqr_work(LAY(sorder), *side, *trans, *m, *n, *k, a, *lda, tau, c, *ldc, work, *lwork);
}

void F08ANFT(int *cv, int *sorder, char *trans, int *m, int *n, int *nrhs, zd *a, int *lda, zd *b, int *ldb, zd *work,
             int *lwork, int *info, int64_t trans_len)
{
    *info = LAPACKE_zgels_work(LAY(sorder), *trans, *m, *n, *nrhs, a, *lda, b, *ldb, work, *lwork);
}

/* QR with column pivoting: the level 2 form (work 3n, no query) and the level 3 form. */
void F08BEFT(int *cv, int *sorder, int *m, int *n, double *a, int *lda, int *jpvt, double *tau, double *work, int *info)
{
    *info = LAPACKE_dgeqpf_work(LAY(sorder), *m, *n, a, *lda, jpvt, tau, work);
}

void F08BFFT(int *cv, int *sorder, int *m, int *n, double *a, int *lda, int *jpvt, double *tau, double *work,
             int *lwork, int *info)
{
    *info = LAPACKE_dgeqp3_work(LAY(sorder), *m, *n, a, *lda, jpvt, tau, work, *lwork);
}

/* Symmetric eigenproblems: all eigenvalues (and vectors), or those selected by value or index. */
void F08FAFT(int *cv, int *sorder, char *jobz, char *uplo, int *n, double *a, int *lda, double *w, double *work,
             int *lwork, int *info, int64_t jobz_len, int64_t uplo_len)
{
    *info = LAPACKE_dsyev_work(LAY(sorder), *jobz, *uplo, *n, a, *lda, w, work, *lwork);
}

void F08FBFT(int *cv, int *sorder, char *jobz, char *range, char *uplo, int *n, double *a, int *lda, double *vl,
             double *vu, int *il, int *iu, double *abstol, int *m, double *w, double *z, int *ldz, double *work,
             int *lwork, int *iwork, int *jfail, int *info, int64_t jobz_len, int64_t range_len, int64_t uplo_len)
{
    *info = LAPACKE_dsyevx_work(LAY(sorder), *jobz, *range, *uplo, *n, a, *lda, *vl, *vu, *il, *iu, *abstol, m, w, z,
                                *ldz, work, *lwork, iwork, jfail);
}

/* Reciprocal condition numbers of eigenvectors or singular vectors from the values d. */
void F08FLFT(int *cv, char *job, int *m, int *n, double *d, double *sep, int *info, int64_t job_len)
{
    *info = LAPACKE_ddisna_work(*job, *m, *n, d, sep);
}

void F08FPFT(int *cv, int *sorder, char *jobz, char *range, char *uplo, int *n, zd *a, int *lda, double *vl,
             double *vu, int *il, int *iu, double *abstol, int *m, double *w, zd *z, int *ldz, zd *work, int *lwork,
             double *rwork, int *iwork, int *jfail, int *info, int64_t jobz_len, int64_t range_len, int64_t uplo_len)
{
    *info = LAPACKE_zheevx_work(LAY(sorder), *jobz, *range, *uplo, *n, a, *lda, *vl, *vu, *il, *iu, *abstol, m, w, z,
                                *ldz, work, *lwork, rwork, iwork, jfail);
}

/* Singular value decomposition (real, complex). */
void F08KBFT(int *cv, int *sorder, char *jobu, char *jobvt, int *m, int *n, double *a, int *lda, double *s, double *u,
             int *ldu, double *vt, int *ldvt, double *work, int *lwork, int *info, int64_t jobu_len, int64_t jobvt_len)
{
    *info = LAPACKE_dgesvd_work(LAY(sorder), *jobu, *jobvt, *m, *n, a, *lda, s, u, *ldu, vt, *ldvt, work, *lwork);
}

void F08KPFT(int *cv, int *sorder, char *jobu, char *jobvt, int *m, int *n, zd *a, int *lda, double *s, zd *u,
             int *ldu, zd *vt, int *ldvt, zd *work, int *lwork, double *rwork, int *info, int64_t jobu_len,
             int64_t jobvt_len)
{
    *info = LAPACKE_zgesvd_work(LAY(sorder), *jobu, *jobvt, *m, *n, a, *lda, s, u, *ldu, vt, *ldvt, work, *lwork,
                                rwork);
}

/* Nonsymmetric eigenproblems with balancing and condition numbers (real, complex; real pencil). */
void F08NBFT(int *cv, int *sorder, char *balanc, char *jobvl, char *jobvr, char *sense, int *n, double *a, int *lda,
             double *wr, double *wi, double *vl, int *ldvl, double *vr, int *ldvr, int *ilo, int *ihi, double *scale,
             double *abnrm, double *rconde, double *rcondv, double *work, int *lwork, int *iwork, int *info,
             int64_t balanc_len, int64_t jobvl_len, int64_t jobvr_len, int64_t sense_len)
{
    *info = LAPACKE_dgeevx_work(LAY(sorder), *balanc, *jobvl, *jobvr, *sense, *n, a, *lda, wr, wi, vl, *ldvl, vr, *ldvr,
                                ilo, ihi, scale, abnrm, rconde, rcondv, work, *lwork, iwork);
}

void F08NPFT(int *cv, int *sorder, char *balanc, char *jobvl, char *jobvr, char *sense, int *n, zd *a, int *lda,
             zd *w, zd *vl, int *ldvl, zd *vr, int *ldvr, int *ilo, int *ihi, double *scale, double *abnrm,
             double *rconde, double *rcondv, zd *work, int *lwork, double *rwork, int *info,
             int64_t balanc_len, int64_t jobvl_len, int64_t jobvr_len, int64_t sense_len)
{
    *info = LAPACKE_zgeevx_work(LAY(sorder), *balanc, *jobvl, *jobvr, *sense, *n, a, *lda, w, vl, *ldvl, vr, *ldvr,
                                ilo, ihi, scale, abnrm, rconde, rcondv, work, *lwork, rwork);
}

void F08WBFT(int *cv, int *sorder, char *balanc, char *jobvl, char *jobvr, char *sense, int *n, double *a, int *lda,
             double *b, int *ldb, double *alphar, double *alphai, double *beta, double *vl, int *ldvl, double *vr,
             int *ldvr, int *ilo, int *ihi, double *lscale, double *rscale, double *abnrm, double *bbnrm,
             double *rconde, double *rcondv, double *work, int *lwork, int *iwork, int *bwork, int *info,
             int64_t balanc_len, int64_t jobvl_len, int64_t jobvr_len, int64_t sense_len)
{
    *info = LAPACKE_dggevx_work(LAY(sorder), *balanc, *jobvl, *jobvr, *sense, *n, a, *lda, b, *ldb, alphar, alphai,
                                beta, vl, *ldvl, vr, *ldvr, ilo, ihi, lscale, rscale, abnrm, bbnrm, rconde, rcondv,
                                work, *lwork, iwork, bwork);
}

/* Eigenvalues alpha/beta of the pencil (A, B), optionally left/right eigenvectors, with balancing
   (ilo, ihi, lscale, rscale, abnrm, bbnrm) and reciprocal condition numbers (rconde, rcondv). */
void F08WPFT(int *cv, int *sorder, char *balanc, char *jobvl, char *jobvr, char *sense, int *n,
             lapack_complex_double *a, int *lda, lapack_complex_double *b, int *ldb,
             lapack_complex_double *alpha, lapack_complex_double *beta, lapack_complex_double *vl, int *ldvl,
             lapack_complex_double *vr, int *ldvr, int *ilo, int *ihi, double *lscale, double *rscale,
             double *abnrm, double *bbnrm, double *rconde, double *rcondv, lapack_complex_double *work,
             int *lwork, double *rwork, int *iwork, int *bwork, int *info,
             int64_t balanc_len, int64_t jobvl_len, int64_t jobvr_len, int64_t sense_len)
{
    *info = LAPACKE_zggevx_work(LAY(sorder), *balanc, *jobvl, *jobvr, *sense,
                                *n, a, *lda, b, *ldb, alpha, beta, vl, *ldvl, vr, *ldvr, ilo, ihi, lscale, rscale,
                                abnrm, bbnrm, rconde, rcondv, work, *lwork, rwork, iwork, bwork);
}
