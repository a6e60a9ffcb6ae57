/*
 * Sends the agent to the point where a left click's ray hits a collider and plays the walk
 * animation, then returns to idle after the path is found and the agent is within its stopping
 * distance.
 */
using UnityEngine;

public class mech_bot_navmesh : MonoBehaviour {
	NavMeshAgent agent;
	Animation[] anim;
	bool walking = false;
	
	// Use this for initialization
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponentsInChildren<Animation>();
		anim[0].Play("idle");
	}
	
	// Update is called once per frame
	void Update () {
	    if ( Input.GetMouseButtonDown(0) ) {
			print("setting destination now");
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if ( Physics.Raycast(ray, out hit) ) {
				print("ray hit found");
				agent.SetDestination(hit.point);
				anim[0].Play("walk_forward");
				walking = true;
			}
		}else if( !agent.pathPending && agent.remainingDistance <= agent.stoppingDistance && walking == true) {
			walking = false;
			anim[0].Play("idle");
		}
	}
}
