using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests : GameTest
    {
        /// <summary>
        /// Looked up by tag on every access rather than cached, so it always reads the instance in
        /// the scene that is current at the time.
        /// </summary>
        static socialManager Social { get { return GameObject.FindWithTag("SocialManager").GetComponent<socialManager>(); } }

        /// <summary>Loads the loading screen, which loads the main menu again.</summary>
        static void ThroughTheLoadingScreen()
        {
            // Selecting the main menu as the level to load sends the loading screen back to the
            // menu. This lets a test observe the loading screen's ad decision without starting a
            // race.
            LevelInfo.instance.selectedLevelidx = (int)CWConstants.SCENE_ENUM.MAIN_MENU;
            Application.LoadLevel(CWConstants.loading);
            Host.Settle();
        }

        [Fact]
        public void TheLoadingScreenShowsAnInterstitialBeforeARaceAndHidesItAfterTheLoad()
        {
            Start();
            Assert.Single(HeyzapAds.starts);
            Assert.Equal(0, HZInterstitialAd.showCount);   // the first load has no game mode saved
            // These clicks pick a championship and confirm each selection screen until the first
            // track loads. Along the way the loading screen shows one interstitial and hides it
            // again once the track is up.
            Do("click Game Mode", "click Singleplayer", "click Start Championship", "click SELECT",
               "click NEXT", "click SELECT", "click SELECT", "click SELECT");
            Assert.Equal("HELVETIA_DAY", Scene);
            Assert.Equal(1, HZInterstitialAd.showCount);
            Assert.False(HZInterstitialAd.visible);
            // After the load, the loading flag in PlayerPrefs is back to 0 and the LevelLoader
            // object is gone, while the object tagged SocialManager still exists.
            Assert.Equal(0, PlayerPrefs.GetInt(CWConstants.isLoadingLevel));
            Assert.Null(GameObject.Find("LevelLoader"));
            Assert.True(GameObject.FindWithTag("SocialManager"));
        }

        [Fact]
        public void TheLoadingScreenShowsNoInterstitialInMultiplayerNorOnceTheFullGameIsBought()
        {
            Start();
            // Multiplayer is the first case: going through the loading screen in that mode shows
            // no interstitial.
            Do("click Game Mode", "click Multiplayer");
            ThroughTheLoadingScreen();
            Assert.Equal(0, HZInterstitialAd.showCount);

            Do("click Game Mode", "click Singleplayer", "click TimeTrial");
            BillingStore.SetPaid("fullgame");
            InAppPurchaseHandler.Purchase(GameCurrentlyPurchasing.fullgame);
            ThroughTheLoadingScreen();
            Assert.Equal(0, HZInterstitialAd.showCount);
        }

        [Fact]
        public void TheRewardedVideoShowsOnlyWhenOneIsAvailable()
        {
            Start();
            // The first request meets a failed fetch, so no video shows and nothing is logged as a
            // warning. The second request, with the failure flag used up, shows exactly one video.
            HZIncentivizedAd.failNextFetch = true;
            Social.ShowHeyzapvideoAD();
            Assert.Equal(0, HZIncentivizedAd.showCount);
            Assert.DoesNotContain(Debug.log, l => l.StartsWith("Warning"));
            Social.ShowHeyzapvideoAD();
            Assert.Equal(1, HZIncentivizedAd.showCount);
        }

        [Fact]
        public void AVideoWatchedInTheTimeTrialUnlocksTheTrackAndGoesOnToTheChariots()
        {
            Start();
            Assert.True(UnityAdsHelper._instance.GetisCampaignAvailable());
            // With a campaign available, the TimeTrial unlock button plays one video, marks track
            // 0 as unlocked and moves straight on to the chariot selection screen.
            Do("click Game Mode", "click Singleplayer", "click TimeTrial", "click Watch video to unlock");
            Assert.Equal(1, UnityAds.videosShown);
            Assert.True(MainMneu_GUI2._instance.timeTrialLevelUnlocking[0]);
            Assert.True(Shows("SELECT CHARIOT"));
        }

        [Fact]
        public void AUnityAdsVideoMarksOnlyTheSlotOfItsTypeAndIndex()
        {
            Start();
            var ads = new GameObject("UnityAds").AddComponent<UnityAdsTest>();
            Engine.Frame();
            Assert.True(ads.GetisCampaignAvailable());
            // A slot is keyed by both index and reward type. Completing 2/Horse leaves 1/Horse and
            // 2/Chariot unmarked, and hiding the ad screen logs "ADS: HIDE".
            Assert.False(ads.UnityAdsVideoCompleted(2, "Horse"));
            ads.EnableMontizationScreen(2, "Horse");
            Assert.True(ads.UnityAdsVideoCompleted(2, "Horse"));
            Assert.False(ads.UnityAdsVideoCompleted(1, "Horse"));
            Assert.False(ads.UnityAdsVideoCompleted(2, "Chariot"));
            Assert.Contains("ADS: HIDE", Debug.log);
        }

        [Fact]
        public void AVideoForAnUnknownRewardTypeMarksNoSlot()
        {
            Start();
            var ads = new GameObject("UnityAds").AddComponent<UnityAdsTest>();
            Engine.Frame();
            // "Wagon" is not among the four reward types checked below. The video still plays
            // (videosShown is 1), but no slot at index 0 is marked for any type.
            ads.EnableMontizationScreen(0, "Wagon");
            Assert.Equal(1, UnityAds.videosShown);
            Assert.False(ads.UnityAdsVideoCompleted(0, "Wagon"));
            foreach (var type in new[] { "Chariot", "Charioteer", "Horse", "Level" })
                Assert.False(ads.UnityAdsVideoCompleted(0, type));
        }

        [Fact]
        public void AFailedUnityAdsFetchIsReportedAndOffersNoCampaign()
        {
            Start();
            // The failure flag is set before the component exists, so the fetch made on its first
            // frame is the one that fails.
            UnityAds.failNextFetch = true;
            var ads = new GameObject("UnityAds").AddComponent<UnityAdsTest>();
            Engine.Frame();
            Assert.Contains("ADS: CAMPAIGNS FETCH FAILED!", Debug.log);
            Assert.False(ads.GetisCampaignAvailable());
        }

        [Fact]
        public void AnApplifierVideoMarksOnlyItsSlotAndItsObjectGoesWhenTheVideoEnds()
        {
            Start();
            var applifier = new GameObject("Applifier").AddComponent<ApplifierImpactTest>();
            Engine.Frame();
            Assert.False(applifier.ApplifierVideoCompleted(5, "Level"));
            applifier.ShowVideo(5, "Level");
            Assert.Equal(1, ApplifierImpactMobile.videosShown);
            Assert.True(applifier.ApplifierVideoCompleted(5, "Level"));
            Assert.False(applifier.ApplifierVideoCompleted(4, "Level"));
            Assert.False(applifier.ApplifierVideoCompleted(5, "Charioteer"));
            // Once the video ends the Applifier object is no longer found, yet its component
            // reference still answers which slot was marked.
            Assert.Null(GameObject.Find("Applifier"));
        }

        [Fact]
        public void AFailedApplifierFetchRemovesItsObjectAndOffersNoCampaign()
        {
            Start();
            ApplifierImpactMobile.failNextFetch = true;
            var applifier = new GameObject("Applifier").AddComponent<ApplifierImpactTest>();
            Engine.Frame();
            // A failed fetch removes the object, and the component reference left behind reports
            // no campaign.
            Assert.Null(GameObject.Find("Applifier"));
            Assert.False(applifier.GetisCampaignAvailable());
        }
    }
}
