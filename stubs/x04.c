/* Stand-in for the native library's X04 matrix printers (X04CAFT, X04CBFT, X04CCFT, X04CEFT, X04DAFT, X04DBFT), printing through print_rec. */
#include "stub.h"
#include <ctype.h>
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define LINE 8192

/* What to print and how: shape ('G' full, 'U'/'L' triangle, packed or not), diagonal ('N' as stored,
   'U' unit, 'B' left blank), element width (1 real, 2 complex) and complex layout ('B' bracketed
   (re,im), 'D' re im side by side, 'A' real part above imaginary part), edit descriptor; band
   storage (kl sub- and ku superdiagonals, column j of the band in column j of a). */
typedef struct {
    int sorder, m, n, lda, w, packed;
    char shape, diag, use, conv;
    int width, prec;
    const double *a;
    int band, kl, ku;
} mat_t;

static char up(char c) { return (char)toupper((unsigned char)c); }

/* Element (i,j) as w doubles; sorder 1 = column-major (the wrappers' transposed copies), 2 = row-major. */
static const double *elem(const mat_t *t, int i, int j)
{
    long k;
    if (t->packed) {
        char u = t->shape;
        if (t->sorder == 2) { int s = i; i = j; j = s; u = u == 'U' ? 'L' : 'U'; }
        k = u == 'U' ? i + (long)j * (j + 1) / 2 : i + (long)j * (2 * t->n - j - 1) / 2;
    } else if (t->band)
        k = t->sorder == 2 ? (long)(t->ku + i - j) * t->lda + j : t->ku + i - j + (long)j * t->lda;
    else
        k = t->sorder == 2 ? (long)i * t->lda + j : i + (long)j * t->lda;
    return t->a + k * t->w;
}

static int shown(const mat_t *t, int i, int j)
{
    if (t->shape == 'U' && i > j) return 0;
    if (t->shape == 'L' && i < j) return 0;
    if (t->band && (i - j > t->kl || j - i > t->ku)) return 0;
    return !(i == j && t->diag == 'B' && t->shape != 'G');
}

/* Reads the first edit descriptor (Fw.d, Ew.d, ESw.d, Dw.d, Gw.d; a 1P scale is ignored) in form.
   Returns 1 for a blank or '*' form (format chosen from the values), 0 when read, -1 when invalid. */
static int parse_form(const char *form, int64_t len, mat_t *t)
{
    char *s = stub_str(form ? form : "", form ? len : 0);
    int r = -1;
    if (strspn(s, " *") == strlen(s)) r = 1;
    for (char *p = s; r < 0 && *p; p++) {
        char c = up(*p), *q = p + 1;
        if (!strchr("FEDG", c) || (p > s && isalpha((unsigned char)p[-1]) && up(p[-1]) != 'P')) continue;
        if (c == 'E' && (up(*q) == 'S' || up(*q) == 'N')) q++;
        if (!isdigit((unsigned char)*q)) continue;
        t->width = (int)strtol(q, &q, 10);
        t->prec = *q == '.' ? (int)strtol(q + 1, NULL, 10) : 0;
        t->conv = c == 'F' ? 'f' : c == 'G' ? 'g' : 'e';
        r = t->width > 0 ? 0 : -1;
    }
    free(s);
    return r;
}

/* Fixed point when the printed values lie in [1e-3, 1e5) (or are zero), else exponent form. */
static void auto_form(mat_t *t)
{
    double big = 0, small = HUGE_VAL;
    for (int j = 0; j < t->n; j++)
        for (int i = 0; i < t->m; i++)
            if (shown(t, i, j))
                for (int p = 0; p < t->w; p++) {
                    double v = fabs(elem(t, i, j)[p]);
                    if (v > big) big = v;
                    if (v > 0 && v < small) small = v;
                }
    if (big < 1e5 && (small >= 1e-3 || big == 0)) { t->conv = 'f'; t->width = 10; t->prec = 4; }
    else { t->conv = 'e'; t->width = 12; t->prec = 4; }
}

static int num(char *buf, const mat_t *t, double v)
{
    char f[8] = {'%', '*', '.', '*', t->conv, 0};
    return sprintf(buf, f, t->width, t->prec, v);
}

