e04nk Example Program Data
7 3                                       : n, number of rows (row 3 is the linear objective)
12 3 7 'C' 10                             : nnz, iobj, ncolh, start, nname
'QP7' 'OBJ' 'RHS' 'RNG' 'BND'               : problem names
'x1' 'x2' 'x3' 'x4' 'x5' 'x6' 'x7' 'row1' 'row2' 'obj'   : names
1.0  1 1                                  : A: value, row, column (column order)
-2.0 3 1
1.0  1 2
-4.0 3 2
1.0  2 3
-2.0 3 3
1.0  3 4
1.0  1 5
-6.0 3 5
1.0  2 6
-4.0 3 6
1.0  3 7
-10.0 -10.0 -10.0 0.0 -10.0 -10.0 0.0  -1.0e25  4.0 -1.0e25   : bl
 10.0  10.0  10.0 10.0 10.0  10.0 10.0   4.5  1.0e25  1.0e25  : bu
0 0 0 0 0 0 0                             : initial states
0.0 0.0 0.0 0.0 0.0 0.0 0.0               : initial x
