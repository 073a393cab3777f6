g01ea Example Program Data: tail and x, one pair a line
'L' 1.96      : Phi(1.96) = 0.9750
'U' -1.96     : 1 - Phi(-1.96) = 0.9750
'C' 1.96      : 2 (1 - Phi(1.96)) = 0.0500
'S' 1.96      : 1 - 2 (1 - Phi(1.96)) = 0.9500
