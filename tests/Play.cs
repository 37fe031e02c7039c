using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// Plays the game as run/ does, from a scene and typed commands, with the save in a folder of
    /// the test's own; keeps what the game printed.
    /// </summary>
    public sealed class Play
    {
        public readonly List<string> Lines = new List<string>();
        public readonly string SaveFolder;

        static readonly string ShippedData = Application.dataPath;
        public readonly string DataFolder;

        public Play(string scene = "2_WorldMap", string saveFolder = null, string dataFolder = null)
        {
            SaveFolder = saveFolder ?? Path.Combine(Path.GetTempPath(), "easy-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(SaveFolder);
            Application.persistentDataPath = SaveFolder;
            DataFolder = dataFolder ?? ShippedData;
            Application.dataPath = DataFolder;
            ResetStatics();
            Host.Print = Lines.Add;
            Host.Start(scene);
        }

        /// <summary>Starts the game again on the same save, as a player reopening it.</summary>
        public Play Restart(string scene = "2_WorldMap") { return new Play(scene, SaveFolder, DataFolder); }

        /// <summary>Starts on a copy of the data, for the editors to write into.</summary>
        public static Play OnDataCopy(string scene)
        {
            string folder = Path.Combine(Path.GetTempPath(), "easy-data-" + Guid.NewGuid().ToString("N"));
            foreach (string file in Directory.GetFiles(Path.Combine(ShippedData, "Resources"), "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(folder, Path.GetRelativePath(ShippedData, file));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(file, to);
            }
            return new Play(scene, null, folder);
        }

        /// <summary>Runs command lines; returns what they printed.</summary>
        public string Do(params string[] commands)
        {
            int from = Lines.Count;
            foreach (string c in commands)
                foreach (string line in c.Split('\n')) Host.Command(line);
            return string.Join("\n", Lines.Skip(from));
        }

        public string Show() { return Do("show"); }

        /// <summary>From the world map: chapter, stage tile (from 0), start; then the notice closed and Ready, Go.</summary>
        public string Stage(int chapter, int tile, params string[] before)
        {
            return Do("click Chapter_" + chapter + " SetPuzzle", "click ChapterPuzz_" + tile + " SetChoice", "click WorldMapController PuzzleChake")
                + Do(before)
                + Do("click WorldMapController SetGameStart", "wait 2", "click PopUpOnOff OffNoticePopup", "wait 3.2");
        }

        /// <summary>A clear of chapter 0's boss (3 stars), as the result popup's Home hands it to the world map, before the map loads.</summary>
        public static void BossCleared()
        {
            StaticChapterInfor.ChapterIndex = 0;
            StaticChapterInfor.PuzzleNum = 15;
            StaticChapterInfor.StageStar = 3;
            StaticChapterInfor.Clear = true;
            StaticChapterInfor.WMView = "PuzzlePopUp";
        }

        public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
        public static string Label(string name) { return GameObject.Find(name).GetComponent<UILabel>().text; }
        public static bool Active(string name) { return GameObject.Find(name) != null; }

        public string SavePath { get { return Path.Combine(SaveFolder, "User.xml"); } }

        /// <summary>A saved user with these values (elements of User.xml), opened again.</summary>
        public static Play WithSave(params (string element, string value)[] values)
        {
            var play = new Play();
            play.Do("click WorldMapController OnApplicationPause true");
            foreach (var v in values) play.EditSave(v.element, _ => v.value);
            return play.Restart();
        }

        /// <summary>Changes one value of the user's save, through the save's own encryption.</summary>
        public void EditSave(string element, Func<string, string> change)
        {
            var doc = new XmlDocument();
            doc.Load(SavePath);
            XmlNode node = doc.SelectSingleNode("/User/" + element);
            node.InnerText = easy.Crypto.Encrypt(change(easy.Crypto.Decrypt(node.InnerText)));
            doc.Save(SavePath);
        }

        /// <summary>The game's static state lives for the process; a new start begins from its defaults.</summary>
        static void ResetStatics()
        {
            foreach (Type t in new[] { typeof(StaticChapterInfor), typeof(StaticGameInfor), typeof(StaticUIInfor) })
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static))
                {
                    Type ft = f.FieldType;
                    f.SetValue(null, ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && t == typeof(StaticGameInfor)
                        ? Activator.CreateInstance(ft) : ft.IsValueType ? Activator.CreateInstance(ft) : null);
                }
            StaticChapterInfor.ChapterIndex = -1;
            StaticChapterInfor.PuzzleNum = -1;
            TapjoyUnity.Tapjoy.ResetForTests();
            UnityEngine.Advertisements.Advertisement.NextResult = UnityEngine.Advertisements.ShowResult.Finished;
        }
    }
}
