using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    /// <summary>
    /// Menu with "Start Game" at index 1, which starts the game through Start, and "Quit" at index
    /// 2, which ends the program through Quit.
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

        public void Quit()
        {
            ScreenManager.game.Exit();
        }

        public override bool Init()
        {
            GUI.Theme theme = new GUI.Theme();
            theme.label_text_font = Resources.Fonts.menu;
            theme.label_text_colour = Color.Red;
            theme.label_text_hover_colour = Color.DarkRed;
            theme.label_text_hover_font = Resources.Fonts.menu;

            // Up/down move between indices 1 and 2, and SetFocus(1) starts on "Start Game".
            myGUI.Add(new Label(1, 40, 40, "Start Game", theme, Start));
            myGUI.Add(new Label(2, 40, 80, "Quit", theme, Quit));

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
