/*
 * Walks a navmesh agent between its start position and a random waypoint, pausing 2 to 20 seconds
 * between trips. A wait coroutine starts each walk, and Update detects arrival, flips the target
 * and restarts the wait.
 */
using UnityEngine;
using System.Collections;

public class WalkRandomly : HandlerClick  
{

    private NavMeshAgent agent;
    private Animation[] anim;
    public Transform[] pps;
    private int choices;
    private bool moving;
    private Vector3 targetPos, originalPos;
    public string walkAnim = "forward";
    public string idleAnim = "awake";

    void Start()
    {
        originalPos = transform.position;
        choices = pps.Length;
        // Integer Random.Range excludes the maximum, so any waypoint can be picked, but pps must
        // not be empty.
        targetPos = pps[Random.Range( 0, choices)].position;
        agent = GetComponent<NavMeshAgent>();
        anim = GetComponentsInChildren<Animation>();
        startIt();
    }

    private void startIt(){
        anim[0].CrossFade(idleAnim);
        float time = Random.Range( 2f, 20f); 
        StartCoroutine(waitAndMove( time));
    }

    public override void handleClick(){
        // Cancels a pending waitAndMove so it cannot start a second walk later.
        StopAllCoroutines();
        moving = false;
        startMoving();
    }
        
    private void switchPos(){
        // From the origin, pick a fresh waypoint; from anywhere else, return to the origin.
        if(targetPos == originalPos){
            targetPos = pps[Random.Range( 0, choices)].position;
        }else{
            targetPos =  originalPos;
        }
    }

    IEnumerator waitAndMove( float waitTime){
        yield return new WaitForSeconds(waitTime);
        startMoving();
    }

    private void startMoving(){
        print("startMoving");
        anim[0].CrossFade(walkAnim);
        agent.SetDestination( targetPos);
        moving = true;
    }
       
    void Update(){
        // Checking pathPending keeps arrival from being judged before the new path exists.
        if( ( moving && !agent.pathPending && (agent.remainingDistance <= agent.stoppingDistance))){
            moving = false;
            switchPos();
            startIt();
        }
    }

}
