c06eb Example Program Data : n, then the Hermitian sequence one value a line
8 : z(1) = 2 sqrt(2), Im z(2) = 2 sqrt(2): x(j) = 2 cos(2 pi j/8) + 2 sin(2 pi 2j/8)
0.0
2.8284271247461903
0.0
0.0
0.0
0.0
2.8284271247461903
0.0
