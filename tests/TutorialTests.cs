/*
 * Walks the tutorials with Play scripts built from text: Taps advances a tutorial object's tips a
 * given number of times, and Moves turns space-separated keys into timed presses, optionally
 * pressing the button before each. A new save starts the map tutorial, which loads the tutorial
 * stage; the stage's tips follow the player's moves, catching too few tiles resets the player, and
 * finishing grants lives once. The settings popup can also reopen the tutorial stage, and the
 * advice popup opens on its first page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The tutorials and the advice popup.
    public class TutorialTests
    {
        /// <summary>
        /// Each tap is followed by a 0.35 s wait; Taps("WMTutorial", 3) is three click-and-wait
        /// pairs joined by newlines.
        /// </summary>
        static string Taps(string obj, int n) { return string.Join("\n", Enumerable.Repeat("click " + obj + " SetTouchNext\nwait 0.35", n)); }
        static string Moves(string keys, bool press = false)
        {
            // For "A D" with press true this gives "press Button\nkey A 0.1\nwait 0.2\npress
            // Button\nkey D 0.1\nwait 0.2": each key is held 0.1 s and followed by 0.2 s.
            return string.Join("\n", keys.Split(' ').Select(k => (press ? "press Button\n" : "") + "key " + k + " 0.1\nwait 0.2"));
        }

        /// <summary>The tutorial stage from its start to the first tips: the stick, then moving.</summary>
        static Play IntoTheTutorialStage()
        {
            var play = new Play();
            // Three taps pass the opening map tips; StartGame and 5.5 s let the stage load and
            // reach its first tips.
            play.Do("wait 0.5", Taps("WMTutorial", 3), "click WMTutorial StartGame", "wait 5.5");
            return play;
        }

        [Fact]
        public void TheMapTutorialStepsOnANewSaveAndStartsTheTutorialStage()
        {
            var play = new Play();
            play.Do("wait 0.5");
            Assert.Equal("Welcome to the flip-flip world", Play.Label("TipLabel"));
            play.Do("click WMTutorial SetTouchNext", "click WMTutorial SetTouchNext");
            Assert.Equal("I am Dr. Bud", Play.Label("TipLabel"));
            play.Do("click WMTutorial StartGame", "wait 2");
            // The level name, stage XML "100" and its 17 flip tiles together show that the
            // tutorial stage was loaded.
            Assert.Equal("4_Tutorial", Application.loadedLevelName);
            Assert.Equal("100", StaticChapterInfor.StageXML);
            Assert.Equal(17, StaticGameInfor.FlipTileList.Count);
        }

        [Fact]
        public void TheStagesTipsFollowThePlayer()
        {
            var play = IntoTheTutorialStage();
            play.Do(Taps("InTutorial", 2));
            string before = Play.Label("tipRLabel");
            // Moving left completes the stick tip and swaps its text for the praise.
            play.Do("key A 0.1", "wait 0.4");
            Assert.NotEqual(before, Play.Label("tipRLabel"));
            Assert.Equal("Good Job!", Play.Label("tipRLabel"));

            // The last point reached before the column's own tip: that tip comes first.
            play.Do(Taps("InTutorial", 2), Moves("S S D D D"));
            Assert.Equal("Well done!", Play.Label("tipRLabel"));
            play.Do(Taps("InTutorial", 1));
            Assert.Equal("Awesome!", Play.Label("tipRLabel"));
        }

        [Fact]
        public void TooFewTilesCaughtStartsTheRetry()
        {
            var play = IntoTheTutorialStage();
            // The first moves finish the movement tips; holding the button over only two steps
            // catches too few tiles, so after release the retry puts the player back at (2, 0.08,
            // -2) with no tile in the EndTile state.
            play.Do(Taps("InTutorial", 2), Moves("A D D D S S"), "press Button", "release Button", "wait 0.5",
                Moves("A A", true), "release Button", "wait 2");
            Assert.Equal(new Vector3(2, 0.08f, -2), StaticGameInfor.Player.transform.position);
            Assert.Equal(0, StaticGameInfor.FlipTileList.Count(t => t.FS == FlipState.EndTile));
        }

        [Fact]
        public void TheTutorialEndsOnceWithItsLives()
        {
            var play = IntoTheTutorialStage();
            // The long held path covers the stage's tiles, which ends the tutorial and sets
            // FTutorialflag.
            play.Do(Taps("InTutorial", 2), Moves("A D D D S S"), Moves("A A A A W D D D D W W S A A A A W", true), "release Button", "wait 3");
            Assert.True(StaticGameInfor.FTutorialflag);
            play.Do("click PopUpOnOff SetGoMain", "wait 2");
            Assert.Equal("You found a puzzle piece", Play.Label("TipLabel"));
            // 24 taps run through the map's closing tips, after which the tutorial flag is set.
            play.Do(Taps("WMTutorial", 24));
            Assert.True(StaticUIInfor.UC.GetTutorialflag());
            // A new save's 10 lives end at 30 after the tutorial's reward.
            Assert.Equal(30, StaticUIInfor.WMC.GetLifeCount());
            // After a restart the tip label is absent, since the finished tutorial was saved.
            Assert.DoesNotContain("TipLabel", play.Restart().Do("wait 0.5", "show"));
        }

        [Fact]
        public void TheSettingsTutorialButtonStartsTheTutorialStage()
        {
            var play = new Play();
            // Confirming the yes/no prompt from the settings loads the tutorial level.
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnTutorial", "click PopUpOnOff SetYesButton", "wait 2");
            Assert.Equal("4_Tutorial", Application.loadedLevelName);
        }

        [Fact]
        public void AdviceOpensOnItsFirstPageAndClosesBackToTheSettings()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnEnvironmentPopUp", "click PopUpOnOff OnAdvicePopUp");
            Assert.True(Play.Active("Pages_0"));
            Assert.False(Play.Active("Pages_1"));
            // The advice popup replaces the settings popup while open; closing it brings the
            // settings back.
            Assert.False(Play.Active("EnvironmentPopUp"));
            play.Do("click PopUpOnOff OffAdvicePopUp");
            Assert.True(Play.Active("EnvironmentPopUp"));
            Assert.False(Play.Active("AdvicePopUp"));
        }
    }
}
