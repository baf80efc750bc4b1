// Stand-in for Unity's engine (UnityEngine), which cannot run here: immediate-mode GUI. Nothing
// is drawn; Button and Toolbar answer the frame's click inside their rect, offset by the open
// groups and scroll views, and the first control that takes the click uses it up.
using System.Collections.Generic;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text = "";
        public GUIContent(string text) { this.text = text ?? ""; }
    }

    public class GUIStyle
    {
        /// <summary>Fixed glyph size for measuring text.</summary>
        public const float CharWidth = 8, LineHeight = 16;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState();
        /// <summary>
        /// Unity measures with the style's font and padding. This stub ignores them and gives the
        /// longest line's characters times 8 by the line count times 16, so "ab\ncde" measures 24
        /// by 32.
        /// </summary>
        public Vector2 CalcSize(GUIContent content)
        {
            string[] lines = content.text.Split('\n');
            int longest = 0;
            foreach (string l in lines) if (l.Length > longest) longest = l.Length;
            return new Vector2(longest * CharWidth, lines.Length * LineHeight);
        }
    }

    public class GUIStyleState
    {
        public Texture2D background;
    }

    public class GUISkin : Object
    {
        public GUIStyle verticalScrollbar = new GUIStyle { fixedWidth = 15 };
    }

    public class GUILayoutOption { }

    public static class GUI
    {
        static GUISkin current, standard = new GUISkin();
        public static GUISkin skin { get => current ?? standard; set => current = value; }
        public static bool changed;
        static Vector2? click;
        static bool used;
        static Stack<(Vector2 origin, Rect clip)> areas = new Stack<(Vector2, Rect)>();

        internal static void BeginFrame(Vector2? frameClick) { click = frameClick; used = false; }
        internal static void ResetAreas() { areas.Clear(); areas.Push((Vector2.zero, new Rect(0, 0, Screen.width, Screen.height))); }
        static (Vector2 origin, Rect clip) Top => areas.Count > 0 ? areas.Peek() : (Vector2.zero, new Rect(0, 0, Screen.width, Screen.height));
        static Rect Absolute(Rect r) => new Rect(r.x + Top.origin.x, r.y + Top.origin.y, r.width, r.height);
        static Rect Intersect(Rect a, Rect b)
        {
            float x = Mathf.Max(a.x, b.x), y = Mathf.Max(a.y, b.y);
            return new Rect(x, y, Mathf.Max(0, Mathf.Min(a.xMax, b.xMax) - x), Mathf.Max(0, Mathf.Min(a.yMax, b.yMax) - y));
        }
        internal static void PushArea(Rect r, Vector2 scroll)
        {
            Rect abs = Absolute(r);
            areas.Push((new Vector2(abs.x, abs.y) - scroll, Intersect(Top.clip, abs)));
        }
        internal static void PopArea() { if (areas.Count > 1) areas.Pop(); }

        static bool Hit(Rect r, out Vector2 point)
        {
            point = click ?? Vector2.zero;
            if (click == null || used || !Top.clip.Contains(point) || !Absolute(r).Contains(point)) return false;
            used = true;
            return true;
        }

        public static bool Button(Rect position, string text) => Hit(position, out _);
        public static bool Button(Rect position, Texture image) => Hit(position, out _);
        public static bool Button(Rect position, string text, GUIStyle style) => Hit(position, out _);
        public static bool Button(Rect position, Texture image, GUIStyle style) => Hit(position, out _);

        public static int Toolbar(Rect position, int selected, Texture[] images) => Toolbar(position, selected, images.Length);
        static int Toolbar(Rect position, int selected, int count)
        {
            if (count == 0 || !Hit(position, out Vector2 p)) return selected;
            int cell = Mathf.Min(count - 1, (int)((p.x - Absolute(position).x) / (position.width / count)));
            if (cell != selected) changed = true;
            return cell;
        }

        public static void BeginGroup(Rect position) => PushArea(position, Vector2.zero);
        public static void EndGroup() => PopArea();
        /// <summary>The scroll position is kept inside the content; a click on the vertical scroll
        /// bar's track pages the view up or down.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            float bar = skin.verticalScrollbar.fixedWidth, most = viewRect.height - position.height;
            scrollPosition.y = Mathf.Max(0, Mathf.Min(most, scrollPosition.y));
            if (most > 0 && Hit(new Rect(position.x + position.width - bar, position.y, bar, position.height), out Vector2 p))
            {
                float top = Absolute(position).y + scrollPosition.y / viewRect.height * position.height;
                float page = p.y < top ? -position.height : p.y >= top + position.height * position.height / viewRect.height ? position.height : 0;
                scrollPosition.y = Mathf.Max(0, Mathf.Min(most, scrollPosition.y + page));
            }
            PushArea(position, scrollPosition);
            return scrollPosition;
        }
        public static void EndScrollView() => PopArea();
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) => GUI.PushArea(screenRect, Vector2.zero);
        public static void EndArea() => GUI.PopArea();
        /// <summary>
        /// Unity's layout scroll view lets the user scroll and returns the moved position. Here the
        /// position comes back unchanged and nothing is laid out.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        /// <summary>
        /// Draws nothing, where Unity shows a text label in the layout.
        /// </summary>
        public static void Label(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// The width is dropped: the returned option carries no value, unlike Unity's, which fixes
        /// the element's width.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption();
    }
}
