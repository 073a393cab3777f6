g13ab Example Program Data
12 4 : n, number of lags
1.0 -1.0 1.0 -1.0 1.0 -1.0 1.0 -1.0 1.0 -1.0 1.0 -1.0 : alternating series
