s13aa Example Program Data: E1(x), one x a line
0.5
1.0
2.0
-0.5
0.0  : infinite, ifail 1
-800.0  : overflow, ifail 2
