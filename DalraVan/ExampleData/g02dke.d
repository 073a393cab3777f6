g02dk example data: one-way layout, 3 groups of 3 (group means 2, 6, 10), mean and 3 indicators (rank 3)
9 3 'U' 'M'          : n, m, weight, mean
1.0 0.0 0.0  1.0     : group indicators, y
1.0 0.0 0.0  2.0
1.0 0.0 0.0  3.0
0.0 1.0 0.0  4.0
0.0 1.0 0.0  6.0
0.0 1.0 0.0  8.0
0.0 0.0 1.0  9.0
0.0 0.0 1.0 10.0
0.0 0.0 1.0 11.0
1 1 1 4              : isx, ip
0.0                  : constraint c (ip rows, iconst = 1 column): sum of group effects = 0
1.0
1.0
1.0
