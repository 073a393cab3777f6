c09cc Example Program Data
16                      : n
'DB2' 'P'               : wavnam, mode (periodic end extension)
3.0 1.0 4.0 1.0 5.0 9.0 2.0 6.0 : x(1:8)
5.0 3.0 5.0 8.0 9.0 7.0 9.0 3.0 : x(9:16)
