/*
 * Gives a zombie a view cone. Each LateUpdate it rebuilds a fan mesh from raycasts spread across
 * SightAngle, and it answers detection queries for its owner. ChPlayer filters the player by
 * distance and angle, then casts a ray from the owner's eye point and returns 0 for unseen, 1 for
 * seen, and 2 for seen within half of SightDistance; sight and shoot sight differ only in layer
 * mask. CanSeeZombie runs the same cone test for another zombie and accepts a hit on any collider
 * belonging to it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSightObject : MonoBehaviour {

    public LayerMask EnvironmentMask;
    RaycastHit hit = new RaycastHit();
    Mesh mesh;
    ZombieScript z_script;

    public float SightAngle = 100;
    float stepAngleSize;
    public float SightDistance = 30;
    int SightResolution = 30;
    public LayerMask Environment_Player_Mask = -1;
	public LayerMask Environment_Zombies_Mask = -1;
    public LayerMask Environment_PlayerShoot_Mask = -1;

    List<Vector3> viewPoints = new List<Vector3>();
    List<int> triangles = new List<int>();

	// Use this for initialization
	void Start () {
        z_script = transform.parent.gameObject.GetComponent<ZombieScript>();
        mesh = GetComponent<MeshFilter>().mesh;
        // Example: 100 degrees over 30 steps gives about 3.33 degrees per ray; the step is
        // computed once, here.
        stepAngleSize = SightAngle / SightResolution;
    }

    void GenerateMesh()
    {
        mesh.Clear();
        viewPoints.Clear();
        triangles.Clear();

        // A dead owner leaves the mesh empty.
        if (z_script != null && !z_script.isAlive) return;

        viewPoints.Add(Vector3.zero);

        // i runs up to SightResolution inclusive, so 31 rays span from -SightAngle/2 to
        // +SightAngle/2.
        for (int i = 0; i <= SightResolution; i++)
        {
            float currentAngle = SightAngle / -2 + stepAngleSize * i;
            Vector3 dir = (Quaternion.Euler(0, currentAngle, 0) * transform.forward).normalized;
            Ray r = new Ray(transform.position, dir);
            if (Physics.Raycast(r, out hit, SightDistance, EnvironmentMask))
            {
                // Points are stored in local space because the mesh is drawn in this object's
                // transform.
                viewPoints.Add(transform.InverseTransformPoint(hit.point));
            }
            else
            {
                viewPoints.Add(transform.InverseTransformPoint(transform.position + dir * SightDistance));
            }
        }

        // Each triangle joins the origin to two neighbouring ray ends, so 32 points give 30
        // triangles.
        for (int i = 1; i < viewPoints.Count- 1; i++)
        {
            triangles.Add(0);
            triangles.Add(i);
            triangles.Add(i + 1);         
        }

        mesh.SetVertices(viewPoints);
        mesh.SetTriangles(triangles, 0);
    }
	void LateUpdate () {
        GenerateMesh();
    }

    // returns 0 or 1 or 2
    // 2 close visibility
    public int CheckForPlayer_Sight(Player player, IZombieSightObjectParent z_script)
    {
        return ChPlayer(player, z_script, Environment_Player_Mask);
    }

    private int ChPlayer(Player player, IZombieSightObjectParent z_script, LayerMask mask)
    {
        if (!z_script.isAlive || player.isGhost) return 0;

        // The owner must be a MonoBehaviour so its transform can be read.
        MonoBehaviour z = (MonoBehaviour)z_script;

        int returnVal = 0;
        float playerDelta = 5.0f;
        Vector3 pos = z.transform.position + z_script.Enemy_sightOffset;
        Vector3 player_pos = player.gameObject.transform.position + z_script.Player_sightOffset;


        Vector3 ray_Dir = player_pos - pos;

        // Distance is measured between the two origins, not between the offset points.
        float distance = Vector3.Distance(z.transform.position, player.transform.position);
        // The player must be 5 degrees inside the half-angle: within 45 degrees of forward at
        // SightAngle 100.
        float angle = SightAngle / 2 - playerDelta;

        if (distance > SightDistance || Vector3.Angle(z.transform.forward, ray_Dir) > angle)
        {
            returnVal = 0;
        }
        else
        {

            RaycastHit _hit;
            Ray r = new Ray(pos, ray_Dir);

            // The first hit on the mask must be the player's own object; any other hit blocks
            // sight. Example: SightDistance 30 and the player 12 away gives 2.
            if (Physics.Raycast(r, out _hit, SightDistance, mask))
            {
                if (_hit.collider.gameObject == player.gameObject)
                {
                    if (distance < SightDistance / 2) returnVal = 2;
                    else returnVal = 1;
                }
                else
                {
                    returnVal = 0;
                }
            }
        }
        return returnVal;
    }

    internal int CheckForPlayer_ShootSight(Player player, ZombieScript z_script)
    {
        return ChPlayer(player, z_script, Environment_PlayerShoot_Mask);
    }

    public bool CanSeeZombie(ZombieScript zombie, IZombieSightObjectParent z_script)
    {
        MonoBehaviour z = (MonoBehaviour)z_script;

        float distance = Vector3.Distance(zombie.transform.position, z.transform.position);

        if (distance > SightDistance)
        {
            return false;
        }
        

        // Zombies need only be 2 degrees inside the half-angle, which is 48 degrees at the default
        // of 100.
        float zombieDelta = 2.0f;
        
        float angle = SightAngle / 2 - zombieDelta;
        Vector3 pos = z.transform.position + z_script.Enemy_sightOffset;
        Vector3 zombie_pos = zombie.transform.position + z_script.Zombies_sightOffset;

        Vector3 ray_Dir = zombie_pos - pos;
        if (Vector3.Angle(z.transform.forward, ray_Dir) > angle)
        {
            return false;
        }
        RaycastHit _hit;

        if (Physics.Raycast(pos, ray_Dir , out _hit, SightDistance,Environment_Zombies_Mask))
        {

            if (_hit.collider == null) return false;      
            // Looking up the parent ZombieScript lets a hit on any of the target's colliders, such
            // as a bone, count as seeing it.
            ZombieScript script = _hit.collider.gameObject.GetComponentInParent<ZombieScript>();            
            if (script != null)
            {
                
                if (_hit.collider.gameObject == zombie.gameObject || script == zombie) return true;
                else return false;
            
            }            
        }
        return false;
    }
}
