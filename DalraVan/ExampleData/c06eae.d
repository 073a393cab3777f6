c06ea Example Program Data : two sequences, each n then one value a line
8 : n, x(j) = 1 + cos(2 pi j/8) + 2 sin(2 pi 2j/8)
2.0
3.7071067811865475
1.0
-1.7071067811865475
0.0
2.2928932188134525
1.0
-0.2928932188134525
7 : n, unit impulse at j = 1
0.0
1.0
0.0
0.0
0.0
0.0
0.0
