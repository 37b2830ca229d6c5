/*
 * Launches each scenario as a child dotnet process with its own data folder and a silent audio
 * driver. It collects the child's console output and fails the xUnit test when the exit code is
 * not zero. Inside the child, Main runs the game loop on the main thread while a script thread
 * drives it through Driver. GameThread lets that script run code inside the game's draw pass, and
 * the assembly attribute keeps tests from running in parallel.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Text;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsGame1.Tests
{
    // Game1 keeps its state in statics, so each scenario runs in a process of its own, started as a user
    // starts the game: `dotnet WindowsGame1.Tests.dll Class Method` runs Game1 on the main thread and the
    // scenario on another, which presses buttons through the controller stand-in's test seam.
    public static class GameProcess
    {
        public static string Run(string scenario, string dataHome = null)
        {
            // A fresh temporary folder per run, unless a caller passes one in, keeps one
            // scenario's saves away from another's.
            dataHome = dataHome ?? Directory.CreateTempSubdirectory("battlex").FullName;
            var start = new ProcessStartInfo("dotnet", "\"" + typeof(GameProcess).Assembly.Location + "\" " + scenario.Replace('.', ' '))
            {
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            // On Unix, .NET takes LocalApplicationData from XDG_DATA_HOME, so the game's saves
            // land in dataHome.
            start.Environment["XDG_DATA_HOME"] = dataHome;
            // Tells OpenAL Soft to use its null backend, so sound plays without an audio device.
            start.Environment["ALSOFT_DRIVERS"] = "null";
            var output = new StringBuilder();
            using (Process game = Process.Start(start))
            {
                // These handlers fire on other threads, hence the lock on the shared builder.
                game.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                game.ErrorDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
                game.BeginOutputReadLine();
                game.BeginErrorReadLine();
                // After ten minutes the child and all its descendants are killed.
                if (!game.WaitForExit(600000))
                    game.Kill(true);
                // The parameterless wait also waits for the redirected output to be fully read
                // before the text is taken.
                game.WaitForExit();
                string text;
                lock (output) text = output.ToString();
                // Only the last 4000 characters of output go into the failure message.
                Assert.True(game.ExitCode == 0, scenario + " failed:\n" + text.Substring(Math.Max(0, text.Length - 4000)));
            }
            return dataHome;
        }

        public static int Main(string[] args)
        {
            // Scenarios are internal static methods, so the lookup asks for non-public statics;
            // args[0] is the class and args[1] the method.
            var scenario = typeof(GameProcess).Assembly.GetType("WindowsGame1.Tests." + args[0]).GetMethod(args[1], BindingFlags.Static | BindingFlags.NonPublic);
            using (var game = new Game1())
            {
                var driver = new Driver(game);
                game.Components.Add(driver.GameThread);
                Exception error = null;
                var script = new Thread(() =>
                {
                    // Invoke wraps what the scenario throws in TargetInvocationException, so the
                    // inner exception is the one reported.
                    try { scenario.Invoke(null, new object[] { driver }); }
                    catch (Exception e) { error = e.InnerException ?? e; }
                    finally { if (!driver.Exited) game.Exit(); }
                });
                script.Start();
                game.Run();
                // Set once Run returns, so a script still running will not call Exit on a finished
                // game.
                driver.Exited = true;
                script.Join();
                Console.WriteLine(error == null ? "scenario passed" : "scenario failed: " + error);
                return error == null ? 0 : 1;
            }
        }
    }

    public class Driver
    {
        public readonly Game1 Game;
        /// <summary>
        /// Written on the main thread and read on the script thread.
        /// </summary>
        public volatile bool Exited;

        public readonly GameThread GameThread;

        public Driver(Game1 game) { Game = game; GameThread = new GameThread(game); }

        public static string SaveFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SavedGames", "Battle-X"); }
        }

        /// <summary>
        /// Polls every 20 ms. The timeout message names what was awaited and the game state at that
        /// moment.
        /// </summary>
        public void WaitFor(Func<bool> condition, string what, double seconds = 120)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException("waiting for " + what + "; the game is in " + Game1.Gstate);
                Thread.Sleep(20);
            }
        }

        public void WaitFor(GameState state, double seconds = 120)
        {
            WaitFor(() => Game1.Gstate == state, state.ToString(), seconds);
        }

        // Holds the buttons (and triggers) for a few frames, then lets go.
        public void Press(PlayerIndex index, params Buttons[] buttons)
        {
            Hold(index, 120, 0f, 0f, buttons);
        }

        /// <summary>
        /// After the release, 250 ms pass with nothing pressed, so the next press is read as a new
        /// one.
        /// </summary>
        public void Hold(PlayerIndex index, int milliseconds, float leftTrigger, float rightTrigger, params Buttons[] buttons)
        {
            GamePad.TestState[(int)index] = new GamePadState(Vector2.Zero, Vector2.Zero, leftTrigger, rightTrigger, buttons);
            Thread.Sleep(milliseconds);
            GamePad.TestState[(int)index] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[0]);
            Thread.Sleep(250);
        }

        // Skips the game info and the intro, then Start on the title signs in and opens the main menu.
        public void ToMainMenu()
        {
            WaitFor(GameState.Started);
            while (Game1.Gstate != GameState.StartScreen)
                Press(Buttons.Start);
            Press(Buttons.Start);
            WaitFor(GameState.StartMenu);
        }

        public void Choose(int mainMenuPosition)
        {
            ToMainMenu();
            while (Game.startMenuPosition != mainMenuPosition)
                Press(Buttons.DPadDown);
            Press(Buttons.A);
        }

        // On the select screen: player one joins, picks the first character and colour, reads the prelude.
        public void JoinAndFight()
        {
            WaitFor(GameState.SelectScreen);
            // Start is repeated until player one's selector is active.
            while (!Game.s_screen.selector[0].active)
                Press(Buttons.Start);
            // A is pressed until the game has moved past selection, the prelude loading and the
            // prelude itself.
            while (Game1.Gstate == GameState.SelectScreen || Game1.Gstate == GameState.LoadPrelude || Game1.Gstate == GameState.Prelude)
                Press(Buttons.A);
            WaitFor(GameState.PlayGame);
        }

        public void Press(params Buttons[] buttons)
        {
            Press(PlayerIndex.One, buttons);
        }
    }

    // Runs a test's code on the game's own thread, where MonoGame draws: the game draws this component last.
    public class GameThread : DrawableGameComponent
    {
        /// <summary>
        /// Filled by the script thread through Run and emptied on the game thread in Draw.
        /// </summary>
        readonly System.Collections.Concurrent.ConcurrentQueue<Action> work = new System.Collections.Concurrent.ConcurrentQueue<Action>();

        public GameThread(Game game) : base(game) { }

        public void Run(Action action)
        {
            Exception error = null;
            var done = new ManualResetEventSlim();
            // The error is kept and rethrown on the caller's thread. done is set in finally, so
            // the caller wakes even when the action throws.
            work.Enqueue(() => { try { action(); } catch (Exception e) { error = e; } finally { done.Set(); } });
            // Gives up if the game has not drawn and drained the queue within 60 seconds.
            if (!done.Wait(60000))
                throw new TimeoutException("waiting for the game's thread");
            if (error != null)
                throw new Exception("on the game's thread", error);
        }

        public override void Draw(GameTime gameTime)
        {
            Action action;
            while (work.TryDequeue(out action))
                action();
        }
    }
}
