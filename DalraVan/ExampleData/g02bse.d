g02bs example data: x (9 cases, 3 variables); missing: variable 1 = 0.99 (case 5), 2 = 9.0 (case 6), 3 = 0.0 (case 9)
 1.0   2.0  9.0
 2.0   1.0  8.0
 3.0   4.0  7.0
 4.0   3.0  6.0
 0.99  6.0  5.0
 6.0   9.0  4.0
 7.0   8.0  3.0
 8.0   7.0  2.0
 9.0   5.0  0.0
