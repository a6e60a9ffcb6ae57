/*
 * Pauses the game and shows a full-screen modal options menu, opened by Escape, Return or
 * KeypadEnter in Update, by the pause texture button in OnGUI, or by an outside call to
 * displayGUI. displayGUI freezes time, reloads the working fields from OptionsManager and records
 * the cursor state, and hideGui undoes those three. The window edits only the local fields: Apply
 * copies them to OptionsManager, saves them and applies fullscreen and volume, Reset reloads them,
 * and Cancel drops them. While the menu is hidden, OnGUI relocks the cursor whenever
 * sceneLockScreen is set.
 */
using UnityEngine;

/*
 * GUIforOptions
 * */
public class GUIforOptions : MonoBehaviour {

	/// <summary>
	/// OnGUI picks the large skin when the screen is at least 720 pixels tall, and the small one
	/// otherwise.
	/// </summary>
	public GUISkin smallFontGUI;
	public GUISkin largeFontGUI;
	/// <summary>
	/// Drawn as a borderless button at the top-right corner, and its pixel size sets that button's
	/// area.
	/// </summary>
	public Texture pause;
	
	private Rect rctWindow1 = new Rect();
	private Rect rctWindow2 = new Rect();
	private bool fullScreen;
	/// <summary>
	/// Set to 1 for muted and 0 for sound; isAudioOff is the toggle's bool form, and both
	/// loadOptions and DoMyWindow2 keep the two in step.
	/// </summary>
	private int audioOff;
	private bool isAudioOff;
	private float mouseLeftRight = 5f;
	private float mouseUpDown = 5f;
	/// <summary>
	/// These three flags mirror difficulty values 1, 2 and 3 so the toggles act as one radio group.
	/// </summary>
	private bool easyPlay = true;
	private bool mediumPlay = false;
	private bool hardPlay = false;
	private int difficulty = 1;
	
	/// <summary>
	/// Extra pixel gap between menu rows: 28 with the large skin, 0 with the small one.
	/// </summary>
	private int vertSpace = 0;
	
	private bool showGui = false;
	/// <summary>
	/// Cursor state from before the menu opened, which hideGui puts back.
	/// </summary>
	private bool saveShowCursor = false;
	private bool saveLockCursor = false;
	
	public bool sceneLockScreen = true;
	
	void Start () {
		loadOptions();
	}

