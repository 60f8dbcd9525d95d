/*
 * Checks that LevelInfo persists through LevelInfo.dat in the test folder: a bought multiplayer is
 * written and read back by a second Start, and an unreadable file gives a fresh game.
 */
using System.IO;
using Xunit;

namespace Game.Tests
{
    public class SavingTests : GameTest
    {
        [Fact]
        public void ABoughtGameIsSavedAndReadBackInTheNextRun()
        {
            Start();
            BillingStore.SetPaid("multiplayer");
            Do("click Game Mode", "click Multiplayer", "click BUY MULTIPLAYER");
            Assert.True(File.Exists(Path.Combine(folder, "LevelInfo.dat")));

            // The second Start reads back the file the first run wrote.
            Start();
            Assert.True(LevelInfo.instance.multiplayer);
            Assert.False(LevelInfo.instance.singlePlayer);
            Do("click Game Mode", "click Multiplayer");
            Assert.True(Shows("Real Time"));
        }

        [Fact]
        public void AnUnreadableSaveStartsANewGameWithOnlyTheFirstTrackOpen()
        {
            Directory.CreateDirectory(folder);
            // The file exists with unreadable content before Start runs.
            File.WriteAllText(Path.Combine(folder, "LevelInfo.dat"), "not a save");
            Start();
            Assert.False(LevelInfo.instance.multiplayer);
            Assert.False(LevelInfo.instance.championship[0]);
            Assert.True(LevelInfo.instance.championship[1]);
        }
    }
}
