/*
 * Runs a drinking card game as one XNA Game. A ring of 52 face-down cards lies around a cup in a
 * 3D room, and picking a card from the ring reveals a randomly chosen rank in a dialog. Update is
 * a state machine driven by flags and checked in a fixed order: purchase sign-in follow-up,
 * purchase warning, buy screen, title screen, then start menu, in-game menu, game-over menu, help
 * and play, so only one screen reads input per frame. Draw reads the same flags to render the
 * scene, the sprite menus and the dialogs. PopulateDeck rebuilds both card lists for each new
 * game, and the game ends when the dialog for a King with no suits left is closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;

namespace KingsCupGame
{
    /// <summary>
    /// All game state lives in fields of this class. The boolean screen flags pick the active
    /// screen, and because Update takes the first true branch, each transition has to clear the
    /// flag it leaves and set the one it enters.
    /// </summary>
    public class KingsCupGame : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Created in the constructor, so the device exists by the time LoadContent reads the
        /// viewport aspect ratio.
        /// </summary>
        GraphicsDeviceManager graphics;
        /// <summary>
        /// Shared by all 2D drawing in Draw and handed to the dialogs as well. It is created in
        /// LoadContent, before any Draw call.
        /// </summary>
        SpriteBatch spriteBatch;

        // dumb way to do this but it works as a rotator to pull the cards from
        List<Card3dImage> Cards = new List<Card3dImage>();
        /// <summary>
        /// Ranks that can still be drawn, one PlayingCard per rank from Ace to King. Cards above
        /// holds the 52 ring slots and loses one per pick; its count is 52 only before the first
        /// pick of a game, which the menus use to spot a fresh game. A rank leaves this list only
        /// when its dialog closes with no suits left. Kings never leave it, because that case ends
        /// the game instead.
        /// </summary>
        List<PlayingCard> AvailableCards = new List<PlayingCard>();
        /// <summary>
        /// Index into Cards of the highlighted ring slot. leftThumbstickTimer_Elapsed steps it with
        /// wrap-around, and a removal pulls it back into range. PopulateDeck leaves it alone, which
        /// is fine because the rebuilt ring is at least as long as before.
        /// </summary>
        int selected = 0;

        // have different fonts because pussy XNA canvas
        SpriteFont font;
        /// <summary>
        /// Both fonts are passed into every PlayingCard and dialog, so they must be loaded before
        /// PopulateDeck runs in LoadContent.
        /// </summary>
        SpriteFont smallFont;

        // sounds!!!
        SoundBank soundBank;
        /// <summary>
        /// The wave bank holds the sample data behind the sound bank's cues. Both are tied to the
        /// engine below and are created in Initialize.
        /// </summary>
        WaveBank waveBank;
        /// <summary>
        /// XACT engine. Update calls engine.Update every frame so cues keep playing and changes to
        /// the Music category volume take effect.
        /// </summary>
        AudioEngine engine;

        /// <summary>
        /// Index into AvailableCards of the rank shown in the open card dialog. It stays valid
        /// while the dialog is up because ranks are removed only when that dialog is dismissed.
        /// </summary>
        int currentDialogCard;

        /// <summary>
        /// Seconds since the highlight last toggled. Only the play branch advances it, and each
        /// stick step resets it to zero.
        /// </summary>
        float FlashTimer = 0f;
        /// <summary>
        /// When true, the selected ring slot is drawn with the CardSelected model instead of
        /// CardModel. Flipping it every quarter second makes the selection blink.
        /// </summary>
        bool drawRed = false;

        /// <summary>
        /// Start menu cursor: 1 Resume or Start Game, 2 Purchase, 3 New Game, 4 Quit. Items 2 and 3
        /// can be hidden. Both the stepping code and Update move the cursor off a hidden item.
        /// </summary>
        int StartMenuSelected = 1;

        /// <summary>
        /// Draw takes column spacing and text centring from SelectedMenuItem's size and some slot
        /// rectangles from UnselectedMenuItem's, so the two textures share one layout.
        /// </summary>
        Texture2D SelectedMenuItem;
        Texture2D UnselectedMenuItem;
        /// <summary>
        /// Full-screen backgrounds: StartScreen sits behind the title screen, and BuyMeScreen is
        /// used for the trial buy screen opened by Back.
        /// </summary>
        Texture2D StartScreen;
        Texture2D BuyMeScreen;
        /// <summary>
        /// Background for the purchase warning dialog; the help dialog uses Menu instead.
        /// </summary>
        Texture2D MenuBack;


        /// <summary>
        /// Set when a sign-in attempt ends without a gamer who may buy content. While it is set,
        /// Update shows the purchase warning dialog and reads only A, which retries, and B, which
        /// dismisses.
        /// </summary>
        bool drawBuyWarning = false;
        /// <summary>
        /// Set when ShowMarketPlace opens the sign-in guide. Update waits for the guide to close,
        /// then either opens the marketplace or raises the warning.
        /// </summary>
        bool drawPurchaseGuide = false;

        /// <summary>
        /// Screen flags. Update checks them in the order start menu, in-game menu, game-over menu,
        /// help, so if two are set the earlier one wins. A transition clears one flag and, when the
        /// target is another screen, sets that screen's flag.
        /// </summary>
        bool DrawStartMenu = false;
        bool DrawInGameMenu = false;
        bool DrawGameOverMenu = false;
        /// <summary>
        /// In-game menu cursor: 1 Resume, 2 Purchase, 3 New Game, 4 How to Play, 5 Main Menu. Item
        /// 2 exists only in trial mode.
        /// </summary>
        int inGameMenuSelected = 1;
        /// <summary>
        /// Game-over menu cursor: 1 New Game, 2 Main Menu.
        /// </summary>
        int gameOverMenuSelected = 1;
        /// <summary>
        /// False only until the first PopulateDeck call, so loading the deck at startup is silent
        /// and every later rebuild plays the shuffle cue.
        /// </summary>
        bool playPopulateSound = false;
        /// <summary>
        /// Set from the in-game menu's How to Play item. While it is set, Update only waits for an
        /// A release to return to the in-game menu.
        /// </summary>
        bool drawHelpMenu = false;
        /// <summary>
        /// Set when a King's dialog closes with no suits left. It is cleared only right after
        /// PopulateDeck runs, either from the start menu's item 1 or from the game-over menu's New
        /// Game.
        /// </summary>
        bool GameOver = false;
        /// <summary>
        /// Trial-only buy screen, opened by Back on the title screen. It takes the place of the
        /// title screen in both Update and Draw.
        /// </summary>
        bool drawBuyMe = false;

        /// <summary>
        /// Music level from 0 to 1, ramped by Update. It rises 4 per second on the title, start and
        /// game-over screens, falls 3 per second in the in-game menu and 2 per second during play.
        /// At 0 the theme cue is paused, and it resumes the next time a ramp-up screen is active.
        /// At 60 frames per second a fade-in from 0 takes about 15 frames.
        /// </summary>
        float themeSongVolume = 1f;

        /// <summary>
        /// Looked up from the engine every time a ramp sets the volume, so it needs no setup of its
        /// own.
        /// </summary>
        AudioCategory themeSongCategory;

        /// <summary>
        /// Orbit radius around the cup at the origin. Update places the camera on a circle of this
        /// radius at the current angle.
        /// </summary>
        float radius = 0.5f;
        /// <summary>
        /// Orbit speed in degrees per second at full right-stick deflection. Example: a 16 ms frame
        /// at full tilt moves the angle by 40 / 1000 * 16 = 0.64 degrees.
        /// </summary>
        float rate = 40;

        // 3d models
        Model Cup;
        /// <summary>
        /// CardSelected is drawn for the highlighted slot while drawRed is set; CardModel is drawn
        /// for every other slot.
        /// </summary>
        Model CardModel;
        Model CardSelected;
        /// <summary>
        /// Drawn around the cup with a fixed 200-degree turn and a slight drop below the origin.
        /// </summary>
        Model Room;

        // image
        public Texture2D Menu;
        /// <summary>
        /// Drawn centred at the top of the title-safe area above the start menu. Its height pushes
        /// the start menu column down.
        /// </summary>
        Texture2D menuLogo;

        /// <summary>
        /// Viewport width over height, read once in LoadContent and used by every projection in
        /// Draw. At 1280 by 720 it is about 1.78.
        /// </summary>
        float aspectRatio;

        // camera perspective
        Vector3 modelPosition = Vector3.Zero;
        /// <summary>
        /// Eye point for every view matrix. Its start value (0.5, 0.18, 0) is the orbit point at
        /// angle 0. Update overwrites X and Z on a circle of the orbit radius and never changes Y,
        /// so the camera stays 0.18 above the cup and always looks at the origin.
        /// </summary>
        Vector3 cameraPosition = new Vector3(0.5f, 0.18f, 0f);

        /// <summary>
        /// Theme music cue. It is started in Initialize and afterwards only paused and resumed,
        /// never restarted.
        /// </summary>
        Cue ThemeSong;

        /// <summary>
        /// Picks which remaining rank a picked card reveals. Next(0, count) returns 0 to count
        /// minus 1, so any rank left in AvailableCards can come up.
        /// </summary>
        Random rand = new Random();

        /// <summary>
        /// The pad that pressed Start on the title screen or A on the buy screen. Menus and play
        /// read only this pad, while the title and buy screens poll all four.
        /// </summary>
        PlayerIndex _player;
        /// <summary>
        /// False while the title or buy screen is up. Draw shows the card dialog only while it is
        /// true.
        /// </summary>
        bool gameStarted = false;

        /// <summary>
        /// Step applied by leftThumbstickTimer_Elapsed, either -1 or +1. Menus use -1 for stick up;
        /// play uses +1 for stick right.
        /// </summary>
        int cardChange = 0;

        /// <summary>
        /// Delay, in stick-weighted seconds, before the next repeat step. Each new tilt starts it
        /// at 0.5. Menus then repeat every 0.35, while play shortens it by 0.05 per repeat as long
        /// as it is above 0.15, so a held stick speeds up.
        /// </summary>
        float maxThumbstickTimer = 0.25f;

        /// <summary>
        /// Camera orbit angle in degrees, kept between 0 and 360 by the wrap in Update.
        /// </summary>
        float angle = 0f;

        /// <summary>
        /// Which way the left stick is held. The frame a direction starts being held, one step
        /// happens at once. Both flags clear when the stick returns inside the 0.1 dead zone.
        /// </summary>
        bool goRight = false;
        bool goLeft = false;
        /// <summary>
        /// Accumulates stick deflection times elapsed seconds, so a half tilt takes twice as long
        /// as a full tilt to reach maxThumbstickTimer.
        /// </summary>
        float leftThumbstickTimer = 0f;

        /// <summary>
        /// Back was seen pressed and has not been released yet. Screens that react to Back skip it
        /// while this is set, so one press is not acted on by two screens.
        /// </summary>
        bool backDown = false;
        /// <summary>
        /// B and A act on release, not on press: the flag records the press and the release fires
        /// the action. ADown is shared by every screen, so the action goes to whichever screen is
        /// active when the button comes up.
        /// </summary>
        bool BDown = false;
        bool ADown = false;

        /// <summary>
        /// True while a picked card's dialog is open. It freezes the camera and the ring and routes
        /// A to closing the dialog.
        /// </summary>
        bool MenuUp = false;

        /// <summary>
        /// Preferences set here apply when the device is created, before Initialize runs.
        /// </summary>
        public KingsCupGame()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";

            // The gamer services component makes Guide and Gamer.SignedInGamers usable for trial
            // checks, sign-in and the marketplace.
            this.Components.Add(new Microsoft.Xna.Framework.GamerServices.GamerServicesComponent(this));
            // A 1280 by 720 back buffer. Menu layout in Draw is computed from the title-safe area,
            // not from these numbers.
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferMultiSampling = true;
            // MonoGame asks for 32 samples unless told otherwise, more than drivers offer; 4 is widely offered.
            graphics.PreparingDeviceSettings += (sender, e) => e.GraphicsDeviceInformation.PresentationParameters.MultiSampleCount = 4;
        }

        // Let the game setup itself
        protected override void Initialize()
        {
            // Loads the XACT engine, wave bank and sound bank from files under Content. This runs
            // before base.Initialize, which calls LoadContent, so the sounds exist before any
            // loading or input code.
            engine = new AudioEngine(@"Content\Audio\KingsCupSound.xgs");
            waveBank = new WaveBank(engine, @"Content\Audio\Wave Bank.xwb");
            soundBank = new SoundBank(engine, @"Content\Audio\Sound Bank.xsb");

            // Started here so music plays on the title screen from the first frame.
            ThemeSong = soundBank.GetCue("theme song");
            ThemeSong.Play();

            // Must come after the audio setup, because it goes on to load content and initialize
            // components.
            base.Initialize();
        }

        // Need all the files loaded
        protected override void LoadContent()
        {
            // Loads every model, font and texture. The fonts must be loaded before PopulateDeck,
            // which builds the PlayingCards from them.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            Cup = Content.Load<Model>(@"Models\Plastic Cup");
            CardModel = Content.Load<Model>(@"Models\cards");
            CardSelected = Content.Load<Model>(@"Models\selectedCard");
            // Captured once here; later frames reuse this value instead of reading the viewport
            // again.
            aspectRatio = graphics.GraphicsDevice.Viewport.AspectRatio;

            font = Content.Load<SpriteFont>("SpriteFont1");
            smallFont = Content.Load<SpriteFont>("smallFont");

            Menu = Content.Load<Texture2D>(@"Textures\menu");
            Room = Content.Load<Model>(@"Models\Room");
            SelectedMenuItem = Content.Load<Texture2D>(@"Textures\selectedMenuItem");
            UnselectedMenuItem = Content.Load<Texture2D>(@"Textures\unselectedMenuItem");
            StartScreen = Content.Load<Texture2D>(@"Textures\startscreen");
            BuyMeScreen = Content.Load<Texture2D>(@"Textures\buymescreen");
            menuLogo = Content.Load<Texture2D>(@"Textures\menuLogo");
            MenuBack = Content.Load<Texture2D>(@"Textures\Menuback");

            // Preload deck
            PopulateDeck();
        }

        // Function to add a bit of control to selection right hand moves too fast.
        private void leftThumbstickTimer_Elapsed()
        {
            // Applies one step of cardChange to whichever list is active: the first true of start
            // menu, in-game menu or game-over menu, otherwise the ring of cards. Each branch plays
            // the click cue and returns, so only one list moves per call.
            if (DrawStartMenu)
            {
                StartMenuSelected += cardChange;
                // Skips hidden items: Purchase (2) outside trial mode, and New Game (3) before the
                // first pick or after game over. Example outside trial with a fresh deck: from 1,
                // a +1 step passes 2 and 3 and stops at 4; from 4, a -1 step passes 3 and 2 and
                // lands on 1. Wrapping runs after the loop and only yields 1 or 4, which are never
                // hidden.
                while ((!Guide.IsTrialMode && StartMenuSelected == 2) || ((Cards.Count == 52 || GameOver) && StartMenuSelected == 3))
                {
                    StartMenuSelected += cardChange;
                }
                // Wraps past either end: stepping up from 1 gives 0, which becomes 4, and stepping
                // down from 4 gives 5, which becomes 1.
                if (StartMenuSelected < 1)
                {
                    StartMenuSelected = 4;
                }
                if (StartMenuSelected > 4)
                {
                    StartMenuSelected = 1;
                }
                soundBank.PlayCue("click");
                return;
            }
            else if (DrawInGameMenu)
            {
                inGameMenuSelected += cardChange;
                // Only Purchase can be hidden here, so one skip is enough. Outside trial mode, a
                // +1 step from 1 lands on 3.
                if (!Guide.IsTrialMode && inGameMenuSelected == 2)
                {
                    inGameMenuSelected += cardChange;
                }
                // Wraps within 1 to 5.
                if (inGameMenuSelected < 1)
                {
                    inGameMenuSelected = 5;
                }
                if (inGameMenuSelected > 5)
                {
                    inGameMenuSelected = 1;
                }
                soundBank.PlayCue("click");
                return;
            }
            else if (DrawGameOverMenu)
            {
                gameOverMenuSelected += cardChange;
                // With two items, any step wraps between 1 and 2.
                if (gameOverMenuSelected < 1)
                {
                    gameOverMenuSelected = 2;
                }
                if (gameOverMenuSelected > 2)
                {
                    gameOverMenuSelected = 1;
                }
                soundBank.PlayCue("click");
                return;
            }


            // Ring step. In C# the remainder keeps the sign of the left side, so stepping left
            // from 0 gives -1 % count = -1, which the check below turns into the last index.
            // Stepping right from the last index gives count % count = 0. The modulo relies on
            // Cards holding at least one entry.
            selected = (selected + cardChange) % Cards.Count;
            // Shows the new slot lit at once and restarts the blink, so it stays lit for a full
            // quarter second.
            drawRed = true;
            FlashTimer = 0.0f;
            if (selected == -1)
            {
                selected = Cards.Count - 1;
            }
            soundBank.PlayCue("click");
        }

        // Another feature to control flickering rate of the card selected
        private void flashTimer_Elapsed()
        {
            // Called from the play branch each time FlashTimer passes 0.25 seconds, giving a
            // half-second blink cycle.
            drawRed = !drawRed;
        }

        // Put the 52 cards into it.
        private void PopulateDeck()
        {
            // Starts a new game: both lists are emptied and refilled, and any open card dialog is
            // closed. Callers clear their own screen flags and GameOver.
            Cards.Clear();
            AvailableCards.Clear();
            MenuUp = false;
            // The first call, from LoadContent, is silent; every later rebuild plays the shuffle
            // cue.
            if (playPopulateSound)
            {
                soundBank.PlayCue("shuffle");
            }
            else
            {
                playPopulateSound = true;
            }
            // Fills the ring with 52 slots, one per card in the deck. Draw places each slot using
            // its rotation and location. The numbers are fixed, so the layout is the same every
            // game.
            Cards.Add(new Card3dImage(0.05f, 0.004f, 0.04f, 150));
            Cards.Add(new Card3dImage(0.05f, 0.002f, 0.05f, 150));
            Cards.Add(new Card3dImage(0.13f, 0.001f, 0.03f, 120));
            Cards.Add(new Card3dImage(0.1f, 0f, 0.02f, 100));
            Cards.Add(new Card3dImage(0.11f, 0.003f, -0.05f, 110));
            Cards.Add(new Card3dImage(0.1f, 0.002f, -0.04f, 230));
            Cards.Add(new Card3dImage(0.09f, 0.001f, -0.05f, 25));
            Cards.Add(new Card3dImage(0.14f, 0f, -0.063f, 110));
            Cards.Add(new Card3dImage(0.2f, 0.001f, -0.07f, 40));
            Cards.Add(new Card3dImage(0.195f, 0.003f, -0.07f, 25));
            Cards.Add(new Card3dImage(0.16f, 0.002f, -0.08f, 50));
            Cards.Add(new Card3dImage(0.09f, 0.003f, -0.13f, 90));
            Cards.Add(new Card3dImage(0.11f, 0f, -0.15f, 50));
            Cards.Add(new Card3dImage(0.1f, 0.001f, -0.15f, 260));
            Cards.Add(new Card3dImage(0.065f, 0.002f, -0.15f, 0));
            Cards.Add(new Card3dImage(0.045f, 0f, -0.085f, 0));
            Cards.Add(new Card3dImage(-0.01f, 0.003f, -0.08f, 100));
            Cards.Add(new Card3dImage(0f, 0.002f, -0.09f, 10));
            Cards.Add(new Card3dImage(0f, 0.001f, -0.1f, 180));
            Cards.Add(new Card3dImage(0.04f, 0.004f, -0.14f, 25));
            Cards.Add(new Card3dImage(-0.03f, 0f, -0.11f, 10));
            Cards.Add(new Card3dImage(-0.08f, 0.001f, -0.12f, 10));
            Cards.Add(new Card3dImage(-0.06f, 0.003f, -0.14f, 290));
            Cards.Add(new Card3dImage(-0.09f, 0.002f, -0.1f, 100));
            Cards.Add(new Card3dImage(-0.12f, 0f, -0.1f, 270));
            Cards.Add(new Card3dImage(-0.15f, 0.001f, -0.05f, 0));
            Cards.Add(new Card3dImage(-0.12f, 0.003f, -0.06f, 80));
            Cards.Add(new Card3dImage(-0.17f, 0.002f, -0.04f, 45));
            Cards.Add(new Card3dImage(-0.1f, 0f, -0.01f, 290));
            Cards.Add(new Card3dImage(-0.07f, 0.001f, 0f, 15));
            Cards.Add(new Card3dImage(-0.05f, 0.003f, 0.04f, 220));
            Cards.Add(new Card3dImage(-0.06f, 0.002f, 0.04f, 15));
            Cards.Add(new Card3dImage(-0.17f, 0.001f, 0.06f, 12));
            Cards.Add(new Card3dImage(-0.14f, 0.003f, 0.06f, 10));
            Cards.Add(new Card3dImage(-0.15f, 0.002f, 0.07f, 20));
            Cards.Add(new Card3dImage(-0.15f, 0f, 0.07f, 50));
            Cards.Add(new Card3dImage(-0.09f, 0.004f, 0.06f, 60));
            Cards.Add(new Card3dImage(-0.05f, 0f, 0.07f, 20));
            Cards.Add(new Card3dImage(-0.07f, 0.001f, 0.13f, 300));
            Cards.Add(new Card3dImage(-0.07f, 0.003f, 0.15f, 0));
            Cards.Add(new Card3dImage(-0.05f, 0.002f, 0.13f, 270));
            Cards.Add(new Card3dImage(-0.05f, 0f, 0.16f, 90));
            Cards.Add(new Card3dImage(0f, 0.004f, 0.15f, 15));
            Cards.Add(new Card3dImage(0.04f, 0f, 0.12f, 0));
            Cards.Add(new Card3dImage(0.048f, 0.001f, 0.15f, 12));
            Cards.Add(new Card3dImage(0.08f, 0.003f, 0.12f, 120));
            Cards.Add(new Card3dImage(0.07f, 0.002f, 0.14f, 120));
            Cards.Add(new Card3dImage(0.13f, 0f, 0.11f, 150));
            Cards.Add(new Card3dImage(0.15f, 0.001f, 0.12f, 145));
            Cards.Add(new Card3dImage(0.15f, 0.003f, 0.03f, 180));
            Cards.Add(new Card3dImage(0.17f, 0.004f, 0.03f, 90));
            Cards.Add(new Card3dImage(0.14f, 0.002f, 0.07f, 12));

            // Adds one PlayingCard per rank, Ace through King. Each gets the content manager, a
            // list of rule names and a list of rule texts of equal length and matching order, plus
            // both fonts. The two lists must stay paired when a rule is added or removed.
            AvailableCards.Add(new PlayingCard(base.Content, "Ace",
                new List<string>()
                {
                    "Waterfall",
                    "A Spelling B",
                    "Ace is for Race",
                    "Ace in Your Face",
                    "Ace Slap Your Face"
                },
                new List<string>()
                {
                    "Each player starts drinking their beverage. No player can stop drinking until the player before them stops drinking.",
                    "Choose someone to spell a word. If they are unable to spell the word they must drink.",
                    "Choose one other player to race to the bottom of their cup. You must both finish what is in your glass",
                    "Put the card on your forehead (lick it and stick it) and drink until the card falls off.",
                    "All players have to slap their faces. Last person to slap their face must drink."
                }, smallFont, font));

            // Two has four paired names and texts.
            AvailableCards.Add(new PlayingCard(base.Content, "Two",
                new List<string>()
                {
                    "Two is for You",
                    "Social",
                    "Shuffle",
                    "Most Likely To"
                },
                new List<string>()
                {
                    "Assign someone to take a drink.",
                    "Everyone who is playing takes a drink.",
                    "All players must switch places.",
                    "Choose a possible activity. All participants point at the person they think is most likely to do this activity. Every player has to take one drink for each finger pointing at them."
                }, smallFont, font));

            // Three has two paired entries.
            AvailableCards.Add(new PlayingCard(base.Content, "Three",
                new List<string>()
                {
                    "Three is for Me",
                    "Rotation"
                },
                new List<string>()
                {
                    "Take a drink.",
                    "The direction of play switches, e.g., from clockwise to counterclockwise."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Four",
                new List<string>()
                {
                    "Four is for Whores",
                    "Floor",
                    "Moose",
                    "Dinosaur",
                    "Nickname"
                },
                new List<string>()
                {
                    "All participating women must drink.",
                    "Last person to touch the floor drinks.",
                    "Put your thumbs to your head with your fingers splayed, resembling moose horns. The last person to do this must drink.",
                    "You may use a permanent marker to draw a dinosaur on a fellow player.",
                    "Allocate an amusing nickname to a fellow player. From now on - if anyone addresses this player by their real name, they have to drink."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Five",
                new List<string>()
                {
                    "Hand Jive",
                    "Five is for Guys",
                    "Give Five",
                    "Pediddle"
                },
                new List<string>()
                {
                    "Play the hand jive game until someone messes up, that person has to drink.",
                    "All guys must drink.",
                    "Distribute five drinks among various players.",
                    "Choose a player to remove an article of clothing."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Six",
                new List<string>()
                {
                    "Six is for Dicks",
                    "Six is for Chicks"
                },
                new List<string>()
                {
                    "All participating guys must drink.",
                    "All chicks must drink."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Seven",
                new List<string>()
                {
                    "Seven is for Heaven",
                    "Snake-Eyes"
                },
                new List<string>()
                {
                    "All players must point toward the sky. The last player to point must drink.",
                    "You are now 'snake-eyes' and every time you make eye contact with someone, that player has to drink."
                }, smallFont, font));

            // Eight has a single rule, so its two lists hold one entry each.
            AvailableCards.Add(new PlayingCard(base.Content, "Eight",
                new List<string>()
                {
                    "Eight is for Mate"
                },
                new List<string>()
                {
                    "Pick a person to drink with you for the rest of the game."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Nine",
                new List<string>()
                {
                    "Rhyme Time",
                    "Nose Game",
                    "Thumb Master",
                    "Thrift Tranny"
                },
                new List<string>()
                {
                    "Say a word then all the players go in a circle saying a word that rhymes with yours. First player to repeat a word or be unable to come up with a word must drink.",
                    "At any point during the game you may put your finger on your nose and the last player to notice and put their finger on their nose has to drink.",
                    "At any point during the game you may put your thumb on the table. The last player to notice and put their thumb on the table has to drink.",
                    "Everyone must switch a clothing item with a person of the opposite sex. Players may only switch out their own clothing."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Ten",
                new List<string>()
                {
                    "Categories",
                    "Chinese Fire Drill",
                    "Go on Then!"
                },
                new List<string>()
                {
                    "Pick a category then all the players go around in the circle saying items from that category. First player to repeat an item, say an item not in the category, or be unable to come up with an item must drink.",
                    "Everyone must run one full time around the table past their own chair and into the next chair. The last person to sit down drinks. Anyone who knocks something over has to drink.",
                    "Remove an article of clothing."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Jack",
                new List<string>()
                {
                    "Make a Rule",
                    "Never Have I Ever",
                    "Gentlemen"
                },
                new List<string>()
                {
                    "Create a rule that all the players must obey until the end of the game. ",
                    "Go around the circle playing Never Have I Ever. Drink each time you put down a finger. First person to put down all five fingers takes an extra drink, and the game continues.",
                    "Participating males drink."
                }, smallFont, font));

            AvailableCards.Add(new PlayingCard(base.Content, "Queen",
                new List<string>()
               {
                   "Question Master",
                   "Ladies"
               },
                new List<string>()
               {
                   "You are now the 'Question Master' until another Queen is drawn. Anyone who answers a question you ask must drink.",
                   "Participating females drink."
               }, smallFont, font));

            // King has a single rule. Update treats this rank by its name: a pick plays pour or
            // drinking depending on whether suits remain, and closing its dialog with no suits
            // left ends the game instead of removing the rank.
            AvailableCards.Add(new PlayingCard(base.Content, "King",
                new List<string>()
               {
                   "King's Cup"
               },
                new List<string>()
               {
                   "Pour some of your beverage into the King's Cup."
               }, smallFont, font));
        }

        protected override void UnloadContent()
        {

        }

        protected override void Update(GameTime gameTime)
        {
            // The fade-down ramps clamp at exactly 0, so this pauses the theme cue once the music
            // has faded out. Ramp-up screens resume it later.
            if (themeSongVolume == 0f)
            {
                ThemeSong.Pause();
            }

            // Must run every frame for XACT cues and volume changes to take effect.
            engine.Update();

            // this is a nasty and long way to deal with microsoft's dumb ass way of doing the games marketplace
            // dude do you even know how to code? figure it out already.

            if (drawPurchaseGuide && !Guide.IsVisible)
            {
                // Runs once the sign-in guide opened by ShowMarketPlace has closed. If the chosen
                // pad now has a gamer allowed to buy, the marketplace opens; otherwise the warning
                // dialog takes over.
                drawPurchaseGuide = false;
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[_player] != null && Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[_player].Privileges.AllowPurchaseContent)
                {
                    // if  you post your game you can get them to buy it
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(_player);
                    drawBuyWarning = false;
                }
                else
                {
                    drawBuyWarning = true;
                }
                
            }



            else if (drawBuyWarning)
            {
                    // On the warning, A retries through ShowMarketPlace, which may open the
                    // sign-in guide again, and B closes the warning. Both act on release.
                    if (Microsoft.Xna.Framework.Input.GamePad.GetState(_player).IsButtonDown(Buttons.A))
                    {
                        ADown = true;
                    }
                    else if (Microsoft.Xna.Framework.Input.GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                    {
                        ADown = false;
                        soundBank.PlayCue("click");
                            ShowMarketPlace();
                    }

                    if (Microsoft.Xna.Framework.Input.GamePad.GetState(_player).IsButtonDown(Buttons.B))
                    {
                        BDown = true;
                    }
                    else if (Microsoft.Xna.Framework.Input.GamePad.GetState(_player).IsButtonUp(Buttons.B) && BDown)
                    {
                        BDown = false;
                        soundBank.PlayCue("click");
                        drawBuyWarning = false;
                        
                    }

                
            }
            else if (drawBuyMe)
            {
                // Once the game has been bought and trial mode ends, the buy screen closes. The
                // rest of this branch still runs this frame.
                if (!Guide.IsTrialMode)
                {
                    drawBuyMe = false;
                }
                  // Back from any of the four pads returns to the title screen. backDown was set
                  // when this screen opened, so the press that opened it must be released first.
                  bool backPressed = false;

                  if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                      backPressed = true;
                  if (GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed)
                      backPressed = true;
                  if (GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed)
                      backPressed = true;
                  if (GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed)
                      backPressed = true;
                  if (backPressed == true && !backDown)
                  {
                      drawBuyMe = false;
                      backDown = true;
                  }
                  else if (backPressed == false && backDown)
                      backDown = false;


                // Start on any pad exits the game from this screen.
                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                    Exit();
                else if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                    Exit();
                else if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed)
                    Exit();
                else if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed)
                    Exit();


                // A on any pad opens the marketplace for that pad. The overload takes the pad
                // explicitly because _player is only assigned after the call, and _player is read
                // later if sign-in follows. Holding A calls this on every frame the button is
                // down.
                if (GamePad.GetState(PlayerIndex.One).Buttons.A == ButtonState.Pressed)
                {
                    ShowMarketPlace(PlayerIndex.One);
                    _player = PlayerIndex.One;
                }
                else if (GamePad.GetState(PlayerIndex.Two).Buttons.A == ButtonState.Pressed)
                {
                    ShowMarketPlace(PlayerIndex.Two);
                    _player = PlayerIndex.Two;
                }
                else if (GamePad.GetState(PlayerIndex.Three).Buttons.A == ButtonState.Pressed)
                {
                    ShowMarketPlace(PlayerIndex.Three);
                    _player = PlayerIndex.Three;
                }
                else if (GamePad.GetState(PlayerIndex.Four).Buttons.A == ButtonState.Pressed)
                {
                    ShowMarketPlace(PlayerIndex.Four);
                    _player = PlayerIndex.Four;
                }

                       
            }
                   else if (!gameStarted)
                    {

                        // Title screen. Music resumes and ramps up here, as it does on the start
                        // menu.
                        if (ThemeSong.IsPaused)
                        {
                            ThemeSong.Resume();
                        }

                        // The volume is applied before it is raised, so the last value applied is
                        // below 1. Example at 60 frames per second: each frame adds 4 * 0.0167,
                        // about 0.067, so a fade-in from 0 takes about 15 frames.
                        if (ThemeSong.IsPlaying && themeSongVolume < 1f)
                        {
                            themeSongCategory = engine.GetCategory("Music");
                            themeSongCategory.SetVolume(themeSongVolume);
                            themeSongVolume += 4f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                        }


                        // Back is polled on all four pads because no player has been chosen yet.
                        bool backPressed = false;
                       
                        if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed)
                            backPressed = true;
                        if (GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed)
                            backPressed = true;
                        if (GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed)
                            backPressed = true;
                        if (GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed)
                            backPressed = true;
                        
                        // A new Back press opens the buy screen in trial mode and exits the game
                        // otherwise. In trial mode backDown is set so the buy screen ignores the
                        // same press. backDown clears once no pad holds Back.
                        if (backPressed == true && !backDown)
                        {
                            if (Guide.IsTrialMode)
                            {
                                drawBuyMe = true;
                                backDown = true;
                            }
                            else
                            {
                                Exit();
                            }
                        }
                        else if (backPressed == false && backDown)
                            backDown = false;


                        

                                // Pads are checked from One to Four, and the first one found
                                // pressing Start becomes the pad that drives the rest of the game.
                                // The start menu opens at once.
                                if (GamePad.GetState(PlayerIndex.One).Buttons.Start == ButtonState.Pressed)
                                {       
                                    _player = PlayerIndex.One;
                                    gameStarted = true;
                                    DrawStartMenu = true;
                                    soundBank.PlayCue("click");
                                    soundBank.PlayCue("shuffle");
                                        
                                }
                                else if (GamePad.GetState(PlayerIndex.Two).Buttons.Start == ButtonState.Pressed)
                                {
                                   
                                    _player = PlayerIndex.Two;
                                    gameStarted = true;
                                    DrawStartMenu = true;
                                    soundBank.PlayCue("click");
                                    soundBank.PlayCue("shuffle");
                                        
                                }
                                else if (GamePad.GetState(PlayerIndex.Three).Buttons.Start == ButtonState.Pressed)
                                {
                                    
                                    _player = PlayerIndex.Three;
                                    gameStarted = true;
                                    DrawStartMenu = true;
                                    soundBank.PlayCue("click");
                                    soundBank.PlayCue("shuffle");
                                        
                                }
                                else if (GamePad.GetState(PlayerIndex.Four).Buttons.Start == ButtonState.Pressed)
                                {
                                   
                                    _player = PlayerIndex.Four;
                                    gameStarted = true;
                                    DrawStartMenu = true;
                                    soundBank.PlayCue("click");
                                    soundBank.PlayCue("shuffle");
                                        
                                }
                           
                            
                        }
                        else
                        {
                            // Start menu. Its music handling matches the title screen.
                            if (DrawStartMenu)
                            {
                                if (ThemeSong.IsPaused)
                                {
                                    ThemeSong.Resume();
                                }

                                if (ThemeSong.IsPlaying && themeSongVolume < 1f)
                                {
                                    themeSongCategory = engine.GetCategory("Music");
                                    themeSongCategory.SetVolume(themeSongVolume);
                                    themeSongVolume += 4f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                                }
                                // Moves the cursor off an item that is hidden this frame, such as
                                // Purchase once trial mode ends or New Game after game over.
                                if (StartMenuSelected == 2)
                                {
                                    if (!Guide.IsTrialMode)
                                        StartMenuSelected = 1;
                                }
                                if (StartMenuSelected == 3)
                                {
                                    if (Cards.Count == 52 || GameOver)
                                    {
                                        StartMenuSelected = 1;
                                    }
                                }
                                // Back or B here returns to the title screen. Setting backDown
                                // makes the title screen ignore the Back press that is still held,
                                // which would otherwise exit or open the buy screen on the next
                                // frame. A Back still held from the game-over menu is ignored here
                                // until it is released.
                                if ((GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed && !backDown) || GamePad.GetState(_player).Buttons.B == ButtonState.Pressed)
                                {
                                    DrawStartMenu = false;
                                    gameStarted = false;
                                    soundBank.PlayCue("click");
                                    backDown = true;
                                }
                                else if (GamePad.GetState(_player).Buttons.Back == ButtonState.Released)
                                    backDown = false;
                                // Stick up moves to the previous item (cardChange -1) and stick
                                // down to the next. The first frame of a tilt steps at once and
                                // sets a 0.5 wait before repeating; later repeats come every 0.35,
                                // with the timer filled by tilt times seconds.
                                if (GamePad.GetState(_player).ThumbSticks.Left.Y > 0.1)
                                {
                                    if (!goRight)
                                    {
                                        goRight = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = -1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goLeft)
                                    {
                                        goLeft = false;
                                    }
                                    if (goRight)
                                    {

                                        // Example at full tilt: holding for 0.5 seconds passes the
                                        // first threshold, and after that a step follows about
                                        // every 0.35 seconds.
                                        leftThumbstickTimer += GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else if (GamePad.GetState(_player).ThumbSticks.Left.Y < -0.1)
                                {

                                    if (!goLeft)
                                    {
                                        goLeft = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = 1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goRight)
                                    {
                                        goRight = false;
                                    }
                                    if (goLeft)
                                    {
                                        leftThumbstickTimer += -GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;


                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else
                                {
                                    // Inside the 0.1 dead zone both directions reset, so the next
                                    // tilt steps immediately.
                                    goRight = false;
                                    goLeft = false;
                                }
                                if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                {
                                    ADown = true;
                                }
                                else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                {
                                    ADown = false;
                                    soundBank.PlayCue("click");
                                    // Actions on A release: item 1 goes into play, rebuilding the
                                    // deck first after game over. Item 2 opens the marketplace.
                                    // Item 3 rebuilds the deck outside trial mode and opens the
                                    // marketplace in it. Item 4 returns to the title screen
                                    // without exiting.
                                    if (StartMenuSelected == 1)
                                    {
                                        DrawStartMenu = false;
                                        if (GameOver)
                                        {
                                            PopulateDeck();
                                            GameOver = false;
                                        }
                                    }
                                    else if (StartMenuSelected == 2)
                                    {
                                        ShowMarketPlace();
                                    }
                                    else if (StartMenuSelected == 3)
                                    {
                                        if (Guide.IsTrialMode)
                                        {
                                            ShowMarketPlace();
                                        }
                                        else
                                        {
                                            DrawStartMenu = false;
                                            PopulateDeck();
                                        }
                                    }
                                    else
                                    {
                                        gameStarted = false;
                                        DrawStartMenu = false;
                                    }
                                }
                            }
                            else if (DrawInGameMenu)
                            {
                                // In-game menu. The music fades down at 3 per second while it is
                                // open, clamped at 0, where the cue is paused.
                                if (ThemeSong.IsPlaying && themeSongVolume > 0f)
                                {
                                    themeSongCategory = engine.GetCategory("Music");
                                    themeSongCategory.SetVolume(themeSongVolume);
                                    themeSongVolume -= 3f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (themeSongVolume < 0f)
                                    {
                                        themeSongVolume = 0f;
                                    }
                                }
                                if (inGameMenuSelected == 2)
                                {
                                    if (!Guide.IsTrialMode)
                                        inGameMenuSelected = 1;
                                }
                                // Back or B closes the menu and returns to play on any frame
                                // either is held. Unlike on the start menu, the press is not
                                // tracked in backDown.
                                if (GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed || GamePad.GetState(_player).Buttons.B == ButtonState.Pressed)
                                {
                                    DrawInGameMenu = false;
                                    soundBank.PlayCue("click");
                                }

                                // Stepping works as on the start menu: up is -1, down is +1.
                                if (GamePad.GetState(_player).ThumbSticks.Left.Y > 0.1)
                                {
                                    if (!goRight)
                                    {
                                        goRight = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = -1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goLeft)
                                    {
                                        goLeft = false;
                                    }
                                    if (goRight)
                                    {

                                        leftThumbstickTimer += GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else if (GamePad.GetState(_player).ThumbSticks.Left.Y < -0.1)
                                {

                                    if (!goLeft)
                                    {
                                        goLeft = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = 1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goRight)
                                    {
                                        goRight = false;
                                    }
                                    if (goLeft)
                                    {
                                        leftThumbstickTimer += -GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;


                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else
                                {
                                    goRight = false;
                                    goLeft = false;
                                }
                                if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                {
                                    ADown = true;
                                }
                                else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                {
                                    ADown = false;
                                    soundBank.PlayCue("click");
                                    // Item 1 returns to play, 2 opens the marketplace, 3 rebuilds
                                    // the deck outside trial mode and opens the marketplace in it,
                                    // 4 opens the help screen, and 5 goes to the start menu.
                                    if (inGameMenuSelected == 1)
                                    {
                                        DrawInGameMenu = false;
                                    }
                                    else if (inGameMenuSelected == 2)
                                    {
                                        ShowMarketPlace();
                                    }
                                    else if (inGameMenuSelected == 3)
                                    {
                                        if (Guide.IsTrialMode)
                                        {
                                            ShowMarketPlace();
                                        }
                                        else
                                        {
                                            DrawInGameMenu = false;
                                            PopulateDeck();
                                        }
                                    }
                                    else if (inGameMenuSelected == 4)
                                    {
                                        drawHelpMenu = true;
                                        DrawInGameMenu = false;
                                    }
                                    else
                                    {
                                        DrawInGameMenu = false;
                                        DrawStartMenu = true;
                                    }
                                }
                            }
                            else if (DrawGameOverMenu)
                            {
                                // Game-over menu. Music ramps back up, as on the title screen.
                                if (ThemeSong.IsPaused)
                                {
                                    ThemeSong.Resume();
                                }

                                if (ThemeSong.IsPlaying && themeSongVolume < 1f)
                                {
                                    themeSongCategory = engine.GetCategory("Music");
                                    themeSongCategory.SetVolume(themeSongVolume);
                                    themeSongVolume += 4f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                                }


                                // On the game-over menu only Back leaves; B is not read here.
                                // Setting backDown keeps the start menu from reading the same
                                // press on the next frame.
                                if (GamePad.GetState(_player).Buttons.Back == ButtonState.Pressed)
                                {
                                    DrawGameOverMenu = false;
                                    DrawStartMenu = true;
                                    soundBank.PlayCue("click");
                                    backDown = true;
                                }

                                // Same stepping as the other menus, wrapping between the two
                                // items.
                                if (GamePad.GetState(_player).ThumbSticks.Left.Y > 0.1)
                                {
                                    if (!goRight)
                                    {
                                        goRight = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = -1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goLeft)
                                    {
                                        goLeft = false;
                                    }
                                    if (goRight)
                                    {

                                        leftThumbstickTimer += GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;

                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else if (GamePad.GetState(_player).ThumbSticks.Left.Y < -0.1)
                                {

                                    if (!goLeft)
                                    {
                                        goLeft = true;
                                        leftThumbstickTimer = 0.0f;
                                        cardChange = 1;
                                        leftThumbstickTimer_Elapsed();
                                        maxThumbstickTimer = 0.5f;
                                    }
                                    if (goRight)
                                    {
                                        goRight = false;
                                    }
                                    if (goLeft)
                                    {
                                        leftThumbstickTimer += -GamePad.GetState(_player).ThumbSticks.Left.Y * (float)gameTime.ElapsedGameTime.TotalSeconds;


                                        if (leftThumbstickTimer > maxThumbstickTimer)
                                        {
                                            leftThumbstickTimer = 0.0f;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.35f;
                                        }
                                    }
                                }
                                else
                                {
                                    goRight = false;
                                    goLeft = false;
                                }
                                if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                {
                                    ADown = true;
                                }
                                else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                {
                                    ADown = false;
                                    soundBank.PlayCue("click");
                                    // Item 1 is New Game: it rebuilds all 52 cards and clears
                                    // GameOver. Otherwise GameOver stays set until the start menu
                                    // clears it.
                                    if (gameOverMenuSelected == 1)
                                    {
                                        DrawGameOverMenu = false;
                                        PopulateDeck();
                                        GameOver = false;
                                    }
                                    else
                                    {
                                        // Main Menu: the start menu opens with GameOver still set,
                                        // so its item 1 reads Start Game and rebuilds the deck
                                        // when chosen.
                                        DrawGameOverMenu = false;
                                        DrawStartMenu = true;
                                    }
                                }
                            }
                            else if (drawHelpMenu)
                            {
                                // Help screen: an A release returns to the in-game menu it came
                                // from.
                                if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                {
                                    ADown = true;
                                }
                                else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                {
                                    ADown = false;
                                    soundBank.PlayCue("click");
                                    drawHelpMenu = false;
                                    DrawInGameMenu = true;
                                }
                            }
                            else
                            {

                                // Play. Music fades down at 2 per second, so it reaches 0 and
                                // pauses about half a second after play begins.
                                if (ThemeSong.IsPlaying && themeSongVolume > 0f)
                                {
                                    themeSongCategory = engine.GetCategory("Music");
                                    themeSongCategory.SetVolume(themeSongVolume);
                                    themeSongVolume -= 2f * (float)gameTime.ElapsedGameTime.TotalSeconds;
                                    if (themeSongVolume < 0f)
                                    {
                                        themeSongVolume = 0f;
                                    }
                                }
                                // if we are in the middle of a set of instructions disable spinning controls - annoying
                                FlashTimer += (float)gameTime.ElapsedGameTime.TotalSeconds;
                                // Toggling every quarter second gives a half-second blink cycle.
                                if (FlashTimer > .25)
                                {
                                    FlashTimer = 0.0f;
                                    flashTimer_Elapsed();
                                }
                                // Besides an open dialog, an empty AvailableCards also freezes the
                                // camera and the ring.
                                if (!MenuUp && AvailableCards.Count > 0)
                                {
                                    // circular rotation stuff
                                    angle += rate / 1000f * gameTime.ElapsedGameTime.Milliseconds * -GamePad.GetState(_player).ThumbSticks.Right.X;
                                    // The sign flips the stick, so pushing right lowers the angle.
                                    // Milliseconds times rate over 1000 equals rate times seconds,
                                    // so at full tilt the angle moves rate degrees per second.
                                    float angleradians = MathHelper.ToRadians(angle);
                                    // The camera circles the cup in the horizontal plane. Angle 0
                                    // gives (0.5, 0.18, 0) and angle 90 gives about (0, 0.18,
                                    // 0.5), with Y left at 0.18.
                                    cameraPosition.X = radius * (float)(Math.Cos(angleradians));
                                    cameraPosition.Z = radius * (float)Math.Sin(angleradians);

                                    // Stick right steps the selection forward (+1) and stick left
                                    // steps it back. The repeat delay starts at 0.5 and drops by
                                    // 0.05 after each repeat while it is above 0.15, so a held
                                    // stick scrolls faster and faster.
                                    if (GamePad.GetState(_player).ThumbSticks.Left.X > 0.1)
                                    {
                                        if (!goRight)
                                        {
                                            goRight = true;
                                            leftThumbstickTimer = 0.0f;
                                            cardChange = 1;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.5f;
                                        }
                                        if (goLeft)
                                        {
                                            goLeft = false;
                                        }
                                        if (goRight)
                                        {
                                            leftThumbstickTimer += GamePad.GetState(_player).ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds;

                                            // Example at full tilt: steps come after about 0.5
                                            // seconds, then 0.45, then 0.4 and so on, levelling
                                            // off near 0.15.
                                            if (leftThumbstickTimer > maxThumbstickTimer)
                                            {
                                                leftThumbstickTimer = 0.0f;
                                                leftThumbstickTimer_Elapsed();

                                                if (maxThumbstickTimer > 0.15f)
                                                {
                                                    maxThumbstickTimer -= 0.05f;
                                                }
                                            }
                                        }
                                    }
                                    else if (GamePad.GetState(_player).ThumbSticks.Left.X < -0.1)
                                    {

                                        if (!goLeft)
                                        {
                                            goLeft = true;
                                            leftThumbstickTimer = 0.0f;
                                            cardChange = -1;
                                            leftThumbstickTimer_Elapsed();
                                            maxThumbstickTimer = 0.5f;
                                        }
                                        if (goRight)
                                        {
                                            goRight = false;
                                        }
                                        if (goLeft)
                                        {
                                            leftThumbstickTimer += -GamePad.GetState(_player).ThumbSticks.Left.X * (float)gameTime.ElapsedGameTime.TotalSeconds;

                                            if (leftThumbstickTimer > maxThumbstickTimer)
                                            {
                                                leftThumbstickTimer = 0.0f;
                                                leftThumbstickTimer_Elapsed();

                                                if (maxThumbstickTimer > 0.15f)
                                                {
                                                    maxThumbstickTimer -= 0.05f;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        goRight = false;
                                        goLeft = false;
                                    }






                                    // Keeps the stored angle within one turn.
                                    if (angle > 360f)
                                    {
                                        angle = 0f;
                                    }
                                    if (angle < 0f)
                                    {
                                        angle = 360f;
                                    }



                                    // pull a card
                                    if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                    {
                                        // this is the way the guys at XNA told me to block content people.
                                        if (Guide.IsTrialMode && Cards.Count <= 47)
                                        {
                                            // Trial limit: the ring starts at 52 slots and loses
                                            // one per pick, so after five picks the count is 47
                                            // and A opens the marketplace instead of arming a
                                            // pick. ShowMarketPlace skips the call while the guide
                                            // is visible, so holding A does not reopen it.
                                            ShowMarketPlace();
                                        }
                                        else
                                        {
                                            // A pick is armed on press and taken on release.
                                            ADown = true;
                                        }
                                    }
                                    else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                    {
                                        // Taking a pick removes the highlighted slot from the
                                        // ring, chooses a random remaining rank and opens that
                                        // rank's dialog.
                                        ADown = false;
                                        soundBank.PlayCue("cardFlip");
                                        // remove card, and pick a new one
                                        Cards.RemoveAt(selected);
                                        if (Cards.Count > 0)
                                        {
                                            // Keeps the selection inside the shrunken ring, also
                                            // when only Kings are left; an empty ring is skipped.
                                            // Example: if the last of 30 slots (index 29) is
                                            // removed, 29 % 29 wraps the selection to 0.
                                            selected = selected % Cards.Count;
                                        }
                                        // The rank is chosen independently of which slot was
                                        // picked; the slot only counts down the ring.
                                        currentDialogCard = rand.Next(0, AvailableCards.Count);
                                        // chooseCard and chooseInstruction are called on the rank
                                        // before the King check below, which reads the suits count
                                        // afterwards.
                                        AvailableCards[currentDialogCard].chooseCard();
                                        AvailableCards[currentDialogCard].chooseInstruction();
                                        // A King with suits still left plays the pour cue. A King
                                        // with none left plays the drinking cue, and closing that
                                        // dialog ends the game.
                                        if (AvailableCards[currentDialogCard].CardNumber == "King" && AvailableCards[currentDialogCard].suits.Count > 0)
                                        {
                                            soundBank.PlayCue("pour");
                                        }
                                        else if (AvailableCards[currentDialogCard].CardNumber == "King" && AvailableCards[currentDialogCard].suits.Count <= 0)
                                        {
                                            soundBank.PlayCue("drinking");
                                        }
                                        // Opens the card dialog; from the next frame the branch
                                        // below handles input.
                                        MenuUp = true;
                                    }

                                    // pause the game - so it doesn't feel like a game
                                    if (GamePad.GetState(_player).IsButtonDown(Buttons.Start))
                                    {

                                        DrawInGameMenu = true;
                                        soundBank.PlayCue("click");

                                    }
                                }
                                else
                                { // a card was chosen - you either hit okay, add a drink or

                                    // Card dialog open: an A release closes it and then decides
                                    // whether the rank stays.
                                    if (GamePad.GetState(_player).IsButtonDown(Buttons.A))
                                    {
                                        ADown = true;
                                    }
                                    else if (GamePad.GetState(_player).IsButtonUp(Buttons.A) && ADown)
                                    {
                                        ADown = false;
                                        soundBank.PlayCue("click");
                                        if (MenuUp)
                                        {
                                            MenuUp = false;
                                            // A rank stays in AvailableCards while it has suits.
                                            // With none left it is removed, except a King, which
                                            // opens the game-over menu instead.
                                            if (AvailableCards[currentDialogCard].suits.Count < 1)
                                            {
                                                if (AvailableCards[currentDialogCard].CardNumber.Equals("King"))
                                                {
                                                    // GameOver stays set when this menu closes to the
                                                    // start menu, which reads it to show "Start Game", to hide
                                                    // "New Game", and to rebuild the deck when play
                                                    // resumes.
                                                    DrawGameOverMenu = true;
                                                    GameOver = true;
                                                }
                                                else
                                                {
                                                    AvailableCards.RemoveAt(currentDialogCard);
                                                }
                                            }
                                        }

                                    }
                                    // pause the game - so it doesn't feel like a game
                                    if (GamePad.GetState(_player).IsButtonDown(Buttons.Start))
                                    {

                                        // Start opens the in-game menu over the dialog. MenuUp
                                        // stays set, so the dialog is back after resuming.
                                        DrawInGameMenu = true;

                                    }
                                }
                            }
                        }
                
            
           
            

             


            // Lets registered components, such as gamer services, update.
            base.Update(gameTime);
        }

        private void ShowMarketPlace()
        {
            // Opens the marketplace for _player only when no guide is already showing. If there is
            // no signed-in gamer allowed to buy content, the sign-in guide opens for one pane with
            // online accounts only, and drawPurchaseGuide makes Update retry once it closes.
            if (!Guide.IsVisible)
            {
                if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[_player] != null && Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[_player].Privileges.AllowPurchaseContent)
                {
                    // if  you post your game you can get them to buy it
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(_player);
                }
                else
                {
                    Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, true);
                    drawPurchaseGuide = true;
                }
            }
        }

        private void ShowMarketPlace(PlayerIndex currentPlayer)
        {
            // Same as the overload above, but for a given pad and without checking whether the
            // guide is visible. The buy screen uses it before _player is set.
            if (Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[currentPlayer] != null && Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers[currentPlayer].Privileges.AllowPurchaseContent)
            {
                // if  you post your game you can get them to buy it
                Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(currentPlayer);
            }
            else
            {
                Microsoft.Xna.Framework.GamerServices.Guide.ShowSignIn(1, true);
                drawPurchaseGuide = true;
            }
        }

        protected override void Draw(GameTime gameTime)
        {
            // 3D pass first. SpriteBatch changes blend, depth and sampler states, so opaque
            // blending, depth testing and wrapped linear sampling are restored here every frame
            // before the models are drawn.
            GraphicsDevice.Clear(Color.Black);
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            ModelMesh mesh;
            int xi, yi;
            BasicEffect effect;
            // Cup, room and cards share one view and projection: the camera at cameraPosition
            // looks at the origin with Y up, using a 45-degree field of view and near and far
            // planes of 0.1 and 5.
            for (xi = 0; xi < Cup.Meshes.Count; xi++)
            {
                mesh = Cup.Meshes[xi];

                for (yi = 0; yi < mesh.Effects.Count; yi++)
                {
                    effect = (BasicEffect)mesh.Effects[yi];
                    effect.EnableDefaultLighting(); // Always use default lighting, Want illusion of the room ;)
                    effect.PreferPerPixelLighting = true; // Adjust Model graphics so it has shiny bits
                    effect.World = Matrix.CreateTranslation(modelPosition); // cup doesn't move
                    effect.PreferPerPixelLighting = true;
                    effect.View = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, Vector3.Up);// this is where the cup is and where the camera is, relatively speaking
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 0.1f, 5.0f);
                }
                mesh.Draw();
            }
            // Draw the Room
            for (xi = 0; xi < Room.Meshes.Count; xi++)
            {
                mesh = Room.Meshes[xi];

                for (yi = 0; yi < mesh.Effects.Count; yi++)
                {
                    effect = (BasicEffect)mesh.Effects[yi];
                    effect.EnableDefaultLighting(); // Always use default lighting, Want illusion of the room ;)
                    effect.PreferPerPixelLighting = true; // Adjust Model graphics so it has shiny bits
                    // The room is turned 200 degrees about Y and lowered 0.01 below the origin.
                    // The rotation comes before the translation, so the room turns in place.
                    effect.World = Matrix.CreateRotationY(MathHelper.ToRadians(200f)) * Matrix.CreateTranslation(new Vector3(0f, -0.01f, 0f));
                    effect.View = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, Vector3.Up);// this is where the cup is and where the camera is, relatively speaking
                    effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, .1f, 5.0f);
                }
                mesh.Draw();
            }

            // and finally the cards that rotatee
            for (int i = 0; i < Cards.Count; i++)
            {
                // The selected slot uses the CardSelected model only during the lit half of the
                // blink; otherwise it looks like every other slot.
                if (i == selected && drawRed)
                {
                    for (int x = 0; x < CardSelected.Meshes.Count; x++)
                    {
                        mesh = CardSelected.Meshes[x];

                        for (int y = 0; y < CardSelected.Meshes[x].Effects.Count; y++)
                        {
                            effect = (BasicEffect)mesh.Effects[y];
                            effect.EnableDefaultLighting(); // Always use default lighting, Want illusion of the room ;)
                            // Rotation about Y comes before the move to the slot's location, so
                            // each card turns about its own centre. CreateRotationY takes radians,
                            // so the slot's rotation value is read as radians.
                            effect.World = Matrix.CreateRotationY(Cards[i].rotation) * Matrix.CreateTranslation(Cards[i].location);
                            effect.PreferPerPixelLighting = true; // Adjust Model graphics so it has shiny bits
                            effect.View = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, Vector3.Up);// this is where the cup is and where the camera is, relatively speaking
                            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 0.1f, 5.0f);
                        }
                        mesh.Draw();
                    }
                }
                else
                {
                    for (int x = 0; x < CardModel.Meshes.Count; x++)
                    {
                        mesh = CardModel.Meshes[x];

                        for (int y = 0; y < CardModel.Meshes[x].Effects.Count; y++)
                        {
                            effect = (BasicEffect)mesh.Effects[y];
                            effect.EnableDefaultLighting(); // Always use default lighting, Want illusion of the room ;)
                            effect.World = Matrix.CreateRotationY(Cards[i].rotation) * Matrix.CreateTranslation(Cards[i].location);
                            effect.PreferPerPixelLighting = true; // Adjust Model graphics so it has shiny bits
                            effect.View = Matrix.CreateLookAt(cameraPosition, Vector3.Zero, Vector3.Up);// this is where the cup is and where the camera is, relatively speaking
                            effect.Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, 0.1f, 5.0f);
                        }
                        mesh.Draw();
                    }
                }
            }


            // Now the menu stuff
            #region Drawing menu
            Rectangle titleSafeRegion = GraphicsDevice.Viewport.TitleSafeArea;

            // 2D pass. Full-screen backgrounds come first so the menus draw over them, and the buy
            // screen replaces the title screen.
            spriteBatch.Begin();
            if (drawBuyMe)
            {
                spriteBatch.Draw(BuyMeScreen, GraphicsDevice.Viewport.Bounds, Color.White);
            }
            else if (!gameStarted)
            {
                spriteBatch.Draw(StartScreen, GraphicsDevice.Viewport.Bounds, Color.White);
            }
            if (DrawStartMenu)
            {
                // Start menu layout: the logo is centred at the top of the title-safe area, and
                // the item column is centred in the height left below it.
                int menuX = titleSafeRegion.X + titleSafeRegion.Width / 2 - menuLogo.Width / 2;
                int menuY = titleSafeRegion.Y;
                spriteBatch.Draw(menuLogo, new Rectangle(menuX, menuY, menuLogo.Width, menuLogo.Height), Color.White);

                menuX = titleSafeRegion.X + titleSafeRegion.Width / 2 - SelectedMenuItem.Width / 2;
                // The column starts about two item heights plus 20 above the middle of the space
                // below the logo, which centres four items. Each hidden item moves it down half an
                // item height: with an item height of 60, hiding both Purchase and New Game starts
                // it 60 lower.
                menuY = titleSafeRegion.Y + menuLogo.Height + (titleSafeRegion.Height - menuLogo.Height) / 2 - (2 * SelectedMenuItem.Height) - 20;
                if (!Guide.IsTrialMode)
                {
                    menuY += SelectedMenuItem.Height / 2;
                }
                if (Cards.Count == 52 || GameOver)
                {
                   menuY += SelectedMenuItem.Height/2;
                }

                Texture2D menuitem = UnselectedMenuItem;
                Color textColor = Color.Black;
                if (StartMenuSelected == 1)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                // Item 1 reads Resume mid-game and Start Game before the first pick or after game
                // over. It keeps number 1 either way.
                string title = "";
                if (Cards.Count < 52 && !GameOver)
                {
                    title = "Resume";
                }
                else
                {
                    title = "Start Game";
                }

                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, SelectedMenuItem.Width, SelectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, title, new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString(title).X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString(title).Y / 2)), textColor);
                
                // Items are spaced one item height plus 10 apart.
                menuY += SelectedMenuItem.Height + 10;
                if (Guide.IsTrialMode)
                {
                    if (StartMenuSelected == 2)
                    {
                        menuitem = SelectedMenuItem;
                        textColor = Color.Black;
                    }
                    else
                    {
                        menuitem = UnselectedMenuItem;
                        textColor = Color.White;
                    }
                    spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                    spriteBatch.DrawString(font, "Purchase", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Purchase").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Purchase").Y / 2)), textColor);
                    
                    menuY += UnselectedMenuItem.Height + 10;
                }
                if (Cards.Count < 52 && !GameOver)
                {
                    if (StartMenuSelected == 3)
                    {
                        menuitem = SelectedMenuItem;
                        textColor = Color.Black;
                    }
                    else
                    {
                        menuitem = UnselectedMenuItem;
                        textColor = Color.White;
                    }
                    // In trial mode New Game is drawn in grey, since selecting it opens the
                    // marketplace.
                    if (Guide.IsTrialMode)
                    {
                        if (StartMenuSelected == 3)
                        {
                            textColor = Color.Gray;
                        }
                        else
                        {
                            textColor = Color.LightGray;
                        }
                    }
                    spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                    spriteBatch.DrawString(font, "New Game", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("New Game").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("New Game").Y / 2)), textColor);
                    
                    menuY += UnselectedMenuItem.Height + 10;
                }
                if (StartMenuSelected == 4)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "Quit", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Quit").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Quit").Y / 2)), textColor);
                
            }
            if (DrawInGameMenu)
            {
                // The in-game menu column is centred in the whole title-safe area for five items,
                // starting 2.5 item heights plus 20 above the middle. Outside trial mode it drops
                // half an item height because Purchase is hidden.
                int menuX = titleSafeRegion.X + titleSafeRegion.Width / 2 - SelectedMenuItem.Width / 2;
                int menuY = titleSafeRegion.Y + (titleSafeRegion.Height) / 2 - (2 * SelectedMenuItem.Height) - 20 - SelectedMenuItem.Height / 2;
                if (!Guide.IsTrialMode)
                {
                    menuY += SelectedMenuItem.Height / 2;
                }
                Texture2D menuitem = UnselectedMenuItem;
                Color textColor = Color.Black;
                if (inGameMenuSelected == 1)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, SelectedMenuItem.Width, SelectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "Resume", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Resume").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Resume").Y / 2)), textColor);
                
                menuY += SelectedMenuItem.Height + 10;
                if (Guide.IsTrialMode)
                {
                    if (inGameMenuSelected == 2)
                    {
                        menuitem = SelectedMenuItem;
                        textColor = Color.Black;
                    }
                    else
                    {
                        menuitem = UnselectedMenuItem;
                        textColor = Color.White;
                    }
                    spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                    spriteBatch.DrawString(font, "Purchase", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Purchase").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Purchase").Y / 2)), textColor);
                    
                    menuY += UnselectedMenuItem.Height + 10;
                }
                if (inGameMenuSelected == 3)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                // Greyed as on the start menu, since in trial mode this item leads to the
                // marketplace.
                if (Guide.IsTrialMode)
                {
                    if (inGameMenuSelected == 3)
                    {
                        textColor = Color.Gray;
                    }
                    else
                    {
                        textColor = Color.LightGray;
                    }
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "New Game", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("New Game").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("New Game").Y / 2)), textColor);
                
                menuY += UnselectedMenuItem.Height + 10;
                if (inGameMenuSelected == 4)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "How to Play", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("How to Play").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("How to Play").Y / 2)), textColor);
                menuY += UnselectedMenuItem.Height + 10;
                if (inGameMenuSelected == 5)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "Main Menu", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Main Menu").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Main Menu").Y / 2)), textColor);
                
            }

            if (DrawGameOverMenu)
            {

                int menuX = titleSafeRegion.X + titleSafeRegion.Width / 2 - SelectedMenuItem.Width / 2;
                // The two-item column starts about one item height plus 10 above the middle of the
                // title-safe area.
                int menuY = titleSafeRegion.Y + (titleSafeRegion.Height) / 2 - (SelectedMenuItem.Height) - 10;
                Texture2D menuitem = UnselectedMenuItem;
                Color textColor = Color.Black;
                if (gameOverMenuSelected == 1)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }
                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "New Game", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("New Game").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("New Game").Y / 2)), textColor);
                menuY += UnselectedMenuItem.Height + 10;
                if (gameOverMenuSelected == 2)
                {
                    menuitem = SelectedMenuItem;
                    textColor = Color.Black;
                }
                else
                {
                    menuitem = UnselectedMenuItem;
                    textColor = Color.White;
                }

                spriteBatch.Draw(menuitem, new Rectangle(menuX, menuY, UnselectedMenuItem.Width, UnselectedMenuItem.Height), Color.White);
                spriteBatch.DrawString(font, "Main Menu", new Vector2(menuX + (SelectedMenuItem.Width / 2) - (font.MeasureString("Main Menu").X / 2), menuY + (SelectedMenuItem.Height / 2) - (font.MeasureString("Main Menu").Y / 2)), textColor);
               
            }
            spriteBatch.End();
            #endregion
            #region Drawing help menu

            if(drawHelpMenu)
            {
                // The help dialog is built anew every frame it is shown, with black text and the
                // same padding settings as the purchase warning.
                DialogScreen dialog = new DialogScreen("How to Play", "Players: 2 - 15. To begin, set an empty cup (the King's Cup) in a central location to all the players. When it is your turn, choose a card and follow the instructions. Then pass the controller on to the next person. The game is over when all four King's have been drawn.", Menu, smallFont, font);
                dialog.DescriptionColor = Color.Black;
                dialog.TitleColor = Color.Black;
                dialog.rightPadding = 0;
                dialog.DescriptionPadding.X = 30;
                dialog.TitlePadding.X = 30;
                dialog.TitlePadding.Y += 5;
                dialog.DescriptionPadding.Y += 5;
                dialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);

            }
            #endregion
            #region Drawing marketplace warning.

            if (drawBuyWarning)
            {
                string message;
                // The longer text appears once the trial limit of five picks has been reached,
                // matching the 47-slot check in the play branch.
                if (Cards.Count <= 47)
                {
                    message = "You must purchase the full version of King's Cup before continuing.\n\nTo be able to purchase the game you must be signed into an account that allows you to purchase content.";
                }
                else
                {
                    message = "To be able to purchase King's Cup you must be signed into an account that allows you to purchase content.";
                }
                DialogScreen dialog = new DialogScreen("Purchase King's Cup", message , MenuBack,smallFont, font);
                dialog.DescriptionColor = Color.Black;
                dialog.TitleColor = Color.Black;
                dialog.rightPadding = 0;
                dialog.DescriptionPadding.X = 30;
                dialog.TitlePadding.X = 30;
                dialog.TitlePadding.Y += 5;
                dialog.DescriptionPadding.Y += 5;
                dialog.OnDraw(GraphicsDevice, spriteBatch, gameTime);
            }

#endregion
            #region Drawing selected card dialog.
            // The card dialog shows only during play with no menu, help or title screen over it.
            // MenuUp alone is not enough, because it stays set while the in-game menu is open.
            if (MenuUp && !DrawInGameMenu && !DrawStartMenu && gameStarted && !drawHelpMenu)
            {
                AvailableCards[currentDialogCard].OnDraw(GraphicsDevice, spriteBatch, gameTime);
            }
        #endregion
            // Lets registered components draw after the game's own drawing.
            base.Draw(gameTime);
        }
    }
}
