/*
 * Grows a RectangleF in place, one axis at a time, so it covers a given point; repeated
 * IncludePoint calls on one rectangle build a bounding box.
 */
namespace System.Drawing
{
    public struct GraphicsUtil
    {
        public static void IncludePoint(ref RectangleF rect, PointF pointToInclude)
        {
            IncludePointX(ref rect, pointToInclude.X);
            IncludePointY(ref rect, pointToInclude.Y);
        }

        public static void IncludePointX(ref RectangleF rect, float xToInclude)
        {
            if (xToInclude < rect.X)
            {
                // Width is computed from the old Right before X moves: X=10, Width=5, x=4 gives
                // Width 11, X 4.
                rect.Width = rect.Right - xToInclude;
                rect.X = xToInclude;
            }
            else if (xToInclude > rect.Right)
            {
                rect.Width = xToInclude - rect.X;
            }
        }

        public static void IncludePointY(ref RectangleF rect, float yToInclude)
        {
            if (yToInclude < rect.Y)
            {
                // Same order as on X: Height comes from the old Bottom, then Y moves.
                rect.Height = rect.Bottom - yToInclude;
                rect.Y = yToInclude;
            }
            else if (yToInclude > rect.Bottom)
            {
                rect.Height = yToInclude - rect.Y;
            }
        }
    }
}
