g01af Example Program Data: two contingency tables
2                        : number of problems
3 3 1                    : rows, columns, NUM (1: drop empty rows and columns)
10 20 30                 : expected 20 in every cell once row 2 is dropped: chi-squared 20 on 2 d.f.
 0  0  0
30 20 10
2 2 1                    : 2*2 table with expected values 2: Fisher's exact test
3 1                      : P(cell (1,1) = 0..4) = 1 16 36 16 1 over 70, observed is the 4th
1 3
