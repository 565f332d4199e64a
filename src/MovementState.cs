/*
 * Named movement modes: idle, walking, jumping and sliding.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;

internal enum MovementState
{
    Idle,
    Walking,
    Jumping,
    Sliding
}
