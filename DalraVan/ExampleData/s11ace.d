s11ac Example Program Data: arccosh x, one x a line
1.0
1.25
1.6666666666666667
2.0
0.5  : out of range, ifail 1
