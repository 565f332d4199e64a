/*
 * Runs a level: Init scans the tile map for hazard and start tiles, Update moves the player and
 * handles death, respawn and reaching the end, and Draw renders the boat, map, particles, player,
 * hazards and aim. Hazards live in the shared Resources.entities list and the player in
 * Resources.Player.main, so this screen works on state held in Resources. In each Update the
 * controls feed Character's move methods before Character.Update applies physics. The aim point is
 * set in Draw by CrossHair, so FireHook in Update uses the point from the previous frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    class Main : Screen
    {
        SpriteBatch sb;

        Vector2 boatPos;
        float bg_offset_1 = 0;
        float bg_offset_2 = 0;
        /// <summary>
        /// This field initializer reads Resources.map and Resources.viewport, so both must be
        /// loaded before Main is constructed.
        /// </summary>
        Camera2D camera = new Camera2D( Resources.viewport, Resources.map.TileWidth * Resources.map.Width / 2, Resources.map.TileHeight * Resources.map.Height / 2, 1 );
        GraphicsDevice graphics;
        /// <summary>
        /// True from the first hazard hit until respawn; it blocks the controls and limits the
        /// blood effect to one per death.
        /// </summary>
        bool udead = false;
        bool hookFired = false;
        TimeSpan bloodTimer = TimeSpan.Zero;
        Texture2D blank;
        Vector2 Start;

        public Main( GraphicsDevice _device )
            : base( _device, "Main" )
        {
            sb = new SpriteBatch( _device );

            // A 1x1 white texture that DrawLine scales and tints into solid lines.
            blank = new Texture2D(_device, 1, 1, false, SurfaceFormat.Color);
            blank.SetData(new[] { Color.White });
        }

        public override bool Init()
        {
            boatPos = new Vector2(-3632f, 960f);
            // As in Character's collision, subtracting pos turns tile (i, j) into its top-left
            // corner in world space.
            for (int i = 0; i < Resources.map.Width; i++)
            {
                for (int j = 0; j < Resources.map.Height; j++)
                {
                    Vector2 pos = new Vector2(Resources.map.TileWidth * Resources.map.Width / 2, Resources.map.TileHeight * Resources.map.Height / 2);

                    int spikeMapRef = Resources.CheckMap(new Vector2(i, j), "Spikes");
                    if (spikeMapRef > 0)
                    {
                        // Spikes get half a tile added, which centers them in their tile; blades
                        // stay at the tile corner.
                        Resources.entities.AddLast(new Entity(Resources.Sprites.spike, new Vector2(i * Resources.map.TileWidth - pos.X + Resources.map.TileWidth/2, j * Resources.map.TileHeight - pos.Y + Resources.map.TileHeight/2), 0f, false));
                    }
                    int bladeMapRef = Resources.CheckMap(new Vector2(i, j), "Blades");
                    if (bladeMapRef > 0)
                    {
                        Resources.entities.AddLast(new Entity(Resources.Sprites.blade, new Vector2(i * Resources.map.TileWidth - pos.X, j * Resources.map.TileHeight - pos.Y), 0f, true));
                    }
                    if (Resources.CheckMap(new Vector2(i, j), "Start") > 0)
                    {
                        // If several Start tiles exist, the last one scanned wins.
                        Start = new Vector2(i * Resources.map.TileWidth - pos.X, j * Resources.map.TileHeight - pos.Y);
                    }
                }
            }

            Resources.Player.main.position = Start;

            return base.Init();
        }

        public override void Shutdown()
        {
            base.Shutdown();
        }

        public override void Update( GameTime gameTime )
        {
            camera.Pos = Resources.Player.main.position;

            Resources.Timer.Tick(gameTime);
            // Hazard tests, and the entity updates with them, are skipped while the player box's
            // Min corner is zero, the value of a box never built.
            if (Resources.Player.main.bb.Min != Vector3.Zero)
            {
                foreach (Entity obj in Resources.entities)
                {
                    if (obj.bb.Intersects(Resources.Player.main.bb) && obj.bb.Min != obj.bb.Max)
                    {
                        // Clearing the sprite hides the player, since Character.Draw draws nothing
                        // while it is null.
                        Resources.Player.main.playerSprite = null;
                        if (!udead)
                            Resources.particle.BloodSplatter(Resources.Sprites.blood, Resources.Player.main.position, 0f, 1f);
                        udead = true;
                    }
                    // Hazards test both a box and a sphere; the zero radius or the empty box marks
                    // the shape that is unused.
                    if (obj.bs.Intersects(Resources.Player.main.bb) && obj.bs.Radius > 0)
                    {
                        Resources.Player.main.playerSprite = null;
                        if (!udead)
                            Resources.particle.BloodSplatter(Resources.Sprites.blood, Resources.Player.main.position, 0f, 1f);
                        udead = true;
                    }
                    obj.Update(gameTime);
                }
            }
            // The boat moves 1 px right each update, so its speed follows the frame rate rather
            // than elapsed time.
            boatPos += new Vector2(1f, 0f);

            Resources.particle.Update(gameTime);

            if (udead)
            {
                // After 6 s of game time the player returns to Start with the sheep sprite
                // restored.
                bloodTimer += gameTime.ElapsedGameTime;
                if (bloodTimer >= TimeSpan.FromSeconds(6))
                {
                    Resources.Player.main.position = Start;
                    Resources.Player.main.playerSprite = Resources.Sprites.sheep;
                    bloodTimer = TimeSpan.Zero;
                    udead = false;
                }
            }
            else
            {
                if (Controls.Left())
                {
                    Resources.Player.main.MoveLeft();
                }
                if (Controls.Right())
                {
                    Resources.Player.main.MoveRight();
                }
                if (Controls.Jump() == true)
                {
                    Resources.Player.main.Jump();
                }
                // A trigger value of 0.1 or more counts as pulled, and hookTimer is zeroed on each
                // such frame before FireHook runs.
                if (Controls.FireHook() >= 0.1)
                {
                    hookFired = true;
                    Resources.Player.main.hookTimer = TimeSpan.Zero;
                    Resources.Player.main.FireHook(gameTime, hookFired);
                }
                else
                {
                    hookFired = false;
                }
            }

            // Reaching an End tile opens EndGame, and this check runs while dead too.
            if (Resources.CheckMap(Resources.GetTile(Resources.Player.main.position),"End") > 0)
            {
                ScreenManager.Open("EndGame");
            }

            // Character.Update runs after the controls, so this frame's inputs take effect in the
            // same step.
            Resources.Player.main.Update(gameTime);
            base.Update( gameTime );
        }

        // Method to draw a solid line between point1 and point2, with a given width
        void DrawLine(SpriteBatch batch, Texture2D blank,
              float width, Color color, Vector2 point1, Vector2 point2)
        {
            // The 1x1 texture is scaled to length by width and turned by the line's angle around
            // its top-left, so the width extends to one side; e.g. (0, 0) to (30, 40) gives length
            // 50 at about 0.93 rad.
            float angle = (float)Math.Atan2(point2.Y - point1.Y, point2.X - point1.X);
            float length = Vector2.Distance(point1, point2);

            batch.Draw(blank, point1, null, color,
                       angle, Vector2.Zero, new Vector2(length, width),
                       SpriteEffects.None, 0);
        }

        public override void Draw( GameTime gameTime )
        {
            // The boat is drawn first under the camera transform, so later passes cover it.
            sb.Begin(SpriteSortMode.Deferred, null, null, DepthStencilState.Default, RasterizerState.CullNone, null, camera.GetTransformation());

                sb.Draw(Resources.Sprites.boat, boatPos, null, Color.White, 0f, new Vector2(Resources.Sprites.boat.Width / 2, Resources.Sprites.boat.Height / 2), 2.2f, SpriteEffects.None, 1f);

            sb.End();
            sb.Begin();
                Vector2 pos = new Vector2(Resources.map.TileWidth * Resources.map.Width / 2, Resources.map.TileHeight * Resources.map.Height / 2);
                // The map is drawn without the camera transform, given the viewport area and an
                // offset of half the map plus camera.Pos.
                Resources.map.Draw(sb, new Rectangle(0, 0, Resources.viewport.Width, Resources.viewport.Height), pos + camera.Pos);
            sb.End();

            // Back particles lie on the map, under the player and the hazards.
            Resources.particle.DrawBack(sb,camera.GetTransformation());

            sb.Begin(SpriteSortMode.Deferred, null, null, DepthStencilState.Default, RasterizerState.CullNone, null, camera.GetTransformation());

                // Hazards are drawn after the player and so over it.
                Resources.Player.main.Draw(sb);

                foreach (Entity obj in Resources.entities)
                {
                    obj.Draw(sb);
                }

                if (hookFired)
                {
                    // The hook is drawn at the aim point, turned 89 degrees back from the aim angle.
                    sb.Draw(Resources.Sprites.hook, new Rectangle((int)Resources.Player.main.direction.X, (int)Resources.Player.main.direction.Y, 20, 30), null, Color.White, (float)Math.Atan2(Resources.Player.main.direction.Y - Resources.Player.main.position.Y, Resources.Player.main.direction.X - Resources.Player.main.position.X) - MathHelper.ToRadians(89), new Vector2(10f, 15f), SpriteEffects.None, 0);
                    DrawLine(sb, blank, 2, Color.Red, Resources.Player.main.position, Resources.Player.main.direction);
                }
                else
                {
                    // CrossHair also refreshes the aim point, so while the hook is shown the aim
                    // stays at its last value.
                    Resources.Player.main.CrossHair(Controls.Right_JoyPad_X(), Controls.Right_JoyPad_Y(), sb);
                }

            sb.End();

            // Front particles are drawn over everything.
            Resources.particle.DrawFront(sb,camera.GetTransformation());
        }

        public override void Reinitialize()
        {
            base.Reinitialize();
        }
    }
}