/* Text of element (i,j); part 0 is the whole element (or the real part in layout 'A'), 1 the imaginary part. */
static void cell(char *buf, const mat_t *t, int i, int j, int part)
{
    double one[2] = {1.0, 0.0};
    const double *v = t->shape != 'G' && i == j && t->diag == 'U' ? one : elem(t, i, j);
    if (!shown(t, i, j)) { buf[0] = 0; return; }
    if (t->w == 1) { num(buf, t, v[0]); return; }
    if (t->use == 'A') { num(buf, t, v[part]); return; }
    int k = 0;
    if (t->use == 'B') buf[k++] = '(';
    k += num(buf + k, t, v[0]);
    buf[k++] = t->use == 'B' ? ',' : ' ';
    k += num(buf + k, t, v[1]);
    if (t->use == 'B') buf[k++] = ')';
    buf[k] = 0;
}

/* Label text: integers 1, 2, ... ('N' or 'I'), user labels ('C') or none (' '). */
static void label(char *buf, char kind, const char *labs, int64_t llen, int i)
{
    if (kind == 'C') {
        char *s = stub_str(labs + i * llen, llen), *p = s;
        while (*p == ' ') p++;
        snprintf(buf, 64, "%s", p);
        free(s);
    } else if (kind == 'N' || kind == 'I')
        sprintf(buf, "%d", i + 1);
    else
        buf[0] = 0;
}

static void emit(print_rec_t pr, print_rech_t prh, char *line)
{
    int k = (int)strlen(line);
    while (k > 0 && line[k - 1] == ' ') line[--k] = 0;
    stub_print(pr, prh, line);
}

/* Checks the layout and prints the title, then the matrix in blocks of as many columns as fit in
   ncols (after indent and the row labels). Returns 0, or -1 when not even one column fits. */
static int print_mat(print_rec_t pr, print_rech_t prh, mat_t *t, const char *title, int64_t title_len,
                     char labrow, const char *rlabs, int64_t rlen, char labcol, const char *clabs, int64_t clen,
                     int ncols, int indent)
{
    char buf[256], line[LINE];
    int rw = 0, cw = 0, parts = t->w == 2 && t->use == 'A' ? 2 : 1;
    for (int i = 0; i < t->m; i++) { label(buf, labrow, rlabs, rlen, i); if ((int)strlen(buf) > rw) rw = (int)strlen(buf); }
    for (int j = 0; j < t->n; j++) {
        label(buf, labcol, clabs, clen, j);
        if ((int)strlen(buf) > cw) cw = (int)strlen(buf);
        for (int i = 0; i < t->m; i++)
            for (int p = 0; p < parts; p++) { cell(buf, t, i, j, p); if ((int)strlen(buf) > cw) cw = (int)strlen(buf); }
    }
    cw++;                                            /* one blank between columns */
    if (indent < 0) indent = 0;
    int per = (ncols - indent - rw) / cw;
    if (per < 1) { if (t->m > 0 && t->n > 0) return -1; per = 1; }
    if ((long)indent + rw + (long)per * cw >= LINE) per = (LINE - 1 - indent - rw) / cw;
    char *ttl = stub_str(title ? title : "", title ? title_len : 0);
    if (*ttl) stub_print(pr, prh, ttl);
    free(ttl);
    for (int j0 = 0; j0 < t->n; j0 += per) {
        int j1 = j0 + per < t->n ? j0 + per : t->n, k;
        if (j0 > 0) stub_print(pr, prh, "");
        if (labcol != ' ') {
            k = sprintf(line, "%*s%*s", indent, "", rw, "");
            for (int j = j0; j < j1; j++) { label(buf, labcol, clabs, clen, j); k += sprintf(line + k, "%*s", cw, buf); }
            emit(pr, prh, line);
        }
        for (int i = 0; i < t->m; i++) {
            if ((t->shape == 'U' && i > j1 - 1) || (t->shape == 'L' && i < j0)) continue;
            for (int p = 0; p < parts; p++) {
                label(buf, p ? ' ' : labrow, rlabs, rlen, i);
                k = sprintf(line, "%*s%*s", indent, "", rw, buf);
                for (int j = j0; j < j1; j++) { cell(buf, t, i, j, p); k += sprintf(line + k, "%*s", cw, buf); }
                emit(pr, prh, line);
            }
        }
    }
    return 0;
}

