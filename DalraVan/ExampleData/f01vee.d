Example data for F01VEE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
4 'U' 'N'    : n, uplo, transr; then A row by row
1.10 1.20 1.30 1.40
2.10 2.20 2.30 2.40
3.10 3.20 3.30 3.40
4.10 4.20 4.30 4.40
