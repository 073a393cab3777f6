g02bt example data
'M' 3 3 3        : mean, m, number of observations, print every 3rd
1.0  1.0  2.0  5.0   : weight, x
2.0  2.0  4.0  3.0
1.0  4.0  0.0  1.0
