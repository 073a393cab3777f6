g01al Example Program Data: n, then the sample
11
22 1 46 7 56 16 4 37 2 29 11   : sorted 1 2 4 7 11 16 22 29 37 46 56: hinges (4+7)/2 and (29+37)/2
