s14ab Example Program Data: ln Gamma(x), one x a line
1.0
2.0
5.0
0.5
10.0
0.0  : x <= 0, ifail 1
1.0e306  : too large, ifail 2
