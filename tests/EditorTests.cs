/*
 * Runs the stage, ladder and data editors on a copy of the data, pressing their GUI buttons and
 * setting text fields with "field index value", then reads the saved XML back. The main check is a
 * round trip: a file loaded and saved, then loaded and saved again from a freshly loaded scene,
 * must come out the same text. Other tests set the de-DE culture to check that decimals keep a
 * point, and play what was saved to show the game reads it.
 */
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The stage editor and the ladder editor, writing into a copy of the data.
    public class EditorTests
    {
        /// <summary>A board's ladder tiles as "x,z,type", in order.</summary>
        static string[] Ladder(XmlDocument board)
        {
            var x = board.SelectNodes("//LadderGame/ThisPos/PosX");
            var z = board.SelectNodes("//LadderGame/ThisPos/PosZ");
            var type = board.SelectNodes("//LadderGame/LadderType");
            // The three lists are paired by index, so each LadderGame needs one PosX, PosZ and
            // LadderType, or the pairing breaks; the strings are sorted so tile order in the file
            // does not matter.
            return Enumerable.Range(0, type.Count).Select(i => x[i].InnerText + "," + z[i].InnerText + "," + type[i].InnerText).OrderBy(t => t).ToArray();
        }

        /// <summary>
        /// Reads Resources/&lt;name&gt;.xml in the copied data folder, so name carries subfolders
        /// such as "Xml/0/11".
        /// </summary>
        static string Stage(Play play, string name) { return File.ReadAllText(Path.Combine(play.DataFolder, "Resources", name + ".xml")); }

        [Fact]
        public void AStageIsSavedReadBackAndSavedTheSame()
        {
            var play = Play.OnDataCopy("StageEditor");
            play.Do("field 0 0/11", "gui RESET", "wait 0.1", "gui Save");
            string first = Stage(play, "Xml/0/11");
            var doc = new XmlDocument();
            doc.LoadXml(first);
            Assert.Equal(2, doc.SelectNodes("/FlipFlip/Turtle/Turtle_Attribute/State").Count);
            Assert.Equal("Forward", doc.SelectSingleNode("/FlipFlip/Tachi/Tachi_Attribute/State").InnerText);

            // From a freshly loaded scene the second save must match the first text exactly, so
            // reading a saved file and writing it again changes nothing.
            play.Do("scene StageEditor", "wait 0.1", "field 0 0/11", "gui RESET", "wait 0.1", "gui Save");
            Assert.Equal(first, Stage(play, "Xml/0/11"));
        }

        [Fact]
        public void HideTrapsAndItemKeepTimeSurviveTheEditor()
        {
            var play = Play.OnDataCopy("StageEditor");
            // Stage 15 and stage 9 go through one session with a scene load between them.
            play.Do("field 0 0/15", "gui RESET", "wait 0.1", "gui Save", "scene StageEditor", "wait 0.1", "field 0 0/9", "gui RESET", "wait 0.1", "gui Save");
            var doc = new XmlDocument();
            doc.LoadXml(Stage(play, "Xml/0/15"));
            Assert.Equal("1", doc.SelectSingleNode("/FlipFlip/Tiles/Trap/Hide/ThisPos/PosX").InnerText);
            Assert.Empty(doc.SelectNodes("/FlipFlip/Tiles/Trap/Thorn/ThisPos").Cast<XmlNode>());
            doc.LoadXml(Stage(play, "Xml/0/9"));
            Assert.Equal("30", doc.SelectSingleNode("/FlipFlip/ItemController/Attribute/KeepTime").InnerText);
        }

        [Fact]
        public void DecimalsAreReadAndWrittenWithAPointOnACommaLocale()
        {
            var play = Play.OnDataCopy("StageEditor");
            string file = Path.Combine(play.DataFolder, "Resources", "Xml", "0", "11.xml");
            File.WriteAllText(file, File.ReadAllText(file).Replace("<WalkSpeed>1</WalkSpeed>", "<WalkSpeed>1.5</WalkSpeed>"));
            // de-DE writes 1.5 as "1,5", so the file must still say 1.5 after saving and the game
            // must read 1.5 back.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            play.Do("field 0 0/11", "gui RESET", "wait 0.1", "gui Save");
            Assert.Contains("<WalkSpeed>1.5</WalkSpeed>", Stage(play, "Xml/0/11"));
            play.Do("scene 2_WorldMap", "wait 0.1");
            play.Stage(0, 10);
            Assert.Equal(1.5f, StaticGameInfor.Tachi[0].GetComponent<Tachi>().WalkSpeed);
        }

        [Fact]
        public void ASavedStagePlays()
        {
            var play = Play.OnDataCopy("StageEditor");
            play.Do("field 0 0/1", "gui RESET", "wait 0.1", "gui Save");
            // After Restart, Stage(0, 0) plays the 0/1 file just saved; holding Button across the
            // move right must clear it within 2 s.
            play = play.Restart();
            play.Stage(0, 0);
            play.Do("press Button", "key D 0.8", "release Button", "wait 2");
            Assert.True(Play.Active("ClearPopup"));
        }

        [Fact]
        public void ALadderBoardIsSavedReadBackTheSameAndPlays()
        {
            var play = Play.OnDataCopy("LadderEditor");
            var shipped = new XmlDocument();
            // The shipped board is parsed before anything is saved so its ladder tiles can be
            // compared afterwards.
            shipped.LoadXml(Stage(play, "LadderXml/3"));
            play.Do("field 0 3", "gui RESET", "wait 0.1");
            // The board loaded from 3 is saved under every number from 1 to 20, including 3
            // itself.
            for (int n = 1; n <= 20; n++) play.Do("field 0 " + n, "gui Save");
            string first = Stage(play, "LadderXml/3");
            var doc = new XmlDocument();
            doc.LoadXml(first);
            Assert.Equal(Ladder(shipped), Ladder(doc));
            Assert.StartsWith("Tile_Normal_", doc.SelectSingleNode("/FlipFlip/Tiles/Tile/LadderGame/Sprite").InnerText);

            play.Do("scene LadderEditor", "wait 0.1", "field 0 3", "gui RESET", "wait 0.1", "gui Save");
            Assert.Equal(first, Stage(play, "LadderXml/3"));

            play = play.Restart();
            Random.InitState(1);  // a fixed draw of the board and of where its rewards start
            // With every board from 1 to 20 holding this board, the reward after 17 s is 10 seeds,
            // lives go from 10 to 20 and the ladder flag is cleared.
            play.Do("click PopUpOnOff OnIndemnificationPopUp", "wait 17");
            Assert.Equal("You obtained\n10 seeds.", Play.Label("OKLB"));
            Assert.Equal(20, StaticUIInfor.WMC.GetLifeCount());
            Assert.False(StaticUIInfor.UC.GetLadderflag());
        }

        [Fact]
        public void EachDataEditorAddsAnEntryForEachSaveInOneSession()
        {
            var play = Play.OnDataCopy("Coupon");
            var doc = new XmlDocument();
            // at reloads the shared doc on every call, so doc keeps the last file read; the
            // Mission check below reads doc as left by the count just before it.
            string at(string file, string path) { doc.LoadXml(Stage(play, file)); return doc.SelectSingleNode(path).InnerText; }
            int count(string file, string path) { return int.Parse(at(file, path)); }
            var editors = new[] {
                ("Coupon", "Xml/Coupon", "/FlipFlip/Coupon/Count", "field 0 AAAA\nfield 3 5\ngui Save\nfield 0 BBBB\ngui Save"),
                ("SetCharacter", "Xml/CharInfor", "/FlipFlip/CharacterCount/Count", "field 0 Cat\ngui Save\nfield 0 Dog\ngui Save"),
                ("SetDayWeekMission", "Xml/DayWeekMissionInfor", "/FlipFlip/Mission/Count", "gui RESET\ngui Save\nfield 1 New\ngui Save\ngui Save"),
                ("SetAchiMission", "Xml/AchiMissionInfor", "/FlipFlip/Mission/Count", "field 0 Win\ngui ADD\ngui Save\nfield 0 Lose\ngui ADD\ngui Save"),
                ("SetChapter", "Xml/WM", "/FlipFlip/WorldMap/ChapterCount/Count", "field 0 Ice\ngui Save\nfield 0 Fire\ngui Save"),
            };
            // Each editor's count must rise by exactly 2; SetDayWeekMission saves three times yet
            // must still add only 2.
            foreach (var (scene, file, path, commands) in editors)
            {
                int before = count(file, path);
                play.Do("scene " + scene, "wait 0.1", commands);
                Assert.Equal(before + 2, count(file, path));
            }
            int n = count("Xml/Coupon", "/FlipFlip/Coupon/Count");
            // Entries are numbered from 0, so with n entries the first of the two added is n - 2:
            // 3 before and 5 after put AAAA at CouponKind_3. Coupon numbers and mission names are
            // stored encrypted and read through easy.Crypto.Decrypt.
            Assert.Equal("AAAA", easy.Crypto.Decrypt(at("Xml/Coupon", "/FlipFlip/CouponKind_" + (n - 2) + "/CouponNum")));
            n = count("Xml/AchiMissionInfor", "/FlipFlip/Mission/Count");
            // The last mission must hold a single MissionName, Lose, so the earlier Win is not
            // carried into it.
            Assert.Equal(new[] { "Lose" }, doc.SelectNodes("/FlipFlip/Mission_" + (n - 1) + "/MissionName").Cast<XmlNode>().Select(x => easy.Crypto.Decrypt(x.InnerText)));
            // Chapter_2 is a fixed index here, not derived from the count like the lines above.
            Assert.Equal("Ice", at("Xml/WM", "/FlipFlip/WorldMap/Chapter_2/ThemeName"));
        }

        [Fact]
        public void ALadderCannonLinksToItsTarget()
        {
            var play = Play.OnDataCopy("LadderEditor");
            // pos writes a position element under any tag, so the same helper gives ThisPos and
            // LinkPos.
            string pos(int x, int z, string tag = "ThisPos") { return "<" + tag + "><PosX>" + x + "</PosX><PosY>0</PosY><PosZ>" + z + "</PosZ></" + tag + ">"; }
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // The board is written by hand with a teleport and a cannon, each linked to another
            // cell, and a BulletSpeed of 2.5 to check the decimal point under de-DE.
            File.WriteAllText(Path.Combine(play.DataFolder, "Resources", "LadderXml", "cannon.xml"),
                "<FlipFlip><Tiles><Tile><NTSprite><StartTileSprite1>Tile_Normal_0</StartTileSprite1><StartTileSprite2>Tile_Normal_1</StartTileSprite2></NTSprite>"
                + "<Teleport>" + pos(-4, 9) + pos(4, 9, "LinkPos") + "<Sprite>Tile_Special_Teleport</Sprite></Teleport></Tile>"
                + "<Trap><Cannon>" + pos(-4, -10) + pos(4, -10, "LinkPos") + "<Sprite>Trap_Damage_Cannon</Sprite><BulletSpeed>2.5</BulletSpeed><ShotTime>2</ShotTime><CannonState>Right</CannonState></Cannon></Trap></Tiles></FlipFlip>");
            play.Do("field 0 cannon", "gui RESET", "wait 0.1", "gui Save");
            var doc = new XmlDocument();
            doc.LoadXml(Stage(play, "LadderXml/cannon"));
            Assert.Equal("4", doc.SelectSingleNode("/FlipFlip/Tiles/Trap/Cannon/LinkPos/PosX").InnerText);
            Assert.Equal("-10", doc.SelectSingleNode("/FlipFlip/Tiles/Trap/Cannon/LinkPos/PosZ").InnerText);
            Assert.Equal("4", doc.SelectSingleNode("/FlipFlip/Tiles/Tile/Teleport/LinkPos/PosX").InnerText);
            Assert.Equal("9", doc.SelectSingleNode("/FlipFlip/Tiles/Tile/Teleport/LinkPos/PosZ").InnerText);
            Assert.Equal("2.5", doc.SelectSingleNode("/FlipFlip/Tiles/Trap/Cannon/BulletSpeed").InnerText);
        }
    }
}
