using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace KingsCupGame.Tests
{
    // Creates and runs KingsCupGame as Program.Main does, on a thread of its own, and lets the
    // test step it frame by frame: the game waits at the end of each Update while the test
    // looks at its state or sets what the game-pad stand-in holds. MonoGame takes the first
    // thread that uses it for its UI thread, so every game of the run plays on that one. A game
    // that has ended is not disposed: SDL_Quit there makes the next window crash in Mesa's GLX,
    // so the games stay open, and referenced, for the finalizer of a collected game's platform
    // calls SDL_Quit too; the one game-pad stand-in goes from game to game.
    sealed class GameDriver : IDisposable
    {
        static readonly BlockingCollection<Action> games = new BlockingCollection<Action>();
        static readonly Thread gameThread = new Thread(() =>
        {
            foreach (Action game in games.GetConsumingEnumerable())
                game();
        }) { IsBackground = true };
        public static VirtualGamePad Pad;
        static readonly List<KingsCupGame> played = new List<KingsCupGame>();

        public KingsCupGame Game;
        public bool Ended;
        // The name of every cue the game has started, in order
        public readonly List<string> Played = new List<string>();
        readonly HashSet<Cue> seen = new HashSet<Cue>();
        readonly SemaphoreSlim gameTurn = new SemaphoreSlim(0), testTurn = new SemaphoreSlim(0);
        readonly ManualResetEventSlim done = new ManualResetEventSlim();
        Exception failure;
        int framesLeft = 1;
        Action onGameThread;

        public GameDriver(bool fullVersion = false)
        {
            Guide.IsTrialMode = !fullVersion;
            if (!gameThread.IsAlive)
                gameThread.Start();
            games.Add(() =>
            {
                try
                {
                    Game = new KingsCupGame();
                    played.Add(Game);
                    Game.Components.Add(Pad ??= new VirtualGamePad(Game));
                    Game.Components.Add(new Stepper(this));
                    Game.Run();
                }
                catch (Exception e)
                {
                    failure = e;
                }
                Ended = true;
                done.Set();
                testTurn.Release();
            });
            Wait();
            for (int i = 0; i < 300 && !GamePad.GetState(PlayerIndex.One).IsConnected; i++)
                Frames(1);
            Assert.True(GamePad.GetState(PlayerIndex.One).IsConnected, "the game-pad stand-in never connected");
        }

        class Stepper : GameComponent
        {
            readonly GameDriver driver;

            public Stepper(GameDriver driver) : base(driver.Game)
            {
                this.driver = driver;
            }

            public override void Update(GameTime gameTime)
            {
                // Ends this tick's catch-up updates, so that each Update has its own input and Draw
                Game.ResetElapsedTime();
                // A cue started in this Update is still active here, however short it is
                var engine = driver.Get<AudioEngine>("engine");
                foreach (Cue cue in (List<Cue>)typeof(AudioEngine).GetField("ActiveCues", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(engine))
                    if (driver.seen.Add(cue))
                        driver.Played.Add(cue.Name);
                if (--driver.framesLeft > 0)
                    return;
                driver.onGameThread?.Invoke();
                driver.onGameThread = null;
                driver.testTurn.Release();
                driver.gameTurn.Wait();
            }
        }

        void Wait()
        {
            Assert.True(testTurn.Wait(TimeSpan.FromSeconds(60)), "the game stopped answering");
            if (failure != null)
                throw new Exception("the game failed", failure);
        }

        // Lets the game play this many frames (each 1/60 s of game time), or until it ends
        public void Frames(int count)
        {
            Assert.False(Ended, "the game has ended");
            framesLeft = count;
            gameTurn.Release();
            Wait();
        }

        // Runs the action on the game's thread at the end of the next frame, as GL work must
        public void OnGameThread(Action action)
        {
            onGameThread = action;
            Frames(1);
        }

        public void Seconds(double seconds)
        {
            Frames((int)Math.Ceiling(seconds * 60));
        }

        public void Hold(Buttons buttons, Vector2 leftStick = default, Vector2 rightStick = default)
        {
            Pad.Hold(buttons, leftStick, rightStick);
        }

        // Holds the buttons for a few frames, then lets go for a few, as a person's press does
        public void Press(Buttons buttons, Vector2 leftStick = default)
        {
            Hold(buttons, leftStick);
            Frames(4);
            Hold(0);
            Frames(4);
        }

        public void Stick(Vector2 leftStick)
        {
            Press(0, leftStick);
        }

        public T Get<T>(string field)
        {
            return (T)Field(field).GetValue(Game);
        }

        public void Set(string field, object value)
        {
            Field(field).SetValue(Game, value);
        }

        static FieldInfo Field(string name)
        {
            return typeof(KingsCupGame).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        }

        public void Dispose()
        {
            // Lets go of the pad before the next game reads it
            Pad.Hold(0);
            Pad.Update(null);
            if (!Ended)
            {
                Game.Exit();
                framesLeft = int.MaxValue;
                gameTurn.Release();
            }
            done.Wait();
            Guide.IsTrialMode = true;
        }
    }
}
