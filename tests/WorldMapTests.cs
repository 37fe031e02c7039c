/*
 * Covers the first start and the world map: a new save's display, when the save file is written,
 * life recharge from time away, the back key and the quit prompt, chapter and stage choice,
 * characters and items paid in lives, starting a stage, and terms consent. Time away is faked by
 * rewriting the save's Year to Second fields, or the same private fields on UpDateUser by
 * reflection, before a restart or resume runs the recharge. The save file only appears after the
 * pause call or quitting, so tests pause before editing or restarting.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The start and the world map.
    public class WorldMapTests
    {
        [Fact]
        public void OpeningTheMapMakesThenKeepsTheSave()
        {
            var play = new Play();
            string shown = play.Show();
            Assert.Contains("LifeLB: 10/30", shown);
            // The timer is matched as mm:ss below 06:00, so a new save's countdown is under six
            // minutes.
            Assert.Matches(@"Timer: 0[0-5]:[0-5][0-9]\n", shown);
            Assert.Contains("music: FLIPFLIP_WORLDMAP", shown);
            Assert.Contains("consent: asked", shown);
            // Opening the map alone writes no save file; the pause call below creates it.
            Assert.False(File.Exists(play.SavePath));

            play.Do("click WorldMapController OnApplicationPause true");
            Assert.True(File.Exists(play.SavePath));
            // EditSave rewrites one field in the file, so the restart reads 7 lives instead of 10.
            play.EditSave("Life", _ => "7");

            Assert.Contains("LifeLB: 7/30", play.Restart().Show());
        }

        [Fact]
        public void LivesRechargeByTheTimeAway()
        {
            var play = new Play();
            play.Do("click WorldMapController OnApplicationPause true");
            play.EditSave("Life", _ => "3");
            // A year away is far more than needed to refill 3 lives, and the count stops at the 30
            // cap.
            play.EditSave("Year", y => (int.Parse(y) - 1).ToString());
            Assert.Contains("LifeLB: 30/30", play.Restart().Show());
        }

        /// <summary>The save's time fields (Year … Second) for a moment this many seconds ago.</summary>
        static (string unit, int value)[] Ago(int seconds)
        {
            // Local time is used, the same clock the save fields are compared against.
            DateTime t = DateTime.Now.AddSeconds(-seconds);
            return new[] { ("Year", t.Year), ("Month", t.Month), ("Day", t.Day), ("Hour", t.Hour), ("Minute", t.Minute), ("Second", t.Second) };
        }

        /// <summary>
        /// Converts the "mm:ss" label into seconds: "03:10" gives 3×60 + 10 = 190.
        /// </summary>
        static int TimerSeconds() { string[] t = Play.Label("Timer").Split(':'); return int.Parse(t[0]) * 60 + int.Parse(t[1]); }

        [Fact]
        public void TimeAwayAfterAPauseOrAClearCountsFromThePreviousSave()
        {
            // About 290 s are left in the period at the pause; 400 s away add one life and 110 s of the next.
            var play = new Play();
            play.Do("wait 10", "click WorldMapController OnApplicationPause true");
            foreach (var u in Ago(400))
                typeof(UpDateUser).GetField(u.unit, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(StaticUIInfor.UC, u.value);
            // Resuming runs the recharge: 400 s away minus the ~290 s left adds one life (10 to
            // 11) and leaves 300 − 110 = 190 s, hence 187 to 191.
            play.Do("click WorldMapController OnApplicationPause false");
            Assert.Equal(11, StaticUIInfor.WMC.GetLifeCount());
            Assert.InRange(TimerSeconds(), 187, 191);

            // The stage's start saved the user: 400 s before the clear's return.
            play = new Play();
            // Entering a stage saves the user with a nearly full period, so the edits below move
            // that save's time back.
            play.Stage(0, 0);
            int lives = StaticUIInfor.UC.GetLife();
            foreach (var u in Ago(400)) play.EditSave(u.unit, _ => u.value.ToString());
            // Returning after the clear adds one life and leaves about 300 − 100 = 200 s, less the
            // seconds spent in the stage, hence 196 to 200.
            play.Do("press Button", "key D 0.8", "release Button", "wait 2", "click PopUpOnOff SetGoMain", "wait 0.1");
            Assert.Equal(lives + 1, StaticUIInfor.WMC.GetLifeCount());
            Assert.InRange(TimerSeconds(), 196, 200);
        }

        [Fact]
        public void TimeAwayCountsWholeDaysAcrossYears()
        {
            var play = new Play();
            TimeReSet trs = StaticUIInfor.TRS;
            System.DateTime now = System.DateTime.Now, saved = new System.DateTime(2024, 2, 1, now.Hour, now.Minute, 0);
            // Each setter here receives the next larger unit: SetMonth the year, SetDay the month,
            // down to SetSecond the minute.
            trs.SetTime();
            trs.SetMonth(saved.Year);
            trs.SetDay(saved.Month);
            trs.SetHour(saved.Day);
            trs.SetMinute(saved.Hour);
            trs.SetSecond(saved.Minute);
            // GetDay must return the whole calendar days between the two dates, carried across
            // months and years.
            Assert.Equal((now.Date - saved.Date).Days, trs.GetDay());
        }

        [Fact]
        public void TheBackKeyClosesTheTopPopupThenAsksBeforeQuitting()
        {
            var play = new Play();
            // The first back key only closes the chapter popup just opened.
            play.Do("click Chapter_0 SetPuzzle", "key Escape 0");
            Assert.False(Play.Active("ChapterPopup"));
            play.Do("key Escape 0");
            Assert.Equal("Are you sure you want to quit?", Play.Label("YesNoLB"));
            play.Do("click PopUpOnOff SetYesButton");
            // Quitting both requests the engine's quit and writes the save file.
            Assert.True(Engine.QuitRequested);
            Assert.True(File.Exists(play.SavePath));
        }

        [Fact]
        public void AChapterOpensOnlyWhenUnlocked()
        {
            var play = new Play();
            // Chapter 1 is locked on a new save, so its popup stays closed.
            play.Do("click Chapter_1 SetPuzzle");
            Assert.False(Play.Active("ChapterPopup"));
            play.Do("click Chapter_0 SetPuzzle");
            Assert.Equal("Forest world", Play.Label("ChapterNameLB"));
            Assert.Equal("0/30", Play.Label("ChapterStarLB"));
            // Chapter 0 holds 16 stage tiles.
            Assert.Equal(16, UnityEngine.Object.FindObjectsOfType<ChapterPuzz>().Length);
        }

        [Fact]
        public void AStageTileIsSelectedThenDeselected()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_2 SetChoice");
            // Tile index 2 is shown as "1 - 3": the chapter and stage numbers count from one.
            Assert.Equal("1 - 3 Stage", Play.Label("StageLB"));
            Assert.Equal(2, StaticChapterInfor.PuzzleNum);
            play.Do("click ChapterPuzz_2 SetChoice");
            // Clicking the selected tile again clears the choice to -1, after which PuzzleChake
            // refuses with the select message.
            Assert.Equal(-1, StaticChapterInfor.PuzzleNum);
            play.Do("click WorldMapController PuzzleChake");
            Assert.Equal("Sellect a Puzzle.", Play.Label("OKLB"));
        }

        [Fact]
        public void TheBossTileIsRefusedUnder25Stars()
        {
            var play = new Play();
            // Tile 15, the last of the 16, needs at least 25 stars, and a new save has 0 of 30.
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_15 SetChoice", "click WorldMapController PuzzleChake");
            Assert.Equal("Please collect 25 or more stars.", Play.Label("OKLB"));
            Assert.False(Play.Active("GameStartPopup"));
        }

        [Fact]
        public void ACharacterIsBoughtWithLivesOnlyWhenThereAreEnough()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_0 SetChoice", "click WorldMapController PuzzleChake",
                "click CharacterController SetRightChange", "click CharacterController", "click PopUpOnOff SetYesButton");
            // With a new save's 10 lives the purchase fails, shows the buy prompt and adds no
            // character kind 1.
            Assert.Equal("Insufficient Seed. Would you like to buy?", Play.Label("YesNoLB"));
            Assert.DoesNotContain(1, StaticUIInfor.UC.GetCharKind());

            // After LifeAdd the same purchase succeeds, adds kind 1, names it and leaves 20 lives.
            play.Do("click PopUpOnOff OffYesNoPopup", "click WorldMapController LifeAdd 40",
                "click CharacterController", "click PopUpOnOff SetYesButton");
            Assert.Contains(1, StaticUIInfor.UC.GetCharKind());
            Assert.Equal(20, StaticUIInfor.WMC.GetLifeCount());
            Assert.Equal("Blackbean", StaticGameInfor.CharName);
        }

        [Fact]
        public void ItemsArePaidWithLivesAndGivenBack()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_0 SetChoice", "click WorldMapController PuzzleChake", "click ItemCall_1");
            // Choosing item 1 takes two of the 10 lives; choosing it again returns them.
            Assert.Equal("8/30", Play.Label("FoodLB"));
            play.Do("click ItemCall_1");
            Assert.Equal("10/30", Play.Label("FoodLB"));
        }

        [Fact]
        public void StartPaysTwoLivesAndLoadsTheChosenStage()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_0 SetChoice", "click WorldMapController PuzzleChake",
                "click ItemCall_0", "click WorldMapController SetGameStart", "wait 2");
            // 10 lives minus two for item 0 and two for the start leave 6, which the restart shows
            // from the save.
            Assert.Equal("3_LoadGame", Application.loadedLevelName);
            // Empty item slots are filled with "Alpha".
            Assert.Equal(new[] { "item_shoes_gold", "Alpha", "Alpha" }, StaticGameInfor.ItemName);
            Assert.Contains("LifeLB: 6/30", play.Restart().Show());
        }

        [Fact]
        public void StartIsRefusedWithoutACharacterOrWithoutLives()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_0 SetChoice", "click WorldMapController PuzzleChake",
                "click CharacterController", "click WorldMapController SetGameStart");
            // With no character chosen the start is refused before any life is paid.
            Assert.Equal("Please choose a character.", Play.Label("OKLB"));
            // LifeAdd -9 leaves 1 life, fewer than the start needs, so the map stays loaded and
            // the buy prompt appears.
            play.Do("click PopUpOnOff SetOKButton", "click CharacterController", "click WorldMapController LifeAdd -9",
                "click WorldMapController SetGameStart");
            Assert.Equal("2_WorldMap", Application.loadedLevelName);
            Assert.Equal("Insufficient Seed. Would you like to buy?", Play.Label("YesNoLB"));
        }

        [Fact]
        public void TermsConsentIsAskedOnceAndKept()
        {
            var play = new Play();
            // Ticking both boxes records the consent, and the restart shows it kept.
            play.Do("click Service SetCheckL", "click Service SetCheckR");
            Assert.Contains("consent: kept", play.Show());
            Assert.Contains("consent: kept", play.Restart().Show());
        }
    }
}
