using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    /// <summary>
    /// Menu with two labels at index 1; both start the game through Start.
    /// </summary>
    class MainMenu : Screen
    {
        SpriteBatch sb;

        GUI myGUI = new GUI();

        public MainMenu(GraphicsDevice _device)
            : base(_device, "MainMenu")
        {
            sb = new SpriteBatch(_device);
        }

        public void Start()
        {
            // Opens the screen registered as "Main".
            ScreenManager.Open("Main");
        }

        public override bool Init()
        {
            GUI.Theme theme = new GUI.Theme();
            theme.label_text_font = Resources.Fonts.menu;
            theme.label_text_colour = Color.Red;
            theme.label_text_hover_colour = Color.DarkRed;
            theme.label_text_hover_font = Resources.Fonts.menu;

            // Both labels share index 1, so SetFocus(1) leaves the last one focused and up/down
            // cannot move between them.
            myGUI.Add(new Label(1, 40, 40, "Start Game", theme, Start));
            myGUI.Add(new Label(1, 40, 80, "Quit", theme, Start));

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
