// The host's part: builds each scene's objects in code, as the scene files would hold them, and
// fills the fields that the scripts read (README, "The start").
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
    // The project scripts of the scene being built, for fields that point at the scene's instance.
    static readonly Dictionary<Type, Component> scripts = new Dictionary<Type, Component>();

    /// <summary>The names `scene` takes, besides the game's own 2_WorldMap, 3_LoadGame and 4_Tutorial.</summary>
    public static readonly string[] Editors = { "SetChapter", "SetCharacter", "SetAchiMission", "SetDayWeekMission", "Coupon" };

    public static void Build(string name)
    {
        scripts.Clear();
        switch (name)
        {
            case "2_WorldMap": WorldMap(); break;
            case "3_LoadGame": Game(); break;
            case "4_Tutorial": Tutorial(); break;
            case "StageEditor": StageEditor(); break;
            case "LadderEditor": LadderEditor(); break;
            case "LoadAssetbundle":
                var loader = Make<LoadAssetbundle>("LoadAssetbundle");
                loader.aa = Make<UISprite>("aa");
                loader.bb = Make<tk2dSprite>("bb");
                break;
            default:
                if (!Editors.Contains(name)) throw new ArgumentException("no scene named " + name);
                Make(name, name); // an editor window: the one script that draws it
                break;
        }
    }

    // ---- helpers ----

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        if (typeof(T).Assembly != typeof(GameObject).Assembly && !scripts.ContainsKey(typeof(T))) scripts[typeof(T)] = c;
        return c;
    }

    public static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Add<T>(Obj(name, parent, active));
    }

    static Component Make(string type, string name)
    {
        var go = Obj(name);
        var c = go.AddComponent(type);
        scripts[c.GetType()] = c;
        return c;
    }

    /// <summary>
    /// Fills every public field of c that is still empty: an object field gets a blank object
    /// named after the field (inactive: popups and effects start hidden), an engine or library
    /// component a new object carrying it, a project script the scene's instance of it (once
    /// built), an array the size given.
    /// </summary>
    public static void Fill(Component c, Transform under = null, params (string field, int size)[] sizes)
    {
        Transform parent = under ?? c.transform;
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.DeclaringType.Assembly == typeof(GameObject).Assembly && !(c is MonoBehaviour && f.DeclaringType == c.GetType())) continue;
            object value = f.GetValue(c);
            Type t = f.FieldType;
            if (t.IsArray && IsObject(t.GetElementType()))
            {
                int size = sizes.Where(s => s.field == f.Name).Select(s => s.size).DefaultIfEmpty(-1).First();
                if (value != null && ((Array)value).Length > 0 && size < 0) continue;
                var arr = Array.CreateInstance(t.GetElementType(), Math.Max(size, 0));
                var old = value as Array;
                for (int i = 0; i < arr.Length; i++)
                    arr.SetValue(old != null && i < old.Length && old.GetValue(i) != null ? old.GetValue(i) : New(t.GetElementType(), f.Name + "_" + i, parent), i);
                f.SetValue(c, arr);
            }
            else if (IsObject(t) && (UnityEngine.Object)value == null)
                f.SetValue(c, New(t, f.Name, parent));
        }
    }

    static bool IsObject(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }

    static object New(Type t, string name, Transform parent)
    {
        if (t == typeof(GameObject)) return Obj(name, parent, false);
        if (t.Assembly != typeof(GameObject).Assembly)
            return scripts.TryGetValue(t, out Component existing) ? existing : null; // a project script is the scene's own
        if (t == typeof(Collider)) t = typeof(BoxCollider);
        var go = Obj(name, parent);
        var c = go.AddComponent(t);
        if (c is UISprite sprite) sprite.spriteName = name;
        return c;
    }

    /// <summary>
    /// LablePrint and PopUpOnOff with its popups (its children, hidden until opened), the settings
    /// tabs inside the settings popup, and the labels that sit in the dialogs.
    /// </summary>
    static (LablePrint, PopUpOnOff) Popups()
    {
        var lb = Make<LablePrint>("LablePrint");
        var ui = Make<PopUpOnOff>("PopUpOnOff");
        Fill(ui, ui.transform, ("StarTexture", 3), ("AnimSprite", 4), ("UITweenScale", 0));
        foreach (GameObject tab in new[] { ui.EnvironmentTap, ui.CreditTap, ui.CouponTap })
            tab.transform.SetParent(ui.EnvironmentPopUp.transform, false);
        ui.EnvironmentTap.SetActive(true);
        lb.NoticeLB = Label("NoticeLB", ui.NoticePopup.transform);
        lb.FailLB = Label("FailLB", ui.FailPopup.transform);
        lb.LeftieLB = Label("LeftieLB", ui.EnvironmentTap.transform);
        lb.OKLB = Label("OKLB", ui.OKPopup.transform);
        lb.YesNoLB = Label("YesNoLB", ui.YesNoPopup.transform);
        lb.ThreeLB = Label("ThreeLB", ui.ThreeButtonPopup.transform);
        lb.TipLB = Label("TipLB", ui.Loading.transform);
        return (lb, ui);
    }

    static UILabel Label(string name, Transform parent, string text = "")
    {
        var l = Make<UILabel>(name, parent);
        l.text = text;
        return l;
    }
}
