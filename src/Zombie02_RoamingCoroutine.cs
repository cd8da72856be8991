/*
 * Same roaming behaviour as Zombie01_RoamingCoroutine, unchanged, under this type's name.
 */
using UnityEngine;
using UnityEngine.AI;  


[RequireComponent(typeof(ZombieScript))]
public class Zombie02_RoamingCoroutine : Zombie01_RoamingCoroutine
{


}
