/*
 * xUnit tests for arcade play. Each Fact hands a "Class.Method" name to GameProcess.Run, which
 * runs that scenario in a fresh game process. Each scenario takes a Driver and plays the game by
 * pressing controller buttons through GamePad.TestState. Between steps it polls Game1's static
 * state and player fields, and runs code that must touch the game's audio or graphics on the
 * game's thread.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;
using Xunit;

namespace WindowsGame1.Tests
{
    public class ArcadeTests
    {
        /// <summary>
        /// Main-menu entry 0 is the one these tests start the arcade from; JoinAndFight then brings
        /// player one into PlayGame.
        /// </summary>
        internal static void StartArcade(Driver d)
        {
            d.Choose(0);
            d.JoinAndFight();
        }

        [Fact]
        public void ALostArcadeMatchLeadsToContinueAndSavesTheScores()
        {
            // The dot in the name becomes a space, giving the child process its class and method
            // arguments.
            GameProcess.Run("ArcadeTests.LostMatch");
        }

        internal static void LostMatch(Driver d)
        {
            StartArcade(d);
            // Slot 0 is player one and slot 1 the arcade opponent. These checks pin the first pick
            // to stickman and the first opponent to an AI-controlled bigguy.
            player me = Game1.gamers[0], opponent = Game1.gamers[1];
            Assert.Equal("stickman", me.character);
            Assert.Equal("bigguy", opponent.character);
            Assert.True(opponent.AI);
            // a second cursor move heard while the first one's sound still plays
            d.GameThread.Run(() =>
            {
                // Both calls run back to back on the game's thread, so the second request arrives
                // while the first sound is still playing; the effect must still be playing
                // afterwards.
                d.Game.s_screen.PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                d.Game.s_screen.PlaySound(ref Game1.menu_Selection, "menu", ref Game1.SBank);
                Assert.True(Game1.menu_Selection.IsPlaying);
            });
            // Taken before the match, so the write-time check below proves the score file was
            // saved by this run.
            DateTime fight = DateTime.Now;
            // Player one presses nothing, so the AI is left to win within 240 seconds.
            d.WaitFor(GameState.Victory, 240);
            Assert.True(Game1.single_player_Defeated);
            Assert.True(opponent.WIN);
            // Each press lasts about 370 ms, and pressing continues only while the Victory screen
            // is shown.
            while (Game1.Gstate == GameState.Victory)
                d.Press(Buttons.A);
            Assert.Equal(GameState.Continue, Game1.Gstate);
            d.Press(Buttons.A);
            d.WaitFor(GameState.SelectScreen);
            // SaveFolder uses the same base folder as StorageDevice.OpenContainer, so it points at
            // the file the game wrote.
            string scores = Path.Combine(Driver.SaveFolder, "highscores.sav");
            Assert.True(File.GetLastWriteTime(scores) > fight);
            Assert.Contains("Bob_9", File.ReadAllText(scores));
        }

        [Fact]
        public void ThePauseMenuContinuesShowsMovesAndControllerAndQuitsAfterAsking()
        {
            GameProcess.Run("ArcadeTests.Pause");
        }

        /// <summary>
        /// Start opens the pause menu, and A on entry 0 resumes play. Entries 1 and 2 open screens
        /// that B closes, back into the pause menu. Entry 3 asks for confirmation and B cancels it.
        /// Finally entry 3 is chosen again, the cursor is moved up to entry 0, and A leads to the
        /// start screen.
        /// </summary>
        internal static void Pause(Driver d)
        {
            StartArcade(d);
            d.Press(Buttons.Start);
            d.WaitFor(GameState.PauseMenu);
            d.Press(Buttons.A);
            d.WaitFor(GameState.PlayGame);
            d.Press(Buttons.Start);
            d.WaitFor(GameState.PauseMenu);
            // These loops read the menu cursor after each press, so they stop on the entry however
            // many presses it takes.
            while (d.Game.startMenuPosition != 1)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            d.Press(Buttons.B);
            Assert.Equal(GameState.PauseMenu, Game1.Gstate);
            while (d.Game.startMenuPosition != 2)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            d.Press(Buttons.B);
            Assert.Equal(GameState.PauseMenu, Game1.Gstate);
            while (d.Game.startMenuPosition != 3)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            Assert.True(d.Game.AskAgain);
            d.Press(Buttons.B);
            Assert.False(d.Game.AskAgain);
            Assert.Equal(GameState.PauseMenu, Game1.Gstate);
            while (d.Game.startMenuPosition != 3)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            while (d.Game.startMenuPosition != 0)
                d.Press(Buttons.DPadUp);
            d.Press(Buttons.A);
            d.WaitFor(GameState.StartScreen);
        }

        // Walks (and jumps) up to the opponent, left with one hit point, and punches until the KO ends the
        // match; the test keeps the player's own health up so that the AI cannot win first.
        internal static void KnockOut(Driver d, player me, player opponent)
        {
            // Flips on each attempt, so attempts alternate between walking and walking with DPadUp
            // held.
            bool jump = false;
            d.WaitFor(() =>
            {
                // Set again on every poll, so the opponent never has more than 1 health point and
                // player one is topped back to 100 whatever the AI did in between.
                opponent.health = Math.Min(opponent.health, 1);
                me.health = 100;
                Buttons toward = me.spriteX < opponent.spriteX ? Buttons.DPadRight : Buttons.DPadLeft;
                // The assignment happens inside the condition: the first attempt flips jump to
                // true and walks without jumping.
                if (jump = !jump)
                    d.Hold(PlayerIndex.One, 150, 0f, 0f, toward);
                else
                    d.Hold(PlayerIndex.One, 150, 0f, 0f, toward, Buttons.DPadUp);
                d.Press(Buttons.X);
                // Polling stops as soon as the opponent is KO, or after 90 seconds.
                return opponent.KO;
            }, "the KO", 90);
            d.WaitFor(GameState.Victory, 30);
        }

        [Fact]
        public void PaidArcadeAfterTheWholeRosterShowsTheEndingCreditsAndSaves()
        {
            // Run returns the data folder the child process used. StorageDevice creates SavedGames
            // under that folder, so these paths read that run's save files.
            string data = GameProcess.Run("ArcadeTests.WholeRoster");
            string folder = Path.Combine(data, "SavedGames", "Battle-X");
            Assert.Contains("<boolean>true</boolean>", File.ReadAllText(Path.Combine(folder, "gamesave.sav")));
            Assert.Contains("<PlayerNames>DORROLIX</PlayerNames>", File.ReadAllText(Path.Combine(folder, "highscores.sav")));
        }

        // Every fighter of the roster in turn, each beaten by a KO.
        internal static void WholeRoster(Driver d)
        {
            // The game is marked paid before anything reads IsTrialMode, since this scenario
            // expects the ending that the test name ties to a paid game.
            Microsoft.Xna.Framework.GamerServices.Guide.SetPaidForTest(true);
            StartArcade(d);
            foreach (string fighter in Game1.arcade_Roster)
            {
                // Each opponent is awaited by name in roster order, so a fighter skipped or met
                // out of order times out here.
                d.WaitFor(() => Game1.Gstate == GameState.PlayGame && Game1.gamers[1].character == fighter, fighter);
                KnockOut(d, Game1.gamers[0], Game1.gamers[1]);
                while (Game1.Gstate == GameState.Victory)
                    d.Press(Buttons.A);
            }
            d.WaitFor(GameState.Ending);
            Assert.True(Game1.gameBeatList.cleared[(int)characters.stickman]);
            Assert.Contains("stickman has beaten every opponent", d.Game.endingText);
            // Start skips the ending text, and the test then waits for the credits to return to
            // the title.
            d.Press(Buttons.Start);
            d.WaitFor(() => Game1.Gstate == GameState.StartScreen || Game1.Gstate == GameState.StartMenu, "the credits to end");
            Assert.Contains("Thank you for playing", d.Game.endingText);
        }

        [Fact]
        public void FightRules()
        {
            GameProcess.Run("ArcadeTests.Rules");
        }

        // The special-move sequence fires the character's projectile, a block holds while RB is down,
        // a punch that lands lowers the opponent's health, and a KO decides the winner.
        internal static void Rules(Driver d)
        {
            StartArcade(d);
            player me = Game1.gamers[0], opponent = Game1.gamers[1];
            // Gives the fight two seconds before any input is sent.
            Thread.Sleep(2000);
            d.WaitFor(() =>
            {
                // The steps are down, down+right, right and right+X, each held 40 ms with the
                // right trigger fully pressed. The input is then released, and the test polls up
                // to a second for a bullet. The whole attempt repeats for up to 60 seconds.
                foreach (Buttons[] step in new[] { new[] { Buttons.DPadDown }, new[] { Buttons.DPadDown, Buttons.DPadRight }, new[] { Buttons.DPadRight }, new[] { Buttons.DPadRight, Buttons.X } })
                {
                    GamePad.TestState[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 1f, step);
                    Thread.Sleep(40);
                }
                GamePad.TestState[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, new Buttons[0]);
                for (int i = 0; i < 20 && me.bullets.Count == 0; i++)
                    Thread.Sleep(50);
                Thread.Sleep(300);
                return me.bullets.Count > 0 || me.p_count > 0;
            }, "a fireball", 60);

            // RB stays held until the Hold below replaces it with a 10 ms empty state and the
            // release.
            GamePad.TestState[0] = new GamePadState(Vector2.Zero, Vector2.Zero, 0f, 0f, Buttons.RightShoulder);
            // Either block state counts, since the player may be in the air when RB arrives.
            d.WaitFor(() => me.player_state == action.block || me.player_state == action.airb, "a block", 10);
            d.Hold(PlayerIndex.One, 10, 0f, 0f);
            d.WaitFor(() => me.player_state != action.block, "the block to end", 10);

            // The opponent's health before the punches; any drop below it means a punch landed.
            int health = opponent.health;
            d.WaitFor(() =>
            {
                d.Hold(PlayerIndex.One, 150, 0f, 0f, me.spriteX < opponent.spriteX ? Buttons.DPadRight : Buttons.DPadLeft);
                d.Press(Buttons.X);
                return opponent.health < health;
            }, "a punch to land", 90);

            KnockOut(d, me, opponent);
            Assert.True(me.WIN);
            Assert.False(Game1.single_player_Defeated);
            while (Game1.Gstate == GameState.Victory)
                d.Press(Buttons.A);
            d.WaitFor(() => Game1.Gstate == GameState.StartScreen || Game1.Gstate == GameState.StartMenu, "the title");
        }

        [Fact]
        public void ProjectilesAndSpritesKeepTheirOwnStateTintAndPlace()
        {
            GameProcess.Run("ArcadeTests.Sprites");
        }

        // Two projectiles of one class (two players, or ant's four stars) each animate on their own; a projectile
        // keeps its size and damage from shot to shot, is made in the size it is given and fired as its type; a
        // sprite takes its texture from every Load, is drawn in the tint it is given, spins about its own place
        // and releases its effect.
        internal static void Sprites(Driver d)
        {
            d.ToMainMenu();
            GraphicsDevice device = Game1.graphics.GraphicsDevice;
            ContentManager content = Game1.content;
            // Each Update with this tick sees 500 ms elapse.
            var tick = new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(500));

            // The two stars belong to different players. Only exploding is updated, so if they
            // shared an animation, flying would be affected by exploding's frames.
            star exploding = new star("star", 1.5f, 3, 10, 30, 150, ProjectileType.star, 0), flying = new star("star", 1.5f, 3, 10, 30, 150, ProjectileType.star, 1);
            exploding.LoadTextures(device, ref content);
            flying.LoadTextures(device, ref content);
            exploding.Fire(new Rectangle(0, 0, 100, 100), 0f, true, false, false);
            exploding.ExplodeProjectile();
            flying.Fire(new Rectangle(0, 0, 100, 100), 0f, true, false, false);
            // Ten half-second ticks are enough for the explosion frames to finish, which moves
            // that star to dead while the other stays live.
            for (int i = 0; i < 10; i++)
                exploding.Update(ref tick);
            Assert.Equal(projectile.paction.dead, exploding.projectile_state);
            Assert.Equal(projectile.paction.live, flying.projectile_state);
            foreach (Type shot in new[] { typeof(stone), typeof(cube) })
            {
                // Reads the private animation field by reflection and requires two fresh instances
                // to hold different objects.
                FieldInfo animation = shot.GetField("projectile1", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
                Assert.NotSame(animation.GetValue(Activator.CreateInstance(shot)), animation.GetValue(Activator.CreateInstance(shot)));
            }
            projectile rock = new projectile(device, ref content, 1, "rock"), plainShot = new projectile();
            Assert.Equal("rock", rock.pname);
            plainShot.LoadTextures(device, ref content);
            // Fire followed by DestroyProjectile must leave size and damage exactly as they were
            // before the shot.
            foreach (projectile shot in new[] { rock, plainShot })
            {
                float size = shot.scaleX;
                int damage = shot.projectile_damage;
                shot.Fire(new Rectangle(0, 0, 100, 100), 0f, true, false, false);
                shot.DestroyProjectile();
                Assert.Equal(size, shot.scaleX);
                Assert.Equal(damage, shot.projectile_damage);
            }
            // The size argument, 330, must become scaleX.
            Assert.Equal(330f, new projectile("sword", 1.2f, 13, 17, 330, ProjectileType.headfire, 0).scaleX);
            stone thrown = new stone("rock", 7f, 15, 10, 50, 300, ProjectileType.star, 0);
            thrown.LoadTextures(device, ref content);
            // A stone of type star, fired from a rectangle whose top is 90, must start at spriteY
            // 90.
            thrown.Fire(new Rectangle(0, 90, 100, 90), 1f, true, false, false);
            Assert.Equal(90f, thrown.spriteY);

            string fireball = "Content\\graphics\\fx\\fireball\\textures\\fireball";
            var plain = new AnimatedTexture();
            plain.Load(device, ref content, fireball, 6, 3, 3, TextureType.Continuous);
            Assert.NotNull(plain.quadEffect.Texture);

            var spinning = new AnimatedTexture();
            // The last argument, 2, gives a nonzero rotation after one Update.
            spinning.Load(device, ref content, fireball, 6, 3, 3, TextureType.Continuous, Color.White, Vector2.Zero, 2f);
            bool hurt = false;
            spinning.Update(ref hurt, ref tick);
            Assert.NotEqual(0f, spinning.rotation);
            // Drawing runs on the game's thread. For the rectangle (100, 50, 40, 40), the asserted
            // translation puts x at its centre, 100 + 40/2 = 120, and y at its negated top, −50.
            d.GameThread.Run(() => spinning.DrawFrame(null, new Rectangle(100, 50, 40, 40), SpriteEffects.None, Color.Red));
            Assert.Equal(Color.Red.ToVector3(), spinning.quadEffect.DiffuseColor);
            Assert.Equal(new Vector3(120, -50, 0), spinning.quadEffect.World.Translation);
            plain.Dispose();
            Assert.True(plain.quadEffect.IsDisposed);
        }
    }
}
