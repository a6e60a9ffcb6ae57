/*
 * Main starts level 0 of the two builders and runs one frame so the level's scripts get Awake and
 * Start. It then passes each input line to run until a script calls Application.Quit or input
 * ends. run turns a command into engine input state (keys, mouse, GUI clicks, slider values,
 * screen size) and then runs a frame, which consumes and clears that state. The builders create
 * objects through make, box, clickable and bot, each adding one more layer of components, and the
 * two skins and the hand texture are made once and shared by both levels.
 */
using System;
using System.Globalization;
using UnityEngine;

/*
 * Program
 * Plays the engine's part: builds the two levels from the scripts, as the levels' assets would,
 * and runs one frame after each command read from standard input.
 * */
public static class Program {
	public static void Main() {
		start();
		Engine.frame();
		string line;
		while(!Application.quit && (line = Console.ReadLine()) != null) {
			run(line);
		}
	}
	
	public static void start() {
		Engine.start(startMenu, level1);
	}
	
	public static void run(string line) {
		// Words are split on single spaces, so a command missing a word it needs throws
		// IndexOutOfRangeException, and Enum.Parse or float.Parse throw on a word they can't read.
		string[] word = line.Split(' ');
		switch(word[0]) {
			case "key": Input.pressed.Add(Enum.Parse<KeyCode>(word[1])); break;
			case "mouse": Input.mousePosition = new Vector3(number(word[1]), number(word[2]), 0f); break;
			case "down": Input.mouseDown = true; break;
			case "up": Input.mouseUp = true; break;
			// Substring(4) keeps the whole text after "gui ", so a label with spaces such as
			// "Audio Off" stays one click.
			case "gui": GUI.clicks.Add(line.Substring(4)); break;
			// The index is the slider's place, counted from 0, in the next frame's order of
			// sliders.
			case "slide": GUI.slides[(int)number(word[1])] = number(word[2]); break;
			// The loop runs round(seconds / step) - 1 frames and the frame at the end of run makes
			// the last one: "wait 0.2" gives 0.2 / 0.1 = 2, so one frame here and one after. Each
			// frame moves time on by step times the time scale, so while paused they move it not
			// at all.
			case "wait": for(int i = 1; i < Math.Round(number(word[1]) / Engine.step); i++) Engine.frame(); break;
			case "screen": Screen.width = (int)number(word[1]); Screen.height = (int)number(word[2]); break;
			// show prints the controls drawn by the previous frame, since the frame for this
			// command runs after it.
			case "show": show(); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		Engine.frame();
	}
	
	static float number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}
	
	static void show() {
		foreach(string control in GUI.screen) {
			Console.WriteLine("gui: " + control);
		}
		Console.WriteLine("cursor shown " + Screen.showCursor + ", locked " + Screen.lockCursor + "; time scale " + Time.timeScale + "; volume " + AudioListener.volume + "; level " + Application.loadedLevel);
		foreach(GameObject g in Engine.scene) {
			Animation anim = g.GetComponent<Animation>();
			TextMesh tm = g.GetComponent<TextMesh>();
			Console.WriteLine(g.name + " " + g.transform.position + (anim == null ? "" : " playing " + anim.playing) + (tm == null ? "" : " text " + tm.text));
		}
	}
	
	static GUISkin small = new GUISkin { name = "small" };
	static GUISkin large = new GUISkin { name = "large" };
	static Texture2D hand = new Texture2D { name = "hand", width = 25, height = 25 };
	
	static GameObject make(string name, float x, float y, float z, string tag = "Untagged") {
		GameObject g = new GameObject(name);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		return g;
	}
	
	static GameObject box(string name, float x, float y, float z) {
		GameObject g = make(name, x, y, z);
		g.AddComponent<BoxCollider>();
		return g;
	}
	
	static GameObject clickable(string name, float x, float y, float z) {
		GameObject g = box(name, x, y, z);
		g.AddComponent<clickable>().handCursor = hand;
		return g;
	}
	
	/// <summary>
	/// y 0.5 sets the bot's unit box on the ground, whose box runs from y -1 to 0.
	/// </summary>
	static GameObject bot(string name, float x, float z) {
		GameObject g = clickable(name, x, 0.5f, z);
		g.AddComponent<NavMeshAgent>();
		g.AddComponent<Animation>();
		return g;
	}
	
