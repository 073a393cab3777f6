g01bk Example Program Data: rlamda k, one case a line
1.0 0        : exp(-1), 1 - exp(-1), exp(-1)
0.75 3
10.0 8
