/*
 * Keeps a list of screens by name and forwards Update and Draw to the single active screen.
 * Nothing is forwarded until Init sets _started, though Draw clears to black before that. Open
 * switches the active screen and starts it with Init or Reinitialize.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

public static class ScreenManager
{
    private static List<Screen> _screens = new List<Screen>();

    private static bool _started = false;

    public static GraphicsDeviceManager graphicsDevice;

    public static Game game;

    public static Screen ActiveScreen = null;

    public static Screen KeepUpdating = null;

    public static void SetDevice(GraphicsDeviceManager device, Game _game)
    {
        graphicsDevice = device;
        game = _game;
    }

    public static void Create(Screen screen)
    {
        // A screen whose name is already registered is ignored, so the first one added under a
        // name stays.
        foreach (var s in _screens)
            if (s.Name == screen.Name)
                return;
        _screens.Add(screen);
    }

    public static void Update(GameTime gameTime)
    {
        if (!_started)
            return;
        if (ActiveScreen != null)
            ActiveScreen.Update(gameTime);
    }

    public static void Draw(GameTime gameTime)
    {
        if (graphicsDevice != null)
        {
            graphicsDevice.GraphicsDevice.Clear(Color.Black);
        }
        if (!_started)
            return;
        if (ActiveScreen != null)
            ActiveScreen.Draw(gameTime);
    }

    public static Screen GetScreen(string name)
    {
        foreach (var screen in _screens)
            if (screen.Name == name)
                return screen;
        return null;
    }

    public static void Open(string name, bool keepUpdatingThis)
    {
        // The current active screen is stored in KeepUpdating before switching, and only if it is
        // in the list.
        if (keepUpdatingThis)
            foreach (var screen in _screens)
                if (screen == ActiveScreen)
                    KeepUpdating = screen;
        foreach (var screen in _screens)
            if (screen.Name == name)
            {
                ActiveScreen = screen;
                // Before Init has run, an opened screen gets Reinitialize rather than Init, and
                // Init later initializes whichever screen is active. An unknown name leaves the
                // active screen unchanged.
                if (_started && !ActiveScreen.Initialized)
                    ActiveScreen.Init();
                else
                    ActiveScreen.Reinitialize();
                return;
            }
    }

    public static void Open(string name)
    {
        Open(name, false);
    }

    public static void Init()
    {
        _started = true;
        if (ActiveScreen != null)
            ActiveScreen.Init();
    }
}
