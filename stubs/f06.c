/* Stand-in for the native library's F06 basic linear algebra routines, handed on to CBLAS and LAPACKE. */
#include "stub.h"
#include <cblas.h>
#include <lapacke.h>
#include <math.h>
#include <ctype.h>

/* sorder: 1 = column-major (the wrappers' transposed copies), 2 = row-major. */
static CBLAS_LAYOUT layout(const int *sorder) { return *sorder == 2 ? CblasRowMajor : CblasColMajor; }
static int lapack_layout(const int *sorder) { return *sorder == 2 ? LAPACK_ROW_MAJOR : LAPACK_COL_MAJOR; }

/* Returns the CBLAS transpose code of c, or -1 when c is not N, T or C. */
static int trans_of(char c)
{
    c = (char)toupper((unsigned char)c);
    return c == 'N' ? CblasNoTrans : c == 'T' ? CblasTrans : c == 'C' ? CblasConjTrans : -1;
}

/* sqrt(a^2 + b^2) without needless overflow. */
double F06BNFT(double *a, double *b)
{
    return hypot(*a, *b);
}

/* x := con, element by element with stride incx. */
void F06DBFT(int *n, int *con, int *x, int *incx)
{
    for (int i = 0; i < *n; i++)
        x[(long)i * *incx] = *con;
}

/* Dot product x'y. */
double F06EAFT(int *cv, int *n, double *x, int *incx, double *y, int *incy)
{
    return *n > 0 ? cblas_ddot(*n, x, *incx, y, *incy) : 0.0;
}

/* y := x. */
void F06EFFT(int *cv, int *n, double *x, int *incx, double *y, int *incy)
{
    if (*n > 0) cblas_dcopy(*n, x, *incx, y, *incy);
}

/* Euclidean norm of x. */
double F06EJFT(int *cv, int *n, double *x, int *incx)
{
    return *n > 0 ? cblas_dnrm2(*n, x, *incx) : 0.0;
}

/* y := alpha*x. */
void F06FDFT(int *n, double *alpha, double *x, int *incx, double *y, int *incy)
{
    if (*n <= 0) return;
    cblas_dcopy(*n, x, *incx, y, *incy);
    cblas_dscal(*n, *alpha, y, *incy);
}

/* Euclidean norm of the complex vector x. */
double F06JJFT(int *cv, int *n, double *x, int *incx)
{
    return *n > 0 ? cblas_dznrm2(*n, x, *incx) : 0.0;
}

/* y := alpha*op(A)*x + beta*y. Invalid options leave y unchanged (there is no error channel). */
void F06PAFT(int *cv, int *sorder, char *trans, int *m, int *n, double *alpha, double *a, int *lda,
             double *x, int *incx, double *beta, double *y, int *incy, char *routine_name,
             int64_t trans_len, int64_t routine_name_len)
{
    int t = trans_of(*trans);
    if (t < 0 || *m < 0 || *n < 0) return;
    cblas_dgemv(layout(sorder), (CBLAS_TRANSPOSE)t, *m, *n, *alpha, a, *lda, x, *incx, *beta, y, *incy);
}

/* x := op(A)*x with A triangular. */
void F06PJFT(int *cv, int *sorder, char *uplo, char *trans, char *diag, int *n, double *a, int *lda,
             double *x, int *incx, char *routine_name, int64_t uplo_len, int64_t trans_len,
             int64_t diag_len, int64_t routine_name_len)
{
    char u = (char)toupper((unsigned char)*uplo), d = (char)toupper((unsigned char)*diag);
    int t = trans_of(*trans);
    if (t < 0 || (u != 'U' && u != 'L') || (d != 'U' && d != 'N') || *n <= 0 || *incx == 0) return;
    cblas_dtrmv(layout(sorder), u == 'U' ? CblasUpper : CblasLower, (CBLAS_TRANSPOSE)t,
                d == 'U' ? CblasUnit : CblasNonUnit, *n, a, *lda, x, *incx);
}

/* B := A, all of it ('G'), or its upper ('U') or lower ('L') trapezium. */
void F06QFFT(int *sorder, char *matrix, int *m, int *n, double *a, int *lda, double *b, int *ldb, int64_t matrix_len)
{
    if (*m <= 0 || *n <= 0) return;
    LAPACKE_dlacpy_work(lapack_layout(sorder), (char)toupper((unsigned char)*matrix), *m, *n, a, *lda, b, *ldb);
}

/* A := con off the diagonal and diag on it, over all of A ('G') or its upper ('U') or lower ('L') part. */
void F06QHFT(int *sorder, char *matrix, int *m, int *n, double *con, double *diag, double *a, int *lda, int64_t matrix_len)
{
    if (*m <= 0 || *n <= 0) return;
    LAPACKE_dlaset_work(lapack_layout(sorder), (char)toupper((unsigned char)*matrix), *m, *n, *con, *diag, a, *lda);
}

/* C := alpha*op(A)*op(B) + beta*C. */
void F06YAFT(int *cv, int *sorder, char *transa, char *transb, int *m, int *n, int *k, double *alpha,
             double *a, int *lda, double *b, int *ldb, double *beta, double *c, int *ldc, char *srname,
             int64_t transa_len, int64_t transb_len, int64_t srname_len)
{
    int ta = trans_of(*transa), tb = trans_of(*transb);
    if (ta < 0 || tb < 0 || *m <= 0 || *n <= 0 || *k < 0) return;
    cblas_dgemm(layout(sorder), (CBLAS_TRANSPOSE)ta, (CBLAS_TRANSPOSE)tb, *m, *n, *k, *alpha, a, *lda,
                b, *ldb, *beta, c, *ldc);
}

/* B := alpha*op(A)*B (side 'L') or alpha*B*op(A) (side 'R') with A triangular. */
void F06YJFT(int *cv, int *sorder, char *side, char *uplo, char *transa, char *diag, int *m, int *n,
             double *alpha, double *a, int *lda, double *b, int *ldb, char *routine_name,
             int64_t side_len, int64_t uplo_len, int64_t transa_len, int64_t diag_len, int64_t routine_name_len)
{
    char s = (char)toupper((unsigned char)*side), u = (char)toupper((unsigned char)*uplo);
    char d = (char)toupper((unsigned char)*diag);
    int t = trans_of(*transa);
    if (t < 0 || (s != 'L' && s != 'R') || (u != 'U' && u != 'L') || (d != 'U' && d != 'N') || *m <= 0 || *n <= 0)
        return;
    cblas_dtrmm(layout(sorder), s == 'L' ? CblasLeft : CblasRight, u == 'U' ? CblasUpper : CblasLower,
                (CBLAS_TRANSPOSE)t, d == 'U' ? CblasUnit : CblasNonUnit, *m, *n, *alpha, a, *lda, b, *ldb);
}
