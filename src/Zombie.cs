/*
 * Drives a networked enemy as a state machine with idle, patrol and chase states. The state is
 * held in a synced field, and Update reads it each frame to call idle, patrol or chase. Patrol
 * loops the agent through the patrol points and switches to idle after maxPatrolTime. Idle returns
 * to patrol after maxIdleTime, and both durations are measured from one shared timer. Chasing
 * starts only through setChaseTarget and ends on a punch or when the path grows past maxChaseDist.
 * Each coroutine sets stalled and stops the agent while its animation plays, so Update skips the
 * state logic until they are cleared.
 */
using Mirror;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

// Zombie is an implementation of the behaviour of a finite state machine
public class Zombie : Hazzard
{
    /// <summary>
    /// Chase ends past maxChaseDist of remaining path, patrol after maxPatrolTime seconds, idle
    /// after maxIdleTime seconds.
    /// </summary>
    public float maxChaseDist = 20;
    public float maxPatrolTime = 10;
    public float maxIdleTime = 2;

    public Animator animator;
    public PatrolPoint[] patrolPointArray;
    public float walkspeed = 1;
    public float runspeed = 2;
    [SyncVar] public int currPatrolTarget;
    [SyncVar] private FsmState currState = FsmState.Patroling;
    public AudioClip reactionAudio;
    
    private Transform chaseTarget;
    private NavMeshAgent agent;


    /// <summary>
    /// Time.time at which the current patrol or idle spell began; checkIfBored, idle and lookAround
    /// reset it when they change state.
    /// </summary>
    [SyncVar] private float timer;
    /// <summary>
    /// Set by every coroutine for its duration; while true, Update returns before any state
    /// handling.
    /// </summary>
    [SyncVar] private bool stalled = false;


    void Start()
    {
        base.Start();
        animator = GetComponent<Animator>();
        gameObject.tag = "Monster";
        agent = GetComponent<NavMeshAgent>();
        agent.autoBraking = false;
        timer = Time.time;
        initAnimationTriggers();
    }

    private void initAnimationTriggers() {
        NetworkAnimator nAnim = GetComponent<NetworkAnimator>();
        nAnim.SetTrigger("Dance");
        nAnim.SetTrigger("Turn");
        nAnim.SetTrigger("Reaction");
        nAnim.SetTrigger("Punch");
        nAnim.SetTrigger("LookAround");
    }

    void Update()
    {
        // base behaviour from Hazzard class
        base.Update();
        

        if (stalled) {
            return;
        }


        // based on the current state, call the corresponding function that deals with the state
        if (currState == FsmState.Idle) {
            idle();
        } else {
            if (!animator.GetBool("Walking")) {
                animator.SetBool("Walking", true);
            }
        }
        if (currState == FsmState.Patroling) {
            patrol();
        }
        if (currState == FsmState.Chasing) {
            chase();
        }
        
    }

   

    void idle() {
        agent.isStopped = true;
        if(animator.GetBool("Walking")) {
            animator.SetBool("Walking", false);
        }
        // With maxIdleTime of 2, the Dance trigger is set each frame from just after 1 s, and just
        // after 2 s the zombie goes back to patrolling.
        float currDelta = Time.time - timer;
        if(currDelta > maxIdleTime) {
            if(currState == FsmState.Idle) {
                ChangeState(FsmState.Patroling);
                animator.ResetTrigger("Dance");
                // Disabling and re-enabling the animator restarts it from its default state before
                // walking resumes.
                animator.enabled = false;
                animator.enabled = true;
                agent.isStopped = false;
                timer = Time.time;
                
            }
            
        } else if(currDelta > maxIdleTime / 2) {
            animator.SetTrigger("Dance");
        }
    }

    void stopIdle() {
        agent.isStopped = false;
    }


  

    // this function listens for collisions with the object and player
    // if the player is hit by the zombie, the player position is reset.
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
           
