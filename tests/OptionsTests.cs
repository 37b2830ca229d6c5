/*
 * Tests the options screen, which the shared OpenOptions reaches by marking the game paid and
 * choosing main-menu entry 5. Change moves the cursor down rows 0 to 2 and raises difficulty,
 * match time and easy mode with right presses. The fact then reads the save file and starts a
 * second run on the same data folder to check that the values load. Artwork sets the unlock flag
 * before opening options.
 */
using System.IO;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using WindowsGame1;
using Xunit;

namespace WindowsGame1.Tests
{
    public class OptionsTests
    {
        internal static void OpenOptions(Driver d)
        {
            Guide.SetPaidForTest(true);
            d.Choose(5);
            d.WaitFor(GameState.Options);
        }

        [Fact]
        public void OptionsAreSavedAndTheNextStartLoadsThem()
        {
            string data = GameProcess.Run("OptionsTests.Change");
            // The new difficulty must appear as an XML element in gamesave.sav.
            Assert.Contains("<difficulty>7</difficulty>", File.ReadAllText(Path.Combine(data, "SavedGames", "Battle-X", "gamesave.sav")));
            // Passing the same folder makes the second run start from the save the first one
            // wrote.
            GameProcess.Run("OptionsTests.Loaded", data);
        }

        internal static void Change(Driver d)
        {
            OpenOptions(d);
            // A fresh data folder starts at difficulty 6 and a 60-second match.
            Assert.Equal(6, Game1.GameDifficulty);
            Assert.Equal(60, Game1.userMatchTime);
            while (Game1.GameDifficulty != 7)
                d.Press(Buttons.DPadRight);
            while (d.Game.menuPosition != 1)
                d.Press(Buttons.DPadDown);
            while (Game1.userMatchTime != 120)
                d.Press(Buttons.DPadRight);
            while (d.Game.menuPosition != 2)
                d.Press(Buttons.DPadDown);
            while (Game1.EASY_MODE != 1)
                d.Press(Buttons.DPadRight);
            // B leaves options for the main menu, and the save checked afterwards must already
            // hold the new values.
            d.Press(Buttons.B);
            d.WaitFor(GameState.StartMenu);
        }

        internal static void Loaded(Driver d)
        {
            d.ToMainMenu();
            Assert.Equal(7, Game1.GameDifficulty);
            Assert.Equal(120, Game1.userMatchTime);
            Assert.Equal(1, Game1.EASY_MODE);
        }

        [Fact]
        public void ArtworkTurnsItsPagesAndGoesBackToOptions()
        {
            GameProcess.Run("OptionsTests.Artwork");
        }

        internal static void Artwork(Driver d)
        {
            Game1.ArtworkUnlocked = true;
            OpenOptions(d);
            while (d.Game.menuPosition != 4)
                d.Press(Buttons.DPadDown);
            d.Press(Buttons.A);
            d.WaitFor(GameState.ArtWork);
            string page = d.Game.ending.Name;
            // A page turn is detected by the shown texture's name changing.
            while (d.Game.ending.Name == page)
                d.Press(Buttons.DPadRight);
            d.Press(Buttons.B);
            d.WaitFor(GameState.Options);
        }
    }
}
