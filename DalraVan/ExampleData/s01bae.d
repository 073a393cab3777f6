s01ba Example Program Data: ln(1+x), one x a line
0.0
1.0
1.718281828459045
-0.5
1.0e-10
-1.0  : out of range, ifail 1
