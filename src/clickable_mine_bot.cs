using UnityEngine;
using System.Collections;

public class clickable_mine_bot : HandlerClick {
	public string walkAnim = "forward";
	public string idleAnim = "awake";
	private NavMeshAgent agent;
	private Animation[] anim;
	public Transform target;
	bool moving = false;
	Vector3 targetPos;
	Vector3 originalPos;
	// Use this for initialization
	void Start () {
		originalPos = transform.position;
		targetPos = target.position;
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponentsInChildren<Animation>();
		startMoving();
	}

	void startMoving() {
		anim[0].Play(idleAnim);
		// Idles for a random 2 to 10 seconds before walking.
		float waitTime = Random.Range(2f,10f);
		StartCoroutine(waitAndMove(waitTime));
	}

	//switch target and original position
	void switchPos() {
		// Toggles between the start point and the target's position; the target is read again each
		// time, so a moved target is followed.
		if(targetPos.Equals(originalPos)) targetPos = target.position;
		else targetPos = originalPos;
	}

	public override void handleClick() {
		if(moving == true) {
			return;
		}
	}

	IEnumerator waitAndMove(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		anim[0].Play(walkAnim);
		agent.SetDestination(targetPos);
		moving = true;
	}
	
	// Update is called once per frame
	void Update () {
		// Arrival is taken once the path is found and the bot is within its stopping distance; after
		// that the bot swaps ends and idles again.
		if(moving == true && !agent.pathPending && agent.remainingDistance <= agent.stoppingDistance) {
			moving = false;
			switchPos();
			startMoving();
		}
	}
}
