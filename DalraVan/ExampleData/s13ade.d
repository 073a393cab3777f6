s13ad Example Program Data: Si(x), one x a line
0.0
0.5
1.0
-1.0
3.0
