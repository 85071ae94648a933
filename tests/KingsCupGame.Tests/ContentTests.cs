/*
 * Starts a game and checks that it reaches its title screen with a 1280x720 viewport and the theme
 * cue playing. It then loads, on the game thread, every card texture, sound cue and music category
 * that the game only asks for later. This way a missing asset fails here and not partway through
 * play.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace KingsCupGame.Tests
{
    public class ContentTests
    {
        // The title screen, after Initialize and LoadContent have loaded their assets
        [Fact]
        public void TitleScreenStartsWithEveryAssetAndCue()
        {
            using (var driver = new GameDriver())
            {
                driver.Seconds(1);
                Assert.False(driver.Get<bool>("gameStarted"));
                Assert.Equal(new Microsoft.Xna.Framework.Rectangle(0, 0, 1280, 720), driver.Game.GraphicsDevice.Viewport.Bounds);
                Assert.True(driver.Get<Cue>("ThemeSong").IsPlaying);

                // What the game loads only later: card faces when a dialog draws, cues on events
                driver.OnGameThread(() =>
                {
                    // Each rank in AvailableCards is paired with every CardSuit, and the texture
                    // name joins the rank's CardNumber with the suit's enum name.
                    foreach (PlayingCard rank in driver.Get<List<PlayingCard>>("AvailableCards"))
                        foreach (CardSuit suit in Enum.GetValues<CardSuit>())
                            driver.Game.Content.Load<Texture2D>("Textures\\" + rank.CardNumber + suit);
                    foreach (string cue in new[] { "click", "shuffle", "cardFlip", "pour", "drinking" })
                        driver.Get<SoundBank>("soundBank").GetCue(cue);
                    driver.Get<AudioEngine>("engine").GetCategory("Music");
                });
            }
        }
    }
}
