/* Shared declarations for the stand-in of the native library DTW6402DA (built as libDTW6402DA.so). */
#ifndef STUB_H
#define STUB_H
#include <stdint.h>
#include <stddef.h>

/* PrintManager.MessageLogger: prints one line. */
typedef void (*print_rec_t)(const char *rec);
/* PrintManager.PRINT_RECH64: the helper, called with the user's logger first, then the line and its length. */
typedef void (*print_rech_t)(print_rec_t print_rec, const char *rec, int64_t rec_len);

/* Prints one line through the wrapper's PrintManager delegates. */
void stub_print(print_rec_t print_rec, print_rech_t print_rech, const char *line);

/* Sets *ifail to ival and writes into errbuf the tokens the wrappers parse:
   "ERR <code> <number of values> <values...>", the values formatted by fmt (NULL: none). */
void stub_err(char *errbuf, int64_t errbuf_len, int *ifail, int ival, int code, const char *fmt, ...);

/* Copies a C string into a fixed-width byte buffer, space filled (no terminator). */
void stub_fill(char *buf, int64_t len, const char *s);

/* Reads a fixed-width byte buffer of length len as a C string without trailing blanks (caller frees). */
char *stub_str(const char *buf, int64_t len);

#endif
