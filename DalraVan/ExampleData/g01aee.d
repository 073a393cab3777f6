g01ae Example Program Data: the values 1..10 classified twice
2                        : number of problems
10 1 2                   : cases, 1 = boundaries given, classes between the boundaries
7 2 9 4 1 10 5 3 8 6     : x
2.5 5.5 8.5              : boundaries: counts 2 3 3 2
10 0 3                   : cases, 0 = boundaries from the data (1 4 7 10), classes between them
7 2 9 4 1 10 5 3 8 6     : x: counts 0 3 3 3 1