	static GameObject boss<T>(bool sceneLockScreen) where T : MonoBehaviour, new() {
		GameObject g = make("Boss", 0f, 0f, 0f, "Boss");
		g.AddComponent<T>();
		GUIforOptions options = g.AddComponent<GUIforOptions>();
		options.smallFontGUI = small;
		options.largeFontGUI = large;
		options.pause = new Texture { name = "pause", width = 32, height = 32 };
		options.sceneLockScreen = sceneLockScreen;
		return g;
	}
	
	static void startMenu() {
		// The camera sits 10 back along z and looks down +z, the default forward. On a 768-high
		// screen, "mouse 512 461" casts a ray that rises 77 / 384 ≈ 0.2 per unit and reaches the
		// Start box at y ≈ 1.9. "mouse 512 307" reaches the Options box the same way.
		GameObject cam = make("Camera", 0f, 0f, -10f, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<RestoreAudio>();
		boss<SceneStart>(false).AddComponent<testyield>();
		GameObject start = clickable("Start", 0f, 2f, 0f);
		start.AddComponent<HandlerClickStart>().tm = start.AddComponent<TextMesh>();
		start.GetComponent<TextMesh>().text = "Start";
		clickable("Options", 0f, -2f, 0f).AddComponent<HandlerClickOptions>();
	}
	
	static void level1() {
		GUIforStatus status = boss<SceneLevel1>(true).AddComponent<GUIforStatus>();
		status.smallFontGUI = small;
		status.largeFontGUI = large;
		GameObject player = make("Player", 0f, 0f, 0f);
		player.AddComponent<NavMeshAgent>();
		player.AddComponent<Animation>();
		player.AddComponent<mech_bot_navmesh>();
		// The rig looks down at the player from behind, and its camera and sensor ride on it.
		Transform rig = box("CameraRig", 0f, 10f, -10f).transform;
		Transform cam = make("Camera", 0f, 0f, 0f, "MainCamera").transform;
		Transform sensor = make("Sensor", 0f, 0f, 0f).transform;
		cam.parent = sensor.parent = rig;
		// The two directions are at right angles, which gives right = (1, 0, 0), and the view
		// tilts 45 degrees down toward +z.
		rig.forward = cam.forward = new Vector3(0f, -1f, 1f).normalized;
		rig.up = cam.up = new Vector3(0f, 1f, 1f).normalized;
		cam.gameObject.AddComponent<Camera>();
		camera follow = rig.gameObject.AddComponent<camera>();
		follow.playerT = player.transform;
		follow.cameraT = cam;
		sensor.gameObject.AddComponent<SensorCollision>().playerTrans = player.transform;
		box("Ground", 0f, -0.5f, 0f).GetComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
		box("Wall", 10f, 2f, -4f).GetComponent<BoxCollider>().size = new Vector3(6f, 4f, 1f);
		bot("MineBot", -12f, 0f).AddComponent<clickable_mine_bot>().target = make("MineTarget", -12f, 0.5f, 6f).transform;
		bot("Walker", -10f, 10f).AddComponent<WalkRandomly>().pps = new Transform[] { make("Waypoint1", -14f, 0.5f, 14f).transform, make("Waypoint2", -6f, 0.5f, 14f).transform };
		GameObject terminal = box("Terminal", -4f, 0.5f, 0f);
		terminal.AddComponent<clickableMenu>().menuItems = new string[] { "Open", "Close" };
		terminal.GetComponent<clickableMenu>().handCursor = hand;
		terminal.AddComponent<menuHandler>();
		// The enemies get tags but no colliders, so rays pass through them. The six give two
		// buzzers, two spiders, one mech and one confused mech.
		string[] enemies = { "KamikazeBuzzer", "KamikazeBuzzer", "EnemySpider", "EnemySpider", "EnemyMech", "ConfusedEnemyMech" };
		for(int i = 0; i < enemies.Length; i++) {
			make(enemies[i], 5f * i - 10f, 0.5f, 40f, enemies[i]);
		}
	}
}
