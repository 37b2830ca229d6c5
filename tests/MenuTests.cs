/*
 * Drives the game's menus through a Driver. Each fact passes GameProcess.Run the "class.method"
 * name of the internal static scenario next to it. The scenario presses buttons, waits for
 * GameState values and asserts on the game's fields. The sign-in fact then checks the save files
 * in the folder that Run returns, and the last fact builds a menu_element directly, with no game
 * running.
 */
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;
using Xunit;

namespace WindowsGame1.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartSignsInCreatesTheSavesAndBLeavesTheMenu()
        {
            string data = GameProcess.Run("MenuTests.SignIn");
            // Run returns the data folder, and both files under SavedGames/Battle-X must exist
            // once the sign-in scenario has finished.
            Assert.True(File.Exists(Path.Combine(data, "SavedGames", "Battle-X", "highscores.sav")));
            Assert.True(File.Exists(Path.Combine(data, "SavedGames", "Battle-X", "gamesave.sav")));
        }

        internal static void SignIn(Driver d)
        {
            d.ToMainMenu();
            Assert.Single(SignedInGamer.SignedInGamers);
            Assert.True(Game1.STORAGE_SELECTED);
            // After sign-in and loading, gameDatum must hold exactly ten entries.
            Assert.Equal(10, Game1.gameDatum.Count);
            d.Press(Buttons.B);
            d.WaitFor(GameState.StartScreen);
        }

        [Fact]
        public void HowToPlayScrollsItsTextAndBGoesBack()
        {
            GameProcess.Run("MenuTests.HowToPlay");
        }

        internal static void HowToPlay(Driver d)
        {
            d.Choose(4);
            d.WaitFor(GameState.HowToPlay);
            Assert.Contains("HOW TO PLAY", d.Game.endingText);
            // The position is recorded before pressing down, because scrolling moves the text up
            // and so must lower creditPos.
            float top = d.Game.creditPos;
            d.Press(Buttons.DPadDown);
            Assert.True(d.Game.creditPos < top);
            d.Press(Buttons.B);
            d.WaitFor(GameState.StartMenu);
        }

        [Fact]
        public void TheOfferBuysNothingAndLockedEntriesLeadToIt()
        {
            GameProcess.Run("MenuTests.Offer");
        }

        internal static void Offer(Driver d)
        {
            d.ToMainMenu();
            // X on the main menu opens the offer, and A there returns to the start screen with
            // trial mode still on, so accepting buys nothing.
            d.Press(Buttons.X);
            d.WaitFor(GameState.GameOffer);
            Assert.Contains("Buy the full game", d.Game.endingText);
            d.Press(Buttons.A);
            d.WaitFor(GameState.StartScreen);
            Assert.True(Guide.IsTrialMode);
            d.Press(Buttons.Start);
            d.WaitFor(GameState.StartMenu);
            // The loop presses until the cursor reaches entry 2, which in trial mode leads to the
            // offer, so it does not depend on where the cursor started.
            while (d.Game.startMenuPosition != 2)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            d.WaitFor(GameState.GameOffer);
            d.Press(Buttons.B);
            d.WaitFor(GameState.StartScreen);
        }

        [Fact]
        public void QuitLeadsThroughTheOfferAndBThereEndsTheGame()
        {
            GameProcess.Run("MenuTests.Quit");
        }

        internal static void Quit(Driver d)
        {
            d.ToMainMenu();
            // The loop steps up rather than down to reach entry 6, the entry that opens the offer
            // before the game ends.
            while (d.Game.startMenuPosition != 6)
                d.Press(Buttons.DPadUp);
            d.Press(Buttons.A);
            d.WaitFor(GameState.GameOffer);
            d.Press(Buttons.B);
            // Once the game has ended there is no state left to wait for, so this waits on the
            // Driver's Exited flag.
            d.WaitFor(() => d.Exited, "the game to end");
        }

        [Fact]
        public void AMenuEntryMadeWithItsColoursKeepsItsText()
        {
            // Both constructors, with one colour or with two, must keep the text unchanged.
            Assert.Equal("Versus Timer:", new menu_element("Versus Timer:", 0, 0, Color.White).text);
            Assert.Equal("Versus Timer:", new menu_element("Versus Timer:", 0, 0, Color.White, Color.Lime).text);
        }
    }
}
