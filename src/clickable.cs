/*
 * Replaces the system cursor with a hand texture while the pointer is over this object's collider,
 * and forwards each mouse release to the HandlerClick component on the same object.
 */
using UnityEngine;

public class clickable : MonoBehaviour {
	public Texture2D handCursor;
	bool showHandCursor = false;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnMouseEnter() {
		showHandCursor = true;
		Screen.showCursor = false;
	}
	
	void OnMouseExit() {
		showHandCursor = false;
		Screen.showCursor = true;
	}

	void OnMouseUp() {
		GetComponent<HandlerClick>().handleClick();
	}
	
	
	void OnGUI() {
		int posX = (int)Input.mousePosition.x;
		// Mouse y counts up from the screen bottom but GUI rects count down from the top, so y is
		// flipped.
		int posY = (int)(Screen.height - Input.mousePosition.y);
		if(showHandCursor == true) {
			Rect pos = new Rect(posX, posY, 25, 25);
			GUI.Label(pos, handCursor);
		}
	}
}
