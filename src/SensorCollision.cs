using UnityEngine;

public class SensorCollision : MonoBehaviour {
	public Transform playerTrans;
	bool Collision = false;
	// Use this for initialization
	public camera cameraScript;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Snapped back to its parent's origin every frame before the line test runs.
		transform.localPosition = Vector3.zero;
		transform.LookAt(playerTrans);
		RaycastHit hit;
		// The result is stored here and not read by anything shown in this script.
		Collision = Physics.Linecast(playerTrans.position, transform.position, out hit);
	}
}