/* Shape and diagonal checks shared by X04CA, X04CB and X04DB. Returns nonzero after setting the error. */
static int check_shape(mat_t *t, char *matrix, char *diag, char *errbuf, int64_t errbuf_len, int *ifail)
{
    t->shape = up(*matrix);
    t->diag = up(*diag);
    if (t->shape == 'R') t->shape = 'G';
    if (!strchr("GUL", t->shape) || !t->shape) {
        stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%c", *matrix);
        return 1;
    }
    if (t->shape != 'G' && t->diag != 'U' && t->diag != 'N') {
        stub_err(errbuf, errbuf_len, ifail, 2, 99997, "%c %c", *matrix, *diag);
        return 1;
    }
    if (t->sorder != 2 && t->m > t->lda) {
        stub_err(errbuf, errbuf_len, ifail, 3, 99998, "%d %d", t->m, t->lda);
        return 1;
    }
    return 0;
}

/* A format string as one token for the error message. */
static void form_token(char *out, const char *form, int64_t len)
{
    int k = 0;
    for (int64_t i = 0; form && i < len && k < 60; i++)
        if (isalnum((unsigned char)form[i]) || strchr(".+-", form[i])) out[k++] = form[i];
    if (!k) out[k++] = '?';
    out[k] = 0;
}

/* Prints in a format chosen from the values, rows and columns labelled 1, 2, ...; with matrix given,
   checks the shape first. */
static void print_easy(print_rec_t pr, print_rech_t prh, mat_t *t, char *matrix, char *diag, char *title,
                       int64_t title_len, char *errbuf, int64_t errbuf_len, int *ifail)
{
    if (matrix && check_shape(t, matrix, diag, errbuf, errbuf_len, ifail)) return;
    auto_form(t);
    print_mat(pr, prh, t, title, title_len, 'I', NULL, 0, 'I', NULL, 0, 80, 0);
    *ifail = 0;
}

void X04CAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *matrix, char *diag, int *m, int *n,
             double *a, int *lda, char *title, int *nout, char *errbuf, int *ifail,
             int64_t matrix_len, int64_t diag_len, int64_t title_len, int64_t errbuf_len)
{
    mat_t t = {*sorder, *m, *n, *lda, 1, 0};
    t.a = a;
    print_easy(print_rec, print_rech, &t, matrix, diag, title, title_len, errbuf, errbuf_len, ifail);
}

/* Complex general or triangular matrix in a format chosen from its values, (re,im) bracketed. */
void X04DAFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *matrix, char *diag, int *m, int *n,
             double *a, int *lda, char *title, int *nout, char *errbuf, int *ifail,
             int64_t matrix_len, int64_t diag_len, int64_t title_len, int64_t errbuf_len)
{
    mat_t t = {*sorder, *m, *n, *lda, 2, 0};
    t.a = a;
    t.use = 'B';
    print_easy(print_rec, print_rech, &t, matrix, diag, title, title_len, errbuf, errbuf_len, ifail);
}

