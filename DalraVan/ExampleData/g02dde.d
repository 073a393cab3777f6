g02dd example data: y = 1 + 2x1 - x2 + e, e = (1,-1,-1,1,0,0); the 4th column (x1 + x2) is a linear combination
6 4 'U'              : n, number of columns, weight
1.0 1.0 2.0 3.0 2.0  : 1, x1, x2, x1 + x2, y
1.0 2.0 1.0 3.0 3.0
1.0 3.0 4.0 7.0 2.0
1.0 4.0 3.0 7.0 7.0
1.0 5.0 6.0 11.0 5.0
1.0 6.0 5.0 11.0 8.0
