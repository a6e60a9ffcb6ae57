using UnityEngine;

public class menuHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Does nothing here; subclasses override it to act on the chosen item.
	/// </summary>
	public virtual void handleMenu(string menuItem) {
	}
}
