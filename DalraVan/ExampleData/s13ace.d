s13ac Example Program Data: Ci(x), one x a line
0.2
1.0
2.0
5.0
0.0  : out of range, ifail 1
-1.0  : out of range, ifail 1
