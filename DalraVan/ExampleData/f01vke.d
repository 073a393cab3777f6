Example data for F01VKE: A(i,j) = i + j/10 (complex: (i.j, i.j)), so every printed value names its place
4 'L' 'N'    : n, uplo, transr; then the packed array
(1.10,1.10) (2.10,2.10) (3.10,3.10) (4.10,4.10) (2.20,2.20)
(3.20,3.20) (4.20,4.20) (3.30,3.30) (4.30,4.30) (4.40,4.40)
