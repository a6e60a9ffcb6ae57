using UnityEngine;

public class SceneLevel1 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
        // Any nonzero audioOff mutes all audio.
        AudioListener.volume = (OptionsManager.audioOff == 0) ? 1.0f : 0f;
	    Screen.lockCursor = true;
        GameScoreKeeper.init();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
