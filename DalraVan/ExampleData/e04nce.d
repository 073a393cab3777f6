e04nc Example Program Data
4 3 2                              : rows of A, n, nclin
1.0  0.0  0.0                      : A, row by row
0.0  1.0  0.0
0.0  0.0  1.0
1.0  1.0  1.0
1.0  2.0  3.0  6.0                 : b
1.0  1.0  1.0                      : C, the linear constraints
1.0 -1.0  0.0
0.5 -10.0 -10.0 -1.0e25 -5.0       : bl (variables, then constraints)
10.0 10.0 10.0   3.0  1.0e25       : bu
1.0  1.0  1.0                      : initial x
