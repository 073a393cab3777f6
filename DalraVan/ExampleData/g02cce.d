g02cc example data: y = 2 + 3x + e, e = (1,-1,-1,0,1,1,-1) orthogonal to 1 and x; case 4 (0, 99) is missing
1.0  6.0
2.0  7.0
3.0 10.0
0.0 99.0
4.0 14.0
5.0 18.0
6.0 21.0
7.0 22.0
