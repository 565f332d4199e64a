using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// One element of a GUI: index orders keyboard focus (0 or less never takes mouse focus), position
/// is its top-left corner and size its width and height.
/// </summary>
class GUIElement
{
    public int index;
    public Vector2 position;
    public Vector2 size;

    // GUI calls Hover on the focused element each frame it is focused.
    public virtual void Hover()
    {
    }

    public virtual void ButtonDown()
    {
    }

    public virtual void ButtonUp()
    {
    }

    public virtual void Update(GameTime gt)
    {
    }

    public virtual void Draw(SpriteBatch sb)
    {
    }
}
