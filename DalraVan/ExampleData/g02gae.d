g02ga example data: normal errors, log link; groups x = 0 (y 1, 2, 3) and x = 1 (y 7, 8, 9)
'L' 'M' 'N' 'U' 6 1 0.0 0   : link, mean, offset, weight, n, m, scale, iprint
0.0 1.0              : x, y
0.0 2.0
0.0 3.0
1.0 7.0
1.0 8.0
1.0 9.0
1                    : isx
