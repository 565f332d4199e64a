/*
 * Shows a screen of three text labels, Score:, Time: and Best Time:, through its own GUI instance,
 * which Init fills and which Update and Draw drive every frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    class Credits : Screen
    {
        SpriteBatch sb;

        GUI myGUI = new GUI();

        public Credits(GraphicsDevice _device)
            : base(_device, "Credits")
        {
            sb = new SpriteBatch(_device);
        }

        public void Start()
        {
            ScreenManager.Open("EndGame");
        }

        public override bool Init()
        {
            GUI.Theme theme = new GUI.Theme();
            theme.label_text_font = Resources.Fonts.menu;
            theme.label_text_colour = Color.Red;
            theme.label_text_hover_colour = Color.DarkRed;
            theme.label_text_hover_font = Resources.Fonts.menu;

            // Each x is half the viewport width minus the full text width, so the text ends at the
            // screen's center; e.g. width 800 and text 90 px wide give x = 310.
            myGUI.Add(new Label(-1, Resources.viewport.Width / 2 - (int)theme.label_text_hover_font.MeasureString("Score:").X, 40, "Score:", theme, Start));
            myGUI.Add(new Label(-1, Resources.viewport.Width / 2 - (int)theme.label_text_hover_font.MeasureString("Time:").X, 70, "Time:", theme, Start));
            myGUI.Add(new Label(-1, Resources.viewport.Width / 2 - (int)theme.label_text_hover_font.MeasureString("Best Time:").X, 100, "Best Time:", theme, Start));

            // Every label has index -1, so SetFocus(1) finds no element and neither mouse nor keys
            // focus one; these labels only display text and Start is not reached through them.
            myGUI.SetFocus(1);

            return base.Init();
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Draw(GameTime gameTime)
        {
            sb.Begin();

            myGUI.Draw(sb);

            sb.End();

            base.Draw(gameTime);
        }

        public override void Update(GameTime gameTime)
        {
            myGUI.Update(gameTime);

            base.Update(gameTime);
        }

        public override void Reinitialize()
        {
            base.Reinitialize();
        }
    }
}
