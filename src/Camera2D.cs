using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Shows the world point Pos in the middle of the viewport, scaled by zoom.
/// </summary>
public class Camera2D
{
    Viewport viewport;
    float zoom;

    public Vector2 Pos;

    public Camera2D(Viewport _viewport, int x, int y, float _zoom)
    {
        viewport = _viewport;
        Pos = new Vector2(x, y);
        zoom = _zoom;
    }

    public Matrix GetTransformation()
    {
        return Matrix.CreateTranslation(-Pos.X, -Pos.Y, 0)
            * Matrix.CreateScale(zoom, zoom, 1)
            * Matrix.CreateTranslation(viewport.Width / 2, viewport.Height / 2, 0);
    }
}
