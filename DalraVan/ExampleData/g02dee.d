g02de example data: y = 1 + 2x1 - x2 + e, e = (1,-1,-1,1,0,0); variable 3 (x1 + x2) is a linear combination
6 3 'U' 'M'          : n, number of variables, weight, mean
1.0 2.0 3.0 2.0      : x1, x2, x1 + x2, y
2.0 1.0 3.0 3.0
3.0 4.0 7.0 2.0
4.0 3.0 7.0 7.0
5.0 6.0 11.0 5.0
6.0 5.0 11.0 8.0
1                    : variables to add, one a line, 0 ends
2
3
0
