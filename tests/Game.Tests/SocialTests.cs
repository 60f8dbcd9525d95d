using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SocialTests : GameTest
    {
        [Fact]
        public void AWallPostReachesTheFacebookHandlerOnceWithItsTitleAndLogsTheAnswer()
        {
            Start();
            var social = GameObject.FindWithTag("SocialManager").GetComponent<socialManager>();
            // Start has already initialised the Facebook wrapper exactly once.
            Assert.Equal(1, FacebookCombo.initCount);
            social.Facebookwallpost("Won Helvetia");
            social.FacebookwallpostMultiplayer("Won Gaul");
            Assert.Equal(2, Facebook.posts.Count);
            Assert.Equal("Won Helvetia", Facebook.posts[0].message);
            // The multiplayer post uses the first post's link name with " Multiplayer" appended.
            Assert.Equal(Facebook.posts[0].linkName + " Multiplayer", Facebook.posts[1].linkName);
            // The log entry records the post's number and quoted message, and no entry starting
            // with "Error" appears.
            Assert.Contains(Debug.log, l => l.StartsWith("post 2 taken: \"Won Gaul\""));
            Assert.DoesNotContain(Debug.log, l => l.StartsWith("Error"));
        }

        [Fact]
        public void TheStartSignsInToPlayGameServicesWhichTakesAchievementsAndScores()
        {
            Start();
            Assert.Equal(1, PlayGameServices.authenticateCount);
            // Start signs in once, records two inits and sets the toast offset to 50.
            Assert.Equal(2, PlayGameServices.inits.Count);
            Assert.Equal(50, PlayGameServices.toastOffset);

            PlayGameServicesManager.GPShowAchievements();
            PlayGameServicesManager.GPUnlockAchievements("ach_1");
            PlayGameServicesManager.GPShowLeaderboard("board");
            PlayGameServicesManager.GPSubmitScore("board", 120);
            // Showing a leaderboard records its name together with "AllTime".
            Assert.Equal(new[] { "achievements", "leaderboard board AllTime" }, PlayGameServices.shown);
            Assert.Equal(new[] { "ach_1" }, PlayGameServices.unlockedAchievements);
            Assert.Equal(120, PlayGameServices.submittedScores[0].Value);
        }

        [Fact]
        public void PlayGameServicesUIWorksAsAComponentAndLogsItsCalls()
        {
            Start();
            new GameObject("PlayGameServicesUI").AddComponent<PlayGameServicesUI>();
            Engine.Frame();
            // Adding the component and running a frame signs in a second time.
            Assert.Equal(2, PlayGameServices.authenticateCount);
            PlayGameServicesUI.GPUnlockAchievements("ach_2");
            PlayGameServicesUI.GPShowLeaderboard("board");
            Assert.Equal(new[] { "unlockAchievementach_2", "PlayGameServices: unlockAchievement ach_2", "showLeaderboardboard" }, Debug.log.GetRange(Debug.log.Count - 4, 3));
            Assert.Equal(new[] { "ach_2" }, PlayGameServices.unlockedAchievements);
        }

        [Fact]
        public void FacebookComboUIWorksAsAComponentAndPostsTheScore()
        {
            Start();
            var combo = new GameObject("FacebookComboUI").AddComponent<FacebookComboUI>();
            Engine.Frame();
            // Like the sign-in above, the component's first frame adds a second Facebook init.
            Assert.Equal(2, FacebookCombo.initCount);
            combo.postScoreToFacebook("Scored 300 points");
            Assert.Equal("Scored 300 points", Assert.Single(Facebook.posts).message);
        }
    }
}