            PlayerMovement p = collision.gameObject.GetComponent<PlayerMovement>();
            // Only the client whose local player was hit starts the punch, and only if canHurt
            // allows it for that player number.
            if (!p.isLocalPlayer)
            {
                return;
            }
            if (canHurt(p.playerNumber))
            {
                StartCoroutine(punchPlayer(p));
            }
        }
    }

    private void ChangeState(FsmState newState) {
        if (currState != newState) {

            currState = newState;
        }
    }

    [ClientRpc]
    private void RpcChangeState(FsmState newState) {
        ChangeState(newState);
    }

    /// <summary>
    /// Records the target and enters Chasing; the reaction coroutine then holds the zombie still
    /// for 2 s before chase runs.
    /// </summary>
    public void setChaseTarget(GameObject target)
    {
        chaseTarget = target.transform;
        ChangeState(FsmState.Chasing);
        StartCoroutine(reactionAnimation());
    }

    // called when the zombie has reached the current patroltarget
    public void updateNextTarget()
    {
        // With three points the index goes 0, 1, 2, then wraps back to 0.
        currPatrolTarget = currPatrolTarget + 1;
        if (currPatrolTarget >= patrolPointArray.Length)
        {
            currPatrolTarget = 0;
        }
    }

    // check if the zombie has decided to do something else
    private void checkIfBored()
    {
        
        if (Time.time - timer > maxPatrolTime && currState == FsmState.Patroling)
        {
            ChangeState(FsmState.Idle);
            timer = Time.time;
        }
    }

    public void patrol()
    {
        if(patrolPointArray.Length == 0) {
            return;
        }
        // A waypoint counts as reached once the path is computed and less than 0.1 units remain;
        // the index then advances before the new destination is set.
        bool turning = !agent.pathPending && agent.remainingDistance < 0.1f;
        if (turning)
        {
            updateNextTarget();
        }

        Vector3 target = patrolPointArray[currPatrolTarget].gameObject.transform.position;
        // The target is flattened to the zombie's own height, so the point's vertical position
        // does not affect the destination.
        target.y = transform.position.y;

        agent.destination = target;
        agent.speed = walkspeed;

        if (turning)
        {
            StartCoroutine(turnAnimation());
        }
        checkIfBored();
    }

    IEnumerator turnAnimation() {
        stalled = true;
        agent.isStopped = true;
        animator.SetTrigger("Turn");
        yield return new WaitForSeconds(2f);
        agent.isStopped = false;
        stalled = false;
    }

    IEnumerator reactionAnimation() {
        stalled = true;
        agent.isStopped = true;
        animator.SetTrigger("Reaction");
        playDefaultSound();
        yield return new WaitForSeconds(2f);
        agent.isStopped = false;
        stalled = false;
    }

    /// <summary>
    /// The player respawns 0.2 s into the punch, the zombie resumes 1 s later, and stopChasing then
    /// starts the look-around pause.
    /// </summary>
    IEnumerator punchPlayer(PlayerMovement player) {
        stalled = true;
        agent.isStopped = true;
        animator.SetTrigger("Punch");
        yield return new WaitForSeconds(0.2f);
        player.Respawn();
        yield return new WaitForSeconds(1.0f);
        agent.isStopped = false;
        stalled = false;
        stopChasing();
    }

    IEnumerator lookAround() {
        stalled = true;
        agent.isStopped = true;
        yield return new WaitForSeconds(2.5f);
        animator.SetTrigger("LookAround");
        yield return new WaitForSeconds(2.5f);
        // The state is set directly here, and the timer reset gives the next patrol a full
        // maxPatrolTime.
        currState = FsmState.Patroling;
        timer = Time.time;
        agent.isStopped = false;
        stalled = false;
    }

    void stopChasing() {
        chaseTarget = null;
        // Only a zombie still in Chasing looks around; otherwise this just clears the target.
        if (currState == FsmState.Chasing) {
            StartCoroutine(lookAround());
        }
    }

    void playZombieSound(bool isOn) {
        if (GetComponent<AudioSource>() != null) {
            // Play would restart the clip, so a playing clip is left alone.
            if (isOn) {
                if (!GetComponent<AudioSource>().isPlaying) {
                    GetComponent<AudioSource>().Play();
                }
            } else {
                GetComponent<AudioSource>().Stop();
            }
        }
    }

    public void chase()
    {

        if (chaseTarget != null)
        {
            playZombieSound(true);
            agent.destination = chaseTarget.position;
            agent.speed = runspeed;
            // if the player travels more than maxChaseDist, the zombie stops looking for him.
            if (agent.remainingDistance > maxChaseDist)
            {
                // remainingDistance is the path length left along the navmesh, so a target beyond
                // maxChaseDist by path ends the chase and stops the sound.
                playZombieSound(false);
                stopChasing();
            }
        }
    }

}
