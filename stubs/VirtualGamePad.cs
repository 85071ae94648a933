// Stand-in for an Xbox 360 controller on machines that have none: an SDL virtual game controller,
// attached to the SDL library that MonoGame loaded, which MonoGame's GamePad then reads like a
// real one (PlayerIndex.One when no other pad is attached). A person drives it with the keyboard
// of the game's window; a test drives it with Hold. A real controller keeps working beside it.
using System;
using System.Runtime.InteropServices;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace KingsCupGame
{
    public unsafe class VirtualGamePad : GameComponent
    {
        // SDL_GameControllerButton numbers of the buttons the game reads, and the keys for them
        static readonly (Buttons button, int sdlButton, Keys key)[] ButtonMap =
        {
            (Buttons.A, 0, Keys.A), (Buttons.B, 1, Keys.B), (Buttons.Back, 4, Keys.Back), (Buttons.Start, 6, Keys.Enter)
        };

        readonly IntPtr joystick;
        readonly delegate* unmanaged[Cdecl]<IntPtr, int, byte, int> setButton;
        readonly delegate* unmanaged[Cdecl]<IntPtr, int, short, int> setAxis;

        Buttons heldButtons;
        Vector2 heldLeftStick;
        Vector2 heldRightStick;

        public VirtualGamePad(Game game) : base(game)
        {
            IntPtr sdl = (IntPtr)typeof(Game).Assembly.GetType("Sdl").GetField("NativeLibrary").GetValue(null);
            var attach = (delegate* unmanaged[Cdecl]<int, int, int, int, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtual");
            var open = (delegate* unmanaged[Cdecl]<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
            setButton = (delegate* unmanaged[Cdecl]<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");
            setAxis = (delegate* unmanaged[Cdecl]<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");
            var setHint = (delegate* unmanaged[Cdecl]<byte*, byte*, int>)NativeLibrary.GetExport(sdl, "SDL_SetHint");

            // SDL drops pad input while no window of the game has the focus, as under a bare Xvfb
            fixed (byte* name = "SDL_JOYSTICK_ALLOW_BACKGROUND_EVENTS\0"u8, on = "1\0"u8)
                setHint(name, on);

            // SDL_JOYSTICK_TYPE_GAMECONTROLLER with 6 axes and 15 buttons maps itself as a game controller
            joystick = open(attach(1, 6, 15, 0));
        }

        // Holds these buttons and stick positions (each axis -1 to 1, Y up) from the next frame on
        public void Hold(Buttons buttons, Vector2 leftStick = default, Vector2 rightStick = default)
        {
            heldButtons = buttons;
            heldLeftStick = leftStick;
            heldRightStick = rightStick;
        }

        public override void Update(GameTime gameTime)
        {
            KeyboardState keys = Keyboard.GetState();
            foreach (var (button, sdlButton, key) in ButtonMap)
            {
                setButton(joystick, sdlButton, (byte)((heldButtons & button) != 0 || keys.IsKeyDown(key) ? 1 : 0));
            }
            Vector2 left = heldLeftStick + KeyAxis(keys, Keys.Left, Keys.Right, Keys.Down, Keys.Up);
            Vector2 right = heldRightStick + KeyAxis(keys, Keys.Q, Keys.E, Keys.None, Keys.None);
            // SDL's Y axes grow downward; MonoGame flips them back
            setAxis(joystick, 0, ToAxis(left.X));
            setAxis(joystick, 1, ToAxis(-left.Y));
            setAxis(joystick, 2, ToAxis(right.X));
            setAxis(joystick, 3, ToAxis(-right.Y));
        }

        static Vector2 KeyAxis(KeyboardState keys, Keys left, Keys right, Keys down, Keys up)
        {
            return new Vector2((keys.IsKeyDown(right) ? 1 : 0) - (keys.IsKeyDown(left) ? 1 : 0),
                (keys.IsKeyDown(up) ? 1 : 0) - (keys.IsKeyDown(down) ? 1 : 0));
        }

        static short ToAxis(float value)
        {
            return (short)(MathHelper.Clamp(value, -1f, 1f) * short.MaxValue);
        }
    }
}
