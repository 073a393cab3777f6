Example data for F01VGE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
5 'L' 'T'    : n, uplo, transr; then the RFP array
1.10 4.40 5.40 2.10 2.20 5.50 3.10 3.20 3.30 4.10 4.20 4.30 5.10 5.20 5.30
