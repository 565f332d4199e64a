/*
 * A textured sprite drawn centred on its position, optionally spinning by a random amount on each
 * update. It gets one collision shape at construction: a sphere if it spins, a box otherwise.
 * Nothing in the class moves that shape afterwards.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

public class Entity
{
    Texture2D entitySprite;
    Vector2 position;

    Vector2 origin;
    float rot;
    float rotRate;
    float scale = 1;

    public BoundingBox bb;
    public BoundingSphere bs;

    bool isRotating;

    Rectangle spriteRect;

    public Entity(Texture2D _texture, Vector2 _position, float _rot, bool _isRotating)
    {
        entitySprite = _texture;
        position     = _position;

        spriteRect = new Rectangle(0, 0, _texture.Width, _texture.Height);

        rot         = _rot;
        // A random value in [0,1) radians, added to rot on every Update of a spinning entity.
        rotRate     = (float)RandomNumber.GetThreadRandom().NextDouble();
        isRotating  = _isRotating;

        origin = new Vector2(spriteRect.Width / 2, spriteRect.Height / 2);

        if (isRotating)
        {
            // Draw rotates around origin at position, so the drawn centre, and the sphere's,
            // sits at position.
            bs = new BoundingSphere(new Vector3(position, 0), spriteRect.Width / 2);
        }
        else
        {
            // Covers the unscaled, unrotated drawn area: a 64x32 texture at (100,100) has origin
            // (32,16) and spans (68,84) to (132,116).
            bb = new BoundingBox(new Vector3(position - origin, 0), new Vector3(position.X - origin.X + entitySprite.Width, position.Y - origin.Y + entitySprite.Height, 0));
        }
    }

    public void Update(GameTime gt)
    {
        if (isRotating) { rot += rotRate; }
    }

    public void Draw(SpriteBatch sb)
    {
        sb.Draw(entitySprite, position, spriteRect, Color.White, rot, origin, scale, SpriteEffects.None, 0f);
    }
}
