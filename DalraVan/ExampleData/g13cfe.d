g13cf Example Program Data
5 : number of frequencies
30.0 0.6386 1.7868 0.2 : df, lower and upper factors, bandwidth
: per frequency 2 pi j / 8: f_x, f_y, real and imaginary parts of f_xy = 0.8 exp(-3 i om)
1.0 2.0 0.8 0.0
1.0 2.0 -0.5656854 -0.5656854
1.0 2.0 0.0 0.8
1.0 2.0 0.5656854 -0.5656854
1.0 2.0 -0.8 0.0
