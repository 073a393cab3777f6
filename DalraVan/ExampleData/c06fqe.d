c06fq Example Program Data : m n, then each Hermitian sequence on one line
3 6 : m, n
2.449490 0.0 0.0 0.0 0.0 0.0
0.0 1.0 0.0 0.0 0.0 0.0
0.3854 0.6772 0.1138 0.6751 0.6362 0.1424
