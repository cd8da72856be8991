/*
 * A pickup that reports itself through SceneManagerScript.CollectDiamond when collected and spins
 * about its local z axis at 150 degrees per second.
 */
using UnityEngine;

[SelectionBase]
public class Diamond : CollectableBase {

    private SceneManagerScript sceneManagerScript;

    protected override void ChildStart()
    {
        sceneManagerScript = GameObject.Find("SceneManager").gameObject.GetComponent<SceneManagerScript>();
    }

    protected override void OnCollected()
    {
        sceneManagerScript.CollectDiamond();
    }

    protected override void Rotate()
    {
        transform.Rotate (new Vector3(0, 0, 150) * Time.deltaTime);
    }


}
