g02bm example data: x (5 cases, 4 variables); missing: variable 1 = -1.0, 2 = 0.0, 4 = 0.0
 2.0  3.0  9.0  1.0
-1.0  1.0  9.0  2.0
 1.0  0.0  9.0  5.0
 3.0  5.0  9.0  0.0
 5.0  4.0  9.0  3.0
