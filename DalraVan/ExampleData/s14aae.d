s14aa Example Program Data: Gamma(x), one x a line
1.0
5.0
0.5
1.5
-1.5
200.0  : too large, ifail 1
-200.5  : too large and negative, ifail 2
0.0  : too close to zero, ifail 3
-3.0  : negative integer, ifail 4
