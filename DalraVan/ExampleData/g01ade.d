g01ad Example Program Data: grouped data, moments about class midpoints
2                         : number of problems
3                         : classes; midpoints 1 3 5, frequencies 1 2 1 (mean 3, sd sqrt(8/3), skewness 0)
0.0 1  2.0 2  4.0 1  6.0  : lower boundary and frequency of each class, then the last upper boundary
4                         : classes; midpoints 15 25 35 45, frequencies 2 5 2 1 (mean 27, variance 760/9)
10.0 2  20.0 5  30.0 2  40.0 1  50.0
