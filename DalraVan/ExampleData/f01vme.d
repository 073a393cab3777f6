Example data for F01VME: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
3 'U' 'N'    : n, uplo, transr; then the RFP array
(1.20,1.20) (2.20,2.20) (1.10,-1.10) (1.30,1.30) (2.30,2.30) (3.30,3.30)
