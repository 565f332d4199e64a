/*
 * Tests whether two circles or two axis-aligned rectangles, given as plain coordinates, overlap.
 * The circle test is static, while the rectangle test runs on an instance and keeps its last two
 * boxes in fields.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

internal class Bounding
{

    #region Bounding spheres

    public static bool BoundingCircle(int x1, int y1, int radius1, int x2, int y2, int radius2)
    {
        Vector2 Center = new Vector2(x1, y1);
        Vector2 Target = new Vector2(x2, y2);

        // Strict less-than, so touching circles miss: centres (0,0) and (3,4) are 5 apart, and
        // radii 2 and 3 also sum to 5, giving false.
        if ((Center - Target).Length() < radius1 + radius2)
            return true;
        else
            return false;
    }

    #endregion

    #region BoundingBoxes

    private BoundingBox bb1;
    private BoundingBox bb2;

    public bool BoundingBoxes(float x1, float y1, float width1, float height1, float x2, float y2, float width2, float height2)
    {
        // Both boxes have z 0 at each end, so only the x and y extents decide the result.
        bb1 = new BoundingBox(new Vector3(x1, y1, 0), new Vector3(x1 + width1, y1 + height1, 0));
        bb2 = new BoundingBox(new Vector3(x2, y2, 0), new Vector3(x2 + width2, y2 + height2, 0));

        if (bb1.Intersects(bb2))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion
}
