using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MultiplayerTests : GameTest
    {
        /// <summary>Starts, buys multiplayer (a test's own payment) and opens the multiplayer screen.</summary>
        void OpenMultiplayer()
        {
            Start();
            BillingStore.SetPaid("multiplayer");
            Do("click Game Mode", "click Multiplayer", "click BUY MULTIPLAYER", "click BACK", "click Multiplayer");
            Assert.True(Shows("MULTIPLAYER"));
        }

        [Fact]
        public void WithoutThePurchaseMultiplayerOpensTheMonetizationScreen()
        {
            Start();
            Do("click Game Mode", "click Multiplayer");
            Assert.True(Shows("UNLOCK THE GAME"));
            Do("click BUY MULTIPLAYER", "click BACK");
            Assert.True(Shows("GAME MODE"));
            Assert.False(LevelInfo.instance.multiplayer);
        }

        [Fact]
        public void CreatingARoomOpensTheLevelsAndTheCreatorLoadsTheRace()
        {
            OpenMultiplayer();
            Do("type Alice", "click Real Time", "click CREATE GAME", "type #1 Arena", "type #2 9", "click Create Game");
            Assert.Equal("Alice", PlayerPrefs.GetString("playerName"));
            Assert.Equal(4, PlayerPrefs.GetInt(CWConstants.NoOfPlayerInMultiPlayer));
            Assert.Equal("Arena", PhotonNetwork.room.name);
            Assert.True(Shows("SELECT LEVEL"));
            Do("click SELECT", "click SELECT");
            Assert.Equal(0, PlayerPrefs.GetInt(CWConstants.selectedMultiplayer_Chariot));
            Assert.Equal("HELVETIA_DAY", Scene);
        }
    }
}
