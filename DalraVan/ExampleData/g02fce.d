g02fc example data
2                    : ip
1.0 -1.0 2.0 -2.0 1.0 -1.0 0.0 0.0 1.0 -1.0   : residuals
