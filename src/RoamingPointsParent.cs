using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "RoamingPoints" object, holding the scene's RoamingPoint objects as its children.
/// </summary>
public class RoamingPointsParent : MonoBehaviour
{
    /// <summary>
    /// The roaming points from minDistance to maxDistance away from position, nearest first.
    /// </summary>
    public List<RoamingPoint> GetNearbyRoamingPoints(Vector3 position, float maxDistance, float minDistance)
    {
        var points = new List<RoamingPoint>(GetComponentsInChildren<RoamingPoint>());
        points.RemoveAll(p => Vector3.Distance(p.transform.position, position) > maxDistance
            || Vector3.Distance(p.transform.position, position) < minDistance);
        points.Sort((a, b) => Vector3.Distance(a.transform.position, position).CompareTo(Vector3.Distance(b.transform.position, position)));
        return points;
    }
}
