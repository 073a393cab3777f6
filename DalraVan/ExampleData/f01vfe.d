Example data for F01VFE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
3 'L' 'C'    : n, uplo, transr; then A row by row
(1.10,1.10) (1.20,1.20) (1.30,1.30)
(2.10,2.10) (2.20,2.20) (2.30,2.30)
(3.10,3.10) (3.20,3.20) (3.30,3.30)
