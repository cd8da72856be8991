/*
 * Sets the path line's texture to repeat once per unit of path length, so the pattern keeps its
 * size as the route changes.
 */
using UnityEngine;
using UnityEngine.AI;

public class PlayerPath : MonoBehaviour
{
    LineRenderer lineRenderer;
    NavMeshAgent nav_agent;
    

    // Use this for initialization
    void Start()
    {
        nav_agent = GetComponent<NavMeshAgent>();
        lineRenderer = GetComponent<LineRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        var len = nav_agent.path.corners.Length;
        if (len >= 2)
        {
            float sum = 0;
            for (int i = 1; i < len; i++)
            {
                sum += Vector3.Distance(nav_agent.path.corners[i], nav_agent.path.corners[i - 1]);
            }

            // Corners (0,0,0), (3,0,0), (3,0,4) sum to 7 and give a scale of (7, 1); a path with
            // fewer than two corners leaves the scale unchanged.
            lineRenderer.material.mainTextureScale = new Vector2(sum, 1);
        }
    }
}
