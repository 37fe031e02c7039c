/*
 * Plays single stages of chapter 0 and watches enemies, traps and special tiles through the game's
 * static lists and the player's local position. Stage(0, n) plays file Xml/0/(n + 1).xml, as the
 * edit of 5.xml before Stage(0, 4) shows. Moves are keys held for a time, the turn is a press and
 * release of Button, and timing checks sample the scene after short waits. Results are read as
 * flip-state counts, tile lookups by grid cell and whether FailPopup or ClearPopup is active.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Enemies, traps and special tiles in a stage (chapter 0's stage files, tile = stage - 1).
    public class BoardTests
    {
        static Vector3 Player { get { return StaticGameInfor.Player.transform.localPosition; } }
        static int Count(FlipState state) { return StaticGameInfor.FlipTileList.Count(t => t.FS == state); }
        /// <summary>
        /// Instantiate names copies with a "(Clone)" suffix; only active copies are counted.
        /// </summary>
        static int Clones(string name) { return Engine.Objects.Count(o => o.name == name + "(Clone)" && o.activeInHierarchy); }

        [Fact]
        public void TachiWalksItsPathAndTurtlesWalkAndPause()
        {
            var play = new Play();
            play.Stage(0, 10);
            Assert.Equal(2, StaticGameInfor.Turtle.Count);
            Vector3 tachi = StaticGameInfor.Tachi[0].transform.localPosition;
            var turtle = new System.Collections.Generic.List<Vector3>();
            for (int i = 0; i < 50; i++)
            {
                play.Do("wait 0.1");
                turtle.Add(StaticGameInfor.Turtle[0].transform.localPosition);
            }
            Assert.NotEqual(tachi, StaticGameInfor.Tachi[0].transform.localPosition);
            // More than 10 distinct positions in 50 samples (one every 0.1 s) shows the turtle
            // moving; a sample equal to the one five steps (0.5 s) later shows a pause, and i
            // stops at 44 so i + 5 stays inside the samples.
            Assert.True(turtle.Distinct().Count() > 10);
            Assert.Contains(Enumerable.Range(0, 45), i => turtle[i] == turtle[i + 5]);
            play.Do("wait 1");  // walking again after its run
            Assert.False(StaticGameInfor.Tachi[0].GetComponent<Tachi>().RunEffect.activeSelf);
        }

        [Fact]
        public void MongchiFindsItsWayToThePlayerAndTouchingItFails()
        {
            var play = new Play();
            play.Stage(0, 8);
            float before = Vector3.Distance(StaticGameInfor.Mongchi[0].transform.localPosition, Player);
            // Six seconds must bring the Mongchi more than one unit nearer, and twenty more must
            // end in failure.
            play.Do("wait 6");
            Assert.True(Vector3.Distance(StaticGameInfor.Mongchi[0].transform.localPosition, Player) < before - 1);
            play.Do("wait 20");
            Assert.True(Play.Active("FailPopup"));
        }

        [Fact]
        public void AnUnbeatablePlayerRemovesTheEnemyInstead()
        {
            var play = new Play();
            play.Stage(0, 8);
            // The flag takes a bool argument after the method name; with it set, 25 s give no
            // failure and the Mongchi list ends empty.
            play.Do("click 5_Player SetUnBeatableFlag true", "wait 25");
            Assert.False(Play.Active("FailPopup"));
            Assert.Empty(StaticGameInfor.Mongchi);
        }

        [Fact]
        public void PoolingStealsATurnedTile()
        {
            var play = new Play();
            play.Stage(0, 9);
            // Holding Button across a move right gives 2 end tiles; within 3 more seconds one is
            // taken, leaving 1 end tile and a tile count of 1.
            play.Do("press Button", "key D 0.1", "wait 0.5", "release Button", "wait 1");
            Assert.Equal(2, Count(FlipState.EndTile));
            play.Do("wait 3");
            Assert.Equal(1, Count(FlipState.EndTile));
            Assert.Equal(1, StaticGameInfor.GC.GetTileCount());
        }

        [Fact]
        public void MoleRisesOnTheClockAndPushesThePlayerBack()
        {
            var play = new Play();
            play.Stage(0, 11);
            // Trying to step right leaves the player one unit left of the origin, and so does a
            // retry one second later.
            play.Do("key D 0.1", "wait 0.4");
            Assert.Equal(new Vector3(-1, 0, 0), Player);
            play.Do("wait 1", "key D 0.1", "wait 1");
            Assert.Equal(new Vector3(-1, 0, 0), Player);
        }

        [Fact]
        public void CooCooTurnsTurnedTilesIntoBossTiles()
        {
            // The save is seeded with a ChapStarCount of 25 for chapter 0 before stage 15 is
            // played.
            var play = Play.WithSave(("Chapter_0/ChapStarCount", "25"));
            play.Stage(0, 15);
            // The map turned first: CooCoo still walks to the turned tiles and stops on them.
            Play.Find<Item>().GameMapRotation();
            int boss = Count(FlipState.BossTile), end = Count(FlipState.EndTile), onTiles = 0;
            for (int i = 0; i < 100; i++)
            {
                play.Do("wait 0.1");
                Vector3 p = StaticGameInfor.CooCoo[0].transform.position;
                // A sample counts as on a tile when x and z are each within 0.01 of a whole
                // number; at least 5 of the 100 samples must be.
                if (Mathf.Abs(p.x - Mathf.Round(p.x)) < 0.01f && Mathf.Abs(p.z - Mathf.Round(p.z)) < 0.01f) onTiles++;
            }
            Assert.True(onTiles >= 5);
            Assert.True(Count(FlipState.EndTile) < end);
            Assert.True(Count(FlipState.BossTile) > boss);
        }

        [Fact]
        public void ACannonFiresOnItsPeriodAndItsBulletFails()
        {
            var play = new Play();
            play.Stage(0, 12);
            var shots = new System.Collections.Generic.HashSet<int>();
            for (int i = 0; i < 80; i++)
            {
                play.Do("wait 0.1");
                foreach (var b in Engine.Objects.Where(o => o.name == "Bullet(Clone)")) shots.Add(b.GetInstanceID());
                // At sample 40, about four seconds in, exactly one bullet has been seen; by eight
                // seconds there are two.
                if (i == 40) Assert.Single(shots);
            }
            Assert.Equal(2, shots.Count);
            play.Do("key W 0.1", "wait 0.3", "key W 0.1", "wait 0.3");
            // Two steps forward put the player at z 1, and staying there 10 s must end in failure.
            Assert.Equal(1f, Player.z);
            play.Do("wait 10");
            Assert.True(Play.Active("FailPopup"));
        }

        [Fact]
        public void FlamethrowerFireKillsAnEnemy()
        {
            var play = new Play();
            play.Stage(0, 4);
            Assert.Single(StaticGameInfor.Tachi);
            play.Do("wait 4");
            Assert.Empty(StaticGameInfor.Tachi);
            Assert.True(Play.Active("ClearPopup"));
        }

        [Fact]
        public void TwoFlamesOnOneEnemyCountItOnce()
        {
            // Stage 5 with a second flamethrower aimed at the same tile and a second Tachi out of reach.
            var play = Play.OnDataCopy("2_WorldMap");
            // OnDataCopy works on a copy of the data folder, so these edits to 5.xml reach only
            // this test's stage.
            string file = Path.Combine(play.DataFolder, "Resources", "Xml", "0", "5.xml");
            string pos(int x, int z) { return "<ThisPos><PosX>" + x + "</PosX><PosY>0</PosY><PosZ>" + z + "</PosZ></ThisPos>"; }
            // Each Replace acts on every match: AOCount becomes 2, a second flamethrower's fields
            // go in before the Flame element closes, and a second Tachi walks between (2, 3) and
            // (-2, 3).
            File.WriteAllText(file, File.ReadAllText(file).Replace("<AOCount>1</AOCount>", "<AOCount>2</AOCount>")
                .Replace("</Flame>", pos(-1, -1) + "<Sprite>Trap_Damage_Flame</Sprite><FlameState>UP</FlameState><RotationVector>None</RotationVector><ChargeTime>1</ChargeTime><SprayTime>2</SprayTime><FlameFirstTime>0</FlameFirstTime><ChargeSpray>True</ChargeSpray></Flame>")
                .Replace("<Tachi><Count>1</Count>", "<Tachi><Count>2</Count>")
                .Replace("</Tachi_Attribute>", "<Load_1>" + pos(2, 3) + pos(-2, 3) + "</Load_1><State>Reverse</State><WalkSpeed>1</WalkSpeed><RunSpeed>2</RunSpeed><WarkingTime>3</WarkingTime><HoldTime>1</HoldTime><RunTime>1</RunTime></Tachi_Attribute>"));
            play.Stage(0, 4);
            Assert.Equal(2, StaticGameInfor.Tachi.Count);
            play.Do("wait 4");
            // Exactly one Tachi must remain: the far one is untouched and the one hit by both
            // flames is removed once, so the stage does not clear.
            Assert.Single(StaticGameInfor.Tachi);
            Assert.False(Play.Active("ClearPopup"));
        }

        [Fact]
        public void ARaisedThornFails()
        {
            var play = new Play();
            play.Stage(0, 13);
            play.Do("key D 0.1", "wait 1");
            Assert.True(Play.Active("FailPopup"));
        }

        [Fact]
        public void AHideTileLeavesAndRejoinsTheBoard()
        {
            var play = new Play();
            play.Stage(0, 14);
            // before records whether tile (7, 7) exists at load; it must flip after 2 s and be
            // back after 4 s.
            bool before = StaticGameInfor.TC.GetTile(7, 7) != null;
            play.Do("wait 2");
            Assert.NotEqual(before, StaticGameInfor.TC.GetTile(7, 7) != null);
            play.Do("wait 2");
            Assert.Equal(before, StaticGameInfor.TC.GetTile(7, 7) != null);
        }

        [Fact]
        public void ABrokenTileBreaksAfterThePlayerLeavesIt()
        {
            var play = new Play();
            play.Stage(0, 14);
            play.Do("key A 0.1", "wait 0.3", "key W 0.1", "wait 0.3");
            // The tile at (5, 7) survives while the player is on it and is gone one second after
            // stepping off with S.
            Assert.NotNull(StaticGameInfor.TC.GetTile(5, 7));
            play.Do("key S 0.1", "wait 1");
            Assert.Null(StaticGameInfor.TC.GetTile(5, 7));
        }

        [Fact]
        public void ASlowTileSlowsThePlayer()
        {
            var play = new Play();
            play.Stage(0, 14);
            play.Do("key W 0.1", "wait 0.3", "key S 0.1", "wait 0.1");
            // A tenth of a second into the step back, z is still above 0.2, yet 0.3 s later the
            // player is exactly at the origin.
            Assert.True(Player.z > 0.2f);
            play.Do("wait 0.3");
            Assert.Equal(new Vector3(0, 0, 0), Player);
        }

        [Fact]
        public void ATeleportTileMovesThePlayerToItsLink()
        {
            var play = new Play();
            play.Stage(0, 7);
            play.Do("key A 0.1", "wait 0.5");
            Assert.Equal(2f, Player.x);
            Assert.Equal(0f, Player.z);
        }

        [Fact]
        public void AMovingWalkwayCarriesThePlayerAndTurns()
        {
            var play = new Play();
            play.Stage(0, 6);
            play.Do("key D 0.1", "wait 1.5");
            // One step right and 1.5 s leave the player at (1, 0, 1), carried one unit in z by the
            // walkway.
            Assert.Equal(new Vector3(1, 0, 1), Player);
            // MoveVector is private, so it is read by reflection; it starts Right and must differ
            // 4 s later.
            FieldInfo vector = typeof(MovingWalkTile).GetField("MoveVector", BindingFlags.NonPublic | BindingFlags.Instance);
            Assert.Equal(FourVecter.Right, vector.GetValue(StaticGameInfor.MovingWalkTile[0]));
            play.Do("wait 4");
            Assert.NotEqual(FourVecter.Right, vector.GetValue(StaticGameInfor.MovingWalkTile[0]));
        }

        [Fact]
        public void ACreateItemTileSpawnsItsItem()
        {
            var play = new Play();
            play.Stage(0, 14);
            play.Do("wait 2");
            Assert.Equal(1, Clones("SpeedUPItem"));
        }

        [Fact]
        public void ATripleTileNeedsThreeTurns()
        {
            var play = new Play();
            play.Stage(0, 14);
            // One round trip: step right, press and release Button, step back, joined with
            // newlines so a single string carries every step.
            string turn = "key D 0.1\nwait 0.3\npress Button\nrelease Button\nwait 0.5\nkey A 0.1\nwait 0.3";
            play.Do(turn, turn);
            // Two round trips leave the tile count at 0 and the third raises it to 1, with the
            // triple tile in state TripleTile.
            Assert.Equal(0, StaticGameInfor.GC.GetTileCount());
            play.Do(turn);
            Assert.Equal(1, StaticGameInfor.GC.GetTileCount());
            Assert.Equal(FlipState.TripleTile, StaticGameInfor.TripleTileList[0].FS);
        }
    }
}
