/*
 * Holds a card's 3D position and its rotation in radians, and defines the four card suits used by
 * PlayingCard.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace KingsCupGame
{
    public class Card3dImage
    {
        public Vector3 location;
        public float rotation;

        public Card3dImage(float x, float y, float z, int degrees)
        {
            location = new Vector3(x, y, z);
            // The constructor takes degrees, so 90 is stored as about 1.5708.
            rotation = MathHelper.ToRadians(degrees);
        }

        public void DrawCard()
        {
        }
    }

    enum CardSuit
    {
        Hearts,
        Diamonds,
        Spades,
        Clubs
    }
}
