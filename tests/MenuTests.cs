/*
 * Tests of the main menu, the credits screen and Label, run on the shared GameFixture. Most open a
 * screen, press keys through the fixture and take a screenshot, and judge which label has focus by
 * the highest red value in fixed pixel rows. One test builds a Label directly and calls its button
 * methods in order. The quit test starts the built program as a separate process, drives it with
 * xdotool key events and expects exit code 0.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

[Collection("Game")]
public class MenuTests
{
    GameFixture game;

    public MenuTests(GameFixture fixture)
    {
        game = fixture;
    }

    /// <summary>
    /// The highest red value drawn in rows y0 to y1: 255 for a label in Color.Red, 139 for one in
    /// the hover colour Color.DarkRed, 0 for none.
    /// </summary>
    static int MaxRed(Color[] pixels, int y0, int y1)
    {
        int width = Resources.viewport.Width;
        int red = 0;
        // Scans rows y0 up to but not including y1, since the loop stops at index y1 * width.
        for (int i = y0 * width; i < y1 * width; i++)
            red = Math.Max(red, pixels[i].R);
        return red;
    }

    [Fact]
    public void TheProgramStartsOnTheMainMenu()
    {
        Assert.Equal("MainMenu", game.FirstScreen);
        Assert.True(game.FirstScreenInitialized);
    }

    [Fact]
    public void DownAndUpMoveTheFocusBetweenStartGameAndQuit()
    {
        game.Open("MainMenu");
        game.Press(Keys.Up);
        Color[] shot = game.Screenshot();
        // After Up, the top label has focus and is drawn in the hover colour (139), while the
        // label below stays plain red (255).
        Assert.Equal(139, MaxRed(shot, 40, 70));
        Assert.Equal(255, MaxRed(shot, 80, 110));

        game.Press(Keys.Down);
        shot = game.Screenshot();
        Assert.Equal(255, MaxRed(shot, 40, 70));
        Assert.Equal(139, MaxRed(shot, 80, 110));

        // W is expected to move the focus back to the top label, just as Up does.
        game.Press(Keys.W);
        Assert.Equal(139, MaxRed(game.Screenshot(), 40, 70));
    }

    [Fact]
    public void ChoosingStartGameOpensTheGameScreen()
    {
        game.Open("MainMenu");
        game.Press(Keys.Up);
        game.Press(Keys.Enter);
        Assert.Equal("Main", ScreenManager.ActiveScreen.Name);
    }

    [Fact]
    public void ALabelPressCallsItsCallbackOnceHoweverLongItIsHeld()
    {
        int calls = 0;
        GUI.Theme theme = new GUI.Theme();
        theme.label_text_font = Resources.Fonts.menu;
        Label label = new Label(1, 0, 0, "Label", theme, () => calls++);

        // A release with no press before it must not run the callback, and neither must a second
        // release after the press has already been counted.
        label.ButtonUp();
        label.ButtonDown();
        label.ButtonDown();
        label.ButtonDown();
        Assert.Equal(0, calls);
        label.ButtonUp();
        label.ButtonUp();
        Assert.Equal(1, calls);
    }

    [Fact]
    public void TheCreditsScreenDrawsItsThreeHeadings()
    {
        game.Open("Credits");
        Color[] shot = game.Screenshot();
        Assert.Equal(255, MaxRed(shot, 40, 65));
        Assert.Equal(255, MaxRed(shot, 70, 95));
        Assert.Equal(255, MaxRed(shot, 100, 125));
        // No red anywhere below the three heading bands.
        Assert.Equal(0, MaxRed(shot, 130, 480));
    }

    static string Xdotool(string arguments)
    {
        using (Process xdotool = Process.Start(new ProcessStartInfo("xdotool", arguments) { RedirectStandardOutput = true }))
        {
            string output = xdotool.StandardOutput.ReadToEnd();
            xdotool.WaitForExit();
            return output;
        }
    }

    [Fact]
    public void ChoosingQuitEndsTheProgram()
    {
        // The program as a user starts it, in a window of its own that gets the keys.
        using (Process program = Process.Start(new ProcessStartInfo("dotnet", "GameJam.dll") { WorkingDirectory = AppContext.BaseDirectory }))
        {
            // With --sync, xdotool waits until the process has a window; the last window id found
            // is the one that gets focus.
            string[] windows = Xdotool("search --sync --pid " + program.Id).Trim().Split('\n');
            Thread.Sleep(2000);
            Xdotool("windowfocus --sync " + windows[windows.Length - 1]);
            // Up to five tries, each sending Down then Return and then waiting up to three seconds
            // for the program to exit.
            for (int i = 0; i < 5 && !program.HasExited; i++)
            {
                Xdotool("keydown Down sleep 0.3 keyup Down sleep 0.3 keydown Return sleep 0.3 keyup Return");
                program.WaitForExit(3000);
            }
            bool exited = program.HasExited;
            // Kills the program before the assertion, so a failing test leaves no process running.
            if (!exited)
                program.Kill();
            Assert.True(exited);
            Assert.Equal(0, program.ExitCode);
        }
    }
}
