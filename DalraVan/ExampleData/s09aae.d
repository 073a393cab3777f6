s09aa Example Program Data: arcsin x, one x a line
0.0
0.5
1.0
-0.7071067811865476  : -sqrt(2)/2
1.5  : out of range, ifail 1
