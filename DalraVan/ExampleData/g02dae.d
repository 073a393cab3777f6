g02da example data: y = 1 + 2x1 - x2 + e, e = (-2,1,0,3,1,-2) weighted-orthogonal to 1, x1, x2 (case 4 has weight 0)
6 2 'W' 'M'          : n, m, weight, mean
1.0 2.0 -1.0 1.0     : x1, x2, y, weight
2.0 1.0  5.0 2.0
3.0 4.0  3.0 1.0
4.0 3.0  9.0 0.0
5.0 6.0  6.0 2.0
6.0 5.0  6.0 1.0
1 1                  : isx
