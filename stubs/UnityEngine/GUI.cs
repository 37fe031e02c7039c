// Stand-in for the engine (UnityEngine): IMGUI. Nothing is drawn; what OnGUI draws each frame is
// kept, and the host presses a button by its caption or types into the N-th text field.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static string pressed;
        static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int fieldIndex;
        /// <summary>What the last frame drew: labels, fields and button captions.</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();
        static List<string> drawing = new List<string>();

        /// <summary>The next frame's button with this caption reports a press.</summary>
        public static void Press(string caption) { pressed = caption; }
        /// <summary>The next frame's N-th text field (from 0) returns this text.</summary>
        public static void Type(int n, string text) { typed[n] = text; }

        internal static void BeginFrame() { fieldIndex = 0; drawing = new List<string>(); }
        internal static void EndFrame()
        {
            Drawn = drawing;
            typed.Clear();
            pressed = null;
        }

        public static Rect Window(int id, Rect rect, WindowFunction func, string title)
        {
            drawing.Add("[" + title + "]");
            func(id);
            return rect;
        }
        public static void Label(Rect r, string text) { drawing.Add(text); }
        public static string TextField(Rect r, string text)
        {
            int n = fieldIndex++;
            if (typed.TryGetValue(n, out string t)) text = t;
            drawing.Add("field " + n + ": " + text);
            return text;
        }
        public static bool Button(Rect r, string caption)
        {
            drawing.Add("(" + caption + ")");
            if (caption != pressed) return false;
            pressed = null;
            return true;
        }
    }
}
