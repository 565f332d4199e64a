/*
 * Keeps a list of live particles and adds to it through emitters, each of which sets speed, size,
 * lifetime, effect and draw pass. Update ages particles and drops the expired ones. DrawBack and
 * DrawFront each begin and end their own SpriteBatch runs under the given transform, one with
 * additive blending and one with the default blend. The caller must not already have that batch
 * begun.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;


public class Particles
{
    private List<Particle> particles;
    private Vector2 position;
    private Vector2 velocity;
    private float s_rot;

    float shootAngle;

    private TimeSpan cooldownBlood = new TimeSpan();

    Random random = new Random();

    public Particles()
    {
        particles = new List<Particle>();
    }

    public int Count()
    {
        return particles.Count();
    }

    public void Start_Effect_FlameThrower(Texture2D Texture, Vector2 Location, float rotation, float size, int particles)
    {
        // The loop runs once per whole unit of size, rounded up (2.5 gives three tries), and two
        // tries in three add a particle moving at speed 2 along rotation plus s_rot.
        for (int i = 0; i < size; i++)
        {
            if (random.Next(1, 4) > 1)
            {
                this.particles.Add(new Particle(Texture, Location, new Vector2((float)Math.Cos(rotation + s_rot) * 2.0f, (float)Math.Sin(rotation + s_rot) * 2.0f),
                 0.0f, 0.0f, Color.White, size, 50, Effects.None, DrawMode.Front, DrawEffect.Additive));
            }
        }
    }

    public void Skid(Texture2D Texture, Vector2 Location, float rotation, float size)
    {
        // A stationary mark with TTL 500: it stays opaque for about 246 updates, until TTL drops
        // below 255, then fades over the rest.
        particles.Add(new Particle(Texture, Location, Vector2.Zero,
        rotation, 0.0f, Color.White, size, 500, Effects.Fadeout, DrawMode.Back));
    }

    public void BloodSplatter(Texture2D Texture, Vector2 Location, float rotation, float size)
    {
        for (int i = 0; i < 1000; i++)
        {
            // Adds 1000 particles. Each velocity component is the difference of two values in
            // [0,1), so it lies in (-1,1), then is scaled by 13. Scale is half the given size
            // times 0 to 0.49, so size 2 gives 0 to 0.49.
            particles.Add(new Particle(Texture, Location, new Vector2((float)(RandomNumber.GetThreadRandom().NextDouble() - RandomNumber.GetThreadRandom().NextDouble()), (float)(RandomNumber.GetThreadRandom().NextDouble() - RandomNumber.GetThreadRandom().NextDouble())) * 13.0f,
             (float)(RandomNumber.GetThreadRandom().NextDouble()), (float)(RandomNumber.GetThreadRandom().NextDouble()), Color.White, (size * 0.5f) * (RandomNumber.GetThreadRandom().Next(0, 50) * 0.01f), 350, Effects.Fadeout, DrawMode.Back));
        }
    }

    public void CreateExplosion(Texture2D texture, Vector2 position, float size)
    {
        // Size sets both the count and the scale: size 10 gives 40 particles of scale 0.5. Each is
        // 0.29 radians past the last, spanning about 1.85 turns, with a random speed below 1.
        int num = (int)(size * 4);
        double angle = 0;

        for (int i = 0; i < num; i++)
        {
            angle += 0.29f;
            particles.Add(new Particle(texture, position, new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) * (float)random.NextDouble(),
             0.0f, 0.0f, Color.White, (size / 20), 100, Effects.Flame, DrawMode.Front, DrawEffect.Additive));
        }
    }

    public void Smoke(Texture2D texture, Vector2 position, float size)
    {
        // The direction angle lies in [0,1) radians, and x and y take separate random factors, so
        // neither velocity component is ever negative.
        double angle = random.NextDouble();
        particles.Add(new Particle(texture, position, new Vector2((float)Math.Cos(angle) * (float)random.NextDouble(), (float)Math.Sin(angle) * (float)random.NextDouble()),
         0.0f, 0.0f, Color.White, (size / 10), 50, Effects.Smoke, DrawMode.Front, DrawEffect.Additive));
    }

    public void ShootParticle(Texture2D texture, Vector2 position, float size)
    {
        // shootAngle persists between calls, so successive shots turn 0.06 radians each and sweep
        // a full circle in about 105 calls. The constructor used here gives DrawEffect.Normal.
        shootAngle += 0.06f;

        particles.Add(new Particle(texture, position, new Vector2((float)Math.Cos(shootAngle), (float)Math.Sin(shootAngle)), (float)random.NextDouble(),
        0.0f, Color.White, size , 2000, Effects.Flame, DrawMode.Front));
    }

    public void Update(GameTime gameTime)
    {
        cooldownBlood += gameTime.ElapsedGameTime;

        for (int i = 0; i < particles.Count; i++)
        {
            particles[i].Update();

            // RemoveAt shifts later particles down, so i is stepped back to update the one that
            // moved into this slot.
            if (particles[i].TTL <= 0)
            {
                particles.RemoveAt(i);
                i--;
            }

            velocity.Y += 4.25f;
        }
    }

    public void DrawFront(SpriteBatch spritebatch, Matrix transformation)
    {
        if (particles != null)
        {
            // Additive front particles are drawn in their own batch before the normal ones, so
            // normal-blend particles land on top.
            spritebatch.Begin(SpriteSortMode.FrontToBack, BlendState.Additive,
                              null, DepthStencilState.None, RasterizerState.CullNone, null, transformation);

            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].drawMode == DrawMode.Front && particles[i].drawEffect == DrawEffect.Additive)
                {
                    particles[i].Draw(spritebatch);
                }
            }

            spritebatch.End();

            spritebatch.Begin(SpriteSortMode.FrontToBack, null,
                              null, DepthStencilState.None, RasterizerState.CullNone, null, transformation);

            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].drawMode == DrawMode.Front && particles[i].drawEffect == DrawEffect.Normal)
                {
                    particles[i].Draw(spritebatch);
                }
            }

            spritebatch.End();
        }
    }

    public void DrawBack(SpriteBatch spritebatch, Matrix transformation)
    {
        if (particles != null)
        {
            // The same two passes as DrawFront, for Back particles, with back-to-front sorting.
            spritebatch.Begin(SpriteSortMode.BackToFront, BlendState.Additive,
                              null, DepthStencilState.None, RasterizerState.CullNone, null, transformation);

            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].drawMode == DrawMode.Back && particles[i].drawEffect == DrawEffect.Additive)
                {
                    particles[i].Draw(spritebatch);
                }
            }

            spritebatch.End();

            spritebatch.Begin(SpriteSortMode.BackToFront, null,
                              null, DepthStencilState.None, RasterizerState.CullNone, null, transformation);

            for (int i = 0; i < particles.Count; i++)
            {
                if (particles[i].drawMode == DrawMode.Back && particles[i].drawEffect == DrawEffect.Normal)
                {
                    particles[i].Draw(spritebatch);
                }
            }

            spritebatch.End();
        }
    }
}
