/*
 * Checks day, week and achievement missions by seeding counters through WithSave, playing or
 * loading the map, then reading each bar of the mission popup. Name and Button read bar n of the
 * tab on screen, so SetWeekMission or SetAchiMission must be clicked first. A button sprite of
 * RewardButton marks a claimable reward, IngButton one in progress and ComButton one already
 * claimed, and each name ends with [count/goal].
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Missions and achievements (day/week missions in DayWeekMissionInfor order, achievement groups by tier).
    public class MissionTests
    {
        static string Name(int bar) { return Play.Label("MissionName_" + bar); }
        static string Button(int bar) { return StaticUIInfor.MSC.RewardButton[bar].spriteName; }

        [Fact]
        public void PlayingCountsTowardTheMissionsAndLightsTheIcon()
        {
            // Two saved plays plus this lost stage reach 3/3, which lights the icon and sets
            // MissionClearInt to 1; the loss also counts 1/3 on the lose bar.
            var play = Play.WithSave(("DWMission_0/MissionCount", "2"));
            Assert.False(Play.Active("MissionClearIcon"));
            play.Stage(0, 0);
            play.Do("wait 61", "click PopUpOnOff SetGoMain", "wait 2", "click PopUpOnOff OffYesNoPopup"); // a possible ad offer
            Assert.True(Play.Active("MissionClearIcon"));
            Assert.Equal(1, StaticUIInfor.MissionClearInt);
            play.Do("click PopUpOnOff OnMissionPopUp");
            Assert.Equal("Gameplay 3 times\n[3/3]", Name(0));
            Assert.Equal("lose 3 times\n[1/3]", Name(4));
            Assert.Equal("RewardButton", Button(0));
        }

        [Fact]
        public void AClearCountsItsWinStarsAndPieceAndABossClearItsMissions()
        {
            var play = Play.WithSave(("DWMission_3/MissionCount", "2"));
            play.Stage(0, 0);
            play.Do("press Button", "key D 0.8", "release Button", "wait 2", "click PopUpOnOff SetGoMain", "wait 2",
                "click PopUpOnOff SetOKButton", "click PopUpOnOff OffYesNoPopup", "key Escape 0", "click PopUpOnOff OnMissionPopUp"); // a possible ad offer
            // The clear's 2 stars show as 2/5, then 2/25 and 2/120 on the other tabs, and the
            // saved win count of 2 becomes 3/3, whose claim pays 2 lives.
            Assert.Equal("More than 5 Stars\n[2/5]", Name(1));
            Assert.Equal("Find three pieces of puzzle\n[1/3]", Name(2));
            Assert.Equal("Win 3 times\n[3/3]", Name(3));
            int lives = StaticUIInfor.WMC.GetLifeCount();
            play.Do("click RewardButton_3 RewardLife");
            Assert.Equal(lives + 2, StaticUIInfor.WMC.GetLifeCount());
            play.Do("click MissionController SetWeekMission");
            Assert.Equal("Obtained 25 stars\n[2/25]", Name(1));
            play.Do("click MissionController SetAchiMission");
            Assert.Equal("Obtained upto 120 stars\n[2/120]", Name(1));

            // A boss won by one point, as the game hands it to the map: the chapter's last piece, and stars past 25.
            var save = new System.Collections.Generic.List<(string, string)> { ("Chapter_0/ChapStarCount", "23") };
            // All 15 stages of chapter 0 are saved as On alongside 23 stars, and achievement flag
            // 4 is set directly before the map reloads.
            for (int j = 0; j < 15; j++) save.Add(("Chapter_0/Stage_" + j, "On"));
            play = Play.WithSave(save.ToArray());
            Play.BossCleared();
            StaticUIInfor.InGameAchiMission[4] = true;
            play.Do("scene 2_WorldMap", "wait 1", "click PopUpOnOff SetOKButton", "click PopUpOnOff SetOKButton", "click PopUpOnOff SetOKButton",
                "key Escape 0", "click PopUpOnOff OnMissionPopUp", "click MissionController SetWeekMission");
            Assert.Equal("Win Boss stage\n[1/1]", Name(3));
            Assert.Equal("Complete 1 puzzle\n[1/1]", Name(5));
            play.Do("click MissionController SetAchiMission");
            Assert.Equal("Clear 1 Boss stage\n[1/1]", Name(4));
            Assert.Equal("Obtain 4 pictures of Forest world\n[1/4]", Name(5));
            Assert.Equal("Unlock all boss stages in the Forest World\n[1/1]", Name(6));
            Assert.Equal("Clear all boss stages in the Forest World\n[1/1]", Name(7));
        }

        [Fact]
        public void DayAndWeekMissionsResetAfterTheirTime()
        {
            var play = Play.WithSave(("DWMission_0/MissionCount", "2"), ("DWMission_6/MissionCount", "20"));
            play.Do("click PopUpOnOff OnMissionPopUp");
            Assert.Equal("Gameplay 3 times\n[2/3]", Name(0));
            // Pausing saves the state, and turning the saved Year back by one makes the restart
            // reset the day and week counters to 0. Attendance counts the new start as 1.
            play.Do("click WorldMapController OnApplicationPause true");
            play.EditSave("Year", y => (int.Parse(y) - 1).ToString());
            play = play.Restart();
            play.Do("click PopUpOnOff OnMissionPopUp");
            Assert.Equal("Gameplay 3 times\n[0/3]", Name(0));
            play.Do("click MissionController SetWeekMission");
            Assert.Equal("Play 50 times\n[0/50]", Name(0));
            Assert.Equal("Attend 7 times\n[1/7]", Name(4));
        }

        [Fact]
        public void ThePopupShowsEachTab()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnMissionPopUp");
            // A fresh save shows the day tab chosen, a reward of x1 on bar 0 and an in-progress
            // button, while tab 2 holds the achievements.
            Assert.Equal("TapChoice", StaticUIInfor.MSC.Tap[0].spriteName);
            Assert.Equal("x1", Play.Label("MissionCount_0"));
            Assert.Equal("IngButton", Button(0));
            play.Do("click MissionController SetAchiMission");
            Assert.Equal("TapChoice", StaticUIInfor.MSC.Tap[2].spriteName);
            Assert.Equal("Play 100 times\n[0/100]", Name(0));
            Assert.Equal("Obtain Kobe\n[0/1]", Name(3));
        }

        [Fact]
        public void ClaimingADayRewardPaysItsLivesOnceAndClearsTheIcon()
        {
            var play = Play.WithSave(("DWMission_0/MissionCount", "3"), ("DWMission_0/MissionFlag", "True"),
                ("DWMission_1/MissionCount", "5"), ("DWMission_1/MissionFlag", "True"));
            Assert.Equal(2, StaticUIInfor.MissionClearInt);
            // Clicking bar 0 twice pays its single life only once, taking lives from 10 to 11. The
            // icon stays until bar 1 is also claimed and the counter reaches 0.
            play.Do("click PopUpOnOff OnMissionPopUp", "click RewardButton_0 RewardLife", "click RewardButton_0 RewardLife");
            Assert.Equal(11, StaticUIInfor.WMC.GetLifeCount());
            Assert.Equal("ComButton", Button(0));
            Assert.True(Play.Active("MissionClearIcon"));
            play.Do("click RewardButton_1 RewardLife");
            Assert.False(Play.Active("MissionClearIcon"));
            Assert.Equal(0, StaticUIInfor.MissionClearInt);
        }

        [Fact]
        public void AnAchievementTierIsReportedToPlayGamesAndClaimedOnItsBar()
        {
            // PlayGamesPlatform.Instance outlives a single test, so its recorded progress is
            // cleared. With 99 plays saved, starting the stage already reports 100.0 for the
            // 100-play achievement.
            PlayGamesPlatform.Instance.Progress.Clear();
            var play = Play.WithSave(("AchiMission_0/Tier_0/MissionCount", "99"));
            play.Stage(0, 0);
            Assert.Equal(100.0, PlayGamesPlatform.Instance.Progress["ACHIEVEMENT_ID_GAMEPLAY100"]);
            play.Do("wait 61", "click PopUpOnOff SetGoMain", "wait 2", "click PopUpOnOff OffYesNoPopup"); // a possible ad offer
            play.Do("click PopUpOnOff OnMissionPopUp", "click MissionController SetAchiMission");
            Assert.Equal("RewardButton", Button(0));
            play.Do("click RewardButton_0 RewardLife");
            // Claiming tier 0 pays 3 lives, from 10 to 13, and moves the bar to the 200-play tier
            // while keeping the count of 100.
            Assert.Equal(13, StaticUIInfor.WMC.GetLifeCount());
            Assert.Equal("Play 200 times\n[100/200]", Name(0));
            Assert.Equal("IngButton", Button(0));
        }

        [Fact]
        public void TheReviewPromptAfterTenPlaysOffersLives()
        {
            var play = Play.WithSave(("AchiMission_0/Tier_0/MissionCount", "10"));
            // Ten saved plays raise the review prompt on load. Its first button pays 10 lives and
            // opens a store page, and the prompt is gone after a restart.
            Assert.Equal("Review in GooglePlay,\nFree 10 Seeds.", Play.Label("ThreeLB"));
            play.Do("click PopUpOnOff SetFirstButton");
            Assert.Equal(20, StaticUIInfor.WMC.GetLifeCount());
            Assert.Contains(Application.OpenedURLs, u => u.Contains("play.google.com"));
            Assert.DoesNotContain("ThreeButtonPopup", play.Restart().Show());
        }
    }
}
