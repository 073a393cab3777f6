g02bne example data: x (9 cases, 3 variables); variable 3 has a tie
 1.0  2.0  9.0
 2.0  1.0  8.0
 3.0  4.0  7.0
 4.0  3.0  6.0
 5.0  6.0  5.0
 6.0  5.0  4.0
 7.0  8.0  3.0
 8.0  7.0  2.0
 9.0  9.0  2.0
