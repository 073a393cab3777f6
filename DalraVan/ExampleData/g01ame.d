g01am Example Program Data: n, number of probabilities; the sample; the probabilities
10 6
3 7 1 9 5 10 2 8 4 6            : the values 1..10, so the quantile at q is 1 + 9 q
0.0 0.1 0.25 0.5 0.9 1.0
