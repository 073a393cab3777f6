g01dh Example Program Data: n, then the sample
6
2.0 5.5 1.0 5.5 3.0 8.0      : Savage scores 0.3667 1.2 0.1667 1.2 0.6167 2.45 (tie: mean of 0.95 and 1.45)
