g02gb example data: binomial errors, logistic link; groups x = 0 (2 and 4 of 10) and x = 1 (6 and 8 of 10)
'G' 'M' 'N' 'U' 4 1 0   : link, mean, offset, weight, n, m, iprint
0.0 2.0 10.0         : x, y, number of trials
0.0 4.0 10.0
1.0 6.0 10.0
1.0 8.0 10.0
1                    : isx
