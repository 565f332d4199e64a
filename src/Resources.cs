/*
 * Holds global game state in static fields: the viewport, the loaded Tiled map, the entity list,
 * the shared particle system, textures, the menu font, the main player and a play timer. Load must
 * run before any map query, because GetTile, CheckMapCD and CheckMap all read map. A thread-local
 * random source follows.
 */
using System;
using System.Threading;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

using Squared.Tiled;
using GameJam;

public static class Resources
{
    public static Viewport viewport;
    public static Map map;
    public static LinkedList<Entity> entities = new LinkedList<Entity>();
    public static Particles particle = new Particles();

    public static void Load(ContentManager content)
    {
        #region Load Textures

        Sprites.sheep = content.Load<Texture2D>("sheep");
        Sprites.blade = content.Load<Texture2D>("blade");
        Sprites.spike = content.Load<Texture2D>("spikes");
        Sprites.crosshair = content.Load<Texture2D>("crosshair");
        Sprites.background = content.Load<Texture2D>("background");
        Sprites.blood = content.Load<Texture2D>("blood");
        Sprites.hook = content.Load<Texture2D>("Hook");
        Sprites.boat = content.Load<Texture2D>("viking");

        #endregion

        #region Load Fonts

        Fonts.menu = content.Load<SpriteFont>("menu");

        #endregion

        #region Load Temp

        Player.main = new Character(Sprites.sheep, Sprites.crosshair, new Vector2(0, 0), 1f);

        map = Map.Load(@"levelone.tmx", content);

        #endregion
    }

    public static Vector2 GetTile(Vector2 position)
    {
        Vector2 Coordinates;
        // The map is centred on the world origin: with 32-pixel tiles and a width of 100, x = -40
        // gives floor(-1.25 + 50) = 48.
        Coordinates.X = (int)Math.Floor((position.X / map.TileWidth) + (map.Width / 2));
        Coordinates.Y = (int)Math.Floor((position.Y / map.TileHeight) + (map.Height / 2));
        return (Coordinates);
    }

    public static bool CheckMapCD(Vector2 Position)
    {
        Vector2 TilePos;

        TilePos = GetTile(Position);
        // Any non-zero tile id on the OBB layer counts as a hit; in Tiled, id 0 means no tile.
        int TileID = map.Layers["OBB"].GetTile((int)TilePos.X, (int)TilePos.Y);

        if (TileID > 0)
        {
            return(true); 
        }

        else
        {
            return(false);
        }
    }

    public static int CheckMap(Vector2 Position, string layer)
    {
        // Unlike CheckMapCD, this takes tile coordinates rather than a world position, and returns
        // the raw tile id.
        int TileID = map.Layers[layer].GetTile((int)Position.X, (int)Position.Y);
        return(TileID);
    }

    public static class Sprites
    {
        public static Texture2D sheep;
        public static Texture2D blade;
        public static Texture2D spike;
        public static Texture2D background;
        public static Texture2D crosshair;
        public static Texture2D blood;
        public static Texture2D hook;
        public static Texture2D boat;
    }

    public static class Player
    {
        public static Character main;
    }

    public static class Fonts
    {
        public static SpriteFont menu;
    }

    public static class Timer
    {
        private static TimeSpan time = new TimeSpan();

        public static string TimeString()
        {
            // Duration takes the absolute value before formatting.
            return time.Duration().ToString();
        }

        public static void Clear()
        {
            time = TimeSpan.Zero;
        }

        public static void Tick(GameTime gt)
        {
            // The time grows only while Tick is called, until Clear resets it to zero.
            time += gt.ElapsedGameTime;
        }
    }
}

public static class RandomNumber
{
   static int seed = Environment.TickCount;

   /// <summary>
   /// Each thread gets its own Random on first use, seeded from a shared counter that starts at the
   /// tick count and is incremented atomically, so threads that start together still get distinct
   /// seeds.
   /// </summary>
   static ThreadLocal<Random> randomWrapper = new ThreadLocal<Random>(() =>
       new Random(Interlocked.Increment(ref seed))
   );

   public static Random GetThreadRandom()
   {
       return randomWrapper.Value;
   }
}
