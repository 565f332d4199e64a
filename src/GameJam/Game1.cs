using Microsoft.Xna.Framework;

namespace GameJam
{
    /// <summary>
    /// Loads the resources, registers the four screens, opens the main menu and hands every frame
    /// to ScreenManager.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            Resources.viewport = GraphicsDevice.Viewport;
            Resources.Load(Content);

            ScreenManager.SetDevice(graphics, this);
            ScreenManager.Create(new MainMenu(GraphicsDevice));
            // Main reads Resources.map and Resources.viewport when it is built.
            ScreenManager.Create(new Main(GraphicsDevice));
            ScreenManager.Create(new EndGame(GraphicsDevice));
            ScreenManager.Create(new Credits(GraphicsDevice));

            ScreenManager.Open("MainMenu");
            ScreenManager.Init();
        }

        protected override void Update(GameTime gameTime)
        {
            ScreenManager.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            ScreenManager.Draw(gameTime);
            base.Draw(gameTime);
        }
    }
}
