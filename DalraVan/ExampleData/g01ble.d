g01bl Example Program Data: n l m k, one case a line
8 4 4 3      : 69/70, 1/70, 16/70
10 5 3 1
100 40 10 5
