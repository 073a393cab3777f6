c09ca Example Program Data
7                       : n
'Haar' 'H'              : wavnam, mode (half-point symmetric end extension)
2.0 4.0 1.0 3.0 5.0 9.0 7.0 : x