	void Update () {
		// work around, why won't escape call OnGUI() ?
		if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter)) {
			displayGUI();	
		}
	}
	
	private void loadOptions() {
		// A difficulty outside 1 to 3 leaves all three flags false, so no toggle shows as checked
		// until one is picked.
		difficulty = OptionsManager.difficulty;
		easyPlay = false;
		mediumPlay = false;
		hardPlay = false;
		switch (difficulty) {
			case 1:
				easyPlay = true;
				break;
			case 2:
				mediumPlay = true;
				break;
			case 3:
				hardPlay = true;
				break;
		}
		audioOff = OptionsManager.audioOff;
		isAudioOff = audioOff==1;
		mouseLeftRight = OptionsManager.mouseXS;
		mouseUpDown = OptionsManager.mouseYS;
		// Read from Screen rather than OptionsManager, and the menu has no control for it, so
		// Apply stores the current mode.
		fullScreen = Screen.fullScreen;
	}
	
	void setGUIDim() {
		// calculation for window 1
		float x = Screen.width / 2;
		float y = Screen.height / 2;
		float w = x / 2f;
		float h = y / 2f;
		// for fullscreen window 2
		rctWindow2 = new Rect(0, 0, Screen.width, Screen.height);
	}
	public void displayGUI () {
		// Opening it again while it is open would save the menu's own cursor state.
		if(showGui) return;
		Time.timeScale = 0f;
		// Reloading here drops edits left from an earlier opening that was cancelled.
		loadOptions();
		showGui = true;
		saveShowCursor = Screen.showCursor;
		saveLockCursor = Screen.lockCursor;
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}
	
	private void hideGui () {
		Time.timeScale = 1.0f;
		showGui = false;
		Screen.showCursor = saveShowCursor;
		Screen.lockCursor = saveLockCursor;
	}
	
	void OnGUI () {
		// Puts the button's right edge on the screen edge: a 1280-wide screen and a 64-wide
		// texture give x = 1216.
		int x = Screen.width - pause.width;
		GUILayout.BeginArea(new Rect(x, 0, pause.width, pause.height));
		if(GUILayout.Button(pause, new GUIStyle())) {
			displayGUI();
		}
		GUILayout.EndArea();
		
		if(!showGui) {
			// While the menu is hidden, any unlock made elsewhere is undone on the next GUI event.
			if(Screen.lockCursor==false && sceneLockScreen == true) {
				Screen.lockCursor=sceneLockScreen;
			}
			return;
		}
		
		if(Screen.height >=720) {
			vertSpace = 28;
			GUI.skin = largeFontGUI;
		} else {
			vertSpace = 0;
			GUI.skin = smallFontGUI;
		}
		
		// Window id 1 covers the whole screen, and as a modal window it blocks input to other GUI
		// controls.
		rctWindow2 = GUI.ModalWindow(1, new Rect(0, 0, Screen.width, Screen.height), DoMyWindow2, string.Empty, GUI.skin.GetStyle ("window"));
	}
	
	void DoMyWindow2 (int windowID) {
		GUILayout.BeginVertical();
		
		GUILayout.Space(36f);
		GUILayout.Space(vertSpace);
		GUILayout.Label("Graphics and Audio");
		GUILayout.Space(vertSpace);
		GUILayout.BeginHorizontal();
		isAudioOff = GUILayout.Toggle(isAudioOff, "Audio Off");
		audioOff = (isAudioOff)?1:0;
		GUILayout.EndHorizontal();
		GUILayout.Space(vertSpace);
		GUILayout.Label("Controls");
		GUILayout.Space(vertSpace);
		GUILayout.BeginHorizontal();
		GUILayout.Label("Mouse Left Right Sensitivity", "PlainText", GUILayout.ExpandWidth(false)); 
		mouseLeftRight = GUILayout.HorizontalSlider(mouseLeftRight, 1, 10);
		GUILayout.EndHorizontal();
		GUILayout.Space(vertSpace);
		GUILayout.BeginHorizontal();
		GUILayout.Label("Mouse Up Down Sensitivity", "PlainText", GUILayout.ExpandWidth(false)); 
		mouseUpDown = GUILayout.HorizontalSlider(mouseUpDown, 1, 10);
		GUILayout.EndHorizontal();
		GUILayout.Space(vertSpace);
		GUILayout.Label("GamePlay");
		GUILayout.Space(vertSpace);
		GUILayout.BeginHorizontal();
		// Each toggle that is on clears the other two. Clicking Medium while Easy is on sets
		// difficulty to 2 and clears Easy. Clicking a toggle that is already on turns it off and
		// leaves difficulty unchanged.
		easyPlay = GUILayout.Toggle(easyPlay, "Easy");
		if(easyPlay) {
			difficulty = 1;
			mediumPlay = false;
			hardPlay = false;
		}
		mediumPlay = GUILayout.Toggle(mediumPlay, "Medium");
		if(mediumPlay) {
			difficulty = 2;
			easyPlay = false;
			hardPlay = false;
		}
		hardPlay = GUILayout.Toggle(hardPlay, "Hard");
		if(hardPlay) {
			difficulty = 3;
			mediumPlay = false;
			easyPlay = false;
		}
		GUILayout.EndHorizontal();
		GUILayout.Space(vertSpace);
		GUILayout.Label(string.Empty, "Divider");
		GUILayout.Space(vertSpace);
		GUILayout.BeginHorizontal();
		if(GUILayout.Button("Restart")) {
			// timeScale is global and carries into the new level, so it is reset from the paused
			// 0.
			Time.timeScale = 1f;
			Application.LoadLevel(0);
		}
		if(GUILayout.Button("Apply")) {
			OptionsManager.difficulty = difficulty;
			OptionsManager.fullScreen = fullScreen;
			OptionsManager.audioOff = audioOff;
			OptionsManager.mouseXS = mouseLeftRight;
			OptionsManager.mouseYS = mouseUpDown;
			OptionsManager.Save();
			
			Screen.fullScreen = fullScreen;
			// Volume becomes 1 when the stored audioOff is 0, and 0 otherwise.
			AudioListener.volume = (OptionsManager.audioOff==0)?1f:0f;
			
			// hide gui
			hideGui();
		}
		if(GUILayout.Button("Reset")) {
			// Goes back to the stored values and leaves the menu open.
			loadOptions ();
		}
		if(GUILayout.Button("Cancel")) {
			hideGui();
		}
		if(GUILayout.Button("Exit")) {
			Application.Quit();
		}
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
	}
}
