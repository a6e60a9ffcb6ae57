// Stand-in for the Unity engine, not the engine itself: the scene, its objects and the one call
// that runs a frame, with only the members that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>
		/// Only a GameObject is removed, and at once. Unity also destroys components and waits
		/// until after the frame's update, while a component passed here is ignored.
		/// </summary>
		public static void Destroy(Object o) {
			Engine.scene.Remove(o as GameObject);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		// Itself first, then its children, in the order they were made.
		public T[] GetComponentsInChildren<T>() where T : Component {
			return Engine.scene.Where(g => g.transform.isUnder(transform)).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.scene.Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) {
			Console.WriteLine(message);
		}

		public void StartCoroutine(IEnumerator routine) {
			Engine.resume(new Engine.Routine { owner = this, body = routine });
		}

		public void StopAllCoroutines() {
			Engine.routines.RemoveAll(r => r.owner == this);
		}

		// Messages are found by name, private ones included, from the most derived class up.
		internal void send(string message) {
			for(Type t = GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				if(m != null) {
					m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
					return;
				}
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		internal static float time;
	}

	public enum KeyCode { Escape, Return, KeypadEnter }

	// The host sets what happened since the last frame; it is cleared when the frame ends.
	public static class Input {
		public static Vector3 mousePosition;
		public static List<KeyCode> pressed = new List<KeyCode>();
		public static bool mouseDown, mouseUp;

		public static bool GetKeyDown(KeyCode key) {
			return pressed.Contains(key);
		}

		public static bool GetMouseButtonDown(int button) {
			// Buttons other than 0 are never down here, whereas Unity also reports 1 and 2.
			return button == 0 && mouseDown;
		}
	}

	public static class Application {
		public static Action[] levels;
		public static int loadedLevel;
		public static bool quit;
		internal static int next = -1;

		// The level is replaced when the frame ends.
		public static void LoadLevel(int index) {
			next = index;
		}

		// Levels are local, as in a standalone build.
		public static float GetStreamProgressForLevel(int index) {
			return 1f;
		}

		public static void Quit() {
			quit = true;
		}
	}

	// The host's side of the engine: it loads levels and runs frames.
	public static class Engine {
		public const float step = 0.1f;
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		static int frameCount;
		static GameObject hovered;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float until;
			public int frame;
		}

		// Sets the engine's state as a new run has it and loads level 0 of the given builders.
		public static void start(params Action[] levels) {
			Screen.width = 1024;
			Screen.height = 768;
			Screen.fullScreen = Screen.lockCursor = Application.quit = false;
			Screen.showCursor = true;
			Time.timeScale = AudioListener.volume = 1f;
			Input.mousePosition = Vector3.zero;
			clearInput();
			Application.levels = levels;
			load(0);
		}

		public static void load(int level) {
			scene.Clear();
			routines.Clear();
			hovered = null;
			Application.next = -1;
			Application.loadedLevel = level;
			Application.levels[level]();
		}

		static void clearInput() {
			Input.pressed.Clear();
			Input.mouseDown = Input.mouseUp = false;
		}

		internal static void resume(Routine r) {
			routines.Remove(r);
			if(!r.body.MoveNext()) return;
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = Time.time + (wait == null ? 0f : wait.seconds);
			r.frame = frameCount;
			routines.Add(r);
		}

		internal static IEnumerable<T> all<T>() where T : Component {
			return scene.SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static void send(IEnumerable<MonoBehaviour> to, string message) {
			foreach(MonoBehaviour b in to) b.send(message);
		}

		public static void frame() {
			frameCount++;
			// Each frame advances a fixed 0.1 s times the time scale, where Unity adds the real
			// frame time.
			Time.time += step * Time.timeScale;
			IEnumerable<MonoBehaviour> behaviours = all<MonoBehaviour>();
			List<MonoBehaviour> fresh = behaviours.Where(b => !b.started).ToList();
			fresh.ForEach(b => b.started = true);
			// Awake comes at the first frame that finds the behaviour, just before its Start.
			// Unity calls Awake when the object is created or loaded.
			send(fresh, "Awake");
			send(fresh, "Start");
			send(behaviours, "Update");
			foreach(Routine r in routines.Where(r => r.frame < frameCount && Time.time >= r.until).ToList()) resume(r);
			foreach(NavMeshAgent agent in all<NavMeshAgent>()) agent.move(step * Time.timeScale);
			send(behaviours, "LateUpdate");
			GUI.begin();
			send(behaviours, "OnGUI");
			GUI.end();
			RaycastHit hit;
			Camera cam = Camera.main;
			GameObject over = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out hit) ? hit.transform.gameObject : null;
			if(over != hovered) {
				if(hovered != null) send(hovered.components.OfType<MonoBehaviour>(), "OnMouseExit");
				if(over != null) send(over.components.OfType<MonoBehaviour>(), "OnMouseEnter");
				hovered = over;
			}
			if(Input.mouseUp && over != null) send(over.components.OfType<MonoBehaviour>(), "OnMouseUp");
			clearInput();
			if(Application.next >= 0) load(Application.next);
		}
	}
}
