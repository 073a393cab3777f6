e04pc Example Program Data
4 3                : m, n
1.0 0.0 0.0        : A, row by row
0.0 1.0 0.0
0.0 0.0 1.0
1.0 1.0 0.0
2.0 2.0 3.0 6.0    : b
0.0 0.0 0.0        : bl
2.0 10.0 2.5       : bu
