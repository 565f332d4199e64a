using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

/// <summary>
/// A line of text in the theme's font; drawn in the hover font and colour in a frame in which GUI
/// calls Hover on it after its Update, and calling its callback when a press is released.
/// </summary>
class Label : GUIElement
{
    string text;
    GUI.Theme theme;
    GUI.Callback callback;
    bool hovered = false;
    bool pressed = false;

    public Label(int _index, int x, int y, string _text, GUI.Theme _theme, GUI.Callback _callback)
    {
        index = _index;
        position = new Vector2(x, y);
        text = _text;
        theme = _theme;
        callback = _callback;
        size = theme.label_text_font.MeasureString(text);
    }

    public override void Update(GameTime gt)
    {
        hovered = false;
    }

    public override void Hover()
    {
        hovered = true;
    }

    public override void ButtonDown()
    {
        pressed = true;
    }

    /// <summary>
    /// GUI sends ButtonDown every frame the button is held, so the callback waits for the release
    /// and runs once per press.
    /// </summary>
    public override void ButtonUp()
    {
        if (pressed)
        {
            pressed = false;
            callback();
        }
    }

    public override void Draw(SpriteBatch sb)
    {
        if (hovered)
            sb.DrawString(theme.label_text_hover_font, text, position, theme.label_text_hover_colour);
        else
            sb.DrawString(theme.label_text_font, text, position, theme.label_text_colour);
    }
}
