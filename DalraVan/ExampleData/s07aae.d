s07aa Example Program Data: tan x, one x a line
0.0
0.7853981633974483  : pi/4
1.0471975511965976  : pi/3
-0.5235987755982988  : -pi/6
1.5707963267948966  : pi/2, ifail 2
1.0e16  : too large, ifail 1
