using UnityEngine;

public class camera : MonoBehaviour {
	public Transform playerT;
	public Transform cameraT;
	private Vector3 cameraRelativePos, cameraRelativeForward, cameraRelativeUp;
	bool collision = false;
	Vector3 hitPosition;
	// Use this for initialization
	void Awake () {
		//Store the camera position relative to the player so we can come back to that position if there are no collisions. This way the camera can move relative to the player if you want it to.
		cameraRelativePos = playerT.InverseTransformPoint(transform.position);
		cameraRelativeForward = playerT.InverseTransformDirection(transform.forward);
		cameraRelativeUp = 	playerT.InverseTransformDirection(transform.up);
	}
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		bool col =	Physics.Linecast(playerT.position, transform.position, out hit);
		if(col == true) {
			// A line that hits the camera itself does not count as blocked.
			if(hit.transform != transform) {
				collision = true;
				//store where the hit point is so we can forcefully position the camera where that is with the camera's z axis (forward v3) facing the target.
				hitPosition = hit.point;
			} else {
				collision = false;
			}
		} else {
			collision = false;
		}
	}
	
	void LateUpdate() {
		//Always put the camera in the same place relative to the player so that the player transform always affects where the camera is.
		transform.position = playerT.TransformPoint(cameraRelativePos);
		transform.up = playerT.TransformDirection(cameraRelativeUp);
		transform.forward = playerT.TransformDirection(cameraRelativeForward);
		if(collision == false) {
			// With nothing in the way, the inner camera goes back to the rig's own position and
			// rotation.
			cameraT.localPosition = Vector3.zero;
			cameraT.localRotation = Quaternion.identity;				
		}else {
			//Move the camera to where we found a hit and face the camera with it's z axis (forward) at the target. You get some funny rotations without this line.
			cameraT.position = hitPosition;
			cameraT.forward = playerT.TransformDirection(cameraRelativeForward);
		}
	}
}
