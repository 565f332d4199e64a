using System;								// For TimeSpan
using System.Collections.Generic;			// For LinkedList
using Microsoft.Xna.Framework;				// For GameTime
using Microsoft.Xna.Framework.Graphics;		// For Texture2D, SpriteBatch, SpriteFont, Color
using Microsoft.Xna.Framework.Input;		// For MouseState

//	Serves as a management object for all of a screens buttons / interactives...
//			Don't call draw directly, make sure it is called within the owning object's Draw method...

class GUI
{
    // This delegate is invoked when when somebody interacts with a GUIElement...
    public delegate void Callback();

    // The last mouse state is kept so an element only takes focus from the mouse when the mouse has changed...
    private MouseState lastmouse; private LinkedList<GUIElement> GUIElements = new LinkedList<GUIElement>();
    public GUIElement focusedElement;

    /// <summary>
    /// Delay before keyboard or gamepad input is read again, so one held press does not move focus
    /// several steps in one go.
    /// </summary>
    private TimeSpan controllerButtonTimeout = TimeSpan.FromMilliseconds(120);

    /// <summary>
    /// Used to store theme elements for the GUI, always pass to the individual element after its been made
    /// </summary>
    public class Theme
    {
        public SpriteFont label_text_font;
        public SpriteFont label_text_hover_font;
        public Color label_text_colour;
        public Color label_text_hover_colour;
    }

    /// <summary>
    /// Pass your newly made element in here to add it to the screens GUI managment system
    /// </summary>
    public GUIElement Add(GUIElement element)
    {
        GUIElements.AddLast(element);
        foreach (GUIElement obj in GUIElements)
        {
            if (obj == element)
                return obj;
        }
        return null;
    }

    /// <summary>
    /// Every element with this index takes focus in turn, so the last matching one wins; no match
    /// leaves focus unchanged.
    /// </summary>
    public void SetFocus(int index)
    {
        foreach (GUIElement e in GUIElements)
        {
            if (e.index == index)
            {
                this.focusedElement = e;
                focusedElement.Hover();
            }
        }
    }

    public void Draw(SpriteBatch sb)
    {
        foreach (GUIElement e in GUIElements)
            e.Draw(sb);
    }
    public void ResetControllers()
    {
        controllerButtonTimeout = TimeSpan.FromMilliseconds(120);
    }
    public void Update(GameTime gt)
    {
        // Call the uipdate method of every element...
        // Also detect if any of them are being hovered over, or selected
        MouseState currentmouse = Mouse.GetState();

        // Counts down each frame and is clamped to exactly zero, because input is read only at
        // zero.
        if (controllerButtonTimeout > TimeSpan.Zero)
        {
            controllerButtonTimeout -= gt.ElapsedGameTime;
        }
        else
        {
            controllerButtonTimeout = TimeSpan.Zero;
        }


        // ugly input time
        if (controllerButtonTimeout == TimeSpan.Zero)
        {
            // DOWNARD BUTTON
            if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.LeftThumbstickDown) || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Down) || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.S))
            {
                // Focus moves to the element whose index is one higher; at the last index nothing
                // matches and focus stays put.
                foreach (GUIElement e in GUIElements)
                {
                    if (focusedElement != null)
                        if (e.index == (focusedElement.index + 1))
                        {
                            focusedElement = e;
                            // After a move the delay is 155 ms, a little longer than the 120 ms
                            // reset value.
                            controllerButtonTimeout = TimeSpan.FromMilliseconds(155);
                            break;
                        }
                }
            }

            //Up BUTTION
            if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.LeftThumbstickUp) || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Up) || Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.W))
            {
                // Same as the down step, in the other direction; index 0 or negative elements are
                // static, as for the mouse, and never take focus.
                foreach (GUIElement e in GUIElements)
                {
                    if (focusedElement != null)
                        if (e.index == (focusedElement.index - 1) && e.index > 0)
                        {
                            focusedElement = e;
                            controllerButtonTimeout = TimeSpan.FromMilliseconds(155);
                            break;
                        }
                }
            }

            if (focusedElement != null)
            {
                // Mouse click, A and Enter all press the focused element, whichever element the
                // mouse is over.
                if (GamePad.GetState(PlayerIndex.One).IsButtonDown(Buttons.A)|| Keyboard.GetState(PlayerIndex.One).IsKeyDown(Keys.Enter) || currentmouse.LeftButton == ButtonState.Pressed)
                {
                    focusedElement.ButtonDown();
                }
                else
                {
                    focusedElement.ButtonUp();
                }
            }
        }

        foreach (GUIElement e in GUIElements)
        {
            e.Update(gt);
            // Hovering takes focus only when the mouse state changed, so a still mouse does not
            // take focus back from keys.
            if (currentmouse != lastmouse)	// If the mouse has changed...
            {
                // If the mouse just passed over this element...
                if (currentmouse.X >= e.position.X && currentmouse.X <= e.position.X + e.size.X
                    && currentmouse.Y >= e.position.Y && currentmouse.Y <= e.position.Y + e.size.Y

                    // And it's not a static background image.....
                    && e.index > 0)
                {
                    this.focusedElement = e;
                    // lastmouse is stored only when an element is hit, so moving over empty space
                    // keeps the mouse eligible to take focus on the next frame.
                    lastmouse = currentmouse;
                }
            }
        }
        // Hover runs each frame, so the focused element keeps its highlight.
        if (focusedElement != null)
            focusedElement.Hover();
    }
}
