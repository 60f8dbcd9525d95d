/*
 * Drives the main menu with typed Player commands and checks where each path ends: the scene
 * loaded, the picks saved in PlayerPrefs, the ad and store counters, and the labels the last OnGUI
 * pass drew. Each test calls Start before anything else. State that a test changes directly, such
 * as a championship entry or the saved continue value, is set between Start and the commands that
 * read it. The last test calls Start a second time on the same host, so that what the first run
 * saved can be read back.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests : GameTest
    {
        [Fact]
        public void ATimeTrialReachesTheTracksLoadingWithTheThreePicksSaved()
        {
            Start();
            // The video click counts once in UnityAds.videosShown and leads on to the chariot
            // screen.
            Do("click Game Mode", "click Singleplayer", "click TimeTrial", "click ForwardArrow", "click Watch video to unlock");
            Assert.Equal(1, UnityAds.videosShown);
            Assert.True(Shows("SELECT CHARIOT"));
            // The previews hang under the object tagged menuItem, and just one of its children
            // carries a RotateObject.
            var previews = GameObject.FindWithTag(CWConstants.menuItem).transform;
            Assert.Single(previews.GetComponentsInChildren<RotateObject>());
            // The three SELECTs pick chariot, horse and charioteer in turn. The ForwardArrow
            // before the last one moves the charioteer pick from 0 to 1, which the saved value
            // then shows.
            Do("click SELECT", "click SELECT", "click ForwardArrow", "click SELECT");
            Assert.Equal("HELVETIA_NIGHT", Scene);
            // Once the track has loaded, the preview holder has no children left.
            Assert.Equal(0, previews.childCount);
            Assert.Equal(0, PlayerPrefs.GetInt("chariot"));
            Assert.Equal(0, PlayerPrefs.GetInt("horse"));
            Assert.Equal(1, PlayerPrefs.GetInt("charioteer"));
            // This is the value saved for the loading screen, checked together with the
            // HELVETIA_NIGHT scene it led to.
            Assert.Equal(4, PlayerPrefs.GetInt(CWConstants.nextLoadingLevelName));
        }

        [Fact]
        public void ALockedTrackStaysLockedAfterABuyAttemptAndBackReturns()
        {
            Start();
            // Championship entry 1 is set to false before the menu is opened, so a track the
            // arrows reach shows Locked.
            LevelInfo.instance.championship[1] = false;
            Do("click Game Mode", "click Singleplayer", "click Start Championship", "click ForwardArrow", "click ForwardArrow");
            Assert.True(Shows("Locked"));
            // Back on the previous track, SELECT opens the purchase screen instead of going on.
            Do("click BackArrow", "click SELECT");
            Assert.True(Shows("UNLOCK THE GAME"));
            // The store records a "single" request, yet the lock status stays true, because this
            // test marks nothing as paid.
            Do("click BUY SINGLE PLAYER");
            Assert.Contains("single", BillingStore.requests);
            Assert.True(InAppPurchaseHandler.GetSinglePlayerLockStatus());
            // Each BACK climbs one screen: first from the purchase screen to level select, then to
            // the singleplayer screen.
            Do("click BACK");
            Assert.True(Shows("SELECT LEVEL"));
            Do("click BACK");
            Assert.True(Shows("SINGLEPLAYER"));
        }

        [Fact]
        public void TheFirstChampionshipTrackGoesOnToTheChariotsAndALockedChariotOnlyOffersAWin()
        {
            Start();
            Do("click Game Mode", "click Singleplayer", "click Start Championship", "click SELECT");
            Assert.True(Shows("SELECT CHARIOT"));
            // Picking the first championship track leaves selectedLevelidx at 3.
            Assert.Equal(3, LevelInfo.instance.selectedLevelidx);
            Do("click ForwardArrow");
            Assert.True(Shows("TO UNLOCK WIN RACE"));
            // Shows compares whole trimmed labels, so the "SELECT CHARIOT" title does not trip
            // this check. Only a bare SELECT button would.
            Assert.False(Shows("SELECT"));
        }

        [Fact]
        public void ContinueChampionshipLoadsTheSavedTrackThroughTheLoadingScreen()
        {
            Start();
            // The saved continue value decides the track that Continue Championship loads; here it
            // is 4, which ends in GAUL_DAY.
            PlayerPrefs.SetInt("continue", 4);
            Do("click Game Mode", "click Singleplayer", "click Continue Championship");
            Assert.Equal("GAUL_DAY", Scene);
            Assert.Equal(CWConstants.SCENE_ENUM.GAUL_DAY, CWConstants.currentLevel);
            Assert.True(GameObject.FindWithTag(CWConstants.PlayerTag));
        }

        [Fact]
        public void AnItemsLockStateIsSavedAndReadBackInTheNextRun()
        {
            Start();
            // The chariot is unlocked through its own ChariotProperties. After the restart,
            // chariot 1 must read as unlocked from saved state, while chariot 2 stays locked as
            // the control.
            Menu_Objects_Manager._instance.Chariots[1].GetComponent<ChariotProperties>().UnLockChariot();
            Start();
            Assert.True(Menu_Objects_Manager._instance.GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, 1));
            Assert.False(Menu_Objects_Manager._instance.GetUnLock(Menu_Objects_Manager.OBJECTTYPE.CHARIOTS, 2));
        }
    }
}
