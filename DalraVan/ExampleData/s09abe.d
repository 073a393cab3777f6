s09ab Example Program Data: arccos x, one x a line
1.0
0.5
0.0
-1.0
-2.0  : out of range, ifail 1
