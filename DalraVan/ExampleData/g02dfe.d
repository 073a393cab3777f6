g02df example data: 2^3 factorial, y = 10 + 2x1 - x2 + 0.5x3 + x1x2 + 0.5x2x3
8 3 'U' 'M'          : n, m, weight, mean
-1.0 -1.0 -1.0 10.0  : x1, x2, x3, y
 1.0 -1.0 -1.0 12.0
-1.0  1.0 -1.0  5.0
 1.0  1.0 -1.0 11.0
-1.0 -1.0  1.0 10.0
 1.0 -1.0  1.0 12.0
-1.0  1.0  1.0  7.0
 1.0  1.0  1.0 13.0
3                    : parameters to drop (1 is the mean), one a line, 0 ends
2
0
