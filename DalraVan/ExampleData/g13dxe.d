g13dx Example Program Data
2 2 : k, p
1.5 0.0 0.0 0.0 -0.56 0.0 0.0 -0.25 : phi_1 and phi_2 row by row
