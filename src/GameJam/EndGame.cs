/*
 * Shows the finish time and a Next Map option, built once in Init and driven each frame by its own
 * GUI instance.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    class EndGame : Screen
    {
        SpriteBatch sb;

        GUI myGUI = new GUI();

        public EndGame(GraphicsDevice _device)
            : base(_device, "EndGame")
        {
            sb = new SpriteBatch(_device);
        }

        /// <summary>
        /// Opens this same screen by name, and ScreenManager.Open then runs Init or Reinitialize on
        /// it.
        /// </summary>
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

            // Half the text width is taken from the center, which centers the label; e.g. width
            // 800 and text 120 px wide give x = 340. The time text is read once, when Init runs.
            myGUI.Add(new Label(-1, Resources.viewport.Width / 2 - (int)theme.label_text_hover_font.MeasureString("Time: " + Resources.Timer.TimeString()).X / 2, 70, "Time: " + Resources.Timer.TimeString(), theme, Start));
            myGUI.Add(new Label(1, Resources.viewport.Width / 2 - (int)theme.label_text_hover_font.MeasureString("Next Map").X / 2, 400, "Next Map", theme, Start));

            // Next Map is the only label with a positive index, so it is the only one that can
            // hold focus.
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
