/*
 * Simulates and draws the player. MoveLeft, MoveRight and Jump only change velocity and flags, and
 * take effect when Update applies timers, gravity, tile collision and the move; Draw then renders
 * the current frame. Aiming is split across calls: CrossHair stores an aim point in direction,
 * FireHook copies it into hookpos and starts a countdown, and Update teleports the player there
 * once 750 ms have passed. spriteRowNumber is shared by the two animation methods and the frame
 * rectangle, and bb is rebuilt from position at the start of each Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameJam
{
    public class Character
    {
        public Texture2D playerSprite;
        Texture2D crosshair;
        public Vector2 position;
        public Vector2 direction;
        Vector2 lastPosition;
        Vector2 velocity;
        Vector2 hookpos = new Vector2(10000, 10000);
        Vector2 origin;
        /// <summary>
        /// Flat box with z = 0, spanning position minus origin to that corner plus the frame size;
        /// the constructor builds it only when a sprite is given, and Update rebuilds it every
        /// call.
        /// </summary>
        public BoundingBox bb;
        float scale = 1f;
        float speed;
        float hookRotationX;
        float hookRotationY;
        float hookDistance;
        TimeSpan hookInterval = TimeSpan.Zero;
        TimeSpan playerInterval = TimeSpan.Zero;
        TimeSpan jumpingInterval = TimeSpan.Zero;
        public TimeSpan hookTimer = TimeSpan.Zero;
        /// <summary>
        /// Countdown during which horizontal velocity is kept; each move call sets it to 100 ms,
        /// and once it is 1 ms or less Update zeroes velocity.X.
        /// </summary>
        TimeSpan last_x_input;
        MovementState movementState;
        Rectangle spriteRect;
        /// <summary>
        /// Changed only when horizontal speed is clamped, so the facing switches after the speed
        /// passes 10; Draw mirrors the sprite when this is false.
        /// </summary>
        bool flipped = false;
        bool jumping = false;
        /// <summary>
        /// True while the walk cycle counts down from frame 3 toward 0.
        /// </summary>
        bool returnFlag = false;
        bool jumpedAlready = false;
        bool fired = false;
        public int spriteRowNumber = 0;

        public Character(Texture2D _texture, Texture2D _crosshair, Vector2 _position, float _scale)
        {
            playerSprite = _texture;
            position = _position;
            crosshair = _crosshair;
            // Frames are 98x78 pixels; spriteRowNumber picks the column, at x = 98 *
            // spriteRowNumber.
            spriteRect = new Rectangle(98 * spriteRowNumber, 0, 98, 78);
            origin = new Vector2(spriteRect.Width / 2, spriteRect.Height / 2);
            if (playerSprite != null)
            {
                // Without a sprite bb stays a default box with both corners at zero, which Main's
                // hazard check treats as no box yet.
                bb = new BoundingBox(new Vector3(_position - origin, 0), new Vector3(position - origin + new Vector2(spriteRect.Width, spriteRect.Height), 0));
            }
        }

        public void Jump()
        {
            if (jumping == false)
            {
                // The push happens once per airborne stretch; jumping is cleared only by the
                // vertical collision case in Update.
                velocity -= new Vector2(0, 8);
            }
            jumping = true;
        }

        public void MoveLeft()
        {
            // Each call adds 1, so a held key builds speed until Update caps it at 10.
            velocity += new Vector2(-1, 0);
            last_x_input = TimeSpan.FromMilliseconds(100);
        }

        public void MoveRight()
        {
            velocity += new Vector2(1, 0);
            last_x_input = TimeSpan.FromMilliseconds(100);
        }

        /// <summary>
        /// Every 100 ms this steps spriteRowNumber back and forth over 0 to 3. At either end the
        /// step only flips returnFlag and keeps the interval, so the next call moves on at once: 0,
        /// 1, 2, 3, flip, 2, 1, 0, flip, 1.
        /// </summary>
        public void WalkingAnimation(GameTime gameTime)
        {
            playerInterval += gameTime.ElapsedGameTime;
            if (playerInterval >= TimeSpan.FromMilliseconds(100))
            {
                if (spriteRowNumber == 0 && returnFlag == true)
                {
                    returnFlag = false;
                }
                else if (spriteRowNumber == 3 && returnFlag == false)
                {
                    returnFlag = true;
                }
                else if (returnFlag == true)
                {
                    spriteRowNumber -= 1;
                    playerInterval = TimeSpan.Zero;
                }
                else if (returnFlag == false)
                {
                    spriteRowNumber += 1;
                    playerInterval = TimeSpan.Zero;
                }
                // A frame above the walk range, such as 5 left from jumping, becomes 4 or 6 above
                // and restarts here at 0.
                if (spriteRowNumber > 3)
                {
                    spriteRowNumber = 0;
                }
            }
        }

        /// <summary>
        /// Every 95 ms any frame other than 4 or 5 becomes 4, 4 becomes 5, and 5 is held until
        /// landing.
        /// </summary>
        public void JumpingAnimation(GameTime gameTime)
        {
            jumpingInterval += gameTime.ElapsedGameTime;

            if (jumpingInterval >= TimeSpan.FromMilliseconds(95))
            {
                if (spriteRowNumber == 4)
                {
                    spriteRowNumber = 5;
                    jumpingInterval = TimeSpan.Zero;
                }
                else if (spriteRowNumber == 5)
                {
                    jumpingInterval = TimeSpan.Zero;
                }
                else
                {
                    spriteRowNumber = 4;
                    jumpingInterval = TimeSpan.Zero;
                }
            }
        }

        /// <summary>
        /// The crosshair sits 70 px from the player along the stick, with Y negated because screen
        /// Y grows downward; the 300 px aim point is stored for FireHook and for Main's hook
        /// drawing.
        /// </summary>
        public void CrossHair(float X, float Y, SpriteBatch sb)
        {
            sb.Draw(crosshair, new Rectangle((int)position.X + (int)(X * 70), (int)position.Y + (int)(-Y * 70), crosshair.Width, crosshair.Height), Color.White);
            direction = CalcVector(X, Y);
        }

        /// <summary>
        /// Copies the aim point into hookpos and, when Resources.CheckMapCD returns true and no
        /// hook is in flight, starts the countdown that Update watches.
        /// </summary>
        public void FireHook(GameTime gt, bool _fired)
        {
            hookpos = direction;
            if (Resources.CheckMapCD(hookpos))
            {
                if(!fired)
                {
                    hookTimer += gt.ElapsedGameTime;
                    fired = true;
                    hookInterval = TimeSpan.Zero;
                }
            }
        }
        /// <summary>
        /// Returns a world point, not a unit vector, with each part truncated to int; e.g. position
        /// (100, 200) and stick (1, 0.5) give (400, 50).
        /// </summary>
        public Vector2 CalcVector(float X, float Y)
        {
            return new Vector2((int)position.X + (int)(X * 300), (int)position.Y + (int)(-Y * 300));
        }

        public void Update(GameTime gt)
        {
            // Built from the position before this update's move and before any hook teleport, so
            // it trails the drawn sprite by one step.
            bb = new BoundingBox(new Vector3(position - origin, 0), new Vector3(position - origin + new Vector2(spriteRect.Width, spriteRect.Height), 0));
            if (fired)
            {
                hookInterval += gt.ElapsedGameTime;
                if (hookInterval > TimeSpan.FromMilliseconds(750))
                {
                    // The player lands 128 px above the hook point.
                    position = hookpos + new Vector2(0, -128);
                    fired = false;
                    Resources.CheckMapCD(hookpos);
                }
            }
            lastPosition = position;

            // The frame height follows the texture rather than the 78 used in the constructor, and
            // origin is recomputed from this rectangle.
            if (playerSprite != null)
                spriteRect = new Rectangle(98 * spriteRowNumber, 0, 98, playerSprite.Height);
            origin = new Vector2(spriteRect.Width / 2, spriteRect.Height / 2);

            // At about 16 ms per update, one move call keeps velocity.X for roughly seven updates.
            if (last_x_input > TimeSpan.FromMilliseconds(1))
            {
                last_x_input -= gt.ElapsedGameTime;
            }
            else
            {
                velocity.X = 0;
            }

            if (jumping == true)
            {
                JumpingAnimation(gt);
            }
            // On the ground, standing still resets to frame 0; in the air, JumpingAnimation alone
            // sets the frame.
            if (velocity != Vector2.Zero && jumping == false)
            {
                WalkingAnimation(gt);
            }
            else if (jumping == false)
            {
                spriteRowNumber = 0;
            }

            int maxSpeed = 10;
            if (velocity.X > maxSpeed)
            {
                velocity.X = maxSpeed;
                flipped = false;
            }
            else if (velocity.X < -maxSpeed)
            {
                velocity.X = -maxSpeed;
                flipped = true;
            }

            // Gravity adds 0.25 per update, so a jump's -8 would reach its peak after 32 updates.
            velocity.Y += 0.25f;

            // Tile (i, j) has its top-left corner at (i * TileWidth - pos.X, j * TileHeight -
            // pos.Y), with pos half the map size, which puts the map's center at world (0, 0);
            // e.g. 100x50 tiles of 32 px put tile (0, 0) at (-1600, -800). A solid OBB tile counts
            // as hit when that corner lies strictly inside the player box moved by velocity.
            for (int i = 0; i < Resources.map.Width; i++)
            {
                for (int j = 0; j < Resources.map.Height; j++)
                {
                    Vector2 pos = new Vector2(Resources.map.TileWidth * Resources.map.Width / 2, Resources.map.TileHeight * Resources.map.Height / 2);
                    int OBBTileRef = Resources.CheckMap(new Vector2(i, j), "OBB");
                    if (OBBTileRef > 0 && position.Y + origin.Y + velocity.Y > j * Resources.map.TileHeight - pos.Y && position.Y - origin.Y + velocity.Y < j * Resources.map.TileHeight - pos.Y
                        && position.X + origin.X + velocity.X > i * Resources.map.TileWidth - pos.X && position.X - origin.X + velocity.X < i * Resources.map.TileWidth - pos.X)
                    {
                        // Bottom
                        if (OBBTileRef > 0 && position.Y + origin.Y + velocity.Y > j * Resources.map.TileHeight - pos.Y && position.Y - origin.Y + velocity.Y < j * Resources.map.TileHeight - pos.Y
                            && position.X + origin.X > i * Resources.map.TileWidth - pos.X && position.X - origin.X < i * Resources.map.TileWidth - pos.X)
                        {
                            // The corner is inside only after the vertical move, so vertical
                            // motion stops whether falling onto or rising into it; clearing
                            // jumping is what lets Jump push again.
                            velocity.Y = 0;
                            jumping = false;
                        }
                        // Side
                        if (OBBTileRef > 0 && position.Y + origin.Y > j * Resources.map.TileHeight - pos.Y && position.Y - origin.Y < j * Resources.map.TileHeight - pos.Y
                            && position.X + origin.X + velocity.X > i * Resources.map.TileWidth - pos.X && position.X - origin.X + velocity.X < i * Resources.map.TileWidth - pos.X)
                        {
                            // The corner is inside only after the horizontal move, so horizontal
                            // motion stops; a corner meeting both cases stops both.
                            velocity.X = 0;
                        }
                    }
                }
            }
            // Position moves only after every tile check has trimmed velocity.
            position += velocity;
        }

        public void Draw(SpriteBatch sb)
        {
            // Nothing is drawn while playerSprite is null, which Main uses to hide a dead player.
            if (flipped == true)
            {
                if (playerSprite != null)
                    sb.Draw(playerSprite, position, spriteRect, Color.White, 0f, origin, scale, SpriteEffects.None, 0f);
            }
            else
            {
                if (playerSprite != null)
                    sb.Draw(playerSprite, position, spriteRect, Color.White, 0f, origin, scale, SpriteEffects.FlipHorizontally, 0f);
            }
        }
    }
}
