using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using GameJam;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// The one Game1 of the test run, on a thread of its own (its GL context belongs to that thread),
/// played frame by frame with keys held in MonoGame's own keyboard state.
/// </summary>
public class GameFixture : IDisposable
{
    readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
    readonly Thread thread;

    public Game1 Game;
    public string FirstScreen;
    public bool FirstScreenInitialized;

    public GameFixture()
    {
        thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
        thread.Start();
        Run(() =>
        {
            Game = new Game1();
            // One Update per frame, even after a stall, so that the frame counts below are game
            // time.
            Game.MaxElapsedTime = Game.TargetElapsedTime;
            Game.RunOneFrame();
            FirstScreen = ScreenManager.ActiveScreen.Name;
            FirstScreenInitialized = ScreenManager.ActiveScreen.Initialized;
        });
    }

    public void Run(Action action)
    {
        Exception error = null;
        using (ManualResetEventSlim done = new ManualResetEventSlim())
        {
            work.Add(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
                done.Set();
            });
            done.Wait();
        }
        if (error != null)
            ExceptionDispatchInfo.Capture(error).Throw();
    }

    /// <summary>
    /// Runs the game loop for about this many 60 Hz frames with exactly these keys held.
    /// </summary>
    public void Play(int frames, params Keys[] held)
    {
        Run(() =>
        {
            // The list that the SDL platform fills from key events and Keyboard.GetState reads.
            List<Keys> keys = (List<Keys>)typeof(Keyboard).GetField("_keys", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            keys.Clear();
            keys.AddRange(held);
            Game.ResetElapsedTime();
            for (int i = 0; i < frames; i++)
                Game.Tick();
            keys.Clear();
        });
    }

    /// <summary>
    /// A menu key press: waits out GUI's input delay, then holds the key for two frames.
    /// </summary>
    public void Press(Keys key)
    {
        Play(12);
        Play(2, key);
        Play(1);
    }

    public void Open(string screen)
    {
        Run(() => ScreenManager.Open(screen));
    }

    /// <summary>
    /// Opens the game screen with the player at a world position, then lets him settle.
    /// </summary>
    public void PlaceInMain(float x, float y)
    {
        Run(() =>
        {
            ScreenManager.Open("Main");
            Resources.Player.main.position = new Vector2(x, y);
        });
        Play(40);
    }

    /// <summary>
    /// Draws the active screen and reads the back buffer, row by row.
    /// </summary>
    public Color[] Screenshot()
    {
        Color[] pixels = new Color[Resources.viewport.Width * Resources.viewport.Height];
        Run(() =>
        {
            ScreenManager.Draw(new GameTime());
            Game.GraphicsDevice.GetBackBufferData(pixels);
        });
        return pixels;
    }

    public void Dispose()
    {
        Run(() => Game.Dispose());
        work.CompleteAdding();
        thread.Join();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}
