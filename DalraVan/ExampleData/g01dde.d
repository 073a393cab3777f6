g01dd Example Program Data: sample size, then two samples
11
148 154 158 160 161 162 166 170 182 195 236     : weights of 11 men (Shapiro and Wilk, 1965): W = 0.79
50.0 42.7 57.3 34.1 65.9 47.8 52.2 39.4 60.6 45.4 54.6   : 50 + 10 * Blom scores: W near 1
