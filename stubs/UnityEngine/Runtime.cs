// Stand-in for Unity: input, time, screen, application, random numbers, console, resources and
// the cursor, each read from the world of the calling thread.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The input state that the host sets before each frame (not part of Unity's API).
    /// Edges (button or key went down or up, axes, typed text) last one frame.</summary>
    public sealed class InputState
    {
        internal Vector3 mouse;
        internal readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        internal readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        readonly HashSet<KeyCode> tapped = new HashSet<KeyCode>();
        internal readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal string typed = string.Empty;

        public void MoveMouse(float x, float y) => mouse = new Vector3(x, y, 0);
        public void Press(int button) { if (!held[button]) down[button] = true; held[button] = true; }
        public void Release(int button) { if (held[button]) up[button] = true; held[button] = false; }
        /// <summary>Down for this frame only.</summary>
        public void TapKey(KeyCode key) { HoldKey(key); tapped.Add(key); }
        public void HoldKey(KeyCode key) { if (keysHeld.Add(key)) keysDown.Add(key); }
        public void ReleaseKey(KeyCode key) => keysHeld.Remove(key);
        public void SetAxis(string name, float value) => axes[name] = value;
        public void Type(string text) => typed += text;

        internal void EndFrame()
        {
            Array.Clear(down, 0, 3);
            Array.Clear(up, 0, 3);
            keysDown.Clear();
            foreach (KeyCode k in tapped) keysHeld.Remove(k);
            tapped.Clear();
            axes.Clear();
            typed = string.Empty;
        }
    }

    public static class Input
    {
        static InputState S => World.Current.Input;
        public static Vector3 mousePosition => S.mouse;
        public static bool GetMouseButton(int button) => S.held[button];
        public static bool GetMouseButtonDown(int button) => S.down[button];
        public static bool GetMouseButtonUp(int button) => S.up[button];
        public static bool GetKey(KeyCode key) => S.keysHeld.Contains(key);
        public static bool GetKeyDown(KeyCode key) => S.keysDown.Contains(key);
        public static float GetAxis(string axisName) => S.axes.TryGetValue(axisName, out float v) ? v : 0;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt
    }

    public static class Time
    {
        public static float deltaTime => World.FrameTime * World.Current.timeScale;
        public static float time => World.Current.time;
        public static float timeScale { get => World.Current.timeScale; set => World.Current.timeScale = Math.Max(0, value); }
    }

    public static class Screen
    {
        public static int width => World.Current.screenWidth;
        public static int height => World.Current.screenHeight;
        public static bool fullScreen { get => World.Current.fullScreen; set => World.Current.fullScreen = value; }
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            World w = World.Current;
            w.screenWidth = width; w.screenHeight = height; w.fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static int loadedLevel => World.Current.LoadedLevel;
        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadLevel(int index) => World.Current.RequestLevel(index);
        public static void Quit() => World.Current.QuitRequested = true;
    }

    /// <summary>Marsaglia's xorshift128, one stream per world.</summary>
    public static class Random
    {
        internal static void Seed(World w, int seed)
        {
            w.rx = (uint)seed;
            w.ry = 1812433253u * w.rx + 1;
            w.rz = 1812433253u * w.ry + 1;
            w.rw = 1812433253u * w.rz + 1;
        }

        static uint Next()
        {
            World w = World.Current;
            uint t = w.rx ^ (w.rx << 11);
            w.rx = w.ry; w.ry = w.rz; w.rz = w.rw;
            w.rw = w.rw ^ (w.rw >> 19) ^ (t ^ (t >> 8));
            return w.rw;
        }

        public static int seed { set => Seed(World.Current, value); }
        public static float value => (Next() & 0x7FFFFF) / (float)0x7FFFFF;

        /// <summary>The top is excluded; an empty range gives min.</summary>
        public static int Range(int min, int max) => max <= min ? min : min + (int)(Next() % (uint)(max - min));
        public static float Range(float min, float max) => min + (max - min) * value;
    }

    public static class Debug
    {
        public static void Log(object message) => World.Current.Log(message?.ToString() ?? "Null");
    }

    /// <summary>Editor-only drawing: nothing is drawn in a player.</summary>
    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode mode) => World.Current.cursorTexture = texture;
    }

    public static class Resources
    {
        public static Object Load(string path) => World.Current.LoadResource(path);
    }
}
