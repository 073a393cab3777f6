s14ac Example Program Data: psi(x) - ln x, one x a line
0.25
0.5
1.0
2.0
3.0
100.0
0.0  : x <= 0, ifail 1
