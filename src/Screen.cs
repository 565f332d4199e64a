using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// Base of every screen that ScreenManager keeps; Name is its key there, and Initialized tells
/// ScreenManager.Open whether Init has already run.
/// </summary>
public class Screen
{
    public string Name;

    public bool Initialized = false;

    public Screen(GraphicsDevice device, string name)
    {
        Name = name;
    }

    public virtual bool Init()
    {
        Initialized = true;
        return true;
    }

    public virtual void Shutdown()
    {
    }

    public virtual void Update(GameTime gameTime)
    {
    }

    public virtual void Draw(GameTime gameTime)
    {
    }

    public virtual void Reinitialize()
    {
    }
}
