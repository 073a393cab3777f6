e04nf Example Program Data
4 2                                      : n, nclin
-2.0 -4.0 -12.0 -16.0                    : cvec
1.0  1.0  1.0  1.0                       : A, row by row
1.0  0.0  0.0 -1.0
0.5 -10.0 -10.0 -10.0 -1.0e25 -10.0      : bl (variables, then constraints)
10.0 10.0 10.0 10.0   6.0  1.0e25        : bu
0.0  0.0  0.0  0.0                       : initial x
2.0  0.0  0.0  0.0                       : H, row by row
0.0  2.0  0.0  0.0
0.0  0.0  4.0  0.0
0.0  0.0  0.0  4.0
