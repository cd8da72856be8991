/*
 * Moves a zombie around a fixed list of roaming points. Run cycles through RoamingPoints in order,
 * walks to each point that is more than 0.4 m away, then performs the configured RoamingAction (a
 * sweeping look, a full spin or a pause) and repeats forever. Update refreshes the sight and sound
 * counts each frame. MoveToChase, polled by the roaming state machine behaviour, turns those
 * counts or another zombie's chase into a PlayerDetected trigger. The spin routine is public and
 * is also used by the investigating coroutine. The random selectors write into the same
 * newDestination field as the ordered one.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI; //Needed for the NavMeshAgent component
using System.Collections.Generic;


[RequireComponent(typeof(ZombieScript))]
public class Zombie01_RoamingCoroutine : Zombie_Roaming_Coroutine
{


    /// <summary>
    /// Sets the visiting order for the ordered selector. An empty list makes selection stall
    /// forever.
    /// </summary>
    public List<RoamingPoint> RoamingPoints = new List<RoamingPoint>();
    public RoamingAction RoamingAction;


    private RoamingPoint newDestination;
    private RoamingPoint oldDestination;

    public float RoamingPoint_RotationSpeed = 60.0f;
    /// <summary>
    /// Sets the number of full left-and-right sweeps per StopLook visit.
    /// </summary>
    public int RoamingPoint_looksCount = 1;

    /// <summary>
    /// -1 means no point has been visited yet, so the first pick is index 0.
    /// </summary>
    private int lastindex = -1;

    private RoamingPointsParent Roaming_Points_Parent_Object;

    private ZombieScript z_Script;
    private NavMeshAgent nav_agent;
    private Player player;
    private Animator animator;
    private int sight;
    private int sound;
    private float timevar;

    // Use this for initialization
    void Start()
    {
        z_Script = this.GetComponent<ZombieScript>();
        animator = this.GetComponent<Animator>();

        nav_agent = this.GetComponent<NavMeshAgent>();

        this.SetPlayer();

        // Stops whatever coroutine ZombieScript is running at startup, before the state machine
        // starts Run.
        z_Script.StopCurrentCoroutine();

        if (Roaming_Points_Parent_Object == null)
        {
            Roaming_Points_Parent_Object = GameObject.Find("RoamingPoints").GetComponent<RoamingPointsParent>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        this.SetPlayer();

        sight = z_Script.GetSightCheck();
        sound = z_Script.GetSoundCheck();
    }

    private void SetPlayer()
    {
        if (player == null)
        {
            player = GameObject.Find("player").GetComponent<Player>();
        }
    }

    public override IEnumerator Run()
    {

        // Clears any PlayerDetected left set earlier so it cannot fire a transition as soon as
        // roaming begins.
        z_Script.fsm.ResetTrigger("PlayerDetected");

        yield return null;


        z_Script.SetActiveCouroutineScript(this);

        // Both layers are halted, then one frame and 0.3 s pass before speed resets and roaming
        // starts.
        z_Script.animator.SetTrigger("L_halt");
        z_Script.animator.SetTrigger("H_halt");
        yield return null;

        yield return new WaitForSeconds(.3f);

        z_Script.NormalSpeed();

        while (true)
        {

            // Waits a frame and retries until the agent is on a NavMesh.
            if (!nav_agent.isOnNavMesh)
            {
                yield return null;
                continue;
            }

            //New destination is selected from list of roaming points
            yield return this.SetNewDestinationRoamingPoint_OrderedList();

            //zombie will move to roaming point only if the distance is greater than 0.4 metres
            if (Vector3.Distance(this.transform.position, newDestination.transform.position) > 0.4)
            {
                //zomnie is walking to the newDestination
                yield return this.GoToSelectedNewDestinationRoamingPoint();
            }

            //checking the selected Roaming point at "newDestination" and perfroming the action accordingly
            switch (RoamingAction)
            {
                // Each action runs to completion before the next point is chosen. A RoamingAction
                // that matches none of the three cases goes straight on to the next point.
                case RoamingAction.StopLook: yield return this.StopLookInRoamingPoint(newDestination); break;
                case RoamingAction.StopRotate: yield return this.StopRotateInRoamingPoint(); break;
                case RoamingAction.Pause: yield return this.StopPauseInRoamingPoint(); break;
            }
        }
    }


    /// <summary>
    /// Unstops the agent and sets the destination, with a frame yield around each step. It then
    /// loops until arrival, re-issuing L_move whenever layer 0 is not in walk, and exits early if
    /// the agent leaves the NavMesh.
    /// </summary>
    protected virtual IEnumerator GoToSelectedNewDestinationRoamingPoint()
    {
        nav_agent.isStopped = false;

        yield return null;

        nav_agent.SetDestination(newDestination.transform.position);

        yield return null;

        while (true)
        {

            if (!nav_agent.isOnNavMesh)
            {
                yield break;
            }

            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("walk"))
            {
                animator.SetTrigger("L_move");

                yield return null;
            }


            if (!nav_agent.pathPending)
            {

                if (nav_agent.remainingDistance <= nav_agent.stoppingDistance)
                {
                    break;
                }
            }
            yield return null;
        }

    }





    //random choice from the list, not repeating the old destination
    private IEnumerator SetNewDestinationRoamingPoint_RandomFromList()
    {
        // Draws random indices until the pick differs from oldDestination (checked only when there
        // is more than one point) and is not null, waiting a frame between tries. An empty list
        // prints a message and yields forever, so the caller never continues.
        if (RoamingPoints.Count > 0)
        {
            while (true)
            {
                newDestination = RoamingPoints[Random.Range(0, RoamingPoints.Count)];

                if ((RoamingPoints.Count > 1) && (oldDestination == newDestination))
                {
                    yield return null;
                    continue;
                }

                if (newDestination == null)
                {
                    yield return null;
                    continue;
                }

                break;
            }
        }
        else
        {
            print(gameObject.name + " zero Roaming Points in list");

            while (true)
            {
                yield return null;
            }
        }

    }

    //at last index, he changes to first
    private IEnumerator SetNewDestinationRoamingPoint_OrderedList()
    {
        if (RoamingPoints.Count > 0)
        {
            // With three points, lastindex goes -1, 0, 1, 2, giving picks 0, 1, 2, then 2+1=3,
            // which wraps to 0.
            int newIndex = 0;
            if (lastindex >= 0)
            {
                newIndex = lastindex + 1;
            }

            if (newIndex >= RoamingPoints.Count)
            {
                newIndex = 0;
            }

            newDestination = RoamingPoints[newIndex];
            lastindex = newIndex;
        }
        else
        {
            // With no points this coroutine never finishes, so Run waits here indefinitely.
            print(gameObject.name + " zero Roaming Points in list");

            while (true)
            {
                yield return null;
            }
        }

    }

    private IEnumerator SetNewDestinationRoamingPoint_RandomAll()
    {
        // Called with an infinite radius, and more than 12 results are required.
        List<RoamingPoint> nearbyRPs = Roaming_Points_Parent_Object.GetNearbyRoamingPoints(this.transform.position, Mathf.Infinity, 0);

        if (nearbyRPs.Count > 12)
        {
            // Integer Random.Range excludes its upper bound, so the index runs from 10 to Count-1.
            // For example, 15 results give an index from 10 to 14.
            newDestination = nearbyRPs[Random.Range(10, nearbyRPs.Count)];
        }
        else
        {
            print(gameObject.name + " not enough Roaming Points in the scene");

            while (true)
            {
                yield return null;
            }
        }
    }

    //Change direction left and right slowly
    public virtual IEnumerator StopLookInRoamingPoint(RoamingPoint rp)
    {

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("rotate"))
        {
            z_Script.animator.SetTrigger("L_rotate");

            yield return null;
        }

        // This is half of the point's RotationAngle. A RotationAngle of 90 gives a sweep from -45
        // to +45 degrees around the point's forward.
        float angle = rp.RotationAngle / 2.0f; //the angle he rotates


        //entry rotation into the zero point of looking
        Vector3 firstdirection = (Quaternion.Euler(0, -1.0f * angle, 0) * rp.transform.forward).normalized;
        // Vector3.Angle is unsigned, from 0 to 180, so this is the remaining turn whichever side
        // it lies on.
        float Entry_angle = Vector3.Angle(firstdirection, this.transform.forward);

        if (Entry_angle > 0.0f)
        {
            // Turns in the positive Y direction at RoamingPoint_RotationSpeed degrees per second
            // until within 5 degrees of the start direction.
            while (Entry_angle > 5.0f)
            {
                this.transform.Rotate(new Vector3(0, RoamingPoint_RotationSpeed * Time.deltaTime, 0));
                Entry_angle = Vector3.Angle(firstdirection, this.transform.forward);
                yield return null;
            }
        }

        if (Entry_angle < 0.0f)
        {
            while (Entry_angle < -5.0f)
            {
                this.transform.Rotate(new Vector3(0, -1.0f * RoamingPoint_RotationSpeed * Time.deltaTime, 0));
                Entry_angle = Vector3.Angle(firstdirection, this.transform.forward);
                yield return null;
            }

        }


        // start looking
        for (int i = 0; i < RoamingPoint_looksCount; i++)
        {
            // Each step sets the rotation directly from the point's forward, not from the current
            // heading. At 60 degrees per second and an angle of 45, each 90-degree half sweep
            // takes about 1.5 s.
            float rot = -1.0f * angle; //value of rotating the step, starting point
            while (rot < angle)
            {
                rot += RoamingPoint_RotationSpeed * Time.deltaTime;
                Vector3 stepdirection = (Quaternion.Euler(0, rot, 0) * rp.transform.forward).normalized;
                this.transform.rotation = Quaternion.LookRotation(stepdirection); //rotate the object

                yield return null;
            }


            while (rot > -1.0f * angle)
            {
                rot -= RoamingPoint_RotationSpeed * Time.deltaTime;
                Vector3 stepdirection = (Quaternion.Euler(0, rot, 0) * rp.transform.forward).normalized;
                this.transform.rotation = Quaternion.LookRotation(stepdirection); //rotate the object

                yield return null;
            }


        }

    }

    //Rotate in one place
    public virtual IEnumerator StopRotateInRoamingPoint()
    {

        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("rotate"))
        {
            z_Script.animator.SetTrigger("L_rotate");

            yield return null;
        }

        // Turning 90 degrees per second for 4 seconds makes roughly one full circle, followed by a
        // 0.2 s pause.
        timevar = 0;
        while (timevar < 4f)
        {
            timevar += Time.deltaTime;
            this.transform.Rotate(Vector3.up * Time.deltaTime * 90);
            yield return null;
        }

        yield return new WaitForSeconds(.2f);
    }

    //Zombie stands and stops for some seconds
    public virtual IEnumerator StopPauseInRoamingPoint()
    {
        // L_halt is set only if layer 0 is not already in Idle, then the zombie stands for 2.2 s.
        if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
        {
            z_Script.animator.SetTrigger("L_halt");

            yield return null;
        }

        yield return new WaitForSeconds(2.2f);
    }

    public override bool MoveToChase()
    {
        // Sight and sound count only while the player is alive.
        if (player.isAlive)
        {
            if (sight >= 1 || sound > 0)
            {
                return true;
            }
        }


        ZombieScript chasingZombie = z_Script.detectedChasingZombie;

        // Copies the chasing zombie's tracked position so the chase starts toward the same point.
        if (chasingZombie != null && player.isAlive)
        {
            z_Script.playerTrackedPosition = chasingZombie.playerTrackedPosition;
            return true;
        }

        return false;
    }


}
