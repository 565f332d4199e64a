using System;
using System.Collections.Generic;
using System.Reflection;
using GameJam;
using Microsoft.Xna.Framework.Input;
using Xunit;

/// <summary>
/// Play on the shipped level (see LevelTests): a blade hangs over x = -320, a spike stands at
/// x = -64 on the ground, a wall rises at x = 320 under a ledge whose top is y = -128, and the End
/// lies on the ledge from x = 480.
/// </summary>
[Collection("Game")]
public class PlayTests
{
    GameFixture game;

    public PlayTests(GameFixture fixture)
    {
        game = fixture;
    }

    static Character Player
    {
        get { return Resources.Player.main; }
    }

    [Fact]
    public void WalkingMovesWithWalkingFramesAndAWallStopsIt()
    {
        game.PlaceInMain(-480, 160);
        game.Play(8, Keys.D);
        Assert.True(Player.position.X > -470);
        Assert.InRange(Player.spriteRowNumber, 1, 3);

        game.Play(90, Keys.A);
        float stopped = Player.position.X;
        game.Play(10, Keys.A);
        Assert.Equal(stopped, Player.position.X);
        Assert.True(stopped > -600);
    }

    [Fact]
    public void AJumpRisesAndLandsBackOnTheGround()
    {
        game.PlaceInMain(-480, 160);
        float ground = Player.position.Y;
        game.Play(1, Keys.Space);
        game.Play(20);
        Assert.True(Player.position.Y < ground - 80);
        game.Play(60);
        Assert.True(Math.Abs(Player.position.Y - ground) < 1);
    }

    [Fact]
    public void TheHookPullsThePlayerToAnObbTileButNotIntoOpenAir()
    {
        // Straight up from the start there is only air.
        game.PlaceInMain(-480, 160);
        float ground = Player.position.Y;
        game.Play(3, Keys.Up);
        game.Play(60, Keys.Up, Keys.F);
        Assert.Equal(-480, Player.position.X);
        Assert.True(Math.Abs(Player.position.Y - ground) < 1);

        // Straight up from beside the wall is the ledge: the pull comes after 750 ms.
        game.PlaceInMain(200, 160);
        game.Play(3, Keys.Up);
        game.Play(30, Keys.Up, Keys.F);
        Assert.True(Math.Abs(Player.position.Y - ground) < 1);
        game.Play(30, Keys.Up, Keys.F);
        game.Play(60);
        Assert.Equal(200, Player.position.X);
        Assert.True(Math.Abs(Player.position.Y - (-128 - 39)) < 1);
    }

    [Fact]
    public void ABladeOrASpikeKillsAndThePlayerRespawnsAtStartSixSecondsLater()
    {
        game.PlaceInMain(-350, 100);
        Assert.Null(Player.playerSprite);
        Assert.True(Resources.particle.Count() > 0);
        game.Play(300);
        Assert.Null(Player.playerSprite);
        // The blood fades out with its lifetime: its alpha is never above the frames it has left.
        List<Particle> blood = (List<Particle>)typeof(Particles).GetField("particles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Resources.particle);
        Assert.NotEmpty(blood);
        Assert.All(blood, particle => Assert.True(particle.Color.A <= particle.TTL));
        game.Play(80);
        Assert.NotNull(Player.playerSprite);
        Assert.Equal(-480, Player.position.X);

        game.PlaceInMain(-100, 160);
        Assert.Null(Player.playerSprite);
        game.Play(380);
        Assert.NotNull(Player.playerSprite);
    }

    [Fact]
    public void HazardsKillOnlyWhereTheyAreDrawn()
    {
        // Beside the blade (drawn from x = -384 to -320), left of the spike (drawn from x = -64 to
        // -32) and right of it: the sheep, drawn 49 px either side of its position, is not touched.
        foreach (float x in new float[] { -250, -130, 29 })
        {
            game.PlaceInMain(x, 100);
            Assert.NotNull(Player.playerSprite);
        }
    }

    [Fact]
    public void ReachingTheEndOpensEndGame()
    {
        game.PlaceInMain(500, -200);
        Assert.Equal("EndGame", ScreenManager.ActiveScreen.Name);
    }
}
