// Part of the plain stand-in for the Unity engine: navigation without a baked navmesh. A path is the straight
// line from the agent to its destination, and an obstacle does not bend it.
namespace UnityEngine.AI
{
    public sealed class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool isStopped;
        public Vector3 velocity;
        Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { SetDestination(value); }
        }

        public bool hasPath
        {
            get { return target.HasValue; }
        }

        public bool pathPending
        {
            get { return false; }
        }

        public bool isOnNavMesh
        {
            get { return enabled && gameObject.activeInHierarchy; }
        }

        public float remainingDistance
        {
            get { return target.HasValue ? Vector3.Distance(transform.position, target.Value) : 0f; }
        }

        public NavMeshPath path
        {
            get
            {
                var p = new NavMeshPath();
                if (target.HasValue)
                {
                    p.corners = new[] { transform.position, target.Value };
                }
                return p;
            }
        }

        // The ground is flat: the agent keeps its height and arrives above the destination's x and z.
        public bool SetDestination(Vector3 target)
        {
            this.target = new Vector3(target.x, transform.position.y, target.z);
            return true;
        }

        public void ResetPath()
        {
            target = null;
        }

        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            target = null;
            return true;
        }

        // Once a frame: an enabled agent with a path, not stopped, walks toward its destination at its speed,
        // facing its way, and stops there.
        internal static void StepAll(float deltaTime)
        {
            foreach (NavMeshAgent agent in Engine.Live<NavMeshAgent>())
            {
                agent.velocity = Vector3.zero;
                if (!agent.enabled || !agent.target.HasValue || agent.isStopped || deltaTime <= 0f)
                {
                    continue;
                }
                Vector3 from = agent.transform.position;
                Vector3 to = Vector3.MoveTowards(from, agent.target.Value, agent.speed * deltaTime);
                Vector3 way = new Vector3(to.x - from.x, 0f, to.z - from.z);
                if (way.sqrMagnitude > 0f)
                {
                    agent.transform.rotation = Quaternion.LookRotation(way);
                }
                agent.transform.position = to;
                agent.velocity = (to - from) / deltaTime;
            }
        }
    }
}
