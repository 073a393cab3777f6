g02bx example data
'W' 3 3          : weight, n, m
1.0  2.0  5.0  1.0   : x, then the weight
2.0  4.0  3.0  2.0
4.0  0.0  1.0  1.0
