// Stand-in for Unity: the immediate-mode GUI. Nothing is drawn; controls answer the pointer and
// keyboard as Unity's do, and each frame's controls are recorded for the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public string name = string.Empty;
        /// <summary>
        /// A string becomes a new style carrying only that name, unlike Unity, which looks the name
        /// up in the current GUI.skin.
        /// </summary>
        public static implicit operator GUIStyle(string styleName) => new GUIStyle { name = styleName };
    }

    public class GUIContent
    {
        public string text = string.Empty, tooltip = string.Empty;
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text ?? string.Empty; }
        public GUIContent(string text, string tooltip) : this(text) { this.tooltip = tooltip ?? string.Empty; }
        public GUIContent(Texture image) { this.image = image; }
    }

    /// <summary>One control drawn in a frame: its visible part in screen coordinates (y from the
    /// top), its text (a slider's value), style and GUI.color. Not part of Unity's API.</summary>
    public struct GUIControl
    {
        public string kind, text, style;
        public Rect rect;
        public Color color;
        public override string ToString() => $"{kind} '{text}' [{style}] {rect}";
    }

    public static class GUIUtility
    {
        /// <summary>Rotates what is drawn; drawing nothing, it changes nothing here.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) { }
    }

    public static class GUI
    {
        static State S => World.Current.gui;

        public static GUISkin skin { get => S.skin; set => S.skin = value; }
        public static Color color { get => S.color; set => S.color = value; }
        public static string tooltip { get => S.tooltip; set => S.tooltip = value ?? string.Empty; }

        public static bool Button(Rect position, string text) => S.Button(position, new GUIContent(text), null, false);
        public static bool Button(Rect position, string text, GUIStyle style) => S.Button(position, new GUIContent(text), style, false);
        public static bool Button(Rect position, Texture image, GUIStyle style) => S.Button(position, new GUIContent(image), style, false);
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => S.Button(position, content, style, false);
        public static bool RepeatButton(Rect position, string text, GUIStyle style) => S.Button(position, new GUIContent(text), style, true);

        public static void Box(Rect position, string text, GUIStyle style) => S.Passive("Box", position, new GUIContent(text), style);
        public static void Box(Rect position, Texture image, GUIStyle style) => S.Passive("Box", position, new GUIContent(image), style);
        public static void Box(Rect position, GUIContent content, GUIStyle style) => S.Passive("Box", position, content, style);
        public static void Label(Rect position, string text, GUIStyle style) => S.Passive("Label", position, new GUIContent(text), style);

        public static string TextField(Rect position, string text, GUIStyle style) => S.Text("TextField", position, text, -1, style);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => S.Text("TextField", position, text, maxLength, style);
        public static string TextArea(Rect position, string text, GUIStyle style) => S.Text("TextArea", position, text, -1, style);

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) =>
            S.Slider(position, value, leftValue, rightValue);

        public static void BeginGroup(Rect position) => S.BeginArea(position, Vector2.zero, null);
        public static void BeginGroup(Rect position, string text, GUIStyle style) => S.BeginArea(position, Vector2.zero, style);
        public static void EndGroup() => S.EndArea();

        /// <summary>The mouse wheel over the view scrolls it, 100 pixels per unit of the axis.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            scrollPosition = S.Scroll(position, scrollPosition, viewRect);
            S.BeginArea(position, scrollPosition, null);
            return scrollPosition;
        }
        public static void EndScrollView() => S.EndArea();

        internal sealed class State
        {
            internal GUISkin skin;
            internal Color color = Color.white;
            internal string tooltip = string.Empty;
            World world;
            List<GUIControl> records = new List<GUIControl>();
            internal List<GUIControl> drawn = new List<GUIControl>();
            readonly Stack<(Vector2 offset, Rect clip)> areas = new Stack<(Vector2, Rect)>();
            Vector2 offset;
            Rect clip;
            bool clickUsed, focusTaken;
            string focus, owner;
            int counter;

            internal void Reset() { focus = null; drawn = new List<GUIControl>(); }

            internal void BeginFrame(World w)
            {
                world = w;
                records = new List<GUIControl>();
                clickUsed = focusTaken = false;
            }

            internal void BeginCall(MonoBehaviour b)
            {
                owner = b.instanceId.ToString();
                counter = 0;
                tooltip = string.Empty;
                areas.Clear();
                offset = Vector2.zero;
                clip = new Rect(0, 0, world.screenWidth, world.screenHeight);
            }

            internal void EndFrame(World w)
            {
                if (w.Input.down[0] && !focusTaken) focus = null;
                drawn = records;
            }

            Vector2 Pointer => new Vector2(world.Input.mouse.x, world.screenHeight - world.Input.mouse.y);

            Rect ToScreen(Rect r) => new Rect(r.x + offset.x, r.y + offset.y, r.width, r.height);

            bool Inside(Rect screen) => screen.Contains(Pointer) && clip.Contains(Pointer);

            Rect Place(string kind, Rect position, GUIContent content, GUIStyle style, out bool inside)
            {
                Rect r = ToScreen(position);
                inside = Inside(r);
                float x0 = Mathf.Max(clip.xMin, r.xMin), y0 = Mathf.Max(clip.yMin, r.yMin);
                var visible = new Rect(x0, y0, Mathf.Max(0, Mathf.Min(clip.xMax, r.xMax) - x0), Mathf.Max(0, Mathf.Min(clip.yMax, r.yMax) - y0));
                records.Add(new GUIControl { kind = kind, rect = visible, text = content?.text ?? string.Empty, style = style?.name ?? string.Empty, color = color });
                if (inside && !string.IsNullOrEmpty(content?.tooltip)) tooltip = content.tooltip;
                return r;
            }

            internal void Passive(string kind, Rect position, GUIContent content, GUIStyle style) =>
                Place(kind, position, content, style, out _);

            internal bool Button(Rect position, GUIContent content, GUIStyle style, bool repeat)
            {
                Place(repeat ? "RepeatButton" : "Button", position, content, style, out bool inside);
                if (!inside) return false;
                if (repeat) return world.Input.held[0];
                // The button fires on the frame the mouse button goes down inside it, with at most
                // one such click per frame through clickUsed, unlike Unity's, which reports the
                // click on release.
                if (!world.Input.down[0] || clickUsed) return false;
                clickUsed = true;
                return true;
            }

            /// <summary>A click gives the field keyboard focus; the focused field takes the typed
            /// characters (Backspace deletes), up to its maximum length.</summary>
            internal string Text(string kind, Rect position, string text, int maxLength, GUIStyle style)
            {
                string id = owner + ":" + counter++;
                text = text ?? string.Empty;
                if (Inside(ToScreen(position)) && world.Input.down[0] && !clickUsed)
                {
                    clickUsed = focusTaken = true;
                    focus = id;
                }
                if (focus == id)
                {
                    if (world.Input.keysDown.Contains(KeyCode.Backspace) && text.Length > 0) text = text.Substring(0, text.Length - 1);
                    // Typed characters are only appended at the end, as there is no caret to move
                    // as in Unity's fields.
                    foreach (char ch in world.Input.typed)
                        if (maxLength < 0 || text.Length < maxLength) text += ch;
                    world.Input.typed = string.Empty;
                }
                Place(kind, position, new GUIContent(text), style, out _);
                return text;
            }

            /// <summary>While the button is held inside, the value follows the pointer's x.</summary>
            internal float Slider(Rect position, float value, float left, float right)
            {
                Rect r = ToScreen(position);
                Place("Slider", position, new GUIContent(value.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture)), null, out bool inside);
                // The value follows the pointer only while the pointer is inside the slider,
                // unlike Unity, which keeps dragging once the press started on the slider.
                if (!inside || !world.Input.held[0]) return value;
                return left + (right - left) * Mathf.Clamp01((Pointer.x - r.x) / r.width);
            }

            internal Vector2 Scroll(Rect position, Vector2 scroll, Rect view)
            {
                float wheel = Input.GetAxis("Mouse ScrollWheel");
                if (wheel == 0 || !Inside(ToScreen(position))) return scroll;
                scroll.y = Mathf.Clamp(scroll.y - wheel * 100, 0, Mathf.Max(0, view.height - position.height));
                return scroll;
            }

            internal void BeginArea(Rect position, Vector2 scroll, GUIStyle style)
            {
                Rect r = Place("Group", position, null, style, out _);
                areas.Push((offset, clip));
                offset = new Vector2(r.x - scroll.x, r.y - scroll.y);
                float x0 = Mathf.Max(clip.xMin, r.xMin), y0 = Mathf.Max(clip.yMin, r.yMin);
                float x1 = Mathf.Min(clip.xMax, r.xMax), y1 = Mathf.Min(clip.yMax, r.yMax);
                clip = new Rect(x0, y0, Mathf.Max(0, x1 - x0), Mathf.Max(0, y1 - y0));
            }

            internal void EndArea()
            {
                if (areas.Count > 0) (offset, clip) = areas.Pop();
            }
        }
    }
}
