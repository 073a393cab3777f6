Example data for F01VJE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
5 'U' 'N'    : n, uplo, transr; then the packed array
1.10 1.20 2.20 1.30 2.30 3.30 1.40 2.40 3.40 4.40 1.50 2.50 3.50 4.50 5.50
