g02bwe example data
'M' 'W' 3 3      : mean, weight, m, n
1.0 2.0 1.0      : weights
1.0  2.0  5.0    : x, one case a line
2.0  4.0  3.0
4.0  0.0  1.0
