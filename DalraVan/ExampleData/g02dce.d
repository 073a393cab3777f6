g02dc example data: y = 1 + 2x + e, e = (1,-2,0,2,-1); the case (6, 14) is added, then deleted
5 1 'U' 'M'          : n, m, weight, mean
1.0  4.0             : x, y
2.0  3.0
3.0  7.0
4.0 11.0
5.0 10.0
1 2                  : isx, ip
'A'                  : add
6.0 14.0
'D'                  : delete
6.0 14.0
'S'                  : stop
