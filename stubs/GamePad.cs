// Stand-in for the Xbox 360 controller, the only input the game reads: a real pad's state when one is
// connected, else a GamePadState built from the keyboard, one key set for PlayerIndex.One and one for
// PlayerIndex.Two (README lists them). Vibration hands on to MonoGame.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace WindowsGame1
{
    public static class GamePad
    {
        //Start, Back, A, B, X, Y, LB, RB, DPad up, down, left, right, LT, RT, right stick up, down, left, right
        static readonly Keys[][] keySets = {
            new Keys[] { Keys.Enter, Keys.Back, Keys.Z, Keys.X, Keys.A, Keys.S, Keys.Q, Keys.W, Keys.Up, Keys.Down, Keys.Left, Keys.Right, Keys.E, Keys.D, Keys.PageUp, Keys.PageDown, Keys.Home, Keys.End },
            new Keys[] { Keys.Space, Keys.P, Keys.N, Keys.M, Keys.H, Keys.U, Keys.Y, Keys.O, Keys.I, Keys.K, Keys.J, Keys.L, Keys.D7, Keys.D8, Keys.D9, Keys.D0, Keys.OemMinus, Keys.OemPlus } };
        static readonly Buttons[] buttons = { Buttons.Start, Buttons.Back, Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
            Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight };

        //what a test presses; the game never sets it
        internal static readonly GamePadState?[] TestState = new GamePadState?[4];

        public static GamePadState GetState(PlayerIndex index)
        {
            if (TestState[(int)index] != null)
                return TestState[(int)index].Value;
            GamePadState pad = Microsoft.Xna.Framework.Input.GamePad.GetState(index);
            if (pad.IsConnected || (int)index >= keySets.Length)
                return pad;
            KeyboardState keyboard = Keyboard.GetState();
            Keys[] keys = keySets[(int)index];
            var pressed = new System.Collections.Generic.List<Buttons>();
            for (int i = 0; i < buttons.Length; i++)
                if (keyboard.IsKeyDown(keys[i]))
                    pressed.Add(buttons[i]);
            Vector2 rightStick = new Vector2(Axis(keyboard, keys[17], keys[16]), Axis(keyboard, keys[14], keys[15]));
            return new GamePadState(Vector2.Zero, rightStick, Axis(keyboard, keys[12], Keys.None), Axis(keyboard, keys[13], Keys.None), pressed.ToArray());
        }

        static float Axis(KeyboardState keyboard, Keys plus, Keys minus)
        {
            return (keyboard.IsKeyDown(plus) ? 1f : 0f) - (keyboard.IsKeyDown(minus) ? 1f : 0f);
        }

        public static void SetVibration(PlayerIndex index, float leftMotor, float rightMotor)
        {
            Microsoft.Xna.Framework.Input.GamePad.SetVibration(index, leftMotor, rightMotor);
        }
    }
}
