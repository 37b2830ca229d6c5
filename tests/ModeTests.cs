/*
 * Plays each game mode from the main menu in its own run. Versus drives two controllers through
 * the select screen's per-player selectors. Assault and Practice first mark the game as paid,
 * because entry 2 leads to the offer in trial mode. They then let Driver.JoinAndFight reach the
 * match and check Game1's game type, gamers and bots.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;
using Xunit;

namespace WindowsGame1.Tests
{
    public class ModeTests
    {
        [Fact]
        public void VersusTwoPlayersFightATimedMatchAndTheTimerDecides()
        {
            GameProcess.Run("ModeTests.Versus");
        }

        internal static void Versus(Driver d)
        {
            d.Choose(1);
            d.WaitFor(GameState.SelectScreen);
            var select = d.Game.s_screen;
            // Every loop repeats a press until a flag flips, so no step relies on a fixed number
            // of presses. The order matters: both players join with Start before either picks, and
            // player two moves until hblock is 1 so that it picks a different character.
            while (!select.selector[0].active)
                d.Press(PlayerIndex.One, Buttons.Start);
            while (!select.selector[1].active)
                d.Press(PlayerIndex.Two, Buttons.Start);
            while (!select.selector[0].selected)
                d.Press(PlayerIndex.One, Buttons.A);
            while (select.selector[1].hblock != 1)
                d.Press(PlayerIndex.Two, Buttons.DPadRight);
            while (!select.selector[1].selected)
                d.Press(PlayerIndex.Two, Buttons.A);
            while (!select.selector[0].colorSelected)
                d.Press(PlayerIndex.One, Buttons.A);
            while (!select.selector[1].colorSelected)
                d.Press(PlayerIndex.Two, Buttons.A);
            // Once both colours are chosen, player one keeps pressing A until the select screen is
            // left.
            while (Game1.Gstate == GameState.SelectScreen)
                d.Press(PlayerIndex.One, Buttons.A);
            d.WaitFor(GameState.PlayGame);
            player one = Game1.gamers[0], two = Game1.gamers[1];
            Assert.Equal(GameType.Versus, Game1.Gtype);
            Assert.False(one.AI || two.AI);
            Assert.Equal("stickman", one.character);
            Assert.Equal("bigguy", two.character);
            // The limit is in thousandths of the user's match time, so 60 gives 60000.
            Assert.Equal(Game1.userMatchTime * 1000, Game1.matchTimer.GetLimit());

            d.WaitFor(() =>
            {
                // Each poll holds the pad toward player two, whichever side they stand on, and
                // then punches. It succeeds once two's health falls below one's, with 60 as the
                // wait limit.
                d.Hold(PlayerIndex.One, 150, 0f, 0f, one.spriteX < two.spriteX ? Buttons.DPadRight : Buttons.DPadLeft);
                d.Press(PlayerIndex.One, Buttons.X);
                return two.health < one.health;
            }, "player one to land a punch", 60);
            // The wait allows the match time plus 30. Player one must win, having kept the health
            // lead until the timer ran out.
            d.WaitFor(GameState.Victory, Game1.userMatchTime + 30);
            Assert.True(one.WIN);
            while (Game1.Gstate == GameState.Victory)
                d.Press(PlayerIndex.One, Buttons.A);
            // Either title state is accepted after the victory screen.
            d.WaitFor(() => Game1.Gstate == GameState.StartScreen || Game1.Gstate == GameState.StartMenu, "the title");
        }

        [Fact]
        public void AssaultPutsOnePlayerAgainstThreeAI()
        {
            GameProcess.Run("ModeTests.Assault");
        }

        internal static void Assault(Driver d)
        {
            Guide.SetPaidForTest(true);
            d.Choose(2);
            d.JoinAndFight();
            Assert.Equal(GameType.TeamVS, Game1.Gtype);
            Assert.False(Game1.gamers[0].AI);
            // Every one of the three slots after the human player must be active and AI.
            Assert.Equal(3, Game1.gamers.Skip(1).Count(p => p.active && p.AI));
        }

        [Fact]
        public void PracticeTurnsTheAIOffAndOnAndReturnsToSelection()
        {
            GameProcess.Run("ModeTests.Practice");
        }

        internal static void Practice(Driver d)
        {
            Guide.SetPaidForTest(true);
            d.Choose(3);
            d.JoinAndFight();
            Assert.Equal(GameType.Practice, Game1.Gtype);
            // Single also asserts that Practice has exactly one bot.
            player bot = Game1.Bots.Single();
            Assert.True(bot.AI);

            d.Press(Buttons.Start);
            d.WaitFor(GameState.PauseMenu);
            while (d.Game.startMenuPosition != 3)
                d.Press(Buttons.DPadDown);
            // Entry 3 of the pause menu toggles the practice AI. The first press turns off both
            // the global flag and the bot's AI, and the second turns the bot's AI back on.
            d.Press(Buttons.A);
            Assert.False(Game1.practice_AI_ON);
            Assert.False(bot.AI);
            d.Press(Buttons.A);
            Assert.True(bot.AI);
            while (d.Game.startMenuPosition != 4)
                d.Press(Buttons.DPadDown);
            // Entry 4 leaves the match and returns to the select screen.
            d.Press(Buttons.A);
            d.WaitFor(GameState.SelectScreen);
        }
    }
}
