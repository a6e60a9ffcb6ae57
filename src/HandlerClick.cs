/*
 * A base click handler whose handleClick does nothing unless a subclass overrides it. One subclass
 * loads the next level and shows its streaming progress, and the other opens the options menu
 * found on the object tagged Boss.
 */
using UnityEngine;

/*
 * HandlerClick
 * */
public class HandlerClick : MonoBehaviour{
	public virtual void handleClick() {
		
	}
}
public class HandlerClickStart : HandlerClick {
	public TextMesh tm;
	int nextLevel;
	bool loadNextLevel = false;
	
	void Start() {
		// The next level is the scene after the current one in build order.
		nextLevel = Application.loadedLevel + 1;
	}
	
	void Update () {
		if(loadNextLevel) {
		    float progress = Application.GetStreamProgressForLevel(nextLevel);
		    // Loading waits until the progress is exactly 1. Before that it shows a percentage, so
		    // 0.4567 is shown as "Loading .. 45.67 %".
		    if(progress == 1.0f)
		    {
		        loadNextLevel = false;
		        Application.LoadLevel(nextLevel);
		    } else {
		    	float pct = progress * 100.0f;
		    	tm.text = "Loading .. "+pct.ToString("F2")+" %";
		    }
		}
	}
	
	public override void handleClick() { 
		tm.text = "Loading .. ";
		loadNextLevel = true;
	}
}

public class HandlerClickOptions : HandlerClick {
	void Start () {
	
	}
	
	public override void handleClick() { 
		Screen.showCursor = true;
		// The first object tagged Boss must carry a GUIforOptions component.
		GameObject.FindGameObjectWithTag("Boss").GetComponent<GUIforOptions>().displayGUI();
	}
}
