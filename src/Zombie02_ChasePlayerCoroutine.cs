/*
 * Zombie01 chase behaviour with attack entry tied to the gun. MoveToAttack fires once the player
 * is within the attacking component's GunRange (18 m if there is none) and the shoot sight check
 * passes.
 */
using UnityEngine.AI;
using UnityEngine;

public class Zombie02_ChasePlayerCoroutine : Zombie01_ChasePlayerCoroutine
{

    private Zombie02_Attacking_Coroutine att;

    private float EnterAttackDistance2 = 18f;


    // Use this for initialization
    void Start()
    {
        base.Start();
        att = this.GetComponent<Zombie02_Attacking_Coroutine>();

        if (att != null)
        {
            EnterAttackDistance2 = att.GunRange;
        }
    }

    public override bool MoveToAttack()
    {
        if (z_Script.GetPlayerEnemyDistance() <= EnterAttackDistance2 && z_Script.GetShootSightCheck() > 0)
        {
            return true;
        }

        return false;
    }

}
