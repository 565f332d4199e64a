using GameJam;
using Microsoft.Xna.Framework;
using Xunit;

/// <summary>
/// The shipped level, levelone.tmx: 40x18 tiles of 32 px, world origin at its centre; the Start
/// tile's corner is (-480, 160) and the ground's top is y = 224.
/// </summary>
[Collection("Game")]
public class LevelTests
{
    GameFixture game;

    public LevelTests(GameFixture fixture)
    {
        game = fixture;
    }

    [Fact]
    public void MainInitPutsThePlayerAtStartAndBuildsOneEntityPerHazardTile()
    {
        Screen main = ScreenManager.GetScreen("Main");
        int before = Resources.entities.Count;
        game.Run(() => main.Init());
        // One Spikes tile and one Blades tile.
        Assert.Equal(before + 2, Resources.entities.Count);
        Assert.Equal(new Vector2(-480, 160), Resources.Player.main.position);
    }

    [Fact]
    public void CheckMapCDIsTrueOnlyOnObbTiles()
    {
        Assert.True(Resources.CheckMapCD(new Vector2(0, 240)));
        Assert.False(Resources.CheckMapCD(new Vector2(0, 0)));
        Assert.False(Resources.CheckMapCD(new Vector2(5000, 5000)));
        Assert.False(Resources.CheckMapCD(new Vector2(-5000, -5000)));
    }

    [Fact]
    public void ThePlayerIsDrawnInTheMiddleStandingOnTheGroundTiles()
    {
        game.PlaceInMain(-480, 160);
        Color[] shot = game.Screenshot();
        int width = Resources.viewport.Width;
        int centreX = width / 2;
        int centreY = Resources.viewport.Height / 2;
        // The sheep is white and 78 px high, left of the crosshair at its centre; the ground tile
        // colour starts right under its feet.
        int x = centreX - 20;
        Assert.Equal(Color.White, shot[centreY * width + x]);
        Assert.Equal(Color.White, shot[(centreY + 37) * width + x]);
        Assert.Equal(new Color(110, 90, 60), shot[(centreY + 41) * width + x]);
    }
}
