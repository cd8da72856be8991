/*
 * Shared MonoBehaviour base for the per-state zombie coroutine components; it adds nothing.
 */
using UnityEngine;
using UnityEngine.AI;

public class ZombieCoroutineBase : MonoBehaviour
{

}
