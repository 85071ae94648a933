/*
 * Draws a dialog: a background image centred in the viewport, a title near its top-left corner and
 * a description under the title that is word-wrapped to fit the background's width. The
 * constructor fixes the text, textures and fonts. The colour and padding fields are public and can
 * be changed between draws. OnDraw works out the layout again on every call, measures the title
 * with TitleFont and wraps the description with WrapText, which measures with Font. It then draws
 * all three inside its own SpriteBatch Begin and End pair.
 */
using System;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace KingsCupGame
{
    // A background image centred on the screen with a title and a word-wrapped description on it
    class DialogScreen
    {
        String Title;
        String Description;
        Texture2D Background;
        /// <summary>
        /// Font measures and draws the description, and TitleFont draws the title, whose measured
        /// height sets where the description starts.
        /// </summary>
        SpriteFont Font;
        SpriteFont TitleFont;

        public Color TitleColor = Color.White;
        public Color DescriptionColor = Color.White;

        // Offsets inside the background; the description's Y counts from under the title
        public Vector2 TitlePadding = new Vector2(20, 20);
        public Vector2 DescriptionPadding = new Vector2(20, 10);
        /// <summary>
        /// Keeps space clear at the background's right edge, but only when wrapping; it has no Y
        /// part.
        /// </summary>
        public int rightPadding = 20;

        public DialogScreen(String title, String description, Texture2D background, SpriteFont font, SpriteFont titleFont)
        {
            Title = title;
            Description = description;
            Background = background;
            Font = font;
            TitleFont = titleFont;
        }

        // Breaks the text into lines no wider than width, keeping its own line breaks
        String WrapText(String text, float width)
        {
            StringBuilder wrapped = new StringBuilder();
            // Each paragraph between '\n' characters is wrapped on its own and ends with a
            // newline, so an empty paragraph becomes an empty line.
            foreach (String paragraph in text.Split('\n'))
            {
                String line = "";
                foreach (String word in paragraph.Split(' '))
                {
                    String candidate = line.Length == 0 ? word : line + " " + word;
                    // A line's first word is always taken, so a word wider than width stays whole
                    // on its own line. Example: width 100 and line "a b" measuring 90; if "a b c"
                    // measures 110, "a b" is emitted and "c" starts the next line.
                    if (line.Length > 0 && Font.MeasureString(candidate).X > width)
                    {
                        wrapped.Append(line).Append('\n');
                        line = word;
                    }
                    else
                    {
                        line = candidate;
                    }
                }
                wrapped.Append(line).Append('\n');
            }
            // Removes every trailing newline, including those from empty paragraphs at the end of
            // the text.
            return wrapped.ToString().TrimEnd('\n');
        }

        public void OnDraw(GraphicsDevice device, SpriteBatch spriteBatch, GameTime gameTime)
        {
            Viewport viewport = device.Viewport;
            // Integer division puts the background on whole pixels. Example: a 1280x720 viewport
            // and an 800x400 background give (240, 160); a background larger than the viewport
            // gives a negative origin.
            Vector2 origin = new Vector2((viewport.Width - Background.Width) / 2, (viewport.Height - Background.Height) / 2);
            Vector2 titlePosition = origin + TitlePadding;
            Vector2 descriptionPosition = new Vector2(origin.X + DescriptionPadding.X,
                titlePosition.Y + TitleFont.MeasureString(Title).Y + DescriptionPadding.Y);
            // Example: an 800-wide background leaves 800 - 20 - 20 = 760 for each line.
            String text = WrapText(Description, Background.Width - DescriptionPadding.X - rightPadding);

            spriteBatch.Begin();
            spriteBatch.Draw(Background, origin, Color.White);
            spriteBatch.DrawString(TitleFont, Title, titlePosition, TitleColor);
            spriteBatch.DrawString(Font, text, descriptionPosition, DescriptionColor);
            spriteBatch.End();
        }
    }
}
