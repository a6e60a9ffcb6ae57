/*
 * Keeps the game options in statics. load reads each from PlayerPrefs under its own key, falling
 * back to the fields' defaults, and Save writes them all and flushes to disk, storing fullScreen
 * as 1 or 0.
 */
using UnityEngine;

/*
 * OptionsManager
 * */
public class OptionsManager {
	// Defaults are the options menu's own: Easy, audio on, both sensitivities 5, windowed.
	public static int difficulty = 1;
	public static int audioOff = 0;
	public static float mouseXS = 5f;
	public static float mouseYS = 5f;
	public static bool fullScreen = false;
	
	public static void load() {
		difficulty = PlayerPrefs.GetInt("difficulty", 1);
		audioOff = PlayerPrefs.GetInt("audioOff", 0);
		mouseXS = PlayerPrefs.GetFloat("mouseXS", 5f);
		mouseYS = PlayerPrefs.GetFloat("mouseYS", 5f);
		fullScreen = PlayerPrefs.GetInt("fullScreen", 0) == 1;
	}
	
	public static void Save() {
		PlayerPrefs.SetInt("difficulty", difficulty);
		PlayerPrefs.SetInt("audioOff", audioOff);
		PlayerPrefs.SetFloat("mouseXS", mouseXS);
		PlayerPrefs.SetFloat("mouseYS", mouseYS);
		PlayerPrefs.SetInt("fullScreen", fullScreen ? 1 : 0);
		PlayerPrefs.Save();
	}
}
