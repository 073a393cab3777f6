g13ac Example Program Data
5 3 : nk (autocorrelations given), nl (order)
0.71428571 0.65714286 0.54285714 0.46857143 0.39714286 : autocorrelations of the AR(2) x(t) = 0.5 x(t-1) + 0.3 x(t-2) + a(t)
