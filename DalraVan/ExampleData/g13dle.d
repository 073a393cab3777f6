g13dl Example Program Data
2 10 : k, n
1 0 : differencing order per series
1 3 6 10 15 21 28 36 45 55 : series 1
1 2 4 8 16 32 64 128 256 512 : series 2
'N' 'L' : transformations
1.0 : delta for series 1
: none for series 2
