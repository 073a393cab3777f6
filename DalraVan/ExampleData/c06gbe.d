c06gb Example Program Data : n, then one value a line
4 : x(j) = j
0.0
1.0
2.0
3.0
6 : n = 2*3, mixed radix
0.34
1.21
0.53
-0.71
0.26
0.18
