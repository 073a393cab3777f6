s11ab Example Program Data: arcsinh x, one x a line
0.0
0.75
-1.3333333333333333
1.0
