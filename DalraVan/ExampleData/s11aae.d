s11aa Example Program Data: arctanh x, one x a line
0.0
0.6
-0.8
0.5
1.0  : out of range, ifail 1
