s10ac Example Program Data: cosh x, one x a line
0.0
0.6931471805599453  : ln 2
-1.0986122886681098  : -ln 3
1.0
-1000.0  : too large, ifail 1
