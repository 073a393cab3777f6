g02fa example data
10 3 4 2.0           : n, ip, nres, rms
 1.0 0.2             : residual, leverage
-2.0 0.5
 0.5 0.1
 3.0 0.3
