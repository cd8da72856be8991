/*
 * Same idle behaviour as Zombie01_Empty_Coroutine, under this zombie type's name.
 */
using UnityEngine;

public class Zombie02_Empty_Coroutine : Zombie01_Empty_Coroutine
{


}
