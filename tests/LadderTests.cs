/*
 * Plays the ladder bonus game opened from the map's indemnification popup. It builds a ParentObj
 * board with four arrival tiles, walks a character down the board and pays a seed reward into
 * lives, once per day. The second test writes its own board into every ladder XML file of a copied
 * data folder. It then checks that the special tiles described there are built and configured.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The ladder bonus game.
    public class LadderTests
    {
        [Fact]
        public void TheLadderGamePlaysToItsRewardOnceADay()
        {
            var play = new Play();
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 2");
            // Two seconds after opening, the board exists, and one second later the character has
            // moved toward lower z.
            Assert.NotNull(GameObject.Find("ParentObj(Clone)"));
            Assert.Equal(4, GameObject.FindGameObjectsWithTag("ArrivalLadderTIle").Length);
            Vector3 start = Play.Find<CharacterMove>().transform.position;
            play.Do("wait 1");
            Assert.True(Play.Find<CharacterMove>().transform.position.z < start.z);

            play.Do("wait 14");
            // The four result texts map to their seed payouts, and lives start at 10, so the count
            // must equal 10 plus the payout whichever ending came.
            var paid = new Dictionary<string, int> { { "You obtained\n2 seeds.", 2 }, { "You obtained\n5 seeds.", 5 }, { "You obtained\n10 seeds.", 10 }, { "No seed obtain.", 0 } };
            string text = Play.Label("OKLB");
            Assert.Contains(text, paid.Keys);
            Assert.Equal(10 + paid[text], StaticUIInfor.WMC.GetLifeCount());
            Assert.False(StaticUIInfor.UC.GetLadderflag());

            play.Do("click PopUpOnOff SetOKButton", "wait 2");
            Assert.Null(GameObject.Find("ParentObj(Clone)"));
            Assert.DoesNotContain("IndemnificationPopUp", play.Show());

            play = play.Restart();
            // A restart on the same save keeps the ladder flag false, so a second opening only
            // shows the consolation text and builds no board.
            Assert.False(StaticUIInfor.UC.GetLadderflag());
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 2");
            Assert.Equal("Better luck next time.", Play.Label("OKLB"));
            Assert.Null(GameObject.Find("ParentObj(Clone)"));
        }

        [Fact]
        public void ABoardsSpecialTilesStayOnTheBoardAndItsWalkwayRuns()
        {
            var play = Play.OnDataCopy("2_WorldMap");
            // Builds one position element under the given tag, ThisPos by default, with PosY fixed
            // at 0.
            string pos(int x, int z, string tag = "ThisPos") { return "<" + tag + "><PosX>" + x + "</PosX><PosY>0</PosY><PosZ>" + z + "</PosZ></" + tag + ">"; }
            string board = "<FlipFlip><Tiles><Tile><NTSprite><StartTileSprite1>Tile_Normal_0</StartTileSprite1></NTSprite>"
                + "<Teleport>" + pos(-4, 9) + pos(4, 9, "LinkPos") + "</Teleport>"
                + "<MovingWalk>" + pos(-4, 5) + "<MoveSpeed>2</MoveSpeed><MoveVector>Right</MoveVector></MovingWalk>"
                + "<Broken>" + pos(-4, 3) + "<Sprite>Tile_Special_Broken</Sprite></Broken></Tile></Tiles></FlipFlip>";
            // All twenty ladder files get the same board, so whichever one the game loads yields
            // the same three special tiles.
            for (int n = 1; n <= 20; n++)
                System.IO.File.WriteAllText(System.IO.Path.Combine(play.DataFolder, "Resources", "LadderXml", n + ".xml"), board);
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 0.5");
            Transform parent = GameObject.Find("ParentObj(Clone)").transform;
            Assert.Equal(3, parent.childCount);
            // Board position (-4, 5) is expected at world (20, 0, -5). The walkway's direction and
            // speed are private fields, so they are read by reflection.
            Assert.Equal(new Vector3(20, 0, -5), GameObject.FindWithTag("MovingWalkTile").transform.position);
            var walk = GameObject.FindWithTag("MovingWalkTile").GetComponent<MovingWalkTile>();
            Assert.Equal(FourVecter.Right, typeof(MovingWalkTile).GetField("MoveVector", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(walk));
            Assert.Equal(2f, (float)typeof(MovingWalkTile).GetField("MoveSpeed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(walk));
        }
    }
}
