/*
 * Tracks one card rank across its four suits. chooseCard draws a suit at random without
 * replacement, and chooseInstruction picks a random title and instruction pair. OnDraw then builds
 * a DialogScreen that shows the matching texture. Once the last King has been drawn, it shows a
 * game-over message instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace KingsCupGame
{
    // Class that combines DialogScreen and a card image
    class PlayingCard
    {
        // Possible instructions for the card
        List<String> CardInstructions;
        List<String> CardTitles;

        // Model of the original card (just used for numbers)
        public String CardNumber;

        // Suits still remaining for this card
        public List<CardSuit> suits;

        Random rand;

        // Content manager
        ContentManager Content;

        // Fonts
        SpriteFont Font;
        SpriteFont TitleFont;

        // Currently assigned instruction and card
        public CardSuit CurrentCard;
        public String CurrentInstruction;
        public String CurrentTitle;

        public void chooseCard()
        {
            // Next's upper bound is exclusive, so the index stays in range while suits has items;
            // when suits is empty, suits[0] throws.
            int cardToRemove = rand.Next(0, suits.Count);
            CardSuit thisCard = suits[cardToRemove];
            suits.RemoveAt(cardToRemove);
            CurrentCard = thisCard;
        }

        public void chooseInstruction()
        {
            // Titles are read with the same index, so the two lists must line up one-to-one and
            // titles must be at least as long as instructions.
            int thisInstruction = rand.Next(0, CardInstructions.Count);
            CurrentInstruction = CardInstructions[thisInstruction];
            CurrentTitle = CardTitles[thisInstruction];
        }


        public PlayingCard(ContentManager content, String number, List<String> titles, List<String> instructions, SpriteFont font, SpriteFont titlefont)
        {
            // The suit order does not matter, because chooseCard picks an index at random.
            List<CardSuit> values = new List<CardSuit>();
            values.Add(CardSuit.Clubs);
            values.Add(CardSuit.Hearts);
            values.Add(CardSuit.Diamonds);
            values.Add(CardSuit.Spades);

            suits = values;
            rand = new Random();

            CardNumber = number;
            CardTitles = titles;
            CardInstructions = instructions;

            Font = font;
            TitleFont = titlefont;

            Content = content;
        }

        // Drawing method
        public void OnDraw(GraphicsDevice device, SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Every chooseCard call removes one suit, so an empty King list means all four Kings
            // have been drawn.
            if (CardNumber == "King" && suits.Count == 0)
            {
                // So I can make some things black
                DialogScreen KingsCupDialog = new DialogScreen("Game Over!", "Drink all the contents of the King's Cup.",
                    Content.Load<Texture2D>("Textures\\" + CardNumber + CurrentCard), Font, TitleFont);

                KingsCupDialog.DescriptionColor = Color.Black;
                KingsCupDialog.TitleColor = Color.Black;

                KingsCupDialog.OnDraw(device, spriteBatch, gameTime);
            }
            else
            {
                // A new DialogScreen is created on every draw, but ContentManager caches the
                // loaded texture.
                DialogScreen cardDialog = new DialogScreen(CurrentTitle, CurrentInstruction,
                    Content.Load<Texture2D>("Textures\\" + CardNumber + CurrentCard), Font, TitleFont);

                cardDialog.DescriptionColor = Color.Black;
                cardDialog.TitleColor = Color.Black;

                cardDialog.OnDraw(device, spriteBatch, gameTime);
            }
        }
    }
}
