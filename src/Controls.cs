using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Player one's game input: the pad, or its keyboard equivalent (A and D walk, Space jumps, the
/// arrow keys aim and F fires the hook).
/// </summary>
static class Controls
{
    public static bool Left()
    {
        return GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.LeftThumbstickLeft) || Keyboard.GetState().IsKeyDown(Keys.A);
    }

    public static bool Right()
    {
        return GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.LeftThumbstickRight) || Keyboard.GetState().IsKeyDown(Keys.D);
    }

    public static bool Jump()
    {
        return GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.A) || Keyboard.GetState().IsKeyDown(Keys.Space);
    }

    /// <summary>
    /// The right trigger's pull from 0 to 1; F counts as fully pulled.
    /// </summary>
    public static float FireHook()
    {
        if (Keyboard.GetState().IsKeyDown(Keys.F))
            return 1f;
        return GamePad.GetState(PlayerIndex.One).Triggers.Right;
    }

    /// <summary>
    /// The right stick's X from -1 to 1; the Left and Right keys give -1 and 1.
    /// </summary>
    public static float Right_JoyPad_X()
    {
        if (Keyboard.GetState().IsKeyDown(Keys.Left))
            return -1f;
        if (Keyboard.GetState().IsKeyDown(Keys.Right))
            return 1f;
        return GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.X;
    }

    /// <summary>
    /// The right stick's Y from -1 to 1, positive upward; the Down and Up keys give -1 and 1.
    /// </summary>
    public static float Right_JoyPad_Y()
    {
        if (Keyboard.GetState().IsKeyDown(Keys.Down))
            return -1f;
        if (Keyboard.GetState().IsKeyDown(Keys.Up))
            return 1f;
        return GamePad.GetState(PlayerIndex.One).ThumbSticks.Right.Y;
    }
}
