/*
 * Runs whole play sessions through the Play helper and checks the shared static game state, the
 * labels and the popups. Play takes scripted steps: pressing the flip button, holding a key for
 * some seconds, waiting, clicking a named object's method or reloading a scene. Each test starts
 * from a new Play, and Restart or WithSave begin a later session from a given save. The tests
 * cover a stage's setup, its start countdown, moving, flipping, winning, and losing by time or by
 * presses. They also cover pausing and the stars, boss and chapter unlocks shown on the map
 * afterward.
 */
using System.Linq;
using TapjoyUnity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Play a stage, to its result and back to the world map.
    public class GameTests
    {
        [Fact]
        public void TheScoreStageIsBuiltFromItsFileAndWonByOnePressButFailsOnceItsTwoPressesFallShort()
        {
            var play = new Play();
            // Stage 1 of chapter 0 is expected to load five flip tiles in score mode, with no tile
            // at grid (0, 0) and a flip tile at (4, 6).
            play.Stage(0, 1);
            Assert.Equal(5, StaticGameInfor.FlipTileList.Count);
            Assert.Equal(GameMode2.GetScoreMode, StaticGameInfor.GC.GM2);
            Assert.Equal(GameState.GamePlaying, StaticGameInfor.GC.GS);
            Assert.Null(StaticGameInfor.TC.GetTile(0, 0));
            Assert.NotNull(StaticGameInfor.TC.GetTile(4, 6).GetComponent<FlipTile>());
            // Holding the button while D is held for 1.2 s sweeps enough tiles in one press to
            // win, and the 2 s wait lets the clear popup appear.
            play.Do("press Button", "key D 1.2", "release Button", "wait 2");
            Assert.True(Play.Active("ClearPopup"));

            play = play.Restart();
            play.Stage(0, 1);
            // Two shorter sweeps of 0.7 s and 0.3 s leave tiles unturned once both presses are
            // spent, so the stage ends in the fail popup with the press-count message.
            play.Do("press Button", "key D 0.7", "release Button", "wait 1", "press Button", "key D 0.3", "release Button", "wait 2");
            Assert.True(Play.Active("FailPopup"));
            Assert.Equal("No flip count left!", Play.Label("FailLB"));
        }

        [Fact]
        public void ReadyThenGoBeforePlay()
        {
            var play = new Play();
            play.Do("click Chapter_0 SetPuzzle", "click ChapterPuzz_0 SetChoice", "click WorldMapController PuzzleChake",
                "click WorldMapController SetGameStart", "wait 2");
            Assert.Equal(GameState.Ready, StaticGameInfor.GC.GS);
            // Closing the notice starts the countdown: the Go text shows 1.5 s later, and play
            // begins after another 1.5 s.
            play.Do("click PopUpOnOff OffNoticePopup", "wait 1.5");
            Assert.True(Play.Active("GoText"));
            play.Do("wait 1.5");
            Assert.Equal(GameState.GamePlaying, StaticGameInfor.GC.GS);
        }

        [Fact]
        public void KeysAndTheStickMoveThePlayerTileToTile()
        {
            var play = new Play();
            play.Stage(0, 0);
            Transform player = StaticGameInfor.Player.transform;
            play.Do("key D 0.1", "wait 0.3");
            // The first D tap leaves the player at the origin and A then moves exactly one unit,
            // so one tap is one tile step.
            Assert.Equal(new Vector3(0, 0, 0), player.localPosition);
            play.Do("key A 0.1", "wait 0.3");
            Assert.Equal(new Vector3(-1, 0, 0), player.localPosition);

            var stick = Play.Find<Dir4JoyStick>();
            Camera cam = NGUITools.FindCameraForLayer(stick.RJSBar.layer);
            Vector3 centre = stick.RJSBG.transform.position;
            // Converts the stick's world position to screen pixels for an orthographic camera. One
            // pixel is orthographicSize * 2 / Screen.height world units, and the offset from the
            // camera centre is divided by that and added to half the screen. For example, with
            // orthographicSize 1 on a 640-pixel-high screen one pixel is 0.003125 units, so a
            // centre 0.5 units right of the camera lands 160 pixels right of the middle.
            Vector2 screen = new Vector2(Screen.width / 2f + (centre.x - cam.transform.position.x) / (cam.orthographicSize * 2f / Screen.height),
                Screen.height / 2f + (centre.y - cam.transform.position.y) / (cam.orthographicSize * 2f / Screen.height));
            Input.Touches.Add(new Touch { fingerId = 0, position = screen, phase = TouchPhase.Began });
            play.Do("wait 0.05");
            // Dragging the touch 40 pixels right and lifting it should step the player one tile
            // right, from (-1, 0, 0) back to the origin.
            Input.Touches[0] = new Touch { fingerId = 0, position = new Vector2(screen.x + 40, screen.y), phase = TouchPhase.Moved };
            play.Do("wait 0.1");
            Input.Touches.Clear();
            play.Do("wait 0.3");
            Assert.Equal(new Vector3(0, 0, 0), player.localPosition);
        }

        [Fact]
        public void TheFlipButtonTurnsTheSelectedTilesAndCountsThePress()
        {
            var play = new Play();
            play.Stage(0, 0);
            play.Do("press Button", "key D 0.1", "wait 0.3");
            // The counter reads 02 while the button is held and drops to 01 only after release, so
            // a press is counted when it ends.
            Assert.Equal("02", Play.Label("ButtonCountLB"));
            play.Do("release Button", "wait 1");
            Assert.Equal("01", Play.Label("ButtonCountLB"));
            // The sweep selected two tiles, and both finish in EndTile.
            Assert.Equal(2, StaticGameInfor.GC.GetTileCount());
            Assert.Equal(2, StaticGameInfor.FlipTileList.Count(t => t.FS == FlipState.EndTile));
        }

        [Fact]
        public void AllTilesTurnedGiveTheClearPopup()
        {
            var play = new Play();
            play.Stage(0, 0);
            // The show step returns a text summary of the screen, which is checked for its popup
            // list and result line.
            string shown = play.Do("press Button", "key D 0.8", "release Button", "wait 2", "show");
            Assert.Contains("popups: ClearPopup", shown);
            Assert.Contains("result: Sessagi_Clear", shown);
        }

        [Fact]
        public void TimeRunningOutFails()
        {
            var play = new Play();
            play.Stage(0, 0);
            // The time limit falls between 59 and 61 s: there is no fail popup at 59 s, and the
            // time message appears after 2 more.
            play.Do("wait 59");
            Assert.False(Play.Active("FailPopup"));
            play.Do("wait 2");
            Assert.Equal("Remaining time is already consumed!", Play.Label("FailLB"));
        }

        [Fact]
        public void PressesRunningOutWithTilesLeftFails()
        {
            var play = new Play();
            play.Stage(0, 0);
            play.Do("press Button", "release Button", "key D 0.1", "wait 0.3", "press Button", "release Button", "wait 1");
            Assert.True(Play.Active("FailPopup"));
        }

        [Fact]
        public void TheBackKeyPausesWithTheSettings()
        {
            var play = new Play();
            play.Stage(0, 0);
            // Escape with a zero hold acts as the back key: the game pauses, GetGameTime stays
            // fixed over 2 s, and a second Escape resumes play.
            play.Do("key Escape 0");
            Assert.Equal(GameState.GamePause, StaticGameInfor.GC.GS);
            float time = StaticGameInfor.GC.GetGameTime();
            play.Do("wait 2");
            Assert.Equal(time, StaticGameInfor.GC.GetGameTime());
            play.Do("key Escape 0", "wait 0.1");
            Assert.Equal(GameState.GamePlaying, StaticGameInfor.GC.GS);
        }

        [Fact]
        public void HomeAfterAClearShowsTheStarsOnTheMap()
        {
            var play = new Play();
            play.Stage(0, 0);
            play.Do("press Button", "key D 0.8", "release Button", "wait 2", "click PopUpOnOff SetGoMain", "wait 2");
            // After a clear, SetGoMain loads the world map, shows the DisplayAD placement and
            // stores the clear as 2 stars and stage 0's image flag.
            Assert.Equal("2_WorldMap", Application.loadedLevelName);
            Assert.Contains("DisplayAD", TJPlacement.Shown);
            Assert.Equal("2/30", Play.Label("ChapterStarLB"));
            Assert.Equal(2, StaticUIInfor.UC.GetChapStarCount(0));
            Assert.True(StaticUIInfor.UDC.Cinfor[0].GetStageIMG(0));
            Assert.True(Play.Active("OKPopup"));
        }

        [Fact]
        public void ReplayAfterAFailReopensTheStartPopup()
        {
            var play = new Play();
            play.Stage(0, 0);
            // A 62 s wait runs the clock out, and replaying reopens the start popup with no stars
            // added.
            play.Do("wait 62", "click PopUpOnOff SetRePlay", "wait 2");
            Assert.Equal("2_WorldMap", Application.loadedLevelName);
            Assert.True(Play.Active("GameStartPopup"));
            Assert.Equal(0, StaticUIInfor.UC.GetChapStarCount(0));
        }

        [Fact]
        public void TwentyFiveStarsOpenTheBossAndItsClearOpensTheNextChapter()
        {
            // With 24 stars saved, this clear's two stars make 26, which passes 25, so the OK
            // popup announces the boss.
            var play = Play.WithSave(("Chapter_0/ChapStarCount", "24"));
            play.Stage(0, 0);
            play.Do("press Button", "key D 0.8", "release Button", "wait 2", "click PopUpOnOff SetGoMain", "wait 2");
            Assert.Equal(26, StaticUIInfor.UC.GetChapStarCount(0));
            play.Do("click PopUpOnOff SetOKButton");
            Assert.Equal("Stage boss is now open.", Play.Label("OKLB"));

            // The boss is marked won before the map reloads. Two OK clicks then switch to chapter
            // 1, whose stage 3 loads three flip tiles.
            Play.BossCleared();
            play.Do("scene 2_WorldMap", "wait 1");
            Assert.Equal("You defeated the stage boss.", Play.Label("OKLB"));
            play.Do("click PopUpOnOff SetOKButton", "click PopUpOnOff SetOKButton");
            Assert.Equal(1, StaticChapterInfor.ChapterIndex);
            Assert.Equal("Sand Hill", Play.Label("ChapterNameLB"));
            Assert.True(StaticUIInfor.UDC.GetChapOnOff(1));
            play.Stage(1, 3);
            Assert.Equal(3, StaticGameInfor.FlipTileList.Count);
            Assert.Equal(GameState.GamePlaying, StaticGameInfor.GC.GS);
        }
    }
}
