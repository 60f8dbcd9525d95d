/*
 * Checks the start from splash to main menu, the HDR toggle saved in PlayerPrefs, and paging of
 * the Game Tips pictures, including leaving them with the back key.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void TheStartGoesFromTheSplashThroughTheIntroToTheMainMenu()
        {
            Start();
            Assert.Equal("MAIN_MENU", Scene);
            Assert.True(Shows("MAIN MENU"));
            // The intro video plays exactly once on the way to the menu.
            Assert.Single(iPhoneUtils.played);
            Assert.True(GameObject.FindWithTag("LevelLoader"));
            Assert.True(GameObject.FindWithTag("SocialManager"));
            // Every ten seconds the kept collector frees memory and unloads unused assets.
            Do("frames 300");
            Assert.True(Resources.unloads > 0);
        }

        [Fact]
        public void AGraphicsToggleFlipsAndSavesItsPreference()
        {
            Start();
            Do("click Settings", "click Graphics Quality");
            // HDR starts off, and each click on the toggle flips the saved value.
            Assert.Equal(0, PlayerPrefs.GetInt("IS_HDR_ON"));
            Do("click HDR LIGHTING ON");
            Assert.Equal(1, PlayerPrefs.GetInt("IS_HDR_ON"));
            Do("click HDR LIGHTING ON");
            Assert.Equal(0, PlayerPrefs.GetInt("IS_HDR_ON"));
        }

        [Fact]
        public void PagingTheGameTipsStopsAtTheLastPicture()
        {
            Start();
            Do("click Settings", "click Game Tips");
            Assert.True(GUI.screen.Exists(d => d.image == "GameTips1"));
            Do("click NEXT", "click NEXT", "click NEXT");
            Assert.True(GUI.screen.Exists(d => d.image == "GameTips4"));
            // On the fourth picture no NEXT button is drawn.
            Assert.False(Shows("NEXT"));
            Do("click Back To Settings", "click Game Tips");
            Assert.True(GUI.screen.Exists(d => d.image == "GameTips1"));

            // Left by the device's back key from its last picture, the tips open the controls at their first.
            Do("click NEXT", "click NEXT", "click NEXT");
            // Escape stays held until SETTINGS shows and is released before the next click.
            Input.SetKey(KeyCode.Escape, true);
            Host.RunUntil(() => Shows("SETTINGS"), 10);
            Input.SetKey(KeyCode.Escape, false);
            Do("click Controls");
            Assert.True(GUI.screen.Exists(d => d.image == "Controls1"));
        }
    }
}
