Example data for F01VHE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
4 'U' 'C'    : n, uplo, transr; then the RFP array
(1.30,-1.30) (1.40,-1.40) (2.30,-2.30) (2.40,-2.40) (3.30,-3.30)
(3.40,-3.40) (1.10,1.10) (4.40,-4.40) (1.20,1.20) (2.20,2.20)
