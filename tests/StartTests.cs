/*
 * With no input, the attract loop must pass through Intro, StartScreen, Bios, TopScores and then
 * Started, in that order. Text checks confirm the intro and bio content, and charData must end
 * with 11 entries.
 */
using WindowsGame1;
using Xunit;

namespace WindowsGame1.Tests
{
    public class StartTests
    {
        [Fact]
        public void AttractLoopShowsIntroTitleBiosAndTopScores()
        {
            GameProcess.Run("StartTests.AttractLoop");
        }

        internal static void AttractLoop(Driver d)
        {
            d.WaitFor(GameState.Intro);
            Assert.Contains("tournament", d.Game.endingText);
            d.WaitFor(GameState.StartScreen);
            d.WaitFor(GameState.Bios);
            Assert.Contains("bigguy", d.Game.endingText);
            d.WaitFor(GameState.TopScores);
            d.WaitFor(GameState.Started);
            Assert.Equal(11, Game1.charData.Count);
        }
    }
}
