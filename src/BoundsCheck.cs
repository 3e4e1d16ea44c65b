using UnityEngine;

static class BoundsCheck {
    public static readonly int TOP = 1; // 0001 
    public static readonly int BOTTOM = 2; // 0010 
    public static readonly int LEFT = 4; // 0100 
    public static readonly int RIGHT = 8; // 1000 

    /// <summary>
    /// Returns an int with bits set to indicate where 
    ///  point is in relation to rect. 
    /// </summary>
    public static int Check(Vector2 point, Rect bounds) {
        int result = 0;

        // Bits are set only when a coordinate exactly equals an edge, so a point strictly inside
        // or outside the rect returns 0.
        if (point.x == bounds.xMin) {
            result |= LEFT;
        }
        if (point.x == bounds.xMax) {
            result |= RIGHT;
        }
        // TOP is tied to yMin and BOTTOM to yMax.
        if (point.y == bounds.yMin) {
            result |= TOP;
        }
        if (point.y == bounds.yMax) {
            result |= BOTTOM;
        }

        return (result);
    }
}
