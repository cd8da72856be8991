/*
 * Checks the attached particle system every half second and, once no particles remain in it or its
 * children, deactivates the object if OnlyDeactivate is set and destroys it otherwise.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        // This runs on each enable, so a deactivated object that is reactivated starts checking
        // again.
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.5f);
            if (!GetComponent<ParticleSystem>().IsAlive(true))
            {
                if(OnlyDeactivate)
                    this.gameObject.SetActive(false);
                else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
    }
}
