s10aa Example Program Data: tanh x, one x a line
0.0
0.6931471805599453  : ln 2
-1.0986122886681098  : -ln 3
20.0
