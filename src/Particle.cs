/*
 * One sprite particle that moves by its velocity and turns by its angular velocity on each Update,
 * counting its TTL down until the owner removes it. Flame, Smoke and Fadeout particles fade their
 * alpha over the last 255 updates of their life, and Flame and Smoke also grow. Particles with no
 * effect are kept white.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

/// <summary>
/// DrawMode picks the back or front pass of the particle system, and DrawEffect picks additive or
/// normal blending within that pass.
/// </summary>
public enum DrawMode { Back, Front }
public enum DrawEffect { Normal, Additive }
public enum Effects { None, Flame, Smoke, Fadeout }

public class Particle
{
    public Texture2D Texture { get; set; }
    public Vector2 Position { get; set; }
    public Vector2 Velocity { get; set; }
    public float Angle { get; set; }
    public float AngularVelocity { get; set; }
    public Color Color { get; set; }
    public float Size { get; set; }
    public int TTL { get; set; }
    public int Org_TTL { get; set; }

    public bool smoke { get; set; }
    public bool flame_effect { get; set; }

    /// <summary>
    /// init overwrites this with the TTL, at most 255, so the fade starts from the lifetime value.
    /// </summary>
    public int Alpha = 100;

    private Effects effect;
    public DrawMode drawMode;
    public DrawEffect drawEffect;

    Random random = new Random();

    public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl, Effects _effect, DrawMode _DrawMode)
    {
        // Without an explicit draw effect, the particle uses DrawEffect.Normal.
        init(texture, position, velocity, angle, angularVelocity, color, size, ttl, _effect, _DrawMode, DrawEffect.Normal);
    }

    public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl, Effects _effect, DrawMode _DrawMode, DrawEffect _DrawEffect)
    {
        init(texture, position, velocity, angle, angularVelocity, color, size, ttl, _effect, _DrawMode, _DrawEffect);
    }

    private void init(Texture2D texture, Vector2 position, Vector2 velocity,
    float angle, float angularVelocity, Color color, float size, int ttl, Effects _effect, DrawMode _DrawMode, DrawEffect _DrawEffect)
    {
        Texture = texture;
        Position = position;
        Velocity = velocity;
        Angle = angle;
        AngularVelocity = angularVelocity;
        Color = color;
        Size = size;
        TTL = ttl;
        Org_TTL = ttl;
        // Alpha begins at the TTL, at most 255, so it reaches zero as the TTL does; a TTL over 255
        // draws fully opaque until it fades below that.
        Alpha = Math.Min(Org_TTL, 255);

        drawMode = _DrawMode;
        drawEffect = _DrawEffect;

        effect = _effect;
    }

    public void Update()
    {
        TTL--;
        Position += Velocity;
        Angle += AngularVelocity;

        if (effect == Effects.Flame || effect == Effects.Smoke || effect == Effects.Fadeout)
        {
            // Alpha falls only once TTL is below 255; with TTL 100, both count down together from
            // 100 and reach zero on the same update.
            if (TTL < 255)
            {
                Alpha--;
            }

            // Replaces whatever colour the constructor set, so only the alpha from Alpha carries
            // through.
            Color = new Color(255, 255, 255, Alpha);

            if (effect == Effects.Flame || effect == Effects.Smoke) { Size += 0.004f; }
        }
        else
        {
            // A particle with no effect ignores its construction colour and is drawn opaque white.
            Color = Color.White;
        }
    }

    public void Draw(SpriteBatch spriteBatch)
    {
        Rectangle sourceRectangle = new Rectangle(0, 0, Texture.Width, Texture.Height);
        Vector2 origin = new Vector2(Texture.Width / 2, Texture.Height / 2);

        // Smoke grows by a further 0.1% of its size each time it is drawn, so its growth depends
        // on how often Draw runs as well as on updates.
        if (effect == Effects.Smoke)
        {
            Size += (Size * 0.001f);
        }

        spriteBatch.Draw(Texture, Position, sourceRectangle, Color, Angle, origin, Size, SpriteEffects.None, 1.0f);
    }
}