/* Real m by n band matrix with kl sub- and ku superdiagonals; places outside the band are left blank. */
void X04CEFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, int *m, int *n, int *kl, int *ku, double *a,
             int *lda, char *title, char *errbuf, int *ifail, int64_t title_len, int64_t errbuf_len)
{
    mat_t t = {*sorder, *m, *n, *lda, 1, 0};
    t.a = a;
    t.shape = 'G';
    t.diag = 'N';
    t.band = 1; t.kl = *kl; t.ku = *ku;
    if (*kl < 0) { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%d", *kl); return; }
    if (*ku < 0) { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%d", *ku); return; }
    if (*sorder != 2 && *lda < *kl + *ku + 1) { stub_err(errbuf, errbuf_len, ifail, 3, 99997, "%d %d %d", *lda, *kl, *ku); return; }
    print_easy(print_rec, print_rech, &t, NULL, NULL, title, title_len, errbuf, errbuf_len, ifail);
}

/* Checks of the format, labels and line width shared by X04CB and X04DB; codes[] are the ifail
   values for (format, labels, width). */
static void print_checked(print_rec_t pr, print_rech_t prh, mat_t *t, char *form, int64_t form_len, char *title,
                          int64_t title_len, char *labrow, char *rlabs, int64_t rlen, char *labcol, char *clabs,
                          int64_t clen, int ncols, int indent, const int codes[3], char *errbuf, int64_t errbuf_len,
                          int *ifail)
{
    char lr = up(*labrow), lc = up(*labcol), tok[64];
    int f = parse_form(form, form_len, t);
    if (f < 0) {
        form_token(tok, form, form_len);
        stub_err(errbuf, errbuf_len, ifail, codes[0], 99994, "%s", tok);
        return;
    }
    if (!strchr(" NIC", lr) || !strchr(" NIC", lc) || !lr || !lc) {
        stub_err(errbuf, errbuf_len, ifail, codes[1], 99996, "%c %c", *labrow, *labcol);
        return;
    }
    if (f == 1) auto_form(t);
    if (print_mat(pr, prh, t, title, title_len, lr, rlabs, rlen, lc, clabs, clen, ncols, indent) < 0) {
        stub_err(errbuf, errbuf_len, ifail, codes[2], codes[2] == 7 ? 99993 : 99992, "%d %d", ncols, indent);
        return;
    }
    *ifail = 0;
}

void X04CBFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *matrix, char *diag, int *m, int *n,
             double *a, int *lda, char *form, char *title, char *labrow, char *rlabs, char *labcol, char *clabs,
             int *ncols, int *indent, int *nout, char *errbuf, int *ifail,
             int64_t matrix_len, int64_t diag_len, int64_t form_len, int64_t title_len, int64_t labrow_len,
             int64_t rlabs_len, int64_t labcol_len, int64_t clabs_len, int64_t errbuf_len)
{
    static const int codes[3] = {5, 6, 7};
    mat_t t = {*sorder, *m, *n, *lda, 1, 0};
    t.a = a;
    if (check_shape(&t, matrix, diag, errbuf, errbuf_len, ifail)) return;
    print_checked(print_rec, print_rech, &t, form, form_len, title, title_len, labrow, rlabs, rlabs_len, labcol,
                  clabs, clabs_len, *ncols, *indent, codes, errbuf, errbuf_len, ifail);
}

void X04DBFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *matrix, char *diag, int *m, int *n,
             double *a, int *lda, char *usefrm, char *form, char *title, char *labrow, char *rlabs, char *labcol,
             char *clabs, int *ncols, int *indent, int *nout, char *errbuf, int *ifail,
             int64_t matrix_len, int64_t diag_len, int64_t usefrm_len, int64_t form_len, int64_t title_len,
             int64_t labrow_len, int64_t rlabs_len, int64_t labcol_len, int64_t clabs_len, int64_t errbuf_len)
{
    static const int codes[3] = {5, 7, 8};
    mat_t t = {*sorder, *m, *n, *lda, 2, 0};
    t.a = a;
    t.use = up(*usefrm);
    if (check_shape(&t, matrix, diag, errbuf, errbuf_len, ifail)) return;
    if (!strchr("ABD", t.use) || !t.use) {
        stub_err(errbuf, errbuf_len, ifail, 4, 99995, "%c", *usefrm);
        return;
    }
    print_checked(print_rec, print_rech, &t, form, form_len, title, title_len, labrow, rlabs, rlabs_len, labcol,
                  clabs, clabs_len, *ncols, *indent, codes, errbuf, errbuf_len, ifail);
}

/* Packed triangle, printed in its place in the n by n matrix; diag 'U' leaves the diagonal out. */
void X04CCFT(int *sorder, print_rec_t print_rec, print_rech_t print_rech, char *uplo, char *diag, int *n, double *a,
             char *title, char *errbuf, int *ifail, int64_t uplo_len, int64_t diag_len, int64_t title_len,
             int64_t errbuf_len)
{
    mat_t t = {*sorder, *n, *n, *n, 1, 1};
    t.a = a;
    t.shape = up(*uplo);
    t.diag = up(*diag) == 'U' ? 'B' : 'N';
    if (t.shape != 'U' && t.shape != 'L') { stub_err(errbuf, errbuf_len, ifail, 1, 99999, "%c", *uplo); return; }
    if (up(*diag) != 'U' && up(*diag) != 'N') { stub_err(errbuf, errbuf_len, ifail, 2, 99998, "%c", *diag); return; }
    print_easy(print_rec, print_rech, &t, NULL, NULL, title, title_len, errbuf, errbuf_len, ifail);
}
