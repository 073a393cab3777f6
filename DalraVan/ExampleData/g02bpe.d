g02bpe example data: x (9 cases, 3 variables); case 5 has variable 1 = 0.99 and case 9 variable 3 = 0.0 (missing)
 1.0   2.0  9.0
 2.0   1.0  8.0
 3.0   4.0  7.0
 4.0   3.0  6.0
 0.99  6.0  5.0
 6.0   5.0  4.0
 7.0   8.0  3.0
 8.0   7.0  2.0
 9.0   9.0  0.0
