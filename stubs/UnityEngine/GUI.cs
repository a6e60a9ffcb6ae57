// Stand-in for the Unity engine, not the engine itself: a GUI that draws nothing but writes each
// control as a line of text, the screen, the audio listener and the saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color white { get { return new Color { r = 1f, g = 1f, b = 1f, a = 1f }; } }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
	}

	public class GUIStyle {
		public string name;

		public static implicit operator GUIStyle(string name) {
			return new GUIStyle { name = name };
		}
	}

	public class GUISkin : Object {
		public GUIStyle GetStyle(string styleName) {
			return styleName;
		}
	}

	public class GUILayoutOption {
	}

	// Each control adds a line to the frame's screen. A button or toggle answers a click that the
	// host queued for its text, a slider takes the value that the host set for its place in the
	// frame's order of sliders; what no control took is dropped when the frame ends.
	public static class GUI {
		public delegate void WindowFunction(int id);
		public static Color color;
		public static List<string> screen = new List<string>();
		public static List<string> clicks = new List<string>();
		public static Dictionary<int, float> slides = new Dictionary<int, float>();
		static GUISkin current = new GUISkin { name = "default" };
		static int sliders;

		public static GUISkin skin {
			get { return current; }
			set { current = value; screen.Add("skin " + value.name); }
		}

		public static void Label(Rect position, Texture image) {
			screen.Add(image.name + " at " + position.x + "," + position.y);
		}

		public static bool Button(Rect position, string text) {
			screen.Add("[" + text + "]");
			return clicks.Remove(text);
		}

		public static Rect ModalWindow(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			func(id);
			return clientRect;
		}

		internal static bool toggle(bool value, string text) {
			value ^= clicks.Remove(text);
			screen.Add((value ? "(x) " : "( ) ") + text);
			return value;
		}

		internal static float slider(float value, float left, float right) {
			float set;
			if(slides.TryGetValue(sliders, out set)) value = Math.Clamp(set, left, right);
			screen.Add("slider " + sliders++ + " = " + value.ToString(CultureInfo.InvariantCulture));
			return value;
		}

		internal static void begin() {
			screen.Clear();
			sliders = 0;
		}

		internal static void end() {
			clicks.Clear();
			slides.Clear();
		}
	}

	// Layout is not worked out: the groups and spaces do nothing.
	public static class GUILayout {
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static GUILayoutOption ExpandWidth(bool expand) { return null; }

		public static void Label(string text) {
			GUI.screen.Add(text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) {
			Label(text);
		}

		public static bool Button(string text) {
			return GUI.Button(new Rect(), text);
		}

		public static bool Button(Texture image, GUIStyle style) {
			return GUI.Button(new Rect(), image.name);
		}

		public static bool Toggle(bool value, string text) {
			return GUI.toggle(value, text);
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue) {
			return GUI.slider(value, leftValue, rightValue);
		}
	}

	public static class Screen {
		public static int width, height;
		public static bool fullScreen, showCursor, lockCursor;
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	// Kept in a small file of key=value lines, so that they outlive the run. Setting path drops
	// what was read, and the file is read again when next asked.
	public static class PlayerPrefs {
		static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PlayerPrefs.txt");
		static Dictionary<string, string> prefs;

		public static string path {
			get { return file; }
			set { file = value; prefs = null; }
		}

		static Dictionary<string, string> all() {
			if(prefs == null) {
				prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
			}
			return prefs;
		}

		static float get(string key, float defaultValue) {
			string value;
			return all().TryGetValue(key, out value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
		}

		public static int GetInt(string key, int defaultValue) { return (int)get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return get(key, defaultValue); }
		public static void SetInt(string key, int value) { all()[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { all()[key] = value.ToString(CultureInfo.InvariantCulture); }

		public static void Save() {
			File.WriteAllLines(file, all().Select(p => p.Key + "=" + p.Value));
		}
	}
}
