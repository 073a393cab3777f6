g02by example data: y1 = 3x + u, y2 = -x + u + v with u, v orthogonal to 1 and x
5 3              : n, m
-5.0 -2.0  4.0   : y1, x, y2
-4.0 -1.0 -2.0
 0.0  0.0  0.0
 2.0  1.0  0.0
 7.0  2.0 -2.0
2 1              : ny, nx
-1 1 -1          : isz (< 0: y variable, > 0: conditioning variable)
