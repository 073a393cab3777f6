Example data for F01VDE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
3 'U'    : n, uplo; then the packed upper triangle, one element a line
(1.10,1.10)
(1.20,1.20)
(2.20,2.20)
(1.30,1.30)
(2.30,2.30)
(3.30,3.30)
