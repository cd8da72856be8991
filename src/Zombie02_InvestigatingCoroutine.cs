/*
 * Same investigation behaviour as Zombie01_InvestigatingCoroutine, unchanged, under this type's
 * name.
 */
using UnityEngine;

public class Zombie02_InvestigatingCoroutine : Zombie01_InvestigatingCoroutine
{

}
