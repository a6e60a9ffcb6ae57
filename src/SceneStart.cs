using UnityEngine;

public class SceneStart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Frees and shows the cursor, which the level scene locks.
		Screen.showCursor = true;
		Screen.lockCursor = false;

        // Options are loaded before their audio setting is applied.
        OptionsManager.load();
        AudioListener.volume = (OptionsManager.audioOff == 0) ? 1.0f : 0f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
