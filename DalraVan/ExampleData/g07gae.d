g07ga Example Program Data
10 1 2 : n, p, number of rows with extra figures
2.1 2.3 1.9 2.0 2.2 1.8 2.4 2.0 9.5 2.1 : the sample
