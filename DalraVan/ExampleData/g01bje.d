g01bj Example Program Data: n p k, one case a line
4 0.5 2      : 11/16, 5/16, 6/16
10 0.1 0     : 0.9^10 for P(X <= 0) and P(X = 0)
20 0.3 6
50 0.05 3
