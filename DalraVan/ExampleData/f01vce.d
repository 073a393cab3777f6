Example data for F01VCE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
4 'L'    : n, uplo; then the packed lower triangle, one element a line
1.10
2.10
3.10
4.10
2.20
3.20
4.20
3.30
4.30
4.40
