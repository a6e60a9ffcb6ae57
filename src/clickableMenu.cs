/*
 * Shows a hand cursor over this object, and each click toggles a centred column of buttons, one
 * per menuItems entry; pressing a button hides the column and hands its label to the menuHandler
 * on the same object.
 */
using UnityEngine;

public class clickableMenu : MonoBehaviour {
	bool showMenu = false;
	bool showHandCursor = false;
    Rect menuRegion, curPos;
    int menuStartX, menuStartY;
    public Texture2D handCursor;
	public Vector3 seatPos = new Vector3(0, 0, 0);
	public float clickableDistance = 5f;
	public string[] menuItems;
	private int menuItemsCount = 0;
	
	// Use this for initialization
	void Start () {
		menuItemsCount = menuItems.Length;
		setMenuAttr();
	}
	
	void setMenuAttr() {
		// Each item is 25 pixels high, and the column's top sits two column heights above the
		// screen bottom, so 4 items on a 600-pixel screen give height 100 and top 400.
		int menuWidth = 200;
		int menuHeight = 25 * menuItemsCount;
		menuStartX = (Screen.width - menuWidth)/2;
		menuStartY = Screen.height - (2 * menuHeight);
		menuRegion = new Rect(menuStartX, menuStartY, menuWidth, menuHeight);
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
        if (showMenu == true) showMenu = false;
        else showMenu = true;
	}
	
	void OnGUI() {
		GUI.color = Color.white;
		int posX = (int)Input.mousePosition.x;
		int posY = (int)(Screen.height - Input.mousePosition.y);
		if(showHandCursor == true) {
			curPos = new Rect(posX, posY, 25, 25);
			GUI.Label(curPos, handCursor);
		}

        if (showMenu == true) 
		{
			for(int i=0; i<menuItemsCount; i++) {
				if (GUI.Button(new Rect(menuStartX, menuStartY + (25 * i), 200, 25), menuItems[i])) { 
		        	showMenu = false;
					GetComponent<menuHandler>().handleMenu(menuItems[i]);
		    	} 
			}
		} else {
			showMenu = false;
		}
	}
}
