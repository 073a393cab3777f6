g02bl example data: x (5 cases, 4 variables); case 3 has the missing value 0.0 for variable 4
 2.0  3.0  9.0  1.0
 4.0  1.0  9.0  2.0
 1.0  2.0  9.0  0.0
 3.0  5.0  9.0  4.0
 5.0  4.0  9.0  3.0
