// The host's part: loads a scene, runs its frames and plays the player's taps and keys from typed
// commands (README, "The start").
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Everything the host writes, engine log lines included, goes through this delegate. Replace
    /// it to capture the output.
    /// </summary>
    public static Action<string> Print = Console.WriteLine;

    /// <summary>Starts the engine on a scene; the frames run only as commands ask.</summary>
    public static void Start(string scene)
    {
        // Invariant culture on this thread and on new ones, so numbers format and parse the same
        // on every machine.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
        Type game = typeof(PopUpOnOff); // loads the game's scripts, which AddComponent("Name") finds by name
        // A lambda rather than Print itself, so a later change to Print still receives Debug
        // lines.
        Debug.Sink = line => Print(line);
        Engine.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public static bool Command(string line)
    {
        line = line.Trim();
        // Blank lines and lines starting with # are skipped silently, while the result still tells
        // whether the game has quit.
        if (line.Length == 0 || line.StartsWith("#")) return !Engine.QuitRequested;
        Print("> " + line);
        // Splits into at most three words, the last keeping its spaces. For example, "click Btn
        // Buy 3" gives Btn and "Buy 3". rest is the whole line after the verb.
        string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        string verb = words[0], rest = line.Substring(verb.Length).Trim();
        switch (verb)
        {
            case "scene":
                Application.LoadLevel(rest);
                Engine.Step();
                break;
            case "wait":
                // wait 1.5 hands 1.5 to Engine.Run; the text is parsed with the invariant culture.
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "key":
                // The name must match a KeyCode member exactly, or Enum.Parse throws and Main
                // prints the error.
                var key = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]);
                Input.SetKey(key, true);
                // Held for at least one fixed step even when the time given is 0. The key is then
                // released and one more frame runs, so the release is seen.
                Engine.Run(Math.Max(Time.fixedStep, float.Parse(words[2], CultureInfo.InvariantCulture)));
                Input.SetKey(key, false);
                Engine.Step();
                break;
            case "press":
            case "release":
                // OnPress gets true for press and false for release.
                Send(Find(rest), "OnPress", verb == "press");
                Engine.Step();
                break;
            case "click":
                Click(words);
                Engine.Step();
                break;
            case "input":
                GameObject target = Find(words[1]);
                string text = words.Length > 2 ? words[2] : "";
                // A scroll bar takes the text as a number. Otherwise the object needs a UIInput,
                // whose value becomes the text, or empty when none is given.
                UIScrollBar bar = target.GetComponent<UIScrollBar>();
                if (bar != null) bar.value = float.Parse(text, CultureInfo.InvariantCulture); // a slider dragged to the value
                else target.GetComponent<UIInput>().value = text;
                Engine.Step();
                break;
            case "gui":
                // The rest of the line is passed whole, so a label may contain spaces.
                GUI.Press(rest);
                Engine.Step();
                Engine.Step(); // the window drawn again after the press
                break;
            case "field":
                // The first word must be an integer; the text defaults to empty.
                GUI.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : "");
                Engine.Step();
                break;
            case "show":
                Show();
                break;
            default:
                // An unknown verb only prints a message, and reading goes on.
                Print("unknown command: " + verb);
                break;
        }
        return !Engine.QuitRequested;
    }

    static GameObject Find(string name)
    {
        // GameObject.Find sees only active objects, so the button of a hidden popup gives this
        // error.
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object named " + name);
        return go;
    }

    static void Click(string[] words)
    {
        GameObject go = Find(words[1]);
        // With a name alone, sends OnClick with no argument. Otherwise the third word names the
        // method, and the rest goes as one string: "click Btn Buy 3" sends Buy with the string
        // "3".
        if (words.Length == 2) { Send(go, "OnClick", null); return; }
        string[] call = words[2].Split(new[] { ' ' }, 2);
        Send(go, call[0], call.Length > 1 ? call[1] : null);
    }

    /// <summary>As the scene's button would: the method by name on every script of the object.</summary>
    static void Send(GameObject go, string method, object arg)
    {
        // A null argument selects the overload without a parameter, which reaches methods that
        // take none.
        if (arg == null) go.SendMessage(method);
        else go.SendMessage(method, arg);
    }

    static string Where(GameObject go)
    {
        Vector3 p = go.transform.position;
        // Prints x and z with at most one decimal, such as (2, 3.5); y is not shown.
        return go.name + " (" + p.x.ToString("0.#") + ", " + p.z.ToString("0.#") + ")";
    }

    static void Show()
    {
        if (GUI.Drawn.Count > 0) Print("  window: " + string.Join(" ", GUI.Drawn));
        // Lists labels with non-empty text, with newlines shown as " | " so each stays on one
        // line.
        foreach (var label in UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.text != ""))
            Print("  " + label.name + ": " + label.text.Replace("\n", " | "));
        PopUpOnOff ui = StaticUIInfor.UI;
        if (ui)
        {
            // Uses reflection over PopUpOnOff's public GameObject fields whose names contain Pop,
            // and lists the set ones that are active in the hierarchy.
            var open = typeof(PopUpOnOff).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name.Contains("Pop"))
                .Select(f => (GameObject)f.GetValue(ui)).Where(g => g != null && g.activeInHierarchy).Select(g => g.name);
            Print("  popups: " + string.Join(", ", open));
        }
        GameController gc = StaticGameInfor.GC;
        if (gc)
        {
            Print("  game: " + gc.GS + ", time " + gc.GetGameTime().ToString("0.0") + ", flipped " + gc.GetTileCount() + ", presses " + gc.GetButtonCount());
            Print("  player: " + Where(StaticGameInfor.Player) + ", speed " + StaticGameInfor.PC.GetSpeed());
            // Groups the tiles by FS and prints each group as its count followed by its value.
            Print("  tiles: " + string.Join(", ", StaticGameInfor.FlipTileList.GroupBy(t => t.FS).Select(g => g.Count() + " " + g.Key)));
            // Lists active objects whose names end in (Clone), the suffix Unity gives instantiated
            // copies.
            var board = Engine.Objects.Where(o => o.name.EndsWith("(Clone)") && o.activeInHierarchy).Select(Where);
            Print("  on the board: " + string.Join(", ", board));
            BuffList buffs = UnityEngine.Object.FindObjectOfType<BuffList>();
            // A buff counts as shown when its sprite's right anchor has a nonzero absolute offset.
            if (buffs) Print("  buffs: " + string.Join(", ", buffs.BuffListArr.Where(b => b.rightAnchor.absolute != 0).Select(b => b.spriteName)));
        }
        // Uses AnimSprite index 1 when the clear popup is up, and 0 for the fail popup.
        if (ui && (ui.ClearPopup.activeSelf || ui.FailPopup.activeSelf)) Print("  result: " + ui.AnimSprite[ui.ClearPopup.activeSelf ? 1 : 0].spriteName);
        Service service = UnityEngine.Object.FindObjectOfType<Service>();
        if (service != null) Print("  consent: " + (service.ServiceObj.activeSelf ? "asked" : "kept") + (service.AlimPopUp.activeSelf ? ", notice shown" : ""));
        GameObject bgm = GameObject.Find("_BGMManager");
        AudioSource music = bgm == null ? null : bgm.GetComponent<AudioSource>();
        if (music != null && music.isPlaying) Print("  music: " + music.clip.name);
        // Lives and settings print only on 2_WorldMap, and only while WMC is set.
        if (Application.loadedLevelName == "2_WorldMap" && StaticUIInfor.WMC)
        {
            Print("  lives: " + StaticUIInfor.WMC.GetLifeCount() + "/" + StaticUIInfor.UC.GetLifeMax());
            Print("  settings: music " + BGMManager.Instance.GetVolume() + ", effects " + BGMManager.Instance.GetSound() + ", left hand " + StaticUIInfor.UC.GetLeftieflag()
                + "; ladder game offered today: " + StaticUIInfor.UC.GetLadderflag());
            if (GameObject.Find("ParentObj(Clone)") != null) Print("  ladder runner: " + Where(StaticUIInfor.CRM.gameObject));
        }
        // The same path UpDateUser writes; its last write time shows when the game last saved.
        string save = Path.Combine(Application.persistentDataPath, "User.xml");
        Print("  save: " + (File.Exists(save) ? save + " (" + File.GetLastWriteTime(save).ToString("HH:mm:ss") + ")" : "none"));
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        // Uses the scene named by the first argument, or 2_WorldMap when there is none.
        Host.Start(args.Length > 0 ? args[0] : "2_WorldMap");
        string line;
        // Reads commands until input ends or the game quits. A throwing command prints its message
        // and the next line still runs.
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Host.Command(line)) break;
            }
            catch (Exception e) { Host.Print("error: " + e.Message); }
        }
        return 0;
    }
}
