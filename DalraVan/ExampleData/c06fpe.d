c06fp Example Program Data : m n, then each sequence on one line
3 6 : m, n
1.0 0.0 0.0 0.0 0.0 0.0
0.0 1.0 2.0 3.0 4.0 5.0
0.3854 0.6772 0.1138 0.6751 0.6362 0.1424
