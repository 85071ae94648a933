/*
 * Plays the game through GameDriver. Tests press buttons and push sticks on the virtual pad a few
 * frames at a time, then read the game's private fields by name through reflection to check menus,
 * the card ring, the music fade and the trial limits. Helpers build shared starting points:
 * Playing gets into the card ring, DrawOneAndGoToTheStartMenu leaves a game in progress, and
 * OnlyKingsLeft edits the game's lists directly to reach the end of a game quickly. Menu rows are
 * checked by number, and which rows exist depends on trial mode and on whether a game is in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace KingsCupGame.Tests
{
    // The game played through the game-pad stand-in, one test for each thing it does (the title
    // screen is in ContentTests), then the rules these rest on
    public class GameTests
    {
        /// <summary>
        /// These use Y up, as the pad's Hold does; in the menus Down moves to the next row and Up
        /// to the previous one, both wrapping.
        /// </summary>
        static readonly Vector2 Up = new Vector2(0, 1), Down = new Vector2(0, -1), Left = new Vector2(-1, 0), Right = new Vector2(1, 0);

        // Start, then Start Game: the card ring
        static GameDriver Playing(bool fullVersion = false)
        {
            var driver = new GameDriver(fullVersion);
            driver.Press(Buttons.Start);
            driver.Press(Buttons.A);
            if (driver.Get<bool>("DrawStartMenu"))
            {
                // Disposes before failing because Assert.Fail throws, so the caller's using block
                // never receives this driver.
                driver.Dispose();
                Assert.Fail("Start Game did not close the start menu");
            }
            return driver;
        }

        // The row, or card, that is highlighted after each push of the left stick
        static int[] Moves(GameDriver driver, string field, params Vector2[] sticks)
        {
            var rows = new List<int>();
            foreach (Vector2 stick in sticks)
            {
                // Each push is a full press and release of 8 frames, so each entry records one
                // step; a held stick would repeat.
                driver.Stick(stick);
                rows.Add(driver.Get<int>(field));
            }
            return rows.ToArray();
        }

        // A card drawn and its dialog dismissed, then the pause menu's Main Menu: the start menu
        static void DrawOneAndGoToTheStartMenu(GameDriver driver)
        {
            // The first A draws a card and the second dismisses its dialog. Up from the pause
            // menu's first row then wraps to its last row, Main Menu.
            driver.Press(Buttons.A);
            driver.Press(Buttons.A);
            driver.Press(Buttons.Start);
            driver.Stick(Up);
            driver.Press(Buttons.A);
            Assert.True(driver.Get<bool>("DrawStartMenu"));
        }

        // The cues started since the game had played this many
        static void AssertPlayed(GameDriver driver, int since, params string[] names)
        {
            // Only checks that each name appears after index since; order and repeats are not
            // checked, and a cue played before since does not count.
            foreach (string name in names)
                Assert.Contains(name, driver.Played.Skip(since));
        }

        static List<PlayingCard> Ranks(GameDriver driver)
        {
            return driver.Get<List<PlayingCard>>("AvailableCards");
        }

        static PlayingCard Drawn(GameDriver driver)
        {
            // currentDialogCard indexes the list of ranks, not the ring of card images.
            return Ranks(driver)[driver.Get<int>("currentDialogCard")];
        }

        // Leaves the King alone in play, with this many suits, as when every other rank is spent
        static void OnlyKingsLeft(GameDriver driver, int kings)
        {
            // The three lists are cut together: only the King rank stays, its suits are trimmed
            // from the front to kings entries, and the ring keeps its first kings images. Example:
            // kings 1 removes 3 suits and 51 of the 52 images. This assumes a fresh deal.
            Ranks(driver).RemoveAll(rank => rank.CardNumber != "King");
            Ranks(driver)[0].suits.RemoveRange(0, 4 - kings);
            driver.Get<List<Card3dImage>>("Cards").RemoveRange(kings, 52 - kings);
        }

        [Fact]
        public void StartOpensTheStartMenuForThatPad()
        {
            using (var driver = new GameDriver())
            {
                // Counts the cues played so far so that only cues from the Start press are
                // checked.
                int before = driver.Played.Count;
                driver.Press(Buttons.Start);
                Assert.True(driver.Get<bool>("DrawStartMenu"));
                // Records which pad pressed Start; the virtual pad reads as PlayerIndex.One.
                Assert.Equal(PlayerIndex.One, driver.Get<PlayerIndex>("_player"));
                AssertPlayed(driver, before, "click", "shuffle");
            }
        }

        [Fact]
        public void StartMenuMovesSkipsWrapsAndActs()
        {
            using (var driver = new GameDriver())
            {
                driver.Press(Buttons.Start);
                // Trial, no game in progress: Start Game, Purchase, Quit
                Assert.Equal(new[] { 2, 4, 1, 4 }, Moves(driver, "StartMenuSelected", Down, Down, Down, Up));

                // A on row 4, then B and Back, each after reopening with Start, all leave the game
                // unstarted, and Back does not open the buy screen here.
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("gameStarted"));
                driver.Press(Buttons.Start);
                driver.Press(Buttons.B);
                Assert.False(driver.Get<bool>("gameStarted"));
                driver.Press(Buttons.Start);
                driver.Press(Buttons.Back);
                Assert.False(driver.Get<bool>("gameStarted"));
                Assert.False(driver.Get<bool>("drawBuyMe"));

                driver.Press(Buttons.Start);
                // The highlight is on row 4 when the menu reopens, so one Down wraps to row 1,
                // Start Game.
                driver.Stick(Down);
                Assert.Equal(1, driver.Get<int>("StartMenuSelected"));
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawStartMenu"));
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);

                // Back from a game the music fades in again, and Resume goes on with the same ring
                driver.Seconds(1);
                // During play the theme stays paused; it plays again at full volume within half a
                // second of reaching the start menu.
                Assert.True(driver.Get<Cue>("ThemeSong").IsPaused);
                DrawOneAndGoToTheStartMenu(driver);
                driver.Seconds(0.5);
                Assert.False(driver.Get<Cue>("ThemeSong").IsPaused);
                Assert.True(driver.Get<float>("themeSongVolume") >= 1f);
                driver.Press(Buttons.A);
                // The count is 51, not 52, because the drawn card was not dealt back.
                Assert.Equal(51, driver.Get<List<Card3dImage>>("Cards").Count);
            }
        }

        [Fact]
        public void StartMenuRowsFollowTrialAndGameInProgress()
        {
            // Trial with a game in progress: all four rows, and New Game leads to the purchase flow
            using (var driver = Playing())
            {
                DrawOneAndGoToTheStartMenu(driver);
                // A game in progress adds row 3, so four Downs from row 1 visit all four rows and
                // wrap.
                Assert.Equal(new[] { 2, 3, 4, 1 }, Moves(driver, "StartMenuSelected", Down, Down, Down, Down));
                driver.Stick(Up);
                driver.Stick(Up);
                // Two Ups from row 1 go to 4 and then 3, New Game; in trial, A there opens the buy
                // warning and the ring stays at 51.
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("drawBuyWarning"));
                Assert.Equal(51, driver.Get<List<Card3dImage>>("Cards").Count);
            }
            // Full version with a game in progress: Purchase hidden, New Game deals a fresh deck
            using (var driver = Playing(fullVersion: true))
            {
                DrawOneAndGoToTheStartMenu(driver);
                // The full version drops row 2, so Down from 1 goes to 3, and Up from 1 wraps to
                // 4.
                Assert.Equal(new[] { 3, 4, 1, 4 }, Moves(driver, "StartMenuSelected", Down, Down, Down, Up));
                driver.Stick(Up);
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawStartMenu"));
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);
                // A fresh deal restores 52 images and 13 ranks.
                Assert.Equal(13, Ranks(driver).Count);
            }
        }

        [Fact]
        public void CardRingBlinksMovesAndOrbits()
        {
            using (var driver = Playing())
            {
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);
                int blinks = 0;
                for (int i = 0; i < 64; i++)
                {
                    bool red = driver.Get<bool>("drawRed");
                    driver.Frames(1);
                    if (driver.Get<bool>("drawRed") != red)
                        blinks++;
                }
                // Three or four changes in 64 frames, about a second, limit how often the
                // highlight toggles without depending on where the toggle falls.
                Assert.InRange(blinks, 3, 4);
                Assert.True(driver.Get<Cue>("ThemeSong").IsPaused);
                Assert.Equal(0f, driver.Get<float>("themeSongVolume"));

                // These visit 0, 1, 0, 51 and 0: left from the first card wraps to the last of 52,
                // and right wraps back.
                Assert.Equal(new[] { 1, 0, 51, 0 }, Moves(driver, "selected", Right, Left, Left, Right));

                // Held right for two seconds: a step at once, then repeats that come faster
                driver.Hold(0, Right);
                driver.Seconds(2);
                driver.Hold(0);
                driver.Frames(4);
                // The range 5 to 8 over two seconds plus the release frames checks that repeats
                // happen without fixing their timing.
                Assert.InRange(driver.Get<int>("selected"), 5, 8);

                Vector3 camera = driver.Get<Vector3>("cameraPosition");
                driver.Hold(0, default, Right);
                driver.Frames(30);
                driver.Hold(0);
                driver.Frames(4);
                Vector3 moved = driver.Get<Vector3>("cameraPosition");
                Assert.NotEqual(camera, moved);
                // The right stick orbits the camera: its position changes but stays 0.5 from the
                // vertical axis, to three places, at a height of exactly 0.18.
                Assert.Equal(0.5f, new Vector2(moved.X, moved.Z).Length(), 3);
                Assert.Equal(0.18f, moved.Y);
            }
        }

        [Fact]
        public void DrawingACardShowsARuleOfItsRank()
        {
            using (var driver = Playing())
            {
                int before = driver.Played.Count;
                driver.Press(Buttons.A);
                Assert.Equal(51, driver.Get<List<Card3dImage>>("Cards").Count);
                Assert.True(driver.Get<bool>("MenuUp"));
                PlayingCard drawn = Drawn(driver);
                // The drawn suit leaves its rank's four, leaving 3, and becomes CurrentCard.
                Assert.Equal(3, drawn.suits.Count);
                Assert.DoesNotContain(drawn.CurrentCard, drawn.suits);
                Assert.False(string.IsNullOrEmpty(drawn.CurrentTitle));
                Assert.False(string.IsNullOrEmpty(drawn.CurrentInstruction));
                AssertPlayed(driver, before, "cardFlip");
                // The dialog is still up after 10 idle frames, so only a press dismisses it.
                driver.Frames(10);
                Assert.True(driver.Get<bool>("MenuUp"));
            }
        }

        [Fact]
        public void DismissingClosesTheDialogAndASpentRankLeavesPlay()
        {
            using (var driver = Playing())
            {
                // Every rank but the King down to its last suit, and the King out of play
                Ranks(driver).RemoveAll(rank => rank.CardNumber == "King");
                foreach (PlayingCard rank in Ranks(driver))
                    rank.suits.RemoveRange(1, 3);
                driver.Press(Buttons.A);
                PlayingCard drawn = Drawn(driver);
                // The emptied rank stays listed while its dialog is open and leaves only on
                // dismissal, leaving 11.
                Assert.Contains(drawn, Ranks(driver));
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("MenuUp"));
                Assert.DoesNotContain(drawn, Ranks(driver));
                Assert.Equal(11, Ranks(driver).Count);
            }
        }

        [Fact]
        public void PauseMenuMovesClosesAndFadesTheMusicFaster()
        {
            using (var driver = Playing())
            {
                driver.Press(Buttons.A);
                // The volume is set to 1 before each 12-frame window so both fades start from the
                // same level and only their rates differ.
                driver.Set("themeSongVolume", 1f);
                driver.Frames(12);
                float playFade = 1f - driver.Get<float>("themeSongVolume");
                driver.Press(Buttons.Start);
                Assert.True(driver.Get<bool>("DrawInGameMenu"));
                driver.Set("themeSongVolume", 1f);
                driver.Frames(12);
                float pauseFade = 1f - driver.Get<float>("themeSongVolume");
                // The pause-menu fade must be more than 1.4 times the in-play fade over the same
                // frames.
                Assert.True(pauseFade > playFade * 1.4f, pauseFade + " against " + playFade);

                // In trial, with a game in progress, all five rows exist, and Down wraps from 5 to
                // 1.
                Assert.Equal(new[] { 2, 3, 4, 5, 1 }, Moves(driver, "inGameMenuSelected", Down, Down, Down, Down, Down));
                // B and Back each close the pause menu.
                driver.Press(Buttons.B);
                Assert.False(driver.Get<bool>("DrawInGameMenu"));
                driver.Press(Buttons.Start);
                driver.Press(Buttons.Back);
                Assert.False(driver.Get<bool>("DrawInGameMenu"));

                // Trial: New Game leads to the purchase flow and keeps the ring as it is
                driver.Press(Buttons.Start);
                // Two Downs from row 1 reach row 3, New Game.
                driver.Stick(Down);
                driver.Stick(Down);
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("drawBuyWarning"));
                Assert.Equal(51, driver.Get<List<Card3dImage>>("Cards").Count);
                driver.Press(Buttons.B);
                // After B, two Ups from row 3 reach row 1, whose A closes the pause menu and
                // leaves the drawn card's dialog up.
                driver.Stick(Up);
                driver.Stick(Up);
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawInGameMenu"));
                Assert.True(driver.Get<bool>("MenuUp"));
            }
        }

        [Fact]
        public void FullVersionPauseMenuSkipsPurchaseAndDealsAFreshDeck()
        {
            using (var driver = Playing(fullVersion: true))
            {
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                driver.Press(Buttons.Start);
                // With Purchase gone, one Down from row 1 reaches row 3, New Game.
                driver.Stick(Down);
                Assert.Equal(3, driver.Get<int>("inGameMenuSelected"));
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawInGameMenu"));
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);
                Assert.Equal(13, Ranks(driver).Count);
                // A new deal leaves no dialog up.
                Assert.False(driver.Get<bool>("MenuUp"));
            }
        }

        [Fact]
        public void HowToPlayReturnsToThePauseMenu()
        {
            using (var driver = Playing())
            {
                driver.Press(Buttons.Start);
                // Two Ups from row 1 wrap to 5 and then 4, How to Play.
                driver.Stick(Up);
                driver.Stick(Up);
                Assert.Equal(4, driver.Get<int>("inGameMenuSelected"));
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("drawHelpMenu"));
                driver.Frames(10);
                // A closes the help and returns to the pause menu, not to play.
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("drawHelpMenu"));
                Assert.True(driver.Get<bool>("DrawInGameMenu"));
            }
        }

        [Fact]
        public void AWholeGameEndsWithTheFourthKingAndNewGameDealsAgain()
        {
            using (var driver = Playing(fullVersion: true))
            {
                int kings = 0;
                // Draws and dismisses until game over. The first three Kings each play pour and
                // the fourth plays drinking.
                while (!driver.Get<bool>("DrawGameOverMenu"))
                {
                    int before = driver.Played.Count;
                    driver.Press(Buttons.A);
                    PlayingCard drawn = Drawn(driver);
                    if (drawn.CardNumber == "King")
                        AssertPlayed(driver, before, ++kings < 4 ? "pour" : "drinking");
                    driver.Press(Buttons.A);
                    // After each dismissal no rank other than the King is left with no suits; the
                    // King may be.
                    Assert.DoesNotContain(Ranks(driver), rank => rank.suits.Count == 0 && rank.CardNumber != "King");
                }
                Assert.Equal(4, kings);
                Assert.True(driver.Get<bool>("GameOver"));
                // At game over the ring holds exactly as many images as the suits still listed, so
                // the ring and the ranks stay in step.
                Assert.Equal(Ranks(driver).Sum(rank => rank.suits.Count), driver.Get<List<Card3dImage>>("Cards").Count);

                // A on the game-over menu's default row deals a fresh 52-card deck.
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawGameOverMenu"));
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);
                Assert.Equal(13, Ranks(driver).Count);

                // The new game goes on after the start menu's Resume
                DrawOneAndGoToTheStartMenu(driver);
                driver.Press(Buttons.A);
                Assert.Equal(51, driver.Get<List<Card3dImage>>("Cards").Count);
            }
        }

        [Fact]
        public void TheFourthKingEndsTheGameAndTheStartMenuThenDealsAFreshDeck()
        {
            using (var driver = Playing(fullVersion: true))
            {
                OnlyKingsLeft(driver, 1);
                // With one King left, the first A draws it with its dialog up; game over comes
                // only on dismissal.
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawGameOverMenu"));
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("DrawGameOverMenu"));

                // One Down then A on the game-over menu goes to the start menu.
                driver.Stick(Down);
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("DrawStartMenu"));
                // Start Game and Quit only
                driver.Stick(Down);
                // One Down from row 1 lands on row 4, so rows 2 and 3 are gone. The next Down
                // wraps to row 1, whose A deals a fresh deck and clears GameOver.
                Assert.Equal(4, driver.Get<int>("StartMenuSelected"));
                driver.Stick(Down);
                driver.Press(Buttons.A);
                Assert.False(driver.Get<bool>("DrawStartMenu"));
                Assert.False(driver.Get<bool>("GameOver"));
                Assert.Equal(52, driver.Get<List<Card3dImage>>("Cards").Count);
                Assert.Equal(13, Ranks(driver).Count);
            }
        }

        [Fact]
        public void TrialStopsDrawingAfterFiveCards()
        {
            using (var driver = Playing())
            {
                // Five draw-and-dismiss cycles use up the trial's allowance, leaving 52 - 5 = 47.
                for (int i = 0; i < 5; i++)
                {
                    driver.Press(Buttons.A);
                    Assert.True(driver.Get<bool>("MenuUp"));
                    driver.Press(Buttons.A);
                }
                Assert.Equal(47, driver.Get<List<Card3dImage>>("Cards").Count);
                // The sixth A draws nothing and opens the buy warning instead of a dialog.
                driver.Press(Buttons.A);
                Assert.Equal(47, driver.Get<List<Card3dImage>>("Cards").Count);
                Assert.False(driver.Get<bool>("MenuUp"));
                Assert.True(driver.Get<bool>("drawBuyWarning"));
                // A leaves the warning up; only B closes it, and the ring is unchanged.
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("drawBuyWarning"));
                driver.Press(Buttons.B);
                Assert.False(driver.Get<bool>("drawBuyWarning"));
                Assert.Equal(47, driver.Get<List<Card3dImage>>("Cards").Count);
            }
        }

        [Fact]
        public void BuyScreenBuysClosesAndQuits()
        {
            using (var driver = new GameDriver())
            {
                // From the title screen, Back opens the buy screen. A there opens the warning, B
                // returns to the buy screen and Back closes it.
                driver.Press(Buttons.Back);
                Assert.True(driver.Get<bool>("drawBuyMe"));
                driver.Press(Buttons.A);
                Assert.True(driver.Get<bool>("drawBuyWarning"));
                driver.Press(Buttons.B);
                Assert.False(driver.Get<bool>("drawBuyWarning"));
                Assert.True(driver.Get<bool>("drawBuyMe"));
                driver.Press(Buttons.Back);
                Assert.False(driver.Get<bool>("drawBuyMe"));
                Assert.False(driver.Ended);
                // A further Back, then Start held for 10 frames, ends the trial game.
                driver.Press(Buttons.Back);
                driver.Hold(Buttons.Start);
                driver.Frames(10);
                Assert.True(driver.Ended);
            }
        }

        [Fact]
        public void FullVersionQuitsOnBack()
        {
            using (var driver = new GameDriver(fullVersion: true))
            {
                // In the full version, holding Back on the title screen ends the game within 10
                // frames.
                driver.Hold(Buttons.Back);
                driver.Frames(10);
                Assert.True(driver.Ended);
            }
        }

        [Fact]
        public void DrawingFromTheLastSlotWithOnlyKingsLeftKeepsTheHighlightInTheRing()
        {
            using (var driver = Playing(fullVersion: true))
            {
                // Three Kings leave a ring of three cards, and Left from card 0 wraps to the last
                // slot, 2.
                OnlyKingsLeft(driver, 3);
                driver.Stick(Left);
                Assert.Equal(2, driver.Get<int>("selected"));
                driver.Press(Buttons.A);
                // Drawing from the last slot shrinks the ring to 2, and selected must still index
                // into it.
                Assert.InRange(driver.Get<int>("selected"), 0, driver.Get<List<Card3dImage>>("Cards").Count - 1);
                // This A dismisses the dialog and the next one draws again, leaving one card in
                // the ring.
                driver.Press(Buttons.A);
                driver.Press(Buttons.A);
                Assert.Single(driver.Get<List<Card3dImage>>("Cards"));
            }
        }
    }
}
