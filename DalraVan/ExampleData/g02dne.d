g02dn example data: one-way layout, 3 groups of 3 (group means 2, 6, 10), mean and 3 indicators (rank 3)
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
3                    : number of functions
1.0 1.0  0.0 0.0     : mean of group 1
0.0 1.0 -1.0 0.0     : group 1 - group 2
1.0 0.0  0.0 0.0     : the mean alone (not estimable)
