/* Shared helpers for the stand-in of the native library DTW6402DA: messages, error buffers, strings. */
#include "stub.h"
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void stub_print(print_rec_t print_rec, print_rech_t print_rech, const char *line)
{
    if (print_rech)
        print_rech(print_rec, line, (int64_t)strlen(line));
    else if (print_rec)
        print_rec(line);
}

void stub_err(char *errbuf, int64_t errbuf_len, int *ifail, int ival, int code, const char *fmt, ...)
{
    char vals[512] = "";
    int n = 0;
    if (fmt) {
        va_list ap;
        va_start(ap, fmt);
        vsnprintf(vals, sizeof vals, fmt, ap);
        va_end(ap);
        for (char *p = vals; *p; ) {
            while (*p == ' ') p++;
            if (!*p) break;
            n++;
            while (*p && *p != ' ') p++;
        }
    }
    *ifail = ival;
    if (errbuf && errbuf_len > 0) {
        char out[640];
        int k = snprintf(out, sizeof out, "ERR %d %d %s", code, n, vals);
        if (k > errbuf_len - 1) k = (int)errbuf_len - 1;
        memcpy(errbuf, out, (size_t)k);
        memset(errbuf + k, 0, (size_t)(errbuf_len - k));
    }
}

void stub_fill(char *buf, int64_t len, const char *s)
{
    int64_t n = (int64_t)strlen(s);
    if (n > len) n = len;
    memcpy(buf, s, (size_t)n);
    memset(buf + n, ' ', (size_t)(len - n));
}

char *stub_str(const char *buf, int64_t len)
{
    char *s = malloc((size_t)len + 1);
    memcpy(s, buf, (size_t)len);
    s[len] = '\0';
    while (len > 0 && (s[len - 1] == ' ' || s[len - 1] == '\0')) s[--len] = '\0';
    return s;
}
