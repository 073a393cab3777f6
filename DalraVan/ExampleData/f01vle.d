Example data for F01VLE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
4 'L' 'T'    : n, uplo, transr; then the RFP array
3.30 4.30 1.10 4.40 2.10 2.20 3.10 3.20 4.10 4.20
